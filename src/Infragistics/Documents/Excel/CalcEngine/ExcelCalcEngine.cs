using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Drives recalculation for one workbook. It owns the dependency graph, the queue of dirty data
	/// tables, and the input-cell substitution used while filling those tables. Recalculate does
	/// nothing when called during a running recalculation.
	/// </summary>
	internal class ExcelCalcEngine
	{
		#region Member variables

		/// <summary>
		/// Number of evaluations per circular reference within one EvaluateAllReferences call.
		/// </summary>
		private readonly Dictionary<RefBase, ushort> _circularIterationCounts;
		/// <summary>
		/// Circular references still below the iteration limit after a pass; they are dirtied again
		/// and the network is re-evaluated.
		/// </summary>
		private readonly List<RefBase> _circularReferencesToReDirty;
		/// <summary>
		/// During data table evaluation a source is the table's input cell and the matching target
		/// is the cell whose value stands in for it. Both are null outside that work.
		/// </summary>
		private RefBase _columnInputCellSource;
		private RefBase _columnInputCellTarget;
		private readonly DependencyGraph _dependencyGraph;
		/// <summary>
		/// The set is replaced rather than cleared when tables are evaluated, so it cannot be
		/// readonly.
		/// </summary>
		private HashSet<WorksheetDataTable> _dirtyTables;
		private readonly HashSet<SingleTargetFormula> _evaluatedFormulasWithDynamicReferences;
		/// <summary>
		/// Starts as the shared default instance until EnsureFunctionFactoryIsNotShared swaps in a
		/// private one.
		/// </summary>
		private UltraCalcFunctionFactory _functionFactory;
		private bool _isEvaluatingDataTables;
		private bool _isRecalculating;
		/// <summary>
		/// For each table, the formula targets that name it, with one entry per formula however
		/// often the formula names the table.
		/// </summary>
		private readonly Dictionary<WorksheetTable, List<RefBase>> _referencedTableMap;
		private RefBase _rowInputCellSource;
		private RefBase _rowInputCellTarget;
		private readonly Workbook _workbook;

		#endregion // Member variables

		public ExcelCalcEngine(Workbook workbook)
		{
			this._workbook = workbook;
			this._circularIterationCounts = new Dictionary<RefBase, ushort>();
			this._circularReferencesToReDirty = new List<RefBase>();
			this._dependencyGraph = new DependencyGraph(this);
			this._dirtyTables = new HashSet<WorksheetDataTable>();
			this._evaluatedFormulasWithDynamicReferences = new HashSet<SingleTargetFormula>();
			this._functionFactory = UltraCalcFunctionFactory.Default;
			this._referencedTableMap = new Dictionary<WorksheetTable, List<RefBase>>();
		}

		#region Member methods

		/// <summary>
		/// Adds a dynamic dependency
		/// </summary>
		/// <param name="predecessor"></param>
		/// <param name="successor"></param>
		public void AddDynamicDependency(IExcelCalcReference predecessor, RefBase successor)
		{
			RefBase baseReference;
			
			// Always try to add the dependency only based on base references. NamedCalcReferenceBase derives 
			// from RefBase; therefore, if the reference is not a RefBase, just return.
			if ((baseReference = ExcelCalcEngine.GetResolvedReference(predecessor) as RefBase) == null) return;
			this._dependencyGraph.AddDynamicDependency(baseReference, successor);
		}

		/// <summary>
		/// Notifies the engine that a new formula has been added to the workbook
		/// </summary>
		/// <param name="formula"></param>
		public void AddFormula(SingleTargetFormula formula)
		{
			if (null == formula)
				return;

			// Uses the same target reference that RemoveFormula passes, so removal undoes exactly
			// this entry.
			this.UpdateReferencedTableMap(formula, formula.TargetReference, true);

			this._dependencyGraph.AddFormula(formula);
		}

		/// <summary>
		/// Marks all formula cells as dirty
		/// </summary>
		public void DirtyAllFormulas()
		{
			this._dependencyGraph.DirtyAllFormulas();
		}

		/// <summary>
		/// Marks all volatile formulas as dirty. The operation is optimized to defer the operation until the next default value request is received
		/// </summary>
		public void DirtyVolatileFormulasDelayed(
			bool clearIgnoreNextCalculatedValue = true)
		{
			// The workbook is notified only when the graph call returns false.
			if (!this._dependencyGraph.DirtyVolatileFormulasDelayed(clearIgnoreNextCalculatedValue))
			{
				this._workbook.OnVolatileFormulasDirtied();
			}
		}

		/// <summary>
		/// Marks the reference and all of its dependents as dirty if it is not already calculated
		/// then recalculates as necessary
		/// </summary>
		/// <param name="reference"></param>
		public void EnsureCalculated(RefBase reference, bool shouldCalculateDataTables)
		{
			this.Recalculate(reference, shouldCalculateDataTables);
		}

		/// <summary>
		/// Ensures that the current formula function factory instance is non-shared with ultracalc
		/// </summary>
		public void EnsureFunctionFactoryIsNotShared()
		{
			// Only the first call allocates; later calls keep the private instance.
			if (this._functionFactory == UltraCalcFunctionFactory.Default)
			{
				this._functionFactory = new UltraCalcFunctionFactory();
			}
		}

		/// <summary>
		/// If the reference has been resolved, returns the resolved reference. Otherwise, returns the reference as-is.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public static IExcelCalcReference GetResolvedReference(IExcelCalcReference reference)
		{
			RefBase baseReference = reference as RefBase;
			if (baseReference != null)
			{
				return baseReference.ResolvedReference;
			}

			return reference;
		}

		/// <summary>
		/// Whether the reference is referenced by a formula or a formula name that is used by at least
		/// one formula
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public bool IsReferenced(RefBase reference)
		{
			return this._dependencyGraph.IsReferenced(reference);
		}

		/// <summary>
		/// Marks the table as dirty and queues it for re-evaluation on the next default value retrieval
		/// </summary>
		public void NotifyDataTableModified(WorksheetDataTable dataTable)
		{
			// Values the engine writes while filling tables must not queue a table again, or each
			// evaluation would leave it dirty.
			if (this._isEvaluatingDataTables)
			{
				return;
			}

			// Being a set, a table modified several times is queued once.
			this._dirtyTables.Add(dataTable);
		}

		/// <summary>
		/// Removes the data table from the dirty tables list
		/// </summary>
		/// <param name="dataTable"></param>
		public void NotifyDataTableRemoved(WorksheetDataTable dataTable)
		{
			this._dirtyTables.Remove(dataTable);
		}

		/// <summary>
		/// Notifies the engine that a shared reference has been changed
		/// </summary>
		/// <param name="changedReference"></param>
		/// <param name="action"></param>
		public void NotifyNamedReferenceChange(NamedCalcReferenceBase changedReference, ReferenceActionCode action)
		{
		    // Action codes other than Create and Remove are ignored.
		    switch (action)
		    {
                case ReferenceActionCode.Create:
		            this.AddFormula(changedReference.Formula);
		            break;
                case ReferenceActionCode.Remove:
		            this.RemoveFormula(changedReference.Formula);
		            break;
		    }
		}

		/// <summary>
		/// Marks all cells referencing the table as dirty
		/// </summary>
		/// <param name="table"></param>
		public void NotifyTableDirtied(WorksheetTable table)
		{
			List<RefBase> references;
			// A table named by no formula has no entry, so there is nothing to dirty.
			if (!this._referencedTableMap.TryGetValue(table, out references))
				return;

			for (int i = 0; i < references.Count; i++)
				this._dependencyGraph.DirtyReference(references[i]);
		}

		/// <summary>
		/// Notifies the engine that a table has been removed
		/// </summary>
		/// <param name="table"></param>
		public void NotifyTableRemoved(WorksheetTable table)
		{
			// Forgets which formulas named the table; nothing is dirtied here.
			this._referencedTableMap.Remove(table);
		}

		/// <summary>
		/// Notifies the engine that a value has changed on a cell
		/// </summary>
		/// <param name="reference"></param>
		public void NotifyValueChanged(CellCalcReference reference)
		{
			if (!this._isEvaluatingDataTables)
			{
				// We set the value to Empty when we are suspended. When the value 
				// is assigned then we don't want it to dirty the data table.
				//
				WorksheetDataTable dataTable = reference.Row.GetDataTableFromExternalCellInternal(reference.ColumnIndex);
				if (null != dataTable)
					this.NotifyDataTableModified(dataTable);
			}

			{
				// If the engine is empty, there are no formulas in the engine and formulas will end up being calculated regardless 
				// of any dirty status, so we can skip the following work.
				//
				if (this._dependencyGraph.IsEmpty)
					return;

				this.DirtyVolatileFormulasDelayed();
			}

			// if the property setter passed a reference not derived from FormulaRefBase we need to create
			// the connection
			if (!reference.IsInCalcNetwork)
				_dependencyGraph.AddIfReferenced(reference);

			_dependencyGraph.DirtyReference(reference);
		}

		// Lets the Worksheet directly tell the engine which cell references are loaded.
		public void OnCachedValueLoaded(CellCalcReference calcReference, bool ignoreIsLoaded)
		{
			this._dependencyGraph.OnCachedValueLoaded(calcReference);
		}

		/// <summary>
		/// Evaluates all formulas in the network in dependency order
		/// </summary>
		public void Recalculate(bool shouldCalculateDataTables)
		{
			this.Recalculate(null, shouldCalculateDataTables);
		}

		/// <summary>
		/// Removes a dynamic dependency
		/// </summary>
		/// <param name="predecessor"></param>
		/// <param name="successor"></param>
		public void RemoveDynamicPredecessor(IExcelCalcReference predecessor, RefBase successor)
		{
			RefBase baseReference;

			// Always try to remove the dependency only based on base references. NamedCalcReferenceBase derives 
			// from RefBase; therefore, if the reference is not a RefBase, just return.
			if ((baseReference = ExcelCalcEngine.GetResolvedReference(predecessor) as RefBase) == null) return;
			this._dependencyGraph.RemoveDynamicDependency(baseReference, successor);
		}

		/// <summary>
		/// Removes the formula from the engine and all references from other cells
		/// </summary>
		/// <param name="formula"></param>
		public void RemoveFormula(SingleTargetFormula formula)
		{
			if (null == formula)
				return;

			this.UpdateReferencedTableMap(formula, formula.TargetReference, false);

			this._dependencyGraph.RemoveFormula(formula);
		}

		/// <summary>
		/// Verifies the validity of all links in the network; with verifyLinksOnly the volatile formulas waiting to be
		/// dirtied stay waiting (the caller only reads the links, e.g. whether a cell is referenced).
		/// </summary>
		public void VerifyCalcNetwork(bool verifyLinksOnly = false)
		{
			this._dependencyGraph.Verify(verifyLinksOnly);
		}

		private void AfterFormulaEvaluationCompleted(RefBase reference, ExcelCalcValue evaluatedValue)
		{
			#region Iterative circular reference calculation
			// Iteration counts are read only when iterative calculation is on; otherwise a
			// circular formula produces its error once.
			if (reference.IsInCircularity && _workbook.IterativeCalculationsEnabled)
			{
				ushort iterationCount = this.GetCircularIterationCount(reference);

				// If the number of iterations is less than the max, dirty the reference 
				// again and re-evaluate the network.
				//
				if (iterationCount < _workbook.MaxRecursionIterations)
				{
					bool maxChangeWasHit = false;

					// If a non-zero max change in iteration was specified (and we have made at least a pass or 
					// 2 in the recalc) compare the current calculated value to its previous value to determine
					// if we should recalc again.
					//
					if (iterationCount > 1)
					{
						double currentValue;
						double previousValue;

						// First convert each value to double. Not all values can be converted to doubles, and for those that
						// can't, the formula should keep recalculating to the max iterations.
						//
						if (reference.Value.ToDouble(out currentValue) && evaluatedValue.ToDouble(out previousValue))
						{
							// The conversions succeeded, so check if the numbers differ by the specified amount.
							//
							if (Math.Abs(previousValue - currentValue) < Math.Abs(_workbook.MaxChangeInIteration))
							{
								// The value has calculated to within the specified delta, so don't recalc again.
								//
								maxChangeWasHit = true;
							}
						}
					}

					// if the max change was not hit, add to the list of references to redirty.
					if (!maxChangeWasHit)
						_circularReferencesToReDirty.Add(reference);
				} 
			}
			#endregion //Iterative circular reference calculation

			// Set the calc value to the reference. This result will be returned for future
			// requests of this reference until it is dirtied again.
			reference.Value = evaluatedValue;

			// If we are in the middle of calculating cells because an input cell was changed, we don't want to 
			// send a notification here because that would be the formula cell's value, but not yet the temporary
			// value that will be assigned to the input cell in order to perform the calculation.
			if (_rowInputCellTarget == null && _columnInputCellTarget == null && reference.Row != null)
				_workbook.RaiseCellChangeNotification(reference.Row, reference.ColumnIndex);
		}

		private void CopyCalculatedValue(WorksheetRow sourceCellRow, short sourceCellColumnIndex,
			WorksheetRow targetCellRow, short targetCellColumnIndex)
		{
			CellCalcReference calcReference = sourceCellRow.GetCellCalcReference( sourceCellColumnIndex );
			CellCalcReference targetReference = targetCellRow.GetCellCalcReference( targetCellColumnIndex );

			ExcelCalcValue calcValue;
			
			// If the cell is a formula cell, assign the target the value of the source
			//
			if ( calcReference.Formula != null )
			{
				calcValue = calcReference.Formula.CalculatedValue;
			}
				// If the cell is a non-formula cell, assign the target the raw value of the source.
				//
			else
			{
				calcValue = new ExcelCalcValue( sourceCellRow.GetCellValue( sourceCellColumnIndex ) );
			}

			targetReference.Value = calcValue;

			// Dirtied after assignment so formulas that read the copied cell recompute.
			this._dependencyGraph.DirtyReference(targetReference);

			// Notify the workbook of changed cell
			//
			_workbook.RaiseCellChangeNotification( targetReference.Row, targetReference.ColumnIndex );
		}

		/// <summary>
		/// Evaluates all of the formulas until the engine is in a stable state (There are no dirty references and invalid references are no longer being requested)
		/// </summary>
		private void EvaluateAllReferences()
		{
			// Entries left by an earlier call that threw would otherwise trigger extra passes.
			this._circularReferencesToReDirty.Clear();

			while (true)
			{
				// Each pass asks the graph for a fresh evaluation order over whatever is dirty.
				// The loop ends only when a pass queues no circular reference. That is bounded
				// because counts persist across passes within this call and each reference is
				// requeued only while its count is below MaxRecursionIterations.
				using (IEnumerator<RefBase> topologicalEnumerator = this._dependencyGraph.InitializeEvaluation())
				{
					while (topologicalEnumerator.MoveNext())
					{
						this.EvaluateReference(topologicalEnumerator.Current);
					}
				}

				if (this._circularReferencesToReDirty.Count == 0)
					break;

				foreach (RefBase refToReDirty in this._circularReferencesToReDirty)
				{
					this._dependencyGraph.DirtyReference(refToReDirty);
				}


				// Clear the list of references we added to re-dirty.
				//
				this._circularReferencesToReDirty.Clear();
			}

			// Clear the dictionary of intermediate iteration counts
			//
			this._circularIterationCounts.Clear();
		}

		/// <summary>
		/// Calculates the values for the data table when there is a column input cell.
		/// </summary>
		/// <param name="dataTable">The table whose values should be calculated.</param>
		private void EvaluateFormulasForColumnInputDataTable(WorksheetDataTable dataTable)
		{
			WorksheetRowCollection rows = dataTable.Worksheet.Rows;
			WorksheetRegion inputCellRegion = dataTable.InteriorCells;
			WorksheetRegion tableCellsRegion = dataTable.CellsInTable;

			WorksheetRow headerRow = rows[ tableCellsRegion.FirstRow ];
			short associatedVarFirstColumnIndex = tableCellsRegion.FirstColumnInternal;

			// Set the input cell to the calc column input cell - This will dirty all
			// formulas that use the value of the cell.
			//
			this._columnInputCellSource = dataTable.GetColumnInputCellReference();

			// The column input cell takes the first-column value of each interior row in turn; the
			// header row's formulas are then copied into that row. Three interior rows mean three
			// full evaluations.
			for( int currentJCellIndex = inputCellRegion.FirstRow; currentJCellIndex <= inputCellRegion.LastRow; currentJCellIndex++ )
			{
				WorksheetRow correspondingVarCellRow = rows[ currentJCellIndex ];

				// Volatile formulas and the input cell are dirtied on every row so all readers
				// recompute with the new substitution.
				this._dependencyGraph.DirtyVolatileFormulas();
				this._dependencyGraph.DirtyReference( this._columnInputCellSource );

				// Set the target reference to the corresponding cell.  If the input reference is itself dependent on this cell,
				// the engine will track the dependent reference as this reference instance.
				//
				this._columnInputCellTarget = correspondingVarCellRow.GetCellCalcReference( associatedVarFirstColumnIndex );

				// Calculate the value for the cell
				//
				this.EvaluateAllReferences();

				// Not storing input cell value
				//
				for( short currentICellIndex = inputCellRegion.FirstColumnInternal; 
					currentICellIndex <= inputCellRegion.LastColumnInternal; currentICellIndex++ )
				{
					// Copy the evaluated value from the header row
					//
					this.CopyCalculatedValue( headerRow, currentICellIndex, correspondingVarCellRow, currentICellIndex );
				}

				this._columnInputCellTarget = null;
			}

			// after evaluating the cells, dirty all volatile formulas 
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference( this._columnInputCellSource );

			// Set the input cell reference to null to prevent bad references and to ensure proper behavior 
			// when multiple tables are being calculated - i.e. referencing a different table will not result in the previously
			// assigned table input cell being dirtied and recalculated (resetting the cell values)
			//
			this._columnInputCellSource = null;
		}

		/// <summary>
		/// Evaluates the formulas contained by a data table
		/// </summary>
		private void EvaluateFormulasForDataTable(WorksheetDataTable dataTable)
		{
			// A table with no worksheet or no cells has nothing to fill.
			if (dataTable.Worksheet == null || dataTable.CellsInTable == null)
			{
				return;
			}

			#region Cleanup Code

			// The finally block clears all four substitution fields, so an exception partway
			// through a table leaves no substitution active.
			try
			{

			#endregion //Cleanup Code

			// Both input cells mean a two-axis grid, one means a single axis, and neither means
			// nothing is filled.
			if ( dataTable.HasColumnInputCell )
			{
				if ( dataTable.HasRowInputCell )
					this.EvaluateFormulasForTwoInputDataTable( dataTable );
				else
					this.EvaluateFormulasForColumnInputDataTable( dataTable );
			}
			else if ( dataTable.HasRowInputCell )
			{
				this.EvaluateFormulasForRowInputDataTable( dataTable );
			}

			#region Cleanup Code

			}
			finally
			{
				// Clear the input references so that they do not keep the values they were assigned to.
				this._columnInputCellSource = null;
				this._columnInputCellTarget = null;
				this._rowInputCellSource = null;
				this._rowInputCellTarget = null;
			}

			#endregion //Cleanup Code

		}

		/// <summary>
		/// Calculates the values for the data table when there is a row input cell.
		/// </summary>
		/// <param name="dataTable">The table whose values should be calculated.</param>
		private void EvaluateFormulasForRowInputDataTable(WorksheetDataTable dataTable)
		{
			WorksheetRowCollection rows = dataTable.Worksheet.Rows;
			WorksheetRegion interiorRegion = dataTable.InteriorCells;
			WorksheetRegion tableCellsRegion = dataTable.CellsInTable;
			short headerRowFirstColIndex = tableCellsRegion.FirstColumnInternal;
			WorksheetRow headerRow = rows[ tableCellsRegion.FirstRow ];

			// Set the input cell to the calc row input cell - This will dirty all
			// formulas that use the value of the cell.
			//
			this._rowInputCellSource = dataTable.GetRowInputCellReference();

			// Each interior column's header cell stands in for the row input cell. Results come
			// from the first column of each interior row and are copied across that same row.
			for ( short iCellColIndex = interiorRegion.FirstColumnInternal;
				iCellColIndex <= interiorRegion.LastColumnInternal; iCellColIndex++ )
			{
				this._rowInputCellTarget = headerRow.GetCellCalcReference( iCellColIndex );

				this._dependencyGraph.DirtyVolatileFormulas();
				this._dependencyGraph.DirtyReference( this._rowInputCellSource );
				
				
				this.EvaluateAllReferences();
				
				
				// Not storing input cell value
				//
				for ( int jCellRowIndex = interiorRegion.FirstRow; jCellRowIndex <= interiorRegion.LastRow; jCellRowIndex++ )
				{
					WorksheetRow jCellRow = rows[ jCellRowIndex ];
					
					// Copy the evaluated value from the first column of the row
					//
					this.CopyCalculatedValue( jCellRow, headerRowFirstColIndex, jCellRow, iCellColIndex );
				}

				this._rowInputCellTarget = null;
			}

			// after evaluating the cells, dirty all volatile formulas 
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference( this._rowInputCellSource );
			
			// Set the input cell reference to null to prevent bad references and to ensure proper behavior 
			// when multiple tables are being calculated - i.e. referencing a different table will not result in the previously
			// assigned table input cell being dirtied and recalculated (resetting the cell values)
			this._rowInputCellSource = null;
		}
		
		/// <summary>
		/// Calculates the values for the data table that has both, the column and the row input cells.
		/// </summary>
		/// <param name="dataTable">The table whose values should be calculated.</param>
		private void EvaluateFormulasForTwoInputDataTable(WorksheetDataTable dataTable)
		{
			WorksheetRowCollection rows = dataTable.Worksheet.Rows;
			WorksheetRegion interiorRegion = dataTable.InteriorCells;
			WorksheetRegion tableCellsRegion = dataTable.CellsInTable;
			WorksheetRow headerRow = rows[ tableCellsRegion.FirstRow ];
			short headerRowFirstColIndex = tableCellsRegion.FirstColumnInternal;
			short interiorRegionFirstColIndex = interiorRegion.FirstColumnInternal;

			// Set the input cell to the calc column input cell - This will dirty all
			// formulas that use the value of the cell.
			//
			this._columnInputCellSource = dataTable.GetColumnInputCellReference();
			this._rowInputCellSource = dataTable.GetRowInputCellReference();

			// One full evaluation per interior cell, so 3 rows by 4 columns cost 12. The result
			// formula is the top-left cell of CellsInTable.
			for ( int jCellRowIndex = interiorRegion.FirstRow; jCellRowIndex <= interiorRegion.LastRow; jCellRowIndex++ )
			{
				WorksheetRow jCellRow = rows[ jCellRowIndex ];

				// Set the column input cell to the first element of the corresponding 
				// row that contains the interior cells in the data table.
				//
				this._columnInputCellTarget = jCellRow.GetCellCalcReference( headerRowFirstColIndex );

				// Assign the value of the data table's row axis cells to input (variable) row axis
				// cells and set the associated output cell.
				//
				for ( short iCellColIndex = interiorRegionFirstColIndex;
					iCellColIndex <= interiorRegion.LastColumnInternal; iCellColIndex++ )
				{
					this._rowInputCellTarget = headerRow.GetCellCalcReference( iCellColIndex );


					this._dependencyGraph.DirtyVolatileFormulas();
					this._dependencyGraph.DirtyReference( this._columnInputCellSource );
					this._dependencyGraph.DirtyReference( this._rowInputCellSource );

					this.EvaluateAllReferences();

					// Copy the evaluated value to the cell
					//
					this.CopyCalculatedValue( headerRow, headerRowFirstColIndex, jCellRow, iCellColIndex );


					this._rowInputCellTarget = null;
				}

				this._columnInputCellTarget = null;
			}

			// after evaluating the cells, dirty all volatile formulas 
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference( this._columnInputCellSource );
			this._dependencyGraph.DirtyReference( this._rowInputCellSource );

			// Set the input cell reference to null to prevent bad references and to ensure proper behavior 
			// when multiple tables are being calculated - i.e. referencing a different table will not result in the previously
			// assigned table input cell being dirtied and recalculated (resetting the cell values)
			this._columnInputCellSource = null;
			this._rowInputCellSource = null;
		}

		/// <summary>
		/// Evaluates the formula associated with the specified reference if its value is invalid
		/// </summary>
		/// <param name="reference"></param>
		private void EvaluateReference(RefBase reference)
		{
			// Cleared first, so the reference counts as evaluated even when it returns early
			// below.
			reference.IsDirty = false;

			// Only evaluate formulas (Let the references link back to their owners)
			if ( reference is NamedCalcReferenceBase )
				return;

			SingleTargetFormula formula = reference.Formula;

			// Should be a cell reference for all references except formula names and cse substitutions
			if (null == formula)
				return;

			// Recorded so stale dynamic references are pruned once, after the whole recalculation.
			if (formula.GetDynamicReferenceCount() != 0)
				this._evaluatedFormulasWithDynamicReferences.Add(formula);

			ExcelCalcValue evaluatedValue;

			#region Iterative circular reference calculation
			// Without iteration, a named formula in a cycle keeps a null value and a cell gets the
			// circularity error; neither is evaluated.
			if (reference.IsInCircularity && !_workbook.IterativeCalculationsEnabled)
			{
				if (GetResolvedReference(reference) is NamedCalcReferenceBase)
				{
					// Do not evaluate the reference, so that the calc value is left with null
					//
					evaluatedValue = null;
				}
				else
				{
					evaluatedValue = new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Circularity));
				}
			}
			else
			{
				evaluatedValue = formula.Evaluate(_workbook);
			} 
			#endregion //Iterative circular reference calculation

			
			#region Help for infinite recursion (iterative circular reference calculation enabled)
			// Need to know when the formula was calculated as part of a circular reference
			// so that we can recalc to the max number of iterations if requested.
			if (reference.IsInCircularity)
				this.IncrementCircularIterationCount(reference);
			#endregion //Help for infinite recursion (iterative circular reference calculation enabled)

			AfterFormulaEvaluationCompleted(reference, evaluatedValue);
		}

		private ushort GetCircularIterationCount(RefBase reference)
		{
			ushort iterationCount;
			this._circularIterationCounts.TryGetValue(reference,out iterationCount);
			return iterationCount;
		}

		private void IncrementCircularIterationCount(RefBase reference)
		{
			ushort iterationCount;
			this._circularIterationCounts.TryGetValue(reference, out iterationCount);
			// The cast wraps, so a count of 65535 becomes 0.
			this._circularIterationCounts[reference] = (ushort)(iterationCount + 1);
		}

		private void Recalculate(RefBase ensureCalculatedReference, bool shouldCalculateDataTables)
		{
			// The running recalculation already covers the work a nested call would do.
			if (this._isRecalculating)
				return;

			this._isRecalculating = true;

			// Wrapped everything in a try block so that we are guaranteed to 
			// reset the flag to false
			try
			{
				// Verification runs on every call, even when ShouldRecalculate then declines.
				this._dependencyGraph.Verify();

				if (this.ShouldRecalculate(ensureCalculatedReference, shouldCalculateDataTables))
				{
					// parse the data tables
					if (shouldCalculateDataTables && this._dirtyTables.Count > 0)
					{
						this._isEvaluatingDataTables = true;

						// reset the dirty tables collection first
						HashSet<WorksheetDataTable> dirtyTables = this._dirtyTables;
						this._dirtyTables = new HashSet<WorksheetDataTable>();
						try
						{
							foreach (WorksheetDataTable dataTable in dirtyTables)
							{
								this.EvaluateFormulasForDataTable(dataTable);
							}
						}
						finally
						{
							this._isEvaluatingDataTables = false;
						}
					}

					// for formulas, the following implementation implements the Depth-first search topological sorting algorithm
					this.EvaluateAllReferences();

					// Clear stale dynamic references for every formula evaluated that used evaluation
					// to determine its dynamic references since we may need to subscribe or unsubscribe them.
					// (Defer until after we have evaluated all references to speed up process above)
					foreach (SingleTargetFormula formula in this._evaluatedFormulasWithDynamicReferences)
						formula.ClearStaleDynamicReferences(this);
				}
			}
			finally
			{
				// Cleared in finally so formulas from a failed pass are not carried into the next
				// one.
				this._evaluatedFormulasWithDynamicReferences.Clear();
				this._isRecalculating = false;
			} 
		}

		/// <summary>
		/// A null reference always forces a full recalculation, and so does a dirty one. A clean
		/// reference forces one only when data tables are requested and the table containing it is
		/// still queued.
		/// </summary>
		private bool ShouldRecalculate(RefBase ensureCalculatedReference, bool shouldCalculateDataTables)
		{
			// if there is no ensure reference then we must recalc
			if (null == ensureCalculatedReference)
				return true;

			if (ensureCalculatedReference.IsDirty)
				return true;

			// if we are not supposed to recalculate the tables or there are no dirty tables then
			// we don't need to recalc 
			if (!shouldCalculateDataTables || this._dirtyTables.Count == 0)
				return false;

			// if the ensured reference is part of a data table and that table is dirty then
			// we need to recalculate
			WorksheetDataTable table = ensureCalculatedReference.Row.GetCellAssociatedDataTableInternal(ensureCalculatedReference.ColumnIndex);

			if (null != table)
			{
				return this._dirtyTables.Contains(table);
			}

			return false;
		}

		/// <summary>
		/// Leaves the reference untouched unless it is the very instance currently set as an input
		/// source. Identity is compared, so another instance for the same cell is not replaced. The
		/// replacement is recorded as a dynamic reference only when its value feeds the
		/// calculation.
		/// </summary>
		public void TryReplaceDataTableInputCell(ref RefBase reference)
		{
			// If the reference is one of the data table input cells, it is replaced by the current target cell.
			// When the value of the input reference will be used in calculations, the replacement is registered
			// as a dynamic reference of the formula that owns the calculation context.
			Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase replacementReference;
			if (ReferenceEquals(_columnInputCellSource, reference))
				replacementReference = _columnInputCellTarget;
			else
			if (ReferenceEquals(_rowInputCellSource, reference))
				replacementReference = _rowInputCellTarget;
			else
				return;
				

			if (reference.CalculationContext.WillUseValueInCalculations)
			{
				IExcelCalcReference formulaOwnerReference = CalculationContext.GetFormulaOwner(ref reference.CalculationContext);

				if (null != formulaOwnerReference)
					formulaOwnerReference.Formula.AddDynamicReference(replacementReference);
			}

			reference = replacementReference;
		}

		/// <summary>
		/// When removing, a table with no entry is skipped, so removal never creates entries; a
		/// list emptied by removals stays in the map. Each formula adds at most one entry per
		/// table, so a matching removal takes exactly that one out.
		/// </summary>
		private void UpdateReferencedTableMap(IExcelCalcFormula formula, RefBase baseReference, bool isAdding)
		{
			SingleTargetFormula singleTargetFormula = formula as SingleTargetFormula;

			if (singleTargetFormula == null)
				return;

			HashSet<WorksheetTable> addedTables = null;

			foreach (FormulaToken token in singleTargetFormula.PostfixTokenList)
			{
				ReferenceToken reference = token as ReferenceToken;
				if (reference == null)
					continue;

				WorksheetTable table = null;

				NameToken nameToken = reference as NameToken;
				if (nameToken != null)
				{
					table = nameToken.NamedReference as WorksheetTable;
				}
				else
				{
					StructuredTableReference tableReference = reference as StructuredTableReference;
					if (tableReference != null)
					{
						table = tableReference.TableReference as WorksheetTable;
					}
				}

				if (table == null)
					continue;

				// Check if this table was referenced multiple times within this one formula
				if (addedTables == null)
					addedTables = new HashSet<WorksheetTable>();

				// A formula naming the same table twice contributes a single entry.
				if (!addedTables.Add(table))
					continue;

				List<RefBase> baseReferences;
				if (!_referencedTableMap.TryGetValue(table, out baseReferences))
				{
					if (!isAdding)
						continue;

					baseReferences = new List<RefBase>();
					_referencedTableMap[table] = baseReferences;
				}

				if (isAdding)
					baseReferences.Add(baseReference);
				else
					baseReferences.Remove(baseReference);
			}
		}

		#endregion // Member methods

		#region Properties

		public UltraCalcFunctionFactory FunctionFactory
		{
			get { return this._functionFactory; }
		}

		public bool IsEvaluatingDataTables
		{
			get { return this._isEvaluatingDataTables; }
		}

		public bool IsRecalculating
		{
			get { return this._isRecalculating; }
		}

		#endregion // Properties
	}
}
