using System.IO;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// Manages the contents of an Excel document
	/// </summary>
	internal abstract class ExcelDocumentManager : OfficeDocumentManager
	{
		/// <summary>
		/// Creates a new instance of an excel document
		/// </summary>
		/// <param name="packageFactory">A factory for getting specific parts of a package</param>
		/// <param name="stream">The stream associated with this file</param>
		/// <param name="isLoading">True if this is being used to load a preexisting file</param>
		/// <param name="conformance">Conformance of document to be written or read</param>
		protected ExcelDocumentManager( IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance )
			: base( packageFactory, stream, isLoading, conformance )
		{
		}

		#region OfficeDocumentManager Members

		/// <summary>
		/// Gets the <see cref="OfficeApplication"/> for all the part managers.
		/// </summary>
		public sealed override OfficeApplication Application
		{
			get
			{
				// Every part manager of this document resolves its names as Excel parts.
				return OfficeApplication.Excel;
			}
		}

		/// <summary>
		/// Gets the conformance of the underlying format of the document.
		/// </summary>
		protected override ST_ConformanceClass GetConformance()
		{
			// creating a new document?
			if ( !IsLoading )
			{
				// document not yet defined. 
				return ST_ConformanceClass.transitional;
			}

			// Conformance is taken from the first package relationship whose type is one of the
			// two officeDocument types.
			foreach ( IPackageRelationship rel in ZipPackage.GetRelationships() )
			{
				switch ( rel.RelationshipType )
				{
					// The transitional officeDocument relationship means the file is read as
					// transitional.
					case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument":
						{
							// document gets saved as transitional OOXML
							return ST_ConformanceClass.transitional;
						}
					// The strict officeDocument relationship means the file is read as strict.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument":
						{
							// document gets saved as strict OOXML
							return ST_ConformanceClass.strict;
						}
				}
			}

			// With no recognised officeDocument relationship, transitional is assumed, as for a
			// new document.
			return ST_ConformanceClass.transitional;
		}

		/// <summary>
		/// Should be called after <see cref="PartManagerPrototypeRegistry"/> has been created.
		/// </summary>
		public override void Initialize()
		{
			//initialize the base
			base.Initialize();

			//register the namespaces
			RegisterNamespace( DrawingMLSpreadsheetDrawing.Instance );
			// Namespaces must be registered before part managers read or write elements in them.
			RegisterNamespace( ExcelNamespace.Instance );
			RegisterNamespace( Excel2006Main.Instance );
			RegisterNamespace( SpreadsheetMLMain.Instance );
			RegisterNamespace( SpreadsheetML2009Main.Instance );

			//register the shared part managers
			RegisterPartManagerPrototype( BmpPartManager.BmpInstance, true );
			// Image part managers are registered as shared prototypes, the same way as the bitmap
			// manager above.
			RegisterPartManagerPrototype( EmfPartManager.Instance, true );
			RegisterPartManagerPrototype( GifPartManager.Instance, true );
			RegisterPartManagerPrototype( JpegPartManager.Instance, true );
			RegisterPartManagerPrototype( PngPartManager.Instance, true );
			RegisterPartManagerPrototype( TiffPartManager.Instance, true );
			RegisterPartManagerPrototype( WmfPartManager.Instance, true );
		}

		/// <summary>
		/// Gets the <see cref="DrawingNamespaceDefinitionBase"/> instance to use the DrawingProperties definitions.
		/// </summary>
		public override DrawingNamespaceDefinitionBase DrawingPropertiesNamespace
		{
			get
			{
				// Drawing properties in spreadsheets use the spreadsheet drawing namespace.
				return DrawingMLSpreadsheetDrawing.Instance;
			}
		}

		#endregion //OfficeDocumentManager Members

		#region RelationshipTypes

		/// <summary>
		/// Relationship types come in transitional and strict pairs; the strict value is chosen
		/// only for strict documents.
		/// </summary>
		private const string ExternalLinkPathRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
		private const string ExternalLinkPathRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLinkPath";
		private const string OleObjectRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";
		private const string OleObjectRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/oleObject";

		/// <summary>
		/// Returns the appropriate relationshipType attribute for an external package in an excel document.
		/// </summary>
		/// <returns></returns>
		public string GetExternalLinkPathRelationshipType()
		{
			// Any conformance other than strict falls back to transitional.
			switch ( Conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ExternalLinkPathRelationshipTypeValueTransitional;
					}
				case ST_ConformanceClass.strict:
					{
						return ExternalLinkPathRelationshipTypeValueStrict;
					}
				default:
					{
						// Unknown conformance values get the transitional type.
						return ExternalLinkPathRelationshipTypeValueTransitional;
					}
			}
		}

		/// <summary>
		/// Returns the appropriate relationshipType attribute for an embedded oleObject in an excel document.
		/// </summary>
		/// <returns></returns>
		public string GetOleObjectRelationshipType()
		{
			// Same choice as for external link paths.
			switch ( Conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return OleObjectRelationshipTypeValueTransitional;
					}
				case ST_ConformanceClass.strict:
					{
						return OleObjectRelationshipTypeValueStrict;
					}
				default:
					{
						// Unknown conformance values get the transitional type.
						return OleObjectRelationshipTypeValueTransitional;
					}
			}
		} 
		#endregion	// RelationshipTypes

		} //ExcelDocumentManager
}
