namespace Infragistics.Shared
{
	/// <summary>
	/// An item a selection manager can select, drag and move the focus to.
	/// </summary>
	public interface ISelectableItem
	{
		/// <summary>True when the item can be dragged.</summary>
		bool IsDraggable { get; }

		/// <summary>True when the item can be selected.</summary>
		bool IsSelectable { get; }

		/// <summary>True when the item is selected.</summary>
		bool IsSelected { get; }

		/// <summary>True when the item takes the focus on tab.</summary>
		bool IsTabStop { get; }
	}
}
