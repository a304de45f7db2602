using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// WinToolbars event args for the TaskPaneToolResize event.
	/// </summary>
	public class TaskPaneToolResizeEventArgs : ToolEventArgs
	{
		/// <summary>
		/// Control and content size are read-only; only NewControlSize can be changed by a handler.
		/// </summary>
		private Control control;
		private Size contentAreaSize;
		private Size newControlSize;
 
		/// <summary>
		/// Initializes a new instance of the TaskPaneToolResizeEventArgs class.
		/// </summary>
		/// <param name="tool">The TaskPaneTool containing the control that belonds to the tool experiencing the resize.</param>
		/// <param name="control">The control belonging to the tool experiencing the resize.</param>
		/// <param name="contentAreaSize">The current size of the content area of the task pane.</param>
		/// <param name="newControlSize">The resulting size of the control assuming the event is not handled in user code.</param>
		public TaskPaneToolResizeEventArgs(TaskPaneTool tool, Control control, Size contentAreaSize, Size newControlSize) : base(tool)
		{
			this.control = control;
			this.contentAreaSize = contentAreaSize;
			// This is the size the control will get unless a handler replaces it.
			this.newControlSize = newControlSize;
		}

		/// <summary>
		/// Gets the control belonging to the tool experiencing the resize.
		/// </summary>
		public Control Control { get { return this.control; } }

		/// <summary>
		/// Gets the current size of the content area of the task pane.
		/// </summary>
		public Size ContentAreaSize { get { return this.contentAreaSize; } }

		/// <summary>
		/// Gets or sets the new size of the control.
		/// </summary>
		public Size NewControlSize
		{
			get { return this.newControlSize; }
			// Not clamped to ContentAreaSize; any size a handler sets is kept as is.
			set { this.newControlSize = value; }
		}
	}
}
