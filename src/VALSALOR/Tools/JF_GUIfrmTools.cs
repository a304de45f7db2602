/*
 * Stores and restores a WinForms application's window layout and control state in a per-user
 * registry key, and keeps its identity values (base segment, titles, process ID, version string,
 * work instance name) with fallbacks for unset values. Each save/restore method builds a value
 * name from the control's Name plus a fixed suffix, then either reads that value from
 * MyApplSoftwareRegKey and applies it, or writes the current value back, depending on the
 * LoadOrSave_Action. The registry path itself comes from MyApplBase_PP, MyAppl_TitleLong and
 * MyAppl_WorkInstanceNameFull, so those should be set before the first load or save. Some setters
 * also register their value in the shared Unity container.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using Unity;
using System.Collections.ObjectModel;

namespace VALSALOR.Tools
{
    public class JF_GUIfrmTools
    {
        /// <summary>
        /// Fallback base segment; the constructor sets it, and MyApplBase_PP returns it whenever no
        /// non-empty base was assigned.
        /// </summary>
        private string _MySolutionBase_PP;
        private string MyApplBase_PP_lp;
        private string _MyAppl_TitleLong;
        private string _MyAppl_TitleShort;
        /// <summary>
        /// Computed once in the constructor from the machine name and a compact timestamp;
        /// MyAppl_ProcessID returns it until a non-empty ID is set.
        /// </summary>
        private string MyAppl_ProcessID_default;
        private string MyAppl_ProcessID_lp;
        private string MyAppl_Title_lp;
        private string MyAppl_WorkInstanceNameFull_lp;
        /// <summary>
        /// While this is null, MyApplSoftwareRegKey opens a fresh key from the path properties on
        /// every read instead.
        /// </summary>
        private RegistryKey MyApplSoftwareRegKey_lp;
        private JF_Msgbox MyAppl_MsgBox_lp;
        private ReadOnlyCollection<string> MyAppl_CommandLineArgs_lp;

        public JF_GUIfrmTools(
            string MyAppl_TitleLong_p,
            string MyAppl_TitleShort_p,
            string MyAppl_WorkInstanceNameFull_p
        )
        {
            // Set before the titles, so MyApplBase_PP already has its fallback; the two title
            // fields start as empty strings rather than null.
            this.MySolutionBase_PP = "JobManagerV3";
            this._MyAppl_TitleLong = "";
            this._MyAppl_TitleShort = "";
            this.MyAppl_ProcessID_default =
                My.MyProject.Computer.Name
                + "_"
                + JF_ToolsFile.DateTimeCompact(
                    DateAndTime.Now,
                    JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHMS
                )
            ;

            // Assigned through the properties; the work instance name becomes the last segment of
            // the registry path.
            this.MyAppl_TitleLong = MyAppl_TitleLong_p;
            this.MyAppl_TitleShort = MyAppl_TitleShort_p;
            this.MyAppl_WorkInstanceNameFull = MyAppl_WorkInstanceNameFull_p;
        }

        public string MySolutionBase_PP
        {
            get
            {
                return this._MySolutionBase_PP;
            }

            set
            {
                this._MySolutionBase_PP = value;
            }
        }
        public string MyAppl_TitleLong
        {
            get
            {
                return this._MyAppl_TitleLong;
            }

            set
            {
                this._MyAppl_TitleLong = value;
            }
        }
        public string MyAppl_TitleShort
        {
            get
            {
                return this._MyAppl_TitleShort;
            }

            set
            {
                this._MyAppl_TitleShort = value;
            }
        }

        /// <summary>
        /// Outcome codes for a dialog: 0 for no button, 1 for OK, and -999 for cancel.
        /// </summary>
        public enum ButtonClickedEvent_enum
        {
            No_Button_Clicked = 0,
            Ok_Button_Clicked = 1,
            Cancle_Clicked = -999
        }

        /// <summary>
        /// Walks the control tree with an explicit stack instead of recursion and yields lazily as
        /// the caller enumerates. Children are pushed in collection order and popped last-first, so
        /// siblings come out in reverse order: for a root with children A and B, B and its subtree
        /// are yielded before A. The root itself is yielded only when includeRootControl is true.
        /// </summary>
        public static IEnumerable<Control> GetChildControls(
            Control rootControl,
            bool includeRootControl = false
        )
        {
            var stack = new Stack<Control>();
            stack.Push(rootControl);

            Control _tempControl;
            while (stack.Count > 0)
            {
                _tempControl = stack.Pop();
                if (includeRootControl || _tempControl != rootControl)
                    yield return _tempControl;
                // Controls is enumerated untyped, so each item is checked before the cast and
                // anything that is not a Control is skipped.
                foreach (var control in _tempControl.Controls)
                    if (control is Control)
                        stack.Push((Control)control);
            }
        }

        /// <summary>
        /// Handles height first, then width; both use the key form Name_extend_Control_Height or
        /// Name_extend_Control_Width.
        /// </summary>
        public void ControlOrg_WidthHeight(
            LoadOrSave_Action LoadOrSave_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            ControlOrg_Height(LoadOrSave_p, Control_p, Control_NameExtend_p);
            ControlOrg_Width(LoadOrSave_p, Control_p, Control_NameExtend_p);
        }

        /// <summary>
        /// Adds left and top to the size handling; the position keys put the extension first
        /// (extend__Name), while the size keys put it last (Name_extend).
        /// </summary>
        public void ControlOrg_WidthHeight_XYPos(
            LoadOrSave_Action LoadOrSave_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            ControlOrg_Height(LoadOrSave_p, Control_p, Control_NameExtend_p);
            ControlOrg_Width(LoadOrSave_p, Control_p, Control_NameExtend_p);

            ControlOrg_PosLeft(LoadOrSave_p, Control_p, Control_NameExtend_p);
            ControlOrg_PosTop(LoadOrSave_p, Control_p, Control_NameExtend_p);
        }

        /// <summary>
        /// Key example: the name grid1 with extension Main becomes Main__grid1_Control_PosLeft, and
        /// without an extension it becomes grid1_Control_PosLeft.
        /// </summary>
        public void ControlOrg_PosLeft(
            LoadOrSave_Action LoadOrSave_Action_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            string _Control_NameExtend_lp = Control_p.Name.ToString();
            // Operators.CompareString is the VB string comparison, under which null equals an
            // empty string, so null and "" both mean no extension.
            if (Operators.CompareString(Control_NameExtend_p, "", false) != 0)
            {
                _Control_NameExtend_lp = Control_NameExtend_p + "__"
                + _Control_NameExtend_lp;
            }

            _Control_NameExtend_lp = _Control_NameExtend_lp + "_Control_PosLeft";

            switch (LoadOrSave_Action_p)
            {
                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                    {
                        // A missing value comes back as null, which Conversions.ToInteger turns
                        // into 0, so a control with no stored position is placed at the left edge.
                        int _MaxLeftOffset_lp = Conversions.ToInteger(
                            MyApplSoftwareRegKey
                                .GetValue(_Control_NameExtend_lp)
                        )
                        ;
                        // Discards positions that leave less than 100 pixels inside the summed
                        // width of all screens. With working widths 1920 and 1280 the limit is
                        // 3200, so a stored 3150 (3250 >= 3200) resets to 0, while 3000 is kept.
                        if (_MaxLeftOffset_lp + 100 >= this.ScreenInfoXMax())
                        {
                            _MaxLeftOffset_lp = 0;
                        }

                        // Negative stored values, from a window partly off the left edge, are
                        // clamped to 0.
                        Control_p.Left = Math.Max(_MaxLeftOffset_lp, 0);
                        break;
                    }

                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                    {
                        // Left is stored unclamped; clamping happens only on load.
                        MyApplSoftwareRegKey.SetValue(
                            _Control_NameExtend_lp,
                            Control_p.Left
                        );
                        break;
                    }
            }
        }

        public void ControlOrg_PosTop(
            LoadOrSave_Action LoadOrSave_Action_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            string _Control_NameExtend_lp = Control_p.Name.ToString();
            if (Operators.CompareString(Control_NameExtend_p, "", false) != 0)
            {
                _Control_NameExtend_lp = Control_NameExtend_p + "__"
                + _Control_NameExtend_lp;
            }

            _Control_NameExtend_lp = _Control_NameExtend_lp + "_Control_PosTop";

            switch (LoadOrSave_Action_p)
            {
                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                    {
                        int _MaxTopOffset_lp = Conversions.ToInteger(
                            MyApplSoftwareRegKey
                                .GetValue(_Control_NameExtend_lp)
                        )
                        ;
                        // The limit is the smallest working height among the screens. With heights
                        // 1040 and 984 the limit is 984, so a stored 900 (1000 >= 984) resets to
                        // 0.
                        if (_MaxTopOffset_lp + 100 >= this.ScreenInfoYminHeightOfallScreens())
                        {
                            _MaxTopOffset_lp = 0;
                        }

                        Control_p.Top = Math.Max(_MaxTopOffset_lp, 0);
                        break;
                    }

                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                    {
                        // Unlike the left position, top is clamped before saving, so a negative
                        // top is stored as 0.
                        MyApplSoftwareRegKey.SetValue(
                            _Control_NameExtend_lp,
                            Math.Max(Control_p.Top, 0)
                        );
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds up the working-area widths of all screens, with taskbars excluded, as if they stood
        /// side by side; their actual positions are not used.
        /// </summary>
        private int ScreenInfoXMax()
        {
            int _MaxXofallScreens = 0;
            var SystemScreenInfo = Screen.AllScreens;
            int ArrayIndex = 0;
            for (int ArrayIndex_loopTo = 
                SystemScreenInfo.GetUpperBound(0); ArrayIndex <= ArrayIndex_loopTo; ArrayIndex++)
                _MaxXofallScreens = _MaxXofallScreens 
                + SystemScreenInfo[ArrayIndex].WorkingArea.Size.Width;
            return _MaxXofallScreens;
        }

        /// <summary>
        /// Starts from the first screen's working height and takes the minimum over all screens.
        /// </summary>
        private int ScreenInfoYminHeightOfallScreens()
        {
            int _MinHeightXofallScreens = 0;
            var SystemScreenInfo = Screen.AllScreens;
            _MinHeightXofallScreens 
                = SystemScreenInfo[0].WorkingArea.Size.Height;
            int ArrayIndex = 0;
            for (int ArrayIndex_loopTo = 
                SystemScreenInfo.GetUpperBound(0); ArrayIndex <= ArrayIndex_loopTo; ArrayIndex++)
                _MinHeightXofallScreens = 
                    Math.Min(
                        _MinHeightXofallScreens, 
                        SystemScreenInfo[ArrayIndex].WorkingArea.Size.Height
                    );
            return _MinHeightXofallScreens;
        }

        /// <summary>
        /// Reads or writes a named string value. On load, a missing value makes GetValue return
        /// null, so ToString throws, the catch swallows it and Value stays empty. On save, Value is
        /// never assigned. In both cases the method returns ValueDefault, so a save call returns
        /// the default rather than the saved value.
        /// </summary>
        public string VarOrg_SaveRestore_Value(
            LoadOrSave_Action doLoadOrSave,
            string VarName,
            string ValueToSaveInRegestry,
            string ValueDefault
        )
        {
            string _VarName_lp = VarName;
            string Value = "";
            try
            {
                switch (doLoadOrSave)
                {
                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                        {
                            Value = MyApplSoftwareRegKey.GetValue(_VarName_lp).ToString();
                            break;
                        }

                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                        {
                            MyApplSoftwareRegKey.SetValue(_VarName_lp, ValueToSaveInRegestry);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Records the exception in the VB Err object and clears it at once, so any
                // registry failure is swallowed.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            //Wenn zum lesen keine Datei vorhanden ist, dann Default-Wert verwenden
            if (Operators.CompareString(Value, "", false) == 0)
            {
                // An empty string that was actually stored is also replaced by the default.
                Value = ValueDefault;
            }

            return Value;
        }

        /// <summary>
        /// Restores or saves Text under Name_Control_Text. If the value is missing, ToString on
        /// null throws, and the catch leaves the current Text unchanged.
        /// </summary>
        public void ControlOrg_SaveRestore_WinControl(
            LoadOrSave_Action doLoadOrSave,
            Control Control_in
        )
        {
            string _Control_NameExtend_SaveRestore_lp = Control_in.Name.ToString() + "_Control_Text";

            try
            {
                switch (doLoadOrSave)
                {
                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                        {
                            Control_in.Text =
                            MyApplSoftwareRegKey
                            .GetValue(_Control_NameExtend_SaveRestore_lp)
                               .ToString();
                            break;
                        }

                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                        {
                            MyApplSoftwareRegKey.SetValue(
                                _Control_NameExtend_SaveRestore_lp,
                                Control_in.Text
                            );
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Same key form and behaviour as the Control overload; ToolStripComboBox is a
        /// ToolStripItem rather than a Control, so it needs its own overload.
        /// </summary>
        public void ControlOrg_SaveRestore_WinControl_ToolStripComboBox(
            LoadOrSave_Action doLoadOrSave,
            ToolStripComboBox Control_in
        )
        {
            string _Control_NameExtend_SaveRestore_lp = Control_in.Name.ToString() + "_Control_Text";

            try
            {
                switch (doLoadOrSave)
                {
                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                        {
                            Control_in.Text =
                            MyApplSoftwareRegKey
                            .GetValue(_Control_NameExtend_SaveRestore_lp)
                            .ToString();
                            break;
                        }

                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                        {
                            MyApplSoftwareRegKey.SetValue(
                                _Control_NameExtend_SaveRestore_lp,
                                Control_in.Text
                            )
                            ;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Save writes the picker's Value and its Checked state under two keys, Name_Control_Value
        /// and Name_Control_CheckedValue; load reads back only the checked state.
        /// </summary>
        public void ControlOrg_SaveRestore_DateTimePicker(
            LoadOrSave_Action doLoadOrSave,
            DateTimePicker DateTimePicker_In
        )
        {
            string _Control_NameExtend_SaveRestore_lp = System.Convert.ToString(DateTimePicker_In.Name + "_Control_Value");
            string _Control_NameExtend_SaveRestore_lp_Checkbox = System.Convert.ToString(DateTimePicker_In.Name + "_Control_CheckedValue");
            try
            {
                switch (doLoadOrSave)
                {
                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                        {
                            if (MyApplSoftwareRegKey
                                    .GetValue(_Control_NameExtend_SaveRestore_lp_Checkbox) != null)
                            {
                                // bool.ToString writes True or False and this comparison ignores
                                // case, so only a stored True checks the box. Any other text, or
                                // no value at all, leaves it unchecked.
                                if (Operators
                                .CompareString(MyApplSoftwareRegKey
                                                            .GetValue(_Control_NameExtend_SaveRestore_lp_Checkbox).ToString(), "True", true) == 0)
                                {
                                    DateTimePicker_In.Checked = true;
                                }
                                else
                                {
                                    DateTimePicker_In.Checked = false;
                                }
                            }
                            else
                            {
                                DateTimePicker_In.Checked = false;
                            }

                            break;
                        }

                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                        {
                            // SetValue stores a DateTime as its string form.
                            MyApplSoftwareRegKey.SetValue(
                                _Control_NameExtend_SaveRestore_lp,
                                DateTimePicker_In.Value
                            );
                            MyApplSoftwareRegKey.SetValue(
                                _Control_NameExtend_SaveRestore_lp_Checkbox,
                                DateTimePicker_In.Checked.ToString()
                            )
                            ;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Persists the menu item's Checked state, even though the key ends in _Control_Text. On
        /// load the stored value is converted to Boolean by JF_Tools.CTypeTryDefault, with false
        /// passed as the default.
        /// </summary>
        public void ControlOrg_SaveRestore_ToolStripMenuItem(
            LoadOrSave_Action doLoadOrSave,
            ToolStripMenuItem Control_in
        )
        {
            string _Control_NameExtend_SaveRestore_lp = Control_in.Name.ToString() + "_Control_Text";
            try
            {
                switch (doLoadOrSave)
                {
                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                        {
                            bool _CheckedDefault_lp = false;
                            Control_in.Checked =
                                JF_Tools.CTypeTryDefault<Boolean>(
                                    MyApplSoftwareRegKey
                            .GetValue(_Control_NameExtend_SaveRestore_lp),
                                    ref _CheckedDefault_lp
                            )
                            ;
                            break;
                        }

                    case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                        {
                            // SetValue stores the bool as the string True or False.
                            MyApplSoftwareRegKey.SetValue(
                                _Control_NameExtend_SaveRestore_lp,
                                Control_in.Checked
                            )
                            ;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Applies a stored height only when it is positive. A missing value converts to 0 and
        /// leaves the current height, and so does a stored 0 or negative number.
        /// </summary>
        public void ControlOrg_Height(
            LoadOrSave_Action LoadOrSave_Action_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            string _Control_NameExtend_lp = Control_p.Name.ToString();
            if (Operators.CompareString(Control_NameExtend_p, "", false) != 0)
            {
                // Key example: grid1 with extension Main becomes grid1_Main_Control_Height.
                _Control_NameExtend_lp = _Control_NameExtend_lp + "_"
                + Control_NameExtend_p;
            }

            _Control_NameExtend_lp = _Control_NameExtend_lp + "_Control_Height";

            switch (LoadOrSave_Action_p)
            {
                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                    {
                        int _Height_lp = Conversions.ToInteger(
                            MyApplSoftwareRegKey
                                .GetValue(_Control_NameExtend_lp)
                        )
                        ;
                        if (_Height_lp > 0)
                        {
                            Control_p.Height = _Height_lp;
                        }

                        break;
                    }

                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                    {
                        // Height is an int, which SetValue stores as a DWORD value.
                        MyApplSoftwareRegKey.SetValue(
                            _Control_NameExtend_lp,
                            Control_p.Height
                        );
                        break;
                    }
            }
        }

        /// <summary>
        /// The key is "Name[_extend]_Control_Width", matching the key shape used for the height.
        /// </summary>
        public void ControlOrg_Width(
            LoadOrSave_Action LoadOrSave_Action_p,
            Control Control_p,
            string Control_NameExtend_p = ""
        )
        {
            string _Control_NameExtend_lp = Control_p.Name.ToString();
            if (Operators.CompareString(Control_NameExtend_p, "", false) != 0)
            {
                _Control_NameExtend_lp = _Control_NameExtend_lp + "_"
                + Control_NameExtend_p;
            }

            _Control_NameExtend_lp = _Control_NameExtend_lp + "_Control_Width";

            switch (LoadOrSave_Action_p)
            {
                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultLoad:
                    {
                        int _Width_lpError = Conversions.ToInteger(
                            MyApplSoftwareRegKey
                .GetValue(_Control_NameExtend_lp)
                        )
                        ;
                        // Same rule as for height: only a positive stored width is applied.
                        if (_Width_lpError > 0)
                        {
                            Control_p.Width = _Width_lpError;
                        }

                        break;
                    }

                case LoadOrSave_Action a_l when a_l == LoadOrSave_Action.UserDefaultSave:
                    {
                        MyApplSoftwareRegKey.SetValue(
                            _Control_NameExtend_lp,
                            Control_p.Width
                        )
                        ;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the explicitly set base if it is non-empty, otherwise the solution base from the
        /// constructor. The setter also registers the raw value in the Unity container under the
        /// name MyApplBase_TP, even a null or empty one for which the getter falls back.
        /// </summary>
        public string MyApplBase_PP
        {
            get
            {
                if (Operators.CompareString(MyApplBase_PP_lp, string.Empty, false) != 0)
                {
                    return MyApplBase_PP_lp;
                }
                else
                {
                    return MySolutionBase_PP;
                }
            }
            set
            {
                MyApplBase_PP_lp = value;
                JF_Unity.RegisterInstance(GetUnityContainer(), "MyApplBase_TP",MyApplBase_PP_lp);
            }
        }
        /// <summary>
        /// Falls back to the machine-name-plus-timestamp value fixed at construction, so the ID
        /// stays constant for this object's lifetime until overridden.
        /// </summary>
        public string MyAppl_ProcessID
        {
            get
            {
                if (Operators.CompareString(MyAppl_ProcessID_lp, string.Empty, false) != 0)
                {
                    return MyAppl_ProcessID_lp;
                }
                else
                {
                    return MyAppl_ProcessID_default;
                }
            }
            set
            {
                MyAppl_ProcessID_lp = value;
            }
        }
        /// <summary>
        /// Builds a display version from the assembly version: minor is padded to two digits, and
        /// build is padded to four digits and split into two pairs. Example: 3.5.1234.7 gives V3.05
        /// (Build:12.34.7), and build 56 shows as 00.56. A build above 9999 is not padded, so 12345
        /// shows as 12.34.
        /// </summary>
        public string MyAppl_Ver
        {
            get
            {
                return "V"
                    + My.MyProject.Application.Info.Version.Major.ToString()
                    + "."
                    + My.MyProject.Application.Info.Version.Minor.ToString("00")
                    + " (Build:"
                    + My.MyProject.Application.Info.Version.Build.ToString()
                            .PadLeft(4, Conversions.ToChar("0")).Substring(0, 2)
                    + "."
                    + My.MyProject.Application.Info.Version.Build.ToString()
                            .PadLeft(4, Conversions.ToChar("0")).Substring(2, 2)
                    + "."
                    + My.MyProject.Application.Info.Version.Revision.ToString()
                    + ")"
                    ;
            }
        }

        /// <summary>
        /// Returns the explicit title if a non-empty one was set, otherwise the long title.
        /// </summary>
        public string MyAppl_Title
        {
            get
            {
                if (Operators.CompareString(MyAppl_Title_lp, "", false) != 0)
                {
                    return MyAppl_Title_lp;
                }
                else
                {
                    return MyAppl_TitleLong;
                }
            }
            set
            {
                MyAppl_Title_lp = value;
            }
        }

        /// <summary>
        /// Returns the fixed name Development_WorkInst_DesignTime while no non-empty name was
        /// given; whichever name is returned becomes the last segment of the registry path.
        /// </summary>
        public string MyAppl_WorkInstanceNameFull
        {
            get
            {
                if (Operators.CompareString(MyAppl_WorkInstanceNameFull_lp, "", false) != 0)
                {
                    return MyAppl_WorkInstanceNameFull_lp;
                }
                else
                {
                    return "Development_WorkInst_DesignTime";
                }
            }
            set
            {
                MyAppl_WorkInstanceNameFull_lp = value;
            }
        }

        /// <summary>
        /// Without an assigned key, every read calls CreateSubKey on
        /// HKEY_CURRENT_USER\Software\base\long title\work instance. That call opens the key, or
        /// creates it if missing, and returns a new RegistryKey object each time. The save/restore
        /// methods read this property once per registry access; assigning a key makes them all use
        /// that key instead.
        /// </summary>
        public RegistryKey MyApplSoftwareRegKey
        {
            get
            {
                if (MyApplSoftwareRegKey_lp != null)
                {
                    return MyApplSoftwareRegKey_lp;
                }
                else
                {
                    return My.MyProject.Computer.Registry.CurrentUser.CreateSubKey(
                        "Software\\"
                        + MyApplBase_PP + "\\"
                        + MyAppl_TitleLong + "\\"
                        + MyAppl_WorkInstanceNameFull
                    );
                }
            }
            set
            {
                MyApplSoftwareRegKey_lp = value;
            }
        }

        /// <summary>
        /// Without an assigned message box, each read builds a new JF_Msgbox with the argument
        /// DesignTime; nothing is cached.
        /// </summary>
        public JF_Msgbox MyAppl_MsgBox
        {
            get
            {
                if (MyAppl_MsgBox_lp != null)
                {
                    return MyAppl_MsgBox_lp;
                }
                else
                {
                    return new JF_Msgbox("DesignTime");
                }
            }
            set
            {
                MyAppl_MsgBox_lp = value;
            }
        }

        /// <summary>
        /// Never returns null: without an assigned list, each read returns a new empty read-only
        /// collection. The setter also registers the list in Unity under MyAppl_CommandLineArgs.
        /// </summary>
        public ReadOnlyCollection<string> MyAppl_CommandLineArgs
        {
            get
            {
                if (MyAppl_CommandLineArgs_lp != null)
                {
                    return MyAppl_CommandLineArgs_lp;
                }
                else
                {
                    return new ReadOnlyCollection<string>(new List<string>());
                }
            }
            set
            {
                MyAppl_CommandLineArgs_lp = value;
                JF_Unity.RegisterInstance(GetUnityContainer(), "MyAppl_CommandLineArgs", MyAppl_CommandLineArgs_lp);
            }
        }

        //###Section(12): Local Unity-Object access functions
        private IUnityContainer GetUnityContainer()
        {
            // All Unity helpers here work on the shared container returned by JF_Unity.
            return JF_Unity.GetUnityContainer();
        }

        [DebuggerStepThrough]
        private t GetFromUnity<t>()
        {
            return GetFromUnity<t>(null , default(t));
        }

        //Kommentar - siehe GetFromUnity
        [DebuggerStepThrough]
        private t GetFromUnity<t>(t DefaultValue)
        {
            return GetFromUnity<t>(null, DefaultValue);
        }

        //Kommentar - siehe GetFromUnity
        [DebuggerStepThrough]
        private t GetFromUnity<t>(string EntryName)
        {
            return GetFromUnity<t>(EntryName, default(t));
        }

        /// <summary>
        /// Resolves an instance by name, or unnamed when EntryName is null. If resolving fails and
        /// DefaultValue is null, the failure is rethrown wrapped in a German message naming the
        /// entry and type; otherwise the default is returned. For reference types, the overloads
        /// without a default pass default(t), which is null, so a missing entry throws. For value
        /// types default(t) is never null, so a missing entry yields 0 or false.
        /// </summary>
        [DebuggerStepThrough]
        private t GetFromUnity<t>(
            string EntryName,
            t DefaultValue)
        {
            t returnobject;
            try
            {
                if (EntryName != null)
                {
                    returnobject = VALSALOR.Tools.JF_Unity.Resolve<t>(VALSALOR.Tools.JF_Unity.GetUnityContainer(),EntryName);
                }
                else
                {
                    returnobject = VALSALOR.Tools.JF_Unity.Resolve<t>(VALSALOR.Tools.JF_Unity.GetUnityContainer(), null);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                //*********Die Instanz wurde nicht gefunden.
                if(DefaultValue == null)
                {
                    throw new Exception("Der Unity-Eintrag ["
                                + EntryName
                                + "] des Typs ["
                                + typeof(t).Name
                                + "] konnte nicht gefunden werden, wird aber benötigt!!"
                            , ex
                            )
                        ;
                }
                else
                {
                    returnobject = DefaultValue;
                }

                ProjectData.ClearProjectError();
            }

            return returnobject;
        }

        /// <summary>
        /// Registers an unnamed instance by passing a null name to the named overload.
        /// </summary>
        [DebuggerStepThrough]
        private void RegisterInUnity<t>(t Instance)
        {
            RegisterInUnity(null, Instance);
        }

        /// <summary>
        /// Registers under EntryName, or unnamed when it is null. Any failure is rethrown wrapped
        /// in an exception naming the type and entry, with the original as the inner exception.
        /// </summary>
        [DebuggerStepThrough]
        private void RegisterInUnity<t>(
            string EntryName,
            t Instance)
        {
            try
            {
                if(EntryName != null)
                {
                    VALSALOR.Tools.JF_Unity.RegisterInstance(VALSALOR.Tools.JF_Unity.GetUnityContainer(), EntryName, Instance);
                }
                else
                {
                    VALSALOR.Tools.JF_Unity.RegisterInstance(VALSALOR.Tools.JF_Unity.GetUnityContainer(),Instance);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                throw new Exception("Eine Objektinstanz des Typs ["
                + typeof(t).Name
                 + "] konnt nicht unter dem Namen ["
                 + EntryName
                 + "] in Unity registriert werden!"
                 , ex
                 )
                 ;
            }
        }
    }
}
