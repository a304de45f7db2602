using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Card area

		// The card area's height the user sized it to (variable height cards), or the number of
		// card rows it was sized to show (other card styles); 0 while it was not sized.
		private int cardAreaHeight;
		private int cardAreaRows;

		/// <summary>
		/// The height of the card area that shows the rows as cards: the fewer pixels that
		/// compressed or variable height cards need, else the height the user sized it to, or the
		/// height of the card rows it shows (one, until it is sized).
		/// </summary>
		internal int CardAreaHeight
		{
			get
			{
				int height;
				if ( this.ForceSingleColumnCompressedAndVariableCardView( out height ) )
					return height;

				UltraGridBand band = this.Band;
				if ( CardStyle.VariableHeight == band.CardSettings.StyleResolved && this.cardAreaHeight > 0 )
					return this.cardAreaHeight;

				return band.CalculateRequiredCardAreaHeight( Math.Max( 1, this.cardAreaRows ) );
			}
			set
			{
				UltraGridBand band = this.Band;
				if ( CardStyle.VariableHeight == band.CardSettings.StyleResolved )
					this.cardAreaHeight = Math.Max( band.CalculateRequiredCardAreaHeight( 1 ) - band.CardHeight, value );
				else
					this.cardAreaRows = Math.Min( band.GetTotalRowsInCardArea( value ), Math.Max( 1, this.VisibleRowCount ) );
			}
		}

		/// <summary>
		/// The element of the card area that shows the rows as cards; null when it is not shown.
		/// </summary>
		private CardAreaUIElement GetCardAreaElement( )
		{
			UltraGridLayout layout = this.Layout;
			UIElement mainElement = null != layout ? layout.UIElementInternal : null;
			return null != mainElement ? mainElement.GetDescendant( typeof( CardAreaUIElement ), this ) as CardAreaUIElement : null;
		}

		/// <summary>
		/// Whether the card area of the rows shows its horizontal scroll bar: the band scrolls its
		/// cards horizontally and not all of them are shown at once.
		/// </summary>
		internal bool IsCardAreaHorizontalScrollbarVisible
		{
			get
			{
				UltraGridBand band = this.Band;
				if ( null == band || band.CardAreaHorizontalScrollbarHeightResolved <= 0 )
					return false;

				CardAreaUIElement cardArea = this.GetCardAreaElement( );
				if ( null == cardArea )
					return false;

				return cardArea.FirstVisibleRowIndex > 0 || cardArea.TotalVisibleCards < this.VisibleRowCount;
			}
		}

		/// <summary>
		/// The height of the horizontal scroll bar of the rows' card area, 0 while it is not shown.
		/// </summary>
		internal int CardAreaHorizontalScrollbarHeightResolved
		{
			get { return this.IsCardAreaHorizontalScrollbarVisible ? this.Band.CardAreaHorizontalScrollbarHeightResolved : 0; }
		}

		/// <summary>
		/// The card shown beside (above, below, before or after) the card in the rows' card area.
		/// </summary>
		internal UltraGridRow GetRelatedVisibleCard( UltraGridRow row, NavigateType navType, bool includeNonActivateable )
		{
			CardAreaUIElement cardArea = this.GetCardAreaElement( );
			return null != cardArea ? cardArea.GetRelatedVisibleCard( row, navType, includeNonActivateable ) : null;
		}

		/// <summary>
		/// Scrolls the rows' card area so that it shows the card.
		/// </summary>
		internal void ScrollCardIntoView( UltraGridRow row, ColScrollRegion colScrollRegion )
		{
			this.ScrollCardIntoView( row );
		}

		/// <summary>
		/// Scrolls the rows' card area so that it shows the card.
		/// </summary>
		internal void ScrollCardIntoView( UltraGridRow row, RowScrollRegion rowScrollRegion )
		{
			this.ScrollCardIntoView( row );
		}

		private void ScrollCardIntoView( UltraGridRow row )
		{
			int rowIndex = null != row ? row.VisibleIndex : -1;
			if ( rowIndex < 0 )
				return;

			CardAreaUIElement cardArea = this.GetCardAreaElement( );
			if ( null == cardArea )
			{
				this.FirstVisibleCard = row;
				return;
			}

			int firstIndex = cardArea.FirstVisibleRowIndex;
			int shownCards = Math.Max( 1, cardArea.TotalVisibleCards );

			UltraGridRow firstCard = null;
			if ( rowIndex < firstIndex )
				firstCard = row;
			else if ( rowIndex >= firstIndex + shownCards )
				firstCard = this.GetRowAtVisibleIndex( rowIndex - shownCards + 1 );

			if ( null == firstCard )
				return;

			// The card area scrolls by columns of cards: scrolling forward starts at the column
			// after the one that holds the first card needed, so the card is in the last column.
			UltraGridRow columnStart = cardArea.GetFirstCardInColumnContainingRow( firstCard );
			if ( null != columnStart && columnStart != firstCard && firstCard != row && cardArea.FixedHeight )
			{
				UltraGridRow nextColumnStart = this.GetRowAtVisibleIndexOffset( columnStart, cardArea.TotalRowsInCardArea );
				if ( null != nextColumnStart )
					columnStart = nextColumnStart;
			}

			this.FirstVisibleCard = null != columnStart ? columnStart : firstCard;
			cardArea.RefreshFirstVisibleCard( );
		}

		#endregion // Card area
	}
}
