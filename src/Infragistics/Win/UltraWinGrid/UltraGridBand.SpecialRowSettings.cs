using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents a 'band' or level of hierarchy in an UltraGridLayout.
    /// </summary>
    public partial class UltraGridBand :
		Shared.KeyedSubObjectBase, 
        ISelectionStrategyProvider
        , ISerializable
        , Infragistics.Win.Layout.ILayoutGroup

	{
		/// <summary>
		/// returns   appropriate border style to be used for FilterSelectorCell border
		/// </summary>
		/// <value>UIElementBorderStyle</value>
		internal UIElementBorderStyle BorderStyleFilterRowSelectorResolved
		{
			get
			{
				// filter row selectors use row selector border style
				//
				return this.BorderStyleRowSelectorResolved;
            }
        }

        /// <summary>
        /// returns   appropriate border style to be used for FilterOperatorCell border
        /// </summary>
        /// <value>UIElementBorderStyle</value>
        internal UIElementBorderStyle BorderStyleFilterOperatorResolved
        {
            get
            {
                object val;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyleFilterOperator, out val))
                    return (UIElementBorderStyle)(int)val;

                UIElementBorderStyle value = (this.HasOverride
                    ? this.Override.BorderStyleFilterOperator
                    : UIElementBorderStyle.Default);

                if (value == UIElementBorderStyle.Default && this.layout.HasOverride)
                    value = this.layout.Override.BorderStyleFilterOperator;

                // When nothing is set, the filter operator border falls back to the resolved
                // filter cell border.
                return (UIElementBorderStyle)StyleUtils.CacheBorderStylePropertyValue(this,
                    StyleUtils.CachedProperty.BorderStyleFilterOperator,
                    StyleUtils.Role.FilterOperator, value, this.BorderStyleFilterCellResolved);
            }
        }

        /// <summary>
        /// returns appropriate border style to be used for special row separator
        /// </summary>
        /// <value>UIElementBorderStyle</value>
        internal UIElementBorderStyle BorderStyleSpecialRowSeparatorResolved
        {
            get
            {
                object val;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyleSpecialRowSeparator, out val))
                    return (UIElementBorderStyle)(int)val;

                UIElementBorderStyle value = (this.HasOverride
                    ? this.Override.BorderStyleSpecialRowSeparator
                    : UIElementBorderStyle.Default);

                if (value == UIElementBorderStyle.Default && this.layout.HasOverride)
                    value = this.layout.Override.BorderStyleSpecialRowSeparator;

                return (UIElementBorderStyle)StyleUtils.CacheBorderStylePropertyValue(this,
                    StyleUtils.CachedProperty.BorderStyleSpecialRowSeparator,
                    StyleUtils.Role.SpecialRowSeparator, value, UIElementBorderStyle.RaisedSoft);
            }
        }

        /// <summary>
		///  Returns the resolved FilterClearButtonLocation based on the setting of the column 
		///  and /or the override.
		/// </summary>
        internal FilterClearButtonLocation FilterClearButtonLocationResolved
		{
			get
			{
				if ( this.HasOverride && this.Override.ShouldSerializeFilterClearButtonLocation() )
					return this.Override.FilterClearButtonLocation;

				if (this.layout.HasOverride && this.layout.Override.ShouldSerializeFilterClearButtonLocation())
					return layout.Override.FilterClearButtonLocation;

				return FilterClearButtonLocation.RowAndCell;
			}
		}

        /// <summary>
        /// Returns the resolved FilterRowPrompt based on the setting of the  and /or the override.
        /// </summary>
        internal string FilterRowPromptResolved
		{
			get
			{
				if ( this.HasOverride && this.Override.ShouldSerializeFilterRowPrompt() )
					return this.Override.FilterRowPrompt;

				if (this.layout.HasOverride && this.layout.Override.ShouldSerializeFilterRowPrompt())
					return layout.Override.FilterRowPrompt;

				return null;
			}
		}

        /// <summary>
        /// Returns the resolved TemplateAddRowPrompt based on the setting of the  and /or the override.
        /// </summary>
        internal string TemplateAddRowPromptResolved
        {
            get
            {
                if (this.HasOverride && this.Override.ShouldSerializeTemplateAddRowPrompt())
                    return this.Override.TemplateAddRowPrompt;

                if (this.layout.HasOverride && this.layout.Override.ShouldSerializeTemplateAddRowPrompt())
                    return this.layout.Override.TemplateAddRowPrompt;

                return null;
            }
        }

        /// <summary>
        /// returns the filter row spacing aftr , taking overrides into consideration.
        /// Only used for our converted property support which is deprecated, so this
        /// is set internal.
        /// </summary>
        internal int FilterRowSpacingAfterDefault
        {
            get
            {
                // check the override object first.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFilterRowSpacingAfter() )
                    return this.Override.FilterRowSpacingAfter;

                // next check the layout's override.
                //
                if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFilterRowSpacingAfter())
                    return this.Layout.Override.FilterRowSpacingAfter;

                // default is to use the row spacing after value.
                //
                return this.RowSpacingAfterDefault;
            }
        }

        /// <summary>
        /// returns the filter row spacing before , taking 
        /// overrides into consideration.
        /// Only used for our converted property support which is deprecated, so this
        /// is set internal.
        /// </summary>
        internal int FilterRowSpacingBeforeDefault
        {
            get
            {
                // check the override object first.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFilterRowSpacingBefore() )
                    return this.Override.FilterRowSpacingBefore;

                // next check the layout's override.
                //
                if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFilterRowSpacingBefore())
                    return this.Layout.Override.FilterRowSpacingBefore;

                // default is to use the row spacing before value.
                //
                return this.RowSpacingBeforeDefault;
            }
        }

        /// <summary>
        /// Returns the resolved value of the FilterUIType.
        /// </summary>
        private FilterUIType FilterUITypeResolvedDefault
        {
            get
            {
                // check the override object first.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFilterUIType() )
                    return this.Override.FilterUIType;

                // next check the layout's override.
                //
                if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFilterUIType())
                    return this.Layout.Override.FilterUIType;

                return FilterUIType.Default;
            }
        }

        /// <summary>
        /// Returns the resolved value of the FilterUIType.
        /// </summary>
        internal FilterUIType FilterUITypeResolved
        {
            get
            {
                FilterUIType resolvedFilterUIType = FilterUITypeResolvedDefault;

                // If there is no filter row (e.g. XG), then you can't resolve to 
                // FilterRow - fall back to HeaderIcons. 
                if (FilterUIType.FilterRow == resolvedFilterUIType && !(this.Layout.Grid is UltraGrid))
                    resolvedFilterUIType = FilterUIType.HeaderIcons;

				// Default is never returned, so callers always get a concrete filter UI type.
				if (FilterUIType.Default == resolvedFilterUIType)
					return FilterUIType.HeaderIcons;
				else
					return resolvedFilterUIType;
            }
        }

        /// <summary>
        /// Returns the resolved FixedRowIndicator.
        /// Note: FixedRowIndicator on override or layout is used only for root band.
        /// </summary>
        internal FixedRowIndicator FixedRowIndicatorResolved
        {
            get
            {
                // Note: we use no matter what FixedRowIndicator property is set at override or layout at only root band.
                if (!this.IsRootBand)
                    return FixedRowIndicator.None;

                // Use the HasOverride check rather than null check.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFixedRowIndicator() )
                    return this.Override.FixedRowIndicator;
                else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFixedRowIndicator())
                    return this.Layout.Override.FixedRowIndicator;

                return FixedRowIndicator.None;
            }
        }

        /// <summary>
        /// Returns the resolved FixedRowsLimit.
        /// </summary>
        internal int FixedRowsLimitResolved
        {
            get
            {
                // Use the HasOverride check rather than null check.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFixedRowsLimit() )
                    return this.Override.FixedRowsLimit;
                else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFixedRowsLimit())
                    return this.Layout.Override.FixedRowsLimit;

                return 0;
            }
        }

        /// <summary>
        /// Returns the resolved FixedRowSortOrder.
        /// </summary>
        internal FixedRowSortOrder FixedRowSortOrderResolved
        {
            get
            {
                // Use the HasOverride check rather than null check.
                //
                if ( this.HasOverride && this.Override.ShouldSerializeFixedRowSortOrder() )
                    return this.Override.FixedRowSortOrder;
                else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFixedRowSortOrder())
                    return this.Layout.Override.FixedRowSortOrder;

                return FixedRowSortOrder.Sorted;
            }
        }

        /// <summary>
        /// Returns the resolved FixedRowStyle.
        /// </summary>
        internal FixedRowStyle FixedRowStyleResolved
        {
            get
            {
                if ( this.HasOverride && this.Override.ShouldSerializeFixedRowStyle() )
                    return this.Override.FixedRowStyle;
                else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeFixedRowStyle())
                    return this.Layout.Override.FixedRowStyle;

                return FixedRowStyle.Top;
            }
        }

        /// <summary>
        /// Determines how group by summaries will be displayed in a grouped-by column. 
        /// </summary>
        /// <value>A member of the GroupBySummaryDisplayStyle enumeration.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyleResolved
        {
            get
            {
                if (this.HasOverride && this.Override.ShouldSerializeGroupBySummaryDisplayStyle())
                {
                    return this.Override.GroupBySummaryDisplayStyle;
                }
                else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeGroupBySummaryDisplayStyle())
                {
                    return this.Layout.Override.GroupBySummaryDisplayStyle;
                }
                
                return GroupBySummaryDisplayStyle.Text;
            }
        }

        /// <summary>
        /// Returns the resolved value of the SequenceSummaryRow.
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        internal long GetSequenceSummaryRowResolved(bool top)
        {
            long dispOrder;

            if (this.HasOverride && this.Override.ShouldSerializeSequenceSummaryRow())
            {
                dispOrder = this.Override.SequenceSummaryRow;
            }
            else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeSequenceSummaryRow())
            {
                dispOrder = this.Layout.Override.SequenceSummaryRow;
            }
            else
            {
                dispOrder = -1;
            }

            // The magnitudes order the special rows within one slot: the fixed add row (1) sits
            // nearest the slot, then the empty message row (2), the filter row (3), the summary
            // row (4) and the placeholder row (5) farthest out.
            int inc = top ? -4 : 4;
            // Sequence values are spread 0x100 apart so the small signed offsets of the special
            // row types can sit inside one slot without colliding. Top rows get a negative offset
            // and bottom rows a positive one, so a top row sorts before the equal-numbered slot
            // and a bottom row after it. With the default of -1, a top summary row is -1 * 256 - 4
            // = -260 and a bottom one is -256 + 4 = -252.
            return dispOrder * 0x100 + inc;
        }

        /// <summary>
        /// Returns the resolved value of the SequencePlaceholderRow.
        /// </summary>
        /// <remarks>
        /// SequencePlaceholderRow currently unused.
        /// </remarks>
        /// <param name="top"></param>
        /// <returns></returns>
        internal long GetSequencePlaceholderRowResolved(bool top)
        {
            long dispOrder = -1; // hard-code for now

            int inc = top ? -5 : 5;
            // The sequence is always -1 here, so the result is always -261 on top or -251 at the
            // bottom, the outermost of the special rows.
            return dispOrder * 0x100 + inc;
        }

        /// <summary>
        /// Returns the resolved value of the SequenceEmptyMessageRow.
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        internal long GetSequenceEmptyMessageRowResolved(bool top)
        {
            long dispOrder;

            if (this.HasOverride && this.Override.ShouldSerializeSequenceEmptyMessageRow())
            {
                dispOrder = this.Override.SequenceEmptyMessageRow;
            }
            else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeSequenceEmptyMessageRow())
            {
                dispOrder = this.Layout.Override.SequenceEmptyMessageRow;
            }
            else
            {
                dispOrder = -1;
            }

            int inc = top ? -2 : 2;
            // With the default of -1 this gives -258 on top and -254 at the bottom.
            return dispOrder * 0x100 + inc;
        }

        /// <summary>
        /// Returns the resolved value of the SequenceFilterRow.
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        internal long GetSequenceFilterRowResolved(bool top)
        {
            long dispOrder;

            if (this.HasOverride && this.Override.ShouldSerializeSequenceFilterRow())
            {
                dispOrder = this.Override.SequenceFilterRow;
            }
            else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeSequenceFilterRow())
            {
                dispOrder = this.Layout.Override.SequenceFilterRow;
            }
            else
            {
                dispOrder = -1; // default is even before the first row of this band
            }

            int inc = top ? -3 : 3;
            // With the default of -1 and top placement this gives -256 - 3 = -259, so the filter
            // row lands between the summary row (-260) and the empty message row (-258).
            return dispOrder * 0x100 + inc; // want filter row to be exactly one above the equivalent-numbered row
        }

        /// <summary>
        /// Returns the resolved value of the SequenceFixedAddRow.
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        internal long GetSequenceFixedAddRowResolved(bool top)
        {
            long dispOrder;

            if (this.HasOverride && this.Override.ShouldSerializeSequenceFixedAddRow())
            {
                dispOrder = this.Override.SequenceFixedAddRow;
            }
            else if (this.layout.HasOverride && this.Layout.Override.ShouldSerializeSequenceFixedAddRow())
            {
                dispOrder = this.Layout.Override.SequenceFixedAddRow;
            }
            else
            {
                dispOrder = -1;
            }

            int inc = top ? -1 : 1;
            // The fixed add row takes the smallest offset, so among special rows that share a
            // sequence number it sits closest to the data rows: -257 on top and -255 at the bottom
            // by default.
            return dispOrder * 0x100 + inc;
        }

        /// <summary>
        /// The height of the special row separator.
        /// </summary>
        internal int SpecialRowSeparatorHeightResolved
        {
            get
            {
                if ( null != this.overrideObj && this.Override.ShouldSerializeSpecialRowSeparatorHeight() )
                    return this.overrideObj.SpecialRowSeparatorHeight;

                // check the layout's override object to see if it has been set
                //
                if (this.layout.HasOverride && this.layout.Override.ShouldSerializeSpecialRowSeparatorHeight())
                    return this.layout.Override.SpecialRowSeparatorHeight;

                return 6;
            }
        }

        /// <summary>
        /// Returns the resolved value of the SpecialRowSeparator.
        /// </summary>
        internal SpecialRowSeparator GetSpecialRowSeparatorResolved(UltraGridRow row)
        {
            if ( null != this.overrideObj && this.Override.ShouldSerializeSpecialRowSeparator() )
                return this.overrideObj.SpecialRowSeparator;

            // check the layout's override object to see if it has been set
            //
            if (this.layout.HasOverride && this.layout.Override.ShouldSerializeSpecialRowSeparator())
                return this.layout.Override.SpecialRowSeparator;

            #region ROW SEPARATED-BEHAVIOR
            // Without an explicit separator setting, a fixed add row gets a separator only while
            // AllowAddNew places it fixed on top or at the bottom.
            if ( null != row && row.ParentCollection.IsFixedAddRow( row ) ) 
            {
                AllowAddNew allowAddNew = this.AllowAddNewResolved;

                if ( ( AllowAddNew.FixedAddRowOnTop == allowAddNew
                    || AllowAddNew.FixedAddRowOnBottom == allowAddNew ) )
                    return SpecialRowSeparator.TemplateAddRow;
            }
            #endregion //ROW SEPARATED-BEHAVIOR

            return SpecialRowSeparator.None;
        }

        /// <summary>
        /// Resolves the appearance for the special row separator.
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="flags"></param>
        internal void ResolveSpecialRowSeparatorAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.MergeBLOverrideAppearances( ref appData, ref flags, 
                UltraGridOverride.OverrideAppearanceIndex.SpecialRowSeparatorAppearance, 
                StyleUtils.Role.SpecialRowSeparator, RoleState.Normal);
        }

        /// <summary>
        /// Resolves the appearance for the filter clear button.
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="flags"></param>
        internal void ResolveFilterClearButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.MergeBLOverrideAppearances( ref appData, ref flags, 
                UltraGridOverride.OverrideAppearanceIndex.FilterClearButtonAppearance,
                StyleUtils.Role.FilterClearButton, RoleState.Normal );

            // Image alignment and image that no override or style has set fall back to a centred
            // built-in image. Each flag is cleared with XOR only after the check proved it is set,
            // so every bit is turned off exactly once, which tells the caller the property is now
            // resolved.
            if ( ( AppearancePropFlags.ImageHAlign & flags ) != 0x0 )
            {
                appData.ImageHAlign = HAlign.Center;
                flags = flags ^ AppearancePropFlags.ImageHAlign;
            }

            if ( ( AppearancePropFlags.ImageVAlign & flags ) != 0x0 )
            {
                appData.ImageVAlign = VAlign.Middle;
                flags = flags ^ AppearancePropFlags.ImageVAlign;
            }

            if ((AppearancePropFlags.Image & flags) != 0x0)
            {
                // The image comes from the layout's resource, so a clear button shows an icon even
                // when no appearance supplies one.
                appData.Image = this.Layout.FilterClearButtonImageFromResource;
                flags = flags ^ AppearancePropFlags.Image;
            }
        }

        /// <summary>
        /// Indicates whether and how row selector numbers should be displayed.
        /// </summary>
        internal RowSelectorNumberStyle RowSelectorNumberStyleResolved
		{
			get
			{
                RowSelectorNumberStyle val = RowSelectorNumberStyle.Default;

                if (null != this.overrideObj)
                    val = this.overrideObj.RowSelectorNumberStyle;

				if ( RowSelectorNumberStyle.Default == val && this.layout.HasOverride )
					val = this.layout.Override.RowSelectorNumberStyle;

				// Default resolves to None, so row selector numbers are hidden unless they are
				// turned on.
				return RowSelectorNumberStyle.Default == val
					? RowSelectorNumberStyle.None
                    : val;
			}
		}

        /// <summary>
		/// Forces this band to invalidate any cached row selector number widths. This
		/// is required to cause the number widths to be recalculated if they change.
		/// </summary>
		internal void DirtyCachedRowSelectorNumberWidth()
		{
			// A negative width marks the cache as stale, so the next GetRowSelectorNumberWidth
			// call measures again.
			this.cachedRowSelectorNumberWidth = -1;
		}

        /// <summary>
		/// Returns the preferred/maximum row selector number for this band.
		/// </summary>
		internal int GetRowSelectorNumberWidth()
		{ 
			// Have the width of the number of rows change. If so, we need to
			// re-calculate the max number from all the bands as well.
			//
			if ( this.cachedRowSelectorNumberWidth < 0 ||
				this.cachedRowSelectorNumberWidth_VerifiedVersion != this.Layout.RowLayoutVersion )
			{
				// The version is recorded before measuring, so the same version never triggers a
				// second measurement.
				this.cachedRowSelectorNumberWidth_VerifiedVersion = this.Layout.RowLayoutVersion;

				// If the style is set to not be visible, we'll return the width of 
				// zero. Otherwise, return the calculated result.
				//
				if ( RowSelectorNumberStyle.None == 
					this.RowSelectorNumberStyleResolved )
				{
					this.cachedRowSelectorNumberWidth = 0;
				}
				else
				{
					// Get the number of rows that we're dealing with. We want to make
					// sure we are working with at least 999 rows to account for cases
					// where the data source is null, so we'll start off with that.
					//
					int maxRows = 999;

                    if (this.IsRootBand)
                    {
                        // Recognize band zero group-by rows if the row count for them
                        // is greater than 999.
                        // 
                        SortedColumnsCollection sortedCols = this.SortedColumns;
                        UltraGridColumn groupByColumn = null;
                        if (null != sortedCols)
                        {
                            // Find the last sorted group-by column.
                            //
                            for (int i = sortedCols.Count - 1; i >= 0; i--)
                            {
                                if (sortedCols[i].IsGroupByColumn)
                                {
                                    groupByColumn = sortedCols[i];
                                    break;
                                }
                            }
                        }

                        // If there is group-by in this band than iterate over the group-by rows
                        // and find the one that has the highest row count. Rows for other group-layer-1
                        // group-by rows are not realized by the default layout (which only realizes
                        // one sibling group-by row at each level in the tree).
                        //
                        if (null != groupByColumn)
                        {
                            // Only group-by rows of the last group-by column are counted, because
                            // those hold the data rows whose numbers are shown.
                            foreach (UltraGridGroupByRow groupByRow in this.layout.Rows.GetRowEnumerator(GridRowType.GroupByRow, this, this))
                            {
                                if (groupByRow.Column == groupByColumn)
                                    maxRows = Math.Max(maxRows, groupByRow.Rows.Count);
                            }
                        }
                        else
                        {
                            int rowCount = this.layout.Rows.Count;
                            if (rowCount > maxRows)
                                maxRows = rowCount;
                        }
                    }

                    // The numbers may be of varying size, so we're not really
                    // sure which number to use. Instead of trying to figure out
                    // what the largest number based on the size, we'll just
                    // create a string with the maximum required digits that 
                    // represent that quantity and size that instead.
                    //
                    string strSampleText = new string( '0', maxRows.ToString().Length );

                    AppearanceData appearanceData = new AppearanceData();

                    AppearancePropFlags flags = AppearancePropFlags.FontData;

                    this.MergeBLOverrideAppearances( ref appearanceData, ref flags,
                        UltraGridOverride.OverrideAppearanceIndex.RowSelector, 
                        StyleUtils.Role.RowSelector, RoleState.Normal);

                    Size size = this.layout.CalculateFontSize(ref appearanceData, strSampleText);
                    int newWidth = size.Width;

                    // Row layout caches are dirtied only when the width really changes. This keeps
                    // the layout from being recalculated on every call.
                    if (this.cachedRowSelectorNumberWidth != newWidth)
                    {
                        this.cachedRowSelectorNumberWidth = newWidth;
                        this.DirtyRowLayoutCachedInfo();
                    }
                }
			}

			return this.cachedRowSelectorNumberWidth;
		}						
        
		/// <summary>
		/// Returns a CardAreaUIElement from the associated layout's uiElement's descendants 
		/// that corresponds to this band or null if it isn't found.
		/// </summary>
        internal CardAreaUIElement CardAreaUIElement
		{
			get
			{
				// if band is hidden return null
				//
				if ( this.HiddenResolved )
					return null;

				if (!this.CardView)
					return null;

				// return the rowscrollregion's element's child for this band
				RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = 
					this.layout.UIElementInternal.GetDescendant( typeof(RowColRegionIntersectionUIElement), 
					new object[] { this.layout.ActiveRowScrollRegion, this.layout.ActiveColScrollRegion } ) 
					as RowColRegionIntersectionUIElement;
            
				if ( null != rowColRegionIntersectionUIElement )
				{		
					UIElementsCollection childElements = rowColRegionIntersectionUIElement.ChildElements;

					// Only the card area whose band is this band is returned. Other bands' card
					// areas in the same region are skipped.
					foreach ( UIElement childElement in childElements )
					{
						CardAreaUIElement cardAreaUIElement = childElement as CardAreaUIElement;			

						if ( null != cardAreaUIElement 
							&& cardAreaUIElement.Band == this )
							return cardAreaUIElement;
					}
				}
			
				return null;
			}
		}

        /// <summary>
        /// Copy the properties that are used when printing
        /// </summary>
        /// <param name="source">The band to copy from (i.e. from the live grid)</param>
        /// <param name="rowPropertyCategories">The categories to copy</param>
        internal void CopyPrintRelatedProperties(UltraGridBand source, RowPropertyCategories rowPropertyCategories)
        {
            // Only the synchronized row height is copied, and only when its category is requested.
            if (RowPropertyCategories.SynchronizedRowHeight == (RowPropertyCategories.SynchronizedRowHeight & rowPropertyCategories))
                this.synchronizedRowHeight = source.synchronizedRowHeight;
        }
        #region IndentationGroupByRow

        /// <summary>
        /// Indicates the indentation of rows from their immediate parent.
        /// </summary>
        /// <value>Num of pixels to indent.</value>
        /// <remarks>
        /// <para class="body">-1 implies the setting is not used and normal indentation is used which is set indirectly by and equal to the <see cref="UltraGridBand.DefaultRowHeight"/>.</para>
        /// <para class="body">In Row Layout mode, indentation is applied to all label, cell, captions.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraGridBand_P_IndentationGroupByRow")]
        [LocalizedCategory("LC_Display")]
        public int IndentationGroupByRow
        {
            get { return this.indentationGroupByRow; }
            set
            {
                // -1 means the setting is unused. Any other negative value is rejected.
                if (value < -1)
                    throw new System.ArgumentException(SR.GetString("LE_Band_IndentationGroupByRow_OutOfRange"));

                if (this.indentationGroupByRow == value)
                    return;

                this.indentationGroupByRow = value;

                this.NotifyPropChange(PropertyIds.IndentationGroupByRow);
            }
        }

        /// <summary>
        /// Determines if setting is serialized.
        /// </summary>
        /// <returns>True if the value is serialized.</returns>
        protected bool ShouldSerializeIndentationGroupByRow()
        {
            return this.indentationGroupByRow >= 0;
        }

        /// <summary>
        /// Resets the setting back to its default.
        /// </summary>
        public void ResetIndentationGroupByRow()
        {
            this.IndentationGroupByRow = -1;
        }

        /// <summary>
        /// Returns the resolved setting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public int IndentationGroupByRowResolved
        {
            get
            {
                if (this.IndentationGroupByRow == -1)
                {
                    UltraGridLayout layout = this.Layout;
                    // Without a layout, a fixed 15 pixels is used.
                    if (layout == null)
                        return 15;

                    return this.Layout.GROUPBYROW_INDENT;
                }

                return this.IndentationGroupByRow;
            }
        }

        #endregion // IndentationGroupByRow

        #region IndentationGroupByRowExpansionIndicator

        /// <summary>
        /// Indicates number of pixels between groupby row's expansion-indicator and the left border of the row.
        /// </summary>
        /// <value>Num of pixels to indent.</value>
        /// <remarks>
        /// <para class="body">-1 implies the setting is not used and normal indentation is used which is set indirectly by and equal to 2.</para>
        /// <para class="body">In Row Layout mode, indentation is applied to all label, cell, captions.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraGridBand_P_IndentationGroupByRowExpansionIndicator")]
        [LocalizedCategory("LC_Display")]
        public int IndentationGroupByRowExpansionIndicator
        {
            get { return this.indentationGroupByRowExpansionIndicator; }
            set
            {
                if (value < -1)
                    throw new System.ArgumentException(SR.GetString("LE_Band_IndentationGroupByRowExpansionIndicator_OutOfRange"));

                if (this.indentationGroupByRowExpansionIndicator == value)
                    return;

                this.indentationGroupByRowExpansionIndicator = value;

                this.NotifyPropChange(PropertyIds.IndentationGroupByRowExpansionIndicator);
            }
        }

        /// <summary>
        /// Determines if setting is serialized.
        /// </summary>
        /// <returns>True if the value is serialized.</returns>
        protected bool ShouldSerializeIndentationGroupByRowExpansionIndicator()
        {
            return this.indentationGroupByRowExpansionIndicator >= 0;
        }

        /// <summary>
        /// Resets the setting back to its default.
        /// </summary>
        public void ResetIndentationGroupByRowExpansionIndicator()
        {
            this.IndentationGroupByRowExpansionIndicator = -1;
        }

        /// <summary>
        /// Returns the resolved setting.
        /// </summary>
        internal int IndentationGroupByRowExpansionIndicatorResolved
        {
            get
            {
                if (this.IndentationGroupByRowExpansionIndicator == -1)
                {
                    UltraGridLayout layout = this.Layout;
                    // Without a layout, a fixed 2 pixels is used.
                    if (layout == null)
                        return 2;

                    return this.Layout.GROUPBYROW_EXPANSION_INDICATOR_SPACING;
                }

                return this.IndentationGroupByRowExpansionIndicator;
            }
        }

        #endregion // IndentationGroupByRowExpansionIndicator

        /// <summary>
        /// Resolved value of GroupByRowExpansionStyle
        /// </summary>
        internal GroupByRowExpansionStyle GroupByRowExpansionStyleResolved
        {
            get
            {
                if (this.HasOverride && Override.GroupByRowExpansionStyle != GroupByRowExpansionStyle.Default)
                    return Override.GroupByRowExpansionStyle;

                // check the layout's override object to see if it has been set
                //
                if (this.layout.HasOverride && this.layout.Override.GroupByRowExpansionStyle != GroupByRowExpansionStyle.Default)
                    return this.layout.Override.GroupByRowExpansionStyle;

                return GroupByRowExpansionStyle.ExpansionIndicatorAndDoubleClick;
            }
        }

        /// <summary>
        /// Resolved value of GroupByRowInitialExpansionState
        /// </summary>
        internal GroupByRowInitialExpansionState GroupByRowInitialExpansionStateResolved
        {
            get
            {
                if (this.HasOverride && Override.GroupByRowInitialExpansionState != GroupByRowInitialExpansionState.Default)
                    return Override.GroupByRowInitialExpansionState;

                // check the layout's override object to see if it has been set
                //
                if (this.layout.HasOverride && this.layout.Override.GroupByRowInitialExpansionState != GroupByRowInitialExpansionState.Default)
                    return this.layout.Override.GroupByRowInitialExpansionState;

                // Groups start collapsed whenever the user can expand them. When expansion is
                // disabled they start expanded, so the child rows can still be reached.
                if (this.GroupByRowExpansionStyleResolved != GroupByRowExpansionStyle.Disabled)
                    return GroupByRowInitialExpansionState.Collapsed;

                return GroupByRowInitialExpansionState.Expanded;
            }
        }

		/// <summary>
		/// Returns the header style.
		/// </summary>
        internal HeaderStyle HeaderStyleResolved
		{
			get
			{
				HeaderStyle val = this.HeaderStyleUnresolved;

				if ( HeaderStyle.Default != val )
					return val;

				// Card view forces an unset header style to Standard instead of XP-themed.
				bool forceToStandard = this.CardView;

				return forceToStandard 
					? HeaderStyle.Standard
					: HeaderStyle.XPThemed;
			}                     
		}
		/// <summary>
		/// Returns the header style without taking into consideration whether
		/// the header style should be resolved to standard if the card view
		/// settings used..
		/// </summary>
		internal HeaderStyle HeaderStyleUnresolved
		{
			get
			{
                object val;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.HeaderStyleLayout, out val))
					return (HeaderStyle)(int)val;

				// check the override object first
				HeaderStyle result = (null != this.overrideObj
					? this.overrideObj.HeaderStyle 
					: HeaderStyle.Default);

				// next check the layout's override
				if ( HeaderStyle.Default == result && this.layout.HasOverride )
					result = this.layout.Override.HeaderStyle;
        
				object defaultVal = HeaderStyle.Default;
                
                return (HeaderStyle)StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.HeaderStyleLayout,
                    StyleUtils.GetComponentRoleHeaderStyle(this.layout), result, defaultVal, defaultVal);
			}
		}

		/// <summary>
		///Returns the header style of rowselector headers without taking into consideration 
		/// whether the header style should be resolved to standard if the card view settings are used.
		/// </summary>
		internal HeaderStyle RowSelectorStyleUnresolved
		{
			get
			{
                object val;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.RowSelectorStyle, out val))
					return (HeaderStyle)(int)val;

				// check the override object first
				HeaderStyle result = (null != this.overrideObj
					? this.overrideObj.RowSelectorStyle 
					: HeaderStyle.Default);

				// next check the layout's override
				if ( HeaderStyle.Default == result && this.layout.HasOverride )
					result = this.layout.Override.RowSelectorStyle;
        
				object defaultVal = HeaderStyle.Default;

                return (HeaderStyle)StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.RowSelectorStyle, 
                    result, defaultVal, defaultVal);
			}
		}

		/// <summary>
		/// Returns the header style of rowselector headers without taking into consideration 
		/// </summary>
        internal HeaderStyle RowSelectorStyleResolved
		{
			get
			{
				HeaderStyle val = this.RowSelectorStyleUnresolved;

				// The row selector style falls back to the header style before it falls back to
				// Standard, so the row selectors match the headers unless they are set on their
				// own.
				if ( HeaderStyle.Default == val )
					val = this.HeaderStyleUnresolved;

				if ( HeaderStyle.Default == val )
					val = HeaderStyle.Standard;

				return val;
			}
		}

		/// <summary>
		/// return the width of the border of the header
		/// </summary>
		internal int HeaderBorderThickness
		{
			get 
			{
				switch( this.HeaderStyleResolved )
				{
					// Themed header styles take their border width from the left edge of a button
					// border in the mouse-over state, not from the header border style.
					case HeaderStyle.WindowsXPCommand:
						return DrawUtility.CalculateButtonBorderWidths( 
							UIElementButtonStyle.WindowsXPCommandButton, 
							UIElementButtonState.MouseOver ).Left;
						
					case HeaderStyle.WindowsVista:
						return DrawUtility.CalculateButtonBorderWidths( 
							UIElementButtonStyle.WindowsVistaButton, 
							UIElementButtonState.MouseOver ).Left;
						
					default:
						// Without a layout there is nothing to measure a border against, so the
						// thickness is 0.
						return null != this.Layout
							? this.Layout.GetBorderThickness( this.BorderStyleHeaderResolved )
							: 0;

				}
			}
		}

        /// <summary>
		/// Gets the default button style for the grid from the element or the override object.
		/// </summary>
		/// <value>A ButtonStyle value.</value>
		internal UIElementButtonStyle GetButtonStyleUnresolved( StyleUtils.Role eRole, StyleUtils.CachedProperty cacheProp )
		{
            object val;

            if ( StyleUtils.GetCachedPropertyVal(this, cacheProp, out val) )
                return (UIElementButtonStyle)(int)val;
       
			// check the override object first
			UIElementButtonStyle result = ( null != this.overrideObj
                ? this.overrideObj.ButtonStyle
                : UIElementButtonStyle.Default );

			// next check the layout's override
			if ( UIElementButtonStyle.Default == result && this.layout.HasOverride )
				result = this.layout.Override.ButtonStyle;

            UIElementButtonStyle defaultsVal = UIElementButtonStyle.Default;
            
            StyleUtils.Role role = StyleUtils.GetControlAreaRole( this.layout );
            // When the requested role is not the control area role, the defaults come from the
            // band-wide control area button style. That is a one-level recursion, because the
            // inner call uses the control area role itself.
            if ( role != eRole )                                                
                defaultsVal = this.GetButtonStyleUnresolved(role, StyleUtils.CachedProperty.ButtonStyleLayout);
            
            return (UIElementButtonStyle)StyleUtils.CacheButtonStylePropertyValue(this, cacheProp, 
                eRole, result, defaultsVal);
		}

		/// <summary>
		/// Gets the default button style for the grid with 3D as a default.
		/// </summary>
		/// <value>A ButtonStyle value.</value>
		internal UIElementButtonStyle GetButtonStyleResolved( StyleUtils.Role eRole, StyleUtils.CachedProperty cacheProp )
		{
			return this.GetButtonStyleResolved( eRole, cacheProp, true );
		}

		/// <summary>
		/// Gets the default button style for the grid with 3D as a default.
		/// </summary>
		/// <value>A ButtonStyle value.</value>
		internal UIElementButtonStyle GetButtonStyleResolved( StyleUtils.Role eRole, StyleUtils.CachedProperty cacheProp, bool resolveDefault )
		{
			UIElementButtonStyle result = this.GetButtonStyleUnresolved( eRole, cacheProp );
			if ( UIElementButtonStyle.Default != result )
				return result;

			HeaderStyle headerStyle = this.HeaderStyleUnresolved;
        
			// if it's still default then we need to deterimine what 
			// the style should be based on the header style
			//
			switch ( headerStyle )
			{
				case HeaderStyle.Default:
					// When no header style is set either, callers can ask to keep Default so they
					// can tell an unset style from an explicit one.
					result = resolveDefault ? UIElementButtonStyle.Button3D : UIElementButtonStyle.Default;
					break;
				case HeaderStyle.Standard:
					result = UIElementButtonStyle.Button;
					break;
				case HeaderStyle.WindowsXPCommand:
					result = UIElementButtonStyle.WindowsXPCommandButton;
					break;
				case HeaderStyle.XPThemed:
					result = UIElementButtonStyle.Button3D;
					break;
				case HeaderStyle.WindowsVista:
					result = UIElementButtonStyle.WindowsVistaButton;
					break;
				default:
				{
					// default to button 3d
					result = UIElementButtonStyle.Button3D;
					break;
				}
            }

            return result;
        }

        /// <summary>
		/// WrapHeaderTextResolved Boolean propert
		/// </summary>
		/// <value>Boolean</value>		
		internal bool WrapHeaderTextResolved
		{
			get
			{ 
				// check the override object first
				object val;

                if ( StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.WrapHeaderText, out val) )
					return DefaultableBoolean.True == (DefaultableBoolean)val;

				DefaultableBoolean result = ( null != this.overrideObj
					? this.overrideObj.WrapHeaderText 
					: DefaultableBoolean.Default );

				// next check the layout's override
				if ( DefaultableBoolean.Default == result && this.layout.HasOverride )
					result = this.layout.Override.WrapHeaderText;

				object defaultVal = DefaultableBoolean.Default;

                object defaultsVal = DefaultableBoolean.False;
                return ((DefaultableBoolean)StyleUtils.CachePropertyValue(this, 
                    StyleUtils.CustomProperty.WrapHeaderText,
                    result, defaultVal, defaultsVal)) == DefaultableBoolean.True;
			}
		}

		#region MinRows

        /// <summary>
        /// Indicates the minimum number of rows that should be displayed in the card area when detail rows are displayed in cards.
        /// </summary>
        [LocalizedDescription("LD_UltraGridBand_P_MinRows")]
        [LocalizedCategory("LC_Behavior")]
        public int MinRows
        {
            get { return this.minRows; }
            set
            {
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("MinRows", value, "");

                if (this.minRows == value)
                    return;

                // Since min rows value is being set, we no longer want to maintain the xsd/schema
                // supplied min rows constraint (of 0).
                // 
                if (0 != ((this.XsdSuppliedConstraints) & XsdConstraintFlags.MinRows))
                    this.XsdSuppliedConstraints &= ~XsdConstraintFlags.MinRows;

                this.minRows = value;
                this.NotifyPropChange(PropertyIds.MinRows);
            }
        }

        /// <summary>
        /// Determines if setting is serialized.
        /// </summary>
        /// <returns>True if the value is serialized.</returns>
        protected bool ShouldSerializeMinRows()
        {
            // 0 is the default and is not serialized.
            return this.minRows > 0;
        }

        /// <summary>
        /// Resets the setting back to its default.
        /// </summary>
        public void ResetMinRows()
        {
            this.MinRows = 0;
        }

        #endregion // MinRows

        #region MaxRows

        /// <summary>
        /// Indicates the maximum number of rows that should be displayed in the card area when detail rows are displayed in cards.
        /// </summary>
        [LocalizedDescription("LD_UltraGridBand_P_MaxRows")]
        [LocalizedCategory("LC_Behavior")]
        public int MaxRows
        {
            get { return this.maxRows; }
            set
            {
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("MaxRows", value, "");

                if (this.maxRows == value)
                    return;

                // Since max rows value is being set, we no longer want to maintain the xsd/schema
                // supplied max rows constraint.
                // 
                if (0 != ((this.XsdSuppliedConstraints) & XsdConstraintFlags.MaxRows))
                    this.XsdSuppliedConstraints &= ~XsdConstraintFlags.MaxRows;

                this.maxRows = value;
                this.NotifyPropChange(PropertyIds.MaxRows);
            }
        }

        /// <summary>
        /// Determines if setting is serialized.
        /// </summary>
        /// <returns>True if the value is serialized.</returns>
        protected bool ShouldSerializeMaxRows()
        {
            // Int32.MaxValue means no limit. It is the default and is not serialized.
            return this.maxRows < Int32.MaxValue;
        }

        /// <summary>
        /// Resets the setting back to its default.
        /// </summary>
        public void ResetMaxRows()
        {
            this.MaxRows = Int32.MaxValue;
        }

        #endregion // MaxRows		

        /// <summary>
		/// This flags are set when the databound grid encounters schema constraints
		/// in its schema that it does not support. The purpose of these flags are to 
		/// enable the grid to choose which properties to automatically set based on the
		/// schema and which to ignore. 
		/// </summary>
		internal XsdConstraintFlags XsdSuppliedConstraints
		{
			get { return this.xsdSuppliedConstraints; }
			set	{ this.xsdSuppliedConstraints = value; }
		}

		#region ROW LAYOUT COL MOVING/SPANSIZING

		internal Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutColMovingResolved
		{
			get
			{
				// In design mode moving and span sizing are always allowed, whatever the override
				// says.
				if ( null != this.Layout && this.Layout.Grid != null && this.Layout.Grid.DesignMode )
					return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;

                // Group by rows do not support row layout specific UI or behaviors, so
                // include the check for UltraGrid.
                if (null != this.Layout && !(this.Layout.Grid is UltraGrid))
                    return Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;

				// Runtime Layout Customizations Feature. Check the override's
				// AllowRowLayoutColMoving and AllowColMoving properties.
				//
				Infragistics.Win.Layout.GridBagLayoutAllowMoving externalValue;
				// An externally supplied value wins over the band and layout overrides.
				bool set = this.layout.Grid.GetExternalAllowRowLayoutColMovingResolved( out externalValue );

				if ( set )
					return externalValue;

				Infragistics.Win.Layout.GridBagLayoutAllowMoving allowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default;

				if ( HasOverride )
					allowRowLayoutColMoving = this.Override.AllowRowLayoutColMoving;

				if ( Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default == allowRowLayoutColMoving
					&& this.layout.HasOverride )
					allowRowLayoutColMoving = this.layout.Override.AllowRowLayoutColMoving;

				// When row layout column moving is unset, AllowColMoving of WithinBand or
				// WithinGroup turns it on. The band override is checked before the layout
				// override.
				if (	Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default == allowRowLayoutColMoving 
					&&	HasOverride )
				{
					AllowColMoving allowColMoving = this.Override.AllowColMoving;

					if ( AllowColMoving.WithinBand == allowColMoving || AllowColMoving.WithinGroup == allowColMoving )
						return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;
				}

				if (	Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default == allowRowLayoutColMoving 
					&&	this.layout.HasOverride )
				{
					AllowColMoving allowColMoving = this.layout.Override.AllowColMoving;

					if ( AllowColMoving.WithinBand == allowColMoving || AllowColMoving.WithinGroup == allowColMoving )
						return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;
				}

				// When nothing is set anywhere, moving is off.
				if (  Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default == allowRowLayoutColMoving )
					return Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;

				return allowRowLayoutColMoving;
			}
		}

		internal Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizingResolved
		{
			get
			{
				if ( null != this.Layout && this.Layout.Grid != null && this.Layout.Grid.DesignMode )
					return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll;

                // Group by rows do not support row layout specific UI or behaviors, so
                // include the check for UltraGrid.
                if (null != this.Layout && !(this.Layout.Grid is UltraGrid))
                    return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;

				Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing allowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default;

				if ( HasOverride )
					allowRowLayoutCellSpanSizing = this.Override.AllowRowLayoutCellSpanSizing;
				
				if (	Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default == allowRowLayoutCellSpanSizing 
					&&	this.layout.HasOverride )
					allowRowLayoutCellSpanSizing = this.layout.Override.AllowRowLayoutCellSpanSizing;
				
				// When nothing is set anywhere, span sizing is off.
				if (  Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default == allowRowLayoutCellSpanSizing )
					return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;

				return allowRowLayoutCellSpanSizing;
			}
		}

		#endregion // ROW LAYOUT COL MOVING/SPANSIZING

    }
}
