namespace SystemInfrastructure
{
	/// <summary>
	/// Interface for filtering events from being published to subscribers.
	/// </summary>
	public interface IEventDescriptorFilter
	{
		/// <summary>
		/// Returns false is an event should not be published to subscribers.
		/// </summary>
		/// <param name="e">Event being checked for acceptance prior to publish.</param>
		bool Accept(EventDescriptor e);
	}
}
