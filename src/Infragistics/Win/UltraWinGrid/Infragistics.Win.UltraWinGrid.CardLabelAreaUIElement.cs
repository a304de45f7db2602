/*
 * Lays out and resizes the label column of a card: it stacks one CardLabelUIElement per visible
 * column header from top to bottom, reusing earlier child elements, and lets the user drag its
 * right border to change the band's card label width. In row-layout mode, positioning goes to a
 * cached layout container and the band's header layout manager. Otherwise PositionChildElements
 * walks the ordered headers, expanding groups into their columns, and
 * AdjustElementRectForBorderOverlap nudges each label rect by a pixel so its borders merge with
 * its neighbours. Band, CardAreaElement and RowElement are all found by walking up the ancestor
 * chain.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

#pragma warning disable 8019
#pragma warning disable 1684
#pragma warning disable 168
#pragma warning disable 109
#pragma warning disable 1591

namespace Infragistics.Win.UltraWinGrid
{
	public  class CardLabelAreaUIElement : AdjustableUIElement
	{
		/// <summary>
		/// Backs InFirstCardAreaRow and stays false until assigned; the border overlap rules read
		/// it to treat the top row of cards differently.
		/// </summary>
		private bool inFirstCardAreaRow;

		#region CONSTRUCTORS
        public CardLabelAreaUIElement(UIElement parent) : base(parent, true, false)
		{
        }
		#endregion // CONSTRUCTORS

		#region BASE OVERRIDES
		/// <summary>
		/// The new label width is the current width plus the horizontal drag, for example 120 +
		/// (-20) = 100, and delta.Y is ignored; the control's child elements are then dirtied so
		/// every card is laid out again with the new width.
		/// </summary>
		public override void ApplyAdjustment(Point delta)
		{
			Win.UltraWinGrid.UltraGridCardSettings cardSettings = this.Band.CardSettings;
			Rectangle rect = this.Rect;
			cardSettings.LabelWidth = rect.Width + delta.X;
			this.ControlElement.DirtyChildElements();
		}
		#endregion // BASE OVERRIDES

		#region OVERRIDES

		#region ClipChildren

		/// <summary>
		/// Returning true keeps child label drawing within this area, including label rects that
		/// AdjustElementRectForBorderOverlap widened by a pixel past the edge.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		#endregion //ClipChildren

		#region InitAppearance

		/// <summary>
		/// When there is no card area ancestor, Band is null and the appearance is left as passed
		/// in.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(HeaderBase), requestedProps);
			UltraGridBand band = this.Band;

			if (null != band)
			{
				context.Role = StyleUtils.GetRole(band, StyleUtils.Role.CardLabelArea, out context.ResolutionOrder);

				band.ResolveAppearance(ref appearance, ref context);
			}
		}

		#endregion //InitAppearance

		#region OnElementAdjustmentStart

		/// <summary>
		/// The adjustment flags are not used; edit mode is left for any kind of sizing start.
		/// </summary>
		protected override void OnElementAdjustmentStart( bool isUpDownAdjustment,
			bool initialUpDownAdjustmentPointInBottomBorder,
			bool isLeftRightAdjustment,
			bool initialLeftRightAdjustmentPointInRightBorder )
		{
			// Exit the edit mode, cancelling the update.
			//
			this.CardAreaElement.Band.Layout.ExitEditModeHelper(true, true);
		}

		#endregion //OnElementAdjustmentStart

		#region SupportsLeftRightAdjustmentsFromRightBorder

		/// <summary>
		/// Right-border dragging is offered only outside row-layout mode and only when the card
		/// settings allow label sizing; ApplyAdjustment then applies the result.
		/// </summary>
		protected override bool SupportsLeftRightAdjustmentsFromRightBorder
		{
			get
			{
				if ( this.Band.UseRowLayoutResolved )
					return false;

				if ( ! this.Band.CardSettings.AllowLabelSizing )
					return false;

				return true;
			}
		}

		#endregion //SupportsLeftRightAdjustmentsFromRightBorder

		#region UIRole

		/// <summary>
		/// Uses the same card label area role that InitAppearance uses to resolve the appearance.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.Band, StyleUtils.Role.CardLabelArea);
			}
		}
		#endregion // UIRole

		#endregion //OVERRIDES

		#region METHODS

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			// In row-layout mode the cached container positions the labels, and the method returns
			// without running the stacking loop below.
			if ( this.Band.UseRowLayoutResolved )
			{
				UltraGridBand band = this.Band;
				// The old children are detached so the collection is rebuilt, and they are handed
				// to the container so it can reuse existing label elements.
				UIElementsCollection oldElements = this.childElementsCollection;
				this.childElementsCollection = null;

				LayoutContainerCardLabelArea layoutContainer = band.GetCachedLayoutContainerCardLabelArea();

				layoutContainer.Initialize( band, this.Rect, this, oldElements );

				this.Band.HeaderLayoutManager.LayoutContainer( layoutContainer, null );
				return;
			}

			UIElementsCollection oldElements2 = this.ChildElements;
			this.childElementsCollection = null;   

			bool canMergeBorders    = this.Band.Layout.CanMergeAdjacentBorders( this.Band.BorderStyleHeaderResolved );
			// The last displayable label is looked up only when a row ancestor exists; otherwise
			// the LastItem flags decide which label is last.
			HeaderBase lastDisplayableCardLabel = this.RowElement != null ? this.Band.GetLastDisplayableCardLabel( this.RowElement.Row ) : null;

			// The flag is true only for the first label placed, across all groups and columns, and
			// is cleared after each add.
			bool overlapTopLabelBorder1st = true;
			// Offsets are relative to Rect.Top; with cell heights of 18 and 20, the labels start
			// at Top+0 and Top+18.
			int currentY = 0;

			for ( int i = 0; i < this.Band.OrderedHeaders.Count; i++ )
			{
				HeaderBase header = this.Band.OrderedHeaders[i];
				// Null or hidden headers get no label and take up no vertical space.
				if ( null == header || header.Hidden )
					continue;

				if( header.IsGroup )
				{
					// A group stands for its resolved columns, and a group that resolves to null
					// is skipped.
					System.Collections.Generic.IEnumerable<UltraGridColumn> columnsInGroup = header.Group.ColumnsResolved;

					if ( null == columnsInGroup )
						continue;
					
					foreach( UltraGridColumn column in columnsInGroup )
					{
						// Column headers hidden by their group are skipped.
						//
						if( column.Header.Hidden )
							continue;

						// In variable-height cards, a column whose value should not be shown for
						// this row gets no label, so the labels below it move up.
						if ( null != this.RowElement && this.CardAreaElement.VariableHeight && ! column.ShouldCellValueBeDisplayedInCard( this.RowElement.Row ) )
							continue;

						Rectangle rcLabel = this.RectInsideBorders;

						rcLabel.Y = this.Rect.Top + currentY;
						rcLabel.Height = column.CardCellHeight;
						currentY += rcLabel.Height;

						// The header border merge flag fills the overlapTopLabelBorder slot, so it
						// decides whether any top overlap is applied at all, and the first-label
						// flag fills isFirstItem.
						this.AddLabelElementHelper( oldElements2,
							rcLabel,
							column.Header,
							canMergeBorders,
							overlapTopLabelBorder1st,
							null != lastDisplayableCardLabel ? column.Header.Equals( lastDisplayableCardLabel ) : column.LastItem && header.LastItem,
							false );

						overlapTopLabelBorder1st = false;
					}

					continue;
				}
				else // if it's a column
				{
					UltraGridColumn column = header.Column;

					if ( null != this.RowElement && this.CardAreaElement.VariableHeight && ! column.ShouldCellValueBeDisplayedInCard( this.RowElement.Row ) )
						continue;

					Rectangle rc = this.RectInsideBorders;

					rc.Y = this.Rect.Top + currentY;
					rc.Height = column.CardCellHeight;
					currentY += rc.Height;

					this.AddLabelElementHelper( oldElements2,
						rc,
						header,
						canMergeBorders,
						overlapTopLabelBorder1st,
						null != lastDisplayableCardLabel ? header.Equals( lastDisplayableCardLabel ) : header.LastItem,
						false );

					// Reset the flag.
					//
					overlapTopLabelBorder1st = false;
				}
			}
		}

		#endregion //PositionChildElements

		#region AddLabelElementHelper

		/// <summary>
		/// Reuses or creates a label, adjusts its rect for border overlap unless rowLayoutMode is
		/// true, assigns the rect, binds the header and adds the label to the children.
		/// </summary>
		internal void AddLabelElementHelper( UIElementsCollection oldElements, 
			Rectangle rcElement, 
			HeaderBase header,
			bool overlapTopLabelBorder,
			bool isFirstItem,
			bool isLastItem,			
			bool rowLayoutMode )
		{
			// extract an exisitng element for this column if available
			//
			CardLabelUIElement labelElement = (CardLabelUIElement)CardLabelUIElement
				.ExtractExistingElement( oldElements, typeof( CardLabelUIElement ), true );

			// A new label is created only when the old collection has no reusable
			// CardLabelUIElement left.
			if ( null == labelElement )                 
			{
				labelElement = new CardLabelUIElement( this );
			}

			// adjust the rect so it overlaps the left, top or bottom border
			// rather than drawing its own.
			//
			if ( ! rowLayoutMode )
				this.AdjustElementRectForBorderOverlap( ref rcElement, overlapTopLabelBorder, isFirstItem, isLastItem );

			labelElement.Rect = rcElement;

			// Initialize the header.
			//
			labelElement.InitializeHeader( header );

			// Now add the element to the child collection
			//
			this.ChildElements.Add( labelElement );
		}

		/// <summary>
		/// Within the top-overlap chain, only the first matching branch runs; each branch grows the
		/// rect upward by one pixel (Y-1, Height+1) or downward (Height+1). For example, with
		/// unmerged labels, no caption and mergeable row borders, a label at Y 40 and height 18
		/// becomes Y 39 and height 19, so it shares the border line with the label above.
		/// </summary>
		private void AdjustElementRectForBorderOverlap( ref Rectangle rcElement,
			bool overlapTopLabelBorder,	bool isFirstItem, bool isLastItem )
		{
			bool canMergeRowBorders = this.Band.Layout.CanMergeAdjacentBorders( this.Band.BorderStyleRowResolved );
			bool canMergeCardBorders = this.Band.Layout.CanMergeAdjacentBorders( this.Band.BorderStyleCardAreaResolved );
			bool canMergeHeaderBorders = this.Band.Layout.CanMergeAdjacentBorders( this.Band.BorderStyleHeaderResolved );
			bool showCaption = this.Band.CardSettings.ShowCaption; 
			bool mergedLabels = CardStyle.MergedLabels == this.Band.CardSettings.StyleResolved;
			bool firstRow = this.InFirstCardAreaRow;
			int spacingVert = this.Band.CardSpacingVertical;
			int spacingHorz = this.Band.CardSpacingHorizontal;

			// Card Outlines of adjacent rows overlap each other.
			//
			if ( overlapTopLabelBorder )
			{
				if ( mergedLabels && ! showCaption && ! canMergeCardBorders && canMergeRowBorders )
				{
					rcElement.Height++;
				}
				else if ( mergedLabels && ! showCaption && canMergeCardBorders && canMergeRowBorders && 0 != spacingVert )
					rcElement.Height++;
				else if( ! mergedLabels && ! showCaption && canMergeRowBorders )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( isFirstItem && firstRow && ! showCaption && canMergeCardBorders && ! canMergeRowBorders && 0 != spacingVert )
				{
				}
				else if ( isFirstItem && ! firstRow && ! showCaption && canMergeCardBorders && mergedLabels && 0 == spacingVert )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( ! showCaption && canMergeCardBorders && ( ! isFirstItem || firstRow ) )
				{
					// Adjacent labels get a 1 pixel overlap so the elements appear contigious.
					//
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( ! firstRow && ! isFirstItem && ! showCaption && canMergeHeaderBorders )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( ! firstRow && mergedLabels && ! showCaption && ! canMergeCardBorders && 0 == spacingVert )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( ! firstRow && ! mergedLabels && ! showCaption && ! canMergeRowBorders && 0 == spacingVert )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( ! isFirstItem )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
				else if ( isFirstItem && ! showCaption && canMergeHeaderBorders && 
					! canMergeRowBorders && ! canMergeCardBorders && firstRow && 0 == spacingVert &&
					this.Band.HeaderVisible )
				{
					rcElement.Y--;
					rcElement.Height++;
				}
			}

			// Last label.
			//
			if ( isLastItem )
			{
				if ( ! mergedLabels && canMergeHeaderBorders && canMergeRowBorders )
				{
					// draw booders on the bottom of the labels
					//
					rcElement.Height++;
				}
				else if ( mergedLabels && canMergeRowBorders )
				{
					// draw booders on the bottom of the labels
					//
					rcElement.Height++;
				}
			}

			// WIDTH OVERLAPS
			// Labels overlap the header borders.
			//
			if ( ! mergedLabels && canMergeHeaderBorders && canMergeRowBorders )
			{
				rcElement.X--;
				rcElement.Width++;
			}
			else if ( ! mergedLabels && canMergeHeaderBorders && canMergeCardBorders && 0 == spacingHorz )
			{
				rcElement.X--;
				rcElement.Width++;

			}
		}
		#endregion // AddLabelElementHelper

		#endregion //METHODS

		#region PROPERTIES

		#region CardAreaElement

		/// <summary>
		/// This is the nearest CardAreaUIElement ancestor, or null when there is none.
		/// </summary>
		internal CardAreaUIElement CardAreaElement
		{
			get
			{
				return this.GetAncestor(typeof(CardAreaUIElement)) as CardAreaUIElement;
			}
		}
		#endregion //CardAreaElement
	
		#region Band

		internal UltraGridBand Band
		{
			get
			{
				CardAreaUIElement cardAreaElement = this.CardAreaElement;
				if ( null != cardAreaElement )
					return cardAreaElement.Band;
				
				return null;
			}
		}
		#endregion // Band

		#region InFirstCardAreaRow

		/// <summary>
		/// The value is only stored and returned here; AdjustElementRectForBorderOverlap reads it
		/// through this property.
		/// </summary>
		internal bool InFirstCardAreaRow
		{
			get
			{
				return this.inFirstCardAreaRow;
			}
			set
			{
				this.inFirstCardAreaRow = value;
			}
		}
		#endregion //InFirstRow

		#region RowElement

		/// <summary>
		/// When there is no row ancestor this is null, and PositionChildElements then skips per-row
		/// value filtering and the last-label lookup.
		/// </summary>
		internal RowUIElementBase RowElement
		{
			get
			{
				return this.GetAncestor( typeof( RowUIElementBase ) ) as RowUIElementBase;
			}
		}
		#endregion //RowElement
		#endregion //PROPERTIES
	}
}
