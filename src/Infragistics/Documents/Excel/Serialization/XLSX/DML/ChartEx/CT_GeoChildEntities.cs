/*
 * Collects zero or more geoHierarchyEntity children as CT_GeoHierarchyEntity objects in a list.
 * SetProperty appends each one as it is read, so order follows the document. The constructor
 * creates no list, so GeoHierarchyEntity must be assigned before the first SetProperty call.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_GeoChildEntities">
    internal class CT_GeoChildEntities : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <sequence>
        // <element name="geoHierarchyEntity" type="CT_GeoHierarchyEntity" minOccurs="0" maxOccurs="unbounded">
        private List<CT_GeoHierarchyEntity> geoHierarchyEntityField;

        public CT_GeoChildEntities()
        {
        }

        public List<CT_GeoHierarchyEntity> GeoHierarchyEntity
        {
            get
            {
                return this.geoHierarchyEntityField;
            }
            set
            {
                this.geoHierarchyEntityField = value;
            }
        }

        /// <summary>
        /// Ids other than GeoHierarchyEntity do nothing. A value that is not a
        /// CT_GeoHierarchyEntity is appended as null because of the as cast.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GeoHierarchyEntity:
                    this.GeoHierarchyEntity.Add(value as CT_GeoHierarchyEntity);
                    break;
            }
        }

        /// <summary>
        /// Gives the runtime type name, so a subclass shows its own name when inspected.
        /// </summary>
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
