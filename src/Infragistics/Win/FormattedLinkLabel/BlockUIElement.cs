using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// An element for a text element.
	/// </summary>
	public class BlockUIElement : SectionUIElement
	{
		/// <summary>
		/// Initializes a new <see cref="BlockUIElement"/>
		/// </summary>
		/// <param name="parent">The parent of this <see cref="UIElement"/></param>
		public BlockUIElement(UIElement parent) : base ( parent )
		{
		}

		/// <summary>
		/// Sets the parent field directly, so an existing element can be moved under another parent
		/// and reused instead of being recreated.
		/// </summary>
		internal void InternalSetParent( UIElement parent )
		{
			this.parentElement = parent;
		}

		#region Infragistics Code
		/// <summary>
		/// Indicates whether the element will clip its children to its right edge.
		/// </summary>
		protected override bool ClipChildren { get { return true; } }
        #endregion //Infragistics Code
	}
}
