using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Determines the appearance of the UltraWinListView.UltraListView scroll bars.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]		
    public sealed class UltraListViewScrollBarLook : Infragistics.Win.UltraWinScrollBar.ScrollBarLook
    {
        /// <summary>
        /// Initializes a new instance of the UltraListViewScrollBarLook class.
        /// </summary>
        /// <param name="appearances">The appearances collection used by the scroll bars.</param>
        public UltraListViewScrollBarLook(AppearancesCollection appearances) : base( appearances ) 
        {
        }
    }
}
