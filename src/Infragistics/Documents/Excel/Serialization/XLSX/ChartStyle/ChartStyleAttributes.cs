/*
 * Holds the unqualified attribute names that chart style readers compare against, such as val in
 * CT_StyleColor.Read; unlike the element names, they carry no namespace.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	internal class ChartStyleAttributes
	{
		internal const string id = "id";
		internal const string idx = "idx";
		internal const string meth = "meth";
		internal const string mods = "mods";
		internal const string size = "size";
		internal const string symbol = "symbol";
		internal const string val = "val";
	}
}
