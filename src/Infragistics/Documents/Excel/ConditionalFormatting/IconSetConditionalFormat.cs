using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A Conditional Formatting method that uses Icon Sets to break cell values into ranges and assigns an icon to each range.
	/// </summary>
	/// <seealso cref="IconSetConditionalFormat.IconCriteria"/>
	/// <seealso cref="IconSetConditionalFormat.IconSet"/>
	/// <seealso cref="IconSetConditionalFormat.IsCustom"/>
	/// <seealso cref="IconSetConditionalFormat.IsReverseOrder"/>
	/// <seealso cref="IconSetConditionalFormat.ShowValue"/>
	/// <seealso cref="ConditionBase.GetEffectiveFormat"/>
	public sealed class IconSetConditionalFormat : ThresholdConditionBase
	{
		#region Constants

		// Property names 
		internal const string IconSetPropertyName = "IconSet";
		internal const string IconCriteriaPropertyName = "IconCriteria";
		internal const string IsReverseOrderPropertyName = "IsReverseOrder";
		internal const string ShowValuePropertyName = "ShowValue";

		// Property default values
		internal const FormatConditionIconSet DefaultIconSetPropertyValue = FormatConditionIconSet.IconSet3TrafficLights1;

		// Change info ids
		private const int IconSetID = 0;
		private const int IsReverseOrderID = 1;
		private const int ShowValueID = 2;
		private const int NextID = 3;

		#endregion // Constants

		#region Member Variables

		private static readonly ChangeInfo[] _ChangeInfos;

		private bool _isPercentile;
		private bool _isReverseOrder;
		private bool _showValue;

		private IconSetCriterionCollection _iconCriteria;
		private FormatConditionIconSet _iconSet;

		#endregion Member Variables

		#region Static Constructor

		/// <summary>
		/// The ChangeInfo table is built once and shared by all instances. The ID constants index
		/// into it, and NextID is its length, so a new ID must come before NextID and NextID must
		/// be raised.
		/// </summary>
		static IconSetConditionalFormat()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		#endregion // Static Constructor

		#region Constructor

		// Private constructor for serialization
		private IconSetConditionalFormat()
		{
		}

		/// <summary>
		/// ShowValue starts as true. The criteria collection is built for the chosen set, so its
		/// count matches that set's icons.
		/// </summary>
		internal IconSetConditionalFormat(IList<WorksheetRegion> regions, FormatConditionIconSet iconSet = FormatConditionIconSet.IconSet3TrafficLights1)
			: base(regions, FormatConditionType.IconSets)
		{
			this._iconSet = iconSet;
			this._showValue = true;
			this._iconCriteria = new IconSetCriterionCollection(this, iconSet);
		}

		#endregion Constructor

		#region Base Class Overrides

		internal override ConditionBase CreateInstance()
		{
			return new IconSetConditionalFormat();
		}

		internal override void DirtyCachedValues()
		{
			this.ClearCachedValues();
		}

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);

			// The criteria are cloned with this instance as their owner, so changes to the copy
			// never reach the source condition.
			IconSetConditionalFormat s = source as IconSetConditionalFormat;
			this._iconSet = s._iconSet;
			this._isPercentile = s._isPercentile;
			this._isReverseOrder = s._isReverseOrder;
			this._showValue = s._showValue;
			if (s._iconCriteria != null)
				this._iconCriteria = s._iconCriteria.Clone(this, s._iconSet);
		}

		internal override void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			base.IterateFormulas(callback);

			if (this._iconCriteria != null)
				this._iconCriteria.IterateFormulas(callback);
		}

		internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (this._iconCriteria != null)
				((ISupportFormulaShifts)this._iconCriteria).ShiftFormulas(callback, shiftOperation, operationOverride);

			base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}

		internal override bool HasCrossSheetReference
		{
			get
			{
				if (base.HasCrossSheetReference)
					return true;

				if (this._iconCriteria != null)
					return this._iconCriteria.HasCrossSheetReference;

				return false;
			}
		}

		#endregion Base Class Overrides

		#region Public Properties

		/// <summary>
		/// Returns the collection of criteria used to determine which icon to display based on the cell value.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="IconSetConditionalFormat.IconSet"/> property determines what icon set is used for a given <see cref="IconSetConditionalFormat"/>. The icon set determines the number of icons in the collection.
		/// </p>
		/// <p class="body">
		/// Each icon in the collection represents a range of values. The lowest icon will be used if the cell value is less than the lowest range defined in the IconCriteria.
		/// </p>
		/// <p class="body">
		/// Functions are allowed as the criteria value. If a function is used, the condition will be calculated before the range is compared to the cell value.
		/// </p>
		/// <p class="body">
		/// By default, the icon criteria will be based on equal percentages within the set of cell values. This means that if the IconSet property is initialized to FormatConditionIconSet.IconSet5Boxes, the criteria will not be initialized but IconCriteria.Count will still be 5.
		/// </p>
#line hidden
		/// <p />You can reverse the order of the icons displayed in a given <see cref="IconSetConditionalFormat"/> by
		/// setting <see cref="IconSetConditionalFormat.IsReverseOrder"/> to True.
#line default
		/// </remarks>
		public IconSetCriterionCollection IconCriteria
		{
			get { return this._iconCriteria; }
		}

		/// <summary>
		/// Returns or sets one of the <see cref="FormatConditionIconSet"/> values indicating the icon set used to display the icons associated with a given <see cref="IconSetConditionalFormat"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// There are 20 built-in icon sets from which to choose.
		/// </p>
		/// <p class="body">
		/// All icon sets except <b>FormatConditionIconSet.IconSetNoIcon</b> are supported.
		/// </p>
		/// </remarks>
		/// <seealso cref="FormatConditionIconSet"/>
		public FormatConditionIconSet IconSet
		{
			get { return this._iconSet; }
			set
			{
				if (value != this._iconSet)
				{
					// IconSetNoIcon is rejected because it has no ranges to map. Assigning the
					// current value is a no-op, and no undo entry is recorded for it.
					if (value == FormatConditionIconSet.IconSetNoIcon)
						throw new Exception(Utilities.GetString("LE_IconSetInvalid"));

					this.SetIconSetCore(value, true);
				}
			}
		}

		/// <summary>
		/// Changes the icon set inside one undo unit. The context has to be built before _iconSet
		/// is assigned, so that it captures the old set and clones of the current criteria.
		/// UndoIconSet depends on that snapshot.
		/// </summary>
		private void SetIconSetCore(FormatConditionIconSet value, bool initializeCriteria)
		{
			ChangeInfo changeInfo = _ChangeInfos[IconSetID];

			IconSetChangeContext context = new IconSetChangeContext(this, value);

			// OnBeforeChange must run before any field is modified so the undo entry records the
			// prior state.
			object undoChange = changeInfo.OnBeforeChange(this.Workbook, this.Worksheet, changeInfo.Name);

			this._iconSet = value;

			// When initializeCriteria is false, the caller restores the criteria itself. That
			// happens on undo, where rebuilding them here would overwrite the restored values.
			if (initializeCriteria)
			{
				this.IconCriteria.InitializeCriteria(value);
			}

			changeInfo.OnChangeProcessed(context, this);

			if (undoChange != null)
				changeInfo.OnAfterChange(this.Workbook, undoChange);

			// The notification is raised here only when the criteria were rebuilt. On the undo
			// path UndoIconSet raises it after the saved criteria are back in place, so listeners
			// never see the partly restored state.
			if (initializeCriteria)
				this.RaisePropertyChangedNotification(IconSetPropertyName);
		}

		/// <summary>
		/// Returns whether or not this <see cref="IconSetConditionalFormat"/> is using a custom icon set.
		/// </summary>
		/// <seealso cref="IconSetConditionalFormat.IconSet"/>
		/// <seealso cref="IconSetConditionalFormat.IconCriteria"/>
		public bool IsCustom
		{
			get
			{
				return this.IconCriteria.HasCustomIcon;
			}
		}

		/// <summary>
		/// Gets or sets whether the threshold values are percentile values.
		/// </summary>
		internal bool IsPercentile
		{
			get { return this._isPercentile; }
			set { this._isPercentile = value; }
		}

		/// <summary>
		/// Returns or sets a Boolean indicating whether to display the icon set reverse order.
		/// </summary>
		public bool IsReverseOrder
		{
			get
			{
				return this._isReverseOrder;
			}
			// The icons are reversed before the field is updated. Undo goes through the ChangeInfo
			// setter, which calls this property again, so the reversal is applied again and
			// restores the original order. The equality check keeps a repeated assignment from
			// reversing twice.
			set
			{
				if (value != this._isReverseOrder)
				{
					this.IconCriteria.ReverseOrderOfIcons();

					_ChangeInfos[IsReverseOrderID].UpdateField(this, ref this._isReverseOrder, value);
				}
			}
		}

		/// <summary>
		/// Returns or sets a Boolean indicating whether to display the cell values along with the icons.
		/// </summary>
		public bool ShowValue
		{
			get
			{
				return this._showValue;
			}
			set
			{
				if (value != this._showValue)
					_ChangeInfos[ShowValueID].UpdateField(this, ref this._showValue, value);
			}
		}

		#endregion Public Properties

		#region Private Methods

		private void ClearCachedValues()
		{
			if (this._iconCriteria != null)
				this._iconCriteria.ClearCachedValues();
		}

		#region Create ChangeInfos

		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<IconSetConditionalFormat, TValue> getter, Action<IconSetConditionalFormat, TValue> setter, Action<IconSetConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<IconSetConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		private static ChangeInfo CreateIconSetChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<IconSetChangeContext, TValue> getter, Action<IconSetChangeContext, TValue> setter, Action<IconSetChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<IconSetChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}

		/// <summary>
		/// Each entry pairs a getter and setter used by the undo machinery. The boolean properties
		/// reuse the public setters, so undo runs the same logic as a normal assignment.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] icsfChangeInfos = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray(icsfChangeInfos, IconSetID, CreateIconSetChangeInfo<IconSetConditionalFormat>("IconSSet", ExcelChangeAction.ConditionalFormat,
				context => context._condition,
				(context, oldCondition) => UndoIconSet(context, oldCondition)));

			ChangeInfo.PopulateArray(icsfChangeInfos, IsReverseOrderID, CreateChangeInfo<bool>(IsReverseOrderPropertyName,
				condition => condition.IsReverseOrder,
				(condition, value) => condition.IsReverseOrder = value));

			ChangeInfo.PopulateArray(icsfChangeInfos, ShowValueID, CreateChangeInfo<bool>(ShowValuePropertyName,
				condition => condition.ShowValue,
				(condition, value) => condition.ShowValue = value));

			return icsfChangeInfos;
		}

		#endregion Create ChangeInfos

		#region Static Methods

		/// <summary>
		/// Returns the FormatConditionIcon enumerations of the given icon set.
		/// </summary>
		/// <param name="iconSet">Icon set to return icons for.</param>
		/// <param name="reverse">Reverse the order of the icons.</param>
		/// <returns>FormatConditionIcon enumerations of the given icon set.</returns>
		internal static FormatConditionIcon[] GetIcons(FormatConditionIconSet iconSet, bool reverse = false)
		{
			FormatConditionIcon[] icons;

			switch (iconSet)
			{
				#region No icon

				// IconSetNoIcon yields a single NoCellIcon entry, while unknown values yield an
				// empty array. Callers should not treat either one as a three-icon set.
				case FormatConditionIconSet.IconSetNoIcon:
					icons = new FormatConditionIcon[] { FormatConditionIcon.NoCellIcon };
					break;

				#endregion No icon

				#region 3 icons

				case FormatConditionIconSet.IconSet3Arrows:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowSideArrow, FormatConditionIcon.GreenUpArrow };
					break;
				case FormatConditionIconSet.IconSet3ArrowsGray:
					icons = new FormatConditionIcon[] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GraySideArrow, FormatConditionIcon.GrayUpArrow };
					break;
				case FormatConditionIconSet.IconSet3Flags:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedFlag, FormatConditionIcon.YellowFlag, FormatConditionIcon.GreenFlag };
					break;
				case FormatConditionIconSet.IconSet3Signs:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedDiamond, FormatConditionIcon.YellowTriangle, FormatConditionIcon.GreenCircle };
					break;
				case FormatConditionIconSet.IconSet3Symbols:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedCrossSymbol, FormatConditionIcon.YellowExclamationSymbol, FormatConditionIcon.GreenCheckSymbol };
					break;
				case FormatConditionIconSet.IconSet3Symbols2:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedCross, FormatConditionIcon.YellowExclamation, FormatConditionIcon.GreenCheck };
					break;
				case FormatConditionIconSet.IconSet3TrafficLights1:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedCircleWithBorder, FormatConditionIcon.YellowCircle, FormatConditionIcon.GreenCircle };
					break;
				case FormatConditionIconSet.IconSet3TrafficLights2:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedTrafficLight, FormatConditionIcon.YellowTrafficLight, FormatConditionIcon.GreenTrafficLight };
					break;

				#endregion 3 icons

				#region 4 icons

				case FormatConditionIconSet.IconSet4Arrows:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowDownInclineArrow, FormatConditionIcon.YellowUpInclineArrow, FormatConditionIcon.GreenUpArrow };
					break;
				case FormatConditionIconSet.IconSet4ArrowsGray:
					icons = new FormatConditionIcon[] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GrayDownInclineArrow, FormatConditionIcon.GrayUpInclineArrow, FormatConditionIcon.GrayUpArrow };
					break;
				case FormatConditionIconSet.IconSet4RedToBlack:
					icons = new FormatConditionIcon[] { FormatConditionIcon.BlackCircle, FormatConditionIcon.GrayCircle, FormatConditionIcon.PinkCircle, FormatConditionIcon.RedCircle };
					break;
				case FormatConditionIconSet.IconSet4Rating:
					icons = new FormatConditionIcon[] { FormatConditionIcon.OneBar, FormatConditionIcon.TwoBars, FormatConditionIcon.ThreeBars, FormatConditionIcon.FourBars };
					break;
				case FormatConditionIconSet.IconSet4TrafficLights:
					icons = new FormatConditionIcon[] { FormatConditionIcon.BlackCircleWithBorder, FormatConditionIcon.RedCircleWithBorder, FormatConditionIcon.YellowCircle, FormatConditionIcon.GreenCircle };
					break;

				#endregion 4 icons

				#region 5 icons

				case FormatConditionIconSet.IconSet5Arrows:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowDownInclineArrow, FormatConditionIcon.YellowSideArrow, FormatConditionIcon.YellowUpInclineArrow, FormatConditionIcon.GreenUpArrow };
					break;
				case FormatConditionIconSet.IconSet5ArrowsGray:
					icons = new FormatConditionIcon[] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GrayDownInclineArrow, FormatConditionIcon.GraySideArrow, FormatConditionIcon.GrayUpInclineArrow, FormatConditionIcon.GrayUpArrow };
					break;
				case FormatConditionIconSet.IconSet5Rating:
					icons = new FormatConditionIcon[] { FormatConditionIcon.ZeroBars, FormatConditionIcon.OneBar, FormatConditionIcon.TwoBars, FormatConditionIcon.ThreeBars, FormatConditionIcon.FourBars };
					break;
				case FormatConditionIconSet.IconSet5Quarters:
					icons = new FormatConditionIcon[] { FormatConditionIcon.WhiteCircleAllWhiteQuarters, FormatConditionIcon.CircleWithThreeWhiteQuarters, FormatConditionIcon.CircleWithTwoWhiteQuarters, FormatConditionIcon.CircleWithOneWhiteQuarter, FormatConditionIcon.BlackCircle };
					break;
				case FormatConditionIconSet.IconSet3Stars:
					icons = new FormatConditionIcon[] { FormatConditionIcon.SilverStar, FormatConditionIcon.HalfGoldStar, FormatConditionIcon.GoldStar };
					break;
				case FormatConditionIconSet.IconSet3Triangles:
					icons = new FormatConditionIcon[] { FormatConditionIcon.RedDownTriangle, FormatConditionIcon.YellowDash, FormatConditionIcon.GreenUpTriangle };
					break;
				case FormatConditionIconSet.IconSet5Boxes:
					icons = new FormatConditionIcon[] { FormatConditionIcon.ZeroFilledBoxes, FormatConditionIcon.OneFilledBox, FormatConditionIcon.TwoFilledBoxes, FormatConditionIcon.ThreeFilledBoxes, FormatConditionIcon.FourFilledBoxes };
					break;

				#endregion 5 icons

				default:
					icons = new FormatConditionIcon[0];
					break;
			}

			if (reverse)
				icons = Reverse(icons);

			return icons;
		}

		/// <summary>
		/// Copies into a new array, so the input is not changed. With length 3, index 0 goes to 2,
		/// index 1 stays at 1, and index 2 goes to 0. An empty input returns an empty array.
		/// </summary>
		private static FormatConditionIcon[] Reverse(FormatConditionIcon[] values)
		{
			FormatConditionIcon[] reversed = new FormatConditionIcon[values.Length];

			for (int i = 0; i < values.Length; i++)
			{
				int reversedIndex = values.Length - i - 1;
				reversed[reversedIndex] = values[i];
			}

			return reversed;
		}

		/// <summary>
		/// Returns the index of a given icon in any of the icon sets.
		/// </summary>
		/// <param name="icon">Icon to get the index of.</param>
		/// <param name="iconSet">Ref- Icon set to start with. If the icon is not found in this set, all the other sets are checked and the icon set will be returned as the icon set where the icon was found.</param>
		/// <returns>The index of the icon within the given icon set.</returns>
		internal static int GetIndexOfIcon(FormatConditionIcon icon, ref FormatConditionIconSet iconSet)
		{
			// NoCellIcon belongs to no displayable position, so it always gives -1.
			if (icon == FormatConditionIcon.NoCellIcon)
				return -1;

			FormatConditionIcon[] icons = GetIcons(iconSet, false);

			for (int i = 0; i < icons.Length; i++)
			{
				if (icon == icons[i])
					return i;
			}

			FormatConditionIconSet startIconSet = iconSet;

			// We did not find the icon in the given icon set so try the others.
			switch (icon)
			{
				case FormatConditionIcon.RedDownArrow:
				case FormatConditionIcon.YellowSideArrow:
				case FormatConditionIcon.GreenUpArrow:
					iconSet = FormatConditionIconSet.IconSet3Arrows;
					break;

				case FormatConditionIcon.GrayDownArrow:
				case FormatConditionIcon.GraySideArrow:
				case FormatConditionIcon.GrayUpArrow:
					iconSet = FormatConditionIconSet.IconSet3ArrowsGray;
					break;

				case FormatConditionIcon.RedFlag:
				case FormatConditionIcon.YellowFlag:
				case FormatConditionIcon.GreenFlag:
					iconSet = FormatConditionIconSet.IconSet3Flags;
					break;

				case FormatConditionIcon.RedCircleWithBorder:
				case FormatConditionIcon.YellowCircle:
				case FormatConditionIcon.GreenCircle:
					iconSet = FormatConditionIconSet.IconSet3TrafficLights1;
					break;

				case FormatConditionIcon.BlackCircleWithBorder:
					iconSet = FormatConditionIconSet.IconSet4TrafficLights;
					break;

				case FormatConditionIcon.RedTrafficLight:
				case FormatConditionIcon.YellowTrafficLight:
				case FormatConditionIcon.GreenTrafficLight:
					iconSet = FormatConditionIconSet.IconSet3TrafficLights2;
					break;

				case FormatConditionIcon.RedDiamond:
				case FormatConditionIcon.YellowTriangle:
					iconSet = FormatConditionIconSet.IconSet3Signs;
					break;

				case FormatConditionIcon.RedCrossSymbol:
				case FormatConditionIcon.YellowExclamationSymbol:
				case FormatConditionIcon.GreenCheckSymbol:
					iconSet = FormatConditionIconSet.IconSet3Symbols;
					break;

				case FormatConditionIcon.RedCross:
				case FormatConditionIcon.YellowExclamation:
				case FormatConditionIcon.GreenCheck:
					iconSet = FormatConditionIconSet.IconSet3Symbols2;
					break;

				case FormatConditionIcon.YellowDownInclineArrow:
				case FormatConditionIcon.YellowUpInclineArrow:
					iconSet = FormatConditionIconSet.IconSet4Arrows;
					break;

				case FormatConditionIcon.GrayDownInclineArrow:
				case FormatConditionIcon.GrayUpInclineArrow:
					iconSet = FormatConditionIconSet.IconSet4ArrowsGray;
					break;

				case FormatConditionIcon.GrayCircle:
				case FormatConditionIcon.PinkCircle:
				case FormatConditionIcon.RedCircle:
					iconSet = FormatConditionIconSet.IconSet4RedToBlack;
					break;

				case FormatConditionIcon.OneBar:
				case FormatConditionIcon.TwoBars:
				case FormatConditionIcon.ThreeBars:
				case FormatConditionIcon.FourBars:
					iconSet = FormatConditionIconSet.IconSet4Rating;
					break;

				case FormatConditionIcon.ZeroBars:
					iconSet = FormatConditionIconSet.IconSet5Rating;
					break;

				case FormatConditionIcon.WhiteCircleAllWhiteQuarters:
				case FormatConditionIcon.CircleWithThreeWhiteQuarters:
				case FormatConditionIcon.CircleWithTwoWhiteQuarters:
				case FormatConditionIcon.CircleWithOneWhiteQuarter:
				case FormatConditionIcon.BlackCircle:
					iconSet = FormatConditionIconSet.IconSet5Quarters;
					break;

				case FormatConditionIcon.SilverStar:
				case FormatConditionIcon.HalfGoldStar:
				case FormatConditionIcon.GoldStar:
					iconSet = FormatConditionIconSet.IconSet3Stars;
					break;

				case FormatConditionIcon.RedDownTriangle:
				case FormatConditionIcon.YellowDash:
				case FormatConditionIcon.GreenUpTriangle:
					iconSet = FormatConditionIconSet.IconSet3Triangles;
					break;

				case FormatConditionIcon.ZeroFilledBoxes:
				case FormatConditionIcon.OneFilledBox:
				case FormatConditionIcon.TwoFilledBoxes:
				case FormatConditionIcon.ThreeFilledBoxes:
				case FormatConditionIcon.FourFilledBoxes:
					iconSet = FormatConditionIconSet.IconSet5Boxes;
					break;
			}

			// This is reached when the icon is absent from its mapped set, or when the switch left
			// iconSet unchanged. Recursing in either case would repeat the same search forever, so
			// -1 is returned.
			if (startIconSet == iconSet)
				return -1;

			return GetIndexOfIcon(icon, ref iconSet);
		}

		#endregion Static Methods

		#endregion // Private Methods

		#region Internal Methods

		internal void OnCriterionPropertyChanged(IconCriterion sender, string propertyName)
		{
			Workbook workbook = this.Workbook;
			if (workbook != null && !workbook.IsLoading)
			{
				// The name includes the criterion index, for example "IconCriteria[2].Value", so
				// listeners can tell which criterion changed. Notifications are suppressed while
				// the workbook is loading.
				string fullPropertyName = string.Format("{0}[{1}].{2}", IconCriteriaPropertyName, sender.Index, propertyName);
				this.RaisePropertyChangedNotification(fullPropertyName);
			}
		}

		/// <summary>
		/// Picks the icon for one cell. Returns NoMatch when there are no criteria, when the cell
		/// is outside the processed set, or when the cell value does not resolve to a number (NaN).
		/// Otherwise some criterion always matches, because index 0 is the fallback.
		/// </summary>
		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			int count = this.IconCriteria.Count;

			// If the criterion collection is empty, return False.
			if (count == 0)
				return ConditionMatchResult.NoMatch;

			// check to see if we should formatted this cell..
			if (this.ShouldProcessCell(cellRef) == false)
				return ConditionMatchResult.NoMatch;

			// Get the value of the cell for comparison with no caching (the comparison value could change at any point). Exit if it is not a number.
			double actualValue = GetCellValueForComparision(this.Workbook, cellValue, cellRef);
			if (double.IsNaN(actualValue))
				return ConditionMatchResult.NoMatch;

			// Otherwise, iterate criterion, resolving the formulas and caching the resolved values.
			double[] criterionThresholds = new double[count];
			IconCriterion[] criteria = new IconCriterion[count];
			int index = 0;

			foreach (IconCriterion criterion in this.IconCriteria)
			{
				criteria[index] = criterion;

				// Criterion 0 is never compared against its own condition value. Its threshold is
				// set to 0.0 only to fill the slot, because the search loop below returns it
				// whenever nothing higher matches.
				if (index == 0)
				{
					// The first criterion is always the catch-all.
					criterionThresholds[0] = 0.0;
				}
				else
				{
					// Resolve and cache the value.
					criterionThresholds[index] = this.GetResolvedConditionValue(rowIndex, columnIndex, criterion.InternalConditionValue, cellRef);
				}

				++index;
			}

			// Iterate the criterion and return the first one whose criteria is met.
			for (int cn1 = count - 1; cn1 >= 0; cn1--)
			{
				IconCriterion criterion = criteria[cn1];
				double resolvedConditionValue = criterionThresholds[cn1];

				bool meetsCondition = criterion.Comparison == ThresholdComparison.GreaterOrEqual
					? actualValue >= resolvedConditionValue
					: actualValue > resolvedConditionValue;

				// If this is the last criterion, just return it.
				if (meetsCondition || cn1 == 0)
					return new ConditionMatchResult(new CellIconInfo(criterion.IconSet, criterion.Icon, criterion.IndexInIconSet, this.ShowValue));
			}

			// Hmm- we didn't find an applicable criterion. Return no match.
			return ConditionMatchResult.NoMatch;
		}

		#endregion // Internal Methods

		#region Private Type: IconSetChangeContext

		/// <summary>
		/// This is the undo snapshot: the old and new sets plus independent clones of every
		/// criterion taken before the change. The cloning keeps later edits to the live criteria
		/// from altering what undo restores.
		/// </summary>
		private struct IconSetChangeContext : IChangeInfoContext
		{
			internal readonly FormatConditionIconSet _oldIconset;
			internal readonly FormatConditionIconSet _newIconset;
			internal readonly IconSetConditionalFormat _condition;
			internal readonly IconCriterion[] _criteria;

			internal IconSetChangeContext(IconSetConditionalFormat condition, FormatConditionIconSet newIconset)
			{
				this._condition = condition;
				this._oldIconset = condition.IconSet;
				this._newIconset = newIconset;
				this._criteria = new IconCriterion[condition.IconCriteria.Count];
				for (int i = 0; i < this._criteria.Length; i++)
					this._criteria[i] = condition.IconCriteria[i].Clone(condition.IconCriteria);
			}

			#region IChangeInfoContext Members

			public Workbook Workbook
			{
				get { return this._condition.Workbook; }
			}

			public Sheet Sheet
			{
				get { return this._condition.Worksheet; }
			}

			public object Source
			{
				// Because this is a struct, Source returns a boxed copy of the context. Its fields
				// are all readonly, so the copy cannot drift from the original.
				get { return this; }
			}

			#endregion
		}

		#endregion // Private Type: IconSetChangeContext

		#region Private Method: UndoIconSet

		/// <summary>
		/// Reverts an icon set change. The snapshot taken in the context decides how. If it held
		/// criteria, the old set is applied without reinitializing, and the saved clones are then
		/// put back. If it held none, the criteria are rebuilt from the old set.
		/// </summary>
		private static void UndoIconSet(IconSetChangeContext context, IconSetConditionalFormat oldCondition)
		{
			IconSetConditionalFormat condition = context._condition;

			bool hasCriteria = context._criteria.Length > 0;
			condition.SetIconSetCore(context._oldIconset, !hasCriteria);

			// Restore the criteria if we have any.
			if (hasCriteria)
			{
				condition.IconCriteria.OnUndoIconSet(context._criteria);
				condition.RaisePropertyChangedNotification(IconSetPropertyName);
			}
		}

		#endregion // Private Method: UndoIconSet
	}
}
