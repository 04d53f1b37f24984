using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// A direction on the image as a vector of length 1, with Y pointing up.
	/// </summary>
	public class NormalizedPassbackVector
	{
		private double mAngleInRadians;

		/// <summary>
		/// Only the direction of (x, y) is kept; its length is dropped.
		/// </summary>
		public NormalizedPassbackVector(float x, float y)
		{
			mAngleInRadians = Math.Atan2(y, x);
		}

		/// <summary>
		/// The counter-clockwise angle from +X.
		/// </summary>
		public double AngleInRadians
		{
			get { return mAngleInRadians; }
		}

		/// <summary>
		/// The angle for Matrix.Rotate, which turns clockwise on the image because image Y points
		/// down; so (0, 1) gives -90 and an arrow pointing up the image.
		/// </summary>
		public double AngleInDegrees
		{
			get { return -mAngleInRadians * 180 / Math.PI; }
		}
	}
}
