using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
namespace JFCollectionEditor
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class JFCollectionEditorForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(JFCollectionEditorForm));
            TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            OKButton = new System.Windows.Forms.Button();
            Cancel_Button = new System.Windows.Forms.Button();
            JfCollectionEditorControl1 = new JFCollectionEditorControl();
            TableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.ColumnCount = 3;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100.0f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100.0f));
            TableLayoutPanel1.Controls.Add(OKButton, 1, 1);
            TableLayoutPanel1.Controls.Add(Cancel_Button, 2, 1);
            TableLayoutPanel1.Controls.Add(JfCollectionEditorControl1, 0, 0);
            TableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 2;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30.0f));
            TableLayoutPanel1.Size = new System.Drawing.Size(944, 560);
            TableLayoutPanel1.TabIndex = 0;
            // 
            // OKButton
            // 
            OKButton.Anchor = AnchorStyles.None;
            OKButton.Location = new System.Drawing.Point(756, 533);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(75, 23);
            OKButton.TabIndex = 0;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.None;
            Cancel_Button.Location = new System.Drawing.Point(856, 533);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new System.Drawing.Size(75, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Cancel";
            Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // JfCollectionEditorControl1
            // 
            JfCollectionEditorControl1.AutoScroll = true;
            JfCollectionEditorControl1.AutoSize = true;
            TableLayoutPanel1.SetColumnSpan(JfCollectionEditorControl1, 3);
            JfCollectionEditorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            JfCollectionEditorControl1.Location = new System.Drawing.Point(3, 3);
            JfCollectionEditorControl1.Name = "JfCollectionEditorControl1";
            JfCollectionEditorControl1.Size = new System.Drawing.Size(938, 524);
            JfCollectionEditorControl1.TabIndex = 2;
            // 
            // JFCollectionEditorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(944, 560);
            Controls.Add(TableLayoutPanel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "JFCollectionEditorForm";
            Text = "JobManager Collection Editor";
            TableLayoutPanel1.ResumeLayout(false);
            TableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
