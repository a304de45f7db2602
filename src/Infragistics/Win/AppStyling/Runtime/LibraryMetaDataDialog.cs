/*
 * Edits the metadata of the library held by the AppStylistSupport passed at construction. AddField
 * lays out six caption/editor rows in a two-column table. Each time the form becomes visible, the
 * editors are refilled from the library, so a reused dialog does not show text from an earlier
 * showing. OK writes the five editable fields back and marks the support dirty only when at least
 * one of them differs. Cancel leaves the library untouched, and the last-modified date is shown
 * read-only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A dialog that edits the details of the application style library the <see cref="AppStylistSupport"/>
	/// works on: its author, copyright, version, description and permitted usage.
	/// </summary>
	internal class LibraryMetaDataDialog : System.Windows.Forms.Form
	{
		#region Private Members

		private AppStylistSupport appStylistSupport;
		private TableLayoutPanel pnlFields;
		private UltraTextEditor txtAuthor;
		private UltraTextEditor txtCopyright;
		private UltraTextEditor txtVersion;
		private UltraTextEditor txtDescription;
		private UltraTextEditor txtPermittedUsage;
		private UltraLabel lblLastModified;
		private Panel pnlButtons;
		private UltraButton btnOK;
		private UltraButton btnCancel;

		#endregion // Private Members

		#region Constructor

		internal LibraryMetaDataDialog( AppStylistSupport appStylistSupport )
		{
			this.appStylistSupport = appStylistSupport;
			this.InitializeComponent( );
		}

		#endregion // Constructor

		#region InitializeComponent

		private void InitializeComponent( )
		{
			this.pnlFields = new TableLayoutPanel();
			this.txtAuthor = new UltraTextEditor();
			this.txtCopyright = new UltraTextEditor();
			this.txtVersion = new UltraTextEditor();
			this.txtDescription = new UltraTextEditor();
			this.txtPermittedUsage = new UltraTextEditor();
			this.lblLastModified = new UltraLabel();
			this.pnlButtons = new Panel();
			this.btnOK = new UltraButton();
			this.btnCancel = new UltraButton();
			this.pnlFields.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();

			this.txtDescription.Multiline = true;
			this.txtDescription.Height = 80;
			this.txtPermittedUsage.Multiline = true;
			this.txtPermittedUsage.Height = 80;

			this.pnlFields.ColumnCount = 2;
			this.pnlFields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.pnlFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.pnlFields.Dock = DockStyle.Fill;
			this.pnlFields.Padding = new Padding(8);
			this.AddField("Author:", this.txtAuthor);
			this.AddField("Copyright:", this.txtCopyright);
			this.AddField("Version:", this.txtVersion);
			this.AddField("Description:", this.txtDescription);
			this.AddField("Permitted usage:", this.txtPermittedUsage);
			this.AddField("Last modified:", this.lblLastModified);

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(280, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(72, 24);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(360, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(72, 24);
			this.btnCancel.Text = "Cancel";

			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Size = new Size(440, 40);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(440, 330);
			this.Controls.Add(this.pnlFields);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LibraryMetaDataDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Style Library Details";
			this.pnlFields.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Uses RowCount as the index of the next free row and then increments it, so fields appear
		/// in call order; the first call puts its caption and editor in row 0.
		/// </summary>
		private void AddField( string caption, Control editor )
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = caption;
			editor.Dock = DockStyle.Fill;
			this.pnlFields.Controls.Add(label, 0, this.pnlFields.RowCount);
			this.pnlFields.Controls.Add(editor, 1, this.pnlFields.RowCount);
			this.pnlFields.RowCount++;
		}

		#endregion // InitializeComponent

		#region Methods

		/// <summary>
		/// Each time the dialog is shown it shows the details of the library being edited.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );

			if ( !this.Visible )
				return;

			ApplicationStyleLibrary library = this.appStylistSupport.ApplicationStyleLibrary;
			this.txtAuthor.Text = library.Author;
			this.txtCopyright.Text = library.Copyright;
			this.txtVersion.Text = library.Version;
			this.txtDescription.Text = library.Description;
			this.txtPermittedUsage.Text = library.PermittedUsage;
			this.lblLastModified.Text = library.LastModifiedDate.ToString();
		}

		/// <summary>
		/// Writes the details back into the library and marks it dirty when one of them changed.
		/// </summary>
		private void btnOK_Click( object sender, EventArgs e )
		{
			ApplicationStyleLibrary library = this.appStylistSupport.ApplicationStyleLibrary;

			// Differs treats a null library value as empty, so a null Author against an empty text
			// box counts as unchanged and does not mark the library dirty.
			if ( Differs( library.Author, this.txtAuthor.Text ) ||
				Differs( library.Copyright, this.txtCopyright.Text ) ||
				Differs( library.Version, this.txtVersion.Text ) ||
				Differs( library.Description, this.txtDescription.Text ) ||
				Differs( library.PermittedUsage, this.txtPermittedUsage.Text ) )
			{
				library.Author = this.txtAuthor.Text;
				library.Copyright = this.txtCopyright.Text;
				library.Version = this.txtVersion.Text;
				library.Description = this.txtDescription.Text;
				library.PermittedUsage = this.txtPermittedUsage.Text;
				this.appStylistSupport.SetIsDirty( true );
			}

			// Set in code because btnOK has no DialogResult of its own; without this line the
			// dialog would stay open after OK.
			this.DialogResult = DialogResult.OK;
		}

		private static bool Differs( string value, string text )
		{
			return ( value ?? string.Empty ) != text;
		}

		#endregion // Methods
	}
}
