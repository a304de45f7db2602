/*
 * Holds the launch settings for an external program tied to a file extension: the program path,
 * the working directory and the argument string. Only CmdProg transforms its input; the other
 * properties store what they are given. The constructor sets three of the strings to empty, while
 * CmdProg stays null until it is assigned.
 */
using System.ComponentModel;
using tools = VALSALOR.Tools;
namespace JobManager.CmdTools.CheckBox
{
    public class CBCmdProgDef_cls
    {
        public CBCmdProgDef_cls()
        {
            Extention = "";
            CmdDefDir = "";
            CmdOptions = "";
        }

        private string _Extention;

        [Description("extention of the file, for that the program will be executed")]
        public string Extention
        {
            get { return _Extention; }
            set { _Extention = value; }
        }

        [Description("full path to the program file" + "\r\n #Hint you can use also env variables like:" + "\r\n - %ProgramFiles%\\AppSubDir\\AppName.exe" + "\r\n - %UGII_BASE_DIR%\\NXBIN\\ugs_router.exe")]
        public string CmdProg
        {
            get { return CmdProg_lp; }
            // The value is run through StringEnvironValuesGet before it is stored, so the getter
            // returns the converted string rather than the raw text that was set.
            set { CmdProg_lp = tools.JF_ToolsString.StringEnvironValuesGet(value); }
        }

        private string _CmdProg_lp;
        private string CmdProg_lp
        {
            get { return _CmdProg_lp; }
            set { _CmdProg_lp = value; }
        }

        private string _CmdDefDir;
        [Description("directory in which the program should be executed, you can set this directory" + " in the options with #File_DP#")]
        public string CmdDefDir
        {
            get { return _CmdDefDir; }
            set { _CmdDefDir = value; }
        }

        private string _CmdOptions;
        [Description("arguments for the program, the selected files you can set with: " + "#File1_DPNE# #File2_DPNE# #File3_DPNE# ...")]
        public string CmdOptions
        {
            get { return _CmdOptions; }
            set { _CmdOptions = value; }
        }

    }
}
