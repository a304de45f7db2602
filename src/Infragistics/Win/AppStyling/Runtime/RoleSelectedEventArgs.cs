using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Carries the role the user picked in the role selection UI and what to do with it.
    /// </summary>
    public class RoleSelectedEventArgs : EventArgs
    {
        private string roleName;
        private string componentRoleName;
        private ComponentRole componentRole;
        private RoleSelectionAction action;

        /// <summary>
        /// Initializes a new <see cref="RoleSelectedEventArgs"/>.
        /// </summary>
        public RoleSelectedEventArgs(string roleName, string componentRoleName, ComponentRole componentRole, RoleSelectionAction action)
        {
            this.roleName = roleName;
            this.componentRoleName = componentRoleName;
            this.componentRole = componentRole;
            this.action = action;
        }

        /// <summary>
        /// The name of the UI role picked, if any.
        /// </summary>
        public string RoleName { get { return this.roleName; } }

        /// <summary>
        /// The name of the component role of the control the role was picked over.
        /// </summary>
        public string ComponentRoleName { get { return this.componentRoleName; } }

        /// <summary>
        /// The component role of the control the role was picked over.
        /// </summary>
        public ComponentRole ComponentRole { get { return this.componentRole; } }

        /// <summary>
        /// What the pick asks for.
        /// </summary>
        public RoleSelectionAction Action { get { return this.action; } }
    }
}
