using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The filter of a column: its conditions, joined by And or Or. A row passes the filter when its cell meets all
	/// (And) or any (Or) of the conditions; a filter without conditions lets every row pass.
	/// </summary>
	[Serializable]
	public class ColumnFilter : SubObjectBase, ISerializable
	{
		#region Member variables

		private UltraGridColumn column;
		private FilterConditionsCollection filterConditions;
		private FilterLogicalOperator logicalOperator = FilterLogicalOperator.And;

		// The column a deserialized filter was saved for, until it is matched to a column of a band.
		internal SerializedColumnID serializedColumnId;

		// What the filter row's cell of the column holds while it is edited, before the filter is applied.
		internal object filterRowOperandValue;
		internal object filterRowOperatorValue;
		internal object filterRowOperatorEditorContext;
		internal bool filterOperandModifiedSinceLastApply;
		internal bool filterOperatorModifiedSinceLastApply;
		internal string displayTextOverride;

		#endregion // Member variables

		#region Constructors

		/// <summary>
		/// Creates the filter of the column.
		/// </summary>
		public ColumnFilter( UltraGridColumn column )
		{
			this.column = column;
		}

		/// <summary>
		/// Creates the filter from its serialized form; it is matched to its column by the column's saved ID.
		/// </summary>
		protected ColumnFilter( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "ColumnId":
						this.serializedColumnId = (SerializedColumnID)Utils.DeserializeProperty( entry, typeof( SerializedColumnID ), null );
						break;
					case "LogicalOperator":
						this.logicalOperator = (FilterLogicalOperator)Utils.DeserializeProperty( entry, typeof( FilterLogicalOperator ), this.logicalOperator );
						break;
					case "FilterConditions":
						this.filterConditions = (FilterConditionsCollection)Utils.DeserializeProperty( entry, typeof( FilterConditionsCollection ), null );
						break;
					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the filter's column ID, logical operator and conditions.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			SerializedColumnID columnId = null != this.column && null != this.column.Band
				? this.column.Band.GetSerializedColumnId( this.column )
				: this.serializedColumnId;

			if ( null != columnId )
				Utils.SerializeProperty( info, "ColumnId", columnId );

			Utils.SerializeProperty( info, "LogicalOperator", this.logicalOperator );

			if ( this.HasFilterConditions )
				Utils.SerializeProperty( info, "FilterConditions", this.filterConditions );

			this.SerializeTag( info );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The column the filter is for.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The filter's conditions.
		/// </summary>
		public FilterConditionsCollection FilterConditions
		{
			get
			{
				if ( null == this.filterConditions )
				{
					this.filterConditions = new FilterConditionsCollection( this );
					this.filterConditions.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.filterConditions;
			}
		}

		/// <summary>
		/// Whether the filter has any condition.
		/// </summary>
		[Browsable( false )]
		public bool HasFilterConditions
		{
			get { return null != this.filterConditions && this.filterConditions.Count > 0; }
		}

		/// <summary>
		/// Whether a row must meet all of the conditions (And) or any of them (Or).
		/// </summary>
		public FilterLogicalOperator LogicalOperator
		{
			get { return this.logicalOperator; }
			set
			{
				if ( value != this.logicalOperator )
				{
					this.logicalOperator = value;
					this.NotifyPropChange( PropertyIds.LogicalOperator );
				}
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Removes all conditions.
		/// </summary>
		public void ClearFilterConditions( )
		{
			if ( null != this.filterConditions )
				this.filterConditions.Clear( );
		}

		/// <summary>
		/// Whether the row passes the filter.
		/// </summary>
		public bool DoesRowPassFilters( UltraGridRow row )
		{
			if ( !this.HasFilterConditions )
				return true;

			bool isAnd = FilterLogicalOperator.And == this.logicalOperator;

			for ( int i = 0; i < this.filterConditions.Count; i++ )
			{
				bool meets = this.filterConditions[i].MeetsCriteria( row );

				if ( isAnd && !meets )
					return false;

				if ( !isAnd && meets )
					return true;
			}

			return isAnd;
		}

		/// <summary>
		/// A copy of the filter, of the same column.
		/// </summary>
		public ColumnFilter Clone( )
		{
			ColumnFilter clone = new ColumnFilter( this.column );
			clone.InitializeFrom( this );
			return clone;
		}

		/// <summary>
		/// Takes the logical operator and a copy of the conditions of the other filter.
		/// </summary>
		internal void InitializeFrom( ColumnFilter source )
		{
			this.logicalOperator = source.logicalOperator;

			if ( source.HasFilterConditions )
				this.FilterConditions.InitializeFrom( source.filterConditions );
			else
				this.ClearFilterConditions( );

			this.NotifyPropChange( PropertyIds.FilterConditions );
		}

		/// <summary>
		/// Whether the filter of another band (a filter loaded with a layout) was saved for this filter's column.
		/// </summary>
		internal bool CanInitializeFrom( ColumnFilter source )
		{
			if ( null == this.column || null == source )
				return false;

			if ( null != source.serializedColumnId )
				return null != this.column.Band && this.column == this.column.Band.GetMatchingColumn( source.serializedColumnId );

			return null != source.column && source.column.Key == this.column.Key;
		}

		/// <summary>
		/// Whether the other filter has the same logical operator and equal conditions.
		/// </summary>
		internal bool InternalEquals( ColumnFilter other )
		{
			if ( null == other || other.logicalOperator != this.logicalOperator )
				return false;

			int count = this.HasFilterConditions ? this.filterConditions.Count : 0;
			int otherCount = other.HasFilterConditions ? other.filterConditions.Count : 0;
			if ( count != otherCount )
				return false;

			for ( int i = 0; i < count; i++ )
			{
				if ( !this.filterConditions[i].InternalEquals( other.filterConditions[i] ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Forgets what the filter row's cell held while it was edited.
		/// </summary>
		internal void ClearEditModeInfo( )
		{
			this.filterRowOperandValue = null;
			this.filterRowOperatorValue = null;
			this.filterRowOperatorEditorContext = null;
			this.filterOperandModifiedSinceLastApply = false;
			this.filterOperatorModifiedSinceLastApply = false;
		}

		/// <summary>
		/// Whether the filter has conditions to save.
		/// </summary>
		public override bool ShouldSerialize( )
		{
			return this.HasFilterConditions || base.ShouldSerialize( );
		}

		/// <summary>
		/// Removes all conditions and sets the logical operator back to And.
		/// </summary>
		public override void Reset( )
		{
			this.ClearFilterConditions( );
			this.LogicalOperator = FilterLogicalOperator.And;
		}

		#endregion // Methods
	}
}
