using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization;
using System.Security.Permissions;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region ConditionalFormatCollection

	/// <summary>
	/// Provides functionality for handling a collection of conditional formats.
	/// </summary>
	public class ConditionalFormatCollection : IEnumerable<ConditionBase>
	{
		#region Constants

		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int PriorityID = 2;
		private const int ShiftID = 3;
		private const int NextID = 4;

		#endregion //Constants

		#region Member Variables

		private static readonly ChangeInfo[] _ChangeInfos;
		private bool _isInCellInsertDelete;
		private Worksheet _worksheet;
		private readonly List<ConditionBase> _sortedConditions;

		[ThreadStatic]
		internal static List<Tuple<ConditionBase, WorksheetRegionAddress[]>> _ModifiedConditionsWork;

		[ThreadStatic]
		internal static List<Tuple<ISupportFormulaShifts, object, string>> _ModifiedFormulasWork;

		[ThreadStatic]
		internal static List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>> _DeletedConditionsWork;

		[ThreadStatic]
		internal static List<WorksheetRegionAddress> _OriginalAddressesWork;

		#endregion //Member Variables

		#region Constructors

		internal ConditionalFormatCollection(Worksheet worksheet)
		{
			_worksheet = worksheet;
			_sortedConditions = new List<ConditionBase>();
		}

		static ConditionalFormatCollection()
		{
			_ChangeInfos = CreateChangeInfos();
		}
		#endregion //Constructors

		#region Base class overrides

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A IEnumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<ConditionBase> GetEnumerator()
		{
			return _sortedConditions.GetEnumerator();
		}

		#endregion // GetEnumerator 

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An IEnumerator that represents a collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _sortedConditions.GetEnumerator();
		}

		#endregion // GetEnumerator 

		#endregion //Base class overrides

		#region Properties

		#region Public

		#region Count

		/// <summary>
		/// Returns the total number of items in 
		/// the collection.
		/// </summary>
		public int Count
		{
			get { return _sortedConditions.Count; }
		}

		#endregion //Count

		#region Item

		/// <summary>
		/// Returns the specified conditional format condition.
		/// </summary>
		/// <param name="index">The index of the conditional format to retrieve.</param>
		/// <returns>The conditional format condition at the specified index.</returns>
		public ConditionBase this[int index]
		{
			get { return _sortedConditions[index]; }
		}

		#endregion //Item

		#endregion //Public 

		#region Private/Internal

		internal Workbook Workbook
		{
			get
			{
				return _worksheet != null
					? _worksheet.Workbook
					: null;
			}
		}

		internal Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion //Private/Internal

		#endregion //Properties

		#region Methods

		#region Internal

		internal void Add(ConditionBase condition, bool notify = false)
		{
			this.AddCore(_sortedConditions.Count, condition, notify);
		}

		/// <summary>
		/// The context snapshots the rule's region addresses before the insert, so undo of this add
		/// has the addresses as they were. undoneAddresses is given only when a remove is being
		/// undone, and it restores those regions.
		/// </summary>
		private void AddCore(int insertAtIndex, ConditionBase condition, bool notify = true, IEnumerable<WorksheetRegionAddress> undoneAddresses = null)
		{
			var info = _ChangeInfos[ConditionalFormatCollection.AddID];
			var ctx = new CollectionChangeContext(this, condition, insertAtIndex);
			// A null begin value means no surrounding change was opened, so OnAfterChange is
			// skipped.
			var beginReturnValue = info.OnBeforeChange(_worksheet.Workbook, _worksheet, info.Name);
			_sortedConditions.Insert(insertAtIndex, condition);
			if (undoneAddresses != null)
				condition.UndoRemove(undoneAddresses);
			info.OnChangeProcessed(ctx, null, condition);

			if (beginReturnValue != null)
				info.OnAfterChange(_worksheet.Workbook, beginReturnValue);

			if (notify)
				condition.NotifyWorkbookOnConditonalFormatChanged();
		}

		internal void Insert(int index, ConditionBase condition)
		{
			this.AddCore(index, condition, true);
		}

		internal void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			int count = this.Count;
			for (int i = 0; i < count; i++)
				_sortedConditions[i].IterateFormulas(callback);
		}

		#endregion //Internal

		#region Public

		/// <summary>
		/// Creates a new <see cref="OperatorConditionalFormat"/> object based on the specified region address and format operator.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="conditionOperator">The <see cref="FormatConditionOperator"/> used to determine when the format condition is activated.</param>
		/// <returns>A new <see cref="OperatorConditionalFormat"/> object.</returns>
		public OperatorConditionalFormat AddOperatorCondition(string regionAddress, FormatConditionOperator conditionOperator = FormatConditionOperator.Equal)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			OperatorConditionalFormat newCondition = new OperatorConditionalFormat(regions, conditionOperator);
			// New rules go in at index 0, which makes the newest rule the highest priority.
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="FormulaConditionalFormat"/> object based on the specified region address and formula.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="formula">A valid formula that returns a boolean value that identifies if the condition is activated or not.</param>
		/// <param name="cellReferenceMode">Optional. A <see cref="CellReferenceMode"/> value that specified if the region address to be parsed is into an A1 or R1C1 representation. Default is <see cref="CellReferenceMode.A1"/>.</param>
		/// <returns>A new <see cref="FormulaConditionalFormat"/> object.</returns>
		public FormulaConditionalFormat AddFormulaCondition(string regionAddress, string formula, CellReferenceMode? cellReferenceMode = default(CellReferenceMode?))
		{
			var regions = this.VerifyRegionAddress(regionAddress, cellReferenceMode);
			FormulaConditionalFormat newCondition = new FormulaConditionalFormat(regions, formula, cellReferenceMode);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="RankConditionalFormat"/> object based on the specified region address and rank and percent string type arguments.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="topBottom">Optional. The <see cref="FormatConditionTopBottom"/> option used to determine when the format condition is activated. Default is <see cref="Infragistics.Documents.Excel.FormatConditionTopBottom.Top"/>.</param>
		/// <param name="rank">Optional. The rank integer to be evaluated against the <paramref name="topBottom"/> argument value. Default is 10.</param>
		/// <returns>A new <see cref="RankConditionalFormat"/> object.</returns>
		public RankConditionalFormat AddRankCondition(string regionAddress, FormatConditionTopBottom topBottom = FormatConditionTopBottom.Top, int rank = 10)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			RankConditionalFormat newCondition = new RankConditionalFormat(regions, topBottom, rank);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="AverageConditionalFormat"/> based on the specified region and above/below arguments.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="aboveBelow">Optional. The <see cref="FormatConditionAboveBelow"/> option used to determine when the format condition is activated. Default is <see cref="Infragistics.Documents.Excel.FormatConditionAboveBelow.AboveAverage"/>.</param>
		/// <returns>A new <see cref="AverageConditionalFormat"/> object.</returns>
		public AverageConditionalFormat AddAverageCondition(string regionAddress, FormatConditionAboveBelow aboveBelow = FormatConditionAboveBelow.AboveAverage)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			AverageConditionalFormat newCondition = new AverageConditionalFormat(regions, aboveBelow);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="UniqueConditionalFormat"/> object based on the specified region.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="UniqueConditionalFormat"/> object.</returns>
		public UniqueConditionalFormat AddUniqueCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			UniqueConditionalFormat newCondition = new UniqueConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="DuplicateConditionalFormat"/> object based on the specified region.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="DuplicateConditionalFormat"/> object.</returns>
		public DuplicateConditionalFormat AddDuplicateCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			DuplicateConditionalFormat newCondition = new DuplicateConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="DateTimeConditionalFormat"/> based on the specified region address and date time operator.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="dateOperator">Optional. The <see cref="FormatConditionTimePeriod"/> option used to determine when the condition is activated.</param>
		/// <returns>A new <see cref="DateTimeConditionalFormat"/></returns>
		public DateTimeConditionalFormat AddDateTimeCondition(string regionAddress, FormatConditionTimePeriod dateOperator = FormatConditionTimePeriod.Today)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			DateTimeConditionalFormat newCondition = new DateTimeConditionalFormat(regions, dateOperator);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="TextOperatorConditionalFormat"/> based on the specified region address, text and text operator.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="text">Optional. The search text</param>
		/// <param name="textOperator">Optional. The <see cref="FormatConditionTextOperator"/> option used to determine whether a format is activated or not.</param>
		/// <returns>A new <see cref="TextOperatorConditionalFormat"/> object.</returns>
		public TextOperatorConditionalFormat AddTextCondition(string regionAddress, string text = null, FormatConditionTextOperator textOperator = FormatConditionTextOperator.BeginsWith)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			TextOperatorConditionalFormat newCondition = new TextOperatorConditionalFormat(regions, text, textOperator);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="BlanksConditionalFormat"/> based on the specified region address.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="BlanksConditionalFormat"/> object.</returns>
		public BlanksConditionalFormat AddBlanksCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			BlanksConditionalFormat newCondition = new BlanksConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="NoBlanksConditionalFormat"/> based on the specified region address.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="NoBlanksConditionalFormat"/> object.</returns>
		public NoBlanksConditionalFormat AddNoBlanksCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			NoBlanksConditionalFormat newCondition = new NoBlanksConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="ErrorsConditionalFormat"/> based on the specified region address.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="ErrorsConditionalFormat"/> object.</returns>
		public ErrorsConditionalFormat AddErrorsCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			ErrorsConditionalFormat newCondition = new ErrorsConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="NoErrorsConditionalFormat"/> based on the specified region address.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="NoErrorsConditionalFormat"/> object.</returns>
		public NoErrorsConditionalFormat AddNoErrorsCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			NoErrorsConditionalFormat newCondition = new NoErrorsConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="ColorScaleConditionalFormat"/> object based on the specified region address and color scale type.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="colorScaleType">The <see cref="ColorScaleType"/> that indicates the type of color scaling method to this conditional format.</param>
		/// <returns>A new <see cref="ColorScaleConditionalFormat"/> object.</returns>
		public ColorScaleConditionalFormat AddColorScaleCondition(string regionAddress, ColorScaleType colorScaleType)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			ColorScaleConditionalFormat newCondition = new ColorScaleConditionalFormat(regions, colorScaleType);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="IconSetConditionalFormat"/> object based on the specified region address and icon set type.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <param name="iconSet">A <see cref="FormatConditionIconSet"/> that indicates the type of icon set to apply to this format condition. Default is <see cref="FormatConditionIconSet.IconSet3TrafficLights1"/>.</param>
		/// <returns>A new <see cref="IconSetConditionalFormat"/> object.</returns>
		public IconSetConditionalFormat AddIconSetCondition(string regionAddress, FormatConditionIconSet iconSet = FormatConditionIconSet.IconSet3TrafficLights1)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			IconSetConditionalFormat newCondition = new IconSetConditionalFormat(regions, iconSet);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Creates a new <see cref="DataBarConditionalFormat"/> object based on the specified region address.
		/// </summary>
		/// <param name="regionAddress">A string that specifies the region(s) over which the conditional format rule is to be applied.</param>
		/// <returns>A new <see cref="DataBarConditionalFormat"/> object.</returns>
		public DataBarConditionalFormat AddDataBarCondition(string regionAddress)
		{
			var regions = this.VerifyRegionAddress(regionAddress);
			DataBarConditionalFormat newCondition = new DataBarConditionalFormat(regions);
			Insert(0, newCondition);
			return newCondition;
		}

		/// <summary>
		/// Removes all conditional formats(s) in this collection.
		/// </summary>
		public void Clear()
		{
			// A transaction is opened only when more than one rule is removed, so that a clear of
			// several rules undoes as one step.
			var transactionContext = _sortedConditions.Count > 1  ? this.OnTransactionalChangeBegin(ExcelChangeAction.ConditionalFormat) : null;

			// Removing from the end keeps the lower indexes valid while the list shrinks.
			for (int i = _sortedConditions.Count - 1; i >= 0; i--)
				this.RemoveAt(i);

			this.OnTransactionalChangeEnd(transactionContext);
		}

		/// <summary>
		/// Determines whether an element is in the <see cref="ConditionalFormatCollection"/>.
		/// </summary>
		/// <param name="condition">The condition to seek.</param>
		/// <returns>true if the condition is found in the <see cref="ConditionalFormatCollection"/>; otherwise, false.</returns>
		public bool Contains(ConditionBase condition)
		{
			return _sortedConditions.Contains(condition);
		}

		/// <summary>
		/// Returns the index of the specified condition in this collection.
		/// </summary>
		/// <param name="condition">The condition to seek.</param>
		/// <returns>The zero-based index of the condition, or -1 if it is not in the collection.</returns>
		public int IndexOf(ConditionBase condition)
		{
			return _sortedConditions.IndexOf(condition);
		}

		private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<CollectionChangeContext, TValue> getter, Action<CollectionChangeContext, TValue> setter, Action<CollectionChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
		}

		private static ChangeInfo CreatePriorityChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<PriorityChangeContext, TValue> getter, Action<PriorityChangeContext, TValue> setter, Action<PriorityChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<PriorityChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
		}

		private static ChangeInfo CreateShiftChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<ShiftChangeContext, TValue> getter, Action<ShiftChangeContext, TValue> setter, Action<ShiftChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ShiftChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			// Holds one entry per ID from AddID through ShiftID. NextID equals the array length.
			var changeInfos = new ChangeInfo[4];

			ChangeInfo.PopulateArray(
				changeInfos,
				AddID,
				CreateChangeInfo(
					"Add",
					ExcelChangeAction.ConditionalFormat,
					c => c._condition,
					(c, v) => UndoAdd(c, v)));
			ChangeInfo.PopulateArray(
				changeInfos,
				RemoveID,
				CreateChangeInfo("Remove",
					ExcelChangeAction.ConditionalFormat,
					c => c._condition,
					(c, v) => UndoRemove(c, v)));
			ChangeInfo.PopulateArray(
				changeInfos,
				PriorityID,
				CreatePriorityChangeInfo(
					"Priority",
					ExcelChangeAction.ConditionalFormat,
					c => c._condition,
					(c, v) => UndoPriority(c, v)));

			ChangeInfo.PopulateArray(
				changeInfos,
				ShiftID,
				CreateShiftChangeInfo<object>(
					"Shift",
					ExcelChangeAction.ConditionalFormat,
					_ => null,
					(c, v) => c.Undo()));

			return changeInfos;
		}

		private object OnTransactionalChangeBegin(ExcelChangeAction changeType)
		{
			Workbook workbook = _worksheet.Workbook;
			if (workbook == null || !workbook.HasOwner)
				return null;

			return workbook.OnTransactionalChangeBegin(_worksheet, changeType);
		}

		private void OnTransactionalChangeEnd(object beginReturnValue)
		{
			if (beginReturnValue != null)
			{
				Workbook workbook = _worksheet.Workbook;
				if (workbook != null)
					workbook.OnTransactionalChangeEnd(beginReturnValue);
			}
		}


		private struct CollectionChangeContext : IChangeInfoContext
		{
			internal readonly int _index;
			internal readonly ConditionalFormatCollection _collection;
			internal readonly ConditionBase _condition;
			internal readonly WorksheetRegionAddress[] _regionAddresses;

			internal CollectionChangeContext(ConditionalFormatCollection collection, ConditionBase condition, int index)
			{
				_collection = collection;
				_condition = condition;
				_index = index;
				int count = condition.Regions.Count;
				_regionAddresses = new WorksheetRegionAddress[count];
				for (int i = 0; i < count; i++)
				{
					_regionAddresses[i] = condition.Regions[i].Address;
				}
			}

			public Workbook Workbook { get { return _collection.Workbook; } }

			public Sheet Sheet { get { return _collection._worksheet; } }
		
			public object Source
			{
				get { return _collection._worksheet; }
			}
		}

		private struct PriorityChangeContext : IChangeInfoContext
		{
			internal readonly int _oldIndex;
			internal readonly int _newIndex;
			internal readonly ConditionBase _condition;
			internal readonly ConditionalFormatCollection _collection;

			internal PriorityChangeContext(ConditionalFormatCollection collection, ConditionBase condition, int oldIndex, int newIndex)
			{
				_collection = collection;
				_condition = condition;
				_oldIndex = oldIndex;
				_newIndex = newIndex;
			}

			public Workbook Workbook { get { return _collection.Workbook; } }

			public Sheet Sheet { get { return _collection._worksheet; } }
		
			public object Source
			{
				get { return _collection._worksheet; }
			}
		}

		private struct ShiftChangeContext : IChangeInfoContext
		{
			internal readonly ConditionalFormatCollection _collection;
			internal readonly Tuple<ConditionBase, WorksheetRegionAddress[]>[] _modified;
			internal readonly Tuple<ISupportFormulaShifts, object, string>[] _modifiedFormulas;
			internal readonly Tuple<ConditionBase, int, WorksheetRegionAddress[]>[] _deleted;
			internal readonly ConditionBase[] _added;

			internal ShiftChangeContext(ConditionalFormatCollection collection, List<Tuple<ConditionBase, WorksheetRegionAddress[]>> modifiedConditions, List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>> deletedConditions, List<Tuple<ISupportFormulaShifts, object, string>> modifiedFormulas, List<ConditionBase> addedConditions)
			{
				_collection = collection;
				_modified = modifiedConditions != null ? modifiedConditions.ToArray() : null;
				_modifiedFormulas = modifiedFormulas != null ? modifiedFormulas.ToArray() : null;
				_deleted = deletedConditions != null ? deletedConditions.ToArray() : null;
				_added = addedConditions != null ? addedConditions.ToArray() : null;
			}

			/// <summary>
			/// Reverses a recorded shift and records the opposite change, so that redo can replay
			/// it. Added rules are removed, deleted rules are reinserted at their saved indexes,
			/// and regions and formulas are restored. What was removed here becomes the "deleted"
			/// set for redo, and vice versa.
			/// </summary>
			public void Undo()
			{
				Worksheet worksheet = (Worksheet)this.Sheet;
				if (worksheet == null)
					return;

				// This reuses the thread-static work lists. They must have been created by an
				// earlier OnShiftRegion on this thread.
				_ModifiedConditionsWork.Clear();
				_DeletedConditionsWork.Clear();
				_ModifiedFormulasWork.Clear();

				var preventUndoUnitCreation = Workbook.PreventUndoUnitCreation;
				Workbook.PreventUndoUnitCreation = false;

				List<ConditionBase> deletedInRedo = _deleted != null ? new List<ConditionBase>(_deleted.Length) : null;
				List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>> addInRedo = _added != null ? _DeletedConditionsWork : null;
				List<Tuple<ConditionBase, WorksheetRegionAddress[]>> modifiedInRedo = _modified != null ? _ModifiedConditionsWork : null;
				List<Tuple<ISupportFormulaShifts, object, string>> modifiedFormulasInRedo = _modifiedFormulas != null ? _ModifiedFormulasWork : null;

				if (_added != null)
				{
					// Added rules are removed in reverse order and inserted at the front of the
					// redo list. This keeps the redo list in ascending index order, so reinsertion
					// can run forward.
					for (int i = _added.Length - 1; i >= 0; i--)
					{
						var condition = _added[i];
						int index = _collection.IndexOf(condition);

						if (index >= 0)
						{
							var originalRegionAddressAll = new WorksheetRegionAddress[condition.Regions.Count];
							for (int j = 0; j < originalRegionAddressAll.Length; j++)
								originalRegionAddressAll[j] = condition.Regions[j].Address;

							addInRedo.Insert(0, Tuple.Create(condition, index, originalRegionAddressAll));
							_collection._sortedConditions.RemoveAt(index);
							condition.Remove();
						}
					}
				}

				if (_deleted != null)
				{
					// Deleted rules are reinserted in ascending index order, so each saved index
					// is valid once the earlier rules are back in place.
					for (int i = 0; i < _deleted.Length; i++)
					{
						var info = _deleted[i];
						var deleted = info.Item1;

						_collection._sortedConditions.Insert(info.Item2, deleted);
						deletedInRedo.Add(deleted);

						deleted.UndoRemove(info.Item3);
					}
				}

				if (_modified != null)
				{
					foreach (var item in _modified)
					{
						var c = item.Item1;

						WorksheetRegionAddress[] originalRegionAddressAll = new WorksheetRegionAddress[c.Regions.Count];
						for (int i = 0; i < originalRegionAddressAll.Length; i++)
							originalRegionAddressAll[i] = c.Regions[i].Address;

						// The current addresses are captured before the saved ones are put back.
						// The redo step then swaps them again.
						c.ReplaceAddresses(this.Sheet as Worksheet, item.Item2);
	
						modifiedInRedo.Add(Tuple.Create(c, originalRegionAddressAll));
					}
				}

				if (_modifiedFormulas != null)
				{
					foreach (var item in _modifiedFormulas)
					{
						var originalFormula = item.Item1.UndoFormulaShift(item.Item2, item.Item3);

						if (originalFormula != null)
							modifiedFormulasInRedo.Add(Tuple.Create(item.Item1, item.Item2, originalFormula));
					}
				}

				var info1 = (ChangeInfo<ShiftChangeContext, object>)_ChangeInfos[ShiftID];
				// Added and deleted are passed in swapped positions on purpose. Rules removed by
				// this undo are re-added by redo, and rules reinserted here are removed again.
				var context1 = new ConditionalFormatCollection.ShiftChangeContext(_collection, modifiedInRedo, addInRedo, modifiedFormulasInRedo, deletedInRedo);
				info1.OnChange(context1, null, null);

				Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;

				_ModifiedConditionsWork.Clear();
				_DeletedConditionsWork.Clear();
				_ModifiedFormulasWork.Clear();
			}

			public Workbook Workbook { get { return _collection.Workbook; } }

			public Sheet Sheet { get { return _collection._worksheet; } }
		
			public object Source
			{
				get { return _collection._worksheet; }
			}
		}

		#endregion //Public

		#endregion //Methods

		#region Operation Methods

		#region OnShiftRegion

		internal void OnShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// Undo of a shift is replayed through ShiftChangeContext.Undo, so shifting the regions
			// again here would apply the change twice.
			if (operationOverride != null && operationOverride.IsUndoOperation)
				return;

			// These lists are thread-static, so each thread lazily creates its own and clears it
			// on reuse. The lists are shared with ShiftChangeContext.Undo, which must not run
			// while a shift on the same thread is in progress.
			if (_ModifiedConditionsWork == null)
				_ModifiedConditionsWork = new List<Tuple<ConditionBase, WorksheetRegionAddress[]>>();
			else
				_ModifiedConditionsWork.Clear();

			if (_ModifiedFormulasWork == null)
				_ModifiedFormulasWork = new List<Tuple<ISupportFormulaShifts, object, string>>();
			else
				_ModifiedFormulasWork.Clear();

			if (_DeletedConditionsWork == null)
				_DeletedConditionsWork = new List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>>();
			else
				_DeletedConditionsWork.Clear();

			if (_OriginalAddressesWork == null)
				_OriginalAddressesWork = new List<WorksheetRegionAddress>();
			else
				_OriginalAddressesWork.Clear();

			Worksheet worksheet = shiftOperation.Worksheet;

			for (int i = 0; i < _sortedConditions.Count; i++)
			{
				ConditionBase condition = _sortedConditions[i];

				_OriginalAddressesWork.Clear();

				ReadOnlyCollection<WorksheetRegion> regions = condition.Regions;
				for (int regAddrIndex = 0; regAddrIndex < regions.Count; regAddrIndex++)
				{
					WorksheetRegion region = regions[regAddrIndex];
					WorksheetRegionAddress address = region.Address;

					_OriginalAddressesWork.Add(address);
				}

				// Snapshots of the addresses are taken before ShiftRegions changes the regions.
				// They are the undo data for this rule.
				var modified = condition.ShiftRegions(this._isInCellInsertDelete, shiftOperation, operationOverride, _OriginalAddressesWork);
				// Formulas are shifted only while the rule still has a region. Each change is
				// recorded so that ShiftChangeContext.Undo can reverse it.
				if (condition.Regions.Count > 0)
					((ISupportFormulaShifts)condition).ShiftFormulas((s, x, f) => ConditionalFormatCollection._ModifiedFormulasWork.Add(Tuple.Create(s, x, f)), shiftOperation, operationOverride);

				if (modified)
				{
					if (condition.Regions.Count == 0)
					{
						condition.Remove();

						// Each earlier removal in this pass has already lowered i by one. Adding
						// the count of deleted rules recovers the rule's original index, which
						// undo reinserts at in forward order. Example: rules at 2 and 3 both
						// deleted are stored as 2 and 3.
						_DeletedConditionsWork.Add(Tuple.Create(condition, i + _DeletedConditionsWork.Count, _OriginalAddressesWork.ToArray()));

						this._sortedConditions.RemoveAt(i);
						// Decrementing i here keeps the next rule, which has just moved into slot
						// i, from being skipped.
						i--;
					}
					else
						_ModifiedConditionsWork.Add(Tuple.Create(condition, _OriginalAddressesWork.ToArray()));
				}
			}

			_OriginalAddressesWork.Clear();

			if (_ModifiedConditionsWork.Count > 0 || _DeletedConditionsWork.Count > 0 || _ModifiedFormulasWork.Count > 0)
			{
				// Undo-unit creation is forced on while the shift change is recorded, and the
				// caller's setting is restored afterwards.
				var preventUndoUnitCreation = _worksheet.Workbook.PreventUndoUnitCreation;
				_worksheet.Workbook.PreventUndoUnitCreation = false;

				var info = (ChangeInfo<ShiftChangeContext, object>)_ChangeInfos[ShiftID];
				// The context copies the work lists with ToArray, so clearing them below does not
				// affect the recorded undo.
				var context = new ShiftChangeContext(this, _ModifiedConditionsWork, _DeletedConditionsWork, _ModifiedFormulasWork, null);
				info.OnChange(context, null, null);

				_worksheet.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;
			}

			foreach (var item in _ModifiedConditionsWork)
				item.Item1.NotifyWorkbookOnConditonalFormatChanged();

			_ModifiedFormulasWork.Clear();

			_ModifiedConditionsWork.Clear();
			_DeletedConditionsWork.Clear();
		}

		#endregion // OnShiftRegion

		#endregion // Operation Methods

		#region Define new conditionals

		#region Remove

		/// <summary>
		/// Removes the first occurrence of the specified condition from this collection.
		/// </summary>
		/// <param name="condition">The condition to remove.</param>
		/// <returns>true if item is successfully removed; otherwise, false. This method also returns false if item was not found in the original collection.</returns>
		public bool Remove(ConditionBase condition)
		{
			int index = _sortedConditions.IndexOf(condition);
			if (index >= 0)
			{
				RemoveAt(index);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the element at the specified index of this collection.
		/// </summary>
		/// <param name="index">The index of the element to remove.</param>
		public void RemoveAt(int index)
		{
			ConditionBase condition = _sortedConditions[index];
			var info = _ChangeInfos[RemoveID];
			var ctx = new ConditionalFormatCollection.CollectionChangeContext(this, condition, index);
			var beginReturnValue = info.OnBeforeChange(_worksheet.Workbook, _worksheet, info.Name);
			// The context is built before removal, so undo can reinsert the rule at the same index
			// with its original regions.
			condition.Remove();
			_sortedConditions.RemoveAt(index);
			info.OnChangeProcessed(ctx, condition, null);

			if (beginReturnValue != null)
				info.OnAfterChange(_worksheet.Workbook, beginReturnValue);

			condition.NotifyWorkbookOnConditonalFormatChanged();
		}

		#endregion //Remove


		private static void UndoAdd(CollectionChangeContext context, ConditionBase oldCondition)
		{
			int index = context._collection.IndexOf(context._condition);
			if (index >= 0)
				context._collection.RemoveAt(index);
		}

		private static void UndoRemove(CollectionChangeContext context, ConditionBase oldCondition)
		{
			ConditionBase condition = context._condition;
			context._collection.AddCore(context._index, condition, true, context._regionAddresses);
		}

		#endregion // Define new conditionals

		#region SetPriority

		internal void SetPriority(int priority, ConditionBase condition)
		{
			var oldIndex = _sortedConditions.IndexOf(condition);
			if (oldIndex < 0)
				return;

			// Priority is 1-based and the list is 0-based. Example: priority 1 moves the rule to
			// index 0. Values out of range are clamped to the first or last slot.
			int newIndex = priority - 1;
			newIndex = Math.Max(0, Math.Min(newIndex, _sortedConditions.Count - 1));

			var info = _ChangeInfos[PriorityID];
			var ctx = new ConditionalFormatCollection.PriorityChangeContext(this, condition, oldIndex, newIndex);
			var beginReturnValue = info.OnBeforeChange(_worksheet.Workbook, _worksheet, info.Name);
			// Removal happens before insertion, so newIndex is measured against the list without
			// the rule. Clamping to Count - 1 therefore stays in range.
			_sortedConditions.RemoveAt(oldIndex);
			_sortedConditions.Insert(newIndex, condition);
			info.OnChangeProcessed(ctx, condition, null);

			if (beginReturnValue != null)
				info.OnAfterChange(_worksheet.Workbook, beginReturnValue);

			condition.NotifyWorkbookOnConditonalFormatChanged();
		}

		private static void UndoPriority(PriorityChangeContext context, ConditionBase oldCondition)
		{
			ConditionBase condition = context._condition;
			// The old index is turned back into a 1-based priority. Calling SetPriority records a
			// new priority change, which serves as the redo.
			context._collection.SetPriority(context._oldIndex + 1, context._condition);
		}

		#endregion // SetPriority

		#region VerifyRegionAddress

		private WorksheetRegion[] VerifyRegionAddress(string regionAddress)
		{
			return _worksheet.GetRegions(regionAddress, _worksheet.CellReferenceMode);
		}

		private WorksheetRegion[] VerifyRegionAddress(string regionAddress, CellReferenceMode? cellReferenceMode)
		{
			return _worksheet.GetRegions(regionAddress, cellReferenceMode ?? _worksheet.CellReferenceMode);
		}

		#endregion // VerifyRegionAddress

		#region GetFormatsForCell

		internal void GetFormatsForCell(List<ConditionBase> list, int rowIndex, short columnIndex)
		{
			var conditions = _sortedConditions;
			int count = conditions.Count;
			for (int i = 0; i < count; i++)
			{
				ConditionBase condition = conditions[i];
				if (condition != null &&
					condition.IsCellInRegion(rowIndex, columnIndex) == true)
				{
					list.Add(condition);
				}
			}
		}

		#endregion // GetFormatsForCell

		#region HasFormatsWithFormatStrings

		internal bool HasFormatsWithFormatStrings(int rowIndex, short columnIndex)
		{
			int count = this.Count;
			for (int i = 0; i < count; i++)
			{
				// Only ConditionalFormatBase rules that have a non-empty format string count.
				ConditionalFormatBase conditionalFormat = this[i] as ConditionalFormatBase;

				if (conditionalFormat == null ||
					string.IsNullOrEmpty(conditionalFormat.CellFormat.FormatString))
				{
					continue;
				}

				for (int j = 0; j < conditionalFormat.Regions.Count; j++)
				{
					WorksheetRegion region = conditionalFormat.Regions[j];
					if (true == region.Contains(rowIndex, columnIndex))
						return true;
				}
			}

			return false;
		}

		#endregion HasFormatsWithFormatStrings

		#region SetIsInCellInsertDelete

		/// <summary>
		/// While this flag is set, ShiftRegions is told the shift comes from a cell insert or
		/// delete. SnapshotRegionEnd resets it.
		/// </summary>
		internal void SnapshotRegionBegin(bool calledFromCellInsertDelete = false)
		{
			_isInCellInsertDelete = calledFromCellInsertDelete;
		}

		#endregion //SetIsInCellInsertDelete

		#region SetIsInCellInsertDelete

		internal void SnapshotRegionEnd()
		{
			_isInCellInsertDelete = false;
		}

		#endregion //SetIsInCellInsertDelete

		#region OnCellChange

		internal void OnCellChange(WorksheetRow row, int columnIndex)
		{
			Workbook workbook = this.Workbook;
			if (workbook.IsLoading)
				return;

			var conditions = _sortedConditions;
			int count = conditions.Count;

			int rowIndex = row.Index;
			// The column index is narrowed to short. Indexes above short.MaxValue would wrap.
			short columnIndexTyped = (short)columnIndex;
			for (int i = 0; i < count; i++)
			{
				ConditionBase c = conditions[i];

				// Rules that react to any cell are notified at once. Rules that react to their own
				// region fall through to the region check. Rules that need no notification are
				// skipped.
				switch (c.NotificationType)
				{
					case FormatConditionNotificationType.NoneRquired:
						continue;

					default:
						Debug.Assert(false, "Unknown FormatConditionNotificationType!");
						continue;

					case FormatConditionNotificationType.WhenCellInRegionChanges:
						break;

					case FormatConditionNotificationType.WhenAnyCellChanges:
						c.NotifyWorkbookOnConditonalFormatChanged();
						continue;
				}

				bool isFirst = true;
				int regionCount = c.Regions.Count;
				for (int j = 0; j < regionCount; j++)
				{
					WorksheetRegion region = c.Regions[j];

					if (region.Contains(rowIndex, columnIndexTyped))
					{
						// OnCellInRegionChanged runs once per rule, but the workbook is told about
						// each containing region.
						if (isFirst)
						{
							isFirst = false;
							c.OnCellInRegionChanged();
						}

						workbook.OnConditonalFormatChanged(region);
					}
				}
			}
		}

		#endregion //OnCellChange

		#region OnCurrentFormatChanged

		internal void OnCurrentFormatChanged(WorkbookFormat oldFormat)
		{
			// A missing old format, or an old format that was already the legacy template, needs
			// no conversion.
			if (oldFormat == default(WorkbookFormat) ||
				oldFormat == WorkbookFormat.Excel97To2003Template)
			{
				return;
			}

			switch (_worksheet.CurrentFormat)
			{
				case WorkbookFormat.Excel97To2003:
				case WorkbookFormat.Excel97To2003Template:
					// We need to remove non-format string conditions.
					for (int i = 0; i < _sortedConditions.Count; i++)
					{
						ConditionBase condition = _sortedConditions[i];
						// Conversion may empty a rule's regions. Such rules are dropped directly,
						// without recording an undo.
						condition.OnConvertToExcel97To2003Format();

						if (condition.Regions.Count == 0)
						{
							_sortedConditions.RemoveAt(i);
							i--;
						}
					} // end for
					break;
			} // end switch
		}

		#endregion //OnCurrentFormatChanged

		#region OnGeneralFormatCellInitialValue

		/// <summary>
		/// Decides whether a new general-format cell inherits a nearby rule. Returns false when the
		/// cell is in a table, already has more than one rule, or is A1. Otherwise it walks up to
		/// three rows above, then up to three columns to the left, and returns true at the first
		/// neighbour whose rule tests the same kind of value and can grow to cover the cell. The
		/// list is both output and scratch space, and it is left holding only the rules that were
		/// kept.
		/// </summary>
		internal bool OnGeneralFormatCellInitialValue(List<ConditionBase> list, int rowIndex, short columnIndex, bool isNumeric)
		{
			// There's nothing to do if the cell is in a table because the table region will always apply.
			if (_worksheet.Tables.IsCellInTable(rowIndex, columnIndex))
				return false;

			// get a list of the conditions that affect the 
			// cell with the specified address.
			//
			this.GetFormatsForCell(
				list,
				rowIndex,
				columnIndex);

			// if this cell is part of more than one conditional format
			// then the number stays general. OR
			// if there's none, then we're done also.
			//
			if (list.Count > 1 ||
				// Also no cells before A1
				rowIndex == 0 && columnIndex == 0)
			{
				return false;
			}

			// Example: for rowIndex 5 and columnIndex 4, rows 4 down to 2 are checked in column 4,
			// then columns 3 down to 1 in row 2. For rowIndex 1 the bound is clamped to 0.
			int upperBound_row = Math.Max(0, rowIndex - 3);			// 3 cells or up to A1
			int upperBound_col = Math.Max(0, columnIndex - 3);		// 3 cells or up to A1

			// When the cell is already on the bound row, there is no row above to check, so the
			// walk starts one column to the left in the same row.
			bool isTopRow = rowIndex == upperBound_row;
			int pos_row = isTopRow ? rowIndex : rowIndex - 1;
			short pos_col = isTopRow ? (short)(columnIndex - 1) : columnIndex;

			while (pos_col >= upperBound_col && pos_row >= upperBound_row)
			{
				this.GetFormatsForCell(
					list,
					pos_row,
					pos_col);

				if (list.Count > 0)
				{
					for (int i = 0; i < list.Count; i++)
					{
						ConditionBase condition = list[i];

						// A rule is kept only when it tests the kind of value the new cell holds:
						// numbers when isNumeric is true, strings otherwise.
						bool testsNumbers = isNumeric && condition.TestsNumbers || !isNumeric && condition.TestsStrings;

						// keep only the conditions whose region could be
						// expanded to encompass the starting cell.
						//
						if (!(testsNumbers &&
							false == _worksheet.Tables.IsCellInTable(pos_row, pos_col) &&
							condition.ExpandRegion(rowIndex, columnIndex, !isTopRow)))
						{
							list.RemoveAt(i);
							i--;
						}
					}
					if (list.Count > 0)
						return true;
				}

				// change rows/columns
				isTopRow = pos_row <= upperBound_row;
				if (isTopRow)
				{
					pos_col--;
				}
				else
				{
					pos_row--;
				}

			} // end while

			// no such cells found, so don't 
			// alter the number format of the 
			// new cell
			//
			return false;
		}

		#endregion // OnGeneralFormatCellInitialValue

		#region OnMergedCellAdd

		internal void OnMergedCellAdd(WorksheetMergedCellsRegion mergedRegion)
		{
			if (this._worksheet.IsLoading)
				return;

			WorksheetRegionAddress address = mergedRegion.Address;
			WorksheetCellAddress cell = new WorksheetCellAddress(address.FirstRowIndex, address.FirstColumnIndex);
			WorksheetRegionAddress region = new WorksheetRegionAddress(cell, cell);
			
			// Every cell of the merged area except its top-left cell is passed to the rules as the
			// part to take out. A rule left with no region is removed through RemoveAt, which
			// records an undo.
			var remaining = new WorksheetReferenceCollection(mergedRegion);
			remaining.Remove(region);

			for (int i = 0; i < _sortedConditions.Count; i++)
			{
				var condition = _sortedConditions[i];
				condition.ProcessMergedCellAdd(cell, remaining);

				if (condition.Regions.Count == 0)
				{
					// Decrementing i here keeps the next rule, which has just moved into slot i,
					// from being skipped.
					this.RemoveAt(i);
					i--;
				}
			}
		}

		#endregion OnMergedCellAdd

		#region InitializeFrom

		internal void InitializeFrom(IList<ConditionBase> source)
		{
			// Clearing records removals for undo. The rules that follow are added without
			// notifying the workbook.
			this.Clear();

			if (source == null || source.Count < 1)
				return;

			for (int i = 0, count = source.Count; i < count; i++)
			{
				ConditionBase c = source[i];
				this.Add(c);
			}
		}

		#endregion //InitializeFrom

		#region PriorityConditionComparer Nested Class

		private class PriorityConditionComparer : IComparer<ConditionBase>
		{
			internal static readonly IComparer<ConditionBase> Instance = new PriorityConditionComparer();

			public int Compare(ConditionBase x, ConditionBase y)
			{
				// A null sorts before any rule. Otherwise the comparison is by Priority ascending.
				if (x == null)
					return y == null ? 0 : -1;
				else if (y == null)
					return +1;

				int px = x.Priority;
				return px.CompareTo(y.Priority);
			}
		}

		#endregion //PriorityConditionComparer Nested Class
	}

	#endregion //ConditionalFormatCollection
}
