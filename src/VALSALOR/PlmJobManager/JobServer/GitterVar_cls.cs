/*
 * Fills placeholder tokens of the form #Name# in text with server settings values, fixed
 * application texts and, when one is set, the fields of a single job computer. The same
 * replacement can be applied to a whole text file. In that case the source is read, its text goes
 * through the string replacement, and the result is written to a destination, which is derived
 * from the source name when none is given. The selected computer is kept in an instance property
 * that the overloads taking a computer set before delegating. It stays set for later calls until
 * ResetToDefaultValues clears it or another computer is passed.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class GitterVar_cls
    {
        public GitterVar_cls()
        {
        }

        /// <summary>
        /// Backing field for the computer whose fields are substituted; null means all computer
        /// tokens are left in the text untouched.
        /// </summary>
        private JobComputer_cls ComputerDefUseOnGittevarReplace_lp = null;
        public JobComputer_cls ComputerDefUseOnGittevarReplace
        {
            get
            {
                return ComputerDefUseOnGittevarReplace_lp;
            }

            set
            {
                ComputerDefUseOnGittevarReplace_lp = value;
            }
        }

        /// <summary>
        /// Clears the stored computer, so later calls that pass no computer skip every
        /// #JobComputers_tbl.*# token.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ComputerDefUseOnGittevarReplace = null;
        }

        /// <summary>
        /// Stores the given computer in the shared property before delegating, so it also applies
        /// to any later call on this instance that passes no computer.
        /// </summary>
        public string Replace_inTextFile_toNewTextFile(string FileSource_DPNE, string FileDest_DPNE, JobComputer_cls ComputerDefUseOnGittevarReplace_in)
        {
            ComputerDefUseOnGittevarReplace = ComputerDefUseOnGittevarReplace_in;
            return Replace_inTextFile_toNewTextFile(FileSource_DPNE, FileDest_DPNE);
        }

        /// <summary>
        /// Returns the path actually written, which differs from the argument when the destination
        /// was left empty.
        /// </summary>
        public string Replace_inTextFile_toNewTextFile(string FileSource_DPNE, string FileDest_DPNE)
        {
            // Case-insensitive comparison with the empty string; an empty destination sends the
            // output to the executed T-SQL scripts directory under the data root.
            if (Operators.CompareString(FileDest_DPNE, "", true) == 0)
            {
                var argmine = SettingsAccess.MyAppl_Settings.ServerSettings.Dir_DataRoot_DP_30DataBase_21ExecutedTSQLScripts;
                // The source file's name part is placed in that directory, and the result is then
                // passed through ParsePath_NExtendWithDateAndTime before it is used.
                FileDest_DPNE = Path.Combine(argmine, JF_ToolsFile.ParsePath_NE(FileSource_DPNE));
                FileDest_DPNE = JF_ToolsFile.ParsePath_NExtendWithDateAndTime(FileDest_DPNE);
            }

            // The whole source file is loaded into one string, and all replacement then works on
            // it in memory.
            string Text_l = VALSALOR.PlmJobManager.JobServer.My.jv.Computer.FileSystem.ReadAllText(FileSource_DPNE);
            Text_l = GitterVarReplaceInTextString(Text_l);



            // Write failures are passed on to the caller; the path is returned only after the
            // file was written.
            try
            {
                // Output is encoded with Windows code page 1252, so characters outside that code
                // page cannot be stored as they are.
                VALSALOR.PlmJobManager.JobServer.My.jv.Computer.FileSystem.WriteAllText(FileDest_DPNE, Text_l, false, System.Text.Encoding.GetEncoding(1252));
            }
            catch (Exception)
            {
                throw;
            }

            return FileDest_DPNE;
        }

        public string GitterVarReplaceInTextString(string Text_p, JobComputer_cls ComputerDefUseOnGittevarReplace_Obj_p)
        {
            ComputerDefUseOnGittevarReplace = ComputerDefUseOnGittevarReplace_Obj_p;
            return GitterVarReplaceInTextString(Text_p);
        }
        /// <summary>
        /// Applies a fixed sequence of ordinal, case-sensitive String.Replace calls, each working
        /// on the previous result, so a substituted value that itself contains a later #token# gets
        /// replaced too. Tokens with no match stay unchanged. A null value removes its token,
        /// because Replace treats a null new value as empty.
        /// </summary>
        public string GitterVarReplaceInTextString(string Text_p)
        {
            string Text_l = Text_p;

            // Settings are fetched once here; each MyAppl_Settings access calls GetFromUnity
            // again.
            var argset_mine = SettingsAccess.MyAppl_Settings.ServerSettings;
            Text_l = Text_l.Replace("#DB_N#", argset_mine.MSSQL_DB_Name);
            // #DB_DP# is the directory part of the data .mdf path, not a setting of its own.
            string applRoot_DP = JF_ToolsFile.ParsePath_DP(argset_mine.MSSQL_DB_DataMdf_DPNE);
            Text_l = Text_l.Replace("#DB_DP#", applRoot_DP);
            Text_l = Text_l.Replace("#DB_Backup_DP#", argset_mine.MSSQL_DB_Backup_DP);
            // The timestamp comes from the local clock at the moment of this call, so two calls
            // can produce different values.
            Text_l = Text_l.Replace("#DB_Backup_TimeStamp#", JF_ToolsFile.DateTimeForFileExtend(DateAndTime.Now, JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHM));
            Text_l = Text_l.Replace("#DB_mdf_NE#", JF_ToolsFile.ParsePath_NE(argset_mine.MSSQL_DB_DataMdf_DPNE));
            Text_l = Text_l.Replace("#DB_mdf_DPNE#", argset_mine.MSSQL_DB_DataMdf_DPNE);
            Text_l = Text_l.Replace("#DB_ldf_NE#", JF_ToolsFile.ParsePath_NE(argset_mine.MSSQL_DB_DataLdf_DPNE));
            Text_l = Text_l.Replace("#DB_ldf_DPNE#", argset_mine.MSSQL_DB_DataLdf_DPNE);

            Text_l = Text_l.Replace("#TcpPeerAddr#", argset_mine.JobServer_TcpPeerAddr);
            Text_l = Text_l.Replace("#JobServerComputerName#", argset_mine.JobServer_ComputerName);
            // Numeric settings are turned into text with ToString before they are inserted.
            Text_l = Text_l.Replace("#TcpPeerPort#", argset_mine.JobServer_TcpPeerPort.ToString());
            Text_l = Text_l.Replace("#JobClient_WaitTimeForNextServerConnection#", argset_mine.JobClient_WaitTimeForNextServerConnection.ToString());
            Text_l = Text_l.Replace("#FileTrans_1MBTimeOut#", argset_mine.JobServer_TcpServerFileTrans_1MBTimeOut.ToString());
            Text_l = Text_l.Replace("#TcpServer_BaseComTimeOut#", argset_mine.JobServer_TcpServer_BaseComTimeOut.ToString());
            Text_l = Text_l.Replace("#JobClient_ReceiveCmdTimeOut#", argset_mine.JobClient_ReceiveCmdTimeOut.ToString());
            Text_l = Text_l.Replace("#JobServer_GenNewJobTimeOut#", argset_mine.JobServer_GenNewJobTimeOut.ToString());
            Text_l = Text_l.Replace("#JobServer_GenNewJobTimeOut#", argset_mine.JobServer_GenNewJobTimeOut.ToString());

            // #MyApplName_TP# and #MyApplBase_TP# both map to the same fixed literal rather than
            // to a setting.
            Text_l = Text_l.Replace("#MyApplName_TP#", "JobManagerV3");

            Text_l = Text_l.Replace("#00-ApplRoot_DP#", argset_mine.Dir_RootUsed_DP);
            Text_l = Text_l.Replace("#01-BinServer_DP#", argset_mine.Dir_01_BinServer_DP);
            Text_l = Text_l.Replace("#02-BinClient_DP#", argset_mine.Dir_02_BinClient_DP);
            Text_l = Text_l.Replace("#02-BinClient_Custom_DP#", argset_mine.Dir_02_BinClientCustom_DP);


            Text_l = Text_l.Replace("#03-BinPublic_DP#", argset_mine.Dir_03_BinPublic_DP);
            // Each public-binaries token has two spellings, one with an underscore and one with a
            // dot, and both resolve to the same directory setting.
            Text_l = Text_l.Replace("#03_BinPublic_ClientServer_DP#", argset_mine.Dir_03_BinPublic_ClientServer_DP);
            Text_l = Text_l.Replace("#03_BinPublic.ClientServer#", argset_mine.Dir_03_BinPublic_ClientServer_DP);
            Text_l = Text_l.Replace("#03-BinPublic_Custom_DP#", argset_mine.Dir_03_BinPublic_Custom_DP);
            Text_l = Text_l.Replace("#03-BinPublic.Custom#", argset_mine.Dir_03_BinPublic_Custom_DP);

            Text_l = Text_l.Replace("#10-JobLogArchiv#", argset_mine.Dir_DataRoot_DP_10JobLogArchiv);
            Text_l = Text_l.Replace("#11-ServerSysLog#", argset_mine.Dir_DataRoot_DP_11ServerSysLog);

            Text_l = Text_l.Replace("#12-Data#", argset_mine.Dir_DataRoot_DP_12Data);
            Text_l = Text_l.Replace("#11-Doku_DP#", argset_mine.Dir_11_DocumentationCustom_DP);

            Text_l = Text_l.Replace("#90-Data_DP#", argset_mine.Dir_DataRoot_DP_DATA);
            Text_l = Text_l.Replace("#91-DATA.TempTransfer_DP#", argset_mine.Dir_DataRoot_DP_DATA_TempTransfer);
            Text_l = Text_l.Replace("#DataRoot_CustomWorkInst_DP#", argset_mine.Dir_DataRoot_DP_CustomWorkInst);

            // The plain token points into the customer settings under the data root, while the
            // _Template_ variant points at the templates directory.
            Text_l = Text_l.Replace("#20-JobComputerScripts_DP#", argset_mine.Dir_DataRoot_DP_Customer_SettingsGlobal_20JobComputerScripts);
            Text_l = Text_l.Replace("#20-JobComputerScripts_Template_DP#", argset_mine.Dir_04_Templates_20JobComputerScripts);


            Text_l = Text_l.Replace("#30-TSQLComputerScripts_DP#", argset_mine.Dir_DataRoot_DP_Customer_SettingsGlobal_30TSQLScripts);
            Text_l = Text_l.Replace("#10-JobScripts_DP#", argset_mine.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts);

            Text_l = Text_l.Replace("#40-JobServerScripts_DP#", argset_mine.Dir_40_JobServerScriptsCustomer_DP);
            Text_l = Text_l.Replace("#40-JobServerScriptsL_DP#", argset_mine.Dir_40_JobServerScriptsCustomerL_DP);


            // Version and title texts come from GlobalInststances, not from the server settings.
            Text_l = Text_l.Replace("#MyApplVer#", GlobalInststances.MyAppl_Ver);
            Text_l = Text_l.Replace("#MyApplBase_TP#", "JobManagerV3");
            Text_l = Text_l.Replace("#MyApplTitle#", GlobalInststances.MyAppl_Title);
            Text_l = Text_l.Replace("#MyApplTitleShort#", GlobalInststances.MyAppl_TitleShort);

            JobComputer_cls Env_ComputerDefUseOnGittevarReplace_l = null;
            // Computer tokens are substituted only when a computer has been set; without one,
            // every #JobComputers_tbl.*# token remains literally in the output.
            if (ComputerDefUseOnGittevarReplace != null)
            {
                // variable replacement
                Env_ComputerDefUseOnGittevarReplace_l = ComputerDefUseOnGittevarReplace;
                // Each token names a field of the stored computer; fields that are not strings are
                // converted with ToString.
                Text_l = Text_l.Replace("#JobComputers_tbl.ComputerName#", Env_ComputerDefUseOnGittevarReplace_l.ComputerName);
                Text_l = Text_l.Replace("#JobComputers_tbl.ComputerFQDN#", Env_ComputerDefUseOnGittevarReplace_l.ComputerFQDN);
                Text_l = Text_l.Replace("#JobComputers_tbl.ComputerAktiv#", Env_ComputerDefUseOnGittevarReplace_l.ComputerAktiv.ToString());
                Text_l = Text_l.Replace("#JobComputers_tbl.TcUser#", Env_ComputerDefUseOnGittevarReplace_l.TcUser);
                Text_l = Text_l.Replace("#JobComputers_tbl.TimeSchedule#", Env_ComputerDefUseOnGittevarReplace_l.TimeSchedule);
                Text_l = Text_l.Replace("#JobComputers_tbl.LastConnectionDateTimeLocal#", Env_ComputerDefUseOnGittevarReplace_l.LastConnectionDateTimeLocal.ToString());
                Text_l = Text_l.Replace("#JobComputers_tbl.LastConnectionDateTimeGMT#", Env_ComputerDefUseOnGittevarReplace_l.LastConnectionDateTimeGMT.ToString());
                Text_l = Text_l.Replace("#JobComputers_tbl.Memory#", Env_ComputerDefUseOnGittevarReplace_l.Memory);
                Text_l = Text_l.Replace("#JobComputers_tbl.CpuMhz#", Env_ComputerDefUseOnGittevarReplace_l.CpuMhz);
                Text_l = Text_l.Replace("#JobComputers_tbl.Os#", Env_ComputerDefUseOnGittevarReplace_l.OS);
                Text_l = Text_l.Replace("#JobComputers_tbl.ComputerDescription#", Env_ComputerDefUseOnGittevarReplace_l.ComputerDescription);
                Text_l = Text_l.Replace("#JobComputers_tbl.ComputerAssignment#", Env_ComputerDefUseOnGittevarReplace_l.ComputerAssignment);
                Text_l = Text_l.Replace("#JobComputers_tbl.NxVersion#", Env_ComputerDefUseOnGittevarReplace_l.NxVersion);
                Text_l = Text_l.Replace("#JobComputers_tbl.TcVersion#", Env_ComputerDefUseOnGittevarReplace_l.TcVersion);
                Text_l = Text_l.Replace("#JobComputers_tbl.Order#", Env_ComputerDefUseOnGittevarReplace_l.Order);
                Text_l = Text_l.Replace("#JobComputers_tbl.Group#", Env_ComputerDefUseOnGittevarReplace_l.Group);
                Text_l = Text_l.Replace("#JobComputers_tbl.Place#", Env_ComputerDefUseOnGittevarReplace_l.Place);
                Text_l = Text_l.Replace("#JobComputers_tbl.Notice#", Env_ComputerDefUseOnGittevarReplace_l.Notice);
                Text_l = Text_l.Replace("#JobComputers_tbl.IP#", Env_ComputerDefUseOnGittevarReplace_l.IP);
                Text_l = Text_l.Replace("#JobComputers_tbl.Custom01#", Env_ComputerDefUseOnGittevarReplace_l.Custom01);
                Text_l = Text_l.Replace("#JobComputers_tbl.Custom02#", Env_ComputerDefUseOnGittevarReplace_l.Custom02);
                Text_l = Text_l.Replace("#JobComputers_tbl.Custom03#", Env_ComputerDefUseOnGittevarReplace_l.Custom03);
                Text_l = Text_l.Replace("#JobComputers_tbl.Custom04#", Env_ComputerDefUseOnGittevarReplace_l.Custom04);
            }


            return Text_l;
        }
    }

}
