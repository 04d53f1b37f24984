/*
 * Pins how TimeSpanEventDescriptorFilter holds back repeated events. Each discriminator ID has its
 * own window, measured from the primitive time of the last accepted event. An event is refused
 * while it is less than the session's EventFilterTimeCutoff after that time.
 */
using System;
using System.Collections;
using Parameters;
using SensorInfrastructure;
using SystemInfrastructure;
using Xunit;

public class FilterTests
{
	private static readonly DateTime T0 = new DateTime(2026, 1, 1, 10, 0, 0);

	/// <summary>
	/// Builds a descriptor with one primitive whose creation time is T0 plus the given seconds.
	/// </summary>
	private static EventDescriptor At(EventID discriminator, int seconds)
	{
		return new EventDescriptor(discriminator, null, new ArrayList { new Primitive { CreationTime = T0.AddSeconds(seconds) } }, null);
	}

	[Fact]
	public void RepeatsInsideTheCutoffAreHeldBack()
	{
		TimeSpanEventDescriptorFilter filter = new TimeSpanEventDescriptorFilter(new Session().Set(RulesParameterId.EventFilterTimeCutoff, TimeSpan.FromSeconds(30)));
		EventID id = EventID.NewEventID();
		// With a 30-second cutoff: 0 is accepted; 20 is refused (20 < 30); 30 is accepted, because
		// reaching the cutoff exactly is enough; 59 is refused, being only 29 after the accepted
		// 30; and 60 is accepted.
		Assert.True(filter.Accept(At(id, 0)));
		Assert.False(filter.Accept(At(id, 20)));
		Assert.True(filter.Accept(At(id, 30)));
		Assert.False(filter.Accept(At(id, 59)));
		Assert.True(filter.Accept(At(id, 60)));
	}

	[Fact]
	public void ZeroCutoffNoPrimitivesAndOtherDiscriminatorsPass()
	{
		EventID id = EventID.NewEventID();
		TimeSpanEventDescriptorFilter off = new TimeSpanEventDescriptorFilter(new Session().Set(RulesParameterId.EventFilterTimeCutoff, TimeSpan.Zero));
		Assert.True(off.Accept(At(id, 0)));
		Assert.True(off.Accept(At(id, 1)));

		TimeSpanEventDescriptorFilter filter = new TimeSpanEventDescriptorFilter(new Session());
		Assert.True(filter.Accept(At(id, 0)));
		// A descriptor without primitives passes and leaves the window alone, and another
		// discriminator ID at 1 passes independently. The repeat at 2 is then still refused
		// against the accepted 0, so the default cutoff exceeds two seconds.
		Assert.True(filter.Accept(new EventDescriptor(id, null, new ArrayList(), null)));
		Assert.True(filter.Accept(At(EventID.NewEventID(), 1)));
		Assert.False(filter.Accept(At(id, 2)));
	}
}
