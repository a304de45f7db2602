namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Summary description for ListViewUtilities.
	/// </summary>
	internal class ListViewUtilities
	{
		/// <summary>
		/// Attempts to focus the control and returns boolean indicating if it got focus.
		/// </summary>
		/// <returns>Ture, if the control has focus either because the control was focused or because it was already focused; otherwise false.</returns>
		internal static bool FocusControl(System.Windows.Forms.Control control)
		{
			// In VS.NET 2002 version buid 3225 focus is behaving buggily with ultra tree.
			// For example if you drag a data source from data explorer window onto an
			// ultra tree control, the focus goes to the form rather than the tree control.
			// As such when the treecontrol calls Focus() on itself and the it does not
			// actually get the focus, it throws an error. return false to handle these cases.
			//
			try
			{
				// If focus is refused by a security exception, a native focus call is tried when
				// CanFocus allows. Any second exception is swallowed.
				return control.Focus();
			}
			catch(System.Security.SecurityException)
			{
				// in case we dont have unrestricted permissions
				// try to set focus from the native window
				// otherwise just eat the exception and return the focus state
				try
				{
					if (control.CanFocus)
					{
						NativeWindowMethods.SetFocusApi(control.Handle);
					}
				}
				catch(System.Security.SecurityException)
				{
				}
			}

			// The result reflects whether the control actually holds focus, not whether a call
			// succeeded.
			return control.Focused;
		}
	}
}
