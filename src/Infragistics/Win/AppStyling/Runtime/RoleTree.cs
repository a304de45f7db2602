using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Appearance = Infragistics.Win.Appearance;
using DefaultableBoolean = Infragistics.Win.DefaultableBoolean;
using Image = System.Drawing.Image;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using UltraTree = Infragistics.Win.UltraWinTree.UltraTree;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// The control reads the selected style set, the role lookup tables, the help file name and the
    /// message box manager from the base class's AppStylistSupport. Some paths check it for null,
    /// but the lookup-table methods, DoesRoleHaveSettings, ResetRole and OnAppStylistSupportChanged
    /// read it directly, so they need it set.
    /// </summary>
    internal class RoleTree : AppStylerDialogDependentControlBase
    {
        /// <summary>
        /// Each of these keys serves as both the Key and the Tag of a grouping node under the
        /// component roles group. The filter and search code compares node keys and string tags
        /// against them to tell grouping nodes apart from role nodes.
        /// </summary>
        internal static readonly string AllComponentsNodeKey     = "StyleSet Component Props";
        internal static readonly string InboxComponentsNodeKey   = "Inbox Components Props";
        internal static readonly string InfragisticsComponentsNodeKey = "Infragistics Components Props";

        /// <summary>
        /// This is the data value of the first filter combo item. RefreshFilter compares the
        /// combo's value against it to choose ClearFilter instead of a component filter.
        /// </summary>
        internal static readonly string ShowAllItemKey = "Show All";

        private UltraTree                       treRoles;
        private Panel                           pnlFilter;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor      cboFilter;
        private UltraTree                       treUsedBy;
        private Infragistics.Win.Misc.UltraExpandableGroupBox     grpUsedBy;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel    ultraExpandableGroupBoxPanel1;
        private Splitter                        splitter2;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;

        /// <summary>
        /// Holds the library whose roles fill the tree. Assign it only through the
        /// ApplicationStyleLibrary property, because that setter is what rebuilds the tree.
        /// </summary>
        private ApplicationStyleLibrary     applicationStyleLibrary;
        /// <summary>
        /// Holds the Tag of the selected tree node, or null. Only SetSelectedObject and
        /// UpdateReferences write it, and GetCurrentContext and the used-by list read it.
        /// </summary>
        private object                      selectedObject;

        /// <summary>
        /// The three top-level group nodes are created in PopulateRoles, and only when a library is
        /// present. The filter, highlight and find methods walk their child collections and expect
        /// them to exist.
        /// </summary>
        private UltraTreeNode               uiRolesNode;
        private UltraTreeNode               componentRolesNode;
        private UltraTreeNode               sharedObjectRolesNode;

        /// <summary>
        /// Backing field for ComponentRolesForCurrentStyleSet. A null value means the list is
        /// loaded on the next read, so RefreshFilterList sets it to null to force a reload for the
        /// current style set.
        /// </summary>
        private ComponentRoleInfo[]         componentRolesForCurrentStyleSet;

        private Panel RoleTree_Fill_Panel;
        private UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Bottom;
        private HelpProvider helpProvider1;
        /// <summary>
        /// This is the generic-image appearance that PopulateRoles shares across every non-empty UI
        /// role level. It is set to null at the start of each population so that the lazy getter
        /// builds a new one.
        /// </summary>
        private Appearance uiRoleNodeDefaultAppearance;
        private Infragistics.Win.Misc.UltraLabel lblFilterByControl;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This flag is false until the first PopulateRoles finishes. Until then, FindTreeNode,
        /// HighlightUsedRoles and the SelectXxxRole methods return early instead of walking nodes
        /// that do not exist yet.
        /// </summary>
        private bool hasPopulated;

        /// <summary>
        /// The designer layout is built first, and InitializeUI then adjusts it at run time, for
        /// example by docking the roles tree to fill the panel.
        /// </summary>
        internal RoleTree()
        {
            InitializeComponent();

            InitializeUI();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the toolbars manager, before the base
            // class releases the control's own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override _RoleTree_Override_4 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance _RoleTree_Override_SelectedNodeAppearance_4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance UltraLabel5_Appearance_4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override grpUsedBy_TreUsedBy_3 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance grpUsedBy_Appearance_4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grpUsedBy_ContentAreaAppearance_4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleTree));
            Infragistics.Win.Appearance grpUsedBy_HeaderAppearance_4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool24 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("RoleTree");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRole");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRoleRecursive");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRole");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRoleRecursive");
            Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ultraFormattedLinkLabel1_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ultraFormattedLinkLabel1_LinkAppearance = new Infragistics.Win.Appearance();
            this.treRoles = new Infragistics.Win.UltraWinTree.UltraTree();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.lblFilterByControl = new Infragistics.Win.Misc.UltraLabel();
            this.cboFilter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.treUsedBy = new Infragistics.Win.UltraWinTree.UltraTree();
            this.grpUsedBy = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.RoleTree_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this._RoleTree_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.treRoles)).BeginInit();
            this.pnlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).BeginInit();
            this.grpUsedBy.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.RoleTree_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.SetContextMenuUltra(this.treRoles, "RoleTree");
            // 
            // treRoles
            // 
            this.treRoles.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treRoles.Location = new System.Drawing.Point(24, 88);
            this.treRoles.Name = "treRoles";
            _RoleTree_Override_SelectedNodeAppearance_4.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            _RoleTree_Override_SelectedNodeAppearance_4.ForeColor = System.Drawing.Color.White;
            _RoleTree_Override_4.SelectedNodeAppearance = _RoleTree_Override_SelectedNodeAppearance_4;
            this.treRoles.Override = _RoleTree_Override_4;
            this.treRoles.Size = new System.Drawing.Size(160, 104);
            this.treRoles.TabIndex = 0;
            this.treRoles.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treRoles_AfterSelect);
            this.treRoles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treRoles_MouseDown);
            // 
            // pnlFilter
            // 
            this.pnlFilter.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
            this.pnlFilter.Controls.Add(this.lblFilterByControl);
            this.pnlFilter.Controls.Add(this.cboFilter);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(264, 40);
            this.pnlFilter.TabIndex = 4;
            // 
            // lblFilterByControl
            // 
            UltraLabel5_Appearance_4.BackColor = System.Drawing.Color.Transparent;
            UltraLabel5_Appearance_4.FontData.BoldAsString = "True";
            UltraLabel5_Appearance_4.FontData.Name = "Trebuchet MS";
            UltraLabel5_Appearance_4.FontData.SizeInPoints = 9F;
            UltraLabel5_Appearance_4.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
            UltraLabel5_Appearance_4.TextHAlignAsString = "Right";
            this.lblFilterByControl.Appearance = UltraLabel5_Appearance_4;
            this.lblFilterByControl.AutoSize = true;
            this.lblFilterByControl.Location = new System.Drawing.Point(1, 10);
            this.lblFilterByControl.Name = "lblFilterByControl";
            this.lblFilterByControl.Size = new System.Drawing.Size(105, 16);
            this.lblFilterByControl.TabIndex = 48;
            this.lblFilterByControl.Text = "Filter by Control:";
            // 
            // cboFilter
            // 
            this.cboFilter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.cboFilter.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.cboFilter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboFilter.Location = new System.Drawing.Point(107, 8);
            this.cboFilter.Name = "cboFilter";
            this.cboFilter.Size = new System.Drawing.Size(149, 21);
            this.cboFilter.TabIndex = 3;
            this.cboFilter.ValueChanged += new System.EventHandler(this.cboFilter_ValueChanged);
            // 
            // treUsedBy
            // 
            this.treUsedBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treUsedBy.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treUsedBy.Location = new System.Drawing.Point(0, 0);
            this.treUsedBy.Name = "treUsedBy";
            grpUsedBy_TreUsedBy_3.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
            this.treUsedBy.Override = grpUsedBy_TreUsedBy_3;
            this.treUsedBy.ShowLines = false;
            this.treUsedBy.ShowRootLines = false;
            this.treUsedBy.Size = new System.Drawing.Size(260, 80);
            this.treUsedBy.TabIndex = 5;
            // 
            // grpUsedBy
            // 
            grpUsedBy_Appearance_4.BorderColor = System.Drawing.Color.FromArgb(139, 143, 152);
            grpUsedBy_Appearance_4.BorderColor3DBase = System.Drawing.Color.FromArgb(139, 143, 152);
            this.grpUsedBy.Appearance = grpUsedBy_Appearance_4;
            this.grpUsedBy.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            grpUsedBy_ContentAreaAppearance_4.BackColor = System.Drawing.SystemColors.Control;
            grpUsedBy_ContentAreaAppearance_4.BorderColor = System.Drawing.Color.FromArgb(139, 143, 152);
            grpUsedBy_ContentAreaAppearance_4.BorderColor3DBase = System.Drawing.Color.FromArgb(139, 143, 152);
            this.grpUsedBy.ContentAreaAppearance = grpUsedBy_ContentAreaAppearance_4;
            this.grpUsedBy.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.grpUsedBy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpUsedBy.ExpandedSize = new System.Drawing.Size(264, 104);
            this.grpUsedBy.ExpansionIndicatorCollapsed = ((System.Drawing.Image)(resources.GetObject("grpUsedBy.ExpansionIndicatorCollapsed")));
            this.grpUsedBy.ExpansionIndicatorExpanded = ((System.Drawing.Image)(resources.GetObject("grpUsedBy.ExpansionIndicatorExpanded")));
            grpUsedBy_HeaderAppearance_4.BackColor = System.Drawing.Color.FromArgb(139, 143, 152);
            grpUsedBy_HeaderAppearance_4.BackColor2 = System.Drawing.Color.FromArgb(139, 143, 152);
            grpUsedBy_HeaderAppearance_4.BorderColor = System.Drawing.Color.FromArgb(139, 143, 152);
            grpUsedBy_HeaderAppearance_4.Cursor = System.Windows.Forms.Cursors.Hand;
            grpUsedBy_HeaderAppearance_4.FontData.BoldAsString = "True";
            grpUsedBy_HeaderAppearance_4.FontData.Name = "Trebuchet MS";
            grpUsedBy_HeaderAppearance_4.FontData.SizeInPoints = 9F;
            grpUsedBy_HeaderAppearance_4.ForeColor = System.Drawing.Color.White;
            this.grpUsedBy.HeaderAppearance = grpUsedBy_HeaderAppearance_4;
            this.grpUsedBy.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            this.grpUsedBy.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
            this.grpUsedBy.Location = new System.Drawing.Point(0, 296);
            this.grpUsedBy.Name = "grpUsedBy";
            this.grpUsedBy.ShowFocus = false;
            this.grpUsedBy.Size = new System.Drawing.Size(264, 104);
            this.grpUsedBy.TabIndex = 6;
            this.grpUsedBy.Text = "Used By:";
            this.grpUsedBy.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.grpUsedBy.WrapText = false;
            //
            // ultraExpandableGroupBoxPanel1
            //
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.treUsedBy);
            this.ultraExpandableGroupBoxPanel1.Dock = DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(260, 80);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 288);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(264, 8);
            this.splitter2.TabIndex = 7;
            this.splitter2.TabStop = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            appearance33.BackColor = System.Drawing.Color.White;
            appearance33.BorderColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance33.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraToolbarsManager1.MenuSettings.Appearance = appearance33;
            Appearance1.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            Appearance1.BorderColor = System.Drawing.Color.Transparent;
            Appearance1.ForeColor = System.Drawing.Color.White;
            this.ultraToolbarsManager1.MenuSettings.HotTrackAppearance = Appearance1;
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            appearance34.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            appearance34.BackColor2 = System.Drawing.Color.FromArgb(238, 243, 246);
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.ultraToolbarsManager1.MenuSettings.IconAreaAppearance = appearance34;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            PopupMenuTool24.SharedPropsInternal.Caption = "RoleTree";
            PopupMenuTool24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool22,
            ButtonTool23});
            ButtonTool25.SharedPropsInternal.Caption = "Reset Role";
            ButtonTool26.SharedPropsInternal.Caption = "Reset Role and Descendants";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool24,
            ButtonTool25,
            ButtonTool26});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(ultraToolbarsManager1_BeforeToolDropdown);
            // 
            // RoleTree_Fill_Panel
            // 
            this.RoleTree_Fill_Panel.Controls.Add(this.splitter2);
            this.RoleTree_Fill_Panel.Controls.Add(this.grpUsedBy);
            this.RoleTree_Fill_Panel.Controls.Add(this.treRoles);
            this.RoleTree_Fill_Panel.Controls.Add(this.pnlFilter);
            this.RoleTree_Fill_Panel.Controls.Add(this.ultraFormattedLinkLabel1);
            this.RoleTree_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.RoleTree_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RoleTree_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.RoleTree_Fill_Panel.Name = "RoleTree_Fill_Panel";
            this.RoleTree_Fill_Panel.Size = new System.Drawing.Size(264, 400);
            this.RoleTree_Fill_Panel.TabIndex = 0;
            // 
            // ultraFormattedLinkLabel1
            // 
            ultraFormattedLinkLabel1_Appearance.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraFormattedLinkLabel1.Appearance = ultraFormattedLinkLabel1_Appearance;
            ultraFormattedLinkLabel1_LinkAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraFormattedLinkLabel1.LinkAppearance = ultraFormattedLinkLabel1_LinkAppearance;
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(101, 232);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(141, 20);
            this.ultraFormattedLinkLabel1.TabIndex = 5;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.URL;
            this.ultraFormattedLinkLabel1.Value = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Visible = false;
            this.ultraFormattedLinkLabel1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.formattedLinkEditor_LinkClicked);
            // 
            // _RoleTree_Toolbars_Dock_Area_Left
            // 
            this._RoleTree_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RoleTree_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._RoleTree_Toolbars_Dock_Area_Left.Name = "_RoleTree_Toolbars_Dock_Area_Left";
            this._RoleTree_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Right
            // 
            this._RoleTree_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RoleTree_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Right.Name = "_RoleTree_Toolbars_Dock_Area_Right";
            this._RoleTree_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Top
            // 
            this._RoleTree_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RoleTree_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._RoleTree_Toolbars_Dock_Area_Top.Name = "_RoleTree_Toolbars_Dock_Area_Top";
            this._RoleTree_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Bottom
            // 
            this._RoleTree_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RoleTree_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Bottom.Name = "_RoleTree_Toolbars_Dock_Area_Bottom";
            this._RoleTree_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // RoleTree
            // 
            this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
            this.Controls.Add(this.RoleTree_Fill_Panel);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Bottom);
            this.helpProvider1.SetHelpKeyword(this, "AppStyling_Roles.html");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "RoleTree";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(264, 400);
            ((System.ComponentModel.ISupportInitialize)(this.treRoles)).EndInit();
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).EndInit();
            this.grpUsedBy.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.RoleTree_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Docking the roles tree to Fill and calling BringToFront makes Windows Forms dock it
        /// last. It therefore takes whatever space remains between the filter panel docked at the
        /// top and the splitter and used-by group docked at the bottom.
        /// </summary>
        private void InitializeUI()
        {
            treRoles.Dock = DockStyle.Fill;
            treRoles.BringToFront();
            // Single selection matches the rest of the class, which only ever reads
            // SelectedNodes[0].
            treRoles.Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            // With HideSelection off, the selected role stays highlighted after focus moves to
            // another control.
            treRoles.HideSelection = false;
            treRoles.ScrollBounds = ScrollBounds.ScrollToFill;

            treRoles.Override.NodeSpacingBefore = 1;
            treRoles.Override.NodeSpacingAfter = 1;
            // Reserving image space keeps node text aligned whether or not a node has an image.
            treRoles.Override.ReserveImageSpace = DefaultableBoolean.True;

            // Used-by entries are drawn with the link label so clicking one moves to that role.
            treUsedBy.Override.EditorComponent = ultraFormattedLinkLabel1;
            // ScrollToFill keeps the used-by list scrolled so that the visible area stays filled
            // with nodes.
            treUsedBy.ScrollBounds = ScrollBounds.ScrollToFill;
        }

        /// <summary>
        /// This is the "Show All" path. It resets every node's visibility to whether the selected
        /// style set uses the role. BeginUpdate and EndUpdate batch the changes into a single
        /// repaint, and the finally block guarantees EndUpdate runs even if a lookup throws.
        /// </summary>
        private void ClearFilter()
        {
            treRoles.BeginUpdate();
            try
            {
                // These three calls walk the group nodes created by PopulateRoles, so they run
                // only after a library has populated the tree.
                ClearFilter(this.uiRolesNode.Nodes);
                ClearFilter(this.componentRolesNode.Nodes);
                ClearFilter(this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Recursive worker. It reads the selected style set once per level and passes it to
        /// IsRoleUsedByStyleSet for each non-grouping node.
        /// </summary>
        private void ClearFilter(TreeNodesCollection nodes)
        {
            StyleSetSettings styleSet = null;
            if (AppStylistSupport != null)
                styleSet = AppStylistSupport.SelectedStyleSet;

            foreach (UltraTreeNode node in nodes)
            {
                // The three component grouping nodes have string tags that match no component, so
                // they are left visible; their children are still processed.
                if (    node.Key != RoleTree.AllComponentsNodeKey
                     && node.Key != RoleTree.InboxComponentsNodeKey
                     && node.Key != RoleTree.InfragisticsComponentsNodeKey )
                {
                    bool nodeVisible = IsRoleUsedByStyleSet(styleSet, node.Tag);
                    node.Visible = nodeVisible;
                }
                // The recursion runs whatever this node's result was, so every descendant's
                // visibility flag is recomputed, including those under hidden nodes.
                ClearFilter(node.Nodes);
            }
        }

        /// <summary>
        /// FindStringExact returns -1 for a name with no item. That happens for unknown names and
        /// for components that PopulateFilterList left out because the style set excludes them; in
        /// both cases the filter stays as it was. Otherwise, changing SelectedIndex raises
        /// ValueChanged, which runs RefreshFilter.
        /// </summary>
        internal void FilterBy(string componentRoleName)
        {
            int i = cboFilter.FindStringExact(componentRoleName);
            if (i == -1)
                return;
            cboFilter.SelectedIndex = i;
        }

        /// <summary>
        /// Entry point for filtering by a component. It applies the same three-group walk as
        /// ClearFilter, with one batched repaint.
        /// </summary>
        private void FilterTree(ComponentRoleInfo filterComponentRoleInfo)
        {
            treRoles.BeginUpdate();
            try
            {
                FilterTree(filterComponentRoleInfo, this.uiRolesNode.Nodes);
                FilterTree(filterComponentRoleInfo, this.componentRolesNode.Nodes);
                FilterTree(filterComponentRoleInfo, this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Grouping nodes keep their current visibility. Every other node is first checked against
        /// the style set and then against the chosen component.
        /// </summary>
        private void FilterTree(ComponentRoleInfo filterComponentRoleInfo, TreeNodesCollection nodes)
        {
            StyleSetSettings styleSet = null;
            if (AppStylistSupport != null)
                styleSet = AppStylistSupport.SelectedStyleSet;

            foreach (UltraTreeNode node in nodes)
            {
                // Roles not used by the selected style set stay hidden whatever the filter says;
                // only the rest are tested against the chosen component.
                if (    node.Key != RoleTree.AllComponentsNodeKey
                     && node.Key != RoleTree.InboxComponentsNodeKey
                     && node.Key != RoleTree.InfragisticsComponentsNodeKey )
                {
                    bool nodeVisible = IsRoleUsedByStyleSet(styleSet, node.Tag);

                    if (!nodeVisible)
                        node.Visible = false;
                    else
                    {
                        // For example, if the filter component lists shared object S, and UI role
                        // X is listed for S in the role-shared-objects table but not for the
                        // component in the role-controls table, X is reported as used through a
                        // shared object and stays visible.
                        RoleComponentUsage usage = IsRoleUsedByComponent(filterComponentRoleInfo, node.Tag);

                        // Both "used" results show the node. The difference between them matters
                        // only to callers that need to know how the role is reached.
                        switch (usage)
                        {
                            case RoleComponentUsage.RoleIsNotUsedByComponent:
                                node.Visible = false;
                                break;
                            case RoleComponentUsage.RoleIsUsedByComponent:
                                node.Visible = true;
                                break;
                            case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                                node.Visible = true;
                                break;
                        }
                    }
                }
                // Children are filtered whatever the parent's result, so each level carries its
                // own visibility flag.
                FilterTree(filterComponentRoleInfo, node.Nodes);
            }
        }

        /// <summary>
        /// Shared-object filter. Unlike the component filter, it does not consult the style set, so
        /// only the shared object relation decides visibility.
        /// </summary>
        private void FilterTree(SharedObjectInfo filterSharedObjectInfo)
        {
            treRoles.BeginUpdate();
            try
            {
                FilterTree(filterSharedObjectInfo, this.uiRolesNode.Nodes);
                FilterTree(filterSharedObjectInfo, this.componentRolesNode.Nodes);
                FilterTree(filterSharedObjectInfo, this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Recursive worker that sets visibility purely from IsRoleUsedBySharedObject.
        /// </summary>
        private void FilterTree(SharedObjectInfo filterSharedObjectInfo, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                // Only the "all components" grouping node is skipped here; the inbox and
                // Infragistics grouping nodes are tested with their string tags and therefore
                // hidden.
                if (node.Key != RoleTree.AllComponentsNodeKey)
                    node.Visible = IsRoleUsedBySharedObject(filterSharedObjectInfo, node.Tag);

                // The walk continues into children even when the parent is hidden.
                FilterTree(filterSharedObjectInfo, node.Nodes);
            }
        }
        #region IsRoleUsedByComponent
        /// <summary>
        /// Returns RoleIsUsedBySharedObjectUsedByComponent only for UI roles reached indirectly
        /// through one of the component's shared objects; a direct listing in the role-controls
        /// table wins.
        /// </summary>
        private RoleComponentUsage IsRoleUsedByComponent(ComponentRoleInfo filterComponentRoleInfo, object roleInfo)
        {
            
			if (roleInfo is RoleNode)
            {
                RoleNode roleNode = (RoleNode) roleInfo;
                // The role-controls table is keyed by the role's name. A role with no entry gives
                // null here and falls through to the shared-object check below.
                ArrayList supportedComponentsList = GetSupportedComponentsList(roleNode);
                if (supportedComponentsList != null)
                {
                    // The role-controls table lists component names, so the match is by name, not
                    // by reference.
                    if (supportedComponentsList.Contains(filterComponentRoleInfo.Name))
                        return RoleComponentUsage.RoleIsUsedByComponent;
                }

                // A component that is not named for the role can still reach it through one of its
                // shared objects. Each of the component's shared objects is tried in order, and
                // the first match returns.
                foreach (SharedObjectInfo supportedSharedObject in filterComponentRoleInfo.SharedObjects)
                {
                    if (IsRoleUsedBySharedObject(supportedSharedObject, roleInfo))
                        return RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent;
                }
            }
			else if (roleInfo is ComponentRoleInfo)
            {
                // A component role node matches only the filter component itself. String.Compare
                // is case-sensitive here, so "Button" and "button" are different components.
                ComponentRoleInfo roleComponentRoleInfo = (ComponentRoleInfo) roleInfo;
                if (String.Compare(roleComponentRoleInfo.Name, filterComponentRoleInfo.Name) == 0)
                    return RoleComponentUsage.RoleIsUsedByComponent;
            }
			else if (roleInfo is SharedObjectInfo)
            {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo) roleInfo;
                // Shared objects are matched by reference here, unlike UI roles, which are matched
                // by name.
                if (filterComponentRoleInfo.SharedObjects.Contains(sharedObjectInfo))
                    return RoleComponentUsage.RoleIsUsedByComponent;
            }
			// Grouping key strings, null tags and any other tag types reach this point and count
			// as not used.
			return RoleComponentUsage.RoleIsNotUsedByComponent;
        }
        #endregion IsRoleUsedByComponent

        #region IsRoleUsedBySharedObject
        /// <summary>
        /// For a UI role, true only when the role-shared-objects table lists the shared object's
        /// name; a missing table entry counts as not used.
        /// </summary>
        private bool IsRoleUsedBySharedObject(SharedObjectInfo filterSharedObjectInfo, object roleInfo)
        {
            if (roleInfo is RoleNode)
            {
                RoleNode roleNode = (RoleNode) roleInfo;
                ArrayList supportedSharedObjectsList = GetSupportedSharedObjectsList(roleNode);
                if (supportedSharedObjectsList != null)
                    return supportedSharedObjectsList.Contains(filterSharedObjectInfo.Name);
				else
					return false;
            }
            else if (roleInfo is ComponentRoleInfo)
            {
                // A component role node is treated as using the shared object when the component's
                // SharedObjects collection contains that exact instance.
                ComponentRoleInfo roleComponentRoleInfo = (ComponentRoleInfo) roleInfo;
                if ( roleComponentRoleInfo.SharedObjects.Contains(filterSharedObjectInfo))
                    return true;
            }
            else if (roleInfo is SharedObjectInfo)
            {
                SharedObjectInfo roleSharedObjectInfo = (SharedObjectInfo) roleInfo;
                // Reference equality: a shared object from another library instance will not match
                // until UpdateReferences re-points the tags.
                if ( filterSharedObjectInfo == roleSharedObjectInfo)
                    return true;
            }
            // Grouping key strings and null tags return false. That is why the inbox and
            // Infragistics grouping nodes are hidden under a shared-object filter.
            return false;
        }
        #endregion IsRoleUsedBySharedObject

        /// <summary>
        /// Convenience overload that reads the style set itself. It returns false when no
        /// AppStylistSupport is available.
        /// </summary>
        private bool IsRoleUsedByStyleSet(object roleInfo)
        {
			if (this.AppStylistSupport==null)
				return false;
            return IsRoleUsedByStyleSet(this.AppStylistSupport.SelectedStyleSet, roleInfo);
        }
        
		private bool IsRoleUsedByStyleSet(StyleSetSettings styleSet, object roleInfo)
        {
            // With no style set selected, every role is treated as unused and ClearFilter hides
            // all role nodes.
            if (styleSet == null)
                return false;
            // Unlike the cached ComponentRolesForCurrentStyleSet, this fetches a new list on every
            // call for the style set that is passed in.
            ComponentRoleInfo[] componentInfos = GetComponentRolesForStyleSet(styleSet);
            // A null component list means no style set restricts components, so every role counts
            // as used.
            if ( componentInfos == null)
                return true;
            // For example, with components A and B in the style set, a role is used if either A or
            // B reaches it directly or through a shared object. The first hit returns true, and a
            // role that neither reaches returns false.
            foreach (ComponentRoleInfo componentInfo in componentInfos)
            {
                RoleComponentUsage usage = IsRoleUsedByComponent(componentInfo, roleInfo);
                switch (usage)
                {
                    case RoleComponentUsage.RoleIsNotUsedByComponent:
                        break;
                    case RoleComponentUsage.RoleIsUsedByComponent:
                    case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only searches the group that fits the object's type; a grouping key string is looked up
        /// among the component groups by tag.
        /// </summary>
        private UltraTreeNode FindTreeNode(object selectedObject)
        {
            // Before population the group nodes may not exist, so no search is attempted.
            if (!hasPopulated)
                return null;

            TreeNodesCollection roleNodes = null;

            if (selectedObject is RoleNode)
            {
                roleNodes = this.uiRolesNode.Nodes;
            }
            else if (selectedObject is ComponentRoleInfo)
            {
                roleNodes = this.componentRolesNode.Nodes;
            }
            else if (selectedObject is SharedObjectInfo)
            {
                roleNodes = this.sharedObjectRolesNode.Nodes;
            }
            else
            {
                // A null selection has no node. Strings other than the three grouping keys, and
                // other tag types such as StyleSetSettings, leave roleNodes null.
                if (selectedObject == null)
                    return null;
                else if (selectedObject is String)
                {
                    string strKey = (string) selectedObject;
                    if (    strKey == AllComponentsNodeKey
                         || strKey == InboxComponentsNodeKey
                         || strKey == InfragisticsComponentsNodeKey)
                        roleNodes = componentRolesNode.Nodes;
                }
            }

            // A null result makes SetSelectedObject keep the current selection and raise no event.
            if (roleNodes == null)
                return null;
            else
                return FindTreeNode(selectedObject, roleNodes);
        }

        /// <summary>
        /// Depth-first search by reference on Tag, returning the first match.
        /// </summary>
        private UltraTreeNode FindTreeNode(object roleNode, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                // Tags are compared by reference. Grouping nodes still match their keys because
                // the Tag holds the same static string instance used for the comparison.
                if (node.Tag == roleNode)
                    return node;
                UltraTreeNode foundNode = FindTreeNode(roleNode, node.Nodes);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        /// <summary>
        /// Searches the whole component group by name, including the children of each grouping
        /// node. It returns null when the group does not exist.
        /// </summary>
        private UltraTreeNode FindComponentRoleNode(string name)
        {
            if (this.componentRolesNode == null)
                return null;
            return FindComponentRoleNode(name, this.componentRolesNode.Nodes);
        }

        /// <summary>
        /// Depth-first by name. If two components share a name, the first one in tree order wins.
        /// </summary>
        private UltraTreeNode FindComponentRoleNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                ComponentRoleInfo compRoleInfo = node.Tag as ComponentRoleInfo;
                if ( compRoleInfo != null)
                {
                    if ( compRoleInfo.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = FindComponentRoleNode(name, node.Nodes);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        private UltraTreeNode FindUIRoleNode(string name)
        {
            return FindUIRoleNode(name, this.uiRolesNode.Nodes);
        }

        /// <summary>
        /// Depth-first by name. A role name that appears under several parents resolves to the
        /// first match in tree order.
        /// </summary>
        private UltraTreeNode FindUIRoleNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                RoleNode roleNode = node.Tag as RoleNode;
                if (roleNode != null)
                {
                    if (roleNode.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = FindUIRoleNode(name, node.Nodes);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        private UltraTreeNode FindSharedObjectNode(string name)
        {
            if (this.sharedObjectRolesNode == null)
                return null;

            return FindSharedObjectNode(name, this.sharedObjectRolesNode.Nodes);
        }

        /// <summary>
        /// Depth-first by name over the flat shared-object group. The recursion into children finds
        /// nothing further there.
        /// </summary>
        private UltraTreeNode FindSharedObjectNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                SharedObjectInfo roleSoInfo = node.Tag as SharedObjectInfo;
                if (roleSoInfo != null)
                {
                    if ( roleSoInfo.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = FindSharedObjectNode(name, node.Nodes);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        #region GetComponentRoleFilterState
        /// <summary>
        /// Available means visible now; FilteredOut means hidden by the filter or missing from the
        /// tree; NotAffectedByCurrentStyleSet means the style set does not use the component.
        /// </summary>
        internal ComponentRoleFilterState GetComponentRoleFilterState(string name)
        {
            // Get the node that represents the role.
            UltraTreeNode componentRoleNode = FindComponentRoleNode(name);
            if (componentRoleNode == null)
                return ComponentRoleFilterState.FilteredOut;

            if (!componentRoleNode.Visible)
            {
                // If it's not visible, it could be due to the filtering or because the current stylesheet
                // doesn't use that component.
                if (!IsComponentRoleValidForCurrentStyleSet(name))
                    return ComponentRoleFilterState.NotAffectedByCurrentStyleSet;
                return ComponentRoleFilterState.FilteredOut;
            }

            return ComponentRoleFilterState.Available;
        }
        #endregion GetComponentRoleFilterState

        /// <summary>
        /// The component list comes from StyleSetListDropDown. A null result is treated throughout
        /// this class as "no restriction", so every role counts as valid.
        /// </summary>
        private ComponentRoleInfo[] GetComponentRolesForStyleSet(StyleSetSettings styleSet)
        {
            return StyleSetListDropDown.GetDefaultComponentList(this.ApplicationStyleLibrary, styleSet);
        }

        #region GetCurrentContext
        /// <summary>
        /// The context comes from the selected object's Tag through Utils.GetRoleContext, so a null
        /// selection gives whatever context that helper reports for null.
        /// </summary>
        internal RoleExplorerContext GetCurrentContext()
        {
            return GetContext(this.selectedObject);
        }
        #endregion GetCurrentContext

        #region GetContext
        /// <summary>
        /// Thin wrapper so that every context decision in the class goes through the same Utils
        /// mapping.
        /// </summary>
        internal RoleExplorerContext GetContext(object role)
        {
            return Utils.GetRoleContext(role);
        }
        #endregion GetContext

        #region GetRoleImage
        /// <summary>
        /// Images are chosen by Utils from the role object and the node key. Grouping nodes pass
        /// their key string in both arguments.
        /// </summary>
        internal Image GetRoleImage(object role, string key)
        {
            return Utils.GetRoleImage(role, key);
        }
        #endregion GetRoleImage

        private UltraTreeNode GetSelectedNode()
        {
            // Falls back to the active node when nothing is selected; it can return null.
            if (treRoles.SelectedNodes.Count > 0)
                return treRoles.SelectedNodes[0];
            return treRoles.ActiveNode;
        }

        /// <summary>
        /// Returns the node's display text, which is the role name for role nodes and localized
        /// caption text for group and grouping nodes. It returns null when nothing is selected.
        /// </summary>
        internal string GetSelectedObjectName()
        {
            if (this.treRoles.SelectedNodes.Count == 0)
                return null;
            return this.treRoles.SelectedNodes[0].Text;
        }

        /// <summary>
        /// Only UI roles carry a description. Every other selection, and no selection, gives null.
        /// </summary>
        internal string GetSelectedObjectDescription()
        {
            if (this.SelectedObject == null )
                return null;

            if (this.SelectedObject is RoleNode)
                return ((RoleNode) this.SelectedObject).Description;
            else if (this.SelectedObject is ComponentRoleInfo)
                return null; // We don't have the description in the ComponentRoleInfo.
            else if (this.SelectedObject is SharedObjectInfo)
                return null; // We don't have the description in the SharedObjectInfo.
            else if (this.SelectedObject is String)
                return null; // These are the key names keys
            return null;
        }

        private ArrayList GetSupportedComponentsList(RoleNode roleNode)
        {
            // Needs AppStylistSupport; the table is keyed by role name and entries that are not
            // ArrayLists come back as null.
            System.Collections.Hashtable roleControlsTable = this.AppStylistSupport.RoleControlsTable;
            ArrayList list = roleControlsTable[roleNode.Name] as ArrayList;
            return list;
        }

        /// <summary>
        /// Same lookup pattern as GetSupportedComponentsList, but against the role-shared-objects
        /// table. A missing entry gives null.
        /// </summary>
        private ArrayList GetSupportedSharedObjectsList(RoleNode roleNode)
        {
            System.Collections.Hashtable roleSharedObjectsTable = this.AppStylistSupport.RoleSharedObjectsTable;
            ArrayList list = roleSharedObjectsTable[roleNode.Name] as ArrayList;
            return list;
        }

        /// <summary>
        /// Bolds every node whose role has settings that would be serialized in the selected style
        /// set. It does nothing before population and batches the changes into one repaint.
        /// </summary>
        internal void HighlightUsedRoles()
        {
            if (!hasPopulated)
                return;

            treRoles.BeginUpdate();
            try
            {
                HighlightUsedRoles(uiRolesNode.Nodes);
                HighlightUsedRoles(componentRolesNode.Nodes);
                HighlightUsedRoles(sharedObjectRolesNode.Nodes);
            }
            finally
            {
                treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Visits each node before its children, so the whole subtree is marked.
        /// </summary>
        private void HighlightUsedRoles(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                HighlightUsedRoles(node);
                HighlightUsedRoles(node.Nodes);
            }
        }

        #region HighlightUsedRoles
        /// <summary>
        /// Worker for a single node. UpdateUsedStateOfSelectedRoleNode also calls it to refresh
        /// just the selected role.
        /// </summary>
        private void HighlightUsedRoles(UltraTreeNode node)
        {
            bool bHasSettings = DoesRoleHaveSettings(node.Tag);
            MarkNodeAsUsed(node, bHasSettings);
        }

        private void MarkNodeAsUsed(UltraTreeNode node, bool used)
        {
            // Bold marks a role that has settings; the font is set both ways so a role that loses
            // its settings goes back to normal.
            if ( used )
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
            else
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.False;
        }

        /// <summary>
        /// A role counts as used when its stored settings would be serialized; a role with no
        /// settings entry counts as unused.
        /// </summary>
        private bool DoesRoleHaveSettings(object role)
        {
            // With no selected style set, nothing is marked as used.
            StyleSetSettings styleSet = AppStylistSupport.SelectedStyleSet;
            if ( styleSet == null)
                return false;

            // The kind of role decides which settings collection is searched. In each case the
            // role's name is the key.
            RoleExplorerContext context = this.GetContext(role);

            switch (context)
            {
                case RoleExplorerContext.UIRole:
                    RoleNode uiRoleNode = role as RoleNode;
                    StyleSettings roleSettings = styleSet.RoleStyles.GetStyle(uiRoleNode.Name, false);
                    if (roleSettings != null)
                        return roleSettings.ShouldSerialize ();
                    return false;

                case RoleExplorerContext.ComponentRole:
                    ComponentRoleInfo componentInfo = role as ComponentRoleInfo;
                    ComponentStyleSettings compSettings = styleSet.ComponentStyles.GetComponentStyle(componentInfo.Name, false);
                    if ( compSettings != null)
                        return compSettings.ShouldSerialize();
                    return false;

                // A style set node is marked when the style set as a whole has anything to
                // serialize.
                case RoleExplorerContext.StyleSet:
                    return styleSet.ShouldSerialize();

                case RoleExplorerContext.SharedObjectRole:
                    SharedObjectInfo roleSoInfo = role as SharedObjectInfo;
                    SharedObjectSettings soSettings = styleSet.SharedObjects.GetSharedObject(roleSoInfo.Name, false);
                    if (soSettings != null)
                        return soSettings.ShouldSerialize();
                    return false;

                // Resources, grouping keys and unknown tags fall through to the final return false
                // and stay non-bold.
                case RoleExplorerContext.Resource:
                    break;

                case RoleExplorerContext.None:
                    break;

                case RoleExplorerContext.Unknown:
                    break;
            }

            return false;
        }
        #endregion HighlightUsedRoles

        #region HighlightApplicableComponentRoles

        #region InitializeNodeAppearances
        /// <summary>
        /// Starts at the tree root, so the three group roots and the grouping nodes also get a
        /// chance at their own images.
        /// </summary>
        private void InitializeNodeAppearances()
        {
            InitializeNodeAppearances(this.treRoles.Nodes);
        }

        private void InitializeNodeAppearances(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                InitializeNodeAppearance(node);
                InitializeNodeAppearances(node.Nodes);
            }
        }

        /// <summary>
        /// Role nodes are added with a null key, so their image is chosen from the tag alone.
        /// Grouping nodes pass their key.
        /// </summary>
        private void InitializeNodeAppearance(UltraTreeNode node)
        {
            Image image = GetRoleImage(node.Tag, node.Key);

            // When there is no specific image, the node keeps the image from its level's default
            // appearance. For UI roles that is the generic node image.
            if (image != null)
                node.Override.NodeAppearance.Image = image;
        }
        #endregion InitializeNodeAppearances

        #region IsUIRoleValidForCurrentStyleSet
        /// <summary>
        /// A UI role is valid when some component in the cached style set list uses it, either
        /// directly or through a shared object. With no list, every role is valid.
        /// </summary>
        private bool IsUIRoleValidForCurrentStyleSet(RoleNode roleNode)
        {
            if (ComponentRolesForCurrentStyleSet == null)
                // Never a valid stylesheet defined 
                return true;

            foreach (ComponentRoleInfo componentInfo in ComponentRolesForCurrentStyleSet)
            {
                RoleComponentUsage usage = this.IsRoleUsedByComponent(componentInfo, roleNode);

                switch (usage)
                {
                    case RoleComponentUsage.RoleIsNotUsedByComponent:
                        break;
                    case RoleComponentUsage.RoleIsUsedByComponent:
                    case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                        return true;
                }
            }

            return false;
        }
        #endregion IsUIRoleValidForCurrentStyleSet

        #endregion HighlightApplicableComponentRoles

        #region PopulateFilterList
        /// <summary>
        /// Rebuilds the filter combo with "Show All" followed by the library's components that the
        /// current style set allows. Without a library, the combo is left empty.
        /// </summary>
        private void PopulateFilterList()
        {
            cboFilter.Items.Clear();

            if (ApplicationStyleLibrary == null)
                return;
            
            // "Show All" goes in first so index 0 always means "no filter"; SelectXxxRole and the
            // line below depend on that.
            this.cboFilter.Items.Add(ShowAllItemKey, LocalizedStrings.RoleFilterShowAll);

            // Populate it with the list of component types.
            foreach (ComponentRoleInfo componentInfo in this.ApplicationStyleLibrary.ComponentRoles)
            {
                string strName = componentInfo.Name;

                // Components excluded by the style set get no item, so FilterBy cannot select
                // them.
                if ( IsComponentRoleValidForCurrentStyleSet(strName))
                {
                    ValueListItem valListItemInfo = this.cboFilter.Items.Add(componentInfo, strName);
                    // Each item shows the same image as the component's node in the tree.
                    valListItemInfo.Appearance.Image = GetRoleImage(componentInfo, strName);
                }
            }
            
            // Selecting index 0 raises ValueChanged, which applies the filter straight away.
            this.cboFilter.SelectedIndex = 0;
        }
        #endregion PopulateFilterList

        /// <summary>
        /// Linear search by name. An empty array gives false.
        /// </summary>
        private bool IsComponentRoleInList(ComponentRoleInfo[] componentRoles, string componentRoleName)
        {
            foreach (ComponentRoleInfo componentInfo in componentRoles)
            {
                if (componentInfo.Name == componentRoleName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This is the component-level check used by the filter list, the used-by list and
        /// SelectComponentRole.
        /// </summary>
        private bool IsComponentRoleValidForCurrentStyleSet(string componentRoleName)
        {
            if (ComponentRolesForCurrentStyleSet == null)
                // Never a valid stylesheet defined 
                return true;

            return IsComponentRoleInList(ComponentRolesForCurrentStyleSet, componentRoleName);
        }

        #region PopulateRoles

        /// <summary>
        /// Rebuilds the whole tree for the current library. The order is groups, filter list,
        /// used-by pane and images, then bolding in the finally block. A null library leaves the
        /// tree empty.
        /// </summary>
        private void PopulateRoles()
        {
            treRoles.BeginUpdate();
            try
            {
                // The selection is cleared before the nodes are removed.
                treRoles.SelectedNodes.Clear();
                treRoles.Nodes.Clear();
                // Dropped so the lazy UiRoleNodeDefaultAppearance getter builds a new appearance
                // for the new tree.
                uiRoleNodeDefaultAppearance = null;

                if (this.ApplicationStyleLibrary != null)
                {
                    // The three group roots get fixed keys and no Tag. Selecting one passes a null
                    // Tag to SelectedObject.
                    uiRolesNode = treRoles.Nodes.Add("UIRoles", LocalizedStrings.UIRolesNodeText);
                    uiRolesNode.Nodes.Override.NodeAppearance = UiRoleNodeDefaultAppearance;

                    componentRolesNode = treRoles.Nodes.Add("ComponentRoles", LocalizedStrings.ComponentRolesNodeText);
                    sharedObjectRolesNode = treRoles.Nodes.Add("SharedObjectRoles", LocalizedStrings.SharedObjectRolesNodeText);

                    PopulateRoles(uiRolesNode.Nodes, ApplicationStyleLibrary.RootRoles);
                    PopulateRoles(componentRolesNode.Nodes, ApplicationStyleLibrary.ComponentRoles);
                    PopulateRoles(sharedObjectRolesNode.Nodes, ApplicationStyleLibrary.SharedObjects);

                    PopulateFilterList();
                    // Items can be empty when no library is set, since PopulateFilterList returns
                    // before adding "Show All".
                    if (cboFilter.Items.Count > 0)
                    {
                        // Turns off image scaling and fixes the item height at 16 pixels for the
                        // combo's drop-down list.
                        ValueList vList = cboFilter.Items[0].ValueList;
                        vList.ScaleItemImage = Infragistics.Win.ScaleImage.Never;
                        vList.ItemHeight = 16;
                    }
                    
                    // Must come after the three groups are filled and the filter list built, since
                    // the used-by list reads the library and the style set's component list.
                    UpdateRoleInfo();
                    // Per-node images are applied last, over the generic default appearance
                    // already set on the UI role levels.
                    InitializeNodeAppearances();
                }
            }
            finally
            {
                // Set in finally so later lookups run even with no library loaded;
                // HighlightUsedRoles then walks the group nodes, which are only created when a
                // library is present.
                hasPopulated = true;
                HighlightUsedRoles();
                treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Recursively mirrors the library's RoleNode hierarchy. Each tree node's Tag is the
        /// RoleNode, and its text is the role's name.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, RoleNodeCollection roleNodes)
        {
            foreach (RoleNode roleNode in roleNodes)
            {
                // A null key means nodes are found by Tag or name, never by key.
                UltraTreeNode treeNode = treeNodes.Add(null, roleNode.Name);
                treeNode.Tag = roleNode;
                // Expands only the first level of UI roles, just under the "UIRoles" root.
                if ( treeNode.Level == 1)
                    treeNode.Expanded = true;
                // The recursion runs for every role, so nodes at every depth are created. A role
                // with no children adds an empty level that receives no default appearance.
                PopulateRoles(treeNode.Nodes, roleNode.Nodes);
            }
            // Every non-empty level gets the shared default appearance, so each UI role node shows
            // the generic image unless InitializeNodeAppearance gives it its own.
            if ( treeNodes.Count > 0 )
                treeNodes.Override.NodeAppearance = UiRoleNodeDefaultAppearance;
        }

        /// <summary>
        /// Adds the three grouping nodes and sorts the components into two of them. The "all
        /// components" node gets no children here; it only serves as a selectable node that can be
        /// found by its key.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, ComponentRoleInfoCollection componeRoleNodes)
        {
            UltraTreeNode subNode = null;

            // Grouping nodes carry their key string as Tag so FindTreeNode and GetContext can tell
            // them apart from role objects.
            UltraTreeNode rootNode = treeNodes.Add(AllComponentsNodeKey, LocalizedStrings.AllComponentsNodeText);
            rootNode.Tag = AllComponentsNodeKey;

            UltraTreeNode inboxComponentsNode = treeNodes.Add(InboxComponentsNodeKey, LocalizedStrings.InboxComponentsNodeText);
            inboxComponentsNode.Tag = InboxComponentsNodeKey;
            
            UltraTreeNode infragisticsComponentsNode = treeNodes.Add(InfragisticsComponentsNodeKey, LocalizedStrings.InfragisticsComponentsNodeText);
            infragisticsComponentsNode.Tag = InfragisticsComponentsNodeKey;

            foreach (ComponentRoleInfo componentRoleInfo in componeRoleNodes)
            {
                // Components are split by the start of their assembly-qualified type name:
                // "Infragistics" goes to the Infragistics group, anything else to the inbox group.
                if (componentRoleInfo.Type.AssemblyQualifiedName.StartsWith("Infragistics"))
                    subNode = infragisticsComponentsNode.Nodes.Add(null, componentRoleInfo.Name);
                else
                    subNode = inboxComponentsNode.Nodes.Add(null, componentRoleInfo.Name);

                // The tag is the component's info object, which lets the filter, search and
                // used-by code recognise the node as a component role.
                subNode.Tag = componentRoleInfo;               
            }
        }

        /// <summary>
        /// Shared objects form a flat list with no nesting. Each node's Tag is the
        /// SharedObjectInfo.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, SharedObjectInfoCollection sharedObjectInfoNodes)
        {
            foreach (SharedObjectInfo soInfo in sharedObjectInfoNodes)
            {
                UltraTreeNode treeNode = treeNodes.Add(null, soInfo.Name);
                treeNode.Tag = soInfo;
            }
        }
        #endregion PopulateRoles

        #region PopulateUsedByList
        /// <summary>
        /// Refills the used-by pane for the current selection. Each entry's Tag is a component or
        /// shared object, which the link click handler uses to jump to that role.
        /// </summary>
        internal void PopulateUsedByList()
        {
            UltraTreeNode newUsedByNode = null;

            treUsedBy.Nodes.Clear();

            RoleExplorerContext context = this.GetCurrentContext();

            switch (context)
            {
                case RoleExplorerContext.UIRole:
                    RoleNode uiRoleInfo = (RoleNode) this.SelectedObject;
                    PopulateUsedByList(uiRoleInfo);
                    break;

                case RoleExplorerContext.ComponentRole:
                    ComponentRoleInfo componentInfo = (ComponentRoleInfo) this.SelectedObject;
                    // A component role lists only itself, so its link simply reselects the same
                    // component.
                    newUsedByNode = treUsedBy.Nodes.Add(null, componentInfo.Name);
                    newUsedByNode.Tag = componentInfo;
                    break;

                // For the style set context every component in the library is listed, with no
                // style set filter.
                case RoleExplorerContext.StyleSet:
                    foreach (ComponentRoleInfo compInfo in this.ApplicationStyleLibrary.ComponentRoles)
                    {
                        newUsedByNode = treUsedBy.Nodes.Add(null, compInfo.Name);
                        newUsedByNode.Tag = compInfo;
                    }
                    break;
                case RoleExplorerContext.SharedObjectRole:
                    SharedObjectInfo sharedObjectInfo = (SharedObjectInfo) this.SelectedObject;
                    PopulateUsedByList(sharedObjectInfo);
                    break;

                case RoleExplorerContext.Resource:
                    break;

                case RoleExplorerContext.None:
                    break;

                case RoleExplorerContext.Unknown:
                    break;
            }
        }

        /// <summary>
        /// Lists the components that the current style set allows and whose SharedObjects
        /// collection holds this exact instance.
        /// </summary>
        private void PopulateUsedByList(SharedObjectInfo sharedObjectInfo)
        {

            foreach (ComponentRoleInfo componentInfo in this.ApplicationStyleLibrary.ComponentRoles)
            {
                if (    IsComponentRoleValidForCurrentStyleSet(componentInfo.Name) 
                     && componentInfo.SharedObjects.Contains(sharedObjectInfo) )
                {
                    UltraTreeNode newNode = treUsedBy.Nodes.Add(null, componentInfo.Name);
                    newNode.Tag = componentInfo;
                }
            }
        }

        private void PopulateUsedByList(RoleNode roleNode)
        {
            // For example, if the role-controls table lists components A and B for the role and
            // the style set includes only A, only A is shown.
            ArrayList list = GetSupportedComponentsList(roleNode);
            if (list != null && list.Count > 0)
            {
                foreach (ComponentRoleInfo componentInfo in this.ApplicationStyleLibrary.ComponentRoles)
                {
                    string strName = componentInfo.Name;
                    // Only components valid for the current style set are listed; shared objects
                    // are listed whatever the style set.
                    if (    IsComponentRoleValidForCurrentStyleSet(strName) 
                         && list.Contains(strName) )
                    {
                        UltraTreeNode newNode = treUsedBy.Nodes.Add(null, componentInfo.Name);
                        newNode.Tag = componentInfo;
                    }
                }
            }

            // The second table maps the role name to shared object names. Any matching shared
            // objects are added after the components.
            list = GetSupportedSharedObjectsList(roleNode);
            if (list != null && list.Count > 0)
            {
                foreach (SharedObjectInfo soInfo in this.ApplicationStyleLibrary.SharedObjects)
                {
                    string strName = soInfo.Name;
                    if ( list.Contains(strName))
                    {
                        UltraTreeNode newNode = treUsedBy.Nodes.Add(null, soInfo.Name);
                        newNode.Tag = soInfo;
                    }
                }
            }
        }
        #endregion PopulateUsedByList

        /// <summary>
        /// The combo value is the "Show All" key string or a component info object; the
        /// shared-object branch applies only if such an item is present. Any other value, such as
        /// null when the combo is empty, leaves visibility unchanged.
        /// </summary>
        private void RefreshFilter()
        {
            Infragistics.Win.UltraWinEditors.UltraComboEditor editor = cboFilter;
            object filterObj = editor.Value;
            
            if (filterObj is String && ((string)filterObj) == RoleTree.ShowAllItemKey)
                ClearFilter();
            else if (filterObj is ComponentRoleInfo)
                FilterTree((ComponentRoleInfo)filterObj);
            else if (filterObj is SharedObjectInfo)
                FilterTree((SharedObjectInfo)filterObj);
        }

        #region RefreshFilterList
        internal void RefreshFilterList()
        {
            // Clears the cached component list so the getter reloads it for the style set selected
            // now; the filter list and tree visibility are then rebuilt from it.
            componentRolesForCurrentStyleSet = null;
            PopulateFilterList();
            RefreshFilter();
        }
        #endregion RefreshFilterList

        #region ResetRole
        /// <summary>
        /// Used by the "Reset Role" menu command. It resets only the selected node's role, without
        /// its descendants.
        /// </summary>
        internal void ResetRole()
        {
            ResetRole(false);
        }

        /// <summary>
        /// Does nothing when no node is selected. Otherwise it passes the selected node's Tag on.
        /// </summary>
        private void ResetRole(bool recursive)
        {
            if (treRoles.SelectedNodes.Count == 0)
                return;

            UltraTreeNode node = treRoles.SelectedNodes[0];

            ResetRole(node.Tag, recursive);
        }

        /// <summary>
        /// Only UI roles can be reset; other contexts do nothing, which fits the context menu being
        /// cancelled for them.
        /// </summary>
        private void ResetRole(object role, bool recursive)
        {
            RoleExplorerContext context = GetContext(role);

            switch (context)
            {
                case RoleExplorerContext.UIRole:
                    RoleNode roleNode = role as RoleNode;
                    // The reset itself, including descendants when recursive is true, is done by
                    // AppStylistSupport.
                    AppStylistSupport.ResetUIRole(roleNode, recursive);
                    break;

                case RoleExplorerContext.ComponentRole:
                    break;

                case RoleExplorerContext.StyleSet:
                    break;

                case RoleExplorerContext.SharedObjectRole:
                    break;

                case RoleExplorerContext.Resource:
                    break;

                case RoleExplorerContext.None:
                    break;

                case RoleExplorerContext.Unknown:
                    break;
            }
        }
        #endregion ResetRole

        /// <summary>
        /// Default overload, which raises RoleSelected when the selection actually changes.
        /// </summary>
        internal void SetSelectedObject(object newSelectedObject)
        {
            SetSelectedObject(newSelectedObject, true);
        }

        internal void SetSelectedObject(object newSelectedObject, bool fireRoleSelected)
        {
            // Reselecting the current object only scrolls its node into view; it skips the used-by
            // rebuild and RoleSelected.
            if (this.selectedObject == newSelectedObject)
            {
                if ( this.treRoles.SelectedNodes.Count > 0 )
                    treRoles.SelectedNodes[0].BringIntoView();
                return;
            }

            // AfterSelect is muted while selecting programmatically, because its handler sets
            // SelectedObject, which calls back into this method; the finally re-enables it on
            // every path, including the early return when no node matches.
            treRoles.EventManager.SetEnabled(TreeEventIds.AfterSelect, false);
            try
            {
                // A null object clears both the field and the tree selection, then still refreshes
                // the used-by list and raises the event.
                if (newSelectedObject == null)
                {
                    selectedObject = newSelectedObject;
                    treRoles.SelectedNodes.Clear();
                }
                else
                {
                    UltraTreeNode node = FindTreeNode(newSelectedObject);
                    if (node != null)
                    {
                        selectedObject = newSelectedObject;
                        // A node that is already selected, for example after a user click, is not
                        // reselected or scrolled.
                        if (node.Selected == false)
                        {
                            treRoles.ActiveNode = node;
                            node.Selected = true;
                            node.BringIntoView();
                        }
                    }
                    else
                        return;
                }
                // The used-by pane is rebuilt before RoleSelected, so listeners see it up to date.
                UpdateRoleInfo();
                if (fireRoleSelected)
                    OnRoleSelected();
            }
            finally
            {
                treRoles.EventManager.SetEnabled(TreeEventIds.AfterSelect, true);
            }
        }

        #region SelectComponentRole
        /// <summary>
        /// Returns true only when the component's node is found and selected. It returns false
        /// before population, for unknown names, and when the style set excludes the component.
        /// </summary>
        internal bool SelectComponentRole(string name)
        {
            if (!hasPopulated)
                return false;

            UltraTreeNode node = FindComponentRoleNode(name);
            if (node == null)
                return false;

            // A hidden node is shown again by resetting the filter to "Show All" (index 0), unless
            // the style set excludes the component; then the user gets a message and nothing is
            // selected.
            if (node.Visible == false)
            {
                // Check to see if the current Style Set contains this Component role. If it doesn't we need to 
                // tell the user and clear the filter list.
                string strCaption = null, strText = null;

                // The message names the component and is shown through the support's message box
                // manager. The finally block disposes the info object even if showing it throws.
                if ( !this.IsComponentRoleValidForCurrentStyleSet(name))
                {

                    strCaption = LocalizedStrings.MessageRoleNotValidForCurrentStyleSetTitle;
                    strText = String.Format(LocalizedStrings.MessageRoleNotValidForCurrentStyleSetText, name);
                    Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo msgInfo = new Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo();
                    try
                    {
                        msgInfo.Owner = this;
                        msgInfo.Text = strText;
                        msgInfo.Caption = strCaption;
                        msgInfo.Buttons = System.Windows.Forms.MessageBoxButtons.OK;
                        AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(msgInfo);
                    }
                    finally
                    {
                        if (msgInfo != null)
                            ((IDisposable)msgInfo).Dispose();
                    }

                    return false;
                }
                // Set the filter to show all options.
                cboFilter.SelectedIndex = 0;
            }

            // Changing the filter to index 0 above raises ValueChanged, which runs ClearFilter, so
            // the node is visible again before it is selected.
            SetSelectedObject(node.Tag);

            return true;
        }
        #endregion SelectComponentRole

        /// <summary>
        /// Delegates with RoleState.Normal.
        /// </summary>
        internal bool SelectUIRole(string name)
        {
            return SelectUIRole(name, RoleState.Normal);
        }

        /// <summary>
        /// Follows the same steps as SelectComponentRole. The only difference is that validity is
        /// judged by IsUIRoleValidForCurrentStyleSet, which also counts use through a component's
        /// shared objects.
        /// </summary>
        internal bool SelectUIRole(string name, RoleState roleState)
        {
            if (!hasPopulated)
                return false;

            UltraTreeNode node = FindUIRoleNode(name);
            if (node == null)
                return false;

            if (node.Visible == false)
            {
                // Check to see if the current Style Set contains this UI role. If it doesn't we need to 
                // tell the user and clear the filter list.
                string strCaption = null, strText = null;
                // The message box is shown only when no component of the style set reaches the
                // role. A role that is merely filtered out just resets the filter.
                if ( !this.IsUIRoleValidForCurrentStyleSet(node.Tag as RoleNode))
                {
                    strCaption = LocalizedStrings.MessageRoleNotValidForCurrentStyleSetTitle;
                    strText = String.Format(LocalizedStrings.MessageRoleNotValidForCurrentStyleSetText, name);
                    Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo msgInfo = new Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo();
                    try
                    {
                        msgInfo.Owner = this;
                        msgInfo.Text = strText;
                        msgInfo.Caption = strCaption;
                        msgInfo.Buttons = System.Windows.Forms.MessageBoxButtons.OK;
                        AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(msgInfo);
                    }
                    finally
                    {
                        if (msgInfo != null)
                            ((IDisposable)msgInfo).Dispose();
                    }

                    return false;
                }

                // Set the filter to show all options.
                cboFilter.SelectedIndex = 0;
            }

            SetSelectedObject(node.Tag);

            return true;
        }

        /// <summary>
        /// Returns false before population or for an unknown name. Otherwise the shared object is
        /// selected and true is returned.
        /// </summary>
        internal bool SelectSharedObjectRole(string name)
        {
            if (!hasPopulated)
                return false;

            UltraTreeNode node = FindSharedObjectNode(name);
            if (node == null)
                return false;

            // Shared objects skip the style set check and only clear the filter; a node hidden for
            // the style set stays hidden but is still selected.
            if (node.Visible == false)
            {
                // Set the filter to show all options.
                cboFilter.SelectedIndex = 0;
            }

            SetSelectedObject(node.Tag);

            return true;
        }

        /// <summary>
        /// Refreshing role info currently means only rebuilding the used-by pane.
        /// </summary>
        private void UpdateRoleInfo()
        {
            PopulateUsedByList();
        }

        #region UpdateUsedStateOfSelectedRoleNode
        /// <summary>
        /// Re-evaluates the bold state of the selected node alone, for use after that role's
        /// settings change. It does nothing when nothing is selected.
        /// </summary>
        internal void UpdateUsedStateOfSelectedRoleNode()
        {
            UltraTreeNode node = null;
            if ( treRoles.SelectedNodes.Count > 0 )
                node= treRoles.SelectedNodes[0];
            if (node == null)
                return;
            HighlightUsedRoles(node);
        }
        #endregion UpdateUsedStateOfSelectedRoleNode

        internal ApplicationStyleLibrary ApplicationStyleLibrary
        {
            get { return applicationStyleLibrary; }
            set
            {
                // Setting the same library again is skipped so the tree and selection are not
                // rebuilt for nothing.
                if ( this.applicationStyleLibrary  == value)
                    return;
                this.applicationStyleLibrary = value;
                // Rebuilding also rebuilds the filter list and bolding. A null library leaves an
                // empty tree.
                this.PopulateRoles();
            }
        }

        /// <summary>
        /// Lazily cached list of components for the selected style set. Null when AppStylistSupport
        /// is missing or the lookup gives null, and callers treat null as "every role is valid".
        /// </summary>
        private ComponentRoleInfo[] ComponentRolesForCurrentStyleSet
        {
            get
            {
                // The list is loaded only when AppStylistSupport exists. A null result is not
                // cached as a value, so it is fetched again on the next read.
                if ( componentRolesForCurrentStyleSet == null 
                     && this.AppStylistSupport != null)
                    componentRolesForCurrentStyleSet = GetComponentRolesForStyleSet(this.AppStylistSupport.SelectedStyleSet);
                return componentRolesForCurrentStyleSet;
            }
        }

        

        /// <summary>
        /// The setter always raises RoleSelected on a change. Use SetSelectedObject with false to
        /// select without raising the event.
        /// </summary>
        internal object SelectedObject
        {
            set { SetSelectedObject(value); }
            get { return this.selectedObject; } 
        }

        /// <summary>
        /// Lazily builds the appearance carrying the generic node image, and reuses it until
        /// PopulateRoles resets it.
        /// </summary>
        private Appearance UiRoleNodeDefaultAppearance
        {
            get 
            {
                if ( this.uiRoleNodeDefaultAppearance == null)
                {
                    uiRoleNodeDefaultAppearance = new Appearance();
                    uiRoleNodeDefaultAppearance.Image = Utils.GetImage(EnumImage.GenericNode);
                }
                return uiRoleNodeDefaultAppearance;
            }
        }

        /// <summary>
        /// Re-points every node's Tag, starting at the tree root, at the object with the same name
        /// in the current library. This keeps the tree usable when that library holds new objects
        /// under the same names, without rebuilding nodes.
        /// </summary>
        internal void UpdateReferences()
        {
            UpdateReferences(this.treRoles.Nodes);
        }

        /// <summary>
        /// Re-points each node's Tag at the object with the same name or key in the current
        /// library, and refreshes selectedObject from the selected node. Child nodes are walked
        /// after their parent, so each parent's Tag is already current.
        /// </summary>
        private void UpdateReferences(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                RoleExplorerContext context = GetContext(node.Tag);
                switch (context)
                {
                    case RoleExplorerContext.UIRole:
                        RoleNode roleNode = (RoleNode)node.Tag;
                        UpdateReference(node, roleNode);
                        break;

                    case RoleExplorerContext.ComponentRole:
                        ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo) node.Tag;
                        UpdateReference(node, componentRoleInfo);
                        break;

                    // A StyleSet context is re-pointed by key only when the Tag really is a
                    // StyleSetSettings.
                    case RoleExplorerContext.StyleSet:
                        StyleSetSettings styleSetSettings = node.Tag as StyleSetSettings;
                        if (styleSetSettings != null)
                            UpdateReference(node, styleSetSettings);
                        break;

                    case RoleExplorerContext.SharedObjectRole:
                        SharedObjectInfo sharedObjectInfo = (SharedObjectInfo) node.Tag;
                        UpdateReference(node, sharedObjectInfo);
                        break;

                    case RoleExplorerContext.Resource:
                        break;

                    case RoleExplorerContext.None:
                        break;

                    case RoleExplorerContext.Unknown:
                        break;
                }
                // The selection field follows the re-pointed tag directly, without going through
                // SetSelectedObject or raising events.
                if (node.Selected)
                    selectedObject = node.Tag;
                UpdateReferences(node.Nodes);
            }
        }

        /// <summary>
        /// For example, role B under role A is looked up as A.Nodes["B"]. A role directly under the
        /// "UIRoles" root, whose Tag is null, is looked up as RootRoles["B"].
        /// </summary>
        private void UpdateReference(UltraTreeNode node, RoleNode roleNode)
        {
            UltraTreeNode parentNode = node.Parent;
            // A top-level UI role, or one whose parent tag is not a RoleNode, is looked up in
            // RootRoles; otherwise it is looked up in its parent's child roles.
            RoleNodeCollection nodes = ApplicationStyleLibrary.RootRoles;
            if (parentNode != null)
            {
                RoleNode parentRoleNode = parentNode.Tag as RoleNode;
                if (parentRoleNode != null)
                    nodes = parentRoleNode.Nodes;
            }
            node.Tag = nodes[roleNode.Name];
        }

        /// <summary>
        /// Component and shared object lookups go by name against the library's flat collections.
        /// </summary>
        private void UpdateReference(UltraTreeNode node, ComponentRoleInfo componentRoleInfo)
        {
            node.Tag = ApplicationStyleLibrary.ComponentRoles[componentRoleInfo.Name];
        }

        private void UpdateReference(UltraTreeNode node, SharedObjectInfo sharedObjectInfo)
        {
            node.Tag = ApplicationStyleLibrary.SharedObjects[sharedObjectInfo.Name];
        }

        /// <summary>
        /// Style sets are re-pointed by Key rather than by name.
        /// </summary>
        private void UpdateReference(UltraTreeNode node, StyleSetSettings styleSetSettings)
        {
            node.Tag = ApplicationStyleLibrary.StyleSets[styleSetSettings.Key];
        }

        /// <summary>
        /// Points F1 help at the help file that the new support object names.
        /// </summary>
        internal override void OnAppStylistSupportChanged()
        {
            helpProvider1.HelpNamespace = AppStylistSupport.HelpFileName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Placed after the label at run time because the label sizes itself to its (possibly
            // localized) text; 4 pixels gap on each side.
            this.cboFilter.Left = this.lblFilterByControl.Right + 4;
            // For example, if the label's right edge is at 106, the combo starts at 110; with a
            // panel width of 264, the combo becomes 264 - (110 + 4) = 150 pixels wide.
            this.cboFilter.Width = pnlFilter.Width - (this.cboFilter.Left + 4);
        }

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();

            // The tool keys "ResetRole" and "ResetRoleRecursive" must match the ones used in
            // InitializeComponent and the ToolClick handler.
            this.grpUsedBy.Text = Shared.SR.GetString("RoleTree_UsedByList_Title");
            this.ultraToolbarsManager1.Tools["ResetRole"].SharedProps.Caption = Shared.SR.GetString("RoleTree_ContextMenuItem_ResetRole");
            this.ultraToolbarsManager1.Tools["ResetRoleRecursive"].SharedProps.Caption = Shared.SR.GetString("RoleTree_ContextMenuItem_ResetRoleAndDescendants");
            this.lblFilterByControl.Text = Shared.SR.GetString("RoleTree_FilterByControl_Label");
        }
        #region Events
        /// <summary>
        /// Raised by SetSelectedObject after a selection change when fireRoleSelected is true,
        /// including when the selection is cleared.
        /// </summary>
        internal event EventHandler RoleSelected;

        /// <summary>
        /// Raises RoleSelected with empty arguments when at least one handler is attached.
        /// </summary>
        protected virtual void OnRoleSelected()
        {
            if (RoleSelected != null)
                RoleSelected(this, EventArgs.Empty);
        }
        #endregion Events

        #region Event Handlers

        #region treRoles_AfterSelect
        private void treRoles_AfterSelect(object sender, SelectEventArgs e)
        {
            // An empty selection clears SelectedObject, which also clears the selection and the
            // used-by list.
            if (e.NewSelections.Count == 0)
            {
                this.SelectedObject = null;
                return;
            }

            // The first new selection's Tag becomes the selected object. Group roots carry a null
            // Tag, so selecting one goes through the same path as clearing.
            this.SelectedObject = e.NewSelections[0].Tag;
        }
        #endregion treRoles_AfterSelect

        #region cboFilter_ValueChanged
        /// <summary>
        /// Every combo change, whether from the user or from code that sets SelectedIndex,
        /// reapplies the filter at once.
        /// </summary>
        private void cboFilter_ValueChanged(object sender, EventArgs e)
        {
            RefreshFilter();
        }
        #endregion cboFilter_ValueChanged

        #region formattedLinkEditor_LinkClicked
        private void formattedLinkEditor_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            // Stops the label from opening its value as a URL; the click selects the linked
            // component or shared object role in the tree.
            e.OpenLink = false;

            // The link's context is expected to be the used-by node. Without a node or a tag, the
            // click does nothing.
            UltraTreeNode node = e.Context as UltraTreeNode;
            if (node == null || node.Tag == null)
                return;

            if (node.Tag is ComponentRoleInfo)
            {
                ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo) node.Tag;
                // Selecting by name, not by the tag object, lets SelectComponentRole handle a node
                // that the filter has hidden.
                SelectComponentRole(componentRoleInfo.Name);
            }
            else if (node.Tag is SharedObjectInfo)
            {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo) node.Tag;
                SelectSharedObjectRole(sharedObjectInfo.Name);
            }
        }
        #endregion formattedLinkEditor_LinkClicked

        private void ultraToolbarsManager1_BeforeToolDropdown(
            object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
        {
            // The context menu only opens for a selected UI role node; everything else cancels it.
            if (treRoles.SelectedNodes.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            // Only the first selected node is considered, since the tree allows single selection.
            UltraTreeNode node = treRoles.SelectedNodes[0];

            RoleExplorerContext context = GetContext(node.Tag);

            switch (context)
            {
                case RoleExplorerContext.UIRole:
                    break;

                case RoleExplorerContext.ComponentRole:
                    e.Cancel = true;
                    break;

                case RoleExplorerContext.StyleSet:
                    e.Cancel = true;
                    break;

                case RoleExplorerContext.SharedObjectRole:
                    e.Cancel = true;
                    break;

                case RoleExplorerContext.Resource:
                    e.Cancel = true;
                    break;

                case RoleExplorerContext.None:
                    e.Cancel = true;
                    break;

                case RoleExplorerContext.Unknown:
                    e.Cancel = true;
                    break;
            }
        }

        private void treRoles_MouseDown(object sender, MouseEventArgs e)
        {
            // The handler is attached only to treRoles, so the sender is always an UltraTree here.
            UltraTree tree = sender as UltraTree;

            // Right-click selects the node under the cursor first, so the context menu and reset
            // act on the node that was clicked.
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking empty space selects nothing, and the previous selection stays.
                UltraTreeNode node = tree.GetNodeFromPoint(e.X, e.Y);
                if (node != null)
                    node.Selected = true;
            }
        }

        #region ultraToolbarsManager1_ToolClick
        /// <summary>
        /// The keys match the button tools created in InitializeComponent. "ResetRoleRecursive"
        /// resets the selected role together with its descendants.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ResetRole":
                    ResetRole();
                    break;
                case "ResetRoleRecursive":
                    ResetRole(true);
                    break;
            }
        }
        #endregion ultraToolbarsManager1_ToolClick
        #endregion Event Handlers
    }
}
