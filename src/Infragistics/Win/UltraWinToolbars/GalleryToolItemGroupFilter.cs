using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents a filter for a GalleryToolItemGroup.
    /// </summary>
    /// <remarks>
    /// <p class="body">A GalleryToolItemGroupFilter is a simple object used to filter one or more GalleryToolItemGroups. Please see GalleryToolItemGroup.IsFilteredInInternal in the API documentation for a detailed explanation of how and when group filtering is applied.</p>
    /// </remarks>
    /// <seealso cref="GalleryToolItemGroup.IsFilteredInInternal"/>
    [Serializable]
    [TypeConverter(typeof(GalleryToolItemGroupFilter.GalleryToolItemGroupFilterConverter))]
    public class GalleryToolItemGroupFilter : KeyedSubObjectBase, ISerializable, IDeserializationCallback
    {
        #region Member Vars

        // default for the accessibleName property
        private const string defaultAccessibleName = null;

        // accessibleName local copy
        private string accessibleName = defaultAccessibleName;

        // default for the accessibleDescription  property
        private const string defaultAccessibleDescription = null;

        // accessibleDescription local copy
        private string accessibleDescription = defaultAccessibleDescription;

        // local copy of the groups property
        private GalleryToolItemGroupKeysCollection groups;
        
        // set to true if the filter instance is the active one that owns it's parent gallery tool ie. filtering is in effect
        private bool isSelected;

        // local copy of the text property.
        private string text;

        internal const int DropDownArrowWidth = 10;

        #endregion //Member Vars

        #region Constructor

        /// <summary>
        /// Creates an instance of a GalleryToolItemGroupFilter.
        /// </summary>
        /// <param name="key">The key that will be assigned to the new filter.</param>
        public GalleryToolItemGroupFilter(string key)
            : this(key, key)
        {
        }

        /// <summary>
        /// Creates an instance of a GalleryToolItemGroupFilter.
        /// </summary>
        /// <param name="key">The key that will be assigned to the new filter.</param>
        /// <param name="text">The text that will be assigned to the Text property of the new filter.</param>
        public GalleryToolItemGroupFilter(string key, string text)
            : base(key)
        {
            this.text = text;
        }

        /// <summary>
        /// Creates an instance of a GalleryToolItemGroupFilter.
        /// </summary>
        /// <param name="key">The key that will be assigned to the new filter.</param>
        /// <param name="groupKeys">The array of group keys that will be used to initialize the filter.</param>
        public GalleryToolItemGroupFilter(string key, string[] groupKeys)
            : this(key, key, groupKeys)
        {
        }

        /// <summary>
        /// Creates an instance of a GalleryToolItemGroupFilter.
        /// </summary>
        /// <param name="key">The key that will be assigned to the new filter.</param>
        /// <param name="text">The text that will be assigned to the Text property of the new filter.</param>
        /// <param name="groupKeys">The array of group keys that will be used to initialize the filter.</param>
        public GalleryToolItemGroupFilter(string key, string text, string[] groupKeys)
            : this(key, text)
        {
            // A null groupKeys array throws here; an empty array leaves the Groups collection
            // unallocated, so ShouldSerializeGroups stays false.
            if (groupKeys.Length > 0)
                this.Groups.AddRange(groupKeys);
        }
        #endregion //Constructor

        #region Deserialization Constructor

        /// <summary>
        /// Constructor used during deserialization.
        /// </summary>
        /// <param name="info">Object which holds the serialization data.</param>
        /// <param name="context">Context for the serialization.</param>
        protected GalleryToolItemGroupFilter(SerializationInfo info, StreamingContext context)
        {
            // Entries are read by name, so their order in the stream does not matter and unknown
            // names are ignored.
            SerializationInfoEnumerator siEnum = info.GetEnumerator();

            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;

                switch (entry.Name)
                {
                    case "AccessibleDescription":

                        this.accessibleDescription = (string)Utils.DeserializeProperty(entry, typeof(string), default(string));
                        break;

                    case "AccessibleName":

                        this.accessibleName = (string)Utils.DeserializeProperty(entry, typeof(string), default(string));
                        break;

                    case "Groups":

                        // The groups collection is not yet tied to this filter here;
                        // OnDeserialization does that once the whole graph is rebuilt.
                        this.groups = (GalleryToolItemGroupKeysCollection)Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupKeysCollection), default(GalleryToolItemGroupKeysCollection));
                        break;

                    case "Key":

                        this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), default(string));
                        break;

                    default:

                        // The tag entry's name is only known at run time, so it cannot be a case
                        // label and is matched here instead.
                        if (entry.Name == TagSerializationName)
                            this.DeserializeTag(entry);
                        else if (entry.Name == "Text")
                            this.text = (string)Utils.DeserializeProperty(entry, typeof(string), default(string));
                        break;
                }

            }
        }
        #endregion //Deserialization Constructor

        #region ISerializable Members
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Called during deserialization.
        /// </summary>
        /// <param name="sender">Sender of the callback.</param>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Runs after the whole graph is deserialized, so the groups collection is complete
            // before it is given its owner and hooked up for change notices.
            if (this.groups != null)
            {
                this.groups.Initialize(this);
                this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            
            // Subclasses get their callback only after the groups collection is wired up.
            this.OnDeserialization(sender);
        }
        #endregion //ISerializable Members

        #region Base Class Overrides

        #region OnDispose
        /// <summary>
        /// Called by Dispose() to perform actual cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            // The handler is detached before disposing so the collection's teardown cannot notify
            // a filter that is going away.
            if ( this.groups != null )
            {
                this.groups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.groups.Dispose();
                this.groups = null;
            }
       
            base.OnDispose();
        }
        #endregion //OnDispose

        #region OnRemovedFromCollection

        /// <summary>
        /// Called when this object has been removed from a collection
        /// </summary>
        /// <param name="collection">The collection that this object was just removed from</param>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase collection)
        {
            base.OnRemovedFromCollection(collection);

            // Groups are cleared only when leaving the primary collection; removal from any other
            // collection keeps the group keys.
            if (this.PrimaryCollection == collection)
               this.Groups.Clear();
        }
        #endregion // OnRemovedFromCollection

        #region OnSubObjectPropChanged
        /// <summary>
        /// Called when a property on a sub object has changed.
        /// </summary>
        /// <param name="propChange">PropChangeInfo object which describes the change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Only changes raised by this filter's own groups collection are handled; other
            // sources are ignored.
            if (this.groups == propChange.Source)
            {
                // When the filter's group collection changes, we need to call SetIsFilteredInInternal
                // on its group to make sure the gallery gets an up to date list of filtered out groups.
                if (propChange.PropId.Equals(PropertyIds.Groups))
                {
                    // Group membership only affects what is shown while this filter is the
                    // selected one, so an unselected filter just passes the notice on.
                    if (this.isSelected)
                    {
                        PopupGalleryTool tool = this.GalleryTool;

                        if (null != tool )
                        {
                            // Every group of the gallery is recomputed, not just the one that
                            // changed, so groups removed from the filter are filtered out again.
                            foreach (GalleryToolItemGroup group in tool.Groups )
							group.SetIsFilteredInInternal(this.groups.Contains(group));
                        }
                    }
                }
                this.NotifyPropChange(PropertyIds.Groups, propChange);
            }
        }
        #endregion //OnSubObjectPropChanged

        #endregion //Base Class Overrides

        #region Methods

        #region Methods Public

        #region ShouldSerializeKey
        /// <summary>
        /// for internal use only
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShouldSerializeKey()
        {
            // The key is written explicitly by GetObjectData and passed to the constructor by the
            // converter, so it is never serialized as a separate property.
            return false;
        }

        #endregion // ShouldSerializeKey

		#region ToString

		/// <summary>
		/// Returns a string associated with the object.
		/// </summary>
		/// <returns>A string associated with the object.</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			bool appendedText = false;

			// Builds "Text - [Key]" when both are set, "[Key]" with key only, "Text " with text
			// only, and a single space when neither is set.
			if (this.text != null && this.text.Length > 0)
			{
				sb.Append(this.text);
				appendedText = true;
			}

			string key = this.Key;
			if (key != null && key.Length > 0)
			{
				if (appendedText)
					sb.Append(" - [");
				else
					sb.Append("[");

				sb.Append(this.Key);
				sb.Append("]");
			}
			else
			{
				// A single space is returned when there is no key, so the result is never empty.
				sb.Append(" ");
			}

			return sb.ToString();
		}

		#endregion ToString

		#endregion Methods Public

		#region Methods Protected

		#region GetObjectData
		/// <summary>
		/// Used when serializing/deserializing this object.
		/// </summary>
		/// <param name="info">Information describing properties that need to be serialized.</param>
		/// <param name="context">Context for the serialization.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only properties that differ from their defaults are written; the deserialization
			// constructor leaves missing entries at their field defaults.
			if (this.ShouldSerializeAccessibleDescription())
				Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

			if (this.ShouldSerializeAccessibleName())
				Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);

			if (this.ShouldSerializeGroups())
				Utils.SerializeProperty(info, "Groups", this.groups);

			// The base check is used because this class's ShouldSerializeKey always returns false.
			if (base.ShouldSerializeKey())
				Utils.SerializeProperty(info, "Key", this.Key);

			if (this.ShouldSerializeTag())
				this.SerializeTag(info);

			if (this.ShouldSerializeText())
				Utils.SerializeProperty(info, "Text", this.text);
		}
		#endregion //GetObjectData

		#region OnDeserialization

		/// <summary>
		/// Invoked when deserialization is complete.
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization(object sender)
		{
		}
		#endregion //OnDeserialization

		#region VerifyNotOwned
		internal void VerifyNotOwned()
        {
            // A filter may belong to only one collection; adding it to a second one throws.
            if (this.ParentCollection != null)
                throw new InvalidOperationException("This group filter is already owned by another collection.");
        }
        #endregion //VerifyNotOwned

        #region Clone

        /// <summary>
        /// Creates a new GalleryToolItemGroupFilter that is a copy of this instance.
        /// </summary>
        /// <returns>A new GalleryToolItemGroupFilter</returns>
        protected internal virtual GalleryToolItemGroupFilter Clone()
        {
            // Key and text go through the constructor; the remaining state is copied by
            // InitializeFrom so subclasses can extend it.
            GalleryToolItemGroupFilter newFilter = new GalleryToolItemGroupFilter(this.Key, text);
            newFilter.InitializeFrom(this);
            return newFilter;
        }

        /// <summary>
        /// Initializes this instance using the passed-in instance.
        /// </summary>
        /// <param name="filter"></param>
        protected virtual void InitializeFrom(GalleryToolItemGroupFilter filter)
        {
            this.accessibleDescription = filter.accessibleDescription;
            this.accessibleName = filter.accessibleName;

            // clone the Groups object
            if (filter.groups != null)
            {
                // The clone gets its own groups collection owned by the new filter, so editing one
                // filter's groups never changes the other.
                this.groups = filter.groups.Clone(this);
                this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }           

            // The selected flag is copied without calling SetIsSelectedInternal, so no group's
            // filtered state changes when cloning.
            this.isSelected = filter.isSelected;
        }

        #endregion //Clone

        #region HookupAllSubObjects
        internal void HookupAllSubObjects()
        {
            if (this.groups != null)
                this.groups.HookupAllSubObjects();
        }
        #endregion //HookupAllSubObjects

        #region SetIsSelectedInternal
        internal void SetIsSelectedInternal(bool value)
        {
            // With no groups collection nothing is updated; every listed group is shown when value
            // is true, and reset when it is false.
            this.isSelected = value;

            if (this.groups != null)
                foreach (GalleryToolItemGroup group in this.Groups)
                    group.SetIsFilteredInInternal(value);
        }
        #endregion //SetIsSelectedInternal

        #region UnhookAllSubObjects
        internal void UnhookAllSubObjects()
        {
            if (this.groups != null)
                this.groups.UnhookAllSubObjects();
        }
        #endregion // UnhookAllSubObjects

		#endregion Methods Protected

		#endregion Methods

		#region Properties

		#region Properties Public

		#region AccessibleDescription

		/// <summary>
		/// Returns or sets a string that describes the object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a string that describes the object. Typically used by accessibility client applications. A null reference (Nothing in Visual Basic) is returned if the property has not been set.</p>
		/// </remarks>
		[LocalizedDescription("LD_GalleryToolItemGroupFilter_P_AccessibleDescription")]
		[LocalizedCategory("LC_Accessibility")]
		public string AccessibleDescription
		{
			get { return this.accessibleDescription; }
			set
			{
				// A change notice is raised only when the value actually differs; assigning the
				// same value is silent.
				if (this.accessibleDescription != value)
				{
					this.accessibleDescription = value;

					this.NotifyPropChange(PropertyIds.AccessibleDescription);
				}
			}
		}

		/// <summary>
		/// Returns true if the value has been set
		/// </summary>
		/// <returns>True if the value has been set</returns>
		protected bool ShouldSerializeAccessibleDescription()
		{
			// Null is the default, so an empty string still counts as set and is serialized.
			return null != this.AccessibleDescription;
		}

		/// <summary>
		/// Resets the value to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAccessibleDescription()
		{
			this.AccessibleDescription = null;
		}

		#endregion // AccessibleDescription

		#region AccessibleName

		/// <summary>
		/// Returns or sets the text that identifies the object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets the text that identifies the object. Typically used by accessibility client applications. A null reference (Nothing in Visual Basic) is returned if the property has not been set.</p>
		/// </remarks>
		[LocalizedDescription("LD_GalleryToolItemGroupFilter_P_AccessibleName")]
		[LocalizedCategory("LC_Accessibility")]
		public string AccessibleName
		{
			get { return this.accessibleName; }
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
		/// Returns true if the value has been set
		/// </summary>
		/// <returns>True if the value has been set</returns>
		protected bool ShouldSerializeAccessibleName()
		{
			return null != this.AccessibleName;
		}

		/// <summary>
		/// Resets the value to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAccessibleName()
		{
			this.AccessibleName = null;
		}

		#endregion // AccessibleName

		#region Groups
		/// <summary>
		/// Returns a collection of GalleryToolItemGroup keys used to determine which GalleryToolItemGroups will be shown or hidden when this filter is selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Groups property determines which GalleryToolItemGroups will be set to FilteredOut=true when the filter is selected by a user. This allows a filter to show only a select set of GalleryToolItemGroups. By default, when a filter is selected, all groups are hidden and only those groups specified in the Groups collection are shown.</p>
		/// </remarks>
		[LocalizedDescription("LD_GalleryToolItemGroupFilter_P_Groups")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GalleryToolItemGroupKeysCollection Groups
		{
			get
			{
				// Created on first access and hooked up so group changes reach
				// OnSubObjectPropChanged.
				if (this.groups == null)
				{
					this.groups = new GalleryToolItemGroupKeysCollection(this);
					this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.groups;
			}
		}

		/// <summary>
		/// Determines if the property value needs to be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeGroups()
		{
			if (this.groups != null)
				return this.groups.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the collection of keys to its default empty state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGroups()
		{
			// Does nothing if the collection was never created, so no empty collection is
			// allocated.
			if (this.groups != null)
				this.groups.Reset();
		}

		#endregion Groups

        #region Index

        /// <summary>
        /// Gets the position of the filter within the <see cref="GalleryToolItemGroupFilterCollection"/>.
        /// </summary>
        public int Index
        {
            get
            {
                GalleryToolItemGroupFilterCollection parent = this.ParentCollection;

                // A filter outside any collection reports -1.
                if (parent == null)
                    return -1;

                // The cached index is reused only while it is in range and still points at this
                // filter; otherwise a linear search refreshes it. For example after an insert at
                // position 0, a cached 2 no longer matches and is recomputed to 3.
                if (this.cachedIndex < 0 ||
                    this.cachedIndex >= parent.Count ||
                    this != parent[this.cachedIndex])
                {
                    this.cachedIndex = parent.IndexOf(this);
                }

                return this.cachedIndex;
            }
        }

		#endregion //Index	
    
		#region IsSelected

		/// <summary>
        /// Returns whether the filter is current selected. The current filter determines which GalleryToolItemGroups are set to FilteredOut=true which inturn determines which groups are shown or hidden when the gallery is displayed in its expanded state.
        /// </summary>
        [Browsable(false)]
        public bool IsSelected { get { return this.isSelected; } }

		#endregion //IsSelected	
    
		#region ParentCollection

		/// <summary>
        /// Returns the parent collection.
        /// </summary>
        [Browsable(false)]
        public GalleryToolItemGroupFilterCollection ParentCollection { get { return this.PrimaryCollection as GalleryToolItemGroupFilterCollection; } }

		#endregion //ParentCollection	
    
		#region Text

		/// <summary>
        /// Returns or sets a description, other than the Key, that identifies the filter. 
        /// </summary>
        [LocalizedDescription("LD_GalleryToolItemGroupFilter_P_Text")]
        [LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.NotifyPropChange(PropertyIds.Text);
                }
            }
        }

        /// <summary>
        /// Set whenever someone explicitly sets the Text property.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeText()
        {
			// Unlike the Key, text is serialized whenever it is non-null, including an empty
			// string.
			return null != this.text;
        }

        /// <summary>
        /// Resets the Text property to its default value.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetText()
        {
			this.Text = null;
        }

		#endregion //Text	
    
		#endregion //Properties Public

		#region Properties Internal

		#region GalleryTool

		internal PopupGalleryTool GalleryTool
        {
            get
            {
                GalleryToolItemGroupFilterCollection collection = this.ParentCollection;
                // Returns null while the filter is not in a collection.
                return collection != null ? collection.GalleryTool : null;
            }
        }
        #endregion //GalleryTool

		#endregion Properties Internal

		#region Properties Private

		#region Index

			#region cachedIndex
		private int cachedIndex = -1;
			#endregion // cachedIndex

		#endregion // Index

		#endregion Properties Private

		#endregion Properties

		#region GalleryToolItemGroupFilterConverter class

		/// <summary>
        /// Control the conversion of <see cref="GalleryToolItemGroupFilter"/> to an code-serializable object.
        /// </summary>
        public class GalleryToolItemGroupFilterConverter : ExpandableObjectConverter
        {
            #region CanConvertTo /// <summary>
            /// Called to determine whether the <see cref="GalleryToolItemGroupFilter"/> can be converted to another type.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Allows the designer to write the filter as a constructor call in generated code.
                if ( destinationType == typeof( InstanceDescriptor ) )
                    return true;

                return base.CanConvertTo(context, destinationType);
            }
            #endregion CanConvertTo

            #region ConvertTo /// <summary>
            /// Called to convert the <see cref="GalleryToolItemGroupFilter"/> to another type.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // Uses the (key, text, groupKeys) constructor, which adds the keys back into
                    // Groups when the generated code runs.
                    ConstructorInfo ci = typeof(GalleryToolItemGroupFilter).GetConstructor(new Type[] { typeof(System.String), typeof(System.String), typeof(string[]) });
                    GalleryToolItemGroupFilter filter = ((GalleryToolItemGroupFilter)value);
                    string[] keys;

                    // An empty array is passed when no groups were created, so the constructor
                    // adds nothing and Groups stays unallocated.
                    if (filter.groups == null)
                        keys = new string[] { };
                    else
                        keys = filter.groups.GetKeys();

                    // False marks the descriptor as incomplete, so the designer may still write
                    // the remaining properties after the constructor call.
                    return new InstanceDescriptor(ci, new object[]{filter.Key, filter.text, keys}, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
            #endregion ConvertTo
        }
		#endregion //GalleryToolItemGroupFilterConverter class		
    }
}
