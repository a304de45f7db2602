using System;
using System.Windows.Forms;
using Drawing2D = System.Drawing.Drawing2D;
using System.Drawing;
using Infragistics.Win;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI Element representing a toolbar.
	/// </summary>
	public class ToolbarUIElement : UIElement
	{
		#region Private Variables

		private UltraToolbarsDockArea ultraToolbarsDockArea;

        private System.Windows.Forms.MouseButtons lastMouseUpOrDownButton;

		#endregion //Private Variables

		#region Constructor

		internal ToolbarUIElement( UIElement parent, UltraToolbarBase toolbar,
			UltraToolbarsDockArea ultraToolbarsDockArea ) : base (parent)
		{
			this.ultraToolbarsDockArea = ultraToolbarsDockArea;

			this.PrimaryContext = toolbar;

		}
		#endregion Constructor

		#region DesignerVisible

		/// <summary>
		/// Returns the set of Border3dSides
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get 
			{
				ApplicationMenuFooterToolbar menuFooterToolbar = this.ToolbarInternal as ApplicationMenuFooterToolbar;

				if ( menuFooterToolbar != null
					&&
					menuFooterToolbar.RibbonStyle == RibbonStyle.Scenic  )
				{
					return Border3DSide.Top;
				}
				else
					return base.BorderSides;
			}
		}

		/// <summary>
		/// Returns the style for the border
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraToolbarBase toolbar =  this.ToolbarInternal;
				ApplicationMenuFooterToolbar menuFooterToolbar = toolbar as ApplicationMenuFooterToolbar;
   
				if ( menuFooterToolbar != null )
				{
					if ( menuFooterToolbar.RibbonStyle == RibbonStyle.Scenic ||
						 menuFooterToolbar.RibbonStyle == RibbonStyle.Office2013 ||
                         menuFooterToolbar.RibbonStyle == RibbonStyle.Office2010 
                        )
						return UIElementBorderStyle.Solid;
				}
				
				// In high-contrast mode, a menu bar that is not the main menu bar gets a dotted
				// border under the Vista, 2010 and 2013 styles. In every other case the border
				// falls through to the docked or floating rule below.
				if ( toolbar.ToolbarType == ToolbarType.MenuBar && ( toolbar.IsMainMenuBarInternal == false ) )
				{
					UltraToolbarsManager tbm = this.ToolbarsManager;
					if ( tbm != null )
					{
						ToolbarStyle resolvedStyle = tbm.StyleResolved;

						switch ( resolvedStyle )
						{
							case ToolbarStyle.WindowsVista:
							case ToolbarStyle.Office2010:
							case ToolbarStyle.Office2013:
								if ( Utilities.IsHighContrast )
									return UIElementBorderStyle.Dotted;
								break;
						}
					}			
				}

				// A floating toolbar draws no border of its own.
				if ( this.ultraToolbarsDockArea.DockedPosition != DockedPosition.Floating )
					return toolbar.BorderStyleDockedResolved;

				return UIElementBorderStyle.None;
			}
		}

        protected override bool ClipSelf
        {
            get
            {
                // Clipping is forced when corners are rounded, so drawing stays inside the Region
                // with the corner pixels cut out.
                if (this.DrawRoundedCorners)
                    return true;

                return base.ClipSelf;
            }
        }

        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// With no contexts there is nothing to rule out, so the search continues. It also
			// continues when none of the contexts is a toolbar or a tool.
			if (contexts == null)
				return true;

			UltraToolbarBase toolbar = null;

			for (int i = 0; i < contexts.Length; ++i)
			{
				if (contexts[i] is ToolBase)
					toolbar = ((ToolBase)contexts[i]).OwningToolbarInternal;
				else
					toolbar = contexts[i] as UltraToolbarBase;

				// Only the first context that resolves to a toolbar is checked. The search
				// continues if that toolbar is this toolbar, a root of it, a root toolbar of this
				// one, or linked to it through UnderlyingToolbar.
				if (toolbar != null)
				{
					if (toolbar == this.ToolbarInternal)
						return true;

					if (toolbar.RootToolbars != null)
					{
						for (int j = 0; j < toolbar.RootToolbars.Length; j++)
						{
							if (toolbar.RootToolbars[j] == this.ToolbarInternal)
								return true;
						}
					}

					if (this.ToolbarInternal.RootToolbars != null)
					{
						for (int j = 0; j < this.ToolbarInternal.RootToolbars.Length; j++)
						{
							if (this.ToolbarInternal.RootToolbars[j] == toolbar)
								return true;
						}
					}

					return toolbar.UnderlyingToolbar == this.ToolbarInternal ||
						toolbar == this.ToolbarInternal.UnderlyingToolbar;
				}
			}

			return true;
		}

            

		/// <summary>
		/// Called to draw the back color for the UIElement
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.ToolbarsManager == null)
				return;

			// When floating, the background is painted one band per tool row across the full
			// width. Top padding is added to the first band and bottom padding to the last, so the
			// bands cover the padded area with no gaps.
			if ( this.ToolbarsManager.MSColors != null 
				&&
				this.Toolbar != null 
				&&
				this.Toolbar.DockedPosition == DockedPosition.Floating && this.Toolbar.Tools.Count > 0 )
			{
				// The background is rendered on the entire width when the toolbar is floating
				Rectangle rectInsideBorders = this.RectInsideBorders;

				UltraToolbarBase.ToolAreaInformation toolAreaInfo = UltraToolbarBase.ToolAreaInformation.FromToolbar(this.Toolbar, rectInsideBorders);

				UltraToolbarBase.ToolbarToolRow[] rows = toolAreaInfo.ToolbarMetrics.GetToolRows();

				int yPos = rectInsideBorders.Y;
				for (int i = 0; i < rows.Length; ++i)
				{
					Rectangle backgroundRect = new Rectangle(rectInsideBorders.X, yPos, 
						rectInsideBorders.Width, rows[i].Size.Height);

					if (i == 0)
						backgroundRect.Height += this.Toolbar.SettingsResolved.PaddingTopResolved;
					if (i == rows.Length - 1)
						backgroundRect.Height += this.Toolbar.SettingsResolved.PaddingBottomResolved;
					
					drawParams.DrawBackColor(ref drawParams.AppearanceData,
						backgroundRect, 
						backgroundRect,
						this.Enabled, this.ToolbarsManager.GradientBlend);

					// The next band starts where this one ended, padding included, so the bands
					// stack without overlap.
					yPos += backgroundRect.Height;
				}
			}
			else
			if (this.ToolbarsManager.StyleResolved == ToolbarStyle.VisualStudio2005 )
			{
				drawParams.DrawBackColor(ref drawParams.AppearanceData, this.Rect, this.Rect,
					this.Enabled, this.ToolbarsManager.GradientBlend);

 
			}
			else	
				base.DrawBackColor(ref drawParams);

			// The corner shadow and underline use MSColors. DrawRoundedCorners has already
			// confirmed that MSColors is not null.
			if ( this.DrawRoundedCorners && this.Toolbar != null && !this.Toolbar.IsMainMenuBar )
			{
				Rectangle rect = this.Rect;

				Pen cornerPen = drawParams.GetPen(DrawCache.PenType.Solid, this.ToolbarsManager.MSColors.ToolbarCornerShadowLight);
				drawParams.Graphics.DrawLine(cornerPen, new Point(rect.Left, rect.Top + 1), new Point(rect.Left + 1, rect.Top));

				Pen underlinePen = drawParams.GetPen(DrawCache.PenType.Solid, this.ToolbarsManager.MSColors.ToolbarUnderline);

				if ( this.Toolbar.IsVertical )
					drawParams.Graphics.DrawLine(underlinePen, new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Right - 1, rect.Bottom));
				else
					drawParams.Graphics.DrawLine(underlinePen, new Point(rect.Left + 2, rect.Bottom - 1), new Point(rect.Right, rect.Bottom - 1));
			}
		}

		/// <summary>
		/// Used to resolve the appearance for this element
		/// </summary>
		/// <param name="appearance">Structure to reolved appearance into</param>
		/// <param name="requestedProps">Appearance properties being queried</param>
		protected override void InitAppearance(ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
			this.ToolbarsManager.ResolveToolbarAppearance( this.ToolbarInternal, 
				ref appearance, 
				ref requestedProps );
		}

		/// <summary>
		/// Called after the element is drawn
		/// </summary>
		protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

			if ( tbm != null )
			{
				if ( tbm.Customizing && 
					 tbm.CustomizeDialog != null &&
					 tbm.CustomizeDialog.SelectedObject == this.ToolbarInternal	)
					tbm.DrawToolSelectionRect( Rectangle.Inflate(this.Rect, -1, -1), 
						ref drawParams );
			}

			base.OnAfterDraw (ref drawParams);

		}

		/// <summary>
		/// Called when this element has been double-clicked on
		/// </summary>
		/// <param name="adjustableArea">True if the double-click occurred in the element's 'adjustable area'</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			this.ProcessDoubleClick();
		}


		/// <summary>
		/// Called when a mouse down has occurred in this elemeent's rect
		/// </summary>
		/// <param name="e">Mouse event parameters containing the point the mouse down occurred at</param>
		/// <param name="adjustableArea">True if the pt is this element's 'adjustable area'</param>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, 
			bool adjustableArea, 
			ref UIElement captureMouseForElement)
		{
			this.SaveMouseButton(e.Button);

			if ( this.Toolbar != null )
			{
				UltraToolbarsManager tbm = this.ToolbarsManager;

				// A floating toolbar can be dragged even when LockToolbars is set, so it can still
				// be moved or docked again.
				if ( tbm.LockToolbars == false || this.Toolbar.DockedPosition == DockedPosition.Floating )
				{
					// start a toolbar drag if the user pressed down on the left mouse button and the toolbar is NOT locked down
					if ( (e.Button & MouseButtons.Left) == MouseButtons.Left )
					{
						UltraToolbarsDockAreaUIElement elem = this.GetAncestor( typeof( UltraToolbarsDockAreaUIElement ) ) as UltraToolbarsDockAreaUIElement;

						// No drag starts in a popup dock area. The mouse press then falls through
						// to the base handler.
						if ( elem != null && elem.IsPopupArea == false )
						{
							// Mouse capture goes to the dock area element, not this one, so the
							// drag keeps its mouse messages while the toolbar moves.
							captureMouseForElement = elem;

							UltraToolbar toolbar = this.Toolbar.OwningTaskPaneToolbar == null ? 
								this.Toolbar : this.Toolbar.OwningTaskPaneToolbar;

							Point dragOffset = ToolbarUIElement.GetToolbarDragOffset( 
								toolbar, 
								this, 
								new Point( e.X, e.Y ) );

							// The dock area is told first, then the manager with the grab offset.
							// Both get the task pane owner when there is one, so the whole
							// container is dragged.
							elem.OnDragToolbarBegin( toolbar );
							tbm.OnDragToolbarBegin( toolbar, dragOffset );
							
							return true;
						}				
					}
				}
			}
			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Called when a mouse up has occurred in this elemeent's rect
		/// </summary>
		/// <param name="e">Mouse event parameters containing the point the mouse down occurred at</param>
		/// <returns>True to stop processing messages in the control</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			this.SaveMouseButton(e.Button);

			return base.OnMouseUp (e);
		}


		/// <summary>
		/// Gets the region used for painting and hit testing.
		/// </summary>
		public override Region Region
		{
			get
			{
				if ( this.DrawRoundedCorners )
				{
					Rectangle rect = this.Rect;
					
					// The corner triangles are cut out of the base region. The main menu bar keeps
					// its top corners and its bottom-left corner when horizontal. Changing these
					// points also changes hit testing, not only painting.
					Region elementRegion = base.Region;

					using (Drawing2D.GraphicsPath path = new Drawing2D.GraphicsPath())
					{
                        // the main menubar only has 1 rounded corner and this has a different shape
						bool isMainMenuBar = this.ToolbarInternal.IsMainMenuBarInternal;

						// Build a path for each of the corners
						if (!isMainMenuBar)
						{
							path.AddPolygon(new Point[] { new Point(rect.Left, rect.Top + 1), new Point(rect.Left, rect.Top), new Point(rect.Left + 1, rect.Top) });
							path.CloseFigure();
						}

						if (!isMainMenuBar)
						{
							path.AddPolygon(new Point[] { new Point(rect.Right, rect.Top), new Point(rect.Right - 1, rect.Top), new Point(rect.Right, rect.Top + 1) });
							path.CloseFigure();
						}

						if (!isMainMenuBar || !this.ToolbarInternal.IsVertical)
						{
							path.AddPolygon(new Point[] { new Point(rect.Right, rect.Bottom), new Point(rect.Right, rect.Bottom - 2), new Point(rect.Right - 3, rect.Bottom) });
							path.CloseFigure();
						}

						if (this.ToolbarInternal.IsVertical)
						{
							path.AddPolygon(new Point[] { new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Bottom - 2), new Point(rect.Left + 2, rect.Bottom) });
							path.CloseFigure();
						}
						else
						if (!isMainMenuBar)
						{
							path.AddPolygon(new Point[] { new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Bottom - 3), new Point(rect.Left + 3, rect.Bottom) });
							path.CloseFigure();
						}

						elementRegion.Exclude(path);
						path.Dispose();
					}


					return elementRegion;
				}

				return base.Region;
			}
		}

		#endregion DesignerVisible

		#region UIRole

		/// <summary>
		/// Returns the UIRole object associated with this element's owner.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarBase toolbar = this.ToolbarInternal;

				if ( toolbar != null )
					return toolbar.UIRole;

				return null;
			}
		}

		#endregion UIRole

		#region WantsInputNotification

		/// <summary>
		/// Called when the mouse has moved over the UIElement
		/// </summary>
		/// <param name="inputType">One of the UIElementInputType enums</param>
		/// <param name="point">The input point relative to the UIElement</param>
		/// <returns>True if the desired element wants to be notified</returns>
		protected override bool WantsInputNotification( UIElementInputType inputType, Point point)
		{
			UltraToolbarBase toolbar = this.ToolbarInternal;
			// Mouse input notifications are wanted unless the toolbar blocks that input type.
			// There are none when there is no toolbar.
			if ( toolbar != null)
				return !toolbar.PreventMouseInputNotification (inputType);

			return false;
		}
		#endregion WantsInputNotification

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			Rectangle toolRect = new Rectangle(0, 0, 0, 0);

			// Get toolbarRect
			Rectangle toolbarRect = this.RectInsideBorders;

			bool isVertical = this.ToolbarInternal.IsVertical;

			UltraToolbarBase.ToolAreaInformation toolAreaInfo = UltraToolbarBase.ToolAreaInformation.FromToolbar( this.ToolbarInternal, this.Rect );
			Rectangle toolArea = toolAreaInfo.ToolArea;
			Point firstToolLoc = toolAreaInfo.FirstToolLocation;

			// Old child elements are kept so existing elements can be reused, since each
			// ExtractExistingElement call takes one out. Setting childElementsCollection to null
			// makes ChildElements start empty.
			UIElementsCollection oldChildElements = this.ChildElements;

			// remove the old child UIElements
			this.childElementsCollection = null;

			UIElement elem;

			// position the grab handle
			if ( this.ToolbarInternal.GrabHandleWidth > 0 && this.Toolbar != null )
			{
				GrabHandleUIElement grabHandleElement = (GrabHandleUIElement)UIElement.ExtractExistingElement(oldChildElements, 
					typeof(GrabHandleUIElement), true );

				if ( grabHandleElement == null )
					grabHandleElement = new GrabHandleUIElement( this, this.Toolbar, this.ultraToolbarsDockArea );
				else
					grabHandleElement.InitializeElement( this.Toolbar );

				grabHandleElement.Rect = toolAreaInfo.GrabHandleArea;

				this.ChildElements.Add( grabHandleElement );
			}

			// position the navigation buttons
			if ( this.ToolbarInternal.NavigationToolbarRecentHistoryButtonWidth > 0 )
			{
				elem = (UIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(NavigationToolbarRecentHistoryButtonUIElement), 
					true );

				if ( elem == null )
					elem = new NavigationToolbarRecentHistoryButtonUIElement( this );

				elem.Rect = new Rectangle( toolAreaInfo.NavigationToolbarRecentFilesButtonArea.X, 
										 toolAreaInfo.NavigationToolbarRecentFilesButtonArea.Y, 
										 toolAreaInfo.NavigationToolbarRecentFilesButtonArea.Width, 
										 toolAreaInfo.NavigationToolbarRecentFilesButtonArea.Height);

				this.ChildElements.Add( elem );
			}

            
			if ( this.ToolbarInternal.NavigationToolbarButtonAreaWidth > 0 )
			{
				elem = (UIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(NavigationToolbarButtonAreaUIElement), 
					true );

				if ( elem == null )
					elem = new NavigationToolbarButtonAreaUIElement( this );

				elem.Rect = new Rectangle( toolAreaInfo.NavigationToolbarButtonArea.X, 
										 toolAreaInfo.NavigationToolbarButtonArea.Y, 
										 toolAreaInfo.NavigationToolbarButtonArea.Width, 
										 toolAreaInfo.NavigationToolbarButtonArea.Height );
						
				this.ChildElements.Add( elem );
			
			}

			int toolSpacing = this.ToolbarInternal.ToolSpacingResolved;

			var isFloattingToolbar = this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating;

			UltraToolbarBase.ToolbarToolRow[] rows = toolAreaInfo.ToolbarMetrics.GetToolRows();

			// For container tools, don't align tools vertically/horizontally within all available space
			// that the toolbar gets
            if ( (this.ToolbarInternal.TearawayToolOwnerInternal == null ||
				!this.ToolbarInternal.TearawayToolOwnerInternal.IsControlContainer))
            {
				if (isVertical)
				{
					// Uses the height of the tool metrics as the tool depth across a vertical
					// toolbar. Any extra width over 1 pixel is taken off the tool area and split
					// evenly. For example, a 30-pixel rect with 24-pixel metrics shifts X by 3.
					var delta = this.Rect.Width - toolAreaInfo.ToolbarMetrics.Size.Height;

					if (delta > 1)
					{
						toolArea.Width -= delta;
						toolArea.X -= delta / 2;
						firstToolLoc.X -= delta / 2;
					}
				}
				else
				{
					// Skipped for control container tools, which keep the full space. The extra
					// height is centred. For example, a 40-pixel rect with 30-pixel metrics moves
					// the tool area down by 5.
					var delta = this.Rect.Height - toolAreaInfo.ToolbarMetrics.Size.Height;

					// A single-row navigation toolbar with a button area is centred on the row
					// height minus padding, not on the whole metrics height.
					if (this.ToolbarInternal.NavigationToolbarButtonAreaHeight > 0 && rows.Length == 1)
						delta = this.Rect.Height - rows[0].Size.Height - (this.ToolbarInternal.PaddingBottomResolved + this.ToolbarInternal.PaddingTopResolved);

					if (delta > 1)
					{
						toolArea.Height -= delta;
						toolArea.Y += delta / 2;
						firstToolLoc.Y += delta / 2;
					}
				}
            }

			// Initialize tools and tool separators
			int toolRectStart = isVertical ? firstToolLoc.Y : firstToolLoc.X;
			int drawnTools=0;

			
			List<UIElement> rightAlignedElements = new List<UIElement>(10);

			for ( int row = 0; row < rows.Length; row++ )
			{
				if ( isVertical )
					firstToolLoc.Y = toolRectStart;
				else
					firstToolLoc.X = toolRectStart;
                

				// First Separator
				Size toolSize = rows[row].Size;

				// The row separator sits before the row's tools and moves the first tool location
				// past it: 6 pixels left on a vertical toolbar, 5 down on a horizontal one.
				if ( rows[row].NeedsHorizontalSeparator )
				{
					ToolSeparatorUIElement rowSeparatorElem = (ToolSeparatorUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(ToolSeparatorUIElement), 
						true );

					if ( rowSeparatorElem == null )
						rowSeparatorElem = new ToolSeparatorUIElement( this );

					rowSeparatorElem.Initialize(isVertical, this.ToolbarsManager.StyleResolved);

					Rectangle separatorRect = toolbarRect;

					// Adjust first tool location by the first separator width or height
					if (isVertical)
					{
						separatorRect.X = firstToolLoc.X - 6;
						separatorRect.Y = firstToolLoc.Y;
						separatorRect.Width = 6;
						separatorRect.Height = toolArea.Height - 2;
						firstToolLoc.X = firstToolLoc.X - 6;
					}
					else
					{
						separatorRect.X = firstToolLoc.X;
						separatorRect.Y = firstToolLoc.Y;
						separatorRect.Width = toolArea.Width - 2;
						separatorRect.Height = 5;

						if (this.ToolbarsManager.IsNonOffice2000Style)
							// Add a little vertical offset to the rect so the line shows BELOW the
							// safezone line drawn for nonOffice2000 styles.
							separatorRect.Y += 1;

						firstToolLoc.Y = firstToolLoc.Y + 6 - 1;
					}

					rowSeparatorElem.Rect = separatorRect;

					this.ChildElements.Add( rowSeparatorElem );
				}

				// Go thru all tools and adjust first tool location 
				// by one separator width or height if the tool needs first in group
				ToolBase[] tools = rows[row].GetTools();
				rightAlignedElements.Clear();
				bool restrictToolToToolbarWidth = this.ToolbarInternal.RestrictToolToToolbarWidth;
				for ( int i = 0; i < tools.Length; i++ )
				{
					ToolBase tool = tools[i];

					if ( tool.VisibleResolved == false )
						continue;

					if ( isVertical )
					{
						elem = (UIElement)UIElement.ExtractExistingElement(oldChildElements, tool.GetVerticalToolbarUIElementType(), 
							true, tool );

						elem = tool.GetVerticalToolbarUIElement( this, elem, tool.DrawAsActive, tool.IsPressed ) ;
					}
					else
					{
						elem = (UIElement)UIElement.ExtractExistingElement(oldChildElements, tool.GetToolbarUIElementType(), 
							true, tool );                            

						elem = tool.GetToolbarUIElement( this, elem, tool.DrawAsActive, tool.IsPressed );                            
					}
					

					// If the tool didn't create or extract an element, it must not want to display
					if ( elem != null )
					{
						
						// copy the enabled setting to the element
						elem.Enabled = tool.EnabledResolved;

						// The first tool of a row starts exactly at the row start, with no spacing
						// and no group separator.
						if ( i == 0 )
						{
							if ( isVertical )
								toolRect.Y = firstToolLoc.Y;
							else
								toolRect.X = firstToolLoc.X;
						}
						else
						{
							// First Tool In Group
							if ( tool.IsFirstInGroupResolved == true )
							{
								ToolSeparatorUIElement separatorElem = (ToolSeparatorUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(ToolSeparatorUIElement), 
									true );

								if ( separatorElem == null )
									separatorElem = new ToolSeparatorUIElement( this );

								separatorElem.Initialize(!isVertical, this.ToolbarsManager.StyleResolved);

								Rectangle separatorRect = toolbarRect;

								// Adjust first tool location by the separator width or height
								if( isVertical )
								{
									separatorRect.X = firstToolLoc.X - ( toolSize.Height + 1 );
									separatorRect.Y = firstToolLoc.Y;
									separatorRect.Width = toolSize.Height + 1;
									separatorRect.Height = 5;
									firstToolLoc.Y = firstToolLoc.Y + 5;
								}
								else
								{
									separatorRect.X = firstToolLoc.X;
									separatorRect.Y = firstToolLoc.Y - 1 ;
									separatorRect.Width = 6;
									separatorRect.Height = toolSize.Height + 1;
									firstToolLoc.X = firstToolLoc.X + 6;
								}

								separatorElem.Rect = separatorRect;

								this.ChildElements.Add( separatorElem );

								// Once any element is right-aligned, every later element in the
								// row is right-aligned too, so the whole run shifts together.
								if (tool.AlignRightOnToolbar || rightAlignedElements.Count > 0)
									rightAlignedElements.Add(separatorElem);


							}

							if (isVertical)
								toolRect.Y = firstToolLoc.Y + toolSpacing;
							else
								toolRect.X = firstToolLoc.X + toolSpacing;
						}

						int width2 = tool.WidthResolved;

						// Set tool rect and add to child UIElements.
						if (isVertical)
						{
							if ( restrictToolToToolbarWidth )
							{
								width2 = Math.Min( width2, toolAreaInfo.ToolArea.Height );
							}

							toolRect.X = firstToolLoc.X - toolSize.Height;

							// The Quick Customize tools don't have the specified sizes
							if (tool is QuickCustomizeTool)
							{
								toolRect.Y = toolbarRect.Bottom - width2;
								toolRect.X = toolbarRect.X;
								toolRect.Width = Math.Max(22, toolbarRect.Width );
							}
							else
								toolRect.Width = tool.Height;							

							toolRect.Height = width2;

							// Tools narrower than the row are centred across it. For example, an
							// 18-pixel tool in a 24-pixel row is offset by 3.
							if ( toolRect.Width < toolSize.Height )
								toolRect.Offset((toolSize.Height - toolRect.Width) / 2, 0 );

							firstToolLoc.Y = toolRect.Bottom ;
						}
						else
						{
							if ( restrictToolToToolbarWidth )
							{
								width2 = Math.Min( width2, toolAreaInfo.ToolArea.Width );
							}

							toolRect.Y = firstToolLoc.Y;							
							toolRect.Width = width2;

							// The Quick Customize tools don't have the specified sizes
							if (tool is QuickCustomizeTool)
							{
								toolRect.X = toolbarRect.Right - width2;
								toolRect.Y = toolbarRect.Y;
								toolRect.Height = Math.Max(22, toolbarRect.Height);
							}
							else
								toolRect.Height = tool.Height;
							

							if (toolRect.Height < toolSize.Height)
								toolRect.Offset(0, (toolSize.Height - toolRect.Height) / 2);

							firstToolLoc.X = toolRect.Right;
						}

						elem.Rect = toolRect;

						this.ChildElements.Add( elem );

						if (tool.AlignRightOnToolbar || rightAlignedElements.Count > 0)
							rightAlignedElements.Add(elem);

						// Dont' count the quick customize tool
						if (tool is QuickCustomizeTool == false)
							drawnTools++;

					} // if elem != null

				} // i < tools.Length

				if (rightAlignedElements.Count > 0)
				{
					Size offset = Size.Empty;

					// When the row has already reached or passed the tool area's end, the method
					// returns, not breaks. No later rows are laid out, and the empty-toolbar
					// indicator is not added.
					if (isVertical)
						{
							if (toolArea.Bottom <= firstToolLoc.Y)
								return;

							// Right-aligned elements move by the space left after the last tool.
							// For example, with a right edge of 300 and the last tool ending at
							// 260, they shift 40 pixels.
							offset.Height = toolArea.Bottom - firstToolLoc.Y;
						}
					else
						{
							if (toolArea.Right <= firstToolLoc.X)
								return;

							offset.Width = toolArea.Right - firstToolLoc.X;
						}

					foreach (UIElement childElem in rightAlignedElements)
					{
						childElem.Offset(offset.Width, offset.Height, false);
					}
				}
					
				// Unless we are indicating how a bumped tool
				// should look don't process any more rows
				if ( !isFloattingToolbar && 
					 (
					 ( !this.ToolbarsManager.Customizing || 
						( this.ToolbarsManager.CustomizeDialog != null && !this.ToolbarsManager.CustomizeDialog.ExpandToolbarsToDisplayAllTools )
					 ) 
					 
					 &&
					 !this.ToolbarInternal.WrapTools )
					|| this.ToolbarInternal.OwningTaskPaneToolbar != null
				   )
					break;
				
				// For vertical toolbar, tools are laid out right to left
				// instead of top to bottom for horizontal toolbars
				if ( isVertical )
				{
					// Rows of a vertical toolbar advance right to left, so X drops by the row
					// depth.
					firstToolLoc.X = firstToolLoc.X - toolSize.Height;
				}
				else
				{
					firstToolLoc.Y = firstToolLoc.Y + toolSize.Height;
				}				

			} // for row=0; row < rows.Length; row++

			// Support empty toolbars for navigation toolbars at design-time
			UltraToolbarBase toolbarBase = this.Toolbar;

			// At design time, a navigation toolbar that is not an UltraToolbar can still show the
			// empty indicator.
			if (toolbarBase == null &&
				this.ToolbarInternal is NavigationToolbar)
				toolbarBase = this.ToolbarInternal;

			if ( toolbarBase != null && drawnTools == 0 && this.ToolbarsManager.Customizing )
			{
				// Display the visual indicator showing an empty toolbar.
				EmptyToolbarToolUIElement emptyToolbarUIElement = (EmptyToolbarToolUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(EmptyToolbarToolUIElement), 
					true );

				if ( emptyToolbarUIElement == null )
					emptyToolbarUIElement = new EmptyToolbarToolUIElement( this, toolbarBase );
				else
					emptyToolbarUIElement.InitializeElement(toolbarBase);

				if ( isVertical )
				{
					toolRect.X = toolAreaInfo.FirstToolLocation.X - 16;
					toolRect.Y = toolAreaInfo.FirstToolLocation.Y;
				}
				else
				{
					toolRect.X = toolAreaInfo.FirstToolLocation.X;
					toolRect.Y = toolAreaInfo.FirstToolLocation.Y;
				}

				// The empty indicator is 16 by 16. It is clipped to the toolbar rect and centred
				// across the toolbar's thickness.
				toolRect.Width = 16;

				if ( toolRect.Right > toolbarRect.Right )
					toolRect.Width = toolbarRect.Right - toolRect.X;
				else if ( toolRect.Width < toolbarRect.Width && isVertical )
					toolRect.X = toolbarRect.X + ( toolbarRect.Width - toolRect.Width ) / 2;

				toolRect.Height = 16;

				if ( toolRect.Bottom > toolbarRect.Bottom )
					toolRect.Height = toolbarRect.Bottom - toolRect.Y;
				else if ( toolRect.Height < toolbarRect.Height && !isVertical )
					toolRect.Y += ( toolbarRect.Height - toolRect.Height ) / 2;

				emptyToolbarUIElement.Rect = toolRect;
                
				this.ChildElements.Add( emptyToolbarUIElement );
			}
		}

		#endregion PositionChildElements

        #region Private Properties

        /// <summary>
        /// Returns the Toolbar UIElement's UltraToolbar
        /// </summary>
		public UltraToolbar Toolbar
		{
			get
			{
				return this.PrimaryContext as UltraToolbar;				
			}
		}

		/// <summary>
		/// Returns the Toolbar UIElement's ToolbarsManager
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.ToolbarInternal.ToolbarsManager;
			}
		}

		internal UltraToolbarBase ToolbarInternal
		{
			get
			{
				return this.PrimaryContext as UltraToolbarBase;
			}
		}

        /// <summary>
        /// Rounded corners are used only for a docked, standalone UltraToolbar whose manager has
        /// MSColors and does not resolve to the WindowsVista style. ClipSelf, Region and
        /// DrawBackColor all read this property, so their results stay consistent.
        /// </summary>
        private bool DrawRoundedCorners
        {
            get
            {
                UltraToolbar toolbar = this.Toolbar;

                if ( toolbar == null )
                    return false;

                if ( toolbar.OwningTaskPaneToolbar != null )
                    return false;

                if ( toolbar.DockedPosition == DockedPosition.Floating )
                    return false;

                UltraToolbarsManager manager = toolbar.ToolbarsManager;

                if ( manager == null )
                    return false;

                if ( manager.MSColors == null )
                    return false;

                ToolbarStyle resolvedStyle = manager.StyleResolved;
                if ( resolvedStyle == ToolbarStyle.WindowsVista )
                    return false;

                return true;
            }
        }

        #endregion //Private Properties

        #region Methods

        #region Internal Methods

		internal void InitializeElement( UltraToolbarBase toolbar)
		{
			this.PrimaryContext = toolbar;
		}

        internal void ProcessDoubleClick()
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

			if ( tbm == null )
				return;

			UltraToolbar toolbar =  this.Toolbar;

			if ( toolbar == null || toolbar.IsBumpedToolsToolbar )
				return;


			// A toolbar inside a task pane toolbar acts through its owner, so the owner is what
			// docks or floats.
			if ( toolbar.OwningTaskPaneToolbar != null )
				toolbar = toolbar.OwningTaskPaneToolbar;

			// At design time the Enabled, LockToolbars and AllowFloating checks are skipped, so a
			// designer can always dock or float a toolbar.
			if ( !tbm.IsDesignMode )
			{
				if ( !tbm.Enabled || tbm.LockToolbars )
					return;

				// Floating is refused only when AllowFloating is off. Docking a toolbar that is
				// already floating is always allowed.
				if ( toolbar.DockedPosition != DockedPosition.Floating &&
					!toolbar.SettingsResolved.AllowFloatingResolved )
					return;
			}

			// Ends any toolbar drag that the first click of the double-click began in OnMouseDown,
			// before the docked state changes.
			tbm.OnDragToolbarEnd();

			// dock or float the toolbar if the user double clicked with the left mouse button
            if ( (lastMouseUpOrDownButton & MouseButtons.Left) == MouseButtons.Left )
			{

				ToolbarModifiedEventArgs args;
				if ( toolbar.DockedPosition == DockedPosition.Floating )
				{
					// Tries the last docked position first and falls back to a new one.
					// ToolbarModified is fired only when one of the two succeeds, so a floating
					// toolbar with nowhere to dock raises no event.
					if (toolbar.RestoreLastDockedPosition() || toolbar.SetNewDockedPosition())
					{
						args = new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Docked );
						tbm.FireEvent( ToolbarEventIds.ToolbarModified, args );
					}
				}
				else
				{
					toolbar.DockedPosition = DockedPosition.Floating;

					args = new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Undocked );

					// Point.Empty counts as "no floating location saved", so a toolbar
					// deliberately floated at the origin keeps the window's own location.
					if ( toolbar.FloatingLocation != Point.Empty )
					{
						FloatingToolbarWindowBase window = this.ToolbarsManager.GetFloatingWindow( toolbar );

						if ( window != null )
							window.Location = toolbar.FloatingLocation;
					}

					this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, args);
				}

			}
		}

		#endregion Internal Methods

		#region Protected Methods
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Returns the point to use as an offset when dragging a toolbar
        /// </summary>
        /// <param name="toolbarBeingDragged">The Toolbar being dragged</param>
        /// <param name="toolbarElement">The Element associated with the toolbar</param>
        /// <param name="dragPoint">The mouse point where the drag is being initiated</param>
        /// <returns></returns>
        internal static Point GetToolbarDragOffset(UltraToolbar toolbarBeingDragged, UIElement toolbarElement, Point dragPoint )
        {
			// A floating toolbar is grabbed at the centre of its caption, no matter where the
			// press landed. For example, a floating width of 30 gives max(20, 15) = 20, so the
			// grab point is never closer than 20 pixels to the left edge.
			if (toolbarBeingDragged.DockedPosition == DockedPosition.Floating)
			{
				const int FLOATING_WIDTH_MINIMUM = 20;

				Size size = toolbarBeingDragged.FloatingSize;
				
				int width = Math.Max(FLOATING_WIDTH_MINIMUM, size.Width / 2);
				
				return new Point(width, 4 +
					toolbarBeingDragged.ToolbarsManager.FloatingToolbarCaptionHeight / 2);
			}
			else
			if (toolbarBeingDragged.IsVertical)
			{
				// If dragging a vertical toolbar, then the toolbar should be centered on the
				// point where the drag operation is being initiated and it should be placed
				// at the position of the mouse when the drag operation is initiated
				//
				Size floatingWindowSize = toolbarBeingDragged.CalculateFloatingWindowSize();

				// The grab point is centred horizontally on the floating window. Its Y is the
				// smaller of half the caption height and the press depth into the element. With a
				// caption of 18 and a press 3 pixels down, Y is 3.
				return new Point(floatingWindowSize.Width / 2, 
					Math.Min(
						toolbarBeingDragged.ToolbarsManager.FloatingToolbarCaptionHeight / 2,
						dragPoint.Y - toolbarElement.Rect.Y));
			}
			else 
			// When an entire row of tools fills the horizontal width of the toolbar we need to be
			// concerned with proportional relationship between the mouse drag point to the width
			// of the containing tool, instead of the tool width
			//
			if ( toolbarBeingDragged.SettingsResolved.FillEntireRowResolved )
			{
                // calc the width of the floating toolbar
				Size size = toolbarBeingDragged.CalculateFloatingWindowSize();
				// Keeps the floating width at 10 or more, so a very small calculated size still
				// gives a usable offset.
				size.Width = Math.Max(10, size.Width );

                // calc the drag from the left with in in terms of the proportion of the containing tools width
				int widthOffset = Math.Min( size.Width, 
					                       (( dragPoint.X - toolbarElement.Rect.X) * size.Width) / Math.Max(1, toolbarElement.Rect.Width) );
				return new Point(widthOffset,
					dragPoint.Y - toolbarElement.Rect.Y);

			}
			else 
			{
				return new Point( dragPoint.X - toolbarElement.Rect.X,
					dragPoint.Y - toolbarElement.Rect.Y );
			}
        }

		private void SaveMouseButton( MouseButtons mouseButtons )
        {
            // Rebuilt from scratch on every mouse down and up, so it holds only the Left and Right
            // bits of the latest press or release. Any other button leaves it None, and a
            // double-click then neither docks nor floats the toolbar.
            this.lastMouseUpOrDownButton = MouseButtons.None;
            if ( ( mouseButtons & MouseButtons.Left ) == MouseButtons.Left )
            {
                this.lastMouseUpOrDownButton |= MouseButtons.Left;
            }

            if ( ( mouseButtons & MouseButtons.Right ) == MouseButtons.Right )
            {
                this.lastMouseUpOrDownButton |= MouseButtons.Right;
            }
        }

		#endregion Private Methods

		#endregion //Methods

        #region UIA

        /// <summary>
        /// Indicates whether this element participates in UIAutomation
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }


		/// <summary>
		/// Returns the UIAutomation provider for this element.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The provider of the owning task pane toolbar is used when there is one, 
		/// otherwise the provider of the underlying toolbar.
		/// </para>
		/// </remarks>
        public override IRawElementProviderFragment UIAutomationProvider
        {
			get 
			{ 
				// Get the underlying toolbar
				UltraToolbarBase toolbar = this.GetContext(typeof(UltraToolbarBase)) as UltraToolbarBase;

				// get the wrapping taskpane container
				IProvideUIAutomation provider = toolbar == null || toolbar.OwningTaskPaneToolbar == null ?
					toolbar :
					(IProvideUIAutomation)toolbar.OwningTaskPaneToolbar;

				if (provider == null) return null;

				return provider.UIAutomationProvider; 
			}
		}
		
		#endregion //UIA
	}
}
