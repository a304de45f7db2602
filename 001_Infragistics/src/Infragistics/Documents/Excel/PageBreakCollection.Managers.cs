namespace Infragistics.Documents.Excel
{
	// Written from its callers (the .xlsx writer of rowBreaks/colBreaks, whose manualBreakCount it gives; ECMA-376
	// Part 1, 18.3.1.14).
	public abstract partial class PageBreakCollection<T>
	{
		/// <summary>
		/// The number of the breaks that were made by hand (<see cref="PageBreak.ManuallyCreated"/>).
		/// </summary>
		internal int GetManualBreakCount()
		{
			int count = 0;
			foreach ( T pageBreak in this.breaks )
			{
				if ( pageBreak.ManuallyCreated )
					count++;
			}

			return count;
		}
	}
}
