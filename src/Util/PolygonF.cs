using System;
using System.Collections;
using System.Drawing;

namespace Util
{
	/// <summary>
	/// A polygon of float points, in the order they were added.
	/// </summary>
	[Serializable]
	public class PolygonF
	{
		private ArrayList mPoints = new ArrayList();

		public PolygonF() { }

		/// <summary>
		/// The rectangle's four corners, clockwise from the top left.
		/// </summary>
		public PolygonF(RectangleF rect)
		{
			AddPoint(new PointF(rect.Left, rect.Top));
			AddPoint(new PointF(rect.Right, rect.Top));
			AddPoint(new PointF(rect.Right, rect.Bottom));
			AddPoint(new PointF(rect.Left, rect.Bottom));
		}

		/// <summary>
		/// A new array on each get.
		/// </summary>
		public PointF[] Points
		{
			get { return (PointF[])mPoints.ToArray(typeof(PointF)); }
		}

		public void AddPoint(PointF point)
		{
			mPoints.Add(point);
		}
	}
}
