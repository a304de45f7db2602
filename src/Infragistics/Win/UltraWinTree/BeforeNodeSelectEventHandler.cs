using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeSelect"/> event.
	/// </summary>
	public delegate void BeforeNodeSelectEventHandler( object sender, BeforeSelectEventArgs e );
}
