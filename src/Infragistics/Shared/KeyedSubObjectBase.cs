using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides common functionality for frequently used patterns among keyed objects.
	/// </summary>
	public abstract class KeyedSubObjectBase : SubObjectBase, IKeyedSubObjectEx, IKeyedSubObject
	{
		#region Member Variables
		
		private string key;
		private string keyLowercaseInterned;
		/// <summary>
		/// This is the first collection the object was added to. It is used to validate a key
		/// change and give notice of it.
		/// </summary>
		private KeyedSubObjectsCollectionBase primaryCollection;
		#endregion Member Variables
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedSubObjectBase"/> class.
		/// </summary>
		protected KeyedSubObjectBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedSubObjectBase"/> class with a specified key.
		/// </summary>
		/// <param name="key">The new <see cref="Key"/> of this object.</param>
		protected KeyedSubObjectBase(string key)
		{
			// Initialize the key member
			this.key = key;
		}
		#endregion Constructors

		#region Base Class Overrides

		#region Key
		/// <summary>
		/// Returns or sets the key used to identify this object.
		/// </summary>
		[ LocalizedDescription("LD_KeyedSubObjectBase_P_Key")]		
		[ MergableProperty( false ) ]
		public virtual string Key		
		{
			get
			{
				// A null key is stored as empty, so readers never see null.
				if (this.key == null)
					this.key = string.Empty;

				return this.key;
			}
			set
			{
				// Equal values, including null compared with null, skip validation and change
				// notification.
				if (!Object.Equals(this.key, value ) )
				{
					// Check to see if this object was added to a collection. Note that 
					// we can't just check if its parent is a KeyedSubObjectsCollectionBase
					// because this object may have been added to multiple parents.
					if (this.primaryCollection != null)
					{
						// Validation runs before the key changes, so a key the collection rejects
						// leaves the old key in place, as long as ValidateKey throws.
						this.primaryCollection.ValidateKey(value, this);

						// The collection is told the old and new keys before the field changes. It
						// can re-index while this.key still holds the old value.
						this.primaryCollection.OnKeyChanging(this, this.key, value);
					}

					
					this.key = value;

					// The cached lower-case key is cleared so that it is rebuilt from the new key.
					this.keyLowercaseInterned = null;

					// Listeners are notified only after both the key and the cache are updated.
					this.NotifyPropChange(NotifyId.Key);
				}
			}
		}
		#endregion Key

		#region ShouldSerializeKey

		/// <summary>
		/// Determines if the key has been set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual bool ShouldSerializeKey()
		{
			string key = this.Key;

			// An empty key is not persisted. Reading Key never returns null, so only the length
			// matters here.
			return key != null && key.Length > 0;
		}

		#endregion ShouldSerializeKey	
	
		#region ResetKey
		/// <summary>
		/// Resets the key back to an empty string.
		/// </summary>
		public virtual void ResetKey()
		{
			// Setting null goes through the setter, so the primary collection validates the reset
			// and is told about it.
			this.Key = null;
		}
		#endregion ResetKey
		
		#endregion Base Class Overrides

		#region Protected Methods

		/// <summary>
		/// Returns the collection that owns this object.  
		/// </summary>
		protected KeyedSubObjectsCollectionBase PrimaryCollection 
		{
			get { return this.primaryCollection; }
			set { this.primaryCollection = value; }
		}	
		#endregion Protected Methods


		#region Protected Virtual Methods


		/// <summary>
		/// Virtual method called after the object is removed from a collection.
		/// Base classes should always call the base class.
		/// </summary>
		/// <param name="primaryCollection">The collection from which the instance is removed.</param>
		protected virtual void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			// if the object is removed from its primary collection, reset the pointer
			if (this.primaryCollection == primaryCollection)
				this.primaryCollection = null;
		}		

		/// <summary>
		/// Virtual method called after the object is added to a collection.
		/// </summary>
		/// <param name="primaryCollection">The collection to which the instance is added.</param>
		protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			// if no primary collection has been set yet then store
			// this pointer
			if (this.primaryCollection == null)
				this.primaryCollection = primaryCollection;
		}
		#endregion Protected Virtual Methods	

		#region IKeyedSubObjectEx Members
		
		string IKeyedSubObjectEx.KeyLowercaseInterned 
		{
			get
			{
				return this.KeyLowercaseInterned;
			}
		}

		void IKeyedSubObject.OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			this.OnAddedToCollection( primaryCollection );
		}

		void IKeyedSubObject.OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			this.OnRemovedFromCollection( primaryCollection );
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Sets the <see cref="KeyedSubObjectBase.KeyLowercaseInterned"/> property to null, forcing it to be recalculated.
		/// </summary>
		protected void ResetInternedKey()
		{
			this.keyLowercaseInterned = null;
		}
		#endregion // ResetInternedKey

		#region Protected Properties
		/// <summary>
		/// Returns the interned, lower-cased version of the specified key.
		/// </summary>
		protected virtual string KeyLowercaseInterned
		{
			get
			{
				if (this.keyLowercaseInterned != null)
					return this.keyLowercaseInterned;

				string key = this.Key;

				// An empty key returns empty and is not cached, so it is checked again on each
				// read.
				if (key == null || key.Length < 1)
					return key;

				// The invariant lower-case form gives the same result under every culture.
				// Interning lets equal keys be compared by reference.
				this.keyLowercaseInterned = string.Intern(key.ToLower(System.Globalization.CultureInfo.InvariantCulture));

				return this.keyLowercaseInterned;
			}
		}
		#endregion // KeyLowercaseInterned
	}
}
