using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Text;

namespace VALSALOR.Tools
{
    public class TimeScheduler_cls
    {
        private JF_Return_cls _Result_Obj;
        private JobClientControl_cls _JobClientControl_Obj;
        private TimeSpan _ScheduleTimeSpann;
        private int _TWR;
        private int _TWW;
        private string _ScheduleSegmentLastAnalysed;
        private string _ScheduleSegmentNext;
        private StringBuilder _ScheduleAnalyseComment;
        private bool _ResultIsDatePoint;
        private bool _ResultIsTimeSpan;
        private DateTime _TS_TimeL_DT;
        private DateTime _TS_TimeR_DT;
        private bool _ResultIsTimePoint;
        private DateTime _ResultSchedulerTimePoint;
        private bool _ResultIsDateDependent;
        private bool _ResultScheduldeDateTimeIsValid;


        public bool ResultTimeOk;
        public bool ResultWeekDayOk;
        public bool ResultDateOk;
        public DateTime ScheduleDatumDay1Left;
        public DateTime ScheduleDatumDay2Right;
        public DateTime DateTimeCompare_p;
        public DateTime PLastStart_DateTime;
        public string TimeScheduleString;
        public string TimeScheduleDescripton_p;

        public TimeScheduler_cls(string TimeScheduleDescripton_p)
        {
            Result_Obj = new JF_Return_cls();
            JobClientControl_Obj = new JobClientControl_cls();
            ScheduleAnalyseComment = new StringBuilder();

            ResultTimeOk = false;
            ResultWeekDayOk = false;
            ResultDateOk = false;
            ScheduleDatumDay1Left = JF_ToolsFile.JF_DateReset;
            ScheduleDatumDay2Right = JF_ToolsFile.JF_DateReset;
            this.TimeScheduleDescripton_p = "";
            TWR = 4;
            TWW = 30;
            ScheduleSegmentLastAnalysed = "";
            TimeScheduleString = "";
            DateTimeCompare_p = JF_ToolsFile.JF_DateReset;

            this.TimeScheduleDescripton_p = TimeScheduleDescripton_p;
            ResetToDefaultValues();
        }

        public TimeScheduler_cls(string TimeScheduleDescripton_p, int TWR_p, int TWW_p)
            : this(TimeScheduleDescripton_p)
        {
            TWR = TWR_p;
            TWW = TWW_p;
        }


        public void ResetToDefaultValues()
        {
            ResultIsDatePoint = false;
            ResultIsTimeSpan = false;
            ResultIsDatePoint = false;
            ResultIsDateDependent = false;
            ResultScheduldeDateTimeIsValid = false;
            ResultSchedulerTimePoint = JF_ToolsFile.JF_DateReset;
            TS_TimeL_DT = JF_ToolsFile.JF_DateReset;
            TS_TimeR_DT = JF_ToolsFile.JF_DateReset;
            ScheduleDatumDay1Left = JF_ToolsFile.JF_DateReset;
            ScheduleDatumDay2Right = JF_ToolsFile.JF_DateReset;
            ResultTimeOk = false;
            ResultWeekDayOk = false;
            ResultDateOk = false;
            JobClientControl_Obj.ResetToDefaultValue();
            Result_Obj.ResetToDefaultValues();
        }

        public JF_Return_cls Result_Obj
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _Result_Obj;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _Result_Obj = value;
            }
        }


        public JobClientControl_cls JobClientControl_Obj
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _JobClientControl_Obj;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _JobClientControl_Obj = value;
            }
        }

        private TimeSpan ScheduleTimeSpann
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ScheduleTimeSpann;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ScheduleTimeSpann = value;
            }
        }

        public int TWR
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _TWR;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _TWR = value;
            }
        }



        public int TWW
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _TWW;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _TWW = value;
            }
        }


        public string ScheduleSegmentLastAnalysed
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ScheduleSegmentLastAnalysed;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ScheduleSegmentLastAnalysed = value;
            }
        }

        public string ScheduleSegmentNext
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ScheduleSegmentNext;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ScheduleSegmentNext = value;
            }
        }

        public StringBuilder ScheduleAnalyseComment
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ScheduleAnalyseComment;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ScheduleAnalyseComment = value;
            }
        }

        public bool ScheduleIsDateSpan
        {
            get
            {
                bool Result;
                if (DateTime.Compare(ScheduleDatumDay1Left, JF_ToolsFile.JF_DateReset) != 0 & DateTime.Compare(ScheduleDatumDay2Right, JF_ToolsFile.JF_DateReset) != 0)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }

                return Result;
            }
        }




        public bool ResultIsDatePoint
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultIsDatePoint;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultIsDatePoint = value;
            }
        }

        public bool ResultIsTimeSpan
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultIsTimeSpan;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultIsTimeSpan = value;
            }
        }

        public DateTime TS_TimeL_DT
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _TS_TimeL_DT;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _TS_TimeL_DT = value;
            }
        }

        public DateTime TS_TimeR_DT
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _TS_TimeR_DT;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _TS_TimeR_DT = value;
            }
        }


        public bool ResultIsTimePoint
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultIsTimePoint;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultIsTimePoint = value;
            }
        }

        public DateTime ResultSchedulerTimePoint
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultSchedulerTimePoint;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultSchedulerTimePoint = value;
            }
        }

        public bool ResultIsDateDependent
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultIsDateDependent;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultIsDateDependent = value;
            }
        }



        public bool ResultScheduldeDateTimeIsValid
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _ResultScheduldeDateTimeIsValid;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                _ResultScheduldeDateTimeIsValid = value;
            }
        }



        public bool ScheduleString_is_AtEndOfTime()
        {
            DateTime EndOfTime_Time = JF_ToolsFile.JF_DateReset;
            DateTime EndOfTime_Date = JF_ToolsFile.JF_DateReset;
            DateTime EndOfTime_DateTime = JF_ToolsFile.JF_DateReset;
            DateTime EndOfTime_DateTime_tmp = JF_ToolsFile.JF_DateReset;
            DateTime Default_dt;
            string[] ScheduleSegments_strArray = TimeScheduleString.Trim().Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
            for (int ScheduleSegments_strArray_Index_i = 0; ScheduleSegments_strArray_Index_i < ScheduleSegments_strArray.Length; ScheduleSegments_strArray_Index_i += 1)
            {
                string ScheduleSegment_str = ScheduleSegments_strArray[ScheduleSegments_strArray_Index_i];
                EndOfTime_DateTime_tmp = JF_ToolsFile.JF_DateReset;
                EndOfTime_Date = JF_ToolsFile.JF_DateReset;
                EndOfTime_Time = JF_ToolsFile.JF_DateReset;
                if (Operators.CompareString(ScheduleSegment_str.Trim(), "", TextCompare: true) != 0)
                {
                    string[] ScheduleSegment_strArray = ScheduleSegment_str.Trim().Split(new string[] { ";", " " }, StringSplitOptions.RemoveEmptyEntries);

                    for (int ScheduleSegmentArray_Index_i = 0; ScheduleSegmentArray_Index_i < ScheduleSegment_strArray.Length; ScheduleSegmentArray_Index_i += 1)
                    {
                        string[] ScheduleSegmentTyp_strArray = ScheduleSegment_strArray[ScheduleSegmentArray_Index_i].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                        if (ScheduleSegmentTyp_strArray.GetUpperBound(0) == 1)
                        {
                            string ScheduleSegmentTyp = ScheduleSegmentTyp_strArray[0];
                            string ScheduleSegmentTypText = ScheduleSegmentTyp_strArray[1];
                            if (Operators.CompareString(ScheduleSegmentTyp.Trim(), "", TextCompare: true) != 0 && Operators.CompareString(ScheduleSegmentTypText.Trim(), "", TextCompare: true) != 0)
                            {
                                string Kz = ScheduleSegmentTyp.ToUpper();
                                if (Operators.CompareString(Kz, "TS", TextCompare: true) == 0)
                                {
                                    string[] TSValue_strArray = ScheduleSegmentTypText.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                                    Default_dt = JF_ToolsFile.JF_DateReset;
                                    EndOfTime_Time = TimeGetMax(EndOfTime_Time, JF_Tools.CTypeTryDefault<DateTime>(TSValue_strArray[0], ref Default_dt));
                                    if (TSValue_strArray.Length > 1)
                                    {
                                        Default_dt = JF_ToolsFile.JF_DateReset;
                                        EndOfTime_Time = TimeGetMax(EndOfTime_Time, JF_Tools.CTypeTryDefault<DateTime>(TSValue_strArray[1], ref Default_dt));
                                    }
                                }
                                else if (Operators.CompareString(Kz, "TP", TextCompare: true) == 0)
                                {
                                    Default_dt = JF_ToolsFile.JF_DateReset;
                                    EndOfTime_Time = TimeGetMax(EndOfTime_Time, JF_Tools.CTypeTryDefault<DateTime>(ScheduleSegmentTypText, ref Default_dt));
                                }
                                else if (Operators.CompareString(Kz, "DA", TextCompare: true) == 0)
                                {
                                    string[] Range_strArray = ScheduleSegmentTypText.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                                    switch (Range_strArray.Length)
                                    {
                                        case 1:
                                            {
                                                Default_dt = JF_ToolsFile.JF_DateReset;
                                                EndOfTime_Date = DateTimeGetMax(EndOfTime_Date, JF_Tools.CTypeTryDefault<DateTime>(ScheduleSegmentTypText, ref Default_dt));
                                                break;
                                            }
                                        case int n when n > 1:
                                            {
                                                Default_dt = JF_ToolsFile.JF_DateReset;
                                                EndOfTime_Date = DateTimeGetMax(EndOfTime_Date, JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[0], ref Default_dt));
                                                Default_dt = JF_ToolsFile.JF_DateReset;
                                                EndOfTime_Date = DateTimeGetMax(EndOfTime_Date, JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[1], ref Default_dt));
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }

                    TimeSpan EndOf_TimeOfDay = EndOfTime_Time.TimeOfDay;
                    EndOfTime_DateTime_tmp = EndOfTime_Date.AddTicks(EndOf_TimeOfDay.Ticks);
                    EndOfTime_DateTime = DateTimeGetMax(EndOfTime_DateTime, EndOfTime_DateTime_tmp);
                }
            }

            return DateTime.Compare(DateTimeCompare_p, EndOfTime_DateTime) >= 0;
        }

        private DateTime DateTimeGetMax(DateTime DateTimeMaxCurr, DateTime DateTimeNew)
        {
            DateTime Result;
            if (DateTime.Compare(DateTimeNew, JF_ToolsFile.JF_DateReset) != 0 & DateTime.Compare(DateTimeNew, DateTimeMaxCurr) > 0)
            {
                Result = DateTimeNew;
            }
            else
            {
                Result = DateTimeMaxCurr;
            }

            return Result;
        }

        private DateTime TimeGetMax(DateTime DateTimeMaxCurr, DateTime DateTimeNew)
        {
            DateTime Result;
            if (DateTime.Compare(DateTimeNew, JF_ToolsFile.JF_DateReset) != 0 & DateTimeNew.TimeOfDay > DateTimeMaxCurr.TimeOfDay)
            {
                Result = DateTimeNew;
            }
            else
            {
                Result = DateTimeMaxCurr;
            }

            return Result;
        }

        private void TimeSchedule_strArray_Item_MoveToTop(ref string[] TimeSchedule_strArray, string ItemName)
        {
            int Index_1_i = 0;
            int Index_2_i = 0;

            int UBound_i = TimeSchedule_strArray.Length - 1;

            for (Index_1_i = 0; Index_1_i <= UBound_i; Index_1_i += 1)
            {
                if (TimeSchedule_strArray[Index_1_i].ToUpper().Contains(ItemName))
                {
                    var item_str = TimeSchedule_strArray[Index_1_i];
                    Index_2_i = Index_1_i;
                    for (; Index_2_i >= 1; Index_2_i += -1)
                    {
                        TimeSchedule_strArray[Index_2_i] = TimeSchedule_strArray[Index_2_i - 1];
                    }
                    TimeSchedule_strArray[0] = item_str;
                }
            }
        }

        public override string ToString()
        {
            return ToStringShort1() + "\r\n" + ToStringShort2() + "\r\n" + StringFormatForOutput.ObjectText("- Has:TimeSpan", ResultIsTimeSpan) + "\r\n" + StringFormatForOutput.ObjectText("- Has:DateSpan", ScheduleIsDateSpan) + "\r\n" + StringFormatForOutput.ObjectText("- Has:TimePoint", ResultIsTimePoint) + "\r\n" + StringFormatForOutput.ObjectText("- Has:DateDependent", ResultIsDateDependent) + "\r\n" + StringFormatForOutput.ObjectText("- Has:DatePoint", ResultIsDatePoint) + "\r\n" + StringFormatForOutput.ObjectText("- Has:SchedulerTimePoint", Conversions.ToString(Interaction.IIf(DateTime.Compare(ResultSchedulerTimePoint, JF_ToolsFile.JF_DateReset) != 0, ResultSchedulerTimePoint.ToString(), "- -"))) + "\r\n" + StringFormatForOutput.ObjectText("- Res:Action.RebootDo", JobClientControl_Obj.RebootDo) + "\r\n" + StringFormatForOutput.ObjectText("- Res:Action.JobExecuteMax", JobClientControl_Obj.JobExecuteMax) + "\r\n" + StringFormatForOutput.ObjectText("- Res:TWR.Time.Wait.Run", TWR) + "\r\n" + StringFormatForOutput.ObjectText("- Res:TWW.Time.Wait.Wait", TWW) + "\r\n" + StringFormatForOutput.ObjectText("- Res:DateOk", ResultDateOk) + "\r\n" + StringFormatForOutput.ObjectText("- Res:WeekDayOk", ResultWeekDayOk) + "\r\n" + StringFormatForOutput.ObjectText("- Res:TimeOk", ResultTimeOk) + "\r\n" + StringFormatForOutput.ObjectText("- Res:IsAllVaild", ResultScheduldeDateTimeIsValid);
        }

        public string ToStringShort1()
        {
            return StringFormatForOutput.ObjectText("- Par:Descripton", TimeScheduleDescripton_p);
        }

        public string ToStringShort2()
        {
            return StringFormatForOutput.ObjectText("- Par:TimeScheduleString", TimeScheduleString.Trim().TrimEnd('\r').TrimEnd('\n')).Replace("\r\n", "\r\n" + Strings.StrDup(28, " ")) + "\r\n" + StringFormatForOutput.ObjectText("- Par:DateTimeCompare", DateTimeCompare_p) + "\r\n" + StringFormatForOutput.ObjectText("- Par:DateTimePointLastRun", Conversions.ToString(Interaction.IIf(DateTime.Compare(PLastStart_DateTime, JF_ToolsFile.JF_DateReset) != 0, PLastStart_DateTime.ToString(), "- -"))) + "\r\n" + StringFormatForOutput.ObjectText("- Res:LastAnalysedSegment", ScheduleSegmentLastAnalysed) + "\r\n" + StringFormatForOutput.ObjectText("- Res:Schedule isAtEndOfTime", ScheduleString_is_AtEndOfTime().ToString());
        }

        public bool ScheduleString_Valid_by_Time(DateTime TimePointCompare_p, DateTime LastStart_DateTime_p, string ScheduleString_p, TimeSpan ScheduleTimeSpann_p, int TRW_WaitTimeForNextServerConnection_DefaultValue_p, int TWW_WaitWaitTime_DefaultValue_p)
        {
            ScheduleTimeSpann = ScheduleTimeSpann_p;
            TimeScheduleString = ScheduleString_p;
            ScheduleString_p = ScheduleString_p.Trim().ToUpper();
            DateTimeCompare_p = TimePointCompare_p;
            PLastStart_DateTime = LastStart_DateTime_p;

            DateTime Default_dt;
            int Default_i;

            bool Result;
            if (Operators.CompareString(ScheduleString_p.Trim(), "", TextCompare: true) == 0)
            {
                Result = true;
            }
            else
            {
                string[] ScheduleSegments_strArray = System.Text.RegularExpressions.Regex.Replace(ScheduleString_p.Replace("\r\n", ""), " {2,}", " ").Replace("] [", "][").Trim().Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
                TimeSchedule_strArray_Item_MoveToTop(ref ScheduleSegments_strArray, "REBOOT");
                int UBound_i = ScheduleSegments_strArray.Length - 1;
                for (int Index_i = 0; Index_i <= UBound_i; Index_i += 1)
                {
                    ScheduleSegmentLastAnalysed = ScheduleSegments_strArray[Index_i];
                    ScheduleSegmentNext = ScheduleSegments_strArray[Math.Min(ScheduleSegments_strArray.Length - 1, Index_i + 1)];
                    if (Operators.CompareString(ScheduleSegmentLastAnalysed.Trim(), "", TextCompare: true) != 0)
                    {
                        ResetToDefaultValues();

                        if (ScheduleSegmentLastAnalysed.Contains("DA="))
                        {
                            ResultDateOk = false;
                            ResultIsDateDependent = true;
                        }
                        else
                        {
                            ResultDateOk = true;
                            ResultIsDateDependent = false;
                        }

                        ResultTimeOk = false;
                        if (ScheduleSegmentLastAnalysed.Contains("WD="))
                        {
                            ResultWeekDayOk = false;
                        }
                        else
                        {
                            ResultWeekDayOk = true;
                        }

                        if (ScheduleSegmentLastAnalysed.Contains("JOBSMAX="))
                        {
                            Default_i = 1;
                            JobClientControl_Obj.JobExecuteMax = JF_Tools.CTypeTryDefault<int>(JF_ToolsString.StringFindNextWordBetweenWord(ScheduleSegmentLastAnalysed, "JOBSMAX=", "", 1, 0), ref Default_i);
                        }

                        if (ScheduleSegmentLastAnalysed.Contains("REDO="))
                        {
                            Default_i = 0;
                            JobClientControl_Obj.RedoIntervall = JF_Tools.CTypeTryDefault<int>(JF_ToolsString.StringFindNextWordBetweenWord(ScheduleSegmentLastAnalysed, "REDO=", "", 1, 0), ref Default_i);
                        }

                        string[] ScheduleSegment_strArray = ScheduleSegmentLastAnalysed.Trim().Split(new string[] { ";", " " }, StringSplitOptions.RemoveEmptyEntries);
                        for (int ScheduleSegmentArray_Index_i = 0; ScheduleSegmentArray_Index_i < ScheduleSegment_strArray.Length; ScheduleSegmentArray_Index_i += 1)
                        {
                            string[] ScheduleSegmentTyp_strArray = ScheduleSegment_strArray[ScheduleSegmentArray_Index_i].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                            if (ScheduleSegmentTyp_strArray.GetUpperBound(0) == 1)
                            {
                                string ScheduleSegmentTyp = ScheduleSegmentTyp_strArray[0];
                                string ScheduleSegmentTypText = ScheduleSegmentTyp_strArray[1];
                                if (Operators.CompareString(ScheduleSegmentTyp.Trim(), "", TextCompare: true) != 0 && Operators.CompareString(ScheduleSegmentTypText.Trim(), "", TextCompare: true) != 0)
                                {
                                    string ScheduleSegmentTyp_TextLower = ScheduleSegmentTyp;
                                    if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "TRW", TextCompare: true) == 0)
                                    {
                                        TWR = JF_Tools.CTypeTryDefault<int>(ScheduleSegmentTypText, ref TRW_WaitTimeForNextServerConnection_DefaultValue_p);
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "TWW", TextCompare: true) == 0)
                                    {
                                        TWW = JF_Tools.CTypeTryDefault<int>(ScheduleSegmentTypText, ref TWW_WaitWaitTime_DefaultValue_p);
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "WD", TextCompare: true) == 0)
                                    {
                                        if (Operators.CompareString(ScheduleSegmentTypText, "*", TextCompare: true) == 0)
                                        {

                                            // jeden Tag

                                            ResultWeekDayOk = true;
                                        }
                                        else
                                        {

                                            // Tag-Bereich (Range) ermitteln

                                            int Day_Begin_Nr_i = -1;
                                            int Day_End_Nr_i = -1;

                                            String[] Day_Range_strArray;

                                            Day_Range_strArray = ScheduleSegmentTypText.Split('-');
                                            if (Day_Range_strArray.Length > 0)
                                            {

                                                Default_i = -1;
                                                Day_Begin_Nr_i = JF_Tools.CTypeTryDefault<int>(Day_Range_strArray[0].Substring(0, 1), ref Default_i);
                                                if ((Day_Range_strArray.Length > 1) && (Day_Range_strArray[1].Length > 0))
                                                {
                                                    Default_i = -1;
                                                    Day_End_Nr_i = JF_Tools.CTypeTryDefault<int>(Day_Range_strArray[1].Substring(0, 1), ref Default_i);
                                                }
                                            }
                                            // Wochentag ermitteln; Montag = 1 .... Sontag = 7

                                            int Day_CurrentDate_Nr_i;

                                            if ((int)TimePointCompare_p.DayOfWeek == 0)
                                            {
                                                Day_CurrentDate_Nr_i = 7;
                                            }
                                            else
                                            {
                                                Day_CurrentDate_Nr_i = (int)TimePointCompare_p.DayOfWeek;
                                            }

                                            // Wenn im gültigen Bereich der Wochentagsnummern

                                            if (Day_Begin_Nr_i >= 1 & Day_Begin_Nr_i <= 7)
                                            {


                                                if (Day_CurrentDate_Nr_i == Day_Begin_Nr_i)
                                                {
                                                    ResultWeekDayOk = true;
                                                }

                                                if (Day_End_Nr_i > -1)
                                                {

                                                    // Tagebereich, aufsteigend
                                                    if (Day_End_Nr_i > Day_Begin_Nr_i)
                                                    {
                                                        if (Day_CurrentDate_Nr_i >= Day_Begin_Nr_i & Day_CurrentDate_Nr_i <= Day_End_Nr_i)
                                                        {
                                                            ResultWeekDayOk = true;
                                                        }
                                                    }

                                                    // Tagebereich, absteigend
                                                    if (Day_End_Nr_i < Day_Begin_Nr_i)
                                                    {
                                                        if (Day_CurrentDate_Nr_i <= Day_Begin_Nr_i & Day_CurrentDate_Nr_i >= Day_End_Nr_i)
                                                        {
                                                            ResultWeekDayOk = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "TS", TextCompare: true) == 0)
                                    {
                                        string[] Range_strArray = ScheduleSegmentTypText.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                                        if (Range_strArray.GetUpperBound(0) == 1)
                                        {
                                            Default_dt = JF_ToolsFile.JF_DateReset;
                                            TS_TimeL_DT = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[0], ref Default_dt);
                                            Default_dt = JF_ToolsFile.JF_DateReset;
                                            TS_TimeR_DT = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[1], ref Default_dt);


                                            ResultIsTimeSpan = true;
                                            ResultIsDatePoint = false;


                                            if (DateTime.Compare(TS_TimeL_DT, JF_ToolsFile.JF_DateReset) != 0 & DateTime.Compare(TS_TimeR_DT, JF_ToolsFile.JF_DateReset) != 0)
                                            {
                                                if (DateTime.Compare(TS_TimeL_DT, TS_TimeR_DT) < 0)
                                                {
                                                    if (TimePointCompare_p.TimeOfDay >= TS_TimeL_DT.TimeOfDay & TimePointCompare_p.TimeOfDay <= TS_TimeR_DT.TimeOfDay)
                                                    {
                                                        ResultTimeOk = true;
                                                    }
                                                }
                                                else if (TimePointCompare_p.TimeOfDay >= TS_TimeL_DT.TimeOfDay | TimePointCompare_p.TimeOfDay <= TS_TimeR_DT.TimeOfDay)
                                                {
                                                    ResultTimeOk = true;
                                                }
                                            }

                                            // mit ggf. vorhandenen REDO-Intervall ergänzen

                                            if (ResultTimeOk == true)
                                            {

                                                DateTime TS_TimeL_tmp = TS_TimeL_DT;
                                                DateTime TS_TimeR_tmp = TS_TimeR_DT;
                                                CalcRedo(DateTimeCompare_p, ref TS_TimeL_tmp, ref TS_TimeR_tmp);
                                                TS_TimeR_DT = TS_TimeR_tmp;
                                                TS_TimeL_DT = TS_TimeL_tmp;

                                                // war der letzte ausgeführte Jobstart zum aktuellen Zeitpunkt in der Vergangenheit

                                                if (JobClientControl_Obj.RedoIntervallActiv != 0)
                                                {

                                                    ResultTimeOk = CheckIf_DateTimeCompare_IsValid(LastStart_DateTime_p, DateTimeCompare_p, TS_TimeL_DT, TS_TimeR_DT);
                                                }
                                            }
                                        }
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "TP", TextCompare: true) == 0)
                                    {
                                        Default_dt = JF_ToolsFile.JF_DateReset;
                                        DateTime TimeSchedule_TP_dt = JF_Tools.CTypeTryDefault<DateTime>(ScheduleSegmentTypText, ref Default_dt);
                                        if (DateTime.Compare(TimeSchedule_TP_dt, JF_ToolsFile.JF_DateReset) != 0)
                                        {
                                            DateTime DateTimePoint_End_dt = JF_ToolsFile.JF_DateReset;

                                            // Datumsanteil setzen, wenn im Zeitplan nur ein Zeitpunkt ohne Datum

                                            if (TimeSchedule_TP_dt.Year <= 1)
                                            {

                                                if (DateTimeCompare_p.Year > 1)
                                                {
                                                    TimeSchedule_TP_dt = DateTimeCompare_p.Date.AddTicks(TimeSchedule_TP_dt.TimeOfDay.Ticks);
                                                }
                                                else
                                                {
                                                    TimeSchedule_TP_dt = DateAndTime.Now.Date.AddTicks(TimeSchedule_TP_dt.TimeOfDay.Ticks);

                                                }
                                            }

                                            // Zeitangaben aufbereiten
                                            if (ScheduleSegmentNext.Contains("TP="))
                                            {
                                                string TP_Next_str = JF_ToolsString.StringFindNextWordBetweenWord(ScheduleSegmentNext.Trim(), "TP=", " ", 1, 0);

                                                Default_dt = JF_ToolsFile.JF_DateReset;
                                                DateTimePoint_End_dt = JF_Tools.CTypeTryDefault<DateTime>(TP_Next_str, ref Default_dt);

                                                // Datumsanteil setzen
                                                if (DateTimePoint_End_dt.Year <= 1)
                                                {
                                                    DateTimePoint_End_dt = DateAndTime.Now.Date.AddTicks(DateTimePoint_End_dt.TimeOfDay.Ticks);
                                                }
                                            }


                                            if (DateTime.Compare(DateTimePoint_End_dt, JF_ToolsFile.JF_DateReset) == 0 | DateTime.Compare(DateTimePoint_End_dt, TimeSchedule_TP_dt) == 0)
                                            {
                                                DateTimePoint_End_dt = TimeSchedule_TP_dt.Add(ScheduleTimeSpann);
                                            }
                                            else
                                            {
                                                if (DateTimePoint_End_dt.Year <= 1)
                                                {
                                                    DateTimePoint_End_dt = TimeSchedule_TP_dt.Date.Add(DateTimePoint_End_dt.TimeOfDay);
                                                }
                                            }

                                            ResultTimeOk = DateTimeCheckIf_Run(TimePointCompare_p, LastStart_DateTime_p, TimeSchedule_TP_dt, DateTimePoint_End_dt, ResultWeekDayOk, ScheduleIsDateSpan, ScheduleDatumDay1Left, ScheduleDatumDay2Right);

                                            // zur Info fürs Journal
                                            if (ResultTimeOk == true)
                                            {
                                                ResultSchedulerTimePoint = TimeSchedule_TP_dt;
                                            }
                                        }
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "DA", TextCompare: true) == 0)
                                    {
                                        // Datumsangaben aufbereiten

                                        ResultDateOk = false;
                                        string[] Range_strArray = ScheduleSegmentTypText.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                                        switch (Range_strArray.Length)
                                        {
                                            case 1:
                                                {
                                                    Default_dt = JF_ToolsFile.JF_DateReset;
                                                    ScheduleDatumDay1Left = JF_Tools.CTypeTryDefault<DateTime>(ScheduleSegmentTypText, ref Default_dt);
                                                    if (DateTime.Compare(ScheduleDatumDay1Left, JF_ToolsFile.JF_DateReset) != 0)
                                                    {
                                                        ResultIsDatePoint = true;
                                                        if (DateTime.Compare(TimePointCompare_p.Date, ScheduleDatumDay1Left.Date) == 0)
                                                        {
                                                            ResultDateOk = true;
                                                        }
                                                    }
                                                    break;
                                                }
                                            case int n when n > 1:
                                                {
                                                    Default_dt = JF_ToolsFile.JF_DateReset;
                                                    ScheduleDatumDay1Left = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[0], ref Default_dt);
                                                    Default_dt = JF_ToolsFile.JF_DateReset;
                                                    ScheduleDatumDay2Right = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[1], ref Default_dt);
                                                    if (DateTime.Compare(ScheduleDatumDay1Left, JF_ToolsFile.JF_DateReset) != 0 & DateTime.Compare(ScheduleDatumDay2Right, JF_ToolsFile.JF_DateReset) != 0)
                                                    {
                                                        ResultIsDatePoint = false;
                                                        if (DateTime.Compare(TimePointCompare_p.Date, ScheduleDatumDay1Left) >= 0 & DateTime.Compare(TimePointCompare_p.Date, ScheduleDatumDay2Right) <= 0)
                                                        {
                                                            ResultDateOk = true;
                                                        }
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                    else if (Operators.CompareString(ScheduleSegmentTyp_TextLower, "REBOOT", TextCompare: true) == 0)
                                    {
                                        // so feste Zeiten, umd den PC neu zu starten
                                        JobClientControl_Obj.RebootDo = false;
                                        string[] Range_strArray = ScheduleSegmentTypText.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                                        DateTime SchedulerTimePoint_TS_L_dt = JF_ToolsFile.JF_DateReset;
                                        DateTime SchedulerTimePoint_TS_R_dt = JF_ToolsFile.JF_DateReset;
                                        if (Range_strArray.GetUpperBound(0) == 1)
                                        {
                                            Default_dt = JF_ToolsFile.JF_DateReset;
                                            SchedulerTimePoint_TS_L_dt = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[0], ref Default_dt);
                                            Default_dt = JF_ToolsFile.JF_DateReset;
                                            SchedulerTimePoint_TS_R_dt = JF_Tools.CTypeTryDefault<DateTime>(Range_strArray[1], ref Default_dt);

                                            ResultIsTimeSpan = true;
                                            ResultIsDatePoint = false;
                                            if (DateTime.Compare(SchedulerTimePoint_TS_L_dt, JF_ToolsFile.JF_DateReset) != 0 & DateTime.Compare(SchedulerTimePoint_TS_R_dt, JF_ToolsFile.JF_DateReset) != 0)
                                            {
                                                if (DateTime.Compare(SchedulerTimePoint_TS_L_dt, SchedulerTimePoint_TS_R_dt) < 0)
                                                {
                                                    if (TimePointCompare_p.TimeOfDay >= SchedulerTimePoint_TS_L_dt.TimeOfDay & TimePointCompare_p.TimeOfDay <= SchedulerTimePoint_TS_R_dt.TimeOfDay && ResultWeekDayOk)
                                                    {
                                                        JobClientControl_Obj.RebootDo = true;
                                                    }
                                                }
                                                else if (TimePointCompare_p.TimeOfDay >= SchedulerTimePoint_TS_L_dt.TimeOfDay | TimePointCompare_p.TimeOfDay <= SchedulerTimePoint_TS_R_dt.TimeOfDay && ResultWeekDayOk)
                                                {
                                                    JobClientControl_Obj.RebootDo = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            ResultScheduldeDateTimeIsValid = ResultTimeOk & ResultWeekDayOk & ResultDateOk | JobClientControl_Obj.RebootDo;
                            if (ResultScheduldeDateTimeIsValid)
                            {
                                break;
                            }
                        }

                        if (ResultScheduldeDateTimeIsValid)
                        {
                            break;
                        }
                    }
                }
                if (ResultScheduldeDateTimeIsValid == false)
                {
                    JobClientControl_Obj.JobExecuteMax = 0;
                    ScheduleAnalyseComment.AppendLine("No valid time segment found.");
                }

                if (JobClientControl_Obj.RebootDo)
                {
                    JobClientControl_Obj.JobExecuteMax = 0;
                    ScheduleAnalyseComment.AppendLine("Reboot Do");
                }

                Result = ResultScheduldeDateTimeIsValid;
            }
            return Result;
        }

        public bool ScheduleString_Valid_by_Time(DateTime TimePointCompare_p, string TimeScheduleString_p, TimeSpan TimePointTimeSpann_p, int TRW_WaitTimeForNextServerConnection_DefaultValue_p, int TWW_WaitWaitTime_DefaultValue_p)
        {
            return ScheduleString_Valid_by_Time(TimePointCompare_p, JF_ToolsFile.JF_DateReset, TimeScheduleString_p, TimePointTimeSpann_p, TRW_WaitTimeForNextServerConnection_DefaultValue_p, TWW_WaitWaitTime_DefaultValue_p);
        }

        public bool DateTimeCheckIf_Run(DateTime TimePoint_Comp_p, DateTime StartLast_p, DateTime TimePoint_Left_p, DateTime TimePoint_Right_p, bool ResultWeekDayOk_p, bool ScheduleIsDateSpan_P, DateTime ScheduleDatumsDay1Left_p, DateTime ScheduleDatumsDay2Right_p)
        {
            ResultIsDatePoint = true;
            ResultIsTimeSpan = false;
            ScheduleDatumsDay1Left_p = ScheduleDatumsDay1Left_p.Date.Add(TimePoint_Left_p.TimeOfDay);
            ScheduleDatumsDay2Right_p = ScheduleDatumsDay2Right_p.Date.Add(TimePoint_Right_p.TimeOfDay).Add(ScheduleTimeSpann);
            bool Result;
            if (ScheduleIsDateSpan_P)
            {
                if (DateTime.Compare(ScheduleDatumsDay1Left_p, TimePoint_Comp_p) <= 0 & DateTime.Compare(TimePoint_Comp_p, ScheduleDatumsDay2Right_p) <= 0)
                {
                    ResultIsTimeSpan = true;
                    if (!ResultWeekDayOk_p)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            CalcRedo(DateTimeCompare_p, ref TimePoint_Left_p, ref TimePoint_Right_p);

            Result = CheckIf_DateTimeCompare_IsValid(StartLast_p, TimePoint_Comp_p, TimePoint_Left_p, TimePoint_Right_p);

            return Result;
        }

        /// <summary>
        /// prüft ob DateTimeCompare an einem gültigen Zeitpunkt im Zeitplan liegt,
        /// aber letzter ausgeführter Jobstart nicht schon im gültigen Bereich liegt
        /// </summary>
        public bool CheckIf_DateTimeCompare_IsValid(DateTime StartLast_p, DateTime TimePoint_Comp_p, DateTime TimePoint_Left_p, DateTime TimePoint_Right_p)
        {
            bool Result;
            if (DateTime.Compare(StartLast_p, TimePoint_Left_p) < 0 & DateTime.Compare(TimePoint_Comp_p, TimePoint_Left_p) >= 0 & DateTime.Compare(TimePoint_Comp_p, TimePoint_Right_p) < 0)
            {
                Result = true;
            }
            else
            {
                Result = false;
            }

            return Result;
        }

        public void CalcRedo(DateTime DateTimeCompare_p, ref DateTime TimePoint_Left_pr, ref DateTime TimePoint_Right_pr)
        {
            // mit ggf. vorhandenen REDO-Intervall ergänzen

            if (JobClientControl_Obj.RedoIntervallActiv != 0)
            {
                long Time_ToSeconds_l = JF_Time_cls.Time_ToSeconds(TimePoint_Left_pr);

                long Redo_Nr_l = checked((long)Math.Round(Math.Floor((double)(JF_Time_cls.Time_ToSeconds(DateTimeCompare_p) - Time_ToSeconds_l) / (double)JobClientControl_Obj.RedoIntervall) + 1.0));

                DateTime windowStart = TimePoint_Left_pr.AddSeconds(checked(JobClientControl_Obj.RedoIntervall * (Redo_Nr_l - 1)));
                DateTime windowEnd = windowStart.Add(ScheduleTimeSpann);
                TimePoint_Left_pr = windowStart;
                TimePoint_Right_pr = windowEnd;
            }
        }
    }
}
