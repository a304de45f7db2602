using System;

namespace Infragistics.Documents.Excel
{
	// The panes of a worksheet with frozen rows and columns.

	/// <summary>
	/// The frozen panes of a worksheet: the number of rows and columns frozen at the top and left, and the first row
	/// and column shown in the scrolling panes.
	/// </summary>
	public class FrozenPaneSettings
	{
		private int frozenRows;
		private int frozenColumns;
		private int firstRowInBottomPane;
		private int firstColumnInRightPane;
		private bool keepSplitIfRemoveFreeze;

		internal FrozenPaneSettings()
		{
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
		/// The number of columns frozen at the left.
		/// </summary>
		public int FrozenColumns
		{
			get { return this.frozenColumns; }
			set { this.frozenColumns = VerifyNotNegative( value ); }
		}

		/// <summary>
		/// The number of rows frozen at the top.
		/// </summary>
		public int FrozenRows
		{
			get { return this.frozenRows; }
			set { this.frozenRows = VerifyNotNegative( value ); }
		}

		internal bool HasHorizontalSplit
		{
			get { return this.frozenRows > 0; }
		}

		internal bool HasVerticalSplit
		{
			get { return this.frozenColumns > 0; }
		}

		/// <summary>
		/// Whether the panes stay split when the freeze is removed (pane state frozenSplit).
		/// </summary>
		internal bool KeepSplitIfRemoveFreeze
		{
			get { return this.keepSplitIfRemoveFreeze; }
			set { this.keepSplitIfRemoveFreeze = value; }
		}

		internal void InitializeFrom( FrozenPaneSettings source )
		{
			this.frozenRows = source.frozenRows;
			this.frozenColumns = source.frozenColumns;
			this.firstRowInBottomPane = source.firstRowInBottomPane;
			this.firstColumnInRightPane = source.firstColumnInRightPane;
			this.keepSplitIfRemoveFreeze = source.keepSplitIfRemoveFreeze;
		}

		internal void Reset()
		{
			this.InitializeFrom( new FrozenPaneSettings() );
		}

		private static int VerifyNotNegative( int value )
		{
			if ( value < 0 )
				throw new ArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_NegativePaneValue" ) );

			return value;
		}
	}
}
