namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The page breaks between columns of a worksheet's print options.
	/// </summary>
	public partial class VerticalPageBreakCollection : PageBreakCollection<VerticalPageBreak>
	{
		internal VerticalPageBreakCollection()
		{
		}
	}
}
