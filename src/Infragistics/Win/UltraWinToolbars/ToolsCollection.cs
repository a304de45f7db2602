using System;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	///   The root collection of Tools under an <see cref="UltraToolbarsManager"/>.
	/// </summary>
    [Serializable()]
    public class RootToolsCollection : ToolsCollectionBase, ISerializable
	{
        /// <summary>
        /// Returned by InitialCapacity, so the root collection starts with room for 70 tools before
        /// it has to grow.
        /// </summary>
        private int initialCapacity = 70;

        #region Constructors

        internal RootToolsCollection(IToolsCollectionOwner owner) : base( owner ) {          
        }

        /// <summary>
        /// The deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected RootToolsCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion // Constructors

        #region ISerializable.GetObjectData

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Explicit interface members forward to the base so each collection type serializes
            // the same way.
            this.GetObjectData( info, context );
        }		

		#endregion ISerializable.GetObjectData

		#region Base Class Overrides

        /// <summary>
        /// The default size of the collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }

        /// <summary>
        ///   Overrides <see cref="ToolsCollectionBase.Add(ToolBase)"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override int Add(ToolBase tool)
        {
            return base.Add(tool);
        }

        /// <summary>
        ///   Overrides <see cref="ToolsCollectionBase.AddRange(ToolBase[])"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void AddRange(ToolBase[] tools)
        {
            base.AddRange(tools);
        }

        /// <summary>
        ///   Overrides <see cref="ToolsCollectionBase.Clear"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        ///   Overrides <see cref="ToolsCollectionBase.Remove(ToolBase)"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void Remove(ToolBase tool)
        {
            base.Remove(tool);
        }
        /// <summary>
        ///   Overrides <see cref="ToolsCollectionBase.RemoveAt(int)"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		#endregion // Base Class Overrides
	}

    /// <summary>
    /// Represents a set of <see cref="ToolBase"/> objects.
    /// </summary>
    [Serializable()]
	public class ToolsCollection : ToolsCollectionBase, ISerializable
	{
		private NewToolPlaceHolderTool newToolPlaceHolder;

		#region Constructors

        internal ToolsCollection( IToolsCollectionOwner owner ) : base( owner ) 
        {

            // Only toolbar owners get tools added at construction; every other owner starts empty.
            if( OwnerIsToolbar )
            {
                UltraToolbarBase toolbar1 = this.Owner as UltraToolbarBase;
                
                ToolBase twOwner = toolbar1.TearawayToolOwnerInternal;

                if ( null != twOwner && null != twOwner.UnderlyingTool && twOwner.UnderlyingTool is PopupControlContainerToolBase )
                {
                    // Passing false and -1 appends the tool without the checks or notifications an
                    // ordinary insert would run.
                    this.AddHelper( twOwner, false, -1 );
                }
                else if( toolbar1.BumpedToolsOnly && null != toolbar1.RootToolbars )
                {
                    // Tools are collected in root toolbar order, then tool order, so the bumped
                    // list follows the order in which the toolbars are laid out.
                    foreach ( UltraToolbarBase toolbar2 in toolbar1.RootToolbars )
                    {
                        foreach ( ToolBase tool in toolbar2.Tools )
                        {
                            if ( tool.BumpedFromToolbar )
                                this.AddHelper( tool, false, -1 );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The deserialization constructor
        /// </summary>
        protected ToolsCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion // Constructors

        #region ISerializable.GetObjectData

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData( info, context );
        }		

		#endregion ISerializable.GetObjectData

		#region Base Class Overrides

		/// <summary>
		///   Overrides <see cref="ToolsCollectionBase.Clear"/>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		///   Overrides <see cref="ToolsCollectionBase.Remove(ToolBase)"/>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void Remove(ToolBase tool)
		{
			base.Remove(tool);
		}
		/// <summary>
		///   Overrides <see cref="ToolsCollectionBase.RemoveAt(int)"/>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
		}


		#endregion // Base Class Overrides

		#region AddTool

		/// <summary>
		///   Appends a specified Tool to the collection.
		/// </summary>
		/// <param name="key">The key of the tool to add to the collection.</param>
		/// <returns>Returns the added tool.</returns>
		/// <remarks><para class="body">The tool is looked up by its key in the <see cref="UltraToolbarsManager.Tools"/> collection.</para>
		///            <p class="body">To add a tool from the <see cref="UltraToolbarsManager.MergedTools"/> collection use the <see cref="AddTool(string, bool)">AddTool</see> method with the <b>isMergedToolKey</b> parameter.</p>
		/// </remarks>
		public ToolBase AddTool(string key)
		{
			return this.AddTool(key, false);
		}

		/// <summary>
		///    Used to add an existing "root" tool to this collection.
		/// </summary>
		/// <param name="key">
		///   Required, specifies the Key of the root tool to insert into the collection.
		/// </param>
		/// <param name="isMergedToolKey">
		///   Specifies whether the key corresponds to a merged tool key. If true, then the key corresponds to a key of a 
		///   tool in the <see cref="UltraToolbarsManager.MergedTools"/> collection. If false, then the key corresponds to 
		///   a key of a tool in the <see cref="UltraToolbarsManager.Tools"/> collection.
		/// </param>
		/// <returns>Returns the added tool.</returns>
		public ToolBase AddTool(string key, bool isMergedToolKey)
		{
			// Appending is an insert at Count, so add and insert share the same lookup and error
			// rules.
			return this.InsertToolHelper( this.Count, key, isMergedToolKey );
		}
		#endregion AddTool

		#region AddToolRange
		/// <summary>
		///   Adds the <see cref="ToolBase">ToolBase</see> instances associated with the passed in keys to this collection.
		/// </summary>
		/// <param name="keys">The keys of the Tools instances to add to the collection.</param> 
		/// <remarks>The Tools must already exist in the <see cref="UltraToolbarsManager.Tools"/> collection, they will not be created by specifying the key of the tool that does not exist.
		/// </remarks> 
		public void AddToolRange(string[] keys)
		{
			// Keys are added one at a time; if a key is not found, the tools added before it stay
			// in the collection.
			foreach( string key in keys )
			{
				this.AddTool( key );
			}
		}
		#endregion AddToolRange 

		#region InsertTool

		/// <summary>
		/// Inserts the specified Tool to the collection at the designated place.
		/// </summary>
		/// <param name="index">Position at which to insert the tool.</param>
		/// <param name="key">Key of the tool that retrieves the corresponding tool instance from the <see cref="UltraToolbarsManager.Tools"/> collection.</param>
		/// <remarks><para class="body">The tool instance is located by looking up the key in <see cref="UltraToolbarsManager.Tools"/> collection.</para>
		///          <p class="body">To insert a tool from the <see cref="UltraToolbarsManager.MergedTools"/> collection use the <see cref="InsertTool(int, string, bool)">InsertTool</see> method with the <b>isMergedToolKey</b> parameter.</p>
		/// </remarks>
		public ToolBase InsertTool( int index, string key )
		{
			return this.InsertTool( index, key, false );
		}

		/// <summary>
		/// Inserts the specified Tool to the collection at the designated place.
		/// </summary>
		/// <param name="index">Required, the position at which to insert the tool.</param>
		/// <param name="key"> Required, the key of the tool that retrieves the corresponding tool instance from the <see cref="UltraToolbarsManager.Tools"/> or <see cref="UltraToolbarsManager.MergedTools">MergedTools</see> collection.</param>
		/// <param name="isMergedToolKey"> Specifies whether the key corresponds to a merged tool key. If true, then the key corresponds to a key of a tool in the <see cref="UltraToolbarsManager.MergedTools"/> collection. If false, then the key corresponds to a key of a tool in the <see cref="UltraToolbarsManager.Tools"/> collection.</param>
		/// <remarks>The tool is looked up by the specified key in the appropriate collection.  <seealso cref="UltraToolbarsManager.MergedTools"/></remarks>
		public ToolBase InsertTool( int index, string key, bool isMergedToolKey )
		{
			return this.InsertToolHelper( index, key, isMergedToolKey );
		}

		#endregion // InsertTool

		#region InsertToolRange
		/// <summary>
		/// Inserts the <see cref="ToolBase">ToolBase</see> instances associated with the passed in keys into the collection at the specified position.
		/// </summary>
		/// <param name="index">The starting position at which to insert the Tool into the collection.</param>
		/// <param name="keys">The keys of the Tools instances to insert into the collection.</param> 
		/// <remarks>The Tools must already exist in the <see cref="UltraToolbarsManager.Tools"/> collection, they will not be created by specifying the key of the tool that does not exist.
		/// </remarks> 
		public void InsertToolRange( int index, string[] keys )
		{
			// The index moves forward after each insert so the keys keep the order of the array:
			// index 2 with keys a, b puts a at 2 and b at 3.
			foreach( string key in keys )
			{
				this.InsertTool( index++, key );
			}
		}
		#endregion InsertToolRange 

		#region GetKeyTipProviders

		/// <summary>
		/// Returns the key tip providers of all the tools in the collection.
		/// </summary>
		internal IKeyTipProvider[] GetKeyTipProviders()
		{
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

			foreach ( ToolBase tool in this )
			{
				providers.AddRange( tool.GetKeyTipProviders() );
			}

			return providers.ToArray();
		}

		#endregion GetKeyTipProviders

		#region GetNextTool

		/// <summary>
		/// Returns the tool following the specified tool that meets the specified criteria.
		/// </summary>
		internal ToolBase GetNextTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool recentlyUsedToolsOnly, bool wrapAround )
		{
			// -1 means no start tool, which makes navigation begin at the system menu when the
			// toolbar shows one.
			int startIndex = -1;

			if ( startAtTool != null )
			{
				// The system menu sits before the first tool, so the tool after it is the one at
				// index 0.
				if ( startAtTool is SystemMenuTool )
				{
					startIndex = 0;
				}
				else if ( startAtTool is QuickCustomizeToolBase )
				{
					if ( wrapAround )
						return this.GetNextTool( null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false );

					return null;
				}
				else
				{
					// A tool not in the collection gives IndexOf -1, so the search starts at 0,
					// the same as starting from the first tool.
					startIndex = this.IndexOf( startAtTool ) + 1;
				}
			}

			UltraToolbarBase toolbar = this.Owner as UltraToolbarBase;

			if ( startIndex < 0 )
			{
				if ( toolbar != null && toolbar.ShowSystemMenu )
					return this.ToolbarsManager.SystemMenu;

				startIndex = 0;
			}

			for ( int i = startIndex; i < this.Count; i++ )
			{
				ToolBase tool = this[i];

				if ( visibleToolsOnly && !tool.VisibleResolved )
					continue;

				if ( selectableToolsOnly && !( tool.EnabledResolved && tool.CanActivate ) )
					continue;

				if ( recentlyUsedToolsOnly && !tool.RecentlyUsedResolved )
					continue;

				return tool;
			}

			// Once the tools run out, the quick customize tool comes next, before any wrap.
			if ( toolbar != null && toolbar.ShowQuickCustomizeTool )
				return toolbar.QuickCustomizeTool;

			// Wrapping only when startIndex is above 0 keeps a search that already began at the
			// start from scanning it twice; the recursive call passes false so it cannot recurse
			// again.
			if ( wrapAround && startIndex > 0 )
				return this.GetNextTool( null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false );

			return null;
		}

		#endregion GetNextTool

		#region GetPreviousTool

		/// <summary>
		/// Returns the tool preceding the specified tool that meets the specified criteria.
		/// </summary>
		internal ToolBase GetPreviousTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool recentlyUsedToolsOnly, bool wrapAround )
		{
			// With no start tool the search starts from the last tool, unless the quick customize
			// tool is shown, since it is reached first going backwards.
			int startIndex = this.Count - 1;

			UltraToolbarBase toolbar = this.Owner as UltraToolbarBase;

			if ( startAtTool != null )
			{
				if ( startAtTool is SystemMenuTool )
				{
					if ( wrapAround )
						return this.GetPreviousTool( null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false );

					return null;
				}

				// Starting from the quick customize tool keeps startIndex at the last tool; any
				// other tool starts one position before it.
				if ( !( startAtTool is QuickCustomizeToolBase ) )
					startIndex = this.IndexOf( startAtTool ) - 1;
			}
			else if ( toolbar != null && toolbar.ShowQuickCustomizeTool )
			{
				return toolbar.QuickCustomizeTool;
			}

			for ( int i = startIndex; i >= 0; i-- )
			{
				ToolBase tool = this[i];

				if ( visibleToolsOnly && !tool.VisibleResolved )
					continue;

				if ( selectableToolsOnly && !( tool.EnabledResolved && tool.CanActivate ) )
					continue;

				if ( recentlyUsedToolsOnly && !tool.RecentlyUsedResolved )
					continue;

				return tool;
			}

			// Going backwards, the system menu comes after the first tool and before any wrap,
			// matching GetNextTool.
			if ( toolbar != null && toolbar.ShowSystemMenu )
				return this.ToolbarsManager.SystemMenu;

			// Wrap only when the search did not already start at the last tool.
			if ( wrapAround && startIndex < this.Count - 1 )
				return this.GetPreviousTool( null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false );

			return null;
		}

		#endregion GetPreviousTool

		#region HookUpTools

		/// <summary>
		/// Connects each tool in the collection to the shared properties of its root tool, creating
		/// missing root tools where possible and removing tools that cannot be connected.
		/// </summary>
		internal void HookUpTools()
		{
			// Uncustomized info is cached before the tools are linked or removed, so it covers
			// every tool that was present on entry.
			this.CacheUnCustomizedToolInfoOnTools();

			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if ( toolbarsManager == null )
				return;

			for ( int i = 0; i < this.Count; i++ )
			{
				ToolBase tool = this[i];
				ToolBase rootTool = toolbarsManager.GetRootTool( tool );

				if ( rootTool != null )
				{
					tool.InternalSetSharedProps( rootTool.SharedProps );
					continue;
				}

				try
				{
					// A tool with no root gets a root built from its own shared properties, so its
					// settings outlive the missing root.
					ToolBase newRootTool = tool.CloneForRootTool();
					newRootTool.SharedProps.InitializeFrom( tool.SharedProps );
					toolbarsManager.Tools.Add( newRootTool );

					// Looked up again by key because Add may not keep the clone, for instance when
					// the key is a duplicate.
					rootTool = toolbarsManager.Tools[tool.Key];

					if ( rootTool != null )
					{
						tool.InternalSetSharedProps( rootTool.SharedProps );
						continue;
					}
				}
				catch ( Exception )
				{
				}

				// Reached when no root exists and one could not be created; i is decremented so
				// the tool that moved into this slot is checked next.
				this.RemoveAt( i );
				i--;
			}
		}

		#endregion HookUpTools

		#region VisibleIndexOf

		/// <summary>
		/// Returns the index of the tool among the visible tools of the collection.
		/// </summary>
		internal int VisibleIndexOf( ToolBase tool )
		{
			// A tool not in the collection returns -1, and the loop does not run.
			int index = this.IndexOf( tool );

			// Every hidden tool before this one lowers its position by one: tools at 0 hidden, 1
			// visible, 2 target gives 1.
			for ( int i = index - 1; i >= 0; i-- )
			{
				if ( !this[i].IsVisible( false ) )
					index--;
			}

			return index;
		}

		#endregion VisibleIndexOf

		#region InsertToolHelper

		private ToolBase InsertToolHelper( int index, string key, bool isMergedToolKey )
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			// Keys resolve only through a toolbars manager, so inserting without one fails, with a
			// message chosen by owner type.
			if ( toolbarsManager == null )
			{
				if ( this.OwnerIsToolbar )
					throw new InvalidOperationException( Shared.SR.GetString( "LE_V2_Exception_85" ) );

				if ( this.OwnerIsPopupMenu )
					throw new InvalidOperationException( Shared.SR.GetString( "LE_V2_Exception_86" ) );

				throw new InvalidOperationException( Shared.SR.GetString( "LE_V2_Exception_87" ) );
			}

			ToolsCollectionBase sourceTools;

			if ( !isMergedToolKey )
				sourceTools = toolbarsManager.Tools;
			else
				sourceTools = toolbarsManager.MergedTools;

			// The tool must already exist in the chosen source collection; keys never create
			// tools.
			int sourceIndex = sourceTools.IndexOf( key );

			if ( sourceIndex < 0 )
				throw new ArgumentException( Shared.SR.GetString( "LER_Exception_10", key ) );

			// InternalInsertAt returns the index it actually used, and the tool stored there is
			// returned.
			return this[this.InternalInsertAt( sourceTools[sourceIndex], index, true )];
		}

		#endregion InsertToolHelper

		#region NewToolPlaceHolder

		/// <summary>
		/// Returns the placeholder tool displayed while customizing, or null if none should be displayed.
		/// </summary>
		internal NewToolPlaceHolderTool NewToolPlaceHolder
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				// The placeholder appears only while customizing, and only where the customize
				// dialog requests it.
				if ( toolbarsManager == null || !toolbarsManager.Customizing || !toolbarsManager.CustomizeDialog.ShouldDisplayNewToolPlaceHolder( this.Owner ) )
					return null;

				// Owners that do not stand for a visible tool list, locked or inherited owners,
				// task pane toolbars, bumped-tools toolbars and popup container hosts never show a
				// placeholder.
				if ( this.OwnerIsOptionSet || this.OwnerIsSharedProps || this.OwnerIsToolbarsManager )
					return null;

				if ( this.OwnerIsToolbar && !( (UltraToolbarBase)this.Owner ).CanBeModified )
					return null;

				if ( this.OwnerIsPopupMenu && toolbarsManager.IsDesignMode && ( (ToolBase)this.Owner ).InheritedResolved )
					return null;

				if ( this.OwnerIsRibbonGroup && !( (RibbonGroup)this.Owner ).CanBeModified )
					return null;

				if ( this.OwnerIsToolbar && ( (UltraToolbarBase)this.Owner ).OwningTaskPaneToolbar != null )
					return null;

				if ( this.OwnerIsToolbar && ( (UltraToolbarBase)this.Owner ).IsBumpedToolsToolbar )
					return null;

				if ( this.OwnerIsToolbar && ( (UltraToolbarBase)this.Owner ).ToolbarType == ToolbarType.ControlContainerHostForPopupMenu )
					return null;

				// Created once per collection and reused for later calls.
				if ( this.newToolPlaceHolder == null )
					this.newToolPlaceHolder = new NewToolPlaceHolderTool( this );

				return this.newToolPlaceHolder;
			}
		}

		#endregion NewToolPlaceHolder
	}

    /// <summary>
    /// The collection used by the ToolbarsManager to manage the merged tools
    /// which includes popup menu tools, system menu tools, combo tools, etc.
    /// </summary>
    [Serializable()]
    public class MergedToolsCollection : ToolsCollectionBase, ISerializable
    {
        # region Constructor

        internal MergedToolsCollection(IToolsCollectionOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// Deserialization ctor
        /// </summary>
        protected MergedToolsCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        #endregion // Constructor

        #region ISerializable.GetObjectData

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData( info, context );
        }

        #endregion // ISerializable.GetObjectData

        #region PreventSerialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal protected override bool PreventSerialization
        {
            // An empty merged collection is not serialized.
            get { return this.Count == 0; }
        }

        #endregion // PreventSerialization

        #region this[LowercaseInternedString, ToolTypeID]

        internal ToolBase this[string keyLowercaseInterned, ToolTypeID toolType]
        {
            get
            {
                int count = this.Count;
                for (int i = 0;i < count; i++)
                {
                    ToolBase tool = this[i];

                    // don't use String.Equals since we want to compare the references
                    // which should be interned so this comparison should be even faster
                    //
                    // compare the string first as there is a greater chance that the
                    // string won't match than the tool type.
                    //
                    if (((IKeyedSubObjectEx)tool).KeyLowercaseInterned == (object)keyLowercaseInterned &&
                        tool.UnderlyingToolTypeID == toolType)
                    {
                        return tool;
                    }
                }

                return null;
            }
        } 

        #endregion // this[LowercaseInternedString, ToolTypeID]
    }
}
