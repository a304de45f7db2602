using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Configures appearances for a tool tip and controls its presentation.
	/// </summary>
	internal class ToolTipMetrics
	{
		/// <summary>
		/// Everything DrawToolTip needs, computed once by GetDrawToolTipInfo so the same values
		/// serve both the region mask and the visible image.
		/// </summary>
		internal struct DrawToolTipInfo
		{
			public bool isRegionShapeImage;
			public ToolTipDisplayStyle toolTipDisplayStyle;
			public Size size;
			public AppearanceData toolTipAppData;
			public GraphicsPath roundedRectGP;

			/// <summary>
			/// toolTipAppData is taken by ref only to avoid copying the struct on the way in; the
			/// field still holds its own copy.
			/// </summary>
			internal DrawToolTipInfo(bool isRegionShapeImage, ToolTipDisplayStyle toolTipDisplayStyle, Size size, ref AppearanceData toolTipAppData, GraphicsPath roundedRectGP)
			{
				this.isRegionShapeImage = isRegionShapeImage;
				this.toolTipDisplayStyle = toolTipDisplayStyle;
				this.size = size;
				this.toolTipAppData = toolTipAppData;
				this.roundedRectGP = roundedRectGP;
			}
		}

		#region Constructor
		// Balloon tool tips need to be positioned before they are created since their shape is formed from those
		// coordinates.  To that end, this is a separate object that can be constructed for measuring
		// (as opposed to using properties from the ToolTip itself)
		//
		internal ToolTipMetrics( ToolTip toolTip )
		{
			this.toolTip = toolTip;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the rectangle within which tooltip text is draw, relative to the origin of the balloon size.
		/// </summary>
		public Rectangle ContentRect
		{
			get
			{
				// Origin is the top-left of the tip window, not the screen.
				Rectangle rect = new Rectangle(Point.Empty, this.BalloonSize);

				// For bottom-oriented balloons (balloons that point to a target above the balloon), the content is not 
				// within its typical tooltip space, but shifted down below the callout.
				//
				if (this.toolTip.IsBalloon && this.CalloutVAlignment == CalloutVAlign.Top)
					rect.Offset(0, this.CalloutSize.Height);

				// Use the -1 offset, because this is a margin, not padding
				//
				this.toolTip.InflateForBorderAndMargin(ref rect, -1);

				return rect;
			}
		}

		/// <summary>
		/// Gets/sets the size of the balloon appearance, not including the estimated length of the callout.
		/// </summary>
		public Size BalloonSize
		{
			get { return this.balloonSize; }
			set 
			{
				// For balloons the height limit leaves room for the largest callout (22), so body
				// plus callout never exceeds Int16.MaxValue; for example a requested height of
				// 40000 becomes 32745.
				int maxHeightForCallout = this.toolTip.IsBalloon ? maxCalloutSize : 0;
				this.balloonSize = new Size( Math.Min(value.Width, Int16.MaxValue), Math.Min(value.Height, Int16.MaxValue - maxHeightForCallout));
			}
		}

		/// <summary>
		/// Gets the size of the callout.
		/// </summary>
		public Size CalloutSize
		{
			get
			{
				if (!this.toolTip.IsBalloon)
					return Size.Empty;

				// Scales with the balloon height; see GetCalloutSize for the clamping.
				return GetCalloutSize(this.BalloonSize);
			}
		}

		/// <summary>
		/// Gets the minimum distance from the edge of the balloon to the horizontal position of the callout.
		/// </summary>
		public int MinimumCalloutDistanceFromEdge
		{
			get
			{
				if (!this.toolTip.IsBalloon)
					return 0;
				// Result lies between 8 and 12; a 22 pixel callout gives min(22/3, 15) = 7, raised
				// to 11, minus 3 = 8.
				return GetMinimumCalloutOffDistanceFromEdge(this.CalloutSize) - 3;
			}
		}

		/// <summary>
		/// Gets/sets whether and where the balloon points to a target vertically
		/// </summary>
		public CalloutVAlign CalloutVAlignment
		{
			get { return this.calloutVAlignment; }
			set { this.calloutVAlignment = value; }
		}

		/// <summary>
		/// Gets/sets the location of the tool tip.
		/// </summary>
		public Point Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		/// <summary>
		/// Gets/sets the point to which the balloon is pointing.
		/// </summary>
		public Point TargetPoint
		{
			get { return this.targetPoint; }
			set { this.targetPoint = value; }
		}

		/// <summary>
		/// Gets the rectangle to display the tool tip within.
		/// </summary>
		public Rectangle FinalRect
		{
			// Location plus total size, so the callout is included for balloons.
			get { return new Rectangle(this.location, this.TotalSize); }
		}

		/// <summary>
		/// Gets the size of the total tip window, including border and callout.
		/// </summary>
		public Size TotalSize
		{
			get 
			{ 
				Size size = this.balloonSize;
				if (this.toolTip.IsBalloon) 
					size.Height += this.CalloutSize.Height;

				return size;
			}
		} 

		#endregion //Properties

		#region Methods

		#region DrawToolTip

		internal void DrawToolTip(Graphics graphics, ToolTipMetrics.DrawToolTipInfo drawTooTipInfo)
		{
			// Unpacks the precomputed info; the appearance is passed by ref from the local copy,
			// so the caller's struct is not modified.
			this.DrawToolTip(graphics,
				drawTooTipInfo.isRegionShapeImage,
				drawTooTipInfo.toolTipDisplayStyle,
				drawTooTipInfo.size,
				ref drawTooTipInfo.toolTipAppData,
				drawTooTipInfo.roundedRectGP);
		}

		public void DrawToolTip(Graphics graphics, bool isRegionShapeImage, ToolTipDisplayStyle toolTipDisplayStyle, Size size, ref AppearanceData toolTipAppData, GraphicsPath roundedRectGP)
		{
			// Draw the shape only, used to build the window region
			if (isRegionShapeImage )
			{
				graphics.Clear(Color.Magenta);
				Color color = Color.Black;

				using (SolidBrush brush = new SolidBrush(color))
				{
					graphics.FillPath(brush, roundedRectGP);
				}

				graphics.DrawPath(Pens.Black, roundedRectGP);
				return;
			}

			Rectangle balloonRect = new Rectangle(Point.Empty, size);

			// Info colour is the base fill in case the resolved appearance draws no opaque back
			// colour.
			graphics.Clear(SystemColors.Info);

			DrawUtility.DrawBackColor(this.toolTip.Control, graphics, ref toolTipAppData, balloonRect, balloonRect, true);

			UIElement syncElement = this.toolTip.SynchronizationElement;
			AnimatedImageManager.AnimateImageBackground(toolTipAppData.ImageBackground, syncElement);

			DrawUtility.DrawImageBackground(graphics, ref toolTipAppData, AlphaBlendMode.Optimized,
				balloonRect, this.toolTip.Control, balloonRect, null, true);

			UIElementBorderStyle borderStyle = GetResolvedBorderStyle();
			bool isBalloon = toolTipDisplayStyle == ToolTipDisplayStyle.BalloonTip;
			bool isOffice2007 = toolTipDisplayStyle == ToolTipDisplayStyle.Office2007;
			bool isWindowsVista = toolTipDisplayStyle == ToolTipDisplayStyle.WindowsVista;
			bool isWindowsVistaOrOffice2007 = isWindowsVista || isOffice2007;

			// A None border style skips both the rounded and the rectangular border.
			if (borderStyle != UIElementBorderStyle.None)
			{
				// Draw a balloon border
				if (isBalloon || isWindowsVistaOrOffice2007)
				{
					using (Pen pen = new Pen(toolTipAppData.BorderColor))
					{
						graphics.DrawPath(pen, roundedRectGP);
					}
				}
				// Draw standard borders
				else
				{
					// RaisedSoft uses the custom raised border only while no 3D base colour has
					// been set; once one is set the standard 3D borders apply.
					if (borderStyle == UIElementBorderStyle.RaisedSoft &&
						false == toolTipAppData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
					{
						// RaisedSoft 3D borders are not very obvious over the tooltip yellow color, so we draw specific tooltip raised borders
						DrawRaisedBorders(graphics, balloonRect);
					}
					else
					{
						DrawUtility.DrawBorders(graphics, borderStyle, System.Windows.Forms.Border3DSide.All,
							ref toolTipAppData, AlphaBlendMode.Optimized, balloonRect, balloonRect, ColorRenderMode.Color);
					}
				}
			}

			Rectangle textRect = this.ContentRect;

			Size titleSize = this.toolTip.CalcTitleSize(graphics, this.toolTip.adjustInfo);
			// The title size is measured with border and margins included; they are taken off here
			// because textRect already excludes them.
			titleSize.Width -= (this.toolTip.TotalBorderWidth + this.toolTip.LeftMarginResolved + this.toolTip.RightMarginResolved);

			int indentForTextAppearanceLocatedNextToTitle = 0;

			// Display title
			//
			if (!titleSize.IsEmpty)
			{
				// Set-up the title appearance
				//
				AppearanceData toolTipTitleAppData = new AppearanceData();

				this.toolTip.GetResolvedToolTipTitleAppearance(ref toolTipTitleAppData);

				Rectangle titleArea = new Rectangle(textRect.Location.X, textRect.Location.Y, textRect.Width, titleSize.Height);

				Rectangle imageRect = Rectangle.Empty;
				Rectangle centeringRect = Rectangle.Empty;
				int indent = 0;
				Image image = toolTipTitleAppData.GetImage(null);

				// An image from the title appearance takes precedence over the custom tooltip
				// image.
				if (image == null)
					image = this.toolTip.CustomToolTipImage;
				
				if (image != null)
				{
					AnimatedImageManager.AnimateImage(image, syncElement);

					imageRect = new Rectangle(textRect.Location, image.Size);
					DrawUtility.AdjustVAlign(toolTipTitleAppData.ImageVAlign, ref imageRect, titleArea);
					DrawUtility.AdjustHAlign(toolTipTitleAppData.ImageHAlign, ref imageRect, titleArea);

					graphics.DrawImage(image, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel);

					// The 2 pixel gap keeps the title text from touching the image.
					indent = imageRect.Width + 2;
				}

				// draw tooltip title
				//
				if (this.toolTip.ToolTipTitle != null && this.toolTip.ToolTipTitle.Length > 0)
				{
					centeringRect = titleArea;

					if (!titleArea.IsEmpty)
					{
						// Left or default aligned images push the title right; a right aligned
						// image only narrows it; a centred image leaves the title area unchanged.
						switch (toolTipTitleAppData.ImageHAlign)
						{
							case HAlign.Center:
								break;
							case HAlign.Right:
								centeringRect.Width -= indent;
								break;
							case HAlign.Default:
							case HAlign.Left:
							default:
								// Keep the title to the right of the image.
								centeringRect.X += indent;
								centeringRect.Width -= indent;
								break;
						}
					}

					bool fontDisposable = false;
					Font titleFont = null;

					try
					{
						titleFont = this.toolTip.GetToolTipFont( true, ref toolTipTitleAppData, out fontDisposable );

						using (SolidBrush foreColorBrush = new SolidBrush(DrawCache.GetNearestColor(graphics, Utilities.GetNonSystemColor(toolTipTitleAppData.ForeColor))))
						{
							StringFormat titleStringFormat = this.toolTip.TitleStringFormat;
							SetStringFormat(titleStringFormat, toolTipTitleAppData.TextHAlign);
							SetStringFormat(titleStringFormat, toolTipTitleAppData.TextVAlign);

							// We have to set the tab settings before drawing the title text - normally this only matters for the
							// default text since this is what the tooltip resizes itself to fit.  But some apps don't care, and
							// users def. should not be incapable of giving us tooltips with tabs.
							SetStringFormatTabStops(titleStringFormat, graphics, titleFont, this.toolTip.ToolTipTitle);

							DrawUtility.DrawString(graphics, this.toolTip.ToolTipTitle, titleFont, foreColorBrush, centeringRect, titleStringFormat, DrawUtility.GetGdiDrawStringFlags(this.toolTip.OwningControl));
						}
					}
					finally
					{
						// Only fonts created for this call are disposed; shared fonts are reported
						// as not disposable and left alone.
						if (fontDisposable)
							titleFont.Dispose();
					}
				}

				// The body text starts below the title plus a 2 pixel gap, even when only the
				// image was shown.
				indentForTextAppearanceLocatedNextToTitle = titleArea.Height + 2;	//git rid of title area...
			}

			// Display main tooltip text
			//
			if (this.toolTip.ToolTipText != null && this.toolTip.ToolTipText.Length > 0 &&
				this.toolTip.ToolTipTextStyle != ToolTipTextStyle.Formatted )
			{
				Rectangle toolTipTextRect = textRect;  // Take resolved margins and border into account
				toolTipTextRect.Y += indentForTextAppearanceLocatedNextToTitle;
				toolTipTextRect.Height -= indentForTextAppearanceLocatedNextToTitle;
		
				bool fontDisposable = false;
				Font textFont = null;

				try
				{
					// We can't use indentForTextAppearanceLocatedNextToTitle here since if there is 
					// no image, there is no value... Also TextVAlign == Top should cancel any other
					// consideration.
					//
					textFont = this.toolTip.GetToolTipFont( false, ref toolTipAppData, out fontDisposable );

					using (SolidBrush foreColorBrush = new SolidBrush(DrawCache.GetNearestColor(graphics, Utilities.GetNonSystemColor(toolTipAppData.ForeColor))))
					{
						StringFormat textStringFormat = this.toolTip.StringFormat;
						SetStringFormat(textStringFormat, toolTipAppData.TextHAlign);
						// A default vertical alignment goes to the top only for non-balloon tips
						// without a title; otherwise it centres.
						SetStringFormat(textStringFormat, toolTipAppData.TextVAlign, !isBalloon && indentForTextAppearanceLocatedNextToTitle <= 0);
						SetStringFormatTabStops(textStringFormat, graphics, textFont, this.toolTip.ToolTipText);

						DrawUtility.DrawString(graphics, this.toolTip.ToolTipText, textFont, foreColorBrush, toolTipTextRect, textStringFormat, DrawUtility.GetGdiDrawStringFlags(this.toolTip.OwningControl));
					}
				}
				finally
				{
					if (fontDisposable)
						textFont.Dispose();
				}
			}
		}
		#endregion //DrawToolTip

		#region GetDrawToolTipInfo
		/// <summary>
		/// Builds the outline path and appearance for either the region mask or the visible image.
		/// </summary>
		internal ToolTipMetrics.DrawToolTipInfo GetDrawToolTipInfo(bool isRegionShapeImage)
		{
			bool isBalloon = this.toolTip.IsBalloon;
			bool isOffice2007 = this.toolTip.IsOffice2007;
			bool isWindowsVista = this.toolTip.IsWindowsVista;
			bool isWindowsVistaOrOffice2007 = isWindowsVista || isOffice2007;

			// Balloon size includes the callout; other styles use the body size alone.
			Size rawSize = isBalloon 
				? new Size(this.balloonSize.Width, this.balloonSize.Height + this.CalloutSize.Height) 
				: this.balloonSize;

			Rectangle balloonRect = Rectangle.Empty;
			GraphicsPath roundedRectGP = null;

			if (isBalloon)
			{
				// A top callout pushes the body down by the callout height, leaving room for the
				// triangle above it.
				int indent = this.CalloutVAlignment == CalloutVAlign.Top	? this.CalloutSize.Height
																			: 0;

				balloonRect = new Rectangle(0, indent, this.balloonSize.Width, this.balloonSize.Height);

				// Enable rounded corners on border
				float roundFactor = 0.4f * roundedCornerRadiusForBalloon;
				// Right and bottom are inclusive pixel coordinates, so the outline stays inside
				// the bitmap.
				int right = balloonRect.Right - 1;
				int bottom = balloonRect.Bottom - 1;

				// Compute points for the funky balloon shape, cycling around the border starting just to the right of the
				// top left corner.
				PointF[] points = new PointF[] {	
					new PointF(balloonRect.Left + roundedCornerRadiusForBalloon, balloonRect.Top),
					new PointF(right - roundedCornerRadiusForBalloon, balloonRect.Top),
					new PointF(right - roundFactor, balloonRect.Top),
					new PointF(right, balloonRect.Top + roundFactor),
					new PointF(right, balloonRect.Top + roundedCornerRadiusForBalloon),
					new PointF(right, bottom - roundedCornerRadiusForBalloon),
					new PointF(right, bottom - roundFactor),
					new PointF(right - roundFactor, bottom),
					new PointF(right - roundedCornerRadiusForBalloon, bottom),
					new PointF(balloonRect.Left + roundedCornerRadiusForBalloon, bottom),
					new PointF(balloonRect.Left + roundFactor, bottom),
					new PointF(balloonRect.Left, bottom - roundFactor),
					new PointF(balloonRect.Left, bottom - roundedCornerRadiusForBalloon),
					new PointF(balloonRect.Left, balloonRect.Top + roundedCornerRadiusForBalloon),
					new PointF(balloonRect.Left, balloonRect.Top + roundFactor),				
					new PointF(balloonRect.Left + roundFactor, balloonRect.Top),	
					new PointF( balloonRect.Left + roundedCornerRadiusForBalloon, balloonRect.Top),  // close the figure
				};

				
				// Byte array for describing the types of points, coorelated in index to the PointF array
				byte[] pointTypes = new byte[] {	(byte)PathPointType.Start,
													(byte)PathPointType.Line,
													(byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3,
													(byte)PathPointType.Line,
													(byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3,
													(byte)PathPointType.Line,
													(byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3,
													(byte)PathPointType.Line,
													(byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3, (byte)PathPointType.Bezier3,
				};

				List<PointF> pointsList = new List<PointF>(points);
				List<byte> pointTypesList = new List<byte>(pointTypes);

				// Turns the screen target into coordinates relative to the tip's top-left corner.
				Point targetPointInBaseCoordinates = new Point(this.TargetPoint.X - this.Location.X, this.TargetPoint.Y - this.Location.Y);

				int calloutBase = -1;
				int calloutFrom = -1;
				int calloutTo = -1;
				int calloutLeftLimit = -1;
				int calloutRightLimit = -1;

				// Calculate the X Coordinates for the three points of the callout triangle
				int distanceFromEdge = this.MinimumCalloutDistanceFromEdge;

				// The top callout runs left to right along the top edge; the bottom callout runs
				// right to left because the outline travels the bottom edge in that direction.
				if (this.CalloutVAlignment == CalloutVAlign.Top)
				{
					calloutBase = balloonRect.Top;
					calloutFrom = targetPointInBaseCoordinates.X;
					calloutLeftLimit = distanceFromEdge;
					// For example width 200, edge distance 8 and callout 22 give limits 8 and 170;
					// a target at x 5 yields from 8 and to 30.
					calloutRightLimit = balloonRect.Width - (distanceFromEdge + this.CalloutSize.Width);

					// Calculate the point left of the tip of the triangle
					if (calloutFrom < calloutLeftLimit)
						calloutFrom = calloutLeftLimit;
					else if (calloutFrom > calloutRightLimit)
						calloutFrom = calloutRightLimit;

					// Calculate the right point
					calloutTo = calloutFrom + this.CalloutSize.Width;
					// If the balloon is too narrow for the clamped callout, the base spans the
					// whole width between the edge margins.
					if (calloutTo > balloonRect.Width - distanceFromEdge)
					{
						calloutFrom = distanceFromEdge;
						calloutTo = balloonRect.Width - distanceFromEdge;
					}

				}
				else
				{
					// Calculate the three points, which are
					// BottomRight, Tip, and BottomLeft
					//
					calloutBase = balloonRect.Bottom - 1;
					calloutFrom = targetPointInBaseCoordinates.X;
					// For example width 200, edge distance 8 and callout 22 give limits 30 and
					// 192; a target at x 20 becomes 30 + 12 = 42, and calloutTo is 20.
					calloutLeftLimit = distanceFromEdge + this.CalloutSize.Width;
					calloutRightLimit = balloonRect.Width - distanceFromEdge;

					// Calculate the point right of the tip of the triangle
					if (calloutFrom < calloutLeftLimit)
					{
						if (calloutFrom > distanceFromEdge)
							calloutFrom = calloutLeftLimit + (calloutFrom - distanceFromEdge);
						else
							calloutFrom = calloutLeftLimit;
					}
					else if (calloutFrom > calloutRightLimit)
						calloutFrom = calloutRightLimit;

					calloutTo = calloutFrom - this.CalloutSize.Width;

					// Check distance from edge
					if (calloutTo < distanceFromEdge)
					{
						calloutFrom = calloutRightLimit;
						calloutTo = distanceFromEdge;

					}
				}

				// Make the callout
				//
				if (calloutLeftLimit < calloutRightLimit)
				{
					PointF[] calloutPoints = new PointF[3];
					calloutPoints[0] = new PointF(calloutFrom, calloutBase);
					// The tip goes to the actual target, which may lie outside the body; the
					// triangle base stays on the edge.
					calloutPoints[1] = new PointF(targetPointInBaseCoordinates.X, targetPointInBaseCoordinates.Y);
					calloutPoints[2] = new PointF(calloutTo, calloutBase);

					// Index 1 follows the start point on the top edge; index 9 follows the
					// bottom-right corner curve, before the line along the bottom edge.
					int calloutStart = this.CalloutVAlignment == CalloutVAlign.Top
						? 1
						: 9;
					int i = 0;

					for (; i < calloutPoints.Length; i++)
					{
						pointsList.Insert(calloutStart + i, calloutPoints[i]);
						// Each inserted point gets a Line type so the point and type arrays stay
						// the same length.
						pointTypesList.Insert(calloutStart + i, (byte)PathPointType.Line);
					}
				}

				points = pointsList.ToArray();
				pointTypes = pointTypesList.ToArray();

				roundedRectGP = new System.Drawing.Drawing2D.GraphicsPath(points, pointTypes);
			} 
			else
			{

				balloonRect = new Rectangle(0, 0, this.balloonSize.Width, this.balloonSize.Height);

				// Non-balloon styles use a rectangle with a 1 pixel corner radius and no callout.
				roundedRectGP = DrawUtility.GetRoundedRectPath(balloonRect,
					roundedCornerRadiusForOffice2007);
			}

			AppearanceData toolTipAppData = new AppearanceData();

			this.toolTip.GetResolvedToolTipAppearance(ref toolTipAppData);

			// The extra pixel keeps the inclusive bottom edge of the balloon path inside the
			// bitmap.
			Size size = !isBalloon ? new Size(rawSize.Width, rawSize.Height) : new Size(balloonRect.Width, balloonRect.Height + this.CalloutSize.Height + 1);

			return new ToolTipMetrics.DrawToolTipInfo(
				isRegionShapeImage,
				this.toolTip.DisplayStyleResolved,
				size,
				ref toolTipAppData, 
				roundedRectGP);
		}
		#endregion //GetDrawToolTipInfo

		#region GetToolTipImage

		public Bitmap GetToolTipImage(bool isRegionShapeImage)
		{
			ToolTipMetrics.DrawToolTipInfo drawTooTipInfo = this.GetDrawToolTipInfo( isRegionShapeImage);

			// Caller owns the returned bitmap and must dispose it.
			Bitmap image = new Bitmap(drawTooTipInfo.size.Width, drawTooTipInfo.size.Height);

			using (Graphics graphics = Graphics.FromImage(image))
			{
				this.DrawToolTip(graphics, drawTooTipInfo);
			}

			return image;
		}
		#endregion //GetToolTipImage	
	
		#region GetToolTipRegion
		public Region GetToolTipRegion()
		{
			Region region;

			using (Bitmap image = this.GetToolTipImage(true))
			{
				// Magenta pixels are excluded, so the region follows the black shape drawn in the
				// region pass.
				ImageRegion imageRegion = new ImageRegion(image, Color.Magenta);
				region = imageRegion.Region;
			}

			return region;
		}
		#endregion //GetToolTipRegion
	
		#region GetResolvedBorderStyle

		internal UIElementBorderStyle GetResolvedBorderStyle()
		{
			ToolTipBorderStyle toolTipBorderStyle = this.toolTip.BorderStyleUnresolved;

			switch (toolTipBorderStyle)
			{
				case ToolTipBorderStyle.None:
					return UIElementBorderStyle.None;
				case ToolTipBorderStyle.Default:
					// Default gives dashed borders for balloons and raised-soft borders otherwise;
					// any explicit style other than None becomes Solid.
					return this.toolTip.IsBalloon ? UIElementBorderStyle.Dashed : UIElementBorderStyle.RaisedSoft;
				default:
					return UIElementBorderStyle.Solid;
			}
		}

		#endregion //GetResolvedBorderStyle

		#region SetStringFormat Methods

		private static void SetStringFormat(StringFormat stringFormat, HAlign hAlign)
		{
			switch (hAlign)
			{
				case HAlign.Center:
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case HAlign.Right:
					stringFormat.Alignment = StringAlignment.Far;
					break;
				case HAlign.Default:
				case HAlign.Left:
				default:
					// Default and any unrecognised value fall back to near (left) alignment.
					stringFormat.Alignment = StringAlignment.Near;
					break;
			}
		}

		private static void SetStringFormat(StringFormat stringFormat, VAlign vAlign)
		{
			SetStringFormat(stringFormat, vAlign, false);
		}

		private static void SetStringFormat(StringFormat stringFormat, VAlign vAlign, bool defaultToTop)
		{
			switch (vAlign)
			{
				case VAlign.Default:
					if (defaultToTop)
					{
						stringFormat.LineAlignment = StringAlignment.Near;
						break;
					}
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case VAlign.Top:
					stringFormat.LineAlignment = StringAlignment.Near;
					break;
				case VAlign.Bottom:
					stringFormat.LineAlignment = StringAlignment.Far;
					break;
				case VAlign.Middle:
				default:
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
			}
		}

		#endregion //SetStringFormat Methods

		#region SetStringFormatTabStops

		internal static void SetStringFormatTabStops(StringFormat stringFormat, Graphics graphics, Font font, string text)
		{
			// Tab stops are only touched when the text contains a tab; otherwise the StringFormat
			// keeps its previous stops.
			if (text.Contains("\t"))
			{
				SizeF tabSize = graphics.MeasureString("\t", font);
				// A single stop the width of one measured tab repeats across the line.
				float[] tabs = new float[] { tabSize.Width };

				// Without these tabs, the string replace the tab characters with nothing, giving it no effect
				stringFormat.SetTabStops(0, tabs);
			}
		}

		#endregion //SetStringFormatTabStops

		#region DrawRaisedBorders

		private static void DrawRaisedBorders(Graphics g, Rectangle borderRect)
		{
			// Similar to regular 3d borders, but without the internal shadow.  These don't appear like "real" 3D borders 
			// since their colors are derived from related system pens instead of system colors.

			// Create a solid color back for the inner border
			//
			Pen solidColorPen = SystemPens.ControlLight;

			// Draw so that the border line is inside the border rect
			g.DrawLine(solidColorPen, new Point(borderRect.Left, borderRect.Bottom), new Point(borderRect.Left, borderRect.Top));
			// Light lines run along the left and top edges, on the rectangle's outer coordinates.
			g.DrawLine(solidColorPen, new Point(borderRect.Left, borderRect.Top), new Point(borderRect.Right, borderRect.Top));

			// The dark lines use Right - 1 and Bottom - 1 so they fall on the last pixel inside
			// the rectangle.
			g.DrawLine(Pens.Black, new Point(borderRect.Left, borderRect.Bottom - 1), new Point(borderRect.Right - 1, borderRect.Bottom - 1));
			g.DrawLine(Pens.Black, new Point(borderRect.Right - 1, borderRect.Bottom - 1), new Point(borderRect.Right - 1, borderRect.Top));
		}
		#endregion // DrawRaisedBorders

		#region Static GetCalloutSize
		internal static Size GetCalloutSize(Size toolTipSize)
		{
			// A third of the height, clamped to 11..22: height 45 gives 15, height 90 gives 22,
			// height 20 gives 11.
			int size = Math.Max(Math.Min(toolTipSize.Height / 3, maxCalloutSize), minCalloutSize);
			return new Size(size, size);
		} 
		#endregion //Static GetCalloutSize

		#region Static GetMinimumCalloutOffDistanceFromEdge
		internal static int GetMinimumCalloutOffDistanceFromEdge(Size toolTipSize)
		{
			// A third of the width, clamped to 11..15.
			return Math.Max(Math.Min(toolTipSize.Width / 3, 15), 11);
		}
		#endregion //Static GetMinimumCalloutOffDistanceFromEdge

		#endregion //Methods

		#region Member variables and Enums

		internal enum CalloutVAlign
		{
			None,
			Top,
			Bottom
		}

		private ToolTip toolTip;
		private Size balloonSize = Size.Empty;
		private Point location = Point.Empty;
		internal static Point nullTargetPoint = new Point(-1, -1);
		/// <summary>
		/// (-1, -1) is the default target until one is assigned.
		/// </summary>
		private Point targetPoint = nullTargetPoint;
		private CalloutVAlign calloutVAlignment = CalloutVAlign.None;

		internal static int roundedCornerRadiusForBalloon = 7;
		internal static int roundedCornerRadiusForOffice2007 = 1;


		internal static int maxCalloutSize = 22;
		internal static int minCalloutSize = 11;
		
		#endregion //Member variables and Enums
	}
}
