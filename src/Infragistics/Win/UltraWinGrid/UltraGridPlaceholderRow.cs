using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A class that derives from a row object that represents a placeholder row.
	/// </summary>
	[Infragistics.Win.AppStyling.StyleClassAttribute( "LD_UltraGridPlaceholderRow" )]
	public class UltraGridPlaceholderRow : UltraGridSpecialRowBase
	{
		internal UltraGridPlaceholderRow( RowsCollection parentCollection )
			: base( parentCollection )
		{
		}

		#region Base class overrides

		internal override Activation ActivationResolvedInternal
		{
			// A placeholder row can never be activated.
			get { return Activation.Disabled; }
		}
		
		internal override bool IsUIElementCompatible( UIElement parent, UIElement elem )
		{
			// Only a PlaceholderRowUIElement can be reused for this row.
			return elem is PlaceholderRowUIElement;
		}

		internal override bool HasSameContext( UIElement parent, UIElement elem )
		{
			PlaceholderRowUIElement placeholderRowUIElement = elem as PlaceholderRowUIElement;

			// An element is reused only when it already shows this same row instance.
			if ( null != placeholderRowUIElement )
				return this == placeholderRowUIElement.PlaceholderRow;
			else
				return false;
		}

		internal override UIElement CreateRowUIElement( UIElement parent )
		{
			return new PlaceholderRowUIElement( parent, this );
		}

		internal override void InitializeUIElement( UIElement elem )
		{
			PlaceholderRowUIElement ele = (PlaceholderRowUIElement)elem;
			ele.Initialize( this );
		}

		/// <summary>
		/// Indicates if the row is a placeholder row.
		/// </summary>
		public override bool IsPlaceHolderRow
		{
			get { return true; }
		}
		
		/// <summary>
		/// No spacing and no separators, so the row adds nothing beyond its height.
		/// </summary>
		internal override int RowSpacingBeforeResolvedBase
		{
			get { return 0; }
		}

		internal override int RowSpacingAfterResolvedBase
		{
			get { return 0; }
		}

		internal override bool HasSpecialRowSeparatorBefore
		{
			get { return false; }
		}

		internal override bool HasSpecialRowSeparatorAfter
		{
			get { return false; }
		}

		internal override int BaseHeight
		{
			// The base height is one pixel.
			get { return 1; }
		}

		/// <summary>
		/// Indicates whether this row is hidden and takes up space in the grid or not.		
		/// </summary>
		public override bool HiddenResolved
		{
			// Never hidden, so the row always takes its space.
			get { return false; }
		}

		#endregion // Base class overrides
	}
}
