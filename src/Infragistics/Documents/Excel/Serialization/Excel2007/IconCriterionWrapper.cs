/*
 * Pairs an icon set type with an Id; IconSetWrapper creates these for default criteria, setting Id
 * to the criterion's position.
 */
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class IconCriterionWrapper
    {
        public ST_IconSetType IconSet 
        { 
            get; 
            set; 
        }

        public int Id
        {
            get;
            set;
        }
    }
}
