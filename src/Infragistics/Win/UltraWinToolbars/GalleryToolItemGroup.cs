using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Reflection;
using System.Diagnostics;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using System.Runtime.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation.Provider;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region GalleryToolItemGroup Class

	/// <summary>
	/// Object that represents a gallery group in the <see cref="PopupGalleryTool"/> associated with an UltraToolbarsManager.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(GalleryToolItemGroup.GalleryToolItemGroupConverter))]
	public class GalleryToolItemGroup : KeyedSubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Private/Internal/Protected Members

		#region Constants

		private const string				defaultAccessibleName = null;

		private const string				defaultAccessibleDescription = null;

		private bool isFilteredIn = true;

		private int cachedIndex = -1;

		private const bool DEFAULT_SHOWHEADER = true;

		#endregion Constants

		#region Private Members

		private string						accessibleName;
		private string						accessibleDescription;

		private bool						containsActiveItem;
		
		private int							cachedGroupWidth;

		private GalleryToolItemKeysCollection items;
		private GalleryToolItemSettings		itemSettings;
		private GalleryToolItemGroupSettings settings;
		private string						text;

		private PopupGalleryTool			galleryTool;

		private string						lastKey;

		#endregion //Private Members

		#endregion //Private/Internal/Protected Members

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		internal GalleryToolItemGroup()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of the group instance.</param>
		public GalleryToolItemGroup(string key)
			: this(key, key)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of the group instance.</param>
		/// <param name="text">The text shown for the group in the drop-down.</param>
		public GalleryToolItemGroup(string key, string text)
			: base(key)
		{
			this.text = text;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of the group instance.</param>
		/// <param name="itemKeys">A list of item keys to associate with this group.</param>
		public GalleryToolItemGroup(string key, string[] itemKeys)
			: this(key, key, itemKeys)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of the group instance.</param>
		/// <param name="text">The text shown for the group in the drop-down.</param>
		/// <param name="itemKeys">A list of item keys to associate with this group.</param>
		public GalleryToolItemGroup(string key, string text, string[] itemKeys)
			: this(key, text)
		{
			// Only add the keys if the list is non-empty.
			if (itemKeys.Length > 0)
				this.Items.AddRange(itemKeys);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="galleryTool">The parent tool.</param>
		internal GalleryToolItemGroup(PopupGalleryTool galleryTool)
			: this("<DefaultGroup>", (string)null)
		{
			// Shouldn't show the header by default
			this.Settings.ShowHeader = DefaultableBoolean.False;
			this.galleryTool = galleryTool;
		}

		#endregion Constructors

		#region Serialization members

		#region Constructor
		/// <summary>
		/// Constructor used for deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected GalleryToolItemGroup(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by name, so unknown names are skipped and any missing entry
			// leaves its field at the default.
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while (infoEnum.MoveNext())
			{
				SerializationEntry entry = infoEnum.Current;
				switch (entry.Name)
				{
					case "AccessibleDescription":
						this.accessibleDescription = (string) Utils.DeserializeProperty(entry, typeof(string), null);
						break;

					case "AccessibleName":
						this.accessibleName = (string) Utils.DeserializeProperty(entry, typeof(string), null);
						break;

					case "Items":
						this.items = (GalleryToolItemKeysCollection) Utils.DeserializeProperty(entry, typeof(GalleryToolItemKeysCollection), null);
						break;

					case "ItemSettings":
						this.itemSettings = (GalleryToolItemSettings) Utils.DeserializeProperty(entry, typeof(GalleryToolItemSettings), null);
						break;

					case "Key":
						this.Key = (string) Utils.DeserializeProperty(entry, typeof(string), null);
						break;

					case "Settings":
						this.settings = (GalleryToolItemGroupSettings) Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupSettings), null);
						break;

					case TagSerializationName:
						this.DeserializeTag(entry);
						break;

					case "Text":
						this.text = (string) Utils.DeserializeProperty(entry, typeof(string), null);
						break;

				}
			}
		}
		#endregion //Constructor

		#region GetObjectData
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		} 
		#endregion //GetObjectData

		#region OnDeserialization
		/// <summary>
		/// Fields restored by the formatter still need their owner set and change events hooked, as
		/// the lazy getters would do.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.items != null)
			{
				this.items.Initialize(this);
				this.items.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			if (this.itemSettings != null)
			{
				this.itemSettings.Initialize(this);
				this.itemSettings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
			if (this.settings != null)
			{
				this.settings.Initialize(this);
				this.settings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			// The virtual hook runs last, so overrides see sub-objects that are fully wired.
			this.OnDeserialization(sender);
		}
		#endregion //OnDeserialization
		#endregion //Serialization members

		#region Base Class Overrides

		#region Key
		/// <summary>
		/// Returns or sets the unique key used to identify the group instance.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemGroup_P_Key")]
		[MergableProperty(false)]
		public override string Key
		{
			set
			{
				// Keeps the old key so code that indexes groups by key can find the entry under
				// its previous key.
				this.lastKey = base.Key;

				base.Key = value;
			}
		} 
		#endregion //Key

		#region OnDispose
		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// cleanup the subobjects
			if (this.items != null)
			{
				this.items.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.items.Dispose();
				this.items = null;
			}

			if (this.itemSettings != null)
			{
				this.itemSettings.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.itemSettings.Dispose();
				this.itemSettings = null;
			}

			if (this.settings != null)
			{
				this.settings.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.settings.Dispose();
				this.settings = null;
			}

			this.galleryTool = null;

			base.OnDispose();
		} 
		#endregion //OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when one of the class's sub objects notifies its owner that one or more of its properties has been changed.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Reference comparison tells which sub-object changed, so the right property id is
			// sent on.
			if (this.items == propChange.Source)
				this.NotifyPropChange(PropertyIds.Items, propChange);
			else if (this.itemSettings == propChange.Source)
				this.NotifyPropChange(PropertyIds.ItemSettings, propChange);
			else if (this.settings == propChange.Source)
				this.NotifyPropChange(PropertyIds.Settings, propChange);
		} 
		#endregion //OnSubObjectPropChanged

		#region ShouldSerializeKey
		/// <summary>
		/// Used by the designer serialization to determine if the Key property should be serialized.
		/// </summary>
		/// <returns>Always false since we don't want to allow serialiation of designtime settings.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never)]		
		public override bool ShouldSerializeKey()
		{
			// Always false, so a designer never writes the key as a property. The key is supplied
			// through the InstanceDescriptor constructor arguments.
			return false;
		} 
		#endregion //ShouldSerializeKey

		#region ToString
		/// <summary>
		/// Returns the a description of the instance.
		/// </summary>
		/// <returns>A descriptive string identifying the group.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			bool textSet = false;

			// Text comes first. The key is added in brackets after it, and with no key a single
			// space is added.
			if (this.text != null && this.text.Length > 0)
			{
				builder.Append(this.text);
				textSet = true;
			}

			string key =this.Key;

			if (key != null && key.Length > 0)
			{
				if (textSet)
					builder.Append(" - [");
				else
					builder.Append("[");

				builder.Append(this.Key);
				builder.Append("]");
			}
			else
			{
				builder.Append(" ");
			}

			return builder.ToString();
		} 
		#endregion //ToString

		#endregion //Base Class Overrides

		#region Public Methods

		#region GetUIElement
		/// <summary>
		/// Returns the UI element that represents the group in the specified area of the gallery.
		/// </summary>
		/// <param name="galleryInstance">The gallery tool instance whose elements are searched.</param>
		/// <param name="groupLocation">The area of the gallery in which the group is displayed.</param>
		/// <returns>The element of the group, or null if there is none.</returns>
		public UIElement GetUIElement(PopupGalleryTool galleryInstance, GalleryArea groupLocation)
		{
			switch (groupLocation)
			{
				case GalleryArea.DropDown:
					return this.GetUIElementInDropDown(galleryInstance);

				case GalleryArea.Preview:
					return null;

				default:
					// The parameter name passed here differs from this method's parameter.
					throw new ArgumentException(SR.GetString("InvalidGalleryArea"), "itemLocation");
			}
		}
		#endregion //GetUIElement

		#endregion //Public Methods

		#region Public Properties

		#region Public Instance

		#region AccessibleDescription

		/// <summary>
		/// Returns or sets the description for <see cref="GalleryToolItemGroup"/> accessible client applications.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>AccessibleDescription</b> specifies a description for the instance for client applications that use Microsoft Active Accessibility. This property is used by accessibility programs, such as screen readers used by the visually impaired.
		/// </para>
		/// <para class="body">
		/// The value of the <b>AccessibleDescription</b> property is not interpreted or used by the tool.
		/// </para>
		/// </remarks>
		[LocalizedCategory("LC_Accessibility")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_AccessibleDescription")]
		public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				if (this.accessibleDescription != value)
				{
					this.accessibleDescription = value;

					this.NotifyPropChange(PropertyIds.AccessibleDescription);
				}
			}
		}

		/// <summary>
		/// Used by the designer serializer to determine if the <see cref="AccessibleDescription"/> property has been set.
		/// </summary>
		/// <returns>True if the designer should serialize the property.</returns>
		protected bool ShouldSerializeAccessibleDescription()
		{
			return this.AccessibleDescription != GalleryToolItemGroup.defaultAccessibleDescription;
		}

		/// <summary>
		/// Resets the <see cref="AccessibleDescription"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAccessibleDescription()
		{
			this.AccessibleDescription = GalleryToolItemGroup.defaultAccessibleDescription;
		}
		#endregion //AccessibleDescription

		#region AccessibleName

		/// <summary>
		/// Returns or sets the name for <see cref="GalleryToolItemGroup"/> accessible client applications.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>AccessibleName</b> specifies a name for the instance for client applications that use Microsoft Active Accessibility. This property is used by accessibility programs, such as screen readers used by the visually impaired.
		/// </para>
		/// <para class="body">
		/// The value of the <b>AccessibleName</b> property is not interpreted or used by the tool.
		/// </para>
		/// </remarks>
		[LocalizedCategory("LC_Accessibility")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_AccessibleName")]
		public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}
			set
			{
				if (this.accessibleName != value)
				{
					this.accessibleName = value;

					this.NotifyPropChange(PropertyIds.AccessibleName);
				}
			}
		}

		/// <summary>
		/// Used by the designer serializer to determine if the <see cref="AccessibleName"/> property has been set.
		/// </summary>
		/// <returns>True if the designer should serialize the property.</returns>
		protected bool ShouldSerializeAccessibleName()
		{
			return this.AccessibleName != GalleryToolItemGroup.defaultAccessibleName;
		}

		/// <summary>
		/// Resets the <see cref="AccessibleName"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAccessibleName()
		{
			this.AccessibleName = GalleryToolItemGroup.defaultAccessibleName;
		}
		#endregion //AccessibleName

		#region Index

		/// <summary>
		/// Returns the item's position within the owning collection.
		/// </summary>
		public int Index
		{
			get
			{
				// The default group is not held in a group collection, so it always reports
				// position 0.
				PopupGalleryTool galleryTool = this.GalleryTool;
				if (galleryTool != null &&
					this == galleryTool.DefaultGroup)
				{
					return 0;
				}
				GalleryToolItemGroupCollection locationCollection = this.ParentCollection;

				if (locationCollection == null)
					return -1;

				// The cached position is only trusted while it is in range and still points to
				// this group, so a change to the collection forces a fresh search.
				if (this.cachedIndex < 0 ||
					this.cachedIndex >= locationCollection.Count ||
					this != locationCollection[this.cachedIndex])
					this.cachedIndex = locationCollection.IndexOf(this);

				return this.cachedIndex;
			}
		}

		#endregion Index

		#region IsFilteredIn

		/// <summary>
		/// Indicates whether the tool's <b>SelectedGroupFilter</b> causes items from this group to be shown.
		/// </summary>
		/// <remarks>
		/// <seealso cref="PopupGalleryTool.SelectedGroupFilter"/>
		/// </remarks>
		[Browsable(false)]
		public bool IsFilteredIn
		{
			get
			{
				// Lets the tool refresh the filter flags of all groups before the cached flag is
				// read.
				if (null != this.GalleryTool)
				{
					this.GalleryTool.VerifyGroupsInSelectedFilter();
				}

				return this.isFilteredIn;
			}
		}
		#endregion //IsFilteredIn

		#region Items

		/// <summary>
		/// Returns a collection of <see cref="GalleryToolItemKey"/> instances that identifies the items contained in the group.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_Items")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GalleryToolItemKeysCollection Items
		{
			get
			{
				if (null == this.items)
				{
					this.items = new GalleryToolItemKeysCollection(this);

					this.items.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.items;
			}
		}
		/// <summary>
		/// Used by the designer serializer to determine if the Items property has been set.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		/// <returns>True if the designer should serialize the object.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeItems()
		{
			return this.items != null && this.items.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Items"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItems()
		{
			if (this.items != null)
				this.items.Reset();
		}
		#endregion //Items

		#region ItemSettings
		/// <summary>
		/// Returns an object that can be used to edit the default settings to apply to each item in the group.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_ItemSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]		
		public GalleryToolItemSettings ItemSettings
		{
			get
			{
				if (this.itemSettings == null)
				{
					this.itemSettings = new GalleryToolItemSettings(this);

					this.itemSettings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.itemSettings;
			}
		}

		/// <summary>
		/// Used by the designer serializer to determine if the <see cref="ItemSettings"/> property has been set.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		/// <returns>True if the designer should serialize the object.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never)]
		protected bool ShouldSerializeItemSettings()
		{
			return this.itemSettings != null && this.itemSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="ItemSettings"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSettings()
		{
			if (this.itemSettings != null)
				this.itemSettings.Reset();
		}
		#endregion //ItemSettings

		#region ParentCollection
		/// <summary>
		/// Returns the <see cref="GalleryToolItemGroupCollection"/> that the object belongs to. (read-only)
		/// </summary>
		[Browsable(false)]
		public GalleryToolItemGroupCollection ParentCollection
		{
			get { return this.PrimaryCollection as GalleryToolItemGroupCollection; }
		}
		#endregion //ParentCollection

		#region Settings

		/// <summary>
		/// Returns the object that contains the settings for the group.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_Settings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]	
		public GalleryToolItemGroupSettings Settings
		{
			get
			{
				if (this.settings == null)
				{
					this.settings = new GalleryToolItemGroupSettings(this);

					this.settings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.settings; 
			}
		}

		/// <summary>
		/// Used by the designer serializer to determine if the <see cref="Settings"/> property has been set.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		/// <returns>True if the designer should serialize the object.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Settings"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettings()
		{
			if (this.settings != null)
				this.settings.Reset();
		}
		#endregion //Settings

		#region ShowHeaderResolved
		/// <summary>
		/// returns a flag indicating whether the group header should be shown based on this item's settings and those of its parent.
		/// </summary>
		[Browsable(false)]
		public bool ShowHeaderResolved
		{
			get
			{
				// If our own setting has been set, use that.
				if (this.Settings.ShouldSerializeShowHeader())
					return (DefaultableBoolean.True == this.Settings.ShowHeader);

				// Next use the group settings of the parent tool.
				if ( this.GalleryTool.GroupSettings.ShouldSerializeShowHeader( ) )
					return this.GalleryTool.GroupSettings.ShowHeader == DefaultableBoolean.True;

				// Otherwise default to true
				return DEFAULT_SHOWHEADER;
			}
		}

		#endregion //ShowHeaderResolved

		#region Text
		/// <summary>
		/// Returns or sets the text that describes the group, as shown in the item drop-down.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_GalleryToolItemGroup_P_Text")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( this.text != value )
				{
					this.text = value;
					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}
		/// <summary>
		/// Used by the designer serializer to determine if the Text property has been set.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		/// <returns>True if the designer should serialize the object.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeText()
		{
			return this.text != null;
		}

		/// <summary>
		/// Resets the <see cref="Text"/> property to its default value.  This method is used by the designer serializer to determine if the property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetText()
		{
			this.Text = null;
		}
		#endregion //Text

		#endregion //Public Instance

		#endregion //Public Properties

		#region Internal Properties

		#region ContainsActiveItem
		/// <summary>
		/// Returns true if the group contains the currently active item. (read-only)
		/// </summary>
		private bool ContainsActiveItem
		{
			get { return this.containsActiveItem; }
		}
		#endregion //ContainsActiveItem

		#region GalleryTool
		internal PopupGalleryTool GalleryTool
		{
			get
			{
				if (this.galleryTool == null)
				{
					GalleryToolItemGroupCollection coll = this.ParentCollection;

					if (coll == null)
					{
						Debug.Fail("GalleryTool is null.");
						return null;
					}

					this.galleryTool = coll.GalleryTool;
				}

				return this.galleryTool; 
			}
		}
		#endregion //GalleryTool

		#region HeaderHeight
		internal int HeaderHeight
		{
			get
			{
				// determine the height based on the font
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.FontData;
				this.ResolveHeaderAppearance(ref appData, ref flags, this.HeaderUIRole);

				// do a test string measure to get the size we need.
				Size sizeNeeded = this.GalleryTool.MeasureString(ref appData, null, "Ay");
			
				// A sample string with a tall capital and a descender gives the full line height.
				// Two pixels are added for margins.
				return sizeNeeded.Height + 2; // accounting for 2 pixels of right margin, etc...
			}
		}
		#endregion //HeaderHeight

		#region HeaderUIRole
		internal UIRole HeaderUIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if (tm != null)
					return StyleUtils.GetRole(tm, StyleUtils.Role.PopupGalleryHeader);

				return null;
			}
		}
		#endregion //HeaderUIRole

		#region ItemAreaUIRole
		internal UIRole ItemAreaUIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if (tm != null)
					return StyleUtils.GetRole(tm, StyleUtils.Role.PopupGalleryItemArea);

				return null;
			}
		}
		#endregion //ItemAreaUIRole

		#region LastKey

		/// <summary>
		/// Returns a value indicating the group's key before it was modified.
		/// </summary>
		internal string LastKey
		{
			get { return this.lastKey; }
		}
		#endregion //LastKey

		#region MSColors
		internal MicrosoftColorTable MSColors
		{
			get { return this.ToolbarsManager.MSColors; }
		}
		#endregion // MSColors

		#region ToolbarsManager

		/// <summary>
		/// Returns the associated tools manager (read-only)
		/// </summary>
		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.GalleryTool.ToolbarsManager; }
		}

		#endregion //ToolbarsManager

		#region VisibleIndex
		internal int VisibleIndex
		{
			get
			{
				// This reads the field, not the GalleryTool property, so it never falls back to
				// the parent collection or triggers its debug failure.
				PopupGalleryTool galleryTool = this.galleryTool;

				if ( galleryTool == null )
					return this.Index;

				GalleryToolItemGroupFilter selectedFilter = galleryTool.SelectedGroupFilter;

				if ( selectedFilter == null )
					return this.Index;

				// Under a filter the position is taken from the filter's own list. A group the
				// filter leaves out gets -1.
				return selectedFilter.Groups.IndexOf( this );
			}
		}
		#endregion //VisibleIndex

		#endregion //Internal Properties

		#region Internal Methods
		#region Base Class Overrides

		#region Clone
		/// <summary>
		/// Returns a copy of the object.
		/// </summary>
		/// <returns>A copy of the object.</returns>
		protected internal virtual GalleryToolItemGroup Clone()
		{
			// The key and text go to the constructor. Everything else is copied by InitializeFrom,
			// with fresh sub-objects that have this new group as owner.
			GalleryToolItemGroup newGroup = new GalleryToolItemGroup(this.Key, this.text);

			newGroup.InitializeFrom(this);

			return newGroup;
		}
		#endregion //Clone

		#region GetObjectData
		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if ( this.ShouldSerializeAccessibleDescription() )
				Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

			if ( this.ShouldSerializeAccessibleName() )
				Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);

			if ( this.ShouldSerializeItems() )
				Utils.SerializeProperty(info, "Items", this.items);

			if ( this.ShouldSerializeItemSettings() )
				Utils.SerializeProperty(info, "ItemSettings", this.itemSettings);

			// Calls the base check, because this class's override always returns false and the key
			// would otherwise never be saved.
			if ( base.ShouldSerializeKey() )
				Utils.SerializeProperty(info, "Key", this.Key);

			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty(info, "Settings", this.settings);

			if ( this.ShouldSerializeTag() )
				this.SerializeTag(info);

			if ( this.ShouldSerializeText() )
				Utils.SerializeProperty(info, "Text", this.text);

		}
		#endregion //GetObjectData

		#region InitializeFrom
		/// <summary>
		/// Copies the comparable properties from the source object.
		/// </summary>
		/// <param name="group">Object from which the properties are copied.</param>
		protected virtual void InitializeFrom(GalleryToolItemGroup group)
		{
			this.accessibleDescription = group.accessibleDescription;
			this.accessibleName = group.accessibleName;
			// The filter flag is copied as well, so the clone starts with the same visibility.
			this.isFilteredIn = group.isFilteredIn;

			if (group.items != null)
			{
				this.items = group.items.Clone(this);

				this.items.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			if (group.itemSettings != null)
			{
				this.itemSettings = group.itemSettings.Clone(this);

				this.itemSettings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			if (group.settings != null)
			{
				this.settings = group.settings.Clone(this);
				this.settings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
		}
		#endregion //InitializeFrom

		#region OnDeserialization
		protected virtual void OnDeserialization(object sender)
		{
		}
		#endregion //OnDeserialization

		#endregion //Base Class Overrides

		#region ResolveHeaderAppearance
		internal protected virtual void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole headerUIRole)
		{
			// The order is: style before, then the group's settings, then the tool's group
			// settings, then style after, then theme defaults. MergeData only fills properties
			// still requested, so earlier sources win.
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

			// first, use the style, if we are told to
			if (resolutionOrder.UseStyleBefore && headerUIRole != null)
				headerUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// next use control-based data
			if (resolutionOrder.UseControlInfo)
			{
				// Group-level appearance is merged before the tool-wide one, so it takes priority.
				if (this.Settings.HasHeaderAppearance)
					this.Settings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

				if (this.GalleryTool.GroupSettings.HasHeaderAppearance)
					this.GalleryTool.GroupSettings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
			}

			// next use style, if we are told to
			if (resolutionOrder.UseStyleAfter && headerUIRole != null)
				headerUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);


			// then, use the toolbar styles
			switch (this.ToolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Office2000:
				case ToolbarStyle.VisualStudio2005:
					// use reasonable values for the appearance
					//
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = SystemColors.Control;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = SystemColors.ControlDark;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = SystemColors.ControlText;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;

				case ToolbarStyle.OfficeXP:
				case ToolbarStyle.Office2003:
					// use reasonable values for the appearance
					//
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = this.MSColors.ToolbarGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.FontBold) != 0)
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = this.MSColors.ToolForecolor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;
				case ToolbarStyle.Office2007:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						appearance.BorderColor2 = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}

					if ((requestedProps & AppearancePropFlags.FontBold) != 0)
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;
				// IE7 adds no header defaults. Anything still requested stays unresolved, apart
				// from text trimming.
				case ToolbarStyle.IE7:
					break;
				case ToolbarStyle.ScenicRibbon:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						appearance.BorderColor2 = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}

					if ((requestedProps & AppearancePropFlags.FontBold) != 0)
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;
				case ToolbarStyle.Office2010:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryGroupHeaderBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						appearance.BorderColor2 = Office2010ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}

					if ((requestedProps & AppearancePropFlags.FontBold) != 0)
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = Office2010ColorTable.Colors.PopupGalleryGroupHeaderForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;
				case ToolbarStyle.Office2013:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryGroupHeaderBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
					{
						appearance.BorderColor2 = Office2013ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}

					if ((requestedProps & AppearancePropFlags.FontBold) != 0)
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = Office2013ColorTable.Colors.PopupGalleryGroupHeaderForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					break;
			}


			// in all styles, trim the text with an ellipsis
			if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}
		}
		#endregion //ResolveHeaderAppearance

		#region ResolveItemAreaAppearance
		internal protected virtual void ResolveItemAreaAppearance(
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			UIRole itemAreaUIRole)
		{
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

			// first, use the style, if we are told to
			if (resolutionOrder.UseStyleBefore && itemAreaUIRole != null)
				itemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// next use control-based data
			if (resolutionOrder.UseControlInfo)
			{
				if (this.Settings.HasItemAreaAppearance)
					this.Settings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);

				if (this.GalleryTool.GroupSettings.HasItemAreaAppearance)
					this.GalleryTool.GroupSettings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
			}

			// next use style, if we are told to
			if (resolutionOrder.UseStyleAfter && itemAreaUIRole != null)
				itemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Only these themes give the item area a default back colour. Other themes leave it to
			// the settings and styles above.
			switch (this.ToolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Office2007:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryGroupAreaBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
					break;
				case ToolbarStyle.ScenicRibbon:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryGroupAreaBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
					break;
				case ToolbarStyle.Office2010:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryGroupAreaBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					break;
				case ToolbarStyle.Office2013:
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryGroupAreaBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					break;
			}
		}
		#endregion //ResolveItemAreaAppearance

		#endregion //Internal Methods

		#region Private Methods

		#region GetColumns
		/// <summary>
		/// Uses the width saved by GetRequiredHeight, so the layout stays in step with the height
		/// that was last measured. Before any measuring the width is 0, which gives one column.
		/// </summary>
		private int GetColumns()
		{
			return this.GetColumns(this.cachedGroupWidth);
		}

		/// <summary>
		/// Returns the number of columns that can fit in the given width.
		/// </summary>
		/// <param name="width">The width to fit the columns into.</param>
		/// <returns>The number of columns that can fit into the given width.</returns>
		private int GetColumns(int width)
		{
			PopupGalleryTool galleryTool = this.GalleryTool;

			int itemColumnWidth     = galleryTool.ItemSizeInDropDownResolved.Width  + galleryTool.ItemPadding.Width;
			int itemColumnHeight    = galleryTool.ItemSizeInDropDownResolved.Height + galleryTool.ItemPadding.Height;

			Size itemSizeWithPadding = new Size( itemColumnWidth, itemColumnHeight );

			int groupWidthForItems = width - galleryTool.GroupItemAreaPadding.Width;

			// A zero item width would divide by zero below, so one column is returned instead.
			if ( itemSizeWithPadding.Width == 0 )
				return 1;

			Debug.Assert( itemSizeWithPadding.Width > 0, "item width is not set.");

			// Get the maximum number of columns that can fit in the given width.
			//
			int columnCount = Math.Max( groupWidthForItems / itemSizeWithPadding.Width, 1 );

			return columnCount;
		} 
		#endregion //GetColumns

		#region GetUIElementInDropDown
		private UIElement GetUIElementInDropDown(PopupGalleryTool galleryInstance)
		{
			UIElement parent = galleryInstance.DropDownItemAreaUIElement;

			if (parent == null)
				return null;

			return parent.GetDescendant(typeof( PopupGalleryGroupUIElement ), this);
		} 
		#endregion //GetUIElementInDropDown

		#endregion //Private Methods

		#region Internal Methods
		#region GetColumnsInRow
		internal int GetColumnsInRow(int row)
		{
			int numColumns = this.GetColumns();

			int rowIndex = 0;
			int columnIndex = 0;

			// iterate through our items building a virtual grid based on
			// the number of rows and columns
			foreach (GalleryToolItem item in this.Items)
			{
				// A new row starts only when the item would overflow and the row already holds
				// something, so an item wider than the column count still takes a row alone. For
				// example, with 3 columns and spans 2, 2, 1, the first item takes row 0, the
				// second starts row 1 and the third fits beside it.
				if (columnIndex != 0 && columnIndex + item.ColumnSpan > numColumns)
				{
					// Returns the column total of the requested row when that row closes. A row
					// past the last one returns the total of the last row, not zero.
					if (rowIndex == row)
						return columnIndex;

					columnIndex = 0;
					rowIndex++;
				}

				columnIndex += item.ColumnSpan;
			}

			// The loop ends without closing the last row, so its total is returned here. With no
			// items the result is 0.
			return columnIndex;
		}
		#endregion //GetColumnsInRow

		#region GetItem
		internal GalleryToolItem GetItem(int row, int column)
		{
			int numColumns = this.GetColumns();

			return this.Items.GetItem(row, column, numColumns);
		}
		#endregion //GetItem

		#region GetVirtualLocation
		internal Point GetVirtualLocation(GalleryToolItem item)
		{
			int numColumns = this.GetColumns();

			return this.Items.GetVirtualLocation(item, numColumns);
		}
		#endregion //GetVirtualLocation

		#region GetMaximumItemColumnsForItem
		/// <summary>
		/// Returns 0 for a group with no items.
		/// </summary>
		internal int GetMaximumItemColumnsForItem()
		{
			int max = 0;
			foreach (GalleryToolItem item in this.Items)
			{
				if (item.ColumnSpan > max)
					max = item.ColumnSpan;
			}

			return max;
		} 
		#endregion //GetMaximumItemColumnsForItem

		#region GetRequiredHeight
		internal int GetRequiredHeight(int width, bool cacheWidth)
		{
			// The width is always saved the first time, even when no caching is asked for, so
			// GetColumns() has a width to work with.
			if (cacheWidth || this.cachedGroupWidth == 0)
			{
				this.cachedGroupWidth = width;
			}

			// get the number of columns we'll show
			int columns = this.GetColumns(width);

			// get the height of the standard item in the tool
			Size itemSize = this.GalleryTool.ItemSizeInDropDownResolved;

			// calculate the height of a row with the item padding
			int rowHeight = itemSize.Height + this.GalleryTool.ItemPadding.Height;

			// Only use the header height if the header is shown.
			int headerHeight = this.ShowHeaderResolved ? this.HeaderHeight : 0;

			// Rows times row height, plus the header only when it is shown. For example, a
			// 16-pixel header, 3 rows of 50 and 4 pixels of padding give 170.
			int totalHeight = 
				headerHeight + 
				(this.Items.GetRows(columns) * rowHeight)
				+ this.GalleryTool.GroupItemAreaPadding.Height;

			return totalHeight;
		}
		#endregion //GetRequiredHeight

		#region GetRows
		internal int GetRows()
		{
			int numColumns = this.GetColumns();
			return this.Items.GetRows(numColumns);
		}
		#endregion //GetRows

		#region HookupAllSubObjects
		internal void HookupAllSubObjects()
		{
			if (this.items != null)
				this.items.HookupAllSubObjects();
		} 
		#endregion //HookupAllSubObjects

		#region NavigateFromItem
		internal GalleryToolItem.ItemLocationInfo NavigateFromItem(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction direction, bool wrapAround)
		{	
			// The starting column comes from the item's current place in the grid, using the saved
			// width.
			return this.NavigateFromItem( startLocation, direction, this.GetVirtualLocation( startLocation.Item ).X, wrapAround );
		}

		// The navigation is based on the virtual column tracked by the caller, which is
		// passed in so that navigation stays in that column across rows and groups.
		internal GalleryToolItem.ItemLocationInfo NavigateFromItem( GalleryToolItem.ItemLocationInfo startLocation, NavigationAction direction, int startingColumn, bool wrapAround )
		{
			// Groups hidden by the selected filter are never navigated into.
			if ( this.isFilteredIn == false )
				return null;

			// The Items property creates the collection when it does not exist yet, so a group
			// without items is navigated like any other.
			GalleryToolItem newItem = this.Items.NavigateFromItem( startLocation.Item,
				direction, startingColumn, wrapAround, this.GetColumns() );

			if ( newItem == null )
				return null;

			return new GalleryToolItem.ItemLocationInfo( newItem, startLocation.GalleryInstance, this, startLocation.ItemLocation );
		}
		#endregion //NavigateFromItem

		#region OnRemovedFromCollection
		/// <summary>
		/// Called after the object is removed from a collection.
		/// </summary>
		/// <param name="collection">The <see cref="KeyedSubObjectsCollectionBase"/> the object was removed from.</param>
		protected override void OnRemovedFromCollection( Infragistics.Shared.KeyedSubObjectsCollectionBase collection )
		{
			base.OnRemovedFromCollection (collection);

			// Items are cleared only when the group leaves its primary collection. Leaving a
			// secondary collection keeps them.
			if (this.PrimaryCollection == collection)
				this.Items.Clear();
		}
		#endregion //OnRemovedFromCollection

		#region SetActiveItem (both overloads)
		internal void SetActiveItem(int row, int column, PopupGalleryTool galleryInstance, GalleryArea itemLocation)
		{
			int numColumns = this.GetColumns();

			int rowIndex = 0;
			int columnIndex = 0;

			// iterate through our items building a virtual grid based on
			// the number of rows and columns
			foreach (GalleryToolItem item in this.Items)
			{
				// The row break must match GetColumnsInRow exactly, or row and column numbers
				// would point at different items.
				if (columnIndex != 0 && columnIndex + item.ColumnSpan > numColumns)
				{
					columnIndex = 0;
					rowIndex++;
				}

				if (rowIndex == row)
				{
					// Picks the first item in the row whose span reaches the requested column. A
					// column past the row's end matches nothing, so the active item stays as it
					// was.
					if (columnIndex + item.ColumnSpan >= column + 1)
					{
						this.SetActiveItem(item, galleryInstance, itemLocation);
						break;
					}
				}

				columnIndex += item.ColumnSpan;
			}
		}

		internal void SetActiveItem(GalleryToolItem item, PopupGalleryTool galleryInstance, GalleryArea itemLocation)
		{
			if (null != item)
			{
				// An item from another group is rejected in debug builds, and nothing changes.
				if (this.Items.Contains(item))
				{
					SetContainsActiveItem(galleryInstance, true, itemLocation);

					galleryInstance.SetActiveItemInternal(item, itemLocation);
				}
				else
					Debug.Fail( "Cannot set active item because the specified item isn't part of this group.", 
						"item" );
			}
			else
				SetContainsActiveItem(galleryInstance, false, itemLocation);
		} 
		#endregion //SetActiveItem (both overloads)

		#region SetContainsActiveItem
		private void SetContainsActiveItem(PopupGalleryTool galleryInstance, bool containsActiveItem, GalleryArea itemLocation)
		{
			// Only a change from false to true tells the gallery. Clearing the flag does not tell
			// it.
			if (this.containsActiveItem != containsActiveItem)
			{
				this.containsActiveItem = containsActiveItem;
				if (this.containsActiveItem)
					galleryInstance.SetGroupWithActiveItem(this, itemLocation);
			}
		}
		#endregion //SetContainsActiveItem

		#region SetIsFilteredInInternal
		internal void SetIsFilteredInInternal( bool value )
		{
			this.isFilteredIn = value;
		} 
		#endregion //SetIsFilteredInInternal

		#region UnhookAllSubObjects
		internal void UnhookAllSubObjects()
		{
			if (this.items != null)
				this.items.UnhookAllSubObjects();
		} 
		#endregion //UnhookAllSubObjects

		#region VerifyNotOwned
		internal void VerifyNotOwned()
		{
			// A group may belong to only one collection at a time.
			if (this.ParentCollection != null)
				throw new InvalidOperationException(
					"This group is already owned by another collection.");
		}
		#endregion //VerifyNotOwned

		#endregion //Internal Methods

		#region UIAut

		internal class GalleryToolItemGroupUiaProviderStub : FragmentUIAProviderStubWithParent, IAutomationProviderFromPoint
		{
			private List<FragmentUIAProviderStub> itemsList;
			private int version;

			internal GalleryToolItemGroupUiaProviderStub( GalleryToolItemGroup group, FragmentUIAProviderStub parent )
				: base( group, parent )
			{
			}

			protected override string CreateAutomationId()
			{
				// The id mixes text and position, so it changes when either one changes.
				return string.Format( "Group: {0} - {1}", Group.Text, Group.Index );
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement uiElement = UIElement;

				if ( uiElement != null )
					return uiElement.Control.RectangleToScreen( uiElement.Rect );

				return Rectangle.Empty;
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Group;
			}

			protected internal override string GetDefaultName()
			{
				return Group.Text;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				return this.GetParent().FragmentRoot;
			}

			protected override bool GetIsEnabled()
			{
				return true;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			protected override Control GetMarshallingControl()
			{
				return UIAutomation.Utilities.GetMarshallingControl( this.GetParent() );
			}

			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				return this.ItemStubList;
			}

			internal GalleryToolItemGroup Group
			{
				get { return this.Context as GalleryToolItemGroup; }
			}

			internal int Index
			{
				get { return this.Group.Index; }
			}

			private List<FragmentUIAProviderStub> ItemStubList
			{
				get
				{
					this.SynchronizeList();

					return this.itemsList;
				}
			}

			private UIElement UIElement
			{
				get
				{
					GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub groupAreaProvider = 
						this.GetParentStub() as GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub;

					if ( groupAreaProvider != null )
						return groupAreaProvider.UIElement.GetDescendant(typeof (PopupGalleryGroupUIElement), this.Group );

					return null;
				}
			}

			internal UIElement GetItemUIElement(GalleryToolItem item)
			{
				GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub groupAreaProvider = 
					this.GetParentStub() as GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub;

				if (groupAreaProvider != null)
					return groupAreaProvider.GetItemUIElement(item, this.Group);

				return null;
			}

			/// <summary>
			/// The stub list is rebuilt only when the items collection's version changes. Any
			/// change creates new item stubs.
			/// </summary>
			private void SynchronizeList()
			{
				GalleryToolItemKeysCollection items = this.Group.Items;
				int itemsVersion = items.LastItemsVersion;

				if ( itemsVersion != this.version )
				{
					if ( this.itemsList == null )
						this.itemsList = new List<FragmentUIAProviderStub>( items.Count );

					this.itemsList.Clear();

					foreach ( GalleryToolItem item in items )
						this.itemsList.Add( new GalleryToolItem.GalleryToolItemUiaProviderStub( item, false, this ) );

					this.version = itemsVersion;
				}
			}

			#region IAutomationProviderFromPoint Members

			IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
			{
				UIElement uiElem = this.UIElement;

				if (uiElem == null)
					return null;

				UIElement itemElement = uiElem.ElementFromPoint(clientPoint);

				// A point outside every item element gives null. A point with no item under it
				// returns no provider.
				PopupGalleryItemUIElement itemUiElem = itemElement.GetAncestor(typeof(PopupGalleryItemUIElement)) as PopupGalleryItemUIElement;

				if (itemUiElem != null)
				{
					GalleryToolItem item = itemUiElem.Item;

					foreach (GalleryToolItem.GalleryToolItemUiaProviderStub itemProvider in this.ItemStubList)
					{
						if (itemProvider.Item == item)
							return itemProvider.Provider;
					}
				}

				return null;
			} 
			#endregion
		}

		#endregion //UIAut

		#region GalleryToolItemGroupConverter
		public class GalleryToolItemGroupConverter : ExpandableObjectConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					// Uses the public constructor that takes a key, text and item keys, so
					// designer code rebuilds the group in one call.
					ConstructorInfo ctor = typeof(GalleryToolItemGroup).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string[]) });
					GalleryToolItemGroup group = (GalleryToolItemGroup)value;
					string[] itemKeys;

					// Groups with no items collection are written with an empty key array, which
					// that constructor ignores.
					if (group.items == null)
						itemKeys = new string[0];
					else
						itemKeys = group.items.GetKeys();

					return new InstanceDescriptor(ctor, new object[] { group.Key, group.text, itemKeys }, false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion // GalleryToolItemGroupConverter
	}
	#endregion //GalleryToolItemGroup Class
}
