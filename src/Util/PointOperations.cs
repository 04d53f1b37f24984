/*
 * Component-wise sums of float points and differences of integer points.
 */
using System.Drawing;

namespace Util
{
	public class PointOperations
	{
		public static PointF Add(PointF a, PointF b)
		{
			return new PointF(a.X + b.X, a.Y + b.Y);
		}

		public static Point Sub(Point a, Point b)
		{
			return new Point(a.X - b.X, a.Y - b.Y);
		}
	}
}
