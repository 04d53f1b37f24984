using System;
using System.Collections;

namespace SystemInfrastructure
{
	/// <summary>
	/// What the markup of one image has drawn so far.
	/// </summary>
	public class MarkupDetails
	{
		public bool mMarkedUpAOI;
		public ArrayList mMarkedUpText = new ArrayList();
		public int mTextMarkupCount;
		public DateTime mSnapshotTime;
	}
}
