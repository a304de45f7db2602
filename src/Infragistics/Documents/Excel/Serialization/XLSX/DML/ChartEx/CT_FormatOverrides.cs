/*
 * Holds the fmtOvr children of a chart format-overrides element as a list of CT_FormatOverride
 * objects. A reader hands each parsed child to SetProperty, which appends it, so list order
 * follows document order. The list comes only from the FmtOvr setter, because the constructor
 * leaves it unset.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_FormatOverrides">
    internal class CT_FormatOverrides : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <sequence>
        // <element name="fmtOvr" type="CT_FormatOverride" maxOccurs="unbounded">
        private List<CT_FormatOverride> fmtOvrField;

        public CT_FormatOverrides()
        {
        }

        public List<CT_FormatOverride> FmtOvr
        {
            get
            {
                return this.fmtOvrField;
            }
            set
            {
                this.fmtOvrField = value;
            }
        }

        /// <summary>
        /// Only the FmtOvr id is handled, and other ids are ignored. The as cast turns a value of
        /// any other type into null, and that null is still appended.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FmtOvr:
                    this.FmtOvr.Add(value as CT_FormatOverride);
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
