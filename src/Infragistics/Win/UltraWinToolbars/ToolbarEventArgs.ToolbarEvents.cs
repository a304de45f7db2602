using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TearawayToolbarCreatedEventArgs
	/// <summary>
	/// Event args for <see cref="UltraToolbarsManager.TearawayToolbarCreated"/> events.
	/// </summary>
	public class TearawayToolbarCreatedEventArgs : ToolbarEventArgs
	{
		/// <summary>
		/// Starts as the value the caller passed in, and a handler may flip it.
		/// </summary>
		private bool destroyOnClose;

		/// <summary>
		/// Initializes a new instance of the TearawayToolbarCreatedEventArgs class.
		/// </summary>
		/// <param name="toolbar">The newly created tearaway toolbar.</param>
		/// <param name="destroyOnClose">Specifies whether to destroy the toolbar when closed.</param>
		public TearawayToolbarCreatedEventArgs(UltraToolbar toolbar, bool destroyOnClose) : base(toolbar)
		{
			this.destroyOnClose = destroyOnClose;
		}

		/// <summary>
		/// Gets or sets the destroyOnClose property that can indicate whether the newly created tearaway toolbar should be destroyed upon closing.
		/// </summary>
		public bool DestroyOnClose
		{
			get { return this.destroyOnClose; }
			set { this.destroyOnClose = value; }
		}
	}
	#endregion //TearawayToolbarCreatedEventArgs

	#region TaskPaneToolbarEventArgs
	/// <summary>
	/// Event args for the <see cref="UltraToolbarsManager.TaskPaneToolbarAdded"/> and <see cref="UltraToolbarsManager.TaskPaneToolbarRemoved"/> events.
	/// </summary>
	public class TaskPaneToolbarEventArgs : EventArgs
	{
		/// <summary>
		/// Both the Added and Removed events share this type, so the args alone do not say which
		/// change happened.
		/// </summary>
		private UltraTaskPaneToolbar taskPane;

		/// <summary>
		/// Initializes a new instance of the TaskPaneToolbarEventArgs class.
		/// </summary>
		/// <param name="toolbar">The task pane toolbar that was added or removed.</param>
		public TaskPaneToolbarEventArgs(UltraTaskPaneToolbar toolbar)
		{
			this.taskPane = toolbar;
		}

		/// <summary>
		/// Gets the UltraTaskPaneToolbar instance that was added to the collection or removed from it.
		/// </summary>
		public UltraTaskPaneToolbar TaskPaneToolbar
		{
			get { return this.taskPane; }
		}
	}
	#endregion //TaskPaneToolbarEventArgs

	#region ToolbarModifiedEventArgs
	/// <summary>
	/// Event args for the <see cref="UltraToolbarsManager.ToolbarModified"/> event.
	/// </summary>
	public class ToolbarModifiedEventArgs : ToolbarEventArgs
	{
		/// <summary>
		/// Fixed at construction; handlers cannot alter it.
		/// </summary>
		private ToolbarChangeType toolbarChangeType;

		/// <summary>
		/// Initializes a new instance of the ToolbarModifiedEventArgs class.
		/// </summary> 
		/// <param name="toolbar">The toolbar that was modified.</param>
		/// <param name="toolbarChangeType">The type of modification that was made to the toolbar.</param>
		public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType toolbarChangeType) : base(toolbar)
		{
			this.toolbarChangeType = toolbarChangeType;
		}

		/// <summary>
		/// Gets a value indicating the type of modification that was made to the toolbar.
		/// </summary>
		public ToolbarChangeType ToolbarChangeType
		{
			get { return this.toolbarChangeType; }
		}
	}
	#endregion //ToolbarModifiedEventArgs

	#region ToolbarEventArgs
	/// <summary>
	/// Base class for ToolbarsManager events associated with a specific UltraToolbar instance.
	/// </summary>
	public class ToolbarEventArgs : EventArgs
	{
		private UltraToolbar toolbar;

		/// <summary>
		/// Initializes a new instance of the ToolbarEventArgs class.
		/// </summary>
		/// <param name="toolbar">The toolbar associated with this event.</param>
		public ToolbarEventArgs(UltraToolbar toolbar)
		{
			// Stored as passed; a null toolbar is accepted and returned unchanged.
			this.toolbar = toolbar;
		}

		/// <summary>
		/// Gets the toolbar associated with this event.
		/// </summary>
		public UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}
	}
	#endregion // ToolbarEventArgs
}
