using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// Delegate for AddEventSpecResult.
	/// </summary>
	public delegate void AddEventSpecResultHandler(object sender, AddEventSpecResultArgs e);
}
