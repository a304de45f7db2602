/*
 * Holds the data for one checkbox run. PLMJobManager_CheckBoxData gathers program info, run
 * timestamps, NX session data, the checked part content and performance timing, and its
 * ResetToDefaultValue cascades into each part's reset. Timestamps are stored as strings and
 * converted on read through RunDateTimeConvertToDateTime. In RunData_cls, empty values fall back
 * to a year-1900 DateTime, and zero-length durations are raised to one tick.
 * RunDataPerformance_cls receives its start time from RunData_cls each time the aggregate's
 * RunDataPerformance getter is read. The partial ContentPropertys_cls adds a drafting-component
 * check whose result is cached against the component count.
 */
using System;
using System.Collections.Generic;

using VALSALOR.Tools;

namespace JobManager.CmdTools.CheckBox {
    public partial class Data_cls {
        public partial class Assembly_cls {
            public partial class ContentPropertys_cls {
                /// <summary>
                /// Created on the first read of HasDraftingComponent. Here it only serves as a
                /// non-null marker showing that koe has been primed.
                /// </summary>
                private Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag kof;
                /// <summary>
                /// Component count seen at the last scan. It is primed to -1 so the first read
                /// always scans, because Count is never negative.
                /// </summary>
                private int koe;
                /// <summary>
                /// Cached result of the last scan, returned as long as the component count is
                /// unchanged.
                /// </summary>
                private bool kog;
                /// <summary>
                /// True when at least one component with ComponentLevel 1 has IsDraftingComponent
                /// set; deeper levels are ignored. The scan reruns only when Components_lp.Count
                /// differs from koe, so a change that keeps the count the same reuses the previous
                /// answer. Example: levels 1, 1, 2 with drafting flags true, false, true give
                /// HasDraftingComponent_n = 1 and a result of true.
                /// </summary>
                public bool HasDraftingComponent {
                    get {
                        if (kof == null) {
                            kof = new Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag();
                            koe = -1;
                        }

                        // A null list returns false without touching koe, kog or
                        // HasDraftingComponent_n, so the values from any earlier scan remain.
                        if (Components_lp == null) {
                            return false;
                        }

                        // The result and count are cleared before the loop, so a rescan that finds
                        // no drafting components yields false and 0 rather than stale values.
                        if (Components_lp.Count != koe) {
                            koe = Components_lp.Count;
                            kog = false;
                            HasDraftingComponent_n = 0;

                            foreach (Component item in Components_lp) {
                                if (item.ComponentLevel == 1) {
                                    if (item.IsDraftingComponent) {
                                        kog = true;
                                        HasDraftingComponent_n++;
                                    }
                                }
                            }
                        }

                        return kog;
                    }
                }

                /// <summary>
                /// Number of level-1 drafting components from the most recent scan. It is
                /// recomputed only inside the HasDraftingComponent getter, so read that getter
                /// first, as ToString does, to get a current value.
                /// </summary>
                public int HasDraftingComponent_n {
                    get {
                        return _HasDraftingComponent_n;
                    }
                    set {
                        _HasDraftingComponent_n = value;
                    }
                }

                /// <summary>
                /// Exposes the ToString text as a bindable property.
                /// </summary>
                public string HasDraftingComponentAnalyse {
                    get {
                        return ToString();
                    }
                }
                /// <summary>
                /// HasDraftingComponent is evaluated before HasDraftingComponent_n is read, which
                /// refreshes the count first. The yes/no text from JF_Tools.BoolToTxt gets ':n'
                /// appended only when n &gt; 0. For example, two drafting components give the yes
                /// text followed by ':2'.
                /// </summary>
                public override string ToString() {
                    var text = "";
                    text = JF_Tools.BoolToTxt(HasDraftingComponent, JF_Tools.BoolToTxtType_enum.YesNo, JF_Tools.BoolTxtFormat_enum.Default);

                    if(HasDraftingComponent_n > 0) {
                        text += string.Format(":{0}", HasDraftingComponent_n);
                    }

                    return text;
                }
            }
        }

        /// <summary>
        /// Timing for a run. Callers set the end time as a string, while
        /// PLMJobManager_CheckBoxData's RunDataPerformance getter pushes in the start time as a
        /// DateTime.
        /// </summary>
        public class RunDataPerformance_cls {
            string _EndDateTime;

            public RunDataPerformance_cls() {
                ResetToDefaultValue();
            }
            /// <summary>
            /// Clears only the end time. StartDateTime_AsDateTime keeps its value and is
            /// overwritten on the next read through the aggregate.
            /// </summary>
            public void ResetToDefaultValue() {

                EndDateTime = "";
            }

            public string EndDateTime {
                get {
                    return _EndDateTime;
                }
                set {
                    _EndDateTime = value;
                }
            }
            /// <summary>
            /// Converts on every read with no empty check, so the empty string left by
            /// ResetToDefaultValue goes straight to RunDateTimeConvertToDateTime.
            /// </summary>
            public DateTime EndDateTime_AsDateTime {
                get {
                    return RunDateTimeConvertToDateTime(EndDateTime);
                }
            }
            DateTime _StartDateTime_AsDateTime;
            public DateTime StartDateTime_AsDateTime {
                get {
                    return _StartDateTime_AsDateTime;
                }
                set { 
                    _StartDateTime_AsDateTime=value;
                }
            }
            /// <summary>
            /// Computes end minus start. A zero result becomes one tick (100 ns), so equal start
            /// and end return TimeSpan(1) and the span is never zero. A start later than the end
            /// still yields a negative span.
            /// </summary>
            public TimeSpan DurationTimeSpan {
                get {
                    var end = EndDateTime_AsDateTime;
                    var duration = end.Subtract(this.StartDateTime_AsDateTime);

                    if(duration.Ticks == 0) {
                        duration = new TimeSpan(1);
                    }
                    return duration;
                }
            }
        }

        /// <summary>
        /// Descriptive program information. All four strings are empty after construction or reset.
        /// </summary>
        public class ProgramData_cls {
            string _ProgramName;
            string _ProgramRelease;
            string _BuildDate;
            string _CustomLicense;

            public ProgramData_cls() {
                ResetToDefaultValue();
            }
            
            public void ResetToDefaultValue() {
                BuildDate = ""; 
                CustomLicense = ""; 
                ProgramName = ""; 
                ProgramRelease = ""; 
            }

            public string ProgramName {
                get {
                    return _ProgramName;
                }
                set {
                    _ProgramName = value;
                }
            }
            public string ProgramRelease {
                get {
                    return _ProgramRelease;
                }
                set {
                    _ProgramRelease = value;
                }
            }
            public string BuildDate {
                get {
                    return _BuildDate;
                }
                set {
                    _BuildDate = value;
                }
            }
            public string CustomLicense {
                get {
                    return _CustomLicense;
                }
                set {
                    _CustomLicense = value;
                }
            }
            /// <summary>
            /// The format string has a single placeholder, so the result is the trimmed
            /// ProgramRelease with every space removed; for example, ' 1 2 ' gives '12'. BuildDate
            /// is still trimmed as an argument, so both strings must be non-null when this is read.
            /// </summary>
            public string NxCheckBoxVer {
                get {
                    return string.Format("{0}", ProgramRelease.Trim(), BuildDate.TrimStart(new char[] { '(' })).Replace(" ", "");
                }
            }
        }

        /// <summary>
        /// Run timestamps kept as strings. Each has a DateTime getter that substitutes the
        /// year-1900 value when the string is null or empty.
        /// </summary>
        public class RunData_cls {
            string _Action;
            string _StructureSyncReturnValue;
            string _UpdateAllViewsReturnValue;
            string _StartDateTime;
            string _StartLoadPartDateTime;
            string _EndLoadPartDateTime;
            string _StartUpdateDateTime;
            string _EndUpdateDateTime;
            string _DetailOption;

            public string Action {
                get {
                    return _Action;
                }
                set {
                    _Action = value;
                }
            }
            public string StructureSyncReturnValue {
                get {
                    return _StructureSyncReturnValue;
                }
                set {
                    _StructureSyncReturnValue = value;
                }
            }
            public string UpdateAllViewsReturnValue {
                get {
                    return _UpdateAllViewsReturnValue;
                }
                set {
                    _UpdateAllViewsReturnValue = value;
                }
            }
            public string StartDateTime {
                get {
                    return _StartDateTime;
                }
                set {
                    _StartDateTime = value;
                }
            }
            /// <summary>
            /// Null and empty both take the fallback, so a start that was never set reads as the
            /// year-1900 value instead of reaching the converter.
            /// </summary>
            public DateTime StartDateTime_AsDateTime {
                get {
                    DateTime dateTime;
                    if(!string.IsNullOrEmpty(this.StartDateTime)) {
                        dateTime = RunDateTimeConvertToDateTime(this.StartDateTime);
                    } else {
                        dateTime = new DateTime(1900, 1, 1);
                    }
                    

                    return dateTime;
                }
            }
            public string StartLoadPartDateTime {
                get {
                    return _StartLoadPartDateTime;
                }
                set {
                    _StartLoadPartDateTime = value;
                }
            }
            public DateTime StartLoadPartDateTime_AsDateTime {
                get {
                    DateTime dateTime;
                    if(!string.IsNullOrEmpty(this.StartLoadPartDateTime)) {
                        dateTime = RunDateTimeConvertToDateTime(this.StartLoadPartDateTime);
                    } else {
                        dateTime = new DateTime(1900, 1, 1);
                    }

                    return dateTime;
                }
            }
            public string EndLoadPartDateTime {
                get {
                    return _EndLoadPartDateTime;
                }
                set {
                    _EndLoadPartDateTime = value;
                }
            }
            public DateTime EndLoadPartDateTime_AsDateTime {
                get {
                    DateTime dateTime;

                    if(!string.IsNullOrEmpty(this.EndLoadPartDateTime)) {
                        dateTime = RunDateTimeConvertToDateTime(this.EndLoadPartDateTime);
                    } else {
                        dateTime = new DateTime(1900, 1, 1);
                    }

                    return dateTime;
                }
            }

            /// <summary>
            /// End load minus start load, with the same one-tick floor as RunDataPerformance_cls.
            /// If neither load time is set, both sides fall back to year 1900, the difference is
            /// zero, and the result is one tick. If only the end is missing, the span is strongly
            /// negative.
            /// </summary>
            public TimeSpan LoadPartDurationTimeSpan {
                get {
                    var end = this.EndLoadPartDateTime_AsDateTime;
                    var duration = end.Subtract(StartLoadPartDateTime_AsDateTime);

                    if(duration.Ticks == 0) {
                        duration = new TimeSpan(1);
                    }
                    return duration;
                }
            }

            /// <summary>
            /// The start and end of the update step follow the same string-plus-getter pattern as
            /// the load pair.
            /// </summary>
            public string StartUpdateDateTime {
                get {
                    return _StartUpdateDateTime;
                }
                set {
                    _StartUpdateDateTime = value;
                }
            }
            public DateTime StartUpdateDateTime_AsDateTime {
                get {
                    DateTime dateTime;

                    if(!string.IsNullOrEmpty(this.StartUpdateDateTime)) {
                        dateTime = RunDateTimeConvertToDateTime(this.StartUpdateDateTime);
                    } else {
                        dateTime = new DateTime(1900, 1, 1);
                    }

                    return dateTime;
                }
            }
            public string EndUpdateDateTime {
                get {
                    return _EndUpdateDateTime;
                }
                set {
                    _EndUpdateDateTime = value;
                }
            }
            public DateTime EndUpdateDateTime_AsDateTime {
                get {
                    DateTime dateTime;

                    if(!string.IsNullOrEmpty(this.EndUpdateDateTime)) {
                        dateTime = RunDateTimeConvertToDateTime(this.EndUpdateDateTime);
                    } else {
                        dateTime = new DateTime(1900, 1, 1);
                    }

                    return dateTime;
                }
            }

            
            public string DetailOption {
                get {
                    return _DetailOption;
                }
                set {
                    _DetailOption = value;
                }
            }
            public RunData_cls() {
                ResetToDefaultValue();
            }

            /// <summary>
            /// Clears only Action and StartDateTime. The load, update, return-value and
            /// DetailOption strings keep their values across a reset. On a new object they are
            /// null, which the DateTime getters treat as empty.
            /// </summary>
            public void ResetToDefaultValue() {
                Action = "";
                
                StartDateTime = "";
            }
        }

        /// <summary>
        /// NX session details: release and version text, a numeric release derived from that text,
        /// a syslog file name, and the assembly load options.
        /// </summary>
        public class NxData_cls {
            string NXRelease_lp;

            double _NXReleaseAsDouble;

            /// <summary>
            /// AssemblyLoadOptions must exist before ResetToDefaultValue runs, because the reset
            /// calls into it first.
            /// </summary>
            public NxData_cls() {
                AssemblyLoadOptions = new AssemblyLoadOptions_cls();
                ResetToDefaultValue();
            }
            public void ResetToDefaultValue() {
                AssemblyLoadOptions.ResetToDefaultValue();

                // An empty string has no leading 'N', so setting NXRelease here leaves the number
                // unchanged. That is why NXReleaseAsDouble is zeroed explicitly two lines later.
                NXRelease = "";
                NXVersion = "";
                NXReleaseAsDouble = 0;
                NXSyslogfilename = "";
            }

            /// <summary>
            /// The setter also refreshes NXReleaseAsDouble, but only when the text starts with 'N'.
            /// In that case the filtered text goes through JF_Convert.JF_Val. Any other text leaves
            /// the previous number in place, and a null value throws at StartsWith.
            /// </summary>
            public string NXRelease {
                get {
                    return NXRelease_lp;
                }
                set {
                    NXRelease_lp = value;
                    if(value.StartsWith("N")) {
                        NXReleaseAsDouble = JF_Convert.JF_Val(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(value, ""), ' ', ',', 0d);
                    } 
                }
            }
            public double NXReleaseAsDouble {
                get {
                    return _NXReleaseAsDouble;
                }
                set {
                    _NXReleaseAsDouble=value;
                }
            }

            /// <summary>
            /// Release followed by the version in brackets; for example, release 'R' and version
            /// 'V' give 'R[V]'.
            /// </summary>
            public string NXVerPrint {
                get {
                    return NXRelease + "[" + NXVersion+ "]";
                }
            }

            /// <summary>
            /// Every comma in the number's text becomes a dot, so a culture that prints 12.5 as
            /// '12,5' still yields 'Nx12.5'.
            /// </summary>
            public string NXVerPrintShort {
                get {
                    return "Nx" + NXReleaseAsDouble.ToString().Replace(",", ".");
                }
            }



            string _NXVersion;
            public string NXVersion {
                get {
                    return _NXVersion;
                }
                set {
                    _NXVersion = value;
                }
            }


            AssemblyLoadOptions_cls _AssemblyLoadOptions;
            public AssemblyLoadOptions_cls AssemblyLoadOptions {
                get {
                    return _AssemblyLoadOptions;
                }
                set {
                    _AssemblyLoadOptions = value;
                }
            }

            string _NXSyslogfilename;
            public string NXSyslogfilename {
                get {
                    return _NXSyslogfilename;
                }
                set {
                    _NXSyslogfilename = value;
                }
            }

            /// <summary>
            /// Thirteen load settings, each held as a string and cleared to empty by
            /// ResetToDefaultValue. None are parsed or validated here.
            /// </summary>
            public class AssemblyLoadOptions_cls {
                public AssemblyLoadOptions_cls() {
                    ResetToDefaultValue();
                }
                public void ResetToDefaultValue() {
                    apply_to_all_levels = "";
                    emphasize = "";
                    emphasize_color = "";
                    failure_action = "";
                    load_components = "";
                    load_fully = "";
                    load_latest = "";
                    load_options = "";
                    load_substitution = "";
                    load_wave_data = "";
                    load_wave_parents = "";
                    parts_list = "";
                    update = "";
                }
                string _load_options;
                public string load_options {
                    get {
                        return _load_options;
                    }
                    set {
                        _load_options = value;
                    }
                }

                string _parts_list;
                public string parts_list {
                    get {
                        return _parts_list;
                    }
                    set {
                        _parts_list = value;
                    }
                }

                string _update;
                public string update {
                    get {
                        return _update;
                    }
                    set {
                        _update = value;
                    }
                }

                string _emphasize;
                public string emphasize {
                    get {
                        return _emphasize;
                    }
                    set {
                        _emphasize = value;
                    }
                }

                string _emphasize_color;
                public string emphasize_color {
                    get {
                        return _emphasize_color;
                    }
                    set {
                        _emphasize_color = value;
                    }
                }

                string _failure_action;
                public string failure_action {
                    get {
                        return _failure_action;
                    }
                    set {
                        _failure_action = value;
                    }
                }

                string _load_latest;
                public string load_latest {
                    get {
                        return _load_latest;
                    }
                    set {
                        _load_latest = value;
                    }
                }

                string _load_components;
                public string load_components {
                    get {
                        return _load_components;
                    }
                    set {
                        _load_components = value;
                    }
                }

                string _load_fully;
                public string load_fully {
                    get {
                        return _load_fully;
                    }
                    set {
                        _load_fully = value;
                    }
                }

                string _load_substitution;
                public string load_substitution {
                    get {
                        return _load_substitution;
                    }
                    set {
                        _load_substitution = value;
                    }
                }

                string _apply_to_all_levels;
                public string apply_to_all_levels {
                    get {
                        return _apply_to_all_levels;
                    }
                    set {
                        _apply_to_all_levels = value;
                    }
                }

                string _load_wave_data;
                public string load_wave_data {
                    get {
                        return _load_wave_data;
                    }
                    set {
                        _load_wave_data = value;
                    }
                }

                string _load_wave_parents;
                public string load_wave_parents {
                    get {
                        return _load_wave_parents;
                    }
                    set {
                        _load_wave_parents = value;
                    }
                }
            }
        }

        /// <summary>
        /// Content collected for one checked part. The constructor creates every member before
        /// calling ResetToDefaultValue, which calls into all of them. Replacing a member with null
        /// through its setter makes the next reset throw.
        /// </summary>
        public class CheckBoxData_cls {

            PartHeader_cls _PartHeader;
            public PartHeader_cls PartHeader {
                get {
                    return _PartHeader;
                }
                set {
                    _PartHeader = value;
                }
            }

            ModelData_cls _ModelData;
            public ModelData_cls ModelData {
                get {
                    return _ModelData;
                }
                set {
                    _ModelData = value;
                }
            }

            Assembly_cls _AssemblyData;
            public Assembly_cls AssemblyData {
                get {
                    return _AssemblyData;
                }
                set {
                    _AssemblyData = value;
                }
            }
            List<Drawing> _Drawings;
            public List<Drawing> Drawings {
                get {
                    return _Drawings;
                }
                set {
                    _Drawings = value;
                }
            }

            List<Entity> _Entities;
            public List<Entity> Entities {
                get {
                    return _Entities;
                }
                set {
                    _Entities = value;
                }
            }

            public CheckBoxData_cls() {
                PartHeader = new PartHeader_cls();
                ModelData = new ModelData_cls();
                AssemblyData = new Assembly_cls();
                Drawings = new List<Drawing>();
                Entities = new List<Entity>();

                ResetToDefaultValue();
            }
            /// <summary>
            /// The lists are cleared in place, so any code holding the same List instance sees it
            /// emptied. The member objects are kept and reset, not replaced.
            /// </summary>
            public void ResetToDefaultValue() {
                PartHeader.ResetToDefaultValue();
                ModelData.ResetToDefaultValues();
                AssemblyData.ResetToDefaultValue();
                Drawings.Clear();
                Entities.Clear();
            }
        }

        /// <summary>
        /// Top-level container for one run, and the place where a full reset starts.
        /// </summary>
        public class PLMJobManager_CheckBoxData {
            ProgramData_cls _ProgramData;
            public ProgramData_cls ProgramData {
                get {
                    return _ProgramData;
                }
                set {
                    _ProgramData = value;
                }
            }

            RunData_cls _RunData;
            public RunData_cls RunData {
                get {
                    return _RunData;
                }
                set {
                    _RunData = value;
                }
            }

            NxData_cls _NxData;
            public NxData_cls NxData {
                get {
                    return _NxData;
                }
                set { 
                    _NxData=value;
                }
            }

            CheckBoxData_cls _CheckBoxData;
            public CheckBoxData_cls CheckBoxData {
                get {
                    return _CheckBoxData;
                }
                set { 
                    _CheckBoxData=value;
                }
            }

            /// <summary>
            /// Always read this through the property, because the getter copies the current RunData
            /// start into it on every access.
            /// </summary>
            RunDataPerformance_cls RunDataPerformance_lp;
            public RunDataPerformance_cls RunDataPerformance {
                get {
                    // RunData and the stored object must both be non-null here. The copy happens
                    // only on reads, so a newly assigned RunDataPerformance_cls takes its start
                    // from RunData at its next read.
                    RunDataPerformance_lp.StartDateTime_AsDateTime = this.RunData.StartDateTime_AsDateTime;

                    return RunDataPerformance_lp;
                }
                set {
                    RunDataPerformance_lp=value;
                }
            }

            /// <summary>
            /// All five parts are created before the reset, because the reset dereferences each of
            /// them.
            /// </summary>
            public PLMJobManager_CheckBoxData() {
                ProgramData = new ProgramData_cls();
                RunData = new RunData_cls();
                NxData = new NxData_cls();
                CheckBoxData = new CheckBoxData_cls();
                RunDataPerformance_lp = new RunDataPerformance_cls();
                
                ResetToDefaultValue();
            }
            public void ResetToDefaultValue() {
                ProgramData.ResetToDefaultValue();
                RunData.ResetToDefaultValue();
                NxData.ResetToDefaultValue();
                CheckBoxData.ResetToDefaultValue();
                
                // This goes through the getter, so once RunData's reset has emptied StartDateTime,
                // the performance start is set to the year-1900 fallback before the end time is
                // cleared. Keep RunData's reset ahead of this line for that order to hold.
                RunDataPerformance.ResetToDefaultValue();
            }
        }

       
    }



}
