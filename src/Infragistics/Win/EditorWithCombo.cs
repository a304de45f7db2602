using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection.Emit;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win;
using Accessible = System.Windows.Forms.AccessibleObject;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
    /// <summary>
    /// An editor with support for combo's.
    /// </summary>
    /// <remarks>
    /// <para class="body"><b><u>Miscellaneous Info:</u></b></para>
    /// <para class="body">A LabelEditor that uses this editor to edit its value will automatically support a value list that 
    /// has been applied to that element.</para>
    /// </remarks>
    public class EditorWithCombo : EditorWithText, IValueListOwner, IMRUListProvider, IEmbeddableTextBoxListener, ICloneable
    {
        #region Member Variables

        /// <summary>
        /// Width reported by GetSize when sizeInfo.Full is false; padding, border allowances, the
        /// button width and a final 2 pixels are then added on top of it.
        /// </summary>
        private const int idealComboWidth = 121;
        /// <summary>
        /// Default for keyboardSearchInterval. PerformKeyboardSearch compares it with differences
        /// of Environment.TickCount values, so it counts milliseconds: keys typed within this gap
        /// extend the search string, and later keys start a new one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int KEYBOARD_SEARCH_INTERVAL = 1000;

        /// <summary>
        /// Side of the drop-down button. The UI Automation stub treats Default as Right, and the
        /// accessible object places the button first only for Left, so Default acts as
        /// right-aligned in both trees.
        /// </summary>
        private ButtonAlignment			buttonAlignment;
		/// <summary>
		/// Never makes IsDropDownButtonAligned report false for both sides, which removes the
		/// button from the UI Automation child navigation order; the setter dirties the edited
		/// element's children.
		/// </summary>
		private ButtonDisplayStyle		buttonDisplayStyle = ButtonDisplayStyle.Always;
		/// <summary>
		/// Gates MRU support: IMRUListProvider.SupportsMRUList returns it outside suggest modes,
		/// and OnAfterEnterEditMode registers this editor as the list's MRU provider only when it
		/// is true.
		/// </summary>
		private bool					hasMRUList = false;
		/// <summary>
		/// Stored and copied by InitializeFrom; the setter refuses DrawMode.Normal.
		/// </summary>
		private DrawMode				drawMode = DrawMode.OwnerDrawVariable;
		/// <summary>
		/// Backing list for the MRU items, newest first. Created on demand by InternalMRUList, set
		/// to null by assigning a null MRUList, and replaced by ValidateMRUListContents.
		/// </summary>
		private System.Collections.ArrayList	mruList = null;
        /// <summary>
        /// Upper bound on MRU entries, enforced when the bound changes, when a committed item is
        /// inserted, and while ValidateMRUListContents rebuilds the list.
        /// </summary>
        private int						maxMRUItems = 10;
        /// <summary>
        /// True only while DoDropDown runs, so IValueListOwner.OnSelectedItemChanged ignores
        /// selection changes made while the list is being opened.
        /// </summary>
        private bool					isDroppingDown = false;
		/// <summary>
		/// Set around programmatic selection and value changes; OnTextChanged,
		/// OnSelectedItemChanged and the checked-list handler skip raising ValueChanged or
		/// SelectionChanged while it is true.
		/// </summary>
		private bool					suppressEventFiring = false;
		/// <summary>
		/// Key code of the last key down; ProcessAutoComplete reads it on the following text change
		/// to tell Back or Delete apart from typing.
		/// </summary>
		private Keys					lastKeyDown;
        /// <summary>
        /// Read by DoCloseUp for the DropDown style: when false, the text box is not given focus
        /// after the list closes.
        /// </summary>
        private bool					setFocusToEditControlOnCloseUp = true;
        /// <summary>
        /// Set when MRUList is assigned outside edit mode, because ValidateMRUListContents needs a
        /// value list; OnAfterEnterEditMode validates the list and clears this flag.
        /// </summary>
        private bool					mruListChanged = false;  

        /// <summary>
        /// True while DoCloseUp closes the list, so IValueListOwner.OnCloseUp does not call CloseUp
        /// again in response to that same close.
        /// </summary>
        private bool					dontProcessIValueListOwnerCloseUp = false;
        /// <summary>
        /// Lower-cased characters typed so far for PerformKeyboardSearch; emptied when the interval
        /// lapses, when it holds a lone carriage return, and on entering edit mode.
        /// </summary>
        private string					keyboardSearchString = string.Empty;
        /// <summary>
        /// Environment.TickCount of the last key handled by PerformKeyboardSearch; 0 until the
        /// first search.
        /// </summary>
        private int						lastKeystrokeTimeStamp = 0;
		/// <summary>
		/// Value-list index recorded by OnSelectedItemChanged and by Return handling; Return falls
		/// back to it when no drop-down row is highlighted.
		/// </summary>
		private int						lastSelectedItemIndex = -1;
        /// <summary>
        /// Milliseconds allowed between keys of one keyboard search; the property setter rejects
        /// zero and negative values.
        /// </summary>
        private int                     keyboardSearchInterval = EditorWithCombo.KEYBOARD_SEARCH_INTERVAL;

        /// <summary>
        /// Fallback scroll bar look; the ScrollBarLook getter prefers the owner's look while
        /// editing.
        /// </summary>
        private Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = null;

        /// <summary>
        /// Created on first read of AutoCompleteModeInfo; FilteredItems and
        /// OnSelectionChangeCommitted test the field for null so they do not create it.
        /// </summary>
        private EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = null;
        /// <summary>
        /// Set while OnTextChanged evaluates the data filter so that GetSelectedIndex, if reached
        /// during that conversion, does not overwrite EditorValue with the edit text.
        /// </summary>
        private bool                    doNotSynchEditorValueInGetSelectedIndex = false;
        /// <summary>
        /// Exposed through AutoCompleteIgnoreDiacritics and copied by InitializeFrom.
        /// </summary>
        private bool                    autoCompleteIgnoreDiacritics = false;
        
        /// <summary>
        /// Event that gets fired when a new SelectedItemIndex and/or value is selected by end user. 
        /// </summary>
        /// <remarks>
        /// The SelectionChangeCommitted event is fired when a new SelectedItemIndex and/or value is 
        /// selected in ether text box portion or drop down portion of this editor. This even is 
        /// fired only when user commits the data.
        /// </remarks>
        [LocalizedDescription("LD_EditorWithCombo_E_SelectionChangeCommitted")]
        public event System.EventHandler SelectionChangeCommitted;

        /// <summary>
        /// Trigger reported by the next SelectionChangeCommitted raised from
        /// IValueListOwner.OnSelectionChangeCommitted; null there means MouseClick, and it is
        /// cleared after each use.
        /// </summary>
        private System.Nullable<SelectionChangeCommittedTrigger> lastSelectionChangeCommittedTrigger = null;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Creates a new EditorWithCombo without a default owner.
        /// </summary>
        public EditorWithCombo() : this(null)
        {
        }

        /// <summary>
        /// Creates a new EditorWithCombo with the specified default owner.
        /// </summary>
        /// <param name="defaultOwner">The default owner of the editor.</param>
        public EditorWithCombo(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
        {
            this.EditorSharedObjectName = "EditorWithCombo";
        }

        #endregion //Constructors

        #region CreateUIAutomationProvider
        /// <summary>
        /// For internal use only
        /// </summary>
        public override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(
            Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent, 
            Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot, 
            EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Each call builds a new provider stub bound to this editor and the given owner and
            // context.
            return new EditorWithCombo.EditorWithComboUIAProviderStub(parent, fragmentRoot, this, owner, ownerContext);
        } 
        #endregion //CreateUIAutomationProvider

        #region EditorWithComboUIAProviderStub

        /// <summary>
        /// Represents an embeddable editor element
        /// </summary>
        public class EditorWithComboUIAProviderStub :
            Infragistics.Win.EditorWithText.EditorWithTextUIAProviderStub,
            System.Windows.Automation.Provider.IExpandCollapseProvider,
            System.Windows.Automation.Provider.IItemContainerProvider,
            System.Windows.Automation.Provider.ISelectionProvider
        {
            #region Constructor
            /// <summary>
            /// Internal, so the stub is created only through CreateUIAutomationProvider.
            /// </summary>
            internal EditorWithComboUIAProviderStub(
                Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent,
                Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot,
                EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
                : base(parent, fragmentRoot, editor, editorOwner, editorOwnerContext) { }
            #endregion //Constructor

            #region GetChildProviderFromUIElement
            /// <summary>
            /// Returns the child provider stub that corresponds to the specified child UIElement
            /// that should be part of this providers UIAutomation tree.
            /// </summary>
            /// <param name="element">UIElement descendant of this provider's UIElement</param>
            /// <returns>A child provider stub that corresponds to the specified child UIElement</returns>
            protected override Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
            {
                // Any element inside the drop-down button maps to the one cached button stub, so
                // the button's sub-elements never appear as separate automation children.
                if (null != element.GetAncestor(typeof(EditorWithComboDropDownButtonUIElement)))
                    return this.DropDownButtonStub;
                return base.GetChildProviderFromUIElement(element);
            }
            #endregion //GetChildProviderFromUIElement

            #region GetChildUIElement
            /// <summary>
            /// For internal use only
            /// </summary>
            protected internal override UIElement GetChildUIElement(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub child)
            {
                // Reverse of GetChildProviderFromUIElement: the button stub resolves to the button
                // element found under this provider's element, or to null when there is no
                // element.
                if (child is EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub)
                {
                    UIElement labelElement = this.UIElement;
                    if (null != labelElement)
                        return labelElement.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement));
                    return null;
                }

                return base.GetChildUIElement(child);
            }
            #endregion //GetChildUIElement

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation ControlType property. 
            /// </summary>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                // Reports the combo box type, matching the expand/collapse, selection and item
                // container patterns this stub implements.
                return System.Windows.Automation.ControlType.ComboBox;
            }
            #endregion //GetControlType

            #region GetFirstChild

            /// <summary>
            /// Returns the first child stub for this provider stub.
            /// </summary>
            /// <returns>First child stub for this provider stub</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // Child order is: the button when left-aligned, the text children from the base,
                // the button when right-aligned, then the value list.
                if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                    return this.DropDownButtonStub.Provider;
                return base.GetFirstChild();
            }

            #endregion //GetFirstChild

            #region GetLastChild

            /// <summary>
            /// Returns the last child stub for this provider stub.
            /// </summary>
            /// <returns>Last child stub for this provider stub</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                // The ValueListStub getter builds the stub on first access, so the value list is
                // returned as the last child.
                if (null != this.ValueListStub)
                    return this.valueListStub.Provider;
                else if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                    return this.DropDownButtonStub.Provider;
                return base.GetLastChild();
            }
            #endregion //GetLastChild

            #region NavigateChildren
            /// <summary>
            /// Returns the next child of the specified provider stub.
            /// </summary>
            /// <param name="childStub">Child provider stub to return the next stub from</param>
            /// <param name="forward">Indicates whether to navigate in a forward direction</param>
            /// <returns>The next stub after the specified childStub or null if it is the first or last.</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(
                Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                // Walks the order described in GetFirstChild. Example with a right-aligned button
                // and base children T1, T2: forward from T2 finds no base sibling and returns the
                // button, forward from the button returns the value list, and backward from the
                // value list returns the button.
                EmbeddableEditorUIAProviderStub.IEditorChild child = childStub as EmbeddableEditorUIAProviderStub.IEditorChild;
                if (null != child)
                {
                    EmbeddableEditorUIAProviderStub.EditorChildType childType = child.ChildTypeResolved;
                    switch (childType)
                    {
                        // A left-aligned button has nothing before it and the first base child
                        // after it; otherwise the last base child precedes it and the value list
                        // follows.
                        case EditorChildType.DropDownButton:
                            if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                            {
                                if (!forward)
                                    return null;
                                return base.GetFirstChild();
                            }
                            else if (!forward)
                                return base.GetLastChild();
                            else
                                return this.ValueListStub.Provider;

                        // The value list is always last, so only backward navigation moves, to a
                        // right-aligned button or else to the last base child.
                        case EditorChildType.ValueList:
                            if (forward)
                                return null;
                            else if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                                return this.DropDownButtonStub.Provider;
                            return base.GetLastChild();

                        // Base children navigate among themselves first; at the ends, forward
                        // leaves to the right-aligned button or the value list, and backward
                        // leaves to a left-aligned button or returns null.
                        default:
                            System.Windows.Automation.Provider.IRawElementProviderFragment nextStub = base.NavigateChildren(childStub, forward);

                            if (null != nextStub)
                                return nextStub;

                            if (forward)
                            {
                                if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                                    return this.DropDownButtonStub.Provider;
                                return this.ValueListStub.Provider;
                            }
                            if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                                return this.DropDownButtonStub.Provider;
                            return null;
                    }
                }
                // Stubs that are not editor children have no siblings in this order.
                return null;
            }
            #endregion //NavigateChildren

            #region IsDropDownButtonAligned
            /// <summary>
            /// Indicates if the drop down button is displayed and aligned on the specified edge of the associated editor.
            /// </summary>
            /// <param name="alignment">Edge of the editor to check the display and alignment for</param>
            /// <returns>True if the editor's drop down button is set to be displayed at the specified alignment; otherwise false</returns>
            protected bool IsDropDownButtonAligned(ButtonAlignment alignment)
            {
                // Example: ButtonAlignment Default with ButtonDisplayStyle Always resolves to
                // Right, so this is true for Right and false for Left; with Never it is false for
                // both.
                EditorWithCombo editorWithCombo = this.EditorWithCombo;
                if (editorWithCombo.ButtonDisplayStyle == ButtonDisplayStyle.Never)
                    return false;
                ButtonAlignment actual = editorWithCombo.ButtonAlignment;
                if (ButtonAlignment.Default == actual)
                    actual = ButtonAlignment.Right;

                return actual == alignment;
            }
            #endregion //IsDropDownButtonAligned

            #region DropDownButtonStub
            /// <summary>
            /// Created once per provider, so repeated navigation returns the same stub instance.
            /// </summary>
            private EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub DropDownButtonStub
            {
                get
                {
                    if (null == this.dropDownButtonStub)
                        this.dropDownButtonStub = new EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub(this, this.FragmentRootStub);

                    return this.dropDownButtonStub;
                }
            }
            #endregion //DropDownButtonStub

            #region EditorWithCombo
            /// <summary>
            /// Null when the provider was built for an editor of another type.
            /// </summary>
            private EditorWithCombo EditorWithCombo
            {
                get { return this.Editor as EditorWithCombo; }
            }
            #endregion //EditorWithCombo

            #region Member Variables
            private EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub dropDownButtonStub;
            private EmbeddableEditorUIAProviderStub.ValueListUIAProviderStub valueListStub;
            #endregion //Member Variables

            #region ValueListStub
            private EmbeddableEditorUIAProviderStub.ValueListUIAProviderStub ValueListStub
            {
                get
                {
                    // The value list is read from the owner once, at first access, and the stub
                    // keeps it after that.
                    if (null == this.valueListStub)
                    {
                        //Unlike UX controls, the Editor controls don't have 
                        //child controls so their UIAutomation tree must contain the 
                        //the sub items of its child controls
                        IValueList valueList = this.EditorOwner.GetValueList(this.EditorOwnerContext);
                        this.valueListStub = new EmbeddableEditorUIAProviderStub.ValueListUIAProviderStub(valueList, this);
                    }
                    return this.valueListStub;
                }
            }
            #endregion //ValueListStub

            #region IExpandCollapseProvider Members

            /// <summary>
            /// Collapse and Expand map onto the editor's CloseUp and DropDown.
            /// </summary>
            void System.Windows.Automation.Provider.IExpandCollapseProvider.Collapse()
            {
                this.EditorWithCombo.CloseUp();
            }

            void System.Windows.Automation.Provider.IExpandCollapseProvider.Expand()
            {
                this.EditorWithCombo.DropDown();
            }

            /// <summary>
            /// Only Collapsed and Expanded are reported, taken from IsDroppedDown.
            /// </summary>
            System.Windows.Automation.ExpandCollapseState System.Windows.Automation.Provider.IExpandCollapseProvider.ExpandCollapseState
            {
                get
                {
                    if (!this.EditorWithCombo.IsDroppedDown)
                        return System.Windows.Automation.ExpandCollapseState.Collapsed;

                    return System.Windows.Automation.ExpandCollapseState.Expanded;
                }
            }

            #endregion

            #region IItemContainerProvider Members

            /// <summary>
            /// The search starts after the item stub given in startAfter, or at the first item when
            /// startAfter is null or is not a value-list item stub.
            /// </summary>
            System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.IItemContainerProvider.FindItemByProperty(
                System.Windows.Automation.Provider.IRawElementProviderSimple startAfter,
                int propertyId,
                object value)
            {
                int startAfterIndex = -1;
                Infragistics.Win.ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub valueListItemStub = null;
                if (null != startAfter)
                {
                    valueListItemStub =
                        UIAutomation.Utilities.GetStub(startAfter as System.Windows.Automation.Provider.IRawElementProviderFragment) as
                        Infragistics.Win.ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub;
                    if (null != valueListItemStub)
                        startAfterIndex = valueListItemStub.Index;
                }

                // Property id 0 is treated as matching any item, so the next item after
                // startAfter, or the first item, is returned.
                if(propertyId == 0) //Control type not supported on child UIElements
                {
                    if (null != valueListItemStub)
                        return this.ValueListStub.NavigateChildren(valueListItemStub, true);

                    return this.ValueListStub.GetFirstChild();
                }
                
                // Only automation id, name and is-selected are searched: each following item's
                // property is compared with object.Equals and the first equal one is returned.
                // Other properties, and no match, give null.
                AutomationPropertyIds automationProperty = (AutomationPropertyIds)propertyId;
                switch (automationProperty)
                {
                    case AutomationPropertyIds.AutomationIdPropertyId:
                    case AutomationPropertyIds.NamePropertyId:
                    case AutomationPropertyIds.SelectionItemPatternIsSelectedPropertyId:
                        System.Windows.Automation.Provider.IRawElementProviderFragment currentProvider = null;
                        if (null != valueListItemStub)
                            currentProvider = this.ValueListStub.NavigateChildren(valueListItemStub, true);
                        else
                            currentProvider = this.ValueListStub.GetFirstChild();

                        while (null != currentProvider)
                        {
                            if (object.Equals(currentProvider.GetPropertyValue(propertyId), value))
                                return currentProvider;

                            currentProvider = this.ValueListStub.NavigateChildren(UIAutomation.Utilities.GetStub(currentProvider), true);
                        }
                        break;
                }
                return null;
            }
            #endregion

            #region ISelectionProvider Members
            bool System.Windows.Automation.Provider.ISelectionProvider.CanSelectMultiple
            {
                get
                {
                    return false; //There are no multiselect combos
                }
            }

            System.Windows.Automation.Provider.IRawElementProviderSimple[] System.Windows.Automation.Provider.ISelectionProvider.GetSelection()
            {
                int index = -1;
                // Reading SelectedIndex in edit mode goes through GetSelectedIndex(true), which
                // can move the list's selection to match EditorValue before the list's index is
                // read below.
                if (this.EditorWithCombo.IsInEditMode)
                    index = this.EditorWithCombo.SelectedIndex;

                // The list's SelectedItemIndex decides the result: a non-negative index gives one
                // item provider, and -1 gives null.
                IValueList valueList = this.ValueListStub.Context as IValueList;
                index = valueList.SelectedItemIndex;

                if (index >= 0)
                    return new System.Windows.Automation.Provider.IRawElementProviderSimple[] { this.ValueListStub.GetItem(index) };

                return null;
            }

            bool System.Windows.Automation.Provider.ISelectionProvider.IsSelectionRequired
            {
                get
                {
                    return false; //There is no required selection
                }
            }
            #endregion
        }
        #endregion //EditorWithComboUIAProviderStub

        #region Base Property Overrides

        /// <summary>
        /// Returns the text currently displayed in the edit portion of the editor.
        /// </summary>
        public override string CurrentEditText
        {
            // Requires edit mode. In DropDown style this is the raw text box text; with checked
            // items it is the checked values' text joined by the resolved separator; otherwise it
            // is the list text for EditorValue found from the selected index, or empty when there
            // is no list or no selection.
            get
            {
                if (!this.IsInEditMode)
                    throw new System.InvalidOperationException(SR.GetString("LE_InvalidOperationException_138"));

                if (this.DropDownStyle == DropDownStyle.DropDown)
                    return this.TextBox.Text;

                if (this.IsValueProvidedByCheckedItems())
                {
                    EditorCheckedListSettings cistSettings = this.GetCheckedListSettings(this.ElementBeingEdited);
                    ICheckedItemList cil = this.ValueList as ICheckedItemList;
                    return cil.GetText(this.Value as IList, cistSettings.ListSeparatorResolved);
                }

                string text = string.Empty;

                if (this.ValueList == null)
                    return text;

                if (this.ValueList.SelectedItemIndex == -1)
                    return text;

                int selectedIndex = this.ValueList.SelectedItemIndex;
                return this.ValueList.GetText(this.EditorValue, ref selectedIndex);
            }
        }

        /// <summary>
        /// Indicates that this editor supports a value list.
        /// </summary>
        public override bool SupportsValueList
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates whether all the text should be selected when the editor receives focus.
        /// </summary>
        protected internal override bool ShouldSelectAllTextOnFocus
        {
            get
            {
                // Select-all on focus is skipped only when the text box is a subclass of
                // EmbeddableTextBox and edit mode is being entered by a mouse click; the exact
                // EmbeddableTextBox type always selects all.
                if (this.TextBox != null && this.TextBox.GetType() != typeof(EmbeddableTextBox) && this.EnteringEditFromMouseClick)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Indicates that this editor does not support auto sizing while editing.
        /// </summary>
        public override bool SupportsAutoSizeEdit
        {
            get { return false; }
        }

        #endregion //Base Property Overrides

        #region IEmbeddableTextBoxListener Interface Implementation

        /// <summary>
        /// Runs on each text box change. When a data filter handles display-to-editor conversion,
        /// its result becomes EditorValue directly; otherwise the text goes through
        /// ProcessTextBoxTextChanged and auto-complete. ValueChanged is raised afterwards unless
        /// that processing reports it handled the change itself.
        /// </summary>
        void IEmbeddableTextBoxListener.OnTextChanged()
        {
            bool performedAutoSelect = true;

            bool selectionChangedByAutoEdit = false;

            bool isValid = false;
            object dataFilterResult = null;
            if (this.DataFilter != null)
            {
                // Set before the filter runs and cleared in finally, so an exception from the
                // filter cannot leave GetSelectedIndex unable to update the value.
                this.doNotSynchEditorValueInGetSelectedIndex = true;
                try
                {
                    dataFilterResult = this.GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor, out isValid, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
                }
                finally
                {
                    this.doNotSynchEditorValueInGetSelectedIndex = false;
                }
            }

            // Check if we are resolving data filter
            if (this.DataFilter != null && this.dfCache.CanHandle[0] == DefaultableBoolean.True)
            {
                // When the filter handled the conversion, a valid result is used as the value and
                // an invalid one falls back to the raw text box text.
                if (isValid)
                {
                    this.EditorValue = dataFilterResult;
                }
                else
                {
                    this.EditorValue = this.TextBox.Text;
                }
            }
            else
            {
                // Returns false when auto-complete handled the change or the text was cleared for
                // a ValueList; ValueChanged is then not raised again below.
                performedAutoSelect = this.ProcessTextBoxTextChanged(out selectionChangedByAutoEdit);
            }

            if (performedAutoSelect && !this.suppressEventFiring)
            {
                this.RaiseValueChangedEvent();
            }

            // A selection made by auto-complete while the suggest list is hidden counts as a
            // commit, reported with the AutoSuggest trigger.
            if (selectionChangedByAutoEdit)
                this.OnSelectionChangeCommitted(new UltraWinEditors.SelectionChangeCommittedEventArgs(SelectionChangeCommittedTrigger.AutoSuggest));
        }

        void IEmbeddableTextBoxListener.OnLeave()
        {
            // Leaving the text box closes an open list.
            if (this.IsDroppedDown)
                this.CloseUp();
        }

        void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
        {
            // Recorded before processing, so the text change this key causes sees it in
            // ProcessAutoComplete.
            this.lastKeyDown = e.KeyCode;
            this.InternalOnEmbeddableTextBoxListenerKeyDown(e);
        }

        void IEmbeddableTextBoxListener.OnKeyPress(KeyPressEventArgs e)
        {
            // When the value comes from checked items and keyboard input is not allowed, typed
            // characters are swallowed so the text stays the joined item text.
            if (this.IsValueProvidedByCheckedItems() && !this.AllowKeyboardInputForMultiSelect)
                e.Handled = true;
        }

        void IEmbeddableTextBoxListener.OnKeyUp(KeyEventArgs e)
        {
        }

        void IEmbeddableTextBoxListener.OnMouseWheel(MouseEventArgs e)
        {
            // Delegates to the virtual wheel handler, which steps the selection or scrolls the
            // open list.
            this.OnTextBoxMouseWheel(e);
        }

        #endregion //IEmbeddableTextBoxListener Interface Implementation

        #region EditorWithCombo events

        /// <summary>
        /// Order matters: the list is activated before its selection is restored, checked-list
        /// state is seeded after the index is set, and MRU validation uses the value list that is
        /// now available.
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
            if (this.ValueList != null)
            {
                // Activation makes this editor the list's current owner for the IValueListOwner
                // callbacks.
                this.ValueList.Activate(this);

                // Set the MRU list only is we are hooked up to a Value List
                if (this.ValueList is ValueList)
                {                    
                    ValueList valueList = this.ValueList as ValueList;
                    // An MRU provider already set on the list is kept.
                    if (this.HasMRUList && valueList.MRUListProvider == null)
                        valueList.MRUListProvider = this;
                }

                try
                {
                    // Suppressed so restoring the selection from the owner's editor context does
                    // not raise ValueChanged or SelectionChanged.
                    this.suppressEventFiring = true;
                    this.SetInitialSelectedIndex();
                }
                finally
                {
                    this.suppressEventFiring = false;
                }
                this.InitializeCheckedItemList(true);
            }

            // MRU assignments made outside edit mode are validated now that a value list is
            // available.
            if (this.mruListChanged)
            {
                this.ValidateMRUListContents();
                this.mruListChanged = false;
            }

			// The owning control's MouseWheel is hooked only for DropDownList;
			// OnBeforeExitEditMode unhooks without checking the style, and removing a handler that
			// was never added has no effect.
			if (this.DropDownStyle == DropDownStyle.DropDownList)
				this.HookOwningControlOnMouseWheel(false);

            // Forces the child elements to be rebuilt for edit mode.
            this.ElementBeingEdited.DirtyChildElements(true);
            this.keyboardSearchString = string.Empty;

            base.OnAfterEnterEditMode();
        }

        /// <summary>
        /// Runs after the base decides whether to cancel; a cancel leaves the list active and
        /// hooked.
        /// </summary>
        protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
        {
            base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);

            if (cancel)
                return;

			this.HookOwningControlOnMouseWheel(true);

            if (this.ValueList != null)
            {
                if ((this.ElementBeingEdited != null) && (applyChanges))
                {
                    // When changes are applied, the list index is stored in the owner's editor
                    // context so GetElementText and ApplyValueAppearance outside edit mode start
                    // from the same item.
                    this.ElementBeingEdited.Owner.SetEditorContext(this.ElementBeingEdited.OwnerContext, this.ValueList.SelectedItemIndex);
                }

                // The list selection is cleared under suppression so no selection events fire on
                // exit; derived editors can keep it by overriding ResetValueListOnExitEditMode.
                if (this.ResetValueListOnExitEditMode)
                {
                    this.suppressEventFiring = true;
                    this.ValueList.SelectedItemIndex = -1;
                    this.suppressEventFiring = false;
                }

                // Checked-list events are unhooked before the list is deactivated, the reverse of
                // the order used on entry.
                this.InitializeCheckedItemList(false);
                this.ValueList.DeActivate(this);
            }
        }

        protected override void OnAfterExitEditMode()
        {
            base.OnAfterExitEditMode();
        }

        #region UIA Stub Support
        /// <summary>
        /// Gives the UI Automation stubs access to the base DataValueToText conversion.
        /// </summary>
        internal string InternalDataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return base.DataValueToText(valueToConvert, owner, ownerContext);
        }
        #endregion //UIA Stub Support

        #endregion //EditorWithCombo events

        #region Base Overrides

        /// <summary>
        /// With a value list, sorting compares by value only when the list's SortByValue says so;
        /// without one the base rule applies.
        /// </summary>
        public override bool ComparesByValue(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            IValueList valueList = owner.GetValueList(ownerContext);

            if (valueList == null)
                return base.ComparesByValue(owner, ownerContext);

            return valueList.SortByValue;
        }

        /// <summary>
        /// Applies the appearance of the list item matching dataVal: the owner's cached index is
        /// passed to GetText, which updates it to the matched item, the match is cached back, and
        /// that item's appearance is resolved. No owner, no list, no match, or checked-item values
        /// leave appData unchanged.
        /// </summary>
        public override void ApplyValueAppearance(ref AppearanceData appData, ref AppearancePropFlags resolveFlags, object dataVal, 
            EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            if (owner == null)
                return;

            IValueList valueList = owner.GetValueList(ownerContext);

            if (valueList == null)
                return;

			int selectedIndex = -1;
			object resultVal = owner.GetEditorContext(ownerContext);

			if (resultVal is int)
				selectedIndex = (int)resultVal;

            EmbeddableUIElementBase editorElement = owner.GetEditorElement(ownerContext);
            // Checked-item values are lists, so no single item appearance applies.
            if (editorElement != null && this.IsValueProvidedByCheckedItems(editorElement))
                return;

			// GetText is used only to set selectedIndex to the matching item; its text is
			// discarded.
			valueList.GetText(dataVal, ref selectedIndex);

            if (selectedIndex == -1)
				return;

			if (selectedIndex > -1)
			{
                // Caches the match so the next call starts from it.
                owner.SetEditorContext(ownerContext, selectedIndex);
			}

			valueList.ResolveItemAppearance(selectedIndex, ref appData, ref resolveFlags, StyleUtilities.GetComponentRole(owner, ownerContext));
		}

        /// <summary>
        /// Determines whether the editor has properties that allow it to display text.
        /// </summary>
        /// <param name="element">The element from which to determine whether this editor provides textbox.</param>
        /// <returns>Flag that signifies whether the editor displays a textbox while in edit mode.</returns>
        protected internal override bool DisplaysTextBoxWhenInEditMode(EmbeddableUIElementBase element)
        {
            // Without an element there is nothing to show, so false; otherwise the text box
            // appears only when the owner does not force selection from the list.
            if (element == null)
                return false;

            return !this.IsDropDownList(element.Owner, element.OwnerContext);
        }

        /// <summary>
        /// The keyboard search interval
        /// </summary>
        public int KeyboardSearchInterval
        {
            get
            {
                return this.keyboardSearchInterval;
            }
            set
            {
                // Zero and negative intervals are rejected with ArgumentOutOfRangeException; an
                // equal value causes no property-change notification.
                if (value <= 0)
                {
                    throw new System.ArgumentOutOfRangeException(
                        "value", Resources.GetString("LE_ArgumentOutOfRangeException_KeyboardSearchInterval"));
                }

                if (this.keyboardSearchInterval != value)
                {
                    this.keyboardSearchInterval = value;
                    this.NotifyPropChange(UltraWinEditors.PropertyID.KeyboardSearchInterval);
                }
            }
        }

        /// <summary>
        /// If true, when filtering for a match, diacritics will be ignored.
        /// </summary>
        public bool AutoCompleteIgnoreDiacritics
        {
            get { return this.autoCompleteIgnoreDiacritics; }
            set { this.autoCompleteIgnoreDiacritics = value; }
        }

        #endregion // Base Overrides

        #region Public Properties

        /// <summary>
        /// The IValueList that data and selection are fetched from.
        /// </summary>
        public virtual IValueList ValueList
        {
            get
            {

                // Comes from the element being edited, so it is null outside edit mode; members
                // that need a list while not editing ask the owner directly.
                IValueList retval = null;
                EmbeddableUIElementBase element = this.ElementBeingEdited;

                if (element != null)
                {
                    retval = element.Owner.GetValueList(element.OwnerContext);
                }
                return retval;
            }
        }

        /// <summary>
        /// Indicates whether the button should always be visible or just on mouse hover and focus
        /// </summary>
        public ButtonDisplayStyle ButtonDisplayStyle
        {
			get
			{
				return this.buttonDisplayStyle;
			}

			set
			{
				// A change dirties the edited element's children so the button is laid out again;
				// outside edit mode only the field changes.
				if (this.buttonDisplayStyle != value)
				{
					this.buttonDisplayStyle = value;
					EmbeddableUIElementBase element = this.ElementBeingEdited;
					if (element != null)
					{
						element.DirtyChildElements(true);
					}
				}
			}
		}

        /// <summary>
        /// Indicates whether the button is aligned to the right side or left side of the edit area
        /// </summary>
        public ButtonAlignment ButtonAlignment
        {
			get
			{
				return this.buttonAlignment;
			}

			set
			{
				// Same re-layout as ButtonDisplayStyle.
				if (this.buttonAlignment != value)
				{
					this.buttonAlignment = value;
					EmbeddableUIElementBase element = this.ElementBeingEdited;
					if (element != null)
					{
						element.DirtyChildElements(true);
					}
				}
			}
        }

        /// <summary>
        /// Indiciates whether the value in the textbox of the EditorWithCombo must be from the value list
        /// </summary>
        public DropDownStyle DropDownStyle
        {
            // Not stored: DropDownList when the edited element's owner says the value must be
            // selected from the list, DropDown otherwise and whenever no element is being edited.
            get
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;

                if (null != element && this.IsDropDownList(element.Owner, element.OwnerContext))
                {
                    return DropDownStyle.DropDownList;
                }
                return DropDownStyle.DropDown;
            }
        }

        /// <summary>
        /// The index of the currently selected item in the ValueList. If set, the selection will remain synced with the text in the edit portion of combo.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // Reading requires edit mode and can change the selection, because
                // GetSelectedIndex(true) realigns it with EditorValue first.
                if (this.IsInEditMode == false)
                    throw new System.InvalidOperationException(SR.GetString("LE_EditorWithCombo_CantAccessSelectedIndexWhenNotInEditMode"));

                return this.GetSelectedIndex(true);
            }
            set
            {
                if (this.IsInEditMode == false)
                    throw new System.InvalidOperationException(SR.GetString("LE_InvalidOperationException_23"));

                // Writes the list directly without suppressing events, unlike SetSelectedIndex.
                this.ValueList.SelectedItemIndex = value;
            }
        }

        /// <summary>
        /// Returns the list's selected index after optionally realigning it with EditorValue. In
        /// DropDown style with no filtered list showing, the item matching EditorValue is looked up
        /// from the current selection; example: selected 0 while EditorValue equals item 2's value
        /// gives matchedIndex 2, and with syncWithValueList the selection moves to 2 without
        /// events. A value matching no item (-1) is replaced by the current edit text unless the
        /// data-filter flag is set.
        /// </summary>
        private int GetSelectedIndex(bool syncWithValueList)
        {
            IValueList valueList = this.ValueList;

            if (valueList == null)
                return -1;

            int currentSelectedIndex = valueList.SelectedItemIndex;

            EmbeddableUIElementBase editorElement = this.ElementBeingEdited;
            EditorCheckedListSettings cistSettings = this.GetCheckedListSettings(editorElement);

            // Checked-item values are lists, and a visible filtered list is managed by
            // auto-complete, so neither is realigned here.
            if (cistSettings == null || cistSettings.EditorValueSource != EditorWithComboValueSource.CheckedItems)
            {
                bool isfilteredDropDownVisible = this.AutoCompleteModeInfo.IsFilteredDropDownVisible;

                if (isfilteredDropDownVisible == false && this.DropDownStyle == DropDownStyle.DropDown)
                {
                    object editorValue = this.EditorValue;
                    int matchedIndex = currentSelectedIndex;
                    valueList.GetText(editorValue, ref matchedIndex);

                    if (syncWithValueList && matchedIndex != currentSelectedIndex)
                        this.SetSelectedIndex(matchedIndex);

                    if (matchedIndex == -1 && this.doNotSynchEditorValueInGetSelectedIndex == false)
                        this.EditorValue = this.CurrentEditText;
                }
            }

            return valueList.SelectedItemIndex;
        }

		internal void ClearSelectedIndex()
		{
			this.SetSelectedIndex(-1);
		}

		/// <summary>
		/// Changes the list selection with suppressEventFiring set, so OnSelectedItemChanged and
		/// text-change handling raise no events for it; the finally clears the flag even when the
		/// list throws.
		/// </summary>
		internal void SetSelectedIndex(int value)
		{
			try
			{
				// We have to set this flag so we don't respond to the setSelectedItemIndex call
				//
				this.suppressEventFiring = true;

				IValueList valueList = this.ValueList;

				// A ValueList has its own SetSelectedIndex; other IValueList implementations take
				// the generic path below.
				ValueList vl = valueList as ValueList;

				if (vl != null)
					vl.SetSelectedIndex(value);
				else
				{
					// Get the currently display string.  We will use this to update the index
					// if the one set by code doesn't match it
					//
					string currentText = this.CurrentEditText;

					// For other lists the text and caret are saved because assigning
					// SelectedItemIndex can rewrite the text box; restoring them afterwards keeps
					// the typed text across the index change.
					EmbeddableTextBox tb = this.TextBox;

					// We need to preserve the selectionStart and SelectionLength b/c when they are changed it automatically
					// causes the value to be marked as dirty.
					//
					int selectionStart = tb.SelectionStart;
					int selectionLength = tb.SelectionLength;

					// Execute the set that was requested
					//
					valueList.SelectedItemIndex = value;

                    tb.SetTextWithoutFiringValueChangedEvent(currentText);
                    tb.SelectionStart = selectionStart;
                    tb.SelectionLength = selectionLength;
				}
			}
			finally
			{
				// Reset the suppress event flag
				//
				this.suppressEventFiring = false;
			}
		}

        /// <summary>
        /// Touches the drop-down only when its control has been created and is open; -1 removes the
        /// highlight.
        /// </summary>
        private void ClearHighlightedItem()
        {
			ValueList vl = this.ValueList as ValueList;

			if (vl != null &&
				vl.HasDropDownControlBeenCreated )
			{
				if ( vl.DropDown.IsDroppedDown )
				{
					vl.DropDown.HighlightItemIndex = -1;
				}
			}
        }

		/// <summary>
		/// Used when Up on the first highlighted row or Down on the last leaves the list: the text
		/// from GetPreviouslySelectedText is put back in the text box, then the selection and
		/// highlight are cleared. A null text leaves everything unchanged.
		/// </summary>
		private void ClearSelectionHighlightAndSetText()
		{
			ValueList vl = this.ValueList as ValueList;

			if (vl != null)
			{
				String str = vl.GetPreviouslySelectedText();

				if (str != null)
				{
					this.SetTextBoxText(str, true);

					this.ClearSelectedIndex();

					this.ClearHighlightedItem();
				}
			}
		}

        /// <summary>
        /// Gets/sets the flag that indicates whether the MRU list will be displayed in the dropped down
        /// lists.
        /// </summary> 
        public bool HasMRUList
        {
			get
			{
				return this.hasMRUList;
			}

			set
			{
				if (this.hasMRUList != value)
				{
					this.hasMRUList = value;

					// The drop down needs to be reloaded so it picks up the change.
					ValueList vl = this.ValueList as ValueList;

					if (vl != null)
						vl.forceLoadCombo = true;
				}
			}
        }

        /// <summary>
        /// Internal property that provides direct access to the MRU list array
        /// </summary>
        public System.Collections.ArrayList InternalMRUList 
		{
			// Never returns null: a null backing list, including after MRUList is set to null, is
			// replaced by a new empty one.
			get
			{
				if ( this.mruList == null )
					this.mruList = new System.Collections.ArrayList();
			 
				return this.mruList;
			}
        }

        /// <summary>
        /// Gets/sets the MRU list
        /// </summary>
        public object[] MRUList 
		{
			get
			{
				// Returns a copy, so changing the array does not change the MRU list.
				object[] mruList = new object[this.InternalMRUList.Count];

				for(int i = 0; i < this.InternalMRUList.Count; i++)
					mruList[i] = this.InternalMRUList[i];

				return mruList;
			}

			set
			{
				// Null discards the list; the next InternalMRUList read recreates it empty.
				if ( value == null )
				{
					this.mruList = null;
				}
				else
				{
					if ( value.Rank > 1 )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_180")); 	
					
					// Clears, then refills in array order, skipping values already added. Example:
					// [A, B, A] stores [A, B].
					this.InternalMRUList.Clear();

					int num = value.Length;

					for ( int i = 0; i < num; ++i )
					{
                        if (!this.MRUItemExists(value[i]))
						    this.InternalMRUList.Add(value[i]);
					}

					// In edit mode the new entries are filtered against the value list and capped
					// now; otherwise that waits for the next entry into edit mode.
					if (this.IsInEditMode)
						this.ValidateMRUListContents();
					else
						this.mruListChanged = true;
				}
			}
        }

        /// <summary>
        /// Compares with Equals on each stored item; null entries never match.
        /// </summary>
        private bool MRUItemExists(object val) 
		{
			if ( this.mruList == null )
				return false;

			if ( this.mruList.Count == 0 )
				return false;

            foreach( object _item in this.mruList )
                if (_item != null && _item.Equals(val))
                    return true;

            return false;
        }

        /// <summary>
        /// Gets/sets the maximun number of items in the MRU list
        /// </summary>
        public int MaxMRUItems
        {
			get
			{
				return this.maxMRUItems;
			}

			set
			{
				// Lowering the cap trims entries from the end, the oldest ones since commits
				// insert at 0. Example: five items and a cap of 3 removes the items at 4 and 3.
				if (this.maxMRUItems != value)
				{
					this.maxMRUItems = value;

                    while (this.InternalMRUList.Count > this.maxMRUItems)
                        this.InternalMRUList.RemoveAt(this.InternalMRUList.Count - 1);
				}
			}
        }

        /// <summary>
        /// Gets or sets the draw mode of the drop down list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [LocalizedDescription("LD_EditorWithCombo_P_DrawMode")]
        public System.Windows.Forms.DrawMode DrawMode
        {
			get
			{
				return this.drawMode;
			}
			 
			set
			{
				// Only a changed value is checked; DrawMode.Normal is rejected with
				// ArgumentException and the old mode stays.
				if (this.drawMode != value)
				{
					if (value == DrawMode.Normal)
					{
						throw new ArgumentException(SR.GetString("LE_ArgumentException_139"));
					}
					this.drawMode = value;
					return;
				}	
			}
        }

		/// <summary>
		/// Determines whether the edit control receives focus after closeup if combo is open. 
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool SetFocusToEditControlOnCloseUp
        {
            get
            {
                return setFocusToEditControlOnCloseUp;
            }

            set
            {
                if (setFocusToEditControlOnCloseUp != value)
                {
                    setFocusToEditControlOnCloseUp = value;
                }
            }
        }

        /// <summary>
        /// Determines the scrollbar look used by the drop down. 
        /// </summary>
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook
        {
            get
            {
                // While editing, a non-null look from the owner wins; the setter only changes the
                // fallback used otherwise.
                if (this.IsInEditMode)
                {
                    EmbeddableUIElementBase element = this.ElementBeingEdited;
                    if (element != null)
                    {
                        Infragistics.Win.UltraWinScrollBar.ScrollBarLook look = null;

                        look = element.Owner.GetScrollBarLook(element.OwnerContext);

                        if (look != null)
                            return look;
                    }
                }

                return this.scrollBarLook;
            }
            set
            {
                if (value != this.scrollBarLook)
                {
                    this.scrollBarLook = value;
                }
            }
        }

        /// <summary>
        /// Clears the MRU list.
        /// </summary>
		public void ResetMRUList()
        {
            InternalMRUList.Clear();
        }

        /// <summary>
        /// Indicates whether event firing is currently suppressed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool SuppressEventFiring
        {
            get 
            { 
                return this.suppressEventFiring; 
            }
        }

        /// <summary>
        /// Indicates whether the editor can receive focus.
        /// </summary>
        public override bool CanFocus
        {
            get
            {
                // DropDownList has no text box to focus.
                if (this.DropDownStyle == DropDownStyle.DropDownList)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets whether control has the focus.
        /// </summary>
        public override bool Focused
        {
            get
            {
                // Never focused outside edit mode or in DropDownList style.
                if (!this.IsInEditMode)
                    return false;

                if (this.DropDownStyle == DropDownStyle.DropDownList)
                    return false;

                // Check the value list ourselves if we're dropped down since
                // its control will have the focus when dropped down.
                //
                ValueList valueList = this.ValueList as ValueList;

                // The open list counts only while it belongs to this editor.
                if (valueList != null && valueList.Owner == this && valueList.IsDropDownComboFocused)
                    return true;

                return this.TextBox.Focused;
            }
        }

        /// <summary>
        /// Sets the focus to the edit control
        /// </summary>
        /// <returns>True if focus may be set; otherwise, false</returns>
        public override bool Focus()
        {
            // Focus goes to the text box through SetFocusWithValidation, whose result is returned;
            // outside edit mode or in DropDownList nothing happens and false is returned.
            if (!this.IsInEditMode)
                return false;

            if (this.DropDownStyle == DropDownStyle.DropDownList)
                return false;

            return this.TextBox.SetFocusWithValidation();
        }
        #endregion // Public Properties

        #region Value Conversion

        /// <summary>
        /// Converts a value between the editor, its owner and its display using the value list.
        /// </summary>
        protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, System.Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Display and editor values convert through the list: EditorToDisplay maps a value to
            // its item text and DisplayToEditor maps text to its item value. The conversion is
            // reported valid, and the value passes through unchanged when no list is found.
            if (direction == ConversionDirection.EditorToDisplay || direction == ConversionDirection.DisplayToEditor)
            {
                isValidConversion = true;

                IValueList valueList = this.ValueList;
                if (valueList == null)
                    valueList = owner.GetValueList(ownerContext);

                if (valueList != null)
                {
                    int index = -1;
                    object editorContext = null;

                    if (owner != null)
                        editorContext = owner.GetEditorContext(ownerContext);

                    // A non-negative cached index from the owner is the search start; otherwise,
                    // when converting for the element being edited, the live SelectedIndex is
                    // used, which also realigns the selection.
                    if (editorContext is int && (int)editorContext >= 0)
                    {
                        index = (int)editorContext;
                    }
                    else
                    {
                        EmbeddableUIElementBase element = this.ElementBeingEdited;
                        if (element != null && object.Equals(element.Owner, owner) && object.Equals(element.OwnerContext, ownerContext))
                            index = this.SelectedIndex;
                    }

                    if (direction == ConversionDirection.EditorToDisplay)
                    {
                        sourceVal = valueList.GetText(sourceVal, ref index);
                    }
                    else
                    {
                        object originalValue = sourceVal;
                        string text = sourceVal == null ? string.Empty : sourceVal.ToString();

                        // Null becomes an empty string before the lookup.
                        sourceVal = valueList.GetValue(text, ref index);

                        // Text matching no item falls back to the base conversion when the owner
                        // allows free entry. Example: "Purple" with no such item and
                        // MustSelectFromList false is converted by the base instead of becoming
                        // null.
                        if (originalValue != null && sourceVal == null && owner != null && !owner.MustSelectFromList(ownerContext))
                            return base.GetAutoConvertedDestinationValue(direction, originalValue, destinationType, out isValidConversion, owner, ownerContext);
                    }
                }

                return sourceVal;
            }

            // With checked items, the remaining directions convert through the checked-list
            // settings; an invalid result falls through to the rules below.
            if (owner != null && this.IsValueProvidedByCheckedItems(owner, ownerContext))
            {
                EditorCheckedListSettings cilSettings = owner.GetCheckedListSettings(ownerContext);
                ICheckedItemList cil = owner.GetValueList(ownerContext) as ICheckedItemList;
                object convertedValue = cilSettings.ConvertValue(cil, sourceVal, destinationType, out isValidConversion);

                if (isValidConversion)
                    return convertedValue;
            }

            // A null going to the owner is replaced by the destination type's null value when the
            // owner's cached index is in range and points to an item whose value is null.
            if (direction == ConversionDirection.EditorToOwner && sourceVal == null && destinationType != null)
            {
                IValueList valueList = this.ValueList;
                if (valueList == null)
                    valueList = owner.GetValueList(ownerContext);

                if (valueList != null)
                {
                    int index = -1;
                    object editorContext = null;

                    if (owner != null)
                        editorContext = owner.GetEditorContext(ownerContext);

                    // Only an int context counts; any other context leaves index at -1 and skips
                    // the mapping.
                    if (editorContext is int)
                        index = (int)editorContext;

                    // A null item in the list maps to the null value of the destination type
                    if (index >= 0 && index < valueList.ItemCount && valueList.GetValue(index) == null)
                    {
                        isValidConversion = true;
                        return ValueConstraint.ValueToDataValue(null, destinationType, null, null);
                    }
                }
            }

            return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
        }

        /// <summary>
        /// Determines whether the destination value is valid, taking the value list into account.
        /// </summary>
        protected override bool IsDestinationValueValid(ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
        {
            // Only EditorToOwner gets list checks; other directions use the base rules.
            IValueList valueList = this.ValueList;
            message = string.Empty;

            if (direction == ConversionDirection.EditorToOwner)
            {
                // Null and DBNull pass at once for a nullable owner; otherwise they continue
                // through the checks below.
                if (destinationVal == null || destinationVal is DBNull)
                {
                    if (owner.IsNullable(ownerContext))
                        return true;
                }

                if (valueList == null)
                    return base.IsDestinationValueValid(direction, destinationVal, owner, ownerContext, out message);

                int selectedIndex = valueList.SelectedItemIndex;
                EmbeddableUIElementBase element = owner.GetEditorElement(ownerContext);
                bool valueIsProvidedByCheckedItems = element != null && this.IsValueProvidedByCheckedItems(element);

                // A checked-items value must be a list or a separated string; anything else is
                // invalid.
                if (valueIsProvidedByCheckedItems && valueList is ICheckedItemList && destinationVal != null &&
                    !(destinationVal is IList) && !(destinationVal is string))
                    return false;

                // When selection from the list is required, every value must have item text. With
                // checked items a string is first split into values, and a string yielding no
                // values is valid only for a nullable owner.
                if (owner.MustSelectFromList(ownerContext))
                {
                    IEnumerable<object> values = destinationVal as IEnumerable<object>;

                    if (values == null && destinationVal is string && valueIsProvidedByCheckedItems)
                    {
                        EditorCheckedListSettings cilSettings = this.GetCheckedListSettings(element);
                        ICheckedItemList cil = this.GetValueList(element) as ICheckedItemList;

                        if (cilSettings != null && cil != null)
                            values = cilSettings.GetValues(cil, destinationVal) as IEnumerable<object>;

                        if (values == null && owner.IsNullable(ownerContext))
                            return true;
                    }

                    // Each checked value is looked up from the selected index; one value without
                    // text makes the whole value invalid.
                    if (valueIsProvidedByCheckedItems && values != null)
                    {
                        foreach (object item in values)
                        {
                            if (valueList.GetText(item, ref selectedIndex) == null)
                                return false;
                        }

                        return true;
                    }

                    // A single value is valid when the list has text for it.
                    return valueList.GetText(destinationVal, ref selectedIndex) != null;
                }

                // EnsureValueIsInList checks the displayed text instead: text with no item value
                // fails unless the value is an empty string and the owner is nullable. Example:
                // cleared text with a nullable owner moves on to the base checks.
                if (owner.EnsureValueIsInList(ownerContext))
                {
                    object listValue = this.ValueList.GetValue(this.GetDisplayValue(), ref selectedIndex);

                    if (listValue == null)
                    {
                        if (destinationVal == null || destinationVal.ToString() != string.Empty || !owner.IsNullable(ownerContext))
                            return false;
                    }
                }

                return base.IsDestinationValueValid(direction, destinationVal, owner, ownerContext, out message);
            }

            return base.IsDestinationValueValid(direction, destinationVal, owner, ownerContext, out message);
        }

        #endregion //Value Conversion

        #region Embeddable Element Support

        /// <summary>
        /// Indicates whether the editor wants the key events of its owner.
        /// </summary>
        protected override bool WantsOwnerKeyEvents
        {
            // Only DropDownList, which has no text box to receive keys, takes the owner's key
            // events.
            get { return this.DropDownStyle == DropDownStyle.DropDownList; }
        }

        /// <summary>
        /// Indicates that this editor supports a drop down.
        /// </summary>
        public override bool SupportsDropDown
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the text of the editor can be selected.
        /// </summary>
        public override bool SupportsSelectableText
        {
            get
            {
                if (this.DropDownStyle == DropDownStyle.DropDown)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Returns the type of the embeddable element used by this editor.
        /// </summary>
        public override System.Type GetEmbeddableElementType()
        {
            return typeof(EditorWithComboUIElement);
        }

        /// <summary>
        /// Returns the text element of the element being edited.
        /// </summary>
        protected internal override EditorWithTextUIElement EditorWithTextUIElement
        {
            get
            {
                // ElementBeingEdited must not be null here; returns null when no text element is
                // found under it.
                EditorWithTextUIElement textElement = this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextUIElement)) as EditorWithTextUIElement;
                return textElement;
            }
        }

        /// <summary>
        /// Returns an embeddable element for this editor, reusing the previous element where possible.
        /// </summary>
        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            // Reuses previousElement when it is the element being edited, or when it is exactly an
            // EditorWithComboUIElement under the same parent; a subclass or another parent gets a
            // new element.
            EditorWithComboUIElement comboElement = null;

            if (previousElement != null && previousElement.GetType() == typeof(EditorWithComboUIElement))
                comboElement = previousElement as EditorWithComboUIElement;

            // The element being edited is reinitialized in place whatever its parent.
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            if (comboElement != null && comboElement.Parent == parentElement && previousElement is EditorWithComboUIElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            return new EditorWithComboUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        /// <summary>
        /// Returns the size needed to display the editor.
        /// </summary>
        protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
            // Builds the size from the text size. Example: not Full gives width 121; padding 2
            // adds 4; a 17-pixel scroll bar width adds 17 for the button; with borders excluded, a
            // style in the +2 group adds 2; the final 2 gives 146. With no owner the size is
            // empty.
            if (sizeInfo.Owner == null)
                return Size.Empty;

            EmbeddableEditorOwnerBase owner = sizeInfo.Owner;
            object ownerContext = sizeInfo.OwnerContext;

            Size size = base.InternalGetSize(owner, ownerContext, sizeInfo.ValueOnly, sizeInfo.Full, sizeInfo.IncludeBorders, sizeInfo.MaxTextWidth, true, false, sizeInfo.IsToolTip);

            if (!sizeInfo.Full)
                size.Width = idealComboWidth;

            Size padding = Size.Empty;
            // Padding counts on both sides, hence the doubling.
            owner.GetPadding(ownerContext, out padding);
            size.Width += padding.Width * 2;
            size.Height += padding.Height * 2;

            if (sizeInfo.IncludeBorders)
                AdjustSizeForOwnerBorders(owner, ownerContext, ref size);

            // Leave room for the drop down button
            if (!sizeInfo.ValueOnly)
            {
                // Button width: the system vertical scroll bar width, or the optimal touch element
                // width when touch metrics are on.
                if (!AreTouchMetricsEnabled(owner, ownerContext))
                    size.Width += ScaledSystemInformation.GetVerticalScrollBarWidth(owner.GetControl(ownerContext));
                else
                    size.Width += TouchUtilities.GetTouchElementSize(owner.GetControl(ownerContext), TouchElementSizes.Optimal).Width;
            }

            EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle(ownerContext);

            // When borders are excluded, a border allowance is added by display style: 4 for the
            // first style, 2 for the listed group, nothing for the rest.
            if (!sizeInfo.IncludeBorders)
            {
                switch (displayStyle)
                {
                    case EmbeddableElementDisplayStyle.Office2000:
                        size.Height += 4;
                        size.Width += 4;
                        break;
                    case EmbeddableElementDisplayStyle.OfficeXP:
                    case EmbeddableElementDisplayStyle.Office2003:
                    case EmbeddableElementDisplayStyle.VisualStudio2005:
                    case EmbeddableElementDisplayStyle.Office2007:
                    case EmbeddableElementDisplayStyle.WindowsVista:
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                    case EmbeddableElementDisplayStyle.Office2010:
                    case EmbeddableElementDisplayStyle.Office2013:
                        size.Height += 2;
                        size.Width += 2;
                        break;
                }
            }

            size.Width += 2;
            return size;
        }

        #endregion //Embeddable Element Support

        #region Drop Down Support

        /// <summary>
        /// Drops down the value list of the element being edited.
        /// </summary>
        protected override bool DoDropDown()
        {
            // Opens the list below the edited element. It returns false without an element, for a
            // disabled or read-only owner, without a value list, or outside edit mode;
            // isDroppingDown stays true throughout so selection changes made here are not treated
            // as user changes.
            try
            {
                this.isDroppingDown = true;

                EmbeddableUIElementBase element = this.ElementBeingEdited;
                if (element == null)
                    return false;

                EmbeddableEditorOwnerBase owner = element.Owner;
                object ownerContext = element.OwnerContext;

                if (!owner.IsEnabled(ownerContext) || owner.IsReadOnly(ownerContext))
                    return false;

                IValueList valueList = this.ValueList;
                if (valueList == null)
                    return false;

                // The button is shown pressed before the edit-mode check; outside edit mode it
                // falls back to the hover state.
                EditorWithComboDropDownButtonUIElement buttonElement = element.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement)) as EditorWithComboDropDownButtonUIElement;
                if (buttonElement != null)
                {
                    buttonElement.Pushed = true;
                    buttonElement.ButtonState = UIElementButtonState.MouseDownAndOver;
                }

                if (!this.IsInEditMode)
                {
                    if (buttonElement != null)
                        buttonElement.ButtonState = UIElementButtonState.MouseOver;

                    return false;
                }

                // Focus moving into the list must not count as leaving the editor; DoCloseUp, and
                // for DropDown style OnListGotFocus, turn this off again.
                this.TextBox.DisableOwnerOnLeaveNotification = true;

                // The list rectangle starts at the element's top-left in screen coordinates with
                // the element's size, then moves by the owner's offset and widens by its
                // additional width. Example: element at (100, 200) sized 150x20, offset (0, 20)
                // and extra 30 give (100, 220) sized 180x20.
                Rectangle dropDownRect = new Rectangle(this.GetDropDownOriginInScreenCoords(), element.DrawingRect.Size);
                Size offset = owner.GetDropDownListOffset(ownerContext);
                dropDownRect.Offset(offset.Width, offset.Height);

                int additionalWidth = owner.GetDropDownListAdditionalWidth(ownerContext);
                dropDownRect = new Rectangle(dropDownRect.Left, dropDownRect.Top, dropDownRect.Width + additionalWidth, dropDownRect.Height);

                string elementText = "";
                string selectedText = "";
                bool droppedDown = false;
                // The current selection is the starting point for matching EditorValue.
                int selectedIndex = valueList.SelectedItemIndex;

                // With text display, the edit text comes from GetElementText and the selected text
                // from EditorValue, or from the index for checked items; without it, the edit text
                // comes from the data-filtered editor-to-display conversion, empty when null.
                if (valueList.ShouldDisplayText)
                {
                    elementText = this.GetElementText(element, false);

                    if (this.EditorValue != null)
                    {
                        if (!this.IsValueProvidedByCheckedItems(element))
                            selectedText = valueList.GetText(this.EditorValue, ref selectedIndex);
                        else
                            selectedText = valueList.GetText(selectedIndex);
                    }
                }
                else
                {
                    if (this.EditorValue != null)
                        selectedText = valueList.GetText(this.EditorValue, ref selectedIndex);

                    elementText = (string)this.GetDataFilteredDestinationValue(ConversionDirection.EditorToDisplay, owner, ownerContext);

                    if (elementText == null)
                        elementText = string.Empty;
                }

                DropDownStyle dropDownStyle = this.DropDownStyle;
                EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = this.AutoCompleteModeInfo;

                // In DropDown style the text box is reset to the element text without
                // ValueChanged, unless a filtered list is showing the user's typing.
                if (!autoCompleteModeInfo.IsFilteredDropDownVisible && dropDownStyle == DropDownStyle.DropDown)
                    this.TextBox.SetTextWithoutFiringValueChangedEvent(elementText);

                ValueList vl = valueList as ValueList;
                // A ValueList without an owner is activated for this editor before it is shown.
                if (vl != null && vl.Owner == null)
                    valueList.Activate(this);

                // A filtered list opens with no preselected item or text; otherwise the item
                // matched above is preselected.
                if (autoCompleteModeInfo.IsFilteredDropDownVisible)
                    droppedDown = valueList.DropDown(dropDownRect, -1, null);
                else
                    droppedDown = valueList.DropDown(dropDownRect, selectedIndex, selectedText);

                // Lists that do not display text get the matched index written back as the
                // selection.
                if (!valueList.ShouldDisplayText)
                    valueList.SelectedItemIndex = selectedIndex;

                if (droppedDown)
                {
                    // Select-all is skipped while a filtered list shows the user's typing.
                    if (!autoCompleteModeInfo.IsFilteredDropDownVisible)
                        this.SelectAllTextBoxText();

                    // The button state is reset once the list is open, except for the
                    // Windows8Button style.
                    if (buttonElement != null && buttonElement.ButtonStyle != UIElementButtonStyle.Windows8Button)
                        buttonElement.ButtonState = default(UIElementButtonState);

                    // DropDownList children are dirtied after a successful drop.
                    if (dropDownStyle == DropDownStyle.DropDownList)
                        element.DirtyChildElements(true);
                }

                return droppedDown;
            }
            finally
            {
                this.isDroppingDown = false;
            }
        }

        /// <summary>
        /// Closes up the value list and restores the focus.
        /// </summary>
        protected override void DoCloseUp()
        {
            // Closes the list and restores focus. dontProcessIValueListOwnerCloseUp is set during
            // the close so IValueListOwner.OnCloseUp does not call back into CloseUp, and the
            // finally clears it even if CloseUp throws.
            try
            {
                this.dontProcessIValueListOwnerCloseUp = true;
                IValueList valueList = this.ValueList;
                valueList.CloseUp();
            }
            finally
            {
                this.dontProcessIValueListOwnerCloseUp = false;
            }

            // Edit mode can end as the list closes; then nothing else is restored.
            if (this.ElementBeingEdited == null)
                return;

            if (this.DropDownStyle != DropDownStyle.DropDownList)
            {
                bool isOnActiveForm = true;

                try
                {
                    // Any exception from the check leaves isOnActiveForm true.
                    isOnActiveForm = Utilities.IsControlOnActiveForm(this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext));
                }
                catch
                {
                }

                if (isOnActiveForm)
                {
                    if (this.SetFocusToEditControlOnCloseUp)
                    {
                        ValueList vl = this.ValueList as ValueList;

                        // Focus returns to the text box when the list is not a ValueList or its
                        // drop-down has focus; otherwise only when the drop-down is the active
                        // control of the active parent form.
                        if (vl == null || (vl.DropDown != null && vl.DropDown.Focused))
                        {
                            this.TextBox.SetFocusWithValidation();
                        }
                        else
                        {
                            try
                            {
                                Form form = UltraControlBase.GetParentForm(this.TextBox);

                                if (form != null && Utilities.ActiveForm == form && vl.DropDown != null &&
                                    object.ReferenceEquals(form.ActiveControl, vl.DropDown))
                                    this.TextBox.SetFocusWithValidation();
                            }
                            catch
                            {
                            }
                        }
                    }

                    // On the active form the text is then selected, subject to the auto-complete
                    // rules in SelectAllTextBoxText.
                    this.SelectAllTextBoxText();
                }
            }
            else
            {
                // DropDownList has no text box, so focus goes to the owner control when the
                // drop-down had it.
                ValueList vl = this.ValueList as ValueList;

                if (vl == null || (vl.DropDown != null && vl.DropDown.Focused))
                {
                    Control control = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
                    Utilities.SetFocusToOwnerIfActive(control, control);
                }
            }

            // Undoes the setting made in DoDropDown.
            this.TextBox.DisableOwnerOnLeaveNotification = false;

            if (this.ElementBeingEdited != null)
            {
                EditorWithComboDropDownButtonUIElement buttonElement = this.ElementBeingEdited.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement)) as EditorWithComboDropDownButtonUIElement;

                if (buttonElement != null)
                {
                    buttonElement.Pushed = false;
                    buttonElement.Invalidate();
                }
            }

            // Appearance is reapplied after the button is released; lists without text display
            // also rebuild the element's children.
            this.TextBox.ApplyAppearance();

            if (!this.ValueList.ShouldDisplayText)
                this.ElementBeingEdited.DirtyChildElements();
        }

        /// <summary>
        /// Called before the drop down is displayed.
        /// </summary>
        protected override void OnBeforeDropDown(ref bool cancel)
        {
            base.OnBeforeDropDown(ref cancel);
        }

        /// <summary>
        /// Called after the drop down is displayed.
        /// </summary>
        protected override void OnAfterDropDown()
        {
            // Ensures a cursor is set after the list opens.
            if (Cursor.Current == null)
                Cursor.Current = Cursors.Default;

            base.OnAfterDropDown();
        }

        /// <summary>
        /// Called after the drop down is closed.
        /// </summary>
        protected override void OnAfterCloseUp()
        {
            base.OnAfterCloseUp();

            // Dirties the edited element so it redraws after the list closes.
            if (this.ElementBeingEdited != null)
                this.ElementBeingEdited.DirtyChildElements();
        }

        /// <summary>
        /// Called when the editor is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
        }

        /// <summary>
        /// Closing by keyboard counts as a commit with the ToggleDropDown trigger; opening raises
        /// nothing and needs an edited element.
        /// </summary>
        private void ToggleDropDownStateByKeyboard()
        {
            if (this.IsDroppedDown)
            {
                this.CloseUp();
                this.OnSelectionChangeCommitted(new UltraWinEditors.SelectionChangeCommittedEventArgs(SelectionChangeCommittedTrigger.ToggleDropDown));
                return;
            }

            if (this.ElementBeingEdited != null)
                this.DropDown();
        }

        /// <summary>
        /// Requires an edited element; returns the screen point of its drawing rectangle's top-left
        /// corner.
        /// </summary>
        private Point GetDropDownOriginInScreenCoords()
        {
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            Control control = element.Control;
            Rectangle drawingRect = element.DrawingRect;
            return control.PointToScreen(drawingRect.Location);
        }

        /// <summary>
        /// Writes the selected item's display text into the text box without ValueChanged. It does
        /// nothing while auto-complete is processing a text change, so typed text is not
        /// overwritten, and nothing outside edit mode or without a list.
        /// </summary>
        private void UpdateTextBoxContents()
        {
            EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = this.AutoCompleteModeInfo;

            if (autoCompleteModeInfo.IsProcessingTextChanged)
                return;

            if (!this.IsInEditMode)
                return;

            if (this.ValueList == null)
                return;

            // The value at the selected index is converted through the data filter; a null result
            // becomes empty while the element is editing and the owner's null text otherwise.
            object value = this.ValueList.GetValue(this.ValueList.SelectedItemIndex);
            EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
            object ownerContext = this.ElementBeingEdited.OwnerContext;

            string text = (string)this.GetDataFilteredDestinationValue(value, ConversionDirection.EditorToDisplay, owner, ownerContext);

            if (text == null)
            {
                if (this.ElementBeingEdited.IsInEditMode)
                    text = string.Empty;
                else
                    this.ElementBeingEdited.Owner.GetNullText(this.ElementBeingEdited.OwnerContext, out text);
            }

            this.TextBox.SetTextWithoutFiringValueChangedEvent(text);
        }

        /// <summary>
        /// Selects all text in DropDown style, except while auto-complete is suggesting, clearing
        /// the selection, closing for an exact match or for no items, or closing a filtered list;
        /// then the caret goes to the end instead.
        /// </summary>
        private void SelectAllTextBoxText()
        {
            EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = this.AutoCompleteModeInfo;

            bool dontSelectAll = autoCompleteModeInfo.IsFilteredDropDownVisible || autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode;
            dontSelectAll = dontSelectAll || autoCompleteModeInfo.IsDropDownClosingByExactMatch || autoCompleteModeInfo.IsDropDownClosingByNoFilteredItems;
            dontSelectAll = dontSelectAll || autoCompleteModeInfo.DontSelectAllText;

            // In the append case during text processing, ProcessAutoComplete sets the selection
            // over the appended text itself, so the caret is not moved here.
            if (dontSelectAll)
            {
                // Place the caret at the end of the text instead of selecting it
                if (!autoCompleteModeInfo.IsAppendMode || !autoCompleteModeInfo.IsProcessingTextChanged)
                {
                    EmbeddableTextBox textBox = this.TextBox;
                    string text = textBox == null ? null : textBox.Text;
                    int length = text == null ? 0 : text.Length;

                    // Empty text leaves the caret where it is.
                    if (length > 0)
                    {
                        textBox.SelectionStart = length;
                        textBox.SelectionLength = 0;
                    }
                }

                return;
            }

            // DropDownList has no text box text to select.
            if (this.DropDownStyle == DropDownStyle.DropDown)
                this.TextBox.SelectAll();
        }

        #endregion //Drop Down Support

        #region InternalOnEmbeddableTextBoxListenerKeyDown

        /// <summary>
        /// Processes a key down in the edit portion or the owner of the editor.
        /// </summary>
        /// <param name="e">KeyEventArgs for the event.</param>
        protected internal virtual void InternalOnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
        {
            // Handles keys from the text box or, for DropDownList, from the owner. Toggle keys
            // come first, then the checked-item and read-only filters, then list navigation and
            // commit keys; DropDownList children are dirtied at the end.
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            if (element == null)
                return;

            bool valueIsProvidedByCheckedItems = this.IsValueProvidedByCheckedItems();

            // Alt+Up, Alt+Down and F4 toggle the drop down
            if ((e.KeyData & Keys.Alt) == Keys.Alt)
            {
                // Alt is tested as a flag, so Alt with other modifiers plus Up or Down also
                // toggles; F4 must be pressed alone.
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    this.ToggleDropDownStateByKeyboard();
                    e.Handled = true;
                }
            }
            else if (e.KeyData == Keys.F4)
            {
                this.ToggleDropDownStateByKeyboard();
                e.Handled = true;
            }

            // These key classes compare KeyData exactly, so modified keys fall outside them.
            bool isDroppedDown = this.IsDroppedDown;
            bool isReadOnly = element.Owner.IsReadOnly(element.OwnerContext);
            Keys keyData = e.KeyData;

            bool isNavigationKey = keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right ||
                keyData == Keys.PageUp || keyData == Keys.PageDown || keyData == Keys.Home || keyData == Keys.End;
            bool isCommitKey = keyData == Keys.Return || keyData == Keys.Escape;
            bool isSpaceKey = keyData == Keys.Space;
            bool isAltF4 = keyData == (Keys.F4 | Keys.Alt);

            if (this.IsInEditMode)
            {
                // Multiselect without keyboard input: while closed every key except Alt+F4 is
                // swallowed; while open only navigation keys, Return, Escape and Space get
                // through.
                if (valueIsProvidedByCheckedItems && !this.AllowKeyboardInputForMultiSelect && !isAltF4)
                {
                    bool suppressKey = false;

                    if (isDroppedDown)
                    {
                        if (!isNavigationKey && !isCommitKey && !isSpaceKey)
                            suppressKey = true;
                    }
                    else
                        suppressKey = true;

                    if (suppressKey)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                // Read-only owners ignore Return and navigation keys entirely.
                if (isReadOnly && (keyData == Keys.Return || isNavigationKey))
                    return;
            }

            if (this.ValueList != null)
            {
                ValueList vl = this.ValueList as ValueList;
                bool hasDropDown = vl != null && vl.DropDown != null;
                // -2 marks a list without a drop-down control; -1 is the value
                // ClearHighlightedItem uses for no highlight.
                int highlightIndex = hasDropDown ? vl.DropDown.HighlightItemIndex : -2;

                switch (e.KeyData)
                {
                    // Return commits only while open: it closes the list and applies the
                    // highlighted row, or the last selected item when none is highlighted.
                    case Keys.Return:
                        if (!this.IsDroppedDown)
                            break;

                        int dropDownIndex = -2;

                        // Drop-down rows can differ from list items, so the highlighted row is
                        // mapped to its index in ValueListItems.
                        if (hasDropDown && highlightIndex >= 0 && highlightIndex < vl.DropDown.Items.Count)
                            dropDownIndex = vl.ValueListItems.IndexOf(vl.DropDown.Items[highlightIndex]);

                        this.CloseUp();

                        // Example: highlight 2 mapping to item 4 selects 4; no valid highlight
                        // (-2) reselects lastSelectedItemIndex. A negative result skips the
                        // commit.
                        int newSelectedIndex = dropDownIndex == -2 ? this.lastSelectedItemIndex : dropDownIndex;

                        if (newSelectedIndex >= 0)
                        {
                            if (this.ValueList != null)
                            {
                                try
                                {
                                    // Events are suppressed when there is no drop-down control or
                                    // the highlight equals the last selected index.
                                    this.suppressEventFiring = highlightIndex == -2 || this.lastSelectedItemIndex == highlightIndex;
                                    this.ValueList.SelectedItemIndex = newSelectedIndex;
                                    this.lastSelectedItemIndex = newSelectedIndex;
                                }
                                finally
                                {
                                    this.suppressEventFiring = false;
                                }
                            }

                            // The trigger is set before the commit so the committed event reports
                            // EnterKey.
                            this.lastSelectionChangeCommittedTrigger = SelectionChangeCommittedTrigger.EnterKey;

                            IValueListOwner valueListOwner = this;
                            valueListOwner.OnSelectionChangeCommitted();

                            if (vl != null)
                            {
                                IMRUListProvider mruListProvider = this;

                                // A committed drop-down item moves to the front of the MRU list
                                // and the list's contents version is bumped.
                                if (mruListProvider.SupportsMRUList)
                                {
                                    ValueListItem selectedItem = vl.DropDown.SelectedItem;

                                    if (selectedItem != null)
                                    {
                                        mruListProvider.OnSelectionChangeCommitted(selectedItem);
                                        vl.BumpContentsVersion();
                                    }
                                }
                            }
                        }

                        // SuppressKeyPress keeps the Return character from reaching the text box
                        // after it was used to commit.
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        break;

                    case Keys.Escape:
                        // Escape closes an open list through the list itself and marks the key
                        // handled.
                        if (this.IsDroppedDown && this.ValueList != null)
                        {
                            this.ValueList.CloseUp();
                            e.Handled = true;
                        }
                        break;

                    // Space cycles the check state of the selected item when checked items supply
                    // the value and the list is enabled; CalculateNextState uses three states when
                    // the list's style is TriState.
                    case Keys.Space:
                        if (this.IsDroppedDown)
                        {
                            EditorCheckedListSettings cilSettings = this.GetCheckedListSettings(this.ElementBeingEdited);

                            if (cilSettings != null && cilSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems)
                            {
                                int selectedIndex = this.SelectedIndex;

                                if (selectedIndex >= 0)
                                {
                                    ICheckedItemList cil = this.ValueList as ICheckedItemList;

                                    if (cil != null && cil.Enabled)
                                    {
                                        CheckState checkState = cil.GetCheckState(selectedIndex);
                                        CheckState nextCheckState = ToggleEditorBase.CalculateNextState(checkState, cil.CheckBoxStyle == CheckStyle.TriState);
                                        cil.SetCheckState(selectedIndex, nextCheckState);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        break;

                    // Page keys scroll by a page and are always handled.
                    case Keys.PageUp:
                        this.ValueList.ScrollPageUpPageDown(true);
                        e.Handled = true;
                        break;

                    case Keys.PageDown:
                        this.ValueList.ScrollPageUpPageDown(false);
                        e.Handled = true;
                        break;

                    // Home and End jump to the last or first item only in DropDownList; in
                    // DropDown they stay caret keys for the text box.
                    case Keys.End:
                        if (this.DropDownStyle == DropDownStyle.DropDownList)
                            this.ValueList.MoveFirstItemLastItem(true);
                        break;

                    case Keys.Home:
                        if (this.DropDownStyle == DropDownStyle.DropDownList)
                            this.ValueList.MoveFirstItemLastItem(false);
                        break;

                    // Left and Right step the selection only in DropDownList; passing true moves
                    // to the previous item.
                    case Keys.Left:
                        if (this.DropDownStyle == DropDownStyle.DropDownList)
                        {
                            this.ValueList.MoveNextItemPreviousItem(true);
                            this.SelectAllTextBoxText();
                            e.Handled = true;
                        }
                        break;

                    case Keys.Up:
                        // Up with no highlight in an open list goes to the last item; Up on the
                        // first row leaves the list and restores the earlier text; otherwise it
                        // moves to the previous item.
                        if (highlightIndex == -1 && isDroppedDown)
                            this.ValueList.MoveFirstItemLastItem(true);
                        else if (highlightIndex == 0 && isDroppedDown)
                            this.ClearSelectionHighlightAndSetText();
                        else
                            this.ValueList.MoveNextItemPreviousItem(true);

                        this.SelectAllTextBoxText();
                        e.Handled = true;
                        break;

                    case Keys.Right:
                        if (this.DropDownStyle == DropDownStyle.DropDownList)
                        {
                            this.ValueList.MoveNextItemPreviousItem(false);
                            this.SelectAllTextBoxText();
                            e.Handled = true;
                        }
                        break;

                    case Keys.Down:
                        // The last index counts drop-down rows when a drop-down exists, else list
                        // items. Example: 5 rows and highlight 4 while open restores the earlier
                        // text instead of moving.
                        int lastIndex = hasDropDown ? vl.DropDown.Items.Count - 1 : this.ValueList.ItemCount - 1;

                        if (highlightIndex == lastIndex && isDroppedDown)
                            this.ClearSelectionHighlightAndSetText();
                        else
                            this.ValueList.MoveNextItemPreviousItem(false);

                        this.SelectAllTextBoxText();
                        e.Handled = true;
                        break;
                }
            }

            // DropDownList shows the selection in the element itself, so its children are rebuilt
            // after any key.
            if (this.DropDownStyle == DropDownStyle.DropDownList)
                this.ElementBeingEdited.DirtyChildElements(true);
        }

        #endregion //InternalOnEmbeddableTextBoxListenerKeyDown

        #region Protected Methods

        /// <summary>
        /// Used internally for UltraCombo functionality.
        /// </summary>
        /// <param name="e">KeyEventArgs for the event.</param>
        protected override void OnOwnerKeyDown(KeyEventArgs e)
        {
            // Owner keys in edit mode take the same path as text box keys, including recording
            // lastKeyDown.
            if (!this.IsInEditMode)
                return;

            ((IEmbeddableTextBoxListener)this).OnKeyDown(e);
        }

        /// <summary>
        /// Override of key press handler.
        /// </summary>
        /// <param name="e">KeyEventArgs for the event.</param>
        protected override void OnOwnerKeyPress(KeyPressEventArgs e)
        {
            if (!this.IsInEditMode)
                return;

            // If we have a data filter, we need to handle auto-editing, etc.
            // with a reapplication of the filter so we can pick up the data filter
            // message/return value.
            if (this.DataFilter != null)
            {
                // The filter is evaluated again only for its side effects; its result and validity
                // are discarded.
                bool isValid;

                this.GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor, out isValid, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
            }

            // When the filter handles display-to-editor conversion, typed characters are left to
            // it.
            if (this.DataFilter != null && this.dfCache.CanHandle[0] == DefaultableBoolean.True)
                return;

            // Only DropDownList selects by typed characters, since DropDown has a text box for
            // them.
            if (this.DropDownStyle == DropDownStyle.DropDownList)
            {
                if (this.ElementBeingEdited != null)
                {
                    EmbeddableUIElementBase element = this.ElementBeingEdited;
                    bool readOnly = element.Owner.IsReadOnly(element.OwnerContext);

                    if (!readOnly)
                    {
                        bool elementDisplayChanged = false;

                        // With AutoEdit a timed multi-character search runs; without it each
                        // character jumps to the next item that matches it.
                        if (this.ElementBeingEdited.Owner.GetAutoEdit(this.ElementBeingEdited.OwnerContext))
                            elementDisplayChanged = this.PerformKeyboardSearch(e.KeyChar);
                        else
                            elementDisplayChanged = this.ProcessAlphaNumericChar(e.KeyChar);

                        // A selection change while closed is committed at once with the EnterKey
                        // trigger; while open, the commit waits for Return or close.
                        if (elementDisplayChanged && !this.IsDroppedDown )
                        {
                            this.OnSelectionChangeCommitted(new UltraWinEditors.SelectionChangeCommittedEventArgs(SelectionChangeCommittedTrigger.EnterKey));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used internally for UltraCombo functionality.
        /// </summary>
        /// <param name="e">KeyEventArgs for the event.</param>
        protected override void OnOwnerKeyUp(KeyEventArgs e)
        {
            // Key up needs no handling.
            if (!this.IsInEditMode)
                return;
        }

        #region IsInputKey
        /// <summary>
        /// Called to determine whether a key is an input key or whether it should be 
        /// preprocessed. The method is only called for keys that would not normally be 
        /// processed by the control.
        /// </summary>
        /// <param name="keyData">Key to check</param>
        /// <returns>true if the key should be considered an input key; otherwise false</returns>
        public override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
			// Decides which keys the combo consumes instead of letting the form treat them as
			// navigation; outside edit mode no key is an input key.
			if (!this.IsInEditMode)
				return false;

			// Up, Down and F4 alone are always input keys while editing.
			switch ( keyData )
			{
				// Editor specific keys
				case Keys.Up:
				case Keys.Down:
				case Keys.F4:
					return true;
			}

			// Alt+Up and Alt+Down toggle the list.
			if (keyData == (Keys.Up | Keys.Alt) ||			// Alt-Up
                keyData == (Keys.Down | Keys.Alt))			// Alt-Down
                return true;					

            // Page keys scroll the list.
            if (keyData == Keys.PageUp || keyData == Keys.PageDown)
				return true;

			// Home and End select first or last only in DropDownList.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
			{
                if (keyData == Keys.Home || keyData == Keys.End)
					return true;
			}

			// Return, Escape, Home and End are input keys while the list is open so it can use
			// them.
			if ( keyData == Keys.Return || 
				 keyData == Keys.Return || 
				 keyData == Keys.Home || 
				 keyData == Keys.End || 
				 keyData == Keys.Escape )
			{
				// if we are dropped down, Return means to accept the item and set it as the selected
				// item in the combo box. Note that when the drop-down list is visible, any input key is
				// processed by the drop-down rather than by the combo.
				if ( this.IsDroppedDown )
					return true;				
			}

            // In an open DropDownList, Left and Right step the selection, and Space toggles checks
            // when checked items provide the value.
            if (this.DropDownStyle == DropDownStyle.DropDownList && this.IsDroppedDown)
            {
                if (keyData == Keys.Right || keyData == Keys.Left ||
                    (this.IsValueProvidedByCheckedItems() && keyData == Keys.Space))
                {
                    return true;
                }
            }

            // Any other key in DropDownList is not an input key; DropDown defers to the text
            // editor rules.
            if (this.DropDownStyle == DropDownStyle.DropDownList)
            {
                if (keyData == System.Windows.Forms.Keys.Right || keyData == System.Windows.Forms.Keys.Left)
                    return true;

                return false;
            }
			
            return base.IsInputKey(keyData);
        }
        #endregion // IsInputKey

        #region ApplyDataFilter
        /// <summary>
        /// Returns true when a data filter handles editor-to-display conversion, with text set to
        /// the filter's result. An invalid conversion uses the edit text in edit mode or the
        /// owner's null text when allowInvalidConversion is set, and null otherwise. Returns false
        /// with text null when no filter handles it.
        /// </summary>
        private bool ApplyDataFilter(EmbeddableUIElementBase element, string ownerNullText, bool isInEditMode, bool allowInvalidConversion,
             object elementValue, out string text)
        {
            text = null;

            bool isValid = false;
            object dataFilterResult = null;
            if (this.DataFilter != null)
            {
                dataFilterResult = this.GetDataFilteredDestinationValue(elementValue, ConversionDirection.EditorToDisplay, out isValid, element.Owner, element.OwnerContext);
            }

            if (this.DataFilter != null && this.dfCache.CanHandle[1] == DefaultableBoolean.True)
            {
                if (isValid)
                {
                    text = dataFilterResult as string;
                }
                else if (allowInvalidConversion)
                {
                    if (isInEditMode)
                    {
                        text = this.CurrentEditText;
                    }
                    else
                        text = ownerNullText;
                }
                else
                    text = null;

                return true;
            }

            return false;
        }
        #endregion //ApplyDataFilter

        #region GetElementValue

        /// <summary>
        /// In edit mode the live EditorValue; otherwise the owner's value converted by the
        /// element's own editor.
        /// </summary>
        private object GetElementValue(EmbeddableUIElementBase element)
        {
            if (element == null)
                return null;

            object elementValue = null;

            if (element.IsInEditMode)
                elementValue = this.EditorValue;
            else
            {
                // The editor of the element is resolved with the element's settings
                elementValue = element.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext);
            }
    
            return elementValue;
        }
        #endregion //GetElementValue

        #region GetElementText
        /// <summary>
        /// Computes the text shown for an element. Checked-item values become joined item text or
        /// the null text; other values are matched against the list to find an index, the index is
        /// cached in the owner's editor context, and the item text is then adjusted by data filter,
        /// password character and casing, with free-text and null-text fallbacks.
        /// </summary>
        protected internal override string GetElementText(EmbeddableUIElementBase element, bool ignorePasswordChar)
        {
            if (element == null)
                return string.Empty;

            // Elements whose editor is not a combo have no combo text.
            EditorWithCombo combo = element.Editor as EditorWithCombo;

            if (combo == null)
                return string.Empty;

            // Without a list the plain text editor rules apply.
            if (this.GetValueList(element) == null)
                return base.GetElementText(element, ignorePasswordChar);

            string retVal = null;

            if (this.IsValueProvidedByCheckedItems(element))
            {
                EditorCheckedListSettings cistSettings = this.GetCheckedListSettings(element);
                ICheckedItemList cil = this.GetValueList(element) as ICheckedItemList;
                if (cil != null)
                {
                    EmbeddableEditorOwnerBase owner = element.Owner;
                    object ownerContext = element.OwnerContext;

                    // Values come from the live value in edit mode, otherwise from the owner.
                    IList values = this.GetCheckedItemListValues(cil, cistSettings, element);

                    string text;
                    // A data filter that handles display conversion overrides the joined text.
                    if (this.ApplyDataFilter(element, null, false, false, this.GetElementValue(element), out text))
                        return text;

                    string nullText = null;
                    if (null != owner)
                    {
                        // The null text is used only when no items are checked; an empty null text
                        // still gives the joined text.
                        if (values == null || values.Count == 0)
                        {
                            owner.GetNullText(ownerContext, out nullText);
                            nullText = string.IsNullOrEmpty(nullText) ? string.Empty : nullText;
                        }
                    }
                    if (string.IsNullOrEmpty(nullText))
                        return cil.GetText(values, cistSettings.ListSeparatorResolved);
                    return nullText;
                }
            }

			// determine the drop down style. we need to know if the style if DropDown or DropDownList
			DropDownStyle dropDownStyle = DropDownStyle.DropDown;

            if (this.IsDropDownList(element.Owner, element.OwnerContext))
            {
				dropDownStyle = DropDownStyle.DropDownList;
            }

			// find out if this element is being edited in this combo.
            bool inEditMode = element != null && element == this.ElementBeingEdited;

            // inEditMode above is true only when this element is the one this editor is editing.
            object value = this.GetElementValue(element);

            string nullDisplayText = string.Empty;
            element.Owner.GetNullText(element.OwnerContext, out nullDisplayText);

			IValueList valueList = this.GetValueList(element);

            if (valueList == null)
				return String.Empty;

			// Stays -1 unless an index is found below.
			int index = -1;
			bool editorContextIndexWasSet = false;

			// first preference is to use the selected index in the value list of the
			// combo being edited
			if ((this.IsInEditMode) &&
                (inEditMode) && 
				(this.IsEnteringEditMode == false))
			{
				// While editing, once edit-mode entry has finished, the live selection is used;
				// otherwise the owner's cached index, if it is an int.
				index = valueList.SelectedItemIndex;
			}

			// second preference is to get the index from the owner's EditorContext property
			else
			{
                object ec = element.Owner.GetEditorContext(element.OwnerContext);

				if (ec is int)
				{
					index = ((int)ec);

					editorContextIndexWasSet = true;
				}
			}

            string itemText;

			// A valid index whose item value equals the value is used directly; otherwise the list
			// is searched from that index.
			if (index > -1 && index < valueList.ItemCount)
			{
				object objAtIndex = valueList.GetValue(index);

				if(value != null && value.Equals(objAtIndex))
				{
					itemText = valueList.GetText(index);
				}
				else
				{
					itemText = valueList.GetText(value, ref index);
				}
			}
			else
			{
				// the index may be out of range. recalculate to be on the safe side
				//
				if (index > (valueList.ItemCount-1) )
				{
					// An index past the end is reset to -1 before searching.
					index = -1;
				}

				itemText = valueList.GetText(value, ref index);
			}

			// if we determined an index or originally read EditorContext from the Owner
			// set it now for consistency across clients
			if (index > -1 || editorContextIndexWasSet)
			{
                // The index is written back when one was found, and also whenever it came from the
                // context, so the cached index is replaced by whatever the search produced.
                element.Owner.SetEditorContext(element.OwnerContext, index);
			}

            // Index caching happens before the data filter so the filter cannot skip it.
            if (this.ApplyDataFilter(element, nullDisplayText, inEditMode, true, value, out retVal))
                return retVal;

            // DropDown shows values not in the list as formatted text; in edit mode the format
            // string applies only when AppliesFormatStringWhenInEditMode is true.
            if (itemText == null && dropDownStyle == DropDownStyle.DropDown)
            {
                bool applyFormatString = inEditMode ? this.AppliesFormatStringWhenInEditMode : true;

                itemText = this.DataValueToText(value, element.Owner, element.OwnerContext, applyFormatString);
            }

            if (itemText != null)
            {
                // the passwordchar replaces characters w/ other ones
                if (!ignorePasswordChar && EditorWithText.ApplyPasswordChar(element, ref itemText))
                    return itemText;

                EditorWithText.ApplyCharacterCasing(element, ref itemText);
                return itemText;
            }

            // With no item text and display restricted to the list, the null text is shown.
            if (element.Owner.MustDisplayFromList(element.OwnerContext))
            {
                return nullDisplayText;
            }

            // Otherwise the value's own text is shown.
            return this.DataValueToText(value, element.Owner, element.OwnerContext);
        }
        #endregion //GetElementText

        #region DisplayTextBox

		/// <summary>
		/// Displays the text box.
		/// </summary>
		protected internal override void DisplayTextBox()
		{
			// DropDownList never shows a text box.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				return;

			base.DisplayTextBox ();
        }

        #endregion //DisplayTextBox

        #region ApplyDefaultButtonAppearance

        /// <summary>
        /// Fills defaults only for requested properties that are still unset, clearing each filled
        /// flag so later resolvers skip it.
        /// </summary>
        internal static void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// default colors for the active element
			//
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
                appData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor; 
			}

			if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor; 
			}

			// default colors for the disabled state
			//
			if ( (requestedProps & AppearancePropFlags.BackColorDisabled) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
                appData.BackColorDisabled = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled; 
			}

			if ( (requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
                appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled; 
			}
			
		}
        #endregion //ApplyDefaultButtonAppearance

        #endregion //Protected Methods

        #region ICloneable Members
        /// <summary>
        /// ICloneable copy with no default owner.
        /// </summary>
        object ICloneable.Clone()
        {

            EditorWithCombo cloned = new EditorWithCombo();

            cloned.InitializeFrom(this);

            return cloned;
        }
        #endregion ICloneable Members	
    
        #region InitializeFrom
        /// <summary>
        /// Copies button, draw mode and MRU settings. The MRU list field is assigned by reference,
        /// so both editors share one ArrayList until one of them replaces it.
        /// </summary>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            EditorWithCombo combo = source as EditorWithCombo;
            if (null != combo)
            {
                this.buttonAlignment = combo.buttonAlignment;
                this.buttonDisplayStyle = combo.buttonDisplayStyle;
                this.drawMode = combo.drawMode;
                this.hasMRUList = combo.hasMRUList;
                this.maxMRUItems = combo.maxMRUItems;
                this.mruList = combo.mruList;
                this.autoCompleteIgnoreDiacritics = combo.autoCompleteIgnoreDiacritics;
            }
        }
		#endregion//InitializeFrom

        #region GetValueListItemDisplayTextFromDataValue
        
        /// <summary>
        /// For internal use only
        /// </summary>
        internal static string GetValueListItemDisplayTextFromDataValue(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool isInEditMode)
        {
			// Static text lookup for callers without an editor in edit mode. Checked items give
			// joined text, lists without text display give empty, and otherwise the value is
			// matched from the live or cached index, the match is cached, and an unmatched value
			// gives null or, when the owner must select and display from the list, an empty
			// string.
			if (owner == null)
				return null;

            IValueList valueList = owner.GetValueList(ownerContext);

            if (valueList == null)
                return null;

            EditorCheckedListSettings cistSettings = owner.GetCheckedListSettings(ownerContext);

            if (cistSettings != null && cistSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems)
            {
                ICheckedItemList cil = valueList as ICheckedItemList;
                if (cil != null)
                {
                    return GetCheckedItemListText(cistSettings, cil, valueToConvert, cistSettings.ListSeparatorResolved);
                }
            }

            if (valueList.ShouldDisplayText == false)
                return string.Empty;
					
            int selectedIndex = -1;

            // if the combo is the current element and it is in edit mode then get the selected index from the combo
            if (isInEditMode)
            {
                selectedIndex = valueList.SelectedItemIndex;
            }
            else
            {
				// for combos that are not being edited we need to get get the index
				// from the owner's EditorContext property
                object ec = owner.GetEditorContext(ownerContext);

				if (ec is int)
					selectedIndex = (int) ec;
            }

            // find the first index that matches the value
			string retValue = valueList.GetText(valueToConvert, ref selectedIndex);

            // Only a found index is cached; a miss leaves the owner's context unchanged.
            if (selectedIndex > -1)
                owner.SetEditorContext(ownerContext, selectedIndex);

            if (retValue == null)
            {
                // A value that is not in the list is not displayed when the value
                // must be selected and displayed from the list.
				if(owner.MustSelectFromList(ownerContext) &&
                   owner.MustDisplayFromList(ownerContext))
				{
					retValue = string.Empty;
				}
            }
			
			return retValue;
        }
        #endregion //GetValueListItemDisplayTextFromDataValue

        #region Clone
        /// <summary>
        /// Method to clone the object
        /// </summary>
        /// <param name="defaultOwner"></param>
        /// <returns></returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
			// Same copy as ICloneable.Clone, but bound to the given default owner.
			EditorWithCombo cloned = new EditorWithCombo(defaultOwner);

            cloned.InitializeFrom(this);

            return cloned;
        }
        #endregion //Clone

        #region ResetValueListOnExitEditMode

        /// <summary>
        /// Derived editors return false to keep the list selection when leaving edit mode.
        /// </summary>
        protected virtual bool ResetValueListOnExitEditMode
        {
            get { return true; }
        }
        #endregion //ResetValueListOnExitEditMode

        #region OnTextBoxMouseWheel
        /// <summary>
        /// Called when the mouse wheel is scrolled.
        /// </summary>
        protected virtual void OnTextBoxMouseWheel(MouseEventArgs e)
        {
            // Wheel over the text box: nothing happens outside edit mode, without a list, or for a
            // read-only or disabled owner. While closed it moves one item, toward the previous one
            // for a positive delta; while open a ValueList scrolls itself.
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            EmbeddableEditorOwnerBase owner = element.Owner;
            object ownerContext = element.OwnerContext;
            bool isReadOnly = owner.IsReadOnly(ownerContext);
            bool isDisable = !owner.IsEnabled(ownerContext);
            if (!this.IsInEditMode || this.ValueList == null || isReadOnly || isDisable)
                return;

            HandledMouseEventArgs hme;
            // An already handled HandledMouseEventArgs stops here; otherwise it is marked handled
            // so the wheel is not processed twice.
            if (!this.IsDroppedDown)
            {
                hme = e as HandledMouseEventArgs;
                if (hme != null)
                {
                    if (hme.Handled)
                        return;
                    hme.Handled = true;
                }

                this.ValueList.MoveNextItemPreviousItem(e.Delta > 0);
            }
            else
            {
                ValueList valueList = this.ValueList as ValueList;
                if (valueList != null)
                    valueList.ProcessOnMouseWheel(e);
            }
        }
        #endregion //OnTextBoxMouseWheel

        #region InternalValueList

        /// <summary>
        /// Returns the ValueList assigned to this Editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ValueList InternalValueList
        {
            // Null here; the accessible object then falls back to the owner's list.
            get { return null; }
        }
        #endregion //InternalValueList	
    
        #region CreateAccessibilityInstance
        /// <summary>
        /// Returns an AccessibleObject to be used by the UIElement using this editor.
        /// </summary>
        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Returns the wrapped AccessibleObject of a new combo accessible object.
            return new EditorWithCombo.EditorWithComboAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance	
    
        #region ShouldDisplayTextElement
        /// <summary>
        /// Indicates whether element should display text in its embeddable element.
        /// </summary>
        protected internal override bool ShouldDisplayTextElement(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Uses the live list while editing and the owner's list otherwise; no list means text
            // is shown.
            IValueList valueList = null;

            if ( this.IsInEditMode )
            {
                valueList = this.ValueList;
            }
            else
            {
                if (owner == null)
                    valueList = null;
                else
                    valueList = owner.GetValueList(ownerContext);
            }

            if (valueList == null)
                return true;

            return  valueList.ShouldDisplayText;
        }
        #endregion //ShouldDisplayTextElement	
    
        #region IsDropDownList
        /// <summary>
        /// Determines whether editor is a drop down list editor
        /// </summary>
        /// <param name="owner">Owner of editor</param>
        /// <param name="ownerContext">Data context of editor</param>
        /// <returns>If return value is true, editor must select its value from the list</returns>
        /// <remarks>
        /// <para class="body">This method is called by editors to determine whether they should accept text that doesn't match an item in the list.</para>
        /// </remarks>
        protected internal override bool IsDropDownList(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The owner decides; without an owner free text is allowed.
            if (owner != null)
                return owner.MustSelectFromList(ownerContext);

            return false;
        }

        #endregion //IsDropDownList

        #region ProcessTextBoxTextChanged
        
        /// <summary>
        /// Evaluates whether the text in the TextBox mataches any of the items in the ValueList associated with this Editor.
        /// </summary>
        protected virtual bool ProcessTextBoxTextChanged()
        {
            // Drops the selectionChangedByAutoEdit result.
            bool dummy = false;
            return this.ProcessTextBoxTextChanged(out dummy);
        }

        /// <summary>
        /// Evaluates whether the text in the TextBox mataches any of the items in the ValueList associated with this Editor.
        /// </summary>
        /// <param name="selectionChangedByAutoEdit">[out] Indicates if the SelectedIndex has changed as a result of the auto edit.</param>
        protected virtual bool ProcessTextBoxTextChanged(out bool selectionChangedByAutoEdit)
        {
            // Handles a text change: auto-complete first; if it declines, an empty text clears the
            // selection, the text is mapped to an item value or kept as text, a matching item is
            // highlighted in an open list, and EditorValue is set. Returns whether the caller
            // should raise ValueChanged.
            object oldEditorValue = this.EditorValue;
            selectionChangedByAutoEdit = false;

            // Realigns the selection with EditorValue first, so the old index reflects the value
            // before this change.
            int oldSelectedIndex = this.GetSelectedIndex(true);

            bool performedAutoSelect = true;

            string newSelectedItemText = this.TextBox.Text;

            if (this.ProcessAutoComplete(this.lastKeyDown, newSelectedItemText, oldEditorValue))
            {
                // If edit mode ended during auto-complete, the change is reported as a selection
                // change.
                if (!this.IsInEditMode)
                {
                    selectionChangedByAutoEdit = true;
                    return false;
                }

                // With the suggest list hidden, a new SelectedIndex means auto-complete chose an
                // item.
                selectionChangedByAutoEdit = !this.AutoCompleteModeInfo.IsFilteredDropDownVisible && this.SelectedIndex != oldSelectedIndex;
                return false;
            }

            // If we are not in edit mode at this point, we can't process the rest of this method.
            if (this.IsInEditMode == false)
                return false;

            // Cleared text clears the selection; a ValueList then reports no ValueChanged from
            // here.
            if (string.IsNullOrEmpty(newSelectedItemText))
            {
                if (this.ValueList != null && this.ValueList.SelectedItemIndex >= 0)
                {
                    this.ValueList.SelectedItemIndex = -1;

                    if (this.ValueList is ValueList)
                        performedAutoSelect = false;
                }
            }

            object newEditorValue = newSelectedItemText;

            if (this.ValueList != null)
            {
                int selIndex = this.ValueList.SelectedItemIndex;
                // Text that matches no item becomes the value itself.
                newEditorValue = this.ValueList.GetValue(newSelectedItemText, ref selIndex);
                if (newEditorValue == null)
                    newEditorValue = newSelectedItemText;

                if (selIndex >= 0)
                {
                    ValueList valueList = this.ValueList as ValueList;
                    if (null != valueList)
                    {
                        ValueListDropDown ddList = valueList.HasDropDownControlBeenCreated ? valueList.DropDown : null;
                        // In an open drop-down the matched item is located among the drop-down
                        // rows, whose positions can differ from list indexes.
                        if (null != ddList && ddList.IsDroppedDown && selIndex < valueList.ValueListItems.Count)
                        {
                            ValueListItem selVLI = valueList.ValueListItems[selIndex];
                            int ddIndex = ddList.Items.IndexOf(selVLI);
                            if (ddIndex >= 0)
                            {
                                ddList.BringItemIntoView(ddIndex, ValueListDropDownAction.SelectPreviousItem);
                                // The matched item is brought into view and highlighted.
                                ddList.HighlightItemIndex = ddIndex;
                            }
                        }
                    }
                }
            }

            // EditorValue is set whether or not an item matched.
            this.EditorValue = newEditorValue;

            if (this.ValueList != null)
            {
                // Children are rebuilt and redrawn so the element reflects the new value.
                this.ElementBeingEdited.DirtyChildElements(false);
                this.ElementBeingEdited.VerifyChildElements(true);
                this.ElementBeingEdited.Invalidate(true);
            }

            return performedAutoSelect;
        }
        #endregion //ProcessTextBoxTextChanged

		#region FilteredItems

		internal List<ValueListItem> FilteredItems
		{
			get
			{
				// Null outside edit mode or when no filtered suggest list is showing, without
				// creating AutoCompleteModeInfo.
				if(this.IsInEditMode == false)
					return null;

				if (this.autoCompleteModeInfo == null || this.autoCompleteModeInfo.IsFilteredDropDownVisible == false)
					return null;

				ValueList valueList = this.ValueList as ValueList;

				if (valueList == null)
					return null;

				ValueListDropDown dropDown = valueList.DropDown;

				if (null == dropDown)
					return null;

				// The filtered collection is verified before its items are returned.
				FilteredValueListDropDownItemsCollection ddItems = dropDown.FilteredItems;

				ddItems.VerifyCollection();

				return ddItems.Items;

			}
		}

		#endregion //FilteredItems

		#region CheckItems Support

        #region GetCheckedListSettings

        /// <summary>
        /// Handles both a missing element and, in the overload, a missing owner by returning null.
        /// </summary>
        protected EditorCheckedListSettings GetCheckedListSettings(EmbeddableUIElementBase embeddableElement)
        {
            return this.GetCheckedListSettings(embeddableElement == null ? null : embeddableElement.Owner, embeddableElement == null ? null : embeddableElement.OwnerContext);
        }

        protected EditorCheckedListSettings GetCheckedListSettings(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            if (owner == null)
                return null;

            return owner.GetCheckedListSettings(ownerContext);
        }
        #endregion // GetCheckedListSettings

        #region OnCheckedItemListCheckStateChanged

        /// <summary>
        /// Runs when a checked item changes state. For a checked-items value source, EditorValue
        /// takes the list's value, the text box shows the joined item text, DropDownList redraws,
        /// and ValueChanged follows unless suppressed or turned off by
        /// RaiseValueChangedWhenCheckStateChanged.
        /// </summary>
        private void OnCheckedItemListCheckStateChanged(object sender, EditorCheckedListSettings.CheckStateChangedEventArgs e)
        {
            EditorCheckedListSettings cistSettings = this.GetCheckedListSettings(this.ElementBeingEdited);

            if (cistSettings != null && cistSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems)
            {
                ICheckedItemList cil = sender as ICheckedItemList;
                string newDisplayText = null;

                // A sender that is not a checked list keeps the current value and text.
                object editorValue = null == cil ? this.EditorValue : cil.Value;
                this.EditorValue = editorValue;

                newDisplayText = null == cil ? this.CurrentEditText : cil.GetText(editorValue as IList, cistSettings.ListSeparatorResolved);

                this.SetTextBoxText(newDisplayText, true);

                if (this.DropDownStyle == DropDownStyle.DropDownList)
                {
                    EmbeddableUIElementBase element = this.ElementBeingEdited;

                    if (element != null)
                        element.DirtyChildElements(true);
                    
                }

                if (false == this.suppressEventFiring && this.RaiseValueChangedWhenCheckStateChanged)
                    this.RaiseValueChangedEvent();
            }
        }
        #endregion // OnCheckedItemListCheckStateChanged

        #region InitializeCheckedItemList
        /// <summary>
        /// Called with true on entering edit mode and false on leaving. Entry seeds the check
        /// states from the value when checked items supply it, then subscribes; exit unsubscribes,
        /// and removal with a new delegate works because delegates compare by target and method.
        /// </summary>
        protected virtual void InitializeCheckedItemList(bool enteringEditMode)
        {
            // Outside edit mode no element is passed, so no settings are found and nothing
            // happens.
            EmbeddableUIElementBase element = this.IsInEditMode ? this.ElementBeingEdited : null;
            EditorCheckedListSettings cilSettings = this.GetCheckedListSettings(element);

            ICheckedItemList cil = cilSettings == null ? null : this.ValueList as ICheckedItemList;
            if (null != cil)
            {
                if (enteringEditMode)
                {
                    if (cilSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems)
                    {
                        cil.Value = this.GetCheckedItemListValues(cil, cilSettings, element);
                    }

                    cil.CheckStateChanged += new EditorCheckedListSettings.CheckStateChangedHandler(this.OnCheckedItemListCheckStateChanged);
                }
                else
                {
                    cil.CheckStateChanged -= new EditorCheckedListSettings.CheckStateChangedHandler(this.OnCheckedItemListCheckStateChanged);
                }
            }
        }
        #endregion // InitializeCheckedItemList

        #region GetCheckedItemListValues

        /// <summary>
        /// Converts the element's live value, or the owner's value when not editing, into the
        /// checked values; null without an element.
        /// </summary>
        private IList GetCheckedItemListValues(ICheckedItemList checkedItemList, EditorCheckedListSettings checkedListSettings, EmbeddableUIElementBase embeddableElement)
        {
            if (embeddableElement == null)
                return null;

            EmbeddableEditorOwnerBase owner = embeddableElement.Owner;
            object ownerContext = embeddableElement.OwnerContext;

            object value = embeddableElement.IsInEditMode ? this.EditorValue : owner.GetValue(ownerContext);

            IList checkedItemListValues = checkedListSettings.GetValues(checkedItemList, value);

            return checkedItemListValues;
        }

        #endregion // GetCheckedItemListValues

        #region GetCheckedItemListText

        /// <summary>
        /// Joins item text with the separator. A value that is not a list is split through the
        /// settings first; null inputs give empty. Example: values [1, 3] with texts One and Three
        /// and separator ", " give "One, Three".
        /// </summary>
        private static string GetCheckedItemListText(EditorCheckedListSettings checkedListSettings, ICheckedItemList checkedItemList, object value, string listSeparator)
        {
            if (checkedItemList == null || value == null)
                return string.Empty;

            int selectedIndex = -1;

            StringBuilder sb = new StringBuilder();
            IList cilValues = value as IList;
            if (cilValues == null && checkedListSettings != null && checkedItemList != null)
                cilValues = checkedListSettings.GetValues(checkedItemList, value);

            if (cilValues == null)
                return string.Empty;

            IValueList valueList = checkedItemList as IValueList;

            int itemCount = cilValues.Count;
            for (int i = 0; i < itemCount; ++i)
            {
                object item = cilValues[i];
                string itemText = valueList.GetText(item, ref selectedIndex);

                // Append(null) adds nothing, so a value without item text leaves only its
                // separator.
                sb.Append(itemText);

                if (i < itemCount - 1)
                    sb.Append(listSeparator);
            }

            return sb.ToString();
        }

        #endregion // GetCheckedItemListText

        /// <summary>
        /// Shorthand for the element being edited.
        /// </summary>
        internal bool IsValueProvidedByCheckedItems()
        {
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            return this.IsValueProvidedByCheckedItems(element);
        }

        internal bool IsValueProvidedByCheckedItems(EmbeddableUIElementBase embeddableElement)
        {
            return this.IsValueProvidedByCheckedItems(embeddableElement == null ? null : embeddableElement.Owner, embeddableElement == null ? null : embeddableElement.OwnerContext);
        }

        /// <summary>
        /// True only when the owner's checked-list settings take the value from checked items;
        /// false without an owner or settings.
        /// </summary>
        protected virtual bool IsValueProvidedByCheckedItems(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            EditorCheckedListSettings cilSettings = owner == null ? null : this.GetCheckedListSettings(owner, ownerContext);
            if (cilSettings != null)
            {
                return cilSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems;
            }

            return false;
        }
        #endregion // CheckItems Support

        #region AdjustAutoCompleteMode
        /// <summary>
        /// Adjusts the autocomplete mode to use for autosuggestion and autoappending.
        /// </summary>
        private void AdjustAutoCompleteMode(ref AutoCompleteMode autoCompleteMode)
        {
            // Narrows the requested mode for checked lists: a checked-items value source turns
            // auto-complete off, and a list with check boxes drops suggesting, so Suggest becomes
            // None and SuggestAppend becomes Append. Other lists keep the mode.
            if (autoCompleteMode != AutoCompleteMode.None)
            {
                ICheckedItemList cil = this.ValueList as ICheckedItemList;
                EditorCheckedListSettings cilSettings = cil != null ? this.GetCheckedListSettings(this.ElementBeingEdited) : null;
                if (cilSettings != null)
                {
                    if (cilSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems)
                    {
                        autoCompleteMode = AutoCompleteMode.None;
                    }
                    // if we have check boxes, autosuggest will not work properly so we should only
                    // allow the autoappending.
                	else if (cil.CheckBoxStyle != CheckStyle.None)
                    {
                        if (autoCompleteMode == AutoCompleteMode.Suggest)
                            autoCompleteMode = AutoCompleteMode.None;
                        else if (autoCompleteMode == AutoCompleteMode.SuggestAppend)
                            autoCompleteMode = AutoCompleteMode.Append;
                    }
                }
            }
        }
        #endregion // AdjustAutoCompleteMode
        
        #region RaiseValueChangedWhenCheckStateChanged
        /// <summary>
        /// Specifies whether ValueChanged event should be raised when check state on one of the items in a checked list changes.
        /// </summary>
        protected virtual bool RaiseValueChangedWhenCheckStateChanged
        {
            get { return true; }
        }
        #endregion // RaiseValueChangedWhenCheckStateChanged

        #region AllowKeyboardInputForMultiSelect
        /// <summary>
        /// Determines whether to allow keyboard input for multiselect lists.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        protected virtual bool AllowKeyboardInputForMultiSelect
        {
            get { return false; }
        } 
        #endregion // AllowKeyboardInputForMultiSelect

		#region KeyboardSearch

        /// <summary>
        /// Keyboard match used when MRU support is on: returns the index of an item matching the
        /// text, searching after the selected item first and then from 0, or null when MRU is
        /// unsupported or empty or nothing matches. mruListCount reports the MRU size.
        /// </summary>
        private System.Nullable<int> ProcessAlphaNumericCharMRU(string charString, int selectedIndex, out int mruListIndex, out int mruListCount)
        {
            mruListIndex = -1;
            mruListCount = 0;

            IValueList valueList = this.ValueList;
            if (valueList == null || valueList.ItemCount == 0)
                return null;

            IMRUListProvider mruListProvider = this;
            if (mruListProvider == null || !mruListProvider.SupportsMRUList)
                return null;

            System.Collections.ArrayList mruList = mruListProvider.MRUList;
            if (mruList == null || mruList.Count == 0)
                return null;

            mruListCount = mruList.Count;

            object val = null;

            // check if any item starting from the current selectedIndex, till the end of the list matches.
            int startIndex = selectedIndex < 0 ? -1 : selectedIndex + 1;
            // Example: selection 2 starts the first lookup at 3; no selection starts it at -1.
            val = valueList.GetValue(charString, ref selectedIndex, startIndex, true);

            if (val != null)
                return selectedIndex;

            // check the start of the value list till the end to some matching item.
            selectedIndex = 0;
            val = valueList.GetValue(charString, ref selectedIndex, 0, true);

            if (null != val)
                return selectedIndex;

            return null;
        }

        /// <summary>
        /// An open ValueList selects by keyboard with the MRU position and count; otherwise the
        /// list index is set directly.
        /// </summary>
        private void SetSelectedItemIndex(IValueList valueList, int value, int mruListIndex, int mruListCount)
        {
            if (valueList == null)
                return;

            ValueList vl = valueList as ValueList;
            if (vl != null && this.IsDroppedDown)
            {
                ValueListDropDown dropDown = vl.DropDown;
                dropDown.SelectItemByKeyboard(value, mruListIndex, mruListCount);
            }
            else
                valueList.SelectedItemIndex = value;
        }

        /// <summary>
        /// Selects through the MRU path only when the item's value is in the MRU list, reporting
        /// whether it did. Example: MRU [B, A] and an item whose value is A give MRU index 1 and
        /// count 2.
        /// </summary>
        private bool SetSelectedItemIndex(IValueList valueList, int value, object[] mruList)
        {
            if (valueList == null)
                return false;

            int mruListIndex = -1;

            if (mruList != null && mruList.Length > 0)
            {
                object valAtIdx = valueList.GetValue(value);

                for (int k = 0; k < mruList.Length; k++)
                {
                    if (object.Equals(valAtIdx, mruList[k]))
                    {
                        mruListIndex = k; 
                        break;
                    }
                }
            }

            if (mruListIndex != -1)
            {
                this.SetSelectedItemIndex(valueList, value, mruListIndex, mruList.Length);
                return true;
            }

            return false;
        }

        #region PerformKeyboardSearch
        /// <summary>
        /// Selects by typed characters in DropDownList with AutoEdit; keys within the interval
        /// build a search string matched as a case-insensitive prefix of item text. Example without
        /// MRU, items apple, apricot, banana and apple selected: a starts a new string, searches
        /// from 1 and selects apricot; p soon after gives ap, searches from 1, finds apricot again,
        /// so nothing changes and false is returned.
        /// </summary>
        internal bool PerformKeyboardSearch(char keyChar)
        {
            bool retVal = false;

            IValueList valueList = this.ValueList;

            if (false == this.IsInEditMode ||
                this.DropDownStyle != DropDownStyle.DropDownList ||
                null == valueList ||
                0 == valueList.ItemCount ||
                null == this.ElementBeingEdited ||
                false == this.ElementBeingEdited.Owner.GetAutoEdit(this.ElementBeingEdited.OwnerContext))
                return false;

            int currentTime = System.Environment.TickCount;
            // If the keystroke occurred after our search interval,
            // clear the search string
            // 
            if (false == (currentTime - this.lastKeystrokeTimeStamp >= 0 && currentTime - this.lastKeystrokeTimeStamp <= this.keyboardSearchInterval))
                this.keyboardSearchString = string.Empty;

            // Don't do a keyboard search if the text box has the "\r" character in it.
            //
            if (this.keyboardSearchString == "\r")
                this.keyboardSearchString = string.Empty;

            // A new string searches from the item after the selected one, so the same letter typed
            // after a pause moves to the next match; a continued string searches from the selected
            // item itself.
            bool startingNewString = false;
            if ( this.keyboardSearchString.Length == 0 )
            {
                startingNewString = true;
            }

            // Char.ToLower and string.ToLower both use the current culture, so the search string
            // and item text are lowered alike.
            this.lastKeystrokeTimeStamp = currentTime;
            // The search string is user entered text, so it is lower cased based on the user culture.
            this.keyboardSearchString += Char.ToLower(keyChar).ToString();

            int mruListIndex = -1, mruListCount = 0;
            // An MRU match wins over the plain search.
            System.Nullable<int> resultVal = this.ProcessAlphaNumericCharMRU(this.keyboardSearchString, valueList.SelectedItemIndex, out mruListIndex, out mruListCount);
            if (resultVal != null)
            {
                this.SetSelectedItemIndex(valueList, (int)resultVal, mruListIndex, mruListCount);
                return true;
            }

            int startAtIndex;
            if (valueList.SelectedItemIndex != -1)
            {
                startAtIndex = valueList.SelectedItemIndex;

                // A new search string starts after the selected item
                if (startingNewString == true)
                    startAtIndex++;
            }
            else
                startAtIndex = 0;

            // Searches from startAtIndex to the end, then wraps to the items before startAtIndex.
            int index = EditorWithCombo.IndexOfItem(valueList, this.keyboardSearchString, startAtIndex, valueList.ItemCount);
            if (index == -1)
            {
                index = EditorWithCombo.IndexOfItem(valueList, this.keyboardSearchString, 0, startAtIndex);
            }
            
            // Reselecting the current item is not a change.
            if (index >= 0 && index != valueList.SelectedItemIndex)
            {
                // With an MRU list the selection goes through SetSelectionByKeyboard; otherwise,
                // or if that declines, the index is set directly.
                object[] mruList = (this.HasMRUList) ? this.MRUList : null;
                if (!this.SetSelectionByKeyboard(index, mruList))
                    valueList.SelectedItemIndex = index;

                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Sets the selection after doing a Keyboard Search on the Value List (and MRU List if exists)
        /// </summary>
        /// <param name="newSelectedIndex">New Selected index</param>
        /// <param name="mruList">MRU List exists or not.</param>
        private bool SetSelectionByKeyboard(int newSelectedIndex, object[] mruList)
        {
            // Declines without a non-empty MRU list or a ValueList. A value also in the MRU list
            // is selected at its MRU row; otherwise the drop-down row is the list index plus the
            // MRU count. Example: three MRU items and index 2 give row 5.
            bool retVal = mruList != null && mruList.Length > 0;

            IValueList valueList = this.ValueList;

            ValueList ddValueList = valueList as ValueList;
            if (false == retVal || null == ddValueList)
                return false;

            // A value that is also in the MRU list is selected at its value-list index, with its
            // MRU position.
            if (this.SetSelectedItemIndex(valueList, newSelectedIndex, mruList))
                return true;

            int oldSelectdIndex = valueList.SelectedItemIndex;
            ValueListDropDown dd = ddValueList.DropDown;

            // Skip the items of the MRU List.
            //
            int indexInDroppDown = newSelectedIndex + mruList.Length;
            ddValueList.DropDown.SelectItemByKeyboard(indexInDroppDown, ValueListDropDownAction.SelectPreviousItem, true);

            // Refresh to update the item highlights.
            UIElement droppDownElem = ddValueList.DropDown.UIElement;

            // The drop-down element is dirtied so the highlights redraw, when it exists.
            if (null != droppDownElem)
                droppDownElem.DirtyChildElements( true );

            return true;
        } 

        /// <summary>
        /// Returns the first index in [startIndex, endIndex) whose lowered text starts with
        /// searchString and, for filterable lists, is visible; -1 if there is none or no list.
        /// </summary>
        private static int IndexOfItem(IValueList valueList, string searchString, int startIndex, int endIndex)
        {
            if (null == valueList)
                return -1;

            IFilterableValueList filteredValueList = valueList as IFilterableValueList;

            int indexOfItem = -1;

            for (int i = startIndex; i < endIndex; i++)
            {
                string itemString = valueList.GetText(i);

                if (null != itemString)
                {
                    // both the item text and the search string are lower cased
                    itemString = itemString.ToLower();
                    if (itemString.StartsWith(searchString))
                    {
                        if (null == filteredValueList || filteredValueList.IsItemVisible(i))
                        {
                            indexOfItem = i;
                            break;
                        }
                    }
                }
            }

            return indexOfItem;
        }
        #endregion //PerformKeyboardSearch

        #region ProcessAlphaNumericChar
        /// <summary>
        /// Selects the next item in the value list whose text starts with the specified character.
        /// </summary>
        /// <param name="keyChar">The character that was typed.</param>
        /// <returns>True if the selected item changed; otherwise false.</returns>
        internal bool ProcessAlphaNumericChar(char keyChar)
        {
            // Without AutoEdit in DropDownList: jumps to the next item after the selection that
            // matches the single typed character, wrapping to the start. Read-only owners and
            // missing lists do nothing.
            if (this.DropDownStyle != DropDownStyle.DropDownList)
                return false;

            if (this.ValueList == null)
                return false;

            if (this.ElementBeingEdited != null && this.ElementBeingEdited.Owner.IsReadOnly(this.ElementBeingEdited.OwnerContext))
                return false;

            int selectedIndex = this.ValueList.SelectedItemIndex;
            int startIndex = selectedIndex;

            int mruListIndex = -1, mruListCount = 0;
            System.Nullable<int> resultVal = this.ProcessAlphaNumericCharMRU(keyChar.ToString(), selectedIndex, out mruListIndex, out mruListCount);
            if (resultVal != null)
            {
                this.SetSelectedItemIndex(this.ValueList, (int)resultVal, mruListIndex, mruListCount);
                return true;
            }

            // Example with 4 items: selection 1 searches from 2; selection 3, the last, restarts
            // at 0; no selection (-1) searches from 0.
            if (startIndex < this.ValueList.ItemCount - 1)
                startIndex++;
            else if (startIndex == this.ValueList.ItemCount - 1)
            {
                selectedIndex = 0;
                startIndex = 0;
            }

            // Only a search that began from an existing selection gets a second, wrapped lookup.
            bool selectedIndexSet = selectedIndex >= 0;

            string keyString = keyChar.ToString();
            object val = this.ValueList.GetValue(keyString, ref selectedIndex, startIndex, true);

            if (val != null)
            {
                this.ValueList.SelectedItemIndex = selectedIndex;
                return true;
            }
            else if (selectedIndexSet)
            {
                // The second lookup resets both index and start to -1.
                selectedIndex = -1;
                val = this.ValueList.GetValue(keyString, ref selectedIndex, selectedIndex, true);

                if (val != null)
                {
                    this.ValueList.SelectedItemIndex = selectedIndex;
                    return true;
                }
            }

            return false;
        }
        #endregion //ProcessAlphaNumericChar
 
		#endregion // KeyboardSearch

		#region AutoComplete

        #region AutoCompleteModeInfo

        /// <summary>
        /// Stores additional attributes about Auto Complete.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public class AutoCompleteInfo
        {
            /// <summary>
            /// Property to specify whether the edit text box appends the rest of the text in the valuelist location
            /// </summary>
            public bool IsAppendMode = false;

            /// <summary>
            /// Property to specify whether the edit text box drops down as the user types in the edit text box
            /// </summary>
            public bool IsSuggestMode = false;

            /// <summary>
            /// Property to specify whether the dropdown is currently showing the filtered list 
            /// instead of the whole list
            /// </summary>
            public bool IsFilteredDropDownVisible = false;

            /// <summary>
            /// Property to specify whether we are currently inside the handling of the TextChanged event
            /// </summary>
            public bool IsProcessingTextChanged = false;

            /// <summary>
            /// Property to indicate whether the dropdown is closing because we encountered an exact match
            /// </summary>
            public bool IsDropDownClosingByExactMatch = false;

            /// <summary>
            /// Property to indicate whether the dropdown is closing because we did not encounter any filtered items
            /// </summary>
            public bool IsDropDownClosingByNoFilteredItems = false;

            /// <summary>
            /// Property to specify whether we are currently clearing the selected index to begin suggest mode.
            /// This can impact decisions such as whether to select all the text.
            /// </summary>
            public bool IsClearingSelectedIndexToBeginSuggestMode = false;

            /// <summary>
            /// Set by IValueListOwner.OnCloseUp around OnSuggestModeCloseUp, so the selection made
            /// there leaves the caret at the end instead of selecting all.
            /// </summary>
            internal bool DontSelectAllText = false;

            /// <summary>
            /// Resets the state of the variables to the default values
            /// </summary>
            public void Reset()
            {
                this.IsAppendMode = false;
                this.IsAppendMode = false;
                this.IsClearingSelectedIndexToBeginSuggestMode = false;
                this.IsDropDownClosingByExactMatch = false;
                this.IsDropDownClosingByNoFilteredItems = false;
                this.IsFilteredDropDownVisible = false;
                this.IsProcessingTextChanged = false;
                this.IsSuggestMode = false;
            }
        }

        /// <summary>
        /// Provides the unified storage for AutoComplete variables 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public AutoCompleteInfo AutoCompleteModeInfo
        {
            // Created on first use and kept for the editor's lifetime.
            get
            {
                if (this.autoCompleteModeInfo == null)
                    this.autoCompleteModeInfo = new AutoCompleteInfo();
                
                return this.autoCompleteModeInfo;
            }
        }
        #endregion //AutoCompleteModeInfo

        #region ProcessAutoComplete

        /// <summary>
        /// Uses the last recorded key and the current EditorValue.
        /// </summary>
        internal bool ProcessAutoComplete(string text)
        {
            return this.ProcessAutoComplete(this.lastKeyDown, text);
        }

        private bool ProcessAutoComplete(Keys lastKeyDown)
        {
            EmbeddableTextBox textBox = this.TextBox;

            return this.ProcessAutoComplete(lastKeyDown, textBox.Text);
        }

        private bool ProcessAutoComplete(Keys lastKeyDown, string text)
        {
            return this.ProcessAutoComplete(lastKeyDown, text, this.EditorValue);
        }

        /// <summary>
        /// Applies auto-complete for one text change in DropDown style. The mode is resolved from
        /// the owner and narrowed for checked lists and IME input; suggest filters the list and
        /// shows or closes a filtered drop-down; append completes the text to the first matching
        /// item and selects the completed part; EditorValue and events follow. Returns true when it
        /// handled the change, false to let normal processing continue.
        /// </summary>
        private bool ProcessAutoComplete(Keys lastKeyDown, string text, object editorValueWhenTextChanged)
        {
            // if we're already processing this than we shouldn't process it again
            if (this.AutoCompleteModeInfo.IsProcessingTextChanged)
                return false;

            EmbeddableTextBox textBox = this.TextBox;
            IValueList valueList = this.ValueList;

            IFilterableValueList filterableValueList = valueList as IFilterableValueList;

            string textInTextbox = text;

            EmbeddableUIElementBase elementBeingEdited = this.ElementBeingEdited;
            EmbeddableEditorOwnerBase owner = elementBeingEdited.Owner;
            object ownerContext = elementBeingEdited.OwnerContext;
            EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = this.AutoCompleteModeInfo;

            // DropDownList, a missing or empty list, or no edit mode means no auto-complete.
            if (this.DropDownStyle == DropDownStyle.DropDownList || 
                null == valueList || valueList.ItemCount == 0 ||
                elementBeingEdited == null ||
                this.IsInEditMode == false)
                return false;

            // cache the requested autocomplete mode
            AutoCompleteMode autoCompleteMode = owner == null ? AutoCompleteMode.None : owner.GetAutoCompleteMode(ownerContext);

            // the default mode appends when auto edit is on
            if (autoCompleteMode == AutoCompleteMode.Default)
                autoCompleteMode = owner.GetAutoEdit(ownerContext) ? AutoCompleteMode.Append : AutoCompleteMode.None;

            // cache the requested filter mode
            AutoSuggestFilterMode autoSuggestFilterMode = null == owner ? AutoSuggestFilterMode.StartsWith : owner.GetAutoSuggestFilterMode(ownerContext);
            if (autoCompleteMode == AutoCompleteMode.Default)
                autoSuggestFilterMode = AutoSuggestFilterMode.StartsWith;

            // Checked lists can narrow or turn off the mode.
            this.AdjustAutoCompleteMode(ref autoCompleteMode);

            if (autoCompleteMode == AutoCompleteMode.None)
                return false;

            // map the AutoCompleteMode to the SuggestMode and AppendMode
            bool isSuggestMode = autoCompleteMode == AutoCompleteMode.Suggest || autoCompleteMode == AutoCompleteMode.SuggestAppend;
            bool isAppendMode = autoCompleteMode == AutoCompleteMode.Append || autoCompleteMode == AutoCompleteMode.SuggestAppend;

            // Append is off while an IME composition is in progress.
            if (this.TextBox.IsInIMEComposition)
                isAppendMode = false;

            // Contains filtering cannot append a prefix: with suggest, append is turned off, and
            // append alone falls back to StartsWith. Example: SuggestAppend with Contains becomes
            // suggest only.
            if (autoSuggestFilterMode == AutoSuggestFilterMode.Contains)
            {
                if (isSuggestMode)
                    isAppendMode = false;
                else if (isAppendMode)
                    autoSuggestFilterMode = AutoSuggestFilterMode.StartsWith;
            }

            // The flags are published before processing so callbacks triggered below see them.
            autoCompleteModeInfo.IsAppendMode = isAppendMode;
            autoCompleteModeInfo.IsSuggestMode = isSuggestMode;

            bool performedAutoComplete;

            try
            {
                // Guards the whole run; the finally clears it, including on early returns.
                autoCompleteModeInfo.IsProcessingTextChanged = true;

                #region Apply filter to the ValueList

                int filteredCount = valueList.ItemCount;

                // The filter returns a count: -1 means the list could not filter, which turns
                // suggest off, and 0 removes the filter again.
                if (isSuggestMode && null != filterableValueList)
                {
                    // The filter returns -1 if it could not be applied
                    filteredCount = filterableValueList.ApplyFilter(textInTextbox, autoSuggestFilterMode);
                    isSuggestMode = filteredCount >= 0;
                    autoCompleteModeInfo.IsSuggestMode = isSuggestMode;

                    if (filteredCount == 0)
                        filterableValueList.RemoveFilter();
                }

                bool hasFilteredItems = isSuggestMode && null != filterableValueList && filteredCount > 0;

                // An already open list now shows the filtered items.
                if (hasFilteredItems && this.IsDroppedDown)
                    autoCompleteModeInfo.IsFilteredDropDownVisible = true;

                #endregion // Apply filter to the ValueList

                #region Clear SelectedIndex, if appropriate

                // Back, Delete and a cut count as deleting, which clears the selection and
                // highlight and stops the text from being appended.
                bool isDeleting = lastKeyDown == Keys.Back ||
                    lastKeyDown == Keys.Delete ||
                    this.IsHandlingCutMessage;

                if (isDeleting)
                {
                    try
                    {
                        autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode = true;

                        this.ClearSelectedIndex();
                        this.ClearHighlightedItem();
                    }
                    finally
                    {
                        autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode = false;
                    }
                }

                #endregion // Clear SelectedIndex, if appropriate

                #region Find the matching item

                bool hasText = !string.IsNullOrEmpty(textInTextbox);

                int oldSelectedIndex = valueList.SelectedItemIndex;
                int newValueListSelectedIndex = -1;
                int startIndex = oldSelectedIndex;
                object newValue = null;

                if (hasText)
                {
                    // The search continues from the selected item only when its text equals the
                    // typed text ignoring case; otherwise it starts at 0. Example: Apple selected
                    // while the text is App starts at 0.
                    if (oldSelectedIndex >= 0)
                    {
                        string oldSelectedIndexText = valueList.GetText(oldSelectedIndex);

                        if (!string.Equals(oldSelectedIndexText, textInTextbox, StringComparison.InvariantCultureIgnoreCase))
                            startIndex = 0;
                    }

                    // A miss after a later start retries from 0.
                    newValue = valueList.GetValue(textInTextbox, ref newValueListSelectedIndex, startIndex, true);

                    // When the first lookup fails, look again from the beginning of the list.
                    if (null == newValue && startIndex > 0)
                    {
                        startIndex = 0;
                        newValue = valueList.GetValue(textInTextbox, ref newValueListSelectedIndex, startIndex, true);
                    }
                }

                string newText = newValue == null ? null : valueList.GetText(newValueListSelectedIndex);

                // A matched value without text cannot be shown, so auto-complete gives up.
                if (newValue != null && newText == null)
                    return false;

                // The comparison ignores case using the invariant culture.
                bool isExactMatch = string.Compare(textInTextbox, newText, StringComparison.InvariantCultureIgnoreCase) == 0;

                #endregion // Find the matching item

                #region Suggest mode

                if (isSuggestMode)
                {
                    // A single exact match leaves nothing to suggest.
                    bool isSingleExactMatch = isExactMatch && filteredCount == 1;

                    // An open list closes when the text is empty, nothing is filtered, or the
                    // match is single and exact; the flags tell OnCloseUp and SelectAllTextBoxText
                    // why.
                    if (this.IsDroppedDown)
                    {
                        // Close the drop down when there is nothing left to suggest or the match is exact
                        if (!hasText || !hasFilteredItems || isSingleExactMatch)
                        {
                            try
                            {
                                if (isSingleExactMatch)
                                    autoCompleteModeInfo.IsDropDownClosingByExactMatch = true;
                                else
                                    autoCompleteModeInfo.IsDropDownClosingByNoFilteredItems = true;

                                this.CloseUp();
                            }
                            finally
                            {
                                autoCompleteModeInfo.IsDropDownClosingByExactMatch = false;
                                autoCompleteModeInfo.IsDropDownClosingByNoFilteredItems = false;
                            }
                        }
                    }
                    else
                    {
                        // show the filtered dropdown
                        if (hasText && hasFilteredItems && !isSingleExactMatch)
                        {
                            // Before opening, the selection is cleared under the flag that keeps
                            // OnSelectedItemChanged from raising ValueChanged and
                            // SelectAllTextBoxText from selecting.
                            try
                            {
                                autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode = true;
                                valueList.SelectedItemIndex = -1;
                            }
                            finally
                            {
                                autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode = false;
                            }

                            autoCompleteModeInfo.IsFilteredDropDownVisible = true;
                            // DropDown returns whether it opened; a failure undoes the filter and
                            // the suggest state.
                            isSuggestMode = this.DropDown();

                            // If we couldn't drop down then make sure we reset SuggestMode to false
                            if (!isSuggestMode)
                            {
                                autoCompleteModeInfo.IsFilteredDropDownVisible = false;
                                autoCompleteModeInfo.IsSuggestMode = false;
                                if (filterableValueList != null)
                                    filterableValueList.RemoveFilter();
                            }
                        }

                        // A single exact match while closed selects that item directly and removes
                        // the filter.
                        if (isExactMatch && hasText && hasFilteredItems && isSingleExactMatch && newValueListSelectedIndex >= 0)
                        {
                            try
                            {
                                autoCompleteModeInfo.IsDropDownClosingByExactMatch = true;
                                this.SelectedIndex = newValueListSelectedIndex;
                            }
                            finally
                            {
                                autoCompleteModeInfo.IsDropDownClosingByExactMatch = false;
                                filterableValueList.RemoveFilter();
                            }
                        }
                    }
                }

                #endregion // Suggest mode

                // No matching text means nothing to append, so normal processing continues.
                if (string.IsNullOrEmpty(newText))
                    return false;

                #region Append mode

                // Append writes the full item text, replacing the user's casing, and later selects
                // the added tail. Example: typed ap and item Apple give text Apple, SelectionStart
                // 2, SelectionLength 3.
                if (isAppendMode)
                {
                    if (newText != null && !isDeleting)
                        textBox.SetTextWithoutFiringValueChangedEvent(newText);

                    // Only append without suggest selects the item while typing; deleting never
                    // does.
                    if (!isSuggestMode && hasText && !isDeleting && newValue != null)
                    {
                        // Selection order: MRU row, keyboard selection in the drop-down, then the
                        // plain list index.
                        object[] mruList = this.HasMRUList ? this.MRUList : null;
                        bool selectedFromMRUList = this.SetSelectedItemIndex(valueList, newValueListSelectedIndex, mruList);

                        if (!selectedFromMRUList && !this.SetSelectionByKeyboard(newValueListSelectedIndex, mruList))
                            this.ValueList.SelectedItemIndex = newValueListSelectedIndex;

                        // Edit mode can end during selection; then nothing more is done.
                        if (!this.IsInEditMode)
                            return true;
                    }

                    // Select the appended part of the text
                    if (newText != null && !isDeleting)
                    {
                        this.SelectionStart = textInTextbox.Length;
                        this.SelectionLength = newText.Length - textInTextbox.Length;
                    }
                }

                #endregion // Append mode

                #region Update the editor value

                // The new value is the matched item's value or the typed text.
                object newEditorValue = newValue == null ? textInTextbox : newValue;
                // In suggest mode the comparison uses the value captured before this text change.
                object previousEditorValue = isSuggestMode ? editorValueWhenTextChanged : this.EditorValue;

                // The value is updated when it differs, always when deleting in append mode, and
                // when a suggested match is not exact.
                bool updateEditorValue = (isAppendMode && isDeleting) || !object.Equals(previousEditorValue, newEditorValue);

                // If the user typed-in text differs from the matched text, we need to update the editor value.
                if (!updateEditorValue && isSuggestMode && !isExactMatch)
                    updateEditorValue = true;

                if (updateEditorValue)
                {
                    // Only an exact match stores the item value; partial typing stores the text.
                    this.EditorValue = isExactMatch ? newValue : textInTextbox;
                    this.RaiseValueChangedEvent();
                }

                // SelectionChanged is raised only outside suggest mode and not when deleting.
                bool selectionChanged = !isSuggestMode && oldSelectedIndex != valueList.SelectedItemIndex;

                if (selectionChanged && !isDeleting)
                    this.RaiseSelectionChangedEvent();

                #endregion // Update the editor value

                performedAutoComplete = true;
            }
            finally
            {
                autoCompleteModeInfo.IsProcessingTextChanged = false;
            }

            return performedAutoComplete;
        }

        #endregion //ProcessAutoComplete

        #endregion //AutoComplete

        #region ValidateMRUListContents

        /// <summary>
        /// Forces a reload when MRU is on, then, in edit mode, keeps only MRU entries found in the
        /// list, up to MaxMRUItems, in their order.
        /// </summary>
        internal void ValidateMRUListContents()
        {
			// We should always make sure the combo gets reloaded when
			// the MRUListContents changes
			ValueList vl = this.ValueList as ValueList;

			if (vl != null && this.HasMRUList)
				vl.forceLoadCombo = true;

			// don't bother validating if we are not editing the combo cell
			//
			if (this.IsInEditMode == false || 
				this.InternalMRUList == null ||
				this.InternalMRUList.Count	== 0)
				return;

			// loop thru the MRUList entries to find ones that are actually in the 
			// value list
			//
			System.Collections.ArrayList keepEntries = new System.Collections.ArrayList();

			foreach(object mruItemObject in this.InternalMRUList )
			{
				if (keepEntries.Count == this.MaxMRUItems)
					break;

				int index = -1;

				// see if it is in the list by checking to see if it has a text representation
				string txt = this.ValueList.GetText(mruItemObject, ref index );

				// Entries with item text stay as they are; strings without item text are treated
				// as display text and replaced by the matching item's value. Example: an entry
				// "Red" for an item with text Red and value 1 becomes 1.
				if (txt != null)
					keepEntries.Add(mruItemObject);
				else if (mruItemObject is string)
				{
					// if the mru item is a string, look up its value first. If that is found then
					// we'll add it
					object valueListValue = this.ValueList.GetValue(mruItemObject.ToString(), ref index );

					if (valueListValue != null)
						keepEntries.Add(valueListValue);
				}
			}
            
			// The rebuilt list replaces the field, so a list shared with a clone is no longer
			// shared by this editor.
			this.mruList = keepEntries;
        }
        #endregion //ValidateMRUListContents

        #region SetInitialSelectedIndex

        /// <summary>
        /// Restores the selection from the owner's cached index when it is an int below the item
        /// count; -1 clears the selection, and other context types leave it as is.
        /// </summary>
        internal void SetInitialSelectedIndex()
        {
			// don't do anything if we are not in edit mode
			if (this.IsInEditMode == false)
				return;

			object ec = this.ElementBeingEdited.Owner.GetEditorContext(this.ElementBeingEdited.OwnerContext);

			// set the index based on the edit context
			if (ec is int)
			{

				int index = ((int)ec);

				// only set it if it is in range
				if (this.ValueList != null && index < this.ValueList.ItemCount)
					this.ValueList.SelectedItemIndex = index;
			}

        }			
        #endregion //SetInitialSelectedIndex

        #region HookOwningControlOnMouseWheel 

        /// <summary>
        /// Adds or removes OnOwningControlMouseWheel on the owner's control; needs edit mode for
        /// the element and does nothing without a control.
        /// </summary>
        internal void HookOwningControlOnMouseWheel(bool unhook)
        {
			if (this.IsInEditMode == false)
				return;

			Control parentControl = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

			if (parentControl == null)
				return;

			if (unhook == false)
				parentControl.MouseWheel += new MouseEventHandler(this.OnOwningControlMouseWheel);
			else
				parentControl.MouseWheel -= new MouseEventHandler(this.OnOwningControlMouseWheel);
        }

        /// <summary>
        /// Ignores the wheel for a disabled or read-only owner or one that cannot process it, then
        /// delegates to ProcessOnMouseWheel.
        /// </summary>
        private void OnOwningControlMouseWheel(object sender, MouseEventArgs e)
        {
            if (this.ElementBeingEdited != null)
            {
                EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
                object ownerContext = this.ElementBeingEdited.OwnerContext;

                bool isDisable = owner.IsEnabled(ownerContext) == false;
                bool isReadOnly = owner.IsReadOnly(ownerContext);

                if (isDisable || isReadOnly)
                    return;

                bool canProcessOnMouseWheel = owner.CanProcessMouseWheel(ownerContext);
                if (canProcessOnMouseWheel == false)
                    return;

            }

            this.ProcessOnMouseWheel(e);
        }


        /// <summary>
        /// Called to process MouseWheel.
        /// </summary>
        protected virtual void ProcessOnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            // Already handled events and a zero delta are ignored. Closed: a positive delta moves
            // to the previous item and the event is marked handled. Open: a ValueList scrolls
            // itself.
            System.Windows.Forms.HandledMouseEventArgs hme = e as System.Windows.Forms.HandledMouseEventArgs;
            if (hme != null && hme.Handled)
                return;

            if (this.IsDroppedDown == false)
            {
                if (e.Delta != 0)
                {
                    bool forward = e.Delta > 0 ? true : false;

                    IValueList valueList = this.ValueList;
                    if (valueList != null)
                        valueList.MoveNextItemPreviousItem(forward);

                    if (hme != null)
                        hme.Handled = true;
                }
            }
            else
            {
                ValueList vl = this.ValueList as ValueList;

                if (null != vl)
                    vl.ProcessOnMouseWheel(e);
            }
        }

        #endregion // HookOwningControlOnMouseWheel 

        #region IValueListOwner Implementation

        /// <summary>
        /// These IValueListOwner members read from the element being edited and return null or
        /// defaults when none is being edited.
        /// </summary>
        Control IValueListOwner.Control
        {
            get 
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;

				if (element != null)
					return element.Owner.GetControl(element.OwnerContext);

                return null;
            }
        }

		IUltraControl IValueListOwner.UltraControl
		{
			get
			{
				ControlUIElementBase controlElement = this.ElementBeingEdited != null ? this.ElementBeingEdited.ControlElement : null;

				if (controlElement == null)
					return null;

				return controlElement.UltraControl;
			}
		}

		/// <summary>
		/// The text box is the edit control the list works with.
		/// </summary>
		Control IValueListOwner.EditControl
		{
			get { return this.TextBox; }
		}

        ImageList IValueListOwner.ImageList
        {
            get
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;

				if (element != null)
					return element.Owner.GetImageList(element.OwnerContext);

                return null;
            }
        }

        bool IValueListOwner.IsDropDownList
        {
            get
            {
				EmbeddableUIElementBase element = this.ElementBeingEdited;

				if (element != null)
					return this.IsDropDownList(element.Owner, element.OwnerContext);

                return false;
            }
        }

        /// <summary>
        /// Called by the list when it closes. Unless DoCloseUp started the close, the editor's
        /// close-up steps run too. After a filtered suggest list, the filter is removed and the
        /// selection is set to the exact match of the edit text, unless the current selection
        /// already matches it.
        /// </summary>
        void IValueListOwner.OnCloseUp()
        {
			if (this.dontProcessIValueListOwnerCloseUp == false)
				this.CloseUp();

			EditorWithCombo.AutoCompleteInfo autoCompleteModeInfo = this.AutoCompleteModeInfo;
            if (autoCompleteModeInfo.IsFilteredDropDownVisible)
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;
                EmbeddableEditorOwnerBase owner = element == null ? null : element.Owner;
                object ownerContext = element == null ? null : element.OwnerContext;

                IFilterableValueList filterableValueList = null == owner ? null : owner.GetValueList(ownerContext) as IFilterableValueList;

                if (null != filterableValueList)
                {
                    int exactMatchIndex = -1;

                    try
                    {
                        filterableValueList.RemoveFilter();

                        // Read after the filter is removed.
                        string currentEditText = this.CurrentEditText;
                        int selIndex = -1;

                        // When a filtered drop down is being closed up, check to see if there's an exact match
                        // with the selected item, and if so don't change the selected item so the case of the
                        // text the user typed is maintained.
                        if (this.IsValid)
                        {
                            // Two early returns keep the selection: when the value's item is the
                            // selected item and its text equals the edit text ignoring case, or,
                            // for a close not caused by an exact match or by no items, when the
                            // selected item's text equals the edit text.
                            int selectedIndex = this.SelectedIndex;
                            string selectedText = filterableValueList.GetText(this.Value, ref selIndex);
                            if (string.Equals(selectedText, currentEditText, StringComparison.InvariantCultureIgnoreCase) && selIndex == selectedIndex)
                                return;

                            selIndex = -1;

                            if (selectedIndex >= 0 &&
                                autoCompleteModeInfo.IsDropDownClosingByExactMatch == false &&
                                autoCompleteModeInfo.IsDropDownClosingByNoFilteredItems == false)
                            {
                                string selectedItemText = filterableValueList.GetText(selectedIndex);

                                if (false == string.IsNullOrEmpty(selectedItemText) && string.Equals(currentEditText, selectedItemText, StringComparison.InvariantCultureIgnoreCase))
                                    return;
                            }
                        }

                        // Otherwise the index of the item exactly matching the edit text, or -1,
                        // is chosen.
                        selIndex = Infragistics.Win.ValueList.GetIndexOfExactMatch(filterableValueList, currentEditText);
                        exactMatchIndex = selIndex;
                    }
                    finally
                    {
                        // The finally clears the flag on the early returns too, though those
                        // returns skip OnSuggestModeCloseUp.
                        autoCompleteModeInfo.IsFilteredDropDownVisible = false;
                    }
                    
                    autoCompleteModeInfo.DontSelectAllText = true;
                    
                    try
                    {
                        this.OnSuggestModeCloseUp(filterableValueList, exactMatchIndex);
                    }
                    finally
                    {
                        autoCompleteModeInfo.DontSelectAllText = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the list selection changes. Except while dropping down and outside edit
        /// mode, EditorValue takes the selected item's value, the index is cached for the owner,
        /// accessibility clients are notified, the text box is refreshed, and ValueChanged and
        /// SelectionChanged follow unless suppressed.
        /// </summary>
        void IValueListOwner.OnSelectedItemChanged()
        {
			if (this.isDroppingDown)
				return;

			if (this.IsInEditMode == false)
				return;

			bool valueIsProvidedByCheckedItems = this.IsValueProvidedByCheckedItems();

			AutoCompleteInfo autoCompleteNodeInfo = this.AutoCompleteModeInfo;

			// Get the original value before we change the EditorValue so we know
			// whether the EditorValue actually changed.
			// 
			object editorValueBeforeChange = this.EditorValue;

            // Suggest mode raises ValueChanged only for a real value change that is not the
            // clearing done to start suggesting.
            bool callSelChange = true;
			if (!valueIsProvidedByCheckedItems)
			{
				if (this.ValueList.SelectedItemIndex == -1)
					this.EditorValue = null;
				else
					this.EditorValue = this.ValueList.GetValue(this.ValueList.SelectedItemIndex);

				if (autoCompleteNodeInfo.IsSuggestMode)
					callSelChange = !autoCompleteNodeInfo.IsClearingSelectedIndexToBeginSuggestMode && !object.Equals(editorValueBeforeChange, this.EditorValue);
			}

			// Recorded for Return, which reuses it when nothing is highlighted.
			this.lastSelectedItemIndex = this.ValueList.SelectedItemIndex;

			if (this.ElementBeingEdited != null)
			{
				// -1 is not cached, so the owner keeps its last valid index.
				if (this.lastSelectedItemIndex != -1)
					this.ElementBeingEdited.Owner.SetEditorContext(this.ElementBeingEdited.OwnerContext, this.lastSelectedItemIndex);
			}

			if (this.ElementBeingEdited != null)
			{
                this.ElementBeingEdited.Owner.AccessibilityNotifyClients(this.ElementBeingEdited.OwnerContext, System.Windows.Forms.AccessibleEvents.Selection);
            }

			DropDownStyle dropDownStyle = this.DropDownStyle;

			// Checked-item text is managed by the check-state handler, so only the appearance is
			// refreshed for it.
			if (dropDownStyle == DropDownStyle.DropDown)
			{
				if (!valueIsProvidedByCheckedItems)
					this.UpdateTextBoxContents();

				this.TextBox.ApplyAppearance();

				if (!valueIsProvidedByCheckedItems)
					this.SelectAllTextBoxText();
			}

			if (this.ElementBeingEdited != null)
                this.ElementBeingEdited.DirtyChildElements();

			if (!this.suppressEventFiring)
			{
				if (!valueIsProvidedByCheckedItems && callSelChange )
					this.RaiseValueChangedEvent();

				if (!this.IsInEditMode)
					return;

				// While auto-complete is processing text it raises SelectionChanged itself, except
				// when it closes for an exact match.
				if (!autoCompleteNodeInfo.IsProcessingTextChanged || autoCompleteNodeInfo.IsDropDownClosingByExactMatch)
				{
					this.RaiseSelectionChangedEvent();
				}
			}
        }

        /// <summary>
        /// Called when the list commits a selection: sets EditorValue from the item, caches the
        /// index, refreshes the text box in DropDown style and raises SelectionChangeCommitted.
        /// </summary>
        void IValueListOwner.OnSelectionChangeCommitted()
        {
			bool valueIsProvidedByCheckedItems = this.IsValueProvidedByCheckedItems();

			if (false == valueIsProvidedByCheckedItems)
			{
				if (this.ValueList.SelectedItemIndex == -1)
					this.EditorValue = null;
				else
					this.EditorValue = this.ValueList.GetValue(this.ValueList.SelectedItemIndex);
			}

			if (this.ElementBeingEdited != null && this.ValueList.SelectedItemIndex != -1)
			{
				this.ElementBeingEdited.Owner.SetEditorContext(this.ElementBeingEdited.OwnerContext, this.ValueList.SelectedItemIndex);
			}

			DropDownStyle dropDownStyle = this.DropDownStyle;

			if (dropDownStyle == DropDownStyle.DropDown)
			{
				if (!this.IsValueProvidedByCheckedItems())
					this.UpdateTextBoxContents();

                this.SelectAllTextBoxText();
			}

			// If the AutoCompleteModeInfo has not been initialized, we don't need to create it here.
			if (this.autoCompleteModeInfo == null || 
				this.autoCompleteModeInfo.IsClearingSelectedIndexToBeginSuggestMode == false)
			{
                // Raised except while the selection is being cleared to begin suggesting; the
                // trigger defaults to MouseClick and is cleared after use.
                if (this.lastSelectionChangeCommittedTrigger == null)
                    this.lastSelectionChangeCommittedTrigger = SelectionChangeCommittedTrigger.MouseClick;

                this.OnSelectionChangeCommitted(new UltraWinEditors.SelectionChangeCommittedEventArgs(this.lastSelectionChangeCommittedTrigger.Value));

                // clear the trigger after using it
                this.lastSelectionChangeCommittedTrigger = null;
			}

			if (this.ElementBeingEdited != null)
                this.ElementBeingEdited.DirtyChildElements();
        }

        /// <summary>
        /// Raises SelectionChangeCommitted; derived editors can override it.
        /// </summary>
        protected internal virtual void OnSelectionChangeCommitted(System.EventArgs e)
        {
            if (SelectionChangeCommitted != null) SelectionChangeCommitted(this, e);
        }

        /// <summary>
        /// Falls back to 16x16 when the owner supplies no size or nothing is being edited.
        /// </summary>
        Size IValueListOwner.SizeOfImages
        {
            get
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;

				if (element != null)
				{
					Size size;

					if (element.Owner.GetSizeOfImages(element.OwnerContext, out size))
						return size;

					return new Size(16, 16);
				}

                return new Size(16, 16);
            }
        }
		
		/// <summary>
		/// Resolution order: the ComboValueListDropDown role before control settings, the owner's
		/// drop-down appearance, the role after control settings, built-in defaults only when the
		/// owner resolved nothing, and last the ResolveAppearanceUltimateDefaults hook.
		/// </summary>
		void IValueListOwner.ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if (element == null)
				return;

			EmbeddableEditorOwnerBase owner = element.Owner;
			object ownerContext = element.OwnerContext;

            ResolutionOrderInfo orderInfo;
            UIRole role = StyleUtilities.GetRole(owner, ownerContext, "ComboValueListDropDown", out orderInfo);

            StyleUtilities.ResolveAppearance(true, orderInfo, role, ref appData, ref requestedProps, RoleState.Normal);

            bool resolvedAnyProps = orderInfo.UseControlInfo ? owner.ResolveAppearance(
                                 ownerContext,
                                 ref appData,
                                 ref requestedProps,
                                 EmbeddableEditorArea.DropDown,
                                 element.IsHotTracking) : false;

            StyleUtilities.ResolveAppearance(false, orderInfo, role, ref appData, ref requestedProps, RoleState.Normal);

			if (!resolvedAnyProps)
				this.ResolveRemainingDefaults(ref appData, requestedProps);

            this.ResolveAppearanceUltimateDefaults(ref appData, ref requestedProps);
        }

        /// <summary>
        /// Called by editor to resolve the last of defaults for appearance.
        /// </summary>
        /// <param name="appData">Reference to instance of structure that specifies the appearance properties.</param>
        /// <param name="requestedProps">Reference that specifies properties to resolve.</param>
        /// <remarks>
        /// <p class="body">After the appearance of the value list has been resolved, ResolveAppearanceUltimateDefaults is called to resolve the last set of default properties if any.</p>
        /// </remarks>
        protected internal virtual void ResolveAppearanceUltimateDefaults(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
        }

        /// <summary>
        /// Called to resolve any defaults of the value list appearance that have not been resolved.
        /// </summary>
        /// <param name="appData">Reference to instance of structure that specifies the appearance properties.</param>
        /// <param name="requestedProps">Specifies properties to resolve.</param>
        protected internal virtual void InternalResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
        {
        }

        ValueListsCollection IValueListOwner.ValueLists
        {
            get
            {
                EmbeddableUIElementBase element = this.ElementBeingEdited;
                
				if (element != null)
					return element.Owner.GetValueListsCollection(element.OwnerContext);

                return null;
            }
        }

        /// <summary>
        /// Once the list has focus, leave notifications from the text box are enabled again for
        /// DropDown style.
        /// </summary>
        void IValueListOwner.OnListGotFocus()
        {
            if (this.DropDownStyle == DropDownStyle.DropDown)
                this.TextBox.DisableOwnerOnLeaveNotification = false;
        }

        Infragistics.Win.UltraWinScrollBar.ScrollBarLook IValueListOwner.ScrollBarLook
        {
            get
            {
                return this.ScrollBarLook;
            }
        }

		ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle
		{
			get 
			{
				EmbeddableUIElementBase element = this.ElementBeingEdited;
                
				if (element != null)
					return element.Owner.GetScrollBarViewStyle(element.OwnerContext); 

				return ScrollBarViewStyle.Default;
			}
		}

		EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle
		{
			get
			{
				EmbeddableUIElementBase element = this.ElementBeingEdited;

				if (element != null)
					return element.Owner.GetDisplayStyle(element.OwnerContext);
				else
					return EmbeddableElementDisplayStyle.Default;
			}

		}

		#endregion //IValueListOwner Implementation

		#region IMRUListProvider Implementation

		/// <summary>
		/// MRU is off in Suggest and SuggestAppend while editing; otherwise HasMRUList decides.
		/// </summary>
		bool IMRUListProvider.SupportsMRUList
		{
			get 
			{
                if (this.IsInEditMode)
                {
                    EmbeddableUIElementBase element = this.ElementBeingEdited;
                    EmbeddableEditorOwnerBase owner = element == null ? null : element.Owner;
                    object ownerContext = element == null ? null : element.OwnerContext;

                    AutoCompleteMode autoCompleteMode = owner == null ? AutoCompleteMode.Default : owner.GetAutoCompleteMode(ownerContext);
                    if (autoCompleteMode == AutoCompleteMode.Suggest ||
                        autoCompleteMode == AutoCompleteMode.SuggestAppend)
                        return false;
                }

                return this.HasMRUList;
            }
        }
        
        System.Collections.ArrayList IMRUListProvider.MRUList
        {
            get
            {
                return this.InternalMRUList;
            }
        }

        int IMRUListProvider.MaxItems
        {
            get { return this.MaxMRUItems; }
        }
        
        /// <summary>
        /// Moves the committed value to the front, trims the oldest past the cap and forces a list
        /// reload. Example: [A, B, C] with cap 3: committing B gives [B, A, C]; committing D gives
        /// [D, B, A].
        /// </summary>
        void IMRUListProvider.OnSelectionChangeCommitted(ValueListItem item)
        {
            if (this.InternalMRUList.Contains(item.DataValue))
                this.InternalMRUList.Remove(item.DataValue);

            this.InternalMRUList.Insert(0, item.DataValue);

            if (this.InternalMRUList.Count > this.MaxMRUItems)
                this.InternalMRUList.RemoveAt(this.InternalMRUList.Count - 1);

			ValueList vl = this.ValueList as ValueList;
			
			if (vl != null)
				vl.forceLoadCombo = true;
		}
        #endregion
    
        #region ResolveRemainingDefaults
        /// <summary>
        /// Fills built-in defaults for requested, unset properties. requestedProps is passed by
        /// value, so the cleared flags matter only within this method.
        /// </summary>
        internal void ResolveRemainingDefaults(ref AppearanceData appearance, AppearancePropFlags requestedProps)
        {
            #region Standard Colors
            //
            #region BackColor
            //
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = SystemColors.Window;

                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            #endregion // BackColor 
            //
            #region BackColor2
            //
            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = SystemColors.Window;

                requestedProps &= ~AppearancePropFlags.BackColor2;
            }
            #endregion // BackColor2
            //
            #region BackColorDisabled
            //
            if ((requestedProps & AppearancePropFlags.BackColorDisabled) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
            {
                appearance.BackColorDisabled = SystemColors.Window;

                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }
            #endregion // BackColorDisabled
            //
            #region BackColorDisabled2
            //
            if ((requestedProps & AppearancePropFlags.BackColorDisabled2) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled2))
            {
                appearance.BackColorDisabled2 = SystemColors.Window;

                requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
            }
            #endregion  // BackColorDisabled2
            //
            #region ForeColor 
            //
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = SystemColors.ControlText;

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
            #endregion // ForeColor 
            //
            #region ForeColorDisabled
            //
            if ((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
            {
                appearance.ForeColorDisabled = SystemColors.InactiveCaptionText;

                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }
            #endregion // ForeColorDisabled 
            #endregion // Standard Colors
            //
            #region BorderColor
            //
            if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
            {
				// The border color follows the display style's popup menu border for the four
				// listed styles, and window text otherwise.
				EmbeddableElementDisplayStyle ds = ((IValueListOwner)this).DisplayStyle;

				switch (ds)
				{
					case EmbeddableElementDisplayStyle.Office2007:
						appearance.BorderColor  = Office2007ColorTable.Colors.PopupMenuBorder;
						break;
					case EmbeddableElementDisplayStyle.ScenicRibbon:
						appearance.BorderColor  = ScenicRibbonColorTable.Colors.PopupMenuBorder;
						break;
					case EmbeddableElementDisplayStyle.Office2010:
						appearance.BorderColor  = Office2010ColorTable.Colors.PopupMenuBorder;
						break;
					case EmbeddableElementDisplayStyle.Office2013:
						appearance.BorderColor  = Office2013ColorTable.Colors.PopupMenuBorder;
						break;
					default:
						appearance.BorderColor  = SystemColors.WindowText;
						break;
				}

				requestedProps &= ~AppearancePropFlags.BorderColor;
            }
            #endregion // BorderColor
            //			
            #region TextHAlign
            //
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Left;

                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
            #endregion // TextHAlign
            //			
            #region TextVAlign
            //
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;

                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
            #endregion // TextVAlign
            //			
            #region ImageHAlign
            //
            if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = HAlign.Left;

                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }
            #endregion // ImageHAlign
            //			
            #region ImageVAlign
            //
            if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;

                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }
            #endregion // ImageVAlign
        }
        #endregion // ResolveRemainingDefaults

        #region OnSuggestModeCloseUp

        /// <summary>
        /// Called when the filtered drop down of the suggest mode is closed up.
        /// </summary>
        /// <param name="valueList">The value list whose filter was removed.</param>
        /// <param name="selectedIndex">The index of the item that exactly matches the edit text, or -1.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnSuggestModeCloseUp(IFilterableValueList valueList, int selectedIndex)
        {
            // Sets the selection to the exact-match index found at close-up, or to -1.
            valueList.SelectedItemIndex = selectedIndex;
        }

        #endregion //OnSuggestModeCloseUp

        #region LastSelectionChangeCommittedTrigger

        /// <summary>
        /// Gets or sets the trigger used for the next SelectionChangeCommitted notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public System.Nullable<SelectionChangeCommittedTrigger> LastSelectionChangeCommittedTrigger
        {
            // Settable so callers can choose the trigger the next commit reports.
            get { return this.lastSelectionChangeCommittedTrigger; }
            set { this.lastSelectionChangeCommittedTrigger = value; }
        }

        #endregion //LastSelectionChangeCommittedTrigger

        #region EditorWithComboAccessibleObject

        /// <summary>
        /// Accessible object representing the editor with its drop down button and value list.
        /// </summary>
        protected class EditorWithComboAccessibleObject : EditorWithText.EditorWithTextAccessibleObject
        {
            /// <summary>
            /// Child objects are created on first use and reused.
            /// </summary>
            private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;
            private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.ValueListAccessibleObject valueListObject;

            /// <summary>
            /// Creates a new accessible object for the editor.
            /// </summary>
            public EditorWithComboAccessibleObject(AccessibleObject parent, EditorWithCombo editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }

            /// <summary>
            /// Returns the role of the accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.ComboBox; }
            }

            /// <summary>
            /// Returns the child at the specified index.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                // Child order. Example with two base children: left-aligned gives button 0, base
                // 1-2, value list 3; otherwise base 0-1, button 2, value list 3. Default alignment
                // counts as right here.
                bool buttonOnLeft = ((EditorWithCombo)this.Editor).ButtonAlignment == ButtonAlignment.Left;

                if (buttonOnLeft && index == 0)
                    return this.DropDownButton;

                if (buttonOnLeft)
                    index--;

                int baseChildCount = base.GetChildCount();

                if (index == baseChildCount && !buttonOnLeft)
                    return this.DropDownButton;

                if (index == (buttonOnLeft ? baseChildCount : baseChildCount + 1))
                    return this.ValueListObject;

                return base.GetChild(index);
            }

            /// <summary>
            /// Returns the number of children, including the drop down button and the value list.
            /// </summary>
            public override int GetChildCount()
            {
                // Two more children than the base: the button and the value list.
                return base.GetChildCount() + 2;
            }

            /// <summary>
            /// Returns the UIElement that corresponds to the specified child.
            /// </summary>
            protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
            {
                // Only the button needs a UI element lookup here; other children use the base
                // mapping.
                if (this.dropdownButton != null && object.ReferenceEquals(this.dropdownButton, child))
                {
                    UIElement element = this.UIElement;

                    if (element != null)
                        return element.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement));

                    return null;
                }

                return base.GetChildUIElement(child);
            }

            /// <summary>
            /// Returns the value list of the editor.
            /// </summary>
            protected override IValueList ValueList
            {
                get
                {
                    // The editor's InternalValueList, or the owner's list when that is null.
                    IValueList valueList = ((EditorWithCombo)this.Editor).InternalValueList;

                    if (valueList == null)
                        valueList = this.Owner.GetValueList(this.OwnerContext);

                    return valueList;
                }
            }

            /// <summary>
            /// Returns the selected item of the value list.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                // No selection is reported outside edit mode.
                if (!this.IsInEditMode)
                    return null;

                return this.ValueListObject.GetSelected();
            }

            private AccessibleObject DropDownButton
            {
                get
                {
                    if (this.dropdownButton == null)
                        this.dropdownButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject(this);

                    return this.dropdownButton.AccessibleObject;
                }
            }

            /// <summary>
            /// Returns the accessible object of the value list.
            /// </summary>
            protected virtual AccessibleObject ValueListObject
            {
                get
                {
                    if (this.valueListObject == null)
                        this.valueListObject = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.ValueListAccessibleObject(this);

                    return this.valueListObject.AccessibleObject;
                }
            }
        }

        #endregion //EditorWithComboAccessibleObject
    }
}
