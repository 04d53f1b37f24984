using System;
using System.Collections;
using System.ComponentModel;

namespace ParameterModel
{
	/// <summary>
	/// A session's settings, each named by a member of a parameter id enum. A setting that was
	/// never set has the DefaultValue given on its id.
	/// </summary>
	public class ParameterModel
	{
		private Hashtable mValues = new Hashtable();

		/// <summary>
		/// The value set for the id, else its default.
		/// </summary>
		public object GetParameter(Enum id)
		{
			if (mValues.Contains(id))
				return mValues[id];
			DefaultValueAttribute attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(
				id.GetType().GetField(id.ToString()), typeof(DefaultValueAttribute));
			return attribute.Value;
		}

		public bool GetParameterAsBool(Enum id)
		{
			return (bool)GetParameter(id);
		}

		/// <summary>
		/// Also for a value held as an enum.
		/// </summary>
		public int GetParameterAsInt(Enum id)
		{
			return Convert.ToInt32(GetParameter(id));
		}

		public TimeSpan GetParameterAsTimeSpan(Enum id)
		{
			return (TimeSpan)GetParameter(id);
		}

		public void SetParameter(Enum id, object value)
		{
			mValues[id] = value;
		}
	}
}
