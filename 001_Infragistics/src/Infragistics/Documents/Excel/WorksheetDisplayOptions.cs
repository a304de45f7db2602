using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The display options of a worksheet (<see cref="Worksheet.DisplayOptions"/>).
	/// </summary>
	public class WorksheetDisplayOptions : DisplayOptions
	{
		private readonly bool _isSheetOptions;

		internal WorksheetDisplayOptions( Worksheet worksheet, bool isSheetOptions )
			: base( worksheet )
		{
			_isSheetOptions = isSheetOptions;
		}

		internal override DisplayOptionsBase CreateInstance()
		{
			return new WorksheetDisplayOptions( this.Worksheet, _isSheetOptions );
		}

		internal override bool IsSheetOptions
		{
			get { return _isSheetOptions; }
		}
	}
}
