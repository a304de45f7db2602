/*
 * Holds the tokens of a space-separated cell-span attribute as strings; Parse fills the list
 * through the shared ParseList helper and ToXLSX joins it back with single spaces.
 */
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class ST_CellSpans
    {
        public ST_CellSpans()
        {
            // Starts empty, so ToXLSX on a new instance returns an empty string.
            this.List = new List<string>();
        }

        public List<string> List { get; private set; }


        internal static ST_CellSpans Parse( string attributeValue )
        {
            return ST_CellSpans.ParseInternal( attributeValue );
        }

        internal string ToXLSX()
        {
            return this.ToXLSXInternal();
        }

        #region ParseInternal

        internal static ST_CellSpans ParseInternal( string attributeValue )
        {
            ST_CellSpans returnValue = new ST_CellSpans();
            // The identity converter keeps each parsed item as a string; the resulting list
            // replaces the constructor's one.
            returnValue.List = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseList<string>( attributeValue, s => s );
            return returnValue;
        }

        #endregion //ParseInternal

        #region ToXLSXInternal

        internal string ToXLSXInternal()
        {
            StringBuilder returnValue = new StringBuilder();

            // count is the last index; for an empty list it is -1 and the loop never runs.
            int count = this.List.Count - 1;
            for ( int i = 0; i <= count; i++ )
            {
                string p = this.List[i];
                returnValue.Append( p );

                // Spaces go only between items: ["1:3","5:6"] becomes "1:3 5:6", with no trailing
                // space.
                if ( i < count )
                    returnValue.Append( " " );
            }

            return returnValue.ToString();
        }

        #endregion //ToXLSXInternal
    }
}
