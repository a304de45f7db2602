/*
 * Base class for a tree of lightweight rectangular elements painted inside one Windows Forms
 * control, whose root is a ControlUIElementBase. Layout is lazy: setting Rect or calling
 * DirtyChildElements marks an element, and VerifyChildElements later runs PositionChildElements,
 * for example when drawing starts. Drawing enters through Draw or Print, which seed the appearance
 * inherited from the ancestors and replay right-to-left state; DrawElement then paints each
 * element in fixed phases that a draw filter can skip or replace, and recurses into the children.
 * Logical Rects become drawing coordinates by mirroring under right-to-left ancestors and scaling
 * by the control's zoom factor. Hit testing, accessibility navigation, UI automation providers and
 * directional searches read the same tree, and a static MousePanningParams holds the one
 * middle-button pan shared by all elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
    /// <summary>
    /// Every element has a logical Rect, an optional primary context object, a lazily created child
    /// collection and a parent link; the public constructor allows a null parent only for a
    /// ControlUIElementBase. Many properties, such as Control, ControlElement, Enabled, Cursor and
    /// the context lookups, are resolved by walking up that parent chain.
    /// </summary>
    public class UIElement : DisposableObject, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        /// <summary>
        /// Cached provider from CreateUIAutomationProvider; it stays null until
        /// UIAutomationProvider is first read while UI automation is enabled, and both Raise
        /// methods do nothing while it is null.
        /// </summary>
        private IRawElementProviderFragment uiAutomationProvider;
        /// <summary>
        /// Static state for the single middle-button pan in progress, shared by every element:
        /// OnMouseDown fills it, the timer tick handlers read it and StopPanning clears it.
        /// </summary>
        internal static MousePanningParams mousePanningParams;
        /// <summary>
        /// Appearance properties that are never inherited: after an element's own InitAppearance
        /// these flags are removed before merging from the parent, so background images, second
        /// back colours, gradients and hatches come only from the element itself.
        /// </summary>
        private const AppearancePropFlags NON_INHERITABLE_FLAGS = AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackColorDisabled2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientAlignment | AppearancePropFlags.ImageBackgroundStretchMargins | AppearancePropFlags.ImageBackgroundDisabled;
        /// <summary>
        /// Created on first use of ChildElements with ChildElementArrayCapacity slots; null until
        /// then and again after disposal, which HasChildElements and HasChildElementsCollection
        /// both treat as having no children.
        /// </summary>
        protected UIElementsCollection childElementsCollection;
        /// <summary>
        /// Primary context of this element, read and written through PrimaryContext; the context
        /// lookups check it before walking to the parent.
        /// </summary>
        private object context;
        /// <summary>
        /// Logical bounds before right-to-left mirroring and zoom; the Drawing* properties derive
        /// device rectangles from it. Offset writes it directly, bypassing the Rect setter, so
        /// moving an element does not dirty its children.
        /// </summary>
        protected Rectangle rectValue;
        protected UIElement parentElement;
        /// <summary>
        /// Set while this element is verifying or drawing; IsDrawing reports it for this element
        /// and for all of its descendants.
        /// </summary>
        private bool drawing;
        private IToolTipItem toolTipItem;

        /// <summary>
        /// Only the root can supply an ink provider: the getter walks to the top of the parent
        /// chain and returns null unless that root is a ControlUIElementBase.
        /// </summary>
        protected virtual IInkProvider InkProvider
        {
            get
            {
                UIElement root = this;
                while (root.parentElement != null)
                {
                    root = root.parentElement;
                }
                ControlUIElementBase controlElement = root as ControlUIElementBase;
                if (controlElement != null)
                {
                    return controlElement.GetInkProvider();
                }
                return null;
            }
        }

        /// <summary>
        /// An element counts as a UI automation element when it delegates; subclasses may widen
        /// this. Navigation in UIElementUIAProviderStub skips elements for which this is false.
        /// </summary>
        public virtual bool IsUiaElement
        {
            get
            {
                if (IsUiaDelegatingElement)
                {
                    return true;
                }
                return false;
            }
        }

        public virtual bool IsUiaDelegatingElement
        {
            get { return false; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public virtual IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // Returns null while UltraControlBase.UIAutomationForCodedUITestingEnabled is off,
                // without creating or discarding the cached provider; otherwise the provider is
                // created once and the same instance is returned until ResetUiaProvider.
                if (!UltraControlBase.UIAutomationForCodedUITestingEnabled)
                {
                    return null;
                }
                if (uiAutomationProvider == null)
                {
                    uiAutomationProvider = CreateUIAutomationProvider();
                }
                return uiAutomationProvider;
            }
        }

        /// <summary>
        /// The base builds a provider only for delegating elements, wrapping this element in a
        /// UIElementDelegateUIAProviderFragment; other elements get null unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual IRawElementProviderFragment CreateUIAutomationProvider()
        {
            if (IsUiaDelegatingElement)
            {
                return new UIElementDelegateUIAProviderFragment(this).Provider;
            }
            return null;
        }

        /// <summary>
        /// Forwards the event to the owning UltraControlBase together with this element's cached
        /// provider. Nothing is raised while the control is missing, disposed or disposing, before
        /// the provider has been created, or when the control is not an UltraControlBase.
        /// </summary>
        protected internal void RaiseUIAutomationEvent(Infragistics.Win.UIAutomation.AutomationEventIds automationEventId)
        {
            Control control = Control;
            if (control == null || control.IsDisposed || control.Disposing)
            {
                return;
            }
            if (uiAutomationProvider == null)
            {
                return;
            }
            UltraControlBase ultraControl = control as UltraControlBase;
            if (ultraControl != null)
            {
                ultraControl.RaiseUIAutomationEvent(automationEventId, uiAutomationProvider);
            }
        }

        /// <summary>
        /// Same guards as RaiseUIAutomationEvent; the old and new values are passed along with the
        /// cached provider.
        /// </summary>
        protected internal void RaiseUIAutomationPropertyChangedEvent(Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId, object oldValue, object newValue)
        {
            Control control = Control;
            if (control == null || control.IsDisposed || control.Disposing)
            {
                return;
            }
            if (uiAutomationProvider == null)
            {
                return;
            }
            UltraControlBase ultraControl = control as UltraControlBase;
            if (ultraControl != null)
            {
                ultraControl.RaiseUIAutomationPropertyChangedEvent(propertyId, oldValue, newValue, uiAutomationProvider);
            }
        }

        /// <summary>
        /// Drops the cached provider so the next read of UIAutomationProvider builds a new one;
        /// until then both Raise methods do nothing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal void ResetUiaProvider()
        {
            uiAutomationProvider = null;
        }

        /// <summary>
        /// Starts true so the first VerifyChildElements positions the children; VerifyChildElements
        /// clears it, and setting Rect or calling DirtyChildElements sets it again.
        /// </summary>
        protected bool childElementsCollectionDirty = true;
        private bool enabled = true;

        /// <summary>
        /// Leaves the parent null, unlike the public constructor, which refuses a null parent for
        /// anything but a ControlUIElementBase.
        /// </summary>
        protected UIElement()
        {
            parentElement = null;
            context = null;
            childElementsCollection = null;
            enabled = true;
        }

        public UIElement(UIElement parent)
        {
            // The check uses the runtime type, so any ControlUIElementBase subclass may pass null
            // as its parent; every other element gets an ArgumentNullException.
            if (parent == null && !(this is ControlUIElementBase))
            {
                throw new ArgumentNullException();
            }
            parentElement = parent;
            context = null;
            childElementsCollection = null;
            enabled = true;
        }

        /// <summary>
        /// By default an element wants hover notifications only when it has a ToolTipItem.
        /// </summary>
        protected virtual bool WantsMouseHoverNotification
        {
            get { return ToolTipItem != null; }
        }

        /// <summary>
        /// Returns this element or the nearest ancestor that wants hover notifications, or null
        /// when no element in the chain does.
        /// </summary>
        internal UIElement ElementToReceiveMouseHover
        {
            get
            {
                if (WantsMouseHoverNotification)
                {
                    return this;
                }
                if (parentElement != null)
                {
                    return parentElement.ElementToReceiveMouseHover;
                }
                return null;
            }
        }

        /// <summary>
        /// True while this element or any ancestor is inside DrawHelper or DrawElement, since the
        /// drawing flag is checked up the whole parent chain.
        /// </summary>
        public bool IsDrawing
        {
            get
            {
                if (drawing)
                {
                    return true;
                }
                if (parentElement == null)
                {
                    return false;
                }
                return parentElement.IsDrawing;
            }
        }

        /// <summary>
        /// Disposal unhooks this element from animated image updates, ends the pan if this element
        /// owns it, then disposes every child recursively and drops the collection, so the element
        /// reports no children afterwards.
        /// </summary>
        protected override void OnDispose()
        {
            AnimatedImageManager.UnhookImageIfNecessary(null, this);
            AnimatedImageManager.UnhookImageBackgroundIfNecessary(null, this);
            // The panning state is static, so without this the timers and the origin marker of a
            // pan owned by this element would outlive it.
            if (mousePanningParams.panningElement == this)
            {
                StopPanning();
            }
            if (childElementsCollection != null)
            {
                for (int i = 0; i < childElementsCollection.Count; i++)
                {
                    UIElement child = childElementsCollection[i];
                    if (child != null)
                    {
                        child.Dispose();
                    }
                }
                childElementsCollection = null;
            }
        }

        /// <summary>
        /// Override point that builds or reuses child elements and sets their Rects; it is called
        /// only from VerifyChildElements, when the dirty flag is set and no creation filter has
        /// taken over. The base adds no children.
        /// </summary>
        protected virtual void PositionChildElements()
        {
        }

        public void VerifyChildElements()
        {
            VerifyChildElements(true);
        }

        /// <summary>
        /// Wraps the verification in DrawUtility's graphics caching and starts from this element's
        /// ControlElement, so the element must be attached to a tree whose root is a control
        /// element.
        /// </summary>
        public void VerifyChildElements(bool recursive)
        {
            DrawUtility.BeginGraphicsCaching();
            try
            {
                VerifyChildElements(ControlElement, recursive);
            }
            finally
            {
                DrawUtility.EndGraphicsCaching();
            }
        }

        /// <summary>
        /// Positions this element's children if they are dirty and then, when recursive, verifies
        /// each child with the same control element. BeginVerifyChildElements and
        /// EndVerifyChildElements bracket every call, nested ones included, and the finally keeps
        /// them paired when positioning throws.
        /// </summary>
        protected virtual void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
        {
            controlElement.BeginVerifyChildElements();
            try
            {
                if (childElementsCollectionDirty)
                {
                    // The flag is cleared before positioning, so a DirtyChildElements call made
                    // during PositionChildElements leaves it set for the next pass instead of
                    // being lost.
                    childElementsCollectionDirty = false;
                    IUltraControl ultraControl = controlElement.UltraControl;
                    IUIElementCreationFilter creationFilter = ultraControl == null ? null : ultraControl.CreationFilter;
                    // A creation filter that returns true from BeforeCreateChildElements replaces
                    // default positioning: PositionChildElements, the notification badge,
                    // AfterCreateChildElements and the AfterPositionChildElements event are all
                    // skipped, while the dirty flag stays cleared.
                    if (creationFilter == null || !creationFilter.BeforeCreateChildElements(this))
                    {
                        PositionChildElements();
                        // Called after PositionChildElements and before the filter's
                        // AfterCreateChildElements, with this element's NotificationBadgeProvider,
                        // which is null in the base.
                        Infragistics.Win.Notifications.NotificationUIElement.AddNotificationUIElementIfPossible(this, NotificationBadgeProvider);
                        if (creationFilter != null)
                        {
                            creationFilter.AfterCreateChildElements(this);
                        }
                        RaiseAfterPositionChildElements();
                    }
                }
                // Recursion covers the children whether or not this element was dirty, because a
                // clean parent can still have dirty descendants.
                if (recursive && childElementsCollection != null)
                {
                    for (int i = 0; i < childElementsCollection.Count; i++)
                    {
                        childElementsCollection[i].VerifyChildElements(controlElement, recursive);
                    }
                }
            }
            finally
            {
                controlElement.EndVerifyChildElements(this, recursive);
            }
        }

        /// <summary>
        /// Initial capacity passed to the UIElementsCollection when ChildElements first creates it.
        /// </summary>
        protected virtual int ChildElementArrayCapacity
        {
            get { return 3; }
        }

        public virtual Rectangle Rect
        {
            get { return rectValue; }
            // Setting Rect only marks the children dirty; it neither invalidates the control nor
            // notifies the ancestors, and the children are repositioned at the next
            // VerifyChildElements.
            set
            {
                rectValue = value;
                childElementsCollectionDirty = true;
            }
        }

        public void Offset(int deltaX, int deltaY)
        {
            Offset(deltaX, deltaY, true);
        }

        /// <summary>
        /// Moves this element, and when recursive all its descendants, by the same amount without
        /// running PositionChildElements again; for example deltaX 5 turns a Rect at X 10 into X 15
        /// and a child at X 12 into X 17. A zero offset on both axes returns at once.
        /// </summary>
        public virtual void Offset(int deltaX, int deltaY, bool recursive)
        {
            if (deltaX == 0 && deltaY == 0)
            {
                return;
            }
            rectValue.Offset(deltaX, deltaY);
            if (recursive && childElementsCollection != null)
            {
                for (int i = 0; i < childElementsCollection.Count; i++)
                {
                    childElementsCollection[i].Offset(deltaX, deltaY, recursive);
                }
            }
        }

        public UIElement Parent
        {
            get { return parentElement; }
        }

        /// <summary>
        /// Only rewires the parent link; it does not add this element to, or remove it from, either
        /// parent's child collection.
        /// </summary>
        protected void SetParent(UIElement parent)
        {
            parentElement = parent;
        }

        /// <summary>
        /// The base just forwards the notification up the chain, so it reaches the root, where a
        /// subclass can act on it.
        /// </summary>
        protected virtual void InternalSetElementsChanged()
        {
            if (parentElement != null)
            {
                parentElement.InternalSetElementsChanged();
            }
        }

        public void DirtyChildElements()
        {
            DirtyChildElements(true);
        }

        /// <summary>
        /// Marks the children for repositioning at the next verification, optionally repaints the
        /// element's area, and tells the ancestors through InternalSetElementsChanged.
        /// </summary>
        public void DirtyChildElements(bool invalidate)
        {
            childElementsCollectionDirty = true;
            if (invalidate)
            {
                Invalidate();
            }
            InternalSetElementsChanged();
        }

        protected Cursor InternalCursorFromAppearance(AppearanceData appData)
        {
            return null;
        }

        /// <summary>
        /// Each element asks its parent, so the control comes from whichever element up the chain
        /// overrides this property; the base chain alone yields null.
        /// </summary>
        public virtual Control Control
        {
            get
            {
                if (parentElement != null)
                {
                    return parentElement.Control;
                }
                return null;
            }
        }

        /// <summary>
        /// Decides whether GetDescendant may search below this element. It prunes only when this
        /// element's context has the same runtime type as one of the wanted contexts but is a
        /// different object; in every other case, including no context here or no wanted contexts,
        /// the search goes on.
        /// </summary>
        protected virtual bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            if (context == null || contexts == null)
            {
                return true;
            }
            Type contextType = context.GetType();
            // Here == on object compares references, so a boxed value would match only the very
            // same box; DateTime contexts skip the comparison and never prune.
            if (contextType == typeof(DateTime))
            {
                return true;
            }
            for (int i = 0; i < contexts.Length; i++)
            {
                if (contextType == contexts[i].GetType())
                {
                    // Stops at the first wanted context of the same type; for example a wanted row
                    // object and a different row object as this element's context end the search
                    // beneath this element.
                    return context == contexts[i];
                }
            }
            return true;
        }

        public virtual UIElement GetDescendant(Type type)
        {
            return GetDescendant(type, null);
        }

        public virtual UIElement GetDescendant(Type type, object context)
        {
            object[] contexts = null;
            // A non-null context is wrapped in a one-item array; a null context becomes a null
            // array, meaning no context filter.
            if (context != null)
            {
                contexts = new object[1];
                contexts[0] = context;
            }
            return GetDescendant(type, contexts);
        }

        /// <summary>
        /// Depth-first, pre-order search: this element is tested first, then the children in
        /// collection order, and the first match wins. An element matches when it is of the given
        /// type or derives from it and HasContext is true for every wanted context, which also
        /// accepts contexts found on ancestors. Every entry in contexts must be non-null, because
        /// HasContext calls GetType on it.
        /// </summary>
        public virtual UIElement GetDescendant(Type type, object[] contexts)
        {
            if (IsContextOfType(this, type))
            {
                bool hasAllContexts = true;
                for (int i = 0; contexts != null && i < contexts.Length; i++)
                {
                    if (!HasContext(contexts[i]))
                    {
                        hasAllContexts = false;
                        break;
                    }
                }
                if (hasAllContexts)
                {
                    return this;
                }
            }
            // Pruning happens only after this element failed to match, and only when there are
            // children to search.
            if (HasChildElements)
            {
                if (!ContinueDescendantSearch(type, contexts))
                {
                    return null;
                }
                for (int i = 0; i < childElementsCollection.Count; i++)
                {
                    UIElement descendant = childElementsCollection[i].GetDescendant(type, contexts);
                    if (descendant != null)
                    {
                        return descendant;
                    }
                }
            }
            return null;
        }

        public bool HasContext(object context)
        {
            return HasContext(context, true);
        }

        /// <summary>
        /// Returns this element's primary context when it is an ISelectableItem, otherwise the
        /// nearest ancestor's; only primary contexts are looked at.
        /// </summary>
        public virtual ISelectableItem SelectableItem
        {
            get
            {
                if (context != null && context is ISelectableItem)
                {
                    return (ISelectableItem)context;
                }
                if (parentElement != null)
                {
                    return parentElement.SelectableItem;
                }
                return null;
            }
        }

        /// <summary>
        /// Finds the nearest context of the argument's runtime type, or a type derived from it, and
        /// compares with object.Equals. For example, HasContext(row) on an element whose own
        /// context is a cell object looks up to the parent and is true when the parent's context
        /// equals row. The argument must not be null.
        /// </summary>
        public bool HasContext(object context, bool checkParentElementContexts)
        {
            return object.Equals(context, GetContext(context.GetType(), checkParentElementContexts));
        }

        public object GetContext()
        {
            return GetContext(null);
        }

        public object GetContext(Type type)
        {
            return GetContext(type, true);
        }

        /// <summary>
        /// With a null type, returns the first non-null context on this element or its ancestors;
        /// with a type, the first context of that type or a derived one. When
        /// checkParentElementContexts is false only this element's own context is examined; once
        /// the search moves to the parent it always continues up the chain.
        /// </summary>
        public virtual object GetContext(Type type, bool checkParentElementContexts)
        {
            if (context != null)
            {
                if (type == null || IsContextOfType(context, type))
                {
                    return context;
                }
            }
            if (parentElement != null && checkParentElementContexts)
            {
                return parentElement.GetContext(type);
            }
            return null;
        }

        /// <summary>
        /// False for both a missing and an empty collection; unlike ChildElements, reading it never
        /// creates the collection.
        /// </summary>
        public bool HasChildElements
        {
            get
            {
                if (childElementsCollection != null)
                {
                    return childElementsCollection.Count > 0;
                }
                return false;
            }
        }

        internal bool HasChildElementsCollection
        {
            get { return childElementsCollection != null; }
        }

        /// <summary>
        /// Asks InitAppearance for the Cursor property only, then falls back to each ancestor in
        /// turn; null when no element in the chain sets a cursor.
        /// </summary>
        public virtual Cursor Cursor
        {
            get
            {
                AppearanceData appearance = default(AppearanceData);
                AppearancePropFlags flags = AppearancePropFlags.Cursor;
                InitAppearance(ref appearance, ref flags);
                if (appearance.Cursor != null)
                {
                    return appearance.Cursor;
                }
                if (parentElement != null)
                {
                    return parentElement.Cursor;
                }
                return null;
            }
        }

        /// <summary>
        /// Handles middle-button panning and otherwise bubbles the press up the parent chain. The
        /// current cursor is saved on every press so StopPanning can restore it. When the panning
        /// element supports an axis, the origin marker is shown at the cursor's screen position,
        /// the pan cursor is set, one timer per supported axis starts, the panning element is
        /// passed out through captureMouseForElement to receive the capture, and true marks the
        /// press as handled.
        /// </summary>
        protected internal virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            mousePanningParams.oldCursor = Cursor.Current;
            UIElement panningElement = MousePanningElement;
            bool panVertical = panningElement != null && panningElement.SupportsVerticalMousePanning;
            bool panHorizontal = panningElement != null && panningElement.SupportsHorizontalMousePanning;
            if ((panVertical || panHorizontal) && e.Button == MouseButtons.Middle)
            {
                mousePanningParams.originMarker = new OriginMarker(panningElement.Control as UltraControlBase, panVertical, panHorizontal);
                captureMouseForElement = panningElement;
                mousePanningParams.panningElement = panningElement;
                mousePanningParams.origin = Cursor.Position;
                mousePanningParams.originMarker.ShowMarker(mousePanningParams.origin);
                Cursor.Current = GetPanCursor(panVertical, panHorizontal);
                if (panVertical)
                {
                    mousePanningParams.vertTimer = Utilities.CreateTimer();
                    mousePanningParams.vertTimerTickHandler = new EventHandler(OnVertTimerTick);
                    mousePanningParams.vertTimer.Tick += mousePanningParams.vertTimerTickHandler;
                    // The first tick uses vertInterval when set, otherwise 1 ms; each tick then
                    // recomputes the interval from the distance to the origin, so the pan speed
                    // follows the cursor.
                    mousePanningParams.vertTimer.Interval = mousePanningParams.vertInterval ?? 1;
                    mousePanningParams.vertTimer.Start();
                }
                if (panHorizontal)
                {
                    mousePanningParams.horzTimer = Utilities.CreateTimer();
                    mousePanningParams.horzTimerTickHandler = new EventHandler(OnHorzTimerTick);
                    mousePanningParams.horzTimer.Tick += mousePanningParams.horzTimerTickHandler;
                    // Same as the vertical timer: a fixed horzInterval if set, otherwise a 1 ms
                    // first tick followed by distance-based intervals.
                    mousePanningParams.horzTimer.Interval = mousePanningParams.horzInterval ?? 1;
                    mousePanningParams.horzTimer.Start();
                }
                if (panHorizontal || panVertical)
                {
                    mousePanningParams.panningElement.OnMousePanCapture();
                }
                return true;
            }
            if (parentElement != null)
            {
                return parentElement.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }
            return false;
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            if (parentElement != null)
            {
                parentElement.OnMouseMove(e);
            }
        }

        /// <summary>
        /// Any mouse-up ends a pan in progress, whichever element receives it, before the release
        /// bubbles to the parent.
        /// </summary>
        protected internal virtual bool OnMouseUp(MouseEventArgs e)
        {
            StopPanning();
            if (parentElement != null)
            {
                return parentElement.OnMouseUp(e);
            }
            return false;
        }

        /// <summary>
        /// Bubbles the hover to the parent unless the control will show a tooltip for this element
        /// through its ToolTipItem, in which case the hover stops here.
        /// </summary>
        protected internal virtual void OnMouseHover()
        {
            if (parentElement != null && !ControlUIElementBase.WillDisplayTooltipViaToolTipItem(this))
            {
                parentElement.OnMouseHover();
            }
        }

        protected internal virtual void OnMouseEnter()
        {
        }

        protected internal virtual void OnMouseLeave()
        {
        }

        protected internal virtual void OnClick()
        {
            if (parentElement != null)
            {
                parentElement.OnClick();
            }
        }

        /// <summary>
        /// The parent is always told the double click was outside an adjustable area, whatever this
        /// element received.
        /// </summary>
        protected internal virtual void OnDoubleClick(bool adjustableArea)
        {
            if (parentElement != null)
            {
                parentElement.OnDoubleClick(false);
            }
        }

        /// <summary>
        /// A lost capture ends any pan in progress, then bubbles to the ancestors.
        /// </summary>
        protected internal virtual void OnCaptureAborted()
        {
            StopPanning();
            if (parentElement != null)
            {
                parentElement.OnCaptureAborted();
            }
        }

        internal virtual void OnGotCapture()
        {
        }

        public virtual void Invalidate()
        {
            Invalidate(false);
        }

        /// <summary>
        /// Invalidates DrawingRect, the mirrored and zoomed form of Rect in control coordinates,
        /// and with update true paints at once through Control.Update. Nothing happens for an empty
        /// rectangle, an element without a control element, a printing control element, or an
        /// UltraControlBase that reports IsUpdating.
        /// </summary>
        public virtual void Invalidate(bool update)
        {
            Rectangle drawingRect = DrawingRect;
            if (drawingRect.Width <= 0 || drawingRect.Height <= 0)
            {
                return;
            }
            ControlUIElementBase controlElement = ControlElement;
            Control control = controlElement != null ? controlElement.Control : null;
            if (controlElement == null || controlElement.IsPrint)
            {
                return;
            }
            UltraControlBase ultraControl = control as UltraControlBase;
            if (ultraControl != null && ultraControl.IsUpdating)
            {
                return;
            }
            if (control != null)
            {
                control.Invalidate(drawingRect);
                if (update)
                {
                    control.Update();
                }
            }
        }

        /// <summary>
        /// Lifts the deeper element until both are at the same NestDepth, then lifts both together
        /// until they meet. For example, with depths 3 and 1, element1 climbs two levels; if it
        /// then equals element2 that is the answer, otherwise both climb until a shared parent is
        /// found. Null when either argument is null or the elements are in different trees; an
        /// element is its own common ancestor with any descendant.
        /// </summary>
        public static UIElement GetCommonAncestor(UIElement element1, UIElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }
            int depth1 = element1.NestDepth;
            int depth2 = element2.NestDepth;
            while (depth1 != depth2)
            {
                if (depth1 > depth2)
                {
                    element1 = element1.parentElement;
                    depth1--;
                }
                else
                {
                    element2 = element2.parentElement;
                    depth2--;
                }
            }
            if (element1 == element2)
            {
                return element1;
            }
            while (depth1 > 0)
            {
                element1 = element1.parentElement;
                element2 = element2.parentElement;
                if (element1 == element2)
                {
                    return element1;
                }
                depth1--;
                depth2--;
            }
            return null;
        }

        /// <summary>
        /// Number of parent links up to the root: a root is at depth 0 and its children at 1. It is
        /// computed by recursion on every read.
        /// </summary>
        public int NestDepth
        {
            get
            {
                if (parentElement == null)
                {
                    return 0;
                }
                return parentElement.NestDepth + 1;
            }
        }

        /// <summary>
        /// Unlike HasAncestor this includes the element itself: it returns the first element from
        /// this one upwards that is of the given type or derives from it.
        /// </summary>
        public UIElement GetAncestor(Type type)
        {
            if (IsContextOfType(this, type))
            {
                return this;
            }
            if (parentElement == null)
            {
                return null;
            }
            return parentElement.GetAncestor(type);
        }

        /// <summary>
        /// Excludes the element itself. Passing null returns true for any element, because the walk
        /// always ends at a root whose parent is null.
        /// </summary>
        public bool HasAncestor(UIElement ancestor)
        {
            if (ancestor == parentElement)
            {
                return true;
            }
            if (parentElement == null)
            {
                return false;
            }
            return parentElement.HasAncestor(ancestor);
        }

        /// <summary>
        /// Base elements are not adjustable and report an empty range.
        /// </summary>
        public virtual void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
        {
            range = default(UIElementAdjustmentRangeParams);
        }

        public virtual Cursor GetAdjustableCursor(Point point)
        {
            return null;
        }

        /// <summary>
        /// Reading this creates an empty collection on first use, so code that only needs to test
        /// for children should use HasChildElements.
        /// </summary>
        public UIElementsCollection ChildElements
        {
            get
            {
                if (childElementsCollection == null)
                {
                    childElementsCollection = new UIElementsCollection(ChildElementArrayCapacity);
                }
                return childElementsCollection;
            }
        }

        protected object PrimaryContext
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// This element if it is a ControlUIElementBase, otherwise the nearest such ancestor, or
        /// null for a tree without one.
        /// </summary>
        public ControlUIElementBase ControlElement
        {
            get
            {
                ControlUIElementBase controlElement = this as ControlUIElementBase;
                if (controlElement != null)
                {
                    return controlElement;
                }
                if (parentElement != null)
                {
                    return parentElement.ControlElement;
                }
                return null;
            }
        }

        /// <summary>
        /// Draws the element's own Rect with no double buffering and no alpha blending; clipText is
        /// passed through to the draw params.
        /// </summary>
        public virtual void Print(Graphics graphics, bool clipText)
        {
            DrawHelper(graphics, Rect, false, AlphaBlendMode.Disabled, clipText, false, false, null);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method has been deprecated. Additional overloads that accept an 'AlphaBlendMode' have been added and should be used instead.", false)]
        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, bool isAlphaBlendingSupported, bool forceDrawAsFocused)
        {
            DrawHelper(graphics, invalidRectangle, doubleBuffer, isAlphaBlendingSupported ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled, false, forceDrawAsFocused, false, null);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method has been deprecated. Additional overloads that accept an 'AlphaBlendMode' have been added and should be used instead.", false)]
        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, bool isAlphaBlendingSupported)
        {
            DrawHelper(graphics, invalidRectangle, doubleBuffer, isAlphaBlendingSupported ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled, false, false, false, null);
        }

        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool forceDrawAsFocused)
        {
            DrawHelper(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, forceDrawAsFocused, false, null);
        }

        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
        {
            DrawHelper(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, false, false, null);
        }

        /// <summary>
        /// Internal overload that also lets the caller block alpha-blend graphics and choose the
        /// zoom factor; a null zoomFactor uses the control element's ZoomFactor.
        /// </summary>
        internal void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool forceDrawAsFocused, bool preventAlphaBlendGraphics, float? zoomFactor = null)
        {
            DrawHelper(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, forceDrawAsFocused, preventAlphaBlendGraphics, zoomFactor);
        }

        /// <summary>
        /// Common path for every Draw and Print overload. It builds a DrawCache and draw params,
        /// seeds the appearance the ancestors would pass down, verifies all child elements with the
        /// drawing flag set, replays right-to-left state from the root, then draws. The element
        /// must be attached to a control element, which is used without a null check.
        /// </summary>
        private void DrawHelper(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool clipText, bool forceDrawAsFocused, bool preventAlphaBlendGraphics, float? zoomFactor = null)
        {
            AppearanceData appearance = default(AppearanceData);
            ControlUIElementBase controlElement = ControlElement;
            if (!zoomFactor.HasValue)
            {
                zoomFactor = controlElement.ZoomFactor;
            }
            DrawCache drawCache = new DrawCache(graphics, this, alphaBlendMode, doubleBuffer, zoomFactor.Value);
            drawCache.PreventAlphaBlendGraphics = preventAlphaBlendGraphics;
            // Themes are used only when not printing, the control supports them, and XPThemes
            // reports theme support, an active theme and themed application controls.
            bool usesThemes = !controlElement.IsPrint && controlElement.UltraControl.SupportThemes && XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed;
            UIElementDrawParams drawParams = new UIElementDrawParams(this, drawCache, invalidRectangle, ref appearance, clipText, usesThemes, forceDrawAsFocused, zoomFactor.Value);
            if (Parent != null)
            {
                // Rebuilds the appearance the parent chain would hand down during a full paint, so
                // drawing this element alone gives the same inherited values as drawing it from
                // the root.
                drawParams.AppearanceData = Parent.ResolveParentAppearance();
            }
            drawParams.ControlElement.LastElementWithFocus = null;
            // The flag is restored rather than cleared, so a draw nested inside another draw
            // leaves IsDrawing as it found it.
            bool wasDrawing = drawing;
            drawing = true;
            drawParams.ControlElement.BumpDrawingVersion();
            drawParams.ControlElement.BeginVerifyChildElements();
            try
            {
                VerifyChildElements(drawParams.ControlElement, true);
            }
            finally
            {
                drawing = wasDrawing;
            }
            // The using block disposes the DrawCache once the element and its subtree are drawn.
            using (drawCache)
            {
                VerifyRightToLeftAdjustmentsFromRoot(ref drawParams);
                DrawElement(ref drawParams);
            }
            drawParams.ControlElement.EndVerifyChildElements(this, true);
            drawParams.ControlElement.BumpDrawingVersion();
        }

        /// <summary>
        /// Walks up the chain filling the requested properties: each element's InitAppearance fills
        /// what it can, the non-inheritable flags are dropped, and the walk moves on to the parent
        /// only while some requested flags remain.
        /// </summary>
        internal void ResolveParentAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            InitAppearance(ref appData, ref flags);
            flags &= ~NON_INHERITABLE_FLAGS;
            if (flags != 0)
            {
                UIElement parent = Parent;
                if (parent != null)
                {
                    parent.ResolveParentAppearance(ref appData, ref flags);
                }
            }
        }

        /// <summary>
        /// Recursive, root-first merge: the parent's resolved appearance is built first, then this
        /// element's own appearance is laid over it by InitializeDrawAppearance. A root starts from
        /// a default AppearanceData.
        /// </summary>
        private AppearanceData ResolveParentAppearance()
        {
            AppearanceData parentAppearance = Parent == null ? default(AppearanceData) : Parent.ResolveParentAppearance();
            AppearanceData appearance;
            InitializeDrawAppearance(ref parentAppearance, out appearance);
            return appearance;
        }

        /// <summary>
        /// When true, DrawElement intersects the clip with this element's Region before drawing it.
        /// </summary>
        protected virtual bool ClipSelf
        {
            get { return false; }
        }

        /// <summary>
        /// When true, DrawElement clips the children to ClipRectChildren, which defaults to the
        /// area inside the borders.
        /// </summary>
        protected virtual bool ClipChildren
        {
            get { return false; }
        }

        protected virtual Rectangle ClipRectChildren
        {
            get { return RectInsideBorders; }
        }

        /// <summary>
        /// True when no ancestor's Rect cuts off any part of this element's Rect; both are logical
        /// rectangles, before mirroring and zoom.
        /// </summary>
        public bool IsFullyVisible
        {
            get
            {
                Rectangle clipRect = ClipRect;
                return clipRect.Equals(Rect);
            }
        }

        /// <summary>
        /// An element is enabled only if its own flag and every ancestor's Enabled are true;
        /// setting the value changes only this element's flag.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                if (enabled && parentElement != null)
                {
                    return parentElement.Enabled;
                }
                return enabled;
            }
            set { enabled = value; }
        }

        /// <summary>
        /// Intersects with this element's Rect and then each ancestor's, stopping early once the
        /// result is empty.
        /// </summary>
        private void IntersectClipRectWithParents(ref Rectangle intersectRect)
        {
            intersectRect.Intersect(Rect);
            if (intersectRect.IsEmpty)
            {
                return;
            }
            if (parentElement != null)
            {
                parentElement.IntersectClipRectWithParents(ref intersectRect);
            }
        }

        /// <summary>
        /// Part of Rect lying inside every ancestor's Rect, in logical coordinates; for example
        /// Rect (0,0,100,50) under a parent at (0,0,80,80) gives (0,0,80,50).
        /// </summary>
        public Rectangle ClipRect
        {
            get
            {
                Rectangle clipRect = Rect;
                IntersectClipRectWithParents(ref clipRect);
                return clipRect;
            }
        }

        /// <summary>
        /// Returns a new Region on every read; the caller owns and disposes it, as DrawElement does
        /// right after clipping.
        /// </summary>
        public virtual Region Region
        {
            get { return new Region(Rect); }
        }

        public virtual bool IsElementDrawn
        {
            get { return true; }
        }

        /// <summary>
        /// Sets the current phase on the draw params and decides whether its default drawing is
        /// skipped. The phase's Alpha picks a level: Opaque gives 255, Transparent gives 0, any
        /// other value uses AppearanceData.AlphaLevel, with 0 or less read as 255. A level of 0
        /// skips the phase even without a draw filter; otherwise the filter decides, but only for
        /// phases it returned from GetPhasesToFilter. Callers ignore the result for After phases.
        /// </summary>
        private static bool FilterPhaseHelper(DrawPhase currentPhase, IUIElementDrawFilter drawFilter, DrawPhase phasesToFilter, ref UIElementDrawParams drawParams)
        {
            drawParams.SetDrawPhase(currentPhase);
            Alpha alpha = Alpha.Opaque;
            switch (currentPhase)
            {
                case DrawPhase.BeforeDrawTheme:
                case DrawPhase.AfterDrawTheme:
                    alpha = drawParams.AppearanceData.ThemedElementAlpha;
                    break;
                case DrawPhase.BeforeDrawBackColor:
                case DrawPhase.AfterDrawBackColor:
                    alpha = drawParams.AppearanceData.BackColorAlpha;
                    break;
                case DrawPhase.BeforeDrawImageBackground:
                case DrawPhase.AfterDrawImageBackground:
                    // With background rendering prevented, the image background phase counts as
                    // transparent and so is skipped.
                    if (drawParams.draw.PreventBackgroundRendering)
                    {
                        alpha = Alpha.Transparent;
                    }
                    else
                    {
                        alpha = drawParams.AppearanceData.ImageBackgroundAlpha;
                    }
                    break;
                case DrawPhase.BeforeDrawBorders:
                case DrawPhase.AfterDrawBorders:
                    alpha = drawParams.AppearanceData.BorderAlpha;
                    break;
                case DrawPhase.BeforeDrawImage:
                case DrawPhase.AfterDrawImage:
                    alpha = drawParams.AppearanceData.ImageAlpha;
                    break;
                case DrawPhase.BeforeDrawForeground:
                case DrawPhase.AfterDrawForeground:
                    alpha = drawParams.AppearanceData.ForegroundAlpha;
                    break;
            }
            short alphaLevel;
            switch (alpha)
            {
                case Alpha.Opaque:
                    alphaLevel = 255;
                    break;
                case Alpha.Transparent:
                    alphaLevel = 0;
                    break;
                default:
                    alphaLevel = drawParams.AppearanceData.AlphaLevel;
                    if (alphaLevel <= 0)
                    {
                        alphaLevel = 255;
                    }
                    break;
            }
            if (alphaLevel <= 0)
            {
                return true;
            }
            if (drawFilter == null)
            {
                return false;
            }
            // DrawPhase is a set of flags, so the filter is consulted only for phases whose bits
            // it asked for.
            if ((phasesToFilter & currentPhase) != 0)
            {
                return drawFilter.DrawElement(currentPhase, ref drawParams);
            }
            return false;
        }

        /// <summary>
        /// Called first in DrawElement, before this element verifies its children.
        /// </summary>
        protected virtual void OnBeforeDraw()
        {
        }

        /// <summary>
        /// Called last, with the final draw params, for an element that drew without a transition;
        /// not reached when a BeforeDrawElement filter ended drawing early.
        /// </summary>
        protected virtual void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
        {
        }

        /// <summary>
        /// Starts from an empty appearance, lets InitAppearance fill every renderable property it
        /// can, then merges the remaining flags, less the non-inheritable ones, from
        /// defaultAppearance, which during drawing is the appearance handed down by the parent.
        /// </summary>
        private void InitializeDrawAppearance(ref AppearanceData defaultAppearance, out AppearanceData appearance)
        {
            appearance = default(AppearanceData);
            AppearancePropFlags flags = AppearancePropFlags.AllRender;
            InitAppearance(ref appearance, ref flags);
            flags &= ~NON_INHERITABLE_FLAGS;
            if (flags != 0)
            {
                AppearanceData.Merge(ref appearance, ref defaultAppearance, ref flags);
            }
        }

        /// <summary>
        /// Draws this element and its subtree in a fixed order: optional transition, clip setup,
        /// theme or back colour, image background, borders, image and foreground, then children,
        /// focus rectangle and OnAfterDraw. Each phase passes through FilterPhaseHelper, so a draw
        /// filter or a transparent alpha can replace or skip it. Elements outside the invalid
        /// rectangle return right after verification.
        /// </summary>
        public void DrawElement(ref UIElementDrawParams defaultDrawParams)
        {
            if (!IsElementDrawn)
            {
                return;
            }
            defaultDrawParams.ControlElement.BeginVerifyChildElements();
            drawing = true;
            try
            {
                OnBeforeDraw();
                // Non-recursive, because each child repeats this step when DrawChildElements
                // reaches it.
                VerifyChildElements(defaultDrawParams.ControlElement, false);
                bool bumpRightToLeftSwitchesCount;
                // The element's right-to-left offset is the parent's offset plus this element's
                // own mirror adjustment; the call also decides whether this element flips the
                // direction for its subtree.
                int rightToLeftAdjustment = CalculateRightToLeftAdjustments(ref defaultDrawParams, out bumpRightToLeftSwitchesCount);
                int rightToLeftOffset = defaultDrawParams.RightToLeftXOffset + rightToLeftAdjustment;
                // Visible part of the invalid rectangle in device coordinates; when it is empty
                // nothing is drawn, children included.
                Rectangle invalidRect = IntersectInvalidRect(defaultDrawParams.InvalidRect, rightToLeftOffset, defaultDrawParams.ZoomFactor);
                if (invalidRect.Height <= 0 || invalidRect.Width <= 0)
                {
                    return;
                }
                // The element draws with its own drawParams; the parent's values stay in
                // defaultDrawParams and are compared at the end to release only what this element
                // created.
                UIElementDrawParams drawParams = defaultDrawParams;
                drawParams.SetDrawPhase(DrawPhase.BeforeDrawElement);
                drawParams.InitUIElement(this, invalidRect);
                drawParams.InitializeRightToLeft(rightToLeftOffset, bumpRightToLeftSwitchesCount);
                TransitionInfo transitionInfo = defaultDrawParams.ControlElement.GetTransitionInfo(this);
                bool drawingTransition = drawParams.DrawingTransition;
                // When a transition draws the element, or the parent is already drawing one,
                // appearance and default painting are skipped and only the children are drawn; if
                // this is the only transition running, even the children are skipped.
                if (transitionInfo != null && transitionInfo.Draw(defaultDrawParams.Graphics, defaultDrawParams.InvalidRect, defaultDrawParams.AlphaBlendMode))
                {
                    drawParams.DrawingTransition = true;
                    drawingTransition = true;
                    if (defaultDrawParams.ControlElement.ElementTransitionCount == 1)
                    {
                        return;
                    }
                }
                DrawPhase phasesToFilter = DrawPhase.None;
                IUIElementDrawFilter drawFilter = drawParams.ControlElement.UltraControl.DrawFilter;
                if (!drawingTransition)
                {
                    // This element's appearance is merged over the parent's before
                    // GetPhasesToFilter is called, so the filter receives params with the resolved
                    // appearance.
                    InitializeDrawAppearance(ref defaultDrawParams.AppearanceData, out drawParams.AppearanceData);
                    if (drawFilter != null)
                    {
                        phasesToFilter = drawFilter.GetPhasesToFilter(ref drawParams);
                    }
                    if (FilterPhaseHelper(DrawPhase.BeforeDrawElement, drawFilter, phasesToFilter, ref drawParams))
                    {
                        return;
                    }
                }
                Region originalClip = null;
                // Graphics.Clip returns a copy, so saving it here and assigning it back at the end
                // restores the caller's clip after this element and its children.
                if (ClipSelf)
                {
                    Graphics graphics = drawParams.Graphics;
                    originalClip = graphics.Clip;
                    Region region = Region;
                    drawParams.AdjustForDrawing(region);
                    graphics.IntersectClip(region);
                    region.Dispose();
                }
                bool themeDrawn = false;
                // A transition counts as having drawn the theme, which skips back colour,
                // background image, borders, image and foreground.
                if (drawingTransition)
                {
                    themeDrawn = true;
                }
                else if (drawParams.UsesThemes)
                {
                    if (!FilterPhaseHelper(DrawPhase.BeforeDrawTheme, drawFilter, phasesToFilter, ref drawParams))
                    {
                        // The non-themed phases are skipped only when DrawTheme returns true; the
                        // base DrawTheme returns false, so by default the element also paints
                        // normally.
                        themeDrawn = DrawTheme(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawTheme, drawFilter, phasesToFilter, ref drawParams);
                }
                if (!themeDrawn)
                {
                    if (DrawsBackColor && !FilterPhaseHelper(DrawPhase.BeforeDrawBackColor, drawFilter, phasesToFilter, ref drawParams))
                    {
                        DrawBackColor(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawBackColor, drawFilter, phasesToFilter, ref drawParams);
                    if (DrawsImageBackground && !FilterPhaseHelper(DrawPhase.BeforeDrawImageBackground, drawFilter, phasesToFilter, ref drawParams))
                    {
                        DrawImageBackground(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawImageBackground, drawFilter, phasesToFilter, ref drawParams);
                    if (!FilterPhaseHelper(DrawPhase.BeforeDrawBorders, drawFilter, phasesToFilter, ref drawParams))
                    {
                        DrawBorders(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawBorders, drawFilter, phasesToFilter, ref drawParams);
                    if (!FilterPhaseHelper(DrawPhase.BeforeDrawImage, drawFilter, phasesToFilter, ref drawParams))
                    {
                        DrawImage(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawImage, drawFilter, phasesToFilter, ref drawParams);
                    if (!FilterPhaseHelper(DrawPhase.BeforeDrawForeground, drawFilter, phasesToFilter, ref drawParams))
                    {
                        DrawForeground(ref drawParams);
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawForeground, drawFilter, phasesToFilter, ref drawParams);
                }
                // Children are drawn unless the BeforeDrawChildElements filter phase says
                // otherwise; during a transition the filter is not consulted.
                if (drawingTransition || !FilterPhaseHelper(DrawPhase.BeforeDrawChildElements, drawFilter, phasesToFilter, ref drawParams))
                {
                    if (HasChildElements)
                    {
                        if (ClipChildren)
                        {
                            Graphics graphics = drawParams.Graphics;
                            // The clip is saved only once, so when ClipSelf already saved it the
                            // clip from before both intersections is the one restored.
                            if (originalClip == null)
                            {
                                originalClip = graphics.Clip;
                            }
                            Rectangle childClipRect = ClipRectChildren;
                            // ClipRectChildren is logical, so it is mirrored and adjusted for
                            // drawing the same way the element itself is before it clips.
                            drawParams.MirrorRectIfNeeded(ref childClipRect, false);
                            drawParams.AdjustForDrawing(ref childClipRect);
                            graphics.IntersectClip(childClipRect);
                        }
                        DrawChildElements(ref drawParams);
                    }
                }
                if (!drawingTransition)
                {
                    FilterPhaseHelper(DrawPhase.AfterDrawChildElements, drawFilter, phasesToFilter, ref drawParams);
                    // LastElementWithFocus records every element that draws focus rectangles,
                    // after DrawHelper reset it to null; the rectangle itself is drawn only when
                    // the element forces it, the control has focus or the draw asks for focused
                    // drawing.
                    if (DrawsFocusRect)
                    {
                        drawParams.ControlElement.LastElementWithFocus = this;
                        if (ForceDrawsFocusRect || drawParams.ControlElement.Control.Focused || drawParams.ForceDrawAsFocused)
                        {
                            if (!FilterPhaseHelper(DrawPhase.BeforeDrawFocus, drawFilter, phasesToFilter, ref drawParams))
                            {
                                DrawFocus(ref drawParams);
                            }
                        }
                    }
                    FilterPhaseHelper(DrawPhase.AfterDrawElement, drawFilter, phasesToFilter, ref drawParams);
                    OnAfterDraw(ref drawParams);
                }
                if (originalClip != null)
                {
                    drawParams.Graphics.Clip = originalClip;
                    originalClip.Dispose();
                }
                // Releases a themed region only when this element's params created it, leaving one
                // inherited from the parent's params for the parent to dispose.
                if (drawParams.themedElementRegion != null && defaultDrawParams.themedElementRegion != drawParams.themedElementRegion)
                {
                    drawParams.themedElementRegion.Dispose();
                    drawParams.themedElementRegion = null;
                }
            }
            finally
            {
                drawing = false;
                // The finally keeps BeginVerifyChildElements and EndVerifyChildElements paired
                // even when a phase throws.
                defaultDrawParams.ControlElement.EndVerifyChildElements(this, true);
            }
        }

        /// <summary>
        /// When true, DrawElement records this element as LastElementWithFocus and may draw its
        /// focus rectangle.
        /// </summary>
        protected virtual bool DrawsFocusRect
        {
            get { return false; }
        }

        /// <summary>
        /// When true, the focus rectangle is drawn even when the control does not have focus.
        /// </summary>
        protected virtual bool ForceDrawsFocusRect
        {
            get { return false; }
        }

        /// <summary>
        /// Resolves the element's appearance into the properties not yet set (what InitAppearance
        /// gives it), for the elements that draw with another element's appearance.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Override point that fills the requested appearance properties; the base fills nothing
        /// and leaves every requested flag for the parent or default appearance to supply.
        /// </summary>
        protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        /// <summary>
        /// False for an element that leaves its back colour to its parent (a text on its parent's
        /// background); then DrawBackColor is not called.
        /// </summary>
        protected virtual bool DrawsBackColor
        {
            get { return true; }
        }

        /// <summary>
        /// False for an element that leaves its background image to its parent; then
        /// DrawImageBackground is not called.
        /// </summary>
        protected virtual bool DrawsImageBackground
        {
            get { return true; }
        }

        /// <summary>
        /// Paints the back colour over the invalid rectangle only, not the whole element.
        /// </summary>
        protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBackColor(drawParams.InvalidRect);
        }

        protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawImageBackground();
        }

        /// <summary>
        /// The base has no border, and setting a border style or sides on it throws
        /// NotSupportedException.
        /// </summary>
        public virtual UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
            set { throw new NotSupportedException(); }
        }

        public virtual Border3DSide BorderSides
        {
            get { return Border3DSide.All; }
            set { throw new NotSupportedException(); }
        }

        public virtual UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
        {
            return DrawUtility.CalculateBorderWidths(style, sides, this);
        }

        public virtual Rectangle RectInsideBorders
        {
            get
            {
                Rectangle rect = Rect;
                return Utilities.AdjustRectangleForBorders(this, rect);
            }
        }

        /// <summary>
        /// The rectangle the child elements are positioned in: the rectangle inside the borders.
        /// </summary>
        protected virtual Rectangle ChildElementRect
        {
            get { return RectInsideBorders; }
        }

        /// <summary>
        /// Defaults exclude overlapping siblings and respect clipping.
        /// </summary>
        public bool PointInElement(Point point)
        {
            return PointInElement(point, true);
        }

        public bool PointInElement(Point point, bool excludeOverlappingSiblings)
        {
            return PointInElement(point, excludeOverlappingSiblings, false);
        }

        public bool PointInElement(Point point, bool excludeOverlappingSiblings, bool ignoreClipping)
        {
            return PointInElement(point, excludeOverlappingSiblings, ignoreClipping, false, UIElementInputType.Unknown);
        }

        /// <summary>
        /// The point must be inside the element (its Path if any, else the clipped or unclipped
        /// drawing rectangle) and, when input types are honoured, wanted by it. With
        /// excludeOverlappingSiblings, any later sibling in the parent's collection that also
        /// contains the point and wants the input hides this element, since later siblings are
        /// drawn on top.
        /// </summary>
        private bool PointInElement(Point point, bool excludeOverlappingSiblings, bool ignoreClipping, bool honorInputType, UIElementInputType inputType)
        {
            if (!Contains(point, ignoreClipping) || honorInputType && !WantsInputNotification(inputType, point))
            {
                return false;
            }
            if (!excludeOverlappingSiblings || parentElement == null)
            {
                return true;
            }
            if (parentElement.HasChildElements)
            {
                // Walks from the topmost sibling down and stops at this element, so only siblings
                // after it count.
                for (int i = parentElement.childElementsCollection.Count - 1; i >= 0; i--)
                {
                    UIElement sibling = parentElement.childElementsCollection[i];
                    if (sibling == this)
                    {
                        break;
                    }
                    if (sibling != null && sibling.Contains(point))
                    {
                        if (!honorInputType || sibling.WantsInputNotification(inputType, point))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public virtual bool Contains(Point point)
        {
            return Contains(point, false);
        }

        /// <summary>
        /// A Path, when present, decides on its own and ignoreClipping has no effect. Otherwise the
        /// point is tested against DrawingRect or, by default, DrawingClipRect, both in device
        /// coordinates after mirroring and zoom.
        /// </summary>
        public virtual bool Contains(Point point, bool ignoreClipping)
        {
            if (Path != null)
            {
                return Path.IsVisible(point);
            }
            Rectangle rect;
            if (ignoreClipping)
            {
                rect = DrawingRect;
                return rect.Contains(point);
            }
            rect = DrawingClipRect;
            return rect.Contains(point);
        }

        public virtual bool Adjustable
        {
            get { return false; }
        }

        public virtual bool PointInAdjustableArea(Point point)
        {
            return false;
        }

        public UIElement AdjustableElementFromPoint(Point point)
        {
            return AdjustableElementFromPoint(point, UIElementInputType.Unknown);
        }

        /// <summary>
        /// Looks for the element whose adjustable area is under the point: this element first, then
        /// its children from last to first. Before descending, the hit rectangle is widened 3
        /// pixels to the right and bottom, so DrawingRect (0,0,100,20) lets points up to x 102 and
        /// y 22 reach the children.
        /// </summary>
        public UIElement AdjustableElementFromPoint(Point point, UIElementInputType inputType)
        {
            if (!WantsInputNotification(inputType, point))
            {
                return null;
            }
            if (Adjustable && PointInAdjustableArea(point))
            {
                return this;
            }
            Rectangle hitRect = DrawingRect;
            hitRect.Width += 3;
            hitRect.Height += 3;
            if (!hitRect.Contains(point))
            {
                return null;
            }
            if (HasChildElements)
            {
                for (int i = childElementsCollection.Count - 1; i >= 0; i--)
                {
                    UIElement element = childElementsCollection[i];
                    element = element.AdjustableElementFromPoint(point, inputType);
                    if (element != null)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        internal UIElement AdjustableElementFromPoint(Point point, UIElementInputType inputType, RightToLeft previousRightToLeft)
        {
            if (!WantsInputNotification(inputType, point))
            {
                return null;
            }
            if (Adjustable && PointInAdjustableArea(point))
            {
                return this;
            }
            Rectangle hitRect = DrawingRect;
            hitRect.Width += 3;
            hitRect.Height += 3;
            if (!hitRect.Contains(point))
            {
                return null;
            }
            if (HasChildElements)
            {
                for (int i = childElementsCollection.Count - 1; i >= 0; i--)
                {
                    UIElement element = childElementsCollection[i];
                    element = element.AdjustableElementFromPoint(point, inputType);
                    if (element != null)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        public UIElement ElementFromPoint(Point point)
        {
            return ElementFromPoint(point, false);
        }

        public UIElement ElementFromPoint(Point point, bool ignoreClipping)
        {
            return ElementFromPoint(point, ignoreClipping, UIElementInputType.Unknown);
        }

        public UIElement ElementFromPoint(Point point, UIElementInputType inputType)
        {
            return ElementFromPoint(point, false, inputType);
        }

        /// <summary>
        /// Public hit tests honour the input type and exclude overlapping siblings.
        /// </summary>
        public UIElement ElementFromPoint(Point point, bool ignoreClipping, UIElementInputType inputType)
        {
            return ElementFromPoint(point, ignoreClipping, inputType, true, true);
        }

        /// <summary>
        /// Returns the deepest element under the point, checking children from last to first so the
        /// one drawn on top wins. Children are tested with ignoreClipping true and without sibling
        /// exclusion, since this element already passed the clipped test and the reverse order
        /// already prefers the topmost sibling.
        /// </summary>
        internal UIElement ElementFromPoint(Point point, bool ignoreClipping, UIElementInputType inputType, bool honorInputType, bool excludeOverlappingSiblings)
        {
            if (!PointInElement(point, excludeOverlappingSiblings, ignoreClipping, honorInputType, inputType))
            {
                return null;
            }
            if (HasChildElements)
            {
                for (int i = childElementsCollection.Count - 1; i >= 0; i--)
                {
                    UIElement element = childElementsCollection[i];
                    element = element.ElementFromPoint(point, true, inputType, honorInputType, false);
                    if (element != null)
                    {
                        return element;
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Filter for hit tests that honour input type; the base accepts every input at every
        /// point.
        /// </summary>
        protected virtual bool WantsInputNotification(UIElementInputType inputType, Point point)
        {
            return true;
        }

        protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBorders();
        }

        protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
        {
        }

        protected virtual void DrawImage(ref UIElementDrawParams drawParams)
        {
        }

        protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawFocusRectangle();
        }

        /// <summary>
        /// True from the moment the children are marked dirty until the next VerifyChildElements
        /// positions them.
        /// </summary>
        public bool ChildElementsDirty
        {
            get { return childElementsCollectionDirty; }
        }

        protected static object ExtractExistingElement(IList existingElements, Type type, bool removeExtractedElement)
        {
            return ExtractExistingElement(existingElements, type, removeExtractedElement, null);
        }

        /// <summary>
        /// Helper for PositionChildElements to reuse elements from a previous layout. Returns the
        /// first live entry whose runtime type is exactly the given type (a derived type does not
        /// match) and, when a context is given and the entry is a UIElement, that has the context.
        /// With removeExtractedElement the slot is set to null so the same element is not handed
        /// out twice; two matching entries are returned in list order.
        /// </summary>
        protected static object ExtractExistingElement(IList existingElements, Type type, bool removeExtractedElement, object context)
        {
            if (existingElements == null)
            {
                return null;
            }
            for (int i = 0; i < existingElements.Count; i++)
            {
                object existing = existingElements[i];
                if (existing == null)
                {
                    continue;
                }
                if (existing is DisposableObject && ((DisposableObject)existing).Disposed)
                {
                    continue;
                }
                if (existing.GetType() != type)
                {
                    continue;
                }
                if (context == null || !(existing is UIElement) || ((UIElement)existing).HasContext(context))
                {
                    if (removeExtractedElement)
                    {
                        existingElements[i] = null;
                    }
                    return existing;
                }
            }
            return null;
        }

        /// <summary>
        /// Working area of the screen that Utilities picks for the given rectangle.
        /// </summary>
        public static Rectangle GetDeskTopWorkArea(Rectangle rect)
        {
            return Utilities.ScreenFromRectangle(rect).WorkingArea;
        }

        /// <summary>
        /// When neither panning property is true for the panning element, a middle-button press is
        /// not treated as panning and simply bubbles.
        /// </summary>
        protected virtual bool SupportsVerticalMousePanning
        {
            get { return false; }
        }

        protected virtual bool SupportsHorizontalMousePanning
        {
            get { return false; }
        }

        /// <summary>
        /// Called on each horizontal tick with the signed distance from the origin, negative when
        /// the cursor is left of it; distances inside the dead zone are never passed.
        /// </summary>
        protected virtual void OnMousePanHorizontal(int delta)
        {
        }

        /// <summary>
        /// Called on each vertical tick with the signed distance from the origin, negative when the
        /// cursor is above it; distances inside the dead zone are never passed.
        /// </summary>
        protected virtual void OnMousePanVertical(int delta)
        {
        }

        /// <summary>
        /// An element returning true passes panning to the nearest ancestor that returns false.
        /// </summary>
        protected virtual bool DelegateMousePanningToParent
        {
            get { return false; }
        }

        /// <summary>
        /// The first element from this one upwards that does not delegate panning; null only if
        /// every element in the chain delegates.
        /// </summary>
        private UIElement MousePanningElement
        {
            get
            {
                for (UIElement element = this; element != null; element = element.Parent)
                {
                    if (!element.DelegateMousePanningToParent)
                    {
                        return element;
                    }
                }
                return null;
            }
        }

        protected virtual void OnMousePanCaptureTerminated()
        {
        }

        protected virtual void OnMousePanCapture()
        {
        }

        /// <summary>
        /// Chooses the pan cursor from the supported axes and the cursor's offset from the origin.
        /// When no supported axis has moved past the dead zone a no-move cursor is shown; otherwise
        /// the axis with the larger distance wins, vertical on a tie. For example, with both axes
        /// supported, a horizontal delta of -10 and a vertical delta of 6 give PanWest.
        /// </summary>
        private Cursor GetPanCursor(bool supportsVerticalPanning, bool supportsHorizontalPanning)
        {
            if (!supportsVerticalPanning && !supportsHorizontalPanning)
            {
                return Cursor;
            }
            if (supportsVerticalPanning && supportsHorizontalPanning && GetHorizontalDelta() == 0 && GetVerticalDelta() == 0)
            {
                return Cursors.NoMove2D;
            }
            if (supportsVerticalPanning && !supportsHorizontalPanning && GetVerticalDelta() == 0)
            {
                return Cursors.NoMoveVert;
            }
            if (supportsHorizontalPanning && !supportsVerticalPanning && GetHorizontalDelta() == 0)
            {
                return Cursors.NoMoveHoriz;
            }
            int horizontalDistance = Math.Abs(GetHorizontalDelta());
            int verticalDistance = Math.Abs(GetVerticalDelta());
            if (!supportsVerticalPanning)
            {
                verticalDistance = 0;
            }
            if (!supportsHorizontalPanning)
            {
                horizontalDistance = 0;
            }
            if (verticalDistance >= horizontalDistance)
            {
                if (GetVerticalDelta() < 0)
                {
                    return Cursors.PanNorth;
                }
                return Cursors.PanSouth;
            }
            if (GetHorizontalDelta() < 0)
            {
                return Cursors.PanWest;
            }
            return Cursors.PanEast;
        }

        /// <summary>
        /// Signed horizontal distance from the pan origin, with a dead zone of
        /// MousePanningParams.panThreshold pixels: with the origin at x 100, x 102 gives 0, x 90
        /// gives -10 and x 110 gives 10.
        /// </summary>
        private static int GetHorizontalDelta()
        {
            Point position = Cursor.Position;
            if (position.X == mousePanningParams.origin.X)
            {
                return 0;
            }
            int distance = Math.Abs(mousePanningParams.origin.X - position.X);
            if (distance < MousePanningParams.panThreshold)
            {
                return 0;
            }
            if (position.X < mousePanningParams.origin.X)
            {
                return -distance;
            }
            return distance;
        }

        /// <summary>
        /// Vertical counterpart of GetHorizontalDelta; negative when the cursor is above the
        /// origin.
        /// </summary>
        private static int GetVerticalDelta()
        {
            Point position = Cursor.Position;
            if (position.Y == mousePanningParams.origin.Y)
            {
                return 0;
            }
            int distance = Math.Abs(mousePanningParams.origin.Y - position.Y);
            if (distance < MousePanningParams.panThreshold)
            {
                return 0;
            }
            if (position.Y < mousePanningParams.origin.Y)
            {
                return -distance;
            }
            return distance;
        }

        /// <summary>
        /// Maps the vertical distance to a timer interval on an exponential curve from maxPanTime
        /// down towards minPanTime milliseconds; logRange is ln(500/5), about 4.6. With a working
        /// area 1000 pixels high the reference height is 400: delta 0 gives 500 ms, delta 200 gives
        /// 500/e^2.3, about 50 ms, and delta 400 gives 5 ms. Larger distances keep shrinking it and
        /// it is held at 1, the smallest value a Windows Forms Timer accepts.
        /// </summary>
        private static int GetVertTimerInterval()
        {
            double logRange = Math.Log(MousePanningParams.maxPanTime / MousePanningParams.minPanTime);
            double ratio = (double)GetVerticalDelta() / GetPanningScreenHeight();
            ratio = Math.Abs(ratio * logRange);
            int interval = (int)(MousePanningParams.maxPanTime / Math.Pow(Math.E, ratio));
            if (interval < 1)
            {
                interval = 1;
            }
            return interval;
        }

        /// <summary>
        /// Horizontal counterpart of GetVertTimerInterval, scaled by the panning screen width
        /// instead of its height.
        /// </summary>
        private static int GetHorzTimerInterval()
        {
            double logRange = Math.Log(MousePanningParams.maxPanTime / MousePanningParams.minPanTime);
            double ratio = (double)GetHorizontalDelta() / GetPanningScreenWidth();
            ratio = Math.Abs(ratio * logRange);
            int interval = (int)(MousePanningParams.maxPanTime / Math.Pow(Math.E, ratio));
            if (interval < 1)
            {
                interval = 1;
            }
            return interval;
        }

        /// <summary>
        /// Reference distance for the speed curve: 40 percent of the primary screen's working
        /// width, truncated, so 1920 gives 768.
        /// </summary>
        private static int GetPanningScreenWidth()
        {
            Rectangle workingArea = Utilities.GetPrimaryScreen().WorkingArea;
            int width = workingArea.Width;
            return (int)(width * 0.4f);
        }

        private static int GetPanningScreenHeight()
        {
            Rectangle workingArea = Utilities.GetPrimaryScreen().WorkingArea;
            int height = workingArea.Height;
            return (int)(height * 0.4f);
        }

        /// <summary>
        /// Ends any pan, whichever element owns it: unhooks and stops both timers, restores the
        /// cursor saved at mouse-down, hides and disposes the origin marker and clears the panning
        /// element. Each step checks for null, so with no pan active the call only restores a saved
        /// cursor.
        /// </summary>
        internal static void StopPanning()
        {
            if (mousePanningParams.horzTimer != null)
            {
                // The handler is unhooked before the timer reference is dropped, so the timer no
                // longer calls back into the element.
                mousePanningParams.horzTimer.Tick -= mousePanningParams.horzTimerTickHandler;
                mousePanningParams.horzTimer.Stop();
                mousePanningParams.horzTimerTickHandler = null;
                mousePanningParams.horzTimer = null;
            }
            if (mousePanningParams.vertTimer != null)
            {
                mousePanningParams.vertTimer.Tick -= mousePanningParams.vertTimerTickHandler;
                mousePanningParams.vertTimer.Stop();
                mousePanningParams.vertTimerTickHandler = null;
                mousePanningParams.vertTimer = null;
            }
            if (mousePanningParams.oldCursor != null)
            {
                Cursor.Current = mousePanningParams.oldCursor;
            }
            if (mousePanningParams.originMarker != null)
            {
                mousePanningParams.originMarker.Hide();
                if (mousePanningParams.originMarker != null)
                {
                    mousePanningParams.originMarker.Dispose();
                }
                mousePanningParams.originMarker = null;
            }
            mousePanningParams.panningElement = null;
        }

        /// <summary>
        /// Vertical tick. When horizontal panning is also supported and the cursor is now further
        /// from the origin horizontally than vertically, this timer stops and the horizontal one
        /// takes over, so only one axis pans at a time. Otherwise the interval is recomputed from
        /// the distance unless vertInterval fixes it, and the element pans by the vertical delta
        /// when it is outside the dead zone. Ticks after the pan ended or its element was disposed
        /// are ignored.
        /// </summary>
        private void OnVertTimerTick(object sender, EventArgs args)
        {
            if (mousePanningParams.vertTimer == null || mousePanningParams.panningElement == null || mousePanningParams.panningElement.Disposed)
            {
                return;
            }
            UIElement panningElement = mousePanningParams.panningElement;
            Size delta = new Size(GetHorizontalDelta(), GetVerticalDelta());
            bool panHorizontal = panningElement.SupportsHorizontalMousePanning;
            Cursor.Current = panningElement.GetPanCursor(true, panHorizontal);
            if (panHorizontal && Math.Abs(delta.Width) > Math.Abs(delta.Height))
            {
                mousePanningParams.vertTimer.Stop();
                if (mousePanningParams.horzTimer != null)
                {
                    mousePanningParams.horzTimer.Interval = mousePanningParams.horzInterval ?? GetHorzTimerInterval();
                    mousePanningParams.horzTimer.Start();
                }
                return;
            }
            if (mousePanningParams.vertTimer == null)
            {
                return;
            }
            mousePanningParams.vertTimer.Interval = mousePanningParams.vertInterval ?? GetVertTimerInterval();
            if (delta.Height != 0)
            {
                panningElement.OnMousePanVertical(delta.Height);
            }
        }

        /// <summary>
        /// Horizontal tick, the mirror image of OnVertTimerTick: it hands over to the vertical
        /// timer when vertical movement dominates, otherwise it pans by the horizontal delta.
        /// </summary>
        private void OnHorzTimerTick(object sender, EventArgs args)
        {
            if (mousePanningParams.horzTimer == null || mousePanningParams.panningElement == null || mousePanningParams.panningElement.Disposed)
            {
                return;
            }
            UIElement panningElement = mousePanningParams.panningElement;
            bool panVertical = panningElement.SupportsVerticalMousePanning;
            Size delta = new Size(GetHorizontalDelta(), GetVerticalDelta());
            Cursor.Current = panningElement.GetPanCursor(panVertical, true);
            if (panVertical && Math.Abs(delta.Height) > Math.Abs(delta.Width))
            {
                mousePanningParams.horzTimer.Stop();
                if (mousePanningParams.vertTimer != null)
                {
                    mousePanningParams.vertTimer.Interval = mousePanningParams.vertInterval ?? GetVertTimerInterval();
                    mousePanningParams.vertTimer.Start();
                }
                return;
            }
            if (mousePanningParams.horzTimer == null)
            {
                return;
            }
            mousePanningParams.horzTimer.Interval = mousePanningParams.horzInterval ?? GetHorzTimerInterval();
            if (delta.Width != 0)
            {
                panningElement.OnMousePanHorizontal(delta.Width);
            }
        }

        /// <summary>
        /// True when the control element reports this element as the one holding the mouse capture.
        /// </summary>
        protected bool HasCapture
        {
            get
            {
                ControlUIElementBase controlElement = ControlElement;
                if (controlElement != null)
                {
                    return controlElement.ElementWithMouseCapture == this;
                }
                return false;
            }
        }

        public virtual bool CancelCaptureOnEscape
        {
            get { return true; }
        }

        /// <summary>
        /// Override to paint the element with the active theme; returning true skips the non-themed
        /// phases.
        /// </summary>
        protected virtual bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return false;
        }

        /// <summary>
        /// Draws children in collection order, so later children paint over earlier ones; hit
        /// testing walks the same collection backwards to match. DrawElement calls this only when
        /// HasChildElements is true.
        /// </summary>
        protected virtual void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            for (int i = 0; i < childElementsCollection.Count; i++)
            {
                UIElement child = childElementsCollection[i];
                child.DrawElement(ref drawParams);
            }
        }

        /// <summary>
        /// Offsets Rect by the right-to-left offset, scales it by the zoom factor and intersects it
        /// with the invalid rectangle; Rectangle.Intersect gives an empty rectangle when they do
        /// not overlap, and DrawElement then draws nothing.
        /// </summary>
        protected virtual Rectangle IntersectInvalidRect(Rectangle invalidRect, int rightToLeftOffset, float zoomFactor = 1f)
        {
            Rectangle rect = Rect;
            rect.Offset(rightToLeftOffset, 0);
            return Rectangle.Intersect(invalidRect, Utilities.GetRectangleForZoomFactor(rect, zoomFactor, false));
        }

        /// <summary>
        /// True when the object's runtime type is the given type or derives from or implements it;
        /// false when either argument is null.
        /// </summary>
        public static bool IsContextOfType(object context, Type typeToCheck)
        {
            if (context == null || typeToCheck == null)
            {
                return false;
            }
            Type contextType = context.GetType();
            if (contextType == typeToCheck || typeToCheck.IsAssignableFrom(contextType))
            {
                return true;
            }
            return false;
        }

        public virtual IToolTipItem ToolTipItem
        {
            get { return toolTipItem; }
            set { toolTipItem = value; }
        }

        /// <summary>
        /// Base elements are not accessible; Navigate and HitTest skip elements for which this is
        /// false.
        /// </summary>
        public virtual bool IsAccessibleElement
        {
            get { return false; }
        }

        public virtual AccessibleObject AccessibilityInstance
        {
            get { return null; }
        }

        /// <summary>
        /// First accessibility object found from this element upwards, or null.
        /// </summary>
        public AccessibleObject AccessibilityInstanceResolved
        {
            get
            {
                AccessibleObject accessibleObject = AccessibilityInstance;
                if (accessibleObject != null)
                {
                    return accessibleObject;
                }
                if (parentElement != null)
                {
                    return parentElement.AccessibilityInstanceResolved;
                }
                return null;
            }
        }

        public virtual AccessibleObject Navigate(AccessibleNavigation navdir)
        {
            return Navigate(navdir, null);
        }

        /// <summary>
        /// Arrow directions search this element's siblings, first those overlapping it across the
        /// direction of travel, then any sibling in that direction. Next and Previous step through
        /// the parent's children in collection order, skipping elements that are not accessible or
        /// not in includedTypes. FirstChild and LastChild come from this element's own
        /// accessibility object. A null includedTypes accepts every type.
        /// </summary>
        public virtual AccessibleObject Navigate(AccessibleNavigation navdir, Type[] includedTypes)
        {
            switch (navdir)
            {
                case AccessibleNavigation.Up:
                case AccessibleNavigation.Down:
                case AccessibleNavigation.Left:
                case AccessibleNavigation.Right:
                    {
                        AccessibleObject result = DirectionNavigateHelper(navdir, true, includedTypes);
                        if (result == null)
                        {
                            result = DirectionNavigateHelper(navdir, false, includedTypes);
                        }
                        return result;
                    }
                case AccessibleNavigation.Next:
                case AccessibleNavigation.Previous:
                    {
                        if (Parent == null)
                        {
                            return null;
                        }
                        int index = Parent.ChildElements.IndexOf(this);
                        int step, stopIndex;
                        if (navdir == AccessibleNavigation.Previous)
                        {
                            step = -1;
                            stopIndex = -1;
                        }
                        else
                        {
                            step = 1;
                            stopIndex = Parent.ChildElements.Count;
                        }
                        // For Next from index 3 in a list of 6 the loop looks at 4 and 5; for
                        // Previous it looks at 2, 1 and 0.
                        for (int i = index + step; i != stopIndex; i += step)
                        {
                            UIElement sibling = Parent.ChildElements[i];
                            if (sibling != null && sibling.IsAccessibleElement && IsObjectInTypeList(sibling, includedTypes))
                            {
                                return sibling.AccessibilityInstance;
                            }
                        }
                        return null;
                    }
                case AccessibleNavigation.FirstChild:
                    {
                        AccessibleObject accessibleObject = AccessibilityInstance;
                        if (accessibleObject != null && accessibleObject.GetChildCount() > 0)
                        {
                            return accessibleObject.GetChild(0);
                        }
                        return null;
                    }
                case AccessibleNavigation.LastChild:
                    {
                        AccessibleObject accessibleObject = AccessibilityInstance;
                        if (accessibleObject != null)
                        {
                            int childCount = accessibleObject.GetChildCount();
                            if (childCount > 0)
                            {
                                return accessibleObject.GetChild(childCount - 1);
                            }
                        }
                        return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Picks the nearest accessible sibling in the direction: Up keeps the largest Top above
        /// this element's Top, Down the smallest Top below it, Left the largest Left to its left
        /// and Right the smallest Left to its right. With withinOppositeBounds the sibling must
        /// also overlap this element's horizontal span for Up and Down or vertical span for Left
        /// and Right. For example, moving up from Top 50, siblings at Top 10 and Top 30 give the
        /// one at 30.
        /// </summary>
        private AccessibleObject DirectionNavigateHelper(AccessibleNavigation navdir, bool withinOppositeBounds, Type[] includedTypes)
        {
            if (Parent == null)
            {
                return null;
            }
            Rectangle rect = Rect;
            UIElement best = null;
            foreach (UIElement sibling in Parent.ChildElements)
            {
                if (sibling == this || sibling == null || !sibling.IsAccessibleElement || !IsObjectInTypeList(sibling, includedTypes))
                {
                    continue;
                }
                Rectangle siblingRect = sibling.Rect;
                switch (navdir)
                {
                    case AccessibleNavigation.Up:
                        if (withinOppositeBounds && (siblingRect.Right <= rect.Left || siblingRect.Left >= rect.Right) || siblingRect.Top >= rect.Top)
                        {
                            break;
                        }
                        if (best == null || best.Rect.Top < siblingRect.Top)
                        {
                            best = sibling;
                        }
                        break;
                    case AccessibleNavigation.Down:
                        if (withinOppositeBounds && (siblingRect.Right < rect.Left || siblingRect.Left >= rect.Right) || siblingRect.Top <= rect.Top)
                        {
                            break;
                        }
                        if (best == null || best.Rect.Top > siblingRect.Top)
                        {
                            best = sibling;
                        }
                        break;
                    case AccessibleNavigation.Left:
                        if (withinOppositeBounds && (siblingRect.Bottom < rect.Top || siblingRect.Top >= rect.Bottom) || siblingRect.Left >= rect.Left)
                        {
                            break;
                        }
                        if (best == null || best.Rect.Left < siblingRect.Left)
                        {
                            best = sibling;
                        }
                        break;
                    case AccessibleNavigation.Right:
                        if (!withinOppositeBounds || siblingRect.Bottom >= rect.Top && siblingRect.Top < rect.Bottom)
                        {
                            if (siblingRect.Left > rect.Left)
                            {
                                if (best == null || best.Rect.Left > siblingRect.Left)
                                {
                                    best = sibling;
                                }
                            }
                        }
                        break;
                }
            }
            if (best != null && best.IsAccessibleElement)
            {
                return best.AccessibilityInstance;
            }
            return null;
        }

        /// <summary>
        /// Takes screen coordinates, converts them to client coordinates, and walks from the
        /// element under the point up to this element, returning the first accessibility object
        /// found. Null when the control is missing, disposed or has no handle.
        /// </summary>
        public virtual AccessibleObject HitTest(int x, int y)
        {
            Control control = Control;
            if (control == null || control.IsDisposed || !control.IsHandleCreated)
            {
                return null;
            }
            Point clientPoint = control.PointToClient(new Point(x, y));
            for (UIElement element = ElementFromPoint(clientPoint); element != null; element = element.Parent)
            {
                if (element.IsAccessibleElement)
                {
                    AccessibleObject accessibleObject = element.AccessibilityInstance;
                    if (accessibleObject != null)
                    {
                        return accessibleObject;
                    }
                }
                if (element == this)
                {
                    break;
                }
            }
            return null;
        }

        public virtual Region ThemedElementRegion
        {
            get { return null; }
        }

        /// <summary>
        /// A null list accepts every object; otherwise the object must be assignable to at least
        /// one listed type.
        /// </summary>
        private static bool IsObjectInTypeList(object obj, Type[] typeList)
        {
            if (typeList == null)
            {
                return true;
            }
            foreach (Type type in typeList)
            {
                if (type.IsAssignableFrom(obj.GetType()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Includes the element itself; false when element is null or is not on this element's
        /// parent chain.
        /// </summary>
        public bool IsDescendantOf(UIElement element)
        {
            UIElement current = this;
            while (current != null && current != element)
            {
                current = current.Parent;
            }
            return current != null;
        }

        public virtual UIRole UIRole
        {
            get { return null; }
        }

        /// <summary>
        /// First non-null UIRole from this element upwards.
        /// </summary>
        public UIRole UIRoleResolved
        {
            get
            {
                UIRole role = UIRole;
                if (role == null && parentElement != null)
                {
                    return parentElement.UIRoleResolved;
                }
                return role;
            }
        }

        /// <summary>
        /// Finds the nearest enclosing control or embeddable element. An embeddable element asks
        /// its Owner for the role of its OwnerContext, a control element supplies its
        /// ComponentRole, and null is returned when neither is found.
        /// </summary>
        protected internal ComponentRole GetComponentRole()
        {
            UIElement element = this;
            while (element != null && !(element is ControlUIElementBase) && !(element is EmbeddableUIElementBase))
            {
                element = element.parentElement;
            }
            ComponentRole componentRole = null;
            EmbeddableUIElementBase embeddableElement = element as EmbeddableUIElementBase;
            if (embeddableElement != null)
            {
                componentRole = embeddableElement.Owner.GetComponentRole(embeddableElement.OwnerContext);
            }
            else if (element != null)
            {
                componentRole = element.ControlElement.ComponentRole;
            }
            return componentRole;
        }

        /// <summary>
        /// Looks the named role up in the component role; null when there is no component role.
        /// </summary>
        protected UIRole GetUIRole(string roleName)
        {
            ComponentRole componentRole = GetComponentRole();
            if (componentRole == null)
            {
                return null;
            }
            return componentRole.GetRole(roleName);
        }

        /// <summary>
        /// Conditional, so calls are removed from builds without DEBUG defined; the static helper
        /// recurses through every descendant.
        /// </summary>
        [Conditional("DEBUG")]
        internal void DumpElementTree()
        {
            DumpElementTree(this);
        }

        private static void DumpElementTree(UIElement parentElement)
        {
            if (parentElement.HasChildElements)
            {
                foreach (UIElement child in parentElement.ChildElements)
                {
                    DumpElementTree(child);
                }
            }
        }

        /// <summary>
        /// Each element defers to its parent; at the root the base returns 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual int GetNonClientHitTestCode(Point point)
        {
            if (parentElement != null)
            {
                return parentElement.GetNonClientHitTestCode(point);
            }
            return 1;
        }

        /// <summary>
        /// Starts a FadeTransition on this element through its control element, which must not be
        /// null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitiateTransition(TransitionSettings settings, UIElementTransitionType transitionType)
        {
            Transition transition = FadeTransition.Instance;
            ControlElement.InitiateTransition(settings, transition, this);
        }

        /// <summary>
        /// Wraps the starting element in a default FindElementEvaluator.
        /// </summary>
        public static UIElement FindElementInDirection(FindDirection direction, UIElement startingElement)
        {
            return FindElementInDirection(direction, new FindElementEvaluator(startingElement));
        }

        /// <summary>
        /// Returns the closest qualifying element in the direction; if there is none and the
        /// evaluator wraps around, it returns the farthest element in the opposite direction, so
        /// moving down from the bottom element lands on the top one. A null evaluator throws
        /// ArgumentNullException.
        /// </summary>
        public static UIElement FindElementInDirection(FindDirection direction, FindElementEvaluator evaluator)
        {
            if (evaluator == null)
            {
                throw new ArgumentNullException("evaluator");
            }
            UIElement closest = FindClosestElementInDirection(direction, evaluator);
            if (closest != null || !evaluator.WrapAround)
            {
                return closest;
            }
            return FindFarthestElementInDirection(GetOppositeDirection(direction), evaluator);
        }

        /// <summary>
        /// Searches this element's subtree, except the childToExclude branch, for the candidate
        /// closest to the starting element. A qualifying element is returned itself without looking
        /// at its children. Subtrees that do not extend in the direction, do not overlap the
        /// starting element's span, or that the evaluator declines to search are skipped.
        /// </summary>
        private UIElement FindClosestChildElementInDirection(FindDirection direction, FindElementEvaluator evaluator, UIElement childToExclude)
        {
            if (childToExclude == null && CanFindInDirection(direction, evaluator) && evaluator.IsFindCandidate(this))
            {
                return this;
            }
            if (!CanContainFindableElementInDirection(direction, evaluator.StartingElement.Rect) || !evaluator.SearchDescendants(this))
            {
                return null;
            }
            UIElement closest = null;
            foreach (UIElement child in ChildElements)
            {
                if (child != childToExclude)
                {
                    UIElement candidate = child.FindClosestChildElementInDirection(direction, evaluator, null);
                    closest = evaluator.StartingElement.GetCloserElementInDirection(direction, closest, candidate);
                }
            }
            return closest;
        }

        /// <summary>
        /// Climbs from the starting element and at each level searches the parent's other children,
        /// stopping when the evaluator refuses a parent. Without SearchAncestorsWhenElementFound
        /// the first level that yields a candidate wins; otherwise the closest over all levels is
        /// kept.
        /// </summary>
        private static UIElement FindClosestElementInDirection(FindDirection direction, FindElementEvaluator evaluator)
        {
            UIElement child = evaluator.StartingElement;
            UIElement parent = child.parentElement;
            UIElement closest = null;
            for (; parent != null && evaluator.SearchParent(child); child = parent, parent = parent.parentElement)
            {
                UIElement candidate = parent.FindClosestChildElementInDirection(direction, evaluator, child);
                if (candidate != null && !evaluator.SearchAncestorsWhenElementFound)
                {
                    return candidate;
                }
                closest = evaluator.StartingElement.GetCloserElementInDirection(direction, closest, candidate);
            }
            return closest;
        }

        /// <summary>
        /// Farthest counterpart of FindClosestChildElementInDirection, but it searches the children
        /// first and falls back to this element only when no child qualifies.
        /// </summary>
        private UIElement FindFarthestChildElementInDirection(FindDirection direction, FindElementEvaluator evaluator, UIElement childToExclude)
        {
            if (CanContainFindableElementInDirection(direction, evaluator.StartingElement.Rect) && evaluator.SearchDescendants(this))
            {
                UIElement farthest = null;
                foreach (UIElement child in ChildElements)
                {
                    if (child != childToExclude)
                    {
                        UIElement candidate = child.FindFarthestChildElementInDirection(direction, evaluator, null);
                        farthest = evaluator.StartingElement.GetFartherElementInDirection(direction, farthest, candidate);
                    }
                }
                if (farthest != null)
                {
                    return farthest;
                }
            }
            if (childToExclude == null && CanFindInDirection(direction, evaluator) && evaluator.IsFindCandidate(this))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Climbs like FindClosestElementInDirection but always searches every level the evaluator
        /// allows, keeping the farthest candidate.
        /// </summary>
        private static UIElement FindFarthestElementInDirection(FindDirection direction, FindElementEvaluator evaluator)
        {
            UIElement child = evaluator.StartingElement;
            UIElement parent = child.parentElement;
            UIElement farthest = null;
            for (; parent != null && evaluator.SearchParent(child); child = parent, parent = parent.parentElement)
            {
                UIElement candidate = parent.FindFarthestChildElementInDirection(direction, evaluator, child);
                farthest = evaluator.StartingElement.GetFartherElementInDirection(direction, farthest, candidate);
            }
            return farthest;
        }

        /// <summary>
        /// Gap between the starting element's edge and the candidate's opposite edge in the
        /// direction, with overlap counted as 0. For Above with this Top at 100, a candidate Bottom
        /// of 80 gives 20 and one of 120 gives 0. Unknown directions give int.MaxValue.
        /// </summary>
        private int CalculateDirectionalDistance(FindDirection direction, UIElement destinationElement)
        {
            int distance;
            switch (direction)
            {
                case FindDirection.Above:
                    distance = Rect.Top - destinationElement.Rect.Bottom;
                    break;
                case FindDirection.Below:
                    distance = destinationElement.Rect.Top - Rect.Bottom;
                    break;
                case FindDirection.Left:
                    distance = Rect.Left - destinationElement.Rect.Right;
                    break;
                case FindDirection.Right:
                    distance = destinationElement.Rect.Left - Rect.Right;
                    break;
                default:
                    return int.MaxValue;
            }
            if (distance < 0)
            {
                return 0;
            }
            return distance;
        }

        /// <summary>
        /// Tie-breaker: how far the candidate's span lies from this element's centre line across
        /// the direction. For Above with this element from x 0 to 100 the centre is 50; a candidate
        /// from 60 to 90 is 10 away, one from 20 to 80 is 0.
        /// </summary>
        private int CalculateDirectionalDistanceFromCenterLine(FindDirection direction, UIElement destinationElement)
        {
            Rectangle destinationRect = destinationElement.Rect;
            Rectangle rect = Rect;
            switch (direction)
            {
                case FindDirection.Above:
                case FindDirection.Below:
                    {
                        int centerX = (rect.Left + rect.Right) / 2;
                        if (destinationRect.Left <= centerX && centerX <= destinationRect.Right)
                        {
                            return 0;
                        }
                        int leftDistance = Math.Abs(centerX - destinationRect.Left);
                        int rightDistance = Math.Abs(centerX - destinationRect.Right);
                        return Math.Min(leftDistance, rightDistance);
                    }
                case FindDirection.Left:
                case FindDirection.Right:
                    {
                        int centerY = (rect.Top + rect.Bottom) / 2;
                        if (destinationRect.Top <= centerY && centerY <= destinationRect.Bottom)
                        {
                            return 0;
                        }
                        int topDistance = Math.Abs(centerY - destinationRect.Top);
                        int bottomDistance = Math.Abs(centerY - destinationRect.Bottom);
                        return Math.Min(topDistance, bottomDistance);
                    }
                default:
                    return int.MaxValue;
            }
        }

        /// <summary>
        /// True when the element extends past the source in the direction and overlaps its span, so
        /// its subtree may hold a candidate.
        /// </summary>
        private bool CanContainFindableElementInDirection(FindDirection direction, Rectangle findSourceRect)
        {
            if (!IsPartiallyInDirection(direction, findSourceRect))
            {
                return false;
            }
            return HasOverlapInDirection(direction, findSourceRect);
        }

        /// <summary>
        /// Whether this element itself qualifies by position. With ExcludeOverlappedElements it
        /// must lie wholly beyond the starting element's edge; otherwise extending past it is
        /// enough. Either way its span must overlap.
        /// </summary>
        private bool CanFindInDirection(FindDirection direction, FindElementEvaluator evaluator)
        {
            Rectangle startingRect = evaluator.StartingElement.Rect;
            if (evaluator.ExcludeOverlappedElements)
            {
                if (!IsFullyInDirection(direction, startingRect))
                {
                    return false;
                }
            }
            else if (!IsPartiallyInDirection(direction, startingRect))
            {
                return false;
            }
            return HasOverlapInDirection(direction, startingRect);
        }

        /// <summary>
        /// Smaller gap wins; on a tie the smaller centre-line distance wins, and a further tie
        /// keeps candidate1. A null argument yields the other one.
        /// </summary>
        private UIElement GetCloserElementInDirection(FindDirection direction, UIElement candidate1, UIElement candidate2)
        {
            if (candidate1 == null)
            {
                return candidate2;
            }
            if (candidate2 == null)
            {
                return candidate1;
            }
            int distance1 = CalculateDirectionalDistance(direction, candidate1);
            int distance2 = CalculateDirectionalDistance(direction, candidate2);
            if (distance1 < distance2)
            {
                return candidate1;
            }
            if (distance2 < distance1)
            {
                return candidate2;
            }
            int centerDistance1 = CalculateDirectionalDistanceFromCenterLine(direction, candidate1);
            int centerDistance2 = CalculateDirectionalDistanceFromCenterLine(direction, candidate2);
            if (centerDistance1 <= centerDistance2)
            {
                return candidate1;
            }
            return candidate2;
        }

        /// <summary>
        /// Larger gap wins; on a tie the one nearer the centre line wins, as in
        /// GetCloserElementInDirection, so alignment is still preferred.
        /// </summary>
        private UIElement GetFartherElementInDirection(FindDirection direction, UIElement candidate1, UIElement candidate2)
        {
            if (candidate1 == null)
            {
                return candidate2;
            }
            if (candidate2 == null)
            {
                return candidate1;
            }
            int distance1 = CalculateDirectionalDistance(direction, candidate1);
            int distance2 = CalculateDirectionalDistance(direction, candidate2);
            if (distance1 < distance2)
            {
                return candidate2;
            }
            if (distance2 < distance1)
            {
                return candidate1;
            }
            int centerDistance1 = CalculateDirectionalDistanceFromCenterLine(direction, candidate1);
            int centerDistance2 = CalculateDirectionalDistanceFromCenterLine(direction, candidate2);
            if (centerDistance1 <= centerDistance2)
            {
                return candidate1;
            }
            return candidate2;
        }

        /// <summary>
        /// Unknown directions map to Below.
        /// </summary>
        private static FindDirection GetOppositeDirection(FindDirection direction)
        {
            switch (direction)
            {
                case FindDirection.Above:
                    return FindDirection.Below;
                case FindDirection.Below:
                    return FindDirection.Above;
                case FindDirection.Left:
                    return FindDirection.Right;
                case FindDirection.Right:
                    return FindDirection.Left;
                default:
                    return FindDirection.Below;
            }
        }

        /// <summary>
        /// Whether the spans across the direction overlap, touching edges included: horizontal
        /// spans for Above and Below, vertical ones for Left and Right. For example a source from x
        /// 10 to 50 and an element from 40 to 90 overlap because the element's left edge 40 lies
        /// within 10 to 50.
        /// </summary>
        private bool HasOverlapInDirection(FindDirection direction, Rectangle findSourceRect)
        {
            Rectangle rect = Rect;
            switch (direction)
            {
                case FindDirection.Above:
                case FindDirection.Below:
                    if (rect.Left <= findSourceRect.Left && findSourceRect.Right <= rect.Right || (findSourceRect.Left <= rect.Left && rect.Left <= findSourceRect.Right || findSourceRect.Left <= rect.Right && rect.Right <= findSourceRect.Right))
                    {
                        return true;
                    }
                    break;
                case FindDirection.Left:
                case FindDirection.Right:
                    if (rect.Top <= findSourceRect.Top && findSourceRect.Bottom <= rect.Bottom || (findSourceRect.Top <= rect.Top && rect.Top <= findSourceRect.Bottom || findSourceRect.Top <= rect.Bottom && rect.Bottom <= findSourceRect.Bottom))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// True when the element lies entirely beyond the source's edge; touching counts, so a
        /// Bottom equal to the source's Top is fully above.
        /// </summary>
        private bool IsFullyInDirection(FindDirection direction, Rectangle findSourceRect)
        {
            switch (direction)
            {
                case FindDirection.Above:
                    return Rect.Bottom <= findSourceRect.Top;
                case FindDirection.Below:
                    return Rect.Top >= findSourceRect.Bottom;
                case FindDirection.Left:
                    return Rect.Right <= findSourceRect.Left;
                case FindDirection.Right:
                    return Rect.Left >= findSourceRect.Right;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when any part of the element extends strictly beyond the source's edge in the
        /// direction.
        /// </summary>
        private bool IsPartiallyInDirection(FindDirection direction, Rectangle findSourceRect)
        {
            switch (direction)
            {
                case FindDirection.Above:
                    return Rect.Top < findSourceRect.Top;
                case FindDirection.Below:
                    return Rect.Bottom > findSourceRect.Bottom;
                case FindDirection.Left:
                    return Rect.Left < findSourceRect.Left;
                case FindDirection.Right:
                    return Rect.Right > findSourceRect.Right;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every element with a parent defers to it, so the answer comes from the root.
        /// </summary>
        public virtual bool AreTouchMetricsEnabled
        {
            get
            {
                if (Parent != null)
                {
                    return parentElement.AreTouchMetricsEnabled;
                }
                ControlUIElementBase controlElement = ControlElement;
                if (controlElement != null)
                {
                    return controlElement.AreTouchMetricsEnabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Raised only after default positioning in VerifyChildElements, never when a creation
        /// filter took over.
        /// </summary>
        internal event Infragistics.Win.Touch.AfterPositionChildElementsHandler AfterPositionChildElements;

        private void RaiseAfterPositionChildElements()
        {
            if (AfterPositionChildElements != null)
            {
                AfterPositionChildElements(this);
            }
        }

        /// <summary>
        /// When non-null, Contains hit-tests against this path instead of the rectangles.
        /// </summary>
        public virtual GraphicsPath Path
        {
            get { return null; }
        }

        /// <summary>
        /// Shifts a logical rectangle by the total mirror offset from
        /// CalculateTotalRightToLeftAdjustment; it is returned unchanged when no ancestor mirrors
        /// it.
        /// </summary>
        public Rectangle AdjustRectForRightToLeft(Rectangle rect)
        {
            int adjustment = CalculateTotalRightToLeftAdjustment();
            if (adjustment == 0)
            {
                return rect;
            }
            rect.Offset(adjustment, 0);
            return rect;
        }

        /// <summary>
        /// Decides this element's part in right-to-left drawing, where RightToLeftSwitchesCount
        /// counts how often the direction was flipped above it. Only an element already inside
        /// mirrored drawing gets an offset, its mirror position in its parent. An explicit No
        /// inside mirrored drawing, or an explicit Yes outside it, flips the direction for the
        /// subtree; a Yes with no switches yet starts mirroring without an offset.
        /// </summary>
        private int CalculateRightToLeftAdjustments(ref UIElementDrawParams defaultDrawParams, out bool bumpRightToLeftSwitchesCount)
        {
            int offset = 0;
            bumpRightToLeftSwitchesCount = false;
            if (defaultDrawParams.RightToLeftSwitchesCount > 0 && Parent != null)
            {
                if (defaultDrawParams.RightToLeft)
                {
                    offset = CalculateRightToLeftOffset();
                    if (RightToLeft == System.Windows.Forms.RightToLeft.No)
                    {
                        bumpRightToLeftSwitchesCount = true;
                    }
                }
                else if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    bumpRightToLeftSwitchesCount = true;
                }
            }
            else if (defaultDrawParams.RightToLeftSwitchesCount == 0 && RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                bumpRightToLeftSwitchesCount = true;
            }
            return offset;
        }

        /// <summary>
        /// When drawing starts below the root, replays the right-to-left decisions of every
        /// ancestor from the root down, so the draw params hold the offset and switch count a full
        /// paint would have reached here. The stack makes the ancestors come out root-first.
        /// </summary>
        private void VerifyRightToLeftAdjustmentsFromRoot(ref UIElementDrawParams drawParams)
        {
            if (this is ControlUIElementBase)
            {
                return;
            }
            if (parentElement == null)
            {
                return;
            }
            Stack<UIElement> ancestors = new Stack<UIElement>();
            for (UIElement ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                ancestors.Push(ancestor);
            }
            while (ancestors.Count > 0)
            {
                UIElement element = ancestors.Pop();
                bool bumpRightToLeftSwitchesCount;
                int adjustment = element.CalculateRightToLeftAdjustments(ref drawParams, out bumpRightToLeftSwitchesCount);
                int offset = drawParams.RightToLeftXOffset + adjustment;
                drawParams.InitializeRightToLeft(offset, bumpRightToLeftSwitchesCount);
            }
        }

        private int CalculateRightToLeftAdjustments(RightToLeftInfo rightToLeftInfo)
        {
            int offset = 0;
            if (rightToLeftInfo.RightToLeftSwitchesCount > 0 && Parent != null)
            {
                if (rightToLeftInfo.RightToLeft)
                {
                    offset = CalculateRightToLeftOffset();
                    if (RightToLeft == System.Windows.Forms.RightToLeft.No)
                    {
                        rightToLeftInfo.RightToLeftSwitchesCount++;
                    }
                }
                else if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    rightToLeftInfo.RightToLeftSwitchesCount++;
                }
            }
            else if (rightToLeftInfo.RightToLeftSwitchesCount == 0 && RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                rightToLeftInfo.RightToLeftSwitchesCount++;
            }
            return offset;
        }

        /// <summary>
        /// Offset that mirrors this element within its parent's Rect; 0 for a root.
        /// </summary>
        private int CalculateRightToLeftOffset()
        {
            UIElement parent = Parent;
            if (parent == null)
            {
                return 0;
            }
            Rectangle elementRect = Rect;
            Rectangle parentRect = parent.Rect;
            return CalculateRightToLeftOffset(ref elementRect, ref parentRect);
        }

        /// <summary>
        /// New Left minus old Left after mirroring across the parent. With a parent from x 0 to 100
        /// and an element at x 10, 20 wide: leftOffset is 10, the mirrored Left is 100 - (20 + 10)
        /// = 70, and the offset is 60.
        /// </summary>
        private static int CalculateRightToLeftOffset(ref Rectangle elementRect, ref Rectangle parentElementRect)
        {
            int leftOffset = elementRect.Left - parentElementRect.Left;
            int mirroredLeft = parentElementRect.Right - (elementRect.Width + leftOffset);
            int offset = mirroredLeft - elementRect.Left;
            return offset;
        }

        /// <summary>
        /// Sums mirror offsets up the chain, committing them at each ancestor explicitly set to
        /// Yes. pending holds the offsets gathered since the last such ancestor; an ancestor set to
        /// No discards them and Inherit keeps collecting. An element's offset in its parent plus
        /// that parent's offset in a Yes ancestor equals mirroring the element across that ancestor
        /// directly.
        /// </summary>
        private int CalculateTotalRightToLeftAdjustment()
        {
            int total = 0;
            int pending = CalculateRightToLeftOffset();
            for (UIElement ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                switch (ancestor.RightToLeft)
                {
                    case System.Windows.Forms.RightToLeft.No:
                        pending = 0;
                        break;
                    case System.Windows.Forms.RightToLeft.Yes:
                        total += pending;
                        pending = 0;
                        break;
                }
                pending += ancestor.CalculateRightToLeftOffset();
            }
            return total;
        }

        /// <summary>
        /// Device-coordinate forms of the logical rectangles: mirrored first, then scaled by the
        /// zoom factor. Hit testing and invalidation use these, while layout uses Rect.
        /// </summary>
        public virtual Rectangle DrawingClipRect
        {
            get
            {
                Rectangle clipRect = ClipRect;
                Rectangle adjustedRect = AdjustRectForRightToLeft(clipRect);
                return AdjustRectForZooming(adjustedRect);
            }
        }

        public virtual Rectangle DrawingRect
        {
            get
            {
                Rectangle rect = Rect;
                Rectangle adjustedRect = AdjustRectForRightToLeft(rect);
                return AdjustRectForZooming(adjustedRect);
            }
        }

        public virtual Rectangle DrawingRectInsideBorders
        {
            get
            {
                Rectangle rect = RectInsideBorders;
                Rectangle adjustedRect = AdjustRectForRightToLeft(rect);
                return AdjustRectForZooming(adjustedRect);
            }
        }

        /// <summary>
        /// Region in drawing coordinates. Without mirroring and at zoom 1 it is just Region;
        /// otherwise a copy is mirrored by the total right-to-left adjustment and then scaled. The
        /// caller owns the result.
        /// </summary>
        public Region DrawingRegion
        {
            get
            {
                bool rightToLeft = RightToLeftResolved;
                ControlUIElementBase controlElement = ControlElement;
                float zoomFactor = controlElement == null ? 1f : controlElement.ZoomFactor;
                if (!rightToLeft && zoomFactor == 1f)
                {
                    return Region;
                }
                Region region = Region.Clone();
                if (rightToLeft)
                {
                    float adjustment = CalculateTotalRightToLeftAdjustment();
                    Matrix mirrorMatrix = UIElementDrawParams.GetRightToLeftMirrorMatrix(adjustment, Rect);
                    region.Transform(mirrorMatrix);
                }
                if (zoomFactor != 1f)
                {
                    AdjustRegionToZoomFactor(region, zoomFactor);
                }
                return region;
            }
        }

        private void ElementFromPointRightToLeftHelper(Point point, ref RightToLeft previousRightToLeft, out RightToLeft rightToLeft, out Point pointAdjustedForRightToLeft)
        {
            rightToLeft = RightToLeft;
            if (previousRightToLeft == System.Windows.Forms.RightToLeft.Inherit)
            {
                UIElement parent = Parent;
                if (parent == null)
                {
                    previousRightToLeft = System.Windows.Forms.RightToLeft.No;
                }
                else
                {
                    previousRightToLeft = parent.RightToLeftResolved ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
                }
            }
            pointAdjustedForRightToLeft = point;
            if (previousRightToLeft != rightToLeft)
            {
                switch (rightToLeft)
                {
                    case System.Windows.Forms.RightToLeft.No:
                    case System.Windows.Forms.RightToLeft.Yes:
                        UIElementDrawParams.MirrorPoint(Rect, ref pointAdjustedForRightToLeft);
                        break;
                    case System.Windows.Forms.RightToLeft.Inherit:
                        rightToLeft = previousRightToLeft;
                        break;
                }
            }
        }

        public bool ParentIsRightToLeft
        {
            get
            {
                UIElement parent = Parent;
                if (parent != null)
                {
                    return parent.RightToLeftResolved;
                }
                return false;
            }
        }

        /// <summary>
        /// Base elements inherit their direction; RightToLeftResolved walks up to the first No or
        /// Yes, and a root left at Inherit counts as left to right.
        /// </summary>
        public virtual RightToLeft RightToLeft
        {
            get { return System.Windows.Forms.RightToLeft.Inherit; }
        }

        public bool RightToLeftResolved
        {
            get
            {
                switch (RightToLeft)
                {
                    case System.Windows.Forms.RightToLeft.No:
                        return false;
                    case System.Windows.Forms.RightToLeft.Yes:
                        return true;
                    case System.Windows.Forms.RightToLeft.Inherit:
                        UIElement parent = Parent;
                        if (parent != null)
                        {
                            return parent.RightToLeftResolved;
                        }
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Scales a logical rectangle by the control element's ZoomFactor; returned unchanged
        /// without a control element.
        /// </summary>
        public Rectangle AdjustRectForZooming(Rectangle rect)
        {
            ControlUIElementBase controlElement = ControlElement;
            if (controlElement == null)
            {
                return rect;
            }
            float zoomFactor = controlElement.ZoomFactor;
            return Utilities.GetRectangleForZoomFactor(rect, zoomFactor, false);
        }

        /// <summary>
        /// Scales about the origin, so at 1.5 the point (10, 20) maps to (15, 30).
        /// </summary>
        public virtual void AdjustRegionToZoomFactor(Region rgn, float zoomFactor)
        {
            rgn.Transform(new Matrix(zoomFactor, 0f, 0f, zoomFactor, 0f, 0f));
        }

        /// <summary>
        /// Renders the element into a new bitmap the size of DrawingRect, which the caller owns; an
        /// empty DrawingRect gives null. The transform moves the element's top-left corner to the
        /// bitmap's origin, and RenderingOrigin keeps hatch brushes aligned as on screen. With
        /// drawAncestors the whole control element is drawn with DrawingRect as the invalid area,
        /// so ancestor backgrounds appear behind the element.
        /// </summary>
        public Bitmap DrawToBitmap(bool drawAncestors = false, AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized)
        {
            Rectangle drawingRect = DrawingRect;
            if (drawingRect.Width <= 0 || drawingRect.Height <= 0)
            {
                return null;
            }
            Bitmap bitmap = new Bitmap(drawingRect.Width, drawingRect.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.TranslateTransform(-drawingRect.Left, -drawingRect.Top);
                graphics.RenderingOrigin = new Point(-drawingRect.Left, -drawingRect.Top);
                UIElement elementToDraw = this;
                if (drawAncestors)
                {
                    UIElement controlElement = ControlElement;
                    if (controlElement != null)
                    {
                        elementToDraw = controlElement;
                    }
                }
                elementToDraw.Draw(graphics, drawingRect, false, alphaBlendMode);
            }
            return bitmap;
        }

        protected virtual Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
        {
            get { return null; }
        }

        /// <summary>
        /// Base UI automation provider for an element: it exposes the element's bounds, enabled
        /// state and parent, and lets navigation fall back from the base stub's own children to
        /// this element's child elements that are UI automation elements.
        /// </summary>
        public abstract class UIElementUIAProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            protected UIElementUIAProviderStub(UIElement uiElement) : base(uiElement)
            {
            }

            public UIElement UIElement
            {
                get { return Context as UIElement; }
            }

            private IRawElementProviderFragment GetFirstLastUiaChild(bool first)
            {
                UIElement child = GetFirstLastUiaChildElement(first);
                if (child == null)
                {
                    return null;
                }
                return child.UIAutomationProvider;
            }

            /// <summary>
            /// Checks HasChildElementsCollection first, so reading ChildElements never creates an
            /// empty collection here. Scans forward from the first child or backward from the last,
            /// skipping elements that are not UI automation elements.
            /// </summary>
            protected UIElement GetFirstLastUiaChildElement(bool first)
            {
                if (!this.UIElement.HasChildElementsCollection)
                {
                    return null;
                }
                UIElementsCollection children = this.UIElement.ChildElements;
                int startIndex = first ? 0 : children.Count - 1;
                return GetRelatedUiaElement(first, children, startIndex);
            }

            /// <summary>
            /// Next or previous UI automation element after startingElement in the collection; null
            /// when the starting element is not in it or nothing qualifies in that direction.
            /// </summary>
            private UIElement GetRelatedUiaElement(bool forward, UIElementsCollection elementsCollection, UIElement startingElement)
            {
                int index = elementsCollection.IndexOf(startingElement);
                if (index == -1)
                {
                    return null;
                }
                int step = forward ? 1 : -1;
                index += step;
                if (index < 0 || index >= elementsCollection.Count)
                {
                    return null;
                }
                return GetRelatedUiaElement(forward, elementsCollection, index);
            }

            /// <summary>
            /// Scans from startingIndex inclusive, one step at a time in the chosen direction, and
            /// returns the first element whose IsUiaElement is true.
            /// </summary>
            internal static UIElement GetRelatedUiaElement(bool forward, UIElementsCollection elementsCollection, int startingIndex)
            {
                int step = forward ? 1 : -1;
                for (int index = startingIndex; index >= 0 && index < elementsCollection.Count; index += step)
                {
                    UIElement element = elementsCollection[index];
                    if (element.IsUiaElement)
                    {
                        return element;
                    }
                }
                return null;
            }

            /// <summary>
            /// Does nothing once the element is disposed or its control is missing, disposed or
            /// disposing.
            /// </summary>
            public override void RaiseUIAutomationEvent(Infragistics.Win.UIAutomation.AutomationEventIds automationEventId)
            {
                UIElement element = this.UIElement;
                if (element == null || element.Disposed)
                {
                    return;
                }
                Control control = element.Control;
                if (control == null || control.IsDisposed || control.Disposing)
                {
                    return;
                }
                Infragistics.Win.UIAutomation.Utilities.RaiseUIAutomationEvent(automationEventId, Provider);
            }

            public override void RaiseUIAutomationPropertyChangedEvent(Infragistics.Win.UIAutomation.AutomationPropertyIds propertyId, object oldValue, object newValue)
            {
                UIElement element = this.UIElement;
                if (element == null || element.Disposed)
                {
                    return;
                }
                Control control = element.Control;
                if (control == null || control.IsDisposed || control.Disposing)
                {
                    return;
                }
                Infragistics.Win.UIAutomation.Utilities.RaiseAutomationPropertyChangedEvent(Provider, propertyId, oldValue, newValue);
            }

            /// <summary>
            /// Uses the logical Rect, converted to screen coordinates by the marshalling control,
            /// which is the element's Control.
            /// </summary>
            public override Rectangle GetBoundingRectangle()
            {
                return MarshallingControl.RectangleToScreen(this.UIElement.Rect);
            }

            protected override bool GetIsEnabled()
            {
                return this.UIElement.Enabled;
            }

            public override IRawElementProviderFragment GetFirstChild()
            {
                IRawElementProviderFragment firstChild = base.GetFirstChild();
                if (firstChild != null)
                {
                    return firstChild;
                }
                return GetFirstLastUiaChild(true);
            }

            public override IRawElementProviderFragment GetLastChild()
            {
                IRawElementProviderFragment lastChild = base.GetLastChild();
                if (lastChild != null)
                {
                    return lastChild;
                }
                return GetFirstLastUiaChild(false);
            }

            /// <summary>
            /// The base stub's answer wins; otherwise the sibling is looked up among this element's
            /// child elements, giving null when there is no next UI automation element.
            /// </summary>
            public override IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                IRawElementProviderFragment related = base.NavigateChildren(childStub, forward);
                if (related != null)
                {
                    return related;
                }
                UIElement childElement = childStub.Context as UIElement;
                if (childElement != null)
                {
                    UIElement relatedElement = GetRelatedUiaElement(forward, this.UIElement.ChildElements, childElement);
                    if (relatedElement == null)
                    {
                        return null;
                    }
                    return relatedElement.UIAutomationProvider;
                }
                return base.NavigateChildren(childStub, forward);
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(this.UIElement);
            }

            /// <summary>
            /// Nearest ancestor that is a UI automation element; failing that, the control's
            /// provider when the control supplies one, else null.
            /// </summary>
            public override IRawElementProviderFragment GetParent()
            {
                for (UIElement ancestor = this.UIElement.Parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    if (ancestor.IsUiaElement)
                    {
                        return ancestor.UIAutomationProvider;
                    }
                }
                Infragistics.Win.UIAutomation.IProvideUIAutomation automationOwner = this.UIElement.Control as Infragistics.Win.UIAutomation.IProvideUIAutomation;
                if (automationOwner != null)
                {
                    IRawElementProviderFragment provider = automationOwner.UIAutomationProvider;
                    if (provider != null)
                    {
                        return provider;
                    }
                }
                return null;
            }

            protected override Control GetMarshallingControl()
            {
                return this.UIElement.Control;
            }
        }

        /// <summary>
        /// Provider for elements whose IsUiaDelegatingElement is true: it marks itself as
        /// delegating, reports the Custom control type and is keyboard focusable.
        /// </summary>
        public class UIElementDelegateUIAProviderFragment : UIElementUIAProviderStub
        {
            public UIElementDelegateUIAProviderFragment(UIElement uiElement) : base(uiElement)
            {
            }

            public override bool IsDelegatingProvider
            {
                get { return true; }
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Custom;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
        }

        /// <summary>
        /// Provider reporting the Custom control type that is not keyboard focusable and, unlike
        /// UIElementDelegateUIAProviderFragment, leaves IsDelegatingProvider as the base defines
        /// it.
        /// </summary>
        public class UIElementUIAProviderStubNavigateChildrenWrapper : UIElementUIAProviderStub
        {
            public UIElementUIAProviderStubNavigateChildrenWrapper(UIElement element) : base(element)
            {
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Custom;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }
        }

        /// <summary>
        /// State of the single pan in progress, stored in the static mousePanningParams field and
        /// changed in place through it.
        /// </summary>
        internal struct MousePanningParams
        {
            /// <summary>
            /// Dead zone in pixels: cursor movement smaller than this from the origin counts as
            /// none.
            /// </summary>
            public const int panThreshold = 4;
            /// <summary>
            /// Slowest and fastest timer intervals in milliseconds for the pan speed curve in
            /// GetVertTimerInterval and GetHorzTimerInterval.
            /// </summary>
            public const int maxPanTime = 500;
            public const int minPanTime = 5;
            public Timer horzTimer;
            public Timer vertTimer;
            public EventHandler horzTimerTickHandler;
            public EventHandler vertTimerTickHandler;
            public Point origin;
            public Cursor oldCursor;
            public OriginMarker originMarker;
            public UIElement panningElement;
            /// <summary>
            /// When set, fixed timer intervals in milliseconds that replace the distance-based
            /// ones.
            /// </summary>
            public int? horzInterval;
            public int? vertInterval;

            /// <summary>
            /// Tells the panning element, if any, that its pan capture has ended; the panning state
            /// itself is left for StopPanning to clear.
            /// </summary>
            public void OnTerminateCapture()
            {
                if (panningElement != null)
                {
                    panningElement.OnMousePanCaptureTerminated();
                }
            }
        }

        /// <summary>
        /// Right-to-left state for a walk down the tree: the number of direction switches so far
        /// and the accumulated X offset.
        /// </summary>
        internal class RightToLeftInfo
        {
            private int rightToLeftSwitchesCount;
            private int rightToLeftXOffset;

            internal int RightToLeftSwitchesCount
            {
                get { return rightToLeftSwitchesCount; }
                set { rightToLeftSwitchesCount = value; }
            }

            /// <summary>
            /// An odd number of switches means mirrored: 1 is right to left, 2 is back to left to
            /// right.
            /// </summary>
            internal bool RightToLeft
            {
                get { return rightToLeftSwitchesCount % 2 == 1; }
            }

            internal int RightToLeftXOffset
            {
                get { return rightToLeftXOffset; }
                set { rightToLeftXOffset = value; }
            }

            public RightToLeftInfo()
            {
            }
        }
    }
}
