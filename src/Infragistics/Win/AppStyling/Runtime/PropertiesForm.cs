using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Infragistics.Win;
using StyleSetUtilities = Infragistics.Win.AppStyling.StyleUtilities;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Form that will be floated above the main form and will be used to array the property editor on while the App Styler dialog
	/// is running.
	/// </summary>
	/// <remarks>
	/// <para class="body">When the App Styler dialog is launched, this form is displayed and the PropertyGridControlSupport object's PropertyGridControl 
	/// is parented to it. This form is given the FormStyle
	/// of Tool and will always float above the main form. Also, the form is only visible when the AppStyler dialog is visible and has focus.</para>
	/// <para class="body">Note that we are a form here instead of a Tool Dockable form simply because docking a windows form inside another
	/// doesn't work unless they are both MDI forms.</para>
	/// </remarks>
	internal class PropertiesForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlProperties;

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Touch.UltraTouchProvider ultraTouchProvider1;

		private AppStylistSupport _appStylistSupport;
		private MainForm _mainForm;

		#region Construction

		/// <summary>
		/// Create a new instance of the PropertiesForm type.
		/// </summary>
		public PropertiesForm()
		{
			//Required for windows forms designer
			InitializeComponent();
		}

		/// <summary>
		/// Create a new instance of the PropertiesForm type.
		/// </summary>
		public PropertiesForm( AppStylistSupport appStylistSupport, MainForm mainForm )
		{
			//Required for windows forms designer
			InitializeComponent();

			if ( null == appStylistSupport )
				throw new ArgumentNullException("appStylistSupport");

			if (null == mainForm)
				throw new ArgumentNullException("mainForm");

			// Since this form is created by the LOV custom builder, we don't have the benefit of the
			// ROLES being synchronized for us.  As such, the form would remain the wrong style since
			// the global appearance wouldn't apply it until we parented the controls to this form.
			StyleSetUtilities.SynchronizeComponentRoleSettingsOnChildren(this, true);

			this._appStylistSupport = appStylistSupport;
			this._mainForm = mainForm;

			// size ourselves to fit the preferred size of the prop editor.
			int borderWidth = this.Size.Width - this.ClientSize.Width;
			// The frame size is the difference between window and client size, so adding it to the
			// editor's preferred size makes the client area match that size. For example, a
			// 400x300 preference with a 16x39 frame gives a 416x339 window.
			int borderHeight = this.Size.Height - this.ClientSize.Height;

			Size prefSize = this._appStylistSupport.PropertyEditor.GetPreferredSize();
			
			this.Size = new Size( prefSize.Width + borderWidth, prefSize.Height + borderHeight );

			this.pnlProperties.Controls.Add(this._appStylistSupport.PropertyEditor);
			this._appStylistSupport.PropertyEditor.Dock = DockStyle.Fill;
			this._appStylistSupport.PropertyEditor.Visible = true;
			// The editor and the placeholder label both dock Fill in the same panel, and bringing
			// the editor to the front keeps it over the label.
			this._appStylistSupport.PropertyEditor.BringToFront();

			// hook into the appstylerdialog parent form so we can set the right
			// caption.
			this._appStylistSupport.SelectedObjectNameChanged
				+=new EventHandler( this.OnAppStylerDialogSelectedObjectNameChanged );

		}

		#endregion //Construction

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The base call also disposes child controls, which include the property editor added
			// in the constructor.
			base.Dispose( disposing );
		}

		#endregion //Dispose

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.pnlProperties = new System.Windows.Forms.Panel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTouchProvider1 = new Infragistics.Win.Touch.UltraTouchProvider(this.components);
			this.pnlProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlProperties
			// 
			this.pnlProperties.Controls.Add(this.ultraLabel1);
			this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlProperties.Location = new System.Drawing.Point(0, 0);
			this.pnlProperties.Name = "pnlProperties";
			this.pnlProperties.Size = new System.Drawing.Size(1064, 254);
			this.pnlProperties.TabIndex = 0;
			// 
			// ultraLabel1
			// 
			appearance1.ForeColor = System.Drawing.Color.Silver;
			appearance1.TextHAlignAsString = "Center";
			appearance1.TextVAlignAsString = "Middle";
			this.ultraLabel1.Appearance = appearance1;
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(1064, 254);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "<Nothing Currently Selected>";
			// 
			// ultraTouchProvider1
			// 
			this.ultraTouchProvider1.ContainingControl = this;
			this.ultraTouchProvider1.Enabled = false;
			// 
			// PropertiesForm
			// 
			this.ClientSize = new System.Drawing.Size(1064, 254);
			this.Controls.Add(this.pnlProperties);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "PropertiesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PropertiesForm";
			this.Activated += new System.EventHandler(this.PropertiesForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PropertiesForm_Closing);
			this.pnlProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void OnAppStylerDialogSelectedObjectNameChanged( object sender, EventArgs e )
		{
			// set our caption
			string objectName = this._appStylistSupport.SelectedObjectName;
			// A null or empty name counts as nothing selected, so the window hides.
			if ( null != objectName && objectName.Length > 0 )
			{
				this.Text = Infragistics.Shared.SR.GetString( "PropertiesForm_Dialog_ObjectSelected_Text", objectName );
				// The window is shown only while the main form is visible, so a selection change
				// does not bring this window up on its own.
				if ( this._mainForm.Visible)
					this.Show();
				
			}
			else
			{
				this.Hide();
				this.Text = Infragistics.Shared.SR.GetString( "PropertiesForm_Dialog_NothingSelected_Text" );
			}
		}

		private void PropertiesForm_Activated(object sender, EventArgs e)
		{
		}

		private void PropertiesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form and its hosted editor from being disposed, so the form is
			// only hidden and can be shown again.
			e.Cancel = true;
			this.Hide();
		}

		#endregion //Event Handlers
	}
}
