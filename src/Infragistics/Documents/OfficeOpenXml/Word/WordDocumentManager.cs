/*
 * Base document manager for Word packages. It fixes the application as Word and supplies the
 * picture namespace as the drawing properties namespace. When loading, it finds the conformance
 * class from the package relationships; when saving, it always uses transitional. Initialize calls
 * base.Initialize and then registers the WordprocessingML namespaces and the image part managers.
 * Hyperlinks become external relationships whose type follows the conformance class.
 */
using System.IO;

using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
	#region [Class: WordDocumentManager]

	internal abstract class WordDocumentManager : OfficeDocumentManager
	{
		#region Constants

		/// <summary>
		/// Hyperlink relationship types, chosen by GetHyperlinkRelationshipType according to
		/// Conformance.
		/// </summary>
		public const string HyperlinkRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
		public const string HyperlinkRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/hyperlink";

		#endregion Constants

		#region Constructor

		protected WordDocumentManager(IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
			: base(packageFactory, stream, isLoading, conformance)
		{
		}

		#endregion Constructor

		#region Properties

		public sealed override OfficeApplication Application
		{
			get { return OfficeApplication.Word; }
		}

		public override Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.DrawingNamespaceDefinitionBase DrawingPropertiesNamespace
		{
			get { return NamespaceDefinitions.DrawingMLPicture.Instance; }
		}

		#endregion Properties

		#region GetConformance

		/// <summary>
		/// Determines the conformance class from the relationship type of the main document part.
		/// </summary>
		protected override ST_ConformanceClass GetConformance()
		{
			// A package being created rather than loaded is always transitional.
			if (!IsLoading)
				return ST_ConformanceClass.transitional;

			// Scans the package-level relationships; the first one whose type matches either main
			// document relationship type decides the class, and any other type is skipped.
			foreach (IPackageRelationship relationship in ZipPackage.GetRelationships())
			{
				switch (relationship.RelationshipType)
				{
					case PartManagers.DocumentPartManager.RelationshipTypeValueTransitional:
						return ST_ConformanceClass.transitional;

					case PartManagers.DocumentPartManager.RelationshipTypeValueStrict:
						return ST_ConformanceClass.strict;
				}
			}

			// No main document relationship was recognised, so the package is treated as
			// transitional.
			return ST_ConformanceClass.transitional;
		}

		#endregion GetConformance

		#region Initialize

		public override void Initialize()
		{
			base.Initialize();

			// These registrations follow base.Initialize, so they are added to whatever the base
			// sets up.
			RegisterNamespace(NamespaceDefinitions.WordProcessingMLMain.Instance);
			RegisterNamespace(NamespaceDefinitions.DrawingMLWordProcessingDrawing.Instance);

			// Registers part managers for seven image formats: BMP, EMF, GIF, JPEG, PNG, TIFF and
			// WMF.
			RegisterPartManagerPrototype(BmpPartManager.BmpInstance, true);
			RegisterPartManagerPrototype(EmfPartManager.Instance, true);
			RegisterPartManagerPrototype(GifPartManager.Instance, true);
			RegisterPartManagerPrototype(JpegPartManager.Instance, true);
			RegisterPartManagerPrototype(PngPartManager.Instance, true);
			RegisterPartManagerPrototype(TiffPartManager.Instance, true);
			RegisterPartManagerPrototype(WmfPartManager.Instance, true);
		}

		#endregion Initialize

		#region Hyperlinks

		public string CreateHyperlinkRelationship(System.Uri targetUri)
		{
			// Creates an external relationship to the target, typed strict or transitional
			// according to the document's conformance.
			return CreateExternalRelationship(targetUri, GetHyperlinkRelationshipType());
		}

		private string GetHyperlinkRelationshipType()
		{
			// Strict selects the purl hyperlink type; transitional and any other value use the
			// transitional type.
			switch (Conformance)
			{
				case ST_ConformanceClass.transitional:
					return HyperlinkRelationshipTypeValueTransitional;

				case ST_ConformanceClass.strict:
					return HyperlinkRelationshipTypeValueStrict;

				default:
					return HyperlinkRelationshipTypeValueTransitional;
			}
		}

		#endregion Hyperlinks
	}

	#endregion [Class: WordDocumentManager]
}
