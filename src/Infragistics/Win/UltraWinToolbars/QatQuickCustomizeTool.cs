using System;
using System.Text;

using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region QatQuickCustomizeTool Class

	/// <summary>
	/// Quick customize button for the quick access toolbar; its dropdown items come from the
	/// ribbon's QuickAccessToolbar rather than from the tool itself.
	/// </summary>
	internal class QatQuickCustomizeTool : QuickCustomizeToolBase
	{
		#region Constructor
		internal QatQuickCustomizeTool( UltraToolbarBase toolbar ) : base( toolbar ) { }
		#endregion //Constructor


		#region Private Methods

		#region AddMenuItemsToAgent
		/// <summary>
		/// The items are supplied by QuickAccessToolbar.AddQatMenuItems, so creating and refreshing
		/// the menu go through this one path and always produce the same set.
		/// </summary>
		private void AddMenuItemsToAgent( MenuAgentBase menuAgent )
		{
			this.ToolbarsManager.Ribbon.QuickAccessToolbar.AddQatMenuItems( menuAgent, this );
		}
		#endregion //AddMenuItemsToAgent

		#endregion //Private Methods

		#region Base class overrides

		#region CalculateLogicalSizeOfToolInstance
		/// <summary>
		/// Visual style aware version of CalculateLogicalSizeOfToolInstance.
		/// </summary>
		/// <returns>Size</returns>
		/// <remarks>This implementation is overridden by the ToolBaseAppStyled class to perform 
		/// AppStylist resolution of relevant parameters.</remarks>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			UltraToolbarBase toolbar = this.OwningToolbarInternal;
			UltraToolbarsManager manager = this.ToolbarsManagerInControl;

			if ( null != manager )
			{
				Image bmp = manager.GetCustomize2007Bitmap(toolbar);
				Image bmpBumped = manager.GetCustomizeBumped2007Bitmap(toolbar);
					
				// Size comes from the larger of the normal and bumped glyphs, so the button keeps
				// the same footprint whichever glyph is drawn. For example, 16x16 and 18x14 give
				// 18x16.
				int iImgWidth = Math.Max(bmp.Width, bmpBumped.Width);
				int iImgHeight = Math.Max(bmp.Height, bmpBumped.Height);

				// The height is never less than the resolved image size, so the button lines up
				// with the other QAT tools.
				iImgHeight = Math.Max(iImgHeight, this.ImageSizeResolved.Height);

				// Only the width is adjusted for touch mode. The height stays the glyph or image
				// height.
				iImgWidth = manager.AdjustWidthForTouchMode(iImgWidth, false);

				// A 2 pixel pad on each side. An 18x16 glyph gives 22x20, or 24x20 once the
				// MSColors adjustment below applies.
				int iWidth = iImgWidth + 2 + 2;
				int iHeight = iImgHeight + 2 + 2;

				// When MSColors is set, 2 more pixels of width are added.
				if (null != manager.MSColors)
					iWidth += 2;

				return new Size(iWidth, iHeight);
			}

			// Without a manager in the control, the glyph bitmaps can't be fetched, so the base
			// sizing is used instead.
			return base.CalculateLogicalSizeOfToolInstance();
		}
		#endregion //CalculateLogicalSizeOfToolInstance	

		#region Clone
		/// <summary>
		/// Creates a clone of this instance so that it can be added to another 
		/// collection.
		/// </summary>
		/// <param name="cloneNewInstance">True if a new instance needs to be created</param>
		/// <returns>A clone of this instance.</returns>
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			// The clone is built on this tool's Toolbar, and InitializeFrom then copies the
			// remaining state.
			QatQuickCustomizeTool retVal = new QatQuickCustomizeTool( this.Toolbar );
			retVal.InitializeFrom( this, cloneNewInstance );
			return retVal;
		}
		#endregion // Clone

		#region CreateMenuAgent
		/// <summary>
		/// Is used to create a MenuAgent.
		/// </summary>
		/// <returns>The MenuAgent</returns>
		[StrongNameIdentityPermissionAttribute(SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
		internal override MenuAgentBase CreateMenuAgent()
		{						
			// The agent is filled before it is returned, so callers never see an empty QAT menu.
			QatQuickCustomizeMenuAgent agent = new QatQuickCustomizeMenuAgent( this );
			this.AddMenuItemsToAgent(agent);
			return agent;
		}
		#endregion //CreateMenuAgent

		#region DefaultToolTipText
		internal override string DefaultToolTipText
		{
			get 
			{
				// The bumped tooltip is used when the toolbar's tools have been bumped, matching
				// the bumped glyph chosen when drawing.
				if ( this.Toolbar.ToolsHaveBeenBumped)
					return UltraToolbarsManager.QatQuickCustomizeToolTipBumped;
				else
					return UltraToolbarsManager.QatQuickCustomizeToolTip;
			}
		}
		#endregion //DefaultToolTipText

		#region DrawAsActive
		// The tool should be drawn as Active if the PopupControl is open.
		//
		/// <summary>
		/// Read-only. Returns true if this tool should be drawn as active.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> if this property returns true, the tool element
		/// will be drawn as active, regardless of mouse position.</para>
		/// </remarks>
		protected internal override bool DrawAsActive
		{
			// An open popup forces the active look, so the button stays highlighted while the
			// mouse is over the dropdown.
			get { return this.IsOpen || base.DrawAsActive; }
		}
		#endregion //DrawAsActive

		#region IsPressed
		// The tool should be drawn as Pressed if the PopupControl is open.
		//
		/// <summary>
		/// Read-only. Returns true if this tool is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> if this property returns true, the tool element
		/// will be drawn as pressed, regardless of mouse/keyboard settings.</para>
		/// </remarks>
		protected internal override bool IsPressed
		{
			// An open popup also forces the pressed look, no matter what the mouse or keyboard
			// state is.
			get { return this.IsOpen || base.IsPressed; }
		}
		#endregion //IsPressed	
		
		#region GetToolbarUIElement
		/// <summary>
		/// Returns the tool's UIElement.
		/// </summary>
		/// <param name="parentElement">Parent element</param>
		/// <param name="previousElement">Previous element</param>
		/// <param name="drawAsActive">Flag as to whether it is drawn active</param>
		/// <param name="drawAsPressed">Flag to whether it is pressed</param>
		protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			QatQuickCustomizeToolUIElement spElement = null;
			
			// The exact type is compared, not "is", so a subclass element is never reused as this
			// one.
			if ( null != previousElement && previousElement.GetType() == typeof(QatQuickCustomizeToolUIElement) )
				spElement = previousElement as QatQuickCustomizeToolUIElement;

			// A previous element is reused only when it still sits under the same parent.
			// Otherwise a new one is created.
			if ( null == spElement || spElement.Parent != parentElement )
				spElement = new QatQuickCustomizeToolUIElement( parentElement, this );
			else
				spElement.Initialize(this);

			return spElement;
		}
		#endregion //GetToolbarUIElement	

		#region GetToolbarUIElementType
		/// <summary>
		/// Returns the type of the UIElement used by this tool class.
		/// </summary>
		protected internal override Type GetToolbarUIElementType()
		{
			return typeof(QatQuickCustomizeToolUIElement);
		}
		#endregion //GetToolbarUIElementType

		#region IsVisibleOnVerticalToolbars
		protected internal override bool IsVisibleOnVerticalToolbars
		{
			// This tool is never shown on vertical toolbars.
			get { return false; }
		}
		#endregion //IsVisibleOnVerticalToolbars

		#region RefreshDropDownContents
		/// <summary>
		/// Refreshes the contents of the dropdown
		/// </summary>
		protected internal override void RefreshDropDownContents()
		{
			// The active item is captured before ReInitialize, because rebuilding the agent can
			// clear the active item.
			MenuItemBase activeMenuItem = this.MenuAgent.ActiveMenuItem;

			// The agent is cleared and refilled, so items that changed since the menu was built
			// are picked up.
			this.MenuAgent.ReInitialize();

			this.AddMenuItemsToAgent(this.MenuAgent);

			// Reactivation and resizing are only needed when the popup is on screen. A closed menu
			// is rebuilt when it is next shown.
			if ( this.IsOpen )
			{
				// Restore the previously active menu item, if any
				//
				if ( activeMenuItem != null && this.MenuAgent.ActiveMenuItem == null )
				{
					// The old item object is gone after the rebuild, so the match is found with
					// IsSameMenuItem rather than by reference.
					foreach ( MenuItemBase menuItem in this.MenuAgent.MenuItems )
					{
						if ( menuItem.IsSameMenuItem( activeMenuItem ) )
						{
							menuItem.Activate();
							break;
						}
					}
				}

				// The dropdown is resized before its elements are dirtied and it is repainted, so
				// the rebuilt items are laid out at the new size.
				this.MenuAgent.RecalculateDropdownSize();
				this.MenuAgent.PopupControl.ControlElement.DirtyChildElements(true);
				this.MenuAgent.PopupControl.Update();
			}
		}
		#endregion //RefreshDropDownContents

		#region ResolveAppearancePhaseDefaults
		internal override void ResolveAppearancePhaseDefaults(ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Defaults are filled in only for the phases handled here. Every path still falls
			// through to the base resolution.
			if (phaseInfo.Phase == ToolBase.AppearanceResolutionPhase.ToolOwner)
			{
				// Each property set here is cleared from requestedProps, so base resolution won't
				// overwrite it.
				if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
				{
					switch (phaseInfo.Manager.StyleResolved)
					{
						// The Scenic, 2010 and 2013 styles share the Scenic colors for the
						// resolved forecolor. Every other style uses the 2007 table.
						case ToolbarStyle.ScenicRibbon:
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Office2013:
							// DrawImage maps white in the glyph to this forecolor, so the dark and
							// disabled colors decide the glyph's main color.
							appearance.ForeColor = this.EnabledResolved
								? ScenicRibbonColorTable.Colors.RibbonQATGlyphDark
								: ScenicRibbonColorTable.Colors.ToolDisabledForecolor;
							break;
						default:
							appearance.ForeColor = this.EnabledResolved
								? Office2007ColorTable.Colors.RibbonQATGlyphDark
								: Office2007ColorTable.Colors.ToolDisabledForecolor;
							break;
					}

					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				if (Infragistics.Win.Utilities.IsHighContrast)
				{
					// An opaque Control backcolor is set only when the QAT is above the ribbon and
					// the button is neither active nor pressed. Those other states get their
					// backcolor from later phases.
					if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
						this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon &&
						!this.DrawAsActive && !this.IsPressed)
					{
						// For contrast-mode reasons, the color provided here must be non-transparent
						// 
						appearance.BackColor = SystemColors.Control;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					// In high contrast the border uses system colors: ControlLightLight for the
					// first color and ControlDark for the second.
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = SystemColors.ControlLightLight;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						appearance.BorderColor2 = SystemColors.ControlDark;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}
				}
			}
			else if (Infragistics.Win.Utilities.IsHighContrast && 
				phaseInfo.Phase == ToolBase.AppearanceResolutionPhase.HotTrack)
			{
				if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
				{
					// While pressed, the hot-track border darkens to ControlDark. Otherwise it
					// uses the same light border as the resting state.
					appearance.BorderColor = this.IsPressed 
						? SystemColors.ControlDark 
						: SystemColors.ControlLightLight;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
				{
					appearance.BorderColor2 = SystemColors.ControlDark;
					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}
			}

			base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
		}
		#endregion //ResolveAppearancePhaseDefaults

		#region UIRoleOnMenus

		/// <summary>
		/// Returns or sets the Role associated with the element when it appears on the UltraToolbarsManager's menus
		/// </summary>
		public override UIRole UIRoleOnMenus
		{
			// No role on menus or ribbon groups, so AppStylist resolution only applies when the
			// tool is on a toolbar.
			get { return null; }
		}

		#endregion UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Returns or sets the Role associated with the element when it appears on the UltraToolbarsManager's Ribbon groups
		/// </summary>
		public override UIRole UIRoleOnRibbonGroups
		{
			get { return null; }
		}

		#endregion UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Returns or sets the Role associated with the element when it appears on the UltraToolbarsManager's toolbars
		/// </summary>
		public override UIRole UIRoleOnToolbars
		{
			get 
			{
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;

				// The role lookup needs a manager. Without one, null is returned, which means no
				// styling role.
				return null == manager
					? null
					: StyleUtils.GetRole(manager, StyleUtils.Role.QatItemQuickCustomize);
			}
		}

		#endregion UIRoleOnToolbars
		#endregion //Base class overrides

		#region AccessibilityObject
        /// <summary>
        /// Overridden. Creates an instance of the <see cref="AccessibleObject"/>
        /// associated with this instance.
        /// </summary> 
        protected internal override AccessibleObject CreateAccessibilityInstance()
        {
			// The wrapper's AccessibleObject is returned, not the wrapper itself.
			return new QatQuickCustomizeToolAccessibleObject( this ).AccessibleObject;
        }

		#region QatQuickCustomizeToolAccessibleObject Class

		public class QatQuickCustomizeToolAccessibleObject : ToolBase.ToolAccessibleObject
		{
			#region Constructor

            /// <summary>
            /// Constructor. Initializes a new <see cref="QatQuickCustomizeToolAccessibleObject"/> instance.
            /// </summary>
			public QatQuickCustomizeToolAccessibleObject( QatQuickCustomizeTool qatQuickCustomizeTool ) : base( qatQuickCustomizeTool )
			{
			}
			#endregion // Constructor

			#region Base class overrides

			#region Name
            /// <summary>
            /// Overridden. Gets or sets the name of the accessible object.
            /// </summary>
			public override string Name
			{
				get
				{
					string accessibleName = base.Name;

					// An empty or null name falls back to the localized default, so screen readers
					// always get a label.
					return accessibleName != null && accessibleName.Length > 0
						? accessibleName
						: SR.GetString( "AccessibleName_QatQuickCustomizeTool" );
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate
            /// <summary>
            /// Overridden. Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir"><see cref="AccessibleNavigation"/></param>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				switch ( navdir )
				{
					case AccessibleNavigation.Up:	
					case AccessibleNavigation.Left:					
					case AccessibleNavigation.Previous:				
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Down:					
						// Moves between siblings in any direction are handed to the ribbon, which
						// knows this button's place among its accessible children.
						return this.Tool.ToolbarsManager.Ribbon.Navigate( RibbonAccessibleChildItem.QATQuickCustomizeTool, navdir );
					
					case AccessibleNavigation.FirstChild:			
					case AccessibleNavigation.LastChild:			
					// The button has no accessible children, so child navigation and unknown
					// directions return null.
					default:		
						return null;
				}
			}
			#endregion // Navigate

			#region Parent
            /// <summary>
            /// Overridden. Gets the parent of the accessible object.
            /// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// The parent is reported as the ribbon, which matches Navigate handing sibling
					// moves to the ribbon.
					return this.Tool.ToolbarsManager.Ribbon.AccessibilityObject;
				}
			}
			#endregion // Parent

			#endregion // Base class overrides
		}
		#endregion // QatQuickCustomizeToolAccessibleObject Class
		#endregion // AccessibilityObject
	}

	#endregion QatQuickCustomizeTool Class
}
