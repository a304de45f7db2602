#region Using directives
using System;
using System.Collections.Generic;


using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// An <see cref="Infragistics.Win.UIElement"/> for the Content Area of the <see cref="NavigationMenu"/>.
    /// </summary>
	// NOTE: Once this class is in shipping code, do not change public declarations. Changing
	//       the accessibility of an existing public declaration can break the look-and-feel.  
    public class BackStageContentAreaUIElement : UIElement
    {
        #region Member Variables
        private NavigationMenu menu;
        #endregion //Member Variables

        #region UIAutomation

        /// <summary>
        /// Creates the automation provider for this element.
        /// </summary>
        /// <returns>An automation provider or <c>null</c>.</returns>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return new BackStageContentAreaUIElementUiaProviderStub(this).Provider;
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
        internal BackStageContentAreaUIElement(UIElement parent, NavigationMenu navigationMenu)
            : base(parent)
        {
            this.menu = navigationMenu;
        }
        #endregion //Constructor

        #region BorderSides

        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get { return 0; }
        }
        #endregion //BorderSides

        #region BorderStyle

        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }
        #endregion //BorderStyle

        #region InitAppearance
        /// <summary>
        /// Initializes the appearance
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.BackStage.ContentArea.ResolveAppearance(ref appearance, ref requestedProps);            
        }
        #endregion //InitAppearance

        #region PositionChildElements
        /// <summary>
        /// Overridden. Creates the child elements for this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();
            // originalRect is kept so that a content area holding only one popup control can give
            // it the whole area, without the column spacing.
            Rectangle originalRect = this.RectInsideBorders;

            
            Rectangle workRect = originalRect;
                                    
            if (this.menu.ApplicationMenu2010.HasBackStageManager && 
                this.BackStage.BackStageManager.HasMenuInfoList)
            {
                int spaceBetweenColumns = this.BackStage.ContentArea.SpaceBetweenColumns;
                List<BackStageManager.MenuInfo> worklist = this.BackStage.BackStageManager.MenuInfoList;

                int count = worklist.Count;
                for (int i = 0; i < count; i++)
                {
                    // Every column, including the first, is preceded by the column spacing.
                    workRect.X += spaceBetweenColumns;
                    workRect.Width -= spaceBetweenColumns;
                    
                    BackStageManager.MenuInfo info = worklist[i];
                    UIElement ele = info.GetUIElement(this);

                    // We still need to resize the control but it won't have an immediate effect since the elements haven't been positioned yet.
                    PopupControlContainerTool popupControlTool = info.Tool as PopupControlContainerTool;

                    if (popupControlTool != null)
                    {
                        // Only a single popup control container gets the full original rectangle.
                        // In every other case the control fills the current column rectangle.
                        bool isOnlyTool = i == 0 && count == 1;
                        Rectangle resizeRect = Rectangle.Empty;
                        if (isOnlyTool)
                            resizeRect = originalRect;
                        else
                            resizeRect = workRect;

                        // When the resize succeeds, the control's size is stored as its initial
                        // size and no separator is added after it. The layout moves on without
                        // advancing workRect.
                        if (popupControlTool.ResizeControlToFillArea(resizeRect))
                        {
                            ele.Rect = resizeRect;
                            Control popupControl = popupControlTool.Control;
                            IDictionary<Control, Size> dictionary = this.BackStage.BackStageMenuAgent.InitialControlsSize;
                            dictionary[popupControl] = popupControlTool.GetControlSize();

                            this.ChildElements.Add(ele);                            
                            
                            // we only should use the original size for 1 item
                            if (isOnlyTool)
                                break;

                            continue;
                        }                       
                    }

                    Size prefSize = info.PreferredSize;
                    int height = prefSize.Height;
                    int distanceFromTop = this.BackStage.ContentArea.DistanceFromTop;
                    
                    if (ele is BackStageContentAreaMenuUIElement)
                    {
                        ((BackStageContentAreaMenuUIElement)ele).SetParentInternal(this);                        
                        // Menu columns stretch to the remaining height below the top offset, but
                        // are never made shorter than their preferred height.
                        height = Math.Max(workRect.Height - distanceFromTop, prefSize.Height);
                    }

                    Rectangle rect = new Rectangle(workRect.Location.X, workRect.Location.Y + distanceFromTop, prefSize.Width, height);

                    workRect.X += rect.Width;
                    workRect.Width -= rect.Width;
                    ele.Rect = rect;

                    // A separator goes on the left edge of the next column, 1 pixel wide and
                    // spanning the full height. No separator follows the last column.
                    if (i + 1 < count)
                    {
                        ContentAreaSeparatorUIElement sep = new ContentAreaSeparatorUIElement(this);
                        
                        // We need to set this so we don't attempt to put it in the group
                        sep.SetParentInternal(this);

                        Rectangle sepRect = new Rectangle(new Point(workRect.X - 1, workRect.Y), new Size(1, workRect.Height));
                        sep.Rect = sepRect;

                        this.ChildElements.Add(sep);
                    }

                    this.ChildElements.Add(ele);
                }
            }           
        }
        #endregion //PositionChildElements

        #region UIRole

        /// <summary>
        /// Specifies the this element's system role.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbMgr = this.BackStage.Ribbon.ToolbarsManager;
                if (tbMgr == null)
                    return null;

                return StyleUtils.GetRole(tbMgr, StyleUtils.Role.ApplicationMenu2010ContentArea);
            }
        }

        #endregion //UIRole

        #region Properties

        #region Internal

        #region BackStage

        private ApplicationMenu2010 BackStage
        {
            get { return this.menu.ApplicationMenu2010; }
        }

        #endregion //BackStage

        #region SetParentInternal
        internal void SetParentInternal(UIElement parent)
        {
            this.SetParent(parent);
        }
        #endregion //SetParentInternal

        #endregion //Internal

        #endregion //Properties

        #region BackStageContentAreaUIElementUiaProviderStub

        /// <summary>
        /// UI Automation provider stub for a BackStageContentAreaUIElement.
        /// </summary>
        public class BackStageContentAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub 
        {
            internal BackStageContentAreaUIElementUiaProviderStub(UIElement element) 
                : base(element) 
            {
            }

            /// <summary>
            /// Instantiates and initializes an automation Id object.
            /// </summary>
            /// <returns>The Automation Id object.</returns>
            protected override string CreateAutomationId()
            {
                // The automation id is the same as the default name, so it follows the active
                // content tool's caption.
                return this.GetDefaultName();
            }

            /// <summary>
            /// Gets the control type.
            /// </summary>
            /// <returns>A ControlType value that identifies the control type.</returns>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Group;
            }

            /// <summary>
            /// Gets the default accessibility name.
            /// </summary>
            /// <returns></returns>
            protected internal override string GetDefaultName()
            {
                PopupToolBase popupTool = this.BackStage.BackStageManager.ActiveContentTool;
                
                if(popupTool == null)
                {
                    // If no content tool is active yet, a default one is assigned first. Reading
                    // the name can therefore change the active content tool.
                    this.BackStage.BackStageManager.AssignDefaultContentTool();
                    popupTool = this.BackStage.BackStageManager.ActiveContentTool;
                }

                if (popupTool != null)
                {
                    var defaultName = popupTool.CaptionResolved;
                    if (string.IsNullOrEmpty(defaultName))
                        defaultName = popupTool.ToolTipTextResolved;
                     
                    return defaultName;
                }

                return base.GetDefaultName();
            }
            /// <summary>
            /// Gets if it supports keyboard focus.
            /// </summary>
            /// <returns></returns>
            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

			/// <summary>
			/// Handles the request to navigate between childres of this element.
			/// </summary>
			/// <param name="childStub">The starting point to navigate from for this request.</param>
			/// <param name="forward"></param>
			/// <returns></returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				// This is a content area, which is like a container.
				// Forward this to the contained menu element.
				var menuAgenteBase = childStub as MenuAgentBase.MenuAgentBaseUiaProviderStub;
				if (menuAgenteBase != null)
				{
					UIElement menuElement = menuAgenteBase.UIElement;
					if (menuElement != null)
					{
						// When forwarding on, we want to send a child stub that wraps the menu element.
						UIElement.UIElementUIAProviderStub wrapper = new UIElement.UIElementUIAProviderStubNavigateChildrenWrapper(menuElement);
						return base.NavigateChildren(wrapper, forward);
					}
				}

				return base.NavigateChildren(childStub, forward);
			}

			private ApplicationMenu2010 BackStage
			{
				get
				{
					return ((BackStageContentAreaUIElement)this.UIElement).BackStage;
				}
			}
		}
		#endregion //BackStageContentAreaUIElementUiaProviderStub
	}
}
