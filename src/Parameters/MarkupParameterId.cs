/*
 * Names every image markup setting, each with a default that ParameterModel.GetParameter reads by
 * reflection from this enum's field whenever the session has not set the setting. Settings are
 * keyed in a Hashtable by the boxed enum value, and boxed enums compare by type as well as value,
 * so ids from different enums never clash. An id used with GetParameter while unset needs a
 * DefaultValue, because the lookup reads the attribute's Value straight away. Colour defaults are
 * strings that the Color converter turns into a Color; numbers are boxed ints unless written as
 * floats.
 */
using System.ComponentModel;
using System.Drawing;
using SystemInfrastructure;

namespace Parameters
{
	/// <summary>
	/// The image markup settings, each with its default of the type ImageMarkup reads it as.
	/// </summary>
	public enum MarkupParameterId
	{
		// targets
		[DefaultValue(false)] UseEstimatedForegroundMask,
		[DefaultValue(false)] MarkupAll,
		[DefaultValue(typeof(Color), "Lime")] MarkupAllColor,
		/// <summary>
		/// The seven colours that follow are named after the seven TargetClassificationLabel
		/// members, in the same order.
		/// </summary>
		[DefaultValue(typeof(Color), "Red")] MarkupPersonColor,
		[DefaultValue(typeof(Color), "Orange")] MarkupAnimalColor,
		[DefaultValue(typeof(Color), "Blue")] MarkupVehicleColor,
		[DefaultValue(typeof(Color), "Cyan")] MarkupIndustrialVehicleColor,
		[DefaultValue(typeof(Color), "Magenta")] MarkupTrainColor,
		[DefaultValue(typeof(Color), "Yellow")] MarkupMiscellaneousColor,
		[DefaultValue(typeof(Color), "White")] MarkupUnrecognizedColor,
		[DefaultValue(true)] DrawBox,
		/// <summary>
		/// This and the other widths and radii are boxed ints; GetParameterAsInt reads them without
		/// rounding.
		/// </summary>
		[DefaultValue(2)] BoxPenWidth,
		[DefaultValue(true)] DrawCross,
		[DefaultValue(4)] CrossRadius,
		[DefaultValue(1)] CrossPenWidth,
		[DefaultValue(true)] DrawX,
		[DefaultValue(4)] XRadius,
		[DefaultValue(1)] XPenWidth,
		[DefaultValue(true)] DrawMotionMask,
		/// <summary>
		/// Empty: the class colour with MaskTransparency as its alpha.
		/// </summary>
		[DefaultValue(typeof(Color), "")] MaskColor,
		/// <summary>
		/// This is used as an alpha, per MaskColor's note; 128 is about half opaque on the 0 to 255
		/// scale.
		/// </summary>
		[DefaultValue(128)] MaskTransparency,
		[DefaultValue(false)] ShowRegionsOfHeads,
		[DefaultValue(typeof(Color), "Yellow")] HeadSearchRegionsColor,
		[DefaultValue(1)] HeadSearchRegionsPenWidth,
		/// <summary>
		/// A boxed MarkupTextPosition; GetParameterAsInt turns it into its member index, so TopLeft
		/// gives 10.
		/// </summary>
		[DefaultValue(MarkupTextPosition.TopLeft)] TextPosition,
		[DefaultValue(8)] TextSize,

		// areas of interest
		[DefaultValue(typeof(Color), "64, 0, 0, 255")] AoiMarkupFillColor,
		[DefaultValue(typeof(Color), "Blue")] AoiMarkupImagePlaneColor,
		[DefaultValue(2)] AoiMarkupImagePlanePenWidth,
		[DefaultValue(typeof(Color), "Green")] AoiMarkupObjectPlaneColor,
		[DefaultValue(2)] AoiMarkupObjectPlanePenWidth,
		/// <summary>
		/// AboveLeft places the area's text over the top left of its rectangle; Hidden would
		/// suppress it.
		/// </summary>
		[DefaultValue(MarkupTextPosition.AboveLeft)] AoiMarkupTextPosition,
		[DefaultValue(typeof(Color), "White")] AoiMarkupTextColor,
		[DefaultValue(10)] AoiMarkupTextSize,
		[DefaultValue(typeof(Color), "Black")] AoiMarkupTextOutlineColor,
		[DefaultValue(true)] AoiMarkupTextPositionOutline,
		[DefaultValue(true)] AoiMarkupShowArrow,
		[DefaultValue(20)] AoiMarkupArrowLength,
		[DefaultValue(typeof(Color), "Yellow")] AoiMarkupArrowColor,
		[DefaultValue(2)] AoiMarkupArrowWidth,

		// tripwires
		[DefaultValue(typeof(Color), "Red")] TripwireLineColor,
		[DefaultValue(2)] TripwireLinePenWidth,
		/// <summary>
		/// The flags in this group are boxed bools, which GetParameterAsBool casts directly; an int
		/// or string stored here by SetParameter would make that cast throw.
		/// </summary>
		[DefaultValue(true)] TripwireShowCrossingArrow,
		[DefaultValue(20)] TripwireArrowLength,
		[DefaultValue(typeof(Color), "Yellow")] TripwireArrowColor,
		[DefaultValue(2)] TripwireArrowWidth,
		[DefaultValue(true)] TripwireShowFootprintArrow,
		[DefaultValue(typeof(Color), "Orange")] TripwireFootprintArrowColor,
		[DefaultValue(1)] TripwireFootprintArrowWidth,

		// matches, stationary targets, histograms, scene changes
		[DefaultValue(MarkupTextPosition.AboveCenter)] MatchTextPosition,
		[DefaultValue(typeof(Color), "White")] MatchTextColor,
		[DefaultValue(10)] MatchTextSize,
		[DefaultValue(typeof(Color), "Yellow")] HeadlightColor,
		[DefaultValue(typeof(Color), "Orange")] MotionlightColor,
		[DefaultValue(typeof(Color), "Magenta")] ColorlightColor,
		[DefaultValue(true)] StationaryTargetDrawCross,
		[DefaultValue(1)] StationaryTargetCrossPenWidth,
		[DefaultValue(MarkupTextPosition.TopLeft)] StationaryTargetTextPosition,
		[DefaultValue(8)] StationaryTargetTextSize,
		[DefaultValue(typeof(Color), "Black")] StationaryTargetTextOutlineColor,
		[DefaultValue(true)] StationaryTargetTextPositionOutline,
		[DefaultValue(3)] HistogramPenWidth,
		[DefaultValue(MarkupTextPosition.AboveRight)] SceneTextPosition,
		[DefaultValue(typeof(Color), "White")] SceneTextColor,
		[DefaultValue(10)] SceneTextSize,
		[DefaultValue(typeof(Color), "Black")] SceneTextOutlineColor,
		[DefaultValue(true)] SceneTextPositionOutline,

		// foreground filter
		[DefaultValue(true)] FgFilterDrawEdges,
		[DefaultValue(typeof(Color), "Yellow")] FgFilterEdgesColor,
		[DefaultValue(1)] FgFilterEdgesPenSize,
		[DefaultValue(true)] FgFilterDrawArea,
		/// <summary>
		/// A translucent yellow, alpha 64, in the same alpha, red, green, blue order as the area of
		/// interest fill.
		/// </summary>
		[DefaultValue(typeof(Color), "64, 255, 255, 0")] FgFilterAreaColor,

		// periodical motion
		[DefaultValue(true)] DrawMotionBlocks,
		[DefaultValue(typeof(Color), "Red")] MotionBlockMotionColor,
		[DefaultValue(typeof(Color), "Blue")] MotionBlockStaticColor,
		[DefaultValue(true)] MarkupPeriodicalMotion,
		[DefaultValue(typeof(Color), "Yellow")] MotionVectorArrow,
		[DefaultValue(2)] MotionVectorWidth,
		/// <summary>
		/// Fully qualified because, inside this enum, the bare name would resolve to this very
		/// member and not to the enum type.
		/// </summary>
		[DefaultValue(SystemInfrastructure.PeriodicalMotionDirection.Vertical)] PeriodicalMotionDirection,

		// flow patches and passback
		[DefaultValue(true)] MarkupFlowPatch,
		[DefaultValue(true)] MarkupFlowPatchDrawVector,
		[DefaultValue(typeof(Color), "Lime")] MarkupFlowPatchPatchColor,
		[DefaultValue(1)] MarkupFlowPatchPatchPenWidth,
		[DefaultValue(typeof(Color), "Yellow")] MarkupFlowPatchPatchArrow1Color,
		[DefaultValue(typeof(Color), "Red")] MarkupFlowPatchPatchArrow2Color,
		[DefaultValue(typeof(Color), "Black")] MarkupFlowPatchPatchArrowBorderColor,
		/// <summary>
		/// Boxed as a float, so it must be read as a float; GetParameterAsInt would turn 0.5 into 0
		/// through Convert.ToInt32's rounding to even.
		/// </summary>
		[DefaultValue(0.5f)] MarkupFlowPatchArrowScale,
		[DefaultValue(true)] MarkupLikelyRegions,
		[DefaultValue(false)] MarkupLikelyRegionsDetailed,
		[DefaultValue(typeof(Color), "Orange")] MarkedRegionsPreviouslyReportedRegionsColor,
		[DefaultValue(1)] MarkedRegionsPreviouslyReportedRegionsPenWidth,
		[DefaultValue(true)] MarkupFollowedRegions,
		[DefaultValue(false)] MarkupFollowedRegionsDetailed,
		[DefaultValue(typeof(Color), "Cyan")] MarkupFollowedRegionsColor,
		[DefaultValue(1)] MarkupFollowedRegionsPenWidth,
		[DefaultValue(true)] MarkupCurrentlyDetectedRegions,
		[DefaultValue(typeof(Color), "Red")] MarkupDetectedRegionsColor,
		[DefaultValue(2)] MarkupDetectedRegionsPenWidth,
		[DefaultValue(typeof(Color), "White")] MarkupDetectDirectionArrow1Color,
		[DefaultValue(typeof(Color), "Blue")] MarkupDetectDirectionArrow2Color,
		[DefaultValue(typeof(Color), "Black")] MarkupDetectDirectionArrowBorderColor,
		/// <summary>
		/// Also a float, although its value is whole; reading it with GetParameterAsInt gives 1.
		/// </summary>
		[DefaultValue(1f)] MarkupDetectDirectionArrowScale,

		// baskets and line segments
		[DefaultValue(typeof(Color), "Yellow")] MarkupBasketBoundingBoxColor,
		[DefaultValue(2)] MarkupBasketBoundingBoxPenWidth,
		[DefaultValue(true)] MarkupBasketLines,
		[DefaultValue(typeof(Color), "Magenta")] MarkupBasketMajorLinesColor,
		[DefaultValue(true)] MarkupShowNormalizedPassbackVector,
		[DefaultValue(true)] MarkupShowPassbackultraVector,
		[DefaultValue(typeof(Color), "Red")] MarkupBasketPassbackNormalizedVectorArrow1Color,
		[DefaultValue(true)] MarkupLineSegment,
		[DefaultValue(typeof(Color), "Cyan")] MarkupLineSegmentColor,
		/// <summary>
		/// The final member takes no trailing comma; a new setting added after it needs its own
		/// DefaultValue.
		/// </summary>
		[DefaultValue(1)] MarkupLineSegmentPenWidth
	};
}
