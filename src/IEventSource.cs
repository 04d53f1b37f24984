namespace SystemInfrastructure
{
	/// <summary>
	/// Interface for classes producing event descriptors
	/// </summary>
	public interface IEventSource
	{
		event SensorEventHandler EventAvailable;
		event AddEventSpecResultHandler AddEventSpecResult;
		/// <summary>
		/// Outcome is reported through AddEventSpecResult rather than a return value.
		/// </summary>
		void AddEventSpecification(EventSpecification eventSpecification);
		void RemoveEventSpecification(EventSpecification eventSpecification);
	}
}
