using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A text element whose text, lines, wrapping, padding, direction and hot key prefix come from its provider each
	/// time it draws; a provider that is also an <see cref="IUIElementProvider"/> gives its borders, cursor and appearance.
	/// </summary>
	public class DependentTextUIElement : TextUIElementBase
	{
		private IUIElementTextProvider provider;
		private AppStyling.UIRole uiRole;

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

		/// <summary>Sets the application styling role the element resolves its appearance by.</summary>
		public void SetUIRole( AppStyling.UIRole role )
		{
			this.uiRole = role;
		}

		/// <summary>The role set by <see cref="SetUIRole"/>, or the one the element inherits when none is set.</summary>
		public override AppStyling.UIRole UIRole
		{
			get { return null != this.uiRole ? this.uiRole : base.UIRole; }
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

		/// <summary>The provider's border style, when the provider gives the element's borders.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				IUIElementProvider elementProvider = this.provider as IUIElementProvider;
				return null != elementProvider ? elementProvider.GetBorderStyle( this ) : base.BorderStyle;
			}
			set { base.BorderStyle = value; }
		}

		/// <summary>The provider's border sides, when the provider gives the element's borders.</summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				IUIElementProvider elementProvider = this.provider as IUIElementProvider;
				return null != elementProvider ? elementProvider.GetBorderSides( this ) : base.BorderSides;
			}
			set { base.BorderSides = value; }
		}

		/// <summary>The provider's cursor, when the provider gives one.</summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				IUIElementProvider elementProvider = this.provider as IUIElementProvider;
				System.Windows.Forms.Cursor cursor = null != elementProvider ? elementProvider.GetCursor( this ) : null;
				return null != cursor ? cursor : base.Cursor;
			}
		}

		/// <summary>The provider resolves the element's appearance, when it gives the element's appearance.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			IUIElementProvider elementProvider = this.provider as IUIElementProvider;
			if ( null != elementProvider )
				elementProvider.InitElementAppearance( this, ref appearance, ref requestedProps );
			else
				base.InitAppearance( ref appearance, ref requestedProps );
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
