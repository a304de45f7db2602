using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;

#pragma warning disable 8019
#pragma warning disable 1684
#pragma warning disable 168
#pragma warning disable 109
#pragma warning disable 1591

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// One field label inside a card; clicking it selects the record's cell rather than the column
	/// header.
	/// </summary>
	public  class CardLabelUIElement : HeaderUIElement
	{
		#region CONSTRUCTORS
		
		public CardLabelUIElement(UIElement parent) : base(parent)
		{
		}
		#endregion // CONSTRUCTORS

		#region BASE OVERRIDES

		#region DrawTheme (HeaderUIElement)

		/// <summary>
		/// Overridden. Called to draw the element using the windows theme.
		/// </summary>
		/// <param name="drawParams">Draw params that contain information on how to draw the element</param>
		/// <returns>True if the element was drawn and no further painting is required by the element. False if the element returns false, the element's paint method will continue on from this point. </returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams )
		{
			// Only paint using the windows theme when the header is styled as XPThemed.
			//
			if ( this.HeaderStyle == HeaderStyle.XPThemed )
				return base.DrawTheme(ref drawParams );

			return false;
		}
		#endregion // DrawTheme (HeaderUIElement)

		#endregion // BASE OVERRIDES

		#region ISelectableItem / SelectableItem

		/// <summary>
		/// Gets the ISelectableItem that is associated with this element. 
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				// Return the cell of the card's row for the label's column.
				//
				UltraGridBand band          = null;
				UltraGridColumn column      = null;
				
				if ( null != this.Header )
				{
					column = this.Header.Column;

					if ( null != column )
						band = column.Band;
				}

				
				// When column headers live in a separate layout area, the label behaves as a plain
				// header and selection falls through to the base item.
				if ( null != band && !band.AreColumnHeadersInSeparateLayoutArea )
				{
					// The row comes from the element's context, so each card's label maps to that
					// card's own record.
					UltraGridRow row = (UltraGridRow)this.GetContext(typeof(UltraGridRow), true);

					if ( null != row )
						return row.Cells[column];
				}

				return base.SelectableItem;
			}
		}
		#endregion // SelectableItem

		#region Band

		/// <summary>
		/// Null when the label is not under a card area.
		/// </summary>
		internal UltraGridBand Band
		{
			get
			{
				CardAreaUIElement cardAreaElement = 
					this.GetAncestor(typeof(CardAreaUIElement)) as CardAreaUIElement;
				if ( null != cardAreaElement )
					return cardAreaElement.Band;
				
				return null;
			}
		}
		#endregion //Band
	}
}
