using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An object (a column) whose value lists the value list editor shows: the control they belong to
	/// and the collection.
	/// </summary>
	public interface IValueListsCollectionProvider
	{
		Control Control { get; }
		ValueListsCollection ValueLists { get; }
	}
}
