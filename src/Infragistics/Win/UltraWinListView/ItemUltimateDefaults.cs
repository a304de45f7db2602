/*
 * Fallback values that ItemSettingsResolved returns when item or view settings leave a value at
 * its default.
 */
namespace Infragistics.Win.UltraWinListView
{
	internal class ItemUltimateDefaults
	{
		public ItemUltimateDefaults()
		{
		}

		#region Constants

        /// <summary>
        /// A value of one makes the item editor single-line and unwrapped.
        /// </summary>
        public static readonly int MaxLines = 1;

        public static readonly bool AllowEdit = false;

        public static readonly SelectionType SelectionType = SelectionType.Extended;

		#endregion Constants

	}
}
