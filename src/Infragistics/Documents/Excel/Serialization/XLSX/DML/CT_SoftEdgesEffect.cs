/*
 * Carries the single radius of a soft edges effect element as a non-nullable long and converts it
 * to and from the element's rad attribute. Read scans the current element's attributes for rad and
 * hands the value back through an out parameter. Write opens the element and always emits rad.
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
    
    #region [[CT_SoftEdgesEffect]]
    internal class CT_SoftEdgesEffect
    {
        #region [[Private Fields]]
        /// <summary>
        /// Unlike the values in the other effect classes, this one is not nullable, so a missing
        /// rad cannot be told apart from rad="0".
        /// </summary>
        private long radField;
        #endregion [[Private Fields]]

        #region [[Public Properties]]
        
        public long Rad
        {
            get
            {
                return this.radField;
            }
            set
            {
                this.radField = value;
            }
        }
        #endregion [[Public Properties]]

        #region [[Public Methods]]
        
        internal static void Read(XmlPartManagerBase partManager, out long rad)
        {
            // Starts at 0, which is the value Read returns when the element has no rad attribute.
            rad = 0;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName;
                attributeName = attribute.AttributeName;
                string qualifiedName;
                qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // Only rad is recognised; every other attribute name is skipped, and a repeated
                // rad would keep its last value.
                if ((qualifiedName == "rad"))
                {
                    // This is an invariant-culture long parse, so non-numeric text throws
                    // FormatException and a value beyond the range of long throws
                    // OverflowException.
                    rad = long.Parse(attribute.Value, CultureInfo.InvariantCulture);
                    continue;
                }
                continue;
            }
            return;
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, long rad)
        {
			// rad is written unconditionally, so Write(pm, name, 0) still produces rad="0". The
			// element is opened here and not closed in this method.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			
			string __value;
			string __name;

			__name = "rad";
			__value = rad.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(__name, __value);

        }
        #endregion [[Public Methods]]

        #region [[ToString]]
        /// <summary>
        /// Returns the runtime type name, for example "CT_SoftEdgesEffect".
        /// </summary>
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
    #endregion [[CT_SoftEdgesEffect]]
}
