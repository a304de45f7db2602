using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	#region DesktopAlertButtonsCollectionBase Class

    /// <exclude />
	[Serializable]
	public class DesktopAlertButtonsCollectionBase : Infragistics.Shared.KeyedSubObjectsCollectionBase
	{
		#region Constants

		/// <summary>
		/// Not read or written by the code shown here.
		/// </summary>
		internal static int dirtyVersionNumber = 0;

		#endregion // Constants

		#region Data

		private UltraDesktopAlert owningDesktopAlert;
		/// <summary>
		/// The main collection owns its buttons and hooks their change events; a non-main
		/// collection only holds references to buttons owned elsewhere.
		/// </summary>
		protected bool isMainCollection;

		// Remembered the capacity of the collection so we don't have to increase
		// it when a new element is added.
		// 
		protected int capacity = 3;

		/// <summary>
		/// Versions run only through negative values: BumpCollectionVersion wraps back to
		/// int.MinValue before reaching zero. Zero is kept for the derived visible-button lists,
		/// where it means not yet filled.
		/// </summary>
		protected int collectionVersion = int.MinValue;

		#endregion // Data

        internal DesktopAlertButtonsCollectionBase( UltraDesktopAlert owningDesktopAlert, bool isMainCollection )
        {
			this.owningDesktopAlert = owningDesktopAlert;
			this.isMainCollection = isMainCollection;

			// A main collection must have an owner, because it passes change notifications to it;
			// non-main collections may have a null owner.
			if ( this.isMainCollection && null == this.owningDesktopAlert )
				throw new ArgumentNullException( "owningDesktopAlert" );
        }

		#region DesktopAlert

		/// <summary>
		/// Returns the UltraDesktopAlert instance that owns this collection.
		/// </summary>
		public virtual UltraDesktopAlert DesktopAlert
		{
			get
			{
				return this.owningDesktopAlert;
			}
		}

		#endregion // DesktopAlert

		#region IsFixedSize

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		#endregion // IsFixedSize

		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected override int InitialCapacity
		{
			get
			{
				return this.capacity;
			}
		}

		#endregion // InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsReadOnly
		{
			get
			{
				// This base class is read-only; the modifiable subclass overrides this to false.
				return true;
			}
		}

		#endregion // IsReadOnly

		#region CollectionVersion

		internal int CollectionVersion
		{
			get
			{
				return this.collectionVersion;
			}
		}

		#endregion // CollectionVersion

		#region Indexers

		/// <summary>
		/// Gets the UltraDesktopAlertButton instance with the specified key.
		/// </summary>
		public UltraDesktopAlertButton this[ string key ]
		{
			get
			{
				return this.GetItem( key ) as UltraDesktopAlertButton;
			}
		}

		/// <summary>
		/// Gets the UltraDesktopAlertButton instance at the specified index.
		/// </summary>
		public UltraDesktopAlertButton this[ int index ]
		{
			get
			{
				return this.GetItem( index ) as UltraDesktopAlertButton;
			}
		}

		#endregion // Indexers

		#region BumpCollectionVersion

		internal void BumpCollectionVersion()
		{
			this.collectionVersion++;
			// Wraps before zero so a main collection's version can never equal the zero that the
			// visible lists use for "never filled".
			if ( this.collectionVersion >= 0 )
				this.collectionVersion = int.MinValue;			
		}

		#endregion // BumpCollectionVersion

        #region GetEnumerator

		/// <summary>
		/// Returns an enumerator to enumerate UltraDesktopAlertButton instances in this collection.
		/// </summary>
		public UltraDesktopAlertButtonEnumerator GetEnumerator()
        {
            return new UltraDesktopAlertButtonEnumerator( this );
        }

        #endregion // GetEnumerator

		#region UltraDesktopAlertButtonEnumerator Class

		/// <summary>
		/// Enumerates UltraDesktopAlertButton instances in a DesktopAlertButtonsCollection or DesktopAlertVisibleButtonsCollection.
		/// </summary>
		public class UltraDesktopAlertButtonEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			internal UltraDesktopAlertButtonEnumerator( DesktopAlertButtonsCollectionBase buttons )
				: base( buttons ) { }

			/// <summary>
			/// Gets the current UltraDesktopAlertButton being enumerated.
			/// </summary>
			public UltraDesktopAlertButton Current
			{
				get
				{
					return (UltraDesktopAlertButton)base.Current;
				}
			}
		}

		#endregion // UltraDesktopAlertButtonEnumerator Class
    }

	#endregion // DesktopAlertButtonsCollectionBase Class

	#region DesktopAlertButtonsModifiableCollectionBase Class

    /// <exclude />
	[Serializable]
	public class DesktopAlertButtonsModifiableCollectionBase : DesktopAlertButtonsCollectionBase, IList, ICollection, IEnumerable
	{
		#region Constructor

		internal DesktopAlertButtonsModifiableCollectionBase( UltraDesktopAlert owningDesktopAlert, bool isMainCollection )
			: base( owningDesktopAlert, isMainCollection ) { }

		#endregion // COnstructor

		#region Base Class Overrides

		#region IsReadOnly

		/// <summary>
		/// Gest a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion // IsReadOnly

		#endregion // Base Class Overrides

		#region Methods

		#region Add

		/// <summary>
		/// Adds an UltraDesktopAlertButton instance to this collection and returns its index.
		/// </summary>
		/// <param name="button">An UltraDesktopAlertButton instance to add to this collection.</param>
		public int Add( UltraDesktopAlertButton button )
		{
			// The caller's index is worked out after insertion, so Add returns the new last index.
			this.InsertHelper( this.Count, button, true );

			return this.Count - 1;
		}

		#endregion // Add

		#region AddRange

		/// <summary>
		/// Adds one or more UltraDesktopAlertButton instances to this collection.
		/// </summary>
		/// <param name="buttons">An array of UltraDesktopAlertButton instances to add to this collection.</param>
		public void AddRange( UltraDesktopAlertButton[] buttons )
		{
			if ( null == buttons )
				throw new ArgumentNullException( "buttons" );

			// Add each element in the array.
			//
			int listCountBeforeAdd = this.Count;
			// Each button is inserted without notifying, and a single AlertButtonAdded is sent
			// after the whole batch, even when the array is empty.
			for ( int i = 0; i < buttons.Length; i++ )
			{
				UltraDesktopAlertButton sa = buttons[ i ];                
				this.InsertHelper( listCountBeforeAdd + i, sa, false );
			}

			// Notify the owner of a collection change.
			//
			this.NotifyPropChange( DesktopAlertPropertyIds.AlertButtonAdded );
		}

		#endregion // AddRange

		#region Insert

		/// <summary>
		/// Inserts an UltraDesktopAlertButton instance into this collection.
		/// </summary>
		/// <param name="index">The location to insert the specified instance into the collection.</param>
		/// <param name="button">An UltraDesktopAlertButton instance to insert into the collection.</param>
		/// <exception cref="ArgumentNullException">The input parameter is null.</exception>
		public void Insert( int index, UltraDesktopAlertButton button )
		{
			this.InsertHelper( index, button, true );
		}

		#endregion // Insert

		#region Remove

		/// <summary>
		/// Removes the specified UltraDesktopAlertButton instance from the collection.
		/// </summary>
		/// <param name="button">An UltraDesktopAlertButton instance to remove from the collection.</param>
		public void Remove( UltraDesktopAlertButton button )
		{
			this.RemoveHelper( button, true );
		}

		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// Removes an UltraDesktopAlertButton instance at the specified position.
		/// </summary>
		/// <param name="index">The zero-based index of the UltraDesktopAlertButton instance to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">The specified index does not exist in the collection.</exception>
		public void RemoveAt( int index )
		{
			this.RemoveHelper( this[ index ], true );
		}

		#endregion // RemoveAt

		#region Clear

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public virtual void Clear( )
		{
			int count = this.Count;
			// Removes from the end backwards so earlier indexes stay valid while items are
			// removed.
			for ( int i = count - 1; i >= 0; i-- )
				this.RemoveHelper( this[ i ], false );

			if ( this.isMainCollection )
				this.NotifyPropChange( DesktopAlertPropertyIds.AlertButtonsCleared );
		}

		#endregion // Clear

		#region InsertHelper

		internal void InsertHelper( int index, UltraDesktopAlertButton button, bool notify )
		{
			// A button can belong to only one main collection. A non-main (visible) collection
			// accepts only buttons that already belong to a main collection, with no duplicates.
			DesktopAlertButtonsCollection owningCollection = button.Collection;

			if ( this.isMainCollection )
			{
				if ( owningCollection == this )
					throw new Exception( Shared.SR.GetString( "DesktopAlertButtonsModifiableCollectionBase_Exception_CannotAddButtonToSameCollection" ) );

				if ( null != owningCollection )
					throw new Exception( Shared.SR.GetString( "DesktopAlertButtonsModifiableCollectionBase_Exception_CannotAddButtonToDifferentCollection" ) );
			}
			else
			{
				if ( null == owningCollection )
					throw new Exception( Shared.SR.GetString( "DesktopAlertVisibleButtonsCollection_Exception_ButtonDoesNotBelongToCollection" ) );
				
				if ( this.Contains( button ) )
					throw new Exception( Shared.SR.GetString( "DesktopAlertButtonsModifiableCollectionBase_Exception_CannotAddButtonToSameCollection" ) );
			}
        

			// Insert the element into the list.
			//
			this.InternalInsert( index, button );
			// The version is bumped before the button is wired up, so views that compare versions
			// will rebuild on their next access.
			this.OnCollectionModified( );

			// Initialize the element.
			//
			if ( this.isMainCollection )
			{
				button.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				// The button is told its owner only by the main collection; visible lists leave
				// button.Collection pointing at the main collection.
				button.InitCollection( this as DesktopAlertButtonsCollection );

				if ( notify )
					this.NotifyPropChange( DesktopAlertPropertyIds.AlertButtonAdded );
			}
		}

		#endregion // InsertHelper

		#region RemoveHelper

		/// <summary>
		/// Like InsertHelper, this clears the button's collection only when called from the main
		/// collection.
		/// </summary>
		internal void RemoveHelper( UltraDesktopAlertButton button, bool notify )
		{
			// Since we are dealing with object here, we only want to 
			// do this if we are the "main" collection. 
			if (isMainCollection)
			{
				// Unhook events.
				button.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			// Remove the element from the list
			//
			this.InternalRemove( button );


			// De-initialize the element.
			if ( this.isMainCollection )
				button.InitCollection( null );
			this.OnCollectionModified( );

			if ( notify && this.isMainCollection )
				this.NotifyPropChange( DesktopAlertPropertyIds.AlertButtonRemoved );
		}

		#endregion // RemoveHelper

		#region OnCollectionModified

		/// <summary>
		/// Called when the collection of UltraDesktopAlertButtons has been modified.
		/// </summary>
		protected virtual void OnCollectionModified( )
		{
			this.BumpCollectionVersion( );
		}

		#endregion // OnCollectionModified

		#endregion // Methods

		#region IList implementation

		int IList.Add( object value )
		{
			UltraDesktopAlertButton button = value as UltraDesktopAlertButton;

			// A null value or a value of the wrong type both raise ArgumentNullException.
			if ( null == button )
				throw new ArgumentNullException( "value" );

			return this.Add( button );
		}

		void IList.Insert( int index, object value )
		{
			UltraDesktopAlertButton button = value as UltraDesktopAlertButton;

			if ( null == button )
				throw new ArgumentNullException( "value" );

			this.Insert( index, button );
		}

		void IList.Remove( object value )
		{
			UltraDesktopAlertButton b = value as UltraDesktopAlertButton;

			if ( null == b )
				throw new ArgumentNullException( "value" );

			this.Remove( b );
		}

		object IList.this[ int index ]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				UltraDesktopAlertButton b = value as UltraDesktopAlertButton;

				// The old item is taken out with RemoveHelper, so its event hook and collection
				// link are undone here.
				this.RemoveHelper( this[ index ], false );
				this.InsertHelper( index, b, true );
			}
		}

		void IList.Clear()
		{
			this.Clear( );
		}

		void IList.RemoveAt( int index )
		{
			this.RemoveAt( index );
		}

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion // IList implementation

	}

	#endregion // DesktopAlertButtonsModifiableCollectionBase Class

	#region DesktopAlertButtonsCollection Class

    /// <exclude />
	[Serializable]
	public class DesktopAlertButtonsCollection : DesktopAlertButtonsModifiableCollectionBase
	{
		#region Constructor

        internal DesktopAlertButtonsCollection( UltraDesktopAlert owningDesktopAlert )
			: base( owningDesktopAlert, true ) { }

		#endregion // Constructor

		#region Methods

		#region Add

		/// <summary>
		/// Adds a new UltraDesktopAlertButton instance to the collection.
		/// </summary>
		/// <returns>Returns an UltraDesktopAlertButton instance that was added to the collection.</returns>
		public UltraDesktopAlertButton Add( string key )
		{
			UltraDesktopAlertButton button = new UltraDesktopAlertButton( );

			button.Key = key;
			this.InsertHelper( this.Count, button, true );            

			return button;
		}

		#endregion // Add

		#endregion // Methods

		#region Overridden Methods

		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// A property change on any button is raised as an AlertButtons change on the owner,
			// carrying the original change info.
			this.NotifyPropChange( DesktopAlertPropertyIds.AlertButtons, propChangeInfo );
		}

		public override string ToString( )
		{
			return string.Empty;
		}

		protected override void OnDispose( )
		{
			int count = this.Count;
			// Each button is removed first, unhooking its events and clearing its collection, and
			// only then disposed.
			for ( int i = count - 1; i >= 0; i-- )
			{
				UltraDesktopAlertButton button = this[ i ];
				this.Remove( button );
				button.Dispose( );
			}

			base.OnDispose( );
		}

		#endregion // Overridden Methods

	}

	#endregion // DesktopAlertButtonsCollection Class

	#region DesktopAlertVisibleButtonsCollection Class

    /// <exclude />
	[Serializable]
	public class DesktopAlertVisibleButtonsCollection : DesktopAlertButtonsModifiableCollectionBase
	{
		#region Constants

		private static readonly int defaultCollectionVersion = 0;

		#endregion // Constants

		#region Data

		private UltraDesktopAlertShowWindowInfo showWindowInfo;
		private UltraDesktopAlert desktopAlert;

		#endregion // Data

		#region Constructor
	
		internal DesktopAlertVisibleButtonsCollection( UltraDesktopAlertShowWindowInfo showWindowInfo )
			: base( null, false )
		{
			if ( null == showWindowInfo )
				throw new ArgumentNullException( "showWindowInfo" );

			this.showWindowInfo = showWindowInfo;
			// Zero marks the list as never filled, so the first VerifyCollection copies it from
			// the alert.
			this.collectionVersion = defaultCollectionVersion;
		}

		#endregion // Constructor

		#region Overridden Methods

		#region Clear

		public override void Clear( )
		{
			base.Clear( );

			// Notify the owner of a collection change.
			//
			this.OnCollectionModified( );
		}

		#endregion // Clear

		#region OnCollectionModified

		protected override void OnCollectionModified( )
		{
			base.OnCollectionModified( );

			// Once bound to an alert, the list is frozen: any change throws. The version is
			// already bumped by then.
			if ( null != this.desktopAlert )
			{
				throw new Exception( Shared.SR.GetString( "DesktopAlertVisibleButtonsCollection_Exception_CannotModifyCollection" ) );
			}
		}

		#endregion OnCollectionModified

		#endregion // Overridden Methods

		#region VerifyCollection

		internal void VerifyCollection( )
		{
			// The alert is bound lazily, the first time the show info provides one. Until then the
			// list stays editable and VerifyCollection does nothing.
			if ( null == this.desktopAlert )
				this.desktopAlert = this.showWindowInfo.DesktopAlert;

			if ( null == this.desktopAlert )
				return;

			if ( null != this.desktopAlert && defaultCollectionVersion == this.collectionVersion )
			{
				this.InitializeFrom( this.desktopAlert, false );
				return;
			}

			if ( null != this.desktopAlert )
			{
				// When the alert's buttons change, entries are dropped if the button has left the
				// alert or is hidden. Buttons added to the alert are not added here.
				if ( this.desktopAlert.AlertButtons.CollectionVersion != this.collectionVersion )
				{
					ArrayList thisList = this.List;
					DesktopAlertButtonsCollection alertButtons = this.desktopAlert.AlertButtons;
					int count = thisList.Count;
					for ( int i = count - 1; i >= 0; i-- )
					{
						UltraDesktopAlertButton button = thisList[ i ] as UltraDesktopAlertButton;
						if ( false == alertButtons.Contains( button )
							|| false == button.Visible )
						{
							// The list is edited directly so the frozen check in
							// OnCollectionModified is not triggered.
							thisList.Remove( button ); 
						}
					}

					this.collectionVersion = this.desktopAlert.AlertButtons.CollectionVersion;
				}
			}
		}

		#endregion // VerifyCollection

		#region InitializeFrom

		/// <summary>
		/// Copies the visible buttons of the specified alert.
		/// </summary>
		public void InitializeFrom( UltraDesktopAlert desktopAlert )
		{
			this.InitializeFrom( desktopAlert, true );
		}

		private void InitializeFrom( UltraDesktopAlert desktopAlert, bool validate )
		{
			if ( null == desktopAlert )
				throw new ArgumentNullException( "desktopAlert" );

			// The public overload refuses to reload once an alert is bound; the internal path
			// through VerifyCollection skips this check.
			if ( validate && null != this.desktopAlert )
			{
				throw new Exception( Shared.SR.GetString( "DesktopAlertVisibleButtonsCollection_Exception_CannotModifyCollection" ) );
			}

			this.List.Clear( );
			DesktopAlertVisibleButtonsNonModifiableCollection visibleButtons = desktopAlert.VisibleAlertButtons;
			for ( int i = 0; i < visibleButtons.Count; i++ )
			{
				UltraDesktopAlertButton button = visibleButtons[ i ];
				this.List.Add( button );
			}

			// Takes the source list's version, which after a refresh equals the alert's button
			// version, so the next VerifyCollection sees no change.
			this.collectionVersion = visibleButtons.CollectionVersion;
		}

		#endregion // InitializeFrom

		#region Properties
		
		/// <summary>
		/// Returns the associated UltraDesktopAlert instance
		/// </summary>
		public override UltraDesktopAlert DesktopAlert
		{
			get
			{
				return this.showWindowInfo.DesktopAlert;
			}
		}

		/// <summary>
		/// Returns the associated DesktopAlertShowWindowInfo instance.
		/// </summary>
		public UltraDesktopAlertShowWindowInfo ShowWindowInfo
		{
			get
			{
				return this.showWindowInfo;
			}
		}

		#endregion // Properties

		#region Count

		/// <summary>
		/// Returns the number of buttons in this collection.
		/// </summary>
		public override int Count
		{
			get
			{
				this.VerifyCollection( );

				return base.Count;
			}
		}

		#endregion // Count

		#region Indexers

		/// <summary>
		/// Gets the UltraDesktopAlertButton instance with the specified key.
		/// </summary>
		public new UltraDesktopAlertButton this[ string key ]
		{
			get
			{
				this.VerifyCollection( );

				return this.GetItem( key ) as UltraDesktopAlertButton;
			}
		}

		/// <summary>
		/// Gets the UltraDesktopAlertButton instance at the specified index.
		/// </summary>
		public new UltraDesktopAlertButton this[ int index ]
		{
			get
			{
				this.VerifyCollection( );

				return this.GetItem( index ) as UltraDesktopAlertButton;
			}
		}

		#endregion // Indexers

	}

	#endregion // DesktopAlertVisibleButtonsCollection Class

	#region DesktopAlertVisibleButtonsNonModifiableCollection Class

    /// <exclude />
    internal class DesktopAlertVisibleButtonsNonModifiableCollection : DesktopAlertButtonsCollectionBase
	{
		internal DesktopAlertVisibleButtonsNonModifiableCollection( UltraDesktopAlert desktopAlert )
			: base( desktopAlert, false )
		{
			// Zero never matches a main collection's version, which is always negative, so the
			// first access always builds the list.
			this.collectionVersion = 0;
		}

		internal void VerifyCollection( )
		{
			UltraDesktopAlert alert = this.DesktopAlert;
			DesktopAlertButtonsCollection buttons = alert.AlertButtons;

			// Rebuilt in full whenever the alert's buttons change. Visibility is read only at
			// rebuild time, so toggling Visible alone does not refresh the list.
			if ( this.collectionVersion != buttons.CollectionVersion )
			{
				ArrayList thisList = this.List;
				thisList.Clear( );
				int buttonsCount = buttons.Count;
				for ( int i = 0; i < buttonsCount; i++ )
				{
					UltraDesktopAlertButton button = buttons[ i ];
					if ( button.Visible )
						thisList.Add( button );
				}

				this.collectionVersion = buttons.CollectionVersion;
			}
		}

		public override int Count
		{
			get
			{
				this.VerifyCollection( );

				return base.Count;
			}
		}

		public new UltraDesktopAlertButton this[ string key ]
		{
			get
			{
				this.VerifyCollection( );

				return this.GetItem( key ) as UltraDesktopAlertButton;
			}
		}

		public new UltraDesktopAlertButton this[ int index ]
		{
			get
			{
				this.VerifyCollection( );
				
				return this.GetItem( index ) as UltraDesktopAlertButton;
			}
		}

		
	}

	#endregion // DesktopAlertVisibleButtonsNonModifiableCollection Class
}
