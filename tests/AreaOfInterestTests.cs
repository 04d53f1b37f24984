/*
 * Tests area of interest construction from a rectangle polygon or as a full frame, the coercion of
 * overlap outside the image plane, the error text of Equals, and an XML round trip. Each test
 * builds its areas through the two factories below, which fix every argument but the ones under
 * test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using SystemInfrastructure;
using Util;
using Xunit;

public class AreaOfInterestTests
{
	/// <summary>
	/// An exit area with 90 s duration, 5 min maximum, centroid point and first only, rasterized at
	/// 8 by 8 pixels; only overlap, plane and rectangle vary.
	/// </summary>
	internal static AreaOfInterest Masked(AoiOverlap overlap, bool imagePlane, RectangleF area)
	{
		return new AreaOfInterest(new AreaOfInterestSpecification(new PolygonF(area)), new Size(8, 8), AoiEventType.Exit,
			overlap, TimeSpan.FromSeconds(90), TimeSpan.FromMinutes(5), imagePlane, GroundplaneFeaturePoint.Centroid, FirstOnly.Yes);
	}

	/// <summary>
	/// Given no specification or size, the area has no polygon to rasterize and covers the full
	/// frame.
	/// </summary>
	private static AreaOfInterest FullFrame(AoiOverlap overlap, bool imagePlane)
	{
		return new AreaOfInterest(AoiEventType.Entry, overlap, TimeSpan.Zero, TimeSpan.Zero, imagePlane,
			GroundplaneFeaturePoint.Footprint, FirstOnly.No);
	}

	[Fact]
	public void AreaIsFullFrameOrPolygonRasterizedAtFrameSize()
	{
		AreaOfInterest full = FullFrame(AoiOverlap.All, true);
		Assert.Null(full.Mask);
		Assert.Equal("AreaOfInterest: Mask=full_frame, Event=Entry, Overlap=All, Duration=00:00:00, MaxDuration=00:00:00, ImagePlane=True, GroundplaneFeaturePoint=Footprint, FirstOnly=No", full.ToString());

		// The rectangle 0.25 to 0.75 scaled by 8 covers pixels 2 to 6, so (4, 4) is inside and (1,
		// 1) and (7, 6) fall outside.
		AreaOfInterest masked = Masked(AoiOverlap.None, true, new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
		Assert.False(masked.FullFrameMask);
		Assert.Equal(Color.White.ToArgb(), masked.Mask.GetPixel(4, 4).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), masked.Mask.GetPixel(1, 1).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), masked.Mask.GetPixel(7, 6).ToArgb());
		// Index 1 is the rectangle's top right corner, since PolygonF adds corners clockwise from
		// the top left.
		Assert.Equal(new PointF(0.75f, 0.25f), masked.MaskPolygon.Points[1]);
		Assert.StartsWith("AreaOfInterest: Mask=AreaOfInterest: [8,8], Event=Exit, Overlap=None, Duration=00:01:30", masked.ToString());
	}

	[Fact]
	public void OverlapIsCoercedToSomeOnlyOutsideTheImagePlane()
	{
		// Outside the image plane All becomes Some and None stays None; inside it All is kept, for
		// full frame and masked areas alike.
		Assert.Equal(AoiOverlap.Some, FullFrame(AoiOverlap.All, false).Overlap);
		Assert.Equal(AoiOverlap.None, FullFrame(AoiOverlap.None, false).Overlap);
		Assert.Equal(AoiOverlap.All, FullFrame(AoiOverlap.All, true).Overlap);
		Assert.Equal(AoiOverlap.Some, Masked(AoiOverlap.All, false, new RectangleF(0, 0, 1, 1)).Overlap);
		Assert.Equal(AoiOverlap.All, Masked(AoiOverlap.All, true, new RectangleF(0, 0, 1, 1)).Overlap);
	}

	[Fact]
	public void EqualsNamesTheFirstDifference()
	{
		RectangleF area = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f);
		AreaOfInterest a = Masked(AoiOverlap.All, true, area);
		string error = "";
		Assert.True(a.Equals(Masked(AoiOverlap.All, true, area), ref error));
		Assert.Equal("", error);

		// b differs in both overlap and event type, yet the message names EventType, so event type
		// is compared first.
		AreaOfInterest b = Masked(AoiOverlap.None, true, area);
		b.EventType = AoiEventType.Inside;
		Assert.False(a.Equals(b, ref error));
		Assert.Equal("AreaOfInterest::EventType: Exit != Inside", error);

		error = "";
		Assert.False(a.Equals(Masked(AoiOverlap.All, true, new RectangleF(0.25f, 0.25f, 0.5f, 0.25f)), ref error));
		// A polygon difference is reported without values, unlike the other fields.
		Assert.Equal("AreaOfInterest::MaskPolygon", error);

		error = "";
		Assert.False(a.Equals(FullFrame(AoiOverlap.All, true), ref error));
		Assert.Equal("AreaOfInterest::FullFrameMask: False != True", error);
	}

	[Fact]
	public void AreaRoundTripsThroughXml()
	{
		AreaOfInterest area = Masked(AoiOverlap.All, true, new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
		XmlSerializer serializer = new XmlSerializer(typeof(AreaOfInterest));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, area);
		string xml = writer.ToString();
		AreaOfInterest back = (AreaOfInterest)serializer.Deserialize(new StringReader(xml));

		Assert.Equal(AoiEventType.Exit, back.EventType);
		Assert.Equal(AoiOverlap.All, back.Overlap);
		Assert.Equal(TimeSpan.FromSeconds(90), back.Duration);
		Assert.Equal(TimeSpan.FromMinutes(5), back.MaxDuration);
		Assert.True(back.IsDefinedInImagePlane);
		Assert.Equal(GroundplaneFeaturePoint.Centroid, back.GroundplaneFeaturePoint);
		Assert.Equal(FirstOnly.Yes, back.FirstOnly);
		Assert.Equal(Color.White.ToArgb(), back.Mask.GetPixel(4, 4).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), back.Mask.GetPixel(1, 1).ToArgb());

		writer = new StringWriter();
		serializer.Serialize(writer, FullFrame(AoiOverlap.None, true));
		AreaOfInterest full = (AreaOfInterest)serializer.Deserialize(new StringReader(writer.ToString()));
		// A full frame area still has no mask after the round trip.
		Assert.Null(full.Mask);

		// the polygon is not written, so a read area has none: it equals another without one
		string error = "";
		Assert.True(back.Equals((AreaOfInterest)serializer.Deserialize(new StringReader(xml)), ref error));
		Assert.False(area.Equals(back, ref error));
		Assert.Equal("AreaOfInterest::MaskPolygon", error);
		// A read full frame area prints an empty mask where a freshly built one prints full_frame.
		Assert.StartsWith("AreaOfInterest: Mask=, Event=Entry", full.ToString());
	}
}
