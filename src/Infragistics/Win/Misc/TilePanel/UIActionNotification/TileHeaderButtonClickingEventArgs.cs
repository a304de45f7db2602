using Infragistics.Win.UIActionNotification;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
    /// <summary>
    /// Notifies that a TileHeaderButton is being clicked
    /// </summary>
    public class TileHeaderButtonClickingEventArgs : UIActionCancelableEventArgs
    {
        #region Private Variables

        private TileHeaderButtonType buttonType;
        private UltraTile tile;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Raised before the click takes effect; the base type carries the cancel flag handlers may
        /// set.
        /// </summary>
        internal TileHeaderButtonClickingEventArgs(UIAction action, UltraTile tile, TileHeaderButtonType buttonType)
            : base(action)
        {
            // Both values are read-only, so cancelling handlers cannot redirect the click to
            // another tile or button.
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
