using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Raises <see cref="KeyHook"/> for each keyboard message of the current thread while a handler is attached: the
	/// keyboard hook is set when the first handler is added and released when the last is removed.
	/// </summary>
	internal static class KeyboardHookManager
	{
		private const int WH_KEYBOARD = 2;

		private static KeyHookEventHandler keyHook;
		private static IntPtr hookHandle = IntPtr.Zero;
		private static bool hookFailed;
		private static NativeWindowMethods.HookProc hookProc = new NativeWindowMethods.HookProc(HookProc);

		internal static event KeyHookEventHandler KeyHook
		{
			add
			{
				keyHook += value;
				SetHook();
			}
			remove
			{
				keyHook -= value;
				if (keyHook == null)
					ReleaseHook();
			}
		}

		private static void SetHook()
		{
			if (hookFailed || hookHandle != IntPtr.Zero)
				return;

			try
			{
				hookHandle = NativeWindowMethods.SetWindowsHookExApi(WH_KEYBOARD, hookProc, IntPtr.Zero, NativeWindowMethods.GetCurrentThreadIdApi());
			}
			catch (Exception)
			{
				hookFailed = true;
			}
		}

		private static void ReleaseHook()
		{
			if (hookHandle == IntPtr.Zero)
				return;

			try
			{
				NativeWindowMethods.UnhookWindowsHookExApi(hookHandle);
				hookHandle = IntPtr.Zero;
			}
			catch (Exception)
			{
			}
		}

		private static IntPtr HookProc(int ncode, IntPtr wparam, IntPtr lparam)
		{
			KeyHookEventHandler handler = keyHook;

			if (ncode >= 0 && handler != null)
			{
				// Bit 31 of lParam is the transition state: clear while the key goes down.
				KeyHookEventType eventType = (lparam.ToInt64() & 0x80000000) == 0 ? KeyHookEventType.KeyDown : KeyHookEventType.KeyUp;
				Keys keyData = (Keys)(wparam.ToInt32() & 0xFFFF) | Control.ModifierKeys;

				KeyHookEventArgs e = new KeyHookEventArgs(ncode, eventType, keyData);
				handler(null, e);

				if (e.Handled)
					return (IntPtr)1;
			}

			return NativeWindowMethods.CallNextHookExApi(hookHandle, ncode, wparam, lparam);
		}
	}
}
