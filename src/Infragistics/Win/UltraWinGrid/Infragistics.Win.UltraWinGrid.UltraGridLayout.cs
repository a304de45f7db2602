/*
 * Holds part of the grid layout's settings: tab navigation, caption border style, scrolling,
 * splitter bar appearances, view style and band orientation, plus a block of internal "…Default"
 * values that read the layout's override object before falling back to fixed values. The public
 * setters share one path: skip when the value is unchanged, reject undefined enum values, store
 * the field, then raise a property change, with some also bumping version counters so cached row
 * structures are rebuilt. Each ShouldSerialize/Reset pair compares against the default and resets
 * through the public setter, so the same checks and notifications run. The "Resolved" getters
 * combine the stored value with the grid's current context: drop-down, print layout, fixed rows,
 * or the style cache.
 */
using System;
using Infragistics.Shared;
using System.Data;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using System.Text;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Defines the layout of an <b>UltraGrid</b>
    /// </summary>
    public partial class UltraGridLayout :
    Infragistics.Shared.KeyedSubObjectBase,
		ICloneable,
		ISelectionStrategyProvider,
		System.Runtime.Serialization.ISerializable,
		IImageListProvider,
		ISupportPresets
    {
		/// <summary>
		/// Returns true if the AutoFitStyle property is set to a non-default value.
		/// </summary>		
		protected bool ShouldSerializeAutoFitStyle()
		{
            // None is the default, so only another style is written out by the designer.
            return AutoFitStyle.None != this.AutoFitStyle;
		}

		/// <summary>
		/// Resets this.AutoFitStyle property to its default value.
		/// </summary>
		public void ResetAutoFitStyle()
		{
            // Assigns through the property rather than the field, so whatever the setter does on a
            // change also runs on reset.
            this.AutoFitStyle = AutoFitStyle.None;
        }

		#region Row Connector

        /// <summary>
		/// Returns UIElementBorderStyle.Dotted if RowConnectorStyleResolved evaluates to 
		/// UIElementBorderStyle.Default. Else returns the resolved value of RowConnectorStyleResolved.
		/// </summary>
		internal UIElementBorderStyle RowConnectorBorderStyle
		{
			get
			{
				// The resolved row connector style is reused as a border style. The switch
				// replaces three values: Default becomes Dotted, Inset becomes InsetSoft and
				// Raised becomes RaisedSoft; any other value is returned as is.
				UIElementBorderStyle result = (UIElementBorderStyle)this.RowConnectorStyleResolved;

				switch ( result )
				{
					case UIElementBorderStyle.Default:
						result = UIElementBorderStyle.Dotted;
						break;
					case UIElementBorderStyle.Inset:
						result = UIElementBorderStyle.InsetSoft;
						break;
					case UIElementBorderStyle.Raised:
						result = UIElementBorderStyle.RaisedSoft;
						break;
				}

				return result;
			}
		}

		#endregion // Row Connector
		
		/// <summary>
		/// Determines how the TAB key navigates within the grid.
		/// </summary>
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraGridLayout_P_TabNavigation") ]
		public TabNavigation TabNavigation
		{
			get { return this.tabNavigation; }
			set	
			{ 
				// Assigning the current value is a no-op: no validation, no notification.
				if ( value != this.tabNavigation )
				{
                    // Enum.IsDefined catches integers cast to the enum that name no member, for
                    // instance (TabNavigation)99, and throws before the field is touched.
                    if ( !Enum.IsDefined( typeof( TabNavigation ), value ) )
                        throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_169") );

					this.tabNavigation = value;

                    this.NotifyPropChange( PropertyIds.TabNavigation, null );
				}
			}
		}

		/// <summary>
		/// Returns true if the TabNavigation property is set to a non-default value.
		/// </summary>
        protected bool ShouldSerializeTabNavigation()
        {
            // NextCell is the default; Reset below must use the same value or a reset layout would
            // still serialize.
            return this.tabNavigation != TabNavigation.NextCell;
        }

		/// <summary>
		/// Resets the TabNavigation property to its default value.
		/// </summary>
		public void ResetTabNavigation()
		{
            this.TabNavigation = TabNavigation.NextCell;
        }

		#region BorderStyleCaption

		/// <summary>
        /// Gets or sets a value that determines the border style of the grid caption.
		/// </summary>
		[ LocalizedCategory("LC_Display") ]
		[ LocalizedDescription("LD_UltraGridLayout_P_BorderStyleCaption") ]
		public UIElementBorderStyle BorderStyleCaption
		{
			
			get { return this.borderStyleCaption; }
			set
			{ 
				// Same change, validate, store, notify sequence as TabNavigation; the value stored
				// here is the raw setting, and the resolved value is computed separately below.
				if ( value != this.borderStyleCaption )
				{
                    if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
                        throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_170") );

					this.borderStyleCaption = value;

                    this.NotifyPropChange( PropertyIds.BorderStyleCaption, null );
				}
			}
		}

		/// <summary>
		/// BorderStyleCaption's resolved value
		/// </summary>
		internal UIElementBorderStyle BorderStyleCaptionResolved
		{
			get
			{
				object val;

				// The style cache is checked first; when it already holds a value for the grid
				// caption that value is returned and none of the fallback steps below run.
				if ( !StyleUtils.GetCachedPropertyVal( this,
						StyleUtils.CachedProperty.BorderStyleGridCaption, out val ) )
				{
					// The fallback starts from the override's header border style, not a
					// caption-specific one, and uses 0 when the layout has no override object.
					UIElementBorderStyle resolved = null != this.overrideObj 
						? this.overrideObj.BorderStyleHeader : 0;

					// if not resolved, get the border style from the control defaults table
					// 
					if ( UIElementBorderStyle.Default == resolved )
					{
						// A still-Default value is looked up from the style defaults for the
						// Header role.
						resolved = StyleUtils.GetRoleBorderStyle( this, StyleUtils.Role.Header );
					}

					// Last resort when neither the override nor the style defaults give a value.
					if ( UIElementBorderStyle.Default == resolved )
						resolved = UIElementBorderStyle.RaisedSoft;

					// The explicitly set caption style and the computed fallback are both handed
					// to the cache together with the GridCaption role; whatever the cache returns
					// is what this getter yields and what later calls will find cached.
					val = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleGridCaption,
						StyleUtils.Role.GridCaption, this.BorderStyleCaption, resolved );
				}

				return (UIElementBorderStyle)val;
			}
		}

		/// <summary>
		/// Returns true if the BorderStyleCaption property is set to a non-default value.
		/// </summary>
        protected bool ShouldSerializeBorderStyleCaption()
        {
            return this.borderStyleCaption != UIElementBorderStyle.Default;
        }

		/// <summary>
		/// Resets BorderStyleCaption to its default value.
		/// </summary>
		public void ResetBorderStyleCaption()
		{
            this.BorderStyleCaption = UIElementBorderStyle.Default;
		}
		#endregion BorderStyleCaption

		/// <summary>
		/// Scrollbars's resolved value. For a drop down without a resize handle the
		/// automatic setting resolves to the scrollbars the drop down includes.
		/// </summary>
		internal Scrollbars ScrollbarsResolved
		{
			get
			{
				// Only applies at run time, only when the layout belongs to a grid, and only for
				// the Automatic setting; design mode always sees the stored value.
				if ( null != this.grid && !this.grid.DesignMode && Scrollbars.Automatic == this.scrollbars )
				{
					UltraDropDownBase dropDown = this.grid as UltraDropDownBase;

					// A drop-down without a resize handle takes its scrollbars from its own
					// include flags. For example, horizontal included and vertical not gives
					// Horizontal; both gives Both; neither gives None.
					if ( null != dropDown && DropDownResizeHandleStyle.None == dropDown.DropDownResizeHandleStyleResolved )
					{
						if ( dropDown.IncludeHorizontalScrollbar )
							return dropDown.IncludeVerticalScrollbar ? Scrollbars.Both : Scrollbars.Horizontal;

						return dropDown.IncludeVerticalScrollbar ? Scrollbars.Vertical : Scrollbars.None;
					}
				}

				// Every other case, including a drop-down with a resize handle, returns the stored
				// setting unchanged.
				return this.scrollbars;
			}
		}

		/// <summary>
		/// Determines whether the grid scrolls immediately while the scroll thumb is dragged or only when it is released.
		/// </summary>
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraGridLayout_P_ScrollStyle") ]
		public ScrollStyle ScrollStyle
		{
			get { return this.scrollStyle; }
			set
			{
				// Returning early keeps an unchanged assignment from raising a property change.
				if ( this.scrollStyle == value )
					return;

				if ( !Enum.IsDefined( typeof( ScrollStyle ), value ) )
					throw new InvalidEnumArgumentException( "ScrollStyle", (int)value, typeof( ScrollStyle ) );

				this.scrollStyle = value;

				this.NotifyPropChange( PropertyIds.ScrollStyle );
			}
		}

		/// <summary>
		/// Returns true if the ScrollStyle property is set to a non-default value.
		/// </summary>
		protected bool ShouldSerializeScrollStyle()
		{
			// Deferred is the default, matching ResetScrollStyle.
			return this.scrollStyle != ScrollStyle.Deferred;
		}

		/// <summary>
		/// Resets the ScrollStyle property to its default value.
		/// </summary>
		public void ResetScrollStyle()
		{
			this.ScrollStyle = ScrollStyle.Deferred;
		}

		/// <summary>
		/// Determines how far the rows can be scrolled.
		/// </summary>
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LDR_UltraGridLayout_P_ScrollBounds") ]
		public ScrollBounds ScrollBounds
		{
			get { return this.scrollBounds; }
			set
			{
				if ( this.scrollBounds != value )
				{
					if ( !Enum.IsDefined( typeof( ScrollBounds ), value ) )
						throw new InvalidEnumArgumentException( "ScrollBounds", (int)value, typeof( ScrollBounds ) );

					this.scrollBounds = value;

					// Scroll bounds change how far rows can be scrolled, so the grand verify
					// version is bumped before the grid element is dirtied; dirtying is skipped
					// once the layout is disposed, but the change is still notified.
					this.BumpGrandVerifyVersion( );

					if ( !this.Disposed )
						this.DirtyGridElement( true );

					this.NotifyPropChange( PropertyIds.ScrollBounds );
				}
			}
		}

		/// <summary>
		/// ScrollBounds's resolved value.
		/// </summary>
		internal ScrollBounds ScrollBoundsResolved
		{
			get
			{
				// Two overrides apply in order. A print layout set to ScrollToFill resolves to
				// ScrollToLastItem. Otherwise, any value other than ScrollToFill becomes
				// ScrollToFill when the rows collection has fixed rows. Traced: print layout set
				// to ScrollToLastItem with fixed rows resolves to ScrollToFill, since the first
				// check only looks at a ScrollToFill setting.
				ScrollBounds scrollBounds = this.ScrollBounds;

				if ( ScrollBounds.ScrollToFill == scrollBounds && this.IsPrintLayout )
					return ScrollBounds.ScrollToLastItem;

				if ( ScrollBounds.ScrollToFill != scrollBounds && null != this.rows && this.rows.HasFixedRows( false ) )
					scrollBounds = ScrollBounds.ScrollToFill;

				return scrollBounds;
			}
		}

		/// <summary>
		/// Returns true if the ScrollBounds property is set to a non-default value.
		/// </summary>
		protected bool ShouldSerializeScrollBounds()
		{
			// ScrollToLastItem is the default, matching ResetScrollBounds.
			return ScrollBounds.ScrollToLastItem != this.scrollBounds;
		}

		/// <summary>
		/// Resets the ScrollBounds property to its default value.
		/// </summary>
		public void ResetScrollBounds()
		{
			this.ScrollBounds = ScrollBounds.ScrollToLastItem;
		}

		/// <summary>
		/// Asks each row scroll region to fill itself with rows; does nothing when the region
		/// collection has not been created.
		/// </summary>
		internal void EnsureScrollRegionsFilled( )
		{
			if ( null != this.rowScrollRegions )
			{
				for ( int i = 0; i < this.rowScrollRegions.Count; i++ )
					this.rowScrollRegions[i].EnsureScrollRegionFilled( );
			}
		}

		/// <summary>
		/// Gets or sets the appearance of the horizontal splitter bars.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LDR_UltraGridLayout_P_SplitterBarHorizontalAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase SplitterBarHorizontalAppearance
		{
			get
			{
				// Both splitter appearances live in the layout's indexed appearance table; getter,
				// setter, ShouldSerialize and Reset all go through the same index.
				return this.GetAppearance( LayoutAppearanceIndex.SplitterBarHorizontalAppearance );
			}
			set
			{
				this.SetAppearance( LayoutAppearanceIndex.SplitterBarHorizontalAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the SplitterBarHorizontalAppearance property needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeSplitterBarHorizontalAppearance()
		{
			// Serialization depends on the appearance stored at this index, not on a separate
			// field.
			return this.ShouldSerializeAppearance( LayoutAppearanceIndex.SplitterBarHorizontalAppearance );
		}

		/// <summary>
		/// Resets the SplitterBarHorizontalAppearance property to its default value.
		/// </summary>
		public void ResetSplitterBarHorizontalAppearance()
		{
			this.ResetAppearance( LayoutAppearanceIndex.SplitterBarHorizontalAppearance );
		}

		/// <summary>
		/// Gets or sets the appearance of the vertical splitter bars.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LDR_UltraGridLayout_P_SplitterBarVerticalAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase SplitterBarVerticalAppearance
		{
			get
			{
				// Same indexed storage as the horizontal splitter, under its own index.
				return this.GetAppearance( LayoutAppearanceIndex.SplitterBarVerticalAppearance );
			}
			set
			{
				this.SetAppearance( LayoutAppearanceIndex.SplitterBarVerticalAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the SplitterBarVerticalAppearance property needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeSplitterBarVerticalAppearance()
		{
			return this.ShouldSerializeAppearance( LayoutAppearanceIndex.SplitterBarVerticalAppearance );
		}

		/// <summary>
		/// Resets the SplitterBarVerticalAppearance property to its default value.
		/// </summary>
		public void ResetSplitterBarVerticalAppearance()
		{
			this.ResetAppearance( LayoutAppearanceIndex.SplitterBarVerticalAppearance );
		}

		/// <summary>
        /// Returns a value that indicates if and when horizontal and vertical scroll bars are displayed by the UltraGrid.
		/// </summary>
        /// <seealso cref="ScrollStyle"/>
		[ LocalizedCategory("LC_Behavior")]
		[ LocalizedDescription("LD_UltraGridLayout_P_Scrollbars")]
		public Scrollbars Scrollbars
		{
			get 
			{ 
                // Returns the raw setting; ScrollbarsResolved is what applies the drop-down
                // special case.
                return this.scrollbars;
			}
			set
			{ 
				if ( value != this.scrollbars )
				{
                    if ( !Enum.IsDefined( typeof( Scrollbars ), value ) )
                        throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_171") );

					this.scrollbars = value;

                    this.NotifyPropChange( PropertyIds.Scrollbars, null );
				}
			}
		}

		/// <summary>
		/// Returns true if the Scrollbars property is set to a non-default value.
		/// </summary>
        protected bool ShouldSerializeScrollbars()
        {
            // Automatic is the default, matching ResetScrollbars.
            return this.scrollbars != Scrollbars.Automatic;
        }

		/// <summary>
		/// Resets the Scrollbars property to its default value.
		/// </summary>
		public void ResetScrollbars()
		{
			this.Scrollbars = Scrollbars.Automatic;
		}

		/// <summary>
        /// Indicates the type of layout displayed by the UltraGrid. MultiBand is the default layout type.
		/// </summary>
		/// <remarks>
		/// <p class="body">Switching to single band activates the band 0 ancestor of the active row. If that
		/// row cannot be activated the view style is left unchanged.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Display"), LocalizedDescription("LD_UltraGridLayout_P_ViewStyle")]
		public ViewStyle ViewStyle
		{
			
			get
			{ 
				return this.viewStyle;
			}
			set
			{
				if( value != this.viewStyle )
				{
                    if ( !Enum.IsDefined( typeof( ViewStyle ), value ) )
                        throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_172") );

					// Always bump the grand verify version here since all trees need to undergo
					// structural changes.
					//
					this.BumpGrandVerifyVersion( );
					
					// When the layout's grid is not an UltraGrid (or there is none), the value is
					// stored and notified directly, with no InitializeRow check and no active-row
					// handling.
					UltraGrid ultragrid = this.grid as UltraGrid;

					if ( null == ultragrid )
					{
						this.viewStyle = value;
						
						NotifyPropChange( PropertyIds.ViewStyle );
					}
					else
					{
                            // Changing the view style while InitializeRow is firing is refused
                            // with an exception.
                            if ( ultragrid.EventManager.InProgress( GridEventIds.InitializeRow ) )
                            {
                                throw new NotSupportedException( SR.GetString("LE_NotSupportedException_173") );
                            }
							
                            // Single band cannot show a child row as active, so on the display
                            // layout a child active row is replaced by its band-0 ancestor first.
                            if( ViewStyle.SingleBand == value && this.IsDisplayLayout)
                            {
                                UltraGridRow activeRow = this.ActiveRow;
                                if (activeRow != null && null != activeRow.ParentRow)
                                {
                                    UltraGridRow band0Row = this.ActiveRow.GetBand_0_Row( );
                                    this.grid.ActiveRow = band0Row;
                                    // If activation was refused (the grid still has a different,
                                    // non-null active row), the setter returns and the view style
                                    // stays as it was. If the active row ended up null, the change
                                    // goes ahead.
                                    if (band0Row != this.grid.ActiveRow && this.grid.ActiveRow != null)
                                        return;
                                }
                            }

						
						// No separate notification here: ClearViewStyle raises the ViewStyle
						// change after bumping the versions.
						this.viewStyle = value;

						this.ClearViewStyle( false );
					}
				}
			}
		}

		/// <summary>
		/// Returns true if the ViewStyle property is set to a non-default value.
		/// </summary>
        protected bool ShouldSerializeViewStyle()
        {
            // MultiBand is the default, matching ResetViewStyle.
            return this.viewStyle != ViewStyle.MultiBand;
        }

		/// <summary>
		/// Resets the ViewStyle property to its default value.
		/// </summary>
		public void ResetViewStyle()
		{
			this.ViewStyle = ViewStyle.MultiBand;
        }

		/// <summary>
        /// Returns or sets a value that determines the orientation of a band. Horizontal or Vertical, default is Vertical.
		/// </summary>
		[ LocalizedCategory("LC_Display"), LocalizedDescription("LD_UltraGridLayout_P_ViewStyleBand")]
		public ViewStyleBand ViewStyleBand
		{
			
			get { return this.viewStyleBand; }
			set
			{ 
				if ( value != this.viewStyleBand )
				{
                    if ( !Enum.IsDefined( typeof( ViewStyleBand ), value ) )
                        throw new InvalidEnumArgumentException( SR.GetString("LE_NotSupportedException_175") );
					
					// Unlike ViewStyle, a non-UltraGrid owner skips only the InitializeRow check;
					// the rest of the setter runs the same way.
					UltraGrid ultragrid = this.grid as UltraGrid;
					
					if ( null != ultragrid && ultragrid.EventManager.InProgress( GridEventIds.InitializeRow ) )
						throw new NotSupportedException( SR.GetString("LE_NotSupportedException_173") );
																					
					// Computed before the field is overwritten because it needs the old value:
					// moving into or out of OutlookGroupBy affects group-by rows, for example
					// Vertical to OutlookGroupBy, or OutlookGroupBy to Horizontal.
					bool groupByAffected =
						ViewStyleBand.OutlookGroupBy == value
						|| ViewStyleBand.OutlookGroupBy == this.viewStyleBand;

                    this.viewStyleBand = value;
										
                    // ClearViewStyle raises a ViewStyle change, and the next line raises a
                    // ViewStyleBand change as well, so listeners see both.
                    this.ClearViewStyle( groupByAffected );
                    
                    this.NotifyPropChange( PropertyIds.ViewStyleBand );
				}
			}
		}

        /// <summary>
        /// Read-only counter; BumpBandCardViewVersion is the only code here that changes it.
        /// </summary>
        internal int BandCardViewVersion
        {
			get
			{
				return this.bandCardViewVersion;
			}
        }

        internal void BumpBandCardViewVersion( )
        {
			// Increments by one per call with no upper check.
			this.bandCardViewVersion++;
		}

		/// <summary>
        /// Discards the cached view style and bumps the versions affected by a view style change.
        /// </summary>
		/// <param name="groupByAffected">True to also bump the group-by hierarchy version of bands grouped by a column.</param>
		protected void ClearViewStyle( bool groupByAffected ) 
		{
			// Dropping the cached view style object means the next use builds it again from the
			// current ViewStyle and ViewStyleBand.
			this.viewStyleImpl = null;

			// Only bands whose first sorted column is a group-by column get their group-by
			// hierarchy version bumped; the band list may not exist yet.
			if ( groupByAffected && null != this.sortedBands )
			{
				for ( int i = 0; i < this.sortedBands.Count; i++ )
				{
					// HasSortedColumns is checked before SortedColumns is read and Count > 0
					// guards index 0, so a band with no sort columns counts as not grouped.
					bool groupByColumn = this.sortedBands[i].HasSortedColumns 
						&& this.sortedBands[i].SortedColumns.Count > 0
						? this.sortedBands[i].SortedColumns[0].InternalGetIsGroupByColumn( )
						: false;

					if ( groupByColumn )
						this.sortedBands[i].BumpGroupByHierarchyVersion( );
				}
			}

			// These four version bumps and the ViewStyle notification run on every call, whether
			// or not group-by was affected.
			this.BumpGrandVerifyVersion();

			this.BumpScrollableRowCountVersion( );

			this.BumpRowFiltersVersion( );

			this.BumpFixedRowsCollectionsVersion();

			this.NotifyPropChange( PropertyIds.ViewStyle );
		}
		
		/// <summary>
		/// Returns true if the ViewStyleBand property is set to a non-default value.
		/// </summary>
        protected bool ShouldSerializeViewStyleBand()
        {
            return this.viewStyleBand != ViewStyleBand.Vertical;
        }

		/// <summary>
		/// Resets the ViewStyleBand property to its default value.
		/// </summary>
		public void ResetViewStyleBand()
		{
			this.ViewStyleBand = ViewStyleBand.Vertical;
		}

		#region BandDefaults

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowAddNew AllowAddNewDefault
		{
			get
			{
				// Each "…Default" value below follows the same rule: the override's value is used
				// only when the override reports it as set (its ShouldSerialize returns true);
				// otherwise a fixed built-in value is returned. For AllowAddNew that fallback is
				// Yes.
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowAddNew() )
						return this.overrideObj.AllowAddNew;
				}
				return Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			}
		}


		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowColMoving AllowColMovingDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowColMoving() )
						return this.overrideObj.AllowColMoving;
				}
				return Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
			}
		}

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowColSizing AllowColSizingDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowColSizing() )
						return this.overrideObj.AllowColSizing;
				}

				// With no override value, the fallback depends on AutoFitAllColumns: Free when
				// auto-fitting all columns, otherwise Synchronized.
				if ( this.AutoFitAllColumns )
					return Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
				
				return Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
			}
		}

		internal ColumnAutoSizeMode ColumnAutoSizeModeDefault
		{
			get
			{
				// Reads through the Override property rather than the overrideObj field, and only
				// after HasOverride is true.
				if ( this.HasOverride && this.Override.ShouldSerializeColumnAutoSizeMode( ) )
					return this.Override.ColumnAutoSizeMode;

				return ColumnAutoSizeMode.VisibleRows;
			}
		}


		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowColSwapping AllowColSwappingDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowColSwapping() )
						return this.overrideObj.AllowColSwapping;
				}
				// Column swapping falls back to NotAllowed, unlike moving, which falls back to
				// WithinBand.
				return Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			}
		}

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.DefaultableBoolean AllowDeleteDefault
        {
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowDelete() )
						return this.overrideObj.AllowDelete;
				}
				return Infragistics.Win.DefaultableBoolean.True;
			}
        }
		
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowGroupMoving AllowGroupMovingDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowGroupMoving() )
						return this.overrideObj.AllowGroupMoving;
				}
				return Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
			}
		}

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.AllowGroupSwapping AllowGroupSwappingDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowGroupSwapping() )
						return this.overrideObj.AllowGroupSwapping;
				}
				return Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			}
		}

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.DefaultableBoolean AllowGroupByDefault
        {
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowGroupBy() )
						return this.overrideObj.AllowGroupBy;
				}
				return Infragistics.Win.DefaultableBoolean.True;
			}
        }

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal Infragistics.Win.UltraWinGrid.RowFilterMode RowFilterModeDefault
        {
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowFilterMode() )
						return this.overrideObj.RowFilterMode;
				}
				// Filtering falls back to affecting sibling rows only.
				return Infragistics.Win.UltraWinGrid.RowFilterMode.SiblingRowsOnly;
			}
        }

        internal Infragistics.Win.UltraWinGrid.RowFilterAction RowFilterActionDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowFilterAction() )
						return this.overrideObj.RowFilterAction;
				}
				// Filtered-out rows are hidden unless the override sets another action.
				return Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
			}
		}

		internal Infragistics.Win.UltraWinGrid.AllowRowSummaries AllowRowSummariesDefault
		{
			get
			{
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeAllowRowSummaries() )
						return this.overrideObj.AllowRowSummaries;
				}
				return AllowRowSummaries.False;
			}
		}

   
		internal bool SummaryFooterCaptionVisibleDefault
		{
			get
			{
				// Only an explicit False hides the caption; an override of True or Default both
				// give true.
				if ( this.HasOverride && this.Override.ShouldSerializeSummaryFooterCaptionVisible( ) )
					return ! ( Infragistics.Win.DefaultableBoolean.False == this.Override.SummaryFooterCaptionVisible );

				return true;
			}
		}

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int GroupByRowPaddingDefault
        {
            get
            {
                if (this.HasOverride)
                {
                	if (this.overrideObj.ShouldSerializeGroupByRowPadding())
						return this.overrideObj.GroupByRowPadding;
                }

                // Group-by row padding falls back to 1.
                return 1;
            }
        }

        #region ClearGroupByColumns

        /// <summary>
        /// Removes the group by columns from all the bands of the layout.
        /// </summary>
        public void ClearGroupByColumns() 
        {
            // Uses the SortedBands property; when it is null there are no bands to clear and
            // nothing happens.
            if ( null == this.SortedBands )
                return;

            for ( int i = 0; i < this.SortedBands.Count; i++ )
            {
                UltraGridBand band = this.SortedBands[i];
                // Each band clears its own group-by columns; the layout only walks the list.
                band.ClearGroupByColumns();
            }
        }
        #endregion // ClearGroupByColumns

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal string GroupByRowDescriptionMaskDefault
        {
            get
            {               
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeGroupByRowDescriptionMask() )
						return this.overrideObj.GroupByRowDescriptionMask;
				}

                // The fallback mask is a localized resource string rather than a literal.
                return SR.GetString("LDR_Layout_mask");
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal DefaultableBoolean AllowUpdateDefault
        {
            get
            {
                if ( this.HasOverride )
                {
					if ( this.overrideObj.ShouldSerializeAllowUpdate() )
					return this.overrideObj.AllowUpdate;
                }
                return DefaultableBoolean.True;
            }
        }
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal CellClickAction CellClickActionDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeCellClickAction() )
						return this.overrideObj.CellClickAction;
				}
				// A plain click edits the cell unless the override says otherwise.
				return CellClickAction.Edit;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal DefaultableBoolean CellMultiLineDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeCellMultiLine() )
						return this.overrideObj.CellMultiLine;

				}
                return DefaultableBoolean.False;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int CellPaddingDefault
        {
            get
            {
				if ( this.HasOverride )
				{
				if ( this.overrideObj.ShouldSerializeCellPadding() )
					return this.overrideObj.CellPadding;
				}
				// Cell padding falls back to 1, the same as group-by row padding.
				return 1;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int GetCellSpacingDefault(UltraGridBand band) 
        {
            // An override value wins regardless of band, so the band check below only shapes the
            // fallback.
            if (this.HasOverride)
            {
            	if (this.overrideObj.ShouldSerializeCellSpacing())
					return this.overrideObj.CellSpacing;
            }

            // Handle the case when band is null, because when getting the row height during
            // our row height calculation code we call GetCellSpacingDefault with null 
            // parameter.
            // 
			if ( null != band && band.CardView )
				return 1;

			// Non-card bands, and a null band, get zero cell spacing; card view bands get 1.
			return 0; 
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int CardSpacingDefault
        {
            get
            {
                if ( this.HasOverride )
                {
                    if (this.overrideObj.ShouldSerializeCardSpacing())
                        return this.overrideObj.CardSpacing;
                }

                // Card spacing falls back to 3.
                return 3;
            }
        }

        internal int ColWidthDefault
        {
            get
            {      			
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeDefaultColWidth() )
						return this.overrideObj.DefaultColWidth;
				}
				// Both the column width and row height fallbacks are -1 rather than a size.
				return -1;
			}
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int RowHeightDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeDefaultRowHeight() )
						return this.overrideObj.DefaultRowHeight;
				}
				return -1;
			}
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.ShowExpansionIndicator ExpansionIndicatorDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeExpansionIndicator() )
						return this.overrideObj.ExpansionIndicator;
				}
				return Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Default;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.HeaderClickAction HeaderClickActionDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeHeaderClickAction() )
						return this.overrideObj.HeaderClickAction;
				}
				// Without an override value this defers to the grid's own
				// HeaderClickActionDefault, so it reads the grid field and relies on the layout
				// having a grid.
				return grid.HeaderClickActionDefault;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int MaxSelectedCellsDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if( this.overrideObj.ShouldSerializeMaxSelectedCells() )
						return this.overrideObj.MaxSelectedCells;
				}
				// Both maximum selection counts fall back to -1.
				return -1;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int MaxSelectedRowsDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if( this.overrideObj.ShouldSerializeMaxSelectedRows() )
						return this.overrideObj.MaxSelectedRows;
				}
				return -1;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal DefaultableBoolean RowSelectorsDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSelectors() )
						return this.overrideObj.RowSelectors;
				}
				return Infragistics.Win.DefaultableBoolean.True;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.RowSizing RowSizingDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSizing() )
						return this.overrideObj.RowSizing;
				}
				return Infragistics.Win.UltraWinGrid.RowSizing.Sychronized;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.RowSizingArea RowSizingAreaDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSizingArea() )
						return this.overrideObj.RowSizingArea;
				}
				return Infragistics.Win.UltraWinGrid.RowSizingArea.RowSelectorsOnly;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int RowSizingAutoMaxLinesDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSizingAutoMaxLines() )
						return this.overrideObj.RowSizingAutoMaxLines;
				}
				// Auto row sizing lines fall back to 0.
				return 0;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int RowSpacingBeforeDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSpacingBefore() )
						return this.overrideObj.RowSpacingBefore;
				}
				// All four row spacing fallbacks, normal and group-by, before and after, are 0.
				return 0;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal int RowSpacingAfterDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeRowSpacingAfter() )
						return this.overrideObj.RowSpacingAfter;
				}
				return 0;
            }
        }

        internal int GroupByRowSpacingBeforeDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeGroupByRowSpacingBefore() )
						return this.overrideObj.GroupByRowSpacingBefore;
				}
				return 0;
            }
        }

        internal int GroupByRowSpacingAfterDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeGroupByRowSpacingAfter() )
						return this.overrideObj.GroupByRowSpacingAfter;
				}
				return 0;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeCellDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeSelectTypeCell() )
						return this.overrideObj.SelectTypeCell;
				}
				// Cells, columns and rows all fall back to Extended selection.
				return Infragistics.Win.UltraWinGrid.SelectType.Extended;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeColDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeSelectTypeCol() )
						return this.overrideObj.SelectTypeCol;
				}
				return Infragistics.Win.UltraWinGrid.SelectType.Extended;
            }
        }

        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeRowDefault
        {
            get
            {
				if ( this.HasOverride )
				{
					if ( this.overrideObj.ShouldSerializeSelectTypeRow() )
						return this.overrideObj.SelectTypeRow;
				}
				return Infragistics.Win.UltraWinGrid.SelectType.Extended;
            }
        }

        internal int GetRowSelectorWidthDefault(UltraGridBand band)
		{
			// An override width is returned as is, bypassing the minimum-width clamp at the end.
			if ( this.HasOverride )
			{
				if( this.overrideObj.ShouldSerializeRowSelectorWidth() )
					return this.overrideObj.RowSelectorWidth;
			}

			// The computed width starts from the row icon width and is then built up from
			// band-specific parts; unlike GetCellSpacingDefault, band is dereferenced here and
			// must not be null.
			int rowSelectorWidth = this.RowSelectorRowIconWidth;						

			if (band.SupportsDataErrorInfoOnRowsResolved)
			rowSelectorWidth += DATA_ERROR_ICON_DEFAULT_WIDTH;

			// Also reserve enough space for the button if fixed row indicator is set as button.
			//
			if ( FixedRowIndicator.Button == band.FixedRowIndicatorResolved )            
			{
				int minWidthOfButton = this.FixedRowIndicatorWidth;
				// For example, with an assumed indicator width of 12 and padding of 2, a button
				// indicator adds 12 + 2 * 2 = 16.
				rowSelectorWidth += minWidthOfButton + 2 * HEADER_BUTTON_PADDING;
			}

			// Reserve room (if needed) for the row numbers.
			//
			rowSelectorWidth += band.GetRowSelectorNumberWidth( );

			// Make room for the row edit image next to the row selector.
			//
			if ( ( band.RowEditTemplateUITypeResolved & RowEditTemplateUIType.RowSelectorImage ) != 0 )
				rowSelectorWidth += this.RowEditTemplateIndicatorWidth + 4;        

			// The total never goes below RowSelectorMinimumWidth. For example, a sum of 14 with a
			// minimum of 18 yields 18, while a sum of 30 stays 30.
			return Math.Max( rowSelectorWidth, this.RowSelectorMinimumWidth );
        }

		#endregion // BandDefaults
	}
}
