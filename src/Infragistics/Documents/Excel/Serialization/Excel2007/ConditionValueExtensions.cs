/*
 * Reads a conditional-format threshold (cfvo) from its loaded wrapper into a ConditionValue, and
 * writes a ConditionValue back as either a plain SpreadsheetML cfvo or an x14 cfvo. Loading tries
 * to read the text as a number before treating it as a formula. Writing maps the value type to
 * ST_CfvoType and works out the value text. In the plain form that text goes to the cfvo writer;
 * in the x14 form it becomes a child f element.
 */
using System;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static class ConditionValueExtensions
    {
        public static void InitializeFromWrapper(this ConditionValue instance, CfvoWrapper value, Worksheet ws)
        {
            Workbook workbook = ws?.Workbook;
            FormatConditionValueType valueType = EnumConverter.ToFormatConditionValueType(value.Type);

            if (!string.IsNullOrEmpty(value.Value))
            {
                string formula;
                // Formula-typed text gets a leading equals sign and is stored as a formula.
                if (valueType == FormatConditionValueType.Formula)
                {
                    formula = ConditionFactory_XLSX.PrependEqualsSign(value.Value);
                    instance.SetFormula(formula, null, FormatConditionValueType.Formula);
                }
                else
                {
                    double? doubleValue = null;
                    int? intValue = null;
                    // Numeric text is stored as a number under the loaded type. An integer result
                    // from TryParseNumericValue is preferred over a double result.
                    if (ConditionValue.TryParseNumericValue(value.Value, out intValue, out doubleValue))
                    {
                        if (intValue.HasValue)
                        {
                            instance.ValueInternal = new ConditionValueInfo(intValue.Value, valueType);
                        }
                        else if (doubleValue.HasValue)
                        {
                            instance.ValueInternal = new ConditionValueInfo(doubleValue.Value, valueType);
                        }
                    }
                    else
                    {
                        // Non-numeric text of a non-formula type is parsed as a formula in the
                        // sheet's cell reference mode. If parsing fails, the value is left
                        // unchanged. The cast yields null for formulas that are not
                        // SingleTargetFormula.
                        formula = ConditionFactory_XLSX.PrependEqualsSign(value.Value);
                        Formula f = null;
                        if (Formula.TryParse(formula, ws.CellReferenceMode, out f))
                            instance.SetFormulaInternal(f as SingleTargetFormula, valueType);
                    }
                }
            }
            else
            {
                // Empty or missing text stores NaN with the loaded type.
                instance.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
            }
        }

        public static void WriteCfvoElement(this ConditionValue instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, Worksheet ws, bool isX14, bool? greaterOrEqual = null)
        {
            var valueType = instance.ValueType;
            // The plain cfvo types have no automatic minimum or maximum, so those map to lowest
            // and highest values. The x14 form keeps them unchanged.
            if (!isX14)
            {
                if (valueType == FormatConditionValueType.AutomaticMinimum)
                {
                    valueType = FormatConditionValueType.LowestValue;
                }
                else if (valueType == FormatConditionValueType.AutomaticMaximum)
                {
                    valueType = FormatConditionValueType.HighestValue;
                }
            }
            ST_CfvoType type = EnumConverter.FromFormatConditionValueType(valueType);

            string formula = null;

            // A missing greaterOrEqual is written as true.
            if (greaterOrEqual == null)
                greaterOrEqual = true;

            if (isX14)
            {
                NamespaceDefinitions.SpreadsheetML2009Main.WriteCfvoElement(partManager, type, greaterOrEqual.Value);
                // The switch uses the unmapped ValueType, so automatic types still reach the
                // no-value case.
                switch (instance.ValueType)
                {
                    case FormatConditionValueType.Number:
                    case FormatConditionValueType.Percentage:
                    case FormatConditionValueType.Percentile:
                        // A numeric-type value whose Value is NaN and that has a Formula writes
                        // the formula text. Otherwise the number is written in invariant form, for
                        // example 0.5 as "0.5".
                        if (instance.Formula != null && double.IsNaN(instance.Value))
                            formula = saveManager.GetSerializableFormula(instance.Formula);
                        else
                            formula = ConditionalFormattingSerializer.DoubleToStringInvariant(instance.Value);
                        break;
                    case FormatConditionValueType.Formula:
                        formula = saveManager.GetSerializableFormula(instance.Formula);
                        break;
                    case FormatConditionValueType.LowestValue:
                    case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum:
                        // do not write anything
                        formula = null;
                        break;
                }
                // The f child is written only for non-empty text and is closed before the cfvo
                // element itself.
                if (!string.IsNullOrEmpty(formula))
                {
                    NamespaceDefinitions.Excel2006Main.WriteFElement(partManager, formula);
                    writer.WriteEndElement();
                }
            }
            else
            {
                switch (instance.ValueType)
                {
                    case FormatConditionValueType.Number:
                    case FormatConditionValueType.Percentage:
                    case FormatConditionValueType.Percentile:
                        // Same choice as in the x14 branch: the formula text when Value is NaN and
                        // a Formula exists, otherwise the invariant number.
                        if (instance.Formula != null && double.IsNaN(instance.Value))
                            formula = saveManager.GetSerializableFormula(instance.Formula);
                        else
                            formula = ConditionalFormattingSerializer.DoubleToStringInvariant(instance.Value);
                        break;
                    case FormatConditionValueType.Formula:
                        formula = saveManager.GetSerializableFormula(instance.Formula);
                        break;
                    // Lowest, highest and automatic types leave formula null, so the cfvo is
                    // written without a value.
                    case FormatConditionValueType.LowestValue:
                    case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum:
                        // nothing
                        break;
                }

                NamespaceDefinitions.SpreadsheetMLMain.WriteCfvoElement(partManager, type, formula, greaterOrEqual.Value);
            }

            // Closes the cfvo element opened in either branch.
            writer.WriteEndElement();
        }
    }
}
