namespace Infragistics.Win
{
    using System;
    using Infragistics.Shared;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Collections;

    /// <summary>
    /// A base class for custom implementations of custom 
    /// <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> implementations 
    /// where <c>TValue</c> is a type that derives from <see cref="SubObjectBase"/>.
    /// </summary>
    /// <typeparam name="TKey">The type used for the dictionary key.</typeparam>
    /// <typeparam name="TValue">The type used for the dictionary value.</typeparam>
    /// <remarks>
    /// <para class="body">
    /// This is an abstract implementation of the <see cref="System.Collections.Generic.IDictionary{TKey,TValue}"/>
    /// interface that provides support for serialization. The class intends to serve as a base 
    /// class for custom dictionary implementations where values must implement the 
    /// <see cref="SubObjectBase"/> base class.
    /// </para>
    /// </remarks>
    /// <seealso cref="SubObjectBase"/>
    /// <seealso cref="System.Collections.Generic.Dictionary{TKey,TValue}"/>
    public abstract class SubObjectsDictionaryBase<TKey, TValue> : SubObjectBase, ICollection<KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable, IDictionary, ICollection, IDictionary<TKey, TValue>
        where TValue : SubObjectBase
    {
        /// <summary>
        /// Created lazily by the Dictionary property. Every member goes through that property, so
        /// overriding it redirects all storage.
        /// </summary>
        private Dictionary<TKey, TValue> dictionary;

        #region Abstract Properties/Methods

        /// <summary>
        /// Gets the initial capacity used when creating the internal <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/>
        /// instance.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// A value greater than 0.
        /// </para>
        /// </remarks>
        /// <seealso cref="System.Collections.Generic.Dictionary{TKey,TValue}"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected abstract int InitialCapacity { get; }

        /// <summary>
        /// Gets a boolean indicating whether the dictionary has a fixed size.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// If true, items cannot be added or removed from the dictionary but the 
        /// value of existing items can be changed.
        /// </p>
        /// <p class="body">
        /// By definition if <see cref="IsReadOnly"/> is <c>true</c>, this property
        /// will also return <c>true</c>.
        /// </p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract bool IsFixedSize { get; }

        /// <summary>
        /// Gets a boolean indicating whether the dictionary is read-only.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// If true, existing item cannot be added or removed and the value for 
        /// existing items cannot be changed. Implies <see cref="IsFixedSize"/> returns
        /// <c>true</c>.
        /// </p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// This method is called to reset an individual value in the collection to 
        /// the default state.
        /// </summary>
        /// <param name="value">The value being reset.</param>
        /// <remarks>
        /// <para class="body">
        /// This method is primarily called when a custom value is no longer needed or 
        /// when a single item is to be removed from the dictionary.
        /// </para>
        /// </remarks>
        /// <seealso cref="SubObjectBase"/>
        /// <seealso cref="SubObjectBase.Reset"/>
        protected internal abstract void ResetValue(TValue value);

        #endregion // Abstract Properties/Methods

        #region IDictionary<TKey, TValue> methods

        #region Item
        /// <summary>
        /// Gets a value from the dictionary for the specified key.
        /// </summary>
        /// <param name="key">The key for which a value is to be retrieved.</param>
        /// <returns>The value associated with the specified key.</returns>
        public virtual TValue this[TKey key]
        {
            // Throws KeyNotFoundException for a missing key.
            get { return this.Dictionary[key]; }
            set
            {
                // If this is a read-only dictionary or a fixed size dictionary and we are
                // about to add a new item, throw an exception.
                // 
                this.VerifyNotReadOnly();
                // Read-only is checked first, so it rejects even replacing an existing value.
                // Fixed size rejects only new keys, so existing values can still be replaced.
                if (!this.Dictionary.ContainsKey(key))
                    this.VerifyNotFixedSize();

                this.Dictionary[key] = value;
            }
        }
        #endregion Item

        #region Count

        /// <summary>
        /// Returns the number of items in the dictionary.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Count
        {
            get { return this.Dictionary.Count; }
        }
        #endregion Count

        #region Dictionary

        /// <summary>
        /// Returns the internal dictionary used to store the data.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method can be overriden if the consumer of the object wants to use a 
        /// different type of dictionary.
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual Dictionary<TKey, TValue> Dictionary
        {
            get
            {
                // Built on first use with InitialCapacity. A negative capacity makes the
                // Dictionary constructor throw ArgumentOutOfRangeException.
                if (this.dictionary == null)
                    this.dictionary = new Dictionary<TKey, TValue>(this.InitialCapacity);

                return this.dictionary;
            }
        }
        #endregion Dictionary

        #region IsSynchronized

        /// <summary>
        /// Gets a boolean indicating whether the dictionary is synchronized.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsSynchronized
        {
            // Forwards to the inner dictionary, which is not synchronized, so callers must lock
            // SyncRoot themselves.
            get { return this.DictionaryAsICollection.IsSynchronized; }
        }
        #endregion IsSynchronized

        #region Keys

        /// <summary>
        /// Returns the key collection used by the dictionary.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<TKey, TValue>.KeyCollection Keys
        {
            // A live view that reflects later additions and removals without being fetched again.
            get { return this.Dictionary.Keys; }
        }
        #endregion Keys

        #region SyncRoot

        /// <summary>
        /// Returns the object used to synchronize the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object SyncRoot
        {
            get { return this.DictionaryAsICollection.SyncRoot; }
        }
        #endregion SyncRoot

        #region Values

        /// <summary>
        /// Gets a collection of the values in the dictionary.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<TKey, TValue>.ValueCollection Values
        {
            get { return this.Dictionary.Values; }
        }
        #endregion Values
        #endregion IDictionary<TKey, TValue> methods

        #region DictionaryAs- properties

        /// <summary>
        /// Dictionary implements these interfaces explicitly, so these conversions are needed to
        /// reach members such as the object-typed Add.
        /// </summary>
        private ICollection<KeyValuePair<TKey, TValue>> DictionaryAsGenericICollection
        {
            get { return this.Dictionary; }
        }

        private System.Collections.Generic.IEnumerable<KeyValuePair<TKey, TValue>> DictionaryAsGenericIEnumarable
        {
            get { return this.Dictionary; }
        }

        private IDictionary DictionaryAsIDictionary
        {
            get { return this.Dictionary; }
        }

        private IDictionary<TKey, TValue> DictionaryAsGenericIDictionary
        {
            get { return this.Dictionary; }
        }

        private ICollection DictionaryAsICollection
        {
            get { return this.Dictionary; }
        }

        #endregion // DictionaryAs- properties

        #region InternalAdd, InternalClear ...

        /// <summary>
        /// Used to add the specified value to the dictionary.
        /// </summary>
        /// <param name="key">The key for the value.</param>
        /// <param name="value">The value being added.</param>
        /// <remarks>
        /// <para class="body">
        /// This method is intended primarily for use by derived classes to add a value
        /// to the dictionary without causing the collection to be set as being dirty. This
        /// should normally only be used when the collection is being deserialized.
        /// </para>
        /// </remarks>
        protected virtual void InternalAdd(TKey key, TValue value)
        {
            // Uses the object-typed Add, which checks key and value types. It skips the read-only
            // and fixed-size guards, and a duplicate key throws ArgumentException.
            this.DictionaryAsIDictionary.Add(key, value);
        }

        /// <summary>
        /// Used to remove all the items in the dictionary.
        /// </summary>
        protected internal void InternalClear()
        {
            // No read-only check, unlike the interface Clear methods.
            this.DictionaryAsIDictionary.Clear();
        }

        /// <summary>
        /// Used to remove the specified value from the dictionary.
        /// </summary>
        /// <param name="key">The key for the value being removed.</param>
        /// <remarks>
        /// <para class="body">
        /// This method is intended primarily for use by derived classes to remove a value
        /// from the dictionary without causing the collection to be set as being dirty. This
        /// should normally only be used when the collection is being reset.
        /// </para>
        /// </remarks>
        protected virtual void InternalRemove(TKey key)
        {
            // Also unguarded. A missing key is ignored.
            this.Dictionary.Remove(key);
        }
        #endregion InternalAdd, InternalClear ...

        #region VerifyNot[ReadOnly|FixedSize] methods

        /// <summary>
        /// Both guards throw NotSupportedException without a message. Every caller checks read-only
        /// before fixed size.
        /// </summary>
        private void VerifyNotFixedSize()
        {
            if (this.IsFixedSize)
                throw new NotSupportedException();
        }

        private void VerifyNotReadOnly()
        {
            if (this.IsReadOnly)
                throw new NotSupportedException();
        }
        #endregion VerifyNot[ReadOnly|FixedSize] methods

        #region Public Methods

        #region ContainsKey

        /// <summary>
        /// Returns a boolean indicating whether the specified key exists.
        /// </summary>
        /// <param name="key">The key to verify.</param>
        /// <returns>True if the key exists, otherwise false.</returns>
        /// <seealso cref="ContainsValue"/>
        public bool ContainsKey(TKey key)
        {
            return this.Dictionary.ContainsKey(key);
        }
        #endregion ContainsKey

        #region ContainsValue

        /// <summary>
        /// Returns a boolean indicating whether the specified value exists.
        /// </summary>
        /// <param name="value">The value to verify.</param>
        /// <returns>True if the value exists, otherwise false.</returns>
        /// <seealso cref="ContainsKey"/>
        public bool ContainsValue(TValue value)
        {
            return this.Dictionary.ContainsValue(value);
        }
        #endregion ContainsValue

        #region CopyTo

        /// <summary>
        /// Copies the values to a destination array.
        /// </summary>
        /// <param name="array">The destination array into which the values will be copied</param>
        /// <param name="arrayIndex">The starting index in the destination array to start copying to.</param>
        public virtual void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // Throws if the array is null, the index is out of range, or the room after the index
            // is smaller than Count.
            this.DictionaryAsGenericICollection.CopyTo(array, arrayIndex);
        }
        #endregion CopyTo

        #region DisposeValues

        /// <summary>
        /// Disposes all the values in the dictionary if they are disposable.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method loops through all the values in the dictionary and calls
        /// their <see cref="IDisposable.Dispose"/> method if they implement the 
        /// <see cref="IDisposable"/> interface.
        /// </para>
        /// <para class="body">
        /// Note that the values are copied to an array first and are not removed from
        /// the collection, since removing them could bring the disposed objects back
        /// into circulation.
        /// </para>
        /// </remarks>
        protected virtual void DisposeValues()
        {
            TValue[] arrValues = new TValue[ this.Dictionary.Values.Count ];
            this.Dictionary.Values.CopyTo( arrValues, 0 );

            IDisposable disposable;
            // Null values and values that do not implement IDisposable are skipped. Disposed
            // values stay in the dictionary.
            foreach( TValue value in arrValues )
            {
                disposable = value;

                if ( disposable != null )
                    disposable.Dispose();
            }
        }
        #endregion DisposeValues

        #region GetValue
        /// <summary>
        /// Gets the value for a specified key.
        /// </summary>
        /// <param name="key">The key for the desired value.</param>
        /// <returns>The value corresponding to the key.</returns>
        /// <remarks>
        /// <para class="body">
        /// If the specified key does not exist in the dictionary, an exception will be thrown.
        /// </para>
        /// </remarks>
        /// <seealso cref="TryGetValue"/>
        public virtual TValue GetValue(TKey key)
        {
            // Same as the indexer getter: a missing key throws KeyNotFoundException.
            return this.Dictionary[ key ];
        }
        #endregion GetValue

        #region TryGetValue

        /// <summary>
        /// Returns a boolean indicating whether the specified key exists and retrieves its value.
        /// </summary>
        /// <param name="key">The key value to retrieve.</param>
        /// <param name="value">The variable for the corresponding value.</param>
        /// <returns>True if the specified key could be found.</returns>
        /// <remarks>
        /// <para class="body">
        /// This method combines the functionality of the <see cref="ContainsKey"/> method
        /// and the <see cref="GetValue"/> method. Unlike the <see cref="GetValue"/> method
        /// this method will not throw an exception if the key cannot be found. If the key
        /// could not be found, the method will return false and the value of the <c>value</c>
        /// parameter will be the default value for the underlying type, otherwise it will 
        /// return true and the <c>value</c> parameter will contain the new value.
        /// </para>
        /// </remarks>
        /// <seealso cref="GetValue"/>
        /// <seealso cref="ContainsKey"/>
        /// <seealso cref="ContainsValue"/>
        public virtual bool TryGetValue(TKey key, out TValue value)
        {
            return this.Dictionary.TryGetValue( key, out value );
        }
        #endregion TryGetValue
        #endregion Public Methods

        #region Private Methods

        #region ICollection<KeyValuePair<TKey, TValue>>

        /// <summary>
        /// Every add path checks read-only, then fixed size, before reaching the inner dictionary.
        /// A duplicate key still throws ArgumentException from there.
        /// </summary>
        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            this.DictionaryAsGenericICollection.Add(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Clear()
        {
            // Clear is checked only against IsReadOnly, so a fixed-size but writable dictionary
            // can still be emptied here.
            this.VerifyNotReadOnly();
            this.DictionaryAsGenericICollection.Clear();
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches only when both the key and the value are equal.
            return this.DictionaryAsGenericICollection.Contains(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            this.CopyTo(array, arrayIndex);
        }

        int ICollection<KeyValuePair<TKey, TValue>>.Count
        {
            get { return this.DictionaryAsGenericICollection.Count; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
        {
            get { return this.IsReadOnly; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            // Removes only when the stored value equals the item's value, and returns false
            // otherwise. The guards throw even when nothing would be removed.
            return this.DictionaryAsGenericICollection.Remove(item);
        }

        #endregion // ICollection<KeyValuePair<TKey, TValue>>

        #region IEnumerable<KeyValuePair<TKey, TValue>>

        System.Collections.Generic.IEnumerator<KeyValuePair<TKey, TValue>> System.Collections.Generic.IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return this.DictionaryAsGenericIEnumarable.GetEnumerator();
        }

        #endregion // IEnumerable<KeyValuePair<TKey, TValue>>

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Yields boxed KeyValuePair items, not DictionaryEntry. Only IDictionary.GetEnumerator
            // gives DictionaryEntry.
            return this.DictionaryAsGenericIEnumarable.GetEnumerator();
        }

        #endregion // IEnumerable

        #region IDictionary

        void IDictionary.Add(object key, object value)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            // Key and value are type-checked by the inner dictionary. An object of the wrong type
            // throws ArgumentException.
            this.DictionaryAsIDictionary.Add(key, value);
        }

        void IDictionary.Clear()
        {
            this.VerifyNotReadOnly();
            // Same rule as the generic Clear: only read-only blocks it.
            this.DictionaryAsIDictionary.Clear();
        }

        bool IDictionary.Contains(object key)
        {
            // A key of the wrong type returns false rather than throwing.
            return this.DictionaryAsIDictionary.Contains(key);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return this.DictionaryAsIDictionary.GetEnumerator();
        }

        bool IDictionary.IsFixedSize
        {
            get { return this.IsFixedSize; }
        }

        bool IDictionary.IsReadOnly
        {
            get { return this.IsReadOnly; }
        }

        ICollection IDictionary.Keys
        {
            get { return this.DictionaryAsIDictionary.Keys; }
        }

        void IDictionary.Remove(object key)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            // A missing key is silently ignored, but the guards still throw first for a fixed-size
            // dictionary.
            this.DictionaryAsIDictionary.Remove(key);
        }

        ICollection IDictionary.Values
        {
            get { return this.DictionaryAsIDictionary.Values; }
        }

        object IDictionary.this[object key]
        {
            get
            {
                // Unlike the typed indexer, a missing key or a key of the wrong type returns null
                // instead of throwing.
                return this.DictionaryAsIDictionary[key];
            }
            set
            {
                this.VerifyNotReadOnly();

                // As in the typed indexer, read-only blocks any write, and fixed size blocks only
                // a new key.
                if (!this.DictionaryAsIDictionary.Contains(key))
                    this.VerifyNotFixedSize();

                this.DictionaryAsIDictionary[key] = value;
            }
        }

        #endregion // IDictionary

        #region ICollection

        void ICollection.CopyTo(Array array, int index)
        {
            this.DictionaryAsICollection.CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return this.DictionaryAsICollection.Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return this.IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return this.SyncRoot; }
        }

        #endregion // ICollection

        #region IDictionary<TKey, TValue>

        void IDictionary<TKey, TValue>.Add(TKey key, TValue value)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            this.DictionaryAsGenericIDictionary.Add(key, value);
        }

        bool IDictionary<TKey, TValue>.ContainsKey(TKey key)
        {
            return this.DictionaryAsGenericIDictionary.ContainsKey(key);
        }

        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            get { return this.DictionaryAsGenericIDictionary.Keys; }
        }

        bool IDictionary<TKey, TValue>.Remove(TKey key)
        {
            this.VerifyNotReadOnly();
            this.VerifyNotFixedSize();
            // Returns false for a missing key. The guards run before the lookup.
            return this.DictionaryAsGenericIDictionary.Remove(key);
        }

        bool IDictionary<TKey, TValue>.TryGetValue(TKey key, out TValue value)
        {
            return this.DictionaryAsGenericIDictionary.TryGetValue(key, out value);
        }

        ICollection<TValue> IDictionary<TKey, TValue>.Values
        {
            get { return this.DictionaryAsGenericIDictionary.Values; }
        }

        TValue IDictionary<TKey, TValue>.this[TKey key]
        {
            get
            {
                return this.DictionaryAsGenericIDictionary[key];
            }
            set
            {
                this.VerifyNotReadOnly();

                // If this is a read-only dictionary or a fixed size dictionary and we are
                // about to add a new item, throw an exception.
                // 
                if (!this.DictionaryAsGenericIDictionary.ContainsKey(key))
                    this.VerifyNotFixedSize();

                this.DictionaryAsGenericIDictionary[key] = value;
            }
        }

        #endregion // IDictionary<TKey, TValue>

        #endregion // Private Methods
    }
}
