#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
	#region DragStrategyGroup

	/// <summary>
	/// Drag strategy used when moving groups.
	/// </summary>
	internal class DragStrategyGroup : DragStrategy
	{
		#region Constructors

		/// <summary>
		/// Adds no state of its own. The band and grid go to the base strategy, which keeps
		/// dragItems, csr and sameCSR.
		/// </summary>
		internal DragStrategyGroup( UltraGridBand band, UltraGrid grid )
			:
			base( band, grid )
		{
		}

		#endregion // Constructors

		#region BeginDrag - overriden

		/// <summary>
		/// Returns false only when AllowGroupMoving resolves to NotAllowed outside design mode. The
		/// drag column scroll region is still recorded in that case.
		/// </summary>
		internal override bool BeginDrag( HeaderBase headerItem )
		{
			bool isAllowedToMove = true;

			// Get the AllowGroupMoving setting's resolved value
			//
			AllowGroupMoving resolvedGroupMoveSetting = band.AllowGroupMovingResolved;

			// if the setting is NotAllowed, don't allow dragging of the group
			//
			if ( ( resolvedGroupMoveSetting == AllowGroupMoving.NotAllowed ) && 
				!band.Layout.Grid.DesignMode )
				isAllowedToMove = false;

			// call CreateDragItemsList
			//
			if ( isAllowedToMove  )
				CreateDragItemsList( headerItem );

			// determine the CSR containing the drag
			//
			Point mouseLoc = grid.EditorContainerControl.PointToClient(Control.MousePosition); 
			// The region under the mouse when the drag starts is stored in csr. Drop refuses the
			// move once sameCSR is false, meaning the mouse has left this region.
			ColScrollRegionsCollection colsr = grid.DisplayLayout.GetColScrollRegions( false ); 
			csr = colsr.GetRegionFromOrigin( mouseLoc.X );  
			sameCSR = true;

			return isAllowedToMove;
		}

		#endregion // BeginDrag - overriden

		#region IsDropValid - overriden

		/// <summary>
		/// A drop is valid only if it would change the visible order of the dragged groups.
		/// Dropping a single group back onto its own slot is rejected so that no move events fire.
		/// </summary>
		internal override bool IsDropValid( Point mouseLoc, DropLocationInfo dropLocationInfo, Rectangle itemBounds,bool isMultiSelectColumnChooser = false)
		{
			// if more than one item is being dragged then always return true
			//
			if (this.GetItemCount() > 1)
				return true;
            
			// Column targets and group targets both resolve to the GroupHeader carried in
			// dropLocationInfo. A column drop therefore targets the column's group.
			GroupHeader dropGroupHeader = null;

			// set the dropGroupHeader based on whether we are dropping on a column or a group...
			//
			if ( dropLocationInfo.IsDropTargetColumn )
				dropGroupHeader = dropLocationInfo.GroupHeader;
			else if ( dropLocationInfo.IsDropTargetGroup )
				dropGroupHeader = dropLocationInfo.GroupHeader;
			else
				return false;

			if ( null == dropGroupHeader )
				return false;

			// call GetDropLocation to determine and update the dropLocation value we were passed in
			this.GetDropLocation( dropLocationInfo, mouseLoc, itemBounds );

			// Make a clone of OrderedGroupsCollection.
			int newDropPos  = -1; 

			// This works on a cloned order list, so testing the drop does not touch the band. A
			// null result means the target group was one of the dragged items or was not found.
			List<HeaderBase> newOrderedGroups = CreateNewOrderedGroupHeaders( dropLocationInfo.GroupHeader, dropLocationInfo.DropLocation, ref newDropPos );

			if ( null == newOrderedGroups )
				return false;

			// CompareVisiblePositions returns true when the new order leaves the dragged groups
			// where they already are. That outcome is treated as an invalid drop.
			bool isValid = !DragStrategy.CompareVisiblePositions( newOrderedGroups, dragItems );
			// The clone is only needed for the comparison, so it is cleared before returning.
			DragStrategyGroup.CleanUp( newOrderedGroups, null );
			return isValid;
		}

		#endregion // IsDropValid - overriden

		#region Drop - overriden

		/// <summary>
		/// The steps run in a fixed order: build the new order, fire the cancellable before event,
		/// apply the order, then fire the after event. Returning false means nothing changed.
		/// Returning true without moving anything happens when the grid item is not a group header.
		/// </summary>
		internal override bool Drop( Point point, DropLocationInfo dropLocationInfo, Rectangle itemBounds )
		{
			// Don't allow the drop if the mouse has been moved out of
			// the CSR of the drag.
			//
			if ( !sameCSR ) 
				return false;  

			GridItemBase gridItem = dropLocationInfo.GridItem;

			// make sure the grid item is valid
			//
			if ( gridItem == null )
				return true;

			SelectChange selectChange = gridItem.SelectChangeType;

			// make sure the grid item is Group
			//
			if ( selectChange != SelectChange.Group )
				return true;

			GroupHeader gHeader = gridItem as GroupHeader;

			// make sure the grid item is a group header
			//
			if ( gHeader == null )
				return true;

			bool isFixedStateChanged = false;

			// This updates dropLocationInfo.DropLocation (Before or After) from the mouse point
			// before the new order is computed.
			GetDropLocation( dropLocationInfo, point, itemBounds );

			// Make a clone of OrderedGroupsCollection.
			//
			int newDropPos  = -1; 

			List<HeaderBase> orderedGroups  = this.CreateNewOrderedGroupHeaders( dropLocationInfo.GroupHeader, dropLocationInfo.DropLocation, ref newDropPos );

			// The clones carry each dragged group's new visible position and the fixed state taken
			// from the drop target. isFixedStateChanged reports whether any of them gains or loses
			// fixing.
			GroupsCollection  movedGroupsClone  = this.CreateMovedGroupsClone(orderedGroups, gHeader, out isFixedStateChanged );

			// newDropPos stays -1 only when CreateNewOrderedGroupHeaders bailed out. Any clones
			// already built are released before returning.
			if ( (null == orderedGroups) || (null == movedGroupsClone) || ( -1 == newDropPos ) ) 
			{
				DragStrategyGroup.CleanUp( orderedGroups, movedGroupsClone );
				return false;
			}

			// Invoke BeforeGroupMove Event
			//
			BeforeGroupPosChangedEventArgs eBefore;

			// PosChangedType is a flag set. FixedStateChanged is OR-ed in when dropping across the
			// fixed and unfixed boundary also pins or unpins the groups.
			PosChangedType positionChanged = PosChangedType.Moved;
			
			if ( isFixedStateChanged == true )
				positionChanged |= PosChangedType.FixedStateChanged;


			// The before event receives the clones, not the live groups, so handlers can inspect
			// the proposed positions and cancel before the band changes.
			eBefore = new BeforeGroupPosChangedEventArgs( PosChanged.Moved, DragStrategy.ToGroupHeaderArray( movedGroupsClone.All ),positionChanged );

			grid.FireBeforeGroupPosChanged( eBefore );

			// Check if cancelled
			//
			if ( eBefore.Cancel ) 
			{
				// On cancel, both the order clone and the group clones are released and the band
				// is left unchanged.
				DragStrategyGroup.CleanUp( orderedGroups, movedGroupsClone );
				return false;
			}

			// Set the new visible positions.
			//
			band.SetOrderedGroups( orderedGroups, DragStrategy.ToHeaderArray( movedGroupsClone ) );

			GroupsCollection  clonedGroups = new GroupsCollection( band );

			try 
			{
				for ( int i = 0; i < movedGroupsClone.Count; i++ ) 
				{
					// GetClonedFromGroup maps each clone back to the group it was cloned from, so
					// the after event can report the live groups. Exceptions are swallowed, and
					// clonedGroups may then hold only some of them.
					clonedGroups.Add( movedGroupsClone[i].GetClonedFromGroup() );
				}
			} 
			catch ( Exception ) {}

			// Invoke AfterGroupMove Event
			AfterGroupPosChangedEventArgs e = new AfterGroupPosChangedEventArgs(
				PosChanged.Moved, DragStrategy.ToGroupHeaderArray( clonedGroups.All ) ?? DragStrategy.ToGroupHeaderArray( movedGroupsClone.All ), positionChanged );

			// Call AfterGroupMove
			//
			grid.FireAfterGroupPosChanged( e );

			// clonedGroups contains live groups, yet ClearClonedGroups is still called on it after
			// the event. Anything done to its items must be checked against that call.
			CleanUp( orderedGroups, movedGroupsClone );
			if ( null != clonedGroups )
				clonedGroups.ClearClonedGroups();

			return true;
		} // Drop

		#endregion // Drop - overriden 
	
		#region CreateDragItemsList - overriden

		/// <summary>
		/// Dragging moves every selected group header in the band, in their current header order.
		/// If none are selected, only the clicked header moves. Returns false when nothing can be
		/// dragged.
		/// </summary>
		internal override bool CreateDragItemsList( HeaderBase headerItem )
		{
			dragItems.Clear( );

			HeadersCollection orderedHeaders = band.OrderedHeaders;
			if ( null != orderedHeaders )
			{
				// just add any selected groups to our collection
				//
				for ( int j = 0; j < orderedHeaders.Count;j++ )
				{
					// OrderedHeaders may mix column and group headers, so only entries whose
					// IsGroup is true are considered.
					HeaderBase item = orderedHeaders[j];

					// only include groups
					//
					if ( item.IsGroup )
					{
						GroupHeader gHeader = item as GroupHeader;

						// only include same-band groups that are selected
						//
						if ( null != gHeader && gHeader.Selected )
							dragItems.Add( gHeader );
					}
				}
			}

			// With no selection, the header under the mouse becomes the only drag item. Anything
			// that is not a GroupHeader cannot be group-dragged.
			if ( dragItems.Count == 0 )
			{
				GroupHeader gHeader = headerItem as GroupHeader;
				if ( null == gHeader )
					return false;
				
				dragItems.Add( gHeader );
			}

			return true;
		}

		#endregion // CreateDragItemsList - overriden

		#region IsGridItemValid - overriden

		protected override bool IsGridItemValid( GridItemBase gridItem )
		{
			return ( null != gridItem && gridItem.SelectChangeType == SelectChange.Group );
		}

		#endregion // IsGridItemValid - overriden

		#region Group Positioning/Ordering Code

		/// <summary>
		/// Returns the band's group header order as it would be after the drop. The dragged items
		/// are placed as one contiguous block at the drop point, keeping their relative order.
		/// </summary>
		internal List<HeaderBase> CreateNewOrderedGroupHeaders( GroupHeader dropGroupHeader, DropLocation dropLocation, ref int newDropPos )
		{
			// Make a clone of OrderedGroupsCollection.
			List<HeaderBase> returnList = band.GetOrderedGroupHeadersClone();

			if ( null != returnList )
			{
				// Get rid of the items that have been dragged (changing their positions)
				//
				for ( int i = 0; i < dragItems.Count; i++ )
				{
					try
					{
						// The dragged items are removed first, so the drop index is measured in
						// the list without them. For example, with order A B C D, dragging B and
						// dropping after D: removing B gives A C D, D is at index 2, After makes
						// the index 3, and the result is A C D B.
						returnList.Remove( dragItems[i] );
					}
					catch ( Exception )
					{
					}
				}

				// Get drop group index
				//
				int dropGroupIdx = -1;
				// count always moves in step with i, so dropGroupIdx is simply the index of the
				// drop group in the reduced list.
				int count = 0;
				for ( int i = 0; i < returnList.Count; i++, count++ )
				{
					if ( returnList[i] == dropGroupHeader )
					{
						dropGroupIdx = count;
						break;
					}
				}

				// If we don't find the drop group, just cancel the group positioning
				//
				if ( -1 == dropGroupIdx )
				{
					// We have to re-add the items we removed from the list.
					for ( int i = 0; i < dragItems.Count; i++ )
					{
						// The dragged items go back on the end before CleanUp clears the whole
						// list. Callers therefore only ever see null in this case.
						returnList.Add( dragItems[i] );
					}
					CleanUp( returnList, null );
					return null;
				}

				// Get the index at which the item is to be inserted
				//
				if ( DropLocation.After == dropLocation )
					dropGroupIdx ++;
				
				// Move items to destination
				// 
				for ( int i = dropGroupIdx, j = 0; j < dragItems.Count; j++, i++ )
				{
					// Inserting at increasing indexes keeps the dragged items in their original
					// relative order.
					returnList.Insert( i, dragItems[j] );
				}

				// Set the new dropPosition so the caller doesn't have to revalidate it
				//
				newDropPos = dropGroupIdx;
			}
			
			// When the band has no group order clone, this returns null and newDropPos stays -1.
			return returnList;
		}

		/// <summary>
		/// Builds detached clones of the dragged groups, not the live groups, with their positions
		/// in the proposed order. Each clone takes the drop group's fixed state: fixed on the same
		/// side when the drop group is fixed, unfixed otherwise.
		/// </summary>
		internal GroupsCollection CreateMovedGroupsClone( List<HeaderBase> orderedGroupHeadersClone, GroupHeader dropGroup, out bool fixedStateChanged )
		{
			fixedStateChanged = false;
			if ( null == orderedGroupHeadersClone )
				return null;

			GroupsCollection movedGroupsClone = new GroupsCollection( band );

			if ( null != movedGroupsClone )
			{
				UltraGridGroup newGroup = null;

				for ( int i = 0; i < dragItems.Count; i++ ) 
				{
					PositionInfo pInfo = new PositionInfo();

					GroupHeader currHeader = dragItems[i] as GroupHeader;

					if ( currHeader != null)
					{
						UltraGridGroup currGroup = currHeader.Group;
						// Clone(false) yields a separate group, so setting its position and fixed
						// state here leaves the live group untouched until Drop applies the order.
						newGroup = currGroup.Clone(false);
						
						pInfo.VisiblePos = (short)DragStrategy.GetNewVisiblePos( currHeader, orderedGroupHeadersClone );
						
						newGroup.SetPositionInfo( pInfo );
							
						if( ( null != newGroup ) )
						{
							movedGroupsClone.Add( newGroup );

							if ( null != dropGroup && newGroup.Header != null )
							{
								if ( dropGroup.FixedResolved == true )
								{
									newGroup.Header.InternalSetFixed( true );
									newGroup.Header.InternalSetFixOnRight( dropGroup.FixOnRight );
								}
								else 
									newGroup.Header.InternalSetFixed( false );
							}

							// This compares the clone's fixed state against the live header's. Any
							// difference sets the flag, and the flag is never reset.
							fixedStateChanged |= newGroup.Header.Fixed != currHeader.Fixed;
						}

						newGroup = null;
					}
				}
			}

			return movedGroupsClone;
		}


		/// <summary>
		/// Either argument may be null. The order list is only cleared, while the moved collection
		/// has its cloned groups released.
		/// </summary>
		internal static void CleanUp( List<HeaderBase> orderedGroupsClone, GroupsCollection movedGroups )
		{
			if ( null != orderedGroupsClone )
				orderedGroupsClone.Clear();

			if ( null != movedGroups )
				movedGroups.ClearClonedGroups();
		}

		#endregion // Group Positioning/Ordering Code
	}
	#endregion // DragStrategyGroup
}
