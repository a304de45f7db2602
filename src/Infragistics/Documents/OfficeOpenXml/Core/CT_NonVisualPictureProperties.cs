using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual picture drawing properties (ECMA-376 CT_NonVisualPictureProperties, cNvPicPr).
	/// </summary>
	internal class CT_NonVisualPictureProperties
	{
		public bool PreferRelativeResize { get; set; }
		public CT_PictureLocking PicLocks { get; set; }
	}
}
