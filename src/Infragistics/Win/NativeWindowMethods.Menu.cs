using System;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	/// <summary>
	/// The Windows API of native menus: reading and changing a menu's items (a form's system menu, which the
	/// toolbars manager shows as its system menu tool).
	/// </summary>
	internal static partial class NativeWindowMethods
	{
		internal const int SC_SIZE = 0xF000;
		internal const int SC_NEXTWINDOW = 0xF040;

		/// <summary>
		/// With this flag, uItem is a zero-based item position rather than a command id.
		/// </summary>
		internal const uint MF_BYPOSITION = 0x00000400;

		internal const uint MIIM_STATE = 0x00000001;
		internal const uint MIIM_ID = 0x00000002;
		internal const uint MIIM_SUBMENU = 0x00000004;
		internal const uint MIIM_CHECKMARKS = 0x00000008;
		internal const uint MIIM_TYPE = 0x00000010;
		internal const uint MIIM_DATA = 0x00000020;

		internal const uint MFT_SEPARATOR = 0x00000800;

		/// <summary>
		/// The two flags share the value 3, so testing for either matches both.
		/// </summary>
		internal const uint MFS_GRAYED = 0x00000003;
		internal const uint MFS_DISABLED = MFS_GRAYED;
		internal const uint MFS_CHECKED = 0x00000008;

		/// <summary>
		/// These are system-drawn bitmap ids for hbmpItem, cast to IntPtr.
		/// </summary>
		internal const int HBMMENU_POPUP_CLOSE = 8;
		internal const int HBMMENU_POPUP_RESTORE = 9;
		internal const int HBMMENU_POPUP_MAXIMIZE = 10;
		internal const int HBMMENU_POPUP_MINIMIZE = 11;

		/// <summary>A menu item's information, as GetMenuItemInfo and SetMenuItemInfo exchange it.</summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MENUITEMINFO
		{
			/// <summary>
			/// cbSize must hold Marshal.SizeOf of this struct before each call. It differs between
			/// 32 and 64 bit because of the IntPtr fields.
			/// </summary>
			public uint cbSize;
			public uint fMask;
			public uint fType;
			public uint fState;
			public uint wID;
			public IntPtr hSubMenu;
			public IntPtr hbmpChecked;
			public IntPtr hbmpUnchecked;
			public IntPtr dwItemData;
			public IntPtr dwTypeData;
			public uint cch;
			public IntPtr hbmpItem;
		}

		[DllImport("user32.dll", EntryPoint = "GetMenuItemCount")]
		internal static extern int GetMenuItemCountApi(IntPtr hMenu);

		[DllImport("user32.dll", EntryPoint = "GetMenuItemInfo", CharSet = CharSet.Auto)]
		internal static extern bool GetMenuItemInfoApi(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);

		[DllImport("user32.dll", EntryPoint = "SetMenuItemInfo", CharSet = CharSet.Auto)]
		internal static extern bool SetMenuItemInfoApi(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);

		[DllImport("user32.dll", EntryPoint = "GetMenuString", CharSet = CharSet.Auto)]
		internal static extern int GetMenuStringApi(IntPtr hMenu, uint uIDItem, IntPtr lpString, int nMaxCount, uint uFlag);

		[DllImport("user32.dll", EntryPoint = "DestroyMenu")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool DestroyMenuApi(IntPtr hMenu);
	}
}
