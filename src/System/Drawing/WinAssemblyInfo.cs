using System;

/// <summary>
/// Names and settings of the win assembly.
/// </summary>
internal class WinAssemblyRef
{
	public const string BaseResourceName = "Infragistics.Win.strings;Infragistics.Win.UltraWinForm.strings";
	internal const string AssemblyPrefix = "Infragistics4";
	internal const string BinderAssemblyName = "Infragistics2.Win.v19.1";
	public const string Design = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string SupportDialogs = "Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	internal const string AssemblyName = "Infragistics4.Win.v19.1";
	internal const string AssemblyProduct = "Infragistics4.Win";
	internal const string AssemblyDescriptionBase = "Infragistics Windows Forms class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
	public const string WinDesign = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	public WinAssemblyRef()
	{
	}
}

/// <summary>
/// Holds the customizer for the win strings.
/// </summary>
internal class WinResourceCustomizerHolder
{
	public WinResourceCustomizerHolder()
	{
	}

	internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}

namespace System.Drawing
{
    [AttributeUsage( AttributeTargets.Assembly )]
    internal class WinAssemblyMarkerAttribute : Attribute
    {
        public WinAssemblyMarkerAttribute() { }
    }
}
