/*
 * Holds only string constants: assembly names, a product name, a description, a build
 * configuration and a title suffix. An empty constructor is the only other member, and because the
 * values are constants the compiler copies them into the code that uses them.
 */
using System;

internal class Images {
    public const string BaseResourceName = "Infragistics.Win.UltraWinEditors.strings";
    internal const string AssemblyPrefix = "Infragistics4";
    /// <summary>
    /// WinDesign and SupportDialogs are full assembly display names, each giving name, version,
    /// culture and public key token, the form used when an assembly is resolved by its full name.
    /// </summary>
    public const string WinDesign = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    public const string SupportDialogs = "Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    internal const string AssemblyName = "Infragistics4.Win.UltraWinEditors.v19.1";
    internal const string AssemblyProduct = "Infragistics4.Win.UltraWinEditors";
    internal const string AssemblyDescriptionBase = "Infragistics UltraWinEditors class library";
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";

    public Images() {
    }
}
