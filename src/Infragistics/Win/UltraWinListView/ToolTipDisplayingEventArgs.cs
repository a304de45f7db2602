namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Provides CancelableItemEventArgs for the ToolTipDisplaying event.
	/// </summary>
	/// Objects of this type are passed to the ToolTipDisplaying event.
	public class ToolTipDisplayingEventArgs : CancelableItemEventArgs
	{
		/// <summary>
		/// A null set through the setter reads back as an empty string.
		/// </summary>
		private string toolTipText = string.Empty;
		private UltraListViewSubItemColumn subItemColumn;
		private System.Drawing.Point location = System.Drawing.Point.Empty;

		/// <summary>
		/// Initializes a new instance of the ToolTipDisplayingEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		/// <param name="toolTipText">Text that will be shown on the item.</param>
		/// <param name="subItemColumn"><see cref="SubItem"/></param>
		/// <param name="location">Location where the tooltip would be shown on the control.</param>
		/// <seealso cref="ToolTipText"/>
		/// <seealso cref="Location"/>
		public ToolTipDisplayingEventArgs(UltraListViewItem item, string toolTipText, UltraListViewSubItemColumn subItemColumn, System.Drawing.Point location) : base(item)
		{
			this.toolTipText = toolTipText;
			this.subItemColumn = subItemColumn;
			this.location = location;
		}

		/// <summary>
		/// The text in the tooltip to be displayed.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				if (null == this.toolTipText)
                    return string.Empty;

				return this.toolTipText;
			}
			set { this.toolTipText = value; }
		}

        /// <summary>
		/// Gets the reference to the subitem for which tooltip is being requested. If <see cref="IsToolTipForSubItem"/> is false then this property will return null.
		/// </summary>
        /// <seealso cref="IsToolTipForSubItem"/>
        /// 
		public Infragistics.Win.UltraWinListView.UltraListViewSubItem SubItem
		{
			get 
			{
                // Looks up the item's subitem for that column when asked, so the item must be
                // non-null whenever a column was given.
                if (null != this.subItemColumn)
                    return Item.SubItems[this.subItemColumn];

                return null;
            }
		}

		/// <summary>
		/// Returns true if the Infragistics.Win.UltraWinListView.UltraListViewSubItem SubItem property returns a reference to the subitem for 
		/// which tooltip is being requested.
		/// </summary>
		public bool IsToolTipForSubItem
		{
			get { return null != this.subItemColumn;}
		}

		/// <summary>
		/// Gets/sets the location for the tooltip. Iy can be changed to specify a new location for the tooltip.
		/// </summary>
		public System.Drawing.Point Location
		{
			// The handler can move the tooltip by setting this; callers read it back after the
			// event.
			get { return this.location; }
			set { this.location = value; }
		}
	}
}
