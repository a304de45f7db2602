#region Auto-generated stuff
#pragma warning disable CS0108, CS1591, CS0618, CS1570, CS1572, CS1587, CS0169, CS0114, CS0659, CS1696
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Transactions;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Represents an UltraWinGrid Band object.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraGridBand"/> object encapsulates all the specific properties and methods for a UltraWinGrid Band object. Its individual properties may also be set by the UltraWinGridLayoutEditor.</p>
	/// <p class="body">The <see cref="UltraGridBand"/> object is part of the <see cref="UltraGridLayout"/> object and can be accessed via the <see cref="UltraGridLayout.Bands"/> collection of the <see cref="UltraGridLayout"/> object. Various classes within the UltraWinGrid control's object model reference the <see cref="UltraGridBand"/> object in order to enable several levels of formatting control.</p>
	/// <p class="body">The individual column objects are members of the <see cref="UltraGridBand.Columns"/> collection.</p>
	/// </remarks>
	public partial class UltraGridBand : KeyedSubObjectBase, Infragistics.Win.UltraWinGrid.ISelectionStrategyProvider
		, System.Runtime.Serialization.ISerializable
		, Infragistics.Win.Layout.ILayoutGroup
	{
		#region AddNewBoxButtonEnabledResolved

		/// <summary>
		/// Decides whether the add-new box button for this band is enabled. The checks run in order
		/// and the first one that decides wins, so band-level refusals come before design-time and
		/// active-row checks.
		/// </summary>
		internal bool AddNewBoxButtonEnabledResolved
		{
			get
			{
				// if the band disallows addnew, return false
				//
				if (AllowAddNew.No == this.AllowAddNewResolved)
					return false;

				// if this band has groupby columns then there should be no addnew box
				//
				if (this.HasGroupBySortColumns)
					return false;

				// if this is a designtime grid let it render the addnew box as nothing else will matter
				//
				if (null == this.layout || null == this.layout.Grid || this.layout.Grid.DesignMode)
					return true;

				// if this band is not a root band, and the parent band has groupby columns,
				// and has an active row which is a groupby row, and whose column is the last
				// groupby column of the parent, then disable the addnew box button. 
				//
				if (null != this.ParentBand)
				{
					// The design-time check above returned whenever the layout or grid is null, so
					// the layout here is never null. A child band with no active row gets no
					// enabled button.
					UltraGridRow activeRow = this.layout.ActiveRow;
					if (null == activeRow)
						return false;

					// If the active row is not in the hierarchy related to this band there should not 
					// be an addnew row for this band.
					//
					if (!activeRow.Band.IsDescendantOfBand(this) &&
						this.ParentBand != activeRow.Band &&
						this != activeRow.Band &&
						this.ParentBand != activeRow.Band.ParentBand)
						return false;

					// if the parent band has groupby columns, and if the parent band's active row is a
					// groupby row, and if this is a child band of the parent band, then no addnew row
					// should be created.
					//
					if (this.ParentBand == activeRow.Band &&
						this.ParentBand.HasGroupBySortColumns &&
						activeRow is UltraGridGroupByRow)
						return false;				

					// When this band is grouped, the button is enabled only while the active
					// group-by row is at the deepest group-by level. For example, with group-by
					// columns at sorted indexes 0 and 1, an active row grouped on index 0 disables
					// it.
					if (this.HasSortedColumns && activeRow is UltraGridGroupByRow)
					{
						UltraGridGroupByRow groupByRow = (UltraGridGroupByRow)activeRow;

						if (this.SortedColumns.LastGroupByColIndex != this.SortedColumns.IndexOf(groupByRow.Column.Key))
							return false;
					}				
				}

				// A null parent rows collection does not disable the button. Only a collection
				// that can take no more rows does.
				RowsCollection brc = this.GetCurrentParentRowsForAddNew();

				// if the collection is fully expanded return false. Even though there may be an
				// active row, if the collection is full then there's no reason to show the addnew row.
				//
				if (null != brc && false == brc.ContainsLessThanMaxRows)
					return false;

				// it wasn't totally disabled at the band level nor was it disabled by the active row
				//
				return true;
			}
		}

		#endregion AddNewBoxButtonEnabledResolved

		#region AllowColMovingResolved (protected property)

		/// <summary>
		/// Band override first. In row layout the layout-wide override is checked next, and the
		/// layout's plain default is never used, so row layout falls back to NotAllowed.
		/// </summary>
		internal Infragistics.Win.UltraWinGrid.AllowColMoving AllowColMovingResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowColMoving() )
					return this.overrideObj.AllowColMoving;
				
				if ( this.UseRowLayoutResolved )
				{
					// if we are here then there is no band override so return the layout's override
					//
					if ( this.Layout.HasOverride && this.Layout.Override.ShouldSerializeAllowColMoving() )
						return this.Layout.Override.AllowColMoving;

					// only column layouts have the ability to move columns
					//
					return AllowColMoving.NotAllowed;
				}

				return this.Layout.AllowColMovingDefault;
			}
		}

		#endregion //AllowColMovingResolved (protected property)	

		#region AllowColSizingResolved (internal property)

		internal Infragistics.Win.UltraWinGrid.AllowColSizing AllowColSizingResolved
		{
			get
			{
				AllowColSizing allowColSizing;

				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowColSizing() )
					allowColSizing = this.overrideObj.AllowColSizing;
				else
					allowColSizing = this.Layout.AllowColSizingDefault;

				// Default is treated like Synchronized here, so an unset value also becomes Free.
				// This reads the raw cardView field, not CardView, so print and export rules do
				// not affect it.
				if ( ( AllowColSizing.Synchronized == allowColSizing || AllowColSizing.Default == allowColSizing )
					&& ( this.cardView || this.UseRowLayoutResolved ) )
					// In card view and row layout synchronized column sizing is not possible so treat 
					// the setting as free.
					//
					allowColSizing = AllowColSizing.Free;
				
				return allowColSizing;
			}
		}

		#endregion //AllowColSizingResolved (internal property)

		#region AllowColSwappingResolved (internal abstract property)

		internal Infragistics.Win.UltraWinGrid.AllowColSwapping AllowColSwappingResolved
		{
			get
			{
				// Grids that are not an UltraGrid never allow column swapping, whatever the
				// overrides say.
				if ( !( this.Layout.Grid is UltraGrid ) )
					return AllowColSwapping.NotAllowed;

				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowColSwapping() )
					return this.overrideObj.AllowColSwapping;

				return this.Layout.AllowColSwappingDefault;
			}
		}

		#endregion //AllowColSwappingResolved (internal abstract property)

		#region AllowDeleteResolved

		internal DefaultableBoolean AllowDeleteResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowDelete() )
					return this.overrideObj.AllowDelete;
				
				return this.Layout.AllowDeleteDefault;
			}
		}

		#endregion AllowDeleteResolved

		#region AllowGroupMovingResolved (internal abstract property)

		/// <summary>
		/// Returns a resolved value of the AllowGroupMoving property
		/// </summary>
		internal Infragistics.Win.UltraWinGrid.AllowGroupMoving AllowGroupMovingResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowGroupMoving() )
					return this.overrideObj.AllowGroupMoving;

				// Group layout does not use the layout's plain default. Without an explicit
				// setting on the band or layout override, group moving is NotAllowed.
				if ( RowLayoutStyle.GroupLayout == this.RowLayoutStyle )
				{
					if ( this.Layout.HasOverride )
					{
						if ( this.Layout.Override.ShouldSerializeAllowGroupMoving() )
							return this.Layout.Override.AllowGroupMoving;
					}
					return AllowGroupMoving.NotAllowed;
				}

				return this.layout.AllowGroupMovingDefault;
			}
		}

		#endregion //AllowGroupMovingResolved (internal abstract property)

		#region AllowGroupSwappingResolved

		internal AllowGroupSwapping AllowGroupSwappingResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowGroupSwapping() )
					return this.overrideObj.AllowGroupSwapping;
				
				return this.Layout.AllowGroupSwappingDefault;
			}
		}

		#endregion AllowGroupSwappingResolved

		#region AllowGroupByResolved (internal property)

		internal Infragistics.Win.DefaultableBoolean AllowGroupByResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowGroupBy() )
					return this.overrideObj.AllowGroupBy;
				
				return this.Layout.AllowGroupByDefault;
			}
		}

		#endregion //AllowGroupByResolved (internal property)	
	
		#region GroupByRowPaddingResolved

		internal int GroupByRowPaddingResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeGroupByRowPadding() )
					return this.overrideObj.GroupByRowPadding;
				
				return this.Layout.GroupByRowPaddingDefault;
			}
		}

		#endregion GroupByRowPaddingResolved

		#region ClearGroupByColumns

		/// <summary>
		/// Clears grouped columns by removing them from the <see cref="SortedColumnsCollection"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">When you call ClearGroupByColumns, all the columns that have been grouped on are removed from the <see cref="SortedColumnsCollection"/> of this band, effectively ungrouping them and returning the grid to a regular, ungrouped state.</p>		
		/// </remarks>
		public void ClearGroupByColumns()
		{
			if ( this.HasSortedColumns )
				this.SortedColumns.ClearGroupByColumns();
		}

		#endregion ClearGroupByColumns

		#region GroupByRowDescriptionMaskResolved (internal abstract property)

		internal string GroupByRowDescriptionMaskResolved
		{
			get
			{
				if ( this.HasOverride && this.Override.ShouldSerializeGroupByRowDescriptionMask() )
					return this.Override.GroupByRowDescriptionMask;				

				return this.Layout.GroupByRowDescriptionMaskDefault;
			}
		}

		#endregion //GroupByRowDescriptionMaskResolved (internal abstract property)	

		#region AllowUpdateResolved

		internal Infragistics.Win.DefaultableBoolean AllowUpdateResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowUpdate() )
					return this.overrideObj.AllowUpdate;
				
				return this.Layout.AllowUpdateDefault;
			}
		}

		#endregion AllowUpdateResolved	
		
		#region BorderStyleRowResolved

		internal Infragistics.Win.UIElementBorderStyle BorderStyleRowResolved
		{
			get
			{
				object cachedVal;
				// Resolution runs only on a cache miss. Resolution order is band override, then
				// layout override, then Solid. The cache call receives both the chosen value and
				// the fallback.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleRow, out cachedVal))
				{
					// A band with no override object starts from Default, so it falls through to
					// the layout override.
					UIElementBorderStyle borderStyle = 
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleRow : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleRow;

					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleRow, 
						StyleUtils.Role.Row, borderStyle, UIElementBorderStyle.Solid );
				}

				UIElementBorderStyle ret = (UIElementBorderStyle)cachedVal;

				// Verify the border style that we are going to return.
				//
				UltraGridBase grid = null == this.layout ? null : this.layout.Grid;
				// The grid check runs on every call, after the cache, so a cached value can still
				// be adjusted before it is returned.
				if ( null != grid )
					grid.VerifyRowBorderStyle( ref ret );
				
				return ret;
			}
		}

		#endregion BorderStyleRowResolved
		
		#region GetBorderStyleSummaryFooterResolved

        internal Infragistics.Win.UIElementBorderStyle GetBorderStyleSummaryFooterResolved( SummaryDisplayAreaContext context )
        {
            // Group-by row summaries never get a footer border, whatever is set or cached.
            if (context != null && context.IsGroupByRowSummaries)
                return UIElementBorderStyle.None;

            object cachedVal;

            if (false == StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyleSummaryFooter, out cachedVal))
            {
                UIElementBorderStyle borderStyle =
                    (UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleSummaryFooter : (int)UIElementBorderStyle.Default);

                if (UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride)
                    borderStyle = this.Layout.Override.BorderStyleSummaryFooter;

                cachedVal = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderStyleSummaryFooter,
                    StyleUtils.Role.SummaryFooter, borderStyle, UIElementBorderStyle.Solid );
            }

            return (UIElementBorderStyle)cachedVal;
        }
		
		#endregion GetBorderStyleSummaryFooterResolved

		#region BorderStyleSummaryValueResolved

        /// <summary>
        /// Returns the resolved border style of the summary values.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable(false)]
		public UIElementBorderStyle BorderStyleSummaryValueResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleSummaryValue, out cachedVal))
				{
					UIElementBorderStyle borderStyle =
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleSummaryValue : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleSummaryValue;

					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleSummaryValue, 
						StyleUtils.Role.SummaryValue, borderStyle, UIElementBorderStyle.Solid );
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderStyleSummaryValueResolved	
		
		#region BorderStyleSummaryFooterCaptionResolved

        /// <summary>
        /// Returns the resolved border style of the summary footer caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable(false)]
        public UIElementBorderStyle BorderStyleSummaryFooterCaptionResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleSummaryFooterCaption, out cachedVal))
				{
					UIElementBorderStyle borderStyle =
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleSummaryFooterCaption : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleSummaryFooterCaption;

					// The fallback here is the resolved summary value border style. Changing the
					// summary value style also changes the caption default when the caption is
					// unset.
					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleSummaryFooterCaption, 
						StyleUtils.Role.SummaryFooterCaption, borderStyle, this.BorderStyleSummaryValueResolved );
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderStyleSummaryFooterCaptionResolved	
		
		#region BorderStyleCellResolved

		internal Infragistics.Win.UIElementBorderStyle BorderStyleCellResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleCell, out cachedVal))
				{
					UIElementBorderStyle borderStyle =
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleCell : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleCell;

					// Cards get no cell borders by default, and regular rows get Solid.
					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleCell, 
						StyleUtils.Role.Cell, borderStyle,
						( this.CardView ) ? UIElementBorderStyle.None : UIElementBorderStyle.Solid );
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderStyleCellResolved	
		
		#region BorderStyleCardAreaResolved

		internal Infragistics.Win.UIElementBorderStyle BorderStyleCardAreaResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleCardArea, out cachedVal))
				{
					UIElementBorderStyle borderStyle = 
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleCardArea : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleCardArea;

					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleCardArea, 
						StyleUtils.Role.CardArea, borderStyle, UIElementBorderStyle.None );
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderStyleCardAreaResolved	
				
		#region BorderStyleHeaderResolved

        /// <summary>
        /// Returns the header style from band override, then layout override, without the built-in
        /// fallback. The result can still be Default, and the row selector relies on that.
        /// </summary>
        internal UIElementBorderStyle BorderStyleHeaderDefault
        {
            get
            {
                UIElementBorderStyle borderStyle = (UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleHeader : (int)UIElementBorderStyle.Default);

                if (UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride)
                    borderStyle = this.Layout.Override.BorderStyleHeader;

                return borderStyle;
            }
        }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public Infragistics.Win.UIElementBorderStyle BorderStyleHeaderResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleHeader, out cachedVal))
				{
					UIElementBorderStyle borderStyle = this.BorderStyleHeaderDefault;

					UIElementBorderStyle newBorderStyle;
					
					// In row layout with headers inside the row area, headers default to Solid
					// like cells. Otherwise cards get no header border and regular bands get
					// RaisedSoft.
					if ( this.UseRowLayoutResolved && false == this.AreColumnHeadersInSeparateLayoutArea )
						newBorderStyle = UIElementBorderStyle.Solid;
					else if ( this.CardView )
						newBorderStyle = UIElementBorderStyle.None;
					else
						newBorderStyle = UIElementBorderStyle.RaisedSoft;

					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleHeader, 
						StyleUtils.Role.Header, borderStyle, newBorderStyle);
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderStyleHeaderResolved	
			
		#region BorderstyleRowSelectorResolved

		internal Infragistics.Win.UIElementBorderStyle BorderStyleRowSelectorResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleRowSelector, out cachedVal))
				{
					UIElementBorderStyle borderStyle =
						(UIElementBorderStyle)(null != this.overrideObj ? (int)this.overrideObj.BorderStyleRowSelector : (int)UIElementBorderStyle.Default);

					if ( UIElementBorderStyle.Default == borderStyle && this.Layout.HasOverride )
						borderStyle = this.Layout.Override.BorderStyleRowSelector;

					// Row selectors default to the header's explicit style. When that is unset
					// they use RaisedSoft, not the card or row layout header defaults.
					UIElementBorderStyle defaultStyle = this.BorderStyleHeaderDefault;
					if ( UIElementBorderStyle.Default == defaultStyle )
						defaultStyle = UIElementBorderStyle.RaisedSoft;

					cachedVal = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleRowSelector, 
						StyleUtils.Role.RowSelector, borderStyle, defaultStyle);
				}

				return (UIElementBorderStyle)cachedVal;
			}
		}

		#endregion BorderstyleRowSelectorResolved	
		
		#region CellClickActionResolved

		internal Infragistics.Win.UltraWinGrid.CellClickAction CellClickActionResolved
		{
			get
			{
				// Grids that are not an UltraGrid always use row selection on cell click.
				if ( !( this.Layout.Grid is UltraGrid ) )
					return CellClickAction.RowSelect;

				if ( null != this.overrideObj && this.overrideObj.ShouldSerializeCellClickAction() )
					return this.overrideObj.CellClickAction;

				return this.Layout.CellClickActionDefault;
			}// get
		}//CellClickActionResolved

		#endregion CellClickActionResolved

		#region CellMultiLineResolved

		internal Infragistics.Win.DefaultableBoolean CellMultiLineResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeCellMultiLine() )
					return overrideObj.CellMultiLine;
				
				return layout.CellMultiLineDefault;
			}// get
		}//CellMultiLineResolved

		#endregion CellMultiLineResolved	

		#region CellPaddingResolved

		internal int CellPaddingResolved
		{
			get
			{
				object cachedVal;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.CellPadding, out cachedVal))
				{
					// The initial 1 is always replaced by the override or layout value before
					// caching.
					int cellPadding = 1;
					if ( null != overrideObj && overrideObj.ShouldSerializeCellPadding() )
						cellPadding = overrideObj.CellPadding;
					else
						cellPadding = this.layout.CellPaddingDefault;

					cachedVal = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.CellPadding, cellPadding, 1, 1);
				}
				
				return (int)cachedVal;
			}// get
		}//CellPaddingResolved

		#endregion CellPaddingResolved	
		
		#region CellSpacingResolved

		internal int CellSpacingResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeCellSpacing() )
					return overrideObj.CellSpacing;
				
				return layout.GetCellSpacingDefault( this );
			}// get
		}
		#endregion CellSpacingResolved			


		#region CardSpacingResolved

		internal int CardSpacingResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeCardSpacing() )
					return overrideObj.CardSpacing;

				return this.layout.CardSpacingDefault;
			}// get
		}//CardSpacingResolved

		#endregion CardSpacingResolved	

		#region CardAreaMarginsResolved

		/// <summary>
		/// Card area margins always equal the resolved card spacing.
		/// </summary>
		internal int CardAreaMarginsResolved
		{
			get
			{
				return this.CardSpacingResolved;
			}
		}

		#endregion CardAreaMarginsResolved	
		
		#region CalcGroupByRowIndent

        /// <summary>
        /// Returns a non-positive offset for the group-by rows of the given collection. A
        /// collection owned by another band is delegated to that band, and a null collection or
        /// band gives 0.
        /// </summary>
        internal int CalcGroupByRowIndent(RowsCollection groupByRowsCollection)
        {
            if (groupByRowsCollection == null)
                return 0;

            if (this != groupByRowsCollection.Band)
            {
                if (groupByRowsCollection.Band != null)
                    return groupByRowsCollection.Band.CalcGroupByRowIndent(groupByRowsCollection);
                else
                    return 0;
            }

            int indent = 0;

            // Account for the fact that we start acting like a groupby band once
            // we have more than the sorted cols.. to do this we use the lastGroupByCol
            // instead of the col count.
            //
            int colCount = 1 + this.SortedColumns.LastGroupByColIndex;

            // Example: indentation 20, last group-by index 2 (so colCount is 3) and row level 1
            // give an indent of 40.
            indent = this.IndentationGroupByRowResolved * ( colCount - groupByRowsCollection.GroupByRowLevel );

            // For outlook style groupbys reduce the indent by half of the pre-row selector
            // width less the expansion indicator width.
            //
            if ( this.Layout.ViewStyleImpl.IsOutlookGroupBy && this.PreRowAreaExtent > 0 )
                indent -= Math.Max( 0, ( this.PreRowSelectorWidth - this.ExpansionIndicatorWidth ) / 2 );

            // Negated so callers can add the result to a position to shift it left.
            return -indent;
        }

        internal int CalcGroupByRowIndent(UltraGridGroupByRow groupByRow)
        {
            return this.CalcGroupByRowIndent(groupByRow != null ? groupByRow.ParentCollection : null);
        }

		#endregion CalcGroupByRowIndent	
		
	
		#region CalcGroupBySummariesIndent

        /// <summary>
        /// Calculates the indent for summaries summarizing the group by rows of the specified rows collection.
        /// </summary>
        /// <param name="rows">The rows collection.</param>
        /// <returns>The indent, or 0 if the rows are not group by rows.</returns>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public int CalcGroupBySummariesIndent( RowsCollection rows )
        {
            // Example: a row indent of -30 and a pre-row area extent of 15 give a summary indent
            // of 45.
            if ( rows != null && rows.IsGroupByRows )
                // The pre-row area extent is added as well because the summaries 
                // are displayed in the pre-row area as opposed to the regular rows.
                //
                return -this.CalcGroupByRowIndent( rows ) + this.PreRowAreaExtent;

            return 0;
        }

        internal int CalcGroupBySummariesIndent(UltraGridGroupByRow row)
        {
            return this.CalcGroupBySummariesIndent(row != null ? row.ParentCollection : null);
        }

		#endregion CalcGroupBySummariesIndent	
	
		#region CalcGroupByConnectorsExtent
		
		/// <summary>
		/// Returns the extent occupied by group by connectors. The group by connectors are displayed at 
		/// the left edge of every prow area.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public int CalcGroupByConnectorsExtent( )
		{
			UltraGridLayout layout = this.Layout;
			// A band outside a layout, or a layout with no view style, reports no connector
			// extent.
			if ( null == layout )
				// A value still has to be returned even if there is no layout, e.g. when the band
				// is not in the layout's bands collection.
				//
				return 0;

			if ( layout.ViewStyleImpl == null )
				return 0;

			if ( HeaderPlacement.OncePerGroupedRowIsland == this.HeaderPlacementResolved || (
				layout.ViewStyleImpl.IsOutlookGroupBy && layout.ViewStyleImpl.BandHasFixedHeaders( this ) ) )
				return this.Layout.ViewStyleImpl.CalcGroupByConnectorsExtent( this );

			return 0;
		}

		#endregion CalcGroupByConnectorsExtent	
		
		#region ColWidthResolved

		internal int ColWidthResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeDefaultColWidth() )
					return overrideObj.DefaultColWidth;
				return layout.ColWidthDefault;
			}
		}

		#endregion ColWidthResolved	
		
		#region RowHeightResolved

		internal int RowHeightResolved
		{
			get
			{
				// The synchronized height is used only after one has been recorded. Zero means
				// none yet, so the normal resolution runs.
				if ( RowSizing.Sychronized == this.RowSizingResolved && 0 != this.synchronizedRowHeight )
					return this.synchronizedRowHeight;


				{
					// A negative value means unset. A band with no override object therefore
					// always defers to the layout.
					int retVal = -1;

					if ( null != this.overrideObj )
						retVal = this.overrideObj.DefaultRowHeight;
				
					// if not explicity specified use the grid's value.
					if (retVal < 0)
						retVal = this.Layout.RowHeightDefault;

					// if we still don't have a value, calculate it
					//
					if ( retVal > 0 )
						return retVal;
					else
					{
                        // Outside of row layout use the min height of the row; in row layout
                        // the height comes from the layout.
                        //
						if ( !this.UseRowLayoutResolved )
							return this.GetMinRowHeight( );
						else
						{
							int result = this.GetLayoutRowHeight( false );
							return result;
						}
					}
				}
			}
		}

		#endregion RowHeightResolved	
		
		#region DefaultSummaryRowHeightResolved

		internal int DefaultSummaryRowHeightResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeDefaultSummaryRowHeight( ) )
					return this.overrideObj.DefaultSummaryRowHeight;
				else if ( this.Layout.HasOverride && this.Layout.OverrideInternal.ShouldSerializeDefaultSummaryRowHeight( ) )
					return this.Layout.OverrideInternal.DefaultSummaryRowHeight;
				
				// -1 means no explicit height was found on the band or layout override.
				return -1;
			}
		}

		#endregion DefaultSummaryRowHeightResolved	
	
		#region MinRowSummaryHeightResolved

		internal int MinRowSummaryHeightResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeMinSummaryRowHeight( ) )
					return this.overrideObj.MinSummaryRowHeight;
				else if ( this.Layout.HasOverride && this.Layout.OverrideInternal.ShouldSerializeMinSummaryRowHeight( ) )
					return this.Layout.OverrideInternal.MinSummaryRowHeight;

				return -1;
			}
		}

		#endregion MinSummaryRowHeightResolved	

		#region ExpansionIndicatorResolved

		internal Infragistics.Win.UltraWinGrid.ShowExpansionIndicator ExpansionIndicatorResolved
		{
			get
			{
				// Grids that are not an UltraGrid never show expansion indicators.
				if ( !( this.Layout.Grid is UltraGrid ) )
					return ShowExpansionIndicator.Never;

				if ( null != this.overrideObj && this.overrideObj.ShouldSerializeExpansionIndicator() )
					return this.overrideObj.ExpansionIndicator;

				return layout.ExpansionIndicatorDefault;
			}
			
		}

		#endregion ExpansionIndicatorResolved	
		
		#region HeaderClickActionResolved

		internal Infragistics.Win.UltraWinGrid.HeaderClickAction GetHeaderClickActionResolved( bool changeExternalSortTypesToRegular )
		{
			HeaderClickAction retVal = HeaderClickAction.Default;

			// An explicit layout override takes the layout default. Only when nothing is set at
			// any level does a band with sorted columns default to SortMulti.
			if ( null != overrideObj && overrideObj.ShouldSerializeHeaderClickAction())
				retVal = overrideObj.HeaderClickAction;	
			else if ( layout.HasOverride && layout.Override.ShouldSerializeHeaderClickAction() )
				retVal = layout.HeaderClickActionDefault;
			else
				retVal = HasSortedColumns ? HeaderClickAction.SortMulti : layout.HeaderClickActionDefault;

			// NOTE:  We want ResolveHeaderClickAction to return the ExternalSortSingle/Multi type value in main cases
			// so we can adjust the displayed sort indicators.
			//
			if ( changeExternalSortTypesToRegular )
			{
				// Callers that pass true see external sort modes as their plain equivalents.
				// Passing false keeps them for sort indicator display.
				if ( retVal == HeaderClickAction.ExternalSortSingle )
					retVal = HeaderClickAction.SortSingle;
				else
					if ( retVal == HeaderClickAction.ExternalSortMulti )
					retVal = HeaderClickAction.SortMulti;
			}

			return retVal;
		}

		internal Infragistics.Win.UltraWinGrid.HeaderClickAction HeaderClickActionResolved
		{
			get
			{
				return this.GetHeaderClickActionResolved( true );
			}
		}

		#endregion HeaderClickActionResolved	

		#region MaxSelectedCellsResolved

		internal int MaxSelectedCellsResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeMaxSelectedCells() )
					return overrideObj.MaxSelectedCells;
				
				return layout.MaxSelectedCellsDefault;
			}
		}

		#endregion MaxSelectedCellsResolved	
		
		#region MaxSelectedRowsResolved

		internal int MaxSelectedRowsResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeMaxSelectedRows() )
					return overrideObj.MaxSelectedRows;
				
				return layout.MaxSelectedRowsDefault;
			}
		}

		#endregion MaxSelectedRowsResolved		
	
		#region RowSelectorHeaderStyle
		
		/// <summary>
		/// Returns a value indicating the applicability of cell appearance and row selector
		/// style properties to the row selector header. Getting the value of this property returns the resolved value. Check the HasOverride property and the ShouldSerializeRowSelectorHeaderStyle method on the band's Override property to determine whether the property has been explicitly set.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle RowSelectorHeaderStyleResolved
		{
			get
			{
				object cachedValue;
				// On a cache hit the override objects are not consulted. On a miss the value is
				// resolved, cached and returned through the cache.
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.RowSelectorHeaderStyle, out cachedValue ) )
					return (RowSelectorHeaderStyle)cachedValue;

				RowSelectorHeaderStyle rowSelectorHeaderStyle = (RowSelectorHeaderStyle)( null != this.overrideObj ? (int)this.overrideObj.RowSelectorHeaderStyle : (int)RowSelectorHeaderStyle.Default );

				if ( RowSelectorHeaderStyle.Default == rowSelectorHeaderStyle && this.Layout.HasOverride )
					rowSelectorHeaderStyle = this.Layout.Override.RowSelectorHeaderStyle;

				cachedValue = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.RowSelectorHeaderStyle, rowSelectorHeaderStyle, RowSelectorHeaderStyle.Default, RowSelectorHeaderStyle.ExtendFirstColumn );
					
				return (RowSelectorHeaderStyle)cachedValue;
			}
		}

		#endregion RowSelectorHeaderStyle

		#region RowSelectorsResolved

		internal Infragistics.Win.DefaultableBoolean RowSelectorsResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeRowSelectors()  )
					return overrideObj.RowSelectors;

				return layout.RowSelectorsDefault;
			}
		}

		#endregion RowSelectorsResolved		
		
		#region RowSizingResolved

		internal Infragistics.Win.UltraWinGrid.RowSizing RowSizingResolved
		{
			get
			{
				RowSizing rowSizing;

				if ( null != overrideObj && overrideObj.ShouldSerializeRowSizing() )
					rowSizing = overrideObj.RowSizing;	
				else
					rowSizing = layout.RowSizingDefault;				
				
				return rowSizing;
			}
		}

		#endregion RowSizingResolved	
				
		#region RowSizingAreaResolved

		internal Infragistics.Win.UltraWinGrid.RowSizingArea RowSizingAreaResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeRowSizingArea() )
					return overrideObj.RowSizingArea;

				return layout.RowSizingAreaDefault;
			}
		}

		#endregion RowSizingAreaResolved	
		
		#region RowSizingAutoMaxLinesResolved

		internal int RowSizingAutoMaxLinesResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeRowSizingAutoMaxLines() )
					return overrideObj.RowSizingAutoMaxLines;

				return layout.RowSizingAutoMaxLinesDefault;
			}
		}

		#endregion RowSizingAutoMaxLinesResolved

		#region RowSpacingBeforeDefault

		internal int RowSpacingBeforeDefault
		{
			get
			{
				return null != overrideObj && overrideObj.ShouldSerializeRowSpacingBefore()
					? overrideObj.RowSpacingBefore
					: layout.RowSpacingBeforeDefault;
			}
		}

		#endregion RowSpacingBeforeDefault	
		
		#region RowSpacingAfterDefault

		internal int RowSpacingAfterDefault
		{
			get
			{
				return null != overrideObj && overrideObj.ShouldSerializeRowSpacingAfter()
					? overrideObj.RowSpacingAfter
					: layout.RowSpacingAfterDefault;
			}
		}

		#endregion RowSpacingAfterDefault	

		#region GroupByRowSpacingBeforeDefault

		internal int GroupByRowSpacingBeforeDefault
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeGroupByRowSpacingBefore() )
					return overrideObj.GroupByRowSpacingBefore;

				return layout.GroupByRowSpacingBeforeDefault;
			}
		}

		#endregion GroupByRowSpacingBeforeDefault	
		
		#region GroupByRowSpacingAfterDefault

		internal int GroupByRowSpacingAfterDefault
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeGroupByRowSpacingAfter() )
					return overrideObj.GroupByRowSpacingAfter;

				return layout.GroupByRowSpacingAfterDefault;
			}
		}

		#endregion GroupByRowSpacingAfterDefault			

		#region SelectTypeCellResolved

		internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeCellResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeSelectTypeCell() )
					return overrideObj.SelectTypeCell;

				return layout.SelectTypeCellDefault;
			}
		}

		#endregion SelectTypeCellResolved	
	
		#region SelectTypeColResolved

		internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeColResolved
		{
			get
			{
				if ( null != overrideObj && overrideObj.ShouldSerializeSelectTypeCol() )
					return overrideObj.SelectTypeCol;

				return layout.SelectTypeColDefault;
			}
		}

		#endregion SelectTypeColResolved	
		
		#region SelectTypeRowResolved

		internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeRowResolved
		{
			get
			{
				// Grids that are not an UltraGrid always allow only single row selection. Group-by
				// rows below follow the same rule.
				if ( !( this.Layout.Grid is UltraGrid ) )
					return SelectType.Single;

				if ( null != overrideObj && overrideObj.ShouldSerializeSelectTypeRow() )
					return overrideObj.SelectTypeRow;

				return layout.SelectTypeRowDefault;
			}
		}

		#endregion SelectTypeRowResolved	
		
		#region SelectTypeGroupByRowResolved (internal)

		internal Infragistics.Win.UltraWinGrid.SelectType SelectTypeGroupByRowResolved
		{
			get
			{
				if ( !( this.Layout.Grid is UltraGrid ) )
					return SelectType.Single;

				if ( null != overrideObj && overrideObj.ShouldSerializeSelectTypeGroupByRow() )
					return overrideObj.SelectTypeGroupByRow;

				return layout.SelectTypeGroupByRowDefault;
			}
		}

		#endregion SelectTypeGroupByRowResolved (internal)

		#region TipStyleCellUnResolved (internal)

		/// <summary>
		/// Returns band, then layout override, with no built-in fallback, so the result can still
		/// be Default.
		/// </summary>
		internal TipStyle TipStyleCellUnResolved
		{
			get
			{
				TipStyle tipStyleCell = ( null != overrideObj ? overrideObj.TipStyleCell : TipStyle.Default );

				if ( TipStyle.Default == tipStyleCell && this.layout.HasOverride )
					tipStyleCell = this.layout.Override.TipStyleCell;

				return tipStyleCell;
			}
		}

		#endregion TipStyleCellUnResolved (internal)

		#region TipStyleCellResolved (internal)
		
		internal TipStyle TipStyleCellResolved(
			UltraGridRow row, 
			UltraGridColumn col )
		{
			// The cell is only looked up, not created. A row without an allocated cell passes
			// null, which the overload below handles.
			return TipStyleCellResolved( row.GetCellIfAllocated( col ) );
		}

		internal TipStyle TipStyleCellResolved(
			UltraGridCell cell )
		{
			TipStyle retVal = this.TipStyleCellUnResolved;

			if ( retVal == TipStyle.Default )
			{
				// An UltraGrid shows cell tips by default. Other grids show them only for a cell
				// with non-empty tooltip text.
				if ( this.layout.Grid is UltraGrid || 
					( null != cell && null != cell.ToolTipText && cell.ToolTipText.Length > 0 ) )
					retVal = TipStyle.Show;
				else
					retVal = TipStyle.Hide;
			}

			return retVal;
		}

		#endregion TipStyleCellResolved (internal)

		#region TipStyleHeaderResolved (internal)

		internal TipStyle TipStyleHeaderResolved
		{
			get
			{
				TipStyle retVal = ( null != overrideObj ? overrideObj.TipStyleHeader : TipStyle.Default );

				if ( retVal == TipStyle.Default && this.layout.HasOverride )
					retVal = this.layout.Override.TipStyleHeader;

				// Headers show tips unless a band or layout override says otherwise.
				if ( retVal != TipStyle.Default )
					return retVal;
				return TipStyle.Show;
			}
		}

		#endregion TipStyleHeaderResolved (internal)

		#region TipStyleRowConnectorResolved

		internal TipStyle TipStyleRowConnectorResolved
		{
			get
			{
				if ( null != overrideObj  &&
					overrideObj.ShouldSerializeTipStyleRowConnector() )
					return overrideObj.TipStyleRowConnector;

				return layout.TipStyleRowConnectorDefault;
			}
		}

		#endregion TipStyleRowConnectorResolved		

		#region TipStyleScrollResolved

		internal TipStyle TipStyleScrollResolved( bool forRowConnectorTooltip )
		{
			if ( null != this.overrideObj && 
				this.overrideObj.ShouldSerializeTipStyleScroll() )
				return overrideObj.TipStyleScroll;

			// Explicit settings win even with immediate scrolling. Only the built-in default hides
			// scroll tips.
			if ( this.layout.HasOverride && 
				this.layout.Override.ShouldSerializeTipStyleScroll( ) )
				return layout.Override.TipStyleScroll;

			// Only the connector tipstyle is shown when the scroll style is Immediate.
			if ( !forRowConnectorTooltip && ScrollStyle.Immediate == layout.ScrollStyle )
				return TipStyle.Hide;

			return TipStyle.Show;
		}

		#endregion TipStyleScrollResolved	
		
		#region CardView

		/// <summary>
		/// Determines whether the band cells are viewed as Cards with the cell captions and cell values laid out within each card.
		/// </summary>
		[LocalizedDescription("LD_UltraGridBand_P_CardView")]
		[LocalizedCategory("LC_Appearance")]
		public bool CardView
		{
			get
			{
                // An unset flag is always false, so none of the context checks below can turn card
                // view on.
                if (!this.cardView)
                    return false;
                
                // Without a layout the stored flag is returned as is.
                if (null == this.layout)
					return this.cardView;

				// Export layouts never use card view.
				if ( this.Layout.IsExportLayout )
					return false;

				if ( this.Layout.IsPrintLayout )
				{
					AllowCardPrinting printStyle = this.Layout.AllowCardPrinting;

					switch ( printStyle )
					{
						case AllowCardPrinting.Never:
							return false;
						case AllowCardPrinting.RootBandOnly:
							// RootBandOnly keeps card view on the root band only. Other values
							// fall through to the checks below.
							if ( this.IsRootBand == false )
								return false;
							break;
					}
				}

				// Card View is enabled only for the UltraGrid.
				if (this.layout.Grid != null && !(this.layout.Grid is UltraGrid))
					return false;
			
				return this.cardView;
			}

			set
			{
				// Work runs only on an actual change, so setting the same value raises no
				// notification.
				if ( this.cardView != value )
				{
					this.cardView = value;
					// Cached row layout info depends on card view and is invalidated before
					// listeners are told.
					DirtyRowLayoutCachedInfo( );

					if ( null != this.layout )
						this.layout.BumpBandCardViewVersion( );

					this.NotifyPropChange( PropertyIds.CardView );
				}
			}
		}

		/// <summary>
		/// Determines if the CardView property should be persisted.
		/// </summary>
		/// <returns>True if the CardView property should be persisted to the source.</returns>
		protected bool ShouldSerializeCardView()
		{
			// Persisted only when set, since false is the default.
			return this.cardView;
		}
		
		/// <summary>
		/// Resets the CardView property to its default value.
		/// </summary>
		public void ResetCardView()
		{
			this.CardView = false;
		}

		#endregion CardView	
		
		#region AddButtonCaption

		/// <summary>
		/// Gets/sets the caption that will appear in the add new row for all descendant rows in this band collection.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="AddButtonCaption"/> specifies the text to be displayed in the add new box of a specific immediate child band even though the add new box will also applicable to all descendant bands.</p>
		/// </remarks>

		[LocalizedDescription("LD_UltraGridBand_P_AddButtonCaption")]
		[LocalizedCategory("LC_Display")]
		[Localizable(true)]
		public string AddButtonCaption
		{
			get
			{
				// By default, use the key
				return this.addButtonCaption == null ? this.Key : this.addButtonCaption;
			}
			set
			{
				if ( this.addButtonCaption != value )
				{
					this.addButtonCaption = value;
					this.NotifyPropChange( PropertyIds.AddButtonCaption );
				}
			}
		}

		/// <summary>
		/// Determines if the AddButtonCaption property should be persisted.
		/// </summary>
		/// <returns>True if the AddButtonCaption property should be persisted to the source.</returns>
		protected bool ShouldSerializeAddButtonCaption()
		{
			// Empty captions and captions equal to the key are not persisted, because reading back
			// gives the key again.
			return this.addButtonCaption != null && this.addButtonCaption.Length >= 1 && this.addButtonCaption != this.Key;
		}

		/// <summary>
		/// Resets the AddButtonCaption property to its default value.
		/// </summary>
		public void ResetAddButtonCaption()
		{
			// Null restores the key fallback in the getter.
			this.AddButtonCaption = null;
		}

		#endregion AddButtonCaption	
	
		#region AddButtonToolTipText

		/// <summary>
		/// Gets/sets the text that will appear in the add new row tooltip for all descendant rows in this band collection.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="AddButtonToolTipText"/> specifies the text to be displayed in the add new box tooltip of a specific immediate child band even though the add new box will also applicable to all descendant bands.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridBand_P_AddButtonToolTipText")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string AddButtonToolTipText
		{
			get { return this.addButtonToolTipText; }
			set
			{
				if ( this.addButtonToolTipText != value )
				{
					this.addButtonToolTipText = value;
					this.NotifyPropChange( PropertyIds.AddButtonToolTipText );
				}
			}
		}

		#endregion AddButtonToolTipText		
	}
}

#pragma warning restore 0108, 1572, 1573
#endregion Auto-generated stuff
