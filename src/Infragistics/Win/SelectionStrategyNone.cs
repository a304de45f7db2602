using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy in which no item may be selected; a click only activates the item.
	/// </summary>
	public class SelectionStrategyNone : SelectionStrategyBase
	{
		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		public SelectionStrategyNone( ISelectionManager selectionManager ) : base( selectionManager )
		{
		}

		/// <summary>
		/// True for this strategy.
		/// </summary>
		public override bool IsNone
		{
			get { return true; }
		}
	}
}
