/*
 * Resolves the effective column settings of a tree control and holds fixed fallback values for
 * column settings. ColumnSettingsSettingsResolved wraps one UltraTreeColumnSettings and derives
 * each value on every read from that object and its owning control. AutoFitColumns and the
 * separate header area apply only in the OutlookExpress view style and resolve to false in any
 * other style. TabNavigation replaces Default with NextControl. ColumnSettingsUltimateDefaults
 * holds constant last-resort values and is not read by the code in this file.
 */
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;

using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Keeps no state beyond the wrapped settings object and caches nothing, so a change to the
    /// settings or the control's view style shows up on the next property read.
    /// </summary>
    internal class ColumnSettingsSettingsResolved
    {
        // ==================================================================================
        #region Constructors
        internal ColumnSettingsSettingsResolved(UltraTreeColumnSettings columnSettings)
        {
            this.columnSettings = columnSettings;
        }
        #endregion Constructors
        // ==================================================================================
        private UltraTreeColumnSettings columnSettings;
        internal UltraTreeColumnSettings ColumnSettings
        {
            get { return this.columnSettings; }
        }

        internal bool AutoFitColumns
        {
            get
            {
                if (this.columnSettings.Control.IsViewStyleOutlookExpress == false)
                {
                    // The AutoFitColumns feature has no affect on the columns in the OutlookExpress node so simply return false
                    // if we are not in outlook express view style
                    return false;
                }
                else
                {
                    // Any mode other than None counts as on. For example, in OutlookExpress view a
                    // value other than None yields true, and None yields false.
                    return Infragistics.Win.UltraWinTree.AutoFitColumns.None != this.columnSettings.AutoFitColumns;
                }
            }
        }
        

        /// <summary>
        /// True only when all of these hold: a control exists and uses the OutlookExpress view
        /// style, a display column set exists, its labels use the Separate style, and its label
        /// position is not None. For example, Separate with Top gives true, while Separate with
        /// None gives false.
        /// </summary>
        internal bool HasSeparateHeaderAreaInOutlookExpressViewStyle
        {
            get 
            {
                UltraTree control = this.columnSettings.Control;
                if (control == null || control.IsViewStyleOutlookExpress == false)
                {
                    return false;
                }

                // A null display column set falls through to the final false, the same result as
                // any label style other than Separate.
                UltraTreeColumnSet displayColumnSet = this.columnSettings.OutlookExpressDisplayColumnSet;

                if (displayColumnSet != null &&
                    displayColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate)
                {
                    return displayColumnSet.SettingsResolved.LabelPosition != NodeLayoutLabelPosition.None;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the resoved value for <see cref="UltraTreeColumnSettings.TabNavigation"/>.
        /// </summary>
        internal TabNavigation TabNavigation 
        {
            get
            {
                // An explicit value passes through unchanged, and only Default is mapped to
                // NextControl.
                if (this.columnSettings.TabNavigation != Infragistics.Win.UltraWinTree.TabNavigation.Default)
                    return this.columnSettings.TabNavigation;

                return Infragistics.Win.UltraWinTree.TabNavigation.NextControl;
            }
        }
    }

    internal class ColumnSettingsUltimateDefaults
    {
        /// <summary>
        /// Fallback values, one per setting. The AutoFitColumns entry is None, which the resolved
        /// AutoFitColumns property above treats as off.
        /// </summary>
        internal const LayoutSizing AllowCellSizing = LayoutSizing.None;
        internal const Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
        internal const Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowOriginXChange;
        internal const LayoutSizing AllowLabelSizing = LayoutSizing.Horizontal;
        internal const Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
        internal const bool AllowSorting = true;
        internal const bool CellWrapText = false;
        internal const bool ColumnHeaderWrapText = false;
        internal const NodeLayoutLabelPosition LabelPosition = NodeLayoutLabelPosition.Top;
        internal const NodeLayoutLabelStyle LabelStyle = NodeLayoutLabelStyle.Separate;
        internal const ShowBandNodes ShowBandNodes = Infragistics.Win.UltraWinTree.ShowBandNodes.OnlyForSiblingBands;
        internal const bool ShowSortIndicators = true;
        internal const AutoFitColumns AutoFitColumns = Infragistics.Win.UltraWinTree.AutoFitColumns.None;
        internal const UIElementBorderStyle BorderStyleCell = UIElementBorderStyle.Solid;
        internal const UIElementBorderStyle BorderStyleColumnHeader = UIElementBorderStyle.RaisedSoft;
        internal const HeaderStyle HeaderStyleStandard = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        internal const HeaderStyle HeaderStyleWindowsVista = Infragistics.Win.HeaderStyle.WindowsVista;
        /// <summary>
        /// Size is a struct and cannot be const, so this value is a static readonly field created
        /// once when the type is initialized; it is 16 by 16 pixels.
        /// </summary>
        internal static readonly Size ColumnHeaderImageSize = new Size(  16, 16 );
        internal const ColumnAutoSizeMode ColumnAutoSizeMode = Infragistics.Win.UltraWinTree.ColumnAutoSizeMode.VisibleNodes;
        internal const CellClickAction CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
        internal const AllowCellEdit AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.ActivateOnly;
        internal const TipStyleCell TipStyleCell = Win.UltraWinTree.TipStyleCell.Hide;
    }
}
