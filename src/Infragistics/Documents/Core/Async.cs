using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Static helper methods that provide async/await-like semantics for statements built using the <see cref="WorkItem"/> type.
	/// </summary>
	internal static class Async
	{
		/// <summary>
		/// Performs an iterative for loop.
		/// The loop iterates the range [<paramref name="initialValue"/> .. <paramref name="exclusiveMax"/>[ incrementing by <paramref name="increment"/> per iteration.
		/// The specified <paramref name="statement"/> is invoked each iteration until the expected exit condition exists. 
		/// Each iteration runs in a subsequent iteration of the scheduler pump.
		/// </summary>
		public static WorkItem For(int initialValue, int exclusiveMax, int increment, Func<int, WorkItem> statement)
		{
			// Nothing runs now if initialValue is already at or past exclusiveMax; the helper
			// returns null, which means an empty loop. The increment is never checked, so zero or
			// a negative step with a value below the bound never ends.
			return new ForHelper(initialValue, exclusiveMax, increment, statement).Execute();
		}

		/// <summary>
		/// Performs an iterative for loop.
		/// The loop iterates the range [<paramref name="initialValue"/> .. <paramref name="exclusiveMax"/>[ incrementing by <paramref name="increment"/> per iteration.
		/// The specified <paramref name="statement"/> is invoked each iteration and returns true while the current slice may go on.
		/// If the specified <paramref name="statement"/> returns false, the rest of the loop is performed in a subsequent iteration of the scheduler pump.
		/// </summary>
		public static WorkItem ForSlice(int initialValue, int exclusiveMax, int increment, Func<int, bool> statement)
		{
			// The first slice runs inside this call, up to the first statement that returns false.
			// For example, with range 0..10, step 2 and a statement that returns false at 4, the
			// values 0, 2 and 4 run now, and 6 starts the next pump iteration.
			return new ForSliceHelper(initialValue, exclusiveMax, increment, statement).Execute();
		}

		/// <summary>
		/// Performs an iterative foreach loop using the specified <see cref="IEnumerable{T}.GetEnumerator"/>.
		/// The specified <paramref name="itemAction"/> is invoked each iteration with the next available item in the <paramref name="collection"/>.
		/// Each iteration runs in a subsequent iteration of the scheduler pump.
		/// </summary>
		public static WorkItem ForEach<T>(IEnumerable<T> collection, Func<T, WorkItem> itemAction)
		{
			// The enumerator is taken here, at call time, so changes to the collection made after
			// this call and before the loop ends are seen by the enumerator, not by a copy. The
			// helper disposes it when the loop ends or fails.
			return new ForEachHelper<T>(collection.GetEnumerator(), itemAction).Execute();
		}

		/// <summary>
		/// Performs an iterative foreach loop using the specified <see cref="IEnumerable{T}.GetEnumerator"/>.
		/// The specified <paramref name="itemAction"/> is invoked each iteration with the next available item in the <paramref name="collection"/> and returns true while the current slice may go on.
		/// If the specified <paramref name="itemAction"/> returns false, the rest of the loop is performed in a subsequent iteration of the scheduler pump.
		/// </summary>
		public static WorkItem ForEachSlice<T>(this IEnumerable<T> collection, Func<T, bool> itemAction)
		{
			return new ForEachSliceHelper<T>(collection.GetEnumerator(), itemAction).Execute();
		}

		/// <summary>
		/// Evaluates the specified <paramref name="condition"/> and then performs the corresponding <paramref name="statement"/>.
		/// </summary>
		public static WorkItem If(bool condition, Func<WorkItem> statement, Func<WorkItem> elseStatement = null)
		{
			// The chosen branch is called right away and its work item is returned as it stands. A
			// null result means no work is left.
			if (condition)
			{
				var whenTrue = statement();
				return whenTrue;
			}

			if (elseStatement != null)
			{
				return elseStatement();
			}

			// A null return with no else branch stands for a step that is already done. Callers
			// must accept null.
			return null;
		}

		/// <summary>
		/// Performs the specified statement as usual except <paramref name="finally"/> is called whether or not an exception is thrown.
		/// </summary>
		public static WorkItem Try(Func<WorkItem> @try, Action @finally)
		{
			// This covers the case where @try throws synchronously, before it returns a work item.
			// Failures that occur later run through the Finally item in the chain instead.
			try
			{
				return Finally(@try(), @finally);
			}
			catch
			{
				@finally();
				throw;
			}
		}

		/// <summary>
		/// Performs the specified statement as usual except <paramref name="finally"/> is called whether or not an exception is thrown.
		/// </summary>
		public static WorkItem<TResult> Try<TResult>(Func<WorkItem<TResult>> @try, Action @finally)
		{
			try
			{
				// The result is carried in a closure variable because the Finally step returns a
				// plain WorkItem. The final Then re-attaches the value, which avoids a second
				// typed Finally.
				TResult result = default(TResult);

				return Finally(
						@try()
							.Then(t =>
							{
								result = t.GetResult();
							})
						,
						@finally
					)
					.Then(() => result);
			}
			catch
			{
				@finally();
				throw;
			}
		}

		/// <summary>
		/// Catches any thrown exceptions of type <typeparamref name="TException"/> and invokes the corresponding <paramref name="catch"/> action if any. 
		/// Optionally calls the <paramref name="finally"/> action whether or not an exception is thrown.
		/// </summary>
		public static WorkItem Try<TException>(Func<WorkItem> @try, Action<TException> @catch, Action @finally = null)
			where TException : Exception
		{
			WorkItem result;

			try
			{
				result = @try()
						.Catch<TException>(@catch)
						.Finally(@finally);
			}
			catch (Exception e)
			{
				// A synchronous throw from @try, or from building the chain, is routed to the
				// catch handler here. @finally is cleared before it runs, so it can never run
				// twice, even if the catch handler throws.
				try
				{
					if (e is TException)
					{
						@catch((TException)e);
						return null;
					}
					// Exceptions that don't match TException propagate after @finally runs, the
					// same way a normal catch filter would behave.
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						Action action = @finally;
						@finally = null;
						action();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Catches any thrown exceptions of type <typeparamref name="TException"/> and invokes the corresponding <paramref name="catch"/> action if any. 
		/// Optionally calls the <paramref name="finally"/> action whether or not an exception is thrown.
		/// </summary>
		public static WorkItem<TResult> Try<TException, TResult>(Func<WorkItem<TResult>> @try, Action<TException> @catch, Action @finally = null)
			where TException : Exception
		{
			WorkItem<TResult> result;

			try
			{
				TResult tryResult = default(TResult);

				result = 
					@try()
						.Then(t =>
						{
							tryResult = t.GetResult();
						})
						.Catch<TException>(@catch)
						.Finally(@finally)
						.Then(() => tryResult);
			}
			catch (Exception e)
			{
				try
				{
					if (e is TException)
					{
						@catch((TException)e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						Action action = @finally;
						@finally = null;
						action();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Catches any thrown exceptions of type <typeparamref name="TException1"/> or <typeparamref name="TException2"/> and invokes the first applicable <paramref name="catch1"/> or <paramref name="catch2"/> action if any. 
		/// Optionally calls the <paramref name="finally"/> action whether or not an exception is thrown.
		/// </summary>
		public static WorkItem Try<TException1, TException2>(Func<WorkItem> @try, Action<TException1> catch1, Action<TException2> catch2, Action @finally = null)
			where TException1 : Exception
			where TException2 : Exception
		{
			WorkItem result;

			try
			{
				// The later Catch items are marked as subsequent. Once one handler matches, the
				// handlers after it are skipped, so at most one catch runs for each exception.
				result = @try()
						.Catch<TException1>(catch1)
						.Catch<TException2>(catch2, true)
						.Finally(@finally);
			}
			catch (Exception e)
			{
				try
				{
					if (e is TException1)
					{
						catch1((TException1)e);
						return null;
					}
					if (e is TException2)
					{
						catch2((TException2)e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						Action action = @finally;
						@finally = null;
						action();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Catches any thrown exceptions of type <typeparamref name="TException1"/>, <typeparamref name="TException2"/>, or <typeparamref name="TException3"/> and invokes the first applicable <paramref name="catch1"/>, <paramref name="catch2"/>, or <paramref name="catch3"/> action if any. 
		/// Optionally calls the <paramref name="finally"/> action whether or not an exception is thrown.
		/// </summary>
		public static WorkItem Try<TException1, TException2, TException3>(Func<WorkItem> @try, Action<TException1> catch1, Action<TException2> catch2, Action<TException3> catch3, Action @finally = null)
			where TException1 : Exception
			where TException2 : Exception
			where TException3 : Exception
		{
			WorkItem result;

			try
			{
				result = @try()
						.Catch<TException1>(catch1)
						.Catch<TException2>(catch2, true)
						.Catch<TException3>(catch3, true)
						.Finally(@finally);
			}
			catch (Exception e)
			{
				try
				{
					if (e is TException1)
					{
						catch1((TException1)e);
						return null;
					}
					if (e is TException2)
					{
						catch2((TException2)e);
						return null;
					}
					if (e is TException3)
					{
						catch3((TException3)e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						Action action = @finally;
						@finally = null;
						action();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The catch item runs only when the chain arrives faulted. On a normal run it completes as
		/// a no-op and passes success along.
		/// </summary>
		private static WorkItem Catch<TException>(this WorkItem @this, Action<TException> action, bool isSubsequentCatch = false)
			where TException : Exception
		{
			return new WorkItem.WorkItemCatch<TException>(action, @this, isSubsequentCatch);
		}

		private static WorkItem Finally(this WorkItem @this, Action action)
		{
			if (action == null)
			{
				return @this;
			}

			// onlyRunOnNotFaulted is false, so the finally action runs on a faulted chain as well
			// as a successful one. The exception it inherits still goes on to the next item.
			return new WorkItem.WorkItemSync(action, WorkItemContinuationType.Synchronous, @this, false);
		}

		/// <summary>
		/// Waits until the completion of the specified <paramref name="resource"/> asynchronous operation then performs the specified <paramref name="statement"/> with the resulting resource.
		/// Finally the resource is disposed.
		/// </summary>
		public static WorkItem Using<T>(WorkItem<T> resource, Func<T, WorkItem> statement) where T : IDisposable
		{
			// The using body and its disposal start only after the resource work item produces its
			// value. If that work item faults, nothing is disposed here.
			return resource.Then(t => new UsingHelper<T>(t.GetResult(), statement).Execute());
		}

		/// <summary>
		/// Performs the specified statement with the specified <paramref name="resource"/> and then disposes the resource.
		/// </summary>
		public static WorkItem Using<T>(T resource, Func<T, WorkItem> statement) where T : IDisposable
		{
			return new UsingHelper<T>(resource, statement).Execute();
		}

		/// <summary>
		/// Performs the specified statement with the specified <paramref name="resource"/> and then disposes the resource.
		/// </summary>
		public static WorkItem<TResult> Using<T, TResult>(T resource, Func<T, WorkItem<TResult>> statement) where T : IDisposable
		{
			return new UsingHelper<T, TResult>(resource, statement).Execute();
		}

		/// <summary>
		/// Waits until the completion of the specified <paramref name="resource"/> asynchronous operation then performs the specified <paramref name="statement"/> with the resulting resource.
		/// Finally the resource is disposed.
		/// </summary>
		public static WorkItem<TResult> Using<T, TResult>(WorkItem<T> resource, Func<T, WorkItem<TResult>> statement) where T : IDisposable
		{
			return resource.Then(t => new UsingHelper<T, TResult>(t.GetResult(), statement).Execute());
		}

		/// <summary>
		/// Performs an iterative while loop that evaluates the specified <paramref name="condition"/> and calls the specified <paramref name="statement"/> until the condition is no longer true.
		/// </summary>
		public static WorkItem While(Func<bool> condition, Func<WorkItem> statement)
		{
			return new WhileHelper(condition, statement).Execute();
		}

		/// <summary>
		/// Performs an iterative while loop that evaluates the specified <paramref name="condition"/> and calls the specified <paramref name="statement"/> until the condition is no longer true.
		/// If the specified <paramref name="statement"/> returns false, the rest of the loop is performed in a subsequent iteration of the scheduler pump.
		/// </summary>
		public static WorkItem WhileSlice(Func<bool> condition, Func<bool> statement)
		{
			return new WhileSliceHelper(condition, statement).Execute();
		}

		private class ForHelper
		{
			private readonly int _exclusiveMax;
			private readonly Func<WorkItem> _executeNextCallback;
			private readonly int _increment;
			private readonly Func<int, WorkItem> _statement;
			private int _value;

			public ForHelper(int initialValue, int exclusiveMax, int increment, Func<int, WorkItem> statement)
			{
				this._value = initialValue;
				this._exclusiveMax = exclusiveMax;
				this._increment = increment;
				this._statement = statement;
				this._executeNextCallback = this.ExecuteNext;
			}

			public WorkItem Execute()
			{
				if (this._exclusiveMax <= this._value)
				{
					return null;
				}

				// The next iteration chains after the statement's work item, so step i+1 never
				// starts before step i is done. Each step gets its own scheduler pass.
				return WorkItemExtensions.Then(this._statement(this._value), this._executeNextCallback);
			}

			private WorkItem ExecuteNext()
			{
				// The value is advanced only after the previous step completes, so a statement
				// that captures _value sees the current index.
				this._value += this._increment;
				return this.Execute();
			}
		}

		private class ForSliceHelper
		{
			private readonly int _exclusiveMax;
			private readonly Func<WorkItem> _executeCallback;
			private readonly int _increment;
			private readonly Func<int, bool> _statement;
			private int _value;

			public ForSliceHelper(int initialValue, int exclusiveMax, int increment, Func<int, bool> statement)
			{
				this._value = initialValue;
				this._exclusiveMax = exclusiveMax;
				this._increment = increment;
				this._statement = statement;
				this._executeCallback = this.Execute;
			}

			public WorkItem Execute()
			{
				while (this._value < this._exclusiveMax)
				{
					var hasTimeLeft = this._statement(this._value);
					// The value is advanced before the slice can yield. When the loop resumes it
					// starts at the next index and never repeats the index it just finished.
					this._value += this._increment;

					if (hasTimeLeft == false)
					{
						// The resume is created as an External continuation, so the remaining loop
						// is handed back to the scheduler instead of running in this call.
						return WorkItem.Create(this._executeCallback, WorkItemContinuationType.External);
					}
				}

				return null;
			}
		}

		private class ForEachHelper<T>
		{
			private readonly IEnumerator<T> _enumerator;
			private readonly Func<WorkItem> _executeNextCallback;
			private readonly Func<T, WorkItem> _itemAction;

			public ForEachHelper(IEnumerator<T> enumerator, Func<T, WorkItem> itemAction)
			{
				this._enumerator = enumerator;
				this._itemAction = itemAction;
				this._executeNextCallback = this.ExecuteNext;
			}

			public WorkItem Execute()
			{
				// The enumerator is disposed through Try, so it is released on a normal end, on a
				// fault inside a step, and on a synchronous throw from MoveNext.
				return Async.Try(this._executeNextCallback, () =>
				{
					if (this._enumerator != null)
					{
						this._enumerator.Dispose();
					}
				});
			}

			private WorkItem ExecuteNext()
			{
				if (this._enumerator.MoveNext() == false)
				{
					return null;
				}

				// A step that returns null chains nothing after itself, so the loop may continue
				// right away. How that plays out depends on Then for null, which isn't shown.
				return this._itemAction(this._enumerator.Current).Then(this._executeNextCallback);
			}
		}

		private class ForEachSliceHelper<T>
		{
			private readonly IEnumerator<T> _enumerator;
			private readonly Func<WorkItem> _executeNextCallback;
			private readonly Func<T, bool> _itemAction;

			public ForEachSliceHelper(IEnumerator<T> enumerator, Func<T, bool> itemAction)
			{
				this._enumerator = enumerator;
				this._itemAction = itemAction;
				this._executeNextCallback = this.ExecuteNext;
			}

			public WorkItem Execute()
			{
				return Async.Try(this._executeNextCallback, () =>
				{
					if (this._enumerator != null)
					{
						this._enumerator.Dispose();
					}
				});
			}

			private WorkItem ExecuteNext()
			{
				while (this._enumerator.MoveNext())
				{
					var hasTimeLeft = this._itemAction(this._enumerator.Current);
					if (hasTimeLeft == false)
					{
						// The item that made the slice yield has already been consumed. Resuming
						// calls MoveNext again, so no item runs twice.
						return WorkItem.Create(this._executeNextCallback, WorkItemContinuationType.External);
					}
				}

				return null;
			}
		}

		private class UsingHelper<T> where T : IDisposable
		{
			private readonly T _resource;
			private readonly Func<T, WorkItem> _statement;

			public UsingHelper(T resource, Func<T, WorkItem> statement)
			{
				this._resource = resource;
				this._statement = statement;
			}

			public WorkItem Execute()
			{
				return Async.Try(
					() => this._statement(this._resource),
					() =>
					{
						// A null resource is allowed. The statement still runs, and disposal is
						// skipped.
						if (this._resource != null)
						{
							T disposable = this._resource;
							disposable.Dispose();
						}
					});
			}
		}

		private class UsingHelper<T, TResult> where T : IDisposable
		{
			private readonly T _resource;
			private readonly Func<T, WorkItem<TResult>> _statement;

			public UsingHelper(T resource, Func<T, WorkItem<TResult>> statement)
			{
				this._resource = resource;
				this._statement = statement;
			}

			public WorkItem<TResult> Execute()
			{
				return Async.Try(
					() => this._statement(this._resource),
					() =>
					{
						if (this._resource != null)
						{
							T disposable = this._resource;
							disposable.Dispose();
						}
					});
			}
		}

		private class WhileHelper
		{
			private readonly Func<WorkItem> _executeCallback;
			private readonly Func<bool> _condition;
			private readonly Func<WorkItem> _statement;

			public WhileHelper(Func<bool> condition, Func<WorkItem> statement)
			{
				this._condition = condition;
				this._statement = statement;
				this._executeCallback = this.Execute;
			}

			public WorkItem Execute()
			{
				if (this._condition() == false)
				{
					return null;
				}

				// The condition is evaluated again only after the statement's work completes, so
				// state changed by async work is seen by the next check.
				return this._statement().Then(this._executeCallback);
			}
		}

		private class WhileSliceHelper
		{
			private readonly Func<bool> _condition;
			private readonly Func<WorkItem> _executeCallback;
			private readonly Func<bool> _statement;

			public WhileSliceHelper(Func<bool> condition, Func<bool> statement)
			{
				this._condition = condition;
				this._statement = statement;
				this._executeCallback = this.Execute;
			}

			public WorkItem Execute()
			{
				while (this._condition())
				{
					var hasTimeLeft = this._statement();
					if (hasTimeLeft == false)
					{
						return WorkItem.Create(this._executeCallback, WorkItemContinuationType.External);
					}
				}

				return null;
			}
		}
	}
}
