namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The view of several bands one under another: each parent row's child rows are shown below it, indented.
	/// </summary>
	internal class ViewStyleVertical : ViewStyleMultiBase
	{
		internal ViewStyleVertical( UltraGridLayout layout )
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
