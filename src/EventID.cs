using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// Identifies a descriptor or a discriminator. Two IDs are equal when their Guids are, so an
	/// ID can key a Hashtable.
	/// </summary>
	[Serializable]
	public class EventID
	{
		private Guid mID;

		private EventID(Guid id)
		{
			mID = id;
		}

		/// <summary>
		/// Every call gives a fresh ID.
		/// </summary>
		public static EventID NewEventID()
		{
			return new EventID(Guid.NewGuid());
		}

		public Guid ID
		{
			get { return mID; }
		}

		public override bool Equals(object obj)
		{
			EventID other = obj as EventID;
			return other != null && other.mID == mID;
		}

		public override int GetHashCode()
		{
			return mID.GetHashCode();
		}
	}
}
