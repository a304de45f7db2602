using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws a swatch using the specified color.
	/// </summary>
	public class ColorBoxUIElement : UIElement
	{
		#region Private Members

		private ResolveAppearanceCallback appearanceResolutionCallback = null;
		private Color color = System.Drawing.SystemColors.Control;
		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <b>ColorBoxUIElement</b> 
		/// </summary>
		/// <param name="parent">The parent element</param>
		public ColorBoxUIElement ( UIElement parent ) : base ( parent )	{ }

		#endregion Constructor

		#region BorderStyle

        /// <summary>
        /// Returns the element's border style.
        /// </summary>
		public override Infragistics.Win.UIElementBorderStyle  BorderStyle
		{
			get	
			{ 
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion BorderStyle

		#region InitAppearance

		/// <summary>
		/// Resolves the element's appearance.
		/// </summary>
		/// <param name="appearance">The appearance instance whose properties are to be resolved.</param>
		/// <param name="requestedProps">The flags that specify the properties whose values are being requested.</param>
		protected override void InitAppearance ( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The swatch color is set first so the callback can override it.
			appearance.BackColor = Color;

			if ( this.appearanceResolutionCallback != null )
				this.appearanceResolutionCallback( ref appearance, ref requestedProps );

			// If BackColor was requested but nothing set it, the swatch draws transparent and the
			// request is marked satisfied.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
				!( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) )
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// The alpha is forced opaque after the callback, so a translucent alpha from the
			// callback never reaches the swatch.
			appearance.BackColorAlpha = Alpha.Opaque;

			// Both flags are cleared in every case, so parent elements cannot supply a back color
			// or alpha for this element.
			requestedProps &= ~AppearancePropFlags.BackColor;
			requestedProps &= ~AppearancePropFlags.BackColorAlpha; 
		}
		#endregion InitAppearance

		#region Color

		internal System.Drawing.Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}
		#endregion Color

		#region AppearanceResolutionCallback

		internal ResolveAppearanceCallback AppearanceResolutionCallback
		{
			get { return this.appearanceResolutionCallback; }
			set { this.appearanceResolutionCallback = value; }
		}
		#endregion AppearanceResolutionCallback
	}
}
