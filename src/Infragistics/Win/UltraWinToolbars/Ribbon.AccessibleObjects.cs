using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win;
using Infragistics.Win.Notifications;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ISerializable>Ribbon
	public partial class Ribbon : 
		Infragistics.Shared.SubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback, 
		IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
	{
		#region RibbonMetrics Class

		internal partial class RibbonMetrics
		{
			#region Constants

			internal static readonly Size ApplicationMenuButtonSize = new Size(43, 43);

			#endregion //Constants

			#region Internal Methods

			internal void OnToolsChanged(Infragistics.Shared.PropChangeInfo pci)
			{
				UltraToolbarsManager toolbarManager = this.ribbon.ToolbarsManager;
				// The QAT size is dirtied only when the manager's tool layout version differs from
				// the one cached here. This avoids repeated relayouts for the same version.
				if (toolbarManager != null && toolbarManager.ToolLayoutVersion != this.toolsLayoutVersion)
				{
					this.Dirty(RibbonMetricsFlags.QatSizeChanged);
				}
			}

			/// <summary>
			/// Resets the cached width of the application menu button when using scenic mode.
			/// </summary>
			internal void ResetCachedScenicApplicationMenuButtonWidth()
			{
				// -1 marks the width as not yet computed. The max tab area size is cleared too,
				// because it depends on that width and must be recomputed with it.
				this.cachedScenicApplicationMenuButtonWidth = -1;

				this.maxAvailableTabAreaSize = Size.Empty;
			}

			#endregion //Internal Methods

			#region Private Methods

			/// <summary>
			/// Clearing the font forces the next access to rebuild it from the current system
			/// settings, after a theme or preference change.
			/// </summary>
			private void SystemEvents_UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
			{
				// Clear the cached font when a theme is changed.
				//
				this.captionFont = null;
			}

			#endregion //Private Methods
		}

		#endregion // RibbonMetrics Class
		#region RibbonAccessibleObject Class

		/// <summary>
		/// Represents an accessible object for the whole ribbon.
		/// </summary>
		public class RibbonAccessibleObject : AccessibleObjectWrapper
		{
			private Ribbon ribbon;

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			public RibbonAccessibleObject(Ribbon ribbon)
			{
				this.ribbon = ribbon;
			}

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					// A ribbon without a UI element reports empty bounds rather than throwing.
					UIElement ribbonElement = this.ribbon.UIElement;

					if (ribbonElement == null)
						return System.Drawing.Rectangle.Empty;

					// The element rect is relative to its own control, so it is mapped to screen
					// through that control.
					return ribbonElement.Control.RectangleToScreen(ribbonElement.Rect);
				}
			}
			#endregion //Bounds

			#region Description

			/// <summary>
			/// Gets the description of an object's visual appearance to the user.
			/// </summary>
			/// <value>The description of the object's visual appearance.</value>
			public override string Description
			{
				get
				{
					return this.ribbon.AccessibleDescription;
				}
			}

			#endregion // Description

			#region GetChild

			/// <summary>
			/// Retrieves a specified child object.
			/// </summary>
			/// <param name="index">Child object to retrieve.</param>
			/// <returns>Specified accessible child object.</returns>
			public override AccessibleObject GetChild(int index)
			{
				switch (index)
				{
                    case 0:
                        return this.ribbon.QuickAccessToolbar.AccessibilityObject;
                    
                    case 1:
                        return this.ribbon.QuickAccessToolbar.QuickCustomizeTool.AccessibilityObject;


                    case 2:
						return this.ribbon.RibbonCaptionAreaAccessibilityObject;

					case 3:
						return this.ribbon.RibbonCaptionMinimizeButtonAccessibilityObject;

					case 4:
						return this.ribbon.RibbonCaptionMaximizeButtonAccessibilityObject;

					case 5:
						return this.ribbon.RibbonCaptionCloseButtonAccessibilityObject;

					case 6:
						return this.ribbon.RibbonTabItemAreaAccessibilityObject;

					case 7:
						return this.ribbon.TabItemToolbar.AccessibilityObject;

					case 8:
						return this.ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;

					case 9:
						return this.ribbon.RibbonGroupAreaAccessibilityObject;

					case 10:
						// The toolbars manager provides the object that currently has the focus.
						//
						return this.ribbon.ToolbarsManager.GetFocusedAccessibleObject();

					default:
						return null;
				}
			}
			#endregion // GetChild
			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// Indexes 0 to 9 are counted. GetChild also answers index 10, with the object the
				// toolbars manager reports as focused.
				return 10;
			}
			#endregion //GetChildCount
			#region GetFocused

			/// <summary>
			/// Retrieves an object that represents the child object that has the keyboard focus. 
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that represents the child object with the keyboard focus.</returns>
			public override AccessibleObject GetFocused()
			{
				return this.Ribbon.ToolbarsManager.GetFocusedAccessibleObject();
			}
			#endregion //GetFocused

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				// Automation calls are marshalled to the container the manager is docked in.
				// Without a manager, there is no marshalling control.
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					// An explicitly set name takes priority. The localized default is used only
					// when the base name is null or empty.
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					return Shared.SR.GetString("AccessibleName_Ribbon");
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);

					case AccessibleNavigation.LastChild:
						// With a count of 10, this asks for child 8, the application menu button.
						int childCount = this.GetChildCount() - 2;
						return this.GetChild(childCount);
				}
				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get
				{
					Control container = this.ribbon.RibbonContainer;
					return container == null ? null : container.AccessibilityObject;
				}
			}
			#endregion // Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.PropertyPage"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PropertyPage;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					// Invisible is the only state reported. It follows the ribbon's resolved
					// visibility, not whether an element exists.
					if (!this.ribbon.VisibleResolved)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}
			#endregion // State

			#region Ribbon

			/// <summary>Returns the ribbon.</summary>
			public Ribbon Ribbon { get { return this.ribbon; } }

			#endregion // Ribbon
		}

		#endregion // RibbonAccessibleObject Class

		#region RibbonCaptionAreaAccessibleObject Class

		/// <summary>
		/// Accessible object representing the ribbon caption area.
		/// </summary>
		public class RibbonCaptionAreaAccessibleObject : AccessibleObjectWrapper
		{
			private Ribbon ribbon;

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonCaptionAreaAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			public RibbonCaptionAreaAccessibleObject(Ribbon ribbon)
			{
				this.ribbon = ribbon;
			}

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					System.Drawing.Rectangle result = Rectangle.Empty;

					RibbonCaptionAreaUIElement element = this.RibbonCaptionAreaUIElement;

					// Use the cached last known caption area bounds
					if (element != null)
						result = element.captionAreaRectIncludingContextualTabGroups;

					Control container = this.ribbon.RibbonContainer;
					return container == null ? Rectangle.Empty : container.RectangleToScreen(result);
				}
			}
			#endregion // Bounds

			#region GetChild

			/// <summary>
			/// Retrieves a specified child object.
			/// </summary>
			/// <param name="index">Child object to retrieve.</param>
			/// <returns>Specified accessible child object.</returns>
			public override AccessibleObject GetChild(int index)
			{
                // Children map one to one to contextual tab groups by index. An index outside
                // ContextualTabGroups is not guarded here.
                return ribbon.ContextualTabGroups[index].ContextualTabGroupAccessibilityObject;
			}
			#endregion // GetChild

			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				return this.ribbon.contextualTabGroups.Count;
			}
			#endregion // GetChildCount

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					return Shared.SR.GetString("AccessibleName_RibbonCaption");
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate
			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						// Sibling navigation is delegated to the ribbon, which knows the order of
						// its top-level parts.
						return this.ribbon.Navigate(RibbonAccessibleChildItem.RibbonCaption, navdir);

					case AccessibleNavigation.FirstChild:
						// With no contextual tab groups, there is no first or last child.
						if (this.ribbon.ContextualTabGroups.Count == 0)
							return null;
						return this.ribbon.ContextualTabGroups[0].ContextualTabGroupAccessibilityObject;

					case AccessibleNavigation.LastChild:
						int lastIndex = this.ribbon.ContextualTabGroups.Count - 1;
						if (lastIndex < 0)
							return null;
						return this.ribbon.ContextualTabGroups[lastIndex].ContextualTabGroupAccessibilityObject;
				}
				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.ribbon.AccessibilityObject; }
			}
			#endregion // Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.TitleBar"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.TitleBar;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if (this.RibbonCaptionAreaUIElement == null)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}
			#endregion // State

			#region Value

			/// <summary>
			/// Gets or sets the value of an accessible object.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Value property.</p>
			/// </remarks>
			/// <value>The value of an accessible object.</value>
			public override string Value
			{
				get
				{
					string value = base.Value;

					if (value != null && value.Length > 0)
						return value;

					// With no explicit value, the caption reports the hosting form's text. It
					// stays null or empty when the manager is not docked in a Form.
					Form form =  this.ribbon.ToolbarsManager.DockWithinContainer as Form;

					if (form == null)
						return value;

					return form.Text;
				}

				set
				{
					base.Value = value;
				}
			}
			#endregion // Value

			#region RibbonCaptionAreaUIElement

			private RibbonCaptionAreaUIElement RibbonCaptionAreaUIElement
			{
				get
				{
                    return this.ribbon.GetRibbonElement(typeof(RibbonCaptionAreaUIElement)) as RibbonCaptionAreaUIElement;
				}
			}
			#endregion // RibbonCaptionAreaUIElement
		}

		#endregion // RibbonCaptionAreaAccessibleObject Class

		#region RibbonCaptionButtonAccessibleObject Class

		/// <summary>
		/// Represents one of the <see cref="RibbonCaptionButtonAccessibleObject"/>.
		/// </summary>
		public class RibbonCaptionButtonAccessibleObject : AccessibleObjectWrapper
		{
			#region Constants

			/// <summary>
			/// This must differ from every SC_ value, since buttonType holds either it or a Win32
			/// system command ID. ButtonId relies on those values never overlapping.
			/// </summary>
			private const int RibbonDisplayOptionsButtonType = 1;
			private const int SC_MINIMIZE = 0xF020;
			private const int SC_MAXIMIZE = 0xF030;
			private const int SC_CLOSE = 0xF060;
			private const int SC_CONTEXTHELP = 0xF180;

			#endregion // Constants

			#region Member Variables

			private Ribbon ribbon;
			private int buttonType;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonCaptionButtonAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			/// <param name="buttonType">Type of the button.</param>
			public RibbonCaptionButtonAccessibleObject(Ribbon ribbon, int buttonType)
			{
				this.ribbon = ribbon;
				this.buttonType = buttonType;
			}

			#endregion // Constructor

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					System.Drawing.Rectangle result = Rectangle.Empty;

					RibbonCaptionButtonUIElement element = this.RibbonCaptionButtonUIElement;

					// With no caption button element, result stays empty and maps to the
					// container's origin with zero size.
					if (element != null)
						result = element.Rect;

					Control container = this.ribbon.RibbonContainer;
					return container == null ? Rectangle.Empty : container.RectangleToScreen(result);
				}
			}
			#endregion // Bounds

			#region DefaultAction

			/// <summary>
			/// Gets a string that describes the default action of the object.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the DefaultAction property.</p>
			/// </remarks>
			/// <returns>
			/// A description of the default action for an object.
			/// </returns>
			public override string DefaultAction
			{
				get
				{
					return Shared.SR.GetString("DefaultAction_RibbonCaptionButton");
				}
			}
			#endregion // DefaultAction

			#region DoDefaultAction

			/// <summary>
			/// Performs the object's default action.
			/// </summary>
			public override void DoDefaultAction()
			{
				// ButtonId is resolved at call time, so invoking the maximize slot on a maximized
				// form acts as Restore.
				this.ribbon.OnFormCaptionButtonClicked(this.ButtonId);
			}
			#endregion // DoDefaultAction

			#region GetMarshallingControl

			/// <summary>
			/// Returns the <see cref="Control"/> that should be used during marshalling of requests. This can override the base implementation
			/// if necessary.
			/// </summary>
			/// <returns>The <see cref="Control"/> object that is used during marshalling.</returns>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}
			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					switch (this.ButtonId)
					{
						case SystemButtonId.Minimize:
							name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonMinimize");
							break;

						case SystemButtonId.Maximize:
							name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonMaximize");
							break;

						case SystemButtonId.Restore:
							// Both the minimize and maximize slots can resolve to Restore. The
							// original slot decides which restore name is read, so a maximized
							// form's maximize slot gets the "RestoreDown" text.
							switch ( this.buttonType )
							{
								case SC_MINIMIZE:
									name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonRestoreUp");
									break;
								case SC_MAXIMIZE:
									name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonRestoreDown");
									break;
							}
							break;

						case SystemButtonId.Close:
							name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonClose");
							break;

						case SystemButtonId.RibbonDisplayOptions:
							name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonDisplayOptions");
							break;

						case SystemButtonId.ContextHelp:
							name = Shared.SR.GetString("AccessibleName_RibbonCaptionButtonContextHelp");
							break;
					}

					return name;
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						switch (this.buttonType)
						{
							case SC_MINIMIZE:
								return this.ribbon.Navigate(RibbonAccessibleChildItem.MinimizeButton, navdir);

							case SC_MAXIMIZE:
								return this.ribbon.Navigate(RibbonAccessibleChildItem.MaximizeButton, navdir);

							case SC_CLOSE:
								return this.ribbon.Navigate(RibbonAccessibleChildItem.CloseButton, navdir);
						}
						break;

					// Caption buttons are leaves.
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						return null;
				}
				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.ribbon.AccessibilityObject; }
			}
			#endregion // Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.PushButton"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PushButton;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					RibbonCaptionButtonUIElement element = this.RibbonCaptionButtonUIElement;

					if (element == null)
					{
						// A missing element means the button is not shown. An existing but
						// disabled element is reported as Unavailable instead.
						state |= AccessibleStates.Invisible;
					}
					else if (!element.Enabled)
					{
						state |= AccessibleStates.Unavailable;
					}

					return state;
				}
			}
			#endregion // State

			#region RibbonCaptionButtonUIElement

			private RibbonCaptionButtonUIElement RibbonCaptionButtonUIElement
			{
				get
				{
					return this.ribbon.GetRibbonElement(typeof(RibbonCaptionButtonUIElement), this.ButtonId) as RibbonCaptionButtonUIElement;
				}
			}
			#endregion // RibbonCaptionButtonUIElement

			#region ButtonId

			internal SystemButtonId ButtonId
			{
				get
				{
					switch (this.buttonType)
					{
						case RibbonDisplayOptionsButtonType: 
							return SystemButtonId.RibbonDisplayOptions;

						case SC_MINIMIZE:
							// The minimize slot reports Restore while the form is minimized, and
							// the maximize slot reports Restore while it is maximized. Callers
							// must not assume the ID matches the slot.
							return this.FormWindowState == FormWindowState.Minimized ? SystemButtonId.Restore : SystemButtonId.Minimize;

						case SC_MAXIMIZE:
							return this.FormWindowState == FormWindowState.Maximized ? SystemButtonId.Restore : SystemButtonId.Maximize;

						case SC_CLOSE:
							return SystemButtonId.Close;

						case SC_CONTEXTHELP:
							return SystemButtonId.ContextHelp;
					}

					// A buttonType outside the known constants resolves to SystemButtonId value 0,
					// so Name falls through every case and returns null.
					return 0;
				}
			} 
			#endregion // ButtonId

			#region ToolbarsManager

			private UltraToolbarsManager ToolbarsManager
			{
				get { return this.ribbon.ToolbarsManager; }
			} 
			#endregion // ToolbarsManager

			#region Form

			private Form Form
			{
				get
				{
					UltraToolbarsManager tbm = this.ToolbarsManager;
                    // Null when there is no manager or when it is docked in something other than a
                    // Form.
                    return tbm != null ? this.ToolbarsManager.DockWithinContainer as Form : null;

                }
			} 
			#endregion // Form

			#region FormWindowState

			private FormWindowState FormWindowState
			{
				get
				{
					Form form = this.Form;
					// Without a form, the window state is treated as Normal, so the min/max slots
					// resolve to Minimize and Maximize.
					return form != null ? form.WindowState : FormWindowState.Normal;
				}
			}
			#endregion // FormWindowState
		}

		#endregion // RibbonCaptionButtonAccessibleObject Class

		#region RibbonTabItemAreaAccessibleObject Class

		/// <summary>
		/// Represents the tab item area of the ribbon.
		/// </summary>
		public class RibbonTabItemAreaAccessibleObject : AccessibleObjectWrapper
		{
			private Ribbon ribbon;

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonTabItemAreaAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			public RibbonTabItemAreaAccessibleObject(Ribbon ribbon)
			{
				this.ribbon = ribbon;
			}

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					System.Drawing.Rectangle result = Rectangle.Empty;

					RibbonTabItemAreaUIElement element = this.RibbonTabItemAreaUIElement;

					if (element != null)
						result = element.Rect;

					Control container = this.ribbon.RibbonContainer;
					return container == null ? Rectangle.Empty : container.RectangleToScreen(result);
				}
			}
			#endregion // Bounds

			#region GetChild

			/// <summary>
			/// Retrieves a specified child object.
			/// </summary>
			/// <param name="index">Child object to retrieve.</param>
			/// <returns>Specified accessible child object.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Children are all visible tabs in order, then the left pager button, then the
				// right one. For example, with 3 visible tabs, indexes 0-2 are tabs, 3 is left, 4
				// is right, and anything else is null.
				int tabsCount = this.ribbon.Tabs.VisibleTabs.Count;

				if (index < tabsCount)
				{
					ITabItem tab = this.ribbon.Tabs.VisibleTabs[index] as ITabItem;
					return tab.AccessibilityObject;
				}

				index -= tabsCount;

				if (index == 0)
					return this.ribbon.RibbonTabPagerButtonLeftAccessibilityObject;

				index --;

				if (index == 0)
					return this.ribbon.RibbonTabPagerButtonRightAccessibilityObject;

				return null;
			}
			#endregion // GetChild

			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				int count = 0;
				count += this.ribbon.Tabs.VisibleTabs.Count;
				// Both pager buttons are always counted, even when they are not shown. Their State
				// reports Invisible instead.
				count += 2;

				return count;
			}
			#endregion // GetChildCount

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					// The localized default is used only when no name was set explicitly.
					name = Shared.SR.GetString("AccessibleName_RibbonTabs");

					return name;
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate
			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						// Sibling navigation is delegated to the ribbon so the tab area stays in
						// the ribbon's overall order.
						return this.ribbon.Navigate(RibbonAccessibleChildItem.RibbonTabItemArea, navdir);

					case AccessibleNavigation.FirstChild:
						return this.GetChild(0);

					case AccessibleNavigation.LastChild:
						int childCount = this.GetChildCount() - 1;
						return this.GetChild(childCount);
				}
				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.ribbon.AccessibilityObject; }
			}
			#endregion // Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.PageTabList"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PageTabList;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if (this.RibbonTabItemAreaUIElement == null)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}
			#endregion // State

			#region RibbonTabItemAreaUIElement

			private RibbonTabItemAreaUIElement RibbonTabItemAreaUIElement
			{
				get
				{
					return this.ribbon.GetRibbonElement(typeof(RibbonTabItemAreaUIElement)) as RibbonTabItemAreaUIElement;
				}
			}
			#endregion // RibbonTabItemAreaUIElement
		}

		#endregion // RibbonTabItemAreaAccessibleObject Class

		#region RibbonPagerButtonAccessibleObject Class

		/// <summary>
		/// Represents the pager button
		/// </summary>
		public abstract class RibbonPagerButtonAccessibleObject : AccessibleObjectWrapper
		{
			#region Member Variables

			private Ribbon ribbon;
			/// <summary>
			/// Left is only the field default. The constructor always overwrites it.
			/// </summary>
			private ScrollButton scrollButton = ScrollButton.Left;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonPagerButtonAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			/// <param name="scrollButton">The scroll button.</param>
			public RibbonPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
			{
				this.ribbon = ribbon;
				this.scrollButton = scrollButton;
			}
			#endregion // Constructor

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					System.Drawing.Rectangle result = Rectangle.Empty;

					RibbonPagerButtonUIElement element = this.RibbonPagerButtonUIElement;

					// A found element is converted through its own control. The ribbon container
					// is used only for the empty fallback, because the element may come from the
					// toolbars manager rather than the ribbon container.
					if (element != null)
					{
						result = element.Rect;
						result = element.Control.RectangleToScreen(result);
					}
					else
					{
						Control container = this.Ribbon.RibbonContainer;
						return container == null ? Rectangle.Empty : container.RectangleToScreen(result);
					}

					return result;
				}
			}
			#endregion // Bounds

			#region DefaultAction

			/// <summary>
			/// Gets a string that describes the default action of the object.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the DefaultAction property.</p>
			/// </remarks>
			/// <returns>
			/// A description of the default action for an object.
			/// </returns>
			public override string DefaultAction
			{
				get
				{
					return Shared.SR.GetString("DefaultAction_RibbonPagerButton");
				}
			}

			#endregion // DefaultAction

			#region Description

			/// <summary>
			/// Gets the description of an object's visual appearance to the user.
			/// </summary>
			/// <value>The description of the object's visual appearance.</value>
			public override string Description
			{
				get
				{
					// Only Left and Right have specific text. Any other scroll value falls back to
					// the base description.
					switch (this.scrollButton)
					{
						case ScrollButton.Left:
							return Shared.SR.GetString("AccessibleDescription_RibbonPagerButtonLeft");

						case ScrollButton.Right:
							return Shared.SR.GetString("AccessibleDescription_RibbonPagerButtonRight");
					}

					return base.Description;
				}
			}
			#endregion // Description

			#region DoDefaultAction

			/// <summary>
			/// Performs the object's default action.
			/// </summary>
			public override void DoDefaultAction()
			{
				// The click is routed through the parent pager area. With no element or no pager
				// area parent, nothing happens.
				RibbonPagerButtonUIElement element = this.RibbonPagerButtonUIElement;

				if (element == null)
					return;

				RibbonPagerAreaUIElement pagerElement = element.Parent as RibbonPagerAreaUIElement;

				if (pagerElement == null)
					return;

				pagerElement.ProcessScrollButtonClick(this.RibbonPagerButtonUIElement);
			}
			#endregion // DoDefaultAction

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					switch (this.scrollButton)
					{
						case ScrollButton.Left:
							name = Shared.SR.GetString("AccessibleName_RibbonPagerButtonLeft");
							break;

						case ScrollButton.Right:
							name = Shared.SR.GetString("AccessibleName_RibbonPagerButtonRight");
							break;
					}

					return name;
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name
            
			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.PushButton"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PushButton;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if (this.RibbonPagerButtonUIElement == null)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}
			#endregion // State

			#region Ribbon

			/// <summary>
			/// Gets a reference to the ribbon associated with this instance.
			/// </summary>
			public Ribbon Ribbon { get { return this.ribbon; } }

			#endregion // Ribbon

			#region ScrollButton

			/// <summary>
			/// Gets a reference to the scroll button associated with this instance (left or right)
			/// </summary>
			public ScrollButton ScrollButton { get { return this.scrollButton; } }

			#endregion // ScrollButton

			#region RibbonPagerButtonUIElement

			protected abstract RibbonPagerButtonUIElement RibbonPagerButtonUIElement { get; }

			#endregion // RibbonPagerButtonUIElement
		}

		#endregion // RibbonPagerButtonAccessibleObject Class

		#region RibbonTabPagerButtonAccessibleObject Class

		/// <summary>
		/// Represents the pager button
		/// </summary>
		public class RibbonTabPagerButtonAccessibleObject : RibbonPagerButtonAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonTabPagerButtonAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			/// <param name="scrollButton">The scroll button.</param>
			public RibbonTabPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
				: base(ribbon, scrollButton)
			{
			}
			#endregion // Constructor

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						// The left pager's previous sibling is the last visible tab. The right
						// pager's is the left pager. With no visible tabs, there is no previous
						// sibling.
						switch (this.ScrollButton)
						{
							case ScrollButton.Left:
								int lastTabIndex = this.Ribbon.Tabs.VisibleTabs.Count - 1;

								if (lastTabIndex < 0)
									return null;

								ITabItem tab = this.Ribbon.Tabs.VisibleTabs[lastTabIndex] as ITabItem;

								if (tab == null)
									return null;

								return tab.AccessibilityObject;

							case ScrollButton.Right:
								return this.Ribbon.RibbonTabPagerButtonLeftAccessibilityObject;
						}
						break;

					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
						// Only the left pager has a next sibling, the right pager. The right pager
						// returns null, ending the chain.
						switch (this.ScrollButton)
						{
							case ScrollButton.Left:
								return this.Ribbon.RibbonTabPagerButtonRightAccessibilityObject;
						}
						break;
				}

				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.Ribbon.RibbonTabItemAreaAccessibilityObject; }
			}
			#endregion // Parent

			#region RibbonPagerButtonUIElement

			protected override RibbonPagerButtonUIElement RibbonPagerButtonUIElement
			{
				get
				{
					RibbonTabAreaUIElement tabAreaElement = this.Ribbon.GetRibbonElement(typeof(RibbonTabAreaUIElement)) as RibbonTabAreaUIElement;
					// The pager button is found by scroll direction under the tab area element. It
					// is null while that area is not laid out.
					return tabAreaElement == null ? null : tabAreaElement.GetDescendant(typeof(RibbonPagerButtonUIElement), this.ScrollButton) as RibbonPagerButtonUIElement;
				}
			}
			#endregion // RibbonPagerButtonUIElement
		}
		#endregion // RibbonTabPagerButtonAccessibleObject Class

		#region RibbonGroupAreaPagerButtonAccessibleObject Class

		/// <summary>
		/// Represents the pager button
		/// </summary>
		public class RibbonGroupAreaPagerButtonAccessibleObject : RibbonPagerButtonAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonGroupAreaPagerButtonAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			/// <param name="scrollButton">The scroll button.</param>
			public RibbonGroupAreaPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
				: base(ribbon, scrollButton)
			{
			}
			#endregion // Constructor

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						// This mirrors the tab pager. Going back from the left pager lands on the
						// selected tab's last group, or its collapsed button. With no selected tab
						// or no groups, the result is null.
						switch (this.ScrollButton)
						{
							case ScrollButton.Left:
								if (this.Ribbon.SelectedTab == null)
									return null;

								int lastGroupIndex = this.Ribbon.SelectedTab.Groups.Count - 1;

								if (lastGroupIndex < 0)
									return null;

								RibbonGroup group = this.Ribbon.SelectedTab.Groups[lastGroupIndex];

								if (group.Layout.IsCollapsed)
									return group.RibbonGroupButtonAccessiblilityObject;

								return group.RibbonGroupAccessiblilityObject;

							case ScrollButton.Right:
								return this.Ribbon.RibbonGroupAreaPagerButtonLeftAccessibilityObject;
						}
						break;

					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
						switch (this.ScrollButton)
						{
							case ScrollButton.Left:
								return this.Ribbon.RibbonGroupAreaPagerButtonRightAccessibilityObject;
						}
						break;
				}

				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.Ribbon.RibbonGroupAreaAccessibilityObject; }
			}
			#endregion // Parent

			#region RibbonTabPageUIElement

			private RibbonTabPageUIElement RibbonTabPageUIElement
			{
				get
				{
					// In the legacy minimized state, the tab page exists only while it is shown.
					// It is then fetched from the toolbars manager by the selected tab, and is
					// null when hidden.
					if (!this.Ribbon.IsMinimized_Legacy)
						return this.Ribbon.GetRibbonElement(typeof(RibbonTabPageUIElement)) as RibbonTabPageUIElement;

                    return this.Ribbon.IsTabPageInView && this.Ribbon.ToolbarsManager != null 
                        ? this.Ribbon.ToolbarsManager.GetUIElement(typeof(RibbonTabPageUIElement), this.Ribbon.SelectedTab) as RibbonTabPageUIElement
                        : null;
				}
			}
			#endregion // RibbonTabPageUIElement

			#region RibbonPagerButtonUIElement

			protected override RibbonPagerButtonUIElement RibbonPagerButtonUIElement
			{
				get
				{
					RibbonTabPageUIElement pageElement = this.RibbonTabPageUIElement;
					// The pager button is found by scroll direction under the current tab page
					// element.
					return pageElement == null ? null : pageElement.GetDescendant(typeof(RibbonPagerButtonUIElement), this.ScrollButton) as RibbonPagerButtonUIElement;
				}
			}
			#endregion // RibbonPagerButtonUIElement
		}
		#endregion // RibbonGroupAreaPagerButtonAccessibleObject Class

		#region RibbonGroupAreaAccessibleObject Class

		/// <summary>
		/// Represents the group area of the ribbon.
		/// </summary>
		public class RibbonGroupAreaAccessibleObject : AccessibleObjectWrapper
		{
			private Ribbon ribbon;

			/// <summary>
			/// Initializes a new instance of the <see cref="RibbonGroupAreaAccessibleObject"/> class.
			/// </summary>
			/// <param name="ribbon">The ribbon.</param>
			public RibbonGroupAreaAccessibleObject(Ribbon ribbon)
			{
				this.ribbon = ribbon;
			}

			#region Bounds

			/// <summary>
			/// Gets the coordinates of the accessible object relative to the upper-left corner of the screen.
			/// </summary>
			/// <value>The Coordinates of the accessible object relative to the upper-left corner of the screen.</value>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					System.Drawing.Rectangle result = Rectangle.Empty;

					RibbonTabPageUIElement element = this.RibbonTabPageUIElement;

					if (element != null)
					{
						// Converts through the page element's own control for the same reason as
						// the pager bounds. In the legacy minimized state, the page is fetched
						// from the toolbars manager.
						result = element.Rect;
						result = element.Control.RectangleToScreen(result);
					}
					else
					{
						Control container = this.ribbon.RibbonContainer;
						return container == null ? Rectangle.Empty : container.RectangleToScreen(result);
					}

					return result;
				}
			}
			#endregion // Bounds

			#region GetChild

			/// <summary>
			/// Retrieves a specified child object.
			/// </summary>
			/// <param name="index">Child object to retrieve.</param>
			/// <returns>Specified accessible child object.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Children are the selected tab's groups, then the left and right pager buttons.
				// With no selected tab, index 0 is the left pager and 1 the right, matching the
				// count of 2.
				if (this.ribbon.SelectedTab != null)
				{
					int groupCount = this.ribbon.SelectedTab.Groups.Count;

					if (index < groupCount)
					{
						RibbonGroup group = this.ribbon.SelectedTab.Groups[index];

						// A collapsed group is exposed through its dropdown button object rather
						// than the group object. Navigate on the group pager follows the same
						// rule, so the two stay consistent.
						if (group.Layout.IsCollapsed)
							return group.RibbonGroupButtonAccessiblilityObject;

						return group.RibbonGroupAccessiblilityObject;
					}

					index -= groupCount;
				}

				if (index == 0)
					return this.ribbon.RibbonGroupAreaPagerButtonLeftAccessibilityObject;

				index --;

				if (index == 0)
					return this.ribbon.RibbonGroupAreaPagerButtonRightAccessibilityObject;

				return null;
			}
			#endregion // GetChild

			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				int count = 0;

				// The count must stay in step with GetChild. Groups are counted only when a tab is
				// selected, plus the two pager buttons.
				if (this.ribbon.SelectedTab != null)
					count += this.ribbon.SelectedTab.Groups.Count;

				count += 2;

				return count;
			}
			#endregion // GetChildCount

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region Name

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			/// <remarks>
			/// <p class="body">By default, returns the base AccessibleObject implementation of the Name property.</p>
			/// </remarks>
			/// <value>The object name.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					// With no explicit name, the group area is named after the selected tab's
					// caption. The generic text is used only when no tab is selected.
					if (this.ribbon.SelectedTab != null)
						return this.ribbon.SelectedTab.Caption;

					return Shared.SR.GetString("AccessibleName_RibbonGroupArea");
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>Accessible object that represents the requested navigation destination.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
						// The group area is registered with the ribbon as the lower ribbon for
						// sibling navigation.
						return this.ribbon.Navigate(RibbonAccessibleChildItem.LowerRibbon, navdir);

					case AccessibleNavigation.FirstChild:
						return this.GetChild(0);

					case AccessibleNavigation.LastChild:
						int childCount = this.GetChildCount() - 1;
						return this.GetChild(childCount);
				}

				return null;
			}
			#endregion // Navigate

			#region Parent

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that provides information about the container or 
			/// other element in which an accessible object resides.</value>
			public override AccessibleObject Parent
			{
				get { return this.ribbon.AccessibilityObject; }
			}
			#endregion // Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>Always returns <see cref="AccessibleRole.PropertyPage"/>.</value>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PropertyPage;
				}
			}
			#endregion // Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			/// <value>one of the <see cref="AccessibleStates"/> values, or an OR combination of values.</value>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if (this.RibbonTabPageUIElement == null)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}
			#endregion // State

			#region RibbonTabPageUIElement

			private RibbonTabPageUIElement RibbonTabPageUIElement
			{
				get
				{
					// Same lookup as the group pager button. The legacy minimized state only
					// yields a page while IsTabPageInView is true.
					if ( ! this.ribbon.IsMinimized_Legacy )
						return this.ribbon.GetRibbonElement(typeof(RibbonTabPageUIElement)) as RibbonTabPageUIElement;

					return this.ribbon.IsTabPageInView && this.ribbon.ToolbarsManager != null 
						? this.ribbon.ToolbarsManager.GetUIElement(typeof(RibbonTabPageUIElement), this.ribbon.SelectedTab) as RibbonTabPageUIElement
						: null;
				}
			}
			#endregion // RibbonTabPageUIElement
		}

		#endregion // RibbonGroupAreaAccessibleObject Class

		#region RibbonTabMergeOrderComparer Class

		private class RibbonTabMergeOrderComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				RibbonTab t1 = x as RibbonTab;
				RibbonTab t2 = y as RibbonTab;
				
				// Both arguments must be non-null RibbonTab instances. Any other object makes the
				// as-cast null and throws here. Tabs with equal resolved merge order compare as 0.
				int mergeOrder1 = t1.MergeOrderResolved;

				return mergeOrder1.CompareTo(t2.MergeOrderResolved);
			}

			#endregion
		}
		#endregion // RibbonTabMergeOrderComparer Class

		#region RibbonUiaProviderStub

		/// <summary>
		/// Class being used to provide the UI Automation information for a <see cref="Ribbon"/>.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This class is provided as <see cref="Infragistics.Win.UIAutomation.IProvideUIAutomation"/> implementations in various Infragistics controls,
		/// exposing accessibility information for those controls using the native Microsoft UI Automation provider and client support.</para>
		/// <para class="note"><b>Note:</b> This class is exposed for licensing purposes; please do not attempt to consume this class directly; it is meant to be provided from the control itself for providing
		/// UIA accessibility. Adding other code to consume could lead to licensing errors when deploying your application, and negates a benefit since the user should be able to directly access the object
		/// being exposed fully for your needs, obviating the need for accessible information.</para>
		/// </remarks>
		public partial class RibbonUiaProviderStub : UIElement.UIElementUIAProviderStub,
											 System.Windows.Automation.Provider.IExpandCollapseProvider,											 										 
											 IAutomationProviderFromPoint
		{
			#region Constructor

			internal RibbonUiaProviderStub( UIElement ribbonElement ) : base( ribbonElement ) { }

			#endregion //Constructor

			#region Methods

			#region Public (exposed via client controls)

			/// <summary>
			/// Retrieves the authored control type for the element that is associated with the UI Automation provider.
			/// </summary>
			/// <returns>
			/// The control type.
			/// </returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				// The ribbon is exposed to UI Automation as a plain pane container.
				return System.Windows.Automation.ControlType.Pane;
			}

			#endregion //Public (exposed via client controls)
			
			#region Protected

			/// <summary>
			/// Returns the string used for the <see cref="AutomationElement.AutomationIdProperty"/> which typically is a unique identifier for all elements with a containing owner (such as a parent custom control like <see cref="UltraToolbarsManager"/>.
			/// </summary>
			/// <returns>A unique single identifier within the parent for this element.</returns>
			protected override string CreateAutomationId()
			{
				// This fixed ID is what automation clients use to locate the ribbon within the
				// toolbars manager.
				return "Ribbon";
			}

			protected internal override string GetDefaultName()
			{
				return "ribbon";
			}

			#endregion //Protected

			#endregion //Methods
		}

		#endregion //RibbonUiaProviderStub
	}
	#endregion		// ISerializable>Ribbon
}
