using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The head or tail of a line (ECMA-376 CT_LineEndProperties).
	/// </summary>
	internal class CT_LineEndProperties
	{
		public ST_LineEndType? Type { get; set; }
		public ST_LineEndWidth? W { get; set; }
		public ST_LineEndLength? Len { get; set; }
	}
}
