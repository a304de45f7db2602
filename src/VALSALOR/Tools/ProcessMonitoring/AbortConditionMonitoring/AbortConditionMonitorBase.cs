/*
 * Runs a background thread that polls a subclass-supplied condition, raises
 * AbortConditionMonitorTriggered whenever that condition changes, and latches
 * AbortConditionTriggered once the condition has stayed true longer than maximumTimespan.
 * StartMonitoringAsync resets the latched flag and the since-timestamp before creating the thread.
 * StopMonitoring sets a lockless stop flag, joins the thread, then raises a final false event. The
 * latched flag, running flag and since-timestamp are read by other threads, each through its own
 * ReaderWriterLock with a 10 ms timeout.
 */
namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
	using NLog;
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Threading;

	public abstract class AbortConditionMonitorBase : IAbortConditionMonitor
	{
		protected static readonly Logger log = LogManager.GetCurrentClassLogger();
		private readonly TimeSpan averagingTimespan;
		private readonly TimeSpan maximumTimespan;
		private Thread monitoringThread = null;

		public event IAbortConditionMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;

		public event IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;

		private ReaderWriterLock AbortConditionTriggeredLock = new ReaderWriterLock();
		private bool AbortConditionTriggered_lp = false;
		private bool stopMonitoringRequested_lp = false;
		private ReaderWriterLock isRunningLock = new ReaderWriterLock();
		private bool isRunning_lp = false;
		private ReaderWriterLock abortConditionTrueSinceLock = new ReaderWriterLock();
		/// <summary>
		/// DateTime.MinValue is the sentinel for "condition not currently true"; any other value is
		/// when the current true streak was first seen.
		/// </summary>
		private DateTime abortConditionTrueSince_lp = DateTime.MinValue;

		protected abstract string GetFriendlyName();

		protected abstract string GetParamsString();

		protected abstract string GetAbortReason();

		protected abstract bool GetCurrentMonitorAbortConditionState();

		/// <summary>
		/// maximumTimespan is how long the condition must stay true before latching;
		/// averagingTimespan is the pause between polls.
		/// </summary>
		protected AbortConditionMonitorBase(TimeSpan maximumTimespan, TimeSpan averagingTimespan)
		{
			this.maximumTimespan = maximumTimespan;
			this.averagingTimespan = averagingTimespan;
		}

		/// <summary>
		/// Allows one thread per instance; a second call while a thread exists only logs a warning.
		/// The resets must run before Start so the new thread begins from a cleared state.
		/// </summary>
		public void StartMonitoringAsync()
		{
			if ( monitoringThread == null )
			{
				log.Debug("starting monitoring thread now");
				AbortConditionTriggered_lp = false;
				ClearAbortConditionTrueSince();
				StopMonitoringRequested = false;
				monitoringThread = new Thread(StartMonitoring);
				monitoringThread.Start();
			}
			else
			{
				log.Warn("cannot start Monitoring, the thread exists");
			}
		}

		/// <summary>
		/// Join waits for the loop to notice the stop flag, within about one 10 ms sleep slice plus
		/// any condition check in progress. The latched flag is not cleared here, so AbortReason
		/// stays readable after stopping.
		/// </summary>
		public void StopMonitoring()
		{
			if ( monitoringThread != null )
			{
				log.Debug("stopping monitoring thread...");
				StopMonitoringRequested = true;
				monitoringThread.Join();
				monitoringThread = null;
				AbortConditionMonitorTriggered?.Invoke(this, new AbortConditionMonitorTriggeredEventArgs(false, GetFriendlyName(), GetParamsString()));
				log.Info("monitoring thread stopped!");
			}
			else
			{
				log.Warn("cannot stop monitoring, no thread exists");
			}
		}

		public string AbortReason
		{
			get {
				if (AbortConditionTriggered) {
					return GetAbortReason();
				} else {
					return "none";
				}
			}
		} 

		public List<string> GetMonitorConditionsInfo()
		{
			List<string> retLines = new List<string>();

			// Produces e.g. " - Cpu...............: params  max. 30 Seconds", with the name padded
			// or cut to 18 characters.
			retLines.Add(string.Format(" - {0}: {1}  max. {2} Seconds", StringFixLen(GetFriendlyName(), 18, '.'), GetParamsString(), maximumTimespan.TotalSeconds));

			return retLines;
		}

		/// <summary>
		/// Appends length fill characters, then truncates to exactly length: ("Cpu", 6, '.') gives
		/// "Cpu...", and longer strings are cut.
		/// </summary>
		string StringFixLen(string str, int length, char fillChar)
		{
			System.Text.StringBuilder strBld = new System.Text.StringBuilder(str);
			for ( int i = 1 ; i <= length ; i++ )
			{
				strBld.Append(fillChar);
			}

			strBld.Length = length;

			return strBld.ToString();
		}

		public bool AbortConditionTriggered
		{
			get {
				// ReaderWriterLock throws ApplicationException if the lock is not obtained within
				// 10 ms.
				AbortConditionTriggeredLock.AcquireReaderLock(10);
				bool retVal = AbortConditionTriggered_lp;
				AbortConditionTriggeredLock.ReleaseReaderLock();
				return retVal;
			}
		}
		void SetAbortConditionTriggered()
		{
			AbortConditionTriggeredLock.AcquireWriterLock(10);
			AbortConditionTriggered_lp = true;
			AbortConditionTriggeredLock.ReleaseWriterLock();
		}

		private void StartMonitoring()
		{
			SetIsRunning(true);
			bool lastStateTriggered = false;
			ProcessMonitoringStarted?.Invoke(this, new ProcessMonitoringStartedEventArgs());
			// The thread name is set after the started event has already been raised.
			Thread.CurrentThread.Name = GetFriendlyName();

			do {
				bool abortCondTriggered = GetCurrentMonitorAbortConditionState();

				// Events fire only on transitions, so a condition true across many polls raises
				// one event; lastStateTriggered starts false, so an initial false reading raises
				// nothing.
				if ( abortCondTriggered != lastStateTriggered ) {
					//the state changed since the last time, inform the subscriber
					if ( abortCondTriggered ) {
						// raise the event once
						AbortConditionMonitorTriggered?.Invoke(this, new AbortConditionMonitorTriggeredEventArgs(true, GetFriendlyName(), GetParamsString()));

					} else {
						// raise the event once
						AbortConditionMonitorTriggered?.Invoke(this, new AbortConditionMonitorTriggeredEventArgs(false, GetFriendlyName(), GetParamsString()));
					}
					lastStateTriggered = abortCondTriggered;
				}

				if ( abortCondTriggered ) {
					// condition is now true, care about timespan
					if ( !AbortConditionTrueSinceIsSet() ) {
						log.Trace("SetAbortConditionTrueSince");
						SetAbortConditionTrueSince(DateTime.Now);
					}

					// Example with maximumTimespan 30 s and averagingTimespan 5 s: true from t=0,
					// t=30 is not over 30, t=35 latches, and the latch stays set even if the
					// condition later turns false.
					if ( GetAbortConditionTrueTimespan() > maximumTimespan ) {
						log.Trace("SetAbortConditionTriggered");
						SetAbortConditionTriggered();
					}
				} else {
					// condition is false, reset AbortConditionTrueSince
					if ( GetAbortConditionTrueTimespan() != TimeSpan.MinValue ) {
						log.Trace("clearing AbortConditionTrueSince");
						// GetAbortConditionTrueTimespan returns TimeSpan.MinValue only when no
						// timestamp is set, so clearing runs once per ended streak.
						ClearAbortConditionTrueSince();
					}
				}

				// sleep for amount of time, frequently checking for a stop request
				DateTime startTime = DateTime.Now;
				DateTime endTime = startTime.Add(averagingTimespan);
				do {
					// Sleeping in 10 ms slices lets a stop request end the wait early instead of
					// after the full averagingTimespan.
					Thread.Sleep(10);
				} while ( !StopMonitoringRequested && (DateTime.Compare(DateTime.Now, endTime) <= 0) );
			} while ( !StopMonitoringRequested );
			SetIsRunning(false);
		}

		/// <summary>
		/// Written by the stopping thread and read by the monitoring thread; the barriers stand in
		/// for a lock.
		/// </summary>
		private bool StopMonitoringRequested {
			get {
				bool retVal = stopMonitoringRequested_lp;
				System.Threading.Thread.MemoryBarrier(); //ensure memory sync since we access the variable lockless
				return retVal;
			}
			set {
				System.Threading.Thread.MemoryBarrier(); //ensure memory sync since we access the variable lockless
				stopMonitoringRequested_lp = value;
			}
		}

		public bool IsRunning
		{
			get {
				isRunningLock.AcquireReaderLock(10);
				bool retVal = isRunning_lp;
				isRunningLock.ReleaseReaderLock();
				return retVal;
			}
		}
		void SetIsRunning(bool isRunning)
		{
			log.Trace("SetIsRunning to {0}", isRunning);
			isRunningLock.AcquireWriterLock(10);
			isRunning_lp = isRunning;
			isRunningLock.ReleaseWriterLock();
		}



		bool AbortConditionTrueSinceIsSet()
		{
			return (DateTime.Compare(GetAbortConditionTrueSince(), DateTime.MinValue) != 0);
		}

		DateTime GetAbortConditionTrueSince()
		{
			abortConditionTrueSinceLock.AcquireReaderLock(10);
			DateTime retVal = abortConditionTrueSince_lp;
			abortConditionTrueSinceLock.ReleaseReaderLock();
			return retVal;
		}

		/// <summary>
		/// Writes only when clearing or when no timestamp is set, so a streak's start time is never
		/// moved later.
		/// </summary>
		void SetAbortConditionTrueSince(DateTime timestamp)
		{
			if ((DateTime.Compare(timestamp, DateTime.MinValue) == 0) || (DateTime.Compare(GetAbortConditionTrueSince(), DateTime.MinValue) == 0))
			{
				abortConditionTrueSinceLock.AcquireWriterLock(10);
				abortConditionTrueSince_lp = timestamp;
				abortConditionTrueSinceLock.ReleaseWriterLock();
			}
		}

		void ClearAbortConditionTrueSince()
		{
			SetAbortConditionTrueSince(DateTime.MinValue);
		}

		/// <summary>
		/// Example: since 12:00:00, now 12:00:07, result 7 s; returns TimeSpan.MinValue when not
		/// set.
		/// </summary>
		protected TimeSpan GetAbortConditionTrueTimespan()
		{
			DateTime startTime = GetAbortConditionTrueSince();
			DateTime endTime;
			TimeSpan retTimeSpan;

			if ((DateTime.Compare(startTime, DateTime.MinValue) != 0))
			{
				endTime = DateTime.Now;
				retTimeSpan = endTime.Subtract(startTime);
			}
			else
			{
				retTimeSpan = TimeSpan.MinValue;
			}
			return retTimeSpan;
		}

		public virtual void Dispose()
		{
			StopMonitoring();
		}
	}
}
