using System.Diagnostics;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    /// <summary>
    /// specify a process by it's parents unique ID
    /// </summary>
    public class ProcessByParentSpecification : IProcessSpecification
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// -1 matches any process, 0 means the parent of the current process, and any other value
        /// is a literal process id.
        /// </summary>
        private readonly int parentProcessId;

        /// <summary>
        /// initializes a new instance of the <see cref="ProcessByParentSpecification"/> class.
        /// </summary>
        /// <param name="parentProcessId">the parent process id</param>
        public ProcessByParentSpecification(int parentProcessId)
        {
            this.parentProcessId = parentProcessId;
        }

        /// <summary>
        /// gets whether this specification matches the process
        /// </summary>
        /// <param name="process">the process to check for match</param>
        /// <returns>true, if matched</returns>
        public bool Matches(Process process)
        {
            if (process != null)
            {
                if (this.parentProcessId == -1)
                {
                    log.Trace("any process matches the any-parent-location, so Process with ID {0} does too.", process.Id);
                    return true;
                }
                //Get the parent process id to match
                var currentProcessId = GetParentProcessIdToMatch();
                //Loop through the process and its parent processes
                var parentProcess = process;
                // Walks up the ancestor chain starting with the process itself. So the process
                // whose id is the target matches, and so do all of its descendants. The walk ends
                // when a parent can't be resolved.
                do
                {
                    if (parentProcess.Id == currentProcessId)
                    {
                        log.Trace("process {0} with processId {1} and parentProcessId {2} matches parentProcessId",
                            process.ProcessName, process.Id, parentProcess.Id);
                        return true;
                    }
                    else
                    {
                        log.Trace("process {0} with parent ProcessId {1} does not match parentProcessId {2}",
                            process.ProcessName, parentProcess.Id, currentProcessId);
                    }
                    // GetParentProcess returns null instead of throwing, which is what ends the
                    // loop.
                    parentProcess = ProcessExtensions.GetParentProcess(parentProcess);
                } while (parentProcess != null);
            }
            else
            {
                log.Trace("process to match with parentProcessId {0} is nothing", this.parentProcessId);
            }
            return false;
        }

        private int GetParentProcessIdToMatch()
        {
            if (this.parentProcessId == 0)
            {
                var ownParent = ProcessExtensions.GetParentProcess(Process.GetCurrentProcess());
                // If our own parent can't be read, the target id becomes 0.
                if (ownParent != null) return ownParent.Id;
                else return 0;
            }
            else
            {
                return this.parentProcessId;
            }
        }


        /// <summary>
        /// string representation of this class for lggging and debuging purposes
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            string parentProcessString;
            if(this.parentProcessId == -1){
                parentProcessString = "any";
            }else if(parentProcessId == 0) {
                parentProcessString = "ownParent";
            }else{
                // Example: 1234 gives "ProcessParentID=1234", -1 gives "ProcessParentID=any".
                parentProcessString = this.parentProcessId.ToString();
            }
            return string.Format("ProcessParentID={0}",parentProcessString);
        }

    }
}
