/*
 * Scopes a child band's calc reference to one rows collection: the base receives the rows, the
 * band's reference and the band; the name is the band's, and the parent is the rows' reference.
 */
using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A child band under one rows collection: the band's reference scoped to the rows.
	/// </summary>
	internal class NestedBandReference : NestedReference
	{
		private UltraGridBand band;

		internal NestedBandReference( RowsCollection rows, UltraGridBand band )
			: base( rows, band.CalcReference, band )
		{
			this.band = band;
		}

		internal UltraGridBand Band
		{
			get { return this.band; }
		}

		internal override UltraGridBand BandContext
		{
			get { return this.band; }
		}

		public override string ElementName
		{
			get { return this.band.CalcReferenceName; }
		}

		public override RefBase BaseParent
		{
			get { return this.Rows.CalcReference; }
		}

		/// <summary>
		/// Disposed once either the band is no longer valid or the rows' reference is disposed.
		/// </summary>
		public override bool IsDisposedReference
		{
			get { return ! this.band.IsStillValid || this.Rows.CalcReference.IsDisposedReference; }
		}
	}
}
