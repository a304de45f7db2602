/*
 * Converts the hue and amt attributes of a tint effect element to and from nullable integers. Read
 * walks the attributes of the element the read manager is on and returns both values through out
 * parameters, leaving null any attribute that is absent. A caller then copies these into Hue and
 * Amt. Write opens the element and emits only the values that are present, formatted with the
 * invariant culture, and returns with the element still open. The properties carry no logic, and
 * the static methods take and return plain values, so the caller moves data between an instance
 * and the XML.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    
    #region [[CT_TintEffect]]
    /// <summary>
    /// Holds the hue and amount of a tint effect. Both are nullable so that absent attributes stay
    /// absent when the element is written back.
    /// </summary>
    internal class CT_TintEffect
    {
        #region [[Default Values]]
        /// <summary>
        /// These defaults are only declared here. Read returns null for a missing attribute rather
        /// than 0.
        /// </summary>
        internal const int DefaultAmt = 0;
        internal const int DefaultHue = 0;
        #endregion [[Default Values]]

        #region [[Private Fields]]
        /// <summary>
        /// Null means the attribute was absent on read and is skipped on write. A 0 is a separate
        /// value that does get written.
        /// </summary>
        private Nullable<int> hueField;
        private Nullable<int> amtField;
        #endregion [[Private Fields]]

        #region [[Constructor]]
        public CT_TintEffect()
            :
            base()
        {
        }
        #endregion [[Constructor]]

        #region [[Public Properties]]
        
        public Nullable<int> Hue
        {
            get
            {
                return this.hueField;
            }
            set
            {
                this.hueField = value;
            }
        }

        public Nullable<int> Amt
        {
            get
            {
                return this.amtField;
            }
            set
            {
                this.amtField = value;
            }
        }
        #endregion [[Public Properties]]

        #region [[Public Methods]]
        
        /// <summary>
        /// Unknown attributes are skipped, and a malformed integer throws from int.Parse.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> hue, out Nullable<int> amt)
        {
            // Both outputs start as null, so hue="0" yields 0 rather than null, and an absent
            // attribute and an explicit zero stay distinguishable.
            hue = null;
            amt = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName;
                attributeName = attribute.AttributeName;
                string qualifiedName;
                qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // Names are compared as exact strings, so any name other than exactly hue or amt
                // falls through the switch and is skipped.
                switch (qualifiedName)
                {
                    case "hue":
                        // For hue="-5" this stores -5, because no range check is applied. A second
                        // hue attribute overwrites the first.
                        hue = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "amt":
                        amt = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                }
            }
            return;
        }

        /// <summary>
        /// The parameter order is amt then hue, the reverse of Read's outputs. Named arguments
        /// avoid swapping the two values.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> amt = null, Nullable<int> hue = null)
        {
			// The element is opened here and never closed in this method, so the caller must end
			// it after writing any children.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			
			string __value;
			string __name;

            // Attributes are emitted with amt first and then hue, whatever order they had in the
            // file that was read.
            if ((amt.HasValue == true))
            {
                __name = "amt";
                __value = amt.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((hue.HasValue == true))
            {
                __name = "hue";
                __value = hue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }
        }
        #endregion [[Public Methods]]

        #region [[ToString]]
        public override string ToString()
        {
            Type objectType;
            objectType = this.GetType();
            if ((objectType != null))
            {
                return objectType.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion [[ToString]]
    }
    #endregion [[CT_TintEffect]]
}
