/*
 * Forms the shared core of an abstract tab control. It holds the control's settings, bridges the
 * tab manager's notifications to public events, and handles designer initialization. Handlers that
 * take TabManager event args wrap or pass on their data and call RaiseEvent. RaiseEvent checks the
 * event manager and then dispatches to the virtual On* methods, which look up subscribers in the
 * control's Events list under the same keys that the public event accessors use. When the
 * selection changes, ActiveTab is set before the selection is allowed to change, and the page swap
 * runs with redraw suspended. The tab order can be saved and loaded as SOAP XML through an object
 * streamer.
 */
using System;
using System.ComponentModel;

using System.Drawing;

using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// A control that displays pages where each page is associated with a tab.
    /// </summary>
    [Designer("Infragistics.Win.UltraWinTabControl.Design.UltraTabControlBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [DesignerSerializer("Infragistics.Win.UltraWinTabControl.TabControlCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public abstract partial class UltraTabControlBase
        : UltraControlBase, IImageListProvider, ISupportInitialize
        , INotificationBadgeSettingsOwner
    {
        #region Constant Variables

        /// <summary>
        /// Default values for the matching fields below. The same constants seed those fields'
        /// initializers, so changing one here changes a new control's starting state.
        /// </summary>
        private const int DefaultMaxVisibleTabRows = 3;
        private const int DefaultMinTabWidth = 40;
        private const int DefaultTabsPerRow = 3;
        private const int DefaultAutoSelectDelay = 250;

        private const NavigationStyle DefaultNavigationStyle 
            = NavigationStyle.Default;
        private const MultiRowSelectionStyle DefaultMultiRowSelectionStyle 
            = MultiRowSelectionStyle.DefaultForStyle;
        private const ScaleImage DefaultScaleImages 
            = ScaleImage.Always;
        private const TabScrollButtons DefaultScrollButtons 
            = TabScrollButtons.Automatic;
        private const UIElementButtonStyle DefaultScrollButtonStyle 
            = UIElementButtonStyle.Default;
        private const ScrollArrowStyle DefaultScrollArrowStyle 
            = ScrollArrowStyle.Default;
        private const ScrollButtonTypes DefaultScrollButtonTypes 
            = ScrollButtonTypes.Default;
        private const UIElementButtonStyle DefaultTabButtonStyle 
            = UIElementButtonStyle.Default;
        private const TabLayoutStyle DefaultTabLayoutStyle 
            = TabLayoutStyle.SingleRowAutoSize;
        private const TabOrientation DefaultTabOrientation 
            = TabOrientation.Default;
        private const TextOrientation DefaultTextOrientation 
            = TextOrientation.Default;

        internal const int X_of_X_LiteralHeight = 15;

        internal const int TabPageNumberUIElementHeight = 15;
        internal const int TabPageNumberUIElementWidth = 84;

        internal const int WizardButtonUIElementWidth = 15;

        #endregion Constant Variables

        #region private members

        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit, while a designer or serializer is
        /// setting properties in bulk.
        /// </summary>
        private bool initializing;
        private bool convertingInboxTab;

        /// <summary>
        /// Starts true for every new instance.
        /// </summary>
        private bool firstDraw = true;
        private System.Drawing.Image[] cachedImages = new System.Drawing.Image[4];
        private System.IO.Stream[] cachedImageStreams = new System.IO.Stream[4];

        private Control sharedControlBeingReparented = null;

        /// <summary>
        /// Starts at DefaultAutoSelectDelay (250). No unit is fixed here; the code that reads this
        /// value decides how it is used.
        /// </summary>
        private int autoSelectDelay = DefaultAutoSelectDelay;
        private AppearancesCollection appearances;
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder tabHeaderAreaAppearanceHolder;
        private AppearanceHolder hotTrackAppearanceHolder;
        private AppearanceHolder selectedTabAppearanceHolder;
        private AppearanceHolder activeTabAppearanceHolder;
        private AppearanceHolder clientAreaAppearanceHolder;
        private AppearanceHolder scrollButtonAppearanceHolder;
        private AppearanceHolder scrollTrackAppearanceHolder;
        private AppearanceHolder tabListButtonAppearanceHolder;
        private bool allowTabMoving = false;
        private bool autoSelect = false;
        private UltraTabControlEventManager eventManager;

        private string pageNumberFormatString = null;

        private Size imageSize = DefaultImageSize;
        private Color imageTransparentColor = Color.Transparent;
        private int minTabWidth = DefaultMinTabWidth;
        private int maxVisibleTabRows = DefaultMaxVisibleTabRows;
        private int tabsPerRow = DefaultTabsPerRow;
        private ScaleImage scaleImages = DefaultScaleImages;
        private TabScrollButtons scrollButtons = DefaultScrollButtons;
        /// <summary>
        /// Starts at ScrollButtonTypes.Default, which is the same value held by the
        /// DefaultScrollButtonTypes constant.
        /// </summary>
        private ScrollButtonTypes scrollButtonTypes = ScrollButtonTypes.Default;
        private bool showToolTips = true;
        /// <summary>
        /// DefaultableInteger.Default stands for "not set" here, so a resolved value is chosen
        /// elsewhere rather than a fixed number being stored.
        /// </summary>
        private DefaultableInteger spaceBeforeTabs = DefaultableInteger.Default;
        private DefaultableInteger spaceAfterTabs = DefaultableInteger.Default;
        private Size tabPadding = DefaultTabPadding;
        /// <summary>
        /// Size.Empty (0 by 0) is the unset state of the tab size.
        /// </summary>
        private Size tabSize = Size.Empty;
        /// <summary>
        /// Starts true, and BeginInit sets it back to true. A fresh load therefore always begins
        /// with delayed initialization outstanding.
        /// </summary>
        private bool delayedInitializePending = true;
        private Color backColorInternal = Color.Empty;

        private DefaultableInteger interRowSpacing;
        private DefaultableInteger interTabSpacing;
        private System.Windows.Forms.ImageList imageList;
        private UltraTabControlKeyActionMappingsCollection keyActionMappings;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        private int maxTabWidth = 0;
        private int scrollTrackExtent;
        private NavigationStyle navigationStyle;
        private MultiRowSelectionStyle multiRowSelectionStyle;
        private UIElementButtonStyle scrollButtonStyle;
        private ScrollArrowStyle scrollArrowStyle;

        private UltraTab initialSelectedTab;
        /// <summary>
        /// Cleared in BeginInit so that a value left over from an earlier load is not carried into
        /// the next one.
        /// </summary>
        private UltraTab persistedSelectedTab;
        /// <summary>
        /// OnManagerSelectedTabItemChanged writes this field directly when the selection changes,
        /// instead of going through the ActiveTab property.
        /// </summary>
        private UltraTab activeTab;

        private SharedControlsCollection sharedControls;
        private UltraTabSharedControlsPage sharedControlsPage;
        private bool showButtonSeparators = false;
        private DefaultableBoolean showPartialTabs = DefaultableBoolean.Default;
        private DefaultableBoolean showTabListButton = DefaultableBoolean.Default;
        private UltraTabControlStyle style;
        private UIElementButtonStyle tabButtonStyle;
        private TabLayoutStyle tabLayoutStyle;

        private TabOrientation tabOrientation;
        private Margins tabPageMargins = null;
        private UltraTabsCollection tabs;
        private VisibleTabsCollectionWrapper visibleTabsWrapper;

        private TextOrientation textOrientation;

        /// <summary>
        /// Root UI element of the control. The constructor creates it, and the selection-changed
        /// handler dirties its child elements so the tab layout is rebuilt.
        /// </summary>
        private UltraTabControlUIElement mainElement;
        private DefaultableBoolean useHotTracking = DefaultableBoolean.Default;
        private DefaultableBoolean useMnemonics = DefaultableBoolean.Default;

        private TabManager tabManager = null;

        private TabControlTabProvider tabProvider = null;

        private DesignTimeVerbsHolder designTimeVerbs = null;

        private string defaultTabText = null;
        private int designTimeLiteralFontHeight;
        private Font designTimeLiteralFont = null;

        private bool hookedIntoComponentChangeService = false;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

        /// <summary>
        /// Names the OptimizedDoubleBuffer style. The constructor explicitly turns that style off
        /// for this control.
        /// </summary>
        internal const ControlStyles DoubleBufferControlStyle
            = System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer;

        private ViewStyle viewStyle;

        private bool isScaling;
        #endregion

        #region New Tab Button Private Vars
        /// AppearanceHolder for NewTab button appearance
        AppearanceHolder newTabButtonAppearanceHolder;
        
        /// AppearanceHolder for pressed NewTab button appearance
        AppearanceHolder pressedNewTabButtonAppearanceHolder;
        
        /// AppearanceHolder for hot tracked NewTab button appearance
        AppearanceHolder hotTrackNewTabButtonAppearanceHolder;
        #endregion New Tab Button Private Vars

        #region TabCloseButton Private Vars
        /// <summary>
        /// Tab closing is on by default, and allowTabClosing starts from this value.
        /// </summary>
        private const bool DefaultAllowTabClosing = true;

        private bool allowTabClosing = DefaultAllowTabClosing;

        /// AppearanceHolder for Close button appearance
        AppearanceHolder closeButtonAppearanceHolder;

        /// TabCloseButton location.
        private TabCloseButtonLocation closeButtonLocation;
        
        /// AppearanceHolder for hot tracked close button appearance
        AppearanceHolder hotTrackCloseButtonAppearanceHolder;

        /// AppearanceHolder for pressed close button appearance
        AppearanceHolder pressedCloseButtonAppearanceHolder;

        /// Alignment of tabclose button
        private TabCloseButtonAlignment tabCloseButtonAlignment;
        
        /// Button visibility.
        private TabCloseButtonVisibility tabCloseButtonVisibility;

        #endregion TabCloseButton private Vars

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool delayedInitializePerformed = false;

        /// <summary>
        /// Set in design mode by BeginInit through the DesignModeBeginInitCalled property.
        /// </summary>
        private bool designModeBeginInitCalled;

        #region NewTabButton Private Vars

        /// NewTabButtonLocation
        private NewTabButtonLocation newTabButtonLocation;
        
        /// Show new tab button even when no tabs are visible.
        private bool showNewTabButtonWithoutTabs;
        
        #endregion NewTabButton Private Vars

        #region HotTrackSelected Private Vars
        /// <summary>
        /// Private AppearanceHolder for AppearanceData describing the properties of the currently selected tab header when hot tracking (mouse hovering) over
        /// </summary>
        private AppearanceHolder hotTrackSelectedAppearanceHolder = null;
        #endregion HotTrackSelected Private Vars

        private NotificationBadgeSettings notificationBadgeSettings;

        #region Constructor

        /// <summary>
        /// Builds the main element first, then sets the window styles. The control paints
        /// everything itself during WM_PAINT, repaints on resize, and has double buffering off. It
        /// reports standard clicks and double clicks, accepts a transparent back color, and acts as
        /// a container for its tab pages.
        /// </summary>
        internal UltraTabControlBase()
        {
            this.mainElement = new UltraTabControlUIElement( this );

            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            this.SetStyle( ControlStyles.UserPaint, true );
            this.SetStyle( ControlStyles.ResizeRedraw, true );
            // Switched off explicitly, so a maintainer turning on buffering must change this line
            // rather than rely on a default.
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
            this.SetStyle( ControlStyles.StandardClick, true );
            this.SetStyle( ControlStyles.StandardDoubleClick, true );
            // Without this style, WinForms rejects a BackColor that has an alpha value below 255.
            this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
            this.SetStyle( ControlStyles.ContainerControl, true );
        }

        #endregion // Constructor

        #region Private Methods

        #region LoadFromXml/SaveAsXml

        /// <summary>
        /// Builds a fresh formatter for each save or load, so no formatter state is shared between
        /// calls.
        /// </summary>
        private static System.Runtime.Serialization.IFormatter CreateSoapFormatter( )
        {
            SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter( );
            // Simple assembly style writes and matches assembly names without full version
            // information. XML saved by one build of the library can then still be read by another
            // build.
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            return formatter;
        }

        /// <summary>
        /// Checks for null before creating anything, then hands the stream and a new SOAP formatter
        /// to LoadHelper.
        /// </summary>
        private void LoadFromXml( System.IO.Stream stream )
        {
            if ( stream == null )
                throw new System.ArgumentNullException( SR.GetString( "LE_V2_Exception_7" ), SR.GetString( "LE_V2_Exception_8" ) );

            System.Runtime.Serialization.IFormatter formatter = CreateSoapFormatter( );

            LoadHelper( stream, formatter );
        }

        /// <summary>
        /// Loads the Tabs and their order from the specified xml file that was saved to a file using the 
        /// SaveTabOrderAsXml method.
        /// </summary>
        /// <param name="stream"></param>
        public void LoadTabOrderFromXml( System.IO.Stream stream )
        {
            // This is the public counterpart of SaveTabOrderAsXml. Both go through formatters
            // built by CreateSoapFormatter, so they agree on the assembly name style.
            this.LoadFromXml( stream );            
        }

        /// <summary>
        /// Writes a single object graph: the streamer returned by CreateObjectStreamer is the root
        /// that the SOAP formatter serializes into the stream.
        /// </summary>
        private void SaveAsXml( System.IO.Stream stream )
        {
            // Same argument check as LoadFromXml. A null stream fails here before the streamer is
            // built.
            if ( stream == null )
                throw new System.ArgumentNullException( SR.GetString( "LE_V2_Exception_7" ), SR.GetString( "LE_V2_Exception_8" ) );

            System.Runtime.Serialization.IFormatter formatter = CreateSoapFormatter( );
            
            // The streamer is built for each call, so each save captures the tabs as they are at
            // that moment.
            Infragistics.Shared.Serialization.ObjectStreamer streamer = this.CreateObjectStreamer( );

            formatter.Serialize( stream, streamer );
        }

        /// <summary>
        /// Saved Tabs and their order to the specified xml file
        /// </summary>
        public void SaveTabOrderAsXml( System.IO.Stream stream )
        {
            this.SaveAsXml( stream );
        }

        // The tab order holds only the library's own streamer and tab serializers, so a type of
        // any other assembly is refused.
        private class TabOrderBinder : Serialization.Binder
        {
            public override Type BindToType( string assemblyName, string typeName )
            {
                // The base binder resolves the assembly and type names first. Its result is then
                // checked before being handed back to the formatter.
                Type type = base.BindToType( assemblyName, typeName );

                // A null result is refused as well as a type from another assembly. If this
                // override returned null, the formatter would fall back to its own type lookup, so
                // either case throws InvalidCastException instead.
                if ( type == null || type.Assembly != typeof( UltraTabVisibleOrderSerializer ).Assembly )
                    throw new InvalidCastException( SR.GetString( "LE_V2_Exception_9" ) );

                return type;
            }
        }

        #endregion // LoadFromXml/SaveAsXml
        
        #region Event Handlers

        /// <summary>
        /// Raises the notification event and fires any external event handlers attached to it.
        /// </summary>
        /// <param name="id">The identifier of the event to raise.</param>
        /// <param name="e">An instance of EventArgs class that contains the event data.</param>
        internal void RaiseEvent(  UltraTabControlEventId id, EventArgs e )
        {
            // If the event manager does not allow this id right now, nothing is dispatched and the
            // in-progress count is left untouched.
            if ( false == this.EventManager.CanFireEvent( id ) )
                return;

            // An id cast from an integer outside the enum is dropped silently. The count is never
            // incremented for such an id, so it cannot become unbalanced.
            if ( false == System.Enum.IsDefined( typeof( UltraTabControlEventId ), id ) )
                return;

            // Paired with the DecrementInProgress call in the finally block. The count comes back
            // down even when a handler throws.
            this.EventManager.IncrementInProgress( id );

            try
            {
                // Each case casts e with "as", so arguments of the wrong type become null. For
                // example, raising SelectedTabChanged with a plain EventArgs passes null to
                // OnSelectedTabChanged, which throws ArgumentException. An id that has no case
                // here does nothing, but it is still counted in and out.
                switch ( id )
                {
                    case UltraTabControlEventId.MouseEnterElement:
                        // Calls the base class version directly, so an override of
                        // OnMouseEnterElement in this class or a subclass is not reached through
                        // this path.
                        base.OnMouseEnterElement( e as UIElementEventArgs );
                        break;

                    case UltraTabControlEventId.MouseLeaveElement:
                        base.OnMouseLeaveElement( e as UIElementEventArgs );
                        break;

                    case UltraTabControlEventId.SelectedTabChanging:
                        this.OnSelectedTabChanging( e as SelectedTabChangingEventArgs );
                        break;

                    case UltraTabControlEventId.SelectedTabChanged:
                        this.OnSelectedTabChanged( e as SelectedTabChangedEventArgs );
                        break;

                    // Only the tab strip variant has a TabDataInitialized event. For any other
                    // subclass this id is counted but nothing is dispatched.
                    case UltraTabControlEventId.TabDataInitialized:
                        if ( this is UltraTabStripControl )
                            ((UltraTabStripControl)this).RaiseTabDataInitialized( e as TabDataInitializedEventArgs );
                        break;

                    case UltraTabControlEventId.TabMoving:
                        this.OnTabMoving( e as TabMovingEventArgs );
                        break;

                    case UltraTabControlEventId.TabMoved:
                        this.OnTabMoved( e as TabMovedEventArgs );
                        break;

                    case UltraTabControlEventId.TabPageResized:
                        this.OnTabPageResized( e as TabPageResizedEventArgs );
                        break;

                    case UltraTabControlEventId.TabScrolling:
                        this.OnTabScrolling( e as TabScrollingEventArgs );
                        break;

                    case UltraTabControlEventId.TabScrolled:
                        this.OnTabScrolled( e as TabScrolledEventArgs );
                        break;

                    case UltraTabControlEventId.PerformingAction:
                        this.OnPerformingAction( e as PerformingActionEventArgs );
                        break;
                    case UltraTabControlEventId.PerformedAction:
                        this.OnPerformedAction( e as PerformedActionEventArgs );
                        break;
					case UltraTabControlEventId.ActiveTabChanging:
						this.OnActiveTabChanging( e as ActiveTabChangingEventArgs );
						break;
					case UltraTabControlEventId.ActiveTabChanged:
						this.OnActiveTabChanged( e as ActiveTabChangedEventArgs );
						break;
					case UltraTabControlEventId.TabClosing:
						this.OnTabClosing( e as TabClosingEventArgs );
						break;
					case UltraTabControlEventId.TabClosed:
						this.OnTabClosed( e as TabClosedEventArgs );
						break;
                    case UltraTabControlEventId.BeforeNewTabButtonClicked:
                        this.OnBeforeNewTabButtonClicked(e as System.ComponentModel.CancelEventArgs);
                        break;
                    case UltraTabControlEventId.AfterNewTabButtonClicked:
                        this.OnAfterNewTabButtonClicked(e as TabEventArgs);
                        break;

                }
            }
            finally
            {
                // Runs on normal return and on exceptions, keeping the in-progress count balanced
                // for the next CanFireEvent check.
                this.EventManager.DecrementInProgress( id );
            }
        }


		/// <summary>
		/// Raises the ActiveTabChanging event which occurs before the active tab changes.
		/// </summary>
		protected virtual void OnActiveTabChanging( ActiveTabChangingEventArgs e )
		{
			// A null argument is rejected even when no one is subscribed. Any event id raised with
			// the wrong argument type therefore surfaces as an exception rather than passing
			// unnoticed.
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // Reads the combined delegate stored by the ActiveTabChanging accessors under the same
            // static key. The lookup yields null when no handler has been added.
            ActiveTabChangingEventHandler eventDelegate = (ActiveTabChangingEventHandler)this.Events[ UltraTabControlBase.EVENT_ACTIVETABCHANGING ];
			if ( null != eventDelegate )
			{
				eventDelegate( this, e );
			}
		}

		/// <summary>
		/// Raises the ActiveTabChanged event which occurs after the active tab has changed.
		/// </summary>
		protected virtual void OnActiveTabChanged( ActiveTabChangedEventArgs e )
		{
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            ActiveTabChangedEventHandler eventDelegate = (ActiveTabChangedEventHandler)this.Events[ UltraTabControlBase.EVENT_ACTIVETABCHANGED ];
			if ( null != eventDelegate )
			{
				eventDelegate( this, e );
			}
		}

		/// <summary>
		/// Raises the PerformingAction event which occurs before an action is performed.
		/// </summary>
		protected virtual void OnPerformingAction( PerformingActionEventArgs e )
		{
			// Same null rule as the other raise methods. Callers must always supply a
			// PerformingActionEventArgs instance.
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            PerformingActionEventHandler eventDelegate = (PerformingActionEventHandler)this.Events[ UltraTabControlBase.EVENT_PERFORMINGACTION ];
			if ( null != eventDelegate )
			{
				eventDelegate( this, e );
			}
		}

		/// <summary>
		/// Raises the PerformedAction event which occurs after an action is performed.
		/// </summary>
		protected virtual void OnPerformedAction( PerformedActionEventArgs e )
		{
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // Looked up at raise time rather than cached, so handlers added or removed between
            // raises are honored.
            PerformedActionEventHandler eventDelegate = (PerformedActionEventHandler)this.Events[ UltraTabControlBase.EVENT_PERFORMEDACTION ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the SelectedTabChanging event which occurs before the selected tab changes.
        /// </summary>
        protected virtual void OnSelectedTabChanging( SelectedTabChangingEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // Handlers receive the same args object that OnManagerSelectedTabItemChanging created.
            // Setting Cancel here is what that method reads back afterwards.
            SelectedTabChangingEventHandler eventDelegate = 
                (SelectedTabChangingEventHandler)this.Events[ UltraTabControlBase.EVENT_SELECTEDTABCHANGING ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the SelectedTabChanged event which occurs after the selected tab has changed.
        /// </summary>
        protected virtual void OnSelectedTabChanged( SelectedTabChangedEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // Reached only from OnManagerSelectedTabItemChanged, and only outside design mode,
            // because the args are built only there.
            SelectedTabChangedEventHandler eventDelegate = 
                (SelectedTabChangedEventHandler)this.Events[ UltraTabControlBase.EVENT_SELECTEDTABCHANGED ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

		/// <summary>
		/// Raises the TabClosing event which occurs before a tab is closed.
		/// </summary>
		protected virtual void OnTabClosing( TabClosingEventArgs e )
		{
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // The TabClosing args may carry a handler's decision back to whoever raised the event,
            // since the same instance is passed through.
            TabClosingEventHandler eventDelegate = (TabClosingEventHandler)this.Events[ UltraTabControlBase.EVENT_TABCLOSING ];
			if ( null != eventDelegate )
			{
				eventDelegate( this, e );
			}
		}

		/// <summary>
		/// Raises the TabClosed event which occurs after a tab is closed.
		/// </summary>
		protected virtual void OnTabClosed( TabClosedEventArgs e )
		{
			if ( null == e )
				throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            TabClosedEventHandler eventDelegate = (TabClosedEventHandler)this.Events[ UltraTabControlBase.EVENT_TABCLOSED ];
			if ( null != eventDelegate )
			{
				eventDelegate( this, e );
			}
		}

        /// <summary>
        /// Raises the TabMoving event which occurs before an tab is moved.
        /// </summary>
        protected virtual void OnTabMoving( TabMovingEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // Handlers get the TabMovingEventArgs built in OnManagerTabItemMoving. Its Cancel
            // value is copied back to the manager afterwards.
            TabMovingEventHandler eventDelegate = (TabMovingEventHandler)this.Events[ UltraTabControlBase.EVENT_TABMOVING ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the TabMoved event which occurs after an tab is moved.
        /// </summary>
        protected virtual void OnTabMoved( TabMovedEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            TabMovedEventHandler eventDelegate = (TabMovedEventHandler)this.Events[ UltraTabControlBase.EVENT_TABMOVED ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the TabPageResized event.
        /// </summary>
        protected virtual void OnTabPageResized( TabPageResizedEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // TabPageResized is dispatched through RaiseEvent like the other events, so it obeys
            // the same CanFireEvent gate and in-progress count.
            TabPageResizedEventHandler eventDelegate = (TabPageResizedEventHandler)this.Events[ UltraTabControlBase.EVENT_TABPAGERESIZED ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the TabScrolling event which occurs before tabs are scrolled.
        /// </summary>
        protected virtual void OnTabScrolling( TabScrollingEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            // The args instance here is the one the tab manager supplied, passed through
            // unchanged. A handler's changes to it are visible to the manager.
            TabScrollingEventHandler eventDelegate = (TabScrollingEventHandler)this.Events[ UltraTabControlBase.EVENT_TABSCROLLING ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        /// <summary>
        /// Raises the TabScrolled event which occurs after tabs are scrolled.
        /// </summary>
        protected virtual void OnTabScrolled( TabScrolledEventArgs e )
        {
            if ( null == e )
                throw new System.ArgumentException( (Infragistics.Shared.SR.GetString("LE_V2_Exception_3")) );

            TabScrolledEventHandler eventDelegate = (TabScrolledEventHandler)this.Events[ UltraTabControlBase.EVENT_TABSCROLLED ];
            if ( null != eventDelegate ) 
            {
                eventDelegate( this, e );
            }
        }

        #region NewTabButton Click Notifications
        /// <summary>
        /// Raises the BeforeNewTabButonClicked event.
        /// </summary>
        protected virtual void OnBeforeNewTabButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            if (null == e)
                throw new System.ArgumentException((Infragistics.Shared.SR.GetString("LE_V2_Exception_3")));

            // The CancelEventArgs came from the manager's own BeforeTabAdded notification. A
            // handler that sets Cancel changes the object the manager holds.
            BeforeNewTabButtonClickedEventHandler eventDelegate = (BeforeNewTabButtonClickedEventHandler)this.Events[UltraTabControlBase.EVENT_BEFORENEWTABBUTTONCLICKED];
            if (null != eventDelegate)
            {
                eventDelegate(this, e);
            }
        }

        /// <summary>
        /// Raises the AfternewTabButonClicked event.
        /// </summary>
        protected virtual void OnAfterNewTabButtonClicked(TabEventArgs e)
        {
            if (null == e)
                throw new System.ArgumentException((Infragistics.Shared.SR.GetString("LE_V2_Exception_3")));

            // Raised with the manager's TabEventArgs as they are. No new args object is created
            // for this event.
            AfterNewTabButtonClickedEventHandler eventDelegate = (AfterNewTabButtonClickedEventHandler)this.Events[UltraTabControlBase.EVENT_AFTERNEWTABBUTTONCLICKED];
            if (null != eventDelegate)
            {
                eventDelegate(this, e);
            }
        }
        #endregion NewTabButton Click Notifications

        #region Tab Manager

        #region Event Handling

        /// <summary>
        /// Decides whether the manager may go ahead with a selection. The active tab is updated
        /// first, then SelectedTabChanging is raised, and the handler's Cancel is folded into
        /// e.Cancel according to the bound-strip rule below.
        /// </summary>
        private void OnManagerSelectedTabItemChanging( object sender, TabManager.SelectedTabItemChangingEventArgs e )
        {
            // When a tab is going to become active, set the ActiveTab property before raising the Changing or Changed events.
            if (e.TabItem != null)
            {
                // Runs before any Changing event, so subscribers to SelectedTabChanging already
                // see the new tab as ActiveTab.
                this.ActiveTab = e.TabItem as UltraTab;

                // If the ActiveTab setter did not take the new tab, the selection is refused too.
                // A null TabItem skips this whole step.
                if (this.ActiveTab != e.TabItem)
                {
                    e.Cancel = true;
                    return;
                }
            }

			// Despite its name, this flag never stops the event from being raised. It only decides
			// whether a cancel is allowed to count.
			bool raiseChangingEvent = true;
			// While a bound tab strip is syncing its selection inside PositionChanged, cancels are
			// ignored so the selection can follow the data position.
			if ( this.IsBound )
			{
				UltraTabStripControl tabStrip = this as UltraTabStripControl;
				if ( null != tabStrip && tabStrip.InPositionChanged )
					raiseChangingEvent = false;
			}

			// Selecting the tab that is already selected is normally cancelled as a no-op. During
			// a bound strip's position sync it is let through instead, and no Changing event is
			// raised in either case.
			if ( this.GetSelectedTab( false ) == e.TabItem )
			{
				e.Cancel = raiseChangingEvent;
				return;
			}

			// A null TabItem (clearing the selection) still raises SelectedTabChanging, with a
			// null new tab.
			SelectedTabChangingEventArgs eChanging = new SelectedTabChangingEventArgs( e.TabItem as UltraTab );
            this.RaiseEvent( UltraTabControlEventId.SelectedTabChanging, eChanging);

			// Worked case: on a bound strip inside PositionChanged, a handler that sets Cancel
			// gives true && false = false, so the selection still proceeds. In all other cases the
			// handler's Cancel decides.
			e.Cancel = eChanging.Cancel && raiseChangingEvent;
        }

        /// <summary>
        /// Carries out a completed selection change. It resizes and swaps the tab pages with redraw
        /// suspended, moves the shared controls to the new tab, and then in the finally block
        /// restores painting, refocuses and raises SelectedTabChanged. The finally block runs even
        /// if a step fails, so redraw is never left switched off.
        /// </summary>
        private void OnManagerSelectedTabItemChanged( object sender, TabManager.SelectedTabItemChangedEventArgs e )
        {
            UltraTab previousSelectedTab = e.PreviousSelectedTabItem as UltraTab;
            UltraTabPageControl oldTabPage = null;
            UltraTabPageControl newTabPage = null;
            SelectedTabChangedEventArgs eSelChanged = null;

            // Captured before any page is hidden, so focus can be given back to the same control
            // once the new page is showing.
            Control activeControl = this.GetActiveControl();

            try
            {
                UltraTab tmpTab = e.TabItem as UltraTab;
                // The field is assigned directly here. The ActiveTab property was already set
                // during the Changing step.
                this.activeTab = tmpTab;

                Rectangle clientRect;

                // Read once and reused for every page resized below, so the shared page, the old
                // page and the new page all receive the same bounds.
                clientRect = this.TabPageRect;

                this.ResizeTabPage(this.sharedControlsPage, clientRect);

                // A tab strip has no per-tab pages, so it only syncs its data position when bound.
                // The page handling in the else branch applies to the other subclasses.
                if (this is UltraTabStripControl)
                {
                    if (this.IsBound)
                    {
                        UltraTabStripControl tabStrip = this as UltraTabStripControl;
                        if (null != tabStrip)
                            tabStrip.SyncPositionWithSelectedTab();
                    }
                }
                else
                {
				    // Redraw is suspended on the control and on both pages before any resize or
				    // reparenting, so the intermediate layouts are not painted.
				    SetRedraw( false, this );

				    if ( previousSelectedTab != null )
					    oldTabPage = previousSelectedTab.TabPage;

				    if ( tmpTab != null )
					    newTabPage = tmpTab.TabPage;

				    if ( oldTabPage != null )
					    SetRedraw( false, oldTabPage );
				    if ( newTabPage != null )
					    SetRedraw( false, newTabPage );

				    // The old page is resized as well, so both pages have matching bounds when
				    // visibility is swapped below.
				    if ( previousSelectedTab != null )
                        this.ResizeTabPage(previousSelectedTab.TabPage, clientRect);

                    if (tmpTab != null)
                        this.ResizeTabPage(tmpTab.TabPage, clientRect);

                    // Cleared before reparenting so the old page no longer counts as holding the
                    // shared controls once they move to the new selection.
                    if (oldTabPage != null)
                        oldTabPage.HasReparentedSharedControls = false;

				    this.ReparentSharedControlsToTab( this.SelectedTab, previousSelectedTab );
                }

                if (!this.DesignMode)
                {
                    // The new page is shown before the old one is hidden, so at no step of the
                    // swap is neither page visible. In design mode visibility is not touched here.
                    if (newTabPage != null)
                        newTabPage.Visible = true;

                    // On a tab strip, the single shared page takes its Enabled state from the
                    // newly selected tab.
                    if (this is UltraTabStripControl && tmpTab != null)
                        this.SharedControlsPage.Enabled = tmpTab.Enabled;

                    if (oldTabPage != null)
                        oldTabPage.Visible = false;

					// The changed args exist only outside design mode. The SelectedTabChanged
					// event therefore never fires while designing.
					eSelChanged = new SelectedTabChangedEventArgs( e.TabItem as UltraTab, e.PreviousSelectedTabItem as UltraTab );
                }
            }
            finally
            {
				// Marks the element tree dirty whether or not the try block completed, so the tab
				// area is laid out again on the next paint.
				this.mainElement.DirtyChildElements( true );

                if (! (this is UltraTabStripControl) )
                {
                    // In design mode the old page stays visible, so its redraw must be turned back
                    // on. At run time it is hidden and is left alone.
                    if (this.DesignMode && null != oldTabPage)
                        this.SetRedraw( true, oldTabPage );

                    this.SetRedraw( true, this );

                    // At run time the shared controls page is visible only when no tab page is
                    // selected. When a page exists, it is hidden.
                    if ( this.sharedControlsPage != null && ! this.DesignMode )
                        this.sharedControlsPage.Visible = (newTabPage == null);

                    // Redraw is turned back on for whichever page now fills the client area: the
                    // new page, or otherwise the shared controls page.
                    if (newTabPage != null)
                        this.SetRedraw(true, newTabPage);
                    else if (this.SharedControlsPage != null)
                        this.SetRedraw(true, this.SharedControlsPage);
                }

				if ( eSelChanged != null )
				{
					// Focus is given back only when a new page exists. On a tab strip newTabPage
					// stays null, so this step is skipped there even though the event is raised.
					if ( null != activeControl && null != newTabPage )
						ReactivateControlIfVisible( activeControl );

					this.RaiseEvent( UltraTabControlEventId.SelectedTabChanged, eSelChanged );
				}

				// SetTabPageRegion is deferred with BeginInvoke so it runs after this handler
				// unwinds. BeginInvoke needs a window handle, so the call is skipped before the
				// handle exists.
				if ( this.IsHandleCreated )
					this.BeginInvoke( new MethodInvoker( this.SetTabPageRegion ) );

				// Reports the new selection to accessibility clients, using -1 when no tab is
				// selected and otherwise the tab's visible index.
				AccessibilityNotifyClientsInternal( AccessibleEvents.Selection, null == this.SelectedTab ? -1 : this.SelectedTab.VisibleIndex );
            }
        }

        private void OnManagerTabItemMoving( object sender, TabManager.TabItemMovingEventArgs e )
        {
            // Copies the manager's move data into the public args type, so handlers work with
            // UltraTab objects rather than the manager's tab items.
            TabMovingEventArgs ev = new TabMovingEventArgs( e.TabItem as UltraTab, e.RelativeTab as UltraTab, e.RelativePosition );

            this.RaiseEvent( UltraTabControlEventId.TabMoving, ev );

            // Copying Cancel back lets a TabMoving handler veto the drag.
            e.Cancel = ev.Cancel;
        }

        private void OnManagerTabItemMoved( object sender, TabManager.TabItemMovedEventArgs e )
        {
            if (this.DesignMode)
            {
                // In design mode the move is also applied to the tab itself and recorded inside a
                // designer transaction, so undo sees one step. At run time this block is skipped
                // and only TabMoved is raised.
                DesignerTransaction tran = null;

                try
                {
                    // The transaction may come back null, which is why both Commit and Cancel are
                    // guarded.
                    tran = this.CreateTransaction( SR.GetString( "MoveTabTransaction" ) );

                    // The designer is notified before Reposition changes the tab, so the change
                    // service can record the state before the edit.
                    this.NotifyDesignEnvironmentOfChange( );

                    ((UltraTab)e.TabItem).Reposition( e.RelativeTab as UltraTab, e.RelativePosition );

                    if ( tran != null )
                        tran.Commit( );
                }
                catch
                {
                    // The transaction is cancelled before the exception is rethrown, so a failed
                    // move leaves no half-committed designer change.
                    if ( tran != null )
                        tran.Cancel( );

                    throw;
                }
            }

            // Raised in both modes, after any design-time reposition has been committed.
            TabMovedEventArgs ev = new TabMovedEventArgs( e.TabItem as UltraTab, e.RelativeTab as UltraTab, e.RelativePosition );

            this.RaiseEvent( UltraTabControlEventId.TabMoved, ev );
        }

        private void OnManagerTabScrolling( object sender, TabScrollingEventArgs e )
        {
            // Passes the manager's args through unchanged. Whatever a handler sets on them reaches
            // the tab manager directly.
            this.RaiseEvent( UltraTabControlEventId.TabScrolling, e );
        }

        private void OnManagerTabScrolled( object sender, TabScrolledEventArgs e )
        {
            this.RaiseEvent( UltraTabControlEventId.TabScrolled, e );
        }

        #region NewTabButton Click Notifications

        private void OnManagerBeforeTabAdded(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each new-tab notification from the manager becomes the matching public event, with
            // the same args object.
            this.RaiseEvent(UltraTabControlEventId.BeforeNewTabButtonClicked, e);
        } 

        private void OnManagerAfterTabAdded(object sender, TabEventArgs e)
        {
            this.RaiseEvent(UltraTabControlEventId.AfterNewTabButtonClicked, e);
        }

        #endregion NewTabButton Click Notifications

        #endregion // Event Handling

        #endregion // Tab Manager		

        #endregion // Event Handlers

		#endregion // Private Methods

		#region Events

		/// <summary>
		/// Occurs before the active tab changes.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_ActiveTabChanging")]
		public event ActiveTabChangingEventHandler ActiveTabChanging
		{
			// The accessors store handlers in the control's Events list under static keys. The On*
			// raise methods read from that list with the same keys, so each key must stay
			// identical on both sides.
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_ACTIVETABCHANGING, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_ACTIVETABCHANGING, value ); }
		}

		/// <summary>
		/// Occurs after the active tab has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_ActiveTabChanged")]
		public event ActiveTabChangedEventHandler ActiveTabChanged
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_ACTIVETABCHANGED, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_ACTIVETABCHANGED, value ); }
		}

		/// <summary>
		/// Occurs before an action is performed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_PerformingAction")]
		public event PerformingActionEventHandler PerformingAction
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_PERFORMINGACTION, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_PERFORMINGACTION, value ); }
		}

		/// <summary>
		/// Occurs after an action is performed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_PerformedAction")]
		public event PerformedActionEventHandler PerformedAction
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_PERFORMEDACTION, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_PERFORMEDACTION, value ); }
		}

		/// <summary>
		/// Occurs before the selected tab changes.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_SelectedTabChanging")]
		public event SelectedTabChangingEventHandler SelectedTabChanging
		{
			// Handlers added here can cancel a selection through
			// SelectedTabChangingEventArgs.Cancel, subject to the bound-strip rule in
			// OnManagerSelectedTabItemChanging.
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_SELECTEDTABCHANGING, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_SELECTEDTABCHANGING, value ); }
		}

		/// <summary>
		/// Occurs after the selected tab has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_SelectedTabChanged")]
		public event SelectedTabChangedEventHandler SelectedTabChanged
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_SELECTEDTABCHANGED, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_SELECTEDTABCHANGED, value ); }
		}

		/// <summary>
		/// Occurs before a tab is closed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_TabClosing")]
		public event TabClosingEventHandler TabClosing
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_TABCLOSING, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_TABCLOSING, value ); }
		}

		/// <summary>
		/// Occurs after a tab is closed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_E_TabClosed")]
		public event TabClosedEventHandler TabClosed
		{
			add { this.Events.AddHandler( UltraTabControlBase.EVENT_TABCLOSED, value ); }
			remove { this.Events.RemoveHandler( UltraTabControlBase.EVENT_TABCLOSED, value ); }
		}

		#endregion // Events

		#region Public Methods

		#region ISupportInitialize interface methods

		#region BeginInit

		/// <summary>
		/// Starts a bulk property load. It sets the initializing flag, marks delayed initialization
		/// as pending, drops any persisted selected tab, flags design-mode loads, and then gives
		/// subclasses their OnBeginInit hook.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			// set the flag to indicate that BeginInit was called
			this.initializing = true;

			// Reset here so that a second BeginInit/EndInit cycle on the same control also
			// schedules its delayed setup.
			this.delayedInitializePending = true;
			this.persistedSelectedTab = null;

			if ( this.DesignMode )
			{
				// Recorded only in design mode. Run-time loads leave this flag as it was.
				DesignModeBeginInitCalled = true;
			}

			// Called last, after the base state is reset, so subclass code sees the cleared
			// fields.
			this.OnBeginInit();
		}

        #endregion //BeginInit

		#region EndInit

        /// <summary>
        /// Ends the bulk load. It clears the initializing flag first and, in design mode, hooks the
        /// change service and sets the margin serialization. It then queues delayed initialization,
        /// syncs the back color and calls OnEndInit. For a bound tab strip at run time with a
        /// handle, binding verification is queued after the delayed setup, so it runs later in the
        /// message queue.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            // set the flag to indicate that we're done initializing
            this.initializing = false;

			// Null for any subclass other than the tab strip. The binding check at the end of this
			// method runs only when this is non-null.
			UltraTabStripControl tabStripControl = this as UltraTabStripControl;

			// The component change service is hooked only at design time.
			if ( this.DesignMode )
				HookComponentChangeService( );

            // PerformDelayedInitialize is queued rather than called, so it runs after the rest of
            // EndInit and the form's other initialization code. Without a handle nothing is queued
            // here.
            if ( this.IsHandleCreated )
				this.BeginInvoke( new MethodInvoker( this.PerformDelayedInitialize ) );
			
			// In design mode set the tab page margins to force serialization
			//
			if ( this.DesignMode )
			{
				System.ComponentModel.InheritanceAttribute oAtt = Utilities.GetInheritanceAttribute( this );

				// True only when the control is inherited from a base form. Otherwise
				// serialization of the tab page margins is left off.
				this.TabPageMargins.ForceSerialization =
					oAtt != null && oAtt.InheritanceLevel == System.ComponentModel.InheritanceLevel.Inherited ? true : false;
			}

			// Runs after the design-mode steps and before OnEndInit, so subclass end-of-init code
			// sees the synced back color.
			this.SyncBackColor( );
			
			this.OnEndInit();

			// If this tab control is bound to a data source and we are not in design mode
			// then verify the binding manager.
			//
			if ( null != tabStripControl && ! this.DesignMode && this.IsBound && this.IsHandleCreated )
				tabStripControl.BeginInvoke( new MethodInvoker(tabStripControl.VerifyBindingManagerInitialized) );
        }

        #endregion //EndInit

		#endregion // ISupportInitialize interface methods

		#endregion // Public Methods

        #region IImageListProvider Members

        /// <summary>
        /// Returns the ImageList assigned to the control, or null when none has been set.
        /// </summary>
        ImageList IImageListProvider.ImageList
        {
            get { return this.imageList; }
        }

        #endregion
	}
}
