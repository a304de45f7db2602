using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A control that hosts a ribbon's application menu
	/// </summary>
	[ToolboxItem(false)]
	public class ApplicationMenuControl : PopupControlBase
	{
		#region Private Members

		private ApplicationMenu fileMenu;
		private ApplicationMenuControlUIElement mainElement;
		#endregion // Private Members	

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
        internal ApplicationMenuControl(ApplicationMenuAgent menuAgent)
            : base(menuAgent)
        {
            // The menu is cached here so that Dispose and the accessible object can reach it
            // through the ApplicationMenu property.
            this.fileMenu = menuAgent.ApplicationMenu;		 
		}

		#endregion // Constructor

		#region Create

		/// <summary>
		/// Creates the popup menu control.
		/// </summary>
		/// <param name="menuAgent"></param>
		/// <returns></returns>
        internal static ApplicationMenuControl Create( ApplicationMenuAgent menuAgent )
		{
			ApplicationMenuControl menu = null;

			try
			{
				// First do a security permissions demand before
				// creating the sub class, since in a partially
				// trusted scenario the sub class creation itself might
				// throw an exception. In that case the base control
				// is created instead.
				//
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				// If this check or the trusted subclass cannot be created, the catch below falls
				// back to the base control, so Create returns a usable control whenever the plain
				// constructor succeeds.
				ToolbarsManagerUtilities.VerifyPermission( perm );

				menu = CreatePopupGalleryControlFull( menuAgent );
			}
            catch ( Exception )
			{
                menu = new ApplicationMenuControl(menuAgent);
			}

			return menu;
		}

		/// <summary>
		/// Creates the application menu control based on what is available on
		/// the executing machine.  
		/// </summary>
		/// <returns>ApplicationMenuControl</returns>
        private static ApplicationMenuControl CreatePopupGalleryControlFull( ApplicationMenuAgent menuAgent )
		{
			ApplicationMenuControl fileMenu = null;

			try
			{
				// A failure here also falls back to the base control rather than leaving the
				// result null.
				fileMenu = new ApplicationMenuControlTrusted( menuAgent );
			}
			catch ( Exception )
			{
                fileMenu = new ApplicationMenuControl(menuAgent);
			}
			return fileMenu;
		}
		#endregion // Create	

		#region Accessibility

		/// <summary>
		/// Method that creates a new instance of the AccessibleObject class for this control.
		/// </summary>	
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return ToolbarsManager.CreateAccessibilityInstance(this);
		}

		/// <summary>
		/// The <see cref="Control.ControlAccessibleObject"/> subclass for <see cref="ApplicationMenuControl"/>
		/// </summary>
		public class ApplicationMenuControlAccessibleObject : ControlAccessibleObject
		{
			/// <summary>
			/// Initializes a new instance of <see cref="ApplicationMenuControlAccessibleObject"/> class
			/// </summary>
			/// <param name="applicationMenuControl"><see cref="ApplicationMenuControl"/> instance for which to initialize the accessibility object.</param>
			public ApplicationMenuControlAccessibleObject(ApplicationMenuControl applicationMenuControl)
				: base(applicationMenuControl)
			{
			}

			/// <summary>
			/// Gets the child at the specified index. 
			/// </summary>
			/// <param name="index">The index of the child.</param>
			/// <returns>Accessible object at the specified index, or null if the index is out of the range.</returns>
			public override AccessibleObject GetChild(int index)
			{
				switch (index)
				{
					case 0:
						// The index order is left tool area, right tool area, then footer toolbar;
						// any index outside 0 to 2 returns null.
						return this.ApplicationMenuControl.ApplicationMenu.ToolAreaLeft.AccessibilityObject;
					case 1:
						return this.ApplicationMenuControl.ApplicationMenu.ToolAreaRight.AccessibilityObject;
					case 2:
						return this.ApplicationMenuControl.ApplicationMenu.FooterToolbar.AccessibilityObject;
					default:
						return null;
				}
			}

			/// <summary>
			/// Retrieves the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>
			/// The number of children belonging to an accessible object.
			/// </returns>
			public override int GetChildCount()
			{
				// This count must match the cases handled in GetChild; Navigate uses it to find
				// the last child (3 - 1 = 2, the footer toolbar).
				return 3;
			}

			/// <summary>
			/// Gets name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string applicationMenuControlName = base.Name;
					// A null or empty assigned name falls back to the localized default name.
					if (applicationMenuControlName != null && applicationMenuControlName.Length > 0)
						return applicationMenuControlName;

					return SR.GetString("AccessibleName_ApplicationMenu");
				}

				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>
			/// The accessible for the child toolarea if the <paramref name="navdir"/> is <see cref="AccessibleNavigation.FirstChild"/> 
			/// or <see cref="AccessibleNavigation.LastChild"/>, and null otherwise.
			/// </returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// We only support navigation to the first and last child toolareas.
				// 
				switch (navdir)
				{
					case AccessibleNavigation.FirstChild:
						return this.GetChild(0);
					case AccessibleNavigation.LastChild:
						int lastChildIndex = this.GetChildCount() - 1;
						return this.GetChild(lastChildIndex);
					default:
						return null;
				}
			}

			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// The reported parent is the ribbon's application menu button, not the popup's
					// window parent, so screen readers treat the menu as belonging to that button.
					return this.ApplicationMenuControl.ToolbarsManager.Ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;
				}
			}

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.MenuPopup;
				}
			}

			/// <summary>
			/// The <see cref="ApplicationMenuControl"/> instance associated with this accessible object instance.
			/// </summary>
			public ApplicationMenuControl ApplicationMenuControl
			{
				get
				{
					return this.Owner as ApplicationMenuControl;
				}
			}
		} 
		#endregion //Accessibility

		#region SubClassable Methods
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{ 
			// Intercept the dispose so we can remove the controls we
			// added to the off screen area we created for the ApplicationMenu
			//
			ApplicationMenuFooterToolbar footerToolbar = this.ApplicationMenu.FooterToolbar;
			// These are read before base.Dispose, while the application menu is still reachable.
			// This block runs whether or not disposing is true.
			UltraToolbarsDockArea footerDockArea = this.ApplicationMenu.FooterDockArea;

			if ( footerToolbar != null &&
				footerDockArea != null )
			{
				// removed all the child controls we may have added
				foreach ( Infragistics.Win.UltraWinToolbars.ToolBase tool in footerToolbar.Tools )
				{
					Infragistics.Win.UltraWinToolbars.ControlContainerTool ctrlTool = tool as Infragistics.Win.UltraWinToolbars.ControlContainerTool;

					// A tool instance may not itself be a ControlContainerTool, so its underlying
					// tool is checked as well.
					if ( null == ctrlTool )
						ctrlTool = tool.UnderlyingTool as Infragistics.Win.UltraWinToolbars.ControlContainerTool;

					// Use the tool's control to get the reference since if the
					// companion toolbar created separate instances this will
					// end up being a different control
					//
					if ( ctrlTool != null && ctrlTool.Control != null )
						footerDockArea.Controls.Remove( ctrlTool.Control );
				}
			}

			// remove all the child dock areas 
			this.ApplicationMenu.ResetFooterDockArea();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets the system generated control ui element.
		/// </summary>
		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// The element is created on first request and cached, so every later call returns the
			// same instance.
			if (this.mainElement == null)
				this.mainElement = new ApplicationMenuControlUIElement(this);

			return this.mainElement;
		}		

		/// <summary>
		/// Overridden to position the child areas within the control.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnResize(EventArgs e)
		{
			// The base handler runs first. The child areas are then laid out using the new size.
			base.OnResize(e);
            ((ApplicationMenuAgent)this.MenuAgent).PositionChildrenInControl(this.Size);
		}		
		#endregion // SubClassable Methods

		#region Internal Properties	
		internal ApplicationMenu ApplicationMenu
		{
			get
			{
				return this.fileMenu;
			}
		}
		#endregion Internal Properties
	}
}
