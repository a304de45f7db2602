using Infragistics.Documents.Excel;
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This class holds parameters for methods that return the text of a cell.
	/// </summary>
	internal class GetCellTextParameters
	{
		public readonly short ColumnIndex;

		public PreventTextFormattingTypes PreventTextFormattingTypes;

		public TextFormatMode TextFormatMode;

		public bool? UseCalculatedValues;

		/// <summary>
		/// A factory is stored rather than a provider, so the provider is created only if a caller
		/// invokes it.
		/// </summary>
		public Func<TextMetricsProviderBase> MetricsProviderFactory;

		public bool ReturnMeasureText;

		public int ReservedSpace; 

		public GetCellTextParameters(short columnIndex)
		{
			this.ColumnIndex = columnIndex;
		}
	}
}
