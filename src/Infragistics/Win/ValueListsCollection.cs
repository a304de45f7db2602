using System;
using System.Runtime.Serialization;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;

namespace Infragistics.Win
{
    /// <summary>
    /// A collection class that contains ValueList objects.
    /// </summary>
	[ Serializable( )]
    [ListBindable(false)]
    public class ValueListsCollection : KeyedSubObjectsCollectionBase, IList, ISerializable
    {
        private AppearancesCollection appearances;
        /// <summary>
        /// Lower bound for the starting capacity; deserialization can only raise it.
        /// </summary>
        private int initialCapacity = 10;

        /// <summary>
        /// Constructor
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public ValueListsCollection( AppearancesCollection appearances )
        {
            this.appearances = appearances;
        }

        #region Overrides

        protected override void OnDispose()
        {
            // Each list is unhooked before being disposed so its disposal raises no change through
            // this collection.
            foreach( ValueList valuelist in this )
            {
                valuelist.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                valuelist.Dispose( );
            }

            this.InternalClear( );
        }

        /// <summary>
        /// Indicates whether the collection is read only.  This property is
        /// implemented for SubObjectsCollectionBase
        /// </summary>
        public override bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Gets the valuelist object at the specified index. This property
        /// is implemented to provide type-safe access to the collection.
        /// </summary>
        new public ValueList this[int index]
        {
            get
            {
                return (ValueList)this.GetItem( index );
            }
        }
        /// <summary>
        /// Gets the valuelist object with the specified key. This
        /// property is implemented to provide type-safe access to
        /// the collection.
        /// </summary>
        new public ValueList this[string key]
        {
            get
            {
                return (ValueList)base.GetItem( key );
            }
        }

        #endregion // Overrides

        #region ISerializable Implementation

        /// <summary>
        /// De-serialization constructor (required for ISerializable).
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ValueListsCollection( SerializationInfo info, StreamingContext context )
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                SerializationEntry serEntry = enumerator.Current;

                // Entries are matched by type, not by name, so the index-named entries written by
                // GetObjectData are read back in serialized order.
                if ( serEntry.ObjectType == typeof( ValueList ) ||
                    serEntry.ObjectType.IsSubclassOf( typeof( ValueList ) ) )
                {
                    ValueList valuelist = (ValueList)Utils.DeserializeProperty( serEntry,
                        typeof( ValueList ), null );

                    if ( valuelist != null )
                    {
                        // Lists added here get no change handler, appearances or Collection
                        // back-reference; InitAppearances hooks them up afterwards.
                        this.InternalAdd( valuelist );
                    }
                }
                else if ( serEntry.Name == "Count" )
                {
                    // Max keeps the capacity at least 10 even if a smaller count was stored.
                    this.initialCapacity = Math.Max(
                        this.initialCapacity,
                        (int)Utils.DeserializeProperty(
                        serEntry, typeof( int ), this.initialCapacity ) );
                }
                else if ( serEntry.Name == TagSerializationName )
                {
                    this.DeserializeTag( serEntry );
                }
            }
        }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Count is written before the lists; the deserialization constructor uses it only as a
            // capacity hint.
            Utils.SerializeProperty( info, "Count", this.Count );

            for ( int i = 0; i < this.Count; i++ )
                Utils.SerializeProperty( info, i.ToString( ), this[ i ] );

            this.SerializeTag( info );

            // Lets a derived class add its own entries after the base ones.
            this.GetObjectData( info, context );
        }

        #endregion // ISerializable Implementation

        #region Implemenation of some SubObjectsCollectionBase members

        /// <summary>
        /// Adds an object to the collection.  This method is implementated form SubObjectsCollectionBase.
        /// </summary>
        /// <param name="value">The object to be added to the collection.</param>
        /// <returns>The zero-based index at which the value was added to the collection.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown if the value is null or is not a ValueList.
        /// </exception>
        public int Add( object value )
        {
            if ( null == value )
                throw new ArgumentException( SR.GetString( "LE_ArgumentException_122" ) );

            ValueList valueList = value as ValueList;
            if ( null == valueList )
                throw new ArgumentException( SR.GetString( "LER_ArgumentException_138", value.GetType( ).Name ) );

			// The AppearancesCollection must be set before the ValueList is added.
			// 
			valueList.InitAppearances( this.appearances );

            // The helper hooks the change handler before the list is stored, so no change after
            // insertion is missed.
            return this.AddValueListHelper( valueList );
        }


        /// <summary>
        /// Array property for databinding support
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddRange( ValueList[] items )
        {
            // Each item goes through Add, so a null or non-ValueList element throws partway and
            // the earlier items stay added.
            foreach ( ValueList item in items )
                this.Add( item );
        }

        /// <summary>
        /// Gets the index of the specified valuelist object.  This method
        /// is implemented to provide type-safe acces to the collection.
        /// </summary>
        /// <param name="valueList">Valuelist to search for.</param>
        /// <returns>Position of the valuelist, or -1 if the valuelist does not exist.</returns>
        public int IndexOf( ValueList valueList )
        {
            return base.IndexOf( valueList );
        }

        /// <summary>
        /// Determines whether the specified valuelist is contained in the
        /// collection.  This method is implemented to provide type-safe
        /// access to the collection.
        /// </summary>
        /// <param name="valueList">Valuelist object to search for.</param>
        /// <returns>Returns true if the object is contained in the collection.</returns>
        public bool Contains( ValueList valueList )
        {
            return base.Contains( valueList );
        }

        bool IList.Contains( object value )
        {
            return base.Contains( value );
        }

        /// <summary>
        /// Inserts a valuelist object at the specified index. This method is
        /// implemented to provide type-safe access to the collection.
        /// </summary>
        /// <param name="index">Position to insert the valuelist at.</param>
        /// <param name="valueList">ValueList to insert.</param>
        public void Insert( int index, ValueList valueList )
        {
            ( (IList)this ).Insert( index, valueList );
        }

        void IList.Insert( int index, object value )
        {
            if ( null == value )
                throw new ArgumentException( SR.GetString( "LE_ArgumentException_122" ) );
            ValueList valueList = value as ValueList;
            if ( null == valueList )
                throw new ArgumentException( SR.GetString( "LER_ArgumentException_138", value.GetType( ).Name ) );

            valueList.InitAppearances( this.appearances );

            // Sets up the same state as AddValueListHelper, but in the order needed for insertion
            // at a position.
            valueList.Collection = this;
            valueList.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );

            this.InternalInsert( index, valueList );
			
            this.NotifyPropChange( ValueListPropIds.Add ); 
        }
        /// <summary>
        /// Removes the valuelist object from the collection.  This method
        /// is implemented to provide type-safe access to the collection.
        /// </summary>
        /// <param name="valueList">ValueList object to remove.</param>
        public void Remove( ValueList valueList )
        {
            ( (IList)this ).Remove( valueList );
        }

        void IList.Remove( object valueList )
        {
            if ( null == valueList )
                throw new ArgumentException( SR.GetString( "LE_ArgumentException_130" ) );

            ValueList valuelistTemp = valueList as ValueList;
            if ( null == valuelistTemp )
                throw new ArgumentException( SR.GetString( "LE_ArgumentException_125", valueList.GetType( ).Name ) );

            // Unhooked before removal so removing raises no further changes through this
            // collection.
            valuelistTemp.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );

            this.InternalRemove( valuelistTemp );
            NotifyPropChange( ValueListPropIds.Remove );
        }

        /// <summary>
        /// Removes the valuelist object at the specified index.
        /// </summary>
        /// <param name="index">Index of the valuelist object to remove.</param>
        /// <exception cref="ArgumentException">
        /// Thrown if the index is not valid.
        /// </exception>
        public void RemoveAt( int index )
        {
            // Bounds check used before the index lookup.
            if ( index > this.Count || index < 0 )
                throw new ArgumentException( SR.GetString( "LE_ArgumentException_126" ) );

            ValueList valueList = this[ index ];

            // The list is removed from the collection before its handler is unhooked, and no
            // Remove notification is raised from here.
            this.InternalRemoveAt( index );

            if ( null != valueList )
                valueList.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
        }  

        /// <summary>
        /// Sets the appearances collection used by the value lists and hooks up
        /// each value list in the collection.
        /// </summary>
        /// <param name="appearances">The appearances collection.</param>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void InitAppearances( AppearancesCollection appearances )
        {
            this.appearances = appearances;

            // Re-attaches every list; calling this more than once adds the handler again each
            // time.
            for ( int i = 0; i < this.Count; i++ )
            {
                this[ i ].InitAppearances( this.appearances );
                this[ i ].SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
                this[ i ].Collection = this;
            }
        }
  
        /// <summary>
        /// Index (get) property.
        /// </summary>
        object IList.this[ int index ]
        {
            get

            { return this.GetItem( index ); }
            set

            { throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_131" ) ); }
        }

        /// <summary>
        /// IList method for determining whether the list is fixed size.
        /// </summary>
        public bool IsFixedSize { get { return false; } }

        #endregion // Implemenation of some SubObjectsCollectionBase members

        #region Implementation of overridden spin-off members

        /// <summary>
        /// Internal method for initial allocation.
        /// not public so it can be overriden.
        /// </summary>
        protected override int InitialCapacity { get { return this.initialCapacity; } }

        #endregion Implementation of overridden spin-off members

        #region All

        /// <summary>
        /// Gets all of the value lists in this collection. Setting is not supported.
        /// </summary>
        public override object[] All
        {
            get
            {
                return base.All;
            }
            set
            {
                throw new NotSupportedException( );
            }
        }

        #endregion // All

        #region OnSubObjectPropChanged

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Wraps any change from a contained list under the ValueList id, so listeners see one
            // id with the original as the trigger.
            this.NotifyPropChange( ValueListPropIds.ValueList, propChange );
        }

        #endregion // OnSubObjectPropChanged

        #region Other Methods
        /// <summary>
        /// Creates a new valuelist and adds it to the collection.
        /// </summary>
        /// <returns>The newly created valuelist.</returns>
        public ValueList Add()
        {
            ValueList valueList = new ValueList( this.appearances, null );
            this.AddValueListHelper( valueList );
		
            return valueList;
        }

        /// <summary>
        /// Creates and adds a valuelist to the collection with the specified key.
        /// </summary>
        /// <param name="key">The key for the new valuelist.</param>
        /// <returns>The newly created valuelist.</returns>
        public ValueList Add( string key )
        {
            // Throws before anything is created if the key is already used.
            this.ValidateKeyDoesNotExist( key );

            ValueList valueList = new ValueList( this.appearances, key );

            this.AddValueListHelper( valueList );

            return valueList;
        }

        private int AddValueListHelper( ValueList valueList )
        {
            valueList.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
            int nIndex = this.InternalAdd( valueList );
            // Collection is set after InternalAdd, so the back-reference is not yet in place
            // during the add itself.
            valueList.Collection = this;

            // Raised once per list, so AddRange raises one Add per element.
            NotifyPropChange( ValueListPropIds.Add );
            return nIndex;
        }
			
        /// <summary>
        /// Removes a valuelist from the collection. 
        /// </summary>
        /// <param name="index">The index of the valuelist to remove.</param>
        public void Remove( int index )
        {
            this.Remove( this[ index ] );
        }

        /// <summary>
        /// Removes a valuelist from the collection. 
        /// </summary>
        /// <param name="key">The key of the valuelist to remove.</param>
        public void Remove( string key )
        {
            this.Remove( this[ key ] );
        }

        /// <summary>
        /// Clears all valuelists in the collection. 
        /// </summary>
        public void Clear()
        {
            // Every list is unhooked before the clear so none keeps reporting into this
            // collection.
            foreach( ValueList valuelist in this )
                valuelist.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );

            this.InternalClear();

            NotifyPropChange( ValueListPropIds.Clear );
        }

        /// <summary>
        ///  Returns a ValueListEnumerator object.
        /// </summary>
        /// <returns>An ValueListEnumerator objectused to enumerate the ValueListsCollection.</returns>
        public ValueListEnumerator GetEnumerator()
        {
            return new ValueListEnumerator( this );
        }

        internal void OnAddItem( ValueList item, int nIndex, object context )
        {
            NotifyPropChange( ValueListPropIds.Add );
        }

        internal void OnClear( bool isInternal, bool isInDestructor )
        {
            // Only the destructor path notifies; an ordinary clear is reported by Clear itself.
            if (isInDestructor)
                NotifyPropChange( ValueListPropIds.Clear );
        }

        protected virtual void OnRemoveItem( ValueList item, bool isInternal, bool isInDestructor, bool isInClear )
        {
            if (!isInDestructor)
                NotifyPropChange( ValueListPropIds.Remove );
        }

        //  Pass in the source ValueListsCollection so we can copy ValueLists
        //  from user-defined collections or even other grids
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void InitializeFrom( ValueListsCollection source )
        {
            // Has to be called before setting the appearances.
            // 
            this.Clear( );

            // Each list is rebuilt against this collection's appearances, not the source's, and
            // its key is copied.
            for ( int i = 0; i < source.Count; i++ )
            {
                ValueList valueList = new ValueList( this.appearances, source[ i ].Key );
                valueList.InitializeFrom( source[ i ] );
                valueList.Collection = this;
                this.AddValueListHelper( valueList );
            }

            // The tag is copied only when the source would serialize it.
            if ( source.ShouldSerializeTag( ) )
                this.tagValue = source.Tag;
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void InitAppearanceHolders()
        {
            int count = this.Count;
            for ( int i = 0; i < count; i++ )
            {
                this[ i ].InitAppearanceHolders();
            }
        }

        internal int GetUniqueID()
        {
            // Starts from the tick count and steps up until no list uses the id; MaxValue wraps to
            // 1 instead of overflowing.
            int systemTickCount = Environment.TickCount;
            do
            {
                // Start the id on 1, because 0 is unhelpful as an id, since many id's default to 0.
                if ( systemTickCount == 0 ||
                     systemTickCount == Int32.MaxValue )
                {
                    systemTickCount = 1;
                }
                else
                {
                    systemTickCount++;
                }
            } while ( this.GetValueListFromInternalID( systemTickCount ) != null );

            return systemTickCount;
        }

        /// <summary>
        /// Returns the value list from the internal id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public ValueList GetValueListFromInternalID( int id )
        { 
            // Linear scan; GetUniqueID calls it once per candidate id.
            for ( int i = 0; i < this.Count; i ++ )
            {
                if ( id == this[ i ].InternalID )
                    return this[ i ];
            }
            return null;
        }
	   
        #endregion

        #region GetObjectData

        /// <summary>
        /// Object data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
        }
        #endregion //GetObjectData
    }

    #region ValueListEnumerator Class

    /// <summary>
    /// Type-safe enumerator for ValueListsCollection.
    /// </summary>
    public class ValueListEnumerator : DisposableObjectEnumeratorBase
    {
        /// <summary>
        /// Initializes a new instance of the ValueListEnumerator class.
        /// </summary>
        /// <param name="valueLists">
        /// The <see cref="Infragistics.Win.ValueListsCollection">ValueListsCollection</see> to enumerate.
        /// </param>
        public ValueListEnumerator( ValueListsCollection valueLists ) : base( valueLists ) { }

        /// <summary>
        /// The current object in the enumeration. This property is implemented to provide type-safe access.
        /// </summary>
        public ValueList Current { get { return (ValueList)base.Current; } }
    }

    #endregion // ValueListEnumerator Class

    #region VersionTracker

    internal class VersionTracker
    {
        #region Member Variables

        /// <summary>
        /// Starts unequal to verifiedVersion so a new tracker reports dirty until Clean is first
        /// called.
        /// </summary>
        private int currentVersion = Int32.MinValue;
        private int verifiedVersion = Int32.MaxValue;

        #endregion // Member Variables

        #region IsDirty

        public bool IsDirty
        {
            get
            {
                return this.currentVersion != this.verifiedVersion;
            }
        }

        #endregion // IsDirty

        #region Dirty

        public void Dirty()
        {
            // Wraps from MaxValue to MinValue without overflow. If a call count exactly matches
            // the wrap span, current can land on the verified value and IsDirty reads false.
            if ( this.currentVersion < Int32.MaxValue )
                this.currentVersion++;
            else 
                this.currentVersion = Int32.MinValue;
        }

        #endregion // Dirty

        #region Clean

        public void Clean()
        {
            // Marks everything up to now as seen; a later Dirty makes IsDirty true again.
            this.verifiedVersion = this.currentVersion;
        }

        #endregion // Clean
    }
    #endregion
}
