/*
 * Describes a region of a frame that events are checked against, together with the rules for those
 * events: event type, overlap mode, durations, plane, feature point and first-only setting. Both
 * constructors record the rules. The first makes a full-frame area with no mask. The second
 * rasterizes a specification polygon to the frame size and keeps both the bitmap and the polygon.
 * In both, an area not defined in the image plane has its overlap reduced to Some unless it is
 * None, while Equals reports the first field that differs as text.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using Util;

namespace SystemInfrastructure
{
	[Serializable]
	public class AreaOfInterest
	{		
		/// <summary>
		/// True only when built by the first constructor. XmlSerializer does not write it because
		/// its property has no setter, so an instance read back from XML has it false.
		/// </summary>
		private bool mFullFrameMask;
		/// <summary>
		/// The rasterized mask, null for full-frame areas and for an instance from the
		/// parameterless constructor until MaskBitmap is set.
		/// </summary>
		private System.Drawing.Bitmap mMask;
		/// <summary>
		/// The polygon the mask was rasterized from; Equals compares its points, never the bitmap.
		/// </summary>
		private PolygonF mMaskPolygon;
		
		private AoiEventType mEventType;
		private AoiOverlap mOverlap;
		private TimeSpan mDuration;
		private TimeSpan mMaxDuration;
		private bool mIsDefinedInImagePlane;
		private GroundplaneFeaturePoint mGroundplaneFeaturePoint;
		private FirstOnly mFirstOnly;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. This one leaves every field at
		/// its default, so FullFrameMask is false and Mask and MaskPolygon are null until filled
		/// in.
		/// </summary>
		public AreaOfInterest() { }
		
		public AreaOfInterest(AoiEventType eventType,
			AoiOverlap overlap,
			TimeSpan duration,
			TimeSpan maxDuration,
			bool isDefinedInImagePlane,
			GroundplaneFeaturePoint featurePoint,
			FirstOnly firstOnly)
		{
			mFullFrameMask = true;
			mMask = null;
			mMaskPolygon = null;
			
			mEventType = eventType;
			mOverlap = overlap;
			mDuration = duration;
			mMaxDuration = maxDuration;
			mIsDefinedInImagePlane = isDefinedInImagePlane;
			mGroundplaneFeaturePoint = featurePoint;
			mFirstOnly = firstOnly;
			
			// Outside the image plane only None or Some is kept: any other overlap value passed
			// with isDefinedInImagePlane false is stored as Some. Setting Overlap or
			// IsDefinedInImagePlane later does not repeat this step.
			if( mIsDefinedInImagePlane == false &&
				mOverlap != AoiOverlap.None)
			{
				mOverlap = AoiOverlap.Some;
			}
		}
		
		public AreaOfInterest(AreaOfInterestSpecification spec,
			Size FrameSize,			
			AoiEventType eventType,
			AoiOverlap overlap,
			TimeSpan duration,
			TimeSpan maxDuration,
			bool isDefinedInImagePlane,
			GroundplaneFeaturePoint featurePoint,
			FirstOnly firstOnly)
		{
			// The specification is rasterized at the frame's width and height, so the mask has the
			// frame's pixel size; spec must not be null.
			Bitmap rasterized = spec.Rasterize(FrameSize.Width, FrameSize.Height);
			mMaskPolygon = spec.Polygon;

			mFullFrameMask = false;
			mMask = rasterized;
			mEventType = eventType;
			mOverlap = overlap;
			mDuration = duration;
			mMaxDuration = maxDuration;
			mIsDefinedInImagePlane = isDefinedInImagePlane;
			mGroundplaneFeaturePoint = featurePoint;
			mFirstOnly = firstOnly;
			
			// Same overlap rule as the full-frame constructor.
			if( mIsDefinedInImagePlane == false &&
				mOverlap != AoiOverlap.None )
			{
				mOverlap = AoiOverlap.Some;
			}
		}
		
		public SerializableBitmap MaskBitmap
		{
			// This property exists because the Bitmap class is not serializable.
			get{ return new SerializableBitmap( mMask );}
			// Setting replaces the mask bitmap but leaves FullFrameMask unchanged.
			set{ mMask = value.ToBitmap();}
		}

		public bool FullFrameMask
		{
			get{ return mFullFrameMask;}
		}

		public Bitmap Mask
		{
			get{ return mMask;}
		}
		
		public PolygonF MaskPolygon
		{
			get{ return mMaskPolygon;}
		}

		
		public AoiEventType EventType
		{
			get{ return mEventType;}
			set{ mEventType = value;}
		}
		
		public AoiOverlap Overlap
		{
			get{ return mOverlap;}
			set{ mOverlap = value;}
		}
		
		/// <summary>
		/// Marks XmlSerializableTimeSpan as the type written for this element, so the duration
		/// passes through that type in XML.
		/// </summary>
		[XmlElement(typeof(XmlSerializableTimeSpan))]
		public TimeSpan Duration
		{
			get{ return mDuration;}
			set{ mDuration = value;}
		}

		[XmlElement(typeof(XmlSerializableTimeSpan))]
		public TimeSpan MaxDuration
		{
			get{ return mMaxDuration;}
			set{ mMaxDuration = value;}
		}

		public bool IsDefinedInImagePlane
		{
			get{ return mIsDefinedInImagePlane;}
			set{ mIsDefinedInImagePlane = value;}
		}
		
		public GroundplaneFeaturePoint GroundplaneFeaturePoint
		{
			get{ return mGroundplaneFeaturePoint;}
			set{ mGroundplaneFeaturePoint = value;}
		}

		public FirstOnly FirstOnly
		{
			get{ return mFirstOnly;}
			set{ mFirstOnly = value;}
		}
		
		/// <summary>
		/// The checks run in a fixed order and stop at the first difference. That difference
		/// appends one message, with no separator, to errorString and returns false. The mask
		/// bitmaps are never compared, and aoi must not be null.
		/// </summary>
		public bool Equals( AreaOfInterest aoi, ref string errorString )
		{
			if( this.FullFrameMask != aoi.FullFrameMask )
			{
				errorString += String.Format( "AreaOfInterest::FullFrameMask: {0} != {1}", this.FullFrameMask, aoi.FullFrameMask );
				return false;
			}
			
			if( this.EventType != aoi.EventType )
			{
				errorString += String.Format( "AreaOfInterest::EventType: {0} != {1}", this.EventType, aoi.EventType );
				return false;
			}
			if( this.Overlap != aoi.Overlap )
			{
				errorString += String.Format( "AreaOfInterest::Overlap: {0} != {1}", this.Overlap, aoi.Overlap );
				return false;
			}
			if( this.Duration != aoi.Duration )
			{
				errorString += String.Format( "AreaOfInterest::Duration: {0} != {1}", this.Duration, aoi.Duration );
				return false;
			}
			if( this.MaxDuration != aoi.MaxDuration )
			{
				errorString += String.Format( "AreaOfInterest::MaxDuration: {0} != {1}", this.MaxDuration, aoi.MaxDuration );
				return false;
			}
			if( this.IsDefinedInImagePlane != aoi.IsDefinedInImagePlane )
			{
				errorString += String.Format( "AreaOfInterest::IsDefinedInImagePlane: {0} != {1}", this.IsDefinedInImagePlane, aoi.IsDefinedInImagePlane );
				return false;
			}
			
			if( this.GroundplaneFeaturePoint != aoi.GroundplaneFeaturePoint )
			{
				errorString += String.Format( "AreaOfInterest::GroundplaneFeaturePoint: {0} != {1}", this.GroundplaneFeaturePoint, aoi.GroundplaneFeaturePoint );
				return false;
			}
			
			if( this.FirstOnly != aoi.FirstOnly )
			{
				errorString += String.Format( "AreaOfInterest::FirstOnly: {0} != {1}", this.FirstOnly, aoi.FirstOnly );
				return false;
			}

			// The polygons are compared only for masked areas, because full-frame areas have a
			// null polygon. An area with no polygon, such as one read back from XML, equals only
			// another with none; otherwise the points must match in the same order.
			if( this.FullFrameMask == false && this.MaskPolygon != aoi.MaskPolygon )
			{
				if( this.MaskPolygon == null || aoi.MaskPolygon == null )
				{
					errorString += String.Format( "AreaOfInterest::MaskPolygon" );
					return false;
				}
				if( this.MaskPolygon.Points.Length != aoi.MaskPolygon.Points.Length )
				{
					errorString += String.Format( "AreaOfInterest::MaskPolygonLength: {0} != {1}", this.MaskPolygon.Points.Length, aoi.MaskPolygon.Points.Length );
					return false;
				}
				for( int i=0; i<this.MaskPolygon.Points.Length; i++ )
				{
					if( this.MaskPolygon.Points[i] != aoi.MaskPolygon.Points[i] )
					{
						errorString += String.Format( "AreaOfInterest::MaskPolygon" );
						return false;
					}
				}
			}
			
			return true;
		}
		
		public override string ToString()
		{
			// The mask part is written first, then the event fields on the same line; the text
			// ends without a newline.
			StringWriter sw = new StringWriter();
			sw.Write( "AreaOfInterest: Mask=" );
			if( mFullFrameMask )
			{
				sw.Write( "full_frame" );
			}
			else if( mMask != null )
			{
				// For masked areas this prints the mask size in pixels; an area with no mask prints
				// nothing here.
				sw.Write( "AreaOfInterest: [{0},{1}]", mMask.Width, mMask.Height );
			}
			
			sw.Write( ", Event={0}, Overlap={1}, Duration={2}, MaxDuration={3}, ImagePlane={4}, GroundplaneFeaturePoint={5}, FirstOnly={6}", 
						mEventType, mOverlap, mDuration, mMaxDuration, mIsDefinedInImagePlane, mGroundplaneFeaturePoint, mFirstOnly );
			
			return sw.ToString();
		}
	}
}
