using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region GetRelatedVisibleColumn

		/// <summary>
		/// The visible column of the column's band that stands in the relation to this one: the
		/// band's first or last visible column, or the one after or before this column. Null when
		/// there is none.
		/// </summary>
		public UltraGridColumn GetRelatedVisibleColumn( VisibleRelation relation )
		{
			if ( null == this.band )
				return null;

			switch ( relation )
			{
				case VisibleRelation.First:
					return this.band.GetRelatedVisibleCol( this, NavigateType.First, true );
				case VisibleRelation.Last:
					return this.band.GetRelatedVisibleCol( this, NavigateType.Last, true );
				case VisibleRelation.Next:
					return this.band.GetRelatedVisibleCol( this, NavigateType.Next, true );
				case VisibleRelation.Previous:
					return this.band.GetRelatedVisibleCol( this, NavigateType.Prev, true );
			}

			return null;
		}

		#endregion // GetRelatedVisibleColumn
	}
}
