using System;
using System.Drawing;
using System.Collections;

using Shared;
using Util;
using Parameters;
using ParameterModel;

namespace SystemInfrastructure
{
	public class ImageMarkup
	{
		public static System.Drawing.Size GetImageSize(ISession session)
		{
			return (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
		}

		public static Color GetColorForClassification(ISession session, TargetClassificationLabel label)
		{
			// if all targets are marked up alike, always use the common color
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupAll))
				return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupAllColor);
			switch (label)
			{
				case TargetClassificationLabel.Person:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupPersonColor);
				case TargetClassificationLabel.Animal:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupAnimalColor);
				case TargetClassificationLabel.Vehicle:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupVehicleColor);
				case TargetClassificationLabel.IndustrialVehicle:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupIndustrialVehicleColor);
				case TargetClassificationLabel.Train:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupTrainColor);
				case TargetClassificationLabel.Miscellaneous:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupMiscellaneousColor);
				case TargetClassificationLabel.Unrecognized:
					return (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupUnrecognizedColor);
			}
			return Color.Black;
		}

		public static RectangleF GetMarkupBoundingBox(ISession session, IPrimitive primitive)
		{
			RectangleF bb = RectangleF.Empty;

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.UseEstimatedForegroundMask))
			{
				IPrimitiveProjectionEstimated primitiveProjectionEstimated = (IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				if (primitiveProjectionEstimated != null)
				{
					bb = primitiveProjectionEstimated.EstimatedBoundingBox;
				}
			}
			else
			{
				IPrimitiveProjectionMeasured primitiveProjectionMeasured = (IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (primitiveProjectionMeasured != null)
				{
					bb = primitiveProjectionMeasured.MeasuredBoundingBox;
				}
			}

			return bb;
		}

		public static PointF GetMarkupPoint(ISession session, IPrimitive primitive)
		{
			// First check to see if we're in heads mode...if so, we use the centroid
			if (session.ParameterModel.GetParameterAsBool(InferenceParameterId.UnionWithHeads))
				return GetMarkupCentroid(session, primitive);

			// Otherwise, we're in footprint mode...default to using the footprint. . .
			return GetMarkupFootprint(session, primitive);
		}

		public static PointF GetMarkupFootprint(ISession session, IPrimitive primitive)
		{
			PointF point = PointF.Empty;

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.UseEstimatedForegroundMask))
			{
				IPrimitiveProjectionEstimated primitiveProjectionEstimated = (IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				if (primitiveProjectionEstimated != null)
				{
					point = primitiveProjectionEstimated.EstimatedFootprint;
				}
			}
			else
			{
				IPrimitiveProjectionMeasured primitiveProjectionMeasured = (IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (primitiveProjectionMeasured != null)
				{
					point = primitiveProjectionMeasured.MeasuredFootprint;
				}
			}

			return point;
		}

		public static PointF GetMarkupCentroid(ISession session, IPrimitive primitive)
		{
			PointF point = PointF.Empty;

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.UseEstimatedForegroundMask))
			{
				IPrimitiveProjectionEstimated primitiveProjectionEstimated = (IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				if (primitiveProjectionEstimated != null)
				{
					point = primitiveProjectionEstimated.EstimatedCentroid;
				}
			}
			else
			{
				IPrimitiveProjectionMeasured primitiveProjectionMeasured = (IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (primitiveProjectionMeasured != null)
				{
					point = primitiveProjectionMeasured.MeasuredCentroid;
				}
			}

			return point;
		}

		public static void Markup(ISession session, Graphics g, IPrimitive primitive, bool drawBoundingBox, bool drawCentroid, bool drawFootprint)
		{
			// retrieve image size so image can be marked up
			System.Drawing.Size imageSize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// retrieve the classification
			IPrimitiveClassification primitiveClassification =
				(IPrimitiveClassification)primitive.GetData(typeof(IPrimitiveClassification));

			// A primitive without a classification is drawn in black here. MarkupPrimitive uses
			// the Unrecognized color instead.
			Color color = primitiveClassification != null ? GetColorForClassification(session, primitiveClassification.ClassificationType) : Color.Black;

			RectangleF boundingBox = RectangleF.Empty;
			PointF centroid = PointF.Empty;
			PointF footprint = PointF.Empty;
			bool dataFound = false;

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.UseEstimatedForegroundMask))
			{
				IPrimitiveProjectionEstimated primitiveProjectionEstimated =
					(IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				if (primitiveProjectionEstimated != null)
				{
					boundingBox = primitiveProjectionEstimated.EstimatedBoundingBox;
					centroid = primitiveProjectionEstimated.EstimatedCentroid;
					footprint = primitiveProjectionEstimated.EstimatedFootprint;

					dataFound = true;
				}
			}
			else
			{
				IPrimitiveProjectionMeasured primitiveProjectionMeasured =
					(IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (primitiveProjectionMeasured != null)
				{
					boundingBox = primitiveProjectionMeasured.MeasuredBoundingBox;
					centroid = primitiveProjectionMeasured.MeasuredCentroid;
					footprint = primitiveProjectionMeasured.MeasuredFootprint;

					dataFound = true;
				}
			}

			if (dataFound)
			{
				if (drawBoundingBox)
				{
					// mark a bounding box around the object.
					DrawBox(g, imageSize, boundingBox, color, 2);
				}

				if (drawCentroid)
				{
					// draw a cross at the centroid
					DrawCross(g, imageSize, centroid, imageSize.Width / 80, color, 1);
				}

				if (drawFootprint)
				{
					// draw an X at the footprint
					DrawX(g, imageSize, footprint, imageSize.Width / 80, color, 1);
				}
			}

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.ShowRegionsOfHeads))
			{
				IPrimitiveProjectionBase primitiveProjection = (IPrimitiveProjectionBase)primitive.GetData(typeof(IPrimitiveProjectionBase));

				if ((primitiveProjection != null) && (primitiveProjection.Heads != null))
				{
					foreach (RectangleF head in primitiveProjection.Heads)
					{
						DrawEllipse(g, imageSize, head,
							(Color)session.ParameterModel.GetParameter(MarkupParameterId.HeadSearchRegionsColor),
							session.ParameterModel.GetParameterAsInt(MarkupParameterId.HeadSearchRegionsPenWidth));
					}
				}
			}
		}

		public static void MarkupFlowPatchPrimitive(ISession session, Graphics g, IPrimitiveFlowPatch primitive, PassbackDiscriminatorResult result)
		{
			// Get the image size so we can mark up the image.
			System.Drawing.Size imageSize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// Compute most overlapping flowpatch bounding box
			RectangleF overlappingFlowpatchBbox = GetFlowpatchBoundingBox(result.CurrentlyReportedFlowPatchRegions);
			
			// Compute the arrow to display in the center of the bounding box
			PointF arrowStartPoint = new PointF((overlappingFlowpatchBbox.Right+overlappingFlowpatchBbox.X)/2f,
												(overlappingFlowpatchBbox.Bottom + overlappingFlowpatchBbox.Y)/ 2f);

			NormalizedPassbackVector arrowDirection = GetFlowpatchCollectionTrend(
				result.CurrentlyReportedFlowPatchRegions);

			Color arrowColor1 = (Color) session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchArrow1Color);
			Color arrowColor2 = (Color) session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchArrow2Color);
			Pen arrowOutlinePen = new Pen((Color) session.ParameterModel.GetParameter(
				MarkupParameterId.MarkupFlowPatchPatchArrowBorderColor), 1);
			float scale = (float)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchArrowScale);

			DrawFatGradientArrow(g, imageSize, arrowStartPoint, arrowDirection, scale, arrowColor1, arrowColor2 , arrowOutlinePen);
			arrowOutlinePen.Dispose();

		}

		public static Rectangle ScaleRectangleF(RectangleF rect, int width, int height)
		{
			// Normalized coordinates are floored to whole pixels, so a box at 0.5 on a
			// 321-pixel-wide image starts at x = 160.
			return new Rectangle((int)Math.Floor(rect.X * width),
						(int)Math.Floor(rect.Y * height),
						(int)Math.Floor(rect.Width * width),
						(int)Math.Floor(rect.Height * height));
		}


		public static Rectangle ScaleRectangleF(RectangleF rect, System.Drawing.Size size)
		{
			return new Rectangle((int)Math.Floor(rect.X * size.Width),
						(int)Math.Floor(rect.Y * size.Height),
						(int)Math.Floor(rect.Width * size.Width),
						(int)Math.Floor(rect.Height * size.Height));
		}

		public static Point ScalePointF(PointF point, int width, int height)
		{
			return new Point((int)Math.Floor(point.X * width),
						(int)Math.Floor(point.Y * height));
		}

		
		public static Point ScalePointF(PointF point, System.Drawing.Size size)
		{
			return new Point((int)Math.Floor(point.X * size.Width),
						(int)Math.Floor(point.Y * size.Height));
		}

		/// <summary>
		/// Merge two pictures
		/// </summary>
		/// <param name="Image1">The first picture</param>
		/// <param name="Image2">The second picture</param>
		public static Bitmap MergeImages(Image Image1, Image Image2)
		{
			//create a Bitmap from the first image
			Bitmap newResizedImage = new Bitmap(Image1);

			//create a Graphics from picture1
			Graphics g = Graphics.FromImage(newResizedImage);

			//now copy picture 2 in the good position in picture1
			g.DrawImage(Image2, 0, 0, 320, 240);
			g.Dispose();

			//returns the CombineImage with the other image
			return newResizedImage;
		}

		public static bool FillBox(Image image, System.Drawing.Size imageSize, RectangleF bbox, Color color)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw box
			bool flag = FillBox(graphics, imageSize, bbox, color);

			// cleanup graphics handle
			graphics.Dispose();

			return flag;
		}

		/// <summary>
		/// Uses image coordinates.
		/// </summary>
		public static bool FillBox(Graphics graphics, System.Drawing.Size size, RectangleF bbox, Color color)
		{
			// scale box coordinates according to image size
			Rectangle scaledBbox = ScaleRectangleF(bbox, size);

			// create brush handle
			SolidBrush brush = new SolidBrush(color);

			// fill box
			graphics.FillRectangle(brush, scaledBbox);

			// cleanup brush handle
			brush.Dispose();

			return true;
		}

		public static bool DrawBox(Image image, System.Drawing.Size imageSize, RectangleF bbox, Color color,
			int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw box
			bool flag = DrawBox(graphics, imageSize, bbox, color, penWidth);

			// cleanup graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawBox(Graphics graphics, System.Drawing.Size size, RectangleF bbox, Color color,
			int penWidth)
		{
			// scale box coordinates according to image size
			Rectangle scaledBbox = ScaleRectangleF(bbox, size);

			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// draw box
			graphics.DrawRectangle(pen, scaledBbox);

			// destory pen
			pen.Dispose();

			return true;
		}

		public static bool DrawLine(Image image, System.Drawing.Size imageSize, System.Drawing.PointF startPoint,
			System.Drawing.PointF endPoint, Color color, int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw line
			bool flag = DrawLine(graphics, imageSize, startPoint, endPoint, color, penWidth);

			// cleanup graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawLine(Graphics graphics, System.Drawing.Size size, System.Drawing.PointF startPoint,
			System.Drawing.PointF endPoint, Color color, int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// draw line
			graphics.DrawLine(pen, ScalePointF(startPoint, size), ScalePointF(endPoint, size));

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawArrow(Image image, System.Drawing.Size imageSize, System.Drawing.PointF startPoint,
			System.Drawing.PointF endPoint, Color color, int penWidth)
		{
			return DrawAbsoluteArrow(image, imageSize, ScalePointF(startPoint, imageSize), ScalePointF(endPoint, imageSize), color, penWidth);
		}

		public static bool DrawArrow(Graphics graphics, System.Drawing.Size size, System.Drawing.PointF startPoint,
			System.Drawing.PointF endPoint, Color color, int penWidth)
		{
			return DrawAbsoluteArrow(graphics, size, ScalePointF(startPoint, size), ScalePointF(endPoint, size), color, penWidth);
		}

		public static bool DrawAbsoluteArrow(Image image, System.Drawing.Size imageSize, Point startPoint,
			Point endPoint, Color color, int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw arrow
			bool flag = DrawAbsoluteArrow(graphics, imageSize, startPoint, endPoint, color, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawAbsoluteArrow(Graphics graphics, System.Drawing.Size size, Point startPoint,
			Point endPoint, Color color, int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// create and add custom line arrow cap
			System.Drawing.Drawing2D.AdjustableArrowCap cap = new System.Drawing.Drawing2D.AdjustableArrowCap(5.0f, 5.0f);
			pen.CustomEndCap = cap;

			// draw arrow
			graphics.DrawLine(pen, startPoint, endPoint);

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawCross(Image image, System.Drawing.Size imageSize, PointF point, int radius, Color color,
			int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw cross
			bool flag = DrawCross(graphics, imageSize, point, radius, color, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawCross(Graphics graphics, System.Drawing.Size size, PointF point, int radius, Color color,
			int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// scale point according to image size
			Point scaledPoint = ScalePointF(point, size);

			// draw cross
			graphics.DrawLine(pen, new Point(scaledPoint.X - radius, scaledPoint.Y), new Point(scaledPoint.X + radius, scaledPoint.Y));
			graphics.DrawLine(pen, new Point(scaledPoint.X, scaledPoint.Y - radius), new Point(scaledPoint.X, scaledPoint.Y + radius));

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawX(Image image, System.Drawing.Size imageSize, PointF point, int radius, Color color,
			int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw X
			bool flag = DrawX(graphics, imageSize, point, radius, color, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawX(Graphics graphics, System.Drawing.Size size, PointF point, int radius, Color color,
			int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// scale point according to image size
			Point scaledPoint = ScalePointF(point, size);

			// draw X
			graphics.DrawLine(pen, new Point(scaledPoint.X - radius, scaledPoint.Y - radius), new Point(scaledPoint.X + radius, scaledPoint.Y + radius));
			graphics.DrawLine(pen, new Point(scaledPoint.X + radius, scaledPoint.Y - radius), new Point(scaledPoint.X - radius, scaledPoint.Y + radius));

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawEllipse(Image image, System.Drawing.Size imageSize, PointF center, PointF radii, Color color,
			int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw ellipse
			bool flag = DrawEllipse(graphics, imageSize, center, radii, color, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawEllipse(Graphics graphics, System.Drawing.Size size, PointF center, PointF radii, Color color,
			int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// scale center and radii according to image size
			Point scaledCenter = ScalePointF(center, size);
			Point scaledRadii = ScalePointF(radii, size);

			// draw ellipse
			graphics.DrawEllipse(pen, scaledCenter.X - scaledRadii.X, scaledCenter.Y - scaledRadii.Y, 2 * scaledRadii.X, 2 * scaledRadii.Y);

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawEllipse(Graphics graphics, System.Drawing.Size size, RectangleF rect, Color color, int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// calculate the scaled rectangle
			Rectangle scaledRect = ScaleRectangleF(rect, size);

			// draw it
			graphics.DrawEllipse(pen, scaledRect);

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawCircle(Image image, System.Drawing.Size imageSize, PointF center, float radius, Color color,
			int penWidth)
		{
			// The vertical radius is multiplied by width/height, so a normalized radius gives
			// equal pixel radii on a non-square image. For example, 0.1 on 320x240 gives 32 pixels
			// in both directions.
			return DrawEllipse(image, imageSize, center, new PointF(radius, radius*imageSize.Width/imageSize.Height),
				color, penWidth);
		}

		public static bool DrawCircle(Graphics graphics, System.Drawing.Size imageSize, PointF center, float radius, Color color,
			int penWidth)
		{
			return DrawEllipse(graphics, imageSize, center, new PointF(radius, radius * imageSize.Width / imageSize.Height),
				color, penWidth);
		}

		public static bool DrawHistogram(Image image, System.Drawing.Size imageSize, RectangleF bbox,
			double[] colorHistogram, double[] greyHistogram, int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw histogram
			bool flag = DrawHistogram(graphics, imageSize, bbox, colorHistogram, greyHistogram, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawHistogram(Graphics graphics, System.Drawing.Size size, RectangleF bbox, double[] colorHistogram,
			double[] greyHistogram, int penWidth)
		{
			Color[] colorHistogramColors = new Color[] { Color.Red, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Magenta };
			Color[] greyHistogramColors = new Color[] { Color.Black, Color.Gray, Color.White };

			// maximum width of histogram and the y coordinate
			int histogramMaxWidth = (int)Math.Floor(bbox.Width * size.Width);
			// The histogram bar is placed one pixel below the box. It is pulled up to the last row
			// when that position is at or past the image height.
			int histogramY = (int)Math.Floor(bbox.Bottom * size.Height) + 1;

			// make sure we don't go out of bounds
			if (size.Height <= histogramY)
				histogramY = size.Height - 1;

			// use red initially
			Pen pen = new Pen(Color.Red, penWidth);

			// set up the initial pair of points that make a horizontal line starting at the left edge of the bounding
			// box and extending horizontally by the appropriate amount
			Point startPoint = new Point((int)Math.Floor(bbox.X * size.Width), histogramY);
			Point endPoint = new Point(0, histogramY);

			// there should be identical numbers of colors in each of these arrays
			if (colorHistogramColors.Length == colorHistogram.Length && greyHistogramColors.Length == greyHistogram.Length)
			{
				// iterate over colors, drawing each one
				for (int i = 0; i < colorHistogramColors.Length; i++)
				{
					int width = (int)Math.Floor(colorHistogram[i] * histogramMaxWidth);
					endPoint.X = startPoint.X + width;
					pen.Color = colorHistogramColors[i];
					graphics.DrawLine(pen, startPoint, endPoint);
					startPoint.X = endPoint.X;
				}

				// iterate over greys, drawing each one
				for (int i = 0; i < greyHistogramColors.Length; i++)
				{
					int width = (int)Math.Floor(greyHistogram[i] * histogramMaxWidth);
					endPoint.X = startPoint.X + width;
					pen.Color = greyHistogramColors[i];
					graphics.DrawLine(pen, startPoint, endPoint);
					startPoint.X = endPoint.X;
				}
			}

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		public static bool DrawText(Image image, System.Drawing.Size imageSize, PointF point, string str, Color fontColor,
			int fontSize)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw text
			bool flag = DrawText(graphics, imageSize, point, str, fontColor, fontSize);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawText(Graphics graphics, System.Drawing.Size size, PointF point, string str, Color fontColor,
			int fontSize)
		{
			// create font handle
			Font font = new Font("Arial", fontSize);

			// create font brush handle
			SolidBrush fontBrush = new SolidBrush(fontColor);

			// draw the text in the location specified
			graphics.DrawString(str, font, fontBrush, ScalePointF(point, size));

			// destroy font brush
			fontBrush.Dispose();

			// destroy font
			font.Dispose();

			return true;
		}



		public static bool DrawText(Image image, System.Drawing.Size imageSize,
					RectangleF rectangle, MarkupTextPosition position, string str, Color fontColor, int fontSize)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// Call graphics overload
			bool flag = DrawText(graphics, imageSize, rectangle, position, str, fontColor, fontSize);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		public static bool DrawText(Graphics graphics, System.Drawing.Size size,
			RectangleF rectangle, MarkupTextPosition position, string str,
			Color fontColor, Int32 fontSize)
		{
			int linesDrawn = DrawText(graphics, size, rectangle, position, str,
				fontColor, fontSize, fontColor, false);
			return (linesDrawn > 0);
		}


		/// <summary>
		/// Draw text in the specified position in relation to the rectangle, and return
		/// the number of lines that wer written
		/// </summary>
		public static int DrawText(Graphics graphics, System.Drawing.Size size,
				RectangleF rectangle, MarkupTextPosition position, string str,
				Color fontColor, int fontSize, Color outlineColor, bool drawOutline)
		{
			Rectangle scaled_rectangle = ImageMarkup.ScaleRectangleF(rectangle, size);
			
			return DrawText(graphics, size, scaled_rectangle, position, str,
				fontColor, fontSize, outlineColor, drawOutline);
		}


		/// <summary>
		/// Draw text in the specified position in relation to the rectangle, splitting it at colons when it is
		/// too wide, and returning the number of lines written.
		/// </summary>
		public static int DrawText(Graphics graphics, System.Drawing.Size size,
				Rectangle scaled_rectangle, MarkupTextPosition position, string str,
				Color fontColor, int fontSize, Color outlineColor, bool drawOutline)
		{
			// don't draw any text if markup position is set to hidden
			if (MarkupTextPosition.Hidden == position)
				return 0;

			Font font = new Font("Arial", fontSize);
			// create font brush handle
			SolidBrush fontBrush = new SolidBrush(fontColor);
			SizeF textSize = graphics.MeasureString(str, font);
			float topEffectiveZone = 0;
			float rightEffectiveZone = 0;

			// see if we need to split the string into multiple lines
			int height = 1;
			// Text wider than the whole image, with a colon before its last character, is split at
			// each colon. Each piece is drawn one line lower, spaced by the full text height plus 4
			// pixels, and every piece but the last keeps its colon. The return value is the number
			// of pieces.
			if (textSize.Width > size.Width && str.IndexOf(':', 0, str.Length - 1) >= 0)
			{

				string[] splitResult = str.Split(':');

				int splitCount = 0;
				foreach (string splitString in splitResult)
				{
					const int padding = 4;
					int verticalOffset = splitCount * (int)(textSize.Height + padding);
					Rectangle scaled_rectangle2 =
							new Rectangle(scaled_rectangle.X, scaled_rectangle.Y + verticalOffset,
								scaled_rectangle.Width,
							        scaled_rectangle.Height);
					string s = splitString;
					if (splitCount < splitResult.Length - 1) s += ":";


					// Each piece goes through this same method again. A piece holds no colon but a
					// trailing one, so it is drawn as one line even if it is still too wide. The
					// inner line counts are not added to the result.
					DrawText(graphics, size, scaled_rectangle2, position, s,
						fontColor, fontSize, outlineColor, drawOutline);

					++splitCount;
				}

				height = splitResult.Length;
				fontBrush.Dispose();
				font.Dispose();
				return height;
			}

			PointF point = new PointF(0, 0);

			switch (position)
			{
				case MarkupTextPosition.AboveLeft:
				case MarkupTextPosition.AboveCenter:
				case MarkupTextPosition.AboveRight:
					point.Y = scaled_rectangle.Top;
					break;

				case MarkupTextPosition.InsideLeft:
				case MarkupTextPosition.InsideCenter:
				case MarkupTextPosition.InsideRight:
					// Inside positions center the text vertically in the rectangle. The
					// effective-zone offsets are always zero here, so they have no effect on the
					// result.
					point.Y = scaled_rectangle.Top + (scaled_rectangle.Height - textSize.Height - topEffectiveZone) / 2;
					break;

				case MarkupTextPosition.BelowLeft:
				case MarkupTextPosition.BelowCenter:
				case MarkupTextPosition.BelowRight:
					point.Y = scaled_rectangle.Bottom - textSize.Height - topEffectiveZone;
					break;

				case MarkupTextPosition.TopLeft:
				case MarkupTextPosition.TopCenter:
				case MarkupTextPosition.TopRight:
					// Top positions place the text just above the rectangle, and Below positions
					// place it inside the rectangle against the bottom edge. Above and Bottom are
					// the other way round.
					point.Y = scaled_rectangle.Top - textSize.Height - topEffectiveZone;
					break;

				case MarkupTextPosition.BottomLeft:
				case MarkupTextPosition.BottomCenter:
				case MarkupTextPosition.BottomRight:
					point.Y = scaled_rectangle.Bottom;
					break;
			}

			// y coordinate not negative
			if (point.Y < 0)
				point.Y = 0;

			// we can't position the text past the bottom of the image
			if (point.Y + textSize.Height >= size.Height)
				point.Y = size.Height - textSize.Height - 1;

			//now determine initial horizontal position
			switch (position)
			{
				case MarkupTextPosition.AboveLeft:
				case MarkupTextPosition.InsideLeft:
				case MarkupTextPosition.BelowLeft:
				case MarkupTextPosition.BottomLeft:
				case MarkupTextPosition.TopLeft:
					point.X = scaled_rectangle.Left;
					break;

				case MarkupTextPosition.AboveCenter:
				case MarkupTextPosition.InsideCenter:
				case MarkupTextPosition.BelowCenter:
				case MarkupTextPosition.BottomCenter:
				case MarkupTextPosition.TopCenter:
					point.X = scaled_rectangle.Left + (scaled_rectangle.Width - textSize.Width - rightEffectiveZone) / 2;
					break;

				case MarkupTextPosition.AboveRight:
				case MarkupTextPosition.InsideRight:
				case MarkupTextPosition.BelowRight:
				case MarkupTextPosition.TopRight:
				case MarkupTextPosition.BottomRight:
					point.X = scaled_rectangle.Right - textSize.Width - rightEffectiveZone;
					break;
			}
			// x coordinate not negative
			if (point.X < 0)
				point.X = 0;

			// we can't position the text past the right edge of the image
			if (point.X + textSize.Width >= size.Width)
				point.X = size.Width - textSize.Width - 1;


			if (drawOutline)
			{
				// create outline brush handle
				SolidBrush outlineBrush = new SolidBrush(outlineColor);

				// create outline font handle
				Font outlineFont = new Font("Arial", fontSize);

				PointF outlinePoint;

				// draw the text in the location specified four times offset by one pixel in each diagonal direction
				outlinePoint = new PointF(point.X + 1, point.Y + 1);
				graphics.DrawString(str, outlineFont, outlineBrush, outlinePoint);

				outlinePoint = new PointF(point.X - 1, point.Y - 1);
				graphics.DrawString(str, outlineFont, outlineBrush, outlinePoint);

				outlinePoint = new PointF(point.X + 1, point.Y - 1);
				graphics.DrawString(str, outlineFont, outlineBrush, outlinePoint);

				outlinePoint = new PointF(point.X - 1, point.Y + 1);
				graphics.DrawString(str, outlineFont, outlineBrush, outlinePoint);

				// destroy outline brush
				outlineBrush.Dispose();

				// destroy outline font
				outlineFont.Dispose();
			}

			// draw the text in the location specified
			graphics.DrawString(str, font, fontBrush, point);


			// destroy font brush
			fontBrush.Dispose();

			// destroy font
			font.Dispose();

			return height;
		}



		/// <summary>
		/// Uses image coordinates.
		/// </summary>
		public static bool DrawPolygon(Image image, System.Drawing.Size imageSize, PolygonF polygon, Color color, int penWidth)
		{
			// create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// draw polygon
			bool flag = DrawPolygon(graphics, imageSize, polygon, color, penWidth);

			// destroy graphics handle
			graphics.Dispose();

			return flag;
		}

		/// <summary>
		/// Uses image coordinates.
		/// </summary>
		public static bool DrawPolygon(Graphics g, System.Drawing.Size size, PolygonF polygon, Color color, int penWidth)
		{
			// draw lines between points
			if (polygon.Points.Length <= 2)
			{
				return false;
			}

			for (int i = 0; i < polygon.Points.Length - 1; i++)
			{
				DrawLine(g, size, polygon.Points[i], polygon.Points[i + 1], color, penWidth);
			}

			// draw last line
			DrawLine(g, size, polygon.Points[polygon.Points.Length - 1], polygon.Points[0], color, penWidth);

			return (true);
		}

		public static bool DrawRectangle(Image image, System.Drawing.Size imageSize, RectangleF rectangle, Color color,
			int penWidth)
		{
			// create graphics handle
			Graphics g = Graphics.FromImage(image);

			// draw rectangle
			bool flag = DrawRectangle(g, imageSize, rectangle, color, penWidth);

			// destroy graphics handle
			g.Dispose();

			return flag;
		}

		public static bool DrawRectangle(Graphics g, System.Drawing.Size size, RectangleF rectangle, Color color,
			int penWidth)
		{
			// create pen handle
			Pen pen = new Pen(color, penWidth);

			// draw rectangle
			g.DrawRectangle(pen, ScaleRectangleF(rectangle, size));

			// destroy pen handle
			pen.Dispose();

			return true;
		}

		/// <summary>
		/// Draws the polygon in the object plane colors if isDefinedInImagePlane is false,
		/// otherwise in the image plane colors.
		/// </summary>
		public static bool MarkupAOI(ISession session, Image image, PolygonF polygon, bool isDefinedInImagePlane, MarkupDetails markupDetails)
		{
			// create graphics handle
			Graphics g = Graphics.FromImage(image);

			// retrieve image size so image can be marked up
			System.Drawing.Size imageSize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// mark up image
			bool flag = MarkupAOI(session, g, imageSize, polygon, isDefinedInImagePlane, markupDetails);

			// destroy graphics handle
			g.Dispose();

			return flag;
		}

		/// <summary>
		/// Draws the polygon in the object plane colors if isDefinedInImagePlane is false,
		/// otherwise in the image plane colors, and shades its area with the fill color.
		/// </summary>
		public static bool MarkupAOI(ISession session, Graphics g, System.Drawing.Size size, PolygonF polygon, bool isDefinedInImagePlane, MarkupDetails markupDetails)
		{
			// create fill brush handle
			Brush fillBrush = new SolidBrush((Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupFillColor));

			if (isDefinedInImagePlane)
			{
				// draw polygon in image plane
				DrawPolygon(g, size, polygon,
						(Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupImagePlaneColor),
						session.ParameterModel.GetParameterAsInt(MarkupParameterId.AoiMarkupImagePlanePenWidth));
			}
			else
			{
				// draw polygon in world plane
				DrawPolygon(g, size, polygon,
						(Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupObjectPlaneColor),
						session.ParameterModel.GetParameterAsInt(MarkupParameterId.AoiMarkupObjectPlanePenWidth));
			}

			// create transformation to scale markup
			System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix();
			// The fill is drawn with a transform that scales normalized 0..1 polygon points to
			// pixels, and afterwards the transform is reset to identity. Any transform the caller
			// had set on the Graphics is lost.
			transform.Scale(size.Width, size.Height);
			g.Transform = transform;

			// fill area of interest with fill brush
			g.FillPolygon(fillBrush, polygon.Points);
			fillBrush.Dispose();

			// reset transformation
			g.Transform = new System.Drawing.Drawing2D.Matrix();

			return true;
		}

		public static bool MarkupAOI(ISession session, Graphics graphics, AreaOfInterest areaOfInterest,
				 IPrimitive[] primitives, System.Drawing.PointF[] featurePoints, MarkupDetails markupDetails)
		{

			// Get the image size so we can mark up the image.
			System.Drawing.Size imageSize = (System.Drawing.Size) session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// Set up the area of interest mask, if we haven't done it already
			if(!markupDetails.mMarkedUpAOI)
			{
				try {
					// Define the mask polygon, dependant on whether or not this is a full frame AOI
					ArrayList points = new ArrayList();

					// A full-frame AOI is filled as the whole image in pixels. Otherwise the
					// normalized mask polygon is scaled to pixels.
					if (areaOfInterest.FullFrameMask == true)
					{
						// Define a full frame polygon.
						points.Add(new Point(0, 0));
						points.Add(new Point(imageSize.Width, 0));
						points.Add(new Point(imageSize.Width, imageSize.Height));
						points.Add(new Point(0, imageSize.Height));

					}
					else
					{
						// Define the given polygon.
						PointF[] ptfs = areaOfInterest.MaskPolygon.Points;
						foreach(PointF ptf in ptfs) points.Add(ImageMarkup.ScalePointF(ptf, imageSize));
					}

					// Draw the area of interest shaded using the fill color
					Brush fill_brush = new SolidBrush((Color)session.ParameterModel.GetParameter(
					    MarkupParameterId.AoiMarkupFillColor));
					graphics.FillPolygon(fill_brush, (Point[])points.ToArray(typeof(Point)));
					fill_brush.Dispose();

					// mark that we've marked up the AOI so we don't have to do it again
					markupDetails.mMarkedUpAOI = true;
				}
				catch(Exception e) 
				{
					session.Logger.WriteLine(areaOfInterest, "Exception thrown during AOIMarkup: {0} - - - {1}", e.ToString(), e.StackTrace.ToString());
				}
			}
			

			// Next, prepare the text to append...
			ResourceLoader rl = new ResourceLoader(typeof(ImageMarkup));
			String event_text = rl.ResolveString(Enum.GetName(typeof(AoiEventType), areaOfInterest.EventType));

			// markTexts HAS to be sorted for BinarySearch to work...
			markupDetails.mMarkedUpText.Sort();

			// See if the text has already been printed...if not, print it out. . .
			if(markupDetails.mMarkedUpText.BinarySearch(event_text) < 0)
			{
				// Original string is an empty string
				String markup_text = "";

				// Prepend enough newlines to get text to go where we need it to go...
				for(int i = 0; i < markupDetails.mTextMarkupCount; i++)
				{
					markup_text += "\n";
				}

				// append text
				markup_text += event_text;

				// mark that we've marked up the text, so we won't mark it up again.
				markupDetails.mMarkedUpText.Add(event_text);

				// Fill up the remainder of the text with newlines, so the next text will be marked up in the same position
				for(int i = markupDetails.mTextMarkupCount; i < 4; i++)
				{
					markup_text += "\n";
				}

				// Mark up the text
				int height = ImageMarkup.DrawText(graphics, imageSize, new RectangleF(0, 0, 1, 1), 
				    (MarkupTextPosition)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupTextPosition), 
				    markup_text,
				    (Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupTextColor), 
				    session.ParameterModel.GetParameterAsInt(MarkupParameterId.AoiMarkupTextSize),
				    (Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupTextOutlineColor), 
				     session.ParameterModel.GetParameterAsBool(MarkupParameterId.AoiMarkupTextPositionOutline));
					markupDetails.mTextMarkupCount += height;

			}

			// Now, if the parameter dictates that we draw an arrow, do so...
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.AoiMarkupShowArrow))
			{
				// Draw arrow from the second feature point towards the first one.
				if (AoiEventType.Entry == areaOfInterest.EventType || AoiEventType.Exit == areaOfInterest.EventType)
				{
					// shift the arrows so they are pointing to the feature point - start of render within image bounds
					if (featurePoints != null && featurePoints.Length >= 2 && featurePoints[0] != PointF.Empty && featurePoints[1] != PointF.Empty)
					{
						Point startPoint = ScalePointF(featurePoints[0], imageSize);
						Point endPoint = ScalePointF(featurePoints[1], imageSize);
						int distance = session.ParameterModel.GetParameterAsInt(MarkupParameterId.AoiMarkupArrowLength);

						// When both points are on the same row, the start point moves the full
						// arrow length along X, away from the end point.
						if (startPoint.Y == endPoint.Y) // special case when Y is unchanged: no need to do any computations 
						{ 
							startPoint.X = startPoint.X + (startPoint.X > endPoint.X ? distance : -distance);
						}
						else // now normal case when the slope isn't perfectly horizontal
						{
							// Since we're trying to shorten the arrow, we move the Y coordinate towards endPoint.
							// Note that in image coordinates, increasing Y goes from the top down.

							// Compute the slope
							float m = (float)(startPoint.X - endPoint.X) / (startPoint.Y - endPoint.Y);

							// Compute the smallDistance.
							float smallDistance = distance / (float)Math.Sqrt(m * m + 1);

							// Determine the sign of smallDistance
							// smallDistance will be added to startPoint.Y; therefore, it needs to be set to 
							// negative if the startPoint.Y is less than endPoint.Y.
							if (startPoint.Y < endPoint.Y) smallDistance *= -1;

							// Compute the X coordinate. x = my
							float computedX = m * smallDistance;

							// Update the startPoint variable.
							startPoint.X += (int)Math.Round(computedX);
							startPoint.Y += (int)Math.Round(smallDistance);
						}
						
						// draw the arrow
						DrawAbsoluteArrow(graphics, imageSize, endPoint, startPoint,
							(Color)session.ParameterModel.GetParameter(MarkupParameterId.AoiMarkupArrowColor),
							session.ParameterModel.GetParameterAsInt(MarkupParameterId.AoiMarkupArrowWidth));
					}
				}
			}

			return true;
		}

		public static bool MarkupTripwire(ISession session, Image image, System.Drawing.Size image_size, 
				 PointF start, PointF end, LineCrossDirection direction, 
				 IPrimitive[] primitives, PointF[] points, TripwireDiscriminatorResult result,
				 MarkupDetails markupDetails)
		{
			// Create graphics handle
			Graphics graphics = Graphics.FromImage(image);

			// Call graphics overload
			MarkupTripwire(session, graphics, image_size, start, end, direction, primitives, points, result,
			    markupDetails);

			// destroy graphics handle
			graphics.Dispose();

			return true;

		}

		public static bool MarkupTripwire(ISession session, Graphics g, System.Drawing.Size size, PointF start, PointF end,
			LineCrossDirection direction, IPrimitive[] primitives, PointF[] points, TripwireDiscriminatorResult result, MarkupDetails markupDetails)
		{
			// Draw the tripwire line
			DrawLine(g, size, start, end, 
				(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireLineColor), 
				session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireLinePenWidth));

			PointF scaledStart = new PointF(start.X * size.Width, start.Y * size.Height);
			PointF scaledEnd = new PointF(end.X * size.Width, end.Y * size.Height);
			PointF tripwireLineMidPoint = new PointF((scaledStart.X + scaledEnd.X)/2, (scaledStart.Y + scaledEnd.Y)/2);

			// Find the points we use to mark up
			Point entryPoint = new Point(0, 0);
			Point exitPoint = new Point(0, 0);
			int distance = session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireArrowLength);

			// A vertical tripwire has no finite slope, so the entry and exit points sit a full
			// arrow length to the left and right of the midpoint. Which side is entry depends on
			// which end of the wire is on top.
			if (scaledStart.X == scaledEnd.X) // degenerate case when x-diff is nonexistent
			{
				if (scaledStart.Y < scaledEnd.Y)
				{
					entryPoint = new Point(
						(int)(tripwireLineMidPoint.X - distance),
						(int)tripwireLineMidPoint.Y);
					exitPoint = new Point(
						(int)(tripwireLineMidPoint.X + distance),
						(int)tripwireLineMidPoint.Y);
				}
				else // start.Y >= end.Y
				{
					entryPoint = new Point(
						(int)(tripwireLineMidPoint.X + distance),
						(int)tripwireLineMidPoint.Y);
					exitPoint = new Point(
						(int)(tripwireLineMidPoint.X - distance),
						(int)tripwireLineMidPoint.Y);
				}
			} 
			else if (scaledStart.Y == scaledEnd.Y) // degenerate case when y-diff is nonexistent
			{
				if (scaledStart.X < scaledEnd.X)
				{
					entryPoint = new Point(
						(int)tripwireLineMidPoint.X,
						(int)(tripwireLineMidPoint.Y + distance));
					exitPoint = new Point(
						(int)tripwireLineMidPoint.X,
						(int)(tripwireLineMidPoint.Y - distance));
				}
				else
				{
					entryPoint = new Point(
						(int)tripwireLineMidPoint.X,
						(int)(tripwireLineMidPoint.Y - distance));
					exitPoint = new Point(
						(int)tripwireLineMidPoint.X,
						(int)(tripwireLineMidPoint.Y + distance));
					
				}
			}
			else // normal case
			{
				const double halfpi = (Math.PI / 2);
				double m = (scaledEnd.Y - scaledStart.Y) / (scaledEnd.X - scaledStart.X);
				// The perpendicular slope is tan(angle + pi/2), which equals -1/m. A wire with
				// slope 1 gives a perpendicular with slope -1 through the midpoint.
				double th1 = Math.Atan(m); // Acute angle (in rads) from the tripwire to the horizontal axis
				double mi = Math.Tan(th1 + halfpi); // slope from tripwore midpoint to entry / exit points we are computing
				double bi = tripwireLineMidPoint.Y - mi * tripwireLineMidPoint.X; // Y intercept for line computed with the new slope that crosses tripwire mid point

				// a, b, c for quadratic equation
				double a = (1 + mi*mi); 
				double b = 2*mi*(bi - tripwireLineMidPoint.Y) - 2*tripwireLineMidPoint.X;
				double c = (tripwireLineMidPoint.X * tripwireLineMidPoint.X) + ((bi - tripwireLineMidPoint.Y) * (bi - tripwireLineMidPoint.Y)) - (distance * distance);

				// Intersect newly computed line with a circle of radius distance centered at the tripwire midpoint to find the
				// the points of the tripwire on the circle
				double d = Math.Sqrt(b*b - 4 * a * c);
				double[] x = { (-b - d) / (2*a), (-b + d) / (2*a) };

				// store the two x values in a different variable so we can re-arrange them to compute the
				// y values. This is necessary, because we need to get the entry and exit points straight.
				double x_min = Math.Min(x[0], x[1]);
				double x_max = Math.Max(x[0], x[1]);
				// Both listed cases are exactly the wires whose start lies above their end. That
				// sets the root order so that entry and exit stay on fixed sides of the direction
				// the wire is drawn.
				if (scaledStart.X < scaledEnd.X && scaledStart.Y < scaledEnd.Y ||
					scaledStart.X > scaledEnd.X && scaledStart.Y < scaledEnd.Y)
				{

					x[0] = x_min;
					x[1] = x_max;
				}
				else
				{
					x[0] = x_max;
					x[1] = x_min;
				}

				// Compute the correspending y values
				double[] y = { mi * x[0] + bi, mi * x[1] + bi };

				// The computed points are truncated to whole pixels, so the arrows can be up to a
				// pixel off the exact circle.
				entryPoint = new Point((int)x[0], (int)y[0]);
				exitPoint = new Point((int)x[1], (int)y[1]);

			}

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.TripwireShowCrossingArrow))
			{
				// For LeftRight crossings the arrow runs from the exit point to the entry point.
				// RightLeft reverses it, and any other direction draws both arrows.
				if (LineCrossDirection.LeftRight == direction)
				{
					// only draw a line in crossing direction
					DrawAbsoluteArrow(g, size, exitPoint, entryPoint,
						(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireArrowColor),
						session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireArrowWidth));
				}
				else if (LineCrossDirection.RightLeft == direction)
				{
					DrawAbsoluteArrow(g, size, entryPoint, exitPoint,
							(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireArrowColor),
							session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireArrowWidth));
				}
				else
				{
					// draw lines in both crossing directions
					DrawAbsoluteArrow(g, size, entryPoint, exitPoint,
							(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireArrowColor),
							session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireArrowWidth));

					DrawAbsoluteArrow(g, size, exitPoint, entryPoint,
						(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireArrowColor),
						session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireArrowWidth));
				}
			}

			// markup feature point
			if (null == primitives || primitives.Length < 1 || primitives[0] == null || null == points || null == result)
				return true;

			int index = 0;
			// Only when a second primitive exists does the code look for the one whose creation
			// time matches the snapshot. Otherwise the first primitive's feature point is used.
			if (primitives.Length >= 2 && primitives[1] != null)
			{
				// select only the items that match the current snapshotTime
				for (int i = 0; i < primitives.Length; i++)
				{
					if (markupDetails.mSnapshotTime == primitives[i].CreationTime)
					{
						index = i;
						break;
					}
				}
			}

			// skip markup if there are no feature points
			if (points.Length <= index || PointF.Empty == points[index])
				return true;

			// Markup footprint relative to the side of the line corresponding to the call to this method
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.TripwireShowFootprintArrow))
			{
				Point featurePoint = ScalePointF(points[index], size);
				// The footprint arrow is the midpoint-to-feature offset shifted to the entry or
				// exit side. The arrow's head lands on the crossing side chosen by the reported
				// direction, at the feature point's offset from the midpoint.
				Point bpMidDiff = new Point((int)Math.Round(tripwireLineMidPoint.X) - featurePoint.X,
					(int)Math.Round(tripwireLineMidPoint.Y) - featurePoint.Y);
				Point ft = (LineCrossDirection.LeftRight == result.CrossingDirection) ? 
					PointOperations.Sub(entryPoint, bpMidDiff) : 
					PointOperations.Sub(exitPoint, bpMidDiff);
				DrawAbsoluteArrow(g, size, featurePoint, ft,
					(Color)session.ParameterModel.GetParameter(MarkupParameterId.TripwireFootprintArrowColor), 
					session.ParameterModel.GetParameterAsInt(MarkupParameterId.TripwireFootprintArrowWidth));
			}

			return true;
		}

		public static bool MarkupPrimitive(ISession session, Graphics graphics, IPrimitive primitive)
		{
			if (null == graphics || null == primitive)
				return false;

			IPrimitiveClassification pclass = (IPrimitiveClassification)primitive.GetData(typeof(IPrimitiveClassification));
			Shared.TargetClassificationLabel @class = (pclass == null ? TargetClassificationLabel.Unrecognized : pclass.ClassificationType);
			Color color = GetColorForClassification(session, @class);

			return MarkupPrimitive(session, graphics, primitive, color);
		}

		public static bool MarkupPrimitive(ISession session, Graphics graphics, IPrimitive primitive, Color color)
		{
			// if there's nowhere to draw to or no primitive then that's a problem
			if (null == graphics || null == primitive)
				return false;

			// create a variable for bounding box, representative point and footprint
			RectangleF box;
			PointF pt, fp;

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.UseEstimatedForegroundMask))
			{
				// retrieve attached data and field initialization
				IPrimitiveProjectionEstimated pestimated = (IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				if (null == pestimated)
					return false;

				// parameters from the projection
				box = pestimated.EstimatedBoundingBox;
				pt = pestimated.EstimatedCentroid;
				fp = pestimated.EstimatedFootprint;
			}
			else
			{
				// retrieve attached projection data and field initialization
				IPrimitiveProjectionMeasured pmeasured = (IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (null == pmeasured)
					return false;

				// parameters from the projection
				box = pmeasured.MeasuredBoundingBox;
				pt = pmeasured.MeasuredCentroid;
				fp = pmeasured.MeasuredFootprint;
			}

			// retrieve image size so image can be marked up
			System.Drawing.Size imagesize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// check for markup of motion mask
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.DrawMotionMask))
			{
				// get motion data
				IPrimitiveMask pmask = (IPrimitiveMask)primitive.GetData(typeof(IPrimitiveMask));
				IPrimitiveProjectionMeasured pmeasured = (IPrimitiveProjectionMeasured)primitive.GetData(typeof(IPrimitiveProjectionMeasured));
				if (null != pmask && null != pmeasured)
				{
					// get color and count for markup
					Color maskcolor = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MaskColor);
					// An empty mask color means the target's class color is used, with the alpha
					// taken from the MaskTransparency parameter.
					if (Color.Empty == maskcolor)
						maskcolor = Color.FromArgb(session.ParameterModel.GetParameterAsInt(MarkupParameterId.MaskTransparency), color);

					// create bimap for marking up motion mask
					System.Drawing.Bitmap markupbitmap = new System.Drawing.Bitmap(pmask.BoundingBoxWidth, pmask.BoundingBoxHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

					// clear markup bitmap
					for (int i = 0; i < markupbitmap.Height; i++)
					{
						for (int j = 0; j < markupbitmap.Width; j++)
						{
							markupbitmap.SetPixel(j, i, Color.FromArgb(0, Color.Red));
						}
					}

					// initialize boolean, x, and y
					bool line = false;
					int x = 0;
					int y = 0;

					// iterate over entire motion mask
					for (int i = 0; i < pmask.CodedMask.Length; i++)
					{
						// get next value to draw
						byte pix = pmask.CodedMask[i];
						int value = pix;

						// check for compressed data and calculate 16 bit value
						if (i < pmask.CodedMask.Length - 2 && pmask.CodedMask[i + 1] == 0)
						{
							// A zero byte after a value marks a two-byte run length: the high byte
							// is the current byte and the low byte follows the zero, so bytes
							// 3,0,16 decode to 3*256+16 = 784. The index then skips the two bytes
							// it consumed.
							value = (pix << 8) + pmask.CodedMask[i + 2];
							i += 2;
						}

						// The coded mask alternates between skip runs and paint runs, starting
						// with a skip run. Each value is a count of pixels in row-major order
						// across a row BoundingBoxWidth pixels wide.
						if (line)
						{
							// paint where ever we indicate
							while (value > 0)
							{
								// calculate next position to draw
								int z = Math.Min(x + value, pmask.BoundingBoxWidth);

								// paint the required number of pixels
								while (x < z)
								{
									markupbitmap.SetPixel(x, y, maskcolor);
									x++;
									value--;
								}

								// check for end of line
								if (z == pmask.BoundingBoxWidth)
								{
									y++;
									x = 0;
								}
							}

							// change flag for next drawing pattern (paint nothing)
							line = false;
						}
						else
						{
							// move to where ever we indicate
							x += value;

							// calculate the next x value
							int move = x / pmask.BoundingBoxWidth;

							// increment the y value by full lines
							y += move;

							// adjust the x value
							x -= (move * pmask.BoundingBoxWidth);

							// change flag for next drawing pattern (paint something)
							line = true;
						}
					}

					// draw mask
					graphics.DrawImage(markupbitmap, ScaleRectangleF(pmeasured.MeasuredBoundingBox, imagesize.Width, imagesize.Height));
					markupbitmap.Dispose();
				}

			}

			// check for markup of bounding box
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.DrawBox))
			{
				// markup bounding box if requested
				DrawBox(graphics, imagesize, box, color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.BoxPenWidth));
			}

			// check for markup of centroid
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.DrawCross))
			{
				// markup centroid if requested
				DrawCross(graphics, imagesize, pt, session.ParameterModel.GetParameterAsInt(MarkupParameterId.CrossRadius),
					color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.CrossPenWidth));
			}

			// check for markup of footprint
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.DrawX))
			{
				// markup footprint if requested
				DrawX(graphics, imagesize, fp, session.ParameterModel.GetParameterAsInt(MarkupParameterId.XRadius),
					color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.XPenWidth));
			}

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.ShowRegionsOfHeads))
			{
				IPrimitiveProjectionBase primitiveProjection = (IPrimitiveProjectionBase)primitive.GetData(typeof(IPrimitiveProjectionBase));

				if ((null != primitiveProjection) && (null != primitiveProjection.Heads))
				{
					foreach (RectangleF head in primitiveProjection.Heads)
					{
						DrawEllipse(graphics, imagesize, head,
							(Color)session.ParameterModel.GetParameter(MarkupParameterId.HeadSearchRegionsColor),
							session.ParameterModel.GetParameterAsInt(MarkupParameterId.HeadSearchRegionsPenWidth));
					}
				}
			}

			// markup text
			{
				// get type class of target
				IPrimitiveClassification pclass = (IPrimitiveClassification)primitive.GetData(typeof(IPrimitiveClassification));
				Shared.TargetClassificationLabel classLabel = (pclass == null ? TargetClassificationLabel.Unrecognized : pclass.ClassificationType);

				ResourceLoader resourceLoader = new ResourceLoader(typeof(ImageMarkup));
				String keyString = Enum.GetName(typeof(Shared.TargetClassificationLabel), classLabel);
				String valuestr = resourceLoader.ResolveString(keyString);

				// mark up text
				DrawText(graphics, imagesize, box, (MarkupTextPosition)session.ParameterModel.GetParameter(MarkupParameterId.TextPosition), valuestr,
					color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.TextSize));
			}

			return true;
		}

		/// <summary>
		/// Mark up the results of a match discriminator. Takes in whole ABC because we already have it, but
		/// only really needs to work with the .discriminatorResult().  Thus, it could be made general.
		/// </summary>
		public static bool MarkupMatch(ISession session, System.Drawing.Graphics graphics, IPrimitive[] primitives, DiscriminatorResultABC eventDetails)
		{
			if (null == eventDetails)
				return false;

			// Now, extract the text we'd like to write, , and retrieve the text attributes.
			ResourceLoader resourceLoader = new ResourceLoader(typeof(ImageMarkup));
			String msg = resourceLoader.ResolveString(Enum.GetName(typeof(MatchDiscriminatorResult.Match), 
			    ((MatchDiscriminatorResult) eventDetails).MatchState));

			System.Drawing.Size imageSize = (System.Drawing.Size) session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			ImageMarkup.DrawText(graphics, imageSize, new RectangleF(0, 0, 1, 1), 
			    (MarkupTextPosition) session.ParameterModel.GetParameter(MarkupParameterId.MatchTextPosition), 
			    msg.ToLower(),
			    (Color) session.ParameterModel.GetParameter(MarkupParameterId.MatchTextColor), 
			    session.ParameterModel.GetParameterAsInt(MarkupParameterId.MatchTextSize));

			return true;
		}


		public static bool MarkupStationaryTarget(ISession session, Graphics graphics, IPrimitive[] primitives, MarkupDetails markupDetails)
		{
			if (null == primitives || null == primitives[0])
				return false;

			// retrieve primitives from underlying discriminators
			IPrimitiveStationaryTarget pcondition = null;
			IPrimitiveProjectionEstimated pprojection = null;
			foreach (IPrimitive primitive in primitives)
			{
				pprojection = (IPrimitiveProjectionEstimated)primitive.GetData(typeof(IPrimitiveProjectionEstimated));
				pcondition = (IPrimitiveStationaryTarget)primitive.GetData(typeof(IPrimitiveStationaryTarget));
				if (null != pcondition && pprojection != null)
					break;
			}

			// return if either primitive not found
			if (null == pprojection || null == pcondition)
				return false;

			// retrieve region
			RectangleF region = pprojection.EstimatedBoundingBox;

			// retrieve color
			Color color = Color.Black;
			switch (pcondition.StationaryTargetType)
			{
				case StationaryTargetLabel.NonstationaryHeadlight:
					color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.HeadlightColor);
					break;

				case StationaryTargetLabel.NonstationaryMotion:
					color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MotionlightColor);
					break;

				case StationaryTargetLabel.NonstationaryColor:
					color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.ColorlightColor);
					break;

				default:
					// Stationary target types without a color mapping get no markup, but the
					// method still reports success.
					return true;		// return since no description is required
			}

			// retrieve image size so image can be marked up
			System.Drawing.Size imagesize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// create a cross darwing form the top left corner to the bottom right corner
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.StationaryTargetDrawCross))
			{
				// draw first diagonal
				DrawLine(graphics, imagesize, new PointF(region.Left, region.Top), new PointF(region.Right, region.Bottom),
					color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.StationaryTargetCrossPenWidth));

				// draw second diagonal
				DrawLine(graphics, imagesize, new PointF(region.Left, region.Bottom), new PointF(region.Right, region.Top),
					color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.StationaryTargetCrossPenWidth));
			}

			// markup text
			ResourceLoader resourceLoader = new ResourceLoader(typeof(ImageMarkup));

			String keyString = Enum.GetName(typeof(Shared.StationaryTargetLabel),
			    pcondition.StationaryTargetType);
			String valuestr = resourceLoader.ResolveString(keyString);
			DrawText(graphics, imagesize, region, (MarkupTextPosition)session.ParameterModel.GetParameter(MarkupParameterId.StationaryTargetTextPosition), valuestr,
				color, session.ParameterModel.GetParameterAsInt(MarkupParameterId.StationaryTargetTextSize),
				(Color)session.ParameterModel.GetParameter(MarkupParameterId.StationaryTargetTextOutlineColor),
				session.ParameterModel.GetParameterAsBool(MarkupParameterId.StationaryTargetTextPositionOutline));

			return true;
		}

		public static bool MarkupColorHistogram(ISession session, Graphics g, IPrimitive[] primitives, MarkupDetails markupDetails)
		{
			// check to see if underlying data is present
			if (null == primitives || (null == primitives[0]))
				return false;

			// retrieve primitive
			IPrimitive pcondition = primitives[0];

			IPrimitiveProjectionEstimated pprojection = (IPrimitiveProjectionEstimated)pcondition.GetData(typeof(IPrimitiveProjectionEstimated));
			if (null == pprojection)
				return false;

			// retrieve color information
			IPrimitiveColor pcolor = (IPrimitiveColor)pcondition.GetData(typeof(IPrimitiveColor));
			if (null == pcolor)
				return false;

			// retrieve image size so image can be marked up
			System.Drawing.Size imagesize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// draw histogram as specified
			DrawHistogram(g, imagesize, pprojection.EstimatedBoundingBox, pcolor.ColorHistogram, pcolor.GreyHistogram,
				(Int32)session.ParameterModel.GetParameter(MarkupParameterId.HistogramPenWidth));

			return true;
		}


		public static bool MarkupGrossChange(ISession session,
			System.Drawing.Graphics g,
			IPrimitive[] primitives,
			MarkupDetails markupDetails)
		{
			// check to see if underlying data is scene change probability
			if (null == primitives || (null == primitives[0]))
				return false;

			// retrieve primitive
			IPrimitive pcondition = primitives[0];

			IPrimitiveEnvironment condition = (IPrimitiveEnvironment)pcondition.GetData(typeof(IPrimitiveEnvironment));
			if (null == condition)
				return false;

			// mark up text
			ResourceLoader resourceLoader = new ResourceLoader(typeof(ImageMarkup));
			String msg = resourceLoader.ResolveString(Enum.GetName(typeof(Shared.GrossChangeEventType), condition.GrossChangeType));
			msg += '\n';

			// Add camera mode
			IPrimitiveView view = (IPrimitiveView)pcondition.GetData(typeof(IPrimitiveView));
			if (view != null)
			{
				// A non-empty view id is shown as the home position.
				if (view.ViewId != System.Guid.Empty)
					msg += resourceLoader.ResolveString("IsHome");
				else
					msg += resourceLoader.ResolveString("IsAway");
			}

			// retrieve image size so image can be marked up
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			DrawText(g, size, new RectangleF(0, 0, 1, 1), 
			    (MarkupTextPosition)session.ParameterModel.GetParameter(MarkupParameterId.SceneTextPosition),
			    msg,
			    (Color)session.ParameterModel.GetParameter(MarkupParameterId.SceneTextColor),
			    session.ParameterModel.GetParameterAsInt(MarkupParameterId.SceneTextSize),
			    (Color)session.ParameterModel.GetParameter(MarkupParameterId.SceneTextOutlineColor),
			    session.ParameterModel.GetParameterAsBool(MarkupParameterId.SceneTextPositionOutline));

			return true;
		}

		public static bool MarkupForegroundFilter(ISession session, Graphics g, IPrimitive[] primitives, MarkupDetails markupDetails)
		{
			if (primitives == null || (primitives[0] == null))
				return false;

			IPrimitive pcondition = primitives[0];
            	
			// retrieve underlying primitive data
			IPrimitiveForegroundFilter foregroundMask = (IPrimitiveForegroundFilter)pcondition.GetData(typeof(IPrimitiveForegroundFilter));

			if (foregroundMask == null)
				return false;

			//No foreground to mark up if there was no mask
			if (foregroundMask.ImageEdge == ImageEdge.None || foregroundMask.MaskCoordinates.Length == 0)
				return true;

			// retrieve image dimensions so we can mark up correctly
			System.Drawing.Size imagesize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			PolygonF polygon = new PolygonF();

			// now scale points to current image dimensions
			if (foregroundMask.ImageEdge == ImageEdge.Right || foregroundMask.ImageEdge == ImageEdge.Left)
			{
				for (int i = 0; i < imagesize.Height; i++)
				{
					float row = (float)i / imagesize.Height;
					// Each image row (or column) is mapped to the nearest mask coordinate, clamped
					// to the last index. For example, 10 mask values on a 480-row image give row
					// 240 the index round(10*0.5) = 5.
					int edge = Math.Min(foregroundMask.MaskCoordinates.Length - 1, (int)Math.Round(foregroundMask.MaskCoordinates.Length * row));
					polygon.AddPoint(new PointF(foregroundMask.MaskCoordinates[edge], row));
				}
				// Two corner points on the chosen image edge close the polygon, one pixel short of
				// the far edge, so the filled region lies between the mask boundary and that edge.
				float col = 
				    (foregroundMask.ImageEdge == ImageEdge.Left ? 0 : ((float)imagesize.Width-1) / imagesize.Width);
				polygon.AddPoint(new PointF(col, (float)(imagesize.Height-1) / imagesize.Height));
				polygon.AddPoint(new PointF(col, 0));
			}
			else
			{
				for (int i = 0; i < imagesize.Width; i++)
				{
					float col = (float)i / imagesize.Width;
					int edge = Math.Min(foregroundMask.MaskCoordinates.Length - 1, (int)Math.Round(foregroundMask.MaskCoordinates.Length * col));
					polygon.AddPoint(new PointF(col, foregroundMask.MaskCoordinates[edge]));				
				}
				float row = 
				    (foregroundMask.ImageEdge == ImageEdge.Top ? 0 : ((float)imagesize.Height-1) / imagesize.Height);
				polygon.AddPoint(new PointF((float)(imagesize.Width-1) / imagesize.Width, row));
				polygon.AddPoint(new PointF(0, row));
			}

			// draw edges of foreground mask
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.FgFilterDrawEdges))
			{
				// retrieve color and pen width
				Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.FgFilterEdgesColor);
				int penwidth = session.ParameterModel.GetParameterAsInt(MarkupParameterId.FgFilterEdgesPenSize);

				// iterate over edge points
				for (int i = 1; i < polygon.Points.Length - 2; i++)
				{
					// draw edge
					DrawLine(g, imagesize, polygon.Points[i - 1], polygon.Points[i], color, penwidth);
				}
			}

			// draw the area of the foreground mask
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.FgFilterDrawArea))
			{
				// get color
				Brush brush = new SolidBrush((Color)session.ParameterModel.GetParameter(MarkupParameterId.FgFilterAreaColor));

				// create transformation to scale markup
				System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix();
				transform.Scale(imagesize.Width, imagesize.Height);
				g.Transform = transform;

				// draw polygon
				g.FillPolygon(brush, polygon.Points);

				// reset transformation
				g.Transform = new System.Drawing.Drawing2D.Matrix();
			}

			return true;
		}

		public static PointF ComputePointOnLine(PointF pt1, PointF pt2, float distance)
		{
			float dY = pt1.Y - pt2.Y;

            // A horizontal segment has no finite slope, so the point moves along X.
            if (Math.Abs(dY) < 1.0e-7)
            {
				return new PointF( pt1.X + (pt1.X > pt2.X ? -distance : distance), pt1.Y );
			}

			// slope - inverted and negated because 
			// y is flipped in passaging coordinate system
			float slope = (pt1.X - pt2.X) / dY;
			float smallervalue = distance / (float)Math.Sqrt(slope * slope + 1);

			float x, y;
			y = (dY > 0) ? pt1.Y - smallervalue : pt1.Y + smallervalue;
			x=pt1.X - slope*(pt1.Y-y);

			return new PointF( x , y);
		}

		/// <summary>
		/// graphics markup of the motion block image coordinates
		/// </summary>
		public static void MarkupPeriodicalMotionPrimitive(ISession session, Graphics g, System.Drawing.Size size, IPrimitive[] primitives)
		{
			// check if primitives are valid
			if (null == primitives || 0 >= primitives.Length)
				return;

			// check if markup parameter is set
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.DrawMotionBlocks))
			{
				// retrieve primitive
				IPrimitive primitive = primitives[0];
				IPrimitiveMotionBlock motionBlock = (IPrimitiveMotionBlock)primitive.GetData(typeof(IPrimitiveMotionBlock));

				// check primitive was found
				if (null != motionBlock)
				{
					Color colorMotion = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MotionBlockMotionColor);
					Color colorStatic = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MotionBlockStaticColor);

					// iterate over motion block data
					foreach (MotionBlockData data in motionBlock.MotionBlocks)
					{
						Rectangle block = new Rectangle(ScalePointF(data.Coordinate, size), new System.Drawing.Size(8, 8));

						// check for motion data
						if (data.Flag == MotionBlockFlag.Active)
						{
							// paint the motion blocks
							SolidBrush brush = new SolidBrush(colorMotion);
							g.FillRectangle(brush, block);
							brush.Dispose();
						}
						else
						{
							// paint the stationary blocks
							SolidBrush brush = new SolidBrush(colorStatic);
							g.FillRectangle(brush, block);
							brush.Dispose();
						}
					}
				}
			}
		}

		public static bool MarkupPeriodicalMotion(ISession session, Image image, IPrimitive[] primitives, PeriodicalMotionDiscriminatorResult result, AreaOfInterest areaOfInterest)
		{
			Graphics graphics = Graphics.FromImage(image);

			// retrieve image size so image can be marked up
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			MarkupPeriodicalMotion(session, graphics, size, primitives, result, areaOfInterest);

			graphics.Dispose();

			return true;
		}

		public static bool MarkupPeriodicalMotion(ISession session, System.Drawing.Graphics g, System.Drawing.Size size, IPrimitive[] primitives, 
						PeriodicalMotionDiscriminatorResult result, AreaOfInterest aoi)
		{

			// check if markup parameter is set
			if (!session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupPeriodicalMotion))
                return true;

			// mark up the area of interest
			if (aoi != null && !aoi.FullFrameMask)
			    MarkupAOI(session, g, size, aoi.MaskPolygon, false, null);

			// check if primitives are valid
			if ((null == primitives) || (0 >= primitives.Length))
				return true;


			// retrieve primitive
			IPrimitiveMotionBlock primitive = (IPrimitiveMotionBlock)primitives[0].GetData(typeof(IPrimitiveMotionBlock));

			// check primitive was found
			if (null == primitive)
		        return true;

			// check if result was found
			if (null == result)
		        return true;

			// check if motion block coordinates is valid
			if (null == result.MotionBlockCoordinates)
        		return true;

			// extract color and width
			Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MotionVectorArrow);
			int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MotionVectorWidth);

			// iterate over key points in periodical motion
			foreach (PointF point in result.MotionBlockCoordinates)
			{
				// determine direction of motion to draw
				int mode = session.ParameterModel.GetParameterAsInt(MarkupParameterId.PeriodicalMotionDirection);
				
				// calculate begining and end of arrow
				PointF arrow1 = new PointF(point.X, point.Y - 0.05f);
				PointF arrow2 = new PointF(point.X, point.Y + 0.05f);

				// check to see if we are drawing horizontal arrows
				if (mode != (int)PeriodicalMotionDirection.Vertical)
				{
					// recalculate begining and end of arrow
					arrow1.X = point.X - 0.03f;
					arrow1.Y = point.Y;
					arrow2.X = point.X + 0.03f;
					arrow2.Y = point.Y;
				}

				// draw arrows
				DrawArrow(g, size, arrow1, arrow2, color, width);
				DrawArrow(g, size, arrow2, arrow1, color, width);
			}

			return true;
		}

	    public static bool MarkupPassback(ISession session, Image image, IPrimitive[] primitives, PassbackDiscriminatorResult result, AreaOfInterest areaOfInterest,
		    NormalizedPassbackVector detectDirection)
		{
			Graphics graphics = Graphics.FromImage(image);

			// retrieve image size so image can be marked up
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
			
			MarkupPassback(session, graphics, size, primitives, result, areaOfInterest, detectDirection);

			graphics.Dispose();
			return true;
		}

		public static bool MarkupPassback(ISession session, System.Drawing.Graphics g, System.Drawing.Size size,
			IPrimitive[] primitives, PassbackDiscriminatorResult result, AreaOfInterest aoi, NormalizedPassbackVector detectDirection)
		{
			// mark up the area of interest
		    if (aoi != null && !aoi.FullFrameMask)
                MarkupAOI(session, g, size, aoi.MaskPolygon, false, null);

			// mark up flow vectors if they are defined
			if (primitives != null
				&& 0 < primitives.Length
				&& session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupFlowPatch))
			{
				IPrimitiveFlowPatch primitive = (IPrimitiveFlowPatch)primitives[0].GetData(typeof(IPrimitiveFlowPatch));
				if (primitive != null)
				{
					Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchColor);
					int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupFlowPatchPatchPenWidth);
					if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupFlowPatchDrawVector))
					{
						// markup all flowpatch vectors
						foreach (FlowPatchData data in primitive.FlowPatches)
							DrawArrow(g, size, data.StartPoint, data.EndPoint, color, width);
					}
					else
					{
						// markup shortened flowpatch vectors
						foreach (FlowPatchData data in primitive.FlowPatches)
							DrawArrow(g, size, ComputePointOnLine(data.EndPoint, data.StartPoint, .03f),
								data.EndPoint, color, width);
					}
				}
			}

            // mark up likely regions if they are defined and parameters set
            if (result != null
                && result.PreviouslyReportedFlowPatchRegions != null
                && session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupLikelyRegions))
            {
                // get color and pen width
                Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkedRegionsPreviouslyReportedRegionsColor);
                int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkedRegionsPreviouslyReportedRegionsPenWidth);

                // check for drawing mode
                if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupLikelyRegionsDetailed))
                {
                    // iterate flow patch regions
                    foreach (FlowPatchRegion region in result.PreviouslyReportedFlowPatchRegions)
                    {
                        // iterate over vectors
						foreach (FlowPatchWithDotProduct fpdp in region.FlowPatchWithDotProductCollection)
                            DrawArrow(g, size, fpdp.FlowPatch.StartPoint, fpdp.FlowPatch.EndPoint, color, width);
                    }
                }
                else
                {
                    // iterate flow patch regions
                    foreach (FlowPatchRegion region in result.PreviouslyReportedFlowPatchRegions)
                    {
                        // iterate over vectors
						foreach (FlowPatchWithDotProduct fpdp in region.FlowPatchWithDotProductCollection)
                            DrawArrow(g, size, ComputePointOnLine(fpdp.FlowPatch.EndPoint, fpdp.FlowPatch.StartPoint, .03f),
                                fpdp.FlowPatch.EndPoint, color, width);
                    }
                }
            }

            // mark up followed regions if they are defined and parameters set
            if (result != null
                && result.CurrentlyReportedFlowPatchRegions != null
                && session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupFollowedRegions))
            {
                // get color and pen width
                Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFollowedRegionsColor);
                int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupFollowedRegionsPenWidth);

                // check for drawing mode
                if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupFollowedRegionsDetailed))
                {
                    // iterate flow patch regions
                    foreach (FlowPatchRegion region in result.CurrentlyReportedFlowPatchRegions)
                    {
                        // iterate over vectors
						foreach (FlowPatchWithDotProduct fpdp in region.FlowPatchWithDotProductCollection)
                            DrawArrow(g, size, fpdp.FlowPatch.StartPoint, fpdp.FlowPatch.EndPoint, color, width);
                    }
                }
                else
                {
                    // iterate flow patch regions
                    foreach (FlowPatchRegion region in result.CurrentlyReportedFlowPatchRegions)
                    {
                        // iterate over vectors
						foreach (FlowPatchWithDotProduct fpdp in region.FlowPatchWithDotProductCollection)
                            DrawArrow(g, size, ComputePointOnLine(fpdp.FlowPatch.EndPoint, fpdp.FlowPatch.StartPoint, .03f),
                                fpdp.FlowPatch.EndPoint, color, width);
                    }
                }
            }

            // mark up currently detected regions if they are defined and parameters set
            if (result != null
                && result.CurrentlyReportedFlowPatchRegions != null
                && session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupCurrentlyDetectedRegions))
            {
                // get color and pen width
                Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupDetectedRegionsColor);
                int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupDetectedRegionsPenWidth);
                
                // iterate over regions
                foreach (FlowPatchRegion region in result.CurrentlyReportedFlowPatchRegions)
                {
					// Each region box is drawn as a polygon in normalized coordinates.
					PolygonF p = new PolygonF(region.BoundingBox);
                    DrawPolygon(g, size, p, color, width);
                }
            }


			// mark up directionality arrows if they are defined
			if (detectDirection != null)
			{
				System.Drawing.Size imageSize = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

				Color arrow1 = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupDetectDirectionArrow1Color);
				Color arrow2 = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupDetectDirectionArrow2Color);
				Pen pen = new Pen((Color)session.ParameterModel.GetParameter(
					MarkupParameterId.MarkupDetectDirectionArrowBorderColor), 0.75f);
				float scale = (float)session.ParameterModel.GetParameter(MarkupParameterId.MarkupDetectDirectionArrowScale);

				// The direction arrow is always centered at a fixed normalized point, slightly
				// above the middle of the image.
				DrawFatGradientArrow(g, imageSize, new PointF(.5f, .45f), detectDirection, scale, arrow1, arrow2, pen);
				pen.Dispose();
			}
				
			g.Save();

			return true;
		}

		public static bool MarkupBasket(ISession session, Image image, BasketDiscriminatorResult result, AreaOfInterest areaOfInterest)
		{
			Graphics graphics = Graphics.FromImage(image);

			// retrieve image size so image can be marked up
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
			
			MarkupBasket(session, graphics, size, result, areaOfInterest);

			graphics.Dispose();
			return true;
		}

		public static bool MarkupBasket(ISession session, Graphics g, BasketDiscriminatorResult result)
		{
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
			MarkupBasket(session, g, size, result, null);
			g.Dispose();
			return true;
		}

		public static bool MarkupBasket(ISession session, Graphics g, System.Drawing.Size size, BasketDiscriminatorResult result, AreaOfInterest aoi
		    )
		{
			// mark up the area of interest
            if (aoi != null && !aoi.FullFrameMask)
                MarkupAOI(session, g, size, aoi.MaskPolygon, false, null);

            if (result == null) return true;

            if (result.CurrentlyReportedShoppingBaskets == null) return true;

            foreach (ShoppingBasket basket in result.CurrentlyReportedShoppingBaskets)
            {
                // First, show the bounding box of the given basket.
                Color boxColor = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupBasketBoundingBoxColor);
                int boxWidth = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupBasketBoundingBoxPenWidth);
	            System.Drawing.Size imageSize = (System.Drawing.Size) session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
	            Rectangle basketBox = basket.BoundingBox;
	            // Basket boxes come in pixels and are divided by the image size, because DrawBox
	            // takes normalized coordinates.
	            RectangleF bbox = new RectangleF(((float) basketBox.Left) / imageSize.Width, ((float) basketBox.Top) / imageSize.Height, ((float) basketBox.Width) / imageSize.Width, ((float) basketBox.Height) / imageSize.Height);
                DrawBox(g, size, bbox, boxColor, boxWidth);

                if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupBasketLines))
                {
                    // show the line segments...
                    int lineWidth;
                    Color lineColor = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupLineSegmentColor);
                    lineWidth = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupLineSegmentPenWidth);

                    // iterate over line segments
                    foreach (Util.LineSegment lineSegment in basket.LineSegments)
                    {
	                    PointF spoint = new PointF(((float) lineSegment.StartPoint.X) / imageSize.Width, ((float) lineSegment.StartPoint.Y) / imageSize.Height);
	                    PointF epoint = new PointF(((float) lineSegment.EndPoint.X) / imageSize.Width, ((float) lineSegment.EndPoint.Y) / imageSize.Height);
	                    DrawLine(g, size, spoint, epoint, lineColor, lineWidth);
                    }

					// show the longest distance in major directions.
					Color majorLineColor = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupBasketMajorLinesColor);
					foreach (double majorLineDirection in basket.MajorLineDirections)
					{
					    // This length is the geometric mean of the box's width and height. Each
					    // major line spans half of it on either side of the centroid, with the
					    // angle given in degrees.
					    double basketDiagonalLength = Math.Sqrt(basket.BoundingBox.Width * basket.BoundingBox.Height);

						double offsetX = Math.Cos(majorLineDirection*Math.PI/180)*basketDiagonalLength/2;
						double offsetY = Math.Sin(majorLineDirection*Math.PI/180)*basketDiagonalLength/2;
						
						PointF basketCentroid = basket.Centroid;

						double tailX = (basketCentroid.X + offsetX)/imageSize.Width;
						double tailY = (basketCentroid.Y + offsetY)/imageSize.Height;
						
						double headX = (basketCentroid.X - offsetX)/imageSize.Width;
						double headY = (basketCentroid.Y - offsetY)/imageSize.Height;

						PointF pointA = new PointF((float)tailX, (float)tailY);
						PointF pointB = new PointF((float)headX, (float)headY);

						DrawLine(g, size, pointA, pointB, majorLineColor, lineWidth);
					}
                }

                // now mark up the centroid.
				PointF centroid = basket.Centroid;
	            centroid.X = centroid.X / imageSize.Width;
	            centroid.Y = centroid.Y / imageSize.Height;

                DrawX(g, size, centroid, 5, boxColor, boxWidth);

            }
            return true;
		}



		public static bool MarkupPassbackWithBasket(ISession session, System.Drawing.Graphics g, PassbackWithBasketDiscriminatorResult result)
		{
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
			MarkupPassbackWithBasket(session, g, size, null, result, result.AOI, result.DetectionDirection, result.DirectionSpanInDegree);
			return true;
		}
		
		public static bool MarkupPassbackWithBasket(ISession session, Image image, IPrimitive[] primitives, 
			PassbackWithBasketDiscriminatorResult result, AreaOfInterest areaOfInterest, PointF detectDirection, double directionSpanInDegree)
		{
			Graphics graphics = Graphics.FromImage(image);

			// retrieve image size so image can be marked up
			System.Drawing.Size size = (System.Drawing.Size)session.ParameterModel.GetParameter(CameraParameterId.ImageSize);
			
			MarkupPassbackWithBasket(session, graphics, size, primitives, result, areaOfInterest, detectDirection, directionSpanInDegree);

			graphics.Dispose();
			return true;
		}

		public static bool MarkupPassbackWithBasket(ISession session, System.Drawing.Graphics g, System.Drawing.Size size,
			IPrimitive[] primitives, 
			PassbackWithBasketDiscriminatorResult result, AreaOfInterest aoi, PointF detectDirection, double directionSpanInDegree)
		{
			// Before doing anything with the given result, try and 
			// mark up the area of interest.
			NormalizedPassbackVector normalizedDetectDirection = new NormalizedPassbackVector(
				detectDirection.X,
				-detectDirection.Y
				);

			MarkupPassback(session, g, size, primitives, null, aoi, normalizedDetectDirection);

			if (result == null) return true;

			System.Drawing.Size imageSize = (System.Drawing.Size) session.ParameterModel.GetParameter(CameraParameterId.ImageSize);

			// first, mark up the bounding box of the basket.

            Color boxColor = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupBasketBoundingBoxColor);
            int boxWidth = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupBasketBoundingBoxPenWidth);
	        Rectangle basketBox = result.BasketBoundingBox;
	        RectangleF bbox = new RectangleF(((float) basketBox.Left) / imageSize.Width, ((float) basketBox.Top) / imageSize.Height, ((float) basketBox.Width) / imageSize.Width, ((float) basketBox.Height) / imageSize.Height);
            DrawBox(g, size, bbox, boxColor, boxWidth);


			// now mark up the centroid.
			PointF centroid = result.Centroid;
	        centroid.X = centroid.X / imageSize.Width;
	        centroid.Y = centroid.Y / imageSize.Height;
            DrawCross(g, size, centroid, 5, boxColor, boxWidth);

			// velocity of the basket
		    NormalizedPassbackVector actual = new NormalizedPassbackVector(result.Velocity.X, -result.Velocity.Y);

			//show the velocity vector, with the direction normalized...
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupShowNormalizedPassbackVector))
			{
				PointF pbVectorLocation = result.Centroid;
				pbVectorLocation.X = pbVectorLocation.X / imageSize.Width;
				pbVectorLocation.Y = pbVectorLocation.Y / imageSize.Height;
				Color arrow1 = (Color) session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchArrow1Color);
				Color arrow2 = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchArrow2Color);
				Pen pen = new Pen((Color)session.ParameterModel.GetParameter(
					MarkupParameterId.MarkupFlowPatchPatchArrowBorderColor), 0.75f);
				float scale = (float)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchArrowScale);

				DrawFatGradientArrow(g, imageSize, pbVectorLocation, actual, scale, arrow1, arrow2, pen);
				pen.Dispose();
			}

			// show the projected angle bounds if user chooses to.
			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupShowPassbackultraVector))
			{
				double detectAngleInRadians = normalizedDetectDirection.AngleInRadians;
				double markupAngleSpanInRadians = directionSpanInDegree * Math.PI / 180;

				double lowAngle = detectAngleInRadians - markupAngleSpanInRadians;
				double highAngle = detectAngleInRadians + markupAngleSpanInRadians;

				// The bound arrows reach half the average of the basket box's width and height, in
				// pixels. The minus sign on Y turns the math angle into image coordinates, where Y
				// points down.
				float evaluationRadius = (basketBox.Width + basketBox.Height) / 4 ;
				PointF lowPoint = new PointF( (float) ( evaluationRadius * Math.Cos(lowAngle)), (float) ( -evaluationRadius * Math.Sin(lowAngle)));
				PointF highPoint = new PointF( (float) (evaluationRadius * Math.Cos(highAngle)), (float) ( -evaluationRadius * Math.Sin(highAngle)));

				Color passbackArrowColor =(Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupBasketPassbackNormalizedVectorArrow1Color);


				PointF where = result.Centroid;
				// The offsets are added in pixel space before the centroid and tip are divided by
				// the image size, because DrawArrow takes normalized points.
				PointF highLoc = PointOperations.Add(where, highPoint);
				where.X= where.X / imageSize.Width;
				where.Y= where.Y / imageSize.Height;
				highLoc.X= highLoc.X /imageSize.Width;
				highLoc.Y= highLoc.Y /imageSize.Height;

				DrawArrow(g, size, where, highLoc, passbackArrowColor, boxWidth);


				where = result.Centroid;
				PointF lowLoc = PointOperations.Add(where, lowPoint);
				where.X= where.X /imageSize.Width;
				where.Y= where.Y/imageSize.Height;
				lowLoc.X= lowLoc.X/imageSize.Width;
				lowLoc.Y= lowLoc.Y /imageSize.Height;
				DrawArrow(g, size, where, lowLoc, passbackArrowColor, boxWidth);
				
			}

			return true;
		}






		public static void DrawFlowPatchData(ISession session, System.Drawing.Graphics g, System.Drawing.Size size, FlowPatchDataCollection flowPatchData)
		{
			FlowPatchData[] data = new FlowPatchData[flowPatchData.Count];
			for(int i=0; i<data.Length; i++) data[i] = flowPatchData[i];
			DrawFlowPatchData(session, g, size, data);
		}

		public static void DrawFlowPatchData(ISession session, System.Drawing.Graphics g, System.Drawing.Size size, FlowPatchData[] flowPatchData)
		{
			Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupFlowPatchPatchColor);
			int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupFlowPatchPatchPenWidth);

			if (session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupFlowPatchDrawVector))
			{
				// markup all flowpatch vectors
				foreach (FlowPatchData data in flowPatchData)
					DrawArrow(g, size, data.StartPoint, data.EndPoint, color, width);
			}
			else
			{
				// markup shortened flowpatch vectors
				foreach (FlowPatchData data in flowPatchData)
					DrawArrow(g, size, ComputePointOnLine(data.EndPoint, data.StartPoint, .03f),
						data.EndPoint, color, width);
			}
		}

		public static void MarkupLineSegmentPrimitive(ISession session, Graphics g, System.Drawing.Size size, IPrimitive[] primitives)
		{
			if (primitives != null && 0 < primitives.Length
				&& session.ParameterModel.GetParameterAsBool(MarkupParameterId.MarkupLineSegment))
			{
				IPrimitiveLineSegment primitive = (IPrimitiveLineSegment)primitives[0].GetData(typeof(IPrimitiveLineSegment));
				if (primitive != null)
				{
					Color color = (Color)session.ParameterModel.GetParameter(MarkupParameterId.MarkupLineSegmentColor);
					int width = session.ParameterModel.GetParameterAsInt(MarkupParameterId.MarkupLineSegmentPenWidth);

					// markup all line segments
					foreach (LineSegmentData data in primitive.LineSegments)
						DrawLine(g, size, data.StartPoint, data.EndPoint, color, width);
				}
			}
		}

		private static System.Drawing.Drawing2D.GraphicsPath GetScalableArrow()
		{
			// The arrow shape runs from a tail at x = -15 to a tip at x = 30, with a shaft 10
			// units high and a head 30 units high. GetScalableArrowCenterLine depends on the same
			// x range so the gradient lines up with the shape.
			System.Drawing.PointF[] arrowpoints = 
					{
						new PointF(-15f, -05), 
						new PointF(15f, -05),
						new PointF(15f, -15),
						new PointF(30f, 0),
						new PointF(15f, 15),
						new PointF(15f, 05),
						new PointF(-15f, 05)
					};
			// Path type 0 starts the figure and type 1 draws a line, so the seven points form one
			// closed polygon.
			byte[] pathCommand = { 0, 1, 1, 1, 1, 1, 1 };
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(arrowpoints, pathCommand);
			path.CloseAllFigures();

			return path;
		}


		public static System.Drawing.Drawing2D.GraphicsPath GetScalableArrowCenterLine()
		{
			// the centerline is needed for the gradient brush.  this way, 
			// the gradient will be centered at the top of the arrow head.
			System.Drawing.PointF[] arrowpoints = 
					{
						new PointF(-15f, 0), 
						new PointF(30f, 0),
					};
			byte[] pathCommand = {0, 1};
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(arrowpoints, pathCommand);
			return path;
		}

		public static System.Drawing.Drawing2D.Matrix GetArrowTransformMatrix(System.Drawing.Size imageSize, PointF center, NormalizedPassbackVector direction, float scale)
		{
			System.Drawing.Drawing2D.Matrix arrowTransformMatrix = new System.Drawing.Drawing2D.Matrix();

			// offset by the center and rotate by the angle
			arrowTransformMatrix.Translate(imageSize.Width*center.X, imageSize.Height*center.Y);
			// The transform is built as translate, rotate, shift and then scale, so the arrow is
			// scaled first, shifted so its tail leads the center by 23 units, rotated, and finally
			// moved to the pixel center.
			arrowTransformMatrix.Rotate( (float)direction.AngleInDegrees);

			// translate the arrow so the tail is at the start point
			arrowTransformMatrix.Translate(-15-8, 0);
			// scale the arrow
			arrowTransformMatrix.Scale(scale, scale);

			return arrowTransformMatrix;
		}


		public static void DrawFatGradientArrow(System.Drawing.Graphics g,
			System.Drawing.Size imageSize, PointF center, 
			NormalizedPassbackVector direction, float scale, 
			Color color1,
			Color color2,
			Pen outlinePen)
		{
			System.Drawing.Drawing2D.GraphicsPath arrowPath = GetScalableArrow();
			System.Drawing.Drawing2D.GraphicsPath arrowStraightLinePath = GetScalableArrowCenterLine();

			// transform the arrow to the correct position/angle/size
			System.Drawing.Drawing2D.Matrix arrowTransformMatrix = GetArrowTransformMatrix(imageSize, center, direction, scale);
			
			arrowPath.Transform(arrowTransformMatrix);
			arrowStraightLinePath.Transform(arrowTransformMatrix);

			// set up the gradient brush using the (transformed) straight line path
			// with the arrow HEAD at color2 and the arrow TAIL at color1
			System.Drawing.Drawing2D.LinearGradientBrush arrowGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(arrowStraightLinePath.PathPoints[0], 
				arrowStraightLinePath.PathPoints[1],
				color1,
				color2);

			// smooth edges
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// fill the arrow
			g.FillPath(arrowGradientBrush, arrowPath);

			// draw an outline around	
			g.DrawPath(outlinePen, arrowPath);

			arrowGradientBrush.Dispose();
			arrowPath.Dispose();
			arrowStraightLinePath.Dispose();
			arrowTransformMatrix.Dispose();
		}

		public static NormalizedPassbackVector GetFlowpatchCollectionTrend(FlowPatchRegionCollection flowPatchRegions)
		{
			float x = 0;
			float y = 0;
			foreach (FlowPatchRegion region in flowPatchRegions)
			{
				foreach (FlowPatchWithDotProduct item in region.FlowPatchWithDotProductCollection)
				{
					x += item.FlowPatch.Displacement.X;
					// Y is negated so the summed trend has an upward Y, matching the other
					// NormalizedPassbackVector uses here.
					y += item.FlowPatch.Displacement.Y * -1;
				}
			}

			return new NormalizedPassbackVector(x, y);
		}

		public static RectangleF GetFlowpatchBoundingBox(FlowPatchRegionCollection flowPatchRegions)
		{
			if (flowPatchRegions == null)
				return RectangleF.Empty;

			RectangleF totalBbox = RectangleF.Empty;

			foreach (FlowPatchRegion region in flowPatchRegions)
			{
				foreach (FlowPatchWithDotProduct item in region.FlowPatchWithDotProductCollection)
				{
					float left = Math.Min(item.FlowPatch.StartPoint.X, item.FlowPatch.EndPoint.X);
					float top = Math.Min(item.FlowPatch.StartPoint.Y, item.FlowPatch.EndPoint.Y);
					float right = Math.Max(item.FlowPatch.StartPoint.X, item.FlowPatch.EndPoint.X);
					float bottom = Math.Max(item.FlowPatch.StartPoint.Y, item.FlowPatch.EndPoint.Y);
					RectangleF bbox = RectangleF.FromLTRB(left, top, right, bottom);

					// An empty total box means nothing has been merged yet. A patch box with zero
					// size at the origin also compares equal to Empty and is replaced by the next
					// patch.
					if (totalBbox== RectangleF.Empty)
						totalBbox = bbox;
					else
						totalBbox = RectangleF.Union(totalBbox, bbox);
				}
			}

			return totalBbox;
		}


	}
}
