/*
 * Caches one boxed object for each commonly used enum and integer value, so storing these value
 * types as object can reuse the same box instead of allocating a new one each time. Every Get
 * overload switches on the incoming value and returns the matching static readonly field. Any
 * value it does not recognise falls through to returning the value itself, which boxes a fresh
 * object on that call. Callers therefore get the same reference for repeated known values and a
 * new reference for anything else. WorksheetCellFormatOptions is handled through a dictionary
 * built once during type initialization rather than through named fields.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel
{
	internal static class KnownBoxes
	{
		/// <summary>
		/// No Get overload for double appears in this class, so these two boxes are reached only by
		/// reading the fields directly.
		/// </summary>
		public static readonly object Double_One = 1.0;
		
		public static readonly object Double_Zero = 0.0;
		
		/// <summary>
		/// Every named CellBorderLineStyle member has one shared box here, and
		/// Get(CellBorderLineStyle) returns these same instances.
		/// </summary>
		public static readonly object CellBorderLineStyle_Default = CellBorderLineStyle.Default;
		
		public static readonly object CellBorderLineStyle_None = CellBorderLineStyle.None;
		
		public static readonly object CellBorderLineStyle_DashDot = CellBorderLineStyle.DashDot;
		
		public static readonly object CellBorderLineStyle_DashDotDot = CellBorderLineStyle.DashDotDot;
		
		public static readonly object CellBorderLineStyle_Dashed = CellBorderLineStyle.Dashed;
		
		public static readonly object CellBorderLineStyle_Dotted = CellBorderLineStyle.Dotted;
		
		public static readonly object CellBorderLineStyle_Double = CellBorderLineStyle.Double;
		
		public static readonly object CellBorderLineStyle_Hair = CellBorderLineStyle.Hair;
		
		public static readonly object CellBorderLineStyle_Medium = CellBorderLineStyle.Medium;
		
		public static readonly object CellBorderLineStyle_MediumDashDot = CellBorderLineStyle.MediumDashDot;
		
		public static readonly object CellBorderLineStyle_MediumDashDotDot = CellBorderLineStyle.MediumDashDotDot;
		
		public static readonly object CellBorderLineStyle_MediumDashed = CellBorderLineStyle.MediumDashed;
		
		public static readonly object CellBorderLineStyle_SlantedDashDot = CellBorderLineStyle.SlantedDashDot;
		
		public static readonly object CellBorderLineStyle_Thick = CellBorderLineStyle.Thick;
		
		public static readonly object CellBorderLineStyle_Thin = CellBorderLineStyle.Thin;
		
		/// <summary>
		/// Boxes handed out by Get(DiagonalBorders); all five named members are covered by that
		/// switch.
		/// </summary>
		public static readonly object DiagonalBorders_Default = DiagonalBorders.Default;
		
		public static readonly object DiagonalBorders_All = DiagonalBorders.All;
		
		public static readonly object DiagonalBorders_DiagonalDown = DiagonalBorders.DiagonalDown;
		
		public static readonly object DiagonalBorders_DiagonalUp = DiagonalBorders.DiagonalUp;
		
		public static readonly object DiagonalBorders_None = DiagonalBorders.None;
		
		/// <summary>
		/// Get(ExcelDefaultableBoolean) has a case for each of these three boxes, so any value
		/// outside them is boxed fresh.
		/// </summary>
		public static readonly object ExcelDefaultableBoolean_Default = ExcelDefaultableBoolean.Default;
		
		public static readonly object ExcelDefaultableBoolean_False = ExcelDefaultableBoolean.False;
		
		public static readonly object ExcelDefaultableBoolean_True = ExcelDefaultableBoolean.True;
		
		public static readonly object FontSuperscriptSubscriptStyle_Default = FontSuperscriptSubscriptStyle.Default;
		
		public static readonly object FontSuperscriptSubscriptStyle_None = FontSuperscriptSubscriptStyle.None;
		
		public static readonly object FontSuperscriptSubscriptStyle_Subscript = FontSuperscriptSubscriptStyle.Subscript;
		
		public static readonly object FontSuperscriptSubscriptStyle_Superscript = FontSuperscriptSubscriptStyle.Superscript;
		
		public static readonly object FontUnderlineStyle_Default = FontUnderlineStyle.Default;
		
		public static readonly object FontUnderlineStyle_None = FontUnderlineStyle.None;
		
		public static readonly object FontUnderlineStyle_Double = FontUnderlineStyle.Double;
		
		public static readonly object FontUnderlineStyle_DoubleAccounting = FontUnderlineStyle.DoubleAccounting;
		
		public static readonly object FontUnderlineStyle_Single = FontUnderlineStyle.Single;
		
		public static readonly object FontUnderlineStyle_SingleAccounting = FontUnderlineStyle.SingleAccounting;
		
		public static readonly object HorizontalCellAlignment_Default = HorizontalCellAlignment.Default;
		
		public static readonly object HorizontalCellAlignment_General = HorizontalCellAlignment.General;
		
		public static readonly object HorizontalCellAlignment_Center = HorizontalCellAlignment.Center;
		
		public static readonly object HorizontalCellAlignment_CenterAcrossSelection = HorizontalCellAlignment.CenterAcrossSelection;
		
		public static readonly object HorizontalCellAlignment_Distributed = HorizontalCellAlignment.Distributed;
		
		public static readonly object HorizontalCellAlignment_Fill = HorizontalCellAlignment.Fill;
		
		public static readonly object HorizontalCellAlignment_Justify = HorizontalCellAlignment.Justify;
		
		public static readonly object HorizontalCellAlignment_Left = HorizontalCellAlignment.Left;
		
		public static readonly object HorizontalCellAlignment_Right = HorizontalCellAlignment.Right;
		
		/// <summary>
		/// Only -1 and 0 are cached for int; Get(int) returns these two and boxes every other
		/// integer on demand.
		/// </summary>
		public static readonly object Int32_NegativeOne = -1;
		
		public static readonly object Int32_Zero = 0;
		
		/// <summary>
		/// These boxes use the ST_CellType enum from the OfficeOpenXml Excel namespace, matching
		/// the Get overload that takes that type.
		/// </summary>
		public static readonly object ST_CellType_b = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.b;
		
		public static readonly object ST_CellType_d = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.d;
		
		public static readonly object ST_CellType_n = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.n;
		
		public static readonly object ST_CellType_e = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.e;
		
		public static readonly object ST_CellType_s = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.s;
		
		public static readonly object ST_CellType_str = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.str;
		
		public static readonly object ST_CellType_inlineStr = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.inlineStr;
		
		public static readonly object VerticalCellAlignment_Default = VerticalCellAlignment.Default;
		
		public static readonly object VerticalCellAlignment_Bottom = VerticalCellAlignment.Bottom;
		
		public static readonly object VerticalCellAlignment_Center = VerticalCellAlignment.Center;
		
		public static readonly object VerticalCellAlignment_Distributed = VerticalCellAlignment.Distributed;
		
		public static readonly object VerticalCellAlignment_Justify = VerticalCellAlignment.Justify;
		
		public static readonly object VerticalCellAlignment_Top = VerticalCellAlignment.Top;
		
		/// <summary>
		/// Maps each named border style to its cached box; for example,
		/// Get(CellBorderLineStyle.Thin) returns CellBorderLineStyle_Thin every time, so two calls
		/// give reference-equal objects.
		/// </summary>
		public static object Get(CellBorderLineStyle value)
		{
			switch (value)
			{
				case CellBorderLineStyle.Default :
				{
					return CellBorderLineStyle_Default;
				}
				
				case CellBorderLineStyle.None :
				{
					return CellBorderLineStyle_None;
				}
				
				case CellBorderLineStyle.Thin :
				{
					return CellBorderLineStyle_Thin;
				}
				
				case CellBorderLineStyle.Medium :
				{
					return CellBorderLineStyle_Medium;
				}
				
				case CellBorderLineStyle.Dashed :
				{
					return CellBorderLineStyle_Dashed;
				}
				
				case CellBorderLineStyle.Dotted :
				{
					return CellBorderLineStyle_Dotted;
				}
				
				case CellBorderLineStyle.Thick :
				{
					return CellBorderLineStyle_Thick;
				}
				
				case CellBorderLineStyle.Double :
				{
					return CellBorderLineStyle_Double;
				}
				
				case CellBorderLineStyle.Hair :
				{
					return CellBorderLineStyle_Hair;
				}
				
				case CellBorderLineStyle.MediumDashed :
				{
					return CellBorderLineStyle_MediumDashed;
				}
				
				case CellBorderLineStyle.DashDot :
				{
					return CellBorderLineStyle_DashDot;
				}
				
				case CellBorderLineStyle.MediumDashDot :
				{
					return CellBorderLineStyle_MediumDashDot;
				}
				
				case CellBorderLineStyle.DashDotDot :
				{
					return CellBorderLineStyle_DashDotDot;
				}
				
				case CellBorderLineStyle.MediumDashDotDot :
				{
					return CellBorderLineStyle_MediumDashDotDot;
				}
				
				case CellBorderLineStyle.SlantedDashDot :
				{
					return CellBorderLineStyle_SlantedDashDot;
				}
	
			}
			
			// Reached only for a value matching no case, such as an integer cast to the enum;
			// converting it to object here allocates a new box.
			return value;
		}
		
		/// <summary>
		/// Same switch-and-return pattern as the border style overload, covering Default, None,
		/// DiagonalDown, DiagonalUp and All.
		/// </summary>
		public static object Get(DiagonalBorders value)
		{
			switch (value)
			{
				case DiagonalBorders.Default :
				{
					return DiagonalBorders_Default;
				}
				
				case DiagonalBorders.None :
				{
					return DiagonalBorders_None;
				}
				
				case DiagonalBorders.DiagonalDown :
				{
					return DiagonalBorders_DiagonalDown;
				}
				
				case DiagonalBorders.DiagonalUp :
				{
					return DiagonalBorders_DiagonalUp;
				}
				
				case DiagonalBorders.All :
				{
					return DiagonalBorders_All;
				}
	
			}
			
			return value;
		}
		
		public static object Get(ExcelDefaultableBoolean value)
		{
			switch (value)
			{
				case ExcelDefaultableBoolean.Default :
				{
					return ExcelDefaultableBoolean_Default;
				}
				
				case ExcelDefaultableBoolean.True :
				{
					return ExcelDefaultableBoolean_True;
				}
				
				case ExcelDefaultableBoolean.False :
				{
					return ExcelDefaultableBoolean_False;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Four cases, one per cached superscript/subscript box; the order of the cases does not
		/// matter because each returns immediately.
		/// </summary>
		public static object Get(FontSuperscriptSubscriptStyle value)
		{
			switch (value)
			{
				case FontSuperscriptSubscriptStyle.Default :
				{
					return FontSuperscriptSubscriptStyle_Default;
				}
				
				case FontSuperscriptSubscriptStyle.None :
				{
					return FontSuperscriptSubscriptStyle_None;
				}
				
				case FontSuperscriptSubscriptStyle.Superscript :
				{
					return FontSuperscriptSubscriptStyle_Superscript;
				}
				
				case FontSuperscriptSubscriptStyle.Subscript :
				{
					return FontSuperscriptSubscriptStyle_Subscript;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Covers the six cached underline styles, including the two accounting variants.
		/// </summary>
		public static object Get(FontUnderlineStyle value)
		{
			switch (value)
			{
				case FontUnderlineStyle.Default :
				{
					return FontUnderlineStyle_Default;
				}
				
				case FontUnderlineStyle.None :
				{
					return FontUnderlineStyle_None;
				}
				
				case FontUnderlineStyle.Single :
				{
					return FontUnderlineStyle_Single;
				}
				
				case FontUnderlineStyle.Double :
				{
					return FontUnderlineStyle_Double;
				}
				
				case FontUnderlineStyle.SingleAccounting :
				{
					return FontUnderlineStyle_SingleAccounting;
				}
				
				case FontUnderlineStyle.DoubleAccounting :
				{
					return FontUnderlineStyle_DoubleAccounting;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Nine cases cover the nine cached horizontal alignment boxes, including General and
		/// CenterAcrossSelection.
		/// </summary>
		public static object Get(HorizontalCellAlignment value)
		{
			switch (value)
			{
				case HorizontalCellAlignment.Default :
				{
					return HorizontalCellAlignment_Default;
				}
				
				case HorizontalCellAlignment.General :
				{
					return HorizontalCellAlignment_General;
				}
				
				case HorizontalCellAlignment.Left :
				{
					return HorizontalCellAlignment_Left;
				}
				
				case HorizontalCellAlignment.Center :
				{
					return HorizontalCellAlignment_Center;
				}
				
				case HorizontalCellAlignment.Right :
				{
					return HorizontalCellAlignment_Right;
				}
				
				case HorizontalCellAlignment.Fill :
				{
					return HorizontalCellAlignment_Fill;
				}
				
				case HorizontalCellAlignment.Justify :
				{
					return HorizontalCellAlignment_Justify;
				}
				
				case HorizontalCellAlignment.CenterAcrossSelection :
				{
					return HorizontalCellAlignment_CenterAcrossSelection;
				}
				
				case HorizontalCellAlignment.Distributed :
				{
					return HorizontalCellAlignment_Distributed;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Get(0) and Get(-1) return the shared boxes, while Get(5) reaches the final return and
		/// yields a newly allocated box on every call.
		/// </summary>
		public static object Get(int value)
		{
			switch (value)
			{
				case -1 :
				{
					return Int32_NegativeOne;
				}
				
				case 0 :
				{
					return Int32_Zero;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Seven cases match the seven cached cell type boxes, from b through inlineStr.
		/// </summary>
		public static object Get(Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType value)
		{
			switch (value)
			{
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.b :
				{
					return ST_CellType_b;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.d :
				{
					return ST_CellType_d;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.n :
				{
					return ST_CellType_n;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.e :
				{
					return ST_CellType_e;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.s :
				{
					return ST_CellType_s;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.str :
				{
					return ST_CellType_str;
				}
				
				case Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType.inlineStr :
				{
					return ST_CellType_inlineStr;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Six cases map each cached vertical alignment to its box.
		/// </summary>
		public static object Get(VerticalCellAlignment value)
		{
			switch (value)
			{
				case VerticalCellAlignment.Default :
				{
					return VerticalCellAlignment_Default;
				}
				
				case VerticalCellAlignment.Top :
				{
					return VerticalCellAlignment_Top;
				}
				
				case VerticalCellAlignment.Center :
				{
					return VerticalCellAlignment_Center;
				}
				
				case VerticalCellAlignment.Bottom :
				{
					return VerticalCellAlignment_Bottom;
				}
				
				case VerticalCellAlignment.Justify :
				{
					return VerticalCellAlignment_Justify;
				}
				
				case VerticalCellAlignment.Distributed :
				{
					return VerticalCellAlignment_Distributed;
				}
	
			}
			
			return value;
		}
		
		/// <summary>
		/// Maps integers 0 through 63 to boxed WorksheetCellFormatOptions values; it is filled
		/// during type initialization and read by Get(WorksheetCellFormatOptions).
		/// </summary>
		public static readonly Dictionary<int, object> _formatOptionBoxes = CreateFormatOptionsBoxes();
		
		/// <summary>
		/// Builds a new dictionary holding 64 entries, one for each integer from 0 to 63 inclusive.
		/// </summary>
		private static Dictionary<int, object> CreateFormatOptionsBoxes()
		{
			Dictionary<int, object> boxes = new Dictionary<int, object>();
			
			// Each integer is cast to WorksheetCellFormatOptions before being added, so the stored
			// object is a boxed enum rather than a boxed int; Add would throw on a duplicate key,
			// which cannot happen because every i is distinct.
			for (int i = 0; i <= 63; i++)
			    boxes.Add(i, (WorksheetCellFormatOptions)i);
			return boxes;
		}
		
		/// <summary>
		/// Looks the value up by its integer form; for example, a value whose integer is 5 returns
		/// the same cached object on every call.
		/// </summary>
		public static object Get(WorksheetCellFormatOptions value)
		{
			object result;
			// TryGetValue succeeds only for integers 0 through 63; negative values or values above
			// 63 miss.
			if (_formatOptionBoxes.TryGetValue((int)value, out result))
				return result;
			// A value outside 0 through 63, such as 64, is boxed anew on each call.
			return value;
		}
	}
}
