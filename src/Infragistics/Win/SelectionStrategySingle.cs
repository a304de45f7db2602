using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy in which one item at most is selected; a drag from it drags it.
	/// </summary>
	public class SelectionStrategySingle : SelectionStrategyBase
	{
		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		public SelectionStrategySingle( ISelectionManager selectionManager ) : base( selectionManager )
		{
		}

		/// <summary>
		/// True for this strategy.
		/// </summary>
		public override bool IsSingleSelect
		{
			get { return true; }
		}
	}
}
