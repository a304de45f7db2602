using System;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	/// <summary>
	/// Handles pivot table definition parts, which are kept as unknown structures and written back
	/// unchanged except for the relationship to their cache definition.
	/// </summary>
	internal sealed class ObjectModelPivotTablePartManager : PivotTablePartManager {
		private ObjectModelPivotTablePartManager() { }

		public static readonly ObjectModelPivotTablePartManager Instance = new ObjectModelPivotTablePartManager();

		public override UnknownElementAction GetUnknownElementAction( string strictElementName ) {
			// Every unknown element is cached rather than skipped, so the whole pivot table
			// definition survives the round trip.
			return UnknownElementAction.CacheStructure;
		}

        public override void OnUnknownStructureLoaded( UnknownStructure unknownStructure ) {
	
			// LoadedData is set first, before the worksheet lookup, so the structure is kept even
			// when no owning worksheet is found.
			this.LoadedData = unknownStructure;
	        // The differential formats are read while the document manager is still positioned on
	        // this part, before the structure is handed to the worksheet.
	        this.GatherDxfs( unknownStructure );
	        Worksheet worksheet = this.GetOwningWorksheet();
			// With no owning sheet the pivot table is not registered anywhere and so is not saved
			// again.
			if ( worksheet == null ) {
				return;
			}

			worksheet.AddPivotTable( new PivotTableInfo( unknownStructure, this.GetAssociatedPivotCacheDefinition() ) );
		}

		protected override WorkItem SaveCore( object context ) {

			PivotTableInfo info = context as PivotTableInfo;
			if ( info == null ) {
				return null;
			}

			// The cached structure is written back as loaded, so any format tags gathered on load
			// travel with it.
			this.XmlWriteManager.WriteUnknownStructure( ( UnknownStructure )info.PivotTableData );

			// create the part relationship between this part and the cache definition if it exists
			if ( info.PivotCacheDefinitionData != null ) {
				Uri relTarget = this.ExcelDocumentManager.GetPartUri( info.PivotCacheDefinitionData );

				if ( relTarget != null ) {
					this.ExcelDocumentManager.CreateInternalRelationship( relTarget, ObjectModelPivotCacheDefinitionPartManager.Instance );
				}
			}

			return null;
		}

		/// <summary>
		/// Get the associated pivot cache definition, if it exists. This will return null if 
		/// the associated pivot cache definition part data is not available, or if 
		/// a pivot cache definition part doesn't actually exist.
		/// </summary>
		/// <returns>The pivot cache definition associated with loaded PivotTable</returns>
		private RoundTripControlData GetAssociatedPivotCacheDefinition() {

			OfficeDocumentManager documentManager = this.DocumentManager;

			// get pivot cache definition relationship type
			string pivotCacheDefinitionRelationshipType = ObjectModelPivotCacheDefinitionPartManager.Instance.GetRelationshipType( documentManager.Conformance );
			
			// get the pivot cache definition part relationship
			var pivotCacheDefinitionRelationship = documentManager.ActivePart.GetRelationships().Where(
				r => r.TargetMode == RelationshipTargetMode.Internal &&
				 	 r.RelationshipType == pivotCacheDefinitionRelationshipType ).FirstOrDefault();

			if ( pivotCacheDefinitionRelationship == null ) {
				return null;	// the associated pivot cache definition part doesn't exist
			}

			return documentManager.GetPartData( pivotCacheDefinitionRelationship ) as RoundTripControlData;	// null if the part data is not round trip control data
		}

		/// <summary>
		/// Gets the worksheet this pivot table will be contained in
		/// </summary>
		/// <returns>Owning worksheet</returns>
		private Worksheet GetOwningWorksheet() {

			ObjectModelExcelDocumentManager documentManager = this.ExcelDocumentManager;
			WorkbookLoadManagerExcel2007 loadManager = documentManager.LoadManager;

			// An empty parent stack means this part was not reached through a sheet, so there is
			// no owner to look up.
			if ( documentManager.ParentPartStack.Count == 0 ) {
				return null;
			}

			// The parent part's URI is the key the load manager uses for its sheets.
			string ownerPath = documentManager.ParentPartStack.Peek().Uri.ToString();
			return ( Worksheet )( object )loadManager.GetSheet( ownerPath );
		}

		/// <summary>
		/// Iterates over each format element in the formats element of a pivot table definition
		/// unknown structure and stores the differential format read for each element
		/// as that element's round trip tag.
		/// </summary>
		private void GatherDxfs( UnknownStructure unknownStructure ) {

			ObjectModelExcelDocumentManager documentManager = this.ExcelDocumentManager;
			WorkbookLoadManagerExcel2007 loadManager = documentManager.LoadManager;
			var rootName = unknownStructure.RootElement.ElementName;

			// Only a root with the strict pivotTableDefinition name is scanned; any other root is
			// left untouched.
			if ( rootName.GetStrictQualifiedName( documentManager ) != "http://purl.oclc.org/ooxml/spreadsheetml/main/pivotTableDefinition" ) {
				return;
			}

			UnknownElementCache formatsElement = unknownStructure.RootElement.GetChild( "http://purl.oclc.org/ooxml/spreadsheetml/main/formats", documentManager );
			if ( formatsElement == null ) {
				return;
			}

			foreach ( UnknownElementCache formatElement in formatsElement.GetChildren( "http://purl.oclc.org/ooxml/spreadsheetml/main/format", documentManager ) ) {
				WorksheetCellFormatData cf;
				// Format elements whose differential format cannot be read get no round trip tag.
				if ( WorkbookLoadManagerExcel2007.TryGetDxf( formatElement, documentManager, out cf ) ) {
					formatElement.RoundTripTag = cf;
				}
			}
		}

		#region ExcelDocumentManager

		public ObjectModelExcelDocumentManager ExcelDocumentManager {
			get { return GetExcelDocumentManager( this ); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( PartManagerBase partManager ) {
			return ( ObjectModelExcelDocumentManager )( object )partManager.DocumentManager;
		}

		#endregion //ExcelDocumentManager
	}
}
