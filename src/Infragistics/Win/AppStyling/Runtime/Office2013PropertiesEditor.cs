/*
 * Edits the Office 2013 settings of the application style library reached through
 * AppStylistSupport: a theme and a color scheme, each picked from an enum-filled combo, plus an
 * optional custom blend color enabled by a check box. UpdateUI copies the library's values into
 * the controls while the handlers are unhooked, then hooks them again, so that loading never
 * writes back. Each later edit goes to AppStylistSupport.RequestPropChange under its property
 * name, and IslPropertyChanged fires only when that request returns true. When no library is
 * available, the editor is disabled and shows each enum's Default with no blend. The blend is
 * stored as Color.Empty whenever the box is clear.
 */
namespace Infragistics.Win.AppStyling.Runtime
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;

	public class Office2013PropertiesEditor : AppStylerDialogDependentControlBase
	{
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkApply;
		private Infragistics.Win.Misc.UltraLabel lblColorScheme;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboColorScheme;
		private Infragistics.Win.Misc.UltraGroupBox grpContainer;
		private System.Windows.Forms.Panel _tcsddTransformColorPlaceholder;
		private Infragistics.Win.Misc.UltraLabel lblTheme;
		/// <summary>
		/// Theme selector filled from Office2013Theme in InitializeUI and written back through
		/// cboTheme_ValueChanged.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboTheme;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created in InitializeUI, not by the designer, which only places
		/// _tcsddTransformColorPlaceholder where it belongs.
		/// </summary>
		private TabbedColorSelectorDropDown tcsddTransformColor;

		internal Office2013PropertiesEditor()
		{
			// The container itself cannot take focus; its child controls are unaffected.
			this.SetStyle( ControlStyles.Selectable, false );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Needs the combos and placeholder panel created by InitializeComponent, so it has to
			// run after it.
			this.InitializeUI();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Code

		#region InitializeComponent
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			this.chkApply = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblColorScheme = new Infragistics.Win.Misc.UltraLabel();
			this.cboColorScheme = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.grpContainer = new Infragistics.Win.Misc.UltraGroupBox();
			this._tcsddTransformColorPlaceholder = new System.Windows.Forms.Panel();
			this.lblTheme = new Infragistics.Win.Misc.UltraLabel();
			this.cboTheme = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			( (System.ComponentModel.ISupportInitialize)( this.chkApply ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cboColorScheme ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.grpContainer ) ).BeginInit();
			this.grpContainer.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cboTheme ) ).BeginInit();
			this.SuspendLayout();
			// 
			// chkApply
			// 
			appearance39.FontData.Name = "Tahoma";
			appearance39.FontData.SizeInPoints = 8F;
			appearance39.ForeColor = System.Drawing.Color.FromArgb( 139, 143, 152 );
			this.chkApply.Appearance = appearance39;
			this.chkApply.Location = new System.Drawing.Point( 11, 96 );
			this.chkApply.Name = "chkApply";
			this.chkApply.Size = new System.Drawing.Size( 129, 20 );
			this.chkApply.TabIndex = 0;
			this.chkApply.Text = "Apply Color Blend";
			this.chkApply.CheckedChanged += new System.EventHandler( this.chkApply_CheckedChanged );
			// 
			// lblColorScheme
			// 
			appearance42.FontData.Name = "Tahoma";
			appearance42.ForeColor = System.Drawing.Color.FromArgb( 139, 143, 152 );
			this.lblColorScheme.Appearance = appearance42;
			this.lblColorScheme.Location = new System.Drawing.Point( 7, 66 );
			this.lblColorScheme.Name = "lblColorScheme";
			this.lblColorScheme.Size = new System.Drawing.Size( 84, 15 );
			this.lblColorScheme.TabIndex = 1;
			this.lblColorScheme.Text = "Color Scheme:";
			// 
			// cboColorScheme
			// 
			this.cboColorScheme.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right );
			this.cboColorScheme.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboColorScheme.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboColorScheme.Location = new System.Drawing.Point( 146, 62 );
			this.cboColorScheme.Name = "cboColorScheme";
			this.cboColorScheme.Size = new System.Drawing.Size( 165, 21 );
			this.cboColorScheme.TabIndex = 2;
			// 
			// grpContainer
			// 
			this.grpContainer.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.grpContainer.Controls.Add( this.lblTheme );
			this.grpContainer.Controls.Add( this.cboTheme );
			this.grpContainer.Controls.Add( this.lblColorScheme );
			this.grpContainer.Controls.Add( this._tcsddTransformColorPlaceholder );
			this.grpContainer.Controls.Add( this.cboColorScheme );
			this.grpContainer.Controls.Add( this.chkApply );
			this.grpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			appearance.FontData.BoldAsString = "True";
			appearance.FontData.Name = "Tahoma";
			appearance.FontData.SizeInPoints = 8F;
			appearance.ForeColor = System.Drawing.Color.FromArgb( 21, 28, 85 );
			this.grpContainer.HeaderAppearance = appearance;
			this.grpContainer.Location = new System.Drawing.Point( 0, 0 );
			this.grpContainer.Name = "grpContainer";
			this.grpContainer.Size = new System.Drawing.Size( 314, 150 );
			this.grpContainer.TabIndex = 0;
			this.grpContainer.Text = "Office 2013 Settings";
			// 
			// _tcsddTransformColorPlaceholder
			// 
			this._tcsddTransformColorPlaceholder.Location = new System.Drawing.Point( 146, 96 );
			this._tcsddTransformColorPlaceholder.Name = "_tcsddTransformColorPlaceholder";
			this._tcsddTransformColorPlaceholder.Size = new System.Drawing.Size( 39, 26 );
			this._tcsddTransformColorPlaceholder.TabIndex = 4;
			// 
			// lblTheme
			// 
			appearance42 = new Infragistics.Win.Appearance();
			appearance42.FontData.Name = "Tahoma";
			appearance42.ForeColor = System.Drawing.Color.FromArgb( 139, 143, 152 );
			this.lblTheme.Appearance = appearance42;
			this.lblTheme.Location = new System.Drawing.Point( 7, 33 );
			this.lblTheme.Name = "lblTheme";
			this.lblTheme.Size = new System.Drawing.Size( 84, 15 );
			this.lblTheme.TabIndex = 5;
			this.lblTheme.Text = "Theme:";
			// 
			// cboTheme
			// 
			this.cboTheme.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right );
			this.cboTheme.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboTheme.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboTheme.Location = new System.Drawing.Point( 146, 29 );
			this.cboTheme.Name = "cboTheme";
			this.cboTheme.Size = new System.Drawing.Size( 165, 21 );
			this.cboTheme.TabIndex = 6;
			// 
			// Office2013PropertiesEditor
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add( this.grpContainer );
			this.Name = "Office2013PropertiesEditor";
			this.Size = new System.Drawing.Size( 314, 150 );
			( (System.ComponentModel.ISupportInitialize)( this.chkApply ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cboColorScheme ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.grpContainer ) ).EndInit();
			this.grpContainer.ResumeLayout( false );
			this.grpContainer.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cboTheme ) ).EndInit();
			this.ResumeLayout( false );

		}
		#endregion
		#endregion

		#region Initialize UI

		/// <summary>
		/// Fills both combos from their enums, relabels each combo's first item with a localized
		/// string, and creates the blend selector. The ValueChanged and ColorChanged handlers are
		/// not attached until HookEvents runs from UpdateUI.
		/// </summary>
		private void InitializeUI()
		{
			Utils.FillComboFromEnum( cboColorScheme, Office2013ColorScheme.Default );
			this.cboColorScheme.Items[0].DisplayText = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_UseApplicationSetting" );

			// Same pattern as the scheme combo, so the first theme item also gets localized text.
			Utils.FillComboFromEnum(cboTheme, Office2013Theme.Default);
			this.cboTheme.Items[0].DisplayText = Infragistics.Shared.SR.GetString("StyleLibraryPropertiesEditor_UseApplicationSetting");

			this.tcsddTransformColor = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl( this._tcsddTransformColorPlaceholder, this.tcsddTransformColor );
		}

		#endregion // Initialize UI

		#region Hook Events

		private void HookEvents()
		{
			this.tcsddTransformColor.ColorChanged += new ColorChangedEventHandler( tcsddTransformColor_ColorChanged );
			this.cboColorScheme.ValueChanged += new System.EventHandler( this.cboColorScheme_ValueChanged );
			this.cboTheme.ValueChanged += new System.EventHandler(this.cboTheme_ValueChanged);
			this.chkApply.CheckedChanged += new System.EventHandler( this.chkApply_CheckedChanged );
		}

		#endregion // Hook Events

		#region Unhook Events

		private void UnhookEvents()
		{
			this.tcsddTransformColor.ColorChanged -= new ColorChangedEventHandler( tcsddTransformColor_ColorChanged );
			this.cboColorScheme.ValueChanged -= new System.EventHandler( this.cboColorScheme_ValueChanged );
			this.cboTheme.ValueChanged -= new System.EventHandler(this.cboTheme_ValueChanged);
			this.chkApply.CheckedChanged -= new System.EventHandler( this.chkApply_CheckedChanged );
		}

		#endregion // Unhook Events

		#region UpdateUI

		/// <summary>
		/// Updates the control (just does not raise events such as ValueChanged.
		/// </summary>
		public void UpdateUI()
		{
			// Unhooking keeps the assignments below from reaching the ValueChanged, ColorChanged
			// and CheckedChanged handlers, which would otherwise resubmit the library's own
			// values.
			this.UnhookEvents();

			try
			{
				bool libraryAvailable = this.HasApplicationStyleLibrary;
				// With no library the whole editor is disabled, and the else branch fills in
				// defaults.
				this.Enabled = libraryAvailable;

				if ( libraryAvailable )
				{
					// The theme and scheme are read straight from the library and matched to combo
					// items by their enum values.
					this.cboTheme.Value = this.ApplicationStyleLibrary.Office2013Theme;
					this.cboColorScheme.Value = this.ApplicationStyleLibrary.Office2013ColorScheme;
					this.tcsddTransformColor.Color = this.ApplicationStyleLibrary.Office2013CustomBlendColor;
					// An empty stored color means no blend is applied.
					this.chkApply.Checked = ( this.tcsddTransformColor.Color != System.Drawing.Color.Empty );
				}
				else
				{
					this.cboTheme.Value = Office2013Theme.Default;
					this.cboColorScheme.Value = Office2013ColorScheme.Default;
					this.tcsddTransformColor.Color = System.Drawing.Color.Empty;
					this.chkApply.Checked = false;
				}

				// Example: a library blend of Color.Empty gives a clear box and a disabled
				// selector; a stored color gives a checked box and an enabled selector.
				this.tcsddTransformColor.Enabled = this.chkApply.Checked;
			}
			finally
			{
				// Runs even when an assignment above throws, so the editor never stays without its
				// handlers.
				this.HookEvents();
			}
		}

		#endregion // UpdateUI	

		#region ApplicationStyleLibrary

		/// <summary>
		/// Returns null when AppStylistSupport is missing or when it has no library;
		/// HasApplicationStyleLibrary only tests this for null.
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

		#endregion // ApplicationStyleLibrary

		#region HasApplicationStyleLibrary

		private bool HasApplicationStyleLibrary
		{
			get
			{
				return null != this.ApplicationStyleLibrary;
			}
		}

		#endregion // HasApplicationStyleLibrary

		#region Office2013CustomBlendColorResolved

		/// <summary>
		/// Color.Empty while the box is clear, regardless of the selector; otherwise
		/// Utils.GetActualColor applied to the selector's color. Every blend write in this editor
		/// sends this value.
		/// </summary>
		private System.Drawing.Color Office2013CustomBlendColorResolved
		{
			get
			{
				if ( !this.chkApply.Checked )
					return System.Drawing.Color.Empty;

				return Utils.GetActualColor( this.tcsddTransformColor.Color );
			}
		}

		#endregion // Office2013CustomBlendColorResolved	
	
		#region LocalizeStrings

		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			grpContainer.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_Office2013Settings_Label" );
			lblColorScheme.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_ColorScheme_Label" );
			chkApply.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_ApplyColorBlend_Label" );
		}

		#endregion // LocalizeStrings

		#region OnIslPropertyChanged

		/// <summary>
		/// Signals that RequestPropChange accepted a property edit made here; sent with
		/// EventArgs.Empty.
		/// </summary>
		internal event System.EventHandler IslPropertyChanged;

		protected virtual void OnIslPropertyChanged()
		{
			if ( this.IslPropertyChanged != null )
				this.IslPropertyChanged( this, System.EventArgs.Empty );
		}

		#endregion // OnIslPropertyChanged

		#region Event Handlers

		private void tcsddTransformColor_ColorChanged( object sender, ColorSelectionCommittedEventArgs e )
		{
			if ( !this.HasApplicationStyleLibrary )
				return;

			// Sends the resolved value, so the stored blend follows both the selector and the
			// check box.
			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2013CustomBlendColor", Office2013CustomBlendColorResolved ) )
				this.OnIslPropertyChanged();
		}

		private void cboColorScheme_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !this.HasApplicationStyleLibrary )
				return;

			UltraComboEditor cbo = sender as UltraComboEditor;

			// The cast needs the combo's Value to be a boxed Office2013ColorScheme.
			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2013ColorScheme", (Office2013ColorScheme)cbo.Value ) )
				this.OnIslPropertyChanged();
		}

		private void chkApply_CheckedChanged( object sender, System.EventArgs e )
		{
			UltraCheckEditor chk = sender as UltraCheckEditor;
			bool isChecked = chk.Checked;

			this.tcsddTransformColor.Enabled = isChecked;

			// Clearing the box stores Color.Empty, and checking it stores the selector's current
			// color, without the selector being touched.
			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2013CustomBlendColor", Office2013CustomBlendColorResolved ) )
				this.OnIslPropertyChanged();
		}

		private void cboTheme_ValueChanged(object sender, EventArgs e)
		{
			if (!this.HasApplicationStyleLibrary)
				return;

			UltraComboEditor cbo = sender as UltraComboEditor;

			// Writes the theme under the "Office2013Theme" property name; the cast needs Value to
			// be a boxed Office2013Theme.
			if (this.AppStylistSupport.RequestPropChange(this.ApplicationStyleLibrary, "Office2013Theme", (Office2013Theme)cbo.Value))
				this.OnIslPropertyChanged();
		}
		#endregion  // Event Handlers
	}
}
