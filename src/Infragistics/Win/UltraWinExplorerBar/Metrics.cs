namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The metrics of an explorer bar: those of its group headers, its items and its navigation pane,
	/// each created on first use, and the width of its border.
	/// </summary>
	internal class Metrics
	{
		private UltraExplorerBar explorerBar;
		private HeaderMetrics header;
		private ItemMetrics item;
		private NavigationPaneMetrics navigationPane;

		internal Metrics(UltraExplorerBar explorerBar)
		{
			this.explorerBar = explorerBar;
		}

		internal HeaderMetrics Header
		{
			get
			{
				if (null == this.header)
					this.header = new HeaderMetrics(this.explorerBar);

				return this.header;
			}
		}

		internal ItemMetrics Item
		{
			get
			{
				if (null == this.item)
					this.item = new ItemMetrics(this.explorerBar);

				return this.item;
			}
		}

		internal NavigationPaneMetrics NavigationPane
		{
			get
			{
				if (null == this.navigationPane)
					this.navigationPane = new NavigationPaneMetrics(this.explorerBar);

				return this.navigationPane;
			}
		}

		/// <summary>
		/// The width of the control's border, as its border style draws it.
		/// </summary>
		internal int BorderWidth
		{
			get { return DrawUtility.CalculateBorderWidths(this.explorerBar.BorderStyleResolved, System.Windows.Forms.Border3DSide.All).Left; }
		}

		/// <summary>
		/// Drops the cached metrics of the headers, items and navigation pane.
		/// </summary>
		internal void ResetCachedMetrics()
		{
			if (null != this.header)
				this.header.ResetCachedMetrics();

			if (null != this.item)
				this.item.ResetCachedMetrics();

			if (null != this.navigationPane)
				this.navigationPane.ResetCachedMetrics();
		}
	}
}
