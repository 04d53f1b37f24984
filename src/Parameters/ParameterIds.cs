using System.ComponentModel;

namespace Parameters
{
	/// <summary>
	/// The camera's settings, each with its default.
	/// </summary>
	public enum CameraParameterId
	{
		[DefaultValue(typeof(System.Drawing.Size), "320, 240")] ImageSize
	};

	/// <summary>
	/// The inference settings, each with its default.
	/// </summary>
	public enum InferenceParameterId
	{
		/// <summary>
		/// Heads mode: targets are marked at their centroid, not their footprint.
		/// </summary>
		[DefaultValue(false)] UnionWithHeads
	};

	/// <summary>
	/// The rule settings, each with its default.
	/// </summary>
	public enum RulesParameterId
	{
		/// <summary>
		/// How long repeats of one discriminator's event are held back; zero holds none.
		/// </summary>
		[DefaultValue(typeof(System.TimeSpan), "00:00:30")] EventFilterTimeCutoff
	};
}
