using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeGroupPosChanged event: the group headers about to be moved, swapped or sized.
	/// </summary>
	public class BeforeGroupPosChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private PosChanged posChanged;
		private GroupHeader[] groupHeaders;
		private PosChangedType posChangedType;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="posChanged">The pos changed of the event.</param>
		/// <param name="groupHeaders">The group headers of the event.</param>
		/// <param name="posChangedType">The pos changed type of the event.</param>
		public BeforeGroupPosChangedEventArgs( PosChanged posChanged, GroupHeader[] groupHeaders, PosChangedType posChangedType )
		{
			this.posChanged = posChanged;
			this.groupHeaders = groupHeaders;
			this.posChangedType = posChangedType;
		}

		/// <summary>
		/// The pos changed passed to the event.
		/// </summary>
		public PosChanged PosChanged
		{
			get { return this.posChanged; }
		}

		/// <summary>
		/// The group headers passed to the event.
		/// </summary>
		public GroupHeader[] GroupHeaders
		{
			get { return this.groupHeaders; }
		}

		/// <summary>
		/// The pos changed type passed to the event.
		/// </summary>
		public PosChangedType PosChangedType
		{
			get { return this.posChangedType; }
		}
	}
}
