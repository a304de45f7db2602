namespace Infragistics.Win
{
	using System;

	/// <summary>
	/// Event arguments used for the ValueListsinChanged event.  Changes in the ValueListsCollection,
	/// individual ValueLists, and the ValueListItems in the ValueListsItemCollection raise this event.
	/// </summary>
	/// <seealso cref="ValueListsCollection.ValueListsCollectionChanged"/>
	public class ValueListChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The parameterless constructor leaves ChangeType at its enum default and ValueListItem
		/// null.
		/// </summary>
		private ValueListChangeType changeType;
		private ValueListItem valueListItem;

		/// <summary>
		/// ValueListChangedEventArgs constructor
		/// </summary>
		public ValueListChangedEventArgs()
		{
		}

		/// <summary>
		/// ValueListChangedEventArgs constructor
		/// </summary>
		/// <param name="changeType">A <see cref="Infragistics.Win.ValueListChangeType"/> enumeration that signifies the type of change that occured.</param>
		/// <param name="valueListItem">The <see cref="Infragistics.Win.ValueListItem"/> that was affected by the change.</param>
		public ValueListChangedEventArgs( ValueListChangeType changeType, ValueListItem valueListItem )
		{
			this.changeType = changeType;
			// ValueListItem may be null when the change concerns a whole list or the collection
			// rather than one item.
			this.valueListItem = valueListItem;
		}

		/// <summary>
		/// A <see cref="Infragistics.Win.ValueListChangeType"/> enumeration that signifies the type of change that occured.
		/// </summary>
		public ValueListChangeType ChangeType { get{ return this.changeType; } }

		/// <summary>
		/// The <see cref="Infragistics.Win.ValueListItem"/> that was affected by the change.
		/// </summary>
		public ValueListItem ValueListItem { get{ return this.valueListItem; } }
	}
}
