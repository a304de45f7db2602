/*
 * Wraps an unsigned axis id carried in a val attribute. Read parses it from the current element,
 * and Write emits a cx-prefixed element with that attribute. Save writes the struct's own Value
 * through Write. Implicit conversions let the struct and uint be used in place of each other.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <simpleType name="ST_AxisId">
    // <restriction base="xsd:string">
    internal struct ST_AxisId
    {
        public uint Value { get; set; }

        #region reading

        /// <summary>
        /// Delegates to the private overload and wraps the number. If the element has no val
        /// attribute, the id is 0.
        /// </summary>
        internal static ST_AxisId Read(XmlPartManagerBase partManager)
        {
            uint val;
            ST_AxisId.Read(partManager, out val);

            ST_AxisId result = new ST_AxisId();

            result.Value = val;

            return result;
        }

        /// <summary>
        /// Starts at 0 and then overwrites the value for each val attribute, so the last one wins.
        /// Text that is not a valid unsigned number makes uint.Parse throw.
        /// </summary>
        private static void Read(XmlPartManagerBase partManager, out uint val)
        {
            // initialize out value
            val = default(uint);

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeNameInfo = attribute.AttributeName;
                string strictName = attributeNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    case "val":
                        val = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        #endregion //reading

        #region writing

        /// <summary>
        /// Passing false for closeElement leaves the element open so the caller can add more
        /// content. The caller then has to write the matching end element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, uint value, bool closeElement = true)
        {
            partManager.XmlWriteManager.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/axisId", "cx");

            string stringValue = null;
            string attributeName = null;

            attributeName = "val";
            stringValue = value.ToString(CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);

            if (closeElement)
            {
                partManager.XmlWriteManager.WriteEndElement();
            }
        }
        #endregion

        /// <summary>
        /// Writes through Write with the default closeElement of true, so the element is complete
        /// when this returns. The id comes only from Value.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            ST_AxisId.Write(partManager, this.Value);
        }

        #region ToString

        /// <summary>
        /// Shows the instance value to assist with debugging.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion ToString

        #region casting

        /// <summary> 
        /// Implicit cast from this type to its underlying value. 
        /// </summary>
        /// <param name="instance"></param> 
        public static implicit operator uint(ST_AxisId instance)
        {
            return instance.Value;
        }

        /// <summary> 
        /// Implicit cast to allow setting values of underlying type to instances of this type without a cast. 
        /// </summary>
        /// <param name="value"></param> 
        public static implicit operator ST_AxisId(uint value)
        {
            ST_AxisId instance = new ST_AxisId();
            instance.Value = value;
            return instance;
        }
        #endregion //casting
    }
}
