using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The constraint of an item the grid layout manager places in a cell of its grid.
	/// </summary>
	internal interface IGridPositionLayoutConstraint
	{
		/// <summary>The column of the item's cell.</summary>
		int Column { get; }

		/// <summary>The row of the item's cell.</summary>
		int Row { get; }
	}
}
