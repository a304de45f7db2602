using System;

namespace Infragistics.Documents.Excel
{
	// The cell format of one owner (a row, a column, a merged region, a conditional format). The format data itself is an
	// element of the workbook's cache, shared by every owner with the same format; a change goes through BeforeSet (the
	// element leaves the cache, copied first when others still use it), the change of the value, and AfterSet (the
	// changed element goes back into the cache, where an equal element takes its place). Each change of a value goes
	// through the change info of the value (undo, PropertyChanged) and is reported to the owner before and after.

	/// <summary>
	/// The cell format of a row, column, merged region or conditional format over an element of the workbook's cache.
	/// </summary>
	internal abstract partial class WorksheetCellFormatProxy : IWorksheetCellFormat, IWorkbookProvider, IChangeInfoContext
	{
		#region Member Variables

		/// <summary>
		/// The format data (an element of the collection, or out of it while it is changed).
		/// </summary>
		protected WorksheetCellFormatData element;

		private GenericCachedCollection<WorksheetCellFormatData> collection;
		private readonly IWorksheetCellFormatProxyOwner owner;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A proxy with a format of its own, at first the collection's default (empty) format.
		/// </summary>
		protected WorksheetCellFormatProxy( GenericCachedCollectionEx<WorksheetCellFormatData> collection, IWorksheetCellFormatProxyOwner owner )
		{
			this.collection = collection;
			this.owner = owner;

			if ( collection != null )
				this.element = collection.FindExistingOrAdd( collection.DefaultElement );
		}

		/// <summary>
		/// A proxy over a format its owner keeps (the owner holds the element's reference in the collection).
		/// </summary>
		protected WorksheetCellFormatProxy( WorksheetCellFormatData element, GenericCachedCollectionEx<WorksheetCellFormatData> collection, IWorksheetCellFormatProxyOwner owner )
		{
			this.element = element;
			this.collection = collection;
			this.owner = owner;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The change infos of the values (indexed by the bit index of their <see cref="CellFormatValue"/>); null when
		/// the changes are not tracked.
		/// </summary>
		protected abstract ChangeInfo[] ChangeInfos { get; }

		/// <summary>
		/// The kind of change a change of the format is.
		/// </summary>
		protected internal abstract ExcelChangeAction ChangeType { get; }

		/// <summary>
		/// Gets or sets the style of the bottom border (Default: not set).
		/// </summary>
		public CellBorderLineStyle BottomBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.BottomBorderStyle ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.BottomBorderStyle, value );
			}
		}

		/// <summary>
		/// The format data.
		/// </summary>
		public virtual WorksheetCellFormatData Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// Gets or sets the number format code (null: not set).
		/// </summary>
		public string FormatString
		{
			get { return (string)this.GetValue( CellFormatValue.FormatString ); }
			set { this.SetValue( CellFormatValue.FormatString, value ); }
		}

		/// <summary>
		/// True when the format sets no value.
		/// </summary>
		internal bool IsEmpty
		{
			get { return this.Element.IsEmpty; }
		}

		internal IWorksheetCellFormatProxyOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Gets or sets the style of the top border (Default: not set).
		/// </summary>
		public CellBorderLineStyle TopBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.TopBorderStyle ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.TopBorderStyle, value );
			}
		}

		/// <summary>
		/// The worksheet of the owner (null when the owner is in none).
		/// </summary>
		protected internal abstract Worksheet Worksheet { get; }

		#endregion // Properties

		#region Methods

		#region AfterSet

		/// <summary>
		/// Called after the element was changed: it goes (back) into the collection, where an equal element takes its
		/// place.
		/// </summary>
		public virtual void AfterSet( GenericCachedCollection<WorksheetCellFormatData> collection )
		{
			if ( collection != null )
				this.element = collection.FindExistingOrAdd( this.element );

			this.collection = collection;
		}

		#endregion // AfterSet

		#region BeforeSet

		/// <summary>
		/// Called before the element is changed: it leaves the collection, and when it is to be modified while others
		/// still use it (or it is the collection's default), this proxy goes on with a copy. Returns the collection
		/// the element belonged to.
		/// </summary>
		public virtual GenericCachedCollection<WorksheetCellFormatData> BeforeSet( bool willModifyElement )
		{
			GenericCachedCollection<WorksheetCellFormatData> oldCollection = this.collection;

			if ( oldCollection != null && this.element != null )
			{
				oldCollection.Release( this.element );

				if ( willModifyElement && ( this.element.ReferenceCount > 0 || this.element == oldCollection.DefaultElement ) )
					this.element = this.element.CloneInternal();
			}

			return oldCollection;
		}

		#endregion // BeforeSet

		#region CreateChangeInfos

		/// <summary>
		/// The change infos of the values of a proxy whose changes are of the action and need the permissions.
		/// </summary>
		internal static ChangeInfo[] CreateChangeInfos( ExcelChangeAction changeType, WorksheetPermissions permissionsRequired )
		{
			int count = WorksheetCellFormatData.GetValueIndex( CellFormatValue._EndValue );
			ChangeInfo[] changeInfos = new ChangeInfo[ count ];

			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
			{
				CellFormatValue formatValue = value;

				ChangeInfo.PopulateArray( changeInfos, WorksheetCellFormatData.GetValueIndex( formatValue ),
					new ChangeInfo<WorksheetCellFormatProxy, object>(
						formatValue.ToString(),
						changeType,
						proxy => proxy.GetValue( formatValue ),
						( proxy, newValue ) => proxy.SetValue( formatValue, newValue ),
						( proxy, newValue ) => proxy.SetValueCore( formatValue, newValue ),
						true,
						permissionsRequired ) );
			}

			return changeInfos;
		}

		#endregion // CreateChangeInfos

		#region GetValue

		internal object GetValue( CellFormatValue value )
		{
			return this.Element.GetValue( value );
		}

		#endregion // GetValue

		#region OnUnrooted

		/// <summary>
		/// Called when the owner leaves its workbook: the element is no longer used from the workbook's collection.
		/// </summary>
		internal void OnUnrooted()
		{
			if ( this.collection == null || this.element == null )
				return;

			this.collection.Release( this.element );
			this.collection = null;
		}

		#endregion // OnUnrooted

		#region SetFormatting

		/// <summary>
		/// Takes every value of the other format (reported to the owner as a change of all values).
		/// </summary>
		public void SetFormatting( IWorksheetCellFormat source )
		{
			CellFormatValue allValues = (CellFormatValue)( (int)CellFormatValue._EndValue - 1 );

			if ( this.owner != null )
				this.owner.OnCellFormatValueChanging( this, allValues );

			GenericCachedCollection<WorksheetCellFormatData> oldCollection = this.BeforeSet( true );
			this.element.SetFormatting( source );
			this.AfterSet( oldCollection );

			if ( this.owner != null )
				this.owner.OnCellFormatValueChanged( this, allValues, CellFormatValueChangedOptions.None );
		}

		#endregion // SetFormatting

		#region SetValue

		/// <summary>
		/// Sets a value of the format (through its change info when changes are tracked).
		/// </summary>
		internal void SetValue( CellFormatValue value, object newValue )
		{
			ChangeInfo[] changeInfos = this.ChangeInfos;

			if ( changeInfos == null )
				this.SetValueCore( value, newValue );
			else
				changeInfos[ WorksheetCellFormatData.GetValueIndex( value ) ].UpdateProperty( this, newValue );
		}

		private void SetValueCore( CellFormatValue value, object newValue )
		{
			if ( object.Equals( this.GetValue( value ), newValue ) )
				return;

			if ( this.owner != null )
				this.owner.OnCellFormatValueChanging( this, value );

			GenericCachedCollection<WorksheetCellFormatData> oldCollection = this.BeforeSet( true );
			this.element.SetValue( value, newValue );
			this.AfterSet( oldCollection );

			if ( this.owner != null )
				this.owner.OnCellFormatValueChanged( this, value, CellFormatValueChangedOptions.None );
		}

		#endregion // SetValue

		#endregion // Methods

		#region Interfaces

		object IChangeInfoContext.Source
		{
			get { return this.owner ?? (object)this; }
		}

		Workbook IWorkbookProvider.Workbook
		{
			get
			{
				Worksheet worksheet = this.Worksheet;
				if ( worksheet != null )
					return worksheet.Workbook;

				return this.element == null ? null : this.element.Workbook;
			}
		}

		#endregion // Interfaces
	}
}
