/*
 * Holds a chart's axes in five fixed slots, one for each pair of axis type and group, and exposes
 * them as a counted, enumerable collection. Add and Remove write the slot array and record
 * undoable changes through static change descriptors. They also empty the cached list, so the next
 * read rebuilds it in slot order. Replacing an occupied slot is done as a removal followed by an
 * insertion inside one transactional change, and the formula, region and shift overrides forward
 * each call to every present axis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// A collection of axes exposed by a <see cref="WorksheetChart"/>.
	/// </summary>
	public class AxisCollection : ChartObject, IEnumerable<Axis>
	{
		#region Member Variables

		/// <summary>
		/// IDs continue the base class numbering, so the Add and Remove change descriptors don't
		/// collide with those of ChartObject; NextID marks where a further level would start.
		/// </summary>
		private const int AddID = ChartObject.NextID + 0;
		private const int RemoveID = ChartObject.NextID + 1;
		private const int NextID = ChartObject.NextID + 2;

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		/// <summary>
		/// Slot order is fixed by GetIndex: primary category, secondary category, primary value,
		/// secondary value, series axis; an empty slot holds null.
		/// </summary>
		private Axis[] _axisArray = new Axis[5];
		/// <summary>
		/// Cache of the non-null slots in slot order; an empty list means it is stale, so every
		/// mutation clears it and readers other than the indexer call SynchronizeAxisList first.
		/// </summary>
		private List<Axis> _axisList = new List<Axis>( );

		#endregion
		#region Constructor

		internal AxisCollection(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region Overrides for Serialization

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			// The cached list is rebuilt from the slots before this loop reads it, so it covers
			// every present axis.
			this.SynchronizeAxisList( );
			for (int i = 0; i < _axisList.Count; i++)
			{
				_axisList[i].IterateFormulasImpl(callback);
			}
		}

		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			this.SynchronizeAxisList( );
			for (int i = 0; i < _axisList.Count; i++)
			{
				Axis axis = _axisList[i];
				if (axis.IsReferencingAnythingInRegionImpl(ws, region))
					return true;
			}

			return false;
		}

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			this.SynchronizeAxisList( );
			for (int i = 0; i < _axisList.Count; i++)
			{
				_axisList[i].OnShiftRegionImpl(callback, shiftOperation, operationOverride);
			}
		}

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			this.SynchronizeAxisList( );
			for (int i = 0; i < _axisList.Count; i++)
			{
				_axisList[i].VerifyFormulasImpl(removedWorksheet);
			}
		}

		#endregion
		#region Count

		/// <summary>
		/// Returns the number of axes in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				// Syncing here makes Count reflect slots written since the last read; after adding
				// a primary category axis and a primary value axis it returns 2.
				this.SynchronizeAxisList( );
				return _axisList.Count;
			}
		}
		#endregion // Count

		#region IEnumerable<Axis> Members

		public IEnumerator<Axis> GetEnumerator()
		{
			// The returned enumerator runs over the cached list, so adding or removing an axis
			// while enumerating clears that list and makes the enumerator throw on its next move.
			this.SynchronizeAxisList( );
			return _axisList.GetEnumerator( );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			this.SynchronizeAxisList( );
			return _axisList.GetEnumerator( );
		}

		#endregion
		#region GetIndex

		/// <summary>
		/// Maps a type and group to a slot: for example Value with Secondary gives 3, and
		/// SeriesAxis gives 4 whatever the group; any other type value falls back to the category
		/// slots.
		/// </summary>
		private int GetIndex(AxisType type, AxisGroup group)
		{
			switch (type)
			{
				case AxisType.Category:
					return group == AxisGroup.Primary ? 0 : 1;

				case AxisType.Value:
					return group == AxisGroup.Primary ? 2 : 3;

				case AxisType.SeriesAxis:
					return 4;
			}

			return group == AxisGroup.Primary ? 0 : 1;
		}

		#endregion
		#region InternalInsert

		private void InternalInsert(Axis axis, AxisType type, AxisGroup group, bool notify = true)
		{
			// An occupied slot is first removed inside an open transaction, so the removal and
			// this insertion are grouped as one change.
			var existing = this[type, group];
			object exToken = null;
			if (existing != null)
			{
				exToken = this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify);
				this.Remove(type, group);
			}

			var workbook = ((IWorkbookProvider)this).Workbook;
			var worksheet = ((ISheetProvider)this).Sheet;
			var context = new CollectionChangeContext(this, axis);
			ChangeInfo info = null;
			object token = null;
			// Changes are recorded only on a live workbook; with no workbook, or while loading or
			// initializing, the slot is written silently.
			if (workbook != null && workbook.IsLoading == false && this.IsInitializing == false)
			{
				info = _ChangeInfos[AxisCollection.AddID];
				token = info.OnBeforeChange(workbook, worksheet, info.Name);
			}

			_axisArray[this.GetIndex(type, group)] = axis;
			_axisList.Clear( );

			if (info != null)
			{
				info.OnChangeProcessed<CollectionChangeContext, Axis>(context, null, axis);

				if (token != null)
					info.OnAfterChange(workbook, token);

				// The outer transaction is closed only after the insertion's own change has
				// completed.
				if (exToken != null)
					this.OnTransactionalChangeEnd(exToken);
			}

			((IChartObject)this).OnPropertyChanged( );
		}

		#endregion

		#region Add

		/// <summary>
		/// Adds a new axis and returns it.
		/// </summary>
		public Axis Add(AxisType type, AxisGroup group = AxisGroup.Primary)
		{
			// Validation runs before the Axis is built, so an invalid pair such as SeriesAxis with
			// Secondary throws ArgumentException without creating anything.
			this.VerifyIsMutable( );
			this.ValidateIndex(type, group);

			var axis = new Axis(this, type, group);
			this.InternalInsert(axis, type, group, true);

			return axis;
		}
		#endregion // Add

		#region this[AxisType, AxisGroup]

		/// <summary>
		/// Returns the axis at the specified position.
		/// </summary>
		/// <param name="type">The type of axis.</param>
		/// <param name="group">The axis group.</param>
		/// <returns>An <see cref="Axis"/> instance for the specified axis.</returns>
		public Axis this[AxisType type, AxisGroup group = AxisGroup.Primary]
		{
			get
			{
				// Returns null for an empty slot rather than throwing; only an invalid type and
				// group pair throws.
				this.ValidateIndex(type, group);

				return _axisArray[this.GetIndex(type, group)];
			}
		}
		#endregion // this[AxisType, AxisGroup]

		#region IsReadOnly

		/// <summary>
		/// Indicates whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				var wb = this.Workbook;
				// A collection with no workbook is not read-only; otherwise it is read-only when
				// the workbook does not support charts.
				return wb != null ? wb.AreChartsSupported == false : false;
			}
		}
		#endregion // IsReadOnly

		#region Clear

		/// <summary>
		/// Removes all axes from the collection
		/// </summary>
		public void Clear()
		{
			this.VerifyIsMutable( );

			// Several removals are grouped into a single transaction; with zero or one axis no
			// transaction is opened.
			var token = this.Count > 1
				? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify)
				: null;

			_axisList.Clear( );
			// Each removal goes through Remove(Axis), so every axis is recorded and raises its own
			// property change; the loop reads the slot array, not the list each removal clears.
			for (int i = _axisArray.Length - 1; i >= 0; i--)
			{
				var axis = _axisArray[i];
				if (axis != null)
					this.Remove(axis);
			}

			this.OnTransactionalChangeEnd(token);
		}
		#endregion // Clear

		#region Remove

		/// <summary>
		/// Removes the specified axis.
		/// </summary>
		/// <param name="type">The type of axis to remove.</param>
		/// <param name="group">The axis group of the axis to remove.</param>
		public bool Remove(AxisType type, AxisGroup group)
		{
			this.VerifyIsMutable( );
			this.ValidateIndex(type, group);

			var axis = this[type, group];
			if (axis == null)
				return false;

			this.Remove(axis);
			return true;
		}

		internal void Remove(Axis axis)
		{
			// Looks the axis up by reference; an axis not held in any slot is ignored without
			// error.
			int index = -1;
			for (int i = 0; i < _axisArray.Length; i++)
			{
				var a = _axisArray[i];
				if (a == axis)
				{
					index = i;
					break;
				}
			}

			if (index < 0)
				return;

			var workbook = ((IWorkbookProvider)this).Workbook;
			var worksheet = ((ISheetProvider)this).Sheet;
			var info = _ChangeInfos[AxisCollection.RemoveID];
			var context = new CollectionChangeContext(this, axis);

			// in the following 'if', we pass only the worksheet to be validated else exception will be thrown in Worksheet.VerifyPermissions
			object token = workbook != null && workbook.IsLoading == false && this.IsInitializing == false
				? info.OnBeforeChange(workbook, worksheet, info.Name)
				: null;

			_axisArray[index] = null;
			_axisList.Clear( );

			if (workbook != null && workbook.IsLoading == false && this.IsInitializing == false)
			{
				info.OnChangeProcessed<CollectionChangeContext, Axis>(context, null, axis);

				if (token != null)
					info.OnAfterChange(workbook, token);
			}

			((IChartObject)this).OnPropertyChanged( );
		}
		#endregion // Remove

		#region Static ChangeInfos

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter,
			Action<CollectionChangeContext, TValue> setter,
			Action<CollectionChangeContext, TValue> setterCore = null,
			bool isUndoable = true,
			bool isTransactional = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(
				name,
				changeType,
				getter,
				setter,
				setterCore,
				isUndoable,
				permissionsRequired,
				isTransactional,
				null,
				null);
		}


		/// <summary>
		/// Builds a two-entry array holding the Add and Remove descriptors; each undo setter
		/// receives the context captured when the change was made.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			var infos = new ChangeInfo[AxisCollection.NextID - ChartObject.NextID];
			ChangeInfo.PopulateArray(infos, AxisCollection.AddID - ChartObject.NextID, CreateChangeInfo<Axis>("Add", ExcelChangeAction.ChartModify, d => d._axis, (d, v) => UndoAdd(d, v)));
			ChangeInfo.PopulateArray(infos, AxisCollection.RemoveID - ChartObject.NextID, CreateChangeInfo<Axis>("Remove", ExcelChangeAction.ChartModify, d => d._axis, (d, v) => UndoRemove(d, v)));

			return infos;
		}

		private static void UndoAdd(CollectionChangeContext context, Axis oldAxis)
		{
			if (context._axis != null)
				context._collection.Remove(context._axis);
		}

		/// <summary>
		/// Undoing a removal puts the axis back in the slot given by its own Type and AxisGroup,
		/// which again records an Add change.
		/// </summary>
		private static void UndoRemove(CollectionChangeContext context, Axis oldAxis)
		{
			var axis = context._axis;
			context._collection.InternalInsert(axis, axis.Type, axis.AxisGroup, true);
		}
		#endregion
		#region CollectionChangeContext [struct]

		/// <summary>
		/// Captures the collection and the affected axis for a change descriptor; the change source
		/// it reports is the owning chart.
		/// </summary>
		private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			internal readonly AxisCollection _collection;
			internal readonly Axis _axis;

			internal CollectionChangeContext(AxisCollection collection, Axis axis)
			{
				_collection = collection;
				_axis = axis;
			}

			#region IWorkbookProvider Members

			Workbook IWorkbookProvider.Workbook
			{
				get { return _collection.Workbook; }
			}

			#endregion
			#region ISheetProvider Members

			Sheet ISheetProvider.Sheet
			{
				get { return _collection.Sheet; }
			}

			#endregion
			#region IChangeInfoContext Members

			object IChangeInfoContext.Source
			{
				get { return _collection.Chart; }
			}

			#endregion
		}
		#endregion // CollectionChangeContext [struct]
		#region ValidateIndex

		private void ValidateIndex(AxisType type, AxisGroup group)
		{
			Utilities.VerifyEnumValue(type, "type");
			Utilities.VerifyEnumValue(group, "group");

			// The series axis has only one slot, so it may only be in the primary group.
			if (type == AxisType.SeriesAxis && group == AxisGroup.Secondary)
				throw new ArgumentException( );
		}
		#endregion // ValidateIndex

		#region SynchronizeAxisList

		private void SynchronizeAxisList()
		{
			// An empty list is rebuilt from the slots; when every slot is null nothing is added,
			// so the five-slot scan repeats on each call.
			if (_axisList.Count == 0)
			{
				foreach (Axis axis in _axisArray)
				{
					if (axis != null)
						_axisList.Add(axis);
				}
			}
		}
		#endregion // SynchronizeAxisList

		#region EnsurePrimaryAxes

		internal void EnsurePrimaryAxes()
		{
			// Only missing axes are added, so existing primary axes keep their settings; each Add
			// is recorded as its own change.
			if (this[AxisType.Category] == null)
				this.Add(AxisType.Category);

			if (this[AxisType.Value] == null)
				this.Add(AxisType.Value);
		}
		#endregion // EnsurePrimaryAxes
		#region EnsureSecondaryValueAxis

		internal void EnsureSecondaryValueAxis()
		{
			if (this[AxisType.Value, AxisGroup.Secondary] == null)
				this.Add(AxisType.Value, AxisGroup.Secondary);
		}
		#endregion // EnsureSecondaryValueAxis

		#region SetTickmarks

		internal void SetTickmarks(TickMark major, TickMark minor)
		{
			// Applies the same major and minor tick marks to every present axis through their
			// property setters.
			foreach (Axis axis in this)
			{
				axis.MajorTickMark = major;
				axis.MinorTickMark = minor;
			}
		}
		#endregion // SetTickmarks
	}
}
