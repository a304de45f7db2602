using System.Diagnostics;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    /// <summary>
    /// specify a process by it's unique process name
    /// </summary>
    public class ProcessByNameSpecification : IProcessSpecification
    {
        private readonly string processName;

        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// initializes a new instance of the <see cref="ProcessByNameSpecification"/> class.
        /// </summary>
        /// <param name="processName">the processname</param>
        public ProcessByNameSpecification(string processName)
        {
            this.processName = processName;
        }

        /// <summary>
        /// evaluates whether the process matches the process name
        /// </summary>
        /// <param name="process">the process to evaluate</param>
        /// <returns>true, if matched</returns>
        public bool Matches(Process process)
        {
            // ProcessName and HasExited can throw for processes that exit meanwhile or deny
            // access. Such processes simply don't match.
            try
            {
                if (process != null)
                {
                    // This is a case-sensitive ordinal comparison. ProcessName carries no file
                    // extension, so a configured name that includes one never matches.
                    if (process.ProcessName == this.processName)
                    {
                        // An exited process with the right name is rejected, so only a live
                        // instance is returned.
                        if (!process.HasExited)
                        {
                            log.Debug("process with ID {0} matched the name [{1}]", process.Id, this.processName);
                            return true;
                        }
                        else
                        {
                            log.Trace("the process with ID {0} which matched the name [{1}] has exited previously", process.Id, this.processName);
                        }
                    }
                    else
                    {
                        log.Trace("process named [{0}] does not match [{1}]", process.ProcessName, this.processName);
                    }
                }
                else
                {
                    log.Trace("process to match with name [{0}] is nothing", this.processName);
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
            // Example: "notepad" gives "ProcessName=[notepad]".
            return string.Format("ProcessName=[{0}]",this.processName);
        }

    }
}
