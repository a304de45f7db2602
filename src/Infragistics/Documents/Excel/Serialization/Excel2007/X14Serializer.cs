/*
 * Writes conditional formatting rules as elements in the SpreadsheetML 2009 namespace, and
 * rebuilds icon set criteria from values read back from a file. The wrapper classes group
 * conditions by their worksheet regions and a pivot table flag, and MakeKey turns that pair into a
 * lookup string. The public X14Serializer.WriteCfRuleElement switches on the condition type and
 * calls the matching overload. Each overload writes a cfRule element through
 * SpreadsheetML2009Main, adds an optional f element and its type-specific children, and then
 * closes the elements it left open with WriteEndElement. The extension classes at the end go the
 * other way, filling IconCriterion objects from CfvoWrapper and IconCriterionWrapper data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Groups plain ConditionBase rules that share one set of regions.
	/// </summary>
	internal class ConditionalFormattingWrapper : ConditionalFormattingWrapperBase
	{
		public ConditionalFormattingWrapper( ReadOnlyCollection<WorksheetRegion> regions )
			: base( regions )
		{
			// The list starts empty, and callers fill it after construction.
			this.Conditions = new List<ConditionBase>();
		}

		public List<ConditionBase> Conditions { get; private set; }
	}

	/// <summary>
	/// Same grouping as ConditionalFormattingWrapper, but each entry is a ConditionX14Wrapper, so
	/// every condition carries the id it is written with.
	/// </summary>
	internal class ConditionalFormattingX14Wrapper : ConditionalFormattingWrapperBase
	{
		public ConditionalFormattingX14Wrapper( ReadOnlyCollection<WorksheetRegion> regions )
			: base( regions )
		{
			this.Conditions = new List<ConditionX14Wrapper>();
		}

		public List<ConditionX14Wrapper> Conditions { get; private set; }
	}

	/// <summary>
	/// Shared base for both groupings: the regions they apply to, plus two flags that callers set
	/// after construction.
	/// </summary>
	internal class ConditionalFormattingWrapperBase
	{
		public ConditionalFormattingWrapperBase( ReadOnlyCollection<WorksheetRegion> regions )
		{
			this.Regions = regions;
		}
	
		public bool HasNonX14Content { get; set; }

		public bool IsPivotTable { get; set; }

		public ReadOnlyCollection<WorksheetRegion> Regions { get; private set; }


		/// <summary>
		/// Utility method for making key for dictionary look ups.
		/// </summary>
		public static string MakeKey( string regions, bool isPivotTable )
		{
			// The bool is formatted with its default text, so regions "A1:B2" with isPivotTable
			// true give "A1:B2_True". Two groups collide only when both parts match.
			return string.Format( "{0}_{1}", regions, isPivotTable );
		}
	}

	/// <summary>
	/// Pairs one condition with the id and the HasNonX14Content flag that WriteCfRuleElement reads
	/// when it writes that condition.
	/// </summary>
	internal class ConditionX14Wrapper
	{
		public Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase Condition { get; set; }

		public string Id { get; set; }

		public bool HasNonX14Content { get; set; }

		public static string GenerateId()
		{
			Guid guid = System.Guid.NewGuid();

			// Format "B" gives the 32 hex digits in hyphenated groups inside braces, and ToUpper
			// makes the letters uppercase. Each call yields a new value.
			return guid.ToString( "B" ).ToUpper();
		}
	}

	internal static class X14Serializer
	{
		// Summary:
		// Generic entry point for writing a conditional formatting rule.
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, ConditionX14Wrapper wrapper )
		{
			// The wrapper's three values are unpacked here so that each overload gets only the
			// arguments it uses.
			ConditionBase condition = wrapper.Condition;
			string id = wrapper.Id;
			bool hasNonX14Content = wrapper.HasNonX14Content;

			// Each case casts with "as", so the overload gets the condition, or null if the
			// runtime type does not match the ConditionType. Condition types without a case write
			// nothing at all.
			switch ( condition.ConditionType )
			{
				case FormatConditionType.CellValue:
					X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, condition as OperatorConditionalFormat, id );
					break;
				case FormatConditionType.Expression:
					X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, condition as FormulaConditionalFormat, id );
					break;
				case FormatConditionType.ColorScale:
					X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, condition as ColorScaleConditionalFormat, id );
					break;
				case FormatConditionType.DataBar:
					// Only the data bar overload takes hasNonX14Content. The other overloads fix
					// it to false on their own.
					X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, condition as DataBarConditionalFormat, id, hasNonX14Content );
					break;
				case FormatConditionType.IconSets:
					X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, condition as IconSetConditionalFormat, id );
					break;
			}
		}

		// Summary:
		// Serializes a color scale conditional formatting rule.
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer,  ColorScaleConditionalFormat condition, string id )
		{
			ST_CfType type = ST_CfType.colorScale;
			// The flag is a constant false here, so priority is always condition.Priority and
			// stopIfTrue is always false.
			bool hasNonX14Content = false;
			int priority = hasNonX14Content == false ? condition.Priority : 0;
			bool stopIfTrue = hasNonX14Content == true ? condition.StopIfTrue : false;
			Worksheet worksheet = condition.Worksheet;
			Formula internalFormula = condition.Formula;
			// Tells the cfRule writer whether an f child will follow.
			bool hasF = internalFormula != null;

			// Color scale rules have no operator, so null goes in that argument.
			SpreadsheetML2009Main.WriteCfRuleElement( partManager
				, id
				, type
				, priority
				, stopIfTrue
				, null
				, hasF
				);

			// The f element is written only when the condition has a formula, which matches the
			// hasF value passed above.
			if ( internalFormula != null )
				ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, internalFormula );

			SpreadsheetML2009Main.WriteColorScaleElement( partManager );

			// Writes two cfvo thresholds, or three for ThreeColor, in the order minimum, midpoint,
			// maximum. The color elements below follow the same order and the same condition, so
			// each threshold has one color.
			ConditionValueExtensions.WriteCfvoElement( condition.MinimumThreshold.InternalConditionValue, partManager, saveManager, writer, condition.Worksheet, true, null );
			if ( condition.ColorScaleType == ColorScaleType.ThreeColor )
				ConditionValueExtensions.WriteCfvoElement( condition.MidpointThreshold.InternalConditionValue, partManager, saveManager, writer, condition.Worksheet, true, null );
			ConditionValueExtensions.WriteCfvoElement( condition.MaximumThreshold.InternalConditionValue, partManager, saveManager, writer, condition.Worksheet, true, null );

			ColorInfoExtensions.WriteColorElement( condition.MinimumThreshold.FormatColorResolved, partManager, writer, worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );
			if ( condition.ColorScaleType == ColorScaleType.ThreeColor )
				ColorInfoExtensions.WriteColorElement( condition.MidpointThreshold.FormatColorResolved, partManager, writer, worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );
			ColorInfoExtensions.WriteColorElement( condition.MaximumThreshold.FormatColorResolved, partManager, writer, worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );

			// The first call closes the colorScale element and the second closes cfRule.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		// Summary:
		// Serializes a data bar conditional formatting rule.
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, DataBarConditionalFormat condition, string id, bool hasNonX14Content )
		{
			ST_CfType type = ST_CfType.dataBar;
			// When the rule also has non-x14 content, priority is written as 0 and stopIfTrue
			// comes from the condition. Otherwise the condition's priority is used and stopIfTrue
			// is false.
			int priority = hasNonX14Content == false ? condition.Priority : 0;
			bool stopIfTrue = hasNonX14Content == true ? condition.StopIfTrue : false;
			Formula internalFormula = condition.Formula;
			bool hasF = internalFormula != null;

			SpreadsheetML2009Main.WriteCfRuleElement( partManager
				, id
				, type
				, priority
				, stopIfTrue
				, null
				, hasF
				);

			if ( internalFormula != null )
				ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, internalFormula );

			bool gradient = condition.BarFillType == DataBarFillType.Gradient;
			ST_DataBarDirection dir = EnumConverter.FromDataBarDirection( condition.Direction );
			// The negative fill and border flags are true only when the negative bar reuses the
			// positive bar's colors.
			bool isNegativeFill = condition.NegativeBarFormat.BarColorType == DataBarNegativeBarColorType.SameAsPositive;
			bool isNegativeBorder = condition.NegativeBarFormat.BarBorderColorType == DataBarNegativeBarColorType.SameAsPositive;
			ST_DataBarAxisPosition axisPos = EnumConverter.FromDataBarAxisPosition( condition.AxisPosition );

			// The fill percentages are cast to UInt32 for the attribute writer.
			SpreadsheetML2009Main.WriteDatabarElement( partManager
				, (UInt32)condition.FillPercentMin
				, (UInt32)condition.FillPercentMax
				, condition.ShowValue
				, condition.ShowBorder
				, gradient
				, dir
				, isNegativeFill
				, isNegativeBorder
				, axisPos
				);

			// Exactly two cfvo elements are written here, for the minimum and the maximum.
			ConditionValueExtensions.WriteCfvoElement( condition.MinPoint, partManager, saveManager, writer, condition.Worksheet, true, null );
			ConditionValueExtensions.WriteCfvoElement( condition.MaxPoint, partManager, saveManager, writer, condition.Worksheet, true, null );

			// A border color is written only when borders are shown.
			if ( condition.ShowBorder )
				ColorInfoExtensions.WriteColorElement( condition.BarBorderColorResolved, partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor" );

			// Explicit negative colors are written only for the Color type. SameAsPositive was
			// already expressed through the two flags passed to WriteDatabarElement.
			if ( condition.NegativeBarFormat.BarColorType == DataBarNegativeBarColorType.Color )
				ColorInfoExtensions.WriteColorElement( condition.NegativeBarFormat.BarColorResolved, partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor" );

			if ( condition.NegativeBarFormat.BarBorderColorType == DataBarNegativeBarColorType.Color )
				ColorInfoExtensions.WriteColorElement( condition.NegativeBarFormat.BarBorderColorResolved, partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor" );

			// The axis color element is left out when AxisColor is null.
			if ( condition.AxisColor != null )
				ColorInfoExtensions.WriteColorElement( condition.AxisColor, partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor" );

			// Closes the dataBar element and then cfRule.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		// Summary:
		// Serializes an icon set conditional formatting rule.
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, IconSetConditionalFormat condition, string id )
		{
			ST_CfType type = ST_CfType.iconSet;
			bool hasNonX14Content = false;
			int priority = hasNonX14Content == false ? condition.Priority : 0;
			bool stopIfTrue = hasNonX14Content == true ? condition.StopIfTrue : false;
			Formula internalFormula = condition.Formula;
			bool hasF = internalFormula != null;

			SpreadsheetML2009Main.WriteCfRuleElement( partManager
				, id
				, type
				, priority
				, stopIfTrue
				, null
				, hasF
				);

			if ( internalFormula != null )
				ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, internalFormula );

			// Converts the icon set enum to the schema value before writing.
			ST_IconSetType iconSet = Utilities.FromFormatConditionIconSet( condition.IconSet );
			bool custom = condition.IsCustom;

			// The iconSet element comes from the SpreadsheetMLMain writer, but it is given the
			// 2009 namespace URI so that it lands in the same namespace as the rest of the rule.
			SpreadsheetMLMain.WriteIconSetElement( partManager
				, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/iconSet"
				, iconSet
				, null
				, null
				, condition.ShowValue
				, custom
				);

			Worksheet ws = condition.Worksheet;

			// Writes one cfvo per criterion in collection order. Each one carries whether its
			// comparison is greater-or-equal.
			for ( int i = 0; i < condition.IconCriteria.Count; i++ )
			{
				IconCriterion criterion = condition.IconCriteria[i];
				bool greaterOrEqual = criterion.Comparison == ThresholdComparison.GreaterEqual;
				ConditionValueExtensions.WriteCfvoElement( criterion.InternalConditionValue, partManager, saveManager, writer, ws, true, greaterOrEqual );
			}

			bool isReverse = condition.IsReverseOrder;
			// When the order is reversed with three criteria, the loop starts at 2, steps by -1
			// and stops at -1, so it visits 2, 1, 0. Forward order visits 0, 1, 2 and stops at
			// Count.
			int startIndex = isReverse == false ? 0 : condition.IconCriteria.Count - 1;
			int endIndex = isReverse == false ? condition.IconCriteria.Count : -1;
			int directionStep = isReverse == false ? 1 : -1;

			// The loop test uses != rather than <, so that it also works for the descending walk.
			// With no criteria, forward order starts at 0 and ends at 0, and reversed order starts
			// at -1 and ends at -1, so no icons are written in either case.
			for ( int index = startIndex; index != endIndex; index += directionStep )
			{
				IconCriterion icon = condition.IconCriteria[index];
				FormatConditionIconSet formatConditionIconSet = icon.IconSet;
				// NoCellIcon becomes index 0 under the _NoIcons set. Any other icon is looked up
				// with GetIndexOfIcon, which can rewrite formatConditionIconSet through ref. The
				// set written on the next line therefore matches the set the icon was found in.
				uint iconIndex = icon.Icon == FormatConditionIcon.NoCellIcon ? 0 : (uint)IconSetConditionalFormat.GetIndexOfIcon( icon.Icon, ref formatConditionIconSet );
				ST_IconSetType iconSetType = icon.Icon == FormatConditionIcon.NoCellIcon ? ST_IconSetType._NoIcons : Utilities.FromFormatConditionIconSet( formatConditionIconSet );

				SpreadsheetML2009Main.WriteCfIconElement( partManager, iconSetType, iconIndex );
				// Closes each cfIcon element right after it is written.
				writer.WriteEndElement();
			}

			// Closes the iconSet element and then cfRule.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		// Summary:
		// Serializes an operator conditional formatting rule.
		[SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Can't do anything about it." )]
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, OperatorConditionalFormat condition, string id )
		{
			bool hasNonX14Content = false;
			ST_CfType type = ST_CfType.cellIs;
			int priority = hasNonX14Content == false ? condition.Priority : 0;
			bool stopIfTrue = hasNonX14Content == true ? condition.StopIfTrue : false;
			// Maps the object model operator to the schema enum, which the cfRule element needs
			// for cellIs rules.
			ST_ConditionalFormattingOperator oper = EnumConverter.FromOperator( condition.Operator );

			// An operator is supplied here, and null goes where the other overloads pass hasF.
			SpreadsheetML2009Main.WriteCfRuleElement( partManager
				, id
				, type
				, priority
				, stopIfTrue
				, oper
				, null
				);

			// Both operands are always passed on, one f element per call.
			ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Operand1 );
			ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Operand2 );

			// The differential format goes in a dxf element in the 2009 namespace, and only when
			// the condition has one.
			if ( condition.CellFormatData != null )
				ObjectModelStylesPartManager.SaveDxfElementHelper( partManager, saveManager, condition.CellFormatData, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dxf" );

			// Only cfRule needs closing here, because no container element was opened inside it.
			writer.WriteEndElement();
		}

		// Summary:
		// Serializes a formula conditional formatting rule.
		[SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Can't do anything about it." )]
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, FormulaConditionalFormat condition, string id )
		{
			bool hasNonX14Content = false;
			ST_CfType type = ST_CfType.expression;
			int priority = hasNonX14Content == false ? condition.Priority : 0;
			bool stopIfTrue = hasNonX14Content == true ? condition.StopIfTrue : false;

			SpreadsheetML2009Main.WriteCfRuleElement( partManager
				, id
				, type
				, priority
				, stopIfTrue
				, null
				, null
				);

			// An expression rule always writes its formula, with no null check here.
			ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Formula );

			if ( condition.CellFormatData != null )
				ObjectModelStylesPartManager.SaveDxfElementHelper( partManager, saveManager, condition.CellFormatData, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dxf" );

			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Extension methods for <see cref="Infragistics.Documents.Excel.ConditionalFormatting.IconCriterion"/>.
	/// </summary>
	internal static class IconCriterionExtensions
	{
		// Summary:
		// Initializes this icon critera from a wrapper.
		public static void InitializeFrom( this IconCriterion instance, IconCriterionWrapper criterion, CfvoWrapper value )
		{
			// The worksheet is taken from the criterion's owner and is used to resolve the
			// threshold value.
			Worksheet ws = instance.Owner.Worksheet;

			ConditionValueExtensions.InitializeFromWrapper( instance.InternalConditionValue, value, ws );

			// Comparisons from the file become either GreaterEqual or Greater. No other comparison
			// can come out of this line.
			instance.Comparison = value.GreaterOrEqual ? ThresholdComparison.GreaterEqual : ThresholdComparison.Greater;

			FormatConditionIconSet iconSet = Utilities.ToFormatConditionIconSet( criterion.IconSet );
			// Builds the icon list for the wrapper's icon set, and the wrapper's Id indexes into
			// it.
			FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons( iconSet, false );
			int index = criterion.Id;

			// An Id outside the list is clamped to the nearest end. With 3 icons, Id 5 gives
			// Math.Min(5, 2) = 2, and Id -1 gives Math.Min(-1, 2) = -1, which Math.Max raises to
			// 0.
			if ( index < 0 || index >= icons.Length )
			{
				index = Math.Min( index, icons.Length - 1 );
				index = Math.Max( index, 0 );
			}

			instance.Icon = icons[index];
		}
	}

	/// <summary>
	/// Extension methods for <see cref="Infragistics.Documents.Excel.ConditionalFormatting.IconSetCriterionCollection"/>.
	/// </summary>
	internal static class IconSetCriterionCollectionExtensions
	{
		// Summary:
		// Initializes the collection from a list of wrapped values.
		public static void InitializeFromWrapper( this IconSetCriterionCollection instance, IList<CfvoWrapper> values, Worksheet ws )
		{
			// One criterion is built for each value read from the file, at the same position.
			IconCriterion[] criteria = new IconCriterion[values.Count];
			FormatConditionIconSet iconSet = instance.Owner.IconSet;
			// Each criterion starts with the owner's default icon at its own position, so icons[i]
			// needs at least as many icons as there are values.
			FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons( iconSet, false );

			for ( int i = 0; i < values.Count; i++ )
			{
				CfvoWrapper value = values[i];
				IconCriterion criterion = new IconCriterion( instance, i, iconSet, icons[i] );

				// The comparison comes straight from the wrapper's GreaterOrEqual flag.
				criterion.Comparison = value.GreaterOrEqual ? ThresholdComparison.GreaterEqual : ThresholdComparison.Greater;
				ConditionValueExtensions.InitializeFromWrapper( criterion.InternalConditionValue, value, ws );
				criteria[i] = criterion;
			}

			// The finished array is handed to the collection in one SetItems call, after every
			// criterion has been built.
			instance.SetItems( criteria );
		}
	}
}
