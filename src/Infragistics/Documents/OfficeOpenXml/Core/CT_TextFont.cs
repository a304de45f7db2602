using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A font of text (ECMA-376 CT_TextFont: latin, ea, cs).
	/// </summary>
	internal class CT_TextFont
	{
		public string Typeface { get; set; }
		public ST_Panose Panose { get; set; }
		public sbyte? PitchFamily { get; set; }
		public sbyte? Charset { get; set; }
	}
}
