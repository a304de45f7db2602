/*
 * Edits the Office 2010 settings of the application style library that AppStylistSupport holds: a
 * color scheme picked from a combo, and an optional custom blend color switched on by a check box.
 * UpdateUI loads the library's values into the controls with handlers detached, then reattaches
 * them. After that, a user edit is sent through AppStylistSupport.RequestPropChange, and
 * IslPropertyChanged is raised only when that call returns true. With no library, the whole editor
 * is disabled and shows defaults. A clear check box is stored as Color.Empty, and UpdateUI reads
 * Color.Empty back as a clear box.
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

	public class Office2010PropertiesEditor : AppStylerDialogDependentControlBase
	{
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkApply;
		private Infragistics.Win.Misc.UltraLabel lblColorScheme;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboColorScheme;
		private Infragistics.Win.Misc.UltraGroupBox grpContainer;
		private System.Windows.Forms.Panel _tcsddTransformColorPlaceholder;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Built in InitializeUI rather than in designer code; the designer only lays out a
		/// placeholder panel for it.
		/// </summary>
		private TabbedColorSelectorDropDown tcsddTransformColor;

		internal Office2010PropertiesEditor()
		{
			// Only this container stops taking focus; its child editors stay selectable.
			this.SetStyle( ControlStyles.Selectable, false );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent, because it fills cboColorScheme and passes on the
			// placeholder panel that the designer code creates.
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
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			this.chkApply = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblColorScheme = new Infragistics.Win.Misc.UltraLabel();
			this.cboColorScheme = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.grpContainer = new Infragistics.Win.Misc.UltraGroupBox();
			this._tcsddTransformColorPlaceholder = new System.Windows.Forms.Panel();
			( (System.ComponentModel.ISupportInitialize)( this.chkApply ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cboColorScheme ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.grpContainer ) ).BeginInit();
			this.grpContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkApply
			// 
			appearance39.FontData.Name = "Tahoma";
			appearance39.FontData.SizeInPoints = 8F;
			appearance39.ForeColor = System.Drawing.Color.FromArgb( 139, 143, 152 );
			this.chkApply.Appearance = appearance39;
			this.chkApply.Location = new System.Drawing.Point( 11, 55 );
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
			this.lblColorScheme.Location = new System.Drawing.Point( 7, 25 );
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
			this.cboColorScheme.Location = new System.Drawing.Point( 146, 21 );
			this.cboColorScheme.Name = "cboColorScheme";
			this.cboColorScheme.Size = new System.Drawing.Size( 165, 21 );
			this.cboColorScheme.TabIndex = 2;
			// 
			// grpContainer
			// 
			this.grpContainer.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.grpContainer.Controls.Add( this.lblColorScheme );
			this.grpContainer.Controls.Add( this._tcsddTransformColorPlaceholder );
			this.grpContainer.Controls.Add( this.cboColorScheme );
			this.grpContainer.Controls.Add( this.chkApply );
			this.grpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			appearance40.FontData.BoldAsString = "True";
			appearance40.FontData.Name = "Tahoma";
			appearance40.FontData.SizeInPoints = 8F;
			appearance40.ForeColor = System.Drawing.Color.FromArgb( 21, 28, 85 );
			this.grpContainer.HeaderAppearance = appearance40;
			this.grpContainer.Location = new System.Drawing.Point( 0, 0 );
			this.grpContainer.Name = "grpContainer";
			this.grpContainer.Size = new System.Drawing.Size( 314, 107 );
			this.grpContainer.TabIndex = 0;
			this.grpContainer.Text = "Office 2010 Settings";
			// 
			// _tcsddTransformColorPlaceholder
			// 
			this._tcsddTransformColorPlaceholder.Location = new System.Drawing.Point( 146, 55 );
			this._tcsddTransformColorPlaceholder.Name = "_tcsddTransformColorPlaceholder";
			this._tcsddTransformColorPlaceholder.Size = new System.Drawing.Size( 39, 26 );
			this._tcsddTransformColorPlaceholder.TabIndex = 4;
			// 
			// Office2010PropertiesEditor
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add( this.grpContainer );
			this.Name = "Office2010PropertiesEditor";
			this.Size = new System.Drawing.Size( 314, 107 );
			( (System.ComponentModel.ISupportInitialize)( this.chkApply ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cboColorScheme ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.grpContainer ) ).EndInit();
			this.grpContainer.ResumeLayout( false );
			this.grpContainer.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion
		#endregion

		#region Initialize UI

		/// <summary>
		/// Fills the scheme combo from the Office2010ColorScheme enum, replaces the first item's
		/// text with a localized string, and creates the blend selector. Only HookEvents attaches
		/// the ColorChanged and ValueChanged handlers, so these controls forward nothing until
		/// UpdateUI has run.
		/// </summary>
		private void InitializeUI()
		{
			Utils.FillComboFromEnum( cboColorScheme, Office2010ColorScheme.Default );
			this.cboColorScheme.Items[0].DisplayText = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_UseApplicationSetting" );

			this.tcsddTransformColor = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl( this._tcsddTransformColorPlaceholder, this.tcsddTransformColor );
		}

		#endregion // Initialize UI

		#region Hook Events

		private void HookEvents()
		{
			this.tcsddTransformColor.ColorChanged += new ColorChangedEventHandler( tcsddTransformColor_ColorChanged );
			this.cboColorScheme.ValueChanged += new System.EventHandler( this.cboColorScheme_ValueChanged );
			this.chkApply.CheckedChanged += new System.EventHandler( this.chkApply_CheckedChanged );
		}

		#endregion // Hook Events

		#region Unhook Events

		private void UnhookEvents()
		{
			this.tcsddTransformColor.ColorChanged -= new ColorChangedEventHandler( tcsddTransformColor_ColorChanged );
			this.cboColorScheme.ValueChanged -= new System.EventHandler( this.cboColorScheme_ValueChanged );
			this.chkApply.CheckedChanged -= new System.EventHandler( this.chkApply_CheckedChanged );
		}

		#endregion // Unhook Events

		#region UpdateUI

		/// <summary>
		/// Updates the control (just does not raise events such as ValueChanged.
		/// </summary>
		public void UpdateUI()
		{
			// Detached so that pushing the library's own values into the controls does not send
			// them back through RequestPropChange or raise IslPropertyChanged.
			this.UnhookEvents();

			try
			{
				bool libraryAvailable = this.HasApplicationStyleLibrary;
				this.Enabled = libraryAvailable;

				if ( libraryAvailable )
				{
					this.cboColorScheme.Value = this.ApplicationStyleLibrary.Office2010ColorScheme;
					this.tcsddTransformColor.Color = this.ApplicationStyleLibrary.Office2010CustomBlendColor;
					// An empty stored blend color means no blend, so the check box shows whether a
					// color is stored.
					this.chkApply.Checked = this.tcsddTransformColor.Color != System.Drawing.Color.Empty;
				}
				else
				{
					this.cboColorScheme.Value = Office2010ColorScheme.Default;
					this.tcsddTransformColor.Color = System.Drawing.Color.Empty;
					this.chkApply.Checked = false;
				}

				// Example: a stored blend of Color.Empty leaves the box clear and the selector
				// disabled; any other stored color checks the box and enables the selector.
				this.tcsddTransformColor.Enabled = this.chkApply.Checked;
			}
			finally
			{
				// In finally, so handlers come back even if reading the library or setting a
				// control throws.
				this.HookEvents();
			}
		}

		#endregion // UpdateUI	

		#region ApplicationStyleLibrary

		/// <summary>
		/// Null either when there is no AppStylistSupport or when it holds no library.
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

		#region Office2010CustomBlendColorResolved

		/// <summary>
		/// Value stored for the blend: Color.Empty while the box is clear, whatever the selector
		/// shows; otherwise the selector's color passed through Utils.GetActualColor.
		/// </summary>
		private System.Drawing.Color Office2010CustomBlendColorResolved
		{
			get
			{
				if ( !this.chkApply.Checked )
					return System.Drawing.Color.Empty;

				return Utils.GetActualColor( this.tcsddTransformColor.Color );
			}
		}

		#endregion // Office2010CustomBlendColorResolved	
	
		#region LocalizeStrings

		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			grpContainer.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_Office2010Settings_Label" );
			lblColorScheme.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_ColorScheme_Label" );
			chkApply.Text = Infragistics.Shared.SR.GetString( "StyleLibraryPropertiesEditor_ApplyColorBlend_Label" );
		}

		#endregion // LocalizeStrings

		#region OnIslPropertyChanged

		/// <summary>
		/// Raised with EventArgs.Empty after RequestPropChange accepts an edit made here.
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

			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2010CustomBlendColor", Office2010CustomBlendColorResolved ) )
				this.OnIslPropertyChanged();
		}

		private void cboColorScheme_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !this.HasApplicationStyleLibrary )
				return;

			UltraComboEditor cbo = sender as UltraComboEditor;

			// The cast unboxes the combo's Value, so that Value must be an Office2010ColorScheme.
			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2010ColorScheme", (Office2010ColorScheme)cbo.Value ) )
				this.OnIslPropertyChanged();
		}

		private void chkApply_CheckedChanged( object sender, System.EventArgs e )
		{
			UltraCheckEditor chk = sender as UltraCheckEditor;
			bool isChecked = chk.Checked;

			this.tcsddTransformColor.Enabled = isChecked;

			// Toggling the box alone changes the stored blend: unchecking sends Color.Empty, and
			// checking sends the selector's current color.
			if ( this.AppStylistSupport.RequestPropChange( this.ApplicationStyleLibrary, "Office2010CustomBlendColor", Office2010CustomBlendColorResolved ) )
				this.OnIslPropertyChanged();
		}

		#endregion Event Handlers	
	
	}
}
