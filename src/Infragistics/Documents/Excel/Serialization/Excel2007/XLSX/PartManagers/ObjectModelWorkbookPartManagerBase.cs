/*
 * Reads and writes the workbook part of a spreadsheet package, mapping its XML onto the Workbook
 * object model. When loading, the constructor registers one static callback per element name. The
 * workbook element pushes the Workbook onto the part manager's context stack, and each later
 * callback fetches it from there, returning early if it is absent. Saving runs in two stages.
 * SaveCore first creates every dependent part (connections, pivot cache definitions, sheets,
 * styles, theme, shared strings, external links, VBA) and records the pivot cache relationship ids
 * in _pivotCacheRIds. SaveWorkbookElement then writes the workbook XML, which refers to those
 * parts by relationship id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using System.Linq;
using PartAndContentType = System.Tuple<System.Uri, string>;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal abstract class ObjectModelWorkbookPartManagerBase : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.WorkbookPartManagerBase
	{

		/// <summary>
		/// Maps each pivot cache definition to the relationship id returned when its part was
		/// created in SaveCore; SavePivotCacheElement reads it back while writing the workbook XML,
		/// so it must be filled before SaveWorkbookElement runs.
		/// </summary>
		private Dictionary<RoundTripControlData, string> _pivotCacheRIds;
    #region Constructor

    /// <summary>
    /// Each registration ties a SpreadsheetML element name to the static method that maps it onto
    /// the object model; the 2009 names cover slicer caches and the extension-list pivot caches.
    /// </summary>
    protected ObjectModelWorkbookPartManagerBase() :
      base( )
    {
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_bookViews, LoadBookViewsElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_calcPr, LoadCalcPrElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_customWorkbookView, LoadCustomWorkbookViewElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_customWorkbookViews, LoadCustomWorkbookViewsElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_ext, LoadExtElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_externalReference, LoadExternalReferenceElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_externalReferences, LoadExternalReferencesElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_extLst, LoadExtLstElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_fileSharing, LoadFileSharingElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_pivotCache, LoadPivotCacheElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_pivotCaches, LoadPivotCachesElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_sheet, LoadSheetElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_sheets, LoadSheetsElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_workbook, LoadWorkbookElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_workbookPr, LoadWorkbookPrElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_workbookProtection, LoadWorkbookProtectionElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.EName_workbookView, LoadWorkbookViewElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetML2009Main.EName_slicerCache, LoadSlicerCacheElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetML2009Main.EName_slicerCaches, LoadSlicerCachesElement, true );
      this.RegisterOnElementLoadedCallback( SpreadsheetML2009Main.EName_pivotCaches, LoadPivotCaches2009Element, true );
      // The defined-names element callbacks are shared with other part managers, so they are
      // registered through a common helper instead of here.
      ObjectModelCommonPartHelpers.RegisterDefinedNamesElementCallbacks( this );
    }

    #endregion //Constructor

    #region Base Class Overrides - Not Publicly Exposed

    #region CreateTargetLoadPriorityDictionary

    /// <summary>
    /// Ranks the theme, styles and shared strings part managers with 0, 1 and 2 for the base
    /// class's load ordering of target parts.
    /// </summary>
    public override Dictionary<Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase, int> CreateTargetLoadPriorityDictionary()
    {
      var dictionary = new Dictionary<PartManagerBase, int>();
      dictionary.Add( ObjectModelThemePartManager.DocumentInstance, 0 );
      dictionary.Add( ObjectModelStylesPartManager.Instance, 1 );
      dictionary.Add( ObjectModelSharedStringsPartManager.Instance, 2 );
      return dictionary;
    }

    #endregion //CreateTargetLoadPriorityDictionary

    #region LoadCore

    /// <summary>
    /// Runs the base load, then notifies the load manager once it finishes that workbook-wide
    /// settings have been read, and passes the base result through unchanged.
    /// </summary>
    protected override WorkItem<object> LoadCore()
    {
      var result = base.LoadCore();
      return
        result.Then( () =>
        {
          ExcelDocumentManager.LoadManager.OnAfterLoadGlobalSettings();
          return result.GetResult();
        } );
    }

    #endregion //LoadCore

    #region SaveCore

    /// <summary>
    /// The steps are chained so each runs after the previous one completes; every part the workbook
    /// XML refers to is created before SaveWorkbookElement runs at the end.
    /// </summary>
    protected override WorkItem SaveCore( object context )
    {
      var documentManager = this.ExcelDocumentManager;
      var saveManager = documentManager.SaveManager;
      var workbook = saveManager.Workbook;

      // A new map is made on every save, so relationship ids from an earlier save are not reused.
      this._pivotCacheRIds = new Dictionary<RoundTripControlData, string>();

      return
        Async.If( workbook.ExternalConnectionsCache != null, () => documentManager.CreatePart( ObjectModelConnectionsPartManager.Instance ) )
        .Then( () => Async.ForEach( workbook.GetPivotCaches(), p => this.SavePivotCacheElement_1stPass(p) ) )
        .Then( () => Async.ForEach( workbook.GetPivotCaches2009(), p => this.SavePivotCacheElement2009_1stPass(p) ) )
        .Then( () => Async.ForEach( saveManager.Sheets, sheet =>
          {
            // Only worksheets and chartsheets get their own part; any other sheet type returns
            // null, so no part is created for it.
            if ( sheet.Type == SheetType.Worksheet )
              return documentManager.CreatePart( ObjectModelWorksheetPartManager.Instance, sheet );
            else if ( sheet.Type == SheetType.Chartsheet )
              return documentManager.CreatePart( ObjectModelChartsheetPartManager.Instance, sheet );
            else
              return null;
          } ) )
        .Then<PartAndContentType>( () => documentManager.CreatePart( ObjectModelStylesPartManager.Instance ) )
        .Then<PartAndContentType>( () => documentManager.CreatePart( ObjectModelThemePartManager.DocumentInstance ) )
        .Then( () => Async.If( saveManager.TotalSharedStringCount != 0, () => documentManager.CreatePart( ObjectModelSharedStringsPartManager.Instance ) ) )
        .Then( () => Async.ForEach( saveManager.ExternalReferences.Keys, workbookRef =>
          {
            // The current workbook appears among the external references but gets no external link
            // part.
            if ( workbookRef is CurrentWorkbookReference )
              return null;

            // Each other external workbook gets its own link part, which SaveWorkbookElement later
            // finds through the workbook part's relationships.
            return documentManager.CreatePart( ObjectModelExternalLinkPartManager.Instance, workbookRef );
          } ) )
        .Then( () => Async.If( workbook.VBAData2007 != null, () => documentManager.CreatePart( ObjectModelVbaProjectPartManager.Instance ) ) )

        .Then( () => this.SaveWorkbookElement( saveManager ) );
    }
    /// <summary>
    /// First pass for a regular pivot cache: creates its definition part and stores the returned
    /// relationship id (Item2 of the result) under the cache's definition data; Dictionary.Add
    /// throws if the same definition data is added twice.
    /// </summary>
    private WorkItem SavePivotCacheElement_1stPass(PivotCacheInfo pivotCache)
    {
      return this.ExcelDocumentManager.CreatePart( ObjectModelPivotCacheDefinitionPartManager.Instance, pivotCache.PivotCacheDefinitionData )
        .Then( t => this._pivotCacheRIds.Add( pivotCache.PivotCacheDefinitionData, t.GetResult().Item2 ) );
      
    }
    /// <summary>
    /// Same as SavePivotCacheElement_1stPass, applied to the caches held in the 2009 extension
    /// list; both write into the same map.
    /// </summary>
    private WorkItem SavePivotCacheElement2009_1stPass(PivotCacheInfo pivotCache)
    {
      return this.ExcelDocumentManager.CreatePart( ObjectModelPivotCacheDefinitionPartManager.Instance, pivotCache.PivotCacheDefinitionData )
        .Then( t => this._pivotCacheRIds.Add( pivotCache.PivotCacheDefinitionData, t.GetResult().Item2 ) );

    }

	#endregion //SaveCore

	#endregion //Base Class Overrides - Not Publicly Exposed

	#region Base Class Overrides - Publicly Exposed

	#region ShouldBeLoadedBeforeTarget

	/// <summary>
	/// The workbook part is loaded before any worksheet or chartsheet part; every other target
	/// defers to the base rule.
	/// </summary>
	public override bool ShouldBeLoadedBeforeTarget( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase targetPartManagerPrototype )
		{
			if ( targetPartManagerPrototype is ObjectModelWorksheetPartManager ||
				targetPartManagerPrototype is ObjectModelChartsheetPartManager )
			{
				return true;
			}

			return base.ShouldBeLoadedBeforeTarget( targetPartManagerPrototype );
		}

		#endregion //ShouldBeLoadedBeforeTarget

		#region ShouldLoadChildren

		/// <summary>
		/// For an ext element, children are loaded only when its uri is one of the two values that
		/// the save methods write for pivot caches and slicer caches; any other extension is
		/// skipped along with its children.
		/// </summary>
		public override bool ShouldLoadChildren( string strictElementName )
		{
			if ( strictElementName == SpreadsheetMLMain.EName_ext )
			{
				string uri;
				SpreadsheetMLMain.ReadExtElement( this, out uri );

				// These are the same uri strings that SaveExtElement_SlicerCaches and
				// SaveExtElement_PivotCaches write, so the data this class saves can be read back.
				if ( uri == "{BBE1A952-AA13-448e-AADC-164F8A28A991}" || // Slicer Caches
					uri == "{876F7934-8845-4945-9796-88D515C7AA90}" ) // Pivot Caches
				{
					return true;
				}

				return false;
			}

			// Elements other than ext keep the base class's rule.
			return base.ShouldLoadChildren( strictElementName );
		}

		#endregion //ShouldLoadChildren

		#endregion //Base Class Overrides - Publicly Exposed

		#region Parse Callbacks

		#region LoadBookViewsElement

		/// <summary>
		/// Nothing to read on bookViews itself; its child workbookView has its own callback.
		/// </summary>
		private static void LoadBookViewsElement( XmlPartManagerBase partManager )
		{
		}

		#endregion //LoadBookViewsElement

		#region LoadCalcPrElement

		/// <summary>
		/// Only some calcPr attributes are mapped; calcId, fullCalcOnLoad, calcCompleted and the
		/// concurrency values are read and then ignored.
		/// </summary>
		private static void LoadCalcPrElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			uint? calcId;
			ST_CalcMode calcMode;
			bool fullCalcOnLoad;
			ST_RefMode refMode;
			bool enableIterativeCalc;
			uint maxRecursionIterations;
			double maxChangeInIteration;
			bool fullPrecCalc;
			bool calcCompleted;
			bool recalcBeforeSave;
			bool concurrentCalc;
			uint? concurrentManualCount;
			bool? forceFullCalc;

			SpreadsheetMLMain.ReadCalcPrElement( partManager, out calcId, out calcMode, out fullCalcOnLoad, out refMode,
				out enableIterativeCalc, out maxRecursionIterations, out maxChangeInIteration,
				out fullPrecCalc, out calcCompleted, out recalcBeforeSave, out concurrentCalc, out concurrentManualCount, out forceFullCalc );

			workbook.CalculationMode = XlsxUtilities.ToCalculationMode( calcMode );
			workbook.CellReferenceMode = XlsxUtilities.ToCellReferenceMode( refMode );
			workbook.IterativeCalculationsEnabled = enableIterativeCalc;
			// The unsigned attribute values are cast straight to int.
			workbook.MaxRecursionIterations = (int)maxRecursionIterations;
			workbook.MaxChangeInIteration = maxChangeInIteration;
			// fullPrecCalc true selects calculation with real cell values, and false selects
			// calculation with displayed values.
			workbook.Precision = fullPrecCalc ? Infragistics.Documents.Excel.Precision.UseRealCellValues : Infragistics.Documents.Excel.Precision.UseDisplayedCellValues;
			workbook.RecalculateBeforeSave = recalcBeforeSave;
		}

		#endregion //LoadCalcPrElement

		#region LoadCustomWorkbookViewElement

		/// <summary>
		/// Depends on LoadCustomWorkbookViewsElement having pushed the workbook's
		/// CustomViewCollection onto the context stack; without it the element is skipped.
		/// </summary>
		private static void LoadCustomWorkbookViewElement( XmlPartManagerBase partManager )
		{
			var customViews = partManager.ContextStack.Get<CustomViewCollection>();
			if ( customViews == null ) return;

			string name;
			ST_Guid guid;
			uint activeSheetId;
			uint windowWidth;
			uint windowHeight;
			bool autoUpdate;
			uint? mergeInterval;
			bool changesSavedWin;
			bool onlySync;
			bool personalView;
			bool includePrintSettings;
			bool includeHiddenRowsColsAndSheets;
			bool maximized;
			bool minimized;
			bool showHorizontalScroll;
			bool showVerticalScroll;
			bool showSheetTabs;
			int xWindow;
			int yWindow;
			uint tabRatio;
			bool showFormulaBar;
			bool showStatusBar;
			ST_Comments showComments;
			ST_Objects showObjects;

			SpreadsheetMLMain.ReadCustomWorkbookViewElement( partManager,
				out name, out guid, out activeSheetId, out windowWidth, out windowHeight, out autoUpdate,
				out mergeInterval, out changesSavedWin, out onlySync, out personalView, out includePrintSettings,
				out includeHiddenRowsColsAndSheets, out maximized, out minimized, out showHorizontalScroll, out showVerticalScroll,
				out showSheetTabs, out xWindow, out yWindow, out tabRatio, out showFormulaBar, out showStatusBar,
				out showComments, out showObjects );

			// Views are matched by guid, so a second element with the same guid updates the
			// existing view instead of adding a duplicate.
			var customView = customViews[guid];
			if ( customView == null )
			{
				// A view that does not exist yet is created for this workbook, given the read
				// guid, and added before its settings are applied.
				customView = new Excel.CustomView( customViews.Workbook, true, true );
				customView.Id = guid;
				customViews.Add( customView );
			}

			var windowOptions = customView.WindowOptions;
			customView.Name = name;
			customView.SetSavePrintOptions( includePrintSettings );
			customView.SetSaveHiddenRowsAndColumns( includeHiddenRowsColsAndSheets );

			windowOptions.Maximized = maximized;
			// Scroll bars are reset before the flags are combined; for example,
			// showHorizontalScroll true and showVerticalScroll false gives Horizontal only.
			windowOptions.ScrollBars = Excel.ScrollBars.None;
			if ( showHorizontalScroll )
				windowOptions.ScrollBars |= Excel.ScrollBars.Horizontal;

			if ( showVerticalScroll )
				windowOptions.ScrollBars |= Excel.ScrollBars.Vertical;

			windowOptions.TabBarVisible = showSheetTabs;

			// Custom view bounds are kept in pixels, while the main workbook view uses twips.
			windowOptions.BoundsInPixels = Utilities.CreateRectangle( xWindow, yWindow, (int)windowWidth, (int)windowHeight );
			windowOptions.TabBarWidth = (int)tabRatio;
			customView.WindowOptions.SelectedWorksheetTabId = (int)activeSheetId;
			windowOptions.ShowFormulaBar = showFormulaBar;
			windowOptions.ShowStatusBar = showStatusBar;
			windowOptions.ObjectDisplayStyle = XlsxUtilities.ToObjectDisplayStyle( showObjects );
		}

		#endregion //LoadCustomWorkbookViewElement

		#region LoadCustomWorkbookViewsElement

		/// <summary>
		/// Pushes the workbook's custom view collection so the customWorkbookView children can find
		/// it.
		/// </summary>
		private static void LoadCustomWorkbookViewsElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			partManager.ContextStack.Push( workbook.CustomViews );
		}

		#endregion //LoadCustomWorkbookViewsElement

		#region LoadExtElement

		/// <summary>
		/// The uri is read only to consume the element's attributes; whether its children are
		/// processed is decided in ShouldLoadChildren.
		/// </summary>
		private static void LoadExtElement( XmlPartManagerBase partManager )
		{
			string uri;
			SpreadsheetMLMain.ReadExtElement( partManager, out uri );

			// Do nothing. We only get here to handle children of this element.
		}

		#endregion //LoadExtElement

		#region LoadExternalReferenceElement

		/// <summary>
		/// Resolves the r:id to the data object of the related part and appends it to the load
		/// manager's ordered list, so the references keep the order in which they appear in the
		/// XML.
		/// </summary>
		private static void LoadExternalReferenceElement( XmlPartManagerBase partManager )
		{
			string externalReferenceRId;
			SpreadsheetMLMain.ReadExternalReferenceElement( partManager, out externalReferenceRId );

			var xlsxDocumentManager = GetExcelDocumentManager( partManager );
			var workbookReference = xlsxDocumentManager.GetRelationshipDataFromActivePart( externalReferenceRId ) as WorkbookReferenceBase;
			xlsxDocumentManager.LoadManager.OrderedExternalReferences.Add( workbookReference );
		}

		#endregion //LoadExternalReferenceElement

		#region LoadExternalReferencesElement

		/// <summary>
		/// The container has no data of its own; each child externalReference is handled
		/// separately.
		/// </summary>
		private static void LoadExternalReferencesElement( XmlPartManagerBase partManager )
		{
		}

		#endregion //LoadExternalReferencesElement

		#region LoadExtLstElement

		/// <summary>
		/// Empty on purpose, since each child ext element is filtered in ShouldLoadChildren and
		/// handled in LoadExtElement.
		/// </summary>
		private static void LoadExtLstElement( XmlPartManagerBase partManager )
		{
			// Do Nothing. Its handled by LoadExtElement.
		}

		#endregion //LoadExtLstElement

		#region LoadFileSharingElement

		private static void LoadFileSharingElement( XmlPartManagerBase partManager )
		{
			LoadFileSharingElementHelper( partManager );
		}

		/// <summary>
		/// The two password formats are told apart by their attributes: a reservationPassword
		/// attribute means a 16-bit hash, otherwise an algorithm name, hash, salt and spin count
		/// are expected.
		/// </summary>
		private static void LoadFileSharingElementHelper( XmlPartManagerBase partManager )
		{
			var workbook = GetExcelDocumentManager( partManager ).Workbook;

			ProtectionValidationInfo protectionInfo = null;

			string userName;

			if( partManager.XmlReadManager.CurrentElementAttributes.Any(a =>
					a.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "reservationPassword") )
			{
				ushort passwordHash;
				// The 16-bit form is turned into validation info directly from the hash.
				SpreadsheetMLMain.ReadFileSharingElement( partManager, out userName, out _, out passwordHash );
				protectionInfo = ProtectionValidationInfo.Create( passwordHash );
			}
			else
			{
				string algorithmName;
				byte[] hashValue;
				byte[] salt;
				uint? spinCount;
				// In the algorithm-based form, a missing hash value leaves the file without write
				// protection, and a missing spin count becomes 0.
				SpreadsheetMLMain.ReadFileSharingElement( partManager, out userName, out _, out algorithmName, out hashValue, out salt, out spinCount );
				if ( hashValue != null )
					protectionInfo = ProtectionValidationInfo.Create( algorithmName, hashValue, salt, spinCount ?? 0 );
			}

			// The validation info and the user name are stored only when a password hash was
			// found, so the user name alone is never kept.
			if ( protectionInfo != null )
			{
				workbook.PendingFileWriteProtectionValidationInfo = protectionInfo;
				workbook.FileWriteProtectedBy = userName;
			}
		}

		#endregion //LoadFileSharingElement

		#region LoadPivotCacheElement

		/// <summary>
		/// Serves pivotCache elements both in the main pivotCaches list and in the 2009 extension
		/// list; the parent element decides which list of the workbook receives the cache.
		/// </summary>
		private static void LoadPivotCacheElement( XmlPartManagerBase partManager )
		{
			var is2009 = partManager.XmlReadManager.HasParent( SpreadsheetML2009Main.EName_pivotCaches );

			// If we don't have a workbook at this point then we likely skipped loading the 
			// element due to the application version.
			//
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null )
				return;

			// Read element
			uint cacheId;
			string stringRId;

			SpreadsheetMLMain.ReadPivotCacheElement( partManager, out cacheId, out stringRId );

			// Lookup relationship
			var xlsxDocumentManager = GetExcelDocumentManager( partManager );
			// If the r:id does not resolve to round-trip data, the element is ignored and no cache
			// is added.
			var pcd = xlsxDocumentManager.GetRelationshipDataFromActivePart( stringRId ) as RoundTripControlData;
			if ( pcd != null )
			{
				var pivotCache = new PivotCacheInfo( pcd, cacheId );

				// Keeping the two lists apart lets the save path write each cache back into the
				// same container it came from.
				if ( is2009 )
					workbook.AddPivotCache2009( pivotCache );
				else
					workbook.AddPivotCache( pivotCache );
			}
		}

		#endregion //LoadPivotCacheElement

		#region LoadPivotCachesElement

		/// <summary>
		/// The container only groups pivotCache children, which LoadPivotCacheElement handles.
		/// </summary>
		private static void LoadPivotCachesElement( XmlPartManagerBase partManager )
		{
		}

		#endregion //LoadPivotCachesElement

		#region LoadPivotCaches2009Element

		/// <summary>
		/// Same as LoadPivotCachesElement, for the 2009 extension container.
		/// </summary>
		private static void LoadPivotCaches2009Element( XmlPartManagerBase partManager )
		{
		}

		#endregion //LoadPivotCaches2009Element

		#region LoadSheetElement

		/// <summary>
		/// Adds one sheet per sheet element, in document order, and records which package part
		/// holds the sheet's content.
		/// </summary>
		private static void LoadSheetElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			// Read element
			string name;
			uint sheetId;
			ST_SheetState visibility;
			string idRelationshipId;

			SpreadsheetMLMain.ReadSheetElement( partManager, out name, out sheetId, out visibility, out idRelationshipId );

			Debug.Assert( !string.IsNullOrEmpty( idRelationshipId ), "We need to know the r:id relationship of a sheet!" );

			// A sheet with no relationship id is skipped, because its content part could not be
			// found.
			if ( string.IsNullOrEmpty( idRelationshipId ) )
				return;

			var packageRelationship = partManager.DocumentManager.GetRelationshipFromActivePart( idRelationshipId );

			// Add a new sheet to the workbook
			SheetType type;
			// The relationship type decides the sheet kind, and both the transitional and the
			// strict relationship type URIs are accepted; an unknown type falls back to Worksheet.
			if ( packageRelationship.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet" ||
				packageRelationship.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet" )
				type = SheetType.Worksheet;
			else if ( packageRelationship.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet" ||
				packageRelationship.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet" )
				type = SheetType.Chartsheet;
			else
				type = SheetType.Worksheet;

			// The sheetId from the file is kept as the sheet's id, cast down to ushort.
			var sheet = workbook.Sheets.Add( name, (ushort)sheetId, type );

			if ( sheet.Type == Excel.SheetType.Worksheet )
			{
				// Apparently Excel puts the ExcelUni:stdExcelCompatColWidth element on all sheets.
				//
				( (Worksheet)sheet ).ShouldSaveDefaultColumnWidths256th = false;
			}

			// The sheet state attribute (visible, hidden and so on) maps onto the sheet's
			// visibility.
			sheet.DisplayOptionsInternal.Visibility = XlsxUtilities.ToWorksheetVisibility( visibility );

			// The part path is taken from the relationship target and passed to the load manager
			// together with the sheet.
			var partUri = PackageUtilities.GetTargetPartPath( packageRelationship ).OriginalString;

			var xlsxDocumentManager = GetExcelDocumentManager( partManager );
			xlsxDocumentManager.LoadManager.AddSheet( sheet, partUri );
		}

		#endregion //LoadSheetElement

		#region LoadSheetsElement

		/// <summary>
		/// The container only groups sheet children, which LoadSheetElement handles.
		/// </summary>
		private static void LoadSheetsElement( XmlPartManagerBase partManager )
		{
			// Do Nothing. Its handled by LoadSheetElement.
		}

		#endregion //LoadSheetsElement

		#region LoadSlicerCacheElement

		/// <summary>
		/// The slicer cache part is kept as raw binary data; an r:id that resolves to anything else
		/// is ignored.
		/// </summary>
		private static void LoadSlicerCacheElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			// Read element
			string stringRId;
			SpreadsheetML2009Main.ReadSlicerCacheElement( partManager, out stringRId );


			// Lookup relationship
			var xlsxDocumentManager = GetExcelDocumentManager( partManager );
			var slicerCacheData = xlsxDocumentManager.GetRelationshipDataFromActivePart( stringRId ) as BinaryData;

			if ( slicerCacheData != null )
				workbook.AddSlicerCache( slicerCacheData );
		}

		#endregion //LoadSlicerCacheElement

		#region LoadSlicerCachesElement

		/// <summary>
		/// The container only groups slicerCache children, which LoadSlicerCacheElement handles.
		/// </summary>
		private static void LoadSlicerCachesElement( XmlPartManagerBase partManager )
		{
		}

		#endregion //LoadSlicerCachesElement

		#region LoadWorkbookElement

		/// <summary>
		/// The conformance class is read to consume the element's attributes and is not otherwise
		/// used here.
		/// </summary>
		private static void LoadWorkbookElement( XmlPartManagerBase partManager )
		{
			ST_ConformanceClass conformance;
			SpreadsheetMLMain.ReadWorkbookElement( partManager, out conformance );
			// Pushing the workbook here is what lets every later callback find it with
			// ContextStack.Get<Workbook>().
			partManager.ContextStack.Push( GetExcelDocumentManager( partManager ).Workbook );
		}

		#endregion //LoadWorkbookElement

		#region LoadWorkbookPrElement

		/// <summary>
		/// Only the date system, object display style, code name, saved external link values and
		/// default theme version are mapped; the other workbookPr attributes are read and then
		/// ignored.
		/// </summary>
		private static void LoadWorkbookPrElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			bool date1904;
			ST_Objects showObjects;
			bool showBorderUnselectedTables;
			bool filterPrivacy;
			bool promptedSolutions;
			bool showInkAnnotation;
			bool backupFile;
			ST_UpdateLinks updateLinks;
			string codeName;
			bool hidePivotFieldList;
			bool showPivotChartFilter;
			bool allowRefreshQuery;
			bool publishItems;
			bool autoCompressPictures;
			bool refreshAllConnections;
			bool checkCompatibility;
			uint? defaultThemeVersion;
			bool saveExternalLinkValues;
			bool dateCompatibility;

			SpreadsheetMLMain.ReadWorkbookPrElement( partManager, out date1904, out showObjects, out showBorderUnselectedTables,
				out filterPrivacy, out promptedSolutions, out showInkAnnotation, out backupFile,
				out saveExternalLinkValues, out updateLinks, out codeName, out hidePivotFieldList,
				out showPivotChartFilter, out allowRefreshQuery, out publishItems, out checkCompatibility,
				out autoCompressPictures, out refreshAllConnections, out defaultThemeVersion, out dateCompatibility );

			// date1904 true selects the 1904 date system, and false or absent selects the 1900
			// system.
			workbook.DateSystem = date1904 ? DateSystem.From1904 : DateSystem.From1900;
			workbook.WindowOptions.ObjectDisplayStyle = XlsxUtilities.ToObjectDisplayStyle( showObjects );
			workbook.VBAObjectName = codeName;
			workbook.SaveExternalLinkedValues = saveExternalLinkValues;

			workbook.DefaultThemeVersion2007 = defaultThemeVersion;
		}

		#endregion //LoadWorkbookPrElement

		#region LoadWorkbookProtectionElement

		/// <summary>
		/// Restores workbook protection flags and keeps the password hash aside; the hash is stored
		/// as pending validation info instead of being set as a password directly.
		/// </summary>
		private static void LoadWorkbookProtectionElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			ProtectionValidationInfo validationInfo = null;

			bool lockStructure;
			bool lockWindows;
			bool lockRevision;

			// The algorithm to hash the password as part of a strict operation differs from non-strict.
			if ( partManager.XmlReadManager.CurrentElementAttributes.Any(a => 
				a.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "workbookPassword"))
			{
				// This branch is taken when a workbookPassword attribute is present and holds the
				// 16-bit legacy hash; if the hash is absent, no validation info is created.
				ushort? xorPasswordHash;

				// The workbookPassword should be a 2-byte hex value.
				//
				SpreadsheetMLMain.ReadWorkbookProtectionElement( partManager,
					out lockStructure, out lockWindows, out lockRevision, out xorPasswordHash,
					out _ );

				if ( xorPasswordHash != null )
					validationInfo = ProtectionValidationInfo.Create( xorPasswordHash.Value );
			}
			else
			{
				// The algorithm-based form counts only when hash, salt and spin count are all
				// present; hash and salt are base64 text in the XML and are decoded to bytes.
				uint? spinCountValue;
				string algorithmNameValue;
				string hashValueValue;
				string saltValueValue;

				SpreadsheetMLMain.ReadWorkbookProtectionElement( partManager,
					out lockStructure, out lockWindows, out lockRevision,
					out _, out _, out _, out _,
					out algorithmNameValue, out hashValueValue,
					out saltValueValue, out spinCountValue );

				if ( hashValueValue != null && saltValueValue != null && spinCountValue != null )
					validationInfo = ProtectionValidationInfo.Create( algorithmNameValue, Convert.FromBase64String( hashValueValue ), Convert.FromBase64String( saltValueValue ), spinCountValue.Value );
			}

			// Fill in object properties
			workbook.Protection.AllowEditStructure = !lockStructure;
			// The file stores lock flags, while the object model stores permissions, so both
			// values are inverted; lockRevision is read and then ignored.
			workbook.Protection.AllowEditWindows = !lockWindows;

			// Store the validation info for when we are actually going to set the password.
			workbook.Protection.PasswordInfo.PendingValidationInfo = validationInfo;
			// The workbook counts as protected when either the structure or the windows are
			// locked, even when no password was stored.
			workbook.Protection.PasswordInfo.InitializeIsProtected(lockStructure || lockWindows);
		}

		#endregion //LoadWorkbookProtectionElement

		#region LoadWorkbookViewElement

		/// <summary>
		/// Maps the workbookView element onto the workbook's window options; visibility and
		/// autofilter date grouping are read and then ignored.
		/// </summary>
		private static void LoadWorkbookViewElement( XmlPartManagerBase partManager )
		{
			var workbook = partManager.ContextStack.Get<Workbook>();
			if ( workbook == null ) return;

			var windowOptions = workbook.WindowOptions;

			ST_Visibility visibility;
			bool windowMinimized;
			bool showHorizontalScroll;
			bool showVerticalScroll;
			bool showSheetTabs;
			int? xWindow;
			int? yWindow;
			uint? windowWidth;
			uint? windowHeight;
			uint tabRatio;
			uint firstSheet;
			uint activeTab;
			bool autofilterDateGrouping;

			SpreadsheetMLMain.ReadWorkbookViewElement( partManager, out visibility, out windowMinimized,
				out showHorizontalScroll, out showVerticalScroll, out showSheetTabs, out xWindow, out yWindow,
				out windowWidth, out windowHeight, out tabRatio, out firstSheet,
				out activeTab, out autofilterDateGrouping );

			windowOptions.Minimized = windowMinimized;
			// Scroll bars are reset first and then built from the two flags, as in
			// LoadCustomWorkbookViewElement.
			windowOptions.ScrollBars = Excel.ScrollBars.None;
			if ( showHorizontalScroll )
				windowOptions.ScrollBars |= Excel.ScrollBars.Horizontal;

			if ( showVerticalScroll )
				windowOptions.ScrollBars |= Excel.ScrollBars.Vertical;

			windowOptions.TabBarVisible = showSheetTabs;

			// Missing coordinates or sizes become 0, which mirrors the save path, where a 0 bound
			// is written as an absent attribute.
			windowOptions.BoundsInTwips = Utilities.CreateRectangle( xWindow ?? 0, yWindow ?? 0, (int?)windowWidth ?? 0, (int?)windowHeight ?? 0 );

			windowOptions.TabBarWidth = (int)tabRatio;
			// The first visible tab and the active tab are stored as sheet indexes, not sheet ids.
			windowOptions.FirstVisibleTabIndex = (int)firstSheet;
			windowOptions.SelectedSheetIndex = (int)activeTab;
		}

		#endregion //LoadWorkbookViewElement

		#endregion //Parse Callbacks

		#region Save Helper Methods

		#region SaveCustomView

		/// <summary>
		/// Writes one customWorkbookView from a custom view, using pixel bounds; attributes the
		/// object model does not hold are written as fixed values (for example, not minimized and
		/// comments shown as indicators).
		/// </summary>
		private void SaveCustomView( CustomView customView )
		{
			var windowOptions = customView.WindowOptions;
			var bounds = windowOptions.BoundsInPixels;

			// When no sheet is selected the active sheet id is written as 0; otherwise the
			// selected sheet's SheetId is used.
			SpreadsheetMLMain.WriteCustomWorkbookViewElement( this,
				customView.Name,
				customView.Id,
				(uint)( windowOptions.SelectedSheet == null ? 0 : windowOptions.SelectedSheet.SheetId ),
				(uint)bounds.Width, (uint)bounds.Height, false, null, false, false, false,
				customView.SavePrintOptions,
				customView.SaveHiddenRowsAndColumns,
				windowOptions.Maximized,
				false,
				windowOptions.ScrollBars.HasFlag( Excel.ScrollBars.Horizontal ), windowOptions.ScrollBars.HasFlag( Excel.ScrollBars.Vertical ),
				windowOptions.TabBarVisible,
				bounds.X, bounds.Y,
				(uint)windowOptions.TabBarWidth,
				windowOptions.ShowFormulaBar, windowOptions.ShowStatusBar,
				ST_Comments.commIndicator,
				XlsxUtilities.ToST_Objects( windowOptions.ObjectDisplayStyle ) );

			// Closes the customWorkbookView element opened by the write call above.
			XmlWriteManager.WriteEndElement();
		}

		#endregion //SaveCustomView

		#region SaveExtElement_PivotCaches

		/// <summary>
		/// Returns null when there are no 2009 pivot caches, so nothing is written; otherwise it
		/// opens ext, declares the 2009 namespace and opens pivotCaches before writing the caches.
		/// </summary>
		private WorkItem SaveExtElement_PivotCaches(Workbook workbook)
		{
			if ( !workbook.HasPivotCaches2009 )
				return null;

			// This uri is the one that ShouldLoadChildren accepts when reading the file back.
			SpreadsheetMLMain.WriteExtElement( this, "{876F7934-8845-4945-9796-88D515C7AA90}", null );
			XmlWriteManager.WriteNamespaceDeclaration( SpreadsheetML2009Main.Instance, false );

			SpreadsheetML2009Main.WritePivotCachesElement( this );

			// write out elements from pivot caches
			return Async.ForEach( workbook.GetPivotCaches2009(), p =>
				{
					this.SavePivotCacheElement( p );
					return null;
				} )
				.Then( () =>
				{
					// The first end closes pivotCaches and the second closes the ext element.
					XmlWriteManager.WriteEndElement();
					XmlWriteManager.WriteEndElement();
				} );
		}

		#endregion //SaveExtElement_PivotCaches

		#region SaveExtElement_SlicerCaches

		/// <summary>
		/// Same structure as SaveExtElement_PivotCaches, but each slicer cache first gets its own
		/// part created, which is why the loop is asynchronous.
		/// </summary>
		private WorkItem SaveExtElement_SlicerCaches( Workbook workbook )
		{
			if ( !workbook.HasSlicerCaches )
				return null;

			SpreadsheetMLMain.WriteExtElement( this, "{BBE1A952-AA13-448e-AADC-164F8A28A991}", null );
			XmlWriteManager.WriteNamespaceDeclaration( SpreadsheetML2009Main.Instance, false );

			SpreadsheetML2009Main.WriteSlicerCachesElement( this );

			// write out elements from slicer caches
			return Async.ForEach( workbook.GetSlicerCaches(), this.SaveSlicerCacheElement )
				.Then( () =>
				{
					// Closes slicerCaches, then the enclosing ext element.
					XmlWriteManager.WriteEndElement();
					XmlWriteManager.WriteEndElement();
				} );
		}

		#endregion //SaveExtElement_SlicerCaches

		#region SaveExtLstElement

		/// <summary>
		/// An extLst is written only when at least one of its extensions has content, so an empty
		/// extLst is never produced.
		/// </summary>
		private WorkItem SaveExtLstElement( Workbook workbook )
		{
			bool write = workbook.HasSlicerCaches || workbook.HasPivotCaches2009;

			if ( !write )
				return null;

			SpreadsheetMLMain.WriteExtLstElement( this );

			// The pivot cache extension is written before the slicer cache extension, and extLst
			// is closed only after both have finished.
			return this.SaveExtElement_PivotCaches( workbook ).Then( () => this.SaveExtElement_SlicerCaches( workbook ) )
				.Then( () =>
				{
					XmlWriteManager.WriteEndElement();
				} );
		}

		#endregion //SaveExtLstElement

		#region SaveFileSharingElement

		private void SaveFileSharingElement( Workbook workbook )
		{
			SaveFileSharingElementHelper( workbook );
		}

		/// <summary>
		/// Writes fileSharing only when the workbook holds a file write protection password; the
		/// verifier format depends on the document's conformance class.
		/// </summary>
		private void SaveFileSharingElementHelper( Workbook workbook )
		{
			// We should only preserve the file sharing element if
			// we had it on load.
			//
			if ( !workbook.HasFileWriteProtectionPassword )
				return;

			// The password is turned into Unicode bytes once and used by both verifier forms.
			byte[] unicodeWorkbookPassword = workbook.GetFileWriteProtectionPasswordUnicode();

			// Transitional documents get the 16-bit legacy verifier, and strict documents get an
			// algorithm-based verifier with salt and spin count.
			if ( this.DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional )
			{
				SpreadsheetMLMain.WriteFileSharingElement( this, workbook.FileWriteProtectedByResolved, false,
					ProtectionValidationInfo.GetXorObfuscationVerifier( unicodeWorkbookPassword ) );
			}
			else
			{
				string algorithmName;
				byte[] hashValue;
				uint spinCount;
				// GetStrictVerifier returns the salt and supplies the algorithm name, hash and
				// spin count through out parameters.
				byte[] salt = ProtectionValidationInfo.GetStrictVerifier( unicodeWorkbookPassword, out algorithmName, out hashValue, out spinCount );

				SpreadsheetMLMain.WriteFileSharingElement( this, workbook.FileWriteProtectedByResolved, false,
					algorithmName,
					salt,
					hashValue,
					spinCount );
			}
				

			// Closes the fileSharing element opened in whichever branch ran.
			XmlWriteManager.WriteEndElement();
		}

		#endregion //SaveFileSharingElement

		#region SavePivotCacheElement

		/// <summary>
		/// Writes one pivotCache element using the relationship id stored during SaveCore's first
		/// pass; a cache whose definition data is missing from the map makes the dictionary lookup
		/// throw.
		/// </summary>
		private void SavePivotCacheElement( PivotCacheInfo pivotCache )
		{
			var rId = this._pivotCacheRIds[pivotCache.PivotCacheDefinitionData];

			SpreadsheetMLMain.WritePivotCacheElement( this, pivotCache.CacheId, rId );
			XmlWriteManager.WriteEndElement();
		}

		#endregion //SavePivotCacheElement

		#region SavePivotCachesElement

		/// <summary>
		/// Writes the main pivotCaches list only when the workbook has regular pivot caches; the
		/// 2009 ones are written in the extension list instead.
		/// </summary>
		private void SavePivotCachesElement(Workbook workbook)
		{
			if (!workbook.HasPivotCaches)
				return;

			SpreadsheetMLMain.WritePivotCachesElement( this );

			// write out elements from pivot caches
			Utilities.ForEach( workbook.GetPivotCaches(), SavePivotCacheElement );

			XmlWriteManager.WriteEndElement();
		}

		#endregion //SavePivotCachesElement

		#region SaveSheetElement

		/// <summary>
		/// Writes one sheet element, taking its r:id from the relationship that was created when
		/// the sheet's part was made in SaveCore.
		/// </summary>
		private void SaveSheetElement( Sheet sheet )
		{
			// The relationship is looked up by the sheet object on the active part, which is the
			// workbook part while this element is being written.
			var sheetRelationship = DocumentManager.GetRelationshipFromActivePart( sheet );
			var rId = sheetRelationship.Id;

			SpreadsheetMLMain.WriteSheetElement( this, sheet.Name, sheet.SheetId, XlsxUtilities.ToST_SheetState( sheet.DisplayOptionsInternal.Visibility ), rId );

			XmlWriteManager.WriteEndElement();
		}

		#endregion //SaveSheetElement

		#region SaveSlicerCacheElement

		/// <summary>
		/// The slicer cache part is created at the moment the element is written, and the
		/// relationship id returned by that call becomes the element's r:id.
		/// </summary>
		private WorkItem SaveSlicerCacheElement( BinaryData slicerCache )
		{
			return this.ExcelDocumentManager.CreatePart( ObjectModelSlicerCachePartManager.Instance, slicerCache )
				.Then( t =>
				{
					string relationshipId = t.GetResult().Item2;

					SpreadsheetML2009Main.WriteSlicerCacheElement( this, relationshipId );
					XmlWriteManager.WriteEndElement();
				} );
		}

		#endregion //SaveSlicerCacheElement

		#region SaveWorkbookElement

		/// <summary>
		/// Writes the workbook element's children in the schema order listed below; every element
		/// opened here is closed before the next sibling starts, and the final end element runs
		/// only after the asynchronous extLst work has finished.
		/// </summary>
		private WorkItem SaveWorkbookElement( WorkbookSaveManagerExcel2007 saveManager )
		{
			var workbook = saveManager.Workbook;

			//Direct Children: fileSharing?,workbookPr?,workbookProtection?,bookViews?,definedNames?,calcPr?,customWorkbookViews?,pivotCaches?,smartTagPr?,smartTagTypes?,webPublishing?,fileRecoveryPr?,
			//  webPublishObjects?,extLst?

			SpreadsheetMLMain.WriteWorkbookElement( this, saveManager.DocumentManager.Conformance );

			// The fileVersion attributes are fixed literals, not values read from the workbook.
			SpreadsheetMLMain.WriteFileVersionElement( this,
			"xl",
			"5",
			"5",
			"9303",
			null
			);

			XmlWriteManager.WriteEndElement();

			// fileSharing must come before workbookPr to keep the schema sequence.
			SaveFileSharingElement( workbook );

			// The code name is written only when VBA data exists, so a workbook without VBA never
			// gets one.
			SpreadsheetMLMain.WriteWorkbookPrElement( this,
				workbook.DateSystem == DateSystem.From1904,
				XlsxUtilities.ToST_Objects( workbook.WindowOptions.ObjectDisplayStyle ),
				true,
				false,
				false,
				true,
				false,
				workbook.SaveExternalLinkedValues,
				ST_UpdateLinks.userSet,
				workbook.VBAData2007 == null ? null : workbook.VBAObjectName,
				false,
				false,
				false,
				false,
				false,
				true,
				false,
				workbook.DefaultThemeVersion2007,
				true );
			XmlWriteManager.WriteEndElement();

			// workbookProtection is written only for protected workbooks.
			this.SaveWorkbookProtectionElement(workbook);

			//bookView
			var windowOptions = workbook.WindowOptions;
			// bookViews always holds exactly one workbookView, built from the workbook's window
			// options.
			SpreadsheetMLMain.WriteBookViewsElement( this );

			// The selected sheet is saved as its index within the sheets being saved.
			var selectedSheetIndex = saveManager.Sheets.IndexOf( windowOptions.SelectedSheet );
			// The first visible tab is clamped to the last sheet index; for example,
			// FirstVisibleTabIndex 7 with 3 sheets is written as 2.
			var firstVisibleWorksheetIndex = Math.Min( windowOptions.FirstVisibleTabIndex, saveManager.Sheets.Count - 1 );

			var bounds = windowOptions.BoundsInTwips;

			// A bound equal to 0 is written as an absent attribute, which LoadWorkbookViewElement
			// turns back into 0.
			SpreadsheetMLMain.WriteWorkbookViewElement( this, ST_Visibility.visible, windowOptions.Minimized,
				windowOptions.ScrollBars.HasFlag( Excel.ScrollBars.Horizontal ),
				windowOptions.ScrollBars.HasFlag( Excel.ScrollBars.Vertical ),
				windowOptions.TabBarVisible,
				bounds.X == 0 ? null : bounds.X, bounds.Y == 0 ? null : bounds.Y,
				bounds.Width == 0 ? null : (uint)bounds.Width, bounds.Height == 0 ? null : (uint)bounds.Height,
				(uint)windowOptions.TabBarWidth,
				(uint)firstVisibleWorksheetIndex,
				(uint)selectedSheetIndex,
				true );

			// Closes the workbookView element.
			XmlWriteManager.WriteEndElement();

			// Closes the bookViews element.
			XmlWriteManager.WriteEndElement();

			// Sheets are written in the save manager's order, and each one's r:id comes from the
			// part created earlier.
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetsElement( this );
			Utilities.ForEach( saveManager.Sheets, this.SaveSheetElement );
			XmlWriteManager.WriteEndElement();

			// The excel uri is different between 2007 and 2008 so figure out which one to use.
			var extLinkRelation = ObjectModelExternalLinkPartManager.Instance.GetRelationshipType( saveManager.DocumentManager.Conformance );

			// Target the workbook's relationships rather than the sheet's relationships.
			//
			var relationships = new List<IPackageRelationship>(saveManager.DocumentManager.ActivePart.GetRelationships().Where(r => r.RelationshipType == extLinkRelation));

			// externalReferences is written only when the workbook part has external link
			// relationships; the relationships are taken from the package itself, so only links
			// whose parts were actually created in SaveCore are listed.
			if (relationships.Count != 0)
			{
				Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteExternalReferencesElement(this);

				foreach (IPackageRelationship relationship in relationships)
				{
					SpreadsheetMLMain.WriteExternalReferenceElement(this, relationship.Id);
					XmlWriteManager.WriteEndElement();
				}

				XmlWriteManager.WriteEndElement();
			}

			// Defined names are written through the shared helper for the current workbook
			// reference.
			ObjectModelCommonPartHelpers.SaveDefinedNamesElement(this, workbook.CurrentWorkbookReference);

			// The calc id is a fixed value, and fullCalcOnLoad is always false; the other calcPr
			// attributes come from the workbook's calculation settings.
			SpreadsheetMLMain.WriteCalcPrElement( this,
				 new uint?( 162913 ),
				 XlsxUtilities.ToST_CalcMode( workbook.CalculationMode ),
				 false,
				 XlsxUtilities.ToST_RefMode( workbook.CellReferenceMode ),
				 workbook.IterativeCalculationsEnabled,
				 (uint)workbook.MaxRecursionIterations,
				 workbook.MaxChangeInIteration,
				 workbook.Precision == Excel.Precision.UseRealCellValues,
				 true,
				 workbook.RecalculateBeforeSave,
				 true, //concurrentCalc
				 null, //concurrentManualCount
				 null //forceFullCalc
				  );
			XmlWriteManager.WriteEndElement();

			//customWorkbookViews?,pivotCaches?,smartTagPr?,smartTagTypes?,webPublishing?,fileRecoveryPr?,webPublishObjects?,extLst?
			if (workbook.HasCustomViews)
			{
				// customWorkbookViews is skipped when there are none, so no empty container is
				// written.
				SpreadsheetMLMain.WriteCustomWorkbookViewsElement( this );
				Utilities.ForEach( workbook.CustomViews, this.SaveCustomView );

				XmlWriteManager.WriteEndElement();
			}

			// pivotCaches follows customWorkbookViews, as the schema sequence requires.
			this.SavePivotCachesElement( workbook );

			// The extLst work may create slicer cache parts, so the workbook element is closed
			// only after that work completes.
			return this.SaveExtLstElement(workbook)
				.Then( () =>
				{ XmlWriteManager.WriteEndElement(); } );
		}

		#endregion //SaveWorkbookElement

		#region SaveWorkbookProtectionElement

		/// <summary>
		/// Writes the protection flags and the password verifier; transitional documents get the
		/// 16-bit value, and strict documents get the algorithm, hash, salt and spin count.
		/// </summary>
		private void SaveWorkbookProtectionElement( Workbook workbook )
		{
			if ( !workbook.IsProtected )
				return;

			var wbProt = workbook.Protection;

			// The algorithm to hash the password as part of a strict operation differs from non-strict.
			//
			if ( this.DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional )
			{
				// The object model's permissions are inverted back into lock flags, and
				// lockRevision is always written as false.
				SpreadsheetMLMain.WriteWorkbookProtectionElement( this,
					!wbProt.AllowEditStructure,
					!wbProt.AllowEditWindows,
					false,
					wbProt.PasswordInfo.GetXorPasswordValue(),
					null
					);
			}
			else
			{
				string algorithmName;
				byte[] hashValue;
				byte[] salt;
				uint? spinCount;

				// The strict values may be null; a null hash or salt is written as an absent
				// attribute, and otherwise the bytes are base64-encoded.
				wbProt.PasswordInfo.GetStrictPasswordValue( out algorithmName, out hashValue, out salt, out spinCount );

				SpreadsheetMLMain.WriteWorkbookProtectionElement( this,
					!wbProt.AllowEditStructure,
					!wbProt.AllowEditWindows,
					false,
					null,
					null,
					null,
					null,
					algorithmName, hashValue == null ? null : Convert.ToBase64String( hashValue ), salt == null ? null : Convert.ToBase64String( salt ), spinCount );
			}



			// Closes the workbookProtection element opened by whichever branch ran.
			XmlWriteManager.WriteEndElement();
		}

		#endregion //SaveWorkbookProtectionElement

		#endregion //Save Helper Methods

		#region Properties

		/// <summary>
		/// Gives typed access to this part manager's document manager through the same cast that
		/// the static callbacks use.
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager( this ); }
		}

		#endregion //Properties

		#region Private Static Methods

		#region GetExcelDocumentManager

		/// <summary>
		/// Casts the part manager's document manager to the object-model type; a document manager
		/// of any other type makes the cast throw InvalidCastException.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( XmlPartManagerBase partManager )
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion //GetExcelDocumentManager (PartManager)

		#endregion //Private Static Methods
	}
}
