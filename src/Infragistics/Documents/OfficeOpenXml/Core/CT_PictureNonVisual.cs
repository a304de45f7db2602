using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual properties of a picture (ECMA-376 CT_PictureNonVisual, nvPicPr).
	/// </summary>
	internal class CT_PictureNonVisual : CT_NonVisualBase
	{
		public CT_NonVisualPictureProperties CNvPicPr { get; set; }
	}
}
