using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Where a flow layout places its items along one direction of the container.
	/// </summary>
	public enum DefaultableFlowLayoutAlignment
	{
		/// <summary>The default alignment, which is <b>Near</b>.</summary>
		Default,
		/// <summary>The items start at the left or top edge.</summary>
		Near,
		/// <summary>The items are centered.</summary>
		Center,
		/// <summary>The items end at the right or bottom edge.</summary>
		Far
	}
}
