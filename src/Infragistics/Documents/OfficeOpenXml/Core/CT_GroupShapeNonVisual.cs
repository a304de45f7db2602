using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual properties of a group shape (ECMA-376 CT_GroupShapeNonVisual, nvGrpSpPr).
	/// </summary>
	internal class CT_GroupShapeNonVisual : CT_NonVisualBase
	{
		public CT_NonVisualGroupDrawingShapeProps CNvGrpSpPr { get; set; }
	}
}
