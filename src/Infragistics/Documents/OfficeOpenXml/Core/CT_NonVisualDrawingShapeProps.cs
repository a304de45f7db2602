using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual shape drawing properties (ECMA-376 CT_NonVisualDrawingShapeProps, cNvSpPr).
	/// </summary>
	internal class CT_NonVisualDrawingShapeProps
	{
		public bool TxBox { get; set; }
		public CT_ShapeLocking SpLocks { get; set; }
	}
}
