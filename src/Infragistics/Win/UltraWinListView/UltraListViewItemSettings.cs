namespace Infragistics.Win.UltraWinListView
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Security.Permissions;
	using System.Runtime.Serialization;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinListView;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	#endregion Using directives

	#region UltraListViewItemSettings

	/// <summary>
	/// Holds the setting used by the displayed items.
	/// </summary>
	/// <seealso cref="UltraListView.ItemSettings"/>	
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public class UltraListViewItemSettings : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Private Members
		
		private System.Drawing.Image defaultImage = null;

		private UltraListView control;

		internal static readonly bool defaultSubItemsVisibleInToolTipByDefault = false;

		private AppearanceHolder activeAppearanceHolder = null;
		private AppearanceHolder appearanceHolder = null;
		private DefaultableBoolean allowEdit = DefaultableBoolean.Default;
		private static readonly bool defaultHideSelection = true;
		private bool hideSelection = defaultHideSelection;

		private static readonly bool defaultHotTracking = false;

		private bool hotTracking = defaultHotTracking;
		private AppearanceHolder hotTrackingAppearanceHolder = null;
		private const LassoSelectMode defaultLassoSelectMode = Infragistics.Win.UltraWinListView.LassoSelectMode.None;
		private LassoSelectMode lassoSelectMode = defaultLassoSelectMode;
		private AppearanceHolder selectedAppearanceHolder = null;
		private static readonly SelectionType defaultSelectionType = SelectionType.Extended;
		private SelectionType selectionType = defaultSelectionType;
		private static readonly ItemTipStyle defaultTipStyle = ItemTipStyle.Automatic;
		private ItemTipStyle tipStyle = defaultTipStyle;
		private bool subItemsVisibleInToolTipByDefault = defaultSubItemsVisibleInToolTipByDefault;

		private ItemEditorOwner editorOwner;

		private Infragistics.Win.Notifications.NotificationBadgeSettings notificationBadgeSettings;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// The control may be null here; InitControl can supply it later.
		/// </summary>
		internal UltraListViewItemSettings( UltraListView control ) 
		{
			this.control = control;
		}

		#endregion // Constructor

		#region ActiveAppearance

		/// <summary>
		/// Gets/sets the appearance for the item when active.
		/// </summary>
		/// <seealso cref="HotTracking"/>
		/// <seealso cref="HasActiveAppearance"/>
		/// <seealso cref="SelectedAppearance"/>
		[LocalizedDescription("UltraListViewItemSettings_P_ActiveAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActiveAppearance 
		{
			get 
			{
				// The holder is created on first access and hooked to SubObjectPropChangeHandler,
				// so edits inside the appearance bubble up as ActiveAppearance changes.
				if ( null == this.activeAppearanceHolder )
				{
					this.activeAppearanceHolder = new AppearanceHolder( );

					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder may be created before a control is known, or the control may arrive
				// later through InitControl. The Appearances collection is attached lazily, on the
				// first access where Control is non-null.
				if (this.activeAppearanceHolder.Collection == null && this.Control != null)
					this.activeAppearanceHolder.Collection = this.Control.Appearances;

				return this.activeAppearanceHolder.Appearance;
			}			

			set
			{
				if ( null == this.activeAppearanceHolder )
				{
					this.activeAppearanceHolder = new AppearanceHolder( );

					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.activeAppearanceHolder.Collection == null && this.Control != null)
					this.activeAppearanceHolder.Collection = this.Control.Appearances;

				// Assigning the same appearance again raises no notification.
				if ( value != this.activeAppearanceHolder.Appearance )
				{
					this.activeAppearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.ActiveAppearance );
				}				
			}
		}

		/// <summary>
		/// Returns true of ActiveAppearance is set to a non-default state.
		/// </summary>
		/// <seealso cref="ActiveAppearance"/>
		[Browsable( false )]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasActiveAppearance
		{
			get 
			{
				if ( null != this.activeAppearanceHolder )
					return this.activeAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Returns true if the ActiveAppearance property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeActiveAppearance()
		{
			// The holder must exist and hold an appearance before the holder itself is asked
			// whether it needs serializing.
			if ( this.HasActiveAppearance )
				return this.activeAppearanceHolder.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the ActiveAppearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetActiveAppearance()
		{
			// The reset is skipped, with no notification, when no appearance was ever set. The
			// holder object itself is kept.
			if ( this.HasActiveAppearance )
			{
				this.activeAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.ActiveAppearance );
			}
		}

		#endregion // ActiveAppearance

		#region Appearance

		/// <summary>
		/// Sets/gets the appearance for a normal, un-selected, cell that isn't being hottracked.
		/// </summary>
		/// <seealso cref="HasAppearance"/>
		[LocalizedDescription("UltraListViewItemSettings_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance 
		{
			get 
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );

					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy attach to the control's Appearances collection as for
				// ActiveAppearance.
				if (this.appearanceHolder.Collection == null && this.Control != null)
					this.appearanceHolder.Collection = this.Control.Appearances;

				return this.appearanceHolder.Appearance;
			}			

			set
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );

					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.appearanceHolder.Collection == null && this.Control != null)
					this.appearanceHolder.Collection = this.Control.Appearances;

				if ( value != this.appearanceHolder.Appearance )
				{
					this.appearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.Appearance );
				}				
			}
		}

		/// <summary>
		/// Returns true of Appearance is set to a non-default state.
		/// </summary>
		/// <seealso cref="Appearance"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get 
			{
				if ( null != this.appearanceHolder )
					return this.appearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Returns true if the Appearance property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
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

		#endregion // Appearance

		#region AllowEdit

		/// <summary>
		/// Returns or sets a value that indicates if item editing is allowed.
		/// </summary>
		/// <remarks> <p class="body">This property is only used for editing data at runtime. If this property is set to False, no editing of any item results.</p></remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_AllowEdit")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowEdit
		{
			get
			{
				return this.allowEdit;
			}
			set
			{
				if (value != this.allowEdit)
				{
					this.allowEdit = value;

					this.NotifyPropChange( PropertyIds.AllowEdit );
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowEdit property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowEdit()
		{
			// Only the Default state counts as unset; both True and False are serialized.
			return this.allowEdit != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the AllowEdit property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowEdit()
		{
			this.AllowEdit = DefaultableBoolean.Default;
		}

		#endregion // AllowEdit

		#region Control

		/// <summary>
		/// Returns a reference to the associated control.
		/// </summary>
		[Browsable(false)]
		internal UltraListView Control
		{
			get { return this.control; }
		}

		#endregion Control

		#region DefaultImage

		/// <summary>
		/// Returns or sets the default image used for items.
		/// </summary>
		/// <remarks>
		/// <P>The DefaultImage Property returns/sets the default image associated with the item. If the <b>Image</b>/<b>Thumbnail</b> property for the item is not set and this property is set to some image, this image will be displayed with the items. This can be used to have a default image that will be used for items in case item image arent set.</P>
		/// </remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_DefaultImage")]		
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Image DefaultImage
		{
			get
			{
				return this.defaultImage;
			}

			set
			{
				// The comparison is by reference, so assigning a different Image instance with
				// identical pixels still notifies.
				if ( !object.ReferenceEquals( value, this.defaultImage ) )
				{
					this.defaultImage = value;

					this.NotifyPropChange( PropertyIds.DefaultImage );
				}
			}
		}

		/// <summary>
		/// Returns true if the DefaultImage property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeDefaultImage()
		{
			// Any non-null image counts as non-default.
			return this.defaultImage != null;
		}

		/// <summary>
		/// Resets the DefaultImage property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultImage()
		{
			this.DefaultImage = null;
		}

		#endregion // DefaultImage

		#region EditorOwner

		
		internal ItemEditorOwner EditorOwner
		{
			get
			{
				// Created on first use; later calls return the same owner.
				if ( null == this.editorOwner )
					this.editorOwner = new ItemEditorOwner( this );

				return this.editorOwner;
			}
		}


		#endregion // EditorOwner

		#region HideSelection

		/// <summary>
		/// Returns or sets a value that determines if the selection indicator(s) will be displayed if the control loses input focus.
		/// </summary>
		/// <value>see description</value>
		/// <remarks> <p class="body">The HideSelection Property returns/sets a value that determines if items show their selection appearance/indicator when the control loses focus or otherwise becomes inactive.</p></remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_HideSelection")]
		[LocalizedCategory("LC_Behavior")]
		public bool HideSelection
		{
			get { return this.hideSelection; }
			set
			{
				if (value != this.hideSelection)
				{
					this.hideSelection = value;

					this.NotifyPropChange( PropertyIds.HideSelection );					
				}
			}
		}

		/// <summary>
		/// Returns true if the HideSelection property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHideSelection()
		{
			// Serialized only when it differs from the default of true.
			return this.hideSelection != defaultHideSelection;
		}

		/// <summary>
		/// Resets the HideSelection property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHideSelection()
		{
			this.HideSelection = defaultHideSelection;
		}

		#endregion // HideSelection

		#region HotTracking

		/// <summary>
		/// Determines whether to make an element appear different when the mouse hovers over it. 
		/// </summary>
		/// <value>True/False</value>
		/// <remarks>
		/// <p class="body">The HotTracking Property determines whether or not to automatically apply special highlights to elements when they are under the mouse pointer. When you set this property to True, the Control will automatically change the appearance for any item that has the mouse over it. Setting it to False supresses special formatting for items that have the mouse over them.</p>
		/// <seealso cref="HotTrackingAppearance"/>
		/// </remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_HotTracking")]
		[LocalizedCategory("LC_Behavior")]
		public bool HotTracking
		{
			get { return this.hotTracking; }
			set
			{
				if ( value != this.hotTracking )
				{
					this.hotTracking = value;

					this.NotifyPropChange( PropertyIds.HotTracking );
				}
			}
		}

		/// <summary>
		/// Returns true if the HotTracking property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHotTracking()
		{
			return this.hotTracking != defaultHotTracking;
		}

		/// <summary>
		/// Resets the HotTracking property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTracking()
		{
			this.HotTracking = defaultHotTracking;
		}

		#endregion // HotTracking

		#region HotTrackingAppearance

		/// <summary>
		/// Gets/sets the appearance for the item when item is being hot tracked.
		/// </summary>
		[LocalizedDescription("UltraListViewItemSettings_P_HotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackingAppearance 
		{
			get 
			{
				// Same lazy create-and-hook pattern as the other appearance holders.
				if ( null == this.hotTrackingAppearanceHolder )
				{
					this.hotTrackingAppearanceHolder = new AppearanceHolder( );

					this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.hotTrackingAppearanceHolder.Collection == null && this.Control != null)
					this.hotTrackingAppearanceHolder.Collection = this.Control.Appearances;

				return this.hotTrackingAppearanceHolder.Appearance;
			}			

			set
			{
				if ( null == this.hotTrackingAppearanceHolder )
				{
					this.hotTrackingAppearanceHolder = new AppearanceHolder( );

					this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.hotTrackingAppearanceHolder.Collection == null && this.Control != null)
					this.hotTrackingAppearanceHolder.Collection = this.Control.Appearances;

				if ( value != this.hotTrackingAppearanceHolder.Appearance )
				{
					this.hotTrackingAppearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.HotTrackingAppearance );
				}				
			}
		}

		/// <summary>
		/// Returns true of HotTrackingAppearance is set to a non-default state.
		/// </summary>
		/// <seealso cref="HotTrackingAppearance"/>
		[Browsable( false )]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackingAppearance
		{
			get 
			{
				if ( null != this.hotTrackingAppearanceHolder )
					return this.hotTrackingAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Returns true if the HotTrackingAppearance property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHotTrackingAppearance()
		{
			if ( this.HasHotTrackingAppearance )
				return this.hotTrackingAppearanceHolder.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the HotTrackingAppearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackingAppearance()
		{
			if ( this.HasHotTrackingAppearance )
			{
				this.hotTrackingAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackingAppearance );
			}
		}

		#endregion // HotTrackingAppearance

		#region LassoSelectMode

		/// <summary>
		/// The LassoSelectMode Property returns/sets a value that determines whether and how the end user can select items by dragging a rubber band rectangle around them.
		/// </summary>
		/// <value>
		/// Determines whether and how the end user can select items by dragging a rubber band rectangle around them.
		/// </value>
		/// <returns>
		/// Determines whether and how the end user can select items by dragging a rubber band rectangle around them.
		/// </returns>
		[LocalizedDescription("UltraListViewItemSettings_P_LassoSelectMode")]
		[LocalizedCategory("LC_Behavior")]
		public LassoSelectMode LassoSelectMode
		{
			get
			{
				return this.lassoSelectMode;
			}

			set
			{
				if ( value != this.lassoSelectMode )
				{
					this.lassoSelectMode = value;

					this.NotifyPropChange( PropertyIds.LassoSelectMode );
				}
			}
		}

		/// <summary>
		/// Returns true if the LassoSelectMode property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLassoSelectMode()
		{
			return this.lassoSelectMode != defaultLassoSelectMode;
		}

		/// <summary>
		/// Resets the LassoSelectMode property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLassoSelectMode()
		{
			this.LassoSelectMode = defaultLassoSelectMode;
		}

		#endregion // LassoSelectMode

		#region SelectedAppearance

		/// <summary>
		/// The SelectedAppearance Property returns or sets the appearance for an item marked as being selected. 
		/// </summary>
		/// <value>AppearanceBase object</value>
		/// <returns>AppearanceBase object</returns>
		/// <remarks>
		/// <p class="body">The SelectedAppearance Property returns or sets the appearance for an item marked as being selected. The appearance is applied when the item is selected. To return/select the selected item, you use the .Selected property of the corresponding item. The selected state of an item is shown when the .Selected property is True and the value of the .HideSelection property is False. The HideSelection property determines whether the selection advanced in shown when the control doesn't have focus.</p>
		/// </remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SelectedAppearance 
		{
			get 
			{
				// Same lazy create-and-hook pattern as the other appearance holders.
				if ( null == this.selectedAppearanceHolder )
				{
					this.selectedAppearanceHolder = new AppearanceHolder( );

					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.selectedAppearanceHolder.Collection == null && this.Control != null)
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;

				return this.selectedAppearanceHolder.Appearance;
			}			

			set
			{
				if ( null == this.selectedAppearanceHolder )
				{
					this.selectedAppearanceHolder = new AppearanceHolder( );

					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.selectedAppearanceHolder.Collection == null && this.Control != null)
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;

				if ( value != this.selectedAppearanceHolder.Appearance )
				{
					this.selectedAppearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.SelectedAppearance );
				}				
			}
		}

		/// <summary>
		/// The HasSelectedAppearance Property returns true if the SelectedAppearance Property of the object has been set.
		/// </summary>
		/// <value>Boolean value</value>
		/// <returns>Boolean value</returns>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="ActiveAppearance"/>
		/// <seealso cref="SelectedAppearance"/>
		/// <seealso cref="HasAppearance"/>
		[Browsable( false )]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedAppearance
		{
			get 
			{ 	
				if ( null != this.selectedAppearanceHolder )
					return this.selectedAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Returns true if the SelectedAppearance property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSelectedAppearance()
		{
			if ( this.HasSelectedAppearance )
				return this.selectedAppearanceHolder.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the SelectedAppearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedAppearance()
		{
			if ( this.HasSelectedAppearance )
			{
				this.selectedAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.SelectedAppearance );
			}
		}

		#endregion // SelectedAppearance

		#region SelectionType

		/// <summary>
		/// Controls whether or not the end user can select items and determines whether multiple items can be selected at once.
		/// </summary>
		[LocalizedDescription("UltraListViewItemSettings_P_SelectionType")]
		[LocalizedCategory("LC_Behavior")]
		public SelectionType SelectionType
		{
			get
			{
				return this.selectionType;
			}

			set
			{
				if ( value != this.selectionType )
				{
					this.selectionType = value;
					this.NotifyPropChange( PropertyIds.SelectionType );
				}
			}
		}

		/// <summary>
		/// Returns true if the SelectionType property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSelectionType()
		{
			return this.selectionType != defaultSelectionType;
		}

		/// <summary>
		/// Resets the SelectionType property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectionType()
		{
			this.SelectionType = defaultSelectionType;
		}

		#endregion // SelectionType

		#region SettingsResolved

		internal ItemSettingsResolved SettingsResolved
		{
			get
			{
				// This reads through the field directly, so it throws if no control was ever
				// supplied.
				return this.control.ItemSettingsResolved;
			}
		}

		#endregion // SettingsResolved

		#region SubItemsVisibleInToolTipByDefault

		/// <summary>
		/// Specifies whether to initially show/hide the SubItems in the default automatically generated tool tips.
		/// </summary>
		/// <seealso cref="ItemSubItem.ToolTip"/>
		/// <seealso cref="ItemSubItem.ToolTipVisibility"/>
		/// <seealso cref="ItemTipStyle"/>
		/// <seealso cref="TipStyle"/>
		/// <seealso cref="SubItemsVisibleInToolTipByDefault"/>
		[LocalizedDescription("UltraListViewItemSettings_P_SubItemsVisibleInToolTipByDefault")]
		[LocalizedCategory("LC_Behavior")]
		public bool SubItemsVisibleInToolTipByDefault
		{
			get
			{
				return this.subItemsVisibleInToolTipByDefault;
			}
			set
			{
				if ( value != this.subItemsVisibleInToolTipByDefault )
				{
					this.subItemsVisibleInToolTipByDefault = value;

					this.NotifyPropChange( PropertyIds.SubItemsVisibleInToolTipByDefault );
				}
			}
		}

		/// <summary>
		/// Returns true if the SubItemsVisibleInToolTipByDefault property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemsVisibleInToolTipByDefault()
		{
			return this.subItemsVisibleInToolTipByDefault != defaultSubItemsVisibleInToolTipByDefault;
		}

		/// <summary>
		/// Resets the SubItemsVisibleInToolTipByDefault property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemsVisibleInToolTipByDefault()
		{
			this.SubItemsVisibleInToolTipByDefault = defaultSubItemsVisibleInToolTipByDefault;
		}

		#endregion // SubItemsVisibleInToolTipByDefault

		#region TipStyle

		/// <summary>
		/// Gets or sets how a tooltip For the item is automatically created.
		/// </summary>
		/// <seealso cref="TipStyle"/>
		/// <seealso cref="ItemTipStyle"/>
		/// <seealso cref="ItemSubItem.ToolTip"/>
		/// <seealso cref="ItemSubItem.ToolTipVisibility"/>
		/// <seealso cref="SubItemsVisibleInToolTipByDefault"/>
		[LocalizedDescription("UltraListViewItemSettings_P_TipStyle")]
		[LocalizedCategory("LC_Behavior")]
		public ItemTipStyle TipStyle
		{
			get { return this.tipStyle; }
			set
			{
				if ( value != this.tipStyle )
				{
					this.tipStyle = value;

					this.NotifyPropChange( PropertyIds.TipStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the TipStyle property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTipStyle()
		{
			return this.tipStyle != defaultTipStyle;
		}

		/// <summary>
		/// Resets the TipStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTipStyle()
		{
			this.TipStyle = defaultTipStyle;
		}

		#endregion // TipStyle

		#region Reset

		/// <summary>
		/// Resets setting to their default values.
		/// </summary>
		public void Reset()
		{
			// Each Reset call goes through its property setter or its holder, so every value that
			// actually changes raises its own notification.
			this.ResetActiveAppearance( );
			this.ResetAppearance( );			
			this.ResetAllowEdit( );
			this.ResetDefaultImage( );
			this.ResetHideSelection( );
			this.ResetHotTracking( );
			this.ResetHotTrackingAppearance( );
			this.ResetLassoSelectMode( );
			this.ResetSelectedAppearance( );
			this.ResetSelectionType( );			
			
			this.ResetSubItemsVisibleInToolTipByDefault( );

			this.ResetTipStyle( );

			// Setting the property to null unhooks the current badge settings but does not dispose
			// them.
			this.ResetNotificationBadgeSettings();    
		}

		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if the properties of the object have been modified and have values other than their defaults.
		/// </summary>
		/// <returns>True if properties need to be serialized. False otherwise</returns>
		/// <seealso cref="Reset"/>
		public bool ShouldSerialize()
		{
			// This returns true on the first non-default property. The set checked must match the
			// entries written in GetObjectData.
			if ( this.ShouldSerializeActiveAppearance( ) )
				return true;

			if ( this.ShouldSerializeAppearance ( ) )
				return true;
			
			if ( this.ShouldSerializeAllowEdit ( ) )
				return true;

			if ( this.ShouldSerializeDefaultImage( ) )
				return true;

			if ( this.ShouldSerializeHideSelection ( ) )
				return true;

			if ( this.ShouldSerializeHotTracking ( ) )
				return true;

			if ( this.ShouldSerializeHotTrackingAppearance ( ) )
				return true;

			if ( this.ShouldSerializeLassoSelectMode ( ) )
				return true;

			if ( this.ShouldSerializeSelectedAppearance ( ) )
				return true;

			if ( this.ShouldSerializeSelectionType ( ) )
				return true;

			if ( this.ShouldSerializeSubItemsVisibleInToolTipByDefault( ) )
				return true;
			
			if ( this.ShouldSerializeTipStyle ( ) )
				return true;
			
			if ( this.ShouldSerializeNotificationBadgeSettings() )
				return true;


			return false;
		}

		#endregion // ShouldSerialize

		#region InitControl

		/// <summary>
		/// This replaces the owner. Appearance holders that already have a Collection keep the old
		/// control's collection.
		/// </summary>
		internal void InitControl( UltraListView control )
		{
			this.control = control;
		}

		#endregion // InitControl

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method is called when a property of a sub object changes. Use this method to associate a sub object with the owner object.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			// Unused acts as a sentinel, so a change that matches no branch is not forwarded, but
			// the base still sees it.
			PropertyIds notifyPropId = PropertyIds.Unused;

			// Appearance sources are matched against each holder's RootAppearance, tried in the
			// order active, normal, hot-tracking, selected. The first match decides which
			// PropertyIds value is raised.
			if ( propChange.Source is AppearanceBase && this.HasActiveAppearance
				&& propChange.Source == this.activeAppearanceHolder.RootAppearance )
			{
				notifyPropId = PropertyIds.ActiveAppearance;
			}
			else if ( propChange.Source is AppearanceBase && this.HasAppearance
				&& propChange.Source == this.appearanceHolder.RootAppearance )
			{
				notifyPropId = PropertyIds.Appearance;
			}
			else if ( propChange.Source is AppearanceBase && this.HasHotTrackingAppearance
				&& propChange.Source == this.hotTrackingAppearanceHolder.RootAppearance )
			{
				notifyPropId = PropertyIds.HotTrackingAppearance;
			}
			else if ( propChange.Source is AppearanceBase && this.HasSelectedAppearance
				&& propChange.Source == this.selectedAppearanceHolder.RootAppearance )
			{
				notifyPropId = PropertyIds.SelectedAppearance;
			}
			else if ( this.notificationBadgeSettings != null && propChange.Source == this.notificationBadgeSettings )
				notifyPropId = PropertyIds.NotificationBadgeSettings;
			else if ( propChange.PropId is PropertyIds )
				notifyPropId = (PropertyIds)propChange.PropId;

			if ( PropertyIds.Unused != notifyPropId )
				this.NotifyPropChange( notifyPropId, propChange );

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // OnSubObjectPropChanged

		#region ISerializable.GetObjectData

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only non-default values are written. The deserializing constructor relies on Reset()
			// to supply defaults for everything absent.
			if ( this.ShouldSerializeActiveAppearance( ) )
				Utils.SerializeProperty( info, "ActiveAppearance", this.activeAppearanceHolder );

			if ( this.ShouldSerializeAppearance( ) )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAllowEdit( ) )
				Utils.SerializeProperty( info, "AllowEdit", this.AllowEdit); 

			if ( this.ShouldSerializeDefaultImage( ) )
				Utils.SerializeProperty( info, "DefaultImage", this.DefaultImage );

			if ( this.ShouldSerializeHideSelection( ) )
				Utils.SerializeProperty( info, "HideSelection", this.HideSelection);

			if ( this.ShouldSerializeHotTracking( ) )
				Utils.SerializeProperty( info, "HotTracking", this.HotTracking );

			if ( this.ShouldSerializeHotTrackingAppearance( ) )
				Utils.SerializeProperty( info, "HotTrackingAppearance", this.hotTrackingAppearanceHolder );

			if ( this.ShouldSerializeLassoSelectMode( ) )
				Utils.SerializeProperty( info, "LassoSelectMode", this.LassoSelectMode );

			if ( this.ShouldSerializeSelectedAppearance( ) )
				Utils.SerializeProperty( info, "SelectedAppearance", this.selectedAppearanceHolder ); 
            
			// The fields are written directly rather than through the properties; both hold the
			// same value.
			if ( this.ShouldSerializeSelectionType( ) )
				Utils.SerializeProperty( info, "SelectionType", this.selectionType );
			
			if ( this.ShouldSerializeSubItemsVisibleInToolTipByDefault( ) )
				Utils.SerializeProperty( info, "SubItemsVisibleInToolTipByDefault", this.subItemsVisibleInToolTipByDefault );

			if ( this.ShouldSerializeTipStyle( ) )
				Utils.SerializeProperty( info, "TipStyle", this.tipStyle );

			if ( this.ShouldSerializeNotificationBadgeSettings() )
				Utils.SerializeProperty( info, "NotificationBadgeSettings", this.notificationBadgeSettings );
		}

		#endregion // ISerializable.GetObjectData

		#region Constructor(deserialization)		
		/// <summary>
		/// Deserializing constructor.
		/// </summary>
		protected UltraListViewItemSettings( SerializationInfo info, StreamingContext context )
		{
			// Reset the objects since SerializeProperty implementation doesn't serialize none
			// default which is based on sub object's properties rather than the sub object itself.
			//
			this.Reset( );

			// Reset() has already run, so any key absent from the stream keeps its default; each
			// case overwrites only the field it names.
			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext()) 
			{
				SerializationEntry entry = e.Current;

				switch ( entry.Name )
				{
					case "ActiveAppearance":
						// The holder is replaced outright, with no handler hooked and no
						// Collection set. OnDeserialization re-subscribes the handler, and the
						// next getter or setter attaches the control's Appearances.
						this.activeAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "AllowEdit":
						this.allowEdit = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ),allowEdit);
						break;
					case "DefaultImage":
						this.defaultImage = (Image)Utils.DeserializeProperty( entry, typeof( Image ), this.defaultImage );
						break;
					case "HideSelection":
						this.hideSelection = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hideSelection );
						break;
					case "HotTracking":
						this.hotTracking = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hotTracking );
						break;
					case "HotTrackingAppearance":
						this.hotTrackingAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "LassoSelectMode":
						this.lassoSelectMode = (LassoSelectMode)Utils.DeserializeProperty( entry, typeof( LassoSelectMode ), this.lassoSelectMode );
						break;
					case "SelectedAppearance":
						this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "SelectionType":
						this.selectionType = (SelectionType)Utils.DeserializeProperty( entry, typeof( SelectionType ), this.selectionType );
						break;
					case "SubItemsVisibleInToolTipByDefault":
						this.subItemsVisibleInToolTipByDefault = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.subItemsVisibleInToolTipByDefault );
						break;
					case "TipStyle":
						this.tipStyle = (ItemTipStyle)Utils.DeserializeProperty( entry, typeof( ItemTipStyle ), this.tipStyle );
						break;
					case "NotificationBadgeSettings":
						// This goes through the property setter, not the field, so the old badge
						// settings are unhooked and the new ones hooked right away. That is why
						// OnDeserialization does not re-subscribe them.
						this.NotificationBadgeSettings = (Infragistics.Win.Notifications.NotificationBadgeSettings)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Notifications.NotificationBadgeSettings), this.notificationBadgeSettings);
						break;
				}
			}			
		}

		#endregion // Constructor(deserialization)

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// The deserializing constructor assigns the appearance holders without subscribing.
		/// Without these hooks, edits to a restored appearance would never reach NotifyPropChange.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// The AppearanceHolders need to listen to the UltraListView that created them
			if (this.activeAppearanceHolder != null)
				this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.hotTrackingAppearanceHolder != null)
				this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.selectedAppearanceHolder != null)
				this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The virtual hook runs last, so overrides see the holders already wired.
			this.OnDeserialization(sender);
		}

		/// <summary>
		/// This method is called when the object has been deserialized and is now back alive as a usable object
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(object sender)
		{
		}

		#endregion // IDeserializationCallback.OnDeserialization

		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed of.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhook from all appearanceholders
			if (this.activeAppearanceHolder != null)
			{
				this.activeAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Each holder is unhooked before being dropped, so later changes to a shared
				// appearance do not call back into a disposed object.
				this.activeAppearanceHolder = null;
			}

			if (this.appearanceHolder != null)
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder = null;
			}

			if (this.hotTrackingAppearanceHolder != null)
			{
				this.hotTrackingAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackingAppearanceHolder = null;
			}

			if (this.selectedAppearanceHolder != null)
			{
				this.selectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.selectedAppearanceHolder = null;
			}

			if (this.notificationBadgeSettings != null)
			{
				this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Only the badge settings are disposed here; the appearance holders are just
				// released.
				this.notificationBadgeSettings.Dispose();
				this.notificationBadgeSettings = null;
			}

			base.OnDispose();
		}

		#endregion // OnDispose


		#region ToString

		/// <summary>
		/// Returns a empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An empty string keeps the expandable property row in the designer from showing a
			// type name.
			return string.Empty;
		}

		#endregion // ToString

		#region NotificationBadgeSettings
		/// <summary>
		/// Returns the settings object that determines the behavior of notification badges on items. Notification badges are showing various kinds of visual indicators, such as little numbers, in a corner of items.
		/// </summary>
		/// <remarks>
		/// <para>To force the control to display numbers in notification badges, you set <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings.DisplayStyle"/> to a value that displays numbers, such as <see cref="Infragistics.Win.Notifications.NotificationBadgeDisplayStyle.AlwaysUnlessZero"/>.</para>
		/// <para>To set a notification badge's numeric value on an item, set <see cref="UltraListViewItem.NotificationBadgeInfo"/></para> to an instance of <see cref="Infragistics.Win.Notifications.UnreadItemNotificationBadgeInfo"/> whose <see cref="Infragistics.Win.Notifications.UnreadItemNotificationBadgeInfo.UnreadCount"/> property is set to a positive, non-zero value.
		/// </remarks>
		/// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/>
		/// <seealso cref="Infragistics.Win.Notifications.UnreadItemNotificationBadgeInfo"/>
		/// <seealso cref="UltraListViewItem.NotificationBadgeInfo"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("UltraListViewItemSettings_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]   
		public Infragistics.Win.Notifications.NotificationBadgeSettings NotificationBadgeSettings
		{
			get 
			{ 
				// Created lazily, so reading this property makes HasNotificationBadgeSettings true
				// even when nothing was configured.
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new Infragistics.Win.Notifications.NotificationBadgeSettings();
					this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.notificationBadgeSettings; 
			}
			set 
			{
				// The old instance is unhooked before being replaced, so it stops forwarding
				// changes; a null value leaves nothing hooked.
				if(this.notificationBadgeSettings != value)
				{ 
					if (this.notificationBadgeSettings != null)
					{
						this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					}

					this.notificationBadgeSettings = value; 

					if (this.notificationBadgeSettings != null)
					{
						this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);     
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="NotificationBadgeSettings"/> property has been explicitly set to a non-null value.
		/// </summary>
		/// <seealso cref="NotificationBadgeSettings"/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public bool HasNotificationBadgeSettings
		{
			get
			{
				return this.notificationBadgeSettings != null;
			}
		}

		/// <summary>
		/// Used by the designer to determine if the <see cref="NotificationBadgeSettings"/> property need to be serialized.
		/// </summary>
		/// <seealso cref="NotificationBadgeSettings"/>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			// A null field means nothing was ever created or set, so there is nothing to
			// serialize.
			if ( this.notificationBadgeSettings != null )
				return this.notificationBadgeSettings.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeSettings"/> property.
		/// </summary>
		/// <seealso cref="NotificationBadgeSettings"/>
		public void ResetNotificationBadgeSettings()
		{
			this.NotificationBadgeSettings = null;
		}

		#region INotificationBadgeSettingsOwner Members

		Infragistics.Win.Notifications.NotificationBadgeSettings Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			// The explicit implementation returns the raw field, which may be null, instead of
			// creating an instance as the public getter does.
			get { return this.notificationBadgeSettings; }
		}

		Infragistics.Win.Notifications.INotificationBadgeSettingsOwner Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.Parent
		{
			// Badge settings not found here are looked up on the owning control, which acts as the
			// parent owner.
			get { return this.Control; }
		}

		bool Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get { return this.HasNotificationBadgeSettings; }
		}

		#endregion
		#endregion NotificationBadgeSettings
	}

	#endregion // UltraListViewItemSettings
}
