/*
 * Shows a tool's caption and description in a tooltip-like window, or a localized "no help" line
 * when either string is null or empty. The constructor measures the description to size the label
 * and the form. The OK and Cancel buttons sit at x = -10000, out of view, yet still act as
 * AcceptButton and CancelButton, so Enter or Escape closes the window, as does losing activation.
 * The first Paint draws a border and creates a shadow, which Dispose hides and releases.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	#region DescriptionToolTipDialog Class

    internal class DescriptionToolTipDialog : System.Windows.Forms.Form
	{
		#region Instance Variables
		private System.Windows.Forms.Label lblToolText;
		private System.Windows.Forms.Label lblToolDescription;
		private System.Windows.Forms.Label lblNoHelpTopic;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// Created lazily on the first Paint and torn down in Dispose.
		/// </summary>
		private ShadowManager shadowManager;
		#endregion // Instance Variables

		#region Constructor

        internal DescriptionToolTipDialog (string toolText, string toolDescription)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// These localized texts are the defaults; the else branch replaces the caption and
			// description with the supplied strings.
			this.lblToolText.Text = SR.GetString("DescToolTipDlgNewWebPage");
			this.lblToolDescription.Text = SR.GetString("DescToolTipDlgNewBlankWeb");
			this.lblNoHelpTopic.Text = SR.GetString("DescToolTipDlgNoHelp");

			if (ToolbarsManagerUtilities.IsNullOrEmpty(toolText) || ToolbarsManagerUtilities.IsNullOrEmpty(toolDescription))
			{
				
				this.lblNoHelpTopic.Visible = true;
				
				this.lblToolDescription.Visible = false;
				this.lblToolText.Visible = false;
				
				// Top 4 plus bottom 20 gives a height of 24, so the space below the label roughly
				// matches the 4 pixels above it.
				this.Size = new System.Drawing.Size( this.Size.Width, this.lblNoHelpTopic.Top + this.lblNoHelpTopic.Bottom);

			}
			else
			{

				this.lblNoHelpTopic.Visible = false;

				this.lblToolDescription.Text = toolDescription;
				this.lblToolDescription.Visible = true;

				this.lblToolText.Text = toolText;
				this.lblToolText.Visible = true;

				// Seven extra five-letter words are measured with the description, so the label
				// comes out taller than the text alone needs. GDI+ measurement is used when the
				// label renders that way, so the size matches how it draws.
				System.Drawing.Size size = this.MeasureString(toolDescription+"ggggg ggggg ggggg ggggg ggggg ggggg ggggg", 
					this.lblToolDescription.Width, this.lblToolDescription.UseCompatibleTextRendering ? GdiDrawStringFlags.GDIPlus : GdiDrawStringFlags.None); 
				this.lblToolDescription.Height = size.Height;

				// Adds a bottom margin equal to the caption's top offset of 2, plus 1. For
				// example, a description top of 24 and height of 40 give 64 + 2 + 1 = 67.
				this.Height = this.lblToolDescription.Bottom + this.lblToolText.Top + 1;
			}
		}

		#endregion // Constructor
		
		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();

				// The shadow is hidden before it is disposed, so its window is taken off screen
				// first.
				if (this.shadowManager != null)
				{
					this.shadowManager.Hide();
					this.shadowManager.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion // Clean up

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblToolText = new System.Windows.Forms.Label();
			this.lblToolDescription = new System.Windows.Forms.Label();
			this.lblNoHelpTopic = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblToolText
			// 
			this.lblToolText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblToolText.Location = new System.Drawing.Point(8, 2);
			this.lblToolText.Name = "lblToolText";
			this.lblToolText.Size = new System.Drawing.Size(272, 16);
			this.lblToolText.TabIndex = 0;
			this.lblToolText.Text = "New Web Page";
			// 
			// lblToolDescription
			// 
			this.lblToolDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblToolDescription.Location = new System.Drawing.Point(8, 24);
			this.lblToolDescription.Name = "lblToolDescription";
			this.lblToolDescription.Size = new System.Drawing.Size(280, 88);
			this.lblToolDescription.TabIndex = 1;
			this.lblToolDescription.Text = "Creates a new, blank Web page in the document window.";
			this.lblToolDescription.UseMnemonic = false;
			// 
			// lblNoHelpTopic
			// 
			this.lblNoHelpTopic.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblNoHelpTopic.Location = new System.Drawing.Point(8, 4);
			this.lblNoHelpTopic.Name = "lblNoHelpTopic";
			this.lblNoHelpTopic.Size = new System.Drawing.Size(278, 16);
			this.lblNoHelpTopic.TabIndex = 2;
			this.lblNoHelpTopic.Text = "No Help topic is associated with this item.";
			this.lblNoHelpTopic.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(-10000, 80);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(72, 24);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.TabStop = false;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(-10000, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(64, 24);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.TabStop = false;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// DescriptionToolTipDialog
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.FromArgb(254, 254, 237);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(294, 115);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdOK,
																		  this.lblToolText,
																		  this.lblToolDescription,
																		  this.lblNoHelpTopic});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DescriptionToolTipDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DescriptionToolTipDialog_Paint);
			this.Deactivate += new System.EventHandler(this.DescriptionToolTipDialog_Deactivate);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handling

		private void DescriptionToolTipDialog_Deactivate(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void DescriptionToolTipDialog_Paint(object sender, PaintEventArgs e)
		{
			System.Drawing.Graphics graphics= e.Graphics;
			
			System.Drawing.Pen pen = System.Drawing.SystemPens.FromSystemColor(System.Drawing.SystemColors.InactiveBorder);
			
			// DrawRectangle covers width + 1 pixels, so subtracting 1 keeps the right and bottom
			// edges inside the client area.
			graphics.DrawRectangle(pen, this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1 );

			// Use the shadow manager to render the shadow.
			//
			if (this.shadowManager == null)
			{
				// The null check limits this to one shadow per window, built from the display
				// rectangle at the first paint.
				this.shadowManager = new ShadowManager(this, this.DisplayRectangle);
				this.shadowManager.Show();
			}
		}
		#endregion // Event Handling

		#region Button Handlers
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion // Button Handlers

		/// <summary>
		/// Returns the height required to display a specified piece of text at a specified width using the dialog's font.
		/// </summary>
		/// <param name="stringToMeasure">String that we need to measure</param>
		/// <param name="width">Width of bounding box of string</param>
		/// <param name="gdiDrawStringFlags">GdiDrawString flag</param>
		/// <returns>The height necessary to display <c>stringToMeasure</c> using the dialog's using font and with a bounding box of width <c>width</c></returns>
		private System.Drawing.Size MeasureString(string stringToMeasure, int width, GdiDrawStringFlags gdiDrawStringFlags)
		{
			System.Drawing.Graphics graphics = DrawUtility.GetCachedGraphics(this);

			System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
			// With no hotkey prefix, '&' is measured as a literal character, matching the
			// description label's UseMnemonic = false.
			stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

			System.Drawing.SizeF sizeF = DrawUtility.MeasureString(graphics, 
				stringToMeasure, this.Font, width, stringFormat, gdiDrawStringFlags);

			// ToSize truncates the fractional parts of the measured size.
			System.Drawing.Size size = sizeF.ToSize();

			DrawUtility.ReleaseCachedGraphics(graphics);
			stringFormat.Dispose();

			return size;
		}
	}

	#endregion // DescriptionToolTipDialog Class
}
