/*
 * Holds constant resource base names and assembly naming strings; SR reads BaseResourceName to
 * build its resource managers.
 */
using System.Resources;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Holds the resource and assembly names used by the Excel library.
	/// </summary>
	/// <exclude/>
	internal class AssemblyRef
	{
		/// <summary>
		/// SR splits this on semicolons and skips empty entries, making one ResourceManager per
		/// name; lookups return the first non-null match in this order.
		/// </summary>
		public const string BaseResourceName = "Infragistics.Documents.Excel.strings;Infragistics.Documents.Excel.strings.CalcEngine;Infragistics.Documents.Excel.strings.CalcManager;Infragistics.Documents.Excel.strings.CalcManager_Functions";

		// assembly name parts
		internal const string AssemblyPrefix = "Infragistics4";
		internal const string AssemblySuffix = ".v19.1";
		internal const string AssemblyName = "Infragistics4.Documents.Excel.v19.1";
		internal const string AssemblyProduct = "Infragistics4.Documents.Excel";
		internal const string AssemblyDescriptionBase = "Infragistics Excel class library";

		internal const string Configuration = "Release";
		internal const string ProductTitleSuffix = "";

		public const string GrammaticaResourceName = "Infragistics.Documents.Excel.UltraCalcEngine.Compiler.Grammatica";

	}
}
