/*
 * Holds the list view's default keyboard map, in which each entry ties a key and its modifier keys
 * to a list-view action, gated by control states. LoadDefaultMappings builds the fixed table and
 * adds every entry to the base collection in array order. The typed indexer, GetEnumerator and
 * CopyTo each call VerifyMappingsAreLoaded before they touch the stored list.
 * CreateActionStateMappingsCollection supplies a second, separate table that pairs the navigation
 * actions with numeric state values, and the nested enumerator gives typed iteration.
 */
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public class UltraListViewKeyActionMappings : KeyActionMappingsBase
    {
        public UltraListViewKeyActionMappings() : base(50)
        {
        }

        public override void LoadDefaultMappings()
        {
            // Going by how the entries line up, the arguments are: key, action, states that must
            // be off, states that must be on, modifiers that must be up, and modifiers that must
            // be down. For example, Ctrl+Home fails the first entry because that entry forbids all
            // modifiers. It matches the third, which needs Ctrl and forbids Alt and Shift, giving
            // ActivateFirstNoSelect. Shift+Home matches the fifth only when the control also has
            // SupportsExtendedSelection.
            UltraListViewKeyActionMapping[] array = new UltraListViewKeyActionMapping[]
            {
                new UltraListViewKeyActionMapping(Keys.Home, UltraListViewAction.ActivateFirst, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.End, UltraListViewAction.ActivateLast, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Home, UltraListViewAction.ActivateFirstNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.End, UltraListViewAction.ActivateLastNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Home, UltraListViewAction.ActivateFirstRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.End, UltraListViewAction.ActivateLastRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Right, UltraListViewAction.ActivateNext, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Left, UltraListViewAction.ActivatePrevious, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Right, UltraListViewAction.ActivateNextNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Right, UltraListViewAction.ActivateNextRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Left, UltraListViewAction.ActivatePreviousNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Left, UltraListViewAction.ActivatePreviousRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection | UltraListViewStates.SupportsHorizontalItemNavigation, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Up, UltraListViewAction.ActivateAbove, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Down, UltraListViewAction.ActivateBelow, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Up, UltraListViewAction.ActivateAboveNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Down, UltraListViewAction.ActivateBelowNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Up, UltraListViewAction.ActivateAboveRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.Alt, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Down, UltraListViewAction.ActivateBelowRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.Alt, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Prior, UltraListViewAction.PageUp, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Next, UltraListViewAction.PageDown, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Prior, UltraListViewAction.PageUpNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Next, UltraListViewAction.PageDownNoSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Prior, UltraListViewAction.PageUpRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Next, UltraListViewAction.PageDownRangeSelect, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive | UltraListViewStates.SupportsExtendedSelection, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new UltraListViewKeyActionMapping(Keys.Space, UltraListViewAction.SelectItem, UltraListViewStates.ItemInEditMode | UltraListViewStates.HasCheckboxes, UltraListViewStates.ItemActive | UltraListViewStates.SupportsSelection, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.A, UltraListViewAction.SelectAllItems, UltraListViewStates.ItemInEditMode, UltraListViewStates.SupportsExtendedSelection, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Space, UltraListViewAction.ToggleItemSelectedState, UltraListViewStates.ItemInEditMode | UltraListViewStates.HasCheckboxes, UltraListViewStates.ItemActive | UltraListViewStates.SupportsSelection, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new UltraListViewKeyActionMapping(Keys.Space, UltraListViewAction.SetNextCheckStateForSelectedItems, UltraListViewStates.ItemInEditMode, UltraListViewStates.HasCheckboxes, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.F2, UltraListViewAction.EnterEditMode, UltraListViewStates.ItemInEditMode, UltraListViewStates.ItemActive, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.F2, UltraListViewAction.ExitEditModeSaveChanges, UltraListViewStates.None, UltraListViewStates.ItemInEditMode, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Return, UltraListViewAction.ExitEditModeSaveChanges, UltraListViewStates.None, UltraListViewStates.ItemInEditMode, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Escape, UltraListViewAction.ExitEditModeDiscardChanges, UltraListViewStates.None, UltraListViewStates.ItemInEditMode, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Left, UltraListViewAction.ScrollHorizontalBySmallDecrement, UltraListViewStates.ItemInEditMode|UltraListViewStates.SupportsHorizontalItemNavigation, UltraListViewStates.NeedsHorizontalScrollbar, SpecialKeys.All, SpecialKeys.None),
                new UltraListViewKeyActionMapping(Keys.Right, UltraListViewAction.ScrollHorizontalBySmallIncrement, UltraListViewStates.ItemInEditMode|UltraListViewStates.SupportsHorizontalItemNavigation, UltraListViewStates.NeedsHorizontalScrollbar, SpecialKeys.All, SpecialKeys.None)
            };

            // Entries go in one by one in table order, so index positions in the collection follow
            // the table above.
            for (int i = 0; i < array.Length; i++)
            {
                Add(array[i]);
            }
        }

        public UltraListViewKeyActionMapping this[int index]
        {
            get
            {
                // Reading goes through the same load check as the enumerator and CopyTo, so
                // indexed access and iteration see the same contents.
                VerifyMappingsAreLoaded();
                // The as cast yields null instead of throwing when the stored item is not an
                // UltraListViewKeyActionMapping.
                return GetItem(index) as UltraListViewKeyActionMapping;
            }
            set
            {
                VerifyMappingsAreLoaded();
                // The setter replaces the entry in place through the base List, so the count and
                // the order of the other entries stay as they were.
                List[index] = value;
            }
        }

        /// <summary>
        /// Because this public method returns a type with a typed Current, a foreach over this
        /// collection binds to it by pattern, and the loop variable comes back as
        /// UltraListViewKeyActionMapping without a cast.
        /// </summary>
        public UltraListViewKeyActionMappingEnumerator GetEnumerator()
        {
            VerifyMappingsAreLoaded();
            return new UltraListViewKeyActionMappingEnumerator(this);
        }

        /// <summary>
        /// Typed overload that runs the load check and then leaves the copying, with its index and
        /// bounds handling, to the base CopyTo.
        /// </summary>
        public void CopyTo(UltraListViewKeyActionMapping[] array, int index)
        {
            VerifyMappingsAreLoaded();
            base.CopyTo(array, index);
        }

        /// <summary>
        /// Lists only the sixteen plain and NoSelect navigation actions, each with the same pair of
        /// raw numeric values. The range-select, selection, edit-mode and scroll actions from the
        /// key table have no entry here.
        /// </summary>
        protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            return new KeyActionMappingsBase.ActionStateMappingsCollection(new KeyActionMappingsBase.ActionStateMapping[]
            {
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateFirst, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateLast, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateFirstNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateLastNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateNext, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivatePrevious, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateNextNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivatePreviousNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateAbove, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateBelow, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateAboveNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.ActivateBelowNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.PageUp, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.PageDown, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.PageUpNoSelect, 1L, 2L),
                new KeyActionMappingsBase.ActionStateMapping(UltraListViewAction.PageDownNoSelect, 1L, 2L)
            });
        }

        /// <summary>
        /// Walks the mappings through the shared disposable enumerator base, to which it hands the
        /// collection; this class only narrows Current to the mapping type.
        /// </summary>
        public class UltraListViewKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
        {
            public UltraListViewKeyActionMappingEnumerator(UltraListViewKeyActionMappings mappings)
              : base(mappings)
            {
            }

            /// <summary>
            /// The explicit cast throws InvalidCastException when the underlying item is not an
            /// UltraListViewKeyActionMapping, unlike the indexer's as cast, which returns null.
            /// </summary>
            public UltraListViewKeyActionMapping Current => (UltraListViewKeyActionMapping)((IEnumerator)this).Current;
        }
    }
}
