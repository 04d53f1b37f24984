/*
 * Tests the passback, flow-patch, basket, line-segment and passback-with-basket markup in
 * ImageMarkup, together with ComputePointOnLine, GetFlowpatchBoundingBox and
 * GetFlowpatchCollectionTrend. Each test draws onto fresh frames and checks pixel colours and
 * counts derived from the normalized or pixel inputs. Several checks switch features off through
 * Session parameters and expect the related strokes to vanish. BasketTests.Basket is internal so
 * other test files can reuse the same basket.
 */
using System;
using System.Collections;
using System.Drawing;
using Parameters;
using SystemInfrastructure;
using Util;
using Xunit;

public class PassbackTests
{
	/// <summary>
	/// Makes one region per rectangle. Each region holds a single patch running from the
	/// rectangle's top-left to its bottom-right corner, with a dot product of 1.
	/// </summary>
	private static FlowPatchRegionCollection Regions(params RectangleF[] patches)
	{
		FlowPatchRegionCollection regions = new FlowPatchRegionCollection();
		foreach (RectangleF patch in patches)
		{
			FlowPatchWithDotProductCollection collection = new FlowPatchWithDotProductCollection();
			collection.Add(new FlowPatchWithDotProduct(new FlowPatchData(patch.Location, new PointF(patch.Right, patch.Bottom)), 1));
			regions.Add(new FlowPatchRegion(collection, patch));
		}
		return regions;
	}

	private static readonly NormalizedPassbackVector Up = new NormalizedPassbackVector(0, 1);

	[Fact]
	public void FlowRegionsAndDirectionArrowAreDrawn()
	{
		FlowPatchDataCollection flow = new FlowPatchDataCollection();
		flow.Add(new FlowPatchData(new PointF(0.1f, 0.6f), new PointF(0.3f, 0.6f)));
		IPrimitive[] primitives = { new Primitive().With(new Data { FlowPatches = flow }, typeof(IPrimitiveFlowPatch)) };
		PassbackDiscriminatorResult result = new PassbackDiscriminatorResult(
			Regions(new RectangleF(0.05f, 0.05f, 0.1f, 0.1f), new RectangleF(0.8f, 0.8f, 0.1f, 0.1f)),
			Regions(new RectangleF(0.8f, 0.1f, 0.1f, 0.1f)));
		Bitmap b = Frame.New();
		Assert.True(ImageMarkup.MarkupPassback(new Session(), b, primitives, result, null, Up));

		// The flow vector runs from (32,144) to (96,144), since 0.1×320=32 and 0.6×240=144. The
		// point (60,144) lies on it.
		Assert.True(Frame.Is(b, 60, 144, Color.Lime));
		// Both current regions have red left edges, at x=16 and x=256. The bottom-right one also
		// carries cyan, and the previous region, in rows 24..48, is expected in orange.
		Assert.True(Frame.Is(b, 16, 20, Color.Red) && Frame.Is(b, 256, 200, Color.Red));
		Assert.True(Frame.Count(b, Color.Cyan, 256, 192, 288, 216) > 0);
		Assert.True(Frame.Count(b, Color.Orange, 256, 24, 288, 48) > 0);
		// the arrow points up: its tail lies below its centre (160,108), its head above
		Assert.True(Frame.Count(b, Color.Empty, 158, 138, 162, 142) > 0);
		Assert.Equal(0, Frame.Count(b, Color.Empty, 140, 60, 180, 90));
		Assert.True(Frame.Count(b, Color.Empty, 148, 108, 150, 110) > 0);
		Assert.Equal(0, Frame.Count(b, Color.Empty, 148, 135, 150, 140));
	}

	[Fact]
	public void PointOnLineMovesAlongTheVectorEitherWay()
	{
		// The result moves the given distance from the first point toward the second. Starting at
		// y=0.2 and moving 0.3 toward 0.6 gives y=0.5; the reverse and horizontal cases move down
		// and left the same way.
		Assert.Equal(new PointF(0.5f, 0.5f), ImageMarkup.ComputePointOnLine(new PointF(0.5f, 0.2f), new PointF(0.5f, 0.6f), 0.3f));
		PointF down = ImageMarkup.ComputePointOnLine(new PointF(0.5f, 0.6f), new PointF(0.5f, 0.2f), 0.3f);
		Assert.Equal(0.5f, down.X);
		Assert.Equal(0.3f, down.Y, 5);
		Assert.Equal(new PointF(0.3f, 0.5f), ImageMarkup.ComputePointOnLine(new PointF(0.6f, 0.5f), new PointF(0.2f, 0.5f), 0.3f));
	}

	[Fact]
	public void BoundingBoxHoldsEveryPatchAndTrendPointsTheirWay()
	{
		// The box is the union of both patches, 0.1..0.2 and 0.5..0.6. A null collection gives
		// RectangleF.Empty.
		RectangleF box = ImageMarkup.GetFlowpatchBoundingBox(Regions(new RectangleF(0.5f, 0.5f, 0.1f, 0.1f), new RectangleF(0.1f, 0.1f, 0.1f, 0.1f)));
		Assert.Equal(0.1f, box.Left, 5);
		Assert.Equal(0.1f, box.Top, 5);
		Assert.Equal(0.6f, box.Right, 5);
		Assert.Equal(0.6f, box.Bottom, 5);
		Assert.Equal(RectangleF.Empty, ImageMarkup.GetFlowpatchBoundingBox(null));
		// The single patch goes from (0.1,0.1) to (0.2,0.2), down and to the right in the image.
		// The expected −π/4 matches atan2(−0.1, 0.1), with y counted upward.
		Assert.Equal(-Math.PI / 4, ImageMarkup.GetFlowpatchCollectionTrend(Regions(new RectangleF(0.1f, 0.1f, 0.1f, 0.1f))).AngleInRadians, 5);

		// the trend arrow sits in the middle of the box
		Bitmap b = Frame.New();
		ImageMarkup.MarkupFlowPatchPrimitive(new Session(), Graphics.FromImage(b), null,
			new PassbackDiscriminatorResult(Regions(new RectangleF(0.25f, 0.25f, 0.5f, 0.5f)), null));
		// The box centre is (160,120), so strokes are expected around it and nothing left of
		// x=120.
		Assert.True(Frame.Count(b, Color.Empty, 150, 110, 170, 130) > 0);
		Assert.Equal(0, Frame.Count(b, Color.Empty, 0, 0, 120, 239));
	}

	[Fact]
	public void FlowVectorsAreDrawnWholeOrShortened()
	{
		FlowPatchDataCollection flow = new FlowPatchDataCollection();
		flow.Add(new FlowPatchData(new PointF(0.1f, 0.5f), new PointF(0.9f, 0.5f)));
		Bitmap whole = Frame.New(), shortened = Frame.New();
		ImageMarkup.DrawFlowPatchData(new Session(), Graphics.FromImage(whole), Frame.Size, flow);
		ImageMarkup.DrawFlowPatchData(new Session().Set(MarkupParameterId.MarkupFlowPatchDrawVector, false), Graphics.FromImage(shortened), Frame.Size, flow);
		// The whole vector spans x 32..288. The shortened one starts at 0.87×320≈278, which leaves
		// x=270 blank and x=280 lime.
		Assert.True(Frame.Is(whole, 50, 120, Color.Lime));
		// the shortened vector starts .03 before its end: 0.87 of the width
		Assert.True(Frame.Blank(shortened, 270, 120) && Frame.Is(shortened, 280, 120, Color.Lime));
	}
}

public class BasketTests
{
	internal static ShoppingBasket Basket()
	{
		LineSegmentCollection segments = new LineSegmentCollection();
		segments.Add(new LineSegment(new Point(50, 50), new Point(110, 50)));
		// The box (40,40,80,60), the centroid (80,70) and the segment are in pixels. The single
		// 90.0 in the list is expected to give a vertical line through the centroid.
		return new ShoppingBasket(new Rectangle(40, 40, 80, 60), new PointF(80, 70), segments, new ArrayList { 90.0 });
	}

	private static BasketDiscriminatorResult Result()
	{
		ShoppingBasketCollection baskets = new ShoppingBasketCollection();
		baskets.Add(Basket());
		return new BasketDiscriminatorResult(baskets);
	}

	[Fact]
	public void BasketBoxSegmentsMajorLinesCentroidAndAreaAreDrawn()
	{
		Bitmap b = Frame.New();
		AreaOfInterest area = AreaOfInterestTests.Masked(AoiOverlap.None, false, new RectangleF(0.5f, 0.5f, 0.4f, 0.4f));
		Assert.True(ImageMarkup.MarkupBasket(new Session(), b, Result(), area));
		// Expected marks: the box's left edge at x=40, the segment at (70,50), and a vertical
		// magenta line through the centroid at x=80 that reaches above and below it but not past
		// row 100 to y=110.
		Assert.True(Frame.Is(b, 40, 70, Color.Yellow));
		Assert.True(Frame.Is(b, 70, 50, Color.Cyan));
		Assert.True(Frame.Is(b, 80, 95, Color.Magenta) && Frame.Is(b, 80, 45, Color.Magenta) && Frame.Blank(b, 80, 110));
		Assert.True(Frame.Is(b, 83, 73, Color.Yellow));
		Assert.True(Frame.Is(b, 159, 150, Color.Green));
	}

	[Fact]
	public void BasketWithoutAreaOrLinesAndLineSegmentPrimitives()
	{
		Bitmap b = Frame.New();
		// With MarkupBasketLines off, the box is still drawn but neither the cyan segment nor the
		// magenta line appears.
		Assert.True(ImageMarkup.MarkupBasket(new Session().Set(MarkupParameterId.MarkupBasketLines, false), Graphics.FromImage(b), Result()));
		Assert.True(Frame.Is(b, 40, 70, Color.Yellow));
		Assert.Equal(0, Frame.Count(b, Color.Cyan, 0, 0, 319, 239) + Frame.Count(b, Color.Magenta, 0, 0, 319, 239));

		Data data = new Data { LineSegments = new[] { new LineSegmentData(new PointF(0.1f, 0.9f), new PointF(0.9f, 0.9f)) } };
		IPrimitive[] primitives = { new Primitive().With(data, typeof(IPrimitiveLineSegment)) };
		// The segment at 0.9 of the height lands on row 216. With MarkupLineSegment off, the
		// second frame stays empty.
		ImageMarkup.MarkupLineSegmentPrimitive(new Session(), Graphics.FromImage(b), Frame.Size, primitives);
		Assert.True(Frame.Is(b, 160, 216, Color.Cyan));
		Bitmap off = Frame.New();
		ImageMarkup.MarkupLineSegmentPrimitive(new Session().Set(MarkupParameterId.MarkupLineSegment, false), Graphics.FromImage(off), Frame.Size, primitives);
		Assert.Equal(0, Frame.Count(off, Color.Empty, 0, 0, 319, 239));
	}
}

public class PassbackWithBasketTests
{
	private static PassbackWithBasketDiscriminatorResult Result()
	{
		ShoppingBasket basket = new ShoppingBasket(new Rectangle(20, 20, 60, 60), new PointF(50, 50), new LineSegmentCollection(), new ArrayList());
		// The box spans 20..80 around the centroid (50,50). The second point (1,0) is what
		// DetectionDirection returns, and it is used again as the direction argument of the second
		// test.
		return new PassbackWithBasketDiscriminatorResult(basket, new PointF(10, 0), new PointF(1, 0), 45, null);
	}

	[Fact]
	public void BasketBoxCentroidVelocityAndAngleBoundsAreDrawn()
	{
		Bitmap b = Frame.New();
		Assert.True(ImageMarkup.MarkupPassbackWithBasket(new Session(), Graphics.FromImage(b), Result()));
		Assert.True(Frame.Is(b, 20, 60, Color.Yellow) || Frame.Is(b, 19, 60, Color.Yellow));
		Assert.True(Frame.Count(b, Color.Yellow, 50, 45, 50, 55) >= 5);
		// bounds at 45 degrees either side of the detection direction, 30 pixels long
		Assert.True(Frame.Count(b, Color.Red, 62, 30, 70, 38) > 0 && Frame.Count(b, Color.Red, 62, 62, 70, 70) > 0);
		// Directly right of the centroid there is no red: only the two bounding lines at ±45
		// degrees are drawn.
		Assert.Equal(0, Frame.Count(b, Color.Red, 60, 46, 75, 54));
		// velocity arrow left of the centroid, detection arrow at (160,108), both pointing right
		Assert.True(Frame.Count(b, Color.Empty, 25, 48, 40, 52) > 0);
		Assert.True(Frame.Count(b, Color.Empty, 140, 106, 150, 110) > 0 && Frame.Count(b, Color.Empty, 172, 106, 200, 110) == 0);
	}

	[Fact]
	public void BoundsAndVelocityFollowTheirParameters()
	{
		Bitmap b = Frame.New();
		// With both vector flags off, neither the red bounds nor the velocity arrow left of the
		// centroid appear.
		Session session = new Session().Set(MarkupParameterId.MarkupShowPassbackultraVector, false)
			.Set(MarkupParameterId.MarkupShowNormalizedPassbackVector, false);
		PassbackWithBasketDiscriminatorResult result = Result();
		Assert.True(ImageMarkup.MarkupPassbackWithBasket(session, b, null, result, null, result.DetectionDirection, 45));
		Assert.Equal(0, Frame.Count(b, Color.Red, 55, 25, 79, 75));
		Assert.Equal(0, Frame.Count(b, Color.Empty, 25, 48, 40, 52));
	}
}
