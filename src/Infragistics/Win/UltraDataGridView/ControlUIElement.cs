using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// The element of a DataGridView that holds the editors' elements of its <see cref="UltraDataGridViewCell"/>s.
	/// </summary>
	public class ControlUIElement : ControlUIElementBase
	{
		private static readonly ConditionalWeakTable<DataGridView, ControlUIElement> elements = new ConditionalWeakTable<DataGridView, ControlUIElement>();

		/// <summary>
		/// Initializes the element of the grid; the grid's own mouse handling stays with the grid.
		/// </summary>
		public ControlUIElement(DataGridView dataGridView) : base(dataGridView, new GridControlInfo(), false)
		{
		}

		/// <summary>
		/// Returns the element of the grid, creating it once.
		/// </summary>
		public static ControlUIElement FromDataGridView(DataGridView dataGridView)
		{
			return ControlUIElement.elements.GetValue(dataGridView, grid => new ControlUIElement(grid));
		}

		/// <summary>
		/// Returns the element of the cell's editor, placed over the cell's display rectangle.
		/// </summary>
		public static EmbeddableUIElementBase GetElementFromCell(UltraDataGridViewCell cell)
		{
			Rectangle bounds = cell.DataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
			bounds.Width = Math.Max(bounds.Width - 1, 0);
			bounds.Height = Math.Max(bounds.Height - 1, 0);
			return ControlUIElement.GetElementFromCell(cell, bounds);
		}

		/// <summary>
		/// Returns the element of the cell's editor, placed over the bounds.
		/// </summary>
		public static EmbeddableUIElementBase GetElementFromCell(UltraDataGridViewCell cell, Rectangle bounds)
		{
			UltraColumnBase column = (UltraColumnBase)cell.OwningColumn;
			ControlUIElement controlElement = ControlUIElement.FromDataGridView(cell.DataGridView);
			controlElement.Rect = cell.DataGridView.ClientRectangle;

			EmbeddableUIElementBase element = column.Editor.GetEmbeddableElement(controlElement, column.Owner, cell, true, true, false, false, cell.Element);
			element.Rect = bounds;
			cell.Element = element;

			// The element of the cell last placed is the one the mouse reaches.
			controlElement.ChildElements.Clear();
			controlElement.ChildElements.Add(element);
			return element;
		}

		/// <summary>
		/// Hands a press (or release) of the mouse button held down over the cell to the cell's element.
		/// </summary>
		internal static void ProcessMouse(UltraDataGridViewCell cell, bool down)
		{
			if (cell == null || cell.DataGridView == null || cell.Element == null || Control.MouseButtons == MouseButtons.None)
				return;

			Point point = cell.DataGridView.PointToClient(Control.MousePosition);

			if (!cell.Element.Rect.Contains(point))
				return;

			ControlUIElement controlElement = ControlUIElement.FromDataGridView(cell.DataGridView);
			MouseEventArgs e = new MouseEventArgs(Control.MouseButtons, 1, point.X, point.Y, 0);

			if (down)
				controlElement.ProcessMouseDown(cell.DataGridView, e);
			else
				controlElement.ProcessMouseUp(cell.DataGridView, e);
		}

		// The grid's settings for its elements: no selection manager, filters or role of its own.
		private class GridControlInfo : IUltraControl
		{
			public ISelectionManager SelectionManager { get { return null; } }
			public bool IsFlatMode { get { return false; } }
			public bool SupportThemes { get { return true; } }
			public Cursor DefaultCursor { get { return Cursors.Default; } }
			public void FireMouseEnterElement(UIElementEventArgs e) { }
			public void FireMouseLeaveElement(UIElementEventArgs e) { }
			public IUIElementDrawFilter DrawFilter { get { return null; } }
			public IUIElementCreationFilter CreationFilter { get { return null; } }
			public IUIElementCursorFilter CursorFilter { get { return null; } }
			public ComponentRole ComponentRole { get { return null; } }
		}
	}
}
