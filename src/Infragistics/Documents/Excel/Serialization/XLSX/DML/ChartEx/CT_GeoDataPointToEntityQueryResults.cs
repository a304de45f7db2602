/*
 * Collects one or more geoDataPointToEntityQueryResult children into a list of
 * CT_GeoDataPointToEntityQueryResult. SetProperty appends each parsed child, so list order follows
 * document order. The list must be assigned through the property before the first SetProperty
 * call, since the constructor leaves the field null.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <complexType name="CT_GeoDataPointToEntityQueryResults">
    internal class CT_GeoDataPointToEntityQueryResults : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        // <sequence>
        // <element name="geoDataPointToEntityQueryResult" type="CT_GeoDataPointToEntityQueryResult" maxOccurs="unbounded">
        private List<CT_GeoDataPointToEntityQueryResult> geoDataPointToEntityQueryResultField;

        public CT_GeoDataPointToEntityQueryResults()
        {
        }

        public List<CT_GeoDataPointToEntityQueryResult> GeoDataPointToEntityQueryResult
        {
            get
            {
                return this.geoDataPointToEntityQueryResultField;
            }
            set
            {
                this.geoDataPointToEntityQueryResultField = value;
            }
        }

        /// <summary>
        /// Only the GeoDataPointToEntityQueryResult id has an effect. A value of any other type
        /// reaches the list as null through the as cast.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GeoDataPointToEntityQueryResult:
                    this.GeoDataPointToEntityQueryResult.Add(value as CT_GeoDataPointToEntityQueryResult);
                    break;
            }
        }

        /// <summary>
        /// Returns the runtime type name, which helps when inspecting objects during debugging.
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
