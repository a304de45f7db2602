namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A logical page of a print: its first row, how far that row is scrolled, the page layout it
	/// is printed with and the height its rows leave unused.
	/// </summary>
	public class LogicalPageInfo
	{
		private UltraGridRow firstRow;
		private LogicalPageLayoutInfo logicalPageLayoutInfo;
		private int scrollOffset;
		private int unusedDataHeight;

		internal LogicalPageInfo( UltraGridRow firstRow, LogicalPageLayoutInfo logicalPageLayoutInfo, int scrollOffset )
		{
			this.firstRow = firstRow;
			this.logicalPageLayoutInfo = logicalPageLayoutInfo;
			this.scrollOffset = scrollOffset;
		}

		/// <summary>
		/// The first row printed on the page.
		/// </summary>
		public UltraGridRow FirstRow
		{
			get { return this.firstRow; }
		}

		/// <summary>
		/// The page layout the page is printed with.
		/// </summary>
		public LogicalPageLayoutInfo LogicalPageLayoutInfo
		{
			get { return this.logicalPageLayoutInfo; }
		}

		/// <summary>
		/// How far, in pixels, the first row is scrolled up out of the page.
		/// </summary>
		public int ScrollOffset
		{
			get { return this.scrollOffset; }
		}

		/// <summary>
		/// The height, in pixels, below the page's last row.
		/// </summary>
		internal int UnusedDataHeight
		{
			get { return this.unusedDataHeight; }
			set { this.unusedDataHeight = value; }
		}
	}
}
