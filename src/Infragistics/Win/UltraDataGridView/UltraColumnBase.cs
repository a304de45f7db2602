using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// Base class of the DataGridView columns whose cells are drawn and edited by an embeddable editor.
	/// </summary>
	/// <remarks>
	/// <p class="body">The column creates one editor and one owner; the owner answers the editor's questions for each
	/// cell, with the cell as the owner context.</p>
	/// </remarks>
	public abstract class UltraColumnBase : DataGridViewColumn
	{
		#region Members

		private EmbeddableEditorBase editor;
		private ColumnOwner owner;
		private EventHandlerList events;

		/// <summary>
		/// Whether the mouse down on a cell asks for the cell's edit mode.
		/// </summary>
		protected internal bool shouldEnterEditMode;

		/// <summary>
		/// The editor last put in edit mode on a cell of this column.
		/// </summary>
		protected internal EmbeddableEditorBase lastEditorInEditMode;

		private DataGridView hookedDataGridView;

		#endregion Members

		#region AppearancePhase

		/// <summary>
		/// The phases in which a column resolves the appearance of its cells.
		/// </summary>
		public enum AppearancePhase
		{
			/// <summary>The column's own appearance is applied.</summary>
			Normal
		}

		#endregion AppearancePhase

		#region Constructor

		/// <summary>
		/// Initializes a new column with its owner and editor.
		/// </summary>
		protected UltraColumnBase() : base(new UltraDataGridViewCell())
		{
			this.owner = this.CreateOwner();
			this.editor = this.CreateEditor();
			this.InitializeEditor();
			this.SortMode = this.DefaultSortMode;
		}

		/// <summary>
		/// Initializes a new column and adds it to the container.
		/// </summary>
		protected UltraColumnBase(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Returns the editor that draws and edits the cells of this column.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// Returns the owner the editor asks for the settings and values of the cells.
		/// </summary>
		protected internal ColumnOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Returns the list of the column's event handlers.
		/// </summary>
		protected EventHandlerList Events
		{
			get
			{
				if (this.events == null)
					this.events = new EventHandlerList();

				return this.events;
			}
		}

		/// <summary>
		/// Returns whether a cell of this column enters the editor's edit mode when the grid begins to edit it: a
		/// mouse press decides through <see cref="shouldEnterEditMode"/>, an edit begun by the keyboard or by code
		/// always enters.
		/// </summary>
		protected bool ShouldEnterEditModeResolved
		{
			get
			{
				if (this.DataGridView == null || this.ReadOnly)
					return false;

				return Control.MouseButtons == MouseButtons.None || this.shouldEnterEditMode;
			}
		}

		/// <summary>
		/// Returns the type of the formatted value of the column's cells.
		/// </summary>
		protected internal virtual Type FormattedValueType
		{
			get { return typeof(string); }
		}

		/// <summary>
		/// Returns the type of the values of an unbound column.
		/// </summary>
		protected internal virtual Type DefaultValueType
		{
			get { return typeof(object); }
		}

		/// <summary>
		/// Returns the sort mode the column starts with.
		/// </summary>
		protected virtual DataGridViewColumnSortMode DefaultSortMode
		{
			get { return DataGridViewColumnSortMode.Automatic; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Creates the editor of the column.
		/// </summary>
		protected abstract EmbeddableEditorBase CreateEditor();

		/// <summary>
		/// Creates the owner of the column's editor.
		/// </summary>
		protected virtual ColumnOwner CreateOwner()
		{
			return new ColumnOwner(this);
		}

		/// <summary>
		/// Initializes the editor once it is created; the column follows the editor's value while a cell is edited.
		/// </summary>
		protected virtual void InitializeEditor()
		{
			this.editor.ValueChanged += new EventHandler(this.Editor_ValueChanged);
		}

		/// <summary>
		/// Copies the settings of another column to this one.
		/// </summary>
		protected virtual void InitializeFrom(UltraColumnBase source)
		{
		}

		/// <summary>
		/// Creates a copy of the column with its settings.
		/// </summary>
		public override object Clone()
		{
			UltraColumnBase column = (UltraColumnBase)base.Clone();
			column.InitializeFrom(this);
			return column;
		}

		/// <summary>
		/// Releases the editor and the event handlers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.HookDataGridView(null);

				if (this.editor != null)
				{
					this.editor.ValueChanged -= new EventHandler(this.Editor_ValueChanged);
					this.editor.Dispose();
				}

				if (this.events != null)
					this.events.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Puts the editor in edit mode on the cell, when <see cref="ShouldEnterEditModeResolved"/> lets it.
		/// </summary>
		protected internal virtual void PrepareForEdit(bool selectAll, UltraDataGridViewCell cell)
		{
			if (!this.ShouldEnterEditModeResolved || cell.EditorIsInEditMode)
				return;

			this.shouldEnterEditMode = false;
			this.Editor.EnterEditMode(ControlUIElement.GetElementFromCell(cell));
			this.lastEditorInEditMode = this.Editor;

			if (selectAll && this.Editor.IsInEditMode && this.Editor.SupportsSelectableText)
				this.Editor.SelectAll();
		}

		/// <summary>
		/// Called when a cell of the column has a mouse down.
		/// </summary>
		protected internal virtual void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
		}

		/// <summary>
		/// Called when a cell of the column has a key down.
		/// </summary>
		protected internal virtual void OnCellKeyDown(KeyEventArgs e, int rowIndex)
		{
			if (this.Editor.IsInEditMode)
				this.Owner.RaiseKeyDown(e);
		}

		/// <summary>
		/// Returns whether the key begins the edit of a cell: a character key without Alt or Control.
		/// </summary>
		protected internal virtual bool KeyEntersEditMode(KeyEventArgs e)
		{
			return (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z ||
				e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 ||
				e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.Divide ||
				e.KeyCode >= Keys.Oem1 && e.KeyCode <= Keys.OemBackslash) &&
				!e.Alt && !e.Control;
		}

		/// <summary>
		/// Returns whether the grid hands the key to the cell's editor rather than acting on it itself.
		/// </summary>
		protected internal virtual bool IsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			if (this.Editor.IsInEditMode)
				return this.Editor.IsInputKey(keyData);

			return dataGridViewWantsInputKey;
		}

		/// <summary>
		/// Applies the appearance of the cell (its style's colours, its selection's when selected) to the areas of its
		/// editor; a fill (a progress bar's) keeps the editor's colours.
		/// </summary>
		protected internal virtual void ResolveAppearancePhase(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea, AppearancePhase phase)
		{
			if (area == EmbeddableEditorArea.Fill)
				return;

			UltraDataGridViewCell cell = ownerContext as UltraDataGridViewCell;
			DataGridViewCellStyle style = cell != null && cell.RowIndex >= 0 ? cell.InheritedStyle : this.InheritedStyle;
			bool selected = cell != null && cell.RowIndex >= 0 && cell.Selected && !cell.EditorIsInEditMode;

			if (UltraColumnBase.ShouldSetAppearanceProp(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
			{
				appearance.BackColor = selected ? style.SelectionBackColor : style.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if (UltraColumnBase.ShouldSetAppearanceProp(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = selected ? style.SelectionForeColor : style.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Returns whether the property is requested and not set yet.
		/// </summary>
		protected internal static bool ShouldSetAppearanceProp(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags property)
		{
			return (requestedProps & property) != 0 && !appearance.HasPropertyBeenSet(property);
		}

		/// <summary>
		/// Returns the editor's element of the cell.
		/// </summary>
		protected internal EmbeddableUIElementBase GetElementFromCell(UltraDataGridViewCell cell)
		{
			if (cell == null)
				return null;

			return cell.Element ?? ControlUIElement.GetElementFromCell(cell);
		}

		/// <summary>
		/// Hands the mouse down under the cursor to the element of the cell, so the press that began the edit acts
		/// on the editor.
		/// </summary>
		protected void ProcessMouseDown(DataGridViewCell cell)
		{
			ControlUIElement.ProcessMouse(cell as UltraDataGridViewCell, true);
		}

		/// <summary>
		/// Hands the mouse up under the cursor to the element of the cell.
		/// </summary>
		protected void ProcessMouseUp(DataGridViewCell cell)
		{
			ControlUIElement.ProcessMouse(cell as UltraDataGridViewCell, false);
		}

		/// <summary>
		/// Redraws the column's cells, when it is in a grid.
		/// </summary>
		protected void SafeDirtyChildElements()
		{
			if (this.DataGridView != null && this.Index >= 0)
				this.DataGridView.InvalidateColumn(this.Index);
		}

		/// <summary>
		/// Redraws the column's cells when an appearance or value list of the column changes.
		/// </summary>
		protected void SubObjectPropChangeEventHandler(PropChangeInfo propChange)
		{
			this.SafeDirtyChildElements();
		}

		/// <summary>
		/// Follows the grid the column is added to: the grid's end of a cell's edit takes the editor out of edit mode,
		/// its keys on a cell of the column go to the column and its editor, as <see cref="IsInputKey"/> says.
		/// </summary>
		protected override void OnDataGridViewChanged()
		{
			base.OnDataGridViewChanged();
			this.HookDataGridView(this.DataGridView);
		}

		private void HookDataGridView(DataGridView dataGridView)
		{
			if (this.hookedDataGridView != null)
			{
				this.hookedDataGridView.CellEndEdit -= new DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
				this.hookedDataGridView.PreviewKeyDown -= new PreviewKeyDownEventHandler(this.DataGridView_PreviewKeyDown);
				this.hookedDataGridView.KeyDown -= new KeyEventHandler(this.DataGridView_KeyDown);
				this.hookedDataGridView.KeyPress -= new KeyPressEventHandler(this.DataGridView_KeyPress);
				this.hookedDataGridView.KeyUp -= new KeyEventHandler(this.DataGridView_KeyUp);
			}

			this.hookedDataGridView = dataGridView;

			if (dataGridView != null)
			{
				dataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
				dataGridView.PreviewKeyDown += new PreviewKeyDownEventHandler(this.DataGridView_PreviewKeyDown);
				dataGridView.KeyDown += new KeyEventHandler(this.DataGridView_KeyDown);
				dataGridView.KeyPress += new KeyPressEventHandler(this.DataGridView_KeyPress);
				dataGridView.KeyUp += new KeyEventHandler(this.DataGridView_KeyUp);
			}
		}

		private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == this.Index && this.Editor.IsInEditMode)
				this.Editor.ExitEditMode(true, false);
		}

		private bool IsCurrentColumn
		{
			get
			{
				DataGridViewCell cell = this.DataGridView != null ? this.DataGridView.CurrentCell : null;
				return cell != null && cell.ColumnIndex == this.Index;
			}
		}

		private void DataGridView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (this.IsCurrentColumn)
				e.IsInputKey = this.IsInputKey(e.KeyData, e.IsInputKey);
		}

		private void DataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.IsCurrentColumn)
				this.OnCellKeyDown(e, this.DataGridView.CurrentCell.RowIndex);
		}

		private void DataGridView_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.IsCurrentColumn && this.Editor.IsInEditMode)
				this.Owner.RaiseKeyPress(e);
		}

		private void DataGridView_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.IsCurrentColumn && this.Editor.IsInEditMode)
				this.Owner.RaiseKeyUp(e);
		}

		private void Editor_ValueChanged(object sender, EventArgs e)
		{
			UltraDataGridViewCell cell = this.Editor.ElementBeingEdited != null ? this.Editor.ElementBeingEdited.OwnerContext as UltraDataGridViewCell : null;

			if (cell == null || cell.DataGridView == null || !this.Editor.IsInEditMode)
				return;

			cell.EditingCellValueChanged = true;
			cell.DataGridView.NotifyCurrentCellDirty(true);
		}

		#endregion Methods

		#region ColumnOwner

		/// <summary>
		/// The owner of a column's editor: it answers for each cell, its owner context.
		/// </summary>
		protected internal class ColumnOwner : EmbeddableEditorOwnerBase
		{
			private UltraColumnBase column;

			/// <summary>
			/// Initializes the owner of the column's editor.
			/// </summary>
			public ColumnOwner(UltraColumnBase column)
			{
				this.column = column;
			}

			/// <summary>
			/// Returns the column.
			/// </summary>
			protected UltraColumnBase Column
			{
				get { return this.column; }
			}

			private static UltraDataGridViewCell CellOf(object ownerContext)
			{
				UltraDataGridViewCell cell = ownerContext as UltraDataGridViewCell;
				return cell != null && cell.RowIndex >= 0 && cell.DataGridView != null ? cell : null;
			}

			/// <summary>Returns the grid.</summary>
			public override Control GetControl(object ownerContext)
			{
				return this.column.DataGridView;
			}

			/// <summary>Returns the column's editor.</summary>
			public override EmbeddableEditorBase GetEditor(object ownerContext)
			{
				return this.column.Editor;
			}

			/// <summary>Returns the editor's element of the cell.</summary>
			public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
			{
				return this.column.GetElementFromCell(ownerContext as UltraDataGridViewCell);
			}

			/// <summary>Returns the cell's value; a data source's null value is null.</summary>
			public override object GetValue(object ownerContext)
			{
				UltraDataGridViewCell cell = CellOf(ownerContext);
				object value = cell != null ? cell.Value : null;
				return value is DBNull ? null : value;
			}

			/// <summary>Returns the type of the cell's values.</summary>
			public override Type GetDataType(object ownerContext)
			{
				UltraDataGridViewCell cell = CellOf(ownerContext);
				Type type = cell != null ? cell.ValueType : this.column.ValueType ?? this.column.DefaultValueType;
				return type ?? typeof(object);
			}

			/// <summary>Returns the format and format provider of the cell's style.</summary>
			public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
			{
				UltraDataGridViewCell cell = CellOf(ownerContext);
				DataGridViewCellStyle style = cell != null ? cell.InheritedStyle : this.column.InheritedStyle;
				format = string.IsNullOrEmpty(style.Format) ? null : style.Format;
				provider = style.FormatProvider;
			}

			/// <summary>Resolves the appearance of an area of the cell's element through the column.</summary>
			public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
			{
				this.column.ResolveAppearancePhase(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, AppearancePhase.Normal);
				return true;
			}

			/// <summary>The grid draws the cells' borders.</summary>
			public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
			{
				borderStyle = UIElementBorderStyle.None;
				return true;
			}

			/// <summary>Returns whether the column or cell is read only.</summary>
			public override bool IsReadOnly(object ownerContext)
			{
				UltraDataGridViewCell cell = CellOf(ownerContext);
				return this.column.ReadOnly || (cell != null && cell.ReadOnly);
			}

			/// <summary>A cell may hold no value.</summary>
			public override bool IsNullable(object ownerContext)
			{
				return true;
			}
		}

		#endregion ColumnOwner
	}
}
