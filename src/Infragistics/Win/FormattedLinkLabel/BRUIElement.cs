using System;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// An element for a br element.
	/// </summary>
	public class BRUIElement : SectionUIElement
	{
		/// <summary>
		/// Initializes a new <see cref="BRUIElement"/>
		/// </summary>
		/// <param name="parent">The parent of this <see cref="UIElement"/></param>
		public BRUIElement(UIElement parent) : base( parent )
		{
		}

        #region Infragistics Code

		/// <summary>
		/// Each read returns a new range instance, and every br element reports the same range.
		/// Callers should compare the values, not the references.
		/// </summary>
		internal override FormattedTextEditInfo.Range DisallowCaretPositions
		{
			get
			{
				// allow caret positions on either side of the br
				return new FormattedTextEditInfo.Range(1, 1);
			}
		}

        #endregion //Infragistics Code
	}
}
