/*
 * Holds the constant names this grid assembly uses for its string resources, its companion
 * design-time and misc assemblies, and its own identity and build configuration. It also keeps a
 * single static `ResourceCustomizer` instance. Assembly references are given as full strong-name
 * strings, so they identify the exact build.
 */
using Infragistics.Shared;

internal class GridAssemblyConstants
{
	public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.strings";
	internal const string AssemblyPrefix = "Infragistics4";
	public const string Design = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string FormulaBuilderDesign = "Infragistics4.Win.UltraWinCalcManager.v19.1.FormulaBuilder, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	internal const string BinderAssemblyName = "Infragistics4.Win.UltraWinGrid.v19.1";
	public const string Misc = "Infragistics4.Win.Misc.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	internal const string AssemblyName = "Infragistics4.Win.UltraWinGrid.v19.1";
	internal const string AssemblyProduct = "Infragistics4.Win.UltraWinGrid";
	internal const string AssemblyDescriptionBase = "Infragistics UltraGrid control class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";

	/// <summary>
	/// Assembly name prefixes listed alongside `AssemblyPrefix`; the check that uses them is not in
	/// this class.
	/// </summary>
	internal static readonly string[] AllowedAssemblyPrefixes = new string[] { "Infragistics", "Infragistics2" };
}

/// <summary>
/// Static holder, so one `ResourceCustomizer` is created when the class is first used and then
/// shared by every caller.
/// </summary>
internal class ResourceCustomizerHolder
{
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
