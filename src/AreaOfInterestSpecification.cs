using System.Drawing;
using Util;

namespace SystemInfrastructure
{
	/// <summary>
	/// The polygon of an area of interest, in normalized image coordinates.
	/// </summary>
	public class AreaOfInterestSpecification
	{
		private PolygonF mPolygon;

		public AreaOfInterestSpecification(PolygonF polygon)
		{
			mPolygon = polygon;
		}

		public PolygonF Polygon
		{
			get { return mPolygon; }
		}

		/// <summary>
		/// A new mask of the given size: white inside the polygon, black outside.
		/// </summary>
		public Bitmap Rasterize(int width, int height)
		{
			Bitmap mask = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(mask);
			g.Clear(Color.Black);

			// scale the normalized points to pixels, as ImageMarkup does for its fills
			g.ScaleTransform(width, height);
			g.FillPolygon(Brushes.White, mPolygon.Points);

			g.Dispose();
			return mask;
		}
	}
}
