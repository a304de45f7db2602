using System;
using System.Drawing;
using Infragistics.Shared;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	#region FixedSummaryAreaUIElement Class

	/// <summary>
	/// The fixed summary area UI element.
	/// </summary>
	public class FixedSummaryAreaUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new <see cref="FixedSummaryAreaUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element.</param>
		internal FixedSummaryAreaUIElement(UIElement parent)
			: base(parent)
		{
		}

		/// <summary>
		/// The rows come from the element's context, searching up the parent chain.
		/// </summary>
		private RowsCollection Rows
		{
			get
			{
				RowsCollection rows = (RowsCollection)this.GetContext(typeof(RowsCollection), true);

				return rows;
			}
		}

		internal SummaryValuesCollection SummaryValues
		{
			get
			{
				SummaryValuesCollection summaryValues = (SummaryValuesCollection)this.GetContext( typeof( SummaryValuesCollection ), true );

				return summaryValues;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="appearance">Appearance object to receive the resolved properties</param>
		/// <param name="requestedProps">Flags indicating which properties should be resolved</param>
		protected override void InitAppearance(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// we don't really handle appearances
		}

		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get
			{
				SummaryDisplayAreaContext context = (SummaryDisplayAreaContext)this.GetContext(typeof(SummaryDisplayAreaContext));

				return context;
			}
		}

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="drawParams">Provides contextual parameters for the drawing operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Used to position the child elements of the summary area
		/// </summary>
		protected override void PositionChildElements()
		{
			// take the collection off so we can locate existing elements for reuse
			// for heterogeneous element collections
			//
			UIElementsCollection existingElements = this.childElementsCollection;						
			// Detaching the old children lets matching line elements be pulled out and reused, and
			// anything not reused is dropped after the loop.
			this.childElementsCollection = null;									
		
			// get the summary settings that are relevant
			RowsCollection rows = this.Rows;

			// With no rows, no band summaries or no summary values, the area is left with no
			// children.
			if ( null == rows )
				return;

			UltraGridBand band = rows.Band;

			if ( ! band.HasSummaries )
				return;

			// get the summary values
			SummaryValuesCollection summaryValues = rows.SummaryValues;

			if ( null == summaryValues )
				return;

			Rectangle elementRect = this.RectInsideBorders;

			// Line indexes are consecutive from 0; the first line with a non-positive height ends
			// the loop, so later lines are never shown.
			int lineIndex = 0;
			
			// loop while valid
			while ( true )
			{
				// get the height of this area
				int lineHeight = summaryValues.GetFixedSummaryLineHeight(this.SummaryDisplayAreaContext, lineIndex);

				if ( lineHeight <= 0 )
					break;

				// get the existing element if there is one
				FixedSummaryLineUIElement lineElement = (FixedSummaryLineUIElement)UIElement.ExtractExistingElement(existingElements, typeof(FixedSummaryLineUIElement), true);

				// if no existing element was found, then create a new one
				if ( null == lineElement )
				{
					lineElement = new FixedSummaryLineUIElement(this, lineIndex);
				}
				else
				{
					// If the element is being reused, reinitialize it with new lineIndex.
					//
					lineElement.Initialize( lineIndex );
				}

				// start with the element rect
				Rectangle lineElementRect = elementRect;
				// Each line starts at the top of what is left of the area.
				lineElementRect.Height = lineHeight;

				// make sure the line element overlaps the border on each
				// so that they may be collapsed. don't do it for the 
				// first element
				if (lineIndex > 0 
					&& band.Layout.CanMergeAdjacentBorders( band.BorderStyleSummaryValueResolved ) )
				{
					int borderThickness = band.Layout.GetBorderThickness( band.BorderStyleSummaryValueResolved );

					// Lines after the first move up by one border thickness so adjacent borders
					// draw as one; with thickness 1 and heights 20 and 20, the second line spans
					// 19 to 39.
					lineElementRect.Y -= borderThickness;
				}
				
				// if the next element has no height, then include any
				// remaining height
				if ( 0 >= summaryValues.
					GetFixedSummaryLineHeight(this.SummaryDisplayAreaContext, lineIndex + 1 ) )
				{
					// The last line stretches to the area's bottom, so the area has no uncovered
					// strip; with 100 left below a line starting at 40, it becomes 60 high.
					lineElementRect.Height = elementRect.Bottom - lineElementRect.Top;
				}


				// Adjust the element rect for the next iteration in the loop.
				// This ensures that the summary area elements don't overlap.
				//
				elementRect.Height = elementRect.Bottom - lineElementRect.Bottom;
				// The next line starts at this line's bottom; the overlap for merged borders is
				// then applied from there.
				elementRect.Y = lineElementRect.Bottom;

				lineElement.Rect = lineElementRect;

				// add the element to the collection
				this.ChildElements.Add(lineElement);

				lineIndex++;
			}

			// release the existing elements collection
			//
			if (existingElements != null)
				existingElements.Clear();
			existingElements = null;
		}
	}

	#endregion	//FixedSummaryAreaUIElement Class

	#region FreeFormSummaryAreaUIElement Class

	/// <summary>
	/// The free-form summary area UI element.
	/// </summary>
	public class FreeFormSummaryAreaUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new <see cref="FreeFormSummaryAreaUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element.</param>
		internal FreeFormSummaryAreaUIElement(UIElement parent)
			: base(parent)
		{
		}

		private RowsCollection Rows
		{
			get
			{
				RowsCollection rows = (RowsCollection)this.GetContext( typeof( RowsCollection ), true );

				return rows;
			}
		}

		internal SummaryValuesCollection SummaryValues
		{
			get
			{
				SummaryValuesCollection summaryValues = (SummaryValuesCollection)this.GetContext( typeof( SummaryValuesCollection ), true );

				return summaryValues;
			}
		}

		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get
			{
				SummaryDisplayAreaContext context = (SummaryDisplayAreaContext)this.GetContext(typeof(SummaryDisplayAreaContext));

				return context;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="appearance">Appearance object to receive the resolved properties</param>
		/// <param name="requestedProps">Flags indicating which properties should be resolved</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// we don't really handle appearances
		}

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="drawParams">Provides contextual parameters for the drawing operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Used to position the child elements of the summary area
		/// </summary>
		protected override void PositionChildElements()
		{
			// take the collection off so we can locate existing elements for reuse
			// for heterogeneous element collections
			//
			UIElementsCollection existingElements = this.childElementsCollection;						
			this.childElementsCollection = null;									
		
			// get the summary settings that are relevant
			RowsCollection rows = this.Rows;

			if ( null == rows )
				return;

			UltraGridBand band = rows.Band;

			if ( ! band.HasSummaries )
				return;

			// get the summary values
			SummaryValuesCollection summaryValues = rows.SummaryValues;

			if ( null == summaryValues )
				return;

			// Free-form lines are laid out exactly like the fixed lines above, using free-form
			// line heights.
			Rectangle elementRect = this.RectInsideBorders;

			int lineIndex = 0;
			
			// loop while valid
			while ( true )
			{
				// get the height of this area
				int lineHeight = summaryValues.GetFreeFormSummaryLineHeight(this.SummaryDisplayAreaContext, lineIndex );

				if ( lineHeight <= 0 )
					break;

				// get the existing element if there is one
				FreeFormSummaryLineUIElement lineElement = (FreeFormSummaryLineUIElement)UIElement.ExtractExistingElement(existingElements, typeof(FreeFormSummaryLineUIElement), true);

				// if no existing element was found, then create a new one
				if ( null == lineElement )
				{
					lineElement = new FreeFormSummaryLineUIElement(this, lineIndex);
				}
				else
				{
					// If the element is being reused, reinitialize it with new lineIndex.
					//
					lineElement.Initialize( lineIndex );
				}

				// start with the element rect
				Rectangle lineElementRect = elementRect;
				lineElementRect.Height = lineHeight;

				// make sure the line element overlaps the border on each
				// so that they may be collapsed. don't do it for the 
				// first element
				if (lineIndex > 0 
					&& band.Layout.CanMergeAdjacentBorders( band.BorderStyleSummaryValueResolved ) )
				{
					int borderThickness = band.Layout.GetBorderThickness( band.BorderStyleSummaryValueResolved );

					lineElementRect.Y -= borderThickness;
				}
				
				// if the next element has no height, then include any
				// remaining height
				if ( 0 >= summaryValues.
					GetFreeFormSummaryLineHeight(this.SummaryDisplayAreaContext, lineIndex + 1 ) )
				{
					lineElementRect.Height = elementRect.Bottom - lineElementRect.Top;
				}


				// Adjust the element rect for the next iteration in the loop.
				// This ensures that the summary area elements don't overlap.
				//
				elementRect.Height = elementRect.Bottom - lineElementRect.Bottom;
				elementRect.Y = lineElementRect.Bottom;

				lineElement.Rect = lineElementRect;

				// add the element to the collection
				this.ChildElements.Add(lineElement);

				lineIndex++;
			}

			// release the existing elements collection
			//
			if (existingElements != null)
				existingElements.Clear();
			existingElements = null;
		}
	}

	#endregion	//FreeFormSummaryAreaUIElement Class

	#region FreeFormSummaryLineUIElement Class

	/// <summary>
	/// The freeform summary line UI element.
	/// </summary>
	public class FreeFormSummaryLineUIElement : UIElement
	{
		/// <summary>
		/// -1 only until the constructor runs; Initialize rejects negative levels, so any live
		/// element holds a level of 0 or more.
		/// </summary>
		private int level						= -1;

		/// <summary>
		/// Initializes a new <see cref="FreeFormSummaryLineUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="level">The level this summary line is associated with</param>
		internal FreeFormSummaryLineUIElement(UIElement parent, int level )
			: base(parent)
		{
			this.Initialize( level );
		}

		/// <summary>
		/// Called both on creation and when a pooled element is reused for a different line.
		/// </summary>
		internal void Initialize(int level)
		{
			if ( level < 0 )
				throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_148"), level, Shared.SR.GetString("LE_ArgumentOutOfRangeException_344" ) );

			this.level = level;
		}

		private RowsCollection Rows
		{
			get
			{
				RowsCollection rows = (RowsCollection)this.GetContext(typeof(RowsCollection), true);

				return rows;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="appearance">Appearance object to receive the resolved properties</param>
		/// <param name="requestedProps">Flags indicating which properties should be resolved</param>
		protected override void InitAppearance(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// we don't really handle appearances
		}

		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get
			{
				SummaryDisplayAreaContext context = (SummaryDisplayAreaContext)this.GetContext(typeof(SummaryDisplayAreaContext));

				return context;
			}
		}

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Not valid.
		/// </summary>
		/// <param name="drawParams">Provides contextual parameters for the drawing operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Called to position the child elemnets
		/// </summary>
		protected override void PositionChildElements()
		{
			// take the collection off so we can locate existing elements for reuse
			// for heterogeneous element collections
			//
			UIElementsCollection existingElements = this.childElementsCollection;						
			this.childElementsCollection = null;									
		
			// get the summary settings that are relevant
			RowsCollection rows = this.Rows;

			if ( null == rows )
				return;

			UltraGridBand band = rows.Band;

			if ( ! band.HasSummaries )
				return;

			// get the summary values
			SummaryValuesCollection summaryValues = rows.SummaryValues;

			if ( null == summaryValues )
				return;

			// get the column positions for this level
			SummarySettingsCollection summaries = band.Summaries;
			List<SummarySettings> freeFormSummaryArray = new List<SummarySettings>(  );
			// Collects the free-form summaries placed on this element's level into the list.
			summaries.GetFreeFormSummariesForLevel(this.SummaryDisplayAreaContext, level, freeFormSummaryArray );

			UltraGridLayout layout = band.Layout;
			Rectangle elementRect = this.RectInsideBorders;

			// Border merging is decided once per line, not per summary.
			bool collapseBorders = layout.CanMergeAdjacentBorders( band.BorderStyleSummaryValueResolved );

			int borderThickness = band.Layout.GetBorderThickness( band.BorderStyleSummaryValueResolved );

			// loop through the summaries creating the summary value areas
			//
			for ( int i = 0; i < freeFormSummaryArray.Count; i++ )
			{
				SummarySettings summary = freeFormSummaryArray[i];

				if ( null == summary )
					continue;

				SummaryValue summaryValue = summaryValues.GetSummaryValueFor( summary );

				if ( null == summaryValue )
					continue;

				// determine the portion of the area for this summary
				// within the column or easy access area
				Rectangle summaryRect = elementRect;
				// The line is split into three equal slots; with width 100 each slot is 33 and the
				// remaining 1 pixel goes to the right slot, making it 34.
				summaryRect.Width = elementRect.Width / 3;
				int extraWidth = elementRect.Width % 3;

				switch ( summary.SummaryPosition )
				{
					case SummaryPosition.Left:
					{
						// do nothing
					}
					break;
					case SummaryPosition.Center:
					{
						summaryRect.X += summaryRect.Width;

						if (collapseBorders)
						{
							// Center and right slots widen leftward by one border thickness so
							// their left border overlaps the previous slot's right border.
							summaryRect.X -= borderThickness;
							summaryRect.Width += borderThickness;
						}
					}
					break;
					case SummaryPosition.Right:
					{
						// With width 100 the right slot starts at 66 and, after the extra pixel,
						// is 34 wide, reaching exactly 100.
						summaryRect.X += ( 2 * summaryRect.Width );
						summaryRect.Width += extraWidth;

						if (collapseBorders)
						{
							summaryRect.X -= borderThickness;
							summaryRect.Width += borderThickness;
						}
					}
					break;
					default:
					{
						// Summaries with any other position get no element on this line.
						continue;
					}
				}

				// get the existing element if there is one
				SummaryValueUIElement summaryValueElement
					= (SummaryValueUIElement)UIElement.ExtractExistingElement(existingElements, typeof(SummaryValueUIElement), true);

				// if no existing element was found, then create a new one
				if ( null == summaryValueElement )
				{
					summaryValueElement = new SummaryValueUIElement( this, summaryValue );
				}
				else
				{
					// A reused element is re-bound to the new summary value rather than recreated.
					summaryValueElement.Initialize( summaryValue );
				}

				summaryValueElement.Rect = summaryRect;

				// add the area to the collection
				this.ChildElements.Add( summaryValueElement );
			}

			// release the existing elements collection
			//
			if (existingElements != null)
				existingElements.Clear();
			existingElements = null;
		}
	}

	#endregion	//FreeFormSummaryLineUIElement Class
} // namespace Infragistics.Win.UltraWinGrid
