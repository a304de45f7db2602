/*
 * Combines several abort-condition monitors into one that presents the same interface, passing
 * calls on to every member and merging their states. Add subscribes the group to each member's
 * started and triggered events. Dispose removes those subscriptions and then disposes each member,
 * so members given to Add are owned by the group. Running and triggered states are true if any
 * member reports them, so an empty group reports neither.
 */
using System.Collections.Generic;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
	using ProcessMonitoring;
	using System.Threading;

	public class AbortConditionMonitorGroup : IAbortConditionMonitor
	{
		private List<IAbortConditionMonitor> abortConditionMonitors;

		public AbortConditionMonitorGroup()
		{
			this.abortConditionMonitors = new List<IAbortConditionMonitor>();
		}

		public void Add(IAbortConditionMonitor abortConditionMonitor)
		{
			abortConditionMonitor.ProcessMonitoringStarted += this.AbortConditionMonitorProcessMonitoringStarted;
			abortConditionMonitor.AbortConditionMonitorTriggered += this.AbortConditionMonitorTriggeredForward;
			this.abortConditionMonitors.Add(abortConditionMonitor);
		}

		/// <summary>
		/// Starts every member in insertion order, pauses 20 ms, then raises the group's own
		/// started event. That event is raised whether or not the members report IsRunning.
		/// </summary>
		public void StartMonitoringAsync()
		{
			foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
			{
				m.StartMonitoringAsync();
			}
			Thread.Sleep(20);
			IAbortConditionMonitor.ProcessMonitoringStartedEventHandler pmsEvent = this.ProcessMonitoringStarted;
			if (pmsEvent != null)
				pmsEvent(this, new ProcessMonitoringStartedEventArgs());
		}

		private void AbortConditionMonitorProcessMonitoringStarted(object sender, ProcessMonitoringStartedEventArgs e)
		{
			// check if all abort condition monitors are running
			foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
			{
				if (!m.IsRunning)
				{
					// found one which is not running, so thsi group can't be running
					// return and wait for next monitorStarted event of another monitor
					return;
				}
			}
		}

		public void StopMonitoring()
		{
			foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
			{
				m.StopMonitoring();
			}
		}

		public bool IsRunning
		{
			get
			{
				foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
				{
					// if one monitor is still running, so this instance is still running
					if (m.IsRunning)
						return true;
				}
				return false;
			}
		}

		public bool AbortConditionTriggered
		{
			get
			{
				foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
				{
					if (m.AbortConditionTriggered)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the reason of the first triggered member in the order the members were added, or
		/// "none" when no member has triggered.
		/// </summary>
		public string AbortReason
		{
			get
			{
				foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
				{
					if (m.AbortConditionTriggered)
						return m.AbortReason;
				}
				return "none";
			}
		}

		/// <summary>
		/// Concatenates each member's list into a new list in insertion order; an empty group
		/// yields an empty list.
		/// </summary>
		public List<string> GetMonitorConditionsInfo()
		{
			List<string> conditionsInfo = new List<string>();
			foreach (IAbortConditionMonitor abortConditionMonitor in this.abortConditionMonitors)
			{
				conditionsInfo.AddRange(abortConditionMonitor.GetMonitorConditionsInfo());
			}
			return conditionsInfo;
		}

		public event IAbortConditionMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;

		public event IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;

		/// <summary>
		/// Re-raises a member's trigger with the group as sender but keeps the member's original
		/// event arguments. The delegate is copied to a local first, so an unsubscribe between the
		/// null check and the call cannot leave it null.
		/// </summary>
		private void AbortConditionMonitorTriggeredForward(object sender, AbortConditionMonitorTriggeredEventArgs e)
		{
			IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler ac = this.AbortConditionMonitorTriggered;
			if (ac != null)
				ac(this, e);
		}

		public void Dispose()
		{
			foreach (IAbortConditionMonitor m in this.abortConditionMonitors)
			{
				m.ProcessMonitoringStarted -= this.AbortConditionMonitorProcessMonitoringStarted;
				m.AbortConditionMonitorTriggered -= this.AbortConditionMonitorTriggeredForward;
				m.Dispose();
			}
		}
	}
}
