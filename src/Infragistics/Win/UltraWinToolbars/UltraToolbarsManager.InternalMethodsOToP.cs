#pragma warning disable 1591

namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Configuration;
    using Infragistics.Shared;

	using Infragistics.Win.Design;
				
	using System.Drawing.Imaging;
	using Infragistics.Win.UltraWinTree;
	using System.Security.Principal;
	using System.Security.Cryptography;
	using Microsoft.Win32;
	using UIElement = Infragistics.Win.UIElement;
    using Infragistics.Win.UltraWinToolTip;
	using ComponentRole = Infragistics.Win.AppStyling.ComponentRole;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win.Notifications;
	using System.Windows.Input;
    using System.Linq;

	/// <summary>
	/// A component that provides integrated menus, toolbars and docking support.
	/// </summary>
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider,IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner
	{
	#region Properties

		#region Internal

			internal void OnDrawToolResizeRect( Control control, ref UIElementDrawParams drawParams )
			{
				if ( null == this.toolBeingResized || this.toolResizeLastRect == Rectangle.Empty )
					return;

				if ( null == control || control.IsDisposed || control.Disposing )
					return;

				Rectangle controlRect = control.RectangleToScreen( control.DisplayRectangle );
				// toolResizeLastRect is in screen coordinates. The frame is drawn only when it
				// lies wholly inside this control and is converted to client coordinates first.
				if ( controlRect.Contains( this.toolResizeLastRect ) )
				{
					Rectangle rectResize = control.RectangleToClient( this.toolResizeLastRect );
					// This draws one pixel inside the frame on every side. (10,10,100,20) becomes
					// (11,11,98,18).
					rectResize.Offset( 1, 1 );
					rectResize.Width  -= 2;
					rectResize.Height -= 2;
					this.DrawToolSelectionRect( rectResize, ref drawParams );
				}
			}
			internal void OnEnforceOffice2007ResolutionChanged( )
			{
				// Changes during initialization are ignored. Dock-area membership is not adjusted
				// until initialization ends.
				if ( this.Initializing )
					return;

				bool enforce2007 = this.EnforceOffice2007Resolution;

				// The problem is a toolbar when visible docked moves to the absolute position in a dock area 
				// for restoring its docked position when it's flipped between being visible and not visible.
				// 
				Hashtable visibleOrientationOrDockChangedToolbarsToPosition = null;
				if ( enforce2007 )
				{
					// Hidden toolbars lose their dock-area slot when removed below. Their column
					// and row are saved first so they can be restored afterwards.
					visibleOrientationOrDockChangedToolbarsToPosition = new Hashtable( );
					foreach ( UltraToolbar tb in this.Toolbars )
					{
						if ( enforce2007 && ! tb.VisibleResolved )
						{
							// Save its row and column position in a hastable because after we apply the 
							// area removal code that's based on the enforce2007Resolved, the toolbar will 
							// move to an absolute position if it's not in the area anymore.
							// 
							visibleOrientationOrDockChangedToolbarsToPosition.Add( tb, new Point( tb.DockedColumn, tb.DockedRow ) );
						}
					}
				}

				foreach ( UltraToolbar tb in this.Toolbars )
				{
					// With enforcement on, hidden toolbars are taken out of their dock area. With
					// it off, visible toolbars are put back.
					if ( enforce2007 && ! tb.VisibleResolved )
						this.RemoveToolbarFromDockArea( tb );
					else if ( ! enforce2007 && tb.VisibleResolved )
						this.AddToolbarToDockArea( tb );
				}

				if ( null != visibleOrientationOrDockChangedToolbarsToPosition )
				{
					foreach ( DictionaryEntry entry in visibleOrientationOrDockChangedToolbarsToPosition )
					{
						UltraToolbar tb = (UltraToolbar)entry.Key;
						// X holds the docked column and Y the docked row.
						Point row_col = (Point)entry.Value;

						// Set the column and row to their previous position before the area 
						// removal/addition code we applied above to have any effect.
						// 
						tb.InternalSetDockedColumn( row_col.X );
						tb.InternalSetDockedRow( row_col.Y );
					}
				}
			}

			internal void OnResizeToolBegin( ToolBase tool, ToolResizeEdges toolResizeInitialEdge )
			{
				if ( toolResizeInitialEdge == ToolResizeEdges.None )
					return;

				// A resize starts only while the customize dialog exists, since mouse capture is
				// routed to that dialog.
				if ( null == this.customizeDialog )
					return;

				this.SetCustomizeDialogCapture( true );
				this.toolBeingResized = tool;
				// Both rectangles are in screen coordinates. OnDrawToolResizeRect and
				// OnResizeToolMove compare them against screen mouse and control positions.
				this.toolResizeLastRect = this.toolResizeInitialRect = tool.UIElement.Control.RectangleToScreen( tool.UIElement.Rect );
				this.toolResizeInitialEdge = toolResizeInitialEdge;

				this.toolBeingResized.UIElement.Invalidate( true );

				Rectangle rect = Rectangle.Empty;
				if ( this.toolResizeInitialEdge == ToolResizeEdges.Left
					|| this.toolResizeInitialEdge == ToolResizeEdges.Right )
				{
					rect = new Rectangle( 
						this.toolResizeInitialRect.X + ( this.toolResizeInitialEdge == ToolResizeEdges.Left ? 1 : 0 ), 
						this.toolResizeInitialRect.Y + 1, 
						this.toolResizeInitialRect.Width - ( this.toolResizeInitialEdge == ToolResizeEdges.Left ? 1 : 0 ), 
						this.toolResizeInitialRect.Height - 1 );
				}
				else
				{	
					rect = new Rectangle( 
						this.toolResizeInitialRect.X + 1, 
						this.toolResizeInitialRect.Y + ( this.toolResizeInitialEdge == ToolResizeEdges.Top ? 1 : 0 ), 
						this.toolResizeInitialRect.Width - 1, 
						this.toolResizeInitialRect.Height - ( this.toolResizeInitialEdge == ToolResizeEdges.Top ? 1 : 0 ) );
				}

				// DrawReversibleFrame inverts screen pixels, and drawing the same rectangle again
				// restores them. Every frame drawn during the resize must later be erased with a
				// matching rectangle, or a stray frame stays on screen.
				ControlPaint.DrawReversibleFrame( rect, SystemColors.Control, FrameStyle.Thick );
			}

			internal void OnResizeToolMove( )
			{
				if ( this.toolBeingResized == null )
					return;

				// get the current mouse position so that we can resize
				// the tool accordingly
				//
				Point p = Control.MousePosition;
				Rectangle oldRect = this.toolResizeLastRect;
				Rectangle rect = this.toolResizeLastRect;
				int widthDelta = 0;

				// calculate the delta
				//
				if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
					widthDelta = this.toolResizeLastRect.Right - p.X;

				if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
					widthDelta = p.X - this.toolResizeLastRect.Left;

				if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
					widthDelta = this.toolResizeLastRect.Bottom - p.Y;

				if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
					widthDelta = p.Y - this.toolResizeLastRect.Top;

				// If the tool is an embedded tool (embedded in a menu) and the tool is being resized
				// from the left border, then don't allow shrinking it. Only allow expansion. This
				// way extreme extent width for menus won't be allowed. Had to do this since resizing
				// in such a way that the width is shrunk was causing left grip to drift to the right.
				//
				if ( this.toolBeingResized.OwnerIsMenuInternal &&
					this.toolResizeInitialEdge == ToolResizeEdges.Left && p.X > this.toolResizeInitialRect.X )
				{
					rect = this.toolResizeInitialRect;
				}
				else if ( widthDelta < this.toolBeingResized.MinWidthResolved )
				{
					// take the minimum width into account
					//
					if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
					{
						rect.X = rect.Right - this.toolBeingResized.MinWidthResolved;
						rect.Width = this.toolBeingResized.MinWidthResolved;
					}
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
						rect.Width = this.toolBeingResized.MinWidthResolved;
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
					{
						rect.Y = rect.Bottom - this.toolBeingResized.MinWidthResolved;
						rect.Height = this.toolBeingResized.MinWidthResolved;
					}
					else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
						rect.Height = this.toolBeingResized.MinWidthResolved;
				}
				else if ( widthDelta > this.toolBeingResized.MaxWidthResolved 
					&& this.toolBeingResized.MaxWidthResolved > 0 )
				{
					// take the maximum width into account
					//
					if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
					{
						rect.X = rect.Right - this.toolBeingResized.MaxWidthResolved;
						rect.Width = this.toolBeingResized.MaxWidthResolved;
					}
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
						rect.Width = this.toolBeingResized.MaxWidthResolved;
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
					{
						rect.Y = rect.Bottom - this.toolBeingResized.MaxWidthResolved;
						rect.Height = this.toolBeingResized.MaxWidthResolved;
					}
					else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
						rect.Height = this.toolBeingResized.MaxWidthResolved;
				}
				// toolbars can only be resized within the borders of the dockarea
				//
				else if ( this.toolBeingResized.OwnerIsToolbarInternal && 
					!this.toolBeingResized.IsOrientationSwitched )
				{
					Rectangle controlRect = this.toolBeingResized.UIElement.Control.RectangleToScreen(
						this.toolBeingResized.UIElement.Control.DisplayRectangle );

					if ( this.toolResizeInitialEdge == ToolResizeEdges.Left && p.X < controlRect.Left )
					{
						rect.X = controlRect.Left;
						// The width is measured from the initial right edge, which the Left edge
						// resize never moves.
						rect.Width = this.toolResizeInitialRect.Right - controlRect.Left;
					}
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right && p.X > controlRect.Right )
						rect.Width = controlRect.Right - rect.Left;
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top && p.Y < controlRect.Top )
					{
						rect.Y = controlRect.Top;
						rect.Height = this.toolResizeInitialRect.Bottom - controlRect.Top;
					}
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom && p.Y > controlRect.Bottom )
						rect.Height = controlRect.Bottom - rect.Top;
                    else if (this.toolResizeInitialEdge == ToolResizeEdges.Left)
                    {
                        rect.X = rect.Right - widthDelta;
                        rect.Width = widthDelta;
                    }
                    else if (this.toolResizeInitialEdge == ToolResizeEdges.Right)
                        rect.Width = widthDelta;
                    else if (this.toolResizeInitialEdge == ToolResizeEdges.Top)
                    {
                        rect.Y = rect.Bottom - widthDelta;
                        rect.Height = widthDelta;
                    }
                    else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
                        rect.Height = widthDelta;
				}
				else if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
				{
					rect.X = rect.Right - widthDelta;
					rect.Width = widthDelta;
				}
				else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
					rect.Width = widthDelta;
				else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
				{
					rect.Y = rect.Bottom - widthDelta;
					rect.Height = widthDelta;
				}
				else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
					rect.Height = widthDelta;
				
				// The frame is redrawn only when the rectangle changed, so each draw stays paired
				// with one erase.
				if ( !rect.Equals( oldRect ) )
				{
					// erase the old reversible frame
					//
					Rectangle rectErase = Rectangle.Empty;
					if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
						rectErase = new Rectangle( oldRect.X + 1, oldRect.Y + 1, oldRect.Width - 1, oldRect.Height - 1 );
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
						rectErase = new Rectangle( oldRect.X, oldRect.Y + 1, oldRect.Width, oldRect.Height - 1 );
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
						rectErase = new Rectangle( oldRect.X + 1, oldRect.Y + 1, oldRect.Width - 1, oldRect.Height - 1 );
					else
						rectErase = new Rectangle( oldRect.X + 1, oldRect.Y, oldRect.Width - 1, oldRect.Height );

					ControlPaint.DrawReversibleFrame( rectErase, SystemColors.Control, FrameStyle.Thick );

					// draw the new reversible frame
					//
					Rectangle rectDraw = Rectangle.Empty;
					if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
						rectDraw = new Rectangle( rect.X + 1, rect.Y + 1, rect.Width - 1, rect.Height - 1 );
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
						rectDraw = new Rectangle( rect.X, rect.Y + 1, rect.Width, rect.Height - 1 );
					else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
						rectDraw = new Rectangle( rect.X + 1, rect.Y + 1, rect.Width - 1, rect.Height - 1 );
					else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
						rectDraw = new Rectangle( rect.X + 1, rect.Y, rect.Width - 1, rect.Height );

					ControlPaint.DrawReversibleFrame( rectDraw, SystemColors.Control, FrameStyle.Thick );

					// The next move and OnResizeToolEnd erase using this rectangle, so it must
					// always hold the frame currently on screen.
					this.toolResizeLastRect = rect;
				}
			}

			internal void OnResizeToolEnd( )
			{
				Cursor.Current = Cursors.Default;

				// erase the reversible frame
				//
				Rectangle rectErase = Rectangle.Empty;
				if ( this.toolResizeInitialEdge == ToolResizeEdges.Left )
					rectErase = new Rectangle( this.toolResizeLastRect.X + 1, this.toolResizeLastRect.Y + 1, this.toolResizeLastRect.Width - 1, this.toolResizeLastRect.Height - 1 );
				else if ( this.toolResizeInitialEdge == ToolResizeEdges.Right )
					rectErase = new Rectangle( this.toolResizeLastRect.X, this.toolResizeLastRect.Y + 1, this.toolResizeLastRect.Width, this.toolResizeLastRect.Height - 1 );
				else if ( this.toolResizeInitialEdge == ToolResizeEdges.Top )
					rectErase = new Rectangle( this.toolResizeLastRect.X + 1, this.toolResizeLastRect.Y + 1, this.toolResizeLastRect.Width - 1, this.toolResizeLastRect.Height - 1 );
				else // if ( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
					rectErase = new Rectangle( this.toolResizeLastRect.X + 1, this.toolResizeLastRect.Y, this.toolResizeLastRect.Width - 1, this.toolResizeLastRect.Height );

				ControlPaint.DrawReversibleFrame( rectErase, SystemColors.Control, FrameStyle.Thick );

				// size the tool to its final position
				//
				if ( this.toolResizeInitialEdge == ToolResizeEdges.Left
					|| this.toolResizeInitialEdge == ToolResizeEdges.Right )
				{
					int deltaWidth = 0;
					if ( this.toolBeingResized.OwnerIsToolbarInternal )
						deltaWidth = this.toolResizeLastRect.Width - this.toolResizeInitialRect.Width;
					else
					{
						MenuItemBase menuItem = this.toolBeingResized.UIElement.GetContext( typeof( MenuItemBase ), true ) as MenuItemBase;
						if ( null == menuItem )
							deltaWidth = this.toolResizeLastRect.Width - this.toolResizeInitialRect.Width;
						else
						{
							deltaWidth = this.toolResizeLastRect.Width - this.toolResizeInitialRect.Width
								+ menuItem.MenuAgent.GetMenuItemWidthDelta( menuItem );
						}
					}

					// The stored extent grows by the frame's change. Initial width 80 and last
					// width 120 give +40, so a resolved extent of 100 becomes 140. For a menu item
					// the menu agent's width delta is added as well.
					this.toolBeingResized.UnderlyingTool.InstanceProps.Width = 
						this.toolBeingResized.ResizableExtentResolved + deltaWidth;
				}
				else
				{
					// For Top and Bottom resizes the height change is stored in the same Width
					// property, as the tool's resizable extent.
					this.toolBeingResized.UnderlyingTool.InstanceProps.Width = 
						this.toolBeingResized.ResizableExtentResolved +
						( this.toolResizeLastRect.Height - this.toolResizeInitialRect.Height );
				}

				// If it's a menu being resized then we need to recalculated the
				// dropdown size
				//
				if ( this.toolBeingResized.OwnerIsMenuInternal )
					this.toolBeingResized.OwningMenuInternal.MenuAgent.RecalculateDropdownSize( );

				// Clearing these turns OnDrawToolResizeRect and OnResizeToolMove into no-ops. It
				// must come after the last use of toolBeingResized above.
				this.toolBeingResized = null;
				this.toolResizeLastRect = Rectangle.Empty;

				this.SetCustomizeDialogCapture( false );

				this.DirtyChildElements( );
			}
			internal void OnRibbonVisibleChanged( )
			{
				// The cached style is reset first so the border and sibling refresh below use the
				// style for the new ribbon visibility.
				this.ResetCachedResolvedStyle( );

				
				if ( this.CanInitializeRoundedForm )
				{
					this.ForceExitEditMode( );
					this.DirtyChildElements( );

					// Refresh our border style.
					this.SynchronizeFormBorderStyle( false );

					// Notify siblings that our style has changed (something they should also have already been notified about but it doesn't hurt).
					if ( false == this.Initializing )
						this.RefreshPreferredViewStyleOnSiblingComponents( );
				}
			}

			internal void OnTaskPaneContentControlLeave( UltraTaskPaneToolbar toolbar )
			{
				if ( null == toolbar )
					return;

				// Only the recorded task pane is cleared. A leave from some other task pane must
				// not clear the active one.
				if ( toolbar == this.LastActiveTaskPane )
				{
					// Set LastActiveTaskPane to null if the control has lost focus and then 
					// verify the active task pane toolbar.
					// 
					this.LastActiveTaskPane = null;

					this.VerifyActiveTaskPaneToolbar( );
				}
			}

			internal void OnTaskPaneContentControlEnter( UltraTaskPaneToolbar toolbar )
			{
				this.LastActiveTaskPane = toolbar;
			}

			internal static bool OwnerIsPopup( object owner )
			{
				RibbonGroup group = owner as RibbonGroup;
				if ( null != group )
				{
					// A ribbon group counts as a popup owner while the tab menu or its group popup
					// is open, or when it belongs to a popup tool.
					if ( group.Ribbon.HasTabMenuAgent && group.Ribbon.TabMenuAgent.IsOpen )
						return true;
					if ( group.IsGroupPopupOpen )
						return true;
					if ( null != group.OwningPopupTool )
						return true;
				}

				if ( owner is ApplicationMenuArea || owner is ApplicationMenuFooterToolbar )
					return true;

				if ( owner is NavigationMenu )
					return true;

				return owner is PopupToolBase || ( owner is UltraToolbar && ((UltraToolbar)owner).ToolbarType == ToolbarType.Popup );
			}

			internal void PerformExitEditModeTasks( )
			{
				// Update the MRU list for the FontListTool at run-time regardless of
				// whether it's using an always dropped editor since in Ribbon the editor is not
				// always dropped.
				//
				if ( this.ToolBeingEdited != null )
				{
					FontListTool fontListTool = this.ToolBeingEdited.UnderlyingTool as FontListTool;
					FontNameEditor fontNameEditor = this.ToolBeingEdited.Editor as FontNameEditor;

					// The editor's MRU list is copied back to the tool only when both are the font
					// types.
					if ( fontListTool != null && fontNameEditor != null )
						fontListTool.MruItems.All = fontNameEditor.MRUList;
				}
			}

			internal static bool PointInToolResizeArea( ToolResizeEdges resizeArea, Rectangle toolRect, Point point )
			{
				if ( resizeArea == ToolResizeEdges.None )
					return false;

				Rectangle rect = Rectangle.Empty;
				int dimension = 5;
				List<int> resizeAreas = new List<int>( 4 );
				if ( ( resizeArea & ToolResizeEdges.Top ) == ToolResizeEdges.Top )
					resizeAreas.Add( (int)ToolResizeEdges.Top );
				if ( ( resizeArea & ToolResizeEdges.Bottom ) == ToolResizeEdges.Bottom )
					resizeAreas.Add( (int)ToolResizeEdges.Bottom );
				if ( ( resizeArea & ToolResizeEdges.Left ) == ToolResizeEdges.Left )
					resizeAreas.Add( (int)ToolResizeEdges.Left );
				if ( ( resizeArea & ToolResizeEdges.Right ) == ToolResizeEdges.Right )
					resizeAreas.Add( (int)ToolResizeEdges.Right );

				// Edges are tested in the order Top, Bottom, Left, Right, and the first strip
				// containing the point wins. A corner point counts for any flagged edge that
				// covers it.
				foreach ( int edge in resizeAreas )
				{
					rect = toolRect;

					switch ( (ToolResizeEdges)edge )
					{
						case ToolResizeEdges.Top:
							
							rect.Height = dimension;
							break;
						case ToolResizeEdges.Bottom:
							
							rect.Y = rect.Bottom - dimension;
							rect.Height = dimension;
							break;
						case ToolResizeEdges.Left:
							
							rect.Width = dimension;
							break;
						case ToolResizeEdges.Right:
							
							// Each strip is 5 pixels thick along its edge. For toolRect
							// (0,0,100,20) and Right the strip is (95,0,5,20).
							rect.X = rect.Right - dimension;
							rect.Width = dimension;
							break;				
					}

					if ( rect.Contains( point ) )
						return true;
				}

				return false;
			}

			// ProcessCtrlTabNavigation returns a bool indicating whether the navigation to another toolbar
			// was performed by this method or not.
			// 
			internal bool ProcessCtrlTabNavigation( )
			{
				// Navigation runs only when no tool or toolbar is being resized or dragged and the
				// toolbars are not being customized.
				if ( null == this.ToolBeingResized && ! this.Customizing && null == this.ToolbarBeingDragged 
					&& null == this.ToolBeingDragged && null == this.tearawayBeingDragged )
				{
					object focusedObjectToNavigateTo = this.ObjectWithFocus;
					if ( null == focusedObjectToNavigateTo 
						// If the focus has left the task pane toolbar then don't navigate away to other toolbars when
						// ctrl+tab are pressed.
						// 
						&& null != this.LastActiveTaskPane && this.IsTaskPaneToolbarActive( this.LastActiveTaskPane ) )
						focusedObjectToNavigateTo = this.LastActiveTaskPane;

					// Ctrl must still be held; otherwise nothing is navigated and false is
					// returned.
					if ( null != focusedObjectToNavigateTo && ( Keys.Control == ( Control.ModifierKeys & Keys.Control ) ) )
					{
						object activeToolbar = null;
						if ( ! ( focusedObjectToNavigateTo is Ribbon ) )
						{
							if ( focusedObjectToNavigateTo is ToolBase )
								activeToolbar = this.GetRootToolbar( (ToolBase)focusedObjectToNavigateTo );
							else
								activeToolbar = focusedObjectToNavigateTo as UltraToolbarBase;
						}
						else 
							activeToolbar = this.Ribbon;

						if ( null != activeToolbar )
						{
							// Shift reverses the direction.
							bool isInForwardDirection = 0 == ( Keys.Shift & Control.ModifierKeys );

							// The navigation toolbar and the ribbon are appended after the regular
							// toolbars, and only when visible, so the cycle reaches them last.
							ArrayList toolbars = new ArrayList( this.Toolbars );
							
							if ( this.HasNavigationToolbar && this.NavigationToolbar.VisibleResolved )
								toolbars.Add( this.NavigationToolbar );
							if ( this.HasRibbon && this.Ribbon.VisibleResolved )
								toolbars.Add( this.Ribbon );

							int totalCount = toolbars.Count;
							int startIndex = toolbars.IndexOf( activeToolbar );
							int directionDelta = isInForwardDirection ? +1 : -1;

							// Adding totalCount keeps the index non-negative, so the modulo below
							// also wraps correctly when moving backward. With 4 entries, the
							// active one at index 0 and Shift held: 0 + (-1 + 4) = 3, so index 3
							// is tried first.
							startIndex += ( directionDelta + totalCount );

							// The loop runs totalCount - 1 times, so every other entry is tried
							// once and the active toolbar itself is never revisited.
							for ( int iter = 0; iter < totalCount - 1; iter++, startIndex += directionDelta )
							{
								object toolbar = toolbars[ startIndex % totalCount ];
								UltraToolbarBase ultraToolbar = toolbar as UltraToolbarBase;
								if ( null != ultraToolbar )
								{
									if ( ! ultraToolbar.VisibleResolved )
										continue;

									// A toolbar with no tool that can take focus is passed over,
									// and the loop tries the next one.
									ToolBase tool = ultraToolbar.Tools.GetNextTool( null, true, true, true, false );
									if ( null != tool )
                                    {
                                        if (activeToolbar is Ribbon)
                                        {
                                            ((Ribbon)activeToolbar).ClearItemWithFocus();
                                        }

										this.CloseAllOpenToolbarSubmenus( );

										// A task pane toolbar is activated as a whole, so capture
										// and the active tool are cleared instead of pointing at
										// its first tool.
										if ( ultraToolbar is UltraTaskPaneToolbar )
										{
											this.ToolOwnerWithCapture = null;
											this.ActiveTool = null;

											( (UltraTaskPaneToolbar)ultraToolbar ).Activate( false );
										}
										else
										{
											this.ToolOwnerWithCapture = ultraToolbar;
											this.ActiveTool = tool;
										}

										return true;
									}
								}
								else if ( toolbar is Ribbon )
								{
									// Use the ToggleItemWithFocus method which checks the Ribbon.Active.
									// 
									this.Ribbon.ToggleItemWithFocus( );

									return true;
								}
							}
						}
					}
				}

				return false;
			}

			// In design mode, inplace drop downs for tools in application menu footer toolbar should 
			// be activated if user clicks in one.
			// 
			internal bool ProcessMenuMouseDownWhileCustomizing( ControlUIElementBase controlElement, MouseEventArgs e )
			{
				if ( null == controlElement || ! this.Customizing )
					return true;

				Control control = controlElement.Control;
				if ( null == control || control.IsDisposed || control.Disposing )
					return true;

				Point mousePosition = new Point( e.X, e.Y );

				UIElement element = controlElement.ElementFromPoint( mousePosition );
				if ( null == element )
					return true;

				// If the app menu's dropdown is open then close it and get out.
				// 
				if ( control is ApplicationMenuControl )
				{
					UIElement appMenuElem = element.GetAncestor( typeof( ApplicationMenuButtonUIElementBase ) );
					if ( null != appMenuElem )
					{
						this.Ribbon.ApplicationMenu.MenuAgent.CloseDropDown( false );
						return true;
					}
				}

				MenuItemBase menuItem = null;
				// The walk climbs from the clicked element toward controlElement. menuItem stays
				// null when no ancestor below controlElement carries a MenuItemBase context.
				while ( element != controlElement )
				{
					menuItem = element.GetContext( typeof( MenuItemBase ), false ) as MenuItemBase;
					if ( null != menuItem )
						break;

					element = element.Parent;
				}

				// A gallery filter item is flagged before the null checks below, so it is flagged
				// even if the method returns early.
				if ( menuItem is GalleryToolFilterMenuItem )
					menuItem.IsBeingCustomized = true;

				if ( null == menuItem || null == menuItem.Tool || null == menuItem.ParentCollection )
					return true;

				if ( menuItem.Tool.IsSpecialTool || ! menuItem.Tool.CanBeModified )
				{
					if ( menuItem.Tool is Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool && this.Customizing )
					{
						Point p = control.PointToScreen( new Point( e.X, e.Y ) );
						this.CustomizeDialog.DisplayNewToolContextMenu( menuItem.Tool as Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool, p );
					}
					return true;
				}

				// Only one menu item is flagged as being customized at a time. The previous one is
				// cleared unless it is disposed or no longer in a collection.
				if ( null != this.menuItemBeingCustomized && ! this.menuItemBeingCustomized.Disposed && null != this.menuItemBeingCustomized.ParentCollection )
					this.menuItemBeingCustomized.IsBeingCustomized = false;

				menuItem.IsBeingCustomized = true;
				this.menuItemBeingCustomized = menuItem;

				if ( menuItem is GalleryToolMenuItem )
				{
					UIElement popupMenuElem = controlElement.ElementFromPoint( mousePosition );
					PopupGalleryFilterBarUIElement filterBarElem = popupMenuElem.GetAncestor( typeof( PopupGalleryFilterBarUIElement ) ) as PopupGalleryFilterBarUIElement;
					if ( null != filterBarElem )
					{
						PopupGalleryTool tool = filterBarElem.GetContext( typeof( PopupGalleryTool ) ) as PopupGalleryTool;
						if ( null != tool )
							tool.ShowFilterListPopup( control, filterBarElem.Rect, true);
					}
					else if ( null != this.customizeDialog )
					{
						GalleryToolItem item = popupMenuElem.GetContext( typeof( GalleryToolItem ) ) as GalleryToolItem;
						if ( null != item )
							this.customizeDialog.OnGalleryItemClicked( item );
						else
						{
							GalleryToolItemGroup group = popupMenuElem.GetContext( typeof( GalleryToolItemGroup ) ) as GalleryToolItemGroup;
							if ( null != group && group != group.GalleryTool.DefaultGroup )
								this.customizeDialog.OnGalleryGroupClicked( group );
						}
					}
				}

				// If in design mode, click a popup tool on the back stage when it is 
				// left clicked.
				// 
				if ( this.IsDesignMode )
				{
					PopupToolBase popupToolBase = menuItem.Tool.UnderlyingTool as PopupToolBase;
					if ( null != popupToolBase && popupToolBase.IsOnBackStage && e.Button == MouseButtons.Left )
						menuItem.OnClick( );
				}

				// A left click on a popup menu tool keeps that tool's own submenu open; any other
				// click closes all open submenus.
				if ( menuItem.Tool != null && menuItem.Tool.UnderlyingTool is PopupMenuTool && e.Button == MouseButtons.Left )
					menuItem.MenuAgent.CloseOpenSubmenuTools( menuItem, false );
				else
					menuItem.MenuAgent.CloseOpenSubmenuTools( null, false );				

				// it doesn't matter what control calls this
				//
				element.Parent.Invalidate( );

				// if the right button was clicked, show the right click context menu
				//
				if ( MouseButtons.Right == e.Button )
				{
					Point p = control.PointToScreen( new Point( e.X, e.Y ) );
					menuItem.DisplayCustomizeContextMenu( p );
				}

				if ( menuItem.Tool != null && menuItem.Tool.UnderlyingTool is PopupMenuTool && e.Button == MouseButtons.Left )
				{
					if ( menuItem.IsOpen )
						menuItem.CloseDropDown( false );
					else
					{
						// If the menu pops up in the non-client area, the item rect is relative
						// to the window, not the control.
						//
						Rectangle itemRect;

						if ( this.IsNonOffice2000Style )
						{
							PopupMenuControlUIElement popupControlElem = element.GetAncestor( typeof( PopupMenuControlUIElement ) ) as PopupMenuControlUIElement;

							if ( popupControlElem != null )
							{
								// make itemRect relative to control instead of window
								// so it knows where to exclude
								itemRect = popupControlElem.Rect;
								// The popup control's rectangle shrunk by one pixel on each side
								// becomes the exclusion rectangle, so the drop-down opens against
								// the popup edge.
								itemRect.Inflate( -1, -1 );
							}
							else
								itemRect = element.Rect;

						}
						else
							itemRect = element.Rect;

						// The submenu opens to the right of the item, aligned with the clicked
						// element's top.
						Point position = new Point( itemRect.Right, element.Rect.Top );

						menuItem.DropDown( menuItem.MenuAgent.PopupControl, control.PointToScreen( position ), control.RectangleToScreen( itemRect ), DropDownPosition.RightOfExclusionRect, false, false, false, ! this.Customizing );
					}
				}
				else if ( this.IsDesignMode && menuItem is TaskPaneToolMenuItem && null != menuItem.Tool )
				{
					// Make sure it was an image that was clicked.
					//
					Rectangle imageRect = menuItem.GetImageRect( element );
					if ( imageRect.Contains( mousePosition ) )
						menuItem.OnClick( );
				}

				UIElement elementUnderCursor = controlElement.ElementFromPoint( mousePosition );
				if ( elementUnderCursor != null )
				{
					// There is no need to drop the mouse down because when we do that menu gets
					// the capture and stops the toolbar from getting the mouse up.
					//

					// If the element is within a scroll bar, it cannot be dragged,
					// so we should not start the drag operation.
					Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarUIElement =
						elementUnderCursor.GetAncestor( typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ) )
						as Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement;

					// A click inside a scroll bar returns false without starting a resize or drag.
					// Every other path returns true.
					if ( scrollBarUIElement != null )
						return false;
				}


				// A left click on an adjustable edge starts a resize from that edge; anywhere else
				// it starts a tool drag.
				if ( e.Button == MouseButtons.Left )
				{
					// ----------------------------------------------------------------------------------
					if ( element.PointInAdjustableArea( mousePosition ) )
						this.OnResizeToolBegin( menuItem.Tool, ElementEdgeContainingPoint( element, mousePosition ) );
					// ----------------------------------------------------------------------------------
					else
						// handle drags
						//	
						this.OnDragToolBegin( menuItem.Tool );
				}

				return true;
			}


		#endregion // Internal

		#endregion // Properties

	}
}

#pragma warning restore 1591
