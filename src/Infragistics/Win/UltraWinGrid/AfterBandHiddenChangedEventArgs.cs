using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the AfterBandHiddenChanged event: the band whose hidden state changed.
	/// </summary>
	public class AfterBandHiddenChangedEventArgs : System.EventArgs
	{
		private UltraGridBand band;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		public AfterBandHiddenChangedEventArgs( UltraGridBand band )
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
