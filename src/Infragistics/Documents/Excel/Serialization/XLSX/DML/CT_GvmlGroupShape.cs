using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.17 CT_GvmlGroupShape (Instance of Shape Group) 
    /// This element specifies the existence of a single diagram group.
    /// </summary>
    internal partial class CT_GvmlGroupShape :
    Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_GvmlGroupShapeNonVisual nvGrpSpPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_GroupShapeProperties grpSpPrField;

        /// <summary>
        /// Starts null, not empty, so callers must null-check before enumerating. The list holds
        /// mixed child types, such as shapes and nested groups, in document order.
        /// </summary>
        private List<object> itemsField;

        private CT_OfficeArtExtensionList extLstField;

        #region Constructor

        /// <summary>
        /// Unlike the other diagram classes, this one has no SetProperty member here, so its
        /// children are assigned through the property setters.
        /// </summary>
        public CT_GvmlGroupShape()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Non Visual Diagram Group Properties
        /// This element specifies all the non-visual properties which are to be specified for a group within a diagram.
        /// These properties are to be used by the generating application to determine how certain properties are to be
        /// altered for this diagram group, and to specify metadata about this particular diagram group.
        /// </summary>
        public CT_GvmlGroupShapeNonVisual NvGrpSpPr
        {
            get { return nvGrpSpPrField; }
            set { nvGrpSpPrField = value; }
        }

        /// <summary>
        /// Diagram Group Shape Properties
        /// This element specifies the visual shape properties that can be applied to this diagram group. These properties include
        /// the transform which allow for a group transform to be specified. These properties are the same as what is found on
        /// non group shape properties.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_GroupShapeProperties GrpSpPr
        {
            get { return grpSpPrField; }
            set { grpSpPrField = value; }
        }

        /// <summary>
        /// Choice Diagram Group Contents
        /// This element specifies the inner diagram components which make up this diagram group. These shapes which include
        /// additional group shapes will be transformed by any group transform applied.
        /// </summary>
        public List<object> Items
        {
            get { return itemsField; }
            set { itemsField = value; }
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
