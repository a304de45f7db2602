/*
 * Singleton namespace definition for the DrawingML picture namespace with the prefix pic; it hands
 * both the strict and the transitional URI to its base, and WordDocumentManager returns it as its
 * drawing properties namespace.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	#region [Class: DrawingMLPicture]

	internal sealed class DrawingMLPicture : DrawingNamespaceDefinitionBase
	{
		private const string _NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/picture";
		private const string _NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/picture";
		private const string _NamespacePrefix = "pic";

		/// <summary>
		/// The private constructor keeps this the only instance.
		/// </summary>
		public static readonly DrawingMLPicture Instance = new DrawingMLPicture();

		private DrawingMLPicture()
			: base(_NamespaceStrict, _NamespaceTransitional)
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}
	}

	#endregion [Class: DrawingMLPicture]
}
