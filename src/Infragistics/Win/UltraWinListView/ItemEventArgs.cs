namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.ComponentModel;
    using Infragistics.Win;
    using System.Windows.Forms;    

	#region ItemEventArgs

	/// <summary>
	/// Provides data for a event that is item related.
	/// </summary>
	/// Objects of type ItemEventArgs are passed to the event handlers for those events
	/// that relate directly to an item, such as the ItemEnteringEditMode event. Since an item
	/// cannot be directly modified, the object makes available a readonly 
	/// reference to the item.
	/// <p></p><p></p>
	/// <b>Example:</b>
	/// <p />
	/// The following code demonstrates retrieving the item associated with an event:
	/// <p></p>
	/// listView.ItemEnteringEditMode += new Infragistics.Win.UltraListView.ItemEnteringEditModeEventHandler(EventManager_ItemEnteringEditMode);
	/// <br />
	/// <p />
	/// void EventManager_ItemEnteringEditMode(object sender, Infragistics.Win.UltraListView.ItemEnteringEditModeEventArgs e)
	/// <br />
	/// {
	/// <br />
	///		// display some text
	/// <br />
	///		e.Item.Text = "Begin editting this item";
	/// <br />
	///		// there's a reference to the listview contain this item
	/// <br />
	///		MessageBox.Show("This item\'s key is " + e.Item.Key + " in listview control \'" + e.Item.Control.Name + "\'");
	/// <br />	
	/// }
	/// <p />
	/// <p />
	/// <b>(Visual Basic Code):</b>
	/// <p />
	/// <p />
	/// Private Sub EventManager_ItemEnteringEditMode(ByVal sender As System.Object, ByVal e As Infragistics.Win.UltraListView.ItemEnteringEditModeEventArgs)
	/// <br />
	/// 	e.Item.Text = "Begin editting this item"
	/// <br />
	/// 	MessageBox.Show("This item\'s key is " + e.Item.Key + " in listview control \'" + e.Item.Control.Name + "\'")
	/// <br />
	/// End Sub
	/// <p />
	/// <p />

	public abstract class ItemEventArgs : System.EventArgs 
	{
		/// <summary>
		/// Set once by the constructor. The args offer no way to swap the item, though the item's
		/// own members can still change.
		/// </summary>
		private Infragistics.Win.UltraWinListView.UltraListViewItem item;

        /// <summary>
		/// Creates a new instance of the <see cref="Infragistics.Win.UltraWinListView.ItemEventArgs">ItemEventArgs</see> class.
		/// </summary>
		/// <param name="item">An item associated with the event.</param>
		public ItemEventArgs(Infragistics.Win.UltraWinListView.UltraListViewItem item)
		{
			this.item = item;
		}

        /// <summary>
		/// Gets the associated item.
		/// </summary>
		public Infragistics.Win.UltraWinListView.UltraListViewItem Item
		{
			get {return this.item;}
		}
	}
	#endregion ItemEventArgs    
    
	#region CancelableItemEventArgs

	/// <summary>
	/// Provides CancelableItemEventArgs.
	/// </summary>
	/// This class provides data for those events related to items. It also
	/// provides a cancel parameter that informs listview to not perform
	/// the specified action for the event. Example: returning true in the
	/// ItemActivating event will cause the activation action to end.
	/// <p />
	/// For more information see the ItemEventArgs.
	public abstract class CancelableItemEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Cancel comes from CancelEventArgs and defaults to false. FireEvent callers read it back
		/// after the handlers run.
		/// </summary>
		private Infragistics.Win.UltraWinListView.UltraListViewItem item;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinListView.CancelableItemEventArgs">CancelableItemEventArgs</see> class.
		/// </summary>
		/// <param name="item">An item associated with the event.</param>
		/// Objects of this type are passed to event handlers of item events that have
		/// a Cancel property.
		public CancelableItemEventArgs(Infragistics.Win.UltraWinListView.UltraListViewItem item)
		{
			this.item = item;
		}

		/// <summary>
		/// Gets the associated item.
		/// </summary>
		/// Objects of this type contain a reference to the item that is
		/// associated with the event.
		public Infragistics.Win.UltraWinListView.UltraListViewItem Item
		{
			get {return this.item;}
		}
	}
	#endregion CancelableItemEventArgs    
    
    #region ItemActivatingEventArgs

    /// <summary>
    /// </summary>
    public class ItemActivatingEventArgs : CancelableItemEventArgs
    {
        /// <summary>
		/// Creates a new instance of the <see cref="Infragistics.Win.UltraWinListView.ItemActivatingEventArgs">ItemActivatingEventArgs</see> class.
		/// </summary>
		/// <param name="item">An item associated with the event.</param>
        public ItemActivatingEventArgs(Infragistics.Win.UltraWinListView.UltraListViewItem item) : base(item)
		{

		}
    }

	#endregion ItemActivatingEventArgs

	#region ItemActivatedEventArgs

	/// <summary>
	/// </summary>
	public class ItemActivatedEventArgs : ItemEventArgs
	{
        /// <summary>
		/// Creates a new instance of the <see cref="Infragistics.Win.UltraWinListView.ItemActivatedEventArgs">ItemActivatedEventArgs</see> class.
		/// </summary>
		/// <param name="item">A reference to the item that has been activated.</param>
		public ItemActivatedEventArgs(Infragistics.Win.UltraWinListView.UltraListViewItem item) : base(item)
		{

		}
	} 

	#endregion ItemActivatedEventArgs    

	#region ItemCheckStateChangingEventArgs

	/// <summary>
	/// Provides CancelableItemEventArgs for the ItemCheckStateChanging event.
	/// </summary>
	/// This class provides data for the CheckedStateChanging event. It
	/// provides a NewValue property.
	/// <p />
	/// For more information see the ItemEventArgs.
	public class ItemCheckStateChangingEventArgs : CancelableItemEventArgs
	{
		/// <summary>
		/// The handler may replace the proposed state; the caller reads NewValue back after the
		/// event.
		/// </summary>
		private CheckState newValue = CheckState.Unchecked ;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventArgs">ItemCheckStateChangingEventArgs</see> class.
		/// </summary>
		/// <param name="item">An item associated with the event.</param>
		/// <param name="newValue">New checked state specified as <see cref="System.Windows.Forms.CheckState"/></param>
		/// <seealso cref="System.Windows.Forms.CheckState"/>
		/// Objects of this type are passed to the ItemCheckStateChanging event.
		public ItemCheckStateChangingEventArgs(UltraListViewItem item, System.Windows.Forms.CheckState newValue) : base(item) 
		{
			this.newValue = newValue;
		}
        
		/// <summary>
		///    Gets or sets the value for the new state.
		/// </summary>
		/// <seealso cref="UltraListViewItem.CheckState"/>
		/// Note that the new value is specified as a <see cref="System.Windows.Forms.CheckState"/> enumeration
		/// value. This event indicates what value the editor is attempting to set in the data.
		/// You can leave the value untouched to continue with the proposed change or change it
		/// with your own value. Use the <see cref="UltraListViewItem.CheckState"/> property to change the
		/// actual check state of the item manually.
		public System.Windows.Forms.CheckState NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}
	}

	#endregion ItemCheckStateChangingEventArgs

	#region ItemCheckStateChangedEventArgs

	/// <summary>
	/// Provides ItemEventArgs for the ItemCheckStateChanged event.
	/// </summary>
	/// This class provides data for the CheckedStateChanged event. 
	/// <p />
	/// For more information see the ItemEventArgs.
	public class ItemCheckStateChangedEventArgs : ItemEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ItemCheckStateChangedEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		public ItemCheckStateChangedEventArgs(UltraListViewItem item) : base(item) {}
	}
	#endregion ItemCheckStateChangedEventArgs
	
	#region ItemSelectionChangedEventArgs

	/// <summary>
	/// Provides data for the ItemSelectionChanged event.
	/// </summary>
	/// Objects of this type are passed to the ItemSelectionChanged event.
	/// This object can be used to check which items are selected with the
	/// SelectedItems property.
	public class ItemSelectionChangedEventArgs : System.EventArgs
	{
		private UltraListView listView = null;

		/// <summary>
		/// Initializes a new instance of the ItemSelectionChangedEventArgs class.
		/// </summary>
		/// <param name="listView">A reference to the listview that changed the selection.</param>
		/// <exception cref="System.ArgumentNullException">System.ArgumentNullException</exception>
		public ItemSelectionChangedEventArgs(UltraListView listView)
		{
			// sanity check
			if (null == listView)
				throw new System.ArgumentNullException("listView");

			this.listView = listView;
		}

		/// <summary>
		/// Gets a collection of items that are selected in the listview.
		/// </summary>
		public Infragistics.Win.UltraWinListView.UltraListViewSelectedItemsCollection SelectedItems
		{
			// Reads the list view's live collection, so later selection changes show up through
			// these args.
			get { return this.listView.SelectedItems; }
		}
	}   
    
	#endregion ItemSelectionChangedEventArgs

	#region ItemSelectionChangingEventArgs

	/// <summary>
	/// Provides CancelableItemEventArgs for the ItemSelectionChanging event.
	/// </summary>
	/// Objects of this type are passed to the ItemSelectionChanging event.
	/// This object can be used to check which items are selected with the
	/// SelectedItems property or to set the items that are selected with the
	/// SelectedItems property.
	public class ItemSelectionChangingEventArgs : System.ComponentModel.CancelEventArgs
	{
        private UltraListViewSelectedItemsCollection selectedItems = null;

		internal ItemSelectionChangingEventArgs(UltraListViewSelectedItemsCollection selectedItems)
		{
			// sanity check
			if (null == selectedItems)
				throw new System.ArgumentNullException("selectedItems");

			// When handed the control's own collection, the args take a copy so handlers can
			// change the proposed selection without touching the live one. Any other collection is
			// used as it is.
			if ( selectedItems.IsMainControlInstance ) 
			{
				this.selectedItems = new UltraListViewSelectedItemsCollection( selectedItems.ListView, false );
				this.selectedItems.InitializeFrom( selectedItems );
			}
			else
			    this.selectedItems = selectedItems;
		}

        /// <summary>
		/// Gets a collection of items that are selected in the listview.
		/// </summary>
		public Infragistics.Win.UltraWinListView.UltraListViewSelectedItemsCollection SelectedItems
		{
			get { return this.selectedItems; }
		}
	}   
    
	#endregion ItemSelectionChangingEventArgs

	#region ItemDoubleClickEventArgs

	/// <summary>
	/// </summary>
	public class ItemDoubleClickEventArgs : ItemEventArgs
	{
		/// <summary>
		/// </summary>
		public ItemDoubleClickEventArgs(UltraListViewItem item) : base(item)
		{
		}
	}
	#endregion ItemDoubleClickEventArgs
	
	#region ItemEnteringEditModeEventArgs

	/// <summary>
	/// </summary>
	public class ItemEnteringEditModeEventArgs : CancelableItemEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ItemEnteringEditModeEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		/// Objects of this type are passed to the ItemEnteringEditMode event. The event
		/// is fired when the user is about to enter edit mode on an item object.
		public ItemEnteringEditModeEventArgs(UltraListViewItem item)  : base(item)
		{
		}
	}
	#endregion ItemEnteringEditModeEventArgs

	#region ItemEnteredEditModeEventArgs

	/// <summary>
	/// </summary>
	public class ItemEnteredEditModeEventArgs : ItemEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ItemEnteredEditModeEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		/// Objects of this type are passed to the ItemEnteredEditMode event.
		public ItemEnteredEditModeEventArgs(UltraListViewItem item) : base(item)
		{
		}
    }
	#endregion ItemEnteredEditModeEventArgs    
	
	#region ItemExitingEditModeEventArgs

	/// <summary>
	/// </summary>
	public class ItemExitingEditModeEventArgs : CancelableItemEventArgs
	{
		/// <summary>
		/// Defaults to true. OnBeforeExitEditMode overwrites it from the editor's own flag before
		/// firing.
		/// </summary>
		private bool applyChanges = true;

		/// <summary>
		/// Initializes a new instance of the ItemExitingEditModeEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		public ItemExitingEditModeEventArgs(UltraListViewItem item) : base(item)
		{
		}

		/// <summary>
		/// Gets and sets whether to apply the changes.
		/// </summary>
		/// If set to false, the changes in the edit control that was hosted in the item
		/// will not be applied, otherwise the changes will be applied to the item in
		/// the control.
		public bool ApplyChanges
		{
			get{ return this.applyChanges; }
			set{ this.applyChanges = value; }
		}

		/// <summary>
		/// Returns the embeddable editor object that is used for editing the data.
		/// </summary>
		public Infragistics.Win.EmbeddableEditorBase Editor
		{
			get
			{
				// Throws NullReferenceException if the args were built with a null item.
				Infragistics.Win.UltraWinListView.UltraListView listView = this.Item.Control;
				if ( null != listView )
					return listView.ItemSettingsResolved.Editor;

				return null;
			}
		}
    }
	#endregion ItemExitingEditModeEventArgs     
    
	#region ItemExitedEditModeEventArgs

	/// <summary>
	/// </summary>
	public class ItemExitedEditModeEventArgs : ItemEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ItemExitedEditModeEventArgs class.
		/// </summary>
		/// <param name="item">item in the event.</param>
		/// Objects of this type are passed to the ItemExitedEditMode event.
		public ItemExitedEditModeEventArgs(UltraListViewItem item) : base(item)
		{
		}
	}
	#endregion ItemExitedEditModeEventArgs
}
