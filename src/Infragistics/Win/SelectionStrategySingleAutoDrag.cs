using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy in which one item at most is selected; a drag from a selected item drags it.
	/// </summary>
	public class SelectionStrategySingleAutoDrag : SelectionStrategyBase
	{
		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		public SelectionStrategySingleAutoDrag( ISelectionManager selectionManager ) : base( selectionManager )
		{
		}

		/// <summary>
		/// True for this strategy.
		/// </summary>
		public override bool IsSingleSelect
		{
			get { return true; }
		}

		/// <summary>
		/// A drag from a selected item drags the selection.
		/// </summary>
		protected override bool IsAutoDrag
		{
			get { return true; }
		}
	}
}
