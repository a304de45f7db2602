/*
 * Hooks the window of a control that implements IProvideUIAutomation so that UI Automation's
 * request for the root element is answered with the control's own provider. The constructor
 * attaches to an existing handle and re-attaches on each HandleCreated, so a recreated window
 * stays hooked. Other messages, and root requests while the control has no provider, go to default
 * processing.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UIAutomation
{
	[
	SecurityPermission( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode ),
	SecurityPermission( SecurityAction.InheritanceDemand, Flags=SecurityPermissionFlag.UnmanagedCode )
	]
	
	
	internal class UiaProviderWindow : System.Windows.Forms.NativeWindow
	{
		private const int WM_GETOBJECT = 0x3D;
		IProvideUIAutomation uiaProvider;
		
		public UiaProviderWindow( IProvideUIAutomation uiaProvider )
		{
			this.uiaProvider = uiaProvider;

			// The provider is cast with 'as', so the handle work below relies on it being a
			// Control.
			Control c = this.Control;			
			
			// If the control already has the handle assign it immediately; every handle
			// created later (a recreated one too) is assigned when it is created.
			//
			if ( c.IsHandleCreated )
				this.AssignHandle( c.Handle );

			c.HandleCreated += new EventHandler( control_HandleCreated );
		}

		private Control Control
		{
			get { return this.uiaProvider as Control; }
		}

		protected override void WndProc( ref System.Windows.Forms.Message msg )
		{
			int m = msg.Msg;
			
			if ( m == WM_GETOBJECT )
			{
				IntPtr lParam = msg.LParam;

				// Only the root-object id is answered here; other object ids fall through to the
				// base handler.
				if ( lParam.ToInt64() == AutomationInteropProvider.RootObjectId )
				{
					if ( this.uiaProvider.UIAutomationProvider != null )
					{
						// Called before each provider is returned.
						Utilities.VerifyAutomationCache( );
						msg.Result = AutomationInteropProvider.ReturnRawElementProvider( msg.HWnd, msg.WParam, msg.LParam, this.uiaProvider.UIAutomationProvider );
						return;
					}
				}
			}
			
			base.WndProc( ref msg );
		}

		private void control_HandleCreated( object sender, EventArgs e )
		{
			Control c = this.Control;

			this.AssignHandle( c.Handle );
		}
	}
}
