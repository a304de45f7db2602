namespace GettingSettingsFromElastic.ExportToFields
{
    /// <summary>
    /// Field names of the CheckBox flow records in the search index.
    /// </summary>
    public enum CbJsonFields
    {
        Id_Flow
    }
}
