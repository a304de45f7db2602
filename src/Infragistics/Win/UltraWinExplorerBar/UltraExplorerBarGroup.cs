using System;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A group within the UltraExplorerBar. Groups contain actual items.
	/// </summary>
	[TypeConverter(typeof(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.UltraExplorerBarGroupTypeConverter))]
	[DesignerSerializer("Infragistics.Win.Design.SubObjectCodeDomSerializer`1[Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup], Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[Serializable]
	public partial class UltraExplorerBarGroup : KeyedSubObjectBase, ISerializable, Infragistics.Shared.ISelectableItem, INotificationBadgeProvider
	{
		#region Private Members

		private int								columnsSpanned				= 1;
		private UltraExplorerBarGroupSettings	settings					= null;
		private bool							enabled						= true;
		private bool							expanded					= true;
		private UltraExplorerBarItemsCollection	items						= null;
		private UltraExplorerBarItemSettings	itemSettings				= null;
		private string							text						= Shared.SR.GetString("DefaultGroupName");
		private string							toolTipText					= string.Empty;
		private bool							visible						= true;
		private UltraExplorerBarGroupSettingsResolved settingsResolved		= null;

		private int								width						= 0;
		private VisibleItemsManager				visibleItemsManager			= null;
		private int								cachedIndex					= -1;
		private int								visibleItemsVersion			= 0;
		private int								activateableItemsVersion    = 0;
		private int								itemPositionsVersion		= 0;
		private System.Drawing.Rectangle		virtualRect					= System.Drawing.Rectangle.Empty;
		private int								visibleIndex				= -1;
		private int								activateableIndex			= -1;
		private int								itemScrollPosition			= 0;
		private UltraExplorerBarContainerControl containerControl			= null;
		private string							containerControlName		= string.Empty;
		private System.EventHandler				containerControlResizeEventHandler = null;
		private bool							ignoreContainerControlResize = false;
		private bool							containerControlNeedsRefresh = false;
		private int								itemSortVersion				= 0;
		private System.Drawing.Rectangle		virtualRectNavigationGroupHeaderArea = System.Drawing.Rectangle.Empty;
		private System.Drawing.Rectangle		virtualRectNavigationOverflowButtonArea = System.Drawing.Rectangle.Empty;
		internal System.Windows.Forms.MouseButtons lastMouseButtonDownOnHeader = MouseButtons.None;
		internal System.DateTime				lastMouseDownOnHeaderTime	= System.DateTime.MinValue;
		private int								cachedHeaderHeight			= -1;

		private bool							isBeingRepositioned			= false;
		private System.Windows.Forms.AccessibleObject accessibilityObject = null;
		private System.Windows.Forms.AccessibleObject editorAccessibilityObject = null;
		private System.Windows.Forms.AccessibleObject navigationPaneHeaderAccesibleObject = null;
		private System.Windows.Forms.AccessibleObject overflowButtonAccesibleObject = null;

		private	bool							containsActiveControl		= false;

		private	bool							inherited					= false;

		private string notificationBadgeText;

		private UltraExplorerBarGroup.GroupUiaProviderStub groupUiaProviderStub = null;
		private UltraExplorerBarGroup.GroupExpansionIndicatorUiaProviderStub groupExpansionIndicatorUiaProviderStub = null;
		private UltraExplorerBarGroup.GroupExpansionButtonUiaProviderStub groupExpansionButtonUiaProviderStub = null;
		private UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub groupNavigationOverflowButtonUiaProviderStub = null;
		private UltraExplorerBarGroup.SelectedGroupHeaderUiaProviderStub selectedGroupHeaderUiaProviderStub = null;
		private UltraExplorerBarGroup.GroupFlyoutUiaProviderStub groupFlyoutUiaProviderStub = null;

		private const string GROUP_PREFIX = "[Group] ";

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a new group
		/// </summary>
		public UltraExplorerBarGroup()
		{
		}

		/// <summary>
		/// Creates a new group
		/// </summary>
		/// <param name="key">The unique key for the group</param>
		public UltraExplorerBarGroup(string key)
		{
			base.Key = key;
		}

		#endregion //Constructor

		#region Serialization

		/// <summary>
		/// Deserializing constructor. Initializes a new instance of the <see cref="UltraExplorerBarGroup"/> class.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object containing the information required to serialize this <see cref="UltraExplorerBarGroup"/> instance.</param>
		/// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> object containing the source and destination of the serialization stream for this <see cref="UltraExplorerBarGroup"/> instance.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The <paramref name="info"/> parameter is null.
		/// </exception><exception cref="T:System.Runtime.Serialization.SerializationException">
		/// The class name is null or <see cref="M:System.Runtime.Serialization.SerializationInfo.GetValue(System.String,System.Type)"/> cannot resolve the type.
		/// </exception>
		/// <exception cref="T:System.Security.SecurityException">
		/// The caller does not have the required permission.
		/// </exception>
		/// <remarks>
		/// <para class="body">
		/// This constructor and <see cref="System.Runtime.Serialization.ISerializable.GetObjectData"/> are the two members that must be implemented to conform with .NET serialization requirements.
		/// </para>
		/// </remarks>
		protected UltraExplorerBarGroup( SerializationInfo info, StreamingContext context)
		{
			// Unknown entry names are only flagged in debug builds and otherwise skipped, so data
			// written with extra members still loads; fields with no entry keep their field
			// initializer values.
			foreach ( SerializationEntry entry in info )
			{
				switch (entry.Name)
				{
					case "ColumnsSpanned":	this.columnsSpanned		= (int)Utils.DeserializeProperty( entry, typeof(int), this.columnsSpanned );	break;
					case "Settings":		this.settings			= (UltraExplorerBarGroupSettings)Utils.DeserializeProperty( entry, typeof( UltraExplorerBarGroupSettings ), this.settings ); break;
					case "Enabled":			this.enabled			= (bool)Utils.DeserializeProperty( entry, typeof(bool), this.enabled ); break;
					case "Expanded":		this.expanded			= (bool)Utils.DeserializeProperty( entry, typeof(bool), this.expanded );	break;
					case "Items":			this.items				= (UltraExplorerBarItemsCollection)Utils.DeserializeProperty( entry, typeof( UltraExplorerBarItemsCollection ), this.items ); break;
					case "ItemSettings":	this.itemSettings		= (UltraExplorerBarItemSettings)Utils.DeserializeProperty( entry, typeof( UltraExplorerBarItemSettings ), this.itemSettings ); break;
					case "Key":				this.Key				= (string)Utils.DeserializeProperty( entry, typeof(string), this.Key ); break;
					case "NotificationBadgeText": this.notificationBadgeText = (string)Utils.DeserializeProperty( entry, typeof(string), this.notificationBadgeText ); break;
					// The tag entry name is a shared constant, so it is matched here rather than
					// by a literal, and the tag is restored by the base class helper.
					case TagSerializationName:	DeserializeTag( entry );			break;
					case "Text":			this.text				= (string)Utils.DeserializeProperty( entry, typeof(string), this.text );	break;
					case "ToolTipText":		this.toolTipText		= (string)Utils.DeserializeProperty( entry, typeof(string), this.toolTipText ); break;
					case "Visible":			this.visible			= (bool)Utils.DeserializeProperty( entry, typeof(bool), this.visible ); break;
					case "ContainerControlName": this.containerControlName = (string)Utils.DeserializeProperty( entry, typeof(string), this.containerControlName ); break;

					default:
						Debug.Fail("Unknown serialization tag:" + entry.Name);
						break;
				}
			}
		}

		/// <summary>
		/// Implemented by the ISerializable interface to support Infragistics serialization.
		/// </summary>
		[SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info,  StreamingContext context )
		{
			// Only non-default values are written; on load, any value that is absent keeps the
			// default set by its field initializer, so a default changed here must also change the
			// matching ShouldSerialize check.
			if ( this.ShouldSerializeColumnsSpanned( ) )
				Utils.SerializeProperty( info, "ColumnsSpanned", this.columnsSpanned );

			// Only the container control's name is written, never the control itself, and it is
			// restored into containerControlName rather than into the control.
			if ( this.ShouldSerializeContainer( ) )
			{
				// Always serialize the container controls's name. The container control in turn will serialize the
				// group's key so if the user adds a container control and immediately sets its Parent to 
				// null, we'll get an error when we are trying to serialize the container control because its 
				// group key is not set. So instead of serializing the key, serialize its name.
				//
				Utils.SerializeProperty( info, "ContainerControlName", this.Container.Name );
			}

			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty( info, "Enabled", this.enabled );

			if ( this.ShouldSerializeExpanded( ) )
				Utils.SerializeProperty( info, "Expanded", this.expanded );

			if ( this.ShouldSerializeItems( ) )
				Utils.SerializeProperty( info, "Items", this.items );

			if ( this.ShouldSerializeItemSettings( ) )
				Utils.SerializeProperty( info, "ItemSettings", this.itemSettings );

			if ( this.ShouldSerializeKey( ) )
				Utils.SerializeProperty( info, "Key", this.Key );

			if ( this.ShouldSerializeNotificationBadgeText( ) )
				Utils.SerializeProperty( info, "NotificationBadgeText", this.NotificationBadgeText );

			if ( this.ShouldSerializeSettings( ) )
				Utils.SerializeProperty( info, "Settings", this.settings );

			if ( this.ShouldSerializeText( ) )
				Utils.SerializeProperty( info, "Text", this.text );

			if ( this.ShouldSerializeToolTipText( ) )
				Utils.SerializeProperty( info, "ToolTipText", this.toolTipText );

			if ( this.ShouldSerializeVisible( ) )
				Utils.SerializeProperty( info, "Visible", this.visible );

			this.SerializeTag( info );

			// Base class data is appended after this group's own entries, into the same
			// SerializationInfo.
			this.GetObjectData( info, context );
		}

		#endregion //Serialization

		#region Properties

		#region Public Properties

		#region Properties not related to persistence

		/// <summary>
		/// Returns or sets whether the group is 'active'. 'Active' groups are the non-
		/// collapsed group in the UltraExplorerBar.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Active
		{
			get
			{
				if (this.ExplorerBar == null)
					return false;
				// A group detached from any explorer bar is never active, and setting Active on it
				// does nothing.
				return this == this.ExplorerBar.ActiveGroup;
			}
			set
			{
				if (this.ExplorerBar != null)
				{
					// A change event is raised only when the active group really changes; setting
					// the current state again raises nothing.
					if (this == this.ExplorerBar.ActiveGroup && false == value)
					{
						this.ExplorerBar.ActiveGroup = null;
						this.NotifyPropChange(PropertyIds.Active);
					}
					else if (this != this.ExplorerBar.ActiveGroup && true == value)
					{
						this.ExplorerBar.ActiveGroup = this;
						this.NotifyPropChange(PropertyIds.Active);
					}
				}
			}
		}

		/// <summary>
		/// Get's/Sets the checked item.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarItem CheckedItem
		{
			get
			{
				// Returns the first checked item in collection order, or null when no item is
				// checked or the group is empty.
				foreach (UltraExplorerBarItem item in this.Items)
				{
					if (item.Checked)
						return item;
				}

				return null;
			}

			set
			{
				// The item must belong to this group's Items; a null value throws a
				// NullReferenceException here rather than clearing the check.
				if (value.ParentCollection != this.Items)
				{
					throw new System.ArgumentException(Shared.SR.GetString("LE_V2_Exception_2"));
				}

				// Only checking is done here; unchecking any other item is left to the item's
				// Checked setter.
				if (!value.Checked)
					value.Checked = true;
			}
		}

		/// <summary>
		/// Indicates the number of columns across which the group spans. This value is used when UltraExplorerBar.LayoutMode is set to Grid.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, groups are one column wide. Increasing the ColumnSpanned property will make the group wider than other groups.</para>
		/// <para class="body">The width of the groups is determined by how many columns the UltraExplorerBar is configured to have.</para>
		/// <p class="body">The ColumnCount property of the UltraExplorerBar is used to set this value. </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_ColumnsSpanned")]
		[LocalizedCategory("LC_Appearance")]
		public int ColumnsSpanned
		{
			get
			{
				// The stored value is clamped to the bar's resolved column count on read, so a
				// span of 4 in a 3 column bar reads, and stays, 3 after the first read.
				if (this.ExplorerBar != null
					&& this.columnsSpanned > this.ExplorerBar.ColumnCountResolved)
				{
					this.columnsSpanned = this.ExplorerBar.ColumnCountResolved;
				}

				return this.columnsSpanned;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.columnsSpanned)
				{
					// The range check runs only when the value differs, so setting the current
					// value never throws; values below 1 are rejected.
					if (value < 1)
						throw new System.ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_3"));

					this.columnsSpanned = value;

					this.NotifyPropChange(PropertyIds.ColumnsSpanned);
				}
			}
		}

		/// <summary>
		/// Resets ColumnsSpanned to its default value (1)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnsSpanned()
		{
			this.ColumnsSpanned = 1;
		}

		/// <summary>
		/// Used internally by serialization. Returns true if ColumnsSpanned is not set to its default value.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeColumnsSpanned()
		{
			// Compares the raw field rather than the clamped property, so a span of 5 clamped to 3
			// on display is still written out as 5 until it is read through the property.
			return 1 != this.columnsSpanned;
		}

		/// <summary>
		/// Returns the container control associated with this group or null if the group
		/// is not a container control group. Container controls are containers like panels
		/// in which the user can put any controls (the way the user can put controls on forms).
		/// </summary>
		/// <remarks>
		/// <para class="body">If the Container property is accessed and the group is a control container but
		/// the control container is null then null is returned and the UltraExplorerBar will create the control
		/// container control (see <see cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.Settings">Settings.Style</see>).
		/// If type descriptor is unable to create the container control (for which the user would typically need to be in
		/// a designer) then the UltraExplorerBar will throw an exception.
		/// </para>
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl Container
		{
			get
			{
				// A container control is created lazily, and only while the resolved style is
				// ControlContainer and the group belongs to an explorer bar.
				if ( this.IsControlContainer )
				{
					if ( null == this.containerControl && null != this.ExplorerBar )
					{
						IDesignerHost designerHost = this.ExplorerBar.DesignerHost;
										
						// If we are in a designer then use it's host to create the control.
						// This is important if the container control has sited controls because
						// dunamically created controls need to be sited in order for things to
						// work properly.
						//
						if ( null != designerHost )
						{
							// In a designer the host creates and sites the control so that
							// controls placed on it are sited as well.
							this.containerControl = designerHost.CreateComponent( typeof ( UltraExplorerBarContainerControl ) 
								) as UltraExplorerBarContainerControl;
						}
						else
						{
							this.containerControl = new UltraExplorerBarContainerControl( );

							// Set the component's name to the group's key so that the control
							// does not remain unnamed. In most cases this gives the control a
							// meaningful name which will become the name when it's serialized.
							//
							if ( this.containerControl.Name.Length == 0 && null != this.Key && this.Key.Length > 0 )
								this.containerControl.Name = this.Key;
						}

						// The resize handler and the Enter and Leave hooks are attached before
						// Initialize and before the control is added to the bar.
						this.containerControl.Resize += ContainerControlResizedEventHandler;						

						this.HookContainerControlEnterAndLeaveEvents( );

						this.containerControl.Initialize( this.ExplorerBar, this );

						this.ExplorerBar.SetContainerVisibility( this.containerControl, true );

						// While the navigation pane is collapsed the control is created but not
						// added to the bar's Controls.
						if ( !this.ExplorerBar.IsNavigationPaneCollapsed )
							this.ExplorerBar.Controls.Add( this.containerControl );
					}

					return this.containerControl;
				}
				else
				{
					// For groups that are not containers, any existing container control is
					// checked and handled here, and the getter always returns null.
					this.VerifyContainerControl( );
					return null;
				}
			}
			set
			{
				if ( value != this.containerControl )
				{
					// The previous control is destroyed before the new one is attached, so two
					// controls are never hooked to the same group at once.
					if ( null != this.containerControl )
						this.DestroyContainerControl( );

					this.containerControl = value;

					// Assigning null here throws at Initialize, after the old control has already
					// been destroyed.
					this.containerControl.Initialize( this.ExplorerBar, this );
					this.containerControl.Resize += ContainerControlResizedEventHandler;

					this.HookContainerControlEnterAndLeaveEvents( );
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if Container is not null.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeContainer()
		{
			return null != this.containerControl;
		}

		/// <summary>
		/// Returns or sets whether the group is enabled. Only enabled
		/// groups are displayed and expandable.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.enabled)
				{
					this.enabled = value;
					// Disabling or enabling the group changes which of its items can be activated,
					// so that cached list is marked dirty.
					this.VisibleItemsManager.ActivateableItemsDirty = true;
					this.NotifyPropChange(PropertyIds.Enabled);
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if Enabled is not set to its default value.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeEnabled()
		{
			return !this.enabled;
		}
		
		/// <summary>
		/// Resets Enabled to its default value of true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			this.Enabled = true;
		}

		/// <summary>
		/// Returns or sets whether the group is expanded or collapsed
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Expanded")]
		[LocalizedCategory("LC_Behavior")]
		public bool Expanded
		{
			get
			{
				return this.expanded;
			}
			set
			{
                this.VerifyCanBeModified(); 

                // A group without an explorer bar only stores the value, with no events and no
                // style check.
                if (this.ExplorerBar == null)
				{
					this.expanded = value;
					return;	//can't do anything meaningful without a control
				}

				// Styles other than explorer bar and toolbox ignore the request entirely, so the
				// state does not change.
				if ( !this.ExplorerBar.IsExplorerBarStyle
					&& !this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
					return;

				if (value == this.expanded)
					return;

				// The Expanding or Collapsing event can cancel the change before any state is
				// altered.
				CancelableGroupEventArgs e = new CancelableGroupEventArgs(this, false);
                if (value)
                    this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupExpanding, e);
                else
                    this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupCollapsing, e);

				if ( e.Cancel )
					return;

				// If the control's UI element has not been created yet or the group has no
				// element, change the state without animating.
				//
				if ( !this.ExplorerBar.HasControlUIElementBeenCreated || null == this.UIElement )
				{
					this.expanded = value;
					this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;
					this.VisibleItemsManager.VisibleItemsDirty = true;

					// Visible groups are recomputed right away so later layout sees the new group
					// list.
					this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

					this.NotifyPropChange(PropertyIds.Expanded);
				}
				else
				{
					if (this.ExplorerBar.IsVisualStudio2005ToolboxStyle)
					{
                        // Toolbox style never animates; the state changes first and the Expanded
                        // or Collapsed event fires after the layout is marked dirty.
                        this.expanded = value;

						if (null != this.ExplorerBar)
						{
							this.VisibleItemsVersion++;

							// When a group is expanded/collapsed we need to dirty visible groups.
							// 
							this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;
							this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups( );

							this.ExplorerBar.VisibleGroupsManager.GroupPositionsDirty = true;
							this.ExplorerBar.UIElement.DirtyChildElements();

							if (value)
								this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupExpanded, 
									new GroupEventArgs(this)	);
							else
								this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupCollapsed, 
									new GroupEventArgs(this)	);
							this.ExplorerBar.AllContainerControlsNeedRefresh = true;
						}
					}
					else
					{
						// Animation is used only when it is enabled and the bar is visible;
						// setting the expanded field and raising events is then left to
						// AnimateGroupExpansion.
						bool animate = this.ExplorerBar.AnimationEnabledResolved && this.ExplorerBar.Visible;

						this.ExplorerBar.AnimateGroupExpansion(this, animate);
					}
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if Expanded is not set to its default value.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeExpanded()
		{
			return !this.expanded;
		}
		
		/// <summary>
		/// Resets the Expanded property to its default value (true)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetExpanded()
		{
			this.Expanded = true;
		}

		/// <summary>
		/// Returns the UltraExplorerBar that owns this group.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get
			{
				return this.ParentCollection != null ? this.ParentCollection.ExplorerBar : null;
			}
		}

		/// <summary>
		/// Gets the ordinal index of the group in the <see cref="UltraExplorerBar.Groups"/> collection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index
		{
			get
			{
				if (this.ParentCollection == null)
					return -1;

				// The cached index is reused only while it is in range and still points to this
				// group; otherwise the collection is searched and the result cached, which is -1
				// when the group is absent.
				if (this.cachedIndex == -1
					|| this.cachedIndex > this.ParentCollection.Count - 1
					|| this.ParentCollection[this.cachedIndex] != this)
				{
					this.cachedIndex = this.ParentCollection.IndexOf(this);
					return this.cachedIndex;
				}

				return this.cachedIndex;
			}
		}

		/// <summary>
		/// Returns true if the group is current visible either in its entirety or partially at the top
		/// or bottom of the explorer bar when its scrolled partially out of view. Only meaningful
		/// if the LayoutStyle is VisualStudio2005Toolbox.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInView
		{
			get
			{
				if (this.ExplorerBar == null)
					return false;

				UIElement groupElem = UltraExplorerBarUtility.GetGroupUIElement(this);
				
				if (groupElem == null)
					return false;

				UIElement containerElem = this.ExplorerBar.UIElement;

				Rectangle groupRect = groupElem.Rect;
				// Any overlap with the bar's element counts, so a group only partly scrolled into
				// view is still in view.
				if (!groupRect.IntersectsWith(containerElem.Rect))
					return false;
				
				return true;
			}
		}
		
		/// <summary>
		/// Returns the items contained in this group
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Items")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(GroupsItemsTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public UltraExplorerBarItemsCollection Items
		{
			get
			{
				if (this.items == null)
				{
					// The collection is created on first access and its changes are forwarded
					// through this group's change handler.
					this.items = new UltraExplorerBarItemsCollection(this);
					this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.items;
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if Items.Count is greater than 0.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItems()
		{
			if (this.items != null && this.items.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Method is called by serialization to reset items.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetItems()
		{
			// Inherited groups keep their items when reset.
			if (this.items != null && this.CanBeModified)
				this.items.Clear();
		}

		/// <summary>
		/// Returns the itemsettings instances. This can be used for defining the settings for 
		/// items within a group. Items in group greturn group's item settings for all those 
		/// settings which are not specified on the item's own itemsettings object.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_ItemSettings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarItemSettings ItemSettings
		{
			get
			{
				if ( null == this.itemSettings )
				{
					this.itemSettings = new UltraExplorerBarItemSettings( this );
					this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.itemSettings;
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if ItemSettings property should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeItemSettings()
		{
			// Settings objects that were never created are treated as default, so reading a
			// property alone does not make them serialize.
			return null != this.itemSettings ? this.itemSettings.ShouldSerialize( ) : false;
		}
		
		/// <summary>
		/// Resets ItemSettings to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSettings()
		{
			if (null != this.itemSettings )
				this.itemSettings.Reset( );
		}

		internal bool HasItemSettings
		{
			get
			{
				return ShouldSerializeItemSettings(  );
			}
		}		

		/// <summary>
		/// Returns the NavigationOverflowButtonUIElement that represents
		/// this group's overflow button. This provides the UltraExplorerBar
		/// with extra information about how to layout and draw the group's
		/// overflow button within the NavigationAreaUIElementItem. This provides
		/// a means for developers to provide custom tooltips to the overflow button.
		/// NavigationOverflowButtonUIElements are only created when the overflow and
		/// navigation areas are displayed.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigationOverflowButtonUIElement NavigationOverflowButtonUIElement
		{
			get
			{
				if ( null == this.ExplorerBar )
					return null;

				// Forces a layout pass so the element tree exists before it is searched.
				if ( null == this.ExplorerBar.UIElement )
					this.ExplorerBar.Update();

				// Overflow button elements exist only in the Outlook navigation pane style; every
				// other style returns null.
				if ( !this.ExplorerBar.IsOutlookNavigationPaneStyle )
					return null;

                if ( null != this.ExplorerBar.NavigationAreaUIElement )
                {
                    NavigationOverflowButtonAreaUIElement overflowButtonAreaUIElement = this.ExplorerBar.NavigationAreaUIElement.GetDescendant(typeof(NavigationOverflowButtonAreaUIElement)) as NavigationOverflowButtonAreaUIElement;

                    if ( null != overflowButtonAreaUIElement )
                    {
                        return overflowButtonAreaUIElement.GetDescendant(typeof(NavigationOverflowButtonUIElement), this) as NavigationOverflowButtonUIElement;	
                    }
                }

				return null;
			}
		}

		/// <summary>
		/// Returns the collection to which this collection belongs.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarGroupsCollection ParentCollection
		{
			get
			{
				return this.PrimaryCollection as UltraExplorerBarGroupsCollection;
			}
		}

		/// <summary>
		/// Returns whether the group is selected.
		/// </summary>
		/// <remarks>
		/// <para class="body">To deselect the selected group, simply set another group's Selected property to true.</para>
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get
			{
				// In styles that support expandable groups no group is ever selected, and setting
				// Selected there is ignored.
				return null != this.ExplorerBar
					? ( this.ExplorerBar.CurrentStyleSupportsExpandableGroups
					? false
					: this == this.ExplorerBar.SelectedGroup )
					: false;
			}
			set
			{
				if (this.ExplorerBar != null)
				{
					if ( this.ExplorerBar.CurrentStyleSupportsExpandableGroups )
						return;

					// Selection can only be moved to another group, so assigning false throws,
					// even when the group is not selected.
					if ( false == value )
						throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_4") );

					if ( this != this.ExplorerBar.SelectedGroup && true == value )
					{
						this.ExplorerBar.SelectedGroup = this;
						this.NotifyPropChange( PropertyIds.Selected );
					}
				}
			}
		}		

		/// <summary>
		/// Returns the group settings object which allows manipulating the appearance of the groups.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Settings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarGroupSettings Settings
		{
			get
			{
				if (this.settings == null)
				{
					this.settings = new UltraExplorerBarGroupSettings(this);
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if Settings property should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSettings()
		{
			return null != this.settings ? this.settings.ShouldSerialize() : false;
		}
		
		/// <summary>
		/// Resets Settings to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettings()
		{
			if (null != this.settings)
				this.settings.Reset();
		}

		/// <summary>
		/// Exposes the resolved group settings.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarGroupSettingsResolved SettingsResolved
		{
			get
			{
				if (this.settingsResolved == null)
					this.settingsResolved = new UltraExplorerBarGroupSettingsResolved(this);

				return this.settingsResolved;
			}
		}

		/// <summary>
		/// Returns or sets the Text displayed in the group header.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Text")]
		[LocalizedCategory("LC_Data")]
		[Localizable(true)]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.text)
				{
					this.text = value;
					this.NotifyPropChange(PropertyIds.Text);
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeText()
		{
			// Text is always written, even when it equals the default name, which is a resource
			// string that may differ between cultures.
			return true;
		}
		
		/// <summary>
		/// Reset text to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetText()
		{
			this.Text = Shared.SR.GetString("DefaultGroupName");
		}

		internal string TextResolved
		{
			get
			{
				// A null or empty text falls back to the key, for example text "" with key "Mail"
				// shows "Mail".
				return string.IsNullOrEmpty( this.text ) ? this.Key : this.text;
			}
		}

		/// <summary>
		/// Returns or sets the text for the tooltip displayed when hovering over the group
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_ToolTipText")]
		[LocalizedCategory("LC_Data")]
		[Localizable(true)]
		public string ToolTipText
		{
			get
			{
				// A null tooltip reads as an empty string, so ShouldSerializeToolTipText never
				// sees null.
				return null != this.toolTipText ? this.toolTipText : string.Empty;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.toolTipText)
				{
					this.toolTipText = value;
					this.NotifyPropChange(PropertyIds.ToolTipText);
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if ToolTipText is not an empty string.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeToolTipText()
		{
			return this.ToolTipText.Length > 0;
		}
				
		/// <summary>
		/// Resets ToolTipText to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetToolTipText()
		{
			this.ToolTipText = string.Empty;
		}

		/// <summary>
		/// Returns the UIElement that represents this group
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupUIElement UIElement
		{
			get
			{
				if ( null == this.ExplorerBar )
					return null;

				// Forces a layout pass when the bar has no element yet, so the group element can
				// be found.
				if ( null == this.ExplorerBar.UIElement )
					this.ExplorerBar.Update();

				// In the navigation pane style the group element sits under the navigation area,
				// not under the bar's main element.
				if ( this.ExplorerBar.IsOutlookNavigationPaneStyle )
				{
	                if ( null != this.ExplorerBar.NavigationAreaUIElement )
                        return this.ExplorerBar.NavigationAreaUIElement.GetDescendant( typeof( GroupUIElement ), this ) as GroupUIElement;

					return null;
				}

				if ( null == this.ExplorerBar.UIElement )
					return null;

				return this.ExplorerBar.UIElement.GetDescendant( typeof( GroupUIElement ), this ) as GroupUIElement;
			}
		}

		/// <summary>
		/// Returns or sets whether the group is visisble.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarGroup_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.visible)
				{
					this.visible = value;
					this.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}

		/// <summary>
		/// Used internally by serialization. Returns true if visible property is not set to its default value.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeVisible()
		{
			return !this.visible;
		}
				
		/// <summary>
		/// Resets Visible to its default value (true).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
		{
			this.Visible = true;
		}

		#endregion //Properties not related to persistence

		#endregion //Public Properties

		#region Private/Internal Properties


		/// <summary>
		/// Internal property used to cache a group's index in its collection's VisibleActivateableGroups array
		/// </summary>
		internal int ActivateableIndex
		{
			get
			{
				// Makes sure group indices are current before the cached value is returned; this
				// needs an owning explorer bar, or it throws.
				this.ExplorerBar.VisibleGroupsManager.VerifyActivateableGroups();	// This makes sure group indices are updated

				return this.activateableIndex;
			}
			set
			{
				this.activateableIndex = value;
			}
		}

		internal ItemArrayList ActivateableItems
		{
			get { return this.VisibleItemsManager.ActivateableItemsArray; }
		}

		internal int ActivateableItemsVersion
		{
			get
			{
				return this.activateableItemsVersion;
			}
			set
			{
				this.activateableItemsVersion = value;
			}
		}

		/// <summary>
		/// Returns true if the group can be modified. Returns false if the group
		/// is inherieted. Inherited groups are inherited from another group collection.
		/// </summary>
		internal bool CanBeModified
		{
			get
			{
				return !this.Inherited;
			}
		}

		internal bool ContainerControlNeedsRefresh
		{
			get { return this.containerControlNeedsRefresh; }
			set { this.containerControlNeedsRefresh = value; }
		}

		internal System.Drawing.Image ExpansionIndicatorImage
		{
			get
			{
				if ( null == this.ExplorerBar )
					return null;

				if ( !this.ExpandedResolved )
					return this.ExplorerBar.ExpansionIndicatorCollapsedImage;

				return this.ExplorerBar.ExpansionIndicatorExpandedImage;
			}
		}

		internal int HeaderHeight
		{
			get
			{
				// A hidden header has zero height, and its cached height is neither read nor
				// filled.
				if ( false == this.SettingsResolved.HeaderVisible )
					return 0;

				// A value of -1 means not yet measured; the height is measured at the current
				// width and then reused until the cache is cleared.
				if ( this.cachedHeaderHeight == -1 )
					this.cachedHeaderHeight = ExplorerBar.Metrics.Header.GetHeight(this, this.Width);

				return this.cachedHeaderHeight;
			}
		}

		internal bool IgnoreContainerControlResize
		{
			get	{ return this.ignoreContainerControlResize; }
			set { this.ignoreContainerControlResize = value; }
		}

		/// <summary>
		/// Internal flag to determine if the group is inherited from another group collection.
		/// </summary>
		internal bool Inherited
		{
			get
			{
				return this.inherited;
			}
			set
			{
				this.inherited = value;
			}
		}
		
		/// <summary>
		/// Returns true if the group is enabled and its header can be activated.
		/// </summary>
		internal bool IsActivateable
		{
			get
			{
				// After the navigation pane has painted, the group counts as activateable only if
				// it is shown as a header or as an overflow button.
				if ( this.ExplorerBar.IsOutlookNavigationPaneStyle
					&& this.ExplorerBar.HasPainted )
				{
					return this.EnabledResolved 
						&& ( null != this.UIElement || null != this.NavigationOverflowButtonUIElement );
				}
				else
				{
					// Before painting, and in all other styles, the group must be enabled and its
					// header visible.
					return this.EnabledResolved && this.SettingsResolved.HeaderVisible;
				}
			}
		}

		/// <summary>
		/// Returns if this group is a container control style group.
		/// </summary>
		internal bool IsControlContainer
		{
			get
			{
				// This depends on the resolved style, so a style inherited from the bar's settings
				// also makes the group a container.
				return GroupStyle.ControlContainer == this.SettingsResolved.Style;
			}
		}

		#endregion //Private/Internal Properties

		#endregion //Properties
    }
}
