using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		private RowLayoutLabelStyle rowLayoutLabelStyle;

		#region RowLayoutLabelStyle

		/// <summary>
		/// Whether the row layout shows the column labels in a header area of their own or with
		/// the cells of each row.
		/// </summary>
		public RowLayoutLabelStyle RowLayoutLabelStyle
		{
			get { return this.rowLayoutLabelStyle; }
			set
			{
				if ( this.rowLayoutLabelStyle != value )
				{
					if ( !Enum.IsDefined( typeof( RowLayoutLabelStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "RowLayoutLabelStyle", (int)value, typeof( RowLayoutLabelStyle ) );

					this.rowLayoutLabelStyle = value;
					this.DirtyRowLayoutCachedInfo( );
					this.NotifyPropChange( PropertyIds.RowLayoutLabelStyle );
				}
			}
		}

		/// <summary>
		/// Resets RowLayoutLabelStyle to its default value, Separate.
		/// </summary>
		public void ResetRowLayoutLabelStyle( )
		{
			this.RowLayoutLabelStyle = RowLayoutLabelStyle.Separate;
		}

		/// <summary>
		/// Used by property browser to determine if RowLayoutLabelStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeRowLayoutLabelStyle( )
		{
			return RowLayoutLabelStyle.Separate != this.rowLayoutLabelStyle;
		}

		#endregion // RowLayoutLabelStyle

		#region RowLayoutLabelPosition

		/// <summary>
		/// Where the row layout puts a column's label beside its cell, unless the column's own
		/// row layout info sets it.
		/// </summary>
		public LabelPosition RowLayoutLabelPosition
		{
			get { return this.rowLayoutLabelPosition; }
			set
			{
				if ( this.rowLayoutLabelPosition != value )
				{
					if ( !Enum.IsDefined( typeof( LabelPosition ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "RowLayoutLabelPosition", (int)value, typeof( LabelPosition ) );

					this.rowLayoutLabelPosition = value;
					this.DirtyRowLayoutCachedInfo( );
					this.NotifyPropChange( PropertyIds.RowLayoutLabelPosition );
				}
			}
		}

		/// <summary>
		/// Resets RowLayoutLabelPosition to its default value.
		/// </summary>
		public void ResetRowLayoutLabelPosition( )
		{
			this.RowLayoutLabelPosition = LabelPosition.Default;
		}

		/// <summary>
		/// Used by property browser to determine if RowLayoutLabelPosition should be persisted.
		/// </summary>
		protected bool ShouldSerializeRowLayoutLabelPosition( )
		{
			return LabelPosition.Default != this.rowLayoutLabelPosition;
		}

		#endregion // RowLayoutLabelPosition

		#region AreColumnHeadersInSeparateLayoutArea

		/// <summary>
		/// Whether the band's row layout puts the column labels in a layout area of their own (the
		/// header area, or a card's label area) rather than with the cells.
		/// </summary>
		internal bool AreColumnHeadersInSeparateLayoutArea
		{
			get
			{
				return this.UseRowLayoutResolved
					&& RowLayoutLabelStyle.Separate == this.rowLayoutLabelStyle;
			}
		}

		#endregion // AreColumnHeadersInSeparateLayoutArea

		#region ColHeadersVisibleInSeparateAreaResolved

		/// <summary>
		/// Whether the band shows its column headers in the band's header area: they are visible,
		/// the band is not in card view, and a row layout keeps its labels separate.
		/// </summary>
		internal bool ColHeadersVisibleInSeparateAreaResolved
		{
			get
			{
				return this.colHeadersVisible && !this.cardView
					&& ( !this.UseRowLayoutResolved || this.AreColumnHeadersInSeparateLayoutArea );
			}
		}

		/// <summary>
		/// Whether the band shows its group headers in the band's header area: they are visible,
		/// the band is not in card view, and a row layout keeps its labels separate.
		/// </summary>
		internal bool GroupHeadersVisibleInSeparateAreaResolved
		{
			get
			{
				return this.groupHeadersVisible && !this.cardView
					&& ( !this.UseRowLayoutResolved || this.AreColumnHeadersInSeparateLayoutArea );
			}
		}

		#endregion // ColHeadersVisibleInSeparateAreaResolved
	}
}
