#pragma warning disable 1591

namespace Infragistics.Win.UltraWinEditors
{

	using System;
	using System.ComponentModel;
	using Infragistics.Shared;
	using System.Security.Permissions;
	using Infragistics.Win.UIAutomation;
	using Infragistics.Win.UIAutomation.Stubs;
	using System.Windows.Automation.Provider;
	using System.Windows.Automation;

    /// <summary>
    /// A collection class for EditorButton objects.
    /// </summary>
	[ Editor( "Infragistics.Win.UltraWinEditors.EditorButtonsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor) ),
	  ListBindable( false ) ]
	public class EditorButtonsCollection : KeyedSubObjectsCollectionBase, ICloneable, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
	{

		#region Constants

		private static readonly object EVENT_COLLECTIONCLEARED = new object( );
		private static readonly object EVENT_COLLECTIONCLEARING = new object( );
		private static readonly object EVENT_ITEMADDED = new object( );
		private static readonly object EVENT_ITEMADDING = new object( );
		private static readonly object EVENT_ITEMREMOVED = new object( );
		private static readonly object EVENT_ITEMREMOVING = new object( );

		#endregion Constants

		private Infragistics.Shared.EventHandlerDictionary events;
		private int initialCapacity = 4;

		#region EditorButtonsCollectionUIAProviderStub

			/// <summary>
			/// Internal class used to isolate the customer from direct interface with the UIA interfaces.
			/// </summary>
			public class EditorButtonsCollectionUIAProviderStub :
				EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildUIAProviderStub
			{
				#region Private members

				private EditorButtonBase.EditorButtonBaseUIAProviderStub[] buttons;
				private int editorButtonVersion = int.MaxValue;

				#endregion // Private members

				#region Constructor & Create

					internal EditorButtonsCollectionUIAProviderStub(ButtonCollection collection,
						FragmentUIAProviderStub parent,
						FragmentRootUIAProviderStub fragmentRoot)
						: base(collection, parent, fragmentRoot)
					{
					}

				#endregion // Constructor & Create

				#region Base class overrides

				protected override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType ChildType
				{
					get { return EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType.ButtonsCollection; }
				}

				protected override string CreateAutomationId()
				{
					// Produces ids such as "ButtonsLeft" and "ButtonsRight", so the two groups of
					// one editor stay distinct.
					return String.Format("Buttons{0}", ButtonSide.ToString());
				}

				public override ControlType GetControlType()
				{
					return ControlType.Group;
				}

				public override IRawElementProviderFragment GetFirstChild()
				{
					if (this.HasButtons)
						return this.GetEditorButton(0).Provider;

					return null;
				}

				protected override bool GetIsKeyboardFocusable()
				{
					return false;
				}

				public override IRawElementProviderFragment GetLastChild()
				{
					// Example: with 3 buttons the last child is index 2; with none, null is
					// returned so the group reports no children.
					int count = this.ButtonCount;
					if (count > 0)
						return this.GetEditorButton(count - 1).Provider;

					return null;
				}

				public override bool IsDelegatingProvider
				{
					get { return true; }
				}

				public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
				{
					// Sibling navigation works from the child's own Index, so it assumes the child
					// was created by this stub; moving past either end returns null, which UI
					// Automation treats as no sibling.
					int index = (childStub as EditorButtonBase.EditorButtonBaseUIAProviderStub).Index;
					int newIndex = index + (forward ? 1 : -1);
					if (newIndex >= 0 && newIndex < this.ButtonCount)
					{
						FragmentUIAProviderStub resultStub = this.GetEditorButton(newIndex);
						if (resultStub != null)
							return resultStub.Provider;
					}

					return null;
				}
				#endregion //Base class overrides

				#region Internal members

				// generates correct automation ids for the buttons left and right enumeration
				protected internal enum ButtonCollection
				{
					Unknown,
					Left,
					Right
				}

				internal int ButtonCount
				{
					get
					{
						// eb is used without a null check here, unlike GetEditorButton, so the
						// editor must derive from EmbeddableEditorButtonBase.
						EmbeddableEditorButtonBase eb = this.EditorStub.Editor as EmbeddableEditorButtonBase;
						// should never happen because editor type is verified in embedableui that control stub was 
						// created.

						if ( ButtonCollection.Left == this.ButtonSide )
						{
							// A side whose buttons are not for display counts as empty even if its
							// collection holds items, so screen readers see only displayed
							// buttons.
							if ( false == eb.HasButtonsLeftForDisplay )
								return 0;

							return eb.ButtonsLeftInternal.Count;
						}
						else
						{
							if ( false == eb.HasButtonsRightForDisplay )
								return 0;

							return eb.ButtonsRightInternal.Count;
						}
					}
				}

				internal ButtonCollection ButtonSide
				{
					// Context holds the ButtonCollection value passed to the constructor, which
					// decides which side this stub reads.
					get { return (ButtonCollection)this.Context; }
				}

				internal bool HasButtons
				{
					get { return this.ButtonCount > 0; }
				}

				/// <summary>
				/// Internal method for getting the editorbutton stub at a specific index. This method
				/// handles caching of the stubs and validating the cache.
				/// </summary>
				/// <param name="index">The index for which to return the stub</param>
				/// <returns></returns>
				internal EditorButtonBase.EditorButtonBaseUIAProviderStub GetEditorButton(int index)
				{
					EmbeddableEditorButtonBase eb = this.EditorStub.Editor as EmbeddableEditorButtonBase;

					// should never happen because editor type is verified in embedableui that control stub was 
					// created.
					if (null == eb)
						return null;

					// check the version number
					if (eb.EditorButtonVersion != editorButtonVersion)
					{
						editorButtonVersion = eb.EditorButtonVersion;
						buttons = null;

						int count = this.ButtonCount;

						if (count > 0)
						{
							// The array is sized from ButtonCount, which is 0 when the side has no
							// buttons for display, so the else branch leaves the cache null and
							// every index returns null until the version changes.
							this.buttons = new EditorButtonBase.EditorButtonBaseUIAProviderStub[count];
							int j = 0;
							if (this.ButtonSide == ButtonCollection.Left)
							{
								for (int i = 0; i < eb.ButtonsLeftInternal.Count; i++)
									this.buttons[j++] = eb.ButtonsLeftInternal[i].CreateUIAutomationProvider(this, this.FragmentRootStub);
							}
							else
							{
								for (int i = 0; i < eb.ButtonsRightInternal.Count; i++)
									this.buttons[j++] = eb.ButtonsRightInternal[i].CreateUIAutomationProvider(this, this.FragmentRootStub);
							}
						}
						else
						{
							buttons = null;
						}
					}

					// Indexes past the cached array return null rather than throwing; a negative
					// index is not guarded here and callers must keep it at zero or above.
					if (buttons != null && index < buttons.Length)
					{
						return buttons[index];
					}

					return null;
				}

				internal EmbeddableEditorBase.EmbeddableEditorUIAProviderStub GetEditorStub()
				{
					return this.EditorStub;
				}

				#endregion // Internal members

			}

		#endregion // EditorButtonsCollectionUIAProviderStub

		/// <summary>
		/// Class constructor.
		/// </summary>
		public EditorButtonsCollection( )
		{
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="initialCapacity">The initial capacity of the collection.</param>
		public EditorButtonsCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Returns an array of EditorButtonBase objects.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object[] All
		{
			get { return base.All; }
			// The array can be read but not assigned; items change only through Add, Insert and
			// the remove methods.
			set { throw new System.NotSupportedException( ); }
		}

		/// <summary>
		/// Returns an array of type object.
		/// </summary>
		/// <returns></returns>
		protected override object[] CreateArray( )
		{
			// Typed as EditorButtonBase so the All array can be cast to that element type.
			return new EditorButtonBase[this.Count];
		}

        /// <summary>
        /// Returns if the collection is readonly.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the initial capacity of the collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                return this.initialCapacity;
            }
        }

		/// <summary>
		/// This method is called whenever the contained objects notify of their change.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes from buttons are forwarded, all under the EditorButton property id.
			if ( propChange.Source is EditorButtonBase )
			{
				NotifyPropChange( EditorButtonPropertyId.EditorButton, propChange );
			}
		}

		#region ICloneable Members
		object ICloneable.Clone( )
		{
			// The copy keeps the source's initial capacity and gets cloned buttons, not shared
			// ones; event handlers are not copied.
			EditorButtonsCollection newCol = new EditorButtonsCollection( this.initialCapacity );
			newCol.InitializeFrom( this );
			return newCol;
		}
		#endregion

        /// <summary>
        /// Gets the embeddable editor element at the specified index.
        /// </summary>
		public new EditorButtonBase this[ int index ]
		{
			get
			{
				return this.GetItem( index ) as EditorButtonBase;
			}
		}

        /// <summary>
        /// Gets the embeddable editor element with the specified key.
        /// </summary>
		public new EditorButtonBase this[ string key ]
		{
			get
			{
				return this.GetItem( key ) as EditorButtonBase;
			}
		}

		private Infragistics.Shared.EventHandlerDictionary Events
		{
			get
			{
				if ( null == this.events )
					this.events = new Infragistics.Shared.EventHandlerDictionary( 6 );

				return events;
			}
		}

		/// <summary>
		/// Removes all EditorButtonBase objects from the collection.
		/// </summary>
		new public void Clear( )
		{
			// CollectionClearing is raised before any button is unhooked, so handlers still see
			// the full collection.
			this.OnCollectionClearing( EventArgs.Empty );

			// Unsubscribe from the sub object change event of each button.
			//
			foreach ( EditorButtonBase button in this )
				this.RemoveItemHelper( button );

			this.InternalClear( );

			this.OnCollectionCleared( EventArgs.Empty );

			this.NotifyPropChange( EditorButtonPropertyId.EditorButton );
		}

		private void RemoveItemHelper( EditorButtonBase button )
		{
			if ( null == button )
				return;

			button.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}

		/// <summary>
		/// Raises ItemAdding, inserts, hooks the button's change event, then raises ItemAdded and a
		/// property change, all only when fireEvents is true. A null button throws before any event
		/// fires. The returned value is the requested index, not one looked up after insertion.
		/// </summary>
		private int AddItemHelper( int index, EditorButtonBase button, bool fireEvents )
		{
			if ( null == button )
				throw new ArgumentNullException( "button" );

			EditorButtonEventArgs e = null;

			if ( fireEvents )
			{
				e = new EditorButtonEventArgs( button, null );
				this.OnItemAdding( e );
			}

			// The handler is hooked only after the insert succeeds, so a failed insert leaves no
			// subscription behind.
			this.InternalInsert( index, button );

			button.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( fireEvents )
				this.OnItemAdded( e );

			if ( fireEvents )
				this.NotifyPropChange( EditorButtonPropertyId.EditorButton );

			return index;
		}

		/// <summary>
		/// Removes an indexed EditorButtonBase object from the collection.
		/// </summary>
		/// <param name="index">The index of the Editor button object to remove.</param>
		new public void RemoveAt( int index )
		{
			// Both events share one args object, so ItemRemoved handlers see the same instance
			// ItemRemoving handlers saw.
			EditorButtonBase bb = this[index];

			EditorButtonEventArgs e = new EditorButtonEventArgs( bb, null );
			this.OnItemRemoving( e );

			// The button is unhooked before leaving the list so it stops raising changes into this
			// collection.
			this.RemoveItemHelper( bb );
			this.InternalRemoveAt( index );

			this.OnItemRemoved( e );

			this.NotifyPropChange( EditorButtonPropertyId.EditorButton );
		}

		/// <summary>
		/// Removes an EditorButtonBase object specified from the collection.
		/// </summary>
		/// <param name="button">An Editor button object.</param>
		public void Remove( EditorButtonBase button )
		{
			// IndexOf is passed straight through; a button not in the collection yields an index
			// RemoveAt cannot use.
			this.RemoveAt( this.IndexOf( button ) );
		}

		/// <summary>
		/// Inserts an EditorButtonBase object at a specified index.
		/// </summary>
		/// <param name="index">Position into which to insert the item.</param>
		/// <param name="button">An Editor button object to insert.</param>
		public void Insert( int index, EditorButtonBase button )
		{
			this.AddItemHelper( index, button, true );
		}

		/// <summary>
		/// Adds an EditorButtonBase object to the collection.
		/// </summary>
		/// <param name="button">An Editor button object.</param>
		/// <returns>An Integer indicating the index of the newly-added object.</returns>
		public int Add( EditorButtonBase button )
		{
			// Adding at Count appends, so for a collection of 2 the new button lands at index 2
			// and 2 is returned.
			return this.AddItemHelper( Count, button, true );
		}

		/// <summary>
		/// Returns an EditorButtonBaseEnumerator object that can be used to iterate through the collection.
		/// </summary>
		/// <returns>An enumerator object that contain collection of EditorButtonBase objects.</returns>
		new public EditorButtonBaseEnumerator GetEnumerator( )
		{
			return new EditorButtonBaseEnumerator( this );
		}

		/// <summary>
		/// Initializes all the properties of this instance of EditorButtonBase with the properties of the instance passed.
		/// </summary>
		/// <param name="buttons">The EditorButtonBaseCollection whose properties are to be used to initialize this instance of the EditorButtonBaseCollection.</param>
		public virtual void InitializeFrom( EditorButtonsCollection buttons )
		{
			// Initializing from itself is refused because Clear would empty the source before it
			// is copied.
			if ( buttons == this )
				throw new InvalidOperationException( "An object cannot be initialized from itself." );

			if ( null == buttons )
				throw new ArgumentNullException( "buttons", "A valid 'EditorButtonsCollection' must be specified." );

			// Clear raises its clearing and cleared events and a property change before the copies
			// are added.
			this.Clear( );

			foreach ( EditorButtonBase button in buttons )
			{
				// Buttons whose Clone does not return an EditorButtonBase are skipped, so the copy
				// can hold fewer items than the source.
				EditorButtonBase newButton = button.Clone( ) as EditorButtonBase;

				if ( null != newButton )
					this.Add( newButton );
			}
		}

		#region Events

			#region CollectionCleared Event

			/// <summary>
			/// Occurs when the collection is cleared.
			/// </summary>
			public event System.EventHandler CollectionCleared
			{
				add
				{
					this.Events.AddHandler( EVENT_COLLECTIONCLEARED, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_COLLECTIONCLEARED, value );    
				}
			}

			/// <summary>
			/// Raises the CollectionCleared event.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected virtual void OnCollectionCleared( System.EventArgs e ) 
			{
				System.EventHandler handler = (System.EventHandler)this.Events[EVENT_COLLECTIONCLEARED];

				if ( null != handler )
					handler( this, e );
			}

			#endregion CollectionCleared Event

			#region CollectionClearing Event

			/// <summary>
			/// Occurs when the collection is clearing.
			/// </summary>
			public event System.EventHandler CollectionClearing
			{
				add
				{
					this.Events.AddHandler( EVENT_COLLECTIONCLEARING, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_COLLECTIONCLEARING, value );    
				}
			}

			/// <summary>
			/// Raises the CollectionClearing event.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected virtual void OnCollectionClearing( System.EventArgs e ) 
			{
				System.EventHandler handler = (System.EventHandler)this.Events[EVENT_COLLECTIONCLEARING];

				if ( null != handler )
					handler( this, e );
			}

			#endregion CollectionClearing Event

			#region ItemAdded Event

			/// <summary>
			/// Occurs after an item is added to the collection.
			/// </summary>
			public event EditorButtonEventHandler ItemAdded
			{
				add
				{
					this.Events.AddHandler( EVENT_ITEMADDED, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_ITEMADDED, value );    
				}
			}

			/// <summary>
			/// Raises the ItemAdded event.
			/// </summary>
			/// <param name="e">A EditorButtonEventArgs that contains the event data.</param>
			protected virtual void OnItemAdded( EditorButtonEventArgs e ) 
			{
				EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_ITEMADDED];

				if ( null != handler )
					handler( this, e );
			}

			#endregion ItemAdded Event

			#region ItemAdding Event

			/// <summary>
			/// Occurs before an item is added to the collection.
			/// </summary>
			public event EditorButtonEventHandler ItemAdding
			{
				add
				{
					this.Events.AddHandler( EVENT_ITEMADDING, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_ITEMADDING, value );    
				}
			}

			/// <summary>
			/// Raises the ItemAdding event.
			/// </summary>
			/// <param name="e">A EditorButtonEventArgs that contains the event data.</param>
			protected virtual void OnItemAdding( EditorButtonEventArgs e ) 
			{
				EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[ EVENT_ITEMADDING ];

				if ( null != handler )
					handler( this, e );
			}

			#endregion ItemAdding Event

			#region ItemRemoved Event

			/// <summary>
			/// Occurs after an item is removed from the collection.
			/// </summary>
			public event EditorButtonEventHandler ItemRemoved
			{
				add
				{
					this.Events.AddHandler( EVENT_ITEMREMOVED, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_ITEMREMOVED, value );    
				}
			}

			/// <summary>
			/// Raises the ItemRemoved event.
			/// </summary>
			/// <param name="e">A EditorButtonEventArgs that contains the event data.</param>
			protected virtual void OnItemRemoved( EditorButtonEventArgs e ) 
			{
				EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_ITEMREMOVED];

				if ( null != handler )
					handler( this, e );
			}

			#endregion ItemRemoved Event

			#region ItemRemoving Event

			/// <summary>
			/// Occurs before an item is removed from the collection.
			/// </summary>
			public event EditorButtonEventHandler ItemRemoving
			{
				add
				{
					this.Events.AddHandler( EVENT_ITEMREMOVING, value );
				}
				remove
				{
					this.Events.RemoveHandler( EVENT_ITEMREMOVING, value );    
				}
			}

			/// <summary>
			/// Raises the ItemRemoving event.
			/// </summary>
			/// <param name="e">A EditorButtonEventArgs that contains the event data.</param>
			protected virtual void OnItemRemoving( EditorButtonEventArgs e ) 
			{
				EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_ITEMREMOVING];

				if ( null != handler )
					handler( this, e );
			}

			#endregion ItemRemoving Event

		#endregion Events

		#region IList Members

		void System.Collections.IList.Insert( int index, object value )
		{
			// A value that is not an EditorButtonBase becomes null and Insert then throws
			// ArgumentNullException.
			this.Insert( index, value as EditorButtonBase );
		}

		void System.Collections.IList.Remove( object value )
		{
			this.Remove( value as EditorButtonBase );
		}

		bool System.Collections.IList.Contains( object value )
		{
			return this.Contains( value );
		}

		int System.Collections.IList.Add( object value )
		{
			// A non-button value becomes null, so Add throws ArgumentNullException rather than
			// storing it.
			return this.Add( value as EditorButtonBase );
		}

		object System.Collections.IList.this[ int index ]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				// Setting an item is not supported.
				//
				throw new System.NotSupportedException( );
			}
		}

		bool System.Collections.IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Enumerable collection of EditorButtonBase objects.
		/// </summary>
		public class EditorButtonBaseEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the EditorButtonBaseEnumerator class.
			/// </summary>
			/// <param name="buttons">The collection of EditorButtonBase objects to enumerate.</param>
			public EditorButtonBaseEnumerator( EditorButtonsCollection buttons ) : base( buttons )
			{
			}

			/// <summary>
			/// Provides access to the next up EditorButtonBase object in a enumeration.
			/// </summary>
			public EditorButtonBase Current
			{
				get
				{
					// Casts the base enumerator's current item, so every stored item must be an
					// EditorButtonBase.
					return (EditorButtonBase)((System.Collections.IEnumerator)this).Current;
				}
			}			
		}
	}
}

#pragma warning restore 1591
