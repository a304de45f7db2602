/*
 * Routes a command-line tool run to one of several archiving workers, chosen by the parsed
 * sub-action, and parses a CheckMate XML report into per-profile checker results. Main_cls checks
 * that the input file a sub-action needs exists, builds the matching worker around the shared
 * argument objects, and returns either the worker's result or an error message.
 * LOTAR_2014_02_01_CheckMate_cls does all its work in its constructor: it streams the report,
 * gathers profiles and their checkers, applies per-checker settings read lazily from a
 * semicolon-separated file, derives each profile's overall status and drops profiles with no
 * checkers. CheckMateProfile and CheckMateChecker hold the results, and a checker's name also
 * yields its three table names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.LongTermArchivement_2014_02
{
    public class Main_cls : ICmdTool
    {
        public string VersionStamp => "(V2019-11-14.01/J.Doe)";
        public string CmdToolName => "LongTermArchivement_2014_02";
        /// <summary>
        /// Hands this tool's own parsed arguments to callers through the base argument type.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls get_LocalCLAs()
        {
            return CLAs_Obj;
        }

        /// <summary>
        /// Both fields are passed by ref to the workers below, so a worker can replace the instance
        /// this tool holds.
        /// </summary>
        CLAs_cls CLAs_Obj;
        ICLAGlobal CLAGlobal_Obj;

        public Main_cls(CLAs_cls CLAs_Obj_p, ICLAGlobal CLAGlobal_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        /// <summary>
        /// Each call starts from a fresh return object; a failed precondition returns it at once
        /// with only ErrMsg set, otherwise the chosen worker's result replaces it.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            var aReturn_obj = new VALSALOR.Tools.JF_Return_cls();

            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.MoveToArchive:

                    // An empty InputList skips the existence check, so MoveToArchive also runs
                    // without an input list; only a non-empty path to a missing file is rejected.
                    if (!CLAs_Obj.InputList.Equals("") && !File.Exists(CLAs_Obj.InputList))
                    {
                        aReturn_obj.ErrMsg = "Parameter -InputList '" + CLAs_Obj.InputList + "' does not exist. Please check parameter InputList!";
                        return aReturn_obj; 
                    }

                    aReturn_obj = new LOTAR_2014_02_01_MoveToArchive_cls(ref CLAs_Obj, ref CLAGlobal_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.StepLogFileEval:

                    // The file is checked before the worker is built, so a missing step log never
                    // reaches the evaluator.
                    if (!File.Exists(CLAs_Obj.StepLogFile))
                    {
                        aReturn_obj.ErrMsg = "Parameter -StepLogFile '" + CLAs_Obj.StepLogFile + "' does not exist. Please check parameter StepLogFile!";
                        return aReturn_obj;
                    }
                    aReturn_obj = new LOTAR_2014_02_01_StepFileLogEval(ref CLAs_Obj, ref CLAGlobal_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.CheckMateLogFileEval:
                    
                    // The same existence check as for the step log, here for the CheckMate report.
                    if (!File.Exists(CLAs_Obj.CheckMateLogFile))
                    {
                        aReturn_obj.ErrMsg = "Parameter -CheckMateLogFile '" + CLAs_Obj.CheckMateLogFile + "' does not exist. Please check parameter CheckMateLogFile!";
                        return aReturn_obj;
                    }

                    aReturn_obj = new LOTAR_2014_02_01_CheckMateLogEval(ref CLAs_Obj, ref CLAGlobal_Obj).Run();
                    break;

                case CLAs_cls.SubAction_Enums.CadiqLogFileEval:

                    // No precondition is checked for this sub-action; the worker gets the
                    // arguments as they are.
                    aReturn_obj = new LOTAR_2014_02_01_CadiqLogEval(ref CLAs_Obj, ref CLAGlobal_Obj).Run();
                    break;

                case CLAs_cls.SubAction_Enums.CadiqTools:

                    // This branch and the ones below through LTRetrieveTC do not assign the
                    // worker's return value, so the caller gets the newly created return object
                    // whatever the worker does.
                    new LOTAR_2014_02_01_CadiqTools(ref CLAs_Obj, ref CLAGlobal_Obj).Run();
                    break;

                case CLAs_cls.SubAction_Enums.LTIngestU:
                // Both enum values run the same worker, which takes only the argument object.
                case CLAs_cls.SubAction_Enums.LTIngestU_New:

                    new LOTAR_2014_02_01_LTIngest_U_new(ref CLAs_Obj).Run();
                    break;

                case CLAs_cls.SubAction_Enums.LTIngestTC_ZipGen:
                    
                    // One worker class serves three sub-actions; each branch builds a new instance
                    // and calls the entry point for zip generation, ingest or retrieval.
                    new LOTAR_2014_02_01_LTIngest_TC(ref CLAs_Obj,ref CLAGlobal_Obj).RunZipGen();
                    break;
                case CLAs_cls.SubAction_Enums.LTIngestTC:
                    
                    new LOTAR_2014_02_01_LTIngest_TC(ref CLAs_Obj,ref CLAGlobal_Obj).RunLTIngest();
                    break;

                case CLAs_cls.SubAction_Enums.LTRetrieveTC:
                    
                    new LOTAR_2014_02_01_LTIngest_TC(ref CLAs_Obj,ref CLAGlobal_Obj).RunLTRetrieve();
                    break;

                default:

                    // Reached for any enum value not listed above; the raw SubAction text is
                    // echoed so a wrong argument shows in the message.
                    aReturn_obj.ErrMsg = string.Format("No valid value for SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value [-SubAction {0}]", CLAs_Obj.SubAction);

                    break;
            }

            return aReturn_obj;
        }
    }

}

namespace JobManager.CmdTools
{
    /// <summary>
    /// Construction is the whole job: once the constructor returns, CheckMateProfiles holds the
    /// evaluated profiles, CheckMateRunTime holds seconds or "n.a.", and CheckMateDefFile_DPNE
    /// holds the first cur_file value seen.
    /// </summary>
    public class LOTAR_2014_02_01_CheckMate_cls
    {
        string _Convert_Report_Settings_DPNE;
        /// <summary>
        /// Left null until the first checker needs it; null also means the settings file has not
        /// been loaded yet.
        /// </summary>
        List<CheckMateChecker> _CheckMateCheckersSettingsList;
        List<CheckMateProfile> _CheckMateProfiles;
        /// <summary>
        /// Stays "n.a." unless a start time was parsed and the report file exists after parsing.
        /// </summary>
        string _CheckMateRunTime;
        /// <summary>
        /// Shared by all profiles; MinValue means no start time was parsed.
        /// </summary>
        DateTime _CheckMateStartTime;
        DateTime _CheckmateEndTime;
        string _CheckMateDefFile_DPNE;
        string _checkMateDefFileBasePath_DP;

        public LOTAR_2014_02_01_CheckMate_cls (string checkMate_DPNE_p, string Convert_Report_Settings_p, string site_p)
        {
            _Convert_Report_Settings_DPNE = "";
            _CheckMateProfiles = new List<CheckMateProfile>();
            _CheckMateRunTime = "n.a.";
            _CheckMateStartTime = DateTime.MinValue;
            _CheckmateEndTime = DateTime.MinValue;
            _CheckMateDefFile_DPNE = "";
            // Set before parsing; the site is appended only after parsing ends.
            checkMateDefFileBasePath_DP = @"/yaprod/plmjobmanager/LT_Settings/";

            // Must be set before LoadCheckMateFromFile, because checker settings are read from
            // this path lazily while checkers are parsed.
            Convert_Report_Settings_DPNE = Convert_Report_Settings_p;
            LoadCheckMateFromFile(checkMate_DPNE_p);
            // Runs after the whole file is read, since a profile's status is derived from all of
            // its checkers.
            AnalyseCheckMateProfiles();
            // Appends the site with no separator added, e.g. a site "abc" gives
            // "/yaprod/plmjobmanager/LT_Settings/abc".
            checkMateDefFileBasePath_DP += site_p;
        }


        private string Convert_Report_Settings_DPNE
        {
            get { return _Convert_Report_Settings_DPNE; }
            set { _Convert_Report_Settings_DPNE = value; }
        }
        private List<CheckMateChecker> CheckMateCheckersSettingsList
        {
            get { return _CheckMateCheckersSettingsList; }
            set { _CheckMateCheckersSettingsList = value; }
        }

        public List<CheckMateProfile> CheckMateProfiles
        {
            get { return _CheckMateProfiles; }
            set { _CheckMateProfiles = value; }
        }

        public string CheckMateRunTime
        {
            get { return _CheckMateRunTime; }
            set { _CheckMateRunTime = value; }
        }

        private DateTime CheckMateStartTime
        {
            get { return _CheckMateStartTime; }
            set { _CheckMateStartTime = value; }
        }

        private DateTime CheckmateEndTime
        {
            get { return _CheckmateEndTime; }
            set { _CheckmateEndTime = value; }
        }

        public string CheckMateDefFile_DPNE
        {
            get { return _CheckMateDefFile_DPNE; }
            set { _CheckMateDefFile_DPNE = value; }
        }
        public string checkMateDefFileBasePath_DP
        {
            get { return _checkMateDefFileBasePath_DP; }
            set { _checkMateDefFileBasePath_DP = value; }
        }

        /// <summary>
        /// Streams the report element by element, keeping one current profile; a profile is stored
        /// when the next chk:Profile starts or after the last element, so parameters and checkers
        /// attach to the most recent profile opened before them.
        /// </summary>
        private void LoadCheckMateFromFile(string checkMate_DPNE_p)
        {
            try
            {
                // create reader & open file
                System.Xml.XmlReader XmlReader_obj = new System.Xml.XmlTextReader(checkMate_DPNE_p) { XmlResolver = null };
                // Null until the first chk:Profile; a chk:Checker met before any profile
                // dereferences it, and the exception ends parsing through the catch below.
                CheckMateProfile checkMateProfile_obj_l = null;

                // walk through elements
                while (XmlReader_obj.Read())
                {
                    switch (XmlReader_obj.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
  
                            if (XmlReader_obj.Name.Equals("chk:Profile"))
                            {
                                XmlReader_obj.ReadSubtree();
                                // The previous profile is complete once a new one starts, so it is
                                // stored here.
                                if (checkMateProfile_obj_l != null)
                                {
                                    CheckMateProfiles.Add(checkMateProfile_obj_l);
                                }

                                checkMateProfile_obj_l = new CheckMateProfile();
                                if (XmlReader_obj.AttributeCount > 0)
                                {
                                    while (XmlReader_obj.MoveToNextAttribute())
                                    {
                                        // Only the description attribute is kept, as the profile's
                                        // name; AnalyseCheckMateProfiles later maps two known
                                        // descriptions to short names.
                                        if (XmlReader_obj.Name.Equals("description"))
                                        {
                                            checkMateProfile_obj_l.name = XmlReader_obj.Value;
                                        }
                                    }
                                }

                            }
                            else if (XmlReader_obj.Name.Equals("chk:Parameter"))
                            {
                                // Parameters set the current profile's unit, the shared start time
                                // and the definition file path.
                                PartUnitStartDateDefFileGetGet(ref XmlReader_obj, ref checkMateProfile_obj_l);
                            }
                            else if (XmlReader_obj.Name.Equals("chk:Checker"))
                            {
                                // The subtree reader covers only this checker element, so
                                // AnalyseFailedChecker cannot read past it; closing it at the end
                                // moves the outer reader to the checker's end tag.
                                var checkerXmlReader_obj = XmlReader_obj.ReadSubtree();
                                var checkMateChecker_obj = new CheckMateChecker();
                                // The checker copies the unit the profile has at this point, so an
                                // orig_Part_Unit parameter only affects checkers that follow it.
                                checkMateChecker_obj.actPartUnit = checkMateProfile_obj_l.actPartUnit;
                                // Kept when the element has no status attribute.
                                checkMateChecker_obj.status = "unknown";

                                if (XmlReader_obj.AttributeCount > 0)
                                {
                                    while (XmlReader_obj.MoveToNextAttribute())
                                    {
                                        if (XmlReader_obj.Name.Equals("description"))
                                        {
                                            // Keeps the trimmed text after the first colon:
                                            // "Check: L-DRALERIA-EM" gives "L-DRALERIA-EM"; with
                                            // no colon IndexOf returns -1, so the whole trimmed
                                            // value is kept.
                                            checkMateChecker_obj.name = XmlReader_obj.Value.Substring(XmlReader_obj.Value.IndexOf(':') + 1).Trim();
                                        }

                                        else if (XmlReader_obj.Name.Equals("status"))
                                        {
                                            checkMateChecker_obj.status = XmlReader_obj.Value;
                                        }
                                    }
                                }

                                // Settings are matched by name, so this must follow the attribute
                                // loop that sets the name.
                                CheckerSettingsSet(ref checkMateChecker_obj);

                                // For this one checker any non-pass result becomes "empty", which
                                // the profile evaluation counts as a warning and which also skips
                                // the failure analysis below.
                                if (checkMateChecker_obj.name.Equals("L-DRALERIA-EM") && !checkMateChecker_obj.status.Contains("pass"))
                                {
                                    checkMateChecker_obj.status = "empty";
                                }

                                // Only failed checkers are read further for set counts and error
                                // values.
                                if (checkMateChecker_obj.status.Contains("fail"))
                                {
                                    AnalyseFailedChecker(ref checkerXmlReader_obj,ref checkMateChecker_obj);

                                }
                                
                                checkerXmlReader_obj.Close();
                                checkMateProfile_obj_l.checkMateCheckers.Add(checkMateChecker_obj);
                            }
                           break;
                    }
                }

                // close reader
                XmlReader_obj.Close();

                // If the file has no chk:Profile element, nothing is added here.
                if (checkMateProfile_obj_l != null)
                {
                    // The last profile has no following chk:Profile to trigger its storing, so it
                    // is added here after the loop.
                    CheckMateProfiles.Add(checkMateProfile_obj_l);
                }

            }
            catch (Exception exc_obj)
            {
                // Any exception ends parsing; profiles already stored are kept, but the profile
                // still being built is lost because its add sits inside the try.
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on Reading XML File", true);
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, exc_obj.Message, true);
            }

            // Run time is computed only when a start_run_Time_GD parameter was parsed, since
            // MinValue means it was not.
            if (File.Exists(checkMate_DPNE_p) && DateTime.Compare(CheckMateStartTime, DateTime.MinValue) != 0)
            {
                try
                {
                    // The report's last write time stands for the end of the run: a start of
                    // 10:00:00 and a write at 10:02:30 give "150".
                    CheckmateEndTime = File.GetLastWriteTime(checkMate_DPNE_p);
                    TimeSpan operationTime_ts = CheckmateEndTime - CheckMateStartTime;
                    CheckMateRunTime = operationTime_ts.TotalSeconds.ToString();
                }
                catch (Exception exc_obj)
                {
                }
            }
        }

        /// <summary>
        /// Goes through the OLE Automation date, whose day zero is Julian Date 2415018.5, so
        /// 2415020.5 gives OA day 2.0; on out-of-range input the error is printed and a default
        /// DateTime is returned.
        /// </summary>
        public DateTime JulianDateToDateTime(Double julianDate_p)
        {
            DateTime dateTime_l = new DateTime();
            try
            {
                dateTime_l = DateTime.FromOADate(julianDate_p - 2415018.5);

            }
            catch (Exception exc_obj)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on converting julian date to DateTime", true);
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, exc_obj.Message, true);
            }

            return dateTime_l;
        }
        /// <summary>
        /// Inverse of JulianDateToDateTime; the OA date carries the time of day as its fraction, so
        /// 6 a.m. on OA day 2 gives 2415020.75.
        /// </summary>
        public double DateTimeToJulianDate(DateTime dateTime_p)
        {
            return dateTime_p.ToOADate() + 2415018.5;
        }

        /// <summary>
        /// Reads only the failed checker's subtree: it takes the set count from chk:CheckResult
        /// and, when the checker's settings allow value reporting, the largest "value: " number in
        /// its message infos, then converts that maximum to millimetres for inch-based parts where
        /// allowed.
        /// </summary>
        private void AnalyseFailedChecker(ref System.Xml.XmlReader checkerXmlReader_p,ref CheckMateChecker checkMateChecker_obj_p)
        {
            while (checkerXmlReader_p.Read())
            {
                switch (checkerXmlReader_p.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:

                        if (checkerXmlReader_p.Name.Equals("chk:CheckResult"))
                        {
                            if (checkerXmlReader_p.AttributeCount > 0)
                            {
                                while (checkerXmlReader_p.MoveToNextAttribute())
                                {
                                    if (checkerXmlReader_p.Name.Equals("totalSetCount"))
                                    {
                                        var setcountstr_l = checkerXmlReader_p.Value;
                                        var setcount_l = checkMateChecker_obj_p.totalSetCount;
                                        // TryParse sets the out value to 0 on failure, so a
                                        // non-numeric totalSetCount stores 0 rather than the
                                        // earlier count.
                                        Int32.TryParse(setcountstr_l, out setcount_l);
                                        checkMateChecker_obj_p.totalSetCount = setcount_l;
                                    }
                                }
                            }
                        }

                        // Message values are scanned only for checkers whose settings line enables
                        // value reporting; otherwise maxErrorValue stays 0.
                        if (checkMateChecker_obj_p.reportValueAllowed && checkerXmlReader_p.Name.Equals("chk:CheckMessageInfo"))
                        {
                            // Reads the element's text content and moves the reader past the
                            // element.
                            var messageInfoStr_l = checkerXmlReader_p.ReadElementString();
                            if (messageInfoStr_l.Contains("value: ") && messageInfoStr_l.Contains(";"))
                            {
                                // Values come from the ';'-separated parts that start with "value:
                                // " after trimming, so "x; value: 0.02; value: 0.05" yields 0.05.
                                var messageInfoStrs_l = messageInfoStr_l.Split(';');
                                for (int i = 0; i < messageInfoStrs_l.Length; i++)
                                {
                                    var linePart = messageInfoStrs_l[i];
                                    // Commas are swapped for dots before double.TryParse, which
                                    // uses the invariant culture. A text of "value: 0.5" or
                                    // "value: 0,5" parses as 0.5 whatever the current culture. If parsing
                                    // fails, errValue stays 0 and the maximum is left unchanged.
                                    linePart = linePart.Trim().Replace(",", ".");
                                    if (linePart.StartsWith("value: "))
                                    {
                                        var errValueStr = linePart.Substring(7);
                                        double errValue = 0;
                                        double.TryParse(errValueStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out errValue);
                                        // The maximum starts at 0, so zero or negative values
                                        // never replace it, and it carries across all message
                                        // infos of this checker.
                                        if (errValue > checkMateChecker_obj_p.maxErrorValue)
                                        {
                                            checkMateChecker_obj_p.maxErrorValue = errValue;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }
            }

            // Applied once to the final maximum after the subtree is read; 25.4 converts inches to
            // millimetres, turning 0.05 into 1.27.
            if (checkMateChecker_obj_p.convertAllowed && checkMateChecker_obj_p.actPartUnit == PartUnit.pounds_and_inches)
            {
                checkMateChecker_obj_p.maxErrorValue = 25.4 *checkMateChecker_obj_p.maxErrorValue;
            }
        }

        /// <summary>
        /// Reads a chk:Parameter's attributes in order and expects each "title" attribute to be
        /// followed directly by its "value" attribute; the inner MoveToNextAttribute steps onto
        /// that value, and the outer loop continues after it.
        /// </summary>
        private void PartUnitStartDateDefFileGetGet(ref System.Xml.XmlReader XmlReader_p,ref CheckMateProfile checkMateProfile_obj_p)
        {
            if (XmlReader_p.AttributeCount > 0)
            {
                while (XmlReader_p.MoveToNextAttribute())
                {
                    if (XmlReader_p.Name.Equals("title") && XmlReader_p.Value.Equals("orig_Part_Unit"))
                    {
                        try
                        {
                            XmlReader_p.MoveToNextAttribute();

                            if (XmlReader_p.Name.Equals("value"))
                            {
                                var xmlPartUnit_l = XmlReader_p.Value;
                                // Compared with the enum member's name, so only that exact text
                                // switches the profile to pounds_and_inches; any other value
                                // leaves the profile's unit as it was.
                                if (xmlPartUnit_l.Equals(PartUnit.pounds_and_inches.ToString()))
                                {
                                    checkMateProfile_obj_p.actPartUnit = PartUnit.pounds_and_inches;
                                }
                            }
                        }
                        catch (Exception exc_obj)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Error on parsing unit from xml", true);
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, exc_obj.Message, true);
                        }
                    }

                    if (XmlReader_p.Name.Equals("title") && XmlReader_p.Value.Equals("start_run_Time_GD"))
                    {
                        try
                        {

                                XmlReader_p.MoveToNextAttribute();

                                if (XmlReader_p.Name.Equals("value"))
                                {
                                    var dateStr_l = XmlReader_p.Value.Trim('"').Trim();
                                    // Pads a space-padded day to two digits so it fits "dd": a day
                                    // written as two spaces and "3" becomes " 03".
                                    if (dateStr_l.Contains("  "))
                                    {
                                        dateStr_l = dateStr_l.Replace("  ", " 0");
                                    }

                                    // With the invariant culture, ParseExact needs English day and
                                    // month abbreviations and a time of six digits without
                                    // separators; a mismatch throws, is reported below, and leaves
                                    // the start time unchanged.
                                    var startDateLong_l = DateTime.ParseExact(dateStr_l, "ddd MMM dd HHmmss yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    // Stored on the class rather than the profile, so with several
                                    // start_run_Time_GD parameters the last one parsed wins.
                                    CheckMateStartTime = startDateLong_l;

                                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CheckMate start date: " + startDateLong_l.ToString(), true);

                                }
                        }
                        catch (Exception exc_obj)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Error on Parsing Julian Date from xml", true);
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, exc_obj.Message, true);
                        }
                    }

                    if (XmlReader_p.Name.Equals("title") && XmlReader_p.Value.Equals("cur_file"))
                    {
                        try
                        {
                            XmlReader_p.MoveToNextAttribute();

                            if (XmlReader_p.Name.Equals("value"))
                            {
                                // Only the first cur_file value is kept; later ones are ignored.
                                if (CheckMateDefFile_DPNE.Equals(""))
                                {
                                    CheckMateDefFile_DPNE = XmlReader_p.Value.Trim('"').Trim();

                                }

                            }
                        }
                        catch (Exception exc_obj)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Error on Parsing current def file from xml", true);
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, exc_obj.Message, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gives each profile an overall status from its checkers, renames two known profile
        /// descriptions, and removes profiles that hold no checkers.
        /// </summary>
        private void AnalyseCheckMateProfiles()
        {
            List<CheckMateProfile> activeProfiles_l = new List<CheckMateProfile>();

            foreach (var profile in CheckMateProfiles)
            {
                if (profile.checkMateCheckers.Count==0)
                {
                    // Collected and removed after the loop, because removing from
                    // CheckMateProfiles inside its own foreach would throw.
                    activeProfiles_l.Add(profile);
                    continue;
                }

                switch (profile.name)
                {
                    case "DRALERIA LOTAR Level 1":

                        profile.name = "CMVer1_NX";
                        
                        break;
                    case "DRALERIA LOTAR Level 2":
                        
                        profile.name = "CMVer2_NX";
                        
                        break;
                }


                bool failFound_l = false;
                bool messageFound_l = false;

                foreach (var checker in profile.checkMateCheckers)
                {
                    // Matching ignores case and looks for substrings, so "FAILED" counts as a
                    // fail.
                    if (checker.status.ToUpper().Contains("fail".ToUpper()))
                    {
                        failFound_l = true;
                    }

                    if (checker.status.ToUpper().Contains("message".ToUpper()) || checker.status.ToUpper().Contains("empty".ToUpper()))
                    {
                        messageFound_l = true;
                    }
                }

                // Fail outranks warning: statuses "pass" and "message" give "warning", "message"
                // and "fail" give "fail", and with neither the first checker's status, e.g.
                // "pass", is used.
                if (failFound_l)
                {
                    profile.status = "fail";
                }
                else if (messageFound_l)
                {
                    profile.status = "warning";
                    continue;
                }
                else
                {
                    profile.status = profile.checkMateCheckers[0].status;
                    continue;
                }
            }

            foreach (var activeProfile in activeProfiles_l)
            {
                CheckMateProfiles.Remove(activeProfile);
            }
        }

        /// <summary>
        /// Looks up the checker's settings by exact, case-sensitive name; with no match both flags
        /// keep their false defaults, and with duplicate names the last matching line wins because
        /// the loop does not stop.
        /// </summary>
        private void CheckerSettingsSet(ref CheckMateChecker checkMateChecker_obj_p)
        {
            if (CheckMateCheckersSettingsList == null)
            {
                // Loads on first use; if the settings file is missing, the list stays null and the
                // file check repeats for every later checker.
                CheckMateCheckersSettingsGet();
            }

            if (CheckMateCheckersSettingsList != null)
            {
                foreach (var checkerSettings in CheckMateCheckersSettingsList)
                {
                    if (checkerSettings.name.Equals(checkMateChecker_obj_p.name))
                    {
                        checkMateChecker_obj_p.convertAllowed = checkerSettings.convertAllowed;
                        checkMateChecker_obj_p.reportValueAllowed = checkerSettings.reportValueAllowed;

                    }
                }
            }
        }
        /// <summary>
        /// Reads lines of the form name;convert;report, skipping lines that start with
        /// "SASIG_Code"; e.g. "L-ABC;true;false" allows conversion but not value reporting.
        /// </summary>
        private void CheckMateCheckersSettingsGet()
        {
            if (File.Exists(Convert_Report_Settings_DPNE))
            {
                try
                {
                    var checkerSettingsStr = File.ReadAllLines(Convert_Report_Settings_DPNE);
                    // The list exists before any line is parsed, so a line with fewer than three
                    // fields, including an empty line, throws and leaves the list with the entries
                    // read so far, and it is not reloaded.
                    CheckMateCheckersSettingsList = new List<CheckMateChecker>();
                    foreach (var checkerStr in checkerSettingsStr)
                    {
                       if( !checkerStr.StartsWith("SASIG_Code"))
                        {
                            var newChecker = new CheckMateChecker();
                            newChecker.name = checkerStr.Split(';')[0];
                            var checkerStrList = checkerStr.Split(';')[1];
                            var convertAllowed_l = newChecker.convertAllowed;
                            // bool.TryParse accepts "true" or "false" in any case and yields false
                            // for anything else, so unparsable flags are off.
                            bool.TryParse(checkerStrList, out convertAllowed_l);
                            newChecker.convertAllowed = convertAllowed_l;
                            checkerStrList = checkerStr.Split(';')[2];
                            var reportValueAllowed_l = newChecker.reportValueAllowed;
                            bool.TryParse(checkerStrList, out reportValueAllowed_l);
                            newChecker.reportValueAllowed = reportValueAllowed_l;

                            CheckMateCheckersSettingsList.Add(newChecker);
                        }
                    }
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Parsing convert report settings file ok");

                }
                catch (Exception exc_obj)
                { JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Parsing convert report settings file error");
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, exc_obj.Message);
                }

               

            
            }
        }
    }


    public class CheckMateProfile
    {
        string _name;
        string _status;
        List<CheckMateChecker> _checkMateCheckers;
        PartUnit _actPartUnit;

        /// <summary>
        /// Defaults to metric units; only an orig_Part_Unit parameter of pounds_and_inches changes
        /// that.
        /// </summary>
        public CheckMateProfile()
        {
            name = "";
            status = "";
            checkMateCheckers = new List<CheckMateChecker>();
            actPartUnit = PartUnit.grams_and_millimeters;
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        public List<CheckMateChecker> checkMateCheckers
        {
            get { return _checkMateCheckers; }
            set { _checkMateCheckers = value; }
        }

        public PartUnit actPartUnit
        {
            get { return _actPartUnit; }
            set { _actPartUnit = value; }
        }    
    }

    /// <summary>
    /// Holds one checker's result together with the three table names derived from its name.
    /// </summary>
    public class CheckMateChecker
    {
        string name_lp;
        string _status;
        int _totalSetCount;
        double _maxErrorValue;
        PartUnit _actPartUnit;
        bool _convertAllowed;
        bool _reportValueAllowed;
        string _status_tableName;
        string _maxError_tableName;
        string _totalSetCount_tableName;

        public CheckMateChecker()
        {
            // Sets the backing field directly, so the derived table names stay empty until name is
            // assigned.
            name_lp = "";
            status = "";
            totalSetCount = 0;
            maxErrorValue = 0;
            actPartUnit = PartUnit.grams_and_millimeters;
            convertAllowed = false;
            reportValueAllowed = false;
            status_tableName = "";
            maxError_tableName = "";
            totalSetCount_tableName = "";
        }

        public string name
        {
            get { return name_lp; }
            set
            {
                // Every name assignment rebuilds all three table names: "L-ABC" gives
                // "L-ABC_Status", "L-ABC_Count" and "L-ABC_Max".
                status_tableName = @"" + value + @"_Status";
                totalSetCount_tableName = @"" + value + @"_Count";
                maxError_tableName = @"" + value + @"_Max";

                name_lp = value;
            }
        }

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int totalSetCount
        {
            get { return _totalSetCount; }
            set { _totalSetCount = value; }
        }

        public double maxErrorValue
        {
            get { return _maxErrorValue; }
            set { _maxErrorValue = value; }
        }

        public PartUnit actPartUnit
        {
            get { return _actPartUnit; }
            set { _actPartUnit = value; }
        }

        public bool convertAllowed
        {
            get { return _convertAllowed; }
            set { _convertAllowed = value; }
        }
        public bool reportValueAllowed
        {
            get { return _reportValueAllowed; }
            set { _reportValueAllowed = value; }
        }

        public string status_tableName
        {
            get { return _status_tableName; }
            set { _status_tableName = value; }
        }

        public string maxError_tableName
        {
            get { return _maxError_tableName; }
            set { _maxError_tableName = value; }
        }

        public string totalSetCount_tableName
        {
            get { return _totalSetCount_tableName; }
            set { _totalSetCount_tableName = value; }
        }
    }
}
