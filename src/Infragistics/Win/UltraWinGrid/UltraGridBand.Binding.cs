using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region Fields

		// The handlers WireDataSource adds to the binding manager and UnWireDataSource takes off
		// again: the same delegates each time, so the removal matches the subscription.
		private EventHandler currentChangedHandler;
		private EventHandler positionChangedHandler;
		private ItemChangedEventHandler itemChangedHandler;
		private CollectionChangeEventHandler bindingsChangedHandler;

		// The binding list whose ListChanged the band listens to, and the handler it listens with.
		private IBindingList hookedBindingList;
		private ListChangedEventHandler listChangedHandler;

		#endregion // Fields

		#region Binding manager handlers

		private void InitBindingHandlers( )
		{
			if ( null != this.positionChangedHandler )
				return;

			this.currentChangedHandler = new EventHandler( this.DataSource_CurrentChanged );
			this.positionChangedHandler = new EventHandler( this.DataSource_PositionChanged );
			this.itemChangedHandler = new ItemChangedEventHandler( this.DataSource_ItemChanged );
			this.bindingsChangedHandler = new CollectionChangeEventHandler( this.DataSource_BindingsChanged );
			this.listChangedHandler = new ListChangedEventHandler( this.OnListChanged );
		}

		/// <summary>
		/// The current item changed without the position moving (the list was reset or sorted):
		/// handled as a position change, so the current row follows the binding manager.
		/// </summary>
		private void DataSource_CurrentChanged( object sender, EventArgs e )
		{
			this.DataSource_PositionChanged( sender, e );
		}

		/// <summary>
		/// An item of the list changed: its row shows the new values. An index of -1 means the
		/// whole list changed, so the rows are synchronized again.
		/// </summary>
		private void DataSource_ItemChanged( object sender, ItemChangedEventArgs e )
		{
			if ( null == this.layout || !this.IsCurrentRowRowsCollectionCreated( ) )
				return;

			RowsCollection rows = this.GetCurrentParentRows( false, true );
			if ( null == rows || rows.IsRowsDirty )
				return;

			if ( e.Index < 0 )
				rows.DirtyRows( );

			if ( null != this.layout.Grid )
				this.layout.Grid.Invalidate( );
		}

		/// <summary>
		/// The binding manager's bindings changed: the list the band is hooked into may be
		/// another one now.
		/// </summary>
		private void DataSource_BindingsChanged( object sender, CollectionChangeEventArgs e )
		{
			this.EnsureProperlyHookedIntoBindingListListChanged( );
		}

		#endregion // Binding manager handlers

		#region HookIntoList

		/// <summary>
		/// Whether the band's top-level rows follow the bound list's ListChanged notifications.
		/// Set when the band binds; the rows collection clears it when the band has no list to
		/// bind to, so a list that turns up later does not bind out of step.
		/// </summary>
		internal bool HookIntoList
		{
			get { return this.hookIntoList; }
			set { this.hookIntoList = value; }
		}

		#endregion // HookIntoList

		#region EnsureProperlyHookedIntoBindingListListChanged

		/// <summary>
		/// Hooks the band's list change handler into the binding list the band is bound to now,
		/// unhooking it from the list it listened to before when that is another list. Called once
		/// WireDataSource has created the handlers.
		/// </summary>
		private void EnsureProperlyHookedIntoBindingListListChanged( )
		{
			IBindingList bindingList = null != this.bindingManager ? this.BindingList : null;

			if ( bindingList == this.hookedBindingList )
				return;

			this.UnHookFromBindingList( );

			if ( null != bindingList )
			{
				bindingList.ListChanged += this.listChangedHandler;
				this.hookedBindingList = bindingList;
			}
		}

		#endregion // EnsureProperlyHookedIntoBindingListListChanged

		#region UnHookFromBindingList

		private void UnHookFromBindingList( )
		{
			if ( null != this.hookedBindingList )
			{
				this.hookedBindingList.ListChanged -= this.listChangedHandler;
				this.hookedBindingList = null;
			}
		}

		#endregion // UnHookFromBindingList

		#region IsCurrentRowRowsCollectionCreated

		/// <summary>
		/// Whether the rows collection that holds the band's current row has been created:
		/// the layout's rows for band zero, else the child rows of the parent band's current row.
		/// Nothing is created or synchronized to find out.
		/// </summary>
		internal bool IsCurrentRowRowsCollectionCreated( )
		{
			if ( null == this.layout )
				return false;

			if ( null == this.parentBand )
				return this.layout.IsRowsCollectionAllocated;

			if ( !this.parentBand.IsCurrentRowRowsCollectionCreated( ) )
				return false;

			UltraGridRow parentRow = this.parentBand.GetCurrentRow( false, true );

			return null != parentRow && parentRow.HaveChildRowsBeenCreated( this );
		}

		#endregion // IsCurrentRowRowsCollectionCreated

		#region InternalSetLastAddedRow

		/// <summary>
		/// Records the row added last, which stays an add-row until the binding manager's position
		/// moves off it.
		/// </summary>
		internal void InternalSetLastAddedRow( UltraGridRow row )
		{
			this.lastAddedRow = row;
		}

		#endregion // InternalSetLastAddedRow

		#region IsBoundListReadOnly

		/// <summary>
		/// Whether the list the band is bound to refuses edits: a read-only list, or a binding
		/// list that does not allow editing.
		/// </summary>
		internal bool IsBoundListReadOnly
		{
			get
			{
				IList list = null != this.bindingManager ? this.List : null;

				if ( null == list )
					return false;

				IBindingList bindingList = list as IBindingList;

				return list.IsReadOnly || ( null != bindingList && !bindingList.AllowEdit );
			}
		}

		#endregion // IsBoundListReadOnly
	}
}
