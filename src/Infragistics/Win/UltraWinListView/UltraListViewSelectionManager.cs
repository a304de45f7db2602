/*
 * Every selection change follows the same path: a method builds a proposed selection in a new
 * UltraListViewSelectedItemsCollection, passes it to FireItemSelectionChanging, and only if no
 * handler cancels does it copy the proposal into listView.SelectedItems, raise
 * ItemSelectionChanged and call NotifySelectionChanged. The public select methods return true when
 * the change was cancelled or refused for a disabled item. The pivot item, which falls back to the
 * active item, anchors range selection by visible index. The class also supplies the inner client
 * rectangle and timer interval used for drag scrolling.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Infragistics.Win.UltraWinListView
{
	internal class UltraListViewSelectionManager
	{
		private UltraListView listView;

		internal UltraListViewSelectionManager( UltraListView listView )
		{
			this.listView = listView;
        }
		
		#region Properties

		#region BoundsToScroll

		/// <summary>
		/// Shrinks the client area by the threshold on every side (the shift by one doubles it).
		/// For example, a 200x100 client at (0,0) gives (16,16) with size 168x68; a client narrower
		/// than 32 pixels gives a negative width.
		/// </summary>
		public Rectangle NoDragScrollArea
		{
			get
			{
				Rectangle rect = this.listView.GetClientArea(false);
				rect.Y += dragScrollThreshold.Y;
				rect.Height -= dragScrollThreshold.Y << 1;
				rect.X += dragScrollThreshold.X;
				rect.Width -= dragScrollThreshold.X << 1;

				return rect;
			}
		}

		/// <summary>
		/// Static, so one value is shared by every selection manager; 16 pixels on each axis.
		/// </summary>
		internal static Point dragScrollThreshold = new Point( 16, 16 );

		#endregion BoundsToScroll

		#region PivotItem

		/// <summary>
		/// A pivot that now belongs to another control is dropped, and a missing pivot is replaced
		/// by the current ActiveItem, which itself may be null.
		/// </summary>
		public UltraListViewItem PivotItem
		{
			get
			{
				if ( this.pivotItem != null && this.pivotItem.Control != this.listView )
					this.pivotItem = null;

				if (this.pivotItem == null)
				{
					this.pivotItem = this.listView.ActiveItem;
				}

				return pivotItem;
			}
			set
			{
				pivotItem = value;
			}
		}

		private UltraListViewItem pivotItem;

		#endregion PivotItem

		#region InitialSelection

		/// <summary>
		/// Created empty on first access and kept for the life of this manager.
		/// </summary>
		public UltraListViewSelectedItemsCollection InitialSelection
		{
			get
			{
				if ( this.initialSelection == null )
					this.initialSelection = new UltraListViewSelectedItemsCollection( this.listView, false );
				return this.initialSelection;
			}
		}

		private UltraListViewSelectedItemsCollection initialSelection;
		
		#endregion InitialSelection
		
		#region SelectionStrategy

		/// <summary>
		/// Returns a new strategy object on every get, chosen from the resolved SelectionType; any
		/// value other than None or Single gets the extended strategy.
		/// </summary>
		public ISelectionStrategy SelectionStrategy
		{
			get
			{

				switch ( this.listView.ItemSettingsResolved.SelectionType )
				{
					case SelectionType.None:
						return new SelectionStrategyNone( this.listView );
					case SelectionType.Single:
						return new SelectionStrategySingle( this.listView );
					case SelectionType.Extended:
					default:
						return new SelectionStrategyExtended( this.listView, false );
				}
			}
		}

		#endregion SelectionStrategy

		#region SelectedColumn
		public UltraListViewColumnBase SelectedColumn
		{
			get
			{
				return this.selectedColumn;
			}
			set
			{
				this.selectedColumn = value;
			}
		}

		private UltraListViewColumnBase selectedColumn;
		#endregion SelectedColumn

		#endregion Properties

		#region Private/Internal Methods

		/// <summary>
		/// Returns true when a handler cancels. The old selection is copied to an array before the
		/// event fires, and on success OnItemStateChange runs for the symmetric difference before
		/// the caller updates SelectedItems. For example, old {A,B} and new {B,C} give affected
		/// items {A,C}; identical selections raise no state change.
		/// </summary>
		private bool FireItemSelectionChanging( ref UltraListViewSelectedItemsCollection newSelection )
		{
			UltraListViewItem[] oldSelectedItems	= null;
			UltraListViewItem[] newSelectedItems	= null;
			UltraListViewSelectedItemsCollection MLVitems = this.listView.SelectedItems;

			if (MLVitems.Count > 0)
			{
				oldSelectedItems = new UltraListViewItem[MLVitems.Count];
				MLVitems.CopyTo(oldSelectedItems, 0);
			}

			ItemSelectionChangingEventArgs e = 
				new ItemSelectionChangingEventArgs( newSelection );
			this.listView.EventManager.FireEvent( UltraListViewEventIds.ItemSelectionChanging, e );
	
			// Raise the state change for any item found in one list and not the other.
			//
			if (!e.Cancel)
			{
				if (newSelection.Count > 0)
				{
					newSelectedItems = new UltraListViewItem[newSelection.Count];
					newSelection.CopyTo(newSelectedItems, 0);
				}

				int capacity = ((oldSelectedItems != null)?oldSelectedItems.Length:0) + 
					((newSelectedItems != null)?newSelectedItems.Length:0);
				System.Collections.ArrayList affectedItems = new ArrayList(capacity);

				if (capacity > 0)
				{
					// items that are no longer selected
					if (oldSelectedItems != null)
					{
						for (int i = 0; i < oldSelectedItems.Length; i++)
						{
							UltraListViewItem item = oldSelectedItems[i];
							if (!ContainsItem(newSelectedItems, item))
								affectedItems.Add(item);
						}
					}

					// items that are newly selected
					if (newSelectedItems != null)
					{
						for (int i = 0; i < newSelectedItems.Length; i++)
						{
							UltraListViewItem item = newSelectedItems[i];
							if (!ContainsItem(oldSelectedItems, item))
								affectedItems.Add(item);
						}
					}

					UltraListViewItem[] changedItems = (UltraListViewItem[])affectedItems.ToArray(typeof(UltraListViewItem));
					if (changedItems.Length != 0)
						this.listView.OnItemStateChange(changedItems, ItemStates.Selected);
				}
			}

			return e.Cancel;
		}

		/// <summary>
		/// A null array counts as empty; matching is by reference, and the linear scan makes the
		/// difference computation quadratic in selection size.
		/// </summary>
		private static bool ContainsItem( UltraListViewItem[] items, UltraListViewItem item )
		{
			if (items == null)
				return false;

			for (int i = 0; i < items.Length; i++)
			{
				if (object.ReferenceEquals(items[i], item))
					return true;
			}

			return false;
		}

		private void FireItemSelectionChanged()
		{
			ItemSelectionChangedEventArgs e = new ItemSelectionChangedEventArgs( this.listView );
			this.listView.EventManager.FireEvent( UltraListViewEventIds.ItemSelectionChanged, e );
        }

		#endregion Private/Internal Methods

		#region Public Methods

		/// <summary>
		/// Returns false without raising events when the item is already the only selected item.
		/// With SelectionType None under UI rules the existing selection is cleared and nothing is
		/// added, so the events still fire for an empty selection; with Single the selection is
		/// always replaced by the one item.
		/// </summary>
		public bool SelectItem( UltraListViewItem item, bool clearExistingSelection, bool enforceUIRules )
		{
			if ( null == item )
				throw new System.ArgumentNullException( "item", Shared.SR.GetString("Exception_CannotSelectItemFromDifferentCollection") );

			if ( this.listView.Items != item.ItemsCollection )
				throw new System.Exception( Shared.SR.GetString("Exception_CannotSelectItemFromDifferentCollection") );

			if ( enforceUIRules && !this.listView.ItemSettingsResolved.IsEnabled(item) )
				return true;

			if (item.IsSelected && this.listView.SelectedItems.Count == 1)
				return false;

			UltraListViewSelectedItemsCollection newSelection = 
				new UltraListViewSelectedItemsCollection( this.listView, false );

			SelectionType selectionType = this.listView.ItemSettingsResolved.SelectionType;

			bool skipBecauseOfNoUIRules = enforceUIRules && selectionType == SelectionType.None;

			bool selectOnSelectionTypeSingle = !skipBecauseOfNoUIRules && selectionType == SelectionType.Single;

			if ( skipBecauseOfNoUIRules || selectOnSelectionTypeSingle )
				clearExistingSelection = true;

			if ( !clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			if ( !skipBecauseOfNoUIRules )
				newSelection.Add( item );

			bool cancelled = this.FireItemSelectionChanging( ref newSelection );
			
			if ( !cancelled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged();
				this.listView.NotifySelectionChanged();
			}

			return cancelled;
		}

		/// <summary>
		/// The enabled check always applies here, with no UI-rules switch. With
		/// clearExistingSelection true the proposed selection is empty, so every selected item is
		/// deselected, not just this one.
		/// </summary>
		public bool DeselectItem( UltraListViewItem item, bool clearExistingSelection )
		{
			if ( !this.listView.ItemSettingsResolved.IsEnabled(item) )
				return true;

			if (!item.IsSelected && this.listView.SelectedItems.Count == 0)
				return false;

			UltraListViewSelectedItemsCollection newSelection = 
				new UltraListViewSelectedItemsCollection( this.listView, false );
			if ( !clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			newSelection.Remove( item );

			bool cancelled = this.FireItemSelectionChanging( ref newSelection );

			if ( !cancelled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged();
				this.listView.NotifySelectionChanged();
			}

			return cancelled;
			
		}

		/// <summary>
		/// Clears selection on all the rows.
		/// </summary>
		public void ClearSelection()
		{
			// Skips the events entirely when nothing is selected.
			if (this.listView.SelectedItems.Count > 0)
			{
				UltraListViewSelectedItemsCollection newSelection = 
					new UltraListViewSelectedItemsCollection( this.listView, false );

				bool cancelled = this.FireItemSelectionChanging( ref newSelection );
				
				if ( !cancelled )
				{
					this.listView.SelectedItems.InitializeFrom( newSelection );
					this.FireItemSelectionChanged();
					this.listView.NotifySelectionChanged();
				}
			}			
		}

		/// <summary>
		/// Selects or deselects every enabled visible item between the pivot and the given item,
		/// inclusive. Picking the pivot itself falls back to SelectItem with the selection cleared.
		/// Disabled items in the range are skipped even when enforceUIRules is false.
		/// </summary>
		public bool SelectRange( UltraListViewItem item, bool clearExistingSelection, bool deselect, bool enforceUIRules )
		{
			if ( enforceUIRules && !this.listView.ItemSettingsResolved.IsEnabled(item) )
				return true;

			if ( item == this.PivotItem )
				return this.SelectItem( item, true, enforceUIRules );

			UltraListViewSelectedItemsCollection newSelection = 
				new UltraListViewSelectedItemsCollection( this.listView, false );

			SelectionType selectionType = this.listView.ItemSettingsResolved.SelectionType;

			bool skipBecauseOfNoUIRules = enforceUIRules && selectionType == SelectionType.None;

			bool selectOnSelectionTypeSingle = !skipBecauseOfNoUIRules && selectionType == SelectionType.Single;

			if ( skipBecauseOfNoUIRules || selectOnSelectionTypeSingle )
				clearExistingSelection = true;

			if ( !clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			UltraListViewItem pivotItem = this.PivotItem;
			UltraListViewItem activeItem = item;

			int pivotItemVisibleIndex = pivotItem.VisibleIndex;
			int activeItemVisibleIndex = activeItem.VisibleIndex;
			int temp;
			// Ordering the two indices lets one ascending loop serve either drag direction; for
			// example pivot at visible index 7 and item at 3 gives the loop 3..7, five items.
			if ( pivotItemVisibleIndex > activeItemVisibleIndex )
			{
				// swap
				temp = pivotItemVisibleIndex;
				pivotItemVisibleIndex = activeItemVisibleIndex;
				activeItemVisibleIndex = temp;
			}

			VisibleItemsCollection visibleItems = this.listView.VisibleItems;

			for ( int i = pivotItemVisibleIndex; i <= activeItemVisibleIndex; i++ )
			{
				UltraListViewItem listItem = visibleItems[i];
				if (!skipBecauseOfNoUIRules && this.listView.ItemSettingsResolved.IsEnabled(listItem))
				{
					if ( deselect )
					{
						newSelection.Remove( listItem );
					}
					else
					{
						newSelection.Add( listItem );
					}
				}
			}

			bool cancelled = this.FireItemSelectionChanging( ref newSelection );
			
			if ( !cancelled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged();
				this.listView.NotifySelectionChanged();
			}

			return cancelled;
		}

		/// <summary>
		/// A null or empty array yields either the unchanged selection or, when clearing, an empty
		/// one, and the events still fire. Any null element or item from another collection throws
		/// before any event is raised.
		/// </summary>
		public bool SelectRange( UltraListViewItem[] items, bool clearExistingSelection, bool enforceUIRules )
		{
			UltraListViewSelectedItemsCollection newSelection = 
				new UltraListViewSelectedItemsCollection( this.listView, false );

			if ( !clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			int count = items == null ? 0 : items.Length;
			UltraListViewItemsCollection itemsCollection = this.listView.Items;
			ItemSettingsResolved itemSettings = this.listView.ItemSettingsResolved;

			if ( count > 0 )
			{
				for ( int i = 0; i < count; i++ )
				{
					UltraListViewItem item = items[i];
					if ( null == item || item.ItemsCollection != itemsCollection )
						throw new System.Exception( Shared.SR.GetString("Exception_CannotSelectItemFromDifferentCollection") );

					if ( enforceUIRules && !itemSettings.IsEnabled( item ) )
						continue;

                    // We only want to add it if the 
                    // item isn't already in the list.
                    //
                    if ( !newSelection.Contains( item ) )
					    newSelection.Add( item );
				}
			}

			bool cancelled = this.FireItemSelectionChanging( ref newSelection );

			if ( !cancelled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged();
				this.listView.NotifySelectionChanged();
			}

			return cancelled;
		}

		/// <summary>
		/// Depends only on the resolved SelectionType; the item argument is not consulted.
		/// </summary>
		public bool CanSelectItem( UltraListViewItem item )
		{
			SelectionType selType = this.listView.ItemSettingsResolved.SelectionType;
			if ( selType == SelectionType.None )
				return false;
			else
				return true;
		}
		#endregion Public Methods

		#region Internal

		/// <summary>
		/// Maps the cursor's distance past the edge to a scroll timer interval that falls
		/// exponentially from 500 ms at distance 0 to 5 ms at 40% of the viewable height or width,
		/// continuing to shrink beyond that down to a floor of 1.
		/// </summary>
		internal int GetDragScrollTimerInterval( System.Windows.Forms.Orientation orientation, int distanceFromOrigin )
		{
			int maxTimerInterval = 500;
			int minTimerInterval = 5;

			int restrictTo;

			// decide how far into the range this check is point is
			if ( orientation == System.Windows.Forms.Orientation.Vertical )
			{
				restrictTo = this.listView.Metrics.ItemViewableAreaSize.Height;
			}
			else
			{
				restrictTo = this.listView.Metrics.ItemViewableAreaSize.Width;
			}

			restrictTo = (int) ( restrictTo * .4f );
			
			// Integer division gives 100, so log is ln 100, about 4.605.
			double log = Math.Log(maxTimerInterval / minTimerInterval );
			
			// as it approaches 0, the ticks slow down
			double percent = distanceFromOrigin / (double)restrictTo;
			percent = Math.Abs( percent * log );

			// Equals 500 times 100 to the power of minus distance over restrictTo. For example, a
			// 500-pixel-high area gives restrictTo 200; distance 100 gives percent about 2.30, e
			// to that is about 10, so the interval is 50 ms.
			int timerInterval = (int) (maxTimerInterval / Math.Pow( 2.718281828459045, percent ));
			return Math.Max( timerInterval, 1 );
		}

		#endregion //Internal

    }
}
