using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// This class is used by the <see cref="UltraGridColumnChooser"/> to show
	/// a popup dialog.
	/// </summary>
	public class ColumnChooserDialog : System.Windows.Forms.Form
	{
		private Infragistics.Win.DefaultableBoolean disposeOnClose;
		private UltraGridColumnChooser   ultraGridColumnChooser;
		private System.ComponentModel.Container components;
	
		/// <summary>
		/// Constructor for <see cref="ColumnChooserDialog"/>
		/// </summary>
		public ColumnChooserDialog( float zoomFactor = 1 )
		{
			this.InitializeComponent();

			// Size the dialog to match the ideally-sized ColumnChooser control.
			// Since we haven't set the source grid yet, the ColumnChooser control will
			// be sized assuming some default amount of columns.
			//
			this.ClientSize = this.ultraGridColumnChooser.GetIdealSize(false, zoomFactor);
            this.LastZoomFactor = zoomFactor;
		}


		/// <summary>
		/// Disposes of the components used by the <see cref="ColumnChooserDialog"/>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Designer  Generated Code

		/// <summary>
		/// Method for InitializeComponent - Required for Designer support  
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraGridColumnChooser = new Infragistics.Win.UltraWinGrid.UltraGridColumnChooser();
			this.SuspendLayout();
			// 
			// ultraGridColumnChooser
			// 
			this.ultraGridColumnChooser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGridColumnChooser.Name = "ultraGridColumnChooser";
			// 
			// This dialog is sized by the constructor - based on the ColumnChooser's 
			// size at design time
			//
			this.ultraGridColumnChooser.Size = new System.Drawing.Size(240, 254);
			this.ultraGridColumnChooser.SourceGrid = null;
			this.ultraGridColumnChooser.TabIndex = 0;
			// 
			// ColumnChooserDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 254);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.ultraGridColumnChooser});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ColumnChooserDialog";
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ColumnChooserDialog_Closing);
			this.Load += new System.EventHandler(this.ColumnChooserDialog_Load);

            this.VisibleChanged += new EventHandler(ColumnChooserDialog_VisibleChanged);
			this.ResumeLayout(false);
		}
        #endregion // Designer Generated Code

        #region ColumnChooserDialog_VisibleChanged

        void ColumnChooserDialog_VisibleChanged(object sender, EventArgs e)
        {
            float newZoomFactor = this.ultraGridColumnChooser.DisplayGrid.ZoomFactor;
            
            // The grid is refreshed only when the zoom has changed by at least 0.01 since the last
            // time the dialog was shown.
            if (Math.Abs(this.LastZoomFactor - newZoomFactor) >= 0.01f)
            {
                this.ultraGridColumnChooser.DisplayGrid.Refresh();

                this.LastZoomFactor = newZoomFactor;
            }
        }
        #endregion // ColumnChooserDialog_VisibleChanged

        #region ColumnChooserDialog_Closing
		// Guards against re-entering the handler while the dialog is being
		// disposed or hidden.
		//
        private bool inColumnChooserDialog_Closing = false;

		private void ColumnChooserDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (this.inColumnChooserDialog_Closing)
                return;

            this.inColumnChooserDialog_Closing = true;

            try
            {
                // True disposes the dialog and False only hides it; both cancel the close. A
                // default value lets the normal close go ahead.
                if (Infragistics.Win.DefaultableBoolean.True == this.DisposeOnClose)
                {
                    e.Cancel = true;
                    this.Dispose();
                }
                else if (Infragistics.Win.DefaultableBoolean.False == this.DisposeOnClose)
                {
                    e.Cancel = true;
                    this.Visible = false;
                }
            }
            finally
            {
                this.inColumnChooserDialog_Closing = false;
            }           
		}
        #endregion // ColumnChooserDialog_Closing

		private void ColumnChooserDialog_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Column chooser control on this dialog.
		/// </summary>
		public UltraGridColumnChooser ColumnChooserControl 
		{ 
			get{ return this.ultraGridColumnChooser;}
		}
        
        #region DisposeOnClose 

        /// <summary>
        /// Determines whether the ColumnChooserDialog is disposed when it is closed.
        /// Matches the DisposeOnClose property on the ColumnChooserControl.
        /// </summary>		
        /// 
        public Infragistics.Win.DefaultableBoolean DisposeOnClose
		{
			get 
			{
				return disposeOnClose;
			}
			set 
			{
				disposeOnClose = value;
			}
		}

        #endregion // DisposeOnClose
        
        #region LastZoomFactor

        private float LastZoomFactor
        {
            get;
            set;
        } 

        #endregion // LastZoomFactor

    } // End of ColumnChooserDialog
}
