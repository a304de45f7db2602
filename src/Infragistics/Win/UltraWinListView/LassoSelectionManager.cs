/*
 * Drives rubber-band (lasso) selection in a list view, both for mouse drags and for touch pan
 * gestures. A caller starts a drag with OnDragStart, which runs Initialize once per drag. It then
 * calls OnDragMove for each pointer move and OnDragEnd when the drag finishes. The fields between
 * these calls hold the start point, the scroll position at the start and, for Ctrl drags, a
 * snapshot of the prior selection; CleanUp resets them all. Each move shifts the origin by the
 * scroll delta, intersects the lasso with cached item bounds and pushes the result to the
 * selection manager only when it differs. The nested gesture manager listens to touch events,
 * decides between panning and selecting, and auto-scrolls while a selecting finger sits outside
 * the client area.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// One instance serves one list view. As an ISelectableItem it reports itself as draggable and
	/// selectable, but never as selected or as a tab stop.
	/// </summary>
	internal class LassoSelectionManager
		: Infragistics.Shared.ISelectableItem
	{
		#region Constants

		// We only adjust the alpha level of the colors if an appearance isn't set.
		// This enables the app styling to override the color (with an alpha value
		// less than 255).
		internal static readonly Color SelectionRectFillColor = Color.FromArgb(80, 128, 200);
		internal static readonly Color SelectionRectBorderColor = Color.FromArgb(51, 153, 255);

		/// <summary>
		/// Used as the AlphaLevel of the fill when the resolved back color is opaque or unset. If a
		/// resolved back color already has alpha below 255, AlphaLevel becomes 255 instead, so that
		/// color's own alpha decides.
		/// </summary>
		internal const short SelectionRectFillColorOpacity = 96;

        // Readonly and static to avoid the memory overhead of an instance field.
        private static readonly Point UninitializedPoint = new Point(-1, -1);

		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Cursor position captured by Initialize. The (-1,-1) value means no drag is set up;
		/// OnDragStart tests for it to decide whether to initialize.
		/// </summary>
		private Point						initialDragOrigin		= UninitializedPoint;
		/// <summary>
		/// initialDragOrigin shifted by how far the view has scrolled since the drag began,
		/// recomputed on every move by TranslateCoordinates.
		/// </summary>
		private Point						dragOrigin				= UninitializedPoint;
		/// <summary>
		/// Latest cursor position in client coordinates; it is the lasso's corner opposite
		/// DragOrigin.
		/// </summary>
		private Point						cursorPosition			= Point.Empty;

		/// <summary>
		/// Scroll position at Initialize, used as the baseline for the scroll delta in
		/// TranslateCoordinates.
		/// </summary>
		private Point						initialScrollPosition	= Point.Empty;
		private Rectangle					containerArea			= Rectangle.Empty;

		private UltraListView				listView;
		private bool						isActive;
		private LassoSelectionRectangleUIElement selectionRectElement;
		/// <summary>
		/// Item bounds in the same space as GetLassoBounds(true), filled lazily by SelectItems and
		/// dropped in CleanUp. Items stay cached after they scroll out of view, so they are still
		/// tested against the lasso.
		/// </summary>
		private Dictionary<UltraListViewItem, Rectangle> itemBoundsList;
		/// <summary>
		/// Used as a set: the items the lasso wants selected; the values are always null.
		/// </summary>
		private Dictionary<UltraListViewItem, object> selectedItemList;
		/// <summary>
		/// Only filled when Ctrl is held at Initialize and something was selected; CleanUp restores
		/// it on cancel.
		/// </summary>
		private Dictionary<UltraListViewItem, object> selectedItemsSnapshot;
		/// <summary>
		/// For Ctrl drags, holds the items that were selected before the drag. The value records
		/// whether the lasso intersected the item on the last pass; SelectItems uses these entries
		/// to toggle such items off.
		/// </summary>
		private Dictionary<UltraListViewItem, bool> specialItemList;

		/// <summary>
		/// Cached left offset of the main column; null means it must be recomputed, and CleanUp
		/// resets it for each drag.
		/// </summary>
		private int? mainColumnLeft;

		private _GestureManager gestureManager;
		private bool isGestureActive;

		#endregion //Member Variables

		#region Constructor

		internal LassoSelectionManager(UltraListView listView)
		{
			this.listView = listView;
		} //end constructor LassoSelectionManager

		#endregion //Constructor

		#region Properties

		#region DragOrigin

		private Point DragOrigin
		{
			get
			{
				return this.dragOrigin;
			}

			set
			{
				if (this.dragOrigin == value)
					return;

				this.dragOrigin = value;
			}
		}

		#endregion //DragOrigin		

		#region CursorPosition

		private Point CursorPosition
		{
			get
			{
				return this.cursorPosition;
			}
		}

		#endregion //CursorPosition

		#region IsActive

		/// <summary>
		/// True from a successful OnDragStart until CleanUp; OnDragMove does nothing while it is
		/// false.
		/// </summary>
		public bool IsActive
		{
			get 
			{ 
				return this.isActive; 
			}
			private set 
			{
				if (value == this.isActive)
					return;

				this.isActive = value; 
			}
		}

		#endregion //IsActive	
    
		#region IsGestureActive

		public bool IsGestureActive
		{
			get
			{
				return this.isGestureActive;
			}
		}

		#endregion //IsGestureActive	
	
		#region IsGestureSelectOrInertial

		public bool IsGestureSelectOrInertial
		{
			get
			{
				return null != this.gestureManager && this.gestureManager.IsSelectOrInertial;
			}
		}

		#endregion //IsGestureSelectOrInertial	
    
		#region SelectionRectangleBorderStyle

		/// <summary>
		/// Consults the lasso styling role only when the resolution order uses styling before or
		/// after the control. A Default result, including the control-only case, becomes Solid.
		/// </summary>
		public UIElementBorderStyle SelectionRectangleBorderStyle
		{
			get
			{
				// Resolve border style.
				UltraListViewRole role = this.listView != null ? this.listView.ComponentRole as UltraListViewRole : null;

				ResolutionOrderInfo orderInfo = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
				Infragistics.Win.AppStyling.UIRole selRectRole = role != null ? role.GetRole((int)UltraListViewApplicationStylingRole.ListViewLassoSelectionRectangle) : null;

				UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;

				if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
					borderStyle = selRectRole.BorderStyle;

				return borderStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : borderStyle;
			}
		} //end BorderStyle

		#endregion //SelectionRectangleBorderStyle

		#region ItemsInView

		/// <summary>
		/// With groups shown, takes the item container inside each group element; otherwise it uses
		/// the single item container. Only items that currently have item UI elements are returned,
		/// so this reflects the realized layout rather than every item.
		/// </summary>
		private List<UltraListViewItem> ItemsInView
		{
			get
			{
                UIElement uiElement = this.listView.UIElement;

				List<UltraListViewItemContainerUIElement> containerElements =
					new List<UltraListViewItemContainerUIElement>();

				List<UltraListViewItem> itemsList = 
					new List<UltraListViewItem>();

				if (this.listView.ShowGroupsResolved)
				{
					UltraListViewGroupContainerUIElement groupContainerElement = 
						uiElement.GetDescendant(typeof(UltraListViewGroupContainerUIElement))
						as UltraListViewGroupContainerUIElement;

					foreach (UIElement element in groupContainerElement.ChildElements)
					{
						if (element is UltraListViewGroupUIElement)
						{
							UltraListViewItemContainerUIElement containerElement =
								element.GetDescendant(typeof(UltraListViewItemContainerUIElement))
								as UltraListViewItemContainerUIElement;

							if (containerElement != null)
								containerElements.Add(containerElement);
						}
					}
				}
				else
				{
					UltraListViewItemContainerUIElement containerElement =
						uiElement.GetDescendant(typeof(UltraListViewItemContainerUIElement))
						as UltraListViewItemContainerUIElement;

					containerElements.Add(containerElement);
				}

				foreach (UltraListViewItemContainerUIElement containerElement in
					containerElements)
				{
					foreach (UIElement itemElement in containerElement.ChildElements)
					{
						UltraListViewItemUIElement itemUIElementByView = 
							itemElement as UltraListViewItemUIElement;

						if (itemUIElementByView != null)
							itemsList.Add(itemUIElementByView.Item);
					}
				}

				return itemsList;
			} 
		} //ItemsInView

		#endregion //ItemsInView

		#region MainColumnLeft

		/// <summary>
		/// Sums the widths of the visible columns in front of the main column. For example, widths
		/// 100 and 80 followed by the main column give 180. If the main column is not visible,
		/// every visible width is summed. The result is cached until CleanUp.
		/// </summary>
		private int MainColumnLeft
		{
			get
			{
				if (this.mainColumnLeft == null)
				{
					this.mainColumnLeft = 0;

					VisibleColumnsCollection headersList = this.listView.VisibleColumns;

					int headersCount = headersList.Count;

					for (int i = 0; i < headersCount; i++)
					{
						UltraListViewColumnBase header = headersList[i];

						if (header == this.listView.MainColumn)
							break;
				
						this.mainColumnLeft += header.SettingsResolved.Width;
					}
				}

				return this.mainColumnLeft.Value;
			}
		} //MainColumnLeft

		#endregion //MainColumnLeft

		#region GestureManager

		/// <summary>
		/// Created on first use; the constructor subscribes to the list view's gesture events.
		/// </summary>
		private _GestureManager GestureManager
		{
			get
			{
				if (null == this.gestureManager)
				{
					this.gestureManager = new _GestureManager(this);
				}

				return this.gestureManager;
			}
		}

		#region ShowSelectionRect

		private bool ShowSelectionRect
		{
			get
			{
				// Once a gesture manager exists, its Select state decides; otherwise the mouse
				// drag flag does.
				return null != this.gestureManager 
					? this.gestureManager.IsSelect : this.isActive;
			}
		}

		#endregion //ShowSelectionRect

		#endregion //GestureManager

		#endregion //Properties

		#region Methods

		#region CreateGestureManager

		/// <summary>
		/// Building the gesture manager hooks the touch events, so touch lasso only works after
		/// this or the lazy property has run.
		/// </summary>
		public void CreateGestureManager()
		{
			if (null == this.gestureManager)
			{
				this.gestureManager = new _GestureManager(this);
			}
		}
		#endregion //CreateGestureManager
    
		#region Initialize

		/// <summary>
		/// Records the drag start and, for Ctrl drags, the prior selection. It always returns true.
		/// </summary>
		public bool Initialize(Point cursorPosition)
		{
			this.containerArea = new Rectangle(Point.Empty, this.listView.Metrics.ItemContainerSize);
			this.initialScrollPosition = this.listView.ScrollManager.ScrollPosition;
			this.initialDragOrigin = cursorPosition;
			this.DragOrigin = this.initialDragOrigin;
			this.cursorPosition = this.initialDragOrigin;

			#region Save off initial and Special Selection			
			
			// Ctrl is sampled once here to decide on the snapshot; SelectItems reads the live key
			// state on every move.
			bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;

			if (ctrl)
			{
				// If we're doing control-selection then we need to save off the selected items
				// so we know if we should deselect an item originally selected.
				UltraListViewSelectedItemsCollection prevSelectionList = listView.SelectedItems;

				// With an empty prior selection both dictionaries stay null. SelectItems then
				// skips the toggle pass, and a cancel clears the selection.
				selectedItemsSnapshot = prevSelectionList.Count > 0
					? new Dictionary<UltraListViewItem, object>(prevSelectionList.Count) : null;

				specialItemList = prevSelectionList.Count > 0
					? new Dictionary<UltraListViewItem, bool>(prevSelectionList.Count) : null;

				if (null != this.selectedItemsSnapshot)
				{
					foreach (UltraListViewItem item in prevSelectionList)
					{
						this.selectedItemsSnapshot.Add(item, null);
						// False means the lasso has not yet touched this pre-selected item.
						this.specialItemList.Add(item, false);
					}
				}
			}
			else
			{
				this.selectedItemsSnapshot = null;
				this.specialItemList = null;
			}

			#endregion // Save off initial and Special Selection

			return true;
		}

		#endregion //Initialize	

		#region OnDragStart

		/// <summary>
		/// Used from InteractionManager
		/// </summary>
		/// <remarks>This method actually responds in the MouseMove method, not really on drag
		/// but we didn't want to modify UltraListViewSelectionManager too much as it has many 
		/// nuances already. We also want to isolate the features that directly modify its behavior</remarks>
		/// <returns></returns>
		public bool OnDragStart()
		{
			// Control.MousePosition is in screen coordinates, so it is converted to the list
			// view's client space.
			Point cursorPosition = this.listView.PointToClient(Control.MousePosition);

			return this.OnDragStart(cursorPosition, false);
		}

        /// <summary>
        /// Used from InteractionManager and _GestureManager
        /// </summary>
        /// <remarks>This method actually responds in the MouseMove method, not really on drag
        /// but we didn't want to modify UltraListViewSelectionManager too much as it has many 
        /// nuances already. We also want to isolate the features that directly modify its behavior</remarks>
        /// <param name="clientPos">The current mouse position in client coordinates.</param>
        /// <param name="isGesture"></param>
        /// <returns></returns>
		public bool OnDragStart(Point clientPos, bool isGesture)
		{
			// Initializes only once per drag. CleanUp puts initialDragOrigin back to the sentinel,
			// so the next drag starts fresh.
			if (initialDragOrigin.Equals(UninitializedPoint))
			{
				bool success = this.Initialize(clientPos);

				if (!success)
					return false;
			}

			UltraListViewSelectedItemsCollection selectedItems = this.listView.SelectedItems;
			UltraListViewSelectionManager selectionManager = this.listView.SelectionManager;
			bool wasControlDown = (Control.ModifierKeys & Keys.Control) == Keys.Control;

			// In the case of a gesture, it handles its own logic on when to allow a drag-select.
			// We'll only clear the selection state when not gesturing
			if (!isGesture && !wasControlDown && selectedItems.Count > 0)
			{
				selectionManager.ClearSelection();

                // This will typically be enough to cleanup the lasso selection state,
                // but if something went wrong trying to clear the items, we want to short-circuit
                // everything and never show the selection rect.
                if (selectedItems.Count > 0)
                {
                    this.CleanUp(false);
                    return false;
                }
			}

			this.IsActive = true;
			this.isGestureActive = isGesture;

			return true;
		} 

		#endregion //OnDragStart

		#region OnDragMove

		/// <summary>
		/// Used from InteractionManager
		/// </summary>
		/// <param name="cursorPosition">The current mouse position in client coordinates.</param>
		public void OnDragMove(Point cursorPosition)
		{
			this.OnDragMove(cursorPosition, false);
		}

        /// <summary>
        /// Used from InteractionManager and _GestureManager.
        /// </summary>
        /// <param name="cursorPosition">The current mouse position in client coordinates.</param>
        /// <param name="isGesture"></param>
		public void OnDragMove(Point cursorPosition, bool isGesture)
		{
			// Moves before a successful OnDragStart, or after CleanUp, are ignored.
			if (!this.isActive)
				return;

			if (isGesture)
			{
				// On the first move that leaves the drag box around the origin, Activate fixes the
				// gesture's mode as pan or select.
				_GestureManager mgr = this.GestureManager;

				mgr.Activate(listView, DragOrigin, cursorPosition);
			}

			// Translation must happen before the rebuild and selection below, so that both use the
			// lasso for the current scroll position.
			this.TranslateCoordinates(cursorPosition);
			// Rebuilds child elements without invalidating; the single Refresh at the end repaints
			// everything at once.
			this.DirtyControlElement(false, false);
			
			// For gestures, the selection changes only in Select state; panning or inertia leaves
			// it alone.
			bool select = isGesture
				? this.GestureManager.MyState == _GestureManager.State.Select : true;

			if (select)
			{
				this.SelectItems();
			}

			this.listView.Refresh();
		} //end OnDragMove

		#endregion //OnDragMove

		#region OnDragEnd

		/// <summary>
		/// Used from InteractionManager
		/// </summary>
		/// <param name="canceled">True if the drag was canceled and the original selection should be restored.</param>
		public void OnDragEnd(bool canceled)
		{
			// CleanUp runs first so the rebuild sees the drag as inactive. The full invalidate and
			// update then repaint without the lasso.
			this.CleanUp(canceled);
			this.DirtyControlElement();
		} //OnDragEnd

		#endregion //OnDragEnd	

		#region DirtyControlElement

		private void DirtyControlElement()
		{
			this.DirtyControlElement(true, true);
		} //DirtyControlElement

		/// <summary>
		/// Marking the children dirty and verifying them forces the element tree to be recreated.
		/// That pass asks GetSelectionRectElement for the lasso again.
		/// </summary>
		private void DirtyControlElement(bool invalidate, bool update)
		{
			UltraListViewUIElement uiElement = this.listView.UIElement;
			uiElement.DirtyChildElements(false);
			uiElement.VerifyChildElements(true);
			if (invalidate)
				this.listView.Invalidate();
			if (update)
				this.listView.Update();
		} //end DirtyControlElement	

		#endregion //DirtyControlElement	

		#region GetSelectionRectElement

		public LassoSelectionRectangleUIElement GetSelectionRectElement(UIElement parent)
		{
			return this.GetSelectionRectElement(parent, Rectangle.Empty);
		}

        /// <summary>
        /// Returns an instance of LassoSelectionRectangleUIElement.
        /// This method is called by ListView's UIElement during Draw when SelectionRectUIElement is null.
        /// </summary>
        /// <param name="parent">Parent UIElement that will contain the return value.</param>
        /// <param name="boundsWhenInactive">When the element is not drawn, this is the bounds of the element no matter what.</param>
        /// <returns>An instance of LassoSelectionRectangleUIElement.</returns>
		public LassoSelectionRectangleUIElement GetSelectionRectElement(UIElement parent, Rectangle boundsWhenInactive)
		{
			if (parent == null)
				return null;

			// Only item containers and group containers host the lasso; other parents get null.
			if (!(parent is UltraListViewItemContainerUIElement) && !(parent is UltraListViewGroupContainerUIElement))
				return null;

			// One element is created and reused for the whole life of the manager.
			if (this.selectionRectElement == null)
			{
				this.selectionRectElement = new LassoSelectionRectangleUIElement(parent);
			}

			// Mouse drags use the active flag. Gestures show the lasso only in Select state, so a
			// pan hides it.
			if ((null==this.gestureManager || !this.isGestureActive) ? this.isActive : this.gestureManager.IsSelect)
			{
				Rectangle bounds = parent.RectInsideBorders;
				bounds.Inflate(-1, -1);

				// Uses client coordinates (absolute false), because the element is drawn relative
				// to the control. SelectItems uses content coordinates instead.
				Rectangle rect = this.GetLassoBounds(false);
				this.selectionRectElement.Rect = rect;
			}
			else if (!boundsWhenInactive.IsEmpty)
			{
				this.selectionRectElement.Rect = boundsWhenInactive;
			}

			return this.selectionRectElement;
		}

		#endregion //GetSelectionRectElement

		#region ResolveAppearance

		/// <summary>
		/// Resolution order: the app-styling roles first (only when styling applies), then built-in
		/// defaults for whatever was not resolved. A property counts as resolved once its flag is
		/// cleared from requestedProps.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Resolve border style.
			UltraListViewRole role = this.listView.ComponentRole as UltraListViewRole;
			
			ResolutionOrderInfo orderInfo = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
			Infragistics.Win.AppStyling.UIRole selRectRole = role != null ? role.GetRole((int)UltraListViewApplicationStylingRole.ListViewLassoSelectionRectangle) : null;

			RoleState state = RoleState.Normal;

			if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
			{
				// The lasso role is applied first. If a gesture is in Select state, the named
				// pan-drag role is then applied as well.
				ApplicationStylingUtilities.ResolveAppearance(selRectRole, state, ref appearance, ref requestedProps);

                if (null != this.gestureManager)
				{
					const string PanDragSelectionRole = "PanGestureDragSelectionRectangle";

					if (this.gestureManager.ShowSelectionRect == true)
						selRectRole = role != null ? role.GetRole(PanDragSelectionRole) : null;
				}

				if (selRectRole != null)
					ApplicationStylingUtilities.ResolveAppearance(selRectRole, state, ref appearance, ref requestedProps);
			}

			bool hasColorSet = appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor)
				&& !appearance.BackColor.IsEmpty;

			// For example, a styled back color with alpha 128 makes this true. Then BackColorAlpha
			// becomes Opaque and AlphaLevel 255, so that color's own transparency is what shows.
			bool colorIsTransparent = hasColorSet
				&& appearance.BackColor.A < 255;

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor
				&& !hasColorSet)
			{
				// No usable back color was set, so the built-in fill applies; with no transparent
				// color it is drawn using UseAlphaLevel at SelectionRectFillColorOpacity.
				appearance.BackColor = LassoSelectionManager.SelectionRectFillColor;
				// Clearing the flag marks BackColor as resolved so that later resolution steps
				// leave it alone.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColorAlpha) == AppearancePropFlags.BackColorAlpha
				&& !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
			{
				appearance.BackColorAlpha = colorIsTransparent ? Alpha.Opaque : Alpha.UseAlphaLevel;
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}

			if ((requestedProps & AppearancePropFlags.AlphaLevel) == AppearancePropFlags.AlphaLevel
				&& !appearance.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel))
			{
				appearance.AlphaLevel = colorIsTransparent ? (short)255 : LassoSelectionManager.SelectionRectFillColorOpacity;
				requestedProps &= ~AppearancePropFlags.AlphaLevel;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor
				&& !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				appearance.BorderColor = LassoSelectionManager.SelectionRectBorderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		} //ResolveAppearance

		#endregion //ResolveAppearance	
    
		#region TranslateCoordinates

		private void TranslateCoordinates(Point cursorPosition)
		{
			// Example: the scroll was (0,100) at the start and is (0,160) now, so diff is (0,-60).
			// An origin of (50,200) becomes (50,140) and stays on the content that scrolled up.
			Point currentOfs = this.listView.ScrollManager.ScrollPosition;

			Point diffOfs = new Point(this.initialScrollPosition.X - currentOfs.X, this.initialScrollPosition.Y - currentOfs.Y);

			// Each call over a single drag is supposed to start from the same drag origin,
			// so the drag origin is always taken from the initialDragOrigin.
			this.DragOrigin = this.initialDragOrigin;

			Point origin = this.DragOrigin;
			
			origin.Offset(diffOfs);

			this.DragOrigin = origin;

			this.cursorPosition = cursorPosition;
		} //TranslateCoordinates

		#endregion //TranslateCoordinates	
    
		#region CleanUp

		/// <summary>
		/// The finally block resets every drag field even if restoring the selection throws. Ending
		/// the gesture sets it Inactive, which also empties the lasso element.
		/// </summary>
		private void CleanUp(bool canceled)
		{
			try
			{
				// On cancel, only Ctrl drags with a prior selection restore it. Every other
				// canceled drag clears the selection.
				if (canceled)
				{
					// Just set the selection to the snapshot we did in the initialize phase.
					if (null != this.selectedItemsSnapshot && this.selectedItemsSnapshot.Count > 0)
					{
						List<UltraListViewItem> itemsToSelect = new List<UltraListViewItem>(this.selectedItemsSnapshot.Count);

						foreach (KeyValuePair<UltraListViewItem, object> kvp in this.selectedItemsSnapshot)
						{
							itemsToSelect.Add(kvp.Key);
						}
						
						// We need to take into account that the initial selection may have been deselected.
						this.listView.SelectionManager.SelectRange(itemsToSelect.ToArray(), true, true);
					}
					else
					{
						this.listView.SelectionManager.ClearSelection();
					}
				}
			}
			finally
			{
				this.IsActive = false;
				this.DragOrigin = UninitializedPoint;
				this.initialDragOrigin = UninitializedPoint;
				this.cursorPosition = Point.Empty;
				this.containerArea = Rectangle.Empty;
				this.selectedItemsSnapshot = null;
				this.itemBoundsList = null;
				this.selectedItemList = null;
				this.specialItemList = null;
				this.mainColumnLeft = null;

				this.isGestureActive = false;
				if (null != this.gestureManager)
				{
					this.gestureManager.End();
				}
			}
		} //CleanUp

		#endregion //CleanUp	
    
		#region GetItemBounds

		/// <summary>
		/// Returns the cached bounds if present. Otherwise the location comes from the item
		/// navigator and the size depends on the view style, and the result is cached. View styles
		/// not listed keep Size.Empty.
		/// </summary>
		private static Rectangle GetItemBounds(UltraListView listView, UltraListViewItem item, Dictionary<UltraListViewItem, Rectangle> itemBoundsList)
		{
			if (null != itemBoundsList)
			{
				Rectangle bounds = Rectangle.Empty;

				if (itemBoundsList.TryGetValue(item, out bounds))
					return bounds;
			}

			ItemNavigator itemNavigator = new ItemNavigator(item);
			Point itemLocation =
				itemNavigator.Location;

			if (listView == null)
				return Rectangle.Empty;

			UltraListViewStyle viewStyle = listView.View;

			Size itemSize = Size.Empty;

			bool fullRowSel = false;

			Size itemContainerSize =
				listView.Metrics.ItemContainerSize;

			switch (viewStyle)
			{
				case UltraListViewStyle.Details:
					// With full row select the hit width spans the whole item container; otherwise
					// it is the main column's width.
					fullRowSel = listView.ViewSettingsDetails.FullRowSelect;

					itemSize.Width = !fullRowSel ? listView.MainColumn.SettingsResolved.Width : itemContainerSize.Width;

					itemSize.Height = listView.ItemMetrics.ItemHeightList;

					// In Details the row's X is replaced by the main column's left edge, so the
					// hit area starts at the main column cell.
					itemLocation.X = listView.LassoSelectionManager.MainColumnLeft;
                    
					break;

				case UltraListViewStyle.Icons:
				case UltraListViewStyle.Tiles:
				case UltraListViewStyle.Thumbnails:
					itemSize = listView.ItemSizeResolved;
					break;
				case UltraListViewStyle.List:

					// A single-column List is treated like full row select, using the full
					// container width. A multi-column List uses the list column width.
					fullRowSel = !listView.ViewSettingsList.MultiColumn;
					
					itemSize.Width = !fullRowSel ? listView.ItemSettingsResolved.ColumnWidthList : itemContainerSize.Width;

					itemSize.Height = listView.ItemMetrics.ItemHeightList;
					break;
			}
					
			Rectangle itemBounds = 
				new Rectangle(itemLocation, itemSize);

			// The earlier cache lookup returned on a hit, so this Add never meets a duplicate key.
			if (null != itemBoundsList)
				itemBoundsList.Add(item, itemBounds);

			return itemBounds;
		} //GetItemBounds

		#endregion //GetItemBounds	
    
		#region SelectItems

		/// <summary>
		/// First ensures every item in view has cached bounds. It then marks cached items selected
		/// or unselected by lasso intersection, applies the Ctrl toggle rules for pre-selected
		/// items, and calls SelectRange only if the result differs from the current selection.
		/// </summary>
		private void SelectItems()
		{
			if (this.itemBoundsList == null)
				this.itemBoundsList = new Dictionary<UltraListViewItem, Rectangle>();

			if (this.selectedItemList == null)
				this.selectedItemList = new Dictionary<UltraListViewItem, object>();

			List<UltraListViewItem> itemsList = this.ItemsInView;

			foreach (UltraListViewItem item in itemsList)
			{
				LassoSelectionManager.GetItemBounds(this.listView, item, this.itemBoundsList);
			}

			bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;

			Rectangle lassoBounds = this.GetLassoBounds(true);

			// Iterates the cache, not just ItemsInView, so items scrolled out during the drag are
			// still selected or released by the lasso.
			foreach (KeyValuePair<UltraListViewItem, Rectangle> kvp in this.itemBoundsList)
			{
				UltraListViewItem item = kvp.Key;
				Rectangle bounds = kvp.Value;

				bool isSelected = this.selectedItemList.ContainsKey(item);
				bool intersectsWithSelRect = lassoBounds.IntersectsWith(bounds);

				bool needsSelecting = !isSelected && intersectsWithSelRect;

				bool needsUnselecting = isSelected && !intersectsWithSelRect;

				if (this.specialItemList != null)
				{
					bool specialIntersect = false;
					if (this.specialItemList.TryGetValue(item, out specialIntersect))
					{
						// If Ctrl is no longer held and the item's intersection changed, the item
						// leaves special tracking and from then on behaves like any other item.
						if (!ctrl && intersectsWithSelRect != specialIntersect)
						{
							this.specialItemList.Remove(item);
						}
						else
						{
							// essentially we want to keep track of whether the keys were selected before we began to 
							// drag and deal with the nuances of deselecting them.
							this.specialItemList.Remove( item );

							this.specialItemList.Add(item, intersectsWithSelRect);
						}
					}
				}

				if (needsSelecting)
				{
					this.selectedItemList.Add(item, null);
				}
				else if (needsUnselecting)
				{
					this.selectedItemList.Remove(item);
				}
			}
			
			// since this is a lasso select we DON'T need to mess with items unless
			// we are in the last bounding.
			#region Unselect listItems with control

			if (this.specialItemList != null)
			{
				// Inverts the lasso for pre-selected items. Example: item A was selected before a
				// Ctrl drag. While the lasso covers A, the first loop adds A and this loop removes
				// it, so A is deselected. When the lasso moves off A, the first loop removes it
				// and this loop adds it back.
				foreach (KeyValuePair<UltraListViewItem, bool> kvp in this.specialItemList)
				{
					UltraListViewItem item = kvp.Key;
					bool wasSelected = kvp.Value;
					bool isSelected = this.selectedItemList.ContainsKey(item);
					Rectangle bounds = Rectangle.Empty;

					bool intersects = false;
					if (this.itemBoundsList.TryGetValue(item, out bounds))
						intersects = lassoBounds.IntersectsWith(bounds);

					if (isSelected && intersects)
					{
						this.selectedItemList.Remove(item);
					}
					else if (!isSelected && !intersects)
					{
						this.selectedItemList.Add(item, null);
					}
				}
			}

			#endregion //Unselect items with control

			UltraListViewSelectedItemsCollection currentSelection = listView.SelectedItems;

			// Equal counts plus every current item being in selectedItemList means the sets match,
			// and SelectRange is skipped to avoid redundant selection changes.
			bool selectionMatches = currentSelection.Count == this.selectedItemList.Count;

			if (selectionMatches)
			{
				UltraListViewStateSpecificItemsCollectionBase.UltraListViewItemEnumerator enumerator = currentSelection.GetEnumerator();

				while (enumerator.MoveNext())
				{
					UltraListViewItem item = enumerator.Current;

					if (!this.selectedItemList.ContainsKey(item))
					{
						selectionMatches = false;
						break;
					}
				}
			}

			// If we changed the selection, then we need to synchronize the selection collection
			// with the state of elements in the list
			//
			List<UltraListViewItem> itemsToSelect = new List<UltraListViewItem>();

			foreach (KeyValuePair<UltraListViewItem, object> kvp in this.selectedItemList)
				itemsToSelect.Add(kvp.Key);

			if (!selectionMatches)
			{
				// We need to take into account that the initial selection may have been deselected.
				this.listView.SelectionManager.SelectRange(itemsToSelect.ToArray(), true, true);
			}
		} //SelectItems	
    
		#endregion //SelectItems	
    
		#region GetLassoBounds

		/// <summary>
		/// Normalizes the two corners. Example: origin (100,50) and cursor (40,80) give
		/// (40,50)-(100,80), a 60x30 rectangle. In absolute mode it adds the scroll position, and
		/// in Details it subtracts the column header height, so it lines up with item bounds.
		/// </summary>
		private Rectangle GetLassoBounds(bool absolute)
		{
			Point origin = this.DragOrigin;
			Point pt = this.CursorPosition;
			
			int x1 = origin.X > pt.X ? pt.X : origin.X;
			int y1 = origin.Y > pt.Y ? pt.Y : origin.Y;
			int x2 = pt.X < origin.X ? origin.X : pt.X;
			int y2 = pt.Y < origin.Y ? origin.Y : pt.Y; 

			Rectangle bounds = Rectangle.FromLTRB(x1, y1, x2, y2);

			if (absolute)
			{
				Point scrollPos = this.listView.ScrollManager.ScrollPosition;

				bounds.X += scrollPos.X;
				bounds.Y += scrollPos.Y;

				if (this.listView.View == UltraListViewStyle.Details)
					bounds.Y -= this.listView.Metrics.ColumnHeaderAreaHeight;
			}

			return bounds;
		} //GetLassoBounds	
    
		#endregion //GetLassoBounds

		#region ClearSelectionRect
		/// <summary>
		/// Empties the lasso element and rebuilds child elements only when it had bounds, which
		/// avoids needless layout work. SetState calls this whenever a gesture leaves Select state.
		/// </summary>
		internal void ClearSelectionRect()
		{
			if ( this.selectionRectElement != null )
			{
				Rectangle oldBounds = this.selectionRectElement.Rect; 

				if ( !oldBounds.IsEmpty )
				{
					this.selectionRectElement.Rect = Rectangle.Empty;

					this.listView.UIElement.DirtyChildElements( );
					this.listView.UIElement.VerifyChildElements( );
				}
			}
		} //ClearSelectionRect 
		#endregion

		#endregion // Methods

		#region ISelectableItem Members

		bool ISelectableItem.IsDraggable
		{
			get { return true; }
		} //end ISelectableItem.IsDraggable

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
		} //end ISelectableItem.IsSelectable

		bool ISelectableItem.IsSelected
		{
			get { return false; }
		} //end ISelectableItem.IsSelected

		bool ISelectableItem.IsTabStop
		{
			get { return false; }
		} //end ISelectableItem.IsTabStop

		#endregion //ISelectableItem Members	

		#region _GestureManager (private)

		/// <summary>
		/// Small state machine for one touch gesture at a time. Activate picks Pan or Select once,
		/// on the first movement out of the drag box; a pan inertia event moves it to Inertial; End
		/// returns it to Inactive.
		/// </summary>
		internal class _GestureManager
		{
			#region Member Variables

			/// <summary>
			/// A 16x16 box centered on the drag origin (8 pixels each way). Movement must leave
			/// this box before Activate picks a mode.
			/// </summary>
			internal static readonly Size DragSize = new Size(16, 16);
			/// <summary>
			/// Upper bound passed to the taper computation that throttles auto-scrolling.
			/// </summary>
			private const int MAX_DRAG_SCROLL_TAPER = 16;

			private LassoSelectionManager selectionManager;
			private State state;

            #endregion // Member Variables

            #region MyState

            internal State MyState
			{
				get { return this.state; }
			}

			#endregion //MyState

			#region Constructor

			internal _GestureManager(LassoSelectionManager selectionManager)
			{
				this.selectionManager = selectionManager;

				// ideally this would be done in the lassoselectionmanager instantiation
				// but the lassoSelectionManager instantiation is lazy.
				this.HookEvents(this.selectionManager.listView, true);
			}

			#endregion //Constructor

			#region States

			#region IsSelectOrInertial

			public bool IsSelectOrInertial
			{
				get
				{
					return this.state == State.Select ||
						this.state == State.Inertial;
				}
			}

			#endregion //IsSelectOrInertial	
    
			#region IsSelect

			public bool IsSelect
			{
				get
				{
					return this.state == State.Select;
				}
			}

			#endregion //IsSelect	
    
			#region ShowSelectionRect

			// 0 = Null = None
			// 1 = False = Pan Drag
			// 2 = True = Select Drag
			public bool? ShowSelectionRect
			{
				get
				{
					switch (this.state)
					{
						case State.Inactive:
							return null;
						case State.Pan:
						case State.Inertial:
							return false;
						case State.Select:
						default:
							return true;
					}
				}
			}

			#endregion //ShowSelectionRect

			/// <summary>
			/// Any change to a state other than Select empties the lasso element, so pans and ended
			/// gestures never leave a stale rectangle.
			/// </summary>
			private void SetState(State value)
			{
				if (value != this.state)
				{
					this.state = value;

					if (this.state != State.Select)
					{
						this.selectionManager.ClearSelectionRect();
					}
				}
			}
			#endregion //States	
    
			#region HookEvents

			/// <summary>
			/// Always unsubscribes first, so repeated hooking never doubles the handlers; passing
			/// false only unsubscribes. The Disposed handler uses this to release the list view.
			/// </summary>
			private void HookEvents(UltraListView listView, bool hook)
			{
				listView.GestureStarting -= new Infragistics.Win.Touch.GestureStartingHandler(listView_GestureStarting);
				listView.GestureCompleted -= new Infragistics.Win.Touch.GestureCompletedHandler(listView_GestureCompleted);
				listView.PanGesture -= new Infragistics.Win.Touch.PanGestureHandler(listView_PanGesture);

				listView.Disposed -= new EventHandler(listView_Disposed);

				if (hook)
				{
					listView.GestureStarting += new Infragistics.Win.Touch.GestureStartingHandler(listView_GestureStarting);
					listView.GestureCompleted += new Infragistics.Win.Touch.GestureCompletedHandler(listView_GestureCompleted);
					listView.PanGesture += new Infragistics.Win.Touch.PanGestureHandler(listView_PanGesture);

					listView.Disposed += new EventHandler(listView_Disposed);
				}
			}

			#endregion //HookEvents	
    
			#region listView_Disposed

			private void listView_Disposed(object sender, EventArgs e)
			{
				UltraListView listView = sender as UltraListView;

				HookEvents(listView, false);
			}

			#endregion //listView_Disposed			
    
			#region listView_PanGesture

			/// <summary>
			/// Per-axis counts of pan events since the last auto-scroll on that axis.
			/// </summary>
			private Point panGestureHitCount = Point.Empty;
			private void listView_PanGesture(object sender, Infragistics.Win.Touch.PanGestureEventArgs e)
			{
				UltraListView listView = sender as UltraListView;

				// Once Pan or Inertial is chosen, the remaining pan events of the gesture are left
				// unhandled here.
				if (this.state == State.Inertial || this.state == State.Pan)
					return;

				if (!e.Handled)
				{
					// The first inertia event switches to Inertial and is consumed. Later events
					// then return at the top of the method.
					if (e.IsInertia)
					{
						// set the selectestate to the dragging when we get the 
						// first inertial event
						this.SetState(State.Inertial);
						e.Handled = true;
						return;
					}

					// NOTE: We don't need a native touch-environment to register pan 
					// gestures, but we will want to throttle the detection lest we 
					// register pans all over the place
					//
					if (this.state == State.Select)
					{
						this.panGestureHitCount.X += 1;
						this.panGestureHitCount.Y += 1;

						ISelectionManager ism = this as ISelectionManager;
						Rectangle bounds = listView.GetClientArea(false);

						int taperX = GetTaper(e.Location, bounds, Orientation.Horizontal);
						int taperY = GetTaper(e.Location, bounds, Orientation.Vertical);

						if (taperX > 0)
						{
							if (this.panGestureHitCount.X > taperX)
							{
								Point eventLocation = e.Location;
								ScrollEventType eventType
									= eventLocation.X < bounds.Left ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
                            
								listView.ScrollManager.Scroll(Orientation.Horizontal, eventType);
								this.panGestureHitCount.X = 0;
							}
						}
						else
						{
							this.panGestureHitCount.X = 0;
						}

						if (taperY > 0)
						{
							if (this.panGestureHitCount.Y > taperY)
							{
								Point eventLocation = e.Location;
								ScrollEventType eventType
									= eventLocation.Y < bounds.Top ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
                            
								listView.ScrollManager.Scroll(Orientation.Vertical, eventType);
								this.panGestureHitCount.Y = 0;
							}
						}
						else
						{
							this.panGestureHitCount.Y = 0;
						}
					}

					// Feeds the move into the lasso. On the first moves this calls Activate, which
					// may still leave the state Inactive until the point leaves the drag box.
					this.selectionManager.OnDragMove(e.Location, true);

					// The event is reported handled only once Select was chosen; in Pan or
					// Inactive it is left for other handlers.
					e.Handled = this.state == State.Select || this.state == State.Inertial;
				}
			} //listView_PanGesture

			#endregion //listView_PanGesture

			#region listView_GestureCompleted

			private void listView_GestureCompleted(object sender, Infragistics.Win.Touch.GestureCompletedEventArgs e)
			{
				UltraListView listView = sender as UltraListView;

				// Ends the drag if a gesture mode was chosen or a mouse lasso is active. Passing
				// false keeps whatever the lasso selected.
				if (this.state != State.Inactive || this.selectionManager.IsActive)
				{
					this.selectionManager.OnDragEnd(false);
				}
			} //listView_GestureCompleted

			#endregion //listView_GestureCompleted	
    
			#region listView_GestureStarting

			private void listView_GestureStarting(object sender, Infragistics.Win.Touch.GestureStartingEventArgs e)
			{
				UltraListView listView = sender as UltraListView;

				// Passes isGesture true, so OnDragStart keeps the existing selection and leaves
				// the mode to Activate.
				if (!e.Cancel && listView.GesturesEnabledResolved)
				{
					this.selectionManager.OnDragStart(e.Location, true);
				}
			}

			#endregion //listView_GestureStarting

			#region GetTaper

			/// <summary>
			/// Returns a number representing the taper to implement on the throttling of the drag scroll events.
			/// </summary>
			/// <param name="location">Current location of the cursor.</param>
			/// <param name="containerBounds">The bounds of the default drag region.</param>
			/// <param name="orientation">Whether we are determining drag-height for horizontal or vertical drops.</param>
			/// <returns></returns>
			public static int GetTaper(Point location, Rectangle containerBounds, System.Windows.Forms.Orientation orientation)
			{
				// A point inside the bounds gives distance 0 and taper 0, which the caller treats
				// as "don't scroll, reset the counter".
				int distance = GetDistance(location, containerBounds, orientation);
            
				if (distance <= 0)
					return 0; // 0 = fastest.

				int screenSize = GetScreenSize(orientation);

				int taper = Infragistics.Win.Touch.GestureInfo.GetDragScrollTaper(distance, screenSize, MAX_DRAG_SCROLL_TAPER);

				return taper;
			}

			/// <summary>
			/// Distance outside the bounds along one axis only. Example: with Left 0 and Right 300,
			/// X=-20 and X=320 both give 20, and any X from 0 to 300 gives 0.
			/// </summary>
			private static int GetDistance(Point location, Rectangle bounds, System.Windows.Forms.Orientation orientation)
			{
				int distance = 0;

				switch (orientation)
				{
					case System.Windows.Forms.Orientation.Horizontal:
						if (location.X < bounds.Left)
							distance = bounds.Left - location.X;
						else if (location.X > bounds.Right)
							distance = location.X - bounds.Right;
                    
						break;
					case System.Windows.Forms.Orientation.Vertical:
						if (location.Y < bounds.Top)
							distance = bounds.Top - location.Y;
						else if (location.Y > bounds.Bottom)
							distance = location.Y - bounds.Bottom;

						break;
				}

				return distance;
			}

			private static int GetScreenSize(System.Windows.Forms.Orientation orientation)
			{
				Screen primary = Screen.PrimaryScreen;

				// Without a primary screen the area is empty and the size is 0.
				Rectangle screenArea = null != primary ? primary.WorkingArea : Rectangle.Empty;

				return orientation == System.Windows.Forms.Orientation.Horizontal
					? screenArea.Width : screenArea.Height;
			}

			#endregion //GetTaper	

			#region Activate

			/// <summary>
			/// Only decides while Inactive. Example: origin (100,100) gives a box from 92 to 108 on
			/// each axis, and location (112,101) leaves it only horizontally. If both axes can
			/// scroll, horizontal exit selects and vertical exit pans. Otherwise, exiting along a
			/// scrollable axis pans and any other exit selects. Inside the box it returns false and
			/// the state stays Inactive, so later moves retry.
			/// </summary>
			public bool Activate(UltraListView listView, Point origin, Point location)
			{
				if (this.state == State.Inactive)
				{
					Size sz = LassoSelectionManager._GestureManager.DragSize;

					sz = new Size(sz.Width / 2, sz.Height / 2);

					Rectangle rect = new Rectangle(
						origin.X - sz.Width,
						origin.Y - sz.Height,
						LassoSelectionManager._GestureManager.DragSize.Width,
						LassoSelectionManager._GestureManager.DragSize.Height);

					bool x = location.X < rect.Left || location.X > rect.Right;
					bool y = location.Y < rect.Top || location.Y > rect.Bottom;

					if (!x && !y)
						return false;

					bool canScrollY = listView.ScrollManager.CanScroll(Orientation.Vertical);
					bool canScrollX = listView.ScrollManager.CanScroll(Orientation.Horizontal);

					if (canScrollY && canScrollX)
					{
						this.SetState(x ? State.Select : State.Pan);
					}
					else if (
						(canScrollY && y)
						||
						(canScrollX && x)
						)
					{
						this.SetState(State.Pan);
					}
					else
					{
						this.SetState(State.Select);
					}
				}

				return this.state == State.Select;
			}

			public void End()
			{
				this.SetState(State.Inactive);
			}

			#endregion //Activate

			/// <summary>
			/// Inertial is entered only from a pan event flagged as inertia; End always returns the
			/// state to Inactive.
			/// </summary>
			internal enum State : int
			{
				Inactive = 0,
				Pan = 1,
				Select = 2,
				Inertial = 3
			} //State
		} //_GestureManager

		#endregion //_GestureManager (private)
    } //end class LassoSelectionManager
} // Infragistics.Win.UltraWinListView
