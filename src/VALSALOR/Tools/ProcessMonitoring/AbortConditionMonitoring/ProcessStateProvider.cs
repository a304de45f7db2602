/*
 * Supplies state readings for one operating-system process and its threads to the abort condition
 * monitors. ProcessStateProvider needs Initialize before Run. Run starts a background thread that
 * samples working set and private memory every 100 ms into ring buffers, and the averaging getters
 * read those buffers. CPU usage is computed from the change in processor time between successive
 * calls. ProcessThreadStateProvider does the same CPU calculation for a single thread and uses the
 * parent provider's thread list to tell whether that thread still exists. Dispose aborts the
 * sampling thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
// ReSharper disable ConvertToConstant.Local
namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    public class ProcessStateProvider : IProcessStateProvider
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        ///    The process that will be monitored
        /// </summary>
        private Process process;

        private int processUsesNCores; //running on how many cpu cores

        /// <summary>
        ///     The background thread that collect memory statistics every 0.1 seconds for 60 seconds
        /// </summary>
        private Thread memoryAveragingThread;
        
        /// <summary>
        /// memoey consumption will be collected during this period 
        /// </summary>
        private const int memoryMeasureSeconds = 60;
        /// <summary>
        /// one per 100ms => 10 per second
        /// </summary>
        private const int memoryMeasureCountPerSecond = 10;
        /// <summary>
        /// one measure per 100ms for 60 seconds = 600 measures needed
        /// </summary>
        private const int memoryMeasureCount = 
            memoryMeasureCountPerSecond * memoryMeasureSeconds; //one measure per 100ms for 60 seconds = 600 measures needed
        /// <summary>
        ///     Pointer to next entry in the <see cref="totalMemoryMeasures" /> and <see cref="privateMemoryMeasures" /> arrays
        /// </summary>
        private int memoryMeasuresPointer;

        /// <summary>
        ///     stores the working set (in MB) of the monitored <see cref="process" />
        /// </summary>
        private double[] totalMemoryMeasures;

        /// <summary>
        ///     stores the private memory size (in MB) of the monitored <see cref="process" />
        /// </summary>
        private double[] privateMemoryMeasures;

        /// <summary>
        /// initializes state holder for monitored process
        /// </summary>
        public ProcessStateProvider()
        {
            memoryMeasuresPointer = 0;
            // Each buffer holds two copies of the 600-sample ring (1201 entries), so any run of up
            // to 600 samples starting at the pointer lies in one contiguous slice; index 1200 is
            // never written or read.
            totalMemoryMeasures = new double[memoryMeasureCount*2+1];
            privateMemoryMeasures = new double[memoryMeasureCount*2+1];
        }


        /// <summary>
        /// Caps the core count at the machine's logical processor count; for example, 16 requested
        /// on an 8-processor machine stores 8. GetCpuUsagePercent divides the process CPU time by
        /// this count.
        /// </summary>
        public void Initialize(Process process, int processUsesNCores)
        {
            this.process = process;

            if (processUsesNCores > Environment.ProcessorCount)
                this.processUsesNCores = Environment.ProcessorCount;
            else
                this.processUsesNCores = processUsesNCores;
        }


        public void Run()
        {
            // Starts the sampling thread only once; later calls do nothing while a thread
            // reference exists, and Dispose clears that reference.
            if (memoryAveragingThread == null)
            {
                memoryAveragingThread = new Thread(MemoryAveraging);
                memoryAveragingThread.Start();
            }
        }

        /// <summary>
        ///     Background measurement of average memory of the monitored process
        /// </summary>
        private void MemoryAveraging()
        {
            //preset memory array
            totalMemoryMeasures[0] = process.WorkingSet64/1048576.0;
            // Dividing by 1048576 (1024 × 1024) converts bytes to MB, the unit of every buffer
            // entry.
            privateMemoryMeasures[0] = process.PrivateMemorySize64/1048576.0;

            // Fills every slot with the first reading, so averages taken before the ring has
            // filled use that reading instead of zeros.
            for (var i = 1; i <= memoryMeasureCount*2 -1; i++ )
            {
                totalMemoryMeasures[i] = totalMemoryMeasures[0];
                privateMemoryMeasures[i] = privateMemoryMeasures[0];
            }
            
            // Dispose aborts this thread; the resulting ThreadAbortException is caught and ends
            // the method quietly. Otherwise the loop ends once the process has exited.
            try
            {
                do
                {
                    // Refresh is needed because Process caches its property values; without it
                    // every sample would repeat the same figures.
                    this.process.Refresh();
                    
                    totalMemoryMeasures[memoryMeasuresPointer] = this.process.WorkingSet64/1048576.0;
                    // Each sample is written at the pointer and mirrored 600 slots higher, so
                    // readers can take a slice starting at the pointer without wrapping.
                    totalMemoryMeasures[memoryMeasuresPointer + memoryMeasureCount] = totalMemoryMeasures[memoryMeasuresPointer];
                    privateMemoryMeasures[memoryMeasuresPointer] = this.process.PrivateMemorySize64/1048576.0;
                    privateMemoryMeasures[memoryMeasuresPointer + memoryMeasureCount] = privateMemoryMeasures[memoryMeasuresPointer];

                    Thread.Sleep(TimeSpan.FromSeconds(1.0/memoryMeasureCountPerSecond));
                    {
                        // The pointer moves downward and wraps from 0 to 599, so index pointer+1
                        // holds the newest sample and older samples follow at higher indices.
                        memoryMeasuresPointer--;
                        if (memoryMeasuresPointer < 0)
                            memoryMeasuresPointer = memoryMeasureCount - 1;
                    }
                } while (!this.process.HasExited);
            }
            catch (ThreadAbortException ex)
            {
                //nothing to do!
                return;
            }
            catch (Exception ex)
            {
                // Any other failure, such as the process becoming inaccessible, is logged as a
                // warning and ends sampling; the buffers keep their last values.
                const string message = @"Error collection memory statistics: {0}";
                log.WarnException(string.Format(message,ex.Message),ex);
            }
        }

        public double GetTotalMemoryUsageMb(TimeSpan averageTimespan)
        {
            // Converts the timespan to a sample count at 10 per second and caps it at the ring
            // size: 5 s gives 50 samples, and 90 s gives 600. A timespan that rounds to 0 samples
            // leaves the sum at 0 and returns 0/0, which is NaN for doubles.
            var averageMeasureCount = (int) Math.Round(averageTimespan.TotalSeconds*memoryMeasureCountPerSecond);
            if (averageMeasureCount > memoryMeasureCount)
                averageMeasureCount = memoryMeasureCount;

            var sumValues = 0.0;
            // Sums a contiguous slice starting at the pointer; thanks to the mirrored copy the
            // highest index read is pointer+count-1, at most 1198, inside the array.
            for (var i = memoryMeasuresPointer; i <= memoryMeasuresPointer + averageMeasureCount - 1; i++)
            {
                sumValues = sumValues + totalMemoryMeasures[i];
            }

            return sumValues/averageMeasureCount;
        }

        public double GetPrivateMemoryUsageMb(TimeSpan averageTimespan)
        {
            // Same calculation as GetTotalMemoryUsageMb, reading the private memory buffer
            // instead.
            var averageMeasureCount = (int)Math.Round(averageTimespan.TotalSeconds * memoryMeasureCountPerSecond);
            if (averageMeasureCount > memoryMeasureCount)
                averageMeasureCount = memoryMeasureCount;

            var sumValues = 0.0;
            for (var i = memoryMeasuresPointer; i <= memoryMeasuresPointer + averageMeasureCount - 1; i++)
            {
                sumValues = sumValues + privateMemoryMeasures[i];
            }

            return sumValues / averageMeasureCount;
        }
        
        public bool HasExited
        {
            get { return process.HasExited; }
        }
        public bool GuiIsResponding
        {
            get { return process.Responding; }
        }
		
		/// <summary>
		/// Baseline for GetCpuUsagePercent; TimeSpan.MinValue marks that no reading has been taken
		/// yet.
		/// </summary>
		private DateTime lastProcessCheckTimestamp = DateTime.MinValue;
		private TimeSpan lastProcessCheckProcessorTime = TimeSpan.MinValue;

        public double GetCpuUsagePercent()
        {
            // Returns -1 when the process has exited, on the first call (which only records a
            // baseline), and when reading the processor time fails.
            var cpuUsagePercent = -1.0;
            if (this.process.HasExited)
            {
                return cpuUsagePercent;
            }

            if (lastProcessCheckProcessorTime != TimeSpan.MinValue)
            {
                try
                {
                    var currentTimestamp = DateTime.Now;
                    var timeDiff = currentTimestamp.Subtract(lastProcessCheckTimestamp);
                    var cpuUsageDiff = process.TotalProcessorTime.Subtract(lastProcessCheckProcessorTime);
                    // Dividing by the core count turns total CPU time into a share of the cores
                    // the process may use; for example, 2000 ms of CPU over 1000 ms of wall time
                    // with 4 cores gives 500 ms, so 50%.
                    var avgCpuUsageDiff = TimeSpan.FromMilliseconds(cpuUsageDiff.TotalMilliseconds/this.processUsesNCores);

                    cpuUsagePercent = 100.0/timeDiff.TotalMilliseconds*avgCpuUsageDiff.TotalMilliseconds;
                }
                catch (Exception ex)
                {
                    
                    const string message = @"Error collection CPU statistics: {0}";
                    log.WarnException(string.Format(message, ex.Message), ex);
                }
            }

            // The baseline is updated on every call, so each result covers the interval since the
            // previous call, whatever the caller's polling rate.
            try
            {
                lastProcessCheckTimestamp = DateTime.Now;
                lastProcessCheckProcessorTime = process.TotalProcessorTime;
            }
            catch (Exception ex)
            {

                const string message = @"Error collection CPU statistics: {0}";
                log.WarnException(string.Format(message, ex.Message), ex);
            }

            return cpuUsagePercent;
        }


        public IEnumerable<ProcessThread> GetProcessThreads()
        {
            IList<ProcessThread> threads = new List<ProcessThread>(process.Threads.Count);

            foreach (ProcessThread thread in process.Threads)
            {
                threads.Add(thread);
            }

            return threads;
        }

        public void Dispose()
        {
            if (memoryAveragingThread != null)
            {
                // Aborting raises ThreadAbortException in the sampling thread, which
                // MemoryAveraging catches; clearing the reference lets Run start a new thread
                // afterwards.
                memoryAveragingThread.Abort();
                memoryAveragingThread = null;
            }
        }
    }

    /// <summary>
    /// Per-thread counterpart of GetCpuUsagePercent that measures one ProcessThread. Initialize
    /// must supply the thread and the provider of the process that owns it before any member is
    /// used.
    /// </summary>
    public class ProcessThreadStateProvider : IProcessThreadStateProvider
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        private IProcessStateProvider process;
        private ProcessThread processThread;
        private DateTime lastProcessCheckTimestamp = DateTime.MinValue;
        private TimeSpan lastProcessCheckProcessorTime = TimeSpan.MinValue;

        public ProcessThreadStateProvider()
        {

        }

        public void Initialize(ProcessThread processThread, IProcessStateProvider process)
        {
            this.processThread = processThread;
            this.process = process;
        }

        public int ThreadId
        {
            get { return processThread.Id; }
        }

        public double GetCpuCoreUsagePercent()
        {
            var cpuUsagePercent = -1.0;
            try
            {
                if (lastProcessCheckProcessorTime != TimeSpan.MinValue)
                {
                    var currentTimestamp = DateTime.Now;
                    var timeDiff = currentTimestamp.Subtract(lastProcessCheckTimestamp);
                    var cpuUsageDiff = processThread.TotalProcessorTime.Subtract(lastProcessCheckProcessorTime);

                    // Not divided by a core count, because one thread runs on at most one core at
                    // a time, so 100% means one full core; for example, 250 ms of thread CPU over
                    // 500 ms gives 50%.
                    cpuUsagePercent = 100.0 / timeDiff.TotalMilliseconds * cpuUsageDiff.TotalMilliseconds;
                }

                // The baseline is updated on each call, so the first call returns -1.
                lastProcessCheckTimestamp = DateTime.Now;
                lastProcessCheckProcessorTime = processThread.TotalProcessorTime;
            }
            catch (Exception e)
            {
                // A failure, for example when the thread has ended, is logged together with the
                // ids of the process's current threads, and -1 is returned.
                log.Warn("cannot get cpuCoreUsagePercent of the monitored thread #{0} with threadState {1}!",
                    processThread.Id, processThread.ThreadState);
                foreach (var thread in process.GetProcessThreads())
                {
                    log.Info("current ProcessThread: #{0}",thread.Id);
                }
                cpuUsagePercent = -1.0;
            }

            return cpuUsagePercent;
        }

        /// <summary>
        /// property retrieves if the parent process has exited 
        /// or if the monitored thread is running within the process? 
        /// </summary>
        /// <value></value>
        public bool HasExited
        {
            get
            {
                // Checks in order whether the process has exited, whether the thread id no longer
                // appears among the process's threads, and whether the thread reports Terminated;
                // any one of these means the thread is gone.
                if (process.HasExited)
                {
                    //the thread can't exist any more as the process has exited
                    return true;
                }

                //if the thread is no longer part of the process it has been terminated
                if (!ThreadIsAttachedToProcess())
                {
                    return true;
                }

                return processThread.ThreadState == System.Diagnostics.ThreadState.Terminated;
            }
        }

        private bool ThreadIsAttachedToProcess()
        {
            // Matches by thread id against the list returned by the process provider.
            foreach (var thread in process.GetProcessThreads())
            {
                if (thread.Id == processThread.Id)
                    return true;
            }

            return false;
        }
    }
}
