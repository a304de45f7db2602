#region Using directives
using System.Collections;
#endregion

namespace Infragistics.Win
{
	/// <summary>
	/// ValueList item enumerator class.
	/// </summary>
	public class ValueListItemEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="valueListItems"></param>
		public ValueListItemEnumerator( ValueListItemsCollection valueListItems )
			: base( valueListItems )
		{
		}

		/// <summary>
		/// Returns the item at the current position
		/// </summary>
		public new ValueListItem Current 
		{ 
			// Typed wrapper over the base enumerator's Current. Every element of this collection
			// is a ValueListItem, so the cast holds.
			get
			{
				return (ValueListItem)((IEnumerator)this).Current;
			}
		}
	}
}
