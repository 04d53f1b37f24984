namespace SystemInfrastructure
{
	/// <summary>
	/// The caller's session: its settings and its log.
	/// </summary>
	public interface ISession
	{
		global::ParameterModel.ParameterModel ParameterModel { get; }
		Util.Logger Logger { get; }
	}
}
