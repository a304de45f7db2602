using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraDataGridView
{
/// <summary>
/// A class defining the behavior and appearance of a column that contains an UltraGridCombo embeddable editor.
/// </summary>
[ToolboxBitmap(typeof(UltraGridBase), "ToolboxBitmaps.CLR2.UltraCombo.png")]
public class UltraGridComboColumn : UltraTextEditorColumnBase
{
    #region Fields

    private Infragistics.Win.DropDownStyle dropDownStyle;

    #endregion Fields

    /// <summary>
    /// Initializes a new instance of the <see cref="UltraGridComboColumn"/> class.
    /// </summary>
    public UltraGridComboColumn()
    {
    }

	/// <summary>
	/// Initializes a new instance of the <see cref="UltraGridComboColumn"/> class with the specified container.
	/// </summary>
	/// <param name="container">The container which contains this column.</param>
    public UltraGridComboColumn(System.ComponentModel.IContainer container)
        : base(container)
    {
    }

    #region Protected Overrides

        #region CreateEditor

    /// <summary>
    /// Creates the editor to be used in this column.
    /// </summary>
    /// <returns>UltraGridComboEditor instance.</returns>
    protected override EmbeddableEditorBase CreateEditor()
    {
		// Each column owns one combo editor; a new BindingContext gives its list control a
		// currency manager separate from the grid's, so moving in the dropdown does not move the
		// position of a data source the grid may share.
		UltraGridComboEditor editor = new UltraGridComboEditor(this.Owner);
        editor.Control.BindingContext = new BindingContext();

        return editor;
    }

        #endregion CreateEditor

        #region InitializeEditor

    /// <summary>
    /// Manages the events of the combo embeddable editor.
    /// </summary>
	protected override void InitializeEditor()
	{
		base.InitializeEditor();

		// All six combo events are forwarded under this column as sender, so handlers attach to
		// the column and never to the embedded control.
		UltraCombo editor = this.UltraGridComboEditor.Control;
		editor.AfterCloseUp		+= new EventHandler(this.ultraCombo_AfterCloseUp);
		editor.AfterDropDown	+= new EventHandler(this.ultraCombo_AfterDropDown);
		editor.BeforeDropDown	+= new CancelEventHandler(this.ultraCombo_BeforeDropDown);
		editor.InitializeLayout	+= new InitializeLayoutEventHandler(this.ultraCombo_InitializeLayout);
		editor.InitializeRow	+= new InitializeRowEventHandler(this.ultraCombo_InitializeRow);
		editor.RowSelected		+= new RowSelectedEventHandler(this.ultraCombo_RowSelected);
	}

        #endregion InitializeEditor

        #region CreateOwner

    /// <summary>
    /// Creates a column owner.
    /// </summary>
    /// <returns>UltraGridComboColumn.ColumnOwner object</returns>	
    protected override UltraColumnBase.ColumnOwner CreateOwner()
    {
        return new UltraGridComboColumn.ColumnOwner(this);
    }

        #endregion CreateOwner

        #region Dispose

    /// <summary>
    /// Manages the disposing of this instance
    /// </summary>
    /// <param name="disposing">Boolean value determining whether the disposing is managed or as part of the finalization</param>
	protected override void Dispose(bool disposing)
	{
		// Unsubscribing needs the editor still alive, so it runs before the base dispose, which
		// may release it. Each new delegate matches the one added earlier because it wraps the
		// same instance method. A column whose combo could not be created has none to release.
		if (this.UltraGridComboEditor != null)
		{
		UltraCombo editor = this.UltraGridComboEditor.Control;
		editor.AfterCloseUp -= new EventHandler(this.ultraCombo_AfterCloseUp);
		editor.AfterDropDown -= new EventHandler(this.ultraCombo_AfterDropDown);
		editor.BeforeDropDown -= new CancelEventHandler(this.ultraCombo_BeforeDropDown);
		editor.InitializeLayout -= new InitializeLayoutEventHandler(this.ultraCombo_InitializeLayout);
		editor.InitializeRow -= new InitializeRowEventHandler(this.ultraCombo_InitializeRow);
		editor.RowSelected -= new RowSelectedEventHandler(this.ultraCombo_RowSelected);
		}
				
		base.Dispose(disposing);
	}

        #endregion Dispose

        #region InitializeFrom

	/// <summary>
	/// Initializes this object given another object.
	/// </summary>
	/// <param name="source">The object from which to copy property values.</param>
	protected override void InitializeFrom(UltraColumnBase source)
	{
		base.InitializeFrom(source);

		// A source of another column type still passes its base settings on; only the combo
		// specific settings are skipped.
		UltraGridComboColumn sourceColumn = source as UltraGridComboColumn;
		if (sourceColumn == null)
			return;

		// The data source is set before the member names, so DataMember, DisplayMember and
		// ValueMember are resolved against the new source and not the old one.
		this.DataSource = sourceColumn.DataSource;
		this.DataMember = sourceColumn.DataMember;
		this.DisplayMember = sourceColumn.DisplayMember;
		this.DisplayLayout.CopyFrom(sourceColumn.DisplayLayout);
		// DropDownStyle is held by this column and not by the combo control, so it must be copied
		// as its own step.
		this.DropDownStyle = sourceColumn.DropDownStyle;
		this.ValueMember = sourceColumn.ValueMember;
	}

        #endregion InitializeFrom

    #endregion Protected Overrides

    #region Properties

		#region Public Properties

			#region UltraGridComboEditor

	/// <summary>
	/// Null when the editor is not an UltraGridComboEditor. Every property below reads through it
	/// without a check.
	/// </summary>
	internal UltraGridComboEditor UltraGridComboEditor
	{
		get { return this.Editor as UltraGridComboEditor; }
	}
			#endregion UltraGridComboEditor

			#region DataSource

	/// <summary>
	/// Gets or sets a value representing the data source for this column.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_DataSource")]
	[LocalizedCategory("LC_Data")]
	[DefaultValue(null)]
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
	public object DataSource
	{
		// DataSource and the member properties write straight through to the combo control, so the
		// column keeps no copy that could fall out of step.
		get { return this.UltraGridComboEditor.Control.DataSource; }
		set { this.UltraGridComboEditor.Control.DataSource = value; }
	}
			#endregion DataSource

			#region DataMember

	/// <summary>
	/// Gets or sets a value indicating the table within <see cref="DataSource"/>.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_DataMember")]
	[LocalizedCategory("LC_Data")]
	[DefaultValue("")]
	[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[RefreshProperties(RefreshProperties.All)]
	public string DataMember
	{
		get { return this.UltraGridComboEditor.Control.DataMember; }
		set { this.UltraGridComboEditor.Control.DataMember = value; }
	}
			#endregion DataMember

			#region DisplayMember

	/// <summary>
	/// Gets or sets the column of the data source to display.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_DisplayMember")]
	[LocalizedCategory("LC_Data")]
	[DefaultValue(null)]
	[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
	public string DisplayMember
	{
		get { return this.UltraGridComboEditor.Control.DisplayMember; }
		set { this.UltraGridComboEditor.Control.DisplayMember = value; }
	}
			#endregion DisplayMember

			#region DisplayLayout

	/// <summary>
	/// Provides access to the layout of the dropdown part of the combo.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_DisplayLayout")]
	[LocalizedCategory("LC_Layout")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public UltraGridLayout DisplayLayout
	{
		// There is no setter; the designer serializes the layout's contents, and InitializeFrom
		// copies into this same instance.
		get { return this.UltraGridComboEditor.Control.DisplayLayout; }
	}

	/// <summary>
	/// Resets the contents the <see cref="DisplayLayout"/> property.
	/// </summary>
	public void ResetDisplayLayout()
	{
		this.UltraGridComboEditor.Control.DisplayLayout.Reset();
	}
			#endregion DisplayLayout

			#region DropDownStyle

	/// <summary>
	/// Gets or sets behavior style for the dropdown list.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_DropDownStyle")]
	[LocalizedCategory("LC_Behavior")]
	public Infragistics.Win.DropDownStyle DropDownStyle
	{
		// Held only on the column; the ColumnOwner reads it in MustSelectFromList to decide
		// whether typed text must match an item.
		get { return this.dropDownStyle; }
		set { this.dropDownStyle = value; }
	}
			#endregion DropDownStyle

			#region ValueMember

	/// <summary>
	/// Gets or sets the column of the data source for the ValueMember.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_P_ValueMember")]
	[LocalizedCategory("LC_Data")]
	[DefaultValue(null)]
	[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
	public string ValueMember
	{
		get { return this.UltraGridComboEditor.Control.ValueMember; }
		set { this.UltraGridComboEditor.Control.ValueMember = value; }
	}
			#endregion ValueMember

		#endregion Public Properties

    #endregion Properties

    #region Methods

        #region Public Methods

        #region SetDataBinding
        
	/// <summary>
	/// Binds data to the editor of this column.
	/// </summary>
    /// <param name="dataSource">Data source to display.</param>
    /// <param name="dataMember">Column of the data source to display.</param>
	public void SetDataBinding(object dataSource, string dataMember)
	{
        this.UltraGridComboEditor.Control.SetDataBinding(dataSource, dataMember);
	}

    /// <summary>
    /// Binds data to the editor of this column.
    /// </summary>
    /// <param name="dataSource">Data source to display.</param>
    /// <param name="dataMember">Column of the data source to display.</param>
    /// <param name="hideNewColumns">Boolean determining whether new columns should be hidden.</param>
    public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns)
    {
        this.UltraGridComboEditor.Control.SetDataBinding(dataSource, dataMember, hideNewColumns);
	}
        #endregion SetDataBinding

        #region DataBind

	/// <summary>
	/// Reloads the embeddable editor's list with the current data source contents.
	/// </summary>
	public void DataBind()
	{
		this.UltraGridComboEditor.Control.DataBind();

	}

        #endregion DataBind
        #endregion Public Methods

        #region Protected Methods

        #region OnAfterCloseUp

	/// <summary>
	/// Called when the editor is closed up.
	/// </summary>
	/// <param name="e">An <see cref="System.EventArgs"/> instance containing the event data.</param>
	protected virtual void OnAfterCloseUp(EventArgs e)
	{
        // Handlers are kept in the shared Events list under the static keys below, so a column
        // with no subscribers holds no delegate fields.
        EventHandler eventDelegate = (EventHandler) Events[UltraGridComboColumn.EVENT_AFTERCLOSEUP];
        if (eventDelegate != null)
        {
			eventDelegate(this, e);
        }
	}
        #endregion OnAfterCloseUp

        #region OnAfterDropDown

	/// <summary>
	/// Called when the editor is dropped down.
	/// </summary>
	/// <param name="e">An <see cref="System.EventArgs"/> instance containing the event data.</param>
	protected virtual void OnAfterDropDown(EventArgs e)
	{
        EventHandler eventDelegate = Events[UltraGridComboColumn.EVENT_AFTERDROPDOWN] as EventHandler;
        if (eventDelegate != null)
        {
			eventDelegate(this, e);
        }
	}
        #endregion OnAfterDropDown

        #region OnBeforeDropDown

	/// <summary>
	/// Called before the editor is dropped down.
	/// </summary>
	/// <param name="e">An <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
	protected virtual void OnBeforeDropDown(EventArgs e)
	{
        // The event is declared as CancelEventHandler, but this method takes plain EventArgs. A
        // caller passing other args gets a new CancelEventArgs, and a Cancel set on it never
        // reaches the combo.
        CancelEventHandler eventDelegate = Events[UltraGridComboColumn.EVENT_BEFOREDROPDOWN] as CancelEventHandler;
        if (eventDelegate != null)
        {
			eventDelegate(this, (e as CancelEventArgs) ?? new CancelEventArgs());
        }
	}
        #endregion OnBeforeDropDown

        #region OnInitializeLayout

	/// <summary>
	/// Called when [initialize layout].
	/// </summary>
	/// <param name="e">An <see cref="InitializeLayoutEventArgs"/> instance containing the event data.</param>
	protected virtual void OnInitializeLayout(InitializeLayoutEventArgs e)
	{
		InitializeLayoutEventHandler eventDelegate = this.Events[UltraGridComboColumn.EVENT_INITIALIZELAYOUT] as InitializeLayoutEventHandler;
		if (eventDelegate != null)
			eventDelegate(this, e);
	}
        #endregion OnInitializeLayout

        #region OnInitializeRow

	/// <summary>
	/// Called when [initialize row].
	/// </summary>
	/// <param name="e">An <see cref="InitializeRowEventArgs"/> instance containing the event data.</param>
	protected virtual void OnInitializeRow(InitializeRowEventArgs e)
	{
		InitializeRowEventHandler eventDelegate = this.Events[UltraGridComboColumn.EVENT_INITIALIZEROW] as InitializeRowEventHandler;
		if (eventDelegate != null)
			eventDelegate(this, e);
	}
        #endregion OnInitializeRow

        #region OnRowSelected

	/// <summary>
	/// Called when [row selected].
	/// </summary>
	/// <param name="e">An <see cref="RowSelectedEventArgs"/> instance containing the event data.</param>
	protected virtual void OnRowSelected(RowSelectedEventArgs e)
	{
		RowSelectedEventHandler eventDelegate = this.Events[UltraGridComboColumn.EVENT_ROWSELECTED] as RowSelectedEventHandler;
		if (eventDelegate != null)
			eventDelegate(this, e);
	}
        #endregion OnRowSelected

        #endregion Protected Methods
	
    #endregion Methods

    #region Events

	/// <summary>
	/// Each key is a distinct object used only by identity in the Events list. Using one key for
	/// two events would merge their handlers.
	/// </summary>
	private static readonly object EVENT_AFTERCLOSEUP		= new object();
	private static readonly object EVENT_AFTERDROPDOWN		= new object();
	private static readonly object EVENT_BEFOREDROPDOWN		= new object();
	private static readonly object EVENT_INITIALIZELAYOUT	= new object();
	private static readonly object EVENT_INITIALIZEROW		= new object();
	private static readonly object EVENT_ROWSELECTED		= new object();

	/// <summary>
	/// Occurs when the editor is dropped down.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_AfterDropDown")]
	public event EventHandler AfterDropDown
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_AFTERDROPDOWN, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_AFTERDROPDOWN, value); }
	}					

	/// <summary>
	/// Occurs when the editor is closed up.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_AfterCloseUp")]
	public event EventHandler AfterCloseUp
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_AFTERCLOSEUP, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_AFTERCLOSEUP, value); }
	}
	/// <summary>
	/// Occurs when the editor is going to drop down.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_BeforeDropDown")]
	public event CancelEventHandler BeforeDropDown
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_BEFOREDROPDOWN, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_BEFOREDROPDOWN, value); }
	}

	/// <summary>
	/// Occurs when a new layout is created.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_InitializeLayout")]
	public event InitializeLayoutEventHandler InitializeLayout
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_INITIALIZELAYOUT, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_INITIALIZELAYOUT, value); }
	}

	/// <summary>
	/// Occurs for each row moved into view.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_InitializeRow")]
	public event InitializeRowEventHandler InitializeRow
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_INITIALIZEROW, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_INITIALIZEROW, value); }
	}

	/// <summary>
	/// Occurs when a row is selected.
	/// </summary>
	[LocalizedDescription("LD_UltraGridComboColumn_E_RowSelected")]
	public event RowSelectedEventHandler RowSelected
	{
		add		{ this.Events.AddHandler(UltraGridComboColumn.EVENT_ROWSELECTED, value); }
		remove	{ this.Events.RemoveHandler(UltraGridComboColumn.EVENT_ROWSELECTED, value); }
	}

        #region ComboEventHandlers

	private void ultraCombo_AfterCloseUp(object sender, EventArgs e)
	{
		this.OnAfterCloseUp(e);
	}

	private void ultraCombo_AfterDropDown(object sender, EventArgs e)
	{
		this.OnAfterDropDown(e);
	}

	private void ultraCombo_BeforeDropDown(object sender, CancelEventArgs e)
	{
		// The combo's own CancelEventArgs is passed on, so a column handler that sets Cancel
		// cancels the real dropdown.
		this.OnBeforeDropDown(e);
	}

	private void ultraCombo_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
	{
		this.OnInitializeLayout(e);
	}

	private void ultraCombo_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
	{
		this.OnInitializeRow(e);
	}

	private void ultraCombo_RowSelected(object sender, Infragistics.Win.UltraWinGrid.RowSelectedEventArgs e)
	{
		this.OnRowSelected(e);
	}
        #endregion ComboEventHandlers

    #endregion Events

    #region ColumnOwner class

    /// <summary>
    /// The column owner specific to the UltraCombo column configuration.
    /// </summary>
    protected class ColumnOwner : UltraTextEditorColumnBase.ColumnOwner
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of the ColumnOwner class.
        /// </summary>
        /// <param name="column">The column to which this owner belongs.</param>
        public ColumnOwner(UltraGridComboColumn column)
            : base(column)
        {
        }
        #endregion Constructor

        #region Properties

        private UltraGridComboColumn UltraGridComboColumn
        {
            get
            {
                return this.Column as UltraGridComboColumn;
            }
        }
        #endregion Properties

        #region Methods

            #region GetValueList

        /// <summary>
        /// Gets the IValueList (if any) for this column.
        /// </summary>
        /// <param name="ownerContext">Optional context.</param>
        /// <returns>The IValueList instance.</returns>
        public override IValueList GetValueList(object ownerContext)
        {
            // The grid reads items from the combo editor's value list, so data binding changes on
            // the column show up without rebuilding the owner.
            return this.UltraGridComboColumn.UltraGridComboEditor.ValueList;
        }
            #endregion GetValueList
            #region MustSelectFromList

        /// <summary>
        /// Gets a value indicating whether the value must be selected from the list.
        /// </summary>
        /// <param name="ownerContext">The context.</param>
        /// <returns>Returns true is the dropdown style is set to DropDownList style.</returns>
		public override bool MustSelectFromList(object ownerContext)
		{
			// Only DropDownList forces a choice from the list. DropDown and the other styles allow
			// free text.
			return this.UltraGridComboColumn.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList;
		}
            #endregion MustSelectFromList
        #endregion Methods
    }
    #endregion
}
}
