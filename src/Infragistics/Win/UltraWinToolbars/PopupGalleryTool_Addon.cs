/*
 * Exposes the settings of a popup gallery tool by forwarding each property read and write to
 * SettingsOwner.ExtraSharedProps, so the values live in the settings owner rather than in this
 * instance. The ShouldSerialize methods report true only on the root tool, and each Reset method
 * calls VerifyCanBeModified before clearing the shared value. The "Resolved" properties combine
 * raw settings with current state, such as the columns the widest item needs, the tool instance's
 * width and the manager's flags, to produce effective values. Those values feed the minimum,
 * preferred and maximum item-area size calculations for the dropdown, which add a scrollbar width
 * when ShowScrollBarInDropDown finds that the visible groups overflow the available height.
 * Changing the selected group filter or its key raises GalleryToolFilterChange through the
 * toolbars manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics;
using Infragistics.Win.UltraWinScrollBar;
using System.Windows.Forms;

using WF = System.Windows.Forms;

#pragma warning disable 0108

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class PopupGalleryTool : PopupMenuTool, ISerializable
    {
        #region ItemSizeInPreviewResolved

        /// <summary>
        /// This property is read-only and hidden from the property grid and from designer
        /// serialization. The effective size is computed by the shared props, not here.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ItemSizeInPreviewResolved
        {
            get
            {
                return SettingsOwner.ExtraSharedProps.ItemSizeInPreviewResolved;
            }
        }
        #endregion // ItemSizeInPreviewResolved

        #region ItemStyle

        /// <summary>
        /// Both accessors go straight to ExtraSharedProps, so this instance keeps no copy. The
        /// value read back is whatever the settings owner currently holds.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_ItemStyle")]
        public ItemStyle ItemStyle
        {
            get
            {
                return SettingsOwner.ExtraSharedProps.ItemStyle;
            }
            set
            {
                SettingsOwner.ExtraSharedProps.ItemStyle = value;
            }
        }

        #region Methods

        #region ShouldSerializeItemStyle

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if ItemStyle needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeItemStyle()
        {
            // A non-root instance returns false whatever the shared state is, so only the root
            // tool makes the designer write this value.
            if (IsRootTool)
                return SettingsOwner.ExtraSharedProps.ShouldSerializeItemStyle();
            else
                return false;
        }
        #endregion // ShouldSerializeItemStyle

        #region ResetItemStyle

        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemStyle()
        {
            // VerifyCanBeModified runs first. If that check throws, the reset on the next line
            // never runs and the shared value is left as it was.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemStyle();
        }
        #endregion // ResetItemStyle

        #endregion // Methods
        #endregion // ItemStyle

        #region MaxDropDownColumns

        /// <summary>
        /// Zero is treated as unbounded: MaxDropDownColumnsResolved maps it to int.MaxValue, and
        /// PreferredDropDownColumnsResolved does the same when it caps its calculated column count.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_MaxDropDownColumns")]
        public int MaxDropDownColumns
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.MaxDropDownColumns;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.MaxDropDownColumns = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if MaxDropDownColumns needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeMaxDropDownColumns()
        {
            // This follows the same root-only rule as the other ShouldSerialize methods here, so
            // instances that share settings don't each report the value.
            if (IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeMaxDropDownColumns();
            else
                return false;
        }
        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  reset MaxDropDownColumns
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaxDropDownColumns()
        {
            // The modification check comes before the shared value is reset.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMaxDropDownColumns();
        }
        #endregion // Methods
        #endregion // MaxDropDownColumns

        #region MaxDropDownColumnsResolved

        /// <summary>
        /// This is the effective column cap, used by MaximumItemAreaSize to compute the widest item
        /// area the dropdown may take.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxDropDownColumnsResolved
        {
            get
            {
                // A zero raw value means no cap, so int.MaxValue is returned. That is why
                // MaximumItemAreaSize multiplies in long arithmetic. Otherwise the cap is raised
                // so it is never below the resolved minimum or the resolved preferred count. For
                // example, with resolved min 3, resolved preferred 5 and raw max 4, the result is
                // 5.
                if (this.MaxDropDownColumns == 0)
                    return int.MaxValue;
                else
                    return Math.Max(this.MinDropDownColumnsResolved, Math.Max(this.PreferredDropDownColumnsResolved, this.MaxDropDownColumns));
            }
        }
        #endregion // MaxDropDownColumnsResolved

        #region MaxPreviewColumns

        /// <summary>
        /// This is stored in the shared props, like the dropdown column limits.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_MaxPreviewColumns")]
        public int MaxPreviewColumns
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.MaxPreviewColumns;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.MaxPreviewColumns = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if MaxPreviewColumns needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeMaxPreviewColumns()
        {
            // The shared value is reported for serialization only when this is the root tool.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeMaxPreviewColumns();
            else
                return false;
        }

        //-----------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset MaxPreviewColumns
        /// </summary> 
        //------------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaxPreviewColumns()
        {
            // The reset is refused through VerifyCanBeModified before the shared props are
            // touched.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMaxPreviewColumns();
        }
        #endregion // Methods
        #endregion // MaxPreviewColumns

        #region MinDropDownColumns

        /// <summary>
        /// MinDropDownColumnsResolved raises this raw value to the columns the widest item needs,
        /// so the raw setting can be lower than the count actually used.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_MinDropDownColumns")]
        public int MinDropDownColumns
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.MinDropDownColumns;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.MinDropDownColumns = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if MinDropDownColumns needs to be serialized
        /// </summary>
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeMinDropDownColumns()
        {
            // A non-root instance never asks the designer to serialize this property.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeMinDropDownColumns();
            else
                return false;
        }
        //-----------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset MinDropDownColumns
        /// </summary> 
        //------------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinDropDownColumns()
        {
            // The modification check comes first, then the shared reset.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMinDropDownColumns();
        }
        #endregion // Methods
        #endregion // MinDropDownColumns

        #region MinDropDownColumnsResolved

        //---------------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns the highest value of the MinDropDownColumns and maximum item columns for any one item
        /// </summary> 
        //---------------------------------------------------------------------------------------------------
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MinDropDownColumnsResolved
        {
            // The resolved minimum is never below the raw MinDropDownColumns. It also underlies
            // MaxDropDownColumnsResolved, PreferredDropDownColumnsResolved and
            // MinimumItemAreaSize.
            get
            {
                // GetMaximumItemColumnsForItem is compared with the raw minimum and the larger
                // wins. For example, with a raw minimum of 2 and an item needing 3 columns, the
                // result is 3.
                return Math.Max(this.GetMaximumItemColumnsForItem(), this.MinDropDownColumns);
            }
        }
        #endregion // MinDropDownColumnsResolved

        #region MinPreviewColumns

        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_MinPreviewColumns")]
        public int MinPreviewColumns
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.MinPreviewColumns;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.MinPreviewColumns = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if MinPreviewColumns needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeMinPreviewColumns()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeMinPreviewColumns();
            else
                return false;
        }

        //-----------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset MinPreviewColumns
        /// </summary> 
        //------------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinPreviewColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMinPreviewColumns();
        }
        #endregion // Methods
        #endregion // MinPreviewColumns

        #region PreferredDropDownColumns

        /// <summary>
        /// PreferredDropDownColumnsResolved uses this value only when the shared props report it as
        /// set. Otherwise the count is derived from the tool instance width.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_PreferredDropDownColumns")]
        public int PreferredDropDownColumns
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.PreferredDropDownColumns;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.PreferredDropDownColumns = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if PreferredDropDownColumns needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializePreferredDropDownColumns()
        {
            // This uses the same root-only rule as the other serialization checks in this class.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializePreferredDropDownColumns();
            else
                return false;
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset PreferredDropDownColumns
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreferredDropDownColumns()
        {
            // This resets the shared preferred count. After that, PreferredDropDownColumnsResolved
            // falls back to the width-based or minimum count.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetPreferredDropDownColumns();
        }
        #endregion // Methods
        #endregion // PreferredDropDownColumns

        #region PreferredDropDownColumnsResolved

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PreferredDropDownColumnsResolved
        {
            // The result is never below MinDropDownColumnsResolved in any branch. It drives the
            // width of PreferredItemAreaSize and also acts as a floor inside
            // MaxDropDownColumnsResolved.
            get
            {
                // The minimum is computed once up front, because every branch below clamps against
                // it.
                int minimumColumns = this.MinDropDownColumnsResolved;
                // The shared props are asked directly, not this instance's
                // ShouldSerializePreferredDropDownColumns. That method returns false on non-root
                // tools and would hide an explicitly set value on them.
                if (this.SettingsOwner.ExtraSharedProps.ShouldSerializePreferredDropDownColumns())
                {
                    // An explicit preferred count is honoured but raised to the minimum. For
                    // example, preferred 2 with minimum 4 gives 4.
                    return Math.Max(minimumColumns, this.PreferredDropDownColumns);
                }
                else
                {
                    // The width-based calculation applies only while the tool is sized as a
                    // gallery preview, which is the same test IsPreviewVisible uses.
                    GalleryPreviewToolSizeInfo sizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
                    if (sizeInfo != null)
                    {
                        // If the tool has an element, its control element's child elements are
                        // verified before the tool instance width is measured below.
                        UIElement element = this.UIElement;
                        if (element != null)
                            element.ControlElement.VerifyChildElements();

                        // The raw maximum is read here, not MaxDropDownColumnsResolved, because
                        // that property reads this one and would recurse. Zero again means no cap.
                        int maxColumns = this.MaxDropDownColumns != 0 ? this.MaxDropDownColumns : int.MaxValue;

                        // The tool instance's logical width is turned into a column count and
                        // capped by the maximum. For example, if that width spans 7 columns and
                        // the max is 5, the calculated count is 5.
                        int calculatedColumns = Math.Min(maxColumns, this.GetDropDownColumnsNeededToSpanWidth(this.CalculateLogicalSizeOfToolInstance().Width));
                        // The minimum wins over the cap. With a calculated 5 and a minimum of 6,
                        // the result is 6.
                        return Math.Max(minimumColumns, calculatedColumns);
                    }
                    else
                    {
                        // Without a preview size info there is no instance width to span, so only
                        // the minimum count is used.
                        return minimumColumns;
                    }
                }
            }
        }
        #endregion // PreferredDropDownColumnsResolved

        #region PreviewItemAreaAppearance

        /// <summary>
        /// Like the other settings, this appearance is held by the shared props of the settings
        /// owner.
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_PopupGalleryTool_P_PreviewItemAreaAppearance")]
        public AppearanceBase PreviewItemAreaAppearance
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.PreviewItemAreaAppearance;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.PreviewItemAreaAppearance = value;
            }
        }
        #endregion // PreviewItemAreaAppearance

        #region HasPreviewItemAreaAppearance

        /// <summary>
        /// This reports the shared props' HasPreviewItemAreaAppearance flag and is hidden from the
        /// designer.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPreviewItemAreaAppearance
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.HasPreviewItemAreaAppearance;
            }
        }
        #endregion // HasPreviewItemAreaAppearance

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if PreviewItemAreaAppearance needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializePreviewItemAreaAppearance()
        {
            // The appearance is serialized only from the root tool.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializePreviewItemAreaAppearance();
            else
                return false;
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset PreviewItemAreaAppearance
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreviewItemAreaAppearance()
        {
            // The modification check runs before the shared appearance is reset.
            this.VerifyCanBeModified();

            this.SettingsOwner.ExtraSharedProps.ResetPreviewItemAreaAppearance();
        }
        #endregion // Methods

        #region SelectedGroupFilter

        /// <summary>
        /// The filter object itself is hidden from designer serialization. The string
        /// SelectedGroupFilterKey property is not hidden, and its ShouldSerialize delegates to this
        /// property's.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(PopupGalleryTool.GroupFilterReferenceConverter))]
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_SelectedGroupFilter")]
        public GalleryToolItemGroupFilter SelectedGroupFilter
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.SelectedGroupFilter;
            }
            set
            {
                // The comparison has to happen before the assignment, because afterwards
                // SelectedGroupFilter returns the new value and would always match. Assigning
                // null, or the filter already selected, fires no event.
                bool syncEvent = value != null && value != this.SelectedGroupFilter;

                this.SettingsOwner.ExtraSharedProps.SelectedGroupFilter = value;

                UltraToolbarsManager manager = this.ToolbarsManager;

                // The filter change is stored even when there is no manager. Only the event is
                // skipped.
                if (syncEvent && null != manager)
                    manager.FireEvent(ToolbarEventIds.GalleryToolFilterChange, new GalleryToolFilterChangeEventArgs(this, value));
            }
        }
        #endregion // SelectedGroupFilter

        #region SelectedGroupFilterKey

        [Browsable(false)]
        public string SelectedGroupFilterKey
        {
            // This is the key of the selected filter as held by the shared props. It is the form
            // the designer serializes.
            get
            {
                return this.SettingsOwner.ExtraSharedProps.SelectedGroupFilterKey;
            }
            set
            {
                // The old filter is captured before the shared key changes, so it can be compared
                // against the incoming key.
                GalleryToolItemGroupFilter oldFilter = this.SelectedGroupFilter;
                // An event is wanted when no filter was selected, or when a non-null key differs
                // from the old filter's key. Keys are compared with ordinary string equality.
                // Setting null while a filter is selected is never a reason to fire.
                bool syncEvent = oldFilter == null || (value != null && value != oldFilter.Key);

                this.SettingsOwner.ExtraSharedProps.SelectedGroupFilterKey = value;

                UltraToolbarsManager manager = this.ToolbarsManager;
                // The filter is read back after the key is stored, so the event describes the
                // filter the key actually resolved to.
                GalleryToolItemGroupFilter newFilter = this.SelectedGroupFilter;

                // The event fires only if the key resolved to a filter whose Key equals the value.
                // A key that matches no filter, or a null key with no filter, fires nothing. When
                // a filter does match, the resolved filter object is passed in the event args.
                if (syncEvent && null != manager && null != newFilter && newFilter.Key == value)
                    manager.FireEvent(ToolbarEventIds.GalleryToolFilterChange, new GalleryToolFilterChangeEventArgs(this, newFilter));
            }
        }
        #endregion // SelectedGroupFilterKey

        #region Methods

        //----------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if SelectedGroupFilterKey needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedGroupFilterKey()
        {
            // The key serializes exactly when the filter does, so the two never disagree about
            // whether a selection is persisted.
            return this.ShouldSerializeSelectedGroupFilter();
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if SelectedGroupFilter needs to be serialized
        /// </summary> 
        //----------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedGroupFilter()
        {
            // Only the root tool reports the shared selected filter for serialization.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeSelectedGroupFilter();
            else
                return false;
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        ///  Call ResetSelectedGroupFilter
        /// </summary> 
        //--------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedGroupFilterKey()
        {
            // Resetting the key is the same operation as resetting the filter, including its
            // modification check.
            this.ResetSelectedGroupFilter();
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        ///  reset SelectedGroupFilter
        /// </summary> 
        //--------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedGroupFilter()
        {
            // The modification check runs before the shared reset. Unlike the setters, this method
            // raises no filter change event itself.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetSelectedGroupFilter();
        }
        #endregion // Methods

        #region SelectedItem

        /// <summary>
        /// The item object is hidden from designer serialization. SelectedItemKey carries the
        /// selection for serialization through ShouldSerializeSelectedItemKey.
        /// </summary>
        [TypeConverter(typeof(PopupGalleryTool.ItemReferenceConverter))]
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_SelectedItem")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GalleryToolItem SelectedItem
        {
            get
            {
                return SettingsOwner.ExtraSharedProps.SelectedItem;
            }
            set
            {
                // This setter only forwards to the shared props. Any handling of the new selection
                // happens there.
                SettingsOwner.ExtraSharedProps.SelectedItem = value;
            }
        }
        #endregion // SelectedItem

        #region SelectedItemKey

        [Browsable(false)]
        public string SelectedItemKey
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.SelectedItemKey;
            }
            set
            {
                // This writes the key form of the selection to the shared props. It is the
                // counterpart that is serialized in place of SelectedItem.
                this.SettingsOwner.ExtraSharedProps.SelectedItemKey = value;
            }
        }
        #endregion // SelectedItemKey

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if SelectedItemKey needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedItemKey()
        {
            // The key and the item share one serialization decision.
            return this.ShouldSerializeSelectedItem();
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if SelectedItem needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedItem()
        {
            // The root-only rule applies to the selected item as well.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeSelectedItem();
            else
                return false;
        }


        //-------------------------------------------------------------------------------------------
        /// <summary>
        ///  Call ResetSelectedItem
        /// </summary> 
        //--------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedItemKey()
        {
            // This delegates so that both reset paths go through the same modification check.
            this.ResetSelectedItem();
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        ///  reset SelectedItem
        /// </summary> 
        //--------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedItem()
        {
            // The modification check runs first, then the shared selected item is reset.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetSelectedItem();
        }
        #endregion // Methods

        #region ShowFilterBar

        /// <summary>
        /// This raw flag is only a request. ShowFilterBarResolved also requires at least one group
        /// filter.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_ShowFilterBar")]
        public bool ShowFilterBar
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.ShowFilterBar;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.ShowFilterBar = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if ShowFilterBar needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeShowFilterBar()
        {
            // Only the root tool reports this flag for serialization.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowFilterBar();
            else
                return false;
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset ShowFilterBar
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowFilterBar()
        {
            // The modification check guards the shared reset.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowFilterBar();
        }
        #endregion // Methods
        #endregion // ShowFilterBar

        #region ShowFilterBarResolved

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowFilterBarResolved
        {
            get
            {
                // The bar is shown only when it is requested and there is something to filter by.
                // For example, ShowFilterBar true with zero GroupFilters resolves to false, so
                // FilterBarHeight is left out of every height calculation.
                if (this.ShowFilterBar)
                    return this.GroupFilters.Count > 0;
                else
                    return false;
            }
        }
        #endregion // ShowFilterBarResolved

        #region ShowItemText

        /// <summary>
        /// This is the raw setting, which may be Default. ShowItemTextResolved turns it into a
        /// concrete choice.
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_ShowItemText")]
        public ShowGalleryItemText ShowItemText
        {
            get
            {
                return SettingsOwner.ExtraSharedProps.ShowItemText;
            }
            set
            {
                SettingsOwner.ExtraSharedProps.ShowItemText = value;
            }
        }

        #region Methods

        //-----------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if ShowItemText needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------------
        protected bool ShouldSerializeShowItemText()
        {
            // The shared value is serialized from the root tool only.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowItemText();
            else
                return false;
        }

        //-------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset ShowItemText
        /// </summary> 
        //---------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowItemText()
        {
            // The shared text setting is reset after the modification check.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowItemText();
        }
        #endregion // Methods
        #endregion // ShowItemText

        #region ShowItemTextResolved

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShowGalleryItemText ShowItemTextResolved
        {
            get
            {
                // The raw value is adjusted in two steps. Any value other than Always or Default
                // passes through unchanged.
                ShowGalleryItemText slt = this.ShowItemText;

                // When the manager enforces its EnforceOffice2007Resolution rules, Always is
                // narrowed to OnlyInDropDown. As a result, ShowItemTextInPreview becomes false
                // while dropdown text stays on.
                if (
                    slt == ShowGalleryItemText.Always &&
                    this.ToolbarsManager.EnforceOffice2007Resolution
                    )
                {
                    slt = ShowGalleryItemText.OnlyInDropDown;
                }

                // Default is resolved to OnlyInDropDown, so the resolved value is never Default.
                if (slt == ShowGalleryItemText.Default)
                    slt = ShowGalleryItemText.OnlyInDropDown;

                return slt;
            }
        }
        #endregion // ShowItemTextResolved

        #region ShowPreviewInRibbon

        /// <summary>
        /// This is stored in the shared props. Whether a preview is actually showing is decided by
        /// the current tool size info (see IsPreviewVisible).
        /// </summary>
        [Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior"), Infragistics.Shared.LocalizedDescriptionAttribute("LD_PopupGalleryTool_P_ShowPreviewInRibbon")]
        public bool ShowPreviewInRibbon
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.ShowPreviewInRibbon;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.ShowPreviewInRibbon = value;
            }
        }

        #region Methods

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Returns true if ShowPreviewInRibbon needs to be serialized
        /// </summary> 
        //------------------------------------------------------------------------------------------
        protected bool ShouldSerializeShowPreviewInRibbon()
        {
            // A non-root instance never serializes this flag.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowPreviewInRibbon();
            else
                return false;
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        ///  Reset ShowPreviewInRibbon
        /// </summary> 
        //------------------------------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowPreviewInRibbon()
        {
            // The modification check runs before the shared flag is reset.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowPreviewInRibbon();
        }
        #endregion // Methods
        #endregion // ShowPreviewInRibbon

        #region UseLargeImagesInItems

        /// <summary>
        /// Both accessors forward to the shared props, as the other settings do.
        /// </summary>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_PopupGalleryTool_P_UseLargeImagesInItems")]
        public bool UseLargeImagesInItems
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.UseLargeImagesInItems;
            }
            set
            {
                this.SettingsOwner.ExtraSharedProps.UseLargeImagesInItems = value;
            }
        }

        #region Methods

        /// <summary>
        /// Like the other ShouldSerialize methods, this returns false on non-root instances.
        /// </summary>
        protected bool ShouldSerializeUseLargeImagesInItems()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeUseLargeImagesInItems();
            else
                return false;
        }

        /// <summary>
        /// The advanced reset follows the same check-then-reset order as the others.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeImagesInItems()
        {
            // If VerifyCanBeModified throws, the shared value is untouched.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetUseLargeImagesInItems();
        }

        #endregion // Methods
        #endregion // UseLargeImagesInItems

        #region ActiveItem

        /// <summary>
        /// This exposes the shared props' active item for reading only. It is changed through
        /// SetActiveItemInternal, as IsFilterBarActive does.
        /// </summary>
        internal GalleryToolItem ActiveItem
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.ActiveItem;
            }
        }
        #endregion // ActiveItem

        #region AreItemTransitionsEnabled

        /// <summary>
        /// Item transitions depend on the manager that is placed in a control.
        /// </summary>
        internal bool AreItemTransitionsEnabled
        {
            get
            {
                // This is true only when a ToolbarsManagerInControl exists and its resolved
                // transition areas include the GalleryItems flag. Without that manager the result
                // is false.
                if (this.ToolbarsManagerInControl != null)
                {
                    return (ToolbarsManagerInControl.TransitionAreasResolved & ToolbarTransitionAreas.GalleryItems) != 0;
                }

                return false;

            }
        }
        #endregion // AreItemTransitionsEnabled

        #region ButtonAreaWidth

        /// <summary>
        /// The button area width is a fixed 16, unless the manager has touch metrics enabled.
        /// </summary>
        internal int ButtonAreaWidth
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                // In touch mode the 16 is passed through AdjustWidthForTouchMode with the
                // InfrequentUse element size. Without a manager, or with touch metrics off, the
                // result is 16.
                return manager != null && manager.TouchMetricsEnabledResolved
                    ? manager.AdjustWidthForTouchMode(16, Infragistics.Win.Touch.TouchElementSizes.InfrequentUse)
                    : 16;
            }
        }
        #endregion // ButtonAreaWidth

        #region CanHotTrackItems

        /// <summary>
        /// Items can hot track when the tool is drawn as active or is the active tool. Either
        /// condition is enough.
        /// </summary>
        internal bool CanHotTrackItems
        {
            get
            {
                return this.DrawAsActive ? true : this.IsActiveTool;
            }
        }
        #endregion // CanHotTrackItems

        #region DefaultGroup

        /// <summary>
        /// The default group comes from the shared props.
        /// </summary>
        internal GalleryToolItemGroup DefaultGroup
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.DefaultGroup;
            }
        }
        #endregion // DefaultGroup

        #region FilterBarAccessibleObject

        /// <summary>
        /// The accessible object is created lazily.
        /// </summary>
        internal WF.AccessibleObject FilterBarAccessibleObject
        {
            get
            {
                // It is created on first access and cached in the field, so later reads return the
                // same instance.
                if (null == this.filterBarAccessibleObject)
                    this.filterBarAccessibleObject = this.CreateFilterBarAccessibleObject();

                return filterBarAccessibleObject;
            }
        }
        #endregion // FilterBarAccessibleObject

        #region FilterBarHeight

        /// <summary>
        /// This height is subtracted in ShowScrollBarInDropDown and added in MinimumDropDownHeight
        /// whenever ShowFilterBarResolved is true.
        /// </summary>
        internal int FilterBarHeight
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                // Only font data is requested from the appearance, because only text height is
                // needed here.
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;
                this.ResolveFilterBarAppearance(ref appData, ref flags, this.FilterBarUIRole, false);
                // The string "Ay" has both a tall capital and a descender, so its measured height
                // covers the full line height of the resolved font.
                int height1 = manager.MeasureString(ref appData, null, "Ay", false, System.Drawing.Text.HotkeyPrefix.None, null, null).Height;

                // A fresh AppearanceData and a fresh flags value are created, so the second
                // resolve starts from nothing rather than from the first pass's result.
                appData = new AppearanceData();
                flags = AppearancePropFlags.FontData;
                // The same filter bar role is resolved again with the last argument set to true.
                // The bar is sized to whichever font is taller.
                this.ResolveFilterBarAppearance(ref appData, ref flags, this.FilterBarUIRole, true);
                int height2 = manager.MeasureString(ref appData, null, "Ay", false, System.Drawing.Text.HotkeyPrefix.None, null, null).Height;

                // The taller measurement plus 1 is returned. For example, heights of 15 and 17
                // give 18.
                return Math.Max(height1, height2) + 1;
            }
        }
        #endregion // FilterBarHeight

        #region FilterBarUIElementInternal

        /// <summary>
        /// This is a plain field accessor for the filter bar element. The getter creates nothing.
        /// </summary>
        internal PopupGalleryFilterBarUIElement FilterBarUIElementInternal
        {
            get
            {
                return this.filterBarUIElement;
            }
            set
            {
                this.filterBarUIElement = value;
            }
        }
        #endregion // FilterBarUIElementInternal

        #region FilterBarUIRole

        internal Infragistics.Win.AppStyling.UIRole FilterBarUIRole
        {
            get
            {
                // The filter bar role is looked up through the manager. Without a manager the role
                // is null, and callers resolve appearance without one.
                UltraToolbarsManager manager = this.ToolbarsManager;
                if (manager != null)
                    return StyleUtils.GetRole(manager, StyleUtils.Role.PopupGalleryFilterBar);

                return null;
            }
        }
        #endregion // FilterBarUIRole

        #region FilterListDropedDown

        /// <summary>
        /// This is a plain flag held in a field on this instance, not in the shared props.
        /// </summary>
        internal bool FilterListDropedDown
        {
            get
            {
                return filterListDropedDown;
            }
            set
            {
                filterListDropedDown = value;
            }
        }
        #endregion // FilterListDropedDown

        #region FilterListMenuAgent

        /// <summary>
        /// The menu agent is created lazily.
        /// </summary>
        internal GalleryToolFilterListMenuAgent FilterListMenuAgent
        {
            get
            {
                // The agent is built with the ToolbarsManager current at first access and then
                // kept for later calls.
                if (null == this.filterListMenuAgent)
                    this.filterListMenuAgent = new GalleryToolFilterListMenuAgent(this, this.ToolbarsManager);
                
                return this.filterListMenuAgent;
            }
        }
        #endregion // FilterListMenuAgent

        #region DropDownItemAreaUIElement

        /// <summary>
        /// The stored element is returned only while the popup is open.
        /// </summary>
        internal PopupGalleryMenuItemUIElement DropDownItemAreaUIElement
        {
            get
            {
                // the DropDownItemAreaUIElement is only relevant when the popup is open.  by avoiding
                // access to the previous instance of the dropdown item, we reduce the places where
                // we get confused about stale objects
                if (!this.IsOpen)
                    return null;

                return this.dropDownItemAreaUIElement;
            }
            set
            {
                // The setter stores the value even while closed, but the getter hides it until
                // IsOpen is true again.
                this.dropDownItemAreaUIElement = value;
            }
        }
        #endregion // DropDownItemAreaUIElement

        #region GroupWithActiveItem

        /// <summary>
        /// The group holding the active item comes from the shared props. IsFilterBarActive clears
        /// it when the filter bar takes activation.
        /// </summary>
        internal GalleryToolItemGroup GroupWithActiveItem
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.GroupWithActiveItem;
            }
        }
        #endregion // GroupWithActiveItem

        #region IsFilterBarActive

        /// <summary>
        /// Filter bar activation and item activation are kept exclusive: activating the bar clears
        /// the active item and its group.
        /// </summary>
        internal bool IsFilterBarActive
        {
            get
            {
                return this.SettingsOwner.ExtraSharedProps.IsFilterBarActive;
            }
            set
            {
                // Setting the current value again does nothing, so the dropdown is not needlessly
                // dirtied.
                if (this.IsFilterBarActive != value)
                {
                    // The shared flag is updated before the active item is cleared.
                    this.SettingsOwner.ExtraSharedProps.IsFilterBarActive = value;
                    if (value)
                    {
                        // if filter bar is active, then clear active item and group with active item
                        this.SetActiveItemInternal(null, GalleryArea.DropDown);
                        // The group with the active item is cleared in the DropDown area too, so
                        // no group keeps pointing at an item that is no longer active.
                        this.SetGroupWithActiveItem(null, GalleryArea.DropDown);
                    }
                    // The dropdown contents are dirtied whether the bar was activated or
                    // deactivated.
                    this.DirtyDropDownContents();
                }
            }
        }
        #endregion // IsFilterBarActive

        #region IsPreviewVisible

        /// <summary>
        /// A preview is considered visible exactly when the current size info is a gallery preview.
        /// PreferredDropDownColumnsResolved and PreferredMinimumItemAreaSize apply the same test.
        /// </summary>
        internal bool IsPreviewVisible
        {
            get
            {
                return this.CurrentToolSizeInfo is GalleryPreviewToolSizeInfo;
            }
        }
        #endregion // IsPreviewVisible

        #region ItemAreaMenuItem

        /// <summary>
        /// The menu item is created lazily, so this getter never returns null.
        /// </summary>
        internal GalleryToolMenuItem ItemAreaMenuItem
        {
            get
            {
                // A null field, including one set to null through the setter, makes the next read
                // create a fresh GalleryToolMenuItem.
                if (this.itemAreaMenuItem == null)
                    this.itemAreaMenuItem = new GalleryToolMenuItem(this);

                return this.itemAreaMenuItem;
            }
            set
            {
                // The setter can replace or drop the cached menu item. A null value only lasts
                // until the next read.
                this.itemAreaMenuItem = value;
            }
        }
        #endregion // ItemAreaMenuItem

        #region MaxGroupHeaderHeight

        /// <summary>
        /// This is the tallest header among groups that are both filtered in and showing a header.
        /// </summary>
        internal int MaxGroupHeaderHeight
        {
            get
            {
                // Starting at zero means that with no qualifying groups the result is 0, which
                // adds nothing to MinimumDropDownHeight.
                int height = 0;

                foreach (GalleryToolItemGroup group in this.Groups)
                {
                    // Hidden or filtered-out groups are ignored. For example, with headers of 18
                    // and 22 where the 22 group is filtered out, the result is 18.
                    if (group.IsFilteredIn && group.ShowHeaderResolved)
                        height = Math.Max(group.HeaderHeight, height);
                }

                return height;
            }
        }
        #endregion // MaxGroupHeaderHeight

        #region MenuAgent

        internal PopupGalleryAgent MenuAgent
        {
            // The base agent is returned as a PopupGalleryAgent. If the base agent is of another
            // type, this returns null.
            get { return base.MenuAgent as PopupGalleryAgent; }
        }
        #endregion // MenuAgent

        #region MaximumItemAreaSize

        /// <summary>
        /// This is the largest item area the dropdown may use: the width holds
        /// MaxDropDownColumnsResolved columns and the height is the virtual screen height, both
        /// raised to PreferredMinimumItemAreaSize.
        /// </summary>
        internal System.Drawing.Size MaximumItemAreaSize
        {
            get
            {
                // The column width is the resolved dropdown item width plus the horizontal item
                // padding.
                Size itemSize = this.ItemSizeInDropDownResolved;
                int width = itemSize.Width + this.ItemPadding.Width;
                // The product is computed in long arithmetic because MaxDropDownColumnsResolved is
                // int.MaxValue when the raw max is zero. For example, a 54-wide column times
                // int.MaxValue does not fit in an int but fits in a long.
                long requiredWidth = (long)width * this.MaxDropDownColumnsResolved;
                // Group item area padding is added once, not once per column.
                requiredWidth += this.GroupItemAreaPadding.Width;

                Infragistics.Win.AppStyling.ComponentRole componentRole = this.ToolbarsManager != null
                    ? this.ToolbarsManager.ComponentRole
                    : null;

                var dockWithinContainer = this.ToolbarsManager != null
                    ? this.ToolbarsManager.DockWithinContainer
                    : null;

                // The vertical scrollbar width is resolved with the manager's container and
                // component role when a manager exists, and with nulls otherwise.
                int scrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(dockWithinContainer, null, componentRole);

                // The width is clamped so that adding the scrollbar width later cannot exceed
                // int.MaxValue, and so the cast to int below is safe to take.
                if (requiredWidth + scrollBarWidth > int.MaxValue)
                    requiredWidth = int.MaxValue - scrollBarWidth;

                // Limit to the virtual screen rather than the client area of the screen
                // since the control may be inside of a dock manager pane.
                System.Drawing.Size size = new System.Drawing.Size((int)requiredWidth, SystemInformation.VirtualScreen.Height);

                // The scrollbar check is made against the full-height candidate size. The
                // scrollbar width is added only if the groups would still overflow, or if resizing
                // is allowed.
                if (this.ShowScrollBarInDropDown(size))
                    size.Width += scrollBarWidth;

                // The result is never smaller than the preferred minimum in either dimension.
                Size preferredMinimum = this.PreferredMinimumItemAreaSize;

                if (size.Width < preferredMinimum.Width)
                    size.Width = preferredMinimum.Width;

                if (size.Height < preferredMinimum.Height)
                    size.Height = preferredMinimum.Height;

                return size;
            }
        }
        #endregion // MaximumItemAreaSize

        #region MinimumItemAreaSize

        /// <summary>
        /// This is the smallest item area that fits MinDropDownColumnsResolved columns and
        /// MinimumDropDownHeight, plus a scrollbar width if that height overflows.
        /// </summary>
        internal System.Drawing.Size MinimumItemAreaSize
        {
            get
            {
                Size itemSize = this.ItemSizeInDropDownResolved;
                int width = itemSize.Width + this.ItemPadding.Width;
                // Int arithmetic is used here because the resolved minimum is a finite column
                // count. For example, a 48 item plus 4 padding times 3 columns is 156; with a
                // group padding width of 8 the width becomes 164.
                int requiredWidth = width * this.MinDropDownColumnsResolved;
                requiredWidth += this.GroupItemAreaPadding.Width;

                // The height allows for one item row, the tallest visible group header and the
                // filter bar when shown.
                int requiredHeight = this.MinimumDropDownHeight;
                Size size = new Size(requiredWidth, requiredHeight);

                // Because the height is the bare minimum, groups usually overflow it, and the
                // scrollbar width is then reserved inside the minimum width.
                if (this.ShowScrollBarInDropDown(size))
                {
                    UltraToolbarsManager manager = this.ToolbarsManager;

                    Infragistics.Win.AppStyling.ComponentRole componentRole = manager != null
                        ? manager.ComponentRole
                        : null;

                    var dockWithinContainer = manager != null
                        ? manager.DockWithinContainer
                        : null;

                    // This resolves the same scrollbar width as MaximumItemAreaSize and
                    // PreferredItemAreaSize, so the three sizes stay consistent.
                    int scrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(dockWithinContainer, null, componentRole);

                    size.Width += scrollBarWidth;
                }

                return size;
            }
        }
        #endregion // MinimumItemAreaSize

        #region MSColors

        /// <summary>
        /// The color table comes from the ToolbarsManager, which is dereferenced directly.
        /// </summary>
        internal MicrosoftColorTable MSColors
        {
            get
            {
                return this.ToolbarsManager.MSColors;
            }
        }
        #endregion // MSColors

        #region PreferredMinimumItemAreaSize

        /// <summary>
        /// This is the minimum item area, widened in one case. MaximumItemAreaSize and
        /// PreferredItemAreaSize both use it as a floor.
        /// </summary>
        internal System.Drawing.Size PreferredMinimumItemAreaSize
        {
            get
            {
                // The starting point is the column- and height-based minimum.
                Size minSize = this.MinimumItemAreaSize;

                UltraToolbarsManager manager = this.ToolbarsManager;

                // The widening applies only when the manager enforces EnforceOffice2007Resolution.
                if (manager != null && manager.EnforceOffice2007Resolution)
                {
                    GalleryPreviewToolSizeInfo sizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;

                    // if preview is visible, then try to make sure that the dropdown is at least
                    // as wide as the tool instance
                    if (null != sizeInfo)
                    {
                        // Only the width is raised. For example, a minimum width of 164 with a
                        // 300-wide tool instance becomes 300, and the height is left as computed.
                        minSize.Width = Math.Max(minSize.Width, CalculateLogicalSizeOfToolInstance().Width);
                    }
                }

                return minSize;
            }
        }
        #endregion // PreferredMinimumItemAreaSize

        #region PreferredItemAreaSize

        /// <summary>
        /// The preferred item area size fits PreferredDropDownColumnsResolved columns, at the
        /// height the groups need at that width.
        /// </summary>
        internal System.Drawing.Size PreferredItemAreaSize
        {
            get
            {
                Size itemSize = this.ItemSizeInDropDownResolved;
                int width = itemSize.Width + this.ItemPadding.Width;
                // The width is built the same way as in MinimumItemAreaSize, but uses the
                // preferred column count.
                int requiredWidth = width * this.PreferredDropDownColumnsResolved;
                requiredWidth += this.GroupItemAreaPadding.Width;

                // assume that the popup would be capped at the requiredWidth find the minimum height
                int minHeight = this.GetMinimumHeight(requiredWidth);

                // The minimum height is computed from the width before any scrollbar is added, so
                // group layout is measured at the width the columns themselves need.
                Size size = new Size(requiredWidth, minHeight);

                // The scrollbar width is added outside the column width only when the groups
                // overflow the computed height, or when resizing is allowed.
                if (this.ShowScrollBarInDropDown(size))
                {
                    UltraToolbarsManager manager = this.ToolbarsManager;

                    Infragistics.Win.AppStyling.ComponentRole componentRole = manager != null
                        ? manager.ComponentRole
                        : null;

                    var dockWithinContainer = manager != null
                        ? manager.DockWithinContainer
                        : null;

                    int scrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(dockWithinContainer, null, componentRole);

                    size.Width += scrollBarWidth;
                }

                // Both dimensions are raised to the preferred minimum. With the preview widening
                // that can make the area wider than the preferred columns need.
                Size preferredMinimum = this.PreferredMinimumItemAreaSize;

                if (size.Width < preferredMinimum.Width)
                    size.Width = preferredMinimum.Width;

                if (size.Height < preferredMinimum.Height)
                    size.Height = preferredMinimum.Height;

                return size;
            }
        }
        #endregion // PreferredItemAreaSize

        #region PreviewInfo

        /// <summary>
        /// The preview info is created lazily.
        /// </summary>
        internal GalleryPreviewInfo PreviewInfo
        {
            get
            {
                // It is built once from this tool and reused on later reads.
                if (this.previewInfo == null)
                    this.previewInfo = new GalleryPreviewInfo(this);

                return this.previewInfo;
            }
        }
        #endregion // PreviewInfo

        #region PreviewUIElement

        /// <summary>
        /// This returns the stored preview element. Nothing is created or verified here.
        /// </summary>
        internal UIElement PreviewUIElement
        {
            get
            {
                return this.previewUIElement;
            }
        }
        #endregion // PreviewUIElement

        #region ShowItemTextInDropDown

        internal bool ShowItemTextInDropDown
        {
            get
            {
                // The resolved value is never Default, so only the explicit choices need testing.
                ShowGalleryItemText slt = this.ShowItemTextResolved;

                if (slt == ShowGalleryItemText.OnlyInDropDown)
                    return true;

                // Text shows in the dropdown for OnlyInDropDown or Always. Any other resolved
                // value gives false.
                return slt == ShowGalleryItemText.Always;
            }
        }
        #endregion // ShowItemTextInDropDown

        #region ShowItemTextInPreview

        internal bool ShowItemTextInPreview
        {
            get
            {
                ShowGalleryItemText slt = this.ShowItemTextResolved;

                // The preview shows text only for Always. Under EnforceOffice2007Resolution,
                // Always has already become OnlyInDropDown, so this is false.
                return slt == ShowGalleryItemText.Always;
            }
        }
        #endregion // ShowItemTextInPreview

        #region Methods

        #region ShowScrollBarInDropDown

        //-----------------------------------------------------------------------------------
        /// <summary>
        ///  Should we show scrollbar
        /// </summary> 
        internal bool ShowScrollBarInDropDown()
        {
            // consider the item area menu item if we have one
            if (null != this.ItemAreaMenuItem && null != this.ItemAreaMenuItem.UIElement)
                return this.ShowScrollBarInDropDown(this.ItemAreaMenuItem.UIElement.Rect.Size);

            // if the user is allowed to resize the dropdown then scrollbars are
            // shown since there is no way to know at this point whether the user
            // will resize such that there is a need for a scrollbar
            if (this.AllowResizeDropDown)
                return true;

            // This is reached only when the item area menu item has no UI element and resizing is
            // not allowed. With no laid-out item area to measure, no scrollbar is assumed.
            return false;
        }

        //-----------------------------------------------------------------------------------
        /// <summary>
        ///  Should we show scrollbar
        /// </summary> 
        /// <param name="itemAreaSize">
        ///  Item area size (the rect within where the items are to be drawn)
        /// </param> 
        //-----------------------------------------------------------------------------------
        internal bool ShowScrollBarInDropDown(System.Drawing.Size itemAreaSize)
        {
            // if the user is allowed to resize the dropdown then scrollbars are
            // shown since there is no way to know at this point whether the user
            // will resize such that there is a need for a scrollbar
            if (this.AllowResizeDropDown)
                return true;

            // A working copy is taken, so the caller's size is not reduced by the subtractions
            // below.
            Size size = itemAreaSize;
            UltraToolbarsManager manager = this.ToolbarsManager;

            UIElementBorderWidths borderInfo;

            // account for the item area border
            borderInfo = manager.CalculateBorderWidths(UIElementBorderStyle.None, Border3DSide.All);

            // The item area border widths are removed from both dimensions before the groups are
            // fitted.
            size.Height -= (borderInfo.Top + borderInfo.Bottom);
            size.Width -= (borderInfo.Left + borderInfo.Right);

            // account for the itemarea border
            borderInfo = manager.CalculateBorderWidths(UIElementBorderStyle.TwoColor, Border3DSide.Bottom);

            // Next the widths of a two-color border on the bottom side are removed.
            size.Height -= (borderInfo.Top + borderInfo.Bottom);
            size.Width -= (borderInfo.Left + borderInfo.Right);

            // The filter bar takes height from the item area only when it is actually shown.
            if (this.ShowFilterBarResolved)
                size.Height -= this.FilterBarHeight;

            // start subtracting the height of the groups from the item area height
            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                // Each group's required height is taken at the reduced width, so narrower areas
                // give taller groups. As soon as the remaining height drops below zero, the result
                // is true. For example, a 300-high area with 1 of border and a 20 filter bar
                // leaves 279; groups needing 150 and 140 leave -11, so a scrollbar is needed.
                size.Height -= group.GetRequiredHeight(size.Width, false);

                if (size.Height < 0)
                    return true;
            }

            // All groups fit, so no scrollbar is needed. With no visible groups the loop never
            // checks the height, and the result is false.
            return false;
        }
        #endregion // ShowScrollBarInDropDown
        #endregion // Methods

        #region MinimumDropDownHeight

        /// <summary>
        /// This is the height floor that MinimumItemAreaSize uses for the dropdown item area.
        /// </summary>
        private int MinimumDropDownHeight
        {
            get
            {
                // The filter bar contributes its height only when ShowFilterBarResolved is true.
                int height = this.ShowFilterBarResolved
                            ? this.FilterBarHeight
                            : 0;

                // Without visible items, the minimum is just the filter bar height, possibly 0.
                if (this.HasVisibleItems())
                {
                    // One row of header space is reserved, using the tallest visible group header
                    // plus the group area's top padding.
                    height += this.MaxGroupHeaderHeight + this.GroupItemAreaPadding.Top;
                    Size itemSize = this.ItemSizeInDropDownResolved;
                    // One item row is reserved, using the resolved dropdown item height plus
                    // vertical item padding, and a fixed 2 is added after it. For example, a
                    // filter bar of 18, header 20, top padding 3 and item 48 plus 4, plus 2, gives
                    // 95.
                    height += itemSize.Height + this.ItemPadding.Height;
                    height += 2;
                }

                return height;
            }
        }
        #endregion // MinimumDropDownHeight
    }
}
