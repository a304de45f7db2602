/*
 * Passes one AppStylistSupport reference down a tree of user controls. Setting the property stores
 * the value, runs the OnAppStylistSupportChanged hook, then assigns the same value to every
 * AppStylerDialogDependentControlBase nested in the Controls collection and to those returned by
 * the GetAppStylingControls override. Each receiving control repeats this step for its own
 * subtree.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for AppStylerDialogDependentControlBase.
	/// </summary>
	[ToolboxItem(false)]
	public class AppStylerDialogDependentControlBase : AppStylingControlBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Base code

		private AppStylistSupport appStylistSupport;

		#endregion Base code

		internal AppStylerDialogDependentControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
		#endregion

		#region Base Code
		internal virtual void OnAppStylistSupportChanged()
		{
		}

        private void SetApplicationStyleLibraryDialogOnChildControls()
        {
            SetApplicationStyleLibraryDialogOnChildControls(this);
            // The as-cast yields null unless the returned array's runtime element type is
            // AppStylerDialogDependentControlBase, and the array overload then returns without
            // doing anything.
            SetApplicationStyleLibraryDialogOnChildControls(GetAppStylingControls() as AppStylerDialogDependentControlBase[]);
        }

        private void SetApplicationStyleLibraryDialogOnChildControls(System.Windows.Forms.Control containerControl)
        {
            foreach (System.Windows.Forms.Control ctrl in containerControl.Controls)
            {
                AppStylerDialogDependentControlBase dependentCtrl = ctrl as AppStylerDialogDependentControlBase;
                if (null != dependentCtrl)
                    dependentCtrl.AppStylistSupport = this.AppStylistSupport;
                // Recursion continues below a dependent control as well; its descendants were
                // already set by its own setter, so these assignments stop at the equality check.
                SetApplicationStyleLibraryDialogOnChildControls(ctrl);
            }
        }

        private void SetApplicationStyleLibraryDialogOnChildControls(AppStylerDialogDependentControlBase[] controls)
        {
            if (controls == null)
                return;
            foreach (AppStylerDialogDependentControlBase ctrl in controls)
            {
                ctrl.AppStylistSupport = this.AppStylistSupport;
            }
        }

		internal AppStylistSupport AppStylistSupport
		{
			get
			{
                return this.appStylistSupport;
			}
			set
			{
                // This reference check makes reassigning the same instance a no-op and ends
                // repeated propagation through a subtree.
                if (this.appStylistSupport == value)
                    return;
                this.appStylistSupport = value;

				// The hook runs before the descendants are updated, so during an override they
				// still hold the old value.
				this.OnAppStylistSupportChanged();
				this.SetApplicationStyleLibraryDialogOnChildControls();
			}
		}

		#endregion Base Code
	}
}
