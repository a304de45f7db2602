namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The evaluator a column may be given, in place of its MergedCellEvaluationType, to decide which of its cells
	/// are merged; the column keeps and serializes it.
	/// </summary>
	public interface IMergedCellEvaluator
	{
	}
}
