/*
 * A pixel line segment with integer end points, and a typed, serializable list of such segments
 * whose text form lists each segment on its own line with its index.
 */
using System;
using System.Drawing;
using System.IO;

namespace Util
{
	/// <summary>
	/// A line segment in pixels.
	/// </summary>
	[Serializable]
	public class LineSegment
	{
		private Point mStartPoint;
		private Point mEndPoint;

		public LineSegment(Point startPoint, Point endPoint)
		{
			mStartPoint = startPoint;
			mEndPoint = endPoint;
		}

		public Point StartPoint
		{
			get { return mStartPoint; }
		}

		public Point EndPoint
		{
			get { return mEndPoint; }
		}
	}

	/// <summary>
	/// The typed indexer casts each stored item, so every entry is a LineSegment.
	/// </summary>
	[Serializable]
	public class LineSegmentCollection : System.Collections.CollectionBase
	{
		public void Add(LineSegment segment)
		{
			List.Add(segment);
		}

		public LineSegment this[int index]
		{
			get { return (LineSegment)(List[index]); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Two segments give "[0]: {X=1,Y=2}-{X=3,Y=4}" and the next on its own line; an empty list
		/// gives an empty string.
		/// </summary>
		public override string ToString()
		{
			StringWriter sw = new StringWriter();
			for (int i = 0; i < Count; i++)
			{
				sw.WriteLine("[{0}]: {1}-{2}", i, this[i].StartPoint, this[i].EndPoint);
			}
			return sw.ToString();
		}
	}
}
