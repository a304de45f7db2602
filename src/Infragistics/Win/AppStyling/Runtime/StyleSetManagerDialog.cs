/*
 * Runs a modal dialog for managing the style sets of an application style library: it lists the
 * sets, adds, removes and renames them, picks each set's base set, and assigns component roles to
 * a set. The embedded StyleSetList holds the selection, and its StyleSetSelectionCommitted event
 * drives EnableControls and then PopulateProperties. Edits in the name box, the BasedOn combo and
 * the role check boxes go through AppStylistSupport requests and mark the library dirty only when
 * a request succeeds. The shared isPopulating flag mutes those handlers while code fills the
 * controls. ShowDialog(bool) binds the library before the form loads, and OnLoad then selects
 * either a new set or the support object's current selection.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;

using System.Data;

using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for StyleSetManagerDialog.
	/// </summary>
	internal class StyleSetManagerDialog : System.Windows.Forms.Form
	{
        #region Private Members
        private System.Windows.Forms.Panel StyleSetPropertiesDialog_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Right;
		private System.Windows.Forms.Panel pnlStyleSetList;
		private System.Windows.Forms.Splitter splitter1;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraGroupBox grpBackgroundImage;
		private Infragistics.Win.Misc.UltraLabel lblTextTrimming;
		private Infragistics.Win.UltraWinListView.UltraListView lvComponentRoles;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboBasedOn;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStyleSetName;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraLabel lblExistingStyleSets;
		private Infragistics.Win.Misc.UltraLabel lblBasedOn;
		private Infragistics.Win.Misc.UltraLabel lblStyleSetName;
		private Infragistics.Win.Misc.UltraLabel lblInstructions;
		private Infragistics.Win.Misc.UltraLabel lblControlDefaults;
		private Infragistics.Win.Misc.UltraLabel lblStyleSetManager;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Source of the library, the owning window, the current selection and every change
		/// request. It is set once in the constructor.
		/// </summary>
		private AppStylistSupport appStylistSupport;
		/// <summary>
		/// Backing field for the lazily created StyleSetList property; read it through the property
		/// so the list is created and wired first.
		/// </summary>
		private StyleSetList styleSetList;

		/// <summary>
		/// Set by ShowDialog(bool) and consumed, then reset, by OnLoad.
		/// </summary>
		private bool createNewStyleSet = false;

		/// <summary>
		/// True while code is writing into the editing controls; every change and validation
		/// handler returns early while it is set.
		/// </summary>
		private bool isPopulating = false;
        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// appStylistSupport must be assigned before InitializeUI, because InitializeUI reads the
        /// StyleSetList property, and that getter copies AppStylistSupport into the new list.
        /// InitializeComponent must run first because InitializeUI uses the toolbar tools and the
        /// list panel.
        /// </summary>
        internal StyleSetManagerDialog( AppStylistSupport appStylistSupport )
		{
			this.InitializeComponent( );
			this.appStylistSupport = appStylistSupport;
			this.InitializeUI( );
		}
        #endregion // Constructor

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// components owns the toolbars manager created with it, so disposing it also releases
			// the toolbars.
			if ( disposing && components != null )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}
        #endregion // Dispose

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( )
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleSetManagerDialog));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Make Default");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Spring");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StyleSetManger");
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Make Default");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("Spring");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StyleSetManger");
			this.StyleSetPropertiesDialog_Fill_Panel = new System.Windows.Forms.Panel();
			this.lblExistingStyleSets = new Infragistics.Win.Misc.UltraLabel();
			this.grpBackgroundImage = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblStyleSetManager = new Infragistics.Win.Misc.UltraLabel();
			this.lblBasedOn = new Infragistics.Win.Misc.UltraLabel();
			this.lblStyleSetName = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
			this.lblControlDefaults = new Infragistics.Win.Misc.UltraLabel();
			this.lvComponentRoles = new Infragistics.Win.UltraWinListView.UltraListView();
			this.cboBasedOn = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.txtStyleSetName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblTextTrimming = new Infragistics.Win.Misc.UltraLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlStyleSetList = new System.Windows.Forms.Panel();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.StyleSetPropertiesDialog_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).BeginInit();
			this.grpBackgroundImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lvComponentRoles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboBasedOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStyleSetName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// StyleSetPropertiesDialog_Fill_Panel
			// 
			this.StyleSetPropertiesDialog_Fill_Panel.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
			this.StyleSetPropertiesDialog_Fill_Panel.Controls.Add(this.lblExistingStyleSets);
			this.StyleSetPropertiesDialog_Fill_Panel.Controls.Add(this.grpBackgroundImage);
			this.StyleSetPropertiesDialog_Fill_Panel.Controls.Add(this.splitter1);
			this.StyleSetPropertiesDialog_Fill_Panel.Controls.Add(this.pnlStyleSetList);
			this.StyleSetPropertiesDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.StyleSetPropertiesDialog_Fill_Panel.Location = new System.Drawing.Point(0, 51);
			this.StyleSetPropertiesDialog_Fill_Panel.Name = "StyleSetPropertiesDialog_Fill_Panel";
			this.StyleSetPropertiesDialog_Fill_Panel.Size = new System.Drawing.Size(514, 336);
			this.StyleSetPropertiesDialog_Fill_Panel.TabIndex = 0;
			// 
			// lblExistingStyleSets
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.FontData.BoldAsString = "True";
			appearance1.FontData.Name = "Trebuchet MS";
			appearance1.FontData.SizeInPoints = 9F;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance1.TextHAlignAsString = "Left";
			this.lblExistingStyleSets.Appearance = appearance1;
			this.lblExistingStyleSets.Location = new System.Drawing.Point(6, 0);
			this.lblExistingStyleSets.Name = "lblExistingStyleSets";
			this.lblExistingStyleSets.Size = new System.Drawing.Size(186, 18);
			this.lblExistingStyleSets.TabIndex = 51;
			this.lblExistingStyleSets.Text = "Existing StyleSets";
			// 
			// grpBackgroundImage
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
			appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.grpBackgroundImage.Appearance = appearance2;
			this.grpBackgroundImage.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackgroundImage.Controls.Add(this.lblStyleSetManager);
			this.grpBackgroundImage.Controls.Add(this.lblBasedOn);
			this.grpBackgroundImage.Controls.Add(this.lblStyleSetName);
			this.grpBackgroundImage.Controls.Add(this.ultraGroupBox1);
			this.grpBackgroundImage.Controls.Add(this.lvComponentRoles);
			this.grpBackgroundImage.Controls.Add(this.cboBasedOn);
			this.grpBackgroundImage.Controls.Add(this.txtStyleSetName);
			this.grpBackgroundImage.Controls.Add(this.lblTextTrimming);
			this.grpBackgroundImage.Location = new System.Drawing.Point(205, 12);
			this.grpBackgroundImage.Name = "grpBackgroundImage";
			this.grpBackgroundImage.Size = new System.Drawing.Size(308, 323);
			this.grpBackgroundImage.TabIndex = 50;
			// 
			// lblStyleSetManager
			// 
			appearance3.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance3.FontData.SizeInPoints = 20F;
			appearance3.ForeColor = System.Drawing.Color.White;
			appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 106, 28);
			appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			appearance3.TextHAlignAsString = "Right";
			appearance3.TextVAlignAsString = "Middle";
			this.lblStyleSetManager.Appearance = appearance3;
			this.lblStyleSetManager.AutoSize = true;
			this.lblStyleSetManager.Location = new System.Drawing.Point(-10000, -10000);
			this.lblStyleSetManager.Name = "lblStyleSetManager";
			this.lblStyleSetManager.Size = new System.Drawing.Size(220, 35);
			this.lblStyleSetManager.TabIndex = 16;
			this.lblStyleSetManager.Text = "StyleSet Manager";
			// 
			// lblBasedOn
			// 
			appearance5.BackColor = System.Drawing.Color.Transparent;
			appearance5.FontData.BoldAsString = "True";
			appearance5.FontData.Name = "Trebuchet MS";
			appearance5.FontData.SizeInPoints = 9F;
			appearance5.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance5.TextHAlignAsString = "Right";
			this.lblBasedOn.Appearance = appearance5;
			this.lblBasedOn.Location = new System.Drawing.Point(15, 59);
			this.lblBasedOn.Name = "lblBasedOn";
			this.lblBasedOn.Size = new System.Drawing.Size(105, 18);
			this.lblBasedOn.TabIndex = 58;
			this.lblBasedOn.Text = "Based On:";
			// 
			// lblStyleSetName
			// 
			appearance6.BackColor = System.Drawing.Color.Transparent;
			appearance6.FontData.BoldAsString = "True";
			appearance6.FontData.Name = "Trebuchet MS";
			appearance6.FontData.SizeInPoints = 9F;
			appearance6.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance6.TextHAlignAsString = "Right";
			this.lblStyleSetName.Appearance = appearance6;
			this.lblStyleSetName.Location = new System.Drawing.Point(4, 28);
			this.lblStyleSetName.Name = "lblStyleSetName";
			this.lblStyleSetName.Size = new System.Drawing.Size(116, 18);
			this.lblStyleSetName.TabIndex = 57;
			this.lblStyleSetName.Text = "StyleSet Name:";
			// 
			// ultraGroupBox1
			// 
			appearance7.BackColor = System.Drawing.Color.Transparent;
			appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
			appearance7.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.ultraGroupBox1.Appearance = appearance7;
			this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ultraGroupBox1.Controls.Add(this.lblInstructions);
			this.ultraGroupBox1.Controls.Add(this.lblControlDefaults);
			this.ultraGroupBox1.Location = new System.Drawing.Point(9, 86);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(292, 86);
			this.ultraGroupBox1.TabIndex = 56;
			// 
			// lblInstructions
			// 
			appearance8.BackColor = System.Drawing.Color.Transparent;
			appearance8.FontData.BoldAsString = "True";
			appearance8.FontData.Name = "Trebuchet MS";
			appearance8.FontData.SizeInPoints = 9F;
			appearance8.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance8.TextHAlignAsString = "Left";
			this.lblInstructions.Appearance = appearance8;
			this.lblInstructions.Location = new System.Drawing.Point(2, 21);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(290, 77);
			this.lblInstructions.TabIndex = 50;
			this.lblInstructions.Text = "When a style exists for a control, the Application default style is not applied t" +
    "o that control. Only one style may be specified as the default for any particula" +
    "r control.";
			// 
			// lblControlDefaults
			// 
			appearance9.BackColor = System.Drawing.Color.Transparent;
			appearance9.FontData.BoldAsString = "True";
			appearance9.FontData.Name = "Trebuchet MS";
			appearance9.FontData.SizeInPoints = 9F;
			appearance9.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance9.TextHAlignAsString = "Left";
			this.lblControlDefaults.Appearance = appearance9;
			this.lblControlDefaults.Location = new System.Drawing.Point(0, 2);
			this.lblControlDefaults.Name = "lblControlDefaults";
			this.lblControlDefaults.Size = new System.Drawing.Size(272, 18);
			this.lblControlDefaults.TabIndex = 49;
			this.lblControlDefaults.Text = "Control Defaults";
			// 
			// lvComponentRoles
			// 
			this.lvComponentRoles.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.lvComponentRoles.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.lvComponentRoles.Location = new System.Drawing.Point(11, 176);
			this.lvComponentRoles.Name = "lvComponentRoles";
			this.lvComponentRoles.Size = new System.Drawing.Size(287, 138);
			this.lvComponentRoles.TabIndex = 55;
			this.lvComponentRoles.Text = "ultraListView1";
			this.lvComponentRoles.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
			this.lvComponentRoles.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.lvComponentRoles.ViewSettingsList.MultiColumn = false;
			this.lvComponentRoles.ItemCheckStateChanging += new Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventHandler(this.lvComponentRoles_ItemCheckStateChanging);
			// 
			// cboBasedOn
			// 
			this.cboBasedOn.AlwaysInEditMode = true;
			this.cboBasedOn.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboBasedOn.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboBasedOn.Location = new System.Drawing.Point(128, 56);
			this.cboBasedOn.Name = "cboBasedOn";
			this.cboBasedOn.Size = new System.Drawing.Size(176, 22);
			this.cboBasedOn.TabIndex = 54;
			this.cboBasedOn.ValueChanged += new System.EventHandler(this.cboBasedOn_ValueChanged);
			// 
			// txtStyleSetName
			// 
			this.txtStyleSetName.AlwaysInEditMode = true;
			this.txtStyleSetName.Location = new System.Drawing.Point(128, 24);
			this.txtStyleSetName.Name = "txtStyleSetName";
			this.txtStyleSetName.Size = new System.Drawing.Size(176, 22);
			this.txtStyleSetName.TabIndex = 53;
			this.txtStyleSetName.Validating += new System.ComponentModel.CancelEventHandler(this.txtStyleSetName_Validating);
			// 
			// lblTextTrimming
			// 
			appearance10.BackColor = System.Drawing.Color.Transparent;
			appearance10.FontData.BoldAsString = "True";
			appearance10.FontData.Name = "Trebuchet MS";
			appearance10.FontData.SizeInPoints = 9F;
			appearance10.ForeColor = System.Drawing.Color.FromArgb(68, 73, 119);
			appearance10.TextHAlignAsString = "Left";
			this.lblTextTrimming.Appearance = appearance10;
			this.lblTextTrimming.Location = new System.Drawing.Point(0, 2);
			this.lblTextTrimming.Name = "lblTextTrimming";
			this.lblTextTrimming.Size = new System.Drawing.Size(288, 18);
			this.lblTextTrimming.TabIndex = 49;
			this.lblTextTrimming.Text = "Selected StyleSet";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 336);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// pnlStyleSetList
			// 
			this.pnlStyleSetList.Location = new System.Drawing.Point(8, 18);
			this.pnlStyleSetList.Name = "pnlStyleSetList";
			this.pnlStyleSetList.Size = new System.Drawing.Size(184, 317);
			this.pnlStyleSetList.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			appearance11.BorderColor = System.Drawing.Color.Transparent;
			appearance11.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance9.ImageBackground")));
			appearance11.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnCancel.Appearance = appearance11;
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			appearance12.BorderColor = System.Drawing.Color.Transparent;
			appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance35.ImageBackground")));
			appearance12.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnCancel.HotTrackAppearance = appearance12;
			this.btnCancel.Location = new System.Drawing.Point(443, 392);
			this.btnCancel.Name = "btnCancel";
			appearance13.BorderColor = System.Drawing.Color.Transparent;
			this.btnCancel.PressedAppearance = appearance13;
			this.btnCancel.ShowFocusRect = false;
			this.btnCancel.ShowOutline = false;
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			appearance14.BorderColor = System.Drawing.Color.Transparent;
			appearance14.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance14.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
			appearance14.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance14.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnOK.Appearance = appearance14;
			this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance15.BorderColor = System.Drawing.Color.Transparent;
			appearance15.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance13.ImageBackground")));
			appearance15.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance15.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnOK.HotTrackAppearance = appearance15;
			this.btnOK.Location = new System.Drawing.Point(377, 392);
			this.btnOK.Name = "btnOK";
			appearance16.BorderColor = System.Drawing.Color.Transparent;
			this.btnOK.PressedAppearance = appearance16;
			this.btnOK.ShowFocusRect = false;
			this.btnOK.ShowOutline = false;
			this.btnOK.Size = new System.Drawing.Size(64, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// _StyleSetListDropDown_Toolbars_Dock_Area_Top
			// 
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.White;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Top";
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(522, 51);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			appearance46.BackColor = System.Drawing.Color.Transparent;
			appearance46.ForeColor = System.Drawing.Color.White;
			this.ultraToolbarsManager1.Appearance = appearance46;
			this.ultraToolbarsManager1.DesignerFlags = 0;
			appearance50.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance50.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 229, 33);
			appearance50.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.ultraToolbarsManager1.DockAreaAppearance = appearance50;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(16, 40);
			this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ultraToolbarsManager1.LockToolbars = true;
			this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			controlContainerTool1.ControlName = "lblStyleSetManager";
			controlContainerTool1.InstanceProps.Width = 220;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            labelTool1,
            controlContainerTool1});
			ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			ultraToolbar1.Text = "Main";
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			appearance51.BackColor = System.Drawing.Color.Transparent;
			appearance51.BackColor2 = System.Drawing.Color.Transparent;
			appearance51.BorderColor = System.Drawing.Color.Transparent;
			appearance51.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraToolbarsManager1.ToolbarSettings.HotTrackAppearance = appearance51;
			appearance52.BackColor = System.Drawing.Color.Transparent;
			appearance52.BackColor2 = System.Drawing.Color.Transparent;
			appearance52.BorderColor = System.Drawing.Color.Transparent;
			this.ultraToolbarsManager1.ToolbarSettings.PressedAppearance = appearance52;
			appearance53.Image = resources.GetObject("appearance19.Image");
			buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
			buttonTool4.SharedPropsInternal.Caption = "Add New";
			appearance54.Image = resources.GetObject("appearance20.Image");
			buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
			buttonTool5.SharedPropsInternal.Caption = "Remove";
			buttonTool6.SharedPropsInternal.Caption = "Make Default";
			labelTool2.SharedPropsInternal.Spring = true;
			controlContainerTool2.ControlName = "lblStyleSetManager";
			controlContainerTool2.SharedPropsInternal.Width = 220;
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            labelTool2,
            controlContainerTool2});
			this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _StyleSetListDropDown_Toolbars_Dock_Area_Bottom
			// 
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.White;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 424);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Bottom";
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(522, 0);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _StyleSetListDropDown_Toolbars_Dock_Area_Left
			// 
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.White;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 51);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Left";
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 373);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _StyleSetListDropDown_Toolbars_Dock_Area_Right
			// 
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.White;
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(522, 51);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Right";
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 373);
			this._StyleSetListDropDown_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// StyleSetManagerDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(522, 424);
			this.ControlBox = false;
			this.Controls.Add(this.StyleSetPropertiesDialog_Fill_Panel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "StyleSetManagerDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "StyleSet Manager";
			this.StyleSetPropertiesDialog_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).EndInit();
			this.grpBackgroundImage.ResumeLayout(false);
			this.grpBackgroundImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lvComponentRoles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboBasedOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStyleSetName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion // Component Designer generated code

        #region Private Methods

        #region InitializeUI

        /// <summary>
        /// Sets the starting captions, hosts the style set list and disables app styling.
        /// LocalizeStrings later overwrites the Add and Remove captions in OnLoad.
        /// </summary>
        private void InitializeUI( )
		{
			this.ultraToolbarsManager1.Tools[ "Add" ].SharedProps.Caption = LocalizedStrings.ToolbarButton_StyleSet_Add;
			this.ultraToolbarsManager1.Tools[ "Remove" ].SharedProps.Caption = LocalizedStrings.ToolbarButton_StyleSet_Remove;

			// Reading the StyleSetList property here creates the list and hooks its selection
			// event, so the list exists before any library is bound.
			this.pnlStyleSetList.Controls.Add( this.StyleSetList );
			this.StyleSetList.Dock = System.Windows.Forms.DockStyle.Fill;

			// Keeps the dialog's own look independent of the application styling that it edits.
			AppStylingControlBase.DisableAllAppStyling( this );

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
		}

		#endregion // InitializeUI

        #region ClearProperties

        private void ClearProperties( )
		{
			// Saves and restores the previous flag rather than clearing it, because this runs
			// nested inside PopulateProperties; resetting to false would drop the guard for the
			// rest of the outer call.
			bool priorPopulating = this.isPopulating;
			this.isPopulating = true;

			try
			{
				this.txtStyleSetName.Text = string.Empty;

				// Clearing both the items and the Value leaves no stale base set showing when
				// nothing is selected.
				this.cboBasedOn.Items.Clear( );
				this.cboBasedOn.Value = null;

				foreach( UltraListViewItem currentRoleItem in this.lvComponentRoles.Items )
				{
					currentRoleItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
				}

			}
			finally
			{
				this.isPopulating = priorPopulating;
			}
		}

		#endregion // ClearProperties

		#region DeleteStyleSet

		/// <summary>
		/// The list control owns the selection, so removal is handed to it rather than done through
		/// AppStylistSupport here.
		/// </summary>
		private void DeleteStyleSet( )
		{
			this.StyleSetList.DeleteStyleSet( );
		}

		#endregion // DeleteStyleSet

		#region EnableControls

		/// <summary>
		/// Called after every selection commit, on load and after Make Default, so the enabled
		/// state follows the current selection and the library default.
		/// </summary>
		private void EnableControls( )
		{
			// With no selection every editing control is disabled, so the change handlers below,
			// which read SelectedStyleSet without a null check, are not reached from user input.
			bool enable = this.SelectedStyleSet != null;
			this.txtStyleSetName.Enabled = enable;
			this.cboBasedOn.Enabled = enable;
			this.lvComponentRoles.Enabled = enable;

			// Make Default is offered only for a selected set that is not already the library
			// default.
			bool enableMakeDefault = enable && this.ApplicationStyleLibrary.DefaultStyleSet != this.SelectedStyleSet.Key;

			// The && above short-circuits, so SelectedStyleSet.Key is not read when nothing is
			// selected.
			this.ultraToolbarsManager1.Tools[ "Make Default" ].SharedProps.Enabled = enableMakeDefault;
		}

		#endregion // EnableControls

		#region LocalizeStrings

		/// <summary>
		/// Runs from OnLoad, so these texts replace the designer captions and the LocalizedStrings
		/// captions set in InitializeUI. The tool keys used here must match the designer keys and
		/// the ToolClick switch.
		/// </summary>
		private void LocalizeStrings( )
		{
			this.lblExistingStyleSets.Text = SR.GetString( "StyleSetManager_ExistingStyleSets_Label" );
			this.lblBasedOn.Text = SR.GetString( "StyleSetManager_BasedOn_Label" );
			this.lblStyleSetName.Text = SR.GetString( "StyleSetManager_StyleSetName_Label" );

			this.lblInstructions.Text = SR.GetString( "StyleSetManager_ControlDefaultInfo_Label" );
			this.lblControlDefaults.Text = SR.GetString( "StyleSetManager_ControlDefaults_Label" );
			this.lblTextTrimming.Text = SR.GetString( "StyleSetManager_SelectedStyleSet_Label" );


			this.btnCancel.Text = SR.GetString( "StyleSetManager_Button_Cancel" );
			this.btnOK.Text = SR.GetString( "StyleSetManager_Button_OK" );

			this.ultraToolbarsManager1.Tools[ "Add" ].SharedProps.Caption = SR.GetString( "StyleSetManager_Button_Add" );
			this.ultraToolbarsManager1.Tools[ "Remove" ].SharedProps.Caption = SR.GetString( "StyleSetManager_Button_Remove" );
			this.ultraToolbarsManager1.Tools[ "Make Default" ].SharedProps.Caption = SR.GetString( "StyleSetManager_Button_MakeDefault" );

			this.Text = SR.GetString( "StyleSetManager_Dialog_Title" );
			this.lblStyleSetManager.Text = SR.GetString( "StyleSetManager_StyleSetManager_Label" );
		}

		#endregion // LocalizeStrings

		#region MakeDefault

		/// <summary>
		/// Reached only from the Make Default tool, which EnableControls enables only when a set is
		/// selected. After a successful change, EnableControls disables the tool again because the
		/// selected set is now the default.
		/// </summary>
		private void MakeDefault( )
		{
			// The list and controls are refreshed only when the default actually changed.
			bool success = this.AppStylistSupport.SetDefaultStyleSet( this.SelectedStyleSet.Key );
			if ( success )
			{
				this.StyleSetList.RefreshList( );
				this.EnableControls( );
			}
		}

		#endregion // MakeDefault

		#region NewStyleSet

		/// <summary>
		/// Returns the created set so OnLoad can select it and put focus on its name.
		/// </summary>
		private StyleSetSettings NewStyleSet( )
		{
			// The new set is selected straight away so the editing controls show it.
			StyleSetSettings styleSet = this.AppStylistSupport.NewStyleSet( );
			this.StyleSetList.RefreshList( );
			this.StyleSetList.SelectedStyleSet = styleSet;

			return styleSet;
		}

		#endregion // NewStyleSet

		#region PopulateBasedOnList

		/// <summary>
		/// Rebuilds the combo's entries for the selected set. It is called from PopulateProperties,
		/// which has already set isPopulating.
		/// </summary>
		private void PopulateBasedOnList( )
		{
			
			this.cboBasedOn.Items.Clear( );

			StyleSetSettings selectedStyleSet = this.SelectedStyleSet;
			if ( selectedStyleSet == null )
				return;


			// The null entry lets the user clear BasedOn; it is added before the standard values
			// so it is always first.
			this.cboBasedOn.Items.Add( null, "(None)" );


			// The property is found by name through TypeDescriptor, so whatever converter is
			// attached to BasedOn supplies the candidate base set names.
			PropertyDescriptor propDesc = TypeDescriptor.GetProperties( selectedStyleSet )[ "BasedOn" ];
			System.ComponentModel.TypeConverter tc = propDesc.Converter;
			// The context exposes the selected style set as Instance, letting the converter tailor
			// its list of standard values to that set.
			TypeConverter.StandardValuesCollection std = tc.GetStandardValues( new BasedOnTypeDescriptorContext( selectedStyleSet ) );
			foreach ( object value in std )
			{
				// Null and empty standard values are skipped because the "(None)" entry already
				// stands for no base set.
				if ( value != null && ( (string)value ).Length != 0 )
					this.cboBasedOn.Items.Add( value );
			}

			
		}

		#endregion // PopulateBasedOnList

		#region PopulateComponentsList

		/// <summary>
		/// Adds one item per role in the library, with the role name as both key and caption. The
		/// ComponentRoleInfo is kept in Tag, where PopulateProperties and the check handler read it
		/// back.
		/// </summary>
		private void PopulateComponentsList( )
		{
			// Same nesting rule as ClearProperties: restore the earlier flag value in finally so
			// an exception cannot leave change handlers muted.
			bool priorPopulating = this.isPopulating;
			this.isPopulating = true;

			try
			{
				this.lvComponentRoles.Items.Clear( );
				foreach(ComponentRoleInfo roleInfo in this.ApplicationStyleLibrary.ComponentRoles)
				{
					// Items.Add keys each item by role name, and Items is cleared just above, so
					// the list is rebuilt from scratch on every call.
					UltraListViewItem roleItem = this.lvComponentRoles.Items.Add( roleInfo.Name, roleInfo.Name );
					roleItem.Tag = roleInfo;

					roleItem.Appearance.Image = Utils.GetRoleImage( roleInfo, roleInfo.Name );
				}
			}
			finally
			{
				this.isPopulating = priorPopulating;
			}
		}

		#endregion // PopulateComponentsList

		#region PopulateProperties

		private void PopulateProperties( )
		{
			// Everything set below, including the nested ClearProperties and PopulateBasedOnList
			// calls, runs with change handlers muted.
			bool priorPopulating = this.isPopulating;
			this.isPopulating = true;

			try
			{
				StyleSetSettings styleSetSettings = this.SelectedStyleSet;
				if ( styleSetSettings == null )
				{
					this.ClearProperties( );
				}
				else
				{
					// The name box shows the set's Key; txtStyleSetName_Validating compares the
					// typed text against the same Key.
					this.txtStyleSetName.Text = styleSetSettings.Key;
					this.PopulateBasedOnList( );
					// An empty BasedOn is shown as null so it matches the "(None)" entry added by
					// PopulateBasedOnList.
					this.cboBasedOn.Value = ( styleSetSettings.BasedOn != null && styleSetSettings.BasedOn.Length != 0 ) ? styleSetSettings.BasedOn : null;


					foreach( UltraListViewItem currentRoleItem in this.lvComponentRoles.Items )
					{
						ComponentRoleInfo roleInfo = currentRoleItem.Tag as ComponentRoleInfo;
						// Asks the library which style set the role resolves to, looked up by role
						// name.
						StyleSetSettings targetStyleSetSettings = this.ApplicationStyleLibrary.GetTargetStyleSet( roleInfo.Name );
							
						// A role is checked only when the library resolves that role to this exact
						// style set, so each role shows as checked on at most one set.
						if ( this.SelectedStyleSet == targetStyleSetSettings )
							currentRoleItem.CheckState = System.Windows.Forms.CheckState.Checked;
						else
							currentRoleItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
					}
				}
			}
			finally
			{
				this.isPopulating = priorPopulating;
			}
		}

		#endregion // PopulateProperties

		#region SetApplicationStyleLibrary

		/// <summary>
		/// Binds the list to the library currently held by the support object and rebuilds the role
		/// list. ShowDialog calls it on every showing, so a changed library is picked up.
		/// </summary>
		internal void SetApplicationStyleLibrary( )
		{
			this.StyleSetList.ApplicationStyleLibrary = this.AppStylistSupport.ApplicationStyleLibrary;

			this.StyleSetList.RefreshList( );
			this.PopulateComponentsList( );
		}

		#endregion // SetApplicationStyleLibrary

		#region ShowDialog

		/// <summary>
		/// The library is bound and the list refreshed before showing, because OnLoad selects a set
		/// out of that list.
		/// </summary>
		public DialogResult ShowDialog( bool createNewStyleSet )
		{
			this.SetApplicationStyleLibrary( );

			this.createNewStyleSet = createNewStyleSet;

			// The support object's OwningWindow becomes the owner, which CenterParent uses to
			// position the dialog.
			return this.ShowDialog( this.AppStylistSupport.OwningWindow);
		}

		#endregion // ShowDialog
		
		#region VerifyHasSelectedStyleSet

		private void VerifyHasSelectedStyleSet( )
		{
			this.StyleSetList.VerifyHasSelectedStyleSet( );
		}

		#endregion // VerifyHasSelectedStyleSet
        #endregion // Private Methods

        #region Public Properties, methods, etc.

        #region AppStylistSupport
        internal AppStylistSupport AppStylistSupport
		{
			get
			{
				return this.appStylistSupport;
			}
		}
        #endregion // AppStylistSupport

        #region ApplicationStyleLibrary

        /// <summary>
        /// Not cached: each read goes through AppStylistSupport, so it always reflects whatever
        /// library the support object holds now.
        /// </summary>
        private ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get
			{
				return this.AppStylistSupport.ApplicationStyleLibrary;
			}
		}

		#endregion // ApplicationStyleLibrary

		#region SelectedStyleSet

		/// <summary>
		/// Holds no state of its own; the selection lives in the StyleSetList control.
		/// </summary>
		internal StyleSetSettings SelectedStyleSet
		{
			get
			{
				return this.StyleSetList.SelectedStyleSet;
			}
			set
			{
				this.StyleSetList.SelectedStyleSet = value;
			}
		}

		#endregion // SelectedStyleSet

		#region StyleSetList

		/// <summary>
		/// Created on first use and wired to AppStylistSupport and to the selection event.
		/// InitializeUI touches it in the constructor, so it exists before the dialog loads.
		/// </summary>
		private StyleSetList StyleSetList
		{
			// The event handler is attached only once, because creation happens only while the
			// field is null.
			get
			{
				if ( this.styleSetList == null )
				{
					this.styleSetList = new StyleSetList( );
					this.styleSetList.AppStylistSupport = this.AppStylistSupport;
					this.styleSetList.StyleSetSelectionCommitted += new StyleSetSelectionCommittedEventHandler( StyleSetList_StyleSetSelectionCommitted );
				}

				return this.styleSetList;
			}
		}

		#endregion // StyleSetList

		#region OnLoad

		/// <summary>
		/// Raising event when the control/form is being loaded. - Raises the Load event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// Localizing before selecting ensures the caption text is in place before the panels
			// are filled.
			this.LocalizeStrings( );

			// Clearing the selection first means the following assignment always changes it, so
			// the properties panel is refreshed even when the same set is selected again.
			this.SelectedStyleSet = null;

			if ( this.createNewStyleSet )
			{
                // Reset so the request to create a set applies to one load only.
                this.createNewStyleSet = false;

				StyleSetSettings styleSet = this.NewStyleSet( );
				this.SelectedStyleSet = styleSet;

				// Focusing the name box and selecting its text lets the user type a name for the
				// new set straight away.
				this.txtStyleSetName.Focus( );
				this.txtStyleSetName.SelectAll( );
			}
			else
			{
				// The support object's selection may be null; in that case EnableControls below
				// disables the editors.
				this.SelectedStyleSet = this.AppStylistSupport.SelectedStyleSet;
			}

			// Called explicitly, so the enabled state is correct even if the selection assignments
			// above did not lead to a commit event.
			this.EnableControls( );
		}

		#endregion // OnLoad

		#endregion // Public Properties, methods, etc.

		#region EventHandlers

		#region ultraToolbarsManager1_BeforeToolbarListDropdown

		private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
		{
			// Cancelling stops the toolbar list drop-down, keeping the fixed toolbar from being
			// customised.
			e.Cancel = true;
		}

		#endregion // ultraToolbarsManager1_BeforeToolbarListDropdown

		#region StyleSetList_StyleSetSelectionCommitted

		/// <summary>
		/// EnableControls runs first, so controls are disabled before PopulateProperties clears
		/// them for a null selection.
		/// </summary>
		private void StyleSetList_StyleSetSelectionCommitted( object sender, StyleSetEventArgs e )
		{
			this.EnableControls( );
			this.PopulateProperties( );
		}

		#endregion // StyleSetList_StyleSetSelectionCommitted

		#region ultraToolbarsManager1_ToolClick

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Forces pending validation first, so a name still being edited is committed or
			// rejected before Add, Remove or Make Default act on the selection. If the rename
			// fails, no toolbar command runs.
			bool success = this.Validate( );
			if ( !success )
				return;


			// Keys are the designer tool keys; any other tool key falls through and does nothing.
			switch(e.Tool.Key)
			{
				case "Add":
					this.NewStyleSet( );
					break;
				case "Remove":
					this.DeleteStyleSet( );
					break;
				case "Make Default":
					this.MakeDefault( );
					break;
			}
		}

		#endregion // ultraToolbarsManager1_ToolClick

		#region btnOK_Click

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// btnOK is also the AcceptButton, so pressing Enter closes the dialog with OK through
			// this handler as well.
			this.DialogResult = DialogResult.OK;
		}

		#endregion // btnOK_Click

		#region cboBasedOn_ValueChanged

		private void cboBasedOn_ValueChanged(object sender, System.EventArgs e)
		{
			// While the dialog is filling its own controls, value changes come from code rather
			// than the user and must not be pushed back into the style set.
			if ( this.isPopulating )
				return;

			// This handler is attached only to cboBasedOn, so the cast yields that combo.
			Infragistics.Win.UltraWinEditors.UltraComboEditor comboEditor = sender as Infragistics.Win.UltraWinEditors.UltraComboEditor;

			// Skips the change when the combo text already equals the stored BasedOn, so
			// re-selecting the same entry neither raises a property change request nor marks the
			// library dirty.
			if ( this.SelectedStyleSet.BasedOn == comboEditor.Text )
				return;

			// Sends Value rather than Text, so picking "(None)" requests a null BasedOn. For
			// example, with BasedOn "Base", choosing "(None)" makes Text differ from "Base", and
			// the request carries null.
			bool success = this.AppStylistSupport.RequestPropChange( this.SelectedStyleSet, "BasedOn", comboEditor.Value );

			if ( success )
			{
				this.AppStylistSupport.SetIsDirty( true );
			}
        }

        #endregion // cboBasedOn_ValueChanged

        #region BasedOnTypeDescriptorContext

        /// <summary>
        /// A minimal descriptor context whose only content is the style set passed to the BasedOn
        /// converter; it has no container, property descriptor or services.
        /// </summary>
        private class BasedOnTypeDescriptorContext : System.ComponentModel.ITypeDescriptorContext, System.IServiceProvider
		{
			/// <summary>
			/// The set handed to the BasedOn converter, exposed through Instance.
			/// </summary>
			private StyleSetSettings styleSetSettings;

            #region Constructor

            internal BasedOnTypeDescriptorContext(StyleSetSettings styleSetSettings )
			{
				this.styleSetSettings = styleSetSettings;

			}
			#endregion // Constructor

			#region ITypeDescriptorContext Members

			/// <summary>
			/// No-op; this context never reports component changes.
			/// </summary>
			public void OnComponentChanged()
			{
			}

			/// <summary>
			/// Always allows the change; this context only serves standard values and never guards
			/// edits.
			/// </summary>
			public bool OnComponentChanging()
			{
				return true;
			}

			/// <summary>
			/// Container, PropertyDescriptor and GetService all return null, so the converter can
			/// use only Instance.
			/// </summary>
			public System.ComponentModel.IContainer Container
			{
				get
				{
					return null;
				}
			}

			public object Instance
			{
				get
				{
					return this.styleSetSettings;
				}
			}

			public System.ComponentModel.PropertyDescriptor PropertyDescriptor
			{
				get
				{
					return null;
				}
			}

			#endregion

			#region IServiceProvider Members

			public object GetService(Type serviceType)
			{
				return null;
			}

			#endregion

		}
			#endregion // BasedOnTypeDescriptorContext

		#region txtStyleSetName_Validating

		/// <summary>
		/// Fires when focus leaves the name box, and also when ToolClick calls Validate; a cancel
		/// here makes Validate return false.
		/// </summary>
		private void txtStyleSetName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( this.isPopulating )
				return;

			Infragistics.Win.UltraWinEditors.UltraTextEditor textEditor = sender as Infragistics.Win.UltraWinEditors.UltraTextEditor;

			// An unchanged name is accepted without calling RenameStyleSet, so tabbing through the
			// box does not mark the library dirty.
			if ( this.SelectedStyleSet.Key == textEditor.Text )
				return;

			// The support object decides whether the new name is accepted.
			bool success = this.AppStylistSupport.RenameStyleSet( this.SelectedStyleSet, textEditor.Text );

			// A refused rename cancels validation so focus stays in the name box; the user cannot
			// leave it until the name is accepted or restored to the current key.
			e.Cancel = !success;

			if ( success )
			{
				this.AppStylistSupport.SetIsDirty( true );
				// The list is refreshed so it shows the new name.
				this.StyleSetList.RefreshList( );
			}
			else
			{
				// Focus is put back explicitly in addition to the cancel, so the caret returns to
				// the name box.
				this.txtStyleSetName.Focus( );
			}
		}

		#endregion // txtStyleSetName_Validating

		#region lvComponentRoles_ItemCheckStateChanging

		private void lvComponentRoles_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventArgs e)
		{
			// Checks set by PopulateProperties or ClearProperties happen under isPopulating;
			// without this guard, loading a style set would add or remove target components.
			if ( this.isPopulating )
				return;

			// The Tag holds the ComponentRoleInfo stored by PopulateComponentsList.
			ComponentRoleInfo roleInfo = e.Item.Tag as ComponentRoleInfo;
			bool success = false;
			// Any new state other than Checked, including Indeterminate, is treated as a removal.
			if ( e.NewValue == CheckState.Checked )
			{
				success = this.AppStylistSupport.AddTargetComponent( this.SelectedStyleSet, roleInfo );
			}
			else
			{
				success = this.AppStylistSupport.RemoveTargetComponent( this.SelectedStyleSet, roleInfo );
			}

			// Cancelling keeps the check box in step with the library: if the add or remove is
			// refused, the item keeps its old check state.
			e.Cancel = !success;

			if ( success )
			{
				this.AppStylistSupport.SetIsDirty( true );
			}
		}
		#endregion // lvComponentRoles_ItemCheckStateChanging

		#endregion // EventHandlers

	}
}
