using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.Printing;

namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridUIElement Class

	/// <summary>
	/// The UIElement for the background of the control. This is the main UIElement of the control.
	/// </summary>
	public class UltraGridUIElement : ControlUIElementBase
	{
		private CaptionAreaUIElement			captionArea = null;
		private DataAreaUIElement				dataArea = null;
		private AddNewBoxUIElement				addNewBoxArea = null;
		private GroupByBoxUIElement				groupByBoxArea = null;
		private PageFooterUIElement				pageFooterArea = null;
		private PageHeaderUIElement				pageHeaderArea = null;
		private DesignerPromptAreaUIElement		designerPromptAreaElement = null;
		private UltraGridLayout					layout;
        internal bool                           inVerifyChildElements = false;

        // Instantiated and cached when the message has to be displayed instead of
        // the grid's data area.
        // 
        private EmptyMessageUIElement emptyMessageElement = null;

		internal UltraGridUIElement( UltraGridBase grid, UltraGridLayout layout, bool hookEvents )
			: base( grid.ControlForGridDisplay, grid, hookEvents )
		{
			this.layout = layout;

            this.PrimaryContext = layout;
		}

        internal DataAreaUIElement DataAreaElement
        {
            get { return this.dataArea; }
        }

        /// <summary>
        /// The associated layout object.
        /// </summary>
        public UltraGridLayout Layout
        {
            get { return this.layout; }
        }

		/// <summary>
		/// Overridden. Specifies if the control is being printed.
		/// </summary>
		public override bool IsPrint
		{
			get 
			{ 
				return this.Layout.IsPrintLayout; 
			}
		}

		/// <summary>
		/// Overridden. Specifies the color mode to be used while rendering print.
		/// </summary>
		public override ColorRenderMode PrintColorMode
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				UltraGrid grid = this.Grid as UltraGrid;
				return null != layout && layout.IsPrintLayout 
					&& null != grid && grid.IsPrinting && null != grid.PrintManager 
					&& grid.PrintManager.PrintDocument is UltraGridPrintDocument
					? ((Printing.UltraPrintDocument)grid.PrintManager.PrintDocument).PrintColorStyle
					: ColorRenderMode.Color;
			}
		}

		/// <summary>
		/// Initializes the appearance for the UIElement.
		/// </summary>
		/// <param name="appearance">Appearance object to initialize</param>
		/// <param name="requestedProps">Flags specifying which properties to initialize</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridLayout layout = this.Layout;
			layout.ResolveLayoutAppearance( ref appearance, ref requestedProps, true );
			base.InitAppearance( ref appearance, ref requestedProps );
        }

		/// <summary>
		/// Returns the BorderStyle for the grid layout.
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get
			{
				return this.Layout.BorderStyleResolved; 
			}
		}	

		/// <summary>
		/// Returns the sides to draw the Border3D on.
		/// </summary>
		public override Border3DSide BorderSides 
		{
			get
			{
				return Border3DSide.All; 
			}
		}	

		internal void InternalInitializeRect( bool verify )
		{
			if ( null != this.Grid && null != this.Grid.ControlForGridDisplay )
			{
				System.Drawing.Rectangle newRect = new System.Drawing.Rectangle( new System.Drawing.Point( 0, 0 ), 
					this.Grid.ControlForGridDisplay.Size );

				// Setting Rect through this element and then verifying makes nested elements
				// resize now. Assigning base.Rect only stores the bounds and leaves child layout
				// for later.
				if ( verify )
				{
					this.Rect = newRect;
					
					//force a verification to be sure any nested elements are also adjusted
					this.VerifyChildElements( false );
				}
				else
					base.Rect = newRect;
			}
		}

        /// <summary>
        /// Overridden. Called to verify the child elements of an element.
        /// </summary>
        protected override void VerifyChildElements( ControlUIElementBase controlElement, bool recursive )
        {
            // The previous flag is saved and restored rather than reset to false, so a nested
            // verification does not clear the flag while an outer one is still running.
            bool oldVal_inVerifyChildElements = this.inVerifyChildElements;

            try
            {
                this.inVerifyChildElements = true;

                base.VerifyChildElements(controlElement, recursive);
            }
            finally
            {
                this.inVerifyChildElements = oldVal_inVerifyChildElements;
            }
        }

		/// <summary>
		/// Overridden. Called to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt on every positioning pass. Cached elements are reused unless
			// they have been disposed, and only the ones that apply to this pass are added back.
			this.ChildElements.Clear();

			if (dataArea == null || dataArea.Disposed )
				dataArea = new DataAreaUIElement(this, this.layout );

			Rectangle rect5 = this.RectInsideBorders;

			UltraGrid grid = this.Grid as UltraGrid;

			Rectangle emptyMessageRect = Rectangle.Empty;
			bool displayEmptyMessage = ShouldDisplayEmptyMessage( grid );

			if ( this.Layout.IsPrintLayout )
			{
				// The print layout path assumes a print manager and a current page. On this path a
				// null grid is not checked before use.
				LogicalPageInfo pageInfo = grid.PrintManager.GetLogicalPageInfo( grid.PrintManager.CurrentPrintingPage.y );

				Rectangle tmpPageFooterRect = rect5;
				Rectangle tmpPageHeaderRect = rect5;
				if ( null != pageInfo )
				{
					tmpPageFooterRect.Height = pageInfo.LogicalPageLayoutInfo.PageFooterHeight;
					tmpPageHeaderRect.Height = pageInfo.LogicalPageLayoutInfo.PageHeaderHeight;

					// Add the border widths as well.
					//
					tmpPageHeaderRect.Height += 2 * grid.PrintLayout.GetBorderThickness( pageInfo.LogicalPageLayoutInfo.PageHeaderBorderStyle );
					tmpPageFooterRect.Height += 2 * grid.PrintLayout.GetBorderThickness( pageInfo.LogicalPageLayoutInfo.PageFooterBorderStyle );
				}
				else
				{
					// With no page info there is no configured header or footer height, but border
					// space is still reserved because headers and footers can come from the print
					// manager and an event error message may need room.
					tmpPageFooterRect.Height = 0;
					tmpPageHeaderRect.Height = 0;

					// maintain the area for the header and the footer
					// because headers and footers could be defined on
					// print manager level. Also there will will be
					// an error message while raising an event so we 
					// need space for that as well
					//						
					tmpPageHeaderRect.Height += 2 * grid.PrintLayout.GetBorderThickness( BorderStyle );
					tmpPageFooterRect.Height += 2 * grid.PrintLayout.GetBorderThickness( BorderStyle );
				}

				// Adjust the rect5.Height to account for UnusedDataHeight
				if (null != pageInfo)
				{
					// Keeps the page body clear of the slack the print engine reports for this
					// logical page, so the footer placed below lands directly under the rows that
					// actually print rather than at the bottom of the full sheet.
					rect5.Height -= pageInfo.UnusedDataHeight;
				}
				
				// If tmpPageFooterRect.Height is -1,
				// then change it to 0.
				if ( tmpPageFooterRect.Height == -1 )
					tmpPageFooterRect.Height = 0;

				// If tmpPageHeaderRect.Height is -1,
				// then change it to 0.
				if ( tmpPageHeaderRect.Height == -1 )
					tmpPageHeaderRect.Height = 0;

				if ( tmpPageHeaderRect.Height > 0 )
				{
					if ( null == this.pageHeaderArea || this.pageHeaderArea.Disposed )
						this.pageHeaderArea = new PageHeaderUIElement( this );

					// The body shrinks by the header height and then moves down by the same
					// amount, so its bottom edge stays put while the header takes the top band.
					rect5.Height -= tmpPageHeaderRect.Height;

					rect5.Offset( 0, tmpPageHeaderRect.Height );

					this.ChildElements.Add( this.pageHeaderArea );

					this.pageHeaderArea.Rect = tmpPageHeaderRect;
				}

				// If we had a header, then offset the rect for the body by the
				// footer height
				//
				if ( tmpPageFooterRect.Height > 0 )
				{
					if ( null == this.pageFooterArea || this.pageFooterArea.Disposed )
						this.pageFooterArea = new PageFooterUIElement( this );

					rect5.Height -= tmpPageFooterRect.Height;

					// The footer's top is the header height plus the remaining body height. For
					// example, with a 1000-pixel area, a 40-pixel header and a 30-pixel footer,
					// the body is 930 high and the footer starts at y = 40 + 930 = 970.
					tmpPageFooterRect.Offset( 0, tmpPageHeaderRect.Height + rect5.Height );

					this.ChildElements.Add( this.pageFooterArea );
					this.pageFooterArea.Rect = tmpPageFooterRect;
				}
			}
			else if ( null != grid )
			{
				Rectangle rect4 = rect5;
				Rectangle rect6 = rect5;

				rect4.Height = this.layout.CachedCaptionHeight;

				if ( null == this.captionArea || this.captionArea.Disposed )
					this.captionArea = new CaptionAreaUIElement( this );

				if ( null == this.addNewBoxArea || this.addNewBoxArea.Disposed )
				{
					// The add-new box and group-by box are created only while they are not hidden.
					// Later code reads their rect and adds them only under the same hidden checks,
					// so those checks must stay in step with these.
					if ( !this.Layout.AddNewBox.Hidden )
					{
                        // We must pass the ControlUIElement as the Pseudo-parent; 
                        // otherwise it won't render
                        //
                        this.addNewBoxArea = new AddNewBoxUIElement( this );                        
                        this.addNewBoxArea.InitializeAddNewBox( this.Layout.AddNewBox );
					}
				}

				if ( null == this.groupByBoxArea || this.groupByBoxArea.Disposed )
				{
					if ( !this.Layout.GroupByBox.HiddenResolved )
					{
                        // We must pass the ControlUIElement as the Pseudo-parent; 
                        // otherwise it won't render
                        //
                        this.groupByBoxArea = new GroupByBoxUIElement( this );
                        this.groupByBoxArea.InitializeGroupByBox( this.Layout.GroupByBox );
					}
				}

                // A new prompt element is created on each pass in design mode.
                // CreateDesignerPromptArea reads the registry on each call, so this method can
                // read it up to three times per pass.
                if ( grid.DesignMode && CreateDesignerPromptArea( ) )
                    this.designerPromptAreaElement = new DesignerPromptAreaUIElement( this );

				if ( grid.HasCaption )
				{
					rect5.Height -= rect4.Height;
					rect5.Offset( 0, rect4.Height );
				}

				if( displayEmptyMessage )
				{
					// The empty message area is captured right after the caption is removed, so it
					// spans everything below the caption, including the space later reserved for
					// the group-by box and add-new box.
					emptyMessageRect = rect5;
				}

                if ( !this.Layout.GroupByBox.HiddenResolved )
                {
					Rectangle groupByBoxRect = rect5;

					// maximum height can be half of the available height
					// 
					groupByBoxRect.Height = Math.Min( rect5.Height / 2, this.Layout.GroupByBox.IdealHeight );
					
					//Set the proper size of the group by box
					//
					this.groupByBoxArea.Rect = groupByBoxRect;
					
					//decrement the y of rect5 so that items are not cut
					//off at the bottom.  The layout will handle adjusting
					//for the actual scroll position
					// 
					rect5.Y += groupByBoxRect.Height;		
		
					rect5.Height -= groupByBoxRect.Height;

					// In design mode even for empty grids we still want to show
					// the group by boxes.
					//
					if ( grid.DesignMode || !grid.DesignMode && !displayEmptyMessage )
						this.ChildElements.Add( this.groupByBoxArea ); 
                }

                int addNewBoxHeight = 0;
				Rectangle designerPromptRect = rect5;
				
				// Don't reserve space for closed add-new-boxes or designer
				// prompt area.
				// 
				if ( grid.DesignMode && CreateDesignerPromptArea() )
					addNewBoxHeight += 32; 
				if ( ! this.Layout.AddNewBox.Hidden )
	                addNewBoxHeight += this.layout.AddNewBoxMaxHeight; 

				rect5.Height -= addNewBoxHeight;
				
				Rectangle cardBoxRect = rect6;
                if ( ! this.Layout.AddNewBox.Hidden )
                {
					cardBoxRect = rect5;

					// Set the size of the addNewBox.
					// 
					cardBoxRect.Height = this.layout.AddNewBoxMaxHeight;

					// The add-new box sits directly under the shrunken body. The designer prompt
					// is pushed below the add-new box when both are shown, so the prompt is always
					// the last band.
					cardBoxRect.Offset( 0, rect5.Height );
				}

                if ( grid.DesignMode && this.CreateDesignerPromptArea() )
                {
					designerPromptRect = rect5;

                    designerPromptRect.Height = 32;
                    //Offset the designer prompt area 
                    designerPromptRect.Offset( 0, rect5.Height );
                        
                    if ( ! this.Layout.AddNewBox.Hidden )
						designerPromptRect.Offset( 0, cardBoxRect.Height );
                }

				if ( grid.HasCaption )
				{
					// Overlap the caption's borders with the adjacent borders
					// when they can be merged.
					if ( this.Layout.CanMergeAdjacentBorders( this.Layout.BorderStyleCaptionResolved ) )
					{
						if ( !this.Layout.Grid.UseOsThemesResolved || this.Layout.IsPrintLayout )
						{
							rect4.Y--;
							rect4.Height++;
							rect4.X--;
							rect4.Width += 2;
						}
					}

					this.ChildElements.Add( this.captionArea );
					this.captionArea.Rect = rect4;
				}

				if ( ! this.Layout.AddNewBox.Hidden )
				{
					if ( grid.DesignMode || !grid.DesignMode && !displayEmptyMessage )
					{
						this.ChildElements.Add( this.addNewBoxArea );
						this.addNewBoxArea.Rect = cardBoxRect;
					}
				}

				if ( grid.DesignMode && this.CreateDesignerPromptArea() )
				{
					this.ChildElements.Add( this.designerPromptAreaElement );
					this.designerPromptAreaElement.Rect = designerPromptRect;
				}
            }
			else if ( this.Grid.DesignMode && CreateDesignerPromptArea()  )
			{
				// If we are in design mode and there is no grid,
				// show only the designer prompt area for the dropdown.
				UltraDropDown ultraDropDown = this.Grid as UltraDropDown;
				if ( ultraDropDown != null )
				{
					this.designerPromptAreaElement = new DesignerPromptAreaUIElement( this );

					rect5.Height -= 32;

					Rectangle promptAreaRect = rect5;
			        
					promptAreaRect.Height = 32;
					//Offset the designer prompt area 
					promptAreaRect.Offset ( 0, rect5.Height );
						
					this.designerPromptAreaElement.Rect = promptAreaRect;
			            
					this.ChildElements.Add ( this.designerPromptAreaElement );
				}
			}

			// Exactly one of the data area and the empty message occupies the body. The empty
			// message rect stays empty unless the grid path above computed it.
			if ( !displayEmptyMessage )
			{
				this.ChildElements.Add( this.dataArea );
				this.dataArea.Rect = rect5;
			}
			else
			{
				this.AddEmptyMessage( emptyMessageRect );
			}
		}

		/// <summary>
		/// The message is shown only at run time, when the setting is enabled and there is no data
		/// source, no bands, or no columns in the first band.
		/// </summary>
		private bool ShouldDisplayEmptyMessage( UltraGrid grid )
		{
			if ( null == grid || grid.DesignMode )
				return false;

			bool showMessage = this.layout.NoDataSourceMessageEnabledResolved;
			if ( showMessage )
			{
				if ( null == this.Grid.DataSource 
					|| 0 == this.layout.Bands.Count || 0 == this.layout.Bands[0].Columns.Count )
					return true;

				return false;
			}

			return false;
		}
		
		// We'll just set the rect of the empty message element to the emptyMessageRect which
		// was computed in the PositionChildElements.
		// 
		private void AddEmptyMessage( Rectangle emptyMessageRect )
		{
			this.ChildElements.Add( this.EmptyMessageElement );
			this.EmptyMessageElement.Rect = emptyMessageRect;
		}

		// Use the same instance of EmptyMessageUIElement with each pass processing so we don't 
		// instantiate too many objects.
		// 
		internal EmptyMessageUIElement EmptyMessageElement
		{
			get
			{
				if ( null == this.emptyMessageElement || this.emptyMessageElement.Disposed )
					this.emptyMessageElement = new EmptyMessageUIElement( this, 
						EmptyMessageUIElement.EmptyMessageType.NoDataSource, null );

				return this.emptyMessageElement;
			}
		}

        /// <summary>
        /// The Grid associated with the layout.
        /// </summary>
        public UltraGridBase Grid
        {
            get { return this.Layout.Grid; }
        }

		/// <summary>
		/// OnPreMouseDown method of the control notifies all the children and
		/// ultimately the column headers of a a parent band of mouse down.
		/// We use this to do things before actions associated with mouse
		/// down messages are performed.
		/// </summary>
		/// <param name="msgInfo">contains the message info from the ultragrid</param>
		/// <returns>Returns true is if the message is handled</returns>
		protected override bool OnPreMouseDown ( ref MouseMessageInfo msgInfo)
		{
			return this.OnPreMouseDownInternal( ref msgInfo, this );
		}

		// Uses containingElement so it can be called again from the grid to ensure
		// the child elements see the event too (in case this element isn't in the
		// element tree yet).
		internal bool OnPreMouseDownInternal( ref MouseMessageInfo msgInfo, UIElement containingElement )
		{
			UltraGrid grid = null;
                        
			grid = this.Grid as UltraGrid;

			if ( null == grid )
				return false;

			// Special code to prevent moving ActiveColScrollRegion and ActiveRowScrollRegion
			// in response to mouse down if the element is "transparent". To check if it's transparent
			// we hit test the element under the mouse with the specified coordinates. If that element
			// isn't selectable, then chances are the element itself or one of it's ancestors is
			// transparent. So in that case don't make the current row and cell active. If however
			// the element is selectable, make the current row and cell active as usual...
			//
			UIElement element = containingElement.ElementFromPoint( new Point( msgInfo.X, msgInfo.Y ) );
			if ( null != element )
			{
				if ( element is RowColRegionIntersectionUIElement 
					|| null != element.GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) )
				{
					RowScrollRegion rsr = (RowScrollRegion)element.GetContext( typeof( RowScrollRegion ) );
					ColScrollRegion csr = (ColScrollRegion)element.GetContext( typeof( ColScrollRegion ) );
				
					bool doEnter = true;
				
					UltraGrid g = this.Grid as UltraGrid;
				
					if ( null != csr  && null != rsr && null != g )
					{
						if ( csr != g.DisplayLayout.EmbeddableElementBeingEdited_ColScrollRegion
							|| rsr != g.DisplayLayout.EmbeddableElementBeingEdited_RowScrollRegion )
						{
							UltraGridCell cell = g.ActiveCell;

						
							if ( null != cell 
								&& cell.IsInEditMode )
							{
								UltraGridCell targetCell = (UltraGridCell)element.GetContext( typeof( UltraGridCell ), true );
								if ( targetCell == cell )
								{
									// Attempt to exit edit mode first. If we get blocked, don't enter
									// cell in this scroll region.
									//
									cell.ExitEditMode(false, false);

									if ( cell.IsInEditMode )
										doEnter = false;
								}
							}
						}
					}
				
					if ( doEnter )
					{
						if ( null != rsr )
							this.Grid.ActiveRowScrollRegion = rsr;
						if ( null != csr )
							this.Grid.ActiveColScrollRegion = csr;
					}
				}

                // Focus the grid control explicitly (without causing a win-forms exception -
                // see GridUtils.FocusControl).
                //
                Control gridControl = this.Grid.ControlForGridDisplay;
                // Right clicks never move focus. Focus failures are swallowed, and returning true
                // while the control still lacks focus ensures mouse down and mouse up are still
                // raised for rows of uneditable cells.
                if ( MouseButtons.Right != msgInfo.Buttons && gridControl.Enabled && ! gridControl.ContainsFocus )
				{
					bool inDesignMode = null != gridControl.Site && gridControl.Site.DesignMode;
					if ( ! inDesignMode )
					{
						try
						{
							// Controls from the same publisher go through GridUtils.FocusControl.
							// Any other control gets a plain Focus call.
							if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( gridControl.GetType() ) )
								GridUtils.FocusControl( gridControl );
							else
								gridControl.Focus( );
						}
						catch
						{
						}
					}

					// Return true if the control could not be focused. Otherwise
					// the clicking on the row of uneditable cell would not raise the mouse down and
					// mouse up events.
					//
					if ( ! gridControl.ContainsFocus && ! inDesignMode )
						return true;
				}
			}			
		
			return false;
		}

		/// <summary>
		/// Overridden. Draws the element and its children.
		/// </summary>
		/// <param name="graphics">The current GDI+ Graphics object to draw into</param>
		/// <param name="invalidRectangle">The minimum rectangle to draw into. Children aren't drawn that don't intersect with this rect</param>
		/// <param name="doubleBuffer">If true, buffers the drawing to a backbuffer before copying it onto screen. This is done by the top level element of the control.  The double buffering used is the GDI WM_PAINT double buffering controlled by the WS_EX_COMPOSITED flag which can be enabled on the main control window</param>
		/// <param name="alphaBlendMode">Used internally to draw a semi transparent element</param>
		public override void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			// Make sure that the size changed calculation is done for each pass. Because there are a few spots
			// where the layout from in-process pass is used while the current pass is in process and this can
			// result in crash if the row scroll regions are re-sized during that time.
			//
			this.Layout.ColScrollRegions.CheckIfSizeChanged( );
			
			// We check if the row scroll region are size changed before drawing them. There can be cases
			// where a row scroll region can be resized when that particular row scrollregion is not being
			// viewed at all. An example of this is a newly split window row scroll region. In those cases
			// we don't want the number of visible rows to change because that has the effect of resetting
			// the scroll position.
			//
			this.Layout.RowScrollRegions.CheckIfSizeChanged(  );
			
			base.Draw (graphics, invalidRectangle, doubleBuffer, alphaBlendMode);
		}

        /// <summary>
		/// Returns the associated KeyActionMappings object.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings 
		{
			get
			{
				return this.Grid.GetKeyActionMappings(); 
			}
		}

		/// <summary>
		/// Returns the current state.
		/// </summary>
		protected override long CurrentState 
		{
			get
			{
				return this.Grid.GetCurrentState(); 
			}
		}
		
		/// <summary>
		/// Performs the key actions.
		/// </summary>
		protected override bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			return this.Grid.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown ); 
		}

        /// <summary>
        /// Orverrides the DrawImageBackground to handle any printing images...
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawImageBackground(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
			// in standard operation, just delegate to the base class
			UltraGridLayout layout = this.Layout;
			if (layout != null )
			{
				// If we are on a print layout, we need to do the image drawing ourselves
				if( layout.IsPrintLayout )
				{
					// Only handle the three simplest image background origin cases. The rest
					// will be handled by the default implementation.
					// if othrwise is the case call the base class method.
					if ( ImageBackgroundOrigin.Form !=drawParams.AppearanceData.ImageBackgroundOrigin &&
						 ImageBackgroundOrigin.Container !=drawParams.AppearanceData.ImageBackgroundOrigin &&
						 ImageBackgroundOrigin.Client != drawParams.AppearanceData.ImageBackgroundOrigin )
					{
						base.DrawImageBackground (ref drawParams);
						return;
					}
                
					// if we don't have an image just return
					if ( drawParams.AppearanceData.ImageBackground == null )
						return;

					// if the area we are drawing into doesn't intersect with the invalid rect
					// then just return
					Rectangle clientRect = drawParams.ElementDrawingRectInsideBorders;
					if ( !clientRect.IntersectsWith(drawParams.InvalidRect ) )
						return;
                                
					Rectangle editIntersection = clientRect;

					Rectangle imageClipRect = new Rectangle(0,0,0,0);

					switch ( drawParams.AppearanceData.ImageBackgroundOrigin )
					{
						case ImageBackgroundOrigin.Form:
						case ImageBackgroundOrigin.Container:
						case ImageBackgroundOrigin.Client:
							imageClipRect = clientRect;
							break;
					}

					// intersect the clip with the drawable area, restoring the
					// original clip when done
					// 
					System.Drawing.Region oldClip = drawParams.Graphics.Clip;

					using ( System.Drawing.Region rgn = new Region( editIntersection ) )
					{
						drawParams.Graphics.IntersectClip( rgn );
					}

					ImageBackgroundStyle style = drawParams.AppearanceData.ImageBackgroundStyle;

					switch ( style )
					{
						default:
						case ImageBackgroundStyle.Stretched:
							drawParams.Graphics.DrawImage( drawParams.AppearanceData.ImageBackground, imageClipRect );
							break;

						case ImageBackgroundStyle.Centered:
						{
							Rectangle editImageLocation = new Rectangle( 0, 0, 
								drawParams.AppearanceData.ImageBackground.Width, 
								drawParams.AppearanceData.ImageBackground.Height );

							DrawUtility.AdjustHAlign( HAlign.Center, ref editImageLocation, imageClipRect );
							DrawUtility.AdjustVAlign( VAlign.Middle, ref editImageLocation, imageClipRect );
                            
							if ( editImageLocation.IntersectsWith(drawParams.InvalidRect ) )
							{
								drawParams.Graphics.DrawImage( drawParams.AppearanceData.ImageBackground, editImageLocation );
							}
							break;
						}
						case ImageBackgroundStyle.Tiled:
						{
							// loop through drawing the tiled images until we hit
							// the bottom of the intersection
							Rectangle editImageLocation = new Rectangle( 0, 0, 
								drawParams.AppearanceData.ImageBackground.Width, 
								drawParams.AppearanceData.ImageBackground.Height );

							// Tiles start at the clip origin and step by the image size. Tiles
							// that fall wholly above or left of the drawing area are skipped, and
							// each loop stops once a tile starts past the bottom or right edge.
							for ( int top = imageClipRect.Top; top < imageClipRect.Bottom; top += editImageLocation.Height )
							{
								if ( top > clientRect.Bottom )
									break;

								// if the image won't intersect with the drawn area, skip it
								if ( top + editImageLocation.Height < editIntersection.Top )
									continue;

								// loop through drawing the image across the control
								for ( int left = imageClipRect.Left; left < imageClipRect.Right; left += editImageLocation.Width )
								{
									if ( left > editIntersection.Right )
										break;

									// if the image won't intersect with the drawn area, skip it
									if ( left + editImageLocation.Width < editIntersection.Left )
										continue;
                                
									drawParams.Graphics.DrawImage( 
										drawParams.AppearanceData.ImageBackground, 
										left, top, editImageLocation.Width, editImageLocation.Height );
								}
							}
							break;
						}
					}

					if ( null != oldClip )
					{
						drawParams.Graphics.Clip = oldClip;
						oldClip.Dispose();
					}
				}
                    // else just call the base class
                    else
					base.DrawImageBackground (ref drawParams);
			}
            else
            {
                base.DrawImageBackground (ref drawParams);
            }
        }
		
		internal void InternalSuspendSyncMouseEnter( )
		{
			this.SuspendSyncMouseEnter( );
		}

		internal void InternalResumeSyncMouseEnter( )
		{
			this.ResumeSyncMouseEnter( );
		}

		internal bool InternalIsSyncMouseEnterSuspended
		{
			get
			{
				return this.IsSyncMouseEnterSuspended;
			}
		}
	
		private bool CreateDesignerPromptArea( )
		{
			// From UI, the grid is always in design mode
			//
			if ( ! this.Grid.DesignMode )
				return false;

			// Check the registry value to see if the DesignerPromptArea should be hidden or not
			//
			RegistryKey rkey = null;
			bool showDesignerPromptArea;
			try
			{
				// Registry access is asserted only when asserting is allowed. Any failure, or a
				// missing key, falls back to showing the prompt.
				RegistryPermission permission = new RegistryPermission(RegistryPermissionAccess.AllAccess, Microsoft.Win32.Registry.CurrentUser.Name);
				if ( Utilities.CanAssert )
				    permission.Assert();

				// CreateSubKey opens the key and creates it if it is absent, so merely reading the
				// setting can leave an empty key behind under the current user.
				rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( @"Software\Infragistics\UltraWinGrid\DesignerDialog" );
				
				if ( null != rkey )
				{
					// A missing ShowStartButton value defaults to true.
					showDesignerPromptArea = Convert.ToBoolean( rkey.GetValue("ShowStartButton", true ) );
				}
				else
				{
					showDesignerPromptArea = true;
				}
			}
			catch
			{
				showDesignerPromptArea = true;
			}
            finally
            {
                if ( null != rkey )
                    rkey.Close();
            }

            return showDesignerPromptArea;
        }

		/// <summary>
		/// Overridden. Override of ProcessKeyDown called internally by AppContext.ProcessMessageForControl to process keys.
		/// This allows us to have navigation state driven by keyboard while rendering engine is also driven by keyboard.
		/// </summary>
		/// <param name="e">.NET Forms KeyEventArgs with key information (Handled, KeyCode, KeyData)</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void ProcessKeyDown(KeyEventArgs e) 
		{
			UltraGrid ultraGrid = this.Grid as UltraGrid;

			if ( ultraGrid != null )
				ultraGrid.ForwardToValueListHelper(e);
			// Value lists see the key first and the base class second. Registered editors get it
			// only if neither handled it.
			if ( !e.Handled )
				base.ProcessKeyDown(e);

			// If the grid wasn't handled then forward the message to editors that
			// are registered to get these messages via ForwardKeyToEditorHelper.
			//
			if ( !e.Handled && null != ultraGrid )
				ultraGrid.ForwardKeyToEditorHelper( e );
		}

		#region UIRole
		/// <summary>
		/// Returns the <see cref="UIRole"/> assigned to the this UIElement.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.layout, StyleUtils.GetControlAreaRole(this.layout));
			}
		}
		#endregion UIRole

		#region AreTouchMetricsEnabled

		// When the element we are traversing is the grid's dropdown control in
		// combos we need to check the grid's properties to determine if the
		// touch support should be enabled or not.
		//
		/// <summary>
		/// Returns true if touch based metrics are enabled (read-only)
		/// </summary>
		/// <remarks>
		/// <p class="body">The TouchManager class raises the DragStart event for the specified control when drag scolling should begin. This property provides access to the flag that determines whether drag scrolling is enabled for the owner's control.</p>
		/// </remarks>
		public override bool AreTouchMetricsEnabled
		{
			get
			{
				UltraGridLayout layout = this.Layout;

				// ignore shadow layouts
				if (layout != null && !layout.IsDisplayLayout)
					return false;

				if (this.Control is ComboDropDownControl && layout != null)
					return Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(layout.Grid);

				return base.AreTouchMetricsEnabled;
			}
		}

		#endregion //AreTouchMetricsEnabled

		#region RightToLeft

		/// <summary>
		/// Returns the right to left property of the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">The RightToLeft can be <b>Inherit</b>, in which case the value is taken from GetValue methods like Control.GetRightToLeft, which recursively navigate up the parent chain in case the control inherits its RightToLeft value from a parent control.</p>
		/// </remarks>
		public override RightToLeft RightToLeft
		{
			get
			{
				return this.Control.RightToLeft;
			}
		}

		#endregion // RightToLeft

		#region ShouldDeferMouseDownForDoubleClick

		/// <summary>
		/// Determines whether a mouse down of a double click that needs to be deferred until mouse up.
		/// </summary>
		/// <param name="element">Element receiving the event</param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected override bool ShouldDeferMouseDownForDoubleClick( UIElement element, MouseEventArgs e )
		{
			Point point = new Point( e.X, e.Y );
			
			// Check if the mouse down will affect the user interface such as resizing rows or cols, etc...
			// and such cases call the base version.
			// 
			UIElement uiElem = this.AdjustableElementFromPoint( point );
			// A double-click mouse down is deferred only for an editable header set to edit on
			// double click, and only when nothing adjustable or immediate lies under the point.
			if ( null != uiElem )
				return base.ShouldDeferMouseDownForDoubleClick( element, e );

			EmbeddableUIElementBase embeddableElem = element.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
			if ( null == embeddableElem )
				return base.ShouldDeferMouseDownForDoubleClick( element, e );

			// If the point is located over an element that has an immediate mouse 
			// action (like hot tracking/expansions) and such the clicking then we
			// don't want to block the mouse down.
			// 
			if ( embeddableElem.HasImmediateMouseActionAtPoint( e.Location ) )
				return base.ShouldDeferMouseDownForDoubleClick( element, e );

			HeaderUIElement headerUIElem = embeddableElem.GetAncestor( typeof( HeaderUIElement ) ) as HeaderUIElement;
			if ( null == headerUIElem )
				return base.ShouldDeferMouseDownForDoubleClick( element, e );

			if ( ! headerUIElem.Header.CanEnterEditMode )
				return base.ShouldDeferMouseDownForDoubleClick( element, e );
			
			return AllowHeaderEditing.OnDoubleClick == headerUIElem.Header.AllowEditingResolved;
		}

		#endregion // ShouldDeferMouseDownForDoubleClick
    }
    #endregion //UltraGridUIElement Class

    #region UnBoundData class
    internal class UnBoundData
    {
        private object m_current;
        private object m_original;

        internal UnBoundData()
        {
            this.Clear();
        }
        internal void Clear()
        {
            this.m_current = null;
            this.m_original = null;
        }
        internal object Current
        {
            get 
            { 
                return this.m_current;
            }
            // Each assignment moves the previous current value into Original, so a single step
            // back is kept.
            set 
            {
                this.m_original = this.m_current;
                this.m_current = value; 
            }
        }
        internal object Original 
        {
            get 
            {
                return m_original;
            } 
            set 
            {
                this.m_original = value;
            } 
        }
        /// <summary>
        /// This assigns through Current, so the value being replaced becomes the new Original and
        /// the two values swap.
        /// </summary>
        internal void RestoreOriginal( )
        {
            object tempOriginal = this.Original;
            this.Current = tempOriginal;
        }
        internal void SaveOriginal( )
        {
            // A null current value never overwrites a saved original.
            if ( null != m_current )
                this.Original = m_current;
        }
    }
    #endregion UnboundData class
}
