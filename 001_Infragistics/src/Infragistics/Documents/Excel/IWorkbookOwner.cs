using System;

namespace Infragistics.Documents.Excel
{
	internal interface IWorkbookOwner
	{
		void OnChange<TContext, TValue>(TContext context, bool createUndoUnitIfUndoable, TValue oldValue, TValue newValue, ChangeInfo<TContext, TValue> changeInfo);
	}
}
