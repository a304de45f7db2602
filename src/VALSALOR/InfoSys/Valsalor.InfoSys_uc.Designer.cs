using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace Valsalor.InfoSys
{
	[DesignerGenerated()]
	public class InfoSys_uc : UserControl
{
		#region Windows Form Designer generated code
		//UserControl overrides dispose to clean up the component list.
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
		
		
		
	    //Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.TextBox = new System.Windows.Forms.TextBox();
			this.UltraStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			((System.ComponentModel.ISupportInitialize) this.UltraStatusBar).BeginInit();
			this.SuspendLayout();
			//
			//TextBox
			//
			this.TextBox.BackColor = SystemColors.Info;
			this.TextBox.BorderStyle = BorderStyle.FixedSingle;
			this.TextBox.Dock = DockStyle.Fill;
			this.TextBox.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
			this.TextBox.Location = new Point(0, 0);
			this.TextBox.Multiline = true;
			this.TextBox.Name = "TextBox";
			this.TextBox.ScrollBars = ScrollBars.Both;
			this.TextBox.Size = new Size(1055, 101);
			this.TextBox.TabIndex = 7;
			//
			//UltraStatusBar
			//
			this.UltraStatusBar.Location = new Point(0, 101);
			this.UltraStatusBar.Name = "UltraStatusBar";
			var withBlock = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			var withBlock1 = new Infragistics.Win.Appearance();
			withBlock1.TextHAlignAsString = "Right";
			withBlock.Appearance = withBlock1;
			withBlock.SizingMode = PanelSizingMode.Automatic;
			withBlock.Text = "Aktion:";
			withBlock.Width = 85;
			withBlock.WrapText = DefaultableBoolean.False;
			var withBlock2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			withBlock2.Key = "CurrActionInfo";
			withBlock2.Width = 400;
			withBlock2.WrapText = DefaultableBoolean.False;
			var withBlock3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			var withBlock4 = new Infragistics.Win.Appearance();
			withBlock4.TextHAlignAsString = "Right";
			withBlock3.Appearance = withBlock4;
			withBlock3.SizingMode = PanelSizingMode.Automatic;
			withBlock3.Text = "status:";
			withBlock3.Width = 78;
			withBlock3.WrapText = DefaultableBoolean.False;
			var withBlock5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			withBlock5.Key = "CurrActionStatus";
			withBlock5.SizingMode = PanelSizingMode.Spring;
			withBlock5.Width = 150;
			withBlock5.WrapText = DefaultableBoolean.True;
			var withBlock6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			withBlock6.Key = "Progress";
			withBlock6.ProgressBarInfo.SegmentWidth = 10;
			withBlock6.ProgressBarInfo.ShowLabel = false;
			withBlock6.ProgressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Segmented;
			withBlock6.Style = PanelStyle.Progress;
			withBlock6.Width = 120;
			var withBlock7 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			var withBlock8 = new Infragistics.Win.Appearance();
			withBlock8.TextHAlignAsString = "Right";
			withBlock7.Appearance = withBlock8;
			withBlock7.SizingMode = PanelSizingMode.Automatic;
			withBlock7.Style = PanelStyle.Date;
			withBlock7.Text = "Date:";
			withBlock7.Width = 70;
			var withBlock9 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			var withBlock10 = new Infragistics.Win.Appearance();
			withBlock10.TextHAlignAsString = "Right";
			withBlock9.Appearance = withBlock10;
			withBlock9.SizingMode = PanelSizingMode.Automatic;
			withBlock9.Style = PanelStyle.Time;
			withBlock9.Text = "Time:";
			withBlock9.Width = 70;
			this.UltraStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {withBlock, withBlock2, withBlock3, withBlock5, withBlock6, withBlock7, withBlock9});
			this.UltraStatusBar.Size = new Size(1055, 25);
			this.UltraStatusBar.TabIndex = 6;
			this.UltraStatusBar.Text = "StatusBar";
			this.UltraStatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
			//
			//InfoSys_uc
			//
			this.AutoScaleDimensions = new SizeF(7.0F, 14.0F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.TextBox);
			this.Controls.Add(this.UltraStatusBar);
			this.Font = new Font("Tahoma", 9.0F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
			this.Name = "InfoSys_uc";
			this.Size = new Size(1055, 126);
			((System.ComponentModel.ISupportInitialize) this.UltraStatusBar).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region "Konstruktoren / Declarations"
		
			public InfoSys_uc()
			{
				
				SyslogFile_NE_lp = "";
				
				//Required by the Windows Form Designer
				InitializeComponent();
				
			}
			
			private string SyslogFile_NE_lp;
			
		#endregion
		
		internal virtual TextBox TextBox
		{
			get
			{
				return _TextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TextBox = value;
			}
		}
		private TextBox _TextBox;
		internal virtual UltraStatusBar UltraStatusBar
		{
			get
			{
				return _UltraStatusBar;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_UltraStatusBar = value;
			}
		}
		private UltraStatusBar _UltraStatusBar;
		
		
		public TextBox InfoSys_TextBox
		{
			
			get
			{
				
				return TextBox;
			}
		}
		
		public UltraStatusBar InfoSys_UltraStatusBar
		{
			get
			{
				return UltraStatusBar;
			}
		}
		
		public string SyslogFile_NE
		{
			get
			{
				return SyslogFile_NE_lp;
			}
			set
			{
				SyslogFile_NE_lp = value;
				if (Strings.Len(SyslogFile_NE_lp) > 0)
				{
					TextBox.Name = SyslogFile_NE_lp;
				}
			}
		}
}
	
}
