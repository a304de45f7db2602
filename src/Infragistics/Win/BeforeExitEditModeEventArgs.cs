namespace Infragistics.Win
{
    using System.ComponentModel;
    using Infragistics.Shared;
    using System.Windows.Forms;

    /// <summary>
    /// Event arguments for the <see cref="EmbeddableEditorBase.BeforeExitEditMode"/> event.
    /// </summary>
    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Both flags are fixed at construction; only the inherited Cancel can be changed by
        /// handlers.
        /// </summary>
        private bool applyChanges;
        private bool isForcingExit;

        /// <summary>
        /// Creates an instance of the event arguments using the input parameters.
        /// </summary>
        /// <param name="applyChanges">Whether to apply changes.</param>
        public BeforeExitEditModeEventArgs(bool applyChanges)
        {
            // IsForcingExit stays false with this overload.
            this.applyChanges = applyChanges;
        }

        /// <summary>
        /// Creates an instance of the event arguments using the input parameters.
        /// </summary>
        /// <param name="applyChanges">Whether to apply changes.</param>
        /// <param name="isForcingExit">Whether to forceably exit edit mode.</param>
        public BeforeExitEditModeEventArgs(bool applyChanges, bool isForcingExit)
            : this(applyChanges)
        {
            // Chains to the single-argument constructor so ApplyChanges is set in one place.
            this.isForcingExit = isForcingExit;
        }

        /// <summary>
        /// Indicated whether to apply changes before exiting edit mode.
        /// </summary>
        public bool ApplyChanges
        {
            get { return this.applyChanges; }
        }

        /// <summary>
        /// Forcefully exit edit mode.
        /// </summary>
        public bool IsForcingExit
        {
            get { return this.isForcingExit; }
        }
    }
}
