using System;
using System.Drawing;

namespace SystemInfrastructure
{
	/// <summary>
	/// One flow vector, in normalized image coordinates.
	/// </summary>
	[Serializable]
	public class FlowPatchData
	{
		private PointF mStartPoint;
		private PointF mEndPoint;

		public FlowPatchData(PointF startPoint, PointF endPoint)
		{
			mStartPoint = startPoint;
			mEndPoint = endPoint;
		}

		public PointF StartPoint
		{
			get { return mStartPoint; }
		}

		public PointF EndPoint
		{
			get { return mEndPoint; }
		}

		/// <summary>
		/// The end point less the start point.
		/// </summary>
		public PointF Displacement
		{
			get { return new PointF(mEndPoint.X - mStartPoint.X, mEndPoint.Y - mStartPoint.Y); }
		}

		public override string ToString()
		{
			return String.Format("StartPoint={0}, EndPoint={1}", mStartPoint, mEndPoint);
		}
	}

	[Serializable]
	public class FlowPatchDataCollection : System.Collections.CollectionBase
	{
		public void Add(FlowPatchData data)
		{
			List.Add(data);
		}

		public FlowPatchData this[int index]
		{
			get { return (FlowPatchData)(List[index]); }
			set { List[index] = value; }
		}
	}

	/// <summary>
	/// One line segment, in normalized image coordinates.
	/// </summary>
	public class LineSegmentData
	{
		private PointF mStartPoint;
		private PointF mEndPoint;

		public LineSegmentData(PointF startPoint, PointF endPoint)
		{
			mStartPoint = startPoint;
			mEndPoint = endPoint;
		}

		public PointF StartPoint
		{
			get { return mStartPoint; }
		}

		public PointF EndPoint
		{
			get { return mEndPoint; }
		}
	}

	public enum MotionBlockFlag { Active, Static };

	/// <summary>
	/// One motion block: its normalized top left corner and whether it moved.
	/// </summary>
	public class MotionBlockData
	{
		private PointF mCoordinate;
		private MotionBlockFlag mFlag;

		public MotionBlockData(PointF coordinate, MotionBlockFlag flag)
		{
			mCoordinate = coordinate;
			mFlag = flag;
		}

		public PointF Coordinate
		{
			get { return mCoordinate; }
		}

		public MotionBlockFlag Flag
		{
			get { return mFlag; }
		}
	}
}
