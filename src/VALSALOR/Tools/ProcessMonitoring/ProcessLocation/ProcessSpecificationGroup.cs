using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    /// <summary>
    /// AND over all child specifications in the order they were added. Evaluation stops at the
    /// first one that fails.
    /// </summary>
    public class ProcessSpecificationGroup : IProcessSpecification
    {
        private List<IProcessSpecification> processSpeficications;

        /// <summary>
        /// initializes a new empty instance of the <see cref="ProcessSpecificationGroup"/> class.
        /// </summary>
        public ProcessSpecificationGroup()
        {
            this.processSpeficications = new List<IProcessSpecification>();
        }

        /// <summary>
        /// initializes a new instance of the <see cref="ProcessSpecificationGroup"/> class with a first specification
        /// </summary>
        /// <param name="processSpecification">a process specification</param>
        public ProcessSpecificationGroup(IProcessSpecification processSpecification)
        {
            this.processSpeficications = new List<IProcessSpecification>();
            this.Add(processSpecification);
        }
        /// <summary>
        /// Chained constructors add the specifications in argument order, which is also their
        /// evaluation order.
        /// </summary>
        public ProcessSpecificationGroup(IProcessSpecification processSpecification, IProcessSpecification processSpecification2) : this(processSpecification)
        {
            this.Add(processSpecification2);
        }
        public ProcessSpecificationGroup(IProcessSpecification processSpecification, IProcessSpecification processSpecification2, IProcessSpecification processSpecification3) : this(processSpecification, processSpecification2)
        {
            this.Add(processSpecification3);
        }

        /// <summary>
        /// adds a specification to this group
        /// </summary>
        /// <param name="processSpecification">the process specification</param>
        public void  Add(IProcessSpecification processSpecification)
        {
 	        // The order of adding is the order of evaluation in Matches. A failing early entry
 	        // skips all later ones.
 	        this.processSpeficications.Add(processSpecification);
        }

        /// <summary>
        /// evaluates whether the process matches the specification in this group 
        /// (all child specifications must match AND at least one specifiication must be present in this group!)
        /// </summary>
        /// <param name="process">the process to evaluate</param>
        /// <returns>true, if all child specifications match</returns>
        public bool Matches(Process process)
        {
            foreach (var processSpecification in this.processSpeficications)
            {
                if (!processSpecification.Matches(process))
                {
                    return false;
                }
            }
            // Reached only when no specification failed. An empty group returns false rather than
            // matching every process.
            return this.processSpeficications.Count > 0;
        }


        /// <summary>
        /// string representation of this class for lggging and debuging purposes
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var processSpecification in this.processSpeficications)
            {
                // Example: a name and a parent specification give
                // "ProcessName=[x]/ProcessParentID=ownParent".
                if (sb.Length > 0) sb.Append("/");
                sb.Append(processSpecification.ToString());
            }
            return sb.ToString();
        }
    }
}
