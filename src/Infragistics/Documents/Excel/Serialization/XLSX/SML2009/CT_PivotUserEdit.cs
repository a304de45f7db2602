using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///User Edit of Value
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotUserEdit represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotUserEdit complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotUserEdit
    {
        /// <summary>
        /// Item is typed as object, so callers must check its runtime type before use.
        /// </summary>
        private object itemField;

        /// <summary>
        /// Gets or sets the value of Item.
        /// </summary>
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
