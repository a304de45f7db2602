namespace Infragistics.Shared
{
	/// <summary>
	/// The namespaces the class infos name types in.
	/// </summary>
	internal static class AssemblyRef
	{
		/// <summary>The namespace of the editor controls' namespaces (UltraWinEditors, ...).</summary>
		internal const string Editors = "Infragistics.Win.";
	}
}
