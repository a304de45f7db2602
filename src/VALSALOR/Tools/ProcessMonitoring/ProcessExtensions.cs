using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VALSALOR.Tools.ProcessMonitoring
{
    /// <summary>
    /// extensions to the <see cref="System.Diagnostics.Process">Process </see> class
    /// </summary>
    public class ProcessExtensions
    {
        /// <summary>
        /// helper structure for ProcessList
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_BASIC_INFORMATION
        {
            /// <summary>
            /// Field order and IntPtr width must match the native record that
            /// NtQueryInformationProcess fills for information class 0.
            /// InheritedFromUniqueProcessId carries the parent id read by GetParentProcess.
            /// </summary>
            public IntPtr ExitStatus;
            public IntPtr PebBaseAddress;
            public IntPtr AffinityMask;
            public IntPtr BasePriority;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }


        //The function that we will import, from ntdll.dll
        [DllImport("ntdll.dll", CharSet = CharSet.Ansi, ExactSpelling=true, SetLastError = true)]
        static extern int NtQueryInformationProcess(
            IntPtr processHandle, 
            int processInformationClass, 
            ref PROCESS_BASIC_INFORMATION processInformation, 
            int processInformationLength, 
            int returnLength);

        /// <summary>
        /// A null process gives the default value (Id 0, Name null), so callers can store or
        /// compare the result without a null check. This value is not equal to
        /// ProcessNameAndId.Empty, whose Name is an empty string.
        /// </summary>
        public static ProcessNameAndId GetProcessNameAndId(Process process)
        {
            if (process != null)
            {
                return new ProcessNameAndId{Id =  process.Id, Name = process.ProcessName };
            }
            else
            {
                return new ProcessNameAndId();
            }
        }

        /// <summary>
        /// gets a list of process id and process names
        /// </summary>
        /// <param name="processes">the processes</param>
        /// <returns>the list of process ID and name</returns>
        public static IList<ProcessNameAndId> GetProcessNamesAndIds(IEnumerable<Process> processes)
        {
            List<ProcessNameAndId> idAndNames = new List<ProcessNameAndId>();
            foreach (var process in processes)
            {
                idAndNames.Add(ProcessExtensions.GetProcessNameAndId(process));
            }
            return idAndNames;
        }

        /// <summary>
        /// Holds processes whose parent lookup has thrown once, keyed by id and name.
        /// GetParentProcess returns null for them without querying again. Entries are only ever
        /// added.
        /// </summary>
        private static readonly List<ProcessNameAndId> invalidProcessHandles = new List<ProcessNameAndId>();


        /// <summary>
        /// Gets the parent process of the current process.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <returns>An instance of the Process class.</returns>
        public static Process GetParentProcess(Process process)
        {
            Process ret = null;
            PROCESS_BASIC_INFORMATION pbi = new PROCESS_BASIC_INFORMATION();
            int returnLength = 0;
            try
            {
                if(!invalidProcessHandles.Contains(GetProcessNameAndId(process)))
                {
                    // Information class 0 asks for the basic information record. Resolving the
                    // parent id with GetProcessById throws if that parent is no longer running,
                    // which sends control to the catch.
                    NtQueryInformationProcess(process.Handle, 0, ref pbi, Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)), returnLength);
                    ret = Process.GetProcessById(pbi.InheritedFromUniqueProcessId.ToInt32());
                }
            }
            catch
            {
                // Any failure here marks the process so the query is not repeated. Examples are a
                // handle that can't be opened or a parent that has gone. A process that has exited
                // meanwhile has no name to read and is skipped.
                try
                {
                    invalidProcessHandles.Add(GetProcessNameAndId(process));
                }
                catch (InvalidOperationException)
                {
                }
                ret = null;
            }
            return ret;
        }


        /// <summary>
        /// gets all the child processes of a specific parent process
        /// </summary>
        /// <param name="parentProcess">the parent process</param>
        /// <returns>the list of child processes</returns>
        public static IList<Process> GetChildProcesses(Process parentProcess)
        { 
            // Every running process is asked for its parent, so one call costs a full process
            // scan. Processes whose parent can't be read never appear as children.
            List<Process> childProcesses = new List<Process>();
            foreach(var process in Process.GetProcesses())
            {
                Process parentProcessOfChild = ProcessExtensions.GetParentProcess(process);
                if (parentProcessOfChild != null && parentProcessOfChild.Id == parentProcess.Id)
                {
                    childProcesses.Add(process);
                }
            }
            return childProcesses;
        }

        /// <summary>
        /// gets list of child processes and their child processes and so on.
        /// </summary>
        /// <param name="rootProcess">the process from where to start to compile the process tree</param>
        /// <returns>higherarchical structure of all child processes</returns>
        public static IList<Process>  GetProcessTree(Process rootProcess)
        {
            // Depth-first, pre-order: each process comes before its descendants, so the root is
            // always element 0.
            List<Process> processes = new List<Process>();
            processes.Add(rootProcess);
            foreach (var child in GetChildProcesses(rootProcess))
            {
                processes.AddRange(GetProcessTree(child));
            }
            return processes;
        }


        /// <summary>
        /// kills the process (if it is not already quited)
        /// </summary>
        /// <param name="process">the process to quit</param>
        public static void KillAndDisposeProcess(Process process)
        {
            // The process can still exit between the HasExited check and Kill.
            if(process!=null && !process.HasExited)
            {
                process.Kill();
            }
        }


        public static void KillProcessTree(Process rootProcess)
        {
            if(rootProcess != null)
            {
                // The tree is collected before anything is killed, so processes started after this
                // point are not included.
                var processTree = GetProcessTree(rootProcess);
                foreach(var process in processTree)
                {
                    // Reference comparison: element 0 of the tree is the root object itself, so it
                    // is skipped here and killed last.
                    if (process != rootProcess)
                    {
                        ProcessExtensions.KillAndDisposeProcess(process);
                    }
                }

                ProcessExtensions.KillAndDisposeProcess(rootProcess);
            }
        }



        /// <summary>
        /// Value identity of a process: two instances are equal only when both Id and Name match.
        /// </summary>
        public struct ProcessNameAndId
        {
            public int Id;
            public string Name;
            /// <summary>
            /// Example: Id 4242 and Name "notepad" give "notepad (4242)".
            /// </summary>
            public string DisplayText { get { return String.Format("{1} ({0})", Id, Name); } }

            /// <summary>
            /// Returns a string that represents the current object.
            /// </summary>
            /// <returns>
            /// A string that represents the current object.
            /// </returns>
            public override string ToString()
            {
                return DisplayText;
            }

            public static ProcessNameAndId Empty
            {
                get { return new ProcessNameAndId {Id = 0, Name = ""}; }
            }

            public bool Equals(ProcessNameAndId other)
            {
                return other.Id == Id && Equals(other.Name, Name);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                // Exact type check, so boxed values of any other type never compare equal.
                if (obj.GetType() != typeof (ProcessNameAndId)) return false;
                return Equals((ProcessNameAndId) obj);
            }

            public override int GetHashCode()
            {
                int result = Id;
                // With a null Name the hash is the bare Id. Otherwise the id is multiplied by 397
                // and then mixed with the name hash.
                if (Name != null) result = checked(result*397) ^ Name.GetHashCode();
                return result;
            }

            public static bool operator ==(ProcessNameAndId left, ProcessNameAndId right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(ProcessNameAndId left, ProcessNameAndId right)
            {
                return !left.Equals(right);
            }
        }
    }
}
