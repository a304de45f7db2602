using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win
{
    /// <summary>
    /// An editor used to enter dates.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <see cref="EmbeddableEditorBase"/> along with certain classes in the <see cref="Infragistics.Win"/> namespace make up a set of classes and interfaces that provide a common framework for editing and manipulating data
    /// throughout Infragistics embeddable user interface controls. The DateTime editor allows you to take advantage of these common classes and interfaces to accept and manipulate input for date/time in a familiar way that 
    /// is consistent across the Infragistics suite of controls.</p>
    /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.MaskedEditorBase"/>
    /// <seealso cref="Infragistics.Win.MaskedEditElement"/>
    /// <seealso cref="Infragistics.Win.DateTimeEditorUIElement"/>
    /// <seealso cref="Infragistics.Win.DataFilter"/>
    /// <seealso cref="Infragistics.Win.IEditorOwner"/>
    /// <seealso cref="Infragistics.Win.EmbeddableEditorOwnerBase"/>
    /// <seealso cref="Infragistics.Win.EmbeddableEditorBase"/>
    /// <seealso cref="Infragistics.Win.UIElement"/>
    /// <seealso cref="Infragistics.Win.EditContextHost"/>
    /// <seealso cref="Infragistics.Win.EmbeddableUIElementBase"/>
    /// <seealso cref="Infragistics.Win.EmbeddableEditorBase.GetEmbeddableElement"/>
    /// <seealso cref="Infragistics.Win.EditorWithMask"/>
    /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.MaskInputRules"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.EditorWithMaskOwner"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraMaskedEdit"/>
    /// <seealso cref="Infragistics.Win.UltraWinDataSource.UltraDataField"/>
    /// <seealso cref="Infragistics.Win.UltraWinDataSource.UltraDataManager"/>
    /// <seealso cref="Infragistics.Win.UltraWinGrid.UltraGrid"/>
    /// </remarks>
    public class DateTimeEditor : EditorWithMask, System.ICloneable
    {
        // fields
        //
        private const int idealWidth = 121;
        private MonthDropDown monthDropDown;
        private static DateTime DefaultMaxDate = new DateTime( 9998, 12, 31 );

        ButtonDisplayStyle dropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
        ButtonDisplayStyle spinButtonDisplayStyle;

        ButtonAlignment dropDownButtonAlignment = ButtonAlignment.Default;
        ButtonAlignment spinButtonAlignment     = ButtonAlignment.Default;

        DropDownListAlignment dropdownListAlignment = DropDownListAlignment.Right;

        // Keep the dispose of the month drop down out of the validation hierarchy.
        // Store the last MonthDropDown created to be disposed of later when we know
        // it's safe to do so.
        //
        internal MonthDropDown lastMonthDropDown;

        internal bool suppressValueChangedEvent = true;

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="DateTimeEditor"/>.
        /// </summary>
        public DateTimeEditor() : this( null )
        {
        }

        /// <summary>
        /// Initializes a new <see cref="DateTimeEditor"/> with the specified default owner.
        /// </summary>
        /// <param name="defaultOwner">The default owner of the editor.</param>
        public DateTimeEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
        {
            this.ExpectedType = typeof( System.DateTime );
            this.EditorSharedObjectName = "DateTimeEditor";
        }

        #endregion //Constructors

        #region UIA
        /// <summary>
        /// Creates the <see cref="EmbeddableEditorUIAProviderStub"/> instance responsible for the UI automation of the editor instance.
        /// </summary>
        /// <param name="parent">The parent provider.</param>
        /// <param name="fragmentRoot">The provider for the owning control.</param>
        /// <param name="owner">The editor's owner.</param>
        /// <param name="ownerContext">The editor's owner context.</param>
        /// <returns>A new instance of <see cref="EmbeddableEditorUIAProviderStub"/> appropriate for this editor instance.</returns>
        public override EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new DateTimeEditorUIAProviderStub(parent, fragmentRoot, this, owner, ownerContext);
        }

        #region DateTimeEditorUIAProviderStub Class
        /// <summary>
        /// A specialized <see cref="EditorWithMaskUIAProviderStub"/> for a <see cref="DateTimeEditor"/>.
        /// </summary>
        public class DateTimeEditorUIAProviderStub : EditorWithMaskUIAProviderStub
        {
            #region Private Members

            private EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub dropDownButtonStub;
            #endregion //Private Members

            #region Constructor

            /// <summary>
            /// Initializes a new <see cref="DateTimeEditorUIAProviderStub"/>.
            /// </summary>
            /// <param name="parent">The parent provider.</param>
            /// <param name="fragmentRoot">The provider for the owning control.</param>
            /// <param name="editor">The editor.</param>
            /// <param name="editorOwner">The editor's owner.</param>
            /// <param name="editorOwnerContext">The editor's owner context.</param>
            internal DateTimeEditorUIAProviderStub(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
                : base(parent, fragmentRoot, editor, editorOwner, editorOwnerContext)
            {
            }
            #endregion //Constructor

            #region Base Overrides

            #region GetChildProviderFromUIElement

            /// <summary>
            /// Returns the appropriate stub provider when this object is created as a result of <see cref="FragmentUIAProviderStub.GetElementFromPoint(Point)"/>.
            /// </summary>
            /// <param name="element">The <see cref="UIElement"/>that was found on screen for <see cref="FragmentUIAProviderStub.GetElementFromPoint(Point)"/>.</param>
            /// <returns>Returns the <see cref="FragmentUIAProviderStub"/> that the provider system expects to return for the provided element.</returns>
            /// <seealso cref="FragmentUIAProviderStub.GetChildProviderFromUIElement"/>
            /// <seealso cref="FragmentUIAProviderStub.GetElementFromPoint"/>
            protected override FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
            {
                // Any element inside the drop-down button, including the button itself, resolves
                // to the single cached button provider.
                if (null != element.GetAncestor(typeof(DateTimeEditorDropDownButtonUIElement)))
                    return this.DropDownButtonStub;

                return base.GetChildProviderFromUIElement(element);
            }
            #endregion //GetChildProviderFromUIElement

            #region GetFirstChild

            /// <summary>
            /// Retrieves the first child provider.
            /// </summary>
            /// <returns>The first child <see cref="IRawElementProviderFragment"/>.</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // A button reported as left-aligned comes before the mask children in automation
                // order. A hidden button, with display style Never, is never reported as aligned.
                if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                    return this.DropDownButtonStub.Provider;

                return base.GetFirstChild();
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Retrieves the last child provider.
            /// </summary>
            /// <returns>The last child <see cref="IRawElementProviderFragment"/>.</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                    return this.DropDownButtonStub.Provider;

                return base.GetLastChild();
            }
            #endregion //GetLastChild

            #region GetChildUIElement
            /// <summary>
            /// Gets the UIElement corresponding to the specified child.
            /// </summary>
            /// <param name="child">The child from which to get the associated UIElement.</param>
            /// <returns>An <see cref="UIElement"/> or <b>null</b>.</returns>
            protected internal override UIElement GetChildUIElement(FragmentUIAProviderStub child)
            {
                if (child is EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub)
                {
                    UIElement parent = this.UIElement;

                    return null != parent ? parent.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) : null;
                }

                return base.GetChildUIElement(child);
            }
            #endregion //GetChildUIElement

            #region NavigateChildren 
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                // Navigation starting from the drop-down button moves into or out of the mask
                // children, depending on which side the button sits. Moving past the outer edge
                // returns null.
                if (childStub is DateTimeEditorUIAProviderStub.IEditorChild)
                {
                    switch (((DateTimeEditorUIAProviderStub.IEditorChild)childStub).ChildTypeResolved)
                    {
                        case DateTimeEditorUIAProviderStub.EditorChildType.DropDownButton:
                            if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                                return forward ? base.GetFirstChild() : null;
                            else
                                if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                                    return forward ? null : base.GetLastChild();
                            break;
                    }
                }

                System.Windows.Automation.Provider.IRawElementProviderFragment returnValue = base.NavigateChildren(childStub, forward);

                // When the base runs out of mask children, navigation continues onto the button if
                // it lies in that direction, so the button is the outermost sibling.
                if (null == returnValue)
                {
                    if (forward)
                    {
                        if (this.IsDropDownButtonAligned(ButtonAlignment.Right))
                            return this.DropDownButtonStub.Provider;
                    }
                    else
                        if (this.IsDropDownButtonAligned(ButtonAlignment.Left))
                            return this.DropDownButtonStub.Provider;
                }

                return returnValue;
            } 
            #endregion //NavigateChildren
            #endregion //Base Overrides

            #region private Properties
            private DateTimeEditor DateTimeEditor
            {
                get
                {
                    return this.Editor as DateTimeEditor;

                }
            }

            private EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub DropDownButtonStub
            {
                get
                {
                    if (null == this.dropDownButtonStub)
                    {
                        // The stub is created once and cached, so automation clients see the same
                        // provider identity across calls.
                        this.dropDownButtonStub = new EmbeddableEditorUIAProviderStub.DropDownButtonUIAProviderStub(this, this.FragmentRootStub);
                    }

                    return this.dropDownButtonStub;
                }
            } 
            #endregion //private Properties 

            #region protected Methods
            protected bool IsDropDownButtonAligned(ButtonAlignment alignment)
            {
                DateTimeEditor dateEditor = this.DateTimeEditor;

                if (ButtonDisplayStyle.Never == dateEditor.DropDownButtonDisplayStyle)
                    return false;

                ButtonAlignment actual = dateEditor.DropDownButtonAlignment;
                if (ButtonAlignment.Default == actual)
                    actual = ButtonAlignment.Right;

                return (actual == alignment);
            }
            #endregion //protected Methods
        } 
        #endregion //DateTimeEditorUIAProviderStub Class

        #region DateTimeEditorAccessibleObject Class
        /// <summary>
        /// A specialized <see cref="EditorWithMaskAccessibleObject"/> that exposes child objects that correspond to UI elements in a 
        /// <see cref="DateTimeEditor"/>
        /// </summary>
        protected class DateTimeEditorAccessibleObject : EditorWithMaskAccessibleObject
        {
            #region Private Members

            EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;
            #endregion //Private Members

            #region Constructor

            public DateTimeEditorAccessibleObject(AccessibleObject parent, DateTimeEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }
            #endregion //Constructor

            #region Base Overrides

            #region Role
            /// <summary>
            /// Gets the accessible role for this instance.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.ComboBox; }
            }
            #endregion //Role

            #region GetChild
            public override AccessibleObject GetChild(int index)
            {
                // The accessible button is index 0 when left-aligned, with the base children
                // shifted up by one. Otherwise it sits after the last base child. GetChildCount
                // always adds one for it, even when its display style is Never.
                bool isDropDownButtonFirst = ((DateTimeEditor)(object)this.Editor).DropDownButtonAlignment == ButtonAlignment.Left;

                if (isDropDownButtonFirst && 0 == index)
                    return this.DropDownButton;

                if (isDropDownButtonFirst)
                    index--;

                int childCount = base.GetChildCount();

                if (index == childCount && false == isDropDownButtonFirst)
                    return this.DropDownButton;

                return base.GetChild(index);
            } 
            #endregion //GetChild

            #region GetChildCount
            public override int GetChildCount()
            {
                return base.GetChildCount() + 1;
            }
            #endregion //GetChildCount

            #region GetChildUIElement
            /// <summary>
            /// Returns the UIElement corresponding to the specified child.
            /// </summary>
            /// <param name="child">The child for which to obtain the corresponding ui element.</param>
            /// <returns>The corresponding <see cref="UIElement"/> or <b>null</b>.</returns>
            protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
            {
                // Only the cached button wrapper maps to the button element. The reference check
                // works because DropDownButton always returns this same instance once created.
                if (null != this.dropdownButton && this.dropdownButton == child)
                {
                    UIElement parent = this.UIElement;

                    return null != parent ? parent.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) : null;
                }

                return base.GetChildUIElement(child);
            }
            #endregion //GetChildUIElement

            #endregion //Base Overrides

            #region Private Properties

            private AccessibleObject DropDownButton
            {
                get
                {
                    if (null == this.dropdownButton)
                        this.dropdownButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject(this);

                    return this.dropdownButton.AccessibleObject;
                }
            } 
            #endregion //Private Properties
        } 
        #endregion //DateTimeEditorAccessibleObject Class

        #endregion //UIA

        #region CreateAccessibilityInstance
        /// <summary>
        /// Creates the accessible object that represents the editor.
        /// </summary>
        /// <param name="parent">The parent accessible object.</param>
        /// <param name="owner">The editor's owner.</param>
        /// <param name="ownerContext">The editor's owner context.</param>
        /// <returns>The accessible object for the editor.</returns>
        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new DateTimeEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance

        #region MinDate

        internal DateTime MinDate
        {
            get
            {
                // Outside edit mode there is no ElementBeingEdited to ask, so DateTime.MinValue is
                // returned. Callers in ProcessKey only reach this property while dropped down,
                // which implies edit mode.
                if ( false == this.IsInEditMode )
                    return new DateTime( 1, 1, 1 );
                
                EmbeddableUIElementBase mbr = this.ElementBeingEdited;
                object minDate = mbr.Owner.GetMinValue( mbr.OwnerContext );
                DateTime sysMin = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.Calendar.MinSupportedDateTime;
                // An owner minimum earlier than the culture calendar supports is raised to the
                // calendar minimum. A null minimum also falls back to the calendar minimum, so the
                // result always lies inside the calendar's range.
                return null == minDate || (DateTime)minDate < sysMin ? sysMin : (DateTime)minDate;
            }
        }

        #endregion // MinDate
        
        #region MaxDate

        internal DateTime MaxDate
        {
            get
            {
                // Outside edit mode this returns DateTime.MinValue as well, not a maximum. Any
                // range test made outside edit mode would therefore reject every date.
                if ( false == this.IsInEditMode )
                    return new DateTime( 1, 1, 1 );

                EmbeddableUIElementBase mbr = this.ElementBeingEdited;
                object maxDate = mbr.Owner.GetMaxValue( mbr.OwnerContext );
                DateTime sysMax = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.Calendar.MaxSupportedDateTime;
                // When the owner gives no maximum, or one beyond what the current calendar
                // supports, the result is the smaller of 9998-12-31 and the calendar's
                // MaxSupportedDateTime. With the Gregorian calendar, whose maximum is 9999-12-31,
                // that gives 9998-12-31, leaving about a year of headroom so that AddDays and
                // AddMonths on dates near the limit do not overflow.
                return null == maxDate || (DateTime)maxDate > sysMax ? DefaultMaxDate < sysMax ? DefaultMaxDate : sysMax : (DateTime)maxDate;
            }
        }

        #endregion // MaxDate

        #region ApplyDefaultButtonAppearance

        internal static void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
            // Each default is filled in only when the property was requested and not already set.
            // Its flag is then cleared from requestedProps, so later resolution steps do not
            // override it.
            if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
                false == appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                appData.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
                false == appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                appData.ForeColor = SystemColors.WindowText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 &&
                false == appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
            {
                appData.BackColorDisabled = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }

            if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 &&
                false == appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
            {
                appData.ForeColorDisabled = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }
        }

        #endregion //ApplyDefaultButtonAppearance

        #region UpdateEditorWithMaskSpinButtonDisplayStyle
        internal void UpdateEditorWithMaskSpinButtonDisplayStyle( DateTimeEditorUIElement element )
        {
            DateTimeEditor dteEditor = this;

            if (dteEditor == null)
                return;

            if (element == null)
                return;

            // This maps the editor-level ButtonDisplayStyle onto the mask editor's
            // SpinButtonDisplayStyle. Under Always and under OnMouseEnter, any alignment other
            // than Left or Default leaves the previous spin style unchanged.
            switch (this.GetSpinButtonDisplayStyle())
            {
                case ButtonDisplayStyle.Never:
                    dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
                    break;
                case ButtonDisplayStyle.Always:
                    if (this.SpinButtonAlignment == ButtonAlignment.Left)
                        dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
                    else if(this.SpinButtonAlignment == ButtonAlignment.Default)
                        dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
                    break;
                case ButtonDisplayStyle.OnMouseEnter:

                    // With OnMouseEnter the spin buttons stay visible while the element is in edit
                    // mode even if the mouse has left, so they do not vanish during editing.
                    if (element.IsMouseOver == true || element == this.ElementBeingEdited)
                    {
                        if (this.SpinButtonAlignment == ButtonAlignment.Left)
                            dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
                        else if (this.SpinButtonAlignment == ButtonAlignment.Default)
                            dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
                    }
                    else
                        dteEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;

                    break;
            }
        } 
        #endregion //UpdateEditorWithMaskSpinButtonDisplayStyle

        // Processes the keys the month drop down responds to. When the user hits alt+up or
        // alt+down the calendar is dropped down or closed up instead of letting the base
        // class process the key.
        //
        private bool ProcessKey( Keys keyData )
        {
			//Dont process keys if the month drop down exists and has focus
			if (monthDropDown != null && !monthDropDown.IsDisposed && monthDropDown.Focused)
			return true;

            // Alt-Up and Alt-Down toggle the calendar.
            //
            if ( ( keyData & Keys.Alt ) == Keys.Alt )
            {
                // The key codes are not single bits, so this mask test is broad. Any Alt
                // combination whose key code shares bits with Up or Down passes, not only Alt+Up
                // and Alt+Down, and that combination toggles the drop-down.
                if ( ( keyData & Keys.Up ) == Keys.Up || ( keyData & Keys.Down ) == Keys.Down )
                {
                    if ( this.IsDroppedDown )
                        this.CloseUp( );
                    else
                        this.DropDown( );
                    return true;
                }
            }

            // From here on keyData is compared exactly, so modifier combinations other than
            // Control with PageUp or PageDown fall through and return false.
            switch ( keyData )
            {
                case Keys.Enter:
                case Keys.Escape:
                {
                    // Enter and Escape are consumed only when they close the calendar. With the
                    // calendar shut they return false so that the base handling, such as
                    // committing or cancelling the edit, still runs.
                    if ( this.IsDroppedDown )
                    {
                        this.CloseUp( );
                        return true;
                    }
                    return false;
                }

                #region Keys Processed While DroppedDown

                case Keys.Up:
                {
                    // The navigation keys below act on the calendar only while it is open.
                    // Returning false lets the mask editor handle them normally, for example caret
                    // movement or spinning.
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime min = this.MinDate;
                    // Moving up one week is allowed only when at least seven days remain above the
                    // minimum. Otherwise the selection clamps to the minimum itself, so
                    // AddDays(-7) can never go below MinDate. For example, with a minimum of Jan 3
                    // and a selection of Jan 8, the selection becomes Jan 3 and not Jan 1.
                    if ( this.monthDropDown.SelectionStart >= min.AddDays( 7 ) )
                        this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( -7 );
                    else
                        this.monthDropDown.SelectionStart = min;

                    return true;
                }
                case Keys.Down:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime max = this.MaxDate;
                    // This mirrors the Up key. Stepping a week forward happens only while the
                    // selection is at least seven days below the maximum; otherwise it clamps to
                    // MaxDate. Because MaxDate keeps headroom, AddDays(7) does not overflow.
                    if ( this.monthDropDown.SelectionStart <= max.AddDays( -7 ) )
                        this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( 7 );
                    else
                        this.monthDropDown.SelectionStart = max;

                    return true;
                }

                case Keys.Left:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    // Strict greater-than guarantees the one-day step back can never produce a
                    // date below MinDate.
                    if ( this.monthDropDown.SelectionStart > this.MinDate )
                        this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( -1 );

                    return true;
                }

                case Keys.Right:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    // We do the < check for efficiency of calling the SelectionStart setter.
                    if ( this.monthDropDown.SelectionStart < this.MaxDate )
                        this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( 1 );

                    return true;
                }

                case Keys.PageUp:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime newVal = this.monthDropDown.SelectionStart;
                    newVal = newVal.AddMonths( -1 );

                    // The month step is applied only if it stays in range; otherwise the selection
                    // is left where it is. AddMonths clamps the day, so Mar 31 becomes Feb 28 or
                    // 29. Repeated PageUp and PageDown therefore need not return to the starting
                    // day.
                    if( this.MinDate <= newVal )
                        this.monthDropDown.SelectionStart = newVal;
                    return true;
                }

                case Keys.PageDown:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime newVal = this.monthDropDown.SelectionStart;
                    newVal = newVal.AddMonths( 1 );

                    // A step past MaxDate is ignored rather than clamped, unlike the Up and Down
                    // keys.
                    if( newVal <= this.MaxDate )
                        this.monthDropDown.SelectionStart = newVal;
                    return true;
                }

                case Keys.PageUp | Keys.Control:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime newVal = this.monthDropDown.SelectionStart;
                    // AddYears maps Feb 29 to Feb 28 in a non-leap year. A result below MinDate
                    // leaves the selection unchanged.
                    newVal = newVal.AddYears( -1 );

                    if ( this.MinDate <= newVal )
                        this.monthDropDown.SelectionStart = newVal;

                    return true;
                }

                case Keys.PageDown | Keys.Control:
                {
                    if ( false == this.IsDroppedDown )
                        return false;

                    DateTime newVal = this.monthDropDown.SelectionStart;
                    newVal = newVal.AddYears( 1 );

                    // A year forward that would pass MaxDate is ignored.
                    if ( newVal <= this.MaxDate )
                        this.monthDropDown.SelectionStart = newVal;

                    return true;
                }

                #endregion // Keys Processed While DroppedDown

				case Keys.F4:
				{
					if (this.IsDroppedDown)
						this.CloseUp();
					else
						this.DropDown();
					return true;
				}
            }

            return false;
        }

        #region IsInputKey
        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">On of the <see cref="Keys"/> values.</param>
        /// <returns>Returns <b>true</b> if the specified key is a regular input key; otherwise <b>false</b>.</returns>
        /// <remarks>
        /// <p class="body">The <see cref="IsInputKey"/> method determines whether the editor should handle a key or allow its parent control to process the key.</p>
        /// <p class="body">If <b>DateTimeEditor</b> knows how to process the key, <b>IsInputKey</b> returns true. Otherwise, the parent control processes it.</p>
        /// <p class="body">When <b>IsInputKey</b> is called, it basically checks to see if the keystroke being processed falls within a specified set of keystrokes.
        /// If it does, <b>IsInputKey</b> returns <b>true</b>.
        /// If it does not, <b>IsInputKey</b> returns <b>false</b> which means that the parent control should process the keystroke, not the <b>DateTimeEditor</b>.</p>
        /// <p class="body">The <b>DateTimeEditor</b> will process the following keystrokes, indicating to the parent control that the keystroke is an input key by having a return value of <b>true</b>:</p>
        /// <UL>
        /// <LI><b>Escape</b> - closes the dropdown calendar</LI>
        /// <LI><b>Enter</b> - closes the dropdown calendar</LI>
        /// <LI><b>PageUp</b> - when the dropdown calendar is open, moves to the previous month</LI>
        /// <LI><b>PageDown</b> - when the dropdown calendar is open, moves to the next month</LI>
        /// <LI><b>Up</b> - when the dropdown calendar is open, moves selection up the month</LI>
        /// <LI><b>Down</b> - when the dropdown calendar is open, moves selection down the month</LI>
        /// <LI><b>Left</b> - when the dropdown calendar is open, moves selection to the left one day</LI>
        /// <LI><b>Right</b> - when the dropdown calendar is open, moves selection to the right one day</LI>
        /// <LI><b>Control+PageUp</b> - when the dropdown calendar is open, moves selection to the same day of the month in the previous year </LI>
        /// <LI><b>Control+PageDown</b> - when the dropdown calendar is open, moves selection to the same day of the month in the next year </LI>
        /// <LI><b>F4</b> - opens or closes the dropdown calendar</LI>
        /// <LI><b>Alt+Up</b> - opens or closes the dropdown calendar</LI>
        /// <LI><b>Alt+Down</b> - opens or closes the dropdown calendar</LI>
        /// </UL>
        /// <seealso cref="EmbeddableEditorBase.IsInputKey"/>
        /// </remarks>
        public override bool IsInputKey( Keys keyData )
        {
            // Outside edit mode no key is treated as input, so the owner keeps all navigation.
            if ( false == this.IsInEditMode )
                return false;
            
            // Closed calendar: arrows, F4 and Alt+Up/Down are claimed so that the parent control
            // does not use them for its own navigation, such as grid cell movement. All other keys
            // are decided by the base editor.
            if ( false == this.IsDroppedDown )
            {
                if ( keyData == ( Keys.Up | Keys.Alt ) || keyData == ( Keys.Down | Keys.Alt ) )
                    return true;

				if (keyData == Keys.F4)
				{
					return true;
				}

                switch ( keyData )
                {
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                        return true;
                }

                return base.IsInputKey( keyData );
            }

            // Open calendar: only the keys ProcessKey handles are input keys. Returning false for
            // everything else hands those keys to the parent, bypassing the base editor's own
            // choice.
            switch ( keyData )
            {
                case Keys.F4:
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:

                case Keys.Escape:
                case Keys.Enter:
                case Keys.PageUp:
                case Keys.PageDown:

                case Keys.PageUp | Keys.Control:
                case Keys.PageDown | Keys.Control:
                    return true;
            }

            return false;
        } 
        #endregion //IsInputKey

        #region GetEmbeddableElementType
        /// <summary>
        /// Returns the type of element that is generated by the <see cref="GetEmbeddableElement"/> of the editor.
        /// </summary>
        /// <returns>The type of element created by the editor.</returns>
        /// <remarks>
        /// <p class="body">The <see cref="GetEmbeddableElementType"/> method indicates the type of element used to display a value in the DateTimeEditor. The DateTimeEditor will use objects of type <see cref="DateTimeEditorUIElement"/>.</p>
        /// <seealso cref="GetEmbeddableElement"/>
        /// <seealso cref="DateTimeEditorUIElement"/>
        /// </remarks>
        public override Type GetEmbeddableElementType()
        {
            return typeof( DateTimeEditorUIElement );
        } 
        #endregion //GetEmbeddableElementType

        #region GetEmbeddableElement
        /// <summary>
        /// Returns an element to display and edit values for <b>DateTimeEditor</b>.
        /// </summary>
        /// <param name="parentElement">
        /// <p class="body">The DateTimeEditor the <see cref="EmbeddableUIElementBase"/> created will be parented to.</p>
        /// <p class="body">The Elements parent determines locations and helps with the drawing of the element.</p>
        /// </param>
        /// <param name="owner">This is an object that the editor uses to obtain information about formatting, and editability of the value.</param>
        /// <param name="ownerContext">This is an object that is passed to the owner that is used to retrieve the information.</param>
        /// <param name="includeEditElements">Indicates if the element returned should contain an edit area where user input is handled</param>
        /// <param name="reserveSpaceForEditElements">When <b>true</b> the element returned will include space for an edit area where user input is handled</param>
        /// <param name="drawOuterBorders"><b>true</b> if the element should include outer borders; otherwise <b>false</b></param>
        /// <param name="isToolTip"><b>True</b>if the element will be placed in a ToolTip; otherwise <b>false</b>.</param>
        /// <param name="previousElement">Used to try and reuse the previous element. If not null the editor will try to update that element instead of creating a new element</param>
        /// <returns>An element of the type returned by the <see cref="GetEmbeddableElementType"/> method.</returns>
        /// <remarks>
        /// <p class="body">The <see cref="GetEmbeddableElement"/> method is used to obtain the correct element for an editor. The <see cref="UIElement"/> is used to display data and optionally edit values.</p>
        /// </remarks>
        public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			// The element currently in edit mode is always reused, even under a different parent.
			// Replacing it would separate it from the editor's edit state.
			if (previousElement != null && ElementBeingEdited == previousElement)
		   {
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
			    return previousElement;	
			}
			
			// Other previous elements are reused only when they have the same parent and are
			// already DateTimeEditorUIElement. Anything else gets a fresh element.
			if (previousElement != null && previousElement.Parent == parentElement && previousElement is DateTimeEditorUIElement)
            {
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            return new DateTimeEditorUIElement( parentElement, 
                                                      owner, 
                                                      this, 
                                                      ownerContext, 
                                                      includeEditElements, 
                                                      reserveSpaceForEditElements, 
                                                      drawOuterBorders, 
                                                      isToolTip );
        } 
        #endregion //GetEmbeddableElement

        #region GetSize
        /// <summary>
        /// Calculates the size of the editor for the specified attributes.
        /// </summary>
        /// <param name="sizeInfo">Information about the size calculation.</param>
        /// <seealso cref="EditorWithMask.EditInfo"/>
        protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
            EmbeddableEditorOwnerBase owner = sizeInfo.Owner;
            object ownerContext = sizeInfo.OwnerContext;

            Size size = base.GetSize(ref sizeInfo);

            // Value-only sizing leaves out button space. Otherwise a visible drop-down button adds
            // a vertical scroll bar's width, or the touch-optimal element width when touch metrics
            // are on.
            if (false == sizeInfo.ValueOnly)
            {
                if (ButtonDisplayStyle.Never != this.DropDownButtonDisplayStyle)
                {
                    if (false == AreTouchMetricsEnabled(owner, ownerContext))
                    {
                        int scrollBarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(owner.GetControl(ownerContext));
                        size.Width += scrollBarWidth;
                    }
                    else
                    {
                        int preAdjustValue = size.Width;
                        Size adjustSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(owner.GetControl(ownerContext), Infragistics.Win.Touch.TouchElementSizes.Optimal);                        
                        
                        size.Width = preAdjustValue + adjustSize.Width;
                    }
                }

                // Two extra pixels are added when spin buttons are hidden or use default
                // alignment.
                if (this.SpinButtonDisplayStyle == SpinButtonDisplayStyle.None || this.SpinButtonAlignment == ButtonAlignment.Default)
                {
                    size.Width += 2;
                }

            }

            // Owner borders are added last, after the button widths, so they wrap the full content
            // size.
            if (sizeInfo.IncludeBorders)
                this.AdjustSizeForOwnerBorders(owner, ownerContext, ref size);
            
            return size;
        }
        #endregion //GetSize

        #region OnAfterEnterEditMode

        /// <summary>
        /// Called after the editor has been put into edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">The editors associated <see cref="ElementBeingEdited"/> will have it's <see cref="EmbeddableUIElementBase.DirtyChildElements"/>before this method is called.</p>
        /// <seealso cref="EmbeddableEditorBase.OnAfterExitEditMode"/>
        /// </remarks>
        protected override void OnAfterEnterEditMode()
        {
            // Child elements are dirtied before the base edit-mode handling, so the element is
            // rebuilt with its edit-mode children.
            this.ElementBeingEdited.DirtyChildElements( true );
            base.OnAfterEnterEditMode();
        }

        #endregion // OnAfterEnterEditMode

        #region OnDispose
        protected override void OnDispose()
        {

            // A null argument only flushes the disposal cache. Both the cached and the current
            // drop-downs are disposed before the base editor is torn down.
            this.CacheForDisposal( null );

            if (this.monthDropDown != null)
            {
                this.monthDropDown.Dispose();
            }

            base.OnDispose( );
        } 
        #endregion //OnDispose

        #region DoDropDown
        /// <summary>
        /// Displays the dropdown.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>DoDropDown()</b> method sets the <see cref="EmbeddableEditorBase.IsDroppedDown"/> property to <b>true</b> which will show the drop down list.</p>
        /// </remarks>
        /// <returns>True if the drop down was opened, otherwise returns false.</returns>
        protected override bool DoDropDown()
        {
            // Any previously cached drop-down is disposed first. The current one is then disposed
            // and rebuilt, so each opening gets a fresh MonthDropDown through the lazy
            // MonthDropDown property.
            this.CacheForDisposal(null);
            if (this.monthDropDown != null)
            {
                this.monthDropDown.Dispose();
                this.monthDropDown = null;
            }

            try
            {
                // ValueChanged is suppressed while the calendar is created and seeded with the
                // current value. The finally block clears the flag even on the early return for a
                // disabled or read-only owner.
                this.suppressValueChangedEvent = true;
                
                EmbeddableUIElementBase ch = this.ElementBeingEdited;
            
                // A disabled or read-only owner never opens the calendar. Because the flag reset
                // is in finally, this early exit still re-enables ValueChanged.
                if (!ch.Owner.IsEnabled(ch.OwnerContext) || ch.Owner.IsReadOnly(ch.OwnerContext))
                    return false;

                DateTimeEditorDropDownButtonUIElement buttonElem =
                    this.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

                if (null != buttonElem)
                {
                    // The button is drawn pressed before the calendar shows, so it looks held down
                    // while the drop-down opens.
                    buttonElem.Pushed = true;
                    buttonElem.ButtonState = UIElementButtonState.MouseDownAndOver;
                    buttonElem.Invalidate();
                }

                this.MonthDropDown.DoDropDown(ch);

                // After the drop-down is shown, the button timer is stopped and the state returns
                // to Normal. Pushed stays true until DoCloseUp clears it.
                if (null != buttonElem)
                {
                    if (this.MonthDropDown.dropdownButtonTimer != null)
                        this.MonthDropDown.dropdownButtonTimer.Stop();
                    buttonElem.ButtonState = UIElementButtonState.Normal;
                }

                // In drop-down-list style the display part depends on the open state, so the child
                // elements are rebuilt.
                if (DropDownStyle.DropDownList == this.DropDownStyle)
                    this.ElementBeingEdited.DirtyChildElements(true);
            }
            finally
            {
                this.suppressValueChangedEvent = false;
            }

            return true;
        }

        #endregion // DoDropDown

        #region DoCloseUp

        /// <summary>
        /// Closes the dropdown.
        /// </summary>
        protected override void DoCloseUp()
        {
            // The month drop-down is closed before the button is un-pushed, so the button's
            // pressed look lasts until the calendar is gone.
            this.MonthDropDown.DoCloseUp( true, false );

            if ( DropDownStyle.DropDownList == this.DropDownStyle )
                this.ElementBeingEdited.DirtyChildElements();

            DateTimeEditorDropDownButtonUIElement buttonElem =
                this.ElementBeingEdited.GetDescendant( typeof( DateTimeEditorDropDownButtonUIElement ) ) 
                                                         as DateTimeEditorDropDownButtonUIElement;

            if ( null != buttonElem )
            {
                buttonElem.Pushed = false;
                buttonElem.Invalidate();
            }
        } 

        #endregion // DoCloseUp

        #region CacheForDisposal
        /// <summary>
        /// This keeps at most one old MonthDropDown waiting for disposal. A different cached
        /// instance is disposed before it is replaced; passing the same instance again keeps it.
        /// Passing null only flushes the cache. Mouse capture is released from the newly cached
        /// control so that it no longer swallows input after it is detached.
        /// </summary>
        internal void CacheForDisposal( MonthDropDown instance )
        {
            if ( this.lastMonthDropDown != null && lastMonthDropDown != instance )
            {
                this.lastMonthDropDown.Dispose();
                this.lastMonthDropDown = null;
            }

            if ( null != instance )
            {
                this.lastMonthDropDown = instance;
                Utilities.SetControlCapture( lastMonthDropDown, false );
            }
        } 
        #endregion //CacheForDisposal

        #region CanEditType
        /// <summary>
        /// Determines if the <b>DateTimeEditor</b> can work with values of the specified data type.
        /// </summary>
        /// <param name="type">Data type to check for</param>
        /// <returns>True if the editor can edit values for the specified data type.</returns>
        /// <remarks>
        /// <p class="body">The <see cref="CanEditType"/> method is used to determine if a value of a particular data type can be used by the DateTimeEditor. If the type contained in the object ToGet/Set in the owners 
        /// GetValue/SetValue method is not compatible with what the editor can use the editor will raise an error.</p>
        /// <seealso cref="CanRenderType"/>
        /// <seealso cref="EmbeddableEditorBase.CanEditType"/>
        /// <seealso cref="Infragistics.Win.IEditorOwner.GetValue"/>
        /// <seealso cref="Infragistics.Win.IEditorOwner.SetValue"/>
        /// </remarks>
        public override bool CanEditType( Type type )
        {
            // Added support for DataFilters.
            // 
            if ( null != this.DataFilter )
                return true;

            if ( type == typeof( System.DateTime ) )
                return true;

            if ( type == typeof( System.String ) )
                return true;

            // DateTimeEditor also supports editing of all those types that DateTime converter
            // converts to and from, namely it supports strings.
            // 
            if ( System.ComponentModel.TypeDescriptor.GetConverter( type ).CanConvertFrom( typeof( System.DateTime ) ) )
                return true;

            return false;
        } 
        #endregion //CanEditType

        #region CanRenderType
        /// <summary>
        /// Determines if the <b>DateTimeEditor</b> can display values of the specified data type.
        /// </summary>
        /// <param name="type">Data type to check for</param>
        /// <returns>True if the editor can display values of the specified data type.</returns>
        /// <remarks>
        /// <p class="body">The <see cref="CanRenderType"/> method is used to determine if a value of a particular data type can be used by the DateTimeEditor. If the type contained in the object returned 
        /// from the the owners GetValue method is not compatible with what the editor can use the element created by the editor will not display the value.</p>
        /// <seealso cref="CanEditType"/>
        /// <seealso cref="EmbeddableEditorBase.CanRenderType"/>
        /// <seealso cref="Infragistics.Win.IEditorOwner.GetValue"/>
        /// <seealso cref="Infragistics.Win.IEditorOwner.SetValue"/>
        /// </remarks>
        public override bool CanRenderType( Type type )
        {
            // Added support for DataFilters.
            // 
            if ( null != this.DataFilter )
                return true;

            if ( type == typeof( System.DateTime ) )
                return true;

            if ( type == typeof( System.String ) )
                return true;

            // DateTimeEditor also supports editing of all those types that DateTime converter
            // converts to and from, namely it supports strings.
            // 
            if ( System.ComponentModel.TypeDescriptor.GetConverter( type ).CanConvertTo( typeof( System.DateTime ) ) )
                return true;

            return false;
        }
        #endregion //CanRenderType

        #region Value
        /// <summary>
        /// Returns or sets the value of the editor.
        /// </summary>
        /// <value>DateTime</value>
        /// <seealso cref="EmbeddableEditorBase.ExpectedType"/>
        /// <seealso cref="Value"/>
        public override object Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                // The value is read back from the base rather than reused from the argument,
                // because the base setter may convert or reject it. Only the stored value is
                // pushed into an open calendar.
                base.Value = value;

                object val = base.Value;
                if ( this.IsDroppedDown && null != val )
                {
                    try
                    {
                        // Set end and start in try and catch exceptions because setting them
                        // may fail for values the month drop down doesn't accept.
                        // 
                        this.MonthDropDown.SelectionStart = this.MonthDropDown.SelectionEnd = (DateTime)val;
                    }
                    catch
                    {
                        // If for some reason the user sets an out of range date-time value then we just set it
                        // to today's date.
                        // 
                        this.MonthDropDown.SelectionStart = this.MonthDropDown.SelectionEnd = DateTime.Today;
                    }
                }
            }
        }

        #endregion // Value

        #region Focused

        ///<summary>
        ///Returns a bool indicating whether the editor or any of its child editor within a composite editor have focus.
        ///</summary>
        ///<remarks>
        ///<p class="body">The <see cref="Focused"/> property will return a <b>true</b>value when any of the child editors within the
        ///composite editor have focus as well. This can help in determining if the composite editor itself or any of it's child editors have focus.</p>
        ///</remarks>
        /// <seealso cref="CanFocus"/><seealso cref="Focus"/>
        public override bool Focused
        {
            get
            {
                return false; 
            }
        }

        #endregion // Focused

        #region CanFocus
        ///<summary>
        ///Returns a bool indicating whether the editor can gain focus.
        ///</summary>
        ///<remarks>
        ///<p class="body">The <see cref="CanFocus"/> property can be used to determine if the editor is capable of receiving focus.
        /// This is used for composite editors so that focus will go to whichever editor in this regular child editor. If this editor 
        /// can't accept focus it will then try its next child editor.</p>
        ///</remarks>
        ///<seealso cref="Focused"/><seealso cref="Focus"/>
        public override bool CanFocus
        {
            get
            {
                return false;
            }
        }
        #endregion // CanFocus

        #region Focus
        /// <summary>
        /// Attempts to give focus to the underlying control.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="Focus"/> method will attempt to move focus to the underlying control.</p>
        /// </remarks>
        /// <returns>True if focus was transferred to the editor, otherwise false.</returns>
        /// <seealso cref="Focused"/><seealso cref="CanFocus"/>
        public override bool Focus()
        {
            return false;
        }
        #endregion // Focus

        #region GetDefaultInputMask
        /// <summary>
        /// Returns the default input mask string used to display edit/display masked input.
        /// </summary>
        /// <param name="formatProvider">format provider.</param>
        /// <returns>Default input mask string for the masked editor.</returns>
        /// <seealso cref="Infragistics.Win.EditorWithText.GetDefaultText"/>
        protected internal override string GetDefaultInputMask( System.IFormatProvider formatProvider )
        {
            EditorWithMask editor = this;
            return null != editor ? editor.CalcDefaultDateMask( formatProvider ) : null;
        }
        #endregion // GetDefaultInputMask

        #region MonthDropDown

        internal MonthDropDown MonthDropDown
        {
            get
            {
                if ( null == this.monthDropDown )
                {
                    // The UnmanagedCode assertion is made only where the runtime allows asserting.
                    // If building the permission-aware drop-down fails for any reason, a plain
                    // MonthDropDown is built instead, so this property never returns null.
                    try
                    {
                        System.Security.Permissions.SecurityPermission perm = 
                            new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );
                        if ( Utilities.CanAssert )
                            perm.Assert( );
                        this.CreateMonthDropDownWithUIPermissions( );
                    }
                    catch ( Exception )
                    {
                        this.monthDropDown = new MonthDropDown( this );
                    }
                }

                return this.monthDropDown;
            }
        }

        private void CreateMonthDropDownWithUIPermissions( )
        {
            this.monthDropDown = new MonthDropDownWithUIPermissions( this );
            this.monthDropDown.Name = "MonthDropDown";
        }

        internal void DisposeMonthDropDown()
        {
            if ( null == this.monthDropDown )
                return;

            // The timer handler is unhooked before the timer is disposed, so no Tick can reach a
            // drop-down that is being torn down. The button is reset to Normal because the timer
            // may have left it pushed-looking.
            if ( null != this.monthDropDown.dropdownButtonTimer )
            {
                this.monthDropDown.dropdownButtonTimer.Tick -= new EventHandler( this.monthDropDown.OnDropDownButtonTimerTick );
                this.monthDropDown.dropdownButtonTimer.Dispose( );
                this.monthDropDown.dropdownButtonTimer = null;

                DateTimeEditorDropDownButtonUIElement buttonElem =
                    this.ElementBeingEdited.GetDescendant( typeof( DateTimeEditorDropDownButtonUIElement ) ) as DateTimeEditorDropDownButtonUIElement;
                if ( null != buttonElem )
                {
                    buttonElem.ButtonState = UIElementButtonState.Normal;
                    buttonElem.Invalidate( );
                }
            }
        
            // Disposing while the drop-down is inside its own date-changed handling is skipped,
            // leaving the instance alive for a later call. Disposing it at that point would pull
            // the control out from under its running handler.
            if ( this.monthDropDown.isInOnDateChanged )
            {
                return;
            }

            // The drop-down is detached from its parent before disposal so the parent's control
            // collection no longer references a disposed control.
            this.monthDropDown.Parent = null;
            this.monthDropDown.Dispose( );
            this.monthDropDown = null;
        }

        #endregion // MonthDropDown

        #region DropDownButtonDisplayStyle
		/// <summary>
        /// Specifies whether to show the dropdown button within the editor.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="DropDownButtonDisplayStyle"/> determines if the dropdown button is visible or not. When visible, the editor will draw the button
        /// in the area provided by the control using the editor. When <b>OnMouseEnter</b> it will display whenever the user mouses over the edit area. When <b>Always</b> it will display all time.
        /// When <b>Never</b> the button will not be displayed. </p>
        /// <seealso cref="DropDownButtonAlignment"/><seealso cref="DateTimeEditorUIElement"/>
        /// </remarks>
        /// <value>The default value is <b>Always</b></value>
        public ButtonDisplayStyle DropDownButtonDisplayStyle
        {
            get { return this.dropDownButtonDisplayStyle; }
            set
            {
                if (this.dropDownButtonDisplayStyle != value)
                {
                    this.dropDownButtonDisplayStyle = value;
                    EmbeddableUIElementBase elem = this.ElementBeingEdited;
                    if (elem != null)
                        elem.DirtyChildElements(true);
                }
            }
        }
        #endregion //DropDownButtonDisplayStyle

        #region GetSpinButtonDisplayStyle
        /// <summary>
        /// Returns the spin button display style.
        /// </summary>
        /// <returns>The spin button display style.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public ButtonDisplayStyle GetSpinButtonDisplayStyle( )
        {
            return this.spinButtonDisplayStyle;
        } 
        #endregion //GetSpinButtonDisplayStyle

        #region SetSpinButtonDisplayStyle
        /// <summary>
        /// Sets the spin button display mode
        /// </summary>
        /// <param name="newVal">The spin button display mode</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void SetSpinButtonDisplayStyle( ButtonDisplayStyle newVal )
        {
            this.spinButtonDisplayStyle = newVal;
            EmbeddableUIElementBase elem = this.ElementBeingEdited;
            if ( elem != null )
                elem.DirtyChildElements( true );
        } 
        #endregion //SetSpinButtonDisplayStyle

        #region DropDownButtonAlignment
        /// <summary>
        /// Specifies the horizontal alignment of the dropdown button.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="DropDownButtonAlignment"/> determines the horizontal positioning of the dropdown button relative to item element that contains it.</p>
        /// <seealso cref="DropDownButtonDisplayStyle"/><seealso cref="ButtonAlignment"/>
        /// </remarks>
        /// <value>The default value is <b>Default.</b></value>
        public ButtonAlignment DropDownButtonAlignment
        {
            get { return this.dropDownButtonAlignment; }
            set
            {
                if (this.dropDownButtonAlignment != value)
                {
                    this.dropDownButtonAlignment = value;
                    EmbeddableUIElementBase elem = this.ElementBeingEdited;
                    if (elem != null)
                        elem.DirtyChildElements(true);
                }
            }
        }
        #endregion //DropDownButtonAlignment

        #region SpinButtonAlignment
        /// <summary>
        /// Specifies the horizontal alignment of the spin button.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="SpinButtonAlignment"/> determines the horizontal positioning of the spin button relative to item element that contains it.</p>
        /// <seealso cref="DropDownButtonDisplayStyle"/><seealso cref="ButtonAlignment"/>
        /// </remarks>
        /// <value>The default value is <b>Default.</b></value>
        public ButtonAlignment SpinButtonAlignment
        {
            get { return this.spinButtonAlignment; }
            set
            {
                if (this.spinButtonAlignment != value)
                {
                    this.spinButtonAlignment = value;
                    EmbeddableUIElementBase elem = this.ElementBeingEdited;
                    if (elem != null)
                        elem.DirtyChildElements(true);
                }
            }
        }
        #endregion //SpinButtonAlignment

		#region EditorWithMaskValue

		internal object EditorWithMaskValue
		{
			get
			{
				return this.GetEditorValue();
			}
			set
			{
				// The editor must be in edit mode, with owner info freshly synced, before the
				// value is written into the masked element's edit info.
				this.EnsureInEditMode();
				this.MaskedEditElementBeingEdited.SyncOwnerInfo();
				this.MaskedEditElementBeingEdited.EditInfo.Value = value;
			}
		}

		#endregion //EditorWithMaskValue

		#region DropDownListAlignment
		/// <summary>
		/// Specifies the horizontal alignment of the calendar in the dropdown.
		/// </summary>
		/// <value>The default value is <b>Right</b></value>
        /// <seealso cref="DropDownButtonAlignment"/>
        /// <seealso cref="DropDownButtonDisplayStyle"/>
		public DropDownListAlignment DropDownListAlignment
		{
			get { return this.dropdownListAlignment; }
			set
			{
				if( this.dropdownListAlignment != value )
				{
					// Switching the DropDownListAlignment while the dropdown calendar is open
					// doesn't work as expected, so close the dropdown calendar first and 
					// then apply the new DropDownListAlignment.
					if ( this.IsInEditMode && this.IsDroppedDown )
						this.CloseUp();

					this.dropdownListAlignment = value;
				}
			}
		}

		#endregion // DropDownListAlignment

        #region OnMonthDropDownLeave
        protected internal void OnMonthDropDownLeave( )
        {
            this.DoCloseUp( );
        } 
        #endregion //OnMonthDropDownLeave

        #region WantsOwnerKeyEvents
        // Editors which want to get first crack at processing key sequences could return
        // true from WantOwnerKeyEvents property.
        //
        /// <summary>
        /// Returns true if the editor wants to get first crack at processing key sequences
        /// </summary>
        protected override bool WantsOwnerKeyEvents
        {
            get
            {
                // True makes the owner route key events here first, which is what lets
                // OnOwnerKeyDown intercept calendar keys.
                return true;
            }
        } 
        #endregion //WantsOwnerKeyEvents

        #region OnOwnerKeyDown
        /// <summary>
        /// Processes the keys the month drop down responds to before the base class handles them.
        /// </summary>
        /// <param name="e">The key event arguments.</param>
        protected override void OnOwnerKeyDown( KeyEventArgs e )
        {
            // Process certain keys so that the month drop down responds to them
            // properly.
            //
            if (this.ProcessKey( e.KeyData ) )
                return;
            base.OnOwnerKeyDown( e );
        } 
        #endregion //OnOwnerKeyDown

        #region SupportsDropDown
        /// <summary>
        /// Returns a bool indicating whether the editor supports displaying a dropdown element.
        /// </summary>
        /// <value>Returns a bool indicating whether the editor supports displaying a dropdown. If the editor is capable of showing a dropdown
        /// this method will return <b>true</b>, otherwise it will return <b>false</b>.</value>
        /// <remarks>
        /// <p class="body">The <see cref="SupportsDropDown"/> returns whether the editor is capable of showing a dropdown element. If this method returns true there are methods available
        /// on the editor that can open and close the dropdown.</p>
        /// <seealso cref="DoCloseUp"/>
        /// <seealso cref="DoDropDown"/>
        /// <seealso cref="EmbeddableEditorBase.IsDroppedDown"/>
        /// </remarks>
        public override bool SupportsDropDown
        {
            get
            {
                return true;
            }
        } 
        #endregion //SupportsDropDown

        #region Base Class Overrides

        #region OnBeforeExitEditMode

        /// <summary>
        /// Called just before the editor exits edit mode.
        /// </summary>
        /// <param name="cancel">Set to 'true' if you would like to cancel the operation</param>
        /// <param name="forceExit"><b>True</b> if the owner is requiring that we exit the editing session.  Returning <b>true</b> in that case will cause the editor to revert to the original value and discard the changes.</param>
        /// <param name="applyChanges">Will be true if the edit mode is being exited because the user is accepting the changes.</param>
        /// <remarks>
        /// <p class="body">This method is called just before the editor exits edit mode. By setting the cancel parameter to 'true' you can cancel the operation. The <see cref="EmbeddableEditorBase.EditInfo"></see>
        /// class can be used to find all the information about the edit operation being rolled back or committed.</p>
        /// <p class="note"><b>Note: </b>The forceExit parameter does not indicate the direction of the edit operation itself, but rather denotes whether the owner is required to exit the
        /// editing session for some reason (such as data source error or loss of capture.)  In general, you will not need to examine the forceExit parameter and can ignore it if you do not require
        /// special handling relating to the editor's exit from edit mode.</p>
        /// <seealso cref="OnAfterEnterEditMode"/>
        /// <seealso cref="EmbeddableEditorBase.EditInfo"/>
        /// <seealso cref="EmbeddableEditorBase.OnBeforeEnterEditMode"/>
        /// <seealso cref="EmbeddableEditorBase.OnAfterExitEditMode"/>
        /// </remarks>   
        protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
        {
            // The base runs first, and any cancel it sets stops everything below. The drop-down
            // stays open and the button stays pushed when leaving edit mode is refused.
            base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);

            if (cancel)
                return;

            EmbeddableUIElementBase elem = this.ElementBeingEdited;
            if (null != elem)
            {
                DateTimeEditorDropDownButtonUIElement buttonElem =
                    elem.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

                if (null != buttonElem)
                {
                    if (buttonElem.Pushed)
                        buttonElem.Pushed = false;
                }
            }

            // The calendar is closed only after the exit is certain, so a cancelled exit keeps it
            // open.
            this.CloseUp();
        }

        #endregion //OnBeforeExitEditMode

        #endregion //Base Class Overrides

        #region ICloneable implementation 

        object System.ICloneable.Clone()
        {
            DateTimeEditor result = new DateTimeEditor();
            result.InitializeFrom(this);

            return result;
        }

        private Infragistics.Win.UltraWinEditors.AutoFillDate autoFillDate = Infragistics.Win.UltraWinEditors.AutoFillDate.None;
        private Infragistics.Win.UltraWinEditors.AutoFillTime autoFillTime = Infragistics.Win.UltraWinEditors.AutoFillTime.None;

        /// <summary>
        /// Which parts of a date the editor fills in when the user leaves them out.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.AutoFillDate AutoFillDate
        {
            get { return this.autoFillDate; }
            set { this.autoFillDate = value; }
        }

        /// <summary>
        /// Which parts of a time the editor fills in when the user leaves them out.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.AutoFillTime AutoFillTime
        {
            get { return this.autoFillTime; }
            set { this.autoFillTime = value; }
        }

        /// <summary>
        /// The sections of the mask being edited (none outside edit mode).
        /// </summary>
        internal Infragistics.Win.UltraWinMaskedEdit.SectionsCollection Sections
        {
            get { return this.HasEditInfo ? this.EditInfo.Sections : new Infragistics.Win.UltraWinMaskedEdit.SectionsCollection(); }
        }

        /// <summary>
        /// Called to initialize the attributes of one editor instance from another.
        /// </summary>
        /// <param name="source">EmbeddableEditorBase instance that is being cloned.</param>
        ///  <seealso cref="Clone"/>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            DateTimeEditor tmp = source as DateTimeEditor;

            if (null != tmp)
            {
                this.autoFillDate = tmp.autoFillDate;
                this.autoFillTime = tmp.autoFillTime;
                // The fields are copied directly, skipping the property setters, because the clone
                // has no element being edited that would need dirtying.
                this.dropDownButtonAlignment = tmp.dropDownButtonAlignment;
                this.dropDownButtonDisplayStyle = tmp.dropDownButtonDisplayStyle;
                this.spinButtonDisplayStyle = tmp.spinButtonDisplayStyle;
                this.spinButtonAlignment = tmp.spinButtonAlignment;
                this.dropdownListAlignment = tmp.dropdownListAlignment;
            }
        }

        /// <summary>
        /// Clones the editor
        /// </summary>
        /// <param name="defaultOwner">This parameter specifies the default owner for the cloned editor.
        /// <p></p></param>
        /// <returns>The editor instance.</returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            DateTimeEditor result = new DateTimeEditor(defaultOwner);
            result.InitializeFrom(this);

            return result;
        }

        #endregion //ICloneable implementation

        #region SupportsSelectableText

        /// <summary>
        /// Returns true if the editor supports selectable text.
        /// </summary>
        /// <value>Returns true, if the editor supports selectable text, otherwise false.</value>
        /// <remarks>
        /// <p class="body">The <see cref="SupportsSelectableText"/> returns true only if the editor supports selectable text otherwise returns false.</p>
        /// <seealso cref="EditorWithMask.SupportsSelectableText"/>
        /// <seealso cref="EmbeddableEditorBase.SupportsSelectableText"/>
        /// </remarks>		
        public override bool SupportsSelectableText
        {
            get
            {
                // In the drop down list style we don't want the user to be able to
                // alter the text (even with the cut/copy/paste commands)
                if (DropDownStyle.DropDown==DropDownStyle)
                    return true;

                return false;
            }
        }
        #endregion //SupportsSelectableText

        #region DropDownStyle

        /// <summary>
        /// Returns the current dropdown style.
        /// </summary>
        /// <value>Returns the current dropdown style of the editor.</value>
        public DropDownStyle DropDownStyle
        {
            get
            {
                EmbeddableUIElementBase elem = this.ElementBeingEdited;

                // Without an element in edit mode the style is always DropDown, whatever the owner
                // would report.
                if (null != elem && this.IsDropDownList(elem.Owner, elem.OwnerContext))
                    return DropDownStyle.DropDownList;
                else
                    return DropDownStyle.DropDown;
            }
        }
        #endregion //DropDownStyle

        #region IsDropDownList

        /// <summary>
        /// Checks to see if the combobox is a drop down list.
        /// </summary>
        /// <param name="owner">This is an object that the editor uses to obtain information about formatting, editability of the value, and data type.</param>
        /// <param name="ownerContext">This is an object that is passed to the owner that is used to retrieve the information.</param>
        /// <returns>True if the editor requires selection from the list</returns>
        protected internal override bool IsDropDownList(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // If it will only use the dropdown then return true.
            if (owner != null)
                return owner.MustSelectFromList(ownerContext);
            else
                return false;
        }
        #endregion //IsDropDownList

    }



}
