using System;
using System.Windows.Media;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// Provides all extension methods for the DrawingML chart classes deserialization
	/// </summary>
	internal static class DMLChartExtensions
	{
		/// <summary>
		/// Converts the <see cref="ST_AxPos"/> to the <see cref="AxisPosition"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_AxPos"/> to be converted into <see cref="AxisPosition"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static AxisPosition ToAxisPosition(this ST_AxPos instance)
		{
			switch (instance)
			{
				case ST_AxPos.b:
					return AxisPosition.Bottom;
				case ST_AxPos.l:
					return AxisPosition.Left;
				case ST_AxPos.r:
					return AxisPosition.Right;
				case ST_AxPos.t:
					return AxisPosition.Top;
				// Values with no case of their own, such as a number read from a file that is not
				// in the enum, become Automatic instead of throwing, so reading a chart never
				// fails on an unexpected axis position.
				default:
					return AxisPosition.Automatic;
			}
		}
		/// <summary>
		/// Converts the <see cref="AxisPosition"/> to the <see cref="ST_AxPos"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="AxisPosition"/> to be converted into <see cref="ST_AxPos"/> type of the instance.</param>
		/// <param name="axis">An instance of the <see cref="Axis"/> to be used for default setting in case the corresponding <see cref="ST_AxPos"/> can not represent the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_AxPos? To_ST_AxPos(this AxisPosition instance, Axis axis)
		{
			// A series axis is checked before the requested position is looked at, so any position
			// on a series axis, even an explicit Bottom or Left, gives null and the caller gets no
			// position value to write.
			if(axis.Type == AxisType.SeriesAxis)
			{
				return null;
			}

			switch (instance)
			{
				case AxisPosition.Bottom:
					return ST_AxPos.b;
				case AxisPosition.Left:
					return ST_AxPos.l;
				case AxisPosition.Right:
					return ST_AxPos.r;
				case AxisPosition.Top:
					return ST_AxPos.t;
				// Automatic has no schema counterpart, so it shares the default branch with
				// unknown values; both are resolved from the axis group and type instead of being
				// written as a fixed side.
				case AxisPosition.Automatic:
				default:
					return GetDefaultAxPos(axis);
			}
		}
		/// <summary>
		/// Picks a side from two flags, giving four results: primary category to bottom, secondary
		/// category to top, primary value to left and secondary value to right. For example, a
		/// secondary value axis fails the first three tests and reaches the final return, giving r.
		/// </summary>
		private static ST_AxPos GetDefaultAxPos(Axis axis)
		{
			// Only AxisGroup.Primary counts as primary, and every other group is treated as
			// secondary; in the same way every axis type other than Category, such as a value
			// axis, falls into the value branch.
			bool primaryAxis = axis.AxisGroup == AxisGroup.Primary, 
				secondaryAxis = !primaryAxis;
			bool categoryAxis = axis.Type == AxisType.Category, 
				valueAxis = !categoryAxis;

			// The tests run in order and each returns at once, so the last return needs no test of
			// its own: by then the axis must be secondary and not a category axis.
			if (primaryAxis && categoryAxis)
			{
				return ST_AxPos.b;
			}
			// per spec, for the polar chart the x axis is on top and y axis is on the right
			if (secondaryAxis && categoryAxis)
			{
				return ST_AxPos.t;
			}
			// A primary value axis goes on the left, the usual place for the vertical scale when
			// the category axis is at the bottom.
			if (primaryAxis && valueAxis)
			{
				return ST_AxPos.l;
			}
			// Reached only by a secondary axis that is not a category axis, which gives the right
			// side.
			return ST_AxPos.r;
			
		}
		
		/// <summary>
		/// Converts the <see cref="ST_TextAnchoringType"/> to the <see cref="VerticalTitleAlignment"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TextAnchoringType"/> to be converted into <see cref="VerticalTitleAlignment"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static VerticalTitleAlignment ToVerticalTitleAlignment(this ST_TextAnchoringType instance)
		{
			// Maps the five anchoring values one to one; the remaining schema values and any
			// unknown number fall to the default case.
			switch (instance)
			{
				case ST_TextAnchoringType.t:
					return VerticalTitleAlignment.Top;
				case ST_TextAnchoringType.ctr:
					return VerticalTitleAlignment.Center;
				case ST_TextAnchoringType.b:
					return VerticalTitleAlignment.Bottom;
				case ST_TextAnchoringType.just:
					return VerticalTitleAlignment.Justify;
				case ST_TextAnchoringType.dist:
					return VerticalTitleAlignment.Distributed;
				// Unknown anchoring values become Center, the same result as ctr, so a title with
				// an odd anchor is still placed.
				default:
					return VerticalTitleAlignment.Center;
			}
		}
		/// <summary>
		/// Converts the <see cref="VerticalTitleAlignment"/> to the <see cref="ST_TextAnchoringType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="VerticalTitleAlignment"/> to be converted into <see cref="ST_TextAnchoringType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TextAnchoringType To_ST_TextAnchoringType(this VerticalTitleAlignment instance)
		{
			// This is the exact inverse of ToVerticalTitleAlignment for the five named values, so
			// those values keep their anchoring when a chart is read and then saved again.
			switch (instance)
			{
				case VerticalTitleAlignment.Top:
					return ST_TextAnchoringType.t;
				case VerticalTitleAlignment.Center:
					return ST_TextAnchoringType.ctr;
				case VerticalTitleAlignment.Bottom:
					return ST_TextAnchoringType.b;
				case VerticalTitleAlignment.Justify:
					return ST_TextAnchoringType.just;
				case VerticalTitleAlignment.Distributed:
					return ST_TextAnchoringType.dist;
				// A model value outside the five known ones is written as ctr, matching the Center
				// fallback used when reading.
				default:
					return ST_TextAnchoringType.ctr;
			}
		}

		/// <summary>
		/// Converts the <see cref="ST_TextUnderlineType"/> to the <see cref="FontUnderlineStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TextUnderlineType"/> to be converted into <see cref="FontUnderlineStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		[LosesFidelity]
		public static FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType instance)
		{
            // Starting from Single means every underline kind other than none and dbl (wavy,
            // dotted, heavy and so on) collapses to a single underline, which is the fidelity loss
            // the attribute on this method marks.
            FontUnderlineStyle retVal = FontUnderlineStyle.Single;
			switch (instance)
			{
				case ST_TextUnderlineType.none:
                    retVal = FontUnderlineStyle.None;
					break;
				case ST_TextUnderlineType.dbl:
                    retVal = FontUnderlineStyle.Double;
					break;
				default:
					break;
			}
			// The result is assigned inside the switch and returned once here, rather than
			// returned from each case.
			return retVal;
		}
		/// <summary>
		/// Converts the <see cref="FontUnderlineStyle"/> to the <see cref="ST_TextUnderlineType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="FontUnderlineStyle"/> to be converted into <see cref="ST_TextUnderlineType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		[LosesFidelity]
		public static ST_TextUnderlineType? To_ST_TextUnderlineType(this FontUnderlineStyle instance)
		{
			// Only three model values map to real schema values; Default gives null so no
			// underline value is produced and the text keeps whatever underline it inherits.
			switch (instance)
			{
				// Default means not set, which is different from None; None below explicitly
				// writes a none underline.
				case FontUnderlineStyle.Default:
					return null;
				case FontUnderlineStyle.None:
					return ST_TextUnderlineType.none;
				case FontUnderlineStyle.Double:
					return ST_TextUnderlineType.dbl;
				// Single and any unknown value both become sng, so reading sng and saving again
				// gives the same single underline.
				case FontUnderlineStyle.Single:
				default:
					return ST_TextUnderlineType.sng;
			}
		}
		
		/// <summary>
		/// Converts the <see cref="ST_PathShadeType"/> to the <see cref="GradientType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_PathShadeType"/> to be converted into <see cref="GradientType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static GradientType ToGradientType(this ST_PathShadeType instance)
		{
			// Maps the three path shade kinds; anything else, including a missing or unknown shade
			// value, reads as a linear gradient.
			switch (instance)
			{
				case ST_PathShadeType.shape:
					return GradientType.Path;
				case ST_PathShadeType.circle:
					return GradientType.Radial;
				case ST_PathShadeType.rect:
					return GradientType.Rectangular;
				// A gradient with no path shade value arrives here and is treated as linear.
				default:
					return GradientType.Linear;
			}
		}
		/// <summary>
		/// Converts the <see cref="GradientType"/> to the <see cref="ST_PathShadeType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="GradientType"/> to be converted into <see cref="ST_PathShadeType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_PathShadeType? To_ST_PathShadeType(this GradientType instance)
		{
			// Linear has no case here, so it reaches the default and gives null: a linear gradient
			// has no path shade value to write.
			switch (instance)
			{
				case GradientType.Radial:
					return ST_PathShadeType.circle;
				case GradientType.Rectangular:
					return ST_PathShadeType.rect;
				case GradientType.Path:
					return ST_PathShadeType.shape;
				// Linear and any unknown gradient type both give null, and the caller then has no
				// path element value to write.
				default:
					return null;
			}
		}
		/// <summary>
		/// Converts the <see cref="BorderLineStyle"/> to the <see cref="ST_PresetLineDashVal"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="BorderLineStyle"/> to be converted into <see cref="ST_PresetLineDashVal"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_PresetLineDashVal? To_ST_LineWidth(this BorderLineStyle instance)
		{
			// Despite its name, this returns a preset dash value, not a width. The eleven named
			// border styles map one to one onto dash presets; None and any other value give null,
			// so no preset dash is produced.
			switch (instance)
			{
				case BorderLineStyle.Solid:
					return ST_PresetLineDashVal.solid;
				case BorderLineStyle.Dash:
					return ST_PresetLineDashVal.dash;
				case BorderLineStyle.DashDot:
					return ST_PresetLineDashVal.dashDot;
				case BorderLineStyle.Dot:
					return ST_PresetLineDashVal.dot;
				case BorderLineStyle.LargeDash:
					return ST_PresetLineDashVal.lgDash;
				case BorderLineStyle.LargeDashDot:
					return ST_PresetLineDashVal.lgDashDot;
				case BorderLineStyle.LargeDashDotDot:
					return ST_PresetLineDashVal.lgDashDotDot;
				case BorderLineStyle.SysDash:
					return ST_PresetLineDashVal.sysDash;
				case BorderLineStyle.SysDashDot:
					return ST_PresetLineDashVal.sysDashDot;
				case BorderLineStyle.SysDashDotDot:
					return ST_PresetLineDashVal.sysDashDotDot;
				case BorderLineStyle.SysDot:
					return ST_PresetLineDashVal.sysDot;
				// BorderLineStyle.None falls here, so a border with no style has no preset dash
				// written.
				default:
					return null;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_PresetLineDashVal"/> to the <see cref="BorderLineStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_PresetLineDashVal"/> to be converted into <see cref="BorderLineStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static BorderLineStyle ToBorderLineStyle(this ST_PresetLineDashVal instance)
		{
			// Each of the eleven presets matches one border style; this is the inverse of the
			// BorderLineStyle overload of To_ST_LineWidth.
			switch (instance)
			{
				case ST_PresetLineDashVal.solid:
					return BorderLineStyle.Solid;
				case ST_PresetLineDashVal.dot:
					return BorderLineStyle.Dot;
				case ST_PresetLineDashVal.dash:
					return BorderLineStyle.Dash;
				case ST_PresetLineDashVal.lgDash:
					return BorderLineStyle.LargeDash;
				case ST_PresetLineDashVal.dashDot:
					return BorderLineStyle.DashDot;
				case ST_PresetLineDashVal.lgDashDot:
					return BorderLineStyle.LargeDashDot;
				case ST_PresetLineDashVal.lgDashDotDot:
					return BorderLineStyle.LargeDashDotDot;
				case ST_PresetLineDashVal.sysDash:
					return BorderLineStyle.SysDash;
				case ST_PresetLineDashVal.sysDot:
					return BorderLineStyle.SysDot;
				case ST_PresetLineDashVal.sysDashDot:
					return BorderLineStyle.SysDashDot;
				case ST_PresetLineDashVal.sysDashDotDot:
					return BorderLineStyle.SysDashDotDot;
				// An unknown preset reads as None, and writing None gives null, so such a line
				// goes back out with no preset dash at all.
				default:
					return BorderLineStyle.None;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_PresetLineDashVal"/> to the <see cref="LineStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_PresetLineDashVal"/> to be converted into <see cref="LineStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static LineStyle ToLineStyle(this ST_PresetLineDashVal instance)
		{
			// Goes through BorderLineStyle first so the dash mapping is kept in one place; the
			// second step is a plain enum cast.
			var borderStyle = ToBorderLineStyle(instance);

			// Example: sysDot becomes BorderLineStyle.SysDot and then the LineStyle that has the
			// same underlying number.
			return ToLineStyle(borderStyle);
		}
		
		/// <summary>
		/// Converts the <see cref="LineStyle"/> to the <see cref="ST_PresetLineDashVal"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="LineStyle"/> to be converted into <see cref="ST_PresetLineDashVal"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_PresetLineDashVal? To_ST_LineWidth(this LineStyle instance)
		{
			// The mirror of ToLineStyle: cast to BorderLineStyle, then reuse the one dash table
			// above.
			var borderStyle = ToBorderLineStyle(instance);

			return To_ST_LineWidth(borderStyle);
		}

		/// <summary>
		/// Converts the <see cref="BorderLineStyle"/> to the <see cref="LineStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="BorderLineStyle"/> to be converted into <see cref="LineStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static LineStyle ToLineStyle(this BorderLineStyle instance)
		{
			// An enum cast converts by underlying number, not by name, so this conversion and its
			// reverse depend on LineStyle and BorderLineStyle keeping the same numbers for
			// matching members; renumbering either enum would silently change line styles.
			return (LineStyle)instance;
		}
		/// <summary>
		/// Converts the <see cref="LineStyle"/> to the <see cref="BorderLineStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="LineStyle"/> to be converted into <see cref="BorderLineStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static BorderLineStyle ToBorderLineStyle(this LineStyle instance)
		{
			// Same numeric cast in the other direction; a LineStyle number with no BorderLineStyle
			// member still casts without error and then gives null in To_ST_LineWidth.
			return (BorderLineStyle)instance;
		}

		/// <summary>
		/// Converts the <see cref="ST_TextVerticalType"/> to the <see cref="TextDirection"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TextVerticalType"/> to be converted into <see cref="TextDirection"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TextDirection ToTextDirection(this ST_TextVerticalType instance)
		{
			// The six vertical kinds each map to their own direction; horz and any unknown value
			// give Horizontal.
			switch (instance)
			{
				case ST_TextVerticalType.vert:
					return TextDirection.Vertical;
				case ST_TextVerticalType.vert270:
					return TextDirection.Vertical270;
				case ST_TextVerticalType.wordArtVert:
					return TextDirection.WordArtVertical;
				case ST_TextVerticalType.eaVert:
					return TextDirection.EastAsianVertical;
				case ST_TextVerticalType.mongolianVert:
					return TextDirection.MongolianVertical;
				case ST_TextVerticalType.wordArtVertRtl:
					return TextDirection.WordArtVerticalRtl;
				case ST_TextVerticalType.horz:
				default:
					return TextDirection.Horizontal;
			}
		}
		/// <summary>
		/// Converts the <see cref="TextDirection"/> to the <see cref="ST_TextVerticalType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TextDirection"/> to be converted into <see cref="ST_TextVerticalType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TextVerticalType To_ST_TextVerticalType(this TextDirection instance)
		{
			// The inverse of ToTextDirection, so every named direction round-trips; an unknown
			// direction is written as horz.
			switch (instance)
			{
				case TextDirection.Vertical:
					return ST_TextVerticalType.vert;
				case TextDirection.Vertical270:
					return ST_TextVerticalType.vert270;
				case TextDirection.EastAsianVertical:
					return ST_TextVerticalType.eaVert;
				case TextDirection.MongolianVertical:
					return ST_TextVerticalType.mongolianVert;
				case TextDirection.WordArtVertical:
					return ST_TextVerticalType.wordArtVert;
				case TextDirection.WordArtVerticalRtl:
					return ST_TextVerticalType.wordArtVertRtl;
				case TextDirection.Horizontal:
				default:
					return ST_TextVerticalType.horz;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_TextHorzOverflowType"/> to the <see cref="TextHorizontalOverflow"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TextHorzOverflowType"/> to be converted into <see cref="TextHorizontalOverflow"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TextHorizontalOverflow ToTextHorizontalOverflow(this ST_TextHorzOverflowType instance)
		{
			// Only overflow is kept as Overflow; clip and any unknown value become Clip.
			switch (instance)
			{
				case ST_TextHorzOverflowType.overflow:
					return TextHorizontalOverflow.Overflow;
				case ST_TextHorzOverflowType.clip:
				default:
					return TextHorizontalOverflow.Clip;
			}
		}
		/// <summary>
		/// Converts the <see cref="TextHorizontalOverflow"/> to the <see cref="ST_TextHorzOverflowType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TextHorizontalOverflow"/> to be converted into <see cref="ST_TextHorzOverflowType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TextHorzOverflowType To_ST_TextHorzOverflowType(this TextHorizontalOverflow instance)
		{
			// Exact inverse of ToTextHorizontalOverflow; a value outside the enum writes clip.
			switch (instance)
			{
				case TextHorizontalOverflow.Overflow:
					return ST_TextHorzOverflowType.overflow;
				case TextHorizontalOverflow.Clip:
				default:
					return ST_TextHorzOverflowType.clip;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_TextVertOverflowType"/> to the <see cref="TextVerticalOverflow"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TextVertOverflowType"/> to be converted into <see cref="TextVerticalOverflow"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TextVerticalOverflow ToTextVerticalOverflow(this ST_TextVertOverflowType instance)
		{
			// Three known vertical overflow kinds; any other value reads as Clip.
			switch (instance)
			{
				case ST_TextVertOverflowType.overflow:
					return TextVerticalOverflow.Overflow;
				case ST_TextVertOverflowType.ellipsis:
					return TextVerticalOverflow.Ellipsis;
				case ST_TextVertOverflowType.clip:
				default:
					return TextVerticalOverflow.Clip;
			}
		}
		/// <summary>
		/// Converts the <see cref="TextVerticalOverflow"/> to the <see cref="ST_TextVertOverflowType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TextVerticalOverflow"/> to be converted into <see cref="ST_TextVertOverflowType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TextVertOverflowType To_ST_TextVertOverflowType(this TextVerticalOverflow instance)
		{
			// The named values round-trip, but the fallbacks differ by direction: an unknown
			// schema value reads as Clip, while an unknown model value is written as ellipsis.
			switch (instance)
			{
				case TextVerticalOverflow.Clip:
					return ST_TextVertOverflowType.clip;
				case TextVerticalOverflow.Overflow:
					return ST_TextVertOverflowType.overflow;
				case TextVerticalOverflow.Ellipsis:
				default:
					return ST_TextVertOverflowType.ellipsis;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_TimeUnit"/> to the <see cref="TimeUnit"/>
		/// </summary>
		/// <param name="val">An instance of the<see cref="ST_TimeUnit"/> to be converted into <see cref="TimeUnit"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TimeUnit ToTimeUnit(this ST_TimeUnit val)
		{
			// The three named units map one to one; any other value reads as Days, the same as the
			// days case.
			switch (val)
			{
				case ST_TimeUnit.days:
					return TimeUnit.Days;
				case ST_TimeUnit.months:
					return TimeUnit.Months;
				case ST_TimeUnit.years:
					return TimeUnit.Years;
				default:
					return TimeUnit.Days;
			}
		}
		/// <summary>
		/// Converts the <see cref="TimeUnit"/> to the <see cref="ST_TimeUnit"/>
		/// </summary>
		/// <param name="val">An instance of the<see cref="TimeUnit"/> to be converted into <see cref="ST_TimeUnit"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TimeUnit To_ST_TimeUnit(this TimeUnit val)
		{
			// A model unit outside the three named ones is written as days, matching the reading
			// fallback, so the fallback is stable across a round trip.
			switch (val)
			{
				case TimeUnit.Days:
					return ST_TimeUnit.days;
				case TimeUnit.Months:
					return ST_TimeUnit.months;
				case TimeUnit.Years:
					return ST_TimeUnit.years;
				default:
					return ST_TimeUnit.days;
			}
		}

		/// <summary>
		/// Converts the <see cref="AxisCrosses"/> to the <see cref="ST_Crosses"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="AxisCrosses"/> to be converted into <see cref="ST_Crosses"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_Crosses? To_ST_Crosses(this AxisCrosses instance)
		{
			// Only the three named crossing modes have schema values; any other model value gives
			// null, so no crosses value is written and the crossing point must come from
			// elsewhere.
			switch (instance)
			{
				case AxisCrosses.Automatic:
					return ST_Crosses.autoZero;
				case AxisCrosses.Maximum:
					return ST_Crosses.max;
				case AxisCrosses.Minimum:
					return ST_Crosses.min;
				default:
					return null;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_Crosses"/> to the <see cref="AxisCrosses"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_Crosses"/> to be converted into <see cref="AxisCrosses"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static AxisCrosses ToAxisCrosses(this ST_Crosses instance)
		{
			// autoZero and any unknown value both read as Automatic.
			switch (instance)
			{
				case ST_Crosses.autoZero:
					return AxisCrosses.Automatic;
				case ST_Crosses.max:
					return AxisCrosses.Maximum;
				case ST_Crosses.min:
					return AxisCrosses.Minimum;
				default:
					return AxisCrosses.Automatic;
			}
		}

		/// <summary>
		/// Converts the <see cref="ST_TickMark"/> to the <see cref="TickMark"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TickMark"/> to be converted into <see cref="TickMark"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TickMark ToTickMark(this ST_TickMark instance)
		{
			// The schema keyword values in and out need the @ prefix because they are C# keywords.
			switch (instance)
			{
				case ST_TickMark.cross:
					return TickMark.Cross;
				case ST_TickMark.@in:
					return TickMark.Inside;
				case ST_TickMark.@out:
					return TickMark.Outside;
				case ST_TickMark.none:
				default:
					// none and any unknown tick mark read as None, so a bad value hides the tick
					// marks instead of failing.
					return TickMark.None;
			}
		}
		/// <summary>
		/// Converts the <see cref="TickMark"/> to the <see cref="ST_TickMark"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TickMark"/> to be converted into <see cref="ST_TickMark"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TickMark ToTickMark(this TickMark instance)
		{
			// This overload has the same name as the reading one and is picked by the argument
			// type: a TickMark goes to the schema enum here.
			switch (instance)
			{
				case TickMark.Inside:
					return ST_TickMark.@in;
				case TickMark.Outside:
					return ST_TickMark.@out;
				case TickMark.Cross:
					return ST_TickMark.cross;
				case TickMark.None:
				default:
					return ST_TickMark.none;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_TickLblPos"/> to the <see cref="TickLabelPosition"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TickLblPos"/> to be converted into <see cref="TickLabelPosition"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TickLabelPosition ToTickLabelPosition(this ST_TickLblPos instance)
		{
			// Maps three named label positions; nextTo and any unknown value read as NextToAxis.
			switch (instance)
			{
				case ST_TickLblPos.high:
					return TickLabelPosition.High;
				case ST_TickLblPos.low:
					return TickLabelPosition.Low;
				case ST_TickLblPos.none:
					return TickLabelPosition.None;
				case ST_TickLblPos.nextTo:
				default:
					return TickLabelPosition.NextToAxis;
			}
		}
		/// <summary>
		/// Converts the <see cref="TickLabelPosition"/> to the <see cref="ST_TickLblPos"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TickLabelPosition"/> to be converted into <see cref="ST_TickLblPos"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TickLblPos To_ST_TickLblPos(this TickLabelPosition instance)
		{
			// Inverse of ToTickLabelPosition; an unknown model value is written as nextTo.
			switch (instance)
			{
				case TickLabelPosition.None:
					return ST_TickLblPos.none;
				case TickLabelPosition.Low:
					return ST_TickLblPos.low;
				case TickLabelPosition.High:
					return ST_TickLblPos.high;
				case TickLabelPosition.NextToAxis:
				default:
					return ST_TickLblPos.nextTo;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_LblAlgn"/> to the <see cref="TickLabelAlignment"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_LblAlgn"/> to be converted into <see cref="TickLabelAlignment"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TickLabelAlignment ToTickLabelAlignment(this ST_LblAlgn instance)
		{
			// Center and Right are mapped directly; l and any unknown value read as Left.
			switch (instance)
			{
				case ST_LblAlgn.ctr:
					return TickLabelAlignment.Center;
				case ST_LblAlgn.r:
					return TickLabelAlignment.Right;
				case ST_LblAlgn.l:
				default:
					return TickLabelAlignment.Left;
			}
		}
		/// <summary>
		/// Converts the <see cref="TickLabelAlignment"/> to the <see cref="ST_LblAlgn"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TickLabelAlignment"/> to be converted into <see cref="ST_LblAlgn"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_LblAlgn To_ST_LblAlgn(this TickLabelAlignment instance)
		{
			// Inverse of ToTickLabelAlignment; a model value outside the three named ones is
			// written as l.
			switch (instance)
			{
				case TickLabelAlignment.Right:
					return ST_LblAlgn.r;
				case TickLabelAlignment.Center:
					return ST_LblAlgn.ctr;
				case TickLabelAlignment.Left:
				default:
					return ST_LblAlgn.l;
			}
		} 
		
		/// <summary>
		/// Initializes the <see cref="ChartTickLines"/> using the corresponding <see cref="CT_LineProperties_DML"/> data.
		/// </summary>
		/// <param name="igTickLine">An instance of the <see cref="ChartTickLines "/> to be initialized.</param>
		/// <param name="ln">An instance of the <see cref="CT_LineProperties_DML"/> to be used as a source.</param>
		public static void InitializeFrom(this ChartTickLines igTickLine, CT_LineProperties_DML ln)
		{
            // ln is dereferenced with no null check, so callers must pass a line. With no width
            // set the tick line gets 5280 EMU, about 0.42 pt at the OOXML ratio of 12700 EMU per
            // point.
            if (ln.W != null)
                igTickLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
            else
                igTickLine.WidthInPoints = Utilities.EMUToPoints(5280);

			// Fill is replaced on every call with whatever ToFill builds from the line's fill
			// group, so a fill set on the tick line before this call does not survive.
			igTickLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
		}
		
		/// <summary>
		/// Initializes the <see cref="ChartGridLines"/> using the corresponding <see cref="CT_LineProperties_DML"/> data.
		/// </summary>
		/// <param name="igGridLine">An instance of the <see cref="ChartGridLines "/> to be initialized.</param>
		/// <param name="ln">An instance of the <see cref="CT_LineProperties_DML"/> to be used as a source.</param>
		public static void InitializeFrom(this ChartGridLines igGridLine, CT_LineProperties_DML ln)
		{
			// Unlike the tick line overload, a missing line leaves the grid line as it was,
			// keeping its existing width and fill.
			if(ln == null)
				return;

			// The fallback width is the same 5280 EMU used for tick lines, so grid lines and tick
			// lines read without a width look alike.
			if (ln.W != null)
                igGridLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
            else
                igGridLine.WidthInPoints = Utilities.EMUToPoints(5280);

			// As with tick lines, the fill always comes from the line's fill group whenever a line
			// is present.
			igGridLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
		}	
		
		/// <summary>
		/// Converts the <see cref="ST_Shape"/> to the <see cref="BarShape"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_Shape"/> to be converted into <see cref="BarShape"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static BarShape ToBarShape(this ST_Shape instance)
		{
			// cone and pyramid map to the ToPoint shapes; the ToMax variants keep their names; box
			// and any unknown value read as Box.
			switch (instance)
			{
				case ST_Shape.cone:
					return BarShape.ConeToPoint;
				case ST_Shape.coneToMax:
					return BarShape.ConeToMax;
				case ST_Shape.cylinder:
					return BarShape.Cylinder;
				case ST_Shape.pyramid:
					return BarShape.PyramidToPoint;
				case ST_Shape.pyramidToMax:
					return BarShape.PyramidToMax;
				case ST_Shape.box:
				default:
					return BarShape.Box;
			}
		}

		/// <summary>
		/// Converts the <see cref="BarShape"/> to the <see cref="ST_Shape"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="BarShape"/> to be converted into <see cref="ST_Shape"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_Shape To_ST_Shape(this BarShape instance)
		{
			// Inverse of ToBarShape; Box and any unknown shape fall to the default and write box.
			switch (instance)
			{
				case BarShape.PyramidToPoint:
					return ST_Shape.pyramid;
				case BarShape.PyramidToMax:
					return ST_Shape.pyramidToMax;
				case BarShape.Cylinder:
					return ST_Shape.cylinder;
				case BarShape.ConeToPoint:
					return ST_Shape.cone;
				case BarShape.ConeToMax:
					return ST_Shape.coneToMax;
				default:
					return ST_Shape.box;
			} 
		}
		
		/// <summary>
		/// Converts the <see cref="ST_ErrBarType"/> to the <see cref="ErrorBarDirection"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_ErrBarType"/> to be converted into <see cref="ErrorBarDirection"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ErrorBarDirection ToErrorBarDirection(this ST_ErrBarType instance)
		{
			// plus and minus map directly; both and any unknown value read as Both.
			switch (instance)
			{
				case ST_ErrBarType.plus:
					return ErrorBarDirection.Plus;
				case ST_ErrBarType.minus:
					return ErrorBarDirection.Minus;
				default:
					return ErrorBarDirection.Both;
			}
		}
		/// <summary>
		/// Converts the <see cref="ErrorBarDirection"/> to the <see cref="ST_ErrBarType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ErrorBarDirection"/> to be converted into <see cref="ST_ErrBarType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_ErrBarType To_ST_ErrBarType(this ErrorBarDirection instance)
		{
			// Inverse of ToErrorBarDirection; Both and unknown values write both.
			switch (instance)
			{
				case ErrorBarDirection.Plus:
					return ST_ErrBarType.plus;
				case ErrorBarDirection.Minus:
					return ST_ErrBarType.minus;
				case ErrorBarDirection.Both:
				default:
					return ST_ErrBarType.both;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_ErrValType"/> to the <see cref="ErrorValueType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_ErrValType"/> to be converted into <see cref="ErrorValueType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ErrorValueType ToErrorValueType(this ST_ErrValType instance)
		{
			// Three value kinds map by name; stdErr and any unknown value read as StandardError.
			switch (instance)
			{
				case ST_ErrValType.fixedVal:
					return ErrorValueType.FixedValue;
				case ST_ErrValType.percentage:
					return ErrorValueType.Percentage;
				case ST_ErrValType.stdDev:
					return ErrorValueType.StandardDeviation;
				case ST_ErrValType.stdErr:
				default:
					return ErrorValueType.StandardError;
			}
		}
		/// <summary>
		/// Converts the <see cref="ErrorValueType"/> to the <see cref="ST_ErrValType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ErrorValueType"/> to be converted into <see cref="ST_ErrValType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_ErrValType To_ST_ErrValType(this ErrorValueType instance)
		{
			// Inverse of ToErrorValueType; StandardError and unknown values write stdErr.
			switch (instance)
			{
				case ErrorValueType.FixedValue:
					return ST_ErrValType.fixedVal;
				case ErrorValueType.Percentage:
					return ST_ErrValType.percentage;
				case ErrorValueType.StandardDeviation:
					return ST_ErrValType.stdDev;
				case ErrorValueType.StandardError:
				default:
					return ST_ErrValType.stdErr;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_MarkerStyle"/> to the <see cref="MarkerStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_MarkerStyle"/> to be converted into <see cref="MarkerStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static MarkerStyle ToMarkerStyle(this ST_MarkerStyle instance)
		{
			// Ten named marker styles map one to one; none and any unknown value read as None, so
			// an odd marker value hides the marker.
			switch (instance)
			{
				case ST_MarkerStyle.circle:
					return MarkerStyle.Circle;
				case ST_MarkerStyle.dash:
					return MarkerStyle.Dash;
				case ST_MarkerStyle.diamond:
					return MarkerStyle.Diamond;
				case ST_MarkerStyle.dot:
					return MarkerStyle.Dot;
				case ST_MarkerStyle.plus:
					return MarkerStyle.Plus;
				case ST_MarkerStyle.picture:
					return MarkerStyle.Picture;
				case ST_MarkerStyle.square:
					return MarkerStyle.Square;
				case ST_MarkerStyle.star:
					return MarkerStyle.Star;
				case ST_MarkerStyle.triangle:
					return MarkerStyle.Triangle;
				case ST_MarkerStyle.x:
					return MarkerStyle.X;
				case ST_MarkerStyle.none:
				default:
					return MarkerStyle.None;
			}
		}
		/// <summary>
		/// Converts the <see cref="MarkerStyle"/> to the <see cref="ST_MarkerStyle"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="MarkerStyle"/> to be converted into <see cref="ST_MarkerStyle"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_MarkerStyle To_ST_MarkerStyle(this MarkerStyle instance)
		{
			// Exact inverse of ToMarkerStyle for the ten named styles; None and unknown values
			// write none.
			switch (instance)
			{
				case MarkerStyle.Circle:
					return ST_MarkerStyle.circle;
				case MarkerStyle.Dash:
					return ST_MarkerStyle.dash;
				case MarkerStyle.Diamond:
					return ST_MarkerStyle.diamond;
				case MarkerStyle.Dot:
					return ST_MarkerStyle.dot;
				case MarkerStyle.Plus:
					return ST_MarkerStyle.plus;
				case MarkerStyle.Picture:
					return ST_MarkerStyle.picture;
				case MarkerStyle.Square:
					return ST_MarkerStyle.square;
				case MarkerStyle.Star:
					return ST_MarkerStyle.star;
				case MarkerStyle.Triangle:
					return ST_MarkerStyle.triangle;
				case MarkerStyle.X:
					return ST_MarkerStyle.x;
				case MarkerStyle.None:
				default:
					return ST_MarkerStyle.none;
			}
		} 
		
		/// <summary>
		/// Converts the <see cref="ST_PictureFormat"/> to the <see cref="PictureType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_PictureFormat"/> to be converted into <see cref="PictureType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static PictureType ToPictureType(this ST_PictureFormat instance)
		{
			// stretch and stack map by name; stackScale and any unknown value read as Scale.
			switch (instance)
			{
				case ST_PictureFormat.stretch:
					return PictureType.Stretch;
				case ST_PictureFormat.stack:
					return PictureType.Stack;
				case ST_PictureFormat.stackScale:
				default:
					return PictureType.Scale;
			}
		}
		/// <summary>
		/// Converts the <see cref="PictureType"/> to the <see cref="ST_PictureFormat"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="PictureType"/> to be converted into <see cref="ST_PictureFormat"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_PictureFormat To_ST_PictureFormat(this PictureType instance)
		{
			// Scale and any unknown value are written as stackScale, the inverse of the reading
			// fallback.
			switch (instance)
			{
				case PictureType.Stretch:
					return ST_PictureFormat.stretch;
				case PictureType.Stack:
					return ST_PictureFormat.stack;
				case PictureType.Scale:
				default:
					return ST_PictureFormat.stackScale;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_LegendPos"/> to the <see cref="LegendPosition"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_LegendPos"/> to be converted into <see cref="LegendPosition"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static LegendPosition ToLegendPosition(this ST_LegendPos instance)
		{
			// b has no case of its own: it and any unknown value read as Bottom.
			switch (instance)
			{
				case ST_LegendPos.tr:
					return LegendPosition.TopRight;
				case ST_LegendPos.l:
					return LegendPosition.Left;
				case ST_LegendPos.r:
					return LegendPosition.Right;
				case ST_LegendPos.t:
					return LegendPosition.Top;
				default:
					return LegendPosition.Bottom;
			}
		}
		/// <summary>
		/// Converts the <see cref="LegendPosition"/> to the <see cref="ST_LegendPos"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="LegendPosition"/> to be converted into <see cref="ST_LegendPos"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_LegendPos? To_ST_LegendPos(this LegendPosition instance)
		{
			// None has no schema value, so it gives null and no legend position is written; Bottom
			// and unknown values write b.
			switch(instance)
			{
				case LegendPosition.TopRight:
					return ST_LegendPos.tr;
				case LegendPosition.Left:
					return ST_LegendPos.l;
				case LegendPosition.Right:
					return ST_LegendPos.r;
				case LegendPosition.Top:
					return ST_LegendPos.t;
				case LegendPosition.None:
					return null;
				case LegendPosition.Bottom:
				default:
					return ST_LegendPos.b;
			}
		}
		/// <summary>
		/// Converts the <see cref="ChartType"/> to the <see cref="ST_BarDir"/>
		/// </summary>
		/// <param name="chartType">An instance of the<see cref="ChartType"/> to be converted into <see cref="ST_BarDir"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_BarDir To_ST_BarDir(this ChartType chartType)
		{
			// Every column variant, flat, 3D, cylinder, cone and pyramid, is listed explicitly and
			// gives col; all other chart types, including every bar type and non-bar types, fall
			// to bar.
			switch (chartType)
			{
				case ChartType.Column3D:
				case ChartType.ColumnClustered:
				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:
				case ChartType.Column3DClustered:
				case ChartType.Column3DStacked:
				case ChartType.Column3DStacked100:
				case ChartType.CylinderColClustered:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderColStacked100:
				case ChartType.CylinderCol:
				case ChartType.ConeColClustered:
				case ChartType.ConeColStacked:
				case ChartType.ConeColStacked100:
				case ChartType.ConeCol:
				case ChartType.PyramidColClustered:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidCol:
					return ST_BarDir.col;
				// A non-bar chart type passed here still gets bar, so callers are expected to use
				// this only for bar and column types.
				default:
					return ST_BarDir.bar;
			}
		}
		/// <summary>
		/// Converts the <see cref="ChartType"/> to the <see cref="ST_BarGrouping"/>
		/// </summary>
		/// <param name="chartType">An instance of the<see cref="ChartType"/> to be converted into <see cref="ST_BarGrouping"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_BarGrouping To_ST_BarGrouping(this ChartType chartType)
		{
			// Splits bar and column types by grouping: the ten plain Stacked types give stacked,
			// the ten Stacked100 types give percentStacked, and the four plain 3D column shapes
			// give standard.
			switch (chartType)
			{
				case ChartType.ColumnStacked:
				case ChartType.Column3DStacked:
				case ChartType.BarStacked:
				case ChartType.Bar3DStacked:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderBarStacked:
				case ChartType.ConeColStacked:
				case ChartType.ConeBarStacked:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidBarStacked:
					return ST_BarGrouping.stacked;
				case ChartType.ColumnStacked100:
				case ChartType.Column3DStacked100:
				case ChartType.BarStacked100:
				case ChartType.Bar3DStacked100:
				case ChartType.CylinderColStacked100:
				case ChartType.CylinderBarStacked100:
				case ChartType.ConeColStacked100:
				case ChartType.ConeBarStacked100:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidBarStacked100:
					return ST_BarGrouping.percentStacked;
				// Column3D, CylinderCol, ConeCol and PyramidCol are the 3D types whose series
				// stand one behind another, so they get standard rather than clustered.
				case ChartType.Column3D:
				case ChartType.CylinderCol:
				case ChartType.ConeCol:
				case ChartType.PyramidCol:
					return ST_BarGrouping.standard;
				// Every other type, including the Clustered types and any non-bar type, gives
				// clustered.
				default:
					return ST_BarGrouping.clustered;
			}
		}		
		
		/// <summary>
		/// Holds the width and fill logic for ChartLineBase and so for the ChartLine overload. A
		/// null ln returns early and leaves the line unchanged; the sheet parameter is accepted but
		/// not read.
		/// </summary>
		private static void InitializeChartLineBase(ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
		{
			if (ln == null)
				return;

			// With no width the line gets 12700 EMU, exactly 1 pt at the OOXML ratio of 12700 EMU
			// per point, a heavier default than the 5280 EMU used for tick and grid lines.
			if (ln.W != null)
                igLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
            else
                igLine.WidthInPoints = Utilities.EMUToPoints(12700);

			// Fill is rebuilt from the line's fill group on every call that gets past the null
			// check.
			igLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
		}

		/// <summary>
		/// Initializes the <see cref="ChartLineBase"/> using the corresponding <see cref="CT_LineProperties_DML"/> data.
		/// </summary>
		/// <param name="igLine">An instance of the <see cref=" ChartLineBase"/> to be initialized.</param>
		/// <param name="ln">An instance of the <see cref="CT_LineProperties_DML"/> to be used as a source.</param>
		/// <param name="sheet">An instance of the <see cref="Sheet"/> used by current deserializer.</param>
		public static void InitializeFrom(this ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
		{
            // Public entry point that delegates, so the more specific ChartLine overload can add
            // dash handling on top of the same base steps.
            InitializeChartLineBase(igLine, ln, sheet);
		}

		
		/// <summary>
		/// Initializes the <see cref="ChartLine"/> using the corresponding <see cref="CT_LineProperties_DML"/> data.
		/// </summary>
		/// <param name="igLine">An instance of the <see cref="ChartLine"/> to be initialized.</param>
		/// <param name="ln">An instance of the <see cref="CT_LineProperties_DML"/> to be used as a source.</param>
		/// <param name="sheet">An instance of the <see cref="Sheet"/> used by current deserializer.</param>
		public static void InitializeFrom(this ChartLine igLine, CT_LineProperties_DML ln, Sheet sheet)
		{
            // Width and fill are set first through the shared helper; the dash step below only
            // adds to them.
            InitializeChartLineBase(igLine, ln, sheet);

            // The null checks run in order, so a missing line, dash element or dash value leaves
            // the line's existing LineStyle untouched instead of resetting it. A prstDash of
            // dashDot, for example, becomes LineStyle DashDot through ToLineStyle.
            if (ln != null && ln.Group_Dash.PrstDash != null && ln.Group_Dash.PrstDash.Val != null)
                igLine.LineStyle = ln.Group_Dash.PrstDash.Val.Value.ToLineStyle();
		}

		/// <summary>
		/// Initializes the <see cref="ChartBorder"/> using the corresponding <see cref="CT_LineProperties_DML"/> data.
		/// </summary>
		/// <param name="igBorder">An instance of the <see cref="ChartBorder"/> to be initialized.</param>
		/// <param name="ln">An instance of the <see cref="CT_LineProperties_DML"/> to be used as a source.</param>
		/// <param name="sheet">An instance of the <see cref="Sheet"/> used by current deserializer.</param>
		public static void InitializeFrom(this ChartBorder igBorder, CT_LineProperties_DML ln, Sheet sheet)
		{
            // ln must be non-null, as there is no guard. Borders default to 19050 EMU, which is
            // 1.5 pt at the OOXML ratio of 12700 EMU per point.
            if (ln.W != null)
                igBorder.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
            else
                igBorder.WidthInPoints = Utilities.EMUToPoints(19050);

			// The fill is set before the line style because the fallback below tests it.
			igBorder.Fill = DMLChartUtils.ToFill(ln.Group_Fill);

			// An explicit preset dash wins; it is converted directly to BorderLineStyle without
			// going through LineStyle.
			if (ln.Group_Dash.PrstDash != null && ln.Group_Dash.PrstDash.Val != null)
                igBorder.LineStyle = ln.Group_Dash.PrstDash.Val.Value.ToBorderLineStyle();
            else
                igBorder.LineStyle = igBorder.Fill == null ? BorderLineStyle.None : BorderLineStyle.Solid;
		}
		
		/// <summary>
		/// Converts the <see cref="ST_DispBlanksAs"/> to the <see cref="DisplayBlanksAs"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_DispBlanksAs"/> to be converted into <see cref="DisplayBlanksAs"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static DisplayBlanksAs ToDisplayBlanksAs(this ST_DispBlanksAs instance)
		{
			// span and gap map to the model's Interpolated and NotPlotted; zero and any unknown
			// value read as Zero.
			switch(instance)
			{
				case ST_DispBlanksAs.span:
					return DisplayBlanksAs.Interpolated;
				case ST_DispBlanksAs.gap:
					return DisplayBlanksAs.NotPlotted;
				case ST_DispBlanksAs.zero:
				default:
					return DisplayBlanksAs.Zero;
			}
		}
		/// <summary>
		/// Converts the <see cref="DisplayBlanksAs"/> to the <see cref="ST_DispBlanksAs"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="DisplayBlanksAs"/> to be converted into <see cref="ST_DispBlanksAs"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_DispBlanksAs To_ST_DispBlanksAs(this DisplayBlanksAs instance)
		{
			// Inverse of ToDisplayBlanksAs; Zero and any unknown value are written as zero.
			switch(instance)
			{
				case DisplayBlanksAs.NotPlotted:
					return ST_DispBlanksAs.gap;
				case DisplayBlanksAs.Interpolated:
					return ST_DispBlanksAs.span;
				case DisplayBlanksAs.Zero:
				default:
					return ST_DispBlanksAs.zero;
			}
		}
		
		/// <summary>
		/// Converts the <see cref="WorkbookColorInfo"/> to the <see cref="CT_SolidColorFillProperties"/>
		/// </summary>
		/// <param name="colorInfo">Light color information.</param>
		/// <param name="sheet">The sheet.</param>
		public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties(this WorkbookColorInfo colorInfo, Sheet sheet)
		{
			// Builds a fresh solid fill element each call. The workbook is fetched but not used.
			Workbook wb = sheet.Workbook;
			var ct = new CT_SolidColorFillProperties();
			CT_SchemeColor_DML schemeColor;
			CT_SystemColor sysColor;
			CT_SRgbColor_DML srgbColor;
			// GetSolidFill splits the colour into its three possible schema colour forms through
			// out parameters, one or more of which may come back null.
			DMLChartUtils.GetSolidFill (colorInfo, sheet, out schemeColor, out sysColor, out srgbColor);
			// All three outputs are copied as they are, null included, so this element holds
			// whatever combination GetSolidFill gave; the colour choice overload below instead
			// keeps only one.
			ct.Group.SchemeClr = schemeColor;
			ct.Group.SysClr = sysColor;
			ct.Group.SrgbClr = srgbColor;
			
			// The caller owns the new element; nothing else holds a reference to it.
			return ct;
		}
		
		/// <summary>
		/// Initializes the <see cref="EG_FillProperties"/> using the data from the<see cref="WorkbookColorInfo"/>
		/// </summary>
		/// <param name="group">An instance of the <see cref="EG_FillProperties"/> to be initialized.</param>
		/// <param name="colorInfo">Light color information - a source.</param>
		/// <param name="sheet">An instance of the <see cref="Sheet"/> used by current deserializer.</param>
		public static void InitializeFrom(this EG_FillProperties group, WorkbookColorInfo colorInfo, Sheet sheet)
		{
			Workbook wb = sheet.Workbook;
			// The fill group is a choice, so every other fill kind is cleared first; otherwise a
			// blip, gradient, group, no-fill or pattern fill left from earlier would be written
			// next to the new solid fill.
			group.BlipFill = null;
			group.GradFill = null;
			group.GrpFill = null;
			group.NoFill = null;
			group.PattFill = null;
			
			// Only after the other choices are cleared is the solid fill assigned.
			group.SolidFill = colorInfo.To_CT_SolidColorFillProperties(sheet);
		}
		/// <summary>
		/// Initializes the <see cref="EG_ColorChoice_DML"/> using the data from the<see cref="WorkbookColorInfo"/>
		/// </summary>
		/// <param name="group">An instance of the <see cref="EG_ColorChoice_DML"/> to be initialized.</param>
		/// <param name="colorInfo">Light color information - a source.</param>
		/// <param name="sheet">An instance of the <see cref="Sheet"/> used by current deserializer.</param>
		public static void InitializeFrom(this EG_ColorChoice_DML group, WorkbookColorInfo colorInfo, Sheet sheet)
		{
			Workbook wb = sheet.Workbook;

			// All six colour choices are cleared first so that at most one colour element is
			// present when the group is written.
			group.HslClr = null;
			group.PrstClr = null;
			group.ScrgbClr = null;
			group.SchemeClr = null;
			group.SrgbClr = null;
			group.SysClr = null;
			CT_SchemeColor_DML schemeColor;
			CT_SRgbColor_DML srgbColor;
			CT_SystemColor sysColor;
			// GetSolidFill fills the three out parameters; the checks that follow decide which one
			// is kept.
			DMLChartUtils.GetSolidFill (colorInfo, sheet, out schemeColor, out sysColor, out srgbColor);

			// Priority is scheme, then system, then sRGB: if GetSolidFill yields both a scheme
			// colour and an RGB colour, only the scheme colour is kept. If all three are null, the
			// group ends with no colour at all.
			if (schemeColor != null) 
			{
				group.SchemeClr = schemeColor;
			}
			else if (sysColor != null) 
			{
				group.SysClr = sysColor;
			} 
			else if (srgbColor != null)
			{
				group.SrgbClr = srgbColor;
			}
		}
		
		/// <summary>
		/// Converts the <see cref="ReadingOrder"/> to the <see cref="Nullable{Boolean}"/>
		/// </summary>
		/// <param name="readingOrder">An instance of the<see cref="ReadingOrder"/> to be converted into <see cref="Nullable{Boolean}"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static bool? ToBoolean(this ReadingOrder readingOrder)
		{
			// RightToLeft gives true and LeftToRight gives false; any other reading order gives
			// null so the caller can leave the direction unset and let it be inherited.
			switch (readingOrder)
			{
				case ReadingOrder.RightToLeft: return true;
				case ReadingOrder.LeftToRight: return false;

				default: return null;
			}
		}

		/// <summary>
		/// Converts the <see cref="TrendlineType"/> to the <see cref="ST_TrendlineType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="TrendlineType"/> to be converted into <see cref="ST_TrendlineType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_TrendlineType To_ST_TrendlineType(this TrendlineType instance)
		{
			// Five named trendline kinds map to their short schema names; Linear and any unknown
			// value are written as linear.
			switch (instance)
			{
				case TrendlineType.Exponential:
					return ST_TrendlineType.exp;
				case TrendlineType.Logarithmic:
					return ST_TrendlineType.log;
				case TrendlineType.MovingAverage:
					return ST_TrendlineType.movingAvg;
				case TrendlineType.Polynomial:
					return ST_TrendlineType.poly;
				case TrendlineType.Power:
					return ST_TrendlineType.power;
				case TrendlineType.Linear:
				default:
					return ST_TrendlineType.linear;
			}
		}
		/// <summary>
		/// Converts the <see cref="ST_TrendlineType"/> to the <see cref="TrendlineType"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_TrendlineType"/> to be converted into <see cref="TrendlineType"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static TrendlineType To_TrendlineType(this ST_TrendlineType instance)
		{
			// Inverse of To_ST_TrendlineType; linear and any unknown schema value read as Linear.
			switch (instance)
			{
				case ST_TrendlineType.exp:
					return TrendlineType.Exponential;
				case ST_TrendlineType.log:
					return TrendlineType.Logarithmic;
				case ST_TrendlineType.movingAvg:
					return TrendlineType.MovingAverage;
				case ST_TrendlineType.poly:
					return TrendlineType.Polynomial;
				case ST_TrendlineType.power:
					return TrendlineType.Power;
				case ST_TrendlineType.linear:
				default:
					return TrendlineType.Linear;
			}
		}

		/// <summary>
		/// Converts the <see cref="ST_DLblPos"/> to the <see cref="DataLabelPosition"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="ST_DLblPos"/> to be converted into <see cref="DataLabelPosition"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static DataLabelPosition ToDataLabelPosition(this ST_DLblPos instance)
		{
			// Nine schema positions map by meaning, with t and b becoming Above and Below; any
			// other value reads as Default.
			switch (instance)
			{
				case ST_DLblPos.bestFit:
					return DataLabelPosition.BestFit;
				case ST_DLblPos.b:
					return DataLabelPosition.Below;
				case ST_DLblPos.ctr:
					return DataLabelPosition.Center;
				case ST_DLblPos.inBase:
					return DataLabelPosition.InsideBase;
				case ST_DLblPos.inEnd:
					return DataLabelPosition.InsideEnd;
				case ST_DLblPos.l:
					return DataLabelPosition.Left;
				case ST_DLblPos.outEnd:
					return DataLabelPosition.OutsideEnd;
				case ST_DLblPos.r:
					return DataLabelPosition.Right;
				case ST_DLblPos.t:
					return DataLabelPosition.Above;
				// Default here means no specific position was given, which ResolveForChartType
				// below passes through unchanged.
				default:
					return DataLabelPosition.Default;
			}
		}
		/// <summary>
		/// Converts the <see cref="DataLabelPosition"/> to the <see cref="ST_DLblPos"/>
		/// </summary>
		/// <param name="instance">An instance of the<see cref="DataLabelPosition"/> to be converted into <see cref="ST_DLblPos"/> type of the instance.</param>
		/// <returns>The converted instance.</returns>
		public static ST_DLblPos To_ST_DLblPos(this DataLabelPosition instance)
		{
			// Nine named positions map back; t and b come from Above and Below.
			switch (instance)
			{
				case DataLabelPosition.Center:
					return ST_DLblPos.ctr;
				case DataLabelPosition.InsideBase:
					return ST_DLblPos.inBase;
				case DataLabelPosition.InsideEnd:
					return ST_DLblPos.inEnd;
				case DataLabelPosition.Above:
					return ST_DLblPos.t;
				case DataLabelPosition.Below:
					return ST_DLblPos.b;
				case DataLabelPosition.Left:
					return ST_DLblPos.l;
				case DataLabelPosition.Right:
					return ST_DLblPos.r;
				case DataLabelPosition.OutsideEnd:
					return ST_DLblPos.outEnd;
				case DataLabelPosition.BestFit:
					return ST_DLblPos.bestFit;
				// Default, Custom and any other value have no exact schema counterpart and reach
				// this case.
				default: 
					// picking outEnd as the default here
					return ST_DLblPos.outEnd;
			}
		}

		/// <summary>
		/// Resolves the data label position that is valid for the specified chart type.
		/// </summary>
		/// <param name="instance">The requested data label position.</param>
		/// <param name="chartType">The type of the chart the label belongs to.</param>
		/// <returns>The resolved data label position.</returns>
		public static DataLabelPosition ResolveForChartType(this DataLabelPosition instance, ChartType chartType)
		{
			// Default and Custom are returned before any chart test, so they are never replaced,
			// not even for chart types that force a position further down.
			if (instance == DataLabelPosition.Default || instance == DataLabelPosition.Custom)
				return instance;

			// ChartEx types are checked first, and each one named in the switch returns from
			// inside it; a ChartEx type not named there falls through to the general tests below.
			if (WorksheetChart.IsChartEx(chartType))
			{
				switch (chartType)
				{
					// Box and whisker charts keep the four side positions; anything else, such as
					// Center, becomes Above.
					case ChartType.BoxAndWhisker:
						switch (instance)
						{
							case DataLabelPosition.Left:
							case DataLabelPosition.Right:
							case DataLabelPosition.Above:
							case DataLabelPosition.Below:
								return instance;
							default:
								return DataLabelPosition.Above;
						}
					// Funnel and histogram charts keep the four bar-like positions; for example
					// BestFit becomes OutsideEnd.
					case ChartType.Funnel:
					case ChartType.Histogram:
						switch (instance)
						{
							case DataLabelPosition.Center:
							case DataLabelPosition.InsideBase:
							case DataLabelPosition.InsideEnd:
							case DataLabelPosition.OutsideEnd:
								return instance;
							default:
								return DataLabelPosition.OutsideEnd;
						}
					// Region maps accept no explicit position, so any requested position collapses
					// to Default.
					case ChartType.RegionMap:
					case ChartType.RegionMapMarker:
						return DataLabelPosition.Default;
					// Treemap and sunburst get a single fixed position whatever was asked: Center
					// for treemaps and Left for sunbursts.
					case ChartType.Treemap:
						return DataLabelPosition.Center;
					case ChartType.Sunburst:
						return DataLabelPosition.Left;
				}
			}

			// Both flags are computed once because the 3D test and the pie test further down both
			// use isPieOrDoughnut.
			bool is3D = WorksheetChart.Is3D(chartType);
			bool isPieOrDoughnut = WorksheetChart.IsPieOrDoughnutChart(chartType);

			// 3D charts other than pie and doughnut take no explicit position, so any request
			// becomes Default; a 3D pie goes on to the pie rules below.
			if (is3D && false == isPieOrDoughnut)
				return DataLabelPosition.Default;

			// Area, surface and radar charts also take no explicit label position and always
			// return Default here.
			if (WorksheetChart.IsAreaChart(chartType) || WorksheetChart.IsSurfaceChart(chartType) ||
				WorksheetChart.IsRadarChart(chartType))
			{
				return DataLabelPosition.Default;
			}

			// clustered is given a value here, but IsBarChart sets both flags through its out
			// parameters anyway, so the starting false does not affect the result.
			bool stacked, clustered = false;

			// For bar and column charts Center, InsideBase and InsideEnd are always kept.
			if (WorksheetChart.IsBarChart(chartType, out stacked, out clustered))
			{
				switch (instance)
				{
					case DataLabelPosition.Center:
					case DataLabelPosition.InsideBase:
					case DataLabelPosition.InsideEnd:
						return instance;
					// OutsideEnd is kept only for clustered bars; when IsBarChart reports the
					// chart as not clustered, a stacked column for example, OutsideEnd becomes
					// Default.
					case DataLabelPosition.OutsideEnd:
						if (!clustered)
							return DataLabelPosition.Default;
						return instance;
					// Positions that do not suit bars, such as Left or BestFit, become Default.
					default:
						return DataLabelPosition.Default;
				}
			}

			// Line, scatter and bubble charts keep Center, Right, Above and Below; for example
			// InsideEnd on a line chart becomes Default.
			if (WorksheetChart.IsLineChart(chartType, ChartTypeContext.Default) ||
				WorksheetChart.IsScatterOrBubbleChart(chartType))
			{
				switch (instance)
				{
					case DataLabelPosition.Center:
					case DataLabelPosition.Right:
					case DataLabelPosition.Above:
					case DataLabelPosition.Below:
						return instance;
					default:
						return DataLabelPosition.Default;
				}
			}

			// Pie and doughnut charts, 3D ones included since they got past the earlier test, keep
			// Center, InsideEnd, OutsideEnd and BestFit; Left on a pie becomes Default.
			if (isPieOrDoughnut)
			{
				switch (instance)
				{
					case DataLabelPosition.Center:
					case DataLabelPosition.InsideEnd:
					case DataLabelPosition.OutsideEnd:
					case DataLabelPosition.BestFit:
						return instance;
					default:
						return DataLabelPosition.Default;
				}
			}

			// Chart types that matched none of the tests keep the requested position unchanged.
			return instance;
		}

		/// <summary>
		/// Returns true as soon as any font property has a value set, and false only when every
		/// property is at its default, so a font with nothing set can be left out of the output.
		/// </summary>
		public static bool ShouldSerialize(this IWorkbookFont instance)
		{
			if (instance.Bold != ExcelDefaultableBoolean.Default)
				return true;
			if (instance.ColorInfo != null)
				return true;
			// Any height of zero or more counts as set, so a negative height is what marks the
			// height as unset; a font with only Height = 200 already returns true here.
			if (instance.Height >= 0)
				return true;
			if (instance.Italic != ExcelDefaultableBoolean.Default)
				return true;
			// An empty name counts the same as a null name, so neither makes the font worth
			// writing.
			if (false == string.IsNullOrEmpty(instance.Name))
				return true;
			if (instance.Strikeout != ExcelDefaultableBoolean.Default)
				return true;
			if (instance.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default)
				return true;
			if (instance.UnderlineStyle != FontUnderlineStyle.Default)
				return true;

			return false;
		}

		/// <summary>
		/// CT_LblAlgn.Write opens the element and writes its value attribute; the WriteEndElement
		/// after it closes that element, so the two calls must stay paired.
		/// </summary>
		public static void Save(this CT_LblAlgn instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LblAlgn.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_LblOffset instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LblOffset.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Skip instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Skip.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The element is opened here with elementName and closed at the end; custUnit and
		/// builtInUnit are written in that order if both happen to be set.
		/// </summary>
		public static void Save(this CT_DispUnits instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.CustUnit != null)
				instance.CustUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/custUnit");
			if (instance.BuiltInUnit != null)
				instance.BuiltInUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/builtInUnit");
			if (instance.DispUnitsLbl != null)
				instance.DispUnitsLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispUnitsLbl");

			writer.WriteEndElement();
		}

		public static void Save(this CT_CrossBetween instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_CrossBetween.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AxisUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AxisUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_BuiltInUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BuiltInUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// A bar series; its children are written in this fixed order because the schema sequence
		/// for a series element requires it, so a new child must be inserted at its schema
		/// position.
		/// </summary>
		public static void Save(this CT_BarSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// The shared series group is written first, ahead of invertIfNegative and the rest.
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			// Boolean children take an extra prefix argument, here c, because they go through a
			// different Save overload from the complex children.
			if (instance.InvertIfNegative != null)
				instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");
			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			// Data points are written in list order, and each becomes its own dPt element.
			if (instance.DPt != null)
			{
				foreach (var point in instance.DPt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			// A bar series can carry several trendlines, each written as its own element in list
			// order.
			if (instance.Trendline != null)
			{
				foreach (var trendline in instance.Trendline)
					trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			// In this series type ErrBars is a single object rather than a list, so at most one
			// errBars element is written.
			if (instance.ErrBars != null)
				instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			// The bar shape comes after the values and before the extension list.
			if (instance.Shape != null)
				instance.Shape.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/shape");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A line series: marker replaces the bar series' invertIfNegative and picture options, and
		/// smooth is written near the end, just before the extension list.
		/// </summary>
		public static void Save(this CT_LineSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.DPt != null)
			{
				foreach (var point in instance.DPt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var trendline in instance.Trendline)
					trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			if (instance.ErrBars != null)
				instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			if (instance.Smooth != null)
				instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A pie series has explosion right after the shared group, and no trendlines or error
		/// bars.
		/// </summary>
		public static void Save(this CT_PieSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			if (instance.Explosion != null)
				instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");

			if (instance.DPt != null)
			{
				foreach (var point in instance.DPt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
			
			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Area series differ from bar series in treating ErrBars as a list, writing one errBars
		/// element per entry.
		/// </summary>
		public static void Save(this CT_AreaSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			// The Count test only skips an empty loop; the output is the same without it.
			if (instance.DPt != null && instance.DPt.Count > 0)
			{
				foreach (var point in instance.DPt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var trendline in instance.Trendline)
					trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			// Each entry in the error bar list is saved without a null check, unlike the scatter
			// series below.
			if (instance.ErrBars != null)
			{
				foreach (var errBars in instance.ErrBars)
					errBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
			}

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A surface series writes only the shared group, the categories, the values and
		/// extensions; it has no data points, labels or markers.
		/// </summary>
		public static void Save(this CT_SurfaceSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A scatter series uses xVal and yVal in place of cat and val, written after the error
		/// bars.
		/// </summary>
		public static void Save(this CT_ScatterSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.DPt != null)
			{
				foreach (var point in instance.DPt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var trendline in instance.Trendline)
					trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}
			
			// Each error bar set in the list is written in turn.
			if (instance.ErrBars != null)
			{
				foreach (var errBars in instance.ErrBars)
				{
					// Null entries in the list are skipped, so a gap in the list produces no empty
					// element.
					if (errBars != null)
						errBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
				}
			}
			if (instance.XVal != null)
				instance.XVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xVal");
			if (instance.YVal != null)
				instance.YVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yVal");
			// smooth goes after yVal and before the extension list.
			if (instance.Smooth != null)
				instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A single data point: idx first, then the formatting children in the schema's sequence
		/// order, with picture options last.
		/// </summary>
		public static void Save(this CT_DPt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");
			if (instance.InvertIfNegative != null)
				instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");
			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");
			if (instance.Bubble3D != null)
				instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");
			if (instance.Explosion != null)
				instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Three boolean flags come first, then the picture format and stack unit, in the schema's
		/// order.
		/// </summary>
		public static void Save(this CT_PictureOptions instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ApplyToFront != null)
				instance.ApplyToFront.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToFront", "c");
			if (instance.ApplyToSides != null)
				instance.ApplyToSides.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToSides", "c");
			if (instance.ApplyToEnd != null)
				instance.ApplyToEnd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToEnd", "c");

			// The picture format is written inline through CT_PictureFormat.Write rather than
			// through its own Save overload, with the same paired WriteEndElement.
			if (instance.PictureFormat != null)
			{
				CT_PictureFormat.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureFormat", instance.PictureFormat.Val);
				writer.WriteEndElement();
			}

			if (instance.PictureStackUnit != null)
			{
				CT_PictureStackUnit.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureStackUnit", instance.PictureStackUnit.Val);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// A layout element is written even when ManualLayout is null, giving an empty layout
		/// element.
		/// </summary>
		public static void Save(this CT_Layout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ManualLayout != null)
				instance.ManualLayout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The mode elements must come before the x, y, w and h values in the schema's sequence, so
		/// the mode block stays ahead of the coordinate block.
		/// </summary>
		public static void Save(this CT_ManualLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LayoutTarget != null)
				instance.LayoutTarget.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget");
			if (instance.XMode != null)
				instance.XMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xMode");
			if (instance.YMode != null)
				instance.YMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yMode");
			if (instance.WMode != null)
				instance.WMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wMode");
			if (instance.HMode != null)
				instance.HMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hMode");

			if (instance.X != null)
				instance.X.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/x");

			if (instance.Y != null)
				instance.Y.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/y");
			if (instance.W != null)
				instance.W.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/w");
			if (instance.H != null)
				instance.H.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/h");

			writer.WriteEndElement();
		}

		public static void Save(this CT_LayoutTarget instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutTarget.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_LayoutMode instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutMode.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// StrRef and Rich are alternatives; if both were set, both would be written, StrRef first.
		/// </summary>
		public static void Save(this CT_Tx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");
			if (instance.Rich != null)
				instance.Rich.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rich");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The formula F is written as a text element, followed by the cached strings.
		/// </summary>
		public static void Save(this CT_StrRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.StrCache != null)
				instance.StrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strCache");

			writer.WriteEndElement();
		}

		/// <summary>
		/// ptCount is derived from the list rather than stored, so it always matches the number of
		/// pt elements written.
		/// </summary>
		public static void Save(this CT_StrData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Pt != null)
			{
				// Example: three points give a ptCount of 3 followed by three pt elements. A null
				// list writes neither, and the string cache element stays empty.
				var ptCount = new CT_UnsignedInt { Val = (uint)instance.Pt.Count };
				ptCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

				foreach (var point in instance.Pt)
					point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_StrVal instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Idx is written as an attribute by Write, and the value text V becomes a child
			// element.
			CT_StrVal.Write(partManager, elementName, instance.Idx);

			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Layout, text, shape properties and text properties follow the schema's sequence order
		/// for a display units label.
		/// </summary>
		public static void Save(this CT_DispUnitsLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");
			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");	

			writer.WriteEndElement();
		}

		/// <summary>
		/// A scatter chart group: style and vary-colours first, then the series, labels and axis
		/// ids.
		/// </summary>
		public static void Save(this CT_ScatterChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ScatterStyle != null)
				instance.ScatterStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterStyle");
			if (instance.VaryColors != null)
				instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");
			
			// Series are written by index in list order.
			if (instance.Ser != null)
			{
				// order of ser is important
				for (int i = 0; i < instance.Ser.Count; i++)
					instance.Ser[i].Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			// Each axis id becomes its own element, written in list order after the labels.
			if (instance.AxId != null)
			{
				foreach (var axId in instance.AxId)
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");	
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_ScatterStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ScatterStyle.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Series text is either a string reference or a literal value; both are written if both
		/// are set.
		/// </summary>
		public static void Save(this CT_SerTx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");
			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Individual data labels come first, then either delete or the shared label group, then
		/// extensions.
		/// </summary>
		public static void Save(this CT_DLbls instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.DLbl != null && instance.DLbl.Count > 0)
			{
				foreach (var dLbl in instance.DLbl)
					dLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbl");
			}
			
			if (instance.Delete != null)
				instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);

			// The extension list is wrapped here by hand, and each extension is passed
			// typeof(CT_DLbls) as its owner type, unlike the generic list overload below, which
			// passes null.
			if (instance.ExtLst != null && instance.ExtLst.List.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
				foreach (var ext in instance.ExtLst.List)
					ext.Save(partManager, saveManager, writer, typeof(CT_DLbls));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Trendline children are written in the schema's sequence order, from name through to the
		/// label.
		/// </summary>
		public static void Save(this CT_Trendline instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Name != null)
				instance.Name.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/name", "c");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
			if (instance.TrendlineType != null)
				instance.TrendlineType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineType");
			if (instance.Order != null)
				instance.Order.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/order");
			if (instance.Period != null)
				instance.Period.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/period");
			if (instance.Forward != null)
				instance.Forward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/forward");
			if (instance.Backward != null)
				instance.Backward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/backward");
			if (instance.Intercept != null)
				instance.Intercept.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/intercept");
			if (instance.DispRSqr != null)
				instance.DispRSqr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispRSqr", "c");
			if (instance.DispEq != null)
				instance.DispEq.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispEq", "c");
			if (instance.TrendlineLbl != null)
				instance.TrendlineLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineLbl");

			writer.WriteEndElement();
		}

		public static void Save(this CT_Order instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Order.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Direction, bar type and value type come first, then the end-cap flag, the plus and minus
		/// data and the fixed value, then shape properties.
		/// </summary>
		public static void Save(this CT_ErrBars instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ErrDir != null)
				instance.ErrDir.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errDir");
			if (instance.ErrBarType != null)
				instance.ErrBarType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBarType");
			if (instance.ErrValType != null)
				instance.ErrValType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errValType");
			if (instance.NoEndCap != null)
				instance.NoEndCap.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/noEndCap", "c");
			if (instance.Plus != null)
				instance.Plus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plus");
			if (instance.Minus != null)
				instance.Minus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minus");
			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The data source is a choice in the schema; only one member is expected to be set, and
		/// any that are set are written in this order.
		/// </summary>
		public static void Save(this CT_AxDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.MultiLvlStrRef != null)
				instance.MultiLvlStrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrRef");
			if (instance.NumRef != null)
				instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");
			if (instance.NumLit != null)
				instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");
			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");
			if (instance.StrLit != null)
				instance.StrLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strLit");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A numeric source is either a reference or a literal; both are written if both are set.
		/// </summary>
		public static void Save(this CT_NumDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.NumRef != null)
				instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");
			if (instance.NumLit != null)
				instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");

			writer.WriteEndElement();
		}

		public static void Save(this CT_Shape_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Shape_Chart.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Custom geometry writes its six lists in the schema's order, each only when present.
		/// </summary>
		public static void Save(this CT_CustomGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.AvLst != null)
				instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");
			if (instance.GdLst != null)
				instance.GdLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gdLst");
			if (instance.AhLst != null)
				instance.AhLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahLst");
			if (instance.CxnLst != null)
				instance.CxnLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxnLst");
			if (instance.Rect != null)
				instance.Rect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rect");
			if (instance.PathLst != null)
				instance.PathLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pathLst");

			writer.WriteEndElement();
		}

		public static void Save(this CT_BlipFillProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Dpi and RotWithShape are written as attributes by Write before any child elements,
			// since attributes cannot follow children.
			CT_BlipFillProperties_DML.Write(partManager, elementName, instance.Dpi, instance.RotWithShape);
			if (instance.Blip != null)
				instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");
			if (instance.SrcRect != null)
				instance.SrcRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_PatternFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The preset pattern is an attribute; the foreground and background colours follow as
			// children.
			CT_PatternFillProperties.Write(partManager, elementName, instance.Prst);

			if (instance.FgClr != null)
				instance.FgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");
			if (instance.BgClr != null)
				instance.BgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");
			writer.WriteEndElement();
		}

		/// <summary>
		/// The effect list's children keep the schema's fixed order from blur to soft edge.
		/// </summary>
		public static void Save(this CT_EffectList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Blur != null)
				instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");
			if (instance.FillOverlay != null)
				instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");
			if (instance.Glow != null)
				instance.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");
			if (instance.InnerShdw != null)
				instance.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");
			if (instance.OuterShdw != null)
				instance.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");
			if (instance.PrstShdw != null)
				instance.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");
			if (instance.Reflection != null)
				instance.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");
			if (instance.SoftEdge != null)
				instance.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");

			writer.WriteEndElement();
		}

		public static void Save(this CT_EffectContainer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Name and Type are attributes of the container; the effects inside come from the
			// shared group.
			CT_EffectContainer.Write(partManager, elementName, instance.Name, instance.Type);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Camera and light rig come before backdrop and extensions, as the schema sequence
		/// requires.
		/// </summary>
		public static void Save(this CT_Scene3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Camera != null)
				instance.Camera.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/camera");
			if (instance.LightRig != null)
				instance.LightRig.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lightRig");
			if (instance.Backdrop != null)
				instance.Backdrop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/backdrop");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		public static void Save(this CT_Shape3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The four numeric and material values are attributes; the bevels and colours follow
			// as children.
			CT_Shape3D.Write(partManager, elementName, instance.ContourW, instance.ExtrusionH, instance.PrstMaterial, instance.Z);
			
			if (instance.BevelT != null)
				instance.BevelT.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelT");
			if (instance.BevelB != null)
				instance.BevelB.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelB");
			if (instance.ExtrusionClr != null)
				instance.ExtrusionClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extrusionClr");
			if (instance.ContourClr != null)
				instance.ContourClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/contourClr");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// An extension list element is always written here, empty if Group is null.
		/// </summary>
		public static void Save(this CT_OfficeArtExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);

			writer.WriteEndElement();
		}

		public static void Save(this CT_GeomGuideList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// Guides go inside an inner list element that is opened only when there is at least
			// one guide.
			if (instance.Gd != null && instance.Gd.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/gdLst", "a");
				foreach (var g in instance.Gd)
					g.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// These transforms carry no data, so each is written as an empty element.
		/// </summary>
		public static void Save(this CT_ComplementTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_InverseTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_GrayscaleTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_GammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_InverseGammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Blip_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// CState is the blip's attribute; the effect children then follow in a fixed order,
			// each only when set.
			CT_Blip_DML.Write(partManager, elementName, instance.CState);
			if (instance.AlphaBiLevel != null)
				instance.AlphaBiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel");
			if (instance.AlphaCeiling != null)
				instance.AlphaCeiling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling");
			if (instance.AlphaFloor != null)
				instance.AlphaFloor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor");
			if (instance.AlphaInv != null)
				instance.AlphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");
			if (instance.AlphaMod != null)
				instance.AlphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");
			if (instance.AlphaModFix != null)
				instance.AlphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");
			if (instance.AlphaRepl != null)
				instance.AlphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");
			if (instance.BiLevel != null)
				instance.BiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");
			if (instance.Blur != null)
				instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");
			if (instance.ClrChange != null)
				instance.ClrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");
			if (instance.ClrRepl != null)
				instance.ClrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");
			if (instance.Duotone != null)
				instance.Duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");
			if (instance.FillOverlay != null)
				instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");
			if (instance.Grayscl != null)
				instance.Grayscl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");
			if (instance.Hsl != null)
				instance.Hsl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hsl");
			if (instance.Lum != null)
				instance.Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");
			if (instance.Tint != null)
				instance.Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaBiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The threshold is written as an attribute and the element has no children.
			CT_AlphaBiLevelEffect.Write(partManager,elementName, instance.Thresh);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Ceiling and floor effects carry no data and are written as empty elements.
		/// </summary>
		public static void Save(this CT_AlphaCeilingEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaFloorEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaInverseEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaModulateFixedEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The amount is the only attribute; the paired WriteEndElement closes the element
			// Write opened.
			CT_AlphaModulateFixedEffect.Write(partManager, elementName, instance.Amt);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaReplaceEffect.Write(partManager, elementName, instance.A);
			writer.WriteEndElement();
		}

		public static void Save(this CT_BiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BiLevelEffect.Write(partManager, elementName, instance.Thresh);
			writer.WriteEndElement();
		}

		public static void Save(this CT_BlurEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Grow and Rad are both attributes of the blur element.
			CT_BlurEffect.Write(partManager, elementName, instance.Grow, instance.Rad);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ColorChangeEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// UseA is an attribute; the from and to colours follow as children in that order.
			CT_ColorChangeEffect.Write(partManager, elementName, instance.UseA);
			if (instance.ClrFrom != null)
				instance.ClrFrom.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrFrom");
			if (instance.ClrTo != null)
				instance.ClrTo.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrTo");
			writer.WriteEndElement();
		}

		public static void Save(this CT_ColorReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_DuotoneEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_FillOverlayEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_FillOverlayEffect.Write(partManager, elementName, instance.Blend);
            if (instance.Group != null)
            {
                // The Group member of this class may not be set in OOXML documents generated by Open
                // Office XML SDK, based on the XSD, so check for setup before trying to serialize.
                instance.Group.Save(partManager, saveManager, writer);
            }
			writer.WriteEndElement();
		}

		public static void Save(this CT_GrayscaleEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_HSLEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_HSLEffect.Write(partManager, elementName, instance.Hue, instance.Lum, instance.Sat);
			writer.WriteEndElement();
		}

		public static void Save(this CT_EffectReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_EffectReference.Write(partManager, elementName, instance.Ref);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AlphaOutsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaOutsetEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		}

		public static void Save(this CT_BlendEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BlendEffect.Write(partManager, elementName, instance.Blend);
            if (instance.Cont != null)
            {
                // The Cont member of this class may not be set in OOXML documents generated by Open
                // Office XML SDK, based on the XSD, so check for setup before trying to serialize. Also,
                // the xsd:element for this class is incorrectly pluralized, and this code specified the correct
                // name based on the class name
                instance.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");
            }
			writer.WriteEndElement();
		}

		public static void Save(this CT_FillEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_GlowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_GlowEffect.Write(partManager, elementName, instance.Rad);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_InnerShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer,string elementName)
		{
			// Blur radius, direction and distance are attributes; the shadow colour comes from the
			// group child.
			CT_InnerShadowEffect.Write(partManager, elementName, instance.BlurRad, instance.Dir, instance.Dist);
			if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_OuterShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// All nine outer shadow settings go through Write as attributes, and the colour comes
			// from the group.
			CT_OuterShadowEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.Kx, instance.Ky, instance.RotWithShape, instance.Sx, instance.Sy);
			if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_PresetShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PresetShadowEffect.Write(partManager, elementName, instance.Dir, instance.Dist, instance.Prst);
			if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ReflectionEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// A reflection has attributes only, so no child is written between Write and the
			// close.
			CT_ReflectionEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.EndA, instance.EndPos, instance.FadeDir, instance.Kx, instance.Ky, instance.RotWithShape, instance.StA, instance.StPos, instance.Sx, instance.Sy);
			writer.WriteEndElement();
		}

		public static void Save(this CT_RelativeOffsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_RelativeOffsetEffect.Write(partManager, elementName, instance.Tx, instance.Ty);
			writer.WriteEndElement();
		}

		public static void Save(this CT_SoftEdgesEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SoftEdgesEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Each dash stop becomes a ds child; an empty or null list gives an empty element.
		/// </summary>
		public static void Save(this CT_DashStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Ds != null && instance.Ds.Count > 0)
			{
				foreach (var stop in instance.Ds)
					stop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ds");
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Round and bevel joins carry no data and are written as empty elements.
		/// </summary>
		public static void Save(this CT_LineJoinRound instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_LineJoinBevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Camera instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Field of view, zoom and preset are attributes; an optional rotation child follows.
			CT_Camera.Write(partManager, elementName, instance.Fov, instance.Zoom, instance.Prst);
			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");
			writer.WriteEndElement();
		}

		public static void Save(this CT_LightRig instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Direction and rig are attributes, followed by an optional rotation.
			CT_LightRig.Write(partManager, elementName, instance.Dir, instance.Rig);
			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");
			writer.WriteEndElement();
		}

		/// <summary>
		/// Anchor, normal and up vectors follow the schema's order, then extensions.
		/// </summary>
		public static void Save(this CT_Backdrop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Anchor != null)
				instance.Anchor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/anchor");
			if (instance.Norm != null)
				instance.Norm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/norm");
			if (instance.Up != null)
				instance.Up.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/up");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		public static void Save(this CT_SphereCoords instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Latitude, longitude and revolution are all attributes; the element has no children.
			CT_SphereCoords.Write(partManager, elementName, instance.Lat, instance.Lon, instance.Rev);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Point3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Point3D.Write(partManager, elementName, instance.X, instance.Y, instance.Z);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Vector3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Vector3D.Write(partManager, elementName, instance.Dx, instance.Dy, instance.Dz);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Bevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Bevel.Write(partManager, elementName, instance.H, instance.Prst, instance.W);
			writer.WriteEndElement();
		}

		/// <summary>
		/// A colour wrapper holds one colour choice through its group.
		/// </summary>
		public static void Save(this CT_Color_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_PictureFormat instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureFormat.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_PictureStackUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureStackUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}		

		public static void Save(this CT_Marker_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// A marker set only by Val is written in its boolean form and the method returns at
			// once, so symbol, size and shape properties on the same object are not written.
			if (instance.Val != null)
			{
				CT_Marker_Chart.WriteBoolean(partManager, elementName, instance.Val.Value);
				writer.WriteEndElement();
				return;
			}

			// Otherwise the full marker element is written with its children in the schema's
			// order.
			writer.WriteStartElement(elementName);

			if (instance.Symbol != null)
				instance.Symbol.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/symbol");
			if (instance.Size != null)
				instance.Size.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/size");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_MarkerStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_MarkerStyle.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_MarkerSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_MarkerSize.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// A single label: idx, then delete, then the shared label group, then extensions.
		/// </summary>
		public static void Save(this CT_DLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			
			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");
			if (instance.Delete != null)
				instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);

			// Here ExtLst is counted directly, while CT_DLbls reaches the list through
			// ExtLst.List; each extension is passed typeof(CT_DLbl) as its owner type.
			if (instance.ExtLst != null && instance.ExtLst.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
				foreach (var ext in instance.ExtLst)
					ext.Save(partManager, saveManager, writer, typeof(CT_DLbl));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_NumFmt_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The format code and the source-linked flag are both attributes.
			CT_NumFmt_Chart.Write(partManager, elementName, instance.FormatCode, instance.SourceLinked);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Body properties and the list style come before the paragraphs, which are written in list
		/// order.
		/// </summary>
		public static void Save(this CT_TextBody_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.BodyPr != null)
				instance.BodyPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bodyPr");
			if (instance.LstStyle != null)
				instance.LstStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lstStyle");

			if (instance.P != null)
			{
				foreach (var p in instance.P)
					p.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/p");
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_DLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_DLblPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ChartLines instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextListStyle_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.DefPPr != null)
				instance.DefPPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defPPr");
			if (instance.Lvl1pPr != null)
				instance.Lvl1pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr");
			if (instance.Lvl2pPr != null)
				instance.Lvl2pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr");
			if (instance.Lvl3pPr != null)
				instance.Lvl3pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr");
			if (instance.Lvl4pPr != null)
				instance.Lvl4pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr");
			if (instance.Lvl5pPr != null)
				instance.Lvl5pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr");
			if (instance.Lvl6pPr != null)
				instance.Lvl6pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr");
			if (instance.Lvl7pPr != null)
				instance.Lvl7pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr");
			if (instance.Lvl8pPr != null)
				instance.Lvl8pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr");
			if (instance.Lvl9pPr != null)
				instance.Lvl9pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr");
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextParagraph_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

			// Runs are saved without an element name, so each run chooses its own element.
			if (instance.Runs != null)
			{
				foreach (var r in instance.Runs)
					r.Save(partManager, saveManager, writer);
			}

			// endParaRPr is written after the runs here.
			if (instance.EndParaRPr != null)
				instance.EndParaRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_PresetTextShape instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PresetTextShape.Write(partManager, elementName, instance.Prst);
			// Unlike most lists here, the avLst wrapper is written whenever the list is non-null,
			// even when it is empty.
			if (instance.AvLst != null)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
				foreach (var guide in instance.AvLst)
					guide.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextNoAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextNormalAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Font scale and line spacing reduction are attributes of the autofit element.
			CT_TextNormalAutofit.Write(partManager, elementName, instance.FontScale, instance.LnSpcReduction);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextShapeAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_FlatText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_FlatText.Write(partManager, elementName, instance.Z);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Spacing is either a percentage or a point value; both are written if both are set.
		/// </summary>
		public static void Save(this CT_TextSpacing instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpcPct != null)
				instance.SpcPct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPct");
			if (instance.SpcPts != null)
				instance.SpcPts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPts");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBulletColorFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBulletSizeFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBulletSizePercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextBulletSizePercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBulletSizePoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextBulletSizePoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBulletTypefaceFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextNoBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextAutonumberBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextAutonumberBullet.Write(partManager, elementName, instance.StartAt, instance.Type);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextCharBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextCharBullet.Write(partManager, elementName, instance.Char);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextBlipBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Blip != null)
				instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextTabStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// Tab stops go inside an inner list element opened only when at least one exists.
			if (instance.Tab != null && instance.Tab.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");
				foreach (var tab in instance.Tab)
					tab.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextSpacingPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextSpacingPercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextSpacingPoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextSpacingPoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextTabStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextTabStop.Write(partManager, elementName, instance.Algn, instance.Pos);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextUnderlineLineFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextUnderlineFillFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextUnderlineFillGroupWrapper instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TextParagraphProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Indent, Lvl, MarL and MarR are cast to int? for Write; every paragraph property in
			// this call is written as an attribute.
			CT_TextParagraphProperties_DML.Write(partManager, elementName, instance.Algn, instance.DefTabSz, instance.EaLnBrk, instance.FontAlgn, instance.HangingPunct, (int?)instance.Indent, instance.LatinLnBrk, (int?)instance.Lvl, (int?)instance.MarL, (int?)instance.MarR, instance.Rtl);

			if (instance.LnSpc != null)
				instance.LnSpc.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnSpc");
			if (instance.SpcBef != null)
				instance.SpcBef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcBef");
			if (instance.SpcAft != null)
				instance.SpcAft.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcAft");

			// The four groups hold the bullet colour, size, typeface and bullet choices, written
			// in that order after the spacing elements.
			if (instance.Group1 != null)
				instance.Group1.Save(partManager, saveManager, writer);
			if (instance.Group2 != null)
				instance.Group2.Save(partManager, saveManager, writer);
			if (instance.Group3 != null)
				instance.Group3.Save(partManager, saveManager, writer);
			if (instance.Group4 != null)
				instance.Group4.Save(partManager, saveManager, writer);

			// Tab stops come after the bullet groups and before the default run properties.
			if (instance.TabLst != null && instance.TabLst.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");
				foreach (var tab in instance.TabLst)
					tab.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				writer.WriteEndElement();
			}

			// DefRPr is written only if it is a CT_TextCharacterProperties_DML; any other runtime
			// type is skipped without error.
			var defRPr = instance.DefRPr as CT_TextCharacterProperties_DML;
			if (defRPr != null)
                defRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextLineBreak instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TextField instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Type and Id are attributes; run properties, paragraph properties and text follow as
			// children.
			CT_TextField.Write(partManager, elementName, instance.Type, instance.Id);
			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");
			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");
			if (instance.T != null)
				instance.T.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/t", "a");
			writer.WriteEndElement();
		}

		public static void Save(this CT_TrendlineType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TrendlineType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Period instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Period.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TrendlineLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");
			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");
			if (instance.NumFmt != null)
				instance.NumFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_ErrDir instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrDir.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ErrBarType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrBarType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ErrValType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrValType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		
		public static void Save(this CT_NumRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.NumCache != null)
				instance.NumCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numCache");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The first attribute argument is passed as null, so only Idx is written as an attribute.
		/// </summary>
		public static void Save(this CT_NumVal instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_NumVal.Write(partManager, elementName, null, instance.Idx);

			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The format code, then the stored point count, then the points; unlike the string cache,
		/// the count here is not recomputed from the list.
		/// </summary>
		public static void Save(this CT_NumData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.FormatCode != null)
				instance.FormatCode.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/formatCode", "c");
			if (instance.PtCount != null)
				instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

			if (instance.Pt != null && instance.Pt.Count > 0)
			{
				foreach (var pt in instance.Pt)
					pt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_MultiLvlStrRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.MultiLvlStrCache != null)
				instance.MultiLvlStrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrCache");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The point count comes before the levels; each level is written in list order.
		/// </summary>
		public static void Save(this CT_MultiLvlStrData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.PtCount != null)
				instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

			if (instance.Lvl != null && instance.Lvl.Count > 0)
			{
				foreach (var lvl in instance.Lvl)
					lvl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lvl");
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_Lvl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Pt != null)
			{
				// Points are written by index in list order.
				for (int i = 0; i < instance.Pt.Count; i++)
				{
					var pt = instance.Pt[i];
					pt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Log base, orientation, max and min follow the schema's order for scaling.
		/// </summary>
		public static void Save(this CT_Scaling instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LogBase != null)
				instance.LogBase.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/logBase");
			if (instance.Orientation != null)
				instance.Orientation.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/orientation");
			if (instance.Max != null)
				instance.Max.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/max");
			if (instance.Min != null)
				instance.Min.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/min");

			writer.WriteEndElement();
		}

		public static void Save(this CT_LogBase instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LogBase.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Orientation instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Orientation.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_AxPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AxPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Title children follow the schema's sequence: text, layout, overlay, shape properties,
		/// text properties.
		/// </summary>
		public static void Save(this CT_Title instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");
			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");
			if (instance.Overlay != null)
				instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		public static void Save(this CT_TickMark instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TickMark.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_TickLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TickLblPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Crosses instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Crosses.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_Grouping instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Grouping.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_BandFmts instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Writes nothing at all when there are no band formats, so no empty wrapper is
			// produced; the wrapper name is fixed and elementName is not used.
			if (instance.BandFmt != null && instance.BandFmt.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/bandFmts", "c");

				foreach (var fmt in instance.BandFmt)
					fmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bandFmt");

				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// A band format is its idx followed by optional shape properties.
		/// </summary>
		public static void Save(this CT_BandFmt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}
		
		public static void Save(this CT_TimeUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TimeUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		public static void Save(this CT_ExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst")
		{
			// Being an extension method, this can be called on a null list and simply returns; an
			// empty list also writes nothing.
			if (instance == null || instance.List == null || instance.List.Count == 0)
				return;

			// The element name passed in is not forwarded; the chart extension list name is always
			// used.
			Save(instance.List, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");
		}

		public static void Save(this System.Collections.Generic.List<CT_Extension> instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst")
		{
			// A null or empty list writes nothing, so no empty extLst element is produced.
			if (instance == null || instance.Count == 0)
				return;

			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
			foreach (var ext in instance)
				ext.Save(partManager, saveManager, writer, null);
			writer.WriteEndElement();
		}		
		
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012.CT_SeriesDataLabelsRange instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange")
		{
			// This range element belongs to the 2012 chart extension namespace, so it is written
			// with the c15 prefix.
			writer.WriteStartElement(elementName, "c15");

			// The formula child is written only when F has text; a null or empty F leaves the
			// range element empty.
			if (!string.IsNullOrEmpty(instance.F))
				DMLExtensions.WriteValue(instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/f", "c15");

			writer.WriteEndElement();
		}
	}
}
