using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// This column will be rendered as a CheckEditor.
	/// </summary>
	[ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraCheckEditor.png")]
	public class UltraCheckEditorColumn : UltraColumnBase
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCheckEditorColumn"/> class.
		/// </summary>
		public UltraCheckEditorColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCheckEditorColumn"/> class.
		/// </summary>
		/// <param name="container"></param>
		public UltraCheckEditorColumn(IContainer container) : base(container)
		{
		}

		#endregion Constructor 

		#region Methods

		/// <summary>
		/// Creates an editor instance.
		/// </summary>
		/// <returns></returns>
		protected override EmbeddableEditorBase CreateEditor()
		{
			// The editor is built over this column's owner, so it asks the column (not the grid)
			// for value lists and settings.
			return new CheckEditor(this.Owner);
		}

		/// <summary>
		/// Initializes the editor instance.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override void InitializeEditor()
		{
			// Base setup runs first so the editor exists before its alignment is set and its
			// events are hooked.
			base.InitializeEditor();
			// Matches the DefaultValue attribute on CheckAlign; changing one without the other
			// makes the designer serialize the wrong default.
			this.CheckEditor.CheckAlign = ContentAlignment.MiddleCenter;
			// The three editor events are re-raised from this column, so subscribers see the
			// column as sender, not the shared editor.
			this.CheckEditor.AfterCheckStateChanged += new Infragistics.Win.ToggleEditorBase.AfterCheckStateChangedHandler(CheckEditor_AfterCheckStateChanged);
			this.CheckEditor.BeforeCheckStateChanged += new Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler(CheckEditor_BeforeCheckStateChanged);
			this.CheckEditor.ValidateCheckState += new Infragistics.Win.ToggleEditorBase.ValidateCheckStateHandler(CheckEditor_ValidateCheckState);
		}

		/// <summary>
		/// Creates a column owner instance.
		/// </summary>
		/// <returns></returns>
		protected override UltraColumnBase.ColumnOwner CreateOwner()
		{
			return new UltraCheckEditorColumn.ColumnOwner(this);
		}

		/// <summary>
		/// Releases the allocated resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Unhooks with new delegates of the same target and method, which equal the ones
			// added, so removal matches the subscriptions in InitializeEditor.
			this.CheckEditor.AfterCheckStateChanged -= new Infragistics.Win.ToggleEditorBase.AfterCheckStateChangedHandler(CheckEditor_AfterCheckStateChanged);
			this.CheckEditor.BeforeCheckStateChanged -= new Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler(CheckEditor_BeforeCheckStateChanged);
			this.CheckEditor.ValidateCheckState -= new Infragistics.Win.ToggleEditorBase.ValidateCheckStateHandler(CheckEditor_ValidateCheckState);
			
			// Runs after unhooking, so handlers are gone before the base tears down the editor.
			base.Dispose(disposing);
		}

		#region PrepareForEdit

		/// <summary>
		/// Prepares the editor for editing.
		/// </summary>
		/// <param name="selectAll"></param>
        /// <param name="cell"></param>
		protected internal override void PrepareForEdit(bool selectAll, UltraDataGridViewCell cell)
		{
			// Entering edit mode here also toggles the check, so it is skipped unless the column
			// resolves that edit mode should start.
			if (this.ShouldEnterEditModeResolved)
			{
				// Guards against a second toggle when the cell is already being edited.
				if (!cell.EditorIsInEditMode)
				{
					// The cell is selected before the editor enters edit mode on its element.
					if (!cell.Selected)
						cell.Selected = true;

					// The editor needs the cell's UI element to enter edit mode.
					this.CheckEditor.EnterEditMode(ControlUIElement.GetElementFromCell(cell));
					// A simulated down/up pair acts as a click, so the box toggles in the same
					// step that starts editing; the order down-then-up matters.
					this.ProcessMouseDown(cell);
					this.ProcessMouseUp(cell);

					// Recorded so the column can later tell which editor is still in edit mode.
					this.lastEditorInEditMode = this.Editor;
				}
			}
		}
		#endregion PrepareForEdit

		#endregion Methods

		#region Properties

		#region Private Properties

		#region CheckEditor
		/// <summary>
		/// Null if the base created an editor of another type; every member below assumes it is a
		/// CheckEditor.
		/// </summary>
		private CheckEditor CheckEditor
		{
			get
			{
				return this.Editor as CheckEditor;
			}
		}
		#endregion CheckEditor

		#endregion Private Properties

		#region Public Properties

		#region CheckAlign
		/// <summary>
		/// Gets or sets the alignment of the boxes and check marks on this column.
		/// </summary>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_CheckAlign")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment CheckAlign
		{
			get								{ return this.CheckEditor.CheckAlign; }
			set								
			{
                this.CheckEditor.CheckAlign = value;
                // Alignment changes the layout of cells already drawn, so child elements are
                // marked dirty to repaint.
                this.SafeDirtyChildElements();
			}
		}
		#endregion CheckAlign

		#region CheckedAppearance

		/// <summary>
		/// Gets or sets the appearance used when the check box is checked
		/// </summary>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_CheckedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase CheckedAppearance
		{
			get { return this.CheckEditor.CheckedAppearance; }
			set { this.CheckEditor.CheckedAppearance = value; }
		}

		#endregion //CheckedAppearance

		#region HotTrackingAppearance

		/// <summary>
		/// Gets or sets the appearance used when the object has focus
		/// </summary>
		/// <remarks>
		/// <b>HotTrackingAppearance</b> overrides the <see cref="CheckedAppearance"/> and <see cref="IndeterminateAppearance"/> when the object has focus.
		/// </remarks>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_HotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackingAppearance
		{
			get { return this.CheckEditor.HotTrackingAppearance; }
			set { this.CheckEditor.HotTrackingAppearance = value; }
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackingAppearance"/> has been set
		/// </summary>
		/// <remarks>
		/// <b>HotTrackingAppearance</b> overrides the <see cref="CheckedAppearance"/> and <see cref="IndeterminateAppearance"/> when the object has focus.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool HasHotTrackingAppearance			
		{
			get								{ return this.CheckEditor.HasHotTrackingAppearance; }
		}
		#endregion HotTrackingAppearance

		#region IndeterminateAppearance

		/// <summary>
		/// Gets or sets the appearance used for a check box that is in a indeterminate state
		/// </summary>
		/// <remarks>
		/// <b>IndeterminateAppearance</b> overrides the <see cref="CheckedAppearance"/> when the check state is <b>Indeterminate</b>.
		/// </remarks>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_IndeterminateAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase IndeterminateAppearance
		{
			get { return this.CheckEditor.IndeterminateAppearance; }
			set { this.CheckEditor.IndeterminateAppearance = value; }
		}

		#endregion //IndeterminateAppearance	
	
		#region Style
		/// <summary>
		/// Gets or sets a value indicating the style of the checkbox.
		/// </summary>
		/// <value>Valid values are defined in the <see cref="EditCheckStyle"/> enumeration. The default is <b>EditCheckStyle.Check</b></value>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_Style")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(EditCheckStyle.Check)]
		public EditCheckStyle Style
		{
			get								{ return this.CheckEditor.Style; }
			set								
			{
                this.CheckEditor.Style = value;
                this.SafeDirtyChildElements();
			}
		}
		#endregion Style
        
        #region ThreeState
		/// <summary>
		/// Gets or sets a value indicating whether check boxes display three states or two.
		/// </summary>
		/// <remarks>Check boxes can display three different states: checked, cleared, or indeterminate. Use the ThreeState property to allow either two states (checked and unchecked) or three states (checked, unchecked, and indeterminate).</remarks>
		[LocalizedDescription("LD_UltraCheckEditorColumn_P_ThreeState")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(false)]
		public bool ThreeState
		{
			get								{ return this.CheckEditor.ThreeState; }
			set
			{
                this.CheckEditor.ThreeState = value;
                this.SafeDirtyChildElements();
			}
		}
		#endregion ThreeState

		#endregion Public Properties

		#endregion Properties

		#region Events

		#region AfterCheckStateChanged

		/// <summary>
		/// Private key objects keep each event's handlers apart in the shared Events list; only
		/// reference identity matters.
		/// </summary>
		private static readonly object EVENT_AFTERCHECKSTATECHANGED = new object();
		/// <summary>
		/// Event that is fired after the check state has changed
		/// </summary>
		[LocalizedDescription("LD_UltraCheckEditorColumn_E_AfterCheckStateChanged")]
		public event ToggleEditorBase.AfterCheckStateChangedHandler AfterCheckStateChanged
		{
			add { this.Events.AddHandler(UltraCheckEditorColumn.EVENT_AFTERCHECKSTATECHANGED, value); }
			remove { this.Events.RemoveHandler(UltraCheckEditorColumn.EVENT_AFTERCHECKSTATECHANGED, value); }
		}

		private void CheckEditor_AfterCheckStateChanged(object sender, EventArgs e)
		{
			this.OnAfterCheckStateChanged(e);
		}

		/// <summary>
		/// Called after the check state has changed
		/// </summary>
		protected virtual void OnAfterCheckStateChanged(EventArgs e)
		{
			// Read from the Events list each time, so handlers added or removed after hookup are
			// honoured.
			Infragistics.Win.ToggleEditorBase.AfterCheckStateChangedHandler handler = (Infragistics.Win.ToggleEditorBase.AfterCheckStateChangedHandler)this.Events[UltraCheckEditorColumn.EVENT_AFTERCHECKSTATECHANGED];

			if (handler != null)
				handler(this, e);
		}

		#endregion //AfterCheckStateChanged  

		#region BeforeCheckStateChanged

		private static readonly object EVENT_BEFORECHECKSTATECHANGED = new object();
		/// <summary>
		/// Event that is fired before the CheckState has changed
		/// </summary>
		[LocalizedDescription("LD_UltraCheckEditorColumn_E_BeforeCheckStateChanged")]
		public event ToggleEditorBase.BeforeCheckStateChangedHandler BeforeCheckStateChanged
		{
			add { this.Events.AddHandler(UltraCheckEditorColumn.EVENT_BEFORECHECKSTATECHANGED, value); }
			remove { this.Events.RemoveHandler(UltraCheckEditorColumn.EVENT_BEFORECHECKSTATECHANGED, value); }
		}

		private void CheckEditor_BeforeCheckStateChanged(object sender, CancelEventArgs e)
		{
			this.OnBeforeCheckStateChanged(e);
		}

		/// <summary>
		/// Called when the checkbox CheckState is about to change
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Design", "CA2109:ReviewVisibleEventHandlers")]
		protected virtual void OnBeforeCheckStateChanged(CancelEventArgs e)
		{
			// Handlers get the editor's own CancelEventArgs, so setting Cancel here cancels the
			// change in the editor.
			Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler handler = (Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler)this.Events[UltraCheckEditorColumn.EVENT_BEFORECHECKSTATECHANGED];

			if (handler != null)
				handler(this, e);
		}

		#endregion //BeforeCheckStateChanged  

		#region ValidateCheckState

		private static readonly object EVENT_VALIDATECHECKSTATE = new object();
		/// <summary>
		/// Event that is fired before the CheckState is validated
		/// </summary>
		[LocalizedDescription("LD_UltraCheckEditorColumn_E_ValidateCheckState")]
		public event ToggleEditorBase.ValidateCheckStateHandler ValidateCheckState
		{
			add { this.Events.AddHandler(UltraCheckEditorColumn.EVENT_VALIDATECHECKSTATE, value); }
			remove { this.Events.RemoveHandler(UltraCheckEditorColumn.EVENT_VALIDATECHECKSTATE, value); }
		}

		private void CheckEditor_ValidateCheckState(object sender, ValidateCheckStateEventArgs e)
		{
			this.OnValidateCheckState(e);
		}

		/// <summary>
		/// Called before the checkbox checkstate is validated
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Design", "CA2109:ReviewVisibleEventHandlers")]
		protected virtual void OnValidateCheckState(ValidateCheckStateEventArgs e)
		{
			// Same args instance as the editor's, so changes a handler makes to it reach the
			// editor.
			Infragistics.Win.ToggleEditorBase.ValidateCheckStateHandler handler = (Infragistics.Win.ToggleEditorBase.ValidateCheckStateHandler)this.Events[UltraCheckEditorColumn.EVENT_VALIDATECHECKSTATE];

			if (handler != null)
				handler(this, e);
		}

		#endregion //ValidateCheckState  

		#endregion Events

		#region ColumnOwner

		/// <summary>
		/// Column owner class for an CheckBox column
		/// </summary>
		protected class ColumnOwner : UltraColumnBase.ColumnOwner
		{
			#region Constructor

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="column"></param>
			public ColumnOwner(UltraCheckEditorColumn column) : base(column)
			{
			}
			#endregion Constructor
		}
		#endregion ColumnOwner

		#region InitializeFrom

        /// <summary>
        /// Initializes this column from another column.
        /// </summary>
        /// <param name="source"></param>
      protected override void InitializeFrom(UltraColumnBase source)
		{
			// Base settings are copied first; a source of another column type stops after them.
			base.InitializeFrom (source);

			UltraCheckEditorColumn checkEditorColumn = source as UltraCheckEditorColumn;

			if (checkEditorColumn == null)
				return;

			// Plain values are copied through the setters, so each also repaints the cells.
			this.CheckAlign = checkEditorColumn.CheckAlign;
			this.Style = checkEditorColumn.Style;
			this.ThreeState = checkEditorColumn.ThreeState;

			// Appearances are cloned so the two columns never share one appearance object; a
			// source with none resets ours rather than keeping a stale one.
			if (checkEditorColumn.CheckEditor.HasCheckedAppearance)
				this.CheckedAppearance = checkEditorColumn.CheckedAppearance.Clone() as AppearanceBase;
			else
			if (this.CheckEditor.HasCheckedAppearance)
				this.CheckEditor.ResetCheckedAppearance();

			if (checkEditorColumn.CheckEditor.HasHotTrackingAppearance)
				this.HotTrackingAppearance = checkEditorColumn.HotTrackingAppearance.Clone() as AppearanceBase;
			else
			if (this.CheckEditor.HasHotTrackingAppearance)
				this.CheckEditor.ResetHotTrackingAppearance();

			// The early return only ends the method; nothing follows the indeterminate case.
			if (checkEditorColumn.CheckEditor.HasIndeterminateAppearance)
			{
				this.IndeterminateAppearance = checkEditorColumn.IndeterminateAppearance.Clone() as AppearanceBase;
				return;
			}

			if (this.CheckEditor.HasIndeterminateAppearance)
				this.CheckEditor.ResetIndeterminateAppearance();
		}

		#endregion

		#region ResolveAppearancePhase
        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <param name="phase">Appearance phase.</param>
        /// <param name="area">Editor area for which the appearance is to be resolved.</param>
        /// <param name="customArea">Custom editor area for which the appearance is to be resolved.</param>
        /// <param name="appearance">Appearance object to apply the appearance against.</param>
        /// <param name="requestedProps">Appearance properties to apply</param>
        /// <param name="hotTracking">True for hot tracking.</param>
        protected internal override void ResolveAppearancePhase(
			object					ownerContext,
			ref  AppearanceData		appearance,
			ref  AppearancePropFlags requestedProps,
			EmbeddableEditorArea	area,
			bool					hotTracking,
			string                  customArea,
			AppearancePhase			phase)
		{
			// Resolve the checkmark's appearance properties.
			//
			if ( phase  == AppearancePhase.Normal &&
				EmbeddableEditorArea.Custom == area )
			{
				// The custom area carries the CheckState name, so "Indeterminate" and "Checked"
				// pick the matching appearance; "Unchecked" merges none of its own.
				if ( CheckState.Indeterminate.ToString( ) == customArea )
					this.IndeterminateAppearance.MergeData( ref appearance, ref requestedProps );
				else if ( CheckState.Checked.ToString( ) == customArea )
					this.CheckedAppearance.MergeData( ref appearance, ref requestedProps );
			}
			// Runs after the merge, so the check-state appearance claims its properties before the
			// base's row and cell appearance does.
			base.ResolveAppearancePhase(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, phase);
		}
		#endregion ResolveAppearancePhase

		#region FormattedValueType
		/// <summary>
		/// Returns the type of the formatted value of the column's cells.
		/// </summary>
		protected internal override Type FormattedValueType
		{
			get
			{
				// Cells may show checked, unchecked or indeterminate, so the formatted value is
				// not limited to bool.
				return typeof( object );
			}
		}
		#endregion FormattedValueType

		#region OnCellMouseDown

		/// <summary>
		/// Called when a cell has a mouse down.
		/// </summary>
		protected internal override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// Set before the base handles the click, so PrepareForEdit sees that the click should
			// start editing and toggle.
			this.shouldEnterEditMode = true;
			
			base.OnCellMouseDown (e);
		}

        #endregion OnCellMouseDown

    }
}
