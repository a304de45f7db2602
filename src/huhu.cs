/// <summary>
/// Constant assembly and resource names for the grid's Excel export library, plus one shared
/// resource customizer.
/// </summary>
internal class ExcelExportAssemblyInfo
{
	/// <summary>
	/// Base name of the embedded strings resource table.
	/// </summary>
	public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.ExcelExport.strings";

	internal const string AssemblyPrefix = "Infragistics4";

	internal const string DesignAssemblyPrefix = "Infragistics4";

	public const string Design = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	internal const string AssemblyName = "Infragistics4.Win.UltraWinGrid.ExcelExport.v19.1";

	internal const string AssemblyProduct = "Infragistics4.Win.UltraWinGrid.ExcelExport";

	internal const string AssemblyDescriptionBase = "Infragistics UltraWinGrid Excel Export class library";

	internal const string Configuration = "Release";

	/// <summary>
	/// Empty, so appending it to a title leaves the title unchanged.
	/// </summary>
	internal const string ProductTitleSuffix = "";

	public ExcelExportAssemblyInfo()
	{
	}
}
internal class ExcelExportResources
{
	/// <summary>
	/// Created once when the type initializes, then shared as a single static instance.
	/// </summary>
	internal static readonly Infragistics.Shared.ResourceCustomizer
		Customizer = new Infragistics.Shared.ResourceCustomizer();
	public ExcelExportResources()
	{
	}
}
