using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The arguments for the GalleryToolItemDoubleClick event.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.GalleryToolItemDoubleClick"/> event is generated when the double click on a <see cref="GalleryToolItem"/>.</p>
	/// </remarks>
	public class GalleryToolItemEventArgs : ToolEventArgs
	{
		/// <summary>
		/// Group, item and location are stored as given with no check that the item belongs to the
		/// group.
		/// </summary>
		private GalleryToolItemGroup group;
		private GalleryToolItem item;
		private GalleryArea itemLocation;

		/// <summary>
		/// Initializes a new instance of the GalleryToolItemEventArgs class.
		/// </summary>
		/// <param name="tool">The displayed gallery tool.</param>
		/// <param name="group">The group that the item belongs to.</param>
		/// <param name="item">The current item.</param>
		/// <param name="itemLocation">The area of the double-clicked item.</param>
		public GalleryToolItemEventArgs(PopupGalleryTool tool, GalleryToolItemGroup group, GalleryToolItem item, GalleryArea itemLocation) : base(tool)
		{
			this.group = group;
			this.item = item;
			this.itemLocation = itemLocation;
		}

		/// <summary>
		/// Gets the displayed <see cref="PopupGalleryTool"/>.
		/// </summary>
		public PopupGalleryTool GalleryTool
		{
			// The cast runs on the resolved underlying tool, so a tool that does not resolve to a
			// PopupGalleryTool gives null rather than an exception.
			get { return this.Tool as PopupGalleryTool; }
		}

		/// <summary>
		/// Gets the group that the item belongs to.
		/// </summary>
		public GalleryToolItemGroup Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// Gets the interacted item.
		/// </summary>
		/// <value>The <see cref="GalleryToolItem"/> that the user just clicked.</value>
		public GalleryToolItem Item
		{
			get { return this.item; }
		}

		/// <summary>
		/// Gets the area of the double-clicked item.
		/// </summary>
		/// <value>The <see cref="GalleryArea"/> where the user double-clicked.</value>
		public GalleryArea ItemLocation
		{
			get { return this.itemLocation; }
		}

		#region Base Class Override

        /// <summary>
        /// Gets the underlying ToolBase object - use GalleryTool instead as the Tool property is not used for this event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public new ToolBase Tool
		{
			// Kept callable for existing code but hidden from the editor, so GalleryTool is the
			// intended entry point.
			get { return base.Tool; }
		}

		#endregion //Base Class Override
	}
}
