using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the logical pages of a print are laid out: the page header and footer (tab-separated
	/// left, centre and right parts) with their heights, borders and appearances, the number of
	/// pages the grid's width is fitted to, and how cut columns, rows and text are printed.
	/// </summary>
	public class LogicalPageLayoutInfo
	{
		#region Member Variables

		private UltraGrid grid;
		private int fitWidthToPages;
		private string pageHeader;
		private string pageFooter;
		private int pageHeaderHeight;
		private int pageFooterHeight;
		private UIElementBorderStyle pageHeaderBorderStyle;
		private UIElementBorderStyle pageFooterBorderStyle;
		private Appearance pageHeaderAppearance;
		private Appearance pageFooterAppearance;
		private bool hasAppearanceChanged;
		private ClippingOverride clippingOverride;
		private ColumnClipMode columnClipMode;
		private ClipRowBehavior clipRowBehavior;

		/// <summary>
		/// True while the InitializeLogicalPrintPage event hands this layout to its handlers.
		/// </summary>
		internal bool InInitializePrintPageEvent;

		#endregion // Member Variables

		internal LogicalPageLayoutInfo( UltraGrid grid )
		{
			this.grid = grid;
			this.Reset();
		}

		#region Properties

		/// <summary>
		/// The number of pages the grid's width is scaled to fit; 0 prints it at its size.
		/// </summary>
		[DefaultValue( 0 )]
		public int FitWidthToPages
		{
			get { return this.fitWidthToPages; }
			set { this.fitWidthToPages = value; }
		}

		/// <summary>
		/// The page header: its left, centre and right parts separated by tabs.
		/// </summary>
		[DefaultValue( null )]
		public string PageHeader
		{
			get { return this.pageHeader; }
			set { this.pageHeader = value; }
		}

		/// <summary>
		/// The page footer: its left, centre and right parts separated by tabs.
		/// </summary>
		[DefaultValue( null )]
		public string PageFooter
		{
			get { return this.pageFooter; }
			set { this.pageFooter = value; }
		}

		/// <summary>
		/// The page header's height; -1 measures it from its text.
		/// </summary>
		[DefaultValue( -1 )]
		public int PageHeaderHeight
		{
			get { return this.pageHeaderHeight; }
			set { this.pageHeaderHeight = value; }
		}

		/// <summary>
		/// The page footer's height; -1 measures it from its text.
		/// </summary>
		[DefaultValue( -1 )]
		public int PageFooterHeight
		{
			get { return this.pageFooterHeight; }
			set { this.pageFooterHeight = value; }
		}

		/// <summary>
		/// The border style of the page header.
		/// </summary>
		public UIElementBorderStyle PageHeaderBorderStyle
		{
			get { return this.pageHeaderBorderStyle; }
			set { this.pageHeaderBorderStyle = value; }
		}

		/// <summary>
		/// The border style of the page footer.
		/// </summary>
		public UIElementBorderStyle PageFooterBorderStyle
		{
			get { return this.pageFooterBorderStyle; }
			set { this.pageFooterBorderStyle = value; }
		}

		/// <summary>
		/// The appearance of the page header.
		/// </summary>
		public Appearance PageHeaderAppearance
		{
			get
			{
				if ( null == this.pageHeaderAppearance )
				{
					this.pageHeaderAppearance = new Appearance();
					this.hasAppearanceChanged = true;
				}

				return this.pageHeaderAppearance;
			}
		}

		/// <summary>
		/// The appearance of the page footer.
		/// </summary>
		public Appearance PageFooterAppearance
		{
			get
			{
				if ( null == this.pageFooterAppearance )
				{
					this.pageFooterAppearance = new Appearance();
					this.hasAppearanceChanged = true;
				}

				return this.pageFooterAppearance;
			}
		}

		/// <summary>
		/// True once the page header's appearance was asked for, to be set.
		/// </summary>
		internal bool HasPageHeaderAppearanceBeenModified
		{
			get { return null != this.pageHeaderAppearance; }
		}

		/// <summary>
		/// True once the page footer's appearance was asked for, to be set.
		/// </summary>
		internal bool HasPageFooterAppearanceBeenModified
		{
			get { return null != this.pageFooterAppearance; }
		}

		/// <summary>
		/// True once a page header or footer appearance exists, so the pages are laid out again.
		/// </summary>
		internal bool HasAppearanceChanged
		{
			get { return this.hasAppearanceChanged; }
		}

		/// <summary>
		/// Whether printed text is clipped to its cell.
		/// </summary>
		[DefaultValue( ClippingOverride.Auto )]
		public ClippingOverride ClippingOverride
		{
			get { return this.clippingOverride; }
			set { this.clippingOverride = value; }
		}

		/// <summary>
		/// What happens to a column the page's right edge cuts through.
		/// </summary>
		[DefaultValue( ColumnClipMode.Default )]
		public ColumnClipMode ColumnClipMode
		{
			get { return this.columnClipMode; }
			set { this.columnClipMode = value; }
		}

		/// <summary>
		/// Whether a row the page's bottom edge cuts through is cut by pixels or by whole cells.
		/// </summary>
		[DefaultValue( ClipRowBehavior.Default )]
		public ClipRowBehavior ClipRowBehavior
		{
			get { return this.clipRowBehavior; }
			set { this.clipRowBehavior = value; }
		}

		#endregion // Properties

		#region Copy and Reset

		/// <summary>
		/// A copy with the same settings and appearances.
		/// </summary>
		internal LogicalPageLayoutInfo Copy()
		{
			LogicalPageLayoutInfo copy = (LogicalPageLayoutInfo)this.MemberwiseClone();
			copy.InInitializePrintPageEvent = false;

			if ( null != this.pageHeaderAppearance )
				copy.pageHeaderAppearance = (Appearance)this.pageHeaderAppearance.Clone();

			if ( null != this.pageFooterAppearance )
				copy.pageFooterAppearance = (Appearance)this.pageFooterAppearance.Clone();

			return copy;
		}

		/// <summary>
		/// Sets every setting back to its default.
		/// </summary>
		internal void Reset()
		{
			this.fitWidthToPages = 0;
			this.pageHeader = null;
			this.pageFooter = null;
			this.pageHeaderHeight = -1;
			this.pageFooterHeight = -1;
			this.pageHeaderBorderStyle = UIElementBorderStyle.Default;
			this.pageFooterBorderStyle = UIElementBorderStyle.Default;
			this.pageHeaderAppearance = null;
			this.pageFooterAppearance = null;
			this.hasAppearanceChanged = false;
			this.clippingOverride = ClippingOverride.Auto;
			this.columnClipMode = ColumnClipMode.Default;
			this.clipRowBehavior = ClipRowBehavior.Default;
			this.InInitializePrintPageEvent = false;
		}

		#endregion // Copy and Reset
	}
}
