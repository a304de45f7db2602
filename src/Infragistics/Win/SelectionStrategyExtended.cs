using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy in which several items may be selected with Ctrl and Shift and by dragging over them.
	/// </summary>
	public class SelectionStrategyExtended : SelectionStrategyBase
	{
		private bool enterSnakingMode;

		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		public SelectionStrategyExtended( ISelectionManager selectionManager ) : base( selectionManager )
		{
		}

		/// <summary>
		/// Creates the strategy for the selection manager; with <paramref name="enterSnakingMode"/> a press
		/// puts the manager in snaking mode (the range follows the items' order across rows).
		/// </summary>
		public SelectionStrategyExtended( ISelectionManager selectionManager, bool enterSnakingMode ) : base( selectionManager )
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
		/// True for this strategy: Ctrl adds items to the selection apart from the range.
		/// </summary>
		public virtual bool IsDiscontiguousAllowed
		{
			get { return true; }
		}
	}
}
