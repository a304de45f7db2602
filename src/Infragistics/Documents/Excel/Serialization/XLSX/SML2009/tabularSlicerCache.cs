/*
 * Models a slicer cache as three parts: a cache element that carries a pivot cache id and sort and
 * filter options, an items container with an optional count, and individual items that each have
 * an index and two optional flags. Each class pairs plain properties with static Read and Write
 * helpers. Read pulls the current element's attributes into out parameters, and Write starts an
 * element and emits its attributes. The non-nullable attributes (x on an item, pivotCacheId on the
 * cache) are always written and read back as 0 when absent. The nullable ones are written only
 * when set.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System.Globalization;

    internal class CT_TabularSlicerCacheItem
    {
        /// <summary>
        /// Read applies neither default; a missing s or nd attribute stays null.
        /// </summary>
        internal const bool DefaultNd = false;
        internal const bool DefaultS = false;
        /// <summary>
        /// This is a plain uint, not a nullable one, so an absent x cannot be represented. Write
        /// always emits it, and Read yields 0 when it is missing.
        /// </summary>
        private uint xField;
        private bool? sField;
        private bool? ndField;

        public CT_TabularSlicerCacheItem()
        {
        }

        public uint X
        {
            get { return this.xField; }
            set { this.xField = value; }
        }

        public bool? S
        {
            get { return this.sField; }
            set { this.sField = value; }
        }

        public bool? Nd
        {
            get { return this.ndField; }
            set { this.ndField = value; }
        }

        /// <summary>
        /// Every out value starts at its default, so an element with no x attribute gives x = 0,
        /// which cannot be told apart from x="0". Unknown attribute names are ignored, and a
        /// repeated name keeps its last value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint x, out bool? s, out bool? nd)
        {
            x = default(uint);
            s = default(bool?);
            nd = default(bool?);
            foreach (AttributeValue iter in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string localName;
                localName = iter.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "x":
                        // "3" yields 3, but "-1" or "4294967296" falls outside uint and throws
                        // OverflowException, which ends the read.
                        x = uint.Parse(iter.Value, CultureInfo.InvariantCulture);
                        break;
                    case "s":
                        s = ST_OnOff.ParseBool(iter.Value);
                        break;
                    case "nd":
                        nd = ST_OnOff.ParseBool(iter.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes nd and s only when they have values and always writes x, in that order. For
        /// example, nd null, s true and x 2 emit s followed by x="2". The element is left without
        /// an end call.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? nd, bool? s, uint x)
        {
            string attrValue;
            string attrName;
            partManager.XmlWriteManager.WriteStartElement(elementName, null);
            attrValue = string.Empty;
            attrName = string.Empty;
            if ((nd.HasValue == true))
            {
                attrName = "nd";
                attrValue = ST_OnOff.ToString(nd.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if ((s.HasValue == true))
            {
                attrName = "s";
                attrValue = ST_OnOff.ToString(s.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            // x has no HasValue guard because it is a plain uint, so even the default 0 is
            // emitted.
            attrName = "x";
            attrValue = x.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
    }
    
    internal class CT_TabularSlicerCacheItems
    {
        private System.Collections.Generic.List<CT_TabularSlicerCacheItem> iField;
        private uint? countField;

        public CT_TabularSlicerCacheItems()
        {
        }

        public System.Collections.Generic.List<CT_TabularSlicerCacheItem> I
        {
            get { return this.iField; }
            set { this.iField = value; }
        }

        public uint? Count
        {
            get { return this.countField; }
            set { this.countField = value; }
        }

        /// <summary>
        /// Reads only the count attribute and leaves the child items alone. count stays null when
        /// the attribute is absent, and text outside uint such as "-1" throws.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint? count)
        {
            count = default(uint?);
            foreach (AttributeValue iter in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string localName;
                localName = iter.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "count":
                        count = uint.Parse(iter.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// When count is omitted or null, only the bare start element is written.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? count = default(uint?))
        {
            string attrValue;
            string attrName;
            partManager.XmlWriteManager.WriteStartElement(elementName, null);
            attrValue = string.Empty;
            attrName = string.Empty;
            if ((count.HasValue == true))
            {
                attrName = "count";
                attrValue = count.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
    }
    
    internal class CT_TabularSlicerCache
    {
        /// <summary>
        /// Read and Write apply none of these defaults; absent attributes come back from Read as
        /// null.
        /// </summary>
        internal const ST_SlicerCacheCrossFilter DefaultCrossFilter = ST_SlicerCacheCrossFilter.showItemsWithDataAtTop;
        internal const bool DefaultShowMissing = true;
        internal const bool DefaultCustomListSort = true;
        internal const ST_TabularSlicerCacheSortOrder DefaultSortOrder = ST_TabularSlicerCacheSortOrder.ascending;
        private CT_TabularSlicerCacheItems itemsField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// Non-nullable, so Read yields 0 when the attribute is missing and Write always emits it.
        /// </summary>
        private uint pivotCacheIdField;
        private ST_TabularSlicerCacheSortOrder? sortOrderField;
        private bool? customListSortField;
        private bool? showMissingField;
        private ST_SlicerCacheCrossFilter? crossFilterField;

        public CT_TabularSlicerCache()
        {
        }

        public CT_TabularSlicerCacheItems Items
        {
            get { return this.itemsField; }
            set { this.itemsField = value; }
        }

        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

        public uint PivotCacheId
        {
            get { return this.pivotCacheIdField; }
            set { this.pivotCacheIdField = value; }
        }

        public ST_TabularSlicerCacheSortOrder? SortOrder
        {
            get { return this.sortOrderField; }
            set { this.sortOrderField = value; }
        }

        public bool? CustomListSort
        {
            get { return this.customListSortField; }
            set { this.customListSortField = value; }
        }

        public bool? ShowMissing
        {
            get { return this.showMissingField; }
            set { this.showMissingField = value; }
        }

        public ST_SlicerCacheCrossFilter? CrossFilter
        {
            get { return this.crossFilterField; }
            set { this.crossFilterField = value; }
        }

        /// <summary>
        /// Fills five out values from the current element's attributes. The two enum attributes go
        /// through ParseAttributeEnumValue, each with its own enum value as the second argument.
        /// The two flags go through ST_OnOff.ParseBool, and pivotCacheId through invariant-culture
        /// uint.Parse, which throws on text such as "abc".
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint pivotCacheId, out ST_TabularSlicerCacheSortOrder? sortOrder, out bool? customListSort, out bool? showMissing, out ST_SlicerCacheCrossFilter? crossFilter)
        {
            pivotCacheId = default(uint);
            sortOrder = default(ST_TabularSlicerCacheSortOrder?);
            customListSort = default(bool?);
            showMissing = default(bool?);
            crossFilter = default(ST_SlicerCacheCrossFilter?);
            // Attribute names not listed below are ignored, and a repeated name keeps its last
            // value.
            foreach (AttributeValue iter in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string localName;
                localName = iter.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "pivotCacheId":
                        pivotCacheId = uint.Parse(iter.Value, CultureInfo.InvariantCulture);
                        break;
                    case "sortOrder":
                        sortOrder = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TabularSlicerCacheSortOrder>(iter.Value, ST_TabularSlicerCacheSortOrder.ascending);
                        break;
                    case "customListSort":
                        customListSort = ST_OnOff.ParseBool(iter.Value);
                        break;
                    case "showMissing":
                        showMissing = ST_OnOff.ParseBool(iter.Value);
                        break;
                    case "crossFilter":
                        crossFilter = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerCacheCrossFilter>(iter.Value, ST_SlicerCacheCrossFilter.none);
                        break;
                }
            }
        }

        /// <summary>
        /// Emits the optional attributes only when set, in the order crossFilter, customListSort,
        /// showMissing, sortOrder, and then always writes pivotCacheId last. Like the other writers
        /// here, it starts the element but does not end it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_SlicerCacheCrossFilter? crossFilter, bool? customListSort, bool? showMissing, ST_TabularSlicerCacheSortOrder? sortOrder, uint pivotCacheId)
        {
            string attrValue;
            string attrName;
            partManager.XmlWriteManager.WriteStartElement(elementName, null);
            attrValue = string.Empty;
            attrName = string.Empty;
            if ((crossFilter.HasValue == true))
            {
                attrName = "crossFilter";
                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SlicerCacheCrossFilter>(crossFilter.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if ((customListSort.HasValue == true))
            {
                attrName = "customListSort";
                attrValue = ST_OnOff.ToString(customListSort.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if ((showMissing.HasValue == true))
            {
                attrName = "showMissing";
                attrValue = ST_OnOff.ToString(showMissing.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if ((sortOrder.HasValue == true))
            {
                attrName = "sortOrder";
                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TabularSlicerCacheSortOrder>(sortOrder.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            // Written unconditionally, so passing the default 0 produces pivotCacheId="0" rather
            // than leaving the attribute out.
            attrName = "pivotCacheId";
            attrValue = pivotCacheId.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
    }
}
