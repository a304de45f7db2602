/*
 * Static helpers shared by the editor controls. They focus a control, falling back to a native
 * call when the managed one is refused. They also compare two values, check whether a control is
 * active under an asserted window permission, and treat null and DBNull alike. Each method stands
 * alone and keeps no state.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    // Utility methods that are useful at both the editor level and the 
    // embeddable editor host owner level.
    // 
    internal static class EditorUtilities
    {
        #region FocusControl

        internal static bool FocusControl(Control control)
        {
            try
            {
                return control.Focus();
            }
            catch (SecurityException)
            {
                // When Focus throws a SecurityException, the native focus call is tried instead,
                // only if the control can take focus; a second refusal is swallowed.
                try
                {
                    if (control.CanFocus)
                        NativeWindowMethods.SetFocusApi(control.Handle);
                }
                catch (SecurityException)
                {
                }
            }
                
            // The result is read back from Focused, not from either call, so it reports the real
            // outcome whichever path ran.
            return control.Focused;
        }

        #endregion // FocusControl

        #region AreValuesEqual

        internal static bool AreValuesEqual( object val1, object val2 )
        {
            if ( val1 == null && val2 == null )
                return true;

            if ( val1 == null && val2 != null || val1 != null && val2 == null )
                return false;

            // Both values are non-null here. Object.Equals covers value equality, such as two
            // boxed ints of 5, and the reference check is an extra test.
            return Object.Equals( val1, val2 ) || val1 == val2;
        }

        #endregion // AreValuesEqual

        #region IsActiveControl

        internal static bool IsActiveControl( Control control )
        {
            try
            {
                UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
                // The assert lets the check run for callers that lack the all-windows UI
                // permission; if it is refused, the control counts as not active.
                permission.Assert( );
                return Utilities.IsActiveControl( control );
            }
            catch ( SecurityException )
            {
                return false;
            }
        }

        #endregion // IsActiveControl

        #region IsNullOrDBNull

        internal static bool IsNullOrDBNull( object value )
        {
            return null == value || System.DBNull.Value == value;
        }

        #endregion // IsNullOrDBNull

    }
}
