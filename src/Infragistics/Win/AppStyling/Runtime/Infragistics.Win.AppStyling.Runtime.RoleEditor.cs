/*
 * Hosts an editor for one UI role of a style set: a Properties tab holds the role-properties
 * editor, and each state category gets a tab with a nested tab control that has one tab per state.
 * The tabs are built once from the RoleState enum and its category attributes. SetSelectedObject
 * then shows, hides and highlights them according to the states the role node reports. A single
 * lazily created StateEditor is moved into the shared page of whichever nested tab control is
 * selected, and it is given the StateSettings of the selected state tab. Property changes from
 * both child editors are re-raised through RolePropertyChanged, and a drop-down offers resets of
 * the current state or of the whole role.
 */
namespace Infragistics.Win.AppStyling.Runtime
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinTabControl;
    using Appearance = Infragistics.Win.Appearance;
    
    
    
    /// <summary>
    /// Part of the Infragistics AppStyling system - represents a control used to edit a ControlUIRole object.  For internal
    /// use only.  To support localization, detailed documentation for the AppStyling engine is not included.
    /// </summary>
    internal class RoleEditor : AppStylerDialogDependentControlBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Outer tab control: the first tab is Properties, and each later tab is a state category
        /// whose Tag is a RoleStateCategory and whose page holds a nested UltraTabControl.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabCategories;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;

        /// <summary>
        /// Drop-down button that shows the "Reset States" popup from the toolbars manager; it is
        /// placed by hand at the right end of the tab header row.
        /// </summary>
        private Infragistics.Win.Misc.UltraDropDownButton ddbResetStates;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;

        private System.Windows.Forms.Panel RoleEditor_Fill_Panel;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleEditor_Toolbars_Dock_Area_Left;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleEditor_Toolbars_Dock_Area_Right;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleEditor_Toolbars_Dock_Area_Top;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleEditor_Toolbars_Dock_Area_Bottom;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        /// <summary>
        /// Created on first use of the StateEditor property, so it stays null until then; Dispose
        /// and PreviewChunkVisible check it for that reason.
        /// </summary>
        private StateEditor stateEditor;

        /// <summary>
        /// Created on first use of the UIRolePropertiesEditor property, which happens when
        /// InitializeTabs builds the Properties tab.
        /// </summary>
        private UIRolePropertiesEditor uiRolePropertiesEditor;

        /// <summary>
        /// Width and height the outer tab control uses beyond its tab page area, measured once in
        /// InitializeUI and used by GetPreferredSize.
        /// </summary>
        private Size tabNonClientSize = Size.Empty;

        /// <summary>
        /// Role being edited; together with selectedStyleSet it decides which StyleSettings and
        /// states are shown, and either may be null.
        /// </summary>
        private RoleNode roleNode;

        private StyleSetSettings selectedStyleSet;

        /// <summary>
        /// Kept here so the value can be set before the StateEditor exists and handed to it when it
        /// is created.
        /// </summary>
        private bool previewChunkVisible = true;

        public RoleEditor()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it replaces the designer tabs and
            // measures the controls that were just created.
            InitializeUI();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
           // Handlers are removed only on an explicit dispose; the child editors were created
           // lazily, so either field may still be null.
           if( disposing )
           {
                // unhook event handlers
                if (this.stateEditor != null)
                {
                    // Detaches this control from the editor's change notifications so the editor
                    // no longer holds a delegate back to this RoleEditor.
                    this.stateEditor.RolePropertyChanged -=  new RolePropertyChangedEventHandler(this.stateEditor_RolePropertyChanged);
                }

                if (this.uiRolePropertiesEditor != null)
                {
                    this.uiRolePropertiesEditor.RolePropertyChanged -=  new RolePropertyChangedEventHandler(this.uiRoleProperties_RolePropertyChanged);
                }

                if( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }

        
    
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoleEditor));
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Current State");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Role");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Reset States");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Current State");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Role");
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tabCategories = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ddbResetStates = new Infragistics.Win.Misc.UltraDropDownButton();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.RoleEditor_Fill_Panel = new System.Windows.Forms.Panel();
			this._RoleEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RoleEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RoleEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RoleEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.tabCategories)).BeginInit();
			this.tabCategories.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.RoleEditor_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(494, 211);
			// 
			// tabCategories
			// 
			appearance.BackColor = System.Drawing.Color.Transparent;
			appearance.BorderColor = System.Drawing.Color.Transparent;
			appearance.ForeColor = System.Drawing.Color.FromArgb(116, 133, 168);
			appearance.TextVAlignAsString = "Bottom";
			this.tabCategories.Appearance = appearance;
			appearance2.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
			appearance2.BorderColor = System.Drawing.Color.Transparent;
			this.tabCategories.ClientAreaAppearance = appearance2;
			this.tabCategories.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.ultraTabSharedControlsPage1,
																						this.ultraTabPageControl1});
			appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance3.ForeColor = System.Drawing.Color.FromArgb(116, 133, 168);
			this.tabCategories.HotTrackAppearance = appearance3;
			this.tabCategories.Location = new System.Drawing.Point(16, 16);
			this.tabCategories.Name = "tabCategories";
			appearance4.ForeColor = System.Drawing.Color.White;
			appearance4.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance4.ImageBackground")));
			appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(5, 9, 5, 0);
			appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			appearance4.TextVAlignAsString = "Bottom";
			this.tabCategories.SelectedTabAppearance = appearance4;
			this.tabCategories.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.tabCategories.Size = new System.Drawing.Size(496, 232);
			this.tabCategories.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
			appearance5.BackColor = System.Drawing.Color.FromArgb(212, 238, 251);
			this.tabCategories.TabHeaderAreaAppearance = appearance5;
			this.tabCategories.TabIndex = 0;
			ultraTab.TabPage = this.ultraTabPageControl1;
			ultraTab.Text = "This is a dummy tab. We need it or size calculations";
			this.tabCategories.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									ultraTab});
			this.tabCategories.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.tabCategories.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.tabCategories.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.tabCategories.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tab_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(494, 211);
			// 
			// ddbResetStates
			// 
			appearance6.BackColor = System.Drawing.Color.FromArgb(212, 238, 251);
			appearance6.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			appearance6.FontData.Name = "Tahoma";
			appearance6.FontData.SizeInPoints = 8.25F;
			appearance6.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance6.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance6.Image")));
			this.ddbResetStates.Appearance = appearance6;
			this.ddbResetStates.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.ddbResetStates.Location = new System.Drawing.Point(424, 16);
			this.ddbResetStates.Name = "ddbResetStates";
			this.ddbResetStates.PopupItemKey = "Reset States";
			this.ddbResetStates.PopupItemProvider = this.ultraToolbarsManager1;
			this.ddbResetStates.Size = new System.Drawing.Size(136, 20);
			this.ddbResetStates.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this.ddbResetStates.TabIndex = 27;
			this.ddbResetStates.Text = "Reset States";
			this.ddbResetStates.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			appearance7.BackColor = System.Drawing.Color.White;
			appearance7.BorderColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance7.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			this.ultraToolbarsManager1.MenuSettings.Appearance = appearance7;
			appearance8.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance8.ForeColor = System.Drawing.Color.White;
			this.ultraToolbarsManager1.MenuSettings.HotTrackAppearance = appearance8;
			appearance9.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
			appearance9.BackColor2 = System.Drawing.Color.FromArgb(238, 243, 246);
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			this.ultraToolbarsManager1.MenuSettings.IconAreaAppearance = appearance9;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			buttonTool1.SharedProps.Caption = "Reset Current State";
			buttonTool2.SharedProps.Caption = "Reset Role";
			popupMenuTool1.SharedProps.Caption = "Reset States";
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								buttonTool3,
																								buttonTool4});
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   buttonTool1,
																										   buttonTool2,
																										   popupMenuTool1});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolDropdown);
			// 
			// RoleEditor_Fill_Panel
			// 
			this.RoleEditor_Fill_Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.ddbResetStates,
																								this.tabCategories});
			this.RoleEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.RoleEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RoleEditor_Fill_Panel.Location = new System.Drawing.Point(0, 25);
			this.RoleEditor_Fill_Panel.Name = "RoleEditor_Fill_Panel";
			this.RoleEditor_Fill_Panel.Size = new System.Drawing.Size(584, 247);
			this.RoleEditor_Fill_Panel.TabIndex = 0;
			// 
			// _RoleEditor_Toolbars_Dock_Area_Left
			// 
			this._RoleEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RoleEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._RoleEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._RoleEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RoleEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._RoleEditor_Toolbars_Dock_Area_Left.Name = "_RoleEditor_Toolbars_Dock_Area_Left";
			this._RoleEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 247);
			this._RoleEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _RoleEditor_Toolbars_Dock_Area_Right
			// 
			this._RoleEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RoleEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._RoleEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._RoleEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RoleEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(584, 25);
			this._RoleEditor_Toolbars_Dock_Area_Right.Name = "_RoleEditor_Toolbars_Dock_Area_Right";
			this._RoleEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 247);
			this._RoleEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _RoleEditor_Toolbars_Dock_Area_Top
			// 
			this._RoleEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RoleEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._RoleEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._RoleEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RoleEditor_Toolbars_Dock_Area_Top.Name = "_RoleEditor_Toolbars_Dock_Area_Top";
			this._RoleEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(584, 25);
			this._RoleEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _RoleEditor_Toolbars_Dock_Area_Bottom
			// 
			this._RoleEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RoleEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._RoleEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._RoleEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RoleEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 272);
			this._RoleEditor_Toolbars_Dock_Area_Bottom.Name = "_RoleEditor_Toolbars_Dock_Area_Bottom";
			this._RoleEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(584, 0);
			this._RoleEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// RoleEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.RoleEditor_Fill_Panel,
																		  this._RoleEditor_Toolbars_Dock_Area_Left,
																		  this._RoleEditor_Toolbars_Dock_Area_Right,
																		  this._RoleEditor_Toolbars_Dock_Area_Top,
																		  this._RoleEditor_Toolbars_Dock_Area_Bottom});
			this.Name = "RoleEditor";
			this.Size = new System.Drawing.Size(584, 272);
			this.Resize += new System.EventHandler(this.RoleEditor_Resize);
			((System.ComponentModel.ISupportInitialize)(this.tabCategories)).EndInit();
			this.tabCategories.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.RoleEditor_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
      
      
      
        private void InitializeUI()
        {
            // Bold is set on the shared Appearance object, so it applies to every category tab
            // that has no appearance of its own.
            this.tabCategories.Appearance.FontData.Bold = DefaultableBoolean.True;
            this.tabCategories.Dock = DockStyle.Fill;
            
            // This call is neccessary to force the handle to be created before
            // a parent gets created, and also to position the child controls properly.
            this.PerformLayout();

            // Must be called after handle creation
            this.StateEditor.Dock = DockStyle.Fill;

            // Builds the real tabs. It runs after the StateEditor is created and docked, and
            // before the layout is measured, so the measurement uses the final tabs.
            this.InitializeTabs();

            // Must force the layout first
            this.tabCategories.UIElement.Rect = tabCategories.ClientRectangle;
            // Positions the UI element and rebuilds its child elements right away, so that
            // CalculateTabPageRect and the GetDescendant searches in PositionResetStatesButton
            // find a current element tree.
            this.tabCategories.UIElement.VerifyChildElements(true);

            // Determine how much of the control the tabs take up.
            Rectangle tabPagesRect = this.tabCategories.CalculateTabPageRect();
            // The non-client size is the control size minus the page area; for example, a 496x232
            // control with a 494x211 page gives 2x21.
            int horzDelta = this.tabCategories.Width - tabPagesRect.Width;
            int vertDelta = this.tabCategories.Height - tabPagesRect.Height;
            this.tabNonClientSize = new Size(horzDelta, vertDelta);

            // Reserves room after the last tab equal to the button width, so category tabs are not
            // drawn beneath the Reset States button.
            this.tabCategories.SpaceAfterTabs = (DefaultableInteger) this.ddbResetStates.Width;
            this.PositionResetStatesButton();
        }

        private void InitializeTabs()
        {
            // Clearing the tabs drops the designer's placeholder tab.
            this.tabCategories.Tabs.Clear();

            // Properties tab.
            UltraTab propertiesTab = this.tabCategories.Tabs.Add("Properties", LocalizedStrings.RoleEditor_Tab_Properties);
            // The Properties tab is added first, so it is always the first tab; UpdateStateTabs
            // depends on this when it moves the selection past it.
            propertiesTab.TabPage.Controls.Add(UIRolePropertiesEditor);

            // State tabs.
            RoleStateCategory[] categories = this.GetCategories();
            // One outer tab is made per distinct category, in the order in which the category
            // first appears among the RoleState values.
            foreach (RoleStateCategory category in categories)
            {
                string categoryName = GetLocalizedCategoryName(category);

                // The tab key is the enum name; SelectState and the final "Common" lookup find
                // tabs by that key, while the text shown is localized.
                UltraTab stateTab = this.tabCategories.Tabs.Add(category.ToString(), categoryName);
                stateTab.Tag = category;

                // Add a nested tab control, which will contain the actual states.
                UltraTabControl nestedTabControl = new UltraTabControl();
                this.InitializeStateTabAppearance(nestedTabControl);
                nestedTabControl.Tag = category;
                // Nested controls share the outer control's handler, so a change of either the
                // category or the state moves the StateEditor and reloads its settings.
                nestedTabControl.SelectedTabChanged +=  new SelectedTabChangedEventHandler(this.tab_SelectedTabChanged);
                // The nested control's Tag holds the category and each state tab's Tag holds its
                // RoleState; other methods cast these Tags back.
                this.PopulateStates(nestedTabControl, category);
                nestedTabControl.Dock = DockStyle.Fill;

                stateTab.TabPage.Controls.Add(nestedTabControl);

                // We don't want to display app styling for these controls.
                AppStylingControlBase.DisableAllAppStyling(nestedTabControl);
            }

            this.tabCategories.SelectedTab = this.tabCategories.Tabs["Common"];
        }

        /// <summary>
        /// Reads the RoleStateCategoryAttribute placed on the enum field named after the value. A
        /// value with no such attribute falls into RoleStateCategory.Other.
        /// </summary>
        private RoleStateCategory GetCategory(RoleState roleState)
        {
            System.Reflection.FieldInfo fieldInfo = typeof(RoleState).GetField( roleState.ToString() );
            object[] objArr = fieldInfo.GetCustomAttributes( typeof(RoleStateCategoryAttribute), true );
            if( objArr.Length == 0 || !(objArr[0] is RoleStateCategoryAttribute) )
                return RoleStateCategory.Other;

            return ((RoleStateCategoryAttribute)objArr[0]).Category;
        }

        private RoleStateCategory[] GetCategories()
        {
            // Duplicates are removed with Contains on an ArrayList, which is a linear search; this
            // is acceptable for the small number of categories.
            ArrayList categories = new ArrayList();
            RoleState[] roleStates = System.Enum.GetValues( typeof(RoleState) ) as RoleState[];

            foreach (RoleState roleState in roleStates)
            {
                RoleStateCategory category = this.GetCategory( roleState );
                if( !categories.Contains( category ) )
                    categories.Add( category );
            }

            return (RoleStateCategory[])categories.ToArray( typeof(RoleStateCategory) );
        }

        /// <summary>
        /// If no localized display string exists, the name falls back to the enum name plus "
        /// States", so Common becomes "Common States".
        /// </summary>
        private string GetLocalizedCategoryName(RoleStateCategory category)
        {
            string localizedName = Utils.GetLocalizedDisplayStringForEnum( category );
            if( localizedName == null || localizedName.Length == 0 )
                localizedName = category.ToString() + " States";

            return localizedName;
        }
        
        /// <summary>
        /// Same lookup as for categories, but the fallback is the bare enum name with no suffix.
        /// </summary>
        private string GetLocalizedStateName(RoleState state)
        {
            string localizedName = Utils.GetLocalizedDisplayStringForEnum( state );
            if( localizedName == null || localizedName.Length == 0 )
                localizedName = state.ToString();

            return localizedName;
        }

        /// <summary>
        /// Gets a calculated preferred size for the control. This is useful when displaying the control within a dialog.
        /// </summary>
        /// <returns>Calculated preferred size</returns>
        public Size GetPreferredSize()
        {
            // The non-client size is added twice because the state editor sits inside two levels
            // of tabs, the category control and a nested state control. Only the outer level is
            // measured, so its size stands in for both; with a 2x21 delta the result is the editor
            // size plus 4x42.
            Size stateEditorSize = this.StateEditor.GetPreferredSize();

            // Add in the size of the tab controls.
            return new Size( stateEditorSize.Width + this.tabNonClientSize.Width * 2,
                             stateEditorSize.Height + this.tabNonClientSize.Height * 2 );
        }

        /// <summary>
        /// Maps every RoleState to how it relates to the role node by testing flag bits. A bit in
        /// GetCommonStates means the state applies to the role and all descendants; a bit only in
        /// GetAllStates means it applies to some but not all; otherwise it does not apply.
        /// </summary>
        private Hashtable GetStateCommonalityTable()
        {
            // A null role node gives both masks as 0, so every state becomes DoesNotApply and
            // UpdateStateTabs hides every state and category tab.
            RoleState commonStates = this.RoleNode == null ? 0 : this.RoleNode.GetCommonStates();
            RoleState allStates = this.RoleNode == null ? 0 : this.RoleNode.GetAllStates();

            RoleState[] allRoleStates = (RoleState[])System.Enum.GetValues( typeof(RoleState) );
            Hashtable statesGrayedHash = new Hashtable( allRoleStates.Length );

            foreach (RoleState roleState in allRoleStates)
            {
                if( (roleState & commonStates) != 0 )
                    statesGrayedHash[roleState] = StateCommonality.AppliesToRoleAndAllDescendants;
                else if( (roleState & allStates) != 0 )
                    statesGrayedHash[roleState] = StateCommonality.AppliesToRoleOrSomeDescandantsButNotAll;
                else
                    statesGrayedHash[roleState] = StateCommonality.DoesNotApply;
            }

            return statesGrayedHash;
        }

        /// <summary>
        /// Chooses among four appearances from the AppStylist support object, using the commonality
        /// and whether the state holds data; a state that does not apply gets null, meaning no
        /// override.
        /// </summary>
        private Appearance GetStateAppearance(StateCommonality stateCommonality, bool hasData)
        {
            switch (stateCommonality)
            {
                case StateCommonality.AppliesToRoleAndAllDescendants:
                    return hasData ? CommonStateAppearanceWithData : CommonStateAppearance;

                case StateCommonality.AppliesToRoleOrSomeDescandantsButNotAll:
                    return hasData ? ExistingStateAppearanceWithData: ExistingStateAppearance;

                case StateCommonality.DoesNotApply:                
                default:
                    return null;
            }
        }

        private StateSettings GetStateSettings(UltraTab statesTab)
        {
            return this.GetStateSettings( statesTab, true );
        }

        /// <summary>
        /// The tab's Tag must be a RoleState, as set by PopulateStates. The result is null when
        /// there is no tab or no style settings; with createIfNeeded false, a state with no entry
        /// is not created.
        /// </summary>
        private StateSettings GetStateSettings(UltraTab statesTab, bool createIfNeeded)
        {
            StateSettings state = null;
            if( statesTab != null )
            {
                RoleState roleState = (RoleState)statesTab.Tag;
                if( this.StyleSettings != null )
                    state = this.StyleSettings.States.GetState( roleState, createIfNeeded );
            }
            return state;
        }

        /// <summary>
        /// Scans every RoleState value and keeps those whose attribute category matches, preserving
        /// enum order, so the nested tabs appear in declaration order.
        /// </summary>
        private RoleState[] GetStates(RoleStateCategory category)
        {
            ArrayList states = new ArrayList();
            RoleState[] roleStates = System.Enum.GetValues( typeof(RoleState) ) as RoleState[];

            foreach (RoleState roleState in roleStates)
            {
                RoleStateCategory roleCategory = this.GetCategory( roleState );
                if( category == roleCategory && !states.Contains( roleState ) )
                    states.Add( roleState );
            }

            return (RoleState[])states.ToArray( typeof(RoleState) );
        }

        /// <summary>
        /// The nested tab control is taken to be the first control on the category page. The
        /// Properties page holds the properties editor instead, so it gives no nested tab control.
        /// </summary>
        private UltraTabControl GetStateTabControl(UltraTab categoryTabControl)
        {
            if( categoryTabControl == null)
                return null;

            if( categoryTabControl.TabPage.Controls.Count == 0 )
                return null;

            return categoryTabControl.TabPage.Controls[0] as UltraTabControl;
        }

        private UltraTabControl GetSelectedStateTabControl()
        {
            return GetStateTabControl( this.tabCategories.SelectedTab );
        }

        /// <summary>
        /// Marks the visible state tabs that hold serializable settings, and marks a category tab
        /// when any of its states does. Lookups pass createIfNeeded false, so refreshing the
        /// highlight never adds empty state entries.
        /// </summary>
        private void HighlightUsedRoles()
        {
            // Begin and end update calls are paired in finally blocks, so painting resumes even if
            // a lookup throws.
            this.tabCategories.BeginUpdate();
            try
            {
                foreach (UltraTab tab in this.tabCategories.Tabs)
                {
                    bool hasData = false;

                    UltraTabControl nestedTabControl = this.GetStateTabControl( tab );
                    if( nestedTabControl != null )
                    {
                        nestedTabControl.BeginUpdate();
                        try
                        {
                            foreach (UltraTab statesTab in nestedTabControl.Tabs)
                            {
                                if( !statesTab.Visible )
                                    continue;

                                RoleState roleState = (RoleState)statesTab.Tag;
                                StateSettings state = this.GetStateSettings( statesTab, false );
                                // A state counts as used only when ShouldSerialize reports
                                // something to save; an existing but unchanged entry is not
                                // highlighted.
                                bool hasStateData = (state != null && state.ShouldSerialize());
                                if( hasStateData )
                                {
                                    hasData = true;
                                    statesTab.Appearance = this.CommonStateAppearanceWithData;
                                }
                                else
                                    statesTab.Appearance = this.CommonStateAppearance;
                            }
                        }
                        finally
                        {
                            nestedTabControl.EndUpdate();
                        }
                    }

                    if( hasData )
                        tab.Appearance = this.CommonStateAppearanceWithData;
                    else
                        tab.Appearance = this.CommonStateAppearance;
                }
            }
            finally
            {
                this.tabCategories.EndUpdate();
            }
        }

		/// <summary>
		/// Only the StateEditor is refreshed here; the properties editor is not called.
		/// </summary>
		internal void RefreshResources( )
		{
			this.StateEditor.RefreshResources( );
		}

        private void PopulateStates(UltraTabControl tabControl, RoleStateCategory category)
        {
            // Clearing before adding keeps a repeated call from duplicating tabs.
            tabControl.Tabs.Clear();

            RoleState[] states = this.GetStates( category );
            foreach (RoleState roleState in states)
            {
                string stateName = this.GetLocalizedStateName( roleState );

                // The key is the enum name so SelectState can find the tab; the Tag holds the
                // RoleState value for settings lookups.
                UltraTab stateTab = tabControl.Tabs.Add( roleState.ToString(), stateName );
                stateTab.Tag = roleState;
            }
        }

        /// <summary>
        /// Puts the Reset States button at the top right, to the left of the tab scroll arrow if
        /// there is one. For example, a 584 wide control with a 136 wide button and no arrow gives
        /// x = 448.
        /// </summary>
        private void PositionResetStatesButton()
        {
            UIElement tabHeaderArea = this.tabCategories.UIElement.GetDescendant( typeof(TabHeaderAreaUIElement) ) as Infragistics.Win.UltraWinTabControl.TabHeaderAreaUIElement;
            
            // Before the tab control builds its header element there is nothing to align against,
            // so the button keeps its current place.
            if (tabHeaderArea == null)
            {
                return;
            }

            int oldTabNextArrowWidth = 0;

            UIElement tabNextArrowElement = tabHeaderArea.GetDescendant (typeof (Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement));

            if (tabNextArrowElement != null)
            {
                Rectangle nextArrowRect = tabNextArrowElement.Rect;
                oldTabNextArrowWidth = nextArrowRect.Width;
            }

            // Only the width of the first scroll-button element found is subtracted.
            this.ddbResetStates.SetBounds( this.Width - (this.ddbResetStates.Width + oldTabNextArrowWidth), 0, this.ddbResetStates.Width, this.ddbResetStates.Height );
        }

        // for the nested tabs.
        private void InitializeStateTabAppearance(UltraTabControl tabControl)
        {
            tabControl.UseFlatMode = DefaultableBoolean.True;
            tabControl.UseHotTracking = DefaultableBoolean.True;
            tabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
            tabControl.UseOsThemes = DefaultableBoolean.False;

            tabControl.Appearance.BackColor = Color.Transparent;
            tabControl.Appearance.BorderColor = Color.Transparent;
            tabControl.Appearance.ForeColor = Color.FromArgb(196, 198, 212);
            tabControl.Appearance.TextVAlign = VAlign.Bottom;
            tabControl.Appearance.FontData.Bold = DefaultableBoolean.True;

            tabControl.ClientAreaAppearance.BackColor = Color.FromArgb(197, 199, 203);
            tabControl.ClientAreaAppearance.BorderColor = Color.Transparent;
            tabControl.HotTrackAppearance.Cursor = Cursors.Hand;
            tabControl.HotTrackAppearance.ForeColor = Color.White;
            tabControl.SelectedTabAppearance.ForeColor = Color.FromArgb(21, 28, 85);
            tabControl.SelectedTabAppearance.ImageBackground = Utils.GetImageFromEmbeddedResource( "tab_nested_selected.png" );
            tabControl.SelectedTabAppearance.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(5, 14, 5, 0);
            tabControl.SelectedTabAppearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
            tabControl.SelectedTabAppearance.TextVAlign = VAlign.Bottom;
            tabControl.TabHeaderAreaAppearance.BackColor = Color.FromArgb(21, 28, 85);
        }

        /// <summary>
        /// Sets the style set and top-level ControlUIRole that the editor should display.
        /// </summary>
        /// <param name="styleSet">The styleset to which the role belongs.</param>
        /// <param name="roleNode">The root ControlUIRole for the editor.</param>
        internal void SetSelectedObject(StyleSetSettings styleSet, RoleNode roleNode)
        {
            this.SetSelectedObject( styleSet, roleNode, false );
        }

        /// <summary>
        /// The fields are always overwritten, but the child editor, tabs and state are refreshed
        /// only when the style set or role node object differs by reference, or when force is set;
        /// passing the same objects again does nothing.
        /// </summary>
        internal void SetSelectedObject(StyleSetSettings styleSet, RoleNode roleNode, bool force)
        {
            // Update data, but only on a change.
            bool needsUpdate = force || !ReferenceEquals( this.selectedStyleSet, styleSet ) ||
                               !ReferenceEquals( this.roleNode, roleNode  );
            this.roleNode = roleNode;
            this.selectedStyleSet = styleSet;

            if (needsUpdate)
            {
                // The refresh order matters: tab visibility and selection must be settled before
                // UpdateStateInfo reads the selected state tab.
                this.UIRolePropertiesEditor.SetSelectedObject( this.SelectedStyleSet, this.RoleNode, force );
                this.UpdateStateTabs();
                this.UpdateStateInfo(force);
            }
        }

   
        /// <summary>
        /// Programmatically sets the selected tab.
        /// </summary>
        /// <param name="roleState">The role state.</param>
        internal void SelectState(RoleState roleState)
        {
            if( this.SelectedStyleSet == null )
                return;

            if( this.RoleNode == null )
                return;

            RoleStateCategory category = this.GetCategory( roleState );
            string categoryName = category.ToString();
            if (!this.tabCategories.Tabs.Exists(categoryName) && this.tabCategories.Tabs[categoryName].Visible == false)
                return;

            // Category tabs are keyed by the category enum name that InitializeTabs used.
            UltraTab categoryTab = this.tabCategories.Tabs[categoryName];
            UltraTabControl ultraTabControl = this.GetStateTabControl( categoryTab );

            string stateName = roleState.ToString();
            // Nothing changes if the state has no tab or its tab is hidden because the state does
            // not apply to this role.
            if (ultraTabControl == null || !ultraTabControl.Tabs.Exists(stateName) || ultraTabControl.Tabs[stateName].Visible == false)
                return;
            UltraTab stateTab = ultraTabControl.Tabs[stateName];

            this.tabCategories.SelectedTab = categoryTab;
            ultraTabControl.SelectedTab = stateTab;
        }

        private void UpdateStateInfo()
        {
            this.UpdateStateInfo( false );
        }

        /// <summary>
        /// With force set, clearing the settings first means the next assignment is a change from
        /// null, even when the same StateSettings object is selected again.
        /// </summary>
        private void UpdateStateInfo(bool force)
        {
            if(  force )
                this.StateEditor.StateSettings = null;

            // The getter resolves the settings from the currently selected nested tab, creating an
            // entry if needed; on the Properties tab it yields null.
            this.StateEditor.StateSettings = this.StateSettings;
        }

        /// <summary>
        /// Shows only the state tabs that apply to the role and hides categories left with none. If
        /// the selected state is hidden, the selection is moved, and the StateEditor is reattached
        /// at the end.
        /// </summary>
        private void UpdateStateTabs()
        {
            bool found = false;

            UltraTabControl ultraTabControl = null;

            this.tabCategories.BeginUpdate();
            // Events are turned off on every tab control while visibility changes, so hiding a
            // selected tab does not fire tab_SelectedTabChanged part way through the update.
            this.tabCategories.EventManager.AllEventsEnabled = false;

            foreach (UltraTab tab in this.tabCategories.Tabs)
            {
                ultraTabControl = GetStateTabControl( tab );
                if( ultraTabControl != null )
                {
                    ultraTabControl.BeginUpdate();
                    ultraTabControl.EventManager.AllEventsEnabled = false;
                }
            }

            Hashtable statesGrayedHash = this.GetStateCommonalityTable();
            
            try
            {
                foreach (UltraTab tab in this.tabCategories.Tabs)
                {
                    bool categoryHasRoles = false;

                    ultraTabControl = GetStateTabControl( tab );
                    if( ultraTabControl != null )
                    {
                        foreach (UltraTab stateTab in ultraTabControl.Tabs)
                        {  
                            RoleState roleState = (RoleState)stateTab.Tag;
                            StateCommonality stateCommonality = (StateCommonality)statesGrayedHash[roleState];

                            switch(stateCommonality)
                            {
                                case StateCommonality.AppliesToRoleAndAllDescendants:                        
                                    stateTab.Visible = true;
                                    categoryHasRoles = true;
                                    break;
                                case StateCommonality.AppliesToRoleOrSomeDescandantsButNotAll:
                                    stateTab.Visible = true;
                                    categoryHasRoles = true;
                                    break;
                                case StateCommonality.DoesNotApply:
                                    // Only the selected state inside the selected category
                                    // matters, since that is the tab the StateEditor is showing.
                                    if ( stateTab.Selected && tab.Selected )
                                        found = true;
                                    stateTab.Visible = false;                        
                                    break;
                            }
                        }

                        // Only tabs that have a nested tab control are changed here, so the
                        // Properties tab stays visible.
                        tab.Visible = categoryHasRoles;
                    }
                }

                // Runs while events are still off, so the highlight uses the visibility just
                // computed.
                this.HighlightUsedRoles();

                if (found)
                {
                    // The first tab is always Properties, so selecting the first tab and then the
                    // next one moves to the tab after Properties, and the nested control then
                    // selects its first state.
                    this.tabCategories.PerformAction( UltraTabControlAction.SelectFirstTab );
                    this.tabCategories.PerformAction( UltraTabControlAction.SelectNextTab );

                    ultraTabControl  = this.GetStateTabControl( this.tabCategories.SelectedTab );
                    if (ultraTabControl != null)
                        ultraTabControl.PerformAction( UltraTabControlAction.SelectFirstTab );
                }
            }
            finally
            {
                this.tabCategories.EndUpdate();
                // Events are restored in finally, so a failure in the loop does not leave the tab
                // controls silent.
                this.tabCategories.EventManager.AllEventsEnabled = true;

                foreach (UltraTab tab in this.tabCategories.Tabs)
                {
                    ultraTabControl = this.GetStateTabControl( tab );
                    if( ultraTabControl != null )
                    {
                        ultraTabControl.EndUpdate();
                        ultraTabControl.EventManager.AllEventsEnabled = true;
                    }
                }
            }

            // Selection may have changed while events were off, which skipped
            // tab_SelectedTabChanged, so the StateEditor is placed on the selected nested
            // control's shared page here.
            ultraTabControl  = this.GetSelectedStateTabControl();
            if( ultraTabControl != null )
                ultraTabControl.SharedControlsPage.Controls.Add( this.StateEditor );
        }

        /// <summary>
        /// These four appearances come from the AppStylist support object, so all editors share the
        /// same highlight colours.
        /// </summary>
        private Appearance CommonStateAppearance
        {
            get { return this.AppStylistSupport.CommonStateAppearance; }
        }

        private Appearance CommonStateAppearanceWithData
        {
            get { return this.AppStylistSupport.CommonStateAppearanceWithData; }
        }

        private Appearance ExistingStateAppearance
        {
            get { return this.AppStylistSupport.ExistingStateAppearance; }
        }

        private Appearance ExistingStateAppearanceWithData
        {
            get { return this.AppStylistSupport.ExistingStateAppearanceWithData; }
        }

        internal bool PreviewChunkVisible
        {
            get { return this.previewChunkVisible; }
            set
            {
                // The value is stored even when no StateEditor exists yet; the StateEditor getter
                // copies it when the editor is created.
                this.previewChunkVisible = value;

                // Tests the field, not the property, so setting this does not create the
                // StateEditor as a side effect.
                if (this.stateEditor != null)
                    this.StateEditor.PreviewChunkVisible = value;
            }
        }

        private RoleNode RoleNode
        {
            get { return this.roleNode; }
        }

        private StyleSetSettings SelectedStyleSet
        {
            get { return this.selectedStyleSet; }
        }

        /// <summary>
        /// Null unless both a style set and a role node are selected; otherwise the style is looked
        /// up by the role node's name.
        /// </summary>
        private StyleSettings StyleSettings
        {
            get
            {
                if( this.SelectedStyleSet == null )
                    return null;
                if( this.RoleNode == null )
                    return null;
                return this.SelectedStyleSet.RoleStyles.GetStyle( this.RoleNode.Name, true );
            }
        }

        private StateEditor StateEditor
        {
            get
            {
                if (this.stateEditor == null)
                {
                    this.stateEditor = new StateEditor();
                    this.stateEditor.PreviewChunkVisible = this.PreviewChunkVisible;
                    // The editor is one instance that tab_SelectedTabChanged and UpdateStateTabs
                    // move between nested tab controls by adding it to their shared controls page.
                    this.stateEditor.Dock = DockStyle.Fill;

                    // Property changes in the state editor refresh the used-state highlight and
                    // are re-raised to this control's listeners.
                    this.stateEditor.RolePropertyChanged += new RolePropertyChangedEventHandler( this.stateEditor_RolePropertyChanged );
                }
                return this.stateEditor;
            }
        }

        private StateSettings StateSettings
        {
            get
            {
                StateSettings state = null;
                // Follows the selected category tab to its nested control and then to the selected
                // state tab; when no state tab is selected, GetStateSettings returns null.
                UltraTabControl nestedTabControl = this.GetSelectedStateTabControl();
                UltraTab selectedNestedTab = null;
                if( nestedTabControl != null )
                    selectedNestedTab = nestedTabControl.SelectedTab;

                state = this.GetStateSettings( selectedNestedTab );

                return state;
            }
        }

        private UIRolePropertiesEditor UIRolePropertiesEditor
        {
            get
            {
                if (this.uiRolePropertiesEditor == null)
                {
                    this.uiRolePropertiesEditor = new UIRolePropertiesEditor();
                    this.uiRolePropertiesEditor.Dock = DockStyle.Fill;
                    // The editor receives the selection at creation time; later changes reach it
                    // through SetSelectedObject.
                    this.uiRolePropertiesEditor.SetSelectedObject( this.SelectedStyleSet, this.RoleNode );
                    this.uiRolePropertiesEditor.RolePropertyChanged += new RolePropertyChangedEventHandler( this.uiRoleProperties_RolePropertyChanged );
                }
                return this.uiRolePropertiesEditor;
            }
        }

        /// <summary>
        /// Gets all of the Infragistics AppStyling controls that are a part of this control or dialog.
        /// </summary>
        /// <returns>All AppStylingControlBase objects on or part of this control or dialog.</returns>
        protected override AppStylingControlBase[] GetAppStylingControls()
        {
            // The order is state editor first, then properties editor; reading these properties
            // creates the editors if they do not exist yet.
            return new AppStylerDialogDependentControlBase[] {
                                                        this.StateEditor,
                UIRolePropertiesEditor };
        }

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();
            // The tool captions are looked up by the tool keys set in InitializeComponent, so
            // those keys must not change.
            this.ddbResetStates.Text = Infragistics.Shared.SR.GetString("RoleEditor_Button_ResetStates");
            this.ultraToolbarsManager1.Tools["Reset Current State"].SharedProps.Caption = Infragistics.Shared.SR.GetString("RoleEditor_Button_ResetCurrentState");
            this.ultraToolbarsManager1.Tools["Reset Role"].SharedProps.Caption = Infragistics.Shared.SR.GetString("RoleEditor_Button_ResetRole");

        }

        internal event RolePropertyChangedEventHandler RolePropertyChanged;
        /// <summary>
        /// Provides notification that a property of a ControlUIRole object has changed.
        /// </summary>
        /// <param name="target">The object on which the property changed.</param>
        /// <param name="propertyName">The name of the changed property.</param>
        protected virtual void OnRolePropertyChanged( object target, string propertyName ) 
        {
            // Re-raised events carry this control as the sender, while the target and property
            // name come from the original change.
            if(null != this.RolePropertyChanged)
                this.RolePropertyChanged( this, new RolePropertyChangedEventArgs(target, propertyName) );
        }

        /// <summary>
        /// Handles selection changes from both the outer and the nested tab controls. On the
        /// Properties tab there is no nested control, so the StateEditor stays where it was and is
        /// not refreshed.
        /// </summary>
        private void tab_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            UltraTabControl ultraTabControl = this.GetSelectedStateTabControl();
            if (ultraTabControl == null)
                return;

            ultraTabControl.SharedControlsPage.Controls.Add( this.StateEditor );
            this.UpdateStateInfo();
        }

        /// <summary>
        /// Only state edits can change which states hold data, so only this handler refreshes the
        /// highlight.
        /// </summary>
        private void stateEditor_RolePropertyChanged(object sender, RolePropertyChangedEventArgs e)
        {
            this.HighlightUsedRoles();
            this.OnRolePropertyChanged( e.Target, e.PropertyName );
        }

        internal void uiRoleProperties_RolePropertyChanged(object sender, RolePropertyChangedEventArgs e)
        {
            this.OnRolePropertyChanged( e.Target, e.PropertyName );
        }

        /// <summary>
        /// The button is positioned by hand, so it must be moved again after every resize to stay
        /// aligned at the right.
        /// </summary>
        private void RoleEditor_Resize(object sender, System.EventArgs e)
        {
            this.PositionResetStatesButton();
        }

        /// <summary>
        /// Tools are matched by key. "Reset Current State" resets the selected state, or, on the
        /// Properties tab, the role properties that are not state-specific. "Reset Role" resets the
        /// whole role.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch( e.Tool.Key )
            {
                case "Reset Current State":
                    if (this.tabCategories.SelectedTab.Key != "Properties")
                    {
                        // No state tab is selected, so there is nothing to reset.
                        if( this.StateSettings == null )
                            return;

                        this.AppStylistSupport.ResetState( this.RoleNode, this.StateSettings.State );
                    }
                    else
                        this.AppStylistSupport.ResetNonStateRoleProperties( this.RoleNode );
                    break;

                case "Reset Role":
                    this.AppStylistSupport.ResetUIRole( this.RoleNode, false );
                    break;
            }   
        }

        /// <summary>
        /// Before the popup opens, the first item's caption is switched to describe what it will
        /// reset. Without a selected state it reads as a properties reset, which matches what
        /// ToolClick does on the Properties tab.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Reset States":
                    bool stateSelected = this.StateSettings != null;
                    if (stateSelected)
                        this.ultraToolbarsManager1.Tools["Reset Current State"].SharedProps.Caption = Infragistics.Shared.SR.GetString("RoleEditor_Button_ResetCurrentState");
                    else
                        this.ultraToolbarsManager1.Tools["Reset Current State"].SharedProps.Caption = Infragistics.Shared.SR.GetString("RoleEditor_Button_ResetProperties");
                    break;
            }
        }

    }
}
