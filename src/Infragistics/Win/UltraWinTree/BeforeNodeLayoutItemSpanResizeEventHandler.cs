using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeNodeLayoutItemSpanResize"/> event.
	/// </summary>
	public delegate void BeforeNodeLayoutItemSpanResizeEventHandler( object sender, BeforeNodeLayoutItemSpanResizeEventArgs e );
}
