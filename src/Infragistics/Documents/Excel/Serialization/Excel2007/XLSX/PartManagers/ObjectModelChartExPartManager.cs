/*
 * Writes and reads the extended chart part of a workbook package for a WorksheetChart. Save either
 * copies stored round-trip bytes into the part or serializes the chart through ChartExSerializer.
 * It then chains creation of related parts, such as user shapes, color style, chart style and
 * images, as work items run in sequence. Load first extracts chart data into the document manager,
 * then hands a rewound or rebuilt stream to the base loader. The private constructor leaves one
 * shared instance, so its default styles and style id counter carry over from one save to the
 * next.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelChartExPartManager : ChartExPartManager
	{
		private CT_ChartStyle _defaultChartStyle;
		private CT_ColorStyle _defaultColorStyle;
		/// <summary>
		/// Id for the next default chart style; each read of DefaultChartStyle takes the current
		/// value and advances it, so the first read yields 100 and the second 101.
		/// </summary>
		private uint _chartStyleId = 100;

		public static readonly ObjectModelChartExPartManager Instance = new ObjectModelChartExPartManager();

		private ObjectModelChartExPartManager()
		{
			// Hooks this manager into the ChartEx deserializer's element callbacks when the shared
			// instance is built.
			ChartExDeserializer.RegisterElementCallbacks(this);
		}

		protected override WorkItem SaveCore(object context)
		{
			WorksheetChart chart = context as WorksheetChart;
			ObjectModelExcelDocumentManager m = ExcelDocumentManager;

			ChartExSerializer serializer = new ChartExSerializer(chart.Sheet);
			serializer.Save(chart, this, ExcelDocumentManager.SaveManager,
				this.XmlWriteManager);

			return null;
		}

		protected override WorkItem<object> LoadCore()
		{
			return base.LoadCore();
		}
		public override WorkItem<object> Load()
		{
			ObjectModelExcelDocumentManager manager = ExcelDocumentManager;
			byte[] logAsBytes = null;
			// Reads the part stream to build chart data for the manager; logAsBytes receives bytes
			// that can replay the part when the stream cannot seek.
			manager.Excel2007ChartData = ObjectModelChartPartManager.CreateExcel2007ChartData(this.PartStream, manager, out logAsBytes);

			// The stream was consumed above, so it is rewound, or replaced with those bytes,
			// before the base loader reads it again.
			if (this.PartStream.CanSeek)
				this.PartStream.Position = 0;
			else
				this.PartStream = new System.IO.MemoryStream(logAsBytes);

			return base.Load();
		}
		public override WorkItem Save(object context)
		{
			WorksheetChart chart = context as WorksheetChart;

			if (chart == null)
				return null;

			var shouldRoundTripChartPart = chart.ShouldRoundTripChartPart;
			var shouldRoundTripStyles = chart.ShouldRoundTripChartStyles;
			var data = chart.Excel2007RoundTripData;

			// A chart meant to be copied verbatim but with no stored bytes writes nothing.
			if (data == null && shouldRoundTripChartPart)
				return null;
			if (data != null && data.Data == null && shouldRoundTripChartPart)
				return null;

			ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

			if (shouldRoundTripChartPart || shouldRoundTripStyles)
			{
				WorkItem chartPartWorkItem = null;
				if (shouldRoundTripChartPart)
				{
					// Verbatim round trip: the saved bytes become the part content in place of
					// serialization.
					PartStream.Write(data.Data.Buffer, 0, data.Data.Buffer.Length);
				}
				else
				{
					chartPartWorkItem = base.Save(context);
				}

				// Related parts are created in a fixed order: user shape, then the chart part's
				// own work item, color style, chart style, and finally one image part per stored
				// relationship, keeping its id.
				var chartWorkItem = Async.If(
					data.UserShape != null,
					() => docManager.CreatePart(ObjectModelChartUserShapePartManager.Instance,
						data, data.UserShape.Item1))
				.Then(() => Async.If(
					chartPartWorkItem != null,
					() => chartPartWorkItem))
				.Then(() => Async.If(
					data.ColorStyle != null,
					() => docManager.CreatePart(ObjectModelChartColorStylePartManager.Instance,
						data, data.ColorStyle.Item1)))
				.Then(() => Async.If(
					data.Style != null,
					() => docManager.CreatePart(ObjectModelChartStylePartManager.Instance,
						data, data.Style.Item1)))
				.Then(() =>
				{
					if (data.ImageRels == null)
						return null;

					return Async.ForEach(data.ImageRels,
						tuple => docManager.CreateImagePart(tuple.Item2, tuple.Item1.Id)
					);
				});
				return chartWorkItem;
			}
			else
				return base.Save(context)
					.Then(() =>
					{
						CT_ColorStyle colorStyle = DefaultColorStyle;
						return this.ExcelDocumentManager.CreatePart(ObjectModelChartColorStylePartManager.Instance, colorStyle, null);
					})
					.Then(() =>
					{
						CT_ChartStyle cs = DefaultChartStyle;
						// The shared default style is adjusted for this chart type before each
						// write.
						cs.SetDataLabelTextFill(chart.ChartType);
						return this.ExcelDocumentManager.CreatePart(ObjectModelChartStylePartManager.Instance, cs, null);
					});
		}

		public CT_ChartStyle DefaultChartStyle
		{
			get
			{
				if (_defaultChartStyle == null)
					_defaultChartStyle = CT_ChartStyle.CreateDefault();
				// Every read stamps the shared style object with a new id, so a caller should read
				// it once per chart.
				_defaultChartStyle.Id = _chartStyleId++;
				return _defaultChartStyle;
			}
		}

		public CT_ColorStyle DefaultColorStyle
		{
			get
			{
				// Created on first use and then reused for every chart.
				if (_defaultColorStyle == null)
					_defaultColorStyle = CT_ColorStyle.CreateDefault();
				return _defaultColorStyle;
			}
		}

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		public CT_ChartSpaceEx CurrentChartSpace { get; private set; }
	}
}
