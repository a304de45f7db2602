/*
 * Output contract for a Windows Forms info panel: printing text, objects and exceptions, drawing
 * separator lines, and driving a status-bar progress bar. The progress bar is used in order:
 * start, set values, then stop or set idle. Many text and color arguments are by ref, so an
 * implementation may change the caller's variable. The panel is IDisposable, so its owner must
 * dispose it.
 */
namespace Valsalor.InfoSys
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using VALSALOR.Tools;


    public interface IInfoSysPanel : IDisposable
    {
        void PrintDebug(ref string TextLine_p);
        void PrintDebug(string InfoTextIn, ref string TextLine_p);

        int StatusStripProzess_Timer_SpeedLevel { get; set; }


        void ResetToStartDefault();


        // --- Statusbar process functions 'start
        bool StopCurActionState { get; set; }

        /// <summary>
        /// Both texts default to empty, so it can be called with no arguments.
        /// </summary>
        void StatusBarProgressBarStart(string CurrActionInfo = "", string CurrActionStatusInfo = "");

        void StatusBarProgressSetValue(int ProgressValue);

        int StatusBarProgressGetValue { get; }

        void StatusBarProzessBarStop();

        void StatusBarProgressBarSetIdle();

        void StatusBarSetCurrActionInfo_Panel1(ref string TextLine_p);

        void StatusBarSetCurrActionStatusInfo_Panel1_BackColor(ref Color Color_in);

        void StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p);

        void StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref Color Color_in);

        void StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref Color Color_in);
        // --- Statusbar process functions 'end

        void PrintToSyslogFile(string TextLine_p, TextBox TextBoxIn, bool NewLineYes);

        /// <summary>
        /// Optional on a ref parameter doesn't let C# callers omit it on a non-COM interface; a
        /// variable must still be passed.
        /// </summary>
        void PrintInfoListClear([Optional, DefaultParameterValue("")] ref string TextLine_p);

        void PrintL();

        /// <summary>
        /// Same for both ref parameters here, so callers must pass variables for the exception and
        /// the error enum.
        /// </summary>
        void PrintEx(ref Exception ExIn, [Optional, DefaultParameterValue("")] string ErrInfoText_in, [Optional, DefaultParameterValue(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec)] ref VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum Appl_ErrMsg_Enum_in);

        void Print(ref string TextLine_p);

        void Print(string TextLine_p, bool NewLineYes);

        void Print(string TextLine_p, bool PrintIfEmpty, bool NewLineYes);

        void PrintObject(string ObjectDescription_p, object ObjectValue_p, bool LineFeed_p = true);

        void Print_and_StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p, bool NewLineYes);

        void Print_and_StatusBarSetCurrActionStatusInfo_Panel3(ref string TextLine_p);

        void PrintObject_and_StatusBarSetCurrActionStatusInfo_Panel3(string ObjectDescription_p, object ObjectValue_p, bool LineFeed_p = true);

        string PrintTrennStrichGet();

        /// <summary>
        /// Both separator printers default to one line; the Get methods return the separator string
        /// instead of printing it.
        /// </summary>
        void PrintTrennStrich(int Trennstriche_n = 1);

        string PrintTrennPunkteLinieGet();

        void PrintTrennPunkteLinie(int Trennlinien_n = 1);

        void PrintInfoLine(ref string TextLine_p);
    }
}
