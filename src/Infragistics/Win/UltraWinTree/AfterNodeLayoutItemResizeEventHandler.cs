using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterNodeLayoutItemResize"/> event.
	/// </summary>
	public delegate void AfterNodeLayoutItemResizeEventHandler( object sender, AfterNodeLayoutItemResizeEventArgs e );
}
