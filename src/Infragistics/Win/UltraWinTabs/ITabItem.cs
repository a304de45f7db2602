using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// A tab the <see cref="TabManager"/> lays out and draws: the object a tab provider lists
	/// in its <see cref="ITabProvider.Tabs"/>.
	/// </summary>
	public interface ITabItem
	{
		/// <summary>
		/// The accessible object of the tab.
		/// </summary>
		AccessibleObject AccessibilityObject { get; }

		/// <summary>
		/// Whether the tab may be dragged to another position.
		/// </summary>
		bool AllowMoving { get; }

		/// <summary>
		/// Whether the tab is enabled.
		/// </summary>
		bool Enabled { get; }

		/// <summary>
		/// The fixed width of the tab, 0 when the tab is sized by its contents.
		/// </summary>
		int FixedWidth { get; }

		/// <summary>
		/// Whether the tab shows the hot tracked state when the mouse is over it.
		/// </summary>
		bool HotTrack { get; }

		/// <summary>
		/// The size of the tab's image, Size.Empty when it has none.
		/// </summary>
		Size ImageSize { get; }

		/// <summary>
		/// The position of the tab among the provider's tabs.
		/// </summary>
		int Index { get; }

		/// <summary>
		/// Resolves the appearance of the tab in the given state.
		/// </summary>
		void ResolveAppearance( TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>
		/// A value the tab manager keeps with the tab.
		/// </summary>
		object Tag { get; set; }

		/// <summary>
		/// The text of the tab.
		/// </summary>
		string Text { get; }

		/// <summary>
		/// The tool tip text of the tab.
		/// </summary>
		string ToolTipText { get; }

		/// <summary>
		/// Whether the tab is shown.
		/// </summary>
		bool Visible { get; }
	}
}
