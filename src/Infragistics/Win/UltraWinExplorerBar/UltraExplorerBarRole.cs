namespace Infragistics.Win.UltraWinExplorerBar
{
    using System;

    /// <summary>
    /// Used to identify a role in the UltraWinExplorerBar control.
    /// </summary>
    /// <remarks>
    /// <p class="body">The class is supplied as part of the <see cref="UltraWinExplorerBarAssemblyStyleInfo"/> to identify the components supported by the UltraWinExplorerBar control for style and style preferences.</p>
    /// </remarks>
    public class UltraExplorerBarRole : Infragistics.Win.AppStyling.UltraControlRole
    {
        /// <summary>
        /// Also used as the component role name in the assembly style info, so the two must stay
        /// the same.
        /// </summary>
        internal const string EXPLORERBAR_ROLE_NAME = "UltraExplorerBar";

        UltraExplorerBar explorerBar;
        string[] cachedRoleNames;

        /// <summary>
        /// Initializes a new <see cref="UltraExplorerBarRole"/> instance.
        /// </summary>
        public UltraExplorerBarRole(UltraExplorerBar explorerBar)
            : base(explorerBar, UltraExplorerBarRole.EXPLORERBAR_ROLE_NAME)
        {
            if (explorerBar == null)
            {
                throw new System.ArgumentNullException("explorerBar");
            }

            this.explorerBar = explorerBar;
            // Reserves four property cache slots in the base role.
            this.PropertiesCacheCount = 4;
        }

        /// <summary>
        /// Returns the associated <see cref="UltraExplorerBar"/> or null.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get { return this.explorerBar; }
        }

        /// <summary>
        /// Overriden.
        /// </summary>
        protected override void OnStyleChanged()
        {
            base.OnStyleChanged();

            // Guards against the base firing a style change before the constructor has stored the
            // bar.
            if (this.explorerBar != null)
            {
                this.explorerBar.OnApplicationStyleChanged();
            }
        }

        /// <summary>
        /// Overridden
        /// </summary>
        protected override string[] GetRoleNames()
        {
            if (this.cachedRoleNames == null)
            {
                // Built once per role and reused; callers share the same array, so it must not be
                // modified.
                this.cachedRoleNames = Infragistics.Win.UltraWinExplorerBar.StyleUtils.GetRoleNamesInEnumOrderForCaching();
            }

            return this.cachedRoleNames;
        }
    }
}
