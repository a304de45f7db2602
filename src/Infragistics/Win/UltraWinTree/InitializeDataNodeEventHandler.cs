using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.InitializeDataNode"/> event.
	/// </summary>
	public delegate void InitializeDataNodeEventHandler( object sender, InitializeDataNodeEventArgs e );
}
