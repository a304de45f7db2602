/*
 * Gathers zero or more geoChildEntitiesQueryResult children into a list of
 * CT_GeoChildEntitiesQueryResult. Each child parsed by the reader reaches SetProperty and is
 * appended in document order. The list is supplied through the property setter, since the
 * constructor does not create one, and it must exist before SetProperty runs.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_GeoChildEntitiesQueryResults">
    internal class CT_GeoChildEntitiesQueryResults : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <sequence>
        // <element name="geoChildEntitiesQueryResult" type="CT_GeoChildEntitiesQueryResult" minOccurs="0" maxOccurs="unbounded">
        private List<CT_GeoChildEntitiesQueryResult> geoChildEntitiesQueryResultField;

        public CT_GeoChildEntitiesQueryResults()
        {
        }

        public List<CT_GeoChildEntitiesQueryResult> GeoChildEntitiesQueryResult
        {
            get
            {
                return this.geoChildEntitiesQueryResultField;
            }
            set
            {
                this.geoChildEntitiesQueryResultField = value;
            }
        }

        /// <summary>
        /// Only the GeoChildEntitiesQueryResult id is handled, and all other ids are ignored. A
        /// value of another type becomes null through the as cast and is added as such.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GeoChildEntitiesQueryResult:
                    this.GeoChildEntitiesQueryResult.Add(value as CT_GeoChildEntitiesQueryResult);
                    break;
            }
        }

        /// <summary>
        /// Returns the runtime type name, so a derived type reports its own name.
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
