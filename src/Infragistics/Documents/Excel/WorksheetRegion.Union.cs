using System;

namespace Infragistics.Documents.Excel
{
	public partial class WorksheetRegion
	{
		/// <summary>
		/// The smallest region of the first region's worksheet that holds both regions (the bounding range of the ranges
		/// of a conditional format, [MS-XLS] CondFmt refBound).
		/// </summary>
		internal static WorksheetRegion Union( WorksheetRegion first, WorksheetRegion second )
		{
			return new WorksheetRegion( first.Worksheet,
				Math.Min( first.FirstRow, second.FirstRow ),
				Math.Min( first.FirstColumn, second.FirstColumn ),
				Math.Max( first.LastRow, second.LastRow ),
				Math.Max( first.LastColumn, second.LastColumn ),
				false );
		}
	}
}
