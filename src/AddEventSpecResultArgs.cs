namespace SystemInfrastructure
{
  using System;
  /// <summary>
  /// Result args of adding a event specification to the CCT. 
  /// </summary>
  public class AddEventSpecResultArgs : EventArgs
  {
    /// <summary>
    /// The ID of the event specification whose addition is being reported.
    /// </summary>
    public Guid EventId;
    /// <summary>
    /// Tells whether the specification was added; when false, the ID names the one that failed.
    /// </summary>
    public bool Success;

    public AddEventSpecResultArgs(Guid eventId, bool success)
    {
      this.EventId = eventId;
      this.Success = success;
    }
  }
}
