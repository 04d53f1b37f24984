/*
 * Wraps motion block coordinates as a discriminator result. ToString(int) writes them on one line,
 * indented by msIndentation per level, so EventDescriptor can embed the text beneath its own
 * header.
 */
using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// For periodical motion discriminator.
	/// </summary>
	[Serializable()]
	public class PeriodicalMotionDiscriminatorResult: DiscriminatorResultABC
	{
    /// <summary>
    /// Motion block(s);
    /// </summary>
	  public MotionBlockCoordinateCollection MotionBlockCoordinates 
	  {
      get {return mMotionBlockCoordinates;}
	  }
    /// <summary>
    /// Motion block(s);
    /// </summary>
    private MotionBlockCoordinateCollection mMotionBlockCoordinates;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="motionBlocks"></param>
    public PeriodicalMotionDiscriminatorResult(MotionBlockCoordinateCollection motionBlocks)
    {
      mMotionBlockCoordinates = motionBlocks;
    }
    public override string  ToString()
    {
      return ToString(0);
    }
    public override string ToString(int level)
    {
      System.IO.StringWriter  sw = new System.IO.StringWriter();
      for(int i=0; i<level; i++)
        sw.Write(EventDescriptor.msIndentation);
      // The collection is formatted through its own ToString, and a null collection prints as an
      // empty value.
      sw.WriteLine("MotionBlocks = {0} ", this.MotionBlockCoordinates);
      return sw.ToString();
    }
	}
}
