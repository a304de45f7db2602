using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The theme style references of a shape (ECMA-376 CT_ShapeStyle).
	/// </summary>
	internal class CT_ShapeStyle
	{
		public CT_StyleMatrixReference LnRef { get; set; }
		public CT_StyleMatrixReference FillRef { get; set; }
		public CT_StyleMatrixReference EffectRef { get; set; }
		public CT_FontReference FontRef { get; set; }
	}
}
