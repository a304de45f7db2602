using System;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Asks the listeners for the component role of a control; a listener that knows it sets
    /// <see cref="ComponentRole"/>.
    /// </summary>
    public class QueryComponentRoleEventArgs : EventArgs
    {
        private Control control;
        private ComponentRole componentRole;

        /// <summary>
        /// Initializes a new <see cref="QueryComponentRoleEventArgs"/> for the control.
        /// </summary>
        public QueryComponentRoleEventArgs(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// The control whose component role is asked for.
        /// </summary>
        public Control Control { get { return this.control; } }

        /// <summary>
        /// The component role of the control, or null when no listener knows it.
        /// </summary>
        public ComponentRole ComponentRole
        {
            get { return this.componentRole; }
            set { this.componentRole = value; }
        }
    }
}
