/*
 * Holds two toolbar-picking pieces. ToolbarPickerControl is a user control pairing a check box
 * with a standard Windows Forms ToolBar preview. Initialize copies the source toolbar's look and
 * buttons into the preview and labels the check box with the toolbar's site or control name, and
 * toggling the box raises OnSelectionChanged. ToolbarPickerMenuAgent drives a drop-down owned by a
 * QuickCustomizeTool. It takes images, animation and appearance from that tool or its owner,
 * refreshes the tool's own menu after opening, and tells the tool to close its picker menu
 * whenever the drop-down closes or is cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    [ToolboxItem(false)]
    internal class ToolbarPickerControl : System.Windows.Forms.UserControl
    {
        // Event delegates
        //
        public delegate void OnSelectionChangedEventHandler(object sender, System.EventArgs e);

        // Events
        //
        public event OnSelectionChangedEventHandler OnSelectionChanged;

        #region Infragistics Designer Section

        /// <summary>
        /// The check box whose state is reported by Selected and whose changes raise
        /// OnSelectionChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox chSelected;
        /// <summary>
        /// Preview toolbar that receives copies of the source toolbar's buttons.
        /// </summary>
        private System.Windows.Forms.ToolBar tbarDisplay;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ToolbarPickerControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.chSelected = new System.Windows.Forms.CheckBox();
			this.tbarDisplay = new System.Windows.Forms.ToolBar();
			this.SuspendLayout();
			// 
			// chSelected
			// 
			this.chSelected.Location = new System.Drawing.Point(8, 4);
			this.chSelected.Name = "chSelected";
			this.chSelected.Size = new System.Drawing.Size(224, 16);
			this.chSelected.TabIndex = 0;
			this.chSelected.Text = "Toolbar ?";
			this.chSelected.CheckedChanged += new System.EventHandler(this.chSelected_CheckedChanged);
			// 
			// tbarDisplay
			// 
			this.tbarDisplay.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbarDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbarDisplay.Divider = false;
			this.tbarDisplay.Dock = System.Windows.Forms.DockStyle.None;
			this.tbarDisplay.DropDownArrows = true;
			this.tbarDisplay.Location = new System.Drawing.Point(24, 28);
			this.tbarDisplay.Name = "tbarDisplay";
			this.tbarDisplay.ShowToolTips = true;
			this.tbarDisplay.Size = new System.Drawing.Size(208, 38);
			this.tbarDisplay.TabIndex = 1;
			this.tbarDisplay.Resize += new System.EventHandler(this.tbarDisplay_Resize);
			// 
			// ToolbarPickerControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tbarDisplay,
																		  this.chSelected});
			this.Name = "ToolbarPickerControl";
			this.Size = new System.Drawing.Size(240, 72);
			this.ResumeLayout(false);
		}
		#endregion

        #endregion Infragistics Designer Section
        private void chSelected_CheckedChanged(object sender, System.EventArgs e)
        {
            // Raise the event to inform parents
            //
            if (this.OnSelectionChanged != null)
            {
                // The event carries no data; listeners read Selected to learn the new state.
                this.OnSelectionChanged(this, System.EventArgs.Empty);
            }
        }

        private void tbarDisplay_Resize(object sender, System.EventArgs e)
        {
            // Resize this control to fit the toolbar
            //
            if (this.tbarDisplay.Bottom + 3 > this.Height)
            {
                this.Height = this.tbarDisplay.Bottom + 3;
            }
        }

        internal bool Selected
        {
            get
            {
                // Reads the check box live, so it reflects user changes.
                return this.chSelected.Checked;
            }
        }

        /// <summary>
        /// The source toolbar passed to Initialize; null until then.
        /// </summary>
        private System.Windows.Forms.ToolBar toolbar;
        internal System.Windows.Forms.ToolBar Toolbar
        {
            get { return this.toolbar; }
        }
        

        internal void Initialize(ToolBar toolbar)
        {
            this.toolbar = toolbar;

            // Copies the look and buttons first, then sets the label.
            this.InitToolbar(toolbar);

            // Copy the name of the toolbar
            //
            if (toolbar.Site != null)
            {
                // A sited toolbar is labelled with its site name, otherwise with its control Name.
                this.chSelected.Text = toolbar.Site.Name;
            }
            else
            {
                this.chSelected.Text = toolbar.Name;
            }
        }

        private static System.Windows.Forms.ToolBarButton CloneToolbarButton(ToolBarButton existingButton)
        {
            // Clone the toolbar button very crudely
            //
            System.Windows.Forms.ToolBarButton newButton
                = new System.Windows.Forms.ToolBarButton();

            // The drop-down menu and Tag are assigned, not copied, so the copy refers to the same
            // objects as the source button.
            newButton.DropDownMenu = existingButton.DropDownMenu;
            newButton.Enabled = existingButton.Enabled;
            newButton.ImageIndex = existingButton.ImageIndex;
            newButton.ImageKey = existingButton.ImageKey;
            newButton.PartialPush = existingButton.PartialPush;
            newButton.Pushed = existingButton.Pushed;
            newButton.Style = existingButton.Style;
            newButton.Tag = existingButton.Tag;
            newButton.Text = existingButton.Text;
            newButton.ToolTipText = existingButton.ToolTipText;
            newButton.Visible = existingButton.Visible;

            return newButton;            
        }

        private void InitToolbar(ToolBar toolbar)
        {
            // Initialize our display toolbar with the properties of the
            // incoming toolbar
            //
            this.tbarDisplay.ImageList = toolbar.ImageList;
            this.tbarDisplay.ButtonSize = toolbar.ButtonSize;
            this.tbarDisplay.DropDownArrows = toolbar.DropDownArrows;
            this.tbarDisplay.TextAlign = toolbar.TextAlign;
            this.tbarDisplay.Wrappable = toolbar.Wrappable;

            foreach (ToolBarButton button in toolbar.Buttons)
            {
                // Buttons are added in the source order and appended to any already present.
                this.tbarDisplay.Buttons.Add(CloneToolbarButton(button));
            }
        }
    }


    internal class ToolbarPickerMenuAgent : MenuItemMenuAgentBase
    {
        #region Member Variables
        /// <summary>
        /// The QuickCustomizeTool that owns this menu; the source of its image list, the toolbar it
        /// reports, and the animation settings.
        /// </summary>
        private QuickCustomizeTool popupMenuTool;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="ToolbarPickerMenuAgent"/>
        /// </summary>
        /// <param name="popupMenuTool">The menu agent's <see cref="QuickCustomizeTool"/></param>
        public ToolbarPickerMenuAgent(QuickCustomizeTool popupMenuTool)
            :
            base(popupMenuTool.ToolbarsManager)
        {
            // The manager is taken from the tool in the base constructor call, so the tool must
            // not be null.
            this.popupMenuTool = popupMenuTool;
        }
        #endregion //Constructor

        #region Base class overrides

        #region AfterDropDown
        protected internal override void AfterDropDown()
        {
            // After this menu opens, the QuickCustomizeTool's own popup has its child elements
            // dirtied and is repainted so it reflects the new state.
            if (this.QuickCustomizeTool != null &&
                this.QuickCustomizeTool.MenuAgent != null)
            {
                this.QuickCustomizeTool.MenuAgent.PopupControl.ControlElement.DirtyChildElements();
                this.QuickCustomizeTool.MenuAgent.PopupControl.Refresh();
            }

            base.AfterDropDown();
        }
        #endregion //AfterDropDown

        #region GetImageBaseSize
        protected internal override Size GetImageBaseSize( object context )
        {
            // Images use the manager's resolved small image size regardless of context.
            return this.ToolbarsManager.ImageSizeSmallResolved;
        }
        #endregion //GetImageBaseSize	

        #region GetImageList
        protected internal override ImageList GetImageList(object context)
        {
            return this.QuickCustomizeTool.ImageList;
        }
        #endregion //GetImageList

        #region GetPopupControl
        protected internal override PopupControlBase GetPopupControl()
        {
            ToolbarPickerMenuControl control = new ToolbarPickerMenuControl(this);
			control.Size = this.CalculateRequiredDropDownSize();
            return control;
        }
        #endregion GetPopupControl

        #region HideNonRecentlyUsedItems
        protected internal override bool HideNonRecentlyUsedItems
        {
            get
            {
                return false;
            }
        }
        #endregion //HideNonRecentlyUsedItems

        #region IsMenuAnimationActive
        protected internal override bool IsMenuAnimationActive
        {
            get
            {
                // Office2000 style always animates; otherwise the setting comes from the tool's
                // owning toolbar, then its owning menu's sub-menu setting, and defaults to true
                // when the tool has neither owner.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return true;

                if (this.QuickCustomizeTool.OwnerIsToolbarInternal)
                    return this.QuickCustomizeTool.OwningToolbarInternal.IsMenuAnimationActive;
                else if (this.QuickCustomizeTool.OwnerIsMenuInternal)
                    return this.QuickCustomizeTool.OwningMenuInternal.IsSubMenuAnimationActive;
                else
                    return true;
            }

            set
            {
                // Writes through to the same owner the getter reads; with no toolbar or menu owner
                // the value is discarded.
                if (this.QuickCustomizeTool.OwnerIsToolbarInternal)
                    this.QuickCustomizeTool.OwningToolbarInternal.IsMenuAnimationActive = value;
                else
                    if (this.QuickCustomizeTool.OwnerIsMenuInternal)
                    this.QuickCustomizeTool.OwningMenuInternal.IsSubMenuAnimationActive = value;
            }
        }
        #endregion //IsMenuAnimationActive

        #region OkToDropDown
        protected internal override bool OkToDropDown
        {
            get
            {
                // With no visible items the menu doesn't open.
                return this.VisibleMenuItemCount > 0;
            }
        }
        #endregion //OkToDropDown

        #region OnPendingDropDownCancelled
        protected internal override void OnPendingDropDownCancelled()
        {
            // A cancelled pending drop-down also closes the tool's picker menu, so the tool
            // doesn't keep it as open.
            this.QuickCustomizeTool.CloseToolbarPickerMenu();
        }
        #endregion //OnPendingDropDownCancelled

        #region OnPopupClosed

        /// <summary>
        /// Called when our popup is closed. Calls the base class, then closes the toolbar picker menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal override void OnPopupClosed(object sender, System.EventArgs e)
        {
            // Sub-menu animation on the tool is re-enabled before the base close runs.
            this.QuickCustomizeTool.IsSubMenuAnimationActive = true;
            base.OnPopupClosed(sender, e);

            // Closing the picker menu comes last, after the base class has handled the popup
            // close.
            this.QuickCustomizeTool.CloseToolbarPickerMenu();

        }
        #endregion //OnPopupClosed

        #region ProcessLeftArrowKey
        protected internal override bool ProcessLeftArrowKey()
        {
            // Left arrow closes only this drop-down and reports the key as handled.
            CloseDropDown(false);
            return true;
        }
        #endregion //ProcessLeftArrowKey	

        #region ResolveMenuAppearance
        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
        {
            // Unlike the toolbar list menu, the QuickCustomizeTool is passed, so its appearance
            // can take part in the popup appearance.
            this.ToolbarsManager.ResolvePopupAppearance(this.QuickCustomizeTool, this.UIRole, ref appearance, ref requestedProps);
        }
        #endregion //ResolveMenuAppearance	

        #region ShowSupplementalDropShadows
        protected override bool ShowSupplementalDropShadows
        {
            get { return false; }
        }
        #endregion //ShowSupmplementalDropShadows

        #region UIRole
        internal override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbManager = this.ToolbarsManager;

                // Null when there is no manager.
                return tbManager != null
                    ? StyleUtils.GetRole(tbManager, StyleUtils.Role.ToolbarPickerMenu)
                    : null;
            }
        }
        #endregion //UIRole
        #endregion //Base class overrides

        #region QuickCustomizeTool

        internal QuickCustomizeTool QuickCustomizeTool
        {
            get { return this.popupMenuTool; }
        }
        #endregion //QuickCustomizeTool
    }
}
