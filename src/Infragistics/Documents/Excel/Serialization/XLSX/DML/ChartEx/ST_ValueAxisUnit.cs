/*
 * Turns attribute text into an ST_ValueAxisUnit through the shared number-or-auto parser, so
 * invalid text reads as auto.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <simpleType name="ST_ValueAxisUnit">
    // <union memberTypes="ST_Double xsd:string">
    internal class ST_ValueAxisUnit : DoubleOrAutoBase
    {
      internal static ST_ValueAxisUnit Parse(string attributeValue)
      {
         double? value;
         DoubleOrAutoBase.ParseHelper(attributeValue, out value);

         ST_ValueAxisUnit result = new ST_ValueAxisUnit();

         result.Value = value;

         return result;
      }
   }
}
