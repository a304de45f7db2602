using System;

namespace Infragistics.Documents.Excel
{
	// The panes of a worksheet split without freezing, with the sizes of the top and left panes (twips) and the
	// first row and column each pane shows.

	/// <summary>
	/// The panes of a worksheet when they are not frozen: the scroll position of the top-left pane and, when the
	/// window is split, the size of the top and left panes and the scroll position of the others.
	/// </summary>
	public class UnfrozenPaneSettings
	{
		private int firstRowInTopPane;
		private int firstColumnInLeftPane;
		private int firstRowInBottomPane;
		private int firstColumnInRightPane;
		private int leftPaneWidth;
		private int topPaneHeight;

		internal UnfrozenPaneSettings()
		{
		}

		/// <summary>
		/// The first column shown in the left pane (the only pane when there is no split).
		/// </summary>
		public int FirstColumnInLeftPane
		{
			get { return this.firstColumnInLeftPane; }
			set { this.firstColumnInLeftPane = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// The first column shown in the right pane.
		/// </summary>
		public int FirstColumnInRightPane
		{
			get { return this.firstColumnInRightPane; }
			set { this.firstColumnInRightPane = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// The first row shown in the bottom pane.
		/// </summary>
		public int FirstRowInBottomPane
		{
			get { return this.firstRowInBottomPane; }
			set { this.firstRowInBottomPane = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// The first row shown in the top pane (the only pane when there is no split).
		/// </summary>
		public int FirstRowInTopPane
		{
			get { return this.firstRowInTopPane; }
			set { this.firstRowInTopPane = VerifyNotNegative( value ); }
		}

		internal bool HasHorizontalSplit
		{
			get { return this.topPaneHeight > 0; }
		}

		internal bool HasVerticalSplit
		{
			get { return this.leftPaneWidth > 0; }
		}

		/// <summary>
		/// The width of the left pane in twips (0: no vertical split).
		/// </summary>
		public int LeftPaneWidth
		{
			get { return this.leftPaneWidth; }
			set { this.leftPaneWidth = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// The height of the top pane in twips (0: no horizontal split).
		/// </summary>
		public int TopPaneHeight
		{
			get { return this.topPaneHeight; }
			set { this.topPaneHeight = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// Whether any value differs from the default (top-left scroll position, no split).
		/// </summary>
		internal bool HasNonDefaultValues
		{
			get
			{
				return this.firstRowInTopPane != 0 || this.firstColumnInLeftPane != 0 || this.firstRowInBottomPane != 0 ||
					this.firstColumnInRightPane != 0 || this.leftPaneWidth != 0 || this.topPaneHeight != 0;
			}
		}

		internal void InitializeFrom( UnfrozenPaneSettings source )
		{
			this.firstRowInTopPane = source.firstRowInTopPane;
			this.firstColumnInLeftPane = source.firstColumnInLeftPane;
			this.firstRowInBottomPane = source.firstRowInBottomPane;
			this.firstColumnInRightPane = source.firstColumnInRightPane;
			this.leftPaneWidth = source.leftPaneWidth;
			this.topPaneHeight = source.topPaneHeight;
		}

		internal void Reset()
		{
			this.InitializeFrom( new UnfrozenPaneSettings() );
		}

		private static int VerifyNotNegative( int value )
		{
			if ( value < 0 )
				throw new ArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_NegativePaneValue" ) );

			return value;
		}
	}
}
