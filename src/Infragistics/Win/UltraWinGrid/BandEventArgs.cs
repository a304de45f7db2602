using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for events that concern a band.
	/// </summary>
	public class BandEventArgs : System.EventArgs
	{
		private UltraGridBand band;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		public BandEventArgs( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// The band passed to the event.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}
	}
}
