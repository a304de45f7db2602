using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Chooses the selection strategy of an item in place of the control's own.
	/// </summary>
	public interface ISelectionStrategyFilter
	{
		/// <summary>
		/// The selection strategy the control uses for the item.
		/// </summary>
		ISelectionStrategy GetSelectionStrategy( ISelectableItem item );
	}
}
