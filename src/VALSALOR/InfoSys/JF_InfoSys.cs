/*
 * Drives a WinForms output panel made of an Infragistics status bar and a multiline TextBox. The
 * status bar has an animated or value-driven "Progress" panel and text panels for the current
 * action and its status. Print appends each line to the TextBox, logs it to NLog at Info level,
 * and queues it in a shared StringBuilder. A background thread flushes that buffer to a syslog
 * file in code page 1252. Most UI methods check InvokeRequired on the TextBox and re-post
 * themselves with BeginInvoke, so calls from worker threads return before the UI changes. A nested
 * counter fires an event after 25000 printed lines, which clears the TextBox and rotates the log
 * file.
 */
using Infragistics.Win.UltraWinStatusBar;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static VALSALOR.Tools.JF_Tools;
using static VALSALOR.Tools.JF_ToolsFile;

namespace Valsalor.InfoSys
{
    /// <summary>
    /// Status-Panel [0] P = App-Bereich
    /// -----------------------------------------------------------------
    /// Status-Panel [1] = aktuelle Aktion (Panelaufteilung veränderbar)
    /// Den Text für die aktuelle Aktion im Panel [1] !! kann man 
    /// wie folgt übernehmen:
    /// StatusBarSetCurrActionInfo_Panel1_StartUpText
    /// dies kann z.B. sinnvoll sein damit, man setzen im Hintergrund 
    /// die Anzeige direkt wieder auf einen bestimmten Aktions-Text zurücksetzen kann.
    /// -----------------------------------------------------------------
    /// Status-Panel [2] = 'I:' 
    /// -----------------------------------------------------------------
    /// Status-Panel [3] = Status Texte zur aktuellen Aktion, falls eingeschaltet (Panelaufteilung veränderbar) 
    /// </summary>
    /// <remarks></remarks>
    public class JF_InfoSys : IInfoSysPanel
    {
        /// <summary>
        /// Shared by all instances. Print writes every line here at Info level, but PrintDebug
        /// writes at Debug level only while DebugSettings is switched on.
        /// </summary>
        private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies the two factories this class calls: the syslog file path built from the TextBox
        /// Tag or Name, and the application title printed as the header of an emptied TextBox.
        /// </summary>
        private JF_InfoSys_Config_cls configuration = JF_InfoSys_Config_cls.CurrentConfiguration;

        /// <summary>
        /// Assigned in InitControls and never null afterwards. PrintDebug reads its LogOnOff, and
        /// its LogOnOffChanged event recolors the TextBox.
        /// </summary>
        private JF_Appl_DebugSetting_cls DebugSettings;

        /// <summary>
        /// Lets Print(string, bool) re-post itself to the TextBox's UI thread.
        /// </summary>
        public delegate void Print_Delegate(string TextLine_In, bool NewLineYes);

        /// <summary>
        /// Instanzieren: 
        /// </summary>
        /// <param name="InfoSysPanel">Panel mit Status-Bar und Print-Output-Control</param>
        /// <remarks></remarks>
        public JF_InfoSys(InfoSys_uc InfoSysPanel) : this(InfoSysPanel, new JF_Appl_DebugSetting_cls(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOff))
        {

        }

        /// <summary>
        /// The argument is cast to JF_Appl_DebugSetting_cls, so an object of another type throws
        /// InvalidCastException. A null passes the cast and is replaced by an "off" setting in
        /// DebugSettingsValidate.
        /// </summary>
        public JF_InfoSys(InfoSys_uc InfoSysPanel, object DebugSettings_p)
        {
            // The timer and the clear counter must exist before InitControls runs.
            // ResetToStartDefault sets the timer interval, and InitControls subscribes to the
            // counter's event.
            StatusStripProzess_Timer = new System.Windows.Forms.Timer();
            ClearCheck_Obj = new ClearCheck_cls();
            InitControls(InfoSysPanel.InfoSys_UltraStatusBar, InfoSysPanel.InfoSys_TextBox, DebugSettingsValidate((JF_Appl_DebugSetting_cls)DebugSettings_p));
        }

        /// <summary>
        /// Same as the object overload, but typed. A null setting is still replaced by an "off"
        /// setting.
        /// </summary>
        public JF_InfoSys(InfoSys_uc InfoSysPanel, JF_Appl_DebugSetting_cls DebugSettings_p)
        {
            StatusStripProzess_Timer = new System.Windows.Forms.Timer();
            ClearCheck_Obj = new ClearCheck_cls();
            InitControls(InfoSysPanel.InfoSys_UltraStatusBar, InfoSysPanel.InfoSys_TextBox, DebugSettingsValidate(DebugSettings_p));
        }


        /// <summary>
        /// Chains to the full constructor with logging switched off.
        /// </summary>
        public JF_InfoSys(UltraStatusBar StatusBarDest_p, TextBox TextBoxDest_p) : this(StatusBarDest_p, TextBoxDest_p, new JF_Appl_DebugSetting_cls(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOff))
        {
        }

        /// <summary>
        /// Instanzieren: 
        /// </summary>
        /// <param name="StatusBar_p">Status-Bar</param>
        /// <param name="TextBox_p">Print-Output-Control</param>
        /// <param name="DebugSettings_in"></param>
        /// <remarks></remarks>
        public JF_InfoSys(UltraStatusBar StatusBar_p, TextBox TextBox_p, JF_Appl_DebugSetting_cls DebugSettings_in)
        {
            // The same creation order as the other constructors: timer and counter first, then
            // InitControls.
            StatusStripProzess_Timer = new System.Windows.Forms.Timer();
            ClearCheck_Obj = new ClearCheck_cls();
            // DebugSettings_in does not pass through DebugSettingsValidate here, so it must not be
            // null. Otherwise InitControls throws when it subscribes to its event.
            InitControls(StatusBar_p, TextBox_p, DebugSettings_in);
        }

        /// <summary>
        /// Order matters here. The controls must be assigned before ResetToStartDefault, which
        /// clears the TextBox and writes the status panels. ResetToStartDefault does not touch
        /// DebugSettings, so it can run before that field is set.
        /// </summary>
        private void InitControls(UltraStatusBar StatusBar_p, TextBox TextBox_p, JF_Appl_DebugSetting_cls DebugSettings_p)
        {
            TextBox = TextBox_p;
            StatusBar_UltraStatusbar = StatusBar_p;
            ResetToStartDefault();

            DebugSettings = DebugSettings_p;
            // A log on/off toggle recolors the output box from then on. RemoveHandlersDoWorkaround
            // detaches this handler.
            DebugSettings.LogOnOffChanged_Event += DebugSettings_PrintLevelChanged;

            // Once 25000 full lines have been printed, the counter calls PrintInfoListClear with
            // its reason text.
            ClearCheck_Obj.ClearCheckDo_Event += PrintInfoListClear;
        }

        /// <summary>
        /// Returns the given setting unchanged, or a new setting that is switched off when the
        /// argument is null.
        /// </summary>
        private JF_Appl_DebugSetting_cls DebugSettingsValidate(JF_Appl_DebugSetting_cls DebugSettings_p)
        {
            JF_Appl_DebugSetting_cls functionReturnValue = default;

            if (DebugSettings_p != null)
            {
                functionReturnValue = DebugSettings_p;
            }
            else
            {
                functionReturnValue = new JF_Appl_DebugSetting_cls(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOff);
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Only stops the syslog writer thread. It asks the thread to end, then polls its state up
        /// to 100 times at 10 ms (about one second). If the thread is still running after that, it
        /// is aborted. Event handlers are detached separately by RemoveHandlersDoWorkaround.
        /// </summary>
        public void Dispose()
        {
            if (PrintToSyslogFileThread is object)
            {
                PrintToSyslogFileThreadEndRequest = true;

                for (int i = 1; i <= 100; i++)
                {
                    Thread.Sleep(10);

                    if (PrintToSyslogFileThread.ThreadState == System.Threading.ThreadState.Stopped)
                    {
                        break;
                    }
                }

                if (PrintToSyslogFileThread.ThreadState != System.Threading.ThreadState.Stopped)
                {
                    PrintToSyslogFileThread.Abort();
                }

                PrintToSyslogFileThread = null;
            }
        }

        /// <summary>
        /// Undoes both subscriptions made in InitControls. Afterwards a log toggle no longer
        /// recolors the TextBox, and the 25000-line limit no longer clears it.
        /// </summary>
        public void RemoveHandlersDoWorkaround()
        {
            DebugSettings.LogOnOffChanged_Event -= DebugSettings_PrintLevelChanged;
            ClearCheck_Obj.ClearCheckDo_Event -= PrintInfoListClear;
        }


        public delegate void CodeExampleForCrossThreadAccess_Delegate(string param1, DateTime param2, int param3);

        public delegate void DebugSettings_PrintLevelChanged_Delegate(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum NewLevel);

        /// <summary>
        /// The settings event may be raised on any thread, so the call is re-posted to the
        /// TextBox's thread. Logging on gives yellow text on dark cyan; any other level gives black
        /// text on ivory.
        /// </summary>
        private void DebugSettings_PrintLevelChanged(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum NewLevel)
        {
            if (TextBox.InvokeRequired == true)
            {
                DebugSettings_PrintLevelChanged_Delegate d = new DebugSettings_PrintLevelChanged_Delegate(DebugSettings_PrintLevelChanged);
                TextBox.BeginInvoke(d, new object[] { NewLevel });
            }
            else
            {
                if (NewLevel == JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOn)
                {
                    TextBox.BackColor = Color.DarkCyan;
                    TextBox.ForeColor = Color.Yellow;
                }
                else
                {
                    TextBox.ForeColor = Color.Black;
                    TextBox.BackColor = Color.Ivory;
                }
            }
        }

        /// <summary>
        /// Puts InfoTextIn and a CRLF in front of the line and logs the combined text. It works on
        /// a copy, so the caller's ref variable stays unchanged.
        /// </summary>
        public void PrintDebug(string InfoTextIn, ref string TextLine_inStr)
        {
            string TextLine_inStr_temp = InfoTextIn + "\r\n" + TextLine_inStr;
            PrintDebug(ref TextLine_inStr_temp);
        }

        /// <summary>
        /// Writes only to NLog at Debug level and never to the TextBox or the syslog file. Nothing
        /// is logged unless DebugSettings is on.
        /// </summary>
        public void PrintDebug(ref string TextLine_p)
        {
            if (DebugSettings.LogOnOff == JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOn)
            {
                Debug_NLog.Debug(TextLine_p);
            }
        }


        private System.Windows.Forms.Timer _StatusStripProzess_Timer;

        /// <summary>
        /// When the timer is replaced, the setter moves the Tick handler from the old timer to the
        /// new one, so only one timer drives the progress animation. The setter is synchronized on
        /// the instance.
        /// </summary>
        private System.Windows.Forms.Timer StatusStripProzess_Timer
        {
            get
            {
                return _StatusStripProzess_Timer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_StatusStripProzess_Timer != null)
                {
                    _StatusStripProzess_Timer.Tick -= StatusStripProzess_Timer_Tick;
                }

                _StatusStripProzess_Timer = value;

                if (_StatusStripProzess_Timer != null)
                {
                    _StatusStripProzess_Timer.Tick += StatusStripProzess_Timer_Tick;
                }
            }
        }


        /// <summary>
        /// Expresses the animation interval in steps of 100 ms. Values below 1 are raised to 1. For
        /// example, setting 3 gives an interval of 300 ms and reads back as 3, and setting 0 gives
        /// 100 ms. Math.Round rounds ties to even, so an interval of 250 reads back as 2.
        /// </summary>
        public int StatusStripProzess_Timer_SpeedLevel
        {
            get
            {
                return (int)Math.Round(StatusStripProzess_Timer.Interval / (double)100);
            }

            set
            {
                StatusStripProzess_Timer.Interval = 100 * Math.Max(value, 1);
            }
        }

        /// <summary>
        /// Key used to look up the progress panel in Panels. The status bar must contain a panel
        /// with this key, or the progress methods fail.
        /// </summary>
        private const string PanelProgressName = "Progress";
        /// <summary>
        /// Panel 1 text written by StatusBarProgressBarSetIdle.
        /// </summary>
        public const string StatusActionWaiting = @"idle:";
        /// <summary>
        /// Panel 3 text written by StatusBarProgressBarSetIdle.
        /// </summary>
        public const string StatusActionIdle = @". . . idle . . . . .";

        /// <summary>
        /// Puts the display back to its start state: 100 ms animation steps, stop flag cleared
        /// (which prints nothing), TextBox emptied without a reason line, and both panels idle and
        /// white.
        /// </summary>
        public void ResetToStartDefault()
        {
            StatusStripProzess_Timer_SpeedLevel = 1;
            StopCurActionState = false;

            string TextLine_In = "";
            // The empty reason makes PrintInfoListClear skip the reason line. The log file is
            // still rotated if the TextBox already holds text.
            PrintInfoListClear(ref TextLine_In);
            StatusBarProgressBarSetIdle();
        }

        /// <summary>
        /// Aktuell läuft CurrAction_lp
        /// True = Stop wird angefordert
        /// </summary>
        /// <remarks></remarks>
        private bool StopCurActionState_lp;

        /// <summary>
        /// Only setting true has side effects: a separator line, a stop message, the "Stopping ..."
        /// prefix in panel 1, and a red panel 1 background. Setting false just stores the flag and
        /// restores neither text nor color.
        /// </summary>
        public bool StopCurActionState
        {
            get
            {
                return StopCurActionState_lp;
            }

            set
            {
                StopCurActionState_lp = value;

                if (StopCurActionState == true)
                {
                    PrintTrennStrich();
                    string TextLine_In = "Stop button was clicked - current action will be stopped ..";
                    Print(ref TextLine_In);

                    // The StartsWith check keeps repeated stop requests from stacking prefixes.
                    // Trace: panel 1 set from "Import" shows "Import "; a stop request then passes
                    // "Stopping ...Import ", which panel 1 shows as "Stopping ...Import  ".
                    if (!StatusBar_UltraStatusbar.Panels[1].Text.StartsWith("Stopping ..."))
                    {
                        TextLine_In = "Stopping ..." + StatusBar_UltraStatusbar.Panels[1].Text;
                        StatusBarSetCurrActionInfo_Panel1(ref TextLine_In);
                    }

                    var color = Color.Red;
                    StatusBarSetCurrActionStatusInfo_Panel1_BackColor(ref color);
                }
            }
        }

        private UltraStatusBar _StatusBar_UltraStatusbar;
        private TextBox _TextBox;

        /// <summary>
        /// Status-Bar Controll
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public UltraStatusBar StatusBar_UltraStatusbar
        {
            get
            {
                return _StatusBar_UltraStatusbar;
            }

            set
            {
                _StatusBar_UltraStatusbar = value;
            }
        }

        /// <summary>
        /// Print-Output-Control
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public TextBox TextBox
        {
            get
            {
                return _TextBox;
            }

            set
            {
                _TextBox = value;
            }
        }

        /// <summary>
        /// Runs on the UI thread, because this is a WinForms timer. It animates the progress bar by
        /// adding SegmentWidth on each tick. Once Value is no longer below Maximum, it wraps back
        /// to Minimum. With Minimum 0, Maximum 100 and a segment width of 10, the ticks give 0, 10,
        /// …, 100 and then 0 again. Exceptions are swallowed so a failing tick cannot disturb the
        /// form.
        /// </summary>
        private void StatusStripProzess_Timer_Tick(object sender, EventArgs e)
        {
            try
            {

                if (StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value < StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Maximum)
                {
                    StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value = StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value + StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.SegmentWidth;
                }
                else

                {
                    StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value = StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Minimum;
                    StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.ResetAppearance();
                }

                StatusBar_UltraStatusbar.Invalidate();
            }
            catch (Exception ex)
            {
            }
        }

        public delegate void StatusBarProgressBarStart_Delegate(string CurrActionInfo, string CurrActionStatusInfo);

        /// <summary>
        /// Starts the moving progress display for a new action. An empty argument leaves its panel
        /// text untouched. The startup text is cleared first, so the next text written to panel 1
        /// becomes the new startup text.
        /// </summary>
        public void StatusBarProgressBarStart(string CurrActionInfo = "", string CurrActionStatusInfo = "")
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarProgressBarStart_Delegate d = new StatusBarProgressBarStart_Delegate(StatusBarProgressBarStart);
                TextBox.BeginInvoke(d, new object[] { CurrActionInfo, CurrActionStatusInfo });
            }
            else
            {
                // Clearing this lets StatusBarSetCurrActionInfo_Panel1 record CurrActionInfo as
                // the new startup text. If CurrActionInfo is empty, the startup text stays empty
                // until panel 1 is written again.
                StatusBarSetCurrActionInfo_Panel1_StartUpText_lp = string.Empty;

                // The false argument selects a binary, case-sensitive comparison. The check
                // amounts to "not empty".
                if (Operators.CompareString(CurrActionInfo, "", false) != 0)
                {
                    StatusBarSetCurrActionInfo_Panel1(ref CurrActionInfo);
                }

                if (Operators.CompareString(CurrActionStatusInfo, "", false) != 0)
                {
                    StatusBarSetCurrActionStatusInfo_Panel3(ref CurrActionStatusInfo);
                }

                // The bar restarts at 0 without a label, and both text panels turn green-yellow
                // while the action runs.
                StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.ShowLabel = false;
                StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value = 0;
                var color = Color.GreenYellow;
                StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref color);

                // Enabling the timer starts the wrap-around animation in
                // StatusStripProzess_Timer_Tick.
                StatusStripProzess_Timer.Enabled = true;
            }
        }

        public delegate void StatusBarProgressSetValue_Delegate(int ProgressValue);

        /// <summary>
        /// Switches from animation to a value set by the caller. The timer is stopped first, so
        /// ticks cannot overwrite the value. The value should lie within the bar's Minimum and
        /// Maximum.
        /// </summary>
        public void StatusBarProgressSetValue(int ProgressValue)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarProgressSetValue_Delegate d = new StatusBarProgressSetValue_Delegate(StatusBarProgressSetValue);
                TextBox.BeginInvoke(d, new object[] { ProgressValue });
            }
            else
            {
                StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.ShowLabel = false;

                StatusStripProzess_Timer.Enabled = false;


                StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value = ProgressValue;
            }
        }

        /// <summary>
        /// Returns the bar's current value, whether it was last set by the animation or by
        /// StatusBarProgressSetValue.
        /// </summary>
        public int StatusBarProgressGetValue
        {
            get
            {
                return StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value;
            }
        }

        public delegate void StatusBarProzessBarStop_Delegate();

        /// <summary>
        /// Stops the animation and empties the bar. Panel texts and colors are left as they are.
        /// </summary>
        public void StatusBarProzessBarStop()
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarProzessBarStop_Delegate d = new StatusBarProzessBarStop_Delegate(StatusBarProzessBarStop);
                TextBox.BeginInvoke(d, new object[] { });
            }
            else
            {
                StatusStripProzess_Timer.Enabled = false;


                StatusBar_UltraStatusbar.Panels[PanelProgressName].ProgressBarInfo.Value = 0;
            }
        }

        public delegate void StatusBarProgressBarSetIdle_Delegate();

        /// <summary>
        /// Puts the bar and both text panels into the idle look. When the startup text is empty, as
        /// on the first reset, the "idle:" text written here becomes the startup text, until
        /// StatusBarProgressBarStart clears it again.
        /// </summary>
        public void StatusBarProgressBarSetIdle()
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarProgressBarSetIdle_Delegate d = new StatusBarProgressBarSetIdle_Delegate(StatusBarProgressBarSetIdle);
                TextBox.BeginInvoke(d, new object[] { });
            }
            else
            {
                StatusBarProzessBarStop();

                var color = Color.White;
                StatusBarSetCurrActionStatusInfo_Panel1_BackColor(ref color);
                string TextLine_p = StatusActionWaiting;
                StatusBarSetCurrActionInfo_Panel1(ref TextLine_p);
                color = Color.White;
                StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref color);
                TextLine_p = StatusActionIdle;
                StatusBarSetCurrActionStatusInfo_Panel3(ref TextLine_p);
            }
        }

        public delegate void StatusBarSetCurrActionInfo_Panel1_Delegate(ref string TextLine_p);

        /// <summary>
        /// Besides the text, this also writes the "P:" label in panel 0. Panel 1 springs to fill
        /// the bar when panel 3 is hidden, and sizes to its content otherwise.
        /// </summary>
        public void StatusBarSetCurrActionInfo_Panel1(ref string TextLine_p)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarSetCurrActionInfo_Panel1_Delegate d = new StatusBarSetCurrActionInfo_Panel1_Delegate(StatusBarSetCurrActionInfo_Panel1);
                // BeginInvoke passes the text inside the argument array and returns at once, so
                // the caller's ref variable is never written back.
                TextBox.BeginInvoke(d, new object[] { TextLine_p });
            }
            else
            {
                StatusBar_UltraStatusbar.Panels[0].Text = "P:";

                if (StatusBar_UltraStatusbar.Panels[3].Visible)
                {
                    StatusBar_UltraStatusbar.Panels[1].SizingMode = PanelSizingMode.Automatic;
                }
                else
                {
                    StatusBar_UltraStatusbar.Panels[1].SizingMode = PanelSizingMode.Spring;
                }

                // A trailing space is always appended after the text.
                StatusBar_UltraStatusbar.Panels[1].Text = TextLine_p + " ";

                // Only the first text written after the startup text was cleared is kept. Later
                // texts do not replace it.
                if (Operators.CompareString(StatusBarSetCurrActionInfo_Panel1_StartUpText_lp, "", false) == 0)
                {
                    StatusBarSetCurrActionInfo_Panel1_StartUpText_lp = TextLine_p;
                }
            }
        }

        /// <summary>
        /// Holds that first panel 1 text, so callers can reset the panel to it later through
        /// StatusBarSetCurrActionInfo_Panel1_StartUpText.
        /// </summary>
        private string StatusBarSetCurrActionInfo_Panel1_StartUpText_lp = "";

        public string StatusBarSetCurrActionInfo_Panel1_StartUpText
        {
            get
            {
                return StatusBarSetCurrActionInfo_Panel1_StartUpText_lp;
            }
        }

        public delegate void StatusBarSetCurrActionStatusInfo_Panel1_BackColor_Delegate(ref Color Color_in);

        /// <summary>
        /// Colors only panel 1. It is used for the red stop state, the white idle state, and as
        /// half of the two-panel coloring.
        /// </summary>
        public void StatusBarSetCurrActionStatusInfo_Panel1_BackColor(ref Color Color_p)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarSetCurrActionStatusInfo_Panel1_BackColor_Delegate d = new StatusBarSetCurrActionStatusInfo_Panel1_BackColor_Delegate(StatusBarSetCurrActionStatusInfo_Panel1_BackColor);
                TextBox.BeginInvoke(d, new object[] { Color_p });
            }
            else
            {
                StatusBar_UltraStatusbar.Panels[1].Appearance.BackColor = Color_p;
            }
        }

        public delegate void StatusBarSetCurrActionStatusInfo_Panel3_Delegate(ref string TextLine_p);

        /// <summary>
        /// Besides the text, this writes the "I:" label in panel 2 and sizes it to fit. Panel 3 is
        /// set to spring, so the status text takes the remaining width.
        /// </summary>
        public void StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarSetCurrActionStatusInfo_Panel3_Delegate d = new StatusBarSetCurrActionStatusInfo_Panel3_Delegate(StatusBarSetCurrActionStatusInfo_Panel3);
                TextBox.BeginInvoke(d, new object[] { TextLine_p });
            }
            else
            {
                StatusBar_UltraStatusbar.Panels[2].Text = "I:";
                StatusBar_UltraStatusbar.Panels[2].SizingMode = PanelSizingMode.Automatic;

                StatusBar_UltraStatusbar.Panels[3].Text = TextLine_p;
                StatusBar_UltraStatusbar.Panels[3].SizingMode = PanelSizingMode.Spring;
            }
        }

        public delegate void StatusBarSetCurrActionStatusInfo_Panel3_BackColor_Delegate(ref Color Color_in);

        /// <summary>
        /// Colors only panel 3.
        /// </summary>
        public void StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref Color Color_in)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarSetCurrActionStatusInfo_Panel3_BackColor_Delegate d = new StatusBarSetCurrActionStatusInfo_Panel3_BackColor_Delegate(StatusBarSetCurrActionStatusInfo_Panel3_BackColor);
                TextBox.BeginInvoke(d, new object[] { Color_in });
            }
            else
            {
                StatusBar_UltraStatusbar.Panels[3].Appearance.BackColor = Color_in;
            }
        }

        /// <summary>
        /// Status-Bar Panel: 'Panel 1' und 'Panel 3' in gleicher Farbe anzeigen
        /// </summary>
        /// <remarks></remarks>
        public delegate void StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor_Delegate(ref Color Color_p);

        /// <summary>
        /// Runs on the UI thread, where both single-panel setters find InvokeRequired false and
        /// apply the color at once.
        /// </summary>
        public void StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref Color Color_p)
        {
            if (TextBox.InvokeRequired == true)
            {
                StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor_Delegate d = new StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor_Delegate(StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor);
                TextBox.BeginInvoke(d, new object[] { Color_p });
            }
            else
            {
                StatusBarSetCurrActionStatusInfo_Panel1_BackColor(ref Color_p);
                StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref Color_p);
            }
        }

        /// <summary>
        /// Löscht den Sys-Log-File und ließt Log-Datei neu ein
        /// </summary>
        public void PrintToSyslogFile_ClearDataReNewLogFile()
        {
            try
            {

                // Signals the writer thread to end, and Join waits until it has done its final
                // flush. This puts buffered lines into the old file before the file is moved. The
                // flag is not reset here; the next thread start in PrintToSyslogFile resets it.
                PrintToSyslogFileThreadEndRequest = true;

                if (PrintToSyslogFileThread is object)
                {
                    PrintToSyslogFileThread.Join();
                }

                var fileDef = SyslogFile_Obj;

                // Counts the rotated copies that already exist in the log's folder: the base name,
                // an underscore and a wildcard, then the extension.
                ReadOnlyCollection<string> filenames = Microsoft.VisualBasic.FileIO.FileSystem.GetFiles(ParsePath_DP(fileDef.File_DPNE), SearchOption.SearchTopLevelOnly, ParsePath_N(fileDef.File_DPNE) + "_*" + ParsePath_E(fileDef.File_DPNE));

                // The new copy gets the next number with at least two digits. Two existing copies
                // give "_03", and 99 existing copies give "_100".
                var moveToFile_DPNE = ParsePath_NExtendAtEnd(fileDef.File_DPNE, "_" + (filenames.Count + 1).ToString("00"));

                // Any failure here, such as a log file that does not exist yet, lands in the empty
                // catch. The caller then goes on clearing the TextBox.
                Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(fileDef.File_DPNE, moveToFile_DPNE, overwrite: true);
                fileDef = null;
            }
            catch (Exception ex)
            {
            }
        }

        public delegate void PrintToSyslogFile_Delegate(string TextLine_inStr, TextBox TextBoxIn, bool NewLineYes);

        /// <summary>
        /// File_DPNE is filled lazily on the first write and then kept for this instance.
        /// </summary>
        public JF_FileDef_cls SyslogFile_Obj = new JF_FileDef_cls();

        /// <summary>
        /// Queues a line for the background writer. It does not write the file itself. It re-posts
        /// to the given TextBox's thread if needed.
        /// </summary>
        public void PrintToSyslogFile(string TextLine_p, TextBox TextBox_p, bool NewLine_p)
        {
            try
            {
                if (TextBox_p.InvokeRequired == true)
                {
                    PrintToSyslogFile_Delegate d = new PrintToSyslogFile_Delegate(PrintToSyslogFile);
                    TextBox_p.BeginInvoke(d, new object[] { TextLine_p, TextBox_p, NewLine_p });
                }
                else
                {

                    var fileDef = SyslogFile_Obj;

                    if (string.IsNullOrEmpty(fileDef.File_DPNE))
                    {

                        // The path key comes from the TextBox Tag if one is set, otherwise from
                        // the control's Name.
                        if (TextBox_p.Tag != null)
                        {
                            fileDef.File_DPNE = configuration.SysLog_DPNE_Factory.Invoke(TextBox_p.Tag.ToString());
                        }
                        else
                        {
                            fileDef.File_DPNE = configuration.SysLog_DPNE_Factory.Invoke(TextBox_p.Name.ToString());
                        }
                    }


                    // A new writer is started when none exists or the last one has ended, for
                    // example after 10 idle seconds, a rotation, or Dispose. The path is captured
                    // at start, so a change to SyslogFile_Obj only takes effect with the next
                    // thread. Resetting the end flag keeps a stale request from stopping the new
                    // thread after its first cycle.
                    if (PrintToSyslogFileThread is null || PrintToSyslogFileThread.ThreadState == ThreadState.Stopped)
                    {
                        PrintToSyslogFileThreadFile_DPNE = fileDef.File_DPNE;
                        PrintToSyslogFileThreadEndRequest = false;
                        ThreadStart ts = new ThreadStart(PrintToSyslogFileAsync);
                        PrintToSyslogFileThread = new Thread(ts);
                        PrintToSyslogFileThread.Start();
                    }

                    // The writer thread empties this buffer under the same lock.
                    lock (PrintToSyslogFileLineStringBuilderLock)
                    {

                        PrintToSyslogFileLineStringBuilder.Append(TextLine_p);
                        if (NewLine_p)
                        {
                            PrintToSyslogFileLineStringBuilder.AppendLine();
                        }
                    }

                    // Only full lines count toward the limit. If this is the 25000th line, the
                    // clear handler runs inside this call and empties the TextBox right after the
                    // line was added.
                    if (NewLine_p)
                    {
                        ClearCheck_Obj.NLinesPrintedInc(1);
                    }

                    fileDef = null;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Null until the first print, and set back to null only by Dispose.
        /// </summary>
        private Thread PrintToSyslogFileThread = null;
        /// <summary>
        /// Set to ask the writer loop to finish after its current wait.
        /// </summary>
        private bool PrintToSyslogFileThreadEndRequest = false;
        /// <summary>
        /// The path the running writer appends to, copied when the thread starts.
        /// </summary>
        private string PrintToSyslogFileThreadFile_DPNE = null;

        /// <summary>
        /// Text waiting to be written, shared between the UI thread and the writer. Access it only
        /// while holding the lock object.
        /// </summary>
        private StringBuilder PrintToSyslogFileLineStringBuilder = new StringBuilder();
        private object PrintToSyslogFileLineStringBuilderLock = new object();

        /// <summary>
        /// Wird als Thread ausgeführt
        /// </summary>
        private void PrintToSyslogFileAsync()
        {
            // Each cycle flushes the buffer, then waits about one second in 101 steps of 10 ms
            // while checking for an end request. The loop also ends once more than 10 seconds have
            // passed since the last actual write. A final flush follows either exit.
            var lastWriteTimestamp = DateTime.Now;

            while (true)
            {
                try
                {
                    PrintToSyslogFileWriteBuffer(ref lastWriteTimestamp);

                    bool endRequest = false;
                    for (int countRetry = 0; countRetry <= 100; countRetry++)
                    {
                        Thread.Sleep(10);

                        if (PrintToSyslogFileThreadEndRequest)
                        {
                            endRequest = true;
                            break;
                        }
                    }

                    if (endRequest)
                    {
                        break;
                    }

                    var now = DateTime.Now;
                    TimeSpan dif = now.Subtract(lastWriteTimestamp);
                    // The timestamp changes only when text is really written. The thread therefore
                    // ends about 10 to 11 seconds after the last output, and the next print starts
                    // a new one.
                    if (dif.TotalSeconds > 10)
                    {
                        break;
                    }
                }
                catch (ThreadAbortException ex)
                {
                    break;
                }
            }

            // The final flush ignores the timestamp, so an arbitrary date is passed.
            var finalWriteTimestamp = new DateTime(100, 1, 1);
            PrintToSyslogFileWriteBuffer(ref finalWriteTimestamp);
        }

        /// <summary>
        /// Takes the buffered text and empties the buffer under the lock, then writes outside the
        /// lock. Printing never waits on disk I/O. The text is appended in Windows-1252. If the
        /// write throws, the exception is swallowed and that chunk is not put back into the buffer.
        /// </summary>
        private void PrintToSyslogFileWriteBuffer(ref DateTime lastWriteTimestamp_r)
        {
            string outText = null;

            try
            {
                lock (PrintToSyslogFileLineStringBuilderLock)
                {
                    if (PrintToSyslogFileLineStringBuilder.Length > 0)
                    {
                        outText = PrintToSyslogFileLineStringBuilder.ToString();
                        PrintToSyslogFileLineStringBuilder.Length = 0;
                    }
                }

                if (outText is object)
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText(PrintToSyslogFileThreadFile_DPNE, outText, append: true, encoding: Encoding.GetEncoding(1252));
                    lastWriteTimestamp_r = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
            }
        }

        public delegate void PrintInfoListClear_Delegate(ref string TextLine_In);

        // Wrapper property 
        private JF_InfoSys.ClearCheck_cls _ClearCheck_Obj;
        private JF_InfoSys.ClearCheck_cls ClearCheck_Obj
        {
            get
            {
                return _ClearCheck_Obj;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ClearCheck_Obj = value;
            }
        }

        /// <summary>
        /// The reason (default empty) is printed after a separator before anything else. It
        /// therefore reaches the syslog buffer and is flushed into the old file during rotation,
        /// and is then cleared from the TextBox. The argument must not be null.
        /// </summary>
        public void PrintInfoListClear([Optional, DefaultParameterValue("")] ref string MsgClearDoneBecause_p)
        {
            if (TextBox.InvokeRequired == true)
            {
                PrintInfoListClear_Delegate d = new PrintInfoListClear_Delegate(PrintInfoListClear);
                TextBox.BeginInvoke(d, new object[] { MsgClearDoneBecause_p });
            }
            else
            {
                var textBox = TextBox;

                if (MsgClearDoneBecause_p.Length > 0)
                {
                    // In der ersten Zeile steht der Grund des PrintInfoListClear
                    PrintInfoLine(ref MsgClearDoneBecause_p);
                }

                // The file is rotated only when there is output to discard, so resetting an empty
                // TextBox keeps the current log file.
                if (TextBox.TextLength > 0)
                {
                    // PrintToSyslogFile: löscht den alten Log-File und baut einen neuen auf
                    PrintToSyslogFile_ClearDataReNewLogFile();
                }

                textBox.Clear();
                // These settings are applied again on every clear, so the control always acts as a
                // scrollable, non-wrapping log view.
                textBox.Multiline = true;
                textBox.ScrollBars = ScrollBars.Both;
                textBox.AcceptsReturn = true;
                textBox.AcceptsTab = true;
                textBox.WordWrap = false;

                PrintTextLineLast_r = "";
                // Set to -1 so that the next Print increments it to 0, sees an empty TextBox and
                // writes the title header first.
                PrintDoneN = -1;
            }
        }

        /// <summary>
        /// Prints an empty line.
        /// </summary>
        public void PrintL()
        {
            string TextLine_In = "";
            Print(ref TextLine_In);
        }

        /// <summary>
        /// Prints the ex.
        /// </summary>
        /// <param name="Ex_p">The ex_p.</param>
        /// <param name="ErrInfoText_p">The err info text_p.</param>
        /// <param name="Appl_ErrMsg_Enum_p">The appl_ err MSG_ enum_p.</param>
        public void PrintEx(ref Exception Ex_p, [Optional, DefaultParameterValue("")] string ErrInfoText_p, [Optional, DefaultParameterValue(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec)] ref JF_ErrHandler_cls.Appl_ErrMsg_Enum Appl_ErrMsg_Enum_p)
        {
            // Formats the exception with the given message code and extra text, then prints it as
            // one line.
            string TextLine_In = JF_ErrHandler_cls.MyAppl_ExToStr(Appl_ErrMsg_Enum_p, Ex_p, ErrInfoText_p);
            Print(ref TextLine_In);
        }

        public void PrintObject(string ObjectDescription_p, object ObjectValue_p, bool LineFeed_p = true)
        {
            // A null value is printed as an empty string.
            if (ObjectValue_p == null)
            {
                ObjectValue_p = "";
            }

            Print(VALSALOR.Tools.StringFormatForOutput.ObjectText(ObjectDescription_p, RuntimeHelpers.GetObjectValue(ObjectValue_p), 34), LineFeed_p);
        }

        /// <summary>
        /// Druck(en) einer Textzeile
        /// </summary>
        /// <param name="TextLine_p"></param>
        /// <remarks></remarks>
        public void Print(ref string TextLine_p)
        {
            // Null becomes an empty line. The line always ends with a new line.
            if (TextLine_p == null) TextLine_p = string.Empty;
            Print(TextLine_p, true);
        }

        /// <summary>
        /// When PrintIfEmpty is false, whitespace-only text is dropped. For example, "   " prints
        /// nothing. The | operator evaluates both operands, which is harmless because the text is
        /// not null here.
        /// </summary>
        public void Print(string TextLine_p, bool PrintIfEmpty, bool NewLineYes)
        {
            if (TextLine_p == null) TextLine_p = string.Empty;
            if (PrintIfEmpty | Operators.CompareString(TextLine_p.Trim(), "", false) != 0)
                Print(TextLine_p, NewLineYes);
        }

        /// <summary>
        /// Speichert die letzte ausgegebene Zeile: 
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private string _PrintTextLineLast_r = string.Empty;
        /// <summary>
        /// Counts prints since the last clear. It starts at -1 after each clear.
        /// </summary>
        private int _PrintDoneN = default;

        public string PrintTextLineLast_r
        {
            get
            {
                return _PrintTextLineLast_r;
            }

            set
            {
                _PrintTextLineLast_r = value;
            }
        }

        public int PrintDoneN
        {
            get
            {
                return _PrintDoneN;
            }

            set
            {
                _PrintDoneN = value;
            }
        }

        /// <summary>
        /// Main output path: NLog Info, the TextBox, then the syslog buffer, all on the UI thread.
        /// </summary>
        public void Print(string TextLine_p, bool NewLineYes)
        {
            if (TextLine_p is null) TextLine_p = string.Empty;
            try
            {
                if (TextBox.InvokeRequired == true)
                {
                    Print_Delegate d = new Print_Delegate(Print);
                    // Uses the params overload of BeginInvoke, so the two arguments are passed
                    // separately.
                    TextBox.BeginInvoke(d, TextLine_p, NewLineYes);
                }
                else
                {
                    var textBox = TextBox;

                    // for NLog.config
                    if (Debug_NLog.IsInfoEnabled)
                    {
                        Debug_NLog.Info(TextLine_p);
                    }

                    PrintDoneN++;

                    // Trace after a clear: PrintDoneN goes from -1 to 0 with an empty TextBox, so
                    // the title is printed first. That nested Print raises the count to 1, so the
                    // header is not repeated. A separator follows, then the original line, which
                    // NLog has already logged before the title.
                    if (TextBox.TextLength == 0 & PrintDoneN == 0)
                    {
                        string TextLine_In = configuration.ApplTitel_Factory.Invoke();
                        Print(ref TextLine_In);
                        PrintTrennStrich();
                    }

                    if (NewLineYes)
                    {
                        textBox.AppendText(TextLine_p + Environment.NewLine);
                        // The file gets the same text. Passing the TextBox property means the file
                        // path is derived from this output control.
                        PrintToSyslogFile(TextLine_p, TextBox, true);
                    }
                    else
                    {
                        textBox.AppendText(TextLine_p);
                        PrintToSyslogFile(TextLine_p, TextBox, false);
                    }

                    PrintTextLineLast_r = TextLine_p;
                    textBox = null;
                }
            }
            catch (Exception Ex)
            {
                {
                    // Any printing error becomes an error text, which is passed as the clear
                    // reason. It is printed and then the TextBox is emptied. Errors raised while
                    // doing that are swallowed.
                    try
                    {
                        string TextLine_In = JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, Ex, "Infosys.Print [" + "TextLine_In:" + "" + TextLine_p + "" + "] NewLineYes:[" + NewLineYes.ToString() + "]");
                        PrintInfoListClear(ref TextLine_In);
                    }
                    catch (Exception ex)
                    {
                    }
                }

            }
        }

        public void Print_and_StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p, bool NewLineYes)
        {
            // Writes the same text to the output box and to status panel 3, with the caller
            // choosing whether a new line follows.
            Print(TextLine_p, NewLineYes);
            StatusBarSetCurrActionStatusInfo_Panel3(ref TextLine_p);
        }

        public void Print_and_StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p)
        {
            // Same as the overload above, but always ends the printed line.
            Print(ref TextLine_p);
            StatusBarSetCurrActionStatusInfo_Panel3(ref TextLine_p);
        }

        public void PrintObject_and_StatusBarSetCurrActionStatusInfo_Panel3(string ObjectDescription_p, object ObjectValue_p, bool LineFeed_p = true)
        {
            // Panel 3 gets the description and the value converted by CTypeTryDefault, with an
            // empty string as the default.
            PrintObject(ObjectDescription_p, RuntimeHelpers.GetObjectValue(ObjectValue_p), LineFeed_p);
            string defaultValue = "";
            string TextLine_p = ObjectDescription_p + " " + CTypeTryDefault<string>(RuntimeHelpers.GetObjectValue(ObjectValue_p), ref defaultValue);
            StatusBarSetCurrActionStatusInfo_Panel3(ref TextLine_p);
        }

        public string PrintTrennStrichGet()
        {
            // 68 dashes followed by a bracketed timestamp in the DDMMYYHMS format.
            return "".PadLeft(68, '-') + " [" + DateTimeFormat(DateTime.Now, DateTimeFormat2_enum.DDMMYYHMS, 2) + "] --";
        }

        public delegate void PrintTrennStrich_Delegate(int Trennstriche_n);

        /// <summary>
        /// Prints the requested number of separators, each with a fresh timestamp. Because of the
        /// TextLength check, nothing is printed into an empty TextBox. The parameter is reused as
        /// the loop counter.
        /// </summary>
        public void PrintTrennStrich(int Trennstriche_n = 1)
        {
            if (TextBox.InvokeRequired == true)
            {
                PrintTrennStrich_Delegate d = new PrintTrennStrich_Delegate(PrintTrennStrich);
                TextBox.BeginInvoke(d, new object[] { Trennstriche_n });
            }
            else
            {
                int Trennstriche_n_to = Trennstriche_n;
                for (Trennstriche_n = 1; Trennstriche_n <= Trennstriche_n_to; Trennstriche_n++)
                {
                    if (TextBox.TextLength > 0)
                    {
                        Print(PrintTrennStrichGet(), true);
                    }
                }
            }
        }

        public string PrintTrennPunkteLinieGet()
        {
            // A dotted line as long as the current separator line, so both kinds of divider line
            // up.
            return "".PadLeft(Strings.Len(PrintTrennStrichGet()), '.');
        }

        public delegate void PrintTrennPunkteLinie_Delegate(int Trennlinien_n);

        /// <summary>
        /// Unlike PrintTrennStrich, this prints even into an empty TextBox. Print then adds the
        /// title header first.
        /// </summary>
        public void PrintTrennPunkteLinie(int Trennlinien_n = 1)
        {
            if (TextBox.InvokeRequired == true)
            {
                PrintTrennPunkteLinie_Delegate d = new PrintTrennPunkteLinie_Delegate(PrintTrennPunkteLinie);
                TextBox.BeginInvoke(d, new object[] { Trennlinien_n });
            }
            else
            {
                int Trennlinien_n_to = Trennlinien_n;
                for (Trennlinien_n = 1; Trennlinien_n <= Trennlinien_n_to; Trennlinien_n++)
                {
                    string TextLine_p = PrintTrennPunkteLinieGet();
                    Print(ref TextLine_p);
                }
            }
        }

        public delegate void PrintInfoLine_Delegate(ref string TextLine_p);

        /// <summary>
        /// Druck(en) einer Info-Linie
        /// </summary>
        /// <param name="TextLine_p"></param>
        /// <remarks></remarks>
        public void PrintInfoLine(ref string TextLine_p)
        {
            // Prints a separator (skipped when the TextBox is empty) followed by the text. Empty
            // or null text prints only the separator.
            if (TextBox.InvokeRequired == true)
            {
                PrintInfoLine_Delegate d = new PrintInfoLine_Delegate(PrintInfoLine);
                TextBox.BeginInvoke(d, new object[] { TextLine_p });
            }
            else
            {
                PrintTrennStrich();
                if (Strings.Len(TextLine_p) > 0)
                {
                    Print(ref TextLine_p);
                }
            }
        }


        // =============================== ClearCheck
        // += hängt einen delegate an das Event
        // -= entfernt den angehängten delegate
        private class ClearCheck_cls
        {
            /// <summary>
            /// Full lines printed since the last limit was reached.
            /// </summary>
            public int NLinesPrinted;
            /// <summary>
            /// Reason text passed to the handler when the limit is reached.
            /// </summary>
            public string DoClearLastReasonInfo;

            public ClearCheck_cls()
            {
                NLinesPrinted = 0;
                DoClearLastReasonInfo = "";
            }

            public delegate void ClearCheckDo_EventEventHandler(ref string DoClearReasonInfo);

            private ClearCheckDo_EventEventHandler ClearCheckDo_EventEvent;

            /// <summary>
            /// Event für die Anwender-Klasse: Anfordern ClearData Aktion (z.B. um die übergeordente Klasse zu erreichen)
            /// </summary>
            public event ClearCheckDo_EventEventHandler ClearCheckDo_Event
            {
                // Adds the handler without a lock. The combined delegate is stored with
                // CompareExchange, and the loop retries if another thread changed the field in
                // between.
                add
                {
                    ClearCheckDo_EventEventHandler ClearCheckDo_EventEvent_Old;
                    ClearCheckDo_EventEventHandler ClearCheckDo_EventEvent_Cur = ClearCheckDo_EventEvent;
                    do
                    {
                        ClearCheckDo_EventEvent_Old = ClearCheckDo_EventEvent_Cur;
                        ClearCheckDo_EventEventHandler tempHandler = value;
                        var tempDelegate = Delegate.Combine(ClearCheckDo_EventEvent_Old, tempHandler);
                        ClearCheckDo_EventEvent_Cur = Interlocked.CompareExchange(ref ClearCheckDo_EventEvent, (ClearCheckDo_EventEventHandler)(object)tempDelegate, ClearCheckDo_EventEvent_Old);
                    }
                    while (ClearCheckDo_EventEvent_Cur != ClearCheckDo_EventEvent_Old);
                }

                // Same retry loop as add, but removes the handler.
                remove
                {
                    ClearCheckDo_EventEventHandler ClearCheckDo_EventEvent_Old;
                    ClearCheckDo_EventEventHandler ClearCheckDo_EventEvent_Cur = ClearCheckDo_EventEvent;
                    do
                    {
                        ClearCheckDo_EventEvent_Old = ClearCheckDo_EventEvent_Cur;
                        ClearCheckDo_EventEventHandler tempHandler = value;
                        var tempDelegate = Delegate.Remove(ClearCheckDo_EventEvent_Old, tempHandler);
                        ClearCheckDo_EventEvent_Cur = Interlocked.CompareExchange(ref ClearCheckDo_EventEvent, (ClearCheckDo_EventEventHandler)(object)tempDelegate, ClearCheckDo_EventEvent_Old);
                    }
                    while (ClearCheckDo_EventEvent_Cur != ClearCheckDo_EventEvent_Old);
                }
            }

            /// <summary>
            /// Example: a count of 24999 plus 1 reaches 25000, so the reason is set and the count
            /// goes back to 0 before the handler runs. The lines the clear handler prints then
            /// start a new count instead of firing again. The handler is copied to a local, so a
            /// concurrent removal cannot leave it null between the check and the call.
            /// </summary>
            public void NLinesPrintedInc(int NLinesInc)
            {
                {
                    NLinesPrinted += NLinesInc;
                    if (NLinesPrinted >= 25000)
                    {
                        DoClearLastReasonInfo = "I:ClearData Max PrintLines reached: " + NLinesPrinted.ToString();
                        NLinesPrinted = 0;
                        ClearCheckDo_EventEventHandler handler = ClearCheckDo_EventEvent;
                        if (handler is object)
                        {
                            handler(ref DoClearLastReasonInfo);
                        }
                    }
                }
            }
        }


    }
}
