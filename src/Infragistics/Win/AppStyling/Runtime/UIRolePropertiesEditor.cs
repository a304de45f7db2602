/*
 * Editor panel for a role's border style and button style within a selected style set.
 * SetSelectedObject stores the style set and role node and, when either changes or a refresh is
 * forced, hands the role's style settings to the base editor. ResetUI and PopulateUI fill the two
 * combos from those settings and enable each one only when the role supports its property. A user
 * change in either combo asks AppStylistSupport to accept the new value and, if allowed, raises a
 * role property change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.AppStyling.Definitions;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
	internal class UIRolePropertiesEditor : Infragistics.Win.AppStyling.Runtime.EditorSegmentBase
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private Infragistics.Win.AppStyling.Runtime.RoleNode roleNode;
		
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboBorderStyle;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboButtonStyle;
		private Infragistics.Win.Misc.UltraLabel lblButtonStyle;
		private Infragistics.Win.Misc.UltraLabel lblBorderStyle;

        private StyleSetSettings selectedStyleSet;

		/// <summary>
		/// The combos are filled with enum values here, but their ValueChanged events stay unhooked
		/// until the first ResetUI or PopulateUI, because HookEvents is called only from their
		/// finally blocks.
		/// </summary>
		public UIRolePropertiesEditor() : base( )
		{
			InitializeComponent();
			InitializeUI();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIRolePropertiesEditor));
			this.cboBorderStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cboButtonStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblButtonStyle = new Infragistics.Win.Misc.UltraLabel();
			this.lblBorderStyle = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.cboBorderStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboButtonStyle)).BeginInit();
			this.SuspendLayout();
			// 
			// cboBorderStyle
			// 
			this.cboBorderStyle.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboBorderStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboBorderStyle.Location = new System.Drawing.Point(148, 9);
			this.cboBorderStyle.Name = "cboBorderStyle";
			this.cboBorderStyle.Size = new System.Drawing.Size(144, 23);
			this.cboBorderStyle.TabIndex = 1;
			// 
			// cboButtonStyle
			// 
			this.cboButtonStyle.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboButtonStyle.Location = new System.Drawing.Point(148, 38);
			this.cboButtonStyle.Name = "cboButtonStyle";
			this.cboButtonStyle.Size = new System.Drawing.Size(144, 23);
			this.cboButtonStyle.TabIndex = 6;
			// 
			// lblButtonStyle
			// 
			this.lblButtonStyle.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblButtonStyle.Location = new System.Drawing.Point(16, 40);
			this.lblButtonStyle.Name = "lblButtonStyle";
			this.lblButtonStyle.Size = new System.Drawing.Size(132, 23);
			this.lblButtonStyle.TabIndex = 4;
			this.lblButtonStyle.Text = "Button Style:";
			// 
			// lblBorderStyle
			// 
			this.lblBorderStyle.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblBorderStyle.Location = new System.Drawing.Point(16, 16);
			this.lblBorderStyle.Name = "lblBorderStyle";
			this.lblBorderStyle.Size = new System.Drawing.Size(132, 23);
			this.lblBorderStyle.TabIndex = 5;
			this.lblBorderStyle.Text = "Border Style:";
			// 
			// UIRolePropertiesEditor
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblBorderStyle);
			this.Controls.Add(this.lblButtonStyle);
			this.Controls.Add(this.cboButtonStyle);
			this.Controls.Add(this.cboBorderStyle);
			this.Name = "UIRolePropertiesEditor";
			this.Size = new System.Drawing.Size(528, 224);
			((System.ComponentModel.ISupportInitialize)(this.cboBorderStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboButtonStyle)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void InitializeUI()
		{
			Utils.FillComboFromEnum(this.cboBorderStyle, UIElementBorderStyle.Default);
			Utils.FillComboFromEnum(this.cboButtonStyle, UIElementButtonStyle.Default);
		}

		private void HookEvents()
		{
			cboBorderStyle.ValueChanged += new EventHandler(cboBorderStyle_ValueChanged);
			cboButtonStyle.ValueChanged += new EventHandler(cboButtonStyle_ValueChanged);
		}

		private void UnHookEvents()
		{
			cboBorderStyle.ValueChanged -= new EventHandler(cboBorderStyle_ValueChanged);
			cboButtonStyle.ValueChanged -= new EventHandler(cboButtonStyle_ValueChanged);
		}

		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			this.lblBorderStyle.Text = SR.GetString("UIRolePropertiesEditor_Label_BorderStyle");
			this.lblButtonStyle.Text = SR.GetString("UIRolePropertiesEditor_Label_ButtonStyle");
		}

		protected override void ResetUI()
		{
			base.ResetUI ();
			// Events are unhooked while values are set in code, so these assignments are not sent
			// as property change requests; finally rehooks them even if a set throws.
			UnHookEvents();
			try
			{
				this.cboBorderStyle.Value = UIElementBorderStyle.Default;
				this.cboButtonStyle.Value = UIElementButtonStyle.Default;
				this.cboBorderStyle.Enabled = false;
				this.cboButtonStyle.Enabled = false;
			}
			finally
			{
				HookEvents();
			}
		}

		protected override void PopulateUI()
		{
			base.PopulateUI ();
			UnHookEvents();
			try
			{
				// A non-null StyleSettings implies a non-null role node, so roleNode is used below
				// without a check; when it is null, the combos keep their previous values and
				// enabled state.
				if (this.StyleSettings != null)
				{
					this.cboBorderStyle.Value = this.StyleSettings.BorderStyle;
					this.cboButtonStyle.Value = this.StyleSettings.ButtonStyle; 
				
					this.cboBorderStyle.Enabled = this.roleNode.IsPropertySupported( SupportedRoleProperties.BorderStyle );
					this.cboButtonStyle.Enabled = this.roleNode.IsPropertySupported( SupportedRoleProperties.ButtonStyle );
				}
			}
			finally
			{
				HookEvents();
			}
		}

		#region Data Properties

		internal void SetSelectedObject( StyleSetSettings styleSet, RoleNode roleNode )
		{
			this.SetSelectedObject( styleSet, roleNode, false );
		}

        internal void SetSelectedObject( StyleSetSettings styleSet, RoleNode roleNode,bool force )
		{		
            // Compared before the fields are overwritten; the same references with force false
            // leave EditObject untouched.
            bool changed = force || this.selectedStyleSet != styleSet || this.roleNode != roleNode;
			this.roleNode = roleNode;
            this.selectedStyleSet      = styleSet;

			if( changed )
			{
				this.EditObject = this.StyleSettings;

				// Only a forced call also raises OnEditObjectChanged directly.
				if ( force )
					OnEditObjectChanged();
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

        private StyleSettings StyleSettings
        {
            get
            {
                if ( this.SelectedStyleSet == null )
                    return null;

                if ( this.RoleNode == null )
                    return null;

                // Null unless both a style set and a role node are selected; otherwise the role's
                // entry is looked up by role name in the set's RoleStyles.
                return this.SelectedStyleSet.RoleStyles.GetStyle( this.RoleNode.Name, true );
            }
        }
		#endregion

		#region Event Handlers

		private void cboBorderStyle_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor combo = sender as UltraComboEditor;
			UIElementBorderStyle borderStyle = (UIElementBorderStyle)combo.Value;
			bool lAllowed = false;
			// Nothing is requested while SendPropChangeRequests is false; lAllowed then stays
			// false, so no property change is raised either.
			if (SendPropChangeRequests)
			{
				lAllowed = this.AppStylistSupport.RequestPropChange(this.StyleSettings,
					"BorderStyle", borderStyle);
			}
			if (lAllowed)
			{ 
				OnRolePropertyChanged(this.StyleSettings, "BorderStyle");

			}
		}

		private void cboButtonStyle_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor combo = sender as UltraComboEditor;
			// Unlike the border handler, this one returns when the value is not a
			// UIElementButtonStyle, for example when it is null.
			if (!(combo.Value is UIElementButtonStyle))
				return;
			UIElementButtonStyle buttonStyle = (UIElementButtonStyle)combo.Value;
			bool lAllowed = false;
			if (SendPropChangeRequests)
			{ 
				lAllowed = this.AppStylistSupport.RequestPropChange(this.StyleSettings,
					"ButtonStyle", buttonStyle);
			}
			if (lAllowed)
			{ 
				OnRolePropertyChanged(this.StyleSettings, "ButtonStyle");
			}
		}

		#endregion
	}
}
