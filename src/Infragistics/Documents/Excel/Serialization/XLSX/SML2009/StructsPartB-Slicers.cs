namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    
    
    #region CT_OlapSlicerCacheSelection
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheSelection&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheSelection
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItemParent> pField = null;
        private string nField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheSelection"/> class.
        /// </summary>
        public CT_OlapSlicerCacheSelection()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheItemParent"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItemParent> P
        {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_n value.
        /// </summary>
        /// <value><para>Specification: 3.18.94 (a) @n By the Level at the level of the selected item (string)</para></value>
        public string N
        {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string n)
        {
            // N stays null when the attribute is absent, and other attributes are ignored. With a
            // duplicate attribute, the last occurrence wins.
            n = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                // Names are compared in their strict-namespace form, so files using either
                // transitional or strict namespaces map to the same case labels.
                switch (strictTagName)
                {
                    case "n":
                        n = attrib.Value;
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string n)
        {
            // Only the start tag and attribute are written. The caller writes the P children and
            // closes the element.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // Null omits the attribute, but an empty string is still written as n="".
            if (n != null)
            {
                tagName = "n";
                value = n;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheSelection
    
    #region CT_OlapSlicerCacheItemParent
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheItemParent&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheItemParent
    {
        private string nField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheItemParent"/> class.
        /// </summary>
        public CT_OlapSlicerCacheItemParent()
        {
        }
        
        /// <summary>
        /// Gets or sets the Att_n value.
        /// </summary>
        /// <value><para>Specification: 3.18.115 (a) @n Level Name (string)</para></value>
        public string N
        {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string n)
        {
            // N stays null when the attribute is absent, and other attributes are ignored.
            n = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "n":
                        n = attrib.Value;
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string n)
        {
            // Only the start tag is written here, and the caller closes it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // Null omits the attribute, but an empty string is still written as n="".
            if (n != null)
            {
                tagName = "n";
                value = n;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheItemParent
    
    #region CT_OlapSlicerCacheSelections
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheSelections&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheSelections
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheSelection> selectionField = null;
        private System.Nullable<uint> countField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheSelections"/> class.
        /// </summary>
        public CT_OlapSlicerCacheSelections()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheSelection"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheSelection> Selection
        {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_count value.
        /// </summary>
        /// <value><para>Specification: 3.18.94 (b) @count The count of the selected items (unsignedInt)</para></value>
        public System.Nullable<uint> Count
        {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.Nullable<uint> count)
        {
            // Count stays null when the attribute is absent, so "absent" and "0" remain distinct.
            count = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "count":
                        // Throws on negative, non-numeric or out-of-range text. With a duplicate
                        // attribute, the last occurrence wins.
                        count = uint.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Nullable<uint> count= default(System.Nullable<uint>))
        {
            // The element stays open so the caller can write the Selection children before ending
            // it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // A null count omits the attribute; a count of 0 is written as "0".
            if (count.HasValue)
            {
                tagName = "count";
                value = count.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheSelections
    
    #region CT_OlapSlicerCacheItem
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheItem&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheItem
    {
    	// default value for 'nd'
    	internal const bool DefaultNd = false;
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItemParent> pField = null;
        private string nField = null;
        private string cField = null;
        private System.Nullable<bool> ndField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheItem"/> class.
        /// </summary>
        public CT_OlapSlicerCacheItem()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheItemParent"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItemParent> P
        {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_n value.
        /// </summary>
        /// <value><para>Specification: 3.18.113 (a) @n Member Key (valid for unique name) (string)</para></value>
        public string N
        {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_c value.
        /// </summary>
        /// <value><para>Specification: 3.18.113 (b) @c Member Caption (string)</para></value>
        public string C
        {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_nd value.
        /// </summary>
        /// <value><para>Specification: 3.18.113 (c) @nd Member has no data (boolean)</para></value>
        /// <remarks><para>Default: false</para></remarks>
        public System.Nullable<bool> Nd
        {
            get {
                return this.ndField;
            }
            set {
                this.ndField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        /// <param name="c">The value of the 'c' attribute.</param>
        /// <param name="nd">The value of the 'nd' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string n, out string c, out System.Nullable<bool> nd)
        {
            // All outputs start null so that any attribute missing from the element comes back
            // null; unrecognised attributes are skipped.
            n = null;
            c = null;
            // Nd stays null when the attribute is absent. Consumers that need a bool must apply
            // DefaultNd, false, themselves.
            nd = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "n":
                        n = attrib.Value;
                        break;
                        
                    case "c":
                        c = attrib.Value;
                        break;
                        
                    case "nd":
                        // Parsing goes through ST_OnOff, so the accepted boolean spellings are
                        // whatever that type allows, not only bool.Parse forms.
                        nd = ST_OnOff.ParseBool(attrib.Value);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="c">The value of the 'c' attribute.</param>
        /// <param name="nd">The value of the 'nd' attribute.</param>
        /// <param name="n">The value of the 'n' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string c, System.Nullable<bool> nd, string n)
        {
            // Attributes are written in the order c, nd, n, which differs from the parameter order
            // in Read. XML attribute order carries no meaning, so readers must not depend on it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // Null omits the attribute, but an empty string is still written as c="".
            if (c != null)
            {
                tagName = "c";
                value = c;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }

            // When Nd is null the attribute is omitted; a reader then gets null again, so null
            // round-trips, while false is written out explicitly.
            if (nd.HasValue)
            {
                tagName = "nd";
                value = ST_OnOff.ToString(nd.Value);

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }

            if (n != null)
            {
                tagName = "n";
                value = n;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheItem
    
    #region CT_OlapSlicerCacheRange
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheRange&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheRange
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItem> iField = null;
        private uint startItemField;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheRange"/> class.
        /// </summary>
        public CT_OlapSlicerCacheRange()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheItem"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheItem> I
        {
            get {
                return this.iField;
            }
            set {
                this.iField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_startItem value.
        /// </summary>
        /// <value><para>Specification: 3.18.102 (a) @startItem Index to the first member item (unsignedInt)</para></value>
        public uint StartItem
        {
            get {
                return this.startItemField;
            }
            set {
                this.startItemField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="startItem">The value of the 'startItem' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out uint startItem)
        {
            // StartItem is not nullable, so a missing attribute reads as index 0, the same as an
            // explicit first item.
            startItem = 0;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "startItem":
                        // This throws FormatException or OverflowException on negative,
                        // non-numeric or out-of-range text instead of skipping the attribute.
                        startItem = uint.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="startItem">The value of the 'startItem' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, uint startItem)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // This is always written, even when 0, so every range element carries startItem.
            tagName = "startItem";
            value = startItem.ToString(System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(tagName, value);
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheRange
    
    #region CT_OlapSlicerCacheLevelData
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheLevelData&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheLevelData
    {
    	// default value for 'crossFilter'
    	internal const ST_SlicerCacheCrossFilter DefaultCrossFilter = (ST_SlicerCacheCrossFilter.showItemsWithDataAtTop);
    	// default value for 'sortOrder'
    	internal const ST_OlapSlicerCacheSortOrder DefaultSortOrder = (ST_OlapSlicerCacheSortOrder.natural);
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheRange> rangesField = null;
        private string uniqueNameField = null;
        private string sourceCaptionField = null;
        private uint countField;
        private System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrderField = null;
        private System.Nullable<ST_SlicerCacheCrossFilter> crossFilterField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheLevelData"/> class.
        /// </summary>
        public CT_OlapSlicerCacheLevelData()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheRange"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheRange> Ranges
        {
            get {
                return this.rangesField;
            }
            set {
                this.rangesField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_uniqueName value.
        /// </summary>
        /// <value><para>Specification: 3.18.114 (a) @uniqueName Level Name (string)</para></value>
        public string UniqueName
        {
            get {
                return this.uniqueNameField;
            }
            set {
                this.uniqueNameField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_sourceCaption value.
        /// </summary>
        /// <value><para>Specification: 3.18.114 (b) @sourceCaption Level Caption (string)</para></value>
        public string SourceCaption
        {
            get {
                return this.sourceCaptionField;
            }
            set {
                this.sourceCaptionField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_count value.
        /// </summary>
        /// <value><para>Specification: 3.18.114 (c) @count Cached Item Count (int)</para></value>
        public uint Count
        {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_sortOrder value.
        /// </summary>
        /// <value><para>Specification: 3.18.114 (d) @sortOrder Sorting Direction (ST_OlapSlicerCacheSortOrder)</para>
        /// <para>The default value is natural</para></value>
        /// <remarks><para>Default: natural</para></remarks>
        public System.Nullable<ST_OlapSlicerCacheSortOrder> SortOrder
        {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_crossFilter value.
        /// </summary>
        /// <value><para>Specification: 3.18.114 (e) @crossFilter Cross Filter (ST_SlicerCacheCrossFilter)</para>
        /// <para>The default value is showItemsWithDataAtTop</para></value>
        /// <remarks><para>Default: showItemsWithDataAtTop</para></remarks>
        public System.Nullable<ST_SlicerCacheCrossFilter> CrossFilter
        {
            get {
                return this.crossFilterField;
            }
            set {
                this.crossFilterField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="uniqueName">The value of the 'uniqueName' attribute.</param>
        /// <param name="sourceCaption">The value of the 'sourceCaption' attribute.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        /// <param name="sortOrder">The value of the 'sortOrder' attribute.</param>
        /// <param name="crossFilter">The value of the 'crossFilter' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string uniqueName, out string sourceCaption, out uint count, out System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrder, out System.Nullable<ST_SlicerCacheCrossFilter> crossFilter)
        {
            // The string and enum outputs start null for missing attributes; count starts at 0
            // because it is not nullable.
            uniqueName = null;
            sourceCaption = null;
            // Count is not nullable, so a missing attribute reads as 0, the same as an explicit
            // "0".
            count = 0;
            sortOrder = null;
            crossFilter = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "uniqueName":
                        uniqueName = attrib.Value;
                        break;
                        
                    case "sourceCaption":
                        sourceCaption = attrib.Value;
                        break;
                        
                    case "count":
                        // uint.Parse with the invariant culture throws FormatException on text
                        // such as "-1" or "abc", and OverflowException on values above 4294967295,
                        // so one malformed count aborts the read.
                        count = uint.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
                    // An unrecognised token falls back to DefaultSortOrder, natural, rather than
                    // throwing, so a bad value cannot be told apart from natural after reading.
                    case "sortOrder":
    					//Parse out the value in the string according to the parameter specifications.
                        sortOrder = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OlapSlicerCacheSortOrder>(attrib.Value, (CT_OlapSlicerCacheLevelData.DefaultSortOrder));
                        break;
                        
                    // An unrecognised token falls back to ST_SlicerCacheCrossFilter.none, not to
                    // DefaultCrossFilter. A caller that sees none cannot tell whether the file
                    // said none or held an unknown value.
                    case "crossFilter":
    					//Parse out the value in the string according to the parameter specifications.
                        crossFilter = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerCacheCrossFilter>(attrib.Value, ST_SlicerCacheCrossFilter.none);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="crossFilter">The value of the 'crossFilter' attribute.</param>
        /// <param name="sortOrder">The value of the 'sortOrder' attribute.</param>
        /// <param name="sourceCaption">The value of the 'sourceCaption' attribute.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        /// <param name="uniqueName">The value of the 'uniqueName' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Nullable<ST_SlicerCacheCrossFilter> crossFilter, System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrder, string sourceCaption, uint count, string uniqueName)
        {
            // The element is left open so the caller can add Ranges and extLst children and then
            // end it. Attributes must all be written before any child content.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // A null enum means the attribute is omitted, so the reader falls back to the default.
            // A null CrossFilter therefore reads back as null, not as showItemsWithDataAtTop.
            if (crossFilter.HasValue)
            {
                tagName = "crossFilter";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SlicerCacheCrossFilter>(crossFilter.Value);

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }

            if (sortOrder.HasValue)
            {
                tagName = "sortOrder";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OlapSlicerCacheSortOrder>(sortOrder.Value);

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }

            // Null omits the attribute, but an empty string is still written.
            if (sourceCaption != null)
            {
                tagName = "sourceCaption";
                value = sourceCaption;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }

            // Count is always written, even when 0, because the type gives no way to tell "unset"
            // from zero.
            tagName = "count";
            value = count.ToString(System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(tagName, value);

            // Null omits the attribute, but an empty string is still written.
            if (uniqueName != null)
            {
                tagName = "uniqueName";
                value = uniqueName;

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheLevelData
    
    #region CT_OlapSlicerCacheLevelsData
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheLevelsData&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheLevelsData
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheLevelData> levelField = null;
        private System.Nullable<uint> countField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheLevelsData"/> class.
        /// </summary>
        public CT_OlapSlicerCacheLevelsData()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheLevelData"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheLevelData> Level
        {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_count value.
        /// </summary>
        /// <value><para>Specification: 3.18.117 (a) @count Count of Levels cached (int)</para></value>
        public System.Nullable<uint> Count
        {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.Nullable<uint> count)
        {
            // Count stays null when the attribute is absent, so "absent" and "0" remain distinct.
            count = null;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "count":
                        // Throws on negative, non-numeric or out-of-range text. This count is not
                        // checked against the number of Level children.
                        count = uint.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="count">The value of the 'count' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Nullable<uint> count= default(System.Nullable<uint>))
        {
            // The element stays open so the caller can write the Level children before ending it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // A null count omits the attribute; a count of 0 is written as "0".
            if (count.HasValue)
            {
                tagName = "count";
                value = count.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(tagName, value);
            }
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheLevelsData
    
    #region CT_OlapSlicerCache
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCache&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCache
    {
        private Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheLevelsData levelsField = null;
        private Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheSelections selectionsField = null;
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_ExtensionList extLstField = null;
        private uint pivotCacheIdField;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCache"/> class.
        /// </summary>
        public CT_OlapSlicerCache()
        {
        }
        
        /// <summary>
        /// Gets or sets the <see cref="CT_OlapSlicerCacheLevelsData"/> for this instance.
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheLevelsData Levels
        {
            get {
                return this.levelsField;
            }
            set {
                this.levelsField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="CT_OlapSlicerCacheSelections"/> for this instance.
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheSelections Selections
        {
            get {
                return this.selectionsField;
            }
            set {
                this.selectionsField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="CT_ExtensionList"/> for this instance.
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.CT_ExtensionList ExtLst
        {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Att_pivotCacheId value.
        /// </summary>
        /// <value><para>Specification: 3.18.113 (a) @pivotCacheId Pivot Cache Id (int)</para></value>
        public uint PivotCacheId
        {
            get {
                return this.pivotCacheIdField;
            }
            set {
                this.pivotCacheIdField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        /// <param name="pivotCacheId">The value of the 'pivotCacheId' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out uint pivotCacheId)
        {
            // A missing pivotCacheId reads as 0, the same as an explicit 0.
            pivotCacheId = 0;
        
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attribName = attrib.AttributeName;

                string strictTagName = attribName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictTagName)
                {
                    case "pivotCacheId":
                        // Throws on negative, non-numeric or out-of-range text instead of skipping
                        // the attribute.
                        pivotCacheId = uint.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
                }
            }
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        /// <param name="pivotCacheId">The value of the 'pivotCacheId' attribute.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, uint pivotCacheId)
        {
            // The element stays open for the Levels, Selections and extLst children, which the
            // caller writes and then ends.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
            string tagName = null;
                    
            // This is always written because the value is not nullable; 0 appears as
            // pivotCacheId="0".
            tagName = "pivotCacheId";
            value = pivotCacheId.ToString(System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(tagName, value);
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCache
    
    #region CT_SlicerCacheData
    
    /// <summary>
    /// Represents the &lt;CT_SlicerCacheData&gt; complex XML element.
    /// </summary>
    internal class CT_SlicerCacheData
    {
        private object itemField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerCacheData"/> class.
        /// </summary>
        public CT_SlicerCacheData()
        {
        }
        
        /// <summary>
        /// Gets or sets an xs:choice structure for this instance.
        /// </summary>
        public object Item
        {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    #endregion CT_SlicerCacheData
    
    #region CT_ConditionalFormattings
    
    /// <summary>
    /// Represents the &lt;CT_ConditionalFormattings&gt; complex XML element.
    /// </summary>
    internal class CT_ConditionalFormattings
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormatting> conditionalFormattingField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_ConditionalFormattings"/> class.
        /// </summary>
        public CT_ConditionalFormattings()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_ConditionalFormatting"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormatting> ConditionalFormatting
        {
            get {
                return this.conditionalFormattingField;
            }
            set {
                this.conditionalFormattingField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // This element has no attributes, so this always throws. Callers must read only its
            // child elements and never route this type through the attribute reader.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws, even for an empty collection. Callers must start the element
            // themselves and write each child through that child's own Write.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_ConditionalFormattings
    
    #region CT_SparklineGroups
    
    /// <summary>
    /// Represents the &lt;CT_SparklineGroups&gt; complex XML element.
    /// </summary>
    internal class CT_SparklineGroups
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SparklineGroup> sparklineGroupField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SparklineGroups"/> class.
        /// </summary>
        public CT_SparklineGroups()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_SparklineGroup"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SparklineGroup> SparklineGroup
        {
            get {
                return this.sparklineGroupField;
            }
            set {
                this.sparklineGroupField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the SparklineGroup children
            // carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_SparklineGroups
    
    #region CT_SlicerRefs
    
    /// <summary>
    /// Represents the &lt;CT_SlicerRefs&gt; complex XML element.
    /// </summary>
    internal class CT_SlicerRefs
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerRef> slicerField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerRefs"/> class.
        /// </summary>
        public CT_SlicerRefs()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_SlicerRef"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerRef> Slicer
        {
            get {
                return this.slicerField;
            }
            set {
                this.slicerField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Slicer children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_SlicerRefs
    
    #region CT_ProtectedRanges_SML2009
    
    /// <summary>
    /// Represents the &lt;CT_ProtectedRanges_SML2009&gt; complex XML element.
    /// </summary>
    internal class CT_ProtectedRanges_SML2009
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ProtectedRange> protectedRangeField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_ProtectedRanges_SML2009"/> class.
        /// </summary>
        public CT_ProtectedRanges_SML2009()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_ProtectedRange"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ProtectedRange> ProtectedRange
        {
            get {
                return this.protectedRangeField;
            }
            set {
                this.protectedRangeField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the ProtectedRange children
            // carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_ProtectedRanges_SML2009
    
    #region CT_SlicerCaches
    
    /// <summary>
    /// Represents the &lt;CT_SlicerCaches&gt; complex XML element.
    /// </summary>
    internal class CT_SlicerCaches
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerCache> slicerCacheField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerCaches"/> class.
        /// </summary>
        public CT_SlicerCaches()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_SlicerCache"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerCache> SlicerCache
        {
            get {
                return this.slicerCacheField;
            }
            set {
                this.slicerCacheField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the SlicerCache children carry
            // data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_SlicerCaches
    
    #region CT_Slicers
    
    /// <summary>
    /// Represents the &lt;CT_Slicers&gt; complex XML element.
    /// </summary>
    internal class CT_Slicers
    {
        private System.Collections.Generic.List<Infragistics.Documents.OfficeOpenXml.Core.CT_Slicer> slicerField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Slicers"/> class.
        /// </summary>
        public CT_Slicers()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="Infragistics.Documents.OfficeOpenXml.Core.CT_Slicer"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.OfficeOpenXml.Core.CT_Slicer> Slicer
        {
            get {
                return this.slicerField;
            }
            set {
                this.slicerField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Slicer children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_Slicers
    
    #region CT_SlicerCachePivotTables
    
    /// <summary>
    /// Represents the &lt;CT_SlicerCachePivotTables&gt; complex XML element.
    /// </summary>
    internal class CT_SlicerCachePivotTables
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerCachePivotTable> pivotTableField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerCachePivotTables"/> class.
        /// </summary>
        public CT_SlicerCachePivotTables()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_SlicerCachePivotTable"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_SlicerCachePivotTable> PivotTable
        {
            get {
                return this.pivotTableField;
            }
            set {
                this.pivotTableField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the PivotTable children carry
            // data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_SlicerCachePivotTables
    
    #region CT_OlapSlicerCacheRanges
    
    /// <summary>
    /// Represents the &lt;CT_OlapSlicerCacheRanges&gt; complex XML element.
    /// </summary>
    internal class CT_OlapSlicerCacheRanges
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheRange> rangeField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheRanges"/> class.
        /// </summary>
        public CT_OlapSlicerCacheRanges()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_OlapSlicerCacheRange"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_OlapSlicerCacheRange> Range
        {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Range children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_OlapSlicerCacheRanges
    
    #region CT_Sparklines
    
    /// <summary>
    /// Represents the &lt;CT_Sparklines&gt; complex XML element.
    /// </summary>
    internal class CT_Sparklines
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_Sparkline> sparklineField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Sparklines"/> class.
        /// </summary>
        public CT_Sparklines()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_Sparkline"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_Sparkline> Sparkline
        {
            get {
                return this.sparklineField;
            }
            set {
                this.sparklineField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Sparkline children carry
            // data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_Sparklines
    
    #region CT_TupleSetHeaders
    
    /// <summary>
    /// Represents the &lt;CT_TupleSetHeaders&gt; complex XML element.
    /// </summary>
    internal class CT_TupleSetHeaders
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetHeader> headerField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetHeaders"/> class.
        /// </summary>
        public CT_TupleSetHeaders()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_TupleSetHeader"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetHeader> Header
        {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Header children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_TupleSetHeaders
    
    #region CT_TupleSetRows
    
    /// <summary>
    /// Represents the &lt;CT_TupleSetRows&gt; complex XML element.
    /// </summary>
    internal class CT_TupleSetRows
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetRowItem> rowField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetRows"/> class.
        /// </summary>
        public CT_TupleSetRows()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_TupleSetRowItem"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetRowItem> Row
        {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the Row children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_TupleSetRows
    
    #region CT_TupleSetRow
    
    /// <summary>
    /// Represents the &lt;CT_TupleSetRow&gt; complex XML element.
    /// </summary>
    internal class CT_TupleSetRow
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetRowItem> rowItemField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetRow"/> class.
        /// </summary>
        public CT_TupleSetRow()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_TupleSetRowItem"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_TupleSetRowItem> RowItem
        {
            get {
                return this.rowItemField;
            }
            set {
                this.rowItemField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the RowItem children carry data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_TupleSetRow
    
    #region CT_PivotEdits
    
    /// <summary>
    /// Represents the &lt;CT_PivotEdits&gt; complex XML element.
    /// </summary>
    internal class CT_PivotEdits
    {
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_PivotEdit> pivotEditField = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_PivotEdits"/> class.
        /// </summary>
        public CT_PivotEdits()
        {
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="CT_PivotEdit"/> for this instance.
        /// </summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML2009.CT_PivotEdit> PivotEdit
        {
            get {
                return this.pivotEditField;
            }
            set {
                this.pivotEditField = value;
            }
        }
    
        #region Methods
        
        /// <summary>
        /// Reads this instance from the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to read XML data.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Always throws because there are no attributes; only the PivotEdit children carry
            // data.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        
        /// <summary>
        /// Writes the specified XML part manager.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used to write XML data.</param>
        /// <param name="elementName">The qualified name of the element being written.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName)
        {
            // Always throws. The wrapper's start and end tags must be written by the caller.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion Methods
    }
    #endregion CT_PivotEdits
}
