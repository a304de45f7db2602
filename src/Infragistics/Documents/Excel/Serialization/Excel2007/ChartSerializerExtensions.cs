/*
 * Fills chart XML model objects from the workbook's chart objects so the Save methods can write
 * them. It covers data label flags, formatting, text and position, picture options taken from a
 * series or a data point, and solid or gradient fills. Each method changes the instance passed in
 * and leaves the fields it does not handle as they were.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#pragma warning disable 1591 // disable xml comment warnings

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static partial class ChartSerializerExtensions
    {
		/// <summary>
		/// Copies a data label's resolved settings onto the shared label group. A null igLabel
		/// returns before anything is set. Otherwise igSeries is dereferenced for its chart type,
		/// so it must not be null. TxPr is always replaced, while SpPr, NumFmt, Separator and
		/// DLblPos are set only when there is something to write.
		/// </summary>
		public static void InitializeFrom(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_DLblShared instance, Infragistics.Documents.Excel.Charts.DataLabel igLabel, Infragistics.Documents.Excel.Charts.Series igSeries, Sheet sheet)
		{
			if (igLabel == null)
				return;

			instance.ShowBubbleSize = igLabel.ShowBubbleSizeResolved;
			instance.ShowCatName = igLabel.ShowCategoryNameResolved;
			instance.ShowLegendKey = igLabel.ShowLegendKeyResolved;
			instance.ShowPercent = igLabel.ShowPercentageResolved;
			instance.ShowSerName = igLabel.ShowSeriesNameResolved;
			instance.ShowVal = igLabel.ShowValueResolved;

			Infragistics.Documents.Excel.Charts.ChartFillBase fill = igLabel.FillResolved;
			Infragistics.Documents.Excel.Charts.ChartBorder border = igLabel.BorderResolved;

			// Shape properties are built only if a resolved fill or border exists. When both are
			// null, any existing SpPr on the instance is kept.
			if (fill != null || border != null)
				instance.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, fill, border);

			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML textBodyProperties = ChartSerializer.To_CT_TextBodyProperties_DML(
				sheet, igLabel.Rotation, igLabel.HorizontalOverflow, igLabel.VerticalOverflow, igLabel.TextDirection, igLabel.WrapText, igLabel.VerticalAlignment);

			instance.TxPr = ChartSerializer.To_CT_TxPr(sheet, textBodyProperties, igLabel.DefaultFontResolved, null, igLabel.ReadingOrder);

			if (!string.IsNullOrEmpty(igLabel.NumberFormat))
				instance.NumFmt = ChartSerializer.To_CT_NumFmt(igLabel);

			if (!string.IsNullOrEmpty(igLabel.Separator))
				instance.Separator = igLabel.Separator;

			// The label position is first resolved against the series chart type, so the value
			// written depends on the chart type and not only on the label's own setting.
			Charts.DataLabelPosition labelPosition = igLabel.LabelPosition.ResolveForChartType(igSeries.ChartType);

			switch (labelPosition)
			{
				case Excel.Charts.DataLabelPosition.Default:
				case Excel.Charts.DataLabelPosition.Custom:
					// Neither of these settings require / use a setting of dLblPos
					break;
				default:
					instance.DLblPos = new CT_DLblPos() { Val = labelPosition.To_ST_DLblPos() };
					break;
			}
		}

		/// <summary>
		/// Sets the same five picture options as the Series overload of SetPicOptions below.
		/// </summary>
		public static void SetShowProps(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			instance.ApplyToEnd = igSeries.ApplyPicToEnd;
			instance.ApplyToFront = igSeries.ApplyPicToFront;
			instance.ApplyToSides = igSeries.ApplyPicToSides;
			instance.PictureFormat = new CT_PictureFormat() { Val = igSeries.PictureType.To_ST_PictureFormat() };
			instance.PictureStackUnit = new CT_PictureStackUnit() { Val = igSeries.PictureUnit };
		}
		public static void SetPicOptions(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			instance.ApplyToEnd = igSeries.ApplyPicToEnd;
			instance.ApplyToFront = igSeries.ApplyPicToFront;
			instance.ApplyToSides = igSeries.ApplyPicToSides;
			instance.PictureFormat = new CT_PictureFormat() { Val = igSeries.PictureType.To_ST_PictureFormat() };
			instance.PictureStackUnit = new CT_PictureStackUnit() { Val = igSeries.PictureUnit };
		}
		/// <summary>
		/// Data-point overload: each ApplyPic value converts to a nullable bool, and a null leaves
		/// that field of the instance unchanged, so any value already there stays. PictureFormat
		/// and PictureStackUnit are not touched.
		/// </summary>
		public static void SetPicOptions(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.DataPoint igDataPoint)
		{
			bool? applyPicToEnd = igDataPoint.ApplyPicToEnd.ToBoolean();
			bool? applyPicToFront = igDataPoint.ApplyPicToFront.ToBoolean();
			bool? applyPicToSides = igDataPoint.ApplyPicToSides.ToBoolean();

			if (applyPicToEnd != null)
				instance.ApplyToEnd = applyPicToEnd.Value;
			if (applyPicToFront != null)
				instance.ApplyToFront = applyPicToFront.Value;
			if (applyPicToSides != null)
				instance.ApplyToSides = applyPicToSides.Value;
		}

		/// <summary>
		/// Assigns SolidFill for a solid fill or GradFill for a gradient fill. Any other fill type,
		/// or a null fill, leaves the group unchanged. At most one of the two is assigned per call,
		/// and neither is cleared.
		/// </summary>
		public static void SetFill<T>(this T group, Infragistics.Documents.Excel.Charts.ChartFillBase fill, Sheet sheet)
			where T : Infragistics.Documents.Excel.Serialization.XLSX.DML.EG_FillPropertiesBase
		{
			Infragistics.Documents.Excel.Charts.ChartSolidFill solidFill = fill as Infragistics.Documents.Excel.Charts.ChartSolidFill;
			Infragistics.Documents.Excel.Charts.ChartGradientFill gradFill = fill as Infragistics.Documents.Excel.Charts.ChartGradientFill;

			if (solidFill != null)
			{
				group.SolidFill = ChartSerializer.To_CT_SolidColorFillProperties(sheet, solidFill);
			}
			else if (gradFill != null)
			{
				group.GradFill = ChartSerializer.To_CT_GradientFillProperties(sheet, gradFill);
			}
		}
    }
}
