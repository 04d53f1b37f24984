using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// Delegate for Sensor Events
	/// </summary>
	public delegate void SensorEventHandler(object sender, SensorEventArgs e);

}
