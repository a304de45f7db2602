/*
 * Holds one ProcessStep for each ProcessStepKey_enum value and converts their statuses to and from
 * a result message made of bracketed sections such as [RF:WRN:info]. Parsing builds a fresh set of
 * NP steps and fills each one from the first section that matches its name. ResultMsgGet writes
 * every step back in the same form. An instance built from process data keeps that object, and
 * Dispose writes the current message back into it, so a using block saves step changes.
 * GetFinalResult folds all step statuses into one FinalResult for a given ProcessMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{
    /// <summary>
    /// The status and warning flag of a whole run. Each of the four static properties returns a new
    /// value with one fixed combination.
    /// </summary>
    public struct FinalResult
    {
        public FinalResultStatus Status;
        public bool HasWarning;

        private FinalResult(FinalResultStatus status, bool hasWarning)
        {
            Status = status;
            HasWarning = hasWarning;
        }

        public static FinalResult Ok
        {
            get { return new FinalResult(FinalResultStatus.OK, false); }
        }

        public static FinalResult OkWarn
        {
            get { return new FinalResult(FinalResultStatus.OK, true); }
        }

        public static FinalResult Err
        {
            get { return new FinalResult(FinalResultStatus.ERR, false); }
        }

        public static FinalResult ErrWarn
        {
            get { return new FinalResult(FinalResultStatus.ERR, true); }
        }

        public override string ToString()
        {
            return string.Format("Status: {0}, HasWarning: {1}", Status, HasWarning);
        }
    }

    public class ProcessResults : IDisposable
    {
        private readonly Dictionary<ProcessStepKey_enum, ProcessStep> processSteps_lp;
        private VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls objectProcessData_lp;

        /// <summary>
        /// Adds one step for every ProcessStepKey_enum value, so ProcessStepGet finds any defined
        /// key. Every step starts at NP with empty Info.
        /// </summary>
        private ProcessResults()
        {
            processSteps_lp = new Dictionary<ProcessStepKey_enum, ProcessStep>();

            foreach (ProcessStepKey_enum stepKey in Enum.GetValues(typeof(ProcessStepKey_enum)))
            {
                processSteps_lp.Add(stepKey, ProcessStep.ByProcessStepKeyGet(stepKey));
            }
        }

        public static ProcessResults GetAllStepsNotProcessed()
        {

            return new ProcessResults();
        }


        public static ProcessResults ParseResultsMessageFromObjectData(VALSALOR.PlmJobManager.JobServer.ObjectData_cls jobDataObject)
        {
             return ParseResultsMessageFromObjectProcessData(jobDataObject.ProcessData_Obj);
        }

        public static ProcessResults ParseResultsMessageFromObjectProcessData(VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls objectProcessData)
        {
            var objectResults = ParseResultsMessageString(objectProcessData.ProcessResultMsg);
            // Keeping the source object lets Dispose and ResultMsgSaveToProcessDataObject write
            // the updated message back into it.
            objectResults.objectProcessData_lp = objectProcessData;
            return objectResults;
        }

        public static ProcessResults ParseResultsMessageString(string resultsMessage_in)
        {
            var processResults = new ProcessResults();

            foreach (var processStep in processResults.ProcessSteps)
            {
                var searchResults = GetResultsMessageSectionInfo(resultsMessage_in, processStep.Name);
                try
                {
                    // A status text that is not a ProcessStepStatus name makes Enum.Parse throw.
                    // The catch then leaves the step at NP from the constructor, but Info is still
                    // taken from the section.
                    processStep.Status = (ProcessStepStatus)Enum.Parse(typeof(ProcessStepStatus), searchResults.Status);
                }
                catch (Exception)
                {
                    // nothing
                }
                processStep.Info = searchResults.Info;

            }
            return processResults;
        }

        public IEnumerable<ProcessStep> ProcessSteps
        {
            get { return processSteps_lp.Values; }
        }

        public ProcessStep ProcessStepGet(ProcessStepKey_enum processStepCode)
        {
            return processSteps_lp[processStepCode];
        }

        public override string ToString()
        {
            return ResultMsgGet();
        }

        /// <summary>
        /// Joins one section per step with no separator, NP steps included, for example
        /// "[CO:OK][CB1:NP]...". ParseResultsMessageString reads this form back.
        /// </summary>
        public string ResultMsgGet()
        {
            var sb = new StringBuilder();
            foreach (var processStep in ProcessSteps)
            {
                sb.Append(processStep.ResultMsgPartGet());
            }
            return sb.ToString();

        }

        public void Dispose()
        {
            ResultMsgSaveToProcessDataObject();
        }

        public void ResultMsgSaveToProcessDataObject()
        {
            // Instances from GetAllStepsNotProcessed or ParseResultsMessageString hold no process
            // data, so for them this does nothing.
            if (objectProcessData_lp != null)
            {
                objectProcessData_lp.ProcessResultMsg = ResultMsgGet();
            }
        }


        /// <summary>
        /// The checks run in order, and the first one that fails returns ERR: any step at ERR or
        /// IP, CO at NP, CIUL at NP, no step besides CO and CIUL processed, or CIUL at WRN in Work
        /// mode. HasWarning is set from any WRN step before these checks, so it is kept even on
        /// ERR. Example: CO OK, RF WRN, CIUL OK and the rest NP gives OK with a warning. The same
        /// steps with CIUL at WRN in Work mode give ERR with a warning.
        /// </summary>
        public FinalResult GetFinalResult(ProcessMode processMode_in)
        {
            FinalResult finalResult = new FinalResult();
            finalResult.HasWarning = HasAnyStepsOfStatus(ProcessStepStatus.WRN);

            if (HasAnyStepsOfStatus(ProcessStepStatus.ERR, ProcessStepStatus.IP))
            {
                finalResult.Status = FinalResultStatus.ERR; return finalResult;
            }
            if (Step010_CO.Status == ProcessStepStatus.NP)
            {
                finalResult.Status = FinalResultStatus.ERR; return finalResult;
            }
            if (Step090_CIUL.Status == ProcessStepStatus.NP)
            {
                finalResult.Status = FinalResultStatus.ERR; return finalResult;
            }

            // True when at least one step other than CO and CIUL has a status other than NP.
            var processStepsRelCnt = ProcessSteps.Where(processStep => processStep.Key != ProcessStepKey_enum.CO & processStep.Key != ProcessStepKey_enum.CIUL).Select(processStep => processStep).Where(processStep => processStep.Status != ProcessStepStatus.NP).Select(processStep => processStep).Any();
            if (processStepsRelCnt == false)
            {
                finalResult.Status = FinalResultStatus.ERR; return finalResult;
            }
            if (processMode_in == ProcessMode.Work && Step090_CIUL.Status == ProcessStepStatus.WRN)
            {
                // CIUL_Status = WRN
                finalResult.Status = FinalResultStatus.ERR; return finalResult;
            }


            finalResult.Status = FinalResultStatus.OK; return finalResult;
        }

        /// <summary>
        /// True when any step's status is one of the given ones. With no arguments it is false.
        /// </summary>
        public bool HasAnyStepsOfStatus(params ProcessStepStatus[] processStepStatusCollection)
        {
            return ProcessSteps.Where(processStep => processStepStatusCollection.Contains(processStep.Status)).Select(processStep => processStep).Any();
        }

        public ProcessStep Step010_CO
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CO); }
        }
        public ProcessStep Step020_CB1
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CB1); }
        }
        public ProcessStep Step030_CB2
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CB2); }
        }
        public ProcessStep Step040_CBC12
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CBC12); }
        }
        public ProcessStep Step050_RF
        {
            get { return ProcessStepGet(ProcessStepKey_enum.RF); }
        }
        public ProcessStep Step060_CT
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CT); }
        }
        public ProcessStep Step070_CB3
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CB3); }
        }
        public ProcessStep Step080_CBC23
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CBC23); }
        }
        public ProcessStep Step090_CIUL
        {
            get { return ProcessStepGet(ProcessStepKey_enum.CIUL); }
        }


        // [RF:WRN:Deduplication.out1]...
        // [CT:ERR:File: CaeSettingsCyretixFile.ini (The system cannot find the file specified) DirPath: WP0-Staging]...

        private struct SectionInfo
        {
            public string Name;
            public string Status;
            public string Info;

        }

        /// <summary>
        /// Takes the first "[name:" section in the message. The status runs lazily up to the first
        /// ':' or ']', and the optional info runs up to the next ']'. For "[CT:ERR:File: x.ini
        /// DirPath: y]" the status is "ERR" and the info is "File: x.ini DirPath: y". For "[RF:OK]"
        /// the info is empty. Because ':' must follow the name, "[CB1:" never matches inside
        /// "[CBC12:". With no match, the result is NP with empty Info.
        /// </summary>
        private static SectionInfo GetResultsMessageSectionInfo(string resultsMessage, string processStepName)
        {
            string exStr = $@"\[{processStepName}:(?<status>.*?)(:(?<info>.*?))?\]";
            var m = Regex.Match(resultsMessage, exStr);
            if (m.Success)
            {
                return new SectionInfo
                {
                    Name = processStepName,
                    Status = m.Groups["status"].Value,
                    Info = m.Groups["info"].Value
                };
            }
            return new SectionInfo
            {
                Name = processStepName,
                Status = ProcessStepStatus.NP.ToString(),
                Info = string.Empty
            };
        }
    }
}
