/*
 * Models a custom-filters element of an autofilter: a list of SML.CT_CustomFilter children plus an
 * optional and flag. Read takes only the and attribute from the reader's current element. Write
 * starts an element with the given name and adds and when it has a value. On both sides, null
 * means the attribute is absent. The filter list is plain storage that neither static method reads
 * or writes.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;

    /// <summary>
    /// Specifies the set of custom filters to be used as part of this autofilter.
    /// </summary>
    internal class CT_CustomFilters_SML2009
    {
        /// <summary>
        /// Value false for the and attribute when it is absent. Read and Write below do not
        /// substitute it; they keep an absent attribute as null.
        /// </summary>
        internal const bool DefaultAnd = false;

        private List<SML.CT_CustomFilter> customFilterField;
        private bool? andField;
        
        public List<SML.CT_CustomFilter> CustomFilter
        {
            get
            {
                return this.customFilterField;
            }
            set
            {
                this.customFilterField = value;
            }
        }

        public bool? And
        {
            get
            {
                return this.andField;
            }
            set
            {
                this.andField = value;
            }
        }

        internal static void Read(XmlPartManagerBase partManager, out bool? and)
        {
            // Starts as null so a missing and attribute stays distinct from an explicit false.
            and = default(bool?);
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                // Attribute names are compared with the string GetStrictQualifiedName returns.
                // Names that match no case are skipped, and if a name came twice, the later value
                // would win.
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "and":
						and = ST_OnOff.ParseBool(attribute.Value);
						break;
                }
            }
            
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, 
			bool? and = default(bool?)
            )
        {
            // Attributes are written after the start tag, so this call must come first.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string tmpValue = null;
            string tmpName = null;
            // With and = true, the attribute text comes from ST_OnOff.ToString(true). With null,
            // nothing is written, and false is still written.
            if (and.HasValue)
            {
				tmpName = "and";
				tmpValue = ST_OnOff.ToString((bool)and);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
		}
	}
}
