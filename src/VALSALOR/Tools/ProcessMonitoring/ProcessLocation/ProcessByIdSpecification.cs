using System.Diagnostics;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    
    /// <summary>
    /// specifify a process by it's unique Id
    /// </summary>
    public class ProcessByIdSpecification : IProcessSpecification
    {
        private readonly int processId;

        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// initializes a new instance of the <see cref="ProcessByIdSpecification"/> class.
        /// </summary>
        /// <param name="processId">the process id</param>
        public ProcessByIdSpecification(int processId)
        {
            this.processId = processId;
        }

        /// <summary>
        /// evaluates, whether the current process matches the process id
        /// </summary>
        /// <param name="process">the process to evaluate</param>
        /// <returns>true, if matched</returns>
        public bool Matches(Process process)
        {
            // Id and HasExited can throw, e.g. for a process that denies access. Any exception
            // counts as no match.
            try
            {
                if (process != null)
                {
                    // Only a process with this id that is still running matches. Null, other ids
                    // and exited processes all give false.
                    if (process.Id == this.processId)
                    {
                        if (!process.HasExited)
                        {
                            log.Debug("process with ID {0} found", processId);
                            return true;
                        }
                        else
                        {
                            log.Trace("the process with ID {0} which matched has exited previously", processId);
                        }
                    }
                    else
                    {
                        log.Trace("process with ID {0} does not match ID {1}",process.Id, processId);
                    }
                }
                else
                {
                    log.Trace("process to match with ID [{0}] is nothing", processId);
                }
            }
            catch
            {
                //process with different id has already exited
            }
            return false;
        }

        /// <summary>
        /// string representation of this class for lggging and debuging purposes
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Example: id 1234 gives "ProcessID=1234". This text appears in the locator's log
            // lines.
            return string.Format("ProcessID={0}",this.processId);
        }

    }
}
