namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.8 CT_GvmlTextShape (Instance of Arbitrary Text Shape) 
    /// This element specifies that a text box should be linked into diagram. This text box is a
    /// special type of shape that can have formatting applied but varies slightly from a normal
    /// shape because it can be linked to text stored in other diagram parts.
    /// </summary>
    internal partial class CT_GvmlTextShape : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_TextBody_DML txBodyField;

        /// <summary>
        /// Holds whichever choice child was read, untyped; callers have to check its runtime type.
        /// </summary>
        private object itemField;

        private CT_OfficeArtExtensionList extLstField;

        public CT_GvmlTextShape()
        {
        }

        /// <summary>
        /// Diagram Shape Text Body
        /// This element specifies the text which is displayed inside of a text body inside of this diagram shape. Text can be included
        /// in this diagram shape by using this element.
        /// </summary>
        public CT_TextBody_DML TxBody
        {
            get { return txBodyField; }
            set { txBodyField = value; }
        }

        public object Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        /// <summary>
        /// Future Feature ExtensionList
        /// This element specifies the extension list extensibility mechanism to allow for future extensions of this format without
        /// breaking compatibility.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }

        /// <summary>
        /// Returns the runtime type name for debugging.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }
}
