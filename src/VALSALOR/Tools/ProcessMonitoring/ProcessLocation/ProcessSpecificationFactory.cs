using VALSALOR.Tools.ProcessMonitoring.Configuration;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    /// <summary>
    /// provides methods to get <see cref="IProcessSpecification"/> instances
    /// </summary>
    public class ProcessSpecificationFactory : IProcessSpecificationFactory
    {
        #region IProcessSpecificationFactory implementation

        /// <summary>
        /// construct process specification instance from configuration
        /// </summary>
        /// <param name="cfg">the process specification configuration</param>
        /// <returns>a new instance of the specified process location</returns>
        public IProcessSpecification GetProcessSpecification(VALSALOR.Tools.ProcessMonitoring.Configuration.ProcessSpecification cfg)
        {
            //Construct instance of process specification for monitoring specified process in configuration file
            var processSpecificationGroup = new ProcessSpecificationGroup();
            // A process id other than -1 takes priority, and the name and parent settings are then
            // ignored.
            if (cfg.ProcessId != -1)
            {
                processSpecificationGroup.Add(new ProcessByIdSpecification(cfg.ProcessId));
            }
            else if (!string.IsNullOrEmpty(cfg.ProcessName))
            {
                processSpecificationGroup.Add(new ProcessByNameSpecification(cfg.ProcessName));
                // Name and parent are combined with AND, so the named process must also lie in the
                // parent's tree. parentProcessId follows the -1/0/id rule of
                // ProcessByParentSpecification.
                processSpecificationGroup.Add(new ProcessByParentSpecification(cfg.parentProcessId));
            }
            // With neither an id nor a name the group stays empty and never matches any process.
            return processSpecificationGroup;
        }

        #endregion
    }
}
