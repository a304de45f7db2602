namespace Infragistics.Documents.Excel
{
	// The members of the workbook that the formula and calculation code uses.
	public partial class Workbook
	{
		private DateSystem dateSystem = DateSystem.From1900;

		/// <summary>
		/// Gets or sets the date system of the workbook: the day its serial date numbers count from
		/// (ECMA-376 Part 1, workbookPr date1904).
		/// </summary>
		public DateSystem DateSystem
		{
			get { return this.dateSystem; }
			set { this.dateSystem = value; }
		}
	}
}
