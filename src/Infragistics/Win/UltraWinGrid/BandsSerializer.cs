using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// The bands collection.
    /// </summary>
    /// <remarks>
    /// The collection accessed via the index property represents a collection of
    /// all the UltraGridBands in an Ultragrid Component.  Each band object identifies
    /// the columns that make up that band.  
    /// </remarks>
    [
    Editor(typeof(BandsCollectionUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))
    ]
    [TypeConverter(typeof(BandsCollectionConverter))]
    public class BandsSerializer : BandsCollection  
    {
        /// <summary>
        /// Method used internally by the control when loading object state from code.
        /// </summary>
        /// <param name="layout">The associated layout.</param>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public BandsSerializer( UltraGridLayout layout ): base( layout )
        {
		}

		/// <summary>
		/// Method used internally by the control when loading object state from code.
		/// </summary>
		/// <param name="obj">UltraGridBand object to add.</param>
		[ EditorBrowsableAttribute(EditorBrowsableState.Never) ]
		public int Add( object obj )
		{
            // Only non-null UltraGridBand instances are accepted. Anything else throws before the
            // collection is changed.
            if ( obj == null )
                throw new System.ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_22"));
            
            if ( !(obj is UltraGridBand))
                throw new System.ArgumentException(Shared.SR.GetString("LE_ArgumentException_23"));
            
			return this.InternalAdd( obj as UltraGridBand );
		}
    }
}
