using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The number formats of a workbook by index - the built-in formats of ECMA-376 Part 1, 18.8.30 (numFmt), whose ids
	// files use without listing their codes, and the custom formats from index 164 up, loaded with their ids or added
	// when a cell format first asks for the index of its format code.

	/// <summary>
	/// The number formats of a workbook by index.
	/// </summary>
	internal class WorkbookFormatCollection
	{
		#region Constants

		/// <summary>
		/// The first index of a custom number format (ECMA-376 Part 1, 18.8.30: ids below are built in).
		/// </summary>
		internal const int FirstCustomFormatIndex = 164;

		#endregion // Constants

		#region Static Variables

		// ECMA-376 Part 1, 18.8.30 numFmt: the built-in formats with a fixed code (the other ids below 164 are
		// locale-specific).
		private static readonly Dictionary<int, string> BuiltInFormats = new Dictionary<int, string>
		{
			{ 0, "General" },
			{ 1, "0" },
			{ 2, "0.00" },
			{ 3, "#,##0" },
			{ 4, "#,##0.00" },
			{ 9, "0%" },
			{ 10, "0.00%" },
			{ 11, "0.00E+00" },
			{ 12, "# ?/?" },
			{ 13, "# ??/??" },
			{ 14, "mm-dd-yy" },
			{ 15, "d-mmm-yy" },
			{ 16, "d-mmm" },
			{ 17, "mmm-yy" },
			{ 18, "h:mm AM/PM" },
			{ 19, "h:mm:ss AM/PM" },
			{ 20, "h:mm" },
			{ 21, "h:mm:ss" },
			{ 22, "m/d/yy h:mm" },
			{ 37, "#,##0 ;(#,##0)" },
			{ 38, "#,##0 ;[Red](#,##0)" },
			{ 39, "#,##0.00;(#,##0.00)" },
			{ 40, "#,##0.00;[Red](#,##0.00)" },
			{ 45, "mm:ss" },
			{ 46, "[h]:mm:ss" },
			{ 47, "mmss.0" },
			{ 48, "##0.0E+0" },
			{ 49, "@" },
		};

		#endregion // Static Variables

		#region Member Variables

		private readonly Workbook workbook;
		private readonly SortedDictionary<int, string> customFormats = new SortedDictionary<int, string>();
		private readonly Dictionary<string, int> customIndexes = new Dictionary<string, int>( StringComparer.Ordinal );
		private readonly Dictionary<int, ValueFormatter> valueFormatters = new Dictionary<int, ValueFormatter>();
		private int nextCustomIndex = FirstCustomFormatIndex;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookFormatCollection( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Indexer

		/// <summary>
		/// The code of the number format at the index (null when the index has no format).
		/// </summary>
		internal string this[ int index ]
		{
			get
			{
				string formatString;
				if ( BuiltInFormats.TryGetValue( index, out formatString ) || this.customFormats.TryGetValue( index, out formatString ) )
					return formatString;

				return null;
			}
		}

		#endregion // Indexer

		#region Methods

		/// <summary>
		/// The index of the workbook's number format a differential format's numFmt element names. A dxf's numFmt
		/// (ECMA-376 Part 1, 18.8.17 dxf, 18.8.30 numFmt) carries a numFmtId of the same id space as the cell formats'
		/// number formats, so the id is the index.
		/// </summary>
		internal static uint FromDxfIndex( uint dxfFormatId )
		{
			return dxfFormatId;
		}

		/// <summary>
		/// The numFmtId a differential format's numFmt element is written with for the workbook's number format index
		/// (the same id space, see <see cref="FromDxfIndex"/>).
		/// </summary>
		internal static uint ToDxfIndex( uint formatIndex )
		{
			return formatIndex;
		}

		/// <summary>
		/// Adds a number format a file lists with its id (a custom format; a built-in id keeps its built-in code).
		/// </summary>
		internal void AddLoadedFormat( int index, string formatString )
		{
			if ( formatString == null || BuiltInFormats.ContainsKey( index ) )
				return;

			this.customFormats[ index ] = formatString;
			this.valueFormatters.Remove( index );

			if ( !this.customIndexes.ContainsKey( formatString ) )
				this.customIndexes.Add( formatString, index );

			if ( this.nextCustomIndex <= index )
				this.nextCustomIndex = index + 1;
		}

		/// <summary>
		/// The indexes of the custom number formats, in ascending order (a file lists them with their codes).
		/// </summary>
		internal IEnumerable<int> GetCustomFormatIndices()
		{
			return new List<int>( this.customFormats.Keys );
		}

		/// <summary>
		/// The code a file gives for the number format at the index.
		/// </summary>
		internal string GetFormatForSave( int index )
		{
			return this[ index ];
		}

		/// <summary>
		/// The index of the number format code: the built-in format with that code, else the custom format, which is
		/// added when the workbook has none with that code yet.
		/// </summary>
		internal int GetFormatIndex( string formatString )
		{
			int index = WorkbookFormatCollection.GetBuiltInFormatIndex( formatString );
			if ( index >= 0 )
				return index;

			if ( this.customIndexes.TryGetValue( formatString, out index ) )
				return index;

			index = this.nextCustomIndex++;
			this.customFormats.Add( index, formatString );
			this.customIndexes.Add( formatString, index );
			return index;
		}

		/// <summary>
		/// The index of the built-in number format with the code (-1: none).
		/// </summary>
		internal static int GetBuiltInFormatIndex( string formatString )
		{
			foreach ( KeyValuePair<int, string> pair in BuiltInFormats )
			{
				if ( string.Equals( pair.Value, formatString, StringComparison.Ordinal ) )
					return pair.Key;
			}

			return -1;
		}

		/// <summary>
		/// The formatter of the number format at the index in the workbook's culture (the General format where the
		/// index has none), made once per index.
		/// </summary>
		internal ValueFormatter GetValueFormatter( int index )
		{
			ValueFormatter valueFormatter;
			if ( !this.valueFormatters.TryGetValue( index, out valueFormatter ) )
			{
				valueFormatter = new ValueFormatter( this.workbook, this[ index ] ?? BuiltInFormats[ 0 ], this.workbook.CultureResolved );
				this.valueFormatters.Add( index, valueFormatter );
			}

			return valueFormatter;
		}

		#endregion // Methods
	}
}
