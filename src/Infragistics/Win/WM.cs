using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The window messages the drop down manager watches (values of the Windows API).
	/// </summary>
	internal enum WM
	{
		ACTIVATE = 0x0006,
		ACTIVATEAPP = 0x001C,
		MOUSEACTIVATE = 0x0021,
		GETMINMAXINFO = 0x0024,
		NCCALCSIZE = 0x0083,
		NCLBUTTONDOWN = 0x00A1,
		NCRBUTTONDOWN = 0x00A4,
		NCMBUTTONDOWN = 0x00A7,
		SYSCOMMAND = 0x0112,
		LBUTTONDOWN = 0x0201,
		RBUTTONDOWN = 0x0204,
		MBUTTONDOWN = 0x0207,
		MOUSEWHEEL = 0x020A,
		MDIACTIVATE = 0x0222
	}
}
