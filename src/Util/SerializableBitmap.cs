using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Util
{
	/// <summary>
	/// A bitmap that XmlSerializer can write and read, held as PNG bytes.
	/// </summary>
	public class SerializableBitmap
	{
		private byte[] mPng;

		public SerializableBitmap() { }

		/// <summary>
		/// A null bitmap is kept as no bytes.
		/// </summary>
		public SerializableBitmap(Bitmap bitmap)
		{
			if (bitmap != null)
			{
				MemoryStream stream = new MemoryStream();
				bitmap.Save(stream, ImageFormat.Png);
				mPng = stream.ToArray();
			}
		}

		public byte[] Png
		{
			get { return mPng; }
			set { mPng = value; }
		}

		/// <summary>
		/// A new bitmap of the bytes, or null when there are none.
		/// </summary>
		public Bitmap ToBitmap()
		{
			if (mPng == null)
				return null;
			return new Bitmap(new MemoryStream(mPng));
		}
	}
}
