/*
 * Forms the abstract base for calc references tied to one rows collection inside an outer nesting
 * reference. Recalc deferral is taken from that nesting reference. Invalidation dirties the grid
 * element only when the rows may be visible on screen.
 */
using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	internal abstract class NestedReference : UltraGridRefBase 
	{
		#region Private Members
		private RowsCollection rows;
		private UltraGridRefBase nestingReference;
		#endregion // Private Members

		#region Constructor

		internal NestedReference( RowsCollection rows, UltraGridRefBase nestingReference, object context ) : base( rows.Layout, context )
		{
			if ( rows == null )
				throw new ArgumentNullException( "rows" );

			if ( nestingReference == null )
				throw new ArgumentNullException( "nestingReference" );

			this.nestingReference = nestingReference;
			this.rows = rows;
		}

		#endregion // Constructor

		#region Rows

		internal RowsCollection Rows
		{
			get
			{
				return this.rows;
			}
		}

		#endregion //Rows

		#region RecalcDeferred

		public override bool RecalcDeferred 
		{ 
			get 
			{
				return this.nestingReference.RecalcDeferred;
			} 
		}

		#endregion // RecalcDeferred

		#region InvalidateUIElement

		// Overrode InvalidateUIElement in Nested Reference for performance.
		//
		internal override void InvalidateUIElement( )
		{		
			// Skips the repaint whenever the rows cannot be on screen.
			if ( null != this.Rows && null != this.Layout )
			{
				if ( this.Rows.IsPotentiallyVisibleOnScreen )
					this.Layout.DirtyGridElement( );
			}
		}

		#endregion // InvalidateUIElement
	}
}
