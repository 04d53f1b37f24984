using System;
using System.Collections;
using System.Drawing;
using SystemInfrastructure;

/// <summary>
/// The parts a caller hands in: a session, primitives and their data.
/// </summary>
public class Session : ISession
{
	private ParameterModel.ParameterModel mParameterModel = new ParameterModel.ParameterModel();
	public ParameterModel.ParameterModel ParameterModel { get { return mParameterModel; } }
	/// <summary>
	/// The logger holds no state, so a new one on each get writes the same way.
	/// </summary>
	public Util.Logger Logger { get { return new Util.Logger(); } }

	/// <summary>
	/// Returns the session itself so that settings chain: new Session().Set(a, x).Set(b, y).
	/// </summary>
	public Session Set(Enum id, object value)
	{
		mParameterModel.SetParameter(id, value);
		return this;
	}
}

[Serializable]
public class Primitive : IPrimitive
{
	/// <summary>
	/// Keyed by interface type; a type never given to With has no key, and the Hashtable indexer
	/// returns null for it.
	/// </summary>
	private Hashtable mData = new Hashtable();
	public DateTime CreationTime { get; set; }
	public Guid ID { get; set; } = Guid.NewGuid();
	public object GetData(Type type) { return mData[type]; }

	/// <summary>Hands out the data under each of the given interfaces.</summary>
	public Primitive With(object data, params Type[] types)
	{
		// One data object may sit under several interfaces, and a later With for the same type
		// replaces the earlier entry.
		foreach (Type type in types)
			mData[type] = data;
		return this;
	}
}

[Serializable]
public class Data : IPrimitiveProjectionEstimated, IPrimitiveProjectionMeasured, IPrimitiveTracking,
	IPrimitiveClassification, IPrimitiveMask, IPrimitiveStationaryTarget, IPrimitiveColor, IPrimitiveEnvironment,
	IPrimitiveView, IPrimitiveForegroundFilter, IPrimitiveMotionBlock, IPrimitiveFlowPatch, IPrimitiveLineSegment
{
	/// <summary>
	/// Starts empty, not null, so code that loops over the heads finds none.
	/// </summary>
	public RectangleF[] Heads { get; set; } = new RectangleF[0];
	public RectangleF EstimatedBoundingBox { get; set; }
	public PointF EstimatedCentroid { get; set; }
	public PointF EstimatedFootprint { get; set; }
	public RectangleF MeasuredBoundingBox { get; set; }
	public PointF MeasuredCentroid { get; set; }
	public PointF MeasuredFootprint { get; set; }
	public int TargetID { get; set; }
	public Shared.TargetClassificationLabel ClassificationType { get; set; }
	public int BoundingBoxWidth { get; set; }
	public int BoundingBoxHeight { get; set; }
	public byte[] CodedMask { get; set; }
	public Shared.StationaryTargetLabel StationaryTargetType { get; set; }
	public double[] ColorHistogram { get; set; }
	public double[] GreyHistogram { get; set; }
	public Shared.GrossChangeEventType GrossChangeType { get; set; }
	public Guid ViewId { get; set; }
	public ImageEdge ImageEdge { get; set; }
	public float[] MaskCoordinates { get; set; }
	/// <summary>
	/// Kept out of binary serialization because MotionBlockData and LineSegmentData are not marked
	/// Serializable; a binary copy has both arrays null.
	/// </summary>
	[NonSerialized] private MotionBlockData[] mMotionBlocks;
	public MotionBlockData[] MotionBlocks { get { return mMotionBlocks; } set { mMotionBlocks = value; } }
	public FlowPatchDataCollection FlowPatches { get; set; }
	[NonSerialized] private LineSegmentData[] mLineSegments;
	public LineSegmentData[] LineSegments { get { return mLineSegments; } set { mLineSegments = value; } }
}

/// <summary>
/// A blank 320x240 frame and ways to look at its pixels.
/// </summary>
public static class Frame
{
	/// <summary>
	/// Matches the default ImageSize camera setting.
	/// </summary>
	public static readonly Size Size = new Size(320, 240);

	/// <summary>
	/// A new bitmap's pixels are all zero, alpha included, so any pixel with nonzero alpha has been
	/// drawn.
	/// </summary>
	public static Bitmap New() { return new Bitmap(Size.Width, Size.Height); }

	/// <summary>Pixels in the inclusive window that are drawn and near the colour; Color.Empty: any drawn pixel.</summary>
	public static int Count(Bitmap b, Color c, int x0, int y0, int x1, int y1)
	{
		int n = 0;
		// The window is clamped to the bitmap, so parts past an edge are skipped, and a window
		// with x1 < x0 or y1 < y0 counts nothing.
		for (int y = Math.Max(0, y0); y <= Math.Min(b.Height - 1, y1); y++)
			for (int x = Math.Max(0, x0); x <= Math.Min(b.Width - 1, x1); x++)
			{
				Color p = b.GetPixel(x, y);
				// Close means the red, green and blue differences add up to under 60: against Lime
				// (0, 255, 0), a pixel (20, 230, 10) gives 55 and counts.
				if (p.A > 0 && (c.IsEmpty || Math.Abs(p.R - c.R) + Math.Abs(p.G - c.G) + Math.Abs(p.B - c.B) < 60))
					n++;
			}
		return n;
	}

	public static bool Is(Bitmap b, int x, int y, Color c) { return Count(b, c, x, y, x, y) == 1; }

	public static bool Blank(Bitmap b, int x, int y) { return b.GetPixel(x, y).A == 0; }
}

/// <summary>
/// A caller's markup module: marks up its primitives as targets.
/// </summary>
public class CallerMarkup : IDiscriminatorMarkup
{
	public bool Markup(Graphics g, IPrimitive[] primitives, DiscriminatorResultABC eventDetails, MarkupDetails markupDetails)
	{
		// Draws with a fresh session, so only default settings apply, and only the first primitive
		// is drawn; an empty array throws.
		return ImageMarkup.MarkupPrimitive(new Session(), g, primitives[0]);
	}
}
