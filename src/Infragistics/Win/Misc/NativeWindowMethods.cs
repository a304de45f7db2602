using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The Windows API of the Misc controls: window styles and messages, scroll bars, redrawing, the common
	/// controls (the animation control) and the cursor and focus.
	/// </summary>
	internal static class NativeWindowMethods
	{
		#region Constants

		/// <summary>
		/// Negative indexes read the window's style fields rather than its extra window bytes.
		/// </summary>
		internal const int GWL_STYLE = -16;
		internal const int GWL_EXSTYLE = -20;

		internal const int WS_BORDER = 0x00800000;
		internal const int WS_VSCROLL = 0x00200000;
		internal const int WS_HSCROLL = 0x00100000;
		internal const int WS_EX_CLIENTEDGE = 0x00000200;

		internal const int SWP_NOSIZE = 0x0001;
		internal const int SWP_NOMOVE = 0x0002;
		internal const int SWP_NOZORDER = 0x0004;
		internal const int SWP_NOREDRAW = 0x0008;
		internal const int SWP_NOACTIVATE = 0x0010;
		internal const int SWP_FRAMECHANGED = 0x0020;
		internal const int SWP_NOOWNERZORDER = 0x0200;
		internal const int SWP_NOSENDCHANGING = 0x0400;

		internal const int WM_CREATE = 0x0001;
		internal const int WM_DESTROY = 0x0002;
		internal const int WM_SETREDRAW = 0x000B;
		internal const int WM_STYLECHANGING = 0x007C;
		internal const int WM_NOTIFY = 0x004E;
		internal const int WM_NCCALCSIZE = 0x0083;
		internal const int WM_NCPAINT = 0x0085;
		internal const int WM_COMMAND = 0x0111;
		internal const int WM_HSCROLL = 0x0114;
		internal const int WM_VSCROLL = 0x0115;
		internal const int WM_LBUTTONDOWN = 0x0201;
		internal const int WM_RBUTTONDOWN = 0x0204;
		internal const int WM_MBUTTONDOWN = 0x0207;
		internal const int WM_MOUSEWHEEL = 0x020A;
		internal const int WM_XBUTTONDOWN = 0x020B;
		internal const int WM_PARENTNOTIFY = 0x0210;
		/// <summary>
		/// A reflected message is this base plus the original message. For example, a reflected
		/// WM_COMMAND is 0x2000 + 0x0111 = 0x2111.
		/// </summary>
		internal const int OCM__BASE = 0x2000;

		internal const int HTBORDER = 18;

		internal const int SB_HORZ = 0;
		internal const int SB_VERT = 1;
		internal const int SB_BOTH = 3;

		internal const int SIF_RANGE = 0x0001;
		internal const int SIF_PAGE = 0x0002;
		internal const int SIF_POS = 0x0004;
		internal const int SIF_TRACKPOS = 0x0010;
		/// <summary>
		/// 0x1 | 0x2 | 0x4 | 0x10 = 0x17.
		/// </summary>
		internal const int SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS;

		internal const int RDW_INVALIDATE = 0x0001;
		internal const int RDW_INTERNALPAINT = 0x0002;
		internal const int RDW_ERASE = 0x0004;
		internal const int RDW_ALLCHILDREN = 0x0080;
		internal const int RDW_UPDATENOW = 0x0100;
		internal const int RDW_FRAME = 0x0400;

		// The animation control's messages (WM_USER + n) and notifications.
		internal const int ACM_OPEN = 0x0400 + 100;
		internal const int ACM_PLAY = 0x0400 + 101;
		internal const int ACM_STOP = 0x0400 + 102;
		/// <summary>
		/// The animation control sends these in the high word of a WM_COMMAND wParam, which HiWord
		/// extracts.
		/// </summary>
		internal const int ACN_START = 1;
		internal const int ACN_STOP = 2;

		/// <summary>
		/// This maps the file only for resource lookups and runs none of its code. The handle must
		/// be released with FreeLibrary.
		/// </summary>
		internal const int LOAD_LIBRARY_AS_DATAFILE = 0x00000002;

		#endregion Constants

		#region Structures

		[StructLayout( LayoutKind.Sequential )]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			internal Rectangle ToRectangle()
			{
				// RECT holds edges, not a size. For example, left 10 and right 30 give Width 20.
				return Rectangle.FromLTRB( this.left, this.top, this.right, this.bottom );
			}
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct NCCALCSIZE_PARAMS
		{
			/// <summary>
			/// When WM_NCCALCSIZE has a nonzero wParam, Windows reads this first rectangle back as
			/// the new client area.
			/// </summary>
			public RECT rectProposed;
			public RECT rectBeforeMove;
			public RECT rectClientBeforeMove;
			public IntPtr lppos;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct SCROLLINFO
		{
			/// <summary>
			/// cbSize must hold the structure size, 28 bytes for seven ints, and fMask names the
			/// fields that are read or filled.
			/// </summary>
			public int cbSize;
			public int fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
			public int nTrackPos;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct StyleStruct
		{
			/// <summary>
			/// WM_STYLECHANGING passes this in lParam. Changing styleNew there changes the style
			/// that gets applied.
			/// </summary>
			public int styleOld;
			public int styleNew;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct NMHDR
		{
			/// <summary>
			/// The IntPtr fields keep the layout correct in both 32- and 64-bit processes, and code
			/// follows them.
			/// </summary>
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		/// <summary>
		/// The INITCOMMONCONTROLSEX structure: the classes to register.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal class INITCommonControls
		{
			/// <summary>
			/// Marshal.SizeOf gives the unmanaged size, 8 bytes. InitCommonControlsEx fails if
			/// dwSize is wrong.
			/// </summary>
			public int dwSize = Marshal.SizeOf( typeof( INITCommonControls ) );
			public int dwICC;

			internal INITCommonControls( CommonControlClasses classes )
			{
				this.dwICC = (int)classes;
			}
		}

		#endregion Structures

		#region Methods

		internal static int LoWord( int value )
		{
			// Both words come back in the range 0–65535, so a signed 16-bit value such as -1 comes
			// back as 65535.
			return value & 0xFFFF;
		}

		internal static int HiWord( int value )
		{
			// The mask undoes the sign extension of the shift. For 0xFFFF0001 (-65535) the shift
			// gives -1, and the mask turns it into 0xFFFF.
			return ( value >> 16 ) & 0xFFFF;
		}

		internal static int MakeLong( int low, int high )
		{
			// For example, MakeLong(5, 2) = 0x00020005. Masking low keeps a negative value from
			// spilling into the high word, and a high above 0x7FFF makes the result negative.
			return ( high << 16 ) | ( low & 0xFFFF );
		}

		internal static int GetWindowLong( IntPtr hWnd, int index )
		{
			return GetWindowLongApi( hWnd, index );
		}

		internal static int SetWindowLong( IntPtr hWnd, int index, int newLong )
		{
			return SetWindowLongApi( hWnd, index, newLong );
		}

		internal static void SetFocusApi( IntPtr hWnd )
		{
			SetFocus( hWnd );
		}

		internal static bool SetCursorPosApi( Point screenPosition )
		{
			return SetCursorPos( screenPosition.X, screenPosition.Y );
		}

		/// <summary>
		/// INITCommonControls is a class, so it is passed to the native call as a pointer.
		/// </summary>
		internal static bool InitCommonControls( INITCommonControls init )
		{
			return InitCommonControlsEx( init );
		}

		[DllImport( "user32.dll", EntryPoint = "GetWindowLong" )]
		private static extern int GetWindowLongApi( IntPtr hWnd, int nIndex );

		[DllImport( "user32.dll", EntryPoint = "SetWindowLong" )]
		private static extern int SetWindowLongApi( IntPtr hWnd, int nIndex, int dwNewLong );

		[DllImport( "user32.dll" )]
		private static extern IntPtr SetFocus( IntPtr hWnd );

		[DllImport( "user32.dll" )]
		private static extern bool SetCursorPos( int x, int y );

		[DllImport( "comctl32.dll" )]
		private static extern bool InitCommonControlsEx( INITCommonControls init );

		[DllImport( "user32.dll" )]
		internal static extern bool SetWindowPos( int hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int flags );

		[DllImport( "user32.dll", CharSet = CharSet.Auto )]
		internal static extern IntPtr SendMessage( IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam );

		/// <summary>
		/// With CharSet.Auto the string is marshalled as a pointer in the platform character set,
		/// and that pointer is valid only for the duration of the call.
		/// </summary>
		[DllImport( "user32.dll", CharSet = CharSet.Auto )]
		internal static extern IntPtr SendMessage( IntPtr hWnd, int msg, IntPtr wParam, string lParam );

		[DllImport( "user32.dll" )]
		internal static extern bool ShowScrollBar( IntPtr hWnd, int bar, bool show );

		[DllImport( "user32.dll" )]
		internal static extern bool GetScrollInfo( IntPtr hWnd, int bar, ref SCROLLINFO scrollInfo );

		[DllImport( "user32.dll" )]
		internal static extern int SetScrollInfo( IntPtr hWnd, int bar, ref SCROLLINFO scrollInfo, bool redraw );

		[DllImport( "user32.dll" )]
		internal static extern bool RedrawWindow( IntPtr hWnd, IntPtr updateRect, IntPtr updateRegion, int flags );

		[DllImport( "user32.dll" )]
		internal static extern bool GetClientRect( HandleRef hWnd, ref RECT rect );

		/// <summary>
		/// The file parameter must be IntPtr.Zero. The call returns IntPtr.Zero on failure.
		/// </summary>
		[DllImport( "kernel32.dll", CharSet = CharSet.Auto )]
		internal static extern IntPtr LoadLibraryEx( string fileName, IntPtr file, int flags );

		[DllImport( "kernel32.dll" )]
		internal static extern bool FreeLibrary( IntPtr module );

		#endregion Methods
			/// <summary>
		/// The edit control messages the formatted text editor answers for text services.
		/// </summary>
		internal enum WindowMessages
		{
			WM_CLEAR = 0x0303,
			EM_GETSEL = 0x00B0,
			EM_SETSEL = 0x00B1,
			EM_GETLINECOUNT = 0x00BA,
			EM_LINEFROMCHAR = 0x00C9,
			EM_GETFIRSTVISIBLELINE = 0x00CE,
			EM_GETCHARFORMAT = 0x043A
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct CHARFORMAT
		{
			/// <summary>
			/// cbSize tells the control whether it received CHARFORMAT or CHARFORMAT2, which share
			/// the same leading fields, so cbSize must be the marshalled size.
			/// </summary>
			public int cbSize;
			public int dwMask;
			public int dwEffects;
			public int yHeight;
			public int yOffset;
			public int crTextColor;
			public byte bCharSet;
			public byte bPitchAndFamily;
			/// <summary>
			/// With Unicode layout, 32 UTF-16 characters (64 bytes) are stored inline. Longer names
			/// are truncated to fit.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szFaceName;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct CHARFORMAT2
		{
			public int cbSize;
			public int dwMask;
			public int dwEffects;
			public int yHeight;
			public int yOffset;
			public int crTextColor;
			public byte bCharSet;
			public byte bPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szFaceName;
			public short wWeight;
			public short sSpacing;
			public int crBackColor;
			public int lcid;
			public int dwReserved;
			public short sStyle;
			public short wKerning;
			public byte bUnderlineType;
			public byte bAnimation;
			public byte bRevAuthor;
			public byte bReserved1;
		}

		/// <summary>
		/// As a class, LOGFONT is passed to native calls by reference. CharSet.Auto picks the wide
		/// layout on current Windows.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal class LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}
	}
}
