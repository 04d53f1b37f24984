using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// Class holding an event descriptor.
	/// </summary>
	public class SensorEventArgs: EventArgs
	{
		/// <summary>
		/// This is a public field, so handlers can replace the descriptor.
		/// </summary>
		public EventDescriptor EventDescriptor;
		public SensorEventArgs(EventDescriptor desc)
		{
			this.EventDescriptor = desc;
		}
	}
}
