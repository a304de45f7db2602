/*
 * Small helper objects used while saving a worksheet part. Each one carries the state it needs in
 * public fields, which the caller fills before calling its single method. That method forwards to
 * the owning ObjectModelWorksheetPartManager or to SpreadsheetMLMain. RowSaver keeps a running
 * cell count across SaveRow calls, so one instance is meant to be reused for a run of rows.
 * SheetElementsSaver writes the sheet-level elements in a fixed order and passes the 3D data
 * validations to a separate extension-list step.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using SpreadsheetMLMain = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Manages the XML which makes up the parts for Excel worksheets.
    /// </summary>
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        #region Nested Types

        private sealed partial class DataValidationWriter
        {
            /// <summary>
            /// Writes one validation rule, together with the cells it applies to, by delegating to
            /// the part manager's element writer.
            /// </summary>
            internal void SaveDataValidation( KeyValuePair<DataValidationRule, WorksheetReferenceCollection> d )
            {
                this.partManager.SaveDataValidationElement( this.saveManager, d, true );
            }
        }

        /// <summary>
        /// Both fields must be set before WriteLegacyDrawing is called. The method writes the
        /// legacy drawing element and then closes the current XML element with WriteEndElement.
        /// </summary>
        private sealed class LegacyDrawingWriter
        {
            public XmlPartManagerBase partManager;
            public string relationshipId;

            internal void WriteLegacyDrawing()
            {
                SpreadsheetMLMain.WriteLegacyDrawingElement( this.partManager, this.relationshipId );
                this.partManager.XmlWriteManager.WriteEndElement();
            }
        }

        /// <summary>
        /// Follows the same pattern as LegacyDrawingWriter, using the header/footer legacy drawing
        /// relationship id.
        /// </summary>
        private sealed class LegacyDrawingHFWriter
        {
            public XmlPartManagerBase partManager;
            public string relationshipIdLegacy;

            internal void WriteLegacyDrawingHF()
            {
                SpreadsheetMLMain.WriteLegacyDrawingHFElement( this.partManager, this.relationshipIdLegacy );
                this.partManager.XmlWriteManager.WriteEndElement();
            }
        }

        private sealed class RowSaver
        {
            public WorkbookSaveManagerExcel2007 saveManager;
            public int cellCount;
            public ObjectModelWorksheetPartManager owner;

            /// <summary>
            /// Adds the number of cells written for this row to cellCount. A row with no
            /// serialization cache writes nothing and returns true. Once the total passes 1000 (for
            /// example 600 then 500, giving 1100), the count resets to zero and false is returned.
            /// The caller therefore gets a false result roughly every thousand cells.
            /// </summary>
            internal bool SaveRow( WorksheetRow row )
            {
                WorksheetRowSerializationCache rowSerializationCache = this.saveManager.GetSerializationCache( row );
                if ( null != rowSerializationCache )
                {
                    this.cellCount += this.owner.SaveRowElement( this.saveManager, row, rowSerializationCache );
                    if ( this.cellCount > 1000 )
                    {
                        this.cellCount = 0;
                        return false;
                    }
                }
                return true;
            }
        }

        private sealed class SheetElementsSaver
        {
            public WorkbookSaveManagerExcel2007 saveManager;
            public List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidationsNon3d;
            public PrintOptions printOptions;
            public SheetRelationships relationships;
            public WorksheetSerializationCache cache;
            public List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d;
            public ObjectModelWorksheetPartManager owner;

            /// <summary>
            /// The calls follow the element sequence that the SpreadsheetML worksheet schema
            /// requires, so reordering them can produce an invalid file. Only the non-3D data
            /// validations are written here.
            /// </summary>
            internal void SaveElements()
            {
                this.owner.SaveSheetCalcPrElement();
                this.owner.SaveSheetProtectionElement();
                this.owner.SaveProtectedRangesElement();
                this.owner.SaveAutoFilterElement( this.saveManager );
                this.owner.SaveSortStateElement( this.saveManager, this.owner._worksheet.SortSettings.Region, this.owner._worksheet.SortSettings, false, this.owner._worksheet.SortSettings.SortType );
                this.owner.SaveCustomSheetViewsElement();
                this.owner.SaveMergeCellsElement();
                this.owner.SaveConditionalFormatting( this.saveManager );
                this.owner.SaveDataValidationsElement( this.saveManager, this.dataValidationsNon3d );
                this.owner.SaveHyperlinksElement();
                this.owner.SavePrintOptionsElement( this.printOptions );
                ObjectModelWorksheetPartManager.SavePageMarginsElement( this.owner, this.printOptions );
                ObjectModelWorksheetPartManager.SavePageSetupElement( this.owner, this.printOptions );
                ObjectModelWorksheetPartManager.SaveHeaderFooterElement( this.owner, this.printOptions );
                this.owner.SaveRowBreaksElement( this.printOptions );
                this.owner.SaveColBreaksElement( this.printOptions );
                ObjectModelWorksheetPartManager.SaveDrawingElement( this.owner, this.relationships.DrawingRelationshipId );
                ObjectModelWorksheetPartManager.SaveLegacyDrawingElement( this.owner, this.relationships.LegacyDrawingRelationshipId );
                ObjectModelWorksheetPartManager.SaveLegacyDrawingHFElement( this.owner, this.relationships.LegacyDrawingHFRelationshipId );
                ObjectModelWorksheetPartManager.SavePictureElement( this.owner, this.saveManager, this.cache );
            }

            /// <summary>
            /// Writes the extension list with the 3D data validations and returns the work item
            /// produced by SaveExtLstElement.
            /// </summary>
            internal Infragistics.Documents.Core.WorkItem SaveExtLst()
            {
                return this.owner.SaveExtLstElement( this.saveManager, this.dataValidations3d );
            }
        }

        /// <summary>
        /// Signature for a callback that reads a CT_Formula element through the part manager and
        /// returns its text in value.
        /// </summary>
        private delegate void ReadCT_FormulaElementCallback( XmlPartManagerBase partManager, out string value );

        #endregion //Nested Types
    }
}
