using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    [DesignerGenerated()]
    public sealed class SplashScreen : System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {

            Label1 = new System.Windows.Forms.Label();
            ProgressBar1 = new System.Windows.Forms.ProgressBar();
            Label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label1
            // 
            Label1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte("0"));
            Label1.Location = new System.Drawing.Point(12, 50);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(483, 41);
            Label1.TabIndex = 0;
            Label1.Text = "CheckBox Manager";
            Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressBar1
            // 
            ProgressBar1.Location = new System.Drawing.Point(119, 232);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new System.Drawing.Size(260, 23);
            ProgressBar1.TabIndex = 1;
            // 
            // Label2
            // 
            Label2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte("0"));
            Label2.Location = new System.Drawing.Point(12, 134);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(483, 41);
            Label2.TabIndex = 2;
            Label2.Text = "version";
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(507, 322);
            this.ControlBox = false;
            this.Controls.Add(Label2);
            this.Controls.Add(ProgressBar1);
            this.Controls.Add(Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        internal System.Windows.Forms.Label Label1 { get; set; }

        internal System.Windows.Forms.ProgressBar ProgressBar1 { get; set; }

        internal System.Windows.Forms.Label Label2 { get; set; }

        public SplashScreen()
        {
            Load += new System.EventHandler(SplashScreen_Load);
            InitializeComponent();
        }

        private void SplashScreen_Load(object sender, System.EventArgs e)
        {
            Label2.Text = CBTools_2012_05_Main_VersionStamp.VersionStampStaticForPrint;
        }
    }
}
