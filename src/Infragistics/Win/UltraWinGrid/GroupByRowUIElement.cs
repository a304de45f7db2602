using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Design;

using Infragistics.Win;
using Infragistics.Win.Layout;
using DrawUtility = Infragistics.Win.DrawUtility;
using CultureInfo = System.Globalization.CultureInfo;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// UIElement for a Group By row
	/// </summary>
	public class GroupByRowUIElement : UIElement
	{
		private System.Windows.Forms.MouseButtons lastMouseDownButton;

		/// <summary>
		/// The last bounds that were used to clip an embedable ui element.
		/// This is used to help determine when the entire element was visible.
		/// </summary>
		internal Rectangle lastClipRect = System.Drawing.Rectangle.Empty;
		
		/// <summary>
		/// Private member in which the MouseOver state is maintained
		/// </summary>
		internal bool isMouseOver = false;

		/// <summary>
		/// Creates the UIAutomation element provider for the UIElement
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// The UI Automation provider comes from the enclosing row/column region's stub for
			// this row. Without such an ancestor the element has no provider.
			RowColRegionIntersectionUIElement rowColRegionUIE = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;

			if (null != rowColRegionUIE)
				return rowColRegionUIE.GetRowUiaProviderStub(this.GroupByRow).Provider;

			return null;
		}

		/// <summary>
		/// Overridden to support the uia provider
		/// </summary>
		public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// The provider is looked up again on every access and is not cached.
				return this.CreateUIAutomationProvider();
			}
		}

 
		/// <summary>
		/// Indicates whether this element is exposed in the UI Automation element tree
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
                return true;
			}
		}

		/// <summary>
		/// Left edge at which the summary footer is clipped, or int.MinValue when it is not clipped.
		/// </summary>
		internal int groupByRowSummaryFooter_ClipLeft = int.MinValue;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent element</param>
		internal GroupByRowUIElement( UIElement parent ) : base( parent )
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="row">Row the element represents</param>
		public GroupByRowUIElement( UIElement parent, UltraGridGroupByRow row ) : this( parent )
		{
			this.InitializeRow( row );
		}

		/// <summary>
		/// Initializes the UIElement with the specified context.
		/// </summary>
		/// <param name="row"></param>
		internal void InitializeRow( UltraGridGroupByRow row )
		{
			this.PrimaryContext = row;
		}
		
		/// <summary>
		/// Initialize the appearance structure with the element's color attributes
		/// </summary>
		/// <param name="appData">AppearanceData reference to be initialized</param>
		/// <param name="flags">AppearancePropFlag reference to determine which properties to resolve</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			this.GroupByRow.ResolveAppearance( ref appData, ref flags, this.IsHotTracking );
		}

		/// <summary>
		/// The associated GroupByRow object
		/// </summary>
		public UltraGridGroupByRow GroupByRow
		{
			get
			{
				return (UltraGridGroupByRow)(this.PrimaryContext);
			}
		}

		/// <summary>
		/// Determines if search for matching UIElement derived class should continue.
		/// </summary>
		/// <param name="type">The type of UIElement we are looking for</param>
		/// <param name="contexts">The array of contexts we are looking to match</param>
		/// <returns>Returns true if search should continue, otherwise false</returns>
		protected override bool ContinueDescendantSearch( System.Type type, object[] contexts )
		{
			// if we don't have any contexts then always return true
			//
			if ( null == contexts )
				return true;

			int i;

			// get local variables to all our contexts
			//
			UltraGridGroupByRow groupByRow = this.GroupByRow;
			
			// loop through the contexts and return false if the context matches one of
			// our contexts
			//
			for ( i = 0; i < contexts.Length; i++ )
			{
				object context = contexts[i];

				// ignore null values, we can't comapre with those
				//
				if ( null == context )
					continue;

				// when searching for cells we don't want to return groupby rows,
				// we are only interested in cells
				//
				if ( context is UltraGridCell )
					return false;

				// which ever GroupByRow we are looking for, we really don't want
				// to match against someone elses groupby row
				//
				if ( context is UltraGridGroupByRow )
				{
					if ( groupByRow != (UltraGridGroupByRow)context )
						return false;
				}

				// on the same principle we don't want to match any headers
				//
				if ( context is HeaderBase )
					return false;
			}
			// if we made it this far then we should continue
			//
			return true;
		}

		/// <summary>
		/// Private
		/// </summary>
		/// <param name="row"></param>
		/// <param name="rectInsideBorders"></param>
		/// <param name="elementContext"></param>
		/// <param name="expansionIndicatorRect"></param>
		/// <param name="groupByDescriptionRect"></param>
		/// <param name="groupBySummariesRect"></param>
		/// <param name="summariesWrapped"></param>
		internal static void PositionChildElementsHelper( UltraGridGroupByRow row,
			Rectangle rectInsideBorders,
			UIElement elementContext,
			out Rectangle expansionIndicatorRect,
			out Rectangle groupByDescriptionRect,
			out Rectangle groupBySummariesRect,
			out bool summariesWrapped )
		{
			// Every out value is set before any early branch, so callers get empty rectangles and
			// no wrapping when a part is not shown.
			summariesWrapped = false;
			groupBySummariesRect = groupByDescriptionRect = expansionIndicatorRect = Rectangle.Empty;

			UltraGridBand band = row.BandInternal;

			UltraGridLayout layout = band.Layout;
			
			GroupByRowExpansionStyle groupByRowExpansionStyle = band.GroupByRowExpansionStyleResolved;

			Rectangle indicatorRect;

			// create an initial result rect for the expansion indicator
			// 
			if ( GroupByRowExpansionStyle.ExpansionIndicator == groupByRowExpansionStyle ||
				GroupByRowExpansionStyle.ExpansionIndicatorAndDoubleClick == groupByRowExpansionStyle )
			{
				indicatorRect = rectInsideBorders;
				
				// indent the indicator rect by the group by row indentation
				// 
                if (band.IndentationGroupByRow != 0)
                    indicatorRect.X += band.IndentationGroupByRowExpansionIndicatorResolved;
                else
                    indicatorRect.X += band.IndentationGroupByRowExpansionIndicatorResolved * row.GroupByRowLevel;

				
				// make sure the indicator is 
				// really square by checking the width and height and verifying that the height
				// is not greater than the width....if it is..re-adjust it so it will be
				// 
				if ( indicatorRect.Height > layout.GroupByRowExpansionIndicatorWidth )
				{
					indicatorRect.Y += ( indicatorRect.Height - layout.GroupByRowExpansionIndicatorWidth ) / 2;
					indicatorRect.Height = layout.GroupByRowExpansionIndicatorWidth;
				}

				// take the smaller of the two to keep square while still honoring groupbyrowheaderwidth:
				// 
				indicatorRect.Width = indicatorRect.Height; 
                                    
				// for flat mode, shrink by 1 pixel to offset the border that will be added
				if ( indicatorRect.Width >= layout.GroupByRowExpansionIndicatorWidth 
					&& layout.Grid.UseFlatModeResolved )
				{
					indicatorRect.Inflate( -1, -1 );
				}

				expansionIndicatorRect = indicatorRect;
			}
			else
			{
				// we need a hidden 0 size recangle
				// for chaining
				// 
				indicatorRect = new Rectangle( rectInsideBorders.Location, Size.Empty );
			}


			// create rectangle for the descriptionn element
			// 

			// first take the inside border reactangle
			// 
			Rectangle mainRect = rectInsideBorders;

			// indent from the expansion indicator rect
			// 
			int spacing = layout.GROUPBYROW_EXPANSION_INDICATOR_SPACING;

			// The description starts one spacing gap after the indicator's right edge. Its width
			// shrinks by that gap plus the indicator width, so its right edge stays the same as
			// the row's.
			mainRect.X = spacing + indicatorRect.Right;
			
			// subtract the horizontal indentation
			// 
			mainRect.Width -= spacing + indicatorRect.Width;

			int padding = band.GroupByRowPaddingResolved;
			
			// set the main rect as the description rect
			// 
			groupByDescriptionRect = mainRect;
			groupByDescriptionRect.Inflate( -padding, -padding );

			// if the summaries are supposed to be displayed and 
			// they will appear below the description rect, we'll build their
			// rect independently and if they don't fit we have to move the
			// summaries under the descriptions rect.
			// 
			GroupBySummaryDisplayStyle summaryDisplayStyle = band.GroupBySummaryDisplayStyleResolved;

			if ( band.HasSummaries )
			{
				if ( GroupBySummaryDisplayStyle.SummaryCells == summaryDisplayStyle ||
					GroupBySummaryDisplayStyle.SummaryCellsAlwaysBelowDescription == summaryDisplayStyle )
				{
					SummarySettingsCollection summaries = band.Summaries;
					SummaryValuesCollection summaryValues = row.Rows.SummaryValues;

					SummaryDisplayAreaContext displayedSummariesCountContext = 
						SummaryDisplayAreaContext.GetInGroupByRowsSummariesContext( row );

					int summaryFooterHeight = summaryValues.GetSummaryFooterHeight( displayedSummariesCountContext );

					// A footer height of zero means there is nothing to show, so the summaries
					// rectangle stays empty and no footer element is created.
					if ( summaryFooterHeight > 0 )
					{
						groupBySummariesRect = rectInsideBorders;

						groupBySummariesRect.Y += padding;
						groupBySummariesRect.Height = summaryFooterHeight;

						int indent = band.CalcGroupBySummariesIndent( row );
						groupBySummariesRect.X += indent;

						ColScrollRegion csr = null == elementContext ? null : GridUtils.GetColScrollRegion( elementContext ); 

                        // An exclusive column scroll region supplies its own band extent.
                        // Otherwise the band extent is measured from the row selector.
                        if (null != csr && csr.IsExclusive)
                            groupBySummariesRect.Width = csr.GetBandExtent(band);
                        else
                            groupBySummariesRect.Width = band.GetExtent(BandOrigin.RowSelector);

						
						// take the fixed headers into account
						// 
						if ( null != csr )
							groupBySummariesRect.Width -= band.GetFixedHeaders_ExtentDelta( csr );

						// Nested group-by rows shift the summaries one pixel to the left. This
						// matches the left border that BorderSides draws only for rows that have a
						// parent.
						if ( null != row.ParentRow )
							groupBySummariesRect.X = groupBySummariesRect.X - 1;
						
						// initialize wrapped flag to true and then reset it below 
						// when it is determined whether it will fit beside the description
						// 
						summariesWrapped = true;

						// obtain the height of the description
						// 
						Size descriptionSize = row.GetDescriptionSize( GroupBySummaryDisplayStyle.SummaryCells == summaryDisplayStyle );
						
						groupByDescriptionRect.Height = descriptionSize.Height;

						// the summaries wrap when the left most summary starts before
						// the description ends
						//
						if ( GroupBySummaryDisplayStyle.SummaryCells == summaryDisplayStyle )
						{
							int firstSummaryLeft = summaries.GetLeftOfLeftMostSummary( displayedSummariesCountContext );
							
							firstSummaryLeft += indent;

							// Summaries sit beside the description only if the left-most summary
							// starts at or after the description's right edge. For example, with
							// an inside-borders X of 10, a summary left of 40 and an indent of 20,
							// the summary starts at 70; a description at X 30 with width 50 ends
							// at 80, so the summaries wrap.
							summariesWrapped = rectInsideBorders.X + firstSummaryLeft < groupByDescriptionRect.X + descriptionSize.Width;
						}

                        if (false == summariesWrapped)
                        {
                            // In a row layout with labels shown alongside the cell data, the
                            // summaries are always placed below the description, even when they
                            // would fit beside it.
                            if (RowLayoutStyle.None != summaries.Band.RowLayoutStyle)
                            {
                                if (RowLayoutLabelStyle.WithCellData == summaries.Band.RowLayoutLabelStyle)
                                    summariesWrapped = true;
                            }
                        }

						// if the summaries are wrapped then we'll move the groupby summaries
						// rect below the description
						// 
						if ( summariesWrapped )
						{
							groupBySummariesRect.Y = groupByDescriptionRect.Bottom;
						}
							// otherwise we need to reset the width from the preferred 
							// width from the description label
							// 
						else
						{
							// When the summaries fit beside the description, the description is
							// narrowed to its preferred width so it does not run under the
							// summaries.
							groupByDescriptionRect.Width = descriptionSize.Width;
						}

						//make sure that the groupBySummariesRect isn't 
						// larger than the remaining height from the border rect
						// 
						groupBySummariesRect.Height =  
							Math.Min( groupBySummariesRect.Height,
							rectInsideBorders.Bottom - groupBySummariesRect.Y );
					}
				}
			}
			
		}


		/// <summary>
		/// Positions its child elements based on the UIElement settings.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGridGroupByRow row = this.GroupByRow;

			Rectangle expansionIndicatorRect;
			Rectangle groupByDescriptionRect;
			Rectangle groupBySummariesRect;
			bool summariesWrapped;

			PositionChildElementsHelper( row, 
				this.RectInsideBorders,
				this,
				out expansionIndicatorRect,
				out groupByDescriptionRect,
				out groupBySummariesRect,
				out summariesWrapped );
		
			GroupByRowExpansionIndicatorUIElement expansionIndicatorElem = null;
			GroupByRowDescriptionUIElement descriptionElem = null;

			SummaryFooterUIElement summaryFooterElem = null;

			// create child objects for the expansion indicator
			// and description element
			// 
			if ( !expansionIndicatorRect.IsEmpty )
			{
				expansionIndicatorElem = (GroupByRowExpansionIndicatorUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
					typeof( GroupByRowExpansionIndicatorUIElement ), true );

				if ( expansionIndicatorElem == null )
					expansionIndicatorElem = new GroupByRowExpansionIndicatorUIElement( this );

				expansionIndicatorElem.Rect = expansionIndicatorRect;
			}

			if ( !groupByDescriptionRect.IsEmpty )
			{
				descriptionElem = (GroupByRowDescriptionUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
					typeof( GroupByRowDescriptionUIElement ), true );

				if ( descriptionElem == null )
					descriptionElem = new GroupByRowDescriptionUIElement( this );

				descriptionElem.Rect = groupByDescriptionRect;
			}

			// The clip edge is reset before the summaries are positioned, so it keeps int.MinValue
			// when there is no summary rectangle.
			this.groupByRowSummaryFooter_ClipLeft = int.MinValue;

			if ( !groupBySummariesRect.IsEmpty )
			{
				// create child object for the summaries
				// 
				summaryFooterElem = (SummaryFooterUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
					typeof( SummaryFooterUIElement ), true );

				SummaryDisplayAreaContext summaryDisplayAreaContext = 
					SummaryDisplayAreaContext.GetInGroupByRowsSummariesContext( row );
				
				if ( summaryFooterElem == null )
					summaryFooterElem = 
						new SummaryFooterUIElement( this, row.Rows, summaryDisplayAreaContext );
				else
					summaryFooterElem.Initialize( row.Rows, summaryDisplayAreaContext );

				summaryFooterElem.Rect = groupBySummariesRect;
				
				// When the summaries sit beside the description and start left of its right edge,
				// the footer is clipped at the description's right edge so the two do not overlap.
				// The value resets to int.MinValue on every layout, so a stale clip edge never
				// survives a layout where the condition no longer holds.
				if ( ! groupByDescriptionRect.IsEmpty && ! summariesWrapped && groupBySummariesRect.X < groupByDescriptionRect.Right )
					this.groupByRowSummaryFooter_ClipLeft = groupByDescriptionRect.Right;
				
			}

			// empty the element collection so no remoaved children will get left behind
			// 
			this.ChildElements.Clear( );
					
			if ( null != descriptionElem )
				this.ChildElements.Add( descriptionElem );

			if ( null != summaryFooterElem )
				this.ChildElements.Add( summaryFooterElem );

			if ( null != expansionIndicatorElem )
				this.ChildElements.Add( expansionIndicatorElem );

			// Setup the tooltips for the group-by row element as well. It defaults to the 
			// row's tooltip.
			//
			GridUtils.SetupElementToolTip( this, row.ToolTipText, false );
		}


		/// <summary>
		/// Called when the mouse is clicked on the element.
		/// </summary>
		/// <param name="e">Arguments related to the event</param>
		/// <param name="adjustableArea">whether we are capturing for resize/move or normal mouse up/down/click</param>
		/// <param name="captureMouseForElement">Reference to the UIElement that we should ask to capture mouse.</param>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Remembered so OnDoubleClick can tell which button started the double-click.
			this.lastMouseDownButton = e.Button;

			// A right-click is reported to the row before the base handling runs.
			if ( MouseButtons.Right == e.Button )
				this.GroupByRow.ClickRight();
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Called when the mouse has been double clicked on the element.
		/// </summary>
		/// <param name="adjustableArea">Whether this is an adjustable area</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			UltraGridGroupByRow groupByRow = this.GroupByRow;

			// only activate double-click behavior when left button 
			// was pressed to avoid collapsing on right mouse button double-click
			// 
			if ( this.lastMouseDownButton == MouseButtons.Left )
			{
				// handle expanding and collapsing:
				//
				bool handled = true;
				
				if ( null != groupByRow )
				{
					// With a group-by row present, double-click toggles only when the row can
					// expand and the expansion style includes double-click. handled starts as
					// true, so a null row would not skip the toggle below.
					handled = groupByRow.IsExpandable && (
						GroupByRowExpansionStyle.DoubleClick == groupByRow.BandInternal.GroupByRowExpansionStyleResolved ||
						GroupByRowExpansionStyle.ExpansionIndicatorAndDoubleClick == groupByRow.BandInternal.GroupByRowExpansionStyleResolved );
				}

				if ( handled )
				{
					// exit edit mode so we don't get exceptions 
					// when expanding and collapsing
					//
					if ( !groupByRow.Layout.ExitEditModeHelper( true, true ) )
						handled = false;

					if ( handled ) 
						groupByRow.Expanded = !groupByRow.ShowAsExpanded;

				}
			}

			// DoubleClickRow is raised whether or not the row was toggled, and also for a
			// right-button double-click.
			if ( groupByRow.BandInternal != null &&
				groupByRow.BandInternal.Layout != null )
			{
			if (groupByRow.BandInternal.Layout.Grid is UltraGrid)
					((UltraGrid) groupByRow.BandInternal.Layout.Grid ).FireEvent(GridEventIds.DoubleClickRow, new DoubleClickRowEventArgs(groupByRow, RowArea.GroupByRowArea));
				}

			base.OnDoubleClick(adjustableArea);
		}		
		
		
		/// <summary>
		/// Gets the appearance for our element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{
				return this.GroupByRow.BorderStyleResolved;
			}
		}

		/// <summary>
		/// Specifies the sides on which the border is drawn.</summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// For the root group-by row, only paint the upper border.
				//
				if ( null == this.GroupByRow.ParentRow )
					return System.Windows.Forms.Border3DSide.Top;

				return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top;
			}
		}

		/// <summary>
		/// return the UIRole that would be used for this element
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.GroupByRow.BandInternal, StyleUtils.Role.GroupByRow );
			}
		}

		/// <summary>
		/// Returns the host hottracking state
		/// </summary>
		internal bool IsHotTracking
		{
			get
			{
				return GridUtils.IsGroupByRowHotTracking( this );
			}
		}

		#region Infragistics Code

		internal bool IsMouseOver
		{
			get
			{
				return this.isMouseOver;
			}
			set
			{
				// The children are dirtied only when the state actually changes, because the
				// element's rectangle stays the same and would not trigger a refresh by itself.
				if( this.isMouseOver != value )
				{
					this.isMouseOver = value;

					// Set the appearance dirty so children pick up the new
					// MouseOver state. We need to set it dirty since this 
					// UIElement doesn't change its rect
					//			
					this.DirtyChildElements();
				}
			}
		}
		#endregion Infragistics Code

		#region Infragistics Code
		/// <summary>
		/// Called when the mouse enters or leaves the element's bounding rect.
		/// </summary>
		/// <param name="elem">The element that the mouse just entered or exited
		/// Can be null.</param>
		/// <param name="enter">True if entering, or false if exiting.</param>
		internal static void OnMouseEnterLeaveHelper( UIElement elem, bool enter )
		{
			// The element passed in may be a child. The nearest group-by row ancestor receives the
			// hover state. A null element, or one with no such ancestor, is ignored.
			GroupByRowUIElement e = null == elem ? null :
				(GroupByRowUIElement)elem.GetAncestor( typeof(GroupByRowUIElement) );

			
			if ( e != null )
			{
				e.IsMouseOver = enter;
				e.Invalidate( );

			}
		}

		private void OnMouseEnterLeave( bool enter )
		{
			GroupByRowUIElement.OnMouseEnterLeaveHelper( this, enter );
		}

		/// <summary>
		/// Called when the mouse enters the border of the UIElement
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.OnMouseEnterLeave( true );
			
			base.OnMouseEnter( );
		}

		/// <summary>
		/// Called when mouse leaves the UIElement
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.OnMouseEnterLeave( false );
			base.OnMouseLeave( );
		}
		#endregion Infragistics Code
	}
}
