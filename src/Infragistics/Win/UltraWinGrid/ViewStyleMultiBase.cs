namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// This is a base class that is the multi-band view style base class
	/// </summary>
	internal abstract class ViewStyleMultiBase : ViewStyleBase
	{
		internal ViewStyleMultiBase( UltraGridLayout layout ) : base( layout ) 
		{
		}

        internal override bool IsMultiBandDisplay { get { return true; } }

		/// <summary>
		/// returns whether the given row is the last row in the layout
		/// </summary>
		internal override bool IsLastRow( UltraGridRow row )
		{
            // A row is not last if it has a later sibling, an expanded child, or a sibling in a
            // later sibling band. The same test without children is then applied to each ancestor.
            if ( row.HasNextSibling(false, true, IncludeRowTypes.SpecialRows) || (row.Expanded && row.HasChild(true, IncludeRowTypes.SpecialRows)) || row.HasSiblingInNextSiblingBand(true) )
				return false;

			UltraGridRow rowParent = row.ParentRow;

			while ( rowParent != null )
			{
				if ( rowParent.HasNextSibling(false, true, IncludeRowTypes.SpecialRows) || rowParent.HasSiblingInNextSiblingBand(true) )
					return false;

				rowParent = rowParent.ParentRow;
			}

			return true;
		}

		/// <summary>
		/// returns the last row in layout which may include hierarchical
		/// rows
		/// </summary>
		internal override UltraGridRow LastRow
		{
			get
			{
				UltraGridRow lastRow = null;
                // Starts at the base class's last row and follows GetNextVisibleRow to the end, so
                // rows expanded beneath it are included.
                for (UltraGridRow row = base.LastRow; row != null; row = row.GetNextVisibleRow())
					lastRow = row;
				return lastRow;
			}
		}		
	}
}
