using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where a column or a group is placed in the row layout: its origin and span in the grid bag, its label's
	/// position and span, its preferred and minimum cell and label sizes, its weights and its parent group. An origin
	/// or span of -1 is resolved by the layout (the cached resolved values).
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class RowLayoutColumnInfo : SubObjectBase, ISerializable, ILayoutItem, IGridBagConstraint
	{
		#region Member variables

		private UltraGridColumn column;
		private UltraGridGroup group;

		private int originX = -1;
		private int originY = -1;
		private int spanX = -1;
		private int spanY = -1;
		private LabelPosition labelPosition = LabelPosition.Default;
		private int labelSpan = -1;
		private Size preferredCellSize = Size.Empty;
		private Size preferredLabelSize = Size.Empty;
		private Size minimumCellSize = Size.Empty;
		private Size minimumLabelSize = Size.Empty;
		private float weightX;
		private float weightY;
		private Insets labelInsets = new Insets( 0, 0, 0, 0 );
		private UltraGridGroup parentGroup;
		private string parentGroupKey;
		private int parentGroupIndex = -1;

		// Set by the band's row layout when it lays the items out.
		internal int cachedOriginXResolved;
		internal int cachedOriginYResolved;
		internal int cachedSpanXResolved = 1;
		internal int cachedSpanYResolved = 1;
		internal bool shouldPositionCellElement = true;
		internal bool shouldPositionLabelElement = true;
		private Rectangle cachedItemRectHeader;
		private Rectangle cachedItemRectCell;
		private Rectangle cachedHeaderRect;

		#endregion // Member variables

		#region Constructors

		/// <summary>
		/// Creates the layout info of the column.
		/// </summary>
		public RowLayoutColumnInfo( UltraGridColumn column )
		{
			this.column = column;
		}

		/// <summary>
		/// Creates the layout info of the group.
		/// </summary>
		public RowLayoutColumnInfo( UltraGridGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// Creates the layout info from its serialized form; the parent group is found by key or index when the band
		/// is initialized.
		/// </summary>
		protected RowLayoutColumnInfo( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "OriginX": this.originX = (int)Utils.DeserializeProperty( entry, typeof( int ), this.originX ); break;
					case "OriginY": this.originY = (int)Utils.DeserializeProperty( entry, typeof( int ), this.originY ); break;
					case "SpanX": this.spanX = (int)Utils.DeserializeProperty( entry, typeof( int ), this.spanX ); break;
					case "SpanY": this.spanY = (int)Utils.DeserializeProperty( entry, typeof( int ), this.spanY ); break;
					case "LabelPosition": this.labelPosition = (LabelPosition)Utils.DeserializeProperty( entry, typeof( LabelPosition ), this.labelPosition ); break;
					case "LabelSpan": this.labelSpan = (int)Utils.DeserializeProperty( entry, typeof( int ), this.labelSpan ); break;
					case "PreferredCellSize": this.preferredCellSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.preferredCellSize ); break;
					case "PreferredLabelSize": this.preferredLabelSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.preferredLabelSize ); break;
					case "MinimumCellSize": this.minimumCellSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.minimumCellSize ); break;
					case "MinimumLabelSize": this.minimumLabelSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.minimumLabelSize ); break;
					case "WeightX": this.weightX = (float)Utils.DeserializeProperty( entry, typeof( float ), this.weightX ); break;
					case "WeightY": this.weightY = (float)Utils.DeserializeProperty( entry, typeof( float ), this.weightY ); break;
					case "ParentGroupKey": this.parentGroupKey = (string)Utils.DeserializeProperty( entry, typeof( string ), null ); break;
					case "ParentGroupIndex": this.parentGroupIndex = (int)Utils.DeserializeProperty( entry, typeof( int ), this.parentGroupIndex ); break;
					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the layout info, naming the parent group by key and index.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "OriginX", this.originX );
			Utils.SerializeProperty( info, "OriginY", this.originY );
			Utils.SerializeProperty( info, "SpanX", this.spanX );
			Utils.SerializeProperty( info, "SpanY", this.spanY );
			Utils.SerializeProperty( info, "LabelPosition", this.labelPosition );
			Utils.SerializeProperty( info, "LabelSpan", this.labelSpan );
			Utils.SerializeProperty( info, "PreferredCellSize", this.preferredCellSize );
			Utils.SerializeProperty( info, "PreferredLabelSize", this.preferredLabelSize );
			Utils.SerializeProperty( info, "MinimumCellSize", this.minimumCellSize );
			Utils.SerializeProperty( info, "MinimumLabelSize", this.minimumLabelSize );
			Utils.SerializeProperty( info, "WeightX", this.weightX );
			Utils.SerializeProperty( info, "WeightY", this.weightY );

			if ( null != this.parentGroup )
			{
				Utils.SerializeProperty( info, "ParentGroupKey", this.parentGroup.Key );
				Utils.SerializeProperty( info, "ParentGroupIndex", this.parentGroup.Index );
			}

			this.SerializeTag( info );
		}

		internal void InitColumn( UltraGridColumn column )
		{
			this.column = column;
		}

		#endregion // Constructors

		#region Owner

		/// <summary>
		/// The column laid out, null for a group's info.
		/// </summary>
		[Browsable( false )]
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The group laid out, null for a column's info.
		/// </summary>
		[Browsable( false )]
		public UltraGridGroup Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// Whether the info is a column's or a group's.
		/// </summary>
		internal RowLayoutColumnInfoContext ContextType
		{
			get { return null != this.group ? RowLayoutColumnInfoContext.Group : RowLayoutColumnInfoContext.Column; }
		}

		private UltraGridBand Band
		{
			get { return null != this.column ? this.column.Band : ( null != this.group ? this.group.Band : null ); }
		}

		#endregion // Owner

		#region Origin and span

		private void SetValue( ref int field, int value, PropertyIds propId )
		{
			if ( value != field )
			{
				field = value;
				this.NotifyPropChange( propId );
			}
		}

		/// <summary>The column of the grid bag the item starts at; -1 places it after the item before it.</summary>
		public int OriginX
		{
			get { return this.originX; }
			set { this.SetValue( ref this.originX, value, PropertyIds.OriginX ); }
		}

		/// <summary>The row of the grid bag the item starts at; -1 places it below the item before it.</summary>
		public int OriginY
		{
			get { return this.originY; }
			set { this.SetValue( ref this.originY, value, PropertyIds.OriginY ); }
		}

		/// <summary>The number of grid bag columns the item spans; -1 takes the layout's default.</summary>
		public int SpanX
		{
			get { return this.spanX; }
			set { this.SetValue( ref this.spanX, value, PropertyIds.SpanX ); }
		}

		/// <summary>The number of grid bag rows the item spans; -1 takes the layout's default.</summary>
		public int SpanY
		{
			get { return this.spanY; }
			set { this.SetValue( ref this.spanY, value, PropertyIds.SpanY ); }
		}

		internal int OriginXResolved
		{
			get { return this.cachedOriginXResolved; }
		}

		internal int OriginYResolved
		{
			get { return this.cachedOriginYResolved; }
		}

		internal int SpanXResolved
		{
			get { return this.cachedSpanXResolved; }
		}

		internal int SpanYResolved
		{
			get { return this.cachedSpanYResolved; }
		}

		/// <summary>
		/// Sets the origin and span at once.
		/// </summary>
		public void Initialize( int originX, int originY, int spanX, int spanY )
		{
			this.originX = originX;
			this.originY = originY;
			this.spanX = spanX;
			this.spanY = spanY;
			this.NotifyPropChange( PropertyIds.RowLayoutColumnInfo );
		}

		#endregion // Origin and span

		#region Label

		/// <summary>Where the item's label (its header) is placed beside its cell.</summary>
		public LabelPosition LabelPosition
		{
			get { return this.labelPosition; }
			set
			{
				if ( value != this.labelPosition )
				{
					this.labelPosition = value;
					this.NotifyPropChange( PropertyIds.LabelPosition );
				}
			}
		}

		/// <summary>The label position; the default places the label above the cell.</summary>
		internal LabelPosition LabelPositionResolved
		{
			get { return LabelPosition.Default == this.labelPosition ? LabelPosition.Top : this.labelPosition; }
		}

		/// <summary>The number of grid bag rows or columns the label spans; -1 takes the default.</summary>
		public int LabelSpan
		{
			get { return this.labelSpan; }
			set { this.SetValue( ref this.labelSpan, value, PropertyIds.LabelSpan ); }
		}

		/// <summary>
		/// The grid bag rows (label above or below) or columns (label left or right) the label takes of the item's
		/// span: the label span when the cell keeps room beside it, else one.
		/// </summary>
		internal int LabelSpanResolved
		{
			get
			{
				LabelPosition position = this.LabelPositionResolved;
				int span = LabelPosition.Left == position || LabelPosition.Right == position ? this.SpanXResolved : this.SpanYResolved;
				return this.labelSpan > 0 && this.labelSpan < span ? this.labelSpan : 1;
			}
		}

		/// <summary>The insets around the label.</summary>
		public Insets LabelInsets
		{
			get { return this.labelInsets; }
		}

		internal bool ShouldPositionCellElement
		{
			get { return this.shouldPositionCellElement; }
		}

		internal bool ShouldPositionLabelElement
		{
			get { return this.shouldPositionLabelElement; }
		}

		/// <summary>
		/// How the label may be sized with the mouse: the band's override, else the layout's.
		/// </summary>
		internal RowLayoutSizing AllowLabelSizingResolved
		{
			get
			{
				UltraGridBand band = this.Band;
				if ( null == band )
					return RowLayoutSizing.Both;

				if ( band.HasOverride )
					return band.Override.AllowRowLayoutLabelSizing;

				return band.Layout.HasOverride ? band.Layout.Override.AllowRowLayoutLabelSizing : RowLayoutSizing.Both;
			}
		}

		#endregion // Label

		#region Sizes and weights

		/// <summary>The preferred size of the cell; an empty size takes the column's size.</summary>
		public Size PreferredCellSize
		{
			get { return this.preferredCellSize; }
			set
			{
				if ( value != this.preferredCellSize )
				{
					this.preferredCellSize = value;
					this.NotifyPropChange( PropertyIds.PreferredCellSize );
				}
			}
		}

		/// <summary>The preferred size of the label; an empty size takes the header's size.</summary>
		public Size PreferredLabelSize
		{
			get { return this.preferredLabelSize; }
			set
			{
				if ( value != this.preferredLabelSize )
				{
					this.preferredLabelSize = value;
					this.NotifyPropChange( PropertyIds.PreferredLabelSize );
				}
			}
		}

		/// <summary>The minimum size of the cell.</summary>
		public Size MinimumCellSize
		{
			get { return this.minimumCellSize; }
			set { this.minimumCellSize = value; }
		}

		/// <summary>The minimum size of the label.</summary>
		public Size MinimumLabelSize
		{
			get { return this.minimumLabelSize; }
			set { this.minimumLabelSize = value; }
		}

		/// <summary>The share of extra width the item takes.</summary>
		public float WeightX
		{
			get { return this.weightX; }
			set
			{
				if ( value != this.weightX )
				{
					this.weightX = value;
					this.NotifyPropChange( PropertyIds.WeightX );
				}
			}
		}

		/// <summary>The share of extra height the item takes.</summary>
		public float WeightY
		{
			get { return this.weightY; }
			set
			{
				if ( value != this.weightY )
				{
					this.weightY = value;
					this.NotifyPropChange( PropertyIds.WeightY );
				}
			}
		}

		/// <summary>The default X weight of the item; the group layout resets it before it fills its managers.</summary>
		internal float WeightXDefault { get; set; }

		#endregion // Sizes and weights

		#region Parent group

		/// <summary>The group the item is placed in, null for the band's top level.</summary>
		public UltraGridGroup ParentGroup
		{
			get { return this.parentGroup; }
			set
			{
				if ( value != this.parentGroup )
				{
					this.parentGroup = value;
					this.parentGroupKey = null != value ? value.Key : null;
					this.parentGroupIndex = null != value ? value.Index : -1;
					this.NotifyPropChange( PropertyIds.ParentGroup );
				}
			}
		}

		/// <summary>The key of the parent group the info was saved with.</summary>
		internal string ParentGroupKey
		{
			get { return this.parentGroupKey; }
		}

		/// <summary>The index of the parent group the info was saved with.</summary>
		internal int ParentGroupIndex
		{
			get { return this.parentGroupIndex; }
		}

		#endregion // Parent group

		#region Cached rectangles

		/// <summary>The rectangle of the item's header, set when the layout is laid out.</summary>
		internal Rectangle CachedItemRectHeader
		{
			get { return this.cachedItemRectHeader; }
			set { this.cachedItemRectHeader = value; }
		}

		/// <summary>The rectangle of the item's cell, set when the layout is laid out.</summary>
		internal Rectangle CachedItemRectCell
		{
			get { return this.cachedItemRectCell; }
			set { this.cachedItemRectCell = value; }
		}

		/// <summary>The rectangle of the header in the header area, set when the layout is laid out.</summary>
		internal Rectangle CachedHeaderRect
		{
			get { return this.cachedHeaderRect; }
			set { this.cachedHeaderRect = value; }
		}

		#endregion // Cached rectangles

		#region Copy, Reset

		/// <summary>
		/// Takes the settings of the other info.
		/// </summary>
		public void InitializeFrom( RowLayoutColumnInfo source )
		{
			this.originX = source.originX;
			this.originY = source.originY;
			this.spanX = source.spanX;
			this.spanY = source.spanY;
			this.labelPosition = source.labelPosition;
			this.labelSpan = source.labelSpan;
			this.preferredCellSize = source.preferredCellSize;
			this.preferredLabelSize = source.preferredLabelSize;
			this.minimumCellSize = source.minimumCellSize;
			this.minimumLabelSize = source.minimumLabelSize;
			this.weightX = source.weightX;
			this.weightY = source.weightY;
			this.parentGroup = source.parentGroup;
			this.parentGroupKey = source.parentGroupKey;
			this.parentGroupIndex = source.parentGroupIndex;
			this.NotifyPropChange( PropertyIds.RowLayoutColumnInfo );
		}

		internal virtual RowLayoutColumnInfo Clone( )
		{
			RowLayoutColumnInfo clone = null != this.column ? new RowLayoutColumnInfo( this.column ) : new RowLayoutColumnInfo( this.group );
			clone.InitializeFrom( this );
			return clone;
		}

		/// <summary>
		/// Whether any setting differs from its default.
		/// </summary>
		public override bool ShouldSerialize( )
		{
			return this.originX != -1 || this.originY != -1 || this.spanX != -1 || this.spanY != -1
				|| LabelPosition.Default != this.labelPosition || this.labelSpan != -1
				|| !this.preferredCellSize.IsEmpty || !this.preferredLabelSize.IsEmpty
				|| !this.minimumCellSize.IsEmpty || !this.minimumLabelSize.IsEmpty
				|| 0f != this.weightX || 0f != this.weightY || null != this.parentGroup
				|| base.ShouldSerialize( );
		}

		/// <summary>
		/// Sets every setting back to its default.
		/// </summary>
		public override void Reset( )
		{
			this.originX = this.originY = this.spanX = this.spanY = this.labelSpan = -1;
			this.labelPosition = LabelPosition.Default;
			this.preferredCellSize = this.preferredLabelSize = this.minimumCellSize = this.minimumLabelSize = Size.Empty;
			this.weightX = this.weightY = 0f;
			this.parentGroup = null;
			this.parentGroupKey = null;
			this.parentGroupIndex = -1;
			this.NotifyPropChange( PropertyIds.RowLayoutColumnInfo );
		}

		#endregion // Copy, Reset

		#region Layout items

		/// <summary>
		/// The layout info of the layout item (a column, a header or a group).
		/// </summary>
		internal static RowLayoutColumnInfo GetRowLayoutColumnInfo( ILayoutItem layoutItem )
		{
			return UltraGridBand.GetRowLayoutColumnInfo( layoutItem );
		}

		/// <summary>
		/// The header of the layout item's column or group.
		/// </summary>
		internal static HeaderBase GetHeaderFromLayoutItem( ILayoutItem layoutItem )
		{
			return GridUtils.GetHeaderFromLayoutItem( layoutItem );
		}

		/// <summary>
		/// The column of the layout item, null when it is not a column's.
		/// </summary>
		internal static UltraGridColumn GetColumnFromLayoutItem( ILayoutItem layoutItem )
		{
			return GridUtils.GetColumnFromLayoutItem( layoutItem );
		}

		/// <summary>
		/// The insets of the column's cell in the row layout.
		/// </summary>
		internal static Insets GetItemInsetsHelper( UltraGridColumn column )
		{
			return ( (IGridBagConstraint)column.RowLayoutColumnInfo ).Insets;
		}

		#endregion // Layout items

		#region ILayoutItem, IGridBagConstraint

		Size ILayoutItem.MinimumSize
		{
			get { return this.minimumCellSize; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return this.preferredCellSize; }
		}

		bool ILayoutItem.IsVisible
		{
			get { return null != this.column ? !this.column.Hidden : null != this.group && !this.group.Hidden; }
		}

		AnchorType IGridBagConstraint.Anchor
		{
			get { return AnchorType.Center; }
		}

		FillType IGridBagConstraint.Fill
		{
			get { return FillType.Both; }
		}

		Insets IGridBagConstraint.Insets
		{
			get { return new Insets( 0, 0, 0, 0 ); }
		}

		int IGridBagConstraint.OriginX
		{
			get { return this.originX; }
		}

		int IGridBagConstraint.OriginY
		{
			get { return this.originY; }
		}

		int IGridBagConstraint.SpanX
		{
			get { return this.spanX; }
		}

		int IGridBagConstraint.SpanY
		{
			get { return this.spanY; }
		}

		float IGridBagConstraint.WeightX
		{
			get { return this.weightX; }
		}

		float IGridBagConstraint.WeightY
		{
			get { return this.weightY; }
		}

		#endregion // ILayoutItem, IGridBagConstraint
	}
}
