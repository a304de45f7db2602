using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;


using System.Drawing.Design;

using System.ComponentModel;
using System.Security.Permissions;


using SerializationUtils = Infragistics.Shared.Serialization.Utils;








using System.Text;






using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of toolbars which belong to an UltraToolbarsManager control.
	/// </summary>
	/// <remarks>
	/// <p class="body">This collection is accessed through the Toolbars property of the UltraToolbarsManager control.</p>
	/// <p class="body">The collection of Toolbars are used to organize and display commands to the user. Individual commands are added the collection of tools for each Toolbar.</p>
	/// <p class="body"><b>UltraToolbarsManager Object- <see cref="UltraToolbarsManager"/></b>
	/// <p class="body"><b>Containing Collection- <see cref="UltraToolbarsManager.Toolbars"/></b>
	/// <seealso cref="ToolbarsCollection"/>, <seealso cref="UltraToolbarsManager"/>, <seealso cref="UltraToolbarsManager.Toolbars"/>, <seealso cref="UltraToolbar"/>
	/// </remarks>
	[TypeConverter(typeof(ToolbarsCollection.ToolbarsCollectionConverter))]
	[Editor(typeof(ToolbarsCollection.ToolbarsCollectionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[ Serializable() ]
	public class ToolbarsCollection : KeyedSubObjectsCollectionBase, ISerializable, IEnumerable<UltraToolbar>
	{
		/// <summary>
		/// Used for the key name of the MdiMainMenuToolbar.
		/// </summary>
		internal const string MDI_MAIN_MENU_RESERVED_KEY = "_mdi.mainmenu.reserved.key_";

		/// <summary>
		/// Used as a key name of the MenuBarTool.MdiParentMenuRevertToolbar.
		/// </summary>
		internal const string MDI_CHILD_TOOLBAR_RESERVED_KEY = "_mdichild.toolbar.reserved.key_";

		/// <summary>
		/// Key prefix reserved for the internal mdi merge toolbars.
		/// </summary>
		internal const string MDI_CHILD_TOOLBAR_TYPE_COLLISION_KEY = "_mdichild.merge.collision.key_";


		private UltraToolbarsManager toolbarsManager;
		/// <summary>
		/// Default capacity; deserialization can only raise it, never lower it below 10.
		/// </summary>
		private int initialCapacity = 10;

		// Used by the object chooser to pick a suitable name for the object.
		//
		/// <summary>
		/// Returns the default name of the object.
		/// </summary>
		/// <value>Name of the object.</value>
		/// <remarks>This member is called by the ObjectChooser to determine a suitable name for the object.</remarks>
		public override string ToString( )
		{
			return string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of an <see cref="ToolbarsCollection"/>.
		/// </summary>
		/// <param name="toolbarsManager"></param>
		internal ToolbarsCollection( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;
		}

		/// <summary>
		/// Indicates that duplicate keys are not allowed.
		/// </summary>
		/// <value>False</value>
		public override bool AllowDuplicateKeys
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates that empty keys are not allowed.
		/// </summary>
		/// <value>False</value>
		public override bool AllowEmptyKeys
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		/// <summary>
		/// This property does not apply, and it will always return false for this collection.
		/// </summary>
		public override bool IsReadOnly
		{
			get{return false;}
		}

		/// <summary>
		/// Returns the UltraToolbarsManager that owns the collection.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}

		/// <summary>
		/// Initializes a new instance from serialized data.
		/// </summary>
		protected ToolbarsCollection(SerializationInfo info, StreamingContext context) 
		{
			// Toolbars are restored in the order their entries appear in the serialized data;
			// entry names are not used to position them.
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();
			while(infoEnum.MoveNext())
			{
				SerializationEntry entry = infoEnum.Current;

				if (entry.Value is UltraToolbar)
				{
					UltraToolbar toolbar = (UltraToolbar)SerializationUtils.DeserializeProperty(entry, typeof(UltraToolbar), null);
					if (toolbar != null)
						this.List.Add(toolbar);
				}
				else
				{
					switch(entry.Name)
					{
						// A saved Count smaller than 10 leaves the capacity at 10.
						case "Count":
							// If we have an extra large count we should consider that.
							//
							this.initialCapacity = Math.Max(this.initialCapacity, 
								(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
							break;
						default:
							if (entry.Name == TagSerializationName)
								this.DeserializeTag(entry);
							break;
					}
				}
			}
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Count is the full count, including toolbars that are skipped below, so a reader may
			// size for more than it receives.
			SerializationUtils.SerializeProperty(info, "Count", this.Count);
			// A bool in the streaming context selects whether every toolbar is written; otherwise
			// only stock toolbars are saved, and their names keep their original indexes so gaps
			// are possible.
			bool includeAllToolbars = context.Context is bool ? (bool)context.Context : false;

			for (int i = 0; i < this.Count; i++)
			{
				if (includeAllToolbars || this[i].IsStockToolbar)
					SerializationUtils.SerializeProperty(info, i.ToString(), this[i]);
			}

			this.SerializeTag(info);
		}

		/// <summary>
		/// Enumerator used to loop through collection instances.
		/// </summary>
		public class ToolbarEnumerator : DisposableObjectEnumeratorBase, IDisposable
		{
			/// <summary>
			/// Initializes a new instance of ToolbarsCollection.ToolbarEnumerator.
			/// </summary>
			/// <param name="toolbars">The collection to enumerate.</param>
			public ToolbarEnumerator(ToolbarsCollection toolbars) : base(toolbars)
			{
			}

			/// <summary>
			/// Nothing to release; lets the customize dialog hold the enumerator in a using statement.
			/// </summary>
			public void Dispose()
			{
			}

			/// <summary>
			/// Gets the current toolbar in the collection.
			/// </summary>
			public UltraToolbar Current
			{
				get { return (UltraToolbar)((IEnumerator)this).Current; }
			}
		}

		/// <summary>
		/// Index operator.
		/// </summary>
		public UltraToolbar this[int index]
		{
			get { return (UltraToolbar)this.GetItem( index ); }
		}

		/// <summary>
		/// Index operator.
		/// </summary>
		public UltraToolbar this[string key]
		{
			get { return (UltraToolbar)this.GetItem( key ); }
		}

		/// <summary>
		/// Setting this property is not supported.
		/// </summary>
		public override object[] All
		{
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Collection item setter.
		/// </summary>
		/// <param name="toolbar">The toolbar to add.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Add(UltraToolbar toolbar)
		{
			// Null is rejected with ArgumentException rather than ArgumentNullException.
			if (toolbar == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_57"));

			// A toolbar which belongs to another toolbarsmanager cannot be added.
			//
			if ( toolbar.ToolbarsManager != null && toolbar.ToolbarsManager != this.ToolbarsManager )
				throw new ArgumentException( SR.GetString("CantAddExternalToolbar") );

			// Call our internal method that will do additional work to setup
			// the toolbar
			//
			int retVal = InternalAdd( toolbar, false );

			// Fire the ToolbarModified event when adding a toolbar while customizing.
			//
			if (this.ToolbarsManager != null && this.ToolbarsManager.Customizing)
			{
				ToolbarModifiedEventArgs args = new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Created);
				this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, args );
			}

			return retVal;
		}

		/// <summary>
		/// Adds a range of toolbars to the collection.
		/// </summary>
		/// <param name="toolbars">An array of toolbars to be added to the collection.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AddRange( UltraToolbar[] toolbars )
		{
			foreach ( UltraToolbar toolbar in toolbars )
			{
				this.Add( toolbar );
			}
		}

		/// <summary>
		/// Creates a new UltraToolbar, adds it to the ToolbarsCollection, and returns it to the caller.
		/// </summary>
		/// <param name="key">The unique string identifier to be applied to the Toolbar object being added to the collection.</param>
		/// <returns></returns>
		public UltraToolbar AddToolbar( string key )
		{
			// Checked before the toolbar is built so a duplicate key fails without creating
			// anything. Unlike Add, no ToolbarModified event is raised here.
			this.ValidateKeyDoesNotExist( key );

			UltraToolbar toolbar = new UltraToolbar( key );
			this.InternalAdd( toolbar, false );

			return toolbar;
		}

		/// <summary>
		/// Creates UltraToolbars for each string in the StringCollection, and adds each to the ToolbarsCollection.
		/// </summary>
		/// <param name="keys">An array of strings, each of which will be used to identify a new tool to be created and added to the ToolbarsCollection.</param>
		public void AddToolbarRange( string[] keys )
		{
			foreach ( string key in keys )
			{
				this.AddToolbar( key );
			}
		}

		/// <summary>
		/// Method to clear toolbars
		/// </summary>
		public void Clear()
		{
			// Each toolbar is taken out of dock areas, floating windows and pager controls before
			// the list is emptied, since once cleared the collection can no longer reach them.
			ToolbarEnumerator enumerator = this.GetEnumerator();
			using ( enumerator )
			{
				while ( enumerator.MoveNext() )
				{
					UltraToolbar toolbar = enumerator.Current;

					// Read-only tool collections are left as they are rather than throwing.
					if (toolbar.Tools.IsReadOnly == false)
						toolbar.Tools.Clear( );

					this.toolbarsManager.RemoveToolbarFromDockArea( toolbar );
					this.toolbarsManager.DestroyFloatingWindowForToolbar( toolbar );
					this.toolbarsManager.DestroyPagerControlForToolbar( toolbar );

					// Hook up in InternalAdd but unhook here.
					//
					toolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}

			this.InternalClear( );

			this.NotifyPropChange( PropertyIds.Toolbars );
		}

		/// <summary>
		/// Returns a type-safe collection enumerator.
		/// </summary>
		/// <returns></returns>
		public ToolbarEnumerator GetEnumerator()
		{
			return new ToolbarEnumerator( this );
		}

		#region IEnumerable<Toolbar> Members

		IEnumerator<UltraToolbar> IEnumerable<UltraToolbar>.GetEnumerator()
		{
			// Index-based so the generic enumeration sees the live collection rather than a
			// snapshot.
			for(int i = 0; i < this.Count; i++)
				yield return this[i];
		}

		#endregion

		/// <summary>
		/// Removes the specifed toolbar from the manager.
		/// </summary>
		/// <param name="toolbar">Toolbar object to be removed.</param>
		public void Remove( UltraToolbar toolbar )
		{
			if ( toolbar == null )
				throw new ArgumentException( SR.GetString("LE_V2_Exception_58") );

			this.InternalRemove( toolbar );
		}

		/// <summary>
		/// Removes the specifed toolbar from the manager.
		/// </summary>
		/// <param name="index">Index of the Toolbar object to be removed.</param>
		public void RemoveAt( int index )
		{
			// Out of range indexes raise ArgumentException, not ArgumentOutOfRangeException.
			if ( index >= this.Count || index < 0 )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_8") );

			UltraToolbar toolbar = this[ index ];

			if ( toolbar != null )
				this.InternalRemove( toolbar );
		}

		internal void AddToolbarsToDockAreas( )
		{
			// Works on a copy so sorting does not reorder the collection itself.
			UltraToolbar[] toolbars = (UltraToolbar[])this.All;
			// Sorting first means toolbars enter each dock area by position, then row, then
			// column, so their relative layout is rebuilt as saved.
			Array.Sort( toolbars, new ToolbarDockOrderComparer() );

			foreach ( UltraToolbar toolbar in toolbars )
			{
				// We need to use the toolbar's VisibleResolved property so that
				// we will check if its associated with an mdi child.
				//
				if ( toolbar.VisibleResolved )
					this.toolbarsManager.AddToolbarToDockArea( toolbar );
			}
		}

		/// <summary>
		/// Re-binds toolbars to the manager after deserialization, where the constructor ran
		/// without a manager.
		/// </summary>
		internal void Initialize( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;

			ToolbarEnumerator enumerator = this.GetEnumerator();
			using ( enumerator )
			{
				while ( enumerator.MoveNext() )
				{
					UltraToolbar toolbar = enumerator.Current;
					toolbar.Initialize(this);

					// We'll hide the mdi merge toolbars but we wont' try to position them
					// at this point.
					//
					if (toolbar.IsMdiMergeToolbar)
					{
						// Merge toolbars start hidden; placing them is left to the mdi merge.
						toolbar.IsHiddenByMdiMerge = true;
					}

					// Hook up here as well as in InternalAdd.
					//
					toolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}
		}

		/// <summary>
		/// Only called internally to add the main menu bar.
		/// </summary>
		/// <param name="toolbar">The toolbar to add</param>
		/// <param name="allowMdiMainMenuReservedKeyName">Allow or disallow toolbar with the mdi reserved name key.</param>
		/// <returns></returns>
		internal int InternalAdd( UltraToolbar toolbar, bool allowMdiMainMenuReservedKeyName )
		{
			// Only one main menu bar is allowed per manager.
			if ( toolbar.IsMainMenuBar && this.ToolbarsManager.MainMenuBar != null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_59" ) );

			// The reserved keys are compared lowercased and interned; only internal callers
			// passing true may use them.
			if ( allowMdiMainMenuReservedKeyName == false  && ((IKeyedSubObjectEx)toolbar).KeyLowercaseInterned == MDI_MAIN_MENU_RESERVED_KEY )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_60" ) );

			if (allowMdiMainMenuReservedKeyName == false && ((IKeyedSubObjectEx)toolbar).KeyLowercaseInterned == MDI_CHILD_TOOLBAR_RESERVED_KEY)
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_60" ) );
			
			// Prevent collisions with internal mdi toolbar keys.
			//
			string key = ((IKeyedSubObjectEx)toolbar).KeyLowercaseInterned;
			// Keys that start with the collision prefix, compared without case, are refused too; a
			// key equal to the prefix alone is allowed by the length check.
			if (allowMdiMainMenuReservedKeyName == false && key != null && key.Length > MDI_CHILD_TOOLBAR_TYPE_COLLISION_KEY.Length
				&& string.Compare( key, 0, ToolbarsCollection.MDI_CHILD_TOOLBAR_TYPE_COLLISION_KEY, 0, ToolbarsCollection.MDI_CHILD_TOOLBAR_TYPE_COLLISION_KEY.Length, true ) == 0 )
			{
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_60" ) );
			}

			// We should hook up the subobject prop change here as well as in Initialize
			toolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			int retVal = this.InternalAdd( toolbar );

			if ( this.ToolbarsManager != null)
			{
				// Tools are hooked up only once the manager is initialized; before that Initialize
				// does the binding.
				if ( this.ToolbarsManager.Initialized )
				{
					if ( this.toolbarsManager != null )
					{
						toolbar.HookupTools();
					}
				}

				// Only visible docked toolbars are placed in a dock area now; floating ones are
				// not.
				if ( toolbar.ToolbarType == ToolbarType.Docked && toolbar.VisibleResolved )
				{
					this.ToolbarsManager.AddToolbarToDockArea( toolbar );
				}
			}

			this.NotifyPropChange( PropertyIds.Toolbars );

			return retVal;
		}

		// We need to do some more work when removing a toolbar from the
		// collection, both internally for our own usage and for the 
		// user
		//
		internal void InternalRemove( UltraToolbar toolbar )
		{
			if ( toolbar == null ) 
				return;

			// Kept in a local so the event below can still be raised after the toolbar has been
			// detached.
			UltraToolbarsManager mgr = this.ToolbarsManager;

			this.ToolbarsManager.RemoveToolbarFromDockArea( toolbar);

			// We need to clear the tools' GridPosition since
			// MRU tools might remain in these positions and cause problems
			// when the AT properties are later set.
			//
			toolbar.Tools.ClearInternal();

			// We need to clear any relative ToolbarState we have
			// for this toolbar as well as any other toolbars
			toolbar.ClearRelativeHiddenToolbars();
			toolbar.RemoveRelativeHiddenToolbarReferencesFromOtherToolbars(this);

			this.ToolbarsManager.DestroyFloatingWindowForToolbar( toolbar );
			this.ToolbarsManager.DestroyPagerControlForToolbar( toolbar );

			// The base removal comes after the toolbar's windows and relative state are torn down,
			// while it can still be found through the manager.
			base.InternalRemove( toolbar );



			// Unhook the toolbarstatechanged event from the tool.events
			//
			toolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			// Clear the reference to the toolbar from the tool
			//
			TearawayToolBase owner = toolbar.TearawayToolOwner as TearawayToolBase;
			// Breaks the tearaway tool's link to this toolbar so the tool does not keep pointing
			// at a removed toolbar.
			if (owner != null)
				owner.ClearTearawayToolbar();

			if (mgr != null)
			{
				ToolbarModifiedEventArgs args = new ToolbarModifiedEventArgs( toolbar, ToolbarChangeType.Destroyed);
				mgr.FireEvent( ToolbarEventIds.ToolbarModified, args );
			}
			this.NotifyPropChange( PropertyIds.Toolbars );
		}

		/// <summary>
		/// Creates an array of Toolbars to give to another collection.
		/// </summary>
		/// <returns>An empty array of UltraToolbars.</returns>
		protected override object[] CreateArray( )
		{
			return new UltraToolbar[ this.Count ];
		}

		/// <summary>
		/// Unhooks and disposes the toolbars and releases the toolbars manager.
		/// </summary>
		protected override void OnDispose( )
		{
			// Handlers are removed before each toolbar is disposed so disposal changes do not
			// reach this collection.
			ToolbarEnumerator enumerator = this.GetEnumerator();
			using ( enumerator )
			{
				while ( enumerator.MoveNext() )
				{
					UltraToolbar toolbar = enumerator.Current;
					toolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					toolbar.Dispose();
				}
			}

			this.InternalClear( );
			this.toolbarsManager = null;
		}

		/// <summary>
		/// Called when a property of a toolbar in the collection has changed.
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Toolbars, propChange );
		}

		#region UITypeEditor class

		/// <summary>
		/// Defines a drop down UI type editor used for altering the ToolbarsCollection control.
		/// </summary>
		public sealed class ToolbarsCollectionUITypeEditor : UITypeEditor
		{
			/// <summary>
			/// Gets the style of editor specified.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <returns>The type of UITypeEditorEditStyle supported.</returns>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				// None keeps the property browser from offering an edit button for the collection.
				return UITypeEditorEditStyle.None;
			}
		}
		#endregion UITypeEditor class


		#region ToolbarsCollectionConverter Class

		/// <summary>
		/// Converter class for displaying the ToolbarsCollection in the property browser and
		/// who's properties are used for selecting a toolbar to delete from the manager.
		/// </summary>
		public class ToolbarsCollectionConverter : TypeConverter
		{
			/// <summary>
			/// Initializes a new ToolbarsCollectionConverter.
			/// </summary>
			public ToolbarsCollectionConverter() : base()
			{
			}

			/// <summary>
			/// Returns the set of properties that correspond to the Toolbars contained inside the ToolbarsCollection object.
			/// </summary>
			/// <param name="context">Type descriptor context.</param>
			/// <returns>True if the properties supported.</returns>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Returns the set of properties that correspond to the Toolbars contained inside the ToolbarsCollection object.
			/// </summary>
			/// <param name="context">Type descriptor context.</param>
			/// <param name="value">The ToolbarsCollection object.</param>
			/// <param name="attributes">An array of attributes.</param>
			/// <returns></returns>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// Stays null for an empty or missing collection, leaving no sub-properties shown.
				PropertyDescriptorCollection propDescs = null;

				ToolbarsCollection col = value as ToolbarsCollection;
				if ( col != null && col.Count > 0 )
				{
					PropertyDescriptor[] toolbarInfos = new PropertyDescriptor[ col.Count ];

					// Indexes are left-padded to the width of the last index so names sort in
					// order; with 12 toolbars the first is " 0 - key" and the last "11 - key".
					int counter = 0, lastIndex = col.Count - 1, indexDigits = lastIndex.ToString().Length;
					foreach ( UltraToolbar toolbar in col )
					{
						StringBuilder builder = new StringBuilder();

						string counterText = counter.ToString();
						if ( counterText.Length < indexDigits )
							builder.Append( new string(' ', indexDigits - counterText.Length ) );

						builder.Append( counterText );

						string key = toolbar.Key;
						if ( key != null && key.Length > 0 )
						{
							builder.Append( " - " );
							builder.Append( key );
						}

						toolbarInfos[ counter ] = new ToolbarPropertyDescriptor( toolbar, builder.ToString() );
						counter++;
					}

					propDescs = new PropertyDescriptorCollection( toolbarInfos );
				}

				return propDescs;
			}
		}
		#endregion ToolBarsCollectionConverter Class

		#region ToolbarPropertyDescriptor

		private class ToolbarPropertyDescriptor : PropertyDescriptor
		{
			private UltraToolbar toolbar;

			public ToolbarPropertyDescriptor( UltraToolbar toolbar, string name ) : base( name, null )
			{
				this.toolbar = toolbar;
			}

			public override string Category
			{
				get { return typeof(UltraToolbar).Name; }
			}

			public override Type ComponentType
			{
				get { return typeof(UltraToolbar); }
			}

			public override bool IsReadOnly
			{
				get { return false; }
			}

			public override Type PropertyType
			{
				get { return typeof(UltraToolbar); }
			}

			public override bool CanResetValue( object component )
			{
				return true;
			}

			public override object GetValue( object component )
			{
				return this.toolbar;
			}

			/// <summary>
			/// Resetting from the property grid resets the toolbar itself.
			/// </summary>
			public override void ResetValue( object component )
			{
				this.toolbar.Reset();
			}

			/// <summary>
			/// Setting is ignored; the descriptor only exposes the toolbar for browsing and reset.
			/// </summary>
			public override void SetValue( object component, object value )
			{
			}

			public override bool ShouldSerializeValue( object component )
			{
				return true;
			}
		}

		#endregion //ToolbarPropertyDescriptor

		#region ToolbarDockOrderComparer

		private class ToolbarDockOrderComparer : System.Collections.IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Nulls sort first; ties on dock position, row and column fall back to the collection
			/// index so the order is stable.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				UltraToolbar first = x as UltraToolbar, second = y as UltraToolbar;
				if (first == null && second == null)
					return 0;

				if (first == null)
					return -1;

				if (second == null)
					return 1;

				if ( first.DockedPosition != second.DockedPosition )
					return ( (int)first.DockedPosition ).CompareTo( (int)second.DockedPosition );

				if ( first.DockedRow != second.DockedRow )
					return ( first.DockedRow ).CompareTo( second.DockedRow  );

				if ( first.DockedColumn != second.DockedColumn )
					return ( first.DockedColumn ).CompareTo( second.DockedColumn );

				return ( first.Index ).CompareTo( second.Index );
			}

            #endregion
		}
		#endregion //ToolbarDockOrderComparer
	}
}
