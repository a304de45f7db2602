/*
 * Reports DPI values for WinForms controls and screens, and scales sizes between 96 DPI and actual
 * DPI, based on a resolved awareness that combines the process DPI awareness queried from Windows
 * with the cap in MaxInfragisticsDpiAwareness. The public static getters first call
 * InitializeDpiHelper. It caches the process awareness and decides, from the resolved awareness
 * and the application config, whether DPI-changed message handling is on. A lazily created
 * singleton tracks controls. VerifyNativeWindowWasCreated attaches a NativeWindow subclass to a
 * control's handle. When the handle is destroyed, the control waits on a pending list until a new
 * handle is created, and disposal ends all tracking. The subclass reacts to
 * WM_DPICHANGED_AFTERPARENT by notifying UltraControlBase controls or invalidating other controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public class DpiUtilities
	{
		/// <summary>
		/// Baseline DPI, meaning a scaling factor of 1; it is also the value returned whenever the
		/// resolved awareness is DpiUnaware.
		/// </summary>
		private const int DefaultDpi = 96;

		private static DpiUtilities instance;
		/// <summary>
		/// Maps each tracked control to the NativeWindow attached to its current handle;
		/// OnControlHandleDestroyed and OnControlDisposed remove the entry.
		/// </summary>
		private Dictionary<Control, DpiUtilitiesNativeWindow> subclassList;
		/// <summary>
		/// Controls whose handle was destroyed and that wait for HandleCreated to be subclassed
		/// again; key and value are the same control.
		/// </summary>
		private ListDictionary pendingHandleCreationList;
		private static NativeWindowMethods.PROCESS_DPI_AWARENESS processDpiAwareness;
		private static bool dpiChangedMessageHandlingEnabled;
		private static bool isInitialized;
		/// <summary>
		/// Upper bound set by the application; DpiAwarenessResolved never returns a level above it.
		/// </summary>
		private static InfragisticsDpiAwareness maxInfragisticsDpiAwareness;

		/// <summary>
		/// Subscribes to HandleCreated so that OnControlHandleCreated can attach a new subclass
		/// once the control gets its next handle.
		/// </summary>
		private void AddWaitForHandleCreated(Control control)
		{
			control.HandleCreated += new EventHandler(OnControlHandleCreated);
			PendingHandleCreationList[control] = control;
		}

		private void CreateSubclasser(Control control)
		{
			DpiUtilitiesNativeWindow nativeWindow;
			// A control already in the map is left alone, so repeated calls never attach a second
			// NativeWindow.
			if (SubclassList.TryGetValue(control, out nativeWindow))
				return;

			try
			{
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				// The unmanaged-code permission is asserted only when Utilities.CanAssert allows
				// it; if a SecurityException follows, it is swallowed and the control simply stays
				// unsubclassed.
				if (Utilities.CanAssert)
					permission.Assert();

				nativeWindow = CreateSubclasserUnsafe(control);
				// Handle destruction is watched so the map entry can be dropped and the control
				// queued for its next handle.
				control.HandleDestroyed += new EventHandler(OnControlHandleDestroyed);
			}
			catch (SecurityException)
			{
			}
		}

		private DpiUtilitiesNativeWindow CreateSubclasserUnsafe(Control control)
		{
			DpiUtilitiesNativeWindow nativeWindow = new DpiUtilitiesNativeWindow(control);
			SubclassList[control] = nativeWindow;
			nativeWindow.AssignHandle(control.Handle);
			return nativeWindow;
		}

		/// <summary>
		/// Walks up from the control's form through MdiParent first, then Owner, until a top-level
		/// form is found; returns null when the control has no form or a non-top-level form has
		/// neither.
		/// </summary>
		private static Form FindTopLevelWindow(Control control)
		{
			Form form = Utilities.FindForm(control);
			while (form != null && !form.TopLevel)
			{
				if (form.MdiParent != null)
					form = form.MdiParent;
				else if (form.Owner != null)
					form = form.Owner;
				else
					return null;
			}
			return form;
		}

		/// <summary>
		/// Returns false only when the WinForms application configuration section is missing or is
		/// not a NameValueCollection; a missing key still returns true with a null result.
		/// </summary>
		private static bool GetAppConfigSetting(string configurationSettingName, out string result)
		{
			var appConfig = ConfigurationManager.GetSection("System.Windows.Forms.ApplicationConfigurationSection") as NameValueCollection;

			if (appConfig == null)
			{
				result = null;
				return false;
			}

			// read the config settings
			result = appConfig[configurationSettingName];
			return true;
		}

		/// <summary>
		/// Whether the section exists is ignored; a missing or non-boolean value makes TryParse
		/// return false and sets result to false, e.g. "True" gives true, "yes" gives false.
		/// </summary>
		private static bool GetAppConfigSettingAsBool(string configurationSettingName, out bool result)
		{
			string appConfigSettingValue;
			GetAppConfigSetting(configurationSettingName, out appConfigSettingValue);
			return bool.TryParse(appConfigSettingValue, out result);
		}

		/// <summary>
		/// Resolution rules: under a PerMonitorDpiAware cap a system-aware process gives
		/// SystemDpiAware; under a SystemDpiAware cap a per-monitor process is lowered to
		/// SystemDpiAware; an unaware process or any other cap gives DpiUnaware.
		/// </summary>
		public static InfragisticsDpiAwareness DpiAwarenessResolved
		{
			get
			{
				// Until initialization completes, the process awareness is read again on every
				// access instead of coming from the cache.
				if (!isInitialized)
					processDpiAwareness = NativeWindowMethods.GetProcessDpiAwarenessApi();
				switch (MaxInfragisticsDpiAwareness)
				{
					case InfragisticsDpiAwareness.SystemDpiAware:
						switch (processDpiAwareness)
						{
							case NativeWindowMethods.PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE:
							case NativeWindowMethods.PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE:
								return InfragisticsDpiAwareness.SystemDpiAware;
							default:
								return InfragisticsDpiAwareness.DpiUnaware;
						}
					case InfragisticsDpiAwareness.PerMonitorDpiAware:
						switch (processDpiAwareness)
						{
							case NativeWindowMethods.PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE:
								return InfragisticsDpiAwareness.SystemDpiAware;
							case NativeWindowMethods.PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE:
								return InfragisticsDpiAwareness.PerMonitorDpiAware;
							default:
								return InfragisticsDpiAwareness.DpiUnaware;
						}
					default:
						return InfragisticsDpiAwareness.DpiUnaware;
				}
			}
		}

		/// <summary>
		/// Passing 2 to MonitorFromRect gives the nearest monitor when the rectangle is off every screen.
		/// Only the horizontal DPI is returned.
		/// </summary>
		private static int GetDpiFromRect(ref Rectangle rect)
		{
			IntPtr monitor = NativeWindowMethods.MonitorFromRectApi(ref rect, 2u);
			uint dpiX, dpiY;
			NativeWindowMethods.GetDpiForMonitorApi(monitor, NativeWindowMethods.DpiType.MDT_Effective_DPI, out dpiX, out dpiY);
			return (int)dpiX;
		}

		private static int GetScreenDpiFromDrawUtility()
		{
			SizeF screenDpi = DrawUtility.ScreenDpi;
			// Rounds the horizontal screen DPI up, e.g. 120.4 becomes 121.
			return (int)Math.Ceiling((double)screenDpi.Width);
		}

		/// <summary>
		/// The body runs once; after isInitialized is set, later calls return immediately. Message
		/// handling is enabled for system or per-monitor awareness unless the config key
		/// DisableDpiChangedMessageHandling parses as true.
		/// </summary>
		private static void InitializeDpiHelper()
		{
			if (isInitialized)
				return;

			processDpiAwareness = NativeWindowMethods.GetProcessDpiAwarenessApi();

			switch (DpiAwarenessResolved)
			{
				case InfragisticsDpiAwareness.SystemDpiAware:
				case InfragisticsDpiAwareness.PerMonitorDpiAware:
					bool disableDpiChangedMessageHandling = false;
					GetAppConfigSettingAsBool("DisableDpiChangedMessageHandling", out disableDpiChangedMessageHandling);
					if (!disableDpiChangedMessageHandling)
						dpiChangedMessageHandlingEnabled = true;
					break;
				default:
					dpiChangedMessageHandlingEnabled = false;
					break;
			}

			isInitialized = true;
		}

		/// <summary>
		/// In .NET, removing an event handler that was never added has no effect, so this can be
		/// called for controls that were never queued.
		/// </summary>
		private void RemoveWaitForHandleCreated(Control control)
		{
			control.HandleCreated -= new EventHandler(OnControlHandleCreated);
			if (PendingHandleCreationList.Contains(control))
				PendingHandleCreationList.Remove(control);
		}

		/// <summary>
		/// Does nothing until the control has a handle; otherwise it subclasses the control and
		/// hooks Disposed so that tracking ends together with the control.
		/// </summary>
		internal static void VerifyNativeWindowWasCreated(Control control)
		{
			if (!control.IsHandleCreated)
				return;

			try
			{
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				if (Utilities.CanAssert)
					permission.Assert();

				Instance.CreateSubclasser(control);
				control.Disposed += new EventHandler(Instance.OnControlDisposed);
			}
			catch (SecurityException)
			{
			}
		}

		/// <summary>
		/// For per-monitor awareness the DPI comes from the monitor nearest the top-level form's
		/// bounds, falling back to the system screen DPI when no top-level form is found.
		/// </summary>
		public static int GetControlDpi(Control control)
		{
			InitializeDpiHelper();
			switch (DpiAwarenessResolved)
			{
				case InfragisticsDpiAwareness.DpiUnaware:
					return DefaultDpi;
				case InfragisticsDpiAwareness.PerMonitorDpiAware:
					Form topLevelWindow = FindTopLevelWindow(control);
					if (topLevelWindow != null)
					{
						Rectangle bounds = topLevelWindow.Bounds;
						return GetDpiFromRect(ref bounds);
					}
					return GetScreenDpiFromDrawUtility();
				default:
					return GetScreenDpiFromDrawUtility();
			}
		}

		/// <summary>
		/// Example: a control on a 144 DPI monitor gives 144 / 96 = 1.5.
		/// </summary>
		public static float GetControlDpiScalingFactor(Control control)
		{
			InitializeDpiHelper();
			int dpi = GetControlDpi(control);
			return dpi / (float)DefaultDpi;
		}

		public static int GetScreenDpi(Screen screen)
		{
			InitializeDpiHelper();
			switch (DpiAwarenessResolved)
			{
				case InfragisticsDpiAwareness.DpiUnaware:
					return DefaultDpi;
				case InfragisticsDpiAwareness.PerMonitorDpiAware:
					Rectangle bounds = screen.Bounds;
					return GetDpiFromRect(ref bounds);
				default:
					return GetScreenDpiFromDrawUtility();
			}
		}

		public static int GetSystemDpi()
		{
			InitializeDpiHelper();
			if (DpiAwarenessResolved == InfragisticsDpiAwareness.DpiUnaware)
				return DefaultDpi;

			return GetScreenDpiFromDrawUtility();
		}

		/// <summary>
		/// Goes through the float overload and rounds up; with factor 1.25 and a value of 10 the
		/// result is 12.5, returned as 13.
		/// </summary>
		public static int ConvertToScaledDpi(Control control, int dpiUnawareValue)
		{
			InitializeDpiHelper();
			if (control == null)
				return dpiUnawareValue;

			float scaledValue = ConvertToScaledDpi(control, (float)dpiUnawareValue);
			return (int)Math.Ceiling((double)scaledValue);
		}

		/// <summary>
		/// The product is rounded up to a whole number before being returned as a float, so factor
		/// 1.5 and 7 gives 10.5, returned as 11.
		/// </summary>
		public static float ConvertToScaledDpi(Control control, float dpiUnawareValue)
		{
			InitializeDpiHelper();
			if (control == null)
				return dpiUnawareValue;

			float scalingFactor = GetControlDpiScalingFactor(control);
			return (int)Math.Ceiling((double)(scalingFactor * dpiUnawareValue));
		}

		/// <summary>
		/// A factor of exactly 1 returns the input unchanged; otherwise each dimension is
		/// multiplied and rounded up by Size.Ceiling, e.g. 1.5 × (7, 10) gives (11, 15).
		/// </summary>
		public static Size ConvertToScaledDpi(Control control, Size dpiUnawareSize)
		{
			InitializeDpiHelper();
			if (control == null)
				return dpiUnawareSize;

			float scalingFactor = GetControlDpiScalingFactor(control);
			if (scalingFactor == 1f)
				return dpiUnawareSize;

			SizeF scaledSize = new SizeF(dpiUnawareSize.Width * scalingFactor, dpiUnawareSize.Height * scalingFactor);
			return Size.Ceiling(scaledSize);
		}

		/// <summary>
		/// Divides by the factor and rounds up, so 15 at factor 1.5 returns 10, and 13 at 1.25
		/// returns 11 (10.4 rounded up).
		/// </summary>
		public static int ConvertToUnscaledDpi(Control control, int dpiAwareValue)
		{
			InitializeDpiHelper();
			if (control == null)
				return dpiAwareValue;

			float scalingFactor = GetControlDpiScalingFactor(control);
			return (int)Math.Ceiling((double)(dpiAwareValue / scalingFactor));
		}

		/// <summary>
		/// Same rule as the scaling overload but dividing: (15, 13) at factor 1.5 gives (10, 8.67),
		/// rounded up to (10, 9).
		/// </summary>
		public static Size ConvertToUnscaledDpi(Control control, Size dpiAwareSize)
		{
			InitializeDpiHelper();
			if (control == null)
				return dpiAwareSize;

			float scalingFactor = GetControlDpiScalingFactor(control);
			if (scalingFactor == 1f)
				return dpiAwareSize;

			SizeF unscaledSize = new SizeF(dpiAwareSize.Width / scalingFactor, dpiAwareSize.Height / scalingFactor);
			return Size.Ceiling(unscaledSize);
		}

		/// <summary>
		/// Created on first use; it owns the subclass map and the pending list that the static
		/// VerifyNativeWindowWasCreated relies on.
		/// </summary>
		private static DpiUtilities Instance
		{
			get
			{
				if (instance == null)
					instance = new DpiUtilities();
				return instance;
			}
		}

		private ListDictionary PendingHandleCreationList
		{
			get
			{
				if (pendingHandleCreationList == null)
					pendingHandleCreationList = new ListDictionary();
				return pendingHandleCreationList;
			}
		}

		private Dictionary<Control, DpiUtilitiesNativeWindow> SubclassList
		{
			get
			{
				if (subclassList == null)
					subclassList = new Dictionary<Control, DpiUtilitiesNativeWindow>();
				return subclassList;
			}
		}

		internal static bool DpiChangedMessageHandlingEnabled
		{
			get
			{
				InitializeDpiHelper();
				return dpiChangedMessageHandlingEnabled;
			}
		}

		public static InfragisticsDpiAwareness MaxInfragisticsDpiAwareness
		{
			get { return maxInfragisticsDpiAwareness; }
			set { maxInfragisticsDpiAwareness = value; }
		}

		private static NativeWindowMethods.PROCESS_DPI_AWARENESS ProcessDpiAwareness
		{
			get
			{
				InitializeDpiHelper();
				return processDpiAwareness;
			}
		}

		/// <summary>
		/// Ends every kind of tracking for the control: the pending entry, the map entry and both
		/// event subscriptions.
		/// </summary>
		private void OnControlDisposed(object sender, EventArgs e)
		{
			Control control = sender as Control;
			if (control == null)
				return;

			RemoveWaitForHandleCreated(control);
			SubclassList.Remove(control);
			control.Disposed -= new EventHandler(OnControlDisposed);
			control.HandleDestroyed -= new EventHandler(OnControlHandleDestroyed);
		}

		/// <summary>
		/// Takes the control off the pending list before subclassing its new handle.
		/// </summary>
		private void OnControlHandleCreated(object sender, EventArgs e)
		{
			RemoveWaitForHandleCreated(sender as Control);
			CreateSubclasser(sender as Control);
		}

		/// <summary>
		/// Drops the stale NativeWindow entry and waits for the next HandleCreated, so a recreated
		/// handle is subclassed again.
		/// </summary>
		private void OnControlHandleDestroyed(object sender, EventArgs e)
		{
			Control control = sender as Control;
			if (control == null)
				return;

			SubclassList.Remove(control);
			control.HandleDestroyed -= new EventHandler(OnControlHandleDestroyed);
			AddWaitForHandleCreated(control);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private sealed class DpiUtilitiesNativeWindow : NativeWindow
		{
			/// <summary>
			/// Message Windows sends to child windows after the DPI of a parent window has changed.
			/// </summary>
			private const int WM_DPICHANGED_AFTERPARENT = 0x02E3;

			private Control control;
			private Queue<Message> queue = new Queue<Message>();

			public DpiUtilitiesNativeWindow(Control control)
			{
				this.control = control;
			}

			/// <summary>
			/// UltraControlBase controls handle the change through NotifyDpiChanged; any other
			/// control is only repainted.
			/// </summary>
			private void OnDpiChangedAfterParent()
			{
				UltraControlBase ultraControl = control as UltraControlBase;
				if (ultraControl != null)
				{
					ultraControl.NotifyDpiChanged();
					return;
				}
				control.Invalidate();
			}

			/// <summary>
			/// The message is always passed on to base.WndProc after the notification, so default
			/// processing still runs.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				if (m.Msg == WM_DPICHANGED_AFTERPARENT)
					OnDpiChangedAfterParent();

				base.WndProc(ref m);
			}
		}
	}
}
