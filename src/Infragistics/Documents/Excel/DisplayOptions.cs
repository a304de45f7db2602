using System;

namespace Infragistics.Documents.Excel
{
	// The display options of a worksheet shared by the sheet's own options and a custom view's - the view, the panes
	// (frozen or split) with the active pane and the selection of each pane, and the sheetView flags (ECMA-376 Part 1,
	// 18.3.1.87 sheetView and 18.3.1.63 outlinePr, with their defaults).
	public abstract class DisplayOptions : DisplayOptionsBase
	{
		private const int AutomaticGridlineColorIndex = 64;

		private PaneLocation activePane = PaneLocation.TopLeft;
		private WorksheetSelection selection;
		private WorksheetView view = WorksheetView.Normal;
		private bool panesAreFrozen;
		private FrozenPaneSettings frozenPaneSettings;
		private UnfrozenPaneSettings unfrozenPaneSettings;
		private bool showFormulasInCells;
		private bool showGridlines = true;
		private bool showRowAndColumnHeaders = true;
		private bool showOutlineSymbols = true;
		private bool showZeroValues = true;
		private bool showRulerInPageLayoutView = true;
		private bool showWhitespaceInPageLayoutView = true;
		private bool orderColumnsRightToLeft;
		private bool useAutomaticGridlineColor = true;
		private int gridlineColorIndex = AutomaticGridlineColorIndex;
		private ExcelDefaultableBoolean showExpansionIndicatorBelowGroupedRows = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean showExpansionIndicatorToRightOfGroupedColumns = ExcelDefaultableBoolean.Default;

		internal DisplayOptions( Worksheet worksheet )
			: base( worksheet )
		{
		}

		#region Properties

		/// <summary>
		/// The pane that has the focus.
		/// </summary>
		internal PaneLocation ActivePane
		{
			get { return this.activePane; }
			set { this.activePane = value; }
		}

		/// <summary>
		/// The frozen panes (used when <see cref="PanesAreFrozen"/> is true).
		/// </summary>
		public FrozenPaneSettings FrozenPaneSettings
		{
			get
			{
				if ( this.frozenPaneSettings == null )
					this.frozenPaneSettings = new FrozenPaneSettings();

				return this.frozenPaneSettings;
			}
		}

		/// <summary>
		/// The colour of the gridlines a file gives by its RGB value (a chart sheet's window, WINDOW2).
		/// </summary>
		internal System.Drawing.Color GridlineColor { get; set; }

		/// <summary>
		/// The index of the gridline color in the palette (64, the system color, by default).
		/// </summary>
		public int GridlineColorIndex
		{
			get { return this.gridlineColorIndex; }
			set
			{
				if ( value < 0 || AutomaticGridlineColorIndex < value )
					throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_GridlineColorIndex" ) );

				this.gridlineColorIndex = value;
			}
		}

		/// <summary>
		/// Whether any pane has a selection.
		/// </summary>
		internal bool HasSelection
		{
			get { return this.selection != null && this.selection.PaneSelections.Count > 0; }
		}

		/// <summary>
		/// Whether the columns run from right to left.
		/// </summary>
		public bool OrderColumnsRightToLeft
		{
			get { return this.orderColumnsRightToLeft; }
			set { this.orderColumnsRightToLeft = value; }
		}

		/// <summary>
		/// Whether the panes are frozen (<see cref="FrozenPaneSettings"/>) rather than split
		/// (<see cref="UnfrozenPaneSettings"/>).
		/// </summary>
		public bool PanesAreFrozen
		{
			get { return this.panesAreFrozen; }
			set { this.panesAreFrozen = value; }
		}

		/// <summary>
		/// The selected cells of each pane.
		/// </summary>
		internal WorksheetSelection Selection
		{
			get
			{
				if ( this.selection == null )
					this.selection = new WorksheetSelection();

				return this.selection;
			}
		}

		/// <summary>
		/// Whether the outline symbols of grouped rows go below the group (Default: below).
		/// </summary>
		public ExcelDefaultableBoolean ShowExpansionIndicatorBelowGroupedRows
		{
			get { return this.showExpansionIndicatorBelowGroupedRows; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.showExpansionIndicatorBelowGroupedRows = value;
			}
		}

		internal bool ShowExpansionIndicatorBelowGroupedRowsResolved
		{
			get { return this.showExpansionIndicatorBelowGroupedRows != ExcelDefaultableBoolean.False; }
		}

		/// <summary>
		/// Whether the outline symbols of grouped columns go to their right (Default: right).
		/// </summary>
		public ExcelDefaultableBoolean ShowExpansionIndicatorToRightOfGroupedColumns
		{
			get { return this.showExpansionIndicatorToRightOfGroupedColumns; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.showExpansionIndicatorToRightOfGroupedColumns = value;
			}
		}

		internal bool ShowExpansionIndicatorToRightOfGroupedColumnsResolved
		{
			get { return this.showExpansionIndicatorToRightOfGroupedColumns != ExcelDefaultableBoolean.False; }
		}

		/// <summary>
		/// Whether cells show their formulas instead of the values.
		/// </summary>
		public bool ShowFormulasInCells
		{
			get { return this.showFormulasInCells; }
			set { this.showFormulasInCells = value; }
		}

		public bool ShowGridlines
		{
			get { return this.showGridlines; }
			set { this.showGridlines = value; }
		}

		public bool ShowOutlineSymbols
		{
			get { return this.showOutlineSymbols; }
			set { this.showOutlineSymbols = value; }
		}

		public bool ShowRowAndColumnHeaders
		{
			get { return this.showRowAndColumnHeaders; }
			set { this.showRowAndColumnHeaders = value; }
		}

		public bool ShowRulerInPageLayoutView
		{
			get { return this.showRulerInPageLayoutView; }
			set { this.showRulerInPageLayoutView = value; }
		}

		public bool ShowWhitespaceInPageLayoutView
		{
			get { return this.showWhitespaceInPageLayoutView; }
			set { this.showWhitespaceInPageLayoutView = value; }
		}

		public bool ShowZeroValues
		{
			get { return this.showZeroValues; }
			set { this.showZeroValues = value; }
		}

		/// <summary>
		/// The color of the sheet's tab (the sheet's own setting).
		/// </summary>
		public WorkbookColorInfo TabColorInfo
		{
			get { return this.Sheet.TabColorInfo; }
			set { this.Sheet.TabColorInfo = value; }
		}

		/// <summary>
		/// The split panes and scroll position (used when <see cref="PanesAreFrozen"/> is false).
		/// </summary>
		public UnfrozenPaneSettings UnfrozenPaneSettings
		{
			get
			{
				if ( this.unfrozenPaneSettings == null )
					this.unfrozenPaneSettings = new UnfrozenPaneSettings();

				return this.unfrozenPaneSettings;
			}
		}

		/// <summary>
		/// Whether the gridlines have the automatic color rather than <see cref="GridlineColorIndex"/>.
		/// </summary>
		public bool UseAutomaticGridlineColor
		{
			get { return this.useAutomaticGridlineColor; }
			set { this.useAutomaticGridlineColor = value; }
		}

		/// <summary>
		/// The view the worksheet is shown in.
		/// </summary>
		public WorksheetView View
		{
			get { return this.view; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.view = value;
			}
		}

		internal Worksheet Worksheet
		{
			get { return (Worksheet)this.Sheet; }
		}

		#endregion // Properties

		#region Methods

		internal override void InitializeFrom( DisplayOptionsBase displayOptionsInternal )
		{
			base.InitializeFrom( displayOptionsInternal );

			DisplayOptions source = displayOptionsInternal as DisplayOptions;
			if ( source == null )
				return;

			this.activePane = source.activePane;
			this.selection = null;
			if ( source.HasSelection )
				this.Selection.InitializeFrom( source.selection );

			this.view = source.view;
			this.panesAreFrozen = source.panesAreFrozen;
			this.frozenPaneSettings = null;
			if ( source.frozenPaneSettings != null )
				this.FrozenPaneSettings.InitializeFrom( source.frozenPaneSettings );

			this.unfrozenPaneSettings = null;
			if ( source.unfrozenPaneSettings != null )
				this.UnfrozenPaneSettings.InitializeFrom( source.unfrozenPaneSettings );

			this.showFormulasInCells = source.showFormulasInCells;
			this.showGridlines = source.showGridlines;
			this.showRowAndColumnHeaders = source.showRowAndColumnHeaders;
			this.showOutlineSymbols = source.showOutlineSymbols;
			this.showZeroValues = source.showZeroValues;
			this.showRulerInPageLayoutView = source.showRulerInPageLayoutView;
			this.showWhitespaceInPageLayoutView = source.showWhitespaceInPageLayoutView;
			this.orderColumnsRightToLeft = source.orderColumnsRightToLeft;
			this.useAutomaticGridlineColor = source.useAutomaticGridlineColor;
			this.gridlineColorIndex = source.gridlineColorIndex;
			this.showExpansionIndicatorBelowGroupedRows = source.showExpansionIndicatorBelowGroupedRows;
			this.showExpansionIndicatorToRightOfGroupedColumns = source.showExpansionIndicatorToRightOfGroupedColumns;
		}

		protected override void ResetCore()
		{
			base.ResetCore();

			this.activePane = PaneLocation.TopLeft;
			this.selection = null;
			this.view = WorksheetView.Normal;
			this.panesAreFrozen = false;
			this.frozenPaneSettings = null;
			this.unfrozenPaneSettings = null;
			this.showFormulasInCells = false;
			this.showGridlines = true;
			this.showRowAndColumnHeaders = true;
			this.showOutlineSymbols = true;
			this.showZeroValues = true;
			this.showRulerInPageLayoutView = true;
			this.showWhitespaceInPageLayoutView = true;
			this.orderColumnsRightToLeft = false;
			this.useAutomaticGridlineColor = true;
			this.gridlineColorIndex = AutomaticGridlineColorIndex;
			this.showExpansionIndicatorBelowGroupedRows = ExcelDefaultableBoolean.Default;
			this.showExpansionIndicatorToRightOfGroupedColumns = ExcelDefaultableBoolean.Default;
		}

		/// <summary>
		/// Whether the frozen panes are worth saving (panes are frozen and rows or columns are frozen).
		/// </summary>
		internal bool ShouldSerializeFrozenPaneSettings()
		{
			return this.panesAreFrozen && this.frozenPaneSettings != null &&
				( this.frozenPaneSettings.HasHorizontalSplit || this.frozenPaneSettings.HasVerticalSplit );
		}

		/// <summary>
		/// Whether the split panes are worth saving (panes are not frozen and a value differs from the default).
		/// </summary>
		internal bool ShouldSerializeUnfrozenPaneSettings()
		{
			return !this.panesAreFrozen && this.unfrozenPaneSettings != null && this.unfrozenPaneSettings.HasNonDefaultValues;
		}

		/// <summary>
		/// Makes the selection fit the panes before it is saved: only the panes the splits make keep a selection, the
		/// active pane is one of them, and it has a selection (the top-left cell by default).
		/// </summary>
		internal void VerifySelectionInfo()
		{
			bool horizontalSplit, verticalSplit;
			if ( this.panesAreFrozen )
			{
				horizontalSplit = this.frozenPaneSettings != null && this.frozenPaneSettings.HasHorizontalSplit;
				verticalSplit = this.frozenPaneSettings != null && this.frozenPaneSettings.HasVerticalSplit;
			}
			else
			{
				horizontalSplit = this.unfrozenPaneSettings != null && this.unfrozenPaneSettings.HasHorizontalSplit;
				verticalSplit = this.unfrozenPaneSettings != null && this.unfrozenPaneSettings.HasVerticalSplit;
			}

			if ( !IsPaneShown( this.activePane, horizontalSplit, verticalSplit ) )
			{
				if ( horizontalSplit && verticalSplit )
					this.activePane = PaneLocation.BottomRight;
				else if ( horizontalSplit )
					this.activePane = PaneLocation.BottomLeft;
				else if ( verticalSplit )
					this.activePane = PaneLocation.TopRight;
				else
					this.activePane = PaneLocation.TopLeft;
			}

			WorksheetSelection selection = this.Selection;
			for ( int i = selection.PaneSelections.Count - 1; i >= 0; i-- )
			{
				if ( !IsPaneShown( selection.PaneSelections[ i ].Location, horizontalSplit, verticalSplit ) )
					selection.PaneSelections.RemoveAt( i );
			}

			if ( selection.GetSelection( this.activePane ) == null )
				selection.PaneSelections.Add( WorksheetPaneSelection.CreateDefault( this.activePane ) );
		}

		private static bool IsPaneShown( PaneLocation location, bool horizontalSplit, bool verticalSplit )
		{
			switch ( location )
			{
				case PaneLocation.TopLeft:
					return true;
				case PaneLocation.TopRight:
					return verticalSplit;
				case PaneLocation.BottomLeft:
					return horizontalSplit;
				default:
					return horizontalSplit && verticalSplit;
			}
		}

		#endregion // Methods
	}
}
