/*
 * Keeps the navigation history of the manager's navigation toolbar and serves it to the button
 * elements and accessibility objects. The history is a list plus a current index. NavigateTo drops
 * the forward part and appends a new item, while back, forward and recent-history moves only shift
 * the index through NavigateToIndex. Each accepted move runs RaiseBeforeNavigation first, then
 * changes state, then calls OnNavigated, which refreshes the dock area and raises AfterNavigation.
 * Settings and menu settings are created lazily, serialized only when they hold non-default
 * values, and hooked again after deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The navigation toolbar at the top of the form: back and forward buttons, a button that drops down the recent
	/// history, and tools. It keeps the history of the places navigated to; going back, forward or to an item of the
	/// history raises BeforeNavigation (which can cancel) and AfterNavigation.
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class NavigationToolbar : UltraToolbarBase, IDeserializationCallback
	{
		/// <summary>
		/// Set by the constructor, or by Initialize when the owner is a manager, and cleared on
		/// dispose. Code that fires events or draws reads ToolbarsManager instead, which hides the
		/// manager while it is initializing.
		/// </summary>
		private UltraToolbarsManager toolbarsManager;
		private NavigationToolbarSettings settings;
		private MenuSettings menuSettings;
		/// <summary>
		/// Oldest place first; NavigateTo is the only method that adds to it or removes from it.
		/// </summary>
		private List<NavigationHistoryItem> historyItems = new List<NavigationHistoryItem>();
		/// <summary>
		/// -1 until the first navigation, then a valid index into historyItems; the items past it
		/// form the forward history.
		/// </summary>
		private int currentIndex = -1;

		internal NavigationToolbar( UltraToolbarsManager toolbarsManager ) : base()
		{
			this.toolbarsManager = toolbarsManager;
		}

		/// <summary>
		/// Reads only the Settings and MenuSettings entries and leaves the rest to the base
		/// constructor; the restored objects are hooked later in OnDeserialization.
		/// </summary>
		protected NavigationToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Settings":
						this.settings = (NavigationToolbarSettings)Utils.DeserializeProperty( entry, typeof( NavigationToolbarSettings ), this.settings );
						break;
					case "MenuSettings":
						this.menuSettings = (MenuSettings)Utils.DeserializeProperty( entry, typeof( MenuSettings ), this.menuSettings );
						break;
				}
			}
		}

		#region Public Properties

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NavigationToolbarSettings Settings
		{
			get
			{
				// Created and hooked on first read, so a toolbar whose settings were never touched
				// keeps the field null and ShouldSerializeSettings returns false.
				if ( this.settings == null )
					this.settings = this.HookSettings( new NavigationToolbarSettings( this ) );

				return this.settings;
			}
		}

		/// <summary>
		/// The settings of the recent history menu.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MenuSettings MenuSettings
		{
			get
			{
				// Created and hooked on first read, in the same way as Settings.
				if ( this.menuSettings == null )
					this.menuSettings = this.HookSubObject( new MenuSettings( this ) );

				return this.menuSettings;
			}
		}

		/// <summary>
		/// The places navigated to, the oldest first.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigationHistoryItem[] HistoryItems
		{
			// Returns a copy, so callers cannot change the history; each read allocates a new
			// array.
			get { return this.historyItems.ToArray(); }
		}

		/// <summary>
		/// The place navigated to last, or null before any navigation.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigationHistoryItem CurrentItem
		{
			get { return this.currentIndex >= 0 ? this.historyItems[ this.currentIndex ] : null; }
		}

		[Browsable( false )]
		public bool CanNavigateBack
		{
			// False with a single item (index 0) and before any navigation (index -1).
			get { return this.currentIndex > 0; }
		}

		[Browsable( false )]
		public bool CanNavigateForward
		{
			// With three items, index 1 gives true and index 2, the last, gives false.
			get { return this.currentIndex >= 0 && this.currentIndex < this.historyItems.Count - 1; }
		}

		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		protected bool ShouldSerializeMenuSettings()
		{
			return this.menuSettings != null && this.menuSettings.ShouldSerialize();
		}

		public override bool ShouldSerialize()
		{
			// True if the base or either created sub-object holds non-default values;
			// GetObjectData uses the same tests to decide what to write.
			return base.ShouldSerialize() || this.ShouldSerializeSettings() || this.ShouldSerializeMenuSettings();
		}

		public override void Reset()
		{
			// Only sub-objects that already exist are reset; the navigation history is left
			// unchanged.
			if ( this.settings != null )
				this.settings.Reset();

			if ( this.menuSettings != null )
				this.menuSettings.Reset();

			base.Reset();
		}

		#endregion Public Properties

		#region Navigation

		/// <summary>
		/// Makes the item the current place: the places after the current one are dropped and the item follows it.
		/// </summary>
		public void NavigateTo( NavigationHistoryItem item )
		{
			// A null item is rejected before any event is raised.
			if ( item == null )
				throw new ArgumentNullException( "item" );

			// BeforeNavigation receives the current item as the old place and this item as the new
			// one; a cancel returns before the history is touched.
			if ( !this.RaiseBeforeNavigation( item, NavigationSource.Code ) )
				return;

			// Drops the forward history. Example: with items A, B, C and current index 0,
			// RemoveRange(1, 2) leaves A; D is then appended, giving A, D with current index 1.
			if ( this.currentIndex < this.historyItems.Count - 1 )
				this.historyItems.RemoveRange( this.currentIndex + 1, this.historyItems.Count - this.currentIndex - 1 );

			// There is no duplicate check, so navigating to the current item again appends it a
			// second time.
			this.historyItems.Add( item );
			this.currentIndex = this.historyItems.Count - 1;

			this.OnNavigated( NavigationSource.Code );
		}

		/// <summary>
		/// Goes to the place before the current one.
		/// </summary>
		public bool NavigateBack()
		{
			// Returns false without raising events when there is nothing before the current item,
			// or when the move is cancelled.
			return this.CanNavigateBack && this.NavigateToIndex( this.currentIndex - 1, NavigationSource.Back );
		}

		/// <summary>
		/// Goes to the place after the current one.
		/// </summary>
		public bool NavigateForward()
		{
			return this.CanNavigateForward && this.NavigateToIndex( this.currentIndex + 1, NavigationSource.Forward );
		}

		/// <summary>
		/// Goes to a place of the history (picked from the recent history menu).
		/// </summary>
		internal bool NavigateToIndex( int index, NavigationSource source )
		{
			// Indexes outside the list, or equal to the current one, return false and raise no
			// event.
			if ( index < 0 || index >= this.historyItems.Count || index == this.currentIndex )
				return false;

			if ( !this.RaiseBeforeNavigation( this.historyItems[ index ], source ) )
				return false;

			// Only the index moves and every item stays, so going back and then forward returns to
			// the same places.
			this.currentIndex = index;
			this.OnNavigated( source );
			return true;
		}

		private bool RaiseBeforeNavigation( NavigationHistoryItem newItem, NavigationSource source )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			// When no manager is returned, whether none is set or it is still initializing, the
			// move is allowed without asking.
			if ( manager == null )
				return true;

			BeforeNavigationEventArgs args = new BeforeNavigationEventArgs( this.CurrentItem, newItem, source );
			manager.FireEvent( ToolbarEventIds.BeforeNavigation, args );

			// The move goes ahead unless Cancel is set on the args when FireEvent returns.
			return !args.Cancel;
		}

		private void OnNavigated( NavigationSource source )
		{
			// Runs after currentIndex has changed; the dock area contents are refreshed before
			// AfterNavigation is raised, and that event carries the new current item.
			this.RefreshDockAreaContents();

			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( manager != null )
				manager.FireEvent( ToolbarEventIds.AfterNavigation, new AfterNavigationEventArgs( this.CurrentItem, source ) );
		}

		#endregion Navigation

		#region Internal Members

		/// <summary>
		/// The dock area the toolbar is shown in: the manager's top dock area.
		/// </summary>
		internal UltraToolbarsDockArea NavigationToolbarContainer
		{
			// Null when no manager is set; otherwise whatever GetValidDockArea returns for the top
			// position.
			get { return this.toolbarsManager != null ? this.toolbarsManager.GetValidDockArea( DockedPosition.Top ) : null; }
		}

		/// <summary>
		/// Whether the toolbar is drawn on the glass the form extends into its client area.
		/// </summary>
		internal bool IsOnGlassArea
		{
			get
			{
				UltraToolbarsManager manager = this.toolbarsManager;
				UltraToolbarsDockArea container = this.NavigationToolbarContainer;

				// True only when the manager supports glass, its form display style calls for a
				// custom glass area, the toolbar is visible and the top dock area reports a
				// transparent region.
				return manager != null &&
					manager.IsGlassSupportedResolved &&
					ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea( manager.FormDisplayStyleResolved ) &&
					this.VisibleResolved &&
					container != null &&
					( (ISupportGlass)container ).HasTransparentRegion;
			}
		}

		/// <summary>
		/// Has the container extend the glass again after the toolbar changed.
		/// </summary>
		internal void RefreshGlass()
		{
			UltraToolbarsDockArea container = this.NavigationToolbarContainer;
			if ( container != null )
			{
				container.RefreshDockAreaSize();
				container.Invalidate();
			}
		}

		/// <summary>
		/// Resolves the appearance of an item of the recent history menu: the current place is shown in bold.
		/// </summary>
		internal void ResolveRecentHistoryMenuItemAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, PopupItemInfo popupInfo )
		{
			// Acts only when the item is flagged Selected and bold is still requested; clearing
			// the FontBold flag marks bold as resolved in the request.
			if ( ( popupInfo & PopupItemInfo.Selected ) != 0 && ( requestedProps & AppearancePropFlags.FontBold ) != 0 )
			{
				appearance.FontData.Bold = DefaultableBoolean.True;
				requestedProps &= ~AppearancePropFlags.FontBold;
			}
		}

		internal AccessibleObject BackButtonAccessibleObject
		{
			// Each read builds a new wrapper for the button.
			get { return new NavigationButtonAccessibleObject( this, NavigationToolbarButtonType.Back ).AccessibleObject; }
		}

		internal AccessibleObject ForwardButtonAccessibleObject
		{
			get { return new NavigationButtonAccessibleObject( this, NavigationToolbarButtonType.Forward ).AccessibleObject; }
		}

		internal AccessibleObject RecentHistoryButtonAccessibleObject
		{
			get { return new NavigationButtonAccessibleObject( this, NavigationToolbarButtonType.RecentHistory ).AccessibleObject; }
		}

		#endregion Internal Members

		#region Base Class Overrides

		internal override int NavigationToolbarButtonAreaWidth
		{
			get
			{
				// The button area takes the size of the manager's button area image, or 0 by 0
				// when there is no manager or no image.
				Image image = this.toolbarsManager != null ? this.toolbarsManager.NavigationToolbarButtonAreaImage : null;
				return image != null ? image.Width : 0;
			}
		}

		internal override int NavigationToolbarButtonAreaHeight
		{
			get
			{
				Image image = this.toolbarsManager != null ? this.toolbarsManager.NavigationToolbarButtonAreaImage : null;
				return image != null ? image.Height : 0;
			}
		}

		internal override int NavigationToolbarRecentHistoryButtonWidth
		{
			get
			{
				// Sized from the recent history button's enabled image, neither hot-tracked nor
				// pressed.
				Image image = this.GetRecentHistoryButtonImage();
				return image != null ? image.Width : 0;
			}
		}

		internal override int NavigationToolbarRecentHistoryButtonHeight
		{
			get
			{
				Image image = this.GetRecentHistoryButtonImage();
				return image != null ? image.Height : 0;
			}
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Writes only sub-objects that exist and hold non-default values, so the
			// deserialization constructor may find either entry missing and leave its field null.
			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );
			if ( this.ShouldSerializeMenuSettings() )
				Utils.SerializeProperty( info, "MenuSettings", this.menuSettings );

			base.GetObjectData( info, context );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Hooks the objects read by the deserialization constructor, which left them unhooked.
			this.HookSettings( this.settings );
			this.HookSubObject( this.menuSettings );
		}

		internal override void Initialize( object owner )
		{
			// Only an owner that is a manager replaces the stored manager; any other owner keeps
			// the previous one.
			UltraToolbarsManager manager = owner as UltraToolbarsManager;
			if ( manager != null )
				this.toolbarsManager = manager;

			base.Initialize( owner );
			this.InitializeSettings( this.settings );
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			// Returning null while the manager initializes also makes both button elements skip
			// drawing.
			get { return this.toolbarsManager == null || this.toolbarsManager.Initializing ? null : this.toolbarsManager; }
		}

		public override UIRole UIRole => this.GetRole( StyleUtils.Role.NavigationToolbar );

		internal override AccessibleObject AccessibleParent
		{
			get
			{
				UltraToolbarsDockArea container = this.NavigationToolbarContainer;
				return container != null ? container.AccessibilityObject : null;
			}
		}

		internal override bool CanBeDragged => false;

		internal override ToolbarSettingsBase SettingsInternal => this.Settings;

		internal override ToolbarType ToolbarType => ToolbarType.NavigationToolbar;

		internal override Type UIElementType => typeof( NavigationToolbarUIElement );

		internal override void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID ) => AccessibilityNotifyClients( this.NavigationToolbarContainer, accEvent, childID );

		/// <summary>
		/// Always throws: a toolbars manager has one navigation toolbar.
		/// </summary>
		internal override UltraToolbarBase Clone() => throw new NotSupportedException( SR.GetString( "RibbonTabItemToolbarCantBeCloned" ) );

		/// <summary>
		/// Returns null for every direction.
		/// </summary>
		internal override AccessibleObject Navigate( AccessibleNavigation navdir ) => null;

		protected override void OnDispose()
		{
			this.DisposeSubObject( ref this.settings );
			this.DisposeSubObject( ref this.menuSettings );

			// The manager reference is cleared only after base.OnDispose has run.
			base.OnDispose();
			this.toolbarsManager = null;
		}

		#endregion Base Class Overrides

		private Image GetRecentHistoryButtonImage()
		{
			return this.toolbarsManager != null ? this.toolbarsManager.GetNavigationButtonImage( NavigationToolbarButtonType.RecentHistory, false, false, true ) : null;
		}

		#region NavigationButtonAccessibleObject

		/// <summary>
		/// The accessible object of the back, forward or recent history button.
		/// </summary>
		public class NavigationButtonAccessibleObject : AccessibleObjectWrapper
		{
			private NavigationToolbar toolbar;
			private NavigationToolbarButtonType buttonType;

			public NavigationButtonAccessibleObject( NavigationToolbar toolbar, NavigationToolbarButtonType buttonType )
			{
				this.toolbar = toolbar;
				this.buttonType = buttonType;
			}

			public override string Name
			{
				get
				{
					// A name set through the setter wins. Otherwise a localized default is chosen
					// by button type, and every type other than Back and Forward gets the recent
					// history name.
					string name = base.Name;
					if ( !string.IsNullOrEmpty( name ) )
						return name;

					switch ( this.buttonType )
					{
						case NavigationToolbarButtonType.Back:
							return SR.GetString( "AccessibleName_NavigationToolbar_BackButton" );
						case NavigationToolbarButtonType.Forward:
							return SR.GetString( "AccessibleName_NavigationToolbar_ForwardButton" );
						default:
							return SR.GetString( "AccessibleName_NavigationToolbar_RecentHistoryButton" );
					}
				}
				set { base.Name = value; }
			}

			public override AccessibleRole Role
			{
				get { return this.buttonType == NavigationToolbarButtonType.RecentHistory ? AccessibleRole.ButtonDropDown : AccessibleRole.PushButton; }
			}

			public override AccessibleStates State
			{
				get
				{
					// Back and Forward follow CanNavigateBack and CanNavigateForward; the recent
					// history button is available once the history holds any item.
					bool enabled = this.buttonType == NavigationToolbarButtonType.Back ? this.toolbar.CanNavigateBack
						: this.buttonType == NavigationToolbarButtonType.Forward ? this.toolbar.CanNavigateForward
						: this.toolbar.historyItems.Count > 0;

					return enabled ? AccessibleStates.None : AccessibleStates.Unavailable;
				}
			}

			public override void DoDefaultAction()
			{
				// The recent history button has no default action here. Back and forward go
				// through the same methods as the buttons, so BeforeNavigation can still cancel
				// them.
				if ( this.buttonType == NavigationToolbarButtonType.Back )
					this.toolbar.NavigateBack();
				else if ( this.buttonType == NavigationToolbarButtonType.Forward )
					this.toolbar.NavigateForward();
			}

			protected override Control GetMarshallingControl()
			{
				// Accessibility calls are marshalled through the top dock area, which is null when
				// no manager is set.
				return this.toolbar.NavigationToolbarContainer;
			}
		}

		#endregion NavigationButtonAccessibleObject
	}
}
