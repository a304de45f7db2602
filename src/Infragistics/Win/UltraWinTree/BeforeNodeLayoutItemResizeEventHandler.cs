using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeNodeLayoutItemResize"/> event.
	/// </summary>
	public delegate void BeforeNodeLayoutItemResizeEventHandler( object sender, BeforeNodeLayoutItemResizeEventArgs e );
}
