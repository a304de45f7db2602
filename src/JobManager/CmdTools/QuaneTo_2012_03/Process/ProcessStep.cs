/*
 * Describes one processing step: its key, a name taken from the key, a fixed display description,
 * a status and free info text. It also renders status and info as the bracketed section that
 * ProcessResults parses. Steps are created only through ByProcessStepKeyGet, which sets every
 * field, so a new step is NP with empty Info.
 */
using System.Text;

namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{
    public class ProcessStep
    {
        private ProcessStepKey_enum _Key;
        private string _Name;
        private string _Description;
        private ProcessStepStatus _Status;
        private string info_lp;

        private ProcessStep()
        {
        }

        public ProcessStepKey_enum Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public ProcessStepStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string Info
        {
            get { return info_lp; }
            // Square brackets are removed because a ']' in Info would end the section early when
            // the message is parsed again; for example "a[1]" is stored as "a1". Assigning null
            // throws, because Replace is called on the value.
            set { info_lp = value.Replace("[", "").Replace("]", ""); }
        }

        internal static ProcessStep ByProcessStepKeyGet(ProcessStepKey_enum processStepCode)
        {
            var processStep = new ProcessStep();
            processStep.Key = processStepCode;
            // The name is the enum member text, and ProcessResults searches for exactly this text,
            // as in "[CBC12:".
            processStep.Name = processStepCode.ToString();
            processStep.Description = GetDescriptionFor(processStepCode);
            processStep.Status = ProcessStepStatus.NP;
            processStep.Info = string.Empty;
            return processStep;
        }

        private static string GetDescriptionFor(ProcessStepKey_enum processStepKey)
        {
            string processStepName;
            switch (processStepKey)
            {
                case ProcessStepKey_enum.CO:
                    processStepName = "CheckOut";
                    break;
                case ProcessStepKey_enum.CB1:
                    processStepName = "CheckBox Extr.1";
                    break;
                case ProcessStepKey_enum.CB2:
                    processStepName = "CheckBox Extr.2";
                    break;
                case ProcessStepKey_enum.CBC12:
                    processStepName = "CheckBox comp. CB1-CB2";
                    break;
                case ProcessStepKey_enum.RF:
                    processStepName = "Refile";
                    break;
                case ProcessStepKey_enum.CT:
                    processStepName = "WELNEVIK NX update";
                    break;
                case ProcessStepKey_enum.CB3:
                    processStepName = "CheckBox Extr.3";
                    break;
                case ProcessStepKey_enum.CBC23:
                    processStepName = "CheckBox comp. CB2-CB3";
                    break;
                case ProcessStepKey_enum.CIUL:
                    processStepName = "CheckIn/Unlock";
                    break;
                // Any key outside the listed members gets "Unknown".
                default:
                    processStepName = "Unknown";
                    break;
            }
            return processStepName;
        }

        public override string ToString()
        {
            return ResultMsgPartGet();
        }

        // [CT:WRN:info]
        public string ResultMsgPartGet()
        {
            var sb = new StringBuilder();
            sb.Append('[').Append(Name);

            sb.Append(':').Append(ResultMsgPartStatusAndInfoGet());
            sb.Append(']');

            return sb.ToString();
        }

        /// <summary>
        /// Returns the status alone when Info is empty, for example "NP". Otherwise it returns
        /// status and info joined by ':', for example "WRN:Deduplication.out1", which
        /// ResultMsgPartGet wraps as "[RF:WRN:Deduplication.out1]".
        /// </summary>
        public string ResultMsgPartStatusAndInfoGet()
        {
            var sb = new StringBuilder();
            sb.Append(Status.ToString());
            if (! string.IsNullOrEmpty(Info))
            {
                sb.Append(':').Append(Info);
            }
            return sb.ToString();
        }
    }
}
