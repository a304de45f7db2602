namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A filter UI provider that says which values its operand list shows.
	/// </summary>
	public interface IFilterUIProviderEx : IFilterUIProvider
	{
		/// <summary>
		/// Which values the operand list shows.
		/// </summary>
		OperandListFilterBehavior OperandListFilterBehaviorResolved { get; }
	}
}
