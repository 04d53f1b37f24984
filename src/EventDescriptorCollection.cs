/*
 * Holds EventDescriptor items in a CollectionBase list. The indexer returns items typed as
 * EventDescriptor, and AddRange appends another collection's items in order.
 */
namespace SystemInfrastructure
{
	/// <summary>
	/// Collection of event descriptors.
	/// </summary>
	public class EventDescriptorCollection: System.Collections.CollectionBase
	{
		public EventDescriptorCollection()
		{}
    /// <param name="ed"></param>
		public EventDescriptorCollection(EventDescriptor ed)
		{
      this.Add(ed);
		}
    /// <param name="ed"></param>
    public void Add(EventDescriptor ed)
    {
      List.Add(ed);
    }
    /// <param name="collection"></param>
    public void AddRange(EventDescriptorCollection collection)
    {
      foreach(EventDescriptor ed in collection)
        List.Add(ed);
    }

    public EventDescriptor this[int index]
    {
      // A stored item of another type would make this cast throw.
      get{ return (EventDescriptor)List[index];}
      set{ List[index] = value;}
    } 
  }
}
