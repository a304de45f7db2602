using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Notifications;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewGroup Class

	/// <summary>
	/// Defines a group within an <see cref="UltraListViewGroupsCollection"/>.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(UltraListViewGroup.UltraListViewGroupTypeConverter))]
	public class UltraListViewGroup : KeyedSubObjectBase, ISerializable, IDeserializationCallback,
		INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		#region Constants

		private const bool defaultEnabled = true;
		private const bool defaultVisible = true;
		private const bool defaultHeaderVisible = true;

		#endregion //Constants

		#region Member variables

		private UltraListViewGroupsCollection parentCollection = null;

		private AppearanceHolder appearanceHolder = null;
		private bool enabled = true;
		private bool visible = true;
		private string text = string.Empty;
		private UltraListViewItemsSubsetCollection itemsCollection = null;
		/// <summary>
		/// Both version fields start at int.MinValue, the same value DirtyVersionNumber wraps to.
		/// They are brought in line with the control's version manager on a rehash.
		/// </summary>
		private int itemsCollectionVersion = int.MinValue;
		private int itemsSortCollectionVersion = int.MinValue;
		private GroupVisibleItemsCollection visibleItemsCollection = null;
		private bool	headerVisible = defaultHeaderVisible;
		private Margins headerMargins = null;
		private string notificationBadgeText = null;
		private NotificationBadgeSettings notificationBadgeSettings = null;
		private NotificationBadgeSettingsResolved notificationBadgeSettingsResolved = null;

		#endregion //Member variables

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraListViewGroup()
		{
		}

		internal UltraListViewGroup( UltraListViewGroupsCollection parentCollection )
		{
			this.parentCollection = parentCollection;
		}

		internal UltraListViewGroup( UltraListViewGroupsCollection parentCollection, string key )
			: base( key )
		{
			this.parentCollection = parentCollection;
		}

		internal UltraListViewGroup( UltraListViewGroupsCollection parentCollection, string key, string text )
			: base( key )
		{
			this.parentCollection = parentCollection;
			this.text = text;
		}

		#endregion // Constructors

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns or sets a value that determines the properties of item area in the group.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// The <b>Appearance</b> property is used to set the properties
		/// that control how the item area in the group is rendered.
		/// </para>
		/// <para class="body">
		/// All appearance objects in the UltraWinListView expose an indexer
		/// which can be used to access an individual property value or to 
		/// set its value to the default.  Using the indexer you can ask the
		/// appearance object whether the property value has been explicitly
		/// set or you can reset it to the default.
		/// </para>
		/// <para class="body">
		/// In the Infragistics .NET controls each appearance object can
		/// represent a combination of property settings that can be applied
		/// to a UI element by simply setting the <b>Appearance</b>
		/// of that element.
		/// </para>
		/// </value>
		[LocalizedDescription("UltraListViewGroup_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// The appearance holder is bound to the control's shared Appearances collection
				// lazily, as soon as the group has a control. A group created before it is
				// parented gets bound on a later access.
				if( this.appearanceHolder.Collection == null 
					&& null != this.Control )
					this.appearanceHolder.Collection = this.Control.Appearances;

				return this.appearanceHolder.Appearance;
			}

			set
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if( this.appearanceHolder.Collection == null 
					&& null != this.Control )
					this.appearanceHolder.Collection = this.Control.Appearances;

				// A change is raised only when a different appearance object is assigned.
				if ( value != this.appearanceHolder.Appearance )
				{
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Determines whether the user has set one or more properties on the Appearance object used by the group.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				if ( this.appearanceHolder != null )
					return this.appearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Appearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			// HasAppearance is checked first because appearanceHolder may still be null.
			if ( !this.HasAppearance )
				return false;

			return this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Appearance"/> property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if ( !this.HasAppearance )
				return;

			this.appearanceHolder.Reset();

			this.NotifyPropChange( PropertyIds.Appearance );
		}

		/// <summary>
		/// Returns the owning <see cref="UltraListView"/> control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraListView Control
		{
			get
			{
				if ( null == this.parentCollection )
					return null;

				return this.parentCollection.Control;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating whether a group is enabled, or disabled.
		/// </summary>
		/// <value>
		/// True if a Group is enabled; otherwise, false.  The default is true.  When disabled,
		/// child items are also disabled, and appear visually disabled atop a gray overlay.
		/// This property does not override the main <see cref="UltraListView.Enabled"/> property.
		/// </value>
		/// <remarks>
		/// <para class="body">Group is disabled only if this property is explicitly set to false.</para>
		/// </remarks>
		/// <seealso cref="Visible"/>
		[LocalizedDescription("UltraListViewGroup_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if ( value != this.enabled )
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Enabled"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEnabled()
		{
			return this.enabled != defaultEnabled;
		}

		/// <summary>
		/// Resets the <see cref="Enabled"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			this.Enabled = defaultEnabled;
		}

		internal bool EnabledResolved
		{
			get
			{
				if ( !this.Enabled )
					return false;

				UltraListView listView = this.Control;

				// A group counts as enabled only if both it and the owning control are enabled. A
				// group with no control depends only on its own flag.
				if ( null != listView && !listView.Enabled )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating whether a group's header is visible.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// True if a group's header is visible; otherwise, false.  The default is true.  </para>
		/// <para class="body">This property does not override the main 
		/// <see cref="UltraListView.GroupHeadersVisible"/> property.
		/// </para>
		/// </value>
		[LocalizedDescription("UltraListViewGroup_P_HeaderVisible")]
		[LocalizedCategory("LC_Behavior")]
		public bool HeaderVisible
		{
			get
			{
				return this.headerVisible;
			}
			set
			{
				if ( value != this.headerVisible )
				{
					this.headerVisible = value;
					this.NotifyPropChange( PropertyIds.HeaderVisible );
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="HeaderVisible"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHeaderVisible()
		{
			return this.headerVisible != defaultHeaderVisible;
		}

		/// <summary>
		/// Resets the <see cref="HeaderVisible"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderVisible()
		{
			this.HeaderVisible = defaultHeaderVisible;
		}

		internal bool HeaderVisibleResolved
		{
			get
			{
				UltraListView listView = this.Control;
				// Only an explicit False on the control's GroupHeadersVisible hides all headers.
				// Default or True leaves each group's own setting in charge.
				return this.HeaderVisible && ( null == listView ? true : DefaultableBoolean.False != listView.GroupHeadersVisible );
			}
		}

		/// <summary>
		/// Returns or sets the margins within the header rect.
		/// </summary>
		[LocalizedDescription("UltraListViewGroup_P_HeaderMargins")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margins HeaderMargins
		{
			get
			{
				if ( null == this.headerMargins )
				{
					// All sides start at -1, the "unset" marker that HeaderMarginsResolved
					// replaces with the control's or default margins.
					this.headerMargins = new Margins( -1, -1, -1, -1, false );
					this.headerMargins.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.headerMargins;
			}
		}

		/// <summary>
		/// Indicates whether there are any properties that need to be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeHeaderMargins()
		{
			return null != this.headerMargins && this.headerMargins.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <see cref="HeaderMargins"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHeaderMargins()
		{
			if ( null != this.headerMargins )
				this.headerMargins.Reset( );
		}

		/// <summary>
		/// Returns the resolved header margins that take into account the <see cref="UltraListView.GroupHeaderMargins"/> property.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Margins HeaderMarginsResolved
		{
			get
			{
				UltraListView ulv = this.Control;
				Margins marginsControl = this.HeaderMargins;
				Margins marginsOwner = null != ulv ? ulv.GroupHeaderMargins : new Margins( 0, 0, 0, 0, false );

				// Each side is taken from the group only if that side was set on the group
				// (ShouldSerialize*). Otherwise it comes from the control's GroupHeaderMargins, or
				// 0 when there is no control.
				int left = marginsControl.ShouldSerializeLeft( ) ? marginsControl.Left : marginsOwner.Left;
				int top = marginsControl.ShouldSerializeTop( ) ? marginsControl.Top : marginsOwner.Top;
				int right = marginsControl.ShouldSerializeRight( ) ? marginsControl.Right : marginsOwner.Right;
				int bottom = marginsControl.ShouldSerializeBottom( ) ? marginsControl.Bottom : marginsOwner.Bottom;

				// A negative side means "not set". Left and bottom fall back to the GroupMetrics
				// default spacing, while top and right fall back to 0. For example, an owner
				// margin of (-1,-1,-1,-1) resolves to (defaultHorizontalHeaderSpacing, 0, 0,
				// defaultVerticalHeaderSpacing).
				left = left < 0 ? GroupMetrics.defaultHorizontalHeaderSpacing : left;
				top = top < 0 ? 0 : top;
				right = right < 0 ? 0 : right;
				bottom = bottom < 0 ? GroupMetrics.defaultVerticalHeaderSpacing : bottom;

				return new Margins( left, top, right, bottom, false );
			}
		}

		internal int HeaderMarginsTotalHeightResolved
		{
			get
			{
				Margins margins = this.HeaderMarginsResolved;
				return margins.Top + margins.Bottom;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraListViewGroupHeaderUIElement"/> for the specificed group.
		/// </summary>
		public UltraListViewGroupHeaderUIElement HeaderUIElement
		{
			get
			{
				UltraListView uiMgr = this.Control;

				if (uiMgr == null)
					return null;

				UIElement mainElement = uiMgr.UIElement;

				if (mainElement == null)
					return null;

				// The header element is found by searching the control's element tree for one tied
				// to this group. It is null when the header is not currently laid out.
				UIElement groupHeaderElement = mainElement.GetDescendant(typeof(UltraListViewGroupHeaderUIElement), this);

				return groupHeaderElement as UltraListViewGroupHeaderUIElement;
			}
		}

		/// <summary>
		/// Returns the index into the group's parent GroupsCollection. -1 if it's not in any collection.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		MergableProperty(false)]
		public int Index
		{
			get
			{
				UltraListViewGroupsCollection collection = this.parentCollection;
				// Returns -1 when the group has no parent collection. Otherwise the collection's
				// IndexOf decides the value.
				return null == collection ? -1 : collection.IndexOf( this );
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraListViewItemsSubsetCollection"/> associated with a group.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraListViewItemsSubsetCollection Items 
		{ 
			get 
			{
				if ( null == this.itemsCollection )
					this.itemsCollection = new UltraListViewItemsSubsetCollection( this );

				// The items subset is checked against the control's items on every access, so it
				// can rebuild after the items change.
				this.itemsCollection.VerifyCollection( );

				return this.itemsCollection;
			}
		}

		#endregion //Public Properties

		#region Internal Properties

		internal int ItemsCollectionVersion
		{
			get
			{
				return this.itemsCollectionVersion;
			}
		}

		internal int ItemsSortCollectionVersion
		{
			get
			{
				return this.itemsSortCollectionVersion;
			}
		}

		/// <summary>
		/// Increments the ItemsCollectionVersion number used to synchronize with group's item collection and internal sorted items collection.
		/// </summary>
		internal void DirtyItemsCollectionVersionNumber( )
		{
			this.DirtyVersionNumber( ref this.itemsCollectionVersion );
		}

		/// <summary>
		/// Increments the ItemsSortCollectionVersion number
		/// </summary>
		internal void DirtyItemsSortCollectionVersionNumber( )
		{
			this.DirtyVersionNumber( ref this.itemsSortCollectionVersion );
		}

		private void DirtyVersionNumber( ref int versionNumber )
		{
			// If the versionNumber is going to get incremented, we'll need
			// to set the group's items collection to dirty because in the
			// VisibleItemsCollection's rehash function, it will "skip" setting
			// the group's items to dirty after it's done synchronizing the two
			// collections if the group's version number is uptodate. See the
			// code in VisibleItemsCollection's VerifyCollection.
			//
			if ( null != this.visibleItemsCollection )
				this.visibleItemsCollection.IsDirty = true;

			// Version numbers wrap from int.MaxValue back to int.MinValue instead of overflowing,
			// so a counter that starts at int.MinValue can be bumped about 4.29 billion times
			// before a value repeats. Callers only compare versions for equality, so the wrap does
			// no harm.
			if ( int.MaxValue == versionNumber )
				versionNumber = int.MinValue;
			else
				versionNumber++;
		}

		/// <summary>
		/// Synchronizes the ItemsCollectionVersion number so that it matches the version collection. Takes place on a (re)hash.
		/// </summary>
		internal void SynchronizeItemsCollectionVersionNumber( )
		{
			UltraListView listView = this.Control;

			if ( null != listView )
				this.itemsCollectionVersion = listView.versionNumberManager.GroupItemsCollectionVersion;
		}

		/// <summary>
		/// Synchronizes the ItemsSortCollectionVersion number so that it matches the version collection. Takes place on a (re)hash.
		/// </summary>
		internal void SynchronizeItemsSortCollectionVersionNumber( )
		{
			UltraListView listView = this.Control;

			if ( null != listView )
				this.itemsSortCollectionVersion = listView.versionNumberManager.GroupItemsSortCollectionVersion;
		}

		internal UltraListViewGroupsCollection GroupsCollection
		{
			get
			{
				return this.parentCollection;
			}
		}


		#endregion //Internal Properties

		#region Text
		/// <summary>
		/// Returns or sets the group's text.  This text will show on the screen in the group's header.
		/// </summary>
		[LocalizedDescription("UltraListViewGroup_P_Text")]
		[LocalizedCategory("LC_Behavior")]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( value != this.text )
				{
					this.text = value;

					// notify the listView of the property change
					//
					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}

		/// <summary>
		/// Indicates whether the Text property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeText()
		{
			return this.Text != string.Empty;
		}

		/// <summary>
		/// Resets the Text property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetText()
		{
			this.Text = string.Empty;
		}

		internal string TextResolved
		{
			get
			{
				// Display text falls back to the key when Text is null or empty, and to
				// string.Empty when both are empty.
				if ( null != this.text && 0 < this.text.Length )
					return this.text;
				else
				{
					string key = this.Key;

					if ( null != key && 0 < key.Length )
						return key;
					else
						return string.Empty;
				}
			}
		}
		#endregion // Text

		#region Visible
		/// <summary>
		/// Returns or sets a value indicating whether a group's items collection is visible.
		/// </summary>
		/// <value>
		/// <para class="body">True if a group and its items are visible; otherwise, false.</para>
		/// <para class="body">When a group is marked as invisible then none of its children will be visible; however
		/// an "invisible" group's children will keep their own <see cref="UltraListViewItem.Visible"/> setting after setting 
		/// a group back to visible.</para>
		/// <para class="body">When a group is not visible the user will never be able to select any of its child items.
		/// However, when the group is visible child items that are disabled (where <see cref="UltraListViewItem.Enabled"/> is set to false) will appear visually disabled. Like the <i>invisible</i> Group above, the 
		/// child <i>visible</i> / <i>invisible</i> setting for an item and <i>enabled</i>setting for an item will remain after setting the group back to visible.
		/// </para>
		/// </value>
		[LocalizedDescription("UltraListViewGroup_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if ( value != this.visible )
				{
					this.visible = value;

					
					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}

		/// <summary>
		/// Indicates whether the Visible property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisible()
		{
			return this.visible != defaultVisible;
		}

		/// <summary>
		/// Resets the Visible property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
		{
			this.Visible = defaultVisible;
		}

		internal bool VisibleResolved
		{
			get
			{
				// There's no point in showing the group if it doesn't
				// have any items as children
				//
				if ( false == this.Visible || 0 == this.Items.Count )
					return false;

				return true;
			}
		}

		#endregion // Visible

        internal GroupVisibleItemsCollection VisibleItems
		{
			get
			{
				if ( null == this.visibleItemsCollection )
                    this.visibleItemsCollection = new GroupVisibleItemsCollection( this );

				// The visible list is rebuilt only when it is flagged dirty, for example by
				// DirtyVersionNumber.
				if ( this.visibleItemsCollection.IsDirty )
					this.visibleItemsCollection.VerifyCollection( );

				return this.visibleItemsCollection;
			}
        }
        #endregion //Properties

        #region Methods

        #region Public Methods

		/// <summary>
		/// Resets all the properties of the listview group. Properties set back to their default values.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> This method does not reset the <see cref="Infragistics.Win.UltraWinListView.UltraListViewGroup.Key"/> property.
		/// </para>
		/// </remarks>
        public void Reset()
        {
            this.ResetAppearance();
            this.ResetEnabled();
            this.ResetHeaderVisible();
            this.ResetHeaderMargins();
            this.ResetText();
            this.ResetVisible();
            ResetNotificationBadgeText();
            ResetNotificationBadgeSettings();
        }

		/// <summary>
		/// Returns true if any properties of the listview group are non-default.
		/// </summary>
		/// <returns>True if any properties of the listview group are non-default.</returns>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> This method ignores the <see cref="Infragistics.Win.UltraWinListView.UltraListViewGroup.Key"/> property.
		/// </para>
		/// </remarks>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearance( )
				|| this.ShouldSerializeEnabled( )
				|| this.ShouldSerializeHeaderVisible( )
                || this.ShouldSerializeHeaderMargins( )
                || this.ShouldSerializeText( )
				|| this.ShouldSerializeVisible( )
                || this.ShouldSerializeNotificationBadgeText()
                || this.ShouldSerializeNotificationBadgeSettings();
		}

        #endregion //Public Methods

		#region Internal Methods

		/// <summary>
		/// Used to initialize this item's parentCollection
		/// </summary>
		internal void InitCollection( UltraListViewGroupsCollection parentCollection )
		{
			this.parentCollection = parentCollection;
		}

		internal void ResolveItemAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The item area resolves only background and image-background properties. If none of
			// the requested flags fall in those groups, the method returns without changing the
			// appearance.
			requestedProps = requestedProps & (
				UltraListViewItemAppearanceManager.BackgroundProperties | 
				UltraListViewItemAppearanceManager.ImageBackgroundProperties );

			if ( 0 == requestedProps )
				return;

			UltraListView ulv = this.Control;
			UltraListViewRole role = ulv == null ? null : ulv.ComponentRole as UltraListViewRole;
			
			ResolutionOrderInfo resolutionOrderInfo = null != role ? role.GetResolutionOrderInfo( ) 
				: new ResolutionOrderInfo( ResolutionOrder.ControlOnly );
			UIRole uiRole = null != role ? role.GetRole( UltraListViewRoleInfo.ToInteger( UltraListViewApplicationStylingRole.ListViewGroupItemArea ) ) : null;
			RoleState state = RoleState.Normal;

			// Resolution order is: style before, then the group's own appearance, then the
			// control's GroupAppearance, then style after, and finally the ultimate defaults. Each
			// merge fills only properties still requested, so earlier sources win.
			if ( resolutionOrderInfo.UseStyleBefore )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appearance, ref requestedProps );

			if ( resolutionOrderInfo.UseControlInfo )
			{
				if ( this.HasAppearance && this.Appearance.HavePropertiesBeenSet( requestedProps ) )
					this.Appearance.MergeData( ref appearance, ref requestedProps );
				if ( null != this.Control && this.Control.HasGroupAppearance )
					this.Control.GroupAppearance.MergeData( ref appearance, ref requestedProps );
			}

			if ( resolutionOrderInfo.UseStyleAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appearance, ref requestedProps );
			if ( null != ulv )
				ulv.ResolveGroupAppearanceUltimateDefaults( ref appearance, ref requestedProps );
		}

        internal void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			if ( 0 == requestedProps )
				return;

			UltraListView ulv = this.Control;
			UltraListViewRole role = ulv == null ? null : ulv.ComponentRole as UltraListViewRole;

			ResolutionOrderInfo resolutionOrderInfo = null != role
				? role.GetResolutionOrderInfo()
				: new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

			UIRole uiRole = null != role
				? role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewGroupHeader))
				: null;

			RoleState state = RoleState.Normal;

			if (resolutionOrderInfo.UseStyleBefore)
				ApplicationStylingUtilities.ResolveAppearance(uiRole, state, ref appearance, ref requestedProps);

			// Note which of BackColor and ImageBackground were requested before the control-info
			// block clears them. The style-after pass below needs these flags to ask for them
			// again.
			bool needBackColor = (requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor;
			bool needImageBackground = (requestedProps & AppearancePropFlags.ImageBackground) == AppearancePropFlags.ImageBackground;
            //Added below code for making header background to transparent

			if (resolutionOrderInfo.UseControlInfo)
			{
				// When control info is used, the header background is forced to transparent and no
				// image before the group's or control's appearance is merged. Clearing the request
				// flags keeps those appearances from overriding the background.
				if (needBackColor)
				{
					appearance.BackColor = Color.Transparent;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
				if (needImageBackground)
				{
					appearance.ImageBackground = null;
					requestedProps &= ~AppearancePropFlags.ImageBackground;
				}
				if (this.HasAppearance && this.Appearance.HavePropertiesBeenSet(requestedProps))
                    this.Appearance.MergeData(ref appearance, ref requestedProps);

				if ( null != ulv && ulv.HasGroupAppearance )
					ulv.GroupAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// The cleared background flags are set again here so an application style resolved
			// after the control can still supply a header background.
			if (resolutionOrderInfo.UseStyleAfter)
			{
				if (needBackColor)
					requestedProps |= AppearancePropFlags.BackColor;
				if (needImageBackground)
					requestedProps |= AppearancePropFlags.ImageBackground;

				ApplicationStylingUtilities.ResolveAppearance(uiRole, state, ref appearance, ref requestedProps);
			}

			// If this is set to true it was not set by the app, so set it to transparent.
			AppearancePropFlags stillUnsetFlag = 0;

			// Any background that no source filled in falls back to transparent, not the ultimate
			// defaults. As a result the header never picks up the item-area background by default.
			stillUnsetFlag = AppearancePropFlags.BackColor;
			if ((requestedProps & stillUnsetFlag) == stillUnsetFlag && !appearance.HasPropertyBeenSet(stillUnsetFlag))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~stillUnsetFlag;
			}

			stillUnsetFlag = AppearancePropFlags.ImageBackground;
			if ((requestedProps & stillUnsetFlag) == stillUnsetFlag && !appearance.HasPropertyBeenSet(stillUnsetFlag))
			{
				appearance.ImageBackground = null;
				requestedProps &= ~stillUnsetFlag;
			}

			if ( null != ulv )
				ulv.ResolveGroupAppearanceUltimateDefaults( ref appearance, ref requestedProps );
        }

        #endregion Internal Methods

		#region Private Methods

		// Called by the appearance and other objects when one their properties has changed
		//
		/// <summary>
		/// Called when a subobject owned by this instance announces a property change.
		/// </summary>
		/// <param name="propChangeInfo">The PropChangeInfo object that describes what has changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			PropertyIds propId = PropertyIds.Group;

			// Changes from the badge settings are forwarded here under NotificationBadgeSettings.
			// Execution then still falls through to the final notify with propId still Group, so
			// such a change raises two notifications.
			if( this.headerMargins != null && propChangeInfo.Source == this.headerMargins )
			{
				propId = PropertyIds.HeaderMargins;
			}
            else if (this.notificationBadgeSettings != null && propChangeInfo.Source == this.notificationBadgeSettings)
            {
                this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChangeInfo);
            }
			else if( this.appearanceHolder != null && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				propId = PropertyIds.Appearance;
			}

			// Sub-objects that match none of the checks above are reported as a generic Group
			// change.
			this.NotifyPropChange( propId, propChangeInfo );
		}

		#region ISerializable Members

		[SecurityPermission(SecurityAction.Demand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            if (this.ShouldSerializeAppearance())
                Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty(info, "Enabled", this.Enabled);

			if ( this.ShouldSerializeHeaderVisible( ) )
				Utils.SerializeProperty(info, "HeaderVisible", this.HeaderVisible);

            if (this.ShouldSerializeHeaderMargins())
            {
                Utils.SerializeProperty(info, "HeaderMargins", this.HeaderMargins);
            }

			if ( this.ShouldSerializeText( ) )
				Utils.SerializeProperty(info, "Text", this.Text);

			if ( this.ShouldSerializeVisible( ) )
				Utils.SerializeProperty(info, "Visible", this.Visible);

            // Notification badge display
            if (ShouldSerializeNotificationBadgeText())
                Utils.SerializeProperty(info, "NotificationBadgeText", NotificationBadgeText);

            if (ShouldSerializeNotificationBadgeSettings())
                Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);
        }

        //	DESERIALIZATION CTOR - Used to support ISerializable
        //
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> object.</param>
		/// <param name="context">The <see cref="StreamingContext"/> object.</param>
		protected UltraListViewGroup( SerializationInfo info, StreamingContext context )
        {
            // Reset first, so properties missing from the stream keep their defaults. Only entries
            // whose ShouldSerialize returned true were written.
            this.Reset();

            SerializationInfoEnumerator e = info.GetEnumerator();
			while (e.MoveNext())
			{

				SerializationEntry entry = e.Current;

				switch (entry.Name)
				{
                    case "Appearance":
                        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder);
                        break;

					case "Enabled":
						this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
						break;

					case "HeaderVisible":
						this.headerVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.headerVisible);
						break;

					case "HeaderMargins":
						this.headerMargins = (Margins)Utils.DeserializeProperty( entry, typeof( Margins ), this.headerMargins );
						break;

					case "Text":
						this.text = (string)Utils.DeserializeProperty(entry, typeof(string), this.text);
						break;

					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.visible);
						break;

                    case "NotificationBadgeText":
                        this.notificationBadgeText = (string)Utils.DeserializeProperty(entry, typeof(string), this.notificationBadgeText);
                        break;

                    case "NotificationBadgeSettings":
                        // This goes through the property setter so the change handler is hooked.
                        // The appearance and margins, by contrast, are assigned to fields and
                        // hooked later in OnDeserialization.
                        this.NotificationBadgeSettings = (NotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(NotificationBadgeSettings), this.notificationBadgeSettings);
                        break;
				}
			}
		}
		#endregion ISerializable Members

		#region IDeserializationCallback Members

		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(Object sender)
		{
			// Deserialized appearance and margins objects come back without this group's handler,
			// so their change events are hooked here. Otherwise later edits to them would not be
			// reported.
			if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			if ( null != this.headerMargins )
				this.headerMargins.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			// Allow derived classes the opportunity to handle anything they may have that needs
			// to do some initialization at deserialization time
			this.OnDeserialization(sender);
		}

		/// <summary>
		/// This overridable method is called after OnDeserialization has been completed. Classes derived from
		/// this class should override this method if they have any addtion members they need initialized 
		/// when an instance of this object is deserialized
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(Object sender) { }

		#endregion // IDeserializationCallback Members

		#endregion //Private Methods
		#endregion //Methods

        #region INotificationBadgeProvider Members


        /// <summary>
        /// Returns or sets the text to display on a notification badge. This property or any other properties in the <see cref="NotificationBadgeSettings"/> object will cause a notification display to appear.
        /// </summary>
        /// <remarks>
        /// <para class="body">By setting this property you specify that a notification display should be rendered for this instance. Whenever this property’s value is set (or reset) to null and the <see cref="NotificationBadgeSettings"/> property on this instance doesn’t have any properties set a notification display will not be rendered.</para>
        /// <para class="body">Note that this property is only used when rendering notification displays for non-toast views, such as UVLs and Dockable Windows. For toast views the <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings.ToastText"/> property is used.</para>
        /// </remarks>
        /// <seealso cref="ResetNotificationBadgeText"/>
        /// <seealso cref="NotificationBadgeSettings"/>
        /// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/>
        /// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings.ToastText"/>
        [Localizable(true), LocalizedCategory("LC_Appearance"), LocalizedDescription("UltraListViewGroup_P_NotificationBadgeText")]
        public string NotificationBadgeText
        {
            get { return notificationBadgeText; }
            set
            {
                if (this.NotificationBadgeText != value)
                {
                    this.notificationBadgeText = value;
                    NotifyPropChange(PropertyIds.NotificationBadgeText);
                }
            }
        }

        /// <summary>
        /// Determines if the <see cref="NotificationBadgeText"/> property should be serialized.
        /// </summary>
        /// <returns>True if the property has been changed and should be persisted; otherwise false.</returns>
        /// <seealso cref="NotificationBadgeText"/>
        /// <seealso cref="ResetNotificationBadgeText"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeNotificationBadgeText()
        {
            // Both null and empty badge text count as the default.
            return !string.IsNullOrEmpty(notificationBadgeText);
        }

        /// <summary>
        /// Resets the <see cref="NotificationBadgeText"/> property to its default value.
        /// </summary>
        /// <seealso cref="NotificationBadgeText"/>
        /// <seealso cref="ShouldSerializeNotificationBadgeText"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNotificationBadgeText()
        {
            this.NotificationBadgeText = null;
        }

        
        /// <summary>
        /// Returns or sets an object responsible for providing settings to control the appearance and behavior of notification badges.
        /// </summary>
        /// <remarks>
        /// <para class="body">This is a multi-level aggregate object (the classes which derive from <see cref="NotificationBadgeSettingsBase"/>) that provides the notification badge’s appearance settings, such as what image to show, whether to animate it, etc…, as well as the toast’s appearance and behavior settings. If an instance of the <see cref="NotificationBadgeSettings"/> class has any of it’s properties set it will cause a notification badge to be displayed in the end-user area where the notifications are displayed. For example, setting the <see cref="NotificationBadgeSettings.ImageHorizontalAlign"/> property might cause the notification display to appear on a UVL item and setting the <see cref="NotificationBadgeSettings.ToastBehavior"/> property to <i>DisplayAfterNotification</i> would cause the UVL item’s owner to display a toast when the class’s <see cref="NotificationBadgeText"/> property is set.</para>
        /// </remarks>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("UltraListViewGroup_P_NotificationBadgeSettings"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                if (null == this.notificationBadgeSettings)
                {
                    this.notificationBadgeSettings = new NotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }
            set
            {
                // The handler is moved from the old settings object to the new one, so a replaced
                // object no longer raises changes on this group. Assigning null is how Reset
                // clears the settings.
                if (this.notificationBadgeSettings != value)
                {
                    if (null != this.notificationBadgeSettings)
                        this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.notificationBadgeSettings = value;

                    if (null != this.notificationBadgeSettings)
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Returns true if the object has a instance of NotificationBadgeSettings associated with it
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNotificationBadgeSettings { get { return null != this.notificationBadgeSettings; } }

        /// <summary>
        /// Indicates whether the <see cref="NotificationBadgeSettings"/> property needs to be persisted.
        /// </summary>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            // still need to serialize if the subobject has changes (but
            // only if the subobject was actually created in the first place
            if (null != this.notificationBadgeSettings)
                return this.notificationBadgeSettings.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="NotificationBadgeSettings"/> property to its default state.
        /// </summary>
        public void ResetNotificationBadgeSettings()
        {
            this.NotificationBadgeSettings = null;
        }

        /// <summary>
        /// Called to get the bounds for a notification badge associated with this object.
        /// </summary>
        /// <returns>A <see cref="System.Drawing.Rectangle"/> in screen coordinates where the top left of the rectangle is where the badge should be anchored.</returns>
        protected virtual Rectangle GetNotificationBadgeBounds()
        {
            UltraListViewGroupHeaderUIElement groupHeaderElement = this.HeaderUIElement;

            if (groupHeaderElement == null)
                return Rectangle.Empty;

            // The rectangle is the header element's Rect, taken as is without conversion to screen
            // coordinates.
            Rectangle result = groupHeaderElement.Rect;

            // call a method to prepare the child elements
            groupHeaderElement.VerifyChildElements();

            // For Default and IconArea, the badge anchors to the header image, then to the header
            // text, and otherwise to the whole header element. TextArea uses the text only,
            // falling back to the whole element.
            DisplayArea prefDisplayArea = ((INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea;
            switch (prefDisplayArea)
            {
                case DisplayArea.Default:
                case DisplayArea.IconArea:
                    Rectangle imageRect = this.GetImageArea();
                    if (imageRect != Rectangle.Empty)
                    {
                        result = imageRect;
                        break;
                    }
                    else
                    {
                        // if no image available then used text area
                        Rectangle textRect = this.GetTextArea();

                        if (textRect != Rectangle.Empty)
                        {
                            result = textRect;
                            break;
                        }
                        else
                        {
                            // Otherwise EntireElement (which has already been assigned to Result)
                        }
                    }
                    break;
                case DisplayArea.TextArea:
                    Rectangle tRect = this.GetTextArea();
                    if (tRect != Rectangle.Empty)
                    {
                        result = tRect;
                    }
                    break;

            }

            return result;
        }

        private Rectangle GetImageArea()
        {
            UltraListViewGroupHeaderUIElement groupHeaderElement = this.HeaderUIElement;

            if (groupHeaderElement == null)
                return Rectangle.Empty;

            // get child element of type ImageUIElement
            UIElement element = groupHeaderElement.GetDescendant(typeof(ImageUIElement));
            return element != null ? element.Rect : Rectangle.Empty;
        }

        private Rectangle GetTextArea()
        {
            UltraListViewGroupHeaderUIElement groupHeaderElement = this.HeaderUIElement;

            if (groupHeaderElement == null)
                return Rectangle.Empty;

            // get child element of type TextUIElement
            UIElement element = groupHeaderElement.GetDescendant(typeof(TextUIElement));
            return element != null ? element.Rect : Rectangle.Empty;
        }

        ComponentRole INotificationBadgeProvider.ComponentRole
        {
            get
            {
                UltraListView ulv = this.Control;

                return ulv != null ? ulv.ComponentRole : null;
            }
        }

        Rectangle INotificationBadgeProvider.GetNotificationBadgeBounds()
        {
            return this.GetNotificationBadgeBounds();
        }

        INotificationBadgeSettingsOwner INotificationBadgeProvider.NotificationBadgeOwner
        {
            get { return this; }
        }

        string INotificationBadgeProvider.NotificationBadgeText
        {
            get { return this.NotificationBadgeText; }
        }

        NotificationBadgeSettingsResolved INotificationBadgeProvider.NotificationBadgeSettingsResolved
        {
            get
            {
                if (null == this.notificationBadgeSettingsResolved)
                {
                    // The resolved badge settings are created once and reused. They fall back to
                    // the group-notification-badge styling role.
                    this.notificationBadgeSettingsResolved = new NotificationBadgeSettingsResolved(this) { DefaultUIRoleName = UltraListViewRoleInfo.ToName(UltraListViewApplicationStylingRole.ListViewGroupNotificationBadge) };
                }

                return this.notificationBadgeSettingsResolved;
            }
        }

        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get { return this.notificationBadgeSettings; }
        }

        INotificationBadgeSettingsOwner 
            INotificationBadgeSettingsOwner.Parent
        {
            get
            {
                UltraListView ulv = this.Control;

                // Badge settings that are not set on the group are inherited from the control's
                // group proxy. With no control there is no parent.
                return ulv != null ? ulv.GroupNotificationSettingsProxy : null;
            }
        }

        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get { return this.HasNotificationBadgeSettings; }
        }

        /// <summary>
        /// Disposes of resources used by this object
        /// </summary>
        protected override void OnDispose()
        {
            // Unhook from the events.
            //
            if (null != this.appearanceHolder)
            {
                // The handlers are removed before the sub-objects are dropped, so disposed objects
                // cannot call back into this group.
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearanceHolder = null;
            }

            if (null != this.headerMargins)
            {
                this.headerMargins.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.headerMargins.Dispose();
                this.headerMargins = null;
            }

            if (null != this.notificationBadgeSettings)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.notificationBadgeSettings.Dispose();
                this.notificationBadgeSettings = null;
            }

            if (null != this.notificationBadgeSettingsResolved)
            {
                this.notificationBadgeSettingsResolved.Dispose();
                this.notificationBadgeSettingsResolved = null;
            }

            base.OnDispose();
        }

        private System.Windows.Forms.AccessibleObject headerAccessibilityObject;

        /// <summary>
        /// Returns the associated AccessibleObject for this object.
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.AccessibleObject HeaderAccessibilityObject
        {
            get 
            {
                if (this.headerAccessibilityObject == null)
                {
                    UltraListView ownerControl = this.Control;

                    if (ownerControl != null)
                    {
                        // The accessible object is created once, on the first access after the
                        // group has a control. Before that, this returns null.
                        this.headerAccessibilityObject = ownerControl.CreateAccessibilityInstance(this);
                    }
                }
                return this.headerAccessibilityObject;
            }
        }
        #endregion //INotificationBadgeProvider Members

        #region UltraListViewGroupTypeConverter Class

        /// <summary>
		/// TypeConverter for <see cref="UltraListViewGroup"/>
		/// </summary>
		public sealed class UltraListViewGroupTypeConverter : TypeConverter
		{
			/// <summary>
			/// Determines whether this converter can convert an object in the specified source type to the native type of the converter.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">A Type that represents the type you wish to convert to.</param>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			/// <summary>
			/// Converts a specified value to the native type of the converter.
			/// </summary>
			/// <param name="context">A ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo used to specify the culture to which the value will be converted.</param>
			/// <param name="value">The Object containing the value to be converted. </param>
			/// <param name="destinationType">The Type to which you wish to convert the value.</param>
			/// <returns>The Object that represents the converted value.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == null )
					throw new ArgumentNullException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_13" ) );

				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) && value is UltraListViewGroup )
				{
					// The designer emits code that calls the public parameterless constructor.
					// Properties are then written separately, and the parent collection is set
					// later through InitCollection.
					System.Reflection.ConstructorInfo cInfo = ((UltraListViewGroup)value).GetType().GetConstructor( new Type[0] );
					if ( cInfo != null )
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor( cInfo, new object[0], false );
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion // UltraListViewGroupTypeConverter Class

        #region HeaderAccessibleObject

        public class HeaderAccessibleObject : AccessibleObjectWrapper
        {
            private UltraListViewGroup group;

            public HeaderAccessibleObject(UltraListViewGroup group)
            {
                if (group == null)
                {
                    throw new ArgumentNullException("group");
                }

                this.group = group;
            }

            #region Overridden Version Of Provider

            public override Rectangle Bounds
            {
                get
                {
                    Rectangle boundsResult = Rectangle.Empty;

                    UIElement headerElement = this.group.HeaderUIElement;

                    if (headerElement != null)
                    {
                        boundsResult = headerElement.Rect;
                    }

                    System.Windows.Forms.Control ownerControl = this.group.Control;

                    if (ownerControl != null)
                    {
                        // The header rect is in control coordinates and is converted to screen
                        // coordinates only when the group has a control. An empty rect marks the
                        // header as off-screen in State.
                        boundsResult = ownerControl.RectangleToScreen(boundsResult);
                    }

                    return boundsResult;
                }
            }

            public override AccessibleObject GetChild(int index)
            {
                return null;
            }

            public override int GetChildCount()
            {
                return 0;
            }


            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return this.group.Control;

            }

            public override string Name
            {
                get
                {
                    // An explicitly set accessible name takes priority over the group's resolved
                    // text.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                    {
                        return name;
                    }
                    return this.group.TextResolved;

                }

                set
                {
                    base.Name = value;

                }
            }

            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    // Down through right are just delegating responsibility to the header object.
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Up:

                        // Directional navigation is passed to the header UI element. Without a
                        // control or a header element that is currently laid out, there is
                        // nothing to navigate to.
                        UltraListViewGroupHeaderUIElement headerElement = this.group.HeaderUIElement;
                        return headerElement != null ? headerElement.Navigate(navdir) : null;

                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return null;

                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        return null;
                }

                return base.Navigate(navdir);
            }

            public override AccessibleObject Parent
            {
                get
                {
                    // This needs the group to belong to a control.
                    return this.group.Control.AccessibilityObject;
                }
            }

            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.Grouping;
                }
            }

            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates returnResult = AccessibleStates.None;

                    Rectangle bounds = this.Bounds;
                    if (bounds.IsEmpty)
                    {
                        returnResult |= AccessibleStates.Offscreen;
                    }

                    return returnResult;

                }
            }

            public override string Value
            {
                get
                {
                    return this.group.TextResolved;

                }

                set
                {
                    // Setting Value changes the group's Text, so it raises the normal
                    // property-change notification.
                    this.group.Text = value;
                }
            }
            #endregion  // Overridden Version Of Provider

            public UltraListViewGroup Group
            {
                get
                {
                    return this.group;
                }
            }
        }
        #endregion  // HeaderAccessibleObject
    }
	#endregion // UltraListViewGroup Class
}
