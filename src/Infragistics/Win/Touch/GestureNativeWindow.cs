/*
 * Subclasses an existing window handle so that gesture, tablet flick, system-gesture-status, mouse
 * and focus messages reach a GestureManagerUnsafe before default processing. Messages are
 * intercepted only while Enabled is true and the manager's consumer allows gestures; otherwise
 * they go straight to the default procedure. Key and touch messages first cancel any pending
 * flick. Each case sets handled, and only messages left unhandled are passed to base.WndProc.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

namespace Infragistics.Win.Touch
{
	[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
	internal class GestureNativeWindow : NativeWindow
	{
		private const int WM_KILLFOCUS = 0x0008;
		private const int WM_GESTURE = 0x0119;
		private const int WM_GESTURENOTIFY = 0x011A;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_RBUTTONUP = 0x0205;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_MBUTTONUP = 0x0208;
		private const int WM_TOUCH = 0x0240;
		private const int WM_TABLET_FLICK = 0x02CB;
		private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = 0x02CC;
		private const int TABLET_DISABLE_PRESSANDHOLD = 0x00000001;
		private const int TABLET_DISABLE_FLICKS = 0x00010000;
		/// <summary>
		/// Masking the extra-info value drops its low byte, so any value whose upper three bytes
		/// equal MI_WP_SIGNATURE counts as pen- or touch-promoted input.
		/// </summary>
		private const uint SIGNATURE_MASK = 0xFFFFFF00;
		private const uint MI_WP_SIGNATURE = 0xFF515700;

		private GestureManagerUnsafe manager;

		internal GestureNativeWindow(IntPtr handle, GestureManagerUnsafe manager)
		{
			// Assigning the handle routes this window's messages through WndProc below.
			this.AssignHandle(handle);
			this.manager = manager;
			this.Enabled = true;
		}

		public bool Enabled { get; set; }

		protected override void WndProc(ref Message m)
		{
			IGestureConsumer consumer = null != manager ? manager.Consumer : null;
			// With no manager or no consumer, gestures are treated as enabled.
			bool gesturesEnabled = null != consumer ? consumer.GesturesEnabled : true;

			if (!Enabled || !gesturesEnabled)
			{
				base.WndProc(ref m);
				return;
			}

			if (IsKeyMessage(m.Msg) || IsTouchMessage(m.Msg))
				this.manager.CancelFlick();

			bool handled = false;
			int retval = 0;

			switch (m.Msg)
			{
				case WM_GESTURE:
					TouchSupport.GESTUREINFO gi = TouchSupport.GetGestureInfo(m.LParam);
					handled = ProcessGesture(ref gi);
					break;
				case WM_TABLET_QUERYSYSTEMGESTURESTATUS:

					short y = 0, x = 0;
					// The packed screen coordinate is truncated to 32 bits, split into two shorts
					// and converted from physical to logical pixels before the manager is queried.
					TouchSupport.SplitInt32(unchecked((int)m.LParam.ToInt64()), out y, out x);
					var screenPos = new Point(x, y);
					TouchSupport.TranslatePhysicalToLogicalPoint(m.HWnd, ref screenPos);
					GestureModes gestureModes;
					bool gestureQueryStatus = this.GestureQueryStatus(screenPos, out gestureModes);
					if (!gestureQueryStatus)
						break;

					// When the query succeeds, flicks are always disabled, and press-and-hold is
					// disabled as well if the returned modes include PressAndHold.
					retval = TABLET_DISABLE_FLICKS;
					if ((gestureModes & GestureModes.PressAndHold) == GestureModes.PressAndHold)
						retval |= TABLET_DISABLE_PRESSANDHOLD;
					handled = true;
					m.Result = (IntPtr)retval;
					break;
				case WM_MOUSEMOVE:
				case WM_LBUTTONDOWN:
				case WM_LBUTTONUP:
				case WM_RBUTTONDOWN:
				case WM_RBUTTONUP:
				case WM_MBUTTONDOWN:
				case WM_MBUTTONUP:
					{
						// Mouse messages that were promoted from pen or touch input carry a
						// signature in their extra info.
						//
						IntPtr extraInfo = TouchSupport.GetMessageExtraInfo();
						uint flags = (uint)extraInfo.ToInt64();

						bool isPenOrTouch = (flags & SIGNATURE_MASK) == MI_WP_SIGNATURE;

						bool isMouseMove = m.Msg == WM_MOUSEMOVE;
						// Only left-button down and up are forwarded as simulated input; right and
						// middle buttons only reach the flick-cancel check.
						bool isMouseDown = m.Msg == WM_LBUTTONDOWN;
						bool isMouseUp = m.Msg == WM_LBUTTONUP;

						short y1 = 0, x1 = 0;
						extraInfo = m.LParam;
						TouchSupport.SplitInt32(extraInfo.ToInt32(), out x1, out y1);
						var point = new Point(y1, x1);
						TouchSupport.TranslatePhysicalToLogicalPoint(m.HWnd, ref point);

						if (!isPenOrTouch)
						{
							Point prevLocation = this.manager.Origin;
							bool moveCheck = true;

							if (isMouseMove)
							{
								// for mouse messages we use 2x2 resolution to avoid false hit tests for successive
								// messages
								var delta = new Point(Math.Abs(point.X - prevLocation.X), Math.Abs(point.Y - prevLocation.Y));

								// For example, with the origin at (10,10) a move to (11,11) gives
								// a delta of (1,1) and keeps the flick, while a move to (12,10)
								// gives (2,0) and cancels it.
								if (delta.X < 2 && delta.Y < 2)
									moveCheck = false;
							}

							if (moveCheck)
								this.manager.CancelFlick();
						}

						// Pen- and touch-promoted messages never cancel a flick here; instead they
						// are forwarded, and the manager's result decides whether default
						// processing is skipped.
						if (isPenOrTouch)
						{
							if (isMouseDown)
								handled = this.manager.OnSimulatedMouseDown(point);
							else if (isMouseMove)
								handled = this.manager.OnSimulatedMouseMove(point);
							else if (isMouseUp)
								handled = this.manager.OnSimulatedMouseUp(point);
						}

						break;
					}
				case WM_TABLET_FLICK:
					{
						TouchSupport.FlickData flickData = TouchSupport.ProcessFlickMessage(m.WParam, m.LParam, this.manager.Control);
						// Flicks classified as Other are left to the default procedure.
						if (flickData.Action == TouchSupport.FlickAction.Other)
							break;

						handled = this.manager.ProcessFlick(ref flickData);
						if (!handled)
							break;

						// A nonzero result reports the flick as consumed.
						m.Result = (IntPtr)1;
						break;
					}
				case WM_KILLFOCUS:
					// Focus loss is not marked handled, so the default procedure still runs.
					manager.OnLostFocus();
					break;
			}

			if (!handled)
				base.WndProc(ref m);
		}

		private static bool IsKeyMessage(int msg)
		{
			// This range spans the keyboard message identifiers from WM_KEYFIRST to WM_KEYLAST.
			return msg >= 0x100 && msg <= 0x109;
		}

		private static bool IsTouchMessage(int msg)
		{
			return msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS || msg == WM_TABLET_FLICK ||
				msg == WM_GESTURE || msg == WM_GESTURENOTIFY ||
				msg == WM_TOUCH;
		}

		private bool GestureQueryStatus(Point screenPos, out GestureModes gestureModes)
		{
			gestureModes = GestureModes.None;
			if (null == this.manager)
				return false;

			// Can't call GestureManagerUnsafe members if we don't support gestures.
			//
			if (GestureManager.TouchSupportLevel != TouchSupportLevel.Gestures)
				return false;

			GestureQueryStatusEventArgs queryArgs = null;
			bool result = this.manager.GestureQueryStatus(screenPos, out queryArgs, false);
			if (!result)
				return false;

			// The returned modes are registered on this window before they are reported to the
			// caller.
			TouchSupport.RegisterGestures(queryArgs.Mode, this.Handle);

			gestureModes = queryArgs != null ? queryArgs.Mode : GestureModes.None;
			// No modes yields false, so the caller leaves the status query unhandled.
			return (uint)gestureModes != 0;
		}

		private bool ProcessGesture(ref TouchSupport.GESTUREINFO info)
		{
			if (null == this.manager)
				return false;

			// The manager's result decides whether WndProc skips the default procedure for this
			// gesture.
			return this.manager.ProcessGesture(ref info, false);
		}
	}
}
