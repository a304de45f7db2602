/*
 * Builds an ST_GapWidthRatio from attribute text through the shared number-or-auto parser, so
 * unparsable text becomes auto.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <simpleType name="ST_GapWidthRatio">
    // <union memberTypes="ST_Double xsd:string">
    internal class ST_GapWidthRatio : DoubleOrAutoBase
    {
      internal static ST_GapWidthRatio Parse(string attributeValue)
      {
         double? value;
         DoubleOrAutoBase.ParseHelper(attributeValue, out value);

         ST_GapWidthRatio result = new ST_GapWidthRatio();

         result.Value = value;

         return result;
      }
   }
}
