using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UIAutomation;

using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
	#region RibbonPagerContentAreaUIElement Class

    /// <summary>
    /// RibbonPagerContentAreaUIElement class
    /// </summary>
    public class RibbonPagerContentAreaUIElement : UIElement
	{
		#region Constructor

		internal RibbonPagerContentAreaUIElement( RibbonPagerAreaUIElement parent )
			: base( parent )
		{
		}

		#endregion //Constructor

		#region Methods

		#region DrawBackColor

		/// <summary>
		/// DrawBackColor mehotd.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawBackColor

		#region PositionChildElements

		/// <summary>
		/// PositionChildElements method
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The content element is owned by the pager area; it is re-added here after each
			// layout, so clearing first avoids duplicates.
			this.ChildElements.Clear( );

			RibbonPagerAreaUIElement pagerArea = (RibbonPagerAreaUIElement)this.parentElement;
			UIElement content = pagerArea.ContentElement;

			// With no content the area stays empty and no children are positioned.
			if ( content == null )
				return;

			bool isVert = pagerArea.Orientation == Orientation.Vertical;
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Size clientArea = rectInsideBorders.Size;

			Size contentSize = content.Rect.Size;
			int position = pagerArea.Position;
			
			int length = isVert ? contentSize.Height : contentSize.Width;
			
			Rectangle rect = new Rectangle( rectInsideBorders.Location, contentSize );

			// The scroll offset is clamped to [0, length - client]. For example, content 300 wide,
			// client 200 and position 150 gives an offset of 100. If the content is smaller than
			// the client, the offset is 0.
			if ( isVert )
				rect.Y -= Math.Max( 0, Math.Min( position, length - clientArea.Height ) );
			else
				rect.X -= Math.Max( 0, Math.Min( position, length - clientArea.Width ) );

			// The axis across the scroll direction is centred within the client area.
			if ( isVert )
				DrawUtility.AdjustHAlign( HAlign.Center, ref rect, rectInsideBorders );
			else
				DrawUtility.AdjustVAlign( VAlign.Middle, ref rect, rectInsideBorders );

			content.Rect = rect;

			this.ChildElements.Add( content );
		}

		#endregion //PositionChildElements

		#region OnMouseDown

		/// <summary>
		/// OnMouseDown event.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement"></param>
		/// <returns></returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraToolbarsDockAreaUIElement dockArea = (UltraToolbarsDockAreaUIElement)
				this.GetAncestor( typeof( UltraToolbarsDockAreaUIElement ) );

			// If the tab popup is open, the mouse down closes it.
			if ( dockArea != null && dockArea.IsPopupArea == false )
			{
				Ribbon ribbon = (Ribbon)this.GetContext( typeof( Ribbon ) );

				// false is passed to CloseDropDown; the base mouse handling still runs afterwards.
				if ( null != ribbon && ribbon.IsTabPopupOpen )
					ribbon.TabMenuAgent.CloseDropDown(false);
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion //OnMouseDown

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// ClipChildren property
		/// </summary>
		protected override bool ClipChildren
		{
			// The content rectangle is shifted by the scroll offset and can extend beyond this
			// area, so children must be clipped.
			get { return true; }
		}


        #region CreateUIAutomationProvider

        /// <summary>
        ///  Called to create an element specific automation provider.
        /// </summary>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return new RibbonPagerContentAreaUIElementUiaProviderStub( this ).Provider;
        }

        #endregion //CreateUIAutomationProvider

        #region IsUiaElement

        /// <summary>
        ///  Returns true if the element is an automation element.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        #endregion //IsUiaElement

        #endregion //Base Class Overrides


        #region Automation

        /// <summary>
        /// An automation stub class that allows this element to not
        /// be represented in the automation tree while still providing
        /// a provider that can be used to navigate within the element.
        /// This class can be created by those elements that wish to 
        /// delegate to one of their children, a parent, or another
        /// element within the automation tree.
        /// </summary>
        public class RibbonPagerContentAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
        {
            private bool isContentArea;

            #region Constructor


            internal RibbonPagerContentAreaUIElementUiaProviderStub( UIElement ribbonPagerContentAreaUIElement )
                : base( ribbonPagerContentAreaUIElement )
            {
                // Set when this area sits inside a tab page; otherwise it is treated as the tab
                // strip pager, and navigation is redirected to the ribbon's tabs provider.
                this.isContentArea = ribbonPagerContentAreaUIElement.GetAncestor( typeof( RibbonTabPageUIElement ) ) != null;
            }

            #endregion //Constructor

            #region GetControlType

            /// <summary>
            /// Returns the control type for the element. 
            /// A ControlType should not
            /// be localized.   ControlTypes define the "role" of the control and
            /// can be used by screen readers to better define what the control does.
            /// 
            /// Use the ControlType enum for the return value.
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Custom;
            }

            #endregion //GetControlType
            #region GetFirstChild
            /// <summary>
            /// Called when the first child of this instance is requested.
            /// </summary>
            /// <returns>An IRawElementProviderFragment that represents the first child or null.</returns>
            public override IRawElementProviderFragment GetFirstChild()
            {
                if (!this.isContentArea)
                    return this.Ribbon.Tabs.AutomationProviderStub.Provider;

                return base.GetFirstChild();
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Called when the last child of this instance is requested.
            /// </summary>
            /// <returns>An IRawElementProviderFragment that represents the last child or null.</returns>
            public override IRawElementProviderFragment GetLastChild()
            {
                if (!this.isContentArea)
                    return this.Ribbon.Tabs.AutomationProviderStub.Provider;

                return base.GetLastChild();
            }
            #endregion //GetLastChild

            #region GetIsKeyboardFocusable
            /// <summary>
            /// Called to determine whether the element can have keyboard focus.
            /// </summary>
            /// <returns>True if the element can have keyboard focus.</returns>
            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }
            #endregion //GetIsKeyboardFocusable
            #region IsDelegatingProvider

            /// <summary>
            /// Returns true if this automation provider passes of its children
            /// to another automation provider.
            /// </summary>
            public override bool IsDelegatingProvider
            {
                get
                {
                    return true;
                }
            }

            #endregion //IsDelegatingProvider
            #region Ribbon
            private Ribbon Ribbon
            {
                get
                {
                    UIElement element = this.UIElement;
                    if (element != null)
                        return element.GetContext(typeof(Ribbon)) as Ribbon;
                    return null;
                }
            }
            #endregion //Ribbon
        }
        #endregion Automation
    }

	#endregion // RibbonPagerContentAreaUIElement Class //End RibbonPagerContentAreaUIElement
}
