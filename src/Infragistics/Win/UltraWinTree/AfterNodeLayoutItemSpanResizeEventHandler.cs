using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterNodeLayoutItemSpanResize"/> event.
	/// </summary>
	public delegate void AfterNodeLayoutItemSpanResizeEventHandler( object sender, AfterNodeLayoutItemSpanResizeEventArgs e );
}
