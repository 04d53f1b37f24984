/*
 * Checks EventDescriptor's multi-line ToString layout for the header, result, primitives and
 * nested child groups, and how pending IDs and status are set for ending descriptors and clones.
 * It also covers rejection of non-primitive entries and which members survive a BinaryFormatter
 * round trip. The last test pins the single line each discriminator result prints at indent level
 * 1. Together they record the text format that logs and comparisons depend on.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SystemInfrastructure;
using Xunit;

public class EventDescriptorTests
{
	/// <summary>
	/// Exposes one Data through both the estimated-projection and tracking views, so the printed
	/// primitive line carries a Target, a Centroid and a BBox instead of null.
	/// </summary>
	private static Primitive Target(DateTime time)
	{
		Data data = new Data { TargetID = 7, EstimatedCentroid = new PointF(0.5f, 0.25f), EstimatedBoundingBox = new RectangleF(0.25f, 0.5f, 0.5f, 0.25f) };
		return new Primitive { CreationTime = time }.With(data, typeof(IPrimitiveProjectionEstimated), typeof(IPrimitiveTracking));
	}

	/// <summary>
	/// Empty entries are kept, so the newline after the last line shows up as a final "" element in
	/// the expected arrays.
	/// </summary>
	private static string[] Lines(string text)
	{
		return text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
	}

	[Fact]
	public void DescriptorPrintsPrimitivesResultAndChildGroups()
	{
		Primitive p = Target(new DateTime(2026, 1, 2, 3, 4, 5, 678));
		EventID discriminator = EventID.NewEventID();
		EventDescriptor child = new EventDescriptor(discriminator, null, new ArrayList(), new TripwireDiscriminatorResult(LineCrossDirection.LeftRight));
		// The last argument is a list of child groups: here one group holding the child and one
		// empty group. #Children=2 counts both groups, yet only the non-empty group produces a
		// Child line.
		EventDescriptor parent = new EventDescriptor(discriminator, null, new ArrayList { p },
			new TripwireDiscriminatorResult(LineCrossDirection.RightLeft), new ArrayList { new ArrayList { child }, new ArrayList() });

		// Descriptors are numbered in print order, with the parent as [0] and the child as [1]
		// under a two-space indent. The child's header has no #Children field, and the primitive's
		// milliseconds are printed after the time.
		Assert.Equal(new[] {
			String.Format("Descriptor[0]: ID={0}, DiscriminatorID={1}, Status=EVENT_OCCURRED, #Primitives=1, #Children=2, Result=", parent.EventDescriptorID.ID, discriminator.ID),
			"CrossingDirection=RightLeft",
			String.Format("Primitive[0]: Time={0}, 678ms, ID={1}, Target=7, Centroid={2}, BBox={3}", p.CreationTime, p.ID, new PointF(0.5f, 0.25f), new RectangleF(0.25f, 0.5f, 0.5f, 0.25f)),
			"Child[0]:",
			String.Format("  Descriptor[1]: ID={0}, DiscriminatorID={1}, Status=EVENT_OCCURRED, #Primitives=0, Result=", child.EventDescriptorID.ID, discriminator.ID),
			"  CrossingDirection=LeftRight",
			"" }, Lines(parent.ToString()));
		// A descriptor built without an explicit pending ID reports its own ID as pending.
		Assert.Equal(parent.EventDescriptorID, parent.PendingEventDescriptorID);
	}

	[Fact]
	public void EndingDescriptorKeepsPendingIdAndCloneGetsItsOwnId()
	{
		EventDescriptor first = new EventDescriptor(EventID.NewEventID(), null, new ArrayList(), null);
		// The ending descriptor takes an explicit status and the ID of the descriptor it ends.
		// That ID becomes its pending ID, while it gets a new ID of its own.
		EventDescriptor ending = new EventDescriptor(first.EventID, null, EventDescriptor.EventStatus.EVENT_FAILED,
			first.EventDescriptorID, new ArrayList(), null);
		Assert.Equal(first.EventDescriptorID, ending.PendingEventDescriptorID);
		Assert.NotEqual(first.EventDescriptorID, ending.EventDescriptorID);
		Assert.Equal(EventDescriptor.EventStatus.EVENT_FAILED, ending.Status);

		// The clone gets a fresh ID and the requested status, but Assert.Same shows it shares the
		// same Primitives list object with the descriptor it was cloned from.
		EventDescriptor clone = ending.Clone(EventDescriptor.EventStatus.EVENT_TRANSFER, first.EventDescriptorID);
		Assert.NotEqual(ending.EventDescriptorID, clone.EventDescriptorID);
		Assert.Equal(EventDescriptor.EventStatus.EVENT_TRANSFER, clone.Status);
		Assert.Same(ending.Primitives, clone.Primitives);
		Assert.Equal(ending.EventID, clone.EventID);
	}

	[Fact]
	public void PrimitiveWithoutDataPrintsNullAndNonPrimitivesAreRefused()
	{
		EventDescriptor d = new EventDescriptor(EventID.NewEventID(), null, new ArrayList { new Primitive() }, null);
		// Index 1 is the primitive line, because a null result adds no line after the header. A
		// primitive with no data views prints null for all three fields.
		Assert.EndsWith(", Target=null, Centroid=null, BBox=null", Lines(d.ToString())[1]);
		// Each entry of the list is cast to a primitive, so a string entry makes the constructor
		// throw InvalidCastException.
		Assert.Throws<InvalidCastException>(() => new EventDescriptor(EventID.NewEventID(), null, new ArrayList { "x" }, null));
	}

	[Fact]
	public void DescriptorAndResultSurviveBinarySerializationButMarkupDoesNot()
	{
		EventDescriptor d = new EventDescriptor(EventID.NewEventID(), new CallerMarkup(), new ArrayList { Target(DateTime.Now) },
			new AreaOfInterestDiscriminatorResult(0.5, AoiEventType.Exit));
		MemoryStream stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, d);
		stream.Position = 0;
		EventDescriptor back = (EventDescriptor)new BinaryFormatter().Deserialize(stream);

		Assert.Equal(d.EventDescriptorID, back.EventDescriptorID);
		Assert.Equal(d.EventID, back.EventID);
		Assert.Equal(d.Primitives[0].CreationTime, back.Primitives[0].CreationTime);
		Assert.Equal(AoiEventType.Exit, ((AreaOfInterestDiscriminatorResult)back.DiscriminatorResult).EventType);
		// IDs, primitive times and the result's fields come back from deserialization, but the
		// markup does not; it is null afterwards.
		Assert.Null(back.Markup);

		// a passback-with-basket result carries its masked area along
		AreaOfInterest area = AreaOfInterestTests.Masked(AoiOverlap.All, true, new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
		stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, new EventDescriptor(EventID.NewEventID(), null, new ArrayList(),
			new PassbackWithBasketDiscriminatorResult(BasketTests.Basket(), new PointF(1, 0), new PointF(0, 1), 45, area)));
		stream.Position = 0;
		PassbackWithBasketDiscriminatorResult result = (PassbackWithBasketDiscriminatorResult)((EventDescriptor)new BinaryFormatter().Deserialize(stream)).DiscriminatorResult;
		string error = "";
		// Equals fills error with a description on mismatch, and Assert.True shows it as the
		// failure message.
		Assert.True(area.Equals(result.AOI, ref error), error);
		// The mask bitmap's pixels survive serialization, not just the area's shape.
		Assert.Equal(Color.White.ToArgb(), result.AOI.Mask.GetPixel(4, 4).ToArgb());
		Assert.Equal(new Rectangle(40, 40, 80, 60), result.BasketBoundingBox);
	}

	[Fact]
	public void ResultsPrintTheirValuesAtTheirLevel()
	{
		FlowPatchWithDotProductCollection patches = new FlowPatchWithDotProductCollection();
		patches.Add(new FlowPatchWithDotProduct(new FlowPatchData(new PointF(1, 2), new PointF(3, 4)), 5));
		FlowPatchRegionCollection regions = new FlowPatchRegionCollection();
		regions.Add(new FlowPatchRegion(patches, new RectangleF(1, 2, 3, 4)));
		Util.LineSegmentCollection segments = new Util.LineSegmentCollection();
		segments.Add(new Util.LineSegment(new Point(1, 2), new Point(3, 4)));
		ShoppingBasket basket = new ShoppingBasket(new Rectangle(1, 2, 3, 4), new PointF(2, 4), segments, new ArrayList());
		ShoppingBasketCollection baskets = new ShoppingBasketCollection();
		baskets.Add(basket);
		MotionBlockCoordinateCollection blocks = new MotionBlockCoordinateCollection();
		blocks.Add(new PointF(6, 7));
		string nl = Environment.NewLine;

		// Level 1 indents two spaces. The nested collections below show level 2 indenting four.
		Assert.Equal("  CrossingDirection=Either" + nl, new TripwireDiscriminatorResult(LineCrossDirection.Either).ToString(1));
		Assert.Equal("  PercentageOverlap=50, EventType=Inside" + nl, new AreaOfInterestDiscriminatorResult(50, AoiEventType.Inside).ToString(1));
		Assert.Equal("  ClassificationLabel=Train, Confidence=1" + nl, new TargetClassificationLabelDiscriminatorResult(Shared.TargetClassificationLabel.Train, 1).ToString(1));
		Assert.Equal("  MatchState=PRECONDITION_TWICE" + nl, new MatchDiscriminatorResult(MatchDiscriminatorResult.Match.PRECONDITION_TWICE).ToString(1));
		// Angles given in radians print in degrees, π/2 as 90 and π as 180. For direction, posture
		// and speed alike, the constructor's first value prints as After and the second as Before.
		Assert.Equal("  Direction: After=90, Before=180" + nl, new ChangeOfDirectionDiscriminatorResult(Math.PI / 2, Math.PI).ToString(1));
		Assert.Equal("  Posture: Type=FALLING, After=1, Before=2" + nl, new ChangeOfPostureDiscriminatorResult(ChangeOfPostureDiscriminatorResult.Type.FALLING, 1, 2).ToString(1));
		Assert.Equal("  Direction: Type=INCREASING, After=3, Before=1" + nl, new ChangeOfSpeedDiscriminatorResult(ChangeOfSpeedDiscriminatorResult.Type.INCREASING, 3, 1).ToString(1));
		Assert.Equal("  AveragedSpeed={X=1, Y=2}, ComputedSpeed={X=3, Y=4}, Threshold={X=5, Y=6}" + nl,
			new SpeedDiscriminatorResult(new PointF(1, 2), new PointF(3, 4), new PointF(5, 6)).ToString(1));
		Assert.Equal("  Speed, NormalcyType=ABOVE, Value=5, Percentile=95" + nl,
			new NormalcyDiscriminatorResult(NormalcyDiscriminatorResult.NormalcyType.ABOVE, 5, 95, "Speed").ToString(1));
		// The motion blocks print on one line, followed by a line holding a single space.
		Assert.Equal("  MotionBlocks = [0]: {X=6, Y=7}" + nl + " " + nl, new PeriodicalMotionDiscriminatorResult(blocks).ToString(1));
		// Only the basket box and the first point passed in (8,9) are printed; the second point,
		// the 45 and the area add nothing. The point line has no indent.
		Assert.Equal("  BasketBoundingBox: {X=1,Y=2,Width=3,Height=4}" + nl + "{X=8, Y=9}" + nl,
			new PassbackWithBasketDiscriminatorResult(basket, new PointF(8, 9), new PointF(1, 0), 45, null).ToString(1));

		// nested collections are printed one level deeper
		Assert.Equal("  CurrentShoppingBaskets[1]: " + nl + "    [0]: BoundingBox: {X=1,Y=2,Width=3,Height=4}, Centroid={X=2, Y=4}LineSegments: [0]: {X=1,Y=2}-{X=3,Y=4}" + nl + nl,
			new BasketDiscriminatorResult(baskets).ToString(1));
		// Current regions print as a counted, indented list. The previous regions' header follows
		// with no indent, showing a count of 0.
		Assert.Equal("  CurrentFlowPatchReginos[1]: " + nl
			+ "    [0]: FlowPatchCollection: [0]: FlowPatch: StartPoint={X=1, Y=2}, EndPoint={X=3, Y=4}, DotProduct=5" + nl + ", BoundingBox={X=1,Y=2,Width=3,Height=4}" + nl
			+ "PreviousFlowPatchRegions[0]: " + nl,
			new PassbackDiscriminatorResult(regions, new FlowPatchRegionCollection()).ToString(1));
	}
}
