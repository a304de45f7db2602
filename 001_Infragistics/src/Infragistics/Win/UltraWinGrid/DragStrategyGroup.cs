/*
 * Moves group headers of a band to a new place in its group order by drag and drop. BeginDrag
 * checks whether group moving is allowed, gathers the dragged headers into dragItems and records
 * the column scroll region under the cursor. IsDropValid and Drop both build a trial copy of the
 * band's ordered group headers with the dragged items moved next to the drop target. Drop also
 * clones the moved groups with their new visible positions and fixed state, fires the cancellable
 * before event, applies the new order to the band and then fires the after event. Cloned lists and
 * groups are released through CleanUp once they are no longer needed.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
  internal class DragStrategyGroup : DragStrategy
  {
    internal DragStrategyGroup(UltraGridBand band, UltraGrid grid) : base(band, grid) { }

    #region Methods

    #region BeginDrag
    internal override bool BeginDrag(HeaderBase headerItem)
    {
      bool validToDrag = true;

      // if there are no "selected" headers, we need to check the headerItem
      // when the bands AllowGroupMovingResolved is NotAllowed.
      AllowGroupMoving allowGroupMovingcol = this.band.AllowGroupMovingResolved;
      // Design mode ignores the NotAllowed setting, so groups can still be rearranged at design
      // time.
      if (AllowGroupMoving.NotAllowed == allowGroupMovingcol && !this.band.Layout.Grid.DesignMode)
      {
        validToDrag = false;
      }

      // When dragging is not allowed, dragItems is left as it was, but the scroll region below is
      // still recorded.
      if (validToDrag)
        this.CreateDragItemsList(headerItem);

      // The cursor is converted to grid client coordinates so that its X value can locate the
      // column scroll region the drag starts in.
      Point mousePoint = this.grid.EditorContainerControl.PointToClient(Cursor.Position);
      ColScrollRegionsCollection colScrollRegions = this.grid.DisplayLayout.GetColScrollRegions(false);
      this.csr = colScrollRegions.GetRegionFromOrigin(mousePoint.X);
      this.sameCSR = true;
      return validToDrag;
    }
    #endregion // BeginDrag

    #region IsDropValid
    internal override bool IsDropValid(
      Point mouseLoc,
      DropLocationInfo dropLocationInfo,
      Rectangle itemBounds,
      bool isMultiSelectColumnChooser = false)
    {
      // With more than one dragged group, any drop target is accepted and no position comparison
      // is made.
      if (this.GetItemCount() > 1) return true;
      GroupHeader dropGroupHeader = null;

      // Whether the target is a column or a group, the group header of the drop location is used;
      // any other target rejects the drop.
      if (dropLocationInfo.IsDropTargetColumn)
        dropGroupHeader = dropLocationInfo.GroupHeader;
      else if (dropLocationInfo.IsDropTargetGroup)
        dropGroupHeader = dropLocationInfo.GroupHeader;
      else
        return false;

      if (null == dropGroupHeader) return false;
      // This fills in dropLocationInfo.DropLocation (before or after), which decides the insertion
      // point below.
      this.GetDropLocation(dropLocationInfo, mouseLoc, itemBounds);
      int newDropPos = -1;

      List<HeaderBase> orderedGroupHeadersClone = this.CreateNewOrderedGroupHeaders(dropLocationInfo.GroupHeader, dropLocationInfo.DropLocation, ref newDropPos);
      if (orderedGroupHeadersClone == null) return false;

      // A drop is only valid if it would change positions, so dropping a group back onto its
      // current place is rejected.
      bool isSamePos = DragStrategy.CompareVisiblePositions(orderedGroupHeadersClone, this.dragItems);
      DragStrategyGroup.CleanUp(orderedGroupHeadersClone, null);
      return !isSamePos;
    }
    #endregion IsDropValid

    #region Drop
    internal override bool Drop(Point point, DropLocationInfo dropLocationInfo, Rectangle itemBounds)
    {
      // Drop returns false if sameCSR has been cleared.
      if (!this.sameCSR)
        return false;

      GridItemBase gridItem = dropLocationInfo.GridItem;

      // A target that is null or not a group header falls through to return true with no change to
      // the order.
      if (null != gridItem)
      {
        SelectChange selectChange = gridItem.SelectChangeType;

        if (SelectChange.Group == selectChange)
        {
          GroupHeader gridHeader = gridItem as GroupHeader;

          if (null != gridHeader)
          {
            bool fixedStateChanged = false;
            this.GetDropLocation(dropLocationInfo, point, itemBounds);
            int newDropPos = -1;
            List<HeaderBase> orderedGroupHeadersClone = this.CreateNewOrderedGroupHeaders(dropLocationInfo.GroupHeader, dropLocationInfo.DropLocation, ref newDropPos);
            // CreateMovedGroupsClone returns null for a null list, so it can run before the null
            // checks that follow.
            GroupsCollection movedGroups = this.CreateMovedGroupsClone(orderedGroupHeadersClone, gridHeader, out fixedStateChanged);

            if (null == orderedGroupHeadersClone ||
                null == movedGroups ||
                -1 == newDropPos)
            {
              DragStrategyGroup.CleanUp(orderedGroupHeadersClone, movedGroups);
              return false;
            }

            // FixedStateChanged is added to Moved when any dropped group takes on a different
            // fixed state from its drop target.
            PosChangedType posChanged = PosChangedType.Moved;
            if (fixedStateChanged)
              posChanged |= PosChangedType.FixedStateChanged;

            // The event sees the cloned groups with their proposed positions; the band is not
            // changed until after it returns uncancelled.
            BeforeGroupPosChangedEventArgs e = new BeforeGroupPosChangedEventArgs(PosChanged.Moved, DragStrategy.ToGroupHeaderArray(movedGroups.All), posChanged);
            this.grid.FireBeforeGroupPosChanged(e);

            if (e.Cancel)
            {
              DragStrategyGroup.CleanUp(orderedGroupHeadersClone, movedGroups);
              return false;
            }

            this.band.SetOrderedGroups(orderedGroupHeadersClone, DragStrategy.ToHeaderArray(movedGroups));

            // Use GetClonedFromGroup to retain the level in the cloned group.
            GroupsCollection movedGroups1 = new GroupsCollection(this.band);
            try {
                // Any exception while cloning is swallowed, so movedGroups1 may hold fewer groups
                // than movedGroups.
                for ( int i = 0; i < movedGroups.Count; i++ )
                {
                    movedGroups1.Add( movedGroups[i].GetClonedFromGroup() );
                }
            }
            catch (Exception) {}

            // If converting movedGroups1 gives null, the after event falls back to the cloned
            // movedGroups.
            AfterGroupPosChangedEventArgs f = new AfterGroupPosChangedEventArgs(PosChanged.Moved, DragStrategy.ToGroupHeaderArray(movedGroups1.All) == null ? DragStrategy.ToGroupHeaderArray(movedGroups.All) : DragStrategy.ToGroupHeaderArray(movedGroups1.All), posChanged);
            this.grid.FireAfterGroupPosChanged(f);
            CleanUp(orderedGroupHeadersClone, movedGroups);

            // Discard any usage of cloned groups.
            if (movedGroups1 != null)
                movedGroups1.ClearClonedGroups();
          }
        }
      }
      return true;
    }
    #endregion Drop

    #region CreateDragItemsList
    /// <summary>
    /// Headers are taken in the band's current order, so several selected groups keep their
    /// relative order when dropped.
    /// </summary>
    internal override bool CreateDragItemsList(HeaderBase headerItem)
    {
      // we need to recreate this list each time since the selections
      // on the GroupHeaders might have changed since the last time we were here.
      this.dragItems.Clear();

      HeadersCollection orderedGroupHeaders = this.band.OrderedHeaders;

      if (null != orderedGroupHeaders)
      {
        for (int i = 0; i < orderedGroupHeaders.Count; i++)
        {
          HeaderBase headerBase = orderedGroupHeaders[i];
          if (headerBase.IsGroup)
          {
            GroupHeader groupHeader = headerBase as GroupHeader;
            if (null != groupHeader && groupHeader.Selected)
              this.dragItems.Add(groupHeader);
          }
        }
      }

      // With no selected group, the clicked header is dragged alone; returns false if it is not a
      // group header.
      if ( this.dragItems.Count == 0 )
      {
          GroupHeader gh = headerItem as GroupHeader;
          if ( null == gh )
              return false;
          dragItems.Add( gh );
      }

      return true;
    }
    #endregion CreateDragItemsList

    #region IsGridItemValid
    protected override bool IsGridItemValid(GridItemBase gridItem)
    {
      if (null != gridItem)
        return SelectChange.Group == gridItem.SelectChangeType;
      else
        return false;
    }
    #endregion IsGridItemValid

    #region CreateNewOrderedGroupHeaders
    /// <summary>
    /// Example: order [A,B,C,D] with B dragged onto D After removes B to give [A,C,D], finds D at
    /// index 2, moves to 3 because of After, and gives [A,C,D,B] with newDropPos 3. Before on D
    /// would give [A,C,B,D] with newDropPos 2.
    /// </summary>
    internal List<HeaderBase> CreateNewOrderedGroupHeaders(GroupHeader dropGroupHeader, DropLocation dropLocation, ref int newDropPos)
    {
      List<HeaderBase> orderedGroupHeadersClone = this.band.GetOrderedGroupHeadersClone();

      if (null != orderedGroupHeadersClone)
      {
        // first - remove the dragItems from the list so that they won't be overwritten
        for (int i = 0; i < this.dragItems.Count; i++)
        {
          try
          {
            // List.Remove returns false rather than throwing when the item is absent, so missing
            // drag items are skipped.
            orderedGroupHeadersClone.Remove(dragItems[i]);
          }
          catch (Exception) { }
        }

        int currIndex = 0;
        int dropItemIndex = -1;

        // now - define the new index of the drop item
        for (int i = 0; i < orderedGroupHeadersClone.Count; i++)
        {
          // Headers are compared by reference, so a drop target that is itself a dragged item was
          // removed above and is not found.
          if (orderedGroupHeadersClone[i] == dropGroupHeader)
          {
            dropItemIndex = currIndex;
            break;
          }
          currIndex++;
        }

        // next - add the dragItems back into the list
        if (-1 == dropItemIndex)
        {
          for (int i = 0; i < this.dragItems.Count; i++)
            orderedGroupHeadersClone.Add(dragItems[i]);

          DragStrategyGroup.CleanUp(orderedGroupHeadersClone, null);
          return null;
        }

        if (DropLocation.After == dropLocation)
          dropItemIndex++;

        int addAt = dropItemIndex;
        // The dragged items are inserted one after another from the drop index, so their order
        // within dragItems is kept.
        for (int i = 0; i < dragItems.Count; i++)
          orderedGroupHeadersClone.Insert(addAt++, dragItems[i]);

        newDropPos = dropItemIndex;
      }

      return orderedGroupHeadersClone;
    }
    #endregion CreateNewOrderedGroupHeaders

    #region CreateMovedGroupsClone
    /// <summary>
    /// Each dragged group is cloned and given the visible position its header has in the trial
    /// order, so the real groups stay unchanged until Drop applies the order.
    /// </summary>
    internal GroupsCollection CreateMovedGroupsClone(List<HeaderBase> orderedGroupHeadersClone, GroupHeader dropGroup, out bool fixedStateChanged)
    {
      fixedStateChanged = false;
      if (null == orderedGroupHeadersClone)
        return null;

      GroupsCollection movedGroups = new GroupsCollection(this.band);

      if (null != movedGroups)
      {
        UltraGridGroup clonedGroup = null;

        for (int i = 0; i < this.dragItems.Count; i++)
        {
          PositionInfo posInfo = new PositionInfo();
          GroupHeader groupHeader = this.dragItems[i] as GroupHeader;

          if (null != groupHeader)
          {
            UltraGridGroup group = groupHeader.Group;
            clonedGroup = group.Clone(false);
            posInfo.VisiblePos = (short)DragStrategy.GetNewVisiblePos(groupHeader, orderedGroupHeadersClone);
            clonedGroup.SetPositionInfo(posInfo);

            if (null != clonedGroup)
            {
              movedGroups.Add(clonedGroup);
              // if we've got a dropgroup specified, we need to use the fixed resolved information
              // instead of the fixed state, so that the column is fixed if it's fixed due to the group it was 
              // dropped on being fixed
              if (dropGroup != null && clonedGroup.Header != null)
              {
                  if (dropGroup.FixedResolved)
                  {
                      clonedGroup.Header.InternalSetFixed(true);
                      clonedGroup.Header.InternalSetFixOnRight(dropGroup.FixOnRight);
                  }
                  else
                  {
                      clonedGroup.Header.InternalSetFixed(false);
                  }
              }

              // The flag builds up with OR, so it is true if any clone's fixed state differs from
              // its original header.
              fixedStateChanged |= (clonedGroup.Header.Fixed != groupHeader.Fixed);
            }
            clonedGroup = null;
          }
        }
      }
      return movedGroups;
    }
    #endregion CreateMovedGroupsClone

    #endregion // Methods

    #region CleanUp
    /// <summary>
    /// Either argument may be null; the list is only cleared and the cloned groups released, and
    /// nothing is applied to the band.
    /// </summary>
    internal static void CleanUp(List<HeaderBase> orderedGroupsClone, GroupsCollection movedGroups)
    {
        if (null != orderedGroupsClone)
            orderedGroupsClone.Clear();

        if (null != movedGroups)
            movedGroups.ClearClonedGroups();
    }
    #endregion CleanUp
  }
}
