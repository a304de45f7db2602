using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Collections;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
 
 
    /// <summary>
    /// AppearancesCollection is a strongly typed collection of <see cref="Appearance"/> objects.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.ListBindable(false)]
    public class AppearancesCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase,
                                            ISerializable, ICloneable, IList, ICollection, IEnumerable
    {
        #region Private Members

        /// <summary>
        /// Stored as given; null is accepted by all constructors and by Initialize.
        /// </summary>
        private IImageListProvider imagelistProvider;
        private int initialCapacity = 10;

        #endregion Private Members

        /// <summary>
        /// Initializes a new instance of <see cref="AppearancesCollection"/>.
        /// </summary>
        /// <param name="imagelistProvider"></param>
        public AppearancesCollection( IImageListProvider imagelistProvider )
        {
            this.imagelistProvider = imagelistProvider;
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="AppearancesCollection"/>.
        /// </summary>
        /// <param name="imagelistProvider"></param>
        /// <param name="initialCapacity"></param>
		/// <remarks>
		/// <p class="body"><b>Note: </b> You will rarely need to use this property.  In general it is automatically initialized for you.</p>
        /// </remarks>
        public AppearancesCollection( IImageListProvider imagelistProvider, int initialCapacity )
        {
            this.imagelistProvider = imagelistProvider;
            this.initialCapacity   = initialCapacity;
        }

		/// <summary>
		/// Allows you to set an alternate ImagelistProvider.
		/// </summary>
		/// <param name="imagelistProvider">The provider of the ImageList instance.</param>
        public void Initialize( IImageListProvider imagelistProvider )
        {
            this.imagelistProvider = imagelistProvider;
        }
		
		/// <summary>
		/// <p class="body"><b>Note: </b> You will rarely need to use this property.  It is automatically initialized for you.</p>
		/// </summary>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
        public IImageListProvider ImagelistProvider
        {
			get { return this.imagelistProvider; }
        }

        #region Clone

		/// <summary>
		/// Method that returns a copy of the current instance.
		/// </summary>
        public object Clone()
        {
            // Capacity is clamped to at least 10, so a clone never starts smaller than the default
            // even if the source was built with a smaller value.
            AppearancesCollection newCollection = new AppearancesCollection( imagelistProvider, Math.Max( this.initialCapacity, 10 ) );
			int count = this.Count;
            for( int i = 0; i < count; i++ )
            {
				// Each Appearance is deep-copied through ICloneable and attached to the new
				// collection, so the copies report changes to the clone, not the source.
				Appearance newAp = (Appearance)((ICloneable)this[i]).Clone();
                
                newCollection.AddAppearanceHelper( newAp );
            }
            return newCollection;
        }

		/// <summary>
		/// Method that copies each <see cref="Appearance"/> member of the <paramref name="source"/> <see cref="AppearancesCollection"/> to the rear of the current instance.
		/// </summary>
		/// <param name="source">The <see cref="AppearancesCollection"/> to be copied.</param>
        public void CloneAndAppendContents( AppearancesCollection source )
        {
			int count = source.Count;
			for ( int i = 0; i < count; i++ )
			{
				// Appends after existing items; keys in the source are not checked against keys
				// already here.
				this.AddAppearanceHelper(source[i].Clone(true));
			}
		}
        #endregion //Clone

        #region Serialization/Deserialization

        /// <summary>
        /// Starts from the tick count and moves up until the id is unused, so two calls in the same
        /// tick still get different ids.
        /// </summary>
        internal int GetUniqueAppearanceID( )
        {
            // Get the ticks off the system timer because that's 
            // fairly unlikely to give us the same one twice.
            // 
            int count = System.Environment.TickCount;

            // The loop skips 0 and wraps at int.MaxValue to 1; a negative TickCount is simply
            // incremented and can produce negative ids.
            do
            {
                // 0 is reserved for the default id
                //
                if ( 0 == count || int.MaxValue == count )
                    count = 1;
                else
                    count++;

            } while( null != this.GetAppearanceFromInternalID( count ) );

            return count;
        }

        /// <summary>
        /// Linear scan, so every step in GetUniqueAppearanceID costs O(Count).
        /// </summary>
        internal Appearance GetAppearanceFromInternalID( int id )
        {
            for ( int i = 0; i < Count; i++ )
            {
                if ( id == this[ i ].InternalID )
                    return this[ i ];
            }

            return null;
        }
        #endregion //Serialization/Deserialization

        #region Constructors

        #region Serialization

        /// <summary>
        /// Used by Serialization and Deserialization routines to serialize and restore the old state.
        /// </summary>
        protected AppearancesCollection( SerializationInfo info, StreamingContext context )
        {
            // Entries are read in the order stored; each Appearance entry is added as found, so
            // the original order is kept through the "0", "1", ... names written by GetObjectData.
            SerializationInfoEnumerator enumerator = info.GetEnumerator( );
            
            while( enumerator.MoveNext( ) )
            {				
                SerializationEntry val = enumerator.Current;

                if ( val.ObjectType == typeof( Appearance ) ||
                    val.ObjectType.IsSubclassOf( typeof( Appearance ) ) )
                {
                    Appearance obj  = (Appearance)Utils.DeserializeProperty( val, typeof( Appearance ), null );
                    if ( null != obj )
                        this.Add( obj );
                }
                else 
                {
                    switch( val.Name )
                    {
                        case "Count":
                            // Count only raises the capacity, never lowers it below the default.
                            this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( val, typeof( int ), this.initialCapacity ) );
                            break;
                        case AppearancesCollection.TagSerializationName:                            
                            this.DeserializeTag( val );
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Used by Serialization and Deserialization routines to serialize and restore the old state.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>		
        [SecurityPermissionAttribute(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context)
        {	
            // Count is written first so a reader can size the collection before items arrive;
            // items use their index as the entry name.
            Utils.SerializeProperty( info, "Count", this.Count );

            for(int i = 0; i < Count; i++)
            {
                Utils.SerializeProperty( info, i.ToString(), this[ i ] );
            }

            this.SerializeTag( info );

			// The virtual hook runs last so derived classes can add entries without clashing with
			// the index names.
			this.GetObjectData( info, context );                        
        }

        #endregion Serialization

        #endregion Constructors

        #region Overrides

        #region IsReadOnly
        /// <summary>
        /// Returns false (unless overriden by the derived class). Always returns
        /// false.
        /// </summary>
        public override bool IsReadOnly { get { return false; } }
        #endregion IsReadOnly
      
        #endregion Overrides

        #region Collection

		#region IList Members
        
        #region IList.this

		/// <summary> 
		/// Implementation of <see cref="IList.this"/>.
		/// </summary>
		/// <param name="index">Zero based index of the current collection.</param>
		/// <value>The item at the specified <paramref name="index"/>.</value>
		/// <returns></returns>
        object IList.this[int index]
		{
            get { return this.GetItem( index ); }

			set 
            {
                // Validated before removal, so a non-Appearance value throws and leaves the
                // collection unchanged.
                Appearance value_app = AppearancesCollection.GetAppearanceFromObject( value );
				
				// Replace is remove then insert, so the old item is detached and the new one is
				// wired to this collection at the same index.
				this.RemoveAt( index );
				this.InsertAppearanceHelper( index, value_app );
			}
		}

		/// <summary> 
		/// Implementation of <see cref="IList.IsFixedSize"/>.
		/// Returns false because the AppearancesCollection supports adding and removing items.
		/// </summary>
        public bool IsFixedSize { get { return false; } }
		#endregion

        #region IList.Add
        /// <summary>
        /// Method to add an object to the collection.
        /// </summary>
        /// <param name="value">The value to be added.</param>
        /// <returns>Index of where the item was inserted.</returns>
        public int Add( object value )
        {
            Appearance appearance = AppearancesCollection.GetAppearanceFromObject( value );

            return this.AddAppearanceHelper( appearance );
        }

        /// <summary>
        /// Implemented to prevent a compiler error.  Value type conversion will 
        /// not allow the method to be hidden.
        /// </summary>
        /// <param name="value"></param>
        void IList.Remove( object value )
        {
            this.Remove( AppearancesCollection.GetAppearanceFromObject( value ) );
        }

        /// <summary>
        /// Remove the specified index.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt( int index )
        {
			// Throws for an out-of-range index from the indexer; Remove itself returns quietly on
			// null.
			this.Remove( this[ index ] );
        }

        private static Appearance GetAppearanceFromObject( object value )
        {
            Appearance appearance = value as Appearance;

            if ( null == appearance )
                throw new System.ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_3" ) );

            return appearance;
        }

        /// <summary>
        /// Method to insert an object to the collection.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value">The value to be inserted.</param>
        void IList.Insert( int index, object value )
        {
            this.InsertAppearanceHelper( index, AppearancesCollection.GetAppearanceFromObject( value ) );			
        }

        #endregion

        /// <summary>
        /// Method to insert an <see cref="Appearance"/>.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value">The <see cref="Appearance"/> to be inserted.</param>
        /// <seealso cref="Add()"></seealso>
        public void Insert( int index, Appearance value )
        {
            this.InsertAppearanceHelper( index, AppearancesCollection.GetAppearanceFromObject( value ) );			
        }

        /// <summary>
        /// Return the item at the specified index.
        /// </summary>
        /// <value>
        /// <p class="body">The default indexer for the class.</p>
        /// 
        /// <p class="body">Returns the element at the zero-based <paramref name="index"/>
        /// of the collection.</p>
        /// </value>
        /// <param name="index">The zero-based index.</param>
        public Appearance this[ int index ]
        {
            get { return (Appearance)this.GetItem( index ); }
        }

        /// <summary>
        /// Return the item at the specified index.
        /// </summary>
        /// <value>
        /// <p class="body">The default indexer for the class.</p>
        /// 
        /// <p class="body">Returns the element with the specified 
        /// <paramref name="key"/> of the collection.</p>
        /// </value>
        /// <param name="key">The key of the item to look for.</param>
        public Appearance this[ string key ]
        {
            get { return (Appearance)this.GetItem( key ); }
        }

        #endregion

        #endregion // Collection

        #region Add Methods

		/// <summary>
		/// Adds an <see cref="Appearance"/> to the end of the collection.
		/// </summary>
		/// <returns>The newly added <see cref="Appearance"/>.</returns>
		public Appearance Add() 
		{
            Appearance appearance = new Appearance( );

            this.AddAppearanceHelper( appearance );

            return appearance;
        }

		/// <summary>
		/// Adds an <see cref="Appearance"/> to the end of the collection.
		/// </summary>
		/// <param name="key">The string used to reference the <see cref="Appearance"/> with in the collection.</param>
		/// <returns>The newly added <see cref="Appearance"/>.</returns>			
		public Appearance Add( string key ) 
		{
            // Throws on a duplicate key before anything is created or added.
            this.ValidateKeyDoesNotExist( key );

            Appearance appearance = new Appearance( key );

            this.AddAppearanceHelper( appearance );

            return appearance;
        }

        /// <summary>
        /// Add appearance. The parameter is the Appearance or subclassed from
        /// Appearance. The Appearance must already have been initialized.
        /// </summary>
        /// <param name="appearance"></param>
        private int AddAppearanceHelper( Appearance appearance )
        {
            // Subscribing and setting Collection before adding ensures property changes from the
            // item are forwarded from the moment it is in the list.
            appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            appearance.Collection = this;

            int index = this.InternalAdd( appearance );

			this.NotifyPropChange( AppearancePropIds.AppearancesCollection );

			return index;
		}

        private void InsertAppearanceHelper( int index, Appearance appearance )
        {
            appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            appearance.Collection = this;

            this.InternalInsert( index, appearance );

            this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
        }

        #endregion // Add Methods

		#region Clear

		/// <summary>
		/// Remove all objects from the collection.
		/// </summary>
		public void Clear()
		{
			int count = this.Count;
			
			// Every item is unhooked first, otherwise cleared appearances would keep raising
			// changes through this collection and point back at it.
			for (int i = 0; i < count; ++i)
			{
				this[i].Collection = null;
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

            this.InternalClear();

			this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
		}

		#endregion // Clear

		#region Remove

        /// <summary>
        /// Remove the Appearance  from the list. 
        /// </summary>
        /// <param name="value">The appearance object to be removed.</param>
        public void Remove( Appearance value )
        {
            if ( null == value )
                return;

                // Detached before removal; the handler and Collection are reset even if the item
                // is not in the list.
                value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                value.Collection = null;
                
                this.InternalRemove( value );

				this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
			
		}

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        public void Remove( string key )
        {
			this.Remove( this[ key ] );

        }

        /// <summary>
        /// Remove the object from the list.
        /// </summary>
        /// <param name="index">The index of the Appearance object to be removed.</param>
        public void Remove( int index )
        {
			this.Remove( this[ index ] );
        }

        #endregion Remove

        #region Misc Overrides

        /// <summary>
        /// Initial capacity of the collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }

        /// <summary>
        /// Gets or sets the array of all the objects in the collection.
        /// </summary>
        public override object[] All
        {
            get
            {
                return base.All;
            }
            set
            {
                // Setting All would bypass the helpers that hook up each Appearance, so it is
                // refused.
                throw new NotSupportedException( );
            }
        }
        #endregion Misc Overrides

        #region GetEnumerator

		/// <summary> 
		/// Method for instantiating a <see cref="AppearanceEnumerator"/> object to enumerate this collection.
		/// </summary>
		/// <seealso cref="AppearanceEnumerator"/>		
		public AppearanceEnumerator GetEnumerator( )
        {
            return new AppearanceEnumerator( this );
        }

        #endregion GetEnumerator

        #region OnSubObjectPropChanged

        /// <summary>
        /// Method called when a property value has changed.
        /// </summary>
        /// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            // Forwards an item's change as a change of this collection, carrying the original
            // change info.
            this.NotifyPropChange( AppearancePropIds.AppearancesCollection, propChange );
        }

        #endregion OnSubObjectPropChanged

        #region Protected Virtual Methods

        #region GetObjectData

        /// <summary>
        /// Used by Serialization and Deserialization to store and restore state.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter = true)]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context)
        {       
		}
        #endregion GetObjectData

        #endregion Protected Virtual Methods

        /// <summary>
        /// Determines if an alement is in the list.
        /// </summary>
        /// <param name="value">The object to search for in the list.</param>
        /// <returns>True if the item was found, false if not.</returns>
        bool IList.Contains( object value )
        {

            return base.Contains( value );
        }

    }

    /// <summary>
    /// Enumerator class for enumerating objects of a <see cref="AppearancesCollection"/>.
    /// </summary>
    /// <seealso cref="AppearancesCollection.GetEnumerator"/>
    public class AppearanceEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
    {
        internal AppearanceEnumerator( AppearancesCollection appearances ) 
            : base( appearances )
        {
        }

		/// <summary> 
		/// Property that returns the current <c>Shared.DisposableObjectCollectionBase.Item</c> object in the collection being enumerated.
		/// </summary>
		public Appearance Current
		{
			get { return (Appearance)((IEnumerator)this).Current; }
		}	
    }
}
