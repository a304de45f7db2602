/*
 * Holds compile-time string constants for resource names and assembly identity. Several names are
 * built from AssemblyPrefix by concatenation, so changing the prefix changes each of them.
 * BaseResourceName packs two resource base names into one string separated by a semicolon.
 */
using System;
using System.Resources;

/// <summary>
/// All members are const, so their values are copied into the calling code at compile time, and
/// changing one means rebuilding that code.
/// </summary>
internal class AssemblyRef
{
    /// <exclude/>
	public const string BaseResourceName =
		"Infragistics.Shared.strings" + ";" + "Infragistics.Shared.UltraCalc.strings.CalcEngine";
    /// <exclude/>
	internal const string AssemblyPrefix = "Infragistics4";
    /// <exclude/>
	internal const string BinderAssemblyName = AssemblyPrefix + ".Shared.v19.1";
    /// <exclude/>
	public const string WinDesign = AssemblyPrefix + ".Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    /// <exclude/>
	internal const string AssemblyName = BinderAssemblyName;
    /// <exclude/>
    internal const string AssemblyProduct = AssemblyPrefix + ".Shared";
    /// <exclude/>
    internal const string AssemblyDescriptionBase = "Infragistics shared class library";
    /// <exclude/>
    internal const string Configuration = "Release";
    /// <exclude/>
	internal const string ProductTitleSuffix = "" + "";
}
