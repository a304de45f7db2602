using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// An object that gives a <see cref="DependentTextUIElement"/> its text and how to draw it.
	/// </summary>
	public interface IUIElementTextProvider
	{
		/// <summary>The text the element shows.</summary>
		string GetText( DependentTextUIElement element );

		/// <summary>True to draw the text on several lines.</summary>
		bool IsMultiLine( DependentTextUIElement element );

		/// <summary>True to wrap the text at the element's width.</summary>
		bool WrapText( DependentTextUIElement element );

		/// <summary>Sets the space left between the element's borders and its text.</summary>
		void GetTextPadding( DependentTextUIElement element, ref Size padding );

		/// <summary>True to draw the text vertically.</summary>
		bool IsVertical( DependentTextUIElement element );

		/// <summary>Adjusts the rectangle the text is drawn in.</summary>
		void AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect );

		/// <summary>How a hot key prefix in the text is drawn.</summary>
		HotkeyPrefix HotkeyPrefix( DependentTextUIElement element );
	}
}
