namespace Infragistics.Win.UltraWinListView
{
  /// <summary>
  /// Class used to contain ultimate default values for a <see cref="UltraListViewColumn"/>.
  /// </summary>
  internal class ColumnUltimateDefaults
  {
    public ColumnUltimateDefaults()
    {
    }

    /// <summary>
    /// Used by the list view when no header style is set at column or control level.
    /// </summary>
    public static readonly HeaderStyle ColumnHeaderStyle = HeaderStyle.WindowsXPCommand;
    public static readonly UIElementBorderStyle ColumnHeaderBorderStyle = UIElementBorderStyle.RaisedSoft;
    /// <summary>
    /// Fallback for sub-item tips when both column and list view leave the style at Default.
    /// </summary>
    public static readonly SubItemTipStyle SubItemTipStyle = SubItemTipStyle.ShowIfNeeded;
  }
}
