/*
 * Base user control for the styling runtime screens, painted with double buffering, with static
 * helpers that assign a style library name across a control tree. Both walkers set the name on
 * each UltraControlBase and on the toolbars manager behind each UltraToolbarsDockArea. They then
 * recurse through the Controls collection and through the extra controls a host exposes via
 * GetAppStylingControls. DisableAllAppStyling uses a fixed designer library name, and
 * SetStyleLibraryNameRecursive uses the name the caller supplies. OnLoad calls the LocalizeStrings
 * hook so derived classes can fill in their text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for AppStylingControlBase.
	/// </summary>
	[ToolboxItem(false)]
	public class AppStylingControlBase : System.Windows.Forms.UserControl
	{
        #region Part of AppStylerDialogDependentControlBase

		private System.ComponentModel.Container components = null;

		internal AppStylingControlBase()
		{
            // User painting done entirely in WM_PAINT, combined with optimized double buffering,
            // draws off-screen and avoids flicker from background erasing.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

                this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            //
            // AppStylingControlBase
            //
            this.Name = "AppStylingControlBase";
        }
		#endregion

        #endregion Part of AppStylerDialogDependentControlBase

        internal void DisableAppStyling()
		{
            // Covers this control, all its descendants, and each nested host's
            // GetAppStylingControls results.
            AppStylingControlBase.DisableAllAppStyling(this);
		}

		internal static void DisableAllAppStyling( System.Windows.Forms.Control containerControl )
		{
			UltraControlBase ultraControl = containerControl as UltraControlBase;
			if ( null != ultraControl )
				ultraControl.StyleLibraryName = "AppStylistDesignerStyleLibrary";

			Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea viewControl = 
				containerControl as Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea;

			if ( viewControl != null )
			{
				Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mgr = viewControl.ToolbarsManager;
				// The name is set on the shared manager, so each dock area of one manager sets it
				// again to the same value.
				mgr.StyleLibraryName = "AppStylistDesignerStyleLibrary";
			}

			foreach ( System.Windows.Forms.Control childCtr in containerControl.Controls )
				AppStylingControlBase.DisableAllAppStyling(childCtr);
			// Each AppStylingControlBase can have other controls it contains accessed by
			// it via GetAppStylingControls method. We need to be going thru those
			// controls as well.
			//
			AppStylingControlBase hostCtr = containerControl as AppStylingControlBase;
			if ( null != hostCtr )
			{
				// A null result, the default, means no extra controls; each returned control goes
				// through DisableAppStyling, which re-enters this method for its own subtree.
				AppStylingControlBase[] asbcs = hostCtr.GetAppStylingControls( );
				if ( null != asbcs )
				{
					foreach ( AppStylingControlBase asbc in asbcs )
						asbc.DisableAppStyling();
				}
			}
		}

		internal static void SetStyleLibraryNameRecursive( System.Windows.Forms.Control containerControl, string styleLibraryName )
		{
			UltraControlBase ultraControl = containerControl as UltraControlBase;
			if ( null != ultraControl )
				ultraControl.StyleLibraryName = styleLibraryName;

			Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea viewControl = 
				containerControl as Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea;

			if ( viewControl != null )
			{
				Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mgr = viewControl.ToolbarsManager;
				mgr.StyleLibraryName = styleLibraryName;
			}

			foreach ( System.Windows.Forms.Control childCtr in containerControl.Controls )
				AppStylingControlBase.SetStyleLibraryNameRecursive( childCtr, styleLibraryName );

			// Each AppStylingControlBase can have other controls it contains accessed by it via GetAppStylingControls
			// method. We need to be going thru those controls as well.
			//
			AppStylingControlBase hostCtr = containerControl as AppStylingControlBase;
			if ( null != hostCtr )
			{
				AppStylingControlBase[] asbcs = hostCtr.GetAppStylingControls( );
				if ( null != asbcs )
				{
					foreach ( AppStylingControlBase asbc in asbcs )
						AppStylingControlBase.SetStyleLibraryNameRecursive( asbc, styleLibraryName );
				}
			}
		}

		/// <summary>
		/// Raises the Load event with the provided arguments.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// This runs after base.OnLoad has raised Load, so Load handlers see the text before
			// localization.
			this.LocalizeStrings();
		}

		/// <summary>
		/// Overrides return the extra controls that the style walkers and AppStylistSupport
		/// propagation must also reach; null means none.
		/// </summary>
		protected virtual AppStylingControlBase[] GetAppStylingControls( )
		{
			return null;
		}

		internal virtual void LocalizeStrings( ) { }
	}
}
