using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
    #region ButtonUIElement
    /// <summary>
    /// UIElement for buttons
    /// </summary>
	public class ButtonUIElement : ButtonWithTextUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of a <see cref="ButtonUIElement"/>
		/// </summary>
        /// <param name="parent">parent element</param>
        public ButtonUIElement( UIElement parent ) : base (parent)
        {
		}
		#endregion Constructor

        #region InvalidateBtnStateArea
        /// <summary>
        /// Causes invalidation of the non-button border part of the element
        /// </summary>
        protected override void InvalidateBtnStateArea()
        {
            // Marks the children dirty so the caption is laid out again; TextRect depends on the
            // button state.
            this.DirtyChildElements( true );
        }
        #endregion InvalidateBtnStateArea

		#region TextRect

		/// <summary>
		/// The <see cref="System.Drawing.Rectangle"/> of the text area of the button
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				// The text offset depends on the style after adjustment for this element, not on
				// the raw ButtonStyle.
				UIElementButtonStyle buttonStyle = DrawUtility.AdjustedButtonStyle(this.ButtonStyle, this);
				
				// Gives the shift for the current state and style, so the caption can move when
				// the button is pressed.
				Size size = DrawCache.GetButtonTextOffset( this.ButtonState, buttonStyle, this.ButtonType );

				Rectangle textRect = this.RectInsideButtonBorders;
				// The shift is added on top of the area inside the borders; the size is unchanged,
				// so the caption moves rather than shrinks.
				textRect.Offset(size.Width, size.Height);

				return textRect;
			}
		}

		#endregion TextRect
    }
    #endregion ButtonUIElement
}
