using System;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Chains work items. A null item stands for work that is already done, so the continuation
	/// runs at once; otherwise the continuation is linked after the item and runs when it completes.
	/// </summary>
	internal static class WorkItemExtensions
	{
		private static bool IsDone(WorkItem workItem)
		{
			if (workItem == null)
				return true;

			if (workItem.IsComplete)
			{
				workItem.RethrowIfExceptional();
				return true;
			}

			return false;
		}

		public static WorkItem Then(this WorkItem workItem, Action action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			if (IsDone(workItem))
			{
				action();
				return null;
			}

			return new WorkItem.WorkItemSync(action, type, workItem);
		}

		public static WorkItem Then(this WorkItem workItem, Func<WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			if (IsDone(workItem))
				return asyncAction();

			return new WorkItem.WorkItemAsync(asyncAction, type, workItem);
		}

		public static WorkItem<TResult> Then<TResult>(this WorkItem workItem, Func<TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			if (IsDone(workItem))
				return WorkItem.FromResultCompleted(action());

			return new WorkItem.WorkItemSync<TResult>(action, type, workItem);
		}

		public static WorkItem<TResult> Then<TResult>(this WorkItem workItem, Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			if (IsDone(workItem))
				return asyncAction();

			return new WorkItem.WorkItemAsync<TResult>(asyncAction, type, workItem);
		}

		public static WorkItem Then<T>(this WorkItem<T> workItem, Action<WorkItem<T>> action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return Then(workItem, () => action(workItem), type);
		}

		public static WorkItem Then<T>(this WorkItem<T> workItem, Func<WorkItem<T>, WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return Then(workItem, () => asyncAction(workItem), type);
		}

		public static WorkItem<TResult> Then<T, TResult>(this WorkItem<T> workItem, Func<WorkItem<T>, WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return Then(workItem, () => asyncAction(workItem), type);
		}

		public static WorkItem<TResult> Then<T, TResult>(this WorkItem<T> workItem, Func<WorkItem<T>, TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return Then(workItem, () => action(workItem), type);
		}

		/// <summary>
		/// The result of a typed item; an item that has not run yet is run first on a synchronous
		/// scheduler, and a fault is thrown. A null item (work done with no result) gives the default.
		/// </summary>
		public static T GetResult<T>(this WorkItem<T> workItem)
		{
			if (workItem == null)
				return default(T);

			if (workItem.IsComplete == false)
				WorkItemScheduler.Synchronous().Execute(workItem);

			workItem.RethrowIfExceptional();
			return workItem.ResultInternal;
		}
	}
}
