namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// WinToolbars cancelable event args for events passing a tool.
	/// </summary>
	public class CancelableToolEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Private Members

		/// <summary>
		/// The raw reference is kept; the Tool getter resolves it to the underlying tool on each
		/// read.
		/// </summary>
		private ToolBase tool;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the CancelableToolEventArgs class.
		/// </summary>
		/// <param name="tool">The tool associated with this event.</param>
		public CancelableToolEventArgs(ToolBase tool)
		{
			this.tool = tool;
		}

		#endregion // Constructor

		#region Pulbic Properties

		/// <summary>
		/// Gets the tool associated with this event.
		/// </summary>
        /// <remarks>Starting with version 13.2 of ToolbarsManager, you must use the <see cref="ToolBase.UnderlyingTool"/> reference if you need to change the properties in the event handler.</remarks>
		public ToolBase Tool
		{
			get
			{ 
				// A null tool gives null here, whereas ToolEventArgs.Tool has no such guard.
				if (this.tool == null)
					return null;

				// Handlers receive the underlying tool, so property changes made in the handler
				// land on it rather than on the instance that raised the event.
				return this.tool.UnderlyingTool;
			}
		}

		#endregion // Pulbic Properties

	}

}
