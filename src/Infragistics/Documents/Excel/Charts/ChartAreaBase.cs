using Infragistics.Documents.Excel.Serialization;
using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Exposes formatting information for a <see cref="ChartArea"/> or <see cref="PlotArea"/>.
	/// </summary>
	public class ChartAreaBase : ChartObject
	{
		#region Member Variables

		/// <summary>
		/// These IDs index _ChangeInfos after subtracting ChartObject.NextID. Height, Left,
		/// Position, Top and Width are internal because PlotArea sets them through these same
		/// entries.
		/// </summary>
		private const int BorderID = ChartObject.NextID + 0;
		private const int FillID = ChartObject.NextID + 1;
		internal const int HeightID = ChartObject.NextID + 2;
		internal const int LeftID = ChartObject.NextID + 3;
		private const int RoundedCornersID = ChartObject.NextID + 4;
		internal const int PositionID = ChartObject.NextID + 5;
		internal const int TopID = ChartObject.NextID + 6;
		internal const int WidthID = ChartObject.NextID + 7;
		private const int NextID = ChartObject.NextID + 8;

		/// <summary>
		/// One shared table serves both ChartArea and PlotArea. The plot-area entries cast their
		/// target to PlotArea, so they only apply to PlotArea instances.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		private ChartBorder _border;
		private ChartFillBase _fill;
		private bool _roundedCorners;

		#endregion
		#region Constructor

		internal ChartAreaBase(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo(int index)
		{
			return _ChangeInfos[index];
		}
		#endregion // GetChangeInfo

		#region Border

		/// <summary>
		/// Returns the object used to format the border.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> The Border property can be set to null to discard any changes. Note that if the <see cref="Infragistics.Documents.Excel.Workbook"/> is being serialized, the Border property may or may not be set to null.</p>
		/// </remarks>
		/// <seealso cref="Fill"/>
		/// <seealso cref="WorkbookFormat.Xlsx"/>
		/// <seealso cref="WorkbookFormat.Excel2007"/>
		/// <seealso cref="WorkbookFormat.Excel97To2003"/>
		public ChartBorder Border
		{
			get { return _border; }

			set
			{
				if (value != _border)
				{
					// The new border must belong to the same owner, and it is attached before the
					// old one is detached. That way both are never unowned when SetProperty
					// records the change.
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_border != null)
						_border.Initialize(null);

					// SetProperty records the old value, so undoing reassigns it through this
					// setter and re-attaches it.
					this.SetProperty(this, ChartAreaBase.BorderID, ref _border, value, null);
				}
			}
		}
		#endregion // Border

		#region Fill

		/// <summary>
		/// Returns the object used to format the fill.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> When <i>Fill</i> is set to null, PatternFill will be used.</p>
		/// <p class="note"><b>Note:</b> The Fill property can be set to null to discard any changes. Note that if the <see cref="Infragistics.Documents.Excel.Workbook"/> is being serialized, the Fill property may or may not be set to null.</p>
		/// </remarks>
		/// <seealso cref="WorkbookFormat.Xlsx"/>
		/// <seealso cref="WorkbookFormat.Excel2007"/>
		/// <seealso cref="WorkbookFormat.Excel97To2003"/>
		public ChartFillBase Fill
		{
			get { return _fill; }

			set
			{
				if (value != _fill)
				{
					if (value != null)
					{
						// Same ownership handling as Border: verify, attach the new fill, then
						// detach the old one.
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_fill != null)
						_fill.Initialize(null);

					this.SetProperty(this, ChartAreaBase.FillID, ref _fill, value, null);
				}
			}
		}
		#endregion // Fill

		#region RoundedCorners

		/// <summary>
		/// Indicates whether the chart has rounded corners.
		/// </summary>
		public bool RoundedCorners
		{
			get { return _roundedCorners; }

			set
			{
				if (value != _roundedCorners)
					this.SetProperty(this, ChartAreaBase.RoundedCornersID, ref _roundedCorners, value, null);
			}
		}
		#endregion // RoundedCorners

		#region Static ChangeInfos

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<ChartAreaBase, TValue> getter,
			Action<ChartAreaBase, TValue> setter,
			Action<ChartAreaBase, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ChartAreaBase, TValue>(
				name,
				changeType,
				getter,
				setter,
				setterCore,
				isUndoable,
				permissionsRequired,
				false,
				null,
				null);
		}

		/// <summary>
		/// Same as CreateChangeInfo, but the getter and setter are typed to PlotArea for the
		/// position and size properties.
		/// </summary>
		private static ChangeInfo CreatePlotAreaChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<PlotArea, TValue> getter,
			Action<PlotArea, TValue> setter,
			Action<PlotArea, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			// The false argument marks these changes as non-transactional, as in CreateChangeInfo.
			return new ChangeInfo<PlotArea, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			var infos = new ChangeInfo[ChartAreaBase.NextID - ChartObject.NextID];
			ChangeInfo.PopulateArray(infos, ChartAreaBase.BorderID - ChartObject.NextID, CreateChangeInfo<ChartBorder>("Border", ExcelChangeAction.ChartFormat, d => d.Border, (d, v) => d.Border = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.FillID - ChartObject.NextID, CreateChangeInfo<ChartFillBase>("Fill", ExcelChangeAction.ChartFormat, d => d.Fill, (d, v) => d.Fill = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.HeightID - ChartObject.NextID, CreatePlotAreaChangeInfo<double>("Height", ExcelChangeAction.ChartFormat, d => d.Height, (d, v) => d.Height = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.LeftID - ChartObject.NextID, CreatePlotAreaChangeInfo<double>("Left", ExcelChangeAction.ChartFormat, d => d.Left, (d, v) => d.Left = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.RoundedCornersID - ChartObject.NextID, CreateChangeInfo<bool>("RoundedCorners", ExcelChangeAction.ChartFormat, d => d.RoundedCorners, (d, v) => d.RoundedCorners = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.PositionID - ChartObject.NextID, CreatePlotAreaChangeInfo<ElementPosition>("Position", ExcelChangeAction.ChartFormat, d => d.Position, (d, v) => d.Position = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.TopID - ChartObject.NextID, CreatePlotAreaChangeInfo<double>("Top", ExcelChangeAction.ChartFormat, d => d.Top, (d, v) => d.Top = v));
			ChangeInfo.PopulateArray(infos, ChartAreaBase.WidthID - ChartObject.NextID, CreatePlotAreaChangeInfo<double>("Width", ExcelChangeAction.ChartFormat, d => d.Width, (d, v) => d.Width = v));

			return infos;
		}
		#endregion
	}
}
