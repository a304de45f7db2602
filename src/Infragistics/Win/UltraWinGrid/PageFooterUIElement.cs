/*
 * Lays out and draws the page footer of a printed grid page, taking text, border style and
 * appearance from the grid's PrintManager for the logical page being printed.
 * PositionChildElements substitutes page numbers into the footer text and splits it on tabs into
 * left, center and right text children. DrawImage resolves the footer image and draws it through
 * PageHeaderUIElement.DrawImageHelper. DrawImageBackground places a background image against the
 * grid element's area for Form, Container and Client origins.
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
	/// An element that represents a page footer in the printed output.
	/// </summary>
	public class PageFooterUIElement : UIElement
	{
		#region PageFooterUIElement

		/// <summary>
		/// The three text children are created on first use and reused on every layout pass,
		/// because PositionChildElements clears ChildElements each time and re-adds only what the
		/// text needs.
		/// </summary>
		private TextUIElement		leftTextElement;
		private TextUIElement		rightTextElement;
		private TextUIElement		centerTextElement;

		/// <summary>
		/// Initializes a new instance of the PageFooterUIElement class
		/// </summary>
		/// <param name="parent">The parent element</param>
		public PageFooterUIElement( UIElement parent ) : base( parent ) 
		{
		}

		/// <summary>
		/// Returns BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get
			{
				// Control must be the UltraGrid being printed. The border comes from the layout
				// info of the logical page currently printing.
				return ((UltraGrid)this.Control).PrintManager.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo.PageFooterBorderStyle;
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

			// Without a grid or print manager, the appearance is left as it was passed in.
			if ( null != grid && null != grid.PrintManager )
				grid.PrintManager.InternalResolveFooterAppearance( ref appearance, ref requestedProps );
		}

		internal UltraGrid Grid
		{
			get
			{
				// Parent must be an UltraGridUIElement or the cast throws; the result is null when
				// that element's grid is not an UltraGrid.
				return ((UltraGridUIElement)this.Parent).Grid as UltraGrid;
			}
		}

		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt from nothing on every pass, so a footer with fewer tab parts
			// than before no longer shows the extra text elements.
			this.ChildElements.Clear();

			if ( null == this.Grid )
				return;

			PrintManager printManager			= this.Grid.PrintManager;		
			string pageFooter			= printManager.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo.PageFooter;

			int curPage = printManager.CurrentPrintingPageNumber;
			
			string curPageString = curPage.ToString();

			int totalPages = printManager.TotalNumberOfPages;
			string totalPagesString = totalPages.ToString();

			if ( null != pageFooter )
			{
				Rectangle rect = this.RectInsideBorders;

				// "<#>" becomes the current page number and "<##>" the total page count, so "Page
				// <#> of <##>" on page 3 of 10 reads "Page 3 of 10".
				pageFooter = pageFooter.Replace( "<#>", curPageString );
				pageFooter = pageFooter.Replace( "<##>", totalPagesString);

				// Tabs separate the zones: "A\tB" gives left A and centered B, "A\tB\tC" adds
				// right-aligned C, and any parts after the third are ignored.
				string[] strArray = pageFooter.Split(new char[]{'\t'});

				int cnt = strArray.Length;

				if ( null != strArray )
				{                 
					this.LeftTextElement.Text		= strArray[0];
					// All three text elements share the full inner rectangle; only their
					// horizontal alignment keeps the texts apart.
					this.LeftTextElement.Rect		= rect;
					
					// only one string, no tabs, so only add one text element
					if ( cnt != 1 )
					{
						// With two or more parts the left text is aligned left; with a single
						// part, its alignment is not set here.
						this.leftTextElement.TextHAlign = Infragistics.Win.HAlign.Left;

						this.CenterTextElement.Text		= strArray[1];
						this.CenterTextElement.Rect		= rect;
						this.centerTextElement.TextHAlign	= Infragistics.Win.HAlign.Center;

						// only two, add left, center only
						if ( cnt >= 3 )
						{
							this.RightTextElement.Text		= strArray[2];
							this.RightTextElement.Rect		= rect;
							this.rightTextElement.TextHAlign = Infragistics.Win.HAlign.Right;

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
                if (null == this.leftTextElement)
                {
                    this.leftTextElement = new TextUIElement(this, string.Empty);
                    // MultiLine is set so the footer text can span several lines.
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
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{									
			// Only the image properties are requested. The resolved values go to the helper shared
			// with the page header, which scales the image down to fit the footer.
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |  
				AppearancePropFlags.Image | AppearancePropFlags.ImageAlpha;
	
			AppearanceData appData = new AppearanceData();

			this.InitAppearance(ref appData, ref requestedProps);

			PageHeaderUIElement.DrawImageHelper( this, ref drawParams, ref appData, this.Grid );
		}

		/// <summary>
		/// Draws the background image
		/// </summary>
		/// <param name="drawParams">Draw params</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Other origins are drawn by the base class. For Form, Container and Client origins,
			// the image is laid out against the enclosing grid element's inner rectangle, or
			// against this element's own rectangle when no such ancestor exists. This places the
			// background relative to the grid rather than the footer.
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

			// The clip is narrowed to the footer so that a background sized to the grid paints
			// only inside it. The saved clip is put back and disposed at the end.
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

					// Tiles start at the grid area's top-left corner and step by the image size;
					// rows and columns that end before the footer are skipped, and the loops stop
					// once past it. With tiles 50 high, grid top 0 and a footer spanning 120 to
					// 160, rows at 0 and 50 are skipped, rows at 100 and 150 are drawn, and 200
					// ends the loop.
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

                // The footer role is looked up on the print layout.
                return StyleUtils.GetRole(grid.PrintLayout, StyleUtils.Role.PageFooter);
			}
		}
		#endregion // PageFooterUIElement
	}
}
