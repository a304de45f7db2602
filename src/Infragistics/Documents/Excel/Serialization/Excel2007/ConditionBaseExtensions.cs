/*
 * Decides whether a conditional format needs the x14 extension form when it is saved, and whether
 * that form replaces the plain form or is written alongside it.
 */
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static class ConditionBaseExtensions
    {
        public static X14Serialization X14SerializationType(this ConditionBase instance)
        {
            // For data bars, only SerializeAsX14 matters. The result is Both when it is set and
            // None otherwise, even with cross-sheet references, because the method returns before
            // that check.
            DataBarConditionalFormat dataBarCondition = instance.ConditionType == FormatConditionType.DataBar ? instance as DataBarConditionalFormat : null;
            if (dataBarCondition != null)
            {
                if (dataBarCondition.SerializeAsX14)
                    return X14Serialization.Both;
                else
                    return X14Serialization.None;
            }

            // Custom icon sets, and any other condition that refers to another sheet, are written
            // only in x14 form.
            IconSetConditionalFormat iconSetCondition = instance.ConditionType == FormatConditionType.IconSets ? instance as IconSetConditionalFormat : null;
            if (iconSetCondition != null && iconSetCondition.IsCustom)
                return X14Serialization.X14Only;

            if (instance.HasCrossSheetReference)
                return X14Serialization.X14Only;

            return X14Serialization.None;
        }

        public static bool HasX14Content(this ConditionBase condition)
        {
            // True for both Both and X14Only.
            return X14SerializationType(condition) != X14Serialization.None;
        }
    }
}
