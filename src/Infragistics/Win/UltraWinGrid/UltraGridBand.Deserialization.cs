/*
 * Saves a grid band's settings into a SerializationInfo and rebuilds a band from one, then wires
 * the rebuilt band to its layout. GetObjectData writes a property only when its ShouldSerialize
 * check passes. It checks groups, sorted columns, summaries and column filters against a
 * PropertyCategories value taken from the streaming context. The protected constructor resets the
 * band and clears its layout and parent links. It then reads back whichever named entries are
 * present. InitLayout runs afterwards to hand the layout and band to child objects, and when
 * called from EndInit it also rebuilds the sorted-column list from each column's SortIndex.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand : ISerializable
    {
        /// <summary>
        /// The demand limits GetObjectData to callers holding the SerializationFormatter
        /// permission, the same permission the runtime formatters hold.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A caller chooses which categories to write by passing a PropertyCategories value as
            // the streaming context; any other context becomes -1, which passes every category
            // test below. For example, a context of Groups alone writes groups but skips sorted
            // columns, summaries and column filters.
            PropertyCategories categories = context.Context is PropertyCategories
                ? (PropertyCategories)context.Context
                : (PropertyCategories)(-1);

            // Each property is written only when its ShouldSerialize method allows it, so a
            // missing entry leaves the value that Reset gives in the constructor.
            if (ShouldSerializeAddButtonCaption())
                Utils.SerializeProperty(info, "AddButtonCaption", addButtonCaption);
            if (ShouldSerializeAddButtonToolTipText())
                Utils.SerializeProperty(info, "AddButtonToolTipText", addButtonToolTipText);
            if (ShouldSerializeAutoPreviewField())
                Utils.SerializeProperty(info, "AutoPreviewField", autoPreviewField);
            if (ShouldSerializeAutoPreviewEnabled())
                Utils.SerializeProperty(info, "AutoPreviewEnabled", autoPreviewEnabled);
            if (ShouldSerializeAutoPreviewMaxLines())
                Utils.SerializeProperty(info, "AutoPreviewMaxLines", autoPreviewMaxLines);
            if (ShouldSerializeCardView())
                Utils.SerializeProperty(info, "CardView", cardView);
            if (ShouldSerializeColHeaderLines())
                Utils.SerializeProperty(info, "ColHeaderLines", colHeaderLines);
            if (ShouldSerializeColHeadersVisible())
                Utils.SerializeProperty(info, "ColHeadersVisible", colHeadersVisible);
            if (ShouldSerializeExpandable())
                Utils.SerializeProperty(info, "Expandable", expandable);
            if (ShouldSerializeIndentation())
                Utils.SerializeProperty(info, "Indentation", indentation);
            if (ShouldSerializeGroupHeaderLines())
                Utils.SerializeProperty(info, "GroupHeaderLines", GroupHeaderLines);
            if (ShouldSerializeGroupHeadersVisible())
                Utils.SerializeProperty(info, "GroupHeadersVisible", groupHeadersVisible);
            if (ShouldSerializeHeaderVisible())
                Utils.SerializeProperty(info, "HeaderVisible", headerVisible);

            // Key is written on every call with no ShouldSerialize check, unlike the entries
            // around it.
            Utils.SerializeProperty(info, "Key", Key);
            // SerializeTag writes the tag under TagSerializationName, the name the constructor
            // matches to call DeserializeTag.
            SerializeTag(info);

            if (ShouldSerializeLevelCount())
                Utils.SerializeProperty(info, "LevelCount", levelCount);
            if (ShouldSerializeScrollTipField())
                Utils.SerializeProperty(info, "ScrollTipField", scrollTipField);
            if (ShouldSerializeOverride())
                Utils.SerializeProperty(info, "Override", Override);
            if (ShouldSerializeCardSettings())
                Utils.SerializeProperty(info, "CardSettings", cardSettings);
            if (ShouldSerializeAutoPreviewIndentation())
                Utils.SerializeProperty(info, "AutoPreviewIndentation", autoPreviewIndentation);

            // A linked parentBand wins and its current Index is stored; without one, a parentIndex
            // kept from an earlier load is written back unless it is -1. For example, a band
            // loaded with ParentIndex 2 but not yet linked writes 2 again.
            if (parentBand != null)
                Utils.SerializeProperty(info, "ParentIndex", parentBand.Index);
            else if (parentIndex != -1)
                Utils.SerializeProperty(info, "ParentIndex", parentIndex);

            if (ShouldSerializeColumns())
                Utils.SerializeProperty(info, "Columns", columns);
            // Groups and sorted columns are written only when their category bits are all set in
            // the context and their own ShouldSerialize check passes.
            if ((categories & PropertyCategories.Groups) == PropertyCategories.Groups && ShouldSerializeGroups())
                Utils.SerializeProperty(info, "Groups", groups);
            if ((categories & PropertyCategories.SortedColumns) == PropertyCategories.SortedColumns && ShouldSerializeSortedColumns())
                Utils.SerializeProperty(info, "SortedCols", sortedColumns);
            if (Header.ShouldSerialize())
                Utils.SerializeProperty(info, "Header", Header);
            if (ShouldSerializeHidden())
                Utils.SerializeProperty(info, "Hidden", Hidden);
            if (ShouldSerializeSummaryFooterCaption())
                Utils.SerializeProperty(info, "SummaryFooterCaption", summaryFooterCaption);
            if (ShouldSerializeSummaries() && (categories & PropertyCategories.Summaries) == PropertyCategories.Summaries)
                Utils.SerializeProperty(info, "Summaries", Summaries);
            if ((categories & PropertyCategories.ColumnFilters) == PropertyCategories.ColumnFilters && ShouldSerializeColumnFilters())
                Utils.SerializeProperty(info, "ColumnFilters", ColumnFilters);
            if (ShouldSerializeMinRows())
                Utils.SerializeProperty(info, "MinRows", MinRows);
            if (ShouldSerializeMaxRows())
                Utils.SerializeProperty(info, "MaxRows", MaxRows);
            // The constraint flags have no ShouldSerialize method; they are written whenever any
            // flag is set.
            if (XsdSuppliedConstraints != 0)
                Utils.SerializeProperty(info, "XsdSuppliedConstraints", XsdSuppliedConstraints);
            if (ShouldSerializeRowLayoutLabelPosition())
                Utils.SerializeProperty(info, "RowLayoutLabelPosition", RowLayoutLabelPosition);
            if (ShouldSerializeRowLayoutLabelStyle())
                Utils.SerializeProperty(info, "RowLayoutLabelStyle", this.RowLayoutLabelStyle);
            if (ShouldSerializeRowLayouts())
                Utils.SerializeProperty(info, "RowLayouts", rowLayouts);
            if (ShouldSerializeIndentationGroupByRow())
                Utils.SerializeProperty(info, "IndentationGroupByRow", IndentationGroupByRow);
            if (ShouldSerializeIndentationGroupByRowExpansionIndicator())
                Utils.SerializeProperty(info, "IndentationGroupByRowExpansionIndicator", IndentationGroupByRowExpansionIndicator);
            if (ShouldSerializeExcludeFromColumnChooser())
                Utils.SerializeProperty(info, "ExcludeFromColumnChooser", excludeFromColumnChooser);
            if (ShouldSerializeSpecialRowPromptField())
                Utils.SerializeProperty(info, "SpecialRowPromptField", specialRowPromptField);
            if (ShouldSerializeRowEditTemplate())
            {
                // With a template object present its Name is stored; otherwise the name kept from
                // a previous load is written, so the name survives a save made before the template
                // object is set.
                string templateName = rowEditTemplate == null ? rowEditTemplateControlName : rowEditTemplate.Name;
                Utils.SerializeProperty(info, "RowEditTemplateControlName", templateName);
            }
            if (ShouldSerializeVisiblePosition())
                Utils.SerializeProperty(info, "VisiblePosition", VisiblePosition);
            if (ShouldSerializeRowLayoutStyle())
                Utils.SerializeProperty(info, "RowLayoutStyle", this.RowLayoutStyle);
        }

        /// <summary>
        /// Rebuilds a band from the entries GetObjectData wrote, reading the same
        /// PropertyCategories from the context.
        /// </summary>
        protected UltraGridBand(SerializationInfo info, StreamingContext context)
        {
            PropertyCategories categories = context.Context is PropertyCategories
                ? (PropertyCategories)context.Context
                : (PropertyCategories)(-1);

            // Reset runs first so every field whose entry is absent keeps its default. The layout
            // and both parent links are not in the stream and stay null until InitLayout and later
            // linking supply them.
            Reset();
            layout = null;
            parentBand = null;
            parentColumn = null;

            // Entries are matched by name, so their order in info does not matter and names with
            // no case here are ignored.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "AddButtonCaption":
                        addButtonCaption = (string)Utils.DeserializeProperty(entry, typeof(string), addButtonCaption);
                        break;
                    case "AddButtonToolTipText":
                        addButtonToolTipText = (string)Utils.DeserializeProperty(entry, typeof(string), addButtonToolTipText);
                        break;
                    case "AutoPreviewField":
                        autoPreviewField = (string)Utils.DeserializeProperty(entry, typeof(string), autoPreviewField);
                        break;
                    case "AutoPreviewEnabled":
                        autoPreviewEnabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), autoPreviewEnabled);
                        break;
                    case "AutoPreviewIndentation":
                        autoPreviewIndentation = (int)Utils.DeserializeProperty(entry, typeof(int), autoPreviewIndentation);
                        break;
                    case "AutoPreviewMaxLines":
                        autoPreviewMaxLines = (int)Utils.DeserializeProperty(entry, typeof(int), autoPreviewMaxLines);
                        break;
                    case "CardView":
                        cardView = (bool)Utils.DeserializeProperty(entry, typeof(bool), cardView);
                        break;
                    case "ColHeaderLines":
                        colHeaderLines = (int)Utils.DeserializeProperty(entry, typeof(int), colHeaderLines);
                        break;
                    case "ColHeadersVisible":
                        colHeadersVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), colHeadersVisible);
                        break;
                    case "Expandable":
                        expandable = (bool)Utils.DeserializeProperty(entry, typeof(bool), expandable);
                        break;
                    case "Indentation":
                        indentation = (int)Utils.DeserializeProperty(entry, typeof(int), indentation);
                        break;
                    case "GroupHeaderLines":
                        GroupHeaderLines = (int)Utils.DeserializeProperty(entry, typeof(int), GroupHeaderLines);
                        break;
                    case "GroupHeadersVisible":
                        groupHeadersVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), groupHeadersVisible);
                        break;
                    case "HeaderVisible":
                        headerVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), headerVisible);
                        break;
                    case "Key":
                        // Key goes through the property setter rather than a field, as does
                        // GroupHeaderLines above.
                        Key = (string)Utils.DeserializeProperty(entry, typeof(string), Key);
                        break;
                    case TagSerializationName:
                        DeserializeTag(entry);
                        break;
                    case "LevelCount":
                        levelCount = (int)Utils.DeserializeProperty(entry, typeof(int), levelCount);
                        break;
                    case "ScrollTipField":
                        scrollTipField = (string)Utils.DeserializeProperty(entry, typeof(string), scrollTipField);
                        break;
                    case "Override":
                        // Object-valued entries such as Override, CardSettings, Columns and Header
                        // fall back to null rather than to the current field.
                        overrideObj = (UltraGridOverride)Utils.DeserializeProperty(entry, typeof(UltraGridOverride), null);
                        break;
                    case "CardSettings":
                        cardSettings = (UltraGridCardSettings)Utils.DeserializeProperty(entry, typeof(UltraGridCardSettings), null);
                        break;
                    case "ParentIndex":
                        // The index is only stored here; it is kept as a number because the parent
                        // band object is not available during deserialization.
                        parentIndex = (int)Utils.DeserializeProperty(entry, typeof(int), parentIndex);
                        break;
                    case "Columns":
                        columns = (ColumnsCollection)Utils.DeserializeProperty(entry, typeof(ColumnsCollection), null);
                        break;
                    case "Groups":
                        // On reading, the category test needs only some bit of the flag set (!=
                        // 0), whereas writing needs all its bits. Summaries and ColumnFilters
                        // below are read whatever the categories say.
                        if ((categories & PropertyCategories.Groups) != 0)
                            groups = (GroupsCollection)Utils.DeserializeProperty(entry, typeof(GroupsCollection), null);
                        break;
                    case "SortedCols":
                        if ((categories & PropertyCategories.SortedColumns) != 0)
                            sortedColumns = (SortedColumnsCollection)Utils.DeserializeProperty(entry, typeof(SortedColumnsCollection), null);
                        break;
                    case "Header":
                        header = (BandHeader)Utils.DeserializeProperty(entry, typeof(BandHeader), null);
                        break;
                    case "Hidden":
                        hidden = (bool)Utils.DeserializeProperty(entry, typeof(bool), hidden);
                        break;
                    case "SummaryFooterCaption":
                        summaryFooterCaption = (string)Utils.DeserializeProperty(entry, typeof(string), summaryFooterCaption);
                        break;
                    case "Summaries":
                        summaries = (SummarySettingsCollection)Utils.DeserializeProperty(entry, typeof(SummarySettingsCollection), null);
                        break;
                    case "ColumnFilters":
                        columnFilters = (ColumnFiltersCollection)Utils.DeserializeProperty(entry, typeof(ColumnFiltersCollection), null);
                        break;
                    // GetObjectData never writes UseRowLayout; true maps to ColumnLayout and false
                    // to None. If a stream holds both this and RowLayoutStyle, the entry
                    // enumerated later decides rowLayoutStyle.
                    case "UseRowLayout":
                        bool useRowLayout = (bool)Utils.DeserializeProperty(entry, typeof(bool), false);
                        rowLayoutStyle = useRowLayout ? RowLayoutStyle.ColumnLayout : RowLayoutStyle.None;
                        break;
                    case "MinRows":
                        // MinRows and MaxRows fall back to the fixed values 0 and int.MaxValue
                        // rather than to the current fields.
                        minRows = (int)Utils.DeserializeProperty(entry, typeof(int), 0);
                        break;
                    case "MaxRows":
                        maxRows = (int)Utils.DeserializeProperty(entry, typeof(int), int.MaxValue);
                        break;
                    case "XsdSuppliedConstraints":
                        xsdSuppliedConstraints = (XsdConstraintFlags)Utils.DeserializeProperty(entry, typeof(XsdConstraintFlags), xsdSuppliedConstraints);
                        break;
                    case "RowLayouts":
                        rowLayouts = (RowLayoutsCollection)Utils.DeserializeProperty(entry, typeof(RowLayoutsCollection), null);
                        break;
                    case "RowLayoutLabelPosition":
                        rowLayoutLabelPosition = (LabelPosition)Utils.DeserializeProperty(entry, typeof(LabelPosition), rowLayoutLabelPosition);
                        break;
                    case "RowLayoutLabelStyle":
                        rowLayoutLabelStyle = (RowLayoutLabelStyle)Utils.DeserializeProperty(entry, typeof(RowLayoutLabelStyle), rowLayoutLabelStyle);
                        break;
                    case "SpecialRowPromptField":
                        specialRowPromptField = (string)Utils.DeserializeProperty(entry, typeof(string), specialRowPromptField);
                        break;
                    case "IndentationGroupByRow":
                        indentationGroupByRow = (int)Utils.DeserializeProperty(entry, typeof(int), indentationGroupByRow);
                        break;
                    case "IndentationGroupByRowExpansionIndicator":
                        indentationGroupByRowExpansionIndicator = (int)Utils.DeserializeProperty(entry, typeof(int), indentationGroupByRowExpansionIndicator);
                        break;
                    case "ExcludeFromColumnChooser":
                        excludeFromColumnChooser = (ExcludeFromColumnChooser)Utils.DeserializeProperty(entry, typeof(ExcludeFromColumnChooser), excludeFromColumnChooser);
                        break;
                    case "RowEditTemplateControlName":
                        rowEditTemplateControlName = (string)Utils.DeserializeProperty(entry, typeof(string), rowEditTemplateControlName);
                        break;
                    case "VisiblePosition":
                        visiblePosition = (int)Utils.DeserializeProperty(entry, typeof(int), visiblePosition);
                        break;
                    case "RowLayoutStyle":
                        // RowLayoutStyle falls back to None rather than the current field, so a
                        // value set earlier by UseRowLayout is not kept as the fallback.
                        rowLayoutStyle = (RowLayoutStyle)Utils.DeserializeProperty(entry, typeof(RowLayoutStyle), RowLayoutStyle.None);
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the sorted-column list from the columns' SortIndex values. It does so only when
        /// the indices are exactly 0 to n-1 with no gaps or repeats; otherwise it returns and
        /// leaves sortedColumns as it was. For example, indices 2, 0, 1 give the columns in order
        /// 0, 1, 2.
        /// </summary>
        private void InitSortedColumnsOnDeserialization()
        {
            int sortedCount = 0;
            int maxSortIndex = 0;

            if (columns != null)
            {
                foreach (UltraGridColumn column in columns)
                {
                    if (column.SortIndex >= 0)
                    {
                        sortedCount++;
                        maxSortIndex = Math.Max(maxSortIndex, column.SortIndex);
                    }
                }
            }

            // No column has a SortIndex of zero or more, so there is nothing to rebuild.
            if (sortedCount < 1)
                return;
            // A gap makes the largest index differ from count minus one. For example, indices 0
            // and 2 give count 2 and max 2, and the method returns. Indices 0, 1, 1 give count 3
            // and max 1, and it also returns here.
            if (maxSortIndex != sortedCount - 1)
                return;

            // Because max equals count minus one and every index is at least zero, each SortIndex
            // fits in this array.
            UltraGridColumn[] sorted = new UltraGridColumn[sortedCount];
            foreach (UltraGridColumn column in columns)
            {
                if (column.SortIndex >= 0)
                {
                    // A repeat can still pass the check above. For example, 0, 0, 2 gives count 3
                    // and max 2. The second 0 finds its slot filled, and the method returns
                    // without changing sortedColumns.
                    if (sorted[column.SortIndex] != null)
                        return;
                    sorted[column.SortIndex] = column;
                }
            }

            // The stream may lack SortedCols, or it may have been skipped by category, so the
            // collection is created here before it is filled.
            if (sortedColumns == null)
                sortedColumns = new SortedColumnsCollection(this);
            sortedColumns.InitDuringDeserialization(sorted);
        }

        /// <summary>
        /// Hands the layout and this band to child objects. With calledFromEndInit true it also
        /// rebuilds sorted columns and binds the row edit template, then returns. With it false it
        /// instead initialises sorted columns, override, header, card settings and summaries.
        /// </summary>
        internal void InitLayout(UltraGridLayout layout, bool calledFromEndInit)
        {
            // The layout is stored first so the band already refers to it when the child
            // collections are initialised below.
            this.layout = layout;
            if (columns != null)
                columns.InitBand(this, calledFromEndInit);
            if (groups != null)
                groups.InitBand(this, calledFromEndInit);
            // Row layout column info is set up in both modes, after columns and groups have their
            // band.
            this.InitRowLayoutColumnInfo();

            if (calledFromEndInit)
            {
                // This runs after columns.InitBand, so it reads SortIndex on columns that are
                // already tied to this band.
                InitSortedColumnsOnDeserialization();
                if (rowEditTemplate != null)
                    rowEditTemplate.SetGrid(this, layout.Grid as UltraGrid);
                // The early return skips the override, header, card settings and summaries setup
                // below in the EndInit path.
                return;
            }

            if (sortedColumns != null)
                sortedColumns.InitBand(this);
            if (overrideObj != null)
                overrideObj.InitLayout(this.layout);
            if (header != null)
                header.InitBand(this);
            if (cardSettings != null)
                cardSettings.InitBand(this);
            // Summaries are notified through OnDeserializationComplete rather than an InitBand
            // call like the other children.
            if (summaries != null)
                summaries.OnDeserializationComplete(this);
        }
    }
}
