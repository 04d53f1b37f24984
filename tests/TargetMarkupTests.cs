/*
 * Checks how ImageMarkup draws primitives and areas of interest onto a frame from the Frame
 * helper. Each test probes pixel colours at positions worked out by scaling normalized coordinates
 * to the 320 by 240 size that GetImageSize reports. Person builds a classified primitive that
 * carries both measured and estimated projections. Session parameters then choose which
 * projection, colour, mask, head regions and labels are drawn. The area tests pass one
 * MarkupDetails through repeated calls, so the event text is drawn only once while the arrows are
 * drawn every time.
 */
using System;
using System.Drawing;
using Parameters;
using Shared;
using SystemInfrastructure;
using Util;
using Xunit;

public class TargetMarkupTests
{
	/// <summary>
	/// The measured and estimated projections are placed apart, with the estimated box and centroid
	/// in the upper-left quarter, so a test can tell from a coordinate which one was drawn. Only
	/// the measured side has a footprint.
	/// </summary>
	private static Primitive Person(RectangleF measured)
	{
		Data data = new Data { ClassificationType = TargetClassificationLabel.Person, MeasuredBoundingBox = measured,
			MeasuredCentroid = new PointF(0.5f, 0.5f), MeasuredFootprint = new PointF(0.5f, 0.7f),
			EstimatedBoundingBox = new RectangleF(0.125f, 0.125f, 0.25f, 0.25f), EstimatedCentroid = new PointF(0.25f, 0.25f) };
		// One Data object is passed for all four projection and classification interfaces.
		return new Primitive().With(data, typeof(IPrimitiveClassification), typeof(IPrimitiveProjectionMeasured),
			typeof(IPrimitiveProjectionEstimated), typeof(IPrimitiveProjectionBase));
	}

	[Fact]
	public void PrimitiveGetsBoxCrossXAndClassLabel()
	{
		Bitmap b = Frame.New();
		// The box 0.25,0.25,0.5,0.5 scales to pixels 80..240 by 60..180, so (80,100) lies on its
		// left edge. The centroid (0.5,0.5) lands at (160,120) and the footprint (0.5,0.7) at
		// (160,168).
		Assert.True(ImageMarkup.MarkupPrimitive(new Session(), Graphics.FromImage(b), Person(new RectangleF(0.25f, 0.25f, 0.5f, 0.5f))));
		Assert.True(Frame.Is(b, 80, 100, Color.Red));
		// A cross marks the centroid: points 4 pixels straight out from (160,120) are red.
		Assert.True(Frame.Is(b, 164, 120, Color.Red) && Frame.Is(b, 160, 116, Color.Red));
		// An X marks the footprint: the diagonal point (164,172) is red, while (164,168), straight
		// to the side, stays blank.
		Assert.True(Frame.Is(b, 164, 172, Color.Red) && Frame.Blank(b, 164, 168));
		// The box is outlined, not filled.
		Assert.True(Frame.Blank(b, 150, 140));
		// The class label is written in the band just above the box top at row 60.
		Assert.True(Frame.Count(b, Color.Red, 80, 40, 160, 58) > 10);
	}

	[Fact]
	public void ProjectionIsEstimatedOrMeasuredByParameter()
	{
		Primitive p = Person(new RectangleF(0.5f, 0.5f, 0.25f, 0.25f));
		Session session = new Session();
		// With default parameters the measured box is used and the markup point is the footprint.
		// Turning on UnionWithHeads switches the point to the centroid.
		Assert.Equal(new Size(320, 240), ImageMarkup.GetImageSize(session));
		Assert.Equal(new RectangleF(0.5f, 0.5f, 0.25f, 0.25f), ImageMarkup.GetMarkupBoundingBox(session, p));
		Assert.Equal(new PointF(0.5f, 0.7f), ImageMarkup.GetMarkupPoint(session, p));
		Assert.Equal(new PointF(0.5f, 0.5f), ImageMarkup.GetMarkupPoint(new Session().Set(InferenceParameterId.UnionWithHeads, true), p));

		session.Set(MarkupParameterId.UseEstimatedForegroundMask, true);
		// UseEstimatedForegroundMask swaps in the estimated box and centroid. The estimated side
		// has no footprint, so the footprint comes back empty.
		Assert.Equal(new RectangleF(0.125f, 0.125f, 0.25f, 0.25f), ImageMarkup.GetMarkupBoundingBox(session, p));
		Assert.Equal(new PointF(0.25f, 0.25f), ImageMarkup.GetMarkupCentroid(session, p));
		Assert.Equal(PointF.Empty, ImageMarkup.GetMarkupFootprint(session, p));
		Bitmap b = Frame.New();
		ImageMarkup.Markup(session, Graphics.FromImage(b), p, true, true, false);
		// The estimated box scales to x 40..120 and y 30..90 and its centroid to (80,60), so
		// (40,40) lies on the box edge and (84,60) on the cross.
		Assert.True(Frame.Is(b, 40, 40, Color.Red) && Frame.Is(b, 84, 60, Color.Red));
		// The count over the quadrant from (161,121), where the measured box lies, must be zero,
		// so the measured projection is not drawn alongside the estimated one.
		Assert.Equal(0, Frame.Count(b, Color.Empty, 161, 121, 319, 239));
	}

	[Fact]
	public void ColoursFollowTheClassOrMarkupAll()
	{
		Session session = new Session();
		// Vehicles get blue by default, but MarkupAll overrides every class colour with lime.
		Assert.Equal(Color.Blue, ImageMarkup.GetColorForClassification(session, TargetClassificationLabel.Vehicle));
		session.Set(MarkupParameterId.MarkupAll, true);
		Assert.Equal(Color.Lime, ImageMarkup.GetColorForClassification(session, TargetClassificationLabel.Vehicle));

		// without a classification MarkupPrimitive uses the Unrecognized colour, Markup black
		Primitive p = new Primitive().With(new Data { MeasuredBoundingBox = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f) }, typeof(IPrimitiveProjectionMeasured));
		Bitmap b = Frame.New(), black = Frame.New();
		Assert.True(ImageMarkup.MarkupPrimitive(new Session(), Graphics.FromImage(b), p));
		ImageMarkup.Markup(new Session(), Graphics.FromImage(black), p, true, false, false);
		// Both calls draw the same box edge at (80,100): white from MarkupPrimitive, black from
		// Markup.
		Assert.True(Frame.Is(b, 80, 100, Color.White) && Frame.Is(black, 80, 100, Color.Black));
		// A primitive with no data is not drawn, and MarkupPrimitive reports false.
		Assert.False(ImageMarkup.MarkupPrimitive(new Session(), Graphics.FromImage(b), new Primitive()));
	}

	[Fact]
	public void MotionMaskDecodesTwoByteRunLengthsAndHeadsAreDrawn()
	{
		Primitive p = Person(new RectangleF(0.5f, 0.5f, 0.125f, 0.25f));
		Data data = (Data)p.GetData(typeof(IPrimitiveProjectionMeasured));
		p.With(data, typeof(IPrimitiveMask));
		// The declared mask size matches the measured box in pixels, 0.125*320 = 40 by 0.25*240 =
		// 60, so mask pixels map one to one onto x 160..199 and y 120..179.
		data.BoundingBoxWidth = 40;
		data.BoundingBoxHeight = 60;
		// skip 3*256+16 = 784 pixels (row 19, column 24), paint 16, skip 5
		data.CodedMask = new byte[] { 3, 0, 16, 16, 5 };
		data.Heads = new[] { new RectangleF(0.0625f, 0.0625f, 0.125f, 0.125f) };
		Session session = new Session().Set(MarkupParameterId.DrawBox, false).Set(MarkupParameterId.DrawCross, false)
			.Set(MarkupParameterId.DrawX, false).Set(MarkupParameterId.TextPosition, MarkupTextPosition.Hidden)
			.Set(MarkupParameterId.ShowRegionsOfHeads, true);
		Bitmap b = Frame.New();
		ImageMarkup.MarkupPrimitive(session, Graphics.FromImage(b), p);

		// Only the 16 painted pixels are red inside the box: row 19 is y 139, and columns 24..39
		// are x 184..199.
		Assert.Equal(16, Frame.Count(b, Color.Red, 160, 120, 199, 179));
		Assert.True(Frame.Is(b, 184, 139, Color.Red) && Frame.Is(b, 199, 139, Color.Red));
		// The mask is painted semi-transparent, with alpha between 100 and 160.
		Assert.InRange(b.GetPixel(190, 139).A, 100, 160);
		// The head rectangle scales to x 20..60 and y 15..45, so (20,30) lies on its left edge. It
		// is drawn yellow because ShowRegionsOfHeads is on.
		Assert.True(Frame.Is(b, 20, 30, Color.Yellow));

		data.Heads = null;
		// Without heads the primitive is still drawn, and the call returns true.
		Assert.True(ImageMarkup.MarkupPrimitive(session, Graphics.FromImage(Frame.New()), p));
	}
}

public class AoiMarkupTests
{
	private static AreaOfInterest Area(AoiEventType type)
	{
		AreaOfInterest area = AreaOfInterestTests.Masked(AoiOverlap.None, true, new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
		area.EventType = type;
		return area;
	}

	private static readonly PointF[] Points = { new PointF(0.25f, 0.5f), new PointF(0.75f, 0.5f) };

	[Fact]
	public void AreaIsShadedTextDrawnOncePerImageAndArrowEveryTime()
	{
		MarkupDetails details = new MarkupDetails();
		Bitmap b = Frame.New();
		// The area spans pixels 80..240 by 60..180, so (160,100) inside is shaded blue and
		// (60,100) outside is not. The two points land at (80,120) and (240,120).
		Assert.True(ImageMarkup.MarkupAOI(new Session(), Graphics.FromImage(b), Area(AoiEventType.Entry), null, Points, details));
		Assert.True(Frame.Is(b, 160, 100, Color.Blue) && Frame.Blank(b, 60, 100));
		// The event text is written in white in the top-left band and recorded in details, with
		// the text count set to one.
		Assert.True(Frame.Count(b, Color.White, 0, 0, 100, 16) > 10);
		// An entry event gets a yellow arrow that reaches (65,120), left of the first point.
		Assert.True(Frame.Is(b, 65, 120, Color.Yellow));
		Assert.Equal(new object[] { "Entered area" }, details.mMarkedUpText.ToArray());
		Assert.Equal(1, details.mTextMarkupCount);

		Bitmap again = Frame.New();
		// Reusing the same details keeps the text from being drawn again at the top, while the
		// arrow is still drawn.
		ImageMarkup.MarkupAOI(new Session(), Graphics.FromImage(again), Area(AoiEventType.Entry), null, Points, details);
		Assert.Equal(0, Frame.Count(again, Color.Empty, 0, 0, 319, 100));
		Assert.True(Frame.Is(again, 65, 120, Color.Yellow));

		Bitmap inside = Frame.New();
		ImageMarkup.MarkupAOI(new Session(), Graphics.FromImage(inside), Area(AoiEventType.Inside), null, Points, new MarkupDetails());
		// An Inside event draws no arrow in the band around the points' row.
		Assert.Equal(0, Frame.Count(inside, Color.Yellow, 0, 110, 319, 130));
	}

	[Fact]
	public void OutlineColourFollowsThePlaneAndFullFrameIsShadedWhole()
	{
		Bitmap b = Frame.New();
		PolygonF polygon = new PolygonF(new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
		// The Bitmap overload outlines the polygon just outside its left edge at x 79 and shades
		// the inside. Its boolean argument picks blue when true and green when false.
		ImageMarkup.MarkupAOI(new Session(), b, polygon, true, null);
		Assert.True(Frame.Is(b, 79, 100, Color.Blue) && Frame.Is(b, 160, 100, Color.Blue) && Frame.Blank(b, 60, 100));
		ImageMarkup.MarkupAOI(new Session(), b, polygon, false, null);
		Assert.True(Frame.Is(b, 79, 100, Color.Green));

		Bitmap full = Frame.New();
		// A full-frame area is shaded over the whole image, down to both bottom corners.
		AreaOfInterest fullFrame = new AreaOfInterest(AoiEventType.Exit, AoiOverlap.None, TimeSpan.Zero, TimeSpan.Zero, true, GroundplaneFeaturePoint.Footprint, FirstOnly.No);
		ImageMarkup.MarkupAOI(new Session(), Graphics.FromImage(full), fullFrame, null, null, new MarkupDetails());
		Assert.True(Frame.Is(full, 5, 235, Color.Blue) && Frame.Is(full, 315, 235, Color.Blue));

		// an area with neither full frame nor polygon is logged, not shaded
		MarkupDetails details = new MarkupDetails();
		Assert.True(ImageMarkup.MarkupAOI(new Session(), Graphics.FromImage(Frame.New()), new AreaOfInterest(), null, null, details));
		// The call still returns true but records no marked-up area in details.
		Assert.False(details.mMarkedUpAOI);
	}
}
