#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Security.Permissions;


using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;

using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System.Configuration;
using System.Drawing.Printing;
using System.Runtime.Versioning;
#endregion Using directives

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBar Class

	/// <summary>
	/// Control used to create navigation panes
	/// </summary>
    public partial class UltraExplorerBar : UltraControlBase, IUltraLicensedComponent, IImageListProvider, ISupportInitialize, ICodeDomSerializableEX, ISelectionManager, IItemContainer, IPersistComponentSettings, IValidatorClient, IGestureConsumer, INotificationBadgeSettingsOwner
	{
		#region SubObjectPropChanged

		/// <summary>
		/// Invoked when a property of a sub object changes.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property change</param>
		protected void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// A control being torn down must not recalculate layout or raise notifications for its
			// sub-objects.
			if ( this.Disposing || this.IsDisposed )
				return;

			// Before the handle exists the layout is also marked dirty to be rebuilt on first use;
			// the change is still handled and notified below.
			if ( !this.Created )
			{
				this.VisibleGroupsManager.GroupPositionsDirty = true;
				this.VisibleGroupsManager.VisibleGroupsDirty = true;
				this.DirtyChildElements( false );
			}

			// Header heights are cached per group, so any group settings change drops them here,
			// before the appearance branch can return early.
			if ( propChangeInfo.Source == this.groupSettings )
				this.Groups.DirtyCachedHeaderHeights();

			// The holder may not have been created yet, so HasAppearance guards the RootAppearance
			// access.
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );

				// Image and font affect header size, so group positions are recomputed only for
				// those two; other appearance changes just repaint.
				if ( propChangeInfo.FindPropId( AppearancePropIds.Image ) != null ||
					propChangeInfo.FindPropId( AppearancePropIds.FontData ) != null )
					this.VisibleGroupsManager.GroupPositionsDirty = true;

				this.AllContainerControlsNeedRefresh = true;
				this.DirtyChildElements();
				return;
			}

			// The sub-object branches below are exclusive; each returns once handled, so one
			// change is routed to exactly one owner.
			if ( propChangeInfo.Source == this.groupSettings )
			{
				this.NotifyPropChange( PropertyIds.GroupSettings, propChangeInfo );

				// A style change makes cached item metrics stale and can leave scroll offsets
				// outside the new content, so both are reset.
				if ( propChangeInfo.FindPropId( PropertyIds.Style ) != null )
				{
					this.Metrics.Item.ResetCachedMetrics();
					this.ResetAllGroupItemScrollPositions();
				}

				this.VisibleGroupsManager.GroupPositionsDirty = true;

				// Hiding or showing headers changes which groups can be activated.
				if ( propChangeInfo.FindPropId( PropertyIds.HeaderVisible ) != null )
					this.VisibleGroupsManager.ActivateableGroupsDirty = true;

				// Bumping both versions makes cached visible-item lists and sort order rebuild on
				// next access.
				if ( propChangeInfo.FindPropId( PropertyIds.ItemSort ) != null ||
					propChangeInfo.FindPropId( PropertyIds.ItemSortComparer ) != null )
				{
					this.VisibleItemsVersion++;
					this.itemSortVersion++;
				}

				this.BumpItemHeightVersion();
				this.BumpItemPositionsVersion();
				this.AllContainerControlsNeedRefresh = true;
				this.DirtyChildElements();
				this.AccessibilityNotifyClientsInternal( AccessibleEvents.Reorder, -1 );
				return;
			}

			if ( propChangeInfo.Source == this.itemSettings )
			{
				this.NotifyPropChange( PropertyIds.ItemSettings, propChangeInfo );

				// Only these item settings change item size or layout; any other item setting
				// needs a repaint only.
				if ( propChangeInfo.FindPropId( AppearancePropIds.Image ) != null ||
					propChangeInfo.FindPropId( AppearancePropIds.FontData ) != null ||
					propChangeInfo.FindPropId( PropertyIds.Style ) != null ||
					propChangeInfo.FindPropId( PropertyIds.Indent ) != null ||
					propChangeInfo.FindPropId( PropertyIds.Height ) != null ||
					propChangeInfo.FindPropId( PropertyIds.MaxLines ) != null )
				{
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					this.BumpItemHeightVersion();
					this.BumpItemPositionsVersion();
				}

				this.DirtyChildElements();
				this.AccessibilityNotifyClientsInternal( AccessibleEvents.Reorder, -1 );
				return;
			}

			// Badge settings are created lazily, so a null field must not match a null Source.
			if ( this.notificationBadgeSettings != null && propChangeInfo.Source == this.notificationBadgeSettings )
			{
				this.NotifyPropChange( PropertyIds.NotificationBadgeSettings, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.appearances )
			{
				this.NotifyPropChange( PropertyIds.Appearances, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.groups )
			{
				PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

				// an image change only requires the affected elements to be refreshed
				if ( trigger != null && trigger.PropId is AppearancePropIds &&
					(AppearancePropIds)trigger.PropId == AppearancePropIds.Image )
				{
					// The item is looked up from the change chain; when the image change belongs
					// to a group rather than an item, the whole control element is refreshed
					// instead.
					UltraExplorerBarItem item = propChangeInfo.FindSource( typeof( UltraExplorerBarItem ) ) as UltraExplorerBarItem;

					Infragistics.Win.UIElement element;
					if ( item == null )
						element = this.UIElement;
					else
						element = item.UIElement;

					if ( element != null )
						element.DirtyChildElements( true );

					return;
				}

				// Checking or unchecking an item does not alter which groups are shown or can be
				// activated, so the visible and activatable group lists are kept.
				if ( propChangeInfo.FindPropId( PropertyIds.Checked ) == null )
				{
					this.VisibleGroupsManager.VisibleGroupsDirty = true;
					this.VisibleGroupsManager.ActivateableGroupsDirty = true;
				}

				// These properties change how tall an item area is, so scrollbar metrics, group
				// positions and the item height and position versions all have to be redone.
				if ( propChangeInfo.FindPropId( PropertyIds.Style ) != null ||
					propChangeInfo.FindPropId( PropertyIds.ItemAreaOuterMargins ) != null ||
					propChangeInfo.FindPropId( PropertyIds.ItemAreaInnerMargins ) != null ||
					propChangeInfo.FindPropId( PropertyIds.BorderStyleItemArea ) != null ||
					propChangeInfo.FindPropId( PropertyIds.MaxLines ) != null ||
					propChangeInfo.FindPropId( PropertyIds.ContainerHeight ) != null )
				{
					this.ResetScrollbarMetrics();
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					this.BumpItemHeightVersion();
					this.BumpItemPositionsVersion();
				}

				this.DirtyChildElements();

				// at design time a container height change is not passed on
				bool isDesignTimeContainerHeightChange = this.DesignMode &&
					propChangeInfo.FindPropId( PropertyIds.ContainerHeight ) != null;

				// Only a container height change made at design time is held back; every other
				// group change is still passed to listeners.
				if ( !isDesignTimeContainerHeightChange )
					this.NotifyPropChange( PropertyIds.Groups, propChangeInfo );

				this.AccessibilityNotifyClientsInternal( AccessibleEvents.Reorder, -1 );
				return;
			}

			if ( propChangeInfo.Source == this.margins )
			{
				this.NotifyPropChange( PropertyIds.Margins, propChangeInfo );
				this.marginsResolvedDirty = true;
				this.VisibleGroupsManager.GroupPositionsDirty = true;
				this.DirtyChildElements();
				return;
			}

			// A scroll bar look change can alter the space left for groups, so the visible group
			// set is rebuilt.
			if ( propChangeInfo.Source == this.scrollBarLook )
			{
				this.VisibleGroupsManager.VisibleGroupsDirty = true;
				this.NotifyPropChange( PropertyIds.ScrollBarLook, propChangeInfo );
				return;
			}

			// Both appearance holders below are created on demand, so each Has check guards the
			// RootAppearance access.
			if ( this.HasNavigationOverflowButtonAreaAppearance &&
				propChangeInfo.Source == this.navigationOverflowButtonAreaAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.NavigationOverflowButtonAreaAppearance, propChangeInfo );
				return;
			}

			if ( this.HasNavigationSplitterAppearance &&
				propChangeInfo.Source == this.navigationSplitterAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.NavigationSplitterAppearance, propChangeInfo );
			}
		}

		/// <summary>
		/// Returns the handler used to listen for sub object property changes.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created once and cached so the same delegate instance is used for both += and
				// -=; a new delegate each time would keep -= from removing the one subscribed.
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion SubObjectPropChanged

		#region Public Properties

		#region AcceptsFocus
		/// <summary>
		/// Gets/sets whether the control will accept focus in webstyle mode
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_AcceptsFocus")]
        [LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AcceptsFocus
		{
			get { return this.acceptsFocus; }
			set
			{
				if (value != this.acceptsFocus)
				{
					this.acceptsFocus = value;
					// Whether the control can be selected depends on the resolved value, so the
					// control style is brought in line before repainting.
					this.VerifySelectableControlStyleSetting();
					this.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.AcceptsFocus );
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		protected bool ShouldSerializeAcceptsFocus()
		{
			return ( this.acceptsFocus != DefaultableBoolean.Default );
		}

		/// <summary>
		/// Resets AcceptsFocus to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAcceptsFocus()
		{
			this.AcceptsFocus = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resolves AcceptsFocus.  If it's set to the default state, it resolves to true
		/// for the explorer bar and Visual Studio 2005 toolbox styles only.
		/// If it's any other value, return that value.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AcceptsFocusResolved
		{
			get
			{
				// Default resolves by view style: true only for the explorer bar and Visual Studio
				// 2005 toolbox styles.
				switch ( this.AcceptsFocus )
				{
					case DefaultableBoolean.Default:
						return ( this.IsExplorerBarStyle || this.IsVisualStudio2005ToolboxStyle );
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False:
						return false;
					default:
						Debug.Fail( "Invalid AcceptsFocus enum!" );
						return false;
				}
			}			
		}
		#endregion AcceptsFocus
		#region ActiveGroup
		/// <summary>
		/// Gets/sets the active group as a group. Note, this property change will fire
		/// a ActiveGroupChanging event first to allow the change to be canceled.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarGroup ActiveGroup
		{
			get { return this.activeGroup; }
			set
			{
				if ( value != this.activeGroup )
				{
					// A group from another explorer bar, or one that cannot be activated, is
					// rejected before the Changing event is raised.
					if ( value != null && value.ExplorerBar != this )
						throw new ArgumentException( SR.GetString("LE_V2_Exception_25") );

					if ( value != null && !value.IsActivateable )
						throw new ArgumentException( SR.GetString("LE_V2_Exception_26") );
					// Listeners can cancel through the Changing event; when canceled nothing below
					// runs and the active group stays as it was.
					CancelableGroupEventArgs e = new CancelableGroupEventArgs( value, false );
					this.FireEvent( UltraExplorerBarEventIds.ActiveGroupChanging, e );
					if ( e.Cancel == false )
					{
						// Suppresses editor leave handling while the active object changes; the
						// finally block clears it even if a handler throws.
						this.dontProcessOnLeaveEditor = true;

						try
						{
							UltraExplorerBarGroup oldGroup = this.activeGroup;
							UltraExplorerBarItem oldItem = this.activeItem;

							this.activeGroup = value;
							// Group and item activation are exclusive, so activating a group
							// always clears the active item.
							this.activeItem = null;
							this.isQuickCustomizeButtonActive = false;

							bool groupHeightChanged = false;

							// Both the new and the old group may draw a different header height in
							// the active state, so either one dirties its cached height.
							if ( this.activeGroup != null &&
								this.activeGroup.DoesHeaderHeightChangeWithState( GroupHeaderState.Active ) )
							{
								this.activeGroup.DirtyCachedHeaderHeight();
								groupHeightChanged = true;
							}

							if ( oldGroup != null &&
								oldGroup.DoesHeaderHeightChangeWithState( GroupHeaderState.Active ) )
							{
								oldGroup.DirtyCachedHeaderHeight();
								groupHeightChanged = true;
							}

							if ( groupHeightChanged == true)
							{
								if (this.activeGroup != null || oldGroup != null)
								{
									// force recreation of all visible groups collections
									this.VisibleGroupsManager.VisibleGroupsDirty = true;
									// Verified right away so the rebuilt group lists reflect the
									// new header heights before the repaint below.
									this.VisibleGroupsManager.VerifyVisibleGroups();
								}
							}

							this.DirtyChildElements();
							this.NotifyPropChange( PropertyIds.ActiveGroup );
							this.FireEvent( UltraExplorerBarEventIds.ActiveGroupChanged, new GroupEventArgs( value ) );

							// exit edit mode on the previously active object
							if ( oldItem != null && oldItem.IsInEditMode )
								this.ExitEditMode( oldItem );
							else if ( oldGroup != null && oldGroup.IsInEditMode )
								this.ExitEditMode( oldGroup );

							// The accessibility focus event is raised only when there is a new
							// active group; setting it to null raises none.
							if (this.ActiveGroup != null)
								this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, this.GetAccessibleIndex(this.ActiveGroup));
						}
						finally
						{
							this.dontProcessOnLeaveEditor = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets the active item
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarItem ActiveItem
		{
			get
			{
				// An item removed from the control keeps no owner, so a stale active item is
				// dropped on read and null is returned.
				if (this.activeItem != null && this.activeItem.ExplorerBar == null)
				{
					this.activeItem = null;
				}

				return this.activeItem;
			}
			set
			{
				if ( value != this.activeItem )
				{
					if ( value != null && value.ExplorerBar != this )
						throw new ArgumentException( SR.GetString("LE_V2_Exception_27") );

					// In explorer bar style an item inside a collapsed group cannot become active.
					if ( true == this.IsExplorerBarStyle &&
						value != null && value.Group != null && !value.Group.Expanded )
						throw new ArgumentException( SR.GetString("LER_Exception_CannotActivateItemInCollapsedGroup") );

					if ( value != null && !value.IsActivateable )
						throw new ArgumentException( SR.GetString("LE_V2_Exception_28") );

					// A canceled ActiveItemChanging leaves both the active item and the active
					// group unchanged.
					CancelableItemEventArgs e = new CancelableItemEventArgs( value, false );
					this.FireEvent( UltraExplorerBarEventIds.ActiveItemChanging, e );
					if ( e.Cancel == false )
					{
						this.dontProcessOnLeaveEditor = true;
						try
						{
							UltraExplorerBarItem oldItem = this.activeItem;
							UltraExplorerBarGroup oldGroup = this.activeGroup;

							this.activeItem = value;
							// Activating an item clears the active group, the mirror of the
							// ActiveGroup setter.
							this.activeGroup = null;

							this.isQuickCustomizeButtonActive = false;

							this.DirtyChildElements();
							this.NotifyPropChange( PropertyIds.ActiveItem );
							this.FireEvent( UltraExplorerBarEventIds.ActiveItemChanged, new ItemEventArgs( value ) );

							// exit edit mode on the previously active object
							if ( oldItem != null && oldItem.IsInEditMode )
								this.ExitEditMode( oldItem );
							else if ( oldGroup != null && oldGroup.IsInEditMode )
								this.ExitEditMode( oldGroup );

							// Raised only when an item remains active after the change.
							if (this.ActiveItem != null)
								this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, this.GetAccessibleIndex(this.ActiveItem));
						}
						finally
						{
							this.dontProcessOnLeaveEditor = false;
						}
					}
				}
			}
        }
        #endregion ActiveGroup
		#region AnimationEnabled

		/// <summary>
		/// When true, activating an item will animate the group contents while the group opens
		/// or closes.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_AnimationEnabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool AnimationEnabled
		{
			get{ return this.animationEnabled; }
			set
			{
				if ( value != this.animationEnabled )
				{
					this.animationEnabled = value;
					this.NotifyPropChange( PropertyIds.AnimationEnabled );
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		protected bool ShouldSerializeAnimationEnabled()
		{
			return ( this.animationEnabled != true );
		}

		/// <summary>
		/// Resets AnimationEnabled to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAnimationEnabled()
		{
			this.AnimationEnabled = true;
		}

		/// <summary>
		/// Determines if we're actually animating the control.
		/// </summary>
		internal bool AnimationEnabledResolved
		{
			get
			{
				// Animation runs only when enabled and the view style is explorer bar, toolbox or
				// listbar; other styles never animate.
				if ( false == this.AnimationEnabled )
					return false;

				return ( this.IsExplorerBarStyle ||
						this.IsToolboxStyle ||
						this.IsListbarStyle );
			}
		}
		#endregion AnimationEnabled
		#region AnimationSpeed

		/// <summary>
		/// Determines the speed the control will animate on process (e.g., expanding or collapsing a group),
		/// when animation is enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_AnimationSpeed")]
		[LocalizedCategory("LC_Behavior")]
		public AnimationSpeed AnimationSpeed
		{
			get
			{
				return this.animationSpeed;
			}
			set
			{
				if ( value != this.animationSpeed )
				{
					// Undefined numeric enum values are rejected, but only when they differ from
					// the current value.
					if ( !Enum.IsDefined( typeof( AnimationSpeed ), value ) )
					{
						throw new InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_29") );
					}

					this.animationSpeed = value;
					this.NotifyPropChange( PropertyIds.AnimationSpeed );
				}
			}
		}

	
		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		protected internal bool ShouldSerializeAnimationSpeed()
		{
			return ( this.animationSpeed != UltraWinExplorerBar.AnimationSpeed.Medium );
		}

		/// <summary>
		/// Resets AnimationSpeed to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAnimationSpeed()
		{
			this.AnimationSpeed = UltraWinExplorerBar.AnimationSpeed.Medium;
		}
			
		#endregion AnimationSpeed
		#region Appearance

		/// <summary>
		/// Returns or sets the 'base' appearance for the control. Note that this is
		/// not used for printing or UIElements.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first access and hooked to the sub-object handler so
				// appearance changes reach OnSubObjectPropChanged.
				if ( this.appearanceHolder == null )
				{
					// the holder serializes the Appearance object with the control
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// AppearanceHolder is used for various properties. The collection must be set when the 
				// Appearance property is accessed in case the same appearance holder is used for something
				// else and the collection is null.
				//
				this.appearanceHolder.Collection = this.Appearances;
				
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// Assignment goes through when there is no holder, the holder has no appearance
				// yet, or the value differs; an equal value on an existing appearance is ignored.
				if ( this.appearanceHolder == null || 
					false == this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						// the holder serializes the Appearance object with the control
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// AppearanceHolder is used for various properties. The collection must be set when the 
					// Appearance property is accessed in case the same appearance holder is used for something
					// else and the collection is null.
					//
					this.appearanceHolder.Collection = this.Appearances;
					
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// The serializer will use this to determine if the appearance should be persisted
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get 
			{ 
				// Reading HasAppearance never creates the holder, unlike reading Appearance.
				return this.appearanceHolder == null ? false : this.appearanceHolder.HasAppearance; 
			}
		}

		/// <summary>
		/// Returns true if the Appearance property needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			// Without a holder or appearance there is nothing to persist.
			return this.HasAppearance ? this.appearanceHolder.ShouldSerialize() : false;
		}
		
		/// <summary>
		/// Resets the Appearance property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion Appearance
		#region Appearances

		/// <summary>
		/// A collection of user-defined named appearances which can be 
		/// referenced by the 'Appearance' property. This is the only
		/// mechanism by which this control knows the meaning of appearances
		/// whos names are in of the form "$*"
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances
		{
			get
			{
				// always safe never to return null
				if (null == this.appearances)
				{
					// There will always be only one appearances collection for a control.
					// Since we have to pass in the control to it - for styling support, we
					// can no longer leave it as a read only public field.
					//
					this.appearances = new AppearancesCollection( this );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
			set
			{
				if ( value != this.appearances )
				{
                    // The old collection is unhooked before replacement so its changes stop
                    // reaching this control; null is accepted and leaves nothing hooked.
                    if (this.appearances != null)
                        this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.appearances = value;

					if (this.appearances != null)
                        this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

			
		/// <summary>
		/// ShouldSerialize routine for handling persistence of the object as an child property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// better be safe and check for null
			return (appearances     != null &&
				appearances.Count >  0);
		}

		/// <summary>
		/// Reset routine for handling persistence of the object as an child property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetAppearances()
		{
			if( null != appearances )
			{
				// Unhooked before being released so the dropped collection cannot raise changes
				// into this control.
				appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
			}
		}

		#endregion Appearances
		#region AutoScrollStyle

		/// <summary>
		/// Gets/sets the auto scroll behavior
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraExplorerBar_P_AutoScrollStyle")]
		public AutoScrollStyle AutoScrollStyle
		{
			get 
			{ 
				return this.autoScrollStyle;
			}
			set
			{
				if (this.AutoScrollStyle != value)
				{
					autoScrollStyle = value;
					this.NotifyPropChange( PropertyIds.AutoScrollStyle );
				}
			}
		}

		internal AutoScrollStyle AutoScrollStyleResolved
		{
			get
			{
				if (this.AutoScrollStyle == AutoScrollStyle.None)
					return AutoScrollStyle.None;

				// Any value other than None resolves to BringActiveControlIntoView, and only in
				// styles that support scrollable groups.
				if (this.CurrentStyleSupportsScrollableGroups)
					return AutoScrollStyle.BringActiveControlIntoView;
				else
					return AutoScrollStyle.None;
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoScrollStyle()
		{
			// None is the default, so only non-None values are persisted.
			return ( this.AutoScrollStyle != AutoScrollStyle.None );
		}

		/// <summary>
		/// Resets AutoScrollStyle to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoScrollStyle()
		{
			this.autoScrollStyle = AutoScrollStyle.None;
		}
		#endregion AutoScrollStyle
        #region BackColor
		/// <summary>
		/// Overridden.
		/// Returns or sets the background color for the control.
		/// </summary>
		/// <remarks>
        /// <para class="body">
        /// <b>Note: </b>This property is not browsable or serialized.
        /// </para>
		/// </remarks>
		/// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.Settings"/>
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
		}

		/// <summary>
		/// Overridden.
		/// Returns or sets the background image for the control.
		/// </summary>
		/// <remarks>
        /// <para class="body">
        /// <b>Note: </b>This property is not browsable or serialized.
        /// </para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
		{
			get
			{
                return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
        }
		#endregion BackColor
        #region BorderStyle

		/// <summary>
		/// Gets/sets the border style that will be displayed for the control's <see cref="Groups"/>.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_BorderStyle")]
        [LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				if ( value != this.borderStyle )
				{
					if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					{
						throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_30"));
					}

					this.borderStyle = value;

					this.ResetScrollbarMetrics( );

					this.DirtyChildElements();
                    this.NotifyPropChange(PropertyIds.BorderStyle);
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBorderStyle()
		{
            return this.borderStyle != UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Resets BorderStyle to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Returns the resolved border style.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> This property takes app style into account if the <see cref="UltraControlBase.StyleSetName"/> and <see cref="UltraControlBase.StyleSet"/> properties are set.</para>
        /// </remarks>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
                // The resolution order decides whether the app style role is consulted before or
                // after the control's own value; a Default value at any stage falls through to the
                // next.
                ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder(this);

                if (orderInfo.UseStyleBefore)
                {
                    UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.ControlArea);

                    UIElementBorderStyle borderStyle = role.BorderStyle;

                    if (borderStyle != UIElementBorderStyle.Default)
                        return borderStyle;
                }

                if (orderInfo.UseControlInfo && (this.BorderStyle != UIElementBorderStyle.Default))
                    return this.BorderStyle;

                if (orderInfo.UseStyleAfter)
                {
                    UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.ControlArea);
                    UIElementBorderStyle borderStyle = role.BorderStyle;

                    if (borderStyle != UIElementBorderStyle.Default)
                        return borderStyle;
                }

				// With nothing set anywhere, the fallback depends on view style: none for explorer
				// bar, solid for XP and Office 2003/2007, inset for all others.
				if ( this.IsViewStyleExplorerBar )
				{
					return UIElementBorderStyle.None;
				}
				else if ( true == this.IsViewStyleXP )
				{
					return UIElementBorderStyle.Solid;
				}
				else if ( true == this.IsViewStyleOffice2003 )
				{
					return UIElementBorderStyle.Solid;
				}
				else if ( true == this.IsViewStyleOffice2007 )
				{
					return UIElementBorderStyle.Solid;
				}

                return UIElementBorderStyle.Inset;
			}
        }
        #endregion // BorderStyle
        #region CheckedItem

		/// <summary>
		/// Returns the item in the control that has its CheckState set to
		/// Checked
		/// </summary>
		/// <remarks>
		/// <p class="body">If more than one item in the control is checked, 
		/// this property will return the first.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarItem CheckedItem
		{
			get 
			{ 
				UltraExplorerBarItem item = null;

				// ExclusiveWithinGroup looks only at the group of the active group or active item;
				// with neither active the result is null.
				if ( this.StateButtonCheckStyleResolved == StateButtonCheckStyle.ExclusiveWithinGroup )
				{
					if ( this.ActiveGroup != null )
						item = this.ActiveGroup.CheckedItem;
					else if( this.ActiveItem != null )
						item = this.ActiveItem.Group.CheckedItem;
				}
				else if ( this.StateButtonCheckStyleResolved == StateButtonCheckStyle.ExclusiveWithinControl )
				{
					// ExclusiveWithinControl returns the first checked item found in group order.
					foreach ( UltraExplorerBarGroup group in this.Groups )
					{
						if ( group.CheckedItem != null )
						{
							item = group.CheckedItem;
							break;
						}
					}
				}

				// A checked item is only reported when its resolved style is StateButton; for
				// other check styles nothing is searched and null is returned.
				if ( item != null && item.SettingsResolved.Style == ItemStyle.StateButton )
					return item;

				return null;
			}
			set 
			{ 
				// Setting null does nothing; it does not uncheck the current item.
				if ( value != null )
					value.Checked = true;		
			}
        } 
        #endregion // CheckedItem
        #region ColumnCount

		/// <summary>
		/// Determines the number of columns which will be displayed by the control
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_ColumnCount")]
        [LocalizedCategory("LC_Appearance")]
		public int ColumnCount
		{
			get{ return this.columnCount; }
			set
			{
				if ( value != this.columnCount )
				{
					// Allowed range is 1 to 10; values outside throw, for example 0 or 11.
					if ( value < 1 || value > 10 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V2_Exception_31") );

					this.columnCount = value;
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					// Group positions are always marked dirty, but only explorer bar style
					// repaints right away since the column layout is drawn only there.
					if (this.IsExplorerBarStyle)
						this.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.ColumnCount );
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		protected internal bool ShouldSerializeColumnCount()
		{
			return ( this.columnCount != 1 );
		}

		/// <summary>
		/// Resets ColumnCount to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnCount()
		{
			this.ColumnCount = 1;
		}
        #endregion ColumnCount
		#region ColumnSpacing

		/// <summary>
		/// Determines the amount of space between columns when <see cref="ColumnCount"/> is greater than one.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_ColumnSpacing")]
        [LocalizedCategory("LC_Appearance")]
		public int ColumnSpacing
		{
			get{ return this.columnSpacing; }
			set
			{
				if ( value != this.columnSpacing )
				{
					// Allowed range is 0 to 100 pixels; the default of 5 is the value not
					// persisted.
					if ( value < 0 || value > 100 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V2_Exception_32") );

					this.columnSpacing = value;
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					if (this.IsExplorerBarStyle)
						this.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.ColumnSpacing );
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize the property
		/// </summary>
		protected internal bool ShouldSerializeColumnSpacing()
		{
			return ( this.columnSpacing != 5 );
		}

		/// <summary>
		/// Resets ColumnSpacing to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnSpacing()
		{
			this.ColumnSpacing = 5;
		}
		#endregion   
        #endregion Public Properties

    }
    
    #endregion	UltraExplorerBar Class
}
