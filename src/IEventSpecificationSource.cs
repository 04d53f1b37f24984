namespace SystemInfrastructure
{
	/// <summary>
	/// Interface for classes that can accept event specifications from other classes
	/// </summary>
	public interface IEventSpecificationSource
	{
		/// <summary>
		/// Registers a source that will receive this object's event specifications.
		/// </summary>
		void AddEventSource(IEventSource source);
		void RemoveEventSource(IEventSource source);
	}
}
