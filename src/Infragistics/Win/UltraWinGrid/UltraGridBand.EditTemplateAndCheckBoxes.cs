using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Layout;
using ISupportInitialize = System.ComponentModel.ISupportInitialize;
using BandLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents a band of a layout within an <see cref="UltraGrid"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">The <b>UltraGridBand</b> object defines a specific band within an UltraGridLayout. It is the object that contains the <see cref="Columns"/> collection of the <see cref="UltraGridColumn"/> objects that logically make up that band.</para>
    /// </remarks>
    public partial class UltraGridBand : KeyedSubObjectBase, ISelectionStrategyProvider, System.Runtime.Serialization.ISerializable, Infragistics.Win.Layout.ILayoutGroup
    {
        #region GridBagLayout (alternative designer) [NA2008-V2]

        /// <summary>
        /// Resolution order: design mode returns AllowAll, a host other than UltraGrid returns
        /// None, then band override, then layout override, and Default finally becomes None.
        /// </summary>
        internal Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizingResolved
        {
            get
            {
                // the gridbaglayout internal fields are accessed directly in the layout
                // element code below - in order to provide the correct value in the designer
                // we need to return a fixed value when in design time
                if (this.Layout != null && (this.layout.Grid != null) && this.Layout.Grid.DesignMode)
                    return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll;

                // Span sizing is only supported by the UltraGrid control itself.
                // 
                if ((this.Layout != null) && null == this.layout.Grid as UltraGrid)
                    return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;

                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing value = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default;

                if (this.HasOverride)
                    value = this.overrideObj.AllowRowLayoutLabelSpanSizing;

                if (value == Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default && this.layout.HasOverride)
                    value = this.layout.Override.AllowRowLayoutLabelSpanSizing;

                if (value == Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default)
                    value = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;

                return value;
            }
        }

        #endregion //GridBagLayout (alternative designer) [NA2008-V2]
        
        #region ExcludeFromColumnChooser

        /// <summary>
        /// Determines whether the band will be excluded from the <see cref="ColumnChooser"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">The <b>ExcludeFromColumnChooser</b> property is used to specify whether the band will be excluded
        /// from the <see cref="ColumnChooser"/> dialog.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraGridBand_P_ExcludeFromColumnChooser")]
        public ExcludeFromColumnChooser ExcludeFromColumnChooser
        {
            get { return this.excludeFromColumnChooser; }
            set
            {
                if (value != this.excludeFromColumnChooser)
                {   
					// verify the value being passed in
                    //
                    GridUtils.ValidateEnum(typeof(ExcludeFromColumnChooser), value);

                    this.excludeFromColumnChooser = value; 
					this.NotifyPropChange(PropertyIds.ExcludeFromColumnChooser);
                }
            }
        }
        #region ShouldSerializeExcludeFromColumnChooser

        /// <summary>
        /// Returns true of the ExcludeFromColumnChooser property needs to
        /// be persisted during design time serialization.
        /// </summary>
        /// <returns>True if should serialize else false.</returns>
        protected internal bool ShouldSerializeExcludeFromColumnChooser()
        {
            // Persisted only when the value is not zero, which is the enum's Default.
            return this.excludeFromColumnChooser != 0;
        }
        #endregion //ShouldSerializeExcludeFromColumnChooser
        #region ResetExcludeFromColumnChooser

        /// <summary>
        /// Resets the ExcludeFromColumnChooser property.
        /// </summary>
        public void ResetExcludeFromColumnChooser()
        {
            this.ExcludeFromColumnChooser = ExcludeFromColumnChooser.Default;
        }
        #endregion //ResetExcludeFromColumnChooser

        #endregion	//ExcludeFromColumnChooser

        #region HeaderPlacementResolved

        /// <summary>
        /// Gets the resolved header placement. Note, this property always returns a value and will never return Default
        /// </summary>
        /// <remarks>
        /// <para class="body">In non-multiband views, or views with multi-row tiers, FixedOnTop is returned. Otherwise the band's
        /// override is checked first, then the layout's override, and RepeatOnBreak is used when neither specifies a value.</para>
        /// </remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HeaderPlacement HeaderPlacementResolved
        {
            get
            {
				ViewStyleBase ultraGridViewStyle = this.Layout == null ? null : this.Layout.ViewStyleImpl;

                // Single-band views and views with multi-row tiers always get FixedOnTop, whatever
                // the overrides say.
                if (ultraGridViewStyle != null && (!ultraGridViewStyle.IsMultiBandDisplay || ultraGridViewStyle.HasMultiRowTiers))
                    return HeaderPlacement.FixedOnTop;

				// First check the Override... 
				//
				HeaderPlacement val = this.HasOverride ? this.overrideObj.HeaderPlacement : HeaderPlacement.Default;
				
				// Then go check the layout's override...
				//
				UltraGridLayout layout = this.layout;
				// Default compares equal to zero here, so the layout override is consulted only
				// when the band left the value at Default; if both do, RepeatOnBreak is used.
				if (0 == val && layout.HasOverride)
				{
                    val = layout.Override.HeaderPlacement;
				}

				// Lastly, return the new default if it is currently set to Default...
				//
                if (0 == val)
                    val = HeaderPlacement.RepeatOnBreak;

                
                return val;
            }
        }
        #endregion //HeaderPlacementResolved
    
        internal bool HeadersAreaVisible
        { 
            get { return GetTotalHeaderHeight() > 0; }
        }

        /// <summary>
        /// Builds the tab order lazily: the result is cached until DirtyTabOrderedColumns clears
        /// it, so any change to visibility, header order or tab indexes must dirty it or tabbing
        /// keeps using the old order.
        /// </summary>
        private void VerifyTabOrderedColumns()
        {
            // If the tab ordered columns is null, then initialize it from the
            // columns that are visible in the band and in the layout.
            if (null == this.tabOrderedColumns)
            {
                List<UltraGridColumn> columnList = new List<UltraGridColumn>();
                foreach( HeaderBase header in this.OrderedColumnHeaders )
                { 
                    UltraGridColumn column = header.Column;				
                    // Only columns that are visible both as layout items and in the layout take
                    // part in tabbing; hidden columns never get a tab position.
                    if (((Infragistics.Win.Layout.ILayoutItem)column).IsVisible && column.IsVisibleInLayout )
                    {
                        columnList.Add(column);
                    }
                }

                // Collect the visible columns in navigation order
                List<UltraGridColumn> cs = new List<UltraGridColumn>();
                // Navigation order is gathered separately from header order and handed to the
                // comparer, so columns are ranked by tab index with navigation position deciding
                // among equals.
                UltraGridColumn c = GetRelatedVisibleCol(null, NavigateType.First, true, false);
                while (null != c)
                {
                    cs.Add(c);
                    c = GetRelatedVisibleCol(c, NavigateType.Next, true, false);
                }

                UltraGridColumn[] orderedColumns = columnList.ToArray();
                // Use a stable sort so columns with equal tab indexes keep their order.
                //
                Utilities.SortMergeGeneric<UltraGridColumn>(
                    orderedColumns, new TabIndexComparer(cs));

                // Always true here because the outer check already required null; a new collection
                // is sized to the number of visible columns and then filled.
                if( this.tabOrderedColumns == null )
                {
                    this.tabOrderedColumns = new HeadersCollection( orderedColumns.Length );
                }
                this.tabOrderedColumns.InternalClear();
                foreach(UltraGridColumn column in orderedColumns)
                {
                    this.tabOrderedColumns.InternalAdd(column.Header);
                }
            }
        }

        internal void DirtyTabOrderedColumns()
        {
            this.tabOrderedColumns = null;
        }

        internal HeadersCollection TabOrderedColumns
		{ 
            get
            {
                this.VerifyTabOrderedColumns();
                return this.tabOrderedColumns;
            }
		}

        /// <summary>
        /// Band override first, then layout override; if both are Default no multi-cell operation
        /// is allowed.
        /// </summary>
        internal AllowMultiCellOperation AllowMultiCellOperationsResolved
        {
            get
            {
                AllowMultiCellOperation val = HasOverride
                    ? overrideObj.AllowMultiCellOperations
                    : AllowMultiCellOperation.Default;

                if (AllowMultiCellOperation.Default == val && layout.HasOverride)
                {
                    val = layout.Override.AllowMultiCellOperations;
                }

                if (AllowMultiCellOperation.Default == val)
                    val = AllowMultiCellOperation.None;

                return val;
            }
        }

        internal bool IsMultiCellOperationAllowed(MultiCellOperation operation)
        {
            AllowMultiCellOperation allowOperations = this.AllowMultiCellOperationsResolved;

            bool result = false;

            switch (operation)
            {
                case MultiCellOperation.Copy:
                    // Copy is allowed when either Copy or CopyWithHeaders is set; any operation
                    // not listed returns false.
                    result = ((allowOperations & (AllowMultiCellOperation.Copy | AllowMultiCellOperation.CopyWithHeaders)) != 0);
                    break;
                case MultiCellOperation.Cut:
                    result = ((allowOperations & AllowMultiCellOperation.Cut) != 0);
                    break;
                case MultiCellOperation.Delete:
                    result = ((allowOperations & AllowMultiCellOperation.Delete) != 0);
                    break;
                case MultiCellOperation.Paste:
                    result = ((allowOperations & AllowMultiCellOperation.Paste) != 0);
                    break;
                case MultiCellOperation.Undo:
                    result = ((allowOperations & AllowMultiCellOperation.Undo) != 0);
                    break;
                case MultiCellOperation.Redo:
                    result = ((allowOperations & AllowMultiCellOperation.Redo) != 0);
                    break;
            }
            
            return result;
        }
        #region GetRowEnumerator

        /// <summary>
        /// Returns an enumerator that returns rows by type.
        /// </summary>
        /// <param name="rowTypes">The types of rows to return.</param>
        /// <returns>An enumerator that returns the rows of this band by type.</returns>
        public System.Collections.IEnumerable GetRowEnumerator(GridRowType rowTypes)
        {
            return this.Layout.Rows.GetRowEnumerator(rowTypes, this, this);
        }
        
        #endregion GetRowEnumerator

        internal MultiCellSelectionMode MultiCellSelectionModeResolved
        {
            get
            {
                var value = this.HasOverride
                    ? this.overrideObj.MultiCellSelectionMode
                    : MultiCellSelectionMode.Default;

                if (MultiCellSelectionMode.Default == value && this.layout.HasOverride)
                    value = this.layout.Override.MultiCellSelectionMode;

                if (MultiCellSelectionMode.Default == value)
                    value = MultiCellSelectionMode.Standard;

                return value;
            }
        }

		internal bool SnakeCellSelectionResolved
		{
			get
			{
                var value = this.MultiCellSelectionModeResolved;

				// Snaking mode forces snaking on; any other mode falls back to the layout's
				// Snaking setting.
				if (MultiCellSelectionMode.Snaking == value)
					return true;

				// otherwise, provide the previous, more general, behavior
				return this.Layout.Snaking;

			}
		}

        #region RowEditTemplate
        /// <summary>
        /// Returns or sets the template to use for displaying a row's template.
        /// </summary>
        /// <remarks>
        /// <para class="body">When no template has been assigned, the band looks for an
        /// <see cref="UltraGridRowEditTemplate"/> control whose name matches the stored template control name and uses it.</para>
        /// </remarks>
        [Editor(typeof(Infragistics.Win.UltraWinGrid.RowEditTemplateUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraGridBand_P_RowEditTemplate")]
        public UltraGridRowEditTemplate RowEditTemplate
        {
            get
            {
                // An explicitly assigned template always wins over a lookup by name.
                if (this.rowEditTemplate != null)
                    return this.rowEditTemplate;

                // The name lookup runs at most once: the name is cleared whether or not a template
                // was found, so a template added later under that name is not picked up by this
                // getter.
                if (this.rowEditTemplateControlName != null)
                {
                    UltraGridRowEditTemplate foundTemplate =
                        this.SearchForTemplateWithName(this.rowEditTemplateControlName);
                    // A found template already bound to a different band is ignored, so one
                    // template never serves two bands.
                    if (foundTemplate != null)
                        if (foundTemplate.Band == null || foundTemplate.Band == this)
                            this.rowEditTemplate = foundTemplate;

                    // clear the rowEditTemplateControlName, so that this time consuming search
                    // is only done once
                    this.rowEditTemplateControlName = null;
                }

                return this.rowEditTemplate;
            }
            set
            {
                if (this.rowEditTemplate == value)
                    return;

                // A template may be bound to only one band; assigning one that belongs to another
                // band throws.
                if (value != null && value.Band != null && value.Band != this)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString(
                        "LE_UltraGridRowEditTemplate_SetToMultipleBands"));

                // The previous template is detached with Initialize(null) before the new one is
                // bound; replacing a template while it is shown throws instead.
                if (this.rowEditTemplate != null)
                {
                    if( this.rowEditTemplate.IsShown )
                        throw new InvalidOperationException(Infragistics.Shared.SR.GetString(
                            "LE_UltraGridRowOrBand_SetTemplateWhileShown"));

                    this.rowEditTemplate.Initialize(null);
                }
                
                this.rowEditTemplate = value;

                if (this.rowEditTemplate != null)
                    this.rowEditTemplate.Initialize(this);

                this.NotifyPropChange(PropertyIds.RowEditTemplate);
            }
        }

        /// <summary>
        /// Returns true if RowEditTemplate has a value.
        /// </summary>
        /// <returns>True if RowEditTemplate has been set.</returns>
        protected bool ShouldSerializeRowEditTemplate()
        {
            return this.rowEditTemplate != null ||
                (this.rowEditTemplateControlName != null && this.rowEditTemplateControlName.Length > 0);
        }

        /// <summary>
        /// Sets the RowEditTemplate to a null reference.
        /// </summary>
        public void ResetRowEditTemplate()
        {
            this.RowEditTemplate = null;
        }

        private RowEditTemplateUIType RowEditTemplateUITypeResolvedDefault
        {
            get
            {
                if (this.HasOverride && this.overrideObj.ShouldSerializeRowEditTemplateUIType())
                    return this.overrideObj.RowEditTemplateUIType;
                else if (this.layout.HasOverride && this.layout.Override.ShouldSerializeRowEditTemplateUIType())
                    return this.layout.Override.RowEditTemplateUIType;
                else
                    return RowEditTemplateUIType.Default;
            }
        }

        internal RowEditTemplateUIType RowEditTemplateUITypeResolved
        {
            get
            {
                RowEditTemplateUIType type = this.RowEditTemplateUITypeResolvedDefault;

                if (type == RowEditTemplateUIType.Default)
                {
					// With no explicit UI type, a template only adds the row selector image;
					// without a template the value is OnEnterEditMode alone.
					if (this.RowEditTemplate != null)
						return RowEditTemplateUIType.OnEnterEditMode | RowEditTemplateUIType.RowSelectorImage;
					else
						return RowEditTemplateUIType.OnEnterEditMode;
                }

                return type;
            }
        }

        /// <summary>
        /// Walks up the grid's parent chain checking only direct children at each level, then
        /// searches the whole tree from the root control; any exception during the search is
        /// swallowed and yields null.
        /// </summary>
        private UltraGridRowEditTemplate SearchForTemplateWithName(string ctrlName)
        {
            UltraGridRowEditTemplate foundTemplate = null;

            // First search the controls of the grid's parents, walking up the parent chain,
            // then search recursively from the root control.
            try
            {
                UltraGridBase mbg = this.Layout != null ? this.Layout.Grid : null;
                if (mbg != null)
                {
                    Control searchControl = mbg.Parent;
                    while (searchControl != null)
                    {
                        if (searchControl.Controls != null)
                            foundTemplate = this.SearchForTemplateWithName(searchControl.Controls, ctrlName, false);
                        if (foundTemplate != null)
                            return foundTemplate;
                        searchControl = searchControl.Parent;
                    }
                }
            
                Control root = GridUtils.GetRootControlForSearching(this.Layout != null ? this.Layout.Grid : null);
                if (root != null)
                    foundTemplate = this.SearchForTemplateWithName(root.Controls, ctrlName, true);
            }
            catch (Exception)
            {
            }

            return foundTemplate;
        }

        private UltraGridRowEditTemplate SearchForTemplateWithName(Control.ControlCollection controls, string name, bool recursive)
        {
            if (controls == null)
                return null;
			
			UltraGridRowEditTemplate foundTemplate = null;

            foreach (Control ctrl in controls)
            {
                if (ctrl is UltraGridRowEditTemplate && ctrl.Name.Equals(name))
                    return (UltraGridRowEditTemplate)ctrl;

                // The non-short-circuit & evaluates both operands; a child collection is descended
                // into only when it has controls and the search is recursive.
                if (ctrl.Controls.Count > 0  &  recursive)
                {
					foundTemplate = this.SearchForTemplateWithName(ctrl.Controls, name, true);

					if (foundTemplate != null)
						break;
                }
            }

			return foundTemplate;
        }

		private Image RowEditTemplateRowSelectorImageDefault
		{
			get
			{
                // Loaded once from the embedded resource and kept for the life of the band.
                if (this.rowEditTemplateRowSelectorImageDefault == null)
                    this.rowEditTemplateRowSelectorImageDefault = UltraGridLayout.GetImageFromResourse("Images.UltraGridRowEditTemplateLauncher.png");

				return this.rowEditTemplateRowSelectorImageDefault;
			}
		}

		internal Image RowEditTemplateRowSelectorImageResolved
		{
			get
			{
                object resolvedVal;

                // The resolved image is cached per band through StyleUtils; band override is
                // checked first, then the layout override, and the built-in launcher image is the
                // final fallback.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.RowEditTemplateRowSelectorImage, out resolvedVal))
                {
					Image resolvedImage = this.overrideObj == null ? null : this.overrideObj.RowEditTemplateRowSelectorImage;

					if (resolvedImage == null)
					{
						if (this.layout.HasOverride)
							resolvedImage = this.layout.Override.RowEditTemplateRowSelectorImage;
					}

					resolvedVal = StyleUtils.CachePropertyValue(this,
						StyleUtils.CustomProperty.RowEditTemplateRowSelectorImage, resolvedImage, null, this.RowEditTemplateRowSelectorImageDefault);
				}

				return (Image)resolvedVal;
			}
		}
        #endregion // RowEditTemplate

        #region PerformAutoResizeColumns

        /// <summary>
        /// Performs a resize of the columns based on the current data.
        /// </summary>
        /// <remarks>
        /// <p class="body">Performs an auto width calculation of columns based on the contents of the rows of the rows specified by
        /// the autosizeType.  This calculation is based on the formatted text of the cell and the width of the column header.
        /// The autoSizeType only controls which rows are included in the calculation. You can limit the calculation to the 
        /// currently visible rows, or all the rows in the grid.  You can also limit the longest string length to a fixed maximum
        /// </p>
        /// <p class="body">The sizeHiddenColumns parameter controls if the calculation is for all the columns in the grid, or only
        /// columns that are not hidden.</p>
        /// </remarks>
        /// <param name="sizeHiddenColumns">Controls if the calculation should be performed on hidden columns.  If true, all columns
        /// will be resized.  If false, only visible columns will be resized.</param>
        /// <param name="autoSizeType">Controls which rows will be included in the calculation.</param>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
        {
            this.PerformAutoResizeColumns(sizeHiddenColumns, autoSizeType, true);
        }

        /// <summary>
        /// Performs a resize of the columns based on the current data.
        /// </summary>
        /// <remarks>
        /// <p class="body">Performs an auto width calculation of columns based on the contents of the rows of the rows specified by
        /// the autosizeType.  This calculation is based on the formatted text of the cell and the width of the column header.
        /// The autoSizeType only controls which rows are included in the calculation. You can limit the calculation to the 
        /// currently visible rows, or all the rows in the grid.  You can also limit the longest string length to a fixed maximum
        /// </p>
        /// <p class="body">The sizeHiddenColumns parameter controls if the calculation is for all the columns in the grid, or only
        /// columns that are not hidden.</p>
        /// </remarks>
        /// <param name="sizeHiddenColumns">Controls if the calculation should be performed on hidden columns.  If true, all columns
        /// will be resized.  If false, only visible columns will be resized.</param>
        /// <param name="autoSizeType">Controls which rows will be included in the calculation.</param>
        /// <param name="includeHeader">Flag indicating if the <see cref="UltraGridColumn.Header"/> should be considered in determining the column's AutoFit width.</param>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType, bool includeHeader)
        {
            this.PerformAutoResizeHelper(sizeHiddenColumns, autoSizeType, includeHeader);
        }
		
        /// <summary>
        /// Performs a resize of the columns based on the current data.
        /// </summary>
        /// <param name="sizeHiddenColumns">Controls if the calculation should be performed on hidden columns.  If true, all columns
        /// will be resized.  If false, only visible columns will be resized.</param>
        /// <param name="autoSizeType">Controls which rows will be included in the calculation.</param>
        /// <param name="autoResizeColumnWidthOptions">Options that control what is considered in the width calculation.</param>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType, AutoResizeColumnWidthOptions autoResizeColumnWidthOptions)
        {
			this.PerformAutoResizeHelper(sizeHiddenColumns, autoSizeType, autoResizeColumnWidthOptions);
        }

		private void PerformAutoResizeHelper(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType, bool includeHeader)
		{
			// Column resizing never applies in card view; a hidden band is skipped unless hidden
			// columns are included.
			if (this.CardView)
				return;
			if (this.HiddenResolved && !sizeHiddenColumns)
				return;
			
			foreach (UltraGridColumn column in this.Columns)
			{
				// Chaptered columns hold child bands rather than cell text, so they are never
				// auto-sized.
				if (column.IsChaptered)
					continue;

				if (sizeHiddenColumns || !column.HiddenResolved)
					column.PerformAutoResize(autoSizeType, includeHeader);
			}
		}

        private void PerformAutoResizeHelper(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType,
			AutoResizeColumnWidthOptions autoResizeColumnWithOptions)
        {
            if (this.CardView)
                return;
            if (this.HiddenResolved && !sizeHiddenColumns)
                return;

            foreach (UltraGridColumn column in this.Columns)
            {
                // We need to skip chaptered columns here.
                //
                if (column.IsChaptered)
                    continue;

                if (sizeHiddenColumns || !column.HiddenResolved)
                    column.PerformAutoResize(autoSizeType, autoResizeColumnWithOptions);
            }
        }
        #endregion //PerformAutoResizeColumns

        #region PerformAutoResizeCards

        /// <summary>
        /// Sizes the card to best accommodate its display area.
        /// </summary>
        /// <param name="includeHiddenColumns">If true, hidden columns are considered when autosizing.</param>
        public void PerformAutoResizeCards(bool includeHiddenColumns)
        {
            // Only applies in card view; every other view is left alone.
            if (!this.CardView)
                return;
            if (this.HiddenResolved && !includeHiddenColumns)
                return;

            int maxColumnWidth = 0;
            if (includeHiddenColumns || !this.HiddenResolved)
            {
                foreach (UltraGridColumn column in this.Columns)
                {
                    if (column.IsChaptered)
                        continue;

                    if (includeHiddenColumns || !column.HiddenResolved)
                    {
                        // Pass in false for the includeHeader parameter. We need to calculate column 
                        // width based on the visible cells width.
                        //
                        int width = column.CalculateAutoResizeWidth(PerformAutoSizeType.AllRowsInBand, false);
                        maxColumnWidth = Math.Max(maxColumnWidth, width);
                    }
                }
            }

            // Except with merged labels, the label area is added to the widest column, e.g. 120
            // plus a label width of 60 sets the card width to 180.
            if (CardStyle.MergedLabels != this.CardSettings.StyleResolved)
                maxColumnWidth += this.CardLabelWidthResolvedHelper(false);

            this.CardSettings.Width = maxColumnWidth;
        }
        #endregion //PerformAutoResizeCards

        internal TextOrientationInfo ColumnHeaderTextOrientationResolved
        {
            get
            {
				// Only values explicitly set on an override count; with neither set the result is
				// null.
				if (this.overrideObj != null && this.overrideObj.ShouldSerializeColumnHeaderTextOrientation() )
                    return this.overrideObj.ColumnHeaderTextOrientation;
                else if (this.layout.HasOverride && this.layout.Override.ShouldSerializeColumnHeaderTextOrientation() )
                    return this.layout.Override.ColumnHeaderTextOrientation;
                else
				    return null;
            }
        }

        internal TextOrientationInfo GroupHeaderTextOrientationResolved
        {
            get
            {
				if (this.overrideObj != null && this.overrideObj.ShouldSerializeGroupHeaderTextOrientation() )
                    return this.overrideObj.GroupHeaderTextOrientation;
                else if (this.layout.HasOverride && this.layout.Override.ShouldSerializeGroupHeaderTextOrientation() )
                    return this.layout.Override.GroupHeaderTextOrientation;
                else
				    return null;
            }
        }

        #region VisiblePosition

        /// <summary>
        /// Gets/sets the visible position to which the band is assigned within the <see cref="RowLayoutStyle.GroupLayout"/> area.
        /// </summary>
        /// <remarks>
        /// <para class="body">The <b>VisiblePosition</b> is used to specify to which of the 
        /// <see cref="RowLayoutStyle.GroupLayout"/> area the band will be assigned.  
        /// Visible positions are numbered from left to right starting with zero.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_UltraGridBand_P_VisiblePosition")]
        [LocalizedCategory("LC_Display")]
        public int VisiblePosition
        {
            get{ return this.visiblePosition; }
            set
            {
                if (this.visiblePosition != value)
                {
                    this.visiblePosition = value;
                    this.NotifyPropChange(PropertyIds.VisiblePosition, null);
                }
            }
        }

        #region ShouldSerializeVisiblePosition

        /// <summary>
        /// Returns true if the VisiblePosition has a value.
        /// </summary>
        /// <returns>True if VisiblePosition has been specified.</returns>
        protected bool ShouldSerializeVisiblePosition()
        { 
            // Zero is the default position, so only non-zero values are persisted.
            return 0 != this.visiblePosition;
        }

        #endregion //ShouldSerializeVisiblePosition   
        
        #region ResetVisiblePosition

        /// <summary>
        /// Resets the VisiblePosition to zero.
        /// </summary>
        public void ResetVisiblePosition()
        { 
            this.VisiblePosition = 0;
        }

        #endregion //ResetVisiblePosition   
        
        #endregion //VisiblePosition    
    
    
        #region SortedIndex

        /// <summary>
        /// Returns the band's zero based index in the <see cref="UltraGridLayout.SortedBands"></see> collection
        /// </summary>
        /// <remarks>
        /// 	<para class="body">The value of the SortedIndex property will indicate where the current 
        ///	<see cref="UltraGridBand"/> object is situated in the <b>SortedBands</b> collection</para>
        /// </remarks>
        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        MergableProperty(false), 
        LocalizedDescription("LD_UltraGridBand_P_SortedIndex")]
        public int SortedIndex
        {
            get
            {
                // Returns -1 when the band is not in SortedBands, as List-style IndexOf does.
                return this.layout.SortedBands.IndexOf(this);
            }
        }

        #endregion // SortedIndex

        internal void ResetCachedList()
        {
            this.cachedList = null;
        }

        /// <summary>
        /// Computes the header check state from all cell values only when the cache entry is stale,
        /// caching it without firing a cancelable change and without writing back to the cells.
        /// </summary>
        internal System.Windows.Forms.CheckState GetHeaderCheckState(UltraGridColumn column)
        {
            if (!this.IsCachedCheckStateValid(column))
            {
                System.Windows.Forms.CheckState newState = column.GetHeaderCheckedStateBasedOnCellValues(null);
                this.SetCheckStateCache(column, newState, false, false);
            }

            return this.checkStateCache[column];
        }

        private bool IsCachedCheckStateValid(UltraGridColumn column)
        {
            // The band's synchronization version is compared with the version last seen; when it
            // has moved on and synchronization is on, every cached check state is marked stale at
            // once and recomputed from cell values.
            if (column.Band != null && column.Band.HeaderCheckBoxSynchronizationVersion != this.currentHeaderCheckBoxSynchronizationVersion
                                    && column.HeaderCheckBoxSynchronizationResolved != HeaderCheckBoxSynchronization.None)
            {
                this.currentHeaderCheckBoxSynchronizationVersion = column.Band.HeaderCheckBoxSynchronizationVersion;
                this.DirtyCheckStateCacheValidEntry(null);
                return false;
            }

            // A column that has never been cached counts as invalid, so the first request always
            // computes its state from the cells.
            if (!this.checkStateCacheValidHashTable.ContainsKey(column))
                return false;

            return this.checkStateCacheValidHashTable[column];
        }

        /// <summary>
        /// A null column clears every entry, marking all columns stale; otherwise only that column
        /// is marked stale.
        /// </summary>
        internal void DirtyCheckStateCacheValidEntry(UltraGridColumn column)
        {
            if (column == null)
            {
                this.checkStateCacheValidHashTable.Clear();
                return;
            }

            this.checkStateCacheValidHashTable[column] = false;
        }

        /// <summary>
        /// Order matters: when synchronizing, a cell in edit mode is taken out of edit mode before
        /// the header state changes so that the cell values read or written below include the
        /// pending edit.
        /// </summary>
        internal void SetCheckStateCache(UltraGridColumn column, System.Windows.Forms.CheckState state, bool isCancelable, bool synchronize)
        {
            if (synchronize)
            {
                UltraGrid grid = this.Layout.Grid as UltraGrid;

                if (grid != null && grid.ActiveCell != null && grid.ActiveCell.IsInEditMode)
                {
                    // Returns without touching the cache when ExitEditMode returns true, so no
                    // header change events fire for this call.
                    if (grid.ActiveCell.ExitEditMode(false, false))
                        return;
                }
            }

            System.Windows.Forms.CheckState newCheckState = state;
            bool columnKeyFound = this.checkStateCache.ContainsKey(column);

            // Events fire only when the state actually changes or the column has no cached state
            // yet; in the second case the old state reported to handlers is Indeterminate.
            if (!columnKeyFound || this.checkStateCache[column] != newCheckState)
            {
                UltraGridBase grid = this.Layout.Grid;

                BeforeHeaderCheckStateChangedEventArgs e =
                    new BeforeHeaderCheckStateChangedEventArgs(column, null, state,
                        !columnKeyFound ? System.Windows.Forms.CheckState.Indeterminate : this.checkStateCache[column],
                        isCancelable);

                grid.FireCommonEvent(CommonEventIds.BeforeHeaderCheckStateChanged, e);

                // A cancel from a handler is honoured only when the caller passed isCancelable;
                // otherwise the change goes ahead even if Cancel was set.
                if (e.Cancel && isCancelable)
                    return;

                // The handler may replace the new state, so the value from the event args, not the
                // requested one, is stored and pushed to the cells.
                newCheckState = e.NewCheckState;
                this.checkStateCache[column] = newCheckState;
                column.DirtyHeaderUIElements(null);

                // Cell values are written only for band-level synchronization and only for Checked
                // or Unchecked; Indeterminate never changes cell values.
                if (synchronize
                        && column.HeaderCheckBoxSynchronizationResolved == HeaderCheckBoxSynchronization.Band
                        && newCheckState != System.Windows.Forms.CheckState.Indeterminate)
                {
                    column.SetCellValuesBasedOnCheckState(null, newCheckState);
                }

                grid.FireCommonEvent(CommonEventIds.AfterHeaderCheckStateChanged, new AfterHeaderCheckStateChangedEventArgs(column, null));
            }

            // The entry is marked valid even when the state was unchanged or the change was
            // cancelled, so a later GetHeaderCheckState call returns the cached value without
            // recomputing.
            this.checkStateCacheValidHashTable[column] = true;
        }

        /// <summary>
        /// The cached flag stays valid until DirtyCachedContainsCheckboxOnTopOrBottom is called, so
        /// changes to column or header visibility or checkbox alignment must dirty it.
        /// </summary>
        internal bool ContainsColumnWithVisibleHeaderCheckBoxOnTopOrBottom
        {
            get
            {
                if (!this.isCachedContainsCheckboxOnTopOrBottomValid)
                {
                    bool containsVisibleHeaderCheckBoxOnTopOrBottom = false;

                    foreach (UltraGridColumn column in this.Columns)
                    {
                        HeaderCheckBoxAlignment hcba = column.HeaderCheckBoxAlignmentResolved;

                        // A column counts only when the column and its header are both shown and
                        // its checkbox is visible and placed at Top or Bottom; one match is
                        // enough, so the loop stops there.
                        if (!column.HiddenResolved
                                && !column.Header.HiddenResolved
                                && column.IsHeaderCheckBoxVisible
                                && (hcba == HeaderCheckBoxAlignment.Top || hcba == HeaderCheckBoxAlignment.Bottom))
                        {
                            containsVisibleHeaderCheckBoxOnTopOrBottom = true;
                            break;
                        }
                    }

                    this.cachedContainsCheckboxOnTopOrBottom = containsVisibleHeaderCheckBoxOnTopOrBottom;
                    this.isCachedContainsCheckboxOnTopOrBottomValid = true;
                }

                return this.cachedContainsCheckboxOnTopOrBottom;
            }
        }

        internal HeaderCheckBoxVisibility HeaderCheckBoxVisibilityResolved
        {
            get
            {
                if (this.HasOverride && this.Override.ShouldSerializeHeaderCheckBoxVisibility())
                    return this.Override.HeaderCheckBoxVisibility;
                else if ((this.Layout != null) && this.Layout.HasOverride && this.Layout.Override.ShouldSerializeHeaderCheckBoxVisibility())
                    return this.Layout.Override.HeaderCheckBoxVisibility;

                // Never is the fallback when neither override sets a value.
                return HeaderCheckBoxVisibility.Never;
            }
        }

        internal HeaderCheckBoxAlignment HeaderCheckBoxAlignmentResolved
        {
            get
            {
                HeaderCheckBoxAlignment resolvedVal = HeaderCheckBoxAlignment.Default;
                object referenceVal;

                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.HeaderCheckBoxAlignment, out referenceVal))
                {
                    if (this.HasOverride && this.Override.ShouldSerializeHeaderCheckBoxAlignment())
                        resolvedVal = this.Override.HeaderCheckBoxAlignment;
                    else if ((this.Layout != null) && this.Layout.HasOverride && this.Layout.Override.ShouldSerializeHeaderCheckBoxAlignment())
                        resolvedVal = this.Layout.Override.HeaderCheckBoxAlignment;

                    // The resolved alignment is cached per band; Default is both the value treated
                    // as unset and the fallback.
                    referenceVal = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.HeaderCheckBoxAlignment,
                        resolvedVal, HeaderCheckBoxAlignment.Default, HeaderCheckBoxAlignment.Default);
                }

                return (HeaderCheckBoxAlignment)referenceVal;
            }
        }

        internal HeaderCheckBoxSynchronization HeaderCheckBoxSynchronizationResolved
        {
            get
            {
                if (this.HasOverride && this.Override.ShouldSerializeHeaderCheckBoxSynchronization())
                    return this.Override.HeaderCheckBoxSynchronization;
                else if (this.Layout != null && this.Layout.HasOverride && this.Layout.Override.ShouldSerializeHeaderCheckBoxSynchronization())
                    return this.Layout.Override.HeaderCheckBoxSynchronization;
                
                return HeaderCheckBoxSynchronization.Default;
            }
        }

        internal int HeaderCheckBoxSynchronizationVersion
        {
            get { return this.headerCheckBoxSynchronizationVersion; }
        }

        /// <summary>
        /// Increments the version that IsCachedCheckStateValid compares against; each bump makes
        /// every cached header check state in bands that observe it stale on next read.
        /// </summary>
        internal void BumpHeaderCheckBoxSynchronizationVersion()
        {
            this.headerCheckBoxSynchronizationVersion++;
        }

        internal bool IsCachedContainsCheckboxOnTopOrBottomValid
        {
            get { return this.isCachedContainsCheckboxOnTopOrBottomValid; }
        }

        internal void DirtyCachedContainsCheckboxOnTopOrBottom()
        {
            this.isCachedContainsCheckboxOnTopOrBottomValid = false;
        }

        internal IFilterUIProvider FilterUIProviderResolved
        {
            get
            {
                if (this.HasOverride && this.Override.ShouldSerializeFilterUIProvider())
                    return this.Override.FilterUIProvider;
                else if (this.layout.HasOverride && this.layout.Override.ShouldSerializeFilterUIProvider())
                    return this.layout.Override.FilterUIProvider;
                else
                    return null;
            }
        }

        #region 23402-RowLayout Column Moving, Sizing, & Spanning

        #region AllowRowLayoutGroupMovingResolved

        /// <summary>
        /// Returns the resolved group moving setting for the row layout.
        /// </summary>
        internal Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutGroupMovingResolved
        {
            get
            {
                // the gridbaglayout internal fields are accessed directly in the layout
                // element code below - in order to provide the correct value in the designer
                // we need to return a fixed value when in design time
                if (this.Layout != null && (this.layout.Grid != null) && this.Layout.Grid.DesignMode)
                    return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;

                // Group moving is only supported by the UltraGrid control itself.
                // 
                if ((this.Layout != null) && null == this.layout.Grid as UltraGrid)
                    return Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;

                // Design mode and non-UltraGrid hosts are handled above; otherwise WithinBand and
                // WithinGroup allow all moves and every other value, including Default, allows
                // none.
                AllowGroupMoving allowGroupMoving = this.AllowGroupMovingResolved;
                switch (allowGroupMoving)
                {
                    case AllowGroupMoving.Default:
                        break;
                    case AllowGroupMoving.NotAllowed:
                        return GridBagLayoutAllowMoving.None;                        
                    case AllowGroupMoving.WithinBand:
                    case AllowGroupMoving.WithinGroup:
                        return GridBagLayoutAllowMoving.AllowAll;                        
                }

                return GridBagLayoutAllowMoving.None;
            }
        }

        #endregion // AllowRowLayoutGroupMovingResolved

        #region BumpGroupsVersion

        /// <summary>
        /// Bumps the groups version.
        /// </summary>
        internal void BumpGroupsVersion()
        {
            // Wraps to zero at int.MaxValue instead of overflowing, so the version keeps changing;
            // a stored version equal to the wrapped value could, in principle, match again.
            if ( this.groupsVersion < int.MaxValue )
                this.groupsVersion++;
            else
                this.groupsVersion = 0;
        }

        #endregion // BumpGroupsVersion

        #region GetAllOrderedHeaders

		private List<HeaderBase> GetAllOrderedHeaders()
        {
			List<HeaderBase> headers = new List<HeaderBase>();

            HeadersCollection groupHeaders = null;
            // If we are using RowLayout, we should look at column headers and group headers
            // separately, as they will be in different collections.
            HeadersCollection columnHeaders;
            
            // We're using RowLayouts
            if (this.UseRowLayoutResolved)
            {
                columnHeaders = this.LayoutOrderedVisibleColumnHeaders;
                groupHeaders = this.LayoutOrderedVisibleGroupHeaders;
            }
            else
            {
                columnHeaders = this.OrderedHeaders;
            }

            if (null != columnHeaders)
            {
                foreach (HeaderBase header in columnHeaders)
                {	
					headers.Add(header);
				}
            }

            if (null != groupHeaders)
            {
                foreach (HeaderBase header in groupHeaders)
					headers.Add(header);
            }

			return headers;
        }

        #endregion //GetAllOrderedHeaders

        #region GetGroupsAndColumns

        /// <summary>
        /// Gets the ultra grid column and group information.
        /// </summary>
        /// <param name="band">Ultra grid to get the information from</param>
        /// <returns>List of IProvideRowLayoutColumnInfo</returns>
        internal static List<IProvideRowLayoutColumnInfo> GetGroupsAndColumns(UltraGridBand band)
        {
            // Groups are listed before columns.
            List<IProvideRowLayoutColumnInfo> list = new List<IProvideRowLayoutColumnInfo>();

            GroupsCollection groups = band.Groups;

            GroupEnumerator groupEnum = groups.GetEnumerator();

            while (groupEnum.MoveNext())
            {
                UltraGridGroup group = groupEnum.Current;

                list.Add(group);
            }

            ColumnsCollection columns = band.Columns;

            ColumnEnumerator columnEnum = columns.GetEnumerator();

            while (columnEnum.MoveNext())
            {
                UltraGridColumn column = columnEnum.Current;

                list.Add(column);
            }

            return list;
        }

        #endregion //GetGroupsAndColumns

        #region GetLayoutVisibleGroups

        /// <summary>
        /// Returns the visible groups with UseRowLayout set to true.
        /// </summary>
        /// <param name="getRootGroupsOnly">True to returned only the root groups or false for all matching groups.</param>
        /// <returns>An array containing the matching groups.</returns>
        internal UltraGridGroup[] GetLayoutVisibleGroups(bool getRootGroupsOnly)
        {
            // Return an empty set of groups if we are not in layout mode.
            //
            if (this.RowLayoutStyle != RowLayoutStyle.GroupLayout)
                return new UltraGridGroup[0];

            GroupsCollection groups = this.Groups;

            List<UltraGridGroup> visibleGroups = new List<UltraGridGroup>(groups.Count);

            int count = groups.Count;

            for (int i = 0; i < count; i++)
            {
                UltraGridGroup group = groups[i];

                // Return only visible aand groups marked with UseRowLayout set to true.
                //
                if (group != null && group.IsVisibleInLayout && this.ShouldIncludeInLayout(group, getRootGroupsOnly))
                    visibleGroups.Add(group);
            }

            return visibleGroups.ToArray();
        }

        #endregion //GetLayoutVisibleGroups

        #region GetMatchingGroup

        /// <summary>
        /// Gets the group that is defined by key or the specified relative index. If the key is not specified or
        /// if a group with the specified key does not exist, try to look up the group
        /// relative index.
        /// </summary>
        /// <param name="serializedGroupId">The serialized identification of the group.</param>
        /// <returns>The matching group, or null if none was found.</returns>
        internal UltraGridGroup GetMatchingGroup(SerializedGroupID serializedGroupId)
        {
            UltraGridGroup matchingGroup = null;

            // First, try to find a matching item in the collection by key
            //
            try
            {
                // Lookup by key is tried only for a non-empty key; if it fails, the relative index
                // is used, and an index out of range returns null because the exception is
                // swallowed.
                if (serializedGroupId.Key.Length > 0 &&
                    this.Groups.Exists(serializedGroupId.Key))
                {
                    matchingGroup = this.Groups[serializedGroupId.Key];
                }
            }
            catch (Exception)
            {
            }

            // If we can't match by key, then try to go into collection via the index
            // key (zero based).
            if (matchingGroup == null)
            {
                int index = serializedGroupId.RelativeIndex;
            
                try
                {
                    matchingGroup = this.Groups[index];
                }
                catch (Exception)
                { 
                }				
            }

            return matchingGroup;
        }

        #endregion //GetMatchingGroup

        #region GetRowLayoutColumnInfo

        /// <summary>
        /// Gets the row layout column to which the layout item represents.
        /// </summary>
        /// <param name="layoutItem">The specified layout item.</param>
        internal static RowLayoutColumnInfo GetRowLayoutColumnInfo(Infragistics.Win.Layout.ILayoutItem layoutItem)
        {
            IProvideRowLayoutColumnInfo provideInfo = layoutItem as IProvideRowLayoutColumnInfo;

            // A group layout item stands for its group, so the group's column info is used; a
            // plain header gives its own info, and anything else returns null.
            if (provideInfo == null)
            {
                GroupLayoutItemBase groupItem = layoutItem as GroupLayoutItemBase;

                if (groupItem != null)
                    provideInfo = groupItem.Group;
            }

            if (provideInfo != null)
                return provideInfo.RowLayoutColumnInfo;

            HeaderBase header = layoutItem as HeaderBase;

            if ( header != null )
				return header.RowLayoutColumnInfo;

            return null;
        }

        #endregion //GetRowLayoutColumnInfo

        #endregion 23961-23402
    }
}
