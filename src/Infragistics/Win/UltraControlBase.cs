/*
 * Paints an abstract Windows Forms control through a main UI element supplied by the subclass and
 * forwards mouse, key, focus and similar events to it. Most setters skip equal values, validate,
 * store, reset a cached resolved flag, repaint, then call NotifyPropChange, which informs the
 * designer and raises PropertyChanged. Resolved theme and flat-mode flags are computed lazily and
 * feed VerifyDoubleBufferState, which adjusts paint styles once the control exists. Automation
 * property notifications are queued during a paint and drained afterwards through the message
 * loop. Touch gestures dispatch by event id to virtual On methods that raise events stored in the
 * base Events list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
    /// <summary>
    /// This is the base for the styled controls. It paints through a main UI element, routes input
    /// events to it, and manages theming, alpha blending, touch gestures and UI Automation
    /// notifications.
    /// </summary>
    public abstract class UltraControlBase : Control, Infragistics.Win.UIAutomation.IProvideUIAutomation, IUltraControl, ISupportAppStyling, IControlElementEventProcessor, IUltraControlElement, ISupportTouchMetrics
    {
        /// <summary>
        /// Cached automation provider, null until the UIAutomationProvider getter first obtains one
        /// from CreateUIAutomationProvider. The two Raise methods test this field directly rather
        /// than the property, so they stay silent until some caller has read the property.
        /// </summary>
        private IRawElementProviderFragment uiAutomationProvider;
        /// <summary>
        /// Receives the object built by CreateSubclasserUnsafe when the first handle is created,
        /// which ties its lifetime to the control. Handle recreation leaves it as it is.
        /// </summary>
        private object nativeWindow;
        private bool shouldQueueUIANotifications;
        /// <summary>
        /// Created lazily by EnqueueAutomationPropertyChangedEventInfo, so it remains null until
        /// the first notification is deferred; the drain method returns at once while it is null.
        /// </summary>
        private Queue<AutomationPropertyChangedEventInfo> queuedAutomationPropertyChangedEventInfos;
        /// <summary>
        /// The draw, cursor and creation filters are plain references with no ownership: Dispose
        /// does not touch them, and nothing stops one filter object from being assigned to several
        /// controls.
        /// </summary>
        private IUIElementDrawFilter drawFilter;
        private IUIElementCursorFilter cursorFilter;
        private IUIElementCreationFilter creationFilter;
        /// <summary>
        /// The value 255 marks a cached resolved flag as not yet computed. It lies outside the
        /// range of DefaultableBoolean values, so it cannot be mistaken for a real result.
        /// </summary>
        internal const byte ResolvedValueUnset = 255;
        /// <summary>
        /// The user's own setting, Default until assigned. The byte field below caches what this
        /// setting resolves to once the component role is taken into account.
        /// </summary>
        private DefaultableBoolean useOsThemes;
        /// <summary>
        /// Holds the byte value of the resolved DefaultableBoolean, or ResolvedValueUnset. The
        /// UseOsThemes setter and OnAppStyleChanged reset it, and UseOsThemesResolved fills it on
        /// the next read.
        /// </summary>
        private byte useOsThemesResolved;
        private DefaultableBoolean useFlatMode;
        private byte useFlatModeResolved;
        /// <summary>
        /// Set by BeginUpdate and cleared by EndUpdate. OnPaint and the hiding Invalidate and
        /// Update overloads read it through IsUpdating to skip drawing.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Backs only the obsolete AlphaBlendEnabled property and starts true, matching the initial
        /// Optimized mode.
        /// </summary>
        private bool alphaBlendEnabled;
        /// <summary>
        /// Re-entry guard for DrawControl, set and cleared inside its try and finally so that an
        /// exception cannot leave it stuck at true.
        /// </summary>
        private bool isInDrawControl;
        private AlphaBlendMode alphaBlendMode;
        /// <summary>
        /// While true, NotifyDesignEnvironmentOfChange only sets the next field; the
        /// DesignerChangeNotificationsDisabled setter sends the delayed notification when this
        /// returns to false.
        /// </summary>
        private bool designerChangeNotificationsDisabled;
        private bool designerChangeNotificationSuppressed;
        /// <summary>
        /// Created on first read of EventsOptimized; while it is null, InitializeDataRepeaterClone
        /// has no handlers to copy.
        /// </summary>
        private Infragistics.Shared.EventHandlerDictionary eventsOptimized;
        /// <summary>
        /// When true, Refresh does nothing; it is changed only through the internal IgnoreRefresh
        /// property.
        /// </summary>
        private bool ignoreRefresh;
        internal const ControlStyles DoubleBufferControlStyle = ControlStyles.OptimizedDoubleBuffer;
        private TextRenderingMode textRenderingMode;
        /// <summary>
        /// The style role from CreateComponentRole or borrowed from another control. The flag
        /// beside it records ownership: it turns false only when the role is borrowed, and Dispose
        /// disposes the role only while it is true.
        /// </summary>
        private ComponentRole componentRole;
        private bool canDisposeComponentRole;
        /// <summary>
        /// The touch provider last applied and the provider-list version it came from. The version
        /// starts at -1 and is set to int.MinValue on each parent change; both are replaced in
        /// OnTouchProviderRegistrationChanged.
        /// </summary>
        private ITouchProvider touchProvider;
        private int touchProviderListVersion;
        /// <summary>
        /// Created in the constructor for the control returned by GetGestureMessageControl, then
        /// disposed and set to null in Dispose.
        /// </summary>
        private GestureManager gestureManager;
        /// <summary>
        /// Starts at 1. The ZoomFactor getter hides the stored value while SupportsZooming is
        /// false.
        /// </summary>
        private float zoomFactor;
        private bool supportsZooming;
        /// <summary>
        /// Weak references handed out through IControlElementEventProcessor.ControlUIElements; the
        /// list is created on first access and reported as empty until then.
        /// </summary>
        private List<WeakReference> eventProcessorControlElements;

        /// <summary>
        /// The element that paints the control and receives forwarded events. Many members here
        /// test it for null before use, so a subclass may return null while its element does not
        /// yet exist.
        /// </summary>
        protected abstract ControlUIElementBase ControlUIElement { get; }

        /// <summary>
        /// While this is true, property-change notifications are queued instead of raised.
        /// Switching it back to false drains the queue later through BeginInvoke, not inline.
        /// </summary>
        internal bool ShouldQueueUIANotifications
        {
            get { return shouldQueueUIANotifications; }
            set
            {
                // An equal value returns at once, so switching off an already unqueued control
                // never posts a drain.
                if (shouldQueueUIANotifications == value)
                {
                    return;
                }
                shouldQueueUIANotifications = value;
                if (!shouldQueueUIANotifications)
                {
                    // Draining through a posted message keeps automation events out of the paint
                    // or other call that turned queuing off.
                    ProcessQueuesAutomationPropertyChangedEventInfosAsynch();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // When coded-UI automation is disabled globally, no provider is ever created and
                // null is returned.
                if (!UIAutomationForCodedUITestingEnabled)
                {
                    return null;
                }
                if (uiAutomationProvider == null)
                {
                    // The provider is created lazily on first request and then cached. A null
                    // result from the factory is retried on the next request.
                    uiAutomationProvider = CreateUIAutomationProvider(this);
                }
                return uiAutomationProvider;
            }
        }

        /// <summary>
        /// The default returns null, so a subclass that does not override it never gets a provider,
        /// and both Raise methods then return before doing anything.
        /// </summary>
        protected virtual IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            return null;
        }

        /// <summary>
        /// Callers may pass a child element's provider to raise the event for that element. Unlike
        /// property changes, these events are raised at once even while painting.
        /// </summary>
        protected internal void RaiseUIAutomationEvent(Infragistics.Win.UIAutomation.AutomationEventIds automationEventId, IRawElementProviderFragment provider = null)
        {
            // No event is raised until some client has requested the provider, which avoids
            // creating providers just to send events nobody listens to.
            if (IsDisposed || Disposing || uiAutomationProvider == null)
            {
                return;
            }
            if (provider == null)
            {
                provider = UIAutomationProvider;
            }
            Infragistics.Win.UIAutomation.Utilities.RaiseUIAutomationEvent(automationEventId, provider);
        }

        /// <summary>
        /// The old and new values are passed through unchanged, both when raised directly and when
        /// held in the queue.
        /// </summary>
        protected internal void RaiseUIAutomationPropertyChangedEvent(Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null)
        {
            if (IsDisposed || Disposing || uiAutomationProvider == null)
            {
                return;
            }
            if (provider == null)
            {
                provider = UIAutomationProvider;
            }
            // During painting the notification is deferred into the queue, so automation clients
            // do not query the control partway through a draw.
            if (ShouldQueueUIANotifications)
            {
                EnqueueAutomationPropertyChangedEventInfo(propertyId, oldValue, newValue, provider);
                return;
            }
            Infragistics.Win.UIAutomation.Utilities.RaiseAutomationPropertyChangedEvent(provider, propertyId, oldValue, newValue);
        }

        /// <summary>
        /// Called from OnHandleCreated on the first handle only. A security exception leaves
        /// nativeWindow null; other exceptions are not caught and reach the caller.
        /// </summary>
        private void CreateSubclasser()
        {
            try
            {
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                // The unmanaged-code permission is asserted only where asserting is allowed. If
                // the security check fails, the native subclass is simply not created.
                if (Utilities.CanAssert)
                {
                    permission.Assert();
                }
                // The unsafe part is kept in a separate method so that any security failure
                // surfaces inside the try above.
                CreateSubclasserUnsafe();
            }
            catch (SecurityException)
            {
            }
        }

        private void CreateSubclasserUnsafe()
        {
            // The control is handed to the subclasser's constructor, and the reference is stored
            // so that the object stays reachable for the life of the control.
            nativeWindow = new Infragistics.Win.UIAutomation.UiaProviderControlNativeWindow(this);
        }

        /// <summary>
        /// Static, so it applies to every control in the process. The UIAutomationProvider getter
        /// reads it on each call, so turning it off takes effect at once even for controls that
        /// already cached a provider.
        /// </summary>
        public static bool UIAutomationForCodedUITestingEnabled
        {
            get { return uiAutomationForCodedUITestingEnabled; }
            set { uiAutomationForCodedUITestingEnabled = value; }
        }

        /// <summary>
        /// The provider is captured when the item is queued, so a deferred event still targets the
        /// element that produced it.
        /// </summary>
        private void EnqueueAutomationPropertyChangedEventInfo(Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null)
        {
            if (queuedAutomationPropertyChangedEventInfos == null)
            {
                queuedAutomationPropertyChangedEventInfos = new Queue<AutomationPropertyChangedEventInfo>();
            }
            queuedAutomationPropertyChangedEventInfos.Enqueue(new AutomationPropertyChangedEventInfo(propertyId, oldValue, newValue, provider));
        }

        private void ProcessQueuesAutomationPropertyChangedEventInfosAsynch()
        {
            // Without a handle, BeginInvoke cannot post the call, so queued items stay until a
            // later switch back to unqueued mode with a handle present.
            if (IsHandleCreated)
            {
                // BeginInvoke returns at once; the drain runs later from the UI thread's message
                // loop, after the current paint has returned.
                BeginInvoke(new MethodInvoker(ProcessQueuesAutomationPropertyChangedEventInfos));
            }
        }

        /// <summary>
        /// The loop does not look at ShouldQueueUIANotifications, so if queuing was turned back on
        /// before this runs, the items queued so far are still raised now.
        /// </summary>
        private void ProcessQueuesAutomationPropertyChangedEventInfos()
        {
            if (queuedAutomationPropertyChangedEventInfos == null)
            {
                return;
            }
            // Items are raised in the order they were queued.
            while (queuedAutomationPropertyChangedEventInfos.Count > 0)
            {
                AutomationPropertyChangedEventInfo info = queuedAutomationPropertyChangedEventInfos.Dequeue();
                info.RaiseAutomationPropertyChangedEvent();
            }
        }

        /// <summary>
        /// Handlers for all of these events live in the base Events list, keyed by the static
        /// objects declared near the end of the class; no event here has its own backing field.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_MouseEnterElement")]
        [Infragistics.Shared.LocalizedCategory("LC_Mouse")]
        public event UIElementEventHandler MouseEnterElement
        {
            add { Events.AddHandler(EVENT_MOUSEENTERELEMENT, value); }
            remove { Events.RemoveHandler(EVENT_MOUSEENTERELEMENT, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_MouseLeaveElement")]
        [Infragistics.Shared.LocalizedCategory("LC_Mouse")]
        public event UIElementEventHandler MouseLeaveElement
        {
            add { Events.AddHandler(EVENT_MOUSELEAVEELEMENT, value); }
            remove { Events.RemoveHandler(EVENT_MOUSELEAVEELEMENT, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_PropertyChanged")]
        [Infragistics.Shared.LocalizedCategory("LC_Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { Events.AddHandler(EVENT_PROPERTYCHANGED, value); }
            remove { Events.RemoveHandler(EVENT_PROPERTYCHANGED, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_GestureQueryStatus")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event GestureQueryStatusHandler GestureQueryStatus
        {
            add { Events.AddHandler(EVENT_GestureQueryStatus, value); }
            remove { Events.RemoveHandler(EVENT_GestureQueryStatus, value); }
        }

        /// <summary>
        /// Each virtual On method looks up its key and calls the handler with this control as
        /// sender. An override that does not call the base method stops the event from being
        /// raised.
        /// </summary>
        protected internal virtual void OnGestureQueryStatus(GestureQueryStatusEventArgs e)
        {
            GestureQueryStatusHandler handler = Events[EVENT_GestureQueryStatus] as GestureQueryStatusHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_GestureStarting")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event GestureStartingHandler GestureStarting
        {
            add { Events.AddHandler(EVENT_GestureStarting, value); }
            remove { Events.RemoveHandler(EVENT_GestureStarting, value); }
        }

        /// <summary>
        /// The handler receives the same args instance the caller passed, so any changes it makes
        /// are visible to the caller afterwards.
        /// </summary>
        protected internal virtual void OnGestureStarting(GestureStartingEventArgs e)
        {
            GestureStartingHandler handler = Events[EVENT_GestureStarting] as GestureStartingHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_PanGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event PanGestureHandler PanGesture
        {
            add { Events.AddHandler(EVENT_PanGesture, value); }
            remove { Events.RemoveHandler(EVENT_PanGesture, value); }
        }

        /// <summary>
        /// When reached through RaiseGestureEvent with args of another type, e is null here and is
        /// handed to handlers as null.
        /// </summary>
        protected internal virtual void OnPanGesture(PanGestureEventArgs e)
        {
            PanGestureHandler handler = Events[EVENT_PanGesture] as PanGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_ZoomGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event ZoomGestureHandler ZoomGesture
        {
            add { Events.AddHandler(EVENT_ZoomGesture, value); }
            remove { Events.RemoveHandler(EVENT_ZoomGesture, value); }
        }

        protected internal virtual void OnZoomGesture(ZoomGestureEventArgs e)
        {
            ZoomGestureHandler handler = Events[EVENT_ZoomGesture] as ZoomGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_RotateGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event RotateGestureHandler RotateGesture
        {
            add { Events.AddHandler(EVENT_RotateGesture, value); }
            remove { Events.RemoveHandler(EVENT_RotateGesture, value); }
        }

        protected internal virtual void OnRotateGesture(RotateGestureEventArgs e)
        {
            RotateGestureHandler handler = Events[EVENT_RotateGesture] as RotateGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_PressAndTapGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event PressAndTapGestureHandler PressAndTapGesture
        {
            add { Events.AddHandler(EVENT_PressAndTapGesture, value); }
            remove { Events.RemoveHandler(EVENT_PressAndTapGesture, value); }
        }

        protected internal virtual void OnPressAndTapGesture(PressAndTapGestureEventArgs e)
        {
            PressAndTapGestureHandler handler = Events[EVENT_PressAndTapGesture] as PressAndTapGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_TwoFingerTapGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event TwoFingerTapGestureHandler TwoFingerTapGesture
        {
            add { Events.AddHandler(EVENT_TwoFingerTapGesture, value); }
            remove { Events.RemoveHandler(EVENT_TwoFingerTapGesture, value); }
        }

        protected internal virtual void OnTwoFingerTapGesture(TwoFingerTapGestureEventArgs e)
        {
            TwoFingerTapGestureHandler handler = Events[EVENT_TwoFingerTapGesture] as TwoFingerTapGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_PressAndHoldGesture")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event PressAndHoldGestureHandler PressAndHoldGesture
        {
            add { Events.AddHandler(EVENT_PressAndHoldGesture, value); }
            remove { Events.RemoveHandler(EVENT_PressAndHoldGesture, value); }
        }

        protected internal virtual void OnPressAndHoldGesture(PressAndHoldGestureEventArgs e)
        {
            PressAndHoldGestureHandler handler = Events[EVENT_PressAndHoldGesture] as PressAndHoldGestureHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_E_GestureCompleted")]
        [Infragistics.Shared.LocalizedCategory("LC_Touch")]
        public event GestureCompletedHandler GestureCompleted
        {
            add { Events.AddHandler(EVENT_GestureCompleted, value); }
            remove { Events.RemoveHandler(EVENT_GestureCompleted, value); }
        }

        protected internal virtual void OnGestureCompleted(GestureCompletedEventArgs e)
        {
            GestureCompletedHandler handler = Events[EVENT_GestureCompleted] as GestureCompletedHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The gesture arguments are always produced for the caller through the out parameter, but
        /// no event is raised when the gesture was cancelled or could not be converted.
        /// </summary>
        internal static void RaiseGestureInternal(Control control, IGestureConsumer consumer, ref TouchSupport.GESTUREINFO info, bool canceled, Point origin, out GestureEventArgs args)
        {
            // Both the gesture kind and the args are taken from the same native info; the kind
            // later selects the event id.
            Gesture gesture = GestureEventArgs.GestureFromGestureInfo(ref info);
            args = GestureEventArgs.Create(control, ref info, origin);
            if (args == null || canceled)
            {
                return;
            }
            // ToEventId maps the gesture kind to the id that selects which On method runs.
            GestureEventIds eventId = GestureEventArgs.ToEventId(gesture);
            RaiseGestureEvent(control, consumer, eventId, args);
        }

        internal static void RaiseGestureEvent(Control control, IGestureConsumer consumer, GestureEventIds eventId, EventArgs args)
        {
            // A gesture consumer, when given, takes the event in place of the control's own
            // handlers.
            if (consumer != null)
            {
                consumer.RaiseEvent(eventId, args);
                return;
            }
            // Without a consumer the control is mapped to an UltraControlBase through the gesture
            // manager; when none is found, the gesture is dropped silently.
            UltraControlBase ultraControl = GestureManager.GetUltraControl(control);
            if (ultraControl != null)
            {
                RaiseGestureEvent(ultraControl, eventId, args);
            }
        }

        /// <summary>
        /// Dispatches by event id to the matching virtual On method. An unknown id is ignored, and
        /// if the args have the wrong type the method receives null.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void RaiseGestureEvent(UltraControlBase control, GestureEventIds eventId, EventArgs eventArgs)
        {
            switch (eventId)
            {
                case GestureEventIds.GestureQueryStatus:
                    control.OnGestureQueryStatus(eventArgs as GestureQueryStatusEventArgs);
                    break;
                case GestureEventIds.GestureStarting:
                    control.OnGestureStarting(eventArgs as GestureStartingEventArgs);
                    break;
                case GestureEventIds.PanGesture:
                    control.OnPanGesture(eventArgs as PanGestureEventArgs);
                    break;
                case GestureEventIds.ZoomGesture:
                    control.OnZoomGesture(eventArgs as ZoomGestureEventArgs);
                    break;
                case GestureEventIds.RotateGesture:
                    control.OnRotateGesture(eventArgs as RotateGestureEventArgs);
                    break;
                case GestureEventIds.PressAndTapGesture:
                    control.OnPressAndTapGesture(eventArgs as PressAndTapGestureEventArgs);
                    break;
                case GestureEventIds.TwoFingerTapGesture:
                    control.OnTwoFingerTapGesture(eventArgs as TwoFingerTapGestureEventArgs);
                    break;
                case GestureEventIds.PressAndHoldGesture:
                    control.OnPressAndHoldGesture(eventArgs as PressAndHoldGestureEventArgs);
                    break;
                case GestureEventIds.GestureCompleted:
                    control.OnGestureCompleted(eventArgs as GestureCompletedEventArgs);
                    break;
            }
        }

        protected UltraControlBase()
        {
            // Both resolved flags start unset so that the first read computes them from the
            // component role.
            useOsThemesResolved = ResolvedValueUnset;
            useFlatModeResolved = ResolvedValueUnset;
            // The blend defaults agree with each other and with the DefaultValue attributes on
            // AlphaBlendEnabled and AlphaBlendMode, so a new control serialises neither property.
            alphaBlendEnabled = true;
            alphaBlendMode = AlphaBlendMode.Optimized;
            canDisposeComponentRole = true;
            // -1 marks that no provider version has been applied yet; OnParentChanged and
            // OnTouchProviderRegistrationChanged later overwrite it.
            touchProviderListVersion = -1;
            // Zoom starts at 1 with zooming supported, so the ZoomFactor getter returns 1 until
            // internal code changes it.
            zoomFactor = 1f;
            supportsZooming = true;

            // GetType gives the runtime type, so style information is registered for the derived
            // class before any styled property is read.
            StyleManager.VerifyStyleInformationRegistered(GetType());

            // Drawing is done entirely in OnPaint. Opaque with no transparent back colour skips
            // background erasing, which avoids flicker. VerifyDoubleBufferState revisits these
            // styles once the control is created.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);

            // These handlers are attached to static events, which would keep the control alive;
            // Dispose detaches the same five.
            XPThemes.ThemeChanged += new EventHandler(OnThemeChanged);
            AnimatedImageManager.AnimationResumed += new EventHandler(OnAnimationResumed);
            Office2007ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(OnOffice2007ColorSchemeChanged);
            Office2010ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(OnOffice2010ColorSchemeChanged);
            Office2013ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(OnOffice2013ColorSchemeChanged);

            // GetGestureMessageControl is virtual and is called from the constructor, so an
            // override runs before the derived constructor's own fields are set.
            Control gestureControl = GetGestureMessageControl();
            gestureManager = GestureManager.Create(gestureControl);
        }

        protected int ScrollControl(int xAmount, int yAmount, Rectangle scrollRect, Rectangle clipRect, ref Rectangle updateRect, bool eraseBackground, bool invalidate, bool scrollChildren, short smoothScrollAmount)
        {
            int result;
            try
            {
                // The same assert pattern as CreateSubclasser, but here every exception, not only
                // a security one, leads to the invalidate fallback.
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                if (Utilities.CanAssert)
                {
                    permission.Assert();
                }
                // The native helper's return value is passed straight back to the caller.
                result = DrawUtility.ScrollControl(this, xAmount, yAmount, scrollRect, clipRect, ref updateRect, eraseBackground, invalidate, scrollChildren, smoothScrollAmount);
            }
            catch
            {
                // If native scrolling fails, the fallback repaints the scrolled area grown by the
                // scroll distance. For example, a 100x50 area scrolled by (0,10) is invalidated as
                // 100x70, starting 10 pixels higher. The fallback returns 2.
                scrollRect.Inflate(Math.Abs(xAmount), Math.Abs(yAmount));
                Invalidate(scrollRect, eraseBackground);
                result = 2;
            }
            return result;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsUpdating
        {
            get { return updating; }
        }

        /// <summary>
        /// While updating, Invalidate, Update and painting are suppressed. There is no nesting
        /// count, so a single EndUpdate ends the update no matter how many BeginUpdate calls came
        /// before.
        /// </summary>
        public virtual void BeginUpdate()
        {
            // Nothing is repainted when updating starts; the flag only blocks later Invalidate,
            // Update and element drawing.
            updating = true;
        }

        public void EndUpdate()
        {
            // The parameterless overload always requests a repaint.
            EndUpdate(true);
        }

        public virtual void EndUpdate(bool invalidate)
        {
            updating = false;
            // Without a handle there is nothing to repaint. Element dirtying is skipped as well,
            // so element state refreshes on the next paint.
            if (!invalidate || !IsHandleCreated)
            {
                return;
            }
            Invalidate();
            ControlUIElementBase mainElement = ControlUIElement;
            if (mainElement != null)
            {
                // Child elements are marked dirty after the invalidate is queued, so the paint
                // that follows rebuilds them from the current state.
                mainElement.DirtyChildElements(false);
            }
        }

        /// <summary>
        /// The Invalidate and Update overloads below hide the base ones rather than override them,
        /// so a call made through a Control reference bypasses the update check.
        /// </summary>
        public new void Invalidate()
        {
            if (!IsUpdating)
            {
                base.Invalidate();
            }
        }

        public new void Invalidate(Rectangle rc)
        {
            if (!IsUpdating)
            {
                base.Invalidate(rc);
            }
        }

        public new void Invalidate(Rectangle rc, bool invalidateChildren)
        {
            if (!IsUpdating)
            {
                base.Invalidate(rc, invalidateChildren);
            }
        }

        public new void Invalidate(bool invalidateChildren)
        {
            if (!IsUpdating)
            {
                base.Invalidate(invalidateChildren);
            }
        }

        public new void Invalidate(Region region, bool invalidateChildren)
        {
            if (!IsUpdating)
            {
                base.Invalidate(region, invalidateChildren);
            }
        }

        public new void Invalidate(Region region)
        {
            if (!IsUpdating)
            {
                base.Invalidate(region);
            }
        }

        /// <summary>
        /// Update forces any pending paint to run now, so it is blocked as well while updating.
        /// </summary>
        public new void Update()
        {
            if (!IsUpdating)
            {
                base.Update();
            }
        }

        internal static void UpdateHelper(Control control)
        {
            // A null control is ignored. Other controls are updated unconditionally, since only
            // UltraControlBase carries an updating state.
            if (control == null)
            {
                return;
            }
            UltraControlBase ultraControl = control as UltraControlBase;
            if (ultraControl != null)
            {
                // The direct Update call is guarded too, which covers callers that hold only a
                // Control reference.
                if (!ultraControl.IsUpdating)
                {
                    ultraControl.Update();
                }
                return;
            }
            control.Update();
        }

        /// <summary>
        /// Returns false for null and for controls that are not UltraControlBase.
        /// </summary>
        internal static bool IsUpdatingHelper(Control control)
        {
            UltraControlBase ultraControl = control as UltraControlBase;
            return ultraControl != null && ultraControl.IsUpdating;
        }

        [DefaultValue(false)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_FlatMode")]
        [Obsolete("The 'FlatMode' property has been deprecated to support application styling. Use the 'UseFlatMode' property instead.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FlatMode
        {
            // The raw setting is compared, not the resolved value, so flat mode that comes from a
            // component role reads false here.
            get { return useFlatMode == DefaultableBoolean.True; }
            // Setting false maps to Default, not False, so the resolved flat mode then comes from
            // the role or the fallback, which is False.
            set { UseFlatMode = value ? DefaultableBoolean.True : DefaultableBoolean.Default; }
        }

        [DefaultValue(DefaultableBoolean.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_UseFlatMode")]
        public DefaultableBoolean UseFlatMode
        {
            get { return useFlatMode; }
            set
            {
                // Setting an equal value returns before validation, so no notification fires. A
                // new value clears the cache and marks child elements dirty so that they re-read
                // the mode.
                if (value == useFlatMode)
                {
                    return;
                }
                // Validation runs only for a new value; an invalid value throws before any state
                // changes.
                Utilities.VerifyEnumIsValid(value, "UseFlatMode");
                useFlatMode = value;
                useFlatModeResolved = ResolvedValueUnset;
                // Without a handle the elements are left alone, yet the cache reset above still
                // applies on the next read.
                if (IsHandleCreated)
                {
                    ControlUIElement.DirtyChildElements();
                }
                // The obsolete FlatMode property is notified as well, since it depends on this
                // value.
                NotifyPropChange(UltraControlPropIds.UseFlatMode);
                NotifyPropChange(UltraControlPropIds.FlatMode);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UseFlatModeResolved
        {
            get
            {
                if (useFlatModeResolved == ResolvedValueUnset)
                {
                    // A missing role resolves with Default order and a Default role value, leaving
                    // the control's own setting or the False fallback to decide.
                    ComponentRole role = ComponentRole;
                    ResolutionOrder order = role == null ? ResolutionOrder.Default : role.ResolutionOrder;
                    DefaultableBoolean roleValue = role == null ? DefaultableBoolean.Default : role.UseFlatMode;
                    // The value resolves across the role setting, the control setting and a
                    // Default sentinel, in the role's order; False is used when nothing is set.
                    // The result is cached until a setter or an app-style change resets it.
                    useFlatModeResolved = (byte)(DefaultableBoolean)StyleUtilities.CalculateResolvedValue(order, roleValue, useFlatMode, DefaultableBoolean.Default, DefaultableBoolean.False);
                }
                return useFlatModeResolved == (byte)DefaultableBoolean.True;
            }
        }

        [DefaultValue(true)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_SupportThemes")]
        [Obsolete("The 'SupportThemes' property has been deprecated to support application styling. Use the 'UseOsThemes' property instead.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SupportThemes
        {
            // Reads the raw UseOsThemes, so it is true for Default and True alike; only an
            // explicit False reads false.
            get { return UseOsThemes != DefaultableBoolean.False; }
            // Setting true maps to Default, so themes are still governed by resolution; only false
            // forces them off.
            set { UseOsThemes = value ? DefaultableBoolean.Default : DefaultableBoolean.False; }
        }

        [DefaultValue(DefaultableBoolean.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_UseOsThemes")]
        public DefaultableBoolean UseOsThemes
        {
            get { return useOsThemes; }
            set
            {
                if (value == useOsThemes)
                {
                    return;
                }
                Utilities.VerifyEnumIsValid(value, "UseOsThemes");
                useOsThemes = value;
                // The cache is reset before VerifyDoubleBufferState runs, so that method reads the
                // new resolved value when it asks whether themes apply.
                useOsThemesResolved = ResolvedValueUnset;
                // Themes affect the double-buffer decision, so the paint styles are checked again
                // before the repaint.
                VerifyDoubleBufferState();
                // This is the hiding Invalidate, so no repaint is queued while updating; unlike
                // the other setters it is called whether or not a handle exists.
                Invalidate();
                NotifyPropChange(UltraControlPropIds.UseOsThemes);
                NotifyPropChange(UltraControlPropIds.SupportThemes);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UseOsThemesResolved
        {
            get
            {
                if (useOsThemesResolved == ResolvedValueUnset)
                {
                    ComponentRole role = ComponentRole;
                    ResolutionOrder order = role == null ? ResolutionOrder.Default : role.ResolutionOrder;
                    DefaultableBoolean roleValue = role == null ? DefaultableBoolean.Default : role.UseOsThemes;
                    // The fallback comes from the virtual DefaultResolvedUseOsThemes, which is
                    // True unless a subclass overrides it.
                    useOsThemesResolved = (byte)(DefaultableBoolean)StyleUtilities.CalculateResolvedValue(order, roleValue, useOsThemes, DefaultableBoolean.Default, DefaultResolvedUseOsThemes);
                }
                return useOsThemesResolved == (byte)DefaultableBoolean.True;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IUIElementDrawFilter DrawFilter
        {
            get { return drawFilter; }
            set
            {
                if (value == drawFilter)
                {
                    return;
                }
                drawFilter = value;
                // A new filter takes effect on the next paint; with no handle there is nothing to
                // repaint yet.
                if (IsHandleCreated)
                {
                    Invalidate();
                }
                NotifyPropChange(UltraControlPropIds.DrawFilter);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IUIElementCreationFilter CreationFilter
        {
            get { return creationFilter; }
            set
            {
                if (value == creationFilter)
                {
                    return;
                }
                creationFilter = value;
                if (IsHandleCreated)
                {
                    Invalidate();
                }
                NotifyPropChange(UltraControlPropIds.CreationFilter);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IUIElementCursorFilter CursorFilter
        {
            get { return cursorFilter; }
            set
            {
                if (value == cursorFilter)
                {
                    return;
                }
                // Unlike the draw and creation filters, a new cursor filter causes no repaint.
                cursorFilter = value;
                NotifyPropChange(UltraControlPropIds.CursorFilter);
            }
        }

        /// <summary>
        /// The default hands back this control when it implements ISelectionManager, and null
        /// otherwise.
        /// </summary>
        protected virtual ISelectionManager GetSelectionManager()
        {
            return this as ISelectionManager;
        }

        ISelectionManager IUltraControl.SelectionManager
        {
            get { return GetSelectionManager(); }
        }

        /// <summary>
        /// The interface exposes the resolved values, so elements see the outcome of role
        /// resolution rather than the raw UseFlatMode and UseOsThemes settings.
        /// </summary>
        bool IUltraControl.IsFlatMode
        {
            get { return UseFlatModeResolved; }
        }

        bool IUltraControl.SupportThemes
        {
            get { return UseOsThemesResolved; }
        }

        Cursor IUltraControl.DefaultCursor
        {
            // This bypasses the Cursor override, so callers get the control's own cursor even
            // while an element has set a current cursor.
            get { return base.Cursor; }
        }

        void IUltraControl.FireMouseEnterElement(UIElementEventArgs e)
        {
            OnMouseEnterElement(e);
        }

        void IUltraControl.FireMouseLeaveElement(UIElementEventArgs e)
        {
            OnMouseLeaveElement(e);
        }

        IUIElementDrawFilter IUltraControl.DrawFilter
        {
            get { return DrawFilter; }
        }

        IUIElementCreationFilter IUltraControl.CreationFilter
        {
            get { return CreationFilter; }
        }

        IUIElementCursorFilter IUltraControl.CursorFilter
        {
            get { return CursorFilter; }
        }

        ComponentRole IUltraControl.ComponentRole
        {
            get { return ComponentRole; }
        }

        ControlUIElementBase IUltraControlElement.MainUIElement
        {
            get { return ControlUIElement; }
        }

        protected void NotifyDesignEnvironmentOfChange()
        {
            // While notifications are disabled, the change is only remembered. Re-enabling them
            // sends one combined notification.
            if (DesignerChangeNotificationsDisabled)
            {
                designerChangeNotificationSuppressed = true;
                return;
            }
            // Outside design mode the change is dropped, except that the branch above still
            // records it while notifications are disabled.
            if (!DesignMode)
            {
                return;
            }
            try
            {
                // GetService returns null when the control is not sited, in which case nothing is
                // reported.
                IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (changeService != null)
                {
                    // The designer is told "changing" then "changed" with no member, which marks
                    // the whole component as modified. Any failure is swallowed, so a designer
                    // error cannot break the property set.
                    changeService.OnComponentChanging(this, null);
                    changeService.OnComponentChanged(this, null, null, null);
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The designer is notified before the handlers run, on every property change.
            NotifyDesignEnvironmentOfChange();
            PropertyChangedEventHandler handler = (PropertyChangedEventHandler)Events[EVENT_PROPERTYCHANGED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId)
        {
            // A change with no cause passes a null trigger.
            NotifyPropChange(propId, null);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId, Infragistics.Shared.PropChangeInfo trigger)
        {
            // The change info carries this control as the source, the property id, and the trigger
            // that led to it, so handlers can follow a chain of changes.
            OnPropertyChanged(new PropertyChangedEventArgs(new Infragistics.Shared.PropChangeInfo(this, propId, trigger)));
        }

        /// <summary>
        /// Reached through IUltraControl.FireMouseEnterElement; the leave counterpart below works
        /// the same way.
        /// </summary>
        protected virtual void OnMouseEnterElement(UIElementEventArgs e)
        {
            UIElementEventHandler handler = (UIElementEventHandler)Events[EVENT_MOUSEENTERELEMENT];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnMouseLeaveElement(UIElementEventArgs e)
        {
            UIElementEventHandler handler = (UIElementEventHandler)Events[EVENT_MOUSELEAVEELEMENT];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public override Cursor Cursor
        {
            get
            {
                // A cursor set by the element under the mouse takes precedence over the control's
                // own cursor.
                if (ControlUIElement != null)
                {
                    Cursor currentCursor = ControlUIElement.CurrentCursor;
                    if (currentCursor != null)
                    {
                        return currentCursor;
                    }
                }
                return base.Cursor;
            }
            // The setter writes only the base cursor; the getter can still return an element's
            // cursor over it.
            set { base.Cursor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Cursor BaseCursor
        {
            // Gives the control's own cursor, ignoring any element cursor that the Cursor getter
            // would prefer.
            get { return base.Cursor; }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_AlphaBlendEnabled")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        [Obsolete("The 'AlphaBlendEnabled' property has been deprecated. The 'AlphaBlendMode' property should be used instead.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool AlphaBlendEnabled
        {
            get { return alphaBlendEnabled; }
            set
            {
                if (alphaBlendEnabled == value)
                {
                    return;
                }
                alphaBlendEnabled = value;
                // The obsolete flag maps onto the mode: true gives Optimized and false gives
                // Disabled. Setting AlphaBlendMode does not update this flag.
                alphaBlendMode = value ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled;
                if (IsHandleCreated)
                {
                    Invalidate();
                }
                NotifyPropChange(UltraControlPropIds.AlphaBlendEnabled);
            }
        }

        [DefaultValue(AlphaBlendMode.Optimized)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_AlphaBlendMode")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public AlphaBlendMode AlphaBlendMode
        {
            get { return alphaBlendMode; }
            set
            {
                if (alphaBlendMode == value)
                {
                    return;
                }
                // Unlike the themes and flat-mode setters, an undefined value throws here instead
                // of going through VerifyEnumIsValid.
                if (!Enum.IsDefined(typeof(AlphaBlendMode), value))
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(AlphaBlendMode));
                }
                alphaBlendMode = value;
                if (IsHandleCreated)
                {
                    Invalidate();
                }
                NotifyPropChange(UltraControlPropIds.AlphaBlendMode);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The previous queue state is restored rather than set to false, so a nested paint
            // cannot drain a queue that an outer caller still holds.
            bool previousQueueState = ShouldQueueUIANotifications;
            ShouldQueueUIANotifications = true;
            try
            {
                // Element drawing is skipped while updating, and when the subclass has no element
                // yet.
                if (ControlUIElement != null && !IsUpdating)
                {
                    // The last argument tells the element whether to buffer itself: it does so
                    // only when the control is not already double-buffered.
                    ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, !GetStyle(ControlStyles.OptimizedDoubleBuffer), AlphaBlendMode);
                }
                // base.OnPaint runs in both cases, so Paint event handlers still fire while
                // updating.
                base.OnPaint(pe);
            }
            finally
            {
                ShouldQueueUIANotifications = previousQueueState;
            }
        }

        protected internal virtual bool IsPointDesignTimeActive(Point pt)
        {
            // Only points over a scrollbar element count as active at design time, so the designer
            // passes those clicks through to the control.
            UIElement element = ControlUIElement.ElementFromPoint(pt);
            return element != null && element.GetAncestor(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)) != null;
        }

        /// <summary>
        /// Lets callers send a mouse move through the full OnMouseMove path, including element
        /// processing and the MouseMove event.
        /// </summary>
        protected internal void ForwardMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base call runs first so KeyDown handlers can set Handled and keep the key from
            // reaching the element.
            base.OnKeyDown(e);
            // Key handling is skipped when a base handler has consumed the key or has disposed the
            // control.
            if (e.Handled || IsDisposed)
            {
                return;
            }
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.KeyDown, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Unlike KeyDown, the key press itself is not passed to the element; this override
            // only decides whether Tab is claimed.
            base.OnKeyPress(e);
            // A Tab key press is marked handled only if the element maps Tab to an action, which
            // keeps focus from moving as well.
            if (e.Handled || e.KeyChar != '\t')
            {
                return;
            }
            ControlUIElementBase mainElement = ControlUIElement;
            if (mainElement == null)
            {
                return;
            }
            // The current modifier state selects the mappings, so Shift+Tab may be claimed while
            // plain Tab is not.
            SpecialKeys specialKeys = KeyActionMappingsBase.GetCurrentSpecialKeyState();
            KeyActionMappingBase[] mappings = mainElement.GetKeyActionMappingsForKeyCode(Keys.Tab, specialKeys);
            if (mappings != null && mappings.Length != 0)
            {
                e.Handled = true;
            }
        }

        protected internal bool SetFocusToNextControl(bool forward)
        {
            try
            {
                Form parentForm = GetParentForm(this);
                if (parentForm != null)
                {
                    // Selection follows tab order, nested containers, and wraps around. A security
                    // failure yields false, meaning focus did not move.
                    return parentForm.SelectNextControl(this, forward, true, true, true);
                }
                // Without a form, the container control is tried; GetContainerControl returns an
                // interface, and a container that is not a Control ends with false.
                Control container = GetContainerControl() as Control;
                if (container != null)
                {
                    return container.SelectNextControl(this, forward, true, true, true);
                }
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        protected void DrawControl(Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect)
        {
            // A null attribute set draws the control image unchanged.
            DrawControl(controlToDraw, graphics, rect, clipRect, null);
        }

        protected void DrawControl(Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, float opacity)
        {
            // Opacity must lie between 0 and 1. At 0 nothing is drawn, and at 1 no colour matrix
            // is used.
            if (opacity < 0f || opacity > 1f)
            {
                throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_9"));
            }
            if (opacity == 0f)
            {
                return;
            }
            if (opacity == 1f)
            {
                // Full opacity takes the unaltered path, so no ImageAttributes object is
                // allocated.
                DrawControl(controlToDraw, graphics, rect, clipRect, null);
                return;
            }

            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix00 = 1f;
            matrix.Matrix11 = 1f;
            matrix.Matrix22 = 1f;
            // Only the alpha channel is scaled. For example, 0.5 halves every pixel's alpha and
            // leaves RGB unchanged.
            matrix.Matrix33 = opacity;
            matrix.Matrix44 = 1f;

            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            DrawControl(controlToDraw, graphics, rect, clipRect, attributes);
            attributes.Dispose();
        }

        protected void DrawControl(Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, ImageAttributes attributes)
        {
            if (controlToDraw == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_172"));
            }
            if (graphics == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_173"));
            }
            // The guard stops re-entry, because drawing a control to a bitmap can call back into
            // painting.
            if (isInDrawControl)
            {
                return;
            }

            isInDrawControl = true;
            try
            {
                // The control is drawn to an offscreen bitmap the size of rect, and only the clip
                // portion is copied. For example, with rect at (10,10) and clip at (15,12), the
                // copy starts at source offset (5,2).
                Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
                try
                {
                    // The control is rendered at the bitmap origin with rect's size, regardless of
                    // where rect sits on the target.
                    Utilities.DrawControlToBitmap(controlToDraw, bitmap, new Rectangle(Point.Empty, rect.Size));
                    // The source rectangle has the clip's size, so the copied part is drawn one to
                    // one without scaling.
                    graphics.DrawImage(bitmap, clipRect, clipRect.Left - rect.Left, clipRect.Top - rect.Top, clipRect.Width, clipRect.Height, GraphicsUnit.Pixel, attributes);
                }
                catch
                {
                }
                // Drawing errors are swallowed and the bitmap is still disposed. A failure in
                // creating the bitmap itself, such as a zero size, reaches the finally block
                // without being caught.
                bitmap.Dispose();
            }
            finally
            {
                isInDrawControl = false;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // A transparent back colour changes the double-buffer and opaque styles, so they are
            // checked again once the control exists.
            if (Created)
            {
                VerifyDoubleBufferState();
            }
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Any exception from FindForm, not only a security one, yields null, so callers treat it
        /// as no form.
        /// </summary>
        internal static Form GetParentForm(Control control)
        {
            if (control == null)
            {
                return null;
            }
            try
            {
                // The assert is made only where Utilities.CanAssert allows it, as in the other
                // permission-guarded methods.
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                {
                    permission.Assert();
                }
                return control.FindForm();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Plays asynchronously by default, so the call does not wait for the sound to finish.
        /// </summary>
        public static void PlaySound(string soundFile)
        {
            PlaySound(soundFile, SoundFlags.Asynchronous);
        }

        public static void PlaySound(string soundFile, SoundFlags flags)
        {
            try
            {
                // The flags are forced to file-name mode, so the string is always treated as a
                // file path. Playback errors are swallowed.
                flags |= SoundFlags.FileName;
                flags &= ~SoundFlags.Resource;
                flags &= ~SoundFlags.Alias;
                // The file name is copied into a StringBuilder for the native call.
                StringBuilder soundName = new StringBuilder(soundFile);
                NativeWindowMethods.PlaySoundW(soundName, IntPtr.Zero, (int)flags);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Also defaults to asynchronous playback.
        /// </summary>
        public static void PlaySound(SoundEvents soundEvent)
        {
            PlaySound(soundEvent, SoundFlags.Asynchronous);
        }

        public static void PlaySound(SoundEvents soundEvent, SoundFlags soundFlags)
        {
            try
            {
                // The flags are forced to alias mode. An unlisted event leaves the name empty and
                // still calls the player.
                soundFlags |= SoundFlags.Alias;
                soundFlags &= ~SoundFlags.Resource;
                soundFlags &= ~SoundFlags.FileName;

                StringBuilder soundName = new StringBuilder();
                switch (soundEvent)
                {
                    case SoundEvents.Asterisk:
                        soundName.Append("SystemAsterisk");
                        break;
                    case SoundEvents.Exclamation:
                        soundName.Append("SystemExclamation");
                        break;
                    case SoundEvents.Exit:
                        soundName.Append("SystemExit");
                        break;
                    case SoundEvents.Hand:
                        soundName.Append("SystemHand");
                        break;
                    case SoundEvents.Question:
                        soundName.Append("SystemQuestion");
                        break;
                    case SoundEvents.Start:
                        soundName.Append("SystemStart");
                        break;
                }
                NativeWindowMethods.PlaySoundW(soundName, IntPtr.Zero, (int)soundFlags);
            }
            catch
            {
            }
        }

        protected internal bool DesignerChangeNotificationsDisabled
        {
            get { return designerChangeNotificationsDisabled; }
            set
            {
                if (designerChangeNotificationsDisabled == value)
                {
                    return;
                }
                designerChangeNotificationsDisabled = value;
                if (designerChangeNotificationSuppressed && !designerChangeNotificationsDisabled)
                {
                    // The pending flag is cleared before notifying, and the call then passes
                    // straight through because notifications are no longer disabled.
                    designerChangeNotificationSuppressed = false;
                    NotifyDesignEnvironmentOfChange();
                }
            }
        }

        protected Infragistics.Shared.EventHandlerDictionary EventsOptimized
        {
            get
            {
                if (eventsOptimized == null)
                {
                    // Created on first use with a starting capacity of 8.
                    eventsOptimized = new Infragistics.Shared.EventHandlerDictionary(8);
                }
                return eventsOptimized;
            }
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Theme change can be raised from another thread, so the handler re-enters on the UI
            // thread. Invoke failures, for example after disposal, are ignored.
            if (InvokeRequired)
            {
                try
                {
                    // Invoke blocks until the UI thread has run the handler; there the same method
                    // is re-entered with InvokeRequired false.
                    Invoke(new EventHandler(OnThemeChanged));
                }
                catch
                {
                }
                return;
            }
            // Paint styles are checked first, then elements are dirtied, passing whether a handle
            // exists, and the subclass hook runs last.
            VerifyDoubleBufferState();
            if (ControlUIElement != null)
            {
                ControlUIElement.DirtyChildElements(IsHandleCreated);
            }
            OnThemeChanged();
        }

        /// <summary>
        /// Empty hook for subclasses, called on the UI thread after the control has reacted to the
        /// theme change.
        /// </summary>
        protected virtual void OnThemeChanged()
        {
        }

        private bool UseDoubleBuffer
        {
            get
            {
                // The main element's control may be another UltraControlBase, so its theme
                // setting, not necessarily this control's, decides. With no main element, themes
                // count as off.
                ControlUIElementBase mainElement = ((IUltraControlElement)this).MainUIElement;
                bool supportThemes = mainElement != null && mainElement.UltraControl.SupportThemes;
                // A back colour counts as transparent only when its alpha is below 255 and the
                // control style allows transparency.
                bool hasTransparentBackColor = BackColor.A < 255 && GetStyle(ControlStyles.SupportsTransparentBackColor);
                return ShouldUseDoubleBuffer(supportThemes, AlphaBlendMode, hasTransparentBackColor);
            }
        }

        /// <summary>
        /// Static so that the decision can be made from plain values. For example, themes off,
        /// Optimized blending and an opaque back colour give true; active themes with unmanaged
        /// code permitted give false.
        /// </summary>
        internal static bool ShouldUseDoubleBuffer(bool supportThemes, AlphaBlendMode alphaBlendMode, bool hasTransparentBackColor)
        {
            // A transparent background always needs double buffering.
            if (hasTransparentBackColor)
            {
                return true;
            }

            // All four must hold: the control's resolved setting and the system's theme support,
            // active state and themed application controls.
            bool themed = supportThemes && XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed;
            bool standardAlphaBlend = alphaBlendMode == AlphaBlendMode.Standard;

            // Buffering is dropped for active themes or standard alpha blending only when
            // unmanaged code is permitted; otherwise it stays on.
            if (themed || standardAlphaBlend)
            {
                try
                {
                    Utilities.VerifyPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
                    return false;
                }
                catch (SecurityException)
                {
                }
            }
            return true;
        }

        private void VerifyDoubleBufferState()
        {
            // Styles are changed only on a live, created control, and each style is set only if it
            // differs, to avoid needless repaints.
            if (IsDisposed || Disposing || !Created)
            {
                return;
            }

            bool useDoubleBuffer = UseDoubleBuffer;
            if (useDoubleBuffer != GetStyle(ControlStyles.OptimizedDoubleBuffer))
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, useDoubleBuffer);
            }

            // The control is opaque unless a transparent back colour is both set and allowed.
            bool opaque = BackColor.A == 255 || !GetStyle(ControlStyles.SupportsTransparentBackColor);
            // The constructor sets SupportsTransparentBackColor false, so unless a subclass turns
            // that style on, this always resolves to opaque.
            if (opaque != GetStyle(ControlStyles.Opaque))
            {
                SetStyle(ControlStyles.Opaque, opaque);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // VerifyDoubleBufferState returns early until Created is true, so this call is where
            // the paint styles are first adjusted.
            VerifyDoubleBufferState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each removal builds a new delegate, which still matches the one added in the
                // constructor because delegates compare by target and method.
                XPThemes.ThemeChanged -= new EventHandler(OnThemeChanged);
                AnimatedImageManager.AnimationResumed -= new EventHandler(OnAnimationResumed);
                Office2007ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(OnOffice2007ColorSchemeChanged);
                Office2010ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(OnOffice2010ColorSchemeChanged);
                Office2013ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(OnOffice2013ColorSchemeChanged);

                // Bindings are cleared so the data source stops referencing the control.
                ControlBindingsCollection bindings = DataBindings;
                if (bindings != null)
                {
                    bindings.Clear();
                }
                // A role borrowed from the main element's control is not disposed here, because
                // that control owns it.
                if (componentRole != null && canDisposeComponentRole)
                {
                    componentRole.Dispose();
                }
                if (gestureManager != null)
                {
                    gestureManager.Dispose();
                    // Setting the field to null makes the GestureManager property return null
                    // after disposal.
                    gestureManager = null;
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The subclasser is created only once; a handle that is being recreated keeps the
            // existing one.
            if (!RecreatingHandle)
            {
                CreateSubclasser();
            }
            // Both flags default to false; subclasses override them to have the related native
            // windows created for their handle.
            if (SupportsEditorWithMask)
            {
                EditorWithMask.AccessibleTextManager.VerifyNativeWindowWasCreated(this);
            }
            if (SupportsFormattedLinkEditor)
            {
                Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor.AccessibleTextManager.VerifyNativeWindowWasCreated(this);
                Infragistics.Win.FormattedLinkLabel.IMENativeWindowManager.VerifyNativeWindowWasCreated(this);
            }
            // This one is chosen by interface type rather than by a virtual flag.
            if (this is Infragistics.Win.AutoEditMode.IAutoEditMode)
            {
                Infragistics.Win.AutoEditMode.AutoEditModeManager.VerifyNativeWindowWasCreated(this);
            }
            if (DpiUtilities.DpiChangedMessageHandlingEnabled)
            {
                DpiUtilities.VerifyNativeWindowWasCreated(this);
            }
            // This is balanced by the decrement in OnHandleDestroyed, once per handle lifetime.
            DrawUtility.IncrementReferenceFormCounter();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // The counter is decremented after the base handler runs, mirroring the increment
            // placed before the base call in OnHandleCreated.
            DrawUtility.DecrementReferenceFormCounter();
        }

        protected virtual bool SupportsEditorWithMask
        {
            get { return false; }
        }

        protected virtual bool SupportsFormattedLinkEditor
        {
            get { return false; }
        }

        public override void Refresh()
        {
            // Only Refresh is skipped; direct Invalidate and Update calls are not affected by
            // IgnoreRefresh.
            if (!IgnoreRefresh)
            {
                base.Refresh();
            }
        }

        internal bool IgnoreRefresh
        {
            get { return ignoreRefresh; }
            set { ignoreRefresh = value; }
        }

        internal static bool FocusHelper(Control control)
        {
            return Utilities.FocusControl(control);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal virtual bool FocusInternal()
        {
            // The default is a plain Focus call, returning whether the control took focus.
            return Focus();
        }

        /// <summary>
        /// Redeclared only to hide the base property from the property grid and editors; the value
        /// passes straight to the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_TextRenderingMode")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue(TextRenderingMode.Default)]
        public TextRenderingMode TextRenderingMode
        {
            get { return textRenderingMode; }
            set
            {
                if (textRenderingMode == value)
                {
                    return;
                }
                // An undefined value throws InvalidEnumArgumentException naming the property, and
                // the stored mode is left unchanged.
                if (!Enum.IsDefined(typeof(TextRenderingMode), value))
                {
                    throw new InvalidEnumArgumentException("TextRenderingMode", (int)value, typeof(TextRenderingMode));
                }
                textRenderingMode = value;
                // Child elements are dirtied whether or not a handle exists, unlike in
                // UseFlatMode.
                if (ControlUIElement != null)
                {
                    ControlUIElement.DirtyChildElements();
                }
                NotifyPropChange(UltraControlPropIds.TextRenderingMode);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_StyleSetName")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        public string StyleSetName
        {
            // Reading ComponentRole may create the role through CreateComponentRole.
            get
            {
                if (ComponentRole != null)
                {
                    return ComponentRole.StyleSetName;
                }
                return string.Empty;
            }
            set
            {
                // Without a component role the value is dropped, and the getter keeps returning
                // empty.
                if (value != StyleSetName && ComponentRole != null)
                {
                    ComponentRole.StyleSetName = value;
                    NotifyPropChange(UltraControlPropIds.StyleSetName);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ComponentRole ComponentRole
        {
            get
            {
                if (componentRole == null)
                {
                    // A null result is not cached, so CreateComponentRole is called again on each
                    // read until it returns a role or one is borrowed.
                    componentRole = CreateComponentRole();
                    // Falls back to the role of the control that owns the main element, and marks
                    // it as borrowed so it is not disposed here.
                    if (componentRole == null && ControlUIElement != null && ControlUIElement.UltraControl != this)
                    {
                        // The borrow is skipped when the element's control is this one, which
                        // would otherwise read this same property again.
                        componentRole = ControlUIElement.UltraControl.ComponentRole;
                        if (componentRole != null)
                        {
                            canDisposeComponentRole = false;
                        }
                    }
                }
                return componentRole;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_UseAppStyling")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        public bool UseAppStyling
        {
            get
            {
                if (ComponentRole != null)
                {
                    return ComponentRole.Enabled;
                }
                return true;
            }
            set
            {
                // Without a role, styling reads as enabled and cannot be turned off.
                if (value != UseAppStyling && ComponentRole != null)
                {
                    ComponentRole.Enabled = value;
                    NotifyPropChange(UltraControlPropIds.UseAppStyling);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_StyleLibraryName")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        public string StyleLibraryName
        {
            get
            {
                if (ComponentRole != null)
                {
                    return ComponentRole.StyleLibraryName;
                }
                return string.Empty;
            }
            set
            {
                // As with StyleSetName, the name is stored on the role, and without one the
                // assignment is dropped.
                if (value != StyleLibraryName && ComponentRole != null)
                {
                    ComponentRole.StyleLibraryName = value;
                    NotifyPropChange(UltraControlPropIds.StyleLibraryName);
                }
            }
        }

        /// <summary>
        /// The default returns null; subclasses override it to supply a role.
        /// </summary>
        protected virtual ComponentRole CreateComponentRole()
        {
            return null;
        }

        internal void OnAppStyleChanged()
        {
            // The cached resolved flags are discarded so that new app-style settings take effect
            // on the next read.
            useFlatModeResolved = ResolvedValueUnset;
            useOsThemesResolved = ResolvedValueUnset;
            // The double-buffer state is checked again because the themes value it depends on may
            // now resolve differently.
            VerifyDoubleBufferState();
        }

        /// <summary>
        /// Same marshalling as the theme handler: Invoke waits for the UI thread, and an empty
        /// argument array is passed to the parameterless MethodInvoker.
        /// </summary>
        private void OnOffice2007ColorSchemeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(OnOffice2007ColorSchemeChanged), new object[0]);
                }
                catch
                {
                }
                return;
            }
            OnOffice2007ColorSchemeChanged();
        }

        /// <summary>
        /// Empty hook for subclasses, run on the UI thread.
        /// </summary>
        protected virtual void OnOffice2007ColorSchemeChanged()
        {
        }

        /// <summary>
        /// The same marshalling for the next colour-scheme notifier.
        /// </summary>
        private void OnOffice2010ColorSchemeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(OnOffice2010ColorSchemeChanged), new object[0]);
                }
                catch
                {
                }
                return;
            }
            OnOffice2010ColorSchemeChanged();
        }

        protected virtual void OnOffice2010ColorSchemeChanged()
        {
        }

        /// <summary>
        /// The same marshalling again for the last colour-scheme notifier.
        /// </summary>
        private void OnOffice2013ColorSchemeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(OnOffice2013ColorSchemeChanged), new object[0]);
                }
                catch
                {
                }
                return;
            }
            OnOffice2013ColorSchemeChanged();
        }

        protected virtual void OnOffice2013ColorSchemeChanged()
        {
        }

        /// <summary>
        /// The element processes the click before base.OnClick raises Click, so element handling
        /// happens ahead of user handlers; the other event overrides below keep the same order.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.Click, e);
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.DoubleClick, e);
            base.OnDoubleClick(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.FontChanged, e);
            base.OnFontChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.GotFocus, e);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.LostFocus, e);
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseDown, e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseEnter, e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseHover, e);
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseLeave, e);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseMove, e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseUp, e);
            base.OnMouseUp(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.ParentChanged, e);
            base.OnParentChanged(e);
            // The touch version is reset to a value no real list version uses, because a new
            // parent can change which provider applies.
            touchProviderListVersion = int.MinValue;
            if (IsDisposed || Disposing)
            {
                return;
            }
            // The registration callback runs only when the provider actually changed.
            ITouchProvider provider = TouchProviderManager.GetTouchProvider(this);
            if (provider != touchProvider)
            {
                // The current list version is recorded together with the new provider.
                OnTouchProviderRegistrationChanged(provider, TouchProviderManager.TouchProviderListVersion);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.Resize, e);
            base.OnResize(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.VisibleChanged, e);
            base.OnVisibleChanged(e);
        }

        List<WeakReference> IControlElementEventProcessor.ControlUIElements
        {
            get
            {
                if (eventProcessorControlElements == null)
                {
                    eventProcessorControlElements = new List<WeakReference>();
                }
                return eventProcessorControlElements;
            }
        }

        bool IControlElementEventProcessor.HasControlUIElements
        {
            get { return eventProcessorControlElements != null && eventProcessorControlElements.Count > 0; }
        }

        public virtual void InitializeDataRepeaterClone(UltraControlBase clone)
        {
            if (clone == null)
            {
                return;
            }
            if (eventsOptimized != null)
            {
                // Only the handlers registered in EventsOptimized are copied to the clone;
                // handlers in the base Events list are not.
                clone.EventsOptimized.AddHandlers(eventsOptimized);
            }
        }

        public static void InitializeDataRepeaterClones(Control itemTemplate, Control dataRepeaterItem)
        {
            if (itemTemplate == null || dataRepeaterItem == null)
            {
                return;
            }
            foreach (Control templateChild in itemTemplate.Controls)
            {
                // Children are matched by name; a template child with no same-named clone is
                // skipped together with its subtree.
                Control cloneChild = dataRepeaterItem.Controls[templateChild.Name];
                if (cloneChild == null)
                {
                    continue;
                }
                UltraControlBase ultraTemplateChild = templateChild as UltraControlBase;
                if (ultraTemplateChild != null)
                {
                    // The clone child may not be an UltraControlBase; the cast then gives null and
                    // InitializeDataRepeaterClone returns without copying.
                    ultraTemplateChild.InitializeDataRepeaterClone(cloneChild as UltraControlBase);
                }
                // Recursion runs for every matched child, whether or not it is an
                // UltraControlBase, so nested containers are walked too.
                InitializeDataRepeaterClones(templateChild, cloneChild);
            }
        }

        protected virtual DefaultableBoolean DefaultResolvedUseOsThemes
        {
            // Used as the final fallback in UseOsThemesResolved; overriding it to False turns
            // themes off unless the role or the control sets them.
            get { return DefaultableBoolean.True; }
        }

        protected internal virtual void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
            // The provider and version are stored before the element is told, so the control's
            // fields already hold the new values when element code runs.
            this.touchProvider = touchProvider;
            this.touchProviderListVersion = touchProviderListVersion;
            ControlUIElementBase mainElement = ControlUIElement;
            if (mainElement != null)
            {
                mainElement.OnTouchProviderRegistrationChanged();
                mainElement.DirtyChildElements(true);
            }
        }

        protected internal virtual void OnTouchProviderStateChange(bool invalidate)
        {
            ControlUIElementBase mainElement = ControlUIElement;
            if (mainElement != null)
            {
                mainElement.OnTouchProviderStateChange();
                // The caller's invalidate flag is passed on to the child-element dirtying.
                mainElement.DirtyChildElements(invalidate);
            }
        }

        void ISupportTouchMetrics.OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
            OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }

        void ISupportTouchMetrics.OnTouchProviderStateChange(bool invalidate)
        {
            OnTouchProviderStateChange(invalidate);
        }

        /// <summary>
        /// Ownership follows the field: Dispose disposes whichever manager is stored at that time.
        /// </summary>
        internal GestureManager GestureManager
        {
            get { return gestureManager; }
            set { gestureManager = value; }
        }

        public static bool GesturesEnabled
        {
            // Static like UIAutomationForCodedUITestingEnabled, so it applies process-wide.
            get { return gesturesEnabled; }
            set { gesturesEnabled = value; }
        }

        protected virtual Control GetGestureMessageControl()
        {
            // The default routes gesture messages to this control itself.
            return this;
        }

        private void OnAnimationResumed(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new EventHandler(OnAnimationResumed));
                }
                catch
                {
                }
                return;
            }
            // Unlike the theme handler, paint styles are not checked again; only elements are
            // dirtied before the subclass hook.
            if (ControlUIElement != null)
            {
                ControlUIElement.DirtyChildElements(IsHandleCreated);
            }
            OnAnimationResumed();
        }

        protected virtual void OnAnimationResumed()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public float ZoomFactor
        {
            get
            {
                // When zooming is not supported, the factor always reads 1, whatever value is
                // stored.
                if (!SupportsZooming)
                {
                    return 1f;
                }
                return zoomFactor;
            }
            internal set
            {
                // A value equal to the stored factor, or any value while zooming is off, is
                // ignored without a notification.
                if (zoomFactor == value || !SupportsZooming)
                {
                    return;
                }
                // This captures the factor before the change so that subscribers receive both the
                // old and the new value.
                float previousFactor = ZoomFactor;
                zoomFactor = value;
                ControlUIElementBase mainElement = ControlUIElement;
                // The element is updated only when its own factor differs, so an element that
                // already holds the new factor is not set again.
                if (mainElement != null && mainElement.ZoomFactor != zoomFactor)
                {
                    mainElement.ZoomFactor = zoomFactor;
                }
                // For example, going from 1 to 1.5 calls the hook with previousFactor 1 and
                // newFactor 1.5.
                OnZoomFactorChanged(previousFactor, zoomFactor);
            }
        }

        protected virtual void OnZoomFactorChanged(float previousFactor, float newFactor)
        {
        }

        [DefaultValue(true)]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraControlBase_P_SupportsZooming")]
        public virtual bool SupportsZooming
        {
            get { return supportsZooming; }
            set
            {
                if (supportsZooming == value)
                {
                    return;
                }
                if (IsHandleCreated && !value)
                {
                    // Turning zooming off resets the factor to 1, but only when a handle
                    // exists.
                    ZoomFactor = 1f;
                }
                // The reset above runs before the flag is stored, because the ZoomFactor setter
                // ignores values once SupportsZooming reads false.
                supportsZooming = value;
                if (IsHandleCreated)
                {
                    Invalidate();
                }
                NotifyPropChange(UltraControlPropIds.SupportsZooming);
            }
        }

        /// <summary>
        /// Forwards to the virtual method, whose default returns null, meaning no child controls.
        /// </summary>
        internal List<IUltraControlElement> ChildControlsInterestedInZoomChange
        {
            get { return GetChildControlsInterestedInZoomChange(); }
        }

        protected virtual List<IUltraControlElement> GetChildControlsInterestedInZoomChange()
        {
            return null;
        }

        /// <summary>
        /// Drops cached style property values for this control, then dirties every child element
        /// with invalidation requested.
        /// </summary>
        public virtual void NotifyDpiChanged()
        {
            StyleUtilities.DirtyCachedPropertyVals(this);
            // This assumes ControlUIElement is non-null; unlike other callers, it does not check.
            ControlUIElement.DirtyChildElements(true);
        }

        /// <summary>
        /// Both static flags start true and are shared by every instance.
        /// </summary>
        private static bool uiAutomationForCodedUITestingEnabled = true;
        private static bool gesturesEnabled = true;
        /// <summary>
        /// Each key is a distinct object used only for its identity in the Events list.
        /// </summary>
        private static readonly object EVENT_MOUSEENTERELEMENT = new object();
        private static readonly object EVENT_MOUSELEAVEELEMENT = new object();
        private static readonly object EVENT_PROPERTYCHANGED = new object();
        private static readonly object EVENT_GestureQueryStatus = new object();
        private static readonly object EVENT_GestureStarting = new object();
        private static readonly object EVENT_GestureCompleted = new object();
        private static readonly object EVENT_PanGesture = new object();
        private static readonly object EVENT_ZoomGesture = new object();
        private static readonly object EVENT_RotateGesture = new object();
        private static readonly object EVENT_PressAndTapGesture = new object();
        private static readonly object EVENT_TwoFingerTapGesture = new object();
        private static readonly object EVENT_PressAndHoldGesture = new object();

        /// <summary>
        /// Automation root for the control. Its children come from the child elements of the main
        /// UI element, and it reports no parent, so upward navigation ends here.
        /// </summary>
        public abstract class UltraControlUIAProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub
        {
            private UltraControlBase ultraControl;
            private IUltraControlElement controlElement;

            /// <summary>
            /// The control also serves as its own element holder.
            /// </summary>
            public UltraControlUIAProviderStub(UltraControlBase ultraControl)
                : this(ultraControl, ultraControl)
            {
            }

            public UltraControlUIAProviderStub(UltraControlBase ultraControl, IUltraControlElement controlElement)
                : base(ultraControl)
            {
                // The base constructor runs before this check, so it has already received the null
                // argument.
                if (ultraControl == null)
                {
                    throw new ArgumentNullException("ultraControl");
                }
                this.ultraControl = ultraControl;
                // controlElement is not checked and may be null; GetControlUIElement then returns
                // null and the stub reports no children.
                this.controlElement = controlElement;
            }

            public UltraControlBase UltraControl
            {
                get { return ultraControl; }
            }

            internal IUltraControlElement UltraControlElement
            {
                get { return controlElement; }
            }

            private UIElementsCollection GetChildElements()
            {
                UIElement element = GetControlUIElement();
                // Returns null, not an empty collection, when there is no element or it has no
                // child collection yet.
                if (element == null || !element.HasChildElementsCollection)
                {
                    return null;
                }
                return element.ChildElements;
            }

            private ControlUIElementBase GetControlUIElement()
            {
                IUltraControlElement element = UltraControlElement;
                if (element == null)
                {
                    return null;
                }
                return element.MainUIElement;
            }

            private IRawElementProviderFragment GetFirstLastUiaChild(bool first)
            {
                UIElementsCollection children = GetChildElements();
                if (children == null)
                {
                    return null;
                }
                // An empty collection gives index -1 for the last child; the lookup helper is left
                // to handle that.
                int index = first ? 0 : children.Count - 1;
                UIElement related = UIElement.UIElementUIAProviderStub.GetRelatedUiaElement(first, children, index);
                if (related == null)
                {
                    return null;
                }
                return related.UIAutomationProvider;
            }

            public override IRawElementProviderFragment GetFirstChild()
            {
                return GetFirstLastUiaChild(true);
            }

            public override IRawElementProviderFragment GetLastChild()
            {
                return GetFirstLastUiaChild(false);
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // Casts its own provider, since this stub is the fragment root.
                return (IRawElementProviderFragmentRoot)Provider;
            }

            protected override bool GetIsEnabled()
            {
                // Enabled and focusable state are read from MarshallingControl;
                // GetMarshallingControl below supplies the control given to the constructor.
                return MarshallingControl.Enabled;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return MarshallingControl.CanFocus;
            }

            protected override Control GetMarshallingControl()
            {
                return ultraControl;
            }

            public override IRawElementProviderFragment GetParent()
            {
                // A fragment root reports no parent fragment.
                return null;
            }

            public override IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                UIElement.UIElementUIAProviderStub elementStub = childStub as UIElement.UIElementUIAProviderStub;
                if (elementStub == null)
                {
                    // Stubs that do not belong to a UI element are navigated by the base class.
                    return base.NavigateChildren(childStub, forward);
                }

                UIElement element = elementStub.UIElement;
                UIElementsCollection children = GetChildElements();
                if (children == null)
                {
                    return null;
                }
                // Moves one position from the child's index. A child that is not found gives
                // IndexOf -1, so the forward search starts at 0.
                int index = children.IndexOf(element) + (forward ? 1 : -1);
                UIElement related = UIElement.UIElementUIAProviderStub.GetRelatedUiaElement(forward, children, index);
                if (related == null)
                {
                    return null;
                }
                return related.UIAutomationProvider;
            }
        }

        /// <summary>
        /// Snapshot of one deferred property change; its public fields are set once in the
        /// constructor.
        /// </summary>
        private class AutomationPropertyChangedEventInfo
        {
            public Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId;
            public object oldValue;
            public object newValue;
            public IRawElementProviderFragment provider;

            public AutomationPropertyChangedEventInfo(Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null)
            {
                this.propertyId = propertyId;
                this.oldValue = oldValue;
                this.newValue = newValue;
                this.provider = provider;
            }

            public void RaiseAutomationPropertyChangedEvent()
            {
                // Raises with the values captured at queue time, not the control's current state.
                Infragistics.Win.UIAutomation.Utilities.RaiseAutomationPropertyChangedEvent(provider, propertyId, oldValue, newValue);
            }
        }

        /// <summary>
        /// Accessible object that exposes the owner's visible child controls as its children, ahead
        /// of the base behaviour.
        /// </summary>
        public class UltraControlAccessibleObject : Control.ControlAccessibleObject
        {
            public UltraControlAccessibleObject(Control control)
                : base(control)
            {
            }

            private static AccessibleObject GetChildControlAccessibleObject(Control child)
            {
                // This returns the parent of the child's accessibility object, which is the
                // control-level accessible object, not the client area.
                return child.AccessibilityObject.Parent;
            }

            protected AccessibleObject GetFocusedChildControl()
            {
                // Returns the focused object inside the first child that contains focus; later
                // children are not checked.
                foreach (Control child in Owner.Controls)
                {
                    if (child.ContainsFocus)
                    {
                        return child.AccessibilityObject.GetFocused();
                    }
                }
                return null;
            }

            protected AccessibleObject GetChildControlAccessibleObject(int index)
            {
                foreach (Control child in Owner.Controls)
                {
                    if (!child.Visible)
                    {
                        continue;
                    }
                    // The index counts only visible children. For example, with children hidden,
                    // visible, visible, index 1 returns the third child.
                    if (index == 0)
                    {
                        return GetChildControlAccessibleObject(child);
                    }
                    index--;
                }
                return null;
            }

            protected AccessibleObject GetChildControlAccessibleObject(int x, int y)
            {
                if (Owner.IsDisposed || Owner.Disposing)
                {
                    return null;
                }
                // x and y are screen coordinates, converted to client coordinates before the child
                // lookup.
                Point clientPoint = Owner.PointToClient(new Point(x, y));
                Control child = Owner.GetChildAtPoint(clientPoint);
                // GetChildAtPoint can return a hidden child, so visibility is checked again here.
                if (child != null && child.Visible)
                {
                    return GetChildControlAccessibleObject(child);
                }
                return null;
            }

            public override AccessibleObject GetChild(int index)
            {
                return GetChildControlAccessibleObject(index);
            }

            public override int GetChildCount()
            {
                int count = 0;
                // A hidden owner reports zero children whatever its children's state.
                if (Owner.Visible)
                {
                    foreach (Control child in Owner.Controls)
                    {
                        if (child.Visible)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }

            public override AccessibleObject GetFocused()
            {
                // The order is the base focus first, then a focused child control, then the owner
                // itself.
                AccessibleObject focused = base.GetFocused();
                if (focused != null)
                {
                    return focused;
                }
                focused = GetFocusedChildControl();
                if (focused != null)
                {
                    return focused;
                }
                if (Owner.Focused)
                {
                    return this;
                }
                return null;
            }

            public override AccessibleObject HitTest(int x, int y)
            {
                // Visible child controls are hit-tested before the base implementation.
                AccessibleObject child = GetChildControlAccessibleObject(x, y);
                if (child != null)
                {
                    return child;
                }
                return base.HitTest(x, y);
            }
        }
    }
}
