using Infragistics.Win.UIActionNotification;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
    /// <summary>
    /// Notifies that a TileHeaderButton has been clicked
    /// </summary>
    public class TileHeaderButtonClickedEventArgs : UIActionEventArgs
    {
        #region Private Variables

        private TileHeaderButtonType buttonType;
        private UltraTile tile;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Only this library creates these arguments; the tile and button type are fixed once
        /// built.
        /// </summary>
        internal TileHeaderButtonClickedEventArgs(UIAction action, UltraTile tile, TileHeaderButtonType buttonType)
            : base(action)
        {
            // Both values are read-only afterwards, so every handler sees the same tile and
            // button.
            this.buttonType = buttonType;
            this.tile = tile;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The TileHeaderButtonType of the button that was clicked
        /// </summary>
        public TileHeaderButtonType ButtonType
        {
            get { return this.buttonType; }
        }

        /// <summary>
        /// The UltraTile that contains the TileHeaderButton that was clicked.
        /// </summary>
        public UltraTile Tile
        {
            get { return this.tile; }
        }

        #endregion Properties
    }
}
