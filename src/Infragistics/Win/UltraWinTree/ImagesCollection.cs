using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Collection of Image objects
	/// Collection derives from DisposableObjectCollectionBase, which handles notification
	/// of property changes, serialization and deserialization, and object disposal.
	/// </summary>
	[ Serializable() ]
	[ Editor( "Infragistics.Win.UltraWinTree.ImagesCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ))]
	[ ListBindable( false ) ]
	public class ImagesCollection : 
		DisposableObjectCollectionBase, 
		IList, 
		ICollection, 
		IEnumerable,
		ISerializable
	{
		#region Private Variables

        /// <summary>
        /// Default of 5, replaced by the constructor argument and, when deserializing, raised to
        /// the saved Count if that is larger.
        /// </summary>
        private int initialCapacity = 5;

		#endregion // Private Variables

		#region Constructor/Destructor/Serialization

		internal ImagesCollection( 
			int initialCapacity ) : base( )
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		protected ImagesCollection( SerializationInfo info, StreamingContext context ) : base( )
		{
			SerializationInfoEnumerator e = info.GetEnumerator();
			
			while ( e.MoveNext() )
			{
				SerializationEntry val = e.Current;

				// Entries holding Image subclasses are restored as images. Other entries are
				// matched by name: the count, the tag, or a numbered item.
				if ( val.ObjectType.IsSubclassOf( typeof( System.Drawing.Image ) ) )
				{
					System.Drawing.Image image = (System.Drawing.Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty( val, typeof(System.Drawing.Image),null );

					if ( null != image )
						this.AddImageHelper( image );
				}
				else
				{
					switch ( val.Name )
					{
						case "Count":

							// Max keeps the larger of the current capacity and the saved Count, so
							// capacity never shrinks on load.
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( val, typeof(Int32), this.initialCapacity ) );
							break;

						case TagSerializationName:

							this.DeserializeTag( val );
							break;

						default:
						{
							// serialized item...of all objects in list, get first instance that 
							// has a value that is Image
							if ( null != val.Name && val.Name.Length > 0 && char.IsNumber( val.Name, 0 ) )
							{
								// Non-image items were written under their numeric index, so a
								// name starting with a digit marks a stored list item.
								object image = Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty( val );
								this.AddImageHelper( image );
							}
						}
						break;
					}
				}
			}
		}
    #endregion Constructor/Destructor/Serialization

    #region Base Class Overrides

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Serialize the count
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

			// Now save each IList object.
			for( int i = 0; i < this.Count; i++ )
			{
				// Images and other objects go through different serializers; the constructor
				// relies on this split when it reads the entries back.
				object value = this[i];

				if ( value is System.Drawing.Image )
					Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this[i] );
				else
					Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, i.ToString(), value );
			}

			this.SerializeTag( info );
		}

		// Explicitly implement IList interface.
		object IList.this[int index]
		{  
			get	
			{ 
				return this.GetItem( index ); 
			}

			set 
			{
				// Replacing an item removes the value at the index and inserts the new one there,
				// which raises two change notifications.
				this.RemoveAt( index );
				this.InsertImageHelper( index, value );
			}
		}

		/// <summary>
		/// Returns false; the collection does not have a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Adds an image to the collection.
		/// </summary>
		/// <param name="value">The image to add.</param>
		/// <returns>The index at which the image was added.</returns>
		public int Add( object value )
		{
			int retVal = this.AddImageHelper( value );

			return retVal;
		}

		void IList.Remove( object value )
		{
			this.Remove( value );
		}

		/// <summary>
		/// Removes the image at the specified index.
		/// </summary>
		/// <param name="index">The index of the image to remove.</param>
		public void RemoveAt( int index )
		{
			// Removes by value, so if the same object appears twice, the first occurrence goes
			// rather than necessarily the one at index.
			this.Remove( this[index] );
		}

		private Image GetImageFromObject( object value )
		{
			Image image = value as Image;

			if ( image == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_0" ) );

			return image;
		}


		void IList.Insert( int index, object value )
		{
			this.InsertImageHelper( index, value );
		}

		#endregion Base Class Overrides

    #region Indexer
     /// <summary>
		/// Standard indexer of collection
		/// </summary>
		public object this[ int index ] 
		{	
			get 
			{ 
				return this.GetItem( index ); 
			}
			set 
			{
				this.RemoveAt( index );
				this.InsertImageHelper( index, value );
			}
		}

		#endregion Indexer

    #region Base Class Method Overrides

		/// <summary>
		/// Returns a string description of this object
		/// </summary>
		public override string ToString() 
		{ 
			return ""; 
		}
    #endregion Base Class Method Overrides

		#region Base Class Property Overrides

		#region InitialCapacity

		/// <summary>
		/// Initial capacity of the collection.
		/// </summary>
		[ System.ComponentModel.Browsable( false ) ]
		[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		protected override int InitialCapacity { get { return this.initialCapacity; } }

		#endregion InitialCapacity

		#endregion Base Class Property Overrides

		#region AddInternal

		internal int AddImageHelper( object image )
		{
			// Adds only to the list; callers that skip this helper, such as CloneFrom, raise no
			// LeftImages notification.
			int retVal = this.InternalAdd( image );

			this.NotifyPropChange( PropertyIds.LeftImages );

			return retVal;
		}

		#endregion AddInternal
    
		#region InternalAdd
    
		/// <summary>
		/// Internal Add method. The standard Add method performs validation and then calls this method
		/// </summary>
		protected int InternalAdd( object image )
		{ 
			// Null is rejected, but any other object is accepted; the type is not checked here.
			if ( null == image )
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_ArgumentNullException_1") );

			return base.List.Add( image );
		}
	#endregion InternalAdd

	#region InternalInsert

		/// <summary>
		/// Internal Insert method. The standard Insert method performs validation and then calls this method
		/// </summary>
		protected void InternalInsert( int index, object image )
		{
			if ( null == image )
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_ArgumentNullException_2") );

			base.List.Insert( index, image );
		}

		#endregion InternalInsert

		#region InternalClear

		/// <summary>
		/// Internal Clear method. The standard Clear method performs validation and then calls this method
		/// </summary>
		protected void InternalClear()
		{
			base.List.Clear();
		}
		#endregion InternalClear
    
        #region InternalRemove

		/// <summary>
		/// Internal Remove method. The standard Remove method performs validation
		/// and then calls this method
		/// </summary>
		protected void InternalRemove( object image )
		{
			base.List.Remove( image );
		}
		#endregion InternalRemove

        #region InsertImageHelper

		private void InsertImageHelper( int index, object image )
		{
			this.InternalInsert( index, image );

			this.NotifyPropChange( PropertyIds.LeftImages );
		}
				#endregion InsertImageHelper
    #region Remove

		/// <summary>
		/// Clear contents of collection 
		/// </summary>
		public void Clear()
		{
			InternalClear();

			this.NotifyPropChange( PropertyIds.LeftImages );
		}

		/// <summary>
        /// Removes an image from the images   collection.
		/// </summary>
		/// <param name="value">The image to remove from the collection.</param>
		public void Remove( object value )
		{
			InternalRemove( value ); 
			
			// Unlike Add and Clear, this calls the two-argument overload with a null change info.
			this.NotifyPropChange( PropertyIds.LeftImages, null );
		}
		#endregion Remove
    #region IsReadOnly

		/// <summary>
		/// Returs true if the collection is read-only
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion IsReadOnly

    #region OnSubObjectPropChanged
		/// <summary>
        /// Called by the base class to signify that a sub-object has been modified.
		/// </summary>
		/// <param name="propChangeInfo">PropChangeInfo describing the event.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			this.NotifyPropChange( PropertyIds.LeftImages, propChangeInfo );
		}
		#endregion OnSubObjectPropChanged
    #region CloneFrom

		/// <summary>
		/// Adds through InternalAdd, so no per-item change notification is raised; only the initial
		/// Clear notifies.
		/// </summary>
		internal void CloneFrom( ImagesCollection imagesClone )
		{
			// Clear the collection.
			if ( this.Count > 0 )
				this.Clear();

			if ( imagesClone.Count == 0 )
				return;

			for ( int i = 0; i < imagesClone.Count; i++ )
			{
				
				System.Drawing.Image img = imagesClone[ i ] as System.Drawing.Image;
				
				// Image entries are cloned so the copy doesn't share image instances with the
				// source; other objects are added by reference.
				if ( img == null )
					this.InternalAdd( imagesClone[ i ] );
				else
					this.InternalAdd( ((System.Drawing.Image)imagesClone[ i ]).Clone() );
				
			}

		}
		#endregion CloneFrom
    #region IList Members


		bool IList.Contains(object value)
		{
			return Contains( value );
		}

    #endregion
    #region GetEnumerator
		/// <summary>
		/// Returns an enumerator that can iterate through the list.
		/// </summary>
		/// <returns>ImageEnumerator over the images</returns>
		public ImageEnumerator GetEnumerator()
		{
			return new ImageEnumerator( this );
		}
		#endregion GetEnumerator
	}

	#region ImageEnumerator
	/// <summary>
	/// ImageEnumerator Enumerator class
	/// Standard Enumerator class of collection
	/// </summary>
	public class ImageEnumerator : DisposableObjectEnumeratorBase
	{
        #region Constructor

		internal ImageEnumerator( ImagesCollection images )
		:
		base ( images )
		{
		}
    #endregion Constructor
    #region Current

		/// <summary>
		/// Override of base Evaluator property
		/// </summary>
		public object Current
		{
			// Forwards to the base enumerator's IEnumerator.Current so the public property returns
			// the same item.
			get { return  ((IEnumerator)this).Current; }
		}
		#endregion Current
	}
		#endregion ImageEnumerator
}
