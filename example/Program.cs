/*
 * Builds a default session and one fixed person primitive, then draws an area of interest, a
 * tripwire and the person onto a dim gray frame. The frame's size comes from
 * ImageMarkup.GetImageSize for the session. The frame is saved as a PNG to the path in args[0],
 * and an event descriptor built from the primitive and the crossing result is printed. The area
 * and tripwire calls get the same MarkupDetails, so both record into one account of what the image
 * has drawn.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using SystemInfrastructure;
using Util;

/// <summary>
/// Marks up a person crossing a tripwire beside an area of interest, saves the frame as a PNG
/// and prints the event descriptor.
/// </summary>
class Program
{
	/// <summary>
	/// Nothing is ever set on this parameter model, so every lookup falls back to the DefaultValue
	/// on its id.
	/// </summary>
	class Session : ISession
	{
		private ParameterModel.ParameterModel mParameterModel = new ParameterModel.ParameterModel();
		private Logger mLogger = new Logger();
		public ParameterModel.ParameterModel ParameterModel { get { return mParameterModel; } }
		public Logger Logger { get { return mLogger; } }
	}

	class Person : IPrimitive, IPrimitiveProjectionMeasured, IPrimitiveClassification
	{
		/// <summary>
		/// Returns the person itself for any interface it implements, such as
		/// IPrimitiveProjectionMeasured, and null for any other, so one object carries all its
		/// data.
		/// </summary>
		public object GetData(Type type) { return type.IsInstanceOfType(this) ? this : null; }
		public DateTime CreationTime { get { return new DateTime(2026, 12, 14, 12, 0, 0); } }
		public Guid ID { get { return new Guid("5e1f0c5a-3c1d-4d8e-9a51-6f0b2d7c9e11"); } }
		public RectangleF[] Heads { get { return new RectangleF[0]; } }
		/// <summary>
		/// The box spans x 0.5 to 0.65 and y 0.3 to 0.7; the centroid below is its centre and the
		/// footprint its bottom middle.
		/// </summary>
		public RectangleF MeasuredBoundingBox { get { return new RectangleF(0.5f, 0.3f, 0.15f, 0.4f); } }
		public PointF MeasuredCentroid { get { return new PointF(0.575f, 0.5f); } }
		public PointF MeasuredFootprint { get { return new PointF(0.575f, 0.7f); } }
		public Shared.TargetClassificationLabel ClassificationType { get { return Shared.TargetClassificationLabel.Person; } }
	}

	static void Main(string[] args)
	{
		Session session = new Session();
		Person person = new Person();
		IPrimitive[] primitives = { person };
		Size size = ImageMarkup.GetImageSize(session);
		Bitmap frame = new Bitmap(size.Width, size.Height);
		Graphics g = Graphics.FromImage(frame);
		g.Clear(Color.DimGray);
		MarkupDetails details = new MarkupDetails();

		PolygonF polygon = new PolygonF();
		polygon.AddPoint(new PointF(0.05f, 0.6f));
		polygon.AddPoint(new PointF(0.4f, 0.55f));
		polygon.AddPoint(new PointF(0.45f, 0.95f));
		polygon.AddPoint(new PointF(0.05f, 0.95f));
		// Arguments run: mask, frame size, event type, overlap, duration, maximum duration, image
		// plane flag, ground plane feature point, first only; the footprint at x 0.575 lies right
		// of every polygon point, whose x is at most 0.45.
		AreaOfInterest area = new AreaOfInterest(new AreaOfInterestSpecification(polygon), size, AoiEventType.Entry,
			AoiOverlap.Some, TimeSpan.Zero, TimeSpan.FromMinutes(1), true, GroundplaneFeaturePoint.Footprint, FirstOnly.No);
		ImageMarkup.MarkupAOI(session, g, area, primitives, null, details);

		TripwireDiscriminatorResult crossing = new TripwireDiscriminatorResult(LineCrossDirection.LeftRight);
		// A vertical wire at x 0.75 from y 0.1 to 0.9; the person's footprint, handed in as the
		// crossing point, sits at x 0.575, left of it.
		ImageMarkup.MarkupTripwire(session, g, size, new PointF(0.75f, 0.1f), new PointF(0.75f, 0.9f), LineCrossDirection.LeftRight,
			primitives, new[] { person.MeasuredFootprint }, crossing, details);

		// Drawn last, so the person's markup lies on top of the area and tripwire markup.
		ImageMarkup.MarkupPrimitive(session, g, person);
		// The Graphics is released before the frame is saved.
		g.Dispose();
		frame.Save(args[0], ImageFormat.Png);

		EventDescriptor descriptor = new EventDescriptor(EventID.NewEventID(), null, new ArrayList(primitives), crossing);
		Console.Write(descriptor);
	}
}
