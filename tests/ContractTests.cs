/*
 * Connects a stub event source and a stub rule set through their interfaces. Adding the rules'
 * specification makes the source report success and raise one event; that event's descriptor must
 * pass a time-span filter, and its caller markup draws onto a frame. Removing the specification
 * makes the source report failure.
 */
using System.Collections;
using System.Drawing;
using SensorInfrastructure;
using SystemInfrastructure;
using Xunit;

public class ContractTests
{
	private class Source : IEventSource
	{
		public event SensorEventHandler EventAvailable;
		public event AddEventSpecResultHandler AddEventSpecResult;

		public void AddEventSpecification(EventSpecification spec)
		{
			AddEventSpecResult(this, new AddEventSpecResultArgs(spec.ID, true));
			Primitive p = new Primitive().With(new Data { MeasuredBoundingBox = new RectangleF(0.25f, 0.25f, 0.5f, 0.5f) }, typeof(IPrimitiveProjectionMeasured));
			EventAvailable(this, new SensorEventArgs(new EventDescriptor(EventID.NewEventID(), new CallerMarkup(), new ArrayList { p }, null)));
		}

		public void RemoveEventSpecification(EventSpecification spec)
		{
			AddEventSpecResult(this, new AddEventSpecResultArgs(spec.ID, false));
		}
	}

	private class Rules : IEventSpecificationSource
	{
		public EventSpecification Spec = new EventSpecification();
		public void AddEventSource(IEventSource source) { source.AddEventSpecification(Spec); }
		public void RemoveEventSource(IEventSource source) { source.RemoveEventSpecification(Spec); }
	}

	[Fact]
	public void CallerPartsRunThroughTheContracts()
	{
		Source source = new Source();
		Rules rules = new Rules();
		IEventDescriptorFilter filter = new TimeSpanEventDescriptorFilter(new Session());
		ArrayList reports = new ArrayList();
		Bitmap frame = Frame.New();
		// Both handlers are attached before the rules are added, because Source raises its events
		// as soon as a specification arrives. A failed result is recorded as Guid.Empty, so the
		// expected sequence is the spec ID from the add, then Guid.Empty from the remove.
		source.AddEventSpecResult += (sender, e) => reports.Add(e.Success ? e.EventId : System.Guid.Empty);
		source.EventAvailable += (sender, e) =>
		{
			Assert.True(filter.Accept(e.EventDescriptor));
			e.EventDescriptor.Markup.Markup(Graphics.FromImage(frame), e.EventDescriptor.Primitives, null, new MarkupDetails());
		};

		rules.AddEventSource(source);
		rules.RemoveEventSource(source);

		Assert.Equal(new object[] { rules.Spec.ID, System.Guid.Empty }, reports.ToArray());
		// The checked pixel is on the left edge of the measured box: 0.25 of the width is x=80,
		// and y=120 lies between its top and bottom.
		Assert.True(Frame.Is(frame, 80, 120, Color.White));
	}
}
