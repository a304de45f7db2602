using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (the .xlsx worksheet part manager takes the table a tablePart relationship leads to
	// from the loaded part data; ObjectModelTablePartManager loads the table as its part's data).
	public sealed partial class WorksheetTable : IRelationshipData
	{
	}
}
