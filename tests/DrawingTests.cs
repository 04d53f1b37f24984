/*
 * Exercises the ImageMarkup drawing helpers, which take shapes in normalized 0..1 coordinates plus
 * a frame size, by drawing on fresh frames. The Frame helpers then probe single pixels and pixel
 * counts in regions to show where each stroke landed. Most checks are worked out from the
 * normalized inputs, for example 0.25 of a 320-pixel width giving x=80. The third test covers text
 * placement, including how an over-wide label is split at a colon and what the text overloads
 * return.
 */
using System.Drawing;
using SystemInfrastructure;
using Util;
using Xunit;

public class DrawingTests
{
	/// <summary>
	/// Passed to every helper so that the normalized inputs are scaled against the frame
	/// dimensions.
	/// </summary>
	private static readonly Size S = Frame.Size;

	[Fact]
	public void ShapesLandWhereTheNormalizedInputSays()
	{
		Bitmap b = Frame.New();
		RectangleF box = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f);
		// The fill spans 0..0.125 of each side, so (39,29) is expected filled and (40,30) blank:
		// 0.125×320=40 and 0.125×240=30.
		Assert.True(ImageMarkup.FillBox(b, S, new RectangleF(0, 0, 0.125f, 0.125f), Color.Red));
		Assert.True(ImageMarkup.DrawBox(b, S, box, Color.Blue, 1));
		Assert.True(ImageMarkup.DrawLine(b, S, new PointF(0, 0.5f), new PointF(0.2f, 0.5f), Color.Lime, 1));
		Assert.True(ImageMarkup.DrawCross(b, S, new PointF(0.5f, 0.5f), 5, Color.Yellow, 1));
		Assert.True(ImageMarkup.DrawX(b, S, new PointF(0.375f, 0.5f), 5, Color.Cyan, 1));
		Assert.True(ImageMarkup.DrawCircle(b, S, new PointF(0.5f, 0.5f), 0.1f, Color.Magenta, 1));
		Assert.True(ImageMarkup.DrawRectangle(b, S, new RectangleF(0.5f, 0.875f, 0.25f, 0.0625f), Color.Orange, 1));

		Assert.True(Frame.Is(b, 39, 29, Color.Red));
		Assert.True(Frame.Blank(b, 40, 30));
		Assert.True(Frame.Is(b, 80, 100, Color.Blue));
		// The box's far corner may land on either of two neighbouring pixels, so both are
		// accepted.
		Assert.True(Frame.Is(b, 239, 179, Color.Blue) || Frame.Is(b, 240, 180, Color.Blue));
		Assert.True(Frame.Is(b, 30, 120, Color.Lime));
		Assert.True(Frame.Blank(b, 70, 120));
		// A cross of size 5 at (160,120) reaches x=165 and y=125. The X at 0.375 of the width
		// (x=120) has a diagonal through (125,125) but no horizontal arm at (125,120).
		Assert.True(Frame.Is(b, 165, 120, Color.Yellow) && Frame.Is(b, 160, 125, Color.Yellow));
		Assert.True(Frame.Is(b, 125, 125, Color.Cyan) && Frame.Blank(b, 125, 120));
		// The circle's interior stays empty. Its outline is expected about 32 pixels from the
		// centre both above (rows 86..90 around 120−32=88) and to the left (x 126..130 around
		// 160−32=128). This means the 0.1 radius is taken against the width in both directions.
		Assert.Equal(0, Frame.Count(b, Color.Magenta, 150, 100, 170, 140));
		Assert.True(Frame.Count(b, Color.Magenta, 159, 86, 161, 90) > 0);
		Assert.True(Frame.Count(b, Color.Magenta, 126, 119, 130, 121) > 0);
		// The rectangle's top edge sits at 0.875×240=210, and its x range is 160..240.
		Assert.True(Frame.Is(b, 200, 210, Color.Orange));
		// The expected values follow from scaling by width−1 and height−1: 0.5×320=160,
		// 0.25×240=60, 0.25×320=80 and 0.5×240=120.
		Assert.Equal(new Rectangle(160, 60, 80, 120), ImageMarkup.ScaleRectangleF(new RectangleF(0.5f, 0.25f, 0.25f, 0.5f), 321, 241));
		Assert.Equal(new Point(160, 120), ImageMarkup.ScalePointF(new PointF(0.5f, 0.5f), 321, 241));
	}

	[Fact]
	public void ArrowsEllipsesHistogramsAndPolygons()
	{
		Bitmap b = Frame.New();
		// The arrow runs at y=0.1×240=24 from x=40 to x=160. Column 60 crosses only the shaft,
		// while column 157 is inside the head.
		Assert.True(ImageMarkup.DrawArrow(b, S, new PointF(0.125f, 0.1f), new PointF(0.5f, 0.1f), Color.Red, 1));
		Assert.True(ImageMarkup.DrawEllipse(b, S, new PointF(0.5f, 0.5f), new PointF(0.1f, 0.1f), Color.Blue, 1));
		// The histogram box covers x 80..240 and rows 120..180. The two colour bins at 0.5 are
		// expected just below it, on row 181: red at x=100 and yellow at x=200, with nothing at
		// x=250.
		Assert.True(ImageMarkup.DrawHistogram(b, S, new RectangleF(0.25f, 0.5f, 0.5f, 0.25f),
			new double[] { 0.5, 0.5, 0, 0, 0, 0 }, new double[] { 0, 0, 0 }, 1));
		Assert.True(ImageMarkup.DrawHistogram(b, S, new RectangleF(0.25f, 0, 0.5f, 0.25f), new double[] { 1 }, new double[] { 1 }, 1));
		// a box ending on the last row gets its bar on that row
		Assert.True(ImageMarkup.DrawHistogram(b, S, new RectangleF(0.25f, 0.5f, 0.5f, 0.499f),
			new double[] { 1, 0, 0, 0, 0, 0 }, new double[] { 0, 0, 0 }, 1));
		PolygonF triangle = new PolygonF();
		triangle.AddPoint(new PointF(0.75f, 0.375f));
		triangle.AddPoint(new PointF(0.875f, 0.375f));
		// A polygon with only two points is refused and returns false. Adding a third point makes
		// it drawable.
		Assert.False(ImageMarkup.DrawPolygon(b, S, triangle, Color.Lime, 1));
		triangle.AddPoint(new PointF(0.875f, 0.5f));
		Assert.True(ImageMarkup.DrawPolygon(b, S, triangle, Color.Lime, 1));

		// the arrow head is wider than the shaft, at the end point only
		Assert.Equal(1, Frame.Count(b, Color.Red, 60, 14, 60, 34));
		Assert.True(Frame.Count(b, Color.Red, 157, 14, 157, 34) > 1);
		Assert.True(Frame.Is(b, 128, 120, Color.Blue) && Frame.Blank(b, 160, 120));
		Assert.True(Frame.Is(b, 100, 181, Color.Red) && Frame.Is(b, 200, 181, Color.Yellow) && Frame.Blank(b, 250, 181));
		Assert.True(Frame.Is(b, 100, 239, Color.Red));
		Assert.Equal(0, Frame.Count(b, Color.Empty, 0, 61, 319, 61));
		// The triangle's corners scale to (240,90), (280,90) and (280,120). The probes hit the
		// middle of the top edge, the middle of the right edge, and (260,105), the midpoint of the
		// slanted edge.
		Assert.True(Frame.Is(b, 260, 90, Color.Lime) && Frame.Is(b, 280, 105, Color.Lime) && Frame.Is(b, 260, 105, Color.Lime));

		// The second bitmap is much smaller, yet the merged image is expected to keep the first
		// image's pixels at full size.
		Bitmap merged = ImageMarkup.MergeImages(b, new Bitmap(16, 12));
		Assert.True(Frame.Is(merged, 260, 90, Color.Lime));
	}

	[Fact]
	public void TextGoesToItsPositionAndSplitsAtColonsWhenTooWide()
	{
		Bitmap b = Frame.New();
		Graphics g = Graphics.FromImage(b);
		RectangleF box = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f);
		// The box spans x 80..240 and rows 60..180. TopLeft text is expected only in the band just
		// above the box's top-left corner, and BelowRight text only just inside its bottom-right
		// corner.
		Assert.True(ImageMarkup.DrawText(g, S, box, MarkupTextPosition.TopLeft, "Person", Color.Red, 8));
		Assert.True(ImageMarkup.DrawText(g, S, box, MarkupTextPosition.BelowRight, "Person", Color.Blue, 8));
		// Hidden draws nothing and returns false.
		Assert.False(ImageMarkup.DrawText(g, S, box, MarkupTextPosition.Hidden, "Person", Color.Lime, 8));
		Assert.True(Frame.Count(b, Color.Red, 80, 40, 140, 59) > 0);
		Assert.Equal(Frame.Count(b, Color.Red, 0, 0, 319, 239), Frame.Count(b, Color.Red, 80, 40, 140, 59));
		Assert.True(Frame.Count(b, Color.Blue, 190, 160, 239, 179) > 0);
		Assert.Equal(Frame.Count(b, Color.Blue, 0, 0, 319, 239), Frame.Count(b, Color.Blue, 190, 160, 239, 179));
		Assert.Equal(0, Frame.Count(b, Color.Lime, 0, 0, 319, 239));

		string wide = new string('W', 20) + ":" + new string('W', 20);
		Bitmap split = Frame.New();
		// This overload returns the number of lines drawn. The 41-character label is too wide for
		// one line and splits at its colon into two lines, one in rows 0..12 and one in rows
		// 16..30.
		Assert.Equal(2, ImageMarkup.DrawText(Graphics.FromImage(split), S, new RectangleF(0, 0, 1, 1), MarkupTextPosition.AboveLeft, wide, Color.White, 8, Color.Black, false));
		Assert.True(Frame.Count(split, Color.White, 0, 0, 319, 12) > 0);
		Assert.True(Frame.Count(split, Color.White, 0, 16, 319, 30) > 0);

		// below the box, each piece is one line lower than the one before
		Bitmap below = Frame.New();
		ImageMarkup.DrawText(Graphics.FromImage(below), S, new RectangleF(0, 0, 1, 0.25f), MarkupTextPosition.BelowLeft, wide, Color.White, 8, Color.Black, false);
		Assert.True(Frame.Count(below, Color.White, 0, 40, 319, 59) > 0);
		Assert.True(Frame.Count(below, Color.White, 0, 64, 319, 80) > 0);

		// too wide with no colon but a trailing one: drawn as one line
		Bitmap noColon = Frame.New();
		// The returned count of 1, and every white pixel lying in rows 0..14, show that nothing
		// was placed on a second line.
		Assert.Equal(1, ImageMarkup.DrawText(Graphics.FromImage(noColon), S, new RectangleF(0, 0, 1, 1), MarkupTextPosition.AboveLeft, new string('W', 60) + ":", Color.White, 8, Color.Black, false));
		Assert.Equal(Frame.Count(noColon, Color.White, 0, 0, 319, 239), Frame.Count(noColon, Color.White, 0, 0, 319, 14));
	}
}
