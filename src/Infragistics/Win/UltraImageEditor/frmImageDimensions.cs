/*
 * Shows a fixed dialog with two up-down boxes for a width and a height. The constructor builds the
 * controls, caps both boxes at 256, then loads the given size clamped into range. OK and Cancel
 * close the dialog through their DialogResult, and the caller then reads Dimensions back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// The dialog that asks for the width and height of an image, each from one pixel up to the
	/// <see cref="MaximumDimensions"/>.
	/// </summary>
	internal class frmImageDimensions : System.Windows.Forms.Form
	{
		#region Member Variables

		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.NumericUpDown numWidth;
		private System.Windows.Forms.NumericUpDown numHeight;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		#endregion // Member Variables

		#region Constructor

		/// <summary>Creates the dialog showing the image's current dimensions.</summary>
		/// <param name="dimensions">The image's current width and height.</param>
		internal frmImageDimensions(Size dimensions)
		{
			this.InitializeComponent();

			// This must be set before Dimensions, because that setter clamps to the current
			// Maximum; otherwise the up-down control's default cap of 100 would cut a width of 200
			// down to 100.
			this.MaximumDimensions = new Size(256, 256);
			this.Dimensions = dimensions;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The largest width and height that may be entered.</summary>
		internal Size MaximumDimensions
		{
			get { return new Size((int)this.numWidth.Maximum, (int)this.numHeight.Maximum); }
			set
			{
				// Both values must be at least 1, which is the boxes' fixed Minimum.
				if (value.Width < 1 || value.Height < 1)
					throw new ArgumentOutOfRangeException("value");

				this.numWidth.Maximum = value.Width;
				this.numHeight.Maximum = value.Height;
			}
		}

		/// <summary>The width and height entered.</summary>
		internal Size Dimensions
		{
			get { return new Size((int)this.numWidth.Value, (int)this.numHeight.Value); }
			set
			{
				// The value is clamped into Minimum..Maximum rather than passed straight in, since
				// the control throws on an out-of-range Value: with the cap at 256, a width of 500
				// becomes 256 and 0 becomes 1.
				this.numWidth.Value = Math.Max(this.numWidth.Minimum, Math.Min(this.numWidth.Maximum, value.Width));
				this.numHeight.Value = Math.Max(this.numHeight.Minimum, Math.Min(this.numHeight.Maximum, value.Height));
			}
		}

		#endregion // Properties

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numWidth = new System.Windows.Forms.NumericUpDown();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// lblWidth
			// 
			this.lblWidth.Location = new System.Drawing.Point(12, 14);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(60, 20);
			this.lblWidth.TabIndex = 0;
			this.lblWidth.Text = "&Width:";
			// 
			// numWidth
			// 
			this.numWidth.Location = new System.Drawing.Point(78, 12);
			this.numWidth.Minimum = new decimal(1);
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(80, 20);
			this.numWidth.TabIndex = 1;
			// 
			// lblHeight
			// 
			this.lblHeight.Location = new System.Drawing.Point(12, 42);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Size = new System.Drawing.Size(60, 20);
			this.lblHeight.TabIndex = 2;
			this.lblHeight.Text = "&Height:";
			// 
			// numHeight
			// 
			this.numHeight.Location = new System.Drawing.Point(78, 40);
			this.numHeight.Minimum = new decimal(1);
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(80, 20);
			this.numHeight.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(12, 74);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(88, 74);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// frmImageDimensions
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(172, 110);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblWidth, this.numWidth, this.lblHeight, this.numHeight, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImageDimensions";
			this.ShowInTaskbar = false;
			this.Text = "Image Size";
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion // InitializeComponent
	}
}
