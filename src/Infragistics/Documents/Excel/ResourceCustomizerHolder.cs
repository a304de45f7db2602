using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This class contains the object used for customizing the localizable strings 
	/// in the Excel library.
	/// </summary>
	/// <exclude />
	internal static class ResourceCustomizerHolder
	{
		/// <summary>
		/// The <see cref="ExcelResourceCustomizer"/> instance used for providing 
		/// customized strings in the Excel library.
		/// </summary>
		internal static readonly ExcelResourceCustomizer Customizer = new ExcelResourceCustomizer();
	}
}
