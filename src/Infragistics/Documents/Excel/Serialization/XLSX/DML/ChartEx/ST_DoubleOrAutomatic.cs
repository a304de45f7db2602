/*
 * Parses number-or-auto attribute text into an ST_DoubleOrAutomatic through the shared helper, so
 * unparsable text also ends up as auto.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <simpleType name="ST_DoubleOrAutomatic">
    // <union memberTypes="ST_Double xsd:string">
    internal class ST_DoubleOrAutomatic : DoubleOrAutoBase
    {
      internal static ST_DoubleOrAutomatic Parse(string attributeValue)
      {
         double? value;
         DoubleOrAutoBase.ParseHelper(attributeValue, out value);

         ST_DoubleOrAutomatic result = new ST_DoubleOrAutomatic();

         result.Value = value;

         return result;
      }
   }
}
