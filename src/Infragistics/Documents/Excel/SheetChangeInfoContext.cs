using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The change-info context of a sheet: the sheet's tracked properties (<see cref="Sheet"/>, <see cref="Worksheet"/>
	/// and the other sheet types) are changed through change infos over this context, made with <see cref="Create"/>
	/// from accessors on the sheet type itself.
	/// </summary>
	internal sealed class SheetChangeInfoContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
	{
		private readonly Sheet _sheet;

		internal SheetChangeInfoContext( Sheet sheet )
		{
			_sheet = sheet;
		}

		internal Sheet Sheet
		{
			get { return _sheet; }
		}

		/// <summary>
		/// Makes a change info over the sheet context whose getter and setters take the sheet as
		/// <typeparamref name="TSheet"/>.
		/// </summary>
		internal static ChangeInfo<SheetChangeInfoContext, TValue> Create<TSheet, TValue>( string name, ExcelChangeAction action,
			Func<TSheet, TValue> getter, Action<TSheet, TValue> setter, Action<TSheet, TValue> setterCore,
			bool isUndoable, bool isTransactional, WorksheetPermissions permissionsRequired )
			where TSheet : Sheet
		{
			Action<SheetChangeInfoContext, TValue> contextSetterCore = null;

			if ( setterCore != null )
				contextSetterCore = ( c, v ) => setterCore( (TSheet)c._sheet, v );

			return new ChangeInfo<SheetChangeInfoContext, TValue>( name, action,
				c => getter( (TSheet)c._sheet ),
				( c, v ) => setter( (TSheet)c._sheet, v ),
				contextSetterCore, isUndoable, permissionsRequired, isTransactional );
		}

		#region Interfaces

		object IChangeInfoContext.Source
		{
			get { return _sheet; }
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return _sheet.Workbook; }
		}

		Sheet ISheetProvider.Sheet
		{
			get { return _sheet; }
		}

		#endregion // Interfaces
	}
}
