using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Change Value
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotEditValue represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotEditValue complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotEditValue
    {
        /// <summary>
        /// These values have no Read or Write here and are filled and written by other code.
        /// </summary>
        private ST_PivotEditValueType valueTypeField;
        private string valueField;

        /// <summary>
        /// Gets or sets the value of ValueType.
        /// </summary>
        public ST_PivotEditValueType ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
