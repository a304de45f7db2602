using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The target of a hyperlink whose location a loaded file did not resolve (IsInvalidTargetLocation is set only by
	// the load managers).
	public sealed partial class WorksheetHyperlink
	{
		partial void ResolveInvalidTargetLocation()
		{
			// A target whose location could not be resolved is combined again with the
			// workbook each time it is read, and is replaced once that gives a different
			// object.
			if (this.IsInvalidTargetLocation && _worksheet != null && _worksheet.Workbook != null)
			{
				string target = _target as string;

				object newTarget = WorkbookLoadManager.CombineHyperlinkTargetAndLocation(_worksheet.Workbook, null, target);

				if (_target != newTarget)
					this.Target = newTarget;
			}
		}
	}
}
