/*
 * Reads and writes a chartsheet part of an XLSX package against the Chartsheet object model. On
 * load, the constructor maps element names to static callbacks, and each callback casts the shared
 * manager back to this type and calls an instance method. Those methods work on the _chartsheet
 * that LoadCore resolved and push option objects onto ContextStack for the nested elements that
 * follow. On save, SaveCore sets _chartsheet and the legacy shape lists, then chains creation of
 * the background image, drawing, legacy VML and header/footer VML parts, keeping their
 * relationship ids, before SaveChartsheetElement writes the XML in a fixed order. All per-sheet
 * state lives in fields of the single Instance and is overwritten by each LoadCore or SaveCore
 * call, so work on different sheets cannot interleave.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
  using Infragistics.Documents.Core;
  using Infragistics.Documents.Core.MsoCrypto;
  using Infragistics.Documents.Core.Packaging;
  using Infragistics.Documents.Excel.Charts;
  using Infragistics.Documents.OfficeOpenXml.Core;
  using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
  using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
  using Infragistics.Documents.OfficeOpenXml.Excel;
  using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
  using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  // 
  // Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartsheetPartManager
  // 
  // Summary:
  //     Manages loading and saving the content for the first Chartsheet part in the document.
  /// <exclude/>
  internal sealed partial class ObjectModelChartsheetPartManager : ChartsheetPartManager {
    // 
    // Summary:
    //     Singleton instance of the ObjectModelChartsheetPartManager.
    /// <exclude/>
    public static readonly ObjectModelChartsheetPartManager Instance = new ObjectModelChartsheetPartManager();
    
    // 
    // Summary:
    //     The current chartsheet being loaded or saved.
    private Chartsheet _chartsheet;
    
    /// <summary>
    /// Control shapes that the shared worksheet helper finds among the sheet's shapes; rebuilt by
    /// PopulateLegacyShapeAndControlCollections on each save, alongside the legacy shape list.
    /// </summary>
    private List<UnknownShape> _controlShapesInCurrentWorksheet;
    
    /// <summary>
    /// Workbook format taken from the chartsheet's workbook at the start of each SaveCore call.
    /// </summary>
    private WorkbookFormat _currentFormatDuringSave;
    
    /// <summary>
    /// Shapes the shared worksheet helper classifies as legacy; a non-empty list makes SaveCore
    /// create a VML drawing part for them. The field is null until
    /// PopulateLegacyShapeAndControlCollections first allocates it, so SaveCore must populate it
    /// before reading Count.
    /// </summary>
    private List<WorksheetShape> _legacyShapesInCurrentWorksheet;
    
    // 
    // Summary:
    //     Private constructor to prevent multiple instances from being created.
    private ObjectModelChartsheetPartManager() {
      // Element-loaded callbacks fire as each named element is read. The children-loaded callback
      // on the next line is registered for the same chartsheet element and routes to
      // LoadChartsheetEndElement for shape cleanup.
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/chartsheet", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadChartsheetElement), true);
      this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/chartsheet", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadChartsheetEndElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customSheetView", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadCustomSheetViewElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customSheetViews", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadCustomSheetViewsElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/drawing", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadDrawingElement), true);
      // Header/footer, margin and page setup elements reuse the worksheet manager's static loaders
      // rather than chartsheet-specific ones; they are handed this manager as their argument.
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/headerFooter", new Action<XmlPartManagerBase>(ObjectModelWorksheetPartManager.LoadHeaderFooterElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oddFooter", new Action<XmlPartManagerBase>(ObjectModelWorksheetPartManager.LoadOddFooterElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oddHeader", new Action<XmlPartManagerBase>(ObjectModelWorksheetPartManager.LoadOddHeaderElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/pageMargins", new Action<XmlPartManagerBase>(ObjectModelWorksheetPartManager.LoadPageMarginsElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/pageSetup", new Action<XmlPartManagerBase>(ObjectModelWorksheetPartManager.LoadPageSetupElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/picture", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadPictureElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetPr", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadSheetPrElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetProtection", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadSheetProtectionElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetView", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadSheetViewElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetViews", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadSheetViewsElement), true);
      this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tabColor", new Action<XmlPartManagerBase>(ObjectModelChartsheetPartManager.LoadTabColorElement), true);
    }
    
    // 
    // Summary:
    //     Loads the content for the Chartsheet.
    protected override WorkItem<object> LoadCore() {
      // The load manager created the sheet object earlier and is queried by the active part's URI
      // string. The cast throws if the sheet registered under that name is not a Chartsheet.
      var manager = this.ExcelDocumentManager;
      var partName = manager.ActivePart.Uri.ToString();
      _chartsheet = (Chartsheet)manager.LoadManager.GetSheet(partName);

      // A null sheet returns null without calling the base loader, so no element is read and no
      // callback dereferences a null _chartsheet.
      if (_chartsheet == null)
        return null;

      return base.LoadCore();
    }
    
    protected override WorkItem SaveCore(object context) {
      var sheet = context as Chartsheet;

      // Anything other than a Chartsheet as the save context returns null, and no part content or
      // related parts are produced.
      if (sheet == null)
        return null;

      _chartsheet = sheet;
      _currentFormatDuringSave = _chartsheet.Workbook.CurrentFormat;
      var manager = ExcelDocumentManager;
      var saveManager = manager.SaveManager;
      // The cache holds per-sheet save data; the background image id assigned in the chain below
      // is stored on it so SavePictureElement can write it at the end.
      var cache = saveManager.GetSheetSerializationCache(sheet);

      // Populate the two legacy shape/control collections based on the current sheet.
      this.PopulateLegacyShapeAndControlCollections(sheet, cache);

      // A drawing part is only needed if at least one shape resolves through the save manager, and
      // the loop stops at the first hit. For example, with three shapes where the first two
      // resolve to null and the third does not, the flag becomes true at i = 2.
      bool currentWorksheetHasShapes = false;
      for (int i = 0; i < sheet.ShapesInternal.Count; i++) {
        var shape = saveManager.GetResolvedShape(sheet.ShapesInternal[i]);

        if (shape != null) {
          currentWorksheetHasShapes = true;
          break;
        }
      }

      // Relationship ids are filled in by the chained steps below and read by
      // SaveChartsheetElement, so element writing has to run last in the chain.
      var relationships = new SheetRelationships();
      // The background is converted to an image in its preferred format only when one is set; a
      // null image skips image part creation.
      var image = sheet.ImageBackground != null ?
        Excel.Utilities.ToImage(sheet.ImageBackground, sheet.PreferredImageBackgroundFormat) :
        null;

      // Each Async.If creates its part only when its condition holds, and the Then chain fixes the
      // order: background image, drawing, legacy VML shapes, header/footer VML, then the
      // chartsheet XML. Item2 of each part result is the relationship id that the later elements
      // reference.
      return
        Async.If(image != null, () => manager.CreateImagePart(image,
          sheet.PreferredImageBackgroundFormat)
          .Then(t => cache.ImageBackgroundId = t.GetResult().Item2))
        .Then(() => Async.If(currentWorksheetHasShapes,
          () => manager.CreatePart(ObjectModelDrawingPartManager.Instance, sheet)
            .Then(t => relationships.DrawingRelationshipId = t.GetResult().Item2)))
        .Then(() => Async.If(this._legacyShapesInCurrentWorksheet.Count > 0,
          () => manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, this._legacyShapesInCurrentWorksheet)
            .Then(t => relationships.LegacyDrawingRelationshipId = t.GetResult().Item2)))
        .Then(() => Async.If(sheet.LegacyDrawingHFInfo != null, () =>
          manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, sheet.LegacyDrawingHFInfo)
            .Then(t => relationships.LegacyDrawingHFRelationshipId = t.GetResult().Item2)))
        .Then(() => this.SaveChartsheetElement(saveManager, relationships));
    }
    
    // 
    // Summary:
    //     Returns whether child elements should be loaded for the specified element.
    //
    // Parameters:
    //   strictElementName:
    //     The full name of the element being loaded.
    public override bool ShouldLoadChildren(string strictElementName) {
      // An ext element is consumed entirely by ReadExtElement, and its children are never loaded;
      // the URI it reads is discarded. Every other element defers to the base decision.
      switch (strictElementName) {
        case "http://purl.oclc.org/ooxml/spreadsheetml/main/ext":
          string uri;
          SpreadsheetMLMain.ReadExtElement(this, out uri);
          return false;
        default:
          break;
      }

      return base.ShouldLoadChildren(strictElementName);
    }
    
    // 
    // Summary:
    //     Gets the ExcelDocumentManager for the current document.
    public ObjectModelExcelDocumentManager ExcelDocumentManager {
      get {
        // The cast throws InvalidCastException if the owning document manager is not an
        // ObjectModelExcelDocumentManager.
        return GetExcelDocumentManager(this);
      }
    }

    /// <summary>
    /// Fresh lists are allocated on every call so that shapes from a previously saved sheet cannot
    /// carry over into this one. The worksheet manager then sorts ShapesInternal into the control
    /// and legacy lists.
    /// </summary>
    public void PopulateLegacyShapeAndControlCollections(Chartsheet sheet, SheetSerializationCache cache) {
      _controlShapesInCurrentWorksheet = new List<UnknownShape>();
      _legacyShapesInCurrentWorksheet = new List<WorksheetShape>();

      ObjectModelWorksheetPartManager.PopulateLegacyShapeAndControlCollections(sheet.ShapesInternal,
        this._controlShapesInCurrentWorksheet, _legacyShapesInCurrentWorksheet);
    }
    
    private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager) {
      return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
    }
    
    /// <summary>
    /// Callbacks are registered as Action&lt;XmlPartManagerBase&gt;, so each static handler like
    /// this one casts the passed manager back to this type and forwards to the instance method of
    /// the same name.
    /// </summary>
    private static void LoadChartsheetElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadChartsheetElement();
    }
    
    /// <summary>
    /// Runs once the chartsheet element's children have loaded, after the drawing and picture
    /// elements have attached their shapes. It then drops whatever RemoveInvalidShapes rejects.
    /// </summary>
    private void LoadChartsheetEndElement() {
      _chartsheet.ShapesInternal.RemoveInvalidShapes();
    }
    
    private static void LoadChartsheetEndElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadChartsheetEndElement();
    }
    
    private static void LoadCustomSheetViewElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadCustomSheetViewElement();
    }
    
    /// <summary>
    /// The customSheetViews and sheetViews wrappers carry nothing to apply, so their handlers are
    /// empty and only the child view elements do any work.
    /// </summary>
    private static void LoadCustomSheetViewsElement(XmlPartManagerBase partManager) {
    }
    
    private static void LoadDrawingElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadDrawingElement();
    }
    
    private static void LoadPictureElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadPictureElement();
    }
    
    private static void LoadSheetPrElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadSheetPrElement();
    }
    
    private static void LoadSheetProtectionElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadSheetProtectionElement();
    }
    
    private static void LoadSheetViewElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadSheetViewElement();
    }
    
    private static void LoadSheetViewsElement(XmlPartManagerBase partManager) {
    }
    
    private static void LoadTabColorElement(XmlPartManagerBase partManager) {
      ((ObjectModelChartsheetPartManager)partManager).LoadTabColorElement();
    }
    
    private void LoadChartsheetElement() {
      // The sheet's print options become the current context object for the elements nested under
      // the chartsheet element.
      ContextStack.Push(_chartsheet.PrintOptionsBase);
    }
    
    private void LoadCustomSheetViewElement() {
      ST_Guid guidId;
      uint magnification;
      ST_SheetState visibility;
      bool sizeWithWindow;
      // The GUID read here selects a workbook custom view. If no such view exists, the element is
      // ignored and nothing is pushed for its children.
      SpreadsheetMLMain.ReadCustomChartSheetViewElement(this, out guidId, out magnification, out visibility, out sizeWithWindow);
      var manager = ExcelDocumentManager;
      var workbook = manager.Workbook;
      var customViews = workbook.CustomViews;
      var customView = customViews[(Guid)guidId];

      if (customView == null)
        return;
      
      // Print options are pushed before display options, so when both exist the display options
      // sit on top of the context stack.
      var printOptions = customView.GetSheetPrintOptions(_chartsheet, true);
      
      if (printOptions != null)
        ContextStack.Push(printOptions);
      
      // The cast requires this custom view's display options for the sheet to be
      // CustomViewChartDisplayOptions, and it throws otherwise.
      var displayOptions = (CustomViewChartDisplayOptions)customView.GetSheetDisplayOptions(_chartsheet, true);
      
      if (displayOptions == null)
        return;
      
      ContextStack.Push(displayOptions);

      // Unlike the sheetView path, the magnification read here is stored without any range
      // clipping.
      displayOptions.Magnification = (int)magnification;
      displayOptions.Visibility = XlsxUtilities.ToWorksheetVisibility(visibility);
      displayOptions.SizeWithWindow = sizeWithWindow;
    }
    
    private void LoadDrawingElement() {
      string rId;
      SpreadsheetMLMain.ReadDrawingElement(this, out rId);
      var manager = ExcelDocumentManager;
      var loadManager = manager.LoadManager;
      // The rId is resolved through the active part's relationships to the drawing part's path.
      // The load manager keys its collected root-level shapes by that path, and each shape found
      // under that key is attached to this chartsheet. A path with no entry attaches nothing.
      var drawingPartName = PackageUtilities.GetTargetPartPath(manager.GetRelationshipFromActivePart(rId)).OriginalString;
      List<WorksheetShape> wsShapes;
      
      if (loadManager.RootLevelShapesByDrawingPartName.TryGetValue(drawingPartName, out wsShapes))
        foreach (var shape in wsShapes)
          loadManager.AttachRootLevelShapeToWorksheet(_chartsheet, shape);
    }
    
    private void LoadPictureElement() {
      string rId;
      SpreadsheetMLMain.ReadPictureElement(this, out rId);
      var manager = ExcelDocumentManager;
      // Only relationship data that is ImageData becomes the background; a null result or any
      // other type leaves the background unchanged.
      var data = manager.GetRelationshipDataFromActivePart(rId) as ImageData;
      
      if (data != null) {
        var holder = XlsxUtilities.GetImageHolder(data);
        _chartsheet.ImageBackground = Excel.Utilities.ToBitmap(holder);
        // The holder's preferred format is kept so that SaveCore can convert the background back
        // to the same format.
        _chartsheet.PreferredImageBackgroundFormat = holder.PreferredFormat;
      }
    }
    
    private void LoadSheetPrElement() {
      bool published;
      string codeName;
      // Of the two values read from sheetPr, only the code name is applied, and it is stored as
      // VBAObjectName.
      SpreadsheetMLMain.ReadChartsheetPrElement(this, out published, out codeName);
      _chartsheet.VBAObjectName = codeName;
    }
    
    private void LoadSheetProtectionElement() {
      // The validation info stays null unless usable password data is found. In the strict form,
      // the hash, salt and spin count must all be present, and the hash and salt are
      // base64-decoded. In the other form, a hex password value must be present.
      ProtectionValidationInfo validationInfo = null;
      string cryptProvider, unparsedSalt, unparsedHash;
      uint? spinCount;
      bool objects, scenarios;
      
      // Since ShouldReadStrictSheetProtectionElement will only be true if the whole document is strict
      // we don't need to worry about document conformance here.
      if (SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this)) {
      // <sheetProtection algorithmName="algorithmName" hashValue="hashValue" saltValue="saltValue" spinCount="spinCount" sheet="sheet"
      // objects="objects" scenarios="scenarios" formatCells="formatCells" formatColumns="formatColumns" formatRows="formatRows"
      // insertColumns="insertColumns" insertHyperlinks="insertHyperlinks" insertRows="insertRows" deleteColumns="deleteColumns"
      // deleteRows="deleteRows" selectLockedCells="selectLockedCells" sort="sort" autoFilter="autoFilter" pivotTables="pivotTables"
      // selectUnlockedCells="selectUnlockedCells" password="password"/>
      SpreadsheetMLMain.ReadChartSheetProtectionElement(this, out cryptProvider, out unparsedHash, out unparsedSalt, out spinCount, out objects, out scenarios);

      // If for some reason we don't have the hash, salt or spin count just don't bother
      // reading in the password.
      if(unparsedHash != null && unparsedSalt != null && spinCount.HasValue)
        validationInfo = ProtectionValidationInfo.Create(cryptProvider, Convert.FromBase64String(unparsedHash), Convert.FromBase64String(unparsedSalt), spinCount.Value);
      }
      else {
      // <sheetProtection password="CF7A" sheet=1 objects=1 scenarios=1/>
        ST_UnsignedShortHex? hexPassword;
      // Transitional form: the password is a 16-bit hex XOR value, and an absent attribute leaves
      // no validation info.
      SpreadsheetMLMain.ReadChartSheetProtectionElement(this, out hexPassword, out objects, out scenarios);

      if(hexPassword.HasValue)
          validationInfo = ProtectionValidationInfo.Create(((ST_UnsignedShortHex)(hexPassword)).ToUnsignedShort());
      }

      // The file stores locks while the object model stores permissions, so each flag is inverted.
      // For example, objects=1 and scenarios=0 give AllowEditObjects false and AllowEditContents
      // true, and the sheet counts as protected because at least one flag is set. The password is
      // stored as pending, not checked here.
      var protection = _chartsheet.Protection;

      // sheetProtection specifies locking info, but Chartsheet protection API is in terms of permission.
      // i.e. objects=true actually means that AllowEditObjects is false.
      protection.AllowEditObjects = !objects;
      // The scenarios attribute is mapped to AllowEditContents.
      protection.AllowEditContents = !scenarios;
      protection.PasswordInfo.PendingValidationInfo = validationInfo;
      protection.PasswordInfo.InitializeIsProtected(objects | scenarios);
    }
    
    private void LoadSheetViewElement() {
      // This element may be defined multiple times; only the first one is applied.
      uint workbookViewId;
      bool tabSelected;
      uint zoomScale;
      bool sizeWithWindow;
      // Of the values read here, only tabSelected, zoomScale and sizeWithWindow are applied below.
      SpreadsheetMLMain.ReadChartsheetViewElement(this, out workbookViewId, out tabSelected, out zoomScale, out sizeWithWindow);
      var data = _chartsheet.DisplayOptions;

      // The display options are pushed before the HasLoadedSheetView check, so every sheetView
      // element gets a context object, including ones whose values are ignored.
      ContextStack.Push(data);

      if (_chartsheet.HasLoadedSheetView)
        return;

      _chartsheet.HasLoadedSheetView = true;
      _chartsheet.IsTabSelected = tabSelected;
      // We need to clip this value since Excel does not like out of bounds values,
      // even if the documentation says they were ok.
      int clippedValue = (int)zoomScale;
      // The zoom is cast to int first, and EnsureMagnificationIsValid may then change it through
      // the ref parameter before it is stored.
      Excel.Utilities.EnsureMagnificationIsValid(ref clippedValue);
      data.Magnification = clippedValue;
      data.SizeWithWindow = sizeWithWindow;
    }
    
    /// <summary>
    /// Writes the chartsheet's child elements in the order of the chartsheet schema sequence
    /// (sheetPr, sheetViews, sheetProtection, customSheetViews, margins, page setup, header/footer,
    /// drawing, legacy drawings, picture); reordering these calls would break that sequence.
    /// Returns null because all writing here is synchronous.
    /// </summary>
    private WorkItem SaveChartsheetElement(WorkbookSaveManagerExcel2007 saveManager, SheetRelationships relationships) {
      var workbook = saveManager.Workbook;
      var printOptions = _chartsheet.PrintOptions;
      var cache = saveManager.GetSheetSerializationCache(_chartsheet);
      SpreadsheetMLMain.WriteChartsheetElement(this);
      
      // The VML namespace is declared on the root only when a legacy drawing or legacy
      // header/footer drawing relationship was created.
      if (relationships.LegacyDrawingRelationshipId != null || relationships.LegacyDrawingHFRelationshipId != null)
        XmlWriteManager.WriteNamespaceDeclaration(VmlNamespace.Instance, false);
      
      this.SaveSheetPrElement();
      this.SaveSheetViewsElement();
      this.SaveSheetProtectionElement();
      this.SaveCustomSheetViewsElement();
      ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
      ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
      ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
      ObjectModelWorksheetPartManager.SaveDrawingElement(this, relationships.DrawingRelationshipId);
      ObjectModelWorksheetPartManager.SaveLegacyDrawingElement(this, relationships.LegacyDrawingRelationshipId);
      ObjectModelWorksheetPartManager.SaveLegacyDrawingHFElement(this, relationships.LegacyDrawingHFRelationshipId);
      // SavePictureElement receives the cache that holds the background image id assigned during
      // SaveCore.
      ObjectModelWorksheetPartManager.SavePictureElement(this, saveManager, cache);
      return null;
    }
    
    // 
    // Summary:
    //     <pageSetup paperSize="100" scale="100" firstPageNumber="2147483647" fitToWidth="1"
    //     fitToHeight="1" pageOrder="downThenOver" orientation="landscape" blackAndWhite="1" draft="1" cellComments="atEnd" useFirstPageNumber="1"
    //     errors="dash" horizontalDpi="4294967295" verticalDpi="4294967295" copies="1"
    //     r:id="rId1"/>
    private void SavePageSetupElement(ChartsheetPrintOptions printOptions) {
      // Nothing is written when the print options report no page setup info to serialize.
      if (!printOptions.ShouldSerializePageSetupInfo())
        return;

      string relId = null;

      // Printer settings are saved as their own part, waited on synchronously through GetResult.
      // The relationship id stays null when there are no settings or the creation returns no
      // result.
      if (printOptions.PrinterSettings != null) {
        var result = this.DocumentManager.CreatePart(ObjectModelPrinterSettingsPartManager.Instance,
          printOptions.PrinterSettings).GetResult();

        if (result != null)
          relId = result.Item2;
      }

      // Scale is fixed at 100, fit-to-page at 1 by 1 and page order at downThenOver; the remaining
      // values come from the print options, with numeric values cast to uint.
      SpreadsheetMLMain.WritePageSetupElement(this, (uint)printOptions.PaperSize, null, null, 100, (uint)printOptions.StartPageNumber,
        1, 1, ST_PageOrder.downThenOver, XlsxUtilities.ToST_Orientation(printOptions.Orientation), true,
        printOptions.PrintInBlackAndWhite, printOptions.DraftQuality, XlsxUtilities.ToST_CellComments(printOptions.PrintNotes),
        printOptions.PageNumbering == PageNumbering.UseStartPageNumber, XlsxUtilities.ToST_PrintError(printOptions.PrintErrors),
        (uint)printOptions.Resolution, (uint)printOptions.VerticalResolution, (uint)printOptions.NumberOfCopies, relId);
      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveCustomSheetViewElement(CustomView customView) {
      // A custom view without display options for this sheet produces no customSheetView element
      // at all.
      var displayOptions = (ChartsheetDisplayOptions)customView.GetSheetDisplayOptions(_chartsheet, false);

      if (displayOptions == null)
        return;

      SpreadsheetMLMain.WriteCustomChartSheetViewElement(this, (ST_Guid)customView.Id,
        (uint)displayOptions.Magnification, XlsxUtilities.ToST_SheetState(displayOptions.Visibility), displayOptions.SizeWithWindow);

      // Margin, page setup and header/footer elements are nested in the custom view only when the
      // view saves print options and has print options for this sheet.
      if (customView.SavePrintOptions) {
        var printOptions = customView.GetSheetPrintOptions(_chartsheet, false);

        if (printOptions != null) {
          ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
          ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
          ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
        }
      }

      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveCustomSheetViewsElement() {
      var workbook = ExcelDocumentManager.Workbook;

      if (!workbook.HasCustomViews)
        return;

      // Only write customSheetView entries if we have at least 1 custom view that contains not-null chartsheet display options.
      if (workbook.CustomViews.Any(v => v.GetSheetDisplayOptions(_chartsheet, false) != null)) {
        SpreadsheetMLMain.WriteCustomSheetViewsElement(this);

        // Every custom view is passed to SaveCustomSheetViewElement, which skips those without
        // display options for this sheet.
        Utilities.ForEach(workbook.CustomViews, this.SaveCustomSheetViewElement);

        XmlWriteManager.WriteEndElement();
      }
    }
    
    private void SaveSheetPrElement() {
      string vba = null;

      // The VBA code name is written only when the workbook carries 2007-format VBA data;
      // otherwise it is written as null.
      if (_chartsheet.Workbook.VBAData2007 != null)
        vba = _chartsheet.VBAObjectName;

      SpreadsheetMLMain.WriteSheetPrElement(this, false, false, null, false, false, true, vba, false, true);
      // The tab color is written inside sheetPr, so it must come before that element is closed.
      this.SaveTabColorElement();
      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveSheetProtectionElement() {
      // An unprotected chartsheet writes no sheetProtection element.
      if (!_chartsheet.IsProtected)
        return;

      var protection = _chartsheet.Protection;

      // AllowEditObjects actually maps to the xsd attribute "objects"
      // if objects = 0 then "object are not locked".
      // For protection, it's easier to turn this around and think of it in terms of "can you do it"
      // rather than "don't do it".
      bool strict = DocumentManager.Conformance == ST_ConformanceClass.strict;

      if (!strict) {
        // Even in a non-strict document, a present XOR password value of 0 switches to the strict
        // form. For example, transitional conformance with an XOR value of 0 writes the hash, salt
        // and spin count, while a null XOR value stays in the hex form with no password.
        var xorPassword = protection.PasswordInfo.GetXorPasswordValue();
        if(xorPassword != null && xorPassword == 0)
          strict = true;
      }
      
      if (strict) {
        string cryptProv;
        byte[] salt, hash;
        uint? spinCount;
        protection.PasswordInfo.GetStrictPasswordValue(out cryptProv, out hash, out salt, out spinCount);

        // The hash and salt are base64-encoded, and a null value stays absent. The permission
        // flags are inverted back to lock flags, so AllowEditObjects false writes objects as true.
        SpreadsheetMLMain.WriteChartSheetProtectionElement(this, cryptProv, hash == null ? null : Convert.ToBase64String(hash),
          salt == null ? null : Convert.ToBase64String(salt), spinCount, !protection.AllowEditObjects, !protection.AllowEditContents);
      }
      else {
        var xorPassword = protection.PasswordInfo.GetXorPasswordValue();
        // The XOR value is wrapped in the hex type for writing, and a null value leaves the
        // password attribute absent.
        var wrappedXorPassword = xorPassword == null ? null : new ST_UnsignedShortHex?(new ST_UnsignedShortHex(xorPassword.Value));
        SpreadsheetMLMain.WriteChartSheetProtectionElement(this, wrappedXorPassword, !protection.AllowEditObjects, !protection.AllowEditContents);
      }
      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveSheetViewElement() {
      var workbook = ExcelDocumentManager.Workbook;
      var displayOptions = _chartsheet.DisplayOptions;

      // The workbook view id is always 0. The tab counts as selected when this sheet is the
      // workbook's selected sheet, and otherwise uses the sheet's own IsTabSelected flag.
      SpreadsheetMLMain.WriteChartsheetViewElement(this, 0, workbook.WindowOptions.SelectedSheet == _chartsheet ? true : _chartsheet.IsTabSelected,
        (uint)displayOptions.Magnification, displayOptions.SizeWithWindow);

      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveSheetViewsElement() {
      // Exactly one sheetView element is written inside the sheetViews wrapper.
      SpreadsheetMLMain.WriteSheetViewsElement(this);
      this.SaveSheetViewElement();
      XmlWriteManager.WriteEndElement();
    }
    
    private void SaveTabColorElement() {
      // A sheet without tab color info writes no tabColor element.
      if (_chartsheet.TabColorInfo == null)
        return;

      // SaveColorInfo is given the tab color writer and ColorableItem.WorksheetTab, which selects
      // how this color is written.
      ObjectModelCommonPartHelpers.SaveColorInfo(this, _chartsheet.TabColorInfo, ColorableItem.WorksheetTab, SpreadsheetMLMain.WriteTabColorElement);
    }
  }
}
