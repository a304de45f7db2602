using System;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Text;
using System.Xml.Schema;

using System.ComponentModel;
using Infragistics.Win.Touch;
using Infragistics.Win.Notifications;


namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Represents a grouping of sub-controls and special bar areas that aggregate and add functionality and a flexible appearance.
	/// </summary>
	public partial class UltraExplorerBar : UltraControlBase,
		Infragistics.Shared.IUltraLicensedComponent,
		Infragistics.Win.IImageListProvider,
		System.ComponentModel.ISupportInitialize,
		Infragistics.Shared.Serialization.ICodeDomSerializableEX,
		Infragistics.Win.ISelectionManager,
		Infragistics.Win.IItemContainer,
		System.Configuration.IPersistComponentSettings,
		Infragistics.Win.IValidatorClient,
		IGestureConsumer,
		INotificationBadgeSettingsOwner
	{
		#region Public Properties

		#region CurrentState

		/// <summary>
		/// Returns the current state of the control
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		public UltraExplorerBarStates CurrentState
		{
			get 
			{
				// Flags start empty and are OR-ed in one by one; each test is independent, so the
				// order of the checks does not change the result.
				UltraExplorerBarStates states = 0;

				UltraExplorerBarItem item = this.ActiveItem;
				UltraExplorerBarGroup group = this.ActiveGroup;

				// ActiveGroupExists and ActiveItemExists are held back while animation runs, but
				// the positional flags below are still set from the same group or item.
				if ( group != null && !this.IsAnimationActive )
					states |= UltraExplorerBarStates.ActiveGroupExists;

				if ( group != null && group.Expanded )
					states |= UltraExplorerBarStates.ActiveGroupExpanded;

				if ( group != null && group.VisibleIndex == 0 )
					states |= UltraExplorerBarStates.ActiveGroupIsFirstGroup;

				// With no visible groups Count - 1 is -1, so a group whose VisibleIndex is -1
				// would also match here.
				if ( group != null && group.VisibleIndex == this.VisibleGroups.Count - 1 )
					states |= UltraExplorerBarStates.ActiveGroupIsLastGroup;

				if ( item != null && !this.IsAnimationActive )
					states |= UltraExplorerBarStates.ActiveItemExists;

				if ( item != null && item.ActivateableIndex == 0 )
					states |= UltraExplorerBarStates.ActiveItemIsFirstItemInGroup;

				if ( item != null && item.Group != null && item.ActivateableIndex == item.Group.ActivateableItems.Count - 1 )
					states |= UltraExplorerBarStates.ActiveItemIsLastItemInGroup;

				if ( item != null && item.Group != null && item.Group == this.LastVisibleGroup )
					states |= UltraExplorerBarStates.ActiveItemIsInLastGroup;

				if ( item != null && item.Group != null && item.Group.VisibleIndex == 0 )
					states |= UltraExplorerBarStates.ActiveItemIsInFirstGroup;

				// Built from the two existence flags already set above, so during animation this
				// stays clear even when an active group or item is present.
				if ( ( states & UltraExplorerBarStates.ActiveGroupExists ) != 0
					|| ( states & UltraExplorerBarStates.ActiveItemExists ) != 0 )
					states |= UltraExplorerBarStates.ActiveGroupOrItemExists;

				// The item half tests the item's own VisibleIndex, which is its position within
				// its group, so the first item of any group counts as first.
				if ( ( group != null && group.VisibleIndex == 0 ) || ( item != null && item.VisibleIndex == 0 ) )
					states |= UltraExplorerBarStates.ActiveGroupOrItemIsFirst;

				if ( ( group != null && group == this.LastVisibleGroup ) || ( item != null && item.Group != null && item.VisibleIndex == item.Group.VisibleItems.Count - 1 ) )
					states |= UltraExplorerBarStates.ActiveGroupOrItemIsLast;

				// The VisibleIndex > 0 test guards the index - 1 lookup into VisibleGroups;
				// likewise the Count - 1 bound below guards index + 1.
				if ( this.IsExplorerBarStyle && group != null && group.VisibleIndex > 0 && this.VisibleGroups[group.VisibleIndex - 1].Expanded )
					states |= UltraExplorerBarStates.GroupPreceedingActiveGroupExpanded;

				if ( this.IsExplorerBarStyle  && item != null && item.Group != null && item.Group.VisibleIndex > 0 && this.VisibleGroups[item.Group.VisibleIndex - 1].Expanded )
					states |= UltraExplorerBarStates.GroupPreceedingActiveItemGroupExpanded;

				if ( !this.IsExplorerBarStyle && group != null && group.VisibleIndex > 0 && this.VisibleGroups[group.VisibleIndex - 1].Selected )
					states |= UltraExplorerBarStates.GroupPreceedingActiveGroupSelected;

				if ( this.IsExplorerBarStyle && group != null && group.VisibleIndex < this.VisibleGroups.Count - 1 && this.VisibleGroups[group.VisibleIndex + 1].Expanded )
					states |= UltraExplorerBarStates.GroupFollowingActiveGroupExpanded;

				if ( this.IsExplorerBarStyle && item != null && item.Group != null && item.Group.VisibleIndex < this.VisibleGroups.Count - 1 && this.VisibleGroups[item.Group.VisibleIndex + 1].Expanded )
					states |= UltraExplorerBarStates.GroupFollowingActiveItemGroupExpanded;

				// display style
				if ( this.IsListbarStyle || this.IsToolboxStyle)
					states |= UltraExplorerBarStates.ListbarMode;
				if ( this.IsExplorerBarStyle )
					states |= UltraExplorerBarStates.ExplorerBarMode;
				if ( this.IsVisualStudio2005ToolboxStyle )
					states |= UltraExplorerBarStates.VisualStudio2005ToolboxMode;
				if ( this.IsInEditMode )
					states |= UltraExplorerBarStates.InEditMode;
				if ( this.IsOutlookNavigationPaneStyle )
					states |= UltraExplorerBarStates.OutlookNavigationPaneMode;
				if ( !this.IsExplorerBarStyle && group != null && group.Selected
					)
					states |= UltraExplorerBarStates.ActiveGroupIsSelected;

				if ( this.VisibleGroups.Count > 0 )
					states |= UltraExplorerBarStates.VisibleGroupExists;

				if ( !this.IsExplorerBarStyle && this.LastVisibleGroup != null && this.LastVisibleGroup.Selected )
					states |= UltraExplorerBarStates.LastGroupIsSelected;

				if ( this.IsExplorerBarStyle && this.ColumnCountResolved > 1 )
					states |= UltraExplorerBarStates.IsMultiColumn;

				if ( this.GetTargetForTabNextFromActiveGroupOrItem() != null )
					states |= UltraExplorerBarStates.CanTabNextFromActiveGroupOrItem;

				if ( this.GetTargetForTabPreviousFromActiveGroupOrItem() != null )
					states |= UltraExplorerBarStates.CanTabPreviousFromActiveGroupOrItem;

				if ( this.ActivateableGroupsAndItems.Count > 0 )
					states |= UltraExplorerBarStates.ActivateableGroupOrItemExists;
				
				// Unlike the checks above, this dereferences item.Group without a null test, so
				// any active item reaching here must belong to a group.
				if ( item != null && item == item.Group.LastFullyVisibleItem )
					states |= UltraExplorerBarStates.ActiveItemIsLastCurrentlyVisibleItemInGroup;

				if ( item != null && item == item.Group.FirstVisibleItem )
					states |= UltraExplorerBarStates.ActiveItemIsFirstCurrentlyVisibleItemInGroup;

				object lastVisible = this.LastCurrentlyVisibleActivateableGroupOrItem;
				if ( item != null && item == lastVisible
					|| group != null && group == lastVisible )
					states |= UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem;

				object firstVisible = this.FirstCurrentlyVisibleActivateableGroupOrItem;
				if ( item != null && item == firstVisible
					|| group != null && group == firstVisible )
					states |= UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem;

				// An active item takes precedence; the active group's edit setting is only
				// consulted when no item is active.
				if ( item != null )
				{
					if ( item.IsActivateable && item.SettingsResolved.AllowEdit )
						states |= UltraExplorerBarStates.ActiveGroupOrItemIsEditable;
				}
				else if ( group != null )
				{
					if ( group.IsActivateable && group.SettingsResolved.AllowEdit )
						states |= UltraExplorerBarStates.ActiveGroupOrItemIsEditable;
				}

				if ( this.IsOutlookNavigationPaneStyle && this.IsQuickCustomizeButtonActive )
					states |= UltraExplorerBarStates.QuickCustomizeButtonActive;

				if ( this.IsOutlookNavigationPaneStyle && group != null && group.NavigationOverflowButtonUIElement != null )
					states |= UltraExplorerBarStates.ActiveGroupInOverflowArea;

				// Finds the boundary of the overflow area: the active group is flagged as first
				// overflow group when the entry just before it in ActivateableGroupsAndItems is an
				// item or a group with no overflow button element.
				if ( IsOutlookNavigationPaneStyle && group != null && group.NavigationOverflowButtonUIElement != null )
				{
					int activeIndex = this.ActivateableGroupsAndItems.IndexOf( group );
					// An index of 0 (nothing precedes it) or -1 (not in the list) leaves the flag
					// clear, so a group at the very start is never marked as first overflow group.
					if ( activeIndex > 0 )
					{
						UltraExplorerBarGroup g = this.ActivateableGroupsAndItems[ activeIndex - 1 ] as UltraExplorerBarGroup;
						if ( g == null || g.NavigationOverflowButtonUIElement == null )
							states |= UltraExplorerBarStates.ActiveGroupIsFirstActivateableOverflowGroup;
					}
				}

				if ( group != null && group.ActivateableIndex == this.ActivateableGroups.Count - 1 )
					states |= UltraExplorerBarStates.ActiveGroupIsLastActivateableGroup;

				if ( this.IsNavigationPaneFlyoutVisible )
					states |= UltraExplorerBarStates.NavigationPaneFlyoutVisible;

				if ( item != null && item.SettingsResolved.Style == Infragistics.Win.UltraWinExplorerBar.ItemStyle.StateButton )
					states |= UltraExplorerBarStates.ActiveItemIsStateButton;

				return states;
			}
		}

		#endregion
		#region EventManager

		/// <summary>
		/// Returns the event manager for the control. Internal.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraExplorerBarEventManager EventManager
		{
			get
			{
				// Created lazily and kept for the life of the control, so every caller shares one
				// event manager.
				if ( this.eventManager == null )
					this.eventManager = new UltraExplorerBarEventManager( this );

				return this.eventManager;
			}
		}

		#endregion 
		#region ForeColor

		/// <summary>
		/// Gets/sets the color used to display text. Not used, setting not browsable.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override System.Drawing.Color ForeColor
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
		#region Groups

		/// <summary>
		/// Gets a collection of UltraExplorerBarGroups contained by this UltraExplorerBar.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_Groups")]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[Editor( typeof(GroupsItemsTypeEditor), typeof(System.Drawing.Design.UITypeEditor) ) ]
		public UltraExplorerBarGroupsCollection Groups
		{
			get 
			{
				// Create the Groups collection on demand
				//
				if( null == this.groups )
				{ 
					this.groups = new UltraExplorerBarGroupsCollection( this );
					this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return  this.groups;

			}
		}

		/// <summary>
		/// Indicates whether the Groups collection should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeGroups()
		{
			// An unset or empty collection is not serialized; reading through the field avoids
			// creating the collection just to check it.
			if ( this.groups != null && this.groups.Count > 0 )
				return true;

			return false;
		}

		/// <summary>
		/// Resets the Groups property
		/// </summary>
		/// <remarks><p class="body">Calling this method cause the <b>Count</b> property of the <b>Groups</b> collection to return zero.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetGroups()
		{
			if ( this.groups != null )
				this.groups.Clear();
		}

		#endregion // Groups
		#region GroupSettings

		/// <summary>
		/// UltraExplorerBarGroupSettings that contains settings that will apply to all of UltraExplorerBarGroups in the control.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_GroupSettings")]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public UltraExplorerBarGroupSettings GroupSettings
		{
			get
			{ 
				// Create on demand
				//
				if ( null == this.groupSettings )
				{
					this.groupSettings = new UltraExplorerBarGroupSettings( this );
					this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.groupSettings;
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected bool ShouldSerializeGroupSettings() 
		{
			// The getter is used rather than the field, so calling this creates the settings
			// object on demand and the field read below cannot be null.
			if ( this.GroupSettings.ShouldSerialize() )
				return true;

			return this.groupSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetGroupSettings()
		{
			if ( this.groupSettings != null )
				this.groupSettings.Reset();
		}

        internal bool HasGroupSettings
        {
            get
            {
                return this.ShouldSerializeGroupSettings();
            }
        }

		#endregion // GroupSettings
		#region GroupSpacing

		/// <summary>
		/// Indicates the spacing between groups. Only valid in Explorer Bar mode.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_GroupSpacing")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int GroupSpacing
		{
			get
			{
				return this.groupSpacing;
			}
			set
			{
				if ( value != this.groupSpacing )
				{
					// Accepted range is 0 to 100 inclusive; the check runs only when the value
					// differs, so reassigning the current value never throws.
					if ( value < 0 ||
						value > 100 )
						throw new System.ArgumentOutOfRangeException( SR.GetString( "LE_V2_Exception_33" ) );

					this.groupSpacing = value;

					// recalculate the positions
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					
					// dirty the element positions
					if ( this.IsExplorerBarStyle )
						this.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.GroupSpacing );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeGroupSpacing() 
		{
			// 15 is the default; it must stay in step with ResetGroupSpacing and the field's
			// initial value, or the designer would serialize or drop the wrong value.
			return this.groupSpacing != 15;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetGroupSpacing()
		{
			this.GroupSpacing = 15;
		}

		#endregion // GroupSpacing
		#region ImageListLarge

		/// <summary>
		/// Gets/sets the ImageList to use for large group and item images
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ImageListLarge")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public System.Windows.Forms.ImageList ImageListLarge
		{
			get { return this.imageListLarge; }
			set
			{
				if (value != this.imageListLarge)
				{
					this.imageListLarge = value;

					this.NotifyPropChange( PropertyIds.ImageListLarge );
				}
			}
		}

		/// <summary>
		/// Method that is used by the designer to determine if the property should be serialized. For internal use only.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeImageListLarge()
		{
			return null != this.imageListLarge;
		}

		/// <summary>
		/// The ImageListLarge property should be reset
		/// </summary> 
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetImageListLarge()
		{
			this.ImageListLarge = null;
		}

		#endregion // ImageListLarge
		#region ImageListSmall

		/// <summary>
		/// Gets/sets the ImageList to use for small group and item images
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ImageListSmall")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public System.Windows.Forms.ImageList ImageListSmall
		{
			get
			{
				return this.imageListSmall;
			}
			set
			{
				if (value != this.imageListSmall)
				{
					this.imageListSmall = value;

					this.NotifyPropChange( PropertyIds.ImageListSmall );
				}
			}
		}

		/// <summary>
		/// Method that is used by the designer to determine if the property should be serialized. For internal use only.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeImageListSmall()
		{
			return null != this.imageListSmall;
		}

		/// <summary>
		/// The ImageListSmall property should be reset
		/// </summary> 
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetImageListSmall()
		{
			this.ImageListSmall = null;
		}

		#endregion // ImageListSmall
		#region ImageSizeLarge

		/// <summary>
		/// Gets/sets the size of large group and item images
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ImageSizeLarge")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size ImageSizeLarge
		{
			get
			{
				return this.imageSizeLarge;
			}
			set
			{
				if ( value != this.imageSizeLarge )
				{
					this.imageSizeLarge = value;

					// recalculate the positions
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					// Header image size is cached, so it has to be marked stale together with the
					// group positions or headers would keep the old size.
					this.cachedGroupHeaderImageSizeDirty = true;
					this.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.ImageSizeLarge );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeImageSizeLarge() 
		{
			// 32x32 is the default large size, matching ResetImageSizeLarge.
			return this.imageSizeLarge != new System.Drawing.Size( 32, 32 );
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageSizeLarge()
		{
			this.ImageSizeLarge = new System.Drawing.Size( 32, 32 );
		}

		#endregion // ImageSizeLarge
		#region ImageSizeSmall

		/// <summary>
		/// Gets/sets the size of small group and item images
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ImageSizeSmall")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size ImageSizeSmall
		{
			get
			{
				return this.imageSizeSmall;
			}
			set
			{
				if ( value != this.imageSizeSmall )
				{
					this.imageSizeSmall = value;

					// recalculate the positions
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					this.cachedGroupHeaderImageSizeDirty = true;
					this.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.ImageSizeSmall );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeImageSizeSmall() 
		{
			// 16x16 is the default small size, matching ResetImageSizeSmall.
			return this.imageSizeSmall != new System.Drawing.Size( 16, 16 );
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageSizeSmall()
		{
			this.ImageSizeSmall = new System.Drawing.Size( 16, 16 );
		}

		#endregion // ImageSizeSmall
		#region ImageTransparentColor

		/// <summary>
		/// Gets/sets the color that is treated as transparent in group and item images
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ImageTransparentColor")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public System.Drawing.Color ImageTransparentColor
		{
			get
			{
				return this.imageTransparentColor;
			}
			set
			{
				if ( value != this.imageTransparentColor )
				{
					this.imageTransparentColor = value;

					this.NotifyPropChange( PropertyIds.ImageTransparentColor );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeImageTransparentColor() 
		{
			return this.imageTransparentColor != System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageTransparentColor()
		{
			this.ImageTransparentColor = System.Drawing.Color.Transparent;
		}

		#endregion // ImageTransparentColor
		#region ItemSettings

		/// <summary>
		/// UltraExplorerBarItemSettings that contains settings that will apply to all UltraExplorerBarItems in the control.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_ItemSettings")]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public UltraExplorerBarItemSettings ItemSettings
		{
			get
			{ 
				// Create on demand
				//
				if ( null == this.itemSettings )
				{
					this.itemSettings = new UltraExplorerBarItemSettings( this );
					this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.itemSettings;
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected bool ShouldSerializeItemSettings() 
		{
			// Going through the getter creates the settings on demand, so the field read below is
			// never null.
			if ( this.ItemSettings.ShouldSerialize() )
				return true;

			return this.itemSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemSettings()
		{
			if ( this.itemSettings != null )
				this.itemSettings.Reset();
		}

		internal bool HasItemSettings
		{
			get
			{
				return this.ShouldSerializeItemSettings();
			}
		}

		#endregion // ItemSettings
		#region KeyActionMappings

		/// <summary>
		/// Gets the key action mappings
		/// </summary>
		[Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraExplorerBarKeyActionMappingsCollection KeyActionMappings
		{
			get
			{	
				// Create the KeyMappings collection on demand
				//
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new UltraExplorerBarKeyActionMappingsCollection();

				return this.keyActionMappings;
			}
		}

		#endregion // KeyActionMappings
		#region Margins

		/// <summary>
		/// Returns or sets the margins that will apply to the explorer bar. Margins are the space between the edge of the items inside the explorer bar and the edge of the visible area. The margins are specified in pixels.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_Margins")]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public Margins Margins 
		{
			get
			{
				// Create the Margins on demand
				//
				if ( null == this.margins )
				{
					// -1 on a side means unset; MarginsResolved replaces it with a style-dependent
					// default.
					this.margins = new Margins( -1, -1, -1, -1, false );
					this.margins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.margins;
			}
		}

		/// <summary>
		/// Method that is used by the designer to determine if the property should be serialized. For internal use only.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeMargins()
		{
			// Reading through the property creates the Margins object when it does not yet exist.
			return this.Margins.ShouldSerialize();
		}

		/// <summary>
		/// Method to reset the Margins property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetMargins()
		{
			if ( null != this.margins )
			{
				this.margins.Reset();

				// Reset changes every side, so the resolved cache and visible group layout must be
				// rebuilt; otherwise MarginsResolved would keep returning the old values.
				this.marginsResolvedDirty = true;
				this.VisibleGroupsManager.VisibleGroupsDirty = true;

				if ( this.UIElement != null )
					this.UIElement.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// Returns the margins that will apply to the explorer bar. This will differ from the actual Margins collection if default settings need to be applied to actual settings in the margins collection. 
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		public Margins MarginsResolved
		{
			get
			{
				// Rebuilt only when dirty or not yet built. For example Margins (-1, 5, -1, -1) in
				// Explorer Bar style resolve to (15, 5, 15, 15), and in other styles to (0, 5, 0,
				// 0).
				if ( this.marginsResolvedDirty || null == this.marginsResolved )
				{
					this.marginsResolved = new Margins( 0, 0, 0, 0, false );

					if ( this.Margins.Left == -1 )
						this.marginsResolved.Left = this.IsExplorerBarStyle ? 15 : 0;
					else
						this.marginsResolved.Left = this.Margins.Left;

					if ( this.Margins.Top == -1 )
						this.marginsResolved.Top = this.IsExplorerBarStyle ? 15 : 0;
					else
						this.marginsResolved.Top = this.Margins.Top;

					if ( this.Margins.Right == -1)
						this.marginsResolved.Right = this.IsExplorerBarStyle ? 15 : 0;
					else
						this.marginsResolved.Right = this.Margins.Right;

					if ( this.Margins.Bottom == -1 )
						this.marginsResolved.Bottom = this.IsExplorerBarStyle ? 15 : 0;
					else
						this.marginsResolved.Bottom = this.Margins.Bottom;

					this.marginsResolvedDirty = false;
				}

				return this.marginsResolved;
			}
		}

		#endregion // Margins
		#region NavigationAllowGroupReorder

		/// <summary>
		/// Returns or sets a boolean that indicates whether groups can be permanently dragged and reordered in the control.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationAllowGroupReorder")]
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		public bool NavigationAllowGroupReorder
		{
			get
			{
				return this.navigationAllowGroupReorder;
			}
			set
			{
				if ( value != this.navigationAllowGroupReorder )
				{
					this.navigationAllowGroupReorder = value;

					if ( this.IsOutlookNavigationPaneStyle )
					{
						this.VisibleGroupsManager.GroupPositionsDirty = true;

						// Update forces an immediate repaint so the reordered header layout shows
						// at once instead of waiting for the next paint.
						this.DirtyChildElements( true );
						this.Update();
					}

					this.NotifyPropChange( PropertyIds.NavigationAllowGroupReorder );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected bool ShouldSerializeNavigationAllowGroupReorder() 
		{
			// Default is true, so only false is serialized.
			return this.navigationAllowGroupReorder != true;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNavigationAllowGroupReorder()
		{
			this.NavigationAllowGroupReorder = true;
		}

		#endregion // NavigationAllowGroupReorder
		#region NavigationCurrentGroupAreaHeaderVisible

		/// <summary>
		/// Returns or sets a boolean that determines the visibility of the headers of the current group.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationCurrentGroupAreaHeaderVisible")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public bool NavigationCurrentGroupAreaHeaderVisible
		{
			get
			{
				return this.navigationCurrentGroupAreaHeaderVisible;
			}
			set
			{
				if ( value != this.navigationCurrentGroupAreaHeaderVisible )
				{
					this.navigationCurrentGroupAreaHeaderVisible = value;

					this.DirtyChildElements();

                    this.NotifyPropChange(PropertyIds.NavigationCurrentGroupAreaHeaderVisible);
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected bool ShouldSerializeNavigationCurrentGroupAreaHeaderVisible() 
		{
			return this.navigationCurrentGroupAreaHeaderVisible != true;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNavigationCurrentGroupAreaHeaderVisible()
		{
			this.NavigationCurrentGroupAreaHeaderVisible = true;
		}

		#endregion // NavigationCurrentGroupAreaHeaderVisible
		#region NavigationCurrentGroupAreaMinHeight

		/// <summary>
		/// Returns or sets the minimum height of the current group area.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationCurrentGroupAreaMinHeight")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int NavigationCurrentGroupAreaMinHeight
		{
			get
			{
				return this.navigationCurrentGroupAreaMinHeight;
			}
			set
			{
				this.SetNavigationCurrentGroupAreaMinHeight( value, true );
			}
		}

		private void SetNavigationCurrentGroupAreaMinHeight( int value, bool verify )
		{
			if ( value != this.navigationCurrentGroupAreaMinHeight )
			{
				// The value must lie in 0 to Height - 1 when verified. Reset passes verify false
				// so the default can be restored even when the control is shorter than that
				// default.
				if ( verify && ( value < 0 || value >= this.Height ) )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString( "Invalid value for NavigationCurrentGroupAreaMinHeight!" ) );

				this.navigationCurrentGroupAreaMinHeight = value;

				if ( this.IsOutlookNavigationPaneStyle )
				{
					this.VisibleGroupsManager.GroupPositionsDirty = true;
					this.DirtyChildElements();
				}

				this.NotifyPropChange( PropertyIds.NavigationCurrentGroupAreaMinHeight );
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeNavigationCurrentGroupAreaMinHeight() 
		{
			return this.navigationCurrentGroupAreaMinHeight != UltraExplorerBar.DEFAULT_NAVIGATION_CURRENT_GROUP_AREA_MIN_HEIGHT;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNavigationCurrentGroupAreaMinHeight()
		{
			this.SetNavigationCurrentGroupAreaMinHeight( UltraExplorerBar.DEFAULT_NAVIGATION_CURRENT_GROUP_AREA_MIN_HEIGHT, false );
		}
		#endregion // NavigationCurrentGroupAreaMinHeight
		#region NavigationCurrentGroupAreaUIElement

		/// <summary>
		/// Returns the UIElement for the current group header element
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationCurrentGroupAreaUIElement")]
		public GroupUIElement NavigationCurrentGroupAreaUIElement
		{
			get
			{
				// Walks the live element tree on every call, so the result reflects the current
				// layout and is null while no group area element exists.
				GroupAreaUIElement groupAreaElem = this.ControlUIElement.GetDescendant( typeof( GroupAreaUIElement ) ) as GroupAreaUIElement;

				if ( groupAreaElem != null )
					return groupAreaElem.GetDescendant( typeof( GroupUIElement ) ) as GroupUIElement;

				return null;
			}
		}

		#endregion // NavigationCurrentGroupAreaUIElement
		#region NavigationMaxGroupHeaders

		/// <summary>
		/// Returns or sets the maximum number of group headers to display. Default is -1 (calculated based on size).
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationMaxGroupHeaders")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int NavigationMaxGroupHeaders
		{
			get
			{
				return this.navigationMaxGroupHeaders;
			}
			set
			{
				if ( value != this.navigationMaxGroupHeaders )
				{
					// -1 is the lowest accepted value and means the count is calculated from the
					// size; 0 and above set a fixed maximum.
					if ( value < -1 )
						throw new System.ArgumentOutOfRangeException( Shared.SR.GetString( "Invalid value for NavigationMaxGroupHeaders!" ) );

					this.navigationMaxGroupHeaders = value;

					if ( this.IsOutlookNavigationPaneStyle )
					{
						this.VisibleGroupsManager.GroupPositionsDirty = true;
						this.DirtyChildElements( true );
						this.Update();
					}

					this.NotifyPropChange( PropertyIds.NavigationMaxGroupHeaders );
				}
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected internal bool ShouldSerializeNavigationMaxGroupHeaders() 
		{
			return this.navigationMaxGroupHeaders != -1;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNavigationMaxGroupHeaders()
		{
			this.NavigationMaxGroupHeaders = -1;
		}

		#endregion // NavigationMaxGroupHeaders
		#region NavigationOverflowButtonAreaAppearance

		/// <summary>
		/// Returns or sets the overflow button area's AppearanceBase object, use the HasNavigationOverflowButtonAreaAppearance property to determine if this object has had its Appearance set.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraExplorerBar_P_NavigationOverflowButtonAreaAppearance")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase NavigationOverflowButtonAreaAppearance
		{
			get
			{
				// Create the appearance on demand
				//
				if ( null == this.navigationOverflowButtonAreaAppearanceHolder )
				{ 
					this.navigationOverflowButtonAreaAppearanceHolder = new AppearanceHolder();
					this.navigationOverflowButtonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is re-pointed at the control's Appearances collection on every
				// access, so a holder created before that collection was set still resolves
				// against it.
				this.navigationOverflowButtonAreaAppearanceHolder.Collection = this.Appearances;

				return this.navigationOverflowButtonAreaAppearanceHolder.Appearance;
			}
			set
			{
				// Assignment proceeds when no holder exists, when it holds no appearance yet, or
				// when the value differs; assigning the same appearance again is then a no-op.
				if ( null == this.navigationOverflowButtonAreaAppearanceHolder ||
					false == this.navigationOverflowButtonAreaAppearanceHolder.HasAppearance ||
					value != this.navigationOverflowButtonAreaAppearanceHolder.Appearance )
				{ 
					// Create the appearance on demand
					//
					if ( null == this.navigationOverflowButtonAreaAppearanceHolder )
					{ 
						this.navigationOverflowButtonAreaAppearanceHolder = new AppearanceHolder();
						this.navigationOverflowButtonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.navigationOverflowButtonAreaAppearanceHolder.Collection = this.Appearances;

					this.navigationOverflowButtonAreaAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.NavigationOverflowButtonAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Returns a boolean that indicates whether the NavigationOverflowButtonAreaAppearance has been set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		public bool HasNavigationOverflowButtonAreaAppearance
		{
			get
			{
				if ( null != this.navigationOverflowButtonAreaAppearanceHolder )
					return this.navigationOverflowButtonAreaAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Indicates whether the object should be serialized, and is used in the ShouldSerialize() methods
		/// </summary>
		protected bool ShouldSerializeNavigationOverflowButtonAreaAppearance() 
		{
			// With no holder or no appearance set there is nothing to write, so the holder itself
			// is consulted only once an appearance exists.
			if ( this.HasNavigationOverflowButtonAreaAppearance )
				return this.navigationOverflowButtonAreaAppearanceHolder.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the object to initial setting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNavigationOverflowButtonAreaAppearance()
		{
			// Nothing is reset or notified when no appearance was ever set, so Reset on an
			// untouched control raises no change notification.
			if ( this.HasNavigationOverflowButtonAreaAppearance )
			{
				this.navigationOverflowButtonAreaAppearanceHolder.Reset();

				this.NotifyPropChange( PropertyIds.NavigationOverflowButtonAreaAppearance );
			}
		}

		#endregion // NavigationOverflowButtonAreaAppearance
		#endregion // Public Properties
	}
}
