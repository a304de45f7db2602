using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The Windows touch API the gesture window uses: gesture information, flick messages and the
	/// gesture configuration of a window. The structures and constants are those of user32.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static class TouchSupport
	{
		#region Gestures

		private const uint GC_ALLGESTURES = 0x00000001;

		/// <summary>
		/// The GESTUREINFO structure of a WM_GESTURE message.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct GESTUREINFO
		{
			public uint cbSize;
			public uint dwFlags;
			public uint dwID;
			public IntPtr hwndTarget;
			public short ptsLocationX;
			public short ptsLocationY;
			public uint dwInstanceID;
			public uint dwSequenceID;
			public ulong ullArguments;
			public uint cbExtraArgs;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct GESTURECONFIG
		{
			public uint dwID;
			public uint dwWant;
			public uint dwBlock;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct POINT
		{
			public int x;
			public int y;
		}

		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);

		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetGestureConfig(IntPtr hwnd, uint dwReserved, uint cIDs, [In] GESTURECONFIG[] pGestureConfig, uint cbSize);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool PhysicalToLogicalPoint(IntPtr hWnd, ref POINT lpPoint);

		[DllImport("user32.dll", EntryPoint = "GetMessageExtraInfo")]
		private static extern IntPtr GetMessageExtraInfoApi();

		/// <summary>
		/// The gesture information behind the handle of a WM_GESTURE message. The handle stays
		/// open, so the message can still go to the default handler.
		/// </summary>
		internal static GESTUREINFO GetGestureInfo(IntPtr hGestureInfo)
		{
			GESTUREINFO info = new GESTUREINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(GESTUREINFO));
			GetGestureInfo(hGestureInfo, ref info);
			return info;
		}

		/// <summary>
		/// Turns the gestures of <paramref name="hwnd"/> on when <paramref name="mode"/> asks for
		/// any, and off when it asks for none.
		/// </summary>
		internal static void RegisterGestures(GestureModes mode, IntPtr hwnd)
		{
			GESTURECONFIG config = new GESTURECONFIG();
			config.dwID = 0;

			if (mode != GestureModes.None)
				config.dwWant = GC_ALLGESTURES;
			else
				config.dwBlock = GC_ALLGESTURES;

			SetGestureConfig(hwnd, 0, 1, new GESTURECONFIG[] { config }, (uint)Marshal.SizeOf(typeof(GESTURECONFIG)));
		}

		/// <summary>
		/// Converts a point in physical screen coordinates into the logical coordinates of <paramref name="hwnd"/>.
		/// </summary>
		internal static void TranslatePhysicalToLogicalPoint(IntPtr hwnd, ref Point point)
		{
			POINT pt = new POINT();
			pt.x = point.X;
			pt.y = point.Y;

			try
			{
				if (PhysicalToLogicalPoint(hwnd, ref pt))
					point = new Point(pt.x, pt.y);
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
			{
				// A user32 without the call keeps the point as it is.
			}
		}

		/// <summary>
		/// The extra information of the message being processed.
		/// </summary>
		internal static IntPtr GetMessageExtraInfo()
		{
			try
			{
				return GetMessageExtraInfoApi();
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
			{
				// A user32 without the call has no extra information for a message.
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Splits <paramref name="value"/> into its low and its high word, in that order.
		/// </summary>
		internal static void SplitInt32(int value, out short lowWord, out short highWord)
		{
			lowWord = unchecked((short)(value & 0xFFFF));
			highWord = unchecked((short)((value >> 16) & 0xFFFF));
		}

		#endregion //Gestures

		#region Flicks

		/// <summary>
		/// The directions of a flick, as the FLICKDIRECTION values of a WM_TABLET_FLICK message.
		/// </summary>
		internal enum FlickDirection
		{
			Right = 0,
			UpRight = 1,
			Up = 2,
			UpLeft = 3,
			Left = 4,
			DownLeft = 5,
			Down = 6,
			DownRight = 7,
			Invalid = 8
		}

		/// <summary>
		/// What a flick does: scroll, or anything else the system maps it to.
		/// </summary>
		internal enum FlickAction
		{
			Other,
			Scroll
		}

		/// <summary>
		/// A decoded WM_TABLET_FLICK message.
		/// </summary>
		internal struct FlickData
		{
			public FlickAction Action;
			public FlickDirection Direction;
			public Point Location;
		}

		// The FLICKACTION_COMMANDCODE of a scroll.
		private const int FLICKACTION_COMMANDCODE_SCROLL = 1;

		/// <summary>
		/// Decodes the FLICK_DATA in <paramref name="wParam"/> and the screen point in
		/// <paramref name="lParam"/>; the location is given in client coordinates of <paramref name="control"/>.
		/// </summary>
		internal static FlickData ProcessFlickMessage(IntPtr wParam, IntPtr lParam, Control control)
		{
			int data = unchecked((int)wParam.ToInt64());
			int commandCode = data & 0x1F;
			int direction = (data >> 5) & 0x7;

			short x, y;
			SplitInt32(unchecked((int)lParam.ToInt64()), out x, out y);

			FlickData flickData = new FlickData();
			flickData.Action = commandCode == FLICKACTION_COMMANDCODE_SCROLL ? FlickAction.Scroll : FlickAction.Other;
			flickData.Direction = (FlickDirection)direction;
			flickData.Location = control != null ? control.PointToClient(new Point(x, y)) : new Point(x, y);
			return flickData;
		}

		#endregion //Flicks
	}
}
