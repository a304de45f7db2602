using Infragistics.Win.UltraWinTree;
using Infragistics.Win;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// This is a subclass of <see cref="UltraTreeNode"/> that represents a Resource Used By node 
    /// and stores the appropriate RoleState and styling Role.
    /// </summary>
    internal class ResourceUsedByNode : UltraTreeNode
    {
        /// <summary>
        /// Stores the style set, UI role and state that use the resource, so a handler for the
        /// selected node can read them back. No value is checked for null or empty.
        /// </summary>
        private string styleSetName;
        private string uiRoleName;
        private RoleState roleState = RoleState.Normal;

        public ResourceUsedByNode(string displayText, string styleSetName, string uiRoleName, RoleState roleState)
        {
            this.styleSetName = styleSetName;
            this.uiRoleName = uiRoleName;
            // Overrides the Normal default given at the field, so the default only matters if this
            // assignment is removed.
            this.roleState = roleState;
            this.Text = displayText;
        }

        public string StyleSetName { get { return this.styleSetName; } }

        public string UiRoleName { get { return this.uiRoleName; } }

        public RoleState RoleState { get { return this.roleState; } }
    }
}
