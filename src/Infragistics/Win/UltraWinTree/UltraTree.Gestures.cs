namespace Infragistics.Win.UltraWinTree
{
    // System
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Data;
    using System.ComponentModel;
    using System.Resources;
    using System.Runtime.Serialization.Formatters.Soap;
    using System.Windows.Forms;
    using System.Windows.Automation.Provider;
    using System.Collections.Generic;

    using System.Text;
	

    // Infragistics
    using Infragistics.Win;
	using Infragistics.Win.UltraWinTree;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.Touch;


    /// <summary>
    /// The is the UltraTree control.
    /// </summary>
    public partial class UltraTree 
		: 
		Infragistics.Win.UltraControlBase, 
		Infragistics.Shared.IUltraLicensedComponent,
        Infragistics.Win.ISelectionManager, 
        System.ComponentModel.ISupportInitialize,
        IScrollableControl,
        ISilentTextBoxOwner,
        Infragistics.Win.IImageListProvider,
        Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo,
        System.Configuration.IPersistComponentSettings,
        Infragistics.Win.IValidatorClient,
		Infragistics.Win.Touch.IGestureConsumer
	{
        #region Constants

        #region NodeConnectorDefaults

        internal static readonly System.Drawing.Color   defaultNodeConnectorColor = SystemColors.ControlDark;
        internal static readonly NodeConnectorStyle     defaultNodeConnectorStyle = NodeConnectorStyle.Dotted;
        internal static readonly System.Drawing.Color	defaultExpansionIndicatorColor = Color.Empty;
        internal static readonly System.Drawing.Size    defaultExpansionIndicatorSize = new Size(-1, -1);

        internal static readonly System.Drawing.Size    defaultExpansionIndicatorSizeStandard = new System.Drawing.Size(9, 9);

        // To make our Tree look like Microsoft Vista/Longhorn's tree, we need to change the 
        // default expansion indicator (image) size when running on machines where Vista or 
        // Longhorn is installed.
        // 
        static private readonly Size defaultExpansionIndicatorSizeWindowsVista = new Size( 11, 16 );

        #endregion  //NodeConnectorDefaults

        #region Border

        internal static readonly System.Drawing.Color   defaultBorderColor = SystemColors.WindowFrame;

        #endregion  //Border

        #region ImageProperties

        internal static readonly Color defaultImageTransparentColor = Color.Transparent;

        #endregion  //ImageProperties

        #endregion  //Constants


		#region Handle Management


		#endregion Handle Management	

		#region OnFontChanged

		/// <summary>
		/// Called when the font has been changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(System.EventArgs e)
		{
			// The metrics version is bumped before relayout so that OnResizeHelper measures with
			// the new font rather than cached sizes.
			this.BumpMetricsVersion();

			this.OnResizeHelper();

			base.OnFontChanged(e);
		}
		#endregion OnFontChanged

		#region VerifyPendingBringIntoViewInfo

		private void VerifyPendingBringIntoViewInfo()
		{
			// The pending request is dropped without running when its node has been disposed or
			// moved to another control. In that case the field is left set.
			if (pendingBringIntoViewInfo != null && !pendingBringIntoViewInfo.Node.Disposed && pendingBringIntoViewInfo.Node.Control == this)
			{
				UltraTreeNode.BringIntoViewInfo info = this.pendingBringIntoViewInfo;
				// The field is cleared before BringIntoViewHelper runs, so a request queued during
				// that call is not mistaken for this one. ClearPendingBringIntoViewInfo then
				// discards whatever is pending after the call.
				this.pendingBringIntoViewInfo = null;
				info.Node.BringIntoViewHelper(info.IncludeChildNodes, info.IncludeHorizontal, info.IncludeVertical, info.LeftOnly, true);
				this.ClearPendingBringIntoViewInfo();
			}
		}
		#endregion VerifyPendingBringIntoViewInfo

		#region Refresh

		/// <summary>
		/// Invalidates the control and causes a repaint.
		/// </summary>
		public override void Refresh()
		{
			// Repaints are suppressed while the control is updating.
			if (!this.IsUpdating)
			{
				base.Refresh();
			}
		}

		
		#endregion Refresh

		#region GetAllNodesCollections

		internal ArrayList GetAllNodesCollections(bool includeCollapsed)
		{
			ArrayList list = new ArrayList();

			GetAllNodesCollections(ref list, this.Nodes, includeCollapsed);

			return list;
		}

		internal static void GetAllNodesCollections(ref ArrayList list, TreeNodesCollection startingCollection, bool includeCollapsed)
		{
			// A null list is replaced, so through the ref parameter the caller always gets a
			// non-null list back.
			if (list == null)
				list = new ArrayList();

			// Empty or null collections are not added to the list. Their children cannot be
			// reached either.
			if (startingCollection == null || startingCollection.Count == 0)
				return;

			// The order is depth-first pre-order, so each parent collection comes before the
			// collections of its children.
			list.Add(startingCollection);

			foreach (UltraTreeNode node in startingCollection)
			{
				// Collapsed branches are only walked when includeCollapsed is set. Nodes with no
				// visible children are never descended into.
				if ((node.HasVisibleNodes) && (node.Expanded || includeCollapsed))
					GetAllNodesCollections(ref list, node.Nodes, includeCollapsed);
			}
		}
		#endregion GetAllNodesCollections

		#region ClearPendingBringIntoViewInfo

		internal void ClearPendingBringIntoViewInfo()
		{
			this.pendingBringIntoViewInfo = null;
		}
				
		#endregion ClearPendingBringIntoViewInfo

		#region SetPendingBringIntoViewInfo

		internal void SetPendingBringIntoViewInfo(UltraTreeNode node, bool includeChildNodes, bool includeHorizontal, bool includeVertical, bool leftOnly)
		{
			this.pendingBringIntoViewInfo = new UltraTreeNode.BringIntoViewInfo(node, includeChildNodes, includeHorizontal, includeVertical, leftOnly);
		}
		#endregion SetPendingBringIntoViewInfo

		#region ExpansionIndicatorUIElementList

		private List<ExpansionIndicatorUIElement> ExpansionIndicatorUIElementList
		{
			get 
			{
				// Lazy create the list
				if ( this.expansionIndicatorUIElementList == null )
					this.expansionIndicatorUIElementList = new List<ExpansionIndicatorUIElement>( this.VisibleNodesArray.Count );

				return this.expansionIndicatorUIElementList;
			}
		}
		#endregion ExpansionIndicatorUIElementList

		#region IsAnimatingExpansionIndicators

		internal bool IsAnimatingExpansionIndicators { get { return this.expansionIndicatorAnimationTimer != null && this.expansionIndicatorAnimationTimer.Enabled; } }
		#endregion IsAnimatingExpansionIndicators

		#region AddExpansionIndicatorToAnimationListIfNeeded

		internal void AddExpansionIndicatorToAnimationListIfNeeded(ExpansionIndicatorUIElement expansionIndicatorElement)
		{
			// Elements are only tracked while the animation timer exists and is enabled. Otherwise
			// the call does nothing.
			if (this.IsAnimatingExpansionIndicators)
				this.ExpansionIndicatorUIElementList.Add(expansionIndicatorElement);
		}
		#endregion AddExpansionIndicatorToAnimationListIfNeeded

        #region IsInputKeyInternal

        internal bool IsInputKeyInternal(System.Windows.Forms.Keys keyData)
        {
            return IsInputKey(keyData);
        }

        #endregion IsInputKeyInternal

        #region OnKeyDownInternal

        internal void OnKeyDownInternal( System.Windows.Forms.KeyEventArgs e )
        {
            this.OnKeyDown( e );
        }

        #endregion // OnKeyDownInternal

        #region DirtyTreeElement
        internal void DirtyTreeElement()
        {
            if (this.element != null)
                this.element.DirtyChildElements();
        }
        #endregion //DirtyTreeElement

        #region AdjustForTouchMode

        internal int AdjustForTouchMode(int extent)
        {
            return this.AdjustForTouchMode(extent, 0);
        }

        internal int AdjustForTouchMode(int extent, int padding)
        {
            return this.AdjustForTouchMode(extent, true, padding);
        }

        internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
        {
            ControlUIElementBase controlUIElement = this.UIElement;

            if (controlUIElement != null)
                return controlUIElement.AdjustForTouchMode(extent, adjustByWidth, padding);

            // When there is no UI element, no touch scaling is applied and only the padding is
            // added. For example, an extent of 16 with padding 2 gives 18.
            return extent + padding;
        }

        internal Size AdjustForTouchMode(Size size)
        {
            ControlUIElementBase controlUIElement = this.UIElement;

            if (controlUIElement != null)
                return controlUIElement.AdjustForTouchMode(size);

            return size;
        }

        internal bool AreTouchMetricsEnabled
        {
            get
            {
                ControlUIElementBase controlUIElement = this.UIElement;

                if (controlUIElement != null)
                    return controlUIElement.AreTouchMetricsEnabled;

                return false;
            }
        }

        #endregion //AdjustForTouchMode

        #region OnTouchProviderRegistrationChanged

        /// <summary>
        /// Invoked when the provider has changed for the control
        /// </summary>
        /// <param name="touchProvider">The new <see cref="ITouchProvider"/> used for touch operations on the control or null</param>
        /// <param name="touchProviderListVersion">The current version number of the <see cref="IControlTouchManagerService.RegisteredProviders"/> list.</param>
        protected internal override void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
            // Changing the touch provider changes row metrics. The visible node list, the metrics
            // version, cached role properties and every element's child layout are all invalidated
            // before the base is notified.
            if (this.visibleNodesManager != null)
                this.visibleNodesManager.IsDirty = true;

            this.BumpMetricsVersion();
            this.ComponentRole.ClearCachedPropertyValues();
            this.DirtyChildElementRecursive(this.UIElement);

            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }

        /// <summary>
        /// Invoked when when the the control may need to refresh its touch state
        /// </summary>
        /// <param name="invalidate">A boolean indicating if the control visuals may need to be invalidated.</param>
        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            if (this.visibleNodesManager != null)
                this.visibleNodesManager.IsDirty = true;

            this.ComponentRole.ClearCachedPropertyValues();

            this.BumpMetricsVersion();
            this.DirtyChildElementRecursive(this.UIElement);
            base.OnTouchProviderStateChange(invalidate);
        }

        /// <summary>
        /// This assumes a non-null element. Callers pass this.UIElement, so it must exist when
        /// touch state changes.
        /// </summary>
        private void DirtyChildElementRecursive(UIElement element)
        {
            element.DirtyChildElements();

            foreach (UIElement childElement in element.ChildElements)
                DirtyChildElementRecursive(childElement);
        }

        #endregion //OnTouchProviderStateChange

        #region IGestureConsumer Implementation

        int IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
        {
            if (containerElement == null)
                return items;

            // Horizontal item counts are divided by 4 with integer truncation, so 3 items give 0
            // units and 9 give 2. Vertical counts pass through unchanged.
            return items / ((orientation == Orientation.Horizontal) ? 4 : 1);			
        }

        int IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
        {
            if (containerElement == null)
                return pixels;

            // Horizontal pixels are halved with integer truncation, so a 7 pixel pan gives 3
            // scroll units.
            if (orientation == Orientation.Horizontal)
                return pixels / 2;

            UltraTreeNode node = this.TopNode;
            // When there is no top node there is no row height to divide by, so the pixel count is
            // returned as is.
            if (node == null)
                return pixels;

            // Vertical pixels are converted to whole rows using the top node's height. For
            // example, 100 pixels with 18 pixel rows gives 5 units, and the remainder is dropped.
            int height = node.Size.Height;
            // This clamp keeps a zero or negative node height from causing a divide by zero. A
            // height of 0 makes each pixel count as one unit.
            height = Math.Max(height, 1);
            return pixels / height;
        }

        GestureInfo IGestureConsumer.GetGestureInfo(Point clientPos)
        {
            GestureInfo gi = null;
            UIElement element = this.UIElement;
            UIElement test = element != null ? element.ElementFromPoint(clientPos) : null;
            GestureModes possibleModes = GestureModes.All;
            NodeClientAreaUIElement nodeClientElement = null;
            // The walk goes up from the element under the point toward the root. The first
            // scrollbar, splitter or header it meets blocks all gestures. The first node client
            // area it meets stops the walk and becomes the gesture target.
            while (test != null)
            {
                if (test is ScrollBarUIElement || test is SplitterUIElement || test is HeaderUIElementBase)
                {
                    possibleModes = GestureModes.None;
                    break;
                }
                else if ((nodeClientElement = test as NodeClientAreaUIElement) != null)
                {
                    break;
                }

                test = test.Parent;
            }

            ScrollBarInfo horzInfo = null, vertInfo = null;
            // Scroll info is only supplied when the point is inside a node client area. Over any
            // other area the gesture gets no scrolling information.
            if (nodeClientElement != null)
            {
                horzInfo = this.ScrollbarControl.HorizontalScroll;
                vertInfo = this.ScrollbarControl.VerticalScroll;
            }

            // Only return the ScrollBarInfo objects if they are enabled.
            if (horzInfo != null && !horzInfo.EnabledResolved)
                horzInfo = null;
            if (vertInfo != null && !vertInfo.EnabledResolved)
                vertInfo = null;

            // possibleModes stays at All unless a scrollbar, splitter or header was found. It
            // remains All even when no node client area was hit.
            gi = new GestureInfo(horzInfo, vertInfo, possibleModes, nodeClientElement);
            return gi;
        }

        bool IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType)
        {
            // The item type is set before the null check because out parameters must be assigned
            // on every return path.
            selectableItemType = typeof(UltraTreeNode);

            initialSelection = null;

            if (containerElement == null)
                return false;

            List<ISelectableItem> list = new List<ISelectableItem>();
            // The list is handed out before it is filled. Items added below therefore appear in
            // the caller's initial selection.
            initialSelection = list;
            bool holdingControlKey = (modifierKeys & Keys.Control) == Keys.Control;
            SelectedNodesCollection selectedNodes = this.SelectedNodes;

            // Without Ctrl a drag selection starts fresh and clears the current selection. With
            // Ctrl the existing selected nodes are kept and passed in as the starting set.
            if (!holdingControlKey)
                selectedNodes.Clear();
            else if (selectedNodes.Count > 0)
            {
                foreach (UltraTreeNode node in selectedNodes)
                    list.Add(node);
            }

            return true;
        }

        bool IGestureConsumer.GesturesEnabled
        {
            // A disabled control never takes gestures, whatever GesturesEnabled resolves to.
            get { return this.Enabled ? this.GesturesEnabledResolved : false; }
        }

        bool IGestureConsumer.SupportsPressAndHold(Point clientPos)
        {
			// Do not support the press-and-hold action while in edit mode or while a drop-down is open
			UltraTreeNodeCell activeCell = this.ActiveCell;
            if (activeCell != null && activeCell.IsInEditMode)
                return false;

            Control currentDropDown = DropDownManager.GetCurrentDropDownControl(this);
            if (currentDropDown != null && currentDropDown != this)
                return false;

            return true;
        }

        SupportedPanningActions IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
        {
            SupportedPanningActions actions = SupportedPanningActions.None;
            // A null container allows no panning, and drag selection is not allowed either.
            if (containerElement == null)
                return actions;

            ScrollBarInfo horzInfo = null, vertInfo = null;
            if (containerElement != null)
            {
                horzInfo = this.ScrollbarControl.HorizontalScroll;
                vertInfo = this.ScrollbarControl.VerticalScroll;
            }

            if (horzInfo != null && horzInfo.EnabledResolved)
                actions |= SupportedPanningActions.HorizontalScrolling;

            if (vertInfo != null && vertInfo.EnabledResolved)
                actions |= SupportedPanningActions.VerticalScrolling;

            // Drag selection is always offered once there is a container, even when neither
            // scrollbar is enabled.
            actions |= SupportedPanningActions.DragSelection;

            return actions;
        }

        bool IGestureConsumer.PerformDefaultAction(GestureEventArgs eventArgs)
        {
            return false;
        }

        void IGestureConsumer.StartGesture(Gesture gesture)
        {
			// End editing if the active cell is in edit mode and close the drop-down if it is open
			UltraTreeNodeCell activeCell = this.ActiveCell;
            // The pending edit is ended with false before the gesture runs. The false is the same
            // argument OnLeaveEditor passes to EndEdit.
            if (activeCell != null && activeCell.IsInEditMode)
                activeCell.EndEdit(false);

			Control currentDropDown = DropDownManager.GetCurrentDropDownControl(this);
			// A drop-down owned by another control is closed so that the gesture does not act
			// under an open popup. The tree itself counting as the current drop-down is left
			// alone.
			if (currentDropDown != null && currentDropDown != this)
				DropDownManager.CloseDropDown(this);
        }

        void IGestureConsumer.RaiseEvent(GestureEventIds eventId, EventArgs eventArgs)
        {
            this.RaiseGestureEventInternal(eventId, eventArgs);
        }

        #endregion //IGestureConsumer Implementation

        #region GesturesEnabled

		[LocalizedDescription("LD_UltraTree_P_GesturesEnabled")]
		[LocalizedCategory("LC_Touch")]
		public DefaultableBoolean GesturesEnabled
		{
			get
			{
				return this.gesturesEnabled;
			}
			set
			{
				if (value != this.gesturesEnabled)
				{
					this.gesturesEnabled = value;
					this.NotifyPropChange( PropertyIds.GesturesEnabled );
				}
			}
		}

		/// <summary>
        /// Determines whether or not the GesturesEnabled setting needs to be serialized
        /// </summary>
        protected bool ShouldSerializeGesturesEnabled()
        {
            return this.gesturesEnabled != DefaultableBoolean.Default;
        }

		/// <summary>
		/// Resets the GesturesEnabled setting to its default state
		/// </summary>
		public void ResetGesturesEnabled()
		{
			this.GesturesEnabled = DefaultableBoolean.Default;
		}

        /// <summary>
        /// Returns the resolved value of the <see cref="GesturesEnabled"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool GesturesEnabledResolved
        {
            get
            {
				// Consult the touch manager on whether we should be using touch
				if (DefaultableBoolean.Default == this.gesturesEnabled)
					return UltraControlBase.GesturesEnabled;

				return this.gesturesEnabled == DefaultableBoolean.True;
            }
        }

        #endregion //GesturesEnabled

        #region Gesture Support Event Overrides

        /// <summary>
        /// Invoked when the gesture framework is querying the enabled state of features to determine which gesture infrastructure to enable.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager.QueryGestureStatus"/>
        protected internal override void OnGestureQueryStatus(GestureQueryStatusEventArgs e)
        {
            // Each gesture override forwards to the base only while the matching tree event is
            // enabled in the EventManager. When that event is disabled, the base handler and its
            // event are skipped.
            if ( this.EventManager.IsEnabled( TreeEventIds.GestureQueryStatus ) )
                base.OnGestureQueryStatus(e);
        }

        /// <summary>
        /// Invoked when the gesture framework <see cref="Infragistics.Win.Touch.Gesture.Starting"/> event is raised from within the native code.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event is fired when a gesture is about to start. It is fired in response to the AllGesturesStarted or BeginSession command. 
        /// Note that other initialization commands may be received without a subsequent begin command, 
        /// and as a result, a Starting event may not be fired. This is because such commands initialize the manipulation processor but do not 
        /// require active contact with the screen surface. For example, as a mouse wheel command is being processed the mouse may never actually touch the screen. 
        /// </p>
        /// <p class="body">
        /// At the conclusion of a session the Gesture.Completed event will be fired if the Infragistics.Win.Touch.Gesture.Starting event was fired. 
        /// If the beginning type is Action Infragistics.Win.Touch.GestureStarityTypes.StartOnPointerDown, the Infragistics.Win.Touch.Gesture.Starting event will be fired when the pointer,
        /// such as a mouse or finger, initially contacts the touch surface. Conversely, if the beginning type is Infragistics.Win.Touch.GestureStarityTypes.StartOnPointerMove
        /// or Infragistics.Win.Touch.GestureStarityTypes.StartOnPointerHover, the pointer must be moved too. 
        /// </p>
        /// <p class="body">
        /// For certain button types, for example press-and-hold,specific movements may need to be made before the touch event occurs. Refer to the Microsoft® Windows TouchPoint Programming Guide for further details.
        /// </p>
        /// </remarks>
        /// <seealso cref="OnGestureCompleted"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        protected internal override void OnGestureStarting(GestureStartingEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.GestureStarting))
                base.OnGestureStarting(e);
        }

        /// <summary>
        /// Invoked when the gesture framework <see cref="Infragistics.Win.Touch.Gesture.Completed"/> event is raised from within the native code.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event is fired after the final manipulation is fired and the user has stopped the manipulation. This could be due to simple inertia (momentum), 
        /// elastic boundaries, or the motion pattern of the control. The Completion event will also occur when the user lifts their finger from the control. 
        /// </p>
        /// <seealso cref="OnGestureStarting"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnGestureCompleted(GestureCompletedEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.GestureCompleted))
                base.OnGestureCompleted(e);
        }

        /// <summary>
        /// Invoked when a pan gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event is invoked when a finger is touched and moved on the screen;mouse wheel scrolling, mouse down while a scroll wheel on the screen,
        /// or a simulated mouse wheel action, all produce a pan event. A computer mouse that provides a track wheel is an alternative method for producing a pan
        /// event.  
        /// </p>
        /// <p class="body">
        /// The direction of the pan is determined by the orientation of the pan gesture. Orientation values are: 
        /// <b>Horizontal</b> and <b>Vertical</b>.  
        /// </p>
        /// <p class="body">
        /// This is the multi-touch version of the Wheel event; however, it allows for a vertical and horizontal pan.
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.PanGestureEventArgs"/>
        /// <seealso cref="Orientation"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnPanGesture(PanGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.PanGesture))
                base.OnPanGesture(e);
        }

        /// <summary>
        /// Invoked when a zoom gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event fires when the one finger is held in place and another finger is used to move towards or away from the fixed point. 
        /// The distance to and from the fixed finger point will be used to calculate the zoom result values. This occurs generally in an 
        /// image on a photo processing application. The zoom can resize the image up or down by an amount equal to the percentage the two 
        /// fingers are separated. 
        /// </p>
        /// <p class="body">
        /// Non-Win7 legacy zoom implementation used (SHRG_ZOOMGESTURE) to obtain magnification properties for zooming. Zoom values can still 
        /// be returned and used as such; however, the new Win7 implementation does not use defined properties, but rather a mouse wheel event. 
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.ZoomGestureEventArgs"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnZoomGesture(ZoomGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.ZoomGesture))
                base.OnZoomGesture(e);
        }

        /// <summary>
        /// Invoked when a rotate gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event fires when one finger is held in place and another finger is moved in a circular clockwise or counter-clockwise motion. 
        /// The angle by which the finger is moved determines the net rotation (clockwise or counter-clockwise direction), the center of rotation, 
        /// and whether a seam is crossed. Rotating the image can help refocus the image and can help make the image easier for the human eye to 
        /// view. In addition to the image rotation, the gesture event can also scroll the image with a finger from the other hand.
        /// </p>
        /// <p class="body">
        /// Non-Win7 legacy rotate implementation (SHRG_ROTATIONGESTURE) to obtain rotate properties would enable a rotating event. Rotation values 
        /// can still be returned and used as such; however, the new Win7 implementation returns actual angles for determining rotation. 
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.RotateGestureEventArgs"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnRotateGesture(RotateGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.RotateGesture))
                base.OnRotateGesture(e);
        }

        /// <summary>
        /// Invoked when a tap gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event fires when tap action of a finger is detected while another finger is being held in place. A click action is a mouse down, mouse up, and a mouse click. 
        /// It is not a rapid succession of mouse clicks, which is referred to as a double-click. If you are using a stylus to click, it would be the same as a click of a mouse. 
        /// This type of gesture can also produce a tap of a drop-down list to reveal the drop-down, and then subsequently, a second tap to select an item from the drop-down. 
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.PressAndTapGestureEventArgs"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnPressAndTapGesture(PressAndTapGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.PressAndTapGesture))
                base.OnPressAndTapGesture(e);
        }

        /// <summary>
        /// Invoked when a two finger tap gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event fires when two fingers are tapped on the screen.
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.TwoFingerTapGestureEventArgs"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnTwoFingerTapGesture(TwoFingerTapGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.TwoFingerTapGesture))
                base.OnTwoFingerTapGesture(e);
        }

        /// <summary>
        /// Invoked when a press and hold gesture is detected.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <remarks>
        /// <p class="body">
        /// This event fires when a tap and press action of a finger is detected while another finger is being held in place. 
        /// Depending upon the configurations, the press and hold can be used for common gestures, such as selection, 
        /// selection of multiple selectable items, displaying a context menu, start a drag event, or drop a drag item 
        /// at a destination point. 
        /// </p>
        /// <seealso cref="Infragistics.Win.Touch.PressAndHoldGestureEventArgs"/>
        /// <seealso cref="Infragistics.Win.Touch.UltraGestureManager"/>
        /// </remarks>
        protected internal override void OnPressAndHoldGesture(PressAndHoldGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(TreeEventIds.PressAndHoldGesture))
                base.OnPressAndHoldGesture(e);
        }

        internal void RaiseGestureEventInternal(GestureEventIds eventId, EventArgs eventArgs)
        {
            // Each case casts with "as", so arguments of the wrong type arrive as null in the On*
            // handler. Event ids that are not listed are ignored.
            switch (eventId)
            {
                case GestureEventIds.GestureQueryStatus:
                    this.OnGestureQueryStatus(eventArgs as GestureQueryStatusEventArgs);
                    break;
                case GestureEventIds.GestureStarting:
                    this.OnGestureStarting(eventArgs as GestureStartingEventArgs);
                    break;
                case GestureEventIds.PanGesture:
                    this.OnPanGesture(eventArgs as PanGestureEventArgs);
                    break;
                case GestureEventIds.ZoomGesture:
                    this.OnZoomGesture(eventArgs as ZoomGestureEventArgs);
                    break;
                case GestureEventIds.RotateGesture:
                    this.OnRotateGesture(eventArgs as RotateGestureEventArgs);
                    break;
                case GestureEventIds.PressAndTapGesture:
                    this.OnPressAndTapGesture(eventArgs as PressAndTapGestureEventArgs);
                    break;
                case GestureEventIds.TwoFingerTapGesture:
                    this.OnTwoFingerTapGesture(eventArgs as TwoFingerTapGestureEventArgs);
                    break;
                case GestureEventIds.PressAndHoldGesture:
                    this.OnPressAndHoldGesture(eventArgs as PressAndHoldGestureEventArgs);
                    break;
                case GestureEventIds.GestureCompleted:
                    this.OnGestureCompleted(eventArgs as GestureCompletedEventArgs);
                    break;
            }
        }

        #endregion // Gesture Support Event Overrides

        #region KeyboardSearchInterval

        /// <summary>
		/// Specify the current interval in milliseconds after which the current search buffer will be cleared.
		/// </summary>
        [ DefaultValue( 500 ) ]
        [ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraTree_P_KeyboardSearchInterval") ]
		[ Browsable( false ) ]
        public int KeyboardSearchInterval
        {
            get
            {
                return this.keyboardSearchInterval;
            }

            set
            {
                // Zero and negative intervals are rejected, so the search buffer timeout is always
                // at least 1 ms.
                if ( value <= 0 )
				{
					throw new ArgumentOutOfRangeException( "value", 
						Infragistics.Win.UltraWinTree.Resources.GetString( "LE_ArgumentOutOfRangException_KeyboardSearchInterval" ) );
				}

                // Setting the same value again raises no property change notification.
                if ( this.keyboardSearchInterval != value  )
                {
                    this.keyboardSearchInterval = value;
                    this.NotifyPropChange( PropertyIds.KeyboardSearchInterval );
                }
            }
        }

		#endregion KeyboardSearchInterval
        
		#region GetCachedGraphics
		
		internal Graphics GetCachedGraphics()
        {
            // While printing, text is measured with the print document's graphics so that layout
            // matches the printed output. That Graphics is not released in ReleaseCachedGraphics.
            if ( this.IsPrint ) 
                return this.PrintDocument.GetMeasurementGraphics( );
            
            return DrawUtility.GetCachedGraphics( this );
        }

        #endregion // GetCachedGraphics

        #region ReleaseCachedGraphics
		
        internal void ReleaseCachedGraphics( Graphics g )
        {
            // This must mirror GetCachedGraphics. Graphics obtained from the print document are
            // not handed back to DrawUtility's cache.
            if ( this.IsPrint )
                return;
            
            DrawUtility.ReleaseCachedGraphics( g );
        }

        #endregion // ReleaseCachedGraphics

        #region PrintDocument
		
        internal UltraTreePrintDocument PrintDocument
        {
            get { return this.printDocument; }
            set { this.printDocument = value; }
        }

        #endregion // PrintDocument

        #region IsPrint
		
        internal bool IsPrint
        {
            get 
            {
                // Print mode is defined only by whether a print document is attached. Setting
                // PrintDocument back to null returns the control to screen metrics and full color.
                return ( null != this.printDocument );
            }
        }

        #endregion // IsPrint

        #region ColorRenderMode
		
        internal ColorRenderMode ColorRenderMode
        {
            get 
            {
                if ( null != this.printDocument )
                    return this.printDocument.PrintColorStyle;
                
                return ColorRenderMode.Color;
            }
        }

        #endregion // ColorRenderMode
        
		#region FireAfterCheckSynchronization
		
		internal void FireAfterCheckSynchronization( HashSet<UltraTreeNode> affectedNodes )
		{
			// A null set raises no event, while an empty set still raises one.
			if ( null != affectedNodes )
			{
				AfterCheckSynchronizationCompleteEventArgs e 
					= new AfterCheckSynchronizationCompleteEventArgs( affectedNodes );
				this.OnAfterCheckSynchronizationComplete( e );
			}
		}

		#endregion // FireAfterCheckSynchronization

		#region OnParentChanged

		/// <summary>
		/// Called when the parent of the control has changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged( System.EventArgs e )
		{
			base.OnParentChanged( e );

			// A new parent can change inherited settings that affect layout, so the visible node
			// list is marked dirty after the base handler runs.
			if ( this.visibleNodesManager != null )
				this.visibleNodesManager.MarkDirty( true, false );
		}

		#endregion // OnParentChanged

		#region UI Automation

		/// <summary>
		/// Creates the UI Automation provider for the specified context.
		/// </summary>
		/// <param name="context">The object for which the provider is created.</param>
		protected override IRawElementProviderFragment CreateUIAutomationProvider( object context )
		{
			// Only the control itself gets the tree provider. Any other context is left to the
			// base implementation.
			if ( context == this )
				return new UltraTreeUIAProviderStub( this ).Provider;

			return base.CreateUIAutomationProvider( context );
		}

		internal void RaiseUIAutomationEventInternal( AutomationEventIds automationEventId, IRawElementProviderFragment provider = null )
		{
			this.RaiseUIAutomationEvent( automationEventId, provider );
		}

		internal void RaiseUIAutomationPropertyChangedEventInternal( AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null )
		{
			this.RaiseUIAutomationPropertyChangedEvent( propertyId, oldValue, newValue, provider );
		}

		#endregion // UI Automation
		
		#region Events

		private static readonly object EVENT_AFTERACTIVATE = new object();
		private static readonly object EVENT_AFTERCHECK = new object();
		private static readonly object EVENT_AFTERCOLLAPSE = new object();
		private static readonly object EVENT_AFTEREXPAND = new object();
		private static readonly object EVENT_AFTERLABELEDIT = new object();
		private static readonly object EVENT_AFTERSELECT = new object();
		private static readonly object EVENT_BEFOREACTIVATE = new object();
		private static readonly object EVENT_AFTERDELETE = new object();
		private static readonly object EVENT_BEFOREDELETE = new object();
		private static readonly object EVENT_BEFORECHECK = new object();
		private static readonly object EVENT_BEFORECOLLAPSE = new object();
		private static readonly object EVENT_BEFORELABELEDIT = new object();
		private static readonly object EVENT_BEFOREEXPAND = new object();
		private static readonly object EVENT_BEFORESELECT = new object();
		private static readonly object EVENT_SELECTIONDRAGSTART = new object();
		private static readonly object EVENT_VALIDATELABELEDIT = new object();
		private static readonly object EVENT_SCROLL = new object();
        private static readonly object EVENT_BEFORECUT = new object();
        private static readonly object EVENT_BEFORECOPY = new object();
        private static readonly object EVENT_BEFOREPASTE = new object();
        private static readonly object EVENT_AFTERCUT = new object();
        private static readonly object EVENT_AFTERCOPY = new object();
        private static readonly object EVENT_AFTERPASTE = new object();
        private static readonly object EVENT_PASTEERROR = new object();
        private static readonly object EVENT_AFTERNODELAYOUTITEMRESIZE = new object();
        private static readonly object EVENT_AFTERSORTCHANGE = new object();
        private static readonly object EVENT_BEFORENODELAYOUTITEMRESIZE = new object();
        private static readonly object EVENT_BEFORESORTCHANGE = new object();
        private static readonly object EVENT_INITIALIZEDATANODE = new object();
		private static readonly object EVENT_BEFORENODESCOLLECTIONPOPULATED = new object();
        private static readonly object EVENT_AFTERNODESCOLLECTIONPOPULATED = new object();
        private static readonly object EVENT_COLUMNSETGENERATED = new object();
        private static readonly object EVENT_BEFOREDATASOURCECHANGED = new object();
        private static readonly object EVENT_BEFORECOLUMNMOVED = new object();
        private static readonly object EVENT_AFTERCOLUMNMOVED = new object();

		private static readonly object EVENT_BEFORENODELAYOUTITEMSPANRESIZE = new object();
		private static readonly object EVENT_AFTERNODELAYOUTITEMSPANRESIZE = new object();

		#region EDIT EVENTS

		private static readonly object EVENT_BEFORECELLACTIVATE = new object( );
		private static readonly object EVENT_BEFORECELLDEACTIVATE = new object( );
		private static readonly object EVENT_AFTERCELLACTIVATE = new object( );
		private static readonly object EVENT_BEFORECELLENTEREDITMODE = new object( );
		private static readonly object EVENT_BEFORECELLEXITEDITMODE = new object( );
		private static readonly object EVENT_AFTERCELLENTEREDITMODE = new object( );
		private static readonly object EVENT_AFTERCELLEXITEDITMODE = new object( );
		private static readonly object EVENT_CELLVALUECHANGED = new object( );
		private static readonly object EVENT_DATAERROR = new object( );
		private static readonly object EVENT_CELLVALIDATIONERROR = new object( );

		#region UltraTreeUpdate Events

		private static readonly object EVENT_BEFORENODECANCELUPDATE = new object();
		private static readonly object EVENT_AFTERNODECANCELUPDATE = new object();
		private static readonly object EVENT_BEFORENODEUPDATE = new object();
		private static readonly object EVENT_AFTERNODEUPDATE = new object();

		#endregion // UltraTreeUpdate Events

        private static readonly object EVENT_AFTERCHECKSYNCHRONIZATIONCOMPLETE = new object();

		#endregion // EDIT EVENTS

		#endregion // Events
		
		#region Constructor

		internal static 	object dummyListObject = new object();
		#endregion Constructor

		#region UltraTreeEditorOwner

		internal partial class UltraTreeEditorOwner : Infragistics.Win.EmbeddableEditorOwnerBase
		{
			private UltraTree tree;
			
			internal UltraTreeEditorOwner( UltraTree tree )
			{
				this.tree = tree;
			}

            private UltraTreeNode GetNode(object ownerContext)
            {
                if (ownerContext is UltraTreeNode)
                    return ownerContext as UltraTreeNode;

                // For a tooltip context the node is the one the tooltip is currently shown for,
                // rather than the context object.
                if (ownerContext is System.Windows.Forms.ToolTip)
                    return tree.showingTipForNode;
                return null;
            }

            #region DrawAsActive

            public override DefaultableBoolean DrawAsActive(object ownerContext)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                if (node != null)
                {
                    if (node == tree.ActiveNode)
                        return DefaultableBoolean.True;
                    return DefaultableBoolean.False;
                }
                return base.DrawAsActive(ownerContext);
            }

            #endregion DrawAsActive

            #region GetControl

            public override Control GetControl(object ownerContext)
			{
				return this.tree;
			}

            #endregion GetControl

            #region GetValue

            public override object GetValue(object ownerContext)
            {
                UltraTreeNode node = GetNode(ownerContext);
                if (node != null)
                {
                    // Tooltips show the raw Text, while the node itself renders TextToRender.
                    if (ownerContext is System.Windows.Forms.ToolTip)
                        return node.Text;
                    return node.TextToRender;
                }
                return string.Empty;
            }

            #endregion GetValue

            #region IsEnabled

            public override bool IsEnabled(object ownerContext)
            {               
                UltraTreeNode node = GetNode(ownerContext);
                if (node != null)
                    return node.EnabledResolved;
                return true;
            }

            #endregion IsEnabled

            #region IsHotTrackingEnabled

            public override bool IsHotTrackingEnabled(object ownerContext)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                if (node != null)
                {
                    // When in edit mode, don't allow the node to hot track. This will be a problem
                    // in applicatin styles where the drawing logic is different for hot tracking
                    // and normal state so the visuals will cause the text to move around.
                    //
                    // ------------------------------------------------------------------------------
                    if ( null != tree.ActiveNode && tree.ActiveNode != node && tree.ActiveNode.IsEditing )
                        return false;
                    // ------------------------------------------------------------------------------

                    return true;
                }
                return false;
            }

            #endregion IsHotTrackingEnabled

            #region ResolveAppearance

            public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
            {
                if (area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text)
                {
                    bool isEditing = false;
                    UltraTreeNode node = GetNode(ownerContext);
                    if (node == null)
                        return false;

                    isEditing = node.IsEditing;
					
                    if (isEditing)
                        node.ResolveLabelEditAppearance(ref appearance, ref requestedProps);
                    else
                        node.ResolveAppearance(ref appearance, ref requestedProps);

					// Force it to appear as a text cell since we are painting the image ourselves
					appearance.Image = null;
					requestedProps &= ~AppearancePropFlags.Image;
                    
					if (ownerContext is System.Windows.Forms.ToolTip)
                    {
						appearance.FontData.Underline = DefaultableBoolean.False;
						appearance.FontData.Strikeout = DefaultableBoolean.False;
						requestedProps &= ~AppearancePropFlags.FontUnderline;
						requestedProps &= ~AppearancePropFlags.FontStrikeout;						
                    }
                    return true;
                }
               
                return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
            }

            #endregion ResolveAppearance

            #region ShouldDrawFocus

            public override bool ShouldDrawFocus(object ownerContext)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                if (node != null)
                {
                    return node.IsActive;
                }
                return false;
            }

            #endregion ShouldDrawFocus

            #region IsMultiLine

            public override bool IsMultiLine(object ownerContext)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                if (node != null)
                    return node.MultilineResolved;
                // With no node the editor is treated as multiline.
                return true; // allow scrolling if no node
            }

            #endregion IsMultiLine

            #region IsReadOnly

            public override bool IsReadOnly(object ownerContext)
            {              
                return false;
            }

            #endregion

            #region GetBorderStyle

            public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                // Only a node in edit mode gets a solid border. Every other context is drawn
                // borderless, and the method always returns true.
                if (node == null || !node.IsEditing)
                {
                    borderStyle = UIElementBorderStyle.None;
                    return true;
                }

                borderStyle = UIElementBorderStyle.Solid;
                return true;
            }

            #endregion GetBorderStyle

            #region GetEditorContext

            public override object GetEditorContext(object ownerContext)
            {
                UltraTreeNode node = GetNode(ownerContext);
                if (node != null)
                    return node.EditorContext;

                return null;
            }

            #endregion GetEditorContext

            #region GetExternalContext

            public override object GetExternalContext(object ownerContext)
            {
                return GetNode(ownerContext);
            }

            #endregion GetExternalContext

			#region GetMaskInfo

			public override bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
			{
				bool valid = base.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);
				UltraTreeNode node = GetNode(ownerContext);
				// Outside edit mode, prompt characters are removed from the display mask. Literals
				// are still shown.
				if (node != null && !node.IsEditing)
				{
					switch (displayMode)
					{
						case Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludePromptChars:
						case Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth:
							displayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
							break;
					}
				}
				return valid;
			}

			#endregion // GetMaskInfo

			#region EnterEditModeOnClick

			public override bool EnterEditModeOnClick(object ownerContext)
			{
				return false;
			}

			#endregion EnterEditModeOnClick

			#region OnLeaveEditor

			public override void OnLeaveEditor(EmbeddableEditorBase editor)
			{
				// This guards against re-entry. EndEdit can move focus off the editor and raise
				// this callback again.
				if (tree.InEndEdit)
					return;

                UltraTreeNode node = tree.ActiveNode;
                // Only the editor that belongs to the active editing node ends its edit. A leave
                // from any other editor is ignored.
                if (node != null && node.IsEditing && editor == node.EditorResolved)
                    tree.EndEdit(node, false);
			}

            #endregion OnLeaveEditor
        }

		#endregion // UltraTreeEditorOwner
	}
}
