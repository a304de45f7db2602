using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A member of the ValueList collection.
	/// </summary>
	public class FilterValueListItem : ValueListItem
	{
		
		#region Constructor

		/// <summary>
		/// Internal constructor used to initialize a ValueListItem when the valuelist is needed as a filter.            
		/// </summary>
		internal FilterValueListItem( object dataValue )
			: base(dataValue)
		{
		}

		/// <summary>
		/// Same as the single-value form, but also takes display text for the filter list.
		/// </summary>
		internal FilterValueListItem( object dataValue, string displayText )
			: base(dataValue, displayText)
		{
		}

		/// <summary>
		/// Deserialization constructor; the base restores the item's state from the serialization
		/// info.
		/// </summary>
		internal FilterValueListItem( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
			: base(info, context)
		{
		}
        
		#endregion	// Constructor

	}	
}
