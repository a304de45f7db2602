using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A reference to a style of the theme's style matrix (ECMA-376 CT_StyleMatrixReference).
	/// </summary>
	internal class CT_StyleMatrixReference
	{
		public uint Idx { get; set; }
		public EG_ColorChoice Color { get; set; }
	}
}
