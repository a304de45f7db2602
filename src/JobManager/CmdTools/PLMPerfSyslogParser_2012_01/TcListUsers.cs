/*
 * Counts logged-in users. It runs an external list-users command and counts output lines that
 * contain the current year, optionally counting each login name only once. GetUserCount builds the
 * program path and arguments from CLAGlobal settings and runs them through Tools.ShellExecute. It
 * logs stdout and stderr at verbose level and parses the output only after a successful, non-empty
 * run. A count below 1 is reported as -1.
 */
using System;
using System.Collections.Generic;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class TcListUsers
    {
        
        /// <summary>
        /// Returns user count
        /// </summary>
        /// <param name="listUsersCommand_p">Command for LIST_USERS</param>
        /// <param name="IgnoreMultipleLoggedInUsers_p"></param>
        /// <returns>number or -1</returns>
        /// <remarks></remarks>
        public static long GetUserCount(bool IgnoreMultipleLoggedInUsers_p,
                                               string listUsersCommand_p = "list_users")
        {
            // -1 covers both a failed run and a run that finds no users.
            long result = -1;

            string CmdOutput = "";
            string CmdError = "";
            JF_Return_cls objJF_Return = new JF_Return_cls(); // initialize for if block;

            string Option = "";
            // `|` binds tighter than `&&`, so this reads as: u is set AND (p is set OR pf is set).
            // For example, u set, p empty and pf set adds the credential options.
            if (!String.IsNullOrEmpty(CLAGlobal.Instance.u) && !String.IsNullOrEmpty(CLAGlobal.Instance.p) | !String.IsNullOrEmpty(CLAGlobal.Instance.pf))
            {
                // The group defaults to "dba" when g is empty.
                string UserGroup = (!String.IsNullOrEmpty(CLAGlobal.Instance.g) ? CLAGlobal.Instance.g : "dba");
                Option = string.Format("-u={0} {1} -g={2}", CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, UserGroup);
            }

            // When configured, this replaces the command name passed in, including the default
            // "list_users".
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.ShellExecProg_DPNE))
            {
                listUsersCommand_p = CLAGlobal.Instance.ShellExecProg_DPNE;
            }

            // When set, this replaces the whole option string, including any credential options
            // built above.
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.ShellExecArguments))
            {
                Option = CLAGlobal.Instance.ShellExecArguments;
            }

            string TaskNameLog1 = "TC.UserCount get via list_Users command";

            string progPath = listUsersCommand_p;
            string arguments = Option;
            bool StopExecutionAtError = true;

            // The last argument is 5 * 60 * 1000 = 300000, five minutes when read as milliseconds.
            // StopExecutionAtError is passed by ref, but its value after the call is not read.
            objJF_Return = CmdTools.Controller.Tools.ShellExecute(

                    TaskNameLog1,
                    progPath,
                    arguments,
                    ref StopExecutionAtError,
                    ref CmdOutput,
                    ref CmdError,
                    5 * 60 * 1000);

            CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, CmdOutput);
            CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, CmdError);

            if (objJF_Return.ResultIsEverythingOk && CmdOutput != "")
            {
                result = GetUserCountFromListUsersResult(CmdOutput, IgnoreMultipleLoggedInUsers_p);
            }

            // A count of 0 is mapped to -1 here, so a caller never receives 0.
            if (result < 1)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Counts the output lines that contain the current year. Errors are caught, and the method
        /// returns whatever count it has reached, never a negative value.
        /// </summary>
        private static long GetUserCountFromListUsersResult(string listUsersResult,
                                                                   bool IgnoreMultipleLoggedInUsers_p)
        {
            // Counting starts at 0, so the value returned here equals the number of matching
            // lines; e.g. three user lines give 3.
            long result = 0;

            CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS("#Debug: Ignore Multiple Logged In Users: " + IgnoreMultipleLoggedInUsers_p.ToString());
            CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS("#Debug: TcListUsers.GetUserCountFromListUsersResult 1: Start");
            try
            {
                List<string> DistinctLogInNames_l = new List<string>();

                // Splits on each newline character separately and drops empty entries, so "\r\n"
                // pairs produce no blank lines.
                string[] LinesOfListUsers_l = listUsersResult.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i <= LinesOfListUsers_l.Length - 1; i++)
                {
                    string lineOfListUsers = LinesOfListUsers_l[i];

                    // Any line containing the four-digit year of DateTime.Today counts as a user
                    // line, wherever the year appears.
                    if (lineOfListUsers.Contains(DateTime.Today.Year.ToString()))
                    {
                        // line format: <login name>;<login time>;<group>;<domain>\<user>;<id>;<id>;<process>;<pid>;
                        if (IgnoreMultipleLoggedInUsers_p)
                        {
                            try
                            {
                                // The login name is the trimmed text before the first ';', or the
                                // whole trimmed line if it has none. "abc;..." yields "abc".
                                string SameLogTcUserName_String = lineOfListUsers.Trim();
                                if (SameLogTcUserName_String.Contains(";"))
                                {
                                    SameLogTcUserName_String = SameLogTcUserName_String.Substring(0, SameLogTcUserName_String.IndexOf(";"));
                                }

                                // do not count same user names twice
                                if (!DistinctLogInNames_l.Contains(SameLogTcUserName_String))
                                {
                                    DistinctLogInNames_l.Add(SameLogTcUserName_String);
                                    result += 1;
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure on one line is logged and that line is skipped.
                                // Counting continues with the next line.
                                CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Exeption on parsing line [{0}] for username: {1}{2}", lineOfListUsers, Environment.NewLine, e.Message));
                            }
                        }
                        else
                        {
                            result += 1;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Logs the final count, including a partial count left by a swallowed exception.
            CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("#Debug: TcListUsers.GetUserCountFromListUsersResult 2: End: {0}", result));
            return result;
        }
    }
}
