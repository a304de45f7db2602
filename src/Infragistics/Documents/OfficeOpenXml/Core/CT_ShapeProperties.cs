using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The visual properties of a shape (ECMA-376 CT_ShapeProperties, spPr).
	/// </summary>
	internal class CT_ShapeProperties : CT_ShapePropertiesBase
	{
		public IEG_Geometry Geom { get; set; }
		public CT_LineProperties Ln { get; set; }
		public CT_Transform2D Xfrm { get; set; }

		/// <summary>
		/// Reads the attributes of the spPr element being read: its black and white mode, null when absent.
		/// </summary>
		public static void Read(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwMode)
		{
			NamespaceDefinitions.DrawingNamespaceDefinitionBase.ReadBwModeAttribute(partManager, out bwMode);
		}
	}
}
