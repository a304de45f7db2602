using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using ST_CellFormulaType = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellFormulaType;
using ST_PaneState = Infragistics.Documents.OfficeOpenXml.Excel.ST_PaneState;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Worksheet part manager.
	/// </summary>
	internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
	{
		#region Private Members


		#endregion Private Members

        #region LoadF Element (CT_CellFormula - 18.17.4)
        /// <summary>
        /// Handles the end of the loading of an f element.
        /// </summary>
        private static void LoadFElement(XmlPartManagerBase partManager)
        {
            // Runs at the end of an f element inside a cell. Any formula outside a row context is
            // ignored.
            ObjectModelWorksheetPartManager typedManager = ( ObjectModelWorksheetPartManager )partManager;
            var row = partManager.ContextStack.Get<WorksheetRow>();
            if (row == null)
                return;

            ST_CellFormulaType type;
            bool alwaysCalculateDataArray;
            string sharedFormulaAddress;
            bool twoDimensional;
            bool rowInput;
            bool firstInputCellDeleted;
            bool secondInputCellDeleted;
            string cellReferenceX;
            string cellReferenceY;
            bool isDirtyOnLoad;
            uint? sharedGroup;
            bool calculateArrayCached;
            string content;
            
            NamespaceDefinitions.SpreadsheetMLMain.ReadFElement(partManager,
                out type, 
                out alwaysCalculateDataArray, 
                out sharedFormulaAddress,
                out twoDimensional, 
                out rowInput, 
                out firstInputCellDeleted, 
                out secondInputCellDeleted, 
                out cellReferenceX, 
                out cellReferenceY, 
                out isDirtyOnLoad, 
                out sharedGroup, 
                out calculateArrayCached, 
                out content);

            Worksheet worksheet = row.Worksheet;
            ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager( partManager );
            Workbook workbook = documentManager.Workbook;

            WorksheetCell cellX = null;
            WorksheetCell cellY = null;

            // First figure out if this formula applied to a data table.  The type of the data table affects how
            // the formula is interpreted.
            short x;
            int y;
            if ( cellReferenceX != null &&
				Utilities.ParseA1CellAddress( cellReferenceX, WorkbookFormat.Excel2007, System.Globalization.CultureInfo.InvariantCulture, out x, out y ) )
                cellX = worksheet.Rows[y].Cells[x];

            short x2;
            int y2;
            if ( cellReferenceY != null &&
				Utilities.ParseA1CellAddress( cellReferenceY, WorkbookFormat.Excel2007, System.Globalization.CultureInfo.InvariantCulture, out x2, out y2 ) )
                cellY = worksheet.Rows[y2].Cells[x2];

            WorksheetRegion formulaRegion = sharedFormulaAddress != null
				? Utilities.ParseA1RegionAddress( sharedFormulaAddress, worksheet, System.Globalization.CultureInfo.InvariantCulture )
				: null;

			// The text is preprocessed before the switch so that every formula type parses the
			// same adjusted string.
			WorkbookLoadManagerExcel2007.PreprocessLoadedFormula( ref content );

			switch ( type )
			{
				case ST_CellFormulaType.normal:
					if ( content != null )
					{
						// Normal type formula
						FormulaType formulaType = FormulaType.Formula;
						FormulaUtilities.FormulaContext formulaContext = FormulaParser.CreateFormulaContext( documentManager.Workbook, worksheet, row, typedManager._currentColumnIndex, System.Globalization.CultureInfo.InvariantCulture, CellReferenceMode.A1, formulaType );

						Formula formula;
						// A parsed normal formula is reused only when the load manager enables it.
						// The cached instance is cloned because every cell needs its own formula;
						// the stored instance itself is never applied to a cell.
						if ( documentManager.LoadManager.IsDuplicateFormulaParsingOptimized &&
							typedManager._parsedNormalFormulas.TryGetValue( content, out formula ) )
						{
							formula = formula.Clone();
						}
						else
						{
							formula = Formula.Parse( content, formulaType, formulaContext, documentManager.LoadManager.OrderedExternalReferences );
							// The indexer is used so that a repeated text replaces the cached
							// entry instead of throwing on a duplicate key.
							typedManager._parsedNormalFormulas[ content ] = formula;
						}

						// Check the isDirtyOnLoad flag after the formula is parsed.  If there was a problem while parsing like an
						// invalid cell reference or a function without the Excel prefix, Infragistics.Excel will only capture
						// the string, placed in the result list, and return an Error formula.  If the Error formula is marked as 
						// dirty on load, Excel might try to recalculate it and throw another error then even if it isn't actually
						// necessary.
						//
						if ( isDirtyOnLoad )
							formula.IsDirtyOnLoad = isDirtyOnLoad;

						formula.ApplyTo( row, typedManager._currentColumnIndex, ApplyFormulaFlags.None );

						return;
					}
					break;

				case ST_CellFormulaType.array:
					if ( content != null )
					{
						// Array type formula
						Formula formula = Formula.Parse( content, CellReferenceMode.A1, FormulaType.Array, documentManager.Workbook.CurrentFormat, System.Globalization.CultureInfo.InvariantCulture, documentManager.LoadManager.OrderedExternalReferences );
						if ( isDirtyOnLoad )
							formula.IsDirtyOnLoad = isDirtyOnLoad;
						
						// Array text with no ref range is parsed but never applied. The switch
						// then breaks and the formula is dropped.
						if ( formulaRegion != null )
						{
							( (ArrayFormula)formula ).ApplyTo( formulaRegion );
							return;
						}
					}
					break;

				case ST_CellFormulaType.dataTable:
					if (formulaRegion != null)
					{
						// The stored region excludes the row and column of input values, so it is
						// widened one row up and one column left to take them in. Example: a
						// stored range of B2:D4 becomes A1:D4 before the data table is added.
						formulaRegion = worksheet.GetCachedRegion(formulaRegion.FirstRow - 1, formulaRegion.FirstColumn - 1, formulaRegion.LastRow, formulaRegion.LastColumn);

						// Data table type formula
						WorksheetCell cellRow = null;
						WorksheetCell cellColumn = null;

						// For a two-input table, r1 is the row input cell and r2 the column input
						// cell. With one input, rowInput decides which side r1 feeds, and the
						// other stays null.
						if (twoDimensional)
						{
							cellRow = cellX;
							cellColumn = cellY;
						}
						else if (rowInput)
						{
							cellRow = cellX;
						}
						else
						{
							cellColumn = cellX;
						}
                        
                        // The column input goes before the row input here, which is the reverse of
                        // the order the cells were picked in above.
                        worksheet.DataTables.Add(formulaRegion, cellColumn, cellRow); 
					}
					break;
				case ST_CellFormulaType.shared:
					if ( content != null )
					{
						FormulaParseException formulaParseException;
						// This parse only checks the text as a shared parent at its own row and
						// column, and throws if it fails. Its result is then replaced by the
						// normal parse below.
						Formula formula = FormulaParser.ParseFormula(
							content,
							CellReferenceMode.A1,
							FormulaType.SharedParent,
							workbook.CurrentFormat,
							System.Globalization.CultureInfo.InvariantCulture,
							documentManager.LoadManager.OrderedExternalReferences,
							row.Index,
							typedManager._currentColumnIndex,
							out formulaParseException );

						if ( formulaParseException != null )
							throw formulaParseException;

						// Use the template method to parse the formula, because it gives us the translatedString as well, 
						// which we need.
						//
						formula = Formula.Parse( content,
							CellReferenceMode.A1,
							FormulaType.Normal,
							workbook.CurrentFormat,
							System.Globalization.CultureInfo.InvariantCulture,
							documentManager.LoadManager.OrderedExternalReferences );

						// Use the template method to create a shared formula, because it gives us the translatedString as well, 
						// which we need.  We also need to give it the location of its formula.
						//
						formula = formula.ToSharedFormula(row.Index, typedManager._currentColumnIndex, workbook.CurrentFormat);

						// Check the isDirtyOnLoad flag after the formula is parsed.  If there was a problem while parsing like an
						// invalid cell reference or a function without the Excel prefix, Infragistics.Excel will only capture
						// the string, placed in the result list, and return an Error formula.  If the Error formula is marked as 
						// dirty on load, Excel might try to recalculate it and throw another error then even if it isn't actually
						// necessary.
						//
						if ( isDirtyOnLoad )
							formula.IsDirtyOnLoad = isDirtyOnLoad;					
					
						// The worksheet is told about the shared range before the parent is
						// applied to its own cell.
						worksheet.OnSharedFormulaApplied( formula, worksheet.GetRegion( sharedFormulaAddress, CellReferenceMode.A1 ) );						
						formula.ApplyTo( row, typedManager._currentColumnIndex, ApplyFormulaFlags.None );						

						// Record the shared formula so we can initialize the resources.
						if ( sharedGroup != null )
							typedManager._sharedFormulas.Add( ( int )sharedGroup.Value, row.GetCellFormulaInternal(typedManager._currentColumnIndex) );

						return;
					}

					// A shared-type f element with no text is a dependent cell. It takes the
					// formula recorded for its group, translated from the parent's cell to this
					// one. If the parent has not been seen, the cell stays without a formula.
					Formula parentFormula;
					if ( sharedGroup != null &&
						typedManager._sharedFormulas.TryGetValue( ( int )sharedGroup.Value, out parentFormula ) )
					{
						parentFormula.ApplyTo( parentFormula.OwningCellRow, parentFormula.OwningCellColumnIndex, row, typedManager._currentColumnIndex, ApplyFormulaFlags.None );						
					}
					break;
				default:
					// Invalid type
					return;
			}
        }
        #endregion //LoadF Element (CT_CellFormula - 18.17.4)

        #region LoadF Element - 2006 Extension

        /// <summary>
		/// Handles the end of the loading of an f element.
		/// </summary>
		private static void LoadFElement_XM( XmlPartManagerBase partManager )
		{
			// If this is the x14 sparklines element, load it.
			if ( SparklinesDeserializer.LoadF( partManager ) )
				return;

			ObjectModelWorksheetPartManager typedManager = ( ObjectModelWorksheetPartManager )partManager;

			ConditionalFormatInfo condFormatInfo = typedManager != null
				? typedManager.ContextStack.Get<ConditionalFormatInfo>()
				: null;
			if ( condFormatInfo != null )
			{
				// If the f element is within a CF element, it is a 2006 conditional format.
				LoadFElement2006( partManager );
				return;
			}

			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();
			if ( dvInfo == null )
				return;

			string formulaFragment;
			NamespaceDefinitions.Excel2006Main.ReadFElement( partManager, out formulaFragment );

			// Set the appropriate formula string on the dv info based on whether we are recording the 
			// first or second formula fragment.
			if ( dvInfo.Formula1IsActive )
				dvInfo.Formula1 = formulaFragment;
			else
				dvInfo.Formula2 = formulaFragment;
		}

		#endregion LoadF Element - 2006 Extension

        #region LoadFilterColumnEndElement (CT_FilterColumn - 18.3.2.8)

        /// <summary>
        /// Builds a column filter only when both a filter column context and a parsed filter exist.
        /// The filter is linked to its owner before it is added to the worksheet's filter settings.
        /// </summary>
        private static void LoadFilterColumnEndElement(XmlPartManagerBase partManager)
        {
            ObjectModelTablePartManager.FilterColumnElementContext columnContext =
                partManager.ContextStack.Get<ObjectModelTablePartManager.FilterColumnElementContext>();
            Worksheet worksheet = ((ObjectModelWorksheetPartManager)partManager)._worksheet;

            if (columnContext == null || worksheet == null)
                return;

            if (columnContext.Filter == null)
                return;

            Filtering.WorksheetColumnFilter autoFilter = new Filtering.WorksheetColumnFilter(worksheet, columnContext.ColumnIndex);
            autoFilter.InitializeFilter(columnContext.Filter);

            // The filter is linked back to the column filter that holds it before that column
            // filter is registered with the worksheet.
            columnContext.Filter.SetOwner(autoFilter);
             
            worksheet.FilterSettings.AddFilter(autoFilter);
        }

        #endregion //LoadFilterColumnEndElement (CT_FilterColumn - 18.3.2.8)

		#region LoadFormula1 Element

		/// <summary>
		/// Handles the end of the loading of a formula1 element.
		/// </summary>
		private static void LoadFormula1Element( XmlPartManagerBase partManager )
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();
			if ( dvInfo == null )
				return;

			NamespaceDefinitions.SpreadsheetMLMain.ReadFormula1Element( partManager, out dvInfo.Formula1 );
		}

		#endregion LoadFormula1 Element

		#region LoadFormula1_Ext Element

		/// <summary>
		/// Handles the end of the loading of a formula1_ext element.
		/// </summary>
		private static void LoadFormula1_ExtElement( XmlPartManagerBase partManager )
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();
			if ( dvInfo == null )
				return;

			// This sets the flag read by the f element handler, so the fragments that follow are
			// stored as Formula1.
			dvInfo.Formula1IsActive = true;
		}

		#endregion LoadFormula1_Ext Element

		#region LoadFormula2 Element

		/// <summary>
		/// Handles the end of the loading of a formula2 element.
		/// </summary>
		private static void LoadFormula2Element( XmlPartManagerBase partManager )
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();
			if ( dvInfo == null )
				return;

			NamespaceDefinitions.SpreadsheetMLMain.ReadFormula2Element( partManager, out dvInfo.Formula2 );
		}

		#endregion LoadFormula2 Element

		#region LoadFormula2_Ext Element

		/// <summary>
		/// Handles the end of the loading of a formula2_ext element.
		/// </summary>
		private static void LoadFormula2_ExtElement( XmlPartManagerBase partManager )
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();
			if ( dvInfo == null )
				return;

			// This clears the flag, so the fragments that follow are stored as Formula2.
			dvInfo.Formula1IsActive = false;
		}

		#endregion LoadFormula2_Ext Element

		#region LoadHeaderFooterElement

		/// <summary>
		/// Handles the end of the loading of a headerFooter element.
		/// </summary>
		// For internal purposes.
		internal static void LoadHeaderFooterElement( XmlPartManagerBase partManager )
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();
			if ( printOptions == null )
				return;

			bool differentOddEven;
			bool differentFirst;
			bool scaleWithDoc;
			bool alignMargins;
			NamespaceDefinitions.SpreadsheetMLMain.ReadHeaderFooterElement(
				partManager,
				out differentOddEven,
				out differentFirst,
				out scaleWithDoc,
				out alignMargins );

			printOptions.AlignHeadersAndFootersWithMargins = alignMargins;
			printOptions.ScaleHeadersAndFootersWithDocument = scaleWithDoc;
		}

		#endregion LoadHeaderFooterElement

		#region LoadHyperlinkElement

		/// <summary>
		/// Handles the end of the loading of a hyperlink element.
		/// </summary>
		private static void LoadHyperlinkElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadHyperlinkElement();
		}

		/// <summary>
		/// Builds a hyperlink over the referenced region. The target comes from the relationship,
		/// and the location is merged into it.
		/// </summary>
		private void LoadHyperlinkElement()
		{
			string referenceText;
			string relationshipId;
			string location;
			string display;
			string tooltip;
			NamespaceDefinitions.SpreadsheetMLMain.ReadHyperlinkElement(
				this,
				out referenceText,
				out relationshipId,
				out location,
				out display,
				out tooltip );
			
			WorksheetRegion region = this._worksheet.GetRegion( referenceText, CellReferenceMode.A1 );

			// With no tooltip given, the text of the top-left cell is used, but only when that
			// cell holds a string value.
			if ( tooltip == null )
			{
				object anchorCell = region.TopRow.GetCellValueRaw( region.FirstColumnInternal );
				if ( WorksheetCellBlock.IsStringValue( anchorCell ) )
					tooltip = anchorCell.ToString();
			}

			string url = null;
			if ( relationshipId != null )
			{
				object relationshipData = this.DocumentManager.GetRelationshipDataFromActivePart( relationshipId );
				Uri uri = relationshipData as Uri;
				if ( uri != null )
				{
					// For an absolute link other than a file link, the original text is kept
					// whenever escaping would change it. This keeps a '#' in the path from being
					// read as an anchor.
					if ( uri.IsAbsoluteUri && uri.Scheme.ToLower() != "file" )
					{
						try
						{
							// When constructing a uri it will escape ALL valid path characters, specifically
							// it includes the '#' symbol.  In this case Excel and OWC assume that the '#' is an
							// anchor to the specific sheet in a webpage.  Note that '%' are left in tact, so a standard
							// split by '#' won't work, we need to access the original 'unescaped' hyperlink, if different
							// from the 'escaped'.
							url = Uri.EscapeUriString( uri.ToString() );
							if ( !( url == uri.OriginalString ) )
								url = uri.OriginalString;
						}
						catch
						{
							// The Uri.OriginalString is not an escaped string here.
							url = Uri.EscapeUriString( uri.OriginalString.Replace( "%", "%25" ) );
						}
					}
					else if ( uri.IsAbsoluteUri )
					{
						url = uri.LocalPath;
					}
					else
					{
						try
						{
							url = uri.ToString();
						}
						catch
						{
							url = uri.OriginalString;
						}
					}
				}
				else if ( relationshipData is string )
				{
					url = ( string )relationshipData;
				}
			}

			// If we have an invalid location, merge it with the target url now as we can't have
			// an invalid target.
			object combinedTarget = WorkbookLoadManager.CombineHyperlinkTargetAndLocation( this._worksheet.Workbook, url, location );
			WorksheetHyperlink hyperlink = new WorksheetHyperlink( region, combinedTarget, tooltip, display );
			// Additionally flag the hyperlink to indicate this issue.
			hyperlink.IsInvalidTargetLocation = ( location != null && combinedTarget is string && location == ( string )combinedTarget );
			this._worksheet.Hyperlinks.Add( hyperlink );
		}

		#endregion LoadHyperlinkElement

		#region LoadHyperlinksElement

		/// <summary>
		/// Handles the loading of a hyperlinks element.
		/// </summary>
		private static void LoadHyperlinksElement( XmlPartManagerBase partManager )
		{
		}

		#endregion LoadHyperlinksElement

		#region LoadIsElement

		/// <summary>
		/// Handles the beginning of the loading of an inline value string (is) element.
		/// </summary>
		private static void LoadIsElement( XmlPartManagerBase partManager )
		{
            partManager.ContextStack.Push(new FormattedStringElement());
		}

		#endregion LoadIsElement

		#region LoadIsEndElement

		/// <summary>
		/// Handles the end of the loading of an inline value string (is) element.
		/// </summary>
		private static void LoadIsEndElement( XmlPartManagerBase partManager )
		{
			WorksheetRow row = partManager.ContextStack.Get<WorksheetRow>();
			FormattedStringElement fse = partManager.ContextStack.Get<FormattedStringElement>();

			if ( row == null ||
					fse == null )
			{
				return;
			}

			ObjectModelWorksheetPartManager worksheetPartManager = ( ObjectModelWorksheetPartManager )partManager;

			if ( fse.HasFormatting )
			{
				row.SetCellValue(worksheetPartManager._currentColumnIndex, fse);
			}
			else
			{
				row.SetCellValue(worksheetPartManager._currentColumnIndex, fse.UnformattedString);
			}
		}

		#endregion LoadIsEndElement

		#region LoadLegacyDrawingElement

		/// <summary>
		/// Handles the end of the loading of a legacyDrawing element.
		/// </summary>
		private static void LoadLegacyDrawingElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadLegacyDrawingElement();
		}

		/// <summary>
		/// Links each VML shape to a cell comment by its cell position. Shapes without a matching
		/// comment are turned into unknown shapes keyed by shape id.
		/// </summary>
		private void LoadLegacyDrawingElement()
		{
			string relationshipId;
			NamespaceDefinitions.SpreadsheetMLMain.ReadLegacyDrawingElement( this, out relationshipId );

			// Get the shaper xml part from the sheet.
			ObjectModelExcelDocumentManager documentManager = ExcelDocumentManager;

			IPackageRelationship vmlRelationship = documentManager.ActivePart.GetRelationship( relationshipId );
			if ( vmlRelationship == null ||
				vmlRelationship.TargetMode != RelationshipTargetMode.Internal )
			{
				return;
			}

			var legacyShapesData = documentManager.GetPartData( vmlRelationship ) as List<LegacyShapeData>;
			if ( legacyShapesData == null )
				return;

			string shapeTargetPath = PackageUtilities.GetTargetPartPath( vmlRelationship ).OriginalString;
			// The cached VML document is removed because this drawing is handled here. A drawing
			// of the same part used for headers and footers would not find it later.
			documentManager.LoadManager.LegacyDrawingDocuments.Remove( shapeTargetPath );

			List<WorksheetCellCommentData> comments = null;
			// Only the first comments relationship of the part is used.
			foreach ( IPackageRelationship commentsRelationship in documentManager.ActivePart.GetRelationships() )
			{
				if ( commentsRelationship.RelationshipType != ObjectModelCommentsPartManager.Instance.GetRelationshipType( documentManager.Conformance ) )
					continue;

				comments = documentManager.GetPartData( commentsRelationship ) as List<WorksheetCellCommentData>;
				break;
			}

			if ( comments == null )
				comments = new List<WorksheetCellCommentData>();

			var commentsByAddress = new Dictionary<WorksheetCellAddress, WorksheetCellCommentData>();
			foreach ( var commentData in comments )
				commentsByAddress.Add( new WorksheetCellAddress( commentData.RowIndex, commentData.ColumnIndex ), commentData );

			foreach ( LegacyShapeData legacyShapeData in legacyShapesData )
			{
				if ( legacyShapeData.Row.HasValue && legacyShapeData.Column.HasValue )
				{
					WorksheetRow row = this._worksheet.Rows[legacyShapeData.Row.Value];
					short column = ( short )legacyShapeData.Column.Value;
					WorksheetCellAddress cellAddress = new WorksheetCellAddress( row.Index, column );

					WorksheetCellCommentData commentData;
					if ( commentsByAddress.TryGetValue( cellAddress, out commentData ) )
					{
						// Update the comment with the shape data.
						WorksheetCellComment comment = commentData.Comment;
						ApplyLegacyShapeData( comment, legacyShapeData );

						// Set the comment on the cell here because we don't need a shape data to recreate it, but we will
						// recreate a comment for a shape data with no corresponding comment.
						row.SetCellCommentInternal( column, comment );
						continue;
					}
				}

				// Legacy shapes are associated with a unique shape id.  If the sheet comments part contains contains a comment 
				// with a shape id matching that of the legacy shape, or if the worksheet contains a comment matching that shape id, 
				// the two shapes should be linked.
				uint? shapeId = GetShapeId( legacyShapeData );
				if ( shapeId.HasValue )
				{
					// Search for the shape already in the collection on the worksheet which matches this shape id.
					WorksheetShapeCollection worksheetShapes;
					WorksheetShape worksheetShape = this._worksheet.GetShapeById( shapeId.Value, out worksheetShapes );

					// Unknown shapes will always be serialized back the same way, but regular shapes will be serialized as 
					// regular shapes, so the shape data must be taken from the unknown shape objects separately.
					UnknownShape unknownShape = worksheetShape as UnknownShape;
					if ( unknownShape == null )
					{
						// A new unknown shape goes into the worksheet's top-level shapes. An
						// existing known shape is replaced within the collection it was found in.
						if ( worksheetShape == null )
						{
							// Create a new unknown shape, since this is a VML drawing.
							unknownShape = new UnknownShape();
							worksheetShapes = this._worksheet.Shapes;
						}
						else
						{
							// Generate an unkown shape so we can start associating the shape data with it.
							unknownShape = new UnknownShape( worksheetShape );
							worksheetShapes.Remove( worksheetShape );
						}
					}

					unknownShape.ShapeData2007 = legacyShapeData;

					// Apply the legacy shape data before we add the legacy shape so hooking will not execute.
					ApplyLegacyShapeData( unknownShape, legacyShapeData );

					// A later shape with the same id overwrites this entry.
					documentManager.LoadManager.LoadedLegacyShapesByShapeId[unknownShape.ShapeId] = unknownShape;
					
					if ( worksheetShape != unknownShape )
						worksheetShapes.Add(unknownShape);
				}
			}
		}

		#endregion LoadLegacyDrawingElement

		#region LoadLegacyDrawingHFElement

		/// <summary>
		/// Handles the end of the loading of a legacyDrawingHF element.
		/// </summary>
		private static void LoadLegacyDrawingHFElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadLegacyDrawingHFElement();
		}

		/// <summary>
		/// Keeps the raw VML document for header and footer pictures with the parsed shapes. This
		/// happens only if the document was cached earlier and no other element has already taken
		/// it.
		/// </summary>
		private void LoadLegacyDrawingHFElement()
		{
			string relationshipId;
			NamespaceDefinitions.SpreadsheetMLMain.ReadLegacyDrawingHFElement( this, out relationshipId );

			// Get the shaper xml part from the sheet.
			ObjectModelExcelDocumentManager documentManager = ExcelDocumentManager;

			IPackageRelationship vmlRelationship = documentManager.ActivePart.GetRelationship( relationshipId );
			if ( vmlRelationship == null ||
				vmlRelationship.TargetMode != RelationshipTargetMode.Internal )
			{
				return;
			}

			List<LegacyShapeData> legacyShapesData = documentManager.GetPartData( vmlRelationship ) as List<LegacyShapeData>;
			if ( legacyShapesData == null )
				return;			

			string shapeTargetPath = PackageUtilities.GetTargetPartPath( vmlRelationship ).OriginalString;
			byte[] vmlDocument;

			// This already should have been cached in the first pass.
			if ( documentManager.LoadManager.LegacyDrawingDocuments.TryGetValue( shapeTargetPath, out vmlDocument ) )
			{
				this._worksheet.LegacyDrawingHFInfo = new LegacyDrawingHFInfo( vmlDocument, legacyShapesData );
				documentManager.LoadManager.LegacyDrawingDocuments.Remove( shapeTargetPath );
			}
		}

		#endregion LoadLegacyDrawingHFElement

		#region LoadMergeCellElement

		/// <summary>
		/// Handles the end of the loading of a mergeCell element.
		/// </summary>
		private static void LoadMergeCellElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadMergeCellElement();
		}

		private void LoadMergeCellElement()
		{
			string mergeCell;
			NamespaceDefinitions.SpreadsheetMLMain.ReadMergeCellElement( this, out mergeCell );

			var mergedCellRegion = Utilities.ParseA1RegionAddress( mergeCell, this._worksheet, System.Globalization.CultureInfo.InvariantCulture );
			// An address that cannot be parsed is skipped.
			if ( mergedCellRegion != null )
				this._worksheet.MergedCellsRegions.Add( mergedCellRegion.FirstRow, mergedCellRegion.FirstColumn, mergedCellRegion.LastRow, mergedCellRegion.LastColumn );
		}

		#endregion LoadMergeCellElement

		#region LoadMergeCellsElement

		/// <summary>
		/// Handles the end of the loading of a mergeCells element.
		/// </summary>
		private static void LoadMergeCellsElement( XmlPartManagerBase partManager )
		{
			// The count is read but not used; the mergeCell elements are the source of the
			// regions.
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadMergeCellsElement( partManager, out count );
		}

		#endregion LoadMergeCellsElement

		#region LoadOddFooterElement

		/// <summary>
		/// Handles the end of the loading of a oddFooter element.
		/// </summary>
		// For internal purposes.
		internal static void LoadOddFooterElement( XmlPartManagerBase partManager )
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();
			if ( printOptions == null )
				return;

			string format;
			NamespaceDefinitions.SpreadsheetMLMain.ReadOddFooterElement( partManager, out format );

			printOptions.Footer = format;
		}

		#endregion LoadOddFooterElement

		#region LoadOddHeaderElement

		/// <summary>
		/// Handles the end of the loading of a oddHeader element.
		/// </summary>
		// For internal purposes.
		internal static void LoadOddHeaderElement( XmlPartManagerBase partManager )
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();
			if ( printOptions == null )
				return;

			string format;
			NamespaceDefinitions.SpreadsheetMLMain.ReadOddHeaderElement( partManager, out format );

			printOptions.Header = format;
		}

		#endregion LoadOddHeaderElement

		#region LoadOutlinePrElement

		/// <summary>
		/// Handles the end of the loading of an outlinePr element.
		/// </summary>
		private static void LoadOutlinePrElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadOutlinePrElement();
		}

		private void LoadOutlinePrElement()
		{
			bool applyStyles;
			bool summaryBelow;
			bool summaryRight;
			bool showOutlineSymbols;
			NamespaceDefinitions.SpreadsheetMLMain.ReadOutlinePrElement(
				this,
				out applyStyles,
				out summaryBelow,
				out summaryRight,
				out showOutlineSymbols );

			this._worksheet.ShowExpansionIndicatorBelowGroup = summaryBelow;
			this._worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRows = XlsxUtilities.ToExcelDefaultableBoolean(summaryBelow);
			this._worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumns = XlsxUtilities.ToExcelDefaultableBoolean(summaryRight);
			this._worksheet.DisplayOptions.ShowOutlineSymbols = showOutlineSymbols;
		}

		#endregion LoadOutlinePrElement

		#region LoadPageMarginsElement

		/// <summary>
		/// Handles the end of the loading of a pageMargins element.
		/// </summary>
		// For internal purposes.
		internal static void LoadPageMarginsElement( XmlPartManagerBase partManager )
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();
			if ( printOptions == null )
				return;

    		double left;
    		double right;
    		double top;
    		double bottom;
    		double header;
    		double footer;
            NamespaceDefinitions.SpreadsheetMLMain.ReadPageMarginsElement(partManager,
    			out left,
    			out right,
    			out top,
    			out bottom,
    			out header,
    			out footer);
            printOptions.LeftMargin = left;
            printOptions.RightMargin = right;
            printOptions.TopMargin = top;
            printOptions.BottomMargin = bottom;
            printOptions.HeaderMargin = header;
            printOptions.FooterMargin = footer;
		}

		#endregion LoadPageMarginsElement

		#region LoadPageSetupElement

		/// <summary>
		/// Handles the end of the loading of a pageSetup element.
		/// </summary>
		// For internal purposes.
		internal static void LoadPageSetupElement( XmlPartManagerBase partManager )
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();
			if ( printOptions == null )
				return;

			uint paperSize;
			string paperHeight;
			string paperWidth;
			uint scale;
			uint firstPageNumber;
			uint fitToWidth;
			uint fitToHeight;
			ST_PageOrder pageOrder;
			ST_Orientation orientation;
			bool usePrinterDefaults;
			bool blackAndWhite;
			bool draft;
			ST_CellComments cellComments;
			bool useFirstPageNumber;
			ST_PrintError errors;
			uint horizontalDpi;
            uint verticalDpi;
            uint copies;
            string printerSettingsRelId;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPageSetupElement(
				partManager,
				out paperSize,
				out paperHeight,
				out paperWidth,
				out scale,
				out firstPageNumber,
				out fitToWidth,
				out fitToHeight,
				out pageOrder,
				out orientation,
				out usePrinterDefaults,
				out blackAndWhite,
				out draft,
				out cellComments,
				out useFirstPageNumber,
				out errors,
				out horizontalDpi,
				out verticalDpi,
				out copies,
				out printerSettingsRelId );

			// Set all properties on the print options.
			PaperSize value = ( PaperSize )( int )paperSize;
			// Paper size codes with no matching PaperSize value are ignored, and the current
			// setting stays.
			if ( Enum.IsDefined( typeof( PaperSize ), value ) )
				printOptions.PaperSize = value;

			// Scaling, fit-to-page counts and page order exist only on the worksheet's
			// PrintOptions.
			if ( printOptions is PrintOptions )
			{
				PrintOptions po = ( PrintOptions )printOptions;
				po.SetScalingFactor( ( int )scale, false );
				po.MaxPagesHorizontally = ( int )fitToWidth;
				po.MaxPagesVertically = ( int )fitToHeight;
				po.PageOrder = XlsxUtilities.ToPageOrder( pageOrder );
			}			

			printOptions.StartPageNumber = ( int )firstPageNumber;
			printOptions.Orientation = XlsxUtilities.ToOrientation( orientation );
			printOptions.PrintInBlackAndWhite = blackAndWhite;
			printOptions.DraftQuality = draft;
			printOptions.PrintNotes = XlsxUtilities.ToPrintNotes( cellComments );
			printOptions.PageNumbering = useFirstPageNumber ? PageNumbering.FirstPageNumber : PageNumbering.AutomaticAlways;
			printOptions.PrintErrors = XlsxUtilities.ToPrintErrors( errors );

            // DPI values are clamped to the range 0 to 65535. A uint above int.MaxValue turns
            // negative when cast, so it becomes 0.
            printOptions.Resolution = Math.Max(0, Math.Min((int)horizontalDpi, ushort.MaxValue));
            printOptions.VerticalResolution = Math.Max(0, Math.Min((int)verticalDpi, ushort.MaxValue));
            printOptions.NumberOfCopies = ( int )copies;

            // Get the bin data of the printer settings
			if ( !string.IsNullOrEmpty( printerSettingsRelId ) )
			{
                BinaryData printerSettings = partManager.DocumentManager.GetRelationshipDataFromActivePart( printerSettingsRelId ) as BinaryData;
				printOptions.PrinterSettings = printerSettings;
			}
		}

		#endregion LoadPageSetupElement

		#region LoadPageSetUpPrElement

		/// <summary>
		/// Handles the end of the loading of a pageSetUpPr element.
		/// </summary>
		private static void LoadPageSetUpPrElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadPageSetUpPrElement();
		}

		private void LoadPageSetUpPrElement()
		{
			bool autoPageBreaks;
			bool fitToPage;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPageSetUpPrElement( this, out autoPageBreaks, out fitToPage );

			// fitToPage chooses whether the fit-to-pages counts or the scaling factor read from
			// pageSetup take effect.
			if ( fitToPage )
				this._worksheet.PrintOptions.ScalingType = ScalingType.FitToPages;
			else
				this._worksheet.PrintOptions.ScalingType = ScalingType.UseScalingFactor;
		}

		#endregion LoadPageSetUpPrElement

		#region LoadPaneElement

		/// <summary>
		///	Handles the end of the loading of a pane element.
		/// </summary>
		private static void LoadPaneElement( XmlPartManagerBase partManager )
		{
			DisplayOptions displayOptions = partManager.ContextStack.Get<DisplayOptions>();
			if ( displayOptions == null )
				return;

			double xSplit;
			double ySplit;
			string topLeftCell;
			ST_Pane activePane;
			ST_PaneState state;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPaneElement(
				partManager,
				out xSplit,
				out ySplit,
				out topLeftCell,
				out activePane,
				out state );

			// -1 marks a missing or unreadable top-left cell. In that case the first row and
			// column of the pane are left unchanged.
			short firstColumnInRightPane = -1;
			int firstRowInBottomPane = -1;
			if ( topLeftCell != null )
				Utilities.ParseA1CellAddress( topLeftCell, WorkbookFormat.Excel2007, System.Globalization.CultureInfo.InvariantCulture, out firstColumnInRightPane, out firstRowInBottomPane );

			displayOptions.ActivePane = XlsxUtilities.ToPaneLocation( activePane );
			// A split state sets unfrozen panes, where xSplit and ySplit are pane sizes. Any other
			// state, including a missing one, sets frozen panes, where they are counts of columns
			// and rows.
			if ( state == ST_PaneState.split )
			{
				displayOptions.PanesAreFrozen = false;
				UnfrozenPaneSettings settings = displayOptions.UnfrozenPaneSettings;
				if ( firstColumnInRightPane > -1 && firstRowInBottomPane > -1 )
				{
					settings.FirstColumnInRightPane = firstColumnInRightPane;
					settings.FirstRowInBottomPane = firstRowInBottomPane;
				}

				settings.LeftPaneWidth = ( int )xSplit;
				settings.TopPaneHeight = ( int )ySplit;

				return;
			}

			if ( state == ST_PaneState.frozenSplit )
			{
				// frozenSplit also asks for the split to stay when the freeze is removed. It then
				// falls through to the frozen settings.
				displayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = true;
			}

			displayOptions.PanesAreFrozen = true;
			FrozenPaneSettings frozenSettings = displayOptions.FrozenPaneSettings;
			if ( firstColumnInRightPane > -1 && firstRowInBottomPane > -1 )
			{
				frozenSettings.FirstColumnInRightPane = firstColumnInRightPane;
				frozenSettings.FirstRowInBottomPane = firstRowInBottomPane;
			}

			frozenSettings.FrozenColumns = ( int )xSplit;
			frozenSettings.FrozenRows = ( int )ySplit;
		}

		#endregion LoadPaneElement

		#region LoadPictureElement

		/// <summary>
		///	Handles the end of the loading of a picture element.
		/// </summary>
		private static void LoadPictureElement( XmlPartManagerBase partManager )
		{
			( ( ObjectModelWorksheetPartManager )partManager ).LoadPictureElement();
		}

		private void LoadPictureElement()
		{
			string relationshipId;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPictureElement( this, out relationshipId );

			ObjectModelExcelDocumentManager documentManager = ExcelDocumentManager;

			ImageData imageData = documentManager.GetRelationshipDataFromActivePart( relationshipId ) as ImageData;
			if ( imageData != null )
			{
				ImageHolder imageHolder = XlsxUtilities.GetImageHolder( imageData );

				this._worksheet.ImageBackground = Utilities.ToBitmap( imageHolder );
				this._worksheet.PreferredImageBackgroundFormat = imageHolder.PreferredFormat;
			}
		}

		#endregion LoadPictureElement

		#region LoadPrintOptionsElement

		/// <summary>
		/// Handles the end of the loading of a printOptions element.
		/// </summary>
		private static void LoadPrintOptionsElement( XmlPartManagerBase partManager )
		{
			PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
			if ( printOptions == null )
				return;

			bool horizontalCentered;
			bool verticalCentered;
			bool printHeadings;
			bool printGridLines;
			bool gridLinesSet;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPrintOptionsElement( partManager, out horizontalCentered, out verticalCentered, out printHeadings, out printGridLines, out gridLinesSet );

			printOptions.CenterHorizontally = horizontalCentered;
			printOptions.CenterVertically = verticalCentered;
			printOptions.PrintRowAndColumnHeaders = printHeadings;
			// Gridlines print only when both printGridLines and gridLinesSet are true.
			printOptions.PrintGridlines = printGridLines && gridLinesSet;
		}

		#endregion LoadPrintOptionsElement

        #region LoadProtectedRangeElement
        private static void LoadProtectedRangeElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadProtectedRangeElement();
        }

        // [18.3.1.86] protectedRange
        private void LoadProtectedRangeElement()
        {
            ProtectionValidationInfo authentication = null;
            string password;
            string range;
            string name;
            string algorithmName;
            string pwdSalt;
            string pwdSaltHashValue;
            uint? pwdAlgorithmSID;
            ST_UnsignedShortHex? legacyValue;
            // Strict documents store a salted hash with its algorithm. Transitional documents
            // store a legacy 16-bit hash. Validation data is created only when all the parts it
            // needs are present.
            if (NamespaceDefinitions.SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this))
            {
                NamespaceDefinitions.SpreadsheetMLMain.ReadProtectedRangeElement(this, out password, out range, out name, out algorithmName, out pwdSalt, out pwdSaltHashValue, out pwdAlgorithmSID);
                if (pwdSalt != null && pwdSaltHashValue != null && pwdAlgorithmSID.HasValue)
                    authentication = ProtectionValidationInfo.Create(algorithmName, System.Convert.FromBase64String(pwdSalt), System.Convert.FromBase64String(pwdSaltHashValue), pwdAlgorithmSID.Value);
            }
            else
            {
              NamespaceDefinitions.SpreadsheetMLMain.ReadProtectedRangeElement(this, out password, out range, out name, out legacyValue);
              if (legacyValue.HasValue)
              {
                ST_UnsignedShortHex v = legacyValue.Value;
                authentication = ProtectionValidationInfo.Create(v.ToUnsignedShort());
              }
            }

            WorksheetProtectedRange wpr = new WorksheetProtectedRange(name);
            // A range can list several regions, and each becomes its own entry.
            List<WorksheetRegion> regions = WorksheetReferenceCollection.GetRegions(_worksheet, range, CellReferenceMode.A1, _worksheet.Culture);
            foreach (WorksheetRegion region in regions)
                wpr.Ranges.Add(region);
            // An empty password leaves the security descriptor unset.
            if (!string.IsNullOrEmpty(password))
                wpr.InitializeSecurityDescriptor(password);

            // The stored hash is kept as pending validation data rather than checked here.
            wpr.PasswordInfo.PendingValidationInfo = authentication;
            this._worksheet.Protection.AllowedEditRanges.Add(wpr);
        }
        #endregion LoadProtectedRangeElement
    }
}
