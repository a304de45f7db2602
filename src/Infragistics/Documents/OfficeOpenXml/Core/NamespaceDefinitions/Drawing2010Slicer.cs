using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Office 2010 drawing slicer namespace ([MS-ODRAWXML] 2.3.3): the slicer element of a graphic
	/// frame that shows a slicer. The namespace has one URI for both conformance classes.
	/// </summary>
	internal sealed class Drawing2010Slicer : XmlNamespaceDefinitionBase
	{
		public const string Namespace = "http://schemas.microsoft.com/office/drawing/2010/slicer";
		internal const string _NamespacePrefix = "sle";

		/// <summary>
		/// The slicer element.
		/// </summary>
		internal const string slicer = Namespace + "/slicer";

		private const string name_Attribute = "name";

		public static readonly Drawing2010Slicer Instance = new Drawing2010Slicer();

		private Drawing2010Slicer()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		/// <summary>
		/// The slicer element: the name of the slicer.
		/// </summary>
		public static void ReadSlicerElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				if (attributeName.GetStrictQualifiedName(partManager.DocumentManager) == name_Attribute)
					nameValue = attribute.Value;
			}
		}

		public static void WriteSlicerElement(XmlPartManagerBase partManager, string nameValue)
		{
			partManager.XmlWriteManager.WriteStartElement(slicer, _NamespacePrefix);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameValue ?? string.Empty);
		}
	}
}
