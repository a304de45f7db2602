using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Fields

		private bool currentAddRowModifiedByUser;
		private Dictionary<UltraGridColumn, object> addRowDefaultCellValues;

		#endregion // Fields

		#region Template add row

		/// <summary>
		/// Whether the band's AllowAddNew gives the rows a template add row (the group-by rows
		/// have none).
		/// </summary>
		private bool IsTemplateAddRowAllowed
		{
			get
			{
				if ( null == this.band || this.IsGroupByRows || null == this.Layout )
					return false;

				switch ( this.band.AllowAddNewResolved )
				{
					case AllowAddNew.TemplateOnTop:
					case AllowAddNew.TemplateOnBottom:
					case AllowAddNew.TemplateOnTopWithTabRepeat:
					case AllowAddNew.FixedAddRowOnTop:
					case AllowAddNew.FixedAddRowOnBottom:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Where the band's AllowAddNew puts the template add row among the rows: on top or at the
		/// bottom, fixed there when the rows support fixed rows; None when there is none.
		/// </summary>
		internal TemplateAddRowLocation TemplateRowLocationDefault
		{
			get
			{
				if ( ! this.IsTemplateAddRowAllowed )
					return TemplateAddRowLocation.None;

				switch ( this.band.AllowAddNewResolved )
				{
					case AllowAddNew.TemplateOnBottom:
						return TemplateAddRowLocation.Bottom;
					case AllowAddNew.FixedAddRowOnTop:
						return this.SupportsFixedRows ? TemplateAddRowLocation.Fixed : TemplateAddRowLocation.Top;
					case AllowAddNew.FixedAddRowOnBottom:
						return this.SupportsFixedRows ? TemplateAddRowLocation.BelowParentRowsFixed : TemplateAddRowLocation.Bottom;
					default:
						return TemplateAddRowLocation.Top;
				}
			}
		}

		/// <summary>
		/// Where the template add row shows: its default location while it is visible, None while
		/// an add row made from it and not yet modified stands in its place.
		/// </summary>
		internal TemplateAddRowLocation TemplateRowLocationResolved
		{
			get { return this.IsTemplateAddRowVisible ? this.TemplateRowLocationDefault : TemplateAddRowLocation.None; }
		}

		/// <summary>
		/// The template add row of the rows, made when first asked for; null when the band has
		/// no template add row.
		/// </summary>
		internal UltraGridRow TemplateAddRow
		{
			get
			{
				if ( null == this.templateAddRow && this.IsTemplateAddRowAllowed )
				{
					this.templateAddRow = this.AllocateNewRow( );
					this.FireInitializeTemplateAddRow( );
				}

				return this.templateAddRow;
			}
		}

		/// <summary>
		/// The template add row, if it has been made.
		/// </summary>
		internal UltraGridRow TemplateAddRowInternal
		{
			get { return this.templateAddRow; }
		}

		/// <summary>
		/// Whether the template add row shows: the band has one, and no add row that the user
		/// has not yet modified stands in its place.
		/// </summary>
		internal bool IsTemplateAddRowVisible
		{
			get
			{
				return this.IsTemplateAddRowAllowed
					&& ( null == this.currentAddRow || this.currentAddRowModifiedByUser );
			}
		}

		/// <summary>
		/// The row added from the template add row, until it is committed or cancelled.
		/// </summary>
		internal UltraGridRow CurrentAddRow
		{
			get { return this.currentAddRow; }
			set
			{
				if ( value == this.currentAddRow )
					return;

				this.currentAddRow = value;
				this.currentAddRowModifiedByUser = false;
				this.OnTemplateAddRowVisibleStateChanged( );
			}
		}

		/// <summary>
		/// Whether the user has modified a value of the current add row.
		/// </summary>
		internal bool CurrentAddRowModifiedByUser
		{
			get { return this.currentAddRowModifiedByUser; }
			set
			{
				if ( value == this.currentAddRowModifiedByUser )
					return;

				this.currentAddRowModifiedByUser = value;
				this.OnTemplateAddRowVisibleStateChanged( );
			}
		}

		/// <summary>
		/// The values the template add row holds for its columns, copied to the row added from it.
		/// </summary>
		internal Dictionary<UltraGridColumn, object> AddRowDefaultCellValues
		{
			get
			{
				if ( null == this.addRowDefaultCellValues )
					this.addRowDefaultCellValues = new Dictionary<UltraGridColumn, object>( );

				return this.addRowDefaultCellValues;
			}
		}

		#endregion // Template add row
	}
}
