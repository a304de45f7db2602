#region Using directives
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Visual element for a NavigationButton.
	/// </summary>
	public class NavigationButtonUIElement : ImageAndTextButtonUIElement 
	{

		#region Member variables

		/// <summary>
		/// The tool can be swapped through Initialize, so every member reads it when called rather
		/// than caching values taken from it.
		/// </summary>
		private TaskPaneNavigationTool tool;

		#endregion //Member variables

		#region UIAutomation

		/// <summary>
		/// Creates the automation provider for this element.
		/// </summary>
		/// <returns>An automation provider or <c>null</c>.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			return new NavigationButtonUIElementUiaProviderStub(this).Provider;
		}

		/// <summary>
		/// Gets whether this is a UIA element participating in UIA.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}
		#endregion //UIAutomation

		#region Constructor

		internal NavigationButtonUIElement(NavigationButtonAreaUIElement parent, TaskPaneNavigationTool tool): base(parent)
		{
			this.Initialize(tool);
		}
		#endregion //Constructor

		#region Properties

		#region Tool

		internal TaskPaneNavigationTool Tool
		{
			get { return this.tool; }
		}

        #endregion //Tool

        #region ToolbarsManager
        private UltraToolbarsManager ToolbarsManager
        {
            get
            {
                return this.tool == null ? null : this.Tool.ToolbarsManager;
            }
        }
        #endregion //ToolbarsManager

        #endregion //Properties

        #region Methods

        /// <summary>
		/// (Re)Initializes the element.
		/// </summary>
		/// <param name="tool">New tool instance.</param>
		internal void Initialize(TaskPaneNavigationTool tool)
		{
			this.tool = tool;
			// PrimaryContext follows the tool, so context lookups from this element reach the
			// current tool.
			this.PrimaryContext = tool;

		}
		#endregion //Methods

		#region Base class overrides

		#region ButtonClick

		/// <summary>
		/// Called when the element is clicked - performs the tool's action, if any.
		/// </summary>
		/// <returns>true if the UIElement recognized and handled the ButtonClick message.</returns>
		protected override bool ButtonClick()
		{
            ToolBase thisTool = this.Tool;
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

            // Clicks do nothing tool-related while toolbars are being customized; the call falls
            // through to the base click only.
            if (thisTool != null && tbMgr != null && !tbMgr.Customizing)
			{
				//If tool is disabled, give the default behavior (e.g. button toggle/check, etc)
				if (thisTool.EnabledResolved == false)
					return base.ButtonClick();

				// set the active tool to this tool
				if (tbMgr.ActiveTool != thisTool)
                    this.ToolbarsManager.InternalSetActiveTool(thisTool, true, true, true);

				// close any popups - toolbars and menus
				tbMgr.PopupManager.CloseAllPopups(true);	

				//Dirty this element
				this.DirtyChildElements();
				
				if (this.tool != null)
				{
					this.tool.OnToolClick();
				}

				//Pretty sure this has to occur because the tool's style may change
				//Imagine changing a tool from a button to a popup - no drop arrow would remain
				ResetButtonState();

				// If the click disabled the tool, the pressed and hover flags are cleared
				// directly, because the mouse may still be over a button that can no longer react.
				if (this.tool != null && this.tool.EnabledResolved == false)
				{
					//Manually remove pressed and mouseover states because mouse may still be over
                    this.buttonStateValue &= ~(UIElementButtonState.MouseOver | UIElementButtonState.MouseDown);

					if (this.parentElement != null)
						this.parentElement.DirtyChildElements(false);
				}
            }
            
            return base.ButtonClick();
		}

		#endregion //ButtonClick

		#region ButtonState

		/// <summary>
		/// Gets/sets the state of the button.
		/// </summary>
		public override UIElementButtonState ButtonState
		{
			get
			{
				// If we are a 2003-3d button, then the check
				// will take precendence over the hot tracking state and the contrast will
				// be lost
				if (this.ButtonStyle == UIElementButtonStyle.Button3DOldStyle)
					return base.ButtonState;

				// While a tool is being edited, hover is masked so that nothing looks hot.
				if (this.ToolbarsManager != null &&
					this.ToolbarsManager.ToolBeingEdited != null)
				{
                    // Remove the MouseOver
                    return base.ButtonState & ~UIElementButtonState.MouseOver;
				}

				// An active tool draws as hovered even when the mouse is elsewhere, for example
				// during keyboard navigation.
				if (this.Tool.DrawAsActive == true)
				{
					return base.ButtonState | UIElementButtonState.MouseOver;
				}

				return base.ButtonState;
			}
			set
			{
				base.ButtonState = value;
			}
		}
		#endregion ButtonState
            
		#region ButtonStyle

		/// <summary>
		/// Gets/sets the <see cref="UIElementButtonStyle"/> for the control.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get 
			{			
				if (this.ToolbarsManager == null)
					return UIElementButtonStyle.Borderless;

				// A hovered button whose tool is not the active one is drawn borderless.
				if (this.Tool != this.ToolbarsManager.ActiveTool
					&& (base.ButtonState & UIElementButtonState.MouseOver) != 0)
					return UIElementButtonStyle.Borderless;

				return this.Tool.ButtonStyle;
			}
		}

		#endregion //ButtonStyle	
    
		#region DrawTheme

		/// <summary>
		/// Returns false so no themes are drawm for our button.
		/// </summary>	
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// No need to cache theme information for this element, since it is drawn in the border area of it's parent 
			// and will never have a theme drawn in this element's Rect
			return false;
		}

		#endregion //DrawTheme
    
		#region Enabled

		/// <summary>
		/// Gets/sets whether the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if (this.tool == null || !this.tool.EnabledResolved)
					return false;
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion //Enabled

		#region InitAppearance

		/// <summary>
		/// Calls the InitAppearance for the Tool's AppearanceHolder.
		/// </summary>  
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

            if (tbMgr == null || this.tool == null)
                return;

			object buttonInfo = null;

			// Only ribbon-type button styles pass button info into appearance resolution. All
			// other styles pass null.
			switch (this.ButtonStyle)
			{
				case UIElementButtonStyle.Office2007RibbonButton:
				case UIElementButtonStyle.ScenicRibbonButton:
				case UIElementButtonStyle.Office2013Button:
				case UIElementButtonStyle.Office2010Button:
					buttonInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo(
						ButtonType, this.ButtonState);
					break;
			}

            bool useHotEffect = this.Tool.DrawAsActive;

			this.Tool.ResolveAppearance(
				false, 
				ref appearance,
				ref requestedProps, 
				useHotEffect, 
				this.Tool.IsPressed || this.IsMouseDownAndOver,
				buttonInfo);

			// In the navigation area with MS colors available, the resolved appearance is used
			// unchanged and the hot and pressed backcolor adjustments below are skipped.
			if (this.Tool.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea(this.Tool) && tbMgr.MSColors != null)
            {
				return;
            }

			#region Backcolor for Mouseover and Pressed states

			if (useHotEffect && tbMgr.IsNonOffice2000Style)
			{
				// Check Mouse down/over and pressed states
				if (this.IsMouseDownAndOver ||
					(this.IsMouseOver && this.Tool.IsPressed && this.Tool.PopupTool == null))
				{
					// Known highlight colors are swapped for the pressed highlight. Any other
					// color is darkened instead, by 30 for VisualStudio2005 and by 25 for every
					// other style.
					if ( appearance.BackColor == Infragistics.Shared.XPItemColor.HighlightMouseOver ||
                         appearance.BackColor == Infragistics.Shared.XPItemColor.HighlightStateToolPressed  )
						appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
					else
					{
						if (tbMgr.StyleResolved != ToolbarStyle.VisualStudio2005)
							appearance.BackColor = UltraToolbarsManager.DarkenColor(appearance.BackColor, 25);
						else
							appearance.BackColor = UltraToolbarsManager.DarkenColor(appearance.BackColor, 30);
					}
				}
			}

			#endregion //Backcolor for Mouseover and Pressed states
		}

		#endregion //InitAppearance
  
		#region OnButtonStateChanged

		/// <summary>
		/// Called when the button state is changed.
		/// </summary>	
		protected override void OnButtonStateChange()
		{
			base.OnButtonStateChange();

			// Don't dirty for StateButtonTool to avoid flicker
			// while dropped down
			if ( !(this.Tool.UnderlyingTool is StateButtonTool) &&
				 !this.IsDrawing )
				this.Parent.DirtyChildElements();
		}

		#endregion //OnButtonStateChanged	
    
		#region OnDoubleClick

		/// <summary>
		/// Called when the item is double clicked.
		/// </summary>
		/// <param name="adjustableArea">True if in an adjustable area.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			//Don't permit double click if tool disabled
			if (this.Tool != null && !this.Tool.EnabledResolved)
				return;
				
			base.OnDoubleClick (adjustableArea);
		}

		#endregion //OnDoubleClick	
    
		#region OnMouseDown

		/// <summary>
		/// Called when the mouse button is pressed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <param name="adjustableArea">True if the point specified is in an adjustable area.</param>
		/// <param name="captureMouseForElement">out parameter to specify which element should capture the mouse</param>
		/// <returns>True if handled.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e,
            bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

			// Returning true consumes the mouse-down while customizing, and for disabled tools, so
			// neither one becomes the active tool.
			if (tbMgr == null || tbMgr.Customizing)
				return true;

			// if it's not enabled, we don't want to make it the active tool and eat the mouse down msg
			if (this.Tool.EnabledResolved == false)
				return true;

			if (tbMgr.ActiveTool != this.Tool)
                this.ToolbarsManager.InternalSetActiveTool(this.Tool, true, true, true);

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion //OnMouseDown	
    
		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse moves into the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

            if (tbMgr == null ||
                tbMgr.Customizing)
				return;
			
            this.Tool.DisplayToolTip();

			if (this.Tool.EnabledResolved)
			{
				// Becoming active can fail, so the result is checked through ActiveTool before any
				// menus are closed.
				tbMgr.InternalSetActiveTool(this.Tool, true, false);

				if (tbMgr.ActiveTool != null && tbMgr.ActiveTool.Equals(this.Tool))
				{
                    // Capture release is held off while open submenus or quick-customize dropdowns
                    // close, and the finally block always restores it.
                    tbMgr.AllowToolbarCaptureRelease = false;
                    try
                    {
                        
                        if (this.Tool.OwningToolbarInternal.QuickCustomizeTool != null && 
                            this.Tool.OwningToolbarInternal.QuickCustomizeTool.IsOpen)
                        {
                            this.Tool.OwningToolbarInternal.QuickCustomizeTool.MenuAgent.CloseDropDown(true);
                        }
                        else
                        {
                            this.Tool.OwningToolbarInternal.CloseOpenSubmenuTools(this.Tool, true);
                        }
                    }
                    finally
                    {
                        tbMgr.AllowToolbarCaptureRelease = true;
                    }

                    base.OnMouseEnter();
                }
			}
		}

		#endregion //OnMouseEnter	
    
		#region OnMouseHover

		/// <summary>
		/// Called when the mouse rests over the item.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			if (this.ToolbarsManager == null)
				return;
            
			//Set ImmediateToolTipDisplayMode
			this.ToolbarsManager.ImmediateToolTipDisplayMode = true;

			//Display tooltip if there isn't already an active tool
			if (this.ToolbarsManager.ActiveTool == null)
                this.Tool.DisplayToolTip();

			return;
		}
		#endregion //OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse moves out of the elements bounds.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

			if (tbMgr == null || tbMgr.Customizing)
				return;

			this.Tool.HideToolTip();

            //Reset ImmediateToolTipDisplayMode
            this.ToolbarsManager.ImmediateToolTipDisplayMode = false;

			if (!this.Tool.EnabledResolved)
				return;

            base.OnMouseLeave();

			if (this.Tool.EnabledResolved)
			{
                // The tool is deactivated whether the active tool is this wrapper or the tool
                // underneath it.
                if ( tbMgr.ActiveTool == this.Tool ||
					 tbMgr.ActiveTool == this.Tool.UnderlyingTool )
					this.Tool.DeactivateToolUnlessOwnerHasCapture();
			}			
		}

		#endregion //OnMouseLeave	
    
		#region OnMouseMove

		/// <summary>
		/// Called when the mouse moves.
		/// </summary>
		/// <param name="e">Event arguments</param>
		[SuppressMessage("Microsoft.Performance", "CA1808:AvoidCallsThatBoxValueTypes")]
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			UltraToolbarsManager tbMgr = this.ToolbarsManager;

			if (tbMgr == null || tbMgr.Customizing)
				return;

			// With no active tool, only the tooltip is updated. Base mouse-move handling runs only
			// for the active tool.
			if (tbMgr.ActiveTool == null)
			{
                this.Tool.DisplayToolTip();
				return;
			}

			// if we're not the active tool, just return
			if (tbMgr.ActiveTool.Equals(this.Tool) == false)
				return;


			this.Tool.DisplayToolTip();
			base.OnMouseMove(e);

			return;
		}
		#endregion //OnMouseMove
		
		#region UIRole

		/// <summary>
		/// Specifies the this element's system role.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				ToolBase thisTool = this.Tool;
				return thisTool == null
					? null
					: thisTool.UIRoleOnToolbars;
			}
		}


		/// <summary>
		/// Returns flag indicating if the element needs MouseHover notification.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManager;

				// Don't want hover during toolbar customization
				return tbMgr == null || tbMgr.Customizing || this.Tool == null ? false : true;
			}
		}

		#endregion //UIRole
		
		#endregion //Base class overrides

		#region NavigationButtonUIElementUiaProviderStub
        /// <summary>
        /// UI Automation provider stub for a NavigationButtonUIElement.
        /// </summary>
        public class NavigationButtonUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub,
            System.Windows.Automation.Provider.IInvokeProvider
        {
            internal NavigationButtonUIElementUiaProviderStub(UIElement navigationButtonUIElement): base(navigationButtonUIElement) 
			{
			}

			/// <summary>
			/// Instantiates and initializes an automation Id object.
			/// </summary>
			/// <returns>The Automation Id object.</returns>
			protected override string CreateAutomationId()
			{
				var taskPaneNavigationTool = this.TaskPaneNavigationTool;
				// The automation id comes from the tool type, so each navigation button has a
				// distinct identifier that stays the same across captions.
				return taskPaneNavigationTool.ToolType.ToString();
			}

			/// <summary>
			/// Gets the control type.
			/// </summary>
			/// <returns>A ControlType value that identifies the control type.</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Button;
			}

            /// <summary>
			/// Gets the default accessibility name.
			/// </summary>
			/// <returns></returns>
			protected internal override string GetDefaultName()
			{
				var taskPaneNavigationTool = this.TaskPaneNavigationTool;
				// The caption is used when present, otherwise the tooltip text, so buttons that
				// show only an image still get a name.
				var defaultName = taskPaneNavigationTool.CaptionResolved;
				if (string.IsNullOrEmpty(defaultName))
					defaultName = taskPaneNavigationTool.ToolTipTextResolved;
					
				return defaultName;
			}
			/// <summary>
			/// Gets if it supports keyboard focus.
			/// </summary>
			/// <returns></returns>
			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			private TaskPaneNavigationTool TaskPaneNavigationTool
			{
				get
				{
					var navigationButtonUIElement = this.UIElement as NavigationButtonUIElement;
					return navigationButtonUIElement == null
						? null
						: navigationButtonUIElement.Tool;
				}
			}
        
			#region System.Windows.Automation.Provider.IInvokeProvider

			[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
			void System.Windows.Automation.Provider.IInvokeProvider.Invoke()
			{
				// Invoke goes to the tool's default action, so automation behaves like a real
				// click without any mouse state.
				this.TaskPaneNavigationTool.DoDefaultActionInternal();
			}

			#endregion //System.Windows.Automation.Provider.IInvokeProvider
		}
		#endregion //NavigationButtonUIElementUiaProviderStub
	}
}
