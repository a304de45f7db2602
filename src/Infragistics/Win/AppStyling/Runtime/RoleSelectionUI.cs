/*
 * Shows a balloon tooltip that lists the style roles under the mouse, and turns single key presses
 * into role selection requests, all driven by a message filter registered for the whole
 * application. When enabled, the private singleton filter watches mouse-move, non-client move and
 * wheel messages and waits until the pointer has rested for a short delay. It then resolves the
 * control's component role and the stack of role-bearing UI elements at the pointer. It writes a
 * text listing those roles with a shortcut key for each, saves the key-to-role map, and shows the
 * text through a link editor hosted in the tooltip. A later key press found in that map is
 * swallowed and reported through the static RoleSelected event on the control's thread, while the
 * QueryComponentRole and QueryDisplayRoleUI events let outside code supply a control's component
 * role and decide whether the UI may appear for it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A class that managed role selection and highlighting of runtime UI in response to user input.
	/// </summary>
	/// <seealso cref="RoleSelectedEventHandler"/>
	/// <seealso cref="QueryDisplayRoleUIEventHandler"/>
	/// <seealso cref="QueryDisplayRoleUIEventArgs"/>
	/// <seealso cref="QueryComponentRoleEventHandler"/>
	/// <seealso cref="QueryComponentRoleEventArgs"/>
	/// <seealso cref="RoleSelectedEventArgs"/>
	/// <seealso cref="RoleSelectionAction"/>
	public class RoleSelectionUI
	{
		#region Enabled
		/// <summary>
		/// Singleton message filter that holds all hover and selection state; every field below is
		/// per-instance, but only one instance is ever created through Instance.
		/// </summary>
		private class RoleMessageFilter : IMessageFilter
		{
			#region Message Constants
			private const int WM_MOUSEWHEEL = 0x020A;
			private const int WM_SYSKEYDOWN = 0x0104;
			private const int WM_MOUSELEAVE = 0x02A3;
			private const int WM_NCMOUSEMOVE = 0x00A0;
			private const int WM_KEYDOWN = 0x0100;
			private const int WM_MOUSEMOVE = 0x0200;
			#endregion //Message Constants

			/// <summary>
			/// Created lazily by Instance under a lock on the type, so concurrent first calls share
			/// one filter.
			/// </summary>
			private static RoleMessageFilter instance;

			private ToolTip tooltip;
			private bool enabled;
			/// <summary>
			/// Screen rectangle and element type the tooltip was last shown for; together with
			/// lastElementList they let a repeat hover over the same spot skip rebuilding the text.
			/// </summary>
			private Rectangle lastScreenRect;
			private Type lastElementType;
			/// <summary>
			/// Maps each shortcut key shown in the tooltip either to a role name (a string) or to a
			/// RoleSelectionAction; ProcessKeyDown tells the two apart by type.
			/// </summary>
			private Dictionary<Keys, object> roleKeyTable;
			private StringBuilder toolTipBuilder;
			private string lastComponentRoleName;
			/// <summary>
			/// Elements found under the pointer on the last shown tooltip; tempElementList is a
			/// spare list that the two swap with, so no new list is made per mouse move.
			/// </summary>
			private List<UIElement> lastElementList;
			private List<UIElement> tempElementList;
			/// <summary>
			/// Cached answer from QueryDisplayRoleUI for lastSelectionControl and
			/// lastSelectionComponentRole; the filter state also picks the tooltip wording and
			/// colors.
			/// </summary>
			private ComponentRoleFilterState lastSelectionFilterState;
			private bool lastSelectionDisplayUI;
			/// <summary>
			/// Weak references keep these caches from holding controls or roles alive after they
			/// are released elsewhere.
			/// </summary>
			private WeakReference lastSelectionControl;
			private WeakReference lastSelectionComponentRole;
			private WeakReference lastQueryComponentRole;
			private WeakReference lastComponentRoleControl;
			private Timer timer;
			/// <summary>
			/// The most recent mouse message and its control, held until the debounce timer fires
			/// and ProcessMouseMessage handles them.
			/// </summary>
			private Message lastMouseMessage;
			private WeakReference lastMouseControlRef;
			/// <summary>
			/// When true, ClearRoleCache does nothing; ProcessMouseOverElement sets it while it may
			/// dispose and recreate the tooltip, so the key map it just built survives.
			/// </summary>
			private bool preventRoleCacheClear;
			private FormattedLinkLabel.FormattedLinkEditor linkEditor;
			private string linkToolTipText;
			private RoleSelectionEditorOwner editorOwner;
			/// <summary>
			/// Debounce delay in milliseconds between the last mouse message and hit testing.
			/// </summary>
			private const int MouseMessageDelay = 50;
			private RoleMessageFilter()
			{
				this.roleKeyTable = new Dictionary<Keys, object>();
				this.toolTipBuilder = new StringBuilder();
				this.tempElementList = new List<UIElement>();
				this.lastElementList = new List<UIElement>();
			}

			internal static RoleMessageFilter Instance
			{
				get
				{
					lock (typeof(RoleMessageFilter))
					{
						if (RoleMessageFilter.instance == null)
							RoleMessageFilter.instance = new RoleMessageFilter();

						return RoleMessageFilter.instance;
					}
				}
			}

			internal bool Enabled
			{
				get { return this.enabled; }
				set
				{
					// Repeated sets to the same value do nothing, so the filter is never added
					// twice or the editor created twice.
					if (this.Enabled != value)
					{
						this.enabled = value;

						if (value)
						{
                            // The editor and its owner are created before the filter is added,
                            // because a tooltip shown from the first message needs both.
                            this.linkEditor = new FormattedLinkLabel.FormattedLinkEditor(false);
							this.linkEditor.TreatValueAs = FormattedLinkLabel.TreatValueAs.FormattedText;
							this.editorOwner = new RoleSelectionEditorOwner(this);

							Infragistics.Win.Utilities.AddPreFilterMessageFilter(this);
						}
						else
						{
							// The filter is removed first so no message arrives while the tooltip
							// and editor are being torn down.
							Infragistics.Win.Utilities.RemovePreFilterMessageFilter(this);

							this.DisposeToolTip();

							if (this.linkEditor != null)
							{
								this.linkEditor.Dispose();
								this.linkEditor = null;
							}

							this.editorOwner = null;
						}
					}
				}
			}

			#region ClearXXX

			/// <summary>
			/// Forgets the last tooltip position and the key map, so keys stop selecting roles once
			/// the tooltip is hidden or replaced.
			/// </summary>
			private void ClearRoleCache()
			{
				if (this.preventRoleCacheClear)
					return;

				this.lastScreenRect = Rectangle.Empty;
				this.lastElementType = null;
				this.roleKeyTable.Clear();
				this.lastComponentRoleName = null;
            }

			/// <summary>
			/// Drops the cached QueryDisplayRoleUI and QueryComponentRole results so the next hover
			/// raises those events again.
			/// </summary>
			private void ClearControlReferences()
			{
				this.lastSelectionControl = null;
				this.lastSelectionComponentRole = null;
				this.lastQueryComponentRole = null;
				this.lastComponentRoleControl = null;
			}
			#endregion //ClearXXX

			#region CreateToolTip
			/// <summary>
			/// Builds the balloon tooltip for one control and stores it in the tooltip field;
			/// AutoPopDelay of 0 and the tab stop at 25 are applied to every tooltip this code
			/// shows.
			/// </summary>
			private ToolTip CreateToolTip(Control owningControl)
			{
				this.tooltip = new ToolTip(owningControl);

				this.tooltip.DisplayStyle = ToolTipDisplayStyle.BalloonTip;
				this.tooltip.AutoPopDelay = 0;
				this.tooltip.BottomMargin = 6;
				this.tooltip.TopMargin = 6;
				this.tooltip.LeftMargin = 6;
				this.tooltip.RightMargin = 6;
				this.tooltip.UseAppStyling = false;
				this.tooltip.StringFormat.SetTabStops(0, new float[] { 25 });

				// Appearance comes from ResolveToolTipAppearance instead of app styling, which is
				// switched off just above.
				this.tooltip.AppearanceResolutionCallback = new ResolveToolTipAppearanceCallback(this.ResolveToolTipAppearance);
				
				// dispose the tooltip when the control is disposed
				owningControl.Disposed += new EventHandler(OnToolTipControlDisposed);

				return this.tooltip;
			}
			#endregion //CreateToolTip

			#region DisposeToolTip
			/// <summary>
			/// Disposal must run on the thread that owns the tooltip's control, so a call from
			/// another thread is marshalled there and returns.
			/// </summary>
			private void DisposeToolTip()
			{
				if (this.tooltip != null)
				{
					if (this.tooltip.Control != null && this.tooltip.Control.InvokeRequired)
					{
						this.tooltip.Control.Invoke(new MethodInvoker(this.DisposeToolTip));
						return;
					}

					// The field is cleared before Dispose so any re-entrant call, such as from the
					// Disposed event, finds no tooltip and stops.
					ToolTip local = this.tooltip;
					this.tooltip = null;

					local.OwningControl.Disposed -= new EventHandler(OnToolTipControlDisposed);

					this.ClearRoleCache();

					local.Dispose();
				}
			}
			#endregion //DisposeToolTip
				
			#region HasSameElements
			/// <summary>
			/// Compares two element lists by reference and position; lists holding the same
			/// elements in a different order count as different.
			/// </summary>
			private static bool HasSameElements(List<UIElement> list1, List<UIElement> list2)
			{
				if (list1.Count != list2.Count)
					return false;

				for (int i = 0, count = list1.Count; i < count; i++)
				{
					if (list1[i] != list2[i])
						return false;
				}

				return true;
			}
			#endregion //HasSameElements

			#region HideToolTip
			/// <summary>
			/// Hides the tooltip on its control's thread, then cancels any pending debounced mouse
			/// message and clears the key map so later key presses are not taken as selections.
			/// </summary>
			private void HideToolTip()
			{
				if (this.tooltip != null)
				{
					if (this.tooltip.Control != null && this.tooltip.Control.InvokeRequired)
						this.tooltip.Control.Invoke(new MethodInvoker(this.HideToolTip));
					else
						this.tooltip.Hide();
				}

				this.StopMouseTimer();
				this.lastMouseControlRef = null;

				this.ClearRoleCache();
			}

			#endregion //HideToolTip

			#region OnRoleSelected
			/// <summary>
			/// Reads the static delegate into a local first so a handler removed on another thread
			/// between the check and the call cannot cause a null call.
			/// </summary>
			private void OnRoleSelected(object sender, RoleSelectedEventArgs e)
			{
				RoleSelectedEventHandler evt = RoleSelectionUI.roleSelectedDelegate;

				if (evt != null)
					evt(sender, e);
			}
			#endregion //OnRoleSelected	
	
			#region OnToolTipControlDisposed
			private void OnToolTipControlDisposed(object sender, EventArgs e)
			{
				this.DisposeToolTip();
			}
			#endregion //OnToolTipControlDisposed	
				
			#region ProcessKeyDown
			/// <summary>
			/// Returns true only when the key is in the current map, which makes PreFilterMessage
			/// swallow that key; keys not in the map pass through to the control.
			/// </summary>
			private bool ProcessKeyDown(IntPtr hwnd, Keys key)
			{
				object tmp;
				if (this.roleKeyTable.TryGetValue(key, out tmp))
				{
					string roleName;
					RoleSelectionAction action = RoleSelectionAction.SelectRole;

					// A string entry means "select this UI role"; anything else is an action such
					// as SelectComponentRole for C or FilterByComponentRole for F, with no role
					// name.
					if (tmp is string)
					{
						roleName = (string)tmp;
					}
					else
					{
						action = (RoleSelectionAction)tmp;
						roleName = null;
					}

					string componentRoleName = this.lastComponentRoleName;
					// The component role comes from the display-query cache, which
					// ProcessMouseOverElement filled for the control the tooltip was built for.
					ComponentRole componentRole = Infragistics.Win.Utilities.GetWeakReferenceTarget(this.lastSelectionComponentRole) as ComponentRole;

					RoleSelectedEventArgs args = new RoleSelectedEventArgs(roleName, componentRoleName, componentRole, action);

					Control control = Control.FromHandle(hwnd);

					// Invoke raises RoleSelected synchronously on the control's UI thread; if the
					// handle maps to no control the key is still swallowed but nothing is raised.
					if (control != null)
						control.Invoke(new RoleSelectedEventHandler(this.OnRoleSelected), null, args);

					return true;
				}

				return false;
			}
			#endregion //ProcessKeyDown	
			
			#region ProcessMouseMessage
			/// <summary>
			/// Runs on the control's thread, marshalling itself there through MessageCallback if
			/// needed, and turns the message's packed lParam into a point in the control's client
			/// coordinates.
			/// </summary>
			private bool ProcessMouseMessage(Control ctrl, Message m)
			{
				if (ctrl.InvokeRequired)
				{
					return (bool)ctrl.Invoke(new MessageCallback(this.ProcessMouseMessage), new object[] { ctrl, m });
				}

				Point clientPt = new Point(Utilities.GetXLParam(m.LParam), Utilities.GetYLParam(m.LParam));

				// Non-client move messages carry screen coordinates, so they are converted; client
				// mouse-move messages already hold client coordinates.
				if (m.Msg == WM_NCMOUSEMOVE && ctrl.IsHandleCreated)
					clientPt = ctrl.PointToClient(clientPt);

				return this.ProcessMouseOverElement(clientPt, ctrl);
			}
			#endregion //ProcessMouseMessage

			#region ProcessMouseOverElement
			/// <summary>
			/// Core hover routine: finds the component role and the role elements at the point,
			/// builds the tooltip text and key map, and shows the tooltip. Every path returns
			/// false, so the mouse message keeps being routed.
			/// </summary>
			private bool ProcessMouseOverElement(Point clientPt, Control control)
			{
				ControlUIElementBase controlElement = control as IUltraControlElement != null ? ((IUltraControlElement)control).MainUIElement : null;

				// An embedded control hands its hit testing to the control that owns its element;
				// the point goes through screen coordinates into that control's client space.
				if (control is IEmbeddedControl && ((IEmbeddedControl)control).OwningElement != null)
				{
					controlElement = ((IEmbeddedControl)control).OwningElement.ControlElement;

					Point screenPt = control.PointToScreen(clientPt);

					control = controlElement == null ? null : controlElement.Control;

					if (control == null)
					{
						this.HideToolTip();
						return false;
					}

					clientPt = control.PointToClient(screenPt);
				}

				ComponentRole componentRole = null;

				// The component role is looked up in order: the control's main element, then
				// ISupportAppStyling, then the QueryComponentRole event, and last the containing
				// PropertyGrid or UpDownBase.
				if (controlElement != null)
					componentRole = controlElement.ComponentRole;
				else if (control is ISupportAppStyling)
					componentRole = ((ISupportAppStyling)control).ComponentRole;

				if (componentRole == null)
				{
					componentRole = QueryComponentRole(control);

					if (componentRole == null)
					{
						// Special case check for embedded property grid control
						IContainerControl icc = control.GetContainerControl();
						// Children of a PropertyGrid or UpDownBase usually have no role of their
						// own, so the point is moved into the container's coordinates and the
						// container is queried instead.
						if ( icc is PropertyGrid || icc is UpDownBase )
						{
							// convert the point to the parent pane's coordinates
							clientPt = control.PointToScreen( clientPt );
							control = icc as Control;
							clientPt = control.PointToClient( clientPt );

							componentRole = QueryComponentRole(control);
						}
					}
				}

				if (componentRole == null || !componentRole.Enabled)
				{
					this.HideToolTip();
					return false;
				}

				bool selectionAllowed = this.GetRoleSelectionState(control, componentRole);
				// Read after GetRoleSelectionState, which refreshes this field when its cache
				// misses, so it always matches the current control and role.
				ComponentRoleFilterState filteredState = this.lastSelectionFilterState;
				if (!selectionAllowed)
				{
					this.HideToolTip();
					return false;
				}

				List<UIElement> elementList = this.tempElementList;

				elementList.Clear();

				UIElement element = null;
				if (controlElement != null)
				{
					// Elements are collected parents first, so the last entry is the deepest
					// element under the pointer, and the tooltip is anchored to it.
					RoleElementsFromPoint(controlElement, clientPt, true, elementList);

					if (elementList.Count == 0)
					{
						this.HideToolTip();
						return false;
					}

					element = elementList[elementList.Count - 1];
				}

				// A control with no main UI element gets no per-element roles; the tooltip is
				// anchored to its whole client area and lists only the component role.
				Rectangle screenRect = element != null
					? control.RectangleToScreen(element.ClipRect)
					: control.RectangleToScreen(control.ClientRectangle);

				Type elementType = element != null ? element.GetType() : control.GetType();

				// If the visible tooltip already covers the same element type, rectangle and
				// element chain, nothing is rebuilt, which avoids flicker as the mouse moves
				// within one element.
				if (this.tooltip != null &&
					this.tooltip.IsVisible &&
					elementType == this.lastElementType &&
					screenRect == this.lastScreenRect &&
					HasSameElements(elementList, lastElementList))
				{
					return false;
				}

				// Reuse the last list rather than getting a new one each time;
				// since it is not the same we swap the two lists.
				this.tempElementList = this.lastElementList;
				this.lastElementList = elementList;

				// Emptied here so the key table holds only the keys added below; Dictionary.Add
				// would throw on a key left over from before.
				this.ClearRoleCache();

				//******* Generate the tooltip *******
				this.toolTipBuilder.Length = 0;

				this.lastComponentRoleName = componentRole.Name;

				// There are 2 forms based on whether we filtered or not.
				bool roleFilteredOut = filteredState == ComponentRoleFilterState.NotAffectedByCurrentStyleSet;

				string controlRoleName = componentRole.Name;
				if (roleFilteredOut == false)
					toolTipBuilder.Append(SR.GetString("RoleToolTipHeader"));
				else
					toolTipBuilder.Append(SR.GetString("RoleToolTipHeaderFiltered"));

				string roleTemplate = roleFilteredOut
					? SR.GetString("RoleToolTipTemplateFiltered")
					: SR.GetString("RoleToolTipTemplate");

				// The component role is always the first entry and is bound to the C key.
				this.toolTipBuilder.AppendFormat(roleTemplate, Keys.C, controlRoleName);
				this.roleKeyTable.Add(Keys.C, RoleSelectionAction.SelectComponentRole);

				string roleName;

				int roleCount = 0;
                string lastRoleName = null;

				// Walks from the deepest element outward and skips a role whose name equals the
				// one just listed, so nested elements sharing a role show one line.
				for (int i = elementList.Count - 1; i >= 0; i--)
				{
					element = elementList[i];
					UIRole role = element.UIRole;

					if (role != null && !StyleUtilities.AreEqual(lastRoleName, role.Name))
					{
						lastRoleName = role.Name;

						// Added some spacing between the selection item sections.
						//
						if (roleCount == 0)
							this.toolTipBuilder.Append(SR.GetString("RoleToolTipPreItemSpacing"));
						else
							this.toolTipBuilder.Append(SR.GetString("RoleToolTipInterItemSpacing"));

						roleCount++;

						string roleNumberString;

						// Only the first nine roles get number keys; for example the third role
						// binds Keys.D0 + 3, which is D3, and NumPad0 + 3, which is NumPad3. The
						// tenth and later roles are listed with a blank in place of a number and
						// cannot be chosen by key.
						if (roleCount < 10)
						{
							roleNumberString = roleCount.ToString();

							//Also add a number key that can be used to select the ui Role.
							Keys numericKey = (Keys)((int)Keys.D0 + roleCount);
							this.roleKeyTable.Add(numericKey, role.Name);

							// add the numpad version too
							numericKey = (Keys)((int)Keys.NumPad0 + roleCount);
							this.roleKeyTable.Add(numericKey, role.Name);
						}
						else
						{
							roleNumberString = " ";
						}


						roleName = role.Name;
						this.toolTipBuilder.AppendFormat(roleTemplate, roleNumberString, roleName);
					}
				}
				
				// There are 2 forms based on whether we filtered or not.
				if (filteredState != ComponentRoleFilterState.NotAffectedByCurrentStyleSet)
				{
					//Append the "preview effect of adding component role filter" message.
					toolTipBuilder.Append(SR.GetString("RoleToolTipComponentFilterHeader"));

					this.toolTipBuilder.AppendFormat(roleTemplate, Keys.F, controlRoleName);
					this.roleKeyTable.Add(Keys.F, RoleSelectionAction.FilterByComponentRole);
				}

				// The old flag value is restored in finally so an exception while recreating the
				// tooltip cannot leave the cache unclearable.
				bool oldPreventRoleCacheClear = this.preventRoleCacheClear;
				try
				{
					this.preventRoleCacheClear = true;

					// A tooltip belongs to one control, so moving to another control disposes it;
					// with the flag set, that disposal does not wipe the key map built above.
					if (this.tooltip != null && this.tooltip.OwningControl != control)
					{
						this.DisposeToolTip();
					}

					if (this.tooltip == null)
						this.tooltip = this.CreateToolTip(control);

					// hide the tooltip
					this.tooltip.Hide();
				}
				finally
				{
					this.preventRoleCacheClear = oldPreventRoleCacheClear;
				}

				// The link editor reads this text through RoleSelectionEditorOwner.GetValue while
				// the tooltip is shown.
				this.linkToolTipText = this.toolTipBuilder.ToString();

				this.lastElementType = elementType;
				this.lastScreenRect = screenRect;

				// The point passed to Show is the top-right corner of the element's screen
				// rectangle.
				Point htPt = new Point(screenRect.Right, screenRect.Y);
				this.tooltip.Show(
					new Rectangle(htPt, Size.Empty),
					true, true, true,
					screenRect,
					true, true,
					this.linkEditor, this.editorOwner, null);

				// by returning false the message should continue routing
				return false;
			}
			#endregion //ProcessMouseOverElement

			#region QueryComponentRole
			/// <summary>
			/// One-entry cache keyed by control: the cached role is reused only while it is still
			/// alive and not disposed; otherwise the QueryComponentRole event is raised with a null
			/// sender.
			/// </summary>
			internal ComponentRole QueryComponentRole(Control control)
			{
				ComponentRole componentRole;

				// first check the cache
				if (this.lastComponentRoleControl != null &&
					Infragistics.Win.Utilities.GetWeakReferenceTarget(this.lastComponentRoleControl) == control &&
					this.lastQueryComponentRole != null )
				{
					componentRole = Infragistics.Win.Utilities.GetWeakReferenceTarget(this.lastQueryComponentRole) as ComponentRole;

					if (componentRole != null && !componentRole.Disposed)
						return componentRole;
				}

				// if we didn't find it then go to the long way...
				QueryComponentRoleEventArgs queryArgs = new QueryComponentRoleEventArgs(control);

				QueryComponentRoleEventHandler evt = RoleSelectionUI.queryComponentRoleDelegate;

				if (evt != null)
					evt(null, queryArgs);

				// The result is cached even when no handler set a role; a null cached role fails
				// the check above, so the event is raised again next time.
				this.lastComponentRoleControl = new WeakReference(control);
				this.lastQueryComponentRole = new WeakReference(queryArgs.ComponentRole);

				return queryArgs.ComponentRole;
			}
			#endregion //QueryComponentRole

			#region GetRoleSelectionState
			/// <summary>
			/// Asks QueryDisplayRoleUI whether the selection UI may appear for this control and
			/// role, caching the answer and filter state until either the control or the role
			/// changes.
			/// </summary>
			private bool GetRoleSelectionState(Control control, ComponentRole componentRole)
			{
				if (this.lastSelectionControl != null &&
					this.lastSelectionComponentRole != null &&
					Infragistics.Win.Utilities.GetWeakReferenceTarget(this.lastSelectionControl) == control &&
					Infragistics.Win.Utilities.GetWeakReferenceTarget(this.lastSelectionComponentRole) == componentRole)
				{
					return this.lastSelectionDisplayUI;
				}

				QueryDisplayRoleUIEventArgs queryArgs = new QueryDisplayRoleUIEventArgs(control, componentRole);

				QueryDisplayRoleUIEventHandler evt = RoleSelectionUI.queryDisplayRoleUIDelegate;

				if (evt != null)
					evt(null, queryArgs);

				this.lastSelectionControl = new WeakReference(control);
				this.lastSelectionFilterState = queryArgs.FilterState;
				this.lastSelectionDisplayUI = queryArgs.CanDisplaySelectionUI;
				this.lastSelectionComponentRole = new WeakReference(componentRole);

				return this.lastSelectionDisplayUI;
			}
			#endregion // GetRoleSelectionState

			#region DelayProcessMouseMessage
			/// <summary>
			/// Debounces mouse input: each new message restarts the 50 ms timer and replaces the
			/// pending message, so hit testing runs only once the pointer rests. An identical
			/// repeat message leaves the running timer alone.
			/// </summary>
			private void DelayProcessMouseMessage(Control control, Message msg)
			{
				// if this is the same message we just ignore
				if (this.lastMouseMessage.Equals(msg))
					return;

				// kill any existing timer we may have
				this.StopMouseTimer();

				// start a new timer
				this.StartMouseTimer();

				// save off the control
				this.lastMouseControlRef = new WeakReference(control);

				// save off the message
				this.lastMouseMessage = msg;
			}
			#endregion //DelayProcessMouseMessage

			#region ResolveToolTipAppearance
			/// <summary>
			/// Supplies the balloon's colors and font; each property is set only when requested,
			/// and its flag is then cleared with XOR, which is safe because the bit was just
			/// checked as set.
			/// </summary>
			private void ResolveToolTipAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProperties, Control control)
			{
				// Role filtered out by the current style set picks the first color of each pair
				// below, otherwise the second.
				bool processAsFiltered = lastSelectionFilterState == ComponentRoleFilterState.NotAffectedByCurrentStyleSet;

				if ((AppearancePropFlags.BackColor & requestedProperties) != 0)
				{
					appearanceData.BackColor = processAsFiltered
						? Color.FromArgb(253, 251, 251)
						: Color.FromArgb(253, 253, 253);
					requestedProperties ^= AppearancePropFlags.BackColor;
				}

				if ((AppearancePropFlags.BackColor2 & requestedProperties) != 0)
				{
					appearanceData.BackColor2 = processAsFiltered
						? Color.FromArgb(212, 147, 147)
						: Color.FromArgb(235, 235, 235);
					requestedProperties ^= AppearancePropFlags.BackColor2;
				}

				if ((AppearancePropFlags.BackGradientStyle & requestedProperties) != 0)
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProperties ^= AppearancePropFlags.BackGradientStyle;
				}

				if ((AppearancePropFlags.BorderColor & requestedProperties) != 0)
				{
					appearanceData.BorderColor = processAsFiltered
						? Color.FromArgb(153, 0, 0)
						: Color.DarkGray;
						
					requestedProperties ^= AppearancePropFlags.BorderColor;
				}

				if ((AppearancePropFlags.FontName & requestedProperties) != 0)
				{
					appearanceData.FontData.Name = "Trebuchet MS";
				
					requestedProperties ^= AppearancePropFlags.FontName;
				}

				if ((AppearancePropFlags.FontSize & requestedProperties) != 0)
				{
					appearanceData.FontData.SizeInPoints = 8.25f;

					requestedProperties ^= AppearancePropFlags.FontSize;
				}
			}
			#endregion //ResolveToolTipAppearance	

			#region RoleElementsFromPoint
			/// <summary>
			/// Depth-first hit test that adds each element containing the point and having a
			/// UIRole, parents before their children. Children are tested only inside a parent that
			/// contains the point, and always with clipping ignored.
			/// </summary>
			private static void RoleElementsFromPoint(UIElement element, Point pt, bool ignoreClipping, List<UIElement> list)
			{
				if (element != null && element.PointInElement(pt, false, ignoreClipping))
				{
					if (element.UIRole != null)
						list.Add(element);

					if (element.HasChildElements)
					{
						for (int i = 0, count = element.ChildElements.Count; i < count; i++)
							RoleElementsFromPoint(element.ChildElements[i], pt, true, list);
					}
				}
			}
			#endregion //RoleElementsFromPoint

			#region StartMouseTimer
			/// <summary>
			/// Creates the timer only when none exists; DelayProcessMouseMessage always stops the
			/// old one first, so this effectively restarts the delay.
			/// </summary>
			private void StartMouseTimer()
			{
				if (this.timer == null)
				{
					this.timer = Infragistics.Win.Utilities.CreateTimer();
					this.timer.Tick += new EventHandler(this.OnMouseMessageTick);
					this.timer.Interval = RoleMessageFilter.MouseMessageDelay;
					this.timer.Enabled = true;
				}
			}
			#endregion //StartMouseTimer

			#region StopMouseTimer
			/// <summary>
			/// The field is cleared before disposing, so a tick already queued from this timer sees
			/// a different current timer and is ignored.
			/// </summary>
			private void StopMouseTimer()
			{
				if (this.timer != null)
				{
					Timer local = this.timer;
					this.timer = null;

					local.Tick -= new EventHandler(this.OnMouseMessageTick);
					local.Enabled = false;
					local.Dispose();
				}
			}
			#endregion //StopMouseTimer

			#region OnMouseMessageTick
			/// <summary>
			/// Identity is taken before StopMouseTimer clears the field; a tick from a replaced
			/// timer only stops the current timer and processes nothing.
			/// </summary>
			private void OnMouseMessageTick(object sender, EventArgs e)
			{
				Timer tickedTimer = sender as Timer;
				bool isCurrentTimer = tickedTimer == this.timer;

				this.StopMouseTimer();

				if (isCurrentTimer)
				{
					// make sure we haven't gotten disposed
					Control control = Infragistics.Win.Utilities.GetWeakReferenceTarget( this.lastMouseControlRef) as Control;

					this.lastMouseControlRef = null;

					// The control may have been disposed during the delay; the weak reference and
					// these checks keep a dead control from being hit-tested.
					if (control != null && !control.Disposing && !control.IsDisposed)
					{
						this.ProcessMouseMessage(control, this.lastMouseMessage);
					}
				}
			}
			#endregion //OnMouseMessageTick

			#region PreFilterMessage
			/// <summary>
			/// Sees every message the application's message loop dispatches; only handled shortcut
			/// keys are consumed, all other messages pass on unchanged.
			/// </summary>
			bool IMessageFilter.PreFilterMessage(ref Message m)
			{
				#region Process Enabled Message

				if (this.enabled)
				{
					switch (m.Msg)
					{
						case WM_MOUSEWHEEL:
						case WM_NCMOUSEMOVE:
						case WM_MOUSEMOVE:

							// FromChildHandle also finds the containing managed control when the
							// window handle belongs to a native child.
							Control control = Control.FromChildHandle(m.HWnd);

							if (control != null)
								this.DelayProcessMouseMessage(control, m);
							break;

						case WM_KEYDOWN:
						case WM_SYSKEYDOWN:

							// The virtual key code in wParam maps straight to Keys without
							// modifier bits, so Alt+C arriving as WM_SYSKEYDOWN matches the same
							// entry as C.
							IntPtr wpram = m.WParam;
							Keys key = (Keys)wpram.ToInt64();

							return this.ProcessKeyDown(m.HWnd, key);

						case WM_MOUSELEAVE:
						
							// Leaving a control resets both the tooltip and the cached query
							// answers, so re-entering the control raises the query events again.
							this.HideToolTip();
							this.ClearControlReferences();

							this.lastElementList.Clear();
							this.tempElementList.Clear();

							break;
					}
				}

				#endregion //Process Enabled Message
			
				// always return false since we are monitoring the messages and
				// don't want to stop them.
				return false;
			}
			#endregion //PreFilterMessage

			#region RoleSelectionEditorOwner Class

			/// <summary>
			/// Embeddable editor owner that feeds the tooltip text to the link editor and sets its
			/// font and gradient alignment.
			/// </summary>
			private class RoleSelectionEditorOwner : EmbeddableEditorOwnerBase
			{
				#region Private Member Variables

				private RoleMessageFilter roleMessageFilter;

				#endregion Private Member Variables

				#region Constructor

				internal RoleSelectionEditorOwner(RoleMessageFilter roleMessageFilter)
				{
					this.roleMessageFilter = roleMessageFilter;
				}

				#endregion Constructor

				#region Base Class Overrides

				#region DesignMode

				public override bool DesignMode
				{
					get { return false; }
				}

				#endregion DesignMode

				#region GetValue

				public override object GetValue(object ownerContext)
				{
					// Returns the text last built by ProcessMouseOverElement.
					return this.roleMessageFilter.linkToolTipText;
				}

				#endregion GetValue

				#region ResolveAppearance

				/// <summary>
				/// Only the Default and Text areas are resolved; they return true even when neither
				/// property was requested.
				/// </summary>
				public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
				{
					switch (area)
					{
						case EmbeddableEditorArea.Default:
						case EmbeddableEditorArea.Text:
						{
							if ((AppearancePropFlags.FontName & requestedProps) != 0)
							{
								appearance.FontData.Name = "Verdana";
								requestedProps ^= AppearancePropFlags.FontName;
							}

							if ((AppearancePropFlags.BackGradientAlignment & requestedProps) != 0)
							{
								appearance.BackGradientAlignment = GradientAlignment.Form;
								requestedProps ^= AppearancePropFlags.BackGradientAlignment;
							}

							return true;
						}
					}

					return false;
				}

				#endregion ResolveAppearance

				#region GetControl

				public override System.Windows.Forms.Control GetControl(object ownerContext)
				{
					// Dereferences the tooltip directly, so this is only valid while a tooltip
					// exists, as it does while the editor draws inside it.
					return this.roleMessageFilter.tooltip.Control;
				}

				#endregion GetControl

				#region GetEditor

				public override EmbeddableEditorBase GetEditor(object ownerContext)
				{
					return this.roleMessageFilter.linkEditor;
				}

				#endregion GetEditor

				#region GetEditorElement

				public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
				{
					return null;
				}
				#endregion GetEditorElement

				#endregion Base Class Overrides
			}
			#endregion RoleSelectionEditorOwner Class

			/// <summary>
			/// Lets ProcessMouseMessage be called through Control.Invoke, which returns its bool
			/// result boxed.
			/// </summary>
			private delegate bool MessageCallback(Control control, Message msg);
		}
		#endregion //Enabled

		#region Events

		/// <summary>
		/// Backing fields for the static events; ProcessKeyDown, QueryComponentRole and
		/// GetRoleSelectionState read them without taking SyncObject.
		/// </summary>
		private static RoleSelectedEventHandler roleSelectedDelegate;
		private static QueryDisplayRoleUIEventHandler queryDisplayRoleUIDelegate;
		private static QueryComponentRoleEventHandler queryComponentRoleDelegate;

		/// <summary>
		/// Event raised when the user selects a role from the visual UI.
		/// </summary>
		/// <seealso cref="RoleSelectedEventArgs"/>
		public static event RoleSelectedEventHandler RoleSelected
		{
			// Add and remove lock on SyncObject so handlers added from several threads are not
			// lost.
			add
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.roleSelectedDelegate == null)
						RoleSelectionUI.roleSelectedDelegate = value;
					else
						RoleSelectionUI.roleSelectedDelegate = (RoleSelectedEventHandler)Delegate.Combine(RoleSelectionUI.roleSelectedDelegate, value);
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.roleSelectedDelegate != null)
						RoleSelectionUI.roleSelectedDelegate = (RoleSelectedEventHandler)Delegate.Remove(RoleSelectionUI.roleSelectedDelegate, value);
				}
			}
		}


		/// <summary>
		/// Event raised to determine whether the control should display the UI for role selection.
		/// </summary>
		/// <seealso cref="QueryDisplayRoleUIEventArgs"/>
		public static event QueryDisplayRoleUIEventHandler QueryDisplayRoleUI
		{
			add
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryDisplayRoleUIDelegate == null)
						RoleSelectionUI.queryDisplayRoleUIDelegate = value;
					else
						RoleSelectionUI.queryDisplayRoleUIDelegate = (QueryDisplayRoleUIEventHandler)Delegate.Combine(RoleSelectionUI.queryDisplayRoleUIDelegate, value);
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryDisplayRoleUIDelegate != null)
						RoleSelectionUI.queryDisplayRoleUIDelegate = (QueryDisplayRoleUIEventHandler)Delegate.Remove(RoleSelectionUI.queryDisplayRoleUIDelegate, value);
				}
			}
		}


		/// <summary>
		/// Event raised to determine the component role associated with a control.
		/// </summary>
		/// <seealso cref="QueryComponentRoleEventArgs"/>
		public static event QueryComponentRoleEventHandler QueryComponentRole
		{
			add
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryComponentRoleDelegate == null)
						RoleSelectionUI.queryComponentRoleDelegate = value;
					else
						RoleSelectionUI.queryComponentRoleDelegate = (QueryComponentRoleEventHandler)Delegate.Combine(RoleSelectionUI.queryComponentRoleDelegate, value);
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryComponentRoleDelegate != null)
						RoleSelectionUI.queryComponentRoleDelegate = (QueryComponentRoleEventHandler)Delegate.Remove(RoleSelectionUI.queryComponentRoleDelegate, value);
				}
			}
		}
		#endregion //Events

		#region Constructor
		/// <summary>
		/// Creates a new instance of the RoleSelectionUI class.
		/// </summary>
		public RoleSelectionUI()
		{
		}
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Specifies whether a tooltip which displays the UIRole(s) for the control will be displayed as the mouse hovers over the control.
		/// </summary>
		public static bool Enabled
		{
			// Reading needs no lock; the first read also creates the singleton filter.
			get { return RoleSelectionUI.RoleMessageFilter.Instance.Enabled; }
			set 
			{
				lock (RoleSelectionUI.SyncObject)
				{
					// The lock keeps two threads from adding or removing the filter at the same
					// time.
					RoleMessageFilter.Instance.Enabled = value;
				}

				if (value)
					StyleManager.NotifyStyleInfoUsed();
			}
		}
		#endregion //Properties

		/// <summary>
		/// Shared lock for the static event accessors and the Enabled setter.
		/// </summary>
		private static readonly object SyncObject = new object();
	}
}
