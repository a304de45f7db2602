using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The toggle button a check editor shows in its custom style: an image-and-text button whose
	/// checked state is the editor's, drawn without the default button appearance when asked.
	/// </summary>
	public class CustomToggleButton : ImageAndTextButtonUIElement
	{
		private bool useDefaultAppearance = true;

		public CustomToggleButton( UIElement parent, UIElementButtonType buttonType ) : base( parent, buttonType )
		{
		}

		/// <summary>
		/// False leaves the button's colours to the owning element's appearance.
		/// </summary>
		public bool UseDefaultAppearance
		{
			get { return this.useDefaultAppearance; }
			set { this.useDefaultAppearance = value; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( !this.useDefaultAppearance && null != this.Parent )
				this.Parent.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
	}
}
