/*
 * Helpers for Infragistics UltraGrid and pivot data sources: a large-text column editor, font
 * selection, saving and loading grid and pivot layouts as XML, switching a grid between editable
 * and read-only, and querying visible rows and columns. Layout calls run from the short overloads
 * through UltraGridFriendlyNameGet and the storage-path lookup into the core
 * UltragridLayout_LoadOrSave. That method uses UltraGird_Editierbar to switch editing on around
 * the load or save and then back to the state that first call reported. After each load or save it
 * applies a fixed set of appearance and selection settings, and it collects result messages in a
 * JF_Return_cls object.
 */
using Infragistics.Olap;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.UIControls;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer
{
    [StandardModule()]
    public sealed class JF_Infragistics_UltraWinGrid_Tools_mod
    {
        /// <summary>
        /// Class-wide NLog logger; layout file paths are written at Debug level and load/save
        /// results at Trace level.
        /// </summary>
        private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only LargeTextStyle is handled; any other style leaves the column unchanged.
        /// </summary>
        public static void UltragridColumn_Setup(ref Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn_p, UltragridColumn_Styles_enum UltragridColumn_Style_p)
        {
            switch (UltragridColumn_Style_p)
            {
                case UltragridColumn_Styles_enum.LargeTextStyle:
                    {
                        // A multiline editor without word wrap becomes the column's editor, so
                        // long text keeps its line breaks, Enter adds a new line instead of
                        // leaving the cell, Tab is not taken as text, and a vertical scrollbar is
                        // offered.
                        var ultraTextEditor = new UltraTextEditor();
                        ultraTextEditor.Multiline = true;
                        ultraTextEditor.WordWrap = false;
                        ultraTextEditor.ShowOverflowIndicator = true;
                        ultraTextEditor.AcceptsReturn = true;
                        ultraTextEditor.AcceptsTab = false;
                        ultraTextEditor.Scrollbars = ScrollBars.Vertical;
                        UltraGridColumn_p.EditorComponent = ultraTextEditor;
                        UltraGridColumn_p.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                        UltraGridColumn_p.CellMultiLine = DefaultableBoolean.True;
                        UltraGridColumn_p.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                        UltraGridColumn_p.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
                        UltraGridColumn_p.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                        // The cell font data is handed to UltraGrid_SetFontData to select the
                        // fixed-width font family for this column's cells.
                        var arg0_inFontdata = UltraGridColumn_p.
                                                CellAppearance.
                                                FontData;
                        UltraGrid_SetFontData(ref arg0_inFontdata, FontType_enum.ConstandWith);


                    }

                    break;
            }

        }

        //Wenn die Column mit einer festen, oder variablen Schriftart dargestellt werden soll.
        public static bool UltraGrid_SetFontData(ref FontData FontData_p, FontType_enum FontType_p)
        {

            // Font names are set on this local; if the first assignment throws, the fallback name
            // is tried, and a failure there as well is swallowed.
            var arg0 = FontData_p;

            switch (FontType_p)
            {

                case FontType_enum.ConstandWith:

                    try
                    {
                        arg0.Name = "Consolas";  //only ttf fonts work as expected under WPF, otherwise its blurry!
                    }
                    catch (Exception exCfgT)
                    {
                        try
                        {
                            arg0.Name = "Courier New";
                        }
                        catch (Exception exCfgCNF)
                        {
                        }
                    }

                    break;
                // DynamicWith picks a proportional font, with the same fallback scheme when the
                // first assignment throws.
                case FontType_enum.DynamicWith:

                    try
                    {
                        arg0.Name = "Arial";
                    }
                    catch (Exception exCfgT)
                    {
                        try
                        {
                            arg0.Name = "Microsoft Sans Serif";
                        }
                        catch (Exception exCfgCNF)
                        {
                        }
                    }

                    break;
            }

            // Returns false on every path; a FontType_p value matching neither case changes
            // nothing.
            arg0 = null;
            return false;

        }






        /// <summary>
        /// Shortest overload: no additional name part, no process-state collection and
        /// ObjectClass_enum.unknown, resolved through the five-parameter overload.
        /// </summary>
        public static string UltragridLayout_LoadOrSave(UltraGrid UltraGrid_p, LoadOrSave_Action ActionLoadOrSave_Layout_p)
        {
            return UltragridLayout_LoadOrSave(UltraGrid_p, ActionLoadOrSave_Layout_p, "");
        }
        public static string UltragridLayout_LoadOrSave(UltraGrid UltraGrid_p, LoadOrSave_Action ActionLoadOrSave_Layout_p, string additionalName_p)
        {
            return UltragridLayout_LoadOrSave(UltraGrid_p, ActionLoadOrSave_Layout_p, additionalName_p, null, ObjectClass_enum.unknown);
        }

        /// <summary>
        /// Keeps process state and object class but uses an empty additional name part.
        /// </summary>
        public static string UltragridLayout_LoadOrSave(UltraGrid UltraGrid_p, LoadOrSave_Action ActionLoadOrSave_Layout_p, ProcessState.ProcStateCol procStateCol_p, ObjectClass_enum objectClass_p)
        {
            return UltragridLayout_LoadOrSave(UltraGrid_p, ActionLoadOrSave_Layout_p, "", procStateCol_p, objectClass_p);
        }

        public static string UltragridLayout_LoadOrSave(UltraGrid UltraGrid_p, LoadOrSave_Action ActionLoadOrSave_Layout_p, string additionalName_p, ProcessState.ProcStateCol procStateCol_p, ObjectClass_enum objectClass_p)

        {
            // The layout file location comes from SettingsStoragePaths, built from the grid's
            // control name as reduced by UltraGridFriendlyNameGet together with the action, extra
            // name, process state and object class.
            string name = UltraGridFriendlyNameGet(UltraGrid_p.Name);

            var _with1 = new JF_Return_cls();
            _with1.ResultMsgAdd(string.Format("UltragridLayout:[{0}] Action:[{1}]", name, ActionLoadOrSave_Layout_p.ToString()), "\r\n");
            var LayoutXMLFile = SettingsStoragePaths.GridLayoutFileDefGet(ActionLoadOrSave_Layout_p, name, additionalName_p, procStateCol_p, objectClass_p);

            Debug_NLog.Debug("LayoutXMLFile.File_DPNE: [{0}]", LayoutXMLFile.File_DPNE);

            // The resolved file goes to the core overload with no XML string, so a load there
            // either reads the file or reports it as not found.
            return UltragridLayout_LoadOrSave(UltraGrid_p, ActionLoadOrSave_Layout_p, LayoutXMLFile);
        }
        /// <summary>
        /// Removes "_tbl_", then "UltraGrid", then any remaining underscores; stripping underscores
        /// first would leave "tbl" behind. Example: "UltraGrid_tbl_Report" becomes
        /// "UltraGridReport", then "Report", and the case-insensitive check turns it into
        /// "Reports"; "JobScript" likewise becomes "JobScripts".
        /// </summary>
        public static string UltraGridFriendlyNameGet(string ultraGridName_p)
        {
            ultraGridName_p = ultraGridName_p.Replace("_tbl_", "");
            ultraGridName_p = ultraGridName_p.Replace("UltraGrid", "");
            ultraGridName_p = ultraGridName_p.Replace("_", "");
            //Sonderfall personalisierung
            if (string.Compare(ultraGridName_p, "Report", true) == 0)
            {
                ultraGridName_p = "Reports";
            }
            if (string.Compare(ultraGridName_p, "JobScript", true) == 0)
            {
                ultraGridName_p = "JobScripts";
            }

            return ultraGridName_p;
        }



        /// <summary>
        /// Core layout load or save; on load a given layoutXmlFile takes precedence over layoutXml,
        /// and a save writes only to the file.
        /// </summary>
        public static string UltragridLayout_LoadOrSave(UltraGrid UltraGrid_p, LoadOrSave_Action ActionLoadOrSave_Layout_p, JF_FileDef_cls layoutXmlFile = null, string layoutXml = null)
        {
            var JF_Return = new JF_Return_cls();
            string Result_str;
            // With neither a file nor XML text there is nothing to do, so an empty string is
            // returned before any grid setting is touched.
            if (((layoutXmlFile == null) && (string.IsNullOrEmpty(layoutXml))))
            {
                Result_str = string.Empty;
                return Result_str;
            }
            {
                var _with2 = UltraGrid_p;
                try
                {
                    if (ActionLoadOrSave_Layout_p.Is_Load)
                    {
                        // Editing permissions and the first band's cell color are captured before
                        // loading, because the load switches editing on and the switch back sets
                        // explicit values.
                        var prevAllowUpdate = _with2.DisplayLayout.Override.AllowUpdate;
                        var prevAllowDelete = _with2.DisplayLayout.Override.AllowDelete;
                        var prevAllowAddNew = _with2.DisplayLayout.Override.AllowAddNew;
                        var prevBackColor = _with2.DisplayLayout.Bands[0].Override.CellAppearance.BackColor;
                        // Loading from file requires the file to exist; otherwise the XML string
                        // is tried.
                        if ((layoutXmlFile != null) && (layoutXmlFile.File_Exists))
                        {
                            bool tmp_Bool;

                            // Editing is enabled while the layout is applied; the returned flag
                            // tells whether AllowUpdate was True before, and the second call
                            // restores that on/off state.
                            tmp_Bool = UltraGird_Editierbar(UltraGrid_p, true);
                            _with2.DisplayLayout.LoadFromXml(layoutXmlFile.File_DPNE);
                            var _with3 = JF_Return;
                            _with3.ResultMsgAdd(string.Format("Load Layout.Result:[{0}][OK] from File:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                            Debug_NLog.Trace(_with3.ResultMsgLast);
                            UltraGird_Editierbar(UltraGrid_p, tmp_Bool);
                        }
                        else if (!string.IsNullOrEmpty(layoutXml))
                        {
                            // Only an UltraGridCustomControl takes a layout from a string; for any
                            // other grid this branch does nothing and adds no message.
                            var UltraGridCustomControl_p = UltraGrid_p as UltraGridCustomControl;
                            if (UltraGridCustomControl_p != null)
                            {
                                bool tmp_Bool;

                                tmp_Bool = UltraGird_Editierbar(UltraGrid_p, true);
                                UltraGridCustomControl_p.DisplayLayoutXmlSet(layoutXml);
                                var _with4 = JF_Return;
                                _with4.ResultMsgAdd(string.Format("Load Layout.Result:[{0}][OK] from XML-String", ActionLoadOrSave_Layout_p.StorageScope), "\r\n");
                                Debug_NLog.Trace(_with4.ResultMsgLast);
                                UltraGird_Editierbar(UltraGrid_p, tmp_Bool);
                            }
                        }
                        else
                        {
                            // Reached only with a non-null layoutXmlFile whose file is missing and
                            // no XML text, because the case of no file and no text returned early.
                            var _with5 = JF_Return;
                            _with5.ResultMsgAdd(string.Format("Load Layout.Result:[{0}][ERR] File not found:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                            Debug_NLog.Trace(_with5.ResultMsgLast);
                        }
                        // UltraGird_Editierbar can only set True or False, so a grid whose
                        // AllowUpdate was Default would come back explicitly read-only with the
                        // off color. Example: Default, first call returns false, second call sets
                        // False and Lavender, then this block restores Default and the captured
                        // delete, add-new and back color values.
                        if (prevAllowUpdate == DefaultableBoolean.Default)
                        {
                            _with2.DisplayLayout.Override.AllowUpdate = prevAllowUpdate;
                            _with2.DisplayLayout.Override.AllowDelete = prevAllowDelete;
                            _with2.DisplayLayout.Override.AllowAddNew = prevAllowAddNew;
                            _with2.DisplayLayout.Bands[0].Override.CellAppearance.BackColor = prevBackColor;
                        }
                    }
                    else if ((ActionLoadOrSave_Layout_p.Is_Save))
                    {
                        // Saving needs at least one column in the root row band; otherwise nothing
                        // is written and no message is added.
                        if (((_with2.Rows != null)) && _with2.Rows.Band.Columns.Count > 0)
                        {
                            bool tmp_Bool;
                            tmp_Bool = UltraGird_Editierbar(UltraGrid_p, true);

                            // An empty path skips writing, but editing is still switched back
                            // afterwards.
                            if (!string.IsNullOrEmpty(layoutXmlFile.File_DPNE))
                            {
                                _with2.DisplayLayout.SaveAsXml(layoutXmlFile.File_DPNE);
                                var _with6 = JF_Return;
                                _with6.ResultMsgAdd(string.Format("Save Layout.Result:[{0}][OK] to File:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                                Debug_NLog.Trace(_with6.ResultMsgLast);
                            }

                            UltraGird_Editierbar(UltraGrid_p, tmp_Bool);
                        }
                    }
                }
                catch (Exception exCfg)
                {
                    // The exception is recorded on the result object and processing continues, so
                    // the standard settings below are still applied after a failed load or save.
                    JF_Return.Ex = exCfg;
                }

                try
                {
                    if ((ActionLoadOrSave_Layout_p.Is_Load))
                    {
                        // Setup Columns for VALSALOR special
                        UltraGridCustomControl UltraGrid_JF_p = null;
                        // After a load, calculated columns are removed when CTypeTry reports the
                        // grid as an UltraGridCustomControl.
                        if (JF_Tools.CTypeTry<UltraGridCustomControl>(UltraGrid_p, ref UltraGrid_JF_p))
                        {
                            UltraGrid_JF_p.RemoveCalculatedColumns();
                        }
                    }

                    // Everything from here runs after each load and save and is assigned after the
                    // layout XML, so these look and selection settings replace whatever the saved
                    // layout carried for the same properties.
                    foreach (UltraGridBand UltraGridBand in _with2.DisplayLayout.Bands)
                    {
                        {
                            UltraGridBand.Override.AllowColMoving = AllowColMoving.WithinBand;
                        }
                    }
                    var _with7 = _with2.DisplayLayout.Override;
                    _with7.SpecialRowSeparator = SpecialRowSeparator.FixedRows;
                    _with7.SpecialRowSeparatorAppearance.BackColor = Color.Aquamarine;

                    _with7.FixedRowAppearance.BackColor = Color.Gold;
                    _with7.FilterCellAppearance.ResetBackColor();
                    _with7.FilterCellAppearanceActive.BackColor = Color.Gold;
                    _with7.FilterClearButtonAppearance.ResetBackColor();
                    _with7.FilterOperatorAppearance.ResetBackColor();
                    _with7.SummaryFooterAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    _with7.SummaryValueAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    _with7.SummaryFooterCaptionAppearance.BackColor = Color.Cyan;
                    // Copying several cells includes the column headers.
                    _with7.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;

                    _with7.CellClickAction = CellClickAction.Default;
                    _with7.RowSelectorAppearance.Reset();
                    _with7.SelectedRowAppearance.Reset();
                    _with7.SelectedRowAppearance.BackColor = Color.Blue;
                    _with7.SelectedRowAppearance.BorderColor = Color.Black;
                    _with7.ActiveRowAppearance.Reset();


                    _with7.RowSelectorStyle = HeaderStyle.Default;
                    // Row selectors are shown with a column chooser button in their header, and
                    // rows and columns use extended drag selection.
                    _with7.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
                    _with7.RowSelectors = DefaultableBoolean.True;
                    _with7.FixedRowIndicator = FixedRowIndicator.None;
                    _with7.AllowColMoving = AllowColMoving.WithinBand;
                    _with7.SelectTypeRow = SelectType.ExtendedAutoDrag;
                    _with7.SelectTypeCol = SelectType.ExtendedAutoDrag;



                    _with2.DisplayLayout.UseFixedHeaders = true;



                }
                catch (Exception exCfg)
                {
                    // A failure in this block returns the collected messages at once, without the
                    // Ctrl check below.
                    JF_Return.Ex = exCfg;
                    Result_str = JF_Return.ResultMsgEvaluate;
                    return Result_str;
                }

                // Anzeigemsgs
                if ((Control.ModifierKeys == Keys.Control))
                {
                    // Messages are returned only when the Ctrl key is held at this moment;
                    // otherwise the caller gets an empty string, even after an error was recorded
                    // above.
                    Result_str = JF_Return.ResultMsgEvaluate;
                    return Result_str;
                }
                Result_str = "";

                return Result_str;
            }

        }


        /// <summary>
        /// Pivot counterpart of the grid layout routine: a load passes the whole file text to
        /// LoadCustomizations, and a save writes the SaveCustomizations output to the file. Errors
        /// are kept on the returned object rather than thrown, and FlatDataSource_p is not
        /// reassigned.
        /// </summary>
        public static JF_Return_cls PivotLayout_LoadOrSave(ref Infragistics.Olap.FlatData.FlatDataSource FlatDataSource_p, LoadOrSave_Action ActionLoadOrSave_Layout_p, JF_FileDef_cls layoutXmlFile)
        {

            var JF_Return = new JF_Return_cls();
            try
            {
                if (ActionLoadOrSave_Layout_p.Is_Load)
                {
                    if (layoutXmlFile.File_Exists)
                    {
                        FlatDataSource_p.LoadCustomizations(File.ReadAllText(layoutXmlFile.File_DPNE));
                        JF_Return.ResultMsgAdd(string.Format("Load Layout.Result:[{0}][OK] from File:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                        Debug_NLog.Trace(JF_Return.ResultMsgLast);
                    }
                    else
                    {
                        JF_Return.ResultMsgAdd(string.Format("Load Layout.Result:[{0}][ERR] File not found:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                        Debug_NLog.Trace(JF_Return.ResultMsgLast);
                    }
                }
                else if ((ActionLoadOrSave_Layout_p.Is_Save))
                {
                    // A save with an empty path writes nothing and adds no message.
                    if ((layoutXmlFile.File_DPNE.CompareTo("") != 0))
                    {
                        File.WriteAllText(layoutXmlFile.File_DPNE, FlatDataSource_p.SaveCustomizations());
                        JF_Return.ResultMsgAdd(string.Format("Save Layout.Result:[{0}][OK] to File:[{1}]", ActionLoadOrSave_Layout_p.StorageScope, layoutXmlFile.File_DPNE), "\r\n");
                        Debug_NLog.Trace(JF_Return.ResultMsgLast);
                    }
                }
            }
            catch (Exception exCfg)
            {
                JF_Return.Ex = exCfg;
            }
            return JF_Return;

        }

        /// <summary>
        /// Default colors: white when editable, lavender when read-only.
        /// </summary>
        public static bool UltraGird_Editierbar(UltraGrid UltraGrid_p, bool Enable_p)
        {
            return UltraGird_Editierbar(UltraGrid_p, Enable_p, Color.White, Color.Lavender);
        }

        /// <summary>
        /// Admin variant with a light green editable color; the read-only color stays lavender.
        /// </summary>
        public static bool UltraGird_EditierbarAdminMode(UltraGrid UltraGrid_p, bool Enable_p)
        {
            Color OFFBackColor = Color.Lavender;
            Color ONBackColor = ColorTranslator.FromHtml("#C0FF90");
            ONBackColor = ColorTranslator.FromHtml("#D0FFC0");
            return UltraGird_Editierbar(UltraGrid_p, Enable_p, ONBackColor, OFFBackColor);
        }

        /// <summary>
        /// Switches the whole grid between editable and read-only and returns whether AllowUpdate
        /// was True before the call, so callers can pass that value back later to restore the
        /// earlier state. Only the first band's cell background is recolored to show the mode.
        /// </summary>
        public static bool UltraGird_Editierbar(UltraGrid UltraGrid_p, bool Enable_p, Color ONBackColor_p, Color OffBackColor_p)
        {
            bool Return_bool;

            Return_bool = false;
            if ((UltraGrid_p.DisplayLayout.Override.AllowUpdate == DefaultableBoolean.True))
            {
                Return_bool = true;
            }

            if ((Enable_p))
            {
                UltraGrid_p.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
                UltraGrid_p.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
                UltraGrid_p.DisplayLayout.Override.AllowAddNew = AllowAddNew.TemplateOnBottom;
                var _with9 = UltraGrid_p;
                // With an active cell, the grid steps to the next cell and back before entering
                // edit mode under the new permissions.
                if ((_with9.ActiveCell != null))
                {
                    _with9.PerformAction(UltraGridAction.NextCell);
                    _with9.PerformAction(UltraGridAction.PrevCell);
                    _with9.PerformAction(UltraGridAction.EnterEditMode);
                    // For non-boolean cells that did enter edit mode, the selection collapses to a
                    // caret at the former selection length. Example: with all of "abc" selected,
                    // SelLength is 3, so SelStart becomes 3 and SelLength 0, leaving the caret
                    // after "c".
                    if (((_with9.ActiveCell.Value != null))
                                && _with9.ActiveCell.Value.GetType() != typeof(bool)
                                && _with9.ActiveCell.IsInEditMode)
                    {
                        _with9.ActiveCell.SelStart = _with9.ActiveCell.SelLength;
                        _with9.ActiveCell.SelLength = 0;
                    }
                }

                UltraGrid_p.DisplayLayout.Bands[0].Override.CellAppearance.BackColor = ONBackColor_p;
            }
            else
            {
                var _with10 = UltraGrid_p;
                // A cell still being edited leaves edit mode before permissions are withdrawn.
                if ((_with10.ActiveCell != null) && _with10.ActiveCell.IsInEditMode)
                {
                    _with10.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }
                UltraGrid_p.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                UltraGrid_p.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                UltraGrid_p.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;

                UltraGrid_p.DisplayLayout.Bands[0].Override.CellAppearance.BackColor = OffBackColor_p;
            }

            return Return_bool;
        }


        /// <summary>
        /// True only with a data source, an active row and at least one row passing the filter; a
        /// grid with rows but no active row reports false.
        /// </summary>
        public static bool Ultragrid_HasVisibelDataRows(UltraGrid UltraGrid_p)
        {
            bool Return_bool;

            var _with11 = UltraGrid_p;
            if ((_with11.DataSource == null))
            {
                Return_bool = false;
            }
            else if ((_with11.ActiveRow == null))
            {
                Return_bool = false;
                //Sichtbare Rows
            }
            else if (_with11.Rows.FilteredInRowCount == 0)
            {
                Return_bool = false;
            }
            else
            {
                Return_bool = true;
            }

            return Return_bool;
        }

        /// <summary>
        /// Walks the root band from the first visible column of the active column scroll region
        /// along the next-visible relation, so columns come in display order; the list is empty
        /// when no first visible column is found.
        /// </summary>
        public static IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridColumn> Ultragrid_VisibleColumnsGet(Infragistics.Win.UltraWinGrid.UltraGrid Ultragrid_Obj)
        {
            var Columns = new List<Infragistics.Win.UltraWinGrid.UltraGridColumn>();

            var columnloop_ultragridcolumnn = Ultragrid_Obj.DisplayLayout.Bands[0].GetFirstVisibleCol(Ultragrid_Obj.ActiveColScrollRegion, true);
            for (; columnloop_ultragridcolumnn != null; columnloop_ultragridcolumnn = columnloop_ultragridcolumnn.GetRelatedVisibleColumn(Infragistics.Win.UltraWinGrid.VisibleRelation.Next))
            {
                Columns.Add(columnloop_ultragridcolumnn);
            }

            return Columns;
        }




    }

}
