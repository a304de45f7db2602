/*
 * Keeps the repeated entityType values of a geographic child-types element in a list of
 * ST_EntityType. SetProperty appends each value read. The auto-property starts as null, so a list
 * must be assigned before any value is added.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_GeoChildTypes">
    internal class CT_GeoChildTypes : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <element name="entityType" type="ST_EntityType" minOccurs="0" maxOccurs="unbounded">
        public CT_GeoChildTypes()
        {
        }
        public List<ST_EntityType> EntityType { get; set; }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EntityType:
                    // This explicit cast throws InvalidCastException for a value that does not
                    // convert, instead of producing null the way an as cast would.
                    this.EntityType.Add((ST_EntityType)value);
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
