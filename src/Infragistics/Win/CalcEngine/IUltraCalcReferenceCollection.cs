namespace Infragistics.Win.CalcEngine
{
	using System.Collections;

	/// <summary>
	/// The references a reference stands for (a range, a column, ...), enumerated one by one.
	/// </summary>
	public interface IUltraCalcReferenceCollection : IEnumerable
	{
	}
}
