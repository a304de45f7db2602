using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The arguments for the GalleryToolFilterChange event.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.GalleryToolFilterChange"/> event is generated when the user clicks on a filter that has <see cref="GalleryToolItemGroupFilter.EventHandlingEnabled"/> set to true.</p>
	/// </remarks>
	public class GalleryToolFilterChangeEventArgs : ToolEventArgs
	{
		/// <summary>
		/// Stored as given; a null filter is not rejected.
		/// </summary>
		private GalleryToolItemGroupFilter filter;

		/// <summary>
		/// Initializes a new instance of the GalleryToolFilterChangeEventArgs class.
		/// </summary>
		/// <param name="tool">The displayed gallery tool.</param>
		/// <param name="filter">The filter that was clicked.</param>
		public GalleryToolFilterChangeEventArgs(PopupGalleryTool tool, GalleryToolItemGroupFilter filter) : base(tool)
		{
			this.filter = filter;
		}

		/// <summary>
		/// Gets the displayed <see cref="PopupGalleryTool"/>.
		/// </summary>
		public PopupGalleryTool GalleryTool
		{
			// Yields null if the base tool does not resolve to a PopupGalleryTool.
			get { return this.Tool as PopupGalleryTool; }
		}

		/// <summary>
		/// Gets the filter that was just clicked.
		/// </summary>
		/// <value>The <see cref="GalleryToolItemGroupFilter"/> that the user just clicked.</value>
		public GalleryToolItemGroupFilter Filter
		{
			get { return this.filter; }
		}

		#region Base Class Override

        /// <summary>
        /// Gets the underlying ToolBase object - use GalleryTool instead as the Tool property is not used for this event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public new ToolBase Tool
		{
			// Hidden from IntelliSense only; it still returns the underlying tool resolved by the
			// base class.
			get { return base.Tool; }
		}

		#endregion //Base Class Override
	}

}
