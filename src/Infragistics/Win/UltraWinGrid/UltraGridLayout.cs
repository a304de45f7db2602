/*
 * Holds UltraGridLayout's grid-wide settings and shared state: bands, scroll regions, editors,
 * images, cursors and the version counters that cached metrics and elements are checked against.
 * Settings are saved and loaded as SOAP XML, with the chosen property categories passed in the
 * streaming context. Painting is bracketed by InitializeDrawingFlag, which advances DrawSequence
 * and clears cached cell appearance data and, when drawing ends, the sorted bands' draw cache. The
 * caption and add-new box heights are worked out here from resolved appearance, font size, image
 * size and border thickness. Small static helpers shade colors and dispose arrays of objects.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinGrid
{
#region UltraGridLayout

	/// <summary>
	/// The UltraGridLayout object controls the overall layout of the ultraWinGrid control. 
	/// It includes all the choices the user can make about grid layout and formatting, including the scroll type that is used
	/// and whether or not rows are draggable.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(UltraGridLayout.LayoutTypeConverter))]
	public partial class UltraGridLayout : KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, ISerializable, IImageListProvider, ISupportPresets
	{
		internal const int SUMMARY_FOOTER_SHADE_AMOUNT = 20;
		private AppearanceHolder[] appearanceHolders = null;

		private UltraGridBase		grid				= null;
		private UltraGridOverride	overrideObj			= null;
		/// <summary>
		/// The band collection that the Bump*Version methods walk; each of them returns early when
		/// it is null and skips null entries, so they can be called before any binding.
		/// </summary>
		private BandsCollection		bands				= null;
		private BandsSerializer		loadedBands			= null;
		private RowsCollection		rows				= null;
		private int					bandCardViewVersion	= 0;
		private ColScrollRegionsCollection	colScrollRegions	= null;
		private RowScrollRegionsCollection	rowScrollRegions	= null;
		private ValueListsCollection		valuelists			= null;
		private AppearancesCollection		appearances			= null;
		private SelectionStrategyBase		selectionStrategyCell			= null;
		private SelectionStrategyBase		selectionStrategyRow			= null;
		private SelectionStrategyBase		selectionStrategyGroupByRow		= null;
		private SelectionStrategyBase		selectionStrategyColumn			= null;
		private UIElement					element							= null;
		private AutoFitStyle		autoFitStyle;
		private ViewStyleBase		viewStyleImpl			= null;
		private Scrollbars			scrollbars;
		private ViewStyle			viewStyle;
		private ViewStyleBand		viewStyleBand;
		private bool				snaking					= false;
		private UIElementBorderStyle	borderStyle;
		private int					interBandSpacing;
		private int					maxColScrollRegions;
		private int					maxRowScrollRegions;
		private Color				rowConnectorColor;
		private RowConnectorStyle	rowConnectorStyle;
		private TabNavigation		tabNavigation;
		private UIElementBorderStyle	borderStyleCaption;
		/// <summary>
		/// Written by the column scroll regions through BandsOverallExtent and read back from
		/// there; the layout itself only stores the value.
		/// </summary>
		private int					bandsOverallExtent		= 0;
		internal bool				synchronizedColListsDirty;	
		private int					cachedCaptionHeight		= 0;
		private int					cachedFontHeight		= 0;
		private int					cachedBaseFontHeight	= 0;

		private bool				initializingAllSubItems = false;
		private bool				scrollingColumns		= false;

		private bool				scrollColIntoViewPending	= false;
		private bool				loadedBandsApplied			= false;
		private AddNewBox			addNewBox					= null;
		private GroupByBox			groupByBox					= null;
		private bool				textControlPositionDirty	= false;
		private bool				gettingFirstCell			= false;
		private bool				togglingByKybd				= false;
		private bool				ignoreDataSourePositionChange = false;

		private int					scrollableRowCountVersion	= 0;
		/// <summary>
		/// Created on first read of ScrollBarLook and again if it has been disposed, with
		/// SubObjectPropChangeHandler hooked each time. ShouldSerializeScrollBarLook and
		/// ResetScrollBarLook treat null as "still at defaults" and never create it.
		/// </summary>
		private Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollbarLook = null;
		
		// instance cursor members
		//
		private Cursor       autoSizeCursor							= null;
		private Cursor       rowAutoSizeCursor						= null;
		private Cursor       lineUpCursor							= null;
		private Cursor       lineDownCursor							= null;

		/// <summary>
		/// Cache version counters: an element that recorded an older value rebuilds its children.
		/// BumpRowChildElementsCacheVersion raises the row counter, and BumpRowLayoutVersion also
		/// calls BumpCellChildElementsCacheVersion.
		/// </summary>
		private int			cellChildElementsCacheVersion			= 0;
		private int			rowChildElementsCacheVersion			= 0;

		private ScrollStyle		    scrollStyle;

		private bool				dontFireCellChangeEvent		 = false;

		private EditorWithMask		editorWithMask			= null;
		private EditorWithText		editorWithText			= null;
		private ColorPickerEditor	colorPickerEditor		= null;
		private CheckEditor			checkEditor				= null;
		private CheckEditor			checkEditorTriState		= null;
		private DateTimeEditor		dateTimeEditor			= null;

		private EmbeddableImageRenderer			imageRenderer			= null;

		private EmbeddableUIElementBase		    embeddableElementBeingEdited     = null;
		private RowScrollRegion             embeddableElementBeingEdited_RowScrollRegion     = null;
		private ColScrollRegion             embeddableElementBeingEdited_ColScrollRegion     = null;
		private bool						cancellingEditOperationFlag						 = false;

		private bool										forceExitEditOperationFlag		= false;

		private EmbeddableEditorBase					lastHookedEditor						= null;

		private System.ComponentModel.CancelEventHandler embeddableEditor_BeforeEnterEditModeEventHandler                   = null;
		private System.EventHandler						embeddableEditor_AfterEnterEditModeEventHandler						= null;
		private BeforeExitEditModeEventHandler			embeddableEditor_BeforeExitEditModeEventHandler						= null;		
		private System.EventHandler						embeddableEditor_AfterExitEditModeEventHandler						= null;

		private System.ComponentModel.CancelEventHandler embeddableEditor_BeforeDropDownEventHandler						= null;
		private System.EventHandler						embeddableEditor_AfterCloseupEventHandler							= null;

		private System.Windows.Forms.KeyEventHandler	embeddableEditor_KeyDownEventHandler								= null;
		private System.Windows.Forms.KeyEventHandler	embeddableEditor_KeyUpEventHandler									= null;
		private System.Windows.Forms.KeyPressEventHandler embeddableEditor_KeyPressEventHandler								= null;
		private System.EventHandler						embeddableEditor_SelectionChangedEventHandler						= null;

		/// <summary>
		/// Read-only to the rest of the grid through PriorityScrolling;
		/// ShouldSerializePriorityScrolling writes it only when true.
		/// </summary>
		private bool    priorityScrolling          = false;

		private System.Drawing.Image filterDropDownButtonImage = null;
		private System.Drawing.Image filterDropDownButtonImageActive = null;
		private System.Drawing.Image defaultActiveFilterDropDownButtonImage = null;
		/// <summary>
		/// Backs SummaryButtonImage. Assigning through SetImage does nothing when the same instance
		/// is passed; otherwise it dirties the grid element and then raises the property change.
		/// </summary>
		private System.Drawing.Image sigmaImage = null;
		private System.Drawing.Image filterDropDownButtonImageFromResource = null;
		private System.Drawing.Image sigmaImageFromResource = null;
		private System.Drawing.Image cardExpansionImage = null;
		private System.Drawing.Image cardExpansionImageInverse = null;

		private int             rowFiltersVersionNumber   = 0;
		private bool			dontUpdateWhenSelecting	  = false;

		private CancelableAutoSizeEditEventArgs lastAutoSizeEditEventArgs = null;

		// Cached last resolved cell data
		private UltraGridRow			lastResolvedCellRow					= null;
		private UltraGridColumn			lastResolvedCellColumn				= null;
		private AppearanceData			lastResolvedCellAppData;
		private AppearancePropFlags		lastResolvedCellFlags				= 0;

		private bool					lastResolvedHotTrackingRow			= false;
		private bool					lastResolvedHotTrackingCell			= false;

		private bool in_EnsureDataSourceAttached = false;
		internal bool dataSourceAttachedAtLeastOnce = false;

		private RowPropertyCategories					retainRowPropertyCategories;

		/// <summary>
		/// Raised by BumpRowLayoutVersion; row metrics cached under an older value are computed
		/// again.
		/// </summary>
		private int										rowLayoutVersion						= 0;

		private bool									isExportLayout							= false;

		private UltraGridCell							cellGoingIntoEditMode					= null;

		internal bool									goingIntoEditModeByMouse				= false;

		/// <summary>
		/// Set through UseFixedHeaders and serialized only when true.
		/// </summary>
		private bool									useFixedHeaders							= false;
		/// <summary>
		/// The four fixed header and fixed row images are serialized only when non-null; null keeps
		/// the default.
		/// </summary>
		private System.Drawing.Image					fixedHeaderOnImage						= null;
		private System.Drawing.Image					fixedHeaderOffImage						= null;
		private System.Drawing.Image					fixedHeaderOnImageFromResource			= null;
		private System.Drawing.Image					fixedHeaderOffImageFromResource			= null;
		private System.Drawing.Image					fixedRowOnImage							= null;
		private System.Drawing.Image					fixedRowOffImage						= null;

		private int										grandVerifyVersion						= 0;
		private int                                     scrollToFillVersion                     = 0;

		private bool									extractDataStructureOnly				= false;
		
		/// <summary>
		/// Exposed read-only as LoadStyle and serialized only when it differs from PreloadRows.
		/// </summary>
		private LoadStyle								loadStyle;

		private GridReference							calcReference							= null;
		private int										calcManagerNotificationsSuspended_Counter = 0;

		private UltraGridRow							storedCellValuesRow						= null;
		private Hashtable								storedCellValues						= null;

		private System.Drawing.Image defaultDataErrorImage = null;

		/// <summary>
		/// Raised by BumpFixedRowsCollectionsVersion, which also bumps the grand verify version and
		/// dirties the grid element so the fixed rows collections gather their rows again.
		/// </summary>
		private int fixedRowsCollectionsVersion = 0;

		private EmbeddableEditorBase filterOperatorEditor_AboveOperand = null;
		private EmbeddableEditorBase filterOperatorEditor_WithOperand = null;
		private ValueList filterOperatorValueListAll = null;
		private EditorWithCombo filterRowComboEditor = null;
		private EditorWithText filterRowTextEditor = null;
		private System.Drawing.Image filterClearButtonImageFromResource = null;
		private System.Drawing.Image filterRowSelectorImageFromResource = null;
		private Object[] filterRowCache = null;

		private const int FILTER_ROW_CACHE_STEP = 6;

		// Use a separate checkbox editor for filtering so the properties can be modified
		// by the user.
		//
		private CheckEditor filterRowCheckEditor = null;

		/// <summary>
		/// The new column and band load styles are set through validated setters that throw
		/// InvalidEnumArgumentException for undefined values, and are serialized only when not
		/// Show.
		/// </summary>
		private NewColumnLoadStyle newColumnLoadStyle;

		private NewBandLoadStyle newBandLoadStyle;

		private bool isApplyingLayout = false;

		private DefaultableBoolean columnChooserEnabled;

		private EmptyRowSettings emptyRowSettings = null;

		private System.Drawing.Image columnChooserButtonImageFromResource = null;

		private EmbeddableImageRenderer groupByRowImageRenderer = null;

		/// <summary>
		/// Serialized only when not Never.
		/// </summary>
		private CellHottrackInvalidationStyle cellHottrackInvalidationStyle;
        private int cacheListenerCount = 0;

		private Dictionary<UltraGridBand, CachedBandInfo> cachedBandData = null;
		private Dictionary<ChildBandsCollection, CachedChildBandsInfo> cachedChildBandsData = null;
		private Dictionary<UltraGridRow, CachedRowInfo> cachedRowData = null;
		private const int LastLayoutAppearanceIndex = 5;
		private bool isScrolling = false;
		private int columnHeaderHeightVersionNumber = 0;
		/// <summary>
		/// Serialized only when not Default.
		/// </summary>
		private DefaultableBoolean captionVisible;
		/// <summary>
		/// Null means "not set"; each clipboard string is serialized only when non-null, so an
		/// empty string is still written.
		/// </summary>
		private string clipboardCellDelimiter = null;
		private string clipboardRowSeparator = null;
		private string clipboardCellSeparator = null;
		internal bool hasColSpan = false;
		/// <summary>
		/// Serialized only when not Never.
		/// </summary>
		private AllowCardPrinting allowCardPrinting;
		private BandsCollection sortedBands = null;
		private bool isInSetCellValue = false;
		private const int SELECTION_BORDER_THICKNESS = 3;
		private const byte DEFAULT_OVERLAY_ALPHA = 21;
		private RowSelectorImageInfo rowSelectorImages = null;
		/// <summary>
		/// Both sort indicator images go through SetImage, so assigning the same instance again
		/// neither repaints nor raises a property change.
		/// </summary>
		private System.Drawing.Image sortIndicatorAscendingImage = null;
		private System.Drawing.Image sortIndicatorDescendingImage = null;
		private System.Drawing.Image asyncExportCompleteImage = null;
		private DefaultableBoolean noDataSourceMessageEnabled;
		internal bool isInInitializeFrom = false;
		private int groupHeaderHeightVersionNumber = 0;
		private RadioButtonEditor radioButtonEditor = null;
		private EmbeddableEditorOwnerBase headerEditorOwner = null;
		private EditorWithText headerEditor = null;
		private EmbeddableEditorBase lastHookedHeaderEditor = null;
		private System.ComponentModel.CancelEventHandler embeddableEditor_BeforeHeaderEnterEditModeEventHandler = null;
		private System.EventHandler embeddableEditor_AfterHeaderEnterEditModeEventHandler = null;
		private BeforeExitEditModeEventHandler embeddableEditor_BeforeHeaderExitEditModeEventHandler = null;
		private System.EventHandler embeddableEditor_AfterHeaderExitEditModeEventHandler = null;
		private System.ComponentModel.CancelEventHandler embeddableEditor_BeforeHeaderDropDownEventHandler = null;
		private System.EventHandler embeddableEditor_AfterHeaderCloseupEventHandler = null;
		private System.EventHandler embeddableEditor_HeaderSelectionChangedEventHandler = null;

		internal const int DEFAULT_UNSCALED_ROW_SELECTOR_WIDTH = 19;
		internal const int DEFAULT_UNSCALED_GROUP_EXPANSIONINDICATOR_PADDING = 2;
		internal const int DEFAULT_UNSCALED_PRE_ROW_SELECTOR_WIDTH = 19;
		internal const int DEFAULT_UNSCALED_ROW_SUMMARIES_BUTTON_ELEMENT_WIDTH = 13;
		internal const int DEFAULT_UNSCALED_FILTER_DROPDOWN_BUTTON_ELEMENT_WIDTH = 13;
		internal const int DEFAULT_UNSCALED_SWAP_DROPDOWN_BUTTON_ELEMENT_WIDTH = 13;
		internal const int DEFAULT_UNSCALED_FIXED_HEADER_INDICATOR_BUTTON_ELEMENT_WIDTH = 11;
		internal const int DEFAULT_UNSCALED_SORT_INDICATOR_ELEMENT_WIDTH = 13;
		internal const int DEFAULT_UNSCALED_SORT_INDICATOR_ELEMENT_HEIGHT = 13;
		internal const int DEFAULT_UNSCALED_HEADER_BUTTON_PADDING = 2;
		internal const int DEFAULT_UNSCALED_EXPANSION_INDICATOR_WIDTH = 9;
		internal const int DEFAULT_UNSCALED_GROUPBYROW_EXPANSION_INDICATOR_WIDTH = 11;
		internal const int DEFAULT_UNSCALED_GROUPBYROW_EXPANSION_INDICATOR_SPACING = 2;
		internal const int DEFAULT_UNSCALTED_GROUPBYROW_INDENT = 15;
		internal const int DEFAULT_UNSCALED_ADDROW_INDICATOR_EXTENT = 12;
		internal const int DEFAULT_UNSCALED_ACTIVEROW_INDICATOR_EXTENT = 12;
		internal const int DEFAULT_UNSCALED_DAATCHANGED_INDICATOR_EXTENT = 12;
		internal const int DEFAULT_UNSCALED_DATA_ERROR_ICON_DEFAULT_WIDTH = 16;
		internal const int DEFAULT_UNSCALED_DATA_ERROR_ICON_DEFAULT_HEIGHT = 16;
		internal const int DEFAULT_UNSCALED_DATA_ERROR_ICON_DEFAULT_PADDING = 2;

		private UltraGridCellProxy activeProxy = null;
		private bool drawing = false;
		private Hashtable multiCastAppearances = null;
		private SubObjectPropChangeEventHandler multicastAppearancePropChangeHandler = null;
		/// <summary>
		/// Held as object so that null can mean "no override". NewColumnLoadStyleInEffect and
		/// NewBandLoadStyleInEffect use the stored value only when it really is the matching enum;
		/// otherwise they fall back to the public property.
		/// </summary>
		internal object newColumnLoadStyleOverride = null;
		internal object newBandLoadStyleOverride = null;
		private UltraGridRow initializeRowSuspendedFor = null;
		private List<UltraGridRow> initializeRowSuspendedFor_List = null;
		private ActionHistory actionHistory = null;
		private bool useOptimizedDataResetMode = false;

		private BandExpansionIndicators bandExpansionIndicators = BandExpansionIndicators.None;

		#region XML Serialization

		#region LoadFromXml
		/// <summary>
		/// Loads settings from an XML file into the UltraGrid
		/// </summary>
		/// <param name="stream">Stream that contains XML data to be loaded into the Layout</param>
		public void LoadFromXml( Stream stream )
		{
			// Loads every property category.
			this.LoadFromXml( stream,  PropertyCategories.All );
		}

		/// <summary>
		/// Loads settings from an XML file into the UltraGrid
		/// </summary>
		/// <param name="filename">Name of the source file that contains the XML data</param>
		public void LoadFromXml( string filename )
		{
			// The file must already exist, because FileMode.Open throws otherwise; the finally
			// block closes the stream even when loading throws.
			FileStream input = new FileStream( filename, FileMode.Open, FileAccess.Read );
			try
			{
				this.LoadFromXml( input );
			}
			finally
			{
				input.Close();
			}
		}

		/// <summary>
		/// Loads settings from an XML file into the Layout
		/// </summary>
		/// <param name="stream">Stream that contains XML data</param>
		/// <param name="propertyCategories">Categories of properties to be loaded into the Layout</param>
		public void LoadFromXml( Stream stream, PropertyCategories propertyCategories )
		{
			// An unreadable stream is rejected before the formatter is created, so nothing in the
			// layout is touched.
			if ( ! stream.CanRead )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_181"),  SR.GetString("LE_ArgumentException_334") );

			// The property categories travel as the streaming context's additional state, where
			// deserialization code can read which categories were asked for. The Simple assembly
			// format names assemblies without version or key, so a saved stream is not bound to
			// one exact assembly identity.
			SoapFormatter formatter = new SoapFormatter( null, new StreamingContext( StreamingContextStates.Persistence, propertyCategories ) );
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			// LoadHelper receives the stream, the categories and the prepared formatter, and does
			// the actual reading.
			this.LoadHelper( stream, propertyCategories, formatter );
		}

		/// <summary>
		/// Loads settings from an XML file into the Layout
		/// </summary>
		/// <param name="filename">Name of the source file that contains the XML data</param>
		/// <param name="propertyCategories">Categories of properties to be loaded into the Layout</param>
		public void LoadFromXml( string filename, PropertyCategories propertyCategories )
		{
			FileStream input = new FileStream( filename, FileMode.Open, FileAccess.Read );
			try
			{
				this.LoadFromXml( input, propertyCategories );
			}
			finally
			{
				input.Close();
			}
		}
		#endregion // LoadFromXml

		#region SaveAsXml
		/// <summary>
		/// Saves layout settings from UltraGrid to the specified stream as XML data
		/// </summary>
		/// <param name="stream">A Stream object that receives the XML representation of the UltraGrid's Layout settings</param>
		public void SaveAsXml( Stream stream )
		{
			this.SaveAsXml( stream, PropertyCategories.All );
		}

		/// <summary>
		/// Saves layout settings from UltraGrid to the specified file as XML data
		/// </summary>
		/// <param name="filename">Name of the destination file, overwritten if it already exists, for the XML data</param>
		public void SaveAsXml( string filename )
		{
			// FileMode.Create creates the file or truncates an existing one, so earlier contents
			// are lost even if saving then fails.
			FileStream output = new FileStream( filename, FileMode.Create, FileAccess.Write );
			try
			{
				this.SaveAsXml( output, PropertyCategories.All );
			}
			finally
			{
				output.Close();
			}
		}

		/// <summary>
		/// Saves layout settings from UltraGrid to the specified stream as XML data
		/// </summary>
		/// <param name="stream">A Stream object that receives the XML representation of the UltraGrid's Layout settings</param>
		/// <param name="propertyCategories">The category of properties to be saved from the UltraGrid to the XML file.</param>
		public void SaveAsXml( Stream stream, PropertyCategories propertyCategories )
		{
			// Checked before EnsureDataSourceAttached runs, so a read-only stream fails without
			// attaching any data source.
			if ( ! stream.CanWrite )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_181"),  SR.GetString("LE_ArgumentException_183") );

			// Force any lazy data sources to be attached before doing the serialization
			//
			this.EnsureDataSourceAttached();         
			// Uses the same formatter setup as LoadFromXml, so what is saved here with a set of
			// categories can be read back with the same categories.
			SoapFormatter formatter = new SoapFormatter( null, new StreamingContext( StreamingContextStates.Persistence, propertyCategories ) );
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			// Serializes this layout object as the graph root.
			formatter.Serialize( stream,  this );
		}

		/// <summary>
		/// Saves layout settings from UltraGrid to the specified file as XML data that conforms to the UltraGrid XML schema.
		/// </summary>
		/// <param name="filename">Name of the destination file, overwritten if it already exists, for the XML data</param>
		/// <param name="propertyCategories">Categories of properties to be saved from the UltraGrid to the XML file.</param>
		public void SaveAsXml( string filename, PropertyCategories propertyCategories )
		{
			FileStream output = new FileStream( filename, FileMode.Create, FileAccess.Write );
			try
			{
				this.SaveAsXml( output, propertyCategories );
			}
			finally
			{
				output.Close();
			}
		}
		#endregion // SaveAsXml
		#endregion // XML Serialization

		internal bool IsScrolling
		{
			get { return this.isScrolling; }
			set { this.isScrolling = value; }
		}

		internal UltraGridCellProxy ActiveProxy
		{
			get
			{
				return this.activeProxy; 
			}

			set
			{ 
				// Assigning the proxy that is already active returns at once.
				if ( this.activeProxy == value)
					return;

				this.activeProxy = value;
			}
		}

		/// <summary>
		/// Indicates whether the UltraGrid is in the process of drawing.
		/// </summary>
		[ Browsable(false)]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden)]
		public bool IsDrawing
		{
			get { return this.drawing; }
		}

		internal int DrawSequence
		{
			get { return this.drawSequence; }
		}

		/// <summary>
		/// Called with true when painting begins and false when it ends. Each call advances
		/// drawSequence, so a value recorded during one paint never equals the value seen during
		/// the next.
		/// </summary>
		internal void InitializeDrawingFlag ( bool newState )
		{
			// Incremented on entry and on exit alike, so one paint moves the counter by two.
			this.drawSequence++;

			drawing = newState;

			// Also clear the tracking cache
			//
			this.DirtyCachedCellAppearanceData();

			// The sorted bands' draw cache is cleared only at the end of a paint, so it lasts for
			// the whole pass.
			if ( ! newState )
				this.SortedBands.ClearDrawCache();
		}

		#region AutoSizeCursor

		internal Cursor AutoSizeCursor 
		{
			get
			{
				if (autoSizeCursor==null)
				{
                    // Each cursor is built once per layout instance from a resource looked up
                    // relative to UltraGridLayout's namespace. The stream is closed right after
                    // the Cursor is constructed from it.
                    System.IO.Stream cur1Stream = typeof(UltraGridLayout).Module.Assembly.GetManifestResourceStream(typeof(UltraGridLayout), "AutoSize.cur");
					autoSizeCursor = new System.Windows.Forms.Cursor(cur1Stream);
                    cur1Stream.Close();
				}

				return autoSizeCursor;
			}
		}
		#endregion AutoSizeCursor
		#region RowAutoSizeCursor

		internal Cursor RowAutoSizeCursor 
		{
			get
			{
				if ( null == rowAutoSizeCursor )
				{
                    System.IO.Stream cur1Stream = typeof(UltraGridLayout).Module.Assembly.GetManifestResourceStream(typeof(UltraGridLayout), "RowAutoSize.cur");
					rowAutoSizeCursor = new System.Windows.Forms.Cursor(cur1Stream);
					cur1Stream.Close();
				}

				return rowAutoSizeCursor;
			}
		}
		#endregion RowAutoSizeCursor

		#region LineDownCursor

		internal Cursor LineDownCursor 
		{
			get
			{
				if (lineDownCursor == null)
				{
                    System.IO.Stream cur1Stream = typeof(UltraGridLayout).Module.Assembly.GetManifestResourceStream(typeof(UltraGridLayout), "LineDown.cur");
					lineDownCursor = new System.Windows.Forms.Cursor(cur1Stream);
					cur1Stream.Close();
				}

				return lineDownCursor;
			}
		}

		#endregion LineDownCursor
		#region LineUpCursor

		internal Cursor LineUpCursor
		{
			get
			{
				if (lineUpCursor == null)
				{
                    System.IO.Stream cur1Stream = typeof(UltraGridLayout).Module.Assembly.GetManifestResourceStream(typeof(UltraGridLayout), "LineUp.cur");
					lineUpCursor = new System.Windows.Forms.Cursor(cur1Stream);
					cur1Stream.Close();
				}
				return lineUpCursor;
			}
		}
		#endregion LineUpCursor

		#region GetImageListFromParent
		// Implement this interface method since the layout encapsulates the
		// resolve chain of getting an image list
		//
		ImageList IImageListProvider.ImageList
		{
			get
			{
				// With no grid attached there is no image list to resolve.
				if ( this.grid == null )
					return null;

				return this.grid.ImageList;
			}
		}
		#endregion GetImageListFromParent 

		private int maxBandDepth = 100;
		private int maxBandDepthCurrentlyEnforced = 100;
		private int columnScrollbarSmallChange = 30;

		private UseScrollWindow useScrollWindow = UseScrollWindow.Both;

		private ScrollBounds scrollBounds = ScrollBounds.ScrollToLastItem;

		internal Infragistics.Win.AppStyling.StylePropertyCache propertyCache = new Infragistics.Win.AppStyling.StylePropertyCache( 89 );

		internal bool needToVerifyColSpan = true;

		internal int sortedBandsVersion		= int.MinValue;

		private System.Drawing.Color selectionOverlayColor = System.Drawing.Color.Empty;
		private System.Drawing.Color selectionOverlayBorderColor = System.Drawing.Color.Empty;
		private int selectionOverlayBorderThickness = -1;

		private System.Drawing.Color defaultSelectedBackColor = System.Drawing.SystemColors.Highlight;

		private System.Drawing.Color defaultSelectedForeColor = System.Drawing.SystemColors.HighlightText;

		private bool allowCancelAsyncExport = true;

		private string noDataSourceMessageText = string.Empty;

		private bool showDeleteRowsPrompt = true;

		private int drawSequence = 1;

		internal System.Drawing.Rectangle lastPaintRect = System.Drawing.Rectangle.Empty;

		/// <summary>
		/// Creates a new instance of the UltraGridLayout class.
		/// </summary>
		public UltraGridLayout()
		{
			// The parameterless constructor and the keyed one run the same two steps; the keyed
			// one also passes its key to the base class.
			synchronizedColListsDirty = true;

			// make instance of Reset
			this.Reset();
        }

		/// <summary>
		/// Creates a new instance of the UltraGridLayout class with the specified key.
		/// </summary>
		/// <param name="key">The key of the new layout object</param>		
		public UltraGridLayout( string key ) : base ( key )
		{
			this.synchronizedColListsDirty	= true;

			// make instance of Reset
			this.Reset();
		}

		/// <summary>
		/// Disposes the non-null items in index order. A null or empty array does nothing, and null
		/// entries are skipped, so callers may pass partly filled arrays.
		/// </summary>
		internal static void DisposeObjects( IDisposable[] objectsToDispose )
		{
			if ( null == objectsToDispose )
				return;

			if ( 0 == objectsToDispose.Length )
				return;

			for ( int i = 0; i < objectsToDispose.Length; i++ )
			{
				if ( null != objectsToDispose[i] )
					objectsToDispose[i].Dispose( );
			}
		}

		/// <summary>
		/// indicates if scrolling of columns is in progress.
		/// </summary>
		internal bool ScrollingColumns
		{
			get
			{
				return this.scrollingColumns;
			}
			set
			{
				if ( this.scrollingColumns != value )
				{
					this.scrollingColumns = value;
				}
			}
		}

		/// <summary>
		/// indicates if if internal methods such as Renderer.InitializeGrid are being run.
		/// </summary>
		/// <remarks>
		/// used when the value of the control's DataSource property is set.
		/// </remarks>
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool InitializingAllSubItems
		{
			get
			{
				return this.initializingAllSubItems;
			}
		}

		#region IgnoreDataSourePositionChange

		internal bool IgnoreDataSourePositionChange
		{
			get
			{
				return this.ignoreDataSourePositionChange;
			}
			set
			{
				if ( this.ignoreDataSourePositionChange != value )
				{
					this.ignoreDataSourePositionChange = value;
				}
			}
		}

		#endregion // IgnoreDataSourePositionChange

		/// <summary>
		/// Returns true if the layout has a specified background image.
		/// </summary>
		internal bool HasBackgroundImage 
		{
			get
			{
				// Only the layout's own appearance is checked, and only after HasAppearance; an
				// image with zero width or height counts as no background.
				if ( this.HasAppearance )
				{
					AppearanceData appData = this.Appearance.Data;

					System.Drawing.Image image = appData.ImageBackground;

					if ( null != image && image.Height > 0 && image.Width > 0 )
							return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Returns if the active background scrollable.
		/// </summary>
		internal bool IsBackgroundScrollable( bool vertical ) 
		{	        
			// Both or Vertical.
			//
			if ( vertical )
			{
				// Vertical scrolling needs Both or VerticalOnly and horizontal needs Both or
				// HorizontalOnly. For example, HorizontalOnly makes the vertical check return
				// false here before any appearance is looked at.
				if ( UseScrollWindow.Both != UseScrollWindow && UseScrollWindow.VerticalOnly != UseScrollWindow )
					return false;
			}
			else
			{
				if ( UseScrollWindow.Both != UseScrollWindow && UseScrollWindow.HorizontalOnly != UseScrollWindow )
					return false;
			}
	        
			// The data area element can switch off window scrolling by itself, whatever
			// UseScrollWindow says.
			if ( null != this.DataAreaElement && this.DataAreaElement.dontUseUseScrollWindow )
				return false;

			//  Check the control's appearance.
			//
			if ( this.HasAppearance && ! GridUtils.IsBackgroundScrollable( this.Appearance ) )
				return false;

			//  Check the empty area appearance.
			//
			if ( this.HasEmptyRowSettings
				&& this.EmptyRowSettings.ShowEmptyRows
				&& this.EmptyRowSettings.HasEmptyAreaAppearance
				&& ! GridUtils.IsBackgroundScrollable( this.EmptyRowSettings.EmptyAreaAppearance ) )
				return false;

			return true;
		}

		#region UseScrollWindow
		/// <summary>
		/// Determines whether the image is scrolled along with the text when the control is scrolled
		/// </summary>
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UseScrollWindow UseScrollWindow 
		{
			get { return this.useScrollWindow; }

			set
			{
				if ( value != this.useScrollWindow )
				{
					// Validation runs only when the value changes, and the property change is
					// raised only after the new value is stored.
					if ( !System.Enum.IsDefined( typeof(UseScrollWindow), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("UseScrollWindow", (int)value, typeof(UseScrollWindow));

					this.useScrollWindow = value;

					this.NotifyPropChange( PropertyIds.UseScrollWindow );
				}

			}
		}
		/// <summary>
		/// Written only when the value is not Both, the value ResetUseScrollWindow restores.
		/// </summary>
		internal bool ShouldSerializeUseScrollWindow()
		{
			return ! ( UseScrollWindow.Both == this.useScrollWindow );
		}

		internal void ResetUseScrollWindow()
		{
			this.UseScrollWindow = UseScrollWindow.Both;
		}
		#endregion UseScrollWindow
		#region CachedCaptionHeight

		internal int CachedCaptionHeight
		{
			get
			{
				// Zero doubles as "not yet computed", so a caption that works out to zero height
				// is measured again on every read.
				if ( 0 == cachedCaptionHeight )
				{
					// Only font and image properties are resolved, because they are the only ones
					// the height below depends on.
					ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(UltraGridLayout),
						AppearancePropFlags.FontName |
						AppearancePropFlags.ImageHAlign |
						AppearancePropFlags.ImageVAlign |
						AppearancePropFlags.Image |
						AppearancePropFlags.ImageAlpha |

						AppearancePropFlags.FontBold |
						AppearancePropFlags.FontItalic |
						AppearancePropFlags.FontUnderline |
						AppearancePropFlags.FontStrikeout |
						AppearancePropFlags.FontSize );

					context.IsCaption = true;
					AppearanceData appData = new AppearanceData();

					System.Drawing.Size imgSize = new Size( 0, 0);
					string caption = this.grid.Text;
	    					
					this.ResolveAppearance(ref appData, ref context );
					
					System.Drawing.Image image;

					if ( null != appData.Image )
					{
						// The image is resolved against the grid's image list; its height gets one
						// extra pixel for clipping.
						image = appData.GetImage( this.Grid.ImageList );
						if ( null != image )
						{
							imgSize = image.Size;

							// add one for clippping
							//
							imgSize.Height += 1;
						}
					}

					// With the image centered above or below the text, image and text heights add
					// up. Example: a 16 px image becomes 17, plus a 13 px font plus 4 gives 34. In
					// any other placement the larger of text+4 and the image wins: max(17, 17) =
					// 17.
					if ( ( appData.ImageVAlign == VAlign.Top || appData.ImageVAlign == VAlign.Bottom ) && appData.ImageHAlign == HAlign.Center )
					{
						// only wrapped text with centered image pads header to top or bottom
						//
						this.cachedCaptionHeight = imgSize.Height;

						if ( caption != null )
						{
							Size fontSize = this.CalculateFontSize( ref appData, caption );
							cachedCaptionHeight	+= fontSize.Height;

							if ( 0 != cachedCaptionHeight )
							{
								// Increase the height by 4 to make it more readable.
								//
								cachedCaptionHeight += 4;
							}
						}
					}
					else
					{
						if ( caption != null )
						{
							Size fontSize = this.CalculateFontSize( ref appData, caption );
							cachedCaptionHeight	= fontSize.Height;

							if ( 0 != cachedCaptionHeight )
							{
								// Increase the height by 4 to make it more readable.
								//
								cachedCaptionHeight	+= 4;
							}
						}

						if ( imgSize.Height > cachedCaptionHeight )
							cachedCaptionHeight	= imgSize.Height;
					}
				}

				if (0 != cachedCaptionHeight)
				{
					// Borders on both sides are added on every read and never stored in the cache.
					// Example: a cached 34 with a border thickness of 1 returns 36.
					return this.cachedCaptionHeight + ( 2 * (GetBorderThickness(this.BorderStyleCaption)));
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion CachedCaptionHeight
                 
		#region ActiveRow

		/// <summary>
		/// Returns the active row or null if there is no active row.
		/// </summary>
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraGridRow ActiveRow
		{
			get
			{
				if ( this.grid == null )
					return null;

				return this.grid.ActiveRow;
			}
		}

		#endregion // ActiveRow

		#region ActiveCell

		/// <summary>
		/// Returns the active cell or null if there is no active cell.
		/// </summary>
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal UltraGridCell ActiveCell
		{
			get
			{
				UltraGrid g = this.grid as UltraGrid;

				if ( g == null )
					return null;

				return g.ActiveCell;
			}	
		}

		#endregion // ActiveCell

		#region ActiveRowInternal

		internal UltraGridRow ActiveRowInternal
		{
			get
			{
				if ( this.grid == null )
					return null;

				return this.grid.ActiveRowInternal;
			}
		}

		#endregion // ActiveRowInternal

		#region ActiveCellInternal

		internal UltraGridCell ActiveCellInternal
		{
			get
			{
				UltraGrid g = this.grid as UltraGrid;

				if ( g == null )
					return null;

				return g.ActiveCellInternal;
			}	
		}

		#endregion // ActiveCellInternal

		#region AddNewBoxMaxHeight

		internal int AddNewBoxMaxHeight
		{
			get
			{
				// A hidden add-new box takes no height at all.
				if (this.AddNewBox.Hidden)
				{
					return 0;
				}
				else
				{
					Size promptSize		= this.AddNewBox.PromptSize;
					int  prompHeight	= promptSize.Height;
					int	 tempView       = 0;
					// One button row: button height plus 3 plus twice the button border thickness.
					// Example: a 20 px button with thickness 1 gives 25, and a 15 px prompt is
					// raised to 25.
					int rowHeight = this.addNewBox.ButtonHeight + 3 + 2 * (this.GetButtonThickness (this.addNewBox.GetButtonStyleResolved (null)));

					if (prompHeight < rowHeight)
					{
						prompHeight = rowHeight;
					}

				
					if ( SortedBands != null )
					{
						UltraGridBand lastVisiableBand = null;

						// The Full style stacks one row per visible band, after a start of max(8,
						// prompt - row) + 8, which is 16 in the example. Any other style returns
						// at once: max(25, 4) + 2 × border + 4.
						if (AddNewBox.Style == AddNewBoxStyle.Full )
							tempView = Math.Max (8, prompHeight - rowHeight) + 8;
						else
						{
							tempView = Math.Max (2, prompHeight - rowHeight) + 2;

							return Math.Max( prompHeight, tempView ) + 2 * GetBorderThickness( this.addNewBox.BorderStyle ) + 4;
						}

						// Bands are walked in SortedBands order and hidden ones are skipped. The
						// first visible band adds a row (16 + 25 = 41). A band deeper than the
						// previous visible one adds 8 (49). A band at the same or a shallower
						// level adds a row plus 6 (80).
						for ( int i = 0; i < SortedBands.Count; i ++ )
						{
							UltraGridBand curBand = SortedBands[i];
							if ( curBand.Hidden == false )
							{
								int curBandHierarchicalLevel = curBand.HierarchicalLevel;
	    							
								if ( lastVisiableBand == null )
								{
									tempView += rowHeight;
								}
								else
								{
									if ( curBandHierarchicalLevel <= lastVisiableBand.HierarchicalLevel )
										tempView += rowHeight	+ 6;
									else
										tempView += 8;
								}

								lastVisiableBand = curBand;
							}
						}
					}
					// The taller of the prompt and the stacked rows wins, plus border thickness on
					// both sides: max(25, 80) + 2 × border.
					return Math.Max( prompHeight, tempView ) + 2 * GetBorderThickness( this.addNewBox.BorderStyle );
				}
			}
		}

		#endregion AddNewBoxMaxHeight

		/// <summary>
		/// Each RGB channel is reduced by byAmount and clamped to 0–255, while alpha is kept as it
		/// was. Example: R = 10 darkened by 20 gives 0.
		/// </summary>
		internal static Color DarkenColor ( Color color, int byAmount)
		{
			//Based off Shared library code.  We do this rather then call StandardColors to
			//keep the transparency of the color.
			return Color.FromArgb(color.A, Math.Min(255, Math.Max(0, color.R - byAmount)), Math.Min(255, Math.Max(0, color.G - byAmount)), Math.Min(255, Math.Max(0, color.B - byAmount)));
		}

		// Shades a color by a certain amount.
		//
		internal static Color GetColorShade( System.Drawing.Color color, int byAmount )
		{
			// Lightens unless any channel would pass 255, then darkens instead. Example: (250,
			// 100, 100) shaded by 20 overflows on red, so it darkens to (230, 80, 80), while (100,
			// 100, 100) lightens to (120, 120, 120).
			return byAmount + color.R > 255 || byAmount + color.B > 255 || byAmount + color.G > 255
				? DarkenColor( color, byAmount )
				: LightenColor( color, byAmount );
		}

		internal static Color LightenColor ( Color color, int byAmount)
		{
			// Lightening is darkening by the negated amount, so it uses the same clamping and
			// keeps alpha the same way.
			return DarkenColor ( color, -byAmount );
		}
	}
	#endregion UltraGridLayout
}
