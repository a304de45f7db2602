#region Using directives
namespace Infragistics.Win.UltraWinGrid {
	using System;
	using System.Security.Permissions;
    using System.ComponentModel;
	using System.Runtime.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win;
    using Infragistics.Win.UltraWinScrollBar;
	#endregion //Using directives

	/// <summary>
	/// Abstract base class for UltraGridColumn and UltraGridGroup. This base class supports properties and methods through which
	/// common gridding functionality, not specific to UltraGridColumn and UltraGridGroup, is defined.
	/// </summary>
	[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
	[System.Security.Permissions.StrongNameIdentityPermission( SecurityAction.InheritanceDemand,
		PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1" )]
	public abstract class HeaderBase :
    GridItemBase,
    IValueListOwner,
	Infragistics.Win.Layout.ILayoutItem,
	Infragistics.Win.Layout.IGridBagConstraint,
	Infragistics.Win.Layout.ILayoutChildItem,
	IProvideRowLayoutColumnInfo
    {

		/// <summary>
		/// indirectly holds onto index within the collection of this item.
		/// To get actual index, call the GetOrigin() method.
		/// </summary>
		private int		origin;

		//this flag is set in the header collection and indicates if
		//this is the first visible item in the collection
		private bool    firstItem;

		//this flag is set in the header collection and indicates if
		//this is the last visible item in the collection
		private bool    lastItem;
		
		private string  caption;

		// Whether the header is selected; the column header sets it directly when its column is selected
		internal bool    selectedValue;

		internal AppearanceHolder appearanceHolder;

		private ColScrollRegion exclusiveColScrollRegion;

		//this is the position where the item is visible within it's band.
		protected int	visiblePos;
		
		internal DefaultableBoolean proportionalResizeOverride;

		private bool					isHeaderFixed = false;
		private FixedHeaderIndicator	fixedHeaderIndicator;

		private string toolTipText;

		private TextOrientationInfo textOrientation;
		private DefaultableBoolean fixOnRight = DefaultableBoolean.Default;

		private AllowHeaderEditing	allowEditing;

		// These members are used for caching the editor used for editing.
		//
		private bool isInEditMode;
		private bool isExitingEditMode;
		private EmbeddableEditorBase lastHookedEditor;
		private bool editValueChanged;
		private bool inCommitEditValue;

		private EmbeddableEditorBase editor;

		private int verifiedCachedEditorVersion = -1;

		private EmbeddableEditorBase lastEmbeddableEditor;

		internal abstract bool Hidden
			{
			get;
			}

        internal abstract bool IsValidDropArea(DropLocationInfo dropLocationInfo, Point point);

        internal abstract string DefaultHeaderCaption { get; }
       
        internal abstract int Extent { get; }

        /// <summary>
        /// Returns the height of the header.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract int Height { get; }
        internal abstract int GetActualWidth(bool ignoreDraggingWidth);
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract System.Drawing.Size SizeResolved { get; }
        internal abstract TextOrientationInfo DefaultTextOrientation { get; }

		private bool enabled = true;


		/// <summary>
		/// Constructor.
		/// </summary>
		internal HeaderBase()
		{
        }

		/// <summary>
		/// Indicates if the object can receive selection.  Always <b>false</b> for bands.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsTabStop
		{
			get { return false; }
		}

		#region Serialization

		/// <summary>
		/// Determines whether any of the header's properties contain a non-default value.
		/// </summary>
		/// <returns>Returns true if any of the properties contain a non-default value; otherwise false.</returns>
		protected internal virtual bool ShouldSerialize()
		{
			// True when any single property differs from its default; the order only decides which
			// check ends it.
			if ( this.ShouldSerializeAppearance() )
				return true;

			if ( this.ShouldSerializeTag() )
				return true;

			if ( this.ShouldSerializeCaption() )
				return true;

			if ( this.ShouldSerializeEnabled() )
				return true;

			if ( this.ShouldSerializeVisiblePosition() )
				return true;

			if ( this.ShouldSerializeExclusiveColScrollRegion() )
				return true;

            if (this.ShouldSerializeFixed())
                return true;
            
            if (this.ShouldSerializeFixedHeaderIndicator())
                return true;

			if (this.ShouldSerializeToolTipText())
				return true;

			if (this.ShouldSerializeTextOrientation())
				return true;

			if ( this.ShouldSerializeFixOnRight() )
				return true;

			if ( this.ShouldSerializeAllowEditing() )
				return true;

			return false;
		}

		/// <summary>
		/// Restores all property values to their defaults.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetAppearance();
			this.ResetCaption();
			this.ResetEnabled();
			this.ResetExclusiveColScrollRegion();

            this.ResetFixed();
            this.ResetFixedHeaderIndicator();

			this.ResetToolTipText();

			this.ResetTextOrientation();

			this.ResetFixOnRight();

			this.ResetAllowEditing();
		}

		/// <summary>
		/// Flag indicating if this is the first item.
		/// </summary>
        internal virtual bool FirstItem
        {
            get { return this.firstItem; }
            set { this.firstItem = value; }
        }

		/// <summary>
		/// Initializes this header from the specified header
		/// </summary>
		/// <param name="source">The header to copy property settings from</param>
		/// <param name="propertyCategories">Indicates which categories of properties should be copied.</param>
		internal virtual void InitializeFrom( HeaderBase source, PropertyCategories propertyCategories )
		{
			// Header settings are copied only with the Bands category. Groups also need
			// ColumnLayout, since both flags must be set.
			bool boolPropertyCategories = ( propertyCategories & PropertyCategories.Bands ) != 0;

			if ( boolPropertyCategories && this.IsGroup )
				boolPropertyCategories = ( PropertyCategories.ColumnLayout | PropertyCategories.Bands ) == 
					( propertyCategories & ( PropertyCategories.ColumnLayout | PropertyCategories.Bands ) );

			if ( !boolPropertyCategories )
				return;

			this.enabled = source.enabled;

			// Reading Appearance creates the holder before it is initialized. A target with its
			// own appearance is reset when the source has none.
			if ( source.appearanceHolder != null && source.appearanceHolder.HasAppearance )
			{
				// Cause the appearance holder to get created.
				AppearanceBase appearance = this.Appearance;
				this.appearanceHolder.InitializeFrom( source.appearanceHolder );
			}
			else if ( this.appearanceHolder != null && this.appearanceHolder.HasAppearance )
				this.appearanceHolder.Reset( );

			this.Caption = source.caption;

			// Get the cloned col scroll region from the source header.
			//
			if ( source.exclusiveColScrollRegion != null && this.Band.Layout.ColScrollRegions != null )
			{
				// Regions belong to a layout, so the source's region is mapped by index into this
				// layout. An out-of-range index keeps the current region.
				int index = source.exclusiveColScrollRegion.Index;

				if ( index >= 0 && index < this.Band.Layout.ColScrollRegions.Count )
					this.exclusiveColScrollRegion = this.Band.Layout.ColScrollRegions[ index ];
			}

			this.visiblePos = source.visiblePos;

			// Tag is copied only when the source would serialize it, so an unset source tag leaves
			// this header's tag alone.
			if (source.ShouldSerializeTag())
				this.tagValue = source.Tag;

            this.isHeaderFixed = source.isHeaderFixed;
            this.fixedHeaderIndicator = source.fixedHeaderIndicator;

			this.toolTipText = source.toolTipText;

			this.textOrientation = source.textOrientation;
			this.fixOnRight = source.fixOnRight;

			this.allowEditing = source.allowEditing;

			// The editor is shared by reference with the source header.
			this.editor = source.editor;
		}

		/// <summary>
		/// Flag indicating if this is the last item.
		/// </summary>
        internal virtual bool LastItem
        {
            get { return this.lastItem; }
            set { this.lastItem = value; }
        }
		#endregion Serialization

		#region Public Properties/Methods

			#region Column

		/// <summary>
		/// Returns the associated UltraGridColumn (or null if none). Always null for UltraGridGroup. 
		/// </summary>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridColumn Column
		{
			get { return this.GetColumn(); }
		}

			#endregion Column

			#region Group

		/// <summary>
		/// Returns the associated UltraGridGroup (or null if none). Always null for UltraGridColumn.
		/// </summary>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual UltraGridGroup Group { get { return null; } }

			#endregion Group

		internal virtual void InitSynchronization()
		{
		}

		/// <summary>
		/// Caption
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the Caption property to get or set the text that will be displayed when the item is displayed by the UI element.</p>
		/// </remarks>
		[LocalizedDescription( "LD_HeaderBase_P_Caption" )]
		[LocalizedCategory("LC_Appearance")]
		[Localizable(true)]
		[Editor( typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor) )]
		public string Caption
		{
			get 
			{
				// A null field means the caption follows DefaultHeaderCaption; the getter never
				// returns the stored null.
				if ( this.caption == null )
				{
					return DefaultHeaderCaption;
				}

				return this.caption; 
			}

			set
			{
				if ( this.caption != value )
				{
					this.caption = value;

					this.NotifyPropChange( PropertyIds.Caption );					
				}
			}
		}

        /// <summary>
		/// Indicates if this item has changed from it's default
		/// </summary>
		/// <returns>True if the item has changed from it's default.</returns>
		protected virtual bool ShouldSerializeCaption()       
		{
			if ( this.caption == null )
				return false;

			// An explicit caption equal to the default is not serialized. After reload it becomes
			// null again and follows later default changes.
			return this.caption != this.DefaultHeaderCaption;
		}

		/// <summary>
		/// Resets the caption to it's default.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Resetting the caption will clear any value set through the property setter.</p>
		/// </remarks>
		public void ResetCaption()                     
		{
			// Setting null restores tracking of the default. If the default changes later, the
			// caption changes with it.
			this.Caption = null;
		}

		/// <summary>
		/// Returns the object's hierarchy ie. the orders of things in relationship to the object's parent collection.
		/// </summary>
		internal int Origin
		{
			get{ return this.origin; }
		}

		/// <summary>
		/// Sets the origin.
		/// </summary>
		/// <param name="origin">The new origin</param>
		internal virtual void SetOrigin( int origin )
		{
			// The value stored here is used as a pixel offset by OverallOrigin and
			// GetOnScreenOrigin, so callers must pass the header's pixel position within the band.
			this.origin = origin;
		}

        /// <summary>
        /// Returns true of the GridItem can receive selection
        /// </summary>
        protected internal override bool Selectable
        {
            get
            {
                // No strategy or SelectionStrategyNone means headers can never be selected.
                ISelectionStrategy strategy = this.SelectionStrategyDefault;
                if (strategy == null || strategy is SelectionStrategyNone)
                    return false;

				// Headers in drop-down grids are never selectable.
				UltraGridBase grid = this.Band.Layout.Grid;
				if (grid != null && grid is UltraDropDownBase)
                    return false;

                //disabled items cannot be selected...
                if (this.IsDisabled)
                    return false;

                return base.Selectable;
            }
        }

		#region Selection

		/// <summary>
		/// Gets or sets a value determining whether the GridItem is selected.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Selected
		{
			get
			{
				return this.selectedValue;
			}

			set
			{
				if (this.selectedValue != value)
				{
					// In an UltraGrid the change goes through the grid's selection, so a column
					// header follows the column strategy's single-select rule.
					UltraGrid grid = this.Band.Layout.Grid as UltraGrid;
					if (grid != null)
					{
						bool singleSelect = true;
						if (this is ColumnHeader)
						{
							SelectionStrategyBase strategy = ((ISelectionStrategyProvider)this.Band).SelectionStrategyColumn;
							if (strategy != null)
								singleSelect = strategy.IsSingleSelect;
						}

						grid.InternalSelectItem(this, singleSelect, value);
					}
					else
					{
						// Outside an UltraGrid, e.g. in a drop-down, the flag is just stored and a
						// notification raised.
						this.selectedValue = value;
						this.NotifyPropChange(PropertyIds.Selected);
					}
				}
			}
		}

		internal void SetSelectedFlag(bool selected)
		{
			// Sets the flag with no notification and no selection rules, for callers that manage
			// selection themselves.
			this.selectedValue = selected;
		}

		#endregion Selection

		#region Appearance

		// Added to handle initialization of appearances.
		//
		internal void InitAppearanceHolder()
		{
			// Attaches the holder to the layout's appearance collection, which named appearances
			// need. No-op until both band and holder exist.
			if (this.Band != null &&
				this.appearanceHolder != null)
			{
				this.appearanceHolder.Collection = this.Band.Layout.Appearances;
			}
		}

		/// <summary>
		/// Returns or sets an AppearanceBase containing the display properties for the object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Appearance property returns an AppearanceBase object which is responsible for determining the visual characteristics for the object.</p>
		/// <p class="body">When an object is initialized, the appearance property has no value. If appearance properties are queried before being set explicitly, the appearance object will inherit properties, with the exception of the TextHAlign and TextVAlign properties, from its immediate parent object. For example, an unset appearance for a column will inherit from the column's band and, if the band's appearance is unset, further up the chain to the grid. TextHAlign and TextVAlign are inherited from the associated column or can be set through the CellDisplayStyle or HeaderDisplayStyle properties.</p>
		/// <p class="body">The Appearance object can be set through code at run-time by setting it equal to the Appearance of another object, or by setting its own properties individually. Note that when you set it equal to the appearance of another object, you are just copying that appearance's values; you are not assigning a reference. The properties of the Appearance object are indexed, so you can programmatically modify them using a string value to specify a particular property. Note also that, if you iterate through the object's properties, only those that have been set by you at design-time or run-time are returned.</p>
		/// <p class="body">The AfterHeaderLayout event for the grid and layout provide a useful mechanism that can be used to respond to changes in the object. By intercepting this event, the application can access the UIElements collection as well as the RowsCollection thereby providing programmatic access to all settings that control an object's user interface.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged +=
						new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The appearance holder's appearance collection needs to be set so it 
				// can be used when an appearance supports Named Elements. This creates 
				// a cross-reference between the appearance and the collection.
				if (this.Band != null && this.Band.Layout != null)
					this.appearanceHolder.Collection = this.Band.Layout.Appearances;

				// The layout's appearance collection is reassigned on each read, so the holder
				// follows the band if it moves to another layout.
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// If the appearance doesn't actually change, no need to do anything. 
				// Skipping the logic that follows prevents events from firing, etc.
				//
				if (this.appearanceHolder != null			// appearance has not been created
					&& this.appearanceHolder.HasAppearance	// appearance has been created
					&& this.appearanceHolder.Appearance == value) // new appearance is same as the current one
					return;

				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged +=
						new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The appearance holder's appearance collection needs to be set so it 
				// can be used when an appearance supports Named Elements. This creates 
				// a cross-reference between the appearance and the collection.
				if (this.Band != null && this.Band.Layout != null)
					this.appearanceHolder.Collection = this.Band.Layout.Appearances;

				this.appearanceHolder.Appearance = value;

				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Determines whether the current instance has any non-default appearance settings.
		/// </summary>
		/// <value>Returns true if the current instance has any non-default appearance settings or false otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get 
			{ 
				if ( this.appearanceHolder != null )
				{
					return this.appearanceHolder.HasAppearance;
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates if the appearance has changed from it's default.
		/// </summary>
		/// <remarks>
		/// <p class="body">Since no instance of the appearance object exists until the Appearance property is referenced in code, this method can be used to determine if one has been created, or if any properties have been set on the current instance, without actually creating an instance of the object (which would defeat its purpose). It returns True if changes have been made to the object; False if no changes have been made.</p>
		/// </remarks>
		protected bool ShouldSerializeAppearance()       
		{
			// Uses HasAppearance, so no appearance object is created just to answer.
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Restores the appearance to its default state by releasing the instance of the appearance object (if one exists).
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this method to clear the properties that have been set for the appearance object, and release that instance. In typical applications, there is no need to call the release method. It is used by the UltraGrid's property browser (RAD control) to restore the appearance property to its original default settings.</p>
		/// </remarks>
		public void ResetAppearance()   
		{
			if ( this.HasAppearance )
			{
				// Notifies only when an appearance exists; resetting an untouched header is
				// silent.
				this.appearanceHolder.Reset();

				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion Appearance

			#region Enabled

		/// <summary>
		/// Indicate if the item's disabled (it must also be visible!).
		/// </summary>
		/// <value>True if the item is disabled.</value>
		internal override bool IsDisabled
		{
			get { return !this.enabled; }
		}

        /// <summary>
		/// Determines whether the GridItem behaves as if it is disabled. 
		/// (Always True for UltraGridBand - see UltraGridColumn.Enabled and UltraGridGroup.Enabled for behavior of those).
		/// </summary>
		/// <value>True if the item is enabled.</value>
		[LocalizedDescription("LD_HeaderBase_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get { return this.enabled; }

			set
			{
				if ( this.enabled != value )
				{
					this.enabled = value;

					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

        /// <summary>
		/// Indicates if the object has been modified from it's default.
		/// </summary>
		protected bool ShouldSerializeEnabled()       
		{
			return !this.enabled;
		}

		/// <summary>
		/// Resets the Enabled property to its default value.
		/// </summary>
		public void ResetEnabled()       
		{
			this.Enabled = true;
		}

			#endregion Enabled

			#region GetRelatedVisibleCol methods

		/// <summary>
		/// Returns the UltraGridColumn in the associated band with the minimum origin (GetOrigin returns smallest number) that is visible (Hidden = false). Returns null if no such column exists. 
		/// </summary>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		internal virtual UltraGridColumn GetFirstVisibleCol ( bool includeNonActivateable )
		{
			return null;
		}

		/// <summary>
		/// Returns the UltraGridColumn in the associated band with the next visible origin - NULL if there is no next.
		/// </summary>
		/// <param name="column">The column to get the next visible column for.</param>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		internal virtual UltraGridColumn GetNextVisibleCol( UltraGridColumn column, bool includeNonActivateable )
		{
			return null;
		}

		/// <summary>
		/// Returns the UltraGridColumn in the associated band with the previous visible origin - NULL if there is no prev.
		/// </summary>
		/// <param name="column">The column to get the previous visible column for.</param>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		internal virtual UltraGridColumn GetPrevVisibleCol( UltraGridColumn column, bool includeNonActivateable )
		{
			return null;
		}

		/// <summary>
		/// Returns the UltraGridColumn in the associated band with the maximum origin (GetOrigin returns largest number) that is visible (Hidden = false). Returns null if no such column exists.
		/// </summary>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		internal virtual UltraGridColumn GetLastVisibleCol( bool includeNonActivateable )
		{
			return null;
		}

		/// <summary>
		/// Gets the column above the passed in column
		/// </summary>
		/// <param name="column">The column</param>
		/// <param name="topMost">Flag indicating that the topmost item should be returned if there is no column above the passed in one.</param>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		/// <returns>The column above the passed in one</returns>
		/// <remarks>
		/// <p class="body">The passed in <b>column</b> must be in the band associated with this header. If it's not in this instance's band, then null is returned.</p>
		/// </remarks>
		internal virtual UltraGridColumn GetVisibleColAbove( UltraGridColumn column, bool topMost, bool includeNonActivateable )
		{
			return null;
		}
		
		/// <summary>
		/// Gets the column below the passed in column
		/// </summary>
		/// <param name="column">The column</param>
		/// <param name="bottomMost">Flag indicating that the bottom most item should be returned if there is no column below the passed in one.</param>
		/// <param name="includeNonActivateable">True to include columns even when Column.CellActivation is set to <b>NoActivation</b>.</param>
		/// <returns>The column below the passed in one</returns>
		/// <remarks>
		/// <p class="body">The passed in <b>column</b> must be in the band associated with this header. If it's not in this instance's band, then null is returned.</p>
		/// </remarks>
		internal virtual UltraGridColumn GetVisibleColBelow( UltraGridColumn column, bool bottomMost, bool includeNonActivateable )
		{
			return null;
		}

			#endregion GetRelatedVisibleCol methods

			#region GetUIElement methods

        /// <summary>
        /// returns true if this object represents a group
        /// </summary>
        internal virtual bool IsGroup { get { return false; } }

        virtual internal void AdjustForCellLevel(ref System.Drawing.Rectangle rect, UltraGridRow row)
        {
        }

        virtual internal bool AdjustForCellPicture(
            ref System.Drawing.Rectangle rect,
            ref System.Drawing.Rectangle rcPicture,
            ref AppearanceData resolvedCellAppearance )
        {
            return false;
        }

			#endregion GetUIElement methods

            #region Pinned Headers implementation

        /// <summary>
        /// Returns the specificially assigned or derived exclusive ColScrollRegion
        /// </summary>
        internal ColScrollRegion ExclusiveColScrollRegionResolved
        {
            get
            {
                // Columns in a group ignore their own exclusive region and use the group header's.
                ColScrollRegion exclusiveColScrollRegion = this.ExclusiveColScrollRegion;

                // if this is a column header, use the region of its group
                ColumnHeader columnHeader = this as ColumnHeader;
                if (columnHeader != null)
                {
                    UltraGridColumn column = columnHeader.Column;
                    if (column.GroupResolved != null)
                        exclusiveColScrollRegion = column.GroupResolved.Header.ExclusiveColScrollRegion;
                }

                return exclusiveColScrollRegion;
            }
        }

        /// <summary>
        /// Returns or sets the exclusive scroll region that contains the header.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this value is not null then the header will always be visible and will always occupy the space at the associated collection at the far left of the grid. You could use this setting to implement you own custom column pinning feature.</p>
        /// <p class="note"><b>Note: </b>setting this value to non-null will cause the sibling columns in the split bar area to require their own collection so heterogenous rows are not allowed.</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColScrollRegion ExclusiveColScrollRegion
        {
            get 
			{
				UltraGridBand band = this.Band;

				// Card view, auto-fit and row layout disable exclusive regions. The getter returns
				// null then, but the stored field is kept and comes back when the mode ends.
				if (null != band  && (band.CardView || band.Layout.AutoFitAllColumns || band.UseRowLayoutResolved))
					{
					return null;
					}

				if ( exclusiveColScrollRegion != null )
					{

					// A region disposed elsewhere is dropped on the next read. The fixed-header
					// version is bumped so layouts built with it are recalculated.
					if ( this.exclusiveColScrollRegion.Disposed == true )
						{
						this.exclusiveColScrollRegion = null;

						// Bump the verify version to ensure fixed stuff gets 
						// updated
						if ( band != null )
							band.BumpFixedHeadersVerifyVersion(true);
						}
					}

                return exclusiveColScrollRegion;

            }

            set
            {
				if ( this.exclusiveColScrollRegion != value )
				{
					// Only regions of this header's own layout are accepted.
					if ( value != null && this.Band != null && value.Layout != this.Band.Layout )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_160") );

					this.exclusiveColScrollRegion = value;

					// Bump the verify version to ensure fixed stuff gets 
					// updated
					//
					if ( this.Band != null )					
						this.Band.BumpFixedHeadersVerifyVersion(true);
                

					this.NotifyPropChange( PropertyIds.ExclusiveColScrollRegion );
				}
			}
        }

        /// <summary>
        /// Indicates if the value has changed from it's default.
        /// </summary>
        protected bool ShouldSerializeExclusiveColScrollRegion()
        {
            // Uses the field, not the property. A region hidden by card view or row layout is
            // still serialized.
            return this.exclusiveColScrollRegion != null;
        }

        /// <summary>
        /// Resets the value to its original default state.
        /// </summary>
        public void ResetExclusiveColScrollRegion()
        {
            this.ExclusiveColScrollRegion = null;
        }

			#endregion Pinned Headers implementation

		/// <summary>
		/// Returns the width of the item
		/// </summary>
		internal int GetActualWidth()
		{
			return this.GetActualWidth( false );
		}


			#region VisiblePosition


        internal int SerializedVisiblePosition
        {
            get
            {
                // Reading this replaces a negative position with DefaultVisiblePosition and stores
                // it.
                if (this.visiblePos < 0)
                    this.visiblePos = this.DefaultVisiblePosition;

                return this.visiblePos;
            }
        }

        internal virtual int DefaultVisiblePosition
        {
            get { return 0; }
        }


		/// <summary>
		/// Returns or sets the position of the item within it's band as it appears on the screen. A value of -1 indicates the position is not currently visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">One fo the ways to access a column (or group) is by its visible position. Since the order in which the column appears can be changed by the user by drag and drop, the visible position can be useful in determining the zero based position of the column on the screen as it appears to the user. When the column is hidden at run-time its visible position will change to reflect this. In addition, if the user drags the header of the column from one position to another, the visible position will change to reflect the position that it is dropped into.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_VisiblePosition")]
		[LocalizedCategory("LC_Appearance")]
		[MergableProperty(false)]
		public virtual int VisiblePosition
		{
			get
			{
				return this.visiblePos;
			}

			set
			{
				if ( this.visiblePos != value )
				{
					this.visiblePos = value;

					this.NotifyPropChange( PropertyIds.VisiblePosition );
				}
			}
		}
	

        /// <summary>
		/// Indicates if the value has changed from its default.
		/// </summary>
		protected virtual bool ShouldSerializeVisiblePosition()       
		{
			int defval = this.DefaultVisiblePosition;
			// With a negative default any non-negative position counts as set; otherwise only
			// positions that differ from the default do.
			if (defval < 0)
                return (this.SerializedVisiblePosition >= 0);

			return this.VisiblePosition != defval;
		}

		/// <summary>
		/// Resets the header's visible position to the default.
		/// </summary>
		internal void InternalResetVisiblePos()
		{
			// -1 marks the position as unassigned. The next read of SerializedVisiblePosition
			// swaps in the default.
			this.visiblePos = -1;
		}

			#endregion VisiblePosition

		#endregion Public Properties/Methods

		#region Base Class Overrides

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}

			#region OnSubObjectPropChanged
		/// <summary>
		/// Called when an owned subobject has a property change.
		/// </summary>
		/// <param name="propChange">Information about the change that occurred.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Changes arriving before the header is attached to a band and layout are ignored.
			if ( this.Band == null || this.Band.Layout == null )
				return;

			// Font and image changes affect header height, so the band's cached header font
			// heights are cleared before the change is passed on.
			if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance )
			{
				// Added this since height of column can be affected by font in either a column or the band.
				if (null != propChange.FindPropId(AppearancePropIds.FontData) ||
					null != propChange.FindPropId(AppearancePropIds.Image))
				{
					this.Band.ClearCachedHeaderFontHeights();
				}
				
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
				return;
			}
		}
			#endregion //OnSubObjectPropChanged

			#region Dispose

		/// <summary>
		/// Called to do any cleanup necessary in derived objects.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.appearanceHolder != null )
			{
				// Unhooked before Reset, so the reset's change notifications do not reach a header
				// being disposed.
				this.appearanceHolder.SubObjectPropChanged -=
					new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

            base.OnDispose();
		}
			#endregion //Dispose
		#endregion Base Class Overrides

        #region Appearance related methods

            #region ResolveAppearance
        /// <summary>
        /// Resolves all render and cursor appearance properties into the provided AppearanceData structure.
        /// </summary>
        /// <param name="appData">The structure to be updated with the resolved values</param>
        public void ResolveAppearance(ref AppearanceData appData)
        {
            this.ResolveAppearance(ref appData, AppearancePropFlags.AllRenderAndCursor);
        }

        /// <summary>
        /// Resolves the specified appearances into the provided AppearanceData structure.
        /// </summary>
        /// <param name="appData">The structure to be updated with the resolved values</param>
        /// <param name="requestedProps">The properties to be resolved. Appearance property flags not resolved will be available in this same property on exit.</param>		 
        /// <remarks>
        /// <p class="body">This method provides an alternate way to request one or more consolidated property values for an object. A simpler method is to use the ResolveAppearance method of the object's LayoutContainer to request the value of a specific appearance property for a specific object. (See the Layout object's ResolveAppearance method for more information).</p>
        /// </remarks>
        public void ResolveAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
        {		
		    this.ResolveAppearance(ref appData,
				ref requestedProps, true, false);
        }
        #endregion ResolveAppearance

        internal void ResolveAppearance(
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps, 
			bool resolveDefaultColors, 
			bool hotTrackingHeader)
        {
			this.ResolveAppearance(ref appData,
				ref requestedProps,
				resolveDefaultColors, 
				hotTrackingHeader, 
				false);
        }


        // The isGroupByBoxButton parameter lets this method get the role for the button
        // in the GroupByBox, the surface below it, and the areas
        // between the buttons.
        //
        internal void ResolveAppearance(
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps, 
			bool resolveDefaultColors, 
			bool hotTrackingHeader,
			bool isGroupByBoxButton)
        {

			UltraGridBand band = this.Band;

			// The sources below merge only properties still in UnresolvedProps, so each one wins
			// over everything after it: hot tracking, external or own appearance, fixed, group-by,
			// active-cell column, card view, then band.
			ResolveAppearanceContext context = new ResolveAppearanceContext(
				typeof(HeaderBase), 
				requestedProps);

			StyleUtils.Role roleForHeader = StyleUtils.GetHeaderRole(this, isGroupByBoxButton);

			context.Role = null == band ? 
				null :
				StyleUtils.GetRole(band, roleForHeader, out context.ResolutionOrder);

			context.ResolveDefaultColors = resolveDefaultColors;

			// Hot-track appearance merges first and so overrides the header's own appearance.
			if (hotTrackingHeader && null != band)
				band.MergeBLOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.HotTrackHeaderAppearance, Infragistics.Win.AppStyling.RoleState.HotTracked);

			// when a column header region is exposed due to
			// the card header display style then we need to
			// force IsCard to true.
			//
			if ( !( this is BandHeader ) && band != null && band.CardView )
				context.IsCard = true;

			// Don't use the header's appearance if it's not resolved from the control.
			// This is needed for row-layout stuff.
			//
			if ( context.ResolutionOrder.UseControlInfo )
			{
				// The external column appearance merges before the header's own appearance, so it
				// takes precedence when provided.
				ColumnHeader column = this as ColumnHeader;

				if ( null != column )
				{
					UltraGridBase gridBase = this.Layout != null ? this.Layout.Grid : null;

					if ( null != gridBase )
					{
						AppearanceBase appearance = null;
						bool mustResolveHeaderProperties = gridBase.GetExternalColumnHeaderAppearance(column.Column, out appearance);

						if ( mustResolveHeaderProperties )
							appearance.MergeData( ref appData, ref context.UnresolvedProps );
					}
				}

				if (this.HasAppearance)
					this.appearanceHolder.Appearance.MergeData(ref appData, ref context.UnresolvedProps);
			}

			if ( null != band)
			{
				// if this item is fixed
				// let the band resolve it's fixed property first.
				if ( this.FixedResolved )
				{
					context.IsFixedHeader = true;
					band.ResolveAppearance(ref appData, ref context);
					context.IsFixedHeader = false;

					// Each later stage returns as soon as nothing is left unresolved.
					if ( 0 == context.UnresolvedProps )
						return;
				}

				UltraGridColumn column = this.Column;

				// if this is a group-by column header, resolve the associated override's GroupByColumnHeaderAppearance
				//
				if (column != null &&
					column.IsGroupByColumn &&
					ViewStyleBand.OutlookGroupBy == band.Layout.ViewStyleBand)
				{
					context.IsGroupByColumnHeader = true;
					band.ResolveAppearance(ref appData, ref context);
					context.IsGroupByColumnHeader = false;

					if (0 == context.UnresolvedProps)
						return;
				}


				//+++++++++ Resolve HighlightColumnHeaderAppearances Start ++++++++++
				//
				if ( column != null &&
					false == column.IsGroupByColumn &&
					null != this.Layout &&
					null != this.Layout.ActiveCellInternal &&
					this.Layout.ActiveCellInternal.Column == column )
				{
					// The header of the active cell's column gets the active-cell header
					// appearance. Group-by column headers are excluded.
					band.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveCellColumnHeaderAppearance, Infragistics.Win.AppStyling.RoleState.ActiveCell );

					if ( 0 == context.UnresolvedProps )
						return;
				}
				//
				//+++++++++ Resolve HighlightColumnHeaderAppearances End ++++++++++

				if (band.CardView)
					StyleUtils.ResolveAppearance(Infragistics.Win.AppStyling.RoleState.CardView, ref appData, ref context);

				band.ResolveAppearance(ref appData, ref context);
			}

			// return the new updated props
			requestedProps = context.UnresolvedProps;

			return;
		}
        #endregion //Appearance related methods

        #region GetUIElement overloads
        /// <summary>
        /// Returns the UI element of this header for the specified row and column scroll regions.
        /// </summary>
        /// <param name="rsr">The row scroll region.</param>
        /// <param name="csr">The column scroll region.</param>
        /// <param name="verifyElements">True to verify the element structure first.</param>
        /// <remarks>
        /// <p class="body">Returns the UI element associated with the specified UltraGridColumnHeader or UltraGridGroupHeader for the specified row and column scroll regions. Only returns an existing element (no lazy creation) thus it is possible that a UI element does not exist for a given row and column scroll region. 		 This method also allows the application to reset the state of the UI element thus making it possible to force lazy creation of UIElements.</p>
        /// </remarks>
        public override UIElement GetUIElement(
            RowScrollRegion rsr,
            ColScrollRegion csr,
            bool verifyElements)
        {
            UIElement uiElementParent = this.Band.Layout.GetUIElement(verifyElements);
            UIElement uiElement = null;
            if ( null != uiElementParent )
            {
                // The same header has one element per row and column region pair. The pair is part
                // of the lookup key.
                object[] chain = new object[] {this, rsr, csr};
                uiElement = uiElementParent.GetDescendant(typeof(HeaderUIElement), chain);
				// Card view shows headers as card labels, which are searched when no header
				// element exists.
				if (null == uiElement)
                    uiElement = uiElementParent.GetDescendant(typeof(CardLabelUIElement), chain);
			}
			return uiElement;
        }
        #endregion //GetUIElement

					#region GetRelatedVisibleCol

		internal virtual UltraGridColumn GetRelatedVisibleCol(UltraGridColumn column, NavigateType navType, bool includeNonActivateable)
		{
			UltraGridColumn resultCol = null;
			switch (navType)
			{
				case NavigateType.First:
					{
						resultCol = this.GetFirstVisibleCol(includeNonActivateable);
						break;
					}
				case NavigateType.Last:
					{
						resultCol = this.GetLastVisibleCol(includeNonActivateable);
						break;
					}
				case NavigateType.Next:
					{
						resultCol = this.GetNextVisibleCol(column, includeNonActivateable);
						break;
					}
				case NavigateType.Prev:
					{
						resultCol = this.GetPrevVisibleCol(column, includeNonActivateable);
						break;
					}
				case NavigateType.Above:
					{
						resultCol = this.GetVisibleColAbove(column, false, includeNonActivateable);
						break;
					}
				case NavigateType.Below:
					{
						resultCol = this.GetVisibleColBelow(column, false, includeNonActivateable);
						break;
					}
				// Topmost and Bottommost use the same lookups as Above and Below, with the
				// fallback flag set. Unknown values give null.
				case NavigateType.Topmost:
					{
						resultCol = this.GetVisibleColAbove(column, true, includeNonActivateable);
						break;
					}
				case NavigateType.Bottommost:
					{
						resultCol = this.GetVisibleColBelow(column, true, includeNonActivateable);
						break;
					}
			}
			return resultCol;
		}

					#endregion GetRelatedVisibleCol

					#region AdjustDimensions

		/// <summary>
		/// Shrinks rect step by step from the enumDimFrom level to the enumDimto level. A step runs
		/// only when From is below its level and To is at or above it. This relies on
		/// PositionDimensions values being ordered from Outside inwards.
		/// </summary>
		private void AdjustDimensions(
			PositionDimensions enumDimFrom,
			PositionDimensions enumDimto,
			ref System.Drawing.Rectangle rect,
			UltraGridRow row,
			ref AppearanceData resolvedCellAppearance,
			ref System.Drawing.Rectangle pictureRect)
		{
			if (enumDimto >= PositionDimensions.ExcludePreRowSelectorArea)
			{
				if (enumDimFrom < PositionDimensions.ExcludePreRowSelectorArea)
					this.AdjustForPreRowSelectorArea(ref rect);

				if (enumDimto >= PositionDimensions.ExcludeRowSelector)
				{
					if (enumDimFrom < PositionDimensions.ExcludeRowSelector)
						this.AdjustForRowSelector(ref rect);

					if (enumDimto >= PositionDimensions.ExcludeCellRowBorder)
					{
						if (enumDimFrom < PositionDimensions.ExcludeCellRowBorder)
							this.Column.AdjustForRowBorders(ref rect);

						// Groups stop after the row-border step; cell spacing, borders, padding
						// and picture only apply to non-group headers.
						if (enumDimto >= PositionDimensions.ExcludeCellSpacing &&
							false == this.IsGroup &&
							enumDimto >= PositionDimensions.ExcludeCellSpacing)
						{
							if (enumDimFrom < PositionDimensions.ExcludeCellSpacing)
								this.AdjustForCellSpacing(ref rect);

							if (enumDimto >= PositionDimensions.ExcludeCellBorder)
							{
								if (enumDimFrom < PositionDimensions.ExcludeCellBorder)
									this.AdjustForCellBorders(ref rect);

								if (enumDimto >= PositionDimensions.ExcludeCellPadding)
								{
									if (enumDimFrom < PositionDimensions.ExcludeCellPadding)
										this.AdjustForCellPadding(ref rect);

									if (enumDimto >= PositionDimensions.ExcludeCellPicture)
									{
										// The picture step is skipped for an empty picture
										// rectangle, which is what the three-argument overload
										// always passes.
										if (enumDimFrom < PositionDimensions.ExcludeCellPicture && false == pictureRect.IsEmpty)
											this.AdjustForCellPicture(ref rect, ref pictureRect, ref resolvedCellAppearance);
									}
								}
							}
						}
					}
				}
			}
		}

					#endregion AdjustDimensions

		/// <summary>
		/// Gets the origin and extent of the header for the specified dimensions.
		/// </summary>
		/// <param name="enumDimensions">The dimensions to get.</param>
		/// <param name="enumOriginBase">The coordinate base of the origin.</param>
		/// <param name="origin">The pixel location of the dimensions' origin</param>
		/// <param name="extent">The dimension's span in pixels</param>
		internal void GetDimensions(
			PositionDimensions	   enumDimensions,
			DimOriginBase enumOriginBase,
			ref int				   origin,
			ref int				   extent )
		{
			this.GetDimensions( enumDimensions, enumOriginBase, ref origin, ref extent, null );
		}

        /// <summary>
		/// Gets the origin and extent of the header for the specified dimensions.
		/// </summary>
		/// <param name="enumDimensions">The dimensions to get.</param>
		/// <param name="enumOriginBase">The coordinate base of the origin.</param>
		/// <param name="origin">The pixel location of the dimensions' origin</param>
		/// <param name="extent">The dimension's span in pixels</param>
		/// <param name="colScrollRegion">The column scroll region, if any.</param>
		internal void GetDimensions(
			PositionDimensions	   enumDimensions,
			DimOriginBase enumOriginBase,
			ref int				   origin,
			ref int				   extent,
            ColScrollRegion        colScrollRegion )
        {
			// first set the returned values to zero in case we return early
			origin = 0;
			extent = 0;

			// Headers with no extent report origin 0 and extent 0, so callers cannot tell them
			// apart from a zero-width header at the left edge.
			int extentTmp = this.Extent;

			if (extentTmp < 1)
				return;

			Rectangle virtualRect = new Rectangle(0, 0, 0, 0);

			switch (enumOriginBase)
			{
				case DimOriginBase.Absolute:
					virtualRect.X = this.OverallOrigin;	
					break;
				case DimOriginBase.Normalized:
					virtualRect.X = 0;
					break;
				case DimOriginBase.OnScreen:
                    if (colScrollRegion != null)
                        virtualRect.X = this.GetOnScreenOrigin(colScrollRegion, true);
					
					break;
				case DimOriginBase.Relative:
                    if (colScrollRegion != null)
                    {
						virtualRect.X = this.OverallOrigin - colScrollRegion.Position;

						if (this.Band.IsHeaderFixed(colScrollRegion, this))
							virtualRect.X += this.Band.GetFixedHeaders_OriginDelta(colScrollRegion);
                    }
					break;
		
			}

			virtualRect.Width = extentTmp;
			virtualRect.Y = 0;
			// Only Left and Width are returned. The 1000px height only gives the vertical half of
			// the inflate steps room, and that half is thrown away.
			virtualRect.Height = 1000 - virtualRect.Y;

			// The first item's Outside rect is widened leftwards over the pre-row area;
			// AdjustForPreRowSelectorArea removes it again for inner dimensions. Origin 100,
			// pre-row 20 gives X 80 and width Extent + 20.
			if (this.FirstItem)
			{
				int rowSelectorExtent = this.Band.PreRowAreaExtent;
				virtualRect.X -= rowSelectorExtent;
				virtualRect.Width += rowSelectorExtent;
			}

			this.AdjustDimensions(PositionDimensions.Outside, enumDimensions, ref virtualRect);

			origin = virtualRect.Left;
			extent = virtualRect.Width;
        }

        /// <summary>
		/// Gets the rectangle of the header in the specified visible row.
		/// </summary>
		/// <param name="visibleRow">The visible row.</param>
		/// <param name="dimensions">The dimensions to get.</param>
		/// <param name="originBase">The coordinate base of the origin.</param>
		/// <param name="rect">The rectangle in the specified coordinate base indicating the position of the item</param>
		/// <param name="colScrollRegion">The column scroll region, if any.</param>
		/// <param name="resolvedCellAppearance">The resolved cell appearance.</param>
		/// <param name="pictureRect">The picture rectangle.</param>
		internal void GetDimensions(VisibleRow visibleRow, PositionDimensions dimensions, DimOriginBase originBase, out Rectangle rect, ColScrollRegion colScrollRegion, ref AppearanceData resolvedCellAppearance, ref System.Drawing.Rectangle pictureRect)
		{
			// Same layout as the overload above, but using OverallExtent for width and the row's
			// top and BaseHeight for the vertical position. Zero extent returns Rectangle.Empty.
			rect = Rectangle.Empty;
			int extent = this.OverallExtent;

			if (extent < 1)
				return;

			switch (originBase)
			{
				case DimOriginBase.Absolute:
					rect.X = this.OverallOrigin;	
					rect.Y = visibleRow.GetTopOfRow();
					break;
				case DimOriginBase.Normalized:
					rect.X = 0;
					rect.Y = 0;
					break;
				case DimOriginBase.OnScreen:
					if (colScrollRegion != null)
						rect.X = this.GetOnScreenOrigin(colScrollRegion, true);
					rect.Y = visibleRow.GetTopOfRowInClient();
					break;
				case DimOriginBase.Relative:
					if (colScrollRegion != null)
					{
						rect.X = this.OverallOrigin - colScrollRegion.Position;

						if (this.Band.IsHeaderFixed(colScrollRegion, this))
							rect.X += this.Band.GetFixedHeaders_OriginDelta(colScrollRegion);
					}
					rect.Y = visibleRow.GetTopOfRow();
					break;
			}

			rect.Width = extent;
			rect.Height = visibleRow.Row.BaseHeight;

			// Passes the real row, cell appearance and picture rect, so the picture step can run
			// here.
			this.AdjustDimensions(PositionDimensions.Outside, dimensions, ref rect, visibleRow.Row, ref resolvedCellAppearance, ref pictureRect);
		}

		/// <summary>
		/// Gets the left coordinate of the column header or group header element in client coordinates.
		/// </summary>
		/// <param name="csr">The scroll region to get the origin for.</param>
		/// <param name="includeRowSelectors">True if the row selectors should be included</param>
		/// <returns>The left coordinate of the column header or group header element in client coordinates</returns>
		internal int GetOnScreenOrigin(ColScrollRegion csr, bool includeRowSelectors)
		{
			// Bail out early on hidden headers
			if (this.Hidden)
				return 0;

			// Column headers inside a group use the group's exclusive region, so a column always
			// follows its group between regions.
			ColScrollRegion exclusiveRegion = this.ExclusiveColScrollRegionResolved;
			bool bandHeader = this is BandHeader;

			// If we have an exclusive col, and it is not for the current region, return
			// a really negative number, to completely remove the tab from being painted
			// within the actual visible bounds
			if (exclusiveRegion != null)
			{
				// A header bound to a different exclusive region gets a far negative origin, so it
				// lands completely outside the visible bounds and is not painted in this region.
				if (exclusiveRegion != csr)
					return -100000;
			}
			// If the scroll region is exclusive, band headers should paint normally.
			else if (!bandHeader && csr.IsExclusive)
				return -100000;

			// Start off with the column scroll region offset
			int originVirtualBand = csr.HorizontalAdjustment;
				
			// ... then add the row selector origin if this is not an exclusive col scroll region
			if (false == csr.IsExclusive)
				originVirtualBand += this.Band.GetOrigin(BandOrigin.RowSelector);

			// ... then add the row selector extent if requested
			if (!includeRowSelectors)
				originVirtualBand += this.RowSelectorExtent;

			// ... then if this is a fixed header, take into account all the fixed and band-fixed headers
			if (this.Band.IsHeaderFixed(csr, this))
			{
				// Right-fixed headers need the whole right-edge calculation. Their origin is
				// returned from there without adding this header's own origin.
				if (this.FixOnRightResolved)
					return GetRightFixedOnScreenOrigin(csr, originVirtualBand);
			
				// Left-fixed headers are shifted by the band's fixed-header delta, which keeps
				// them in place while the region scrolls.
				originVirtualBand += this.Band.GetFixedHeaders_OriginDelta(csr);
			}

			// Band headers have no per-item origin. In an exclusive region they start at the
			// band's origin in that region plus the pre-row area.
			if (bandHeader)
			{
				// If there's a prerow area, we need to add its extent here.
				if (csr.IsExclusive)
					originVirtualBand += csr.GetBandOrigin(this.Band) + this.Band.PreRowAreaExtent;
			}
				
			// ... otherwise just use our origin
			else
			{
				// origin is a pixel offset within the band, not an index. It is added directly to
				// screen coordinates here.
				originVirtualBand += this.origin;
			}

			return originVirtualBand;
		}

		/// <summary>
		/// Called when this header is fixed on the right. That causes all the calculations to be
		/// different than for headers fixed on the left.
		/// </summary>
		/// <param name="csr">The column scroll region.</param>
		/// <param name="onScreenVirtualBandOrigin">The onscreen origin of the virtual band.</param>
		private int GetRightFixedOnScreenOrigin(ColScrollRegion csr, int onScreenVirtualBandOrigin)
		{
			// First use the starting point as the onscreen origin of the last item left fixed item 
			// if there is one. In order to do this, we need to count the cumulative extent of the 
			// items after this one.
			int cumulativeExtentOfItemsToTheRight = 0;

			// Places a right-fixed header so it hugs the right edge of the visible scroll area,
			// but never lets it overlap the left-fixed headers or the right-fixed headers that
			// come before it in OrderedHeaders. onScreenOrigin starts just past the fixed-header
			// delta and is the lower bound of the result.
			int onScreenVirtualBandOriginAfterBandHeaders = onScreenVirtualBandOrigin + this.Band.GetFixedHeaders_OriginDelta(csr);
			int onScreenOrigin = onScreenVirtualBandOriginAfterBandHeaders;

			HeadersCollection visibleHeaders = this.Band.OrderedHeaders;

			// Walks OrderedHeaders from the end to find this header. It then keeps walking towards
			// index 0, summing the Extent of visible headers that are also right-fixed. It stops
			// at the first visible one that is not right-fixed, and only then adds the row
			// selector extent.
			for (int i = visibleHeaders.Count - 1; i >= 0; i--)
			{
				HeaderBase header = visibleHeaders[i];

				if ( !header.Hidden && header == this )
				{
					i--;
					for (; i >= 0; i--)
					{
						header = visibleHeaders[i];

						if (!header.Hidden)
						{
							if (this.Band.IsHeaderFixed(csr, header) &&
								header.FixOnRightResolved)
							{
								cumulativeExtentOfItemsToTheRight += header.Extent;
							}
							else
							{
								onScreenOrigin += this.Band.RowSelectorExtent;
								break;
							}
						}
					}

					break;
				}
			}
		
			// A left-fixed header, when present, replaces the lower bound computed so far. Its
			// right edge on screen becomes the floor, so right-fixed headers always start after
			// the left-fixed block.
			HeaderBase lastLeftFixedHeader = this.Band.GetLastLeftFixedHeader(csr);
			if (null != lastLeftFixedHeader)
				onScreenOrigin = lastLeftFixedHeader.GetOnScreenOrigin(csr, true) + lastLeftFixedHeader.Extent;

			// Now calculate the origin of the scroll region's right edge. This is the absolute limit
			// for where the origin can be.
			int scrollRegionExtent = csr.Origin + csr.Extent;
				
			// If this is the last scroll region, we need to shorten the origin to account for the 
			// vertical scroll bar.
			if (csr == csr.Collection.LastVisibleRegion)
			{
				// Only the last visible column region sits next to the vertical scroll bar. Its
				// usable width is reduced once, by the scroll bar width, if any visible row region
				// will show a scroll bar.
				foreach (RowScrollRegion rowScrollRegion in csr.Layout.RowScrollRegions)
				{
					if (!rowScrollRegion.Hidden && rowScrollRegion.WillScrollbarBeShown())
					{
						scrollRegionExtent -= ( this.Layout == null ? ScaledSystemInformation.GetVerticalScrollBarWidth(null) : this.Layout.VerticalScrollBarWidthResolved );
						break;
					}
				}
			}

			HeaderBase lastHeader = visibleHeaders.LastVisibleHeader;

			if (null == lastHeader)
				return onScreenOrigin;

			// Right edge of the last visible header in band pixels. leftEdge is then the distance
			// from this header's left edge to that right edge, i.e. this header plus everything
			// after it.
			int lastHeaderOrigin = lastHeader.origin + lastHeader.Extent;

			// Now calculate the left edge, which is the onscreen position of the right edge
			// of the last header, in case the last header is a group and we're drawing this
			// group.
			int leftEdge = lastHeaderOrigin - this.origin;

			// Now calculate the new position of our origin. Start with the virtual band 
			// onscreen position of the right edge of the last item.
			int newOrigin = Math.Min(scrollRegionExtent, 
				onScreenVirtualBandOrigin + lastHeaderOrigin);

			// Worked example: band origin 10, last header's right edge 800, this.origin 700
			// (leftEdge 100), region 0..500 with a 17px scroll bar (limit 483). newOrigin =
			// min(483, 810) = 483, so the result is 383, unless the left-fixed floor is larger,
			// e.g. 400.
			return Math.Max(newOrigin - leftEdge,
				onScreenOrigin + cumulativeExtentOfItemsToTheRight);
		}

		/// <summary>
		/// Gets the extent of the row selector, if any.
		/// </summary>
		internal virtual int RowSelectorExtent
		{
			get
			{
				// Only the first visible item sits next to the row selector; the rest report 0.
				return this.FirstItem ? this.Band.RowSelectorExtent : 0;
			}
		}



					#region AdjustDimensions

		internal void AdjustDimensions(
			PositionDimensions enumDimFrom, 
			PositionDimensions	enumDimto, 
			ref System.Drawing.Rectangle rect)
		{
			// No row and an empty picture rect, so the picture step never runs from this overload.
			AppearanceData resolvedCellAppearance = new AppearanceData();
			Rectangle pictureRect = new Rectangle(0, 0, 0, 0) ;
			this.AdjustDimensions(enumDimFrom, enumDimto, ref rect, null, ref resolvedCellAppearance, ref pictureRect);
		}

					#endregion AdjustDimensions

					// If the first item has a pre-row area, we need to adjust our dimensions to be
					// to the right of that area.
					#region AdjustForPreRowSelectorArea

		internal virtual void AdjustForPreRowSelectorArea(ref Rectangle rect)
		{
			if (this.FirstItem)
			{
				int preRowExtent = this.Band.PreRowAreaExtent;
				rect.X += preRowExtent;
				rect.Width -= preRowExtent;
			}
		}

					#endregion AdjustForPreRowSelectorArea

        internal virtual void AdjustForRowSelector(ref Rectangle rect)
		{
			// Like the pre-row step, only the first item loses the row selector width.
			if (this.FirstItem)
			{
				int rowSelectorExtent = this.Band.RowSelectorExtent;
				rect.X += rowSelectorExtent;
				rect.Width -= rowSelectorExtent;
			}
		}

        
        internal virtual void AdjustForCellSpacing(ref Rectangle rect)
        { 
			int cellSpacing = this.Band.CellSpacingResolved;   
            if ( cellSpacing < 1)
                return;

			int borderWidth = this.Band.Layout.GetBorderThickness(this.Band.BorderStyleCellResolved);
			// Spacing is capped so at least one pixel plus the border stays on each side. Width
			// 10, border 1: halfX = 5 - 2 = 3. With spacing 5 the rect shrinks by 3 per side
			// horizontally, leaving 4. Negative halves clamp to 0.
			int halfXExtent = (rect.Width / 2) - (1 + borderWidth);
			int halfYExtent = (rect.Height / 2) - (1 + borderWidth);

			int ySpacing = Math.Max(0, Math.Min(cellSpacing, halfYExtent));
			int xSpacing = Math.Max(0, Math.Min(cellSpacing, halfXExtent));

			rect.Inflate(-1 * xSpacing, -1 * ySpacing);
        }


			#region AdjustForCellBorders

		internal virtual void AdjustForCellBorders(ref Rectangle rect)
		{
			int borderThickness = this.Band.Layout.GetBorderThickness(this.Band.BorderStyleCellResolved);

			if (borderThickness < 1)
				return;

			// Each side shrinks by the border: thickness 1 makes a 50x20 rect 48x18.
			rect.Inflate(-1 * borderThickness, -1 * borderThickness);
		}

			#endregion AdjustForCellBorders

        internal virtual void AdjustForCellPadding(ref Rectangle rect)
        {
			int cellPadding = this.Band.CellPaddingResolved;

            if (cellPadding < 1)
                return;

            // Padding also shrinks both sides: padding 2 makes a 50x20 rect 46x16.
            rect.Inflate(-cellPadding,-cellPadding);
        }

		internal virtual int OverallOrigin
		{
			get
			{
				// Hidden headers have no position and report 0.
				if (this.Hidden)
					return 0;

				int ret = this.origin;

				// Headers in an exclusive region are not shifted by the band's row selector
				// origin.
				if (this.ExclusiveColScrollRegion == null)
					ret += this.Band.GetOrigin(BandOrigin.RowSelector);

				return ret;
			}
		}

			#region AllowSizing

		internal virtual bool AllowSizing
		{
			get { return false; }
		}

			#endregion AllowSizing

			#region AllowRowSummaries

		/// <summary>
		///  Retrieves whether the onwing band/column allows row summaries
		/// </summary>
		internal virtual bool AllowRowSummaries
		{
			get{ return false; }
		}

			#endregion AllowRowSummaries

			#region OnClickSummaryRowsButton

		/// <summary>
		/// Called when the ... button inside the rowsummaries area is clicked
		/// </summary>
		internal virtual void OnClickSummaryRowsButton(HeaderUIElement headerElement)
		{
		}

			#endregion OnClickSummaryRowsButton

			#region FilterIcon

		/// <summary>
		/// Retrieves whether the onwing band/column has filter icons
		/// </summary>
		internal virtual bool HasFilterIcons
		{
			get{ return false; }
		}

		/// <summary>
		/// Called when the filter dropdown button is clicked
		/// </summary>
		internal virtual void OnClickFilterDropDown(HeaderUIElement headerElem, bool shiftKeyDown)
		{
		}
			#endregion FilterIcon
        
			#region GetResizeRange

		/// <summary>
		/// Called to get the min and max width resize for a group or column
		/// </summary>
		/// <param name="minWidth">[out] Min resize width</param>
		/// <param name="maxWidth">[out] Max resize width</param>
		internal virtual void GetResizeRange(ref int minWidth, ref int maxWidth)
		{
		}

			#endregion GetResizeRange

			#region Synchronize

		internal virtual void Synchronize()
		{
			// do nothing in generic base
		}

			#endregion Synchronize

			#region GetRelativeColSyncPosition

		internal virtual int GetRelativeColSyncPosition( UltraGridColumn column )
		{
			// Return -1 here so this doesn't get confused with the column 
			// at relative sync position 0.
			//
			return -1;
		}

			#endregion GetRelativeColSyncPosition

			#region GetTotalColSyncPositions

		internal virtual int GetTotalColSyncPositions( ColScrollRegion exclusiveRegion )
		{
			// do nothing in generic base
			return 0;
		}

			#endregion GetTotalColSyncPositions

			#region InternalSetWidth

		internal virtual void InternalSetWidth( int newWidth, bool autofit )
		{
			// do nothing in generic base
		}

			#endregion InternalSetWidth

			#region OverallExtent

		internal int OverallExtent
		{
			get
			{
				UltraGridColumn column = this.Column;

				// In row layout the width comes from the cached header rect, not from Extent.
				if (column != null && column.Band != null && column.Band.UseRowLayoutResolved)
					return column.RowLayoutColumnInfo.CachedHeaderRect.Width;

				// The first item also covers the pre-row area: Extent 80 and pre-row 20 give 100.
				if (this.FirstItem)
					return this.Extent + this.Band.PreRowAreaExtent;

				return this.Extent;
			}
		}

			#endregion OverallExtent

			#region AllowSwapping

		internal virtual bool AllowSwapping
		{
			get{ return false; }
		}

			#endregion AllowSwapping

			#region SetupSwapDropDown

		/// <summary>
		/// Activates the swap drop down for this header and clears its contents
		/// </summary>
		/// <param name="swapDropDown">The swap drop down list.</param>
		internal void SetupSwapDropDown(ValueList swapDropDown)
		{
			// This header is the owner of the swap drop-down list.
			//
			((IValueList)swapDropDown).Activate( this );

			//clear the contents of the swap dropdown
			swapDropDown.ValueListItems.Clear();
		}

			#endregion SetupSwapDropDown

			#region ResetSwapButton

		internal void ResetSwapButton()
		{
			// Dirty the swap button element to ensure it's invalidated.
			//
			UIElement elem = this.GetUIElement();

			if ( null != elem )
			{
				elem = elem.GetDescendant( typeof( SwapButtonUIElement ) );

				if ( null != elem )
					elem.Invalidate();
			}
		}

			#endregion ResetSwapButton

			#region OnClickSwapButton

		/// <summary>
		/// Respond to the user's request for the swap drop down. Determine
		/// which direction to show it
		/// </summary>
		internal void OnClickSwapButton(Rectangle itemBounds)
		{
			// make sure tied to the grid
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			// The swap list needs an UltraGrid that has a swap drop-down; otherwise the click does
			// nothing.
			if (grid == null)
				return;
			
			if (grid.SwapDropDown == null)
				return;

			// Exit edit mode of any cell/header that's in edit mode.
			//
			this.Band.Layout.ExitEditModeHelper( true, true );

			// already down, close it up
			if ( ((IValueList)grid.SwapDropDown).IsDroppedDown )
			{
				((IValueList)grid.SwapDropDown).CloseUp();
			}
			else
			{			
				Rectangle neededBounds = itemBounds;

				// If it is a group then shift the location only..
				if (IsGroup)
				{
					// For a group, the list is anchored to the group's right edge with zero width.
					neededBounds.X = neededBounds.Right;
					neededBounds.Width = 0;
				}
				
				// set up the valuelist sub grid
				SetupSwapDropDown( grid.SwapDropDown );

				grid.SwapDropDown.BumpContentsVersion();

				// call to descendants to setup the data for the unsorted items
				CreateSwapList( grid.SwapDropDown );

				// Moved up one pixel, then converted to screen coordinates, which the drop-down
				// expects.
				neededBounds.Offset( 0, -1 );

				// The neededBounds rectangle is in Grid-relative coordinates, but
				// the drop down needs screen coordinates.
				neededBounds = grid.EditorContainerControl.RectangleToScreen( neededBounds );

				// show the drop down
				((IValueList)grid.SwapDropDown).DropDown( neededBounds, 0, null );
			}
		}

			#endregion OnClickSwapButton

			#region CreateSwapList

		/// <summary>
		/// This method is needed by derived items to determine which items are valid for sorting
		/// and to return a list containing those items
		/// </summary>
		/// <param name="swapDropDown">The swap drop down list.</param>
		internal virtual void CreateSwapList( ValueList swapDropDown)
		{
			// do nothing in base
		}

			#endregion CreateSwapList

			#region Swap

		/// <summary>
		/// This method is called by the derived classes to swap items.
		/// </summary>
		/// <param name="swapItem">The item to swap this one with.</param>
		internal virtual void Swap(HeaderBase swapItem)
		{
		}

			#endregion Swap

        
			#region AddColsToSyncColsList

		/// <summary>
        ///  recursive method used to add columns to the sync list
		/// </summary>
        /// <param name="pSynchedBandAbove">The band above that we are synching to.</param>
		internal virtual void AddColsToSyncColsList( SynchedBandAbove pSynchedBandAbove )
		{
		    // do nothing in generic base
		}

			#endregion AddColsToSyncColsList

			#region GetColAtRelativeSyncPosition

		internal virtual UltraGridColumn GetColAtRelativeSyncPosition( int nRelativeSyncPosition, int nLevel, int nTotalSyncPositions, ColScrollRegion exclusiveRegion )
		{
			// do nothing in generic base
			return null;
		}

			#endregion GetColAtRelativeSyncPosition

			#region SortIndicator

		internal virtual SortIndicator SortIndicator
		{
			get
			{
				return Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
			}
		}

			#endregion SortIndicator
	
			#region SetDragBitmap

		/// <summary>
		/// Renders the header into a bitmap and assigns it to the drag effect.
		/// </summary>
		/// <param name="dragEffect">The drag effect to receive the bitmap.</param>
		/// <param name="multipleItems">True if multiple items are being dragged.</param>
		/// <returns>True if the bitmap was set.</returns>
		internal bool	SetDragBitmap ( 
            DragEffect dragEffect, bool multipleItems )
		{
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			if (grid == null)
				return false;

			UIElement headerUiElem = null;

            UltraGridColumn imageColumn = this.Column;

            // The drag image source is searched in order: the group-by button when dragging from
            // the group-by box, then the column chooser, then this header's element.
            DragStrategyColumn columnDragStrategy = dragEffect.DragStrategy as DragStrategyColumn;
            if ( columnDragStrategy != null &&
				columnDragStrategy.IsDraggingGroupByButton &&
                 imageColumn.Layout.HasGroupByBox )
            {
				// Get the GroupByBox directly from the root UIElement.
				headerUiElem = imageColumn.Layout.GetUIElement(false);
				headerUiElem = headerUiElem.GetDescendant(typeof(GroupByBoxUIElement), 
					imageColumn.Layout.GroupByBox);

				if (null != headerUiElem)
				{
					headerUiElem = headerUiElem.GetDescendant(typeof(GroupByButtonUIElement), this);
				}
            }

            // The column chooser's element is tried only if no group-by button was found.
            if ( headerUiElem == null )
            {
                UltraGridColumnChooser chooser = grid.GetDraggingColumnChooser();
                if ( chooser != null )
                    headerUiElem = chooser.GetHeaderUIElement( imageColumn );
            }

            if ( headerUiElem == null )
                headerUiElem = this.GetUIElement();

			// These are overwritten by the element's DrawingRect below. They only matter if the
			// element lookup fails, and then the method returns false.
			int width = this.GetActualWidth();
			int height = this.Height;
            
			// Multiple items, like multiple columns, can be dragged onto the group by area.
			// If there are multiple columns selected then use the ui element of a selected
			// column as the drag image to get the effect of dragging multiple items.
			//
			if ( null == headerUiElem && multipleItems && null != grid && null != grid.Selected
				&& null != grid.Selected.Columns && grid.Selected.Columns.Count > 0 )
			{
				SelectedColsCollection selectedCols = grid.Selected.Columns; 
				UltraGridColumn tmpCol = null;
				ColumnHeader tmpColHeader = null;
				for ( int i = 0; i < selectedCols.Count && null == headerUiElem; i++ )
				{
					tmpCol = null;
					ColumnHeader colHeader = selectedCols.GetItem( i ) as ColumnHeader;
					if ( null != colHeader )
						tmpCol = colHeader.Column;

					if ( null != tmpCol )
					{
						tmpColHeader = null;
						tmpColHeader = tmpCol.Header;

						if ( null != tmpColHeader )
							headerUiElem = tmpColHeader.GetUIElement();
					}
				}
			}
       
			if ( null == headerUiElem )
				return false;

			// The bitmap is the size of the element's DrawingRect. The translation matrix below
			// moves that rect to 0,0 so the element draws into the bitmap's origin.
			Rectangle rect = headerUiElem.DrawingRect;

			width = rect.Width;
			height = rect.Height;

			// Use the origin of 0, 0 when rendering the header's ui element into a bitmap.
			Rectangle rectToDrawTo = new Rectangle( 0, 0, width, height );

			Rectangle elementRect = rect;
			Bitmap bitmap = null;
			Region tmpRegion = null;
			Graphics g = null;
			Graphics graphics = grid.CreateGraphics();
            
			bitmap = new Bitmap(width, height, graphics);
			g = Graphics.FromImage(bitmap);

			System.Drawing.Drawing2D.Matrix translateMatix	= null;
			// The offset is negated so the element's on-screen location maps to the bitmap's
			// top-left.
			translateMatix = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, -elementRect.X, -elementRect.Y);
			g.Transform = translateMatix;

			// The header's element has an additional clip rect so don't clip to it while drawing.
			// Restore the original value afterwards.
			// 
			HeaderUIElement headerUiHeaderElement = headerUiElem as HeaderUIElement;
			Rectangle origHeaderUiElemClipRect = Rectangle.Empty;
			if ( null != headerUiHeaderElement )
			{
				origHeaderUiElemClipRect = headerUiHeaderElement.InternalGetClipSelfRegion( );
				headerUiHeaderElement.InternalSetClipSelfRegion( Rectangle.Empty );
			}

			try
			{
				headerUiElem.Draw(g, elementRect, false, AlphaBlendMode.Standard ); 
			}
			finally
			{
				if ( null != headerUiHeaderElement )
					headerUiHeaderElement.InternalSetClipSelfRegion( origHeaderUiElemClipRect );
			}

			// Cleanup
			if ( null != g )
				g.Dispose( );
			g = null;

			if ( null != translateMatix )
				translateMatix.Dispose();
			translateMatix = null;

			// Render multiple column headers when dragging multiple ones.
			//
			if ( multipleItems && null != bitmap )
			{
				// Multi-item drags draw the same image three times at offsets 0, 2 and 4. A 100x20
				// header gives a 104x24 bitmap. The union of the three rects is the drag region;
				// single drags pass a null region.
				width += 4;									// Add extra 2px width at each side for the selected item bitmaps.
				height += 4;								// Add extra 2px height at each side for the item bitmaps.

				Bitmap multColsBitmap = new Bitmap( width, height, graphics );
				Graphics multColsGraphics = Graphics.FromImage( multColsBitmap );

				multColsGraphics.DrawImageUnscaled( bitmap, rectToDrawTo );
				tmpRegion = new Region( rectToDrawTo );

				rectToDrawTo.Offset( 2, 2 );
				multColsGraphics.DrawImageUnscaled( bitmap, rectToDrawTo );
				tmpRegion.Union( rectToDrawTo );

				rectToDrawTo.Offset( 2, 2 );
				multColsGraphics.DrawImageUnscaled( bitmap, rectToDrawTo );
				tmpRegion.Union( rectToDrawTo );

				multColsGraphics.Dispose( );
				multColsGraphics = null;

				bitmap.Dispose( );
				bitmap = multColsBitmap;
			}

			if ( null != graphics )
				graphics.Dispose( );
			graphics = null;

			Point offset;
			if ( null == headerUiElem )
				offset = new Point(-width / 2, -height);
			else
				offset = GridUtils.GetDragIndicatorOffset( new UIElement[] { headerUiElem } );

			dragEffect.SetBitmap(bitmap, tmpRegion, offset);

			return true;
		}

			#endregion SetDragBitmap

		#region Serialization

			#region Public Methods

		/// <summary>
		/// Fills in the serialization info with information about this object.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Stream context.</param>
		protected void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "AppearanceHolder", this.appearanceHolder );

			if ( this.ShouldSerializeCaption() )
				Utils.SerializeProperty( info, "Caption", this.Caption );

			if ( this.ShouldSerializeEnabled() )
				Utils.SerializeProperty( info, "Enabled", this.Enabled );

			if ( this.ShouldSerializeExclusiveColScrollRegion() )
				Utils.SerializeProperty( info, "ExclusiveColScrollRegion", this.ExclusiveColScrollRegion );

			// Tag is passed to SerializeTag unconditionally, so the decision whether to write it
			// is made there.
			this.SerializeTag( info );

			if ( this.ShouldSerializeVisiblePosition() )
				Utils.SerializeProperty( info, "VisiblePosition", this.VisiblePosition );

            if (this.ShouldSerializeFixed())
                Utils.SerializeProperty(info, "Fixed", this.isHeaderFixed);
            
            if (this.ShouldSerializeFixedHeaderIndicator())
                Utils.SerializeProperty(info, "FixedHeaderIndicator", this.fixedHeaderIndicator);

			if (this.ShouldSerializeToolTipText())
				Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);

			if (this.ShouldSerializeTextOrientation())
				Utils.SerializeProperty(info, "TextOrientation", this.textOrientation);

			if ( this.ShouldSerializeFixOnRight() )
				Utils.SerializeProperty( info, "FixOnRight", this.fixOnRight );

			if ( this.ShouldSerializeAllowEditing() )
				Utils.SerializeProperty( info, "AllowEditing", this.allowEditing );
		}


		/// <summary>
		/// Initialzies a HeaderBase instance from serialized state.
		/// </summary>
		/// <param name="info">Serialized state information.</param>
		/// <param name="context">Stream context.</param>
		protected void DeserializeHelper( SerializationInfo info, StreamingContext context )
		{		
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while ( infoEnum.MoveNext() )
			{
				SerializationEntry entry = infoEnum.Current;

				switch (entry.Name)
				{
					case "AppearanceHolder":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "Caption":
						// Caption and Enabled go through their setters and raise change
						// notifications. The other entries are written straight to the fields,
						// bypassing validation and version bumps.
						this.Caption = (string)Utils.DeserializeProperty( entry, typeof(string), this.caption );
						break;
					case "Enabled":
						this.Enabled = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.Enabled );
						break;
					case "ExclusiveColScrollRegion":
						this.ExclusiveColScrollRegion = (ColScrollRegion)Utils.DeserializeProperty( entry, typeof(ColScrollRegion), null );
						break;
					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
					case "VisiblePosition":
						// Written to the field, so no notification fires during load.
						this.visiblePos = (int)Utils.DeserializeProperty( entry, typeof(int), this.visiblePos );
						break;
                    case "FixedHeaderIndicator":
                        this.fixedHeaderIndicator = (FixedHeaderIndicator)Utils.DeserializeProperty(entry, typeof(FixedHeaderIndicator), this.fixedHeaderIndicator);
                        break;
					case "ToolTipText":
						this.toolTipText = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTipText);
						break;
                    case "Fixed":
                        this.isHeaderFixed = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isHeaderFixed);
                        break;
					case "TextOrientation":
						this.textOrientation = (TextOrientationInfo)Utils.DeserializeProperty(entry, typeof(TextOrientationInfo), this.textOrientation);
						break;
					case "FixOnRight":
						this.fixOnRight = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.fixOnRight );
						break;
					case "AllowEditing":
						this.allowEditing = (AllowHeaderEditing)Utils.DeserializeProperty( entry, typeof(AllowHeaderEditing), this.allowEditing );
						break;
				}
			}
		}

			#endregion Public Methods

		#endregion Serialization

		#region GetHeadersForSelection

		// Returns all non-hidden, enabled headers between this header and
		// the pivot header.
		//
		internal HeadersCollection GetHeadersForSelection( bool select, HeaderBase pivotHeader )
		{
			// Returns an empty list when deselecting, when there is no pivot, or when this header
			// and the pivot are of different kinds.
			HeadersCollection headers = new HeadersCollection( 10 );

			if ( null == pivotHeader )
				return headers;

			// We should only operate on the same type as the pivot header.
			int visPos, pivotPos;
			if (pivotHeader is ColumnHeader)
			{
				if (!(this is ColumnHeader))
					return headers;

				visPos = ((ColumnHeader)this).VisiblePositionWithinBand;
				pivotPos = ((ColumnHeader)pivotHeader).VisiblePositionWithinBand;
			}
			else if (pivotHeader is GroupHeader)
			{
				if (!(this is GroupHeader))
					return headers;

				visPos = ((GroupHeader)this).VisiblePositionWithinBand;
				pivotPos = ((GroupHeader)pivotHeader).VisiblePositionWithinBand;
			}
			else
			{
				visPos = this.VisiblePosition;
				pivotPos = pivotHeader.VisiblePosition;
			}

			if ( select )
			{				
				// The range is inclusive of both ends: pivot 5 and this header at 2 cover
				// positions 2 to 5. Equal positions yield just the pivot.
				if( pivotPos != visPos )
				{
					int min			= Math.Min(pivotPos, visPos);
					int max			= Math.Max(pivotPos, visPos);

					HeaderBase tmpHeader = null;

					for ( int i = min; i <= max; i++)
					{
						// Only plain ColumnHeader pivots use column positions. Any other pivot
						// type is looked up in OrderedGroupHeaders.
						if ( pivotHeader.GetType() == typeof( ColumnHeader ) )
						{
							UltraGridColumn column = this.Band.GetColumnAtOverallPosition( i );
							if ( null != column )  
								tmpHeader = column.Header;
						}
						else
						{
							tmpHeader = this.Band.OrderedGroupHeaders[i];
						}

						// Hidden and disabled headers are left out, and so are headers bound to a
						// different exclusive region than this one.
						if ( null != tmpHeader && ! tmpHeader.Hidden && ! tmpHeader.IsDisabled 
							&& tmpHeader.ExclusiveColScrollRegion == this.ExclusiveColScrollRegion )
							headers.InternalAdd( tmpHeader );
					}
				}
				else
				{
					headers.InternalAdd( pivotHeader );
				}	
			}

			return headers;
		}

		#endregion // GetHeadersForSelection

		#region IValueListOwner implemenation


		Control IValueListOwner.Control
		{
			get { return this.Band.Layout.Grid; }
		}

        IUltraControl IValueListOwner.UltraControl
        {
            get { UltraGridLayout gridLayout = this.Layout; return gridLayout == null ? null : gridLayout.Grid; }
        }

		/// <summary>
		/// The embeddable editor control being used
		/// as the list element
		/// </summary>
		Control IValueListOwner.EditControl
		{
			get { return null; }
		}

		ImageList IValueListOwner.ImageList
		{
			get { return null; }
		}

		/// <summary>
		/// Return true since the swap drop down cannot be Edited
		/// </summary>
		bool Infragistics.Win.IValueListOwner.IsDropDownList
		{
			get { return true; }
		}

		ValueListsCollection IValueListOwner.ValueLists
		{
			get { return null; }
		}

		/// <summary>
		/// Called after the list control gets focus
		/// </summary>
		void IValueListOwner.OnListGotFocus()
		{
		}

		void IValueListOwner.ResolveValueListAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			//Turn off the values not related to Text
			requestedProps &= ~(AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign);

			// Alignment and trimming are removed from the request, so the drop-down list uses its
			// own defaults for them.
			requestedProps &= ~(AppearancePropFlags.TextTrimming | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign);

            ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(UltraGridLayout), requestedProps);

			// Window colors are the fallback before the layout's appearance is applied.
			this.Band.Layout.ResolveColors(ref appData, ref context, SystemColors.Window, SystemColors.WindowFrame, SystemColors.WindowText, false);
			this.Band.Layout.ResolveAppearance(ref appData, ref context);
		}

		Size IValueListOwner.SizeOfImages
		{
			get { return new Size(0,0); }
		}
		

		void IValueListOwner.OnCloseUp()
		{
			UltraGrid grid = ((IValueListOwner)this).Control as UltraGrid;

			if ( null != grid )
			{
				try
				{
					// The UI permission is asserted only for grid types signed with the same
					// public key, and only when asserting is possible.
					if (DisposableObject.HasSamePublicKey(grid.GetType()))
					{
						System.Security.Permissions.UIPermission perm = 
							new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
						if ( Utilities.CanAssert ) 
							perm.Assert();
					}

					grid.Focus( );
				}
				catch
				{
				}
			}

			// The header is repainted even when refocusing the grid failed.
			this.InvalidateItem();
		}

		void IValueListOwner.OnSelectedItemChanged()
		{
		}

		void IValueListOwner.OnSelectionChangeCommitted()
		{
			UltraGrid grid = ((IValueListOwner)this).Control as UltraGrid;

			if ( grid == null )
				return;

			// The fix, unfix and unfix-all entries are shared marker objects and are compared by
			// reference. Other entries carry the column or group to swap with.
			int selectedIndex = ((IValueList)grid.SwapDropDown).SelectedItemIndex;
			object valueListItemValue = ((IValueList)grid.SwapDropDown).GetValue(selectedIndex);

			if (valueListItemValue != null)
			{
				ColScrollRegion csRegion = this.Band.Layout.ActiveColScrollRegion;

				// Fix only acts when the header is not already fixed, so selecting it twice does
				// not toggle back.
				if (UltraGridBand.SWAP_DROPDOWN_ITEM_FIX_HEADER == valueListItemValue)
				{
					if (!this.FixedResolved)
						this.OnFixedHeaderIndicatorClicked(csRegion);

					return;
				}

				// After unfixing, the header is scrolled into the active region, because it may
				// now sit outside the visible area.
				if (UltraGridBand.SWAP_DROPDOWN_ITEM_UNFIX_HEADER == valueListItemValue)
				{
					if (this.FixedResolved)
						this.OnFixedHeaderIndicatorClicked(csRegion);

					if (csRegion != null)
						csRegion.ScrollHeaderIntoView(this, false);

					return;
				}

				// Unfix-all does not return. The value is not a column or group, so the swap casts
				// below fail and nothing further happens.
				if (UltraGridBand.SWAP_DROPDOWN_ITEM_UNFIX_ALL_HEADERS == valueListItemValue && this.Band != null)
				{
					this.Band.UnfixAllHeaders();
				}

				if (this.IsGroup)
				{						
					UltraGridGroup group =  valueListItemValue as UltraGridGroup ;
					if (null != group)
					{
						this.Swap(group.Header);
					}
				}
				else
				{
					UltraGridColumn column =  valueListItemValue as UltraGridColumn;
					if (null != column)
						this.Swap(column.Header);
				}
			}

			// The swap drop down is shared, so deactivate the value list from this header.
			//
			((IValueList)grid.SwapDropDown).DeActivate( this );
		}


		Infragistics.Win.UltraWinScrollBar.ScrollBarLook IValueListOwner.ScrollBarLook
		{
			get 
			{
				UltraGridLayout layout = ((IValueListOwner)this).Control is UltraGrid ? ((UltraGrid)((IValueListOwner)this).Control).DisplayLayout : null;
				return layout == null ? null : layout.ScrollBarLook;
			}
		}

		Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle  
		{
			get { return ScrollBarViewStyle.Default; }
		}

		EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle
		{
			get { return EmbeddableElementDisplayStyle.Default; }
		}
		#endregion

        #region ILayoutItem Members
        System.Drawing.Size Infragistics.Win.Layout.ILayoutItem.MinimumSize
        {
            get
            {
                IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider;

                // With no label, the header takes the content item's size, adjusted by
                // AccountForLabelPosition.
                if (LabelPosition.None == info.RowLayoutColumnInfo.LabelPositionResolved)
                    return LayoutUtility.AccountForLabelPosition(this.Band, info.ContentLayoutItem.MinimumSize);

                return this.MinimumSize;				
            }
        }

		/// <summary>
		/// Gets the overall minimum size.
		/// </summary>
		internal System.Drawing.Size MinimumSize
		{
			get
			{
				// Minimum label size. An explicit MinimumLabelSize wins for any dimension above 0;
				// the defaults below only fill in unset dimensions.
				IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider; 

				// The Pref size based on the label is done first since this can 
				// affect the label size.
				Size prefLabelSize = info.RowLayoutColumnInfo.MinimumLabelSize;

				// Now see if we have an explicitly sized area for the label.
				if (this.Band.AreColumnHeadersInSeparateLayoutArea)
				{
					// If the Width was not set, then set it to the minimum width of
					// the Column.
					//
					if (this.Band.CardView)
					{
						// In card view an unset width takes the column's MinWidth. The height
						// grows to the minimum content height unless the label is the only thing
						// shown.
						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = info.MinWidth;

						if (LabelPosition.LabelOnly != info.RowLayoutColumnInfo.LabelPositionResolved)
						{
							prefLabelSize.Height = Math.Max(prefLabelSize.Height, 
								info.MinimumSize.Height);
						}
					}

					// If the width is not set and the band is showing header labels, then...
					//
					else
					{
						// Header rows grow to the content's minimum width unless LabelOnly; an
						// unset height takes the header's Height.
						if (LabelPosition.LabelOnly != info.RowLayoutColumnInfo.LabelPositionResolved)
						{
							prefLabelSize.Width = Math.Max(prefLabelSize.Width, 
								info.MinimumSize.Width);
						}

						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = this.Height;
					}
				}

				// If we don't know exactly how big to make the labels, then just
				// let it represent itself.
				//
				else
				{
					// Unset sizes get cell spacing on both sides: spacing 3 and header minimum
					// height 18 give 24.
					Size prefHeaderSize = info.MinimumHeaderSize;
					int cellSpacing = this.Band.CellSpacingResolved;
					if (this.Band.CardView)
					{
						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = 2 * cellSpacing + prefHeaderSize.Height;

						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = 2 * cellSpacing + info.MinimumSize.Width;
					}
					else
					{
						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = 2 * cellSpacing + prefHeaderSize.Height;   

						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = 2 * cellSpacing + info.MinimumSize.Width;
					}
				}

                return prefLabelSize;
			}
		}

		/// <summary>
		/// Gets the overall maximum size.
		/// </summary>
		internal System.Drawing.Size MaximumSize
		{
			get
			{
				// Height is always 0. Width is capped at the column's MaxWidthActual in header
				// rows (not card view), or for left and right labels otherwise.
				Size maxLabelSize = new Size(0, 0);

				// Now see if we have an explicitly sized area for the label.
				UltraGridColumn column = this.Column;
				if (this.Band.AreColumnHeadersInSeparateLayoutArea)
				{
					if (!this.Band.CardView)
						maxLabelSize.Width = column.MaxWidthActual;
				}

				// If we don't know exactly how big to make the labels, then just
				// let it represent itself.
				//
				else
				{
					LabelPosition labelPos = column.RowLayoutColumnInfo.LabelPosition;

					if (LabelPosition.Left == labelPos ||
						LabelPosition.Right == labelPos)
					{
						maxLabelSize.Width = column.MaxWidthActual;
					}
				}

				return maxLabelSize;
			}
		}

		System.Drawing.Size Infragistics.Win.Layout.ILayoutItem.PreferredSize
		{
			get
			{
				IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider;

				if (LabelPosition.None == info.RowLayoutColumnInfo.LabelPositionResolved)
					return LayoutUtility.AccountForLabelPosition(this.Band, info.ContentLayoutItem.PreferredSize);

				return this.PreferredSize;
			}
		}

		/// <summary>
		/// Gets the overall preferred size.
		/// </summary>
		internal virtual System.Drawing.Size PreferredSize
		{
			get
			{
				// Preferred label size follows the same rules as MinimumSize, then is raised to at
				// least MinimumLabelSize.
				IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider; 

				// Get the size of the preferred area of the column header area.
				Size prefLabelSize = info.RowLayoutColumnInfo.PreferredLabelSize;

				// Now see if we have an explicitly sized area for the label.
				if (this.Band.AreColumnHeadersInSeparateLayoutArea)
				{
					// If the width is not set and the band is showing card labels, then...
					//
					if (this.Band.CardView)
					{
						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = info.PreferredHeaderSize.Width;
						
						if ( LabelPosition.LabelOnly !=	info.RowLayoutColumnInfo.LabelPositionResolved )
						{
							prefLabelSize.Height = Math.Max(prefLabelSize.Height, 
								info.PreferredHeaderSize.Height);
						}
					}

						// If the width is not set and the band is showing header labels, then...
						//
					else
					{
						if ( LabelPosition.LabelOnly !=	info.RowLayoutColumnInfo.LabelPositionResolved )
						{
							prefLabelSize.Width = Math.Max(prefLabelSize.Width, 
								info.PreferredSize.Width);
						}

						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = this.Height;
					}
				}

					// If we don't know exactly how big to make the labels, then just
					// let it represent itself.
					//
				else
				{
					Size prefHeaderSize = info.PreferredHeaderSize;
					int cellSpacing = this.Band.CellSpacingResolved;
					if (this.Band.CardView)
					{
						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = 2*cellSpacing + prefHeaderSize.Width;

						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = 2*cellSpacing + prefHeaderSize.Height;
					}
					else
					{
						if (prefLabelSize.Width <= 0)
							prefLabelSize.Width = 2*cellSpacing + prefHeaderSize.Width;

						// Non-card header rows use the header's Height, not the preferred header
						// height: spacing 2 and Height 20 give 24.
						if (prefLabelSize.Height <= 0)
							prefLabelSize.Height = 2*cellSpacing + this.Height;
					}
				}

				// Apply the minimum label size.
				//
				Size minLabelSize = info.RowLayoutColumnInfo.MinimumLabelSize;
				// The minimum is applied last, so it overrides a smaller explicit
				// PreferredLabelSize.
				prefLabelSize.Width = Math.Max( prefLabelSize.Width, minLabelSize.Width );
				prefLabelSize.Height = Math.Max( prefLabelSize.Height, minLabelSize.Height );
				return prefLabelSize;
			}
		}

        bool Infragistics.Win.Layout.ILayoutItem.IsVisible
        {
            get { return this.Column.IsVisibleInLayout; }
        }

        #endregion

        #region IGridBagConstraint Members

        Infragistics.Win.Layout.AnchorType Infragistics.Win.Layout.IGridBagConstraint.Anchor
        {
            get{ return Infragistics.Win.Layout.AnchorType.Center; }
        }

        Infragistics.Win.Layout.FillType Infragistics.Win.Layout.IGridBagConstraint.Fill
        {
            get { return Infragistics.Win.Layout.FillType.Both; }
        }

        Infragistics.Win.Layout.Insets Infragistics.Win.Layout.IGridBagConstraint.Insets
        {
            get 
            {
                return this.RowLayoutColumnInfo.LabelInsets;
            }
        }

        int Infragistics.Win.Layout.IGridBagConstraint.OriginX
        {
            get 
            {
                RowLayoutColumnInfo info = this.RowLayoutColumnInfo;

                if (!this.Band.AreColumnHeadersInSeparateLayoutArea || 
                    this is GroupHeader )
                {
                    // A right label occupies the last LabelSpan cells of the item's span: OriginX
                    // 2, SpanX 4, LabelSpan 1 gives 5.
                    if (LabelPosition.Right == info.LabelPositionResolved)
                        return info.OriginXResolved + info.SpanXResolved - info.LabelSpanResolved; 
                }

                return info.OriginXResolved;
            }
        }

        int Infragistics.Win.Layout.IGridBagConstraint.OriginY
        {
            get 
            { 
                RowLayoutColumnInfo info = this.RowLayoutColumnInfo;

                if (!this.Band.AreColumnHeadersInSeparateLayoutArea || 
                    this is GroupHeader )
                {
                    // A bottom label sits in the last LabelSpan rows of the span, matching OriginX
                    // for right labels.
                    if (LabelPosition.Bottom == info.LabelPositionResolved)
                        return info.OriginYResolved + info.SpanYResolved - info.LabelSpanResolved;
                }

                return info.OriginYResolved;
            }
        }

        int Infragistics.Win.Layout.IGridBagConstraint.SpanX
        {
            get 
            { 
                RowLayoutColumnInfo info = this.RowLayoutColumnInfo;

                // Left and right labels take only LabelSpan columns. In a separate header area,
                // except for groups, the header spans the item's full width.
                if (!this.Band.AreColumnHeadersInSeparateLayoutArea || 
                    this is GroupHeader )
                {
                    LabelPosition pos = info.LabelPositionResolved;
                    if (LabelPosition.Left == pos || LabelPosition.Right == pos )
                        return info.LabelSpanResolved;
                }

                return info.SpanXResolved;
            }
        }

        int Infragistics.Win.Layout.IGridBagConstraint.SpanY
        {
            get
            { 
                RowLayoutColumnInfo info = this.RowLayoutColumnInfo;

                if (!this.Band.AreColumnHeadersInSeparateLayoutArea || 
                    this is GroupHeader )
                {
                    LabelPosition pos = info.LabelPositionResolved;
                    if (LabelPosition.Top == pos || LabelPosition.Bottom == pos )
                        return info.LabelSpanResolved;
                }

                return info.SpanYResolved;
            }
        }

        float Infragistics.Win.Layout.IGridBagConstraint.WeightX
        {
            get 
            {
                IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider;

                // The header shares the extra width only in a separate non-card header area or
                // when the label is the only thing shown. Otherwise it gets weight 0 and the cell
                // takes the extra width.
                if (this.Band.AreColumnHeadersInSeparateLayoutArea && !this.Band.CardView)
                    return info.HeaderConstraint.WeightX;

                if (LabelPosition.LabelOnly == info.RowLayoutColumnInfo.LabelPositionResolved)
                    return info.HeaderConstraint.WeightX;

                return 0.0f;
            }
        }

        float Infragistics.Win.Layout.IGridBagConstraint.WeightY
        {
            get 
            {
                IProvideRowLayoutColumnInfo info = this.RowLayoutColumnInfoProvider;

                // Extra height is shared only in the card-view header area or for LabelOnly.
                if (this.Band.AreColumnHeadersInSeparateLayoutArea && this.Band.CardView)
                    return info.HeaderConstraint.WeightY;

                if (LabelPosition.LabelOnly == info.RowLayoutColumnInfo.LabelPositionResolved)
                    return info.HeaderConstraint.WeightY;

                return 0.0f;
            }
        }
        #endregion

		#region SetFocusAndActivate

		/// <summary>
		/// Called by the UI element when the left mouse button goes down or the path
		/// is casted to the grid via SetFocusAndActivateToElement.
		/// </summary>
		/// <param name="byMouse">Indicate if the request emanated from a left mouse button down cycle</param>
		/// <param name="enterEditMode"> Indicate if the element should enter edit mode</param>
		/// <param name="byTabKey">Indicate if the request emanated from the tab key</param>
		/// <param name="element">The element that was clicked</param>
		internal override bool SetFocusAndActivate( bool byMouse, bool enterEditMode, bool byTabKey, UIElement element )
		{ 
			// Only UltraGrid supports header activation; other grids throw.
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if ( grid == null )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_37") );

			// If the header is already active, this method returns true.
			// 
			if ( this.Activate() )
				return true;

			// A header already active or already editing reports a cancel and is not entered into
			// edit mode again.
			if ( this.IsInEditMode )
				return true;

			// don't do anything else if neither of these flags is set
			//
			if ( enterEditMode || byTabKey )
			{
				// The band header never becomes the pivot item for range selection.
				this.EnterEditMode( byMouse, false, element as HeaderUIElement );

				if (!(this is BandHeader))
					grid.SetPivotItem(this, false);
			}

			return false;
		}

		#endregion SetFocusAndActivate

        #region Pinned
        /// <summary>
        /// Determines whether the header is pinned (or fixed)
        /// </summary>
		public virtual bool Fixed
        {
            get { return this.isHeaderFixed; }
			
			set
			{
                // Setting Fixed bumps the band's fixed-header version so layouts are rebuilt; the
                // Internal setters below skip both the bump and the notification.
                if (value != this.isHeaderFixed)
				{
                    this.isHeaderFixed = value;

					// Since UIElement sizes are affected by this flag, 
					// we need to bump band's verify version number.
					//
					if ( this.Band != null)
                        this.Band.BumpFixedHeadersVerifyVersion(true);

                    this.NotifyPropChange(PropertyIds.Fixed);
				}
			}
        }

		/// <summary>
		/// Sends a change notification for the Fixed property without a value change.
		/// </summary>
		internal void NotifyFixedChanged()
		{
			this.NotifyPropChange(PropertyIds.Fixed);
		}

		/// <summary>
		/// Forces an internal set without notifications.
		/// </summary>
		internal void InternalSetFixed(bool val)
		{
			this.isHeaderFixed = val;
		}
		internal void InternalSetFixOnRight( DefaultableBoolean val )
		{
			this.fixOnRight = val;
		}

		internal void InternalSetVisiblePosValue( int val )
		{
			this.visiblePos = val;
		}

        /// <summary>
        /// Indicates if the Fixed has changed from its default
        /// </summary>
        protected bool ShouldSerializeFixed()
        {
            return this.isHeaderFixed == true;
        }

        /// <summary>
        /// Resets the Fixed back to its original default setting
        /// </summary>
        public virtual void ResetFixed()
        {
            this.Fixed = false;
        }


        /// <summary>
        /// Returns or sets the location and/or visibility of the fixed header row selector indicator. The indicator allows users to toggle the header's fixed status.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the FixedHeaderIndicator property to get or set the location and/or visibility of the fixed header indicator that allows the user to toggle the header's fixed status. You can use an indicator located within a row selector to allow fixing and unfixing of the associated header. Since the location of the indicator can be controlled, you can also forbid this.  
        /// </p>
        /// </remarks>
        public virtual FixedHeaderIndicator FixedHeaderIndicator
        {
            get { return this.fixedHeaderIndicator; }

            set
            {
                if (value != this.fixedHeaderIndicator)
                {
                    // Undefined enum values are rejected with InvalidEnumArgumentException.
                    if (!Enum.IsDefined(typeof(FixedHeaderIndicator), value))
						throw new System.ComponentModel.InvalidEnumArgumentException("FixedHeaderIndicator", (int)value, typeof(FixedHeaderIndicator));

					this.fixedHeaderIndicator = value;

                    this.NotifyPropChange(PropertyIds.FixedHeaderIndicator);
                }
            }
        }

        /// <summary>
        /// Indicates if the FixedHeaderIndicator has changed from its default
        /// </summary>
        protected bool ShouldSerializeFixedHeaderIndicator()
        {
            return this.fixedHeaderIndicator != FixedHeaderIndicator.Default;
        }

        /// <summary>
        /// Resets the FixedHeaderIndicator back to its original default setting
        /// </summary>
        public virtual void ResetFixedHeaderIndicator()
        {
            this.FixedHeaderIndicator = FixedHeaderIndicator.Default;
        }


        internal FixedHeaderIndicator FixedHeaderIndicatorResolved
        {
            get
            {
                // Band headers, grouped columns, row layout and exclusive regions never show the
                // indicator, whatever is set.
                if (this as BandHeader != null)
                    return FixedHeaderIndicator.None;
                else if (this is ColumnHeader && Column.GroupResolved != null)
                    return FixedHeaderIndicator.None;

				if ( this.Band.UseRowLayoutResolved )
					return FixedHeaderIndicator.None;

                if ( this.ExclusiveColScrollRegionResolved != null )
                    return FixedHeaderIndicator.None;

                // Precedence: header setting, then band override, then layout override, then
                // Button.
                if (this.FixedHeaderIndicator != FixedHeaderIndicator.Default)
                    return this.FixedHeaderIndicator;

                if (this.Band.HasOverride && this.Band.Override.ShouldSerializeFixedHeaderIndicator() == true)
                    return this.Band.Override.FixedHeaderIndicator;

                if (this.Band.Layout.HasOverride && this.Band.Layout.Override.ShouldSerializeFixedHeaderIndicator() == true)
                    return this.Band.Layout.Override.FixedHeaderIndicator;

                return FixedHeaderIndicator.Button;
            }
        }

        internal bool FixedResolved
        {
            get
            {
                // A column inside a group has no fixed state of its own; it reports its group
                // header's.
                if (this as ColumnHeader != null)
                {
                    UltraGridColumn column = this.Column;

                    if (column.GroupResolved != null)
                        return column.GroupResolved.Header.FixedResolved;
                }

                // A header counts as fixed only if it is set Fixed, the band uses fixed headers,
                // is not in row layout, and the header is not tied to an exclusive region.
                if (this.Fixed == false
					|| this as BandHeader != null 
					|| this.Band == null 
					|| this.Band.UseFixedHeaders == false
					|| this.Band.UseRowLayoutResolved
                    || this.ExclusiveColScrollRegionResolved != null)
					return false;

				return true;
            }
        }

		internal void OnFixedHeaderIndicatorClicked(ColScrollRegion csr)
		{
			// Toggles the fixed state of a column or group header on the given region. Band
			// headers and a null region are ignored.
			if (csr == null)
				return;

			if (this as ColumnHeader == null && this as GroupHeader == null)
				return;

			UltraGridBase grid = this.Band.Layout.Grid;

			// Captured before Fixed changes. The new visible position is computed from the fixed
			// block as it was before the toggle.
			HeaderBase lastLeftFixedHeader = this.Band.GetLastLeftFixedHeader(csr);
			HeaderBase firstRightFixedHeader = this.Band.GetFirstRightFixedHeader(csr);
			HeaderBase newHeader;

			// The Before events are given a clone whose fixed flag already holds the new state.
			// This header is not touched until the event passes. A null clone aborts the toggle.
			if (this as ColumnHeader != null)
			{
				UltraGridColumn col = this.Column.Clone();

				if (col == null)
					return;

				newHeader = col.Header;
			}
			else if (this as GroupHeader != null)
			{
				UltraGridGroup group = this.Group.Clone(false);

				if (group == null)
					return;

				newHeader = group.Header;
			}
			else
				return;

			if (newHeader == null)
				return;

			// Flip the isHeaderFixed property
			newHeader.isHeaderFixed = this.Fixed == true ? false : true;

			// Cancelling either Before event leaves both the fixed flag and the visible position
			// unchanged.
			if (this as ColumnHeader != null)
			{
				BeforeColPosChangedEventArgs beforeColEvent = new BeforeColPosChangedEventArgs(
					PosChanged.Moved, 
					new ColumnHeader[] { (ColumnHeader)newHeader },
					PosChangedType.FixedStateChanged );				
				
				grid.FireBeforeColPosChanged( beforeColEvent );
				
				if (beforeColEvent.Cancel == true)
					return;
			}
			else if (this as GroupHeader != null)
			{
				BeforeGroupPosChangedEventArgs beforeGroupEvent = new BeforeGroupPosChangedEventArgs(
					PosChanged.Moved,
					new GroupHeader[] { (GroupHeader)newHeader },
					PosChangedType.FixedStateChanged);

				grid.FireBeforeGroupPosChanged(beforeGroupEvent);

				if (beforeGroupEvent.Cancel == true)
					return;
			}

            // To determine the visible position of this header if it needs to be moved,
            // we first have to determine the last item pinned left, if any.
            //
            if (newHeader.isHeaderFixed)
            {
                int newVisiblePosValue;

				// Fixing on the left places the header right after the last left-fixed header, or
				// at 0. On the right it goes just before the first right-fixed header, or at the
				// last visible header's position.
				if (this.FixOnRightResolved)
				{
					newVisiblePosValue = firstRightFixedHeader == null ? this.Band.OrderedHeaders.LastVisibleHeader.VisiblePosition : firstRightFixedHeader.VisiblePosition - 1;
				}
				else
				{
					newVisiblePosValue = lastLeftFixedHeader == null ? 0 : lastLeftFixedHeader.VisiblePosition + 1;
				}

                // Fixed is set before VisiblePosition. The position change is then made on a
                // header that already counts as fixed.
                this.Fixed = true;

                this.VisiblePosition = newVisiblePosValue;
                
            }
            else
            {
                int newVisiblePosValue;

				// Unfixing takes the boundary position itself. With left-fixed headers at 0, 1, 2,
				// unfixing the one at 0 moves it to 2, just after the remaining fixed pair.
				if (this.FixOnRightResolved)
				{
					newVisiblePosValue = firstRightFixedHeader == null ? this.Band.OrderedHeaders.LastVisibleHeader.VisiblePosition : firstRightFixedHeader.VisiblePosition;
				}
				else
				{
					newVisiblePosValue = lastLeftFixedHeader == null ? 0 : lastLeftFixedHeader.VisiblePosition;
				}

                this.Fixed = false;
                this.VisiblePosition = newVisiblePosValue;
            }

			csr.ScrollHeaderIntoView(this, false);

			// The After events carry this header, not the clone that the Before events saw.
			if (this as ColumnHeader != null)
			{
				AfterColPosChangedEventArgs afterColEvent = new AfterColPosChangedEventArgs(
					PosChanged.Moved, 
					new ColumnHeader[] { (ColumnHeader)this },
					PosChangedType.FixedStateChanged );				
				
				grid.FireAfterColPosChanged( afterColEvent );
			}
			else if (this as GroupHeader != null)
			{
				AfterGroupPosChangedEventArgs afterGroupEvent = new AfterGroupPosChangedEventArgs(
					PosChanged.Moved,
					new GroupHeader[] { (GroupHeader)this },
					PosChangedType.FixedStateChanged);

				grid.FireAfterGroupPosChanged(afterGroupEvent);
			}
		}
        #endregion Pinned

		#region ToolTip

		/// <summary>
		/// Returns or sets the text to be displayed in a tooltip when the mouse is hovered over the header.
		/// </summary>
		[LocalizedDescription("LD_Header_P_ToolTipText")]
		[Localizable(true)]
		public string ToolTipText
		{
			get
			{
				return this.toolTipText;
			}

			set
			{
				if (this.toolTipText != value)
				{
					this.toolTipText = value;

					this.NotifyPropChange(PropertyIds.ToolTipText);
				}
			}
		}

        /// <summary>
		/// Indicates if the ToolTipText has changed from its default
		/// </summary>
		protected bool ShouldSerializeToolTipText()       
		{
			// An empty string counts as unset, just like null.
			if (this.toolTipText != null)
				return this.toolTipText.Length > 0;
			else
				return false;
		}

		/// <summary>
		/// Resets the ToolTipText back to its original default setting
		/// </summary>
		public void ResetToolTipText()       
		{
			this.ToolTipText = null;
		}

		internal TipStyle TipStyleHeaderResolved
		{
			get { return this.Band.TipStyleHeaderResolved; }
		}

		#endregion ToolTip

        #region UltraGridLayout

		internal UltraGridLayout Layout
		{
			get
			{
				UltraGridBand band = this.Band;

				// Null until the header belongs to a band.
				return band == null ? null : band.Layout;
			}
		}

		#endregion UltraGridLayout

		#region HasHotTrackingAppearances
		internal bool HasHotTrackingAppearances
		{
			get
			{
				UltraGridBand band = this.Band;

				if (null != band)
					return band.HasBLOverrideAppearance(UltraGridOverride.OverrideAppearanceIndex.HotTrackHeaderAppearance, StyleUtils.GetHeaderRole(this, false), Infragistics.Win.AppStyling.RoleState.Normal);

				return false;
			}
		}
		#endregion //HasHotTrackingAppearances

		#region TextOrientation

		/// <summary>
		/// Returns or sets a value that specifies the text orientation in a band or column header. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to easily orient the header text in a different angle. For example, by default, U.S. English, has text that is written horizontally from left to right. You can use this property to reorient the text vertically from bottom to top, or from top to bottom, and other angles. By default, the property is set to the null, which means it does not perform any reorientation.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_Header_P_TextOrientation")]
		public TextOrientationInfo TextOrientation
		{
			get
			{
				return this.textOrientation;
			}

			set
			{
				// Compared with object.Equals, so an equal orientation object does not raise a
				// change.
				if (object.Equals(this.textOrientation, value))
					return;

				this.textOrientation = value;

				this.NotifyPropChange(PropertyIds.TextOrientation);
			}
		}

        /// <summary>
		/// Indicates if the TextOrientation has changed from its default
		/// </summary>
		protected bool ShouldSerializeTextOrientation()       
		{
			return this.textOrientation != null;
		}

		/// <summary>
		/// Resets the TextOrientation back to its original default setting
		/// </summary>
		public void ResetTextOrientation()       
		{
			this.TextOrientation = null;
		}

		/// <summary>
		/// TextOrientationResolved resolves this actual text orientation to use when the header text is painted.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextOrientationInfo TextOrientationResolved
		{
			get
			{
				// An explicit orientation wins; otherwise the header type's default applies.
				if (this.ShouldSerializeTextOrientation())
					return this.TextOrientation;

				return this.DefaultTextOrientation;
			}
		}
		#endregion //TextOrientation

		#region FixOnRight

		/// <summary>
		/// Gets or sets a value that specifies whether headers that are fixed should also
		/// be fixed on the right side of the row instead of the left.
		/// </summary>
		public DefaultableBoolean FixOnRight
		{
			get
			{
				return this.fixOnRight;
			}
			set
			{
				if ( this.fixOnRight == value )
					return;

				// The enum is validated only when the value differs from the current one.
				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.fixOnRight = value;

				// Since UIElement sizes are affected by this flag, 
				// we need to bump band's verify version number.
				//
				if ( null != this.Band )
					this.Band.BumpFixedHeadersVerifyVersion(true);

				this.NotifyPropChange( PropertyIds.FixOnRight );
			}
		}

		/// <summary>
		/// Indicates if the FixOnRight has changed from the default setting.
		/// </summary>
		/// <returns>Returns true if the property should be serialized.</returns>
		protected bool ShouldSerializeFixOnRight()
		{
			return this.fixOnRight != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the FixOnRight setting back to its original default.
		/// </summary>
		public void ResetFixOnRight()
		{
			this.FixOnRight = DefaultableBoolean.Default;
		}

		/// <summary>
		/// <b>Read-Only: </b> Returns true if FixOnRight has been set, or if FixHeadersOnRight has been set on the override(s).
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool FixOnRightResolved
		{
			get
			{
				// Precedence: header, band override, layout override. Anything unset means fixed
				// on the left.
				if ( this.ShouldSerializeFixOnRight( ) )
					return this.FixOnRight == DefaultableBoolean.True;

				UltraGridBand band = this.Band;

				if ( null != band )
				{
					if ( band.HasOverride && band.Override.ShouldSerializeFixHeadersOnRight( ) )
						return band.Override.FixHeadersOnRight == DefaultableBoolean.True;

					if ( band.Layout.HasOverride && band.Layout.Override.ShouldSerializeFixHeadersOnRight( ) )
						return band.Layout.Override.FixHeadersOnRight == DefaultableBoolean.True;
				}

				return false;
            }
		}

		#endregion //FixOnRight

		#region RowLayoutColumnInfo

		/// <summary>
		/// Returns the associated RowLayoutColumnInfo object (or null if none). Always null for UltraGridGroup. 
		/// </summary>
		protected internal virtual RowLayoutColumnInfo RowLayoutColumnInfo 
		{
			get 
			{
				if (null == this.Column)
					return null;

				return this.Column.RowLayoutColumnInfo;
			}
		}

		internal IProvideRowLayoutColumnInfo RowLayoutColumnInfoProvider
		{
			get
			{
				// Every IProvideRowLayoutColumnInfo member forwards to the column, or to the group
				// when there is no column.
				IProvideRowLayoutColumnInfo provider = this.Column;

				if (null == provider)
					provider = this.Group;

				return provider;
			}
		}

		#region IProvideRowLayoutColumnInfo Members

		UltraGridBand IProvideRowLayoutColumnInfo.Band
		{
			get { return this.RowLayoutColumnInfoProvider.Band; }
		}

		RowLayoutColumnInfo IProvideRowLayoutColumnInfo.RowLayoutColumnInfo
		{
			get 
			{
				// Returns null whenever this header's own RowLayoutColumnInfo is null, even if the
				// provider has one.
				return (this.RowLayoutColumnInfo == null) ? null : 
					this.RowLayoutColumnInfoProvider.RowLayoutColumnInfo;
			}
		}

		int IProvideRowLayoutColumnInfo.MinWidth
		{
			get { return this.RowLayoutColumnInfoProvider.MinWidth; }
		}

		/// <summary>
		/// The minimum size of the cell and header part of the column
		/// </summary>
		Size IProvideRowLayoutColumnInfo.MinimumHeaderSize
		{
			get { return this.RowLayoutColumnInfoProvider.MinimumHeaderSize; }
		}

		/// <summary>
		/// Returns the overall minimum size that takes into account the LabelPosition setting
		/// </summary>
		Size IProvideRowLayoutColumnInfo.MinimumSize
		{
			get { return this.RowLayoutColumnInfoProvider.MinimumSize; }
		}

		/// <summary>
		/// The preferred size of the cell and header part of the column
		/// </summary>
		Size IProvideRowLayoutColumnInfo.PreferredHeaderSize
		{
			get { return this.RowLayoutColumnInfoProvider.PreferredHeaderSize; }
		}

		/// <summary>
		/// Returns the overall preferred size that takes into account the LabelPosition setting
		/// </summary>
		Size IProvideRowLayoutColumnInfo.PreferredSize
		{
			get { return this.RowLayoutColumnInfoProvider.PreferredSize; }
		}

		Infragistics.Win.Layout.IGridBagConstraint IProvideRowLayoutColumnInfo.HeaderConstraint
		{
			get { return this.RowLayoutColumnInfoProvider.HeaderConstraint; }
		}

		Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.HeaderLayoutItem
		{
			get { return this.RowLayoutColumnInfoProvider.HeaderLayoutItem; }
		}

		Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ContentLayoutItem
		{
			get { return this.RowLayoutColumnInfoProvider.ContentLayoutItem; }
		}

		HeaderBase IProvideRowLayoutColumnInfo.Header
		{
			get { return this.RowLayoutColumnInfoProvider.Header; }
		}

		Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ResizeLayoutItem
		{
			get { return this.RowLayoutColumnInfoProvider.ResizeLayoutItem; }
		}
		#endregion IProvideRowLayoutColumnInfo Members


		#endregion RowLayoutColumnInfo

		#region ILayoutChildItem
		Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.AssociatedGroup
		{
			get { return null; }
		}

		Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.ParentGroup
		{
			get { return UltraGridGroup.GetLayoutGroup( this.Band, this ); }
		}

		Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.GetDropGroup( Infragistics.Win.Layout.GridBagLayoutDragStrategy.DropLocation dropLocation )
		{
			return ((Infragistics.Win.Layout.ILayoutChildItem)this).ParentGroup;
		}
		#endregion //ILayoutChildItem

		#region Activate

		/// <summary>
		/// Makes this header the active header.
		/// </summary>
		/// <returns>Returns true if the operation was cancelled.</returns>
		public bool Activate()
		{
			// Returns true when activation did not happen: wrong layout, disabled, a refused
			// deactivation, or a cancelled set. Returns false when the header is active, including
			// when it already was.
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if ( grid == null )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_37") );

			// Only the display layout can have an active header. Print or export layouts report a
			// cancel.
			if ( !this.Layout.IsDisplayLayout )
			    return true;

			// do nothing if already active
			//
            if (this.Layout.ActiveHeader == this)
				return false;

			if ( this.IsDisabled )
				return true;

			HeaderBase oldActiveHeader = this.Layout.ActiveHeader;

			// exit any existing edit mode
			//
			if (!this.Layout.ExitEditModeHelper(true, true))
				return true;
			
			// Exiting edit mode can run user code that disables this header, so the check is
			// repeated.
			if ( this.IsDisabled )
				return true;

			// The old header is deactivated first. If it is still active afterwards, the change
			// was refused and activation stops.
			grid.ActiveHeader = null;

			// Bail out if exiting edit mode destroyed the grid.
			//
			if (this.Layout.Grid == null)
				return true;

			if (null != this.Layout.ActiveHeader)
				return true;

			if (this.Layout.Grid == null)
				return true;

			// set the active header
			//
			grid.ActiveHeader = this;

			// The activation may have been cancelled.
			//
            if (grid.ActiveHeader != this)
				return true;

			// Activating a header bound to an exclusive region also moves the active column region
			// there, so the header can be scrolled into view.
			ColScrollRegion exclusiveColScrollRegion = this.ExclusiveColScrollRegionResolved;
			ColScrollRegion oldColScrollRegion = this.Layout.Grid.ActiveColScrollRegion;

			// set the active col scroll region and scroll the header into view
			//
			if ( null != exclusiveColScrollRegion )
				this.Layout.Grid.ActiveColScrollRegion = exclusiveColScrollRegion;

			this.Layout.Grid.ActiveColScrollRegion.ScrollHeaderIntoView( this, false );

			if ( null != oldActiveHeader )
				oldActiveHeader.InvalidateItemAllRegions(false);

			this.InvalidateItemAllRegions(false);

			return false;		
		}

		#endregion //Activate

		#region AllowEditing

		/// <summary>
		/// Gets or sets a value that determines whether the header's value will allow
		/// editing of the header.
		/// </summary>
		[LocalizedDescription("LD_HeaderBase_P_AllowEditing")]
		[LocalizedCategory("LC_Behavior")]
		public AllowHeaderEditing AllowEditing
		{
			get
			{
				return this.allowEditing;
			}
			set
			{
				if (this.allowEditing == value)
					return;

				if (!Enum.IsDefined(typeof(AllowHeaderEditing), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("AllowEditing", (int)value, typeof(AllowHeaderEditing));

				this.allowEditing = value;

				this.NotifyPropChange(PropertyIds.AllowEditing);
			}
		}

		/// <summary>
		/// Indicates if the AllowEditing has changed from its default
		/// </summary>
		/// <returns>Returns true if the property has been set.</returns>
		protected bool ShouldSerializeAllowEditing()       
		{
			return this.allowEditing != AllowHeaderEditing.Default;
		}

		/// <summary>
		/// Resets the AllowEditing back to its original default setting
		/// </summary>
		public void ResetAllowEditing()       
		{
			AllowEditing = AllowHeaderEditing.Default;
		}

		/// <summary>
		/// AllowEditingResolved resolves the value of the AllowEditing property if the
		/// value is not explicitly set for this object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal AllowHeaderEditing AllowEditingResolved
		{
			get
			{
				// If the TextOrientation is not horizontal, the header will not allow editing.
				TextOrientationInfo textOrientation = this.TextOrientationResolved;
				// Any set orientation other than Horizontal turns editing off, whatever is set.
				if (textOrientation != null && 
					false == object.Equals(textOrientation, TextOrientationInfo.Horizontal))
				{
					return AllowHeaderEditing.None;
				}

				// Don't allow editing when the header is disabled.
				//
				if ( !this.Enabled )
					return AllowHeaderEditing.None;

				// Disabled headers never edit, even with an explicit setting. The explicit value
				// wins over the overrides only after these checks.
				if (this.ShouldSerializeAllowEditing())
					return this.AllowEditing;

				// If the value was not set, try resolving it from the overrides.
				UltraGridBand band = this.Band;
				if (null != band)
				{
					AllowHeaderEditing headerAllowEditing = AllowHeaderEditing.Default;

					// The override property is chosen by header kind; other kinds leave the value
					// at Default.
					if (band.HasOverride)
					{
						if (this is ColumnHeader)
							headerAllowEditing = band.Override.AllowEditingColumnHeaders;

						else if (this is GroupHeader)
							headerAllowEditing = band.Override.AllowEditingGroupHeaders;

						else if (this is BandHeader)
							headerAllowEditing = band.Override.AllowEditingBandHeaders;
					}

					if (AllowHeaderEditing.Default != headerAllowEditing)
						return headerAllowEditing;
					
					UltraGridLayout layout = band.Layout;

					AllowHeaderEditing layoutAllowEditing = AllowHeaderEditing.Default;

					if (layout.HasOverride)
					{
						if (this is ColumnHeader)
							layoutAllowEditing = layout.Override.AllowEditingColumnHeaders;

						else if (this is GroupHeader)
							layoutAllowEditing = layout.Override.AllowEditingGroupHeaders;

						else if (this is BandHeader)
							layoutAllowEditing = layout.Override.AllowEditingBandHeaders;
					}

					if (AllowHeaderEditing.Default != layoutAllowEditing)
						return layoutAllowEditing;
				}

				// Unset at every level means no editing.
				return AllowHeaderEditing.None;
			}
		}

		internal bool CanEnterEditMode
		{
			get
			{
				// Check the EditorResolved since headers can't have validation yet.
				UltraGridLayout layout = this.Layout;
				if (null != layout)
				{
					EmbeddableEditorBase editor = this.EditorResolved;

					// Even with editing allowed, an editor that cannot edit the header's data type
					// blocks edit mode.
					System.Type dataType = layout.HeaderEditorOwner.GetDataType(this);

					if (null != editor && false == editor.CanEditType(dataType))
						return false;
				}

				return this.ShouldUseEditor;
			}
		}

		#endregion //AllowEditing		

		#region EditMode Related

			#region CommitEditValue

		/// <summary>
		/// Commits the value in the editor to the caption.
		/// </summary>
		/// <returns>True if the caption did not change.</returns>
		internal bool CommitEditValue()
		{
			// The flag is saved and restored rather than reset, so a nested call does not clear it
			// for the outer one.
			bool wasInCommitEditValue = this.inCommitEditValue;
			this.inCommitEditValue = true;

			try
			{
				UltraGrid grid = this.Layout.Grid as UltraGrid;
				EmbeddableEditorBase editor = this.EditorResolved;

				if (null == editor)
					return false;

				string errorMessage = null;
				string oldCaption = this.Caption;
				string newCaption = null;
				Exception exception = null;

				try
				{
					// An invalid value does not block the commit. The raw edit text becomes the
					// caption instead of the parsed value.
					if (editor.IsValidValue(out errorMessage))
						newCaption = editor.Value.ToString();
					else
						newCaption = editor.CurrentEditText;
				}
				catch (DataFilterException)
				{
					// DataFilterException is passed on to the caller. Any other conversion error
					// is absorbed and the raw edit text is committed.
					throw;
				}
				catch (Exception ex)
				{
					exception = ex;
					errorMessage = "Value in editor is not valid.\n" + ex.Message;
					newCaption = editor.CurrentEditText;
				}

				this.Caption = newCaption;

				// True means the caption did not change. A missing editor returns false even
				// though nothing changed.
				return newCaption == oldCaption;
			}
			finally
			{
				this.inCommitEditValue = wasInCommitEditValue;
				this.InvalidateItemAllRegions(true);
			}
		}

			#endregion //CommitEditValue

			#region EnterEditMode
		/// <summary>
		/// Cause the header to enter edit mode.
		/// </summary>
		internal bool EnterEditMode(bool byMouse)
		{
			return this.EnterEditMode(byMouse, false, null);
		}

		internal bool EnterEditMode(bool byMouse, bool showingDropDown, HeaderUIElement headerElement)
		{
			// Returns true when edit mode was not entered: design mode, editing not allowed, focus
			// not obtained, selection clear cancelled, or the editor refusing. No editor or
			// already editing returns false.
			UltraGridLayout layout = this.Layout;
			UltraGridBase gridBase = layout == null ? null : layout.Grid;
			UltraGrid grid = gridBase as UltraGrid;

			if ( null == grid )
				throw new NotSupportedException( SR.GetString("LE_V2_NotSupportedException_309") );

			// Headers are never edited in design mode.
			if ( grid.DesignMode )
				return true;

			EmbeddableEditorBase editor = this.EditorResolved;

			// If no editor was resolved there's nothing to do here.
			if (null == editor)
				return false;

			if (this.IsInEditMode)
				return false;

			if ( !this.CanEnterEditMode )
				return true;

			Control xcontrol = this.Layout.Grid.ControlForGridDisplay;

			if (!xcontrol.ContainsFocus)
			{
				try
				{
					if (DisposableObject.HasSamePublicKey(xcontrol.GetType()))
						GridUtils.FocusControl(xcontrol);
					else
						xcontrol.Focus();
				}
				catch
				{
				}
			}

			// Focus may land on a child control, e.g. an editor already entering edit mode for
			// this same header. In that case this call bows out and leaves it to the first entry.
			if (!xcontrol.Focused)
			{
				if (!xcontrol.ContainsFocus)
					return true;

				if (editor.IsEnteringEditMode &&
					editor.ElementBeingEdited != null &&
					layout.HeaderEditorOwner.GetExternalContext(editor.ElementBeingEdited.OwnerContext) == this)
					return true;
			}

			RowScrollRegion activeRowScrollRegion = grid.ActiveRowScrollRegion;

			// Clear all selection, preserving the active row if this header is the pivot item.
			//
			bool cancelUpdate = grid.ClearAllSelected( this == activeRowScrollRegion.PivotItemInternal );

			// Let us know that the update has been cancelled
			if (cancelUpdate == true)
				return true;

			grid.ActiveColScrollRegion.ScrollHeaderIntoView(this, false);

			// call the method to enter the edit mode
			this.EnterEditorIntoEditMode(byMouse, headerElement);

			// isInEditMode follows what the editor actually did, not what was requested.
			if (false == editor.IsInEditMode)
			{
				this.isInEditMode = false;
				return true;
			}

			this.isInEditMode = true;

			this.InvalidateItem(this.Band.Layout.ActiveRowScrollRegion, this.Band.Layout.GetActiveColScrollRegion(false), true);

			return false;
		}

		internal bool EnterEditorIntoEditMode(bool byMouse, HeaderUIElement headerElement)
		{
			// Returns false only when the header element or its embedded editor element cannot be
			// found, or the element uses a different editor. Otherwise it returns true even if the
			// editor refused.
			this.InvalidateItem(this.Band.Layout.ActiveRowScrollRegion, this.Band.Layout.GetActiveColScrollRegion(false), true);

			UltraGridBand band = this.Band;
			UltraGridLayout layout = this.Layout;
			UltraGridBase gridBase = layout == null ? null : layout.Grid;
			UltraGrid grid = gridBase as UltraGrid;

			if (null == grid)
				return false;

			EmbeddableEditorBase editor = this.EditorResolved;

			if (null == editor)
				return false;

			this.Layout.EnsureUIElementRectInitialized();

			if (null == headerElement)
			{
				UIElement layoutElement = this.Layout.GetUIElement(true);

				if (null == layoutElement)
					return false;

				headerElement = this.GetUIElement(grid.ActiveRowScrollRegion, grid.ActiveColScrollRegion) as HeaderUIElement;

				if (null == headerElement)
					return false;
			}

			EmbeddableUIElementBase embeddableElement = headerElement.FindEmbeddableUIElement(false);

			if (null == embeddableElement)
				return false;

			// The element must already host the resolved editor, otherwise edit mode would start
			// on a different editor than the one resolved here.
			if (editor != embeddableElement.Editor)
				return false;

			this.Layout.HookIntoHeaderEditor(editor);

			// With wrapped header text, Enter inserts a line break instead of ending the edit.
			if (band.WrapHeaderTextResolved)
			{
				EditorWithText textEditor = editor as EditorWithText;
				if (null != textEditor)
					textEditor.AcceptsReturn = true;
			}

			if (!editor.IsInEditMode)
				this.Layout.LastAutoSizeEditEventArgs = null;

			bool enteredEditMode = false;
			// goingIntoEditModeByMouse is read by the enter-edit handlers, so it is set only for
			// the duration of the EnterEditMode call and then restored.
			bool wasGoingIntoEditModeByMouse = this.Layout.goingIntoEditModeByMouse;

			try
			{
				this.Layout.EmbeddableElementBeingEdited = embeddableElement;
				this.Layout.EmbeddableElementBeingEdited_ColScrollRegion = this.Layout.ActiveColScrollRegion;
				this.Layout.EmbeddableElementBeingEdited_RowScrollRegion = this.Layout.ActiveRowScrollRegion;
				this.Layout.goingIntoEditModeByMouse = byMouse;

				enteredEditMode = editor.EnterEditMode(embeddableElement);
			}
			finally
			{
				this.Layout.goingIntoEditModeByMouse = wasGoingIntoEditModeByMouse;

				// On failure the layout's record of the element being edited is cleared, so the
				// layout does not report a header edit that never started.
				if (!enteredEditMode)
				{
					this.Layout.EmbeddableElementBeingEdited = null;
					this.Layout.EmbeddableElementBeingEdited_ColScrollRegion = null;
					this.Layout.EmbeddableElementBeingEdited_RowScrollRegion = null;
					this.Layout.CellGoingIntoEditMode = null;
				}
			}

			if (enteredEditMode && editor.IsInEditMode)
			{
				this.InvalidateItem();

				if (editor.CanFocus)
				{
					try
					{
						editor.Focus();
					}
					catch
					{
					}
				}

				grid.Update();
			}

			return true;
		}
		#endregion //EnterEditMode   	

			#region ExitEditMode

		/// <summary>
		/// Exits the edit mode.
		/// </summary>
		/// <returns>True if successful, otherwise false.</returns>
		internal bool ExitEditMode()
		{
			return this.ExitEditMode(false);
		}

		internal bool ExitEditMode(bool cancellingEditOperation)
		{
			return this.ExitEditMode(cancellingEditOperation, false);	
		}

		
		/// <summary>
		/// Exits the edit mode.
		/// </summary>
		/// <param name="cancellingEditOperation">Indicates whether the action is canceling the edit operation.</param>
		/// <param name="forceExit">Forces exit edit operation even if its invalid.</param>
		/// <returns>True if exiting was cancelled, otherwise false.</returns>
		internal bool ExitEditMode(bool cancellingEditOperation, bool forceExit)
		{
			// Guards against re-entry while the editor is already exiting, e.g. from focus changes
			// it raises.
			if (this.isExitingEditMode)
				return false;

			if (false == this.IsInEditMode)
				return false;

			UltraGrid grid = this.Layout.Grid as UltraGrid;
			if (null == grid)
				return false;

			EmbeddableEditorBase editor = this.EditorResolved;

			if (null == editor)
			{
				// We have to do this here to make sure that the
				// UltraGridLayout enabled checking will work correctly
				this.Layout.EmbeddableElementBeingEdited = null;

				this.IsInEditMode = false;
				return false;
			}

			// Need to let the editor know whether we're really canceling the edit
			// operation.
			this.Layout.ForceExitEditOperationFlag = forceExit;
			this.Layout.CancellingEditOperationFlag = cancellingEditOperation;

			bool wasExitingSuccessful = false;
			
			// Read before exiting. Afterwards the editor no longer holds focus, so this is the
			// only way to know whether focus must be returned to the grid.
			bool editorTookFocus = editor.Focused;

			try
			{
				this.isExitingEditMode = true;
				wasExitingSuccessful = editor.ExitEditMode( forceExit, !cancellingEditOperation );
			}
			finally
			{
				this.isExitingEditMode = false;
			}
			
			// Need to do this here to make sure that the
			// UltraGridLayout enabled checking will work correctly
			if (wasExitingSuccessful)
				this.Layout.EmbeddableElementBeingEdited = null;

			// True means the editor refused to exit. Focus goes back to the editor, or to the grid
			// if the editor cannot take it.
			if (false == wasExitingSuccessful)
			{
				if (editor.CanFocus)
				{
					try
					{
						editor.Focus();
					}
					catch{}
				}
				else
				{ 
					try
					{
						if(null != this.Layout &&
						   null != this.Layout.Grid &&
						   this.Layout.Grid.CanFocus )
						{						 
							this.Layout.Grid.Focus();
						}
					}
					catch{}
				}

				return true;
			}

			this.IsInEditMode = false;

			// Focus is not moved while the grid is handling its own Leave.
			if ( !grid.inOnLeave && editorTookFocus )
			{
				try
				{
					GridUtils.FocusControlWithoutScrollingIntoView( this.Layout.Grid ); 
				}
				catch {}
			}

			this.InvalidateItemAllRegions(true); 

			return false;
		}

			#endregion //ExitEditMode

		#region HookValueChangedIntoEditor	
		internal void HookValueChangedIntoEditor(EmbeddableEditorBase editor)
		{
			// Unhooks first, so at most one editor has this handler attached. The editor must not
			// be null.
			this.UnhookValueChangedFromEditor();

			this.lastHookedEditor = editor;
			this.lastHookedEditor.ValueChanged += new EventHandler(this.LastHookedEditor_ValueChanged);
		}
		#endregion //HookValueChangedIntoEditor

			#region UnhookValueChangedFromEditor
		internal void UnhookValueChangedFromEditor()
		{
			if (null != this.lastHookedEditor)
			{
				this.lastHookedEditor.ValueChanged -= new EventHandler(this.LastHookedEditor_ValueChanged);
				this.lastHookedEditor = null;
			}
		}

			#endregion //UnhookValueChangedFromEditor

		#region IsActiveHeader
		internal bool IsActiveHeader
		{
			get { return this.Layout.ActiveHeader == this; }
		}
		#endregion //IsActiveHeader

		#region IsInEditMode

		internal bool IsInEditMode
		{
			get { return this.isInEditMode; }
			set 
			{ 
				if (value != this.isInEditMode)
				{
					this.isInEditMode = value;
				}
			}
		}

		internal virtual void OnAfterHeaderEnterEditMode()
		{
			this.isInEditMode = true;

			// Without an active proxy, the header's own embedded element is recorded as the
			// element being edited and the header is scrolled into view. With a proxy, both steps
			// are skipped.
			if (this.Layout.ActiveProxy == null)
			{
				HeaderUIElement headerUIElement = (HeaderUIElement)this.GetUIElement(
					this.Layout.ActiveRowScrollRegion, 
					this.Layout.ActiveColScrollRegion, 
					false);

				EmbeddableUIElementBase editor = 
					headerUIElement == null ? 
					null : 
					headerUIElement.FindEmbeddableUIElement(false);

				this.Layout.EmbeddableElementBeingEdited = editor;
				this.Layout.EmbeddableElementBeingEdited_ColScrollRegion = this.Layout.ActiveColScrollRegion;
				this.Layout.EmbeddableElementBeingEdited_RowScrollRegion = this.Layout.ActiveRowScrollRegion;
			}

			// Hook the value changed event of the editor.
			this.editValueChanged = false;
			this.HookValueChangedIntoEditor( this.EditorResolved );

			// Don't scroll into view if this is an editor proxy. 
			if (this.Layout.ActiveProxy == null)
				this.Layout.Grid.ActiveColScrollRegion.ScrollHeaderIntoView(this, false);

			// Keyboard entry selects all text. Mouse entry selects all only when the layout has an
			// override and the header can enter edit mode.
			bool bSelectAllProperty = !this.Layout.goingIntoEditModeByMouse;

			//Check for overrides.
			//
			if ( this.Layout.goingIntoEditModeByMouse && this.Layout.HasOverride)
			{					
				if ( this.CanEnterEditMode)
					bSelectAllProperty = true;
			}

			if ( bSelectAllProperty && this.IsInEditMode )
			{
				this.SelectAll();
			}

			this.Layout.InvalidateHotTrackedElement();
		}

		internal virtual void OnAfterHeaderExitEditMode()
		{
			// Both the layout's and this header's editor hooks are released. Either may be absent,
			// and both calls tolerate that.
			this.IsInEditMode = false;
			this.Layout.EmbeddableElementBeingEdited = null;

			this.editValueChanged = false;

			// May or may not have hooked into an editor previously. 
			// Call this method either way.
			this.Layout.UnHookFromHeaderEditor();

			this.UnhookValueChangedFromEditor();
            
			this.InvalidateItemAllRegions(true);

			this.Layout.InvalidateHotTrackedElement();
		}

		#region SelectAll
	

		/// <summary>
		/// Select all the text in this column header's editor
		/// </summary>
		public void SelectAll()
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if (null != editor && editor.SupportsSelectableText)
			{
				// Masked editors use their own SelectAll; others select from 0 to TextLength.
				if (editor is EditorWithMask)
				{
					((EditorWithMask)editor).SelectAll();
				}
				else
				{
					editor.SelectionStart = 0;
					editor.SelectionLength = editor.TextLength;
				}
			}
		}

		#endregion //SelectAll

		internal void ToggleEditMode()
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;
            
			if (null == grid)
				return;

			// Exit is requested in the non-cancelling form, so the current value is kept.
			if ( this.isInEditMode )
				this.ExitEditMode();
			else
				this.EnterEditMode( false );

            this.InvalidateItem();
		}
		#endregion //IsInEditMode

		#region LastHookedEditor_ValueChanged
		private void LastHookedEditor_ValueChanged(object sender, System.EventArgs e)
		{
			if (false == this.editValueChanged)
			{
				// set a flag
				this.editValueChanged = true;
			}
		}
		#endregion //LastHookedEditor_ValueChanged

		#endregion //EditMode Related

		#region Editor

		/// <summary>
		/// <p class="body">The Editor property indicates a specific editor to use with this column header.  Setting the Editor to null indicates that no value is specified.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body"> To customize an editor, create an open-standard Infragistics editor control and plug it into your Ultra WinGrid application. The necessary steps are simple and are fully documented in the online help file (<c>NETAdvantage for Windows Forms Editors.ahc</c>).</p>
		/// <p class="body">Values for an open-standard Infragistics editor can be stored in the objects's ValueList property. The ValueList can be shared across editors within the control and across multiple controls. This is useful when you have a common list of values (such as gender types, color values) that are to be displayed in multiple places within an application - for example, on a grid or a data entry form.</p>
		/// </remarks>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }

			set
			{
				// Header values are strings, so an editor that cannot handle String is rejected.
				// The check only runs once the header belongs to a layout.
				if (this.editor != value)
				{
					// Verify that the grid supports the type if possible.
					//
					if (this.Band != null && this.Band.Layout != null &&
						value != null && !UltraGridColumn.IsEditorAppropriate( value, typeof(String)))
					{
                        throw new ArgumentException(SR.GetString("LER_Exception_336", value.GetType().Name), "Editor");
					}

					// Exit any edit mode that this header is currently in
					//
					if ( this.IsInEditMode )
						this.ExitEditMode(false, true);

					// A running edit is force-exited before the swap, so the old editor is never
					// left in edit mode on this header.
					this.editor = value;

					this.DirtyCachedEditor();

					this.InvalidateItemAllRegions(true);
				}
			}
		}		

		private void DirtyCachedEditor()
		{
			// The grid element is only dirtied once the header belongs to a band with a layout.
			this.verifiedCachedEditorVersion--;

			// Mark the grid element dirty so it gets regenerated the next time it's used
			//
			UltraGridLayout layout = this.Layout;
			if (null != layout)
				layout.DirtyGridElement();
		}

		/// <summary>
		/// <b>Read-Only:</b> Returns the instance of the editor for this header (if one was explicitly specified), or the default for that editor type. 
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public EmbeddableEditorBase EditorResolved
		{
			get
			{
				// The IsInEditMode flag must be true, so
				// we don't return the editor between instances of editing.
				//			 
				if (null != this.lastEmbeddableEditor &&
					this.IsInEditMode)
				{
					// While editing, the editor cached at entry is returned. The instance that
					// entered edit mode is the one asked to exit, even if Editor or the layout's
					// HeaderEditor changed meanwhile.
					return this.lastEmbeddableEditor;
				}
				
				EmbeddableEditorBase editor = this.editor;				
				UltraGridLayout layout = this.Layout;
				
				if ( null == editor )
					editor = layout == null ? null : layout.HeaderEditor;

				// Every call outside edit mode refreshes the cache. Entering edit mode therefore
				// pins whatever was resolved last.
				this.lastEmbeddableEditor = editor;
				return editor;
			}
		}

		#endregion //Editor

		#region GetGrid
		private UltraGridBase GetGrid()
		{
			UltraGridLayout layout = this.Layout;
			return layout == null ? null : layout.Grid;
		}
		#endregion GetGrid

		#region GetExportText
		/// <summary>
		/// Method to get the text to be exported for the header if the user is exporting using ExcelExport.
		/// </summary>
		/// <returns>The text to export.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string GetExportText()
		{
			return this.GetExportText(this.Caption);
		}


		private string GetExportText(string headerCaption)
		{
			// Without an editor in use, the caption is exported as is.
			if (false == this.ShouldUseEditor)
				return headerCaption;

			EmbeddableEditorOwnerBase owner = this.Layout.HeaderEditorOwner;

			string textValue = null;

			EmbeddableEditorBase editor = this.EditorResolved;

			if (null != editor)
			{
				// The caption is first converted to the editor's value, the direction used when
				// the value is loaded into the editor.
				object dataValue = editor.GetDataFilteredDestinationValue( headerCaption,
					ConversionDirection.OwnerToEditor, owner, this );

				// When an editor assigns filter to a value list, that filter only applies for
				// rows.
				// 
				if ( null != editor.DataFilter )
				{
					// Use the EditorToDisplay direction to exclude value list filter
					// 
					bool dataFilterExists;
					string unused;
					bool filterResult;
					object filteredValue = editor.GetDataFilteredDestinationValue( dataValue, 
						ConversionDirection.EditorToDisplay, out dataFilterExists, owner, this, 
						out unused, false, false, out filterResult );

					// A string from the data filter is exported as is, skipping display text,
					// password and casing.
					if ( dataFilterExists && filterResult )
					{
						string str = filteredValue as string;
						if ( null != str )
							return str;
					}
				}

				// Always call DataValueToText as that will return the text represenation based
				// on the display style.
				//
				textValue = editor.DataValueToText( dataValue, owner, this );

				// No need to apply the character casing if the password char was applied.
				if (!EditorWithText.ApplyPasswordChar(owner, this, ref textValue))
					EditorWithText.ApplyCharacterCasing(owner, this, ref textValue);
			}

			// If the text is null then use the caption.
			//
			if ( null == textValue )
				textValue = headerCaption;

			return textValue;
		}
		#endregion //GetExportText

		#region ShouldUseEditor

		internal bool ShouldUseEditor						
		{
			get
			{
				// If an editor is explicitly specfied, then we need to
				// return true since we will be drawing using that editor
				if ( null != this.editor )
					return true;

				// Default and None fall through to false. An explicit editor returns true even
				// when editing is not allowed, since the header is drawn with it.
				switch (this.AllowEditingResolved)
				{
					case AllowHeaderEditing.Default:
						break;
					case AllowHeaderEditing.None:
						break;
					case AllowHeaderEditing.OnDoubleClick:
						return true;
					case AllowHeaderEditing.Manual:
						return true;
				}

				return false;
			}
		}

		#endregion

		#region HasDropDown

		internal bool HasDropDown
		{
			get
			{
				EmbeddableEditorBase editor = this.EditorResolved;

				if(editor != null)
					return editor.SupportsDropDown;

				return false;
			}
		}
		#endregion //HasDropDown

		#region FixedState
		internal FixedState FixedState
		{
			get
			{
				// Unfixed headers report None; fixed ones report the side from FixOnRightResolved.
				FixedState state = Infragistics.Win.UltraWinGrid.FixedState.None;

				bool isFixed = this.FixedResolved;

				//  If this header is fixed
				if (isFixed)
				{
					//  Determine on which side of the row this item is fixed
					state = this.FixOnRightResolved ? Infragistics.Win.UltraWinGrid.FixedState.FixedRight : Infragistics.Win.UltraWinGrid.FixedState.FixedLeft;
				}

				return state;
			}
		}
		#endregion //FixedState

		#region HeaderAccessibleObjectBase

		/// <summary>
		/// Accessible object representing a header.
		/// </summary>
		public class HeaderAccessibleObjectBase : AccessibleObjectWrapper
		{
			private HeaderBase header;
			private HeadersCollection.HeadersAccessibleObject parent;

			/// <summary>
			/// Creates a new accessible object for the specified header.
			/// </summary>
			/// <param name="header">The header represented by this object.</param>
			/// <param name="parent">The accessible object of the headers collection.</param>
			public HeaderAccessibleObjectBase(HeaderBase header, HeadersCollection.HeadersAccessibleObject parent)
			{
				// The exception names the first null argument, checking header before parent.
				if (header == null || parent == null)
					throw new ArgumentNullException(header != null ? "parent" : "header");

				this.header = header;
				this.parent = parent;
			}

			/// <summary>
			/// Gets the location and size of the accessible object in screen coordinates.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.parent.UIElement;

					if (element == null)
						return Rectangle.Empty;

					element = element.GetDescendant(typeof(HeaderUIElement), this.header);

					if (element == null)
						return Rectangle.Empty;

					Control control = element.Control;

					if (control == null)
						return Rectangle.Empty;

					// Screen coordinates of the visible clip rect; empty while the header has no
					// element or control.
					return control.RectangleToScreen(element.ClipRect);
				}
			}

			/// <summary>
			/// Returns the accessible child at the specified index.
			/// </summary>
			public override AccessibleObject GetChild(int index)
			{
				return null;
			}

			/// <summary>
			/// Returns the number of accessible children.
			/// </summary>
			public override int GetChildCount()
			{
				return 0;
			}

			/// <summary>
			/// Returns the object that has the keyboard focus.
			/// </summary>
			public override AccessibleObject GetFocused()
			{
				return null;
			}

			/// <summary>
			/// Returns the control used to marshal calls.
			/// </summary>
			protected override Control GetMarshallingControl()
			{
				return this.header.Band.Layout.Grid;
			}

			/// <summary>
			/// Returns the currently selected child.
			/// </summary>
			public override AccessibleObject GetSelected()
			{
				return null;
			}

			/// <summary>
			/// Gets a description of what the object does or how it is used.
			/// </summary>
			public override string Help
			{
				get { return null; }
			}

			/// <summary>
			/// Returns the child object at the specified screen coordinates.
			/// </summary>
			public override AccessibleObject HitTest(int x, int y)
			{
				return base.HitTest(x, y);
			}

			/// <summary>
			/// Gets or sets the object name.
			/// </summary>
			public override string Name
			{
				get
				{
					// An explicitly set name wins; otherwise the caption is announced.
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					return this.header.Caption;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Gets the parent of the accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get { return this.parent.AccessibleObject; }
			}

			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					// Hidden takes precedence over disabled, and disabled over selection state.
					if (this.HiddenResolved)
						return AccessibleStates.Invisible;

					if (this.header.IsDisabled)
						return AccessibleStates.Unavailable;

					AccessibleStates state = AccessibleStates.ReadOnly;

					if (this.header.Selectable)
					{
						state = AccessibleStates.Selectable;

						if (this.header.Selected)
							state |= AccessibleStates.Selected;
					}

					return state;
				}
			}

			/// <summary>
			/// Gets or sets the value of the accessible object.
			/// </summary>
			public override string Value
			{
				get { return null; }
				set { }
			}

			/// <summary>
			/// Modifies the selection or moves the keyboard focus of the accessible object.
			/// </summary>
			/// <param name="flags">The selection flags.</param>
			public override void Select(AccessibleSelection flags)
			{
				if (!(this.Header is ColumnHeader) && !(this.Header is GroupHeader))
					return;

				HeaderBase header = this.Header;
				UltraGridBase gridBase = this.Header.Band.Layout.Grid;
				ISelectionManager selectionManager = gridBase as ISelectionManager;
				ISelectionStrategy strategy = selectionManager == null ? null : selectionManager.GetSelectionStrategy(header);

				if (selectionManager == null || strategy == null)
					return;

				// Add-selection keeps other selected headers only when the extended strategy
				// allows discontiguous selection.
				bool clearExistingSelection = strategy is SelectionStrategyExtended
					? !((SelectionStrategyExtended)strategy).IsDiscontiguousAllowed
					: false;

				UltraGrid grid = gridBase as UltraGrid;

				if (grid == null)
					return;

				// Several flags may be combined. They run in order: extend or add, take focus,
				// remove, take selection.
				if ((flags & AccessibleSelection.ExtendSelection) == AccessibleSelection.ExtendSelection ||
					(flags & AccessibleSelection.AddSelection) == AccessibleSelection.AddSelection)
				{
					if (header.Selectable)
					{
						if (strategy.IsSingleSelect)
						{
							grid.InternalSelectItem(header, true, true);
						}
						else if (selectionManager.IsItemSelectableWithCurrentSelection(header) &&
							!selectionManager.IsMaxSelectedItemsExceeded(header))
						{
							if ((flags & AccessibleSelection.ExtendSelection) == AccessibleSelection.ExtendSelection)
								grid.InternalSelectRange(header, false, true);
							else
								grid.InternalSelectItem(header, clearExistingSelection, true);
						}
					}
				}

				// Focus moves the pivot only, without changing the selection.
				if ((flags & AccessibleSelection.TakeFocus) == AccessibleSelection.TakeFocus)
					selectionManager.SetPivotItem(header, false);

				if ((flags & AccessibleSelection.RemoveSelection) == AccessibleSelection.RemoveSelection)
					grid.InternalSelectItem(header, clearExistingSelection, false);

				if ((flags & AccessibleSelection.TakeSelection) == AccessibleSelection.TakeSelection && header.Selectable)
					grid.InternalSelectItem(header, true, true);
			}

			internal bool HiddenResolved
			{
				get
				{
					if (this.header.Band.HiddenResolved)
						return true;

					if (this.header.Hidden)
						return true;

					return false;
				}
			}

			internal HeaderBase Header
			{
				get { return this.header; }
			}

			internal HeadersCollection.HeadersAccessibleObject ParentInternal
			{
				get { return this.parent; }
			}
		}

		#endregion //HeaderAccessibleObjectBase
	}
}
