using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeBandHiddenChanged event: the band whose hidden state is about to change.
	/// </summary>
	public class BeforeBandHiddenChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridBand band;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		public BeforeBandHiddenChangedEventArgs( UltraGridBand band )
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
