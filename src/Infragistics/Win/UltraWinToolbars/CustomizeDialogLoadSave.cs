/*
 * Gives the user a form for writing the toolbars manager's configuration to a file or reading it
 * back, in binary or XML. The Load/Save radio pair sets the action button's caption, and together
 * with the filename box it decides whether that button is enabled. The "..." button fills the
 * filename box from a save or open file dialog filtered by the chosen format. The action button
 * opens a FileStream on the typed path and passes it to the manager's save or load method for that
 * format. It reports the outcome in a message box and closes the form only on success.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraMessageBox;
#endregion

namespace Infragistics.Win.UltraWinToolbars
{
	internal class CustomizeDialogLoadSave : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button cmdLoadSave;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.RadioButton opLoad;
		private System.Windows.Forms.RadioButton opSave;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.RadioButton opXml;
		private System.Windows.Forms.RadioButton opBinary;
		private System.Windows.Forms.Button cmdGetFilename;
		private System.Windows.Forms.GroupBox grpOption;
		private System.Windows.Forms.GroupBox grpFormat;
		private System.Windows.Forms.Label lblFilename;

		/// <summary>
		/// Every save and load goes through this manager; the constructor stores it without
		/// checking it for null.
		/// </summary>
		private UltraToolbarsManager toolbarsManager;

		internal CustomizeDialogLoadSave(UltraToolbarsManager toolbarsManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.toolbarsManager = toolbarsManager;
			// Localized strings replace the designer's literal captions, so the designer text is
			// never what the user sees.
			this.Text = Shared.SR.GetString("CustomizeLoadSaveTitle");
			this.grpOption.Text = Shared.SR.GetString("CustomizeLoadSaveOptionLiteral");
			this.opLoad.Text = Shared.SR.GetString("CustomizeLoadSaveOption_Load");
			this.opSave.Text = Shared.SR.GetString("CustomizeLoadSaveOption_Save");
			this.grpFormat.Text = Shared.SR.GetString("CustomizeLoadSaveFormatLiteral");
			this.opBinary.Text = Shared.SR.GetString("CustomizeLoadSaveFormat_Binary");
			this.opXml.Text = Shared.SR.GetString("CustomizeLoadSaveFormat_Xml");
			// The caption starts as Load because the designer leaves opLoad checked by default.
			this.cmdLoadSave.Text = Shared.SR.GetString("CustomizeLoadSaveOption_Load");
			this.cmdClose.Text = Shared.SR.GetString("CustomizeLoadSaveCloseButton");
			this.lblFilename.Text = Shared.SR.GetString("CustomizeLoadSaveFilenameLiteral");
			// ControlBox ends up true here although InitializeComponent sets it false; the later
			// false assignments leave only the maximize and minimize boxes hidden.
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox = true;
			this.FormBorderStyle =System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose( );
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// cmdLoadSave starts disabled and becomes usable only after a text or option change runs
		/// SetLoadSaveButtonEnabledStatus. It is also the AcceptButton, so Enter triggers it while
		/// it is enabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdLoadSave = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.opLoad = new System.Windows.Forms.RadioButton();
			this.grpOption = new System.Windows.Forms.GroupBox();
			this.opSave = new System.Windows.Forms.RadioButton();
			this.lblFilename = new System.Windows.Forms.Label();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.grpFormat = new System.Windows.Forms.GroupBox();
			this.opXml = new System.Windows.Forms.RadioButton();
			this.opBinary = new System.Windows.Forms.RadioButton();
			this.cmdGetFilename = new System.Windows.Forms.Button();
			this.grpOption.SuspendLayout();
			this.grpFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdLoadSave
			// 
			this.cmdLoadSave.Enabled = false;
			this.cmdLoadSave.Location = new System.Drawing.Point(288, 14);
			this.cmdLoadSave.Name = "cmdLoadSave";
			this.cmdLoadSave.Size = new System.Drawing.Size(72, 24);
			this.cmdLoadSave.TabIndex = 9;
			this.cmdLoadSave.Text = "Load";
			this.cmdLoadSave.Click += new System.EventHandler(this.cmdLoadSave_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(288, 46);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(72, 24);
			this.cmdClose.TabIndex = 10;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// opLoad
			// 
			this.opLoad.Checked = true;
			this.opLoad.Location = new System.Drawing.Point(16, 24);
			this.opLoad.Name = "opLoad";
			this.opLoad.Size = new System.Drawing.Size(88, 16);
			this.opLoad.TabIndex = 1;
			this.opLoad.TabStop = true;
			this.opLoad.Text = "Load";
			this.opLoad.CheckedChanged += new System.EventHandler(this.opLoad_CheckedChanged);
			// 
			// grpOption
			// 
			this.grpOption.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.opSave,
																					this.opLoad});
			this.grpOption.Location = new System.Drawing.Point(11, 9);
			this.grpOption.Name = "grpOption";
			this.grpOption.Size = new System.Drawing.Size(120, 80);
			this.grpOption.TabIndex = 0;
			this.grpOption.TabStop = false;
			this.grpOption.Text = "Option";
			// 
			// opSave
			// 
			this.opSave.Location = new System.Drawing.Point(16, 51);
			this.opSave.Name = "opSave";
			this.opSave.Size = new System.Drawing.Size(88, 16);
			this.opSave.TabIndex = 2;
			this.opSave.Text = "Save";
			this.opSave.CheckedChanged += new System.EventHandler(this.opSave_CheckedChanged);
			// 
			// lblFilename
			// 
			this.lblFilename.Location = new System.Drawing.Point(11, 106);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(232, 16);
			this.lblFilename.TabIndex = 6;
			this.lblFilename.Text = "File";
			// 
			// txtFilename
			// 
			this.txtFilename.BackColor = System.Drawing.SystemColors.Control;
			this.txtFilename.Location = new System.Drawing.Point(11, 122);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(229, 21);
			this.txtFilename.TabIndex = 7;
			this.txtFilename.Text = "";
			this.txtFilename.TextChanged += new System.EventHandler(this.txtFilename_TextChanged);
			// 
			// grpFormat
			// 
			this.grpFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.opXml,
																					this.opBinary});
			this.grpFormat.Location = new System.Drawing.Point(144, 9);
			this.grpFormat.Name = "grpFormat";
			this.grpFormat.Size = new System.Drawing.Size(120, 80);
			this.grpFormat.TabIndex = 3;
			this.grpFormat.TabStop = false;
			this.grpFormat.Text = "Format";
			// 
			// opXml
			// 
			this.opXml.Location = new System.Drawing.Point(16, 51);
			this.opXml.Name = "opXml";
			this.opXml.Size = new System.Drawing.Size(88, 16);
			this.opXml.TabIndex = 5;
			this.opXml.Text = "XML";
			// 
			// opBinary
			// 
			this.opBinary.Checked = true;
			this.opBinary.Location = new System.Drawing.Point(16, 24);
			this.opBinary.Name = "opBinary";
			this.opBinary.Size = new System.Drawing.Size(88, 16);
			this.opBinary.TabIndex = 4;
			this.opBinary.TabStop = true;
			this.opBinary.Text = "Binary";
			// 
			// cmdGetFilename
			// 
			this.cmdGetFilename.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdGetFilename.Location = new System.Drawing.Point(242, 122);
			this.cmdGetFilename.Name = "cmdGetFilename";
			this.cmdGetFilename.Size = new System.Drawing.Size(22, 20);
			this.cmdGetFilename.TabIndex = 8;
			this.cmdGetFilename.Text = "...";
			this.cmdGetFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdGetFilename.Click += new System.EventHandler(this.cmdGetFilename_Click);
			// 
			// CustomizeDialogLoadSave
			// 
			this.AcceptButton = this.cmdLoadSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(371, 155);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdGetFilename,
																		  this.txtFilename,
																		  this.lblFilename,
																		  this.grpOption,
																		  this.cmdClose,
																		  this.cmdLoadSave,
																		  this.grpFormat});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogLoadSave";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load/Save Configuration";
			this.grpOption.ResumeLayout(false);
			this.grpFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loading needs an existing file, so a change of option must re-run the enable check as
		/// well as change the caption.
		/// </summary>
		private void opLoad_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmdLoadSave.Text	= Shared.SR.GetString("CustomizeLoadSaveOption_Load");
			this.SetLoadSaveButtonEnabledStatus();
		}

		private void opSave_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmdLoadSave.Text = Shared.SR.GetString("CustomizeLoadSaveOption_Save");
			this.SetLoadSaveButtonEnabledStatus();
		}

		/// <summary>
		/// The check runs on every keystroke, so in Load mode the button stays disabled until the
		/// typed path names an existing file.
		/// </summary>
		private void txtFilename_TextChanged(object sender, System.EventArgs e)
		{
			this.SetLoadSaveButtonEnabledStatus();
		}

		/// <summary>
		/// The dialog's return value is ignored. A cancelled fresh dialog leaves FileName empty, so
		/// the text box keeps its old value.
		/// </summary>
		private void cmdGetFilename_Click(object sender, System.EventArgs e)
		{
			if ( this.opSave.Checked )
			{
				SaveFileDialog saveFileDialog;

				saveFileDialog = new SaveFileDialog();
				saveFileDialog.Title = Shared.SR.GetString("CustomizeLoadSave_SelectSaveFileDialogTitle");
				if ( this.opBinary.Checked )
				{
					saveFileDialog.Filter = Shared.SR.GetString("CustomizeLoadSave_BinaryFilter");
				}
				else
				{
					saveFileDialog.Filter = Shared.SR.GetString("CustomizeLoadSave_XMLFilter");
				}

				saveFileDialog.OverwritePrompt = true;
				saveFileDialog.AddExtension = true;
				// The ".dat" default extension is added to a name typed without one, whichever
				// format is selected.
				saveFileDialog.DefaultExt = ".dat";
				saveFileDialog.ShowDialog( this );
				if ( false == ToolbarsManagerUtilities.IsNullOrEmpty( saveFileDialog.FileName ) )
				{
					this.txtFilename.Text = saveFileDialog.FileName;
				}
				saveFileDialog.Dispose( );
			}
			else
			{
				OpenFileDialog openFileDialog;

				openFileDialog = new OpenFileDialog();
				openFileDialog.Title = Shared.SR.GetString("CustomizeLoadSave_SelectLoadFileDialogTitle");
				if ( this.opBinary.Checked )
				{
					openFileDialog.Filter = Shared.SR.GetString("CustomizeLoadSave_BinaryFilter");
				}
				else
				{
					openFileDialog.Filter = Shared.SR.GetString("CustomizeLoadSave_XMLFilter");
				}

				openFileDialog.AddExtension = false;
				// The open dialog accepts only existing files, which matches the rule that enables
				// Load.
				openFileDialog.CheckFileExists = true;
				openFileDialog.RestoreDirectory = false;
				openFileDialog.ShowDialog( this );
				if ( false == ToolbarsManagerUtilities.IsNullOrEmpty( openFileDialog.FileName ) )
				{
					this.txtFilename.Text = openFileDialog.FileName;
				}
				openFileDialog.Dispose( );
			}
		}

		private void cmdLoadSave_Click(object sender, System.EventArgs e)
		{
			if ( this.opSave.Checked )
			{
				System.IO.FileStream  fileStream;
				try
				{
					// FileMode.Create overwrites an existing file. Any exception while opening is
					// swallowed and turned into null, which leads to the error box below.
					fileStream = new System.IO.FileStream( this.txtFilename.Text, System.IO.FileMode.Create );
				}
				catch
				{
					fileStream = null;
				}
				if ( fileStream != null )
				{
					fileStream.Seek( 0, System.IO.SeekOrigin.Begin );
					try
					{
						if ( this.opBinary.Checked )
						{
							toolbarsManager.SaveAsBinary( fileStream, true );
						}
						else
						{
							toolbarsManager.SaveAsXml( fileStream, true );
						}
						UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_SaveSuccessful"), 
							Shared.SR.GetString("CustomizeLoadSave_SaveSuccessfulTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						// On success the stream is closed before the form closes. On failure it is
						// closed too, but the form stays open so the user can retry.
						fileStream.Close( );
						this.Close( );
					}
					catch
					{
						UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_SaveError"), 
							Shared.SR.GetString("CustomizeLoadSave_SaveErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						fileStream.Close( );
					}
				}
				else
				{
					UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_SaveError"), 
						Shared.SR.GetString("CustomizeLoadSave_SaveErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
			} 
			else
			{
				System.IO.FileStream  fileStream;
				try
				{
					// The file is opened read-only. A missing or locked file throws here and shows
					// the load error instead of an exception.
					fileStream = new System.IO.FileStream( this.txtFilename.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read );
				}
				catch
				{
					fileStream = null;
				}
				if ( fileStream != null )
				{
					fileStream.Seek( 0, System.IO.SeekOrigin.Begin );
					try
					{
						if ( this.opBinary.Checked )
						{
							toolbarsManager.LoadFromBinary( fileStream );
						}
						else
						{
							toolbarsManager.LoadFromXml( fileStream );
						}
						UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_LoadSuccessful"), 
							Shared.SR.GetString("CustomizeLoadSave_LoadSuccessfulTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						fileStream.Close( );
						// The form closes only after a successful load; a load that throws leaves
						// it open with the error shown.
						this.Close( );
					}
					catch
					{
						UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_LoadError"), 
							Shared.SR.GetString("CustomizeLoadSave_LoadErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						fileStream.Close( );
					}
				}
				else
				{
					UltraMessageBoxManager.Show( this, Shared.SR.GetString("CustomizeLoadSave_LoadError"), 
						Shared.SR.GetString("CustomizeLoadSave_LoadErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close( );
		}

		/// <summary>
		/// Enables the action button from the current path and mode. For example, with "a.dat"
		/// typed and no such file, Load stays disabled while Save is enabled, since Save only needs
		/// a non-empty name.
		/// </summary>
		private void SetLoadSaveButtonEnabledStatus()
		{
			bool  enabled = false == ToolbarsManagerUtilities.IsNullOrEmpty( this.txtFilename.Text );

			if ( enabled )
			{
				if ( this.opLoad.Checked )
				{
					enabled = System.IO.File.Exists( this.txtFilename.Text );
				}
			}
			this.cmdLoadSave.Enabled = enabled;
		}


	}
}
