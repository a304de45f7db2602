using System;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// An axis element of a plot area (catAx, dateAx, serAx, valAx; ECMA-376 Part 1, 21.2.2): its shared properties
	/// and the parts of the kinds of axes that have them (null where the kind has none).
	/// </summary>
	internal interface IAxis
	{
		/// <summary>
		/// Whether the value axis crosses between the categories (crossBetween between).
		/// </summary>
		bool AxisCrossesBetween { get; }

		AxisType AxisType { get; }

		/// <summary>
		/// The base unit of a date axis and whether it is automatic.
		/// </summary>
		Tuple<ST_TimeUnit?, bool> BaseUnit { get; }

		CategoryType? CategoryType { get; }

		uint CrossAxId { get; }

		CT_DispUnits DispUnits { get; }

		uint Id { get; }

		void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer );

		EG_AxShared SharedProps { get; }

		ST_LblAlgn? TickLabelAlignment { get; }

		bool? TickLabelMultiLevel { get; }

		int? TickLabelOffset { get; }

		int? TickLabelSkip { get; }

		int? TickMarkSkipValue { get; }

		bool TryGetMajorMinorTimeUnit( out ST_TimeUnit? major, out ST_TimeUnit? minor );

		bool TryGetMajorMinorUnit( out double? major, out double? minor );
	}
}
