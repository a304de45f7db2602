/*
 * A picture's image and its preferred format; the .xls save lists each image object once, counting
 * the pictures that share it.
 */
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization
{
	internal interface IWorksheetImage
	{
		Image Image { get; set; }
		ImageFormat PreferredFormat { get; set; }
	}
}
