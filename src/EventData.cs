/*
 * Holds the result records that discriminators attach to events, plus the typed collections those
 * records use. Each concrete result derives from DiscriminatorResultABC, takes all its values in
 * the constructor and exposes them only through getters, so its fields are not reassigned after
 * construction. Printing is layered: ToString() calls ToString(0), and ToString(level) writes
 * EventDescriptor.msIndentation level times before its text. The passback and basket results pass
 * level + 1 to their collections, whose ToString(level) writes one indexed line per item.
 */
using System;
using System.IO;
using System.Drawing;

namespace SystemInfrastructure
{
	/// <summary>
	/// Declaring ToString as abstract override makes every concrete subclass supply its own text
	/// instead of inheriting the type name. ToString(int) takes the indentation depth.
	/// </summary>
	[Serializable]
	public abstract class DiscriminatorResultABC
	{
		public abstract override string ToString();
		public abstract string ToString(int level);
	}
	
	[Serializable]
	public class TripwireDiscriminatorResult : DiscriminatorResultABC
	{
		private LineCrossDirection mCrossingDirection;
		public TripwireDiscriminatorResult(LineCrossDirection crossingDirection)
		{
			mCrossingDirection = crossingDirection;
		}
		
		public LineCrossDirection CrossingDirection
		{
			get { return mCrossingDirection; }
		}
	
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			// Writes the indentation once per level, so level 2 prefixes two copies and level 0 or
			// a negative level prefixes none.
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "CrossingDirection={0}", mCrossingDirection );
			return sw.ToString();
		}
	}

	[Serializable]
	public class AreaOfInterestDiscriminatorResult : DiscriminatorResultABC
	{
		private double mPercentageOverlap; // percentage overlap betweeen the detected object and the AOI mask
		private AoiEventType mEventType;

		/// <summary>
		/// Values are stored as given; no range check is applied to percentageOverlap.
		/// </summary>
		public AreaOfInterestDiscriminatorResult(double percentageOverlap, AoiEventType eventType)
		{
			mPercentageOverlap = percentageOverlap;
			mEventType = eventType;
		}
		
		public double PercentageOverlap
		{
			get { return mPercentageOverlap; }
		}

		public AoiEventType EventType
		{
			get { return mEventType; }
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "PercentageOverlap={0}, EventType={1}", mPercentageOverlap, mEventType );
			return sw.ToString();
		}
	}

	/// <summary>
	/// Label and confidence are stored without validation and printed together on one line.
	/// </summary>
	[Serializable]
	public class TargetClassificationLabelDiscriminatorResult : DiscriminatorResultABC
	{
		private Shared.TargetClassificationLabel mClassificationLabel;
		private double mConfidence;
		
		public TargetClassificationLabelDiscriminatorResult( Shared.TargetClassificationLabel classificationLabel, double confidence )
		{
			mClassificationLabel = classificationLabel;
			mConfidence = confidence;
		}
		
		public Shared.TargetClassificationLabel ClassificationLabel
		{
			get{ return mClassificationLabel; }
		}
		
		public double Confidence
		{
			get{ return mConfidence; }
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "ClassificationLabel={0}, Confidence={1}", mClassificationLabel, mConfidence );
			return sw.ToString();
		}
	}

	[Serializable]
	public class MatchDiscriminatorResult : DiscriminatorResultABC
	{
		/// <summary>
		/// MatchState prints by enum name, for example PRECONDITION_TWICE, because the format call
		/// uses the enum's ToString.
		/// </summary>
		public enum Match { NORMAL, PRECONDITION_ONLY, PRECONDITION_TWICE, POSTCONDITION_ONLY };
		private Match mMatchState;
		
		public MatchDiscriminatorResult(Match matchState)
		{
			mMatchState = matchState;
		}
		
		public Match MatchState
		{
			get{ return mMatchState; }
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "MatchState={0}", mMatchState );
			return sw.ToString();
		}
	}	
	
	[Serializable]
	public class PassbackDiscriminatorResult : DiscriminatorResultABC
	{
		private FlowPatchRegionCollection mCurrentlyReportedFlowPatchRegions;
		private FlowPatchRegionCollection mPreviouslyReportedFlowPatchRegions;
		/// <summary>
		/// Both collections are held by reference, so later changes to them show in this result;
		/// ToString needs both to be non-null.
		/// </summary>
		public PassbackDiscriminatorResult( FlowPatchRegionCollection currentlyReported,
											FlowPatchRegionCollection previouslyReported
										  )
		{
			mCurrentlyReportedFlowPatchRegions = currentlyReported;
			mPreviouslyReportedFlowPatchRegions = previouslyReported;
		}
		
		public FlowPatchRegionCollection CurrentlyReportedFlowPatchRegions
		{
			get { return mCurrentlyReportedFlowPatchRegions; }
		}
		
		public FlowPatchRegionCollection PreviouslyReportedFlowPatchRegions
		{
			get { return mPreviouslyReportedFlowPatchRegions; }
		}
	
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		/// <summary>
		/// For level 0 with two current regions, this writes a count line, then two lines each
		/// starting with one indentation and [0]: or [1]:, then the same layout for the previous
		/// regions.
		/// </summary>
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "CurrentFlowPatchReginos[{0}]: ", mCurrentlyReportedFlowPatchRegions.Count );
			sw.Write( mCurrentlyReportedFlowPatchRegions.ToString( level + 1 ) );
			
			sw.WriteLine( "PreviousFlowPatchRegions[{0}]: ", mPreviouslyReportedFlowPatchRegions.Count );
			sw.Write( mPreviouslyReportedFlowPatchRegions.ToString( level + 1 ) );
			
			return sw.ToString();
		}
	}

	/// <summary>
	/// Pairs a flow patch with a float dot product; ToString calls the patch's ToString, so
	/// FlowPatch must not be null.
	/// </summary>
	[Serializable]
	public class FlowPatchWithDotProduct
	{
		private FlowPatchData mFlowPatch;
		private float mDotProduct;
		public FlowPatchWithDotProduct( FlowPatchData flowPatch, float dotProduct )
		{
			mFlowPatch = flowPatch;
			mDotProduct = dotProduct;
		}
		
		public FlowPatchData FlowPatch
		{
			get{ return mFlowPatch; }
		}
		
		public float DotProduct
		{
			get{ return mDotProduct; }
		}
		
		public override string ToString()
		{
			StringWriter sw = new StringWriter();
			sw.Write( "FlowPatch: {0}, DotProduct={1}", mFlowPatch.ToString(), mDotProduct );
			return sw.ToString();
		}
	}
	
	[Serializable]
	public class FlowPatchRegion
	{
		private FlowPatchWithDotProductCollection mFlowPatchWithDotProductCollection;
		private RectangleF mBoundingBox;
		public FlowPatchRegion( FlowPatchWithDotProductCollection flowPatchCollection, RectangleF boundingBox )
		{
			mFlowPatchWithDotProductCollection = flowPatchCollection;
			mBoundingBox = boundingBox;
		}
		
		public FlowPatchWithDotProductCollection FlowPatchWithDotProductCollection
		{
			get{ return mFlowPatchWithDotProductCollection; }
		}
		
		public RectangleF BoundingBox
		{
			get{ return mBoundingBox; }
		}
		
		public override string ToString()
		{
			StringWriter sw = new StringWriter();
			// Formatting the collection calls its ToString(), which writes one line per item, so a
			// region's text can span several lines.
			sw.Write( "FlowPatchCollection: {0}, BoundingBox={1}", mFlowPatchWithDotProductCollection, mBoundingBox );
			return sw.ToString();
		}
	}
	
	/// <summary>
	/// Typed wrapper over CollectionBase; items sit in its inner list as objects and the indexer
	/// casts each back to FlowPatchWithDotProduct.
	/// </summary>
	[Serializable]
	public class FlowPatchWithDotProductCollection : System.Collections.CollectionBase
	{
		public void Add( FlowPatchWithDotProduct fpwdp )
		{
			List.Add( fpwdp );
		}

		/// <summary>
		/// Appends the items of collection in enumeration order; an empty collection adds nothing.
		/// </summary>
		public void AddRange(FlowPatchWithDotProductCollection collection)
		{
			foreach (FlowPatchWithDotProduct fpwdp in collection)
				List.Add(fpwdp);
		}		
		
		public FlowPatchWithDotProduct this[int index]
		{
			get{ return (FlowPatchWithDotProduct)( List[index] );}
			set{ List[index] = value;}
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public string ToString( int level )
		{
			// The prefix is built once from level, then each item gets a line of prefix, bracketed
			// index and the item's text. For example, level 1 with two items gives [0] and [1]
			// lines, each after one indentation.
			StringWriter prefix = new StringWriter();
			for( int i = 0; i < level; i++ )
			{
				prefix.Write( EventDescriptor.msIndentation );
			}
			StringWriter sw = new StringWriter();
			for( int i=0; i<Count; i++ )
			{
				sw.WriteLine( "{0}[{1}]: {2}", prefix.ToString(), i, this[i].ToString() );
			}
			return sw.ToString();
		}
	}

	/// <summary>
	/// Same layout as FlowPatchWithDotProductCollection but holding FlowPatchRegion items;
	/// PassbackDiscriminatorResult calls its ToString(level) with level + 1.
	/// </summary>
	[Serializable]
	public class FlowPatchRegionCollection : System.Collections.CollectionBase
	{
		public void Add( FlowPatchRegion fpr )
		{
			List.Add( fpr );
		}

		public void AddRange(FlowPatchRegionCollection collection)
		{
			foreach (FlowPatchRegion fpr in collection)
				List.Add(fpr);
		}				
		
		public FlowPatchRegion this[int index]
		{
			get{ return (FlowPatchRegion)( List[index] );}
			set{ List[index] = value;}
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public string ToString( int level )
		{
			StringWriter prefix = new StringWriter();
			for( int i = 0; i < level; i++ )
			{
				prefix.Write( EventDescriptor.msIndentation );
			}
			StringWriter sw = new StringWriter();
			for( int i=0; i<Count; i++ )
			{
				sw.WriteLine( "{0}[{1}]: {2}", prefix.ToString(), i, this[i].ToString() );
			}
			return sw.ToString();
		}
	}
	
	
	/// <summary>
	/// Stores a bounding box, a centroid, line segments and an untyped list of major line
	/// directions, all as given. The centroid is held separately and need not equal GetCenter,
	/// which is derived only from the box.
	/// </summary>
	[Serializable()]
	public class ShoppingBasket
	{
		private System.Drawing.Rectangle mBoundingBox;
		private System.Drawing.PointF mCentroid;
		private Util.LineSegmentCollection mLineSegmentCollection;
		private System.Collections.ArrayList mMajorLineDirections;	

		public ShoppingBasket( System.Drawing.Rectangle bbox,
			System.Drawing.PointF centroid,
			Util.LineSegmentCollection lineSegmentCollection,
			System.Collections.ArrayList majorLineDirections)
		{
			mBoundingBox = bbox;
			mCentroid = centroid;
			mLineSegmentCollection = lineSegmentCollection;
			mMajorLineDirections = majorLineDirections;
		}
		
		/// <summary>
		/// The center of the bounding box, to the half pixel. For example, Left 3 and Right 8 give 5.5.
		/// </summary>
		public System.Drawing.PointF GetCenter()
		{
			float xCenter = (mBoundingBox.Left + mBoundingBox.Right) / 2f;
			float yCenter = (mBoundingBox.Top + mBoundingBox.Bottom) / 2f;
			return new System.Drawing.PointF( xCenter, yCenter );
		}
		
		public System.Drawing.Rectangle BoundingBox
		{
			get { return mBoundingBox; }
		}
		
		public System.Drawing.PointF Centroid
		{
			get { return mCentroid; }
		}
		
		public Util.LineSegmentCollection LineSegments
		{
			get { return mLineSegmentCollection; }
		}
		
		public System.Collections.ArrayList MajorLineDirections
		{
			get { return mMajorLineDirections; }
		}
				
		public override string ToString()
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			sw.Write( "BoundingBox: {0}, Centroid={1}", mBoundingBox.ToString(), mCentroid.ToString() );
			// The line segment collection must be non-null here.
			sw.Write( "LineSegments: {0}", mLineSegmentCollection.ToString() );
			return sw.ToString();
		}		
	}		
	
	/// <summary>
	/// Typed collection of ShoppingBasket with the same indexed, indented listing as the flow patch
	/// collections.
	/// </summary>
	[Serializable()]
	public class ShoppingBasketCollection : System.Collections.CollectionBase
	{
		public void Add( ShoppingBasket sb )
		{
			List.Add( sb );
		}

		public void AddRange(ShoppingBasketCollection collection)
		{
			foreach (ShoppingBasket sb in collection)
				List.Add(sb);
		}				
		
		public ShoppingBasket this[int index]
		{
			get{ return (ShoppingBasket)( List[index] );}
			set{ List[index] = value;}
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public string ToString( int level )
		{
			StringWriter prefix = new StringWriter();
			for( int i = 0; i < level; i++ )
			{
				prefix.Write( EventDescriptor.msIndentation );
			}
			StringWriter sw = new StringWriter();
			for( int i=0; i<Count; i++ )
			{
				sw.WriteLine( "{0}[{1}]: {2}", prefix.ToString(), i, this[i].ToString() );
			}
			return sw.ToString();
		}
	}
	
	[Serializable]
	public class BasketDiscriminatorResult : DiscriminatorResultABC
	{
		private ShoppingBasketCollection mCurrentlyReportedShoppingBaskets;
		public BasketDiscriminatorResult( ShoppingBasketCollection currentlyReported )
		{
			mCurrentlyReportedShoppingBaskets = currentlyReported;
		}
		
		public ShoppingBasketCollection CurrentlyReportedShoppingBaskets
		{
			get { return mCurrentlyReportedShoppingBaskets; }
		}
	
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			// Writes the count line after the indentation, then each basket on its own indexed
			// line one indentation deeper.
			sw.WriteLine( "CurrentShoppingBaskets[{0}]: ", mCurrentlyReportedShoppingBaskets.Count );
			sw.Write( mCurrentlyReportedShoppingBaskets.ToString( level + 1 ) );
			return sw.ToString();
		}	
	}	
	
	/// <summary>
	/// Bundles a basket with a velocity, a detection direction, an angular span in degrees and an
	/// area of interest. BasketBoundingBox and Centroid read through the stored basket, so it must
	/// be non-null before they are used.
	/// </summary>
	[Serializable]
	public class PassbackWithBasketDiscriminatorResult : DiscriminatorResultABC
	{
		private ShoppingBasket mBasket;
		private System.Drawing.PointF mVelocity;
		private System.Drawing.PointF mDetectionDirection;		
		private double mDirectionSpanInDegree;

		private AreaOfInterest mAreaOfInterest;
	
		public PassbackWithBasketDiscriminatorResult( ShoppingBasket basket,
			System.Drawing.PointF velocity,
			System.Drawing.PointF detectionDirection,
			double directionSpanInDegree,
			AreaOfInterest areaOfInterest)
		{
			mBasket = basket;
			mVelocity = velocity;
			mDetectionDirection = detectionDirection;
			mDirectionSpanInDegree = directionSpanInDegree;
			mAreaOfInterest = areaOfInterest;			
		}
		
		public Rectangle BasketBoundingBox
		{
			get { return mBasket.BoundingBox; }
		}
		
		public System.Drawing.PointF Centroid
		{
			get { return mBasket.Centroid; }
		}		
		
		public System.Drawing.PointF Velocity
		{
			get { return mVelocity; }
		}
		
		public System.Drawing.PointF DetectionDirection
		{
			get { return mDetectionDirection; }
		}

		public double DirectionSpanInDegree
		{
			get { return mDirectionSpanInDegree; }
		}
		
		public AreaOfInterest AOI
		{
			get { return mAreaOfInterest; }
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			
			// Only the basket's bounding box and the velocity are printed; direction, span and
			// area are left out of the text.
			sw.WriteLine( "BasketBoundingBox: {0}", mBasket.BoundingBox );
			sw.WriteLine( mVelocity.ToString() ); 
			
			return sw.ToString();
		}
	}
	
	[Serializable]
	public class ChangeOfDirectionDiscriminatorResult : DiscriminatorResultABC
	{
		/// <summary>
		/// Both directions are held in radians; ToString converts them to degrees.
		/// </summary>
		private double mDirectionInRadAfter;
		private double mDirectionInRadBefore;
		
		/// <summary>
		/// The constructor takes the after value before the before value, the same order ToString
		/// prints them.
		/// </summary>
		public ChangeOfDirectionDiscriminatorResult( double directionInRadAfter,
													 double directionInRadBefore )
		{
			mDirectionInRadAfter = directionInRadAfter;
			mDirectionInRadBefore = directionInRadBefore;
		}
		
		public double DirectionInRadAfter { get { return mDirectionInRadAfter; } }
		public double DirectionInRadBefore { get { return mDirectionInRadBefore; } }
		
		public override string ToString(){ return ToString( 0 ); }
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			// Degrees are radians times 180 over pi: After = pi/2 prints 90 and Before = pi prints
			// 180.
			sw.WriteLine( "Direction: After={0}, Before={1}", mDirectionInRadAfter * 180 / Math.PI, mDirectionInRadBefore * 180 / Math.PI );
			return sw.ToString();
		}		
	}
	
	[Serializable]
	public class ChangeOfPostureDiscriminatorResult : DiscriminatorResultABC
	{
		public enum Type { GETTING_UP, FALLING, EITHER };
		private Type mChangeOfPostureType;
		private double mHeightAfter;
		private double mHeightBefore;
		
		/// <summary>
		/// Heights are stored unchanged, the value after the change coming first.
		/// </summary>
		public ChangeOfPostureDiscriminatorResult( Type type,
												   double heightAfter,
												 double heightBefore )
		{
			mChangeOfPostureType = type;
			mHeightAfter = heightAfter;
			mHeightBefore = heightBefore;
		}
		
		public Type ChangeOfPostureType { get { return mChangeOfPostureType; } }
		public double HeightAfter { get { return mHeightAfter; } }
		public double HeightBefore { get { return mHeightBefore; } }
		
		public override string ToString(){ return ToString( 0 ); }
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "Posture: Type={0}, After={1}, Before={2}", mChangeOfPostureType, mHeightAfter, mHeightBefore );
			return sw.ToString();
		}				
	}
	
	[Serializable]
	public class ChangeOfSpeedDiscriminatorResult : DiscriminatorResultABC
	{
		public enum Type { INCREASING, DECREASING, EITHER };
		private Type mChangeOfSpeedType;
		private double mSpeedAfter;
		private double mSpeedBefore;
		
		/// <summary>
		/// Speeds are stored unchanged, the value after the change first, as in the posture result.
		/// </summary>
		public ChangeOfSpeedDiscriminatorResult( Type type,
												   double speedAfter,
												 double speedBefore )
		{
			mChangeOfSpeedType = type;
			mSpeedAfter = speedAfter;
			mSpeedBefore = speedBefore;
		}
		
		public Type ChangeOfSpeedType { get { return mChangeOfSpeedType; } }
		public double SpeedAfter { get { return mSpeedAfter; } }
		public double SpeedBefore { get { return mSpeedBefore; } }
		
		public override string ToString(){ return ToString( 0 ); }
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "Direction: Type={0}, After={1}, Before={2}", mChangeOfSpeedType, mSpeedAfter, mSpeedBefore );
			return sw.ToString();
		}				
	}	
	
	[Serializable]
	public class SpeedDiscriminatorResult : DiscriminatorResultABC
	{
		/// <summary>
		/// Each speed and the threshold is a PointF with two components; all three print in
		/// PointF's own format, such as {X=1, Y=2}.
		/// </summary>
		private PointF mAveragedSpeed;
		private PointF mComputedSpeed;
		private PointF mThreshold;
		
		public SpeedDiscriminatorResult( PointF averagedSpeed,
										 PointF computedSpeed,
										 PointF threshold )
		{
			mAveragedSpeed = averagedSpeed;
			mComputedSpeed = computedSpeed;
			mThreshold = threshold;
		}
		
		public PointF AveragedSpeed { get { return mAveragedSpeed; } }
		public PointF ComputedSpeed { get { return mComputedSpeed; } }
		public PointF Threshold { get { return mThreshold; } }
		
		public override string ToString(){ return ToString( 0 ); }
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "AveragedSpeed={0}, ComputedSpeed={1}, Threshold={2}", mAveragedSpeed, mComputedSpeed, mThreshold );
			return sw.ToString();
		}
		
	}
	
	[Serializable]
	public class NormalcyDiscriminatorResult : DiscriminatorResultABC
	{
		public enum NormalcyType { NORMAL, ABOVE, BELOW };
		private string mDiscriminatorName;
		private NormalcyType mNormalcyType;
		private double mValue;
		private double mPercentile; // [0,100] percentile value of value, if not Normal; Otherwise negative
		
		/// <summary>
		/// The name comes last in the constructor but first in ToString's output. The percentile is
		/// stored as given, so giving the negative value for a normal result is up to the caller.
		/// </summary>
		public NormalcyDiscriminatorResult( NormalcyType normalcyType, double val, double percentile, string discriminatorName )
		{
			mDiscriminatorName = discriminatorName;
			mNormalcyType = normalcyType;
			mValue = val;
			mPercentile = percentile;
		}
		
		public string DiscriminatorName { get{ return mDiscriminatorName; } }
		public NormalcyType Type { get{ return mNormalcyType; } }
		public double Value { get{ return mValue; } }
		public double Percentile { get{ return mPercentile; } }
		
		public override string ToString(){ return ToString( 0 ); }
		
		public override string ToString( int level )
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			for( int i = 0; i < level; i++ )
			{
				sw.Write( EventDescriptor.msIndentation );
			}
			sw.WriteLine( "{0}, NormalcyType={1}, Value={2}, Percentile={3}", this.mDiscriminatorName, this.mNormalcyType, this.mValue, this.mPercentile );
			return sw.ToString();
		}
		
	}
	
	
	
	/// <summary>
	/// Serializable collection of motion block coordinates (row, column).
	/// </summary>
	[Serializable()]
	public class MotionBlockCoordinateCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// PointF is a value type, so each coordinate is boxed when stored and unboxed by the
		/// indexer. Reading therefore returns a copy, and changing that copy leaves the stored
		/// point unchanged.
		/// </summary>
		public void Add( PointF motionBlockCoordinate )
		{
			List.Add( motionBlockCoordinate );
		}
			
		public PointF this[int index]
		{
			get{ return (PointF)( List[index] );}
			set{ List[index] = value;}
		}
		
		public override string ToString()
		{
			return ToString( 0 );
		}
		
		/// <summary>
		/// Same indexed, indented listing as the other collections, with each point in PointF's
		/// format.
		/// </summary>
		public string ToString( int level )
		{
			StringWriter prefix = new StringWriter();
			for( int i = 0; i < level; i++ )
			{
				prefix.Write( EventDescriptor.msIndentation );
			}
			StringWriter sw = new StringWriter();
			for( int i=0; i<Count; i++ )
			{
				sw.WriteLine( "{0}[{1}]: {2}", prefix.ToString(), i, this[i].ToString() );
			}
			return sw.ToString();
		}
	}	




}
