/*
 * Holds a numeric series: an optional format code, a point count, a list of points and extensions.
 * A reader fills it through SetProperty, appending each point in turn. Chart code then reads it
 * through IProvideXValuesData. There, GetValues gathers the point texts through the CT_StrData
 * helper and converts each one to a double, and GetIndexAndValue splits a single point into its
 * index and raw text.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_NumData : ISupportSetProperty, IProvideXValuesData {
        public CT_NumData() {
        }

        public System.String FormatCode { get; set; }

        public CT_UnsignedInt PtCount { get; set; }

        public System.Collections.Generic.List<CT_NumVal> Pt { get; set; }

        public System.Collections.Generic.List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Pt is appended to rather than replaced, so it must already hold a list before the first
        /// point arrives; the constructor leaves it null. A value that is not a CT_NumVal is added
        /// as a null entry.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.FormatCode:
                    this.FormatCode = value as System.String;
                    break;
                case ElementPropertyIds.PtCount:
                    this.PtCount = value as CT_UnsignedInt;
                    break;
                case ElementPropertyIds.Pt:
                    this.Pt.Add(value as CT_NumVal);
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (System.Collections.Generic.List<CT_Extension>)(value as CT_ExtensionList);
                    break;
            }
        }
         
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
                #region IProvideXValuesData
                /// <summary>
                /// Expects a CT_NumVal item. The uint Idx is cast to int, and V is returned as its
                /// raw string, unconverted.
                /// </summary>
                void IProvideXValuesData.GetIndexAndValue(object item, out int index, out object value)
        {
            CT_NumVal numVal = item as CT_NumVal;
            index = (int)numVal.Idx;
            value = numVal.V;
        }

        /// <summary>
        /// Each gathered item is parsed with the invariant culture, allowing a sign, a decimal
        /// point, an exponent, surrounding whitespace and thousands separators. So "1,234.5" gives
        /// 1234.5 and "1.5E3" gives 1500. Text that fails to parse, or an item that is not a
        /// string, becomes 0. The result keeps the helper's length and order and holds boxed
        /// doubles.
        /// </summary>
        object[] IProvideXValuesData.GetValues()
        {
            object[] items = CT_StrData.GetValuesHelper( this, this.PtCount, this.Pt );
            List<object> convertedList = new List<object>(items.Length);
            foreach (object item in items)
            {                
                // Reference data hold numerical values as strings
                string strItem = item as string; 
                double result = 0;
                double.TryParse(strItem, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result); 
                convertedList.Add(result);
            }
            items = convertedList.ToArray();
            return items;
        }        
        #endregion IProvideXValuesData                
    }
}
