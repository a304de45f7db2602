using System;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Asks the listeners whether the role selection UI may show over a control of a component role,
    /// and how the current style set filters that role.
    /// </summary>
    public class QueryDisplayRoleUIEventArgs : EventArgs
    {
        private Control control;
        private ComponentRole componentRole;
        private bool canDisplaySelectionUI;
        private ComponentRoleFilterState filterState;

        /// <summary>
        /// Initializes a new <see cref="QueryDisplayRoleUIEventArgs"/>; the UI is not shown unless a
        /// listener allows it.
        /// </summary>
        public QueryDisplayRoleUIEventArgs(Control control, ComponentRole componentRole)
        {
            this.control = control;
            this.componentRole = componentRole;
        }

        /// <summary>
        /// The control the selection UI would show over.
        /// </summary>
        public Control Control { get { return this.control; } }

        /// <summary>
        /// The component role of the control.
        /// </summary>
        public ComponentRole ComponentRole { get { return this.componentRole; } }

        /// <summary>
        /// Returns or sets whether the selection UI may show.
        /// </summary>
        public bool CanDisplaySelectionUI
        {
            get { return this.canDisplaySelectionUI; }
            set { this.canDisplaySelectionUI = value; }
        }

        /// <summary>
        /// Returns or sets how the current style set filters the component role.
        /// </summary>
        public ComponentRoleFilterState FilterState
        {
            get { return this.filterState; }
            set { this.filterState = value; }
        }
    }
}
