using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The column as an item of the row layout (its cell's place, sizes and weights come from its row layout info),
	/// as the editor's type and as the owner of the layout's value lists.
	/// </summary>
	public partial class UltraGridColumn
	{
		private RowLayoutColumnInfo rowLayoutColumnInfo;

		#region RowLayoutColumnInfo

		/// <summary>
		/// Where the column is placed in the row layout, created when first asked for.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public RowLayoutColumnInfo RowLayoutColumnInfo
		{
			get
			{
				if ( null == this.rowLayoutColumnInfo )
				{
					this.rowLayoutColumnInfo = new RowLayoutColumnInfo( this );
					this.rowLayoutColumnInfo.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.rowLayoutColumnInfo;
			}
		}

		/// <summary>
		/// Whether the column's row layout info has settings to save.
		/// </summary>
		protected bool ShouldSerializeRowLayoutColumnInfo( )
		{
			return null != this.rowLayoutColumnInfo && this.rowLayoutColumnInfo.ShouldSerialize( );
		}

		/// <summary>
		/// Sets the column's row layout info back to its defaults.
		/// </summary>
		public void ResetRowLayoutColumnInfo( )
		{
			if ( null != this.rowLayoutColumnInfo )
				this.rowLayoutColumnInfo.Reset( );
		}

		#endregion // RowLayoutColumnInfo

		#region ILayoutItem, IGridBagConstraint

		Size ILayoutItem.MinimumSize
		{
			get { return this.MinimumSize; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return this.PreferredSize; }
		}

		bool ILayoutItem.IsVisible
		{
			get { return !this.Hidden; }
		}

		AnchorType IGridBagConstraint.Anchor
		{
			get { return ( (IGridBagConstraint)this.RowLayoutColumnInfo ).Anchor; }
		}

		FillType IGridBagConstraint.Fill
		{
			get { return ( (IGridBagConstraint)this.RowLayoutColumnInfo ).Fill; }
		}

		Insets IGridBagConstraint.Insets
		{
			get { return ( (IGridBagConstraint)this.RowLayoutColumnInfo ).Insets; }
		}

		int IGridBagConstraint.OriginX
		{
			get { return this.RowLayoutColumnInfo.OriginX; }
		}

		int IGridBagConstraint.OriginY
		{
			get { return this.RowLayoutColumnInfo.OriginY; }
		}

		int IGridBagConstraint.SpanX
		{
			get { return this.RowLayoutColumnInfo.SpanX; }
		}

		int IGridBagConstraint.SpanY
		{
			get { return this.RowLayoutColumnInfo.SpanY; }
		}

		float IGridBagConstraint.WeightX
		{
			get { return this.RowLayoutColumnInfo.WeightX; }
		}

		float IGridBagConstraint.WeightY
		{
			get { return this.RowLayoutColumnInfo.WeightY; }
		}

		int IProvideRowLayoutColumnInfo.MinWidth
		{
			get { return this.RowLayoutColumnInfo.MinimumCellSize.Width; }
		}

		#endregion // ILayoutItem, IGridBagConstraint

		#region IEditType, IValueListsCollectionProvider

		System.Type IEditType.EditType
		{
			get { return this.DataType; }
		}

		Control IValueListsCollectionProvider.Control
		{
			get { return null != this.Layout ? this.Layout.Grid : null; }
		}

		ValueListsCollection IValueListsCollectionProvider.ValueLists
		{
			get { return null != this.Layout ? this.Layout.ValueLists : null; }
		}

		#endregion // IEditType, IValueListsCollectionProvider
	}
}
