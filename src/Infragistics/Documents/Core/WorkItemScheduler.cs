using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Runs work items. Queued items run in order on the calling thread until the queue is empty;
	/// an item that completes queues the item chained after it.
	/// </summary>
	internal class WorkItemScheduler
	{
		private readonly Queue<WorkItem> _queue = new Queue<WorkItem>();

		private WorkItemScheduler()
		{
		}

		public static WorkItemScheduler Synchronous()
		{
			return new WorkItemScheduler();
		}

		/// <summary>
		/// Queues the item; an item of a chain that has not started yet (an action's inner work, returned before it
		/// ran) runs with its chain, from the chain's first item.
		/// </summary>
		public void QueueWorkItem(WorkItem workItem)
		{
			WorkItem root = workItem.RootItem;
			_queue.Enqueue(root.IsComplete ? workItem : root);
		}

		/// <summary>
		/// Runs the chain that <paramref name="workItem"/> belongs to, from its root, until nothing
		/// is left to run. A fault at the end of the chain is thrown to the caller.
		/// </summary>
		public void Execute(WorkItem workItem)
		{
			if (workItem == null)
				return;

			this.QueueWorkItem(workItem.RootItem);

			while (_queue.Count != 0)
				_queue.Dequeue().Execute(this);
		}
	}
}
