/*
 * Lays out and draws the page header of a printed grid page, taking text, border style and
 * appearance from the grid's PrintManager for the logical page being printed.
 * PositionChildElements fills in page numbers and splits the text on tabs into left, center and
 * right text children. DrawImage resolves the header image and draws it through DrawImageHelper,
 * which the page footer also calls. DrawImageBackground positions Form, Container and Client
 * origin backgrounds against the enclosing grid element.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Diagnostics;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An element that represents a page header in the printed output.
	/// </summary>
	public class PageHeaderUIElement : UIElement
	{
		#region PageHeaderUIElement

		/// <summary>
		/// These are created lazily by the matching properties and kept across layout passes; each
		/// pass re-adds only the ones the current text needs.
		/// </summary>
		private TextUIElement		leftTextElement;
		private TextUIElement		rightTextElement;
		private TextUIElement		centerTextElement;

		/// <summary>
		/// Initializes a new instance of the PageHeaderUIElement class
		/// </summary>
		/// <param name="parent">The parent element</param>
		public PageHeaderUIElement( UIElement parent ) : base( parent ) 
		{
		}

		/// <summary>
		/// Returns BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get
			{
				// The border style comes from the layout info of the logical page currently
				// printing.
				return this.Grid.PrintManager.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo.PageHeaderBorderStyle;
			}
		}

		internal UltraGrid Grid
		{
			get
			{
				// The parent must be an UltraGridUIElement, otherwise the cast throws; a grid of
				// another type yields null.
				return ((UltraGridUIElement)this.Parent).Grid as UltraGrid;
			}
		}

		/// <summary>
		/// Initializes the appearance structure
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">Requested Properties</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGrid grid = this.Grid;

			if ( null != grid && null != grid.PrintManager )
				grid.PrintManager.InternalResolveHeaderAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			
			if ( null == this.Grid )
				return;

			PrintManager printManager			= this.Grid.PrintManager;		
			string pageHeader			= printManager.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo.PageHeader;

			int curPage				= printManager.CurrentPrintingPageNumber;
		
			string					curPageString		= curPage.ToString();

			int totalPages			= printManager.TotalNumberOfPages;
			string					totalPagesString	= totalPages.ToString();

			if ( null != pageHeader )
			{
				Rectangle rect		= this.RectInsideBorders;
				// Page tokens: "<#>" is the current page and "<##>" the total, so "<#>/<##>" on
				// page 2 of 5 becomes "2/5".
				pageHeader			= pageHeader.Replace( "<#>", curPageString );
				pageHeader			= pageHeader.Replace( "<##>", totalPagesString );
				// Up to three tab-separated parts fill the left, center and right zones. For
				// example, "Report\t\t<#>" leaves the center empty and puts the page number on the
				// right; further parts are dropped.
				string[] strArray	= pageHeader.Split(new char[]{'\t'});
				int cnt				= strArray.Length;

				if ( null != strArray )
				{
					this.LeftTextElement.Text	= strArray[0];
					// Every text element covers the whole inner rectangle, and alignment alone
					// separates the texts.
					this.LeftTextElement.Rect	= rect;

					// only one string, no tabs, so only add one text element
					if ( cnt != 1 )
					{
						this.leftTextElement.TextHAlign = Infragistics.Win.HAlign.Left;

						this.CenterTextElement.Text		= strArray[1];
						this.CenterTextElement.Rect		= rect;
						this.centerTextElement.TextHAlign	= Infragistics.Win.HAlign.Center;

						// only two, add left, center only
						if ( cnt >= 3 )
						{
							this.RightTextElement.Text	= strArray[2];
							this.RightTextElement.Rect	= rect;

							this.rightTextElement.TextHAlign= Infragistics.Win.HAlign.Right;

							this.ChildElements.Add( this.rightTextElement );
						}

						this.ChildElements.Add( this.centerTextElement );
					}

					this.ChildElements.Add( this.leftTextElement );
				}
			}
		}

		private TextUIElement LeftTextElement
		{
			get
			{
				if ( null == this.leftTextElement )
				{
					this.leftTextElement = new TextUIElement( this, string.Empty );
					this.leftTextElement.MultiLine = true;
				}

				return this.leftTextElement;
			}
		}

        private TextUIElement RightTextElement
        {
            get
            {
                if (null == this.rightTextElement)
                {
                    this.rightTextElement = new TextUIElement(this, string.Empty);
                    this.rightTextElement.MultiLine = true;
                }

                return this.rightTextElement;
            }
        }

        private TextUIElement CenterTextElement
        {
            get
            {
                if (null == this.centerTextElement)
                {
                    this.centerTextElement = new TextUIElement(this, string.Empty);
                    this.centerTextElement.MultiLine = true;
                }

                return this.centerTextElement;
            }
        }

		/// <summary>
		/// Draws the image
		/// </summary>
		/// <param name="drawParams">Draw params</param>
		internal static void DrawImageHelper( UIElement elem, ref UIElementDrawParams drawParams, 
			ref AppearanceData appData, UltraGrid grid)
		{			
			// Used by both the header and the footer. The image is looked up through the grid's
			// ImageList when the grid has one; otherwise appData.Image is used only when it is
			// itself an Image. With no image, or a zero-sized one, nothing is drawn.
			Image image = null;										 
   
			if ( appData.Image != null )
			{							
				if ( grid != null && grid.ImageList != null )
					image = appData.GetImage( grid.ImageList );
				else if ( appData.Image is Image )
					image = (Image)appData.Image;
			}

			if ( image == null )
				return;                
			
			Size masterSize = image.Size;						  
		   
			if ( masterSize.Width <= 0 || masterSize.Height <= 0 )
				return;

			Size sz = image.Size;       
        
			Rectangle r = elem.RectInsideBorders;			
        
			// Scales down to fit while keeping the aspect ratio, but never scales up. A 200 by 100
			// image in a 100 by 100 area gets ratio 0.5 and is drawn 100 by 50. A 40 by 20 image
			// in the same area gets ratio 2.5 and stays 40 by 20.
			float ratio = Math.Min(r.Width / (float)sz.Width, r.Height / (float)sz.Height);

			r.Width = Math.Min(sz.Width, (int)(sz.Width * ratio));
			r.Height = Math.Min(sz.Height, (int)(sz.Height * ratio));

			// The scaled rectangle is then moved within the inner area according to the
			// appearance's horizontal and vertical image alignment.
			DrawUtility.AdjustHAlign( appData.ImageHAlign, ref r, elem.RectInsideBorders );  
			DrawUtility.AdjustVAlign(appData.ImageVAlign, ref r, elem.RectInsideBorders);

			drawParams.DrawImage( image, r, true, null );
		}

		/// <summary>
		/// Draws the image
		/// </summary>
		/// <param name="drawParams">Draw params</param>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{									
			// Only the image-related properties are resolved into a fresh AppearanceData before
			// the shared helper draws it.
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |  
				AppearancePropFlags.Image | AppearancePropFlags.ImageAlpha;
	
			AppearanceData appData = new AppearanceData();

			this.InitAppearance(ref appData, ref requestedProps);

			DrawImageHelper( this, ref drawParams, ref appData, this.Grid );
		}

		/// <summary>
		/// Draws the background image
		/// </summary>
		/// <param name="drawParams">Draw params</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// For Form, Container and Client origins, the background is laid out against the grid
			// element's inner rectangle when that ancestor exists, otherwise against this
			// element's own area. Every other origin goes to the base class.
			if ( ImageBackgroundOrigin.Form != drawParams.AppearanceData.ImageBackgroundOrigin &&
				ImageBackgroundOrigin.Container != drawParams.AppearanceData.ImageBackgroundOrigin && 
				ImageBackgroundOrigin.Client != drawParams.AppearanceData.ImageBackgroundOrigin )
			{
				base.DrawImageBackground (ref drawParams);
				return;
			}

			if ( null == drawParams.AppearanceData.ImageBackground )
				return;

			Rectangle rect = drawParams.ElementDrawingRectInsideBorders;

			// Nothing is drawn when the header lies outside the area being repainted.
			if ( !rect.IntersectsWith( drawParams.InvalidRect ) )
				return;

			Rectangle intersectRect = rect;
			Rectangle parentRect = Rectangle.Empty;

			switch ( drawParams.AppearanceData.ImageBackgroundOrigin ) 
			{
				case ImageBackgroundOrigin.Client:
				case ImageBackgroundOrigin.Container:
				case ImageBackgroundOrigin.Form:
					
					parentRect = rect;
				   
					UIElement elem = this.GetAncestor( typeof( Infragistics.Win.UltraWinGrid.UltraGridUIElement ) );

					if ( null != elem )
						parentRect = elem.RectInsideBorders;
					
					break;
				default:
					Debug.Assert( false, "Invalid ImageBackgroundOrigin enum" );
					break;
			}

			// The clip is intersected with the header area so a background sized to the grid
			// paints only inside the header. The temporary region is disposed once merged into the
			// clip, and the saved clip is restored and disposed at the end.
			Region saveClip = drawParams.Graphics.Clip;

			Region ri = new Region( intersectRect );
			drawParams.Graphics.IntersectClip( ri );
			ri.Dispose();

			switch ( drawParams.AppearanceData.ImageBackgroundStyle ) 
			{
				case ImageBackgroundStyle.Centered:
				{
					Rectangle centeredRect = 
						new Rectangle(0, 0,
						drawParams.AppearanceData.ImageBackground.Width,                            
						drawParams.AppearanceData.ImageBackground.Height);

					// Centered draws the image at its natural size in the middle of the grid area,
					// while Stretched and the default case scale it to that whole area.
					DrawUtility.AdjustHAlign( HAlign.Center, ref centeredRect, parentRect );  
					DrawUtility.AdjustVAlign( VAlign.Middle, ref centeredRect, parentRect );  

					if ( centeredRect.IntersectsWith( drawParams.InvalidRect ) )
						drawParams.Graphics.DrawImage( drawParams.AppearanceData.ImageBackground, centeredRect );
					else
					{
						// we don't draw the image if nothing will be visible
						// in the control because in earlier not scrolling
						// version of our grid it was too slow (when for example
						// multi band). With the newer optimized rowlayout code this
						// is not required anymore, but there is no need to have
						// 4-8 pixels being drawn when there is nothing visible.
						// We don't have to worry about the performance diff
						// if nothing visibile anymore at least...
					}

					break;
				}
				
				case ImageBackgroundStyle.Stretched:
				{
					drawParams.Graphics.DrawImage( drawParams.AppearanceData.ImageBackground, parentRect);
					break;
				}

				case ImageBackgroundStyle.Tiled:
				{
					Rectangle masterRect = 
						new Rectangle(0, 0,
						drawParams.AppearanceData.ImageBackground.Width,                            
						drawParams.AppearanceData.ImageBackground.Height);

					// Tiling starts at the grid area's top-left corner, so tile edges fall at the
					// same places as they would across the grid area. A row or column is skipped
					// only when its tile ends before the header starts, and the loop breaks once a
					// tile starts past the header's far edge.
					for( int y = parentRect.Top; y < parentRect.Bottom; y = y + masterRect.Height )
					{
						if ( y > intersectRect.Bottom )
							break;

						if ( ( y + masterRect.Height ) < intersectRect.Top )
							continue;

						for( int x = parentRect.Left; x < parentRect.Right; x = x + masterRect.Width )
						{
							if ( x > intersectRect.Right )
								break;

							if ( ( x + masterRect.Width ) < intersectRect.Left )
								continue;

							drawParams.Graphics.DrawImage( 
								drawParams.AppearanceData.ImageBackground, 
								x, y, masterRect.Width, masterRect.Height);
						}       
					}
					break;
				}

				default:
				{
					Debug.Assert( false, 
						"Invalid ImageBackgroundStyle encountered in PageHeaderUIElement.DrawImageBackground" );
					drawParams.Graphics.DrawImage( drawParams.AppearanceData.ImageBackground, parentRect);
					break;
				}
			}

			if ( null != saveClip )
			{
				drawParams.Graphics.Clip = saveClip;
				saveClip.Dispose();
			}
		}

		/// <summary>
		/// Returns the associated UI role for the element or null.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraGrid grid = this.Grid;
				if ( null == grid || null == grid.PrintLayout )
					return null;

                // The header role is resolved from the print layout.
                return StyleUtils.GetRole(grid.PrintLayout, StyleUtils.Role.PageHeader);
			}
		}

		#endregion // PageHeaderUIElement
	}
}
