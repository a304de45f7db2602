using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// A tab of an <see cref="UltraTabControl"/> or <see cref="UltraTabStripControl"/>, with the page it shows.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraTab : KeyedSubObjectBase, ITabItem, UIAutomation.IProvideUIAutomation
	{
		#region Private Members

		private UltraTabsCollection tabs;
		private string text = string.Empty;
		private string toolTipText = string.Empty;
		private bool visible = true;
		private bool enabled = true;
		private bool inherited;
		private bool selectWhenAdded;
		private int fixedWidth;
		private DefaultableBoolean allowClosing = DefaultableBoolean.Default;
		private DefaultableBoolean allowMoving = DefaultableBoolean.Default;
		private TabCloseButtonAlignment closeButtonAlignment = TabCloseButtonAlignment.Default;
		private TabCloseButtonVisibility closeButtonVisibility = TabCloseButtonVisibility.Default;
		private UltraTabPageControl tabPage;
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder clientAreaAppearanceHolder;
		private SharedControlsCollection excludedSharedControls;
		private int cachedVisibleIndex = -1;
		private UltraTabVisibleOrderSerializer visibleOrderSerializer;
		private object listObject;
		private object sortValue;
		private AccessibleObject accessibleObject;
		private UltraTabUiaProviderStub uiaProviderStub;

		#endregion Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new tab.
		/// </summary>
		public UltraTab()
		{
		}

		/// <summary>
		/// Initializes a new tab which, when <paramref name="selected"/> is true, becomes the selected tab of
		/// the tab control it is added to.
		/// </summary>
		public UltraTab( bool selected )
		{
			this.selectWhenAdded = selected;
		}

		/// <summary>
		/// Initializes a new tab with its key.
		/// </summary>
		public UltraTab( string key ) : base( key )
		{
		}

		/// <summary>
		/// Initializes a new tab with its key and text.
		/// </summary>
		public UltraTab( string key, string text ) : base( key )
		{
			this.text = text;
		}

		#endregion Constructors

		#region Owner

		internal void InitCollection( UltraTabsCollection tabs )
		{
			this.tabs = tabs;

			if ( this.appearanceHolder != null && this.TabControl != null )
				this.appearanceHolder.Collection = this.TabControl.Appearances;
			if ( this.clientAreaAppearanceHolder != null && this.TabControl != null )
				this.clientAreaAppearanceHolder.Collection = this.TabControl.Appearances;

			if ( this.tabPage != null && this.TabControl != null )
			{
				this.tabPage.InitializeTab( this );

				if ( !this.TabControl.Controls.Contains( this.tabPage ) )
					this.TabControl.Controls.Add( this.tabPage );
			}

			if ( this.selectWhenAdded && this.TabControl != null )
				this.Selected = true;
		}

		/// <summary>
		/// Returns the tab control that holds the tab.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTabControlBase TabControl
		{
			get { return this.tabs == null ? null : this.tabs.TabControl; }
		}

		/// <summary>
		/// Returns the tab strip control that holds the tab, or null when the tab is on a tab control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTabStripControl TabStripControl
		{
			get { return this.TabControl as UltraTabStripControl; }
		}

		private TabManager Manager
		{
			get { return this.TabControl == null ? null : this.TabControl.TabManager; }
		}

		#endregion Owner

		#region Index, VisibleIndex

		/// <summary>
		/// Returns the tab's position in the tabs collection.
		/// </summary>
		[Browsable(false)]
		public int Index
		{
			get { return this.tabs == null ? -1 : this.tabs.IndexOf( this ); }
		}

		/// <summary>
		/// Returns the tab's position in the order the tabs are shown.
		/// </summary>
		[Browsable(false)]
		public int VisibleIndex
		{
			get { return this.TabControl == null ? -1 : this.TabControl.VisibleTabs.IndexOf( this ); }
		}

		internal int CachedVisibleIndex
		{
			get { return this.cachedVisibleIndex; }
			set { this.cachedVisibleIndex = value; }
		}

		internal UltraTabVisibleOrderSerializer VisibleOrderSerializer
		{
			get { return this.visibleOrderSerializer; }
			set { this.visibleOrderSerializer = value; }
		}

		internal UltraTabVisibleOrderSerializer CreateVisibleOrderSerializer()
		{
			return new UltraTabVisibleOrderSerializer( this.Index, this.VisibleIndex );
		}

		#endregion Index, VisibleIndex

		#region Text, ToolTipText, FixedWidth

		/// <summary>
		/// Returns or sets the text the tab shows.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public string Text
		{
			get { return this.text; }
			set
			{
				if ( this.text != value )
				{
					this.text = value;
					this.DirtyTab( true );
					this.NotifyPropChange( UltraTabControlPropertyId.Text );
				}
			}
		}

		/// <summary>
		/// Returns or sets the tool tip the tab shows.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>
		/// Returns or sets the fixed width of the tab, or 0 for a width from its contents.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public int FixedWidth
		{
			get { return this.fixedWidth; }
			set
			{
				if ( this.fixedWidth != value )
				{
					this.fixedWidth = value;
					this.DirtyTab( true );
				}
			}
		}

		/// <summary>
		/// Makes the designer write the tab's localizable properties through the form's resources; it holds no value.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Localizable(true)]
		public string ForceApplyResources
		{
			get { return string.Empty; }
			set { }
		}

		internal bool IsMnemonic( char charCode )
		{
			return Control.IsMnemonic( charCode, this.text );
		}

		#endregion Text, ToolTipText, FixedWidth

		#region Visible, Enabled

		/// <summary>
		/// Returns or sets whether the tab is shown.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if ( this.visible == value )
					return;

				this.visible = value;

				// The tab manager lays the tabs out again; a hidden selected tab gives up the selection there.
				if ( this.Manager != null )
					this.Manager.Dirty( true, true, false );

				this.NotifyPropChange( UltraTabControlPropertyId.Tabs );
			}
		}

		/// <summary>
		/// Returns whether the tab is shown.
		/// </summary>
		[Browsable(false)]
		public bool VisibleResolved
		{
			get { return this.visible; }
		}

		/// <summary>
		/// Returns or sets whether the tab can be selected.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if ( this.enabled == value )
					return;

				this.InternalSetEnabled( value );

				if ( this.tabPage != null && this.tabPage.Enabled != value )
					this.tabPage.Enabled = value;
			}
		}

		/// <summary>
		/// Returns whether the tab and its tab control are enabled.
		/// </summary>
		[Browsable(false)]
		public bool EnabledResolved
		{
			get { return this.enabled && ( this.TabControl == null || this.TabControl.Enabled ); }
		}

		internal void InternalSetEnabled( bool value )
		{
			if ( this.enabled == value )
				return;

			this.enabled = value;
			this.DirtyTab( false );
			this.NotifyPropChange( UltraTabControlPropertyId.Tabs );
		}

		#endregion Visible, Enabled

		#region Selected, Active

		/// <summary>
		/// Returns or sets whether the tab is the selected tab of its tab control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get { return this.TabControl != null && this.TabControl.SelectedTab == this; }
			set
			{
				if ( this.TabControl == null )
					return;

				if ( value )
					this.TabControl.SelectedTab = this;
				else if ( this.Selected )
					this.TabControl.SelectedTab = null;
			}
		}

		/// <summary>
		/// Returns or sets whether the tab is the active tab of its tab control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Active
		{
			get { return this.TabControl != null && this.TabControl.ActiveTab == this; }
			set
			{
				if ( value && this.TabControl != null )
					this.TabControl.ActiveTab = this;
			}
		}

		/// <summary>
		/// Returns whether the tab is fully in view.
		/// </summary>
		[Browsable(false)]
		public bool IsInView
		{
			get { return this.Manager != null && this.Manager.IsTabItemInView( this ); }
		}

		/// <summary>
		/// Scrolls the tabs so that the tab is in view.
		/// </summary>
		public void EnsureTabInView()
		{
			if ( this.Manager != null )
				this.Manager.EnsureTabItemInView( this );
		}

		#endregion Selected, Active

		#region TabPage

		/// <summary>
		/// Returns or sets the page the tab shows. A tab of a tab control creates its page when it is first asked for it.
		/// </summary>
		[Browsable(false)]
		public UltraTabPageControl TabPage
		{
			get
			{
				UltraTabControlBase tabControl = this.TabControl;

				if ( this.tabPage == null && tabControl is UltraTabControl && !tabControl.IsDisposed )
				{
					UltraTabPageControl page = tabControl.CreateTabPage( this );

					if ( page != null )
					{
						this.tabPage = page;
						tabControl.Controls.Add( page );
					}
				}

				return this.tabPage;
			}
			set
			{
				if ( this.tabPage == value )
					return;

				this.tabPage = value;

				if ( value != null )
				{
					if ( this.TabControl != null )
					{
						value.InitializeTab( this );

						if ( !this.TabControl.Controls.Contains( value ) )
							this.TabControl.Controls.Add( value );
					}
				}

				this.NotifyPropChange( UltraTabControlPropertyId.Tabs );
			}
		}

		/// <summary>
		/// Returns whether the tab has a page, without creating one.
		/// </summary>
		[Browsable(false)]
		public bool HasTabPage
		{
			get { return this.tabPage != null; }
		}

		/// <summary>
		/// Returns the shared controls that the tab's page does not show.
		/// </summary>
		[Browsable(false)]
		public SharedControlsCollection ExcludedSharedControls
		{
			get
			{
				if ( this.excludedSharedControls == null )
				{
					this.excludedSharedControls = new SharedControlsCollection( this.TabControl );
					this.excludedSharedControls.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.excludedSharedControls;
			}
		}

		internal bool HasExcludedSharedControls
		{
			get { return this.excludedSharedControls != null && this.excludedSharedControls.Count > 0; }
		}

		/// <summary>
		/// Returns or sets whether the tab comes from an inherited form's tab control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		#endregion TabPage

		#region Appearances

		/// <summary>
		/// Returns or sets the tab's appearance.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get { return this.GetHolder( ref this.appearanceHolder ).Appearance; }
			set
			{
				this.GetHolder( ref this.appearanceHolder ).Appearance = value;
				this.DirtyTab( true );
			}
		}

		/// <summary>
		/// Returns whether the tab has an appearance.
		/// </summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns or sets the appearance of the tab's page area.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ClientAreaAppearance
		{
			get { return this.GetHolder( ref this.clientAreaAppearanceHolder ).Appearance; }
			set
			{
				this.GetHolder( ref this.clientAreaAppearanceHolder ).Appearance = value;
				this.NotifyPropChange( UltraTabControlPropertyId.ClientAreaAppearance );
			}
		}

		/// <summary>
		/// Returns whether the tab has a page area appearance.
		/// </summary>
		[Browsable(false)]
		public bool HasClientAreaAppearance
		{
			get { return this.clientAreaAppearanceHolder != null && this.clientAreaAppearanceHolder.HasAppearance; }
		}

		private AppearanceHolder GetHolder( ref AppearanceHolder holder )
		{
			if ( holder == null )
			{
				holder = new AppearanceHolder();
				holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( this.TabControl != null )
				holder.Collection = this.TabControl.Appearances;

			return holder;
		}

		/// <summary>
		/// Repaints the tab when one of its appearances or its excluded shared controls change.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.DirtyTab( true );
			this.NotifyPropChange( UltraTabControlPropertyId.TabAppearance, propChange );
		}

		/// <summary>
		/// Resolves the tab's appearance in the state: its own appearance first, then the tab control's.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, TabState state, bool resolvingPageArea )
		{
			if ( this.HasAppearance )
				this.appearanceHolder.Appearance.MergeData( ref appearance, ref requestedProps );

			UltraTabControlBase tabControl = this.TabControl;
			if ( tabControl == null || requestedProps == 0 )
				return;

			tabControl.ResolveDefaultStateAppearance( state, ref appearance, ref requestedProps );

			if ( requestedProps != 0 )
				tabControl.ResolveDefaultTabAppearance( this, state, ref appearance, ref requestedProps, resolvingPageArea );
		}

		internal bool IsDefaultNonSelectedHotTrackedAppearance
		{
			get { return !this.HasAppearance; }
		}

		#endregion Appearances

		#region Closing

		/// <summary>
		/// Returns or sets whether the tab can be closed; Default takes the tab control's setting.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowClosing
		{
			get { return this.allowClosing; }
			set
			{
				if ( this.allowClosing != value )
				{
					this.allowClosing = value;
					this.DirtyTab( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the tab can be dragged to another position; Default takes the tab control's setting.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowMoving
		{
			get { return this.allowMoving; }
			set { this.allowMoving = value; }
		}

		/// <summary>
		/// Returns or sets where the tab's close button stands; Default takes the tab control's setting.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public TabCloseButtonAlignment CloseButtonAlignment
		{
			get { return this.closeButtonAlignment; }
			set
			{
				if ( this.closeButtonAlignment != value )
				{
					this.closeButtonAlignment = value;
					this.DirtyTab( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets when the tab shows its close button; Default takes the tab control's setting.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public TabCloseButtonVisibility CloseButtonVisibility
		{
			get { return this.closeButtonVisibility; }
			set
			{
				if ( this.closeButtonVisibility != value )
				{
					this.closeButtonVisibility = value;
					this.DirtyTab( true );
				}
			}
		}

		internal TabCloseButtonAlignment CloseButtonAlignmentResolved
		{
			get
			{
				if ( this.closeButtonAlignment != TabCloseButtonAlignment.Default || this.TabControl == null )
					return this.closeButtonAlignment;

				return this.TabControl.TabCloseButtonAlignment;
			}
		}

		internal TabCloseButtonVisibility CloseButtonVisibilityResolved
		{
			get
			{
				if ( this.closeButtonVisibility != TabCloseButtonVisibility.Default || this.TabControl == null )
					return this.closeButtonVisibility;

				return this.TabControl.TabCloseButtonVisibility;
			}
		}

		/// <summary>
		/// Closes the tab: raises TabClosing and, unless it is cancelled, hides the tab and raises TabClosed.
		/// </summary>
		public void Close()
		{
			this.Close( TabCloseReason.CloseButton );
		}

		internal void Close( TabCloseReason reason )
		{
			UltraTabControlBase tabControl = this.TabControl;
			if ( tabControl == null )
			{
				this.Visible = false;
				return;
			}

			TabClosingEventArgs closing = new TabClosingEventArgs( this );
			tabControl.RaiseEvent( UltraTabControlEventId.TabClosing, closing );
			if ( closing.Cancel )
				return;

			this.Visible = false;

			tabControl.RaiseEvent( UltraTabControlEventId.TabClosed, new TabClosedEventArgs( this ) );
		}

		#endregion Closing

		#region Reposition

		/// <summary>
		/// Moves the tab before or after another tab in the order the tabs are shown.
		/// </summary>
		public void Reposition( UltraTab relativeTab, RelativePosition relativePosition )
		{
			UltraTabControlBase tabControl = this.TabControl;
			if ( tabControl == null || relativeTab == this )
				return;

			System.Collections.ArrayList list = tabControl.VisibleTabs.List;
			int index = list.IndexOf( this );
			if ( index < 0 )
				return;

			list.RemoveAt( index );

			int relativeIndex = relativeTab == null ? -1 : list.IndexOf( relativeTab );
			if ( relativeIndex < 0 )
				relativeIndex = 0;
			else if ( relativePosition == RelativePosition.After )
				relativeIndex++;

			list.Insert( Math.Min( relativeIndex, list.Count ), this );

			if ( tabControl.TabManager != null )
				tabControl.TabManager.Dirty( true, true, false );

			this.NotifyPropChange( UltraTabControlPropertyId.Tabs );
		}

		#endregion Reposition

		#region Bound Data

		/// <summary>
		/// Returns the list object of a bound tab strip's data source that the tab shows.
		/// </summary>
		[Browsable(false)]
		public object ListObject
		{
			get { return this.listObject; }
		}

		internal void InitListObject( object listObject, object sortValue )
		{
			this.listObject = listObject;
			this.sortValue = sortValue;
		}

		internal object SortValue
		{
			get { return this.sortValue; }
		}

		#endregion Bound Data

		#region Accessibility

		/// <summary>
		/// Returns the accessible object of the tab.
		/// </summary>
		[Browsable(false)]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( this.accessibleObject == null && this.Manager != null )
					this.accessibleObject = new TabManager.TabItemAccessibleObject( this, this.Manager );

				return this.accessibleObject;
			}
		}

		internal UltraTabUiaProviderStub AutomationProviderStub
		{
			get
			{
				if ( this.uiaProviderStub == null )
					this.uiaProviderStub = new UltraTabUiaProviderStub( this );

				return this.uiaProviderStub;
			}
		}

		IRawElementProviderFragment UIAutomation.IProvideUIAutomation.UIAutomationProvider
		{
			get { return this.AutomationProviderStub.Provider; }
		}

		/// <summary>
		/// The UI Automation element of a tab: a tab item whose parent is the tab control's visible tabs.
		/// </summary>
		internal class UltraTabUiaProviderStub : UIAutomation.Stubs.FragmentUIAProviderStub
		{
			private UltraTab tab;

			internal UltraTabUiaProviderStub( UltraTab tab ) : base( tab )
			{
				this.tab = tab;
			}

			internal UltraTab UltraTab
			{
				get { return this.tab; }
			}

			public override ControlType GetControlType()
			{
				return ControlType.TabItem;
			}

			public override Rectangle GetBoundingRectangle()
			{
				TabManager manager = this.tab.Manager;
				UIElement element = manager == null ? null : manager.GetUIElement( this.tab );

				if ( element == null || element.Control == null )
					return Rectangle.Empty;

				return element.Control.RectangleToScreen( element.ClipRect );
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				IRawElementProviderFragment parent = this.GetParent();
				return parent == null ? null : parent.FragmentRoot;
			}

			public override IRawElementProviderFragment GetParent()
			{
				UltraTabControlBase tabControl = this.tab.TabControl;
				return tabControl == null ? null : ( (UIAutomation.IProvideUIAutomation)tabControl.VisibleTabs ).UIAutomationProvider;
			}

			protected override bool GetIsEnabled()
			{
				return this.tab.EnabledResolved;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return this.tab.EnabledResolved;
			}

			protected override Control GetMarshallingControl()
			{
				return this.tab.TabControl;
			}

			protected internal override string GetDefaultName()
			{
				return this.tab.Text;
			}
		}

		#endregion Accessibility

		#region ITabItem

		bool ITabItem.AllowMoving
		{
			get
			{
				if ( this.allowMoving != DefaultableBoolean.Default )
					return this.allowMoving == DefaultableBoolean.True;

				return this.TabControl != null && this.TabControl.AllowTabMoving;
			}
		}

		// The tab manager finds a tab in the list its provider hands it: on a tab control, the tabs in the order they
		// are shown.
		int ITabItem.Index
		{
			get { return this.TabControl != null ? this.VisibleIndex : this.Index; }
		}

		bool ITabItem.Enabled
		{
			get { return this.EnabledResolved; }
		}

		bool ITabItem.HotTrack
		{
			get { return this.TabControl != null && this.TabControl.HotTrackResolved; }
		}

		Size ITabItem.ImageSize
		{
			get
			{
				UltraTabControlBase tabControl = this.TabControl;
				if ( tabControl == null )
					return Size.Empty;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Image;
				this.ResolveAppearance( ref appearance, ref requestedProps, TabState.Normal, false );

				return appearance.Image == null ? Size.Empty : tabControl.ImageSize;
			}
		}

		void ITabItem.ResolveAppearance( TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( ref appearance, ref requestedProps, state, false );
		}

		string ITabItem.ToolTipText
		{
			get { return this.toolTipText; }
		}

		bool ITabItem.Visible
		{
			get { return this.VisibleResolved; }
		}

		#endregion ITabItem

		#region DirtyTab

		private void DirtyTab( bool dirtyText )
		{
			TabManager manager = this.Manager;
			if ( manager != null )
				manager.DirtyTabItem( this, true, dirtyText, false );
		}

		#endregion DirtyTab

		/// <summary>
		/// Returns the text of the tab.
		/// </summary>
		public override string ToString()
		{
			return this.text;
		}

		/// <summary>
		/// Releases the tab's appearances.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			if ( this.clientAreaAppearanceHolder != null )
				this.clientAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			base.OnDispose();
		}
	}
}
