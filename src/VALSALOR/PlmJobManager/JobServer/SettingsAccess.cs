/*
 * Gives the job server access to the current application settings. It also builds the confirmation
 * prompt shown before SQL scripts run against the configured database.
 */
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using System.Linq;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer
{
    static class SettingsAccess
    {

        /// <summary>
        /// Nothing is cached here: every read calls GetFromUnity anew, which is why callers such as
        /// the token replacement hold the result in a local.
        /// </summary>
        internal static VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls MyAppl_Settings
        {
            get
            {
                return VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls.GetFromUnity();
            }
        }
        

        /// <summary>
        /// The default style is OkCancel (1) | AbortRetryIgnore (2) | Question (32) = 35, which
        /// equals YesNoCancel (3) plus the question icon. That is why the added explanation speaks
        /// of yes, no and cancel.
        /// </summary>
        public static MsgBoxResult DataBaseSetup_AskDoExecute(string MsgText_p, MsgBoxStyle MsgBoxStyle_p = MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question)
        {
            var Msg_l = string.Concat("Executing SQL-Script[s]:",
                                      '\r',
                                      '\n',
                                      JF_ToolsString.StringPadRight("on DB", 20, '.', ":", '~'),
                                      VALSALOR.PlmJobManager.JobServer.SettingsAccess.MyAppl_Settings.ServerSettings.MSSQL_DB_DataSourceFull,
                                      '\r',
                                      '\n',
                                      '\r',
                                      '\n',
                                      MsgText_p

                                      );

            // The yes/no/cancel explanation is appended only when exactly the default combination
            // is passed; any other style shows just the header, the target database and the
            // caller's text.
            if (MsgBoxStyle_p == (MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question))
            {
                Msg_l = string.Concat(Msg_l, '\r', '\n', '\r', '\n', @"Continues - or - Stop after eXecuting 'each SQL-Script[s]' ?",
                                      '\r',
                                      '\n',
                                      '\r',
                                      '\n',
                                      "Explanation:",
                                      '\r',
                                      '\n',
                                      @"- yes     : Continues after eXecuting 'each SQL-Script'",
                                      '\r',
                                      '\n',
                                      @"- no      : Stop's after eXecuting 'each SQL-Script'",
                                      '\r',
                                      '\n',
                                       "- cancel : NO SQL-Script[s] will be eXecuted");
            }
            // Returns the button the user chose, as reported by the application's message box
            // wrapper.
            return GlobalInststances.MyAppl_MsgBox.show(Msg_l, MsgBoxStyle_p, "Executing SQL-Script[s]:");
        }
    }

}
