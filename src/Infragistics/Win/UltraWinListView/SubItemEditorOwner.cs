/*
 * Adapts a sub item column to the embeddable editor owner contract, so an editor drawn inside list
 * view items takes its value, format, appearance and behavior from that column and its control.
 * The ownerContext passed to most overrides is used as the UltraListViewItem hosting the editor,
 * so one owner serves every item of the column. The editor and null text come from the column's
 * ColumnSettingsResolved, while appearance is resolved through the control's item appearance
 * manager. Several overrides return fixed results that keep the hosted editor single-line,
 * unwrapped, borderless and without mapped keys or edit-on-click.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
  /// <summary>
  /// Wrapper to allow the ultralistview column editor to support multiple instances bound to the same column
  /// </summary>
  internal class SubItemEditorOwner : Infragistics.Win.EmbeddableEditorOwnerBase
  {
    #region Private Variables
    /// <summary>
    /// The one column this owner serves for all items; every override reads settings from it.
    /// </summary>
    private UltraListViewSubItemColumn column = null;
    #endregion

    #region Constructors
    internal SubItemEditorOwner(UltraListViewSubItemColumn column)
    {
      this.column = column;
    }
    #endregion

    #region Methods
    #region Public Methods
    /// <summary>
    /// Finds the item's UI element and searches its descendants for the embeddable element tied to
    /// this column. The result is null when the context is not an item or the item has no element.
    /// </summary>
    public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
    {
      UltraListViewItem item = ownerContext as UltraListViewItem;

      UltraListViewItemUIElement element = null == item ? null : item.UIElement;

      return null == element ? null : (element.GetDescendant(typeof(EmbeddableUIElementBase), this.column) as EmbeddableUIElementBase);
    }
    #endregion
    #endregion

    #region EmbeddableEditorOwnerBase Overrides

    #region GetEditor
    /// <summary>
    /// The context is ignored, so every item of the column gets the same resolved editor.
    /// </summary>
    public override EmbeddableEditorBase GetEditor(object ownerContext)
    {
      return this.column.SettingsResolved.Editor;
    }
    #endregion // GetEditor

    #region DesignMode

    /// <summary>
    /// Reads the column's control without a null check, so the column must be attached when this is
    /// queried.
    /// </summary>
    public override bool DesignMode
    {
      get { return this.column.Control.IsDesignMode; }
    }
    #endregion // DesignMode

    #region GetValue
    /// <summary>
    /// The context must be an item. Null is returned when the item holds no sub item for this
    /// column, before the indexer is used.
    /// </summary>
    public override object GetValue(object ownerContext)
    {
      UltraListViewItem item = ownerContext as UltraListViewItem;
      if (!item.SubItems.HasSubItem(this.column))
        return null;

      return item.SubItems[this.column].Value;
    }
    #endregion // GetValue
    #region GetDataType

    public override Type GetDataType(object ownerContext)
    {
      return this.column.DataType;
    }
    #endregion // GetDataType

    #region GetFormatInfo
    /// <summary>
    /// A non-empty column Format replaces the base format, and a non-null column FormatProvider
    /// replaces the base provider, each independently. For example, Format "N2" with no provider
    /// keeps the base provider.
    /// </summary>
    public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
    {
      string formatFromColumn = this.column.Format;
      IFormatProvider providerFromColumn = this.column.FormatProvider;
      string baseFormat = string.Empty;
      IFormatProvider baseProvider = null;

      base.GetFormatInfo(ownerContext, out baseFormat, out baseProvider);

      format = (null != formatFromColumn && formatFromColumn.Length > 0) ? formatFromColumn : baseFormat;
      provider = (null != providerFromColumn) ? providerFromColumn : baseProvider;
    }
    #endregion // GetFormatInfo
    #region GetImageList

    /// <summary>
    /// Null when the column is detached from a control.
    /// </summary>
    public override System.Windows.Forms.ImageList GetImageList(object ownerContext)
    {
      UltraListView listView = this.column.Control;
      return null != listView ? listView.ViewSettings.ImageList : null;
    }
    #endregion // GetImageList
    #region GetImageTransparentColor

    /// <summary>
    /// Transparent is returned when there is no control to supply a color.
    /// </summary>
    public override System.Drawing.Color GetImageTransparentColor(object ownerContext)
    {
      UltraListView listView = this.column.Control;
      return null != listView ? listView.ImageTransparentColorResolved : System.Drawing.Color.Transparent;
    }
    #endregion // GetImageTransparentColor
    #region GetNullText

    /// <summary>
    /// Always reports null text as provided, even when the resolved text is empty, as it is outside
    /// Details and Tiles views.
    /// </summary>
    public override bool GetNullText(object ownerContext, out string nullText)
    {
      nullText = this.column.SettingsResolved.NullText;
      return true;
    }
    #endregion // GetNullText
    #region GetValueList

    /// <summary>
    /// A value list set on the column overrides the base owner's list.
    /// </summary>
    public override IValueList GetValueList(object ownerContext)
    {
      IValueList valueList = this.column.ValueList;
      return null == valueList ? base.GetValueList(ownerContext) : valueList;
    }
    #endregion // GetValueList
    #region IsEnabled

    /// <summary>
    /// Enabled defaults to true when detached; otherwise the control decides per item.
    /// </summary>
    public override bool IsEnabled(object ownerContext)
    {
      UltraListViewItem item = ownerContext as UltraListViewItem;
      UltraListView listView = this.column.Control;
      return null != listView ? listView.ItemSettingsResolved.IsEnabled(item) : true;
    }
    #endregion // IsEnabled
    #region IsMultiLine

    public override bool IsMultiLine(object ownerContext)
    {
      return false;
    }
    #endregion // IsMultiLine
    #region WrapText

    public override bool WrapText(object ownerContext)
    {
      return false;
    }
    #endregion // WrapText
    #region ResolveAppearance
    /// <summary>
    /// Only the Text and AroundText areas are resolved here. Other areas, and a detached column,
    /// return false.
    /// </summary>
    public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.EmbeddableEditorArea area, bool hotTracking, string customArea)
    {
      if (area == Infragistics.Win.EmbeddableEditorArea.AroundText || area == Infragistics.Win.EmbeddableEditorArea.Text)
      {
        UltraListViewItem item = ownerContext as UltraListViewItem;
        UltraListView listView = this.column.Control;

        if (null == listView)
          return false;

        // The item's state drives both the transparency decision and the state-specific sub item
        // appearance below.
        ItemStates state = item.GetItemState(true);
        // With full-row selection and any non-None state, the back color is cleared first so the
        // row's background shows behind the editor.
        if (listView.ItemSettingsResolved.FullRowSelect && ItemStates.None != state)
        {
          // The editor area should always be displayed wiht a transparent backcolor in order to let
          // the background color of the hot tracked-items display through.
          UltraListViewItemAppearanceManager.MakeBackColorTransparent(ref appearance, ref requestedProps);
        }

        listView.ItemSettingsResolved.AppearanceManager.ResolveSubItemAppearance(item, this.column, ref appearance, ref requestedProps, state, ItemAppearanceResolutionContext.EmbeddableEditor);

        return true;
      }

      return false;
    }
    #endregion // ResolveAppearance
    #region GetControl

    public override System.Windows.Forms.Control GetControl(object ownerContext)
    {
      return this.column.Control;
    }
    #endregion // GetControl
    #region EnterEditModeOnClick

    /// <summary>
    /// Clicking a sub item never puts its editor into edit mode.
    /// </summary>
    public override bool EnterEditModeOnClick(object ownerContext)
    {
      return false;
    }
    #endregion // EnterEditModeOnClick
    #region OnEditorBeforeEnterEditMode

    protected internal override bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, EmbeddableUIElementBase element)
    {
      return false;
    }
    #endregion // OnEditorBeforeEnterEditMode
    #region OnEditorMouseDown

    /// <summary>
    /// A link click activates the item and eats the message only if activation succeeds. Other
    /// element clicks are not eaten, and the parent element is notified in every case.
    /// </summary>
    public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
    {
      if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Link)
      {
        UltraListViewItem item = embeddableElem.OwnerContext as UltraListViewItem;
        if (item.Activate())
          e.EatMessage = true;
        else
          e.EatMessage = false;
      }

      else
      {
        e.EatMessage = false;
      }

      e.NotifyParentElement = true;
    }
    #endregion // OnEditorMouseDown

    #region GetBorderStyle
    /// <summary>
    /// Reports an explicit None border so the hosted editor draws no border of its own.
    /// </summary>
    public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
    {
      borderStyle = UIElementBorderStyle.None;
      return true;
    }
    #endregion // GetBorderStyle

    #region IsKeyMapped
    public override bool IsKeyMapped(System.Windows.Forms.Keys keyDataArg, EmbeddableUIElementBase element)
    {
      return false;
    }
    #endregion // IsKeyMapped
    #region GetMaskInfo
    /// <summary>
    /// Mask info from the base owner is used when it is specified. Otherwise there is no mask, with
    /// literals included for display and raw data and clip modes. It always returns true.
    /// </summary>
    public override bool GetMaskInfo(object ownerContext, out string mask, out UltraWinMaskedEdit.MaskMode dataMode, out UltraWinMaskedEdit.MaskMode displayMode, out UltraWinMaskedEdit.MaskMode clipMode)
    {
      string maskFromColumn = null;
      UltraWinMaskedEdit.MaskMode dataModeFromColumn = UltraWinMaskedEdit.MaskMode.Raw;
      UltraWinMaskedEdit.MaskMode displayModeFromColumn = UltraWinMaskedEdit.MaskMode.Raw;
      UltraWinMaskedEdit.MaskMode clipModeFromColumn = UltraWinMaskedEdit.MaskMode.Raw;

      bool maskFromColumnSpecified = base.GetMaskInfo(ownerContext, out maskFromColumn, out dataModeFromColumn, out displayModeFromColumn, out clipModeFromColumn);

      if (maskFromColumnSpecified)
      {
        mask = maskFromColumn;
        displayMode = displayModeFromColumn;
        dataMode = dataModeFromColumn;
        clipMode = clipModeFromColumn;
        return true;
      }

      mask = null;
      displayMode = UltraWinMaskedEdit.MaskMode.IncludeLiterals;
      dataMode = UltraWinMaskedEdit.MaskMode.Raw;
      clipMode = UltraWinMaskedEdit.MaskMode.Raw;
      return true;
    }
    #endregion // GetMaskInfo

    #region UseDefaultEditorCursor
    public override bool UseDefaultEditorCursor(object ownerContext)
    {
      // When hot tracking, the user does not interact with the editor embedded in a listview item,
      // so we want to show the default arrow cursor so that users aren't confused.
      return false;
    }
    #endregion //UseDefaultEditorCursor

    #region GetScrollBarLook
    /// <summary>
    /// Null when the column is detached; otherwise the control's scroll bar look is shared with the
    /// editor.
    /// </summary>
    public override Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
    {
      UltraListView listView = this.column.Control;
      if (null == listView)
        return null;

      return listView.ScrollBarLook;
    }
    #endregion //GetScrollBarLook

    #endregion

    #region Properties

    /// <summary>
    /// Exposes the served column to other list view code.
    /// </summary>
    internal UltraListViewSubItemColumn Column
    {
      get { return this.column; }
    }

    #endregion
  }
}
