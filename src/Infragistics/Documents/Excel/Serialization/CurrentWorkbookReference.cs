using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The workbook itself as formulas refer to it: a reference per worksheet (made once and kept) and per span
	/// of worksheets.
	/// </summary>
	internal sealed partial class CurrentWorkbookReference : WorkbookReferenceBase
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly Dictionary<Worksheet, WorksheetReferenceLocal> singleReferences = new Dictionary<Worksheet, WorksheetReferenceLocal>();

		#endregion // Member Variables

		#region Constructor

		public CurrentWorkbookReference( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Properties

		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		public override WorksheetReference GetWorksheetReference( int worksheetIndex )
		{
			WorksheetCollection worksheets = this.workbook.Worksheets;
			if ( worksheetIndex < 0 || worksheetIndex >= worksheets.Count )
				return null;

			return this.GetSingleReference( worksheets[ worksheetIndex ] );
		}

		public override WorksheetReference GetWorksheetReference( string firstWorksheetName, string lastWorksheetName )
		{
			WorksheetCollection worksheets = this.workbook.Worksheets;
			if ( firstWorksheetName == null || worksheets.Exists( firstWorksheetName ) == false )
				return null;

			Worksheet first = worksheets[ firstWorksheetName ];
			if ( lastWorksheetName == null || string.Equals( firstWorksheetName, lastWorksheetName, StringComparison.OrdinalIgnoreCase ) )
				return this.GetSingleReference( first );

			if ( worksheets.Exists( lastWorksheetName ) == false )
				return null;

			Worksheet last = worksheets[ lastWorksheetName ];

			// A span is named from the sheet that comes first in the workbook to the one that comes last.
			if ( worksheets.IndexOf( last ) < worksheets.IndexOf( first ) )
			{
				Worksheet temp = first;
				first = last;
				last = temp;
			}

			return new WorksheetReferenceLocal( this, first, last );
		}

		/// <summary>
		/// The names of the workbook itself have the workbook as their scope.
		/// </summary>
		public override object WorkbookScope
		{
			get { return this.workbook; }
		}

		public override string GetWorksheetName( int worksheetIndex )
		{
			WorksheetCollection worksheets = this.workbook.Worksheets;
			if ( worksheetIndex < 0 || worksheetIndex >= worksheets.Count )
				return null;

			return worksheets[ worksheetIndex ].Name;
		}

		private WorksheetReferenceLocal GetSingleReference( Worksheet worksheet )
		{
			WorksheetReferenceLocal reference;
			if ( this.singleReferences.TryGetValue( worksheet, out reference ) == false )
			{
				reference = new WorksheetReferenceLocal( this, worksheet, worksheet );
				this.singleReferences.Add( worksheet, reference );
			}

			return reference;
		}

		#endregion // Methods
	}
}
