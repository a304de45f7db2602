using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using CultureInfo = System.Globalization.CultureInfo;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    #region AddRemoveButtonsMenuItem

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class AddRemoveButtonsMenuItem : MenuItemBase
    {
		// The style of the item's button: the Vista toolbar button under the Vista style, else a borderless one.
		private UIElementButtonStyle ButtonStyle
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null != manager && manager.StyleResolved == ToolbarStyle.WindowsVista
					? UIElementButtonStyle.WindowsVistaToolbarButton
					: UIElementButtonStyle.Borderless;
			}
		}

        #region Member Variables

        /// <summary>
        /// This is the quick customize tool the item stands for. It is also the source of the
        /// toolbar, the open-menu state and the accessibility parent.
        /// </summary>
        private QuickCustomizeTool tool;
        /// <summary>
        /// This is true between Activate (when enabled) and Deactivate, and DrawAsActive reads it.
        /// </summary>
        private bool activated;

        #endregion

        #region Constructor

        internal AddRemoveButtonsMenuItem( QuickCustomizeTool tool ) : base()
        {
            this.tool = tool;
        }
        #endregion Constructor

        #region Overrides

        #region Activate

        /// <summary>
        /// Activates the MenuItemBase.
        /// </summary>
		protected internal override void Activate( ) 
		{		
			// When CanActivate is false, nothing happens, not even the base activation. This is
			// the case while a tool is being edited.
			if ( this.CanActivate )
			{
				base.Activate();
                if (this.Enabled )
				{ 
					// The quick customize tool becomes the manager's active tool. DrawAsActive
					// relies on this when it compares against ActiveTool.
					this.ToolbarsManager.InternalSetActiveTool(this.Tool, true, true);

					this.activated = true;
				}
			}
		}

        #endregion Activate

        #region CanActivate
        /// <summary>
        /// Checks if the item can be activated.
        /// </summary>
        protected internal override bool CanActivate
        {
            get
            {
				// The item can't be activated while a tool is being edited.
				if ( null != this.ToolbarsManager && null != this.ToolbarsManager.ToolBeingEdited )
					return false;

                return true;
            }
        }
        #endregion CanActivate

        #region CanSetToolWidth
        internal override bool CanSetToolWidth
        {
            get
            {
                return false;
            }
        }
        #endregion //CanSetToolWidth

        #region CloseDropdown
        /// <summary>
        /// Closes the dropdown of the item.
        /// </summary>
        /// <param name="delay">Boolean indicating whether the close action was delayed.</param>
        protected internal override void CloseDropDown(bool delay)
        {
            // The picker menu is closed only when this item is hosted by a QuickCustomizeAgent.
            // With any other agent this call does nothing.
            QuickCustomizeAgent agent = this.MenuAgent as QuickCustomizeAgent;

            if (agent != null)
            {
                tool.CloseToolbarPickerMenu();
            }
        }
        #endregion CloseDropdown

		#region CreateAccessibilityInstance
		/// <summary>
		/// Returns a new AccessibleObject for the item
		/// </summary>
		/// <returns>New AccessibleObject for this item</returns>
		protected internal override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new AddRemoveButtonAccessibleObject(this.tool).AccessibleObject;
		}
		#endregion //CreateAccessibilityInstance

        #region Deactivate

        /// <summary>
        /// Deactivates the MenuItemBase.
        /// </summary>
        protected internal override void Deactivate()
        {
            base.Deactivate();

            this.activated = false;
        }

        #endregion Deactivate

        #region DisplayImage

        /// <summary>
        /// Checks if the image should be displayed.
        /// </summary>
        protected internal override bool DisplayImage
        {
            get
            {
                return false;
            }
        }

        #endregion DisplayImage

        #region DrawAsActive

        /// <summary>
        /// Checks if the MenuItemBase should draw as if it is active.
        /// </summary>
        protected internal override bool DrawAsActive
        {
            get
            {
				// The item shows as active only while no other tool has become the manager's
				// active tool. In every other case the look follows whether the dropdown is open.
				if (this.activated && ToolbarsManager.ToolBeingEdited == null)
				{
					if (ToolbarsManager.ActiveTool == null || ToolbarsManager.ActiveTool == this.Tool)
						return true;
				}

				return this.IsOpen;
            }
        }

        #endregion DrawAsActive

        #region DropDown

        /// <summary>
        /// Drops down the MenuItemBase's dropdown.
        /// </summary>
        /// <param name="owningControl">UltraToolbarsMenuForm to dropdown on.</param>
        /// <param name="point">Point to dropdown at screen coordinates</param>
        /// <param name="dropDownPosition">The position to dropdown at.</param>
        /// <param name="delay">Value indicating whether to delay the dropdown.</param>
        /// <param name="closeIfAlreadyOpen">Value indicating whether to close the dropdown if it is already open.</param>
        protected internal override void DropDown(Control owningControl, Point point, Rectangle exclusionRect,
										DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
        {
			// unselect any tools if openeing the add/remove dropdown
			this.ToolbarsManager.InternalSetActiveTool( null, false, true );

            // Office2000 opens the add/remove buttons menu for the owning toolbar. Every other
            // style opens the toolbar picker menu. IsOpen checks the same split, so the two must
            // stay in step.
            if ( ToolbarStyle.Office2000 == this.ToolbarsManager.StyleResolved )
            {
                tool.DropDownAddRemoveButtonsMenu( this.Toolbar,
                    owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, false, autocloseDropdown);
            }
			else
				tool.DropDownToolbarPickerMenu( owningControl, point, exclusionRect,
					dropDownPosition, delay, closeIfAlreadyOpen, false, autocloseDropdown );
        }

        #endregion DropDown

        #region Enabled

        /// <summary>
        /// Checks if the menu item should be in an enabled state.
        /// </summary>
        protected internal override bool Enabled
        {
            get
            {
                return true;
            }
        }

        #endregion Enabled

        #region OnClick

        /// <summary>
        /// Performs any necessary action when the item has been clicked on.
        /// </summary>
        protected internal override void OnClick()
        {
			// unselect any tools if openeing the add/remove dropdown
			this.ToolbarsManager.InternalSetActiveTool( null, false, true );
        }

        #endregion OnClick

        #region GetMenuUIElement

		/// <summary>
		/// Returns a new UIElement for this item.
		/// </summary>
		/// <param name="parentElement">Parent UIElement</param>
		/// <param name="previousElement">Element to be reused if possible.</param>
		protected override Infragistics.Win.UIElement GetMenuUIElement( Infragistics.Win.UIElement parentElement, Infragistics.Win.UIElement previousElement )
        {
            AddRemoveButtonsUIElement uiElement = null;

            // test to see if we can reuse this element
            if ( previousElement != null &&
                 previousElement.GetType() == typeof( AddRemoveButtonsUIElement ) )
            {
                uiElement = previousElement as AddRemoveButtonsUIElement;
            }

            if ( uiElement == null )
            {
                uiElement = new AddRemoveButtonsUIElement( parentElement, this );
            }

            // This runs for a reused element too, so that it is rebound to this item and to the
            // current parent.
            uiElement.InitializeElement( this, parentElement );

            return uiElement;
        }

        #endregion GetMenuUIElement

        #region GetMenuUIElementType

        /// <summary>
        /// Returns the item's UIElement type.
        /// </summary>
        protected internal override System.Type GetMenuUIElementType()
        {
            return typeof( AddRemoveButtonsUIElement );
        }

        #endregion GetMenuUIElementType

        #region GetTextSize

        /// <summary>
        /// Gets the pixel width in and height the text occupies.
        /// </summary>
        protected internal override System.Drawing.Size GetTextSize()
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

            // Only font data is resolved, since that is all the text measurement needs. The active
            // state is passed in so that an active font is measured correctly.
            this.ResolveAppearance( ref appearance, ref requestedProps, this.DrawAsActive );

            return this.GetTextSize( ref appearance );
        }

        /// <summary>
        /// Gets the pixel width in and height the text occupies.
        /// </summary>
        /// <param name="appearance">AppearanceData that has been resolved with text properties.</param>
        protected internal override System.Drawing.Size GetTextSize( ref AppearanceData appearance )
        {
            string s = this.Text;

            return MeasureString( ref appearance, null, s );
        }

        #endregion GetTextSize

        #region ImageList

        /// <summary>
        /// Returns an ImageList to look up images from.
        /// </summary>
        protected internal override System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return null;
            }
        }

        #endregion ImageList

        #region IsFirstInGroup

        /// <summary>
        /// Indicates whether the MenuItemBase is a group separator.
        /// </summary>
        protected internal override bool IsFirstInGroup
        {
            get
            {
                return true;
            }
        }

        #endregion IsFirstInGroup

        #region IsOpen

        /// <summary>
        /// Indicates whether the MenuItemBase's dropdown is open.
        /// </summary>
        protected internal override bool IsOpen
        {
            get
            {
                if ( ToolbarStyle.Office2000 == this.ToolbarsManager.StyleResolved )
                {
                    return tool.IsAddRemoveButtonsMenuOpen;
                }

                return tool.IsToolbarPickerMenuOpen;
            }
        }

        #endregion IsOpen

        #region IsPopup

        /// <summary>
        /// Checks if the item represents a popup menu item.
        /// </summary>
        protected internal override bool IsPopup
        {
            get
            {
                return true;
            }
        }

		#endregion IsPopup

		#region IsSameMenuItem
		/// <summary>
		/// Used to determine if the item represents the same menu item as another item instance.
		/// </summary>
		/// <param name="menuItem"></param>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502" )]
		internal override bool IsSameMenuItem( MenuItemBase menuItem )
		{
			// Two items count as the same when they wrap the same quick customize tool instance.
			AddRemoveButtonsMenuItem item = menuItem as AddRemoveButtonsMenuItem;

            if ( item != null )
				return item.Tool == this.Tool;

			return false;
		}
		#endregion IsSameMenuItem

		#region Padding

		/// <summary>
		/// The additional space to decorate the menu item object with in pixels.
		/// </summary>
		protected internal override System.Drawing.Size Padding
		{
			get
			{
				// Office2000 uses a fixed padding of 2 by 1 pixels. Other styles use the base
				// padding.
				if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
					return new Size(2,1);

				return base.Padding;
			}
		}

		#endregion Padding

		#region RecentlyUsed

		/// <summary>
        /// Checks if the menu item has been recently used. If so then recently used menu items 
		/// are drawn differently.
        /// </summary>
        protected internal override bool RecentlyUsed
        {
            get
            {
                return true;
            }
        }

        #endregion RecentlyUsed

        #region RepositionDropDown

        /// <summary>
        /// Repositions an open menu's drop down.
        /// </summary>
        protected internal override void RepositionDropDown(System.Drawing.Point newLocation, Rectangle newExclusionRect )
        {
        }

        #endregion RepositionDropDown

        #region ResolveAppearance

        /// <summary>
        /// Resolves the appearance of the menu item.
        /// </summary>
        /// <param name="appearance">AppearanceData instance to resolve the appearance into.</param>
        /// <param name="requestedProps">Properties of the appearance to be resolved.</param>
        /// <param name="drawAsActive">Indicates whether the item is drawn as active.</param>
        protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            ToolbarStyle style = this.ToolbarsManager.StyleResolved;

            // Office2013 and Office2010 take their whole appearance from the popup item
            // appearance, and every rule below is skipped.
            if (style == ToolbarStyle.Office2013 || style == ToolbarStyle.Office2010)
			{
                this.ToolbarsManager.ResolvePopupItemAppearance(this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this);
				return;
			}

			// The appearance of an active item in the Office2000 style is taken from
			// the popup item appearance.
			//
			if ( drawAsActive && ToolbarStyle.Office2000 == style 
				&& ( AppearancePropFlags.ForeColor & requestedProps ) != 0 )
			{
				// A separate flag set is used so the popup resolve can report what it filled in
				// without changing the caller's request.
				AppearancePropFlags localProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;

				// This is resolved as not active (false), because here the active look comes from
				// the normal popup item colors.
				this.ToolbarsManager.ResolvePopupItemAppearance( this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref localProps, false, this );

				// When nothing is left unresolved, the popup item appearance supplied both colors,
				// so they are dropped from the request and the final resolve below does not
				// overwrite them.
				if ( 0 == localProps )
					requestedProps = requestedProps & ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor );
			}

			// Text is always left-aligned and vertically centered here, and the flag is cleared so
			// later resolution cannot replace it.
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
            
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

            // In OfficeXP an open item uses the menu icon area color. The flag is then cleared, so
            // the MSColors highlight below is not applied.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
				ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP && IsOpen)
			{
				appearance.BackColor = Infragistics.Shared.XPItemColor.MenuIconArea;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// MSColors highlights apply only when the item is open or active. Open takes
			// precedence over active, and a back color that is already set is kept.
			if ( null != this.ToolbarsManager.MSColors && ( this.IsOpen | drawAsActive ) )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) 
				{
					if ( this.IsOpen )
						appearance.BackColor = this.ToolbarsManager.MSColors.AddRemoveOpenHighlight;
					else if ( drawAsActive )
						appearance.BackColor = this.ToolbarsManager.MSColors.AddRemoveHighlight;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				// The Vista toolbar button style adds a vertical gradient to the active highlight,
				// but only when the dropdown is closed.
				if ( UIElementButtonStyle.WindowsVistaToolbarButton == this.ButtonStyle 
					&& ! this.IsOpen && drawAsActive )
				{
					if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = WindowsVistaColorTable.Colors.AddRemoveHighlight2;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) ) 
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}
			}

			// In non-Office2000 styles an open item is resolved as not active, so its open look is
			// not drawn over by the hover look. ScenicRibbon is the exception and keeps
			// drawAsActive.
			bool drawItemAsActive = 
				this.ToolbarsManager.IsNonOffice2000Style && this.IsOpen 
				&& ToolbarStyle.ScenicRibbon != this.ToolbarsManager.StyleResolved
				? 
				false : drawAsActive;

            this.ToolbarsManager.ResolvePopupItemAppearance(this.Tool != null ? this.Tool.PopupTool : null, this.UIRole, ref appearance, ref requestedProps, drawItemAsActive, this);
        }

        #endregion ResolveAppearance

        #region ShortcutText
        /// <summary>
        /// Gets the shortcut text.
        /// </summary>
        protected internal override string ShortcutText
        {
            get
            {
				// No shortcut text is shown for the AddRemoveButtons item;
				return string.Empty;
            }
        }
        #endregion ShortcutText

        #region Text

        /// <summary>
        /// Gets the text displayed in the MenuItemBase.
        /// </summary>
        protected internal override string Text
        {
            get
            {
				return UltraToolbarsManager.AddRemoveButtonsLiteral;
            }
        }

        #endregion Text

        #region Tool

        /// <summary>
        /// Gets the tool to be associated with the item.
        /// </summary>
        protected internal override ToolBase Tool
        {
            get
            {
                return tool;
            }
        }

		internal UltraToolbarBase Toolbar
		{
			get
			{
			    return this.tool.Toolbar;
			}
		}
		
		#endregion Tool

		#region UIRole
		/// <summary>
		/// Gets the <see cref="UIRole"/> that this instance is related to.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;

				// With no manager there is no role to look up, so null is returned.
				if (mgr != null)
					return StyleUtils.GetRole(mgr, StyleUtils.Role.MenuItemAddRemoveToolPopup);
				else
					return null;
			}
		}
		#endregion //UIRole

		#endregion Overrides

		#region Private Class : AddRemoveButtonAccessibleObject

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private class AddRemoveButtonAccessibleObject : AccessibleObjectWrapper
		{
			private QuickCustomizeTool tool;
        
			public AddRemoveButtonAccessibleObject(QuickCustomizeTool tool)
			{
				this.tool = tool;
			}

			#region Bounds
			/// <summary>
			/// Gets the rectangle that represents the item's size and location.
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get	
				{
					UIElement element = this.tool.UIElement;

					if (element == null)
						return Rectangle.Empty;

					// The element can be stale and its control unusable. In that case an empty
					// rectangle is reported rather than an exception being thrown.
					try
					{
						return element.Control.RectangleToScreen(element.Rect);
					}
					catch
					{
						// in case during multi-threaded testing the element is stale
						return Rectangle.Empty;
					}
				}
			}
			#endregion //Bounds

			#region Description
			/// <summary>
			/// Gets detailed information about the item.
			/// </summary>
			/// <remarks>Index values:
			/// ToolTip - Tooltip text</remarks>
			public override string Description
			{
				get
				{
					return null;
				}
			}
			#endregion //Description

			#region GetChild
			/// <summary>
			/// Retrieves a child of the parent AccessibleObject.
			/// </summary>
			/// <param name="index">The child to retrieve (Zero-based).</param>
			/// <returns>Child object</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				return null;
			}
			#endregion //GetChild

			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children the parent control has
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				return 0;
			}
			#endregion //GetChildCount

			#region GetFocused
			/// <summary>
			/// Locates current child object on screen that has the keyboard focus.
			/// </summary>
			/// <returns>Instance of current child that has focus.</returns>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				// none focused
				return null;
			}
			#endregion //GetFocused

			#region GetMarshallingControl
			/// <summary>
			/// Returns the control that should be used for mashalling purposes (e.g. calls to InvokeRequired, Invoke, and Invalidate)
			/// </summary>
			protected override Control GetMarshallingControl()
			{
				// With no toolbars manager there is no control to marshal on, and null is
				// returned.
				Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbarsManager = this.tool.ToolbarsManagerInControl;
				if (tbarsManager == null)
					return null;

				return tbarsManager.DockWithinContainer;
			}
			#endregion //GetMarshallingControl
        
			#region GetSelected
			/// <summary>
			/// Returns an accessible object that represents the current selection within a control.
			/// </summary>
			/// <returns>Accessible object that represents the current selection.</returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				return null;
			}
			#endregion //GetSelected

			#region HitTest
			/// <summary>
			/// Retrieves the child object at the specified screen coordinates
			/// </summary>
			/// <param name="x">X screen coordinate</param>
			/// <param name="y">Y screen coordinate</param>
			/// <returns>Child AccessibleObject</returns>
			public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
			{
				return base.HitTest(x, y);
			}
			#endregion //HitTest

			#region KeyboardShortcut
			/// <summary>
			/// Gets the shortcut key or access key for the accessible object.
			/// </summary>
			public override string KeyboardShortcut
			{
				get
				{
					// A '\0' result means the literal has no mnemonic, so no shortcut is reported.
					char c = Utilities.GetFirstMnemonicChar(UltraToolbarsManager.AddRemoveButtonsLiteral);

					if (object.Equals(c, '\0'))
						return null;

					return new string(c, 1);
				}
				
			}
			#endregion //KeyboardShortcut

			#region Name
			/// <summary>
			/// Gets or sets the name of the accessible object.
			/// </summary>
			/// <remarks>Index values:
			/// ACCESSIBLE_NAME - Name of the accessible object
			/// TEXT - Text of the accessible object
			/// </remarks>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// Fall back to the add or remove literal without its mnemonic.
					if (name != null && name.Length > 0)
						return name;

					return Utilities.StripMnemonics(UltraToolbarsManager.AddRemoveButtonsLiteral);
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion //Name

			#region Navigate
			/// <summary>
			/// Navigates to another object
			/// </summary>
			/// <param name="navdir">Direction to navigate</param>
			/// <returns> AccessibleObject at the new position</returns>
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				return null;
			}
			#endregion //Navigate

			#region Parent
			/// <summary>
			/// Gets a reference to the object's parent.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject Parent
			{
				get
				{	
					return this.tool.AccessibilityObject;
				}
			}
			#endregion //Parent

			#region Role
			/// <summary>
			/// Gets the AccessibleRole
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{
					return System.Windows.Forms.AccessibleRole.MenuItem;
				}
			}
			#endregion //Role

			#region Select
			/// <summary>
			/// Selects the accessible object
			/// </summary>
			/// <param name="flags">Selection flags</param>
			public override void Select(System.Windows.Forms.AccessibleSelection flags)
			{
			}
			#endregion //Select

			#region State
			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{			
					AccessibleStates ret = AccessibleStates.Selectable;
			
					return ret;
				}
			}
			#endregion //State

		}


		#endregion //Private Class : AddRemoveButtonAccessibleObject
    }
	#endregion

	#region AddRemoveButtonsPopupControlUIElement
	internal sealed class AddRemoveButtonsPopupControl : PopupControlBase
	{
		private AddRemoveButtonsPopupControlUIElement mainElement;

		internal AddRemoveButtonsPopupControl( AddRemoveButtonsAgent agent ) : base( agent )
        {
        }
		
		internal AddRemoveButtonsAgent AddRemoveButtonsAgent
		{
			get
			{
				return this.MenuAgent as AddRemoveButtonsAgent;
			}
		}

		internal UltraToolbarBase Toolbar
		{
			get
			{
				// This assumes the menu agent is an AddRemoveButtonsAgent. With any other agent
				// the cast yields null and this access throws.
				return this.AddRemoveButtonsAgent.QuickCustomizeTool.Toolbar;
			}
		}
	    
        /// <summary>
		/// Returns a new PopupControlUIElement.
		/// </summary>
		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// A single element is created lazily and then returned on every later call.
			if ( this.mainElement == null )
				this.mainElement = new AddRemoveButtonsPopupControlUIElement( this );

			return this.mainElement;
		}
	}
    public class AddRemoveButtonsPopupControlUIElement : PopupMenuControlUIElement
    {
		internal AddRemoveButtonsPopupControlUIElement(AddRemoveButtonsPopupControl popupControl)
			: base(popupControl)
        {
        }

        #region ChildElementArrayCapacity

        /// <summary>
        /// Initial child element array size.
        /// </summary>
        protected override int ChildElementArrayCapacity
        {
            get
            {
                // The capacity is the toolbar's tool count plus 5 slots. For example, 12 tools
                // give a capacity of 17. This reads Toolbar, so the popup control must have a
                // toolbar at this point.
                return this.Toolbar.Tools.Count + 5;
            }
	    }

	    #endregion ChildElementArrayCapacity

	    #region Toolbar

	    /// <summary>
	    /// Gets the toolbar.
	    /// </summary>
	    public UltraToolbarBase Toolbar
	    {
		    get
		    {
				return ((AddRemoveButtonsPopupControl)PopupControl).Toolbar;
	    	}
	    }

	    #endregion Toolbar
    }	
	#endregion
	
	#region AddRemoveButtonsUIElement
    /// <summary>
	/// AddRemoveButtonsUIElement.
	/// </summary>
	public class AddRemoveButtonsUIElement : PopupMenuItemUIElement
	{
		#region Member variables

			/// <summary>
			/// This tracks hover between mouse enter and mouse leave. BorderStyle uses it to draw a
			/// border while the mouse is over the element.
			/// </summary>
			bool					mouseOverElement;

		#endregion // Member variables

		#region Constructor
        
		internal AddRemoveButtonsUIElement (UIElement parent, AddRemoveButtonsMenuItem menuItem ) : base(parent,menuItem) 
		{
        }

		#endregion Constructor

		#region Base overrides

			#region BorderSides

		/// <summary>
		/// The sides of the border which should be drawn.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// Whenever MSColors is present, no border sides are drawn, whatever the style.
				if ( null != this.ToolbarsManager.MSColors )
					return 0;

				QuickCustomizeTool qcTool = this.Toolbar.QuickCustomizeTool as QuickCustomizeTool;
				if ( null != qcTool && qcTool.IsAddRemoveButtonsMenuOpen
					&& ToolbarStyle.OfficeXP == qcTool.ToolbarsManager.StyleResolved )
				{
					// When the OfficeXP add/remove menu is open, the side facing the dropdown is
					// left open. For example, a dropdown below drops the bottom border. Any other
					// location falls through to the base sides.
					switch ( qcTool.DropDownLocation )
					{
						case DropDownLocation.Above:
							return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;
						case DropDownLocation.Below:
							return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
						case DropDownLocation.Left:
							return Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
						case DropDownLocation.Right:
							return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;
					}
				}
				else
				{
					return Border3DSide.All;
				}

				return base.BorderSides;
			}
		}

		#endregion BorderSides
		
			#region BorderStyle

		/// <summary>
		/// The border style to use when drawing the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraToolbarsManager tbarsManager = this.ToolbarsManager;
				if (tbarsManager == null)
					return UIElementBorderStyle.Default;

				QuickCustomizeTool qcTool = this.Toolbar != null ? this.Toolbar.QuickCustomizeTool as QuickCustomizeTool : null;

				#region Office2000
				// This branch and the checks that follow dereference qcTool, so the toolbar must
				// have a QuickCustomizeTool whenever the manager exists.
				if (tbarsManager.StyleResolved == ToolbarStyle.Office2000)
				{
					if (qcTool.IsAddRemoveButtonsMenuOpen)
						return UIElementBorderStyle.InsetSoft;

					if (this.mouseOverElement || this.MenuItem.DrawAsActive)
						return UIElementBorderStyle.InsetSoft;

					return UIElementBorderStyle.None;
				}
				#endregion //Office2000

				#region OfficeXP and later

				// If the toolbar picker menu is open, then don't put borders around us.
				if (tbarsManager.StyleResolved == ToolbarStyle.OfficeXP &&
					qcTool.IsToolbarPickerMenuOpen)
					return UIElementBorderStyle.None;
				else if (null != tbarsManager.MSColors && qcTool.IsToolbarPickerMenuOpen)
					return UIElementBorderStyle.Solid;
				else if (this.mouseOverElement || this.MenuItem.DrawAsActive)
				{
					// This branch cannot be reached with Office2000, because that style has
					// already returned above.
					if (tbarsManager.StyleResolved == ToolbarStyle.Office2000)
						return UIElementBorderStyle.InsetSoft;
					else
						return UIElementBorderStyle.Solid;
				}

				#endregion //OfficeXP and later

				return UIElementBorderStyle.None;
			}
		}
			#endregion BorderStyle
													
			#region	OnDoubleClick
		/// <summary>
		/// Performs an action when the element has been double-clicked on.
		/// </summary>
		/// <param name="adjustableArea">Indicates whether the double click occured on an adjustable area.</param>	
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// override the default and don't close the menu on the 2nd click
		}
			#endregion //OnDoubleClick			
    
			#region	OnMouseEnter

		/// <summary>
		/// Performs any necessary action when the element has the mouse cursor over it.
		/// </summary>
		protected internal override  void OnMouseEnter()
		{
			base.OnMouseEnter();
			
			this.mouseOverElement = true;
		}
			#endregion //OnMouseEnter			
    
			#region	OnMouseLeave

		/// <summary>
		/// Performs any necessary action when the element no longer has the mouse cursor over it.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
		
			this.mouseOverElement = false;
		}
        
			#endregion //OnMouseLeave
		#endregion // Base overrides	
	
		#region Public methods and properties
        
			#region Toolbar

		/// <summary>
		/// Gets the toolbar.
		/// </summary>
		public UltraToolbarBase Toolbar
		{
			get
			{
				// Null is returned when the element's context is not an AddRemoveButtonsMenuItem.
				if ( this.PrimaryContext is AddRemoveButtonsMenuItem )
					return ( ( AddRemoveButtonsMenuItem ) this.PrimaryContext ).Toolbar;

				return null;
			}
		}

			#endregion Toolbar

		#endregion // Public methods and properties
	}

    #endregion // AddRemoveButtonsUIElement


	#region SpecialToolMenuItem

	/// <summary>
	/// Abstract class for special ToolMenuItems which are exans or customize.
	/// </summary>
	internal abstract class SpecialToolMenuItem : ToolMenuItem
	{
		#region Member Variables

		/// <summary>
		/// This is set only by Activate when the item is enabled and activatable, and cleared by
		/// Deactivate. It is the only input to DrawAsActive.
		/// </summary>
		private bool activated;

		#endregion

		#region Constructor

		protected SpecialToolMenuItem( ToolBase tool ) : base( tool )
		{
		}

		#endregion

		#region Overrides

		#region Activate

		/// <summary>
		/// Activates the MenuItemBase.
		/// </summary>
		[ SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors") ]
		protected internal override void Activate()
		{
			base.Activate();

			// Activation is recorded only after the base call, and only when the item is both
			// enabled and activatable. DrawAsActive reads this flag.
			if ( this.Enabled && this.CanActivate )
			{
				this.activated = true;
			}
		}

		#endregion

		#region ActivatesTool

		/// <summary>
		/// Clicking does not make the tool the active tool.
		/// </summary>
		protected override bool ActivatesTool
		{
			get { return false; }
		}

		#endregion

		#region CanActivate

		/// <summary>
		/// Checks if the item can be activated.
		/// </summary>
		protected internal override bool CanActivate
		{
			get
			{
				// return true so that enabled items can be activated
				return true;
			}
		}

		#endregion // CanActivate

		#region Deactivate

		/// <summary>
		/// Deactivates the MenuItemBase.
		/// </summary>
		protected internal override void Deactivate()
		{
			base.Deactivate();

			this.activated = false;
		}

		#endregion

		#region DefaultAction

		/// <summary>
		/// Returns the default keyboard action
		/// </summary>
		internal override string DefaultAction
		{
			get
			{
				if ( !this.Enabled )
					return null;

				return SR.GetString( "DefaultAction_Item_On_Menu" );
			}
		}
		#endregion DefaultAction

		#region DoDefaultAction

		/// <summary>
		/// Executes the default keyboard action
		/// </summary>
		internal override void DoDefaultAction()
		{
			if ( ! this.Enabled )
				return;

			this.OnClick();
		}
		#endregion DoDefaultAction

		#region DrawAsActive

		/// <summary>
		/// Checks if the item should be drawn as being active.
		/// </summary>
		protected internal override bool DrawAsActive
		{
			get
			{
				return this.activated;
			}
		}
		#endregion DrawAsActive

		#region DrawAsPressed
		/// <summary>
		/// Determines if the button should be drawn in a pressed state.
		/// </summary>
		protected internal override bool DrawAsPressed
		{
			get
			{
				return false;
			}
		}
		#endregion DrawAsPressed

		#region DrawStateUsingCheckmark

		/// <summary>
		/// Checks if state is drawn using checkmark instead of pressed appearance.
		/// </summary>
		protected internal override bool DrawStateUsingCheckmark
		{
			get
			{
				return false;
			}
		}

		#endregion DrawStateUsingCheckmark

		#region Editor

		/// <summary>
		/// Returns the editor control associated with the tool.
		/// </summary>
		protected internal override EmbeddableEditorBase Editor
		{
			get
			{
				return null;
			}
		}

		#endregion Editor

		#region Enabled

		/// <summary>
		/// Checks if the menu item should be in an enabled state.
		/// </summary>
		protected internal override bool Enabled
		{
			get
			{
				return true;
			}
		}

		#endregion Enabled

		#region FormattedDescriptionOnMenu

		/// <summary>
		/// Formatted description text.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Used to provide formatted description on the menu.
		/// </para>
		/// </remarks>
		internal override Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue
			FormattedDescriptionOnMenu
		{
			get
			{
				return null;
			}
		}

		#endregion // FormattedDescriptionOnMenu

		#region IncrementClickCount

		/// <summary>
		/// Increments the ClickCount property for use in determining RecentlyUsed.
		/// </summary>
		protected internal override int IncrementClickCount()
		{
			return 0;
		}
		#endregion //IncrementClickCount

		#region IsOpen

		/// <summary>
		/// Indicates whether the MenuItemBase's dropdown is open.
		/// </summary>
		protected internal override bool IsOpen
		{
			get
			{
				return false;
			}
		}

		#endregion IsOpen

		#region IsPopup

		/// <summary>
		/// Checks if the item represents a popup menu item.
		/// </summary>
		protected internal override bool IsPopup
		{
			get
			{
				return false;
			}
		}

		#endregion IsPopup


		#region RecentlyUsed

		/// <summary>
		/// Checks if the menu item has been recently used. If so then recently used menu items 
		/// are drawn differently.
		/// </summary>
		protected internal override bool RecentlyUsed
		{
			get
			{
				return true;
			}
		}

		#endregion RecentlyUsed

		#region ResolveAppearance
		/// <summary>
		/// Resolves the appearance of the menu item.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to resolve the appearance into.</param>
		/// <param name="requestedProps">Properties of the appearance to be resolved.</param>
		/// <param name="drawAsActive">Indicates whether the item is drawn as active.</param>
		protected internal override void ResolveAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			// Alignment is applied only when the caller has not set it already, unlike
			// AddRemoveButtonsMenuItem, which always forces it.
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// Allow the color-specific settings to be resolved via the popup menu item.
			//
			AppearancePropFlags remainingProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BackColorAlpha | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle;
            
			// The WindowsVista style uses the border color of the menu item
			if (this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
				remainingProps |= AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2;

			// Keep the offered set so the flags that got resolved can be worked out after the call
			// narrows remainingProps.
			AppearancePropFlags origProps = remainingProps;

			// The popup appearance is consulted only when at least one offered color flag is
			// requested, so an unrelated request never reaches it.
			if ( (requestedProps & remainingProps) != 0 )
			{
				this.ToolbarsManager.ResolvePopupItemAppearance(null, UIRole, ref appearance, ref remainingProps, drawAsActive, this);

				// turns off any props that are returned indicating it resolved some colors
				origProps = origProps & ~remainingProps;
                // Remove from the request only the color flags the popup item appearance actually
                // resolved. For example, if BackColor and ForeColor were offered and only
                // ForeColor came back unresolved, BackColor is cleared from requestedProps and
                // ForeColor stays requested for the helper below.
                requestedProps = requestedProps & ~origProps;
			}

			this.Tool.ResolveAppearanceHelper(false, true, false, ref appearance, ref requestedProps,
					drawAsActive, this.DrawAsPressed, false, null, UIRole, this);

            ToolbarStyle style = this.ToolbarsManager.StyleResolved;
            switch (style)
            {
                case ToolbarStyle.Office2007:
                case ToolbarStyle.ScenicRibbon:
                case ToolbarStyle.Office2010:
                case ToolbarStyle.Office2013:
                break;
                default:
                    // The styles listed above keep the helper's result as it is. In every other
                    // style an active item with MSColors has its back and border colors reset and
                    // resolved again from the tool.
                    if (drawAsActive && this.ToolbarsManager.MSColors != null)
                {
						// When drawing as active the MSColor backcolor takes precedence.
						//
                    appearance.BackColor = Color.Empty;
                    appearance.BorderColor = Color.Empty;
                    // Ask for these two again, because the earlier helper call may have cleared
                    // them from the request when it resolved them.
                    requestedProps = requestedProps | AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;
                    this.Tool.ResolveAppearanceHelper(true, false, false, ref appearance, ref requestedProps,
                        drawAsActive, this.DrawAsPressed, false, null, UIRole, this);

                    // Don't use the back images
                    appearance.BackGradientStyle = GradientStyle.None;
                    appearance.BackHatchStyle = BackHatchStyle.None;

                    appearance.ImageBackground = null;
                    appearance.ImageBackgroundDisabled = null;
                }
                    break;
            }
		}

		#endregion ResolveAppearance

		#endregion Overrides
	}

	#endregion

	#region AddRemoveToolMenuItem

	/// <summary>
	/// ToolMenuItem for customzie menu item.
	/// </summary>
	internal class AddRemoveToolMenuItem : SpecialToolMenuItem
	{
		#region Constructor

		internal AddRemoveToolMenuItem( ToolBase tool ) : base( tool )
		{
		}

		#endregion

		#region Overrides

		#region CanSetToolWidth

		internal override bool CanSetToolWidth
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region OnClick

		/// <summary>
		/// Performs any necessary action when the item has been clicked on.
		/// </summary>
		protected internal override void OnClick()
		{
			// At design time the instance visibility is toggled. A visible floating tool is set to
			// False. A hidden tool goes back to Default, or to True when Default would keep it
			// hidden.
			if ( ToolbarsManager.IsDesignMode )
			{
				if ( this.Tool.VisibleWhenFloating )
				{
					if ( this.Tool.SharedProps.Visible )
					{
						this.Tool.InstanceProps.Visible = DefaultableBoolean.False;
					}
					else
					{
						this.Tool.InstanceProps.Visible = DefaultableBoolean.Default;
					}
				}
				else
				{
					if ( this.Tool.SharedProps.Visible )
					{
						this.Tool.InstanceProps.Visible = DefaultableBoolean.Default;
					}
					else
					{
						this.Tool.InstanceProps.Visible = DefaultableBoolean.True;
					}
				}
			}
			else
			{
				// At run time the customized visibility is inverted from the current floating
				// visibility, so each click toggles whether the tool is shown.
				if ( this.Tool.VisibleWhenFloating )
				{
					this.Tool.CustomizedVisible = DefaultableBoolean.False;
				}
				else
				{
					this.Tool.CustomizedVisible = DefaultableBoolean.True;
				}
			}
		}

		#endregion

		#region IsCheckedAsVisible

		/// <summary>
		/// Checks if the item is checked as visible.
		/// </summary>
		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				// The checkmark follows floating visibility, and that same value decides the
				// toggle direction in OnClick.
				return this.Tool.VisibleWhenFloating;
			}
		}

		#endregion

		#region CanDisplayToolTip
		protected internal override bool CanDisplayToolTip
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region UIRole
		/// <summary>
		/// Gets the <see cref="UIRole"/> that this instance is related to.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;

				// With no manager there is no role to look up, so null is returned.
				if (mgr != null)
					return StyleUtils.GetRole(mgr, StyleUtils.Role.MenuItemAddRemoveTool);
				else
					return null;
			}
		}
		#endregion //UIRole

		#endregion

	}

	#endregion
}
