/*
 * Reports false for draggable, selectable, selected and tab stop, so elements mapped to it take no
 * part in selection or dragging.
 */
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
  internal class NonSelectableItem : ISelectableItem
  {
    bool ISelectableItem.IsDraggable
    {
      get { return false; }
    }

    bool ISelectableItem.IsSelectable
    {
      get { return false; }
    }

    bool ISelectableItem.IsSelected
    {
      get { return false; }
    }

    bool ISelectableItem.IsTabStop
    {
      get { return false; }
    }
  }
}
