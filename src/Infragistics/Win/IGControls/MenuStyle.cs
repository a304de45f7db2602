namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// The look a menu draws with. None leaves it to the owner's style; Standard and System draw
	/// the operating system's menus; ApplicationMenu and ApplicationMenu2010 are the ribbon's
	/// application menus; OwnerStyled takes the style of the owning toolbars.
	/// </summary>
	public enum MenuStyle
	{
		None,
		Standard,
		System,
		Office2000,
		OfficeXP,
		Office2003,
		VisualStudio2005,
		Office2007,
		VisualStudio2008,
		WindowsVistaToolbar,
		ScenicRibbon,
		Office2010,
		Office2013,
		ApplicationMenu,
		ApplicationMenu2010,
		OwnerStyled
	}
}
