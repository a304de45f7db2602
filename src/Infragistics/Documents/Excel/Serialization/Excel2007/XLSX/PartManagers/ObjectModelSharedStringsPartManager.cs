/*
 * Reads and writes the workbook's shared string table part. On load, the constructor's callbacks
 * push a FormattedStringElement when each si element opens. The common formatted-string callbacks
 * fill that element, and when the si closes it is added to the load manager's SharedStringTable.
 * For the sst root element, only its counts are read. On save, the sst start element is written
 * with the save manager's totals, and each shared string is then written as an si element in
 * slices. The sst element is closed once all slices finish.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	internal sealed class ObjectModelSharedStringsPartManager : SharedStringsPartManager {
		public static readonly ObjectModelSharedStringsPartManager Instance = new ObjectModelSharedStringsPartManager();

		private ObjectModelSharedStringsPartManager() {
			// The si start and end callbacks work as a pair: the start pushes the element that the
			// end callback reads back from the context stack.
			this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/si", LoadSiElement, true );
			this.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/si", LoadSiEndElement, true );

			this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/sst", LoadSstElement, true );

			ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks( this );
		}

		protected override WorkItem SaveCore( object context ) {

			WorkbookSaveManagerExcel2007 saveManager = this.ExcelDocumentManager.SaveManager;

			// The sst start element carries the total number of string uses and the unique count,
			// which is cast to uint for the writer.
			SpreadsheetMLMain.WriteSstElement( this, saveManager.TotalStringsUsedInDocument, ( uint )saveManager.TotalSharedStringCount );

			// Read once before slicing so that every string written in this save uses the same
			// setting.
			bool shouldRemoveCarriageReturns = saveManager.Workbook.ShouldRemoveCarriageReturnsOnSave;
			int stringCount = 0;

			return saveManager.GetSharedStrings().ForEachSlice( stringElement => {
					this.SaveSiElement( saveManager, stringElement, shouldRemoveCarriageReturns );
				
					// For performance reasons give up control after every 1000 element is processed
				    if ( ++stringCount > 1000 ) {
				        stringCount = 0;
				        return false;
				    }

				    return true;
			    } )
			    .Then( () => {
				    // Runs after the last slice, so every si element is written inside the sst
				    // element before it is closed.
				    this.XmlWriteManager.WriteEndElement();				    
			    } );
		}

		#region Private Methods

		#region LoadSiElement

		private static void LoadSiElement( XmlPartManagerBase partManager ) {
			partManager.ContextStack.Push( new FormattedStringElement() );
		}

		#endregion //LoadSiElement

		#region LoadSiEndElement

		private static void LoadSiEndElement( XmlPartManagerBase partManager ) {

			// Null when no si start pushed an element, and then nothing is added to the table.
			FormattedStringElement fse = partManager.ContextStack.Get<FormattedStringElement>();
			if ( fse == null ) {
				return;
			}

			StringElement se = fse;
			// A string without formatting is stored as an unformatted clone rather than as the
			// FormattedStringElement itself.
			if ( !fse.HasFormatting ) {
				se = se.CloneAsUnformatted();
			}

			// Strings are added in document order, because cells refer to shared strings by their
			// zero-based position in this table.
			GetExcelDocumentManager( partManager ).LoadManager.SharedStringTable.Add( se );
		}

		#endregion //LoadSiEndElement

		#region LoadSstElement

		private static void LoadSstElement( XmlPartManagerBase partManager ) {
			uint? totalCount, uniqueCount;
			SpreadsheetMLMain.ReadSstElement( partManager, out totalCount, out uniqueCount );
		}

		#endregion //LoadSstElement

		#region SaveSiElement

		private void SaveSiElement( WorkbookSaveManagerExcel2007 saveManager, StringElement element, bool removeCarriageReturns ) {

			// The element that is written is the one returned by RemoveCarriageReturns for this
			// workbook.
			if ( removeCarriageReturns ) {
				element = element.RemoveCarriageReturns( saveManager.Workbook );
			}

			ObjectModelCommonPartHelpers.SaveFormattedStringElement( this, saveManager, element, SpreadsheetMLMain.WriteSiElement );
		}

		#endregion //SaveSiElement

		#endregion Private Methods

		#region ExcelDocumentManager

		public ObjectModelExcelDocumentManager ExcelDocumentManager {
			get { return GetExcelDocumentManager( this ); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( XmlPartManagerBase partManager ) {
			return ( ObjectModelExcelDocumentManager )( object )partManager.DocumentManager;
		}

		#endregion //ExcelDocumentManager
	}
}
