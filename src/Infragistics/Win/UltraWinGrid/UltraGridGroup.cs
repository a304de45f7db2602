using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid {
    /// <summary>
    /// An object that represents a group within a band.
    /// </summary>
    [TypeConverter(typeof(UltraGridGroup.UltraGridGroupTypeConverter))]
	[Serializable()]
	public class UltraGridGroup : KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, IProvideRowLayoutColumnInfo, Infragistics.Win.Layout.ILayoutGroup
	{
		private int index;
		private int width;
        private AppearanceHolder cellAppearanceHolder = null;

		private GroupHeader header;
		private UltraGridBand band;
		private bool hidden;
		private const int MIN_GROUP_WIDTH = 14;
		private GroupsCollection groupsCollection;
		private GroupColumnsCollection groupColumnsCollection;
		private int widthDuringDrag = 0;
		private int orderedColumnsVersion;
		// during dnd, groups are cloned to see how will the new layout of the band will look
		private GroupCloneData cloneData;
		// this flag specifies whether beforegrouppositionchanged event was fired at dragdrop
		// time of this group. this is to avoid the situation when the group is swapping with
		// another group - the mouse goes back to its origial position and the group decides
		// to fire beforepositionchanged event again
		private bool hasBeforePosChanged;
		private bool firstItem = false;
		private bool lastItem = false;
        private int internalID;
        private RowLayoutColumnInfo rowLayoutGroupInfo;
        private int verifiedRowLayoutCacheVersion = -1;
        private bool inVerifyRowLayoutCache;
        private Size preferredRowLayoutSize = Size.Empty;
        private Size preferredHeaderLayoutSize = Size.Empty;
        private LayoutContainerCalcSize layoutContainerCalcSize;
        private Infragistics.Win.Layout.GridBagLayoutManager gridBagLayoutManagerHelper;
        private Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection layoutItemDimensions;
        private Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection layoutItemDimensionsHeaderArea;
        private Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection layoutItemDimensionsCellArea;
        internal Infragistics.Win.Layout.GridBagLayoutManager gridBagRowLayoutManager;
        internal Infragistics.Win.Layout.GridBagLayoutManager gridBagHeaderLayoutManager;
        private Infragistics.Win.Layout.GridBagLayoutManager gridBagSummaryLayoutManager;
        private GroupLayoutItemCellContent groupLayoutItemCellContent;
        private GroupLayoutItemHeaderContent groupLayoutItemHeaderContent;
        private GroupLayoutItemSummaryContent groupLayoutItemSummaryContent;
        private Size minimumRowLayoutSize = Size.Empty;
        private Size minimumHeaderLayoutSize = Size.Empty;
        internal bool groupWidthNeedsAdjusting;
        private int verifiedGroupHeaderHeightVersionNumber;
        private Size cachedCardLabelSize = Size.Empty;
        private Size cachedCardLabelSize_Prev = Size.Empty;
        private DefaultableBoolean allowGroupCollapsing = DefaultableBoolean.Default;
        private bool expanded = true;
        private bool hiddenWhenParentGroupCollapsed = true;

		/// <summary>
		/// Initializes a new <see cref="UltraGridGroup"/>
		/// </summary>
        /// <remarks>
        /// <para class="note">This member is an infrastructure-only member and is not intended to be used directly from your code.
        /// This member is meant to be used in the rare case of dynamically constructing objects dependant on the banded-structure
        /// of the grid, e.g. re-creating your own instance of "UltraGridBand.Groups.Add"</para>
        /// </remarks>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public UltraGridGroup() 
		{
			this.Reset();
		}

		/// <summary>
		/// Initializes a new <see cref="UltraGridGroup"/>
		/// </summary>
		/// <param name="id"></param>
        /// <remarks>
        /// <para class="note">This member is an infrastructure-only member and is not intended to be used directly from your code.
        /// This member is meant to be used in the rare case of dynamically constructing objects dependant on the banded-structure
        /// of the grid, e.g. re-creating your own instance of "UltraGridBand.Groups.Add"</para>
        /// </remarks>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public UltraGridGroup( int id )
		{
			this.Reset();

			this.internalID = id;
		}

		/// <summary>
		/// Initializes a new <see cref="UltraGridGroup"/>
		/// </summary>
		/// <param name="key"></param>
		/// <param name="id"></param>
        /// <remarks>
        /// <para class="note">This member is an infrastructure-only member and is not intended to be used directly from your code.
        /// This member is meant to be used in the rare case of dynamically constructing objects dependant on the banded-structure
        /// of the grid, e.g. re-creating your own instance of "UltraGridBand.Groups.Add"</para>
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public UltraGridGroup(string key, int id)
            : base(key)
        {
            this.Reset();

            this.internalID = id;
        }

        internal UltraGridGroup(UltraGridBand band)
		{
			this.band = band;
            // The band must not be null here, because Groups is read before the null check below.
            this.groupsCollection = band.Groups;

			this.Reset();
            // Ids come from the band's collection and are assigned only when none is set yet.
            if (this.band != null && this.internalID == 0)
            {
                this.internalID = band.Groups.GetUniqueID();
            }
		}

		internal UltraGridGroup(UltraGridBand band, string key)
			: base(key)
		{
			this.band = band;
            this.groupsCollection = band.Groups;

			this.Reset();
            if (this.band != null && internalID == 0)
            {
                internalID = band.Groups.GetUniqueID();
            }
		}


		// initializes a new instance of the UltraGridGroup class as a clone of the passed in group
		internal UltraGridGroup( UltraGridGroup group, bool byMouse)
		{
			this.band = group.Band;
			this.groupsCollection = this.band.Groups;

            // The clone data is created before the header and range copy, so a clone always
            // reports IsClone.
            this.cloneData = new GroupCloneData();

            this.Key = group.Key;

			if ( group.header != null )
			{
				this.header = group.header.Clone();
				this.header.InitGroup( this );
			}

			if ( this.cloneData != null )
			{
				this.cloneData.clonedFromGroup = group;

				this.cloneData.width = group.Width;
				this.cloneData.visiblePosition = group.Header.VisiblePosition;

				// The clone stores the source group's width range at clone time, so later checks
				// do not have to query the live group.
				group.GetGroupWidthRange( byMouse, true, ref this.cloneData.minWidth, ref this.cloneData.maxWidth );
			}

			if ( group.groupColumnsCollection != null )
			{
				this.groupColumnsCollection = group.groupColumnsCollection.Clone();
			}
			else
				this.groupColumnsCollection = null;

            // Layout info is copied only when it holds non-default values, so clones of default
            // groups do not allocate it.
            if (group.rowLayoutGroupInfo != null && group.ShouldSerializeRowLayoutGroupInfo())
            {
                this.RowLayoutGroupInfo.InitializeFrom(group.RowLayoutGroupInfo);
            }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int InternalID
		{
			get { return this.internalID; }
		}

        /// <summary>
        /// Returns true if the group should be serialized.
        /// </summary>
		internal protected bool ShouldSerialize() 
		{
			return 
				this.ShouldSerializeCellAppearance() ||
                this.ShouldSerializeHidden() ||
                this.ShouldSerializeKey() ||
                this.ShouldSerializeTag() ||
				this.ShouldSerializeWidth() ||
                this.ShouldSerializeHiddenWhenParentGroupCollapsed() ||
                this.ShouldSerializeAllowGroupCollapsing() ||
                this.ShouldSerializeExpanded();
		}

        /// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset() 
		{
			this.ResetHidden ();	
			this.ResetCellAppearance();
			
			if ( this.groupColumnsCollection != null)
				this.groupColumnsCollection.Clear();

            this.ResetHiddenWhenParentGroupCollapsed();

            this.ResetAllowGroupCollapsing();
            this.ResetExpanded();

            this.ResetRowLayoutGroupInfo();
		}

		/// <summary>
		///  Called when the object is being disposed
		/// </summary>
		protected override void OnDispose()
		{			
			if ( this.header != null )
			{
				this.header.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.header.Dispose();
				this.header = null;
			}


			if ( this.cellAppearanceHolder != null )
			{
				this.cellAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.cellAppearanceHolder.Reset();
				this.cellAppearanceHolder = null;
			}

			base.OnDispose();
		}

		/// <summary>
		/// Returns the <see cref="UltraGridBand"/> the group belongs to.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public UltraGridBand Band
		{
			get { return this.band; }
		}


		/// <summary>
		/// Returns a string representation of the group's key.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (this.Key == null || this.Key.Length == 0)
            {

                if (this.band == null)
                    sb.Append("Group");
                else
                {
                    sb.Append("Group#");

                    sb.Append(this.Index);
                }
            }
            else
                sb.Append(this.Key);

			if ( this.Header.Hidden )
			{
				sb.Append( " [hidden]" );
			}

            return sb.ToString();
		}

		#region Hidden

		/// <summary>
		/// Indicates whether group is hidden. When a group is hidden its header and all its child columns are hidden.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// A hidden group is not displayed. Be careful when hiding a group as generally this will result in the columns that 
		/// comprise the group as well as the group itself being hidden which can have an adverse affect on the UI where the user may not
		/// have any way to unhide the group.
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraGridColumn.Hidden"/>
		public bool Hidden 
		{
			get
			{
				return this.hidden;
			}
			set 
			{
				if ( this.hidden != value ) 
				{
					this.hidden = value;

                    // Only row layout keeps cached layout info that depends on visibility. The
                    // fixed-header version is bumped in every mode.
                    if (this.Band != null && this.Band.UseRowLayoutResolved)
                        this.Band.DirtyRowLayoutCachedInfo();

                    if (this.Band != null)
                        this.Band.BumpFixedHeadersVerifyVersion();

					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}

        /// <summary>
		/// Returns true if the Hidden property is non-default.
		/// </summary>
		protected bool ShouldSerializeHidden() 
		{
			return this.hidden;
		}


		/// <summary>
		/// Resets the Hidden property to its default state.
		/// </summary>
		public void ResetHidden() 
		{
			this.Hidden = false;
		}


        /// <summary>
        /// Gets a value indicating whether the group has been hidden by virtue of its parent (group) being collapsed.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the <see cref="Hidden"/> property is <b>True</b> this property will also return <b>True</b>.</p>
        /// <p class="body">If this group belongs to a <see cref="UltraGridBand"/> whose <b>RowLayoutStyle</b> is set to <b>GroupLayout</b> and the group whose 
        /// <b>Expanded</b> property is set to <see langword="False"/> and this group's <see cref="HiddenWhenParentGroupCollapsed"/> property is set to <see langword="True"/>, this property 
        /// will be set to <see langword="True"/>.</p>
        /// </remarks>
        /// <seealso cref="Hidden"/>
        /// <seealso cref="AllowGroupCollapsing"/>
        /// <seealso cref="Expanded"/>
        /// <seealso cref="HiddenWhenParentGroupCollapsed"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool HiddenResolved
        {
            get
            {
                // A group not attached to a band is always hidden.
                if (this.band == null)
                    return true;

                if (this.band.RowLayoutStyle == RowLayoutStyle.GroupLayout)
                {
                    UltraGridGroup parentGroup = this.RowLayoutGroupInfo.ParentGroup;

                    if (parentGroup != null)
                    {
                        // Walk up the group chain and look for any group that is hidden.
                        // If found, the this group should be hidden as well.
                        //
                        if (parentGroup.HiddenResolved)
                            return true;

                        // Under a collapsed parent a group that is not hidden itself follows
                        // HiddenWhenParentGroupCollapsed. An explicitly hidden group stays hidden.
                        if ( !this.Hidden && ! parentGroup.Expanded )
                            return this.HiddenWhenParentGroupCollapsed;
                    }
                }

                return this.Hidden;
            }
        }

        #endregion Hidden

        #region Index

        /// <summary>
        /// Index of the group within the band's header collection. Readonly at runtime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [MergableProperty(false)]
        public int Index 
		{
			get 
			{
				// The cached index is checked first. An out-of-range index throws and is caught,
				// and the lookup then falls back to IndexOf.
				try 
				{
					if ( this == this.band.Groups[this.index] )
						return this.index;
				}
				catch (Exception)
				{
				}

				this.index = this.band.Groups.IndexOf( this );

				return this.index;
			}
		}

		#endregion // Index

		#region Header
		/// <summary>
		/// The object that controls group header appearance. Appearance properties are described in the <see cref="GroupHeader"/> properties.
		/// </summary>
		/// <seealso cref="UltraGridBase"/>
		/// <seealso cref="UltraGridOverride"/>
		/// <seealso cref="GroupHeader"/>
		/// <seealso cref="UltraGridLayout"/>
		/// <seealso cref="UltraGridLayout.Override"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupHeader Header 
		{
			get 
			{
				if ( this.header == null )
				{
					this.header = new GroupHeader( this );
					this.header.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.header;
			}
		}

		/// <summary>
		/// Returns True if the Header object has been allocated and the ShouldSerialize method for that object returns True
		/// </summary>
		protected bool ShouldSerializeHeader() 
		{
			if ( this.header != null )
				return this.header.ShouldSerialize();

			return false;
        }

		/// <summary>
		/// Resets header state, e.g. the Hidden property.
		/// </summary>
		public void ResetHeader() 
		{ 
			// check required so that we don't inadvertantly allocate
			// the object
			//
			if ( this.header != null )
				this.header.Reset();
		}

		#endregion // Header

		#region CellAppearance

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase CellAppearance
		{
			get 
			{
                if (this.cellAppearanceHolder == null)
                {
                    this.cellAppearanceHolder = new AppearanceHolder();

                    this.cellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The appearance holder is reattached to the band's appearance collection on every
                // read, so a group moved to a new layout resolves against that layout.
                if (this.Band != null && this.Band.Layout != null)
                    this.cellAppearanceHolder.Collection = this.Band.Layout.Appearances;

                return this.cellAppearanceHolder.Appearance;
			}

			set 
			{
                // Assignment goes ahead when no holder exists, when the holder is empty or when
                // the value differs. Setting the same appearance again does nothing.
                if (this.cellAppearanceHolder == null ||
                    !this.cellAppearanceHolder.HasAppearance ||
                    value != this.cellAppearanceHolder.Appearance)
                {
                    if (this.cellAppearanceHolder == null)
                    {
                        this.cellAppearanceHolder = new AppearanceHolder();

                        this.cellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if (this.Band != null && this.Band.Layout != null)
                        this.cellAppearanceHolder.Collection = this.Band.Layout.Appearances;

                    this.cellAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(PropertyIds.CellAppearance);
                }
			}
		}



		/// <summary>
		/// Returns true if the CellAppearance object has been allocated and the ShouldSerialize method for that object returns true
		/// </summary>
		protected bool ShouldSerializeCellAppearance() 
		{
			if ( this.HasCellAppearance )
				return this.cellAppearanceHolder.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the cell appearance. Calling this method renders the <see cref="UltraGridGroup.CellAppearance"/> inaccessible.
		/// </summary>
		public void ResetCellAppearance() 
		{ 
			if ( this.HasCellAppearance )
			{
				this.cellAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.CellAppearance);
			}
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCellAppearance
        {
			get 
			{
                if (this.cellAppearanceHolder != null)
                    return this.cellAppearanceHolder.HasAppearance;

                return false;

			}
		}

		#endregion // CellAppearance

		#region Width

        /// <summary>
        /// Returns or sets a value that indicates the width of the group member header in pixels.
        /// Note that when the width is set to 0 the group will automatically size itself to accomodate its member columns.
        /// When accessed at runtime this property will return the actual width of the group member header in pixels.
        /// At design-time 0 will be returned when the width is unknown -- use the <see cref="UltraGridBand.GetGroupWidthRange"/> method to determine the allowable 
        /// range of user-resizing at design-time.
        /// </summary>
        /// <seealso cref="Columns"/>
        /// <seealso cref="UltraGridColumn.Width"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Width 
		{
			get 
			{
				return GetWidth();
			}
			set 
			{
				if ( this.width != value ) 
				{
					// we don't always want to set both max width and min width
					// as they depend on the size of the columns within the group
					SetWidth(value, false, true, true, true );						
					this.NotifyPropChange( PropertyIds.Width );
				}
			}
		}

        /// <summary>
		/// Returns true if the Width property is non-default.
		/// </summary>
		protected bool ShouldSerializeWidth() 
		{
			// Only a positive width is persisted. A width of 0, the auto-size value, is never
			// written.
			return this.width > 0;
		}        

        #endregion // Width

        /// <summary>
        /// Returns the extent of the group header along the X axis. This is read-only at run-time
        /// and read-write at design-time.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public int Extent
        {
            get
            {
                return this.Width;
            }
        }

        /// <summary>
        /// Returns a related group with respect to this group.
        /// </summary>
        /// <param name="relation">Specifies which group to return. This parameter's value can be any value defined in the <see cref="VisibleRelation"/>
        /// enumeration.</param>
        /// <returns>A related group.</returns>
        public UltraGridGroup GetRelatedVisibleGroup(VisibleRelation relation)
        {
            if (this.band == null)
                return null;

            HeadersCollection orderedGroupHeaders = this.band.OrderedGroupHeaders;

            if (orderedGroupHeaders != null && orderedGroupHeaders.Count > 0)
            {
                switch (relation)
                {
                    case VisibleRelation.First:
                        return orderedGroupHeaders[0].Group;
                    case VisibleRelation.Last:
                        return orderedGroupHeaders[orderedGroupHeaders.Count - 1].Group;
                    case VisibleRelation.Next:
                        if (orderedGroupHeaders.Contains(this.Header))
                        {
                            int index = orderedGroupHeaders.IndexOf(this.Header);
                            if ((index >= 0) && (index < (orderedGroupHeaders.Count - 1)))
                                return orderedGroupHeaders[index + 1].Group;
                        }
                        break;
                    case VisibleRelation.Previous:
                        if (orderedGroupHeaders.Contains(this.Header))
                        {
                            int index = orderedGroupHeaders.IndexOf(this.Header);
                            if (index > 0)
                                return orderedGroupHeaders[index - 1].Group;
                        }
                        break;
                }
            }
            return null;
        }

        #region FirstItem
        /// <summary>
		/// Called to determine which item will be the <see cref="Header"/> for the first selectable column.
		/// </summary>
		internal bool FirstItem 
		{
			get
			{
				return this.firstItem;
			}
			set
			{
				this.SetFirstItem( value );
			}
		}
		#endregion // FirstItem

		#region LastItem

		/// <summary>
		/// Called to determine the <see cref="Header"/> for the group whose last column will
		/// be the first selectable column.
		/// </summary>
		internal bool LastItem 
		{
			get
			{
				return this.lastItem;
			}
			set
			{
				this.SetLastItem( value );
			}
		}
		#endregion // LastItem

		#region HasBeforePosChanged

		internal bool HasBeforePosChanged
		{
			get {return this.hasBeforePosChanged;}
			set {this.hasBeforePosChanged = value;}
		}

		#endregion // HasBeforePosChanged

		#region OnSubObjectPropChanged

		/// <summary>
		/// Handles proeprty changed events invoked by sub-objects
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// check that the header is the firer of the notification
			if ( propChange.Source == this.Header )
			{
                // A header appearance change clears the band's cached header font heights, since
                // heights depend on the font.
                if (null != propChange.FindPropId(PropertyIds.CellAppearance))
                    this.Band.ClearCachedHeaderFontHeights();

				this.NotifyPropChange( PropertyIds.Header, propChange );
			}
			else if ( propChange.Source == this.groupColumnsCollection )
			{
				this.NotifyPropChange( PropertyIds.Columns, propChange );

                // Hidden, group-by and width or caption changes set the width for readjustment.
                // Level and position changes only dirty the metrics.
                if ( null != propChange.FindPropId( PropertyIds.Hidden ) )
                {
                    this.groupWidthNeedsAdjusting = true;
                    this.OnColumnsChanged();
                    return;
                }

                // When a column becomes a group-by column the group width has to be reverified.
                //
                if ( null != propChange.FindPropId( PropertyIds.IsGroupByColumn ) )
                {
                    this.groupWidthNeedsAdjusting = true;
                    this.OnColumnsChanged();
                    return;
                }

                // Dirty the metrics in response to changing column(s) levels.
                // 
                if ( null != propChange.FindPropId( PropertyIds.Level ) )
                {
                    this.OnColumnsChanged( );
                    return;
                }

                if ( null != propChange.FindPropId( PropertyIds.VisiblePosition ) )
                {
                    this.OnColumnsChanged( );
                    return;
                }

                // Dirty the metrics when Width or Caption changes.
                // 
                if ( null != propChange.FindPropId( PropertyIds.Width ) || 
                    null != propChange.FindPropId( PropertyIds.Caption ) )
                {
                    this.groupWidthNeedsAdjusting = true;
                    this.OnColumnsChanged( );
                }
			}
			else if ( this.HasCellAppearance &&
				propChange.Source == this.cellAppearanceHolder.RootAppearance )
			{
                this.Band.ClearCachedHeaderFontHeights();
                
                // Column font caches are cleared because group cell appearance feeds the column
                // fonts.
                if (this.groupColumnsCollection != null)
                {
                    for (int i = 0; i < this.groupColumnsCollection.Count; i++)
                    {
                        this.groupColumnsCollection[i].ClearFontCache();
                    }
                }

				this.NotifyPropChange( PropertyIds.CellAppearance, propChange );
			}
            else if (this.HasRowLayoutGroupInfo &&
                propChange.Source == this.RowLayoutGroupInfo)
            {
                // Dirty the row layout cache as well
                if (this.Band != null)
                    this.Band.DirtyRowLayoutCachedInfo();

                this.NotifyPropChange(PropertyIds.RowLayoutColumnInfo, propChange);
            }
		}


		internal void OnColumnsChanged( )
		{
            this.Layout.SynchronizedColListsDirty = true;                

			this.band.Layout.GetColScrollRegions( false ).DirtyMetrics( );
		}

		#endregion // OnSubObjectPropChanged

        #region ResolveAppearance
        internal void ResolveAppearance( ref AppearanceData appData, 
			ref ResolveAppearanceContext context )
		{
            if (context.ObjectType == typeof(HeaderBase))
            {
                if (this.Header != null &&
                    this.Header.HasAppearance &&
                    context.ResolutionOrder.UseControlInfo)
                {
                    this.Header.Appearance.MergeData(ref appData, ref context.UnresolvedProps);
                }
            }
            else
            {
                if (this.HasCellAppearance &&
                    context.ResolutionOrder.UseControlInfo)
                {
                    this.cellAppearanceHolder.Appearance.MergeData(ref appData, ref context.UnresolvedProps);
                }

            }
			
			// if nothing else to resolve, get out
			//
			if ( context.UnresolvedProps == 0 )
				return;

            // Unresolved header properties go to the band, and every remaining color then falls
            // back to system colors. Cells defer to the band only when the context is cell-only.
            if (context.ObjectType == typeof(HeaderBase))
            {
                this.Band.ResolveAppearance(ref appData, ref context);

                // make sure _all_ color properties are resolved
                //
                this.Band.Layout.ResolveColors(ref appData, ref context,
                    SystemColors.Control,
                    SystemColors.WindowFrame,
                    SystemColors.WindowText,
                    false);
            }
            else if (context.ObjectType == typeof(UltraGridCell)
                && context.UnresolvedProps != 0
                && context.IsCellOnly)
            {
				this.Band.ResolveAppearance( ref appData, ref context );
            }
		}
		#endregion // ResolveAppearance

        /// <summary>
		/// Returns the ordinal position of the <see cref="UltraGridGroup"/> within the <see cref="GroupsCollection"/>
		/// </summary>
		/// <returns>An integer value indicating the position at which this <see cref="UltraGridGroup"/> was found.</returns>
		public int GetIndex()
		{
			if ( this.groupsCollection == null )
				return -1;
			else
				return this.groupsCollection.IndexOf ( this );
		}


		#region CanInitializeFrom


        internal bool CanInitializeFrom(UltraGridGroup source)
		{
			// currently we only check key, since the key is probably 
			// the only truly unique way to identify a group among all
			// the groups
			//
			if ( string.Compare( this.Key, source.Key, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
				return true;

			return false;
		}

		#endregion // CanInitializeFrom

		#region ActivationResolved
		internal Activation ActivationResolved
		{
			get 
			{
				if ( this.Header == null || 
					!this.Header.Enabled )
					return Activation.Disabled;

				return Activation.ActivateOnly;
			}
		}
		#endregion // ActivationResolved

		#region GetColumn

		/// <summary>
		/// Returns a column given its position within this group.
		/// </summary>
		/// <param name="position">A zero-based offset within the columns array.</param>
		public UltraGridColumn GetColumn( short position ) 
		{
			if ( this.groupColumnsCollection == null )
				return null;

			return this.groupColumnsCollection[ position ];
		}

		internal void SetColumnPosition( UltraGridColumn column, short position ) 
		{

			if ( column.Band != this.band )
				throw new ArgumentException(Shared.SR.GetString("LE_System.ArgumentException_134"));

			UltraGridGroup pGroup = column.Group;

			if ( this != pGroup ) 
				throw new ArgumentException(Shared.SR.GetString("LE_System.ArgumentException_135"));

			// The column is removed and then inserted, so position counts within the list after
			// the removal.
			pGroup.RemoveColumn( column );

			this.groupColumnsCollection.InternalInsert( position, column );
		}

		#endregion // GetColumn

		#region GetIndex

		/// <summary>
		/// Returns the ordinal position of a <see cref="UltraGridColumn"/> within the <see cref="UltraGridGroup"/>
		/// </summary>
		/// <param name="column"></param>
		/// <returns>An integer value indicating the position at which the<see cref="UltraGridColumn"/> was found.</returns>
		public int GetIndex( UltraGridColumn column )
		{
			int index = -1;

			if ( this.groupColumnsCollection != null )
				index = (short)groupColumnsCollection.IndexOf ( column );
			return index;
		}

		#endregion // GetIndex

		#region RemoveColumn

		/// <summary>
		/// Removes the <see cref="UltraGridColumn"/> from the <see cref="GroupColumnsCollection"/>.
		/// </summary>
		/// <param name="column"></param>
		public void  RemoveColumn( UltraGridColumn column ) 
		{
			if ( column.Band != this.band )
				throw new ArgumentException(Shared.SR.GetString("LE_System.ArgumentException_136"));

			// don't do anything if the column is not in a group
			//
			UltraGridGroup pGroup = column.Group;

			// A column in no group is ignored. A column in another group throws.
			if ( pGroup == null )
				return;

			if ( this != pGroup ) 
				throw new ArgumentException(Shared.SR.GetString("LE_System.ArgumentException_137"));

			this.groupColumnsCollection.Remove( column );
			// we need to adjust the group width when a column is removed from the group.
			//
			this.groupWidthNeedsAdjusting = true;			
		}

		#endregion // RemoveColumn

		#region AllocateGroupColumnsCollection

		internal void AllocateGroupColumnsCollection()
		{
			if ( null == this.groupColumnsCollection )
			{
				this.groupColumnsCollection = new GroupColumnsCollection( this );

				if ( null != this.groupColumnsCollection )
				{
					this.groupColumnsCollection.SubObjectPropChanged +=  this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion // AllocateGroupColumnsCollection

		#region Columns

		/// <summary>
		/// The collection of columns that comprise the group.
		/// </summary>
		/// <seealso cref="UltraGridGroup.Header"/>
		/// <seealso cref="UltraGridBand.Columns"/>
		/// <seealso cref="UltraGridColumn.Group"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public GroupColumnsCollection Columns
		{
			get
			{
				// need to lazy create
				//
				if ( null == this.groupColumnsCollection )
				{
					this.AllocateGroupColumnsCollection();
				}
				else 
				{
                    // Check to see if the group has any columns that don't belong
                    // to the band any more. If so then we need to remove
                    // those columns from this group.
                    //
                    if (this.Band != null && (this.orderedColumnsVersion != this.Band.ColumnsVersion))
                    {
                        // When the band's column version changed, columns no longer in the band
                        // are pruned. i is stepped back after each removal so the next item is not
                        // skipped.
                        for (int i = 0; i < this.groupColumnsCollection.Count; i++)
                        {
                            if (!this.Band.Columns.Contains(this.groupColumnsCollection[i]))
                            {
                                this.groupColumnsCollection.RemoveAt(i);
                                i--;
                            }
                        }

                        this.orderedColumnsVersion = this.Band.ColumnsVersion;
                    }
				}

				return this.groupColumnsCollection;
			}
		}		

		#endregion // Columns
		
		#region AllowSizing
		
		/// <summary>
		/// Returns true if this group's header can be resized.
		/// </summary>
		[Browsable( false )]
		internal bool AllowSizing
		{
			get
			{
				int	minWidth = 0,
					maxWidth = 0;

				if ( ! this.Header.Enabled )
					return false;

				if ( this.groupColumnsCollection == null ||
					 this.groupColumnsCollection.Count < 1 )
					 return false;

				this.GetResizeRange( ref minWidth, ref maxWidth );

				// Sizing needs an enabled header, at least one column and a range wider than one
				// point.
				return ( minWidth == maxWidth ? false : true );
			}
		}

		#endregion // AllowSizing
		
		#region GetResizeRange

		/// <summary>
		/// Returns the minimum and maximum width for a group.
		/// </summary>
		/// <param name="minWidth">Minimum width for the header</param>
		/// <param name="maxWidth">Maximum width for the header</param>
		public void GetResizeRange( ref int minWidth, ref int maxWidth )
		{
			minWidth = maxWidth = 0;

			this.GetGroupWidthRange( true, true, ref minWidth, ref maxWidth );
		}
		
		#endregion // GetResizeRange

		#region GetColumnWidthRange
		
		internal void GetColumnWidthRange( bool byMouse, bool adjustGroupWidthAlso, UltraGridColumn column, ref int minWidth, ref int maxWidth )
		{
			if ( this.groupColumnsCollection != null ) 
				this.groupColumnsCollection.GetColumnWidthRange( byMouse, adjustGroupWidthAlso, column, ref minWidth, ref maxWidth );
		}

		#endregion // GetColumnWidthRange

		#region GetGroupWidthRange

		private void GetGroupWidthRange( bool byMouse, bool groupResize, ref int minWidth, ref int maxWidth )
		{
			if ( this.groupColumnsCollection != null ) 
			{
				int minWidthFromMins = 0;
				this.groupColumnsCollection.GetGroupWidthRange( byMouse, groupResize, ref minWidth, ref maxWidth, ref minWidthFromMins );
			}
		}
		#endregion // GetGroupWidthRange
		
		#region AdjustGroupWidth
			
		private void AdjustGroupWidth( bool byMouse, bool groupResize, bool duringDrag )
		{    
			if ( this.groupColumnsCollection != null ) 	
				this.groupColumnsCollection.AdjustGroupWidth( byMouse, groupResize, duringDrag );
		}
		#endregion AdjustGroupWidth
		
		#region ProportionalResizeResolved
		internal bool ProportionalResizeResolved
		{
			get
			{
				// If the header has a setting use it exclusively
				if ( this.header != null && DefaultableBoolean.Default != this.header.proportionalResizeOverride )
					return DefaultableBoolean.True == this.header.proportionalResizeOverride;

				// With no auto-fit, the result is false. Otherwise it is true if a visible column
				// here resizes proportionally, false if one exists elsewhere in the band, and true
				// if none exists at all.
				if ( this.Band.Layout.AutoFitAllColumns )
				{
					foreach ( UltraGridColumn column in this.ColumnsResolved )
					{
						if ( ! column.HiddenResolved && column.ProportionalResize )
							return true;
					}

                    if ( null != this.Band )
                    {
                        for ( int i = 0; i < this.Band.Columns.Count; i++ )
                        {
                            UltraGridColumn column = this.Band.Columns[i];
								
                            if ( ! column.HiddenResolved && column.ProportionalResize )
                                return false;
                        }
                    }

					return true;
				}
				else
					return false;
			}
		}
		#endregion // ProportionalResizeResolved

		#region AdjustAllColumnWidths

		internal void AdjustAllColumnWidths( bool byMouse, bool groupResize, bool duringDrag, bool fireGroupResizeEvent, bool columnAdded, UltraGridColumn column )
		{    
			if ( this.groupColumnsCollection != null ) 	
				this.groupColumnsCollection.AdjustAllColumnWidths( byMouse, groupResize, duringDrag, fireGroupResizeEvent, columnAdded, column );
		}

		#endregion // AdjustAllColumnWidths

		#region GetColumnAtOffset

		internal UltraGridColumn GetColumnAtOffset( UltraGridRow row, int offsetX, int offsetY, bool daggingRight, bool daggingDown)
		{
			if ( null == this.groupColumnsCollection ||
				this.groupColumnsCollection.Count < 1 )
				return null;


			short level = 0;

			// calculate level from dragged vertically
			short levelCount = (short)this.band.LevelCount;
			// Levels split the row height evenly. A row of 60 pixels with 3 levels gives a level
			// height of 20, and an offsetY of 45 maps to level 2, capped at levelCount - 1.
			int rowHeight = row == null ? this.band.RowHeightResolved : row.BaseHeight; 

			// get the height of the level
			int levelHeight = rowHeight / levelCount;

			// walk down to level
			offsetX = Math.Max( offsetX, 0 );
			// The X offset is clamped to the group's stored width, ignoring any drag width, so
			// that an offset past either edge still lands on a column boundary.
			offsetX = Math.Min( offsetX, this.GetActualWidth( false ) );

			// OffsetY is 1 based
			offsetY = Math.Max( offsetY, 1 );

			offsetY = Math.Min( offsetY, rowHeight );

			// OffsetY is clamped to at least 1, so any offset at or below the first level height
			// stays on level 0. The levelCount check keeps a zero level count from choosing a
			// level.
			if ( levelCount > 0 && offsetY > levelHeight )
			{
				level = (short)Math.Min(levelCount - 1, offsetY / levelHeight);

			}

			UltraGridColumn pLastCol = null;
			UltraGridColumn pFirstCol = null;
			UltraGridColumn pColumn = null;

			for ( int i = 0; i < this.groupColumnsCollection.Count; i++ ) 
			{
				pColumn = this.groupColumnsCollection[ i ];

				// We also need to look up a little higher in the chain as that band may
				// be hidden.
				//
				if(!pColumn.HiddenResolved)
				{
					if ( pFirstCol == null )
						pFirstCol = pColumn;

					pLastCol = pColumn;
						
					// the column must be visible in the given level to 
					// match this one 
					// and return this column if the offest falls within the 
					// boundries of this column
					if ( pColumn.Level == level &&
						pColumn.RelativeOrigin <= offsetX && 
						( pColumn.RelativeOrigin + pColumn.OverallWidth >= offsetX)) 
					{
						return pColumn;
					}
				}
			}

			// If we are moving (sizing) right then return the right most column
			
			if ( daggingRight )
			{
				return pLastCol;
			}
			else
				return null;
		}

		#endregion // GetColumnAtOffset	
	
		#region GetActualWidth
		internal int GetActualWidth( bool ignoreDraggingWidth ) 
		{
			// A positive drag width shadows the stored width while a resize drag is in progress.
			// Zero means no drag.
			if ( this.widthDuringDrag > 0 && ! ignoreDraggingWidth )
			{
				return this.widthDuringDrag;
			}
			else
				return this.width;
		}

		#endregion // GetActualWidth

		#region SetWidthEx

		private void SetWidthEx ( int newWidth ) 
		{
			this.SetWidth( newWidth, true, true, true, true );
		}

		#endregion SetWidthEx

		#region GetWidth
		private int GetWidth()
		{
            // A pending width adjustment from column changes is run lazily here, so every read of
            // Width sees widths that match the current columns.
            if ( this.groupWidthNeedsAdjusting )
                this.AdjustGroupWidth( false, false, false );

			// A stored width of 0 means auto-size. The width is then derived from the caption plus
			// the header adornments, not from the columns.
			if ( this.width == 0 && this.band != null )
			{
				return this.CalculatePreferredGroupHeaderSize( ).Width;
			}
			else
				return this.width;
		}

		#endregion GetWidth
		
		#region SetWidth
		
        /// <summary>
		/// Sets the width of the group to the specified value (in pixels).
		/// </summary>
		/// <param name="newWidth">Specifies new width.</param>
		/// <param name="byMouse">
		///	   If true, the actual min/max width of the group and its columns are considered.	
		///	   If false, the absolute min/max width until the group becomes a control column is considered.
		/// </param>
		/// <param name="fireEvents">Specifies if need to fire events.</param>
		/// <param name="fAdjustAllColsInGroup">Specifies if column widths in this group are to be adjusted.</param>
		/// <param name="fNotify">Specifies if dirtying of width property needs to be propogated to any overrides.</param>
		internal void SetWidth( int newWidth, bool byMouse, bool fireEvents, bool fAdjustAllColsInGroup, bool fNotify )
		{
			int minWidth = 0, maxWidth = 0;

			this.GetGroupWidthRange( byMouse, true, ref minWidth, ref maxWidth );

			// The requested width is raised to the minimum first. It is capped at the maximum only
			// when the range is real (max > min), so a zero or collapsed maximum never shrinks it.
			newWidth = Math.Max( newWidth, minWidth );

			if (maxWidth > minWidth)
				newWidth = Math.Min( newWidth, maxWidth );

			// Any drag width is dropped before the equality check, so a setter call that changes
			// nothing still ends a drag preview.
			widthDuringDrag = 0;

			if (this.width == newWidth)
				return;

			UltraGridBase grid = this.band.Layout.Grid;

			if ( fireEvents && null != grid )
			{
				// create a temp array with all the clones
				
				GroupsCollection pTempColl = new GroupsCollection( this.band );

				// getting a clone will also fill in min/max and origin etc
				UltraGridGroup pClone = null;

				pClone = this.Clone( byMouse );

				// The real width is not changed yet; the clone carries the new width
				// so the event can be cancelled.
				pClone.cloneData.width = newWidth;

				pTempColl.AddClonedGroup( pClone.Key );

				// The flag is set around the before event so that handlers that move this group do
				// not fire the before event for it a second time.
				this.hasBeforePosChanged = true;
				BeforeGroupPosChangedEventArgs e = new BeforeGroupPosChangedEventArgs( 
					PosChanged.Sized, DragStrategy.ToGroupHeaderArray(pTempColl.All), PosChangedType.Sized);
				grid.FireBeforeGroupPosChanged( e );
				this.hasBeforePosChanged = false;

				// On cancel the clone is disposed and the width, columns and notifications stay
				// untouched.
				if ( e.Cancel )
				{
					pClone.OnDispose();
					return;
				}
				// The clone's width is read back rather than newWidth, so a handler that edits the
				// clone's width decides the final value.
				this.width = pClone.cloneData.width;

				if ( fAdjustAllColsInGroup )
					this.AdjustAllColumnWidths( true, true, false, false, false, null );

				if ( fNotify )
					this.NotifyPropChange( PropertyIds.Width );
				// The temporary collection is refilled with this real group for the after event,
				// which reports the committed state instead of the clone.
				pTempColl.ClearClonedGroups();

				pTempColl.AddClonedGroup( this.Key );

				AfterGroupPosChangedEventArgs e2 = new AfterGroupPosChangedEventArgs( 
					PosChanged.Sized, DragStrategy.ToGroupHeaderArray(new UltraGridGroup[] { this }), PosChangedType.Sized);

				grid.FireAfterGroupPosChanged( e2 );
				pClone.OnDispose();
				pTempColl.ClearClonedGroups();
			}
			else
			{
				this.width = newWidth;					
				
				if ( fAdjustAllColsInGroup )
					this.AdjustAllColumnWidths( true, true, false, false, false, null );

				if( fNotify )
					this.NotifyPropChange( PropertyIds.Width );
			}
		}
		
		#endregion SetWidth

		#region SetWidthDuringDrag

		internal void SetWidthDuringDrag( int newWidth ) 
		{
			this.widthDuringDrag = newWidth;

			// Setting 0 ends a drag, so the per-column drag widths are cleared as well. Otherwise
			// columns would keep drawing at their preview widths.
			if ( this.widthDuringDrag == 0 && 
				null != this.groupColumnsCollection ) 
			{
				for ( int i = 0; i < this.groupColumnsCollection.Count; i++ )
					this.groupColumnsCollection[ i ].SetWidthDuringDrag( 0 );
			}
		}

		#endregion SetWidthDuringDrag

		#region Clone
		internal UltraGridGroup Clone( bool byMouse )
		{
			UltraGridGroup pClone = new UltraGridGroup( this, byMouse );

			if ( pClone == null )
				return null;

			// successful clone must have these
			// Actual copies of this will not have these members
			//
			if ( pClone.cloneData == null ||
				( this.groupColumnsCollection != null && pClone.groupColumnsCollection == null ) )
			{
				pClone = null;
				return null;
			}

			return pClone;
		}
		#endregion Clone

		#region GetClonedFromGroup
		internal UltraGridGroup GetClonedFromGroup () 
		{
			if ( this.cloneData == null )
				return null;

			return this.cloneData.clonedFromGroup;
		}
		#endregion GetClonedFromGroup

		#region Grid
		internal UltraGridBase Grid
		{
			get {return this.band.Layout.Grid;}
		}
		#endregion Grid

		#region IsDragAuto

		private bool IsDragAuto() 
		{
			return ( this.band.AllowGroupMovingResolved != AllowGroupMoving.NotAllowed );
		}

		#endregion IsDragAuto

		#region SetFirstItem
		private void SetFirstItem( bool val )
		{
			this.firstItem = val;

			bool isFirstInLevel = true;
			bool isFirst = true;

			short previousLevel = -1;

			if ( null != this.groupColumnsCollection 
				 && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
			{
				int columnWidth = 0;

				// The walk is in collection order and restarts its flags at each level change, so
				// each run of a level gets its own first item.
				for ( int i=0; i < this.groupColumnsCollection.Count; i++)
				{
					// Hidden columns are skipped and cleared, so a hidden column never keeps the
					// first-item role.
					if ( this.groupColumnsCollection[ i ].Hidden )
					{
						// reset just in case
						this.groupColumnsCollection[ i ].FirstItem = false;
						continue;
					}

					// if we are on a new level reset things
					//
					short iLevel = (short)this.groupColumnsCollection[ i ].Level;

					if ( iLevel != previousLevel )
					{
						isFirstInLevel = true;
						isFirst = true;
						previousLevel = iLevel;
					}

					// the first column with a width in each level is the first item in that level
					//
					if ( isFirstInLevel )
					{
						// A zero-width column cannot be the first item in a level. The mark moves
						// to the next column that has a width.
						columnWidth = this.groupColumnsCollection[ i ].OverallWidth;

						if ( columnWidth > 0 )
						{
							this.groupColumnsCollection[ i ].FirstItemInLevel = true;
							isFirstInLevel = false;
						}
						else
							this.groupColumnsCollection[ i ].FirstItemInLevel = false;
					}
					else
						this.groupColumnsCollection[ i ].FirstItemInLevel = false;

					// only check/set the firstitem if we are actually setting it to be true,
					// otherwise don't even check - just set to false
					if ( val && isFirst )
					{
						columnWidth = this.groupColumnsCollection[ i ].OverallWidth;

						if ( columnWidth > 0 )
						{
							this.groupColumnsCollection[ i ].FirstItem = true;
							isFirst = false;
						}
						else
							this.groupColumnsCollection[ i ].FirstItem = false;
					}
					else
						this.groupColumnsCollection[ i ].FirstItem = false;


				}
			}
		}
		#endregion // SetFirstItem

		#region SetLastItem
		private void SetLastItem( bool val )
		{
			this.lastItem = val;

			bool isLastInLevel = true;
			bool isLast = true;

			int columnWidth = 0;

			short previousLevel = -1;

			if ( null != this.groupColumnsCollection 
                && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
			{
				// need to iterate backwards

				for ( int i=this.groupColumnsCollection.Count - 1; i >=0; i--)
				{
					// if we are on a new level reset things
					//
					short iLevel = (short)this.groupColumnsCollection[ i ].Level;

					if ( iLevel != previousLevel )
					{
						isLastInLevel = true;
						isLast = true;
						previousLevel = iLevel;
					}

					if ( isLastInLevel )
					{
						columnWidth = this.groupColumnsCollection[ i ].OverallWidth;

						if ( columnWidth > 0 )
						{
							this.groupColumnsCollection[ i ].LastItemInLevel = true;
							isLastInLevel = false;
						}
						else
							this.groupColumnsCollection[ i ].LastItemInLevel = false;
					}
					else
						this.groupColumnsCollection[ i ].LastItemInLevel = false;


					// only check/set the lastitem if we are actually setting it to be true,
					// otherwise don't even check - just set to false
					if ( val && isLast )
					{
						// columnWidth was set only when the last-in-level test ran for this
						// column. Otherwise the value left from an earlier column decides, so
						// LastItem follows the same column as LastItemInLevel.
						if ( columnWidth > 0 )
						{
							this.groupColumnsCollection[ i ].LastItem = true;
							isLast = false;
						}
						else
							this.groupColumnsCollection[ i ].LastItem = false;
					}
					else
						this.groupColumnsCollection[ i ].LastItem = false;

				}
			}
		}
		#endregion // SetLastItem

		#region ReCalculateColumnOrigins

		internal void ReCalculateColumnOrigins() 
		{			
			// in group layout the column positions come from the row layout

			if ( null != this.band && RowLayoutStyle.GroupLayout == this.band.RowLayoutStyle )
                return;

			// if no groups, get out
			//
			if ( null == groupColumnsCollection )
				return;			

			// iterate over the group cols to resposition them 

			short previousLevel = -1;
			int currentLevelOrigin = 0;

			for (int i=0; i < groupColumnsCollection.Count; i++ )
			{	
				if ( null != groupColumnsCollection[ i ] )
				{
					// Get the column level
					short iLevel = (short)groupColumnsCollection[ i ].Level;

					// Each level starts again at origin 0, since columns on different levels
					// overlap horizontally. The columns are assumed to be grouped by level in
					// collection order.
					if ( iLevel != previousLevel )
					{
						currentLevelOrigin  = 0;

						previousLevel = iLevel;
					}	

					// set my cur origin, we still do this for hidden columns
					// since both horizontal and vertical multi level positioning
					// will not work on hidden columns.
					//
					groupColumnsCollection[ i ].Header.SetOrigin ( currentLevelOrigin ); 

					// add my width to the level origin
					currentLevelOrigin += groupColumnsCollection[ i ].GetActualWidth( false );

					// add row selector extent to origin for the first item
					//
					if ( groupColumnsCollection[ i ].FirstItem )
						currentLevelOrigin += groupColumnsCollection[ i ].Band.RowSelectorExtent;					
				}
			}
		}
		#endregion // ReCalculateColumnOrigins	

        #region AllowSwapping
        [Browsable(false)]
        internal bool AllowSwapping
        {
            get
            {
                AllowGroupSwapping ags = this.Band.AllowGroupSwappingResolved;
                return AllowGroupSwapping.NotAllowed != ags;
            }
        }

        #endregion // AllowSwapping

        #region CalculateHeaderRect

        internal void CalculateHeaderRect(
            ref Rectangle headerRect,
            ref Rectangle fixedHeaderRect,
            BandHeadersUIElement.BandHeaderMetricsCache bandHeaderMetricsCache = null)
		{			
			headerRect.Location	= new Point( 0, 0 );
			headerRect.Width	= this.OverallWidth;

            // Use the GroupHeaderHeight cached in the BandHeaderMetricsCache if available
            int groupHeaderHeight =
                (bandHeaderMetricsCache != null)
                    ? bandHeaderMetricsCache.GroupHeaderHeight
                    : this.band.GroupHeaderHeight;

            headerRect.Height = groupHeaderHeight;

			this.AlignHeaderInFixedHeaderArea( ref headerRect, ref fixedHeaderRect, bandHeaderMetricsCache );
		}

		#endregion CalculateHeaderRect
        
        #region SetOrderedCols

        internal bool SetOrderedCols( OrderedDropColumns orderedDropCols )
		{
			if ( this.groupColumnsCollection == null ||
				 orderedDropCols == null )
				return false;

			// The old column list is copied before clearing, because columns already in this group
			// are put back only if they appear in this copy.
			GroupColumnsCollection savedCols = this.groupColumnsCollection.Clone();
	
			if ( savedCols != null )
			{
				this.groupColumnsCollection.Clear();

				int nIndex = 0;

				// get the headers in the order of Main/Scrolling regions and Left to Right
				List<HeaderBase> headerList = orderedDropCols.GetHeaderList();
				if ( headerList == null )
					return false;

				for ( int i = 0; i < headerList.Count; i++ )
				{
					HeaderBase header = headerList [ i ];
					ColumnHeader column = (ColumnHeader)header;
			
					if ( column != null )
					{
						PositionInfo posInfo = new PositionInfo();

						posInfo = orderedDropCols.GetPositionInfo( column );

						UltraGridColumn ultraGridCol = column.Column;

						// column belongs to a different group
						if ( column.Group != this )
						{
							// Prior to reparenting the column, remove it from
							// its current parent so it doesn't remain
							// in its old group's column collection as well as the new group.
							//
							ultraGridCol.Group = null;

							// Sync the level 
							ultraGridCol.InternalSetLevel(posInfo.Level, false);

							this.groupColumnsCollection.InternalAdd( ultraGridCol );
							ultraGridCol.InternalSetGroup( this );

							// add to group count
							nIndex++;

						}
						else
						{
							// column already belongs to this group.  Just change the
							// position.
							//
							for ( int j = 0; j < savedCols.Count; j++ )
							{
								if ( ultraGridCol == savedCols[ j ] )
								{
									// Sync the level 
									ultraGridCol.InternalSetLevel(posInfo.Level, false);

									// Insertion at nIndex keeps the drop order. nIndex counts only
									// the columns placed so far, so the indexes stay dense from 0.
									this.groupColumnsCollection.InternalInsert( nIndex, ultraGridCol );

									nIndex++;
									break;
								}
							}
						}
					}
				}
	
				// dispose of list
				if ( headerList != null )
				{
					headerList.Clear();
					headerList = null;
				}

				// The group width is adjusted later on when it is requested.
				//
				this.groupWidthNeedsAdjusting = true;

				// Notify props changed.
                for (int j = 0; j < this.groupColumnsCollection.Count; j++)
				{
                    this.groupColumnsCollection[j].NotifyPropChange(PropertyIds.VisiblePosition);		
				}
			}

			return true;
		}

		#endregion // SetOrderedCols

        #region Swap

		public void Swap( UltraGridGroup swapGroup )
		{
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			if ( grid == null )
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_138"));

			// Make sure that the group is part of this band.
			//
			if ( this.band != swapGroup.band )
				throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_139"));

			if ( swapGroup != null )
			{

				// Create temp array with all the clones.
				UltraGridGroup [] swapGroupArray = new UltraGridGroup [2];

				// get a clone of this
				UltraGridGroup Clone1 = this.Clone( false );

				// get a clone of it
				UltraGridGroup Clone2 = swapGroup.Clone( false );

				if ( Clone1 == null || Clone2 == null )
					return;

				if ( Clone1.cloneData == null ||
					Clone2.cloneData == null )
					return;

				// now switch the visible positions
				int pos1 = this.Header.VisiblePosition;
				int pos2 = swapGroup.Header.VisiblePosition;

				bool changedFixState = false;

				ColScrollRegion csr = (Band == null || Band.Layout == null) ? null : Band.Layout.ActiveColScrollRegion;

				bool fix1 = false;
				bool fix2 = false;

				// Fixed state is swapped only when fixed headers are allowed in the active scroll
				// region and the two groups differ. Swapping within the same fixed state just
				// exchanges the ordered positions.
				if (csr != null && Band.AreFixedHeadersAllowed(csr))
				{
					// If one of the group and the other is fixed, swap the fixed state as well.
					//
					fix1 = this.Header.FixedResolved;
					fix2 = swapGroup.Header.FixedResolved;

					if ( fix1 != fix2 )
					{
						Clone1.Header.InternalSetFixed( fix2 );
						Clone2.Header.InternalSetFixed( fix1 );

						changedFixState = true;
					}
				}

				// The clones carry the exchanged positions and fixed state for the before event,
				// so handlers see the proposed layout while the real groups are unchanged.
				Clone1.cloneData.visiblePosition = pos2;
				Clone2.cloneData.visiblePosition = pos1;

				swapGroupArray[ 0 ] = Clone1;
				swapGroupArray[ 1 ] = Clone2;
				if (Band.UseRowLayoutResolved)
				{
					// Clone1 takes the other group's layout info, but each clone keeps its own
					// original label span. The label span therefore stays with the group across
					// the swap.
					Clone1.RowLayoutGroupInfo.InitializeFrom(Clone2.RowLayoutGroupInfo);
					// This copies from this.RowLayoutGroupInfo rather than from Clone1, because
					// Clone1 was overwritten on the line before.
					Clone2.RowLayoutGroupInfo.InitializeFrom(this.RowLayoutGroupInfo);
					Clone1.RowLayoutGroupInfo.LabelSpan = this.RowLayoutGroupInfo.LabelSpan;
					Clone2.RowLayoutGroupInfo.LabelSpan =swapGroup.RowLayoutGroupInfo.LabelSpan;
				}

				this.hasBeforePosChanged = true;
				swapGroup.HasBeforePosChanged = true;

				BeforeGroupPosChangedEventArgs e = new BeforeGroupPosChangedEventArgs( 
					PosChanged.Swapped, DragStrategy.ToGroupHeaderArray(swapGroupArray), PosChangedType.Swapped);
				grid.FireBeforeGroupPosChanged( e );

				this.hasBeforePosChanged = false;
				swapGroup.HasBeforePosChanged = false;


				// If cancelled, the flags are already cleared and nothing on the real groups has
				// changed.
				if ( e.Cancel )
					return;

				if (Band.UseRowLayoutResolved)
				{
					this.RowLayoutGroupInfo.InitializeFrom( Clone1.RowLayoutGroupInfo);

					swapGroup.RowLayoutGroupInfo.InitializeFrom( Clone2.RowLayoutGroupInfo);
				}

				// When the fixed state changes, the positions are set directly and the
				// fixed-header version is bumped, because the groups move between the fixed and
				// scrolling areas. Otherwise an ordered swap is enough.
				if (changedFixState)
				{
					this.Header.InternalSetFixed( fix2 );
					swapGroup.Header.InternalSetFixed(fix1);

					// Set the position as well.
					this.Header.InternalSetVisiblePosValue(pos2);
					swapGroup.Header.InternalSetVisiblePosValue(pos1);

					this.Band.BumpFixedHeadersVerifyVersion(true);

					swapGroup.Header.NotifyFixedChanged();
					this.Header.NotifyFixedChanged();
				}
				else
				{
					// Use our OrderedHeaders collection to do the swap.
					//
					this.Band.OrderedGroupHeaders.Swap(this.Header, swapGroup.Header);
				}

				// The column lists, the grid element and the scroll-region metrics are all dirtied
				// so that rows are drawn with the new group order.
				this.Band.Layout.SynchronizedColListsDirty = true;


				this.Band.Layout.DirtyGridElement(false);

				// We need to dirty property cache so band rows all get the new scroll positions
				if (null != this.Band.Layout.GetColScrollRegions( false ))
					this.Band.Layout.GetColScrollRegions( false ).DirtyMetrics();

				// The array is reused with the real groups, so the after event reports the
				// committed objects, not the clones.
				swapGroupArray[ 0 ] = this;
				swapGroupArray[ 1 ] = swapGroup;
				AfterGroupPosChangedEventArgs e1 = new AfterGroupPosChangedEventArgs( 
					PosChanged.Swapped, DragStrategy.ToGroupHeaderArray(swapGroupArray), PosChangedType.Swapped);

				grid.FireAfterGroupPosChanged( e1 );
			}



		}

		#endregion Swap

		#region CreateSwapList

        internal void CreateSwapList( ValueList swapDropDown )
		{
             // get groups

                GroupsCollection groups = this.Band.Groups;

				if ( groups == null )
					return;

				ColScrollRegion csr = this.Band.Layout != null ? this.Band.Layout.ActiveColScrollRegion : null;

                // add the fix/unfix options
				this.Band.AddSwapDropdownFixUnfixItem(swapDropDown, this.Header );


                int groupsCount = groups.Count;

                // for all the other groups, add each to the dropdown
                for ( int i = 0; i < groupsCount; i ++ )
                {
					UltraGridGroup groupCtr = groups[i];

                    // Hidden groups and the group itself are never offered as swap targets.
                    if ( this != groupCtr && !groupCtr.HiddenResolved)
                    {
                        // A target is offered when fixed headers do not apply, when both groups
                        // share the same fixed state, or when both show fixed-header indicators.
                        if ( null == csr ||
                            !this.Band.AreFixedHeadersAllowed(csr) || 
                            this.Band.IsHeaderFixed( csr, this.Header ) == this.Band.IsHeaderFixed( csr, groupCtr.Header ) ||
                            ( Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None != Header.FixedHeaderIndicatorResolved && 
                            Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None != groupCtr.Header.FixedHeaderIndicatorResolved ) )

                        {
                            // In group layout, child groups can't swap with their parents
                            // and only groups of the same span can be swapped.
                            if ( this.Band.RowLayoutStyle != RowLayoutStyle.GroupLayout ||
                                 (!IsDescendantOfGroup( this, groupCtr ) &&
                                 !IsDescendantOfGroup( groupCtr, this ) &&
                                 groupCtr.RowLayoutGroupInfo.SpanXResolved == this.RowLayoutGroupInfo.SpanXResolved &&
                                 groupCtr.RowLayoutGroupInfo.SpanYResolved == this.RowLayoutGroupInfo.SpanYResolved))
                                swapDropDown.ValueListItems.Add( groupCtr, groupCtr.Header.Caption );
                        }
                    }
                }		
		}

		#endregion CreateSwapList

		#region IsClone
		internal bool IsClone
		{
			get
			{
				return (this.cloneData != null );
			}
		}
		#endregion IsClone

		#region InternalGetVisiblePosition
		// Maintained for compatitibility with array implementation
		internal int InternalGetVisiblePosition()
		{
			if ( true == this.IsClone ) 
			{
				return this.cloneData.visiblePosition;
			}
			else if ( Band.OrderedGroupHeaders.Count > 0 )
			{
                return Band.OrderedGroupHeaders.IndexOf( Header );
			}
            
            return -1;
		}
		#endregion InternalGetVisiblePosition

		#region SetPositionInfo
		internal bool SetPositionInfo( PositionInfo PosInfo ) 
		{
			if ( null == this.cloneData ) 
				return false;

			this.cloneData.visiblePosition = PosInfo.VisiblePos;

			return true;
		}

		#endregion SetPositionInfo

		#region BeforeGroupPosMovedHelper
		private bool BeforeGroupPosMovedHelper( GroupsCollection MovedGroups, short newVisPos )
		{
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			if ( grid == null )
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_140"));

			if ( MovedGroups == null )
				throw new ArgumentException(Shared.SR.GetString("LE_System.ArgumentException_141"));

			GridEventManager mgr = grid.EventManager;

			if ( null != mgr ) 
			{
				MovedGroups = new GroupsCollection( this.band );

				// Make a clone of next to move, to check
				UltraGridGroup pClone = this.Clone( false );

				
				// A clone that is null or lacks clone data cannot carry the proposed position, so
				// this is treated as an error.
				if ( pClone == null || pClone.cloneData == null ) 
				{
					MovedGroups = null;
					throw new System.Exception(Shared.SR.GetString("LE_System.Exception_142"));
				}

				PositionInfo pi = new PositionInfo( );
				pi.VisiblePos = newVisPos;
				pClone.SetPositionInfo( pi );	

				// Add the clone to temp list.
				MovedGroups.Add( pClone.Key );

				// Fire the before move event
				//
				this.hasBeforePosChanged = true;

				BeforeGroupPosChangedEventArgs e = new BeforeGroupPosChangedEventArgs( 
					PosChanged.Moved, DragStrategy.ToGroupHeaderArray(MovedGroups.All), PosChangedType.Moved);
				this.band.Layout.Grid.FireBeforeGroupPosChanged( e );

				this.hasBeforePosChanged = false;

				// if the user cancelled, get out
				//
				if ( e.Cancel )
					MovedGroups = null;

				// Returns true when the move was cancelled. The MovedGroups parameter is passed by
				// value, so reassigning it here does not reach the caller.
				return e.Cancel;
			}

			// Without an event manager the result is the same as a cancel.
			return true;
		}

		#endregion BeforeGroupPosMoveHelper

		#region AfterGroupPosMovedHelper
		private void AfterGroupPosMovedHelper( GroupsCollection MovedGroups)
		{
			// Call the event, let the UI know that groups moved.
			if ( this.band.Layout.Grid != null ) 
			{
				AfterGroupPosChangedEventArgs e = new AfterGroupPosChangedEventArgs( 
					PosChanged.Moved, DragStrategy.ToGroupHeaderArray(MovedGroups.All), PosChangedType.Moved);

				this.band.Layout.Grid.FireAfterGroupPosChanged( e );
			}
		}

        #endregion AfterGroupPosMovedHelper

        #region AlignHeaderInFixedHeaderArea

        private void AlignHeaderInFixedHeaderArea(ref Rectangle headerRect, ref Rectangle fixedHeaders, 
            BandHeadersUIElement.BandHeaderMetricsCache bandHeaderMetricsCache)
        {
            // Use the TotalHeaderHeight cached in the BandHeaderMetricsCache if available
            int totalHeaderHeight =
                (bandHeaderMetricsCache != null)
                    ? bandHeaderMetricsCache.TotalHeaderHeight
                    : this.Band.GetTotalHeaderHeight();

            // The header is pushed down only when the fixed-header area is taller than all the
            // band's headers. The offset is that area's height minus the band header height.
            if (fixedHeaders.Height > totalHeaderHeight)
            {
                headerRect.Offset(0, fixedHeaders.Height - this.Band.Header.Height);
            }
        }

        #endregion AlignHeaderInFixedHeaderArea

        #region OverallWidth

        internal int OverallWidth
		{
			get 
			{
				int width = this.GetActualWidth( false );

				// Only the first item carries the row selector, so its overall width is the header
				// width plus the selector extent. For example, 100 + 17 = 117.
				if ( this.FirstItem )
				{
					width += this.band.RowSelectorExtent;
				}

				return width;
			}
		}
		#endregion OverallWidth

		#region GetObjectData

		/// <summary>
		/// Serialization method
		/// </summary>
		
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // A context that is not a PropertyCategories value means all categories. If the Groups
            // category is excluded, nothing is written.
            PropertyCategories propertyCategories = context.Context is PropertyCategories ? (PropertyCategories)context.Context : PropertyCategories.All;

            if (0 == (propertyCategories & PropertyCategories.Groups))
                return;

            // The ShouldSerializeXXX is the way to determine if
            // a property is to be serialized
            //

            if (this.ShouldSerializeCellAppearance())
                Utils.SerializeProperty(info, "CellAppearanceHolder", this.cellAppearanceHolder);

			if (this.ShouldSerializeWidth())
				Utils.SerializeProperty( info, "Width", this.width );

			if (this.ShouldSerializeHidden())
				Utils.SerializeProperty( info, "Hidden", this.hidden );
            
            if (this.ShouldSerializeKey())
                Utils.SerializeProperty( info, "Key", this.Key );

            this.SerializeTag(info);

            // Columns subobject
            Utils.SerializeProperty( info, "Columns", this.Columns );

            // header subobject
            if (this.Header.ShouldSerialize())
                Utils.SerializeProperty( info, "Header", this.Header );

			if ( this.ShouldSerializeRowLayoutGroupInfo() )
				Utils.SerializeProperty( info, "RowLayoutGroupInfo", this.rowLayoutGroupInfo );

            // Serialize the collapsing support properties.
            // 
            if ( this.ShouldSerializeExpanded( ) )
                Utils.SerializeProperty( info, "Expanded", this.expanded );
            if ( this.ShouldSerializeHiddenWhenParentGroupCollapsed( ) )
                Utils.SerializeProperty( info, "HiddenWhenParentGroupCollapsed", this.HiddenWhenParentGroupCollapsed );
            if ( this.ShouldSerializeAllowGroupCollapsing( ) )
                Utils.SerializeProperty( info, "AllowGroupCollapsing", this.AllowGroupCollapsing );
		}


		/// <summary>
		/// Deserialization constructor
		/// </summary>
        
        protected UltraGridGroup(SerializationInfo info, StreamingContext context)
		{
			PropertyCategories propertyCategories = context.Context is PropertyCategories ? (PropertyCategories)context.Context : PropertyCategories.All;

			// The same category check is made on read, so a group saved without the Groups
			// category comes back at defaults.
			if ( 0 == ( propertyCategories & PropertyCategories.Groups ) )
				return;
            
			// Reset runs first so that every entry missing from the stream keeps its default
			// value. The band is cleared because it is attached later through InitBand.
			this.Reset();

			// null this out since band may not ref founded at this time
			this.band = null;

			// iterate over serializationinfo
			//
			SerializationInfoEnumerator siEnum = info.GetEnumerator();

			while (siEnum.MoveNext())
			{
				SerializationEntry entry = siEnum.Current;
				string name = entry.Name;

				switch (name)
				{
					case "Header":
						this.header = (GroupHeader)Utils.DeserializeProperty( entry, typeof( GroupHeader ), null );
						break;
					case "CellAppearanceHolder":
						this.cellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "Width":
						this.width = (int)Utils.DeserializeProperty( entry, typeof( int ), this.width );
						break;
					case "Hidden":
						this.hidden = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hidden );
						break;		
                    case "Expanded":
                        Utils.DeserializeProperty( entry, ref this.expanded );
                        break;
                    case "HiddenWhenParentGroupCollapsed":
                        Utils.DeserializeProperty( entry, ref this.hiddenWhenParentGroupCollapsed );
                        break;
					case "Key":
                        // A Key entry overrides whatever the base constructor set. Entries not
                        // listed here are ignored.
                        this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "AllowGroupCollapsing":
						Utils.DeserializeProperty( entry, ref this.allowGroupCollapsing );
						break;
					case "RowLayoutGroupInfo":
						this.rowLayoutGroupInfo = (RowLayoutColumnInfo)Utils.DeserializeProperty( entry, typeof( RowLayoutColumnInfo ), null );
						break;
					case "Columns":
						this.groupColumnsCollection = (GroupColumnsCollection)Utils.DeserializeProperty( entry, typeof( GroupColumnsCollection ), null );
						break;			
					case TagSerializationName:
						this.DeserializeTag(entry);
						break;
				}
			}
		}


		
		private void InitGroupColumnsOnDeserialization( )
		{
			if ( null == this.band ) return;

			// Group membership is rebuilt from each band column's GroupId and IndexInGroup rather
			// than from the stored collection.
			int nSearchForCount = 0;
            int nMaxIndex = 0; 

			if ( null != this.band.Columns )
			{
				foreach ( UltraGridColumn column in this.band.Columns )
				{
					if ( column.GroupId == this.internalID )
					{
						nSearchForCount++;
                        nMaxIndex = Math.Max(nMaxIndex, column.IndexInGroup );
					}
				}
			}

			if ( nSearchForCount < 1 )
			    return;

            //  If we don't have a column on each of the
            //  positions 0 through nSearchForCount - 1, bail out
            //  so we don't fall into some odd state.
            //      
            if (nMaxIndex != nSearchForCount - 1)
                return;

			UltraGridColumn [] fill = new UltraGridColumn [ nSearchForCount ];

			foreach ( UltraGridColumn column in this.band.Columns )
			{
				if ( column.GroupId == this.internalID )
				{
					// A duplicate IndexInGroup also stops the rebuild, so the fill array is never
					// partly overwritten.
					if ( null != fill [ column.IndexInGroup ] )
						return;
					else
						fill [ column.IndexInGroup ] = column;
				}
			}

			if ( null == this.groupColumnsCollection )
			{
				this.groupColumnsCollection = new GroupColumnsCollection( this );
			}
			this.groupColumnsCollection.InitDuringDeserialization( fill );
		}
		#endregion // GetObjectData

        #region InitBand

        internal void InitBand(UltraGridBand band, bool calledFromEndInit)
        {
            this.band = band;

            // On EndInit only the columns are rebuilt. The header, appearance and id wiring are
            // skipped because they run in the earlier call.
            if (calledFromEndInit)
            {
                this.InitGroupColumnsOnDeserialization();
                return;
            }

            // group header subobject
            if (this.header != null)
                this.header.InitGroup(this);

            if ( null != this.Band && null != this.cellAppearanceHolder )
                this.cellAppearanceHolder.Collection = this.Band.Layout.Appearances;

            // assign a unique id if there is none yet
            if ( null != this.band && 0 == this.internalID )
            {
                this.internalID = band.Groups.GetUniqueID();
            }

            // init the columns
            if (this.groupColumnsCollection != null)
                this.groupColumnsCollection.InitBand(band, this);

        }

        #endregion // InitBand

        #region InitializeFrom

        internal void InitializeFrom(UltraGridGroup source, PropertyCategories propCat)
		{
			if ( 0 == ( propCat & PropertyCategories.Groups ) )
				return; 
     
			//key
			this.Key = source.Key;

			this.width = source.width;

            if (source.HasCellAppearance)
            {
                if (!this.HasCellAppearance)
                    this.cellAppearanceHolder = new AppearanceHolder();

                this.cellAppearanceHolder.InitializeFrom(source.cellAppearanceHolder);
            }

			this.hidden = source.hidden;

            if (source.ShouldSerializeTag())
                this.tagValue = source.Tag;

            // An existing id is kept and the source id is taken only when this one is unset, so
            // copying never renumbers a group that already has an id.
            if (this.internalID == 0)
                this.internalID = source.InternalID;

			this.Header.InitializeFrom( source.Header, propCat );
		
			// source.Columns is a property read and creates the source collection when it has
			// none, so the copy branch runs for any source.
			if ( source.Columns != null ) 
			{
				if ( null == this.groupColumnsCollection )
				{
					this.AllocateGroupColumnsCollection();
				}

				this.groupColumnsCollection.InitializeFrom( source.Columns, propCat );
			}
			else
			{
				if ( this.groupColumnsCollection != null )
				    this.groupColumnsCollection.Clear();
			}

			// Missing layout info on the source resets this group's layout info rather than
			// leaving stale values.
			if ( source.rowLayoutGroupInfo != null)
			{
                this.RowLayoutGroupInfo.InitializeFrom( source.rowLayoutGroupInfo );
            }
			else
			{
				if ( this.rowLayoutGroupInfo != null )
				    this.rowLayoutGroupInfo.Reset();
			}

            // The collapse fields are copied directly to bypass the Expanded setter, so no before
            // or after collapse events fire during a copy.
            this.hiddenWhenParentGroupCollapsed = source.hiddenWhenParentGroupCollapsed;
            this.allowGroupCollapsing = source.allowGroupCollapsing;
            this.expanded = source.expanded;
		}
        #endregion // InitializeFrom

        #region Infragistics.Win.Layout.ILayoutGroup implementation

        #region GetResolvedGCs
        System.Collections.Hashtable Infragistics.Win.Layout.ILayoutGroup.GetResolvedGCs(System.Collections.Hashtable allConstraints)
        {
            List<Infragistics.Win.Layout.ILayoutItem> childItems = ((Infragistics.Win.Layout.ILayoutGroup)this).GetVisibleLayoutItems();

            System.Collections.Hashtable resolvedConstraints = new System.Collections.Hashtable();

            for (int i = 0; i < childItems.Count; ++i)
            {
                Infragistics.Win.Layout.ILayoutItem childItem = childItems[i];
                Infragistics.Win.Layout.GridBagConstraint gbc = (Infragistics.Win.Layout.GridBagConstraint)allConstraints[childItem];

                if (gbc != null)
                    resolvedConstraints[childItem] = gbc;
            }

            return resolvedConstraints;
        }
        #endregion //GetResolvedGCs

        #region GetVisibleLayoutItems
        List<Infragistics.Win.Layout.ILayoutItem> Infragistics.Win.Layout.ILayoutGroup.GetVisibleLayoutItems()
        {
            UltraGridBand band = this.Band;
            Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo iGridDesignInfo = band.Layout.Grid;

            Infragistics.Win.Layout.ILayoutItem[] items = iGridDesignInfo.GridBagLayoutDragStrategy.GridBagLayoutDragManager.GetVisibleLayoutItems();

            List<Infragistics.Win.Layout.ILayoutItem> returnItems = new List<Infragistics.Win.Layout.ILayoutItem>();

            foreach (Infragistics.Win.Layout.ILayoutItem item in items)
            {
                Infragistics.Win.Layout.ILayoutChildItem childItem = item as Infragistics.Win.Layout.ILayoutChildItem;
                Infragistics.Win.Layout.ILayoutGroup parentGroup = childItem.ParentGroup;

                if (parentGroup == this)
                    returnItems.Add(item);
            }

            return returnItems;
        }
        #endregion //GetVisibleLayoutItems

        #region GetLayoutItem
        Infragistics.Win.Layout.ILayoutItem Infragistics.Win.Layout.ILayoutGroup.GetLayoutItem()
        {
            UltraGrid grid = (UltraGrid)this.Band.Layout.Grid;

            return ((GridBagLayoutDragManager)grid.gridBagLayoutDragStrategy.GridBagLayoutDragManager).GetLayoutItem(this);
        }
        #endregion //GetLayoutItem

        #region LabelSpanSize

        Size Infragistics.Win.Layout.ILayoutGroup.LabelSpanSize
        {
            get { return this.LabelSpanSize; }
        }

        #endregion //LabelSpanSize

        #region OriginToAbsolute
        Point Infragistics.Win.Layout.ILayoutGroup.OriginToAbsolute(Point clientOrigin, UIElement containerElement)
        {
            return ConvertOrigin(this, clientOrigin, containerElement, true);
        }
        #endregion //OriginToAbsolute

        #region OriginToClient
        Point Infragistics.Win.Layout.ILayoutGroup.OriginToClient(Point absoluteOrigin, UIElement containerElement)
        {
            return ConvertOrigin(this, absoluteOrigin, containerElement, false);
        }
        #endregion //OriginToClient

        #region ConvertOrigin
        private static Point ConvertOrigin(UltraGridGroup group, Point originalOrigin, UIElement containerElement, bool convertToAbsolute)
        {
            int newOriginX = 0;
            int newOriginY = 0;

            // The origin is accumulated up the parent-group chain. Each level adds its resolved
            // origin and, where label size applies, the left or top label span.
            while (group != null)
            {
                RowLayoutColumnInfo layoutInfo = group.RowLayoutGroupInfo;

                newOriginX += layoutInfo.OriginXResolved;
                newOriginY += layoutInfo.OriginYResolved;

                if (ShouldIncludeLabelSize(group, containerElement))
                {
                    LabelPosition labelPos = layoutInfo.LabelPositionResolved;
                    switch (labelPos)
                    {
                        case LabelPosition.Left:
                            newOriginX += layoutInfo.LabelSpan;
                            break;
                        case LabelPosition.Top:
                            newOriginY += layoutInfo.LabelSpan;
                            break;
                    }
                }

                group = group.RowLayoutGroupInfo.ParentGroup;
            }

            // With convertToAbsolute the sign is flipped, so the accumulated offset is added
            // instead of subtracted. For example, a group at X 3 inside a parent at X 2 with a
            // left label span of 1 turns client X 0 into absolute X 6.
            if (convertToAbsolute)
            {
                newOriginX = -newOriginX;
                newOriginY = -newOriginY;
            }

            return new Point(originalOrigin.X - newOriginX, originalOrigin.Y - newOriginY);
        }
        #endregion //ConvertOrigin

        #region ShouldIncludeLabelSize
        /// <summary>
        /// The label span counts for header areas, card label areas, groups with their header in
        /// the cell area, and any case where the drag manager cannot be reached. It is skipped only
        /// when column headers have their own area.
        /// </summary>
        private static bool ShouldIncludeLabelSize(UltraGridGroup group, UIElement containerElement)
        {
            if (containerElement is BandHeadersUIElement)
                return true;

            if (containerElement is CardLabelAreaUIElement)
                return true;

            if (UltraGridBand.ShouldAddGroupHeaderToCellArea(group))
                return true;

            UltraGridBand band = group.Band;
            if (band == null)
                return true;

            UltraGridLayout layout = band.Layout;
            if (layout == null)
                return true;

            UltraGrid grid = layout.Grid as UltraGrid;
            if (grid == null || grid.gridBagLayoutDragStrategy == null)
                return true;

            GridBagLayoutDragManager gridBagLayoutDragManager = grid.gridBagLayoutDragStrategy.GridBagLayoutDragManager as GridBagLayoutDragManager;
            if (gridBagLayoutDragManager == null)
                return true;

            return gridBagLayoutDragManager.AreColumnHeadersInSeparateArea == false;
        }
        #endregion //ShouldIncludeLabelSize

        #endregion // Infragistics.Win.Layout.ILayoutGroup implementation

        internal bool AllowParentGroupChangeResolved
        {
            get
            {
                AllowGroupMoving allowParentGroupChangeResolved = this.Band.AllowGroupMovingResolved;
                switch (allowParentGroupChangeResolved)
                {
                    // Default falls through to false, the same result as NotAllowed.
                    case AllowGroupMoving.Default:
                        break;
                    case AllowGroupMoving.NotAllowed:
                    case AllowGroupMoving.WithinGroup:
                        return false;
                    case AllowGroupMoving.WithinBand:
                        return true;
                }

                return false;
            }
        }

        #region Private

        #region CalculatePreferredGroupHeaderSize

        private Size CalculatePreferredGroupHeaderSize()
        {
            if ( null == this.band ) return Size.Empty;

            Size size = new Size( 0, 0 );

            if ( null != this.Header )
            {
                string caption = this.Header.Caption;
                // Caption is read for its Length without a null check.
                int cchCaption = caption.Length;
                if (cchCaption > 0)
                {
                    // use the group header's appearance, if any
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.FontData;

                    this.Header.ResolveAppearance(ref appData, flags);

                    size = this.band.Layout.CalculateFontSize(ref appData, caption);
                }
            }

            // add additional space if we are showing the swap indicator
			if(this.AllowSwapping)
				size.Width += 10;


			//Additional spacing for the expansion indicator.
			if(this.AllowGroupCollapsingResolved)
			{
				int extraWidth = this.band.ExpansionIndicatorWidth + band.Layout.GROUP_EXPANSIONINDICATOR_PADDING;

				size.Width += extraWidth;
			}


            // add some extra space
            size.Width += MIN_GROUP_WIDTH;

            return size;
        }

        #endregion // CalculatePreferredGroupHeaderSize

        #region CalcLayoutHelper

        private void CalcLayoutHelper( )
        {
            this.CalcLayoutHelper( -1 );
        }

        // Overload that takes in the bandExtent.
        // 
        private void CalcLayoutHelper( int bandExtent )
        {
            UltraGridBand band = this.Band;

            if (band == null)
                return;

            // Both dimension caches are cleared first so that a header area left over from an
            // earlier layout does not survive when headers are no longer separate.
            this.layoutItemDimensionsCellArea = null;
            this.layoutItemDimensionsHeaderArea = null;
            if (band.CardView == false)
            {
                // A negative bandExtent means it was not supplied, so it is read from the band.
                if ( bandExtent < 0 )
                    bandExtent = band.GetExtentLayout( );

                if (band.AreColumnHeadersInSeparateLayoutArea == true)
                {
                    LayoutContainerCalcSize headerLCCalcSize = this.GetCachedLayoutContainerCalcSize();
                    headerLCCalcSize.Initialize(this.PreferredHeaderLayoutSize);
                    this.HeaderLayoutManager.LayoutContainer(headerLCCalcSize, null);
                    this.layoutItemDimensionsHeaderArea = this.gridBagHeaderLayoutManager.GetLayoutItemDimensions(headerLCCalcSize, null);
                }

                LayoutContainerCalcSize rowLCCalcSize = this.GetCachedLayoutContainerCalcSize();
                rowLCCalcSize.Initialize(this.PreferredRowLayoutSize);
                this.RowLayoutManager.LayoutContainer(rowLCCalcSize, null);
                this.layoutItemDimensionsCellArea = this.gridBagRowLayoutManager.GetLayoutItemDimensions(rowLCCalcSize, null);
            }
            else
            {
                if (band.AreColumnHeadersInSeparateLayoutArea == true)
                {
                    LayoutContainerCalcSize headerLCCalcSize = this.GetCachedLayoutContainerCalcSize();
                    headerLCCalcSize.Initialize();
                    this.HeaderLayoutManager.LayoutContainer(headerLCCalcSize, null);
                    this.layoutItemDimensionsHeaderArea = this.gridBagHeaderLayoutManager.GetLayoutItemDimensions(headerLCCalcSize, null);
                }

                // In card view the row area takes the card width and only the preferred height.
                Rectangle totalBounds = new Rectangle(0, 0, Band.CardWidthResolved, this.PreferredRowLayoutSize.Height);
                LayoutContainerCalcSize rowLCCalcSize = this.GetCachedLayoutContainerCalcSize();
                rowLCCalcSize.Initialize(totalBounds);
                this.RowLayoutManager.LayoutContainer(rowLCCalcSize, null);
                this.layoutItemDimensionsCellArea = this.gridBagRowLayoutManager.GetLayoutItemDimensions(rowLCCalcSize, null);
            }

            UltraGridColumn[] sortedColumns = this.GetLayoutVisibleColumns();

            for (int i = 0; i < sortedColumns.Length; ++i )
            {
                // Reading CardLabelSize triggers each column's lazy size computation. The value
                // itself is not used.
                Size cardLabelSize = sortedColumns[i].CardLabelSize;
            }
            
            // The row-height version is bumped because the layout dimensions above may change row
            // heights.
            band.BumpMajorRowHeightVersion();
        }

        #endregion // CalcLayoutHelper

        #endregion // Private

        #region Layout related
	
		#region ChildGroupsResolved

		internal IEnumerable<UltraGridGroup> ChildGroupsResolved
		{
			get
			{
				if ( this.band != null && this.band.RowLayoutStyle == RowLayoutStyle.GroupLayout )
					return new GroupLayoutChildGroupsEnumerable(this);

                // Outside group layout there are no child groups, so callers must handle null.
                return null;
			}
		}

		#endregion // ChildGroupsResolved

		#region ColumnsResolved

		internal IEnumerable<UltraGridColumn> ColumnsResolved
		{
			get
			{
				if ( this.band != null && this.band.RowLayoutStyle == RowLayoutStyle.GroupLayout )
					return new GroupLayoutColumnsEnumerable( this );
			
				// Outside group layout the group's own collection is the column source. In group
				// layout, members are found by parent group in the order of the ordered column
				// headers.
				return this.Columns;
			}
		}

		#endregion // ColumnsResolved

        #region FirstSelectableColumn

        internal UltraGridColumn FirstSelectableColumn
        {
            get
            {
                foreach ( UltraGridColumn column in this.ColumnsResolved )
                    if ( column.IsSelectable )
                        return column;

                return null;
            }
        }

        #endregion // FirstSelectableColumn

        #region GetDescendantColumns

        internal List<UltraGridColumn> GetDescendantColumns( bool recursive )
        {
            List<UltraGridColumn> columnsList = new List<UltraGridColumn>();

            this.GetDescendantColumnsHelper( recursive, columnsList );

            return columnsList;
        }

        #endregion // GetDescendantColumns

        #region GetDescendantColumnsHelper

        internal void GetDescendantColumnsHelper( bool recursive, List<UltraGridColumn> columnsList )
        {
            IEnumerable<UltraGridColumn> columns = this.ColumnsResolved;

            // The columns are copied first, because the enumerables yield lazily over live header
            // collections.
            List<UltraGridColumn> tmp = new List<UltraGridColumn>(columns);

            foreach (UltraGridColumn column in tmp)
            {
                columnsList.Add( column );
            }

            if ( recursive )
            {
                IEnumerable<UltraGridGroup> childGroups = this.ChildGroupsResolved;

                if ( childGroups != null )
                {
                    foreach ( UltraGridGroup group in childGroups )
                    {
                        group.GetDescendantColumnsHelper( recursive, columnsList );
                    }
                }
            }
        }

        #endregion // GetDescendantColumnsHelper

        #region GetCachedLayoutContainerCalcSize

        /// <summary>
        /// One calc-size object is reused and re-initialized by each caller, so callers must not
        /// hold it across calls.
        /// </summary>
        internal LayoutContainerCalcSize GetCachedLayoutContainerCalcSize()
        {
            if ( this.layoutContainerCalcSize == null )
                this.layoutContainerCalcSize = new LayoutContainerCalcSize();

            return this.layoutContainerCalcSize;
        }	 

        #endregion // GetCachedLayoutContainerCalcSize

        #region GetLayoutVisibleColumns

        internal UltraGridColumn[] GetLayoutVisibleColumns()
        {
            UltraGridBand band = this.Band;

            if ( band == null )
                return new UltraGridColumn[0];

			ColumnsCollection columns = band.Columns;

            List<UltraGridColumn> sortedColumsList = new List<UltraGridColumn>(columns.Count);

            int columnsCount = columns.Count;

            for (int i = 0; i < columnsCount; ++i)
            {
                UltraGridColumn column = columns[i];

                if ( (column != null) && column.IsVisibleInLayout && this.ShouldIncludeInGroupLayout(column))
                    sortedColumsList.Add( column );
            }

			UltraGridColumn[] sortedColumns = sortedColumsList.ToArray();

            return sortedColumns;
        }

        #endregion // GetLayoutVisibleColumns

        #region GetLayoutVisibleGroups

        internal UltraGridGroup[] GetLayoutVisibleGroups()
        {
            UltraGridBand band = this.Band;

            // Child groups exist only in group layout. Other styles return an empty array, not
            // null.
            if ( band == null || band.RowLayoutStyle != RowLayoutStyle.GroupLayout)
                return new UltraGridGroup[0];

            GroupsCollection groups = band.Groups;
            List<UltraGridGroup> sortedGroupsList = new List<UltraGridGroup>(groups.Count);

            int groupsCount = groups.Count;

            for (int i = 0; i < groupsCount; ++i)
            {
                UltraGridGroup group = groups[i];

                if ((group != null) && group.IsVisibleInLayout && ShouldIncludeInGroupLayout(group))
                    sortedGroupsList.Add(group);
            }

			UltraGridGroup[] sortedGroups = sortedGroupsList.ToArray();

            return sortedGroups;
        }

        #endregion // GetLayoutVisibleGroups

        #region GetLayoutGroup

        internal static Infragistics.Win.Layout.ILayoutGroup GetLayoutGroup(UltraGridBand band, Infragistics.Win.Layout.ILayoutChildItem layoutItem)
        {
            switch (band.RowLayoutStyle)
            {
                case RowLayoutStyle.None:
                    return null;
                case RowLayoutStyle.ColumnLayout:
                    return band;
                case RowLayoutStyle.GroupLayout:
                    RowLayoutColumnInfo rowLayoutInfo = UltraGridBand.GetRowLayoutColumnInfo(layoutItem as Infragistics.Win.Layout.ILayoutItem);
                    if (rowLayoutInfo == null)
                        return null;

                    UltraGridGroup parentGroup = rowLayoutInfo.ParentGroup;
                    Infragistics.Win.Layout.ILayoutGroup parentGroupILayoutGroup = parentGroup;

                    if (parentGroupILayoutGroup == null)
                        parentGroupILayoutGroup = band;

                    return parentGroupILayoutGroup;
                default:
                    return null;
            }
        }

        #endregion //GetLayoutGroup

        #region GetRightMostColumn

        internal UltraGridColumn GetRightMostColumn()
        {
            Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection layoutItemDimensions = this.LayoutItemDimensions;

            UltraGridColumn rightMostColumn = UltraGridGroup.GetRightMostItem(this.GetLayoutVisibleColumns(), layoutItemDimensions);
            UltraGridGroup rightMostGroup = UltraGridGroup.GetRightMostItem(this.GetLayoutVisibleGroups(), layoutItemDimensions);

            if ( rightMostGroup == null )
                return rightMostColumn;

            if (rightMostColumn != null)
            {
                int groupOriginX = layoutItemDimensions[rightMostGroup.RowLayoutGroupInfo].OriginX;
                int columnOriginX = layoutItemDimensions[rightMostColumn.RowLayoutColumnInfo].OriginX;

                // A nested group counts only when it starts right of the rightmost direct column.
                // On a tie the direct column wins.
                if (groupOriginX <= columnOriginX)
                    return rightMostColumn;
            }

            UltraGridColumn rightMostColumnInGroup = rightMostGroup.GetRightMostColumn();

            // An empty rightmost group falls back to the rightmost direct column, which may itself
            // be null.
            if (rightMostColumnInGroup == null)
                rightMostColumnInGroup = rightMostColumn;

            return rightMostColumnInGroup;
        }

        #endregion //GetRightMostColumn

        private static T GetRightMostItem<T>(T[] items, Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection layoutItemDimensions) where T : IProvideRowLayoutColumnInfo
        {
            T rightMostItem = default(T);

            for (int i = 0; i < items.Length; ++i)
            {
                T item = items[i];

                RowLayoutColumnInfo info = item.RowLayoutColumnInfo;

                // Items with no computed dimensions are skipped. With none left the result is
                // default(T).
                if (layoutItemDimensions.Exists(info) == false)
                    continue;

                if (rightMostItem == null || layoutItemDimensions[info].OriginX > layoutItemDimensions[rightMostItem.RowLayoutColumnInfo].OriginX)
                    rightMostItem = item;
            }

            return rightMostItem;
        }

        #region GroupLayoutItemCellContent

        internal GroupLayoutItemCellContent GroupLayoutItemCellContent
        {
            get
            {
                if (this.groupLayoutItemCellContent == null)
                    this.groupLayoutItemCellContent = new GroupLayoutItemCellContent(this);

                return this.groupLayoutItemCellContent;
            }
        }

        #endregion //GroupLayoutItemCellContent

        #region GroupLayoutItemHeaderContent

        internal GroupLayoutItemHeaderContent GroupLayoutItemHeaderContent
        {
            get
            {
                if (this.groupLayoutItemHeaderContent == null)
                    this.groupLayoutItemHeaderContent = new GroupLayoutItemHeaderContent(this);

                return this.groupLayoutItemHeaderContent;
            }
        }

        #endregion // GroupLayoutItemHeaderContent

        #region GroupLayoutItemSummaryContent

        internal GroupLayoutItemSummaryContent GroupLayoutItemSummaryContent
        {
            get
            {
                if (this.groupLayoutItemSummaryContent == null)
                    this.groupLayoutItemSummaryContent = new GroupLayoutItemSummaryContent(this);

                return this.groupLayoutItemSummaryContent;
            }
        }

        #endregion // GroupLayoutItemSummaryContent

        #region HasRowLayoutGroupInfo
        internal bool HasRowLayoutGroupInfo
        {
            get
            {
                return this.rowLayoutGroupInfo != null;
            }
        }
        #endregion // HasRowLayoutGroupInfo

        #region HasSummaries

        internal bool HasSummaries
        {
            get
            {
                if (this.Band != null)
                    return this.Band.HasSummaries;

                return false;
            }
        }

        #endregion // HasSummaries

        #region HeaderLayoutManager

        internal Infragistics.Win.Layout.LayoutManagerBase HeaderLayoutManager
        {
            get
            {
                this.VerifyBandRowLayoutCache();
                return this.gridBagHeaderLayoutManager;
            }
        }

        #endregion // HeaderLayoutManager

        #region IsDescendantOfGroup

        internal static bool IsDescendantOfGroup( UltraGridGroup group, IProvideRowLayoutColumnInfo iProvideRowLayoutColumnInfo )
        {
			// A group counts as its own descendant. After that, the parent chain is walked until
			// it ends or the group is found.
			bool flag = iProvideRowLayoutColumnInfo == group;

			UltraGridGroup iProvideRowLayoutGroup = iProvideRowLayoutColumnInfo.RowLayoutColumnInfo.ParentGroup;

			while ( iProvideRowLayoutGroup != null && !flag )
			{
				if ( iProvideRowLayoutGroup == group )
					flag = true;

				iProvideRowLayoutGroup = iProvideRowLayoutGroup.RowLayoutGroupInfo.ParentGroup;
			}

			return flag;
        }

        #endregion // IsDescendantOfGroup

        #region IsVisibleInLayout

        /// <summary>
		/// Returns true if this group will be in the visible in the grid's row layout. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This member is specific to the row layout functionality. For more information see the <see cref="RowLayout_Functionality">Row Layout</see> topic.
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraGridGroup.Hidden"/>
		/// <seealso cref="UltraGridGroup.HiddenWhenParentGroupCollapsed"/>
		/// <seealso cref="UltraGridGroup.HiddenResolved"/>
		/// <seealso cref="UltraGridGroup.RowLayoutGroupInfo"/>
		/// <seealso cref="RowLayoutColumnInfo.LabelPosition"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginX"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginY"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredCellSize"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredLabelSize"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanX"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanY"/>
		/// <seealso cref="RowLayoutStyle"/>
		/// <seealso cref="UltraGridBand.RowLayoutStyle"/>
		/// <seealso cref="UltraGridLayout.RowLayout"/>
		/// <seealso cref="UltraGridOverride.RowLayout"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsVisibleInLayout
		{
			get
			{
				return ! this.HiddenResolved;
			}
		}

		#endregion // IsVisibleInLayout

        #region LastSelectableColumn

        internal UltraGridColumn LastSelectableColumn
        {
            get
            {
                UltraGridColumn returnColumn = null;

                foreach ( UltraGridColumn column in this.ColumnsResolved )
                    if ( column.IsSelectable )
                        returnColumn = column;

                return returnColumn;
            }
        }

        #endregion // LastSelectableColumn
        
        #region LayoutItemDimensions

        internal Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection LayoutItemDimensions
        {
            get
            {
                this.VerifyBandRowLayoutCache();
                return this.layoutItemDimensions;
            }
        }

        #endregion // LayoutItemDimensions

        #region LayoutItemDimensionsHeaderArea

        internal Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection LayoutItemDimensionsHeaderArea
        {
            get
            {
                this.VerifyBandRowLayoutCache();
                return this.layoutItemDimensionsHeaderArea;
            }
        }

        #endregion // LayoutItemDimensionsHeaderArea

        #region LayoutItemDimensionsCellArea

        internal Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection LayoutItemDimensionsCellArea
        {
            get
            {
                this.VerifyBandRowLayoutCache();
                return this.layoutItemDimensionsCellArea;
            }
        }

        #endregion // LayoutItemDimensionsCellArea

        #region MinimumSize

        internal System.Drawing.Size MinimumSize
        {
            get
            {
                Size minSize = this.RowLayoutGroupInfo.MinimumLabelSize;

                return minSize;
            }
        }

        #endregion // MinimumSize

        #region PreferredHeaderLayoutSize

        internal Size PreferredHeaderLayoutSize
        {
            get
            {
                this.VerifyBandRowLayoutCache();

                return this.preferredHeaderLayoutSize;
            }
        }

        #endregion // PreferredHeaderLayoutSize

        #region PreferredRowLayoutSize

        internal Size PreferredRowLayoutSize
        {
            get
            {
                this.VerifyBandRowLayoutCache();

                return this.preferredRowLayoutSize;
            }
        }

        #endregion // PreferredRowLayoutSize

        #region RowLayoutGroupInfo

        /// <summary>
		/// An object that contains band row layout information specific to a group.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the <see cref="UltraGridLayout.RowLayoutStyle"/>
		/// property is set to <b>ColumnLayout</b> this object determines the groups's layout, origin, labels and connector attributes.
		/// When this object is modified the grid's layout is dynamically updated.</p>
		/// <p class="body">This member is specific to the row layout functionality. For more information see the <see cref="RowLayout_Functionality">Row Layout</see> topic.</p>
		/// </remarks>
		/// <seealso cref="IsVisibleInLayout"/>
		/// <seealso cref="UltraGridGroup.Hidden"/>
		/// <seealso cref="UltraGridGroup.HiddenWhenParentGroupCollapsed"/>
		/// <seealso cref="UltraGridGroup.HiddenResolved"/>
		/// <seealso cref="RowLayoutColumnInfo.LabelPosition"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginX"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginY"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredCellSize"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredLabelSize"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanX"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanY"/>
		/// <seealso cref="RowLayoutStyle"/>
		/// <seealso cref="UltraGridBand.RowLayoutStyle"/>
		/// <seealso cref="UltraGridLayout.RowLayout"/>
		/// <seealso cref="UltraGridOverride.RowLayout"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public RowLayoutColumnInfo RowLayoutGroupInfo
		{
			get
			{
				if (this.rowLayoutGroupInfo == null)
				{
					this.rowLayoutGroupInfo = new GroupLayoutInfo(this);
					this.rowLayoutGroupInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.rowLayoutGroupInfo;
			}
		}

		/// <summary>
		/// Returns true if the rowLayout member has been allocated and the ShouldSerialize method for that object returns true.
		/// </summary>
		protected bool ShouldSerializeRowGroupInfo()
		{
			if (this.rowLayoutGroupInfo != null)
				return this.rowLayoutGroupInfo.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the RowLayout property to its default value.
		/// </summary>
		public void ResetRowLayoutGroupInfo()
		{
			if (this.rowLayoutGroupInfo != null)
				this.rowLayoutGroupInfo.Reset();
		}

        #endregion // RowLayoutGroupInfo

        #region RowLayoutManager

        internal Infragistics.Win.Layout.LayoutManagerBase RowLayoutManager
        {
            get
            {
                this.VerifyBandRowLayoutCache();
                return this.gridBagRowLayoutManager;
            }
        }

        #endregion // RowLayoutManager

        #region ShouldIncludeInGroupLayout

        private bool ShouldIncludeInGroupLayout(IProvideRowLayoutColumnInfo iProvideRowLayoutColumnInfo)
        {
            switch (this.band.RowLayoutStyle)
            {
                case RowLayoutStyle.None:
                    return false;
                case RowLayoutStyle.ColumnLayout:
                    return false;
                case RowLayoutStyle.GroupLayout:
                    return iProvideRowLayoutColumnInfo.RowLayoutColumnInfo.ParentGroup == this;
            }

            // Any unlisted style includes everything.
            return true;
        }

        #endregion // ShouldIncludeInGroupLayout

        #region ShouldSerializeRowLayoutGroupInfo

        protected bool ShouldSerializeRowLayoutGroupInfo()
        {
            if (this.rowLayoutGroupInfo != null)
                return this.rowLayoutGroupInfo.ShouldSerialize();

            return false;
        }

        #endregion // ShouldSerializeRowLayoutGroupInfo

        #region SummaryLayoutManager

        internal Infragistics.Win.Layout.LayoutManagerBase SummaryLayoutManager
        {
            get
            {
                if (this.HasSummaries == false)
                    return null;

                this.VerifyBandRowLayoutCache();
                return this.gridBagSummaryLayoutManager;
            }
        }

        #endregion // SummaryLayoutManager

        #region VerifyBandRowLayoutCache

        private void VerifyBandRowLayoutCache()
        {
            this.Band.VerifyRowLayoutCache();
        }

        #endregion // VerifyBandRowLayoutCache

        #region VerifyRowLayoutCache

        internal void VerifyRowLayoutCache()
        {
            UltraGridBand band = this.Band;

            if (band == null)
                return;

            // The band's cache version decides staleness. A matching version skips the whole
            // rebuild.
            if (this.verifiedRowLayoutCacheVersion == band.RowLayoutCacheVersion)
                return;

            // Check if we are already trying to verify the cache. If so, return immediately
            // since we don't want recursive calls to this routine
            if (this.inVerifyRowLayoutCache == true)
                return;

            if (band.dontVerifyRowLayoutCache == true)
                return;

            this.inVerifyRowLayoutCache = true;

            // The version is recorded before the work, so a call made during the rebuild sees it
            // as current.
            this.verifiedRowLayoutCacheVersion = band.RowLayoutCacheVersion;

            LayoutContainerCalcSize calcSize = this.GetCachedLayoutContainerCalcSize();

            calcSize.Initialize();

            try
            {
                // Verify the current one.
                bool needCaptionLayout = this.Band.AreColumnHeadersInSeparateLayoutArea;

                // Get the sorted column list
                //
                UltraGridColumn[] sortedColumns = this.GetLayoutVisibleColumns();

                // sort that list by the visible positions....
                //
                Utilities.SortMerge(sortedColumns, new UltraGridBand.ColumnVisiblePositionComparer());

                // Get the sorted group list
                //
                UltraGridGroup[] sortedGroups = this.GetLayoutVisibleGroups();

                // sort that list by the visible positions....
                //
                Utilities.SortMerge(sortedGroups, new UltraGridBand.GroupVisiblePositionComparer());

                // verify caches at the group level
                //
                for (int i = 0; i < sortedGroups.Length; i++)
                {
                    UltraGridGroup group = sortedGroups[i];
                    // Child groups are verified first, because their spans and sizes feed this
                    // group's helper layout below.
                    group.VerifyRowLayoutCache();
                }

                // Layout items
                //
                if (this.gridBagLayoutManagerHelper == null)
                    this.gridBagLayoutManagerHelper = UltraGridBand.CreateGridBagLayoutManager();

                this.gridBagLayoutManagerHelper.LayoutItems.Clear();



                for (int i = 0; i < sortedGroups.Length; i++)
                {
                    UltraGridGroup group = sortedGroups[i];
                    RowLayoutColumnInfo layoutInfo = group.RowLayoutGroupInfo;
                    // Child groups use a constraint built from origin and resolved span, while
                    // columns act as their own constraint.
                    Infragistics.Win.Layout.GridBagConstraint gbc = new Infragistics.Win.Layout.GridBagConstraint(layoutInfo.OriginX, layoutInfo.OriginY, layoutInfo.SpanXResolved, layoutInfo.SpanYResolved);

                    this.gridBagLayoutManagerHelper.LayoutItems.Add(layoutInfo, gbc);
                }

                for (int i = 0; i < sortedColumns.Length; i++)
                {
                    UltraGridColumn column = sortedColumns[i];
                    RowLayoutColumnInfo layoutInfo = column.RowLayoutColumnInfo;

                    this.gridBagLayoutManagerHelper.LayoutItems.Add(layoutInfo, layoutInfo);
                }

                // get current layout

                this.layoutItemDimensions = this.gridBagLayoutManagerHelper.GetLayoutItemDimensions(calcSize, null);


                #region SetCachedLayoutItemDimensions

                // Cached origins are written after the helper dimensions are computed, because
                // they read from layoutItemDimensions.
                this.SetCachedLayoutItemDimensions(sortedGroups);

                #endregion //SetCachedLayoutItemDimensions


                #region Reset WeightX's

                // The default X weights are zeroed before the row and header managers are filled.
                for (int i = 0; i < sortedColumns.Length; i++)
                {
                    sortedColumns[i].RowLayoutColumnInfo.WeightXDefault = 0f;
                }

                for (int i = 0; i < sortedGroups.Length; i++)
                {
                    sortedGroups[i].RowLayoutGroupInfo.WeightXDefault = 0f;
                }

                #endregion // Reset WeightX's

                if (this.gridBagRowLayoutManager == null)
                    this.gridBagRowLayoutManager = UltraGridBand.CreateGridBagLayoutManager();

                this.gridBagRowLayoutManager.LayoutItems.Clear();

                if (this.gridBagHeaderLayoutManager == null)
                    this.gridBagHeaderLayoutManager = UltraGridBand.CreateGridBagLayoutManager();

                this.gridBagHeaderLayoutManager.LayoutItems.Clear();

                // The summary manager exists only when the band has summaries and is not in card
                // view. Otherwise it is dropped to null.
                if ((band.HasSummaries == true) &&
                    (!band.CardView))
                {
                    if (this.gridBagSummaryLayoutManager == null)
                        this.gridBagSummaryLayoutManager = UltraGridBand.CreateGridBagLayoutManager();

                    this.gridBagSummaryLayoutManager.LayoutItems.Clear();
                }
                else
                {
                    if (this.gridBagSummaryLayoutManager != null)
                        this.gridBagSummaryLayoutManager.LayoutItems.Clear();

                    this.gridBagSummaryLayoutManager = null;
                }

                // With a separate caption area, headers go to the header layout. Group headers go
                // to the cell area only when the band asks for it.
                if (needCaptionLayout)
                {
                    #region Add layout items to Row Layout, Header Layout and Summary Layout
                    for (int i = 0; i < sortedGroups.Length; i++)
                    {
                        UltraGridGroup group = sortedGroups[i];

                        this.gridBagRowLayoutManager.LayoutItems.Add(group.GroupLayoutItemCellContent, group.GroupLayoutItemCellContent);

                        bool shouldAddGroupHeaderToCellArea = UltraGridBand.ShouldAddGroupHeaderToCellArea(group);

                        if (shouldAddGroupHeaderToCellArea)
                            this.gridBagRowLayoutManager.LayoutItems.Add(group.Header, group.Header);

                        // Add to Header Layout
                        this.gridBagHeaderLayoutManager.LayoutItems.Add(group.GroupLayoutItemHeaderContent, group.GroupLayoutItemHeaderContent);
                        this.gridBagHeaderLayoutManager.LayoutItems.Add(group.Header, group.Header);

                        // Add to Summary Layout
                        if (this.gridBagSummaryLayoutManager != null)
                        {
                            this.gridBagSummaryLayoutManager.LayoutItems.Add(group.GroupLayoutItemSummaryContent, group.GroupLayoutItemSummaryContent);

                            if (shouldAddGroupHeaderToCellArea)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(group.Header, group.Header);
                        }
                    }

                    for (int i = 0; i < sortedColumns.Length; i++)
                    {
                        UltraGridColumn column = sortedColumns[i];

                        // Add to Row Layout
                        this.gridBagRowLayoutManager.LayoutItems.Add(column, column);

                        // Add to Header Layout
                        this.gridBagHeaderLayoutManager.LayoutItems.Add(column.Header, column.Header);

                        // Add to Summary Layout
                        if (this.gridBagSummaryLayoutManager != null)
                            this.gridBagSummaryLayoutManager.LayoutItems.Add(new SummaryLayoutItem(column), column);
                    }
                    #endregion //Add layout items to Row Layout, Header Layout and Summary Layout
                }
                else
                {
                    #region Add layout items to Row Layout and Summary Layout

                    for (int i = 0; i < sortedGroups.Length; i++)
                    {
                        UltraGridGroup group = sortedGroups[i];

                        LabelPosition labelPosition = group.RowLayoutGroupInfo.LabelPositionResolved;

                        // The label position decides the order of the items: a left or top label
                        // is added before the content, and a right or bottom label after it.
                        // LabelOnly adds no content.
                        if (labelPosition == LabelPosition.LabelOnly ||
                            labelPosition == LabelPosition.Left ||
                            labelPosition == LabelPosition.Top)
                        {
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(group.Header, group.Header);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(group.Header, group.Header);
                        }

                        if (labelPosition != LabelPosition.LabelOnly)
                        {
                            // Add the content
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(group.GroupLayoutItemCellContent, group.GroupLayoutItemCellContent);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(group.GroupLayoutItemSummaryContent, group.GroupLayoutItemSummaryContent);
                        }

                        if (labelPosition == LabelPosition.Right ||
                            labelPosition == LabelPosition.Bottom)
                        {
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(group.Header, group.Header);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(group.Header, group.Header);
                        }
                    }


                    for (int i = 0; i < sortedColumns.Length; i++)
                    {
                        UltraGridColumn column = sortedColumns[i];

                        LabelPosition labelPosition = column.RowLayoutColumnInfo.LabelPositionResolved;

                        if (labelPosition == LabelPosition.LabelOnly ||
                            labelPosition == LabelPosition.Left ||
                            labelPosition == LabelPosition.Top)
                        {
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(column.Header, column.Header);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(column.Header, column.Header);
                        }

                        if (labelPosition != LabelPosition.LabelOnly)
                        {
                            // Add the content
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(column, column);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(new SummaryLayoutItem(column), column);
                        }

                        if (labelPosition == LabelPosition.Right ||
                            labelPosition == LabelPosition.Bottom)
                        {
                            // Add to Row Layout
                            this.gridBagRowLayoutManager.LayoutItems.Add(column.Header, column.Header);

                            // Add to Summary Layout
                            if (this.gridBagSummaryLayoutManager != null)
                                this.gridBagSummaryLayoutManager.LayoutItems.Add(column.Header, column.Header);
                        }
                    }
                    #endregion //Add layout items to Row Layout and Summary Layout
                }

                // Get the overall preferred row layout size
                this.preferredRowLayoutSize = this.gridBagRowLayoutManager.CalculatePreferredSize(calcSize, null);
                this.preferredHeaderLayoutSize = (needCaptionLayout == false) ? Size.Empty : this.gridBagHeaderLayoutManager.CalculatePreferredSize(calcSize, null);

                // Get the overall minimum row layout size
                this.minimumRowLayoutSize = this.gridBagRowLayoutManager.CalculateMinimumSize(calcSize, null);
                this.minimumHeaderLayoutSize = (needCaptionLayout == false) ? Size.Empty : this.gridBagHeaderLayoutManager.CalculateMinimumSize(calcSize, null);

                // If we need a separate caption area sync the cell and header sizes
                if (needCaptionLayout)
                {
                    int[] cellWidths = this.gridBagRowLayoutManager.ColumnWidths;
                    int[] headerWidths = this.gridBagHeaderLayoutManager.ColumnWidths;
                    int[] cellHeights = this.gridBagRowLayoutManager.RowHeights;
                    int[] headerHeights = this.gridBagHeaderLayoutManager.RowHeights;

                    if (cellWidths != null && 
                        cellHeights != null &&
                        headerWidths != null &&
                        headerHeights != null)
                    {
                        int[] cellSizes = null;
                        int[] headerSizes = null;

                        // In card-view the rows are synchronized, otherwise the columns.
                        // 
                        if ( this.Band.CardView )
                        {
                            cellSizes = cellHeights;
                            headerSizes = headerHeights;
                        }
                        else
                        {
                            cellSizes = cellWidths;
                            headerSizes = headerWidths;
                        }

                        int min = Math.Min( cellSizes.Length, headerSizes.Length );

                        for ( int i = 0; i < min; i++ )
                        {
                            // Each grid column, or each row in card view, is widened to the larger
                            // of the cell and header sizes, so headers line up over cells. For
                            // example, cell 40 and header 55 both become 55.
                            cellSizes[i] = headerSizes[i] = Math.Max( cellSizes[i], headerSizes[i] );
                        }
                    }
                }

                if (this.gridBagSummaryLayoutManager != null)
                {
                    int[] cellWidths = this.gridBagRowLayoutManager.ColumnWidths;
                    int[] cellHeights = this.gridBagRowLayoutManager.RowHeights;
                    int[] columnWidths = this.gridBagSummaryLayoutManager.ColumnWidths;
                    int[] columnHeights = this.gridBagSummaryLayoutManager.RowHeights;

                    // Summary column widths copy the cell widths so that summaries line up under
                    // cells.
                    for ( int i = Math.Min( cellWidths.Length, columnWidths.Length ) - 1; i >= 0; i-- )
                    {
                        columnWidths[i] = cellWidths[i];
                    }
                }

                // Dimensions are computed last, after the preferred sizes and synced widths are
                // final.
                this.CalcLayoutHelper( );
            }
            finally
            {
                // The reentry flag is cleared in finally, so an exception does not leave the cache
                // stuck in verification.
                this.inVerifyRowLayoutCache = false;
            }
        }

        #endregion // VerifyRowLayoutCache

        #region IProvideRowLayoutColumnInfo implementation

        #region Band
        UltraGridBand IProvideRowLayoutColumnInfo.Band
        {
            get { return this.Band; }
        }
        #endregion //Band

        #region ContentLayoutItem
        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ContentLayoutItem
        {
            get { return this.GroupLayoutItemCellContent; }
        }
        #endregion //ContentLayoutItem

        #region Header
        HeaderBase IProvideRowLayoutColumnInfo.Header
        {
            get { return this.Header; }
        }
        #endregion //Header

        #region HeaderConstraint
        Infragistics.Win.Layout.IGridBagConstraint IProvideRowLayoutColumnInfo.HeaderConstraint
        {
            get { return this.GroupLayoutItemHeaderContent; }
        }
        #endregion //HeaderConstraint

        #region HeaderLayoutItem
        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.HeaderLayoutItem
        {
            get { return this.Header; }
        }
        #endregion //HeaderLayoutItem

        #region LabelSpanSize

        internal Size LabelSpanSize
        {
            get
            {
                int labelSpanX = 0;
                int labelSpanY = 0;

                LabelPosition pos = this.RowLayoutGroupInfo.LabelPositionResolved;
                switch (pos)
                {
                    case LabelPosition.Left:
                    case LabelPosition.Right:
                        labelSpanX = this.RowLayoutGroupInfo.LabelSpan;
                        break;

                    case LabelPosition.Top:
                    case LabelPosition.Bottom:
                        labelSpanY = this.RowLayoutGroupInfo.LabelSpan;
                        break;
                }

                return new Size(labelSpanX, labelSpanY);           
            }
        }

        #endregion // LabelSpanSize

        #region MinimumHeaderSize
        Size IProvideRowLayoutColumnInfo.MinimumHeaderSize
        {
            get
            {
                Size size = this.CalculatePreferredGroupHeaderSize();

                return size;
            }
        }
        #endregion //MinimumHeaderSize

        #region MinimumSize
        Size IProvideRowLayoutColumnInfo.MinimumSize
        {
            get { return this.MinimumSize; }
        }
        #endregion //MinimumSize

        #region MinWidth
        int IProvideRowLayoutColumnInfo.MinWidth
        {
            get
            {
                // Return 0 for groups because the grouping logic doesn't make the minimum cell
                // size as minimum width when restricting the width.
                // 
                return 0;
            }
        }
        #endregion // MinWidth

        #region PreferredHeaderSize
        Size IProvideRowLayoutColumnInfo.PreferredHeaderSize
        {
            get
            {
                Size size = this.RowLayoutGroupInfo.PreferredLabelSize;

                LabelPosition pos = this.RowLayoutGroupInfo.LabelPositionResolved;
                // A zero preferred size is filled along the label's axis from the header layout,
                // then from the caption size and the header height. The result is never below the
                // minimum label size.
                if (size.Width == 0)
                {
                    if (pos == LabelPosition.Top || pos == LabelPosition.Bottom)
                    {
                        size.Width = this.PreferredHeaderLayoutSize.Width;
                    }
                }

                if (size.Height == 0)
                {
                    if (pos == LabelPosition.Left || pos == LabelPosition.Right)
                    {
                        size.Height = this.PreferredHeaderLayoutSize.Height;
                    }
                }

                if (size.Width <= 0)
                {
                    size.Width = this.CalculatePreferredGroupHeaderSize().Width;
                }

                if (size.Height <= 0)
                {
                    size.Height = this.Header.Height;

					if (this.Band.CardView && this.Band.AreColumnHeadersInSeparateLayoutArea)
					{
						size.Height = Math.Max(size.Height, this.Header.Height) ;
					}

                }

                Size minSize = this.RowLayoutGroupInfo.MinimumLabelSize;

                size.Width = Math.Max(size.Width, minSize.Width);
                size.Height = Math.Max(size.Height, minSize.Height);

                return size;
            }
        }
        #endregion //PreferredHeaderSize

        #region PreferredSize
        Size IProvideRowLayoutColumnInfo.PreferredSize
        {
            get
            {
                Size size = this.RowLayoutGroupInfo.PreferredCellSize;

                LabelPosition pos = this.RowLayoutGroupInfo.LabelPositionResolved;

                // The cell size follows the same fallbacks. Width falls back to the caption-based
                // header width, so an empty group is still wide enough for its caption.
                if (size.Width == 0)
                {
                    if (pos == LabelPosition.Top || pos == LabelPosition.Bottom)
                    {
                        size.Width = this.PreferredRowLayoutSize.Width;
                    }
                }

                if (size.Width <= 0)
                {
                    size.Width = this.CalculatePreferredGroupHeaderSize().Width;
                }

                if (size.Height == 0)
                {
                    if (pos == LabelPosition.Left || pos == LabelPosition.Right)
                    {
                        size.Height = this.PreferredRowLayoutSize.Height;
                    }
                }

                if (size.Height <= 0)
                {
                    size.Height = this.Header.Height;

					if (this.Band.CardView && this.Band.AreColumnHeadersInSeparateLayoutArea)
					{
						size.Height = Math.Max(size.Height, this.Header.Height) ;
					}

                }

                Size minSize = this.RowLayoutGroupInfo.MinimumCellSize;

                size.Width = Math.Max(size.Width, minSize.Width);
                size.Height = Math.Max(size.Height, minSize.Height);

                return size;
            }
        }
        #endregion //PreferredSize

        #region ResizeLayoutItem
        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ResizeLayoutItem
        {
            get 
			{
                UltraGridBand band = this.Band;
                Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo grid = band.Layout.Grid;

                bool caption = band.AreColumnHeadersInSeparateLayoutArea;

                // Get the header area or the cell area layout manager
                Infragistics.Win.Layout.GridBagLayoutManager statelessLayoutManager = !caption ? grid.GetCellAreaGridBagLayoutManager(band) : grid.GetHeaderAreaGridBagLayoutManager(band);

                Infragistics.Win.Layout.GridBagLayoutManager headerAreaLayoutManager = statelessLayoutManager;

                // Determine the column x origin +
                // the width of the column
                //
                Infragistics.Win.Layout.IGridBagConstraint headerGbc = (Infragistics.Win.Layout.IGridBagConstraint)headerAreaLayoutManager.LayoutItems.GetConstraint(this.Header);

                if (headerGbc == null)
                    return this.GroupLayoutItemCellContent;

                bool cardView = band.CardView;

                // The resize item is the header-area item whose far edge matches this header's far
                // edge: X plus span, or Y plus span in card view.
                int maxEdge = cardView == false ? headerGbc.OriginX + headerGbc.SpanX : headerGbc.OriginY + headerGbc.SpanY;

                foreach (Infragistics.Win.Layout.ILayoutItem item in headerAreaLayoutManager.LayoutItems)
                {
                    Infragistics.Win.Layout.IGridBagConstraint rightGbc = (Infragistics.Win.Layout.IGridBagConstraint)headerAreaLayoutManager.LayoutItems.GetConstraint(item);

                    int edge = cardView == false ? rightGbc.OriginX + rightGbc.SpanX : rightGbc.OriginY + rightGbc.SpanY;

                    if (edge != maxEdge)
                        continue;

                    ColumnHeader column = item as ColumnHeader;

                    if (column != null)
                        return column.Column;

                    UltraGridColumn uGCol = item as UltraGridColumn;

                    if (uGCol != null)
                        return uGCol;
                }

                // When no matching column is found, resizing acts on the group content itself.
                return this.GroupLayoutItemCellContent;
            }
        }
        #endregion //ResizeLayoutItem


        #region RowLayoutColumnInfo
        RowLayoutColumnInfo IProvideRowLayoutColumnInfo.RowLayoutColumnInfo
        {
            get { return this.RowLayoutGroupInfo; }
        }
        #endregion //RowLayoutColumnInfo

        #region SetCachedLayoutItemDimensions

        private void SetCachedLayoutItemDimensions(UltraGridGroup[] groupsArr)
        {
            this.SetCachedSpans();

            for (int i = 0; i < groupsArr.Length; i++)
            {
                UltraGridGroup group = groupsArr[i];
                RowLayoutColumnInfo info = group.RowLayoutGroupInfo;

                info.cachedOriginXResolved = this.layoutItemDimensions[info].OriginX;
                info.cachedOriginYResolved = this.layoutItemDimensions[info].OriginY;
            }

            // The cell element is positioned unless the label is LabelOnly. The label element is
            // positioned unless the position is None.
            this.RowLayoutGroupInfo.shouldPositionCellElement = this.RowLayoutGroupInfo.LabelPositionResolved != LabelPosition.LabelOnly;
            this.RowLayoutGroupInfo.shouldPositionLabelElement = this.RowLayoutGroupInfo.LabelPositionResolved != LabelPosition.None;
        }

        #endregion //SetCachedLayoutItemDimensions


        #endregion // IProvideRowLayoutColumnInfo implementation

        #region SetCachedSpans

        private void SetCachedSpans()
        {
            // The spans start from the helper grid's cell counts and are then widened by the label
            // span along the label axis.
            this.RowLayoutGroupInfo.cachedSpanXResolved = this.gridBagLayoutManagerHelper.ColumnWidths.Length;
            this.RowLayoutGroupInfo.cachedSpanYResolved = this.gridBagLayoutManagerHelper.RowHeights.Length;

            // reserve space for the header if any
            //
            switch (this.RowLayoutGroupInfo.LabelPositionResolved)
            {
                case LabelPosition.Left:
                case LabelPosition.Right:
                    this.RowLayoutGroupInfo.cachedSpanXResolved += this.RowLayoutGroupInfo.LabelSpan;
                    break;
                case LabelPosition.Top:
                case LabelPosition.Bottom:
                    this.RowLayoutGroupInfo.cachedSpanYResolved += this.RowLayoutGroupInfo.LabelSpan;
                    break;
                case LabelPosition.LabelOnly:
                    // LabelOnly uses the label span for height and the declared SpanX for width.
                    this.RowLayoutGroupInfo.cachedSpanYResolved = this.RowLayoutGroupInfo.LabelSpan;
                    this.RowLayoutGroupInfo.cachedSpanXResolved = this.RowLayoutGroupInfo.SpanX;
                    break;
            }

            // Non-positive spans fall back to the declared span and then to 1. A group therefore
            // always occupies at least one cell each way.
            if (this.RowLayoutGroupInfo.cachedSpanXResolved <= 0)
                this.RowLayoutGroupInfo.cachedSpanXResolved = this.RowLayoutGroupInfo.SpanX;

            if (this.RowLayoutGroupInfo.cachedSpanYResolved <= 0)
                this.RowLayoutGroupInfo.cachedSpanYResolved = this.RowLayoutGroupInfo.SpanY;

            if (this.RowLayoutGroupInfo.cachedSpanXResolved <= 0)
                this.RowLayoutGroupInfo.cachedSpanXResolved = 1;

            if (this.RowLayoutGroupInfo.cachedSpanYResolved <= 0)
                this.RowLayoutGroupInfo.cachedSpanYResolved = 1;
        }

        #endregion // SetCachedSpans


        #endregion // Layout related

        #region GroupLayoutInfo
        /// <summary>
		/// An object that contains band row layout information specific to a group.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the <see cref="UltraGridLayout.RowLayoutStyle"/>
		/// property is set to <b>ColumnLayout</b> this object determines the groups's layout, origin, labels and connector attributes.
		/// When this object is modified the grid's layout is dynamically updated.</p>
		/// <p class="body">This member is specific to the row layout functionality. For more information see the <see cref="RowLayout_Functionality">Row Layout</see> topic.</p>
		/// </remarks>
		/// <seealso cref="IsVisibleInLayout"/>
		/// <seealso cref="UltraGridGroup.Hidden"/>
		/// <seealso cref="UltraGridGroup.HiddenWhenParentGroupCollapsed"/>
		/// <seealso cref="UltraGridGroup.HiddenResolved"/>
		/// <seealso cref="RowLayoutColumnInfo.LabelPosition"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginX"/>
		/// <seealso cref="RowLayoutColumnInfo.OriginY"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredCellSize"/>
		/// <seealso cref="RowLayoutColumnInfo.PreferredLabelSize"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanX"/>
		/// <seealso cref="RowLayoutColumnInfo.SpanY"/>
		/// <seealso cref="RowLayoutStyle"/>
		/// <seealso cref="UltraGridBand.RowLayoutStyle"/>
		/// <seealso cref="UltraGridLayout.RowLayout"/>
		/// <seealso cref="UltraGridOverride.RowLayout"/>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Serializable]
		public class GroupLayoutInfo : RowLayoutColumnInfo
		{
			internal GroupLayoutInfo( UltraGridGroup group ) : base( group )
			{
			}

            protected GroupLayoutInfo(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

			internal override RowLayoutColumnInfo Clone( )
			{
				UltraGridGroup.GroupLayoutInfo retVal = new GroupLayoutInfo( this.Group );

				retVal.InitializeFrom( this );

				return retVal;
			}

		}
		#endregion // GroupLayoutInfo

		#region GroupLayoutChildGroupsEnumerable
		private class GroupLayoutChildGroupsEnumerable : IEnumerable<UltraGridGroup>
		{
			UltraGridGroup parentGroup;

			public GroupLayoutChildGroupsEnumerable( UltraGridGroup parentGroup )
			{
				this.parentGroup = parentGroup;
			}

			IEnumerator<UltraGridGroup> IEnumerable<UltraGridGroup>.GetEnumerator()
			{
				if ( this.parentGroup.Band != null )
				{
					foreach ( HeaderBase header in this.parentGroup.Band.OrderedGroupHeaders )
					{
						UltraGridGroup headerGroup = header.Group;

						if ( headerGroup != null && headerGroup.RowLayoutGroupInfo.ParentGroup == this.parentGroup )
						{
							yield return headerGroup;
						}
					}
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				foreach ( UltraGridGroup column in this )
				{
					yield return column;
				}
			}
		}
		#endregion // GroupLayoutChildGroupsEnumerable

        #region GroupLayoutColumnsEnumerable
        private class GroupLayoutColumnsEnumerable : IEnumerable<UltraGridColumn>
		{
			UltraGridGroup parentGroup;

			public GroupLayoutColumnsEnumerable( UltraGridGroup parentGroup )
			{
				this.parentGroup = parentGroup;
			}

			IEnumerator<UltraGridColumn> IEnumerable<UltraGridColumn>.GetEnumerator()
			{
				if (this.parentGroup.Band != null)
				{
					foreach (HeaderBase header in this.parentGroup.Band.OrderedColumnHeaders)
					{
						UltraGridColumn column = header.Column;

						if ( column != null && column.RowLayoutColumnInfo.ParentGroup == this.parentGroup )
						{
							yield return column;
						}
					}
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				foreach ( UltraGridColumn column in this )
				{
					yield return column;
				}
			}
		}

		#endregion // GroupLayoutColumnsEnumerable

        #region CardLabelSize

        /// <summary>
        /// Returns the minimum size required to display a group's caption in card view.
        /// </summary>
        internal System.Drawing.Size CardLabelSize
        {
            get
            {
                this.VerifyCardLabelSizeCache();

                Size size = this.cachedCardLabelSize;

                size.Width += this.WidthOfHeaderAdornments;

                return size;
            }
        }

        #endregion // CardLabelSize
        #region VerifyCardLabelSizeCache

        /// <summary>
        /// Recalculates the cached card label size when it is out of date.
        /// </summary>
        private void VerifyCardLabelSizeCache()
        {
            this.band.ValidateGroupCardFontCache();

            // The cache is current only when the layout's header-height version matches the
            // version recorded here.
            bool cacheOK = (this.Layout != null) ? verifiedGroupHeaderHeightVersionNumber == this.Layout.GroupHeaderHeightVersionNumber : false;

            // The version is recorded right away, before it is known whether a recalculation
            // happens.
            verifiedGroupHeaderHeightVersionNumber = this.Layout.GroupHeaderHeightVersionNumber;

            bool wrapHeaderText = (this.Band != null) ? this.Band.WrapHeaderTextResolved : false;

            TextOrientationInfo orientationResolved = this.Header.TextOrientationResolved;

            // Any orientation other than horizontal counts as changed.
            bool orientationChanged = (orientationResolved != null) ? !object.Equals(orientationResolved, TextOrientationInfo.Horizontal) : false;

            //  The text orientation for the header cannot hold information about a new width
            //  so we need to include it, inorder to get correct height results.
            bool needsRecalc = orientationChanged || wrapHeaderText;

            if (!this.cachedCardLabelSize.IsEmpty && !needsRecalc)
                return;

            // Size-dependent text is recomputed only when the version moved.
            if (cacheOK && needsRecalc)
                return;

            if (this.Layout.Grid == null)
                return;

            AppearanceData appearanceData = new AppearanceData();
            this.Header.ResolveAppearance(ref appearanceData, AppearancePropFlags.FontData);

            string caption = this.Header.Caption;

            if (caption == null || caption.Length < 1)
                caption = "Wg";

            HeaderStyle headerStyle = this.Band.HeaderStyleResolved;

            // if wraptext is true, pass width into the calc size so the font height matches up with the actual width
            if (wrapHeaderText)
            {
                int width;

                if (this.Band.UseRowLayoutResolved)
                {
                    Rectangle bounds = this.RowLayoutGroupInfo.CachedItemRectHeader;
                    width = bounds.Width;
                    if (width <= 0)
                        width = this.Width;
                }
                else if (this.Band.CardView)
                {
                    width = this.Band.CardLabelWidthResolvedHelper(true);
                }
                else
                {
                    width = this.Width;

                    if (this.Band.RowSelectorHeaderStyleResolved == RowSelectorHeaderStyle.ExtendFirstColumn &&
                        width > 0)
                    {
                        width += this.Header.RowSelectorExtent;
                    }
                }

                // The wrap width is reduced by the adornments and by 6 pixels for the XP command
                // style or 2 pixels otherwise. It gains 1 pixel when borders merge and the header
                // is not first. For example, 100 - 20 - 2 + 1 = 79.
                if (width > 0)
                {
                    // first subtract the indicator widths for drop down and filter icons
                    width -= this.WidthOfHeaderAdornments;

                    // subtract a couple of pixels from the width so that fonts that are 1 pixel off still display
                    if (headerStyle == HeaderStyle.WindowsXPCommand)
                        width -= 6;
                    else
                        width -= 2;

                    //  If we can merge the borders, then this header is not really wrapping at width,
                    //  but rather (width + 1), therefore we need to account for that at this point
                    //  in order to pass the correct value to the CalculateFontSize method
                    //  
                    if (this.Layout.CanMergeAdjacentBorders(this.Band.BorderStyleHeaderResolved) &&
                        !this.Header.FirstItem)
                        width++;
                }

                // If the width goes to zero or below after the deductions, the text is measured
                // unwrapped.
                if (width > 0)
                {
                    this.cachedCardLabelSize = this.Layout.CalculateFontSize(ref appearanceData, caption, width,
                            this.Header.TextOrientationResolved);
                }
                else
                {
					this.cachedCardLabelSize = this.Layout.CalculateFontSize(ref appearanceData, caption,
							this.Header.TextOrientationResolved);
				}

                if (!cacheOK && this.Layout != null)
                    verifiedGroupHeaderHeightVersionNumber = this.Layout.GroupHeaderHeightVersionNumber;
            }
            else
            {
                this.cachedCardLabelSize = this.Layout.CalculateFontSize( ref appearanceData, caption,
                        this.Header.TextOrientationResolved );
            }

            // The extra pixels cover the XP command style, both header borders and a sort
            // indicator, which is always reserved.
            if (headerStyle == HeaderStyle.WindowsXPCommand)
                this.cachedCardLabelSize.Width += 7;

            this.cachedCardLabelSize.Height += (2 * this.Band.HeaderBorderThickness);

            // sort indicator space, we will always make room for it.
            this.cachedCardLabelSize.Width += this.Layout.SORT_INDICATOR_ELEMENT_WIDTH;

            // Make necessary adjustment in touch mode.
            // 
            this.cachedCardLabelSize = this.band.AdjustForTouchMode( this.cachedCardLabelSize );

            //  Since we're changing the height of the header rows, we need to dirty cached row layouts,
            //  as the row height determines where the row boundaries are
            if (cachedCardLabelSize_Prev.Height != cachedCardLabelSize.Height && this.Layout != null)
            {
                if (wrapHeaderText)
                    this.Band.DirtyRowLayoutCachedInfo();

                this.Layout.DirtyGridElement(true);
            }

            cachedCardLabelSize_Prev = cachedCardLabelSize;
        }

        
        #region WidthOfHeaderAdornments

        private int WidthOfHeaderAdornments
        {
            get
            {
                int widthOfAdornments = 0;
                HeaderBase header = this.Header;

                if (null != header)
                {
                    if (header.AllowSwapping)
                        widthOfAdornments += this.band.SwapDropDownButtonWidth;

                    if (header.HasFilterIcons)
                        widthOfAdornments += this.band.FilterDropdownButtonWidth;

                    if (header.AllowRowSummaries)
                        widthOfAdornments += this.band.RowSummariesButtonWidth;

					if (Band.UseFixedHeaders && FixedHeaderIndicator.None != header.FixedHeaderIndicatorResolved )
						widthOfAdornments +=  this.FixedHeaderIndicatorWidth;
                }

                return widthOfAdornments;
            }
        }
        #endregion // WidthOfHeaderAdornments

        #endregion // VerifyCardLabelSizeCache
        #region Layout
        internal UltraGridLayout Layout
        {
            get
            {
                if (this.band == null)
                    return null;

                return this.band.Layout;
            }
        }

        #endregion // Layout
        #region ClearFontCache

        internal void ClearFontCache()
        {
            this.ClearFontCache(true);
        }

        internal void ClearFontCache( bool dirtyColMetrics )
		{			
			this.cachedCardLabelSize = Size.Empty;
            // Decrementing the recorded version forces a mismatch, so the next card label check
            // remeasures.
            verifiedGroupHeaderHeightVersionNumber--;

			if(dirtyColMetrics && band != null && band.Layout != null && band.Layout.ColScrollRegions != null)
			{
                band.Layout.DirtyGridElement(true);
				band.Layout.ColScrollRegions.DirtyMetrics();
			}
		}
		#endregion // ClearFontCache
        #region FixedHeaderIndicatorWidth
        internal int FixedHeaderIndicatorWidth
        {
            get
            {
                UltraGridLayout layout = this.Layout;
                // 11 is the fallback indicator width when no layout is attached.
                return null != layout ? layout.FixedHeaderIndicatorWidth : 11;
            }
        }
        #endregion // FixedHeaderIndicatorWidth

		#region GroupHeaderCollapsing
			
			#region AllowGroupCollapsing

		/// <summary>
		/// Determines if a group can be collapsed/expanded at a per-group level.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If this is set to Default, the value from <see cref="UltraGridBand"/> or <see cref="UltraGridLayout"/> is used. Otherwise, this setting always overrides the settings on the override or the layout object.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridGroup_P_AllowGroupCollapsing")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DefaultableBoolean AllowGroupCollapsing
		{
			get
			{
				return this.allowGroupCollapsing;
			}
			set
			{
				if (value != this.allowGroupCollapsing)
				{
					// Undefined enum values are rejected before assignment, so the stored value is
					// always a defined member.
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new System.ComponentModel.InvalidEnumArgumentException("AllowGroupCollapsing", (int)value, typeof(DefaultableBoolean));

					this.allowGroupCollapsing = value;

					this.NotifyPropChange( PropertyIds.AllowGroupCollapsing );
				}
			}
		}

		/// <summary>
		/// Returns true if the property AllowGroupCollapsing contains a value other than the default value
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeAllowGroupCollapsing()
		{
			return (DefaultableBoolean.Default != this.allowGroupCollapsing);
		}

		/// <summary>
		/// Resets the <see cref="UltraGridGroup.AllowGroupCollapsing"/> property to its default state.
		/// </summary>
		public void ResetAllowGroupCollapsing()
		{
			this.AllowGroupCollapsing = DefaultableBoolean.Default;
		}
			#endregion // AllowGroupCollapsing

			#region AllowGroupCollapsingResolved

		internal bool AllowGroupCollapsingResolved
		{
			get 
			{
				DefaultableBoolean setting  = this.AllowGroupCollapsing;

				// An explicit group setting wins, then the band override, then the layout
				// override. With none of these, collapsing is off.
				if(DefaultableBoolean.Default != setting)
					return (DefaultableBoolean.True == setting) ? true : false;

				UltraGridBand band = this.Band;

				if(null != band)
				{
					if ( band.HasOverride )
					{
						setting = band.Override.AllowGroupCollapsing;

						if(DefaultableBoolean.Default != setting)
							return (DefaultableBoolean.True == setting) ? true : false;
					}

					UltraGridLayout layout = band.Layout;
					if (null != layout && layout.HasOverride)
					{
						setting = layout.Override.AllowGroupCollapsing;
						if(DefaultableBoolean.Default != setting)
							return (DefaultableBoolean.True == setting) ? true : false;
					}
				}

				return false;

			}
		}
			#endregion // AllowGroupCollapsingResolved

			#region Expanded

		/// <summary>
		/// Determines whether the group is expanded.
		/// </summary>
		public bool Expanded
		{
			get
			{
				return this.expanded;
			}
			set
			{
				// With no UltraGrid attached, the state changes without any before or after
				// events.
				UltraGrid grid = this.GetGrid() as UltraGrid;

				if (this.expanded != value)
				{
					if (grid != null)
					{
						CancelableGroupEventArgs e = new CancelableGroupEventArgs(this);

						if (value)
							grid.FireEvent(GridEventIds.BeforeGroupExpanded, e);
						else
							grid.FireEvent(GridEventIds.BeforeGroupCollapsed, e);

						// A cancelled before event leaves the state, the width flag and the
						// notifications untouched.
						if (e.Cancel == true)
							return;
					}

					this.expanded = value;

					//  Force recalculation of width on column chooser.
					this.groupWidthNeedsAdjusting = true;

					this.NotifyPropChange(PropertyIds.GroupExpanded);

					if (grid != null)
					{
						GroupEventArgs e = new GroupEventArgs(this);

						if (value)
							grid.FireEvent(GridEventIds.AfterGroupExpanded, e);
						else
							grid.FireEvent(GridEventIds.AfterGroupCollapsed, e);
					}
				}
			}
		}

		/// <summary>
		/// Returns true if the Expanded property is non-default.
		/// </summary>
		protected bool ShouldSerializeExpanded()
		{
			// Only the collapsed state is persisted, because expanded is the default.
			return (this.expanded == false);
		}

		/// <summary>
		/// Resets the <see cref="UltraGridGroup.Expanded"/> property to its default state.
		/// </summary>
		public void ResetExpanded()
		{
			this.Expanded = true;
		}

			#endregion // Expanded

		#region GetGrid

		private UltraGridBase GetGrid()
		{
			if ( this.band == null )
				return null;

			UltraGridLayout layout = this.band.Layout;

			if ( layout == null )
				return null;

			return layout.Grid;
		}

		#endregion // GetGrid

			#region HiddenWhenParentGroupCollapsed

		/// <summary>
		/// Determines whether when a parent group header is collapsed, the group header and the columns are hidden.
		/// </summary>
		[LocalizedDescription("LD_UltraGridGroup_P_HiddenWhenParentGroupCollapsed")]
		[LocalizedCategory("LC_Display")]
		public bool HiddenWhenParentGroupCollapsed
		{
			get
			{
				return this.hiddenWhenParentGroupCollapsed;
			}
			set
			{
				if (value != this.hiddenWhenParentGroupCollapsed)
				{
					this.hiddenWhenParentGroupCollapsed = value;

                    if ( null != this.Band )
                        this.Band.BumpFixedHeadersVerifyVersion( );

					this.NotifyPropChange(PropertyIds.HiddenWhenParentGroupCollapsed);
				}
			}
		}

		/// <summary>
		/// Returns true if the HiddenWhenParentGroupCollapsed property is non-default.
		/// </summary>
		protected internal bool ShouldSerializeHiddenWhenParentGroupCollapsed()
		{
			// Only false is persisted, because true is the default.
			return this.hiddenWhenParentGroupCollapsed == false;
		}

		/// <summary>
		/// Resets the <see cref="UltraGridGroup.HiddenWhenParentGroupCollapsed"/> property to its default state.
		/// </summary>
		public void ResetHiddenWhenParentGroupCollapsed()
		{
			this.HiddenWhenParentGroupCollapsed = true;
		}
			#endregion //HiddenWhenParentGroupCollapsed

		#endregion //GroupHeaderCollapsing

        #region UltraGridGroupTypeConverter

        /// <summary>
        /// A type converter that converts one object type to another. Used internally by the framework.
        /// </summary>
        public sealed class UltraGridGroupTypeConverter : ExpandableObjectConverter
        {
    		/// <summary>
    		/// Determines if a conversion is possible based on the specified source and destination types.
    		/// </summary>
            public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
            {
                if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
                {
                    return true;
                }	
                
                return base.CanConvertTo( context, destinationType );
            }
    									

    		/// <summary>
    		/// Converts one object type to another.
    		/// </summary>
            public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
            {
                if ( destinationType == null )
                {
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_20") );
                }

                if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) && value is UltraGridGroup )
                {
                    UltraGridGroup group = (UltraGridGroup)value;
                    string key = group.Key;
                    
					ConstructorInfo CtorInfo;

                    // A keyed group is described by its key and id through the (string, int)
                    // constructor. An unkeyed group uses the id-only constructor. The remaining
                    // properties are applied after construction.
                    if ( key != null && key.Length > 0 )
					{
                        // Describe the group with the (string, int) ctor; all other properties
                        // are still applied via ISupportInitialize

						CtorInfo = typeof( UltraGridGroup ).GetConstructor( new Type [] { typeof(string) , typeof(int)} );
					}
					else
					{
						// without a key the group is described by its id only
						CtorInfo = typeof( UltraGridGroup ).GetConstructor( new Type [] { typeof( int ) } );
					}
					
					if ( CtorInfo != null )
					{
						if ( key != null && key.Length > 0 )
						{
							// The false argument marks the description as incomplete, so the
							// designer still writes the remaining properties.
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( CtorInfo, new object[] { key , group.InternalID }, false);
						}
						else
						{
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( CtorInfo, new object [] { group.InternalID}, false);
						}
					}
                }

                return base.ConvertTo( context, culture, value, destinationType );
            }
        }

        #endregion // UltraGridGroupTypeConverter

    }
}
