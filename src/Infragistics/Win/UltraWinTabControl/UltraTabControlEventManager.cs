using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Enables, disables and counts the events of a tab control.
	/// </summary>
	public class UltraTabControlEventManager : EventManagerBase
	{
		private UltraTabControlBase tabControl;

		/// <summary>
		/// Initializes a new instance for the tab control.
		/// </summary>
		public UltraTabControlEventManager( UltraTabControlBase tabControl ) : base( Enum.GetValues( typeof( UltraTabControlEventId ) ).Length )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Returns true while the event's handlers run.
		/// </summary>
		public bool InProgress( UltraTabControlEventId eventid )
		{
			return base.InProgress( (int)eventid );
		}

		/// <summary>
		/// Returns true when the event is enabled.
		/// </summary>
		public bool IsEnabled( UltraTabControlEventId eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Enables or disables the event.
		/// </summary>
		public void SetEnabled( UltraTabControlEventId eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		internal bool CanFireEvent( UltraTabControlEventId eventid )
		{
			return this.IsEnabled( eventid );
		}

		internal void IncrementInProgress( UltraTabControlEventId eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress( UltraTabControlEventId eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}
	}
}
