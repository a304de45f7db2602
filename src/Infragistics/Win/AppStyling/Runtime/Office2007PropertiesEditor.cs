/*
 * Edits the Office 2007 color scheme and custom blend color of the application style library
 * reached through AppStylistSupport. UpdateUI loads the combo, color selector and check box from
 * the library, or from defaults when there is none, with the change handlers detached. Afterwards
 * each user edit goes through AppStylistSupport.RequestPropChange, and IslPropertyChanged is
 * raised only when that request succeeds. The check box decides whether the blend color is sent as
 * chosen or as Color.Empty.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	public class Office2007PropertiesEditor : Infragistics.Win.AppStyling.Runtime.AppStylerDialogDependentControlBase
	{
        private UltraCheckEditor chkApply;
        private UltraLabel lblColorScheme;
        private UltraComboEditor cboColorScheme;
        private UltraGroupBox grpContainer;
        private System.Windows.Forms.Panel _tcsddTransformColorPlaceholder;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Built in InitializeUI, not in InitializeComponent, and then handed to
        /// Utils.ReplacePlaceHolderControl along with the placeholder panel.
        /// </summary>
        private TabbedColorSelectorDropDown tcsddTransformColor;

		/// <summary>
		/// Marks the control as not selectable before the child controls are created.
		/// </summary>
		internal Office2007PropertiesEditor()
		{
			// This call is required by the Windows.Forms Designer.
            this.SetStyle( ControlStyles.Selectable, false );
			InitializeComponent();

            this.InitializeUI();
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.chkApply = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblColorScheme = new Infragistics.Win.Misc.UltraLabel();
            this.cboColorScheme = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.grpContainer = new Infragistics.Win.Misc.UltraGroupBox();
            this._tcsddTransformColorPlaceholder = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.chkApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboColorScheme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContainer)).BeginInit();
            this.grpContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkApply
            // 
            appearance1.FontData.Name = "Tahoma";
            appearance1.FontData.SizeInPoints = 8F;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(139, 143, 152);
            this.chkApply.Appearance = appearance1;
            this.chkApply.Location = new System.Drawing.Point(11, 55);
            this.chkApply.Name = "chkApply";
            this.chkApply.Size = new System.Drawing.Size(129, 20);
            this.chkApply.TabIndex = 0;
            this.chkApply.Text = "Apply Color Blend";
            this.chkApply.CheckedChanged += new System.EventHandler(this.chkApply_CheckedChanged);
            // 
            // lblColorScheme
            // 
            appearance2.FontData.Name = "Tahoma";
            appearance2.ForeColor = System.Drawing.Color.FromArgb(139, 143, 152);
            this.lblColorScheme.Appearance = appearance2;
            this.lblColorScheme.Location = new System.Drawing.Point(7, 25);
            this.lblColorScheme.Name = "lblColorScheme";
            this.lblColorScheme.Size = new System.Drawing.Size(84, 15);
            this.lblColorScheme.TabIndex = 1;
            this.lblColorScheme.Text = "Color Scheme:";
            // 
            // cboColorScheme
            // 
            this.cboColorScheme.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.cboColorScheme.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.cboColorScheme.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboColorScheme.Location = new System.Drawing.Point(146, 21);
            this.cboColorScheme.Name = "cboColorScheme";
            this.cboColorScheme.Size = new System.Drawing.Size(165, 21);
            this.cboColorScheme.TabIndex = 2;
            // 
            // grpContainer
            // 
            this.grpContainer.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.grpContainer.Controls.Add(this.lblColorScheme);
            this.grpContainer.Controls.Add(this._tcsddTransformColorPlaceholder);
            this.grpContainer.Controls.Add(this.cboColorScheme);
            this.grpContainer.Controls.Add(this.chkApply);
            this.grpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Tahoma";
            appearance3.FontData.SizeInPoints = 8F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.grpContainer.HeaderAppearance = appearance3;
            this.grpContainer.Location = new System.Drawing.Point(0, 0);
            this.grpContainer.Name = "grpContainer";
            this.grpContainer.Size = new System.Drawing.Size(314, 107);
            this.grpContainer.TabIndex = 0;
            this.grpContainer.Text = "Office 2007 Settings";
            // 
            // _tcsddTransformColorPlaceholder
            // 
            this._tcsddTransformColorPlaceholder.Location = new System.Drawing.Point(146, 55);
            this._tcsddTransformColorPlaceholder.Name = "_tcsddTransformColorPlaceholder";
            this._tcsddTransformColorPlaceholder.Size = new System.Drawing.Size(39, 26);
            this._tcsddTransformColorPlaceholder.TabIndex = 4;
            // 
            // Office2007PropertiesEditor
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpContainer);
            this.Name = "Office2007PropertiesEditor";
            this.Size = new System.Drawing.Size(314, 107);
            ((System.ComponentModel.ISupportInitialize)(this.chkApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboColorScheme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContainer)).EndInit();
            this.grpContainer.ResumeLayout(false);
            this.grpContainer.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Must run after InitializeComponent, because it uses cboColorScheme and the placeholder
        /// panel created there.
        /// </summary>
        private void InitializeUI()
        {
            Utils.FillComboFromEnum(this.cboColorScheme, Infragistics.Win.Office2007ColorScheme.Default);
            // The first combo item's display text is replaced with a localized string.
            this.cboColorScheme.Items[0].DisplayText = SR.GetString("StyleLibraryPropertiesEditor_UseApplicationSetting");

            this.tcsddTransformColor = new TabbedColorSelectorDropDown();
            Utils.ReplacePlaceHolderControl( this._tcsddTransformColorPlaceholder, this.tcsddTransformColor );
        }

        /// <summary>
        /// HookEvents and UnhookEvents list the same three handlers, so the two calls in UpdateUI
        /// pair up.
        /// </summary>
        private void HookEvents()
        {
            this.tcsddTransformColor.ColorChanged += new ColorChangedEventHandler(this.tcsddTransformColor_ColorChanged);
            this.cboColorScheme.ValueChanged += new System.EventHandler(this.cboColorScheme_ValueChanged);
            this.chkApply.CheckedChanged += new System.EventHandler(this.chkApply_CheckedChanged);
        }

        private void UnhookEvents()
        {
            this.tcsddTransformColor.ColorChanged -= new ColorChangedEventHandler(this.tcsddTransformColor_ColorChanged);
            this.cboColorScheme.ValueChanged -= new System.EventHandler(this.cboColorScheme_ValueChanged);
            this.chkApply.CheckedChanged -= new System.EventHandler(this.chkApply_CheckedChanged);
        }

        /// <summary>
        /// Refreshes every control from the current style library without sending property change
        /// requests back to it.
        /// </summary>
        public void UpdateUI()
        {
            this.UnhookEvents();
            try
            {
                // With no library the whole control is disabled and the controls show Default, an
                // empty color and an unchecked box.
                bool enable = this.HasApplicationStyleLibrary;
                
                this.Enabled = enable;

                if (enable)
                {
                    this.cboColorScheme.Value = this.ApplicationStyleLibrary.Office2007ColorScheme;
                    this.tcsddTransformColor.Color = this.ApplicationStyleLibrary.Office2007CustomBlendColor;
                    // The check box state comes from the stored color, so a library blend color of
                    // Color.Empty shows the box unchecked.
                    this.chkApply.Checked = !this.tcsddTransformColor.Color.IsEmpty;
                }
                else
                {
                    this.cboColorScheme.Value = Office2007ColorScheme.Default;
                    this.tcsddTransformColor.Color = Color.Empty;
                    this.chkApply.Checked = false;
                }

                // The selector is usable only while the box is checked, the same rule
                // chkApply_CheckedChanged applies.
                this.tcsddTransformColor.Enabled = this.chkApply.Checked;
            }
            finally
            {
                // In finally, so the handlers are reattached even if loading a library value
                // throws.
                this.HookEvents();
            }
        }

        #region Properties
        /// <summary>
        /// Returns null both when AppStylistSupport is null and when it has no library.
        /// </summary>
        private ApplicationStyleLibrary ApplicationStyleLibrary
        {
            get 
            {
                if ( this.AppStylistSupport == null )
                    return null;
 
                return this.AppStylistSupport.ApplicationStyleLibrary; 
            }
        }

        private bool HasApplicationStyleLibrary
        {
            get { return this.ApplicationStyleLibrary != null; }
        }

        /// <summary>
        /// The blend color value that is actually requested: an unchecked box yields Color.Empty,
        /// so unchecking clears the blend instead of keeping the last picked color.
        /// </summary>
        private Color Office2007CustomBlendColorResolved
        {
            get
            {
                if ((this.chkApply.Checked == false))
                    return Color.Empty;

                return Utils.GetActualColor( this.tcsddTransformColor.Color );
            }
        }
        #endregion

        /// <summary>
        /// Calls the base first, then replaces the header, label and check box text with localized
        /// strings.
        /// </summary>
        internal override void LocalizeStrings()
        {
            base.LocalizeStrings ();

            this.grpContainer.Text = SR.GetString("StyleLibraryPropertiesEditor_Office2007Settings_Label");
            this.lblColorScheme.Text = SR.GetString("StyleLibraryPropertiesEditor_ColorScheme_Label");
            this.chkApply.Text = SR.GetString("StyleLibraryPropertiesEditor_ApplyColorBlend_Label");
        }

		#region Events
        /// <summary>
        /// Raised after a successful RequestPropChange from any of the three handlers.
        /// </summary>
        internal event System.EventHandler IslPropertyChanged;
        protected virtual void OnIslPropertyChanged()
        {
            if (this.IslPropertyChanged != null)
                this.IslPropertyChanged(this, EventArgs.Empty);
        }	
		#endregion

		#region Event Handlers

        private void tcsddTransformColor_ColorChanged(object sender, Infragistics.Win.AppStyling.Runtime.ColorSelectionCommittedEventArgs e)
        {
            // With no library there is nothing to change, so the request is skipped.
            if (this.HasApplicationStyleLibrary == false)
                return;

            // Sends the resolved value rather than the selector's raw color, so the check box
            // state is honored here too.
            bool success = this.AppStylistSupport.RequestPropChange(this.ApplicationStyleLibrary, 
                                                                    "Office2007CustomBlendColor",
                                                                    this.Office2007CustomBlendColorResolved);
            if (success)
                this.OnIslPropertyChanged();
        }

		private void cboColorScheme_ValueChanged(object sender, System.EventArgs e)
		{
            if (this.HasApplicationStyleLibrary == false)
                return;

            UltraComboEditor comboEditor = sender as UltraComboEditor;

            // The combo's Value is cast straight to Office2007ColorScheme, which relies on the
            // combo having been filled from that enum in InitializeUI.
            bool success = this.AppStylistSupport.RequestPropChange(this.ApplicationStyleLibrary,
                                                                    "Office2007ColorScheme",
                                                                    (Office2007ColorScheme)comboEditor.Value);
            if (success)
                this.OnIslPropertyChanged();

		}

        private void chkApply_CheckedChanged(object sender, System.EventArgs e)
        {
            UltraCheckEditor checkEditor = sender as UltraCheckEditor;

            // The check box may be toggled during UpdateUI; this handler is detached while
            // UpdateUI loads the controls.
            bool applyEnabled = checkEditor.Checked;
            this.tcsddTransformColor.Enabled = applyEnabled;

            // Both checking and unchecking send a request, with the picked color or Color.Empty as
            // the value.
            bool success = this.AppStylistSupport.RequestPropChange(this.ApplicationStyleLibrary,
                                                                    "Office2007CustomBlendColor",
                                                                    this.Office2007CustomBlendColorResolved);
            if (success)
                this.OnIslPropertyChanged();

        }
		#endregion
	}
}
