using System;
using System.Drawing;

namespace SystemInfrastructure
{
	/// <summary>
	/// What a detector reports for one frame; callers hand it in.
	/// </summary>
	public interface IPrimitive
	{
		/// <summary>
		/// The primitive's data of the given type, or null when it has none.
		/// </summary>
		object GetData(Type type);
		DateTime CreationTime { get; }
		Guid ID { get; }
	}

	/// <summary>
	/// Head regions, in normalized image coordinates.
	/// </summary>
	public interface IPrimitiveProjectionBase
	{
		RectangleF[] Heads { get; }
	}

	/// <summary>
	/// The estimated projection of a target, in normalized image coordinates.
	/// </summary>
	public interface IPrimitiveProjectionEstimated : IPrimitiveProjectionBase
	{
		RectangleF EstimatedBoundingBox { get; }
		PointF EstimatedCentroid { get; }
		PointF EstimatedFootprint { get; }
	}

	/// <summary>
	/// The measured projection of a target, in normalized image coordinates.
	/// </summary>
	public interface IPrimitiveProjectionMeasured : IPrimitiveProjectionBase
	{
		RectangleF MeasuredBoundingBox { get; }
		PointF MeasuredCentroid { get; }
		PointF MeasuredFootprint { get; }
	}

	public interface IPrimitiveTracking
	{
		int TargetID { get; }
	}

	public interface IPrimitiveClassification
	{
		Shared.TargetClassificationLabel ClassificationType { get; }
	}

	public interface IPrimitiveFlowPatch
	{
		FlowPatchDataCollection FlowPatches { get; }
	}

	public interface IPrimitiveLineSegment
	{
		LineSegmentData[] LineSegments { get; }
	}

	/// <summary>
	/// A motion mask of the measured bounding box, run-length coded.
	/// </summary>
	public interface IPrimitiveMask
	{
		int BoundingBoxWidth { get; }
		int BoundingBoxHeight { get; }
		byte[] CodedMask { get; }
	}

	public interface IPrimitiveStationaryTarget
	{
		Shared.StationaryTargetLabel StationaryTargetType { get; }
	}

	public interface IPrimitiveColor
	{
		double[] ColorHistogram { get; }
		double[] GreyHistogram { get; }
	}

	public interface IPrimitiveEnvironment
	{
		Shared.GrossChangeEventType GrossChangeType { get; }
	}

	public interface IPrimitiveView
	{
		Guid ViewId { get; }
	}

	public interface IPrimitiveForegroundFilter
	{
		ImageEdge ImageEdge { get; }
		float[] MaskCoordinates { get; }
	}

	public interface IPrimitiveMotionBlock
	{
		MotionBlockData[] MotionBlocks { get; }
	}
}
