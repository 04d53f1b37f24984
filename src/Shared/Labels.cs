namespace Shared
{
	/// <summary>
	/// The class a target is recognized as.
	/// </summary>
	public enum TargetClassificationLabel { Person, Animal, Vehicle, IndustrialVehicle, Train, Miscellaneous, Unrecognized };

	/// <summary>
	/// Whether a target stands still, and else what makes it nonstationary.
	/// </summary>
	public enum StationaryTargetLabel { Stationary, NonstationaryHeadlight, NonstationaryMotion, NonstationaryColor };

	/// <summary>
	/// The whole-scene changes a camera reports.
	/// </summary>
	public enum GrossChangeEventType { LightingChange, CameraMoved };
}
