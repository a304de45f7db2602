using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	// The DrawingML main element forms the drawing and theme manager part managers call (ECMA-376 Part 1, 20.1).
	internal sealed partial class DrawingMLMain
	{
		#region ReadCustClrElement

		/// <summary>
		/// A custom colour of a theme or drawing (a:custClr: its name and colour child), read whole as xml.
		/// </summary>
		public static void ReadCustClrElement(XmlPartManagerBase partManager, out string xmlValue)
		{
			xmlValue = XmlReadManager.ToXml(partManager.XmlReadManager.ReadCurrentElementAsCache());
		}

		#endregion // ReadCustClrElement

		#region WriteThemeManagerElement

		/// <summary>
		/// Starts the root element of a theme manager part (a:themeManager, ECMA-376 Part 1, 14.2.7), which only
		/// refers to its theme part; the caller ends it.
		/// </summary>
		public static void WriteThemeManagerElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/themeManager", _NamespacePrefix);
		}

		#endregion // WriteThemeManagerElement
	}
}
