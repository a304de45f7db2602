using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Permissions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarGroup Class

	/// <summary>
	/// Object used for storing information about a group on an explorer bar.  <seealso cref="UltraExplorerBarGroupCollection"/>
	/// </summary>
	public partial class UltraExplorerBarGroup : KeyedSubObjectBase, System.Runtime.Serialization.ISerializable,
		ISelectableItem,
		Infragistics.Win.Notifications.INotificationBadgeProvider
	{
		#region Inner Classes
		 
		#region ExplorerBarGroupAccessibleObject


		/// <summary>
		/// An <see cref="AccessibleObject"/> for an <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		public class ExplorerBarGroupAccessibleObject : Infragistics.Win.AccessibleObjectWrapper
		{
			#region Private Vars

			private UltraExplorerBarGroup	group;

			#endregion Private Vars

			#region Constructor

			/// <summary>
			/// Creates an instance of ExplorerBarGroupAccessibleObject
			/// </summary>
			/// <param name="group">Intance of UltraExplorerBarGroup which keeps track of accessibleObject</param>
			public ExplorerBarGroupAccessibleObject( UltraExplorerBarGroup	group ) : base()
			{
				if ( group == null )
					throw new ArgumentNullException("group");

				this.group = group;
			}

			#endregion Constructor

			#region Base Overrides

			#region  Bounds

			/// <summary>
			/// Gets the location and size of the accessible object
			/// </summary>
			public override Rectangle	Bounds
			{
				get
				{
					// The bounds are those of the header element only, not the whole group,
					// converted to screen coordinates. Until the hosting control's handle exists
					// there are no screen coordinates, so the result is empty.
					UIElement	element = this.group.UIElement;

					if (element != null)
						element = element.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement));

					if (element == null)
						return Rectangle.Empty;

					Control control = element.Control;
					// RectangleToScreen needs a window handle. This guard returns empty instead of
					// forcing the handle to be created.
					if (control == null || !control.IsHandleCreated)
						return Rectangle.Empty;

					return control.RectangleToScreen(element.ClipRect);
				}
			}

			#endregion Bounds

			#region DefaultAction

			/// <summary>
			/// Gets a string describing the default action performed by the object.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					// In the navigation pane, groups act as buttons that select rather than expand
					// or collapse. The default action text, DoDefaultAction and Role all follow
					// this style check.
					if (this.group.ExplorerBar != null &&
						this.group.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
						return SR.GetString("DefaultAction_Press");

					return this.group.Expanded ? SR.GetString("DefaultAction_Collapse") : SR.GetString("DefaultAction_Expand");
				}
			}

			#endregion DefaultAction

			#region Description

			/// <summary>
			/// Description of this accessible object
			/// </summary>
			public override string		Description
			{
				get
				{
					return null;
				}
			}

			#endregion Description

			#region DoDefaultAction

			/// <summary>
			/// Performs the DefaultAction
			/// </summary>
			public override void		DoDefaultAction()
			{
				if (this.group.ExplorerBar != null)
				{
					if (this.group.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
						this.group.Selected = true;
					else
						this.group.Expanded = !this.group.Expanded;
				}
			}

			#endregion DoDefaultAction

			#region GetChild

			/// <summary>
			/// Returns child AccessibleObject inside base one
			/// </summary>
			/// <param name="index">The index of child object</param>
			/// <returns>The child AccessibleObject</returns>
			public override AccessibleObject	GetChild( int index )
			{
				// Only while the group is in edit mode does it expose a child, its editor at index
				// 0. This must stay in step with GetChildCount.
				if ( index == 0 && this.group.IsInEditMode )
					return this.group.EditorAccessibilityObject;

				return null;
			}

			#endregion GetChild

			#region GetChildCount

			/// <summary>
			/// Gets the number of child accessibleobject
			/// </summary>
			/// <returns>Gets the number of child accessibleobject</returns>
			public override int GetChildCount()
			{
				return this.group.IsInEditMode ? 1 : 0;
			}
			#endregion GetChildCount

			#region GetFocused

			/// <summary>
			/// Gets the currently focused item.
			/// </summary>
			/// <returns>The AccessibleObject representing focused item in group object.</returns>
			public override AccessibleObject	GetFocused()
			{
				// Returns null unless this object reports the Focused state. In edit mode focus is
				// passed to the editor when the editor reports a focused child.
				if ( (this.State & AccessibleStates.Focused) != AccessibleStates.Focused )
					return null;

				if ( this.group.IsInEditMode )
				{
					AccessibleObject	childAccessibleObject = 
						this.group.EditorAccessibilityObject.GetFocused();

					if ( childAccessibleObject != null )
						return childAccessibleObject;
				}
				
				return this.AccessibleObject;
			}

			#endregion GetFocused

			#region GetMarshallingControl

			/// <summary>
			/// Gets the the control responsible for synchronizing cross-thread access to the menu
			/// </summary>
			/// <returns>Returns the the control responsible for synchronizing cross-thread access to the menu</returns>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return this.group.ExplorerBar;
			}

			#endregion GetMarshallingControl

			#region GetSelected

			/// <summary>
			/// Navigates to and returns the currently-selected child object.
			/// </summary>
			/// <returns>The currently-selected child object.</returns>
			public override AccessibleObject	GetSelected()
			{
				// Unlike GetFocused, the editor's selection is checked before this object's own
				// Selected state, so an editor selection is returned even when the group is not
				// selected.
				if ( this.group.IsInEditMode )
				{
					AccessibleObject	childAccessibleObject = 
						this.group.EditorAccessibilityObject.GetSelected();

					if ( childAccessibleObject != null )
						return childAccessibleObject;
				}

				if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
					return null;

				return this.AccessibleObject;
			}

			#endregion GetSelected

			#region Help

			/// <summary>
			/// Gets the help for the AccessibleObject.
			/// </summary>
			/// <returns>Gets the help for the AccessibleObject.</returns>
			public override string Help
			{
				get
				{
					return null;
				}
			}

			#endregion Help

			#region HitTest

			/// <summary>
			/// Returns the child object at the specified screen coordinates.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public override AccessibleObject	HitTest( int x, int y )
			{
				return base.HitTest(x, y);
			}

			#endregion HitTest

			#region Name

			/// <summary>
			/// Gets/Sets the name of the accessible object
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// A name set explicitly through the setter takes priority over the group text.
					if (name != null && name.Length > 0)
						return name.ToString();

					
					// if the name hasn't been set directly, use the group's text
					return this.group.Text;
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion Name

			#region Navigate

			/// <summary>
			/// Navigates to another TabItem object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>An <see cref="AccessibleObject"/> or a null reference (Nothing in Visual Basic).</returns>
			public override AccessibleObject	Navigate( AccessibleNavigation navdir )
			{
				UltraExplorerBarGroup	newGroup = null;

				UltraExplorerBar		eb		= this.Group.ExplorerBar;

				// This dereferences ExplorerBar without a null check, so it assumes the group
				// belongs to a bar.
				bool outlookNavPaneStyle = this.Group.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane;

				switch( navdir )
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
						// In navigation-pane style, Up from the first group goes to the splitter
						// bar. In explorer style, Up goes to the last visible item of an expanded
						// previous group, unless this group is a control container.
						if (outlookNavPaneStyle)
						{
							if (false == this.IsFirstVisibleGroup())
								newGroup = eb.VisibleGroups[this.Group.VisibleIndex - 1];
							else
								return eb.SplitterBarAccessibleObject;
						}
						else
						{
							if (false == this.IsFirstVisibleGroup())
							{
								newGroup = eb.VisibleGroups[this.Group.VisibleIndex - 1];

								if (newGroup.ExpandedResolved && newGroup.VisibleItems.Count > 0 && this.Group.SettingsResolved.Style != GroupStyle.ControlContainer)
									return newGroup.VisibleItems[newGroup.VisibleItems.Count - 1].AccessibilityObject;
							}
						}

						break;
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						// In explorer style, Down goes into this group's first item when the group
						// is expanded, has items and is not a control container. Only otherwise
						// does it go to the next group.
						if (this.Group.ExpandedResolved && this.Group.SettingsResolved.Style != GroupStyle.ControlContainer && this.Group.VisibleItems.Count > 0 &&
							outlookNavPaneStyle == false)
							return this.Group.VisibleItems[0].AccessibilityObject;

						if (false == this.IsLastVisibleGroup())
						{
							newGroup = eb.VisibleGroups[this.Group.VisibleIndex + 1];

							// In the navigation pane, the last group that has a header is followed
							// by the overflow button when the next group is the first overflow
							// group. When there is no overflow, the quick-customize button follows
							// instead.
							if (outlookNavPaneStyle &&
								this.Group == eb.GetLastNavigationGroupWithHeader())
							{
								// if there are groups that are overflowing then the overflow button is next
								UltraExplorerBarGroup firstOverflow = eb.GetFirstOverflowGroup();

								if (null != firstOverflow)
								{
									if (newGroup == eb.GetFirstOverflowGroup())
										return eb.GetFirstOverflowGroup().OverflowButtonAccesibleObject;
								}
								else
								{
									// otherwise the quick customize button is last
									return eb.QuickCustomizeButtonAccessibleObject;
								}

							}
						}
						else
						{
							// Past the last visible group in the navigation pane, the
							// quick-customize button is next. In explorer style navigation ends
							// here and returns null.
							if (outlookNavPaneStyle)
							{
								return eb.QuickCustomizeButtonAccessibleObject;
							}
						}


						break;
						
					// Groups have no horizontal neighbours, so Left and Right return null.
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						break;

					default:
						return base.Navigate (navdir);
				}

				if (newGroup != null)
					return newGroup.AccessibilityObject;

				return null;
			}

			#endregion Navigate

			#region Parent

			/// <summary>
			/// Gets the parent of this AccessibleObject
			/// </summary>
			public override AccessibleObject	Parent
			{
				get
				{
					return this.group.ExplorerBar.AccessibilityObject;
				}
			}

			#endregion Parent

			#region Role

			/// <summary>
			/// Gets the role of this tab item for accesibility purposes.
			/// </summary>
			/// <returns>Gets the role of this tab item for accesibility purposes.</returns>
			public override AccessibleRole	 Role
			{
				get 
				{
					if (this.group.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
						return AccessibleRole.PushButton;

					return AccessibleRole.OutlineButton;
				}
			}

			#endregion Role

			#region Select

			/// <summary>
			/// Modifies the selection or moves the keyboard focus to this GroupAcccessibleObject object dependent of the value of the specified objectFlags flag. 
			/// </summary>
			/// <param name="flags">The value is a bitwise combination of <see cref="AccessibleSelection"/>.</param>
			public override void			Select( AccessibleSelection flags )
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if (expBar == null)
					return;

				// Check if AcceptsFocusResolved property is True and
				// if the call is for acquiring focus.
				if ( flags != 0
					&& (AccessibleSelection.TakeFocus == 
							(flags & AccessibleSelection.TakeFocus))
					&& expBar.AcceptsFocusResolved
					&& this.Group != this.Group.ExplorerBar.ActiveGroup )
				{
					expBar.ActiveGroup = this.Group;
				}
			}

			#endregion Select

			#region State

			/// <summary>
			/// Gets the state of this AccessibleObject
			/// </summary>
			public override AccessibleStates	State
			{
				get
				{
					AccessibleStates	state = AccessibleStates.None;

					// Explorer specific states.
					UltraExplorerBar expBar = this.group.ExplorerBar;
					// Expanded and Collapsed are reported only in ExplorerBar style. The
					// navigation-pane role is a push button, which has no expansion state.
					if ( null != expBar
						&& UltraExplorerBarStyle.ExplorerBar == expBar.Style )
					{
						if ( this.group.Expanded )
							state |= AccessibleStates.Expanded;
						else
							state |= AccessibleStates.Collapsed;
					}

					if ( this.group.EnabledResolved == false )
						state |= AccessibleStates.Unavailable;
					else
					{
						// Only available for enabled group item.
						//
						if ( this.group.VisibleResolved ) // is visible
						{
							// Focusable only if the explorer bar accepts focus.
							if (expBar.AcceptsFocusResolved)
								state |= AccessibleStates.Focusable;

							if ( this.group.IsHeaderHotTracking )
								state |= AccessibleStates.HotTracked;

							// Has focus only when the explorer bar has focus and the group is active.
							if ( expBar.Focused
								&& this.group.Active )
								state |= AccessibleStates.Focused;
						}
						else // not visible
							state |= AccessibleStates.Invisible;
					}

					// Offscreen isn't calculated well. It just indicates invisibility
					// of the accessible object.
					Rectangle	bounds = this.Bounds;
					// Empty bounds are reported as Offscreen. This includes the case where the
					// control handle has not been created yet.
					if ( bounds.IsEmpty ) // is offscreen
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			#endregion State

			#region Value

			/// <summary>
			/// Gets or sets the value of the AccessibleObject
			/// </summary>
			public override string Value
			{
				get
				{
					// Always return empty string;
					return string.Empty;
				}
				set
				{
					// Do nothing
				}
			}

			#endregion Value

			#endregion Base Overrides

			#region  Group

			/// <summary>
			/// Gets the UltraExplorerBarGroup which keeps track of AccessibleObject instance
			/// </summary>
			public UltraExplorerBarGroup Group
			{
				get
				{
					return this.group;
				}
			}

			#endregion Group

			#region Private Methods

			#region  IsLastVisibleGroup

			// Is group last?
			private bool IsLastVisibleGroup()
			{
				return (this.Group.VisibleIndex == 
					this.Group.ExplorerBar.VisibleGroups.Count-1)
					? true
					: false;
			}

			#endregion IsLastVisibleGroup

			#region IsFirstVisibleGroup
			private bool IsFirstVisibleGroup()
			{
				return (this.Group.VisibleIndex == 0)
					? true
					: false;
			}

			#endregion  IsFirstVisibleGroup

			#endregion Private Methods
		}
		#endregion // GroupExplorerBarAccessibleObject

		#region NavigationPaneHeaderAccessibleObject

		/// <summary>
		/// An <see cref="AccessibleObject"/> subclass which represents the non-interactive label in the Navigation Pane
		/// header for a particular group.
		/// </summary>
		public partial class NavigationPaneHeaderAccessibleObject : UltraExplorerBarGroup.ExplorerBarGroupAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Creates an instance of NavigationPaneGroupHeaderAccessibleObject
			/// </summary>
			/// <param name="group">Intance of UltraExplorerBarGroup which keeps track of accessibleObject</param>
			public NavigationPaneHeaderAccessibleObject( UltraExplorerBarGroup	group ) : base( group )
			{
			}

			#endregion Constructor

			#region Base Overrides

			#region Bounds
			/// <summary>
			/// Gets the location and size of the accessible object
			/// </summary>
			public override Rectangle	Bounds
			{
				get
				{
					// The header is located from the explorer bar's root element, so the first
					// group header found in the bar is used rather than this group's own header.
					if (null == Group.ExplorerBar || false == Group.ExplorerBar.IsHandleCreated)
						return Rectangle.Empty;

					// -- Group header text element
					UltraExplorerBarGroupHeaderUIElement headerElement =
						(UltraExplorerBarGroupHeaderUIElement)Group.ExplorerBar.UIElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement));

					if (null == headerElement)
						return Rectangle.Empty;

					return Group.ExplorerBar.RectangleToScreen(headerElement.DrawingRect);
				}
			}
			#endregion Bounds

			#region DefaultAction

			/// <summary>
			/// Gets a string describing the default action performed by the object.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return string.Empty;
				}
			}
			#endregion DefaultAction

			#region DoDefaultAction
			/// <summary>
			/// Performs the DefaultAction
			/// </summary>
			public override void		DoDefaultAction()
			{
				// do nothing
			}
			#endregion DoDefaultAction

			#region Navigate
			/// <summary>
			/// Navigates to a child's first item.
			/// </summary>
			/// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
			/// <returns>An <see cref="AccessibleObject"/> or a null reference (Nothing in Visual Basic).</returns>
			public override AccessibleObject	Navigate( AccessibleNavigation navdir )
			{
				// Down or Next goes to the group's first visible item. With no items it goes to
				// the first visible group, not the next one. All other directions return null.
				if (navdir == AccessibleNavigation.Down || navdir == AccessibleNavigation.Next)
				{
					// Navigate to the first item if one exists for this group, otherwise navigate to next group
					if (Group.VisibleItems.Count > 0)
						return Group.VisibleItems[0].AccessibilityObject;
					else
						return Group.ExplorerBar.VisibleGroups[0].AccessibilityObject;
				}
				else
				{
					return null;
				}
			}
			#endregion Navigate

			#region Role
			/// <summary>
			/// Gets the role of this tab item for accesibility purposes.
			/// </summary>
			/// <returns>Gets the role of this tab item for accesibility purposes.</returns>
			public override AccessibleRole	 Role
			{
				get 
				{
					// Assigning a role of "Text", so the subheader will be read as a label
					return AccessibleRole.StaticText;
				}
			}
			#endregion Role

			#endregion Base Overrides
		}
		#endregion // NavigationPaneHeaderAccessibleObject


		#region UltraExplorerBarGroupTypeConverter

		/// <summary>
		/// Provides a type converter to for <see cref="UltraExplorerBarGroup"/>
		/// </summary>
		public sealed class UltraExplorerBarGroupTypeConverter : TypeConverter
		{
			/// <summary>
			/// Determines if the object can be converted to the specified type
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			/// <returns>True if the object can be converted to the specified type</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the object to an instance of another type
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">An optional instance CultureInfo</param>
			/// <param name="value">An object representing the value to convert</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			/// <returns>A reference to the specified type</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_V2_Exception_5"));

				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is UltraExplorerBarGroup)
				{
					// The instance descriptor uses the runtime type's parameterless constructor.
					// If that type has none, conversion falls back to the base converter.
					ConstructorInfo constructor = value.GetType().GetConstructor(new Type[0]);

					if (constructor != null)
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object[0], false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion //UltraExplorerBarGroupTypeConverter
		#endregion // Inner Classes

		#region Private Variables

		internal readonly static int HORIZONTAL_SPACING_BETWEEN_ITEM_ICONS = 1;
		internal readonly static int VERTICAL_SPACING_BETWEEN_ITEM_ICONS = 1;
		internal readonly static int VERTICAL_SPACING_BETWEEN_TEXT_ITEMS = 1;

		#endregion //Private Variables

		#region Methods
		#region Internal Methods

		#region ResolveNavigationPaneCollapsedGroupAreaAppearance

		/// <summary>
		/// Resolves one phase of the collapsed-group-area appearance. Callers run the phases in
		/// order (hot track, normal, final) on the same appearance. Each merge only fills
		/// properties still flagged in requestedProps, so the first source to supply a property
		/// wins. That makes the order of phases and of sources within a phase the precedence order.
		/// </summary>
		internal static void ResolveNavigationPaneCollapsedGroupAreaAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase phase, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
			RoleState state, 
			UltraExplorerBarGroupSettings groupLevelGroupSettings, UltraExplorerBarGroupSettings controlLevelGroupSettings, UltraExplorerBar explorerBar, ResolutionOrderInfo roi)
		{
			UltraExplorerBarGroupAppearances groupAppearance = null;

			StyleUtils.Role role  = StyleUtils.Role.NavigationPaneCollapsedGroupArea;
			RoleState componentState = RoleState.Normal;
			bool hottracked = (state & RoleState.HotTracked) == RoleState.HotTracked;
			bool pressed = (state & RoleState.Pressed) == RoleState.Pressed;
			bool selected = (state & Infragistics.Win.AppStyling.RoleState.Selected) == RoleState.Selected;

			// check for hottracked state first
			switch (phase)
			{
				case NavigationPaneExpansionButtonAppearanceResolutionPhase.HotTrack:
					
					// The hot-track phase contributes nothing unless the state includes
					// HotTracked. In that case the normal phase is the first to fill any
					// properties.
					if (hottracked)
					{
						componentState = RoleState.HotTracked;

						// UseStyleBefore and UseStyleAfter choose whether the application style
						// outranks or yields to the control's own appearances for this role and
						// state.
						if (roi.UseStyleBefore)
							StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, componentState);

						if (roi.UseControlInfo)
						{
							// if we're resolving for a specified state then we need to check in the same order
							// we would if resolving in general (although if the state isn't applicable to that
							// version then we can skip it)
							for (int i = 1; i <= 4; i++)
							{
								groupAppearance = i == 1 ? groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesLarge :
									i == 2 ? groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesSmall : 
									i == 3 ? controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesLarge :
									controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesSmall;
							
								if (null != groupAppearance)
								{
									// check for a hot track state appearance for the specified role
									if (groupAppearance.HasNavigationPaneCollapsedGroupAreaHotTrackAppearance)
										groupAppearance.NavigationPaneCollapsedGroupAreaHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
								}
							}
						}

						if (roi.UseStyleAfter)
							StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, componentState);
					}

					break;

				case NavigationPaneExpansionButtonAppearanceResolutionPhase.Normal:

					componentState = RoleState.Normal;

					if (roi.UseStyleBefore)
						StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, componentState);

					if (roi.UseControlInfo)
					{
						// if we're resolving for a specified state then we need to check in the same order
						// we would if resolving in general (although if the state isn't applicable to that
						// version then we can skip it)
						for (int i = 1; i <= 4; i++)
						{
							groupAppearance = i == 1 ? groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesLarge :
								i == 2 ? groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesSmall : 
								i == 3 ? controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesLarge :
								controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesSmall;
							
							if (null != groupAppearance)
							{
								// check for a normal state appearance for the specified role
								if (groupAppearance.HasNavigationPaneCollapsedGroupAreaAppearance)
									groupAppearance.NavigationPaneCollapsedGroupAreaAppearance.MergeData(ref appearance, ref requestedProps);
							}
						}
					}	

					if (roi.UseStyleAfter)
						StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, componentState);

					break;

				case NavigationPaneExpansionButtonAppearanceResolutionPhase.Final:
			
					AppearancePropFlags resolveProps;

					// cache off the appearance values for the control so we can use them in our resolution
					// if necessary
					UltraExplorerBarViewStyle viewStyle = (UltraExplorerBarViewStyle)(null != explorerBar ? ((int)explorerBar.ViewStyleResolved) : 0);

					// pick the appropriate drawing stylist based on the view style 
					MicrosoftColorTable colorTable = null;

					// Only Office2003, VisualStudio2005 and Office2007 have a colour table. Every
					// other view style leaves colorTable null and takes the Office2000 or XP
					// branch below.
					switch (viewStyle)
					{
						case UltraExplorerBarViewStyle.Office2003:
							colorTable = Office2003ColorTable.Colors;
							break;
						case UltraExplorerBarViewStyle.VisualStudio2005:
							colorTable = VisualStudio2005ColorTable.Colors;
							break;
						case UltraExplorerBarViewStyle.Office2007:
							colorTable = Office2007ColorTable.Colors;
							break;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.BackColor;

					// Each default in the final phase applies only if the property is still
					// requested and has not been set by an earlier phase or source. The flag is
					// then cleared so that later resolution does not overwrite it.
					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						Color backColor = Color.Empty;

						if (null != colorTable)
						{
							// Selected is tested before pressed, and pressed before hot-tracked,
							// so a combined state takes the colour of the highest of these.
							if (selected)
								backColor = colorTable.OutlookNavPaneCollapsedGroupAreaSelectedBackColor;
							else if (pressed)
								backColor = colorTable.OutlookNavPaneCollapsedGroupAreaPressedBackColor;
							else if (hottracked)
								backColor = colorTable.OutlookNavPaneHotGroupHeaderGradientLight;
							else
								backColor = colorTable.OutlookNavPaneCollapsedGroupAreaBackColor;
						}
						else if (viewStyle == UltraExplorerBarViewStyle.Office2000)
						{
							backColor = SystemColors.Control;
						}
						else
						{
							// This branch covers every view style without a colour table other
							// than Office2000.
							backColor = pressed ? XPItemColor.HighlightMouseDown :
								hottracked ? XPItemColor.HighlightMouseOver : XPItemColor.ToolBar;
						}

						// set the resolved data 
						appearance.BackColor = backColor;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------
			
					resolveProps = AppearancePropFlags.BackGradientStyle;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						// normally the backcolor is a solid color
						appearance.BackGradientStyle = GradientStyle.None;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.ForeColor;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						if (null != colorTable)
						{
							// Under Office2003 the hot-tracked text uses the dark header gradient
							// colour. VisualStudio2005 always uses the control text colour, and
							// every other table uses the current-header fore colour.
							appearance.ForeColor = 
								((viewStyle == UltraExplorerBarViewStyle.Office2003) && hottracked) ? 
								colorTable.OutlookNavPaneCurrentGroupHeaderGradientDark : 
								(viewStyle == UltraExplorerBarViewStyle.VisualStudio2005) ?
								SystemColors.ControlText : 
								colorTable.OutlookNavPaneCurrentGroupHeaderForecolor;
						}
						else
							appearance.ForeColor = SystemColors.WindowText;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.ForeColorDisabled;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.ForeColorDisabled = SystemColors.GrayText;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.BackColorDisabled;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.BackColorDisabled = Color.Transparent;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.BackColorDisabled2;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.BackColorDisabled2 = Color.Transparent;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.Cursor;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.Cursor = Cursors.Hand;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}
					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.ThemedElementAlpha;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.FontSize;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						// The 12-point default is scaled by the bar's DPI, so the font stays
						// proportionate on high-DPI displays.
						appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(explorerBar, 12f);

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					// ----------------------------------------------------------------------------------------------------

					resolveProps = AppearancePropFlags.FontBold;

					if ((requestedProps & resolveProps) == resolveProps && 
						!appearance.HasPropertyBeenSet(resolveProps))
					{
						appearance.FontData.Bold = DefaultableBoolean.True;

						// unflag it as unresolved
						requestedProps &= ~resolveProps;
					}

					break;
			}
		}
		#endregion //ResolveNavigationPaneCollapsedGroupAreaAppearance

		#endregion //Internal Methods

		#region Public Methods

		#region Notifications

		/// <summary>
		/// Gets or sets the text to be displayed in the group's notification badge.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBarGroup_P_NotificationBadgeText")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[Localizable(true)]
		public string NotificationBadgeText
		{
			get
			{
				return this.notificationBadgeText;
			}
			set
			{
				// Assigning an unchanged value is a no-op. It skips the modification check and
				// raises no property-change notification.
				if (this.NotificationBadgeText != value)
				{
					this.VerifyCanBeModified();
					this.notificationBadgeText = value;
					this.NotifyPropChange(PropertyIds.NotificationBadgeText);
				}
			}
		}

		/// <summary>
		/// Returns true if the property has valid data to serialize.
		/// </summary>
		/// <returns>True if the property value should be serialized, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal bool ShouldSerializeNotificationBadgeText()
		{
			// Null and empty text are both treated as the default, so neither is serialized. Reset
			// sets the text back to null.
			return !String.IsNullOrEmpty(this.notificationBadgeText);
		}

		/// <summary>
		/// Reset the property values to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNotificationBadgeText()
		{
			this.NotificationBadgeText = null;
		}

		/// <summary>
		/// Gets the bounds (in client-coordinates) where the notification badge should appear. This is based on the <see cref="NotificationBadgeSettings.PreferredDisplayArea"/> property.
		/// </summary>
		/// <returns></returns>
		protected virtual Rectangle GetNotificationBadgeBounds()
		{
			// If no group element exists or no header element is found, the result is an empty
			// rectangle.
			GroupUIElement groupElement = this.UIElement;

			if (null == groupElement)
				return Rectangle.Empty;

			UIElement element = groupElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement));
			if (element == null)
				return Rectangle.Empty;

			Rectangle badgeBounds = element.Rect;

			// this is to ensure that the elements are created based on the current settings
			element.VerifyChildElements();

			Infragistics.Win.Notifications.DisplayArea preferredDisplayArea = ((Infragistics.Win.Notifications.INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea;

			switch (preferredDisplayArea)
			{
				// Default behaves like IconArea. The badge goes over the image, falls back to the
				// text when there is no image, and falls back to the whole header rect when
				// neither is present. Any other display area keeps the header rect.
				case Infragistics.Win.Notifications.DisplayArea.Default:
				case Infragistics.Win.Notifications.DisplayArea.IconArea:
					Rectangle imageArea = this.GetImageArea();

					if (imageArea != Rectangle.Empty)
						badgeBounds = imageArea;
					else
					{
						Rectangle textArea = this.GetTextArea();
						if (textArea != Rectangle.Empty)
							badgeBounds = textArea;
					}
					break;
				case Infragistics.Win.Notifications.DisplayArea.TextArea:
					Rectangle textAreaBounds = this.GetTextArea();
					if (textAreaBounds != Rectangle.Empty)
						badgeBounds = textAreaBounds;
					break;

			}

			return badgeBounds;
		}

		private Rectangle GetImageArea()
		{
			GroupUIElement groupElement = this.UIElement;

			if (null == groupElement)
				return Rectangle.Empty;

			// This looks for the first image element anywhere under the group element, not only
			// inside the header.
			UIElement element = groupElement.GetDescendant(typeof(ImageUIElement));

			return element == null ? Rectangle.Empty : element.Rect;
		}

		private Rectangle GetTextArea()
		{
			GroupUIElement groupElement = this.UIElement;

			if (null == groupElement)
				return Rectangle.Empty;

			UIElement element = groupElement.GetDescendant(typeof(TextUIElement));

			return element == null ? Rectangle.Empty : element.Rect;
		}

		#region INotificationBadgeProvider Members

		Infragistics.Win.AppStyling.ComponentRole Infragistics.Win.Notifications.INotificationBadgeProvider.ComponentRole
		{
			get 
			{ 
				UltraExplorerBar explorerBar = this.ExplorerBar;
				return explorerBar != null
					? explorerBar.ComponentRole
					: null;
			}
		}

		Rectangle Infragistics.Win.Notifications.INotificationBadgeProvider.GetNotificationBadgeBounds()
		{
			return this.GetNotificationBadgeBounds();
		}

		Infragistics.Win.Notifications.INotificationBadgeSettingsOwner Infragistics.Win.Notifications.INotificationBadgeProvider.NotificationBadgeOwner
		{
			get { return this.Settings; }
		}

		string Infragistics.Win.Notifications.INotificationBadgeProvider.NotificationBadgeText
		{
			get { return this.NotificationBadgeText; }
		}

		Infragistics.Win.Notifications.NotificationBadgeSettingsResolved Infragistics.Win.Notifications.INotificationBadgeProvider.NotificationBadgeSettingsResolved
		{
			get { return this.SettingsResolved.NotificationBadgeSettingsResolved; }
		}

		#endregion //INotificationBadgeProvider Members

		#endregion //Notifications

		#endregion //Public Methods

		#region Internal Methods

		#region Uia

		#region GroupUiaProviderStub

		internal GroupUiaProviderStub GetUiaProviderStub()
		{
			return this.GetUiaProviderStub(true);
		}

		internal GroupUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
		{
			// Verify whether the current UiaProviderStub is the one that's correct
			// for this group.
			//
			this.VerifyGroupUiaProviderStub();

			// The non-short-circuit '&' is used here, but both operands are plain booleans with no
			// side effects, so the result is the same as '&&'. The stub is created at most once
			// and then reused until VerifyGroupUiaProviderStub clears it.
			if (this.groupUiaProviderStub == null & createIfNeeded)
				this.groupUiaProviderStub = new GroupUiaProviderStub(this);

			return this.groupUiaProviderStub;
		}

		#endregion // GroupUiaProviderStub

		#region SelectedGroupHeaderUiaProviderStub

		internal SelectedGroupHeaderUiaProviderStub GetSelectedGroupHeaderUiaProviderStub()
		{
			return this.GetSelectedGroupHeaderUiaProviderStub(true);
		}

		internal SelectedGroupHeaderUiaProviderStub GetSelectedGroupHeaderUiaProviderStub(bool createIfNeeded)
		{
			if (this.selectedGroupHeaderUiaProviderStub == null & createIfNeeded)
				this.selectedGroupHeaderUiaProviderStub = new SelectedGroupHeaderUiaProviderStub(this);

			return this.selectedGroupHeaderUiaProviderStub;
		}

		#endregion // SelectedGroupHeaderUiaProviderStub

		#region GroupExpansionIndicatorUiaProviderStub

		internal GroupExpansionIndicatorUiaProviderStub GetGroupExpansionIndicatorUiaProviderStub()
		{
			return this.GetGroupExpansionIndicatorUiaProviderStub(true);
		}

		internal GroupExpansionIndicatorUiaProviderStub GetGroupExpansionIndicatorUiaProviderStub(bool createIfNeeded)
		{
			if (this.groupExpansionIndicatorUiaProviderStub == null & createIfNeeded)
				this.groupExpansionIndicatorUiaProviderStub = new GroupExpansionIndicatorUiaProviderStub(this);

			return this.groupExpansionIndicatorUiaProviderStub;
		}

		#endregion // GroupExpansionIndicatorUiaProviderStub

		#region GroupExpansionButtonUiaProviderStub

		internal GroupExpansionButtonUiaProviderStub GetGroupExpansionButtonUiaProviderStub()
		{
			return this.GetGroupExpansionButtonUiaProviderStub(true);
		}

		internal GroupExpansionButtonUiaProviderStub GetGroupExpansionButtonUiaProviderStub(bool createIfNeeded)
		{
			if (this.groupExpansionButtonUiaProviderStub == null & createIfNeeded)
				this.groupExpansionButtonUiaProviderStub = new GroupExpansionButtonUiaProviderStub(this);

			return this.groupExpansionButtonUiaProviderStub;
		}

		#endregion // GroupButtonUiaProviderStub
         
		#region GroupNavigationOverflowButtonUiaProviderStub

		internal GroupNavigationOverflowButtonUiaProviderStub GetNavigationOverflowButtonUiaProviderStub(UltraExplorerBar.NavigationOverflowButtonAreaUiaProviderStub parentStub)
		{
			return this.GetNavigationOverflowButtonUiaProviderStub(true, parentStub);
		}

		internal GroupNavigationOverflowButtonUiaProviderStub GetNavigationOverflowButtonUiaProviderStub(bool createIfNeeded, UltraExplorerBar.NavigationOverflowButtonAreaUiaProviderStub parentStub)
		{
			// The parent stub is captured only on first creation. Later calls that pass a
			// different parentStub get back the stub built with the original parent.
			if (this.groupNavigationOverflowButtonUiaProviderStub == null & createIfNeeded)
				this.groupNavigationOverflowButtonUiaProviderStub = new GroupNavigationOverflowButtonUiaProviderStub(this, parentStub);

			return this.groupNavigationOverflowButtonUiaProviderStub;
		}

		#endregion //GroupNavigationOverflowButtonUiaProviderStub 

		#region GroupFlyoutUiaProviderStub

		internal GroupFlyoutUiaProviderStub GetGroupFlyoutUiaProviderStub()
		{
			return this.GetGroupFlyoutUiaProviderStub(true);
		}

		internal GroupFlyoutUiaProviderStub GetGroupFlyoutUiaProviderStub(bool createIfNeeded)
		{
			if (this.groupFlyoutUiaProviderStub == null & createIfNeeded)
				this.groupFlyoutUiaProviderStub = new GroupFlyoutUiaProviderStub(this.ExplorerBar.SelectedGroup);

			return this.groupFlyoutUiaProviderStub;
		}

		#endregion // GroupFlyoutUiaProviderStub

		#region VerifyGroupUiaProviderStub

		private void VerifyGroupUiaProviderStub()
		{
			if (null == this.groupUiaProviderStub)
				return;

			// The stub is dropped when its automation ID no longer matches this group's current
			// index. Reordering groups changes the index, and without this check the stub would
			// keep reporting the old position, so a fresh one is built on the next request.
			if (GROUP_PREFIX + this.Index.ToString() != this.groupUiaProviderStub.GetAutomationIDInternal())
				this.groupUiaProviderStub = null;
		}

		#endregion // VerifyGroupUiaProviderStub

		#endregion // Uia

		#endregion //Internal Methods
		#endregion //Methods
	}
	#endregion // UltraExplorerBarGroup Class
}
