using System;
using Infragistics.Win;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Represents the scrollable region of a card area that holds the cards.
	/// </summary>
	public class CardAreaScrollRegionUIElement : UIElement
	{
		/// <summary>
		/// Creates a new instance of this UIElement class
		/// </summary>
		/// <param name="parent">The parent element</param>
		public CardAreaScrollRegionUIElement(UIElement parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Helper method that sets the origin and delegates to the RowColRegionIntersectionUIElement's
		/// static method that extracts a resolved RowUIElementBase or provides access to the factory methods
		/// to create them when necessary.
		/// </summary>
		/// <param name="elements">A cached UIElement collection if it could be extracted.</param>
		/// <param name="row">The row that will be associated with the resolved ui element</param>
		/// <returns>The extracted or newly created RowUIElementBase.</returns>
		private RowUIElementBase ExtractRowElementHelper(UIElementsCollection elements, UltraGridRow row)
		{
			// Reuses a matching element from the previous child collection when one exists, so
			// layout passes do not allocate a new row element each time.
			UIElement element = RowColRegionIntersectionUIElement.ExtractRowElement(this, elements, row);

			RowUIElementBase rowUIElementBase = element as RowUIElementBase;

			// The extracted element may be missing or of another type; in either case the row
			// builds its own element.
			if (rowUIElementBase == null)
			{
				element = row.CreateRowUIElement(this);
				rowUIElementBase = element as RowUIElementBase;
			}

			// Runs on both reused and new elements so each one is bound to the row it now
			// represents.
			row.InitializeUIElement(rowUIElementBase);

			return rowUIElementBase;
		}

		/// <summary>
		/// Positions the UIElement children
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = ChildElements;
			// Clearing the collection makes ChildElements start empty; anything left in
			// oldElements after this pass is dropped.
			this.childElementsCollection = null;

			Rectangle rectCards = this.RectInsideBorders;

			CardAreaUIElement cardAreaUIElement = this.CardAreaUIElement;
			UltraGridBand band = cardAreaUIElement.Band;

			// The margin is applied on all four sides, so a margin of 3 shrinks a 200 by 100 area
			// to 194 by 94.
			rectCards.Inflate(
				-1 * band.CardAreaMarginsResolved,
				-1 * band.CardAreaMarginsResolved);

			// Variable-height and compressed cards are stacked by their own heights; with no
			// visible cards these styles fall through to the fixed-grid path so the label column
			// is still placed.
			if (band.CardSettings.StyleResolved == CardStyle.VariableHeight ||
				CardStyle.Compressed == cardAreaUIElement.Band.CardSettings.StyleResolved)
			{
				if (cardAreaUIElement.TotalVisibleCards > 0)
				{
					this.PositionElementsVariableHeight(rectCards, oldElements);

					return;
				}
			}

			int rowIndex = cardAreaUIElement.FirstVisibleRowIndex;
			int currenRow = 0;
			int currentCol = 0;
			int idx = 0;
			int y = 0;
			UltraGridRow row = null;
			int visibleRows = cardAreaUIElement.Rows.VisibleRowCount;
			int mergedBorderOffset = 0;

			// Calculate the Top and Left coordinate of the cards.
			// There is one coordinate for each row of cards in the card area.
			//
			int[] leftCoords = new int[cardAreaUIElement.TotalRowsInCardArea];

			for (idx = 0; idx < leftCoords.Length; idx++)
				leftCoords[idx] = 0;

			// When there are no visible cards the merged labels still
			// have to be shown.
			//
			if (cardAreaUIElement.TotalVisibleCards <= 0 &&
				cardAreaUIElement.LabelWidth > 0)
			{
				// The label column is built before any cards so the first card in row 0 starts to
				// the right of it.
				CardLabelAreaUIElement mergedLabel = (CardLabelAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(CardLabelAreaUIElement), true);

				if (mergedLabel == null)
					mergedLabel = new CardLabelAreaUIElement(this);

				mergedLabel.InFirstCardAreaRow = (0 == currenRow);

				// Labels start below the card caption: with caption height 20, card height 100 and
				// spacing 5, row 1 labels start at 20 + 1 * 105 = 125 before scrolling.
				y = cardAreaUIElement.CardCaptionHeight + currenRow * (cardAreaUIElement.CardHeight + band.CardSpacingVertical);

				y -= cardAreaUIElement.CardAreaScrollRegionVerticalOffset;

				int captionOffset = 0;

				if (band.CardSettings.ShowCaption)
					captionOffset = band.Layout.GetBorderThickness(band.BorderStyleRowResolved);

				// Account for the height of the CardLabelArea when captions are
				// hidden, the vertical spacing is 0 and the card area and row
				// borders can be merged.
				//
				int cardLabelHeightOffset = 0;
				if ( cardAreaUIElement.MergedLabels && 
					! band.CardSettings.ShowCaption &&
					0 == band.CardSpacingVertical && 
					band.Layout.CanMergeAdjacentBorders( band.BorderStyleCardAreaResolved ) && 
					band.Layout.CanMergeAdjacentBorders( band.BorderStyleRowResolved ) )
					cardLabelHeightOffset = 1;

				Rectangle labelRect = rectCards;
				labelRect.Y = labelRect.Y + (y + captionOffset + cardLabelHeightOffset);

				labelRect.Height = cardAreaUIElement.CardHeight - cardAreaUIElement.CardCaptionHeight - captionOffset - cardLabelHeightOffset;
				labelRect.Width = cardAreaUIElement.LabelWidth;

				bool canMergeAdjacentBorders = false;

				if(band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved) &&
				   band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) &&
				   band.CardSpacingHorizontal == 0)
				{
					// Moving left and widening by one overlaps the shared border with the header
					// and card area, so it is drawn once.
					labelRect.X--;
					labelRect.Width++;
					canMergeAdjacentBorders = true;
				}

				labelRect.Y = labelRect.Y - mergedBorderOffset;

				mergedLabel.Rect = labelRect;
				this.ChildElements.Add(mergedLabel);

				leftCoords[currenRow] += labelRect.Width + band.CardSpacingHorizontal;

				// Decrement the coordinate if we increased it above by 1.
				//
				if(canMergeAdjacentBorders)
					leftCoords[currenRow]--;
			}

			// even if the total visible cards > 0 we should do this loop because we may have to
			// position labels from 2->n at different columns

			for (idx = 0; idx < cardAreaUIElement.TotalVisibleCards; idx++)
			{
				// Exit out if we get too many visible cards.
				if (rowIndex > (visibleRows - 1) || 
					// The card area designer view should just draw a placeholder
					// card so check that and break out after the first card.
					((1 == idx && cardAreaUIElement.RowLayoutDesignerElement)
					))
					break;
				
				row = cardAreaUIElement.Rows.GetRowAtVisibleIndex(rowIndex);

				// Each card in the column that merges its top border moves up one more pixel; the
				// offset resets when a new column starts.
				if (currenRow == 0 &&
					((band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) &&
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) &&
					band.CardSpacingVertical == 0) ||
					(band.HeaderVisible &&
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved) &&
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) &&
					band.CardSpacingVertical == 0)))
				{
					mergedBorderOffset+=1;
				}

				if(currenRow != 0 &&
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) &&
					band.CardSpacingVertical == 0)
				{
					mergedBorderOffset+=1;
				}

				// Support for MergedLabels within a column
				if (cardAreaUIElement.MergedLabels && leftCoords[currenRow] == 0 && cardAreaUIElement.LabelWidth > 0)
				{
					// see if we can extract the element from earlier
					CardLabelAreaUIElement mergedLabel = (CardLabelAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(CardLabelAreaUIElement), true);

					if (mergedLabel == null)
						mergedLabel = new CardLabelAreaUIElement(this);

					mergedLabel.InFirstCardAreaRow = (0 == currenRow);

					y = cardAreaUIElement.CardCaptionHeight + currenRow * (cardAreaUIElement.CardHeight + band.CardSpacingVertical);

					y -= cardAreaUIElement.CardAreaScrollRegionVerticalOffset;

					int captionOffset = 0;

					if (band.CardSettings.ShowCaption)
						captionOffset = band.Layout.GetBorderThickness(band.BorderStyleRowResolved);

					// Account for the height of the CardLabelArea when captions are
					// hidden, the vertical spacing is 0 and the card area and row
					// borders can be merged.
					//
					int cardLabelHeightOffset = 0;
					if ( cardAreaUIElement.MergedLabels && 
						! band.CardSettings.ShowCaption &&
						0 == band.CardSpacingVertical && 
						band.Layout.CanMergeAdjacentBorders( band.BorderStyleCardAreaResolved ) && 
						band.Layout.CanMergeAdjacentBorders( band.BorderStyleRowResolved ) )
						cardLabelHeightOffset = 1;

					Rectangle labelRect = rectCards;
					labelRect.Y = labelRect.Y + (y + captionOffset + cardLabelHeightOffset);

					labelRect.Height = cardAreaUIElement.CardHeight - cardAreaUIElement.CardCaptionHeight - captionOffset - cardLabelHeightOffset;
					labelRect.Width = cardAreaUIElement.LabelWidth;

					bool canMergeAdjacentBorders = false;

					if(band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved) &&
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) &&
						band.CardSpacingHorizontal == 0)
					{
						labelRect.X--;
						labelRect.Width++;
						canMergeAdjacentBorders = true;
					}

					labelRect.Y = labelRect.Y - mergedBorderOffset;

					mergedLabel.Rect = labelRect;
					this.ChildElements.Add(mergedLabel);

					// we will use this coord to position the first row element
					//
					leftCoords[currenRow] += labelRect.Width + band.CardSpacingHorizontal;

					// We need to decrement these coordinates.
					//
					if(canMergeAdjacentBorders)
						leftCoords[currenRow]--;
				}

				RowUIElementBase rowUIElem = this.ExtractRowElementHelper(oldElements, row);
				rowUIElem.InFirstCardAreaCol = (0 == currentCol);
				rowUIElem.InFirstCardAreaRow = (0 == currenRow);
				rowUIElem.InLastCardAreaCol = (currentCol == cardAreaUIElement.TotalColsInCardArea - 1);

				// Unlike the label, the card starts at the top of its row, because the caption is
				// part of the card.
				y = currenRow * (cardAreaUIElement.CardHeight + band.CardSpacingVertical);

				y = y - cardAreaUIElement.CardAreaScrollRegionVerticalOffset;
				
				Rectangle rect = rectCards;

				rect.X = rect.X + leftCoords[currenRow];
				rect.Width = cardAreaUIElement.CardWidth;

				rect.Y = rect.Y + y;
				rect.Height = cardAreaUIElement.CardHeight;

				// under appstylists and ocx emulation adjacentborders means that you can
				// have a single width pixel between cards
				// we need to check if the borderstyle of the cardarea or row & card spacing is 0 then we need to reduce the
				// cardwidth by 1. also checking band.Layout indirectly checks for AppStylists

				bool decrementLeftCoord = false;

				// With zero horizontal spacing and mergeable borders, a card shifts one pixel left
				// and grows one pixel so it shares its left border with its neighbour or the
				// header.
				if((currentCol == 0 && band.CardSettings.StyleResolved == CardStyle.Standard && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved) && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
					band.CardSpacingHorizontal == 0) ||

					// When the card style is not standard and cardspacing is 0 then adjancent borders can be
					// merged so take that situation into account
					//
					(currentCol == 0 && band.CardSettings.StyleResolved != CardStyle.Standard && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
					band.CardSpacingHorizontal == 0) ||
					(currentCol != 0 && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
					band.CardSpacingHorizontal == 0))
				{
					rect.X--;
					rect.Width++;
					decrementLeftCoord = true;
				}

				// The last column widens by one so its right border sits on the card area border.
				if(currentCol == cardAreaUIElement.TotalColsInCardArea - 1 && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) && 
					band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
					band.CardSpacingHorizontal == 0)
				{
					rect.Width++;
				}

				rect.Y = rect.Y - mergedBorderOffset;

				rowUIElem.Rect = rect;

				this.ChildElements.Add(rowUIElem);

				rowIndex++;
				// The advance uses the widened rect; the decrement below takes back the extra
				// pixel so the next card overlaps this one's border.
				leftCoords[currenRow] += rect.Width + band.CardSpacingHorizontal;

				// Decrement the coordinate if we increased it above by 1.
				//
				if(decrementLeftCoord)
					leftCoords[currenRow]--;

				// Cards fill a column top to bottom; after the last row the next column starts at
				// row 0.
				currenRow++;

				if (currenRow > (cardAreaUIElement.TotalRowsInCardArea - 1))
				{
					currenRow = 0;
					currentCol++;

					mergedBorderOffset = 0;
				}
			}
		}

		/// <summary>
		/// Used to position the child elements when the card style is VariableHeight or Compressed
		/// </summary>
		private void PositionElementsVariableHeight(Rectangle rectCards, UIElementsCollection oldElements)
		{
			CardAreaUIElement cardAreaUIElement = this.CardAreaUIElement;
			UltraGridBand band = cardAreaUIElement.Band;

			int rowIndex = cardAreaUIElement.FirstVisibleRowIndex;
			int top = 0;
			int currenRow = 0;
			int visibleRows = cardAreaUIElement.Rows.VisibleRowCount;
			UltraGridRow row = null;
			int mergedBorderOffset = 0;

			// Cards are placed column by column, filling each column with rows until the next card
			// would pass the bottom.
			for (int i = 0; i < cardAreaUIElement.TotalColsInCardArea; i++)
			{
				top = 0;
				currenRow = 0;
				mergedBorderOffset = 0;

				while (rowIndex < visibleRows)
				{
					row = cardAreaUIElement.Rows.GetRowAtVisibleIndex(rowIndex);

					// we've fully used the column so we need to move on to the next one
					if (rectCards.Top + top + row.CardHeight > rectCards.Bottom && currenRow >= 1)
						break;
					
					RowUIElementBase rowUIElem = this.ExtractRowElementHelper(oldElements, row);

					rowUIElem.InFirstCardAreaCol = (0 == i);
					rowUIElem.InFirstCardAreaRow = (0 == currenRow);
					rowUIElem.InLastCardAreaCol = (i == cardAreaUIElement.TotalColsInCardArea - 1);

					Rectangle rect = rectCards;

					rect.X += i * (cardAreaUIElement.CardWidth + band.CardSpacingHorizontal);
					rect.Width = cardAreaUIElement.CardWidth;

					rect.Y += top;
					rect.Height = row.CardHeight;

					// We need to check if we should modify the left coordinates
					// on every row, not just the first.
					//
					if( ( i == 0 &&
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) && 
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
						band.CardSpacingHorizontal == 0 ) ||
						( i != 0 && 
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
						band.CardSpacingHorizontal == 0 ) )
					{
						rect.X--;
						rect.Width++;
					}

					// Every card in a column whose top border can merge raises this offset by one,
					// so cards lower down move up by one pixel per merged border above them.
					if( ( currenRow == 0 &&
							band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) &&
							band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
							band.CardSpacingVertical == 0 ) ||
	 					  ( currenRow == 0 &&
						    band.HeaderVisible &&
							band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved) &&
							band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) &&
							band.CardSpacingVertical == 0 ) ||
						  ( currenRow != 0 &&
							band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) &&
							band.CardSpacingVertical == 0 ) )
					{
						mergedBorderOffset+=1;
					}

					if(i == cardAreaUIElement.TotalColsInCardArea - 1 && 
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved) && 
						band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved) && 
						band.CardSpacingHorizontal == 0)
					{
						rect.Width++;
					}

					rect.Y -= mergedBorderOffset;

					// The scroll offset is applied after the merge offset, so each card moves up
					// by the same scroll amount.
					rect.Y = rect.Y - cardAreaUIElement.CardAreaScrollRegionVerticalOffset;

					rowUIElem.Rect = rect;

					this.ChildElements.Add(rowUIElem);

					rowIndex++;
					currenRow++;

					// here we're adding any borders and spacings into the coords
					top += rect.Height +band.CardSpacingVertical;
				}
			}
		}

		/// <summary>
		/// Returns true so that the child elements are clipped to this element.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Suppresses drawing of the background color.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			return;
		}

		/// <summary>
		/// Suppresses drawing of the image background.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			return;
		}

		/// <summary>
		/// Gets the associated <see cref="CardAreaUIElement"/>.
		/// </summary>
		public CardAreaUIElement CardAreaUIElement
		{
			get { return this.GetAncestor(typeof(CardAreaUIElement)) as CardAreaUIElement; }
		}

		/// <summary>
		/// Returns the selectable item that is nearest to the specified point.
		/// </summary>
		/// <param name="point">The point in client coordinates.</param>
		/// <param name="lastItem">The last item in the selected elements collection.
		/// This is used to determine it's type.</param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetItemNearestPoint(Point point, Infragistics.Shared.ISelectableItem lastItem)
		{
			RowUIElementBase nearestRowUI = null;
			int shortestDistance = 0;
			int distance = 0;
			bool isCell = (lastItem is UltraGridCell);
		
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				RowUIElementBase rowUI = this.ChildElements[i] as RowUIElementBase;
				if ( rowUI != null && rowUI.Row != null )
				{
					UltraGridCell lastCell = lastItem as UltraGridCell;
					UltraGridRow lastRow;
					if ( null != lastCell )
						lastRow = lastCell.Row;
					else
						lastRow = lastItem as UltraGridRow;

					// Only cards whose rows can be selected together with the last item count, so
					// a range selection never takes in an incompatible row.
					if ( lastRow == null || lastRow == rowUI.Row 
						|| RowScrollRegion.AreRowsSelectionCompatible( lastRow, rowUI.Row, isCell ) )
					{
						Rectangle rect = rowUI.DrawingRect;

						// A point inside a card goes straight to that card, which picks the item
						// nearest the point inside it.
						if (rect.Contains(point))
							return rowUI.GetItemNearestPoint(point, lastItem);

						// Distance is the sum of the horizontal and vertical gaps to the
						// rectangle; a point 3 left of and 4 above a card scores 7.
						distance = 0;

						if (point.X < rect.Left)
							distance += (rect.Left - point.X);
						else if (point.X > rect.Right)
							distance += (point.X - rect.Right);

						if (point.Y < rect.Top)
							distance += (rect.Top - point.Y);
						else if (point.Y > rect.Bottom)
							distance += (point.Y - rect.Bottom);

						// The strict less-than keeps the earliest card in child order when two are
						// the same distance away.
						if ( nearestRowUI == null || distance < shortestDistance )
						{
							nearestRowUI		= rowUI;
							shortestDistance	= distance;
						}
					}
				}
			}

			if (nearestRowUI != null)
				return nearestRowUI.GetItemNearestPoint(point, lastItem);

			// Null when no child card is compatible with the last item.
			return null;
		}
	}
}
