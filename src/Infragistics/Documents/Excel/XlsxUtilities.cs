/*
 * Converts between the workbook object model and the Office Open XML serialization types used when
 * loading and saving spreadsheets. Most members are paired switch-based enum mappings, one per
 * direction, that call Debug.Fail on an unrecognized value and then return a fixed fallback. Shape
 * helpers turn bounds measured in twips into DrawingML transforms, and the image helpers decode
 * stored image bytes into an ImageHolder that is cached on the image data. Color handling runs
 * through two private singleton visitors. WorkbookColorInfoCreator turns a DrawingML color choice
 * or fill into a WorkbookColorInfo. When transforms cannot stay in theme form, it resolves the
 * color and passes it through ColorTransformsApplicator once for each transform, in list order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The class holds no state of its own; its one side effect is the ImageHolder cached on
	/// ImageData.Tag, so the conversions can be called in any order.
	/// </summary>
	internal static class XlsxUtilities
	{
		#region AccumulationExtensions

		/// <summary>
		/// Builds a group transform from the group's bounds in twips, converting each coordinate to
		/// EMUs. The child offset and extents are set equal to the offset and extents, so the child
		/// coordinate frame matches the group's own frame one to one and children are not rescaled.
		/// For example, a group at (100, 200) twips sized 1000 by 500 declares a child frame with
		/// that same origin and size.
		/// </summary>
		public static CT_GroupTransform2D GetCT_GroupTransform2D(this WorksheetShapeGroup shape)
		{
			// This one rectangle supplies the offset, the extents and their child counterparts
			// alike.
			Rectangle rect = shape.GetBoundsInTwips();

			// Rotation is converted from degrees through ST_Angle.FromDegrees; the flip flags are
			// copied as they are.
			CT_GroupTransform2D xform = new CT_GroupTransform2D()
			{
				Rotation = ST_Angle.FromDegrees(shape.Rotation),
				HorizontalFlip = shape.FlippedHorizontally,
				VerticalFlip = shape.FlippedVertically,
				Offset = new CT_Point2D()
				{
					X = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.X)),
					Y = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.Y)),
				},
				Extents = new CT_PositiveSize2D()
				{
					CX = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Width)),
					CY = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Height)),
				},
				ChildOffset = new CT_Point2D()
				{
					X = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.X)),
					Y = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.Y)),
				},
				ChildExtents = new CT_PositiveSize2D()
				{
					CX = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Width)),
					CY = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Height)),
				},
			};

			return xform;
		}

		/// <summary>
		/// Single-shape version of the group transform, with only offset and extents and no child
		/// frame. It uses the same twip-to-EMU conversion, rotation and flips.
		/// </summary>
		public static CT_Transform2D GetCT_Transform2D(this WorksheetShape shape)
		{
			Rectangle rect = shape.GetBoundsInTwips();

			CT_Transform2D xform = new CT_Transform2D()
			{
				Rotation = ST_Angle.FromDegrees(shape.Rotation),
				HorizontalFlip = shape.FlippedHorizontally,
				VerticalFlip = shape.FlippedVertically,
				Offset = new CT_Point2D()
				{
					X = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.X)),
					Y = new ST_Coordinate((ST_CoordinateUnqualified)Utilities.TwipsToEMU(rect.Y)),
				},
				Extents = new CT_PositiveSize2D()
				{
					CX = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Width)),
					CY = new ST_PositiveCoordinate(Utilities.TwipsToEMU(rect.Height)),
				},
			};

			return xform;
		}

		/// <summary>
		/// Looks up a resource compiled into the current assembly by putting the fixed namespace
		/// root in front of the relative path, so "X.xml" is looked up as
		/// "Infragistics.Documents.Excel.X.xml".
		/// </summary>
		public static Stream GetEmbeddedResourceStream(string relativePath)
		{
			const string RootEmbeddedResourcePath = "Infragistics.Documents.Excel.";

			string resourcePath = RootEmbeddedResourcePath + relativePath;
			// GetManifestResourceStream returns null when no resource has that name, so callers
			// must check for null; the caller must dispose any stream returned.
			return Utilities.GetCurrentAssembly( ).GetManifestResourceStream(resourcePath);
		}

		/// <summary>
		/// Decodes the image bytes once and caches the result in imageData.Tag, so later calls
		/// return the cached holder without decoding again. If Tag holds something other than an
		/// ImageHolder, the as-cast yields null, the bytes are decoded and Tag is overwritten.
		/// </summary>
		public static ImageHolder GetImageHolder(this Infragistics.Documents.Core.ImageData imageData)
		{
			ImageHolder imageHolder = imageData.Tag as ImageHolder;

			if (null == imageHolder)
			{
				// The memory stream is disposed as soon as decoding returns. The private overload
				// therefore copies the pixels into a bitmap that does not depend on the stream,
				// because GDI+ bitmaps loaded from a stream need that stream to stay open.
				using (MemoryStream stream = new MemoryStream(imageData.Data))
				{
					imageHolder = GetImageHolder(stream, imageData.Format);
				}

				imageData.Tag = imageHolder;
			}

			return imageHolder;
		}
		/// <summary>
		/// Produces a bitmap that no longer depends on the source stream. It first tries
		/// Utilities.DeepCopyBitmap and uses that copy when it is non-null. Otherwise it copies by
		/// hand, choosing the copy method by pixel format, and then carries over the metadata
		/// property items. The source's RawFormat is stored with the result so the original
		/// encoding stays known.
		/// </summary>
		private static ImageHolder GetImageHolder(Stream imageStream, Infragistics.Imaging.ImageFormat format)
		{
			using (Bitmap unindexedImage = new Bitmap(imageStream))
			{
				Bitmap bitmap = Utilities.DeepCopyBitmap(unindexedImage);
				if (bitmap != null)
					return new ImageHolder(bitmap, unindexedImage.RawFormat);

				Bitmap image;
				// Graphics.FromImage throws for indexed pixel formats, so the undefined, indexed
				// and listed 16-bit formats are copied through the Bitmap(Image) constructor
				// instead of being drawn onto a new bitmap.
				switch (unindexedImage.PixelFormat)
				{
					case System.Drawing.Imaging.PixelFormat.Undefined:
					case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
					case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
					case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
					case System.Drawing.Imaging.PixelFormat.Format16bppArgb1555:
					case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
						{
							image = new Bitmap(unindexedImage);
						}
						break;

					default:
						{
							// Every other format gets a new bitmap of the same size and pixel
							// format. The source is drawn onto it with the same rectangle as
							// source and destination, in pixel units, so nothing is scaled.
							image = new Bitmap(unindexedImage.Width, unindexedImage.Height, unindexedImage.PixelFormat);
							using (Graphics graphics = Graphics.FromImage(image))
							{
								Rectangle rect = new Rectangle(Point.Empty, unindexedImage.Size);
								graphics.DrawImage(unindexedImage, rect, rect, GraphicsUnit.Pixel);
							}
						}
						break;
				}

				// Property items carry the image metadata; without this loop the manual copy would
				// lose it.
				foreach (System.Drawing.Imaging.PropertyItem propertyItem in unindexedImage.PropertyItems)
				{
					image.SetPropertyItem(propertyItem);
				}

				return new ImageHolder(image, unindexedImage.RawFormat);
			}
		}

		#endregion //AccumulationExtensions

		#region Conversions

		/// <summary>
		/// Each mapping in this region follows one pattern: a case for each known value, and a
		/// default that calls Debug.Fail and returns a fallback. Debug.Fail only acts in debug
		/// builds, so in a release build an unknown value quietly becomes the fallback, here
		/// Automatic. ToST_CalcMode is the inverse and uses the same fallback.
		/// </summary>
		public static CalculationMode ToCalculationMode(this ST_CalcMode calcMode)
		{
			switch (calcMode)
			{
				case ST_CalcMode.manual:
					return CalculationMode.Manual;

				case ST_CalcMode.auto:
					return CalculationMode.Automatic;

				case ST_CalcMode.autoNoTable:
					return CalculationMode.AutomaticExceptForDataTables;

				default:
					System.Diagnostics.Debug.Fail(calcMode + " was not recognized.");
					return CalculationMode.Automatic;
			}
		}

		/// <summary>
		/// Maps calendar types one to one by name; unknown values fall back to None, and
		/// ToST_CalendarType mirrors it.
		/// </summary>
		public static CalendarType ToCalendarType(this ST_CalendarType calcMode)
		{
			switch (calcMode)
			{
				case ST_CalendarType.gregorian:
					return CalendarType.Gregorian;

				case ST_CalendarType.gregorianArabic:
					return CalendarType.GregorianArabic;

				case ST_CalendarType.gregorianMeFrench:
					return CalendarType.GregorianMeFrench;

				case ST_CalendarType.gregorianUs:
					return CalendarType.GregorianUs;

				case ST_CalendarType.gregorianXlitEnglish:
					return CalendarType.GregorianXlitEnglish;

				case ST_CalendarType.gregorianXlitFrench:
					return CalendarType.GregorianXlitFrench;

				case ST_CalendarType.hebrew:
					return CalendarType.Hebrew;

				case ST_CalendarType.hijri:
					return CalendarType.Hijri;

				case ST_CalendarType.japan:
					return CalendarType.Japan;

				case ST_CalendarType.korea:
					return CalendarType.Korea;

				case ST_CalendarType.none:
					return CalendarType.None;

				case ST_CalendarType.saka:
					return CalendarType.Saka;

				case ST_CalendarType.taiwan:
					return CalendarType.Taiwan;

				case ST_CalendarType.thai:
					return CalendarType.Thai;

				default:
					System.Diagnostics.Debug.Fail(calcMode + " was not recognized.");
					return CalendarType.None;
			}
		}

		/// <summary>
		/// Read-side border mapping. Its inverse, ToST_BorderStyle, writes both Default and None as
		/// none, so a Default border comes back in as None.
		/// </summary>
		public static CellBorderLineStyle ToCellBorderLineStyle(this ST_BorderStyle borderStyle)
		{
			switch (borderStyle)
			{
				case ST_BorderStyle.none:
					return CellBorderLineStyle.None;

				case ST_BorderStyle.thin:
					return CellBorderLineStyle.Thin;

				case ST_BorderStyle.medium:
					return CellBorderLineStyle.Medium;

				case ST_BorderStyle.dashed:
					return CellBorderLineStyle.Dashed;

				case ST_BorderStyle.dotted:
					return CellBorderLineStyle.Dotted;

				case ST_BorderStyle.thick:
					return CellBorderLineStyle.Thick;

				case ST_BorderStyle._double:
					return CellBorderLineStyle.Double;

				case ST_BorderStyle.hair:
					return CellBorderLineStyle.Hair;

				case ST_BorderStyle.mediumDashed:
					return CellBorderLineStyle.MediumDashed;

				case ST_BorderStyle.dashDot:
					return CellBorderLineStyle.DashDot;

				case ST_BorderStyle.mediumDashDot:
					return CellBorderLineStyle.MediumDashDot;

				case ST_BorderStyle.dashDotDot:
					return CellBorderLineStyle.DashDotDot;

				case ST_BorderStyle.mediumDashDotDot:
					return CellBorderLineStyle.MediumDashDotDot;

				case ST_BorderStyle.slantDashDot:
					return CellBorderLineStyle.SlantedDashDot;

				default:
					System.Diagnostics.Debug.Fail(borderStyle + " was not recognized.");
					return CellBorderLineStyle.None;
			}
		}

		/// <summary>
		/// Unknown reference modes fall back to A1.
		/// </summary>
		public static CellReferenceMode ToCellReferenceMode(this ST_RefMode refMode)
		{
			switch (refMode)
			{
				case ST_RefMode.A1:
					return CellReferenceMode.A1;

				case ST_RefMode.R1C1:
					return CellReferenceMode.R1C1;

				default:
					System.Diagnostics.Debug.Fail(refMode + " was not recognized.");
					return CellReferenceMode.A1;
			}
		}

		/// <summary>
		/// Unknown error styles fall back to Information, the same fallback
		/// ToST_DataValidationErrorStyle uses, so both directions agree.
		/// </summary>
		public static DataValidationErrorStyle ToDataValidationErrorStyle(this ST_DataValidationErrorStyle dataValidationErrorStyle)
		{
			switch (dataValidationErrorStyle)
			{
				case ST_DataValidationErrorStyle.stop:
					return DataValidationErrorStyle.Stop;

				case ST_DataValidationErrorStyle.warning:
					return DataValidationErrorStyle.Warning;

				case ST_DataValidationErrorStyle.information:
					return DataValidationErrorStyle.Information;

				default:
					System.Diagnostics.Debug.Fail(dataValidationErrorStyle + " was not recognized.");
					return DataValidationErrorStyle.Information;
			}
		}

		/// <summary>
		/// Unknown operators fall back to Equal, as in the inverse ToST_DataValidationOperator.
		/// </summary>
		public static DataValidationOperatorType ToDataValidationOperatorType(this ST_DataValidationOperator dataValidationOperator)
		{
			switch (dataValidationOperator)
			{
				case ST_DataValidationOperator.between:
					return DataValidationOperatorType.Between;

				case ST_DataValidationOperator.notBetween:
					return DataValidationOperatorType.NotBetween;

				case ST_DataValidationOperator.equal:
					return DataValidationOperatorType.Equal;

				case ST_DataValidationOperator.notEqual:
					return DataValidationOperatorType.NotEqual;

				case ST_DataValidationOperator.lessThan:
					return DataValidationOperatorType.LessThan;

				case ST_DataValidationOperator.lessThanOrEqual:
					return DataValidationOperatorType.LessThanOrEqual;

				case ST_DataValidationOperator.greaterThan:
					return DataValidationOperatorType.GreaterThan;

				case ST_DataValidationOperator.greaterThanOrEqual:
					return DataValidationOperatorType.GreaterThanOrEqual;

				default:
					System.Diagnostics.Debug.Fail(dataValidationOperator + " was not recognized.");
					return DataValidationOperatorType.Equal;
			}
		}

		/// <summary>
		/// The file's none maps to AnyValue and custom maps to Formula; ToST_DataValidationType
		/// maps these back the same way, so each value round-trips.
		/// </summary>
		public static DataValidationType ToDataValidationType(this ST_DataValidationType dataValidationType)
		{
			switch (dataValidationType)
			{
				case ST_DataValidationType.none:
					return DataValidationType.AnyValue;

				case ST_DataValidationType.whole:
					return DataValidationType.WholeNumber;

				case ST_DataValidationType._decimal:
					return DataValidationType.Decimal;

				case ST_DataValidationType.list:
					return DataValidationType.List;

				case ST_DataValidationType.date:
					return DataValidationType.Date;

				case ST_DataValidationType.time:
					return DataValidationType.Time;

				case ST_DataValidationType.textLength:
					return DataValidationType.TextLength;

				case ST_DataValidationType.custom:
					return DataValidationType.Formula;

				default:
					System.Diagnostics.Debug.Fail(dataValidationType + " was not recognized.");
					return DataValidationType.AnyValue;
			}
		}

		/// <summary>
		/// A missing value becomes Default rather than False, which keeps an absent setting apart
		/// from an explicit false.
		/// </summary>
		public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this bool? value)
		{
			if (!value.HasValue)
				return ExcelDefaultableBoolean.Default;

			return value.Value.ToExcelDefaultableBoolean();
		}
		public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this bool value)
		{
			return value ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
		}

		/// <summary>
		/// Null stays null, so a fill with no pattern is not turned into an explicit pattern.
		/// </summary>
		public static FillPatternStyle? ToFillPatternStyle(this ST_PatternType? patternType)
		{
			if (null == patternType)
				return null;

			return patternType.Value.ToFillPatternStyle();
		}
		/// <summary>
		/// The gray patterns map by shade: lightGray to 25, mediumGray to 50, darkGray to 75,
		/// gray125 to 12 and gray0625 to 6 percent. The dark and light stripe, grid and trellis
		/// kinds map to the plain and Thin variants. ToST_PatternType uses the same pairs in
		/// reverse.
		/// </summary>
		public static FillPatternStyle ToFillPatternStyle(this ST_PatternType patternType)
		{
			switch (patternType)
			{
				case ST_PatternType.none:
					return FillPatternStyle.None;

				case ST_PatternType.solid:
					return FillPatternStyle.Solid;

				case ST_PatternType.mediumGray:
					return FillPatternStyle.Gray50percent;

				case ST_PatternType.darkGray:
					return FillPatternStyle.Gray75percent;

				case ST_PatternType.lightGray:
					return FillPatternStyle.Gray25percent;

				case ST_PatternType.darkHorizontal:
					return FillPatternStyle.HorizontalStripe;

				case ST_PatternType.darkVertical:
					return FillPatternStyle.VerticalStripe;

				case ST_PatternType.darkDown:
					return FillPatternStyle.ReverseDiagonalStripe;

				case ST_PatternType.darkUp:
					return FillPatternStyle.DiagonalStripe;

				case ST_PatternType.darkGrid:
					return FillPatternStyle.DiagonalCrosshatch;

				case ST_PatternType.darkTrellis:
					return FillPatternStyle.ThickDiagonalCrosshatch;

				case ST_PatternType.lightHorizontal:
					return FillPatternStyle.ThinHorizontalStripe;

				case ST_PatternType.lightVertical:
					return FillPatternStyle.ThinVerticalStripe;

				case ST_PatternType.lightDown:
					return FillPatternStyle.ThinReverseDiagonalStripe;

				case ST_PatternType.lightUp:
					return FillPatternStyle.ThinDiagonalStripe;

				case ST_PatternType.lightGrid:
					return FillPatternStyle.ThinHorizontalCrosshatch;

				case ST_PatternType.lightTrellis:
					return FillPatternStyle.ThinDiagonalCrosshatch;

				case ST_PatternType.gray125:
					return FillPatternStyle.Gray12percent;

				case ST_PatternType.gray0625:
					return FillPatternStyle.Gray6percent;

				default:
					System.Diagnostics.Debug.Fail(patternType + " was not recognized.");
					return FillPatternStyle.None;
			}
		}

		/// <summary>
		/// Baseline maps to None; the inverse writes both Default and None as baseline.
		/// </summary>
		public static FontSuperscriptSubscriptStyle ToFontSuperscriptSubscriptStyle(this ST_VerticalAlignRun verticalAlignRun)
		{
			switch (verticalAlignRun)
			{
				case ST_VerticalAlignRun.baseline:
					return FontSuperscriptSubscriptStyle.None;

				case ST_VerticalAlignRun.superscript:
					return FontSuperscriptSubscriptStyle.Superscript;

				case ST_VerticalAlignRun.subscript:
					return FontSuperscriptSubscriptStyle.Subscript;

				default:
					System.Diagnostics.Debug.Fail(verticalAlignRun + " was not recognized.");
					return FontSuperscriptSubscriptStyle.None;
			}
		}

		/// <summary>
		/// Cell-font underline mapping, which includes the accounting variants;
		/// ToST_UnderlineValues is its inverse.
		/// </summary>
		public static FontUnderlineStyle ToFontUnderlineStyle(this ST_UnderlineValues underlineValues)
		{
			switch (underlineValues)
			{
				case ST_UnderlineValues._single:
					return FontUnderlineStyle.Single;

				case ST_UnderlineValues._double:
					return FontUnderlineStyle.Double;

				case ST_UnderlineValues.singleAccounting:
					return FontUnderlineStyle.SingleAccounting;

				case ST_UnderlineValues.doubleAccounting:
					return FontUnderlineStyle.DoubleAccounting;

				case ST_UnderlineValues.none:
					return FontUnderlineStyle.None;

				default:
					System.Diagnostics.Debug.Fail(underlineValues + " was not recognized.");
					return FontUnderlineStyle.None;
			}
		}
		/// <summary>
		/// Text underline mapping for drawing text. Both words and sng become Single, and dbl
		/// becomes Double. Any other underline kind reaches the default and also becomes Single,
		/// after Debug.Fail in debug builds.
		/// </summary>
		public static FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType textUnderlineType)
		{
			switch (textUnderlineType)
			{
				case ST_TextUnderlineType.none:
					return FontUnderlineStyle.None;

				case ST_TextUnderlineType.words:
				case ST_TextUnderlineType.sng:
					return FontUnderlineStyle.Single;

				case ST_TextUnderlineType.dbl:
					return FontUnderlineStyle.Double;

				default:
					System.Diagnostics.Debug.Fail(textUnderlineType + " was not recognized.");
					return FontUnderlineStyle.Single;
			}
		}

		/// <summary>
		/// Null means no alignment was given and maps to Default. ToST_HorizontalAlignment returns
		/// null for Default, so Default survives a round trip.
		/// </summary>
		public static HorizontalCellAlignment ToHorizontalCellAlignment(this ST_HorizontalAlignment? horizontalAlignment)
		{
			if (null == horizontalAlignment)
				return HorizontalCellAlignment.Default;

			return ToHorizontalCellAlignment(horizontalAlignment.Value);
		}
		/// <summary>
		/// centerContinuous maps to CenterAcrossSelection, and the rest map by name. Unknown values
		/// fall back to General.
		/// </summary>
		public static HorizontalCellAlignment ToHorizontalCellAlignment(this ST_HorizontalAlignment horizontalAlignment)
		{
			switch (horizontalAlignment)
			{
				case ST_HorizontalAlignment.general:
					return HorizontalCellAlignment.General;

				case ST_HorizontalAlignment.left:
					return HorizontalCellAlignment.Left;

				case ST_HorizontalAlignment.center:
					return HorizontalCellAlignment.Center;

				case ST_HorizontalAlignment.right:
					return HorizontalCellAlignment.Right;

				case ST_HorizontalAlignment.fill:
					return HorizontalCellAlignment.Fill;

				case ST_HorizontalAlignment.justify:
					return HorizontalCellAlignment.Justify;

				case ST_HorizontalAlignment.centerContinuous:
					return HorizontalCellAlignment.CenterAcrossSelection;

				case ST_HorizontalAlignment.distributed:
					return HorizontalCellAlignment.Distributed;

				default:
					System.Diagnostics.Debug.Fail(horizontalAlignment + " was not recognized.");
					return HorizontalCellAlignment.General;
			}
		}
		/// <summary>
		/// Paragraph alignment codes for drawing text; unknown codes fall back to Left, and the
		/// inverse is ToST_TextAlignType.
		/// </summary>
		public static HorizontalTextAlignment ToHorizontalTextAlignment(this ST_TextAlignType textAlignType)
		{
			switch (textAlignType)
			{
				case ST_TextAlignType.l:
					return HorizontalTextAlignment.Left;

				case ST_TextAlignType.ctr:
					return HorizontalTextAlignment.Center;

				case ST_TextAlignType.r:
					return HorizontalTextAlignment.Right;

				case ST_TextAlignType.just:
					return HorizontalTextAlignment.Justified;

				case ST_TextAlignType.justLow:
					return HorizontalTextAlignment.JustifiedLow;

				case ST_TextAlignType.dist:
					return HorizontalTextAlignment.ThaiDistributed;

				case ST_TextAlignType.thaiDist:
					return HorizontalTextAlignment.Distributed;

				default:
					System.Diagnostics.Debug.Fail(textAlignType + " was not recognized.");
					return HorizontalTextAlignment.Left;
			}
		}

		/// <summary>
		/// Pane names map one to one; unknown values fall back to TopLeft, the same fallback
		/// ToST_Pane uses.
		/// </summary>
		public static PaneLocation ToPaneLocation(this ST_Pane pane)
		{
			switch (pane)
			{
				case ST_Pane.bottomRight:
					return PaneLocation.BottomRight;

				case ST_Pane.topRight:
					return PaneLocation.TopRight;

				case ST_Pane.bottomLeft:
					return PaneLocation.BottomLeft;

				case ST_Pane.topLeft:
					return PaneLocation.TopLeft;

				default:
					System.Diagnostics.Debug.Fail(pane + " was not recognized.");
					return PaneLocation.TopLeft;
			}
		}

		/// <summary>
		/// none maps to HideAll and placeholders to ShowPlaceholders; unknown values fall back to
		/// ShowAll.
		/// </summary>
		public static ObjectDisplayStyle ToObjectDisplayStyle(this ST_Objects objects)
		{
			switch (objects)
			{
				case ST_Objects.all:
					return ObjectDisplayStyle.ShowAll;

				case ST_Objects.placeholders:
					return ObjectDisplayStyle.ShowPlaceholders;

				case ST_Objects.none:
					return ObjectDisplayStyle.HideAll;

				default:
					System.Diagnostics.Debug.Fail(objects + " was not recognized.");
					return ObjectDisplayStyle.ShowAll;
			}
		}

		/// <summary>
		/// _default maps to Orientation.Default, so an unset orientation stays distinct from
		/// Portrait.
		/// </summary>
		public static Orientation ToOrientation(this ST_Orientation orientation)
		{
			switch (orientation)
			{
				case ST_Orientation._default:
					return Orientation.Default;

				case ST_Orientation.portrait:
					return Orientation.Portrait;

				case ST_Orientation.landscape:
					return Orientation.Landscape;

				default:
					System.Diagnostics.Debug.Fail(orientation + " was not recognized.");
					return Orientation.Default;
			}
		}

		/// <summary>
		/// Unknown values fall back to OverThenDown, the same fallback ToST_PageOrder uses.
		/// </summary>
		public static PageOrder ToPageOrder(this ST_PageOrder pageOrder)
		{
			switch (pageOrder)
			{
				case ST_PageOrder.downThenOver:
					return PageOrder.DownThenOver;

				case ST_PageOrder.overThenDown:
					return PageOrder.OverThenDown;

				default:
					System.Diagnostics.Debug.Fail(pageOrder + " was not recognized.");
					return PageOrder.OverThenDown;
			}
		}

		/// <summary>
		/// blank maps to DontPrint, dash to PrintAsDashes and NA to PrintAsNA; unknown values print
		/// as displayed.
		/// </summary>
		public static PrintErrors ToPrintErrors(this ST_PrintError printError)
		{
			switch (printError)
			{
				case ST_PrintError.displayed:
					return PrintErrors.PrintAsDisplayed;

				case ST_PrintError.blank:
					return PrintErrors.DontPrint;

				case ST_PrintError.dash:
					return PrintErrors.PrintAsDashes;

				case ST_PrintError.NA:
					return PrintErrors.PrintAsNA;

				default:
					System.Diagnostics.Debug.Fail(printError + " was not recognized.");
					return PrintErrors.PrintAsDisplayed;
			}
		}

		/// <summary>
		/// none maps to DontPrint, which is also the fallback for unknown values.
		/// </summary>
		public static PrintNotes ToPrintNotes(this ST_CellComments cellComments)
		{
			switch (cellComments)
			{
				case ST_CellComments.none:
					return PrintNotes.DontPrint;

				case ST_CellComments.asDisplayed:
					return PrintNotes.PrintAsDisplayed;

				case ST_CellComments.atEnd:
					return PrintNotes.PrintAtEndOfSheet;

				default:
					System.Diagnostics.Debug.Fail(cellComments + " was not recognized.");
					return PrintNotes.DontPrint;
			}
		}

		/// <summary>
		/// twoCell follows the cells in both position and size, oneCell in position only, and
		/// absolute in neither. ToST_EditAs is the inverse and has the same absolute fallback.
		/// </summary>
		public static ShapePositioningMode ToShapePositioningMode(this ST_EditAs editAs)
		{
			switch (editAs)
			{
				case ST_EditAs.twoCell:
					return ShapePositioningMode.MoveAndSizeWithCells;

				case ST_EditAs.oneCell:
					return ShapePositioningMode.MoveWithCells;

				case ST_EditAs.absolute:
					return ShapePositioningMode.DontMoveOrSizeWithCells;

				default:
					System.Diagnostics.Debug.Fail(editAs + " was not recognized.");
					return ShapePositioningMode.DontMoveOrSizeWithCells;
			}
		}

		/// <summary>
		/// Default and None are both written as none, so Default does not survive a round trip and
		/// is read back as None.
		/// </summary>
		public static ST_BorderStyle ToST_BorderStyle(this CellBorderLineStyle cellBorderLineStyle)
		{
			switch (cellBorderLineStyle)
			{
				case CellBorderLineStyle.Default:
				case CellBorderLineStyle.None:
					return ST_BorderStyle.none;

				case CellBorderLineStyle.Thin:
					return ST_BorderStyle.thin;

				case CellBorderLineStyle.Medium:
					return ST_BorderStyle.medium;

				case CellBorderLineStyle.Dashed:
					return ST_BorderStyle.dashed;

				case CellBorderLineStyle.Dotted:
					return ST_BorderStyle.dotted;

				case CellBorderLineStyle.Thick:
					return ST_BorderStyle.thick;

				case CellBorderLineStyle.Double:
					return ST_BorderStyle._double;

				case CellBorderLineStyle.Hair:
					return ST_BorderStyle.hair;

				case CellBorderLineStyle.MediumDashed:
					return ST_BorderStyle.mediumDashed;

				case CellBorderLineStyle.DashDot:
					return ST_BorderStyle.dashDot;

				case CellBorderLineStyle.MediumDashDot:
					return ST_BorderStyle.mediumDashDot;

				case CellBorderLineStyle.DashDotDot:
					return ST_BorderStyle.dashDotDot;

				case CellBorderLineStyle.MediumDashDotDot:
					return ST_BorderStyle.mediumDashDotDot;

				case CellBorderLineStyle.SlantedDashDot:
					return ST_BorderStyle.slantDashDot;

				default:
					System.Diagnostics.Debug.Fail(cellBorderLineStyle + " was not recognized.");
					return ST_BorderStyle.none;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToDataValidationErrorStyle, with the same information
		/// fallback.
		/// </summary>
		public static ST_DataValidationErrorStyle ToST_DataValidationErrorStyle(this DataValidationErrorStyle dataValidationErrorStyle)
		{
			switch (dataValidationErrorStyle)
			{
				case DataValidationErrorStyle.Stop:
					return ST_DataValidationErrorStyle.stop;

				case DataValidationErrorStyle.Warning:
					return ST_DataValidationErrorStyle.warning;

				case DataValidationErrorStyle.Information:
					return ST_DataValidationErrorStyle.information;

				default:
					System.Diagnostics.Debug.Fail(dataValidationErrorStyle + " was not recognized.");
					return ST_DataValidationErrorStyle.information;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToDataValidationOperatorType; unknown operators are written as
		/// equal.
		/// </summary>
		public static ST_DataValidationOperator ToST_DataValidationOperator(this DataValidationOperatorType dataValidationOperatorType)
		{
			switch (dataValidationOperatorType)
			{
				case DataValidationOperatorType.Between:
					return ST_DataValidationOperator.between;

				case DataValidationOperatorType.NotBetween:
					return ST_DataValidationOperator.notBetween;

				case DataValidationOperatorType.Equal:
					return ST_DataValidationOperator.equal;

				case DataValidationOperatorType.NotEqual:
					return ST_DataValidationOperator.notEqual;

				case DataValidationOperatorType.GreaterThan:
					return ST_DataValidationOperator.greaterThan;

				case DataValidationOperatorType.LessThan:
					return ST_DataValidationOperator.lessThan;

				case DataValidationOperatorType.GreaterThanOrEqual:
					return ST_DataValidationOperator.greaterThanOrEqual;

				case DataValidationOperatorType.LessThanOrEqual:
					return ST_DataValidationOperator.lessThanOrEqual;

				default:
					System.Diagnostics.Debug.Fail(dataValidationOperatorType + " was not recognized.");
					return ST_DataValidationOperator.equal;
			}
		}

		/// <summary>
		/// AnyValue is written as none and Formula as custom, mirroring ToDataValidationType.
		/// </summary>
		public static ST_DataValidationType ToST_DataValidationType(this DataValidationType dataValidationType)
		{
			switch (dataValidationType)
			{
				case DataValidationType.AnyValue:
					return ST_DataValidationType.none;

				case DataValidationType.WholeNumber:
					return ST_DataValidationType.whole;

				case DataValidationType.Decimal:
					return ST_DataValidationType._decimal;

				case DataValidationType.List:
					return ST_DataValidationType.list;

				case DataValidationType.Date:
					return ST_DataValidationType.date;

				case DataValidationType.Time:
					return ST_DataValidationType.time;

				case DataValidationType.TextLength:
					return ST_DataValidationType.textLength;

				case DataValidationType.Formula:
					return ST_DataValidationType.custom;

				default:
					System.Diagnostics.Debug.Fail(dataValidationType + " was not recognized.");
					return ST_DataValidationType.none;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToCalculationMode; unknown modes are written as auto.
		/// </summary>
		public static ST_CalcMode ToST_CalcMode(this CalculationMode calculationMode)
		{
			switch (calculationMode)
			{
				case CalculationMode.Manual:
					return ST_CalcMode.manual;

				case CalculationMode.Automatic:
					return ST_CalcMode.auto;

				case CalculationMode.AutomaticExceptForDataTables:
					return ST_CalcMode.autoNoTable;

				default:
					System.Diagnostics.Debug.Fail(calculationMode + " was not recognized.");
					return ST_CalcMode.auto;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToCalendarType, with the same none fallback.
		/// </summary>
		public static ST_CalendarType ToST_CalendarType(this CalendarType calendarType)
		{
			switch (calendarType)
			{
				case CalendarType.Gregorian:
					return ST_CalendarType.gregorian;

				case CalendarType.GregorianArabic:
					return ST_CalendarType.gregorianArabic;

				case CalendarType.GregorianMeFrench:
					return ST_CalendarType.gregorianMeFrench;

				case CalendarType.GregorianUs:
					return ST_CalendarType.gregorianUs;

				case CalendarType.GregorianXlitEnglish:
					return ST_CalendarType.gregorianXlitEnglish;

				case CalendarType.GregorianXlitFrench:
					return ST_CalendarType.gregorianXlitFrench;

				case CalendarType.Hebrew:
					return ST_CalendarType.hebrew;

				case CalendarType.Hijri:
					return ST_CalendarType.hijri;

				case CalendarType.Japan:
					return ST_CalendarType.japan;

				case CalendarType.Korea:
					return ST_CalendarType.korea;

				case CalendarType.None:
					return ST_CalendarType.none;

				case CalendarType.Saka:
					return ST_CalendarType.saka;

				case CalendarType.Taiwan:
					return ST_CalendarType.taiwan;

				case CalendarType.Thai:
					return ST_CalendarType.thai;

				default:
					System.Diagnostics.Debug.Fail(calendarType + " was not recognized.");
					return ST_CalendarType.none;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToPrintNotes; unknown values are written as none.
		/// </summary>
		public static ST_CellComments ToST_CellComments(this PrintNotes printNotes)
		{
			switch (printNotes)
			{
				case PrintNotes.DontPrint:
					return ST_CellComments.none;

				case PrintNotes.PrintAsDisplayed:
					return ST_CellComments.asDisplayed;

				case PrintNotes.PrintAtEndOfSheet:
					return ST_CellComments.atEnd;

				default:
					System.Diagnostics.Debug.Fail(printNotes + " was not recognized.");
					return ST_CellComments.none;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToShapePositioningMode; unknown modes are written as absolute.
		/// </summary>
		public static ST_EditAs ToST_EditAs(this ShapePositioningMode shapePositioningMode)
		{
			switch (shapePositioningMode)
			{
				case ShapePositioningMode.MoveAndSizeWithCells:
					return ST_EditAs.twoCell;

				case ShapePositioningMode.MoveWithCells:
					return ST_EditAs.oneCell;

				case ShapePositioningMode.DontMoveOrSizeWithCells:
					return ST_EditAs.absolute;

				default:
					System.Diagnostics.Debug.Fail(shapePositioningMode + " was not recognized.");
					return ST_EditAs.absolute;
			}
		}

		/// <summary>
		/// Returns null for Default so the caller can leave the alignment unset. The nullable
		/// ToHorizontalCellAlignment turns that null back into Default.
		/// </summary>
		public static ST_HorizontalAlignment? ToST_HorizontalAlignment(this HorizontalCellAlignment horizontalCellAlignment)
		{
			switch (horizontalCellAlignment)
			{
				case HorizontalCellAlignment.Default:
					return null;

				case HorizontalCellAlignment.General:
					return ST_HorizontalAlignment.general;

				case HorizontalCellAlignment.Left:
					return ST_HorizontalAlignment.left;

				case HorizontalCellAlignment.Center:
					return ST_HorizontalAlignment.center;

				case HorizontalCellAlignment.Right:
					return ST_HorizontalAlignment.right;

				case HorizontalCellAlignment.Fill:
					return ST_HorizontalAlignment.fill;

				case HorizontalCellAlignment.Justify:
					return ST_HorizontalAlignment.justify;

				case HorizontalCellAlignment.CenterAcrossSelection:
					return ST_HorizontalAlignment.centerContinuous;

				case HorizontalCellAlignment.Distributed:
					return ST_HorizontalAlignment.distributed;

				default:
					System.Diagnostics.Debug.Fail(horizontalCellAlignment + " was not recognized.");
					return ST_HorizontalAlignment.general;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToObjectDisplayStyle; HideAll is written as none.
		/// </summary>
		public static ST_Objects ToST_Objects(this ObjectDisplayStyle objectDisplayStyle)
		{
			switch (objectDisplayStyle)
			{
				case ObjectDisplayStyle.ShowAll:
					return ST_Objects.all;

				case ObjectDisplayStyle.ShowPlaceholders:
					return ST_Objects.placeholders;

				case ObjectDisplayStyle.HideAll:
					return ST_Objects.none;

				default:
					System.Diagnostics.Debug.Fail(objectDisplayStyle + " was not recognized.");
					return ST_Objects.all;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToOrientation; unknown values are written as _default.
		/// </summary>
		public static ST_Orientation ToST_Orientation(this Orientation orientation)
		{
			switch (orientation)
			{
				case Orientation.Landscape:
					return ST_Orientation.landscape;

				case Orientation.Portrait:
					return ST_Orientation.portrait;

				case Orientation.Default:
					return ST_Orientation._default;

				default:
					System.Diagnostics.Debug.Fail(orientation + " was not recognized.");
					return ST_Orientation._default;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToPageOrder.
		/// </summary>
		public static ST_PageOrder ToST_PageOrder(this PageOrder pageOrder)
		{
			switch (pageOrder)
			{
				case PageOrder.DownThenOver:
					return ST_PageOrder.downThenOver;

				case PageOrder.OverThenDown:
					return ST_PageOrder.overThenDown;

				default:
					System.Diagnostics.Debug.Fail(pageOrder + " was not recognized.");
					return ST_PageOrder.overThenDown;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToPaneLocation, with the same topLeft fallback.
		/// </summary>
		public static ST_Pane ToST_Pane(this PaneLocation paneLocation)
		{
			switch (paneLocation)
			{
				case PaneLocation.BottomRight:
					return ST_Pane.bottomRight;

				case PaneLocation.TopRight:
					return ST_Pane.topRight;

				case PaneLocation.BottomLeft:
					return ST_Pane.bottomLeft;

				case PaneLocation.TopLeft:
					return ST_Pane.topLeft;

				default:
					System.Diagnostics.Debug.Fail(paneLocation + " was not recognized.");
					return ST_Pane.topLeft;
			}
		}

		/// <summary>
		/// Null in, null out, mirroring the nullable ToFillPatternStyle.
		/// </summary>
		public static ST_PatternType? ToST_PatternType(this FillPatternStyle? fillPatternStyle)
		{
			if (null == fillPatternStyle)
				return null;

			return fillPatternStyle.Value.ToST_PatternType();
		}
		/// <summary>
		/// Exact inverse of ToFillPatternStyle; unknown styles are written as none.
		/// </summary>
		public static ST_PatternType ToST_PatternType(this FillPatternStyle fillPatternStyle)
		{
			switch (fillPatternStyle)
			{
				case FillPatternStyle.None:
					return ST_PatternType.none;

				case FillPatternStyle.Solid:
					return ST_PatternType.solid;

				case FillPatternStyle.Gray50percent:
					return ST_PatternType.mediumGray;

				case FillPatternStyle.Gray75percent:
					return ST_PatternType.darkGray;

				case FillPatternStyle.Gray25percent:
					return ST_PatternType.lightGray;

				case FillPatternStyle.HorizontalStripe:
					return ST_PatternType.darkHorizontal;

				case FillPatternStyle.VerticalStripe:
					return ST_PatternType.darkVertical;

				case FillPatternStyle.ReverseDiagonalStripe:
					return ST_PatternType.darkDown;

				case FillPatternStyle.DiagonalStripe:
					return ST_PatternType.darkUp;

				case FillPatternStyle.DiagonalCrosshatch:
					return ST_PatternType.darkGrid;

				case FillPatternStyle.ThickDiagonalCrosshatch:
					return ST_PatternType.darkTrellis;

				case FillPatternStyle.ThinHorizontalStripe:
					return ST_PatternType.lightHorizontal;

				case FillPatternStyle.ThinVerticalStripe:
					return ST_PatternType.lightVertical;

				case FillPatternStyle.ThinReverseDiagonalStripe:
					return ST_PatternType.lightDown;

				case FillPatternStyle.ThinDiagonalStripe:
					return ST_PatternType.lightUp;

				case FillPatternStyle.ThinHorizontalCrosshatch:
					return ST_PatternType.lightGrid;

				case FillPatternStyle.ThinDiagonalCrosshatch:
					return ST_PatternType.lightTrellis;

				case FillPatternStyle.Gray12percent:
					return ST_PatternType.gray125;

				case FillPatternStyle.Gray6percent:
					return ST_PatternType.gray0625;

				default:
					System.Diagnostics.Debug.Fail(fillPatternStyle + " was not recognized.");
					return ST_PatternType.none;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToPrintErrors; DontPrint is written as blank.
		/// </summary>
		public static ST_PrintError ToST_PrintError(this PrintErrors printErrors)
		{
			switch (printErrors)
			{
				case PrintErrors.PrintAsDisplayed:
					return ST_PrintError.displayed;

				case PrintErrors.DontPrint:
					return ST_PrintError.blank;

				case PrintErrors.PrintAsDashes:
					return ST_PrintError.dash;

				case PrintErrors.PrintAsNA:
					return ST_PrintError.NA;

				default:
					System.Diagnostics.Debug.Fail(printErrors + " was not recognized.");
					return ST_PrintError.displayed;
			}
		}

		/// <summary>
		/// Unlike the other mappings, this one has no Debug.Fail. The default label shares the A1
		/// branch, so any value other than R1C1 is written as A1.
		/// </summary>
		public static ST_RefMode ToST_RefMode(this CellReferenceMode cellReferenceMode)
		{
			switch (cellReferenceMode)
			{
				case CellReferenceMode.R1C1:
					return ST_RefMode.R1C1;

				default:
				case CellReferenceMode.A1:
					return ST_RefMode.A1;
			}
		}

		/// <summary>
		/// Writes the lt1, dk1, lt2 and dk2 names. ToWorkbookThemeColorType also accepts the bg1,
		/// tx1, bg2 and tx2 aliases and maps both sets to the same theme types. Unknown values fall
		/// back to accent1.
		/// </summary>
		public static ST_SchemeColorVal ToST_SchemeColorVal(this WorkbookThemeColorType workbookThemeColorType)
		{
			switch (workbookThemeColorType)
			{
				case WorkbookThemeColorType.Light1:
					return ST_SchemeColorVal.lt1;

				case WorkbookThemeColorType.Dark1:
					return ST_SchemeColorVal.dk1;

				case WorkbookThemeColorType.Light2:
					return ST_SchemeColorVal.lt2;

				case WorkbookThemeColorType.Dark2:
					return ST_SchemeColorVal.dk2;

				case WorkbookThemeColorType.Accent1:
					return ST_SchemeColorVal.accent1;

				case WorkbookThemeColorType.Accent2:
					return ST_SchemeColorVal.accent2;

				case WorkbookThemeColorType.Accent3:
					return ST_SchemeColorVal.accent3;

				case WorkbookThemeColorType.Accent4:
					return ST_SchemeColorVal.accent4;

				case WorkbookThemeColorType.Accent5:
					return ST_SchemeColorVal.accent5;

				case WorkbookThemeColorType.Accent6:
					return ST_SchemeColorVal.accent6;

				case WorkbookThemeColorType.Hyperlink:
					return ST_SchemeColorVal.hlink;

				case WorkbookThemeColorType.FollowedHyperlink:
					return ST_SchemeColorVal.folHlink;

				default:
					System.Diagnostics.Debug.Fail(workbookThemeColorType + " was not recognized.");
					return ST_SchemeColorVal.accent1;
			}
		}

		/// <summary>
		/// StrongHidden is written as veryHidden; unknown values are written as visible.
		/// </summary>
		public static ST_SheetState ToST_SheetState(this WorksheetVisibility worksheetVisibility)
		{
			switch (worksheetVisibility)
			{
				case WorksheetVisibility.Visible:
					return ST_SheetState.visible;

				case WorksheetVisibility.Hidden:
					return ST_SheetState.hidden;

				case WorksheetVisibility.StrongHidden:
					return ST_SheetState.veryHidden;

				default:
					System.Diagnostics.Debug.Fail(worksheetVisibility + " was not recognized.");
					return ST_SheetState.visible;
			}
		}

		/// <summary>
		/// Write-side counterpart of ToWorksheetView; unknown views are written as normal.
		/// </summary>
		public static ST_SheetViewType ToST_SheetViewType(this WorksheetView worksheetView)
		{
			switch (worksheetView)
			{
				case WorksheetView.Normal:
					return ST_SheetViewType.normal;

				case WorksheetView.PageLayout:
					return ST_SheetViewType.pageLayout;

				case WorksheetView.PageBreakPreview:
					return ST_SheetViewType.pageBreakPreview;

				default:
					System.Diagnostics.Debug.Fail(worksheetView + " was not recognized.");
					return ST_SheetViewType.normal;
			}
		}

		/// <summary>
		/// The Default sort method is written as none; unknown values are too.
		/// </summary>
		public static ST_SortMethod ToST_SortMethod(this SortMethod sortMethod)
		{
			switch (sortMethod)
			{
				case SortMethod.Default:
					return ST_SortMethod.none;

				case SortMethod.PinYin:
					return ST_SortMethod.pinYin;

				case SortMethod.Stroke:
					return ST_SortMethod.stroke;

				default:
					System.Diagnostics.Debug.Fail(sortMethod + " was not recognized.");
					return ST_SortMethod.none;
			}
		}

		/// <summary>
		/// Returns the DrawingML system color token for a color that Utilities.ColorIsSystem
		/// accepts. It returns null for any other color, and also for a system color that matches
		/// no branch. The checks run in order and the first Equals match wins, so if two
		/// SystemColorsInternal values compared equal, the earlier branch would decide. ToColor
		/// uses the same pairs in reverse, including background for DesktopColor and _3dDkShadow
		/// for ControlDarkColor.
		/// </summary>
		public static ST_SystemColorVal? ToST_SystemColorVal(this Color value)
		{
			if (!Utilities.ColorIsSystem(value))
				return null;

			// These specific the 'system' colors that we can compare against.
			if (value.Equals(SystemColorsInternal.ActiveBorderColor))
				return ST_SystemColorVal.activeBorder;

			if (value.Equals(SystemColorsInternal.ActiveCaptionColor))
				return ST_SystemColorVal.activeCaption;

			if (value.Equals(SystemColorsInternal.AppWorkspaceColor))
				return ST_SystemColorVal.appWorkspace;

			if (value.Equals(SystemColorsInternal.DesktopColor))
				return ST_SystemColorVal.background;

			if (value.Equals(SystemColorsInternal.ButtonFaceColor))
				return ST_SystemColorVal.btnFace;

			if (value.Equals(SystemColorsInternal.ButtonHighlightColor))
				return ST_SystemColorVal.btnHighlight;

			if (value.Equals(SystemColorsInternal.ControlTextColor))
				return ST_SystemColorVal.btnText;

			if (value.Equals(SystemColorsInternal.ActiveCaptionTextColor))
				return ST_SystemColorVal.captionText;

			if (value.Equals(SystemColorsInternal.ControlDarkColor))
				return ST_SystemColorVal._3dDkShadow;

			if (value.Equals(SystemColorsInternal.GradientActiveCaptionColor))
				return ST_SystemColorVal.gradientActiveCaption;
			
			if (value.Equals(SystemColorsInternal.GradientInactiveCaptionColor))
				return ST_SystemColorVal.gradientInactiveCaption;

			if (value.Equals(SystemColorsInternal.GrayTextColor))
				return ST_SystemColorVal.grayText;

			if (value.Equals(SystemColorsInternal.HighlightColor))
				return ST_SystemColorVal.highlight;
			
			if (value.Equals(SystemColorsInternal.HighlightTextColor))
				return ST_SystemColorVal.highlightText;
			
			if (value.Equals(SystemColorsInternal.HotTrackColor))
				return ST_SystemColorVal.hotLight;
			
			if (value.Equals(SystemColorsInternal.InactiveBorderColor))
				return ST_SystemColorVal.inactiveBorder;

			if (value.Equals(SystemColorsInternal.InactiveCaptionTextColor))
				return ST_SystemColorVal.inactiveCaptionText;
			
			if (value.Equals(SystemColorsInternal.InfoColor))
				return ST_SystemColorVal.infoBk;
			
			if (value.Equals( SystemColorsInternal.ControlLightColor))
				return ST_SystemColorVal._3dLight;
			
			if (value.Equals(SystemColorsInternal.MenuColor))
				return ST_SystemColorVal.menu;
			
			if (value.Equals(SystemColorsInternal.MenuBarColor))
				return ST_SystemColorVal.menuBar;
			
			if (value.Equals(SystemColorsInternal.MenuHighlightColor))
				return ST_SystemColorVal.menuHighlight;
			
			if (value.Equals(SystemColorsInternal.MenuTextColor))
				return ST_SystemColorVal.menuText;
			
			if (value.Equals(SystemColorsInternal.ScrollBarColor))
				return ST_SystemColorVal.scrollBar;
			
			if (value.Equals(SystemColorsInternal.WindowColor))
				return ST_SystemColorVal.window;
			
			if (value.Equals(SystemColorsInternal.WindowFrameColor))
				return ST_SystemColorVal.windowFrame;

			if (value.Equals(SystemColorsInternal.WindowTextColor))
				return ST_SystemColorVal.windowText;

			return null;
		}

		/// <summary>
		/// Casts through byte, so the result depends on WorksheetTableStyleArea and
		/// ST_TableStyleType having the same numeric values in the same order. Adding or reordering
		/// members in either enum changes the mapping without any compile error.
		/// </summary>
		public static ST_TableStyleType ToST_TableStyleType(this WorksheetTableStyleArea tableStyleArea)
		{
			return (ST_TableStyleType)(byte)tableStyleArea;
		}

		/// <summary>
		/// Write-side counterpart of ToHorizontalTextAlignment; unknown values are written as l.
		/// </summary>
		public static ST_TextAlignType ToST_TextAlignType(this HorizontalTextAlignment horizontalTextAlignment)
		{
			switch (horizontalTextAlignment)
			{
				case HorizontalTextAlignment.Center:
					return ST_TextAlignType.ctr;

				case HorizontalTextAlignment.Distributed:
					return ST_TextAlignType.thaiDist;

				case HorizontalTextAlignment.Justified:
					return ST_TextAlignType.just;

				case HorizontalTextAlignment.JustifiedLow:
					return ST_TextAlignType.justLow;

				case HorizontalTextAlignment.Left:
					return ST_TextAlignType.l;

				case HorizontalTextAlignment.Right:
					return ST_TextAlignType.r;

				case HorizontalTextAlignment.ThaiDistributed:
					return ST_TextAlignType.dist;

				default:
					System.Diagnostics.Debug.Fail(horizontalTextAlignment + " was not recognized.");
					return ST_TextAlignType.l;
			}
		}

		/// <summary>
		/// Only three anchors are written. On the read side, ToVerticalTextAlignment also accepts
		/// just and dist but turns them into Bottom.
		/// </summary>
		public static ST_TextAnchoringType ToST_TextAnchoringType(this VerticalTextAlignment verticalTextAlignment)
		{
			switch (verticalTextAlignment)
			{
				case VerticalTextAlignment.Bottom:
					return ST_TextAnchoringType.b;

				case VerticalTextAlignment.Center:
					return ST_TextAnchoringType.ctr;

				case VerticalTextAlignment.Top:
					return ST_TextAnchoringType.t;

				default:
					System.Diagnostics.Debug.Fail(verticalTextAlignment + " was not recognized.");
					return ST_TextAnchoringType.b;
			}
		}

		/// <summary>
		/// Accounting styles are written as the plain sng and dbl, so reading them back through
		/// ToFontUnderlineStyle gives Single or Double, not the accounting style. Values outside
		/// the switch fall through to none without Debug.Fail.
		/// </summary>
		public static ST_TextUnderlineType ToST_TextUnderlineType(this FontUnderlineStyle fontUnderlineStyle)
		{
			switch (fontUnderlineStyle)
			{
				case FontUnderlineStyle.Default:
				case FontUnderlineStyle.None:
					return ST_TextUnderlineType.none;
				case FontUnderlineStyle.Single:
				case FontUnderlineStyle.SingleAccounting:
					return ST_TextUnderlineType.sng;

				case FontUnderlineStyle.Double:
				case FontUnderlineStyle.DoubleAccounting:
					return ST_TextUnderlineType.dbl;
			}

			return ST_TextUnderlineType.none;
		}
		/// <summary>
		/// Spreadsheet font underline, which keeps the accounting styles. Default and None both
		/// become none, and values not listed also return none, without Debug.Fail.
		/// </summary>
		public static ST_UnderlineValues ToST_UnderlineValues(this FontUnderlineStyle fontUnderlineStyle)
		{
			switch (fontUnderlineStyle)
			{
				case FontUnderlineStyle.Default:
				case FontUnderlineStyle.None:
					return ST_UnderlineValues.none;
				case FontUnderlineStyle.Single:
					return ST_UnderlineValues._single;

				case FontUnderlineStyle.Double:
					return ST_UnderlineValues._double;

				case FontUnderlineStyle.SingleAccounting:
					return ST_UnderlineValues.singleAccounting;

				case FontUnderlineStyle.DoubleAccounting:
					return ST_UnderlineValues.doubleAccounting;
			}

			return ST_UnderlineValues.none;
		}
		/// <summary>
		/// Default maps to null so the caller can leave vertical alignment unset; the nullable
		/// ToVerticalCellAlignment turns null back into Default. Unknown values fall back to
		/// bottom.
		/// </summary>
		public static ST_VerticalAlignment? ToST_VerticalAlignment(this VerticalCellAlignment verticalCellAlignment)
		{
			switch (verticalCellAlignment)
			{
				case VerticalCellAlignment.Default:
					return null;

				case VerticalCellAlignment.Top:
					return ST_VerticalAlignment.top;

				case VerticalCellAlignment.Center:
					return ST_VerticalAlignment.center;

				case VerticalCellAlignment.Bottom:
					return ST_VerticalAlignment.bottom;

				case VerticalCellAlignment.Justify:
					return ST_VerticalAlignment.justify;

				case VerticalCellAlignment.Distributed:
					return ST_VerticalAlignment.distributed;

				default:
					System.Diagnostics.Debug.Fail(verticalCellAlignment + " was not recognized.");
					return ST_VerticalAlignment.bottom;
			}
		}
		/// <summary>
		/// Default and None are both written as baseline, so Default is read back as None.
		/// </summary>
		public static ST_VerticalAlignRun ToST_VerticalAlignRun(this FontSuperscriptSubscriptStyle fontSuperscriptSubscriptStyle)
		{
			switch (fontSuperscriptSubscriptStyle)
			{
				case FontSuperscriptSubscriptStyle.Default:
				case FontSuperscriptSubscriptStyle.None:
					return ST_VerticalAlignRun.baseline;

				case FontSuperscriptSubscriptStyle.Superscript:
					return ST_VerticalAlignRun.superscript;

				case FontSuperscriptSubscriptStyle.Subscript:
					return ST_VerticalAlignRun.subscript;

				default:
					System.Diagnostics.Debug.Fail(fontSuperscriptSubscriptStyle + " was not recognized.");
					return ST_VerticalAlignRun.baseline;
			}
		}

		/// <summary>
		/// Reverse of ToST_SystemColorVal. Unknown tokens return ColorsInternal.Empty after
		/// Debug.Fail, and VisitCT_SysColor passes that result straight into a WorkbookColorInfo.
		/// </summary>
		public static Color ToColor(this ST_SystemColorVal value)
		{
			switch (value)
			{
				case ST_SystemColorVal.activeBorder:
					return SystemColorsInternal.ActiveBorderColor;

				case ST_SystemColorVal.activeCaption:
					return SystemColorsInternal.ActiveCaptionColor;

				case ST_SystemColorVal.captionText:
					return SystemColorsInternal.ActiveCaptionTextColor;

				case ST_SystemColorVal.appWorkspace:
					return SystemColorsInternal.AppWorkspaceColor;

				case ST_SystemColorVal.btnFace:
					return SystemColorsInternal.ButtonFaceColor;

				case ST_SystemColorVal._3dDkShadow:
					return SystemColorsInternal.ControlDarkColor;

				case ST_SystemColorVal._3dLight:
					return SystemColorsInternal.ControlLightColor;

				case ST_SystemColorVal.btnHighlight: 
					return SystemColorsInternal.ButtonHighlightColor;

				case ST_SystemColorVal.btnText:
					return SystemColorsInternal.ControlTextColor;

				case ST_SystemColorVal.background:
					return SystemColorsInternal.DesktopColor;

				case ST_SystemColorVal.gradientActiveCaption:
					return SystemColorsInternal.GradientActiveCaptionColor;

				case ST_SystemColorVal.gradientInactiveCaption:
					return SystemColorsInternal.GradientInactiveCaptionColor;

				case ST_SystemColorVal.grayText:
					return SystemColorsInternal.GrayTextColor;

				case ST_SystemColorVal.highlight:
					return SystemColorsInternal.HighlightColor;

				case ST_SystemColorVal.highlightText:
					return SystemColorsInternal.HighlightTextColor;

				case ST_SystemColorVal.hotLight:
					return SystemColorsInternal.HotTrackColor;

				case ST_SystemColorVal.inactiveBorder:
					return SystemColorsInternal.InactiveBorderColor;

				case ST_SystemColorVal.inactiveCaptionText:
					return SystemColorsInternal.InactiveCaptionTextColor;

				case ST_SystemColorVal.infoBk:
					return SystemColorsInternal.InfoColor;

				case ST_SystemColorVal.menu:
					return SystemColorsInternal.MenuColor;

				case ST_SystemColorVal.menuBar:
					return SystemColorsInternal.MenuBarColor;

				case ST_SystemColorVal.menuHighlight:
					return SystemColorsInternal.MenuHighlightColor;

				case ST_SystemColorVal.menuText:
					return SystemColorsInternal.MenuTextColor;

				case ST_SystemColorVal.scrollBar:
					return SystemColorsInternal.ScrollBarColor;

				case ST_SystemColorVal.window:
					return SystemColorsInternal.WindowColor;

				case ST_SystemColorVal.windowFrame:
					return SystemColorsInternal.WindowFrameColor;

				case ST_SystemColorVal.windowText:
					return SystemColorsInternal.WindowTextColor;

				default:
					System.Diagnostics.Debug.Fail(value + " was not recognized.");
					return ColorsInternal.Empty;
			}
		}
		/// <summary>
		/// Null means no vertical alignment was given and maps to Default.
		/// </summary>
		public static VerticalCellAlignment ToVerticalCellAlignment(this ST_VerticalAlignment? verticalAlignment)
		{
			if (null == verticalAlignment)
				return VerticalCellAlignment.Default;

			return ToVerticalCellAlignment(verticalAlignment.Value);
		}
		/// <summary>
		/// Unknown values fall back to Bottom, matching the bottom fallback on the write side.
		/// </summary>
		public static VerticalCellAlignment ToVerticalCellAlignment(this ST_VerticalAlignment verticalAlignment)
		{
			switch (verticalAlignment)
			{
				case ST_VerticalAlignment.top:
					return VerticalCellAlignment.Top;

				case ST_VerticalAlignment.center:
					return VerticalCellAlignment.Center;

				case ST_VerticalAlignment.bottom:
					return VerticalCellAlignment.Bottom;

				case ST_VerticalAlignment.justify:
					return VerticalCellAlignment.Justify;

				case ST_VerticalAlignment.distributed:
					return VerticalCellAlignment.Distributed;

				default:
					System.Diagnostics.Debug.Fail(verticalAlignment + " was not recognized.");
					return VerticalCellAlignment.Bottom;
			}
		}

		/// <summary>
		/// just and dist have no counterpart in VerticalTextAlignment here, so they become Bottom,
		/// the same as the fallback.
		/// </summary>
		public static VerticalTextAlignment ToVerticalTextAlignment(this ST_TextAnchoringType textAnchoringType)
		{
			switch (textAnchoringType)
			{
				case ST_TextAnchoringType.t:
					return VerticalTextAlignment.Top;

				case ST_TextAnchoringType.ctr:
					return VerticalTextAlignment.Center;

				case ST_TextAnchoringType.b:
					return VerticalTextAlignment.Bottom;

				case ST_TextAnchoringType.just:
					return VerticalTextAlignment.Bottom;

				case ST_TextAnchoringType.dist:
					return VerticalTextAlignment.Bottom;

				default:
					System.Diagnostics.Debug.Fail(textAnchoringType + " was not recognized.");
					return VerticalTextAlignment.Bottom;
			}
		}

		/// <summary>
		/// Double dispatch: the color choice's Accept calls whichever VisitCT_* method of
		/// WorkbookColorInfoCreator matches its concrete type, and passes the workbook through for
		/// later color resolution.
		/// </summary>
		public static WorkbookColorInfo ToWorkbookColorInfo(this EG_ColorChoice colorChoice, Workbook workbook)
		{
			return colorChoice.Accept(WorkbookColorInfoCreator.Instance, workbook);
		}
		/// <summary>
		/// The same dispatch for fill properties. Only solid fills produce a color; picture, group
		/// and no-fill properties return null.
		/// </summary>
		public static WorkbookColorInfo ToWorkbookColorInfo(this IEG_FillProperties fillProperties, Workbook workbook)
		{
			return fillProperties.Accept(WorkbookColorInfoCreator.Instance, workbook);
		}

		/// <summary>
		/// Both the bg/tx names and the lt/dk names map to the same Light and Dark theme types, so
		/// either spelling in a file is accepted. Unknown values fall back to Accent1.
		/// </summary>
		public static WorkbookThemeColorType ToWorkbookThemeColorType(this ST_SchemeColorVal schemeColorVal)
		{
			switch (schemeColorVal)
			{
				case ST_SchemeColorVal.bg1:
					return WorkbookThemeColorType.Light1;

				case ST_SchemeColorVal.tx1:
					return WorkbookThemeColorType.Dark1;

				case ST_SchemeColorVal.bg2:
					return WorkbookThemeColorType.Light2;

				case ST_SchemeColorVal.tx2:
					return WorkbookThemeColorType.Dark2;

				case ST_SchemeColorVal.accent1:
					return WorkbookThemeColorType.Accent1;

				case ST_SchemeColorVal.accent2:
					return WorkbookThemeColorType.Accent2;

				case ST_SchemeColorVal.accent3:
					return WorkbookThemeColorType.Accent3;

				case ST_SchemeColorVal.accent4:
					return WorkbookThemeColorType.Accent4;

				case ST_SchemeColorVal.accent5:
					return WorkbookThemeColorType.Accent5;

				case ST_SchemeColorVal.accent6:
					return WorkbookThemeColorType.Accent6;

				case ST_SchemeColorVal.hlink:
					return WorkbookThemeColorType.Hyperlink;

				case ST_SchemeColorVal.folHlink:
					return WorkbookThemeColorType.FollowedHyperlink;

				case ST_SchemeColorVal.dk1: 
					return WorkbookThemeColorType.Dark1;

				case ST_SchemeColorVal.lt1: 
					return WorkbookThemeColorType.Light1;

				case ST_SchemeColorVal.dk2: 
					return WorkbookThemeColorType.Dark2;

				case ST_SchemeColorVal.lt2: 
					return WorkbookThemeColorType.Light2;

				default:
					System.Diagnostics.Debug.Fail(schemeColorVal + " was not recognized.");
					return WorkbookThemeColorType.Accent1;
			}
		}

		/// <summary>
		/// Converts a drawing anchor marker into a cell address plus an offset inside that cell,
		/// given as a percentage of the cell's width and height. For example, a column offset of
		/// 720 twips in a column 1440 twips wide gives 50, and a row offset of 60 twips in a
		/// 240-twip row gives 25. A zero-width column or zero-height row gives 0 instead of
		/// dividing by zero.
		/// </summary>
		public static Tuple<WorksheetCellAddress, System.Drawing.PointF> ToWorksheetCellAndPosition(this CT_Marker marker, Worksheet worksheet)
		{
			// The column is narrowed to short for WorksheetCellAddress; the row is passed as is.
			WorksheetCellAddress cell = new WorksheetCellAddress(marker.Row, (short)marker.Col);
			int columnWidthInTwips = worksheet.GetColumnWidthInTwips(marker.Col, true);
			int rowHeightInTwips = worksheet.GetRowHeightInTwips(marker.Row, true);

			// Both offsets are converted to twips so they share units with the column width and
			// row height.
			double colOff = marker.ColOff.GetTwips();
			double rowOff = marker.RowOff.GetTwips();

			float relativeX =
				columnWidthInTwips != 0
				? (float)((colOff * 100) / columnWidthInTwips)
				: 0;

			float relativeY =
				rowHeightInTwips != 0
				? (float)((rowOff * 100) / rowHeightInTwips)
				: 0;

			System.Drawing.PointF position = new System.Drawing.PointF(relativeX, relativeY);

			return Tuple.Create(cell, position);
		}

		/// <summary>
		/// Read-side counterpart of ToST_SheetViewType; unknown values fall back to Normal.
		/// </summary>
		public static WorksheetView ToWorksheetView(this ST_SheetViewType sheetViewType)
		{
			switch (sheetViewType)
			{
				case ST_SheetViewType.normal:
					return WorksheetView.Normal;

				case ST_SheetViewType.pageBreakPreview:
					return WorksheetView.PageBreakPreview;

				case ST_SheetViewType.pageLayout:
					return WorksheetView.PageLayout;

				default:
					System.Diagnostics.Debug.Fail(sheetViewType + " was not recognized.");
					return WorksheetView.Normal;
			}
		}

		/// <summary>
		/// veryHidden maps to StrongHidden; unknown values fall back to Visible.
		/// </summary>
		public static WorksheetVisibility ToWorksheetVisibility(this ST_SheetState visibility)
		{
			switch (visibility)
			{
				case ST_SheetState.visible:
					return WorksheetVisibility.Visible;

				case ST_SheetState.hidden:
					return WorksheetVisibility.Hidden;

				case ST_SheetState.veryHidden:
					return WorksheetVisibility.StrongHidden;

				default:
					System.Diagnostics.Debug.Fail(visibility + " was not recognized.");
					return WorksheetVisibility.Visible;
			}
		}

		#endregion // Conversions

		#region Color Helpers

		/// <summary>
		/// Builds a System.Drawing color from a preset color name. It expands the abbreviated
		/// prefixes dk, lt and med to dark, light and medium, then calls Color.FromName, so a name
		/// of the form dkX is looked up as darkX. Names without those prefixes are looked up
		/// unchanged. Color.FromName does not throw for an unknown name; it returns a color that is
		/// not a known color.
		/// </summary>
		internal static Color From_ST_PresetColorVal(ST_PresetColorVal value)
		{
			string colorName = value.ToString();

			if (colorName.StartsWith("dk"))
				colorName = "dark" + colorName.Substring(2);
			else if (colorName.StartsWith("lt"))
				colorName = "light" + colorName.Substring(2);
			else if (colorName.StartsWith("med"))
				colorName = "medium" + colorName.Substring(3);

			return Color.FromName(colorName);
		}

		/// <summary>
		/// Applies one DrawingML color transform to a Color and returns the new Color.
		/// ApplyColorTransforms calls it once for each transform, in list order, and feeds each
		/// result into the next. It is a stateless singleton, hence the private constructor. The
		/// RGB transforms work on a 0 to 255 scale and the HSL transforms on the 0 to 240 scale
		/// that the HSL UpdateChannel clamps to; value.Value is treated as a percentage throughout.
		/// </summary>
		private class ColorTransformsApplicator : IEG_ColorTransformVisitor<Color, Color>
		{
			public static readonly ColorTransformsApplicator Instance = new ColorTransformsApplicator();

			private ColorTransformsApplicator()
			{
			}

			#region IEG_ColorTransformVisitor<Color,Color> Members
			/// <summary>
			/// Sets alpha outright: a value of 50 gives 127.5, which is then rounded and clamped to
			/// 0..255.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Alpha(ColorTransform_Alpha value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.A, () => (double)value.Value / 100 * 255);
			}
			/// <summary>
			/// Scales the current alpha: a value of 50 with alpha 200 gives 100.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.A, () => Convert.ToInt32(((double)value.Value / 100) * color.A));
			}
			/// <summary>
			/// Adds to the current alpha. With a value of 50, Convert.ToInt32(127.5) rounds half to
			/// even and gives 128, so alpha 200 becomes 328, which UpdateChannel clamps to 255.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.A, () => color.A + Convert.ToInt32(((double)value.Value / 100) * 255));
			}
			/// <summary>
			/// Red, green and blue use the same three forms as alpha: absolute, scaled and offset,
			/// each on its own channel.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Blue(ColorTransform_Blue value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.B, () => (double)value.Value / 100 * 255);
			}
			/// <summary>
			/// Scales blue by the percentage; a value of 200 doubles it, up to the 255 clamp.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_BlueMod(ColorTransform_BlueMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.B, () => Convert.ToInt32(((double)value.Value / 100) * color.B));
			}
			/// <summary>
			/// Adds a percentage of 255 to blue, then clamps.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_BlueOff(ColorTransform_BlueOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.B, () => color.B + Convert.ToInt32(((double)value.Value / 100) * 255));
			}
			/// <summary>
			/// Replaces each RGB channel with 255 minus itself and keeps alpha; for example (10,
			/// 200, 255) becomes (245, 55, 0).
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Comp(ColorTransform_Comp value, Color color)
			{
				return Color.FromArgb(
				color.A,
				(byte)(255 - color.R),
				(byte)(255 - color.G),
				(byte)(255 - color.B));
			}
			/// <summary>
			/// Weighted grayscale using 0.3, 0.59 and 0.11, truncated to int; pure red (255, 0, 0)
			/// gives 76. The result always has alpha 255, whatever the input alpha.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Gray(ColorTransform_Gray value, Color color)
			{
				int gray = (int)((color.R * .3) + (color.G * .59) + (color.B * .11));
				return Color.FromArgb(255, (byte)gray, (byte)gray, (byte)gray);
			}
			/// <summary>
			/// Sets green outright as a percentage of 255.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Green(ColorTransform_Green value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.G, () => (double)value.Value / 100 * 255);
			}
			/// <summary>
			/// Scales the current green by the percentage.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_GreenMod(ColorTransform_GreenMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.G, () => Convert.ToInt32(((double)value.Value / 100) * color.G));
			}
			/// <summary>
			/// Adds a percentage of 255 to green, then clamps.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_GreenOff(ColorTransform_GreenOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.G, () => color.G + Convert.ToInt32(((double)value.Value / 100) * 255));
			}
			/// <summary>
			/// Sets hue outright, converting degrees to the 0..240 hue scale, so 180 degrees
			/// becomes 120. The lambda ignores the current hue h.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Hue(ColorTransform_Hue value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.H, h => 240.0 * (value.Value.ToDegrees() / 360));
			}
			/// <summary>
			/// Scales the current hue; a value of 50 halves it.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_HueMod(ColorTransform_HueMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.H, h => h * ((double)value.Value / 100));
			}
			/// <summary>
			/// Adds a degree offset converted to the 240 scale. UpdateChannel clamps to 0..240, so
			/// a hue pushed past 240 stays at 240 instead of wrapping around.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_HueOff(ColorTransform_HueOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.H, h => (h + (240 * (value.Value.ToDegrees() / 360))));
			}
			/// <summary>
			/// Does the same work as VisitColorTransform_Comp: each RGB channel becomes 255 minus
			/// itself, and alpha is unchanged.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Inv(ColorTransform_Inv value, Color color)
			{
				return Color.FromArgb(
				color.A,
				(byte)(255 - color.R),
				(byte)(255 - color.G),
				(byte)(255 - color.B));
			}
			/// <summary>
			/// Sets luminance to a percentage of 240: a value of 50 gives 120.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Lum(ColorTransform_Lum value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.L, l => 240.0 * ((double)value.Value / 100));
			}
			/// <summary>
			/// Scales luminance: a value of 75 with luminance 160 gives 120.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumMod(ColorTransform_LumMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.L, l => l * ((double)value.Value / 100));
			}
			/// <summary>
			/// Adds a percentage of 240 to luminance: a value of 25 adds 60, and the sum is clamped
			/// at 240.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumOff(ColorTransform_LumOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.L, l => (l + (240 * ((double)value.Value / 100))));
			}
			/// <summary>
			/// Sets red outright as a percentage of 255.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Red(ColorTransform_Red value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.R, () => (double)value.Value / 100 * 255);
			}
			/// <summary>
			/// Scales the current red by the percentage.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_RedMod(ColorTransform_RedMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.R, () => Convert.ToInt32(((double)value.Value / 100) * color.R));
			}
			/// <summary>
			/// Adds a percentage of 255 to red, then clamps.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_RedOff(ColorTransform_RedOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelRGB.R, () => color.R + Convert.ToInt32(((double)value.Value / 100) * 255));
			}
			/// <summary>
			/// Sets saturation to a percentage of 240, ignoring the current saturation.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Sat(ColorTransform_Sat value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.S, s => 240.0 * ((double)value.Value / 100));
			}
			/// <summary>
			/// Scales the current saturation by the percentage.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatMod(ColorTransform_SatMod value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.S, s => s * ((double)value.Value / 100));
			}
			/// <summary>
			/// Adds a percentage of 240 to saturation, clamped to 0..240.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatOff(ColorTransform_SatOff value, Color color)
			{
				return UpdateChannel(color, ColorChannelHSL.S, s => (s + (240 * ((double)value.Value / 100))));
			}
			/// <summary>
			/// Any exception from Utilities.ApplyShade is swallowed and the incoming color is
			/// returned unchanged, so one failing transform does not stop the rest of the chain.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Shade(ColorTransform_Shade value, Color color)
			{
				try
				{
					color = Utilities.ApplyShade(color, (double)value.Value / 100);
				}
				catch (Exception)
				{
				}
				return color;
			}
			/// <summary>
			/// Passes one minus the fraction to ApplyTint, so a value of 75 becomes 0.25. As with
			/// shade, a failure leaves the color unchanged.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Tint(ColorTransform_Tint value, Color color)
			{
				try
				{
					color = Utilities.ApplyTint(color, (1 - ((double)value.Value / 100)));
				}
				catch (Exception)
				{
				}
				return color;
			}
			#endregion // IEG_ColorTransformVisitor<Color,Color> Members


			#region Private Methods
			/// <summary>
			/// Gets a new channel value from the delegate, rounds it, clamps it to 0..255 and
			/// rebuilds the color with only that channel replaced. Any exception returns the
			/// original color. The default label shares the alpha case, so an unexpected channel
			/// value changes alpha.
			/// </summary>
			private static Color UpdateChannel(Color color, ColorChannelRGB channel, Func<double> getNewValue)
			{
				try
				{
					// Clamping happens before the byte cast, so the cast never sees a value
					// outside 0..255; for example, 300 becomes 255 and -20 becomes 0.
					byte newValue = (byte)Math.Max(0, Math.Min(MathUtilities.MidpointRoundingAwayFromZero(getNewValue.Invoke()), 255));
					switch (channel)
					{
						default:
						case ColorChannelRGB.A:
							return Color.FromArgb(newValue, color.R, color.G, color.B);
						case ColorChannelRGB.R:
							return Color.FromArgb(color.A, newValue, color.G, color.B);
						case ColorChannelRGB.G:
							return Color.FromArgb(color.A, color.R, newValue, color.B);
						case ColorChannelRGB.B:
							return Color.FromArgb(color.A, color.R, color.G, newValue);
					}
				}
				catch (Exception)
				{
					return color;
				}
			}
			/// <summary>
			/// HSL counterpart of the RGB overload. It converts the color to hue, luminance and
			/// saturation with Utilities.ConvertRGBToHLS and passes the chosen component's current
			/// value to the delegate. It rounds and clamps the result to 0..240, then converts back
			/// with only that component replaced. Any exception returns the original color, and the
			/// default label is treated as hue.
			/// </summary>
			private static Color UpdateChannel(Color color, ColorChannelHSL channel, Func<int, double> getNewValueFromOriginal)
			{
				try
				{
					int hue, lum, sat;
					Utilities.ConvertRGBToHLS(color, out hue, out lum, out sat);

					int oldValue;
					switch (channel)
					{
						default:
						case ColorChannelHSL.H:
							oldValue = hue;
							break;
						case ColorChannelHSL.L:
							oldValue = lum;
							break;
						case ColorChannelHSL.S:
							oldValue = sat;
							break;
					}

					// For example, a luminance of 200 with a LumOff delegate adding 60 gives 260,
					// which is clamped to 240.
					int newValue = (int)Math.Max(0, Math.Min(MathUtilities.MidpointRoundingAwayFromZero(getNewValueFromOriginal.Invoke(oldValue)), 240));

					switch (channel)
					{
						default:
						case ColorChannelHSL.H:
							return Utilities.ConvertHLSToRGB(newValue, lum, sat);
						case ColorChannelHSL.L:
							return Utilities.ConvertHLSToRGB(hue, newValue, sat);
						case ColorChannelHSL.S:
							return Utilities.ConvertHLSToRGB(hue, lum, newValue);
					}
				}
				catch (Exception)
				{
					return color;
				}
			}
			#endregion // Private Methods


			#region Nested Type: ColorChannelHSL

			/// <summary>
			/// Selects which HSL component UpdateChannel replaces.
			/// </summary>
			public enum ColorChannelHSL
			{
				H,
				S,
				L
			}

			#endregion // Nested Type: ColorChannelHSL


			#region Nested Type: ColorChannelRGB

			/// <summary>
			/// Selects which ARGB channel UpdateChannel replaces.
			/// </summary>
			public enum ColorChannelRGB
			{
				A,
				R,
				G,
				B
			}

			#endregion // Nested Type: ColorChannelRGB

		}
		/// <summary>
		/// Turns DrawingML color choices and fill properties into WorkbookColorInfo values. It is a
		/// stateless singleton. The workbook travels as the visitor argument and is only needed
		/// when transforms must be applied to a resolved color.
		/// </summary>
		private class WorkbookColorInfoCreator : IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>
			, IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>
		{
			public static readonly WorkbookColorInfoCreator Instance = new WorkbookColorInfoCreator();

			private WorkbookColorInfoCreator()
			{
			}

			#region IEG_ColorChoiceVisitor<Workbook,WorkbookColorInfo> Members

			/// <summary>
			/// Keeps the scheme color as a theme color type, so ApplyColorTransforms can keep
			/// luminance transforms in theme form instead of resolving them.
			/// </summary>
			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SchemeColor(CT_SchemeColor value, Workbook workbook)
			{
				WorkbookColorInfo colorInfo = new WorkbookColorInfo(value.Value.ToWorkbookThemeColorType());
				ApplyColorTransforms(value, workbook, ref colorInfo);
				return colorInfo;
			}

			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SRgbColor(
				CT_SRgbColor value
				, Workbook workbook
				)
			{
				// The schema RGB value becomes a Color through an explicit cast defined on its
				// type; any transforms are then applied to that plain color.
				WorkbookColorInfo colorInfo = new WorkbookColorInfo((Color)value.Value);
				ApplyColorTransforms(value, workbook, ref colorInfo);
				return colorInfo;
			}

			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SysColor(
				CT_SysColor value
				, Workbook workbook
				)
			{
				// Specifying 'window' system color with no tranforms indicates Automatic
				if (value.Value == ST_SystemColorVal.window && value.ColorTransforms.Count == 0)
					return WorkbookColorInfo.Automatic;

				// For any other input, we need to convert it to resolved color and analyze/cache transformations
				WorkbookColorInfo colorInfo = new WorkbookColorInfo(value.Value.ToColor());
				ApplyColorTransforms(value, workbook, ref colorInfo);
				return colorInfo;
			}

			/// <summary>
			/// Preset colors are resolved by name through From_ST_PresetColorVal before any
			/// transforms are applied.
			/// </summary>
			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_PresetColor(CT_PresetColor_Core value, Workbook workbook)
			{
				Color resolvedColor = XlsxUtilities.From_ST_PresetColorVal(value.Value);
				WorkbookColorInfo colorInfo = new WorkbookColorInfo(resolvedColor);
				ApplyColorTransforms(value, workbook, ref colorInfo);
				return colorInfo;
			}

			#endregion  // IEG_ColorChoiceVisitor<Workbook,WorkbookColorInfo> Members

			#region IEG_FillPropertiesVisitor<Workbook,WorkbookColorInfo> Members

			/// <summary>
			/// Picture, group and no-fill properties carry no single color, so these visits return
			/// null, and callers must handle null.
			/// </summary>
			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, Workbook workbook)
			{
				return null;
			}

			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, Workbook workbook)
			{
				return null;
			}

			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
			{
				return null;
			}

			/// <summary>
			/// A solid fill hands off to its color choice, which enters the color-choice visits
			/// through ToWorkbookColorInfo.
			/// </summary>
			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
			{
				return value.Value.ToWorkbookColorInfo(workbook);
			}

			#endregion // IEG_FillPropertiesVisitor<Workbook,WorkbookColorInfo> Members


			#region Private Methods
			/// <summary>
			/// Applies a color choice's transforms to color. With no transforms the color is left
			/// as is. A theme color with no tint stays in theme form when the transforms are either
			/// a single LumMod or exactly one LumMod and one LumOff in either order; these are
			/// stored as a WorkbookColorTransform of fractions. In every other case the color is
			/// resolved using the workbook, each transform is applied in list order, and the result
			/// replaces color as a plain color.
			/// </summary>
			private static void ApplyColorTransforms(EG_ColorChoice colorChoice, Workbook workbook, ref WorkbookColorInfo color)
			{
				if (colorChoice.ColorTransforms.Count == 0)
					return;

				// Handle common scenarios where transform is just one of a couple check to Luminance
				if (color.ThemeColorType != null && color.Tint == null)
				{
					if (colorChoice.ColorTransforms.Count == 1)
					{
						// For example, a LumMod value of 75 is stored as luminanceModulation 0.75.
						if (colorChoice.ColorTransforms[0] is ColorTransform_LumMod _lumMod)
						{
							color = color.WithTransform(new WorkbookColorTransform(
								luminanceModulation: (double)_lumMod.Value / 100.0
							));
							return;
						}
					}
					if (colorChoice.ColorTransforms.Count == 2)
					{
						var _lumMod = colorChoice.ColorTransforms[0] as ColorTransform_LumMod;
						var _lumOff = colorChoice.ColorTransforms[1] as ColorTransform_LumOff;
						// The swap runs only when neither cast matched in the first order, which
						// covers LumOff followed by LumMod. A pair with only one of the two in its
						// expected position falls through to full resolution.
						if (_lumMod == null && _lumOff == null)
						{
							_lumMod = colorChoice.ColorTransforms[1] as ColorTransform_LumMod;
							_lumOff = colorChoice.ColorTransforms[0] as ColorTransform_LumOff;
						}
						if (_lumMod != null && _lumOff != null)
						{
							// For example, LumMod 75 with LumOff 25 is stored as 0.75 and 0.25.
							color = color.WithTransform(new WorkbookColorTransform(
								luminanceModulation: (double)_lumMod.Value / 100.0
								, luminanceOffset: (double)_lumOff.Value / 100.0
							));
							return;
						}
					}
				}



				// Carry out transformations and analyze/cache results back to conventional color
				Color resolvedColor = color.GetResolvedColor(workbook);
				foreach (IEG_ColorTransform transform in colorChoice.ColorTransforms)
				{
					// Order matters because each transform sees the previous result and clamping
					// happens at every step. With luminance 200, LumMod 50 then LumOff 25 gives
					// 100 + 60 = 160, but LumOff first gives 260, which is clamped to 240 and then
					// halved to 120.
					resolvedColor = transform.Accept(ColorTransformsApplicator.Instance, resolvedColor);
				}
				// The result is stored as a plain color, so the theme type and any tint are not
				// kept.
				color = new WorkbookColorInfo(resolvedColor);

			}
			#endregion // Private Methods
		}

		#endregion  // Color Helpers
	}
}
