using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;


using System.Security.Permissions;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// An item within an <see cref="UltraListView"/>.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(UltraListViewItem.UltraListViewItemTypeConverter))]
	public class UltraListViewItem : 
        UltraListViewItemBase,
        ISerializable, 
		IDeserializationCallback,
		ISelectableItem,
		ICloneable,
		INotificationBadgeProvider,
        INotificationBadgeSettingsOwner
	{
		#region Constants 

		/// <summary>
		/// Serialization defaults. ShouldSerialize* and Reset* compare against these, so if one of
		/// them changes, persisted items that held the old default are read back differently.
		/// </summary>
		internal static readonly CheckState defaultCheckState = CheckState.Unchecked;
		internal static readonly bool defaultEnabled = true;
		private const bool defaultVisible = true;

		#endregion //Constants 

		#region Private Members

		private bool enabled = defaultEnabled;
		private CheckState checkState;
		private bool visible = true;
		/// <summary>
		/// -1 means the item is not in the control's visible items. The value is assigned from
		/// outside through SetVisibleIndex and is only refreshed when the visible items collection
		/// is verified.
		/// </summary>
		private int visibleIndex = -1;
		private int visibleIndexInGroup = -1;

		private UltraListViewItemsCollection parentCollection;
        private UltraListViewSubItemsCollection subItems;
		private UltraListViewGroup group;
		private DefaultableBoolean hotTracking;
		/// <summary>
		/// Sub-items held while the item is not bound to a control. This covers values passed to a
		/// constructor, values copied by Clone(true), and values kept by RemoveSubItems.
		/// InitializeSubItems moves them into SubItems once a control with columns is available.
		/// </summary>
		private UltraListViewSubItem[] deSerializedSubItems;

		private Size textSizeIconic = Size.Empty;
		private Size textSizeList = Size.Empty;

		/// <summary>
		/// Stays true while TextSizeList is asking the editor for a size. Callers can read it
		/// through IsMeasuring to tell a measuring pass from a real one.
		/// </summary>
		private bool isMeasuring;

		internal UltraListViewItemVersionNumbers versionNumbers = new UltraListViewItemVersionNumbers();
        /// <summary>
        /// Cache for Index. It is trusted only while the collection's SortedVersion is unchanged
        /// and the slot still holds this item; otherwise IndexOf recomputes it.
        /// </summary>
        private int cachedIndex;

        private string notificationBadgeText;
        private NotificationBadgeSettings notificationBadgeSettings;
		private NotificationBadgeSettingsResolved notificationBadgeSettingsResolved;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Creates a <see cref="UltraListViewItem"/>
		/// </summary>
		public UltraListViewItem()
		{
		}
        
		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified key.
		/// </summary>
		/// <param name="key">The key for the item within its parent collection.</param>
		public UltraListViewItem(string key)
            : base(key)
		{
		}

		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified key.
		/// </summary>
		/// <param name="parentCollection">The parent items collection.</param>
		/// <param name="key">The key for the item within its parent collection.</param>
		internal UltraListViewItem(UltraListViewItemsCollection parentCollection, string key)
            : base(key)
		{
			this.parentCollection = parentCollection;
		}

		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified key.
		/// </summary>
		/// <param name="parentCollection">The parent items collection.</param>
		/// <param name="key">The key for the item within its parent collection.</param>
		/// <param name="value">A user-defined value to associate with the item.</param>
		internal UltraListViewItem(UltraListViewItemsCollection parentCollection, string key, object value) 		
			:
			base(key)
		{
			this.parentCollection = parentCollection;
			this.itemValue = value;
		}

		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified subItem's text and value.
		/// </summary>
        /// <param name="itemValue">An object to associate with the item.</param>
		/// <param name="subItems">The subItems of the item.</param>
		/// <param name="tag">An object that contains data to associate with the item.</param>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public UltraListViewItem(object itemValue, UltraListViewSubItem[] subItems, object tag) 
		{
			Initialize(itemValue, subItems, tag);
		}

		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified subItem values.
		/// </summary>
        /// <param name="itemValue">An object to associate with the item.</param>
		/// <param name="subItemValues">The subItems of the item.</param>
		public UltraListViewItem(object itemValue, object[] subItemValues)
		{
			// A null array leaves the sub-items null. An empty array produces an empty array, and
			// InitializeSubItems ignores both cases.
			UltraListViewSubItem[] subItems = 
				subItemValues != null ? new UltraListViewSubItem[ subItemValues.Length ] : null;

			if (null != subItems)
			{
				for (int i = 0; i < subItems.Length; i++)
				{
					subItems[i] = new UltraListViewSubItem();
					subItems[i].Value = subItemValues[i];
				}
			}

			Initialize(itemValue, subItems, null);
		} 

		/// <summary>
		/// Creates an <see cref="UltraListViewItem"/> with the specified subItem's text and value.
		/// </summary>
        /// <param name="itemValue">An object to associate with the item.</param>
		/// <param name="subItems">The subItems of the item.</param>
		public UltraListViewItem(object itemValue, UltraListViewSubItem[] subItems)
		{
			Initialize(itemValue, subItems, null);
		}

		private void Initialize(object itemValue, UltraListViewSubItem[] subItems, object tagValue)
		{
			this.itemValue = itemValue;
			// The sub-items cannot be bound yet because there are no columns without a control.
			// They stay pending until InitializeSubItems runs.
			this.deSerializedSubItems = subItems;
			this.tagValue = tagValue;
		} 

		#endregion //Constructors

		#region Public Properties

		#region CheckState

		/// <summary>
		/// The checked state of the item. 
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> To support an indeterminate state, <see cref="UltraListView.CheckBoxStyle"/> should be set to ThreeState.</p>
		/// </remarks>
        /// <seealso cref="UltraListViewItemBase.CheckStateResolved"/>
		/// <seealso cref="UltraListView.CheckedItems"/>
		/// <seealso cref="UltraListView.CheckBoxStyle"/>
		/// <seealso cref="UltraListView.DisplayStyle"/>
		/// <seealso cref="AppearanceBase.CheckBoxImage"/>
		/// <seealso cref="AppearanceBase.CheckBoxAlignment"/>
        /// <seealso cref="ItemCheckStateChangingEventArgs"/>
        /// <seealso cref="ItemCheckStateChangedEventArgs"/>
		[LocalizedDescription("UltraListViewItem_P_CheckState")]
		[LocalizedCategory("LC_Behavior")]
		public CheckState CheckState
		{
			get
			{ 
				return checkState; 
			}
			set
			{		
				this.SetCheckState(value, true); 
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="CheckState"/>
		/// property should be persisted.
		/// </summary> 
		/// <returns>True if the <see cref="CheckState"/> property is other than the default value.</returns> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCheckState() { return checkState != UltraListViewItem.defaultCheckState; }

		/// <summary>
		/// Resets the <see cref="CheckState"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCheckState() { this.ResetCheckState( true, true ); }

		internal void ResetCheckState( bool notify, bool fireEvents )
		{ this.SetCheckState( UltraListViewItem.defaultCheckState, notify, fireEvents ); }

		internal bool SetCheckState(CheckState newValue, bool notify)
		{
			return this.SetCheckState( newValue, notify, true );
		}

		/// <summary>
		/// Returns true only when the stored value actually changed. It is also true when there is
		/// no control, because then the value is set with no events.
		/// </summary>
		internal bool SetCheckState( CheckState newValue, bool notify, bool fireEvents )
		{
			bool checkStateChanged = false;
			CheckState oldValue = this.CheckState;

			if ( newValue != oldValue )
			{
				UltraListView listView = this.Control;

				if ( null != listView )
				{
                    // The changing event may cancel the change or replace NewValue. When
                    // fireEvents is false, NewValue stays as requested and Cancel stays false.
                    ItemCheckStateChangingEventArgs e = new ItemCheckStateChangingEventArgs(this, newValue);

                    if (fireEvents)
                    {
                        listView.EventManager.FireEvent(UltraListViewEventIds.ItemCheckStateChanging, e);
                    }

                    // Check to see if the event had been canceled.
                    //
                    if (!e.Cancel)
                    {
                        // Compares against the value a handler may have substituted. A handler
                        // that sets it back to the old value turns this into a no-op with no
                        // changed event.
                        checkStateChanged = e.NewValue != oldValue;

                        if (checkStateChanged)
                        {
                            this.checkState = e.NewValue;

                            // Mark the checked items collection as dirty
                            //
                            listView.CheckedItems.IsDirty = true;

                            // inform accessibility clients of the change
                            //
                            listView.AccessibilityNotifyClientsInternal(AccessibleEvents.StateChange, this.VisibleIndex);

                            // Tell the app that check state has changed
                            //
                            if (fireEvents)
                            {
                                ItemCheckStateChangedEventArgs e2 = new ItemCheckStateChangedEventArgs(this);
                                listView.EventManager.FireEvent(UltraListViewEventIds.ItemCheckStateChanged, e2);
                            }
                        }
                    }
                    else
                    {
                        checkStateChanged = false;
                    }
				}
				else
				{
					// When there is no control just set the value; this is necessary for
					// resetting the check state before the control is set.
					//
					checkStateChanged = true;
					this.checkState = newValue;
				}
			}

			// NotifyPropChange happens last, after the control's state and the changed event, so
			// listeners see the final value.
			if ( notify && checkStateChanged )
				this.NotifyPropChange( PropertyIds.CheckState );
			
			return checkStateChanged;
		}
		#endregion //CheckState

		#region Control

		/// <summary>
		/// Returns the <see cref="UltraListView"/> associated with the item.
		/// </summary>
		/// <seealso cref="UltraListViewItemsCollection.Control"/>
		/// <seealso cref="UltraListViewGroupsCollection.Control"/>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override UltraListView Control
		{
			get
			{
				// A detached item has no control, so every member that depends on the control
				// returns its empty, false or -1 result.
				if ( this.parentCollection == null )
					return null;

				return this.parentCollection.Control;
			}
		}

		#endregion //Control

        #region Enabled
		
		
        /// <summary>
		/// Determines whether the item is enabled and thus can be selected.
		/// </summary>
		[LocalizedDescription("UltraListViewItem_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
            get
            {
                return this.enabled;
            }
            set
            {
                if (value != this.enabled)
                {
                    this.enabled = value;
                    this.NotifyPropChange(PropertyIds.Enabled);
                }
            }
		}

		/// <summary>
		/// Indicates whether the <see cref="Enabled"/>
		/// property should be persisted.
		/// </summary> 
		/// <returns>True if the <see cref="Enabled"/> property is other than the default value.</returns> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEnabled() { return this.enabled != UltraListViewItem.defaultEnabled; }

		/// <summary>
		/// Resets the <see cref="Enabled"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled() { this.Enabled = UltraListViewItem.defaultEnabled; }

		#endregion //Enabled (goes into private variable)

		#region Group

        /// <summary>
        /// Returns or sets the group to which the item currently belongs. 
        /// </summary>
		/// <remarks>Only applies when <see cref="UltraListView.View"/> is set to <b>Details</b>, <b>List</b> or <b>Tiles</b></remarks>
		/// <seealso cref="UltraListView.View"/>
		/// <seealso cref="UltraListView.Groups"/>
        /// <seealso cref="UltraListView.GroupCollapsedStateOptions"/>
        /// <seealso cref="UltraListViewOverride.Groups"/>
        /// <seealso cref="UltraListViewOverride.GroupCollapsedStateOptions"/>
        /// <seealso cref="UltraListViewOverride.ActiveGroupOptions"/>
        /// <seealso cref="UltraListViewOrientationLayout.Groups"/>
        /// <seealso cref="UltraListViewOrientationLayout.GroupCollapsedStateOptions"/>
        /// <seealso cref="UltraListViewOrientationLayout.ActiveGroupOptions"/>
        /// <seealso cref="UltraListViewColumnLayout.ColumnHeaders"/>
        /// <seealso cref="UltraListView.SetGroupExpandedState(UltraListViewGroup,System.Boolean)"/>
        /// <seealso cref="UltraListView.ExpandedGroups"/>
        /// <seealso cref="UltraListView.CollapsedGroups"/>
        /// <seealso cref="UltraListView.CollapsedGroupCollection"/>
        /// <seealso cref="UltraListView.ExpandedGroupCollection"/>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [LocalizedDescription("UltraListViewItem_P_Group")]
        [LocalizedCategory("LC_Behavior")]
        public UltraListViewGroup Group 
		{
			get
			{
				// A group whose control has gone is treated as not set. The field is cleared
				// lazily on read, with no notification.
				if ( null != this.group && null == this.group.Control )
				{
					group = null;
				}
				return group; 
			}
			set
			{
				if ( value != group )
				{
					// Only a non-null group needs both this item and the group to belong to a
					// control. Assigning null is always allowed.
					if ( value != null )
					{
						if ( this.Control == null )
						{
							throw new System.Exception(SR.GetString("LER_Exception_CannotAssignGroupWithNoItemsCollection") );
						}

						if( value.Control == null )
						{
							throw new System.Exception(SR.GetString("LER_Exception_CannotAssignGroupWithNoGroupsCollection") );
						}
					}

					// The old group and the new group both have their item caches dirtied, so each
					// one rebuilds its member list.
					if ( null != group )
						group.DirtyItemsCollectionVersionNumber();

					group = value; 

					if ( null != group )
						group.DirtyItemsCollectionVersionNumber();

					NotifyPropChange( PropertyIds.Group );
				}
			}
		}

		/// <summary>
		/// Convenience property to indicate if the group property should be persisted
		/// </summary> 
		/// <returns>True if the <see cref="Group"/> Property is other than the default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeGroup()  { return this.group != null; }

		/// <summary>
		/// Resets the <see cref="Group"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGroup()  { this.Group = null; }

		#endregion // Group

		#region HotTracking

		/// <summary>
		/// Determines whether the item is is hot tracked.
		/// </summary>
		/// <seealso cref="UltraListView.ItemHotTracking"/>
		/// <seealso cref="UltraListView.ItemSettings"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItem"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemImage"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemText"/>
		/// <seealso cref="UltraListViewDrawItemEventArgs"/>
		/// <seealso cref="UltraListViewDrawItemEventHandler"/>
		/// <seealso cref="UltraListView.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListView.DrawListViewItemImage"/>
		/// <seealso cref="UltraListView.DrawListViewItemText"/>
		[LocalizedDescription("UltraListViewItem_P_HotTracking")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean HotTracking
		{
			get
			{
				return this.hotTracking;
			}
			set
			{
				if ( value != this.hotTracking )
				{
					hotTracking = value;
					this.NotifyPropChange( PropertyIds.HotTracking );
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="HotTracking"/>
		/// property should be persisted.
		/// </summary> 
		/// <returns>True if the <see cref="HotTracking"/> property is other than the default value.</returns> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHotTracking() { return DefaultableBoolean.Default != this.hotTracking; }

		/// <summary>
		/// Resets the <see cref="HotTracking"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTracking() { this.HotTracking = DefaultableBoolean.Default;	}

		#endregion //HotTracking

		#region Index

        /// <summary>
        /// The zero based index of the item in its <see cref="UltraListViewItemsCollection"/> collection.
        /// </summary>
        /// <value>
        /// Returns an integer indicating the zero-based position of the item or <b>-1</b> if it has
        /// not been added to a collection.
        /// </value>
		/// <seealso cref="UltraListViewItemsCollection"/>
		/// <seealso cref="UltraListViewItem.VisibleIndex"/>
		/// <seealso cref="UltraListViewGroup.VisibleIndex"/>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [MergableProperty( false )]
        [LocalizedDescription("LD_P_UltraListViewItem_Index")]
        [LocalizedCategory("LC_Data")]
        public int Index
		{
			get 
			{
				UltraListViewItemsCollection tmpCollection = parentCollection;

				if ( null == tmpCollection )
					return -1;

				// Sorting first ensures the version check below sees the collection's current
				// order.
				tmpCollection.VerifySort();

				if ( this.versionNumbers.SortedVersion != tmpCollection.SortedVersion )
				{
					this.versionNumbers.SortedVersion = tmpCollection.SortedVersion;
					this.cachedIndex = -1;
				}

				// Fast path: the cached slot is bounds-checked and then verified by reference
				// before it is reused.
				if ( 0 <= this.cachedIndex && this.cachedIndex < tmpCollection.Count )
				{
					if ( tmpCollection[this.cachedIndex] == this )
						return this.cachedIndex;
				}

				// IndexOf gives -1 if this item is no longer in the collection, and that -1 is
				// cached as well.
				this.cachedIndex = tmpCollection.IndexOf(this);

				return this.cachedIndex;
			}
		}

		#endregion //Index 

		#region IsSubItem

		/// <summary>
		/// Returns false since an item is never a sub item.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override bool IsSubItem
		{
			get
			{
				return false;
			}
		}

		#endregion //IsSubItem
	
		#region IsHotTracking

		/// <summary>
		/// Returns true if the item is hot tracking.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsHotTracking
		{
			get
			{
				UltraListView listView = this.Control;

				if ( null == listView )
					return false;

				// if hot tracking isn't enabled don't return true even
				// if the MouseEnter event was fired
				//
				if ( false == listView.ItemSettingsResolved.CanHotTrack( this ) )
					return false;

				UltraListViewItemUIElement itemUI = this.UIElement;

				if ( null != itemUI )
					return itemUI.IsHotTracking;

				return false;
			}
		}
		#endregion //IsHotTracking

		#region IsActive

		/// <summary>
		/// Returns true if the item is the <see cref="UltraListView.ActiveItem"/>.
		/// </summary>
		/// <seealso cref="UltraListView.ActiveItem"/>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="IsSelected"/>
		/// <seealso cref="IsHotTracking"/>
		/// <seealso cref="UltraListViewItemUIElement.ImageElement"/>
		/// <seealso cref="UltraListViewItemUIElement.TextElement"/>
		/// <seealso cref="UltraListViewItemUIElement.ItemEmbeddableElement"/>
		/// <seealso cref="UltraListView.DrawItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemNotificationBadge"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItem"/>
		/// <seealso cref="ItemStates"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsActive
		{
			get
			{
				if ( null != this.Control )
					return this.Control.ActiveItem == this;

				return false;
			}
		}

		#endregion //IsActive

		#region IsInEditMode

		/// <summary>
		/// Returns true if the item is the current <see cref="UltraListView.EditModeItem"/>.
		/// </summary>
		/// <seealso cref="UltraListView.EditModeItem"/>
		/// <seealso cref="IsActive"/>
		/// <seealso cref="IsSelected"/>
		/// <seealso cref="IsHotTracking"/>
		/// <seealso cref="UltraListViewItemUIElement.ImageElement"/>
		/// <seealso cref="UltraListViewItemUIElement.TextElement"/>
		/// <seealso cref="UltraListViewItemUIElement.ItemEmbeddableElement"/>
		/// <seealso cref="UltraListView.DrawItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListViewItemAppearance"/>
		/// <seealso cref="UltraListViewItemSettings.EditorOwner"/>
		/// <seealso cref="UltraListViewItemSettings.Appearance"/>
		/// <seealso cref="ItemStates"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInEditMode
		{
			get
			{
				if ( null != this.Control )
					return this.Control.EmbeddableEditorManager.EditModeItem == this;

				return false;
			}
		}

		#endregion //IsInEditMode

		#region IsSelected

		/// <summary>
		/// Returns if the item is selected
		/// </summary>
		/// <seealso cref="SelectedItemsCollection"/>
		/// <seealso cref="IsActive"/>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="IsHotTracking"/>
		/// <seealso cref="UltraListViewItemUIElement.ImageElement"/>
		/// <seealso cref="UltraListViewItemUIElement.TextElement"/>
		/// <seealso cref="UltraListViewItemUIElement.ItemEmbeddableElement"/>
		/// <seealso cref="UltraListView.DrawItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemEmptyRegion"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelected
		{
			get
			{
				UltraListView listView = this.Control;

				if ( null == listView )
					return false;

				return listView.SelectedItems.Contains( this );
			}				
		}

		#endregion //IsSelected	

		#region ItemsCollection

		internal UltraListViewItemsCollection ItemsCollection
		{
			get
			{
				return this.parentCollection;
			}
		}

		#endregion //ItemsCollection

		#region ShouldDrawSelected

		internal bool ShouldDrawSelected
		{
			get
			{
				UltraListView listView = this.Control;

				if ( null == listView )
					return false;

				// A selected item is drawn as unselected when HideSelection resolves to true.
				if ( this.IsSelected )
					return false == listView.ItemSettingsResolved.HideSelection;

				return false;
			}
		}

		#endregion //ShouldDrawSelected

		#region SubItems

		/// <summary>
        /// Returns a collection of <see cref="UltraListViewSubItem"/>.
		/// </summary> 		 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraListViewSubItemsCollection SubItems
		{
			get
			{
				if ( null == this.subItems )
				{
					this.subItems = new UltraListViewSubItemsCollection( this );
					// The handler is subscribed exactly once, when the collection is created.
					// Every place that drops the collection must unsubscribe.
					this.subItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.subItems;				
			}
		}

		/// <summary>
		/// Returns true if the SubItems collection should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeSubItems()
		{
			if ( subItems != null )
				return this.subItems.ShouldSerialize();

			return false;
		}

		private void ResetSubItems()
		{
			if ( this.subItems != null )
			{
				this.subItems.Reset();
				// Unsubscribe before dropping the reference so the old collection no longer calls
				// back into this item.
				this.subItems.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.subItems = null;
			}
		}

		#endregion //SubItems
	
		#region UIElement

		/// <summary>
		/// Returns the <see cref="UltraListViewItemUIElement"/> associated with the item.
		/// </summary>
		/// <seealso cref="UltraListView.GetInfo"/>
		/// <seealso cref="UltraListView.GetUIElement"/>
		/// <seealso cref="UltraListViewElementPath"/>
		/// <seealso cref="ItemNavigator"/>
		/// <seealso cref="UltraListView.ItemNavigator"/>
		/// <seealso cref="UltraListViewUIElement.GetAllDescendants"/>
		/// <seealso cref="UltraListViewUIElement.GetAllDescendants"/>
		/// <seealso cref="UltraListViewElementPath.Combine"/>
		/// <seealso cref="UltraListViewElementPath"/>
		/// <seealso cref="UIElement.GetContext"/>
		/// <seealso cref="UltraListViewRendererBase"/>
		/// <seealso cref="UltraListView.DrawListViewItem"/>
		/// <seealso cref="UltraListView.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListView.DrawListViewItemImage"/>
		/// <seealso cref="UltraListView.DrawListViewItemText"/>
		/// <seealso cref="UltraListView.DrawListViewItemNotificationBadge"/>
		/// <seealso cref="UltraListViewItemUIElement.ImageElement"/>
		/// <seealso cref="UltraListViewItemUIElement.TextElement"/>
		/// <seealso cref="UltraListViewItemUIElement.ItemEmbeddableElement"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemEmptyRegion"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemImage"/>
		/// <seealso cref="UltraListViewRendererBase.DrawListViewItemText"/>
		/// <seealso cref="UltraListView.ItemNavigator"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraListViewItemUIElement UIElement
		{
			get
			{
				UltraListView listView = this.Control;
				
				if ( null == listView )
					return null;

				UIElement element = listView.UIElement;
				
				if ( null == element )
					return null;

				// Returns null when the item has no element in the current layout, for example
				// when it is scrolled out or hidden.
				return element.GetDescendant( typeof(UltraListViewItemUIElement), this ) as UltraListViewItemUIElement;
			}
		}

		#endregion //UIElement
	
		#region Visible

		/// <summary>
		/// Determines whether the item will be visible when its parent is visible.
		/// </summary>
		/// <seealso cref="IsActive"/>
		/// <seealso cref="Control"/>
		/// <seealso cref="Index"/>
		/// <seealso cref="IsHotTracking"/>
		/// <seealso cref="IsSelected"/>
		/// <seealso cref="SubItems"/>
		/// <seealso cref="TagString"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="VisibleIndex"/>
		/// <seealso cref="VisibleIndexInGroup"/>
		/// <seealso cref="UIElement"/>
		/// <seealso cref="Visible"/>
		[LocalizedDescription("UltraListViewItem_P_Visible")]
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
		/// Indicates whether the <see cref="Visible"/>
		/// property should be persisted.
		/// </summary> 
		/// <returns>True if the <see cref="Visible"/> property is other than the default value.</returns> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisible() { return this.visible != UltraListViewItem.defaultVisible; }

		/// <summary>
		/// Resets the <see cref="Visible"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible() { this.Visible = UltraListViewItem.defaultVisible; }

		#endregion //Visible

		#region VisibleIndex

		internal int VisibleIndex
		{
			get 
			{ 
				UltraListView listView	= this.Control;
				VisibleItemsCollection visibleItems = null != listView ? listView.VisibleItems : null;

				// The visible indexes are stored on items and are only reassigned when the dirty
				// collection is verified. Reading before verifying would return stale positions.
				if ( null != visibleItems && visibleItems.IsDirty )
					visibleItems.VerifyCollection();

				return this.visibleIndex;
			}
		}

		internal void SetVisibleIndex( int value )
		{
			this.visibleIndex = value;
		}

		#endregion //VisibleIndex

		#region VisibleIndexInGroup

		internal int VisibleIndexInGroup
		{
			get
			{
				// -1 when the item is not visible or has no group, whatever the stored value is.
				if ( this.VisibleIndex < 0 || null == this.Group )
					return -1;

				return this.visibleIndexInGroup;
			}
		}

		internal void SetVisibleIndexInGroup( int value )
		{
			this.visibleIndexInGroup = value;
		}

		#endregion //VisibleIndexInGroup
	
		#region TextSizeIconic

		internal Size TextSizeIconic
		{
			get
			{
				UltraListView listView = this.Control;

				// Measurement is cached per item and redone only when the control bumps
				// ItemTextSizeVersion; the iconic size keeps its own version apart from the list size's.
				if ( null != listView && this.versionNumbers.TextSizeIconicVersion != listView.versionNumberManager.ItemTextSizeVersion )
				{
					this.versionNumbers.TextSizeIconicVersion = listView.versionNumberManager.ItemTextSizeVersion;

					this.textSizeIconic = listView.ItemMetrics.GetItemIconicTextSize( this );
					// Both dimensions are floored: width at the metrics minimum and height at the
					// control's item text height. A short text still gives a full-height item.
					this.textSizeIconic.Width  = Math.Max( this.textSizeIconic.Width,  ItemMetrics.minimumTextWidth );
					// Basic item height should account for the item height property rather than the text height
					// and always use the max value.
					//
					this.textSizeIconic.Height = Math.Max( this.textSizeIconic.Height,  listView.ItemMetrics.ItemTextHeight );					
				}

				// ControlContainerEditor may have an ObjectSizingMode set to SizeToFit, in which
				// it needs to measure the control to get its size. So call GetSize on the editor
				// rather than always returning textSizeIconic.
				// 
				EmbeddableEditorBase editor = null == listView ? null : listView.ItemSettingsResolved.Editor;
				// For a control-container editor the measured size is clamped by the cached text
				// size in each dimension. For example, a cached size of 120x20 with an editor size
				// of 200x16 gives 120x16.
				if ( editor is ControlContainerEditor )
				{
					Size editorSize = editor.GetSize( listView.ItemSettings.EditorOwner, this, false, true, false );
					editorSize.Width = Math.Min( textSizeIconic.Width, editorSize.Width );
					editorSize.Height = Math.Min( textSizeIconic.Height, editorSize.Height );
					return editorSize;
				}

				return this.textSizeIconic;
			}
		}

		#endregion //TextSizeIconic

		#region TextSizeList

		internal Size TextSizeList
		{
			get
			{ 
				UltraListView listView = this.Control;

				if ( null != listView )
				{
					EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;
					// A control-container editor is measured on every read and bypasses both the
					// cache and the minimums applied below.
					if ( editor is ControlContainerEditor )
						return editor.GetSize( listView.ItemSettings.EditorOwner, this, false, true, false );

					if ( this.versionNumbers.TextSizeVersion != listView.versionNumberManager.ItemTextSizeVersion )
					{		
						this.versionNumbers.TextSizeVersion = listView.versionNumberManager.ItemTextSizeVersion;
						
						try
						{
							// The flag is cleared in finally, so an exception thrown by the editor
							// cannot leave the item marked as measuring.
							this.isMeasuring = true;

							this.textSizeList = editor.GetSize( listView.ItemSettings.EditorOwner, this, false, true, false );
						}
						finally
						{
							this.isMeasuring = false;
						}

						// Grab the appearance only if needed
						//
                        ItemStates itemState = this.GetItemState(false);

                        // Bold font is resolved only for active, selected or hot-tracked items.
                        // Only those states are checked here as able to make the text bold.
                        if ( ( ItemStates.Active & itemState ) == ItemStates.Active ||
                            ( ItemStates.Selected & itemState ) == ItemStates.Selected ||
                            ( ItemStates.HotTracking & itemState ) == ItemStates.HotTracking )
                        {
						    AppearanceData appData = new AppearanceData();
						    AppearancePropFlags flags = AppearancePropFlags.FontBold;
						    listView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( 
                                this, 
                                ref appData, 
                                ref flags, 
                                itemState, 
                                ItemAppearanceResolutionContext.TextArea );

						    // Bold text is measured as regular, so 3 pixels are added. For
						    // example, a width of 57 becomes 60 before the minimum width is
						    // applied.
						    if ( DefaultableBoolean.True == appData.FontData.Bold )
							    this.textSizeList.Width += 3;
                        }

						this.textSizeList.Width  = Math.Max( this.textSizeList.Width,  ItemMetrics.minimumTextWidth );
						
						// Basic item height should account for the item height property rather than the text height
						// and always use the max value.
						//
						this.textSizeList.Height = Math.Max( this.textSizeList.Height, listView.ItemMetrics.ItemTextHeight );					
					}
				}

				return this.textSizeList;
			}
		}

		#endregion //TextSizeList

		/// <summary>
		/// Returns the editor owner used by the item.
		/// </summary>
		protected internal override EmbeddableEditorOwnerBase EditorOwner
		{
			get
			{
				UltraListView listView = this.Control;
				return null != listView ? (EmbeddableEditorOwnerBase)listView.ItemSettings.EditorOwner : null;
			}
		}

		internal bool IsMeasuring { get { return this.isMeasuring; } }

        #region Key

        /// <summary>
        /// Determines the internal name used to identify the item.
        /// </summary>
        public override string Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                // The old key is captured before base.Key changes, so the parent collection can
                // move the registration from the old key to the new one.
                string oldKey = this.Key;

                base.Key = value;

                if (this.parentCollection != null)
                {
                    this.parentCollection.RegisterKey(value, oldKey, this);
                }
            }
        }

        #endregion //Key

        #endregion //Public Properties

		#region Public Methods	

        #region Reset

        /// <summary>
		/// Restores all appearance properties to their default values.
		/// Calls the base class Reset to clear any appearance properties.
		/// </summary>
        /// <seealso cref="ResetAppearance"/>
        /// <seealso cref="ResetBackColor"/>
        /// <seealso cref="ResetBackColor2"/>
        /// <seealso cref="ResetBackGradientStyle"/>
        /// <seealso cref="ResetBorderColor"/>
        /// <seealso cref="ResetBorderColor2"/>
        /// <seealso cref="ResetBorderStyle"/>
        /// <seealso cref="ResetForeColor"/>
        /// <seealso cref="ResetForeColorDisabled"/>
		public override void Reset() 
		{	
			// ResetGroup goes through the Group setter, which dirties the old group's item cache,
			// and ResetSubItems also unhooks the collection's change handler.
			base.Reset();
			ResetKey();
			ResetCheckState();
			ResetEnabled();
			ResetGroup();
			ResetHotTracking();
			ResetVisible();
			ResetSubItems();
            ResetNotificationBadgeText();
            ResetNotificationBadgeSettings();
        }

		#endregion //Reset

		#region ShouldSerialize

		/// <summary>
		/// Determines whether any properties have changed from their default value.
		/// </summary>
		public override bool ShouldSerialize() 
		{ 
            if (base.ShouldSerialize() ||
				this.ShouldSerializeCheckState() ||
				this.ShouldSerializeEnabled() ||
				this.ShouldSerializeGroup() ||
				this.ShouldSerializeHotTracking() ||
                this.ShouldSerializeNotificationBadgeText() ||
                this.ShouldSerializeNotificationBadgeSettings() ||
				this.ShouldSerializeVisible())
				return true;

			return false; 
		}

		#endregion //ShouldSerialize

		#region InitCollection

		internal void InitCollection(UltraListViewItemsCollection parentCollection)
		{
			this.parentCollection = parentCollection;		
		}

		#endregion //InitCollection 

		#region InitializeSubItemReferences

		internal void InitializeSubItemReferences()
		{
			UltraListView listView = this.Control;
			if ( null == listView )
				return;

			// Sub-items are matched to columns by position. Sub-item i binds to column i, so the
			// list must not be longer than the columns collection.
			ArrayList subItemsList = this.SubItems.GetList();

			UltraListViewSubItemColumnsCollection subItemColumns = listView.SubItemColumns;

			for ( int i = 0; i < subItemsList.Count; i++ )
			{
				UltraListViewSubItem subItem = subItemsList[ i ] as UltraListViewSubItem;
				subItem.Initialize( this, subItemColumns[ i ] );
			}
		}

		#endregion //InitializeSubItemReferences

		#region GetSubItemValue

		internal object GetSubItemValue(UltraListViewSubItemColumn column)
		{
			object val = null;
			
			// HasSubItem is checked first, so a missing sub-item gives null rather than creating
			// one through the indexer.
			if ( this.SubItems.HasSubItem( column ) )
				val = this.SubItems[ column ].Value;

			return val;
		}

		#endregion //GetSubItemValue

		#region InitializeSubItems

		internal void InitializeSubItems()
		{
			if ( null == this.deSerializedSubItems ||
				 this.deSerializedSubItems.Length == 0 )
				return;

			UltraListView listView = this.Control;

			if ( null == listView )
				return;

			// Pending sub-items beyond the column count are ignored. Null entries keep their
			// column empty.
			int count = Math.Min( this.deSerializedSubItems.Length, listView.SubItemColumns.Count );
			for ( int i = 0; i < count; i++ )
			{
				UltraListViewSubItemColumn col = listView.SubItemColumns[ i ];
				UltraListViewSubItem subItem = deSerializedSubItems[ i ];

				if ( null == subItem )
					continue;

				subItem.Initialize( this, col );
				// Once moved into SubItems, the pending array is not cleared here.
				this.SubItems.AddHelper( subItem, col, false );
			}
		}



		#endregion //InitializeSubItems

		#region BringIntoView

		/// <summary>
		/// Scrolls the item into view.
		/// </summary>
		/// <seealso cref="UltraListView.BringItemIntoView"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public void BringIntoView()
		{
			UltraListView listView = this.Control;
			if ( null == listView )
				return;

			ItemNavigator itemNavigator = new ItemNavigator( this );

			Point location = itemNavigator.Location;
			
			Orientation orientation = Orientation.Vertical;
			// A multi-column list, or an iconic view with a non-default alignment, scrolls
			// horizontally. Every other layout scrolls vertically.
			if ( listView.ItemSettingsResolved.IsMultiColumnList ||
				 ( listView.IsViewIconic && ItemAlignment.Default != listView.ItemSettingsResolved.Alignment ) )
			{
				orientation = Orientation.Horizontal;
			}

			Size itemSize = listView.ItemSettingsResolved.ItemSize;

			// Current scroll position
			Point curScrollPos = listView.ScrollManager.ScrollPosition;
			Rectangle itemRect = new Rectangle( location, itemSize );
			Size viewportSize = listView.Metrics.ItemViewableAreaSize;

			Point newScrollPos = curScrollPos;

			if ( Orientation.Vertical == orientation )
			{
				// If beyond bottom of the window make it the last item in the window
				//
				if ( itemRect.Bottom > ( curScrollPos.Y + viewportSize.Height ) )
				{
					// The item is aligned with the viewport's bottom edge. For example, with a
					// viewport height of 300, an item height of 20 and a top of 500, Y becomes
					// 220. If the item is taller than the viewport, its top is aligned instead.
					int deltaHeight = Math.Max( viewportSize.Height - itemRect.Height, 0 );

					newScrollPos.Y = itemRect.Top - deltaHeight;
				}
				// If above the top of the window make it the first item in the window
				//
				else if ( itemRect.Top < curScrollPos.Y )
				{
					newScrollPos.Y = itemRect.Top;
				}
			}
			else
			{
				// If beyond right make it the last item in the window
				//
				if ( itemRect.Right > ( curScrollPos.X + viewportSize.Width ) )
				{
					if ( listView.ItemSettingsResolved.IsMultiColumnList )
					{
						// In multi-column list make the item scroll to the first column
						//
						int columnWidth = listView.ItemSettingsResolved.ColumnWidthList;
	
						// At least one column is assumed, so a viewport narrower than one column
						// still works. For example, a width of 500 with columns of 150 gives 3
						// columns, and the item is placed in the last of them: X = left - 300.
						int numCols = Math.Max( viewportSize.Width / columnWidth, 1 );
						
						newScrollPos.X = itemRect.Left - ( numCols - 1 ) * columnWidth;
						newScrollPos.X = Math.Max( newScrollPos.X, 0 );
					}
					else
					{
						int deltaWidth = Math.Max( viewportSize.Width - itemRect.Width, 0 );
						
						newScrollPos.X = itemRect.Left - deltaWidth;
					}
				}
				
				// If left of the window make it the first item in the window
				//
				else if ( itemRect.Left < curScrollPos.X )
				{
					newScrollPos.X = itemRect.Left;
				}
			}

			// A position is applied only when that scrollbar is shown and the value lies inside
			// its range. An out-of-range target leaves that axis unscrolled instead of clamping
			// it.
			if ( listView.Metrics.NeedsScrollbarHorizontal &&
				 newScrollPos.X >= listView.ScrollManager.HScrollBarInfo.Minimum &&
				 newScrollPos.X <= listView.ScrollManager.HScrollBarInfo.MaximumDragValue )
			{
				listView.ScrollManager.HScrollBarInfo.Value = newScrollPos.X;
			}

			if ( listView.Metrics.NeedsScrollbarVertical &&
				 newScrollPos.Y >= listView.ScrollManager.VScrollBarInfo.Minimum &&
				 newScrollPos.Y <= listView.ScrollManager.VScrollBarInfo.MaximumDragValue )
			{
				listView.ScrollManager.VScrollBarInfo.Value = newScrollPos.Y;
			}
		}

		#endregion //BringIntoView

		#region Activate

		/// <summary>
		/// Shows the item in its view.
		/// </summary>
		/// <returns>True if the item is successfully shown.</returns>
		/// <seealso cref="UltraListView.ActiveItem"/>
		public bool Activate()
		{
			UltraListView listView = this.Control;
			if ( null == listView )
				return false;

			if ( listView.ActiveItem == this )
				return true;

			listView.ActiveItem = this;

			// Setting ActiveItem can be refused by the control, so the result is read back rather
			// than assumed.
			return listView.ActiveItem == this;
		}

		#endregion //Activate

		#region BeginEdit

		/// <summary>
		/// Begins an item edit operation.
		/// </summary>
		/// <remarks>
		/// <para class="body">Calling this method will call the <see cref="UltraListView.ItemSettingsResolved"/>.<see cref="UltraListViewItemSettingsResolved.Editor"/>.<see cref="EmbeddableEditorBase.EnterEditMode"/> method to begin editing the item value. Every time this method is called the list from the <see cref="UltraListView.EmbeddableEditorManager"/>.<see cref="UltraListViewEmbeddableEditorManager.PreInitializeItems">PreInitializeItems</see> is checked first to make sure the item has been initialized for editing and the collection is reinitialized if the current item was not found in the collection. The <see cref="UltraListView.ItemSettingsResolved"/>.<see cref="UltraListViewItemSettingsResolved.FilterString">FilterString</see> is applied accordingly before looking for the current item in the collection. This means that if you have a <see cref="UltraListViewItemEditorOwner.FilterGenerationMethod">FilterGenerationMethod</see> set on the <see cref="UltraListViewItemEditorOwner"/> and that method either returns an empty string always or a non-empty string based on the condition (and there are no items in the collection matching the returned filter), then this method will fail. This method will also fail to initialize the value of the item for editing if the desired appearance resolution was not found. For example - editing may not work on item in list view style if the item is beyond the last column and may not work on items in Details view if the item is beyond the last visible column. This method will also fail to find the item if the item properties have been modified after the collection has been initialized.</para>
		/// </remarks>
		/// <returns>True if the item was successfully placed into edit mode otherwise false.</returns>
		/// <seealso cref="UltraListView.EmbeddableEditorManager"/>
		/// <seealso cref="UltraListView.EditModeItem"/>
		/// <seealso cref="EndEdit"/>
		public bool BeginEdit()
		{
			return this.BeginEditHelper( false );
		}

		/// <summary>
		/// When observeAllowEdit is true, the item's allow-edit setting is respected. The public
		/// BeginEdit passes false.
		/// </summary>
		internal bool BeginEditHelper( bool observeAllowEdit )
		{
			UltraListView listView = this.Control;

			if ( null == listView )
				return false;

			if ( !listView.ItemSettingsResolved.CanEditItem( this, observeAllowEdit ) )
				return false;

			bool succeeded = false;
			
			// See if there is a current edit mode item and call end on it.
			//
			UltraListViewEmbeddableEditorManager activeEditor = listView.EmbeddableEditorManager;
			if ( activeEditor.IsInEditMode )
			{
				UltraListViewItem currItem = activeEditor.EditModeItem;

				if ( currItem == this )
					return true;
				
				if ( null != currItem )
				{
					// Another item's edit is committed first, not cancelled. If that commit fails,
					// this item does not enter edit mode.
					succeeded = currItem.EndEdit( false );

					if ( false == succeeded )
						return succeeded;
				}
			}

			// Attempt to make this item the current one and simply return
			// false if that was not successful.
			//
			succeeded = this.Activate();
			
			if ( false == succeeded )
				return succeeded;

            UIElement mainElem = listView.UIElement;
            // Child elements are rebuilt after activation so that this item's UI element exists
            // before it is looked up.
            if ( null != mainElem )
                mainElem.VerifyChildElements( );

			UltraListViewItemUIElement itemElement = this.UIElement;

			if ( null == itemElement )
				return false;

			EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;
			EmbeddableUIElementBase textEditor = itemElement.ItemEmbeddableElement;

			if ( null == textEditor )
				return false;

			succeeded = editor.EnterEditMode( textEditor );

            // The whole element tree is dirtied so it redraws to match the new edit state.
            mainElem.DirtyChildElements( true );

			return succeeded;
		}
		#endregion //BeginEdit

		#region EndEdit

		/// <summary>
		/// Ends an edit operation for the item.
		/// </summary>
		/// <param name="cancel">Boolean value indicating if the edit should be canceled. (default = false)</param>
		/// <returns>True if the cell is no longer in edit mode and false if it failed.</returns>
		/// <seealso cref="UltraListView.EmbeddableEditorManager"/>
		/// <seealso cref="UltraListView.EditModeItem"/>
		/// <seealso cref="BeginEdit"/>
		public bool EndEdit(bool cancel)
		{
			UltraListView listView = this.Control;

			// Returns true when there is nothing to end, meaning the item is not the one being
			// edited.
			if ( null == listView || listView.EmbeddableEditorManager.EditModeItem != this )
				return true;

			// Get the Editor
			//
			EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;
			
			// Call exit edit mode on the editor passing the cancel flag.
			//
			bool succeeded = editor.ExitEditMode( false, !cancel );

			if ( succeeded && false == listView.Focused )
				listView.Focus();

			return succeeded;
		}

		#endregion //EndEdit

		#region ToString

		/// <summary>
		/// Returns a string value indicating info about the item.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			builder.Append( "ListViewItem: {" );
			builder.AppendFormat( "Key[{0}], Text[{1}]", this.Key, this.Text );
						
			if ( false == this.Visible )
				builder.Append( ", [Hidden]" );

			builder.Append( "}" );

			return builder.ToString();
		}

		#endregion //ToString

		#region ClearGroup

		internal void ClearGroup()
		{
			// Don't notify because clearing the group is for internal purpose.
			//
			this.group = null;
		}

		#endregion //ClearGroup

		#region GetItemState

        // Returns the combined state for the specified flags without needing an
        // actual item.
        //
        internal static ItemStates GetItemState( bool isInEditMode, bool isHotTracking, bool isActive, bool isSelected)
        {
            ItemStates state = ItemStates.None;

            state |= isInEditMode ? ItemStates.InEditMode : ItemStates.None;
            state |= isHotTracking ? ItemStates.HotTracking : ItemStates.None;
            state |= isActive ? ItemStates.Active : ItemStates.None;
            state |= isSelected ? ItemStates.Selected : ItemStates.None;

            return state;
        }

        internal ItemStates GetItemState( bool drawing )
        {
            ItemStates state = ItemStates.None;

            if ( this.IsInEditMode )
                state|= ItemStates.InEditMode;

            if ( this.IsHotTracking )
                state|= ItemStates.HotTracking;

            if ( this.IsActive )
                state|= ItemStates.Active;

            // When drawing, the selected state follows ShouldDrawSelected, so HideSelection can
            // remove it.
            if ( drawing ? this.ShouldDrawSelected : this.IsSelected )
                state|= ItemStates.Selected;

            return state;
        }
        #endregion //GetItemState

		#endregion //Public Methods	
	
		#region Private Methods

        #region OnRemoved

        /// <summary>
        /// Detaches the item from the control's selection, checked and active state before the
        /// parent is cleared, because each of those lookups needs Control.
        /// </summary>
        internal void OnRemoved()
        {
            // Make sure the item is removed from the selected items collection.
            //
            UltraListView lv = this.Control;
            if ( null != lv )
            {
                if ( lv.SelectedItems.Contains( this ) )
					lv.SelectionManager.DeselectItem( this, false );

				if ( lv.CheckedItems.Contains( this ) )
					this.ResetCheckState( false, false );

				if ( this.IsActive )
					lv.ActiveItem = null;
            }

            // The sub-items are moved into the pending array so they can be rebound if the item is
            // added again, unless the collection has been disposed.
            if ( this.parentCollection != null && !this.parentCollection.Disposed )
                this.RemoveSubItems();

            // This will prevent the parent collection's collection value events from
            // firing since the item is no longer a member of any collection.
            //
            this.parentCollection = null;
        }

		#endregion //OnRemoved

		#region RemoveSubItems

		private void RemoveSubItems()
		{
			if ( this.subItems != null )
			{
				int count = this.subItems.Count;
				// Values are kept by position, so after re-adding they bind to columns in the same
				// order.
				this.deSerializedSubItems = new UltraListViewSubItem[ count ];

				for ( int i = 0; i < count; i++ )
					this.deSerializedSubItems[i] = this.subItems.GetItem(i) as UltraListViewSubItem;

				this.subItems.Reset();
			}
		}

		#endregion // RemoveSubItems

        #endregion //Private Methods	
	
		#region ICloneable Members

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Returns a clone of this <see cref="UltraListViewItem"/>
		/// </summary>
		/// <returns>A clone of this <see cref="UltraListViewItem"/>.</returns>
		/// <seealso cref="Clone(bool)"/>
		public UltraListViewItem Clone()
		{
			return this.Clone( false );
		}

		/// <summary>
		/// Returns a clone of this <see cref="UltraListViewItem"/>.		
		/// </summary>
		/// <param name="includeSubItems">Indicates whether to also clone the <see cref="SubItems"/></param>
		/// <returns>A clone of this <see cref="UltraListViewItem"/></returns>
		/// <seealso cref="Clone()"/>
		public UltraListViewItem Clone(bool includeSubItems)
		{
			UltraListViewItem item = new UltraListViewItem();

			item.InitializeFrom( this, includeSubItems );

			return item;
		}

		/// <summary>
		/// Initializes this instance from the specified source
		/// </summary>
		/// <param name="source">The item.</param>
		protected void InitializeFrom(UltraListViewItem source)
		{
			this.InitializeFrom( source, false );
		}

		/// <summary>
		/// Initializes this instance from the specified source
		/// </summary>
		/// <param name="source">The item.</param>
		/// <param name="includeSubItems">Indicates whether to copy the subItems. (default=false)</param>
		protected virtual void InitializeFrom(UltraListViewItem source, bool includeSubItems)
		{
			if ( null == source )
				throw new ArgumentNullException( "source" );

			// If the item already has properties set, then
			// reset them before setting them to the new values.
			//
			this.Reset();

			// Let the base do its thing
			base.InitializeFrom( source );

			this.Key = source.Key;

			this.checkState   = source.checkState;
			this.enabled	  = source.enabled;
			this.hotTracking  = source.hotTracking;
			this.visible	  = source.visible;
			// The clone is detached: no group, no parent, no indexes, and fresh caches, so nothing
			// refers back to the source's control.
			this.group		  = null ;
			this.parentCollection = null;
			this.visibleIndex = -1;
			this.visibleIndexInGroup = -1;
			
			this.textSizeIconic = Size.Empty;
			this.textSizeList   = Size.Empty;
			this.versionNumbers = new UltraListViewItemVersionNumbers();
			this.deSerializedSubItems = null;

			if ( includeSubItems )
			{
				UltraListView listView = source.Control;
				
				if ( null != listView )
				{
					UltraListViewSubItemColumnsCollection cols = listView.SubItemColumns;
					UltraListViewSubItemsCollection subItems  = source.subItems;
						
					// One slot is created per column, and columns with no sub-item are left null.
					// Sub-items are copied only when the source has a control that supplies the
					// columns.
					this.deSerializedSubItems = new UltraListViewSubItem[cols.Count];

					for ( int i = 0; i < cols.Count; i++ )
					{
						UltraListViewSubItemColumn col = cols[ i ];
						UltraListViewSubItem newSubItem = null;

						if ( null != subItems && subItems.HasSubItem(col) )
						{
							newSubItem = new UltraListViewSubItem();
							newSubItem.InitializeFromInternal( subItems[ col ] );
						}

						this.deSerializedSubItems[ i ] = newSubItem; 
					}
				}
			}
		}
 	 
		#endregion

		#region GetObjectData

		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Call the base GOD.
			base.GetObjectData(info, context);

            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeCheckState() )
				Utils.SerializeProperty( info, "CheckState", this.CheckState );

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeEnabled() )
				Utils.SerializeProperty( info, "Enabled", this.Enabled );

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeGroup() )
			{
				// The group is written as an object, not as a key.
				Utils.SerializeProperty( info, "Group", this.Group );
			}

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeHotTracking() )
				Utils.SerializeProperty( info, "HotTracking", this.HotTracking );

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeSubItems() )
				Utils.SerializeProperty( info, "SubItems", this.SubItems );

			// Only serialize the property if it has been set to some non-default value
			//
			if ( ShouldSerializeVisible() )
				Utils.SerializeProperty( info, "Visible", this.Visible );

            if (this.ShouldSerializeNotificationBadgeText())
                Utils.SerializeProperty(info, "NotificationBadgeText", this.NotificationBadgeText);

            if (this.ShouldSerializeNotificationBadgeSettings())
                Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);
		}

		#endregion //GetObjectData

		#region Constructor (Deserialization)

		/// <summary>
		/// Used when called by the .NET Framework to deserialize the class member variables.
		/// </summary>
		/// <param name="info">Data needed to serialize or deserialize an object.</param>
		/// <param name="context">Describes the source and destination of a given serialized stream and provides an additional caller-defined context.</param>
		protected UltraListViewItem(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// init the object's properties to their defaults
			//
			this.Reset(false);

			// loop over all of the serialized values and set the
			// object's properties accordingly
			//
			foreach (SerializationEntry entry in info) 
			{
				switch (entry.Name) 
				{
                    case "Key":
                        this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;

					case "CheckState":
						this.checkState = (CheckState)Utils.DeserializeProperty( entry, typeof(CheckState), this.checkState );
						break;
 
					case "Enabled":
						this.enabled = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.enabled );
						break;

					case "Group":
						// The deserialized group has no control until it is bound. The Group
						// getter discards a group that has no control.
						this.group = (UltraListViewGroup)Utils.DeserializeProperty( entry, typeof(UltraListViewGroup), this.group );
						break;

					case "HotTracking":
						this.hotTracking = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.hotTracking );
						break;

					case "SubItems":
						this.subItems = (UltraListViewSubItemsCollection)Utils.DeserializeProperty( entry, typeof(UltraListViewSubItemsCollection), this.subItems );
						break;

					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.visible );
						break;

					case "NotificationBadgeText":
						this.notificationBadgeText = (string)Utils.DeserializeProperty(entry, typeof(string), this.notificationBadgeText);
						break;

					case "NotificationBadgeSettings":
						// This goes through the setter so that the handler is attached to the
						// deserialized settings.
						this.NotificationBadgeSettings = (NotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(NotificationBadgeSettings), this.notificationBadgeSettings);
						break;
				}
			}
		}

		#endregion //Constructor (Deserialization)

		#region IDeserializationCallback.OnDeserialization

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if ( null != this.subItems )
			{
				// Deserialized sub-items have neither a parent nor a handler, so both are
				// reattached here.
				this.subItems.InitParentItem( this );
				this.subItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// All cached versions are dirtied so that measurements and indexes are recomputed on
			// first use.
			this.versionNumbers.DirtyAll();

			this.OnDeserialization( sender );
		}

		#endregion //IDeserializationCallback.OnDeserialization

		#region ISelectableItem Members

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return true;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				// Can't select the item if it is not enabled
				if ( this.Control != null )
				{
					// Delegates to the resolved settings, so the control-level rules can disable
					// the item as well as its own Enabled.
					return this.Control.ItemSettingsResolved.IsEnabled(this);
				}

				return false;
			}
		}

		bool ISelectableItem.IsSelected
		{
			get
			{
				return this.IsSelected;
			}
		}

		bool ISelectableItem.IsTabStop
		{
			get
			{
				// IsSelectable already checks whether the item is enabled.
				return ((ISelectableItem)this).IsSelectable;
			}
		}

		#endregion //ISelectableItem Members

		#region OnDispose

		/// <summary>
		/// Called during dispose. Derived classes can override this to do their own clean up.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

            if ( null != this.deSerializedSubItems )
                this.deSerializedSubItems = null;

            if ( null != this.subItems )
            {
                this.subItems.Dispose();
				// The handler is removed after Dispose. The field is cleared so the disposed
				// collection is not reused.
				this.subItems.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                subItems = null;
            }

            if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.notificationBadgeSettings.Dispose();
                this.notificationBadgeSettings = null;
			}

			if (this.notificationBadgeSettingsResolved != null)
			{
				this.notificationBadgeSettingsResolved.Dispose();
				this.notificationBadgeSettingsResolved = null;
			}
        }
		#endregion // OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object changes.
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			PropertyIds propId = PropertyIds.Unused;

			// Only badge-settings changes are mapped here. Other sources go to the base handler
			// only.
			if (this.notificationBadgeSettings != null && propChange.Source == this.notificationBadgeSettings)
				propId = PropertyIds.NotificationBadgeSettings;

			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion //OnSubObjectPropChanged

		#region AccessibilityObject

		private AccessibleObject accessibilityObject;

		/// <summary>
		/// Returns the accessibility object for this object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
				{
					UltraListView listView = this.Control;

					// Created lazily and only when a control exists. Before that, the result is
					// null and the next read tries again.
					if ( null != listView )
						this.accessibilityObject = listView.CreateAccessibilityInstance( this );
				}


				return this.accessibilityObject;
			}
		}

		#endregion //AccessibilityObject

		#region EditorAccessibilityObject

		 AccessibleObject editorAccessibilityObject;

		internal AccessibleObject EditorAccessibilityObject
		{
			get
			{
				// initialize the editor ao if necessary
				if (this.Control.MainColumn.Editor != null && null == editorAccessibilityObject)
				{
					editorAccessibilityObject = this.Control.MainColumn.Editor.CreateAccessibilityInstance(this.AccessibilityObject, this.EditorOwner, this);
				}

				return editorAccessibilityObject;
			}
		}
		#endregion //EditorAccessibilityObject

        #region NotificationBadgeText

        /// <summary>
		/// Gets or sets the text for the NotificationBadge overlay.
		/// </summary>
		/// <value>
        /// <p class="body">When the <see cref="NotificationBadgeText"/> property is set, an overlay, referred to as a NotificationBadge is
		/// displayed over the item.</p>
		/// <p class="body">If this property is set to null, or an empty string, the NotificationBadge is not displayed.</p>
		/// <p class="body">Please see the <see cref="NotificationBadgeSettings"/> class for more information about the badge.</p>
		/// </value>
		/// <remarks>
        /// <p class="body">When the <see cref="NotificationBadgeText"/> property is set, an overlay, referred to as a NotificationBadge is
		/// displayed over the item.</p>
		/// <p class="body">If this property is set to null, or an empty string, the NotificationBadge is not displayed.</p>
		/// <p class="body">Please see the <see cref="NotificationBadgeSettings"/> class for more information about the badge.</p>
		/// </remarks>
		/// <seealso cref="NotificationBadgeSettings"/>
		/// <seealso cref="NotificationBadgeSettingsResolved"/>
        /// <seealso cref="UltraListViewNotificationBadgeSettings"/>
        /// <seealso cref="UltraListViewNotificationBadgeSettingsResolved"/>
        /// <seealso cref="UltraListViewOverride"/>
        /// <seealso cref="UltraListView"/>
		[Localizable( true )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription("UltraListViewItem_P_NotificationBadgeText")]
		public string NotificationBadgeText
		{
            get
            {
                return this.notificationBadgeText;
            }
            set
            {
                if (this.NotificationBadgeText != value)
                {
                    this.notificationBadgeText = value;
                    this.NotifyPropChange(PropertyIds.NotificationBadgeText);
                }
            }
		}

		/// <summary>
		/// Indicates whether the <see cref="NotificationBadgeText"/> should be persisted.
		/// </summary> 
		/// <returns>True if the <see cref="NotificationBadgeText"/> property is set to a non-default or non-empty value.</returns> 
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected internal bool ShouldSerializeNotificationBadgeText()
		{
			// An empty string is treated like null, so it is not persisted.
			return !string.IsNullOrEmpty(this.notificationBadgeText);
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeText"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNotificationBadgeText()
		{
            this.NotificationBadgeText = null;
		}

        #endregion //NotificationBadgeText

        #region NotificationBadgeSettings

        /// <summary>
        /// Gets the settings that define the NotificationBadge overlay when the <see cref="NotificationBadgeText"/> is set for the item.
        /// </summary>
        /// <value>
        /// This object stores the appearance and other behavioral settings used for the item's NotificationBadge overlay.
        /// </value>
        /// <remarks>
        /// <p class="body">This class stores the settings that control appearance and behavior of the item's NotificationBadge overlay.  The
        /// NotificationBadge overlay is an overlay with the specified <see cref="NotificationBadgeText"/> centered over the item.  Over time, this may
        /// include additional portions, such as an indicator arrow to indicate where the badge is pointing.</p>
        /// <p class="body">The NotificationBadge adjusts its size to accomodate its text, but will respect the minimum size and maximum size settings.  Additionally, using the settings in the class, the
        /// NotificationBadge can adjust its position relative to the <see cref="PreferredDisplayArea"/>.</p>
        /// <p class="body">The settings in this class are inheritable from ancestor objects.  The <see cref="UltraListView"/> object has a <see cref="UltraListView.NotificationBadgeSettings"/>
        /// property, whose settings apply to all nested items (except for a setting that is explicitly set on a nested item).  Additionally, the <see cref="UltraListViewOverride.NotificationBadgeSettings"/>
		/// property can be used to further dictate the look and behavior of the NotificationBadge for the item.  Notification badges are also supported for the subitems.</p>
		/// <p class="note"><b>Note: </b> While notification badges are supported in all view styles, when Column Layout is used, 
		/// the notification badge is not clipped if it is positioned outside the cell.</p>
		/// </remarks>
		/// <seealso cref="NotificationBadgeText"/>
		/// <seealso cref="NotificationBadgeSettingsResolved"/>
        /// <seealso cref="UltraListViewNotificationBadgeSettings"/>
        /// <seealso cref="UltraListViewNotificationBadgeSettingsResolved"/>
        /// <seealso cref="UltraListViewOverride.ListLayout"/>
        /// <seealso cref="UltraListViewOverride.ColumnLayout"/>
        /// <seealso cref="UltraListViewOverride.IconLayout"/>
        /// <seealso cref="UltraListViewOverride.TileLayout"/>
        /// <seealso cref="UltraListViewOverride.LayoutOrientation"/>
        /// <seealso cref="UltraListView"/>
        /// <seealso cref="UltraListView.NotificationBadgeSettings"/>
        /// <seealso cref="UltraListViewOverride.NotificationBadgeSettings"/>
        /// <seealso cref="UltraListViewOverride.Groups"/>
        /// <seealso cref="UltraListViewOverride.Items"/>
        /// <seealso cref="UltraListViewOverride.Columns"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription("UltraListViewItem_P_NotificationBadgeSettings")]
		public NotificationBadgeSettings NotificationBadgeSettings
		{
            get
            {
                if (this.notificationBadgeSettings == null)
                {
                    this.notificationBadgeSettings = new NotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }
            // Null clears the settings. The getter then creates a fresh default instance when it
            // is next read.
            set
            {
                if (this.notificationBadgeSettings != value)
                {
                    // De-register
                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.notificationBadgeSettings = value;

                    // Register
                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    // Notify
                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
		}

		/// <summary>
		/// Returns true if this instance has been allocated.
		/// </summary>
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
		/// Returns a flag indcating whether this or a descentant object needs to be serialized
		/// </summary>
		/// <returns>True if either the current or a descendent object needs to be serialized.</returns>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
            if (notificationBadgeSettings != null)
                return notificationBadgeSettings.ShouldSerialize();

            return false;
		}

		/// <summary>
		/// Resets this object and all of its settings to the default or blank state.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
            this.NotificationBadgeSettings = null;
		}

        #endregion //NotificationBadgeSettings

		#region NotificationBadgeElement

		/// <summary>
		/// Returns the bounds used to position the notification badge.
		/// </summary>
		/// <returns>The bounds of the area the badge is positioned over.</returns>
		protected virtual Rectangle GetNotificationBadgeBounds()
		{
			UltraListViewItemUIElement itemUI = this.UIElement;
			if (itemUI == null)
				return Rectangle.Empty;

			Rectangle bounds = itemUI.Rect;
			// The bounds are taken before the children are verified. The child rectangles read
			// below come from the verified layout.
			itemUI.VerifyChildElements();

			DisplayArea d = ((INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea;
			switch (d)
			{
				// Default and IconArea prefer the image and fall back to the text area. If neither
				// exists, the whole item is used.
				case DisplayArea.Default:
				case DisplayArea.IconArea:
					Rectangle imageRect = this.GetImageArea();
					if (imageRect != Rectangle.Empty)
						bounds = imageRect; 
					else
					{
						Rectangle textRect = this.GetTextArea();
						if (textRect != Rectangle.Empty)
							bounds = textRect;
						break;
					}
					break;
				case DisplayArea.TextArea:
					Rectangle textRect2 = this.GetTextArea();
					if (textRect2 != Rectangle.Empty)
						bounds = textRect2;
					break;
			}

			return bounds;
		}

		private Rectangle GetImageArea()
		{
			UltraListViewItemUIElement itemUI = this.UIElement;
			if (itemUI == null)
				return Rectangle.Empty;
			
			UIElement imageElement = itemUI.GetDescendant(typeof(ImageUIElement));
			if (imageElement != null)
				return imageElement.Rect;

			return Rectangle.Empty;
		}

		private Rectangle GetTextArea()
		{
			UltraListViewItemUIElement itemUI = this.UIElement;
			if (itemUI == null)
				return Rectangle.Empty;
			
			UIElement textElement = itemUI.GetDescendant(typeof(TextUIElement));
			if (textElement != null)
				return textElement.Rect;

			return Rectangle.Empty;
		}

		#endregion //NotificationBadgeElement

		#region INotificationBadgeProvider

		ComponentRole INotificationBadgeProvider.ComponentRole
		{
			get
			{
				UltraListView listView = this.Control;
				return listView != null ? listView.ComponentRole : null;
			}
		}

		Rectangle INotificationBadgeProvider.GetNotificationBadgeBounds()
		{
			return this.GetNotificationBadgeBounds();
		}

		INotificationBadgeSettingsOwner INotificationBadgeProvider.NotificationBadgeOwner
		{
			get
			{
				return this;
			}
		}

		string INotificationBadgeProvider.NotificationBadgeText
		{
			get
			{
				return this.NotificationBadgeText;
			}
		}

		NotificationBadgeSettingsResolved INotificationBadgeProvider.NotificationBadgeSettingsResolved
		{
			get
			{
				if (this.notificationBadgeSettingsResolved == null)
				{
					UltraListViewItem item = this;
					// Created once and cached. It is disposed in OnDispose.
					ItemNotificationBadgeSettingsResolved resolved = new ItemNotificationBadgeSettingsResolved(this);
					resolved.DefaultUIRoleName = UltraListViewRoleInfo.ToName(UltraListViewApplicationStylingRole.ListViewItemNotificationBadge);
					item.notificationBadgeSettingsResolved = resolved;
				}

				return this.notificationBadgeSettingsResolved;
			}
		}

		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			get
			{
				return this.notificationBadgeSettings;
			}
		}

		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			get
			{
				UltraListView listView = this.Control;
				// The control's item settings are the parent only when they hold serializable
				// values. Otherwise the badge settings come from the control itself.
				return listView != null ? listView.ShouldSerializeItemSettings() ? listView.ItemSettings : listView : null;
			}
		}

		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get
			{
				return this.HasNotificationBadgeSettings;
			}
		}

		#endregion //INotificationBadgeProvider

		#region UltraListViewItemTypeConverter Class

		/// <summary>
		/// Helper TypeConverter class for <see cref="UltraListViewItem"/> that enables serialization support.
		/// </summary>
		public sealed class UltraListViewItemTypeConverter : TypeConverter
		{
			/// <summary>
			/// Returns whether this converter can convert an object of the given type to the type of this converter.
			/// </summary>
			/// <param name="context"> An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType"> A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
			/// <returns><b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// Support converting of instantiated ones to InstanceDescriptors
				//
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed. </param>
			/// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <c>value</c> parameter to.</param>
			/// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if ( null == destinationType )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_13") );

				// Support converting of instantiated ones to InstanceDescriptor
				//
				if ( destinationType == typeof( InstanceDescriptor ) && value is UltraListViewItem )
				{
					ConstructorInfo ctor = value.GetType().GetConstructor( 
						new Type[] { typeof(object), typeof(UltraListViewSubItem[]), typeof(object) }
						);

					if ( null != ctor )
					{
						UltraListViewItem item = (UltraListViewItem)value;

						// Having to copy and create a new array because we don't control
						// the collection type.
						//
						UltraListViewSubItem[] subitems = null;
						// The sub-items are copied into an array only when there are some.
						// Otherwise null is passed, and the constructor treats that as having no
						// sub-items.
						if ( item.SubItems.Count > 0 )
						{
							subitems = new UltraListViewSubItem[ item.SubItems.Count ];
							item.SubItems.CopyTo( subitems, 0 );
						}

						// Use the IDesignerSerialization constructor
						//
						return new InstanceDescriptor( ctor,
							new object[] { item.Value, subitems, item.Tag }, false );
					}
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion //UltraListViewItemTypeConverter Class

        #region ListViewItemAccessibleObject Class

        /// <summary>
        /// UltraWinListView ListViewItem Wrapper AccessibleObject class.
        /// </summary>
        public class ListViewItemAccessibleObject : AccessibleObjectWrapper
        {
            private UltraListViewItem listViewItem;

            /// <summary>
            /// Constructor.
            /// </summary>
            public ListViewItemAccessibleObject(UltraListViewItem listViewItem)
            {
                if (listViewItem == null)
                    throw new ArgumentNullException("listViewItem");

                this.listViewItem = listViewItem;
            }

            /// <summary>
            /// Gets the bounds of the accessible object, in screen coordinates.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    Rectangle bounds = Rectangle.Empty;

                    UIElement uiElem = this.listViewItem.UIElement;

                    if (uiElem != null)
                        bounds = uiElem.Rect;

                    Control parent = this.ListViewItem.Control;

                    // The element's rectangle is in client coordinates, so it is converted to
                    // screen coordinates. A missing element gives an empty rectangle at the
                    // control's origin.
                    if (parent != null)
                        bounds = parent.RectangleToScreen(bounds);

                    return bounds;
                }
            }

            /// <summary>
            /// Gets the default action for this object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return SR.GetString("Accessibility_UltraListItem_DefaultAction");  // "Edit"
                }
            }

            /// <summary>
            /// Gets the description of the object. 
            /// </summary>
            /// <remarks>
            /// Provides an Object Model Explorer friendly description of an object.
            /// </remarks>
            public override string Description
            {
                get
                {
                    StringBuilder sb = new StringBuilder();

					// Lists only the visible sub-item columns as "header: text" pairs, separated
					// by commas.
					for(int i=0; i<this.ListViewItem.Control.VisibleColumns.Count; i++)
					{
						object child = this.ListViewItem.Control.VisibleColumns[i];
                        
                        if(child is UltraListViewSubItemColumn)
                        {
                            if (sb.Length > 0)
                                sb.Append(", ");

                            UltraListViewColumnBase col = (UltraListViewColumnBase)child;
                            sb.Append(col.TextResolved);
                            sb.Append(": ");
                            sb.Append(this.ListViewItem.SubItems[col.Key].Text);
                        }
					}

                    return sb.ToString();
                }
            }


            /// <summary>
            /// Performs the default action associated with this accessible object.
            /// </summary> 	 
            public override void DoDefaultAction()
            {
                // Edit
                listViewItem.Control.ActiveItem = this.ListViewItem;

                listViewItem.Control.PerformAction(UltraListViewAction.EnterEditMode, false, false);
            }

            /// <summary>
            /// Gets the child accessible object in the collection based upon the specified index.
            /// </summary>
            /// <param name="index">The index of the child collection to retrieve.</param>
            /// <returns>AccessibleObject if one exists at the specified index; otherwise, null.</returns> 	 
            public override AccessibleObject GetChild(int index)
            {
                // The only child is the editor, and only while the item is in edit mode.
                if (this.ListViewItem.IsInEditMode && index == 0)
                    return this.ListViewItem.EditorAccessibilityObject;
				
				return null;
            }

            /// <summary>
            /// Gets the number of children in the current accessible object.
            /// </summary> 	 
            public override int GetChildCount()
            {
				if (this.listViewItem.IsInEditMode)
					return 1;
				
				return 0;
            }

            /// <summary>
            /// Gets the child object that currently has focus.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                // Return null if this item is not focused.
                //
                if ((State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                if (listViewItem.IsInEditMode)
                {
                    AccessibleObject child = this.listViewItem.EditorAccessibilityObject.GetFocused();
                    if (child != null)
                        return child;
                }

				return this.AccessibleObject;
            }

			/// <summary>
			/// Overridden. Returns the ListView item as the control for the wrapped accessible object.
			/// </summary>
			/// <returns>The <see cref="Control"/> with which the UIElement associated with this accessible item is associated.</returns>
			protected override Control GetMarshallingControl()
			{
				return this.listViewItem.Control;
			}

            /// <summary>
            /// Gets the selected child.
            /// </summary>
            /// <returns>The selected child if one is selected; otherwise, null.</returns>
            public override AccessibleObject GetSelected()
            {
                if (this.listViewItem.IsInEditMode)
                {
                    AccessibleObject child = this.listViewItem.EditorAccessibilityObject.GetSelected();
                    if (child != null)
                        return child;
                }

                // Return null if this item is not the selected child.
                //
                if ((State & AccessibleStates.Selected) != AccessibleStates.Selected)
                    return null;

                return AccessibleObject;
            }

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    // If Accessibility.Name hasn't been set, return the ListViewItem's
                    // value.
                    //
                    if (name != null && name.Length > 0)
                        return name;

                    return listViewItem.Text;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Navigates to the accessibility object be passed in the direction specified by the
            /// <paramref name="navdir"/> parameter.
            /// </summary>
            /// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
            /// <returns>Returns the AccessibilityObject that is referenced by the desired navigation.
            /// </returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    // Use the item's UIElement for all of these directions.
                    //
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                        // Goes nowhere if the item has no UI element, for example when it is
                        // scrolled out.
                        UltraListViewItemUIElement itemElement = this.ListViewItem.UIElement;
                        return itemElement != null ? itemElement.Navigate(navdir) : null;

                    case AccessibleNavigation.Next:
                    {
                        // The sibling index counts the visible column headers before the items, so
                        // the parent's child list lines up.
                        int index = this.GetItemIndex() + 1;
                        return this.Parent.GetChild(index);
                    }

                    case AccessibleNavigation.Previous:
                    {
                        int index = this.GetItemIndex() - 1;
                        return this.Parent.GetChild(index);
                    }

                    case AccessibleNavigation.FirstChild:
                    {
                        if (this.GetChildCount() > 0)
                            return this.GetChild(0);

                        return null;
                    }

                    case AccessibleNavigation.LastChild:
                    {
                        int count = this.GetChildCount();

                        if (count > 0)
                            return this.GetChild(count - 1);

                        return null;
                    }

                    default:
                        return null;
                }
            }

            /// <summary>
            /// Returns the parent of this accessible object.
            /// </summary>
            /// <returns>The parent</returns>
            public override AccessibleObject Parent
            {
                get
                {
                    return listViewItem.Control.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    UltraListView listView = listViewItem.Control;

                    if ( null != listView && listView.HasCheckboxesVisibleResolved )
                        return AccessibleRole.CheckButton;

                    return AccessibleRole.ListItem;
                }
            }

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the accessible object.
            /// </summary>
            /// <param name="flags">One of the <see cref="AccessibleSelection"/> values.</param>
            public override void Select(AccessibleSelection flags)
            {
				if ( !this.listViewItem.Enabled )
					return;

                UltraListViewItem item = this.ListViewItem;
                UltraListView listView = item.Control;
				// The control is used as a selection manager to set the pivot and to extend the
				// range.
				ISelectionManager manager = this.ListViewItem.Control;

                // Remove from the selection collection.
                //
                if ((AccessibleSelection.RemoveSelection & flags) == AccessibleSelection.RemoveSelection)
                    listView.SelectedItems.Remove(item);

                // Clears any other selection and takes the focus.
                //
                if ((AccessibleSelection.TakeSelection & flags) == AccessibleSelection.TakeSelection)
                {
                    // TakeSelection replaces the whole selection and makes this item the pivot for
                    // later range extension.
                    listView.SelectedItems.Clear();
                    listView.SelectedItems.Add(item);
					manager.SetPivotItem( item, false );
                }

                // Adds the item to the selected collection.
                //
                if ((AccessibleSelection.AddSelection & flags) == AccessibleSelection.AddSelection)
                    listView.SelectedItems.Add(item);

                // Used when extending the selection.
                //
                if ((AccessibleSelection.ExtendSelection & flags) == AccessibleSelection.ExtendSelection )
                {
					manager.SelectRange(item, false);
                }
                
                if ((AccessibleSelection.TakeFocus & flags) == AccessibleSelection.TakeFocus &&
                    !listViewItem.IsActive)
                {
                    listViewItem.Control.ActiveItem = item;
                }
            }
                
            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    if (!this.listViewItem.Enabled)
                        state |= AccessibleStates.Unavailable;
                    else if (listViewItem.Visible)
                    {
                        state |= AccessibleStates.Selectable;
                        state |= AccessibleStates.Focusable;

                        if (listViewItem.IsHotTracking)
                            state |= AccessibleStates.HotTracked;

                        // For accessibility, the active item is reported as selected and, when the
                        // control has focus, as focused.
                        if (listViewItem.IsActive)
                        {
                            state |= AccessibleStates.Selected;

                            if (listViewItem.Control.Focused)
                                state |= AccessibleStates.Focused;
                        }

                        if (this.Role == AccessibleRole.CheckButton)
                        {
                            if (listViewItem.CheckState == CheckState.Checked)
                                state |= AccessibleStates.Checked;
                            else if (listViewItem.CheckState == CheckState.Indeterminate)
                                state |= AccessibleStates.Mixed;
                        }
                    }
                    else
                        state |= AccessibleStates.Invisible;

                    Rectangle bounds = this.Bounds;
                    
                    // Reported as offscreen when the item has no UI element, because Bounds is
                    // then empty.
                    if (bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }

            /// <summary>
            /// Gets or sets the value of an accessible object.
            /// </summary>
            public override string Value
            {
                get { return this.listViewItem.Text; }
                // The value is read-only for accessibility clients. Assignments are ignored.
                set	{ }
            }

			/// <summary>
			/// Gives the item that this accessibility object represents.
			/// </summary>
			public UltraListViewItem ListViewItem { get { return this.listViewItem; } }

            private int GetItemIndex()
            {
				// Return the position within the list of children objects, which also
				// includes the various header accessible objects.
				//
				int retVal;
				retVal = this.ListViewItem.Control.VisibleItems.IndexOf(this.ListViewItem);
				retVal += this.ListViewItem.Control.GetVisibleColumnHeaderCount();
				return retVal;
            }
        }

        #endregion //ListViewItemAccessibleObject Class
    }
}
