/*
 * Relays three notifications to all subscribers: a new main-form foreground colour, a title change
 * with no data, and an admin-mode on/off flag. Code gets the single shared object through
 * Instance(), subscribes to an event, and any caller of the matching method runs every handler
 * synchronously on its own thread.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Transactions;


namespace VALSALOR.PlmJobManager.JobServer
{ 
    public class NotificationService
    {
        public delegate void ForeColorOfMainFormChanged_EventEventHandler(System.Drawing.Color newColor_p);
        public delegate void TitelMainFormChanged_eventEventHandler();
        public delegate void AdminModeChanged_eventEventHandler(bool Enable_p);

        /// <summary>
        /// Built once by the static initializer; the private constructor prevents other instances,
        /// so raisers and subscribers share these event lists.
        /// </summary>
        private static NotificationService Instance_lp = new NotificationService();

        private NotificationService() { }

        public static NotificationService Instance()
        {
            return Instance_lp;
        }

        #region 'MainFormColor'
        public event ForeColorOfMainFormChanged_EventEventHandler ForeColorOfMainFormChanged_Event;

        public void ForeColorOfMainFormChanged(System.Drawing.Color newColor_p)
        {
            // Copying to a local first means a concurrent unsubscribe between check and call
            // cannot cause a NullReferenceException; with no subscribers nothing happens.
            ForeColorOfMainFormChanged_EventEventHandler handler = ForeColorOfMainFormChanged_Event;
            if (handler != null)
            {
                handler(newColor_p);
            }
        }
        #endregion 'MainFormColor'

        #region 'MainFormTitle'
        public event TitelMainFormChanged_eventEventHandler TitelMainFormChanged_event;

        public void TitelMainFormChanged()
        {
            TitelMainFormChanged_eventEventHandler handler = TitelMainFormChanged_event;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion 'MainFormTitle'

        #region'AdminMode'
        public event AdminModeChanged_eventEventHandler AdminModeChanged_event;

        public void AdminModeChanged(bool Enable_p)
        {
            // An exception from one handler stops the remaining handlers and reaches the caller.
            AdminModeChanged_eventEventHandler handler = AdminModeChanged_event;
            if (handler != null)
            {
                handler(Enable_p);
            }
        }
        #endregion'AdminMode'
    }

}   // namespace VALSALOR.PlmJobManager.JobServer
