using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Valsalor.InfoSys
{
public class NotificationService_cls
{
		
		// ************ eventlistenerlist declaration *****************
		public event ForeColorOfMainFormChangedEventHandler ForeColorOfMainFormChanged;
		public delegate void ForeColorOfMainFormChangedEventHandler(System.Drawing.Color newColor_p);
		
		public event TitelTestMainFormChanged_eventEventHandler TitelTestMainFormChanged_event;
		public delegate void TitelTestMainFormChanged_eventEventHandler();
		
		/// <summary>
		/// Private so the static instance is the only one; every raiser and listener shares it.
		/// </summary>
		private NotificationService_cls()
		{
		}
		
		// This is a singleton.
		private static NotificationService_cls singletonInstance = new NotificationService_cls();
		
		public static NotificationService_cls GetSingletonInstance()
		{
			return singletonInstance;
		}
		
// *********** Zuletzt bearbeitet auf: **************
// Tuesday, November 29, 2011 10:52:24
		public void OnForeColorOfMainFormChanged(System.Drawing.Color newColor_p)
		{
			// Raise the event by using the () operator.
			if ((ForeColorOfMainFormChanged != null))
			{
				// Handlers run in turn on the calling thread; an exception from one skips the
				// remaining handlers and reaches the caller.
				ForeColorOfMainFormChanged(newColor_p);
			}
			
		}
		
		//*********** Zuletzt bearbeitet auf: **************
		//Monday, November 08, 2010 14:19:41
		public void TitelTestMainFormChanged()
		{
			// Raise the event by using the () operator.
			if ((TitelTestMainFormChanged_event != null))
			{
				// Same calling rules as the colour event.
				TitelTestMainFormChanged_event();
			}
			
		}
}
	
}
