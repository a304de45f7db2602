namespace Infragistics.Documents.Core
{
	/// <summary>
	/// How a work item continues after the item it follows. The work items carry the value; the
	/// synchronous scheduler runs every kind in queue order.
	/// </summary>
	internal enum WorkItemContinuationType
	{
		Default,
		Synchronous,
		Asynchronous,
		External,
		ExecuteRegardlessOfParentCancellation,
	}
}
