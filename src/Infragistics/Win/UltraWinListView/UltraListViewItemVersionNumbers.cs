namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Each field starts at the dirty sentinel, so every cached value counts as outdated until a
    /// version is assigned.
    /// </summary>
    internal class UltraListViewItemVersionNumbers
    {
        public void DirtyVersionNumber(ref int versionNumber)
        {
            versionNumber = dirtyNumber;
        }
        public void DirtyAll()
        {
            this.DirtyVersionNumber(ref this.TextSizeVersion);
            this.DirtyVersionNumber(ref this.TextSizeIconicVersion);
            this.DirtyVersionNumber(ref this.SortedVersion);
        }

        /// <summary>
        /// Marker for an outdated counter; the fields start with this same value.
        /// </summary>
        static internal readonly int dirtyNumber = int.MinValue;
        public int TextSizeVersion = int.MinValue;
        public int TextSizeIconicVersion = int.MinValue;
        public int SortedVersion = int.MinValue;
    }
}
