/*
 * Holds the nested helper types of the form manager. A partial NativeWindow subclasser decides
 * when a form's size must be corrected during a window-position change and hooks the design
 * surface's Loaded event through reflection. A dock-area accessibility object puts the form-style
 * settings object ahead of the base children. A watcher records whether the host Form or
 * UserControl raised Load. Value types carry the state used for appearance resolution and the
 * system menu, an enum numbers the cached button bitmaps, and static utilities turn icons into
 * images and check the OS version.
 */
#region Using directives

using Infragistics.Shared;
using System;

using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using System.IO;
using System.Security;
using System.Reflection;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// A component which gives control of the form's border, caption, and system buttons.
	/// </summary>
	public partial class UltraFormManager : UltraComponentControlManagerBase, 
		Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolbarsManager, IHandleUserPreferenceChanged
	{
		#region NativeWindow Management

		#region FormSubclasser Class

		private partial class FormSubClasser : NativeWindow
		{
			/// <summary>
			/// Gets a value indicating whether ShouldFixSizeOnNextWindowPosChanging is set.
			/// </summary>
			public bool ShouldFixSizeOnNextWindowPosChanging
			{
				// Reading this property changes state, because each true result uses up one count.
				// The correction counter is checked first: with a count of 2, the first two reads
				// return true and the count ends at 0. After that, each read uses up one
				// auto-scale check and returns true only when Form's private auto-scale base size
				// is non-empty. Two reads in a row can therefore give different answers.
				get
				{
					if ( this.correctFormSizeInWindowPosChangingCount > 0 )
					{
						this.correctFormSizeInWindowPosChangingCount--;
						return true;
					}

					if ( this.performAutoScaleBaseSizeCheckCount > 0 )
					{
						// The check count drops before the reflection attempt, so a read that
						// fails and is swallowed below still uses up that check and returns false.
						this.performAutoScaleBaseSizeCheckCount--;

						try
						{	
							// DeclaredOnly limits the lookup to fields declared on Form itself. If
							// the field is not found, @field is null and GetValue throws, which
							// the empty catch turns into a false result.
							FieldInfo @field = typeof( Form ).GetField( "autoScaleBaseSize", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
							Size autoScaleBaseSize = (Size)@field.GetValue( this.form );
							if ( !autoScaleBaseSize.IsEmpty )
								return true;
						}
						catch	{ }
					}

					return false;
				}
			}

			#region DesignerHost

			/// <summary>
			/// Null when the form has no site; otherwise whatever the site's service lookup
			/// returns, which may also be null. The designer-loading check, the ClientSize change
			/// handler and the design surface lookup all go through it.
			/// </summary>
			private IDesignerHost DesignerHost
			{
				get
				{
					ISite site = this.form.Site;
					return null != site ? (IDesignerHost)site.GetService( typeof(IDesignerHost) ) : null;
				}
			}

			#endregion //DesignerHost

			#region ComponentChangeService

			/// <summary>
			/// Follows the same site lookup as DesignerHost, so it yields null when the form is not
			/// sited.
			/// </summary>
			private IComponentChangeService ComponentChangeService
			{
				get
				{
					ISite site = this.form.Site;
					return null != site ? (IComponentChangeService)site.GetService( typeof(IComponentChangeService) ) : null;
				}
			}

			#endregion //ComponentChangeService

			#region GetDesignSurfaceLoadedEventInfo

			/// <summary>
			/// Resolves the design surface types by assembly-qualified name, so there is no
			/// compile-time reference to them. It then binds a delegate of the Loaded handler type
			/// to this instance's private OnDesignSurfaceLoaded. Returns false when there is no
			/// designer host, when a type, service, event or method is missing, or when any
			/// reflection step throws. The out values can be partly set on false, so callers use
			/// them only on true.
			/// </summary>
			private bool GetDesignSurfaceLoadedEventInfo(out object designSurface, out EventInfo loadedEvent, out Delegate loadedEventHandler)
			{
				designSurface = null;
				loadedEvent = null;
				loadedEventHandler = null;

				try
				{
					IDesignerHost designerHost = this.DesignerHost;
					if (designerHost == null)
						return false;

					// The design surface types are resolved by name.
					//
					Type designSurfaceType = Type.GetType("System.ComponentModel.Design.DesignSurface,System.Design");
					if (designSurfaceType == null)
						return false;
					// The surface is requested from the designer host using the type resolved at
					// run time.
					designSurface = designerHost.GetService(designSurfaceType);

					if (designSurface == null)
						return false;

					Type loadedEventHandlerType = Type.GetType("System.ComponentModel.Design.LoadedEventHandler,System.Design");

					loadedEvent = designSurfaceType.GetEvent("Loaded");
					MethodInfo onDesignSurfaceLoadedMethod = this.GetType().GetMethod("OnDesignSurfaceLoaded", BindingFlags.Instance | BindingFlags.NonPublic);

					if (loadedEventHandlerType == null || loadedEvent == null || onDesignSurfaceLoadedMethod == null)
						return false;

					// CreateDelegate throws if the handler's signature cannot bind to the resolved
					// delegate type, and the catch below reports that as false.
					loadedEventHandler = Delegate.CreateDelegate(loadedEventHandlerType,
						this, onDesignSurfaceLoadedMethod);

					return true;
				}
				catch (Exception)
				{
				}

				return false;
			}

			#endregion //GetDesignSurfaceLoadedEventInfo

			#region HookDesignSurfaceLoaded

			private void HookDesignSurfaceLoaded()
			{
				object designSurface;
				EventInfo loadedEvent;
				Delegate loadedEventHandler;

				// Hooking does nothing outside a designer, because the lookup fails there.
				if (this.GetDesignSurfaceLoadedEventInfo(out designSurface, out loadedEvent, out loadedEventHandler))
					loadedEvent.AddEventHandler(designSurface, loadedEventHandler);
			}

			#endregion //HookDesignSurfaceLoaded

			#region UnhookDesignSurfaceLoaded

			private void UnhookDesignSurfaceLoaded()
			{
				object designSurface;
				EventInfo loadedEvent;
				Delegate loadedEventHandler;

				// This builds a fresh delegate rather than reusing the one added in
				// HookDesignSurfaceLoaded. Removal still matches because delegate equality
				// compares the target and the method.
				if (this.GetDesignSurfaceLoadedEventInfo(out designSurface, out loadedEvent, out loadedEventHandler))
					loadedEvent.RemoveEventHandler(designSurface, loadedEventHandler);
			}

			#endregion // UnhookDesignSurfaceLoaded

			#region HasMenu

			private bool FormHasMenu
			{
				get
				{
					// An empty main menu or a form that is not top-level counts as having no menu.
					// The result is the menu flag passed to AdjustWindowRectEx in
					// GetNonClientSize, so it decides whether a menu bar is included in the
					// non-client size.
					return this.form.TopLevel && 
						this.form.Menu != null && 
						this.form.Menu.MenuItems.Count > 0;
				}
			}

			#endregion //HasMenu

			#region ComponentChanging

			/// <summary>
			/// Reacts only to ClientSize changes on this form. When there is no designer host or no
			/// transaction is open, it arms a size correction for the next window-position change.
			/// Changes made inside a designer transaction are left alone.
			/// </summary>
			private void OnComponentChanging(object sender, ComponentChangingEventArgs e)
			{
				System.ComponentModel.PropertyDescriptor pd = e.Member as PropertyDescriptor;

				if (e.Component == this.form &&
					pd != null &&
					pd.Name == "ClientSize")
				{
					IDesignerHost host = this.DesignerHost;

					if (host == null || host.InTransaction == false)
						this.FixSizeOnNextWindowPosChanging();
				}
			}

			#endregion //ComponentChanging

			#region OnHandleChange

			/// <summary>
			/// NativeWindow calls this whenever the handle is assigned or released. If the form has
			/// lost its handle while neither the form nor the manager is disposed, it marks that a
			/// handle must be assigned again and asks the manager to reinstall its hook. The
			/// disposed checks keep teardown from hooking again.
			/// </summary>
			protected override void OnHandleChange()
			{
				if (!this.form.IsHandleCreated && 
					!this.form.IsDisposed && 
					!this.formManager.IsDisposed)
				{
					this.assignHandleNeeded = true;
					this.formManager.InstallHook();
				}

				base.OnHandleChange();
			}

			#endregion //OnHandleChange		
	
			#region OnDesignSurfaceLoaded

			/// <summary>
			/// Invoked through the delegate built in GetDesignSurfaceLoadedEventInfo. It arms a
			/// size correction only when IsManagerDefinedOnBaseForm is true.
			/// </summary>
			private void OnDesignSurfaceLoaded(object sender, System.EventArgs args)
			{
				if (this.IsManagerDefinedOnBaseForm)
					this.FixSizeOnNextWindowPosChanging();
			}

			#endregion // OnDesignSurfaceLoaded

			#region IsDesignerLoading

			private bool IsDesignerLoading
			{
				get
				{
					IDesignerHost host = this.DesignerHost;
					return host != null && host.Loading;
				}
			}

			#endregion //IsDesignerLoading

			#region DesignMode

			/// <summary>
			/// True only when the form is sited and that site reports design mode.
			/// </summary>
			private bool DesignMode
			{
				get
				{
					ISite site = this.form.Site;
					return site != null && site.DesignMode;
				}
			}

			#endregion //DesignMode

			#region GetNonClientSize

			/// <summary>
			/// Places a rectangle of the client size at the origin and lets AdjustWindowRectEx grow
			/// it by the frame, caption and menu implied by the form's current style and extended
			/// style. It returns the growth only. For example, a 300x200 client grown to 316x239
			/// gives 16x39. A SecurityException yields Size.Empty instead.
			/// </summary>
			private Size GetNonClientSize(Size clentSize)
			{
				NativeWindowMethods.RECT rectClient = new NativeWindowMethods.RECT(0, 0, clentSize.Width, clentSize.Height);

				try
				{
					// GWL_STYLE
					IntPtr ptr = NativeWindowMethods.GetWindowLong(
						this.form.Handle, -16 );
					// ToInt64 followed by the int cast keeps the low 32 bits, which hold the style
					// flags in both 32-bit and 64-bit processes.
					int lStyle = (int)ptr.ToInt64();

					// GWL_EXSTYLE
					ptr = NativeWindowMethods.GetWindowLong(
						this.form.Handle, -20 );
					int lExStyle = (int)ptr.ToInt64();

					NativeWindowMethods.AdjustWindowRectExApi(ref rectClient,
						lStyle,FormHasMenu, lExStyle);
				}
				catch ( SecurityException )
				{
					return Size.Empty;
				}

				// AdjustWindowRectEx moves left and top into negative values, so the rectangle's
				// size includes the added margins on both sides.
				Rectangle rect = rectClient.Rect;
				Size size = rect.Size;

				return new Size(size.Width - clentSize.Width,
					size.Height - clentSize.Height);
			}

			#endregion //GetNonClientSize

			#region IsManagerDefinedOnBaseForm

			/// <summary>
			/// Compares the type recorded on the manager with FormBaseType. The result changes
			/// between design time and run time, because FormBaseType uses the form's own type in
			/// design mode and its direct base type otherwise.
			/// </summary>
			private bool IsManagerDefinedOnBaseForm
			{
				get
				{
					return this.formManager.formBaseType != this.FormBaseType;
				}
			}

			#endregion //IsManagerDefinedOnBaseForm

			#region FormBaseType

			/// <summary>
			/// In design mode this is the form's own runtime type; at run time it is that type's
			/// direct base type.
			/// </summary>
			private Type FormBaseType
			{
				get
				{
					ISite site = this.form.Site;
					Type formType = this.form.GetType();

					if (site != null && site.DesignMode)
						return formType;

					return formType.BaseType;
				}
			}

			#endregion // FormBaseType
		}

		#endregion //FormSubclasser Class

		#endregion NativeWindow Management

		#region UIAutomation Related

		/// <summary>
		/// AccessibleObject for a dock area.
		/// </summary>
		public class DockAreaAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			#region Private Members

			/// <summary>
			/// The dock area this accessible object describes. Its visibility flag decides the
			/// child numbering used by GetChild, GetChildCount and Navigate.
			/// </summary>
			private UltraFormDockArea dockArea;

			#endregion //Private Members

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the DockAreaAccessibleObject class.
			/// </summary>
			/// <param name="dockArea">The form dock area.</param>
			public DockAreaAccessibleObject(UltraFormDockArea dockArea)
				: base(dockArea)
			{
				this.dockArea = dockArea;
			}
			#endregion //Constructor

			#region Properties

			#region Bounds

			/// <summary>
			/// Gets the location
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					return base.Bounds;
				}
			}
			#endregion //Bounds

			#region DefaultAction
			/// <summary>
			/// Returns the default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return base.DefaultAction;
				}
			}
			#endregion //DefaultAction

			#region DockArea
			/// <summary>
			/// Returns the associated <see cref="UltraFormDockArea"/> instance.
			/// </summary>
			public UltraFormDockArea DockArea
			{
				get { return this.dockArea;}
			}
			#endregion //DockArea

			#region Name

			/// <summary>
			/// Returns/sets the name of the object. If the name set to empty string, the default
			/// name will be used.
			/// </summary>
			public override string Name
			{
				get
				{
					// An explicitly set non-empty name takes priority. Setting an empty string
					// therefore brings back the position-based default.
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					name = null;
					// Each docked position maps to a localized resource string. Any other position
					// leaves the name null.
					switch (this.dockArea.DockedPosition)
					{
						case DockedPosition.Top:
							name = SR.GetString("AccessibleName_DockTop");
							break;
						case DockedPosition.Bottom:
							name = SR.GetString("AccessibleName_DockBottom");
							break;
						case DockedPosition.Left:
							name = SR.GetString("AccessibleName_DockLeft");
							break;
						case DockedPosition.Right:
							name = SR.GetString("AccessibleName_DockRight");
							break;
					}

					return name;
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion //Name	
	
			#region State

			/// <summary>
			/// Gets the state of the tool.
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{
					// Reports no states, whatever the dock area's condition.
					return AccessibleStates.None;
				}
			}
			#endregion //State
			#endregion //Properties

			#region methods

			#region DoDefaultAction
			/// <summary>
			/// Performs the default action.
			/// </summary>
			public override void DoDefaultAction()
			{
			}
			#endregion DoDefaultAction

			#region GetChild

			/// <summary>
			/// Retrieves the child object with the specified index.
			/// </summary>
			/// <param name="index">The zero-based index of the child.</param>
			public override AccessibleObject GetChild(int index)
			{
				try
				{
					// When the form-style area is visible in this dock area, it takes index 0 and
					// every base child moves up by one. For example, index 2 returns base child 1.
					// Any exception makes the method return null.
					if (dockArea.IsUltraFormAreaVisibleInDockArea)
					{
						if (index == 0)
							return dockArea.FormManager.FormStyleSettings.AccessibilityObject;

						index--;
					}

					return base.GetChild(index);
				}
				catch (Exception e)
				{
					if (e == null)
						throw;
				}

				return null;
			}
			#endregion //GetChild

			#region GetChildCount
			/// <summary>
			/// Retrieves the number of children belonging to an accessible object.
			/// </summary>
			public override int GetChildCount()
			{
				// Must stay consistent with GetChild: the base count plus one slot for the
				// form-style area when it is visible.
				int childCount = 0;

				if (dockArea.IsUltraFormAreaVisibleInDockArea)
					childCount += 1;

				childCount += base.GetChildCount();

				return childCount;
			}		
			#endregion //GetChildCount

			#region HitTest
			/// <summary>
			/// Retrieves the object registered to receive input events and located at the specified location.
			/// </summary>
			/// <param name="x">The horizontal screen coordinate.</param>
			/// <param name="y">The vertical screen coordinate.</param>
			public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
			{
				return base.HitTest(x, y);
			}

			#endregion //HitTest
	
			#region GetSelected

			/// <summary>
			/// Gets the object that is currently selected.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				return null;
			}

			#endregion //GetSelected

			#region GetFocused

			/// <summary>
			/// Gets the object that has the keyboard focus.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetFocused()
			{
				return null;
			}

			#endregion //GetFocused
	
			#region Navigate

			/// <summary>
			/// Navigates to another accessibility object.
			/// </summary>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Only FirstChild and LastChild are handled; every other direction returns null.
				// For example, a visible form-style area plus 3 base children gives a count of 4,
				// so LastChild is GetChild(3), which is base child 2.
				if (navdir == AccessibleNavigation.FirstChild || navdir == AccessibleNavigation.LastChild)
				{
					int childCount = this.GetChildCount();
					if (childCount == 0)
						return null;

					if (navdir == AccessibleNavigation.FirstChild)
						return this.GetChild(0);

					int lastChildIndex = childCount - 1;

					AccessibleObject oLastChild = this.GetChild(lastChildIndex);

					return oLastChild;
				}

				return null;
			}

			#endregion //Navigate

			#region Select

			/// <summary>
			/// Changes selection or moves the keyboard focus of the accessible object.
			/// </summary>
			/// <param name="flags">A bitwise combination of AccessibleSelection values that specifies the type of selection.</param>
			public override void Select(AccessibleSelection flags)
			{
			}

			#endregion // Select 

			#endregion //methods
		}

		#endregion //UIAutomation

		#region LoadEventWatcher
		/// <summary>
		/// Subscribes to the manager's Form Load event. When there is no form, it subscribes
		/// instead to the container found by FindContainer, provided that container is a
		/// UserControl. WasLoadFired turns true once Load is raised while subscribed and stays
		/// true. If neither a form nor a UserControl is found, it never turns true. Dispose is
		/// implemented explicitly, so it is reached through IDisposable, for example with a using
		/// block.
		/// </summary>
		private class LoadEventWatcher : IDisposable
		{
			private System.Windows.Forms.Form form;
			private bool wasloadFired = false;
			private System.Windows.Forms.UserControl userControl;

			public LoadEventWatcher(UltraFormManager manager)
			{
				this.form = manager.Form;
				if (this.form != null)
					this.form.Load += OnLoad;
				else
				{
					object container = manager.FindContainer();

					userControl = container as UserControl;
					if (userControl != null)
						userControl.Load += OnLoad;
				}
			}

			/// <summary>
			/// Unsubscribes from whichever of the two Load events was hooked, so the watcher does
			/// not keep handling Load after it is disposed.
			/// </summary>
			void IDisposable.Dispose()
			{
				if (this.form != null)
					this.form.Load -= OnLoad;

				if (this.userControl != null)
					this.userControl.Load -= OnLoad;
			}

			private void OnLoad(object sender, EventArgs e)
			{
				this.wasloadFired = true;
			}

			public bool WasLoadFired
			{
				get { return this.wasloadFired; }
			}
		}
		#endregion // LoadEventWatcher

		#region AppearanceResolutionPhase enum

		/// <summary>
		/// The stage recorded in ResolveAppearancePhaseInfo.Phase. The struct's constructor starts
		/// at Initial.
		/// </summary>
		internal enum AppearanceResolutionPhase
		{
			Initial,
			HotTrack,
			Pressed,
			Tool,
			ToolOwner,
			Final,
		}
		#endregion // AppearanceResolutionPhase enum

		#region ResolveAppearancePhaseInfo struct
		// Carries the information used while resolving the appearance of
		// the caption buttons, such as the role, the button state and style.
		//
		private struct ResolveAppearancePhaseInfo
		{
			/// <summary>
			/// Only the phase can change after construction, through SetPhase. Because this is a
			/// struct, SetPhase on a copy leaves the original's phase unchanged, so it must be
			/// called on the stored variable itself.
			/// </summary>
			private UltraFormManager.AppearanceResolutionPhase	phase;
			private UIRole										uiRole;
			private UIRole										ownerUIRole;

			private bool										drawAsActive;
			private bool										drawAsPressed;
			private bool										isActiveTool;
			private UIElementButtonStyle						buttonStyle;

			private object										context;

			private bool										isMaximizedMdiChild;
			private SystemButtonId								menuId;

			internal ResolveAppearancePhaseInfo(
				UIRole uiRole, UIRole ownerUIRole,
				bool drawAsActive, bool drawAsPressed, bool isActiveTool,
				bool isMaximizedMdiChild, SystemButtonId menuId, UIElementButtonStyle buttonStyle,
				object context)
			{
				this.phase = AppearanceResolutionPhase.Initial;
				this.drawAsActive = drawAsActive;
				this.drawAsPressed = drawAsPressed;

				this.uiRole = uiRole;
				this.ownerUIRole = ownerUIRole;
				this.isActiveTool = isActiveTool;

				this.isMaximizedMdiChild = isMaximizedMdiChild;
				this.menuId = menuId;
				this.buttonStyle = buttonStyle;
				this.context = context;
			}

			internal void SetPhase(AppearanceResolutionPhase phase)
			{
				this.phase = phase;
			}

			public AppearanceResolutionPhase Phase
			{
				get { return this.phase; }
			}

			public UIRole UIRole
			{
				get { return this.uiRole; }
			}

			public UIRole OwnerUIRole
			{
				get { return this.ownerUIRole; }
			}

			public bool DrawAsActive
			{
				get { return this.drawAsActive; }
			}

			public bool DrawAsPressed
			{
				get { return this.drawAsPressed; }
			}

			public bool IsActiveTool
			{
				get { return this.isActiveTool; }
			}

			public bool IsMaximizedMdiChild
			{
				get { return this.isMaximizedMdiChild; }
			}

			public SystemButtonId MenuId
			{
				get { return this.menuId; }
			}

			public UIElementButtonStyle ButtonStyle
			{
				get { return this.buttonStyle; }
			}

			internal object Context
			{
				get { return this.context; }
			}
		}
		#endregion // ResolveAppearancePhaseInfo struct

		#region ResolveAppearanceRibbonButtonInfo struct
		internal struct ResolveAppearanceRibbonButtonInfo
		{
			private UIElementButtonType buttonType;
			private UIElementButtonState buttonState;

			internal ResolveAppearanceRibbonButtonInfo(UIElementButtonType buttonType, UIElementButtonState buttonState)
			{
				this.buttonType = buttonType;
				this.buttonState = buttonState;
			}

			#region ButtonType
			/// <summary>
			/// Returns the buttontype.
			/// </summary>
			public UIElementButtonType ButtonType
			{
				get { return this.buttonType; }
			}
			#endregion //ButtonType

			#region IsMouseDown
			/// <summary>
			/// Indicates whether the mouse is down on the button.
			/// </summary>
			public bool IsMouseDown
			{
				// Each Is property masks one flag out of the combined button state, so several can
				// be true at once.
				get { return UIElementButtonState.MouseDown == (this.buttonState & UIElementButtonState.MouseDown); }
			}
			#endregion //IsMouseDown

			#region IsStateButton
			/// <summary>
			/// Indicates whether the button has a <b>ButtonType</b> other than <b>None</b>.
			/// </summary>
			public bool IsStateButton
			{
				// Compares the enum with the literal zero. Any non-zero button type counts as a
				// state button.
				get { return 0 != this.ButtonType; }
			}
			#endregion //IsStateButton

			#region IsStateButtonDown
			/// <summary>
			/// Indicates whether the state button is down.
			/// </summary>
			public bool IsStateButtonDown
			{
				get { return UIElementButtonState.StateButtonDown == (this.buttonState & UIElementButtonState.StateButtonDown); }
			}
			#endregion //IsStateButtonDown

			#region IsMouseOver
			/// <summary>
			/// Indicates whether the mouse is over the button.
			/// </summary>
			public bool IsMouseOver
			{
				get { return UIElementButtonState.MouseOver == (this.buttonState & UIElementButtonState.MouseOver); }
			}
			#endregion //IsMouseOver
		}
		#endregion // ResolveAppearanceRibbonButtonInfo

		#region ShowSystemMenuInfo class
		// Information obtained prior to showing the system menu.
		//
		internal class ShowSystemMenuInfo
		{
			/// <summary>
			/// A plain holder whose fields are public to the assembly and can still be changed
			/// after construction.
			/// </summary>
			internal ShowSystemMenuInfo(Point screenPoint, bool controlBox, Form form, Rectangle exclusionRect, bool showMenuUp, bool force)
			{
				this.screenPoint = screenPoint;
				this.controlBox = controlBox;
				this.form = form;
				this.exclusionRect = exclusionRect;
				this.showMenuUp = showMenuUp;
				this.force = force;
			}

			internal Point screenPoint;
			internal bool controlBox;
			internal Form form;
			internal Rectangle exclusionRect;
			internal bool showMenuUp;
			internal bool force;
		}
		#endregion // ShowSystemMenuInfo class

		#region CachedBitmapIndex enum

		/// <summary>
		/// Slots for the cached bitmaps. The values 0 through 44 are each used exactly once, but
		/// not in declaration order: ContextHelp takes 38 between entries 30 and 31. NextIndex is
		/// one past the highest value. Any new entry needs an unused value.
		/// </summary>
		private enum CachedBitmapIndex
		{
			CloseWindow = 0,
			RestoreWindow = 1,
			MinimizeWindow = 2,
			MaximizeWindow = 3,
			CloseWindow2007Blue = 4,
			MinimizeWindow2007Blue = 5,
			RestoreWindow2007Blue = 6,
			MinimizeWindowMdi2007Blue = 7,
			MaximizeWindow2007Blue = 8,
			MaximizeWindowMdi2007Blue = 9,
			RestoreWindowMdi2007Blue = 10,
			CloseWindowMdi2007Blue = 11,
			CloseWindow2007Black = 12,
			MinimizeWindow2007Black = 13,
			RestoreWindow2007Black = 14,
			MinimizeWindowMdi2007Black = 15,
			MaximizeWindow2007Black = 16,
			MaximizeWindowMdi2007Black = 17,
			RestoreWindowMdi2007Black = 18,
			CloseWindowMdi2007Black = 19,
			CloseWindow2007Silver = 20,
			MinimizeWindow2007Silver = 21,
			RestoreWindow2007Silver = 22,
			MinimizeWindowMdi2007Silver = 23,
			MaximizeWindow2007Silver = 24,
			MaximizeWindowMdi2007Silver = 25,
			RestoreWindowMdi2007Silver = 26,
			CloseWindowMdi2007Silver = 27,
			ContextHelp2007Blue = 28,
			ContextHelp2007Black = 29,
			ContextHelp2007Silver = 30,
			ContextHelp = 38,
			MdiCaptionCloseButton = 31,
			MdiCaptionRestoreButton = 32,
			MdiCaptionMinimizeButton = 33,
			CloseWindow2010 = 34,
			MinimizeWindow2010 = 35,
			RestoreWindow2010 = 36,
			MaximizeWindow2010 = 37,
			ContextHelp2010 = 39,
			CloseWindow2013 = 40,
			MinimizeWindow2013 = 41,
			RestoreWindow2013 = 42,
			MaximizeWindow2013 = 43,
			ContextHelp2013 = 44,
			NextIndex = 45,
		}

		#endregion // CachedBitmapIndex enum

		#region Delegates

		private delegate void DisposeToolTipDelegate(ToolTip toolTip);

		private delegate void SynchronizeFormDisplayStyleDelegate(bool initializing);

		#endregion // Delegates

		#region MouseAction enum

		/// <summary>
		/// Each action has an explicit numeric value from 0 to 3.
		/// </summary>
		internal enum MouseAction
		{
			MouseDown = 0,
			MouseUp = 1,
			MouseMove = 2,
			MouseDoubleClick = 3,
		}

		#endregion // MouseAction enum
    }

    #region UltraFormUtilities

    internal class UltraFormUtilities
    {
        /// <summary>
        /// Three strategies are tried in turn, and every failure is swallowed, so image may come
        /// back null. First, when the icon's size differs from the requested size, a resized icon
        /// is made and its bitmap is used. Second, the icon is saved to a memory stream and loaded
        /// as an image. Third, the icon is converted directly to a bitmap. When imageStream comes
        /// back non-null, the image was loaded from it, and GDI+ needs that stream open for the
        /// image's lifetime, so the caller owns both.
        /// </summary>
        internal static void GetImageFromIcon(Icon icon, Size imageSize, out System.Drawing.Image image, out Stream imageStream)
        {
            image = null;
            imageStream = null;

            try
            {
                bool isDirty = true;

                if (icon.Size != imageSize)
                {
                    try
                    {
                        // The size of the new icon may differ from the requested size
                        System.Drawing.Icon newIcon = new System.Drawing.Icon(icon, imageSize);

                        // The new icon is compared with the original size, not the requested one.
                        // For example, a 32x32 original with 16x16 requested that yields a 16x16
                        // icon uses the bitmap. If the icon only holds a 32x32 image, the result
                        // is 32x32 again and the stream path runs instead.
                        if (newIcon.Size != icon.Size)
                        {
                            image = newIcon.ToBitmap();
                            isDirty = false;
                        }

                        // Disposes the temporary icon. ToBitmap has already produced a separate
                        // bitmap, so the returned image stays valid.
                        if (newIcon != icon)
                            newIcon.Dispose();
                    }
                    catch { }
                }

                if (isDirty)
                {
                    imageStream = new MemoryStream();
                    icon.Save(imageStream);

                    // now set the position to the start for the image to load properly
                    imageStream.Position = 0;

                    try
                    {
                        image = Image.FromStream(imageStream);
                    }
                    catch
                    {
                        // if we can't create the image from the stream (which happens
                        // with some icons) then we will convert the icon to a bitmap directly.                        
                        imageStream.Close();
                        // The stream is closed and set to null here, so the caller never receives
                        // a stream that no image depends on.
                        imageStream = null;

                        try
                        {
                            // Make sure the icon is no bigger than 16x16
                            Icon icon16 = null;
                            // If building the 16x16 icon throws, icon16 stays null and the
                            // full-size icon is converted instead.
                            if (icon.Size.Width > 16)
                            {
                                try
                                {
                                    icon16 = new Icon(icon, new Size(16, 16));
                                }
                                catch { }
                            }

                            if (icon16 != null)
                            {
                                image = icon16.ToBitmap();

                                icon16.Dispose();
                            }
                            else
                            {
                                image = icon.ToBitmap();
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        #region IsWindows7OrLater

        /// <summary>
        /// Returns true if the OS is Windows 7 or later
        /// </summary>
        public static bool IsWindows7OrLater
        {
            // Windows 7 reports version 6.1. For example, 6.0 gives false, 6.1 gives true, and any
            // major version above 6 gives true whatever the minor version.
            get
            {
                Version version = System.Environment.OSVersion.Version;

                if (version.Major > 6)
                    return true;

                if (version.Major < 6)
                    return false;

                return version.Minor >= 1;
            }
        }
        #endregion //IsWindows7OrLater

    }
    #endregion UltraFormUtilities
}
