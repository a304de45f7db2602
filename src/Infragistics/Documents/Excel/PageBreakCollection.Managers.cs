namespace Infragistics.Documents.Excel
{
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
