/*
 * Wraps another workbook owner behind a weak reference, so holding this wrapper does not keep that
 * owner alive. Each member re-reads the reference target and forwards to it. After the target has
 * been collected, calls do nothing, or return false or null.
 */
namespace Infragistics.Documents.Excel
{
	using System;

	internal class WeakWorkbookOwner : IWorkbookOwner
	{
		/// <summary>
		/// Holds the wrapped owner only weakly, so the garbage collector may reclaim it at any
		/// time.
		/// </summary>
		private readonly WeakReference _owner;

		internal WeakWorkbookOwner(IWorkbookOwner owner)
		{
			this._owner = new WeakReference(owner);
		}

		/// <summary>
		/// Returns null once the wrapped owner has been collected.
		/// </summary>
		internal IWorkbookOwner ActualOwner
		{
			get { return Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner; }
		}

		public bool IsUndoEnabled
		{
			get
			{
				// The target is read afresh on every call, because it can be collected between
				// calls.
				IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;
				if (owner != null)
					return owner.IsUndoEnabled;

				return false;
			}
		}

		public void OnCellValueChange(WorksheetRow row, int columnIndex)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnCellValueChange(row, columnIndex);
		}

		/// <summary>
		/// Uses a direct cast rather than as; a collected target still yields null, and the check
		/// below handles that.
		/// </summary>
		void IWorkbookOwner.OnChange<TContext, TValue>(TContext context, bool createUndoUnitIfUndoable, TValue oldValue, TValue newValue, ChangeInfo<TContext, TValue> changeInfo)
		{
			IWorkbookOwner owner = (IWorkbookOwner)Utilities.GetWeakReferenceTarget(this._owner);

			if (owner != null)
				owner.OnChange(context, createUndoUnitIfUndoable, oldValue, newValue, changeInfo);
		}

		public void OnConditionalFormatChange(WorksheetRegion region)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnConditionalFormatChange(region);
		}

		public void OnCustomViewApplied(CustomView view)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnCustomViewApplied(view);
		}

		public void OnSheetRemoving(Sheet sheet)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnSheetRemoving(sheet);
		}

		public object OnTransactionalChangeBegin(ExcelChangeAction changeType, string name)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			// Returning null here means any later End or Rollback call receives null as its token.
			if (owner == null)
				return null;

			return owner.OnTransactionalChangeBegin(changeType, name);
		}

		/// <summary>
		/// Passes back the token that OnTransactionalChangeBegin returned, so the owner can match
		/// the end to its begin.
		/// </summary>
		public void OnTransactionalChangeEnd(object beginReturnValue)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnTransactionalChangeEnd(beginReturnValue);
		}

		public void OnTransactionalChangeRollback(object beginReturnValue)
		{
			IWorkbookOwner owner = Utilities.GetWeakReferenceTarget(this._owner) as IWorkbookOwner;

			if (owner != null)
				owner.OnTransactionalChangeRollback(beginReturnValue);
		}
	}
}
