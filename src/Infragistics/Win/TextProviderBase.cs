using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of an object that gives a <see cref="DependentTextUIElement"/> its text: a single line, not vertical,
	/// with the element's own padding, no border and the appearance the element resolves.
	/// </summary>
	public abstract class TextProviderBase : IUIElementTextProvider, IUIElementProvider
	{
		/// <summary>The element the provider was created for, if any.</summary>
		private readonly UIElement element;

		protected TextProviderBase()
		{
		}

		protected TextProviderBase( UIElement element )
		{
			this.element = element;
		}

		/// <summary>The text the element shows.</summary>
		public abstract string GetText( DependentTextUIElement element );

		/// <summary>True to draw the text on several lines.</summary>
		public virtual bool IsMultiLine( DependentTextUIElement element )
		{
			return false;
		}

		/// <summary>True to wrap the text; as <see cref="IsMultiLine"/>.</summary>
		public virtual bool WrapText( DependentTextUIElement element )
		{
			return this.IsMultiLine( element );
		}

		/// <summary>Leaves the padding unchanged.</summary>
		public virtual void GetTextPadding( DependentTextUIElement element, ref Size padding )
		{
		}

		/// <summary>True to draw the text vertically.</summary>
		public virtual bool IsVertical( DependentTextUIElement element )
		{
			return false;
		}

		/// <summary>Leaves the text's rectangle unchanged.</summary>
		public virtual void AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect )
		{
		}

		/// <summary>How a hot key prefix in the text is drawn: not at all.</summary>
		public virtual HotkeyPrefix HotkeyPrefix( DependentTextUIElement element )
		{
			return System.Drawing.Text.HotkeyPrefix.None;
		}

		/// <summary>No border.</summary>
		public virtual UIElementBorderStyle GetBorderStyle( UIElement element )
		{
			return UIElementBorderStyle.None;
		}

		/// <summary>The element's parent's cursor.</summary>
		public virtual Cursor GetCursor( UIElement element )
		{
			return null != element.Parent ? element.Parent.Cursor : null;
		}

		/// <summary>All sides.</summary>
		public virtual Border3DSide GetBorderSides( UIElement element )
		{
			return Border3DSide.All;
		}

		/// <summary>Leaves the appearance as the element resolved it.</summary>
		public virtual void InitElementAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}
	}
}
