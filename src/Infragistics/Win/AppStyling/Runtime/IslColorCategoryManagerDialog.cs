/*
 * Shows a dialog for managing colour categories in an application style library and for assigning
 * them to the library's colourisable items. The constructor builds the controls, then InitializeUI
 * places a ColorCategoryList in its panel and subscribes to its add, rename and delete events.
 * OnLoad localizes the text and fills three things in order: the category list, the combo of
 * categories, and a grid of ColorCategoryContext rows. Each grid row wraps a resource, a role
 * state, or one image or colour property of a component or shared object. Selecting rows syncs the
 * combo to them, and picking a combo value writes that category into every selected row's
 * settings. The combo's ValueChanged handler is detached whenever the code itself changes the
 * combo, so only user choices reach the library.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

#endregion

namespace Infragistics.Win.AppStyling.Runtime
{
		/// <summary>
		/// Assignments go straight into the library objects as the user picks them; nothing in this
		/// form keeps a copy to restore when Cancel is chosen.
		/// </summary>
		internal class IslColorCategoryManagerDialog : System.Windows.Forms.Form
		{
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.Panel pnlMain;
        private Infragistics.Win.Misc.UltraGroupBox pnlButtons;
        private Infragistics.Win.Misc.UltraGroupBox pnlHeader;
        private System.Windows.Forms.Panel pnlLeft;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Infragistics.Win.Misc.UltraExpandableGroupBox grpColorCategories;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridColorCategories;
        private Infragistics.Win.Misc.UltraLabel lblColorCategoryManager;
        private System.Windows.Forms.Panel pnlColorCategoryList;
        private Infragistics.Win.Misc.UltraLabel lblInfo;
        private Infragistics.Win.Misc.UltraLabel lblAssignColorCategory;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboColorCategory;
        private System.Windows.Forms.Panel pnlAssign;
        private System.Windows.Forms.Panel pnlInstructionHeader;
        private System.Windows.Forms.Panel pnlAssignment;
            #region Member Variables

			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;

			/// <summary>
			/// Set once by the constructor; it supplies the library through ApplicationStyleLibrary
			/// and does the preview drawing for the grid's draw filter.
			/// </summary>
			private AppStylistSupport appStylistSupport = null;

			/// <summary>
			/// Created and added to pnlColorCategoryList in InitializeUI; its three events are
			/// hooked there and unhooked in Dispose.
			/// </summary>
			private ColorCategoryList colorCategoryList = null;
			
			/// <summary>
			/// Cache behind UIRoleNamesFlatList; null until that property is first read.
			/// </summary>
			private string[] uiRoleNamesFlatList = null;

			/// <summary>
			/// Created lazily in OnLoad and assigned to the grid's DrawFilter.
			/// </summary>
			private AppearancePreviewDrawFilterForGrids appearancePreviewDrawFilterForGrids;

			#endregion Member variables

			#region Constructor

			/// <summary>
			/// InitializeComponent must come first because InitializeUI reads the toolbar tools and
			/// pnlColorCategoryList it creates. appStylistSupport must be stored before
			/// InitializeUI, which hands it to the new ColorCategoryList through the
			/// AppStylistSupport property.
			/// </summary>
			internal IslColorCategoryManagerDialog(AppStylistSupport appStylistSupport)
			{
				//
				// Required for Windows Form Designer support
				//
                 
				InitializeComponent();

				this.appStylistSupport = appStylistSupport;

				InitializeUI();
			}

            #endregion Constructor

            #region Cleanup

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
			{
				// Events on the category list are unhooked only on explicit disposal, so the list
				// does not keep calling into a disposed form.
				if (disposing)
				{
					UnhookEvents();
					if (components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
             
            #endregion Cleanup

            #region Windows Form Designer generated code

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar8 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
                Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMainAdd = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
                Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMainRemove = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
                Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
                Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
                Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IslColorCategoryManagerDialog));
                Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemove_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
                Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
                this.pnlMain = new System.Windows.Forms.Panel();
                this.pnlLeft = new System.Windows.Forms.Panel();
                this.grpColorCategories = new Infragistics.Win.Misc.UltraExpandableGroupBox();
                this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
                this.pnlColorCategoryList = new System.Windows.Forms.Panel();
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this.pnlAssign = new System.Windows.Forms.Panel();
                this.gridColorCategories = new Infragistics.Win.UltraWinGrid.UltraGrid();
                this.pnlInstructionHeader = new System.Windows.Forms.Panel();
                this.lblInfo = new Infragistics.Win.Misc.UltraLabel();
                this.pnlAssignment = new System.Windows.Forms.Panel();
                this.lblAssignColorCategory = new Infragistics.Win.Misc.UltraLabel();
                this.cboColorCategory = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
                this.btnCancel = new Infragistics.Win.Misc.UltraButton();
                this.btnOK = new Infragistics.Win.Misc.UltraButton();
                this.pnlButtons = new Infragistics.Win.Misc.UltraGroupBox();
                this.pnlHeader = new Infragistics.Win.Misc.UltraGroupBox();
                this.lblColorCategoryManager = new Infragistics.Win.Misc.UltraLabel();
                this.pnlMain.SuspendLayout();
                this.pnlLeft.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.grpColorCategories)).BeginInit();
                this.grpColorCategories.SuspendLayout();
                this.ultraExpandableGroupBoxPanel1.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
                this.pnlAssign.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.gridColorCategories)).BeginInit();
                this.pnlInstructionHeader.SuspendLayout();
                this.pnlAssignment.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.cboColorCategory)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
                this.pnlButtons.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
                this.pnlHeader.SuspendLayout();
                this.SuspendLayout();
                // 
                // pnlMain
                // 
                this.pnlMain.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
                this.pnlMain.Controls.Add(this.pnlLeft);
                this.pnlMain.Cursor = System.Windows.Forms.Cursors.Default;
                this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlMain.Location = new System.Drawing.Point(0, 48);
                this.pnlMain.Name = "pnlMain";
                this.pnlMain.Size = new System.Drawing.Size(880, 462);
                this.pnlMain.TabIndex = 0;
                // 
                // pnlLeft
                // 
                this.pnlLeft.Controls.Add(this.pnlAssign);
                this.pnlLeft.Controls.Add(this.grpColorCategories);
                this.pnlLeft.Controls.Add(this.pnlInstructionHeader);
                this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlLeft.Location = new System.Drawing.Point(0, 0);
                this.pnlLeft.Name = "pnlLeft";
                this.pnlLeft.Size = new System.Drawing.Size(880, 462);
                this.pnlLeft.TabIndex = 1;
                // 
                // grpColorCategories
                // 
                this.grpColorCategories.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
                this.grpColorCategories.Controls.Add(this.ultraExpandableGroupBoxPanel1);
                this.grpColorCategories.Dock = System.Windows.Forms.DockStyle.Top;
                this.grpColorCategories.ExpandedSize = new System.Drawing.Size(880, 137);
                this.grpColorCategories.ExpansionIndicatorCollapsed = ((System.Drawing.Image)(resources.GetObject("grpColorCategories.ExpansionIndicatorCollapsed")));
                this.grpColorCategories.ExpansionIndicatorExpanded = ((System.Drawing.Image)(resources.GetObject("grpColorCategories.ExpansionIndicatorExpanded")));
                appearance1.FontData.Name = "Tahoma";
                appearance1.FontData.SizeInPoints = 8F;
                appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
                this.grpColorCategories.HeaderAppearance = appearance1;
                this.grpColorCategories.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
                this.grpColorCategories.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
                appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
                this.grpColorCategories.HeaderHotTrackingAppearance = appearance3;
                this.grpColorCategories.Location = new System.Drawing.Point(0, 66);
                this.grpColorCategories.Name = "grpColorCategories";
                this.grpColorCategories.Size = new System.Drawing.Size(880, 137);
                this.grpColorCategories.TabIndex = 3;
                this.grpColorCategories.Text = "Color Category Definitions";
                this.grpColorCategories.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
                this.grpColorCategories.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
                // 
                // ultraExpandableGroupBoxPanel1
                // 
                this.ultraExpandableGroupBoxPanel1.Controls.Add(this.pnlColorCategoryList);
                this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left);
                this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right);
                this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom);
                this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top);
                this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(1, 19);
                this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
                this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(878, 117);
                this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
                // 
                // pnlColorCategoryList
                // 
                this.pnlColorCategoryList.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlColorCategoryList.Location = new System.Drawing.Point(0, 51);
                this.pnlColorCategoryList.Name = "pnlColorCategoryList";
                this.pnlColorCategoryList.Size = new System.Drawing.Size(878, 66);
                this.pnlColorCategoryList.TabIndex = 53;
                // 
                // _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left
                // 
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.White;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 51);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left";
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 66);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
                // 
                // ultraToolbarsManager1
                // 
                appearance17.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                appearance17.ForeColor = System.Drawing.Color.White;
                this.ultraToolbarsManager1.Appearance = appearance17;
                this.ultraToolbarsManager1.DesignerFlags = 0;
                appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 229, 33);
                appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.ultraToolbarsManager1.DockAreaAppearance = appearance2;
                this.ultraToolbarsManager1.DockWithinContainer = this.ultraExpandableGroupBoxPanel1;
                this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(16, 40);
                this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.ultraToolbarsManager1.LockToolbars = true;
                this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
                this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
                this.ultraToolbarsManager1.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.False;
                this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
                ultraToolbar8.DockedColumn = 0;
                ultraToolbar8.DockedRow = 0;
                ultraToolbar8.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolMainAdd,
            buttonToolMainRemove});
                ultraToolbar8.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
                ultraToolbar8.Text = "Main";
                this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar8});
                appearance28.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
                this.ultraToolbarsManager1.ToolbarSettings.Appearance = appearance28;
                appearance26.BackColor = System.Drawing.Color.Transparent;
                appearance26.BackColor2 = System.Drawing.Color.Transparent;
                appearance26.BorderColor = System.Drawing.Color.Transparent;
                appearance26.Cursor = System.Windows.Forms.Cursors.Hand;
                this.ultraToolbarsManager1.ToolbarSettings.HotTrackAppearance = appearance26;
                appearance27.BackColor = System.Drawing.Color.Transparent;
                appearance27.BackColor2 = System.Drawing.Color.Transparent;
                appearance27.BorderColor = System.Drawing.Color.Transparent;
                this.ultraToolbarsManager1.ToolbarSettings.PressedAppearance = appearance27;
                appearance21.Image = resources.GetObject("appearance17.Image");
                buttonToolAdd_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
                buttonToolAdd_3.SharedPropsInternal.Caption = "Add New";
                appearance25.Image = resources.GetObject("appearance18.Image");
                buttonToolRemove_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
                buttonToolRemove_3.SharedPropsInternal.Caption = "Remove";
                this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolAdd_3,
            buttonToolRemove_3});
                this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
                this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
                // 
                // _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right
                // 
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.White;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(878, 51);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right";
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 66);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
                // 
                // _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top
                // 
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.White;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top";
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(878, 51);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
                // 
                // _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom
                // 
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.White;
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 117);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom";
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(878, 0);
                this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
                // 
                // pnlAssign
                // 
                this.pnlAssign.BackColor = System.Drawing.Color.White;
                this.pnlAssign.Controls.Add(this.gridColorCategories);
                this.pnlAssign.Controls.Add(this.pnlAssignment);
                this.pnlAssign.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlAssign.Location = new System.Drawing.Point(0, 203);
                this.pnlAssign.Name = "pnlAssign";
                this.pnlAssign.Size = new System.Drawing.Size(880, 259);
                this.pnlAssign.TabIndex = 53;
                // 
                // gridColorCategories
                // 
                appearance13.BackColor = System.Drawing.SystemColors.Window;
                appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
                this.gridColorCategories.DisplayLayout.Appearance = appearance13;
                this.gridColorCategories.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.gridColorCategories.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                this.gridColorCategories.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                appearance12.BackColor = System.Drawing.SystemColors.ActiveBorder;
                appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                appearance12.BorderColor = System.Drawing.SystemColors.Window;
                this.gridColorCategories.DisplayLayout.GroupByBox.Appearance = appearance12;
                appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
                this.gridColorCategories.DisplayLayout.GroupByBox.BandLabelAppearance = appearance10;
                this.gridColorCategories.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
                appearance8.BackColor2 = System.Drawing.SystemColors.Control;
                appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
                this.gridColorCategories.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
                this.gridColorCategories.DisplayLayout.MaxColScrollRegions = 1;
                this.gridColorCategories.DisplayLayout.MaxRowScrollRegions = 1;
                this.gridColorCategories.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
                this.gridColorCategories.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                this.gridColorCategories.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                this.gridColorCategories.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                this.gridColorCategories.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.gridColorCategories.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
                this.gridColorCategories.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
                appearance11.BackColor = System.Drawing.SystemColors.Window;
                this.gridColorCategories.DisplayLayout.Override.CardAreaAppearance = appearance11;
                appearance7.BorderColor = System.Drawing.Color.Silver;
                appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
                this.gridColorCategories.DisplayLayout.Override.CellAppearance = appearance7;
                this.gridColorCategories.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                this.gridColorCategories.DisplayLayout.Override.CellPadding = 0;
                this.gridColorCategories.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
                this.gridColorCategories.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.StartsWith;
                this.gridColorCategories.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
                this.gridColorCategories.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
                appearance9.BackColor = System.Drawing.SystemColors.Control;
                appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                appearance9.BorderColor = System.Drawing.SystemColors.Window;
                this.gridColorCategories.DisplayLayout.Override.GroupByRowAppearance = appearance9;
                appearance6.TextHAlignAsString = "Left";
                this.gridColorCategories.DisplayLayout.Override.HeaderAppearance = appearance6;
                this.gridColorCategories.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
                this.gridColorCategories.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
                appearance5.BackColor = System.Drawing.SystemColors.Window;
                appearance5.BorderColor = System.Drawing.Color.Silver;
                this.gridColorCategories.DisplayLayout.Override.RowAppearance = appearance5;
                this.gridColorCategories.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                this.gridColorCategories.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
                this.gridColorCategories.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
                this.gridColorCategories.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
                this.gridColorCategories.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
                appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
                this.gridColorCategories.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
                this.gridColorCategories.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
                this.gridColorCategories.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                this.gridColorCategories.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
                this.gridColorCategories.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
                this.gridColorCategories.Dock = System.Windows.Forms.DockStyle.Fill;
                this.gridColorCategories.Location = new System.Drawing.Point(0, 39);
                this.gridColorCategories.Name = "gridColorCategories";
                this.gridColorCategories.Size = new System.Drawing.Size(880, 220);
                this.gridColorCategories.TabIndex = 0;
                this.gridColorCategories.Text = "ultraGrid1";
                this.gridColorCategories.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridColorCategories_AfterSelectChange);
                this.gridColorCategories.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridColorCategories_InitializeLayout);
                this.gridColorCategories.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridColorCategories_InitializeRow);
                this.gridColorCategories.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridColorCategories_BeforeSelectChange);
                // 
                // pnlInstructionHeader
                // 
                this.pnlInstructionHeader.Controls.Add(this.lblInfo);
                this.pnlInstructionHeader.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlInstructionHeader.Location = new System.Drawing.Point(0, 0);
                this.pnlInstructionHeader.Name = "pnlInstructionHeader";
                this.pnlInstructionHeader.Size = new System.Drawing.Size(880, 66);
                this.pnlInstructionHeader.TabIndex = 1;
                // 
                // lblInfo
                // 
                this.lblInfo.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
                appearance16.BackColor = System.Drawing.Color.Transparent;
                appearance16.FontData.BoldAsString = "True";
                appearance16.FontData.Name = "Trebuchet MS";
                appearance16.FontData.SizeInPoints = 9F;
                appearance16.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
                appearance16.TextHAlignAsString = "Left";
                this.lblInfo.Appearance = appearance16;
                this.lblInfo.Location = new System.Drawing.Point(8, 5);
                this.lblInfo.Name = "lblInfo";
                this.lblInfo.Size = new System.Drawing.Size(860, 52);
                this.lblInfo.TabIndex = 52;
                this.lblInfo.Text = resources.GetString("lblInfo.Text");
                // 
                // pnlAssignment
                // 
                this.pnlAssignment.BackColor = System.Drawing.Color.FromArgb(214, 215, 218);
                this.pnlAssignment.Controls.Add(this.lblAssignColorCategory);
                this.pnlAssignment.Controls.Add(this.cboColorCategory);
                this.pnlAssignment.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlAssignment.Location = new System.Drawing.Point(0, 0);
                this.pnlAssignment.Name = "pnlAssignment";
                this.pnlAssignment.Size = new System.Drawing.Size(880, 39);
                this.pnlAssignment.TabIndex = 52;
                // 
                // lblAssignColorCategory
                // 
                this.lblAssignColorCategory.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
                appearance35.BackColor = System.Drawing.Color.Transparent;
                appearance35.FontData.BoldAsString = "True";
                appearance35.FontData.Name = "Trebuchet MS";
                appearance35.FontData.SizeInPoints = 9F;
                appearance35.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
                appearance35.TextHAlignAsString = "Right";
                this.lblAssignColorCategory.Appearance = appearance35;
                this.lblAssignColorCategory.Location = new System.Drawing.Point(397, 13);
                this.lblAssignColorCategory.Name = "lblAssignColorCategory";
                this.lblAssignColorCategory.Size = new System.Drawing.Size(181, 18);
                this.lblAssignColorCategory.TabIndex = 50;
                this.lblAssignColorCategory.Text = "Assign ColorCategory:";
                // 
                // cboColorCategory
                // 
                this.cboColorCategory.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
                this.cboColorCategory.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
                this.cboColorCategory.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                this.cboColorCategory.Enabled = false;
                this.cboColorCategory.Location = new System.Drawing.Point(584, 10);
                this.cboColorCategory.Name = "cboColorCategory";
                this.cboColorCategory.Size = new System.Drawing.Size(283, 22);
                this.cboColorCategory.TabIndex = 51;
                // 
                // btnCancel
                // 
                this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
                appearance18.BorderColor = System.Drawing.Color.Transparent;
                appearance18.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
                appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance22.ImageBackground")));
                appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
                appearance18.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.btnCancel.Appearance = appearance18;
                this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                appearance23.BorderColor = System.Drawing.Color.Transparent;
                appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
                appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
                appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.btnCancel.HotTrackAppearance = appearance23;
                this.btnCancel.Location = new System.Drawing.Point(797, 26);
                this.btnCancel.Name = "btnCancel";
                appearance24.BorderColor = System.Drawing.Color.Transparent;
                this.btnCancel.PressedAppearance = appearance24;
                this.btnCancel.ShowFocusRect = false;
                this.btnCancel.ShowOutline = false;
                this.btnCancel.Size = new System.Drawing.Size(72, 25);
                this.btnCancel.TabIndex = 11;
                this.btnCancel.Text = "Cancel";
                this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
                this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
                this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
                // 
                // btnOK
                // 
                this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
                appearance20.BorderColor = System.Drawing.Color.Transparent;
                appearance20.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
                appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance25.ImageBackground")));
                appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
                appearance20.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.btnOK.Appearance = appearance20;
                this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                appearance19.BorderColor = System.Drawing.Color.Transparent;
                appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
                appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
                appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.btnOK.HotTrackAppearance = appearance19;
                this.btnOK.Location = new System.Drawing.Point(728, 26);
                this.btnOK.Name = "btnOK";
                appearance34.BorderColor = System.Drawing.Color.Transparent;
                this.btnOK.PressedAppearance = appearance34;
                this.btnOK.ShowFocusRect = false;
                this.btnOK.ShowOutline = false;
                this.btnOK.Size = new System.Drawing.Size(64, 25);
                this.btnOK.TabIndex = 9;
                this.btnOK.Text = "OK";
                this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
                this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
                this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
                this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
                // 
                // pnlButtons
                // 
                appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance28.ImageBackground")));
                appearance33.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 0, 68);
                appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.pnlButtons.Appearance = appearance33;
                this.pnlButtons.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
                this.pnlButtons.Controls.Add(this.btnCancel);
                this.pnlButtons.Controls.Add(this.btnOK);
                this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.pnlButtons.Location = new System.Drawing.Point(0, 510);
                this.pnlButtons.Name = "pnlButtons";
                this.pnlButtons.Size = new System.Drawing.Size(880, 67);
                this.pnlButtons.TabIndex = 16;
                // 
                // pnlHeader
                // 
                appearance32.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
                appearance32.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                this.pnlHeader.Appearance = appearance32;
                this.pnlHeader.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
                this.pnlHeader.Controls.Add(this.lblColorCategoryManager);
                this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlHeader.Location = new System.Drawing.Point(0, 0);
                this.pnlHeader.Name = "pnlHeader";
                this.pnlHeader.Size = new System.Drawing.Size(880, 48);
                this.pnlHeader.TabIndex = 1;
                // 
                // lblColorCategoryManager
                // 
                appearance31.BackColor = System.Drawing.Color.Transparent;
                appearance31.FontData.SizeInPoints = 20F;
                appearance31.ForeColor = System.Drawing.Color.White;
                appearance31.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 106, 28);
                appearance31.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
                appearance31.TextHAlignAsString = "Right";
                appearance31.TextVAlignAsString = "Bottom";
                this.lblColorCategoryManager.Appearance = appearance31;
                this.lblColorCategoryManager.Location = new System.Drawing.Point(356, 12);
                this.lblColorCategoryManager.Name = "lblColorCategoryManager";
                this.lblColorCategoryManager.Size = new System.Drawing.Size(513, 32);
                this.lblColorCategoryManager.TabIndex = 1;
                this.lblColorCategoryManager.Text = "ColorCategory Manager";
                // 
                // IslColorCategoryManagerDialog
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
                this.ClientSize = new System.Drawing.Size(880, 577);
                this.ControlBox = false;
                this.Controls.Add(this.pnlMain);
                this.Controls.Add(this.pnlHeader);
                this.Controls.Add(this.pnlButtons);
                this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                this.MaximizeBox = false;
                this.Name = "IslColorCategoryManagerDialog";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Style Library Generator ColorCategory Manager";
                this.pnlMain.ResumeLayout(false);
                this.pnlLeft.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.grpColorCategories)).EndInit();
                this.grpColorCategories.ResumeLayout(false);
                this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
                this.pnlAssign.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.gridColorCategories)).EndInit();
                this.pnlInstructionHeader.ResumeLayout(false);
                this.pnlAssignment.ResumeLayout(false);
                this.pnlAssignment.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.cboColorCategory)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
                this.pnlButtons.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
                this.pnlHeader.ResumeLayout(false);
                this.ResumeLayout(false);

            }

            #endregion Windows Form Designer generated code

            #region Initialization

            /// <summary>
            /// Called once from the constructor, after the designer controls exist. OnLoad later
            /// sets the Add and Remove captions again through LocalizeStrings.
            /// </summary>
            private void InitializeUI ()
			{
				// The "Add" and "Remove" keys match the tools created in InitializeComponent and
				// the cases in ultraToolbarsManager1_ToolClick.
				this.ultraToolbarsManager1.Tools["Add"].SharedProps.Caption = LocalizedStrings.ToolbarButton_StyleSet_Add;
				this.ultraToolbarsManager1.Tools["Remove"].SharedProps.Caption = LocalizedStrings.ToolbarButton_StyleSet_Remove;

				colorCategoryList = new ColorCategoryList();
				// The support object is assigned before the list is shown; OnLoad later calls
				// RefreshList on it.
				colorCategoryList.AppStylistSupport = this.AppStylistSupport;
				colorCategoryList.Dock = DockStyle.Fill;
				// Fills the expandable group box panel in the area left over by the toolbar's top
				// dock area.
				pnlColorCategoryList.Controls.Add(colorCategoryList);

				// App styling is switched off for the dialog's own controls.
				AppStylingControlBase.DisableAllAppStyling(this);
				// This must follow the creation of colorCategoryList above; hooking earlier would
				// dereference a null field.
				HookEvents();

				// The buttons are wired after HookEvents, so Enter and Escape map to OK and
				// Cancel.
				this.AcceptButton = this.btnOK;
				// With these set, Escape closes the form with DialogResult.Cancel from btnCancel.
				// Enter triggers btnOK, whose Click handler sets DialogResult.OK.
				this.CancelButton = this.btnCancel;
			}

            #endregion Initialization

            #region ColorCategory Management

			/// <summary>
			/// The dialog's reaction to a removal comes only from the ColorCategoryDeleted handler
			/// hooked in HookEvents, if the list raises that event.
			/// </summary>
			private void DeleteColorCategory()
			{
				colorCategoryList.DeleteColorCategory();
			}

			#endregion ColorCategory Management

			#region Event Handling

			/// <summary>
			/// All three list events lead to RefreshColorCategoryList. Deletion and renaming also
			/// refresh the grid rows.
			/// </summary>
			private void HookEvents()
			{
				colorCategoryList.ColorCategoryDeleted += new EventHandler(colorCategoryList_ColorCategoryDeleted);
				colorCategoryList.ColorCategoryRenamed += new EventHandler(colorCategoryList_ColorCategoryRenamed);
				colorCategoryList.ColorCategoryAdded += new EventHandler(colorCategoryList_ColorCategoryAdded);
			}

            /// <summary>
            /// Removing with a newly created delegate works because delegate equality compares
            /// target and method, not the instance.
            /// </summary>
            private void UnhookEvents()
			{
				colorCategoryList.ColorCategoryDeleted -= new EventHandler(colorCategoryList_ColorCategoryDeleted);
				colorCategoryList.ColorCategoryRenamed -= new EventHandler(colorCategoryList_ColorCategoryRenamed);
				colorCategoryList.ColorCategoryAdded -= new EventHandler(colorCategoryList_ColorCategoryAdded);
			}

             
            #endregion Event Handling

            #region UI Logic

            /// <summary>
            /// Runs from OnLoad and replaces the designer's literal texts and the captions set in
            /// InitializeUI with resource strings.
            /// </summary>
            private void LocalizeStrings ()
			{
				this.grpColorCategories.Text = Shared.SR.GetString("ColorCategoryManager_ColorCategoriesGroupBoxText");
				this.btnCancel.Text = Shared.SR.GetString("ColorCategoryManager_Button_Cancel");
				this.btnOK.Text = Shared.SR.GetString("ColorCategoryManager_Button_OK");

				this.ultraToolbarsManager1.Tools["Add"].SharedProps.Caption = Shared.SR.GetString("ColorCategoryManager_Button_Add");
				this.ultraToolbarsManager1.Tools["Remove"].SharedProps.Caption = Shared.SR.GetString("ColorCategoryManager_Button_Remove");
				this.Text = Shared.SR.GetString("ColorCategoryManager_Dialog_Title");
				this.lblColorCategoryManager.Text = Shared.SR.GetString("ColorCategoryManager_ColorCategoryManager_Label");
				this.lblInfo.Text = Shared.SR.GetString("ColorCategoryManager_Label_Info");
				this.lblAssignColorCategory.Text = Shared.SR.GetString("ColorCategoryManager_Label_AssignColorCategory");
			}
			/// <summary>
			/// Like DeleteColorCategory, the dialog only learns of the new category through the
			/// ColorCategoryAdded handler.
			/// </summary>
			private void NewColorCategory()
			{
				colorCategoryList.AddColorCategory();
			}

			/// <summary>
			/// Builds the grid rows in a fixed order: resources, then role states, component
			/// properties and shared object properties for each style set.
			/// </summary>
			private void PopulateColorCategoriesGrid ()
			{
				// An untyped list collects rows of every kind, then becomes a typed array at the
				// end so the grid binds to ColorCategoryContext's properties.
				System.Collections.ArrayList list = new System.Collections.ArrayList();

				// A bit mask of the appearance properties that count as colourisable; an item's
				// NonDefaultSettings are ANDed with it below.
				AppearancePropFlags colorizableProps = IslGeneratorDialog.GetColorizableAppearancePropFlags();

				ResourceSettingsCollection resources = this.ApplicationStyleLibrary.Resources;

				foreach (ResourceSettings resourceSettings in resources)
				{
					// An item is listed if it already has a category or sets any colourisable
					// appearance property, and is skipped otherwise.
					if ( ColorCategory.Default != resourceSettings.ColorCategory ||
						 0 != (resourceSettings.Appearance.NonDefaultSettings & colorizableProps) )
					{
						list.Add(new ColorCategoryContext(resourceSettings));
					}
				}

				// Role states come from every style set, crossed with every cached role name and
				// every RoleState value. Settings that do not exist are skipped rather than
				// created.
				foreach (StyleSetSettings styleSetSettings in this.ApplicationStyleLibrary.StyleSets)
				{
					foreach (string roleName in this.UIRoleNamesFlatList)
					{
						// The false argument returns null rather than creating settings that do
						// not exist, so the library is not changed just by listing it.
						StyleSettings styleSettings = styleSetSettings.RoleStyles.GetStyle(roleName, false);
						if (styleSettings != null)
						{
							// The RoleState values are read inside the loop, once for each role
							// that has settings.
							RoleState[] states = (RoleState[])System.Enum.GetValues(typeof(RoleState));

							foreach (RoleState state in states)
							{
								StateSettings stateSettings = styleSettings.States.GetState(state, false);
								if (stateSettings != null)
								{
									if ( ColorCategory.Default != stateSettings.ColorCategory ||
										 0 != (stateSettings.Appearance.NonDefaultSettings & colorizableProps) )
									{
										list.Add(new ColorCategoryContext(stateSettings));
									}
								}
							}
						}
					}
				}

				// Component properties are gathered in a second pass over the style sets, so rows
				// are grouped by kind and not by style set.
				foreach (StyleSetSettings styleSetSettings in this.ApplicationStyleLibrary.StyleSets)
				{
					foreach (ComponentRoleInfo componentRoleInfo in this.ApplicationStyleLibrary.ComponentRoles)
					{
						ComponentStyleSettings componentStyleSettings = styleSetSettings.ComponentStyles.GetComponentStyle(componentRoleInfo.Name, false);
						PopulateColorCategoriesGridHelper(componentStyleSettings, list);
					}
				}

				foreach (StyleSetSettings styleSetSettings in this.ApplicationStyleLibrary.StyleSets)
				{
					foreach (SharedObjectInfo sharedObjectInfo in this.ApplicationStyleLibrary.SharedObjects)
					{
						SharedObjectSettings sharedObjectSettings = styleSetSettings.SharedObjects.GetSharedObject(sharedObjectInfo.Name, false);
						PopulateColorCategoriesGridHelper(sharedObjectSettings, list);
					}
				}

				// The grid builds its bound columns from the public properties: Appearance,
				// RoleExplorerContext, StyleSetName, Name, State and ColorCategory.
				// InitializeLayout looks these columns up by those names.
				ColorCategoryContext[] contexts = (ColorCategoryContext[])list.ToArray(typeof(ColorCategoryContext));
				// Assigning DataSource makes the grid raise InitializeLayout and then
				// InitializeRow for each row, which fills the ColorCategoryName cells.
				this.gridColorCategories.DataSource = contexts;
			}
			/// <summary>
			/// Adds one row per custom property that has a category, or that holds a non-default
			/// image or colour value. Null settings add nothing.
			/// </summary>
			private void PopulateColorCategoriesGridHelper(CustomPropertyOwnerSettingsBase customPropertyOwnerSettingsBase, System.Collections.ArrayList list)
			{
				if (customPropertyOwnerSettingsBase != null)
				{
					CustomPropertyManager customPropertyManager = customPropertyOwnerSettingsBase.CustomProperties;

					// Properties are enumerated through TypeDescriptor, so the manager's own
					// property descriptors decide which custom properties appear.
					PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(customPropertyManager);

					foreach (PropertyDescriptor propertyDescriptor in properties)
					{
						ColorCategory colorCategory = customPropertyManager.GetColorCategory(propertyDescriptor.Name);
						bool hasColorCategory = colorCategory != ColorCategory.Default;

						// IsAssignableFrom matches any type a Bitmap can be stored in. A property
						// typed as Image or object counts as an image, and an object property also
						// counts as a colour.
						bool isImage = propertyDescriptor.PropertyType.IsAssignableFrom(typeof(Bitmap));
						bool isColor = propertyDescriptor.PropertyType.IsAssignableFrom(typeof(System.Drawing.Color));
						// True when the property holds a value other than its default, so unset
						// image or colour properties are listed only if they already have a
						// category.
						bool shouldSerializeValue = propertyDescriptor.ShouldSerializeValue(customPropertyManager);

						if ( hasColorCategory ||
							(shouldSerializeValue && (isImage || isColor)) )
						{
							// A single owner may add several rows, one for each qualifying
							// property. Each row keeps the property name that SetColorCategory
							// later writes to.
							list.Add(new ColorCategoryContext(customPropertyOwnerSettingsBase, propertyDescriptor.Name));
						}
					}
				}
			}

            /// <summary>
            /// Runs from OnLoad and after every list event. The first call, in OnLoad, is also what
            /// first attaches ValueChanged, because the designer never hooks it and the Unhook call
            /// before it has nothing to remove.
            /// </summary>
            private void RefreshColorCategoryList()
			{
				// Rebuilding the items would otherwise fire ValueChanged and reassign the selected
				// rows.
				this.UnhookColorCategoryComboEvents();
				try
				{
					// Saved before Clear so the matching item can be selected again after the
					// items are rebuilt.
					string oldText = this.cboColorCategory.Text;

					this.cboColorCategory.Items.Clear();
					// Default and None always head the list, ahead of the library's own
					// categories.
					this.cboColorCategory.Items.Add(ColorCategory.Default, Utils.GetColorCategoryName(ColorCategory.Default));
					this.cboColorCategory.Items.Add(ColorCategory.None, Utils.GetColorCategoryName(ColorCategory.None));

					foreach (ColorCategory item in this.ApplicationStyleLibrary.ColorCategories)
					{
                        // Each library category is keyed by its ColorCategory object and shown
                        // under its name from Utils, so cboColorCategory.Value gives back the
                        // object that ValueChanged applies.
                        this.cboColorCategory.Items.Add(item, Utils.GetColorCategoryName(item));
                    }
					
				
					// The prior selection is restored by display text, so it only survives if a
					// category with that name still exists.
					this.cboColorCategory.Text = oldText;
				}
				finally
				{
					this.HookColorCategoryComboEvents();
				}
			}
			/// <summary>
			/// Called after assignments change and after a category is renamed or deleted, so that
			/// each row's displayed name matches its current category.
			/// </summary>
			private void RefreshGridRows ()
			{
				// FireInitializeRow recomputes ColorCategoryName, which is stored in an unbound
				// column and is not read from the context.
				this.gridColorCategories.Rows.Refresh(RefreshRow.FireInitializeRow, true);

				// The grid is single-band, so band 0 holds every ColorCategoryContext row.
				UltraGridBand band = this.gridColorCategories.DisplayLayout.Bands[0];
				// When grouped by category name the sort must be refreshed, or rows would stay
				// under their old group heading.
				if (band.Columns["ColorCategoryName"].IsGroupByColumn)
				{
					band.SortedColumns.RefreshSort(true);
				}
			}

            /// <summary>
            /// Always paired with UnhookColorCategoryComboEvents inside try/finally, so exactly one
            /// subscription exists after each programmatic update. Hooking twice would apply each
            /// choice twice.
            /// </summary>
            private void HookColorCategoryComboEvents()
			{
				this.cboColorCategory.ValueChanged += new EventHandler(this.cboColorCategory_ValueChanged);
			}

            private void UnhookColorCategoryComboEvents()
			{
				this.cboColorCategory.ValueChanged -= new EventHandler(this.cboColorCategory_ValueChanged);
			}

            #endregion UI Logic

            #region Properites

            /// <summary>
            /// Read-only; also passed on to the ColorCategoryList and to the draw filter.
            /// </summary>
            internal AppStylistSupport AppStylistSupport
			{
				get
				{
					return this.appStylistSupport;
				}
			}
            /// <summary>
            /// Read through the support object on every access rather than cached, so it always
            /// reflects that object's current library.
            /// </summary>
            private ApplicationStyleLibrary ApplicationStyleLibrary
			{
				get
				{
					return this.AppStylistSupport.ApplicationStyleLibrary;
				}
			}
            
			/// <summary>
			/// Built on first use and then cached for the dialog's lifetime, so roles added to the
			/// library afterwards are not listed.
			/// </summary>
			internal string[] UIRoleNamesFlatList
			{
				// Used only by PopulateColorCategoriesGrid's role-state pass.
				get
				{
					if (this.uiRoleNamesFlatList == null)
						this.uiRoleNamesFlatList = AppStylistSupport.GetFlatListOfUIRoles(this.ApplicationStyleLibrary);

					return this.uiRoleNamesFlatList;
				}
			}
             
        #endregion Properites

        #region Overrides

        /// <summary>
        /// The draw filter is created once and reused if OnLoad runs again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
			// The base call raises the Load event before the dialog's own setup.
			base.OnLoad(e);

			this.LocalizeStrings();

			// This guard keeps one filter instance even if OnLoad runs more than once.
			if (null == this.appearancePreviewDrawFilterForGrids)
				this.appearancePreviewDrawFilterForGrids = new AppearancePreviewDrawFilterForGrids(this.AppStylistSupport);

			this.gridColorCategories.DrawFilter = this.appearancePreviewDrawFilterForGrids;

			// The category list, the combo and then the grid are filled here, once the form's
			// handle exists.
			this.colorCategoryList.RefreshList();
			this.RefreshColorCategoryList();
			// The combo is filled before any grid row exists. It stays disabled, as the designer
			// left it, until AfterSelectChange sees a data row selected.
			this.PopulateColorCategoriesGrid();
		}



        #endregion Overrides

        #region Event Handlers

        /// <summary>
        /// Setting DialogResult on a form shown modally closes it with that result.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

        private void cboColorCategory_ValueChanged(object sender, EventArgs e)
		{
			// The as cast turns anything that is not a ColorCategory, including the null set for a
			// mixed selection, into null, which then becomes Default.
			ColorCategory colorCategory = this.cboColorCategory.Value as ColorCategory;
			if (colorCategory == null)
				colorCategory = ColorCategory.Default;

			// Every selected row gets the chosen category; a null value, as when the combo is
			// cleared for a mixed selection, counts as Default.
			foreach ( UltraGridRow row in this.gridColorCategories.Selected.Rows )
			{
				// The cast holds because BeforeSelectChange refuses selections that start with a
				// group-by row.
				ColorCategoryContext colorCategoryContext = (ColorCategoryContext)row.ListObject;
				colorCategoryContext.SetColorCategory(colorCategory);
			}
			// Rows are refreshed so InitializeRow recomputes each row's category name from the
			// updated context.
			this.RefreshGridRows();
		}
		#region ColorCategoryList Events

		/// <summary>
		/// Both steps are needed: the combo items list the library's categories, and each row's
		/// name is recomputed from its category by Utils.GetColorCategoryName.
		/// </summary>
		private void colorCategoryList_ColorCategoryDeleted(object sender, EventArgs e)
		{
			this.RefreshColorCategoryList();
			this.RefreshGridRows();
		}

		/// <summary>
		/// A rename changes the display text of existing categories, so both the combo items and
		/// the names shown in the rows are refreshed.
		/// </summary>
		private void colorCategoryList_ColorCategoryRenamed(object sender, EventArgs e)
		{
			this.RefreshColorCategoryList();
			this.RefreshGridRows();
		}

		/// <summary>
		/// Adding a category changes no assignments, so only the combo needs rebuilding, not the
		/// grid rows.
		/// </summary>
		private void colorCategoryList_ColorCategoryAdded(object sender, EventArgs e)
		{
			this.RefreshColorCategoryList();
		}

		#endregion ColorCategoryList Events

		#region UltraToolbar Events

		private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Validation runs first so a pending edit in the category list is committed, or the click
		/// is dropped, before an add or remove.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Validate returns false when the focused control fails validation, and the Add or
			// Remove action is then skipped.
			bool valid = this.Validate();
			if (!valid)
				return;

			// Keys other than "Add" and "Remove" fall through and do nothing.
			switch (e.Tool.Key)
			{
				case "Add":
					this.NewColorCategory();
					break;
				case "Remove":
					this.DeleteColorCategory();
					break;
			}
		}

		#endregion UltraToolbar Events

		#region UltraGrid Events

		/// <summary>
		/// The unbound Preview and ColorCategoryName columns are added only when missing, so
		/// running the layout again does not add them twice.
		/// </summary>
		private void gridColorCategories_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			UltraGridLayout layout = e.Layout;
			UltraGridBand band = layout.Bands[0];
			UltraGridOverride ovr = layout.Override;

			// These overrides replace the designer's EditAndSelectText click action and dotted
			// borders, so a click selects the whole row.
			ovr.CellClickAction = CellClickAction.RowSelect;
			ovr.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			ovr.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;

			if (!band.Columns.Exists("Preview"))
			{
				UltraGridColumn previewColumn = band.Columns.Add("Preview");
				// The Preview column holds no data. Its cells are painted by
				// AppearancePreviewDrawFilterForGrids from the row's Appearance property.
				previewColumn.DataType = typeof(System.Drawing.Bitmap);
			}

			// The raw category object is hidden; the grid shows and groups by the name column
			// filled in InitializeRow.
			band.Columns["ColorCategory"].Hidden = true;
			if (!band.Columns.Exists("ColorCategoryName"))
			{
				UltraGridColumn operationColumn = band.Columns.Add("ColorCategoryName");
				operationColumn.DataType = typeof(string);
			}

			// These keys must match ColorCategoryContext property names, because the bound columns
			// take their keys from those properties.
			band.Columns["RoleExplorerContext"].Header.Caption = Shared.SR.GetString( "ColorCategoryManager_ColumnHeader_Type");
			band.Columns["Preview"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_Preview");
			band.Columns["StyleSetName"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_StyleSet");
			band.Columns["Name"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_Name");
			band.Columns["State"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_State");
			// Appearance receives a caption but no fixed visible position.
			band.Columns["Appearance"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_Appearance");
			band.Columns["ColorCategoryName"].Header.Caption = Shared.SR.GetString("ColorCategoryManager_ColumnHeader_ColorCategory");

			band.Columns["RoleExplorerContext"].Header.VisiblePosition = 0;
			band.Columns["Preview"].Header.VisiblePosition = 1;
			band.Columns["StyleSetName"].Header.VisiblePosition = 2;
			band.Columns["Name"].Header.VisiblePosition = 3;
			band.Columns["State"].Header.VisiblePosition = 4;
			// ColorCategory is hidden, so this position only orders it among the hidden columns.
			band.Columns["ColorCategory"].Header.VisiblePosition = 5;

		}

		private void gridColorCategories_InitializeRow(object sender, InitializeRowEventArgs e )
		{
			if (e.Row.Band.Columns.Exists("ColorCategoryName"))
			{
				// The column check guards against InitializeRow firing before InitializeLayout has
				// added the name column.
				ColorCategory  colorCategory = (ColorCategory)e.Row.Cells["ColorCategory"].Value;
				e.Row.Cells["ColorCategoryName"].Value = Utils.GetColorCategoryName(colorCategory);
			}

		}

		/// <summary>
		/// Runs after every selection change. It enables the combo only for data rows and shows a
		/// category only when every selected row shares it.
		/// </summary>
		private void gridColorCategories_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			UltraGrid grid = sender as UltraGrid;

			// Group-by rows carry no ColorCategoryContext, so the combo stays disabled when the
			// first selected row is one.
			bool enableCombo = grid.Selected.Rows.Count > 0 && !grid.Selected.Rows[0].IsGroupByRow;
			this.cboColorCategory.Enabled = enableCombo;
			if (enableCombo)
			{
				// Events are unhooked while the combo is synced to the selection; otherwise
				// setting its text would reassign the category of every selected row.
				this.UnhookColorCategoryComboEvents();
				try
				{
					// The first row's name is the reference. For example, names A, A, B leave the
					// combo empty, while A, A, A select A.
					string oldText = (string)grid.Selected.Rows[0].Cells["ColorCategoryName"].Value;
					for (int i = 1; i < grid.Selected.Rows.Count; ++i)
					{
						UltraGridRow row = grid.Selected.Rows[i];
						string newText = (string)row.Cells["ColorCategoryName"].Value;
						// Mixed categories across the selection clear the combo, so no single
						// category is shown as applying to all rows.
						if (string.Compare(oldText, newText) != 0)
						{
							// Returning inside try still runs finally, so the handler is
							// reattached.
							this.cboColorCategory.Value = null;
							return;
						}
					}
					// Setting Text selects the item whose display text matches, here the category
					// shared by every selected row.
					this.cboColorCategory.Text = oldText;
				}
				finally
				{
					this.HookColorCategoryComboEvents();
				}
			}
		}
		/// <summary>
		/// Only the first new selection is checked. A group-by row later in the selection is not
		/// refused here.
		/// </summary>
		private void gridColorCategories_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
		{
			// Selecting a group-by row is refused, because the combo handler casts each selected
			// row's ListObject to ColorCategoryContext.
			if (e.NewSelections.Rows.Count > 0 && e.NewSelections.Rows[0].IsGroupByRow)
			{
				e.Cancel = true;
			}
		}
		#endregion UltraGrid Events
		
		#endregion Event Handlers

		#region Helper Classes

		/// <summary>
		/// One grid row: a resource, role state, or a single colour or image property of a
		/// component or shared object. Values are captured at construction, so later library edits
		/// only show up through SetColorCategory or a rebuilt row.
		/// </summary>
		private class ColorCategoryContext
		{
			/// <summary>
			/// The wrapped settings object, which is one of ResourceSettings, StateSettings,
			/// ComponentStyleSettings or SharedObjectSettings. Every getter below casts it
			/// according to roleExplorerContext.
			/// </summary>
			private object context;
			private RoleExplorerContext roleExplorerContext;
            private string styleSetName;
			private string name;
			private string state;
			private ColorCategory colorCategory;
			private string propertyName;
			private AppearanceBase appearance;
			internal ColorCategoryContext(object context) : this(context, null)
			{
			}

			/// <summary>
			/// propertyName is required for component and shared object settings and must be null
			/// for every other kind; anything else throws ArgumentException.
			/// </summary>
			internal ColorCategoryContext(object context, string propertyName)
			{
				// For example, a ComponentStyleSettings with propertyName "BackColor" passes the
				// check, while the same object with a null name throws ArgumentException.
				this.context = context;
				// The role context is resolved first because every Get method below switches on
				// it.
				this.roleExplorerContext = this.GetRoleContext();

				RoleExplorerContext roleExplorerContext = this.roleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.ComponentRole:
					case RoleExplorerContext.SharedObjectRole:
						if (propertyName == null || 0 == propertyName.Length)
							throw new ArgumentException("propertyName must be specified for ComponentRoles and SharedObjects");
						break;
					default:
						if (propertyName != null)
							throw new ArgumentException("propertyName is only valid for ComponentRoles and SharedObjects");
						break;

				}

				// propertyName must be stored before GetState and GetAppearance run, since both
				// read it for component and shared object rows.
				this.propertyName = propertyName;
				this.styleSetName = this.GetStyleSetName();
				this.name = this.GetName();
				this.state = this.GetState();
				this.colorCategory = this.GetColorCategory();
				this.appearance = this.GetAppearance();
			}

			/// <summary>
			/// Maps the runtime type of the wrapped object to a kind. Any other type becomes
			/// Unknown, which the constructor accepts only with a null propertyName.
			/// </summary>
			private RoleExplorerContext GetRoleContext()
			{
				if (this.context is ResourceSettings)
					return RoleExplorerContext.Resource;
				if (this.context is StateSettings)
					return RoleExplorerContext.UIRole;
				if (this.context is ComponentStyleSettings)
					return RoleExplorerContext.ComponentRole;
				if (this.context is SharedObjectSettings)
					return RoleExplorerContext.SharedObjectRole;
				return RoleExplorerContext.Unknown;
			}

			/// <summary>
			/// A state's style set sits two owners up, from state to role style to style set, while
			/// component and shared object settings are owned by it directly. Resources come from
			/// the library itself, so their rows have no style set name.
			/// </summary>
			private string GetStyleSetName()
			{
				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						return stateSettings.Owner.Owner.Key;
					case RoleExplorerContext.ComponentRole:
						ComponentStyleSettings componentStyleSettings = (ComponentStyleSettings)this.context;
						return componentStyleSettings.Owner.Key;
					case RoleExplorerContext.SharedObjectRole:
						SharedObjectSettings sharedObjectSettings = (SharedObjectSettings)this.context;
						return sharedObjectSettings.Owner.Key;
				}
				return null;
			}

			/// <summary>
			/// Role-state rows show the role's key; component, shared object and resource rows show
			/// their own key or name.
			/// </summary>
			private string GetName()
			{
				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						return stateSettings.Owner.Key;
					case RoleExplorerContext.ComponentRole:
						ComponentStyleSettings componentStyleSettings = (ComponentStyleSettings)this.context;
						return componentStyleSettings.Key;
					case RoleExplorerContext.SharedObjectRole:
						SharedObjectSettings sharedObjectSettings = (SharedObjectSettings)this.context;
						return sharedObjectSettings.Key;
					case RoleExplorerContext.Resource:
						ResourceSettings resourceSettings = (ResourceSettings)this.context;
						return resourceSettings.Name;
				}
				return null;
			}

			/// <summary>
			/// For component and shared object rows the State column shows the property name.
			/// Resources have no state and return null.
			/// </summary>
			private string GetState()
			{
				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						return stateSettings.State.ToString();
					case RoleExplorerContext.ComponentRole:
					case RoleExplorerContext.SharedObjectRole:
						return this.propertyName;
				}
				return null;
			}

			/// <summary>
			/// Component and shared object rows report the category held by the property manager
			/// for their property.
			/// </summary>
			private ColorCategory GetColorCategory()
			{
				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						return stateSettings.ColorCategory;
					case RoleExplorerContext.Resource:
						ResourceSettings resourceSettings = (ResourceSettings)this.context;
						return resourceSettings.ColorCategory;
					case RoleExplorerContext.ComponentRole:
					case RoleExplorerContext.SharedObjectRole:
						return ((CustomPropertyOwnerSettingsBase)this.context).CustomProperties.GetColorCategory(this.propertyName);
				}
				// Unknown contexts report Default.
				return ColorCategory.Default;
			}

			/// <summary>
			/// Role-state and resource rows return their live Appearance object. Property rows get
			/// a new Appearance built from the property's value at construction, or null when there
			/// is nothing to preview.
			/// </summary>
			private AppearanceBase GetAppearance()
			{
				AppearanceBase appearance = null;

				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						appearance = stateSettings.Appearance;
						break;
					case RoleExplorerContext.ComponentRole:
					case RoleExplorerContext.SharedObjectRole:
						CustomPropertyManager customPropertyManager = ((CustomPropertyOwnerSettingsBase)this.context).CustomProperties;

						PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(customPropertyManager);
						PropertyDescriptor propertyDescriptor = properties[this.propertyName];

						// A preview appearance is built only for a non-default image or colour
						// value; other property types leave the preview cell empty.
						if (propertyDescriptor.ShouldSerializeValue(customPropertyManager))
						{
							bool isImage = propertyDescriptor.PropertyType.IsAssignableFrom(typeof(Bitmap));
							bool isColor = propertyDescriptor.PropertyType.IsAssignableFrom(typeof(System.Drawing.Color));

							if (isImage)
							{
								appearance = new Appearance();
								appearance.Image = (Bitmap)propertyDescriptor.GetValue(customPropertyManager);
								appearance.ImageHAlign = HAlign.Center;
								appearance.ImageVAlign = VAlign.Middle;
							}
							else
								if (isColor)
								{
									appearance = new Appearance();
									appearance.BackColor = (Color)propertyDescriptor.GetValue(customPropertyManager);
								}
						}
						break;
					// Style set contexts are never produced by GetRoleContext, so this case only
					// leaves the appearance null.
					case RoleExplorerContext.StyleSet:
						break;
					case RoleExplorerContext.Resource:
						ResourceSettings resourceSettings = (ResourceSettings)this.context;
						appearance = resourceSettings.Appearance;
						break;
				}
				return appearance;
			}

			/// <summary>
			/// Writes the category through to the library: to the settings of resource and
			/// role-state rows, and to the property manager for component and shared object rows.
			/// </summary>
			public void SetColorCategory(ColorCategory colorCategory)
			{
				RoleExplorerContext roleExplorerContext = this.RoleExplorerContext;
				switch (roleExplorerContext)
				{
					case RoleExplorerContext.UIRole:
						StateSettings stateSettings = (StateSettings)this.context;
						stateSettings.ColorCategory = colorCategory;
						break;
					case RoleExplorerContext.Resource:
						ResourceSettings resourceSettings = (ResourceSettings)this.context;
						resourceSettings.ColorCategory = colorCategory;
						break;
					case RoleExplorerContext.ComponentRole:
					case RoleExplorerContext.SharedObjectRole:
						((CustomPropertyOwnerSettingsBase)this.context).CustomProperties.SetColorCategory(this.propertyName, colorCategory);
						break;
				}

				// The cached value is updated for every kind so that InitializeRow shows the new
				// name after RefreshGridRows.
				this.colorCategory = colorCategory;
			}

            #region Properites

            /// <summary>
            /// Read by the draw filter; null means the Preview cell keeps its default drawing.
            /// </summary>
            public AppearanceBase Appearance
			{
				get
				{
					return this.appearance;
				}
			}
            /// <summary>
            /// Fixed at construction and shown in the grid's Type column; every Get method and
            /// SetColorCategory switch on it.
            /// </summary>
            public RoleExplorerContext RoleExplorerContext
			{
				get
				{
					return this.roleExplorerContext;
				}
			}

			public string StyleSetName
			{
				get
				{
					return this.styleSetName;
				}
			}

            public string Name
			{
				get
				{
					return this.name;
				}
			}

			public string State
			{
				get
				{
					return this.state;
				}
			}

			/// <summary>
			/// Read by InitializeRow, through the hidden ColorCategory column, to compute the name
			/// shown in each row.
			/// </summary>
			public ColorCategory ColorCategory
			{
				get
				{
					return this.colorCategory;
				}
			}

            #endregion Properites
		}

        /// <summary>
        /// Paints an appearance preview over the image element of a Preview cell. Returning true
        /// suppresses the default drawing, and that happens only when a preview was drawn.
        /// </summary>
        internal class AppearancePreviewDrawFilterForGrids : IUIElementDrawFilter
		{
			/// <summary>
			/// Performs the actual preview drawing into the cell's rectangle.
			/// </summary>
			private AppStylistSupport appStylistSupport;

			internal AppearancePreviewDrawFilterForGrids(AppStylistSupport appStylistSupport)
			{
				this.appStylistSupport = appStylistSupport;
			}

			/// <summary>
			/// Only image elements are filtered, which keeps the callback off every other element
			/// in the grid.
			/// </summary>
			public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
			{
				if (drawParams.Element is ImageUIElement)
				{
					return DrawPhase.BeforeDrawElement;
				}

				return DrawPhase.None;
			}

			public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
			{
				// Finds the grid cell the image element belongs to; elements that are not in a
				// cell give null and fall through to the default drawing.
				UltraGridCell cell = drawParams.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
				
				if (null == cell || cell.Column.Key != "Preview")
					return false;

				// Only rows bound to a ColorCategoryContext are previewed; group-by rows return
				// null here.
				ColorCategoryContext colorCategoryContext = cell.Row.ListObject as ColorCategoryContext;

				if (null == colorCategoryContext)
					return false;

				AppearanceBase appearance = colorCategoryContext.Appearance;
				if (null != appearance)
				{
					// The appearance is drawn into the element's own rectangle, replacing the
					// image the grid would otherwise draw there.
					this.appStylistSupport.DrawAppearancePreview(appearance, drawParams.Graphics, drawParams.Element.Rect);
					return true;
				}
				return false;
			}
		}
		#endregion

	}
}
