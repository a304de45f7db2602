using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Counts the grid's events in progress and turns each of them on or off.
	/// </summary>
	public class GridEventManager : EventManagerBase
	{
		private UltraGrid grid;

		internal GridEventManager( UltraGrid grid ) : base( Enum.GetValues( typeof( GridEventIds ) ).Length )
		{
			this.grid = grid;
		}

		/// <summary>
		/// The grid whose events are managed.
		/// </summary>
		public UltraGrid Grid
		{
			get { return this.grid; }
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		public bool InProgress( GridEventIds eventId )
		{
			return base.InProgress( (int)eventId );
		}

		/// <summary>
		/// Returns true when the event is turned on.
		/// </summary>
		public bool IsEnabled( GridEventIds eventId )
		{
			return base.IsEnabled( (int)eventId );
		}

		/// <summary>
		/// Turns the event on or off.
		/// </summary>
		public void SetEnabled( GridEventIds eventId, bool enabled )
		{
			base.SetEnabled( (int)eventId, enabled );
		}

		internal void IncrementInProgress( GridEventIds eventId )
		{
			base.IncrementInProgress( (int)eventId );
		}

		internal void DecrementInProgress( GridEventIds eventId )
		{
			base.DecrementInProgress( (int)eventId );
		}
	}
}
