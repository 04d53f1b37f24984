using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// What an event source is asked to detect.
	/// </summary>
	public class EventSpecification
	{
		private Guid mID = Guid.NewGuid();

		public Guid ID
		{
			get { return mID; }
		}
	}
}
