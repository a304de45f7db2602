/*
 * Defines the explorer bar control's state, saves and loads its layout as SOAP-formatted XML, sets
 * its painting styles and raises its group and item events. Saving closes any open navigation pane
 * flyout, re-parents container controls, wraps the control in an UltraExplorerBarStreamer and
 * serializes that wrapper. Loading builds a SoapFormatter and hands it with the stream to
 * LoadHelper; LoadComponentSettingsFromXml feeds the same path from the XML string kept in
 * Settings. Every event-raising method rejects null arguments, looks up its delegate in
 * EventsOptimized by an EVENT_ key and invokes it only when one is stored.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Configuration;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Integrated explorer-like interface.
    /// <p class="body">The UltraExplorerBar control is a multi-bar family of user interface (UI) components suitable for integrating Outlook-style UI into Windows applications. </p>
    /// <p class="body">In UltraExplorerBar, the explorer bar groups are referred to as UltraExplorerBarGroup objects. The smaller collections of tabs are called UltraExplorerBarItems. </p>
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider)),
	DefaultEvent("ItemClick"), 
	DefaultProperty("Groups"), 
	Designer("Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"), 
	DesignerSerializer("Infragistics.Win.UltraWinExplorerBar.ExplorerBarCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), 
	ToolboxBitmap(typeof(UltraExplorerBar), "ToolboxBitmaps.CLR2.UltraExplorerBar.png"),
	Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar")]
	[Infragistics.Shared.ComponentName("UltraExplorerBar")]
	public partial class UltraExplorerBar : UltraControlBase, IUltraLicensedComponent, IImageListProvider, ISupportInitialize, ICodeDomSerializableEX, ISelectionManager, IItemContainer, IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// The constructor passes this constant to SetStyle with false, so the control runs without
		/// WinForms optimized double buffering.
		/// </summary>
		private const ControlStyles DoubleBufferControlStyle = System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer;

		/// <summary>
		/// Holds the result of LicenseManager.Validate cast with "as"; it stays null if the
		/// returned license is of another type or if the constructor caught a
		/// FileNotFoundException.
		/// </summary>
		private Infragistics.Shared.UltraLicense license = null;

		private UltraExplorerBarUIElement controlUIElement;

		// Set to true in BeginInit and false in EndInit.
		//
		private bool isDeserializing = false;

		/// <summary>
		/// Set and cleared outside this part of the class; the shown code only declares it.
		/// </summary>
		private bool isInitializing = false;

		private DefaultableBoolean acceptsFocus;

		private UltraExplorerBarGroup		activeGroup;
		private UltraExplorerBarItem		activeItem;
		private AppearanceHolder			appearanceHolder;
        private AppearancesCollection		appearances;
		private UIElementBorderStyle		borderStyle;
		private UltraExplorerBarGroupsCollection		groups;
		private UltraExplorerBarGroupSettings	 groupSettings;
		private ImageList imageListSmall;
		private ImageList imageListLarge;
		private UltraExplorerBarItemSettings	itemSettings;
		private UltraExplorerBarKeyActionMappingsCollection keyActionMappings;
		private Margins     margins;
		private Margins     marginsResolved;

		private ScrollbarStyle		scrollbars;

		private UltraExplorerBarGroup		selectedGroup;
		private StateButtonCheckStyle	stateButtonCheckStyle;
		
		private UltraExplorerBarStyle		style;

		private DefaultableBoolean		useLargeGroupHeaderImages;

		private UltraExplorerBarViewStyle       viewStyle;
			
		/// <summary>
		/// Starts null; nothing here creates it.
		/// </summary>
		private UltraExplorerBarEventManager eventManager = null;

		private uint itemHeightVersion;

		private EmbeddableEditorBase defaultEmbeddableEditor = null;

		private Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBar;

		private ScrollEventHandler scrollHandler;

		private EventHandler scrollValueChangedHandler;

		private int  scrollPosition;

		private VisibleGroupsManager visibleGroupsManager;

		// Version flags for the item positioning and visible items caches.
		//
		private int itemPositionsVersion;
		private int visibleItemsVersion;
		private int activateableItemsVersion;

		private Metrics metrics;

		private System.Drawing.Image expansionButtonImage			= null;
		private System.Drawing.Image expansionButtonImageRotated	= null;
		private System.Drawing.Image defaultItemImageSmall			= null;
		private System.Drawing.Image defaultItemImageLarge			= null;
        // Streams from which the default item images are loaded.
		private System.IO.Stream defaultItemImageStreamSmall		= null;
		private System.IO.Stream defaultItemImageStreamLarge		= null;

		private bool isDisplayingDesignerDialog = false;

		private ContextMenuManager		contextMenuManager  = null;
		private bool allContainerControlsNeedRefresh = false;
		private bool ignoreContainerControlRemoval = false;

		private IGContextMenu groupHeaderContextMenu			= null;
		private IGContextMenu groupItemAreaContextMenu			= null;
		private IGContextMenu itemContextMenu					= null;
		private IGContextMenu otherContextMenu					= null;
        // Last group and item on which context menu was invoked.
		private UltraExplorerBarGroup	lastContextMenuGroup	= null;
		private UltraExplorerBarItem	lastContextMenuItem		= null;

		private ActivateableGroupsAndItemsArrayList activateableGroupsAndItems = null;

		private System.Drawing.Bitmap	animationImageBefore	= null;
		private System.Drawing.Bitmap	animationImageAfter		= null;
		private System.Drawing.Bitmap	animationImage			= null;
		private AnimationTypes			animationType;
		/// <summary>
		/// Timer resolves to System.Windows.Forms.Timer from the using list, so its Tick events run
		/// on the UI thread.
		/// </summary>
		private Timer					animationTimer			= null;
		private int						animationIntervalInitial;
		private int						animationIntervalFinal;
		private int						animationStepsInitial;
		private int						animationStepsTotal;
		private int						animationStepCurrent;
		private int						animationSlideUpOffset	= 0;
	
		private bool					animationPending		= false;
		private bool					animationScrollbarsValueChanged = false;
		private ScrollbarStyle			animationScrollbarsValueOriginal;
		private UltraExplorerBarGroup	animationGroup			= null;
		private int						animationLastGroupHeight = 0;
		private bool animationIgnoreNextPaint = false;

		private int itemSortVersion;

		private EmbeddableEditorOwnerBase editorOwner = null;

		private System.Windows.Forms.Keys lastEditorKeyDownKeyData;

		internal bool dontProcessOnLeaveEditor;
		internal object objectInEditMode;

		private Cursor dragCursor = null;
		private Cursor dragPlusCursor = null;

		internal bool isInDragOperation = false;

		private SelectionStrategySingle selectionStrategySingle;

		// Track objects that are getting dragged around.
		//
		internal object objectBeingDragged = null;
		private ItemDragDropInfo itemDragDropInfo = null;
		private GroupDragDropInfo groupDragDropInfo = null;

		// The group or the item to which a mouse down was last sent.
		// 
		private object lastGroupOrItemToReceiveMouseDown = null;

		private bool hasPainted = false;

		/// <summary>
		/// Also a WinForms timer, so its handlers run on the UI thread.
		/// </summary>
		private Timer dragHoverTimer;
		private Timer dragScrollTimer;
		private bool dummyContextMenuIsSet;
		private AppearanceHolder navigationSplitterAppearanceHolder;
		private AppearanceHolder navigationOverflowButtonAreaAppearanceHolder;
		private bool draggingSplitterBar;
		private bool useLargeNavigationOverflowButtonImages;
		private System.Drawing.Image defaultNavigationOverflowButtonImage;
		private System.Drawing.Image navigationOverflowQuickCustomizeImage;
		private IGContextMenu navigationOverflowAreaQuickCustomizeMenu;
		private IGContextMenu navigationContextMenu;
		private System.Drawing.Image showFewerButtonsImage;
		private System.Drawing.Image showMoreButtonsImage;
		private bool isQuickCustomizeButtonActive;
		private ScrollBarLook scrollBarLook;
		private UltraExplorerBarGroup lastNavigationContextMenuGroup;
		private bool isAnimationTickPaint;
		private bool needScrollBar;
		private AccessibleObject quickCustomizeButtonAccessibleObject;
		private AccessibleObject splitterBarAccessibleObject;
		private AccessibleObject scrollBarAccessibleObject;
		private DefaultableBoolean hadScrollbarBeforeAnimation;
		private AnimationStage animationStageAfter;
		private AnimationStage animationStageBefore;
		private System.Drawing.Image expansionIndicatorCollapsedImage;
		private System.Drawing.Image expansionIndicatorExpandedImage;
		private AutoScrollStyle autoScrollStyle;
		private ActiveControlInfo activeControlInfo;
		private bool saveSettings;
		private UltraExplorerBarApplicationSettings settings;
		private SaveSettingsFormat saveSettingsFormat;
		private UltraExplorerBarItem lastHotTrackItem;
		private ArrayList pendingVisibleControls;
		private bool isPainting;
		private System.IO.Stream[] navigationPaneExpansionButtonImageStreams;
		private System.Drawing.Bitmap[] navigationPaneExpansionButtonImages;
		private NavigationPaneExpansionManager navigationPaneExpansionManager;
		/// <summary>
		/// A WeakReference does not keep the item alive, so Target reads null once the item has
		/// been collected.
		/// </summary>
		private WeakReference lastItemToReceiveMouseDown;
		/// <summary>
		/// Same weak holding as the field above.
		/// </summary>
		private WeakReference secondTolastItemToReceiveMouseDown;
		private bool designModeBeginInitCalled;
		private int graphicsCacheCounter;
		private DefaultableBoolean gesturesEnabled;
		/// <summary>
		/// Nullable, so it can hold no point at all as well as a point.
		/// </summary>
		private Point? prevTouchPoint;
		private bool ignoreTouchMode;
		private System.Drawing.Image navigationOverflowQuickCustomizeImageRightToLeft;
		private Infragistics.Win.Notifications.NotificationBadgeSettings notificationBadgeSettings;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private bool freezeContextMenuChanged;

		private bool animationEnabled = true;
		/// <summary>
		/// Default speed is Medium.
		/// </summary>
		private AnimationSpeed animationSpeed = Infragistics.Win.UltraWinExplorerBar.AnimationSpeed.Medium;
		/// <summary>
		/// A single column by default.
		/// </summary>
		private int columnCount = 1;
		/// <summary>
		/// Default spacing values of 5 between columns and, below, 15 between groups.
		/// </summary>
		private int columnSpacing = 5;
		private int groupSpacing = 15;
		/// <summary>
		/// Default large image size is 32 by 32 and small is 16 by 16.
		/// </summary>
		private System.Drawing.Size imageSizeLarge = new System.Drawing.Size( 32, 32 );
		private System.Drawing.Size imageSizeSmall = new System.Drawing.Size( 16, 16 );
		/// <summary>
		/// Transparent is the default transparent color.
		/// </summary>
		private System.Drawing.Color imageTransparentColor = System.Drawing.Color.Transparent;
		/// <summary>
		/// Starts dirty, so the first use resolves the margins before marginsResolved is read.
		/// </summary>
		private bool marginsResolvedDirty = true;
		private bool showDefaultContextMenu = true;
		private bool resetScrollBarMetrics = true;
		/// <summary>
		/// Starts as Size.Empty with its dirty flag set to true, so the first read computes the
		/// size rather than using the empty cache.
		/// </summary>
		private System.Drawing.Size cachedGroupHeaderImageSize = System.Drawing.Size.Empty;
		private bool cachedGroupHeaderImageSizeDirty = true;
		private bool activateableGroupsAndItemsDirty = true;
		private System.Drawing.Rectangle animationRect = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Initial capacity of 3; a Stack grows past that as needed.
		/// </summary>
		private Stack animationQueuedExpandCollapseRequests = new Stack( 3 );
		/// <summary>
		/// Defaults to -1.
		/// </summary>
		private int navigationMaxGroupHeaders = -1;
		private int navigationCurrentGroupAreaMinHeight = DEFAULT_NAVIGATION_CURRENT_GROUP_AREA_MIN_HEIGHT;
		/// <summary>
		/// Same empty-cache and dirty-flag pairing as the group header image size.
		/// </summary>
		private System.Drawing.Size cachedNavigationOverflowButtonImageSize = System.Drawing.Size.Empty;
		private bool cachedNavigationOverflowButtonImageSizeDirty = true;
		private bool navigationAllowGroupReorder = true;
		private bool navigationCurrentGroupAreaHeaderVisible = true;
		private string settingsKey = "";
		private NavigationPaneExpansionMode navigationPaneExpansionMode = defaultNavigationPaneExpansionMode;
		private NavigationPaneExpandedState navigationPaneExpandedState = defaultNavigationPaneExpandedState;
		private int navigationPaneExpansionThreshold = defaultNavigationPaneExpansionThreshold;
		private System.Drawing.Size navigationPaneFlyoutMinimumSize = System.Drawing.Size.Empty;
		private System.Drawing.Size navigationPaneFlyoutMaximumSize = System.Drawing.Size.Empty;
		private System.Drawing.Size navigationPaneFlyoutSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Same empty-cache and dirty-flag pairing again.
		/// </summary>
		private System.Drawing.Size cachedNavigationQuickCustomizeButtonImageSize = System.Drawing.Size.Empty;
		private bool cachedNavigationQuickCustomizeButtonImageSizeDirty = true;
		private bool navigationOverflowButtonAreaVisible = true;

		#region Xml Load/Save

		private bool LoadComponentSettingsFromXml()
		{
			// Stays false on every path where the XML is missing or loading throws.
			bool loaded = false;
			// The layout is kept as one XML string in the settings object.
			string xmlData = this.Settings.XmlData;

			// A null or empty string skips loading and the method returns false.
			if ( xmlData != null && xmlData.Length != 0 )
			{
				// The using block disposes the memory stream when loading finishes or throws.
				using ( MemoryStream stream = new MemoryStream( ) )
				{
					// StreamWriter writes the characters into the memory stream as UTF-8 by
					// default.
					StreamWriter writer = new StreamWriter( stream );
					writer.Write( xmlData );
					// Flush pushes the buffered characters into the memory stream; without it the
					// stream could still be empty or partly written when read.
					writer.Flush( );
					// Rewinding to the start is needed because writing left the position at the
					// end, where the reader would find no data.
					stream.Position = 0;

					// Any exception from loading is caught and dropped, so the caller sees only
					// false and no error.
					try
					{
						this.LoadFromXml( stream );
						// Reached only when LoadFromXml returns without throwing.
						loaded = true;
					}
					catch
					{
					}
				}
			}

			// True only when a non-empty string was loaded without an exception.
			return loaded;
		}

		/// <summary>
		/// Loads the layout of the control from a stream containing XML.
		/// </summary>
		public void LoadFromXml( System.IO.Stream stream )
		{
			// Delegates to the helper that builds the SOAP formatter.
			this.LoadFromXmlHelper( stream );
		}

		/// <summary>
		/// Loads the layout of the control from an XML file.
		/// </summary>
		public void LoadFromXml( string filename )
		{
			// FileMode.Open throws if the file does not exist; the file is opened for reading
			// only.
			FileStream stream = new FileStream( filename, FileMode.Open, FileAccess.Read );
			// The finally block closes the file even when loading throws, and the exception still
			// reaches the caller.
			try
			{
				this.LoadFromXmlHelper( stream );
			}
			finally
			{
				stream.Close( );
			}
		}

		private void LoadFromXmlHelper( System.IO.Stream stream )
		{
			// The XML layout is read with a SoapFormatter from the .NET remoting serialization
			// library.
			SoapFormatter soapFormatter = new SoapFormatter( );
			// Simple assembly format resolves types by assembly name only, without an exact
			// version match.
			soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
			IFormatter formatter = soapFormatter;

			// The formatter is the only XML-specific choice; LoadHelper does the reading with it.
			this.LoadHelper( stream, formatter );
		}

		/// <summary>
		/// Saves the layout of the control as XML to a stream.
		/// </summary>
		public void SaveAsXml( System.IO.Stream stream )
		{
			// Delegates to the helper that builds the SOAP formatter and streamer.
			this.SaveAsXmlHelper( stream );
		}

		/// <summary>
		/// Saves the layout of the control as XML to a file.
		/// </summary>
		public void SaveAsXml( string filename )
		{
			// FileMode.Create makes a new file or truncates an existing one before writing.
			FileStream stream = new FileStream( filename, FileMode.Create, FileAccess.Write );
			// The finally block closes the file even when saving throws.
			try
			{
				this.SaveAsXmlHelper( stream );
			}
			finally
			{
				stream.Close( );
			}
		}

		private void SaveAsXmlHelper( System.IO.Stream stream )
		{
			// An open navigation pane flyout is closed first, so the layout is captured with the
			// flyout not showing.
			if ( this.IsNavigationPaneFlyoutVisible )
				this.CloseNavigationPaneFlyout( true );

			// Container controls are re-parented before the streamer captures the control's state.
			this.ParentAllContainerControls( );

			// The serialized object graph is rooted at this streamer, not at the control itself.
			UltraExplorerBarStreamer streamer = new UltraExplorerBarStreamer( this );
			// The Persistence context state tells ISerializable types that the data is being
			// written for storage.
			SoapFormatter formatter = new SoapFormatter( null, new StreamingContext( StreamingContextStates.Persistence ) );
			// Same simple assembly naming as when loading, so saved type names carry no version
			// requirement.
			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

			try
			{
				// Any exception from serializing is wrapped in an ApplicationException with a
				// localized message; the original is kept as the inner exception.
				formatter.Serialize( stream, streamer );
			}
			catch ( Exception exception )
			{
				throw new ApplicationException( Infragistics.Shared.SR.GetString("LE_V2_Exception_43"), exception );
			}
		}

		#endregion // Xml Load/Save

		#region UltraExplorerBar(shared code)

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraExplorerBar() : base()
		{
			// Load the license if it's there.
			//
			try { license = LicenseManager.Validate( typeof(UltraExplorerBar), this ) as UltraLicense; }
			catch ( System.IO.FileNotFoundException ) { }			

			// Set the control styles
			//
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			// With AllPaintingInWmPaint set above, UserPaint makes the control draw itself during
			// WM_PAINT and skip the separate background erase.
			this.SetStyle( ControlStyles.UserPaint, true );

			// ResizeRedraw invalidates the whole control on every resize, so layout is redrawn at
			// the new size.
			this.SetStyle( System.Windows.Forms.ControlStyles.ResizeRedraw, true );
			// Selectable lets the control take focus.
			this.SetStyle( System.Windows.Forms.ControlStyles.Selectable, true );

			// Double buffering is turned off through the constant declared at the top.
			this.SetStyle( DoubleBufferControlStyle, false );

			// StandardClick and StandardDoubleClick let the base Control raise Click and
			// DoubleClick itself.
			this.SetStyle( ControlStyles.StandardClick, true );
			this.SetStyle( ControlStyles.StandardDoubleClick, true );

			// ContainerControl marks the control as able to host child controls.
			this.SetStyle( ControlStyles.ContainerControl, true );
		}

		#endregion // UltraExplorerBar(shared code)

		#region OverRidden Event Raising methods (Designer Code)

		/// <summary>
		/// Raises the <see cref="ActiveGroupChanging"/> event.
		/// </summary>
		protected virtual void OnActiveGroupChanging( CancelableGroupEventArgs e )
		{
			// A null argument throws ArgumentException with a localized message, not
			// ArgumentNullException.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// The explicit cast throws InvalidCastException if the delegate stored under this key
			// is of another type, so the key and the delegate type must match the event's
			// accessors.
			ActiveGroupChangingEventHandler eh = (ActiveGroupChangingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ACTIVEGROUPCHANGING ];

			// With no subscriber the lookup yields null and raising the event does nothing.
			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ActiveGroupChanged"/> event.
		/// </summary>
		protected virtual void OnActiveGroupChanged( GroupEventArgs e )
		{
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Lookup under the changed-event key; its delegate type must match what is stored
			// there.
			ActiveGroupChangedEventHandler eh = (ActiveGroupChangedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ACTIVEGROUPCHANGED ];

			// Raised only when a handler is stored.
			if ( eh != null)
			{
				eh(this, e);
			}
		}
 
		/// <summary>
		/// Raises the <see cref="ActiveItemChanging"/> event.
		/// </summary>
		protected virtual void OnActiveItemChanging( CancelableItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// A multicast delegate calls its handlers in subscription order, each with this
			// control as sender.
			ActiveItemChangingEventHandler eh = (ActiveItemChangingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ACTIVEITEMCHANGING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ActiveItemChanged"/> event.
		/// </summary>
		protected virtual void OnActiveItemChanged( ItemEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// These methods are virtual, so an override that skips the base call stops the event
			// from reaching subscribers.
			ActiveItemChangedEventHandler eh = (ActiveItemChangedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ACTIVEITEMCHANGED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}
		
		/// <summary>
		/// Raises the <see cref="ContextMenuInitializing"/> event.
		/// </summary>
		protected virtual void OnContextMenuInitializing( CancelableContextMenuInitializingEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the context-menu initializing event.
			ContextMenuInitializingEventHandler eh = (ContextMenuInitializingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_CONTEXTMENUINITIALIZING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupAdding"/> event.
		/// </summary>
		protected virtual void OnGroupAdding( CancelableGroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group adding event.
			GroupAddingEventHandler eh = (GroupAddingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPADDING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupAdded"/> event.
		/// </summary>
		protected virtual void OnGroupAdded( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group added event.
			GroupAddedEventHandler eh = (GroupAddedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPADDED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupClick"/> event.
		/// </summary>
		protected virtual void OnGroupClick( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group click event.
			GroupClickEventHandler eh = (GroupClickEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPCLICK ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupCollapsing"/> event.
		/// </summary>
		protected virtual void OnGroupCollapsing( CancelableGroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group collapsing event.
			GroupCollapsingEventHandler eh = (GroupCollapsingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPCOLLAPSING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupCollapsed"/> event.
		/// </summary>
		protected virtual void OnGroupCollapsed( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group collapsed event.
			GroupCollapsedEventHandler eh = (GroupCollapsedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPCOLLAPSED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupDragging"/> event.
		/// </summary>
		protected virtual void OnGroupDragging( CancelableGroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group dragging event.
			GroupDraggingEventHandler eh = (GroupDraggingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPDRAGGING ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupDragOver"/> event.
		/// </summary>
		protected virtual void OnGroupDragOver( GroupDragOverEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group drag-over event.
			GroupDragOverEventHandler eh = (GroupDragOverEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPDRAGOVER ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupDropped"/> event.
		/// </summary>
		protected virtual void OnGroupDropped( GroupDroppedEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group dropped event.
			GroupDroppedEventHandler eh = (GroupDroppedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPDROPPED ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupEnteringEditMode"/> event.
		/// </summary>
		protected virtual void OnGroupEnteringEditMode( CancelableGroupEventArgs e )
		{
			// The localized lookup is applied twice here, so the first lookup's result becomes the
			// key of the second.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString(Infragistics.Shared.SR.GetString("LE_V2_Exception_24")) );

			// Keyed under the group entering-edit-mode event.
			GroupEnteringEditModeEventHandler eh = (GroupEnteringEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPENTERINGEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupEnteredEditMode"/> event.
		/// </summary>
		protected virtual void OnGroupEnteredEditMode( GroupEventArgs e )
		{
			// Same double localized lookup as the entering raiser.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString(Infragistics.Shared.SR.GetString("LE_V2_Exception_24")) );

			// Keyed under the group entered-edit-mode event.
			GroupEnteredEditModeEventHandler eh = (GroupEnteredEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPENTEREDEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupExitingEditMode"/> event.
		/// </summary>
		protected virtual void OnGroupExitingEditMode( CancelableGroupExitingEditModeEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group exiting-edit-mode event.
			GroupExitingEditModeEventHandler eh = (GroupExitingEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPEXITINGEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupExitedEditMode"/> event.
		/// </summary>
		protected virtual void OnGroupExitedEditMode( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group exited-edit-mode event.
			GroupExitedEditModeEventHandler eh = (GroupExitedEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPEXITEDEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupExpanding"/> event.
		/// </summary>
		protected virtual void OnGroupExpanding( CancelableGroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group expanding event.
			GroupExpandingEventHandler eh = (GroupExpandingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPEXPANDING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupExpanded"/> event.
		/// </summary>
		protected virtual void OnGroupExpanded( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group expanded event.
			GroupExpandedEventHandler eh = (GroupExpandedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPEXPANDED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupRemoving"/> event.
		/// </summary>
		protected virtual void OnGroupRemoving( CancelableGroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group removing event.
			GroupRemovingEventHandler eh = (GroupRemovingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPREMOVING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="GroupRemoved"/> event.
		/// </summary>
		protected virtual void OnGroupRemoved( GroupEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the group removed event.
			GroupRemovedEventHandler eh = (GroupRemovedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_GROUPREMOVED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}
		
		/// <summary>
		/// Raises the <see cref="ItemAdding"/> event.
		/// </summary>
		protected virtual void OnItemAdding( CancelableItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item adding event.
			ItemAddingEventHandler eh = (ItemAddingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMADDING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemAdded"/> event.
		/// </summary>
		protected virtual void OnItemAdded( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item added event.
			ItemAddedEventHandler eh = (ItemAddedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMADDED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemCheckStateChanging"/> event.
		/// </summary>
		protected virtual void OnItemCheckStateChanging( CancelableItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item check-state changing event.
			ItemCheckStateChangingEventHandler eh = (ItemCheckStateChangingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMCHECKSTATECHANGING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemCheckStateChanged"/> event.
		/// </summary>
		protected virtual void OnItemCheckStateChanged( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item check-state changed event.
			ItemCheckStateChangedEventHandler eh = (ItemCheckStateChangedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMCHECKSTATECHANGED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemClick"/> event.
		/// </summary>
		protected virtual void OnItemClick( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under ItemClick, the control's default event.
			ItemClickEventHandler eh = (ItemClickEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMCLICK ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemDoubleClick"/> event.
		/// </summary>
		protected virtual void OnItemDoubleClick( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item double-click event.
			ItemDoubleClickEventHandler eh = (ItemDoubleClickEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMDOUBLECLICK ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemDragging"/> event.
		/// </summary>
		protected virtual void OnItemDragging( CancelableItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item dragging event.
			ItemDraggingEventHandler eh = (ItemDraggingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMDRAGGING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemDragOver"/> event.
		/// </summary>
		protected virtual void OnItemDragOver( ItemDragOverEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item drag-over event.
			ItemDragOverEventHandler eh = (ItemDragOverEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMDRAGOVER ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemDropped"/> event.
		/// </summary>
		protected virtual void OnItemDropped( ItemDroppedEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item dropped event.
			ItemDroppedEventHandler eh = (ItemDroppedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMDROPPED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemEnteringEditMode"/> event.
		/// </summary>
		protected virtual void OnItemEnteringEditMode( CancelableItemEventArgs e )
		{
			// The localized lookup is applied twice here as well.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString(Infragistics.Shared.SR.GetString("LE_V2_Exception_24")) );

			// Keyed under the item entering-edit-mode event.
			ItemEnteringEditModeEventHandler eh = (ItemEnteringEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMENTERINGEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemEnteredEditMode"/> event.
		/// </summary>
		protected virtual void OnItemEnteredEditMode( ItemEventArgs e )
		{
			// The localized lookup is applied twice here as well.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString(Infragistics.Shared.SR.GetString("LE_V2_Exception_24")) );

			// Keyed under the item entered-edit-mode event.
			ItemEnteredEditModeEventHandler eh = (ItemEnteredEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMENTEREDEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemExitingEditMode"/> event.
		/// </summary>
		protected virtual void OnItemExitingEditMode( CancelableItemExitingEditModeEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item exiting-edit-mode event.
			ItemExitingEditModeEventHandler eh = (ItemExitingEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMEXITINGEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemExitedEditMode"/> event.
		/// </summary>
		protected virtual void OnItemExitedEditMode( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item exited-edit-mode event.
			ItemExitedEditModeEventHandler eh = (ItemExitedEditModeEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMEXITEDEDITMODE ];

			if ( eh != null )
			{
				eh( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemRemoving"/> event.
		/// </summary>
		protected virtual void OnItemRemoving( CancelableItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item removing event.
			ItemRemovingEventHandler eh = (ItemRemovingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMREMOVING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="ItemRemoved"/> event.
		/// </summary>
		protected virtual void OnItemRemoved( ItemEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the item removed event.
			ItemRemovedEventHandler eh = (ItemRemovedEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_ITEMREMOVED ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="NavigationContextMenuInitializing"/> event.
		/// </summary>
		protected virtual void OnNavigationContextMenuInitializing( CancelableNavigationContextMenuInitializingEventArgs e )
		{
			// Same null guard as the other raisers.
			if ( e == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_24") );

			// Keyed under the navigation context-menu initializing event.
			NavigationContextMenuInitializingEventHandler eh = (NavigationContextMenuInitializingEventHandler)this.EventsOptimized[ UltraExplorerBar.EVENT_NAVIGATIONCONTEXTMENUINITIALIZING ];

			if ( eh != null)
			{
				eh(this, e);
			}
		}

		#endregion  // OverRidden Event Raising methods (Designer Code)		
	}
}
