namespace GettingSettingsFromElastic.ExportToTree
{
    public static class ExportBaggerStatus
    {
        /// <summary>
        /// A property the export does not take: one without a name, or one of the "A0" columns that end the
        /// guide columns.
        /// </summary>
        public static bool isUnexpectedProp(string prop)
        {
            return string.IsNullOrEmpty(prop) || prop.StartsWith("A0");
        }
    }
}
