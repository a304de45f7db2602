/*
 * Keeps one grid column filled row by row. Each value comes either from a supplied row function or
 * from a regex replacement on another column's text, and the cell is then coloured by the first
 * matching format rule. A per-row cache of the last source text skips the work when that text has
 * not changed. The caller must call Update for each row it wants refreshed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinGrid;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;

namespace VALSALOR.PlmJobManager.UIControls
{

	class UltraGridCalculatedColumn
	{
		private readonly UltraGridColumn calculatedColumn;
		private readonly ColumnDefinition columnDefinition;
		private readonly UltraGridRowProcessFunction processFunction;
		/// <summary>
		/// Last source text per row, keyed by the row's hash code; entries are only added or
		/// overwritten, never removed.
		/// </summary>
		private readonly Dictionary<int, string> previousSourceCellTexts;

		public UltraGridCalculatedColumn(UltraGridColumn calculatedColumn, ColumnDefinition columnDefinition, UltraGridRowProcessFunction processFunction)
		{
			this.previousSourceCellTexts = new Dictionary<int, string>();
			this.calculatedColumn = calculatedColumn;
			this.columnDefinition = columnDefinition;
			this.processFunction = processFunction;
		}

		public void Update(UltraGridRow row)
		{
			// A process function takes precedence and bypasses the regex path and the colouring.
			// Rows whose band's ToString() gives "DISRelation" are left unchanged.
			if (this.processFunction != null)
			{
				row.Cells[this.calculatedColumn].Value = this.processFunction(row);
			}
			else if (this.columnDefinition != null && !row.Band.ToString().Equals("DISRelation"))
			{
				var sourceCellText = row.Cells[this.columnDefinition.SourceColumnKey].Text;

				// The key follows the grid row, so recreated grid rows are calculated and coloured
				// again.
				int rowKey = row.GetHashCode();
				string previousSourceCellText = "";
				// The first visit records the text and a change overwrites it. An unchanged text
				// returns early, which also skips recolouring.
				if (this.previousSourceCellTexts.TryGetValue(rowKey, out previousSourceCellText))
				{
					if (sourceCellText.Equals(previousSourceCellText))
					{
						return;
					}
					else
					{
						this.previousSourceCellTexts[rowKey] = sourceCellText;
					}
				}
				else
				{
					this.previousSourceCellTexts.Add(rowKey, sourceCellText);
				}

				RegexOptions matchRegexOption = RegexOptions.None;
				if (this.columnDefinition.MatchCaseSensitive)
				{
					matchRegexOption = RegexOptions.None;
				}
				else
				{
					matchRegexOption = RegexOptions.IgnoreCase;
				}
				string resultingText = "";
				// A source that does not match gives an empty result, not the source text. For
				// example, pattern "^(\d+)-.*$" with replacement "$1" turns "42-ab" into "42",
				// while "xy" gives "".
				if (Regex.IsMatch(sourceCellText, this.columnDefinition.ResultingRegExPattern, matchRegexOption))
				{
					resultingText = Regex.Replace(sourceCellText, this.columnDefinition.ResultingRegExPattern, this.columnDefinition.ResultingReplacement, matchRegexOption);
				}

				var targetCellObject = row.Cells[this.calculatedColumn];

				// A write is skipped when the cell already equals the result, or when the cell is
				// null and the result is empty. Otherwise SetValue stores the result and
				// row.Update commits it.
				bool updateCellValue = true;
				if (object.Equals(targetCellObject.Value, resultingText))
				{
					updateCellValue = false;
				}
				if (targetCellObject.Value == null && string.IsNullOrEmpty(resultingText))
				{
					updateCellValue = false;
				}
				if (updateCellValue)
				{
					targetCellObject.SetValue(resultingText, false);
					row.Update();
				}

				// Colours are reset before the rules run, so a colour chosen for an earlier text
				// does not linger. An empty result stays black on white.
				targetCellObject.Appearance.ForeColor = Color.Black;
				targetCellObject.Appearance.BackColor = Color.White;
				if (!string.IsNullOrEmpty(resultingText))
				{
					// Rules are tried in list order and the first match wins, so their order sets
					// precedence.
					foreach (ColumnDefinitionCellFormat cellFormat in this.columnDefinition.CellFormats)
					{
						if (cellFormat.MatchCaseSensitive)
						{
							matchRegexOption = RegexOptions.None;
						}
						else
						{
							matchRegexOption = RegexOptions.IgnoreCase;
						}
						if (Regex.IsMatch(resultingText, cellFormat.ResultingRegExPattern, matchRegexOption))
						{
							targetCellObject.Appearance.ForeColor = cellFormat.ForegroundColor;
							targetCellObject.Appearance.BackColor = cellFormat.BackgroundColor;
							break;
						}
					}
				}
			}
		}
	}

}
