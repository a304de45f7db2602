using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The formulas of the given sheets and names; the two-argument form in Workbook.Join.cs gives it all the
	// workbook's worksheets and names.
	public partial class Workbook
	{
		/// <summary>
		/// Calls the callback for each formula of the cells of the worksheets among the sheets (an array formula once),
		/// with includeOwnedFormulas the formulas of their conditional formats, and for the formula of each name (with
		/// the sheet the name belongs to, null for a name of the workbook).
		/// </summary>
		internal void IterateFormulas( Action<Sheet, Formula> callback, IEnumerable<NamedReferenceBase> namedReferences,
			IEnumerable<Sheet> sheets, bool includeOwnedFormulas )
		{
			HashSet<ArrayFormula> visitedArrayFormulas = new HashSet<ArrayFormula>();

			if ( sheets != null )
			{
				foreach ( Sheet sheet in sheets )
				{
					Worksheet worksheet = sheet as Worksheet;
					if ( worksheet == null )
						continue;

					foreach ( WorksheetRow row in worksheet.Rows )
					{
						foreach ( short columnIndex in row.GetColumnIndexesWithValues() )
						{
							Formula formula = row.GetCellFormulaInternal( columnIndex );
							if ( formula == null )
								continue;

							ArrayInteriorFormula interiorFormula = formula as ArrayInteriorFormula;
							if ( interiorFormula != null )
							{
								if ( visitedArrayFormulas.Add( interiorFormula.ArrayFormula ) )
									callback( worksheet, interiorFormula.ArrayFormula );

								continue;
							}

							callback( worksheet, formula );
						}
					}

					if ( includeOwnedFormulas )
						worksheet.ConditionalFormats.IterateFormulas( ( owner, formula ) => callback( owner, formula ) );
				}
			}

			if ( namedReferences != null )
			{
				foreach ( NamedReferenceBase namedReference in namedReferences )
				{
					if ( namedReference != null && namedReference.FormulaInternal != null )
						callback( namedReference.Scope as Sheet, namedReference.FormulaInternal );
				}
			}
		}
	}
}
