using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A component that draws the caption and borders of the form it docks within (the toolbars manager
	/// and the form manager); the other managers of the form find it through this interface.
	/// </summary>
	public interface IToolbarsManager
	{
		/// <summary>How the form's caption and borders are drawn.</summary>
		FormDisplayStyle FormDisplayStyle { get; }

		/// <summary>The display style for the given MDI child form.</summary>
		FormDisplayStyle GetFormDisplayStyle(Form mdiCildForm);

		/// <summary>The style of the form's borders.</summary>
		ToolbarFormBorderStyle ToolbarFormBorderStyle { get; }

		/// <summary>The container the manager docks within.</summary>
		Control DockWithinContainer { get; }

		/// <summary>Whether the manager's form is active.</summary>
		bool IsFormActive { get; }

		/// <summary>Whether the form's caption is drawn on glass.</summary>
		bool IsGlassSupported { get; }

		/// <summary>The width of the rounded form border.</summary>
		int RoundedFormBorderWidth { get; }

		/// <summary>Lets the manager process a message before it is dispatched; true when it was handled.</summary>
		bool ProcessPreFilterMessage(ref Message msg);

		/// <summary>Resolves the appearance of the form's border.</summary>
		void ResolveFormBorderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>Raised when the manager is disposed.</summary>
		event EventHandler Disposed;

		/// <summary>Raised when the form display style changes.</summary>
		event EventHandler FormDisplayStyleChanged;

		/// <summary>Raised when the form is activated or deactivated.</summary>
		event EventHandler FormActivationChanged;

		/// <summary>Raised when the border style changes.</summary>
		event EventHandler ToolbarFormBorderStyleChanged;
	}
}
