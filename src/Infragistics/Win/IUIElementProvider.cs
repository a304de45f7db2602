using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An object that gives an element it owns its border, cursor and appearance.
	/// </summary>
	public interface IUIElementProvider
	{
		/// <summary>The border style of the element.</summary>
		UIElementBorderStyle GetBorderStyle( UIElement element );

		/// <summary>The cursor shown over the element.</summary>
		Cursor GetCursor( UIElement element );

		/// <summary>The sides of the element that get a border.</summary>
		Border3DSide GetBorderSides( UIElement element );

		/// <summary>Resolves the requested appearance properties of the element.</summary>
		void InitElementAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
	}
}
