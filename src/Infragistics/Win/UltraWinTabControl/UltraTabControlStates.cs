using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The states of the tab control that key action mappings test.
	/// </summary>
	[Flags]
	public enum UltraTabControlStates
	{
		None = 0,
		TabsDisplayed = 0x1,
		ActiveTabIsSelected = 0x2,
		WizardStyle = 0x4,
		ActiveTabCanBeClosed = 0x8,
		SingleRowTabDisplay = 0x10,
		NoTabCanBeClosed = 0x20,
		FirstSelectableTab = 0x40,
		LastSelectableTab = 0x80,
		ActiveTab = 0x100,
		TabView = 0x200,
		TabStrip = 0x400,
		CanActiveTabBeClosed = 0x800,
		TabsVisible = 0x1000,
		Vertical = 0x2000,
		MultiRow = 0x4000,
		FirstRow = 0x8000,
		LastRow = 0x10000,
		Wizard = 0x20000
	}
}
