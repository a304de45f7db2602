/*
 * Formats a chart border as a line with an added line style, which defaults to None. It extends
 * the inherited change-descriptor numbering with one LineStyle entry. When no fill is set it
 * resolves to an empty fill.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Used to format a chart element's border. 
	/// </summary>
	public class ChartBorder : ChartLineBase
	{
		#region Member Variables

		/// <summary>
		/// Numbering continues from ChartLineBase; NextChartBorderID is where a subclass's own IDs
		/// would begin.
		/// </summary>
		private const int LineStyleID = ChartLineBase.NextID + 0;
		private const int NextChartBorderID = ChartLineBase.NextID + 1;

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		private BorderLineStyle _lineStyle = BorderLineStyle.None;

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="ChartBorder"/>.
		/// </summary>
		public ChartBorder()
			: base(null)
		{
		}

		internal ChartBorder(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region LineStyle

		/// <summary>
		/// Returns or sets the line style used when painting the object; see <see cref="BorderLineStyle"/>.
		/// </summary>
		/// <seealso cref="WorkbookFormat.Xlsx"/>
		/// <seealso cref="WorkbookFormat.Excel2007"/>
		/// <seealso cref="WorkbookFormat.Excel97To2003"/>
		public BorderLineStyle LineStyle
		{
			get { return _lineStyle; }

			set
			{
				// Setting the current value again records no change.
				if (value != _lineStyle)
					this.SetEnumProperty(this, ChartBorder.LineStyleID, ref _lineStyle, value);
			}
		}

		internal override System.Nullable<LineStyle> LineStyleInternal
		{
			// Converts through the underlying enum value, so each BorderLineStyle member maps to
			// the LineStyle member with the same number; the result is never null here.
			get { return (LineStyle)this.LineStyle; }
		}
		#endregion // LineStyle

		#region FillResolved

		internal ChartFillBase FillResolved
		{
			get
			{
				// With no fill set, the chart's shared empty fill is used, or a fresh
				// ChartEmptyFill while the border is not attached to a chart.
				if (this.Fill != null)
					return this.Fill;

				var chart = this.Chart;
				return chart != null
					? chart.EmptyFill
					: new ChartEmptyFill( );
			}
		}
		#endregion // FillResolved

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo(int index)
		{
			// IDs below LineStyleID belong to the base classes; from LineStyleID on they index
			// this class's array from zero, so LineStyleID maps to entry 0.
			return index < ChartBorder.LineStyleID 
				? base.GetChangeInfo(index) 
				: _ChangeInfos[index - ChartBorder.LineStyleID];
		}
		#endregion // GetChangeInfo

		#region Static ChangeInfos

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<ChartBorder, TValue> getter,
			Action<ChartBorder, TValue> setter,
			Action<ChartBorder, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ChartBorder, TValue>(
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

		private static ChangeInfo[] CreateChangeInfos()
		{
			// One entry, sized as the distance between the two local IDs.
			var infos = new ChangeInfo[ChartBorder.NextChartBorderID - ChartBorder.LineStyleID];
			ChangeInfo.PopulateArray(infos, ChartBorder.LineStyleID - ChartBorder.LineStyleID, CreateChangeInfo<BorderLineStyle>("LineStyle", ExcelChangeAction.ChartFormat, d => d.LineStyle, (d, v) => d.LineStyle = v));

			return infos;
		}
		#endregion
	}
}
