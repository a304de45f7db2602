using System.Windows.Controls;

namespace WpfUserControlLibrary
{
    /// <summary>
    /// This sits on top of the User Control object. For some reason the controls protperties didn't extend
    /// to where i needed so i hd to create a new object
    /// </summary>
    public class MonitorObject
    {
        /// <summary>
        /// Wraps a WPF UserControl so it can be passed around as one object; the control given here
        /// is returned unchanged by MonitorUserControl.
        /// </summary>
        public MonitorObject(UserControl monitorUserControl)
        {
            this.goUsrControl = monitorUserControl;
        }

        private UserControl goUsrControl;

        public UserControl MonitorUserControl
        {
            get
            {
                return this.goUsrControl;
            }
        }
    }
}
