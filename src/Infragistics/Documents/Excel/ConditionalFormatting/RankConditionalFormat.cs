/*
 * Implements a top/bottom rank conditional format that marks the highest or lowest cells of its
 * regions, either by count (Rank items) or by percentage (Rank percent). Percent mode computes a
 * percentile threshold once and stores it in the base CachedValue. Count mode builds a ValueCache
 * holding the qualifying values. Both results depend on every cell in the regions, and the
 * notification type is WhenCellInRegionChanges; DirtyCachedValues discards the ValueCache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public sealed class RankConditionalFormat : ConditionalFormatBase
	{
		private RankConditionalFormat()
		{
		}

		/// <summary>
		/// Defaults to the top 10 by count; IsPercent starts false.
		/// </summary>
		internal RankConditionalFormat(IList<WorksheetRegion> regions, FormatConditionTopBottom topBottom = FormatConditionTopBottom.Top, int rank = 10) : base(regions, FormatConditionType.Rank)
		{
			this._topBottom = topBottom;
			this._rank = rank;
		}

		internal override ConditionBase CreateInstance()
		{
			return new RankConditionalFormat();
		}

		/// <summary>
		/// source must be a RankConditionalFormat; the ValueCache is not copied and is rebuilt on
		/// first use.
		/// </summary>
		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
			RankConditionalFormat rankConditionalFormat = source as RankConditionalFormat;
			this._isPercent = rankConditionalFormat._isPercent;
			this._rank = rankConditionalFormat._rank;
			this._topBottom = rankConditionalFormat._topBottom;
		}

		internal override void DirtyCachedValues()
		{
			base.DirtyCachedValues();
			this._matchingValueCache = null;
		}

		internal override FormatConditionNotificationType NotificationType
		{
			get
			{
				return FormatConditionNotificationType.WhenCellInRegionChanges;
			}
		}

		public bool IsPercent
		{
			get
			{
				return this._isPercent;
			}
			set
			{
				if (value != this._isPercent)
				{
					RankConditionalFormat._ChangeInfos[0].UpdateField<RankConditionalFormat, bool>(this, ref this._isPercent, value, false);
				}
			}
		}

		public int Rank
		{
			get
			{
				return this._rank;
			}
			set
			{
				if (value != this._rank)
				{
					RankConditionalFormat._ChangeInfos[1].UpdateField<RankConditionalFormat, int>(this, ref this._rank, value, false);
				}
			}
		}

		internal override bool RequiresCellReference
		{
			get
			{
				return !this.IsPercent;
			}
		}

		public FormatConditionTopBottom TopBottom
		{
			get
			{
				return this._topBottom;
			}
			set
			{
				if (value != this._topBottom)
				{
					RankConditionalFormat._ChangeInfos[2].UpdateField<RankConditionalFormat, FormatConditionTopBottom>(this, ref this._topBottom, value, false);
				}
			}
		}

		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<RankConditionalFormat, TValue> getter, Action<RankConditionalFormat, TValue> setter, Action<RankConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<RankConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] array = new ChangeInfo[3];
			ChangeInfo.PopulateArray(array, 0, RankConditionalFormat.CreateChangeInfo<bool>(RankConditionalFormat.IsPercentPropertyName, (RankConditionalFormat d) => d.IsPercent, delegate(RankConditionalFormat d, bool v)
			{
				d.IsPercent = v;
			}, null, true, WorksheetPermissions.FormatCells));
			ChangeInfo.PopulateArray(array, 1, RankConditionalFormat.CreateChangeInfo<int>(RankConditionalFormat.RankPropertyName, (RankConditionalFormat d) => d.Rank, delegate(RankConditionalFormat d, int v)
			{
				d.Rank = v;
			}, null, true, WorksheetPermissions.FormatCells));
			ChangeInfo.PopulateArray(array, 2, RankConditionalFormat.CreateChangeInfo<FormatConditionTopBottom>(RankConditionalFormat.TopBottomPropertyName, (RankConditionalFormat d) => d.TopBottom, delegate(RankConditionalFormat d, FormatConditionTopBottom v)
			{
				d.TopBottom = v;
			}, null, true, WorksheetPermissions.FormatCells));
			return array;
		}

		/// <summary>
		/// In percent mode Rank is read as a percentage: Rank 10 gives percentile 0.9 for Top and
		/// 0.1 for Bottom. NaN in CachedValue means the threshold has not been computed yet. Top
		/// matches values at or above the threshold, and any other TopBottom matches values at or
		/// below it. Cells that do not convert to a number never match in either mode.
		/// </summary>
		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
		{
			bool flag = false;
			if (this._isPercent)
			{
				double comparableCellValue = ConditionBase.GetComparableCellValue(base.Workbook, cellValue);
				if (double.IsNaN(comparableCellValue))
				{
					return ConditionMatchResult.NoMatch;
				}
				double num = base.CachedValue;
				if (double.IsNaN(num))
				{
					double num2 = this.Rank / 100.0;
					double num3;
					if (this.TopBottom != FormatConditionTopBottom.Bottom)
					{
						num3 = 1.0 - num2;
					}
					else
					{
						num3 = num2;
					}
					double percentile = num3;
					num = Utilities.CalculatePercentile(base.Workbook, percentile, this.Regions);
					base.CachedValue = num;
				}
				// A threshold of negative infinity never matches.
				if (double.IsNegativeInfinity(num))
				{
					return ConditionMatchResult.NoMatch;
				}
				switch (this.TopBottom)
				{
				case FormatConditionTopBottom.Top:
					flag = (comparableCellValue >= num);
					break;
				default:
					flag = (comparableCellValue <= num);
					break;
				}
			}
			else
			{
				// Count mode: the set of qualifying values is built on first use and reused until
				// DirtyCachedValues.
				if (this._matchingValueCache == null)
				{
					this._matchingValueCache = new RankConditionalFormat.ValueCache(this);
				}
				double cellValue2;
				if (!Utilities.TryConvertToCalcDouble(cellValue, base.Workbook, base.Workbook.CultureResolved, false, out cellValue2))
				{
					return ConditionMatchResult.NoMatch;
				}
				flag = this._matchingValueCache.Matches(cellValue2);
			}
			if (!flag)
			{
				return ConditionMatchResult.NoMatch;
			}
			return ConditionMatchResult.Match;
		}

		/// <summary>
		/// Names given to the change-info entries.
		/// </summary>
		internal const string TopBottomPropertyName = "TopBottom";

		internal const string IsPercentPropertyName = "IsPercent";

		internal const string RankPropertyName = "Rank";

		/// <summary>
		/// Matches the constructor's default rank.
		/// </summary>
		internal const int DefaultRankValue = 10;

		private const int IsPercentID = 0;

		private const int RankID = 1;

		private const int TopBottomID = 2;

		private const int NextID = 3;

		private FormatConditionTopBottom _topBottom;

		private bool _isPercent;

		private int _rank;

		/// <summary>
		/// Null means MeetsCriteria must rebuild it.
		/// </summary>
		private RankConditionalFormat.ValueCache _matchingValueCache;

		private static readonly ChangeInfo[] _ChangeInfos = RankConditionalFormat.CreateChangeInfos();

		/// <summary>
		/// Holds the distinct values ranking within the top or bottom Rank of the regions' numeric
		/// cells. The values are sorted ascending; Top keeps indexes Count-Rank to Count-1, Bottom
		/// keeps 0 to Rank-1, clamped to the list. With 1,2,3,4,5 and Rank 2, Top keeps 4 and 5 and
		/// Bottom keeps 1 and 2; Rank 10 keeps all five; an empty list or Rank 0 gives an empty
		/// set. Matching is by value, so ties at the cut-off all match: for 5,5,4 and Top 1, both
		/// 5s match.
		/// </summary>
		private class ValueCache
		{
			internal ValueCache(RankConditionalFormat cf)
			{
				Workbook workbook = cf.Workbook;
				List<double> list = new List<double>();
				foreach (object obj in Utilities.GetCellValues(cf.Regions, true))
				{
					double item;
					// Null cells and values that do not convert to a number are left out of the
					// ranking.
					if (obj != null && Utilities.TryConvertToCalcDouble(obj, workbook, workbook.CultureResolved, false, out item))
					{
						list.Add(item);
					}
				}
				list.Sort();
				bool flag = cf.TopBottom == FormatConditionTopBottom.Bottom;
				int num = Math.Max(0, flag ? 0 : (list.Count - cf.Rank));
				int num2 = Math.Min(list.Count - 1, flag ? (cf.Rank - 1) : (list.Count - 1));
				this._valueHash = new HashSet<double>();
				for (int i = num; i <= num2; i++)
				{
					this._valueHash.Add(list[i]);
				}
				// The set stays alive until the cache is dropped, so spare capacity is released.
				this._valueHash.TrimExcess();
			}

			internal int Count
			{
				get
				{
					return this._valueHash.Count;
				}
			}

			/// <summary>
			/// Uses exact double equality against the stored values.
			/// </summary>
			internal bool Matches(double cellValue)
			{
				return this._valueHash.Contains(cellValue);
			}

			private HashSet<double> _valueHash;
		}
	}
}
