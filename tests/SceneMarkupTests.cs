/*
 * Checks the scene-level markup in ImageMarkup: match state, stationary targets, colour
 * histograms, gross scene change, foreground filter and periodical motion. Each test draws onto
 * fresh frames and probes pixels. It also checks the false returns and untouched frames when the
 * primitives lack the needed data view, the result is null, or a Session flag switches a feature
 * off.
 */
using System;
using System.Drawing;
using Parameters;
using Shared;
using SystemInfrastructure;
using Util;
using Xunit;

public class SceneMarkupTests
{
	private static readonly RectangleF Box = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f);

	/// <summary>
	/// Wraps one primitive that exposes the data only through the listed view types. A type left
	/// out makes the markup see no data of that kind.
	/// </summary>
	private static IPrimitive[] With(Data data, params Type[] types)
	{
		return new IPrimitive[] { new Primitive().With(data, types) };
	}

	[Fact]
	public void MatchStationaryHistogramSceneAndFilterAreMarkedUp()
	{
		Session session = new Session();
		Bitmap match = Frame.New(), stationary = Frame.New(), histogram = Frame.New(), scene = Frame.New(), filter = Frame.New();
		Assert.True(ImageMarkup.MarkupMatch(session, Graphics.FromImage(match), null, new MatchDiscriminatorResult(MatchDiscriminatorResult.Match.PRECONDITION_ONLY)));
		Assert.True(ImageMarkup.MarkupStationaryTarget(session, Graphics.FromImage(stationary),
			With(new Data { EstimatedBoundingBox = Box, StationaryTargetType = StationaryTargetLabel.NonstationaryHeadlight },
				typeof(IPrimitiveProjectionEstimated), typeof(IPrimitiveStationaryTarget)), null));
		Assert.True(ImageMarkup.MarkupColorHistogram(session, Graphics.FromImage(histogram),
			With(new Data { EstimatedBoundingBox = Box, ColorHistogram = new double[] { 0, 0, 0, 0, 0.5, 0 }, GreyHistogram = new double[] { 0, 0, 0.5 } },
				typeof(IPrimitiveProjectionEstimated), typeof(IPrimitiveColor)), null));
		Assert.True(ImageMarkup.MarkupGrossChange(session, Graphics.FromImage(scene),
			With(new Data { GrossChangeType = GrossChangeEventType.CameraMoved }, typeof(IPrimitiveEnvironment)), null));
		Assert.True(ImageMarkup.MarkupForegroundFilter(session, Graphics.FromImage(filter),
			With(new Data { ImageEdge = ImageEdge.Left, MaskCoordinates = new float[] { 0.5f, 0.5f } }, typeof(IPrimitiveForegroundFilter)), null));

		// The match text is expected along the top middle (x 110..210, rows 0..16), with nothing
		// in the left part of the frame.
		Assert.True(Frame.Count(match, Color.White, 110, 0, 210, 16) > 10);
		Assert.Equal(0, Frame.Count(match, Color.Empty, 0, 0, 90, 239));
		// The box spans x 80..240 and rows 60..180. Its label is expected in the band just above
		// its top-left corner.
		Assert.True(Frame.Is(stationary, 160, 120, Color.Yellow) && Frame.Is(stationary, 100, 75, Color.Yellow));
		Assert.True(Frame.Count(stationary, Color.Yellow, 80, 40, 160, 59) > 10);
		// The colour bin at index 4 gives blue at x=100 and the grey bin gives white at x=200,
		// both on row 181 below the box. Nothing is drawn at x=250.
		Assert.True(Frame.Is(histogram, 100, 181, Color.Blue) && Frame.Is(histogram, 200, 181, Color.White) && Frame.Blank(histogram, 250, 181));
		Assert.True(Frame.Count(scene, Color.White, 220, 0, 319, 16) > 10);
		Assert.Equal(0, Frame.Count(scene, Color.Empty, 0, 0, 150, 239));
		// The Left edge with 0.5 shades the left half: (80,120) and (160,60) are yellow and
		// (240,120) is blank.
		Assert.True(Frame.Is(filter, 80, 120, Color.Yellow) && Frame.Is(filter, 160, 60, Color.Yellow) && Frame.Blank(filter, 240, 120));
	}

	[Fact]
	public void MarkupSkipsWhatItHasNoDataOrColourFor()
	{
		Session session = new Session();
		Bitmap b = Frame.New();
		Graphics g = Graphics.FromImage(b);
		Assert.False(ImageMarkup.MarkupMatch(session, g, null, null));
		// A Stationary label returns true, but the final whole-frame check expects it to leave no
		// mark.
		Assert.True(ImageMarkup.MarkupStationaryTarget(session, g,
			With(new Data { EstimatedBoundingBox = Box, StationaryTargetType = StationaryTargetLabel.Stationary },
				typeof(IPrimitiveProjectionEstimated), typeof(IPrimitiveStationaryTarget)), null));
		// Without the stationary, colour or environment view, the markup returns false.
		Assert.False(ImageMarkup.MarkupStationaryTarget(session, g, With(new Data(), typeof(IPrimitiveProjectionEstimated)), null));
		Assert.False(ImageMarkup.MarkupColorHistogram(session, g, With(new Data(), typeof(IPrimitiveProjectionEstimated)), null));
		Assert.False(ImageMarkup.MarkupGrossChange(session, g, new IPrimitive[] { new Primitive() }, null));
		// ImageEdge.None returns true but draws nothing.
		Assert.True(ImageMarkup.MarkupForegroundFilter(session, g, With(new Data { ImageEdge = ImageEdge.None, MaskCoordinates = new float[] { 0.5f } }, typeof(IPrimitiveForegroundFilter)), null));
		Assert.Equal(0, Frame.Count(b, Color.Empty, 0, 0, 319, 239));
	}

	[Fact]
	public void SceneTextTellsHomeFromAwayAndFilterShadesTowardsItsEdge()
	{
		Session session = new Session().Set(MarkupParameterId.SceneTextPosition, MarkupTextPosition.AboveLeft);
		Bitmap home = Frame.New(), away = Frame.New(), bottom = Frame.New();
		Data data = new Data { GrossChangeType = GrossChangeEventType.LightingChange, ViewId = Guid.NewGuid() };
		ImageMarkup.MarkupGrossChange(session, Graphics.FromImage(home), With(data, typeof(IPrimitiveEnvironment), typeof(IPrimitiveView)), null);
		data.ViewId = Guid.Empty;
		ImageMarkup.MarkupGrossChange(session, Graphics.FromImage(away), With(data, typeof(IPrimitiveEnvironment), typeof(IPrimitiveView)), null);
		int homeWidth = 0, awayWidth = 0;
		for (int x = 0; x < Frame.Size.Width; x++)
		{
			// Records the rightmost column with white text in rows 16..40. The text for a
			// non-empty ViewId must end at least 20 pixels left of the text for Guid.Empty.
			if (Frame.Count(home, Color.White, x, 16, x, 40) > 0) homeWidth = x;
			if (Frame.Count(away, Color.White, x, 16, x, 40) > 0) awayWidth = x;
		}
		Assert.InRange(homeWidth, 40, awayWidth - 20);

		ImageMarkup.MarkupForegroundFilter(session, Graphics.FromImage(bottom),
			With(new Data { ImageEdge = ImageEdge.Bottom, MaskCoordinates = new float[] { 0.5f } }, typeof(IPrimitiveForegroundFilter)), null);
		// The Bottom edge with 0.5 shades the lower half, reaching (160,200) but not (160,60).
		Assert.True(Frame.Is(bottom, 160, 200, Color.Yellow) && Frame.Blank(bottom, 160, 60));
	}
}

public class PeriodicalMotionTests
{
	private static IPrimitive[] Blocks()
	{
		// An Active block at (0.25,0.25) and a Static block at (0.5,0.5).
		Data data = new Data { MotionBlocks = new[] { new MotionBlockData(new PointF(0.25f, 0.25f), MotionBlockFlag.Active), new MotionBlockData(new PointF(0.5f, 0.5f), MotionBlockFlag.Static) } };
		return new IPrimitive[] { new Primitive().With(data, typeof(IPrimitiveMotionBlock)) };
	}

	private static PeriodicalMotionDiscriminatorResult Result()
	{
		MotionBlockCoordinateCollection points = new MotionBlockCoordinateCollection();
		// The single point scales to (240,120).
		points.Add(new PointF(0.75f, 0.5f));
		return new PeriodicalMotionDiscriminatorResult(points);
	}

	[Fact]
	public void BlocksAndDoubleArrowsAreDrawn()
	{
		Bitmap b = Frame.New();
		ImageMarkup.MarkupPeriodicalMotionPrimitive(new Session(), Graphics.FromImage(b), Frame.Size, Blocks());
		Assert.True(ImageMarkup.MarkupPeriodicalMotion(new Session(), b, Blocks(), Result(), null));
		// The active block is expected as a red square from (80,60) to (87,67), and the static
		// block as blue at (164,124).
		Assert.True(Frame.Is(b, 80, 60, Color.Red) && Frame.Is(b, 87, 67, Color.Red) && Frame.Blank(b, 88, 68));
		Assert.True(Frame.Is(b, 164, 124, Color.Blue));
		// By default the arrows sit above and below the point (rows 110 and 130) with the centre
		// left blank. With the horizontal setting they move left and right to x 232 and 248.
		Assert.True(Frame.Is(b, 240, 110, Color.Yellow) && Frame.Is(b, 240, 130, Color.Yellow) && Frame.Blank(b, 230, 120));
	}

	[Fact]
	public void ArrowsFollowTheDirectionAndTheAreaIsDrawn()
	{
		Bitmap b = Frame.New();
		AreaOfInterest area = AreaOfInterestTests.Masked(AoiOverlap.None, false, new RectangleF(0.125f, 0.125f, 0.25f, 0.25f));
		ImageMarkup.MarkupPeriodicalMotion(new Session().Set(MarkupParameterId.PeriodicalMotionDirection, PeriodicalMotionDirection.Horizontal),
			Graphics.FromImage(b), Frame.Size, Blocks(), Result(), area);
		Assert.True(Frame.Is(b, 232, 120, Color.Yellow) && Frame.Is(b, 248, 120, Color.Yellow) && Frame.Blank(b, 240, 110));
		Assert.True(Frame.Is(b, 39, 40, Color.Green));

		Bitmap off = Frame.New();
		// The feature switched off, a primitive without motion blocks, and DrawMotionBlocks off
		// are each expected to leave the frame empty.
		ImageMarkup.MarkupPeriodicalMotion(new Session().Set(MarkupParameterId.MarkupPeriodicalMotion, false), off, Blocks(), Result(), area);
		ImageMarkup.MarkupPeriodicalMotion(new Session(), off, new IPrimitive[] { new Primitive() }, Result(), null);
		ImageMarkup.MarkupPeriodicalMotionPrimitive(new Session().Set(MarkupParameterId.DrawMotionBlocks, false), Graphics.FromImage(off), Frame.Size, Blocks());
		Assert.Equal(0, Frame.Count(off, Color.Empty, 0, 0, 319, 239));
	}
}
