using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual group shape drawing properties (ECMA-376 CT_NonVisualGroupDrawingShapeProps, cNvGrpSpPr).
	/// </summary>
	internal class CT_NonVisualGroupDrawingShapeProps
	{
		public CT_GroupLocking GrpSpLocks { get; set; }
	}
}
