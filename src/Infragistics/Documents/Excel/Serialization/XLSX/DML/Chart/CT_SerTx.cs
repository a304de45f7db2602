using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

/// <summary>
/// CT_SerTx
///<para />(Series Text)
///</summary>
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_SerTx
    // Series Text
    internal class CT_SerTx : ISupportSetProperty
    {

        /// <summary>
        /// Item is separate from StrRef and V. SetProperty never assigns it.
        /// </summary>
        private System.Object itemField;

        
        /// <summary>
        /// Actual Category Text
        ///<para />(Actual Category Text)
        ///</summary>
        public System.Object Item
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
        
        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            System.Type t = this.GetType();
            if (null == t) 
                return base.ToString();
            
            return t.Name;
		}
        
        /// <summary>
        /// StrRef
        /// </summary>
        public CT_StrRef StrRef { get; set;}

        /// <summary>
        /// V
        /// </summary>
        public string V { get; set; }

        #region ISupportSetProperty Members

        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            // Only StrRef and V are set here. Other ids are ignored, and a V value that is not a
            // string is stored as null.
            switch (propId)
            {
                case ElementPropertyIds.StrRef:
                    this.StrRef = value as CT_StrRef;
                    break;

                case ElementPropertyIds.V:
                    this.V = value as string;
                    break;
            }
        }

        #endregion
    }
}
