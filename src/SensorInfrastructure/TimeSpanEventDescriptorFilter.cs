/*
 * Suppresses repeats of the same event ID: it stores the first primitive's creation time of the
 * last accepted event per ID and rejects later events with that ID created within the session's
 * cutoff span; a zero cutoff or an event without primitives passes.
 */
using System;
using System.Collections;

using SystemInfrastructure;

namespace SensorInfrastructure
{
	/// <summary>
	/// Summary description for TimeSpanEventDescriptorFilter
	/// </summary>
	public class TimeSpanEventDescriptorFilter : IEventDescriptorFilter
	{
		private ISession mSession = null;
		/// <summary>
		/// Event ID to last accepted creation time, guarded by its SyncRoot.
		/// </summary>
		private Hashtable mEvents = new Hashtable();

		public TimeSpanEventDescriptorFilter(ISession session)
		{
			mSession = session;
		}

		public TimeSpan TimeSpan
		{
			get
			{
				return mSession.ParameterModel.GetParameterAsTimeSpan(Parameters.RulesParameterId.EventFilterTimeCutoff);
			}
		}

		#region IEventDescriptorFilter Members

		public bool Accept(EventDescriptor e)
		{
			bool aResult = true;
			if (this.TimeSpan != TimeSpan.Zero)
			{
				if (e.Primitives.Length > 0)
				{
					DateTime aLast;

					lock (mEvents.SyncRoot)
					{
						try
						{
							if (!mEvents.Contains(e.EventID))
							{
								mEvents.Add(e.EventID, e.Primitives[0].CreationTime);
							}
							else
							{
								aLast = (DateTime)mEvents[e.EventID];
								// Cutoff 5 s, stored 10:00:00: an event at 10:00:03 is rejected
								// and leaves the stored time unchanged, while one at 10:00:05 is
								// accepted and becomes the new stored time.
								if (e.Primitives[0].CreationTime < aLast + this.TimeSpan)
								{
									aResult = false;
								}
								else
								{
									mEvents[e.EventID] = e.Primitives[0].CreationTime;
								}
							}
						}
						catch (Exception ex)
						{
							Console.WriteLine(ex.ToString());
							// Any failure lets the event through.
							aResult = true;
						}
					}
				}
			}
			return aResult;
		}

		#endregion
	}
}
