/*
 * Finds a running process that satisfies an IProcessSpecification, either with one scan of
 * Process.GetProcesses() or by rescanning every 10 ms until a deadline passes. Both lookups stop
 * at the first process whose Matches returns true. They log the outcome through NLog, raise
 * ProcessLocated with that process and return it, or return null when nothing matched. The timed
 * lookup also raises WaitingForUpcomingProcess once, before its first scan. Subscribers are kept
 * in two delegate fields that the event accessors update without locks, so handlers can be added
 * or removed from other threads while a search runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    
    /// <summary>
    /// implements the locating of a process using a <see cref="IProcessSpecification"/>
    /// </summary>
    public class ProcessLocator : IProcessLocator
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        #region implementation of IProcessLocator
        
        /// <summary>
        /// Find the process by the process specification provided
        /// </summary>
        /// <param name="processSpecification">a specification for the process to search</param>
        /// <returns>the found process or null</returns>
        public Process FindProcess(IProcessSpecification processSpecification)
        {
            //find the matchig process
            Process matchedProcess = null;
            // Only the first matching process the enumeration yields is taken.
            // processSpecification must not be null, because Matches is called on it for every
            // process.
            foreach (Process process in Process.GetProcesses())
            {
                if (processSpecification.Matches(process))
                {
                    matchedProcess = process;
                    break;
                }
            }

            //evaluate result
            if (matchedProcess != null)
            {
                log.Debug("found Process {0}:{1} by specification {2}",matchedProcess.ProcessName, matchedProcess.Id, processSpecification);
                // The handler is copied to a local first, so a concurrent unsubscribe between the
                // null check and the call can't leave a null delegate to invoke.
                var processLocatedHandler = this.ProcessLocatedEvent;
                if (processLocatedHandler != null)
                {
                    processLocatedHandler(this, new ProcessLocatedEventArgs(matchedProcess));
                }
            }
            else
            {
                log.Debug("no process found matching specification {0}", processSpecification);
            }

            // Null when no running process matched.
            return matchedProcess;
        }


        /// <summary>
        /// Finds the a process by the process specification, waiting for the process to be started.
        /// </summary>
        /// <param name="processSpecification">a specification for the process to search</param>
        /// <param name="waitForProcess">the maximum time to wait for the process</param>
        /// <returns>the found process or null</returns>
        public Process FindProcess(IProcessSpecification processSpecification, TimeSpan waitForProcess)
        {
            //find process, now loop if necessary until process is found or the timeout is reached
            Process matchedProcess = null;
            var processesBefore = new List<ProcessExtensions.ProcessNameAndId>();

            var waitingHandler = this.WaitingForUpcomingProcessEvent;
            if (waitingHandler != null)
            {
                // Raised before the first scan, so subscribers learn of the wait even when the
                // process is already running.
                waitingHandler(this, new WaitingForUpcomingProcessEventArgs(waitForProcess));
            }

            var now = DateTime.Now;
            // The deadline is in local clock time: a 2 second wait starting at time t keeps
            // scanning until DateTime.Now is past t + 2s.
            var waitingUntil = now.Add(waitForProcess);

            // A do-while loop, so even a zero or negative waitForProcess gets one full scan before
            // giving up.
            do
            {
                foreach (var process in Process.GetProcesses())
                {
                    if (!processesBefore.Contains(ProcessExtensions.GetProcessNameAndId(process)))
                    {
                        if (processSpecification.Matches(process))
                        {
                            matchedProcess = process;
                            // This break leaves only the foreach; the check below ends the outer
                            // loop.
                            break;
                        }
                    }
                }
                if (matchedProcess != null)
                {
                    break;
                }
                // The 10 ms pause between scans keeps the loop from spinning. With a 2 second wait
                // this allows at most about 200 scans, fewer because each scan itself takes time.
                Thread.Sleep(10);
            }
            while (DateTime.Compare(DateTime.Now, waitingUntil) <= 0);

            //evaluate result
            if (matchedProcess != null)
            {
                // Elapsed time is measured from the start of the wait, so it includes the time
                // spent scanning.
                log.Debug("found Process {0}:{1} by specification {2} after waiting {3}ms for it", matchedProcess.ProcessName, matchedProcess.Id, processSpecification, DateTime.Now.Subtract(now).TotalMilliseconds);
                var processLocatedHandler = this.ProcessLocatedEvent;
                if (processLocatedHandler != null)
                {
                    processLocatedHandler(this, new ProcessLocatedEventArgs(matchedProcess));
                }
            }
            else
            {
                log.Debug("no process found matching specification {0} while waiting {1}ms for it", processSpecification, waitForProcess.TotalMilliseconds);
            }
            return matchedProcess;
        }

        #endregion

        #region Events

        
        /// <summary>
        /// Backing delegate for WaitingForUpcomingProcess; it stays null while no handler is
        /// attached.
        /// </summary>
        private IProcessLocator.WaitingForUpcomingProcessEventHandler WaitingForUpcomingProcessEvent;
        
        
        /// <summary>
        /// Occurs when started to wait for an up-coming process
        /// </summary>
        public event IProcessLocator.WaitingForUpcomingProcessEventHandler WaitingForUpcomingProcess
        {
            add
            {
                IProcessLocator.WaitingForUpcomingProcessEventHandler handler = WaitingForUpcomingProcessEvent;
                IProcessLocator.WaitingForUpcomingProcessEventHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    IProcessLocator.WaitingForUpcomingProcessEventHandler handler2 = (IProcessLocator.WaitingForUpcomingProcessEventHandler)System.Delegate.Combine(currentHandler, value);
                    // Lock-free update: the new handler is combined with the delegate last read
                    // and stored only if the field still holds that same delegate. If another
                    // thread changed the field meanwhile, CompareExchange returns the newer value
                    // and the loop retries with it, so no concurrent subscription is lost.
                    handler = Interlocked.CompareExchange<IProcessLocator.WaitingForUpcomingProcessEventHandler>(ref WaitingForUpcomingProcessEvent, handler2, currentHandler);
                }
                while (handler != (object)currentHandler);
            }
            remove
            {
                IProcessLocator.WaitingForUpcomingProcessEventHandler handler = this.WaitingForUpcomingProcessEvent;
                IProcessLocator.WaitingForUpcomingProcessEventHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    // Delegate.Remove takes out the last occurrence of value and yields null once
                    // the list is empty. A handler that was never added leaves the field as it
                    // was.
                    IProcessLocator.WaitingForUpcomingProcessEventHandler handler2 = (IProcessLocator.WaitingForUpcomingProcessEventHandler)System.Delegate.Remove(currentHandler, value);
                    handler = Interlocked.CompareExchange<IProcessLocator.WaitingForUpcomingProcessEventHandler>(ref this.WaitingForUpcomingProcessEvent, handler2, currentHandler);
                }
                while (handler != (object)currentHandler);
            }
        }
        
        /// <summary>
        /// Backing delegate for ProcessLocated, read by both FindProcess overloads when a match is
        /// found.
        /// </summary>
        private IProcessLocator.ProcessLocatedEventHandler ProcessLocatedEvent;

        /// <summary>
        /// Occurs when a process locator has located a process
        /// </summary>
        public event IProcessLocator.ProcessLocatedEventHandler ProcessLocated
        {
            add
            {
                IProcessLocator.ProcessLocatedEventHandler handler = this.ProcessLocatedEvent;
                IProcessLocator.ProcessLocatedEventHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    IProcessLocator.ProcessLocatedEventHandler handler2 = (IProcessLocator.ProcessLocatedEventHandler)System.Delegate.Combine(currentHandler, value);
                    // Same compare-and-swap retry as in the WaitingForUpcomingProcess accessors.
                    handler = Interlocked.CompareExchange<IProcessLocator.ProcessLocatedEventHandler>(ref this.ProcessLocatedEvent, handler2, currentHandler);
                }
                while (handler != (object)currentHandler);
            }
            remove
            {
                IProcessLocator.ProcessLocatedEventHandler handler = this.ProcessLocatedEvent;
                IProcessLocator.ProcessLocatedEventHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    IProcessLocator.ProcessLocatedEventHandler handler2 = (IProcessLocator.ProcessLocatedEventHandler)System.Delegate.Remove(currentHandler, value);
                    // Same compare-and-swap retry as on add, here with Delegate.Remove.
                    handler = Interlocked.CompareExchange<IProcessLocator.ProcessLocatedEventHandler>(ref this.ProcessLocatedEvent, handler2, currentHandler);
                }
                while (handler != (object)currentHandler);
            }
        }
        #endregion


    }
}
