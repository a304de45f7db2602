using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	public sealed partial class WorksheetTable : IRelationshipData
	{
	}
}
