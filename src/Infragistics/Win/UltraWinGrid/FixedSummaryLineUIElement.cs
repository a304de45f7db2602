using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// One line of a fixed summary area: the summary values of the line, laid out under their
	/// columns by the band's summary layout.
	/// </summary>
	public class FixedSummaryLineUIElement : UIElement
	{
		private int lineIndex;

		internal FixedSummaryLineUIElement( UIElement parent, int lineIndex ) : base( parent )
		{
			this.lineIndex = lineIndex;
		}

		/// <summary>
		/// Ties a reused element to another line.
		/// </summary>
		internal void Initialize( int lineIndex )
		{
			if ( lineIndex != this.lineIndex )
			{
				this.lineIndex = lineIndex;
				this.DirtyChildElements();
			}
		}

		/// <summary>
		/// The line's index in the area, from 0.
		/// </summary>
		internal int LineIndex
		{
			get { return this.lineIndex; }
		}

		/// <summary>
		/// Where the summaries are shown: the context of the area the line is in.
		/// </summary>
		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get { return (SummaryDisplayAreaContext)this.GetContext( typeof( SummaryDisplayAreaContext ), true ); }
		}

		/// <summary>
		/// The element of the summary value, reusing one of oldElements when one shows it.
		/// </summary>
		internal SummaryValueUIElement InternalGetSummaryValueUIElement( UIElementsCollection oldElements, SummaryValue summaryValue )
		{
			if ( null != oldElements )
			{
				for ( int i = 0; i < oldElements.Count; i++ )
				{
					SummaryValueUIElement element = oldElements[ i ] as SummaryValueUIElement;

					if ( null != element && element.SummaryValue == summaryValue )
					{
						oldElements.RemoveAt( i );
						return element;
					}
				}
			}

			SummaryValueUIElement reused = ExtractExistingElement( oldElements, typeof( SummaryValueUIElement ), true ) as SummaryValueUIElement;

			if ( null == reused )
				return new SummaryValueUIElement( this, summaryValue );

			reused.Initialize( summaryValue );
			return reused;
		}

		/// <summary>
		/// Lays the line's summary values out through the band's summary layout.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			RowsCollection rows = (RowsCollection)this.GetContext( typeof( RowsCollection ), true );
			UltraGridBand band = null == rows ? null : rows.Band;

			if ( null != band && null != band.SummaryLayoutManager )
			{
				LayoutContainerSummaryArea container = new LayoutContainerSummaryArea( this, oldElements, int.MinValue );
				band.SummaryLayoutManager.LayoutContainer( container, null );
			}

			if ( null != oldElements )
			{
				foreach ( UIElement element in oldElements )
					element.Dispose();
			}
		}
	}
}
