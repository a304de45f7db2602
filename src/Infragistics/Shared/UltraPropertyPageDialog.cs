/*
 * Shows a modal dialog of property-page tabs for one target object. InitializeDialog always adds a
 * built-in properties page first, then one tab for each UltraPropertyPageAttribute on the object's
 * type. Changes to a sited component are wrapped in a designer transaction: Apply and OK commit
 * it, Cancel cancels it, and Apply opens a fresh one so later edits can still be undone. A page's
 * dirty state drives the Apply button. Only the selected page is applied on OK or Apply; pending
 * edits on other pages are applied when the user switches tabs. The dialog's position and size
 * persist under a per-user registry key between showings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ServiceModel;
using System.Transactions;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Management;
using System.Data;
using System.Xml.Serialization;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using Microsoft.Win32;

namespace Infragistics.Shared
{
	/// <summary>
	/// The UltraPropertyPageDialog class.
	/// </summary>
	[ComVisible(false)]
	public class UltraPropertyPageDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The object being edited; every page receives it through InitializeControl.
        /// </summary>
        private object baseObject = null;
        private System.Windows.Forms.TabControl tabControlPropPages;
        /// <summary>
        /// Index of the tab shown before the current one, or -1 until a page has been shown, so its
        /// pending edits can be applied on a switch.
        /// </summary>
        private int lastSelectedTabIndex = -1;
        private const string REG_KEY = @"Software\Infragistics\Shared\CustomPropertyDialog";

        /// <summary>
        /// Open designer transaction for a sited component, or null when the target is not sited or
        /// has no IDesignerHost.
        /// </summary>
        private System.ComponentModel.Design.DesignerTransaction transaction = null;

		/// <summary>
		/// Initializes a new instance of UltraPropertyPageDialog.
		/// </summary>
		public UltraPropertyPageDialog()
		{
			// The designer layout must exist before the button texts and sizes below can be set.
			this.InitializeComponent();
			this.buttonApply.Text = SR.GetString( "UltraPropertyPageDialogButtonApply" );
			this.buttonOk.Text = SR.GetString( "UltraPropertyPageDialogButtonOk" );
			this.buttonCancel.Text = SR.GetString( "UltraPropertyPageDialogButtonCancel" );
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Size buttonSize = (Size)SR.GetObject( "CustomPropertiesDialogButtonSize" );
			// Buttons are laid out right to left from Apply's old bottom-right corner. With a
			// resource size of 100x24 and the designer's Apply at (480,363)-(568,387), Apply moves
			// to (468,363), Cancel to (368,363) and OK to (268,363).
			Point controlLocation = new Point( buttonApply.Right, buttonApply.Bottom );
			this.buttonApply.Size = this.buttonOk.Size = this.buttonCancel.Size = buttonSize;
			controlLocation.Offset( -buttonSize.Width, -buttonSize.Height );
			buttonApply.Location = controlLocation;
			controlLocation.Offset( -buttonSize.Width, 0 );
			buttonCancel.Location = controlLocation;
			controlLocation.Offset( -buttonSize.Width, 0 );
			buttonOk.Location = controlLocation;
		}

        /// <summary>
        /// Initializes a new instance of UltraPropertyPageDialog.
        /// </summary>
        public UltraPropertyPageDialog( object obj )
            : this()
        {
            this.InitializeDialog( obj );
        }

        /// <summary>
        /// Initializes the dialog with a given object.
        /// </summary>
        /// <param name="obj">Target object whose properties will be exposed in a property grid.</param>
        public void InitializeDialog( object obj )
        {
            // The transaction and every page need a live target, so null is rejected before any
            // tab is built.
            if( obj == null )
                throw new ArgumentNullException();

            Type objType = obj.GetType();
            this.baseObject = obj;

            InitializeTransaction();

            this.Text = SR.GetString( "UltraPropertyPageDialogTitle", objType.Name );
            // The built-in page is always the first tab, ahead of any attribute pages.
            this.AddTab( SR.GetString( "UltraPropertyPageCustomPropertyTabCaption" ), new UltraObjectPropertiesPage() );

            // Passing true also collects attributes declared on base types, and each one adds its
            // own tab.
            object[] attributes = objType.GetCustomAttributes( typeof( UltraPropertyPageAttribute ), true );
            if( attributes.Length == 0 )
                return;

            foreach( UltraPropertyPageAttribute attr in attributes )
            {
                Type uipType = attr.UltraPropertyControlType;
                // Any exception while creating one page only skips that tab; the remaining
                // attributes are still processed.
                Control ctrl = null;
                try
                {
                    if( uipType == null )
                    {
                        string typeName = attr.PropertyPageTypeName;
                        // A name like "Ns.PageType, PageAssembly" splits into class "Ns.PageType"
                        // and assembly "PageAssembly". A leading comma is skipped, and a name with
                        // no comma makes Substring throw, which the outer catch turns into a skip.
                        int firstCommaIdx = typeName.IndexOf( "," );
                        if( firstCommaIdx == 0 )
                            continue;

                        string className = typeName.Substring( 0, firstCommaIdx );
                        string assemblyPath = typeName.Substring( firstCommaIdx + 1 );
                        assemblyPath = assemblyPath.Trim();

                        ObjectHandle handle = null;
			            try
			            {
                            // If the demand fails or the type cannot be created, handle stays null
                            // and the attribute is skipped.
                            new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Demand();
                            handle = Activator.CreateInstance( assemblyPath, className );
			            }
			            catch{}
                        if( handle == null )
                            continue;
                        // A result that is not a Control becomes null, and AddTab ignores it.
                        ctrl = handle.Unwrap() as Control;
                    }
                    else
                        ctrl = Activator.CreateInstance( attr.UltraPropertyControlType ) as Control;
                }
                catch
                {
                    continue;
                }

                this.AddTab( attr.TabCaption, ctrl );
            }
        }

        /// <summary>
        /// If the target object is a component and is sited, we will create
        /// a transaction so we can rollback upon cancellation.
        /// </summary>
        private void InitializeTransaction()
        {
            try
            {
                // Check if the target object is a sited component
                //
                Component component = baseObject as Component;
                // Unsited objects get no transaction, so Cancel cannot roll their changes back.
                if( component == null || component.Site == null )
                    return;

                // Create new transaction and notify that the component's properties will be changed
                //
                IDesignerHost host = component.Site.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
                if( host != null )
                {
                    transaction = host.CreateTransaction( SR.GetString( "TransactionDescription_CustomPropertyPages" ) );
                    IComponentChangeService changeService = component.Site.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;
				    if( changeService != null )
				    {
                        // A change with a null member marks the whole object as changed inside the
                        // new transaction.
                        changeService.OnComponentChanging( baseObject, null );
                        changeService.OnComponentChanged( baseObject, null, null, null );
				    }
                }
            }
            catch( Exception )
            {
            }
        }

        private void AddTab( string caption, Control ctrl )
        {
            // Anything that does not derive from UltraPropertyPageBase is silently dropped.
            if( ctrl == null || !(ctrl is UltraPropertyPageBase) )
                return;

            TabPage page = new TabPage( caption );
            UltraPropertyPageBase uupb = (UltraPropertyPageBase)ctrl;
            // The handler is attached before InitializeControl, so a page that becomes dirty while
            // initializing already enables Apply.
            uupb.DirtyStateChanged += new EventHandler( OnDirtyStateChanged );
            uupb.InitializeControl( this.baseObject );
            page.Controls.Add( ctrl );
            ctrl.Dock = DockStyle.Fill;
            // The page is kept in Tag so that the apply, cancel, switch and save handlers can find
            // it from the TabPage.
            page.Tag = ctrl;
            this.tabControlPropPages.TabPages.Add( page );
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support. Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControlPropPages = new System.Windows.Forms.TabControl();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabControlPropPages
            // 
            this.tabControlPropPages.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.tabControlPropPages.ItemSize = new System.Drawing.Size(0, 18);
            this.tabControlPropPages.Location = new System.Drawing.Point(0, 0);
            this.tabControlPropPages.Name = "tabControlPropPages";
            this.tabControlPropPages.SelectedIndex = 0;
            this.tabControlPropPages.Size = new System.Drawing.Size(584, 359);
            this.tabControlPropPages.TabIndex = 0;
            this.tabControlPropPages.SelectedIndexChanged += new System.EventHandler(this.tabControlPropPages_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(304, 363);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(88, 24);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(392, 363);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonApply.Enabled = false;
            this.buttonApply.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonApply.Location = new System.Drawing.Point(480, 363);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(88, 24);
            this.buttonApply.TabIndex = 3;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // UltraPropertyPageDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(584, 392);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlPropPages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UltraPropertyPageDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Custom Property Pages";
            this.ResumeLayout(false);

		}
		#endregion

        private void buttonApply_Click( object sender, System.EventArgs e )
        {
            // Commits the current transaction, then starts a new one so later edits can still be
            // cancelled.
            this.ApplyChanges();
            this.InitializeTransaction();
            this.buttonApply.Enabled = false;
            // Moves focus on, since the focused Apply button has just been disabled.
            this.SelectNextControl( this.buttonApply, true, true, true, true );
        }

        /// <summary>
        /// Invokes ApplyChanges method for the currently selected tab page.
        /// </summary>
        private void ApplyChanges()
        {
            if( baseObject == null ||
                this.tabControlPropPages.SelectedIndex == -1 ||
                !(this.tabControlPropPages.SelectedTab.Tag is UltraPropertyPageBase) )
                return;

            try
            {
                // The form is disabled while the page applies, and finally re-enables it and
                // restores the cursor even if the page throws.
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                UltraPropertyPageBase page = this.tabControlPropPages.SelectedTab.Tag as UltraPropertyPageBase;
                // Only the selected page is applied; a clean page skips straight to the commit.
                if( page.IsDirty )
                    page.ApplyChanges();

                if( this.transaction != null )
					this.transaction.Commit();
            }
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonOk_Click( object sender, System.EventArgs e )
        {
            this.ApplyChanges();
            this.Close();
        }

        private void CancelChanges()
        {
            if( baseObject == null ||
                this.tabControlPropPages.SelectedIndex == -1 ||
                !( this.tabControlPropPages.SelectedTab.Tag is UltraPropertyPageBase ))
                return;
            
            // Lets the target run its own code around the transaction rollback.
            IUltraPropertyPageDialogComponent ultraComponent = this.baseObject as IUltraPropertyPageDialogComponent;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                UltraPropertyPageBase page = this.tabControlPropPages.SelectedTab.Tag as UltraPropertyPageBase;
                if( page.IsDirty )
                    page.CancelChanges();

                if( this.transaction != null )
                {
                    // The before hook runs only when a transaction exists.
                    if( ultraComponent != null )
                        ultraComponent.BeforeCancelTransaction();

                    this.transaction.Cancel();
                }
            }
            catch{}
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                // The after hook runs whenever the target implements the interface, even with no
                // transaction or after an exception.
                if( ultraComponent != null )
                    ultraComponent.AfterCancelTransaction();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.CancelChanges();
            this.Close();
        }

        private void OnDirtyStateChanged( object sender, EventArgs e )
        {
            UltraPropertyPageBase page = sender as UltraPropertyPageBase;
            if( page == null )
                return;

            // Apply follows the dirty state of whichever page raised the event.
            this.buttonApply.Enabled = page.IsDirty;
        }

        private void tabControlPropPages_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            if( baseObject == null ||
                this.tabControlPropPages.SelectedIndex == -1 ||
                !(this.tabControlPropPages.SelectedTab.Tag is UltraPropertyPageBase) )
                return;

            // Pending edits on the page being left are applied before the new page loads, because
            // OK and Apply handle only the selected tab.
            if( this.lastSelectedTabIndex != -1 )
            {
                UltraPropertyPageBase oldPage = this.tabControlPropPages.TabPages[this.lastSelectedTabIndex].Tag as UltraPropertyPageBase;
                if( oldPage.IsDirty )
                    oldPage.ApplyChanges();
            }

            UltraPropertyPageBase newPage = this.tabControlPropPages.SelectedTab.Tag as UltraPropertyPageBase;
            // Reloads the new page from the object so it reflects edits applied through other
            // pages.
            newPage.InitializeControl( baseObject );
            this.lastSelectedTabIndex = tabControlPropPages.SelectedIndex;
        }

        private void SaveSettingsToRegistry()
        {
            RegistryKey key = null;

            try
            {
                // CreateSubKey opens the key or creates it, so the first save also creates it.
                key = Registry.CurrentUser.CreateSubKey( REG_KEY );
                if( key != null )
                {
                    key.SetValue( "DialogX", this.Location.X);
                    key.SetValue( "DialogY", this.Location.Y );
                    key.SetValue( "DialogWidth", this.ClientSize.Width );
                    key.SetValue( "DialogHeight", this.ClientSize.Height );
                }
            }
            finally
            {
                if( key != null )
                    key.Close();
            }
        }

        private void ApplySettingsFromRegistry()
        {
            RegistryKey key = null;

            try
            {
                key = Registry.CurrentUser.OpenSubKey( REG_KEY );
                if( key != null )
                {
                    int lastX = Convert.ToInt32( key.GetValue( "DialogX", this.Left ) );
                    int lastY = Convert.ToInt32( key.GetValue( "DialogY", this.Top ) );
                    Point ptPos = new Point( lastX, lastY );
                    // A saved position is used only if it lies inside the bounds of the screen
                    // nearest to it, which keeps the dialog from opening off-screen after a
                    // display change.
                    Screen scr = Screen.FromPoint( ptPos );
                    Rectangle scrBounds = scr.Bounds;
                    if( scrBounds.Contains( ptPos ) )
                        ptPos = Location = new Point( lastX, lastY );

                    // The defaults 584x392 match the designer's ClientSize.
                    Size dlgSize = new Size( Convert.ToInt32( key.GetValue( "DialogWidth", 584 ) ), Convert.ToInt32( key.GetValue( "DialogHeight", 392 ) ) );
                    ClientSize = dlgSize;
                }
            }
            finally
            {
                if( key != null )
                    key.Close();
            }
        }

        /// <summary>
        /// Saves the window geometry first, then gives each page a chance to save its own state.
        /// </summary>
        private void SaveState()
        {
            this.SaveSettingsToRegistry();
            foreach( TabPage page in this.tabControlPropPages.TabPages )
            {
                UltraPropertyPageBase ultraPage = page.Tag as UltraPropertyPageBase;
                if( ultraPage != null )
                    ultraPage.SaveState();
            }
        }

        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            // The base call runs first so Closing handlers can cancel, and state is saved only
            // when the close goes ahead.
            base.OnClosing( e );
            if( !e.Cancel )
            {
                this.SaveState();
                // Any open transaction is cancelled once the close proceeds.
                if( this.transaction != null )
                    this.transaction.Cancel();
            }
        }

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            // Saved geometry is applied at load time, after construction and InitializeDialog.
            this.ApplySettingsFromRegistry();
        }
    }
}
