using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		private bool alwaysSerializeBandsAndColumns = false;
		private bool forceSerialization = false;

		#region Caption and column chooser

		/// <summary>
		/// Whether the grid shows its caption; Default lets the grid decide from its text.
		/// </summary>
		public DefaultableBoolean CaptionVisible
		{
			get { return this.captionVisible; }
			set
			{
				if ( value != this.captionVisible )
				{
					if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException( "CaptionVisible", (int)value, typeof( DefaultableBoolean ) );

					this.captionVisible = value;

					// The caption takes its height from the data area.
					this.DirtyGridElement( true );
					this.NotifyPropChange( PropertyIds.CaptionVisible );
				}
			}
		}

		/// <summary>
		/// Whether the user can show the column chooser; Default lets the grid decide.
		/// </summary>
		public DefaultableBoolean ColumnChooserEnabled
		{
			get { return this.columnChooserEnabled; }
		}

		#endregion // Caption and column chooser

		#region Printing and serialization

		/// <summary>
		/// Whether a printed layout shows its card view bands as cards.
		/// </summary>
		public AllowCardPrinting AllowCardPrinting
		{
			get { return this.allowCardPrinting; }
		}

		/// <summary>
		/// Whether the bands and their columns are serialized even when none of their settings
		/// differs from its default.
		/// </summary>
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool AlwaysSerializeBandsAndColumns
		{
			get { return this.alwaysSerializeBandsAndColumns; }
			set { this.alwaysSerializeBandsAndColumns = value; }
		}

		/// <summary>
		/// Whether the layout is serialized even when none of its settings differs from its
		/// default.
		/// </summary>
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ForceSerialization
		{
			get { return this.forceSerialization; }
			set { this.forceSerialization = value; }
		}

		#endregion // Printing and serialization

		#region Clipboard

		/// <summary>
		/// The text between two cells of a row copied to the clipboard: the setting, else a tab.
		/// </summary>
		internal string ClipboardCellSeparatorResolved
		{
			get { return null != this.clipboardCellSeparator ? this.clipboardCellSeparator : "\t"; }
		}

		/// <summary>
		/// The text between two rows copied to the clipboard: the setting, else a line break.
		/// </summary>
		internal string ClipboardRowSeparatorResolved
		{
			get { return null != this.clipboardRowSeparator ? this.clipboardRowSeparator : "\r\n"; }
		}

		/// <summary>
		/// The text a cell's text copied to the clipboard is enclosed in: the setting, else none.
		/// </summary>
		internal string ClipboardCellDelimiterResolved
		{
			get { return null != this.clipboardCellDelimiter ? this.clipboardCellDelimiter : string.Empty; }
		}

		#endregion // Clipboard

		#region Scroll regions

		/// <summary>
		/// Whether the column scroll regions were created.
		/// </summary>
		internal bool ColScrollRegionsAllocated
		{
			get { return null != this.colScrollRegions; }
		}

		/// <summary>
		/// The width of the box the column scroll regions are split with, left of the horizontal
		/// scroll bar.
		/// </summary>
		internal int ColScrollRegionSplitBoxWidthResolved
		{
			get { return this.AdjustForTouchMode( DpiUtilities.ConvertToScaledDpi( this.grid, 6 ) ); }
		}

		/// <summary>
		/// The width of the bar between two column scroll regions.
		/// </summary>
		internal int ColScrollRegionSplitterBarWidthResolved
		{
			get { return this.AdjustForTouchMode( DpiUtilities.ConvertToScaledDpi( this.grid, 4 ) ); }
		}

		/// <summary>
		/// The border of the bars between the scroll regions.
		/// </summary>
		internal UIElementBorderStyle BorderStyleSplitter
		{
			get { return UIElementBorderStyle.RaisedSoft; }
		}

		/// <summary>
		/// How far a click on an arrow of a column scroll region's scroll bar scrolls, in pixels.
		/// </summary>
		public int ColumnScrollbarSmallChange
		{
			get { return this.columnScrollbarSmallChange; }
		}

		#endregion // Scroll regions

		#region Resolved defaults

		/// <summary>
		/// When the cells under the mouse are drawn again as it moves over them.
		/// </summary>
		internal CellHottrackInvalidationStyle CellHottrackInvalidationStyleResolved
		{
			get { return this.cellHottrackInvalidationStyle; }
		}

		/// <summary>
		/// The color of the line after the fixed cells of a band that does not set its own: the
		/// layout's override's, else gray.
		/// </summary>
		internal Color FixedCellSeparatorColorDefault
		{
			get
			{
				if ( null != this.overrideObj && this.overrideObj.ShouldSerializeFixedCellSeparatorColor( ) )
					return this.overrideObj.FixedCellSeparatorColor;

				return Color.Gray;
			}
		}

		/// <summary>
		/// Which index of a row its formulas refer to, for a band that does not set its own: the
		/// layout's override's, else the row's index in its rows.
		/// </summary>
		internal FormulaRowIndexSource FormulaRowIndexSourceDefault
		{
			get
			{
				if ( null != this.overrideObj && this.overrideObj.ShouldSerializeFormulaRowIndexSource( ) )
					return this.overrideObj.FormulaRowIndexSource;

				return FormulaRowIndexSource.RowIndex;
			}
		}

		#endregion // Resolved defaults

		#region EmptyRowSettings

		/// <summary>
		/// Whether the empty row settings were created.
		/// </summary>
		internal bool HasEmptyRowSettings
		{
			get { return null != this.emptyRowSettings; }
		}

		#endregion // EmptyRowSettings
	}
}
