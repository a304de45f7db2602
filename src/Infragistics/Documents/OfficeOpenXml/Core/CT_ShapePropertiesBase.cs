using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Properties shared by the visual properties of shapes and group shapes.
	/// </summary>
	internal abstract class CT_ShapePropertiesBase
	{
		public IEG_FillProperties Fill { get; set; }
		public ST_BlackWhiteMode? BwMode { get; set; }
	}
}
