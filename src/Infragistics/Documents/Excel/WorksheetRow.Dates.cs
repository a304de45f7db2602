using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The value of a cell as its cell gives it. Dates in cells: a file keeps a date as its serial number in a cell with a date or time number format. A cell
	// given a date shows it in a date format (when its format was General), and a number in a cell with a date or time
	// format is the cell's value as a date.
	public partial class WorksheetRow
	{
		private const string DateFormatString = "m/d/yyyy";
		private const string DateTimeFormatString = "m/d/yyyy h:mm";

		/// <summary>
		/// The value of the cell as its cell gives it: a number shown as a date is a date.
		/// </summary>
		internal object GetCellValueShown( short columnIndex )
		{
			object value = this.GetCellValueInternal( columnIndex );

			// A text read from a file's shared strings is a string, or a formatted string when it has formatting runs.
			StringElement element = value as StringElement;
			if ( element != null )
			{
				return element.HasFormatting
					? new FormattedString( this.Worksheet.Workbook, (FormattedStringElement)element )
					: element.UnformattedString;
			}

			if ( value is double && WorksheetRow.IsDateFormatString( this.GetCellFormatStringResolved( columnIndex ) ) )
				return ExcelCalcValue.ExcelDateToDateTime( this.Worksheet.Workbook, (double)value ) ?? value;

			return value;
		}

		// A date put in a cell of the General format gets a date format (with the time when the date has one).
		private void OnDateSet( short columnIndex, DateTime date )
		{
			string formatString = this.GetCellFormatStringResolved( columnIndex );
			if ( formatString != null && formatString != WorksheetCellFormatData.GeneralFormatString )
				return;

			this.GetCellFormatInternal( columnIndex ).FormatString = date.TimeOfDay == TimeSpan.Zero ? DateFormatString : DateTimeFormatString;
		}

		private string GetCellFormatStringResolved( short columnIndex )
		{
			WorksheetCellFormatData format = this.TryGetCellFormat( columnIndex ) ?? this.Worksheet.Workbook.CellFormats.DefaultElement;
			return format != null ? format.FormatStringResolved : null;
		}

		/// <summary>
		/// Whether a number format code shows a date or time: a year, month, day, hour or second part in its first
		/// section outside quoted text, escaped characters and [colour] or [condition] sections, or an elapsed-time
		/// section such as [h].
		/// </summary>
		internal static bool IsDateFormatString( string formatCode )
		{
			if ( formatCode == null )
				return false;

			for ( int i = 0; i < formatCode.Length; i++ )
			{
				char c = formatCode[ i ];
				switch ( c )
				{
					case ';':
						return false;

					case '"':
						i = formatCode.IndexOf( '"', i + 1 );
						if ( i < 0 )
							return false;
						break;

					case '\\':
					case '_':
					case '*':
						i++;
						break;

					case '[':
						{
							int end = formatCode.IndexOf( ']', i + 1 );
							if ( end < 0 )
								return false;

							string section = formatCode.Substring( i + 1, end - i - 1 ).ToLowerInvariant();
							if ( section.Length > 0 && section.Trim( 'h', 'm', 's' ).Length == 0 )
								return true;

							i = end;
						}
						break;

					default:
						if ( "yYmMdDhHsS".IndexOf( c ) >= 0 )
							return formatCode != WorksheetCellFormatData.GeneralFormatString;
						break;
				}
			}

			return false;
		}
	}
}
