using System.Collections.Generic;
using System.Windows.Forms;

namespace JobManager.CmdTools.CB_SettingsManager
{
    /// <summary>
    /// Base of the CheckBox settings manager's user controls: the state of the control set a control is bound to.
    /// </summary>
    public class wfUserControlBase : UserControl
    {
        /// <summary>The name of the control set the control was set up for; empty while it is bound to none.</summary>
        protected string _initializedControlControlSet = string.Empty;

        /// <summary>Whether the control set refers to its controls the legacy way.</summary>
        protected bool _usesLegacyControlReferences;

        /// <summary>The subscribers of the control set; null until one subscribes.</summary>
        protected List<object> _controlSetSubscribers;
    }
}
