/*
 * Contracts for finding a running process: a factory turns configured settings into an
 * IProcessSpecification whose Matches tests one Process, and a locator searches with such a
 * specification. One FindProcess overload takes no wait time and the other takes a timespan to
 * wait, with events for waiting on an upcoming process and for a located process.
 */
using System;
using System.Diagnostics;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    public interface IProcessLocator
    {
        Process FindProcess(IProcessSpecification processSpecification);

        Process FindProcess(IProcessSpecification processSpecification, TimeSpan waitForProcess);

        event WaitingForUpcomingProcessEventHandler WaitingForUpcomingProcess;
        event ProcessLocatedEventHandler ProcessLocated;


        public delegate void ProcessLocatedEventHandler(object sender, ProcessLocatedEventArgs e);

        public delegate void WaitingForUpcomingProcessEventHandler(object sender, WaitingForUpcomingProcessEventArgs e);
    }


    public interface IProcessSpecification
    {
        bool Matches(Process process);
    }


    public interface IProcessSpecificationFactory
    {
        IProcessSpecification GetProcessSpecification(Configuration.ProcessSpecification processSpecificationConfiguration);
    }
}
