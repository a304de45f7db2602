namespace Infragistics.Documents.Excel
{
	// The defined names ParseReference reads (Workbook.Formulas.cs), through the workbook's names (Workbook.Names.cs).
	public partial class Workbook
	{
		internal partial void FindNamedReference( string name, Worksheet worksheet, ref NamedReferenceBase namedReference )
		{
			if ( worksheet != null )
				namedReference = this.GetNormalNamedItem( name, worksheet );

			if ( namedReference == null )
				namedReference = this.GetNormalNamedItem( name, this );
		}
	}
}
