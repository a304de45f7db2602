namespace Infragistics.Win.Pager
{
	/// <summary>
	/// The area of a pager between its scroll buttons, where the paged control shows.
	/// </summary>
	public class PagerContentAreaUIElement : UIElement
	{
		/// <summary>
		/// Creates the element.
		/// </summary>
		public PagerContentAreaUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>The paged control draws the area itself.</summary>
		protected override bool DrawsBackColor
		{
			get { return false; }
		}
	}
}
