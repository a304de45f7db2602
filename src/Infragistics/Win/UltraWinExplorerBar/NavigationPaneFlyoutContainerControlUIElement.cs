using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// ControlUIElement for a NavigationPaneFlyoutContainerControl.
    /// </summary>
    public class NavigationPaneFlyoutContainerControlUIElement : ControlUIElementBase
    {
        private NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl;

        /// <summary>
        /// Creates a new NavigationPaneFlyoutContainerControlUIElement
        /// </summary>
        /// <param name="containerControl">The containing NavigationPaneFlyoutContainerControl</param>
        /// <param name="explorerBar">The associated UltraExplorerBar</param>
        public NavigationPaneFlyoutContainerControlUIElement( NavigationPaneFlyoutContainerControl containerControl, UltraExplorerBar explorerBar )
            : base( containerControl, explorerBar )
        {
            this.navigationPaneFlyoutContainerControl = containerControl;
        }

        #region ControlUIElementBase Overrides

        /// <summary>
        /// Positions the elements parented by this container
        /// </summary>
        protected override void PositionChildElements()
        {
            // The old children are captured before the collection is cleared, so an existing
            // GroupUIElement can be pulled out and reused instead of being rebuilt on every layout
            // pass.
            UIElementsCollection oldChildren = this.ChildElements;
            // Clearing the backing field makes ChildElements start empty, so any old child that is
            // not re-added below is dropped.
            this.childElementsCollection = null;

            Rectangle clientBorderRect = this.RectInsideBorders;

            UltraExplorerBar explorerBar = this.ExplorerBar;
            UltraExplorerBarGroup group = explorerBar.SelectedGroup;
            NavigationPaneExpansionManager expansionManager = explorerBar.NavigationPaneExpansionManager;

            // The container control is verified only when the expansion manager reports that it is
            // hosting a control.
            if ( expansionManager.IsControlContainer )
            {
                expansionManager.VerifyContainerControl();
            }

            // retrieve or create the GroupUIElement
            GroupUIElement groupUIElement = UIElement.ExtractExistingElement( oldChildren, typeof( GroupUIElement ), true ) as GroupUIElement;
            if ( null == groupUIElement )
            {
                groupUIElement = new GroupUIElement( this, group );
            }
            else
            {
                // A reused element is re-pointed at the currently selected group, which may differ
                // from the group it showed on the last pass.
                groupUIElement.InitializeElement( group );
            }

            // set its bounds if we have room
            Rectangle rect = clientBorderRect;
            // With zero or negative height the group element is not added, so the flyout has no
            // children until there is room again.
            if ( rect.Height > 0 )
            {
                groupUIElement.Rect = rect;
                this.ChildElements.Add( groupUIElement );
            }
        }


        #endregion // ControlUIElementBase Overrides

        #region Properties

        #region ExplorerBar

        /// <summary>
        /// Gets the UltraExplorerBar associated with this ControlUIElement
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get { return base.UltraControl as UltraExplorerBar; }
        }

        #endregion  // ExplorerBar

        #endregion  // Properties

        #region Base Class Implmenetation - Perform not performing action in base implementation
        #region BorderStyle

        /// <summary>
        /// Returns the border style. Overridden to return the value of the UltraControl's @BorderStyle.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UIElementBorderStyle style = this.ExplorerBar.BorderStyleResolved;

                if ( style != UIElementBorderStyle.None )
                    return style;

                // if for some reason the border is none, give it some border - never let it be borderless
                return UIElementBorderStyle.Solid;
            }
        }
        #endregion  // BorderStyle

        #region BorderSides

        /// <summary>
        /// Returns the border sides.
        /// </summary>
        public override Border3DSide BorderSides
        {
            // All four sides get a border regardless of the explorer bar's own border sides.
            // Together with BorderStyle, this means the flyout is always framed.
            get { return Border3DSide.All; }
        }
        #endregion  // BorderSides

        #region Appearance

        /// <summary>
        /// Retrieve the appearance of the ExplorerBar.
        /// </summary>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UltraExplorerBar explorerBar = this.ExplorerBar;
            // If the hosting control is not an UltraExplorerBar, the appearance is left exactly as
            // passed in.
            if ( null == explorerBar )
                return;

            explorerBar.ResolveAppearance( ref appearance, ref requestedProps );
        }
        #endregion  // Appearance

        #region DrawBackColor

        /// <summary>
        /// Overridden. Does no draw anything
        /// </summary>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {

        }
        #endregion  // DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Overridden. Does nothing
        /// </summary>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {

        }

        #endregion  // DrawImageBackground

        #region CurrentState

        /// <summary>
        /// Gets the current state of the UltraExplorerBar.
        /// </summary>
        protected override long CurrentState
        {
            get
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                // Reports state 0 when there is no explorer bar, so no state-dependent key mapping
                // can match.
                return (null == explorerBar) ? 0 : (long)explorerBar.CurrentState;
            }
        }

        #endregion  // CurrentState

        #region PerformKeyAction

        /// <summary>
        /// Performs the specified action.
        /// </summary>
        /// <param name="actionCode"></param>
        /// <param name="shift"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        protected override bool PerformKeyAction( Enum actionCode, bool shift, bool control )
        {
            UltraExplorerBar explorerBar = this.ExplorerBar;

            // Key actions reach the explorer bar only while the flyout is visible, and false is
            // returned otherwise. The action code is cast to UltraExplorerBarAction, so it must
            // come from the explorer bar's key action mappings.
            return null != explorerBar && explorerBar.NavigationPaneExpansionManager.IsFlyoutVisible ? explorerBar.PerformKeyAction( (UltraExplorerBarAction)actionCode, shift, control ) : false;
        }

        #endregion  // PerformKeyAction

        #region KeyActionMappings

        /// <summary>
        /// Gets the UltraExplorerBar's key action mappings
        /// </summary>
        protected override KeyActionMappingsBase KeyActionMappings
        {
            get
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;
                return (null == explorerBar) ? null : explorerBar.KeyActionMappings;
            }
        }

        #endregion  // KeyActionMappings

        #region DefaultToolTipDisplayStyle

        /// <summary>
        /// Overridden. Returns the Control's ToolTipDisplayStyle.
        /// </summary>
        protected override ToolTipDisplayStyle DefaultToolTipDisplayStyle
        {
            get
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;
                return null == explorerBar ? ToolTipDisplayStyle.Default : explorerBar.ToolTipDisplayStyle;
            }
        }
        #endregion    // DefaultToolTipDisplayStyle
        #region RightToLeft

        /// <summary>
        /// Returns the control's RightToLeft setting so the ControlUIElement will be in sync.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                // RightToLeft is taken from the hosting control, not from the explorer bar, so the
                // element mirrors along with the flyout container.
                return this.Control.RightToLeft;
            }
        }
        #endregion //RightToLeft
        #endregion  // Base Class Implmenetation - Perform not performing action in base implementation
    }
}
