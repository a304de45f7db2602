namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// HorizontalScrollbarUIElement
	/// </summary>
	public class HorizontalScrollbarUIElement : Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement 
	{
		private UltraTree ultraTree = null;

		/// <summary>
		/// Usable only after initialize is called; until then UltraTree is null and no primary
		/// context is set.
		/// </summary>
		internal HorizontalScrollbarUIElement( UIElement parent, UltraWinScrollBar.ScrollBarInfo scrollInfo )
			: base( parent, scrollInfo )
		{}

		internal void initialize( UltraTree ultraTree )
		{
			this.ultraTree = ultraTree;
			this.PrimaryContext = ultraTree;            			
		}

		/// <summary>
		/// Returns the associated UltraTree.
		/// </summary>
		public UltraTree UltraTree
		{
			get
			{
				return this.ultraTree;
			}
		}

		// We need to provide this internal method because SPLIT may need to reset
		// the scrollinfo without causing a assert to occur.
		internal void ResetScrollInfo( )
		{
			// Passes null to Reset so the scroll info can be cleared without the assert that would
			// otherwise occur.
			this.Reset( null );
		}
	}
}
