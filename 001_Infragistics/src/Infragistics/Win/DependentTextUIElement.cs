using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A text element whose text, lines, wrapping, padding, direction and hot key prefix come from its provider each
	/// time it draws.
	/// </summary>
	public class DependentTextUIElement : TextUIElementBase
	{
		private IUIElementTextProvider provider;

		/// <summary>Creates the element with the provider of its text.</summary>
		public DependentTextUIElement( UIElement parent, IUIElementTextProvider provider ) : base( parent )
		{
			this.provider = provider;
		}

		/// <summary>Sets the provider of the element's text, when the element is reused.</summary>
		public void InitProvider( IUIElementTextProvider provider )
		{
			if ( this.provider != provider )
			{
				this.provider = provider;
				this.Invalidate( );
			}
		}

		/// <summary>The provider of the element's text.</summary>
		public IUIElementTextProvider Provider
		{
			get { return this.provider; }
		}

		/// <summary>The provider's text, or the element's own without a provider.</summary>
		public override string Text
		{
			get { return null != this.provider ? this.provider.GetText( this ) : base.Text; }
			set { base.Text = value; }
		}

		/// <summary>Takes the provider's settings, then draws the text.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( null != this.provider )
			{
				this.MultiLine = this.provider.IsMultiLine( this );
				this.WrapText = this.provider.WrapText( this );
				this.Vertical = this.provider.IsVertical( this );
				this.HotkeyPrefix = this.provider.HotkeyPrefix( this );
				Size padding = this.Padding;
				this.provider.GetTextPadding( this, ref padding );
				this.Padding = padding;
			}
			base.DrawForeground( ref drawParams );
		}
	}
}
