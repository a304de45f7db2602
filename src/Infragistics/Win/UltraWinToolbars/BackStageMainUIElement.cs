/*
 * Lays out the backstage main area as two side-by-side children built from the menu's
 * NavigationMenu. The navigation menu sits on the left at the width its CalculateRequiredSize
 * reports, and the content area fills the rest. Both children are created once, then cleared,
 * re-parented and re-added on every layout pass. The element has no border and resolves no
 * appearance of its own. For UI Automation it acts as a delegating element whose provider stub
 * links the navigation stub and the content stub as neighbours.
 */
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement for ApplicationMenu.
	/// </summary>
	public class BackStageMainUIElement : UIElement
	{
		#region Private Variables

		/// <summary>
		/// Set only by the constructor. Both lazily created children take their menu agent from its
		/// NavigationMenu.
		/// </summary>
		private readonly ApplicationMenu2010 fileMenu = null;
        private BackStageContentAreaUIElement contentAreaElement = null;
        private NavigationMenuAreaUIElement navigationMenuElement = null;

		#endregion // Private Variables

        #region Constructor

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        internal BackStageMainUIElement(UIElement parent, ApplicationMenu2010 backStage)
            : base(parent)
        {
            fileMenu = backStage;
        }
        #endregion Constructor

        #region Protected Properties

        #region IsUiaDelegatingElement

        /// <summary>
        /// Overridden. Returns/sets a value indicating if the element is a UIElement delegating element. If you override this member and specify true then  the sut module will not traverse the element's children or the element itself.
        /// </summary>
        public override bool IsUiaDelegatingElement
        {
            get
            {
                return true;
            }
        }
        #endregion //IsUiaDelegatingElement

        #endregion //Protected Properties

        #region Public Properties

        #region BorderSides
        public override Border3DSide BorderSides
        {
            get
            {
                // default(Border3DSide) is the zero value, which combines no sides.
                return default(Border3DSide);
            }
        }
        #endregion BorderSides

        #region BorderStyle
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }
        #endregion

        #region ContentAreaElement
        internal BackStageContentAreaUIElement ContentAreaElement
        {
            get
            {
                // Created on first access and then reused, so layout passes never build a second
                // content area.
                if (this.contentAreaElement is null)
                    this.contentAreaElement = new BackStageContentAreaUIElement(this, this.fileMenu.NavigationMenu);

                return this.contentAreaElement;
            }
        }
        #endregion //ContentAreaElement

        #region NavigationMenuElement
        private NavigationMenuAreaUIElement NavigationMenuElement
        {
            get 
            {
                if (this.navigationMenuElement is null)
                    this.navigationMenuElement = new NavigationMenuAreaUIElement(this, this.fileMenu.NavigationMenu);

                return this.navigationMenuElement; 
            }
        }
        #endregion //NavigationMenuElement

        #region ApplicationMenu2010
        internal ApplicationMenu2010 ApplicationMenu2010
        {
            get 
            {
                return this.fileMenu; 
            }
        }
        #endregion //ApplicationMenu2010
        #endregion //Public Properties

        #region Private/Internal Methods

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance structure.
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            
        }
        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Children are removed and re-added on every pass. The cached instances are
            // re-parented first so their parent link points at this element again.
            this.ChildElements.Clear();
         
            Rectangle rect = this.RectInsideBorders;
         
            //Navigation Menu
            NavigationMenuAreaUIElement navigationMenuAreaElement = this.NavigationMenuElement;
            navigationMenuAreaElement.SetParentInternal(this);

            // Only the calculated width is used; the navigation area always takes the full
            // available height. Example: with RectInsideBorders (0,0,800,600) and a required width
            // of 150, navigation gets (0,0,150,600) and the content area gets (150,0,650,600).
            Size calculatedSize = this.ApplicationMenu2010.NavigationMenu.CalculateRequiredSize();
            Rectangle menuAreaRect = new Rectangle(rect.Location, new Size(calculatedSize.Width, rect.Height));
            rect.X = rect.X + menuAreaRect.Width;
            rect.Width = rect.Width - menuAreaRect.Width;

            navigationMenuAreaElement.Rect = menuAreaRect;
            this.ChildElements.Add(navigationMenuAreaElement);

            // Content Area
            BackStageContentAreaUIElement backStageContentAreaElement = this.ContentAreaElement;
            this.contentAreaElement.SetParentInternal(this);
            this.contentAreaElement.Rect = rect;
            this.ChildElements.Add(contentAreaElement);
        }
        #endregion PositionChildElements

        #region SetParentInternal

        internal void SetParentInternal(UIElement parent)
        {
            this.SetParent(parent);
        }
        #endregion //SetParentInternal

        #region CreateUIAutomationProvider

        /// <summary>
        /// Creates the UI automation provider for this element.
        /// </summary>
        /// <returns>The provider of a new BackStageMainUIElementUiaProviderStub.</returns>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return new BackStageMainUIElementUiaProviderStub(this).Provider;
        }
        #endregion //CreateUIAutomationProvider

        #region BackStageMainUIElementUiaProviderStub
        /// <summary>
        /// UIA provider stub class for BackStageMainUIElement.
        /// </summary>
        public class BackStageMainUIElementUiaProviderStub : UIElementDelegateUIAProviderFragment
        {
            #region Constructor
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="element">The UIElement for which the stub is being constructed.</param>
            internal BackStageMainUIElementUiaProviderStub(UIElement element) : base(element)
            {
            }
            #endregion //Constructor

            #region Methods

            #region NavigateChildren
            /// <summary>
            /// Allows the UIA elements to navigate forward and backward.
            /// </summary>
            /// <param name="childStub">The  present child stub.</param>
            /// <param name="forward">Whether to navigate forward or backward.</param>
            /// <returns>The next child stub.</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                // Forward from the navigation stub goes to the content stub, and backward from the
                // content stub returns to it. Every other combination falls back to the base
                // navigation.
                if (childStub == this.NavigationAreaStub && forward)
                    return this.ContentAreaStub.Provider;
                if (childStub == this.ContentAreaStub && !forward)
                    return this.NavigationAreaStub.Provider;

                return base.NavigateChildren(childStub, forward);
            }
            #endregion //NavigateChildren

            #endregion //Methods

            #region Properties
            private BackStageContentAreaUIElement.BackStageContentAreaUIElementUiaProviderStub ContentAreaStub
            {
                get
                {
                    // Finds the content area among this element's descendants. The as cast yields
                    // null if the found provider's stub is of another type.
                    UIElement uiElement = this.UIElement.GetDescendant(typeof(BackStageContentAreaUIElement));
                    return Infragistics.Win.UIAutomation.Utilities.GetStub(uiElement.UIAutomationProvider) as BackStageContentAreaUIElement.BackStageContentAreaUIElementUiaProviderStub;
                }
            }
            private BackStageMenuAgent.BackStageMenuAgentUiaProviderStub NavigationAreaStub
            {
                get
                {
                    // The navigation stub comes from the BackStageMenuAgent's own automation
                    // provider rather than from a child element.
                    BackStageMainUIElement element = this.UIElement as BackStageMainUIElement;
                    Infragistics.Win.UIAutomation.IProvideUIAutomation iprovide = element.ApplicationMenu2010.BackStageMenuAgent;
                    return Infragistics.Win.UIAutomation.Utilities.GetStub(iprovide.UIAutomationProvider) as BackStageMenuAgent.BackStageMenuAgentUiaProviderStub;
                }
            }
            #endregion
        }
        #endregion //BackStageMainUIElementUiaProviderStub
        #endregion //Private/Internal Methods		

    }
}
