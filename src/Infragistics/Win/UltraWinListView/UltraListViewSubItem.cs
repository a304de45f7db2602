using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Represents a tuple of headings and data within <see cref="UltraListViewItem.SubItems"/> property.
	/// </summary>
	/// <events defaultEvent="ValueChanged"></events>
	[Serializable()]
    [TypeConverter( typeof( UltraListViewSubItem.UltraListViewSubItemTypeConverter ) )]
    public class UltraListViewSubItem : UltraListViewItemBase, System.Runtime.Serialization.ISerializable, System.ICloneable
	{
		#region Private Members

		private UltraListViewItem parentItem;
		private UltraListViewSubItemColumn column;
		
		#endregion Private Members

		#region Constructors

		/// <summary>
		///  Constructor.
		/// </summary>
		public UltraListViewSubItem() 
		{
		}

		/// <summary>
		/// Used by the owning item to bind a sub item to its parent and column.
		/// </summary>
		internal UltraListViewSubItem( UltraListViewItem parentItem, UltraListViewSubItemColumn column ) 
		{
			this.Initialize( parentItem, column );
		}

		/// <summary>
		/// Constructor for this class (not to be used when using overriden version of Add method).
		/// </summary>
		/// <param name="itemValue"> An <see cref="System.Object"/> representing the value of the new <see cref="UltraListViewSubItem"/>. </param>
		/// <param name="tag"> An <see cref="System.Object"/> representing the tag of the new <see cref="UltraListViewSubItem"/>. </param>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public UltraListViewSubItem( object itemValue, object tag ) 
		{
			this.itemValue = itemValue;
			this.tagValue = tag;
		}

		#endregion Constructors

		#region Properties

		#region Public Properties

		#region Control

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public override UltraListView Control
		{
			// Returns null until the sub item is attached to an item.
			get 
			{ 
				if ( this.parentItem == null )
					return null;
				return this.parentItem.Control;
			}
		}

		#endregion Control

		#region Column
		/// <summary>
		/// Returns a reference to the column that represents the SubItem's column properties
		/// </summary>
		[Browsable( false )]
		public UltraListViewSubItemColumn Column
		{
			get { return this.column; }
		}

		#endregion Column

		#region Index
		/// <summary>
		/// Returns the index of the sub item in the subitems collection. Zero based value.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[MergableProperty( false )]
		public int Index
		{
			// Returns -1 when the sub item has no parent item.
			get
			{                
				UltraListViewSubItemsCollection subItems = this.parentItem != null ? this.parentItem.SubItems : null;
				if ( subItems == null )
					return -1;
				return subItems.IndexOf( this );
			}
		}
		#endregion Index

		#region IsSubItem

		/// <summary>
		/// Returns true if this instance is a sub item.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected internal override bool IsSubItem
		{
			get { return true; }
		}

		#endregion //IsSubItem

		#region Item

		/// <summary>
		/// Returns a reference to the item this subitem belongs to.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraListViewItem Item 
		{
			get { return this.parentItem; }
		}

		#endregion Item

		#region Key

		/// <summary>
		/// Returns the key that identifies the item.
		/// </summary>
		/// <remarks>
		/// <p class="body">The key of a SubItem is the key of its column; it cannot be set.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[MergableProperty(false)]
		public override string Key
		{
			get 
			{ 
				if ( this.column == null )
					return null;
				
				return this.column.Key; 
			}
			// The key always comes from the column, so setting it always throws.
			set
			{
				throw new System.NotSupportedException( Shared.SR.GetString("LER_Exception_CannotSetKeyOnUltraListViewSubItem") );
			}
		}

		#endregion Key

		#endregion Public Properties

		#region Internal Properties

		#region EditorOwner

		/// <summary>
		/// The editor owner comes from the column, so a detached sub item has none.
		/// </summary>
		internal protected override EmbeddableEditorOwnerBase EditorOwner
		{
			get
			{
				UltraListViewSubItemColumn column = this.Column;
				if ( null == column )
					return null;

				return column.EditorOwner;
			}
		}

		#endregion EditorOwner

		#endregion Internal Properties

		#endregion Properties

		#region Methods

		#region Internal Methods

		internal void Initialize( UltraListViewItem parentItem, UltraListViewSubItemColumn column )
		{
			this.parentItem = parentItem;
			this.column = column;
		}
		#endregion

		#region Cloning
		object System.ICloneable.Clone( )
		{
			return this.Clone( );
		}

		/// <summary>
		/// Creates a copy of the <see cref="UltraListViewSubItem"/> object.
		/// </summary>
		/// <returns>A copy of the <see cref="UltraListViewSubItem"/>.</returns>
		public UltraListViewSubItem Clone()
		{
			UltraListViewSubItem clonedItem = new UltraListViewSubItem();
			clonedItem.InitializeFrom(this);
			return clonedItem;
		}

		/// <summary>
		/// When overridden in a derived class, 
		/// copies the property settings from the passed in object into the current object.
		/// </summary>
		protected virtual void InitializeFrom(UltraListViewSubItem source)
		{
			if ( null == source )
				throw new ArgumentNullException( "source" );

			// Call the base class which handles the objects in the
			// subitem.
			//
				base.InitializeFrom(source);
			// reset some properties
			this.parentItem = null;
			this.column = null;
        }

		internal void InitializeFromInternal( UltraListViewSubItem source )
		{
			this.InitializeFrom( source );
		}

		#endregion Cloning

        #region ISerializable Support

        /// <summary>
        /// Implementation of ISerializable interface.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // All state is written by the base class; this type adds no serialized fields of its
            // own.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// De-serialization constructor.
        /// </summary>
        protected UltraListViewSubItem( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context )
        {
        }

        #endregion //ISerializable Support

        #region OnDispose

        /// <summary>
        /// Called before the item is disposed. Override if any special cleanup is needed.
        /// </summary>
        protected override void OnDispose() 
        {
            base.OnDispose();
        }

        #endregion //OnDispose

        #endregion Methods

        #region UltraListViewSubItemTypeConverter

        /// <summary>
        /// Type converter that allows a <see cref="UltraListViewSubItem"/> to be persisted as code.
        /// </summary>
        public sealed class UltraListViewSubItemTypeConverter : TypeConverter
        {
            /// <summary>
            /// Initializes a new instance of the UltraListViewSubItemTypeConverter class.
            /// </summary>
            public UltraListViewSubItemTypeConverter()
            {
            }

            /// <summary>
            /// Returns true when converting to an <see cref="InstanceDescriptor"/>.
            /// </summary>
            public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
            {
                if ( destinationType == typeof( InstanceDescriptor ) )
                    return true;

                return base.CanConvertTo( context, destinationType );
            }

            /// <summary>
            /// Converts a sub item to an <see cref="InstanceDescriptor"/> built on its value and tag.
            /// </summary>
            public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
            {
                if ( destinationType == null )
                    throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_13") );

                // The code is generated through the (value, tag) constructor, found by reflection
                // on the runtime type. The third InstanceDescriptor argument marks the description
                // as complete only when no appearance needs serializing. When no matching
                // constructor exists, the base converter is used.
                if ( destinationType == typeof( InstanceDescriptor ) && value is UltraListViewSubItem )
                {
                    ConstructorInfo ctor = value.GetType().GetConstructor( new Type[] { typeof( object ), typeof( object ) } );
                    if ( ctor != null )
                    {
                        UltraListViewSubItem subItem = (UltraListViewSubItem)value;
                        return new InstanceDescriptor( ctor, new object[] { subItem.Value, subItem.Tag }, !subItem.ShouldSerializeAppearance() );
                    }
                }

                return base.ConvertTo( context, culture, value, destinationType );
            }
        }

        #endregion UltraListViewSubItemTypeConverter
    }
}
