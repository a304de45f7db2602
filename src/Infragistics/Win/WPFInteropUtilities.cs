/*
 * Lets a WinForms control hosted inside WPF find its WPF Window, that window's native handle,
 * whether it is active or topmost, and the focused WinForms control inside the active WPF window,
 * using only reflection over WPF assemblies that are already loaded. The assembly properties
 * trigger a single scan of the AppDomain's loaded assemblies, and the type properties then cache
 * lookups from those assemblies. GetWpfWindow climbs to a control's outermost parent and, when
 * that is the integration adapter, reads its private host field and passes it to Window.GetWindow.
 * GetHandle turns such a Window into an HWND through WindowInteropHelper, which the topmost, owner
 * and foreground checks build on. Most public methods assert MemberAccess reflection permission
 * when Utilities.CanAssert allows it, and they return null, false or IntPtr.Zero on a
 * SecurityException.
 */
namespace Infragistics.Win
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Windows.Forms;

    /// <summary>
    /// These methods are solely provided to enable interoperability between WinForms
    /// and WPF elements.
    /// </summary>
    /// <remarks>
    /// <para class="body">These methods should avoid referring to WPF code directly to prevent the common 
    /// language runtime from loading the WPF assemblies until absolutely necessary.</para>
    /// <para class="body">Care needs to be taken when making changes to this class due to the need for 
    /// limited code such as when within a MarshalByRefForm derived form.</para>
    /// </remarks>
    public static class WPFInteropUtilities
    {
        #region Private Constants

        /// <summary>
        /// These are compared with Assembly.ManifestModule.Name in ResolveWpfAssemblies, so they
        /// are file names with the .dll extension, not assembly display names.
        /// </summary>
        private const string PRESENTATIONCORE = "PresentationCore.dll";
        private const string PRESENTATIONFRAMEWORK = "PresentationFramework.dll";
        private const string WINDOWSBASE = "WindowsBase.dll";
        private const string WINDOWSFORMSINTEGRATION = "WindowsFormsIntegration.dll";

        /// <summary>
        /// Full type names passed to Assembly.GetType; WINFORMSADAPTER is also compared directly
        /// with a control's runtime FullName in GetWpfWindow.
        /// </summary>
        private const string WINDOW = "System.Windows.Window";
        private const string APPLICATION = "System.Windows.Application";
        private const string FOCUSMANAGER = "System.Windows.Input.FocusManager";
        private const string DEPENDENCYOBJECT = "System.Windows.DependencyObject";
        private const string WINDOWINTEROPHELPER = "System.Windows.Interop.WindowInteropHelper";
        private const string WINFORMSADAPTER = "System.Windows.Forms.Integration.WinFormsAdapter";
        private const string WINDOWSFORMSHOST = "System.Windows.Forms.Integration.WindowsFormsHost";

        #endregion // Private Constants

        #region Private Members

        /// <summary>
        /// Once true, ResolveWpfAssemblies returns at once, so the loaded-assembly scan happens a
        /// single time per AppDomain whatever it found.
        /// </summary>
        private static bool assembliesResolved;
        /// <summary>
        /// Each stays null when the matching WPF assembly was not loaded at scan time; every type
        /// property checks for that and then yields null.
        /// </summary>
        private static Assembly assemblyPresentationCore;
        private static Assembly assemblyPresentationFramework;
        private static Assembly assemblyWindowsBase;
        private static Assembly assemblyWindowsFormsIntegration;

        /// <summary>
        /// Lazily filled caches; null means either not yet looked up or not found, so a failed
        /// lookup is simply tried again on the next access.
        /// </summary>
        private static Type typeWindow;
        private static Type typeApplication;
        private static Type typeFocusManager;
        private static Type typeDependencyObject;
        private static Type typeWindowInteropHelper;
        private static Type typeWindowsFormsHost;
        private static Type typeWinFormsAdapter;

        #endregion // Private Members

        #region Private Properties

        #region AssemblyPresentationCore

        /// <summary>
        /// Reading any of the four assembly properties runs the one-time scan, which fills all four
        /// fields at once.
        /// </summary>
        private static Assembly AssemblyPresentationCore
        {
            get
            {
                ResolveWpfAssemblies();
                return assemblyPresentationCore;
            }
        }
        #endregion // AssemblyPresentationCore

        #region AssemblyPresentationFramework

        private static Assembly AssemblyPresentationFramework
        {
            get
            {
                ResolveWpfAssemblies();
                return assemblyPresentationFramework;
            }
        }
        #endregion // AssemblyPresentationFramework

        #region AssemblyWindowsBase

        private static Assembly AssemblyWindowsBase
        {
            get
            {
                ResolveWpfAssemblies();
                return assemblyWindowsBase;
            }
        }
        #endregion // AssemblyWindowsBase

        #region AssemblyWindowsFormsIntegration

        private static Assembly AssemblyWindowsFormsIntegration
        {
            get
            {
                ResolveWpfAssemblies();
                return assemblyWindowsFormsIntegration;
            }
        }
        #endregion // AssemblyWindowsFormsIntegration

        #region TypeApplication

        /// <summary>
        /// Application, like Window and WindowInteropHelper, is looked up in PresentationFramework;
        /// null if that assembly is not loaded or lacks the type.
        /// </summary>
        private static Type TypeApplication
        {
            get
            {
                if (typeApplication == null)
                {
                    Assembly assembly = AssemblyPresentationFramework;
                    if (assembly != null)
                        typeApplication = assembly.GetType(APPLICATION);
                }
                return typeApplication;
            }
        }
        #endregion // TypeApplication

        #region TypeWindow

        private static Type TypeWindow
        {
            get
            {
                if (typeWindow == null)
                {
                    Assembly assembly = AssemblyPresentationFramework;
                    if (assembly != null)
                        typeWindow = assembly.GetType(WINDOW);
                }
                return typeWindow;
            }
        }
        #endregion // TypeWindow

        #region TypeFocusManager

        /// <summary>
        /// FocusManager is taken from PresentationCore rather than PresentationFramework.
        /// </summary>
        private static Type TypeFocusManager
        {
            get
            {
                if (typeFocusManager == null)
                {
                    Assembly assembly = AssemblyPresentationCore;
                    if (assembly != null)
                        typeFocusManager = assembly.GetType(FOCUSMANAGER);
                }
                return typeFocusManager;
            }
        }
        #endregion // TypeFocusManager

        #region TypeDependencyObject

        /// <summary>
        /// DependencyObject comes from WindowsBase; it is used only as the parameter type that
        /// selects the FocusManager.GetFocusedElement overload.
        /// </summary>
        private static Type TypeDependencyObject
        {
            get
            {
                if (typeDependencyObject == null)
                {
                    Assembly assembly = AssemblyWindowsBase;
                    if (assembly != null)
                        typeDependencyObject = assembly.GetType(DEPENDENCYOBJECT);
                }
                return typeDependencyObject;
            }
        }
        #endregion // TypeDependencyObject

        #region TypeWindowInteropHelper

        private static Type TypeWindowInteropHelper
        {
            get
            {
                if (typeWindowInteropHelper == null)
                {
                    Assembly assembly = AssemblyPresentationFramework;
                    if (assembly != null)
                        typeWindowInteropHelper = assembly.GetType(WINDOWINTEROPHELPER);
                }
                return typeWindowInteropHelper;
            }
        }
        #endregion // TypeWindowInteropHelper

        #region TypeWindowsFormsHost

        /// <summary>
        /// Both host types come from WindowsFormsIntegration, which is present only when the
        /// process hosts WinForms content in WPF.
        /// </summary>
        private static Type TypeWindowsFormsHost
        {
            get
            {
                if (typeWindowsFormsHost == null)
                {
                    Assembly assembly = AssemblyWindowsFormsIntegration;
                    if (assembly != null)
                        typeWindowsFormsHost = assembly.GetType(WINDOWSFORMSHOST);
                }
                return typeWindowsFormsHost;
            }
        }
        #endregion // TypeWindowsFormsHost

        #region TypeWinFormsAdapter
        
        private static Type TypeWinFormsAdapter
        {
            get
            {
                if (typeWinFormsAdapter == null)
                {
                    Assembly assembly = AssemblyWindowsFormsIntegration;
                    if (assembly != null)
                        typeWinFormsAdapter = assembly.GetType(WINFORMSADAPTER);
                }
                return typeWinFormsAdapter;
            }
        }
        #endregion // TypeWinFormsAdapter

        #endregion // Private Properties

        #region Methods

        #region Public Methods

        #region GetWpfWindow

        /// <summary>
        /// Returns the WPF window containing the specified control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object GetWpfWindow(Control control)
        {
            // A null control or a missing Window type returns null before any permission is
            // asserted.
            if (control == null)
                return null;

            Type typeWindow = TypeWindow;
            if (typeWindow == null)
                return null;

            try
            {
                // MemberAccess is asserted because the adapter's non-public _host field is read
                // below; without it a SecurityException ends in the empty catch and the method
                // returns null.
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                // Climbs until Utilities.GetParent yields null; for hosted content the root is the
                // adapter, e.g. TextBox -> Panel -> UserControl -> WinFormsAdapter.
                Control containerControl = control;
                Control parent = Utilities.GetParent(containerControl);
                while (parent != null)
                {
                    containerControl = parent;
                    parent = Utilities.GetParent(containerControl);
                }

                Type type = containerControl.GetType();
                // Compared by name instead of against TypeWinFormsAdapter, so no
                // WindowsFormsIntegration type has to be resolved here; a root that is an ordinary
                // Form falls through to null.
                if (type.FullName == WINFORMSADAPTER)
                {
                    // Reads the adapter's non-public _host instance field, the WPF element that
                    // hosts the WinForms content; Window.GetWindow then maps it to its containing
                    // Window.
                    object host = type.InvokeMember("_host",
                                                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField,
                                                    null,
                                                    containerControl,
                                                    null);
                    if (host == null)
                        return null;

                    // Looked up by name alone and invoked with a null target because GetWindow is
                    // static; its result may itself be null when the host is not inside a Window.
                    MethodInfo methodInfo = typeWindow.GetMethod("GetWindow");
                    return methodInfo.Invoke(null, new object[] { host });
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            // Reached when the root control is not an adapter or after a SecurityException.
            return null;
        }
        #endregion // GetWpfWindow

        #region IsControlOnActiveWpfWindow

        /// <summary>
        /// Determines whether the specified control is on an active WPF top level window.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsControlOnActiveWpfWindow(Control control, bool checkOwnedForms = false)
        {
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                // Checked first so that without PresentationFramework the method returns false
                // before walking the control's parents.
                Type typeWindow = TypeWindow;
                if (typeWindow == null)
                    return false;

                object window = GetWpfWindow(control);
                if (window != null)
                {
                    // Reads Window.IsActive on the hosting window through late-bound property
                    // access.
                    bool result = (bool)typeWindow.InvokeMember("IsActive", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, window, null);
                    if (result)
                        return true;

                    // With checkOwnedForms, an inactive hosting window still counts when the
                    // foreground window lies in its owner chain, such as a Form whose owner was
                    // set by SetWindowAsOwner.
                    if (checkOwnedForms)
                        return IsActiveFormOwned(window);
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            return false;
        }
        #endregion // IsControlOnActiveWpfWindow

        #region IsControlOnTopMostWindow

        /// <summary>
        /// Determines whether the specified control is on a topmost window.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsControlOnTopMostWindow(Control control)
        {
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                // Zero means the control is not in a WPF window or no handle could be obtained,
                // and the method then returns false.
                IntPtr windowHandle = GetWpfWindowHandle(control);
                if (windowHandle != IntPtr.Zero)
                {
                    // Reads the extended window style of the WPF window's HWND and tests it for
                    // the WS_EX_TOPMOST bit.
                    IntPtr exStyle = NativeWindowMethods.GetWindowLong(windowHandle, NativeWindowMethods.GWL_EXSTYLE);
                    return NativeWindowMethods.AreBitsPresent(exStyle, NativeWindowMethods.WS_EX_TOPMOST);
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            return false;
        }
        #endregion // IsControlOnTopMostWindow

        #region AddEventHanderViaReflection

        /// <summary>
        /// Adds a event handler via reflection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddEventHanderViaReflection(object eventTarget, string eventName, object handlerTarget, string handlerMethod, BindingFlags bindingFlags, Type[] paramTypes = null, ParameterModifier[] paramModifiers = null)
        {
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                // Only SecurityException is caught, so if the event or method is not found, the
                // exception raised when the null EventInfo or MethodInfo is used reaches the
                // caller.
                Type targetType = eventTarget.GetType();
                EventInfo eventInfo = targetType.GetEvent(eventName);
                MethodInfo methodInfo = handlerTarget.GetType().GetMethod(handlerMethod, bindingFlags, null, paramTypes, paramModifiers);
                // The handler method's signature must fit the event's delegate type or
                // CreateDelegate throws; for a static handler method, handlerTarget is still
                // passed as the target.
                Delegate proxyDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, handlerTarget, methodInfo);
                eventInfo.AddEventHandler(eventTarget, proxyDelegate);
            }
            catch (System.Security.SecurityException)
            {
            }
        }
        #endregion // AddEventHanderViaReflection

        #region RemoveEventHanderViaReflection

        /// <summary>
        /// Removes a event handler via reflection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void RemoveEventHanderViaReflection(object eventTarget, string eventName, object handlerTarget, string handlerMethod, BindingFlags bindingFlags, Type[] paramTypes = null, ParameterModifier[] paramModifiers = null)
        {
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                // Removal rebuilds an equivalent delegate; delegate equality compares target and
                // method, so it detaches one added by AddEventHanderViaReflection with the same
                // arguments.
                Type targetType = eventTarget.GetType();
                EventInfo eventInfo = targetType.GetEvent(eventName);
                MethodInfo methodInfo = handlerTarget.GetType().GetMethod(handlerMethod, bindingFlags, null, paramTypes, paramModifiers);
                Delegate proxyDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, handlerTarget, methodInfo);
                eventInfo.RemoveEventHandler(eventTarget, proxyDelegate);
            }
            catch (System.Security.SecurityException)
            {
            }
        }
        #endregion // RemoveEventHanderViaReflection

        #region GetActiveWinFormsControl

        /// <summary>
        /// Gets the active WinForms control
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Control GetActiveWinFormsControl(out bool foundWpfWindow)
        {
            // Assigned before the try so the out parameter is set on every path, including early
            // returns and the catch.
            foundWpfWindow = false;
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                Type typeFocusManager = TypeFocusManager;
                Type typeDependencyObject = TypeDependencyObject;
                Type typeWindowsHost = TypeWindowsFormsHost;
                Type typeWinFormsAdapter = TypeWinFormsAdapter;
                // All four types are required; if any is missing, no hosting can be in use, and
                // the method returns null with foundWpfWindow still false.
                if (typeFocusManager == null || 
                    typeDependencyObject == null ||
                    typeWinFormsAdapter == null || 
                    typeWindowsHost == null)
                    return null;

                // Get the active WPF window.
                object window = GetActiveWpfWindow();
                if (window == null)
                    return null;

                // Set as soon as an active WPF window exists, even when no WinForms control ends
                // up found, so callers can tell "WPF active, focus elsewhere" from "no active WPF
                // window".
                foundWpfWindow = true;

                // Get the focused element on the WPF window.
                MethodInfo methodInfo = typeFocusManager.GetMethod("GetFocusedElement",
                                                                   BindingFlags.Static | BindingFlags.Public,
                                                                   null,
                                                                   new Type[] { typeDependencyObject },
                                                                   new ParameterModifier[] {});
                // GetFocusedElement is static, so the target is null; the active window is the
                // focus scope whose focused element is returned.
                object focusedElement = methodInfo.Invoke(null, new object[] { window });

                if (focusedElement == null)
                    return null;

                Type focusedElementType = focusedElement.GetType();
                // Only a host element or adapter, or a subclass of either, can carry a WinForms
                // child; any other focused WPF element gives null.
                if ((focusedElementType == typeWindowsHost ||
                     focusedElementType.IsSubclassOf(typeWindowsHost)) ||
                    (focusedElementType == typeWinFormsAdapter ||
                     focusedElementType.IsSubclassOf(typeWinFormsAdapter)))
                {
                    // Get the child control from the focused element.
                    PropertyInfo propertyInfo = focusedElementType.GetProperty("Child", BindingFlags.Instance | BindingFlags.Public);
                    // The Child property holds the hosted WinForms content; the "as" cast yields
                    // null when it is not a Control.
                    Control activeControl = propertyInfo.GetValue(focusedElement, null) as Control;

                    // Get the active control from the active control if it is a container
                    while (activeControl is IContainerControl)
                    {
                        // Drills through nested containers, e.g. UserControl -> Panel container ->
                        // TextBox, stopping when a container reports no ActiveControl and
                        // returning the deepest control reached.
                        IContainerControl containerControl = activeControl as IContainerControl;
                        Control innerActiveControl = containerControl.ActiveControl;
                        if (innerActiveControl == null)
                            break;
                        activeControl = innerActiveControl;
                    }

                    return activeControl;
                }
                return null;
            }
            catch (System.Security.SecurityException)
            {
            }
            return null;
        }
        #endregion // GetActiveWinFormsControl

        #endregion // Public Methods

        #region Private Methods

        #region ResolveWpfAssemblies

        private static void ResolveWpfAssemblies()
        {
            if (assembliesResolved)
                return;

            // Set before the scan and outside the try, so a scan that throws or finds nothing is
            // not repeated, and assemblies loaded after the first call are not picked up.
            assembliesResolved = true;
            try
            {
                ReflectionPermission permission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    permission.Assert();

                // Only already loaded assemblies are inspected; nothing here loads WPF, so a
                // process that never used WPF leaves every field null.
                Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
                for (int i=0; i < assemblies.Length; i++)
                {
                    Assembly assembly = assemblies[i];
                    // Stops early once all four assemblies have been found.
                    if (assemblyPresentationCore != null &&
                        assemblyPresentationFramework != null &&
                        assemblyWindowsBase != null &&
                        assemblyWindowsFormsIntegration != null)
                        break;

                    // A module name matching none of the four constants leaves every field
                    // untouched.
                    switch (assembly.ManifestModule.Name)
                    {
                        case PRESENTATIONCORE:
                            assemblyPresentationCore = assembly;
                            break;
                        case PRESENTATIONFRAMEWORK:
                            assemblyPresentationFramework = assembly;
                            break;
                        case WINDOWSBASE:
                            assemblyWindowsBase = assembly;
                            break;
                        case WINDOWSFORMSINTEGRATION:
                            assemblyWindowsFormsIntegration = assembly;
                            break;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
            }
        }
        #endregion // ResolveWpfAssemblies

        #region CreateWindowInteropHelper

        private static object CreateWindowInteropHelper(object window)
        {
            // Both the helper type and the Window type must resolve; otherwise null is returned
            // and GetHandle yields IntPtr.Zero.
            Type type = TypeWindowInteropHelper;
            Type typeWindow = TypeWindow;
            if (type == null || typeWindow == null)
                return null;

            // Calls the WindowInteropHelper constructor that takes a Window; an object that is not
            // a Window makes the constructor lookup or call throw.
            return Activator.CreateInstance(type, new object[] { window });
        }
        #endregion // CreateWindowInteropHelper

        #region GetWpfWindowHandle

        /// <summary>
        /// Returns the window handle of the WPF window containing the specified control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IntPtr GetWpfWindowHandle(Control control)
        {
            // Composes GetWpfWindow and GetHandle; a control outside WPF or a window without a
            // helper gives IntPtr.Zero.
            object window = GetWpfWindow(control);
            return GetHandle(window);
        }
        #endregion // GetWpfWindowHandle

        #region SetWindowAsOwner

        /// <summary>
        /// Set the Form to be owned by a certain Window using the Form and the control hosted in the Global Window
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool SetWindowAsOwner(Control hostControl, Form childForm)
        {
            // The owner is the HWND of the WPF window that hosts hostControl, not of hostControl
            // itself.
            IntPtr wndTrigger = GetWpfWindowHandle(hostControl);

            if (wndTrigger != IntPtr.Zero)
            {
                // For a top-level window, setting GWL_HWNDPARENT changes its owner, so the Form
                // stays above the WPF window; reading childForm.Handle creates the Form's handle
                // if it did not exist yet.
                NativeWindowMethods.SetWindowLong(childForm.Handle, NativeWindowMethods.GWL_HWNDPARENT, wndTrigger);
                return true;
            }

            // Returned when hostControl is not inside a WPF window; the Form's owner is left
            // unchanged.
            return false;
        }

        #endregion // SetWindowAsOwner

        #region GetHandle

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static IntPtr GetHandle(object window)
        {
            // A null window, a missing helper type or a missing Handle property all produce
            // IntPtr.Zero.
            if (window != null)
            {
                object helper = CreateWindowInteropHelper(window);
                if (helper != null)
                {
                    Type type = TypeWindowInteropHelper;
                    // The HWND comes from WindowInteropHelper.Handle, which is zero until the
                    // window's native handle exists.
                    PropertyInfo propertyInfo = type.GetProperty("Handle", BindingFlags.Instance | BindingFlags.Public);
                    if (propertyInfo != null)
                        return (IntPtr)propertyInfo.GetValue(helper, null);
                }
            }
            return IntPtr.Zero;
        }
        #endregion // GetHandle

        #region GetActiveWpfWindow

        /// <summary>
        /// Returns the WPF window that is currently active.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object GetActiveWpfWindow()
        {
            try
            {
                ReflectionPermission reflectionPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
                if (Utilities.CanAssert)
                    reflectionPermission.Assert();

                Type typeWindow = TypeWindow;
                Type typeApplication = TypeApplication;

                if (typeWindow == null || typeApplication == null)
                    return null;

                // Application.Current is static and null when no WPF Application object exists in
                // the AppDomain, e.g. WPF windows shown from a WinForms application.
                PropertyInfo propertyInfo = typeApplication.GetProperty("Current", BindingFlags.Static | BindingFlags.Public);
                if (propertyInfo == null)
                    return null;

                // Without a current Application there is no window list to search, so no active
                // window is reported.
                object currentApplication = propertyInfo.GetValue(null, null);
                if (currentApplication == null)
                    return null;

                propertyInfo = typeApplication.GetProperty("Windows", BindingFlags.Instance | BindingFlags.Public);

                IEnumerable windows = propertyInfo.GetValue(currentApplication, null) as IEnumerable;
                if (windows == null)
                    return null;

                IEnumerator enumerator = windows.GetEnumerator();
                // Returns the first window in Application.Windows whose IsActive is true; if none
                // is active the loop ends and null is returned.
                while (enumerator.MoveNext())
                {
                    object currentWindow = enumerator.Current;

                    propertyInfo = typeWindow.GetProperty("IsActive", BindingFlags.Instance | BindingFlags.Public);
                    if ((bool)propertyInfo.GetValue(currentWindow, null))
                        return currentWindow;
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            return null;
        }
        #endregion // GetActiveWpfWindow

        #region IsActiveFormOwned
        /// <summary>
        /// Determines if the foreground window is the passed in window or owned by it.
        /// </summary>
        public static bool IsActiveFormOwned(object window)
        {
            try
            {
                // UI permission for all windows is asserted for the native foreground and owner
                // calls below.
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                    permission.Assert();

                // convert the window to a window handle (HWND)
                IntPtr wndTrigger = GetHandle(window);
                // A window without a handle cannot be an owner, so false is returned.
                if (wndTrigger == IntPtr.Zero)
                    return false;

                // Get the handle of the foreground window.
                IntPtr wndActive = NativeWindowMethods.GetForegroundWindow();

                // Walk the chain of owners looking if our global Window is an ancestor.
                while (wndActive != IntPtr.Zero)
                {
                    if (wndTrigger == wndActive)
                        return true;

                    // For a top-level window, GWL_HWNDPARENT reads its owner; e.g. foreground
                    // dialog D owned by Form F owned by WPF window W gives D -> F -> W, which
                    // matches, while a window with no owner yields zero and ends the loop.
                    wndActive = NativeWindowMethods.GetWindowLong(wndActive, NativeWindowMethods.GWL_HWNDPARENT);
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            // Reached when the owner chain never reaches the WPF window, or after a
            // SecurityException.
            return false;
        }
        #endregion // IsActiveFormOwned

        #endregion // Private Methods

        #endregion // Methods
    }
}
