/*
 * Keeps a chart's combo chart groups in a dictionary keyed by a string built from chart type and
 * axis group, so each pair maps to at most one group. Add returns an existing group or creates and
 * inserts one, while both Remove overloads and Clear end in RemoveInternal. Insertion and removal
 * bracket the dictionary change with OnBeforeChange, OnChangeProcessed and OnAfterChange from a
 * static change-info table, skipped while the workbook loads or this object initializes, and then
 * raise a property change. Undoing an add removes the group, and undoing a removal reinserts it
 * under a rebuilt key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents a collection of combo chart groups in a chart.
	/// </summary>
    public class ComboChartGroupCollection : ChartObject, IEnumerable<ComboChartGroup>
    {
		/// <summary>
		/// Carries the collection and the affected group into the change-info getter and undo
		/// handlers; Workbook and Sheet forward to the collection, and Source is the collection's
		/// chart.
		/// </summary>
		private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			internal readonly ComboChartGroupCollection _collection;
			internal readonly ComboChartGroup _group;

			internal CollectionChangeContext( ComboChartGroupCollection collection, ComboChartGroup group )
			{
				_collection = collection;
				_group = group;
			}

            #region IWorkbookProvider and ISheetProvider Members

            public Workbook Workbook { get { return _collection.Workbook; } }

			public Sheet Sheet { get { return _collection.Sheet; } }

#endregion // IWorkbookProvider and ISheetProvider Members

			public object Source
			{
				get { return _collection.Chart; }
			}
		}

		#region Change Infos

		/// <summary>
		/// These are indexes into _ChangeInfos, and NextID sizes that array, so a new change kind
		/// needs an ID below NextID and NextID raised to match.
		/// </summary>
		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int NextID = 2;

		private static readonly ChangeInfo[] _ChangeInfos;

		static ComboChartGroupCollection()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		/// <summary>
		/// Fixes the context type of the generic change info; by default changes are undoable,
		/// transactional and need the FormatCells permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter,
			Action<CollectionChangeContext, TValue> setter,
			Action<CollectionChangeContext, TValue> setterCore = null,
			bool isUndoable = true,
			bool isTransactional = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<CollectionChangeContext, TValue>( name, changeType, getter, setter, setterCore,
				isUndoable: isUndoable,
				permissionsRequired: permissionsRequired,
				isTransactional: isTransactional );
		}
		/// <summary>
		/// Both entries read the affected group as their value and use the matching undo handler as
		/// the setter.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[NextID];
			ChangeInfo.PopulateArray( infos, AddID,
				CreateChangeInfo<ComboChartGroup>(
					"Add", ExcelChangeAction.ChartModify,
					d => d._group,
					UndoAdd,
					permissionsRequired: WorksheetPermissions.FormatCells
				)
			);
			ChangeInfo.PopulateArray( infos, RemoveID,
				CreateChangeInfo<ComboChartGroup>(
					"Remove", ExcelChangeAction.ChartModify,
					d => d._group,
					UndoRemove,
					permissionsRequired: WorksheetPermissions.FormatCells
				)
			);

			return infos;
		}
		/// <summary>
		/// Reverses an add by removing the group carried in the context. That removal runs through
		/// RemoveInternal, so it records a removal change of its own when tracking is active.
		/// </summary>
		private static void UndoAdd( CollectionChangeContext context, ComboChartGroup oldComboChartGroup )
		{
			if ( context._group != null )
				context._collection.Remove( context._group );
		}
		/// <summary>
		/// Rebuilds the key from the group's own chart type and axis group before reinserting. If
		/// another group already holds that key, InternalInsert leaves the collection unchanged.
		/// </summary>
		private static void UndoRemove( CollectionChangeContext context, ComboChartGroup oldComboChartGroup )
		{
			var comboChartGroup = context._group;
			var key = ComboChartGroup.BuildKey( comboChartGroup.ChartType, comboChartGroup.AxisGroup );
			context._collection.InternalInsert( comboChartGroup, key, true );
		}

		#endregion // Change Infos

		/// <summary>
		/// Starts empty, so groups enter only through Add or through undo reinsertion.
		/// </summary>
		internal ComboChartGroupCollection( IChartObject owner )
			: base( owner )
		{
			_table = new Dictionary<string, ComboChartGroup>();
		}

		/// <summary>
		/// Gets the number of combo chart groups in the collection.
		/// </summary>
		public Int32 Count
		{
			get { return _table.Count; }
		}

		/// <summary>
		/// Determines the combo chart group with the specified chart type and axis group.
		/// </summary>
		public ComboChartGroup this[ChartType chartType, AxisGroup axisGroup]
		{
			get
			{
				// Validates before building the key, so an invalid chart type throws instead of
				// looking up and returning null.
				ComboChartGroup.VerifyChartType( chartType );
				string key = ComboChartGroup.BuildKey( chartType, axisGroup );

				return this[key];
			}
		}
		/// <summary>
		/// Returns null rather than throwing when no group has the key.
		/// </summary>
		internal ComboChartGroup this[string key]
		{
			get
			{
				ComboChartGroup result = null;
				_table.TryGetValue( key, out result );

				return result;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only, e.g. cannot be changed.
		/// </summary>
		public Boolean IsReadOnly
		{
			get
			{
				Workbook workbook = Workbook;
				// With no workbook the collection counts as writable; with one, it is read-only
				// exactly when the workbook does not support charts.
				return ( workbook != null ) ? !workbook.AreChartsSupported : false;
			}
		}

		/// <summary>
		/// Returns the combo chart group with the specified chart type and axis group, creating it when it does not exist yet.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when <see cref="P:IsReadOnly"/> is <b>true</b>. 
		/// </exception>
		/// <returns>The <see cref="ComboChartGroup"/></returns>
		public ComboChartGroup Add( ChartType chartType, AxisGroup axisGroup )
		{
			ComboChartGroup.VerifyChartType( chartType );
			VerifyIsMutable();

			string key = ComboChartGroup.BuildKey( chartType, axisGroup );

			ComboChartGroup group = null;
            // Adding a pair that already exists returns the stored group and records no change and
            // raises no event.
            if ( !_table.TryGetValue( key, out group ) )
            {
                group = new ComboChartGroup(this, chartType, axisGroup, false);
                InternalInsert(group, key);
            }

			return group;
		}
		/// <summary>
		/// Does nothing when the key is taken, so the first group stored under a key is kept.
		/// Change tracking runs only with a workbook that is not loading and an object that is not
		/// initializing. Then OnChangeProcessed gets null as the old value and the group as the new
		/// one, and OnAfterChange runs only when OnBeforeChange returned data.
		/// </summary>
		private void InternalInsert( ComboChartGroup group, string key, bool notify = true )
		{
			ComboChartGroup temp = null;
			if ( _table.TryGetValue( key, out temp ) )
			{
				return;
			}

			Workbook workbook = ( ( IWorkbookProvider )this ).Workbook;
			Sheet sheet = ( ( ISheetProvider )this ).Sheet;
			CollectionChangeContext context = new CollectionChangeContext( this, group );
			ChangeInfo info = null;
			object data = null;
			if ( workbook != null && !workbook.IsLoading && !this.IsInitializing )
            {
				info = _ChangeInfos[AddID];
				data = info.OnBeforeChange( workbook, sheet, info.Name );
			}

			_table.Add( key, group );

			if ( info != null )
			{
				info.OnChangeProcessed( context, null, group );
				if ( data != null )
					info.OnAfterChange( workbook, data );
			}

			( ( IChartObject )this ).OnPropertyChanged();
		}

		/// <summary>
		/// Removes all combo chart groups in the collection.
		/// </summary>
		public void Clear()
		{
			VerifyIsMutable();

			// Two or more groups are removed inside one transaction; with zero or one group no
			// transaction is opened and null is passed to OnTransactionalChangeEnd.
			object transaction = ( Count <= 1 ) ? null : OnTransactionalChangeBegin( ExcelChangeAction.ChartModify );

			// The values are copied first because Remove changes _table, and changing a Dictionary
			// while enumerating its Values throws InvalidOperationException.
			List<ComboChartGroup> list = new List<ComboChartGroup>( _table.Count );
			foreach ( var group in _table.Values )
				list.Add( group );

			for ( int i = list.Count - 1; i >= 0; --i )
			{
				var group = list[i];
				if ( group != null )
					Remove( group );
			}

			OnTransactionalChangeEnd( transaction );
		}

		/// <summary>
		/// Gets an enumerator that can iterate through
		/// the contents of the collection.
		/// </summary>
		public IEnumerator<ComboChartGroup> GetEnumerator()
		{
			// Enumeration follows the dictionary's order, which is not tied to the order in which
			// groups were added.
			return _table.Values.GetEnumerator();
		}

		/// <summary>
		/// Removes the specified combo chart group.
		/// </summary>
		/// <param name="comboChartGroup">The combo chart group to remove from the collection.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when the <b>comboChartGroup</b> is null.
		/// </exception>
		public Boolean Remove( ComboChartGroup comboChartGroup )
		{
			if ( comboChartGroup == null )
				throw new ArgumentNullException( "comboChartGroup" );

			string key = ComboChartGroup.BuildKey( comboChartGroup.ChartType, comboChartGroup.AxisGroup );
			ComboChartGroup temp = null;
			// The argument must be the same instance stored under its key. A different instance
			// with the same type and axis, or an absent key, throws here, while the other overload
			// returns false.
			if ( !_table.TryGetValue( key, out temp ) || comboChartGroup != temp )
				throw new Exception( Utilities.GetString( "LE_ComboChartGroupCollection_DoesNotExist" ) );

			RemoveInternal( comboChartGroup );
			return true;
		}

		/// <summary>
		/// Removes the combo chart group with the specified chart type and axis group.
		/// </summary>
		public Boolean Remove( ChartType chartType, AxisGroup axisGroup )
		{
			VerifyIsMutable();

			ComboChartGroup.VerifyChartType( chartType );
			// Returns false when no group exists for the pair.
			ComboChartGroup comboChartGroup = this[chartType, axisGroup];
			if ( comboChartGroup == null )
				return false;

			RemoveInternal( comboChartGroup );
			return true;
		}

		/// <summary>
		/// The key is rebuilt from the group's current chart type and axis group. OnBeforeChange
		/// runs before the dictionary removal and OnChangeProcessed after it, under the same
		/// loading and initializing test. The property change is raised even when tracking is
		/// skipped.
		/// </summary>
		internal void RemoveInternal( ComboChartGroup group )
        {
            Workbook workbook = ((IWorkbookProvider)this).Workbook;
            Sheet sheet = ((ISheetProvider)this).Sheet;
            ChangeInfo info = _ChangeInfos[RemoveID];
			CollectionChangeContext context = new CollectionChangeContext( this, group );
			object data = ( workbook != null && !workbook.IsLoading && !this.IsInitializing )
				? info.OnBeforeChange( workbook, sheet, info.Name )
				: null;

			ChartType chartType = group.ChartType;
			AxisGroup axisGroup = group.AxisGroup;
			string key = ComboChartGroup.BuildKey( chartType, axisGroup );
			_table.Remove( key );

			if ( workbook != null && !workbook.IsLoading && !this.IsInitializing )
            {
				info.OnChangeProcessed( context, null, group );
				if ( data != null )
					info.OnAfterChange( workbook, data );
			}

			( ( IChartObject )this ).OnPropertyChanged();
        }

		#region Content

		/// <summary>
		/// Keys come from ComboChartGroup.BuildKey, which gives one entry per chart type and axis
		/// group pair.
		/// </summary>
		private Dictionary<string, ComboChartGroup> _table;

		#endregion // Content

		#region IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _table.Values.GetEnumerator();
		}

		#endregion // IEnumerable
	}
}
