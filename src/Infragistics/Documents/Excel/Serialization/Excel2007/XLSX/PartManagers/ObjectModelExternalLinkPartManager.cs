/*
 * Reads and writes the externalLink part of a workbook package, which links to another workbook
 * file, an OLE object or a DDE source. Loading works through element callbacks registered in the
 * constructor. Each callback finds its enclosing reference object on the part manager's context
 * stack and pushes new context for nested elements, in the chain externalBook, sheetData, row,
 * cell, v. The cell callback stores its column in an instance field, and the following v callback
 * reads it. Saving writes the externalLink element and then chooses the externalBook, oleLink or
 * ddeLink subtree by the runtime type of the save context. It closes every element with
 * WriteEndElement in nesting order.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
    using FormulaUtilities = Infragistics.Documents.Excel.FormulaUtilities;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Core.Packaging;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Used only through the static Instance, because the constructor is private, so the callbacks
    /// and the column field belong to that single object.
    /// </summary>
    internal sealed class ObjectModelExternalLinkPartManager : ExternalLinkPartManager {
        public static readonly ObjectModelExternalLinkPartManager Instance = new ObjectModelExternalLinkPartManager();

        /// <summary>
        /// Column of the most recent cell element. LoadCellElement sets it from the cell's A1
        /// reference, and LoadVElement reads it to know which column the next v value belongs to.
        /// </summary>
        short _currentColumnIndex;

        /// <summary>
        /// Maps each element's namespace-qualified name to its loader. Two oleItem names are
        /// registered, the main one and the 2009 one, and both go to LoadOleItemElement with a flag
        /// that picks the matching reader. Defined-name elements get their callbacks from the
        /// shared helper.
        /// </summary>
        private ObjectModelExternalLinkPartManager() {
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cell", LoadCellElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItem", p => LoadDdeItemElement(p), true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItems", LoadDdeItemsElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeLink", LoadDdeLinkElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/externalBook", LoadExternalBookElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/externalLink", LoadExternalLinkElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleItem", p => LoadOleItemElement(p, false), true);
            base.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/oleItem", p => LoadOleItemElement(p, true), true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleItems", LoadOleItemsElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleLink", LoadOleLinkElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/row", LoadRowElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetData", LoadSheetDataElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetDataSet", LoadSheetDataSetElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetName", LoadSheetNameElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetNames", LoadSheetNamesElement, true);
            base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/v", LoadVElement, true);

            ObjectModelCommonPartHelpers.RegisterDefinedNamesElementCallbacks(this);
        }

        #region Base Class Overrides

        /// <summary>
        /// The context decides which link subtree is written. If it is none of the three reference
        /// types, only an empty externalLink element is written. Returning null means no further
        /// work item follows.
        /// </summary>
        protected override WorkItem SaveCore(object context) {
            // Write externalLink element.
            SpreadsheetMLMain.WriteExternalLinkElement(this);

            // Save the appropriate reference subelement.
            ExternalWorkbookReference externalWorkbookReference = context as ExternalWorkbookReference;
            // Types are tested in order: external workbook, then OLE link, then DDE link. The
            // first match is the only subtree written.
            if (externalWorkbookReference != null) {
                this.SaveExternalBookElement(externalWorkbookReference);
            }
            else {
                OleLinkWorkbookReference oleLinkReference = context as OleLinkWorkbookReference;
                if (oleLinkReference != null) {
                    this.SaveOleLinkElement(oleLinkReference);
                }
                else {
                    DdeLinkWorkbookReference ddeLinkReference = context as DdeLinkWorkbookReference;
                    if (ddeLinkReference != null) {
                        this.SaveDdeLinkElement(ddeLinkReference);
                    }
                }
            }

            // Write end element for externalLink.
            XmlWriteManager.WriteEndElement();

            return null;
        }

        #endregion Base Class Overrides

        #region Helpers

        /// <summary>
        /// Needs the row values that LoadRowElement pushed. Without them it asserts in debug builds
        /// and skips the cell, and then the cell type is never pushed.
        /// </summary>
        static void LoadCellElement(XmlPartManagerBase partManager) {
            WorksheetReferenceExternalRowValues rowValues = partManager.ContextStack.Get<WorksheetReferenceExternalRowValues>();

            if (rowValues == null) {
                Debug.Assert(false, "Could not find valid row values");
                return;
            }

            string cellRef;
            ST_CellType cellType;
            uint styleIndex;   // This value is ignored by this implementation.
            // The style index is read only to satisfy the reader's signature.
            SpreadsheetMLMain.ReadCellElement(partManager, out cellRef, out cellType, out styleIndex);

            // Set aside the current cell column index for use when reading the 'v' element.
            var thisPartManager = (ObjectModelExternalLinkPartManager)partManager;
            int unusedRowIndex;
            // Only the column part of the reference is kept. The row comes from the enclosing row
            // element, whose values object is already on the stack.
            Excel.Utilities.ParseA1CellAddress(cellRef, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out thisPartManager._currentColumnIndex, out unusedRowIndex);

            // Push the current cell type onto the context stack.
            partManager.ContextStack.Push(cellType);
        }

        /// <summary>
        /// Needs the DDE link reference pushed by LoadDdeLinkElement. Items are appended in
        /// document order, which is the same order SaveDdeLinkElement writes them.
        /// </summary>
        static void LoadDdeItemElement(XmlPartManagerBase partManager) {
            DdeLinkWorkbookReference ddeLinkReference = partManager.ContextStack.Get<DdeLinkWorkbookReference>();

            if (ddeLinkReference == null) {
                Debug.Assert(false, "Could not find valid DDE Link reference");
                return;
            }

            string name; bool ole, advise, preferPic;
            SpreadsheetMLMain.ReadDdeItemElement(partManager, out name, out ole, out advise, out preferPic);
            ddeLinkReference.Items.Add(new DdeItem(name, ole, advise, preferPic));
        }

        /// <summary>
        /// The ddeItems wrapper has no data of its own. Its children are handled by
        /// LoadDdeItemElement.
        /// </summary>
        static void LoadDdeItemsElement(XmlPartManagerBase partManager) {
            // Do nothing.
        }

        /// <summary>
        /// Gets the DDE reference from the workbook using the reference and service values read
        /// here, and adds it to the load manager's list of workbook references. The reference is
        /// pushed so that ddeItem children can find it.
        /// </summary>
        static void LoadDdeLinkElement(XmlPartManagerBase partManager) {
            string reference, service;
            SpreadsheetMLMain.ReadDdeLinkElement(partManager, out reference, out service);

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
            DdeLinkWorkbookReference ddeLinkReference = excelDocumentManager.Workbook.GetDdeWorkbookReference(reference, service);
            excelDocumentManager.LoadManager.WorkbookReferences.Add(ddeLinkReference);

            partManager.LoadedData = ddeLinkReference;
            partManager.ContextStack.Push(ddeLinkReference);
        }

        /// <summary>
        /// Resolves the relationship id to a target Uri through the active part's relationships. If
        /// that fails, nothing is pushed, so the nested sheetName and sheetData handlers find no
        /// workbook reference and skip their elements.
        /// </summary>
        static void LoadExternalBookElement(XmlPartManagerBase partManager) {
            string relationshipId;
            SpreadsheetMLMain.ReadExternalBookElement(partManager, out relationshipId);

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
            Uri fileLocation = excelDocumentManager.GetRelationshipDataFromActivePart(relationshipId) as Uri;
            if (fileLocation == null) {
                Debug.Assert(false, "Could not find relationship reference in externalBook element");
                return;
            }

            // Unescape the file name so we can create an absolute uri out of it.
            string cleanUri = Utilities.CleanUri(fileLocation).ToString();
            cleanUri = Utilities.UnescapeFileName(cleanUri);
            WorkbookReferenceBase workbookRfereence = excelDocumentManager.Workbook.GetWorkbookReference(cleanUri);
            // The reference is added to the load list before its type is checked. A reference that
            // is not an ExternalWorkbookReference is still registered, but it is not pushed.
            excelDocumentManager.LoadManager.WorkbookReferences.Add(workbookRfereence);

            ExternalWorkbookReference externalWorkbookReference = workbookRfereence as ExternalWorkbookReference;
            if (externalWorkbookReference == null) {
                Debug.Assert(false, "Could not create external workbook reference");
                return;
            }

            partManager.LoadedData = externalWorkbookReference;
            partManager.ContextStack.Push(externalWorkbookReference);
        }

        /// <summary>
        /// The externalLink root holds no data. The subelement callbacks do the work.
        /// </summary>
        static void LoadExternalLinkElement(XmlPartManagerBase partManager) {
            // Do nothing.
        }

        /// <summary>
        /// Needs the worksheet reference pushed by LoadSheetDataElement. The row values it pushes
        /// are what the cell and v callbacks fill.
        /// </summary>
        static void LoadRowElement(XmlPartManagerBase partManager) {
            WorksheetReferenceExternal worksheetReference = partManager.ContextStack.Get<WorksheetReferenceExternal>();
            if (worksheetReference == null) {
                Debug.Assert(false, "Could not find valid worksheet reference");
                return;
            }

            uint rowIndex;
            SpreadsheetMLMain.ReadRowElement(partManager, out rowIndex);

            // The row index read from the file is one-based, so it is converted to the zero-based model index.
            WorksheetReferenceExternalRowValues rowValues = worksheetReference.GetRowValues((int)rowIndex - 1);
            partManager.ContextStack.Push(rowValues);
        }

        /// <summary>
        /// Needs the OLE link reference pushed by LoadOleLinkElement. The flag chooses between the
        /// main-namespace reader and the 2009-namespace reader, and both give the same four values.
        /// </summary>
        static void LoadOleItemElement(XmlPartManagerBase partManager, bool is2009Schema) {
            OleLinkWorkbookReference oleLinkReference = partManager.ContextStack.Get<OleLinkWorkbookReference>();

            if (oleLinkReference == null) {
                Debug.Assert(false, "Could not find valid Ole Link reference");
                return;
            }

            string name; bool icon, advise, preferPic;
            if (is2009Schema) {
                SpreadsheetML2009Main.ReadOleItemElement(partManager, out name, out icon, out advise, out preferPic);
            }
            else {
                SpreadsheetMLMain.ReadOleItemElement(partManager, out name, out icon, out advise, out preferPic);
            }

            oleLinkReference.Items.Add(new OleItem(name, icon, advise, preferPic));
        }

        /// <summary>
        /// The oleItems wrapper has no data of its own. Its children are handled by
        /// LoadOleItemElement.
        /// </summary>
        static void LoadOleItemsElement(XmlPartManagerBase partManager) {
            // Do nothing.
        }

        /// <summary>
        /// The reader returns the relationship id first and the program id second. The id is
        /// resolved to the linked object's Uri, which is cleaned and then combined with the program
        /// id to get the workbook's OLE reference.
        /// </summary>
        static void LoadOleLinkElement(XmlPartManagerBase partManager) {
            string programId, reference;
            SpreadsheetMLMain.ReadOleLinkElement(partManager, out reference, out programId);

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
            Uri objectLink = excelDocumentManager.GetRelationshipDataFromActivePart(reference) as Uri;
            if (objectLink == null) {
                Debug.Assert(false, "Could not find relationship reference in oleLink element");
                return;
            }

            OleLinkWorkbookReference oleLinkReference = excelDocumentManager.Workbook.GetOleWorkbookReference(programId, Utilities.CleanUri(objectLink));
            excelDocumentManager.LoadManager.WorkbookReferences.Add(oleLinkReference);

            partManager.LoadedData = oleLinkReference;
            partManager.ContextStack.Push(oleLinkReference);
        }

        /// <summary>
        /// The sheetId is used directly as an index into the external workbook's worksheet
        /// references. The saver writes each sheet's position in WorksheetNames as its sheetId, so
        /// sheet names and data pair up by index. For example, the third sheetName pairs with
        /// sheetId 2.
        /// </summary>
        static void LoadSheetDataElement(XmlPartManagerBase partManager) {
            ExternalWorkbookReference workbookReference = partManager.ContextStack.Get<ExternalWorkbookReference>();

            if (workbookReference == null) {
                Debug.Assert(false, "Could not find valid workbook reference");
                return;
            }

            uint sheetId; bool refreshError;
            SpreadsheetMLMain.ReadSheetDataElement(partManager, out sheetId, out refreshError);

            WorksheetReference singleWorksheetReference = workbookReference.GetWorksheetReference((int)sheetId);

            partManager.ContextStack.Push(singleWorksheetReference);
        }

        static void LoadSheetDataSetElement(XmlPartManagerBase partManager) {
            // Do nothing.
        }

        /// <summary>
        /// Names are appended in document order, so a name's index in the list matches the sheetId
        /// used by sheetData elements.
        /// </summary>
        static void LoadSheetNameElement(XmlPartManagerBase partManager) {
            ExternalWorkbookReference workbookReference = partManager.ContextStack.Get<ExternalWorkbookReference>();
            if (workbookReference == null) {
                Debug.Assert(false, "Could not find valid workbook reference");
                return;
            }

            string val;
            SpreadsheetMLMain.ReadSheetNameElement(partManager, out val);
            workbookReference.WorksheetNames.Add(val);
        }

        /// <summary>
        /// The sheetNames wrapper has no data of its own. Its children are handled by
        /// LoadSheetNameElement.
        /// </summary>
        static void LoadSheetNamesElement(XmlPartManagerBase partManager) {
            // Do nothing.
        }

        /// <summary>
        /// Depends on a cell element having come just before. Its column index tells where the
        /// value is stored.
        /// </summary>
        static void LoadVElement(XmlPartManagerBase partManager) {
            WorksheetReferenceExternalRowValues rowValues = partManager.ContextStack.Get<WorksheetReferenceExternalRowValues>();
            if (rowValues == null) {
                Debug.Assert(false, "Could not find valid row values");
                return;
            }

            // Get the current column.
            var thisPartManager = (ObjectModelExternalLinkPartManager)partManager;

            // The shared helper turns the v text into a typed value. The result is cached in the
            // current row under the current cell's column.
            object value = ObjectModelCommonPartHelpers.LoadVElementHelper(partManager, thisPartManager._currentColumnIndex);
            rowValues.SetCachedValue(thisPartManager._currentColumnIndex, value);
        }

        /// <summary>
        /// Writes ddeLink with its service and topic, then ddeItems. Each ddeItem is closed right
        /// after it is written because it has no children.
        /// </summary>
        void SaveDdeLinkElement(DdeLinkWorkbookReference ddeLinkReference) {
            ObjectModelExcelDocumentManager edm = this.ExcelDocumentManager;
            WorkbookSaveManagerExcel2007 sm = edm.SaveManager;
            Workbook wb = sm.Workbook;

            // Write ddeLink element.
            SpreadsheetMLMain.WriteDdeLinkElement(this, ddeLinkReference.Service, ddeLinkReference.Topic);

            // Write ddeItems element.
            SpreadsheetMLMain.WriteDdeItemsElement(this);

            // Write ddeItem items.
            foreach (DdeItem item in ddeLinkReference.Items) {
                SpreadsheetMLMain.WriteDdeItemElement(this, item.Name, item.Ole, item.Advise, item.PreferPic);
                XmlWriteManager.WriteEndElement();
            }

            // Write end element for ddeItems
            XmlWriteManager.WriteEndElement();

            // Write end element for ddeLink
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Turns the reference's FileName into a relationship target Uri, and then writes, in
        /// order, externalBook, sheetNames, definedNames and sheetDataSet. The first three are
        /// written only when there is content for them.
        /// </summary>
        void SaveExternalBookElement(ExternalWorkbookReference externalWorkbookReference) {
            ObjectModelExcelDocumentManager edm = this.ExcelDocumentManager;
            WorkbookSaveManagerExcel2007 sm = edm.SaveManager;
            Workbook wb = sm.Workbook;

            // Create relationship with file name.
            string fileName = externalWorkbookReference.FileName;
            string escapedFileName = Utilities.EscapeFileName(fileName);

            // If the file name appears to be a file URI, then point to it.
            bool isFileScheme = escapedFileName.StartsWith("file://");

            Uri relativeUri;
            if (isFileScheme) {
                relativeUri = new Uri(escapedFileName, UriKind.Absolute);
            }
            else if (sm.FilePath != null) {
                // Create a relative path if possible.
                if (!Path.IsPathRooted(fileName) || Path.GetPathRoot(fileName) == Path.GetPathRoot(sm.FilePath)) {

                    // In cases where the file name is relative to the current directory and contains
                    // 'http:' (without the '//'), the relative path generated by GetRelativePath can
                    // start with '//', which looks like a path to a server. Chop the leading '/'.
                    string relativePath = PackageUtilities.GetRelativePath(sm.FilePath, externalWorkbookReference.FileName, Utilities.PathDirectorySeparatorChar, true);
                    if (relativePath.StartsWith("//")) {
                        relativePath = relativePath.Substring(1);
                    }

                    relativePath = Utilities.EscapeFileName(relativePath);
                    relativeUri = UriUtilities.CreateRelativeOrAbsoluteURI(relativePath);
                }
                else if (escapedFileName.StartsWith("/")) {
                    relativeUri = UriUtilities.CreateRelativeOrAbsoluteURI(escapedFileName);
                }
                else {
                    if (!isFileScheme)
                        escapedFileName = escapedFileName.Insert(0, "file:///");

                    relativeUri = new Uri(escapedFileName, UriKind.Absolute);
                }
            }
            else if (Path.IsPathRooted(escapedFileName)) {
                // Convert absolute paths to absolute URIs.
                string value = escapedFileName;

                if (!isFileScheme)
                    escapedFileName = escapedFileName.Insert(0, "file:///");

                try {
                    relativeUri = new Uri(escapedFileName, UriKind.Absolute);
                }
                catch (UriFormatException) {
                    // The file name may not form a valid absolute URI, so strip
                    // the root and create the URI from the rest.
                    string root = Path.GetPathRoot(value);

                    // Only the root is removed. If the whole value is its root, the value is left
                    // unchanged.
                    if (root != null && root != value)
                        escapedFileName = value.Substring(root.Length);

                    relativeUri = UriUtilities.CreateRelativeOrAbsoluteURI(escapedFileName);
                }
            }
            else {
                // Since we could not locate a relative path, treat
                // this as relative to a server root.
                relativeUri = UriUtilities.CreateRelativeOrAbsoluteURI(escapedFileName);
            }

            // The relationship id written into externalBook is what LoadExternalBookElement later
            // resolves back to a Uri.
            string rid = edm.CreateExternalRelationship(relativeUri, edm.GetExternalLinkPathRelationshipType());

            // Write externalBook element.
            SpreadsheetMLMain.WriteExternalBookElement(this, rid);

            // Write sheetNames and sheetName items if any worksheets are referenced.
            if (externalWorkbookReference.WorksheetNames.Count > 0) {
                SpreadsheetMLMain.WriteSheetNamesElement(this);

                foreach (string s in externalWorkbookReference.WorksheetNames) {
                    SpreadsheetMLMain.WriteSheetNameElement(this, s);
                    XmlWriteManager.WriteEndElement();
                }

                XmlWriteManager.WriteEndElement();
            }

            // Defined names go between sheetNames and sheetDataSet.
            if (externalWorkbookReference.NamedReferences.Count > 0) {
                ObjectModelCommonPartHelpers.SaveDefinedNamesElement(this, externalWorkbookReference);
            }

            // Write sheetDataSet element and cached values if any worksheets are referenced.
            if (externalWorkbookReference.WorksheetNames.Count > 0) {
                SpreadsheetMLMain.WriteSheetDataSetElement(this);

                // The loop index becomes the sheetId, matching the position in WorksheetNames.
                // Entries that are not WorksheetReferenceExternal are skipped, and their index is
                // not reused, so the written sheetIds can have gaps.
                for (int i = 0; i < externalWorkbookReference.WorksheetNames.Count; i++) {
                    WorksheetReferenceExternal worksheetReference = externalWorkbookReference.GetWorksheetReference(i) as WorksheetReferenceExternal;
                    if (worksheetReference == null)
                        continue;

                    SpreadsheetMLMain.WriteSheetDataElement(this, (uint)i, false);

                    foreach (WorksheetReferenceExternalRowValues rowValues in worksheetReference.CachedRowValues) {
                        // Model rows are zero-based and the file is one-based. For example,
                        // RowIndex 4 is written as r="5".
                        SpreadsheetMLMain.WriteRowElement(this, (uint)rowValues.RowIndex + 1);
                        foreach (KeyValuePair<short, object> rowValue in rowValues.CachedValues) {
                            // Write cell element.
                            ST_CellType encodedType;
                            string encodedValue;
                            // Gives the cell type attribute and the text for the v element from
                            // the cached object.
                            WorkbookSaveManagerExcel2007.GetCellValueInfo(rowValue.Value, out encodedType, out encodedValue);
                            // The A1 reference is built from the row and the cached column key,
                            // and the style index is always 0.
                            SpreadsheetMLMain.WriteCellElement(this,
                                                               FormulaUtilities.CellAddress.GetCellReferenceString(rowValues.RowIndex,
                                                                                                                   rowValue.Key,
                                                                                                                   wb.CurrentFormat,
                                                                                                                   true, true, -1, -1, false, CellReferenceMode.A1),
                                                               encodedType, 0);

                            // Write inline simple value.  This is a non-string value.
                            SpreadsheetMLMain.WriteVElement(this, encodedValue);

                            // Write end v element.
                            XmlWriteManager.WriteEndElement();

                            // Write end cell element.
                            XmlWriteManager.WriteEndElement();
                        }

                        // Write end row element.
                        XmlWriteManager.WriteEndElement();
                    }

                    // Write end sheetData element.
                    XmlWriteManager.WriteEndElement();
                }

                XmlWriteManager.WriteEndElement();
            }

            // Write end externalBook element.
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Creates an external OLE-object relationship to the linked object and writes its id with
        /// the program id. The items are always written with the main-namespace writer, even when
        /// they were loaded from the 2009 element.
        /// </summary>
        void SaveOleLinkElement(OleLinkWorkbookReference oleLinkReference) {
            ObjectModelExcelDocumentManager edm = this.ExcelDocumentManager;
            WorkbookSaveManagerExcel2007 sm = edm.SaveManager;
            Workbook wb = sm.Workbook;

            // Create relationship with linked object.
            string rid = edm.CreateExternalRelationship(oleLinkReference.ObjectLink, edm.GetOleObjectRelationshipType());

            // Write oleLink element.
            SpreadsheetMLMain.WriteOleLinkElement(this, rid, oleLinkReference.ProgId);

            // Write oleItems element.
            SpreadsheetMLMain.WriteOleItemsElement(this);

            // Write oleItem items.
            foreach (OleItem item in oleLinkReference.Items) {
                SpreadsheetMLMain.WriteOleItemElement(this, item.Name, item.Icon, item.Advise, item.PreferPic);
                XmlWriteManager.WriteEndElement();
            }

            // Write end element for oleItems
            XmlWriteManager.WriteEndElement();

            // Write end element for oleLink
            XmlWriteManager.WriteEndElement();
        }

        #endregion Helpers

        #region Properties

        public ObjectModelExcelDocumentManager ExcelDocumentManager {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// A direct cast, so a part manager with any other kind of document manager throws
        /// InvalidCastException.
        /// </summary>
        static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager) {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion Properties
    }
}
