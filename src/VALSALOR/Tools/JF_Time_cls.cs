/*
 * Measures named job sections and formats a timing report. JF_Stopwatch_cls wraps a
 * System.Diagnostics.Stopwatch and adds wall-clock start and stop times. JF_Stopwatchs_cls holds a
 * list of them and subscribes to each one's StartChanged event. Because that handler stops every
 * member, starting one stopwatch normally stops all the others, so the sections do not overlap.
 * The group then sums elapsed ticks, finds the earliest start and the latest stop, and prints each
 * section's share of the total.
 */
using System;
using System.Diagnostics;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace VALSALOR.Tools
{

    /// <summary>
    /// Stop Job Time and pretty print of an stopwatch
    /// </summary>
    /// <remarks></remarks>
    public class JF_Stopwatchs_cls : IDisposable
    {
        /// <summary>
        /// Order of addition is the order of the report lines. Adding the same stopwatch twice
        /// lists it twice and counts its time twice in the total.
        /// </summary>
        private List<JF_Stopwatch_cls> StopWatchs_Objs;

        private string _Title;
        private string _ProcessCurTitleDetails;

        public JF_Stopwatchs_cls(string Titel_p) : this()
        {
            Title = Titel_p;
        }
        public JF_Stopwatchs_cls() : base()
        {
            StopWatchs_Objs = new List<JF_Stopwatch_cls>();
            Title = "Stopwatches";
            ProcessCurTitleDetails = "";
            ResetToDefaultValue();
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        public string ProcessCurTitleDetails
        {
            get
            {
                return _ProcessCurTitleDetails;
            }
            set
            {
                _ProcessCurTitleDetails = value;
            }
        }

        public void ResetToDefaultValue()
        {
            foreach (var oSW in StopWatchs_Objs)
                oSW.ResetToDefaultValue();
        }
        /// <summary>
        /// Both add methods subscribe a handler that calls StopAll. Any later Start() with the
        /// default argument on a member therefore stops the whole group first.
        /// </summary>
        public JF_Stopwatch_cls AddNewStopWatch(string name)
        {
            var aJF_Stopwatch_Obj = new JF_Stopwatch_cls(name);
            StopWatchs_Objs.Add(aJF_Stopwatch_Obj);
            aJF_Stopwatch_Obj.StartChanged += NewStopWatch_StartChanged;
            return aJF_Stopwatch_Obj;
        }

        public JF_Stopwatch_cls AddStopWatch(JF_Stopwatch_cls Stopwatch_p)
        {
            StopWatchs_Objs.Add(Stopwatch_p);
            Stopwatch_p.StartChanged += AddedStopWatch_StartChanged;
            return Stopwatch_p;
        }

        /// <summary>
        /// Passes TriggerStartChanged false. Otherwise each start would raise StartChanged and stop
        /// the stopwatches started before it.
        /// </summary>
        public void StartAll()
        {
            foreach (var oStopW in StopWatchs_Objs)
                oStopW.Start(TriggerStartChanged: false);
        }

        /// <summary>
        /// Stop runs on every member, including ones that are not running, so each one's StopTime
        /// becomes the current time.
        /// </summary>
        public void StopAll()
        {
            if (StopWatchs_Objs != null)
            {
                foreach (var oStopW in StopWatchs_Objs)
                    oStopW.Stop();
            }
        }

        public void ResetAll()
        {
            foreach (var oStopW in StopWatchs_Objs)
                oStopW.Reset();
        }

        /// <summary>
        /// Sums elapsed ticks of members whose TimeTicks is strictly greater than the threshold.
        /// The default -1 includes all, because ticks are never negative. A threshold of 0 skips
        /// stopwatches that never ran: with members at 0, 500 and 2000 ticks, the result is 2500
        /// ticks.
        /// </summary>
        [IndexerName("Duration")]
        public TimeSpan this[long PrintStopWatchInfos_IfTimeTickesGEQ_p = -1L]
        {
            get
            {
                long timeTimekross_Ticks = 0L;

                foreach (var csub in StopWatchs_Objs)
                {
                    if (csub.TimeTicks > PrintStopWatchInfos_IfTimeTickesGEQ_p)
                    {
                        timeTimekross_Ticks += csub.TimeTicks;
                    }
                }
                return new TimeSpan(timeTimekross_Ticks);
            }
        }

        public DateTime StartTime
        {
            get
            {
                // The search starts at DateTime.MaxValue, so an empty list returns MaxValue. A
                // member that has not been started holds DateTime.MinValue and pulls the minimum
                // down to the JF_DateReset floor.
                var t = DateTime.MaxValue;
                // für alle werte die gleich 0 000 000 sind, setzte auf min-time;sonst wird auch ein 1.1.1989 ermittelt
                foreach (var csub in StopWatchs_Objs)
                {
                    if (DateTime.Compare(csub.StartTime, t) < 0)
                    {
                        t = csub.StartTime;
                    }
                }
                if (DateTime.Compare(t, JF_ToolsFile.JF_DateReset) < 0)
                {
                    t = JF_ToolsFile.JF_DateReset;
                }
                
                return t;
            }
        }

        public string TimeGetForPrint(DateTime Time_p)
        {
            string ret;
            // Any time at or before JF_DateReset prints as the "not set" marker. A group with one
            // unstarted member therefore shows its start time as not set.
            if (DateTime.Compare(Time_p, JF_ToolsFile.JF_DateReset) <= 0)
            {
                ret = "!!-- not set --!!";
            }
            else
            {
                ret = JF_ToolsFile.DateTimeFormat(Time_p, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMSMS, 2);
            }
            return ret;
        }

        public DateTime StopTime
        {
            get
            {
                // für alle werte die gleich 0 000 000 sind, setzte auf min-time;sonst wird auch ein 1.1.1989 ermittelt
                var t = JF_ToolsFile.JF_DateReset;

                foreach (var csub in StopWatchs_Objs)
                {
                    if (DateTime.Compare(csub.StopTime, t) > 0)
                    {
                        t = csub.StopTime;
                    }
                }
                
                return t;
            }
        }
        public string ResultsPrint(long PrintStopWatchInfos_IfTimeTickesGEQ_p = -1L, int PrintInfoCol1With_p = 34)
        {
            long timeTimekross_Ticks = 0L;
            var retStr = "";
            // Per-section lines below use the same threshold as this total, so their percentages
            // add up over the printed sections only.
            var timeTimekross_TS = this[PrintStopWatchInfos_IfTimeTickesGEQ_p];
            timeTimekross_Ticks = timeTimekross_TS.Ticks;

            retStr = StringFormatForOutput.ObjectText("Perf Results from", string.Format("{0}", Title), PrintInfoCol1With_p);
            // CompareString with textCompare true does a case-insensitive comparison against the
            // empty string. The extra line appears only for non-empty details, and its
            // continuation lines are indented by the column width.
            if (Operators.CompareString(ProcessCurTitleDetails, "", true) != 0)
            {
                retStr = retStr + "\r\n" + StringFormatForOutput.ObjectText("addtitional info", string.Format("{0}", ProcessCurTitleDetails.Replace("\r\n", "\r\n" + Strings.StrDup(PrintInfoCol1With_p, " "))), 34);
            }
            retStr = retStr + "\r\n" + StringFormatForOutput.ObjectText("Start time:", TimeGetForPrint(StartTime), PrintInfoCol1With_p);
            retStr = retStr + "\r\n" + StringFormatForOutput.ObjectText("Stop time:", TimeGetForPrint(StopTime), PrintInfoCol1With_p);

            foreach (var csub in StopWatchs_Objs)
            {
                if (csub.TimeTicks > PrintStopWatchInfos_IfTimeTickesGEQ_p)
                {
                    retStr = retStr + "\r\n" + csub.TimeDuraAsProzentAnteil_str(timeTimekross_Ticks, PrintInfoCol1With_p);
                }
            }

            retStr = retStr + "\r\n" + StringFormatForOutput.ObjectText("Total Time (TT)", string.Format("[{0,9:F4}(sec)]", new TimeSpan(timeTimekross_Ticks).TotalSeconds), PrintInfoCol1With_p);
            retStr = retStr + "\r\n";
            return retStr;
        }

        public override string ToString()
        {
            return ResultsPrint();
        }

        /// <summary>
        /// Dispose only suppresses finalization. It does not stop the stopwatches or unsubscribe
        /// the handlers.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs before the starting stopwatch records its own start, so StopAll also stops that
        /// stopwatch briefly and then Start resumes it.
        /// </summary>
        private void NewStopWatch_StartChanged(JF_Stopwatch_cls Stopwatch_Obj)
        {
            StopAll();
        }

        private void AddedStopWatch_StartChanged(JF_Stopwatch_cls Stopwatch_Obj)
        {
            StopAll();
        }
    }

    /// <summary>
    /// Stop Job Time and pretty print of an stopwatch
    /// </summary>
    /// <remarks></remarks>
    public class JF_Stopwatch_cls {
        private System.Diagnostics.Stopwatch _StopWatch_Obj_lp;
        private Stopwatch StopWatch_Obj_lp
        {
            get
            {
                return _StopWatch_Obj_lp;
            }
            set
            {
                _StopWatch_Obj_lp = value;
            }
        }

        private DateTime _StartTime;
        private DateTime _StopTime;

        private string _Name;

        public static int PrintInfoCol1With = 34;
        public JF_Stopwatch_cls(string Name_p)
        {
            StopWatch_Obj_lp = new System.Diagnostics.Stopwatch();
            Name = Name_p;
            ResetToDefaultValue();
        }

        /// <summary>
        /// Leaves the elapsed time at zero with both times at DateTime.MinValue, which the group
        /// treats as not set.
        /// </summary>
        public void ResetToDefaultValue()
        {
            StartTime = DateTime.MinValue;
            StopTime = DateTime.MinValue;
            StopWatch_Obj_lp.Stop();
            StopWatch_Obj_lp.Reset();
        }

        public DateTime StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                _StartTime = value;
            }
        }
        public DateTime StopTime
        {
            get
            {
                return _StopTime;
            }
            set
            {
                _StopTime = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public delegate void StartChangedEventHandler(JF_Stopwatch_cls Stopwatch_Obj);

        private StartChangedEventHandler StartChangedEvent;
        /// <summary>
        /// Raises StartChanged before recording the start, so a group handler can stop the others
        /// without cutting this stopwatch's new interval. Elapsed time accumulates across Start and
        /// Stop cycles until Reset, while StartTime reflects only the latest start.
        /// </summary>
        public void Start(bool TriggerStartChanged = true)
        {
            if (TriggerStartChanged)
            {
                // Copying the delegate first means an unsubscribe on another thread between the
                // null check and the call cannot cause a call through null.
                var ev_handler_local = StartChangedEvent;
                if (ev_handler_local != null)
                {
                    ev_handler_local(this);
                }
            }
            // Anfangszeit setzen ...
            StartTime = DateAndTime.Now;
            StopWatch_Obj_lp.Start();
        }

        public event StartChangedEventHandler StartChanged
        {
            // Lock-free subscribe: the combined delegate is installed only if the field still
            // holds the value read. Otherwise the loop retries with the newer value, so concurrent
            // adds are not lost.
            add
            {
                var eh = StartChangedEvent;
                StartChangedEventHandler eh2;
                do
                {
                    eh2 = eh;
                    var eh3 = (StartChangedEventHandler)Delegate.Combine(eh2, value);
                    eh = System.Threading.Interlocked.CompareExchange(ref StartChangedEvent, eh3, eh2);
                }

                while (eh != (object)eh2);
            }
            // Same compare-and-swap retry as add. Removing a handler that was never added leaves
            // the delegate unchanged.
            remove
            {
                var eh = StartChangedEvent;
                StartChangedEventHandler eh2;
                do
                {
                    eh2 = eh;
                    var eh3 = (StartChangedEventHandler)Delegate.Remove(eh2, value);
                    eh = System.Threading.Interlocked.CompareExchange(ref StartChangedEvent, eh3, eh2);
                }

                while (eh != (object)eh2);
            }
        }

        public void Stop()
        {
            // Endzeit setzen ...
            StopTime = DateAndTime.Now;



            StopWatch_Obj_lp.Stop();
        }

        public void Reset()
        {
            StartTime = DateTime.MinValue;
            StopTime = DateTime.MinValue;
            StopWatch_Obj_lp.Reset();
        }
        /// <summary>
        /// Start uses its default here, so a member of a group also stops the others when it is
        /// restarted this way.
        /// </summary>
        public void StartReset()
        {
            Reset();
            Start();
        }


        public long TimeTicks
        {
            get
            {
                // Includes the interval still running, so the value grows while the stopwatch is
                // active.
                return StopWatch_Obj_lp.Elapsed.Ticks; // TotalTicks
            }
        }


        public Stopwatch StopWatchProp
        {
            get
            {
                return StopWatch_Obj_lp;
            }
        }

        public string TimeUsed_str()
        {
            return Name + ":" + JF_Time_cls.DurationOfTimeSpann_toStr(StopWatch_Obj_lp.Elapsed, 3, "0.00", "(", ")");
        }

        public string TimeElapsed_str()
        {
            return JF_Time_cls.DurationOfTimeSpann_toStr(StopWatch_Obj_lp.Elapsed, 3, "0.00", "(", ")");
        }

        public string TimeDuraAsProzentAnteil_str(long TimeSum_Ticks_p, int PrintInfoCol1With_p = 34)
        {
            // The share is this stopwatch's elapsed ticks divided by TimeSum_Ticks_p and formatted
            // as a percentage. For example, 1.5 s out of a 6 s total gives 0.25, shown as 25.00 %.
            return JF_ToolsString.StringPadRight(Name, PrintInfoCol1With_p, '.', ": ", '~') + string.Format("[{0,9:F4}(sec) = {2,7:P2}]", StopWatch_Obj_lp.Elapsed.TotalSeconds, new TimeSpan(TimeSum_Ticks_p).TotalSeconds, StopWatch_Obj_lp.Elapsed.Ticks / (double)TimeSum_Ticks_p);
        }

        public override string ToString()
        {
            return TimeUsed_str();
        }
    }
}
