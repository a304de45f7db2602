using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual drawing properties of a drawing element (ECMA-376 CT_NonVisualDrawingProps, cNvPr).
	/// </summary>
	internal class CT_NonVisualDrawingProps
	{
		public ST_DrawingElementId Id { get; set; }
		public string Name { get; set; }
		public string Descr { get; set; }
		public bool Hidden { get; set; }
		public string Title { get; set; }
	}
}
