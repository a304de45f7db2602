using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

using System.Windows.Automation.Provider;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region NavigationPaneFlyoutContainerControl
	/// <summary>
	/// NavigationPaneFlyoutContainerControl is an UltraControlBase derivative with some customized
	/// event handling and the ability to paint the elements of its UIElement.	
	/// </summary>
	[ToolboxItem(false)]
	public class NavigationPaneFlyoutContainerControl : UltraControlBase, IItemContainer
	{
		private UltraExplorerBar explorerBar = null;
		private NavigationPaneFlyoutContainerControlUIElement mainElement = null;

		/// <summary>
		/// Initializes a new instance of the NavigationPaneFlyoutContainerControl class.
		/// </summary>
		public NavigationPaneFlyoutContainerControl(UltraExplorerBar explorerBar)
		{
			if (explorerBar == null)
			{
				throw new ArgumentNullException("explorerBar");
			}

			// The flyout is built from navigation pane metrics, so other styles are rejected.
			if (!explorerBar.IsOutlookNavigationPaneStyle)
			{
				throw new Exception("The NavigationPaneFlyoutContainerControl can only be used with the OutlookNavigationPane style.");
			}

			this.explorerBar = explorerBar;
			// Uses the explorer bar's font so the flyout text matches the pane.
			this.Font = this.explorerBar.Font;
		}

		#region ControlUIElement
		/// <summary>
		/// Returns an instance of the NavigationPaneFlyoutContainerControlUIElement for the form
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = new NavigationPaneFlyoutContainerControlUIElement( this, this.explorerBar );

				return this.mainElement;
			}
		}

		/// <summary>
		/// Retrieves an instance of the UIElement owned by the control.
		/// </summary>
		public NavigationPaneFlyoutContainerControlUIElement UIElement
		{
			get
			{
				NavigationPaneFlyoutContainerControlUIElement tempUIElement = this.mainElement != null 
					? this.mainElement
					: this.ControlUIElement as NavigationPaneFlyoutContainerControlUIElement;
				
				return tempUIElement;
			}
		}
		#endregion // ControlUIElement

		#region OnResize
		protected override void OnResize(System.EventArgs eventArgs)
		{
			base.OnResize(eventArgs);
			// The new size goes back to the manager, which stores it as the flyout size and the
			// expanded width.
			this.explorerBar.NavigationPaneExpansionManager.OnFlyoutSizeChanged( this.Size );
			
			this.Update();
		}
		#endregion //OnResize

		#region OnMouseDown
        
		/// <summary>
		/// Overridden, see <see cref="UIElement.OnMouseDown"/>
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Update explorerBar's UIElement upon mouse down.
			// 
			System.Drawing.Point pt = new System.Drawing.Point( e.X, e.Y );

			// Mouse handling is done by the explorer bar, so the flyout's items behave like those
			// in the pane.
			this.explorerBar.OnMouseDownHelper( this, e );
			
			base.OnMouseDown( e );
		}

		#endregion // OnMouseDown

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			return this.explorerBar.IsInputKeyHelper(this, keyData);
		}

		#region ProcessMnemonic
		/// <summary>
		/// Overridden. Returns whether the control's associated UltraExplorerBar processed the request.
		/// </summary>
		/// <param name="charCode">Mnemonic key char pressed.</param>
		/// <returns>Returns true if the mnemonic key was processed otherwise returns false.</returns>
		[System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows),
		System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]		
		protected override bool ProcessMnemonic(char charCode)
		{
			DefaultableBoolean handled = this.explorerBar.ProcessMnemonicHelper( charCode );
			
			// Default falls through to the base handling. True and False are final.
			switch ( handled )
			{
				case DefaultableBoolean.True:
					return true;
				case DefaultableBoolean.False:
					return false;
			}

			return base.ProcessMnemonic( charCode );
		}
		#endregion // ProcessMnemonic

		#region ItemFromPoint
		internal UltraExplorerBarItem ItemFromPoint(Point point)
		{
			Infragistics.Win.UIElement tmpElem = this.UIElement;
			ItemUIElementBase itemElm = null; // static cast also performs a type test
			if (tmpElem != null)
			{
				tmpElem = tmpElem.ElementFromPoint( point );

				// Walks up from the element under the point to the nearest item element. Points
				// outside any item give null.
				while (tmpElem != null)
				{
					itemElm = tmpElem as ItemUIElementBase;
					if (itemElm != null)
						break;
					tmpElem = tmpElem.Parent;
				}
			}

			if (itemElm == null)
				return null;
			else
				return itemElm.Item;
		}
		#endregion //ItemFromPoint				

		UltraExplorerBarGroup IItemContainer.GroupFromPoint(Point point)
		{
			// The flyout shows only the selected group, so every point maps to it.
			return this.explorerBar.SelectedGroup;
		}

		UltraExplorerBarItem IItemContainer.ItemFromPoint(Point point)
		{
			return ItemFromPoint(point);
		}

				#region UIA

		/// <summary>
		/// Creates <see cref="IRawElementProviderFragment"/> for this control under the specified parent.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <returns>Reference to the newly constructed <see cref="UltraControlUIAProviderStub"/> object.</returns>
		protected override IRawElementProviderFragment CreateUIAutomationProvider(object context)
		{
            // Only this control gets the flyout stub. Other contexts use the base provider.
            if (context != this)
				return base.CreateUIAutomationProvider(context);

			var stub = new NavigationPaneFlyoutContainerControlUIAProviderStub(this);
			return stub.Provider;
		}

		internal void RaiseUIAutomationEventInternal(AutomationEventIds automationEventId, IRawElementProviderFragment provider = null)
		{
			RaiseUIAutomationEvent(automationEventId, provider);
		}

		internal void RaiseUIAutomationPropertyChangedEventInternal(AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null)
		{
            RaiseUIAutomationPropertyChangedEvent(propertyId, oldValue, newValue, provider);
		}

        /// <summary>
        /// Window Provider class for the <see cref="NavigationPaneFlyoutContainerControl"/> control.
        /// </summary>
		protected internal class NavigationPaneFlyoutContainerControlUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub
        {
            #region Properties

                /// <summary>
                /// A reference to <see cref="NavigationPaneFlyoutContainerControl"/> that this <see cref="NavigationPaneFlyoutContainerControlUIAProviderStub"/> is attached to.
                /// </summary>
				public NavigationPaneFlyoutContainerControl NavigationPaneFlyoutContainerControl
                {
                    get { return this.Context as NavigationPaneFlyoutContainerControl; }
                }

            #endregion // Properties

            #region Constructors

                #region NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl)

                /// <summary>
                /// Instance constructor
                /// </summary>
				public NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl)
                    : base(navigationPaneFlyoutContainerControl)
                {
                }

                #endregion // NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl)

				#region NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl, IUltraControlElement controlElement)

                /// <summary>
                /// Instance constructor
                /// </summary>
				public NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl, IUltraControlElement controlElement)
                    : base(navigationPaneFlyoutContainerControl, controlElement)
                {
                }

                #endregion // NavigationPaneFlyoutContainerControlUIAProviderStub(NavigationPaneFlyoutContainerControl navigationPaneFlyoutContainerControl, IUltraControlElement controlElement)

            #endregion // Constructors

            #region Methods

                #region ElementProviderFromPoint

					/// <summary>
					/// Returns top-most <see cref="IRawElementProviderFragment"/> from the given coordinate.
					/// </summary>
					/// <param name="clientPoint">Client point coordinates.</param>
				public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
                {
                    IRawElementProviderFragment provider = base.ElementProviderFromPoint( clientPoint );
                    if (null == provider)
                        return null;

                    var groupStub = Infragistics.Win.UIAutomation.Utilities.GetStub(provider) as UltraExplorerBarGroup.GroupUiaProviderStub;
                    if( null != groupStub)
                        provider = this.NavigationPaneFlyoutContainerControl.explorerBar.SelectedGroup.GetGroupFlyoutUiaProviderStub().Provider;						
                    
                    return provider;
                }

                #endregion // ElementProviderFromPoint

            #endregion // Methods


            #region Overloaded Members
			
			#region GetControlType

				/// <summary>
				/// Returns the <see cref="System.Windows.Automation.ControlType"/> of this control.
				/// </summary>
				public override System.Windows.Automation.ControlType GetControlType()
				{
					return System.Windows.Automation.ControlType.Pane;
				}

			#region GetFirstChild

					/// <summary>
					/// Returns the flyout provider of the selected group.
					/// </summary>
				/// <returns></returns>
					public override IRawElementProviderFragment GetFirstChild()
					{
						// There is one logical child, the selected group's flyout, so the first
						// and last child are the same.
						return this.NavigationPaneFlyoutContainerControl.explorerBar.SelectedGroup.GetGroupFlyoutUiaProviderStub().Provider;

					}

			#endregion // GetFirstChild

			#region GetLastChild
					/// <summary>
					/// Returns the flyout provider of the selected group.
					/// </summary>
					/// <returns></returns>
					public override IRawElementProviderFragment GetLastChild()
					{
						return this.NavigationPaneFlyoutContainerControl.explorerBar.SelectedGroup.GetGroupFlyoutUiaProviderStub().Provider;

					}

			#endregion // GetLastChild

			#region NavigateChildren
					/// <summary>
					/// Navigates children given the child and whether to navigate forward or backward.
					/// </summary>
					/// <param name="childStub">The child whose sibling is being retrieved.</param>
				/// <param name="forward">Whether or not to navigate forward (next sibling) or
				/// backward (previous sibling).</param>
				public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
				{
					// The single child has no siblings.
					return null;
				}

			#endregion // NavigateChildren
			#endregion // GetControlType
			
			#endregion // Overloaded Members

        } // end of NavigationPaneFlyoutContainerControlUIAProviderStub

		#endregion // UIA
	}
	#endregion //NavigationPaneFlyoutContainerControl
}
