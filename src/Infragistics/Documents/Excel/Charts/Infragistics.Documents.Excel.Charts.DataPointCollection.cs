/*
 * Keeps the ordered list of per-point formatting objects for one chart series and keeps its length
 * matched to that series. The length comes from the series values, or for a treemap series from
 * the hierarchy of string X values. Resyncing is put off while the workbook is missing or still
 * loading, and every public accessor runs it first when the pending flag is set. Loading goes
 * through InitializeDataPoints, which parks points in a sparse index map, and then
 * OnWorkbookLoaded, which expands that map into the list. Cell shifts insert or remove points and
 * report undo contexts, which UndoShiftImpl replays in the opposite direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using Infragistics;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	public class DataPointCollection : ChartObject, IEnumerable<DataPoint>, IEnumerable
	{
		private List<DataPoint> _dataPoints = new List<DataPoint>();

		/// <summary>
		/// Sparse map from point index to a point read during load; InitializeDataPoints fills it
		/// and DeserializeDataPoints consumes it and sets it back to null.
		/// </summary>
		private Dictionary<int, DataPoint> _deserializedDataPoints;

		/// <summary>
		/// Set when a resync was requested before the workbook could supply values, so readers run
		/// it lazily.
		/// </summary>
		private bool _synchronizePending;

		public DataPoint this[int index]
		{
			get
			{
				if (_synchronizePending)
				{
					SynchronizeFromSeriesValues();
				}
				if (index < 0 || index >= _dataPoints.Count)
				{
					// Throws IndexOutOfRangeException, not ArgumentOutOfRangeException, and only
					// after any pending resync has fixed the size.
					throw new IndexOutOfRangeException();
				}
				return _dataPoints[index];
			}
		}

		public int Count
		{
			get
			{
				if (_synchronizePending)
				{
					SynchronizeFromSeriesValues();
				}
				return _dataPoints.Count;
			}
		}

		internal Series Series => base.Owner as Series;

		internal DataPointCollection(IChartObject owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Stops at the first point that references the region. Enumerating through GetEnumerator
		/// first applies any pending resync, as in the other walkers below.
		/// </summary>
		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			using IEnumerator<DataPoint> enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataPoint current = enumerator.Current;
				if (current.IsReferencingAnythingInRegionImpl(ws, region))
				{
					return true;
				}
			}
			return false;
		}

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			using IEnumerator<DataPoint> enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataPoint current = enumerator.Current;
				current.IterateFormulasImpl(callback);
			}
		}

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			using IEnumerator<DataPoint> enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataPoint current = enumerator.Current;
				current.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
			}
		}

		internal override object UndoShiftImpl(object context)
		{
			if (!(context is List<UndoContext> list))
			{
				return null;
			}
			// num is the net count of points reinserted minus removed by earlier contexts in this
			// pass. It is added to each stored index so later contexts land in the right place.
			// Example: undoing a recorded delete of 2 points at 4 reinserts them there, so a
			// following context with index 9 is applied at 11.
			int num = 0;
			List<UndoContext> list2 = new List<UndoContext>();
			for (int i = 0; i < list.Count; i++)
			{
				UndoContext undoContext = list[i];
				bool isDelete = undoContext._isDelete;
				int num2 = num + undoContext._index;
				DataPoint[] dataPoints = undoContext._dataPoints;
				int num3 = dataPoints.Length;
				if (isDelete)
				{
					_dataPoints.InsertRange(num2, dataPoints);
					num += num3;
				}
				else
				{
					_dataPoints.RemoveRange(num2, num3);
					num -= num3;
				}
				// Records the inverse operation at the adjusted index, so the returned list can
				// undo this undo.
				list2.Add(new UndoContext(!isDelete, num2, dataPoints));
			}
			// Null means nothing changed, which includes the case where context was not a list of
			// UndoContext.
			if (list2.Count > 0)
			{
				list2.TrimExcess();
				return list2;
			}
			return null;
		}

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			using IEnumerator<DataPoint> enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataPoint current = enumerator.Current;
				current.VerifyFormulasImpl(removedWorksheet);
			}
		}

		private void Clear()
		{
			_dataPoints.Clear();
		}

		public bool Contains(DataPoint item)
		{
			if (_synchronizePending)
			{
				SynchronizeFromSeriesValues();
			}
			return _dataPoints.Contains(item);
		}

		public IEnumerator<DataPoint> GetEnumerator()
		{
			if (_synchronizePending)
			{
				SynchronizeFromSeriesValues();
			}
			return _dataPoints.GetEnumerator();
		}

		public int IndexOf(DataPoint item)
		{
			if (_synchronizePending)
			{
				SynchronizeFromSeriesValues();
			}
			return _dataPoints.IndexOf(item);
		}

		internal void OnSeriesShift(int totalPointsExpected, List<Tuple<bool, int, int>> changeRanges, Action<IChartObject, object> callback)
		{
			// Pads with new points or trims the tail so the list first holds totalPointsExpected
			// entries. Reading Count here can also trigger a pending resync.
			while (Count < totalPointsExpected)
			{
				_dataPoints.Add(new DataPoint(this));
			}
			if (_dataPoints.Count > totalPointsExpected)
			{
				_dataPoints.RemoveRange(totalPointsExpected, _dataPoints.Count - totalPointsExpected);
			}
			// changeRanges holds (isDelete, index, count) tuples applied in order, and num offsets
			// each index by what earlier ranges inserted or removed. Example: (insert, 2, 3)
			// followed by (delete, 10, 1) adds three new points at 2 and then removes the point at
			// 13.
			int num = 0;
			List<DataPoint> list = new List<DataPoint>();
			List<UndoContext> list2 = new List<UndoContext>();
			for (int i = 0; i < changeRanges.Count; i++)
			{
				Tuple<bool, int, int> tuple = changeRanges[i];
				bool item = tuple.Item1;
				int num2 = num + tuple.Item2;
				int item2 = tuple.Item3;
				int num3 = num2;
				while (item2 > 0)
				{
					// Deletes capture the existing point objects so undo can reinsert the same
					// instances; inserts create fresh points.
					list.Add((!item) ? new DataPoint(this) : _dataPoints[num3]);
					num3++;
					item2--;
				}
				if (item)
				{
					_dataPoints.RemoveRange(num2, list.Count);
					num -= list.Count;
				}
				else
				{
					_dataPoints.InsertRange(num2, list);
					num += list.Count;
				}
				list2.Add(new UndoContext(item, num2, list.ToArray()));
				list.Clear();
			}
			// The callback runs once with all contexts, and only when at least one range was
			// given.
			if (list2.Count > 0)
			{
				list2.TrimExcess();
				callback(this, list2);
			}
		}

		internal void SynchronizeFromSeriesValues()
		{
			Series series = Series;
			Workbook workbook = base.Workbook;
			// With no workbook, or one still loading, values can't be read, so the work is left to
			// the next accessor call.
			if (workbook == null || workbook.IsLoading)
			{
				_synchronizePending = true;
				return;
			}
			// Clearing the flag before any Count read keeps Count from re-entering this method.
			_synchronizePending = false;
			if (series == null)
			{
				return;
			}
			// A treemap whose X values are string arrays is sized from its category hierarchy;
			// otherwise sizing falls through to Values.
			if (series.ChartType == ChartType.Treemap && SynchronizeFromSeriesValues_Treemap(series))
			{
				return;
			}
			SeriesValues values = series.Values;
			if (values == null)
			{
				Clear();
				return;
			}
			object[] values2 = values.GetValues();
			if (values2 == null || values2.Length == 0)
			{
				Clear();
				return;
			}
			// Existing points keep their indexes and formatting, and only the tail changes.
			// Example: 5 points and 3 values drop points 3 and 4; 3 points and 5 values append two
			// new ones.
			if (Count > values2.Length)
			{
				_dataPoints.RemoveRange(values2.Length, Count - values2.Length);
			}
			while (Count < values2.Length)
			{
				_dataPoints.Add(new DataPoint(this));
			}
		}

		private bool SynchronizeFromSeriesValues_Treemap(Series series)
		{
			return InitializeDataPoints_Treemap(series, false);
		}

		internal DataPoint[] ToArray()
		{
			if (_synchronizePending)
			{
				SynchronizeFromSeriesValues();
			}
			return _dataPoints.ToArray();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (_synchronizePending)
			{
				SynchronizeFromSeriesValues();
			}
			return _dataPoints.GetEnumerator();
		}

		internal void DeserializeDataPoints()
		{
			// This is a no-op unless InitializeDataPoints stored loaded points. The map is cleared
			// at the end, so a second call also does nothing.
			if (_deserializedDataPoints == null)
			{
				return;
			}
			Series series = base.Owner as Series;
			if (series != null && series.ChartType == ChartType.Treemap && series.XValues != null && InitializeDataPoints_Treemap(series, true))
			{
				return;
			}
			object[] array = ((series.Values == null) ? new object[0] : series.Values.GetValues());
			_dataPoints = new List<DataPoint>(array.Length);
			// Builds a dense list with one point per value. Loaded points fill their indexes, gaps
			// get new points, and loaded points past the value count are dropped.
			for (int i = 0; i < array.Length; i++)
			{
				DataPoint value = null;
				_deserializedDataPoints.TryGetValue(i, out value);
				if (value == null)
				{
					value = new DataPoint(this);
				}
				else
				{
					value.Initialize(this);
				}
				_dataPoints.Add(value);
			}
			_deserializedDataPoints = null;
		}

		internal bool InitializeDataPoints_Treemap(Series series, bool isDeserializing)
		{
			GetXValuesResult getXValuesResult = series.XValues?.GetXValues();
			// Returning false when there are no X values, or they are not string arrays, lets
			// callers fall back to sizing by Values.
			if (getXValuesResult == null || getXValuesResult.DataType != XValuesDataType.StringArray)
			{
				return false;
			}
			List<string> list = new List<string>();
			// Walks back from row index to row 0 and returns the first non-empty top-level label,
			// or null if none. It supplies a blank top level.
			Func<List<XValue>, int, string> func = (List<XValue> xValList, int index) => Enumerable.Reverse(xValList.GetRange(0, index + 1)).Select(delegate(XValue x)
			{
				string stringArrayValue = x.StringArrayValue[0];
				return (!string.IsNullOrEmpty(stringArrayValue)) ? stringArrayValue : null;
			}).FirstOrDefault((string x) => x != null);
			// Builds one label per point. Within a row, levels equal to the previous row's same
			// level are skipped until the first level that differs; every later level is kept, and
			// the last level is always kept. Blank levels are skipped, except level 0, which
			// inherits a label. Example: rows (A,X,1), (A,X,2), (A,Y,3) give A,X,1, then 2, then
			// Y,3, which is six points.
			for (int i = 0; i < getXValuesResult.Values.Count; i++)
			{
				XValue xValue = getXValuesResult.Values[i];
				XValue prevXValue = ((i > 0) ? getXValuesResult.Values[i - 1] : null);
				bool flag = true;
				int num = xValue.StringArrayValue.Length - 1;
				for (int j = 0; j < xValue.StringArrayValue.Length; j++)
				{
					string item = xValue.StringArrayValue[j];
					if (string.IsNullOrEmpty(item))
					{
						if (j != 0)
						{
							continue;
						}
						item = func(getXValuesResult.Values, i);
					}
					if (prevXValue != null && j < num)
					{
						string strB = prevXValue.StringArrayValue[j];
						bool item2 = string.Equals(item, strB, StringComparison.InvariantCulture);
						if (flag && !item2)
						{
							flag = false;
						}
						if (!flag)
						{
							list.Add(item);
						}
					}
					else
					{
						list.Add(item);
					}
				}
			}
			// Reuses points by position, from the current list or from the loaded map, so
			// formatting follows an index rather than a label.
			Dictionary<int, DataPoint> dictionary = ((!isDeserializing) ? GetExistingDataPoints() : _deserializedDataPoints);
			_dataPoints = new List<DataPoint>(list.Count);
			for (int num2 = 0; num2 < list.Count; num2++)
			{
				DataPoint dataPoint = null;
				dictionary?.TryGetValue(num2, out dataPoint);
				if (dataPoint == null)
				{
					dataPoint = new DataPoint(this);
				}
				else
				{
					dataPoint.Initialize(this);
				}
				_dataPoints.Add(dataPoint);
			}
			if (isDeserializing)
			{
				_deserializedDataPoints = null;
			}
			return true;
		}

		private Dictionary<int, DataPoint> GetExistingDataPoints()
		{
			// Snapshot keyed by position, taken because _dataPoints is replaced before the lookups
			// happen.
			Dictionary<int, DataPoint> dictionary = new Dictionary<int, DataPoint>();
			if (_dataPoints == null)
			{
				return dictionary;
			}
			for (int i = 0; i < _dataPoints.Count; i++)
			{
				int key = i;
				DataPoint value = _dataPoints[i];
				dictionary.Add(key, value);
			}
			return dictionary;
		}

		internal void InitializeDataPoints(Dictionary<int, DataPoint> dataPoints)
		{
			// Binds each point to this collection now and copies the entries into a new map owned
			// by the collection.
			_deserializedDataPoints = new Dictionary<int, DataPoint>(dataPoints.Count);
			using Dictionary<int, DataPoint>.Enumerator enumerator = dataPoints.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, DataPoint> current = enumerator.Current;
				current.Value.Initialize(this);
				_deserializedDataPoints.Add(current.Key, current.Value);
			}
		}

		/// <summary>
		/// Runs after loading and turns the points parked by InitializeDataPoints into the real
		/// list.
		/// </summary>
		internal void OnWorkbookLoaded()
		{
			_ = Sheet;
			DeserializeDataPoints();
		}

		/// <summary>
		/// One insert or delete made during a shift. _isDelete tells which, _index is where it was
		/// applied, and _dataPoints holds the exact point objects involved.
		/// </summary>
		private struct UndoContext
		{
			internal readonly bool _isDelete;

			internal readonly int _index;

			internal readonly DataPoint[] _dataPoints;

			internal UndoContext(bool isDelete, int index, DataPoint[] dataPoints)
			{
				_isDelete = isDelete;
				_index = index;
				_dataPoints = dataPoints;
			}
		}
	}
}
