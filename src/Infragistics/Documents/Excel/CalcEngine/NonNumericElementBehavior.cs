namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// What MatrixUtilities.ConvertArrayToMatrix does with an element that is no number (text, a logical
	/// value, an empty cell).
	/// </summary>
	internal enum NonNumericElementBehavior
	{
		/// <summary>The element makes the conversion give #VALUE!.</summary>
		CausesError,

		/// <summary>The element is left as a hole (NaN) that the caller skips.</summary>
		Ignore,

		/// <summary>The element counts as 0.</summary>
		TreatAsZero,
	}
}
