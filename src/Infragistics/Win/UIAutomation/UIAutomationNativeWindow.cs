using System;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// Keeps track of the window handle of a control so that we can intercept Accessibility events associated with it.
	/// </summary>
	[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
	[SecurityPermission(SecurityAction.InheritanceDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
	internal class UIAutomationNativeWindow : NativeWindow
	{
		/// <summary>
		/// Windows sends this message when an accessibility client asks the window for its object.
		/// </summary>
		private const int WM_GETOBJECT			= 0x0000003D;

		private IProvideUIAutomation uiaProvider;

		public UIAutomationNativeWindow(IProvideUIAutomation uiaProvider)
		{
			// Create a native window as a wrapper around the control so we can intercept the WM_GETOBJECT message.

			this.uiaProvider = uiaProvider;

			// The provider must itself be a Control. Otherwise this is null and the constructor
			// throws.
			Control control = this.Control;

			// The handle may not exist yet. Every handle created later (a recreated one too) is
			// assigned on HandleCreated, so the message is never missed once the window is live.
			if (control.IsHandleCreated)
				this.AssignHandle(control.Handle);

			control.HandleCreated += new EventHandler(this.control_HandleCreated);
		}

		private Control Control
		{													  
			get { return this.uiaProvider as Control; }
		}
	
		protected override void WndProc(ref Message msg)
		{
			switch (msg.Msg)
			{
				case WM_GETOBJECT:
					// Only the UI Automation root object id (-25) is answered here. Other ids, or
					// a provider not yet created, fall through to the default handling.
					if (msg.LParam.ToInt64() == -25 && this.uiaProvider.UIAutomationProvider != null)
					{
						//Invoke the AutomationMonitor in case it has been disposed.
						Utilities.VerifyAutomationCache();

						// This method returns the IRawElementProviderSimple associated with our grid.
						//						
						msg.Result = AutomationInteropProvider.ReturnRawElementProvider(
							 msg.HWnd, msg.WParam, msg.LParam, this.uiaProvider.UIAutomationProvider
							 );

						// Returning skips base.WndProc, so the default accessibility object does
						// not overwrite the result.
						return;
					}
					break;
			}

			base.WndProc(ref msg);
		}

		private void control_HandleCreated(object sender, EventArgs e)
		{
			this.AssignHandle(this.Control.Handle);						   
		}
	}
}
