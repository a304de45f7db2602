/*
 * Runs work as a chain of linked items driven by a scheduler. Each item has at most one next item;
 * when one completes, RunNextWorkItem hands its exception state to the next item and either queues
 * it or, if the next item waits on an external event, executes it directly. A faulted item built
 * with onlyRunOnNotFaulted skips its step and offers the exception to TryHandleException, where
 * catch items may clear it. Async items start an inner chain whose last item links back to them,
 * so they complete only after it. If the last item of a chain finishes with an exception, that
 * exception is rethrown.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Documents.Core
{
	internal abstract class WorkItem
	{
		/// <summary>
		/// Holds a caught exception and, when the runtime provides ExceptionDispatchInfo, a
		/// captured dispatch info typed as object and reached only through the reflected delegates
		/// below.
		/// </summary>
		protected class ExceptionInfo
		{
			private readonly Exception _exception;
			private readonly object _exceptionDispatchInfo;

			static readonly Func<Exception, object> TryCaptureExceptionDispatchInfo = CreateTryCaptureExceptionDispatchInfoFunc();
			/// <summary>
			/// Finds ExceptionDispatchInfo.Capture by reflection and emits a dynamic method that
			/// calls it and returns the result as object; returns null if the type is absent or any
			/// step throws.
			/// </summary>
			private static Func<Exception, object> CreateTryCaptureExceptionDispatchInfoFunc()
			{
				try
				{
					var exceptionDispatchInfoType = typeof(object).Assembly.GetType("System.Runtime.ExceptionServices.ExceptionDispatchInfo");
					if (exceptionDispatchInfoType == null)
						return null;

					MethodInfo capture = exceptionDispatchInfoType.GetMethod("Capture", BindingFlags.Public | BindingFlags.Static);

					DynamicMethod method = new DynamicMethod("TryCaptureExceptionDispatchInfo", exceptionDispatchInfoType, new Type[] { typeof(Exception) });
					ILGenerator il = method.GetILGenerator();

					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Call, capture);
					il.Emit(OpCodes.Ret);

					return (Func<Exception, object>)method.CreateDelegate(typeof(Func<Exception, object>));
				}
				catch
				{
					return null;
				}
			}

			static readonly Action<object> TryThrowExceptionDispatchInfo = CreateTryThrowExceptionDispatchInfoAction();
			/// <summary>
			/// Emits a dynamic method that returns at once for a null argument and otherwise casts
			/// it to ExceptionDispatchInfo and calls Throw, which rethrows the stored exception
			/// with its original stack trace; returns null if building fails.
			/// </summary>
			private static Action<object> CreateTryThrowExceptionDispatchInfoAction()
			{
				try
				{
					var exceptionDispatchInfoType = Utilities.GetAssemblyFromType(typeof(object)).GetType("System.Runtime.ExceptionServices.ExceptionDispatchInfo");
					if (exceptionDispatchInfoType == null)
						return null;

					MethodInfo throw_ = exceptionDispatchInfoType.GetMethod("Throw", BindingFlags.Public | BindingFlags.Instance);

					DynamicMethod method = new DynamicMethod("TryThrowExceptionDispatchInfo", null, new Type[] { typeof(object) });
					ILGenerator il = method.GetILGenerator();
					Label skip = il.DefineLabel();

					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Brfalse_S, skip);
					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Castclass, exceptionDispatchInfoType);
					il.Emit(OpCodes.Callvirt, throw_);
					il.MarkLabel(skip);
					il.Emit(OpCodes.Ret);

					return (Action<object>)method.CreateDelegate(typeof(Action<object>));
				}
				catch
				{
					return null;
				}
			}

			public ExceptionInfo(Exception e)
			{
				this._exception = e;
				_exceptionDispatchInfo = TryCaptureExceptionDispatchInfo(e);
			}

			public Exception Exception
			{
				get { return _exception; }
			}

			/// <summary>
			/// When dispatch info was captured, the delegate call throws and the next line is not
			/// reached; with null info it returns, and the exception is thrown directly with a new
			/// stack trace.
			/// </summary>
			public void Rethrow()
			{
				TryThrowExceptionDispatchInfo(_exceptionDispatchInfo);
				throw _exception;
			}
		}

		internal class WorkItemSync : WorkItem
		{
			private readonly Action _action;

			public WorkItemSync(Action action, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				this._action = action;
			}

			/// <summary>
			/// Runs the action inline and completes at once; anything it throws is caught by
			/// Execute and stored on this item.
			/// </summary>
			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				this._action();
				return true;
			}
		}

		internal class WorkItemSync<TResult> : WorkItem<TResult>
		{
			private readonly Func<TResult> _action;

			public WorkItemSync(Func<TResult> action, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				this._action = action;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				this.ResultInternal = this._action();
				return true;
			}
		}

		internal class WorkItemAsync : WorkItem
		{
			private bool _preformedAction;
			private readonly Func<WorkItem> _asyncAction;

			public WorkItemAsync(Func<WorkItem> asyncAction, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				this._asyncAction = asyncAction;
			}

			/// <summary>
			/// The first run starts the inner chain and returns false, leaving this item
			/// incomplete. When the inner chain finishes it runs this item again; the flag is
			/// already set, so it completes and inherits any inner exception. A null inner item
			/// completes at once.
			/// </summary>
			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				if (this._preformedAction == false)
				{
					this._preformedAction = true;
					return this.ExecuteCoreAsyncHelper(this._asyncAction(), scheduler);
				}

				return true;
			}
		}

		internal class WorkItemAsync<TResult> : WorkItem<TResult>
		{
			private bool _preformedAction;
			private readonly Func<WorkItem<TResult>> _asyncAction;

			public WorkItemAsync(Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				this._asyncAction = asyncAction;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				if (this._preformedAction == false)
				{
					this._preformedAction = true;
					var result = this._asyncAction();
					this.PendingResultWorkItem = result;
					return this.ExecuteCoreAsyncHelper(result, scheduler);
				}

				return true;
			}

			/// <summary>
			/// Copies the inner item's result before the base call unlinks it and takes its
			/// exception; on a fault the result keeps its default. Before the action has run the
			/// pending item is null, so completion of the predecessor copies nothing.
			/// </summary>
			protected override void OnPreviousWorkCompleted(WorkItem previous)
			{
				if (this.PendingResultWorkItem != null)
				{
					if (this.PendingResultWorkItem.Exception == null)
					{
						this.ResultInternal = this.PendingResultWorkItem.GetResult();
					}

					this.PendingResultWorkItem = null;
				}

				base.OnPreviousWorkCompleted(previous);
			}

			public WorkItem<TResult> PendingResultWorkItem { get; set; }
		}

		/// <summary>
		/// Does nothing in its own step, so it only matters on the fault path.
		/// </summary>
		internal class WorkItemCatch<TException> : WorkItem where TException : Exception
		{
			private readonly Action<TException> _action;
			private readonly bool _isSubsequentCatch;

			public WorkItemCatch(Action<TException> action, WorkItem previous, bool isSubsequentCatch)
				: base(WorkItemContinuationType.Synchronous, previous)
			{
				this._action = action;
				this._isSubsequentCatch = isSubsequentCatch;
			}

			protected override bool IsSubsequentCatch
			{
				get { return this._isSubsequentCatch; }
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				return true;
			}

			/// <summary>
			/// A matching exception counts as handled whether the handler returns or throws:
			/// returning clears the fault, throwing replaces it with the new exception. Example:
			/// Try&lt;IOException, Exception&gt; given an IOException runs catch1 only, and Execute
			/// then skips the catch2 item.
			/// </summary>
			protected override bool TryHandleException(ref WorkItem.ExceptionInfo info)
			{
				var matchingException = info.Exception as TException;
				if (matchingException != null)
				{
					try
					{
						this._action(matchingException);
						info = null;
					}
					catch (Exception e)
					{
						// Something inside the catch threw an exception, use that instead
						info = new WorkItem.ExceptionInfo(e);
					}

					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Set when this item's step throws or inherited from the previous item; null means not
		/// faulted.
		/// </summary>
		private WorkItem.ExceptionInfo _exceptionInfo;
		private readonly bool _onlyRunOnNotFaulted;
		/// <summary>
		/// The single continuation; SetNext refuses to replace an existing one.
		/// </summary>
		private WorkItem _next;
		private bool _isComplete;

		private static readonly Action NoOpAction = () => { };

		/// <summary>
		/// First item of the chain this item was linked into; null means this item is its own root.
		/// </summary>
		private WorkItem _rootItem;
		private WorkItemContinuationType _type;

		/// <summary>
		/// Linking happens here, so a continuation is attached as soon as it is built; a previous
		/// item that already has a next throws InvalidOperationException.
		/// </summary>
		protected WorkItem(WorkItemContinuationType type, WorkItem previous, bool onlyRunOnNotFaulted = true)
		{
			this._type = type;
			this._onlyRunOnNotFaulted = onlyRunOnNotFaulted;

			if (previous != null)
			{
				previous.SetNext(this);
			}
		}

		/// <summary>
		///     This action will be executed sync.
		/// </summary>
		public static WorkItem Create(Action action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemSync(action, type);
		}

		public static WorkItem Create(Func<WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemAsync(asyncAction, type);
		}

		public static WorkItem<TResult> Create<TResult>(Func<TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemSync<TResult>(action, type);
		}

		public static WorkItem<TResult> Create<TResult>(Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemAsync<TResult>(asyncAction, type);
		}

		internal void Execute(WorkItemScheduler scheduler)
		{
			try
			{
				if (this.IsComplete)
				{
					return;
				}

				// Items made with onlyRunOnNotFaulted false, such as the finally step from
				// Async.Finally, skip this branch and run their action while keeping the inherited
				// exception, so it travels on past them.
				if (this._exceptionInfo != null && this._onlyRunOnNotFaulted)
				{
					if (this.TryHandleException(ref this._exceptionInfo))
					{
						this.SkipSubsequentCatchHandlers();
					}
					this.IsComplete = true;
				}
				else if (this.ExecuteCore(scheduler))
				{
					this.IsComplete = true;
				}
			}
			catch (Exception e)
			{
				// An exception from the step replaces any inherited one and still completes the
				// item, so the chain continues in the faulted state.
				this._exceptionInfo = new WorkItem.ExceptionInfo(e);
				this.IsComplete = true;
			}
			finally
			{
				// Only a completed item advances the chain; one whose step returned false waits to
				// be executed again.
				if (this.IsComplete)
				{
					this.RunNextWorkItem(scheduler);
				}
			}
		}

		private bool ExecuteCoreAsyncHelper(WorkItem workItem, WorkItemScheduler scheduler)
		{
			if (workItem == null)
			{
				return true;
			}

			// Linking the inner item to this one makes its completion resume this item. An item
			// waiting on an external event is executed directly so it can record the scheduler to
			// requeue itself on; others are queued.
			workItem.SetNext(this);

			if (workItem.IsWaitingOnExternalEvent == false)
			{
				scheduler.QueueWorkItem(workItem);
			}
			else
			{
				workItem.Execute(scheduler);
			}

			return false;
		}

		public static WorkItem<T> FromResult<T>(T result)
		{
			return new WorkItemSync<T>(() => result, WorkItemContinuationType.Synchronous);
		}

		/// <summary>
		/// ExecuteCore runs inline inside Execute, so the returned item is already complete with
		/// its result.
		/// </summary>
		public static WorkItem<T> FromResultCompleted<T>(T result)
		{
			var item = FromResult(result);
			item.Execute(WorkItemScheduler.Synchronous());
			return item;
		}

		protected abstract bool ExecuteCore(WorkItemScheduler scheduler);

		/// <summary>
		/// Unlinks the previous item, which clears this item's root, and inherits its exception, so
		/// a fault flows down the chain until a catch item clears it.
		/// </summary>
		protected virtual void OnPreviousWorkCompleted(WorkItem previous)
		{
			previous.SetNext(null);
			this._exceptionInfo = previous._exceptionInfo;
		}

		public void RethrowIfExceptional()
		{
			if (this._exceptionInfo == null)
				return;

			this._exceptionInfo.Rethrow();
		}

		private void RunNextWorkItem(WorkItemScheduler scheduler)
		{
			WorkItem next = this._next;
			if (next != null)
			{
				next.OnPreviousWorkCompleted(this);
				if (next.IsWaitingOnExternalEvent == false)
				{
					scheduler.QueueWorkItem(next);
				}
				else
				{
					next.Execute(scheduler);
				}
			}
			else
			{
				// At the end of a chain an unhandled exception escapes from Execute.
				this.RethrowIfExceptional();
			}
		}

		protected void SetExceptionInfo(ExceptionInfo exceptionInfo)
		{
			this._exceptionInfo = exceptionInfo;
		}

		/// <summary>
		/// Setting the same value is a no-op. Unlinking clears the old next item's root; linking
		/// passes this item's root on, so items in one chain share the first item as root.
		/// </summary>
		private void SetNext(WorkItem newValue)
		{
			if (this._next == newValue)
			{
				return;
			}

			if (newValue == null)
			{
				this._next._rootItem = null;
			}
			else
			{
				if (this._next != null)
				{
					throw new InvalidOperationException("This work item has other work already scheduled after it.");
				}

				newValue._rootItem = this.RootItem;
			}

			this._next = newValue;
		}

		/// <summary>
		/// Marks each directly following catch item flagged as subsequent complete, passing the
		/// cleared exception state along and unlinking it, so only the first matching handler of a
		/// multi-catch Try runs.
		/// </summary>
		private void SkipSubsequentCatchHandlers()
		{
			WorkItem item = this;
			WorkItem nextItem = this._next;

			while (nextItem != null && nextItem.IsSubsequentCatch)
			{
				nextItem.OnPreviousWorkCompleted(item);

				nextItem.IsComplete = true;

				item = nextItem;
				nextItem = nextItem._next;
			}
		}

		protected virtual bool TryHandleException(ref ExceptionInfo info)
		{
			return false;
		}

		public System.Exception Exception
		{
			get 
			{
				if (this._exceptionInfo == null)
					return null;

				return this._exceptionInfo.Exception; 
			}
		}

		protected virtual bool IsSubsequentCatch
		{
			get { return false; }
		}

		public bool IsComplete
		{
			get { return this._isComplete; }
			protected set 
			{
				this._isComplete = value;
			}
		}

		public virtual bool IsWaitingOnExternalEvent
		{
			get { return false; }
		}

		internal WorkItem RootItem
		{
			get
			{
				// Falls back to this item when no root was inherited.
				var root = this._rootItem;
				if (root == null)
				{
					root = this;
				}

				return root;
			}
		}

		public WorkItemContinuationType Type
		{
			get { return this._type; }
		}
	}

	internal abstract class WorkItem<TResult> : WorkItem
	{
		protected WorkItem(WorkItemContinuationType type, WorkItem previous, bool onlyRunOnNotFaulted = true)
			: base(type, previous, onlyRunOnNotFaulted)
		{
		}

		public TResult ResultInternal { get; protected set; }
	}

	/// <summary>
	/// Completes only after Signal. A first execution records the scheduler and stays incomplete;
	/// Signal stores any exception, sets the flag and queues the item again, where ExecuteCore now
	/// returns true. If Signal comes before the first execution, that execution completes at once.
	/// Built with onlyRunOnNotFaulted false, so a signaled exception does not stop its own step and
	/// travels on.
	/// </summary>
	internal class ExternalEventWorkItem : WorkItem
	{
		private bool _eventOccurred;
		private WorkItemScheduler _scheduler;

		public ExternalEventWorkItem()
			: base(WorkItemContinuationType.Asynchronous, null, false)
		{
		}

		protected override bool ExecuteCore(WorkItemScheduler scheduler)
		{
			if (this._eventOccurred)
			{
				return true;
			}

			this._scheduler = scheduler;
			return false;
		}

		public override bool IsWaitingOnExternalEvent
		{
			get { return this._eventOccurred == false; }
		}

		public void Signal(System.Exception exception = null)
		{
			if (exception != null)
			{
				this.SetExceptionInfo(new ExceptionInfo(exception));
			}

			this._eventOccurred = true;

			if (this._scheduler != null)
			{
				this._scheduler.QueueWorkItem(this);
			}
		}
	}

	internal class ExternalEventWorkItem<T> : WorkItem<T>
	{
		private bool _eventOccurred;
		private WorkItemScheduler _scheduler;

		public ExternalEventWorkItem()
			: base(WorkItemContinuationType.Asynchronous, null, false)
		{
		}

		protected override bool ExecuteCore(WorkItemScheduler scheduler)
		{
			if (this._eventOccurred)
			{
				return true;
			}

			this._scheduler = scheduler;
			return false;
		}

		public override bool IsWaitingOnExternalEvent
		{
			get { return this._eventOccurred == false; }
		}

		/// <summary>
		/// The result is stored even when an exception is also given.
		/// </summary>
		public void Signal(T result, Exception exception = null)
		{
			this.ResultInternal = result;

			if (exception != null)
			{
				this.SetExceptionInfo(new ExceptionInfo(exception));
			}

			this._eventOccurred = true;

			if (this._scheduler != null)
			{
				this._scheduler.QueueWorkItem(this);
			}
		}
	}
}
