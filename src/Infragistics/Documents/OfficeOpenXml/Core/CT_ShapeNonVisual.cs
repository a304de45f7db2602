using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual properties of a shape (ECMA-376 CT_ShapeNonVisual, nvSpPr).
	/// </summary>
	internal class CT_ShapeNonVisual : CT_NonVisualBase
	{
		public CT_NonVisualDrawingShapeProps CNvSpPr { get; set; }
	}
}
