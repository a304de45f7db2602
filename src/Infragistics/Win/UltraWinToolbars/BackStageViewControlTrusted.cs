/*
 * Adds keyboard handling to the backstage view for the case where Create's permission check
 * passed. Enter and the arrow keys, with Shift, Control and Alt stripped, go to the toolbars
 * manager as navigation keys. Escape goes to the manager as an escape key only while the menu is
 * open. Every other key, and Escape on a closed menu, falls through to the base dialog-key
 * processing.
 */
using Infragistics.Win.UltraWinToolbars;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class BackStageViewControlTrusted : BackStageViewControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BackStageViewControl"/> class.
        /// </summary>
        /// <param name="menuAgent">The menuagent.</param>
        internal BackStageViewControlTrusted(BackStageMenuAgent menuAgent)
            : base(menuAgent)
        {
        }

        #region ProcessDialogKey

        /// <summary>
        /// ProcessDialogKey
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        [UIPermission(SecurityAction.LinkDemand, Window = (UIPermissionWindow.AllWindows))]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Removing the modifiers makes Shift+Left route exactly like Left. The full keyData is
            // still passed to the base call below.
            Keys cleanKey = keyData & ~(Keys.Shift | Keys.Control | Keys.Alt);

            switch (cleanKey)
            {
                case Keys.Return:
                    {
                        return MenuAgent.ToolbarsManager.ProcessNavigationKey(Keys.Return, false);
                    }
                case Keys.Escape:
                    {
                        if (this.MenuAgent.IsOpen)
                        {
                            return MenuAgent.ToolbarsManager.ProcessEscapeKey(false);
                        }

                        // A closed menu breaks out of the switch, so Escape reaches
                        // base.ProcessDialogKey.
                        break;
                    }
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return MenuAgent.ToolbarsManager.ProcessNavigationKey(cleanKey, false);
            }

            return base.ProcessDialogKey(keyData);
        }
        #endregion //ProcessDialogKey
    }
}
