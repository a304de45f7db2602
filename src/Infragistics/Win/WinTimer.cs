namespace Infragistics.Win
{
    using System.ComponentModel;
    using System.Windows.Forms;

    internal sealed class WinTimer : Timer
    {
      
        /// <summary>
        /// Initializes a new instance of the 
        /// System.Windows.Forms.Timer class by
        /// using the specified container.
        /// </summary>
        /// <param name="container">The System.ComponentModel.IContainer object to use as the container for the System.Windows.Forms.Timer.</param>
        internal WinTimer(System.ComponentModel.IContainer container) : base(container) { }

        /// <summary>
        /// Initializes a new instance of the System.Windows.Forms.Timer class.
        /// </summary>
        internal WinTimer() { }

        /// <summary>
        /// Gets/Sets whether the timer is enabled or disabled.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // The counter is raised only for the length of the base setter; finally lowers it
                // even on an exception, so it returns to its earlier value. Any exception from
                // base.Enabled is swallowed, so setting Enabled never throws.
                try
                {
                    Utilities.inWinTimerSetEnabled++;
                    base.Enabled = value;
                }    
                catch
                {
                    // do nothing
                }
                finally
                {
                    Utilities.inWinTimerSetEnabled--;
                }
            }
        }
    }
}
