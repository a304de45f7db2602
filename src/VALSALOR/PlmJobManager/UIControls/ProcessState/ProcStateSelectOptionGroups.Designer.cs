namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class ProcStateSelectOptionGroups : global::System.Windows.Forms.UserControl
	{
		//UserControl overrides Dispose to clean up the component list.
		[global::System.Diagnostics.DebuggerNonUserCode]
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
		[global::System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
		{
			global::Infragistics.Win.ValueListItem valueListItem1 = new global::Infragistics.Win.ValueListItem();
			global::Infragistics.Win.ValueListItem valueListItem2 = new global::Infragistics.Win.ValueListItem();
			global::Infragistics.Win.ValueListItem valueListItem3 = new global::Infragistics.Win.ValueListItem();
			global::Infragistics.Win.ValueListItem valueListItem4 = new global::Infragistics.Win.ValueListItem();
			this.UserdefinedProcStateOptions = new VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup();
			this.BasicProcStateOptions = new VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup();
			this.UserdefinedProcStateOptionsPanel = new global::System.Windows.Forms.Panel();
			((global::System.ComponentModel.ISupportInitialize)(this.UserdefinedProcStateOptions)).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)(this.BasicProcStateOptions)).BeginInit();
			this.UserdefinedProcStateOptionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// UserdefinedProcStateOptions
			// 
			this.UserdefinedProcStateOptions.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.None;
			this.UserdefinedProcStateOptions.Dock = global::System.Windows.Forms.DockStyle.Fill;
			valueListItem1.DataValue = "Default Item";
			valueListItem1.DisplayText = "Default Item";
			this.UserdefinedProcStateOptions.Items.AddRange(new global::Infragistics.Win.ValueListItem[] {
            valueListItem1});
			this.UserdefinedProcStateOptions.ItemSpacingHorizontal = 4;
			this.UserdefinedProcStateOptions.ItemSpacingVertical = 4;
			this.UserdefinedProcStateOptions.Location = new global::System.Drawing.Point(0, 10);
			this.UserdefinedProcStateOptions.Margin = new global::System.Windows.Forms.Padding(4, 5, 4, 5);
			this.UserdefinedProcStateOptions.Name = "UserdefinedProcStateOptions";
			this.UserdefinedProcStateOptions.Size = new global::System.Drawing.Size(532, 229);
			this.UserdefinedProcStateOptions.TabIndex = 1;
			this.UserdefinedProcStateOptions.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
			// 
			// BasicProcStateOptions
			// 
			this.BasicProcStateOptions.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.None;
			this.BasicProcStateOptions.Dock = global::System.Windows.Forms.DockStyle.Top;
			valueListItem2.DataValue = "Default Item";
			valueListItem2.DisplayText = "Default Item";
			valueListItem3.DataValue = "ValueListItem1";
			valueListItem4.DataValue = "ValueListItem2";
			this.BasicProcStateOptions.Items.AddRange(new global::Infragistics.Win.ValueListItem[] {
            valueListItem2,
            valueListItem3,
            valueListItem4});
			this.BasicProcStateOptions.ItemSpacingHorizontal = 4;
			this.BasicProcStateOptions.ItemSpacingVertical = 4;
			this.BasicProcStateOptions.Location = new global::System.Drawing.Point(10, 5);
			this.BasicProcStateOptions.Margin = new global::System.Windows.Forms.Padding(4, 5, 4, 5);
			this.BasicProcStateOptions.Name = "BasicProcStateOptions";
			this.BasicProcStateOptions.Size = new global::System.Drawing.Size(532, 25);
			this.BasicProcStateOptions.TabIndex = 0;
			this.BasicProcStateOptions.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
			// 
			// UserdefinedProcStateOptionsPanel
			// 
			this.UserdefinedProcStateOptionsPanel.Controls.Add(this.UserdefinedProcStateOptions);
			this.UserdefinedProcStateOptionsPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.UserdefinedProcStateOptionsPanel.Location = new global::System.Drawing.Point(10, 30);
			this.UserdefinedProcStateOptionsPanel.Name = "UserdefinedProcStateOptionsPanel";
			this.UserdefinedProcStateOptionsPanel.Padding = new global::System.Windows.Forms.Padding(0, 10, 0, 0);
			this.UserdefinedProcStateOptionsPanel.Size = new global::System.Drawing.Size(532, 239);
			this.UserdefinedProcStateOptionsPanel.TabIndex = 3;
			// 
			// ProcStateSelectOptionGroups
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(8F, 20F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.UserdefinedProcStateOptionsPanel);
			this.Controls.Add(this.BasicProcStateOptions);
			this.Font = new global::System.Drawing.Font("Arial Narrow", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			this.Margin = new global::System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "ProcStateSelectOptionGroups";
			this.Padding = new global::System.Windows.Forms.Padding(10, 5, 10, 5);
			this.Size = new global::System.Drawing.Size(552, 274);
			((global::System.ComponentModel.ISupportInitialize)(this.UserdefinedProcStateOptions)).EndInit();
			((global::System.ComponentModel.ISupportInitialize)(this.BasicProcStateOptions)).EndInit();
			this.UserdefinedProcStateOptionsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup _BasicProcStateOptions;

		internal virtual global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup BasicProcStateOptions
		{
			get
			{
				return _BasicProcStateOptions;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup.ProcStateSelectedEventHandler value2 = new global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup.ProcStateSelectedEventHandler(this.BasicProcStateOptions_ProcStateSelected);
				global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup basicProcStateOptions = this._BasicProcStateOptions;
				if (basicProcStateOptions != null)
				{
					basicProcStateOptions.ProcStateSelected -= value2;
				}
				this._BasicProcStateOptions = value;
				basicProcStateOptions = this._BasicProcStateOptions;
				if (basicProcStateOptions != null)
				{
					basicProcStateOptions.ProcStateSelected += value2;
				}
			}
		}
		private global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup _UserdefinedProcStateOptions;

		internal virtual global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup UserdefinedProcStateOptions
		{
			get
			{
				return this._UserdefinedProcStateOptions;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup.ProcStateSelectedEventHandler value2 = new global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup.ProcStateSelectedEventHandler(this.UserdefinedProcStateOptions_ProcStateSelected);
				global::VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectOptionGroup userdefinedProcStateOptions = this._UserdefinedProcStateOptions;
				if (userdefinedProcStateOptions != null)
				{
					userdefinedProcStateOptions.ProcStateSelected -= value2;
				}
				this._UserdefinedProcStateOptions = value;
				userdefinedProcStateOptions = this._UserdefinedProcStateOptions;
				if (userdefinedProcStateOptions != null)
				{
					userdefinedProcStateOptions.ProcStateSelected += value2;
				}
			}
		}
		private global::System.Windows.Forms.Panel _UserdefinedProcStateOptionsPanel;

		internal virtual global::System.Windows.Forms.Panel UserdefinedProcStateOptionsPanel
		{
			get
			{
				return this._UserdefinedProcStateOptionsPanel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._UserdefinedProcStateOptionsPanel = value;
			}
		}
	}
}
