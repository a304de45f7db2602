/*
 * Runs a modal dialog where the user picks either one of five system sounds or a sound file or
 * URL, previews it, or removes the sound. InitializeUI localizes the texts, wires the handlers and
 * loads the initial value into one of two mutually exclusive options. The handlers keep those
 * options exclusive and recompute which buttons are enabled. Ok and Remove Sound both close with
 * DialogResult.OK, after which the caller reads Value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc.Design
{
	/// <summary>
	/// Dialog used to select a system sound or a sound file or URL.
	/// </summary>
	public class SoundEditor : Form
	{
		/// <summary>
		/// Set while OnCheckBoxCheckedChanged runs, because setting the other check box's Checked
		/// raises the same handler again; the nested call returns at once.
		/// </summary>
		private bool isInOnCheckBoxCheckedChanged;
		/// <summary>
		/// Captured once in InitializeUI; Remove Sound is enabled only when the dialog opened with
		/// a non-null value.
		/// </summary>
		private bool initialValueWasNull;
		/// <summary>
		/// Set by the Remove Sound button; makes Value return an empty string whatever option is
		/// checked.
		/// </summary>
		private bool removeSound;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpSystemSounds;
		private CheckBox chkUseSystemSounds;
		private ComboBox cboSystemSounds;
		private System.Windows.Forms.GroupBox grpFileOrURL;
		private TextBox txtFileOrURL;
		private CheckBox chkUseFileOrURL;
		private Button cmdPlay;
		private Button cmdOk;
		private Button cmdCancel;
		private Button cmdBrowse;
		private Button cmdRemoveSound;

		public SoundEditor( object initialValue )
		{
			this.InitializeComponent();
			this.InitializeUI( initialValue );
		}

		/// <summary>
		/// Play and Ok are enabled only when the checked option has something to play: non-empty
		/// text for file or URL, or a selected combo item for system sounds.
		/// </summary>
		private void UpdateButtonEnabledStates()
		{
			bool useSystemSounds = this.chkUseSystemSounds.Checked;
			bool useFileOrURL = this.chkUseFileOrURL.Checked;

			if ( ( useFileOrURL && this.txtFileOrURL.Text.Length > 0 ) || ( useSystemSounds && this.cboSystemSounds.SelectedItem != null ) )
			{
				this.cmdPlay.Enabled = true;
				this.cmdOk.Enabled = true;
			}
			else
			{
				this.cmdPlay.Enabled = false;
				this.cmdOk.Enabled = false;
			}

			this.cmdCancel.Enabled = true;
			this.cmdRemoveSound.Enabled = !this.initialValueWasNull;
		}

		private void InitializeUI( object initialValue )
		{
			IList<Button> buttons = new Button[] { this.cmdPlay, this.cmdOk, this.cmdCancel, this.cmdBrowse, this.cmdRemoveSound };
			IList<CheckBox> checkBoxes = new CheckBox[] { this.chkUseSystemSounds, this.chkUseFileOrURL };

			this.Text = MiscResourceLoader.GetString( "SoundEditor_Title" );

			// Resource keys come from each control's Name, so cmdOk reads SoundEditor_cmdOk_Text;
			// renaming a control changes the key it looks up.
			for ( int i = 0; i < buttons.Count; i++ )
			{
				Button button = buttons[ i ];
				string resourceName = string.Format( "SoundEditor_{0}_Text", button.Name );
				button.Text = MiscResourceLoader.GetString( resourceName );
			}

			for ( int i = 0; i < checkBoxes.Count; i++ )
			{
				CheckBox checkBox = checkBoxes[ i ];
				string resourceName = string.Format( "SoundEditor_{0}_Text", checkBox.Name );
				checkBox.Text = MiscResourceLoader.GetString( resourceName );
			}

			this.grpSystemSounds.Text = MiscResourceLoader.GetString( "SoundEditor_grpSystemSounds_Text" );
			this.grpFileOrURL.Text = MiscResourceLoader.GetString( "SoundEditor_grpFileOrURL_Text" );

			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;

			this.initialValueWasNull = initialValue == null;

			this.txtFileOrURL.Text = string.Empty;
			// Fills the combo and preselects Beep, so the system sound option has a selection even
			// with no initial value.
			this.PopulateSystemSoundsCombo( null );

			// Removing each handler before adding it keeps a single subscription if this code runs
			// more than once.
			for ( int i = 0; i < buttons.Count; i++ )
			{
				buttons[ i ].Click -= new EventHandler( this.OnButtonClick );
				buttons[ i ].Click += new EventHandler( this.OnButtonClick );
			}

			for ( int i = 0; i < checkBoxes.Count; i++ )
			{
				checkBoxes[ i ].CheckedChanged -= new EventHandler( this.OnCheckBoxCheckedChanged );
				checkBoxes[ i ].CheckedChanged += new EventHandler( this.OnCheckBoxCheckedChanged );
			}

			this.txtFileOrURL.TextChanged -= new EventHandler( this.OnTextBoxTextChanged );
			this.txtFileOrURL.TextChanged += new EventHandler( this.OnTextBoxTextChanged );

			if ( initialValue != null )
			{
				// A SystemSound instance is taken as is; any other non-string object checks
				// neither option, which leaves Play and Ok disabled.
				SystemSound systemSound = initialValue as SystemSound;
				string fileOrURL = systemSound != null ? null : initialValue as string;

				// a string may also hold the name of a system sound
				if ( fileOrURL != null )
				{
					// A string that parses as a SystemSoundConstants name, such as "Hand", becomes
					// that system sound; otherwise Enum.Parse throws and the string stays a file
					// or URL.
					try
					{
						SystemSoundConstants constant = (SystemSoundConstants)Enum.Parse( typeof( SystemSoundConstants ), fileOrURL );
						systemSound = ToSystemSound( constant );
						fileOrURL = null;
					}
					catch
					{
					}
				}

				if ( fileOrURL != null )
				{
					this.txtFileOrURL.Text = fileOrURL;
					this.chkUseFileOrURL.Checked = true;
				}
				else if ( systemSound != null )
				{
					this.cboSystemSounds.SelectedItem = ToSystemSoundConstant( systemSound );
					// Setting Checked raises OnCheckBoxCheckedChanged, which unchecks the other
					// option and enables the matching controls.
					this.chkUseSystemSounds.Checked = true;
				}
			}
			else
			{
				this.chkUseSystemSounds.Checked = true;
			}

			this.UpdateButtonEnabledStates();
		}

		private void OnTextBoxTextChanged( object sender, EventArgs e )
		{
			TextBox textBox = sender as TextBox;

			if ( textBox == this.txtFileOrURL )
				this.UpdateButtonEnabledStates();
		}

		private void OnButtonClick( object sender, EventArgs e )
		{
			// Remove Sound returns DialogResult.OK so the caller reads Value and gets an empty
			// string; Cancel is the only button that keeps the old value.
			if ( sender == this.cmdOk || sender == this.cmdCancel || sender == this.cmdRemoveSound )
			{
				if ( sender == this.cmdRemoveSound )
					this.removeSound = true;

				this.DialogResult = ( sender == this.cmdOk || sender == this.cmdRemoveSound ) ? DialogResult.OK : DialogResult.Cancel;
				this.Close();
				return;
			}

			if ( sender == this.cmdPlay )
			{
				if ( this.chkUseSystemSounds.Checked )
				{
					// Play is enabled for this option only when an item is selected, so the cast
					// has a constant to unbox.
					SystemSoundConstants constant = (SystemSoundConstants)this.cboSystemSounds.SelectedItem;
					SystemSound systemSound = ToSystemSound( constant );
					systemSound.Play();
				}
				else if ( this.chkUseFileOrURL.Checked )
				{
					string soundLocation = this.txtFileOrURL.Text;

					// If the file or URL cannot be loaded or played, the catch plays Beep instead.
					using ( SoundPlayer player = new SoundPlayer( soundLocation ) )
					{
						try
						{
							player.Play();
						}
						catch
						{
							SystemSounds.Beep.Play();
						}
					}
				}

				return;
			}

			if ( sender == this.cmdBrowse )
			{
				using ( OpenFileDialog dialog = new OpenFileDialog() )
				{
					dialog.Title = MiscResourceLoader.GetString( "SoundEditor_OpenFileDialog_Text" );
					dialog.DefaultExt = ".WAV";

					string filterText = MiscResourceLoader.GetString( "SoundEditor_OpenFileDialog_Filter" );
					dialog.Filter = string.Format( "{0}|*.WAV", filterText );

					string currentFile = this.txtFileOrURL.Text;
					// The current path is preselected only when it names an existing file, so a
					// URL or bad path is not handed to the dialog.
					if ( currentFile.Length > 0 && File.Exists( currentFile ) )
						dialog.FileName = currentFile;

					DialogResult result = dialog.ShowDialog( this );

					if ( result == DialogResult.OK )
						this.txtFileOrURL.Text = dialog.FileName;
				}
			}
		}

		private void OnCheckBoxCheckedChanged( object sender, EventArgs e )
		{
			if ( this.isInOnCheckBoxCheckedChanged )
				return;

			try
			{
				this.isInOnCheckBoxCheckedChanged = true;

				CheckBox checkBox = sender as CheckBox;
				// Any sender other than the system sound box counts as the file or URL box; the
				// other box gets the opposite state, so unchecking one checks the other and one
				// stays checked.
				CheckBox otherCheckBox = checkBox != this.chkUseSystemSounds ? this.chkUseSystemSounds : this.chkUseFileOrURL;
				bool isChecked = checkBox != null ? checkBox.Checked : false;

				// the two options are mutually exclusive
				otherCheckBox.Checked = !isChecked;

				if ( this.chkUseSystemSounds.Checked )
				{
					this.cboSystemSounds.Enabled = true;
					this.txtFileOrURL.Enabled = false;
					this.cmdBrowse.Enabled = false;
				}
				else if ( this.chkUseFileOrURL.Checked )
				{
					this.txtFileOrURL.Enabled = true;
					this.cmdBrowse.Enabled = true;
					this.cboSystemSounds.Enabled = false;
				}

				this.UpdateButtonEnabledStates();
			}
			finally
			{
				this.isInOnCheckBoxCheckedChanged = false;
			}
		}

		private void PopulateSystemSoundsCombo( SystemSound initialValue )
		{
			if ( initialValue == null )
				initialValue = SystemSounds.Beep;

			this.cboSystemSounds.Items.Clear();

			Array values = Enum.GetValues( typeof( SystemSoundConstants ) );
			int selectedIndex = -1;

			for ( int i = 0; i < values.Length; i++ )
			{
				// Casting the index relies on the enum values running from 0 without gaps; with
				// the default Beep, ToSystemSound matches at i = 1, so index 1 is selected.
				SystemSoundConstants constant = (SystemSoundConstants)i;
				this.cboSystemSounds.Items.Add( constant );

				if ( selectedIndex == -1 && initialValue != null && initialValue == ToSystemSound( constant ) )
					selectedIndex = i;
			}

			this.cboSystemSounds.SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Returns the selected sound: the name of a system sound, a file or URL, or an empty string when the sound was removed.
		/// </summary>
		public string Value
		{
			// A system sound is returned by name, such as "Exclamation", which InitializeUI parses
			// back on reopening; null comes back only when neither option is checked.
			get
			{
				if ( this.removeSound )
					return string.Empty;

				if ( this.chkUseSystemSounds.Checked )
				{
					if ( this.cboSystemSounds.SelectedIndex >= 0 )
					{
						SystemSoundConstants constant = (SystemSoundConstants)this.cboSystemSounds.SelectedItem;
						return constant.ToString();
					}

					return string.Empty;
				}

				if ( this.chkUseFileOrURL.Checked )
					return this.txtFileOrURL.Text;

				return null;
			}
		}

		/// <summary>
		/// An undefined constant returns null.
		/// </summary>
		internal static SystemSound ToSystemSound( SystemSoundConstants constant )
		{
			switch ( constant )
			{
				case SystemSoundConstants.Asterisk:
					return SystemSounds.Asterisk;
				case SystemSoundConstants.Beep:
					return SystemSounds.Beep;
				case SystemSoundConstants.Exclamation:
					return SystemSounds.Exclamation;
				case SystemSoundConstants.Hand:
					return SystemSounds.Hand;
				case SystemSoundConstants.Question:
					return SystemSounds.Question;
				default:
					return null;
			}
		}

		internal static SystemSoundConstants ToSystemSoundConstant( SystemSound systemSound )
		{
			if ( systemSound == SystemSounds.Asterisk )
				return SystemSoundConstants.Asterisk;

			if ( systemSound == SystemSounds.Beep )
				return SystemSoundConstants.Beep;

			if ( systemSound == SystemSounds.Exclamation )
				return SystemSoundConstants.Exclamation;

			if ( systemSound == SystemSounds.Hand )
				return SystemSoundConstants.Hand;

			// Any sound not matched above, including null, maps to Question.
			return SystemSoundConstants.Question;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.components != null )
				this.components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout; the English texts set here are replaced with resource strings in
		/// InitializeUI.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpSystemSounds = new System.Windows.Forms.GroupBox();
			this.cboSystemSounds = new ComboBox();
			this.chkUseSystemSounds = new CheckBox();
			this.grpFileOrURL = new System.Windows.Forms.GroupBox();
			this.cmdBrowse = new Button();
			this.txtFileOrURL = new TextBox();
			this.chkUseFileOrURL = new CheckBox();
			this.cmdPlay = new Button();
			this.cmdOk = new Button();
			this.cmdCancel = new Button();
			this.cmdRemoveSound = new Button();
			this.grpSystemSounds.SuspendLayout();
			this.grpFileOrURL.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSystemSounds
			// 
			this.grpSystemSounds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpSystemSounds.Controls.Add( this.cboSystemSounds );
			this.grpSystemSounds.Controls.Add( this.chkUseSystemSounds );
			this.grpSystemSounds.Location = new System.Drawing.Point( 12, 12 );
			this.grpSystemSounds.Name = "grpSystemSounds";
			this.grpSystemSounds.Size = new System.Drawing.Size( 340, 74 );
			this.grpSystemSounds.TabIndex = 0;
			this.grpSystemSounds.TabStop = false;
			this.grpSystemSounds.Text = "System Sounds";
			// 
			// cboSystemSounds
			// 
			this.cboSystemSounds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cboSystemSounds.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboSystemSounds.FormattingEnabled = true;
			this.cboSystemSounds.Location = new System.Drawing.Point( 12, 43 );
			this.cboSystemSounds.Name = "cboSystemSounds";
			this.cboSystemSounds.Size = new System.Drawing.Size( 322, 21 );
			this.cboSystemSounds.TabIndex = 2;
			// 
			// chkUseSystemSounds
			// 
			this.chkUseSystemSounds.AutoSize = true;
			this.chkUseSystemSounds.Location = new System.Drawing.Point( 12, 20 );
			this.chkUseSystemSounds.Name = "chkUseSystemSounds";
			this.chkUseSystemSounds.Size = new System.Drawing.Size( 116, 17 );
			this.chkUseSystemSounds.TabIndex = 1;
			this.chkUseSystemSounds.Text = "Use System Sound";
			this.chkUseSystemSounds.UseVisualStyleBackColor = true;
			// 
			// grpFileOrURL
			// 
			this.grpFileOrURL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpFileOrURL.Controls.Add( this.cmdBrowse );
			this.grpFileOrURL.Controls.Add( this.txtFileOrURL );
			this.grpFileOrURL.Controls.Add( this.chkUseFileOrURL );
			this.grpFileOrURL.Location = new System.Drawing.Point( 12, 92 );
			this.grpFileOrURL.Name = "grpFileOrURL";
			this.grpFileOrURL.Size = new System.Drawing.Size( 340, 74 );
			this.grpFileOrURL.TabIndex = 3;
			this.grpFileOrURL.TabStop = false;
			this.grpFileOrURL.Text = "File or URL";
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cmdBrowse.Location = new System.Drawing.Point( 306, 41 );
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size( 25, 23 );
			this.cmdBrowse.TabIndex = 6;
			this.cmdBrowse.Text = "...";
			this.cmdBrowse.UseVisualStyleBackColor = true;
			// 
			// txtFileOrURL
			// 
			this.txtFileOrURL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtFileOrURL.Location = new System.Drawing.Point( 12, 43 );
			this.txtFileOrURL.Name = "txtFileOrURL";
			this.txtFileOrURL.Size = new System.Drawing.Size( 287, 20 );
			this.txtFileOrURL.TabIndex = 5;
			// 
			// chkUseFileOrURL
			// 
			this.chkUseFileOrURL.AutoSize = true;
			this.chkUseFileOrURL.Location = new System.Drawing.Point( 12, 20 );
			this.chkUseFileOrURL.Name = "chkUseFileOrURL";
			this.chkUseFileOrURL.Size = new System.Drawing.Size( 101, 17 );
			this.chkUseFileOrURL.TabIndex = 4;
			this.chkUseFileOrURL.Text = "Use File or URL";
			this.chkUseFileOrURL.UseVisualStyleBackColor = true;
			// 
			// cmdPlay
			// 
			this.cmdPlay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.cmdPlay.AutoSize = true;
			this.cmdPlay.Location = new System.Drawing.Point( 12, 179 );
			this.cmdPlay.Name = "cmdPlay";
			this.cmdPlay.Size = new System.Drawing.Size( 75, 23 );
			this.cmdPlay.TabIndex = 7;
			this.cmdPlay.Text = "Play";
			this.cmdPlay.UseVisualStyleBackColor = true;
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdOk.AutoSize = true;
			this.cmdOk.Location = new System.Drawing.Point( 102, 179 );
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size( 75, 23 );
			this.cmdOk.TabIndex = 8;
			this.cmdOk.Text = "Ok";
			this.cmdOk.UseVisualStyleBackColor = true;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdCancel.AutoSize = true;
			this.cmdCancel.Location = new System.Drawing.Point( 183, 179 );
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size( 75, 23 );
			this.cmdCancel.TabIndex = 9;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// cmdRemoveSound
			// 
			this.cmdRemoveSound.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdRemoveSound.AutoSize = true;
			this.cmdRemoveSound.Location = new System.Drawing.Point( 264, 179 );
			this.cmdRemoveSound.Name = "cmdRemoveSound";
			this.cmdRemoveSound.Size = new System.Drawing.Size( 88, 23 );
			this.cmdRemoveSound.TabIndex = 10;
			this.cmdRemoveSound.Text = "RemoveSound";
			this.cmdRemoveSound.UseVisualStyleBackColor = true;
			// 
			// SoundEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 364, 214 );
			this.ControlBox = false;
			this.Controls.Add( this.cmdRemoveSound );
			this.Controls.Add( this.cmdCancel );
			this.Controls.Add( this.cmdOk );
			this.Controls.Add( this.cmdPlay );
			this.Controls.Add( this.grpFileOrURL );
			this.Controls.Add( this.grpSystemSounds );
			this.MinimumSize = new System.Drawing.Size( 380, 250 );
			this.Name = "SoundEditor";
			this.Text = "Sound Property Editor";
			this.grpSystemSounds.ResumeLayout( false );
			this.grpSystemSounds.PerformLayout();
			this.grpFileOrURL.ResumeLayout( false );
			this.grpFileOrURL.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		/// <summary>
		/// Names are stored and parsed as the sound's string value, and the combo fill relies on
		/// the values 0 to 4 having no gaps.
		/// </summary>
		internal enum SystemSoundConstants
		{
			Asterisk = 0,
			Beep = 1,
			Exclamation = 2,
			Hand = 3,
			Question = 4,
		}
	}
}
