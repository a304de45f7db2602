/*
 * Keeps the toolbars manager's host form sized correctly while it is being designed, and routes
 * keyboard and mouse messages to the right toolbars manager at run time. The form subclasser
 * counts pending size corrections that WindowPosChanging consumes, computes the frame and minimum
 * client size, and hooks the designer surface's Loaded event by reflection. A small owner form
 * lives only for one popup dropdown, and a tool provider registers the built-in tool types and
 * builds them from their GUID ids. A per-thread message filter holds weak references to the
 * managers and installs itself when the first manager is added and removes itself when the last
 * one goes. For each message it walks the active control's parent chain and offers the message to
 * one manager at a time, setting currentKeyDownInfo only for that call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Security;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Text;
using System.Runtime.Versioning;
using System.Configuration;
using Infragistics.Win.Notifications;
using System.Reflection;

using System.Configuration.Provider;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarManager Class
	/// <summary>
	/// A component that provides toolbar and menu display, customization and management.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
		Infragistics.Shared.IUltraLicensedComponent,
		System.ComponentModel.ISupportInitialize,
		IToolsCollectionOwner,
		IExtenderProvider,
		System.Windows.Forms.IMessageFilter,
		IImageListProvider,
		IPopupItemProvider,
		IToolbarsManager, 
		Infragistics.Shared.Serialization.ICodeDomSerializableEX,
		Infragistics.Shared.Serialization.ICodeDomSerializable,
		IValidatorClient,
		System.Configuration.IPersistComponentSettings,
		IHandleUserPreferenceChanged,
		INotificationBadgeSettingsOwner

	{
		#region FormSubClasser Private Class

		private partial class FormSubClasser : NativeWindow
		{
			/// <summary>
			/// Runs only while the form has no handle yet and neither the form nor the manager is
			/// disposed; it then flags that the handle must be assigned later and sets up the hook,
			/// and the base handling runs in every case.
			/// </summary>
			protected override void OnHandleChange()
			{
				// only do the hookup if the form isn't finished loading
				if (this.form.IsHandleCreated == false && this.form.IsDisposed == false && this.toolbarsManager.IsDisposed == false)
				{
					// if we get a handle changed notification before the form is created
					this.assignHandleNeeded = true;

					
					this.toolbarsManager.InstallHook();
					this.toolbarsManager.ResetLastGlassExtensionHeight();
                }
                base.OnHandleChange();
			}

			/// <summary>
			/// The first request sets the flag, and each further request while it is set adds one
			/// to the count. Three calls in a row give flag true and count 2, so
			/// ShouldFixSizeOnNextWindowPosChanging returns true twice from the count.
			/// </summary>
			void FixSizeOnNextWindowPosChanging()
			{
				// If not already waiting for it to come around, say we're waiting for it to come around.
				//
				if (!this.correctFormSizeInWindowPosChanging)
					this.correctFormSizeInWindowPosChanging = true;
				// Otherwise, have to remember to wait it out an additional time (until the WindowPosChanging where we're done).
				//
				else
					this.correctFormSizeInWindowPosChangingCount++;
			}

			/// <summary>
			/// Signature matches the one looked up by name in GetDesignSurfaceLoadedEventInfo;
			/// renaming it or changing its parameters stops the delegate from being created. It
			/// queues a size fix only when the manager belongs to a base class of the form.
			/// </summary>
			void OnDesignSurfaceLoaded(object sender, System.EventArgs args)
			{
				// If the toolbars manager is defined on the form itself, don't worry about fixing its size.
				//
				if (this.IsManagerDefinedOnBaseForm)
				{
					this.FixSizeOnNextWindowPosChanging();
				}
			}

			/// <summary>
			/// Reacts only to ClientSize changes on this form; other components and properties are
			/// ignored.
			/// </summary>
			void OnComponentChanging(object sender, System.ComponentModel.Design.ComponentChangingEventArgs e)
			{
				System.ComponentModel.PropertyDescriptor propertyDescriptor = e.Member as System.ComponentModel.PropertyDescriptor;
				if (e.Component == this.form && propertyDescriptor != null && propertyDescriptor.Name == "ClientSize")
				{
					// Only worry about this if we're not in the middle of a transaction (from the form itself).
					//
					IDesignerHost host = this.DesignerHost;
					// With no designer host at all the fix is still queued; inside a transaction
					// it is not.
					if (host == null || host.InTransaction == false)
					{
						// Make it so that in the next WindowPosChanging we'll correct the height and width for the non-client area, so we get the right final result.
						//
						this.FixSizeOnNextWindowPosChanging();
					}
				}
			}

			/// <summary>
			/// Builds a fresh delegate each time; unhooking with another fresh delegate still
			/// removes it because delegates compare equal by target and method.
			/// </summary>
			private void HookDesignSurfaceLoaded()
			{
				object designSurface;
				System.Reflection.EventInfo loadedEvent;
				System.Delegate loadedEventHandler;
				if (GetDesignSurfaceLoadedEventInfo(out designSurface, out loadedEvent, out loadedEventHandler))
				{
					loadedEvent.AddEventHandler(designSurface, loadedEventHandler);
				}
			}

			private void UnhookDesignSurfaceLoaded()
			{
				object designSurface;
				System.Reflection.EventInfo loadedEvent;
				System.Delegate loadedEventHandler;
				if (GetDesignSurfaceLoadedEventInfo(out designSurface, out loadedEvent, out loadedEventHandler))
				{
					loadedEvent.RemoveEventHandler(designSurface, loadedEventHandler);
				}
			}

			/// <summary>
			/// Finds DesignSurface, LoadedEventHandler and the Loaded event by name, so nothing
			/// here needs those types at compile time. Returns true only when the surface service,
			/// the event, the handler type and the handler method are all found; otherwise, or on
			/// any exception, the out values may be partly set but the caller ignores them.
			/// </summary>
			private bool GetDesignSurfaceLoadedEventInfo(out object designSurface, out System.Reflection.EventInfo loadedEvent, out System.Delegate loadedEventHandler)
			{

				// Initialize out params.
				designSurface = null;
				loadedEvent = null;
				loadedEventHandler = null;

				try
				{
					// Get the design surface from the service provider.
					//
					IDesignerHost designerHost = this.DesignerHost;
					if (designerHost == null)
						return false;

					// IDesigner host derives from IServiceProvider. we'll need the surface to look up the service.
					//
					Type designSurfaceType = System.Type.GetType("System.ComponentModel.Design.DesignSurface,System.Design");
					// Type.GetType gives null rather than throwing when the type or assembly
					// cannot be resolved, which leads to false.
					if (designSurfaceType == null)
						return false;

					// The surface is looked up as a service of the designer host using the type
					// found above.
					designSurface = designerHost.GetService(designSurfaceType);
					if (designSurface == null)
						return false;

					// Get the typeof DesignSurface.LoadedEventHandler, its DesignSurface.Loaded event and the appropriate delegate instance to hook up.
					//
					Type loadedEventHandlerType = System.Type.GetType("System.ComponentModel.Design.LoadedEventHandler,System.Design");
					loadedEvent = designSurfaceType.GetEvent("Loaded");
					System.Reflection.MethodInfo eventHandlerMethodInfo = this.GetType().GetMethod("OnDesignSurfaceLoaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

					if (loadedEventHandlerType != null && loadedEvent != null && eventHandlerMethodInfo != null)
					{
						loadedEventHandler = System.Delegate.CreateDelegate(loadedEventHandlerType, this, eventHandlerMethodInfo);
						return true;
					}
					else
						return false;
				}
				// We can't load System.ComponentModel.Design and if we can't go to the designer host, what good
				// is it anyways?
				//
				catch (Exception)
				{
					return false;
				}
			}

			/// <summary>
			/// Grows a rectangle the size of the client area by the frame that AdjustWindowRectEx
			/// adds for the form's styles, extended styles and menu, and returns only the growth. A
			/// 300x200 client that becomes 316x239 gives 16x39. If reading the styles throws a
			/// SecurityException the result is Size.Empty, so callers add no frame.
			/// </summary>
			private Size GetNonClientSize(Size clientSize)
			{
				NativeWindowMethods.RECT windowRect = new NativeWindowMethods.RECT(0, 0, clientSize.Width, clientSize.Height);

				int windowStyles;
				int windowExStyles;

				try
				{
					IntPtr windowProperty = NativeWindowMethods.GetWindowLong(this.form.Handle, NativeWindowMethods.GWL_STYLE);
					// Style bits are kept as an int, which is what AdjustWindowRectExApi takes.
					windowStyles = (int)windowProperty.ToInt64();

					windowProperty = NativeWindowMethods.GetWindowLong(this.form.Handle, NativeWindowMethods.GWL_EXSTYLE);
					windowExStyles = (int)windowProperty.ToInt64();

					NativeWindowMethods.AdjustWindowRectExApi(ref windowRect, windowStyles,
						this.FormHasMenu, windowExStyles);
				}
				catch (System.Security.SecurityException)
				{
					return Size.Empty;
				}

				Size size = windowRect.Rect.Size;

				return new Size(
					size.Width - clientSize.Width,
					size.Height - clientSize.Height);
			}

			// This gets the minimum client size.
			//
			private Size CalculateMinSize()
			{
				// Top-docked heights and left-docked widths add up in minSize, bottom and right
				// ones in maxRightBottomSize; hidden, Fill, None and other docked controls add
				// nothing. With top 50, bottom 20 and right 100, a border of 4 and a caption
				// minimum of 150, the result is 150 wide (max(0,100)+4 = 104, raised to 150) and
				// 54 high (max(50,20)+4).
				Size minSize = new Size();
				Size maxRightBottomSize = new Size();
				Control.ControlCollection controls = this.form.Controls;
				int count = controls.Count;
				int i = 0;

				while (i < count)
				{
					Control control = controls[i];
					if (control.Visible)
					{
						DockStyle dock = control.Dock;

						switch (dock)
						{
							case DockStyle.Top:
								minSize.Height += control.Size.Height;
								break;
							case DockStyle.Bottom:
								maxRightBottomSize.Height += control.Size.Height;
								break;
							case DockStyle.Left:
								minSize.Width += control.Size.Width;
								break;
							case DockStyle.Right:
								maxRightBottomSize.Width += control.Size.Width;
								break;
							case DockStyle.None:
							case DockStyle.Fill:
							default:
								break;
						}
					}
					++i;
				}

				Size borderSize = new Size();
				// The same border width is added to both axes.
				int windowFrameBorderWidth = this.toolbarsManager.RoundedFormBorderWidth;

				borderSize.Width = Math.Max(minSize.Width, maxRightBottomSize.Width) + windowFrameBorderWidth;
				borderSize.Height = Math.Max(minSize.Height, maxRightBottomSize.Height) + windowFrameBorderWidth;

				int minimumCaptionAreaWidth = this.toolbarsManager.Ribbon.Metrics.MinimumCaptionAreaWidth;
				// The width never drops below the ribbon's minimum caption area width, even with
				// no docked controls.
				borderSize.Width = Math.Max(borderSize.Width, minimumCaptionAreaWidth);

				return borderSize;
			}

			/// <summary>
			/// Null when the form is not sited.
			/// </summary>
			private IComponentChangeService ComponentChangeService
			{
				get
				{
					ISite site = this.form.Site;
					if (site == null)
						return null;

					return (IComponentChangeService)site.GetService(typeof(IComponentChangeService));
				}
			}

			/// <summary>
			/// Null when the form is not sited or the site offers no designer host; callers treat
			/// null as not in a designer.
			/// </summary>
			private IDesignerHost DesignerHost
			{
				get
				{
					// Check for null because the DesignerHost might be disposed and the site is now null.
					ISite site = this.form.Site;
					if (site == null) return null;

					IDesignerHost service = (IDesignerHost)site.GetService(typeof(IDesignerHost));
					return service;
				}
			}

			/// <summary>
			/// False when the form has no site.
			/// </summary>
			private bool DesignMode
			{
				get
				{
					ISite site = this.form.Site;
					if (site != null)
						return site.DesignMode;

					return false;
				}
			}

			// Determine if the toolbars manager is defined on the form itself or one of its base class.
			//
			private bool IsManagerDefinedOnBaseForm
			{
				// FormBaseType gives the form's own type in design mode and its base type
				// otherwise, and that result is compared with the type the manager was declared
				// on.
				get
				{
					// If the undocked form's type is not the same as the type of the form with the toolbars manager, then the
					// manager must have been defined on a base class.
					//
					return this.toolbarsManager.dockWithinContainerBaseType != this.FormBaseType;
				}
			}

			/// <summary>
			/// Only a top-level form with a main menu holding at least one item counts; the result
			/// decides whether AdjustWindowRectExApi adds a menu bar to the frame.
			/// </summary>
			private bool FormHasMenu
			{
				get
				{
					if (this.form.TopLevel == false)
					{
						return false;
					}

					Menu menu = this.form.Menu;
					if (menu != null)
					{
						return menu.MenuItems.Count > 0;
					}

					return false;
				}
			}

			/// <summary>
			/// False when there is no designer host.
			/// </summary>
			private bool IsDesignerLoading
			{
				get
				{
					IDesignerHost host = this.DesignerHost;
					if (host == null)
						return false;

					return host.Loading;
				}
			}

			/// <summary>
			/// At run time this is the form's base type, since the running form is a subclass of
			/// the type that declared the manager.
			/// </summary>
			private Type FormBaseType
			{
				get
				{
					ISite site = this.form.Site;

					Type formType = this.form.GetType();

					// If the form is in design mode, return the form type.
					//
					if (site != null && site.DesignMode)
						return formType;

					return formType.BaseType;
				}
			}

			/// <summary>
			/// Reading this property uses up one pending wait, so read it once per
			/// WindowPosChanging. Waits queued for client size changes are used up first; only when
			/// there are none is one auto-scale check counted down, and that count drops even when
			/// the answer is false.
			/// </summary>
			public bool ShouldFixSizeOnNextWindowPosChanging
			{
				get
				{
					// We don't want to turn off performAutoScaleBaseSizeCheckCount if the waits are for changes to the client size, so check first.
					//
					if (this.correctFormSizeInWindowPosChangingCount > 0)
					{
						this.correctFormSizeInWindowPosChangingCount--;
						return true;
					}
					else if (this.performAutoScaleBaseSizeCheckCount > 0)
					{
						this.performAutoScaleBaseSizeCheckCount--;

						// This means that we are in the middle of an auto-scaling that is occurring because the parent control has changed the size of us.
						// We can determine this because the autoScaleBaseSize field is only set to non-empty when this is happening.
						//
						try
						{
							// Reads the private autoScaleBaseSize field of Form by reflection; if
							// the field is missing or the read fails, the empty catch makes the
							// result false.
							FieldInfo fieldInfo = typeof(System.Windows.Forms.Form).GetField("autoScaleBaseSize", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic);

							Size autoScaleBaseSize = (Size)fieldInfo.GetValue(this.form);

							if (autoScaleBaseSize.IsEmpty == false)
							{
								return true;
							}
						}
						catch
						{
						}
					}

					return false;
				}
			}
		}
		#endregion // FormSubClasser Private Class

		#region NotifyIconOwnerForm Class

		/// <summary>
		/// Closes itself once the given popup tool has closed up, so it lasts for one dropdown.
		/// </summary>
		private class NotifyIconOwnerForm : System.Windows.Forms.Form
		{
			private PopupToolBase tool;

			internal NotifyIconOwnerForm(PopupToolBase tool)
			{
				this.tool = tool;

				// The handler is attached when the form is built and detached in the handler, so
				// each instance reacts to one closeup only.
				this.tool.AfterToolCloseup += new ToolDropdownEventHandler(this.OnToolCloseUp);
			}

			private void OnToolCloseUp(object sender, ToolDropdownEventArgs e)
			{
				this.tool.AfterToolCloseup -= new ToolDropdownEventHandler(this.OnToolCloseUp);
				this.Close();
			}
		}
		#endregion // NotifyIconOwnerForm Class

		#region ToolProvider Private Class
		/// <summary>
		/// Builds the built-in tool types from GUID ids for the manager's tool type registry.
		/// </summary>
		private class ToolProvider : IToolProvider
		{
			/// <summary>
			/// Registers sixteen tool types with localized display and instance names. All the
			/// registrations share one try block, so if one throws, the ones after it are skipped
			/// and the error is swallowed.
			/// </summary>
			internal ToolProvider()
			{
				try
				{
					UltraToolbarsManager.RegisterToolType(this, BUTTON_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeButton"), Infragistics.Shared.SR.GetString("CustomizeToolTypeButtonInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, COMBOBOX_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeCombobox"), Infragistics.Shared.SR.GetString("CustomizeToolTypeComboboxInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, CONTROLCONTAINER_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeControlContainer"), Infragistics.Shared.SR.GetString("CustomizeToolTypeControlContainerInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, FONTLIST_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeFontList"), Infragistics.Shared.SR.GetString("CustomizeToolTypeFontListInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, LABEL_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeLabel"), Infragistics.Shared.SR.GetString("CustomizeToolTypeLabelInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, LIST_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeList"), Infragistics.Shared.SR.GetString("CustomizeToolTypeListInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, MDIWINDOWLIST_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeMDIWindowList"), Infragistics.Shared.SR.GetString("CustomizeToolTypeMDIWindowListInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, POPUPCOLORLIST_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypePopupColorList"), Infragistics.Shared.SR.GetString("CustomizeToolTypePopupColorListInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, POPUPCONTROLCONTAINER_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypePopupControlContainer"), Infragistics.Shared.SR.GetString("CustomizeToolTypePopupControlContainerInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, POPUPMENU_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypePopupMenu"), Infragistics.Shared.SR.GetString("CustomizeToolTypePopupMenuInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, STATEBUTTON_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeStateButton"), Infragistics.Shared.SR.GetString("CustomizeToolTypeStateButtonInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, TEXTBOX_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeTextbox"), Infragistics.Shared.SR.GetString("CustomizeToolTypeTextboxInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, TASKPANE_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeTaskPane"), Infragistics.Shared.SR.GetString("CustomizeToolTypeTaskPaneInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, PROGRESSBAR_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeProgressBar"), Infragistics.Shared.SR.GetString("CustomizeToolTypeProgressBarInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, MASKEDEDIT_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypeMaskedEdit"), Infragistics.Shared.SR.GetString("CustomizeToolTypeMaskedEditInstanceName"), false);
					UltraToolbarsManager.RegisterToolType(this, POPUPGALLERY_TOOLID, Infragistics.Shared.SR.GetString("CustomizeToolTypePopupGallery"), Infragistics.Shared.SR.GetString("CustomizeToolTypePopupGalleryInstanceName"), false);
				}
				catch (Exception)
				{
				}
			}

			#region IToolProvider Members

			/// <summary>
			/// A new tool becomes the root tool of its own shared props; an unknown id returns null
			/// and skips that step.
			/// </summary>
			ToolBase IToolProvider.CreateToolInstance(Guid toolID, string key)
			{
				ToolBase toolReference = CreateToolInstanceHelper(toolID, key);
				if (toolReference != null)
					toolReference.SharedProps.InternalSetRootTool(toolReference);

				return toolReference;
			}

			/// <summary>
			/// Compares the id against each known tool GUID in turn and builds that tool with the
			/// given key, or returns null if none matches.
			/// </summary>
			private ToolBase CreateToolInstanceHelper(Guid toolID, string key)
			{
				if (toolID == UltraToolbarsManager.BUTTON_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.ButtonTool(key);

				if (toolID == UltraToolbarsManager.COMBOBOX_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.ComboBoxTool(key);

				if (toolID == UltraToolbarsManager.CONTROLCONTAINER_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.ControlContainerTool(key);

				if (toolID == UltraToolbarsManager.FONTLIST_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.FontListTool(key);

				if (toolID == UltraToolbarsManager.LABEL_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.LabelTool(key);

				if (toolID == UltraToolbarsManager.LIST_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.ListTool(key);

				if (toolID == UltraToolbarsManager.MDIWINDOWLIST_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.MdiWindowListTool(key);

				if (toolID == UltraToolbarsManager.POPUPCOLORLIST_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool(key);

				if (toolID == UltraToolbarsManager.POPUPCONTROLCONTAINER_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool(key);

				if (toolID == UltraToolbarsManager.POPUPMENU_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.PopupMenuTool(key);

				if (toolID == UltraToolbarsManager.STATEBUTTON_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.StateButtonTool(key);

				if (toolID == UltraToolbarsManager.TEXTBOX_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.TextBoxTool(key);

				if (toolID == UltraToolbarsManager.TASKPANE_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.TaskPaneTool(key);

				if (toolID == UltraToolbarsManager.PROGRESSBAR_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.ProgressBarTool(key);

				if (toolID == UltraToolbarsManager.MASKEDEDIT_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.MaskedEditTool(key);

				if (toolID == UltraToolbarsManager.POPUPGALLERY_TOOLID)
					return new Infragistics.Win.UltraWinToolbars.PopupGalleryTool(key);

				return null;
			}
			#endregion
		}
		#endregion // ToolProvider Private Class

		#region MessageFilterManager Class
		private partial class MessageFilterManager : System.Windows.Forms.IMessageFilter
		{
			/// <summary>
			/// Each thread gets its own filter instance and its own manager list, created on first
			/// use by Instance.
			/// </summary>
			[ThreadStatic]
			private static MessageFilterManager instance;

			/// <summary>
			/// Weak references keep registration from holding managers alive; dead entries are
			/// dropped whenever a manager is added or removed.
			/// </summary>
			System.Collections.Generic.List<WeakReference> managerList;

			/// <summary>
			/// Tracks whether this instance is currently attached as a message filter.
			/// </summary>
			bool isMessageFilterActive;

			private static MessageFilterManager Instance
			{
				get
				{
					if (MessageFilterManager.instance == null)
						MessageFilterManager.instance = new MessageFilterManager();

					return MessageFilterManager.instance;
				}
			}

			internal static void AddManager(UltraToolbarsManager manager)
			{
				Instance.AddToolbarManager(manager);
			}

			internal static void RemoveManager(UltraToolbarsManager manager)
			{
				Instance.RemoveToolbarManager(manager);
			}

			private MessageFilterManager() { }

			/// <summary>
			/// Walks the list backwards so RemoveAt does not shift entries still to be visited. A
			/// manager already present is not added again.
			/// </summary>
			private void AddToolbarManager(UltraToolbarsManager manager)
			{
				if (null == this.managerList)
					this.managerList = new System.Collections.Generic.List<WeakReference>();

				bool foundManager = false;

				for (int i = this.managerList.Count - 1; 0 <= i; i--)
				{
					UltraToolbarsManager targetManager = ToolbarsManagerUtilities.GetWeakReferenceTarget(this.managerList[i]) as UltraToolbarsManager;
					if (targetManager == null)
					{
						this.managerList.RemoveAt(i);
					}
					else if (targetManager.Equals(manager))
					{
						foundManager = true;
					}
				}

				if (!foundManager)
				{
					this.managerList.Add(new WeakReference(manager));
				}

				// Attach this instance's message filter.
				if (!isMessageFilterActive)
				{
					// If attaching throws, the error is swallowed and the flag stays false, so the
					// next add tries again.
					try
					{
						SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						if (Utilities.CanAssert)
							permission.Assert();

						Utilities.AddMessageFilter(this);
						isMessageFilterActive = true;
					}
					catch { }
				}
			}

			/// <summary>
			/// Removes every entry for the manager along with any dead ones, then detaches the
			/// filter once the list is empty.
			/// </summary>
			private void RemoveToolbarManager(UltraToolbarsManager manager)
			{
				if (null == this.managerList || 0 == this.managerList.Count)
					return;

				for (int i = this.managerList.Count - 1; 0 <= i; i--)
				{
					UltraToolbarsManager targetManager = ToolbarsManagerUtilities.GetWeakReferenceTarget(this.managerList[i]) as UltraToolbarsManager;
					if (targetManager == null)
					{
						this.managerList.RemoveAt(i);
					}
					else if (targetManager.Equals(manager))
					{
						this.managerList.RemoveAt(i);
					}
				}

				// detach this message filter if no more managers remain
				if (isMessageFilterActive && 0 == this.managerList.Count)
				{
					try
					{
						SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						if (Utilities.CanAssert)
							permission.Assert();

						Utilities.RemoveMessageFilter(this);
						isMessageFilterActive = false;
					}
					catch { }
				}
			}

			bool System.Windows.Forms.IMessageFilter.PreFilterMessage(ref Message msg)
			{
				return this.PreFilterMessageHelper(ref msg, null);
			}

			/// <summary>
			/// With manager null the message goes through the full routing; with a manager it is
			/// offered only to that manager. Messages not listed here return false and continue
			/// normally.
			/// </summary>
			private bool PreFilterMessageHelper(ref Message msg, UltraToolbarsManager manager = null)
			{
				if (null == this.managerList || 0 == this.managerList.Count)
					return false;

				switch (msg.Msg)
				{
					case NativeWindowMethods.WM_KEYDOWN:
					case NativeWindowMethods.WM_SYSKEYDOWN:
						{
							DeadKeyInfo deadKeyInfo;
							// The key is translated to characters up front so the managers can use
							// them through KeyDownInfo.
							char[] chars = NativeWindowMethods.VKeyToAscii(msg.WParam, out deadKeyInfo);

							KeyDownInfo keyDownInfo = new KeyDownInfo(chars, msg.WParam, deadKeyInfo);

							bool handled = null == manager ?
								this.ProcessMessage(ref msg, keyDownInfo) :
								this.ProcessMessage(ref msg, manager, keyDownInfo);

							// When no manager handles the key, the dead-key state saved in
							// KeyDownInfo is restored so normal text input still sees it.
							if (!handled)
								keyDownInfo.RestoreDeadKeys();
							else
								NativeWindowMethods.VKeyToAscii(msg.WParam, true, out deadKeyInfo);

							return handled;
						}
					case 0x007B: // WM_CONTEXTMENU
					case 0x00A1: // WM_NCLBUTTONDOWN
					case 0x00A4: // WM_NCRBUTTONDOWN
					case 0x00A7: // WM_NCMBUTTONDOWN
					case NativeWindowMethods.WM_KEYUP:
					case NativeWindowMethods.WM_SYSKEYUP:
					case NativeWindowMethods.WM_LBUTTONDOWN:
					case NativeWindowMethods.WM_RBUTTONDOWN:
					case NativeWindowMethods.WM_MBUTTONDOWN:
					case 0x020A: // WM_MOUSEWHEEL
						{
							// Mouse, context menu and key-up messages are routed the same way but
							// carry no key information.
							return null == manager ? 
								this.ProcessMessage(ref msg) :
								this.ProcessMessage(ref msg, manager, null);
						}
					default:
						break;
				}

				return false;
			}

			private bool ProcessMessage(ref Message msg)
			{
				return this.ProcessMessage(ref msg, null);
			}

			/// <summary>
			/// Offers the message in three passes, each manager at most once because its slot is
			/// set to null after its turn. First it tries managers docked directly in the active
			/// control or one of its parents, innermost first. Second, going up again, it tries the
			/// container's own manager and managers in sibling branches, stopping at a modal form
			/// and moving on to an owner form at the top. Last, if a WPF window is active, it tries
			/// managers on that window.
			/// </summary>
			private bool ProcessMessage(ref Message msg, KeyDownInfo keyDownInfo)
			{
				UltraToolbarsManager[] toolbarsManagerArray = this.VerifyManagerList();

				try
				{
					if (0 == toolbarsManagerArray.Length)
						return false;

					// The active control is read through the first live manager.
					Control activeControl = toolbarsManagerArray[0].ActiveControlOfActiveForm;
                    bool wpfWindowIsActive = false;

					bool isActiveWinFormsControlWpf = false;

					// If we couldn't find the currently active WinForms control, try to locate the WinForms control that has the user's attention
					//  (most likely based upon any WPF active window).
					//
					if (null == activeControl)
					{
						activeControl = WPFInteropUtilities.GetActiveWinFormsControl(out isActiveWinFormsControlWpf);

						// A WPF window counts as active only when WPF reported one and no WinForms
						// control was found for it.
						wpfWindowIsActive = isActiveWinFormsControlWpf && null == activeControl;
					}

					VeryifyManagerList(toolbarsManagerArray);

					Control testControl = activeControl;

					// First see if any control in the parent chain is directly a container for a toolbars manager
					for (; null != activeControl; activeControl = ToolbarsManagerUtilities.GetParent(activeControl))
					{
						for (int i = 0; i < toolbarsManagerArray.Length; i++)
						{
							UltraToolbarsManager toolbarsManager = toolbarsManagerArray[i];
							if (toolbarsManager == null)
								continue;

							if (toolbarsManager.dockWithinContainer == activeControl)
							{
								UltraToolbarsManager.KeyDownInfo previousKeyDownInfo = toolbarsManager.currentKeyDownInfo;
								try
								{
									toolbarsManager.currentKeyDownInfo = keyDownInfo;

									if (((System.Windows.Forms.IMessageFilter)toolbarsManager).PreFilterMessage(ref msg))
										return true;
								}
								finally
								{
									toolbarsManager.currentKeyDownInfo = previousKeyDownInfo;
								}

								// remove it so the containers aren't called again since we've
								// checked the message against this manager
								toolbarsManagerArray[i] = null;
								break;
							}
						}
					}

					// The second pass starts again from the same control as the first.
					activeControl = testControl;
					Control lastControl = null;

					while (null != activeControl)
					{
						// Then if this container has a sibling with a toolbars manager attached call it
						// Note: we just want to call the PreFilterMessage method not call ProcessMessage
						// since the code always skips the root managers
						UltraToolbarsManager foundContainerManager = null;

						for (int i = 0; i < toolbarsManagerArray.Length; i++)
						{
							UltraToolbarsManager toolbarsManager = toolbarsManagerArray[i];
							if (toolbarsManager == null)
								continue;

							if (toolbarsManager.dockWithinContainer == activeControl)
							{
								UltraToolbarsManager.KeyDownInfo previousKeyDownInfo = toolbarsManager.currentKeyDownInfo;
								try
								{
									toolbarsManager.currentKeyDownInfo = keyDownInfo;

									if (((System.Windows.Forms.IMessageFilter)toolbarsManager).PreFilterMessage(ref msg))
										return true;
								}
								finally
								{
									toolbarsManager.currentKeyDownInfo = previousKeyDownInfo;
								}

								// remove it so the containers aren't called again since we've
								// checked the message against this manager
								toolbarsManagerArray[i] = null;
								// Remembered so the sibling check below does not offer the message
								// to this manager again.
								foundContainerManager = toolbarsManager;
								break;
							}
						}

						if (MessageFilterManager.IsMessageHandledBySiblingToolbarManager(ref msg,
								activeControl, lastControl,
								foundContainerManager, toolbarsManagerArray,
								keyDownInfo))
							return true;

						// If we've hit a modeless dialog or the top level control in <activeControl>'s hierarchy then exit -
						// since we don't want to allow key processing by a manager in a control above the modeless dialog.
						if (activeControl is Form && ((Form)activeControl).Modal)
						{
							return false;
						}

						// The level just checked is passed to the next sibling check so the branch
						// already walked is skipped.
						lastControl = activeControl;
						Control newActiveControl = ToolbarsManagerUtilities.GetParent(activeControl);
						if (newActiveControl == null)
						{
							Form activeForm = activeControl as Form;
							if (null != activeForm)
							{
								// When the walk reaches a form with no parent, it carries on from
								// the active control of that form's owner; lastControl is cleared
								// because the owner's hierarchy has not been walked.
								activeControl = UltraToolbarsManager.GetActiveControl(ToolbarsManagerUtilities.GetOwner(activeForm));
								lastControl = null;
							}
							else
								activeControl = null;
						}
						else
						{
							activeControl = newActiveControl;
						}
					}

					// If a WPF window is active see if any UltraToolbarsManager is contained in the window and forward this message to that instance if so.
					if (wpfWindowIsActive)
					{
						// Runs only after the parent walks, for managers not yet tried.
						for (int i = 0; i < toolbarsManagerArray.Length; i++)
						{
							UltraToolbarsManager toolbarsManager = toolbarsManagerArray[i];
							if (toolbarsManager == null)
								continue;

							if (WPFInteropUtilities.IsControlOnActiveWpfWindow(toolbarsManager.DockWithinContainer, false))
							{
								UltraToolbarsManager.KeyDownInfo previousKeyDownInfo = toolbarsManager.currentKeyDownInfo;
								try
								{
									toolbarsManager.currentKeyDownInfo = keyDownInfo;

									if (((System.Windows.Forms.IMessageFilter)toolbarsManager).PreFilterMessage(ref msg))
										return true;
								}
								finally
								{
									toolbarsManager.currentKeyDownInfo = previousKeyDownInfo;
								}

								// remove it so the containers aren't called again since we've
								// checked the message against this manager
								toolbarsManagerArray[i] = null;
							}
						}

					}
				}
				catch (System.Security.SecurityException)
				{ }

				return false;
			}


		/// <summary>
		/// Offers the message only to the given manager, and only while that manager is still in
		/// the live list; no parent walk is made.
		/// </summary>
		internal bool ProcessMessage(ref Message msg, UltraToolbarsManager manager, KeyDownInfo keyDownInfo)
		{
			// If we've got no managers - we have nothing to do.
			if (null == this.managerList || 0 == this.managerList.Count)
				return false;

			// Go through the list of managers and make sure they are not null - if they are removed them from the list.
			UltraToolbarsManager[] toolbarsManagerArray = this.VerifyManagerList();

			if (0 == toolbarsManagerArray.Length)
				return false;

			VeryifyManagerList(toolbarsManagerArray);

			// A manager not in the list, or whose weak reference has died, gets -1 and the message
			// is not handled.
			int indexOfManager = Array.IndexOf(toolbarsManagerArray, manager);
			if (-1 == indexOfManager)
				return false;

			UltraToolbarsManager.KeyDownInfo previousKeyDownInfo = manager.currentKeyDownInfo;
			try
			{
				manager.currentKeyDownInfo = keyDownInfo;

				if (((System.Windows.Forms.IMessageFilter)manager).PreFilterMessage(ref msg))
					return true;
			}
			finally
			{
				manager.currentKeyDownInfo = previousKeyDownInfo;
			}

			return false;
		}

			/// <summary>
			/// Tries every remaining manager other than mgrToSkip whose container lies inside
			/// container without passing through lastCheckedContainer. The slot is cleared before
			/// the call so the manager is not offered the message again even if its filter throws.
			/// </summary>
			private static bool IsMessageHandledBySiblingToolbarManager(ref Message msg,
				Control container, Control lastCheckedContainer, UltraToolbarsManager mgrToSkip,
				UltraToolbarsManager[] mgrList, UltraToolbarsManager.KeyDownInfo keyDownInfo)
			{
				for (int i = 0; i < mgrList.Length; ++i)
				{
					UltraToolbarsManager toolbarsManager = mgrList[i];
					if (toolbarsManager != mgrToSkip &&
						toolbarsManager != null &&
						IsSiblingToolbarManagerContainer(toolbarsManager.DockWithinContainer, container, lastCheckedContainer))
					{
						mgrList[i] = null;

						UltraToolbarsManager.KeyDownInfo previousKeyDownInfo = toolbarsManager.currentKeyDownInfo;
						try
						{
							toolbarsManager.currentKeyDownInfo = keyDownInfo;

							if (((System.Windows.Forms.IMessageFilter)toolbarsManager).PreFilterMessage(ref msg))
								return true;
						}
						finally
						{
							toolbarsManager.currentKeyDownInfo = previousKeyDownInfo;
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Walks up from the manager's container. The answer is false on reaching
			/// lastContainerChecked, on passing an MDI child form, or at the root; it is true on
			/// reaching container. With container Form1 and lastContainerChecked PanelA, a manager
			/// on PanelB in Form1 gives true, and one inside PanelA gives false.
			/// </summary>
			private static bool IsSiblingToolbarManagerContainer(Control mgrContainer, Control container, Control lastContainerChecked)
			{
				try
				{
					UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
					if (Utilities.CanAssert)
						permission.Assert();

					while (mgrContainer != null)
					{
						if (mgrContainer == lastContainerChecked)
						{
							return false;
						}

						Form form = mgrContainer as Form;

						// The MDI child test comes after this one, so an MDI child that is itself
						// the container still matches.
						if (mgrContainer == container)
						{
							return true;
						}

						if (null != form &&
							form.IsMdiChild)
						{
							return false;
						}

						mgrContainer = mgrContainer.Parent;
					}
				}
				catch (System.Security.SecurityException)
				{ }

				return false;
			}

			/// <summary>
			/// Routes a message through this thread's instance without waiting for the installed
			/// filter, either to all managers or only to the given one.
			/// </summary>
			internal static bool ProcessPreFilterMessage(ref Message msg, UltraToolbarsManager manager = null)
			{
				return MessageFilterManager.Instance.PreFilterMessageHelper(ref msg, manager);
			}
		}
		#endregion // MessageFilterManager Class
	}
	#endregion
}
