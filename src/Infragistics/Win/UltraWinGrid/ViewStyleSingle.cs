namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The view of the first band alone: its rows one under another, under its headers.
	/// </summary>
	internal class ViewStyleSingle : ViewStyleBase
	{
		internal ViewStyleSingle( UltraGridLayout layout )
			: base( layout )
		{
		}

		protected override void OrientVisibleRowForward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			this.OrientVerticalForward( ref context, visibleRow );
		}

		protected override void OrientVisibleRowBackward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			this.OrientVerticalBackward( ref context, visibleRow );
		}
	}
}
