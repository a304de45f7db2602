/*
 * Keeps the idx values of a subtotals element as a list of unsigned integers. ReadIdx pulls one
 * value from the val attribute of the element the reader is on. The caller then hands that value
 * to SetProperty, which appends it. Unlike the other collections here, the list is created in the
 * constructor, so values can be added right away.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_Subtotals">
    internal class CT_Subtotals : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <element name="idx" type="ST_UnsignedInt" minOccurs="0" maxOccurs="unbounded">
        public CT_Subtotals()
        {
            // The list is created up front so SetProperty can add to it without a null check. The
            // private setter keeps the list from being replaced from outside.
            this.Idx = new List<uint>();
        }
        public List<uint> Idx { get; private set; }

        /// <summary>
        /// Scans the attributes of the current element and parses val with invariant culture, so
        /// val="3" gives 3. With no val attribute the result is null. If val repeats, the last one
        /// wins. A negative, non-numeric or too large value makes uint.Parse throw.
        /// </summary>
        internal static uint? ReadIdx(XmlPartManagerBase partManager)
        {
            uint? idx = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeNameInfo = attribute.AttributeName;
                string strictName = attributeNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    case "val":
                        idx = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            return idx;
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Idx:
                    // Unboxing requires a boxed uint exactly. A boxed int such as 3 throws
                    // InvalidCastException, even though the number would fit.
                    this.Idx.Add((uint)value);
                    break;
            }
        }

        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }

            return base.ToString();
        }
    }
}
