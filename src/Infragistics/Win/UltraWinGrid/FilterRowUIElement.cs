using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UI Element class for filter row.
    /// </summary>
    public class FilterRowUIElement : RowUIElementBase
    {
        /// <summary>
        /// Initializes a new instance of FilterRowUIElement
        /// </summary>
        /// <param name="parent">Parent ui element</param>
        public FilterRowUIElement( UIElement parent ) : base( parent ) { }

        /// <summary>
        /// Returns the associated UltraGridFilterRow object
        /// </summary>
        public UltraGridFilterRow FilterRow
        {
            // The cast holds because InitializeUIElement on the filter row always passes the
            // filter row itself.
            get { return ( UltraGridFilterRow )this.Row; }
        }

        /// <summary>
        /// Helper function for creating row cell area ui element
        /// </summary>
        /// <param name="oldElems">UIElements collection containing old items (before regenerating elements, if any)</param>
        /// <returns>RowCellAreaUIElementBase derived instance</returns>
        protected override RowCellAreaUIElementBase CreateRowCellAreaUIElement( UIElementsCollection oldElems )
        {
            // Check if there is already an element of this type in the old collection, if yes, reuse that
            // instead of creating a new one.
            FilterRowCellAreaUIElement filterRowCellAreaUIElement = 
                ( FilterRowCellAreaUIElement )UIElement.ExtractExistingElement( oldElems, typeof( FilterRowCellAreaUIElement ), true );

            if ( filterRowCellAreaUIElement == null )
                return new FilterRowCellAreaUIElement( this );

            return filterRowCellAreaUIElement;
        }

        /// <summary>
        /// Helper function for creating the row selector ui element
        /// </summary>
        /// <param name="oldElems">UIElements collection containing old items (before regenerating elements, if any)</param>
        /// <returns>RowSelectorUIElementBase derived instance</returns>
        protected override RowSelectorUIElementBase CreateRowSelectorUIElement( UIElementsCollection oldElems )
        {
            // check if there is already an element of this type in the old collection, if yes, reuse that
            // instead of creating a new one
            FilterRowSelectorUIElement filterRowSelectorUIElement =
                ( FilterRowSelectorUIElement )UIElement.ExtractExistingElement( oldElems, typeof( FilterRowSelectorUIElement ), true );

            if ( null == filterRowSelectorUIElement )
                return new FilterRowSelectorUIElement( this );

            return filterRowSelectorUIElement;
        }

        /// <summary>
        /// Helper function to create the PreRowAreaUIElement
        /// </summary>
        /// <param name="oldElems">UIElements collection</param>
        /// <returns>PreRowAreaUIElement or derived instance</returns>
        protected override PreRowAreaUIElement CreatePreRowAreaUIElement( UIElementsCollection oldElems )
        {
            // The pre-row area is reused in the same way whenever a matching element already
            // exists.
            PreRowAreaUIElement e = (PreRowAreaUIElement)UIElement.ExtractExistingElement( oldElems, typeof(PreRowAreaUIElement), true );

            if ( null != e )
                return e;

            return new PreRowAreaUIElement( this );
        }
    }
}
