/*
 * Checks tripwire markup on a frame: the wire in red and a yellow crossing arrow between points on
 * either side of the wire's midpoint. An orange arrow runs from a primitive's feature point toward
 * the side it crossed to. Arrow heads are told from shafts by counting yellow pixels in a 9 by 9
 * window, and the end with many more counts as the head.
 */
using System;
using System.Drawing;
using Parameters;
using SystemInfrastructure;
using Xunit;

public class TripwireTests
{
	/// <summary>
	/// Draws only the wire and its crossing arrow, since no primitives, feature points or crossing
	/// result are given.
	/// </summary>
	private static Bitmap Wire(Session session, PointF start, PointF end, LineCrossDirection direction)
	{
		Bitmap b = Frame.New();
		ImageMarkup.MarkupTripwire(session, b, Frame.Size, start, end, direction, null, null, null, new MarkupDetails());
		return b;
	}

	/// <summary>Yellow arrow pixels within 4 pixels of the point: many at a head, few along a shaft.</summary>
	private static int Arrow(Bitmap b, int x, int y)
	{
		return Frame.Count(b, Color.Yellow, x - 4, y - 4, x + 4, y + 4);
	}

	[Fact]
	public void WireGetsLineCrossingArrowAndFootprintArrow()
	{
		Primitive p = new Primitive();
		Bitmap b = Frame.New();
		Assert.True(ImageMarkup.MarkupTripwire(new Session(), b, Frame.Size, new PointF(0.5f, 0.25f), new PointF(0.5f, 0.75f),
			LineCrossDirection.LeftRight, new IPrimitive[] { p }, new[] { new PointF(0.25f, 0.5f) },
			new TripwireDiscriminatorResult(LineCrossDirection.LeftRight), new MarkupDetails()));

		// The wire runs from (160,60) to (160,180), so (160,80) lies on it.
		Assert.True(Frame.Is(b, 160, 80, Color.Red));
		// crossing arrow from the exit point (180,120) to the entry point (140,120)
		Assert.True(Arrow(b, 144, 120) > Arrow(b, 176, 120) + 10);
		Assert.True(Frame.Is(b, 170, 120, Color.Yellow));
		// footprint arrow from the feature point (80,120) to the entry side (60,120)
		Assert.True(Frame.Is(b, 70, 120, Color.Orange));
	}

	[Fact]
	public void CrossingArrowsFollowDirectionForEveryWire()
	{
		Session session = new Session();
		PointF top = new PointF(0.5f, 0.25f), bottom = new PointF(0.5f, 0.75f);
		// RightLeft moves the head to the other end, at 176.
		Bitmap b = Wire(session, top, bottom, LineCrossDirection.RightLeft);
		Assert.True(Arrow(b, 176, 120) > Arrow(b, 144, 120) + 10);
		// Reversing the wire's endpoints flips which side counts as left, so RightLeft points back
		// to 144.
		b = Wire(session, bottom, top, LineCrossDirection.RightLeft);
		Assert.True(Arrow(b, 144, 120) > Arrow(b, 176, 120) + 10);
		// Either draws heads at both ends.
		b = Wire(session, top, bottom, LineCrossDirection.Either);
		Assert.True(Arrow(b, 144, 120) > 15 && Arrow(b, 176, 120) > 15);

		// horizontal wire: entry below the midpoint
		b = Wire(session, new PointF(0.25f, 0.5f), new PointF(0.75f, 0.5f), LineCrossDirection.LeftRight);
		Assert.True(Arrow(b, 160, 136) > Arrow(b, 160, 104) + 10);
		// sloped wire: entry (148,136) and exit (172,104) on the perpendicular through (160,120)
		b = Wire(session, new PointF(0.25f, 0.25f), new PointF(0.75f, 0.75f), LineCrossDirection.LeftRight);
		Assert.True(Arrow(b, 150, 133) > Arrow(b, 170, 107) + 10);

		// Set changes this same session, and with TripwireShowCrossingArrow off no yellow is drawn
		// anywhere.
		b = Wire(session.Set(MarkupParameterId.TripwireShowCrossingArrow, false), top, bottom, LineCrossDirection.Either);
		Assert.Equal(0, Frame.Count(b, Color.Yellow, 0, 0, 319, 239));
	}

	[Fact]
	public void FootprintArrowUsesThePrimitiveOfTheSnapshot()
	{
		DateTime t = new DateTime(2026, 1, 1);
		// The snapshot time matches only the second primitive's creation time, so only the second
		// feature point, (80,60), gets a footprint arrow.
		IPrimitive[] primitives = { new Primitive { CreationTime = t }, new Primitive { CreationTime = t.AddSeconds(1) } };
		MarkupDetails details = new MarkupDetails { mSnapshotTime = t.AddSeconds(1) };
		Bitmap b = Frame.New();
		// The discriminator result RightLeft, not the wire's LeftRight, decides which side the
		// footprint arrow points to.
		ImageMarkup.MarkupTripwire(new Session(), Graphics.FromImage(b), Frame.Size, new PointF(0.5f, 0.25f), new PointF(0.5f, 0.75f),
			LineCrossDirection.LeftRight, primitives, new[] { new PointF(0.25f, 0.5f), new PointF(0.25f, 0.25f) },
			new TripwireDiscriminatorResult(LineCrossDirection.RightLeft), details);
		// from (80,60) to the exit side: (180,120) less (160,120)-(80,60)
		Assert.True(Frame.Is(b, 90, 60, Color.Orange));
		// No orange in the band around row 120 shows that the first primitive's point (80,120) is
		// skipped.
		Assert.Equal(0, Frame.Count(b, Color.Orange, 0, 110, 319, 130));
	}
}
