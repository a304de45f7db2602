namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System.Windows.Forms;
    using s = Infragistics.Shared;

    #endregion

    #region TaskPaneToolMenuItem

    internal class TaskPaneToolMenuItem : ToolMenuItem
    {
        public TaskPaneToolMenuItem( ToolBase tool )
            : base( tool )
        {

        }

        /// <summary>
        /// returns true of the tool should draw as pressed
        /// </summary>
        protected internal override bool DrawAsPressed
        {
            get
            {
                // The type check is on OwnerInternal, but the cast is applied to
                // OwningMenuInternal; the cast assumes the two are the same menu.
                if ( this.Tool.OwnerInternal is TaskPaneToolbarMenuTool )
                {
                    TaskPaneToolbarMenuTool owningMenu = (TaskPaneToolbarMenuTool)this.Tool.OwningMenuInternal;

                    if ( owningMenu.OwningTaskPaneToolbar != null )
                        return owningMenu.OwningTaskPaneToolbar.SelectedTaskPaneTool == this.Tool;

                    return false;
                }

                return false;

            }
        }

        /// <summary>
        /// Returns true if the 'checkmark' should be used to represent the pushed/checked state of the tool.
        /// </summary>
        /// <remarks>
        /// <p class="body">When this property returns true, the ToolMenuItem will paint itself using the appearance associated with the Checked state if the 'checkmark' is displayed.</p>
        /// </remarks>
        protected internal override bool DrawStateUsingCheckmark
        {
            get { return true; }
        }

    }

    #endregion TaskPaneToolMenuItem
}
