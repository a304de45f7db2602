using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.UltraWinListView;



namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// UltraDateTimeEditorColumn represents a <see cref="Column"/> that uses the <see cref="Infragistics.Win.UltraWinEditors.DateTimeEditor"/> control as the editor.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraDateTimeEditor.png")]
    public class UltraDateTimeEditorColumn : UltraMaskEditorColumnBase
    {
        #region Private Instance Members

        /// <summary>
        /// Created lazily by the DropDownAppearance getter or setter, so it stays null until that
        /// property is first touched; every reader must check for null before use.
        /// </summary>
        private AppearanceHolder dropDownAppearanceHolder = null;

        /// <summary>
        /// Keys into the inherited Events list. Each key is a distinct object, so handlers for the
        /// three events never mix, and no delegate field is spent while no handler is attached.
        /// </summary>
        private static readonly object EVENT_AFTERCLOSEUP = new object();
        private static readonly object EVENT_AFTERDROPDOWN = new object();
        private static readonly object EVENT_BEFOREDROPDOWN = new object();
        #endregion Private Instance Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraDateTimeEditorColumn class.
        /// </summary>
        public UltraDateTimeEditorColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UltraDateTimeEditorColumn class.
        /// </summary>
        /// <param name="container">The container to add to.</param>
        public UltraDateTimeEditorColumn(IContainer container)
            : base(container)
        {
        }
        #endregion Constructor

        #region Protected/Internal Methods Instance


        #region CreateEditor

        /// <summary>
        /// CreateEditor is called when we need a new editor for this column. Derived classes
        /// should override to return the specific type of editor.
        /// </summary>
        /// <returns>An EmbeddableEditorBase.</returns>
        protected override EmbeddableEditorBase CreateEditor()
        {
            // The editor is built around this column's Owner, so the owner's answers (data type,
            // prompt and pad chars) drive how the editor renders and edits.
            DateTimeEditor editor = new DateTimeEditor(this.Owner);
            return editor;
        }
        #endregion CreateEditor

        #region InitializeEditor

        /// <summary>
        /// Initializes the cache with the subobjects from the editor instance.
        /// </summary>
        protected override void InitializeEditor()
        {
            base.InitializeEditor();

            // The editor's own drop-down events are relayed to the column so that grid code can
            // subscribe on the column. Dispose removes these same three handlers, so any handler
            // added here must also be removed there.
            this.DateTimeEditor.AfterCloseUp += new EventHandler(this.EditorWithCombo_AfterCloseUp);
            this.DateTimeEditor.AfterDropDown += new EventHandler(this.EditorWithCombo_AfterDropDown);
            this.DateTimeEditor.BeforeDropDown += new CancelEventHandler(this.EditorWithCombo_BeforeDropDown);
        }
        #endregion InitializeEditor		

        #region CreateOwner

        /// <summary>
        /// Creates a new column owner. The owner is responsible for returning
        /// the elements that will be rendered for this column.
        /// </summary>
        /// <returns>Returns a new column owner.</returns>
        protected override UltraColumnBase.ColumnOwner CreateOwner()
        {
            // The nested ColumnOwner reports DateTime as the data type; a column without it would
            // fall back to the base owner's type.
            return new ColumnOwner(this);
        }
        #endregion CreateOwner

        #region Dispose
		
        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the unmanaged.
        /// </summary>
        /// <param name="disposing">Indicates that the method was called directly or by the CLR. Use this to determine if references should be explicitly released.</param>
        protected override void Dispose(bool disposing)
        {
            // Removing a delegate built from the same target and method detaches the handler that
            // InitializeEditor attached. These lines run before base.Dispose, while DateTimeEditor
            // is still reachable.
            this.DateTimeEditor.AfterCloseUp -= new EventHandler(this.EditorWithCombo_AfterCloseUp);
            this.DateTimeEditor.AfterDropDown -= new EventHandler(this.EditorWithCombo_AfterDropDown);
            this.DateTimeEditor.BeforeDropDown -= new CancelEventHandler(this.EditorWithCombo_BeforeDropDown);

            // The holder exists only if DropDownAppearance was read or set, so the unhook is
            // guarded against null.
            if (this.dropDownAppearanceHolder != null)
            {
                this.dropDownAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                this.dropDownAppearanceHolder = null;
            }

            // Base disposal runs last so that the editor and the change handler are still valid
            // while this class detaches from them.
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region InitializeFrom

        /// <summary>
        /// Copies the settings of another column into this column.
        /// </summary>
        /// <param name="source">The object whose properties will be used to initialize the current instance.</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            // The base copies the shared settings first. The lines below copy only what a source
            // of this exact type can supply; any other source stops after the base copy.
            base.InitializeFrom(source);

            UltraDateTimeEditorColumn sourceObject = source as UltraDateTimeEditorColumn;

            if (sourceObject == null)
                return;

            // This is forwarded to the editor, so the value set here is the editor's alignment,
            // not a separate column field.
            this.DropDownCalendarAlignment = sourceObject.DropDownCalendarAlignment;

            // The appearance is cloned so the two columns never share one object, which would let
            // an edit to one change the other. If the source has none, any local appearance is
            // reset so the copy is exact.
            if (sourceObject.HasDropDownAppearance)
                this.DropDownAppearance = sourceObject.DropDownAppearance.Clone() as AppearanceBase;
            else if (this.HasDropDownAppearance)
                this.ResetDropDownAppearance();
        }
        #endregion InitializeFrom		

        #endregion Protected/Internal Methods

        #region Public Methods Instance

        #region DropDown

        /// <summary>
        /// Drops down the current editor, depending on the type of editor.
        /// </summary>
        public bool DropDown()
        {
            // set the focus to the grid
            this.DataGridView.Focus();

            // nothing to drop down unless the editor is in edit mode
            if (!this.DateTimeEditor.IsInEditMode)
                return false;

            // Returns the editor's result. The guard above already returned false while the cell
            // is not in edit mode.
            return this.DateTimeEditor.DropDown();

        }
        #endregion DropDown	

        #region OnAfterCloseUp

        /// <summary>
        /// Raises the AfterCloseUp event.
        /// </summary>
        /// <param name="e">An EventArgs containing event data.</param>
        protected virtual void OnAfterCloseUp(EventArgs e)
        {
            // A null entry means no handler is attached, and the event is then skipped.
            EventHandler eh = (EventHandler)this.Events[EVENT_AFTERCLOSEUP];
            if (eh != null)
                eh(this, e);
        }
        	

        #endregion OnAfterCloseUp

        #region OnAfterDropDown

        /// <summary>
        /// Raises the AfterDropDown event.
        /// </summary>
        /// <param name="e">An EventArgs containing event data.</param>
        protected virtual void OnAfterDropDown(EventArgs e)
        {
            // A null entry means no handler is attached, and the event is then skipped.
            EventHandler eh = (EventHandler)this.Events[EVENT_AFTERDROPDOWN];
            if (eh != null)
                eh(this, e);
        }

        #endregion OnAfterDropDown

        #region OnBeforeDropDown

        /// <summary>
        /// Raises the BeforeDropDown event.
        /// </summary>
        /// <param name="e">An EventArgs containing event data.</param>
        protected virtual void OnBeforeDropDown(EventArgs e)
        {
            // The editor passes CancelEventArgs typed as EventArgs, so the cast keeps the same
            // instance and a handler's Cancel reaches the editor. Any other EventArgs gets a fresh
            // CancelEventArgs, and a Cancel set on it is lost.
            CancelEventHandler eh = (CancelEventHandler)this.Events[EVENT_BEFOREDROPDOWN];
            if (eh != null)
                eh(this, e as CancelEventArgs ?? new CancelEventArgs());
        }
        #endregion OnBeforeDropDown

        #endregion Public Methods

        #region Public Properties

        #region DropDownAppearance

        /// <summary>
        /// Returns or sets the appearance to use when rendering the dropdown editor portion for this column.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to determine the appearance of the drop down portion of the editor.</p>
        /// <seealso cref="UltraDateTimeEditorColumn.DropDownAppearance"/>
        /// <seealso cref="DropDownCalendarAlignment"/>
        /// </remarks>
        [LocalizedDescription("LD_UltraDateTimeEditorColumn_P_DropDownAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase DropDownAppearance
        {
            get
            {
                // Reading the property creates an empty holder and hooks change notification, so
                // even a read allocates. Use HasDropDownAppearance to test without creating one.
                if (this.dropDownAppearanceHolder == null)
                {
                    this.dropDownAppearanceHolder = new AppearanceHolder();
                    this.dropDownAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

                return this.dropDownAppearanceHolder.Appearance;
            }

            set
            {
                // The work is skipped only when a holder with an appearance already holds this
                // same reference; in every other case the value is stored and the cells are
                // dirtied.
                if (this.dropDownAppearanceHolder == null ||
                    !this.dropDownAppearanceHolder.HasAppearance ||
                    value != this.dropDownAppearanceHolder.Appearance)
                {
                    // create the appearance holder, if necessary
                    //
                    if (this.dropDownAppearanceHolder == null)
                    {
                        // Change notification is hooked once, when the holder is created, so it is
                        // never subscribed twice.
                        this.dropDownAppearanceHolder = new AppearanceHolder();
                        this.dropDownAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                    }

                    // set the new appearance
                    //
                    this.dropDownAppearanceHolder.Appearance = value;
                    // mark the layout as dirty		
                    //
                    this.SafeDirtyChildElements();
                }
            }
        }               

        /// <summary>
        /// Returns a boolean indicating if this object needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool HasDropDownAppearance
        {
            get
            {
                // A missing holder means no appearance, and this property never creates one.
                if (this.dropDownAppearanceHolder != null)
                    return this.dropDownAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Returns true if any property of the returned object has been set. If this method
        /// returns true, the object will be serialized into design-time generated code.
        /// </summary>		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDropDownAppearance()
		{
            // HasDropDownAppearance is checked first, so the holder is never null on the next
            // line.
            if (this.HasDropDownAppearance)
                return this.dropDownAppearanceHolder.ShouldSerialize();

			return false;
		}
		
		/// <summary>
		/// Resets the properties of the returned object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownAppearance()
		{
            // Does nothing when no appearance was assigned, and never allocates a holder.
            if (this.HasDropDownAppearance)
                this.dropDownAppearanceHolder.Reset();
		}

        #endregion DropDownAppearance		

        #region DropDownCalendarAlignment

        /// <summary>
        /// Returns or sets the alignment of the calendar in relation to the editor.
        /// </summary>
        /// <seealso cref="DropDown()"/>
        /// <seealso cref="AfterDropDown"/>
        /// <seealso cref="AfterCloseUp"/>
        /// <seealso cref="BeforeDropDown"/>
        [LocalizedDescription("LD_UltraDateTimeEditorColumn_P_DropDownCalendarAlignment")]
        [LocalizedCategory("LC_Appearance")]
        public DropDownListAlignment DropDownCalendarAlignment
        {
            get
            {
                // Delegates to the current editor; this throws if Editor is not a DateTimeEditor
                // at that point.
                return this.DateTimeEditor.DropDownListAlignment;
            }

            set
            {
                // Assignment happens only on change, so setting the same value does not touch the
                // editor.
                if (this.DateTimeEditor.DropDownListAlignment != value)
                    this.DateTimeEditor.DropDownListAlignment = value;
            }
        }

        #endregion DropDownCalendarAlignment

        #region AfterDropDown

        /// <summary>
        /// Event triggered after the editor is displays the calendar.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event is triggered when the editor displays the calendar resulting from its dropping down.</p>
        /// <seealso cref="DropDown()"/>
        /// <seealso cref="BeforeDropDown"/>
        /// <seealso cref="AfterCloseUp"/>
        /// <seealso cref="DropDownCalendarAlignment"/>
        /// </remarks>
        [LocalizedDescription("LD_UltraDateTimeEditorColumn_E_AfterDropDown")]
        public event EventHandler AfterDropDown
        {
            add { this.Events.AddHandler(EVENT_AFTERDROPDOWN, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERDROPDOWN, value); }
        }

        #endregion AfterDropDown

        #region AfterCloseUp

        /// <summary>
        /// Event triggered after the editor has hidden the calendar.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event is triggered after the editor hides the calendar as the result of its closing up.</p>
        /// <seealso cref="DropDown()"/>
        /// <seealso cref="BeforeDropDown"/>
        /// <seealso cref="AfterDropDown"/>
        /// <seealso cref="DropDownCalendarAlignment"/>
        /// </remarks>		
        [LocalizedDescription("LD_UltraDateTimeEditorColumn_E_AfterCloseUp")]
        public event EventHandler AfterCloseUp
        {
            add { this.Events.AddHandler(EVENT_AFTERCLOSEUP, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERCLOSEUP, value); }
        }

        #endregion AfterCloseUp

        #region BeforeDropDown

        /// <summary>
        /// Event triggered before the editor displays the calendar.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This event is triggered before the editor displays its calendar. Setting the BeforeDropDown event's Cancel property to true causes the editor to
        /// not display the calendar, regardless of the Style's dropdown behavior.
        /// </p>
        /// <seealso cref="DropDown()"/>
        /// <seealso cref="AfterCloseUp"/>
        /// <seealso cref="AfterDropDown"/>
        /// <seealso cref="DropDownCalendarAlignment"/>
        /// </remarks>
        [LocalizedDescription("LD_UltraDateTimeEditorColumn_E_BeforeDropDown")]
        public event CancelEventHandler BeforeDropDown
        {
            add { this.Events.AddHandler(EVENT_BEFOREDROPDOWN, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFOREDROPDOWN, value); }
        }

        #endregion BeforeDropDown

        #endregion Public Properties

        #region Event handlers

        /// <summary>
        /// Event handler for event the AfterCloseUp event of the editor on this column
        /// </summary>
        private void EditorWithCombo_AfterCloseUp(object sender, EventArgs e)
        {
            // Re-raises the editor's event from the column with the editor's EventArgs.
            this.OnAfterCloseUp(e);
        }

        /// <summary>
        /// Event handler for event the AfterDropDown event of the editor on this column
        /// </summary>
        private void EditorWithCombo_AfterDropDown(object sender, EventArgs e)
        {
            this.OnAfterDropDown(e);
        }

        /// <summary>
        /// Event handler for event the BeforeDropDown event of the editor on this column
        /// </summary>
        private void EditorWithCombo_BeforeDropDown(object sender, CancelEventArgs e)
        {
            // Passes the editor's CancelEventArgs through, so Cancel set by a column subscriber
            // reaches the editor.
            this.OnBeforeDropDown(e);
        }

        #endregion Event handlers

        #region Private Properties

        #region DateTimeEditor

        private DateTimeEditor DateTimeEditor
        {
            get
            {
                // The cast is an as-cast: any other editor type gives null, and every member using
                // this then throws a NullReferenceException.
                return this.Editor as DateTimeEditor;
            }
        }

        #endregion DateTimeEditor

        #endregion Private Properties		

        #region ColumnOwner

        /// <summary>
        /// Owner class for UltraDateTimeEditorColumn
        /// </summary>
        protected class ColumnOwner : UltraMaskEditorColumnBase.ColumnOwner
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the ColumnOwner.
            /// </summary>
            /// <param name="column">The object for which this instance is the owner.</param>
            public ColumnOwner(UltraDateTimeEditorColumn column)
                : base(column)
            {
            }

            #endregion Constructor

            #region GetDataType

            /// <summary>
            /// Returns the data type of the underlying data element that is represented by the owner.
            /// </summary>
            /// <param name="ownerContext">Context to be used when determining what is being rendered. The implementation should
            /// be able to handle the case where the context is null. This is done to simplify correctly rendering the exact
            /// number of sample elements when the control is first shown and there are no real elements.</param>
            public override Type GetDataType(object ownerContext)
            {
                // Always DateTime, whatever the context, including a null ownerContext.
                return typeof(DateTime);
            }

            #endregion GetDataType
        }

        #endregion ColumnOwner		
    }
}
