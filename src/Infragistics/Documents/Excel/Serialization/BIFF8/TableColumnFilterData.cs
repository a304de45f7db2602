/*
 * Captures one filter's position as a relative index, whether it can be saved in 2003 formats,
 * whether an AUTOFILTER12 record is needed, and its allowed text values, all computed once in the
 * constructor. The column overload delegates to the filter overload and then records the column.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Filtering;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    internal class TableColumnFilterData
    {
        public readonly IList<string> AllowedTextValues;
        public readonly RelativeIndex Index;
        public readonly Filter Filter;
        public readonly WorksheetTableColumn Column;

        public readonly bool NeedsAUTOFILTER12Record;
        public readonly bool ShouldSaveIn2003Formats;

        public TableColumnFilterData(int index, WorksheetTableColumn column)
            : this(index, column.Filter)
        {
            this.Column = column;
        }

        public TableColumnFilterData(int index, Filter filter)
        {
            this.Index = new RelativeIndex(index);
            this.Filter = filter;
            // With no filter, both flags stay false and AllowedTextValues stays null.
            if(this.Filter == null)
            {
                this.ShouldSaveIn2003Formats = false;
                return;
            }

            bool needsAUTOFILTER12Record;
            IList<string> allowedTextValues;
            // One call fills all three results, so the flags and allowed values always come from
            // the same evaluation of the filter.
            this.ShouldSaveIn2003Formats = this.Filter.ShouldSaveIn2003Formats(out needsAUTOFILTER12Record, out allowedTextValues);
            this.NeedsAUTOFILTER12Record = needsAUTOFILTER12Record;
            this.AllowedTextValues = allowedTextValues;
        }
    }
}
