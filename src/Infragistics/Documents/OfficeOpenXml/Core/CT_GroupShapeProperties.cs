using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The visual properties of a group shape (ECMA-376 CT_GroupShapeProperties, grpSpPr).
	/// </summary>
	internal class CT_GroupShapeProperties : CT_ShapePropertiesBase
	{
		public CT_GroupTransform2D Xfrm { get; set; }
	}
}
