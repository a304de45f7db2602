using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A collection of ComboKeyActionMapping objects.
    /// </summary>
    public class ComboKeyActionMappings : KeyActionMappingsBase
    {
        #region Constuctor

        /// <summary>
        /// Constructor
        /// </summary>
        public ComboKeyActionMappings()
            : base(75)
        {
        }

        #endregion Constuctor

        #region Methods

        internal void InternalLoadAllActions()
        {
            ComboKeyActionMapping[] comboKeyActionMappings = new ComboKeyActionMapping[] {
                //							 Key,               Action                    , stateIn,			stateOut,		disallowedModifiers, requiredModifiers 	     
                new ComboKeyActionMapping(Keys.Up,		UltraComboAction.PrevRow,	UltraComboState.Default,		UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Down,		UltraComboAction.NextRow,	UltraComboState.Default,		UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Up,		UltraComboAction.FirstRow,	UltraComboState.Row,			UltraComboState.Default,	SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Right,		UltraComboAction.FirstRow, UltraComboState.Row | UltraComboState.HasEdit ,			UltraComboState.Default,	SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Home,		UltraComboAction.FirstRow,	UltraComboState.Default,		UltraComboState.IsDroppedDown,	SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.End,		UltraComboAction.LastRow,	UltraComboState.Default,		UltraComboState.IsDroppedDown,	SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Right,		UltraComboAction.NextRow,	UltraComboState.HasEdit,UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Left,		UltraComboAction.PrevRow,	UltraComboState.HasEdit,UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.PageUp,	UltraComboAction.PageUp,	UltraComboState.Default,		UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.PageDown,	UltraComboAction.PageDown,	UltraComboState.Default,		UltraComboState.Row,   SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Escape,	UltraComboAction.CloseDropdown,	UltraComboState.Default,         UltraComboState.IsDroppedDown, SpecialKeys.None,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.F4,	UltraComboAction.ToggleDropdown,	UltraComboState.Default,    UltraComboState.Default,          SpecialKeys.None,SpecialKeys.None)
            };

            // Clear runs first so that loading again replaces the mappings instead of appending
            // duplicates.
            this.Clear();
            for (int index = 0; index < comboKeyActionMappings.Length; index++)
            {
                Add(comboKeyActionMappings[index]);
            }
        }
        ///		<summary>
        ///		Adds default mappings to the collection.
        ///		</summary>
        public override void LoadDefaultMappings()
        {
            // Each row is read only when the combo's current state contains stateIn and excludes
            // stateOut. No disallowed modifier may be down, and every required modifier must be.
            // Every entry forbids Alt or needs it, except Home and End, which forbid both Alt and
            // Ctrl, so plain keys and Alt+Up/Down never collide.
            ComboKeyActionMapping[] comboKeyActionMappings = new ComboKeyActionMapping[] {
                //							 Key,               Action                    , stateIn,			stateOut,		disallowedModifiers, requiredModifiers 	     
                new ComboKeyActionMapping(Keys.Up,		UltraComboAction.PrevRow,	UltraComboState.ValueProvidedByCheckedItemList,		UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Down,		UltraComboAction.NextRow,	UltraComboState.ValueProvidedByCheckedItemList,		UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Up,		UltraComboAction.FirstRow,	UltraComboState.Row,			UltraComboState.Default,	SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Down,		UltraComboAction.FirstRow,	UltraComboState.Row,			UltraComboState.Default,	SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Right,		UltraComboAction.FirstRow, UltraComboState.Row | UltraComboState.HasEdit ,			UltraComboState.Default,	SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Left,		UltraComboAction.FirstRow, UltraComboState.Row | UltraComboState.HasEdit, UltraComboState.Default, SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Home,		UltraComboAction.FirstRow,	UltraComboState.Default,		UltraComboState.IsDroppedDown,	SpecialKeys.AltCtrl,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.End,		UltraComboAction.LastRow,	UltraComboState.Default,		UltraComboState.IsDroppedDown,	SpecialKeys.AltCtrl,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Right,		UltraComboAction.NextRow,	UltraComboState.HasEdit,UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Left,		UltraComboAction.PrevRow,	UltraComboState.HasEdit,UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.PageUp,	UltraComboAction.PageUp,	UltraComboState.ValueProvidedByCheckedItemList,		UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.PageDown, UltraComboAction.PageDown,	UltraComboState.ValueProvidedByCheckedItemList,		UltraComboState.Row,   SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Escape,	UltraComboAction.CloseDropdown,	UltraComboState.Default,         UltraComboState.IsDroppedDown, SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Return,	UltraComboAction.CommitSelectionForSuggestMode,	UltraComboState.Default,         UltraComboState.IsDroppedDownInSuggestMode, SpecialKeys.Alt, SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Return,	UltraComboAction.CloseDropdown,	UltraComboState.Default,         UltraComboState.IsDroppedDown, SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.F4,	UltraComboAction.ToggleDropdown,	UltraComboState.Default,    UltraComboState.Default,          SpecialKeys.Alt,SpecialKeys.None),
                new ComboKeyActionMapping(Keys.Up,	UltraComboAction.ToggleDropdown,	UltraComboState.Default,    UltraComboState.Default,          SpecialKeys.None,SpecialKeys.Alt),
                new ComboKeyActionMapping(Keys.Down,	UltraComboAction.ToggleDropdown,	UltraComboState.Default,    UltraComboState.Default,          SpecialKeys.None,SpecialKeys.Alt)
            };

            // Existing mappings are not cleared here, so calling this twice adds every entry
            // twice.
            for (int index = 0; index < comboKeyActionMappings.Length; index++)
                Add(comboKeyActionMappings[index]);
        }

        /// <summary>
        /// Copies the ComboKeyActionMapping objects to the array starting at the specified index.        
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The starting index value.</param>        
        public void CopyTo(ComboKeyActionMapping[] array, int index)
        {
            // Each public accessor loads the mappings on first use, so the collection is never
            // seen empty before its defaults are in.
            this.VerifyMappingsAreLoaded();
            base.CopyTo(array, index);
        }

        protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // This is the table that pairs each action with the state it requires and the state it
            // forbids. CommitSelectionForSuggestMode has no entry here, though LoadDefaultMappings
            // maps it.
            return new KeyActionMappingsBase.ActionStateMappingsCollection(
                new KeyActionMappingsBase.ActionStateMapping[] {
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.PrevRow, (long)UltraComboState.Default, (long)UltraComboState.Row),					               
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.NextRow, (long)UltraComboState.Default, (long)UltraComboState.Row),					               
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.FirstRow, (long)UltraComboState.Default, (long)UltraComboState.Default),					               
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.LastRow, (long)UltraComboState.Default, (long)UltraComboState.Default),
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.PageUp, (long)UltraComboState.Default, (long)UltraComboState.Row),					               
                new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.PageDown, (long)UltraComboState.Default, (long)UltraComboState.Row),					               
				new KeyActionMappingsBase.ActionStateMapping( UltraComboAction.CloseDropdown, (long)UltraComboState.Default, (long)UltraComboState.IsDroppedDown),
                new KeyActionMappingsBase.ActionStateMapping(UltraComboAction.ToggleDropdown, (long)UltraComboState.Default, (long)UltraComboState.Default)
            });
        }

        #endregion Methods

        #region Indexer

        /// <summary>
        /// Retrieves an ComboKeyActionMapping object from the collection with a given index.
        /// </summary>
        public ComboKeyActionMapping this[int index]
        {
            get
            {
                this.VerifyMappingsAreLoaded();
                return (ComboKeyActionMapping)this.GetItem(index);
            }
            set
            {
                this.VerifyMappingsAreLoaded();
                // The setter writes straight into the list without checking the type, so any
                // object can be stored even though the getter casts to ComboKeyActionMapping.
                this.List[index] = value;
            }
        }

        #endregion Indexer

        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator which can be used to iterate through the ComboKeyActionMapping objects of the collection
        /// </summary>
        /// <returns>A ComboKeyActionMappingEnumerator.</returns>
        public ComboKeyActionMappingEnumerator GetEnumerator()
        {
            this.VerifyMappingsAreLoaded();

            return new ComboKeyActionMappingEnumerator(this);
        }
        #endregion GetEnumerator

        #region ComboKeyActionMappingEnumerator

        /// <summary>
        /// The class used for iterating through the mappings in the collection.
        /// </summary>
        public class ComboKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Constructor - initializes the enumerator with the collection of mappings over which iterate.
            /// </summary>
            /// <param name="mappings"></param>
            public ComboKeyActionMappingEnumerator(ComboKeyActionMappings mappings)
                : base(mappings)
            {
            }

            /// <summary>
            /// The current item in the collection.
            /// </summary>
            public new ComboKeyActionMapping Current
            {
                get
                {
                    return (ComboKeyActionMapping)(((IEnumerator)this).Current);
                }
            }

        }
        #endregion ComboKeyActionMappingEnumerator
    }

    /// <summary>
    /// Provides touch gesture support for the grid and the combo.
    /// </summary>
    internal static class GestureConsumer
    {
        /// <summary>
        /// Converts an item count to the number of scroll units. Called when the user is panning using inertia.
        /// </summary>
        /// <param name="containerElement">UIElement that is scrolling.</param>
        /// <param name="orientation">Orientation in which the user wants to pan, either horizontally or vertically.</param>
        /// <param name="items">Number of items the user wants to pan by.</param>
        /// <returns>The number of scroll units</returns>
        public static int ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
        {
            // Always check for null first
            if (containerElement == null)
                return items;

            // Panning by inertia moves one item per scroll unit, so a request for 10 items
            // scrolls 10 units. The orientation is not consulted.
            int scrollUnit = 1;
            return items / scrollUnit;
        }


        /// <summary>
        /// Converts pixels to the number of scroll units. Called when the user is panning using inertia.
        /// </summary>
        /// <param name="layout">UltraCombo Layout to which the scroll applies.</param>
        /// <param name="containerElement">UIElement that is scrolling.</param>
        /// <param name="orientation">Orientation in which the user wants to pan, either horizontally or vertically.</param>
        /// <param name="pixels">Number of pixels the user wants to pan by.</param>
        /// <returns>The number of scroll units</returns>
        public static int ConvertPixelsToScrollUnits(UltraGridLayout layout, UIElement containerElement, Orientation orientation, int pixels)
        {
            // Always check for null first
            if (containerElement == null)
                return pixels;

            int scrollUnit = 1;

            // Card views scroll differently from row views, so the card area is checked before the
            // general horizontal and row height rules below.
            CardAreaUIElement cardAreaUI = containerElement as CardAreaUIElement;

            if (cardAreaUI != null)
            {
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        {
                            UltraGridBand band = containerElement.GetContext(typeof(UltraGridBand)) as UltraGridBand;
                            int cardWidth = band.CardWidthResolved;
                            // A horizontal pan in a card area moves a quarter of a card per unit.
                            // With a card width of 200 the unit is 50 pixels, so a 120 pixel pan
                            // gives 2 units. Math.Max keeps the divisor at 1 or more when the card
                            // width is under 4.
                            scrollUnit = Math.Max(cardWidth / 4, 1);
                            return pixels / scrollUnit;
                        }

                    case Orientation.Vertical:
                        // A vertical pan in a card area doubles the pixel count rather than
                        // dividing it.
                        return pixels * 2;
                }
            }

            if (orientation == Orientation.Horizontal)
            {
                // Outside a card area a horizontal pan moves 30 pixels per unit, so 95 pixels
                // gives 3 units.
                scrollUnit = Math.Max(30, 1);
                return pixels / scrollUnit;
            }

            // A vertical pan over rows moves one row per unit, measured by band zero's row height.
            // With 20 pixel rows, a 65 pixel pan gives 3 units. Clamping the height to at least 1
            // avoids division by zero when the height resolves to 0.
            int rowHeightUnit = layout.BandZero.RowHeightResolved;
            
            rowHeightUnit = Math.Max(rowHeightUnit, 1);

            return pixels / rowHeightUnit;
        }


        /// <summary>
        /// Returns information about the gesture, such as scroll bars that are potential targets and the supported modes of the gesture.
        /// </summary>
        /// <param name="layout">Layout to query.</param>
        /// <param name="clientPos">Client location of the gesture.</param>
        /// <returns>Scrollbar information for the gesture.</returns>
        public static GestureInfo GetGestureInfo(UltraGridLayout layout, Point clientPos)
        {
            GestureInfo gestureInfo = null;

            UIElement uiElement = layout.UIElement;

            UIElement element = uiElement == null ? null : uiElement.ElementFromPoint(clientPos);

            GestureModes gestureModes = GestureModes.All;
            UIElement containerElement = null;
            CardAreaUIElement cardAreaElement = null;

            // walk up the ui element tree to find the element that scrolls
            for (; element != null; element = element.Parent)
            {
                // Once any element on the path up from the touch point refuses gestures, the whole
                // gesture is disabled. The walk stops there, and the container found so far is
                // still passed on.
                if (!GestureInfo.CanStartGesture(element))
                {
                    gestureModes = GestureModes.None;
                    break;
                }

                // The card area is checked before the row/column intersection, and the walk stops
                // at the innermost of the two. A card area therefore takes its own scroll bars
                // instead of the region's.
                cardAreaElement = element as CardAreaUIElement;
                if (cardAreaElement != null)
                {
                    containerElement = cardAreaElement;
                    break;
                }

                containerElement = element as RowColRegionIntersectionUIElement;
                if (containerElement != null)
                    break;
            }

            ScrollBarInfo hScrollBarInfo = null;
            ScrollBarInfo vScrollBarInfo = null;

            if (cardAreaElement != null)
            {
                hScrollBarInfo = cardAreaElement.HScrollBarInfo;
                vScrollBarInfo = cardAreaElement.VScrollBarInfo;
            }
            else
            {
                // With no container found, both regions stay null, so neither scroll bar becomes a
                // target.
                RowScrollRegion rowScrollRegion = containerElement == null ? null : containerElement.GetContext(typeof(RowScrollRegion)) as RowScrollRegion;
                ColScrollRegion colScrollRegion = containerElement == null ? null : containerElement.GetContext(typeof(ColScrollRegion)) as ColScrollRegion;

                hScrollBarInfo = colScrollRegion == null ? null : colScrollRegion.ScrollBarInfo;
                vScrollBarInfo = rowScrollRegion == null ? null : rowScrollRegion.ScrollBarInfo;
            }

            // if the scrollbar isn't enabled then skip it
            if (hScrollBarInfo != null && !hScrollBarInfo.EnabledResolved)
                hScrollBarInfo = null;

            if (vScrollBarInfo != null && !vScrollBarInfo.EnabledResolved)
                vScrollBarInfo = null;

            // The gesture info is always created, even when no container was found or the gesture
            // modes are None. Callers receive an object, never null.
            gestureInfo = new GestureInfo(hScrollBarInfo, vScrollBarInfo, gestureModes, containerElement);

            return gestureInfo;
        }

        /// <summary>
        /// Handles a drag-selection gesture.
        /// </summary>
        /// <param name="selected">Contains the existing selection that takes place before the gesture is started.</param>
        /// <param name="containerElement">Element in which the gesture takes place.</param>
        /// <param name="modifierKeys">Any modifier keys.</param>
        /// <param name="initialSelection">Returns the initial selected items.</param>
        /// <param name="selectableItemType">Returns the type of item that can be selected.</param>
        /// <returns></returns>
        public static bool StartDragSelection(Selected selected, UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType)
        {
            // The out values are set first so they are defined on the early false return. There,
            // initialSelection stays null.
            selectableItemType = typeof(UltraGridRow);
            initialSelection = null;

            if (selected == null)
                return false;

            List<ISelectableItem> selectedItems = new List<ISelectableItem>();
            initialSelection = selectedItems;

            bool ctrlDown = (modifierKeys & Keys.Control) == Keys.Control;

            SelectedRowsCollection selectedRows = selected.Rows;

            // Without Ctrl a drag starts a new selection, so the existing one is cleared and the
            // initial selection is empty. With Ctrl the selected rows are kept and reported as the
            // starting point.
            if (!ctrlDown)
            {
                // if the control key is not down then the gesture will 
                // clear all selected rows and notify so
                selected.ClearAllSelected();
            }
            else if (selectedRows.Count > 0)
            {
                // Only rows are carried over, which matches the row type reported in
                // selectableItemType.
                foreach (UltraGridRow row in selectedRows)
                    selectedItems.Add(row);
            }

            return true;
        }

        /// <summary>
        /// Indicates if the grid supports gestures. Gestures are disabled if, for example, the grid is disabled.
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <returns></returns>
        public static bool SupportsGestures(UltraGridBase grid)
        {
            return grid.Enabled;
        }

        /// <summary>
        /// Indicates if the grid supports press and hold gestures, in some cases - there might be no press and hold. For example, if there are no scrollbars or if the touch points near a section boundary.
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <param name="activeCell">Active cell - could be null.</param>
        /// <param name="clientPos">Client point in grid's client area coordinates.</param>
        /// <remarks>
        /// <para class="body">This method can be no-op. Return true if you don't want to perform additioal validation. OnGestureStarting will be called regardless of the return value.</para>
        /// </remarks>
        /// <returns></returns>
        public static bool SupportsPressAndHold(UltraGridBase grid, UltraGridCell activeCell, Point clientPos)
        {
            // Press and hold is refused while a cell is being edited, so the editor keeps the
            // touch.
            if (activeCell != null && activeCell.IsInEditMode)
                return false;

            Control dropDownControl = DropDownManager.GetCurrentDropDownControl(grid);

            // A drop-down other than the grid itself that is open also blocks press and hold. When
            // the grid is itself the drop-down, press and hold is allowed.
            if (dropDownControl != null && dropDownControl != grid)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the set of possible gesture actions that can be taken at given client coordinates.
        /// </summary>
        /// <param name="containerElement">Element that is being panned.</param>
        /// <param name="clientPos">Client location of the gesture.</param>
        /// <returns>Actions that this conceptual container supports.</returns>
        public static SupportedPanningActions GetSupportedPanningActions(UIElement containerElement, Point clientPos)
        {
            SupportedPanningActions supportedActions = SupportedPanningActions.None;

            if (containerElement == null)
                return supportedActions;

            CardAreaUIElement cardAreaUIElem = containerElement as CardAreaUIElement;

            if (cardAreaUIElem != null)
            {
                // A card area offers horizontal panning only, and only when its horizontal scroll
                // bar is enabled. Vertical panning is never offered for cards.
                if (cardAreaUIElem.hScrollBarInfo != null && cardAreaUIElem.hScrollBarInfo.EnabledResolved)
                    supportedActions |= SupportedPanningActions.HorizontalScrolling;
            }
            else
            {
                ColScrollRegion colScrollRegion = containerElement.GetContext(typeof(ColScrollRegion)) as ColScrollRegion;
                RowScrollRegion rowScrollRegion = containerElement.GetContext(typeof(RowScrollRegion)) as RowScrollRegion;

                if (colScrollRegion != null &&
                    colScrollRegion.ScrollBarInfo.EnabledResolved)
                {
                    supportedActions |= SupportedPanningActions.HorizontalScrolling;
                }

                if (rowScrollRegion != null  &&
                    rowScrollRegion.ScrollBarInfo.EnabledResolved)
                {
                    supportedActions |= SupportedPanningActions.VerticalScrolling;
                }
            }

            // Drag selection is added for every container that is not null, whatever the scroll
            // bars allow.
            supportedActions |= SupportedPanningActions.DragSelection;

            return supportedActions;
        }

        /// <summary>
        /// Ignores any modifier keys.
        /// </summary>
        /// <param name="eventArgs">Additional details about the gesture event.</param>
        /// <returns>True if the gesture was handled, false otherwise.</returns>
        public static bool PerformDefaultAction(GestureEventArgs eventArgs)
        {
            // No default gesture action is taken, so every gesture is reported as unhandled.
            bool handled = false;

            return handled;
        }

        /// <summary>
        /// Called when a low level touch message occurrs and a gesture is about to start. This event is reserved for future use and will be called prior to GestureQueryStatus.
        /// This event allows a component to perform simple operations in response to a new multitouch gesture before GestureQueryStatus event is raise. For example,
        /// an active inplace editor may be closed.
        /// </summary>
        /// <param name="grid">Grid for which gesture is started.</param>
        /// <param name="dropDownControl">Object reference to the current dropDownControl. May be null if there is no current dropDownControl.</param>
        /// <param name="activeCell">Active cell. MyBe null.</param>
        /// <param name="gesture">Object representing a gesture prior to receiving any messages.</param>
        public static void StartGesture(UltraGridBase grid, Control dropDownControl, UltraGridCell activeCell, Gesture gesture)
        {
            // Any cell edit ends before the gesture begins, so panning does not move an open
            // editor away from its cell.
            grid.DisplayLayout.ExitEditModeHelper(true, true);

            Control current = DropDownManager.GetCurrentDropDownControl(grid);

            // Open drop-downs are closed except for the grid itself and the drop-down passed in by
            // the caller. That control is the one the gesture belongs to.
            if (current != null && current != grid && current != dropDownControl)
                DropDownManager.CloseDropDown(grid);
        }

        /// <summary>
        /// Converts the GestureEventId to the grid specific value.
        /// </summary>
        /// <param name="gestureEventId">GestureEventId to be converted</param>
        /// <returns>GesteventId converted to grid GridEventId.</returns>
        internal static GridEventIds ToGridEventId(GestureEventIds gestureEventId)
        {
            // A gesture id with no case here falls back to MouseEnterElement rather than throwing,
            // so callers must not treat that result as a real gesture id.
            GridEventIds gridEventId = GridEventIds.MouseEnterElement;

            switch (gestureEventId)
            {
                case GestureEventIds.GestureQueryStatus:
                    gridEventId = GridEventIds.GestureQueryStatus;
                    break;

                case GestureEventIds.GestureStarting:
                    gridEventId = GridEventIds.GestureStarting;
                    break;

                case GestureEventIds.PanGesture:
                    gridEventId = GridEventIds.PanGesture;
                    break;

                case GestureEventIds.ZoomGesture:
                    gridEventId = GridEventIds.ZoomGesture;
                    break;

                case GestureEventIds.RotateGesture:
                    gridEventId = GridEventIds.RotateGesture;
                    break;

                case GestureEventIds.PressAndTapGesture:
                    gridEventId = GridEventIds.PressAndTapGesture;
                    break;

                case GestureEventIds.TwoFingerTapGesture:
                    gridEventId = GridEventIds.TwoFingerTapGesture;
                    break;

                case GestureEventIds.PressAndHoldGesture:
                    gridEventId = GridEventIds.PressAndHoldGesture;
                    break;

                case GestureEventIds.GestureCompleted:
                    gridEventId = GridEventIds.GestureCompleted;
                    break;
            }

            return gridEventId;
        }


        /// <summary>
        /// Converts the GestureEventId to the combo specific value.
        /// </summary>
        /// <param name="gestureEventId">GestureEventId to be converted</param>
        /// <returns>GesteventId converted to grid ComboEventId.</returns>
        internal static ComboEventIds ToComboEventId(GestureEventIds gestureEventId)
        {
            // A gesture id with no case here falls back to MouseEnterElement. This matches the
            // fallback in ToGridEventId.
            ComboEventIds comboEventId = ComboEventIds.MouseEnterElement;

            switch (gestureEventId)
            {
                case GestureEventIds.GestureQueryStatus:
                    comboEventId = ComboEventIds.GestureQueryStatus;
                    break;

                case GestureEventIds.GestureStarting:
                    comboEventId = ComboEventIds.GestureStarting;
                    break;

                case GestureEventIds.PanGesture:
                    comboEventId = ComboEventIds.PanGesture;
                    break;

                case GestureEventIds.ZoomGesture:
                    comboEventId = ComboEventIds.ZoomGesture;
                    break;

                case GestureEventIds.RotateGesture:
                    comboEventId = ComboEventIds.RotateGesture;
                    break;

                case GestureEventIds.PressAndTapGesture:
                    comboEventId = ComboEventIds.PressAndTapGesture;
                    break;

                case GestureEventIds.TwoFingerTapGesture:
                    comboEventId = ComboEventIds.TwoFingerTapGesture;
                    break;

                case GestureEventIds.PressAndHoldGesture:
                    comboEventId = ComboEventIds.PressAndHoldGesture;
                    break;

                case GestureEventIds.GestureCompleted:
                    comboEventId = ComboEventIds.GestureCompleted;
                    break;
            }

            return comboEventId;
        }

        /// <summary>
        /// The value is converted by member name, not by number. This only works while the
        /// destination enum declares a member spelled the same way.
        /// </summary>
        internal static Enum ConvertGestureEventId(Enum value, Type destinationType)
        {
            if (destinationType.IsEnum && value != null)
            {
                string valueName = value.ToString();
                if (Enum.IsDefined(destinationType, valueName))
                {
                    return (Enum)Enum.Parse(destinationType, valueName);
                }
            }

            // When the destination is not an enum, the value is null, or no member matches, the
            // input is returned unchanged in its original enum type.
            return value;
        }
    }
}
