using System;
using System.Xml.Serialization;

namespace Util
{
	/// <summary>
	/// Stands for a TimeSpan in XML, which XmlSerializer cannot write itself:
	/// [XmlElement(typeof(XmlSerializableTimeSpan))] on a TimeSpan member.
	/// </summary>
	public class XmlSerializableTimeSpan
	{
		private TimeSpan mTimeSpan;

		[XmlText]
		public string Value
		{
			get { return mTimeSpan.ToString(); }
			set { mTimeSpan = TimeSpan.Parse(value); }
		}

		public static implicit operator TimeSpan(XmlSerializableTimeSpan value)
		{
			return value.mTimeSpan;
		}

		public static implicit operator XmlSerializableTimeSpan(TimeSpan value)
		{
			XmlSerializableTimeSpan result = new XmlSerializableTimeSpan();
			result.mTimeSpan = value;
			return result;
		}
	}
}
