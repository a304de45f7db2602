/*
 * Stores one or more geoDataEntityQueryResult children as a list of CT_GeoDataEntityQueryResult.
 * As each child is parsed, it is passed to SetProperty and appended, so order matches the
 * document. The constructor does not create the list, so the GeoDataEntityQueryResult setter must
 * provide it first.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_GeoDataEntityQueryResults">
    internal class CT_GeoDataEntityQueryResults : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <sequence>
        // <element name="geoDataEntityQueryResult" type="CT_GeoDataEntityQueryResult" maxOccurs="unbounded">
        private List<CT_GeoDataEntityQueryResult> geoDataEntityQueryResultField;

        public CT_GeoDataEntityQueryResults()
        {
        }

        public List<CT_GeoDataEntityQueryResult> GeoDataEntityQueryResult
        {
            get
            {
                return this.geoDataEntityQueryResultField;
            }
            set
            {
                this.geoDataEntityQueryResultField = value;
            }
        }

        /// <summary>
        /// Ids other than GeoDataEntityQueryResult are ignored. A value of the wrong type is stored
        /// as null because of the as cast, so the list can hold null entries.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GeoDataEntityQueryResult:
                    this.GeoDataEntityQueryResult.Add(value as CT_GeoDataEntityQueryResult);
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
