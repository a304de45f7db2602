namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Links a synchronized band to the next synchronized band above it.
    /// </summary>
    internal class SynchedBandAbove
	{
        #region Private Vars

        private UltraGridBand band;
        private SynchedBandAbove synchBandAbove;

        #endregion Private Vars

		/// <summary>
		/// Each instance holds one band and the link to the next synchronized band above it,
		/// forming a chain that ends in null.
		/// </summary>
		public SynchedBandAbove(UltraGridBand band, SynchedBandAbove synchedBandAbove)
		{
			this.band = band;
			this.synchBandAbove = synchedBandAbove;	
		}

        #region Public Properties

        /// <summary>
        /// Synched band.
        /// </summary>
        public UltraGridBand Band 
        {
            get { return this.band; }
        }

        /// <summary>
        /// The next synchronized band above
        /// </summary>
        public SynchedBandAbove synchedBandAbove 
        {
            get { return this.synchBandAbove; }
        }

        #endregion Public Properties
	}
}
