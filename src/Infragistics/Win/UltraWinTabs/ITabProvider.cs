using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The owner of a <see cref="TabManager"/>: gives the tabs and the settings they are laid out
	/// and drawn with.
	/// </summary>
	public interface ITabProvider
	{
		/// <summary>Whether tabs may be dragged to another position.</summary>
		bool AllowTabMoving { get; }

		/// <summary>Whether a tab is selected when it gets the focus by the keyboard.</summary>
		bool AutoSelect { get; }

		/// <summary>The delay in milliseconds before an automatic selection.</summary>
		int AutoSelectDelay { get; }

		/// <summary>How the mnemonic prefix of the tab texts is drawn.</summary>
		HotkeyPrefix HotkeyPrefix { get; }

		/// <summary>Whether the tabs show the hot tracked state.</summary>
		bool HotTrack { get; }

		/// <summary>The image list the tab images come from.</summary>
		ImageList ImageList { get; }

		/// <summary>The size of the tab images.</summary>
		Size ImageSize { get; }

		/// <summary>The colour drawn transparent in the tab images.</summary>
		Color ImageTransparentColor { get; }

		/// <summary>The space between two rows of tabs.</summary>
		DefaultableInteger InterRowSpacing { get; }

		/// <summary>The space between two tabs.</summary>
		DefaultableInteger InterTabSpacing { get; }

		/// <summary>The largest size the tab area may take.</summary>
		Size MaxAvailableTabAreaSize { get; }

		/// <summary>The largest width of a tab, 0 for no limit.</summary>
		int MaxTabWidth { get; }

		/// <summary>The most rows of tabs shown at once.</summary>
		int MaxVisibleTabRows { get; }

		/// <summary>The smallest width of a tab.</summary>
		int MinTabWidth { get; }

		/// <summary>What happens to the rows when a tab of another row is selected.</summary>
		MultiRowSelectionStyle MultiRowSelectionStyle { get; }

		/// <summary>Whether the tab images are scaled.</summary>
		ScaleImage ScaleImages { get; }

		/// <summary>When the scroll buttons are shown.</summary>
		TabScrollButtons ScrollButtons { get; }

		/// <summary>Which scroll buttons are shown.</summary>
		ScrollButtonTypes ScrollButtonTypes { get; }

		/// <summary>The look of the scroll arrows.</summary>
		ScrollArrowStyle ScrollArrowStyle { get; }

		/// <summary>The button style of the scroll buttons.</summary>
		UIElementButtonStyle ScrollButtonStyle { get; }

		/// <summary>The extent of the scroll track.</summary>
		int ScrollTrackExtent { get; }

		/// <summary>Whether separators are drawn between button style tabs.</summary>
		bool ShowButtonSeparators { get; }

		/// <summary>Whether the close button is shown.</summary>
		bool ShowCloseButton { get; }

		/// <summary>Whether the focused tab shows a focus rectangle.</summary>
		bool ShowFocus { get; }

		/// <summary>Whether the tabs show tool tips.</summary>
		bool ShowToolTips { get; }

		/// <summary>The look of the tabs.</summary>
		TabStyle Style { get; }

		/// <summary>The button style of button style tabs.</summary>
		UIElementButtonStyle TabButtonStyle { get; }

		/// <summary>How the tabs are laid out.</summary>
		TabLayoutStyle TabLayoutStyle { get; }

		/// <summary>The side the tabs are on.</summary>
		TabOrientation TabOrientation { get; }

		/// <summary>The padding inside a tab.</summary>
		Size TabPadding { get; }

		/// <summary>The tabs (ITabItem objects).</summary>
		IList Tabs { get; }

		/// <summary>The size of a tab for the fixed layouts.</summary>
		Size TabSize { get; }

		/// <summary>The number of tabs in a row for the tabs-per-row layouts.</summary>
		int TabsPerRow { get; }

		/// <summary>The orientation of the tab texts.</summary>
		TextOrientation TextOrientation { get; }

		/// <summary>The number of visible tabs.</summary>
		int VisibleTabsCount { get; }

		/// <summary>Creates the font the tabs are measured with; the caller disposes it.</summary>
		Font CreateMetricsFont();

		/// <summary>Resolves the appearance of the client area.</summary>
		void ResolveClientAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>Resolves the default appearance of the tab area.</summary>
		void ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>Resolves the appearance of the scroll buttons.</summary>
		void ResolveScrollButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>Resolves the appearance of the scroll track.</summary>
		void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>Returns the state of a tab.</summary>
		TabState GetTabItemState( ITabItem tab );

		/// <summary>Returns the control calls are marshalled to.</summary>
		Control GetMarshallingControl();

		/// <summary>Returns the accessible object the tabs' accessible objects are children of.</summary>
		AccessibleObject GetTabParentAccessibleObject();
	}
}
