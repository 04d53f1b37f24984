namespace SystemInfrastructure
{
	/// <summary>
	/// Where DrawText puts text in relation to a rectangle; Hidden draws none.
	/// </summary>
	public enum MarkupTextPosition
	{
		Hidden,
		AboveLeft, AboveCenter, AboveRight,
		InsideLeft, InsideCenter, InsideRight,
		BelowLeft, BelowCenter, BelowRight,
		TopLeft, TopCenter, TopRight,
		BottomLeft, BottomCenter, BottomRight
	};

	/// <summary>
	/// The way a target crosses a tripwire; Either stands for both.
	/// </summary>
	public enum LineCrossDirection { LeftRight, RightLeft, Either };

	public enum AoiEventType { Entry, Exit, Inside };

	public enum AoiOverlap { None, Some, All };

	public enum GroundplaneFeaturePoint { Footprint, Centroid };

	public enum FirstOnly { No, Yes };

	public enum ImageEdge { None, Left, Right, Top, Bottom };

	public enum PeriodicalMotionDirection { Horizontal, Vertical };
}
