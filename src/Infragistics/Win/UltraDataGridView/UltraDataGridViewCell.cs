using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// The cell of an <see cref="UltraColumnBase"/>: the column's editor draws it and edits its value in place.
	/// </summary>
	public class UltraDataGridViewCell : DataGridViewCell, IDataGridViewEditingCell
	{
		#region Members

		private EmbeddableUIElementBase element;
		private bool editingCellValueChanged;

		#endregion Members

		#region Properties

		/// <summary>
		/// Returns the column of the cell.
		/// </summary>
		private UltraColumnBase Column
		{
			get { return this.OwningColumn as UltraColumnBase; }
		}

		/// <summary>
		/// The editor's element of the cell, once the cell is drawn or edited.
		/// </summary>
		internal EmbeddableUIElementBase Element
		{
			get { return this.element; }
			set { this.element = value; }
		}

		/// <summary>
		/// Returns whether the column's editor is in edit mode on this cell.
		/// </summary>
		public bool EditorIsInEditMode
		{
			get
			{
				UltraColumnBase column = this.Column;

				return column != null && column.Editor.IsInEditMode && column.Editor.ElementBeingEdited != null &&
					column.Editor.ElementBeingEdited.OwnerContext == this;
			}
		}

		/// <summary>
		/// The cell is edited by its column's editor, not by an editing control.
		/// </summary>
		public override Type EditType
		{
			get { return null; }
		}

		/// <summary>
		/// Returns the type of the cell's formatted value, as its column gives it.
		/// </summary>
		public override Type FormattedValueType
		{
			get
			{
				UltraColumnBase column = this.Column;
				return column != null ? column.FormattedValueType : typeof(string);
			}
		}

		/// <summary>
		/// Gets or sets the type of the cell's value; a cell of an unbound column without one takes the column's
		/// default value type.
		/// </summary>
		public override Type ValueType
		{
			get
			{
				UltraColumnBase column = this.Column;
				Type type = base.ValueType;
				return type == null && column != null ? column.DefaultValueType : type;
			}
			set { base.ValueType = value; }
		}

		#endregion Properties

		#region IDataGridViewEditingCell

		/// <summary>
		/// Gets the formatted value of the cell being edited.
		/// </summary>
		public object EditingCellFormattedValue
		{
			get { return this.GetEditingCellFormattedValue(DataGridViewDataErrorContexts.Formatting); }
			set { }
		}

		/// <summary>
		/// Gets or sets whether the value was changed in the editor since the edit began.
		/// </summary>
		public bool EditingCellValueChanged
		{
			get { return this.editingCellValueChanged; }
			set { this.editingCellValueChanged = value; }
		}

		/// <summary>
		/// Returns the editor's text (or, for a column whose formatted values are not text, its value).
		/// </summary>
		public object GetEditingCellFormattedValue(DataGridViewDataErrorContexts context)
		{
			UltraColumnBase column = this.Column;

			if (!this.EditorIsInEditMode)
				return this.FormattedValue;

			if (this.FormattedValueType == typeof(string))
				return column.Editor.CurrentEditText;

			return column.Editor.Value;
		}

		/// <summary>
		/// Puts the column's editor in edit mode on the cell.
		/// </summary>
		public void PrepareEditingCellForEdit(bool selectAll)
		{
			this.editingCellValueChanged = false;

			UltraColumnBase column = this.Column;

			if (column != null)
				column.PrepareForEdit(selectAll, this);
		}

		#endregion IDataGridViewEditingCell

		#region Methods

		// The unshared cell of the row: the owner context of the column's editor.
		private UltraDataGridViewCell CellAt(int rowIndex)
		{
			if (rowIndex == this.RowIndex || rowIndex < 0 || this.DataGridView == null)
				return this;

			return this.DataGridView.Rows[rowIndex].Cells[this.ColumnIndex] as UltraDataGridViewCell ?? this;
		}

		/// <summary>
		/// Returns the value as the column's editor shows it.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			UltraColumnBase column = this.Column;

			if (column == null)
				return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

			if (value is DBNull)
				value = null;

			if (this.FormattedValueType != typeof(string))
				return value;

			return column.Editor.DataValueToText(value, column.Owner, this.CellAt(rowIndex), true) ?? string.Empty;
		}

		/// <summary>
		/// Returns the value of the cell's edit: the editor's value converted to the cell's value type; a value the
		/// editor or the type refuses throws a FormatException, which the grid reports as a data error.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (!this.EditorIsInEditMode)
				return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);

			UltraColumnBase column = this.Column;
			string errorMessage;

			if (!column.Editor.IsValidValue(out errorMessage))
				throw new FormatException(errorMessage);

			bool isValidConversion;
			object value = column.Editor.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, out isValidConversion, column.Owner, this);

			if (!isValidConversion)
				throw new FormatException(errorMessage);

			return value ?? cellStyle.DataSourceNullValue;
		}

		/// <summary>
		/// Draws the borders of the cell, and the cell through the element of the column's editor.
		/// </summary>
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if ((paintParts & DataGridViewPaintParts.Border) != 0)
				this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

			UltraColumnBase column = this.Column;

			if (column == null || rowIndex < 0)
				return;

			Rectangle borders = this.BorderWidths(advancedBorderStyle);
			Rectangle bounds = new Rectangle(cellBounds.X + borders.X, cellBounds.Y + borders.Y,
				cellBounds.Width - borders.X - borders.Width, cellBounds.Height - borders.Y - borders.Height);

			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;

			EmbeddableUIElementBase cellElement = ControlUIElement.GetElementFromCell(this.CellAt(rowIndex), bounds);
			cellElement.Draw(graphics, Rectangle.Intersect(clipBounds, bounds), false, AlphaBlendMode.Standard);
		}

		/// <summary>
		/// Hands the mouse down to the column.
		/// </summary>
		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			base.OnMouseDown(e);

			UltraColumnBase column = this.Column;

			if (column != null)
				column.OnCellMouseDown(e);
		}

		/// <summary>
		/// Returns whether the key begins the cell's edit, as the column says.
		/// </summary>
		public override bool KeyEntersEditMode(KeyEventArgs e)
		{
			UltraColumnBase column = this.Column;
			return column != null && column.KeyEntersEditMode(e);
		}

		#endregion Methods
	}
}
