using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A dialog that asks what to do about a name that is already taken: take the new name, overwrite,
	/// skip this one or stop, and whether to do the same for the names that follow.
	/// </summary>
	internal class ConflictDialogBase : System.Windows.Forms.Form
	{
		#region Private Members

		private UltraLabel lblMessage;
		private UltraCheckEditor chkRemember;
		private ConflictAction conflictAction = ConflictAction.Cancel;

		#endregion // Private Members

		#region Constructor

		internal ConflictDialogBase( string message )
		{
			this.lblMessage = new UltraLabel();
			this.chkRemember = new UltraCheckEditor();
			this.SuspendLayout();

			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Size = new Size(396, 64);
			this.lblMessage.Text = message;

			this.chkRemember.Location = new Point(12, 84);
			this.chkRemember.Size = new Size(396, 20);
			this.chkRemember.Text = "Do this for the conflicts that follow";

			this.AddButton( "Use New Name", ConflictAction.UseNew, 12 );
			this.AddButton( "Overwrite", ConflictAction.Overwrite, 116 );
			this.AddButton( "Skip", ConflictAction.Cancel, 220 );
			this.AddButton( "Stop", ConflictAction.Stop, 324 );

			this.ClientSize = new Size(420, 148);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.chkRemember);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion // Constructor

		#region Methods

		private void AddButton( string text, ConflictAction action, int x )
		{
			UltraButton button = new UltraButton();
			button.Location = new Point(x, 112);
			button.Size = new Size(96, 24);
			button.Text = text;
			button.Click += delegate
			{
				this.conflictAction = action;
				this.DialogResult = action == ConflictAction.Stop ? DialogResult.Cancel : DialogResult.OK;
			};
			this.Controls.Add(button);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// The action the user chose; while the choice is remembered, the new name and overwrite stand for
		/// all the conflicts that follow. Closing the dialog skips the conflict.
		/// </summary>
		internal ConflictAction ConflictAction
		{
			get
			{
				if ( this.RememberChoice && this.conflictAction == ConflictAction.UseNew )
					return ConflictAction.UseNewAlways;

				if ( this.RememberChoice && this.conflictAction == ConflictAction.Overwrite )
					return ConflictAction.OverwriteAll;

				return this.conflictAction;
			}
		}

		/// <summary>
		/// Whether the chosen action applies to the conflicts that follow.
		/// </summary>
		internal bool RememberChoice
		{
			get { return this.chkRemember.Checked; }
		}

		#endregion // Properties
	}
}
