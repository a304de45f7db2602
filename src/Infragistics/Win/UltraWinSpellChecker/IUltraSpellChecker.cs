using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// A spell checker an editor can be given: it underlines the errors in the text of the editor
	/// it watches and offers the menu items to correct them.
	/// </summary>
	public interface IUltraSpellChecker
	{
		/// <summary>
		/// Starts watching <paramref name="editor"/>, which has entered edit mode.
		/// </summary>
		void OnEnterEditMode(EmbeddableEditorBase editor);

		/// <summary>
		/// Draws the marks of the spelling errors of <paramref name="target"/>.
		/// </summary>
		void DrawErrors(object target, ref UIElementDrawParams drawParams);

		/// <summary>
		/// The menu items for the error of <paramref name="target"/> at <paramref name="location"/>, or null.
		/// </summary>
		MenuItemDefinition[] GetContextMenuItemsAt(object target, Point location);
	}
}
