using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// Abstract base class for tab controls that provides all of their basic features.
    /// </summary>
    #region UltraTabControlBase

    public abstract partial
    class UltraTabControlBase : UltraControlBase, IImageListProvider, ISupportInitialize, INotificationBadgeSettingsOwner
    {
        #region Event Definitions

        /// <summary>
        /// Occurs when a tab is being dragged from one location to another.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event occurs after the user has begun dragging a tab and the mouse is moved. 
        /// This event will fire once for every time the mouse is moved while a tab is being dragged. 
        /// The <b>TabMoving</b> event is cancelable, which means you can stop the tab from being moved.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_TabMoving")]
        public event TabMovingEventHandler TabMoving
        {
            add { Events.AddHandler(EVENT_TABMOVING, value); }
            remove { Events.RemoveHandler(EVENT_TABMOVING, value); }
        }

        /// <summary>
        /// Occurs after a tab has been moved.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event occurs after the user has begun dragging a tab and then ends the drag operation 
        /// by releasing the left mouse button. The <b>TabMoved</b> event fires after the tab indeces have been adjusted to accomodate
        /// the movement of the tabs.</p>
        /// </remarks>
        /// <see cref="TabMoving"/>
        /// <see cref="AllowTabMoving"/>
        /// <see cref="TabPageResized"/>
        [LocalizedDescription("LD_UltraTabControlBase_E_TabMoved")]
        public event TabMovedEventHandler TabMoved
        {
            add { Events.AddHandler(EVENT_TABMOVED, value); }
            remove { Events.RemoveHandler(EVENT_TABMOVED, value); }
        }

        /// <summary>
        /// Occurs after a tab page has been resized.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event occurs after the user has released the left mouse button during a resizing operation 
        /// of the tab page of the <see cref="UltraTabControlBase"/>. The <see cref="TabPageResized"/> event is always fired after the size of the tab page has been changed.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_TabPageResized")]
        public event TabPageResizedEventHandler TabPageResized
        {
            add { Events.AddHandler(EVENT_TABPAGERESIZED, value); }
            remove { Events.RemoveHandler(EVENT_TABPAGERESIZED, value); }
        }

        /// <summary>
        /// Occurs when one of the scroll buttons of the <see cref="UltraTabControlBase"/> is pressed.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event occurs to indicate that the user is attempting to scroll the tabs of the the <see cref="UltraTabControlBase"/>. 
        /// The <b>TabScrolling</b> event is cancelable; therefore in the event handler we can stop the tabs from being scrolled.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_TabScrolling")]
        public event Infragistics.Win.UltraWinTabs.TabScrollingEventHandler TabScrolling
        {
            add { Events.AddHandler(EVENT_TABSCROLLING, value); }
            remove { Events.RemoveHandler(EVENT_TABSCROLLING, value); }
        }

        /// <summary>
        /// Occurs after the user has pressed one of the scroll buttons of the <see cref="UltraTabControlBase"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">Occurs after the user has released the left mouse button after clicking on one of the scroll buttons to scroll the tabs of the 
        /// <see cref="UltraTabControlBase"/>. This event fires after the tabs of the ultra tab control have been scrolled.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_TabScrolled")]
        public event Infragistics.Win.UltraWinTabs.TabScrolledEventHandler TabScrolled
        {
            add { Events.AddHandler(EVENT_TABSCROLLED, value); }
            remove { Events.RemoveHandler(EVENT_TABSCROLLED, value); }
        }

        /// <summary>
        /// Occurs after the NewTab button has been clicked, but before the new tab is added to UltraTabControlBase.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event will fire after the NewTab button has been clicked. The newly created tab
        /// can be accessed by accessing the e.Tab property of the event args. The added flag of the event args determines
        /// whether or not this new tab will be added to the UltraTabControlBase.</p>
        /// <p class="body">Prior to adding the new tab, this event will fire. Then, if this event does not cancel the add operation, and CancelAction is false,
        /// the new tab will be added to the collection, after which the <see cref="AfterNewTabButtonClicked"/> event will fire.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_BeforeNewTabButtonClicked")]
        public event BeforeNewTabButtonClickedEventHandler BeforeNewTabButtonClicked
        {
            add { Events.AddHandler(EVENT_BEFORENEWTABBUTTONCLICKED, value); }
            remove { Events.RemoveHandler(EVENT_BEFORENEWTABBUTTONCLICKED, value); }
        }

        /// <summary>
        /// Occurs after the NewTab button has been clicked.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event will fire after the NewTab button has been clicked, after the new tab has been created and added to
        /// the Tabs collection of the UltraTabControlBase.</p>
        /// <p class="body">Prior to adding the new tab, the <see cref="BeforeNewTabButtonClicked"/> event will fire. Then, if that event does not cancel the add operation, and CancelAction is false,
        /// the new tab will be added to the collection, after which this event will fire.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTabControlBase_E_AfterNewTabButtonClicked")]
        public event AfterNewTabButtonClickedEventHandler AfterNewTabButtonClicked
        {
            add { Events.AddHandler(EVENT_AFTERNEWTABBUTTONCLICKED, value); }
            remove { Events.RemoveHandler(EVENT_AFTERNEWTABBUTTONCLICKED, value); }
        }

        #endregion Event Definitions

        #region Base Class Overrides

            #region BackColor
        /// <summary>
        /// Gets or sets the backround color of the UltraTabControlBase.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;

                // The value is also stored in BackColorInternal; OnPropertyChanged passes
                // BackColor changes on to SyncBackColor.
                this.BackColorInternal = value;
            }
        }
            #endregion // BackColor
            #region BackgroundImage

		/// <summary>
		/// Gets or sets the background image displayed in the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override System.Drawing.Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
            #endregion // BackgroundImage

            #region ControlUIElement
		/// <summary>
		/// Returns the control's primary UIElement.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				return this.mainElement;
			}
		}
            #endregion //ControlUIElement

            #region CreateControlsInstance
		/// <summary>
		/// Creates the object that contains the controls collection of this control.
		/// </summary>
		/// <returns>The strongly typed controls collection for this control</returns>
		protected override Control.ControlCollection CreateControlsInstance()
		{
			// The controls collection is the strongly typed one so child controls pass through
			// this control's own collection type.
			return new UltraTabControlBase.UltraTabControlCollection(this);
		}
            #endregion //CreateControlsInstance	
    
            #region DefaultSize
		/// <summary>
		/// Gets the size used when the control is initially created.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 100);
			}
		}
            #endregion //DefaultSize

            #region Dispose
		/// <summary>
		/// Releases the unmanaged resources used by the UltraTabControlBase and optionally releases the managed resources.
		/// </summary>
		/// <remarks>
		/// <p class="body">Releases the resources used by the UltraTabControlBase. The principal aspects of cleanup that 
		/// are handled by the control's Dispose method are to close the open control and to remove references to event handlers.</p>
		/// </remarks>
		/// <param name="disposing">True if managed resources should be disposed; false if only unmanaged resources should be released.</param>
		protected override void Dispose(bool disposing)
		{
			// Shared code runs only when disposing is true; the finalizer path only reaches the
			// base class.
			if (disposing)
			{
				this.UnhookComponentChangeService();

                if (null != this.sharedControls)
                {                
                    this.sharedControls = null;
                }

				if (this.designTimeLiteralFont != null)
				{
					this.designTimeLiteralFont.Dispose();
					this.designTimeLiteralFont = null;
				}

                if (null != this.mainElement)
                {
                    this.mainElement.Dispose();
                    this.mainElement = null;
                }

				if (this.appearanceHolder != null)
                {
                    // Each appearance holder is unhooked before Reset, so resetting it sends no
                    // property change back to a control being torn down.
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder.Reset();
                    this.appearanceHolder = null;
                }

                if (this.activeTabAppearanceHolder != null)
                {
                    this.activeTabAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.activeTabAppearanceHolder.Reset();
                    this.activeTabAppearanceHolder = null;
                }

                if (this.clientAreaAppearanceHolder != null)
                {
                    this.clientAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.clientAreaAppearanceHolder.Reset();
                    this.clientAreaAppearanceHolder = null;
                }

                if (this.selectedTabAppearanceHolder != null)
                {
                    this.selectedTabAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.selectedTabAppearanceHolder.Reset();
                    this.selectedTabAppearanceHolder = null;
                }

                if (this.hotTrackAppearanceHolder != null)
                {
                    this.hotTrackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.hotTrackAppearanceHolder.Reset();
                    this.hotTrackAppearanceHolder = null;
                }

                if (this.hotTrackSelectedAppearanceHolder != null)
                {
                    this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.hotTrackSelectedAppearanceHolder.Reset();
                    this.hotTrackSelectedAppearanceHolder = null;
                }

                if (this.tabHeaderAreaAppearanceHolder != null)
                {
                    this.tabHeaderAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.tabHeaderAreaAppearanceHolder.Reset();
                    this.tabHeaderAreaAppearanceHolder = null;
                }

                // The cached image and stream arrays are walked at fixed indexes 0 to 3, so both
                // must hold at least four slots.
                for (int i = 0; i < 4; i++)
                {
                    if (this.cachedImages[i] != null)
                    {
                        this.cachedImages[i].Dispose();
                        this.cachedImages[i] = null;
                    }

                    if (this.cachedImageStreams[i] != null)
                    {
                        this.cachedImageStreams[i].Close();
                        this.cachedImageStreams[i] = null;
                    }
                }

                if (this.notificationBadgeSettings != null)
                {
                    this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.notificationBadgeSettings.Dispose();
                    this.notificationBadgeSettings = null;
                }


                if (null != tabManager)
                {
                    // The handlers are removed before the tab manager is disposed, so no event
                    // raised during its disposal reaches this control.
                    tabManager.SelectedTabItemChanged -= new TabManager.SelectedTabItemChangedEventHandler(this.OnManagerSelectedTabItemChanged);
                    tabManager.SelectedTabItemChanging -= new TabManager.SelectedTabItemChangingEventHandler(this.OnManagerSelectedTabItemChanging);
                    tabManager.TabItemMoved -= new TabManager.TabItemMovedEventHandler(this.OnManagerTabItemMoved);
                    tabManager.TabItemMoving -= new TabManager.TabItemMovingEventHandler(this.OnManagerTabItemMoving);
                    tabManager.TabScrolled -= new TabScrolledEventHandler(this.OnManagerTabScrolled);
                    tabManager.TabScrolling -= new TabScrollingEventHandler(this.OnManagerTabScrolling);

                    tabManager.Dispose();
                    tabManager = null;
                    tabProvider = null;

                }
			}

			// The base Dispose runs last, after this control has let go of its own resources, and
			// it runs for both disposing values.
			base.Dispose (disposing);
		}
            #endregion //Dispose

            #region EndUpdate
		/// <summary>
		/// Decrements the update count of the control and updates the control's appearance based on the specified param.
		/// </summary>
		/// <param name="invalidate">True to invalidate the control; false to not update the control's appearance.</param>
		public override void EndUpdate(bool invalidate)
		{
			base.EndUpdate (invalidate);

			// Layout runs after the base has lowered the update count, so tab pages are placed
			// once the batch of changes is complete.
			this.PositionTabPages(true);
		}
            #endregion //EndUpdate

            #region ForeColor
        /// <summary>
        /// Gets or sets the foreground color of the UltraTabControlBase.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
            #endregion // ForeColor	

            #region IsInputKey
		/// <summary>
		/// Returns whether or not a key is an input key.
		/// </summary>
		/// <param name="keyData">Key object to check.</param>
		/// <returns>true if the key is an input key; otherwise, false.</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys simpleKey = keyData & Keys.KeyCode;
            // Left and Right move between tabs in horizontal or multi-row layouts, and Up and Down
            // in vertical or multi-row ones; the other arrow pair is left to focus navigation.
            if ( this.IsMultiRow || !this.IsVerticalTabOrientation )
            {				
                if (simpleKey == Keys.Left || simpleKey == Keys.Right)
                    return true;
            }

            if ( this.IsMultiRow || this.IsVerticalTabOrientation )
            {				
                if (simpleKey == Keys.Down || simpleKey == Keys.Up)
                    return true;
            }

			// First give base-class a crack at the key
			//
			if (base.IsInputKey(keyData))
				return true;

			// Then see if the key matches one of our mappings for the current state.. If so, then
			// we should process it.
			//
			return KeyActionMappings.IsKeyMapped(keyData, (int)this.CurrentState);
		}
            #endregion //IsInputKey

            #region IsPointDesignTimeActive
        /// <summary>
        /// Determines if the specified <paramref name="point"/> is an element of the control that can be used at <i>design-time</i>
        /// </summary>
        /// <param name="point">The location to check. The control will check against this point using the active coordinate system specified by the UIElementsClientRectRelativeToElementRect property.</param>
        /// <returns>True if this point represents an element that can be used at <i>design-time</i>, otherwise false.</returns>
        /// <remarks>
        /// <p class="body">This method is called by the Infragistics.Win.Design.ControlDesigner class to determine what element the user is currently in so that it can notify its clients of the active element at <i>design-time</i>.</p>
        /// <p class="body">This method wouldn't normally be called and is documented for the sake of those developers who are deriving their own controls from UltraControlBase.</p>
        /// </remarks>
	    protected internal override bool IsPointDesignTimeActive( Point point )
	    {
            // Ignore if the tab control is bound.
            //
            if ( this.IsBound )
                return false;

            UIElement elem = this.mainElement.ElementFromPoint( point );

            if ( null == elem )
                return false;

            // The close button element also supports the tab context,
            // but we do not want to include it.
            //
            if ( null != elem.GetAncestor( typeof( TabCloseButtonUIElement ) ) )
                return false;

			// Scroll, ear-mark and wizard buttons count only when enabled, so a disabled button
			// does not catch designer clicks.
			if (elem is ScrollButtonUIElement 
				|| elem is NotePageEarMarkUIElement 
				|| elem is WizardNavigationButtonUIElement
				|| elem.Parent is WizardNavigationButtonUIElement)
			{
				return elem.Enabled;
			}

            // As long as the user is on a tab & not in a child scroll button or a child new tab button or a child close button, 
            // then we should see the design time overlay
            //
            Infragistics.Win.UltraWinTabs.ITabItem tabItem = elem.GetContext( typeof( Infragistics.Win.UltraWinTabs.ITabItem ), true ) as 
                Infragistics.Win.UltraWinTabs.ITabItem;

            if ( null != tabItem )
                return true;

            // If it's a scroll button, then make sure that it's enabled.
            //
            Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement scrollButton = 
                elem.GetAncestor( typeof( Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement ) ) 
                    as Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement;
		
            if ( null != scrollButton )
                return elem.Enabled;

            return false;
			
	    }
            #endregion //IsPointDesignTimeActive

            #region OnCreateControl
		/// <summary>
		/// Called when the control is initiallize internally, but before it becomes visible.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

            // The main element is sized to the client area before layout, so the tab pages are
            // placed against the real bounds.
            this.mainElement.Rect = this.ClientRectangle;

            // Make sure we are not initializing (i.e. we have not 
            // seen EndInit yet) by the time we are drawing (which would
            // be the case if we are created before InitializeComponent()
            // is run)
            //
            if (!this.Initializing)
            {               
                this.PerformDelayedInitialize();
                
                this.PositionTabPages();
            }           
        }
		#endregion //OnCreateControl

		#region OnEnter
		/// <summary>
		/// Invoked when the control becomes the active control.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnEnter(EventArgs e)
		{
			// Since we are showing the focus of the active tab differently
			// depending on the focus state of the control, we must dirty
			// the cache of the tab when the focus changes
			//
			this.InvalidateActiveTab();

			base.OnEnter (e);
		}
		#endregion //OnEnter

		#region OnFontChanged
		/// <summary>
		/// Invoked when the Font property has been changed.
		/// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			this.InternalFontChanged();
		}
		#endregion //OnFontChanged

		#region OnGotFocus
		/// <summary>
		/// Invoked when the control gets the input focus.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			// Since we are showing the focus of the active tab differently
			// depending on the focus state of the control, we must dirty
			// the cache of the tab when the focus changes
			//
			this.InvalidateActiveTab();
			
			base.OnGotFocus (e);
		}
		#endregion //OnGotFocus

		#region OnLeave
		/// <summary>
		/// Invoked when the control is no longer the active control.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLeave(EventArgs e)
		{
			// Since we are showing the focus of the active tab differently
			// depending on the focus state of the control, we must dirty
			// the cache of the tab when the focus changes
			//
			this.InvalidateActiveTab();

            base.OnLeave (e);


        }
		#endregion //OnLeave

		#region OnLostFocus
		/// <summary>
		/// Invoked when the control loses the input focus.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// Since we are showing the focus of the active tab differently
			// depending on the focus state of the control, we must dirty
			// the cache of the tab when the focus changes
			//
			this.InvalidateActiveTab();
			
			base.OnLostFocus (e);
		}
		#endregion //OnLostFocus

        #region OnMouseEnterElement

        /// <summary>
        /// Called when the mouse enters an element.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseEnterElement(UIElementEventArgs e)
        {
            // CanFireEvent blocks re-entry; the in-progress count is lowered on both the normal
            // and the exception path, so a throwing handler does not block later events.
            if ( !this.EventManager.CanFireEvent( UltraTabControlEventId.MouseEnterElement ) )
                return;

            this.EventManager.IncrementInProgress( UltraTabControlEventId.MouseEnterElement );
            try
            {
				base.OnMouseEnterElement(e);
            }
            catch (Exception)
            {
                this.EventManager.DecrementInProgress( UltraTabControlEventId.MouseEnterElement );
                throw;
            }
            this.EventManager.DecrementInProgress( UltraTabControlEventId.MouseEnterElement );
        }

        #endregion //OnMouseEnterElement

        #region OnMouseLeaveElement

        /// <summary>
        /// Called when the mouse leaves an element.
        /// </summary>
        /// <param name="e">The event arguments. Using <see cref="UIElement.Element"/> property of the argument parameter you can access the <see cref="UIElement"/> intance being left.</param>
        protected override void OnMouseLeaveElement(UIElementEventArgs e)
        {
            if ( !this.EventManager.CanFireEvent( UltraTabControlEventId.MouseLeaveElement ) )
                return;

            this.EventManager.IncrementInProgress( UltraTabControlEventId.MouseLeaveElement );
            try
            {
				base.OnMouseLeaveElement(e);
            }
            catch (Exception)
            {
                this.EventManager.DecrementInProgress( UltraTabControlEventId.MouseLeaveElement );
                throw;
            }
            this.EventManager.DecrementInProgress( UltraTabControlEventId.MouseLeaveElement );
        }		
		#endregion //OnMouseLeaveElement

		#region OnPaint
		/// <summary>
		/// Draws the element.
		/// </summary>
        /// <param name="e">The PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The first real paint finishes the setup that could not run while the control was
			// updating; firstDraw is cleared first so this block runs once even if later steps
			// cause another paint.
			if (this.firstDraw && !this.IsUpdating)
			{
				this.firstDraw = false;
				
				this.PerformDelayedInitialize();

				// Only UltraTabStripControl can be bound, so the cast is only reached when IsBound
				// is true.
				if (this.IsBound)
					((UltraTabStripControl)this).VerifyBindingManagerInitialized();

				this.PositionTabPages();

				// When the control is first drawn, reparent the shared controls so that
				// they show in the viewable part of the tab control. Save off the
				// currently active control and after reparenting, set the active
				// control again via ReactivateControlIfVisible.
				//
				Control oldActiveControl = this.GetActiveControl();
				this.ReparentSharedControls();
				if ( null != oldActiveControl )
					this.ReactivateControlIfVisible( oldActiveControl );
			}

			base.OnPaint (e);
		}
        #endregion //OnPaint

        #region OnPropertyChanged
		/// <summary>
		/// Invoked when a control's property is changed.
		/// </summary>
        /// <param name="e">A PropertyChangedEventArgs that contains the event data.</param>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			base.OnPropertyChanged (e);

	        StyleUtils.DirtyCachedPropertyVals( this );

			// Property changes that arrive before the handle exists only dirty the cached style
			// values; the layout is done later by OnCreateControl or the first paint.
			if (this.Created)
			{
				bool forceLayout = false;

				// The switch only handles this control's own property ids, and only once a tab
				// manager exists to dirty.
				if (this.tabManager != null && e.ChangeInfo.PropId is UltraTabControlPropertyId)
				{

                    UltraTabControlPropertyId propId = (UltraTabControlPropertyId)e.ChangeInfo.PropId;

					switch (propId)
					{
						case UltraTabControlPropertyId.BackColor:
							this.SyncBackColor();
							break;
						case UltraTabControlPropertyId.HotTrackAppearance:
						case UltraTabControlPropertyId.HotTrackSelectedAppearance:
						case UltraTabControlPropertyId.KeyActionMappings:
						case UltraTabControlPropertyId.LeftRightButtonStyle:
                        case UltraTabControlPropertyId.SelectedTabAppearance:
                        case UltraTabControlPropertyId.BackgroundImage:
                        case UltraTabControlPropertyId.BackgroundImageAlpha:
                        case UltraTabControlPropertyId.BackgroundImageLayout:
							// These properties change only how tabs are drawn, so the tab manager
							// is dirtied without forcing the tab pages to be laid out again.
							this.tabManager.Dirty(false, false, true);
							break;

						case UltraTabControlPropertyId.TabStyle:
						case UltraTabControlPropertyId.TabOrientation:
						case UltraTabControlPropertyId.MaximizedTabView:
						case UltraTabControlPropertyId.BorderStyleTabPage:
						case UltraTabControlPropertyId.SharedControlsPageVisible:
						case UltraTabControlPropertyId.ScrollButtonStyle:
							// These change the size of the tab area or the borders, so the tab
							// pages must be laid out again even if the size has not changed.
							forceLayout = true;
							this.tabManager.Dirty(false, false, true);
							break;

						case UltraTabControlPropertyId.TabPageMargins:
						case UltraTabControlPropertyId.SharedControls:
						case UltraTabControlPropertyId.ScrollButtonAppearance:
						case UltraTabControlPropertyId.TabListButtonAppearance:
						case UltraTabControlPropertyId.ClientAreaAppearance:
						case UltraTabControlPropertyId.BorderStyle:
							forceLayout = true;
							this.tabManager.Dirty(false, false, true);
							break;

						case UltraTabControlPropertyId.Appearance:
                        case UltraTabControlPropertyId.CloseButtonAppearance:
                        case UltraTabControlPropertyId.HotTrackCloseButtonAppearance:
                        case UltraTabControlPropertyId.PressedCloseButtonAppearance:
                        case UltraTabControlPropertyId.NewTabButtonAppearance:
                        case UltraTabControlPropertyId.HotTrackNewTabButtonAppearance:
                        case UltraTabControlPropertyId.PressedNewTabButtonAppearance:
						case UltraTabControlPropertyId.TabHeaderAreaAppearance:
						case UltraTabControlPropertyId.TabAppearance:
						case UltraTabControlPropertyId.MinimumFontSize:
                        case UltraTabControlPropertyId.Appearances:
							forceLayout = true;
							this.tabManager.Dirty(false, false, true);
							break;

                        case UltraTabControlPropertyId.TabSpacing:
						case UltraTabControlPropertyId.TabMargins:
						case UltraTabControlPropertyId.TabPadding:
                        case UltraTabControlPropertyId.SeparatorClosedMargins:
                        case UltraTabControlPropertyId.SeparatorHotTrackedMargins:
                        case UltraTabControlPropertyId.SeparatorSelectedMargins:
                        case UltraTabControlPropertyId.SeparatorUnselectedMargins:
                        case UltraTabControlPropertyId.TabIndentPerLevel:
                        case UltraTabControlPropertyId.TabIndeterminateProgressStyle:
                        case UltraTabControlPropertyId.TabProgressIndicatorSize:
                        case UltraTabControlPropertyId.TabProgressBarLocation:
						// Spacing, margins, padding and similar values change the tab sizes, so
						// only the tab measurements are dirtied and the normal layout pass
						// follows.
						this.tabManager.Dirty(true, false, false);
						break;

						case UltraTabControlPropertyId.AllowTabMoving:
                        case UltraTabControlPropertyId.AllowTabClosing:
						this.tabManager.Dirty(true, false, false);
						break;

						case UltraTabControlPropertyId.WizardNavigationButtonStyle:
						case UltraTabControlPropertyId.WizardTabClickBehavior:
						case UltraTabControlPropertyId.WizardButtonPosition:
						// Wizard button settings go in the middle flag of Dirty, unlike every
						// other group.
						this.tabManager.Dirty(false, true, false);
						break;

                        case UltraTabControlPropertyId.NewTabButtonStyle:
							this.tabManager.Dirty(true, false, false);
							break;

                        case UltraTabControlPropertyId.UseFlatMode:
							this.tabManager.Dirty( false, false, true );
                            break; 
					}
				}

				// Child elements are always dirtied, even for property ids not in the switch, so
				// every change gets a repaint.
				this.mainElement.DirtyChildElements(true);

                if (forceLayout)
                    this.PositionTabPages(false, this.Initialized);
                else
					this.PositionTabPages();

				// The page is only invalidated after the first paint; before that the first paint
				// lays out and draws everything.
				if (!this.firstDraw)
				{
                    UltraTab activeTab = this.SelectedTab;
					// With no selected tab or no page for it, the shared controls page is what is
					// showing, so that page is invalidated.
					if (null != activeTab && null != activeTab.TabPage)
						activeTab.TabPage.Invalidate();
                    else if ( null != this.sharedControlsPage )
                        this.sharedControlsPage.Invalidate();
				}
			}
		}
        #endregion //OnPropertyChanged

        #region OnResize
        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Resizes during ScaleControl are skipped; the layout is redone after scaling so the
            // pages are not laid out at each step.
            if (!this.isScaling && this.Created)
            {
                this.PositionTabPages();
                this.SetTabPageRegion();
            }
        }
        #endregion //OnResize

        #region OnSubObjectPropChanged
		/// <summary>
		/// Called when a tracked subobject is changed.		
		/// </summary>
		/// <param name="propChangeInfo">An object containing the details about the property change.</param>
		protected void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			if (this.Created)
			{
                bool forceLayout = false;

                UltraTabControlPropertyId propId;
    
				// In a collection editor a tab can be disposed while still marked active, so an
				// active tab that no longer belongs to this control is replaced by the selected
				// tab.
				if (propChangeInfo.Source == this.tabs)
				{
					// if we're in a collection editor, the tabs
					// can be disposed but can still be marked
					// as selected.
					//
                    if (this.activeTab != null && this.activeTab.TabControl != this)
						this.activeTab = this.SelectedTab;

					propId = UltraTabControlPropertyId.Tabs;
				}
				else if (propChangeInfo.Source == this.sharedControls)
				{
					propId = UltraTabControlPropertyId.SharedControls;
				}
                else if (propChangeInfo.Source == this.appearances)
                {
                    propId = UltraTabControlPropertyId.Appearances;
                }
                else if (propChangeInfo.Source == this.tabPageMargins)
				{
					propId = UltraTabControlPropertyId.TabPageMargins;
				}
                else if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
				{
					propId = UltraTabControlPropertyId.Appearance;
					// Only a font change alters the preferred tab sizes, so only FontData asks for
					// a full layout; other appearance properties just repaint.
					if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData)
						forceLayout = true;
				}
				else if (this.HasHotTrackAppearance && propChangeInfo.Source == this.hotTrackAppearanceHolder.RootAppearance)
				{
					propId = UltraTabControlPropertyId.HotTrackAppearance;
					if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData)
						forceLayout = true;
				}
				else if (this.HasHotTrackSelectedAppearance && propChangeInfo.Source == this.hotTrackSelectedAppearanceHolder.RootAppearance)
				{
					propId = UltraTabControlPropertyId.HotTrackSelectedAppearance;
					if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData)
						forceLayout = true;
				}
                else if (this.HasTabHeaderAreaAppearance && this.tabHeaderAreaAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.TabHeaderAreaAppearance;
                }
                else if (this.HasScrollButtonAppearance && this.scrollButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.ScrollButtonAppearance;
                }
                else if (this.HasTabListButtonAppearance && this.tabListButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.TabListButtonAppearance;
                }
                else if (this.HasScrollTrackAppearance && this.scrollTrackAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.ScrollTrackAppearance;
                }
                else if (this.HasSelectedTabAppearance && this.selectedTabAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.SelectedTabAppearance;
                    if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData)
						forceLayout = true;
                }
                else if (this.HasActiveTabAppearance && this.activeTabAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.ActiveTabAppearance;
                    if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData)
						forceLayout = true;
                }
				else if (this.HasClientAreaAppearance && this.clientAreaAppearanceHolder.RootAppearance == propChangeInfo.Source)
				{
					propId = UltraTabControlPropertyId.ClientAreaAppearance;
				}
                else if (this.HasCloseButtonAppearance && null != this.closeButtonAppearanceHolder && this.closeButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.CloseButtonAppearance;
                }
                else if (this.HasHotTrackCloseButtonAppearance && null != this.hotTrackCloseButtonAppearanceHolder && this.hotTrackCloseButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.HotTrackCloseButtonAppearance;
                }
                else if (this.HasPressedCloseButtonAppearance && null != this.pressedCloseButtonAppearanceHolder && this.pressedCloseButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.PressedCloseButtonAppearance;
                }
                else if (this.HasNewTabButtonAppearance && null != this.newTabButtonAppearanceHolder && this.newTabButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.NewTabButtonAppearance;
                }
                else if (this.HasPressedNewTabButtonAppearance && null != this.pressedNewTabButtonAppearanceHolder && this.pressedNewTabButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.PressedNewTabButtonAppearance;
                }
                else if (this.HasHotTrackNewTabButtonAppearance && null != this.hotTrackNewTabButtonAppearanceHolder && this.hotTrackNewTabButtonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    propId = UltraTabControlPropertyId.HotTrackNewTabButtonAppearance;
                }
                else if ( this.HasNotificationBadgeSettings && propChangeInfo.Source == this.notificationBadgeSettings )
                {
                    propId = UltraTabControlPropertyId.NotificationBadgeSettings;
                }
				else
				{
					// A change from an object this control does not track is ignored and sends no
					// property change notice.
					return;
				}

				// Only a font change requires the preferred sizes of the
				// tabs to be dirtied.
				//
				if ( forceLayout )
					this.InternalFontChanged();

				// The notice is sent after the font handling, so OnPropertyChanged sees tab sizes
				// that are already dirtied.
				this.NotifyPropChange(propId, propChangeInfo);
			}
		}
        #endregion //OnSubObjectPropChanged

		#region ProcessDialogKey
		/// <summary>
		/// Processes a dialog key.
		/// </summary>
		/// <param name="keyData">The key to process.</param>
		/// <returns>True if the key was processed by the control; otherwise, false.</returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
            // When this control is not focused, let the main element handle
            // Ctrl+Tab and Ctrl+Shift+Tab instead of having them select the
            // next or previous control.
            //
            if ( !this.Focused )
            {
                if ( keyData == ( Keys.Control | Keys.Tab ) )
                {
                    KeyEventArgs e = new KeyEventArgs( keyData );

                    if ( null != this.ControlUIElement )
                    {
                        this.ControlUIElement.ProcessKeyDown( e );

                        return e.Handled;
                    }
                }
                else if ( keyData == ( Keys.Control | Keys.Shift | Keys.Tab ) )
                {
                    KeyEventArgs e = new KeyEventArgs( keyData );

                    if ( null != this.ControlUIElement )
                    {
                        this.ControlUIElement.ProcessKeyDown( e );

                        return e.Handled;
                    }
                }
            }

			return base.ProcessDialogKey(keyData);
		}
		#endregion //ProcessDialogKey

        #region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic character.
        /// </summary>
        /// <param name="charCode">Character input</param>
        /// <returns>True if the character was processed as a mnemonic by the control; otherwise, false.</returns>
        protected override bool ProcessMnemonic(char charCode) 
        {
            // Mnemonics are ignored when turned off, or when the control is disabled or hidden, so
            // a hidden tab control does not take key presses from the form.
            if (!this.UseMnemonicsResolved || !this.Enabled || !this.Visible)
                return false;

            if (tabs == null || tabs.Count < 1)
                return false;

            return ProcessMnemonicHelper(charCode, this.SelectedTab, null);              
        }

        /// <summary>
        /// Searches the visible tabs for a mnemonic match, starting after startAfterTab and going
        /// round to the start. With 5 visible tabs and the selected one at index 3, it checks 4,
        /// then 0 to 3, and the second pass stops at the selected tab.
        /// </summary>
        private bool ProcessMnemonicHelper(char charCode, UltraTab startAfterTab, UltraTab stopAtTab)
        {
            VisibleTabsCollection visibleTabs = this.VisibleTabs;
            int startIndex = 0;
            int endIndex = visibleTabs.Count;

            if (startAfterTab != null)
            {
                startIndex = startAfterTab.VisibleIndex + 1;

                // If the start tab is the last one, the search begins at index 0 and the second
                // pass is not needed.
                if (startIndex >= endIndex)
                {
                    startAfterTab = null;
                    startIndex = 0;
                }
            }

            for (int i = startIndex; i < endIndex; i++)
            {
                UltraTab tab = visibleTabs[i];

                if (tab.EnabledResolved && tab.VisibleResolved && tab.IsMnemonic(charCode))
                {
					// Used new SelectedTab property so eventing would occur within code encapsulated by this object.
					this.SelectedTab = tab;

					// Only give the control focus if the tab really became selected
					// and the control does not have focus yet.
					//
					if ( this.SelectedTab == tab )
						if ( null != this.TabProvider && this.TabProvider.ShowFocus && !this.Focused )
						{
							this.InternalSetFocus();
						}

					// A matching tab ends the search with true even if the selection was
					// cancelled, so the key is still treated as used.
					return true;
                }
                else if (stopAtTab == tab)
                    break;
            }

            // The second pass stops at the start tab, so each visible tab is checked at most once
            // and the call never repeats more than one level.
            if (startAfterTab != null)
                return this.ProcessMnemonicHelper(charCode, null, startAfterTab);
            else
                return false;
        }

        #endregion //ProcessMnemonic	
    
		#region ScaleControl
		/// <summary>
		/// Scales the specified region of the control.
		/// </summary>
		/// <param name="factor">The factor by which to scale the control. </param>
		/// <param name="specified">A bitwise combination of the BoundsSpecified values. </param>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// The flag is only cleared when the base call returns normally; if it throws,
			// isScaling stays true and OnResize keeps skipping layout.
			this.isScaling = true;
			base.ScaleControl (factor, specified);
			this.isScaling = false;
		}
		#endregion //ScaleControl            

        #region Site

		/// <summary>
		/// Returns the primary site location of the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting the site to null will cause the control to unhook from the ComponentChangeService.</p>
		/// </remarks>
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				// Unhooking comes before the site is cleared, since the change service is found
				// through the current site.
				if ( null == value )
					this.UnhookComponentChangeService();

				base.Site = value;

				if ( null != value && value.DesignMode )
				{
					// When the control is added after the designer has finished loading,
					// finish the setup asynchronously on the root container control.
					// 
					IDesignerHost host = value.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
					// Components[0] is taken as the root component; the rest of the setup is
					// posted to it with BeginInvoke so it runs after the designer has finished
					// adding this control.
					if ( null != host && !host.Loading && null != host.Container && host.Container.Components.Count > 0 )
					{
						ContainerControl containerControl = host.Container.Components[ 0 ] as ContainerControl;
						if ( null != containerControl )
						{
							containerControl.BeginInvoke( new System.Windows.Forms.MethodInvoker( this.OnTabControlAddedAfterLoad ) );						
						}
					}
				}
			}
		}
        #endregion //Site

        #region Text
		/// <summary>
		/// Gets or sets the text displayed during tooltips
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text
		{
			get	{ return base.Text; }
			set { base.Text = value; }
		}
        #endregion //Text	
    
        #endregion // Base Class Overrides

		#region ActiveTab

		/// <summary>
		/// Returns a reference to the UltraTab that is currently active, or sets the active tab.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTab ActiveTab
		{
			get
			{
                if (this.activeTab == null)
                    return this.SelectedTab;

				return this.activeTab;
			}
			set
			{
				// Read the old value through the ActiveTab getter, not the field, so a null field
				// falls back to SelectedTab and setting the selected tab while the field is null
				// counts as no change.
				UltraTab oldActiveTab = this.ActiveTab; 
				
				if (oldActiveTab != value)
				{
					// Container validation runs only when moving from one tab to another; clearing
					// the active tab or setting the first one skips it, and a failed validation
					// leaves the active tab unchanged with no events raised.
					if (oldActiveTab != null && value != null)
					{
						if (!this.InternalValidateContainer())
							return;
					}

					ActiveTabChangingEventArgs args = new ActiveTabChangingEventArgs(value);
					this.RaiseEvent(UltraTabControlEventId.ActiveTabChanging, args);

					// Always set the active tab if the bound tab strip is processing
					// a position change.
					//
					bool changeActiveTab = true;
                    
					// A bound tab strip that is handling a position change must follow the new
					// position, so a cancel from ActiveTabChanging is ignored in that case and the
					// change goes ahead.
					if ( this.IsBound )
					{
						UltraTabStripControl tabStrip = this as UltraTabStripControl;
						if ( null != tabStrip && tabStrip.InPositionChanged )
							changeActiveTab = false;
					}				

					// Returning here means ActiveTabChanged is never raised for a cancelled
					// change, so handlers only see changes that took effect.
					if ( args.Cancel && changeActiveTab )
						return;

					// The field is set before the tab items are dirtied, so the redraw of both
					// tabs already sees the new active tab.
					this.activeTab = value;

					// Before initialization the tab manager has nothing laid out to dirty, so only
					// the field is stored and the redraw is left to the later layout.
					if (this.Initialized)
					{
						if (oldActiveTab != null)
							this.TabManager.DirtyTabItem(oldActiveTab, true, false, false);

						if (this.activeTab != null)
						{
							// If the active tab is not visible then don't dirty it.
							// Instead make it visible which will dirty it.
							if (this.activeTab.IsInView)
								this.TabManager.DirtyTabItem(this.activeTab, true, false, false);
							else
								this.activeTab.EnsureTabInView();
						}

					}

                    // Accessibility clients get the visible index of the new tab, or -1 when no
                    // tab is active.
                    if (this.activeTab != null)
                    {
                        this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, this.ActiveTab.VisibleIndex);
                    }
                    else
                    {
                        this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, -1);
                    }

					// The changed event carries both the new and the previous tab, and it is
					// raised last, after the redraw and accessibility notices.
					this.RaiseEvent(UltraTabControlEventId.ActiveTabChanged, new ActiveTabChangedEventArgs(value, oldActiveTab));
				}
			}
		}

		#endregion //ActiveTab

        #region ActiveTabAppearance

		/// <summary>
		/// Determines the appearance of the active tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is ignored when the tab style is set to ClassicFixedForeTabs or SoftFixedForeTabs.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraTabControlBase_P_ActiveTabAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ActiveTabAppearance
		{
			get
			{
				if ( this.activeTabAppearanceHolder == null )
				{
					this.activeTabAppearanceHolder = new AppearanceHolder();
					this.activeTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
                
                AppearancesCollection appsCollection = this.Appearances;
                // With no assigned appearance, the getter links a collection other than the
                // default one, so a read alone does not create a stored appearance.
                if ( ! this.HasActiveTabAppearance )
                    appsCollection = this.GetNonDefaultAppearanceCollection( appsCollection );
				activeTabAppearanceHolder.Collection = appsCollection;

				return this.activeTabAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.activeTabAppearanceHolder == null || !this.activeTabAppearanceHolder.HasAppearance ||
					value != this.activeTabAppearanceHolder.Appearance )
				{
					if ( this.activeTabAppearanceHolder == null )
					{
						this.activeTabAppearanceHolder = new AppearanceHolder();
						this.activeTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					// Don't set the collection here first because it will result in AppearancePropChanged
					// notification. When we add a subobject appearance (that is when PermitSubObjectCollections
					// flag is enabled), to a collection, AppearancePropChanged is propagated to the owner.
					// We don't want appearance prop changed notification for new appearances that we replace
					// the old ones with. We should only get notification when we modify the appearances.
					// 
					this.activeTabAppearanceHolder.Appearance = value;
					// The collection is set only after the new appearance, so replacing it sends
					// no change notice; only later edits to the appearance do.
					this.activeTabAppearanceHolder.Appearance.PermitSubObjectCollections = true;
					this.activeTabAppearanceHolder.Collection = this.Appearances;

					this.NotifyPropChange(UltraTabControlPropertyId.ActiveTabAppearance);
                    // Update the stored appearance data.
                    // 
                    this.InternalNotifyAppearanceChange( );
				}
			}
		}

		// The collection an unassigned active tab appearance is read from: a collection of its own, so that reading the
		// property does not add an appearance to the control's Appearances.
		private AppearancesCollection GetNonDefaultAppearanceCollection( AppearancesCollection appearances )
		{
			if ( this.nonDefaultAppearances == null )
				this.nonDefaultAppearances = new AppearancesCollection( this );

			return this.nonDefaultAppearances;
		}

		private AppearancesCollection nonDefaultAppearances;

		// Measures the tabs again with an assigned appearance.
		private void InternalNotifyAppearanceChange( )
		{
			if ( this.tabManager != null )
				this.tabManager.Dirty( true, false, true );
		}
        
		/// <summary>
		/// Returns whether an appearance has been assigned to the active tab.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActiveTabAppearance
		{
			get
			{
				return null != this.activeTabAppearanceHolder ? this.activeTabAppearanceHolder.HasAppearance : false;
			}
		}

        /// <summary>
        /// ActiveTabAppearanceProperty's Shoud-Serialize method.
        /// </summary>
        /// <returns>True if tab appearance should be serailized, otherwise False.</returns>
        protected bool ShouldSerializeActiveTabAppearance()
        {
            if ( this.HasActiveTabAppearance )
                return this.activeTabAppearanceHolder.ShouldSerialize();
            
            return false;
        }
		
        /// <summary>
		/// ActiveTabAppearance property reset
		/// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetActiveTabAppearance()
		{
			if ( this.HasActiveTabAppearance )
			{
				this.activeTabAppearanceHolder.Reset();
                this.NotifyPropChange( UltraTabControlPropertyId.ActiveTabAppearance );
			}
		}
        #endregion //ActiveTabAppearance

        #region AllowTabClosing
        /// <summary>
        /// Determines if the close button is displayed that allows the user to close tabs.
        /// <seealso cref="AllowTabMoving"/>
        /// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_AllowTabClosing")]
		[LocalizedCategory("LC_Behavior")]
        public bool AllowTabClosing
        {
            get
            {
                return this.allowTabClosing;
            }

            set
            {
                if (this.allowTabClosing != value)
                {   
                    this.allowTabClosing = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.AllowTabClosing);
                }
            }
        }

		/// <summary>
		/// Returns whether the AllowTabClosing property should be persisted.
		/// </summary>
		/// <returns>True if tab closing is not allowed; otherwise, false.</returns>
		public bool ShouldSerializeAllowTabClosing()
		{
			// The default for AllowTabClosing is true, so the value is saved only when it is
			// false.
			return !this.allowTabClosing;
		}

        /// <summary>
        /// AllowTabClosing property reset
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAllowTabClosing()
        {
            this.AllowTabClosing = true;
        }
        #endregion //AllowTabClosing

		#region AllowTabMoving

		/// <summary>
        /// Determines if users are allowed to move a tab to a new position by dragging it with the mouse.
        /// <seealso cref="AllowTabClosing"/>
        /// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_AllowTabMoving")]
		[LocalizedCategory("LC_Behavior")]
        public bool AllowTabMoving
		{
			get { return this.allowTabMoving; }
			set 
			{ 
                if (value != this.allowTabMoving)
                {
                    this.allowTabMoving = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.AllowTabMoving);
                }
			}
		}

        /// <summary>
        /// Returns whether AllowTabMoving property should persisted.
        /// </summary>
        /// <returns>True if tab moving is allowed; otherwise, false.</returns>
        protected bool ShouldSerializeAllowTabMoving()
        {
            // Unlike AllowTabClosing, this value is saved only when true, which makes false the
            // default here.
            return this.allowTabMoving;
        }
		#endregion //AllowTabMoving
    }

    #endregion // UltraTabControlBase
}
