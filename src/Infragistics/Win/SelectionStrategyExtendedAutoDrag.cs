using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy in which several items may be selected with Ctrl and Shift; a drag from a selected item drags the selection.
	/// </summary>
	public class SelectionStrategyExtendedAutoDrag : SelectionStrategyBase
	{
		private bool enterSnakingMode;

		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		public SelectionStrategyExtendedAutoDrag( ISelectionManager selectionManager ) : base( selectionManager )
		{
		}

		/// <summary>
		/// Creates the strategy for the selection manager; with <paramref name="enterSnakingMode"/> a press
		/// puts the manager in snaking mode (the range follows the items' order across rows).
		/// </summary>
		public SelectionStrategyExtendedAutoDrag( ISelectionManager selectionManager, bool enterSnakingMode ) : base( selectionManager )
		{
			this.enterSnakingMode = enterSnakingMode;
		}

		/// <summary>
		/// Enters snaking mode before the press is handled when the strategy was made for it.
		/// </summary>
		public override bool OnMouseMessage( Infragistics.Shared.ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			if ( this.enterSnakingMode && null != item && MouseMessageType.Down == msginfo.MouseMessageType )
				this.SelectionManager.EnterSnakingMode( item );

			return base.OnMouseMessage( item, ref msginfo );
		}

		/// <summary>
		/// True for this strategy.
		/// </summary>
		public override bool IsMultiSelect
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
