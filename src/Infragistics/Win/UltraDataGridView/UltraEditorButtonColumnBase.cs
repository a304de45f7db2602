using System.ComponentModel.Design;
using System.ComponentModel;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Windows.Forms;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;


namespace Infragistics.Win.UltraDataGridView
{
    public abstract class UltraEditorButtonColumnBase : UltraColumnBase, IImageListProvider
    {
        private ShowInkButton showInkButton;

        internal DefaultableBoolean selectAllText;

        private AppearanceHolder cellButtonAppearanceHolder = null;

        private AppearancesCollection appearances = null;
        private System.Windows.Forms.ImageList imageList = null;

        #region ShowInkButton Complex

        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_ShowInkButton")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(Infragistics.Win.ShowInkButton.Default)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ShowInkButton ShowInkButton
        {
            get
            {
                return this.showInkButton;
            }
            set
            {
                this.showInkButton = value;
                // Setting this property always dirties the child elements, even when the value has
                // not changed.
                this.SafeDirtyChildElements();
            }
        }

        #endregion ShowInkButton Complex

        #region EmbeddableEditorButtonBase
        /// <summary>
        /// This returns null when the Editor is not an EmbeddableEditorButtonBase. The ButtonsLeft,
        /// ButtonsRight, reset, CloseUp and event-hook members all rely on it being non-null.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase EmbeddableEditorButtonBase
        {
            get
            {
                return this.Editor as Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase;
            }
        }
        #endregion EmbeddableEditorButtonBase

        #region Public constructor
        /// <summary>
        /// Initializes a new button column
        /// </summary>
        public UltraEditorButtonColumnBase()
        {
        }

        /// <summary>
        /// Initializes a new button column
        /// </summary>
        /// <param name="container">The container for this column</param>
        public UltraEditorButtonColumnBase(System.ComponentModel.IContainer container)
            : base(container)
        {
        }
        #endregion Public constructor

        #region Events

        /// <summary>
        /// Each key is a unique object used only as an identity for its event in the Events list.
        /// Two events sharing a key would call each other's handlers.
        /// </summary>
        private static readonly object EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED = new object();
        private static readonly object EVENT_AFTEREDITORBUTTONCLOSEUP = new object();
        private static readonly object EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED = new object();
        private static readonly object EVENT_BEFOREEDITORBUTTONDROPDOWN = new object();
        private static readonly object EVENT_EDITORBUTTONCLICK = new object();
        private static readonly object EVENT_EDITORSPINBUTTONCLICK = new object();
        private static readonly object EVENT_INITIALIZEEDITORBUTTONCHECKSTATE = new object();

        #region AfterEditorButtonCheckStateChanged

        /// <summary>
        /// Occurs after the check state of a button with PerformAction set to UltraEditorButtonAction.Check changes.
        /// <para>Note: </para>
        /// <para>If a button's ButtonStyle is UltraEmbeddableEditorButtonStyle.CheckButton, the button captures the left mouse button to track the mouse. As a result, no mouse events are fired to the editor while mouse capture is in effect, causing the editor to remain inactive, and the editor event does not get triggered. A work around is to place the button on the right side of the editor. (This does not apply if a check-style button is clicked programmatically, or when the mouse is moved out of the editor while the left mouse button is held down).</para>
        /// </summary>	
        /// <param name="e"></param>
        /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraEditorButtonAction.Check"/>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_AfterEditorButtonCheckStateChanged")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.EditorButtonEventHandler AfterEditorButtonCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED, value);
            }
        }

        private void EmbeddableEditorButtonBase_AfterEditorButtonCheckStateChanged(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            this.OnAfterEditorButtonCheckStateChanged(e);
        }

        #endregion AfterEditorButtonCheckStateChanged

        #region AfterEditorButtonCloseUp

        /// <summary>
        /// Occurs after the PopUp or DropDownList windows for a button have been closed.
        /// </summary>
        /// <param name="e"></param>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_AfterEditorButtonCloseUp")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.EditorButtonEventHandler AfterEditorButtonCloseUp
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTEREDITORBUTTONCLOSEUP, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTEREDITORBUTTONCLOSEUP, value);
            }
        }

        private void EmbeddableEditorButtonBase_AfterEditorButtonCloseUp(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            this.OnAfterEditorButtonCloseUp(e);
        }

        #endregion AfterEditorButtonCloseUp

        #region BeforeEditorButtonCheckStateChanged

        /// <summary>
        /// Occurs before the check state of a button with PerformAction set to UltraEditorButtonAction.Check changes as a result of the button being clicked.
        /// </summary>
        /// <param name="e"></param>
        /// <seealso cref="UltraEditorButtonAction.Check"/>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_BeforeEditorButtonCheckStateChanged")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventHandler BeforeEditorButtonCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED, value);
            }
        }

        private void EmbeddableEditorButtonBase_BeforeEditorButtonCheckStateChanged(object sender, Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventArgs e)
        {
            this.OnBeforeEditorButtonCheckStateChanged(e);
        }

        #endregion BeforeEditorButtonCheckStateChanged

        #region BeforeEditorButtonDropDown

        /// <summary>
        /// Provides an opportunity to modify the contents of the drop down window before it is shown.
        /// </summary>
        /// <param name="e"></param>
        /// <seealso cref="EditorButtonEventHandler"/>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_BeforeEditorButtonDropDown")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREEDITORBUTTONDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREEDITORBUTTONDROPDOWN, value);
            }
        }

        private void EmbeddableEditorButtonBase_BeforeEditorButtonDropDown(object sender, Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventArgs e)
        {
            this.OnBeforeEditorButtonDropDown(e);
        }

        #endregion BeforeEditorButtonDropDown

        #region EditorButtonClick

        /// <summary>
        /// Occurs when an existing button is clicked.
        /// </summary>
        /// <param name="e"></param>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_EditorButtonClick")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.EditorButtonEventHandler EditorButtonClick
        {
            add
            {
                this.Events.AddHandler(EVENT_EDITORBUTTONCLICK, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_EDITORBUTTONCLICK, value);
            }
        }

        private void EmbeddableEditorButtonBase_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            this.OnEditorButtonClick(e);
        }

        #endregion EditorButtonClick

        #region EditorSpinButtonClick

        /// <summary>
        /// Occurs when the SpinButton group is clicked.
        /// </summary>
        /// <param name="e">An EditorButtonEventArgs that contains the button clicked.</param>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_EditorSpinButtonClick")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler EditorSpinButtonClick
        {
            add
            {
                this.Events.AddHandler(EVENT_EDITORSPINBUTTONCLICK, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_EDITORSPINBUTTONCLICK, value);
            }
        }

        private void EmbeddableEditorButtonBase_EditorSpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
        {
            this.OnEditorSpinButtonClick(e);
        }

        #endregion EditorSpinButtonClick

        #region InitializeEditorButtonCheckState

        /// <summary>
        /// Occurs in response to an EditorButtonBase.CheckState query. The parent editor may handle this event to provide check state information dynamically.        
        /// </summary>	
        /// <param name="e"></param>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_E_InitializeEditorButtonCheckState")]
        [LocalizedCategory("LC_Action")]
        public event Infragistics.Win.UltraWinEditors.InitializeCheckStateEventHandler InitializeEditorButtonCheckState
        {
            add
            {
                this.Events.AddHandler(EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value);
            }
        }

        private void EmbeddableEditorButtonBase_InitializeEditorButtonCheckState(object sender, Infragistics.Win.UltraWinEditors.InitializeCheckStateEventArgs e)
        {
            this.OnInitializeEditorButtonCheckState(e);
        }

        #endregion InitializeEditorButtonCheckState

        #endregion Events

        #region Dispose
        /// <summary>
        /// Releases the resources associated with this object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // These removals must use the same handler methods that InitializeEditor attached.
            // While the handlers stay attached, the editor keeps a reference to this column and
            // would keep raising its events. The EmbeddableEditorButtonBase property returns null
            // if the Editor is not an EmbeddableEditorButtonBase or could not be created, and then
            // there are no handlers to remove.
            if (this.EmbeddableEditorButtonBase != null)
            {
            this.EmbeddableEditorButtonBase.AfterEditorButtonCheckStateChanged -= new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_AfterEditorButtonCheckStateChanged);
            this.EmbeddableEditorButtonBase.AfterEditorButtonCloseUp -= new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_AfterEditorButtonCloseUp);
            this.EmbeddableEditorButtonBase.BeforeEditorButtonCheckStateChanged -= new Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventHandler(EmbeddableEditorButtonBase_BeforeEditorButtonCheckStateChanged);
            this.EmbeddableEditorButtonBase.BeforeEditorButtonDropDown -= new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(EmbeddableEditorButtonBase_BeforeEditorButtonDropDown);
            this.EmbeddableEditorButtonBase.EditorButtonClick -= new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_EditorButtonClick);
            this.EmbeddableEditorButtonBase.EditorSpinButtonClick -= new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(EmbeddableEditorButtonBase_EditorSpinButtonClick);
            this.EmbeddableEditorButtonBase.InitializeEditorButtonCheckState -= new Infragistics.Win.UltraWinEditors.InitializeCheckStateEventHandler(EmbeddableEditorButtonBase_InitializeEditorButtonCheckState);
            }

            // Unhook from the apppearance holders
            //
            if (this.cellButtonAppearanceHolder != null)
            {
                // Detaching from the holder's change event stops a holder that is still referenced
                // elsewhere from calling back into a disposed column. The field is set to null so
                // HasCellButtonAppearance reports false after disposal.
                this.cellButtonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                this.cellButtonAppearanceHolder = null;
            }

            // The base Dispose is called last, after all the unhooking, so the editor and
            // appearance objects are still reachable while their events are being removed.
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Initialize

        /// <summary>
        /// Initializes the instance of the editor with the corresponding properties
        /// </summary>
        protected override void InitializeEditor()
        {
            // The base call sets up the Editor first. The event hooks below go through the
            // EmbeddableEditorButtonBase property, which reads that Editor.
            base.InitializeEditor();

            //wire up the events
            this.EmbeddableEditorButtonBase.AfterEditorButtonCheckStateChanged += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_AfterEditorButtonCheckStateChanged);
            // Every editor event is forwarded to the matching On... method, which raises the
            // column's own event with the column as the sender. Each handler attached here needs a
            // matching removal in Dispose.
            this.EmbeddableEditorButtonBase.AfterEditorButtonCloseUp += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_AfterEditorButtonCloseUp);
            this.EmbeddableEditorButtonBase.BeforeEditorButtonCheckStateChanged += new Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventHandler(EmbeddableEditorButtonBase_BeforeEditorButtonCheckStateChanged);
            this.EmbeddableEditorButtonBase.BeforeEditorButtonDropDown += new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(EmbeddableEditorButtonBase_BeforeEditorButtonDropDown);
            this.EmbeddableEditorButtonBase.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(EmbeddableEditorButtonBase_EditorButtonClick);
            this.EmbeddableEditorButtonBase.EditorSpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(EmbeddableEditorButtonBase_EditorSpinButtonClick);
            this.EmbeddableEditorButtonBase.InitializeEditorButtonCheckState += new Infragistics.Win.UltraWinEditors.InitializeCheckStateEventHandler(EmbeddableEditorButtonBase_InitializeEditorButtonCheckState);
        }
        #endregion Initialize

        #region OnCellMouseDown

        internal protected override void OnCellMouseDown(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // The cell is looked up from the grid by the event's row and column indexes. It is
            // cast with "as", so a cell that is not an UltraDataGridViewCell comes back null, and
            // the next line dereferences it.
            UltraDataGridViewCell cellInControl = this.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as UltraDataGridViewCell;

            // Edit mode is only entered by a press on the cell that is already current. The first
            // click on a cell just makes it current, and a second press on the same cell lets
            // PrepareForEdit open the editor. The flag is set before base.OnCellMouseDown runs so
            // that any edit-mode handling started from the base call sees this click's value.
            this.shouldEnterEditMode = cellInControl == cellInControl.DataGridView.CurrentCell;

            base.OnCellMouseDown(e);
        }

        #endregion OnCellMouseDown

        #region PrepareForEdit

        internal protected override void PrepareForEdit(bool selectAll,UltraDataGridViewCell cell)
        {
            if ( this.ShouldEnterEditModeResolved == false )
                return;

            // If the cell's editor is already editing, entering it again would reset the caret and
            // selection the user is working with, so the method returns here.
            if ( cell.EditorIsInEditMode )
                return;

            // The flag is cleared before the editor is entered, so a nested or repeated call for
            // the same press cannot enter edit mode a second time. Only the next mouse down on the
            // current cell sets it again.
            this.shouldEnterEditMode = false;

            // The grid's own selection highlight is dropped first, so that only the editor's text
            // selection shows while the cell is being edited.
            cell.Selected = false;
            this.Editor.EnterEditMode(ControlUIElement.GetElementFromCell(cell));
            // A mouse down and a mouse up are replayed on the cell just after entering edit mode.
            // That way the click that opened the editor also reaches the editor, for example to
            // press one of its buttons. Keep them in this order: down, then up.
            this.ProcessMouseDown( cell );
            this.ProcessMouseUp( cell );
            // Remembers which editor was put into edit mode, so later code can tell which editor
            // instance to take out of it.
            this.lastEditorInEditMode = this.Editor;

            if ( this.Editor.SupportsSelectableText )
            {
                bool shouldSelectAll = false;
                
                // Entering edit mode can fail or be cancelled. In that case shouldSelectAll stays
                // false and the code below only moves the caret.
                if ( this.Editor.IsInEditMode )
                {
                    // The column's selectAllText setting wins over the caller's request. True
                    // always selects all, and False never does. Default falls back to the
                    // selectAll argument passed in by the grid.
                    if ( DefaultableBoolean.True == this.selectAllText )
                        shouldSelectAll = true;
                    else if ( DefaultableBoolean.False == this.selectAllText )
                        shouldSelectAll = false;
                    else
                        shouldSelectAll = selectAll;
                }

                if ( shouldSelectAll )
                    this.Editor.SelectAll();
                else
                {
                    // With no select-all, the caret is placed after the last character of the
                    // value's text. For a value of 1234 that text is "1234", so SelectionStart is
                    // 4 and SelectionLength is 0. A null value leaves SelectionStart where it was,
                    // but the selection length is still cleared.
                    if ( this.Editor.Value != null )
                        this.Editor.SelectionStart = this.Editor.Value.ToString().Length;
                    this.Editor.SelectionLength = 0;
                }
            }
        }

        #endregion // PrepareForEdit

        #region ResolveAppearancePhase

        // Now appearance resolution is abstracted into phases. By default, the only phase that columns
        // have is applying the column level appearance to the provided structure. However, groups
        // handled the appearance resolution differently in that they first needed to apply their
        // appearance haput to the provided appearance and then apply their parent's column's appearance
        // on top to the sructure.
        internal protected override void ResolveAppearancePhase(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea, AppearancePhase phase)
        {
            // For the button area, the column's CellButtonAppearance is merged first. MergeData
            // fills only the properties still in requestedProps, so the button-specific settings
            // take priority over the column-level appearance that the base phase applies next.
            // Swapping the two calls would let the column appearance hide the button appearance.
            if (area == EmbeddableEditorArea.Button)
                this.CellButtonAppearance.MergeData(ref appearance, ref requestedProps);

            base.ResolveAppearancePhase(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, phase);
        }

        #endregion // ResolveAppearancePhase

        #region InitializeFrom

        /// <summary>
        /// Initializes the column from another one
        /// </summary>
        /// <param name="source">The source column used to propagate properties from</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            base.InitializeFrom(source);

            UltraEditorButtonColumnBase src = source as UltraEditorButtonColumnBase;

            if (src == null)
                return;

            // The button appearance is cloned, not shared, so that later changes to one column's
            // appearance do not show in the other column. If the source has none, this column's
            // own appearance is reset rather than kept, so the result matches the source.
            if (src.HasCellButtonAppearance)
                this.CellButtonAppearance = src.CellButtonAppearance.Clone() as AppearanceBase;
            else if (this.HasCellButtonAppearance)
                this.ResetCellButtonAppearance();

            // The image list is copied by reference, so both columns use the same ImageList
            // object. The showInkButton field is assigned directly, so no redraw is triggered
            // here.
            this.imageList = src.ImageList;
            this.showInkButton = src.showInkButton;

            // The Appearances getter creates the collection on first use. For that reason the else
            // branch only clears a collection that already exists, so copying from an empty source
            // does not allocate one.
            if (src.appearances != null && src.appearances.Count > 0)
            {
                // The collection is cleared before the source's contents are cloned and appended.
                // Without the clear, calling InitializeFrom more than once would pile up duplicate
                // appearances.
                this.Appearances.Clear();
                this.Appearances.CloneAndAppendContents(src.Appearances);
            }
            else if (this.appearances != null)
            {
                this.Appearances.Clear();
            }

            // Each button side is copied only when the source has buttons. Otherwise it is
            // emptied, so after the copy both sides match the source even when the source has no
            // buttons there.
            if (src.ButtonsLeft.Count > 0)
                this.ButtonsLeft.InitializeFrom(src.ButtonsLeft);
            else if (this.ButtonsLeft.Count > 0)
                this.ButtonsLeft.Clear();

            if (src.ButtonsRight.Count > 0)
                this.ButtonsRight.InitializeFrom(src.ButtonsRight);
            else if (this.ButtonsRight.Count > 0)
                this.ButtonsRight.Clear();
        }

        #endregion // InitializeFrom

        #region Appearances

        /// <summary>
        /// Returns the collection of <see cref="Infragistics.Win.Appearance"/> objects that, in addition to this instance, are used to perform 
        /// appearance related tasks. <see cref="AppearancesCollection.CompositeAppearance"/> combines all the <see cref="Infragistics.Win.Appearance"/> objects in the collection to produce the final <see cref="Infragistics.Win.Appearance"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">The appearance collection is useful when you need to maintain multiple appearances that use different images.</p>	
        /// </remarks>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances
        {
            get
            {
                // The collection is created on first access. Code that must not allocate it checks
                // the appearances field instead of this property.
                if (this.appearances == null)
                    this.appearances = new AppearancesCollection(this);

                return this.appearances;
            }
        }

        /// <summary>
        /// Determines whether the collection must be serialized
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearances()
        {
            // An empty or never-created collection is not written out by the designer.
            return (this.appearances != null && this.appearances.Count > 0);
        }

        /// <summary>
        /// Reinitializes the Appearances property to its default value.
        /// </summary>
        /// <include file='doc/Editors/WinButtonControlBase.xml' path='/CodeDoc/Class[@name="UltraEditorButtonColumnBase"]/Method[@name="ResetAppearances"]/*' />
        public void ResetAppearances()
        {
            if (this.appearances != null)
                this.appearances.Clear();
        }

        #endregion Appearances

        #region ButtonsLeft

        /// <summary>
        /// A collection of buttons to be displayed on the left side of the editor.
        /// </summary>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_ButtonsLeft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public Infragistics.Win.UltraWinEditors.EditorButtonsCollection ButtonsLeft
        {
            get
            {
                return this.EmbeddableEditorButtonBase.ButtonsLeft;
            }
        }

        /// <summary>
        /// Determines whether the collection must be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeButtonsLeft()
        {
            return this.EmbeddableEditorButtonBase.ButtonsLeft.Count > 0;
        }

        /// <summary>
        /// Reinitializes the ButtonsLeft property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsLeft()
        {
            this.EmbeddableEditorButtonBase.ResetButtonsLeft();
        }

        #endregion ButtonsLeft

        #region ButtonsRight

        /// <summary>
        /// A collection of buttons to be displayed on the right side of the editor.
        /// </summary>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_ButtonsRight")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public Infragistics.Win.UltraWinEditors.EditorButtonsCollection ButtonsRight
        {
            get
            {
                return this.EmbeddableEditorButtonBase.ButtonsRight;
            }
        }

        /// <summary>
        /// Determines whether the collection must be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeButtonsRight()
        {
            return this.EmbeddableEditorButtonBase.ButtonsRight.Count > 0;
        }

        /// <summary>
        /// Reinitializes the ButtonsRight property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsRight()
        {
            this.EmbeddableEditorButtonBase.ResetButtonsRight();
        }

        #endregion ButtonsRight

        #region CellButtonAppearance

        /// <summary>
        /// Used to modify the appearance of the button displayed in the embeddable editor <see cref="Infragistics.Win.UltraWinEditors.EmbeddableEditorArea.Button"/> area.
        /// </summary>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_CellButtonAppearance")]
        [LocalizedCategory("LC_Action")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase CellButtonAppearance
        {
            get
            {
                // The holder is created lazily on first read, and its change event is hooked at
                // that moment. As a result, reading this property can make HasCellButtonAppearance
                // depend on the holder's state rather than on whether a value was ever set.
                if (null == this.cellButtonAppearanceHolder)
                {
                    this.cellButtonAppearanceHolder = new Infragistics.Win.AppearanceHolder();
                    this.cellButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

                return this.cellButtonAppearanceHolder.Appearance;
            }
            set
            {
                // The holder is updated when there is no holder yet, when it holds no appearance,
                // or when the new value is a different object. Setting the same appearance again
                // skips the update and the redraw.
                if (this.cellButtonAppearanceHolder == null ||
                    !this.cellButtonAppearanceHolder.HasAppearance ||
                    value != this.cellButtonAppearanceHolder.Appearance)
                {
                    // Creating the holder and hooking SubObjectPropChanged must happen together,
                    // exactly as in the getter, so edits to the appearance's properties always
                    // reach SubObjectPropChangeEventHandler.
                    if (null == this.cellButtonAppearanceHolder)
                    {
                        this.cellButtonAppearanceHolder = new Infragistics.Win.AppearanceHolder();
                        this.cellButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                    }
                    this.cellButtonAppearanceHolder.Appearance = value;

                    this.SafeDirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Returns true if the CellButtonAppearance property has been set.
        /// </summary>	
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool HasCellButtonAppearance
        {
            get
            {
                // This is true only when a holder exists and it holds an appearance. Reading it
                // never creates the holder, unlike the CellButtonAppearance getter.
                return null != this.cellButtonAppearanceHolder && this.cellButtonAppearanceHolder.HasAppearance;
            }
        }
		
        /// <summary>
        /// Returns true if the CellButtonAppearance property must be serialized
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeCellButtonAppearance()
        {
            if (false == this.HasCellButtonAppearance)
                return false;

            // Even when an appearance is set, the holder decides whether there is anything
            // non-default to write out to the designer's code.
            return this.cellButtonAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the CellButtonAppearance property to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellButtonAppearance()
        {
            if (this.HasCellButtonAppearance)
                this.cellButtonAppearanceHolder.Reset();
        }
        
        #endregion CellButtonAppearance

        #region ImageList

        /// <summary>
        /// The UltraImageList whose images are used by Appearance objects.
        /// </summary>
        [LocalizedDescription("LD_UltraEditorButtonColumnBase_P_ImageList")]
        [LocalizedCategory("LC_Appearance")]
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return this.imageList;
            }
            set
            {
                // Nothing is redrawn when the same image list is assigned again.
                if (this.imageList != value)
                {
                    this.imageList = value;
                    this.SafeDirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Resets the ImageList property to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageList()
        {
            // A reset with no image list set does nothing and causes no redraw.
            if (this.ShouldSerializeImageList())
            {
                this.imageList = null;
                this.SafeDirtyChildElements();
            }
        }

        /// <summary>
        /// Returns true if the ImageList property must be serialized
        /// </summary>
        protected bool ShouldSerializeImageList()
        {
            return imageList != null; 
        }

        #endregion ImageList

        #region CloseUp

        /// <summary>
        /// Closes all drop down windows dropped down from buttons in the editor.
        /// </summary>
        /// <include file='doc/Editors/WinButtonControlBase.xml' path='/CodeDoc/Class[@name="UltraEditorButtonColumnBase"]/Method[@name="CloseUp"]/*' />
        public virtual void CloseUp()
        {
            // Only sides that already have buttons are walked, through the internal collections.
            if (this.EmbeddableEditorButtonBase.HasButtonsLeft)
                CloseDropDownHelper(this.EmbeddableEditorButtonBase.ButtonsLeftInternal);

            if (this.EmbeddableEditorButtonBase.HasButtonsRight)
                CloseDropDownHelper(this.EmbeddableEditorButtonBase.ButtonsRightInternal);
        }

        private static void CloseDropDownHelper(Infragistics.Win.UltraWinEditors.EditorButtonsCollection buttons)
        {
            foreach (Infragistics.Win.UltraWinEditors.EditorButtonBase button in buttons)
            {
                // Only drop-down buttons can have an open window. CloseUp is called only on those
                // that are currently dropped down, so closed buttons are left alone.
                if (button is Infragistics.Win.UltraWinEditors.DropDownEditorButtonBase)
                {
                    Infragistics.Win.UltraWinEditors.DropDownEditorButtonBase droppedDownButton =
                        button as Infragistics.Win.UltraWinEditors.DropDownEditorButtonBase;

                    if (droppedDownButton.IsDroppedDown == true)
                        droppedDownButton.CloseUp();
                }
            }
        }

        #endregion CloseUp

        #region Raise Events
        /// <summary>
        /// Raises the BeforeEditorButtonCheckStateChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeEditorButtonCheckStateChanged(Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventArgs e)
        {
            // Handlers are kept in the component's Events list under a static key, so a column
            // with no subscribers stores nothing for that event. A null result means no one is
            // listening, and the event is skipped.
            Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventHandler handler = (Infragistics.Win.UltraWinEditors.BeforeCheckStateChangedEventHandler)this.Events[EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the AfterEditorButtonCheckStateChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterEditorButtonCheckStateChanged(Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.EditorButtonEventHandler handler = (Infragistics.Win.UltraWinEditors.EditorButtonEventHandler)this.Events[EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the EditorButtonClick event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnEditorButtonClick(Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.EditorButtonEventHandler handler = (Infragistics.Win.UltraWinEditors.EditorButtonEventHandler)this.Events[EVENT_EDITORBUTTONCLICK];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the InitializeEditorButtonCheckState event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnInitializeEditorButtonCheckState(Infragistics.Win.UltraWinEditors.InitializeCheckStateEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.InitializeCheckStateEventHandler handler = (Infragistics.Win.UltraWinEditors.InitializeCheckStateEventHandler)this.Events[EVENT_INITIALIZEEDITORBUTTONCHECKSTATE];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the EditorSpinButtonClick event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnEditorSpinButtonClick(Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler handler = (Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler)this.Events[EVENT_EDITORSPINBUTTONCLICK];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the BeforeEditorButtonDropDown event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeEditorButtonDropDown(Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler handler = (Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler)this.Events[EVENT_BEFOREEDITORBUTTONDROPDOWN];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the AfterEditorButtonCloseUp event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterEditorButtonCloseUp(Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.EditorButtonEventHandler handler = (Infragistics.Win.UltraWinEditors.EditorButtonEventHandler)this.Events[EVENT_AFTEREDITORBUTTONCLOSEUP];
            if (handler != null)
                handler(this, e);
        }

        #endregion Raise Events

        #region ColumnOwner Class

        /// <summary>
        /// Class for maintaining the CellValueChangeListener list.
        /// </summary>
        protected new class ColumnOwner : UltraColumnBase.ColumnOwner
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="ColumnOwner"/> class.
            /// </summary>
            /// <param name="column">The column.</param>
            protected ColumnOwner(UltraEditorButtonColumnBase column) : base(column)
            {
            }

            
            #endregion // Constructor

            #region UltraEditorButtonColumnBase

            private UltraEditorButtonColumnBase UltraEditorButtonColumnBase
            {
                get
                {
                    // Column is cast with "as", so this is null if the owner belongs to a column
                    // of another type.
                    return this.Column as UltraEditorButtonColumnBase;
                }
            }

            #endregion // UltraEditorButtonColumnBase

            #region GetShowInkButton
            /// <summary>
            /// The owner reads the column's current settings on every call and keeps no copy of
            /// them. Changes to the column therefore show at the next redraw.
            /// </summary>
            public override Infragistics.Win.ShowInkButton GetShowInkButton(object ownerContext)
            {
                return this.UltraEditorButtonColumnBase.ShowInkButton;
            }

            #endregion GetShowInkButton

            #region GetImageList


            /// <summary>
            /// Retrieves the <see cref="System.Windows.Forms.ImageList"/> object containing the images associated with the appearance.
            /// </summary>
            public override System.Windows.Forms.ImageList GetImageList(object ownerContext)
            {
                return this.UltraEditorButtonColumnBase.ImageList ;	
            }

            #endregion // GetImageList
        }

        #endregion ColumnOwner Class

        #region IImageListProvider Members

        /// <summary>
        /// This is an explicit interface member that returns the same list as the public ImageList
        /// property.
        /// </summary>
        System.Windows.Forms.ImageList IImageListProvider.ImageList
        {
            get
            {
                return this.ImageList;
            }
        }

        #endregion
    }
}
