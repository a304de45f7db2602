/*
 * Shows the style sets of an application style library in a drop-down list and offers a toolbar to
 * add, remove or manage them. For the selected set it shows the set it is based on, and an image
 * of the icons of the component roles that target it. Assigning ApplicationStyleLibrary fills the
 * combo through PopulateStyleSets. Each change of the combo's value runs UpdateStyleSetInfo, which
 * rebuilds the based-on link, the icon image and its tooltip, and then raises
 * StyleSetSelectionCommitted. The toolbar commands go through AppStylistSupport. The icon image is
 * rebuilt whenever picDefault is resized.
 */
using Infragistics.Shared;

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for StyleSetListDropDown.
	/// </summary>
	public class StyleSetListDropDown : Infragistics.Win.AppStyling.Runtime.AppStylerDialogDependentControlBase
	{
		#region Controls
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboStyleSet;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel StyleSetListDropDown_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _StyleSetListDropDown_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picDefault;
		private Infragistics.Win.Misc.UltraGroupBox ugbStyleSets;
		private Infragistics.Win.Misc.UltraLabel lblActiveStyleSet;
		private Infragistics.Win.Misc.UltraLabel lblDefault;
		private Infragistics.Win.Misc.UltraLabel lblBasedOnLabel;
		private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel lblBasedOn;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		#endregion Controls
		private System.ComponentModel.IContainer components;
		#region Private Variables

		/// <summary>
		/// Gap in pixels between neighbouring role icons. Both the size calculation and the drawing
		/// loop use it, so the drawn layout matches the measured width.
		/// </summary>
		private int defaultComponentListImagePadding = 2;

		/// <summary>
		/// Created lazily by DefaultStyleSetNodeAppearance and set back to null on every
		/// repopulate, so a fresh bold appearance is made for the new list.
		/// </summary>
		private Appearance defaultStyleSetNodeAppearance;
		private ApplicationStyleLibrary applicationStyleLibrary;

		/// <summary>
		/// Loaded once on first use through EllipsisImage. It is appended when the role icons do
		/// not fit the picture box.
		/// </summary>
		private System.Drawing.Image	ellipsisImage;
        #endregion Private Variables


        #region Constructor

        /// <summary>
        /// When the constructor runs, ApplicationStyleLibrary is still null, so InitializeUI's
        /// population only clears the combo and leaves it empty.
        /// </summary>
        internal StyleSetListDropDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize UI
			//
			this.InitializeUI();
		}
		#endregion Constructor

		#region Dispose

		/// <summary>
		/// Disposing the container also disposes the toolbars manager and tooltip manager created
		/// with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion Dispose
			
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage StyleSets");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage StyleSets");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleSetListDropDown));
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.cboStyleSet = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.StyleSetListDropDown_Fill_Panel = new System.Windows.Forms.Panel();
            this.ugbStyleSets = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblBasedOn = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.lblDefault = new Infragistics.Win.Misc.UltraLabel();
            this.lblBasedOnLabel = new Infragistics.Win.Misc.UltraLabel();
            this.lblActiveStyleSet = new Infragistics.Win.Misc.UltraLabel();
            this.picDefault = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cboStyleSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.StyleSetListDropDown_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbStyleSets)).BeginInit();
            this.ugbStyleSets.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboStyleSet
            // 
            this.cboStyleSet.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.cboStyleSet.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.cboStyleSet.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboStyleSet.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.cboStyleSet.Location = new System.Drawing.Point(102, 6);
            this.cboStyleSet.Name = "cboStyleSet";
            this.cboStyleSet.Size = new System.Drawing.Size(180, 23);
            this.cboStyleSet.TabIndex = 2;
            this.cboStyleSet.ValueChanged += new System.EventHandler(this.cboStyleSet_ValueChanged);
            // 
            // ultraToolbarsManager1
            // 
            appearance.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance.BorderColor = System.Drawing.Color.Transparent;
            appearance.ForeColor = System.Drawing.Color.White;
            this.ultraToolbarsManager1.Appearance = appearance;
            this.ultraToolbarsManager1.DesignerFlags = 0;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            // 
            // ultraToolbar1
            // 
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ultraToolbar1.Text = "Main";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            // 
            // buttonTool4
            // 
            appearance4.Image = resources.GetObject("appearance7.Image");
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool4.SharedPropsInternal.Caption = "Add";
            // 
            // buttonTool5
            // 
            appearance5.Image = resources.GetObject("appearance8.Image");
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool5.SharedPropsInternal.Caption = "Remove";
            // 
            // buttonTool6
            // 
            appearance6.Image = resources.GetObject("appearance9.Image");
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool6.SharedPropsInternal.Caption = "Manage StyleSets";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
            this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // StyleSetListDropDown_Fill_Panel
            // 
            this.StyleSetListDropDown_Fill_Panel.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.StyleSetListDropDown_Fill_Panel.Controls.Add(this.ugbStyleSets);
            this.StyleSetListDropDown_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.StyleSetListDropDown_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StyleSetListDropDown_Fill_Panel.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            this.StyleSetListDropDown_Fill_Panel.ForeColor = System.Drawing.Color.FromArgb(248, 248, 250);
            this.StyleSetListDropDown_Fill_Panel.Location = new System.Drawing.Point(0, 25);
            this.StyleSetListDropDown_Fill_Panel.Name = "StyleSetListDropDown_Fill_Panel";
            this.StyleSetListDropDown_Fill_Panel.Size = new System.Drawing.Size(300, 79);
            this.StyleSetListDropDown_Fill_Panel.TabIndex = 0;
            // 
            // ugbStyleSets
            // 
            this.ugbStyleSets.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(7, 7, 7, 7);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ugbStyleSets.Appearance = appearance2;
            this.ugbStyleSets.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ugbStyleSets.Controls.Add(this.lblBasedOn);
            this.ugbStyleSets.Controls.Add(this.lblDefault);
            this.ugbStyleSets.Controls.Add(this.lblBasedOnLabel);
            this.ugbStyleSets.Controls.Add(this.lblActiveStyleSet);
            this.ugbStyleSets.Controls.Add(this.cboStyleSet);
            this.ugbStyleSets.Controls.Add(this.picDefault);
            this.ugbStyleSets.Location = new System.Drawing.Point(5, 1);
            this.ugbStyleSets.Name = "ugbStyleSets";
            this.ugbStyleSets.Size = new System.Drawing.Size(290, 71);
            this.ugbStyleSets.TabIndex = 16;
            // 
            // lblBasedOn
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            appearance8.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance8.ForeColor = System.Drawing.Color.White;
            this.lblBasedOn.Appearance = appearance8;
            this.lblBasedOn.Location = new System.Drawing.Point(103, 29);
            this.lblBasedOn.Name = "lblBasedOn";
            this.lblBasedOn.Size = new System.Drawing.Size(185, 16);
            this.lblBasedOn.TabIndex = 9;
            this.lblBasedOn.TabStop = true;
            this.lblBasedOn.Value = "";
            this.lblBasedOn.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.lblBasedOn_LinkClicked);
            // 
            // lblDefault
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.TextHAlignAsString = "Right";
            this.lblDefault.Appearance = appearance7;
            this.lblDefault.Location = new System.Drawing.Point(43, 49);
            this.lblDefault.Name = "lblDefault";
            this.lblDefault.Size = new System.Drawing.Size(123, 14);
            this.lblDefault.TabIndex = 8;
            this.lblDefault.Text = "Default for Controls:";
            // 
            // lblBasedOnLabel
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.TextHAlignAsString = "Right";
            this.lblBasedOnLabel.Appearance = appearance9;
            this.lblBasedOnLabel.Location = new System.Drawing.Point(2, 29);
            this.lblBasedOnLabel.Name = "lblBasedOnLabel";
            this.lblBasedOnLabel.Size = new System.Drawing.Size(103, 14);
            this.lblBasedOnLabel.TabIndex = 7;
            this.lblBasedOnLabel.Text = "Based On:";
            // 
            // lblActiveStyleSet
            // 
            appearance12.BackColor = System.Drawing.Color.Transparent;
            this.lblActiveStyleSet.Appearance = appearance12;
            this.lblActiveStyleSet.Location = new System.Drawing.Point(2, 9);
            this.lblActiveStyleSet.Name = "lblActiveStyleSet";
            this.lblActiveStyleSet.Size = new System.Drawing.Size(96, 23);
            this.lblActiveStyleSet.TabIndex = 6;
            this.lblActiveStyleSet.Text = "Active StyleSet:";
            // 
            // picDefault
            // 
            this.picDefault.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.picDefault.BackColor = System.Drawing.Color.Transparent;
            this.picDefault.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDefault.Location = new System.Drawing.Point(168, 48);
            this.picDefault.Name = "picDefault";
            this.picDefault.ScaleImage = Infragistics.Win.ScaleImage.Never;
            this.picDefault.Size = new System.Drawing.Size(120, 24);
            this.picDefault.TabIndex = 5;
            this.picDefault.Resize += new System.EventHandler(this.picDefault_Resize);
            // 
            // _StyleSetListDropDown_Toolbars_Dock_Area_Left
            // 
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.White;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Left";
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 79);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StyleSetListDropDown_Toolbars_Dock_Area_Right
            // 
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.White;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(300, 25);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Right";
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 79);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StyleSetListDropDown_Toolbars_Dock_Area_Top
            // 
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.White;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Top";
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(300, 25);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _StyleSetListDropDown_Toolbars_Dock_Area_Bottom
            // 
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.White;
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 104);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Name = "_StyleSetListDropDown_Toolbars_Dock_Area_Bottom";
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(300, 0);
            this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Standard;
            // 
            // StyleSetListDropDown
            // 
            this.Controls.Add(this.StyleSetListDropDown_Fill_Panel);
            this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._StyleSetListDropDown_Toolbars_Dock_Area_Bottom);
            this.Name = "StyleSetListDropDown";
            this.Size = new System.Drawing.Size(300, 104);
            ((System.ComponentModel.ISupportInitialize)(this.cboStyleSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.StyleSetListDropDown_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbStyleSets)).EndInit();
            this.ugbStyleSets.ResumeLayout(false);
            this.ugbStyleSets.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion


		#region InitializeUI

		/// <summary>
		/// Left alignment makes the composite icon strip start at the left edge of picDefault.
		/// </summary>
		private void InitializeUI()
		{
			this.picDefault.Appearance.ImageHAlign = HAlign.Left;

			PopulateStyleSets();
		}

		#endregion InitializeUI

		#region CalcDefaultComponentListImageSize
		/// <summary>
		/// Measures images laid side by side: the width is the sum of the widths plus one padding
		/// between each pair, and the height is the tallest image. Example: two images 16 and 20
		/// wide, 16 and 18 high, padding 2 gives 16+20+2 = 38 by 18. An empty list gives
		/// Size.Empty.
		/// </summary>
		private Size CalcDefaultComponentListImageSize( ArrayList imagesList )
		{
			if ( imagesList.Count == 0 )
				return Size.Empty;

			int maxHeight = 0;
			int totalWidth = 0;

			// Calculate max height and total width
			//
			foreach ( Image img in imagesList )
			{
				if ( img == null )
					continue;

				maxHeight = Math.Max( maxHeight, img.Height );
				totalWidth += img.Width;
			}

			// Add padding
			//
			totalWidth += ( imagesList.Count - 1 ) * this.defaultComponentListImagePadding;

			return new Size( totalWidth, maxHeight );
		}
		#endregion CalcDefaultComponentListImageSize

		#region DeleteStyleSet
		/// <summary>
		/// Picks a neighbour to select before deleting: the previous item, or the next one when the
		/// first item is selected, or none when only one item exists. The combo is changed only if
		/// AppStylistSupport reports success. Example: three items with index 0 selected selects
		/// index 1, then removes item 0.
		/// </summary>
		private void DeleteStyleSet()
		{
			StyleSetSettings selectedStyleSet = this.SelectedStyleSet;
			if ( selectedStyleSet == null )
				return;

			int selectedStyleSetIndex = this.cboStyleSet.SelectedIndex;

			// Handle the selection when we get removed
			//
			int nextIndex = 0;
			int maxIndex = this.cboStyleSet.Items.Count - 1;

			// A single item leaves nothing to select after removal, so the value is cleared.
			if ( maxIndex == 0 )
				nextIndex = -1;
			else if ( selectedStyleSetIndex > 0 )
				nextIndex = selectedStyleSetIndex - 1;
			else
				nextIndex = selectedStyleSetIndex + 1;

			bool deleteStyleSetResult = this.AppStylistSupport.DeleteStyleSet( selectedStyleSet );

			if ( deleteStyleSetResult )
			{
				if ( nextIndex == -1 )
					this.cboStyleSet.Value = null;
				else
					this.cboStyleSet.SelectedIndex = nextIndex;

				// Remove item from combobox
				//
				this.cboStyleSet.Items.RemoveAt( selectedStyleSetIndex );
			}
		}

		#endregion DeleteStyleSet

		#region GetDefaultComponentList
		private ComponentRoleInfo[] GetDefaultComponentList()
		{
			// Delegate to the method with the styleSet as a parameter.
			//
			return this.GetDefaultComponentList( this.SelectedStyleSet );
		}

		private ComponentRoleInfo[] GetDefaultComponentList( StyleSetSettings styleSet )
		{
			// Delegate to helper method.
			//
			return GetDefaultComponentList( this.ApplicationStyleLibrary, styleSet );
		}

		/// <summary>
		/// Returns the library's roles whose target style set has the same Key as styleSet, in
		/// library order. It returns null rather than an empty array when either argument is null
		/// or no role matches.
		/// </summary>
		internal static ComponentRoleInfo[] GetDefaultComponentList( ApplicationStyleLibrary applicationStyleLibrary, StyleSetSettings styleSet )
		{
			if ( styleSet == null )
				return null;

			if ( applicationStyleLibrary == null )
				return null;

			ArrayList componentListArray = new ArrayList();
			foreach ( ComponentRoleInfo crInfo in applicationStyleLibrary.ComponentRoles )
			{
				StyleSetSettings targetStyleSet = applicationStyleLibrary.GetTargetStyleSet( crInfo.Name );

				// If no target style is associated with this role, or the target style set is not the style set in question, continue on
				//
				if ( targetStyleSet == null || styleSet.Key != targetStyleSet.Key )
					continue;

				componentListArray.Add( crInfo );
			}

			if ( componentListArray.Count == 0 )
				return null;

			return componentListArray.ToArray( typeof( ComponentRoleInfo ) ) as ComponentRoleInfo[];
		}
		#endregion GetDefaultComponentList

		#region GetDefaultComponentListImage
		private Bitmap GetDefaultComponentListImage()
		{
			// Delegate to the method with the styleSet as a parameter.
			//
			return this.GetDefaultComponentListImage( this.SelectedStyleSet );
		}

		/// <summary>
		/// Builds one bitmap with the icon of each role that targets the style set, drawn left to
		/// right. It returns null when there are no roles or no icons. The caller owns the returned
		/// bitmap; UpdateDefaultComponentListImage disposes it on the next refresh.
		/// </summary>
		private Bitmap GetDefaultComponentListImage( StyleSetSettings styleSet )
		{
			ComponentRoleInfo[] componentListArray = this.GetDefaultComponentList( styleSet );
			if ( componentListArray == null )
				return null;

			// First get a list of all the Images
			//
			ArrayList imagesList = new ArrayList();
			foreach ( ComponentRoleInfo crInfo in componentListArray )
			{
				Image img = Utils.GetRoleImage( crInfo, crInfo.Name );
				if ( img == null )
					continue;

				imagesList.Add( img );
			}

			// If nothing was returned, bail
			//
			if ( imagesList.Count == 0 )
				return null;

			Size size = this.CalcDefaultComponentListImageSize( imagesList );

			int pictureWidth = this.picDefault.Width;
			
			// Example: picDefault is 120 wide. Six 16-pixel icons with padding 2 measure 6*16+5*2
			// = 106 and fit. Eight measure 142, so the ellipsis is added and icons are dropped.
			if ( size.Width > pictureWidth )
			{
				// Append our ellipsis image
				//
				imagesList.Add( this.EllipsisImage );

				// Recalc the total width
				//
				size = this.CalcDefaultComponentListImageSize( imagesList );

				// Removing the element at Count-2 always keeps the ellipsis last. The Count > 1
				// test stops the loop once only the ellipsis remains, even if it is still too
				// wide.
				while ( size.Width > pictureWidth && imagesList.Count > 1 )
				{
					// Remove the last image except ellipsis image
					//
					imagesList.Remove( imagesList[imagesList.Count - 2] );
					
					// Recalc the total width
					//
					size = this.CalcDefaultComponentListImageSize( imagesList );
				}
			}

			// Create a new bitmap and draw the Images into it
			//
			Bitmap compositeImage = new Bitmap( size.Width, size.Height );

			Graphics gCompositeImage = System.Drawing.Graphics.FromImage( compositeImage );

			// Each image is drawn at its own pixel size, and startingX advances by width plus
			// padding, the same sum CalcDefaultComponentListImageSize used for the bitmap width.
			int startingX = 0;
			foreach ( Image img in imagesList )
			{
				Rectangle imgRect = new Rectangle( startingX, 0, img.Width, img.Height );

				// Just draw it without alpha
				//
				gCompositeImage.DrawImage( img, imgRect, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel );

				startingX += img.Width + this.defaultComponentListImagePadding;
			}

			// Return the composite Bitmap
			//
			return compositeImage;
		}
		#endregion GetDefaultComponentListImage

		#region ManageStyleSets
		/// <summary>
		/// Opens the style set manager dialog with false; NewStyleSet opens the same dialog with
		/// true.
		/// </summary>
		private void ManageStyleSets()
		{
			this.AppStylistSupport.ShowStyleSetManagerDialog(false);
		}
		#endregion ManageStyleSets

		#region NewStyleSet
		private void NewStyleSet()
		{
			this.AppStylistSupport.ShowStyleSetManagerDialog(true);
		}
		#endregion NewStyleSet

		#region PopulateStyleSets
		private void PopulateStyleSets()
		{
			this.PopulateStyleSets( null );
		}

		/// <summary>
		/// Clears the combo and adds one item per library style set. Each item's value is the
		/// StyleSetSettings object and its text is the set's Key. The library's default set also
		/// gets the localized suffix and the bold appearance. It then selects newSelectedStyleSet,
		/// or else the first item, or null when the list is empty.
		/// </summary>
		private void PopulateStyleSets( StyleSetSettings newSelectedStyleSet )
		{
			// The selection is reset before the items are cleared, so no selection is left
			// pointing into the old list.
			this.cboStyleSet.SelectedIndex = -1;
			this.cboStyleSet.Items.Clear();

			this.defaultStyleSetNodeAppearance = null;

			if ( this.ApplicationStyleLibrary == null )
				return;

			foreach ( StyleSetSettings styleSet in this.ApplicationStyleLibrary.StyleSets )
			{
				// Append "(default StyleSet)" if it's the default StyleSet
				string displayText = styleSet.Key;

				bool isDefaultStyleSet = this.ApplicationStyleLibrary.DefaultStyleSet == styleSet.Key;
				if ( isDefaultStyleSet )
				{
					displayText += " " + SR.GetString( "StyleSetList_DefaultStyleSet_Text" );
				}

				ValueListItem item = this.cboStyleSet.Items.Add( styleSet, displayText );

				if ( isDefaultStyleSet )
					item.Appearance = this.DefaultStyleSetNodeAppearance;
				else
					item.ResetAppearance( );
			}
			if ( newSelectedStyleSet == null )
			{
				if ( this.cboStyleSet.Items.Count > 0 )
					this.cboStyleSet.SelectedIndex = 0;
				else
					this.SelectedStyleSet = null;
			}
			else
			{
				this.SelectedStyleSet = newSelectedStyleSet;
			}
		}
		#endregion PopulateStyleSets

		#region RefreshStyleSetList
		/// <summary>
		/// Besides repopulating, it refreshes the based-on link and the icon image directly for
		/// whatever ends up selected.
		/// </summary>
		internal void RefreshStyleSetList( StyleSetSettings newSelectedStyleSet )
		{
			this.PopulateStyleSets( newSelectedStyleSet );

			this.UpdateStyleSetInfo();
		}
		#endregion RefreshStyleSetList

		#region SetSelectedStyleSet

		/// <summary>
		/// Selects by the combo's display text. The default set's item text carries the appended
		/// suffix.
		/// </summary>
		internal void SetSelectedStyleSet( string styleSetName )
		{
			cboStyleSet.Text = styleSetName;
		}

		#endregion SetSelectedStyleSet

		#region UpdateDefaultComponentListImage
		/// <summary>
		/// Each call builds a new bitmap, so the previous one is disposed first. The tooltip title
		/// reuses lblDefault's text, and the tooltip text lists role names one per line. With no
		/// roles the title is null and the text is empty.
		/// </summary>
		private void UpdateDefaultComponentListImage()
		{
			if ( this.picDefault.Image != null )
				( (Bitmap)this.picDefault.Image ).Dispose();

			Bitmap compositeImage = this.GetDefaultComponentListImage();
			this.picDefault.Image = compositeImage;

			ComponentRoleInfo[] componentList = this.GetDefaultComponentList();
			bool hasComponentList = componentList != null && componentList.Length > 0;

			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info = this.ultraToolTipManager1.GetUltraToolTip( picDefault );
			info.ToolTipTitle = hasComponentList ? lblDefault.Text : null;
			StringBuilder sb = new StringBuilder();

			if ( hasComponentList )
			{
				foreach ( ComponentRoleInfo info2 in componentList )
				{
					if ( sb.Length != 0 )
						sb.Append( Environment.NewLine );
					
					sb.Append( info2.Name );
				}
			}

			info.ToolTipText = sb.ToString();
		}
		#endregion UpdateDefaultComponentListImage

		#region UpdateReferences
		/// <summary>
		/// Rebuilds the list while keeping the current selection, with ValueChanged detached so no
		/// StyleSetSelectionCommitted is raised. The finally block reattaches the handler even if
		/// repopulating throws.
		/// </summary>
		internal void UpdateReferences()
		{
			this.cboStyleSet.ValueChanged -= new EventHandler( this.cboStyleSet_ValueChanged );

			try 
			{
				int selectedIndex = this.cboStyleSet.SelectedIndex;
				// Mapping the combo index to the library's StyleSets relies on PopulateStyleSets
				// adding the items in the library's order.
				StyleSetSettings selectedStyleSet = (selectedIndex >= 0 && selectedIndex < this.cboStyleSet.Items.Count) 
						? this.ApplicationStyleLibrary.StyleSets[selectedIndex] 
						: null;
				PopulateStyleSets( selectedStyleSet ); 
			}
			finally 
			{
				this.cboStyleSet.ValueChanged += new EventHandler( this.cboStyleSet_ValueChanged );
			}
		}
		#endregion UpdateReferences

		#region UpdateStyleSetInfo
		/// <summary>
		/// Shows the selected set's BasedOn as a link whose href and text are both the name. For
		/// example, "Base" becomes &lt;a href="Base"&gt;Base&lt;/a&gt;. The label is empty when
		/// nothing is selected or BasedOn is null. It then refreshes the icon image and tooltip.
		/// </summary>
		internal void UpdateStyleSetInfo()
		{
			const string baseFormattedLink = "<a href=\"{0}\">{0}</a>";

			const string baseFormattedText = "{0}";

			string basedOnLabel = null;
			string basedOn = this.SelectedStyleSet != null 
				? this.SelectedStyleSet.BasedOn
				: null;

			if ( basedOn == null )
				basedOnLabel = string.Format( baseFormattedText, string.Empty );
			else 
			{
				string basedOnLink = string.Format( baseFormattedLink, basedOn );
				basedOnLabel = string.Format( baseFormattedText, basedOnLink );
			}

			this.lblBasedOn.Value = basedOnLabel;

			this.UpdateDefaultComponentListImage();
		}

		#endregion UpdateStyleSetInfo

		#region Properties

		#region ApplicationStyleLibrary
		internal ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get
			{
				return this.applicationStyleLibrary;
			}
			// Assigning the same reference does nothing. A new library repopulates the combo and
			// selects the set returned by Utils.GetDefaultStyleSet.
			set
			{
				if ( this.applicationStyleLibrary == value )
					return;

				this.applicationStyleLibrary = value;
            
				StyleSetSettings selectedStyleSet = Utils.GetDefaultStyleSet( this.applicationStyleLibrary );
				this.PopulateStyleSets( selectedStyleSet );
			}
		}
		#endregion ApplicationStyleLibrary

		#region DefaultStyleSetNodeAppearance
		/// <summary>
		/// One shared instance is used by the default set's combo item.
		/// </summary>
		internal Appearance DefaultStyleSetNodeAppearance
		{
			get
			{
				if ( this.defaultStyleSetNodeAppearance == null )
				{
					this.defaultStyleSetNodeAppearance = new Appearance();
					this.defaultStyleSetNodeAppearance.FontData.Bold = DefaultableBoolean.True;
				}

				return this.defaultStyleSetNodeAppearance;
			}
		}
		#endregion DefaultStyleSetNodeAppearance

		#region EllipsisImage

		private System.Drawing.Image EllipsisImage
		{
			get
			{
				if ( this.ellipsisImage == null )
				{
					this.ellipsisImage = Utils.GetImage( EnumImage.Ellipsis );
				}

				return this.ellipsisImage;
			}
		}

		#endregion // EllipsisImage

		#region SelectedStyleSet
		[ Browsable( false ) ]
		internal StyleSetSettings SelectedStyleSet
		{
			get
			{
				// Each item's value is the StyleSetSettings object itself, so this returns null
				// when nothing is selected.
				return this.cboStyleSet.Value as StyleSetSettings;
			}
			set
			{
				// The check compares references, so assigning the already selected object does not
				// set the combo again.
				if ( this.cboStyleSet.Value == value )
					return;
				
				this.cboStyleSet.Value = value;
			}
		}
		#endregion SelectedStyleSet

		#endregion Properties

		#region LocalizeStrings

		/// <summary>
		/// Reapplies the localized label texts and the captions of the three toolbar tools, looked
		/// up by the keys given in InitializeComponent. It then applies the localized panel font.
		/// </summary>
		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			// Retranslate all text
			// 
			this.lblDefault.Text = SR.GetString( "StyleSetListDropDown_DefaultForControls_Label" );
			this.lblBasedOnLabel.Text = SR.GetString( "StyleSetListDropDown_BasedOn_Label" );
			this.lblActiveStyleSet.Text = SR.GetString( "StyleSetListDropDown_ActiveStyleSet_Label" );

			this.ultraToolbarsManager1.Tools["Add"].SharedProps.Caption = SR.GetString( "StyleSetListDropDown_Button_Add" );
			this.ultraToolbarsManager1.Tools["Remove"].SharedProps.Caption = SR.GetString( "StyleSetListDropDown_Button_Remove" );
			this.ultraToolbarsManager1.Tools["Manage StyleSets"].SharedProps.Caption = SR.GetString( "StyleSetListDropDown_Button_Manage" );

			try 
			{
				string family = SR.GetString( "StyleSetDropDown_Font_Name" );
				// float.Parse and bool.Parse use the current culture's format. A bad resource
				// string throws here and is caught below, which keeps the existing font.
				float emSize = float.Parse( SR.GetString( "StyleSetDropDown_Font_Size" ) );
				bool bold = bool.Parse( SR.GetString( "StyleSetDropDown_Font_Bold" ) );
			
				Font smallFont = this.StyleSetListDropDown_Fill_Panel.Font;
			
				// A new Font is created only when family, size or boldness differ from the panel's
				// current font.
				if ( string.Compare( family, smallFont.Name ) != 0 || 
					emSize != smallFont.Size || 
					bold != smallFont.Bold )
				{
					FontStyle style = (bold == true) ? FontStyle.Bold : FontStyle.Regular;
					this.StyleSetListDropDown_Fill_Panel.Font = new Font( family, emSize, style, GraphicsUnit.Pixel, 0 );
				}
			}
			catch
			{
				// Exception could result form a font string in the localized resx being in the 
				// wrong format. Since this is just cosmetic, don't fail and just use hard-coded string.
			}
		}

		#endregion // LocalizeStrings

		#region Events

		#region StyleSetSelectionCommitted

		/// <summary>
		/// Raised after every change of the combo's value, including changes made in code, with the
		/// new selection, which may be null.
		/// </summary>
		internal event StyleSetSelectionCommittedEventHandler StyleSetSelectionCommitted;

		internal virtual void OnStyleSetSelectionCommitted( StyleSetSettings newSelectedStyleSet )
		{
			if ( this.StyleSetSelectionCommitted != null )
			{
				StyleSetEventArgs e = new StyleSetEventArgs( newSelectedStyleSet );
				this.StyleSetSelectionCommitted( this, e );
			}
		}

		#endregion StyleSetSelectionCommitted
		#endregion Events

		#region ultraToolbarsManager1_BeforeToolbarListDropdown

		/// <summary>
		/// Cancelling the toolbar list drop-down stops the user from opening the menu that shows or
		/// hides toolbars.
		/// </summary>
		private void ultraToolbarsManager1_BeforeToolbarListDropdown( object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e )
		{
			e.Cancel = true;
		}

		#endregion // ultraToolbarsManager1_BeforeToolbarListDropdown

		#region ultraToolbarsManager1_ToolClick

		private void ultraToolbarsManager1_ToolClick( object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e )
		{
			// The keys match the ButtonTool keys created in InitializeComponent; any other key is
			// ignored.
			switch ( e.Tool.Key )
			{
				case "Add":
					this.NewStyleSet();
					break;
				case "Remove":
					this.DeleteStyleSet();
					break;
				case "Manage StyleSets":
					this.ManageStyleSets();
					break;
			}
		}

		#endregion // ultraToolbarsManager1_ToolClick

		#region lblBasedOn_LinkClicked

		private void lblBasedOn_LinkClicked( object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e )
		{
			// The control is presenting links to other StyleSets, and we don't
			// want it trying to deal with them in any way in the UI. Just deal with
			// them manually.
			//
			e.OpenLink = false;

			// LinkRef carries the href, which UpdateStyleSetInfo sets to the based-on set's name,
			// so the name is used as the key into StyleSets.
			this.SelectedStyleSet = this.ApplicationStyleLibrary.StyleSets[ e.LinkRef ];
		}

		#endregion // lblBasedOn_LinkClicked

		#region cboStyleSet_ValueChanged

		/// <summary>
		/// The info is refreshed before the event is raised, so handlers see the labels and image
		/// for the new selection.
		/// </summary>
		private void cboStyleSet_ValueChanged( object sender, System.EventArgs e )
		{
			// Update the text on the UI to reflect the Based On for the StyleSet
			//
			this.UpdateStyleSetInfo();

			// Fire our event
			//
			this.OnStyleSetSelectionCommitted( this.SelectedStyleSet );
		}
		#endregion cboStyleSet_ValueChanged
        /// <summary>
        /// How many role icons fit depends on picDefault's width, so the image is rebuilt on every
        /// resize.
        /// </summary>
        private void picDefault_Resize(object sender, System.EventArgs e)
        {
            this.UpdateDefaultComponentListImage();
        }
    }
}
