using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Base of the non-visual properties of the drawing elements (nvSpPr, nvPicPr, nvCxnSpPr, nvGrpSpPr, nvGraphicFramePr).
	/// </summary>
	internal abstract class CT_NonVisualBase
	{
		public CT_NonVisualDrawingProps CNvPr { get; set; }
	}
}
