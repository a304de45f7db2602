using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region Fields

		// The settings the band serializes.
		private string addButtonCaption;
		private string addButtonToolTipText;
		private bool autoPreviewEnabled;
		private string autoPreviewField;
		private int autoPreviewIndentation;
		private int autoPreviewMaxLines;
		private UltraGridCardSettings cardSettings;
		private bool cardView;
		private int colHeaderLines;
		private bool colHeadersVisible;
		internal ColumnsCollection columns;
		private ColumnFiltersCollection columnFilters;
		private ExcludeFromColumnChooser excludeFromColumnChooser;
		private bool expandable;
		private bool groupHeadersVisible;
		private GroupsCollection groups;
		private BandHeader header;
		private bool headerVisible;
		private bool hidden;
		private int indentation;
		private int indentationGroupByRow;
		private int indentationGroupByRowExpansionIndicator;
		private int levelCount;
		private int maxRows;
		private int minRows;
		private UltraGridOverride overrideObj;
		private int parentIndex = -1;
		private string rowEditTemplateControlName;
		private LabelPosition rowLayoutLabelPosition;
		private RowLayoutStyle rowLayoutStyle;
		private RowLayoutsCollection rowLayouts;
		private string scrollTipField;
		private SortedColumnsCollection sortedColumns;
		private string specialRowPromptField;
		private SummarySettingsCollection summaries;
		private string summaryFooterCaption;
		private int visiblePosition;
		private XsdConstraintFlags xsdSuppliedConstraints;

		// The band's place in its layout, its binding and its row layout containers.
		private UltraGridLayout layout;
		private UltraGridBand parentBand;
		private UltraGridColumn parentColumn;
		private BindingManagerBase bindingManager;
		private UltraGridRowEditTemplate rowEditTemplate;
		private BandReference calcReference;
		private HeadersCollection orderedColumns;
		private HeadersCollection orderedGroups;
		private HeadersCollection tabOrderedColumns;
		private LayoutContainerCalcSize layoutContainerCalcSize;
		private LayoutContainerCellArea layoutContainerCellArea;
		private LayoutContainerHeaderArea layoutContainerHeaderArea;
		private LayoutContainerCardCellArea layoutContainerCardCellArea;
		private LayoutContainerCardLabelArea layoutContainerCardLabelArea;
		private string cachedCalcReferenceName;
		private string cachedNormalizedCalcReferenceName;
		private string lastKey;

		// Cached metrics, versions and states.
		private int extent;
		private bool orderedColumnsDirty = true;
		private int cachedCardHeight;
		private int cachedRowSelectorNumberWidth;
		private bool isGroupHdrFontHeightCached;
		private int synchronizedRowHeight;
		private int allColumnsDisallowFilteringVersion;
		internal bool dontVerifyRowLayoutCache;
		private bool isColHdrFontHeightCached;
		private bool isColumnCardFontCacheDirty;
		private int cachedCardCellAreaWidth;
		private bool cachedIsFilterUIEnabled;
		private int cellAppearanceCacheVersion;
		private int groupsVersion;
		internal bool inAddNew;
		private bool isCachedContainsCheckboxOnTopOrBottomValid;
		private bool isCardCaptionFontHeightCached;
		private bool isCardLabelFontHeightCached;
		private int nextInternalFormulaColumnIndex;
		private int nextInternalFormulaSummaryIndex;
		private int columnsVersion;
		private bool hookIntoList;
		private bool orderedGroupsDirty = true;
		private int origin;
		private int rowFiltersVersion;
		private int groupByHierarchyVersion;
		private int headerCheckBoxSynchronizationVersion;
		private bool isGroupCardFontCacheDirty;
		private bool isMinRowHeightCached;
		private int mergedCellVersion;
		private bool isRowFontHeightCached;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Creates the band of the key (the name of its relation, empty for band zero) under the
		/// band of the parent index (-1 for band zero).
		/// </summary>
		internal UltraGridBand( string key, int parentIndex ) : base( key )
		{
			this.Reset( );
			this.parentIndex = parentIndex;
		}

		#endregion // Constructor

		#region Place in the layout

		/// <summary>
		/// The layout the band belongs to.
		/// </summary>
		public UltraGridLayout Layout
		{
			get { return this.layout; }
		}

		/// <summary>
		/// The band whose chaptered column holds this band's rows, null for band zero.
		/// </summary>
		public UltraGridBand ParentBand
		{
			get { return this.parentBand; }
		}

		/// <summary>
		/// The chaptered column of the parent band that holds this band's rows, null for band zero.
		/// </summary>
		public UltraGridColumn ParentColumn
		{
			get { return this.parentColumn; }
		}

		/// <summary>
		/// The index of the parent band, -1 for band zero.
		/// </summary>
		internal int ParentIndex
		{
			get { return null != this.parentBand ? this.parentBand.Index : this.parentIndex; }
		}

		/// <summary>
		/// The band's index in its layout's bands, -1 before it is added.
		/// </summary>
		public int Index
		{
			get { return null != this.PrimaryCollection ? this.PrimaryCollection.IndexOf( this ) : -1; }
		}

		/// <summary>
		/// Whether the band is band zero, the band of the data source's own rows.
		/// </summary>
		internal bool IsRootBand
		{
			get { return null == this.parentBand; }
		}

		/// <summary>
		/// The number of bands above this one.
		/// </summary>
		public int HierarchicalLevel
		{
			get { return null != this.parentBand ? this.parentBand.HierarchicalLevel + 1 : 0; }
		}

		internal void InitParent( UltraGridBand parentBand, UltraGridColumn parentColumn )
		{
			this.parentBand = parentBand;
			this.parentColumn = parentColumn;
			this.parentIndex = null != parentBand ? parentBand.Index : -1;
		}

		#endregion // Place in the layout

		#region Settings

		/// <summary>
		/// Whether the band is hidden.
		/// </summary>
		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				if ( value != this.hidden )
				{
					this.hidden = value;
					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}

		/// <summary>
		/// Whether the band is hidden, itself or with a band above it.
		/// </summary>
		internal bool HiddenResolved
		{
			get { return this.hidden || ( null != this.parentBand && this.parentBand.HiddenResolved ); }
		}

		/// <summary>
		/// The band's header.
		/// </summary>
		public BandHeader Header
		{
			get
			{
				if ( null == this.header )
					this.header = new BandHeader( this );

				return this.header;
			}
		}

		#endregion // Settings
			#region Sorted columns

		/// <summary>
		/// The columns the band's rows are sorted (and grouped) by.
		/// </summary>
		public SortedColumnsCollection SortedColumns
		{
			get
			{
				if ( null == this.sortedColumns )
					this.sortedColumns = new SortedColumnsCollection( this );

				return this.sortedColumns;
			}
		}

		/// <summary>
		/// Whether the band's rows are sorted by a column.
		/// </summary>
		internal bool HasSortedColumns
		{
			get { return null != this.sortedColumns && this.sortedColumns.Count > 0; }
		}

		/// <summary>
		/// Whether the band's rows are grouped by a column.
		/// </summary>
		internal bool HasGroupBySortColumns
		{
			get { return this.HasSortedColumns && this.sortedColumns.HasGroupByColumns; }
		}

		#endregion // Sorted columns

		#region UseRowLayoutResolved

		/// <summary>
		/// Whether the band lays its cells and headers out with the row layout (its row layout
		/// style is not None).
		/// </summary>
		internal bool UseRowLayoutResolved
		{
			get { return RowLayoutStyle.None != this.rowLayoutStyle; }
		}

		#endregion // UseRowLayoutResolved
			#region Header and level settings

		/// <summary>
		/// The number of levels the band's columns are laid out on.
		/// </summary>
		public int LevelCount
		{
			get { return this.levelCount; }
			set { this.levelCount = value; }
		}

		/// <summary>
		/// Whether the band's header is shown.
		/// </summary>
		public bool HeaderVisible
		{
			get { return this.headerVisible; }
			set { this.headerVisible = value; }
		}

		/// <summary>
		/// Whether the band's column headers are shown.
		/// </summary>
		public bool ColHeadersVisible
		{
			get { return this.colHeadersVisible; }
			set { this.colHeadersVisible = value; }
		}

		/// <summary>
		/// Whether the band's group headers are shown.
		/// </summary>
		public bool GroupHeadersVisible
		{
			get { return this.groupHeadersVisible; }
			set { this.groupHeadersVisible = value; }
		}

		/// <summary>
		/// Whether the band's rows can be expanded to show their child rows.
		/// </summary>
		public bool Expandable
		{
			get { return this.expandable; }
			set { this.expandable = value; }
		}

		/// <summary>
		/// The indentation of the band's rows from its parent band's.
		/// </summary>
		public int Indentation
		{
			get { return this.indentation; }
			set { this.indentation = value; }
		}

		#endregion // Header and level settings
	}
}
