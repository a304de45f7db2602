using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	#region NavigationBarPreviousLocationsCollection

	/// <summary>
	/// Represents the previous locations collection. The previous locations collection
	/// is a collection of the previous locations that were active in the control.
	/// The previous location dropdown allows the user to view and navigation to a previous location.
	/// The collection is not directly populated by the user. It is populated automatically as the user
	/// navigates from one location to another.
	/// </summary>
	[Serializable]
	[Infragistics.Shared.LocalizedDescription("NavigationBarPreviousLocationsCollection_ClassDescription")]
	public class NavigationBarPreviousLocationsCollection : Infragistics.Shared.SubObjectsCollectionBase
	{

		#region Private Vars

		private UltraNavigationBar	navigationBar					= null;

		private int					collectionVersion				= 0;
		private int					locationsCollectionVersion		= 0;

		#endregion Private Vars

		#region XML

		#region SaveAsXmlHelper

		private void SaveAsXmlHelper(System.IO.Stream stream)
		{
			PreviousLocationsStreamer streamer = new PreviousLocationsStreamer(this);
			// The Persistence context and the Simple assembly format keep the stored type names
			// free of assembly version details.
			System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Persistence));
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			try
			{
				formatter.Serialize(stream, streamer);
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(Shared.SR.GetString("LE_V2_Exception_43"), ex);
			}
		}

		#endregion // SaveAsXmlHelper

		#region LoadFromXmlHelper

		/// <summary>
		/// Any deserialization failure is rethrown as ApplicationException with the original as
		/// inner exception. A stream whose root is not a streamer leaves the collection unchanged.
		/// </summary>
		private void LoadFromXmlHelper(System.IO.Stream stream)
		{
			System.Runtime.Serialization.IFormatter formatter = null;
			System.Runtime.Serialization.Formatters.Soap.SoapFormatter soapFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
			soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			soapFormatter.Binder = new PreviousLocationsBinder();
			formatter = soapFormatter;

			PreviousLocationsStreamer streamer = null;
			try
			{
				streamer = formatter.Deserialize(stream) as PreviousLocationsStreamer;
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(Shared.SR.GetString("LE_V2_Exception_42"), ex);
			}
			if (streamer != null)
			{
				this.InitializeFrom(streamer);
				// Applies the size limit again after loading, since the file may hold more paths
				// than the current maximum allows.
				this.VerifyCollectionSize();
			}
		}

		#endregion // LoadFromXmlHelper

		#region SaveAsXml

		/// <summary>
		/// Saves the previous locations to an XML file.
		/// </summary>
		/// <param name="fileName">Full path to the file into which the state will be serialized.</param>
		/// <seealso cref="LoadFromXml"/>
		public void SaveAsXml(string fileName)
		{
			// FileMode.Create overwrites an existing file. The stream is closed even if
			// serialization throws.
			System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			try		{ this.SaveAsXmlHelper(fileStream); }
			finally	{ fileStream.Close();               }
		}

		#endregion // SaveAsXml

		#region LoadFromXml

		/// <summary>
		/// Loads the previous locations from an XML file.
		/// </summary>
		/// <param name="fileName">Full path to the file in which the state has been serialized.</param>
		/// <seealso cref="SaveAsXml"/>
		public void LoadFromXml(string fileName)
		{
			// FileMode.Open throws if the file does not exist, before any state is touched.
			System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			try		{ this.LoadFromXmlHelper(fileStream);            }
			finally	{ fileStream.Close();               }
		}

		#endregion // LoadFromXml

		#endregion // XML

		#region Constructor

		internal NavigationBarPreviousLocationsCollection(UltraNavigationBar navigationBar)
		{
			this.InitNavigationBar(navigationBar);
		}

		#endregion // Constructor

		#region Public Properties

		#region IList Overrides

		#region IsFixedSize

		/// <summary>
		/// Returns false, the collection is not of a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		#endregion //IsFixedSize	

		#endregion //IList Overrides	

		#region Base class overrides

		private int initialCapacity = 5;

		/// <summary>
		/// Returns/sets the initial capacity of the collection.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// True, if the collection is readonly.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		Browsable( false )]
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion // Base class overrides

		#region NavigationBar

		internal UltraNavigationBar NavigationBar
		{
			get { return this.navigationBar; }
		}

		internal void InitNavigationBar(UltraNavigationBar navigationBar)
		{
			this.navigationBar = navigationBar;
		}

		#endregion // NavigationBar

		#region Version

		/// <summary>
		/// Returns a count that gets updated when an item is added or removed to the collection.
		/// </summary>
		internal int Version
		{
			get
			{
				return this.collectionVersion;
			}
		}

		#endregion // Version

		#region Count

		/// <summary>
		/// Returns the number items in the <see cref="NavigationBarPreviousLocationsCollection"/>,
		/// </summary>
		public override int Count
		{
			get
			{
				// Count, both indexers and everything built on them run VerifyCollection first, so
				// callers never see locations that no longer belong to the control.
				this.VerifyCollection();

				return base.Count;
			}
		}

		#endregion // Count

		#region this[int]

		/// <summary>
		/// Returns the location in the collection with the specified full path.
		/// </summary>
		/// <param name="fullPath">Full path of the location whose reference is to be returned.</param>
		public UltraNavigationBarLocation this[string fullPath]
		{
			get
			{
				this.VerifyCollection();

				// Throws IndexOutOfRangeException both when the path cannot be resolved and when
				// the resolved location is not in this collection, including when there is no
				// navigation bar.
				UltraNavigationBarLocation location = this.navigationBar == null ? null : this.navigationBar.FromFullPath(fullPath);

				if (location == null || !this.Contains(location))
					throw new System.IndexOutOfRangeException();

				return location;
			}
		}

		/// <summary>
		/// Returns an item at the specified index.
		/// </summary>
		/// <param name="index">Index of the item whose reference is to be returned.</param>
		public UltraNavigationBarLocation this[int index]
		{
			get
			{
				this.VerifyCollection();

				return base.GetItem(index) as UltraNavigationBarLocation;
			}
		}

		#endregion // this[int]

		#region VerifyCollection

		/// <summary>
		/// Prunes lazily. The list is only rechecked when the navigation bar's locations version
		/// differs from the last one seen. It then drops every entry whose NavigationBar is no
		/// longer this control's, i.e. locations that have left the tree. It works on the inner
		/// List directly, so it raises no notifications, but it bumps collectionVersion for each removal.
		/// </summary>
		private void VerifyCollection()
		{
			if (this.navigationBar == null)
				return;

			int locationsVersion = this.navigationBar.versionManager.LocationsCollectionVersion;

			if (this.locationsCollectionVersion != locationsVersion)
			{
				this.locationsCollectionVersion = locationsVersion;

				System.Collections.ArrayList list = this.List;

				// Walks backwards so RemoveAt does not shift the indices still to be visited.
				for (int i = list.Count - 1; i >= 0; i--)
				{
					UltraNavigationBarLocation location = list[i] as UltraNavigationBarLocation;

					if (location != null && location.NavigationBar != this.navigationBar)
					{
						list.RemoveAt(i);
						this.OnCollectionChanged();
					}
				}
			}
		}

		#endregion // VerifyCollection

		#region VerifyCollectionSize

		/// <summary>
		/// Trims entries from the end until Count is at most PreviousLocationsMaxItems. For
		/// example, with 7 entries and a maximum of 5, indices 6 and 5 are removed, each with an
		/// ItemRemoved notification. A maximum of 0 or less means no limit. Without a navigation
		/// bar nothing is trimmed.
		/// </summary>
		internal void VerifyCollectionSize()
		{
			if (this.navigationBar != null)
			{
				this.VerifyCollection();

				int count		= this.Count;
				int	maxItems	= this.navigationBar.PreviousLocationsMaxItems;

				if (maxItems > 0)
				{
					for (int i = count - 1; i >= maxItems; i--)
						this.RemoveAt(i);
				}
			}
		}

		#endregion // VerifyCollectionSize

		#endregion //Public Properties

		#region Methods

		#region Base Class Overrides

		#region ShouldSerialize

		/// <summary>
		/// Indicates if any state should be serialized.
		/// </summary>
		/// <returns>True if state should be serialized, otherwise false.</returns>
		protected internal virtual bool ShouldSerialize()
		{
			// State is worth saving when there is at least one location or a tag.
			return (this.Count > 0 || this.ShouldSerializeTag());
		}

		#endregion // ShouldSerialize

		#endregion // Base Class Overrides

		#region AddHelper

		/// <summary>
		/// Returns Count - 1 after the insert, which is the index of the appended location when no
		/// trimming removed it.
		/// </summary>
		internal int AddHelper(UltraNavigationBarLocation location, bool notify)
		{
			this.InsertHelper(this.Count, location, notify);

			return this.Count - 1;
		}

		#endregion // AddHelper

		#region InsertHelper

		/// <summary>
		/// Re-inserting a location that is already present moves it rather than duplicating it, so
		/// each location appears at most once. The location is checked for null and for the same
		/// control before insertion, and the size limit is applied after insertion.
		/// </summary>
		internal void InsertHelper(int index, UltraNavigationBarLocation location, bool notify)
		{
			//when you add an already added item it get's added to the end of the collection. mimic that behavior.

			// remove the location if it has already been added
			if (this.Contains(location))
			{
				// Removing the existing entry shrinks Count by one, so the index is clamped. For
				// example, with 3 entries Add passes index 3; after the removal Count is 2, so the
				// location is reinserted at index 2, the end.
				this.Remove(location);
				index = System.Math.Min(index, this.Count);
			}

			this.VerifyLocationCanBelongToCollection(location);

			this.InternalInsert(index, location);
			this.VerifyCollectionSize();

			this.OnCollectionChanged();

			if (notify)
				this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);
		}

		#endregion // InsertHelper

		#region RemoveHelper

		internal void RemoveHelper(UltraNavigationBarLocation location, bool notify)
		{
			this.InternalRemove(location);
			this.OnCollectionChanged();

			if (notify)
				this.NotifyPropChange(NavigationBarPropertyIds.ItemRemoved);
		}

		#endregion // RemoveHelper

		#region VerifyLocationCanBelongToCollection

		/// <summary>
		/// Only locations owned by this collection's control may be added. Null throws
		/// ArgumentNullException.
		/// </summary>
		private void VerifyLocationCanBelongToCollection(UltraNavigationBarLocation location)
		{
			if (location == null)
				throw new System.ArgumentNullException("location");

			UltraNavigationBar navigationBar = location.NavigationBar;

			if (navigationBar != this.NavigationBar)
				throw new System.Exception(Shared.SR.GetString("NavigationBarPreviousLocationsCollection_Exception_MustBeAssociatedWithSameControl"));
		}

		#endregion // VerifyLocationCanBelongToCollection

		#region Interface Implementations

		#region Add

		/// <summary>
		/// Adds the location into the collection.
		/// </summary>
		/// <param name="location">The location to add.</param>
		/// <returns>The index of the added location.</returns>
		public int Add(UltraNavigationBarLocation location)
		{
			return this.AddHelper(location, true);
		}

		/// <summary>
		/// Creates a location, based on the full path, and adds it to this collection.
		/// </summary>
		/// <param name="fullPath">The full path of the location to add.</param>
		/// <returns>The added location.</returns>
		public UltraNavigationBarLocation Add(string fullPath)
		{
			// Throws when the path does not resolve to a location of this control.
			UltraNavigationBarLocation location = this.NavigationBar.FromFullPath(fullPath);

			if (location == null)
				throw new System.Exception(Shared.SR.GetString("UltraNavigationBarPreviousLocationsCollection_Exception_CannotParsePathIntoLocation"));

			this.AddHelper(location, true);

			return location;
		}

		#endregion // Add

		#region Insert

		/// <summary>
		/// Insert the specified location into the collection
		/// </summary>
		/// <param name="index">The index at which to insert the item.</param>
		/// <param name="location">The location to insert.</param>
		public void Insert(int index, UltraNavigationBarLocation location)
		{
			this.InsertHelper(index, location, true);
		}

		#endregion // Insert

		#region Remove

		/// <summary>
		/// Removes the specified location from the collection.
		/// </summary>
		/// <param name="value">The location to remove from the collection.</param>
		public void Remove(UltraNavigationBarLocation value)
		{
			this.RemoveHelper(value, true);
		}

		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// Removed a given item from the collection.
		/// </summary>
		/// <param name="index">Ordinal position of the item to remove.</param>
		public void RemoveAt(int index)
		{
			this.RemoveHelper(this[index], true);
		}

		#endregion // RemoveAt

		#region Clear

		/// <summary>
		/// Removes all locations from the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearHelper(true);
		}

		/// <summary>
		/// Removes from the end so each this[i] still refers to an existing entry. Per-item
		/// notifications are suppressed, and only one CollectionCleared is raised when notify is
		/// set.
		/// </summary>
		private void ClearHelper(bool notify)
		{
			int count = this.Count;

			for (int i = count - 1; i >= 0; i--)
				this.RemoveHelper(this[i], false);

			if (notify)
				this.NotifyPropChange(NavigationBarPropertyIds.CollectionCleared);
		}

		#endregion // Clear

		#endregion // Interface Implementations

		#region Internal Methods

		#region OnSubObjectPropChanged

		/// <summary>
		/// Notifies the collection when a property on one of its child items has been changed.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Forwards a child's property change as a PreviousLocations change, wrapping the
			// original change info.
			this.NotifyPropChange(NavigationBarPropertyIds.PreviousLocations, propChange);
		}

		#endregion // OnSubObjectPropChanged	

		#region OnCollectionChanged

		/// <summary>
		/// The version only changes on insert and remove. It wraps to 0 before reaching
		/// Int32.MaxValue so the increment never overflows. Consumers only compare it for equality,
		/// so wrapping is harmless.
		/// </summary>
		internal void OnCollectionChanged()
		{
			this.collectionVersion++;
			if (this.collectionVersion == Int32.MaxValue)
				this.collectionVersion = 0;
		}

		#endregion // OnCollectionChanged	
    
		#region PopulateValueList

		/// <summary>
		/// Rebuilds the dropdown items only when the caller's stored version differs from
		/// collectionVersion. The caller's copy is updated by ref so the next call with no changes
		/// returns immediately. A null value list leaves the stored version untouched.
		/// </summary>
		internal void PopulateValueList(ValueList valueList, ref int previousLocationsCollectionVersion)
		{
			this.VerifyCollection();

			if (valueList == null || previousLocationsCollectionVersion == this.collectionVersion)
				return;

			previousLocationsCollectionVersion = this.collectionVersion;

			ValueListItemsCollection valueListItems = valueList.ValueListItems;
			valueListItems.Clear();

			AppearanceData resolvedAppearanceData = new AppearanceData();
			resolvedAppearanceData.ImageHAlign = Infragistics.Win.HAlign.Left;

			AppearancePropFlags requestedProps = AppearancePropFlags.Image;
			UltraWinNavigationBar.NavigationBarAppearanceManager appearanceManager = this.navigationBar.AppearanceManager;

			for (int i = 0; i < this.Count; i++)
			{
				UltraNavigationBarLocation location = this[i];

				// Uses the edit-mode full path as the item text and falls back to the display text
				// when the path is empty.
				string fullPath = location.GetFullPath(FullPathFormat.EditMode);

				ValueListItem valueListItem = valueListItems.Add(location,
						fullPath.Length > 0 ? fullPath : location.DisplayTextResolved);

				// The image and the requested flags are reset for every location, because both are
				// passed by ref and would otherwise carry the previous location's result into this
				// one.
				resolvedAppearanceData.Image = null;
				requestedProps = AppearancePropFlags.Image;

				appearanceManager.ResolveLocationAppearance(
					location,
					LocationElementKind.ListItem,
					ref resolvedAppearanceData, ref requestedProps, 
					LocationUIState.Normal);

				// Only items whose resolved appearance has an image get an image and alignment.
				// The alignment defaults to left.
				if (resolvedAppearanceData.Image != null)
				{
					AppearanceBase vlItemAppearance = valueListItem.Appearance;
					vlItemAppearance.Image = resolvedAppearanceData.Image;
					vlItemAppearance.ImageHAlign = resolvedAppearanceData.ImageHAlign;
				}
			}
		}
    
		#endregion // PopulateValueList	
    
		#endregion // Internal Methods

		#region Overridden Methods

		/// <summary>
		/// This method gets called when the collection is disposed. It is responsible for breaking all references
		/// to avoid memory leaks
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
			// Clears without notifications so no change events are raised during disposal.
			this.ClearHelper(false);
		}

		#endregion // Overridden Methods

		#region Binary

		#region SaveAsBinaryHelper

		private void SaveAsBinaryHelper(System.IO.Stream stream)
		{
			PreviousLocationsStreamer streamer = new PreviousLocationsStreamer(this);
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Persistence));
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			try
			{
				formatter.Serialize(stream, streamer);
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(Shared.SR.GetString("LE_V2_Exception_43"), ex);
			}
		}

		#endregion // SaveAsBinaryHelper

		#region LoadFromBinaryHelper

		private void LoadFromBinaryHelper(System.IO.Stream stream)
		{
			System.Runtime.Serialization.IFormatter formatter = null;
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			formatter1.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter1.Binder = new PreviousLocationsBinder();
			formatter = formatter1;

			PreviousLocationsStreamer streamer = null;
			try
			{
				streamer = formatter.Deserialize(stream) as PreviousLocationsStreamer;
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(Shared.SR.GetString("LE_V2_Exception_42"), ex);
			}
			if (streamer != null)
			{
				this.InitializeFrom(streamer);
				this.VerifyCollectionSize();
			}
		}

		#endregion // LoadFromBinaryHelper

		#region InitializeFrom

		/// <summary>
		/// Replaces the contents with the locations the stored paths resolve to, in stored order.
		/// Paths that no longer resolve are skipped. Adds run without notification, and a single
		/// ItemAdded is raised at the end if anything was added. Without a navigation bar the
		/// collection is left empty.
		/// </summary>
		private void InitializeFrom(PreviousLocationsStreamer streamer)
		{
			this.ClearHelper(false);

			if (this.navigationBar != null)
			{
				System.Collections.Generic.List<string> fullPaths	= streamer.FullPaths;

				if (fullPaths != null && fullPaths.Count > 0)
				{
					for (int i = 0; i < fullPaths.Count; i++)
					{
						string	fullPath	= fullPaths[i];

						UltraNavigationBarLocation location = this.navigationBar.FromFullPath(fullPath);
						if (location != null)
						{
							// Goes through AddHelper, so duplicate paths collapse to one entry
							// positioned at the last occurrence.
							this.AddHelper(location, false);
						}
					}
				}

				if (this.Count > 0)
					this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);
			}
		}

		#endregion // InitializeFrom

		#region SaveAsBinary

		/// <summary>
		/// Saves the previous locations to a binary file.
		/// </summary>
		/// <param name="fileName">Full path to the file into which the state will be serialized.</param>
		/// <seealso cref="LoadFromBinary"/>
		public void SaveAsBinary(string fileName)
		{
			System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			try		{ this.SaveAsBinaryHelper(fileStream); }
			finally	{ fileStream.Close();               }
		}

		#endregion // SaveAsBinary

		#region LoadFromBinary

		/// <summary>
		/// Loads the previous locations from a binary file.
		/// </summary>
		/// <param name="fileName">Full path to the file in which the state has been serialized.</param>
		/// <seealso cref="SaveAsBinary"/>
		public void LoadFromBinary(string fileName)
		{
			System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			try		{ this.LoadFromBinaryHelper(fileStream); }
			finally	{ fileStream.Close();               }
		}

		#endregion // LoadFromBinary

		#endregion // Binary

		#endregion //Methods

		#region UltraNavigationBarLocationEnumerator Class

		/// <summary>
		/// Enumerator class of UltraNavigationBarLocation objects.  
		/// Implements standard enumerator members as well as a typesafe current member.
		/// </summary>
		public class UltraNavigationBarLocationEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			internal UltraNavigationBarLocationEnumerator(NavigationBarPreviousLocationsCollection items) : base(items)
			{
			}

			/// <summary>
			/// Type-safe version of IEnumerator.Current
			/// </summary>
			public UltraNavigationBarLocation Current
			{
				get
				{
					return (UltraNavigationBarLocation)((System.Collections.IEnumerator)this).Current;
				}
			}
		}

		#endregion // UltraNavigationBarLocationEnumerator Class

		#region PreviousLocationsBinder Class

		private sealed class PreviousLocationsBinder : System.Runtime.Serialization.SerializationBinder
		{
			/// <summary>
			/// Resolves only the streamer type, matched by full type name with the assembly name
			/// ignored. Any other type in the stream throws, so loading can only produce a
			/// PreviousLocationsStreamer.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type streamerType = typeof(PreviousLocationsStreamer);

				if (typeName == streamerType.FullName)
					return streamerType;

				throw new System.Runtime.Serialization.SerializationException("Unexpected type in the previous locations data.");
			}
		}

		#endregion // PreviousLocationsBinder Class
    
		#region PreviousLocationsStreamer Class

		[Serializable]
		internal class PreviousLocationsStreamer : System.Runtime.Serialization.ISerializable
		{
			#region Member Variables

			private System.Collections.Generic.List<string> fullPaths;
			private int count;

			#endregion //Member Variables

			#region Constructor

			/// <summary>
			/// Captures each location's edit-mode full path, which is the same form InitializeFrom
			/// resolves back through FromFullPath.
			/// </summary>
			internal PreviousLocationsStreamer(NavigationBarPreviousLocationsCollection previousLocations)
			{
				if (previousLocations == null)
					throw new System.ArgumentNullException("previousLocations");

				int count = previousLocations.Count;

				this.fullPaths = new System.Collections.Generic.List<string>(count);

				// add the full path of each location to the collection
				for (int i = 0; i < count; i++)
				{
					UltraNavigationBarLocation location = previousLocations[i];
					this.fullPaths.Add(location.GetFullPath(FullPathFormat.EditMode));
				}

				this.count = count;
			}

			#endregion // end Constructor

			#region Constructor used for deserializing

			/// <summary>
			/// Entries are read in the order the serialization info enumerates them. Any name
			/// starting with "FullPath" adds a path, and "Count" is only used as a capacity hint.
			/// If "Count" is read after the first path, the list was already created with capacity
			/// 0, which only affects allocation.
			/// </summary>
			protected PreviousLocationsStreamer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				if (this.fullPaths != null)
					this.fullPaths.Clear();

				System.Runtime.Serialization.SerializationInfoEnumerator deserInfo = info.GetEnumerator();
				while (deserInfo.MoveNext())
				{
					System.Runtime.Serialization.SerializationEntry serEntry = deserInfo.Current;
					if (serEntry.Name.StartsWith("FullPath"))	// Starts With
					{
						if (this.fullPaths == null)
							this.fullPaths = new System.Collections.Generic.List<string>(this.count);

						object	o	= Infragistics.Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(string), null);

						// Entries that do not deserialize to a string are skipped without error,
						// so the list can end up shorter than the stored count.
						if (o is string)
							this.fullPaths.Add((string)o);
					}
					else
					{
						switch (serEntry.Name)
						{
							case "Count":
								// Keeps the larger of the current value and the stored count, so
								// the capacity hint can only grow while reading.
								this.count = Math.Max(this.count, (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(int), this.count));
								break;
						}
					}
				}
			}

			#endregion // Constructor used for deserializing

			#region Base Class Overrides

			#region GetObjectData

			[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
			void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Count", this.count);

				for (int i = 0; i < this.fullPaths.Count; i++)
				{
					string pathValue = this.fullPaths[i];

					string pathName = string.Format("FullPath_{0}", i);

					Infragistics.Shared.Serialization.Utils.SerializeProperty(info, pathName, pathValue);
				}
			}

			#endregion // GetObjectData

			#endregion // Base Class Overrides

			#region FullPaths

			internal System.Collections.Generic.List<string> FullPaths
			{
				get { return this.fullPaths; }
			}

			#endregion // FullPaths
		}

		#endregion // PreviousLocationsStreamer Class
	}
	#endregion // NavigationBarPreviousLocationsCollection
}
