/*
 * Holds one detected event: the id of the discriminator that produced it, its status, a link to a
 * pending descriptor, the primitives involved, the discriminator's result and optional groups of
 * child descriptors. The constructors that take an ArrayList copy it into a typed array, and
 * ConvertChildDescriptors turns a list of lists into a jagged array. The constructor that takes
 * arrays stores them as given, and Clone uses it. Every construction draws a fresh descriptor id
 * from EventID.NewEventID. ToString renders the descriptor recursively, indenting each child level
 * by msIndentation.
 */
using System;
using System.IO;


namespace SystemInfrastructure
{
  /// <summary>
  /// Class representing an event.
  /// </summary>
  [Serializable()]
  public class EventDescriptor
  {
    /// <summary>
    /// Creation of an event descriptor with occurring event
    /// </summary>
    /// <param name="discriminatorID">ID of the event</param>
    /// <param name="markup"></param>
    /// <param name="primitives"></param>
    /// <param name="discriminatorResult"></param>
    public EventDescriptor(EventID discriminatorID, IDiscriminatorMarkup markup, 
                           System.Collections.ArrayList primitives, 
                           DiscriminatorResultABC discriminatorResult)
    {
      // The descriptor id is always newly drawn here, separate from the discriminator id passed
      // in.
      this.mEventDescriptorID = EventID.NewEventID();
      this.mDiscriminatorID = discriminatorID;
      this.mMarkup = markup;
      this.mStatus = EventStatus.EVENT_OCCURRED;
      // An occurring event has no separate pending descriptor, so the link points at the
      // descriptor itself.
      this.mPendingEventDescriptorID = this.mEventDescriptorID;
      // ToArray with a type throws if any element of the list is not an IPrimitive, so the list
      // must hold primitives only.
      this.mPrimitives = (IPrimitive[])primitives.ToArray(typeof(IPrimitive));
      this.mDiscriminatorResult = discriminatorResult;
      // Null here means no children; ToString then prints the variant without a #Children count.
      this.mChildEventDescriptors = null;
    }

    /// <summary>
    /// Creation of an event descriptor with ending event.
    /// </summary>
    /// <param name="discriminatorID"></param>
    /// <param name="markup"></param>
    /// <param name="primitives"></param>
    /// <param name="discriminatorResult"></param>
    public EventDescriptor(EventID discriminatorID, IDiscriminatorMarkup markup, EventStatus status, EventID pendingEventDescriptorID, 
                           System.Collections.ArrayList primitives, DiscriminatorResultABC discriminatorResult)
    {
      this.mEventDescriptorID = EventID.NewEventID();
      this.mDiscriminatorID = discriminatorID;
      this.mMarkup = markup;
      // The caller picks the status, such as EVENT_PENDING or EVENT_FAILED, and the descriptor id
      // it refers back to.
      this.mStatus = status;
      this.mPendingEventDescriptorID = pendingEventDescriptorID;
      this.mPrimitives = (IPrimitive[])primitives.ToArray(typeof(IPrimitive));
      this.mDiscriminatorResult = discriminatorResult;
      this.mChildEventDescriptors = null;
    }
    /// <summary>
    /// Creation of an event descriptor with occurring event
    /// </summary>
    /// <param name="discriminatorID">ID of the event</param>
    /// <param name="primitives"></param>
    /// <param name="discriminatorResult"></param>
    /// <param name="childEventDescriptors"></param>
    public EventDescriptor(EventID discriminatorID, IDiscriminatorMarkup markup,
                           System.Collections.ArrayList primitives, 
                           DiscriminatorResultABC discriminatorResult,
                           System.Collections.ArrayList childEventDescriptors)
    {
      this.mEventDescriptorID = EventID.NewEventID();
      this.mDiscriminatorID = discriminatorID;
      this.mMarkup = markup;
      this.mStatus = EventStatus.EVENT_OCCURRED;
      // As in the first constructor, the pending link refers to this descriptor's own id.
      this.mPendingEventDescriptorID = this.mEventDescriptorID;
      this.mPrimitives = (IPrimitive[])primitives.ToArray(typeof(IPrimitive));
      this.mDiscriminatorResult = discriminatorResult;
      //
      //  Convert and store the child event descriptors
      //
      this.mChildEventDescriptors = this.ConvertChildDescriptors(childEventDescriptors);
    }

    /// <summary>
    /// Creation of an event descriptor for ending event
    /// </summary>
    /// <param name="discriminatorID"></param>
    /// <param name="markup"></param>
    /// <param name="primitives"></param>
    /// <param name="discriminatorResult"></param>
    /// <param name="childEventDescriptors"></param>
    public EventDescriptor(EventID discriminatorID, IDiscriminatorMarkup markup,
      EventStatus status, EventID pendingEventDescriptorID,
                           System.Collections.ArrayList primitives, 
                           DiscriminatorResultABC discriminatorResult,
                           System.Collections.ArrayList childEventDescriptors)
    {
      this.mEventDescriptorID = EventID.NewEventID();
      this.mDiscriminatorID = discriminatorID;
      this.mMarkup = markup;
      this.mStatus = status;
      // Here the pending id comes from the caller, tying this ending descriptor to an earlier one.
      this.mPendingEventDescriptorID = pendingEventDescriptorID;
      this.mPrimitives = (IPrimitive[])primitives.ToArray(typeof(IPrimitive));
      this.mDiscriminatorResult = discriminatorResult;
      //
      //  Convert and store the child event descriptors
      //
      this.mChildEventDescriptors = this.ConvertChildDescriptors(childEventDescriptors);
    }

    /// <summary>
    /// Unlike the ArrayList constructors, this one stores the arrays by reference without copying
    /// them.
    /// </summary>
    public EventDescriptor(EventID discriminatorID, IDiscriminatorMarkup markup,
      EventStatus status, EventID pendingEventDescriptorID, 
      IPrimitive[] primitives, DiscriminatorResultABC discriminatorResult,     
      EventDescriptor[][] childEventDescriptors)
    {
      this.mEventDescriptorID = EventID.NewEventID();
      this.mDiscriminatorID = discriminatorID;
      this.mMarkup = markup;
      this.mStatus = status;
      this.mPendingEventDescriptorID = pendingEventDescriptorID;
      this.mPrimitives = primitives;
      this.mDiscriminatorResult = discriminatorResult;
      this.mChildEventDescriptors = childEventDescriptors;
    }
    
    /// <summary>
    /// Clones the object; the status and pendingID can
    /// be specified.
    /// </summary>
    /// <param name="status"></param>
    /// <param name="pendingID"></param>
    /// <returns></returns>
    public EventDescriptor Clone(EventStatus status, EventID pendingID)
    {
      // The clone keeps the discriminator id, markup, result and the same primitive and child
      // arrays, but it gets a new descriptor id. mTargetHistory is not passed, so the clone starts
      // with an empty history.
      return new EventDescriptor(this.mDiscriminatorID, this.mMarkup, status, pendingID,
                                 this.mPrimitives, this.mDiscriminatorResult, this.mChildEventDescriptors);
    }

    #region Properties
    /// <summary>
    /// This is unique per instance, while EventID below returns the discriminator id that several
    /// descriptors can share.
    /// </summary>
    public EventID EventDescriptorID
    {
      get {return this.mEventDescriptorID;}
    }
    public EventID EventID    
    {
      get {return this.mDiscriminatorID;}
      set {this.mDiscriminatorID = value;}
    }
    public IDiscriminatorMarkup Markup
    {
      get {return this.mMarkup;}
      set {this.mMarkup = value;}
    }

		public EventStatus Status
		{
			get {return this.mStatus;}
		}
		/// <summary>
		/// This equals EventDescriptorID for occurring events and refers to another descriptor for
		/// ending ones.
		/// </summary>
		public EventID PendingEventDescriptorID
		{
			get {return this.mPendingEventDescriptorID;}
		}
    public IPrimitive[] Primitives
    {
      get {return this.mPrimitives;}
    }
    public EventDescriptor[][] ChildEventDescriptors
    {
      get {return this.mChildEventDescriptors;}
    }
    public DiscriminatorResultABC DiscriminatorResult
    {
      get {return this.mDiscriminatorResult;}
    }
    #endregion
    
    #region String methods

    /// <summary>
    /// Text representation of an event descriptor.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // The top level starts at 0, so the header line has no indentation.
      return this.ToString(0);
    }

    /// <param name="level"></param>
    /// <returns></returns>
    private string ToString(int level)
    {

      System.IO.StringWriter  sw = new System.IO.StringWriter();
      // Each level adds one msIndentation, so level 2 is prefixed with four spaces.
      for(int i=0; i<level; i++)
        sw.Write(EventDescriptor.msIndentation);
      // Two header formats are used because the child count can only be read when the jagged array
      // exists.
      if(this.mChildEventDescriptors!=null)
        sw.WriteLine("Descriptor[{0}]: ID={1}, DiscriminatorID={2}, Status={3}, #Primitives={4}, #Children={5}, Result=",
            level, this.mEventDescriptorID.ID, this.mDiscriminatorID.ID, this.mStatus, this.mPrimitives.Length, this.mChildEventDescriptors.Length);            
            
      else 
        sw.WriteLine("Descriptor[{0}]: ID={1}, DiscriminatorID={2}, Status={3}, #Primitives={4}, Result=",
          level, this.mEventDescriptorID.ID, this.mDiscriminatorID.ID, this.mStatus, this.mPrimitives.Length);
      // The result formats itself at the same level so that its lines line up under this header.
      if(this.mDiscriminatorResult != null)
      {
        sw.Write(this.mDiscriminatorResult.ToString(level));
      }
      for(int i=0; i < this.mPrimitives.Length; i++)
      {
        //
        // get the needed data
        //
        IPrimitiveProjectionEstimated primitiveEstimated=(IPrimitiveProjectionEstimated)this.mPrimitives[i].GetData(typeof(IPrimitiveProjectionEstimated));
        // GetData is asked for each interface separately, and a null answer is printed as "null"
        // instead of the value.
        IPrimitiveTracking primitiveTarget=(IPrimitiveTracking)this.mPrimitives[i].GetData(typeof(IPrimitiveTracking));
        for(int j=0; j<level; j++)
          sw.Write(EventDescriptor.msIndentation);
        // CreationTime is printed in full and then again as its millisecond part.
        sw.Write("Primitive[{0}]: Time={1}, {2}ms, ID={3}", i, this.mPrimitives[i].CreationTime,
            this.mPrimitives[i].CreationTime.Millisecond, this.mPrimitives[i].ID);
        if(primitiveTarget!=null)
          sw.Write(", Target={0}", primitiveTarget.TargetID);
        else
          sw.Write(", Target=null");
        if(primitiveEstimated != null)
          sw.WriteLine(", Centroid={0}, BBox={1}", primitiveEstimated.EstimatedCentroid, primitiveEstimated.EstimatedBoundingBox);
        else 
          sw.WriteLine(", Centroid=null, BBox=null");

      }
      
      if(this.mChildEventDescriptors != null)
      {      
        for(int i=0; i<this.mChildEventDescriptors.Length; i++)
        {
          EventDescriptor[] children = this.mChildEventDescriptors[i];
          //
          // write the level
          //
          for(int j=0; j<level; j++)
            sw.Write(EventDescriptor.msIndentation);
          // Empty child groups get no "Child[i]:" header and no entries.
          if(0 < children.Length)
          {
            sw.WriteLine("Child[{0}]:",i); 
            // Recursing with level+1 indents each child one step deeper than its parent, so a
            // grandchild sits at level 2.
            foreach(EventDescriptor desc in children)
              sw.Write(desc.ToString(level+1));
          }
        }
      }
      
      return sw.ToString();
    }

    #endregion

    
    /// <summary>
    /// Each element of descriptors must itself be an ArrayList of EventDescriptor, or the cast or
    /// ToArray throws. For example, lists of 3 and 0 descriptors become a jagged array with row
    /// lengths 3 and 0.
    /// </summary>
    private EventDescriptor[][] ConvertChildDescriptors(System.Collections.ArrayList descriptors)
    {
      EventDescriptor[][] descriptorsConverted = new EventDescriptor[descriptors.Count][] ;
      for(int i=0; i<descriptors.Count; i++)
      {
        System.Collections.ArrayList  descriptorList = (System.Collections.ArrayList) descriptors[i];
        descriptorsConverted[i] = (EventDescriptor[])descriptorList.ToArray(typeof(EventDescriptor));
      }
      return descriptorsConverted;
    }

    #region serialization
    /// <summary>
    /// This is kept separately from the constructors and starts as an empty array.
    /// </summary>
    public object[] TargetHistory
    {
      get {return this.mTargetHistory;}
      set {this.mTargetHistory = value;}
    }

    /// <summary>
    /// Because it is NonSerialized, a deserialized descriptor has a null Markup until it is set
    /// again.
    /// </summary>
    [NonSerialized()]
    private IDiscriminatorMarkup         mMarkup = null;

    #endregion serialization


    //-------------------------------------------------------------------------
    #region  MEMBERS

    public static readonly string msIndentation = "  ";

    #region Description of events

    /// <summary>
    /// EVENT_OCCURRED is 0 and the rest follow as 1 to 5 in declaration order.
    /// </summary>
    public enum EventStatus 
    {
      EVENT_OCCURRED=0,
      EVENT_PENDING,
      EVENT_FAILED,
      EVENT_TRANSFER,
      EVENT_PENDING_CHILD_OCCURRED,
      EVENT_FAILED_CHILD_OCCURRED
    }
    #endregion
    
    private     EventID mEventDescriptorID;
                                              
    private     EventID                 mDiscriminatorID;
    /// <summary>
    /// Every constructor overwrites this initializer.
    /// </summary>
    private EventStatus mStatus= EventStatus.EVENT_OCCURRED;
    private EventID mPendingEventDescriptorID;
    private     DiscriminatorResultABC  mDiscriminatorResult = null;
    /// <summary>
    /// These are protected so that subclasses can read the primitive array and the child arrays
    /// directly.
    /// </summary>
    protected     IPrimitive[]            mPrimitives;
    /// <summary>
    /// List of list of event descriptors.
    /// </summary>
    protected     EventDescriptor[][]     mChildEventDescriptors;
    /// <summary>
    /// Targets may not be lost if event ends.
    /// </summary>
    private     object[]                                    mTargetHistory = new object[0];
    #endregion
  }
}
