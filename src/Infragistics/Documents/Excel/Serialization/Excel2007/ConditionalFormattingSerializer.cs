/*
 * Writes a worksheet's conditional formats into sheet XML in two passes. The main pass emits
 * conditionalFormatting elements with cfRule children, and the Excel 2010 pass emits, inside an
 * ext element, the rules that need x14 markup. InitializeDxfs should run first: it registers each
 * format's differential style with the save manager and caches the index for GetDxfId, and without
 * it rules get a null dxfId. SaveConditionalFormatting groups conditions by region string and
 * pivot flag, writes each group, and rebuilds the shared _x14Wrappers list from fully x14 groups
 * and from wrappers the typed writers hand back. SaveConditionalFormattingX14 regroups that list
 * and writes it, so it must be called after the main pass.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Represents a serializer that serializes cell format conditional formats assigned to a worksheet.
	/// </summary>
	internal class ConditionalFormattingSerializer
	{
		#region Member Variables

		/// <summary>
		/// Maps each condition instance to the dxf index the save manager returned for its cell
		/// format; only formats with CellFormatData get an entry, and GetDxfId yields null for the
		/// rest.
		/// </summary>
		private Dictionary<ConditionalFormatBase, uint> _dxfIds;
		/// <summary>
		/// Conditions to be written in the x14 section, each with a generated id; replaced with a
		/// new list on every SaveConditionalFormatting call and null before the first one, which
		/// keeps HasX14Content false.
		/// </summary>
		private List<ConditionX14Wrapper> _x14Wrappers;

		/// <summary>
		/// Separator that joins several region references into one sqref string for the x14
		/// section; the main section passes a list of references instead.
		/// </summary>
		private static char SqRefUnionOperator = ' ';

		#endregion //Member Variables

		#region Constructor

		#region Create

		/// <summary>
		/// Creates an instance of the <see cref="ConditionalFormattingSerializer"/> if there are conditional formats.
		/// Otherwise returns null.
		/// </summary>
		/// <param name="worksheet">The <see cref="Worksheet"/> to write the conditional format for.</param>
		/// <returns>The ConditionalFormattingSerializer or null if no conditional formats.</returns>
		public static ConditionalFormattingSerializer Create(Worksheet worksheet)
		{
			// no CF's
			if (worksheet.ConditionalFormats.Count == 0)
				return null;

			// Returning null lets callers skip both passes for a sheet that has no conditional
			// formats at creation time.
			return new ConditionalFormattingSerializer(worksheet);
		}

		#endregion //Create

		#region Private

		private ConditionalFormattingSerializer(Worksheet worksheet)
		{
			this.Worksheet = worksheet;
		}

		#endregion //Private

		#endregion //Constructor

        #region Properties

        #region Worksheet

        /// <summary>
        /// The Worksheet that the conditional format is being serialized for.
        /// </summary>
        public Worksheet Worksheet
        {
            get;
            private set;
        }

        #endregion //Worksheet

        #region HasX14Content

        /// <summary>
        /// Returns true if there is any Excel 2010 content in the conditional format.
        /// </summary>
        public bool HasX14Content
        {
            get
            {
                // Becomes true only after SaveConditionalFormatting has queued at least one x14
                // wrapper; before that call the list is null.
                return _x14Wrappers != null && _x14Wrappers.Count > 0;
            }
        }

        #endregion //HasX14Content

        #endregion //Properties

        #region Methods

        #region Public

        /// <summary>
        /// Initializes the Dxf serialized styles for the conditional formats. 
        /// </summary>
        public void InitializeDxfs(WorkbookSaveManagerExcel2007 saveManager, ConditionalFormatCollection collection)
        {
            // Reusing the dictionary means a second call drops ids from an earlier call, so the
            // cache reflects only the collection passed last.
            if (_dxfIds != null)
                _dxfIds.Clear();
            else 
                _dxfIds = new Dictionary<ConditionalFormatBase, uint>();

            foreach (ConditionBase baseFormat in collection)
            {
                // Only ConditionalFormatBase entries with format data get a dxf; every other
                // condition has no entry and is written with a null dxfId.
                if (baseFormat is ConditionalFormatBase cf && cf.CellFormatData != null)
                {
                    //Adds the dxf and gets the dxf index 
                    uint dxfId = saveManager.AddDxf(cf.CellFormatData);

                    // Indexer assignment rather than Add, so a condition seen twice overwrites its
                    // id instead of throwing.
                    _dxfIds[cf] = dxfId;
                }
            }
        }

        /// <summary>
        /// Saves the cf rules to the sheet xml.
        /// </summary>
        public void SaveConditionalFormatting(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            ConditionalFormatCollection collection = this.Worksheet.ConditionalFormats;

            // group the conditions by region
            Dictionary<string, ConditionalFormattingWrapper> groupedConditions = GroupConditions(collection);

            // check to preserve Excel 2010 conditional formatting
            _x14Wrappers = new List<ConditionX14Wrapper>();

			foreach (var wrapper in groupedConditions.Values)
			{
				// A group made only of x14-only conditions gets no conditionalFormatting element
				// here; each of its conditions is queued with its own id for
				// SaveConditionalFormattingX14.
				if (!wrapper.HasNonX14Content)
				{
					//add to x14 list
					foreach (ConditionBase condition in wrapper.Conditions)
					{
						ConditionX14Wrapper newWrapper = new ConditionX14Wrapper
						{
							Condition = condition,
							Id = ConditionX14Wrapper.GenerateId(),
							HasNonX14Content = false,
						};

						_x14Wrappers.Add(newWrapper);
					}

					continue;
				}

				// write the sqref
				List<string> sqRefList = new List<string>();

				// With a null separator the helper collects the region references into sqRefList,
				// which is then handed to the element writer.
				ConditionBase.RegionsToStringHelper(this.Worksheet, wrapper.Regions, CellReferenceMode.A1, false, true, sqRefList, null);
				SpreadsheetMLMain.WriteConditionalFormattingElement(partManager, sqRefList, wrapper.IsPivotTable);

				// Conditions are written in the order GroupConditions appended them, which is
				// their collection order within the group.
				for (int i = 0; i < wrapper.Conditions.Count; i++)
				{
					ConditionX14Wrapper x14Wrapper = null;
					ConditionBase condition = wrapper.Conditions[i];
					// A typed writer returns a wrapper either instead of writing the rule (x14
					// content) or after writing it with an extLst link (data bars); null means the
					// rule is written only in this section.
					x14Wrapper = WriteCfRuleElement(partManager, saveManager, writer, condition);

					if (x14Wrapper != null)
						_x14Wrappers.Add(x14Wrapper);
				}

				// close worksheet CF element
				writer.WriteEndElement();
			}
		}

        /// <summary>
        /// Saves the x14 conditional formatting.
        /// </summary>
        public void SaveConditionalFormattingX14(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, bool writeExtLst = false)
        {
            // When the main pass queued no x14 conditions, or has not run, nothing is written, not
            // even the optional extLst.
            if (!HasX14Content)
                return;

            // When true, the ext element is wrapped in an extLst that this method also closes at
            // the end.
            if (writeExtLst)
                SpreadsheetMLMain.WriteExtLstElement(partManager);

            // The ext and conditionalFormattings elements opened here stay open across the loop
            // and are closed after it.
            SpreadsheetMLMain.WriteExtElement(partManager, "{78C0D931-6437-407d-A8EE-F0AAD7539E65}", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
            SpreadsheetML2009Main.WriteConditionalFormattingsElement(partManager);

            // Wrappers arrive in the order they were queued, not by region, so they are regrouped
            // to put conditions over the same region back under one x14 conditionalFormatting
            // element.
            Dictionary<string, ConditionalFormattingX14Wrapper> groupedConditions = GroupConditions(_x14Wrappers);

            foreach (ConditionalFormattingX14Wrapper cfWrapper in groupedConditions.Values)
            {
                SpreadsheetML2009Main.WriteConditionalFormattingElement(partManager, "http://schemas.microsoft.com/office/excel/2006/main", cfWrapper.IsPivotTable);

                foreach (ConditionX14Wrapper conditionWrapper in cfWrapper.Conditions)
                    X14Serializer.WriteCfRuleElement(partManager, saveManager, writer, conditionWrapper);

                // Here the regions are joined into a single string with SqRefUnionOperator and
                // written as an sqref element after the rules.
                string sqRef = ConditionBase.RegionsToStringHelper(this.Worksheet, cfWrapper.Regions, CellReferenceMode.A1, false, true, null, SqRefUnionOperator);
                Excel2006Main.WriteSqrefElement(partManager, sqRef);

                writer.WriteEndElement(); //cfRule
                writer.WriteEndElement(); //conditionalFormatting
            }

            writer.WriteEndElement(); //conditionalFormattings
            writer.WriteEndElement(); //ext
            // Closes the extLst opened at the start only when writeExtLst asked for it, so the
            // opening and closing calls stay balanced.
            if (writeExtLst)
                writer.WriteEndElement();
        }

		#endregion //Public

		#region Private

		/// <summary>
		/// Dispatches on ConditionType and casts to the matching concrete type; overloads are
		/// chosen by the static type of the cast, so each case reaches its typed writer. A type
		/// without a case writes nothing and returns null.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, ConditionBase condition)
		{
			switch (condition.ConditionType)
			{
				case FormatConditionType.CellValue:
					return this.WriteCfRuleElement(condition as OperatorConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.Expression:
					return this.WriteCfRuleElement(condition as FormulaConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.ColorScale:
					return this.WriteCfRuleElement(condition as ColorScaleConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.DataBar:
					return this.WriteCfRuleElement(condition as DataBarConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.Rank:
					return this.WriteCfRuleElement(condition as RankConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.IconSets:
					return this.WriteCfRuleElement(condition as IconSetConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.UniqueValues:
				case FormatConditionType.DuplicateValues:
				case FormatConditionType.Blanks:
				case FormatConditionType.NoBlanks:
				case FormatConditionType.Errors:
				case FormatConditionType.NoErrors:
					// The six rule kinds that need no extra settings share the
					// ConditionalFormatBase overload, which checks the type a second time.
					ConditionalFormatBase baseFormat = condition as ConditionalFormatBase;
					return this.WriteCfRuleElement(baseFormat, partManager, saveManager, writer);
				case FormatConditionType.TextString:
					return this.WriteCfRuleElement(condition as TextOperatorConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.TimePeriod:
					return this.WriteCfRuleElement(condition as DateTimeConditionalFormat, partManager, saveManager, writer);
				case FormatConditionType.Average:
					return this.WriteCfRuleElement(condition as AverageConditionalFormat, partManager, saveManager, writer);
				default:
					break;
			}

			return null;
		}

		/// <summary>
		/// Writes a cellIs rule with the comparison operator and up to two operand formulas. A
		/// condition with x14 content is not written here at all; it is returned as a wrapper
		/// flagged HasNonX14Content false, so it appears only in the x14 section.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(OperatorConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			// add to x14 list if has x14-only content
			if (condition.HasX14Content())
			{
				ConditionX14Wrapper x14Wrapper = new ConditionX14Wrapper
				{
					Condition = condition,
					Id = ConditionX14Wrapper.GenerateId(),
					HasNonX14Content = false
				};

				return x14Wrapper;
			}

			uint? dxfId = GetDxfId(condition);
			ST_ConditionalFormattingOperator? st_Operator = EnumConverter.FromOperator(condition.Operator);

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.cellIs, dxfId,
												 condition.Priority, condition.StopIfTrue, null, null, null, st_Operator);

			// Each operand is serialized on its own; an operand whose serialized string is null or
			// empty produces no formula element, so a one-operand comparison gets a single formula
			// child.
			string formula1 = saveManager.GetSerializableFormula(condition.Operand1);
			string formula2 = saveManager.GetSerializableFormula(condition.Operand2);

			WriteFormulaElement(partManager, writer, formula1);
			WriteFormulaElement(partManager, writer, formula2);

			writer.WriteEndElement(); //cfRule

			return null;
		}

		/// <summary>
		/// Writes an expression rule whose single formula decides the match; x14 content sends the
		/// whole rule to the x14 section, as in the cellIs writer.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(FormulaConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			// add to x14 list if has x14-only content
			if (condition.HasX14Content())
			{
				ConditionX14Wrapper x14Wrapper = new ConditionX14Wrapper
				{
					Condition = condition,
					Id = ConditionX14Wrapper.GenerateId(),
					HasNonX14Content = false
				};

				return x14Wrapper;
			}

			uint? dxfId = GetDxfId(condition);
			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.expression, dxfId,
												 condition.Priority, condition.StopIfTrue, null, null, null, null);

			string formula = saveManager.GetSerializableFormula(condition.Formula);

			WriteFormulaElement(partManager, writer, formula);

			writer.WriteEndElement(); //cfRule

			return null;
		}

		/// <summary>
		/// Average rules never take the x14 path and always return null;
		/// FromAverageConditionalFormat maps the above/below choice to three optional attributes.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(AverageConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			uint? dxfId = GetDxfId(condition);

			bool? aboveAverage;
			int? stdDev;
			bool? equalAverage;

			ConditionalFormattingSerializer.FromAverageConditionalFormat(condition, out aboveAverage, out stdDev, out equalAverage);
			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.aboveAverage, dxfId,
												 condition.Priority, condition.StopIfTrue, aboveAverage, null, null,
												 null, null, null, null, stdDev, equalAverage);

			writer.WriteEndElement(); //cfRule

			return null;
		}

		/// <summary>
		/// Writes a top10 rule. The percent and bottom flags stay null unless they are true, so
		/// only those settings are passed; the rank is cast to uint.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(RankConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			uint? dxfId = GetDxfId(condition);

			bool? percent = null;
			bool? bottom = null;
			uint rank = (uint)condition.Rank;

			if (condition.IsPercent)
				percent = true;

			if (condition.TopBottom == FormatConditionTopBottom.Bottom)
				bottom = true;

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.top10, dxfId, condition.Priority,
				condition.StopIfTrue, null, percent, bottom, null, null, null, rank);

			writer.WriteEndElement(); //cfRule

			return null;
		}

		/// <summary>
		/// Writes a text rule whose rule type and operator both come from the text operator, along
		/// with the text itself and a formula from ConditionalFormattingUtils; an empty formula is
		/// skipped.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(TextOperatorConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			uint? dxfId = GetDxfId(condition);
			FormatConditionTextOperator textOp = condition.TextOperator;

			ST_CfType st_CfType = EnumConverter.FromFormatConditionType(condition.ConditionType, textOp);
			ST_ConditionalFormattingOperator st_Operator = EnumConverter.FromFormatConditionTextOperator(textOp);

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", st_CfType, dxfId, condition.Priority,
												 condition.StopIfTrue, null, null, null, st_Operator, condition.Text);

			string formula = ConditionalFormattingUtils.GetFormula(condition);
			if (!string.IsNullOrEmpty(formula))
				WriteFormulaElement(partManager, writer, formula);

			writer.WriteEndElement();//cfRule
			return null;
		}

		/// <summary>
		/// Writes a timePeriod rule with the converted date operator and, when one is produced, the
		/// formula built by ConditionalFormattingUtils.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(DateTimeConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			uint? dxfId = GetDxfId(condition);

			ST_TimePeriod timePeriod = EnumConverter.FromFormatConditionTimePeriod(condition.DateOperator);

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.timePeriod, dxfId, condition.Priority,
				condition.StopIfTrue, null, null, null, null, null, timePeriod);

			string formula = ConditionalFormattingUtils.GetFormula(condition);
			if (!string.IsNullOrEmpty(formula))
				WriteFormulaElement(partManager, writer, formula);

			writer.WriteEndElement(); //cfRule
			return null;
		}

		/// <summary>
		/// Handles unique, duplicate, blank and error rules; any other type that reaches this
		/// overload returns null and writes nothing.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(ConditionalFormatBase condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			switch (condition.ConditionType)
			{
				case FormatConditionType.UniqueValues:
				case FormatConditionType.DuplicateValues:
				case FormatConditionType.Blanks:
				case FormatConditionType.NoBlanks:
				case FormatConditionType.Errors:
				case FormatConditionType.NoErrors:
					break;
				default:
					return null;
			}

			uint? dxfId = GetDxfId(condition);

			ST_CfType st_CfType = EnumConverter.FromFormatConditionType(condition.ConditionType);

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", st_CfType, dxfId, condition.Priority, condition.StopIfTrue);

			// Only the blank and error kinds get a formula; unique and duplicate rules are written
			// with attributes alone.
			bool writeFormula = false;

			switch (condition.ConditionType)
			{
				case FormatConditionType.Blanks:
				case FormatConditionType.NoBlanks:
				case FormatConditionType.Errors:
				case FormatConditionType.NoErrors:
					writeFormula = true;
					break;
				default:
					break;
			}

			if (writeFormula)
			{
				string formula = ConditionalFormattingUtils.GetFormula(condition);

				if (!string.IsNullOrEmpty(formula))
					WriteFormulaElement(partManager, writer, formula);
			}

			writer.WriteEndElement(); //cfRule
			return null;
		}

		/// <summary>
		/// The only typed writer here that both writes the rule and may return a wrapper. The main
		/// rule always goes out; when x14 content exists, an extLst carrying the wrapper's id is
		/// added inside the cfRule, and the wrapper is returned with HasNonX14Content true.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(DataBarConditionalFormat condition, XmlPartManagerBase partManager,
															WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			uint? dxfId = null;

			// We don't write a dxf. We write a databar with all necessary
			// formatting information.

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.dataBar,
				dxfId, condition.Priority, condition.StopIfTrue);

			string databarFormula = saveManager.GetSerializableFormula(condition.Formula);

			WriteFormulaElement(partManager, writer, databarFormula);

			// write databar element properties
			uint minLength = (uint)condition.FillPercentMin;
			// Fill percentages are cast to uint for the dataBar length attributes.
			uint maxLength = (uint)condition.FillPercentMax;
			// showValue is passed only as false; a visible value leaves it null.
			bool? showValue = null;

			if (!condition.ShowValue)
				showValue = false;

			SpreadsheetMLMain.WriteDatabarElement(partManager, minLength, maxLength, showValue);

			// start writing cfvo elements
			Worksheet ws = condition.Worksheet;

			// The dataBar children go min cfvo, max cfvo, then color, the order the spreadsheetml
			// schema defines for this element.
			ConditionValue condValue = condition.MinPoint;
			ConditionValueExtensions.WriteCfvoElement(condValue, partManager, saveManager, writer, ws, false, null);

			condValue = condition.MaxPoint;
			ConditionValueExtensions.WriteCfvoElement(condValue, partManager, saveManager, writer, ws, false, null);

			// bar color
			WriteColorElement(partManager, writer, ws, condition.BarColorResolved, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");
			// Closes the dataBar element before the extLst, which belongs to the cfRule rather
			// than the dataBar.
			writer.WriteEndElement();

			// x14 content exists so add the extLst and cfRule link
			ConditionX14Wrapper x14Wrapper = null;

			if (condition.HasX14Content())
			{
				x14Wrapper = new ConditionX14Wrapper
				{
					Condition = condition,
					Id = ConditionX14Wrapper.GenerateId(),
					HasNonX14Content = true
				};

				// The id written into the extLst is the one the queued x14 rule carries, which
				// links the two copies of the data bar.
				WriteExtLstElement(partManager, writer, x14Wrapper.Id);
			}

			writer.WriteEndElement(); //cfRule
			return x14Wrapper;
		}

		/// <summary>
		/// Icon sets with x14 content go entirely to the x14 section; otherwise an iconSet element
		/// is written with one cfvo per icon criterion, in criterion order.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(IconSetConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			if (condition.HasX14Content())
			{
				ConditionX14Wrapper x14Wrapper = new ConditionX14Wrapper
				{
					Condition = condition,
					Id = ConditionX14Wrapper.GenerateId(),
					HasNonX14Content = false
				};

				return x14Wrapper;
			}

			uint? dxfId = null;

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule", ST_CfType.iconSet, dxfId, condition.Priority, condition.StopIfTrue);

			string formula = saveManager.GetSerializableFormula(condition.Formula);

			WriteFormulaElement(partManager, writer, formula);

			// write iconset element properties
			ST_IconSetType iconSet = Utilities.FromFormatConditionIconSet(condition.IconSet);

			SpreadsheetMLMain.WriteIconSetElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/iconSet", iconSet,
				condition.IsPercentile, condition.IsReverseOrder, condition.ShowValue, false);

			Worksheet ws = condition.Worksheet;

			// write cfvo elements
			for (int i = 0; i < condition.IconCriteria.Count; i++)
			{
				var criterion = condition.IconCriteria[i];
				// gte is true only for GreaterEqual comparisons and is handed to the cfvo writer
				// for each threshold.
				bool gte = criterion.Comparison == ThresholdComparison.GreaterEqual;
				ConditionValueExtensions.WriteCfvoElement(criterion.InternalConditionValue, partManager, saveManager, writer, ws, false, gte);
			}

			writer.WriteEndElement(); //iconSet
			writer.WriteEndElement(); // cfRule

			return null;
		}

		/// <summary>
		/// Writes a two- or three-color scale. All cfvo elements come before any color, in min,
		/// mid, max order, and the midpoint appears only for ThreeColor; a two-color scale
		/// therefore gets two cfvo and two colors.
		/// </summary>
		private ConditionX14Wrapper WriteCfRuleElement(ColorScaleConditionalFormat condition, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			if (condition.HasX14Content())
			{
				ConditionX14Wrapper x14Wrapper = new ConditionX14Wrapper
				{
					Condition = condition,
					Id = ConditionX14Wrapper.GenerateId(),
					HasNonX14Content = false
				};

				return x14Wrapper;
			}

			uint? dxfId = null;
			Worksheet ws = condition.Worksheet;

			SpreadsheetMLMain.WriteCfRuleElement(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
				ST_CfType.colorScale, dxfId, condition.Priority, condition.StopIfTrue);

			string formula = saveManager.GetSerializableFormula(condition.Formula);

			WriteFormulaElement(partManager, writer, formula);

			// write color scale element
			SpreadsheetMLMain.WriteColorScaleElement(partManager);

			// write cfvo elements
			ConditionValue conditionValue = condition.MinimumThreshold.InternalConditionValue;
			ConditionValueExtensions.WriteCfvoElement(conditionValue, partManager, saveManager, writer, ws, false, null);
			if (condition.ColorScaleType == ColorScaleType.ThreeColor)
			{
				conditionValue = condition.MidpointThreshold.InternalConditionValue;
				ConditionValueExtensions.WriteCfvoElement(conditionValue, partManager, saveManager, writer, ws, false, null);
			}
			conditionValue = condition.MaximumThreshold.InternalConditionValue;
			ConditionValueExtensions.WriteCfvoElement(conditionValue, partManager, saveManager, writer, ws, false, null);

			// write color scale color elements
			ColorInfoExtensions.WriteColorElement(condition.MinimumThreshold.FormatColorResolved, partManager, writer, ws, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");
			// Colors follow the same order as the cfvo elements above, so each color pairs with
			// its threshold.
			if (condition.ColorScaleType == ColorScaleType.ThreeColor)
				ColorInfoExtensions.WriteColorElement(condition.MidpointThreshold.FormatColorResolved, partManager, writer, ws, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");
			ColorInfoExtensions.WriteColorElement(condition.MaximumThreshold.FormatColorResolved, partManager, writer, ws, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");

			writer.WriteEndElement(); //colorScale
			writer.WriteEndElement(); // cfRule
			return null;
		}

		#region Support Methods

		/// <summary>
		/// Skips a null color, so callers such as the data bar writer can pass BarColorResolved
		/// without checking it first.
		/// </summary>
		public static void WriteColorElement(XmlPartManagerBase partManager, XmlWriteManager writer, Worksheet ws, WorkbookColorInfo colorInfo, string elementName)
		{
			if (colorInfo == null)
				return;

			ColorInfoExtensions.WriteColorElement(colorInfo, partManager, writer, ws, elementName);
		}

		/// <summary>
		/// Writes an extLst with one ext element that refers to the x14 rule by id; an empty id
		/// still produces the extLst and ext but no id child.
		/// </summary>
		private void WriteExtLstElement(XmlPartManagerBase partManager, XmlWriteManager writer, string id)
		{
			SpreadsheetMLMain.WriteExtLstElement(partManager);
			SpreadsheetMLMain.WriteExtElement(partManager, "{B025F937-C7B1-47D3-B67F-A62EFF666E3E}", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
			if (!string.IsNullOrEmpty(id))
			{
				SpreadsheetML2009Main.WriteIdElement(partManager, id);
				writer.WriteEndElement(); //id
			}
			writer.WriteEndElement(); // ext
			writer.WriteEndElement(); // extLst
		}

		/// <summary>
		/// Writes a formula element with the given text and closes it; null or empty text writes
		/// nothing, so callers can pass optional formulas without checking them.
		/// </summary>
		public static void WriteFormulaElement(XmlPartManagerBase partManager, XmlWriteManager writer, string formula)
		{
			if (string.IsNullOrEmpty(formula))
				return;

			SpreadsheetMLMain.WriteFormulaElement(partManager, formula);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Buckets conditions by their A1 region string plus pivot flag, so conditions over
		/// identical ranges share one conditionalFormatting element; the first condition seen
		/// supplies the group's regions.
		/// </summary>
		private static Dictionary<string, ConditionalFormattingWrapper> GroupConditions(ConditionalFormatCollection collection)
		{
			Dictionary<string, ConditionalFormattingWrapper> groupedConditions = new Dictionary<string, ConditionalFormattingWrapper>(collection.Count);

			// split by region
			foreach (ConditionBase condition in collection)
			{
				string sqRef = condition.RegionsToString(CellReferenceMode.A1, false);
				string hashKey = ConditionalFormattingWrapperBase.MakeKey(sqRef, condition.IsPivotTable);
				ConditionalFormattingWrapper wrapper = null;

				if (!groupedConditions.TryGetValue(hashKey, out wrapper))
				{
					wrapper = new ConditionalFormattingWrapper(condition.Regions);
					wrapper.IsPivotTable = condition.IsPivotTable;
					groupedConditions.Add(hashKey, wrapper);
				}

				wrapper.Conditions.Add(condition);
			}

			// now go through each region and its conditions and see if all of the conditions
			// in the region only include x14 content. if so, add them to an x14 wrapper for
			// inclusion in a cf of their own in the x14 conditional formattings element.
			// so conditions that have both x14 and non x14 content will be serialized out
			// twice (and thus imported twice in Excel).
			foreach (ConditionalFormattingWrapper wrapper in groupedConditions.Values)
			{
				// One condition that is not X14Only is enough to mark the whole group, so the loop
				// stops at the first one.
				bool hasNonX14Content = false;
				foreach (ConditionBase condition in wrapper.Conditions)
				{
					X14Serialization serializationType = condition.X14SerializationType();
					if (serializationType != X14Serialization.X14Only)
					{
						hasNonX14Content = true;
						break;
					}
				}

				wrapper.HasNonX14Content = hasNonX14Content;
			}


			return groupedConditions;
		}

		/// <summary>
		/// Uses the same keying as the collection overload, applied to the queued x14 wrappers; no
		/// x14 check is needed because every entry already belongs in the x14 section.
		/// </summary>
		private static Dictionary<string, ConditionalFormattingX14Wrapper> GroupConditions(IList<ConditionX14Wrapper> x14List)
		{
			Dictionary<string, ConditionalFormattingX14Wrapper> groupedConditions = new Dictionary<string, ConditionalFormattingX14Wrapper>(x14List.Count);

			foreach (ConditionX14Wrapper wrapper in x14List)
			{
				ConditionBase condition = wrapper.Condition;
				string sqRef = condition.RegionsToString(CellReferenceMode.A1, false);
				string hashKey = ConditionalFormattingWrapperBase.MakeKey(sqRef, condition.IsPivotTable);
				ConditionalFormattingX14Wrapper condWrapper = null;

				if (!groupedConditions.TryGetValue(hashKey, out condWrapper))
				{
					condWrapper = new ConditionalFormattingX14Wrapper(condition.Regions);
					condWrapper.IsPivotTable = condition.IsPivotTable;
					groupedConditions.Add(hashKey, condWrapper);
				}

				condWrapper.Conditions.Add(wrapper);
			}

			return groupedConditions;
		}

		/// <summary>
		/// Returns null rather than 0 when no id is known, so a missing dxf is not confused with
		/// dxf index 0.
		/// </summary>
		private uint? GetDxfId(ConditionalFormatBase condition)
		{
			if (_dxfIds == null || condition.CellFormatData == null)
				return null;

			uint dxfId = 0;
			if (_dxfIds.TryGetValue(condition, out dxfId))
				return dxfId;

			return null;
		}

		/// <summary>
		/// Maps AboveBelow onto three optional attributes that stay null unless set. For example,
		/// EqualBelowAverage gives aboveAverage false, equalAverage true and stdDev null, while
		/// AboveStandardDeviation sets only stdDev; AboveAverage and unlisted values leave all
		/// three null.
		/// </summary>
		private static void FromAverageConditionalFormat(AverageConditionalFormat condition,
			out bool? aboveAverage, out int? stdDev, out bool? equalAverage)
		{
			aboveAverage = null;
			stdDev = null;
			equalAverage = null;
			switch (condition.AboveBelow)
			{
				case FormatConditionAboveBelow.AboveAverage:
					break;
				case FormatConditionAboveBelow.EqualAboveAverage:
				case FormatConditionAboveBelow.AboveStandardDeviation:
					if (condition.AboveBelow == FormatConditionAboveBelow.EqualAboveAverage)
					{
						equalAverage = true;
					}
					break;

				case FormatConditionAboveBelow.BelowAverage:
				case FormatConditionAboveBelow.EqualBelowAverage:
				case FormatConditionAboveBelow.BelowStandardDeviation:
					aboveAverage = false;
					if (condition.AboveBelow == FormatConditionAboveBelow.EqualBelowAverage)
						equalAverage = true;
					break;
			}

			// The deviation count is passed only for the two standard deviation choices; otherwise
			// NumericStandardDeviation is ignored.
			if (condition.AboveBelow == FormatConditionAboveBelow.AboveStandardDeviation ||
			    condition.AboveBelow == FormatConditionAboveBelow.BelowStandardDeviation)
			{
				stdDev = condition.NumericStandardDeviation;
			}
		}        
        
        /// <summary>
        /// NaN is turned into 0 and so written as "0"; other values use the invariant culture, so
        /// 1.5 is written as "1.5" even when the current culture uses a comma.
        /// </summary>
        internal static string DoubleToStringInvariant(double value)
        {
            if (double.IsNaN(value))
                value = 0;

            // Explicitly specify invariant culture here so that when writing numbers, Excel always
            // reads them as invariant culture numbers.
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Serializes the formula through the save manager and writes it as an f element; an empty
        /// result writes nothing.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager,
                                         XmlWriteManager writer, Formula formula)
        {
            string value = saveManager.GetSerializableFormula(formula);

            WriteFElement(partManager, writer, value);
        }

        /// <summary>
        /// Converts the number with DoubleToStringInvariant before writing, so NaN is written as 0.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, XmlWriteManager writer, double value)
        {
            string valueString = DoubleToStringInvariant(value);

            WriteFElement(partManager, writer, valueString);
        }

        /// <summary>
        /// Opens the f element through Excel2006Main, the writer also used for the x14 sqref,
        /// rather than SpreadsheetMLMain; null or empty values write nothing.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, XmlWriteManager writer, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            Excel2006Main.WriteFElement(partManager, value);
            writer.WriteEndElement();
        }

		#endregion Support Methods

		#endregion //Private

		#endregion //Methods
	}
}
