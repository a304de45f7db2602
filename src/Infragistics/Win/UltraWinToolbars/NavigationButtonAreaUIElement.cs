/*
 * Lays out and shapes the task pane toolbar's navigation strip, which holds the Previous, Next and
 * Home buttons, each of which may have a separator before it. PositionChildElements clears the
 * children and passes a shrinking working rectangle through AddNavigationButtonHelper, which
 * places a button at its left edge and returns the space still free. Button and separator elements
 * are created lazily and cached in fields, so each layout reuses the same instances. A button
 * element is re-initialized only when the toolbar now holds a different navigation tool. The
 * owning toolbar is found through the element context; when it is missing, layout, appearance and
 * role resolution do nothing or return null. UI Automation sees the area as a non-focusable group
 * with a fixed name and id.
 */
#region Using directives
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
#endregion //Using directives

// NOTE: Once this class is in shipping code, do not change public declarations. Changing
//       the accessibility of an existing public declaration can break the look-and-feel.  
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement that represents the navigation button area above the main content.
	/// </summary>
	public class NavigationButtonAreaUIElement : UIElement
	{
		#region Member variables

		/// <summary>
		/// Cached Previous button element, created on first use by PreviousButtonElement and kept
		/// for later layouts.
		/// </summary>
		private NavigationButtonUIElement previousBtnElement = null;

		private NavigationButtonUIElement nextBtnElement = null;

		private NavigationButtonUIElement homeBtnElement = null;

		/// <summary>
		/// Previous has no separator field because PositionChildElements always passes null as its
		/// separator.
		/// </summary>
		private NavigationToolSeparatorUIElement nextSepElement = null;

		private NavigationToolSeparatorUIElement homeSepElement = null;
		
		#endregion //Member variables	

		#region UIAutomation

		/// <summary>
		/// Creates the automation provider for this element.
		/// </summary>
		/// <returns>An automation provider or <c>null</c>.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			return new NavigationButtonAreaUIElementUiaProviderStub(this).Provider;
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

		/// <summary>
		/// Instantiates a NavigationButtonAreaUIElement
		/// </summary>
		/// <param name="parent">The parent element</param>
		public NavigationButtonAreaUIElement(TaskPaneToolbarUIElement parent)
			: base(parent)
		{
		}
		#endregion //Constructor

		#region Private/Internal Properties

        #region Toolbar

        internal UltraTaskPaneToolbar Toolbar
        {
            get
            {
                // The as cast yields null when the context is not an UltraTaskPaneToolbar, and
                // PositionChildElements, InitAppearance and UIRole each check for that.
                return this.GetContext(typeof(UltraTaskPaneToolbar), true) as UltraTaskPaneToolbar;
            }
        }
        #endregion //Toolbar

        #region PreviousButtonElement
        private NavigationButtonUIElement PreviousButtonElement
		{
			get
			{
                // The element is built once, later calls only re-point it through Initialize when
                // the toolbar's NavigatePreviousTool has changed, so the child instance stays the
                // same across layouts.
                if (this.previousBtnElement == null)
                    this.previousBtnElement = new NavigationButtonUIElement(this, this.Toolbar.NavigatePreviousTool);
                else if (this.previousBtnElement.Tool != this.Toolbar.NavigatePreviousTool)
                    this.previousBtnElement.Initialize(this.Toolbar.NavigatePreviousTool);

                return this.previousBtnElement;
			}
		}
        #endregion //PreviousButtonElement

        #region NextButtonElement
        private NavigationButtonUIElement NextButtonElement
		{
			get
			{
                // Same create-once or re-initialize logic as PreviousButtonElement, for
                // NavigateNextTool.
                if (this.nextBtnElement == null)
                    this.nextBtnElement = new NavigationButtonUIElement(this, this.Toolbar.NavigateNextTool);
                else if (this.nextBtnElement.Tool != this.Toolbar.NavigateNextTool)
                    this.nextBtnElement.Initialize(this.Toolbar.NavigateNextTool);

                return this.nextBtnElement;
			}
		}
        #endregion //NextButtonElement

        #region HomeButtonElement
        private NavigationButtonUIElement HomeButtonElement
		{
			get
			{
                // Same create-once or re-initialize logic, for NavigateHomeTool.
                if (this.homeBtnElement == null)
                    this.homeBtnElement = new NavigationButtonUIElement(this, this.Toolbar.NavigateHomeTool);
                else if (this.homeBtnElement.Tool != this.Toolbar.NavigateHomeTool)
                    this.homeBtnElement.Initialize(this.Toolbar.NavigateHomeTool);

                return this.homeBtnElement;
			}
		}
        #endregion //HomeButtonElement

        #region NextButtonSeparatorElement
        private NavigationToolSeparatorUIElement NextButtonSeparatorElement
		{
			get
			{
				// Separators carry no tool, so they are only ever created, never re-initialized.
				if (this.nextSepElement == null)
					this.nextSepElement = new NavigationToolSeparatorUIElement(this);

				return this.nextSepElement;
			}
		}
        #endregion //NextButtonSeparatorElement

        #region HomeButtonSeparatorElement
        private NavigationToolSeparatorUIElement HomeButtonSeparatorElement
		{
			get
			{
				if (this.homeSepElement == null)
					this.homeSepElement = new NavigationToolSeparatorUIElement(this);

				return this.homeSepElement;
			}
		}
        #endregion //HomeButtonSeparatorElement

        #region AddNavigationButtonHelper

        /// <summary>
        /// Rectangle is a struct, so workRect is a copy; callers must keep the returned rectangle,
        /// whose left edge has moved past everything this call placed.
        /// </summary>
        private Rectangle AddNavigationButtonHelper(Rectangle workRect, 
			bool isFirst, 
			NavigationButtonUIElement buttonElement, 
			NavigationToolSeparatorUIElement separatorElement)
		{
			// A separator is drawn only when one is supplied, this is not the first button, and
			// the tool starts a group. For example, with X = 50 the separator sits at 53 with
			// width 2, X becomes 58, and the gap below puts the button at 60.
			if (separatorElement != null && !isFirst
                && buttonElement.Tool.IsFirstInGroupResolved)
			{
                // Move the separator over to the right a bit
                workRect.X += 3;
                workRect.Width -= 3;

				Rectangle separatorRect = 
					new Rectangle(workRect.X, workRect.Y, 2, workRect.Height);
				separatorElement.Rect = separatorRect;
				this.ChildElements.Add(separatorElement);

				workRect.X += separatorRect.Width + 3;
				workRect.Width -= separatorRect.Width + 3;
			}
            
            // Every button, including the first, gets a 2 pixel gap before it.
            workRect.X += 2;
			workRect.Width -= 2;

            TaskPaneNavigationTool tool = buttonElement.Tool;

			// initialize the ImageAndTextButtonUIElement properties
			buttonElement.UseTextPlacement = false;
			// Text and image are cleared on every layout so that an image from an earlier pass
			// does not remain when this pass resolves none.
			buttonElement.ImageAndTextElement.TranslateAlignments = false;

			buttonElement.Text = null;
			buttonElement.Image = null;            

            AppearanceData appearance = new AppearanceData();
            // Only the image and its alignments are requested from the tool's appearance.
            AppearancePropFlags flags = AppearancePropFlags.ImageHAlign 
                | AppearancePropFlags.ImageVAlign 
                | AppearancePropFlags.Image;
            Image image = null;

            // The tool's active and mouse-down states are passed in, so the resolved image follows
            // the button's current state.
            tool.ResolveAppearance(ref appearance, ref flags, tool.DrawAsActive, buttonElement.IsMouseDown);

            if (appearance.Image != null)
                image = appearance.GetImage(tool.ImageList);

            // The tool's DefaultImage is used only when nothing resolved and the tool instance
            // shows no text, so a text button is not forced to carry an image.
            if (image == null && !tool.InstanceDisplaysText)
                image = tool.DefaultImage;

			if (image != null)
			{
				buttonElement.Image = image;
				buttonElement.ImagePadding = new Size(2, 2);
				buttonElement.ReserveShadowSpace = tool.ToolbarsManagerInControl.ShouldToolImagesReserveShadowSpace;
				buttonElement.ScaleImage = ScaleImage.Never;
				buttonElement.ImageAndTextElement.ImageElement.ColorMaps = tool.GetColorRemapTable(appearance.Image, true, buttonElement.IsHotTracked);
			}

			// The button's size comes from the tool, not from the space left, so workRect.Width
			// can go to zero or below after this call; PositionChildElements checks for that
			// before it adds Home.
			Size size = tool.CalculateLogicalSizeOfToolInstanceHelper();
			Rectangle rect = new Rectangle(workRect.Location, size);
			buttonElement.Rect = rect;
			this.ChildElements.Add(buttonElement);

			workRect.X += rect.Width;
			workRect.Width -= rect.Width;

			return workRect;
		}
		#endregion //AddNavigationButtonHelper	
    
		#endregion Private/Internal Properties	
    
		#region Base class overrides
		
		#region ClipSelf
		/// <summary>
		/// Gets a value indicating whether the element's drawing is clipped to its rect.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		
		#endregion //ClipSelf
		            
		#region InitAppearance

		/// <summary>
		/// Calls the Prop's InitAppearance method.
		/// </summary>  
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            UltraTaskPaneToolbar toolbar = this.Toolbar;

            if (toolbar != null)
                toolbar.ResolveNavigationAreaAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions child elements of this element, if any.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			// The work area starts 3 pixels in and loses 8 pixels of width, 3 on the left and 5 on
			// the right: a 200 pixel wide inside rect gives X + 3 and a width of 192.
			Rectangle workRect = this.RectInsideBorders;

			// start offset a little
			workRect.X += 3;
			workRect.Width -= 8;

			// Children were already cleared, so an area too small to hold anything is left empty.
			if (workRect.Width <= 0 || workRect.Height <= 0)
				return;

            UltraTaskPaneToolbar toolbar = this.Toolbar;
            if (toolbar == null)
                return;

			bool isFirst = true;

            // Previous and Next are added together here only when the toolbar shows them and does
            // not place them in the toolbar itself; Previous never gets a separator.
            if (toolbar.ShowNextPreviousButtons &&
                !toolbar.ShowNextPreviousButtonInToolbar)
			{
				workRect = this.AddNavigationButtonHelper(workRect, isFirst, this.PreviousButtonElement, null);
				isFirst = false;

				workRect = this.AddNavigationButtonHelper(workRect, isFirst, this.NextButtonElement, 
					this.NextButtonSeparatorElement);
				isFirst = false;
			}

			// This is checked again because Previous and Next may have used up all the width, in
			// which case Home is skipped.
			if (workRect.Width <= 0 || workRect.Height <= 0)
				return;

            // isFirst is still true when Previous and Next were not added, so Home then gets no
            // separator.
            if (toolbar.ShowHomeButtonResolved &&
                !toolbar.ShowHomeButtonInToolbar)
                workRect = this.AddNavigationButtonHelper(workRect, isFirst, this.HomeButtonElement, this.HomeButtonSeparatorElement);
		}

		#endregion //PositionElements	

		#region Region

		/// <summary>
		/// The region occupied by this UIElement.
		/// </summary>
		public override Region Region
		{
			get
			{
				// Starts from ClipRect and intersects it with a path that has square top and left
				// corners and one rounded bottom-right corner.
				Region region = new Region(this.ClipRect);

				#region TaskPane style

				{
					RectangleF rect = this.Rect;

					//so we don't get any undesired crop lines
					rect.Width += 0.5f;
					rect.Height += 0.5f;

					// The radius is passed as the arc's bounding box width and height, so the
					// rounded corner fits a 12 by 12 box.
					int radius = 12;
					using (GraphicsPath graphicsPath = new GraphicsPath())
					{

						//Create some start geometry
						graphicsPath.AddLine(rect.Left, rect.Top, rect.Right - 1, rect.Top);
						graphicsPath.AddLine(rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - radius);

						//Create round arc in right bottom corner
						graphicsPath.AddArc(rect.Right - 1 - radius,
							rect.Bottom - 1 - radius,
							radius,
							radius,
							0,
							90);

						graphicsPath.AddLine(rect.Right - 1 - radius, rect.Bottom - 1, rect.Left, rect.Bottom - 1);
						graphicsPath.AddLine(rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
						region.Intersect(graphicsPath);
					}
				}

				#endregion //TaskPane style

				return region;
			}
		}

		#endregion //Region	
    
		#region UIRole

		/// <summary>
		/// Specifies the this element's system role.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                var toolbar = this.Toolbar;
                if (toolbar == null)
                    return null;

                UltraToolbarsManager tbMgr = toolbar.ToolbarsManager;
                if (tbMgr == null)
                    return null;

                // The role is resolved only when both the toolbar and its manager exist; otherwise
                // null is returned.
                return StyleUtils.GetRole(tbMgr, StyleUtils.Role.TaskPaneNavigationButtonArea);
			}
		}

		#endregion //UIRole

		#endregion //Base class overrides

		#region NavigationButtonAreaUIElementUiaProviderStub
        /// <summary>
		/// UI Automation provider stub for a NavigationButtonAreaUIElement - for providing UI Automation object identifiers.
		/// </summary>
		public class NavigationButtonAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub 
		{
			internal NavigationButtonAreaUIElementUiaProviderStub(UIElement navigationButtonAreaUIElement) 
				: base(navigationButtonAreaUIElement) 
			{
			}

			/// <summary>
			/// Instantiates and initializes an automation Id object.
			/// </summary>
			/// <returns>The Automation Id object.</returns>
			protected override string CreateAutomationId()
			{
				// The same fixed string serves as the automation id and, in GetDefaultName, as the
				// name.
				return "Navigation Area";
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
			/// Gets the default name for the navigation button area.
			/// </summary>
			/// <returns></returns>
			protected internal override string GetDefaultName()
			{
				return "Navigation Area";
			}

			/// <summary>
			/// Gets if it supports keyboard focus.
			/// </summary>
			/// <returns></returns>
			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}
		}
		#endregion //NavigationButtonAreaUIElementUiaProviderStub
	}
}
