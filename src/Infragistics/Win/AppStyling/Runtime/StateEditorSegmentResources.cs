/*
 * Shows and edits the ordered list of resources assigned to the state being edited in a fixed-size
 * panel. The panel has a toolbar for adding, removing and reordering resources, a context menu
 * whose edit command selects the resource in the role explorer, and a convert button. Every change
 * goes through AppStylistSupport and is followed by RefreshResourceList, which rebuilds the list
 * view from State.Resources and keeps the selection. The Add Resource dropdown is rebuilt lazily.
 * It is rebuilt only when ResourcesListDirty reports that the local version number differs from
 * the support object's ResourcesListVersion. It lists the library's resources sorted and minus
 * those already on the state.
 */
namespace Infragistics.Win.AppStyling.Runtime
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.Misc;

    using BeforeToolDropdownEventArgs = Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs;
    using ToolClickEventArgs = Infragistics.Win.UltraWinToolbars.ToolClickEventArgs;
    using UltraListView = Infragistics.Win.UltraWinListView.UltraListView;
    using UltraListViewItem = Infragistics.Win.UltraWinListView.UltraListViewItem;
    using UltraListViewStyle = Infragistics.Win.UltraWinListView.UltraListViewStyle;
    using UltraListViewItemsCollection = Infragistics.Win.UltraWinListView.UltraListViewItemsCollection;
    using UltraListViewItemEnumerator = Infragistics.Win.UltraWinListView.UltraListViewStateSpecificItemsCollectionBase.UltraListViewItemEnumerator;

    /// <summary>
    /// Implements the resources tools chunk.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The '<b>Resources</b>' chunk contains the list of resources that are assigned to the <see cref="Role"/> being edited. From this chunk
    /// you can can add/remove resources to/from the list.
    /// </para>
    /// </remarks>
    /// <seealso cref="ResourceSettings"/>
    /// <seealso cref="StateEditorSegmentResources"/>
    /// <seealso cref="Infragistics.Win.AppStyling.Role.Resources"/>
    internal class StateEditorSegmentResources : StateEditorSegmentBase
    {
        #region Private Members

        private IContainer components;
        private UltraToolbarsManager ultraToolbarsManager1;
        private Panel StateEditorSegmentBase_Fill_Panel;
        private UltraToolbarsDockArea _StateEditorSegmentBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _StateEditorSegmentBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _StateEditorSegmentBase_Toolbars_Dock_Area_Top;
        private UltraListView lvResources;
        private UltraButton btnConvertToResource;
		private Panel pnlConvert;
        private HelpProvider helpProvider1;
        private InboxControlStyler inboxControlStyler1;
        private UltraToolbarsDockArea _StateEditorSegmentBase_Toolbars_Dock_Area_Bottom;
		private Bitmap listViewAppearancePreviewPlaceholderImage;
		private ResourcePreviewDrawFilterForToolbars resourcePreviewDrawFilterForToolbars;
		private ResourcePreviewDrawFilterForListViews resourcePreviewDrawFilterForListViews;
		
		/// <summary>
		/// Snapshot of AppStylistSupport.ResourcesListVersion taken when the Add Resource menu was
		/// last built; only ResourcesListDirty reads or writes it.
		/// </summary>
		private int resourcesListVersion = int.MinValue;

        /// <summary>
        /// Orders the library resources before they are put in the Add Resource dropdown.
        /// </summary>
        private ResourceSettingsComparer resourceSettingsComparer = new ResourceSettingsComparer();

        #endregion Private Members

        #region Constructor

        internal StateEditorSegmentResources()
        {
            InitializeComponent();
            InitializeUI();
        }

        #endregion Constructor

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The container owns the toolbars manager and the control styler created with it in
            // InitializeComponent.
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Control Initialization Code

        /// <summary>
        /// Designer-style setup. Each tool is defined once in the manager's root Tools collection,
        /// and the toolbar and menus hold instances of it by key. The handlers are wired here, and
        /// ResourceContextMenu is attached to lvResources as its right-click menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            UltraToolbar ultraToolbar1 = new UltraToolbar("Main");
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("Add Resource");
            ButtonTool buttonTool40 = new ButtonTool("Remove Resource");
            ButtonTool buttonTool1 = new ButtonTool("Move Selected Resource(s) Up");
            ButtonTool buttonTool2 = new ButtonTool("Move Selected Resource(s) Down");
            ButtonTool buttonTool3 = new ButtonTool("Remove Resource");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StateEditorSegmentResources));
            ButtonTool buttonTool4 = new ButtonTool("Move Selected Resource(s) Up");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool5 = new ButtonTool("Move Selected Resource(s) Down");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            PopupMenuTool popupMenuTool2 = new PopupMenuTool("Add Resource");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            ListTool listTool3 = new ListTool("ResourcesList");
            ListTool listTool4 = new ListTool("ResourcesList");
            PopupMenuTool popupMenuTool3 = new PopupMenuTool("ResourceContextMenu");
            ButtonTool buttonTool6 = new ButtonTool("Edit Resource");
            ButtonTool buttonTool7 = new ButtonTool("Remove Resource");
            ButtonTool buttonTool8 = new ButtonTool("Edit Resource");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.lvResources = new Infragistics.Win.UltraWinListView.UltraListView();
            this.StateEditorSegmentBase_Fill_Panel = new System.Windows.Forms.Panel();
            this.pnlConvert = new System.Windows.Forms.Panel();
            this.btnConvertToResource = new Infragistics.Win.Misc.UltraButton();
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvResources)).BeginInit();
            this.StateEditorSegmentBase_Fill_Panel.SuspendLayout();
            this.pnlConvert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(233, 233, 235);
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            this.ultraToolbarsManager1.Appearance = appearance1;
            this.ultraToolbarsManager1.DesignerFlags = 1;
            appearance2.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(233, 233, 235);
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraToolbarsManager1.DockAreaAppearance = appearance2;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(24, 24);
            this.ultraToolbarsManager1.LockToolbars = true;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BorderColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraToolbarsManager1.MenuSettings.Appearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            appearance4.ForeColor = System.Drawing.Color.White;
            this.ultraToolbarsManager1.MenuSettings.HotTrackAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(238, 243, 246);
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.ultraToolbarsManager1.MenuSettings.IconAreaAppearance = appearance5;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool40,
            buttonTool1,
            buttonTool2});
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            ultraToolbar1.Text = "Main";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance23.Image = resources.GetObject("appearance6.Image");
            buttonTool3.SharedProps.AppearancesSmall.Appearance = appearance23;
            buttonTool3.SharedProps.Caption = "Remove Resource(s)";
            appearance24.Image = resources.GetObject("appearance7.Image");
            buttonTool4.SharedProps.AppearancesSmall.Appearance = appearance24;
            buttonTool4.SharedProps.Caption = "Move Selected Resource(s) Up";
            appearance25.Image = resources.GetObject("appearance8.Image");
            buttonTool5.SharedProps.AppearancesSmall.Appearance = appearance25;
            buttonTool5.SharedProps.Caption = "Move Selected Resource(s) Down";
            appearance26.Image = resources.GetObject("appearance9.Image");
            popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance26;
            popupMenuTool2.SharedProps.Caption = "Add Resource";
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool3});
            listTool4.DisplayCheckmark = false;
            listTool4.SharedProps.Caption = "ResourcesList";
            popupMenuTool3.SharedProps.Caption = "ResourceContextMenu";
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7});
            buttonTool8.SharedProps.Caption = "Edit Resource";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5,
            popupMenuTool2,
            listTool4,
            popupMenuTool3,
            buttonTool8});
            this.ultraToolbarsManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolDropdown);
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.SetContextMenuUltra(this.lvResources, "ResourceContextMenu");
            // 
            // lvResources
            // 
            this.lvResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResources.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            appearance12.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance12.ForeColor = System.Drawing.Color.White;
            this.lvResources.ItemSettings.SelectedAppearance = appearance12;
            this.lvResources.Name = "lvResources";
            this.lvResources.Size = new System.Drawing.Size(155, 106);
            this.lvResources.TabIndex = 0;
            this.lvResources.Text = "ultraListView1";
            this.lvResources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvResources_MouseDown);
            this.lvResources.DoubleClick += new System.EventHandler(this.lvResources_DoubleClick);
            this.lvResources.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.lvResources_ItemSelectionChanged);
            // 
            // StateEditorSegmentBase_Fill_Panel
            // 
            this.StateEditorSegmentBase_Fill_Panel.Controls.Add(this.lvResources);
            this.StateEditorSegmentBase_Fill_Panel.Controls.Add(this.pnlConvert);
            this.StateEditorSegmentBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.StateEditorSegmentBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StateEditorSegmentBase_Fill_Panel.Location = new System.Drawing.Point(0, 31);
            this.StateEditorSegmentBase_Fill_Panel.Name = "StateEditorSegmentBase_Fill_Panel";
            this.StateEditorSegmentBase_Fill_Panel.Size = new System.Drawing.Size(155, 138);
            this.inboxControlStyler1.SetStyleSettings(this.StateEditorSegmentBase_Fill_Panel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this.StateEditorSegmentBase_Fill_Panel.TabIndex = 0;
            // 
            // pnlConvert
            // 
            this.pnlConvert.BackColor = System.Drawing.Color.FromArgb(221, 222, 225);
            this.pnlConvert.Controls.Add(this.btnConvertToResource);
            this.pnlConvert.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlConvert.Location = new System.Drawing.Point(0, 106);
            this.pnlConvert.Name = "pnlConvert";
            this.pnlConvert.Size = new System.Drawing.Size(155, 32);
            this.inboxControlStyler1.SetStyleSettings(this.pnlConvert, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this.pnlConvert.TabIndex = 27;
            // 
            // btnConvertToResource
            // 
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            appearance13.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance13.Image = resources.GetObject("appearance11.Image");
            appearance13.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance13.TextHAlignAsString = "Left";
            appearance13.TextVAlignAsString = "Middle";
            this.btnConvertToResource.Appearance = appearance13;
            this.btnConvertToResource.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnConvertToResource.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConvertToResource.HotTrackAppearance = appearance14;
            this.btnConvertToResource.Location = new System.Drawing.Point(13, 6);
            this.btnConvertToResource.Name = "btnConvertToResource";
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            this.btnConvertToResource.PressedAppearance = appearance15;
            this.btnConvertToResource.ShowFocusRect = false;
            this.btnConvertToResource.ShowOutline = false;
            this.btnConvertToResource.Size = new System.Drawing.Size(139, 20);
            this.btnConvertToResource.TabIndex = 26;
            this.btnConvertToResource.Text = "Convert to Resource";
            this.btnConvertToResource.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnConvertToResource.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnConvertToResource.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnConvertToResource.Click += new System.EventHandler(this.btnConvertToResource_Click);
            // 
            // _StateEditorSegmentBase_Toolbars_Dock_Area_Left
            // 
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.Name = "_StateEditorSegmentBase_Toolbars_Dock_Area_Left";
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 138);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StateEditorSegmentBase_Toolbars_Dock_Area_Right
            // 
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(155, 31);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.Name = "_StateEditorSegmentBase_Toolbars_Dock_Area_Right";
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 138);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StateEditorSegmentBase_Toolbars_Dock_Area_Top
            // 
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.Name = "_StateEditorSegmentBase_Toolbars_Dock_Area_Top";
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(155, 31);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StateEditorSegmentBase_Toolbars_Dock_Area_Bottom
            // 
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(244, 245, 245);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 169);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.Name = "_StateEditorSegmentBase_Toolbars_Dock_Area_Bottom";
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(155, 0);
            this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
            // 
            // StateEditorSegmentResources
            // 
            this.Controls.Add(this.StateEditorSegmentBase_Fill_Panel);
            this.Controls.Add(this._StateEditorSegmentBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._StateEditorSegmentBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._StateEditorSegmentBase_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._StateEditorSegmentBase_Toolbars_Dock_Area_Bottom);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.helpProvider1.SetHelpKeyword(this, "AppStyling_Resources_Pane.html");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "StateEditorSegmentResources";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(155, 169);
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this.Load += new System.EventHandler(this.StateEditorSegmentResources_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvResources)).EndInit();
            this.StateEditorSegmentBase_Fill_Panel.ResumeLayout(false);
            this.pnlConvert.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs after InitializeComponent. The list view shows one column with single selection, so
        /// MoveResource and SelectResource only ever see the first selected item. With the list
        /// still empty, EnableControls disables remove, up and down.
        /// </summary>
        private void InitializeUI()
        {
            this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

            // Initialize the ListView control
            this.lvResources.View = UltraListViewStyle.List;
            this.lvResources.ViewSettingsList.ImageSize = new Size(60,15);
            this.lvResources.ViewSettingsList.MultiColumn = false;
            this.lvResources.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;

            this.EnableControls();
        }

        #endregion Control Initialization Code

        #region Private Methods

        /// <summary>
        /// Adds the resource picked in the Add Resource dropdown to the state, then refreshes the
        /// list and notifies listeners.
        /// </summary>
        private void AddResource(ListTool listTool)
        {
            ListToolItem selectedItem = listTool.SelectedItem;
            // The "no resources" placeholder item added by PopulateResourcesMenu has a null Tag,
            // so picking it does nothing.
            ResourceSettings res = selectedItem.Tag as ResourceSettings;
            if (res == null)
                return;

            // AddResourceToState method will raise a ResourcesListChanged event which when
            // handled a listener may change the ListToolItem.Tag property. Removing the
            // selectedItem from the ListToolItems collection would then result in an error
            // "The referenced item is no longer in the collection.". So the selectedItem is
            // not removed here; the list is refreshed instead by calling RefreshResourceList.
            // 
            this.AppStylistSupport.AddResourceToState(this.State, res);
            
            // Refresh the resource list listview
            //
            this.RefreshResourceList();

            // Raised after the refresh so listeners see the list view already matching
            // State.Resources.
            this.OnRolePropertyChanged(State, "Resources");
        }

        /// <summary>
        /// Sets the toolbar buttons' enabled state from the current selection. Example: with three
        /// items and the first one selected, Remove and Down are enabled and Up is disabled.
        /// </summary>
        private void EnableControls()
        {
            bool haveSelection = (this.lvResources.SelectedItems.Count > 0);
            // Items is indexed only when something is selected, so an empty list never reaches
            // Items[Count - 1].
            bool isLastSelected = haveSelection ? this.lvResources.Items[this.lvResources.Items.Count - 1].IsSelected : false;
            bool isFirstSelected = haveSelection ? this.lvResources.Items[0].IsSelected : false;
            this.ultraToolbarsManager1.Tools["Remove Resource"].SharedProps.Enabled = haveSelection;
            this.ultraToolbarsManager1.Tools["Move Selected Resource(s) Up"].SharedProps.Enabled = haveSelection && !isFirstSelected;
            this.ultraToolbarsManager1.Tools["Move Selected Resource(s) Down"].SharedProps.Enabled = haveSelection && !isLastSelected;
        }

        /// <summary>
        /// Compares names only, so a library resource whose name is already on the state is treated
        /// as present.
        /// </summary>
        private bool IsResourceOnList(string resourceName)
        {
            foreach (ResourceSettings res in this.State.Resources)
                if (res.Name == resourceName)
                    return true;

            return false;
        }

        /// <summary>
        /// Moves the selected resource one step up or down in the state's list; does nothing
        /// without a selection.
        /// </summary>
        private void MoveResource(bool up)
        {
            if (this.lvResources.SelectedItems.Count == 0)
                return;

            UltraListViewItem selectedItem = this.lvResources.SelectedItems[0];

            ResourceSettings res = selectedItem.Value as ResourceSettings;

            // The move itself is done by the support object, and the refresh afterwards rebuilds
            // the items in the new order. As with add and remove, a Resources property change is
            // raised.
            this.AppStylistSupport.MoveResourceInState(this.State, res, up);

            // Refresh the resource list listview. Technically no items
            // are removed/added. But a reordering has occurred so we need to
            // update the list.
            //
            this.RefreshResourceList();

            this.OnRolePropertyChanged(this.State, "Resources");
        }

        /// <summary>
        /// Rebuilds the Add Resource dropdown from the application style library, leaving out
        /// resources already on the state.
        /// </summary>
        private void PopulateResourcesMenu()
        {
            ListTool ltResourcesList = this.ultraToolbarsManager1.Tools["ResourcesList"] as ListTool;

            ltResourcesList.ListToolItems.Clear();

            // Returning here leaves ResourcesListDirty set, so the menu is rebuilt again on the
            // next dropdown.
            if (null == this.AppStylistSupport.ApplicationStyleLibrary)
                return;

            // See if there are any resource to render
            //
            if (this.AppStylistSupport.ApplicationStyleLibrary.Resources.Count == 0)
            {
                // Add a message to the list telling the user that there are
                // no resources
                //
                string noResources = LocalizedStrings.PropertyEditor_ResourcesChunk_NoResources;
                // Placeholder item with no Tag. The early return also leaves the menu dirty, so
                // resources added to the library later show up on the next dropdown.
                ListToolItem item = ltResourcesList.ListToolItems.Add(null, noResources);
                return;
            }


            // Get sorted list of resources

            ResourceSettings[] resources = new ResourceSettings[this.AppStylistSupport.ApplicationStyleLibrary.Resources.Count];
            // The library collection is copied to an array so it can be sorted without changing
            // the library itself.
            this.AppStylistSupport.ApplicationStyleLibrary.Resources.CopyTo(resources, 0);
            Array.Sort(resources, this.resourceSettingsComparer);

            foreach (ResourceSettings res in resources)
            {
                // Add the resource to the list
                //
                if (!IsResourceOnList(res.Name))
                {
                    // The Tag carries the ResourceSettings that AddResource reads back when this
                    // item is clicked.
                    ListToolItem item = ltResourcesList.ListToolItems.Add(null, res.Name);
                    item.Tag = res;
                }
            }

            // Records the current support version so BeforeToolDropdown skips rebuilding until the
            // version changes or the flag is set again.
            this.ResourcesListDirty = false;
        }

        /// <summary>
        /// Rebuilds all list view items from State.Resources in their current order. The update
        /// calls keep it from repainting part way through.
        /// </summary>
        internal void RefreshResourceList()
        {
            this.lvResources.BeginUpdate( );
            try
            {
				// Remember the ResourceSettings objects of the selected items rather than
				// the list view items themselves, since the items are recreated below.
				// 
				ArrayList selectedRSettingsList = new ArrayList( this.lvResources.SelectedItems.Count );
				// The list view is still in its old state here, before the Clear below.
				foreach ( UltraListViewItem item in this.lvResources.SelectedItems )
					selectedRSettingsList.Add( item.Value as ResourceSettings );

                // With no State the list simply ends up empty.
                this.lvResources.Items.Clear( );

                if (this.State != null)
                {
                    foreach (ResourceSettings res in this.State.Resources)
                    {
                        // The item's Value is the ResourceSettings itself, which the draw filter,
                        // MoveResource, RemoveResources and SelectResource read back.
                        this.lvResources.Items.Add(null, res);
                    }
                }

                // Reselect the previously selected items
                //
				foreach ( UltraListViewItem item in this.lvResources.Items )
				{
					ResourceSettings rSettings = item.Value as ResourceSettings;
					// ArrayList.Contains uses Equals, so a resource that is still on the state
					// after a move or add is selected again, while removed ones are dropped.
					if ( selectedRSettingsList.Contains( rSettings ) )
						this.lvResources.SelectedItems.Add( item );
				}
            }
            finally
            {
                this.lvResources.EndUpdate();
            }
        }

        /// <summary>
        /// Removes every selected resource from the state through the support object, then
        /// refreshes and notifies once.
        /// </summary>
        private void RemoveResources()
        {
            if ( this.lvResources.SelectedItems.Count == 0 )
                return;

            // The list view items themselves are only rebuilt by RefreshResourceList after the
            // loop, so SelectedItems is not changed while it is enumerated.
            foreach (UltraListViewItem item in this.lvResources.SelectedItems)
            {
                // Remove the resource
                //
                ResourceSettings res = item.Value as ResourceSettings;
                this.AppStylistSupport.RemoveResourceFromState(this.State, res);
            }

            this.RefreshResourceList();

            this.OnRolePropertyChanged(this.State, "Resources");
        }

        /// <summary>
        /// Chooses the single selected item first, otherwise the active item, and asks the role
        /// explorer to select that resource by name.
        /// </summary>
        private void SelectResource()
        {
            ResourceSettings res = null;

            if (this.lvResources.SelectedItems.Count == 1)
            {
                res = this.lvResources.SelectedItems[0].Value as ResourceSettings;
            }
            else if (this.lvResources.ActiveItem != null)
            {
                res = this.lvResources.ActiveItem.Value as ResourceSettings;
            }
            else
                return;

            this.AppStylistSupport.RoleExplorer.SelectResource(res.Name);
        }

		#endregion // Private Methods
        
		#region Internal Methods

		/// <summary>
		/// Created once on first use as a transparent bitmap whose width and height are both taken
		/// from the list view image width. It is assigned to every list item's appearance in the
		/// Load handler.
		/// </summary>
		internal Bitmap ListViewAppearancePreviewPlaceholderImage
		{
			get
			{
				if ( null == this.listViewAppearancePreviewPlaceholderImage )
				{
					this.listViewAppearancePreviewPlaceholderImage = new Bitmap(this.lvResources.ViewSettingsList.ImageSize.Width,this.lvResources.ViewSettingsList.ImageSize.Width);

					Graphics graphics = null;

					try
					{
						// Clearing to transparent makes the image an empty placeholder.
						graphics = Graphics.FromImage(this.listViewAppearancePreviewPlaceholderImage);
						graphics.Clear(Color.Transparent);
					}
					finally
					{
						if ( null != graphics )
							graphics.Dispose();
					}
				}

				return this.listViewAppearancePreviewPlaceholderImage;
			}
		}

        /// <summary>
        /// True while the Add Resource menu may be stale. Setting true moves the snapshot one below
        /// the support version so the getter sees a difference. Setting false copies the version.
        /// Example: support version 7, set true gives 6, so the getter returns true; set false
        /// gives 7, so it returns false.
        /// </summary>
        internal bool ResourcesListDirty
        {
            get
            {
                return this.resourcesListVersion != this.AppStylistSupport.ResourcesListVersion;
            }
            set
            {
                if (value)
                    this.resourcesListVersion = this.AppStylistSupport.ResourcesListVersion - 1;
                else
                    this.resourcesListVersion = this.AppStylistSupport.ResourcesListVersion;
            }
		}

		/// <summary>
		/// Built on first use with the current AppStylistSupport; OnAppStylistSupportChanged clears
		/// the field so a new filter is made for a new support object.
		/// </summary>
		private ResourcePreviewDrawFilterForListViews ResourcePreviewDrawFilterForListViews
		{
			get
			{
				if ( null == this.resourcePreviewDrawFilterForListViews )
					this.resourcePreviewDrawFilterForListViews = new ResourcePreviewDrawFilterForListViews( this.AppStylistSupport );

				return this.resourcePreviewDrawFilterForListViews;
			}
		}

		/// <summary>
		/// Same lazy creation as the list view filter, for the toolbars manager.
		/// </summary>
		private ResourcePreviewDrawFilterForToolbars ResourcePreviewDrawFilterForToolbars
		{
			get
			{
				if ( null == this.resourcePreviewDrawFilterForToolbars )
					this.resourcePreviewDrawFilterForToolbars = new ResourcePreviewDrawFilterForToolbars( this.AppStylistSupport );

				return this.resourcePreviewDrawFilterForToolbars;
			}
		}

        #endregion Internal Methods

        #region Base Class Overrides

		/// <summary>
		/// Captions live in SharedProps, so setting them by key also updates the toolbar and
		/// context menu instances that share a key.
		/// </summary>
		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			this.ultraToolbarsManager1.Tools["Remove Resource"].SharedProps.Caption = SR.GetString("PropertyEditor_ResourceChunk_Button_RemoveResources");
			this.ultraToolbarsManager1.Tools["Move Selected Resource(s) Up"].SharedProps.Caption = SR.GetString("PropertyEditor_ResourceChunk_Button_MoveResourcesUp");
			this.ultraToolbarsManager1.Tools["Move Selected Resource(s) Down"].SharedProps.Caption = SR.GetString("PropertyEditor_ResourceChunk_Button_MoveResourcesDown");
			this.ultraToolbarsManager1.Tools["Add Resource"].SharedProps.Caption = SR.GetString("PropertyEditor_ResourceChunk_Button_AddResource");
			this.ultraToolbarsManager1.Tools["Edit Resource"].SharedProps.Caption = SR.GetString("PropertyEditor_ResourceChunk_ContextMenuItem_EditResource");

            this.btnConvertToResource.Text = SR.GetString("PropertyEditor_ResourceChunk_Button_ConvertToResource");
		}

        /// <summary>
        /// Overridden. Called when <see cref="StateEditorSegmentBase.AppStylistSupport"/> property changes.
        /// </summary>
        internal override void OnAppStylistSupportChanged()
        {
            // Link up our help file to our helpprovider control so that we can show the right help topics.
            //
            this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;

			// Create the draw filter
			//
			this.resourcePreviewDrawFilterForListViews = null;
			// The field is set to null first so this getter builds a filter bound to the new
			// AppStylistSupport instead of returning the old one.
			this.lvResources.DrawFilter = this.ResourcePreviewDrawFilterForListViews;

            // Create the draw filter
            //
			this.resourcePreviewDrawFilterForToolbars = null;
            this.ultraToolbarsManager1.DrawFilter = this.ResourcePreviewDrawFilterForToolbars;
        }

        /// <summary>
        /// Whatever bounds are requested, the width and height are forced to 155 by 169, the size
        /// laid out in InitializeComponent; only the position can change.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            // Prevent the segment from changing size.
            base.SetBoundsCore(x, y, 155, 169, specified);
        }

        /// <summary>
        /// Marks the menu dirty as well, since whatever it showed belonged to the previous state.
        /// </summary>
        protected override void ResetUI()
        {
            base.ResetUI();

            this.lvResources.Items.Clear();

            this.ResourcesListDirty = true;
        }

        /// <summary>
        /// Without a State nothing is loaded; otherwise the menu is marked dirty and the list view
        /// is rebuilt for the new state.
        /// </summary>
        protected override void PopulateUI()
        {
            base.PopulateUI();

            if (this.State == null)
                return;

            this.ResourcesListDirty = true;
            this.RefreshResourceList();
        }

        protected override string DefaultText
        {
            get
            {
                return LocalizedStrings.PropertyEditor_ResourcesChunk_Title;
            }
        }      

        #endregion Base Class Overrides

        #region Event Handlers

        /// <summary>
        /// Dispatches by tool key; clicking an item in the dropdown list reports the ListTool
        /// "ResourcesList" as the tool.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            string key = e.Tool.Key;

            switch (e.Tool.Key)
            {
                case "ResourcesList":
                    this.AddResource((ListTool)e.Tool);
                    // Adding or removing changes which library resources must be excluded from the
                    // Add Resource menu, so it is marked for rebuilding.
                    this.ResourcesListDirty = true;
                    break;
                case "Remove Resource":
                    this.RemoveResources();
                    this.ResourcesListDirty = true;
                    break;
                case "Move Selected Resource(s) Up":
                    // Reordering does not change membership, so the menu is not marked dirty.
                    this.MoveResource(true);
                    break;
                case "Move Selected Resource(s) Down":
                    this.MoveResource(false);
                    break;
                case "Edit Resource":
                    this.SelectResource();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the Add Resource dropdown just before it opens, and only when it is marked
        /// dirty.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            string key = e.Tool.Key;

            switch (key)
            {
                case "Add Resource":
                    if (this.ResourcesListDirty)
                        this.PopulateResourcesMenu();
                    break;
            }
        }

        /// <summary>
        /// Keeps remove, up and down in step with every selection change, including those made by
        /// RefreshResourceList and the right-click handler.
        /// </summary>
        private void lvResources_ItemSelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Asks the support object to create a resource from the current state; this panel's list
        /// is not refreshed here.
        /// </summary>
        private void btnConvertToResource_Click(object sender, System.EventArgs e)
        {
            this.AppStylistSupport.CreateResourceFromState(this.State);
        }

        /// <summary>
        /// On right-click, makes the item under the pointer active and, if it was not already
        /// selected, the only selected item, before ResourceContextMenu opens. A right-click on
        /// empty space changes nothing.
        /// </summary>
        private void lvResources_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UIElement element = this.lvResources.UIElement.ElementFromPoint(new Point(e.X, e.Y));
                if (element != null)
                {
                    UltraListViewItem item = element.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;
                    if (item != null)
                    {
                        this.lvResources.ActiveItem = item;

                        if (!item.IsSelected)
                        {
                            this.lvResources.SelectedItems.Clear();

                            this.lvResources.SelectedItems.Add(item);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Large images are enabled on the Add Resource popup so its list items can use the toolbar
		/// placeholder image. The manager's large image size is set to match that image's size.
		/// </summary>
		private void StateEditorSegmentResources_Load(object sender, System.EventArgs e)
        {
			// Have to do this after ImageStateEditor was initialized
			//
			PopupMenuTool AddResourceButton = this.ultraToolbarsManager1.Tools["Add Resource"] as PopupMenuTool;
			AddResourceButton.Settings.UseLargeImages = DefaultableBoolean.True;

			this.ultraToolbarsManager1.ImageSizeLarge = ResourceTree.AppearancePreviewPlaceholderImageForToolbar.Size; 

			ListTool ResourceListTool = this.ultraToolbarsManager1.Tools["ResourcesList"] as ListTool;
			ResourceListTool.SharedProps.AppearancesLarge.Appearance.Image = ResourceTree.AppearancePreviewPlaceholderImageForToolbar;
			// Gives every list view item the transparent placeholder image.
			this.lvResources.ItemSettings.Appearance.Image = this.ListViewAppearancePreviewPlaceholderImage;
        }

        /// <summary>
        /// Double-clicking an item does the same as the Edit Resource context menu command.
        /// </summary>
        private void lvResources_DoubleClick(object sender, EventArgs e)
        {
            this.SelectResource();
        }

        #endregion //Event Handers        
    }
}
