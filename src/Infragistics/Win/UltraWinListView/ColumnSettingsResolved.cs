/*
 * Resolves the effective settings of one list view column by layering the column's own value over
 * the owning control's view settings, and those over built-in defaults. Each property reads the
 * column and its control again on every access, so results follow the current view and settings
 * without caching. Moving, sizing, sorting and sort indicators apply only in Details view and
 * resolve to false in any other view. When the column has no control, the static defaults of the
 * settings classes are used instead. IdealHeaderWidth measures the header using the appearance
 * produced by ResolveColumnHeaderAppearance and the resolved Text and ShowSortIndicators.
 */
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinListView
{
  /// <summary>
  /// Class used to resolve the settings of a <see cref="UltraListViewColumn"/> column.
  /// </summary>
  internal class ColumnSettingsResolved
  {
    #region Constants

    private static readonly System.Drawing.Color defaultColumnHeaderBackColor = System.Drawing.SystemColors.Control;
    private static readonly System.Drawing.Color defaultColumnHeaderForeColor = System.Drawing.SystemColors.WindowText;
    private static readonly System.Drawing.Color defaultSubItemBackColor = System.Drawing.SystemColors.Window;
    private static readonly System.Drawing.Color defaultSubItemForeColor = System.Drawing.SystemColors.WindowText;
    private static readonly System.Windows.Forms.Cursor defaultCursor = System.Windows.Forms.Cursors.Default;

    private const HAlign defaultColumnHeaderTextHAlign = HAlign.Center;
    private const VAlign defaultColumnHeaderTextVAlign = VAlign.Middle;
    private const HAlign defaultImageHAlign = HAlign.Left;
    private const VAlign defaultImageVAlign = VAlign.Middle;
    private const TextTrimming defaultTextTrimming = TextTrimming.EllipsisWord;
    private const Sorting defaultSorting = Sorting.Ascending;
    private const VAlign defaultSubItemTextVAlign = VAlign.Top;


    /// <summary>
    /// The default width of a column.
    /// </summary>
    internal const int defaultHeaderWidth = 100;

    #endregion Constants
    /// <summary>
    /// The column whose settings are resolved; assigned once by the constructor and dereferenced by
    /// every member, so it must not be null.
    /// </summary>
    private UltraListViewColumnBase column;

    internal ColumnSettingsResolved(UltraListViewColumnBase column)
    {
      this.column = column;
    }

    /// <summary>
    /// May be null while the column is not attached to a control, which is why most members check
    /// it before reading control-level settings.
    /// </summary>
    private UltraListView Control
    {
      get { return this.column.Control; }
    }

    /// <summary>
    /// Falls back to UltraListView.defaultView when there is no control, so view-dependent members
    /// still pick a branch.
    /// </summary>
    private UltraListViewStyle View
    {
      get { return null != this.Control ? this.Control.View : UltraListView.defaultView; }
    }

    /// <summary>
    /// A type test on the column; the main column is treated specially by Visible, Width,
    /// SubItemTipStyle and ResolveSubItemAppearance.
    /// </summary>
    internal bool IsMainColumn
    {
      get { return this.column is UltraListViewMainColumn; }
    }

    #region AllowMoving

    /// <summary>
    /// The column's DefaultableBoolean wins; only Default defers to the control's
    /// AllowColumnMoving, or to the static default when detached. For example, a column set to
    /// False stays fixed even if the control allows moving.
    /// </summary>
    internal bool AllowMoving
    {
      get
      {
        if (this.View != UltraListViewStyle.Details)
          return false;

        UltraListView listView = this.column.Control;
        DefaultableBoolean columnAllowMoving = this.column.AllowMoving;
        bool listViewAllowMoving = null != listView ? listView.ViewSettingsDetails.AllowColumnMoving : UltraListViewDetailsSettings.defaultAllowColumnMoving;

        switch (columnAllowMoving)
        {
          case DefaultableBoolean.Default:
            return listViewAllowMoving;
          case DefaultableBoolean.True:
            return true;
          // Reached for False, so an explicit column setting overrides the control in both
          // directions.
          default:
            return false;
        }
      }
    }
    #endregion // AllowMoving

    #region AllowSizing

    /// <summary>
    /// Same resolution as AllowMoving, using AllowColumnSizing; AutoSizeMode depends on this
    /// result.
    /// </summary>
    internal bool AllowSizing
    {
      get
      {
        if (this.View != UltraListViewStyle.Details)
          return false;

        UltraListView listView = this.column.Control;
        DefaultableBoolean columnAllowSizing = this.column.AllowSizing;
        bool listViewAllowsSizing = null != listView ? listView.ViewSettingsDetails.AllowColumnSizing : UltraListViewDetailsSettings.defaultAllowColumnSizing;

        switch (columnAllowSizing)
        {
          case DefaultableBoolean.Default:
            return listViewAllowsSizing;
          case DefaultableBoolean.True:
            return true;
          default:
            return false;
        }
      }
    }
    #endregion // AllowSizing

    #region AllowSorting

    /// <summary>
    /// Same resolution as AllowMoving, using AllowColumnSorting.
    /// </summary>
    internal bool AllowSorting
    {
      get
      {
        if (this.View != UltraListViewStyle.Details)
          return false;

        UltraListView listView = this.column.Control;
        DefaultableBoolean columnAllowSorting = this.column.AllowSorting;
        bool listViewAllowsSorting = null != listView ? listView.ViewSettingsDetails.AllowColumnSorting : UltraListViewDetailsSettings.defaultAllowColumnSorting;

        switch (columnAllowSorting)
        {
          case DefaultableBoolean.Default:
            return listViewAllowsSorting;
          case DefaultableBoolean.True:
            return true;
          default:
            return false;
        }
      }
    }
    #endregion // AllowSorting

    #region Editor

    /// <summary>
    /// Lookup order is the column's Editor, then the editor of its EditorComponent when that
    /// implements IProvidesEmbeddableEditor, then the control's EmbeddableEditorManager. The result
    /// is null when none is set and the column has no control.
    /// </summary>
    internal EmbeddableEditorBase Editor
    {
      get
      {
        EmbeddableEditorBase editor = this.column.Editor;
        IProvidesEmbeddableEditor editorComponentProvider = this.column.EditorComponent as IProvidesEmbeddableEditor;
        EmbeddableEditorBase columnEditor = editor ?? ((null != editorComponentProvider) ? editorComponentProvider.Editor : null);

        if (null != columnEditor)
          return columnEditor;

        UltraListView listView = this.column.Control;
        if (null == listView)
          return null;

        return listView.EmbeddableEditorManager.GetEditor(this.column);
      }
    }
    #endregion // Editor

    #region NullText

    /// <summary>
    /// Only Details and Tiles views have null text; every other view yields an empty string.
    /// </summary>
    internal string NullText
    {
      get
      {
        switch (this.View)
        {
          case UltraListViewStyle.Details:
          case UltraListViewStyle.Tiles:
            string text = this.column.NullText;
            string defaultNullText = string.Empty;
            UltraListView listView = this.Control;

            // The fallback text comes from the settings object of whichever of the two views is
            // current.
            if (null != listView)
            {
              if (this.View == UltraListViewStyle.Details)
                defaultNullText = listView.ViewSettingsDetails.NullText;
              else
                defaultNullText = listView.ViewSettingsTiles.NullText;
            }

            // A non-empty column value takes precedence over the view-level text.
            if (text.Length > 0)
              return text;

            if (defaultNullText.Length > 0)
              return defaultNullText;

            return string.Empty;
          default:
            return string.Empty;
        }
      }
    }
    #endregion // NullText

    #region ShowSortIndicators

    /// <summary>
    /// Same resolution as AllowMoving, using ColumnsShowSortIndicators; IdealHeaderWidth reserves
    /// indicator space only when this is true.
    /// </summary>
    internal bool ShowSortIndicators
    {
      get
      {
        if (this.View != UltraListViewStyle.Details)
          return false;

        UltraListView listView = this.column.Control;
        DefaultableBoolean columnShowSortIndicators = this.column.ShowSortIndicators;
        bool listViewColumnsShowSortIndicators = null != listView ?
                                                     listView.ViewSettingsDetails.ColumnsShowSortIndicators :
                                                     UltraListViewDetailsSettings.defaultColumnsShowSortIndicators;

        switch (columnShowSortIndicators)
        {
          case DefaultableBoolean.Default:
            return listViewColumnsShowSortIndicators;
          case DefaultableBoolean.True:
            return true;
          default:
            return false;
        }
      }
    }
    #endregion // ShowSortIndicators

    #region SubItemTipStyle

    /// <summary>
    /// Non-sub-item columns, such as the main column, always give Hide. Otherwise a non-Default
    /// column value wins, then the control's Details setting, then
    /// ColumnUltimateDefaults.SubItemTipStyle (ShowIfNeeded).
    /// </summary>
    internal SubItemTipStyle SubItemTipStyle
    {
      get
      {
        UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
        if (null == subItemColumn)
          return SubItemTipStyle.Hide;

        SubItemTipStyle columnSubItemTipStyle = subItemColumn.SubItemTipStyle;
        if (columnSubItemTipStyle != SubItemTipStyle.Default)
          return columnSubItemTipStyle;

        // The control is read without a null check here, so a column left at Default must be
        // attached to a control.
        UltraListView listView = subItemColumn.Control;
        SubItemTipStyle listViewSubItemTipStyle = listView.ViewSettingsDetails.SubItemTipStyle;

        if (listViewSubItemTipStyle == SubItemTipStyle.Default)
          return ColumnUltimateDefaults.SubItemTipStyle;

        return listViewSubItemTipStyle;
      }
    }
    #endregion // SubItemTipStyle

    #region Visible

    /// <summary>
    /// The main column is always visible. Other columns use the per-view flag and per-view default
    /// in Details and Tiles, and are visible in every other view.
    /// </summary>
    public bool Visible
    {
      get
      {
        if (this.IsMainColumn)
          return true;

        // Only non-main columns reach this point, and the Details and Tiles branches dereference
        // the cast result.
        UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
        UltraListViewStyle viewStyle = this.View;

        DefaultableBoolean visibleFlag = DefaultableBoolean.Default;
        bool visibleDefault = false;
        UltraListView listView = this.Control;

        switch (viewStyle)
        {
          case UltraListViewStyle.Details:

            visibleFlag = subItemColumn.VisibleInDetailsView;
            visibleDefault = listView == null ?
                            UltraListViewDetailsSettings.defaultSubItemColumnsVisibleByDefault :
                            listView.ViewSettingsDetails.SubItemColumnsVisibleByDefault;
            break;

          case UltraListViewStyle.Tiles:

            visibleFlag = subItemColumn.VisibleInTilesView;
            visibleDefault = listView == null ?
                            UltraListViewTilesSettings.defaultSubItemsVisibleByDefault :
                            listView.ViewSettingsTiles.SubItemsVisibleByDefault;
            break;

          default:
            return true;
        }

        // Default uses the view's default; True shows the column and False hides it.
        switch (visibleFlag)
        {
          case DefaultableBoolean.Default:
            return visibleDefault;
          case DefaultableBoolean.True:
            return true;
          default:
            return false;
        }
      }
    }
    #endregion // Visible

    #region VisiblePosition

    /// <summary>
    /// Resolved for the current View; see GetVisiblePosition for the -1 cases.
    /// </summary>
    public int VisiblePosition
    {
      get { return this.GetVisiblePosition(View); }
    }
    #endregion // VisiblePosition

    #region Text

    /// <summary>
    /// Empty header text falls back to the column's Key, and then to an empty string. For example,
    /// Text "" and Key "Name" give "Name".
    /// </summary>
    internal string Text
    {
      get
      {
        string text = this.column.Text;
        return text.Length > 0 ? text : this.column.Key ?? string.Empty;
      }
    }
    #endregion // Text

    #region Width

    /// <summary>
    /// In List view the control-wide ColumnWidthList applies regardless of the column's own width.
    /// A detached column falls through to the normal calculation.
    /// </summary>
    internal int Width
    {
      get
      {
        if (this.View == UltraListViewStyle.List)
        {
          UltraListView listView = this.column.Control;

          if (listView != null)
            return listView.ItemSettingsResolved.ColumnWidthList;
        }

        int columnWidth = this.column.Width;
        // A non-positive width means unset: the main column gets 200 and others defaultHeaderWidth
        // (100).
        if (columnWidth <= 0)
          columnWidth = this.IsMainColumn ? 200 : defaultHeaderWidth;

        // Clamped to the control minimum, so a sub item column with Width 0 yields Max(100,
        // minimumColumnWidth).
        return System.Math.Max(columnWidth, ControlMetrics.minimumColumnWidth);
      }
    }
    #endregion // Width

    #region VisibleInToolTip

    /// <summary>
    /// False without a control. Columns that are not sub item columns always show in tooltips,
    /// while sub item columns use their flag with Default deferring to
    /// ItemSettings.SubItemsVisibleInToolTipByDefault.
    /// </summary>
    internal bool VisibleInToolTip
    {
      get
      {
        UltraListView listView = this.column.Control;
        if (listView == null)
          return false;

        UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
        if (subItemColumn == null)
          return true;

        DefaultableBoolean visibleInToolTip = subItemColumn.VisibleInToolTip;

        switch (visibleInToolTip)
        {
          case DefaultableBoolean.Default:
            {
              bool visibleInToolTipByDefault = listView.ItemSettings.SubItemsVisibleInToolTipByDefault;
              return visibleInToolTipByDefault;
            }
          case DefaultableBoolean.True:
            return true;
          default:
            return false;
        }
      }
    }
    #endregion // VisibleInToolTip

    #region AutoSizeMode

    /// <summary>
    /// None whenever sizing is not allowed, which also covers every non-Details view. Otherwise a
    /// non-Default column mode wins, then the control's mode, with None as the final fallback.
    /// </summary>
    internal ColumnAutoSizeMode AutoSizeMode
    {
      get
      {
        if (!this.AllowSizing)
          return ColumnAutoSizeMode.None;

        ColumnAutoSizeMode columnAutoSizeMode = this.column.AutoSizeMode;
        if (columnAutoSizeMode != ColumnAutoSizeMode.Default)
          return columnAutoSizeMode;

        UltraListView listView = this.Control;
        ColumnAutoSizeMode listViewAutoSizeMode = listView == null ? ColumnAutoSizeMode.Default : listView.ViewSettingsDetails.ColumnAutoSizeMode;

        if (listViewAutoSizeMode != ColumnAutoSizeMode.Default)
          return listViewAutoSizeMode;

        return ColumnAutoSizeMode.None;
      }
    }
    #endregion // AutoSizeMode

    #region IdealHeaderWidth

    /// <summary>
    /// Returns 0 when detached. The sum is text width plus padding on both sides, then the image
    /// slot, sort indicator slot and left and right borders. For example, text measuring 60 with
    /// padding 4, no image, no indicator and 1-pixel borders gives 60 + 8 + 0 + 0 + 2 = 70.
    /// </summary>
    internal int IdealHeaderWidth
    {
      get
      {
        UltraListView listView = this.Control;
        if (listView == null)
          return 0;

        UltraListViewDetailsSettings viewSettingsDetails = listView.ViewSettingsDetails;

        // Get the resolved header appearance.
        AppearanceData columnHeaderAppearance = new AppearanceData();
        // Only font and image properties are requested, since those are all the measurement and
        // the image slot depend on.
        AppearancePropFlags columnHeaderAppearanceFlags =
          AppearancePropFlags.FontName | AppearancePropFlags.ImageHAlign |
          AppearancePropFlags.Image | AppearancePropFlags.FontBold |
          AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
          AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

        // Must run before MeasureString, which measures with the font held in this appearance
        // data.
        this.ResolveColumnHeaderAppearance(ref columnHeaderAppearance, ref columnHeaderAppearanceFlags);

        // Determine the space required to render the header text.
        string headerText = this.Text;

        // Space for an image is added only when an image resolves and is aligned Left or Right.
        // Centered images are assumed to overlap the text.
        System.Drawing.Size textSize = listView.Metrics.MeasureString(headerText, ref columnHeaderAppearance);

        // Add the space required for the text padding.
        System.Drawing.Size headerTextPadding = ControlMetrics.columnHeaderTextPadding;

        textSize.Width += headerTextPadding.Width * 2;

        // Determine the space required to render the header image.
        int imageWidth =
          (columnHeaderAppearance.GetImage(viewSettingsDetails.ColumnHeaderImageList) != null) &&
          ((columnHeaderAppearance.ImageHAlign == HAlign.Left) || (columnHeaderAppearance.ImageHAlign == HAlign.Right)) ?
          viewSettingsDetails.ColumnHeaderImageSize.Width + ControlMetrics.columnHeaderImagePadding.Width * 2 :
          0;

        // Determine the space required to render the sort indicator.
        int sortIndicatorWidth =
          (this.column.Sorting != Sorting.None) && this.ShowSortIndicators ?
          ControlMetrics.sortIndicatorSize.Width + ControlMetrics.sortIndicatorPadding.Width * 2 :
          0;

        // Get the width of the column borders.
        UIElementBorderStyle columnHeaderBorderStyle = listView.ViewSettingsDetails.ColumnHeaderBorderStyleResolved;
        UIElementBorderWidths columnHeaderBorderWidths = DrawUtility.CalculateBorderWidths(columnHeaderBorderStyle);
        int columnHeaderBordersTotalWidth = columnHeaderBorderWidths.Left + columnHeaderBorderWidths.Right;

        // Combine the widths and return to caller.
        int idealWidth =
          textSize.Width +
          imageWidth +
          sortIndicatorWidth +
          columnHeaderBordersTotalWidth;

        return idealWidth;
      }
    }
    #endregion // IdealHeaderWidth

    #region Methods
    #region Public Methods

    #region ResolveColumnHeaderAppearance

    /// <summary>
    /// Convenience overload that also resolves the ultimate defaults at control level.
    /// </summary>
    internal void ResolveColumnHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      this.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, true);
    }

    /// <summary>
    /// The column's header appearance is merged first, so its values take precedence over the
    /// control-level resolution that follows. FontSize is withheld from the column step only.
    /// </summary>
    internal void ResolveColumnHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveUltimateDefaults)
    {
      // Records whether the caller asked for FontSize, so the request can be restored after the
      // column merge.
      bool save_FontSize = 0 != (requestedProps & AppearancePropFlags.FontSize);
      requestedProps &= ~AppearancePropFlags.FontSize;

      UltraListViewColumnBase column = this.column;
      if (null != column && column.HasHeaderAppearance)
        column.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

      // Restores the FontSize request so the control-level resolution can still supply it.
      if (save_FontSize)
        requestedProps |= AppearancePropFlags.FontSize;

      UltraListView listView = column.Control;
      if (null != listView)
        listView.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, resolveUltimateDefaults);
    }
    #endregion // ResolveColumnHeaderAppearance

    #endregion // Public Methods
    #region Private Methods

    #region GetVisiblePosition

    /// <summary>
    /// Returns the visible position of this column for the specified <see cref="UltraListViewStyle"/> view.
    /// </summary>
    /// <param name="view">The view for with the position should be returned.</param>
    internal int GetVisiblePosition(UltraListViewStyle view)
    {
      // Details uses VisiblePositionInDetailsView. Tiles has a position only for sub item columns,
      // so the main column there gets -1, as does every other view.
      switch (view)
      {
        case UltraListViewStyle.Details:
          return this.column.VisiblePositionInDetailsView;
        case UltraListViewStyle.Tiles:
          UltraListViewSubItemColumn column = this.column as UltraListViewSubItemColumn;
          return column != null ? column.VisiblePositionInTilesView : -1;
      }

      return -1;
    }
    #endregion // GetVisiblePosition
    #region ResolveSubItemAppearance

    /// <summary>
    /// The main column has no sub item appearance and leaves appData untouched.
    /// </summary>
    internal void ResolveSubItemAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
    {
      UltraListView listView = this.Control;
      if (listView != null && listView.MainColumn == this.column)
        return;

      UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
      // The merge happens only when the sub item appearance has at least one of the requested
      // properties set.
      if (null != subItemColumn &&
          subItemColumn.HasSubItemAppearance &&
          subItemColumn.SubItemAppearance.HavePropertiesBeenSet(requestedProps))
      {
        subItemColumn.SubItemAppearance.MergeData(ref appData, ref requestedProps);
      }
    }
    #endregion // ResolveSubItemAppearance

    #endregion // Private Methods
    #endregion // Methods
  }
}
