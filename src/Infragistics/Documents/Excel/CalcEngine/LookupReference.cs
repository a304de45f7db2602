using System;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    #region UltraCalcFunctionHLookup

    internal class UltraCalcFunctionHLookup : UltraCalcFunctionLookupBase
    {
        #region Methods

        #region Protected Methods

        #region Evaluate
        /// <summary>
        /// Evaluates the result of the function.
        /// </summary>
        /// <param name="numberStack">A <see cref="ExcelCalcNumberStack"/> containing the function parameters.</param>
        /// <param name="argumentCount">The number of arguments passed to the function. </param>
        /// <returns>The function result as an <see cref="ExcelCalcValue"/>.</returns>
        /// <remarks>
        ///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
        ///	</remarks>
        ///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
        ///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Arguments come off the stack in reverse order, so the optional fourth one must be
            // popped first when it is present.
            ExcelCalcValue rangeLookupValue = null;

            if (argumentCount == 4)
            {
                rangeLookupValue = numberStack.Pop();
            }
            ExcelCalcValue rowIndex = numberStack.Pop();
            ExcelCalcValue tableArray = numberStack.Pop();
            ExcelCalcValue lookupValue = numberStack.Pop();

            // Errors are checked in argument order, so an error in an earlier argument wins over
            // one in a later argument.
            if (lookupValue.IsError)
                return lookupValue;
            if (tableArray.IsError)
                return tableArray;
            if (rowIndex.IsError)
                return rowIndex;
            if (rangeLookupValue != null && rangeLookupValue.IsError)
                return rangeLookupValue;

            // An array as the lookup value is not supported and yields #N/A, as does a blank
            // lookup value.
            if (lookupValue.IsArray || lookupValue.IsArrayGroup)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            if (lookupValue.IsNull)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            ArrayProxy tableArrayProxy = tableArray.ToArrayProxy(false);
            double dbIndex;
            // Row numbers below 1, or values that cannot be read as numbers, give #VALUE!. A
            // fractional number is floored, so 2.9 selects the second row (index 1).
            if (rowIndex.ToDouble(out dbIndex) == false || dbIndex < 1)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            int index = (int)Math.Floor(dbIndex) - 1;

            bool sorted;
            bool parsedOk = TryParseRangeLookupArg(rangeLookupValue, out sorted);

            if (parsedOk == false)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }



            // Here the first ArrayProxy dimension is used as the column count and the second as
            // the row count, matching the [column, row] order of the indexer below.
            int columnCount = tableArrayProxy.GetLength(0);

            // A true or omitted range lookup searches approximately (matchType 1), while false
            // searches for an exact match (matchType 0).
            int foundIndex = LookupValue(tableArrayProxy.GetIterator(1, 0), lookupValue, sorted ? 1 : 0);
            // A found position past the column count is treated the same as no match.
            if (foundIndex < 0 || columnCount <= foundIndex)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            int rowCount = tableArrayProxy.GetLength(1);
            // The row index is checked only after a match is found, so an unmatched value reports
            // #N/A even when the row number is also out of range.
            if (rowCount <= index)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

            ExcelCalcValue result = tableArrayProxy[foundIndex, index];
            // The cell is flagged as a dynamic reference before its value is resolved and wrapped
            // in a new value.
            result.IsDynamicReference = true;

            object resolvedResultValue = result.GetResolvedValue();
            return new ExcelCalcValue(resolvedResultValue);
        } 
        #endregion Evaluate

        #endregion Protected Methods        

        #endregion Methods

        #region Properties

        #region Public Properties

        #region Name

				/// <summary>
				/// Gets the name of the function.
				/// </summary>
				///<remarks>
				///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
				/// </remarks>
				///<returns>A name of the function.</returns>
				public override string Name
			{
				get
				{
				return "hlookup";
				}
			}
			#endregion Name
			#endregion Public Properties

			#endregion Properties

			#region Constructors
			public UltraCalcFunctionHLookup ()
				{ }
			#endregion
		}


		#endregion
		#region UltraCalcFunctionHyperlink
		/// <summary>
		/// Returns a hyperlink that opens a document that is stored on a network server, an intranet or the Internet. 
		/// </summary>
		///<remarks>
		///	<para class="body">The HYPERLINK function creates a shortcut that opens a document stored on a network server, an intranet or the Internet.</para>
		///	<para class="body">The link location that is shown in the formula bar is the text, numeric value, or formula in the cell where the function is located. The text in the cell (the friendly name for the hyperlink), numeric value, or returned value of the formula is displayed in the formula bar. </para>
		///	</remarks>
		internal class UltraCalcFunctionHyperlink : BuiltInFunctionBase
		{
			#region Constructors
			public UltraCalcFunctionHyperlink ()
				{ }
			#endregion

			#region Methods

			#region Protected Methods
			#region Evaluate
			/// <summary>
			/// Evaluates the result of the function.
			/// </summary>
			/// <param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
			/// <param name="argumentCount">The number of arguments passed to the function.</param>
			/// <returns>A HyperlinkResult value.</returns>
			/// <remarks>
			///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
			///	</remarks>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
			protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
			{
				ExcelCalcValue friendlyName = null;
				// With two arguments the friendly name sits on top of the stack, above the link
				// location.
				if (argumentCount == 2)
				{
					friendlyName = numberStack.Pop();
				}
				ExcelCalcValue linkLocation = numberStack.Pop();

				if (linkLocation.IsError)
					return linkLocation;

				if (friendlyName != null && friendlyName.IsError)
					return friendlyName;

				string link = linkLocation.ToString();
				// Without a friendly name, the link text itself is shown.
				string text = friendlyName != null ? friendlyName.ToString() : link;

				HyperlinkResult retVal = new HyperlinkResult(link, text);
				return new ExcelCalcValue(retVal);
				}
			#endregion Evaluate
			#endregion Protected Methods

			#endregion Methods

			#region Properties

				#region Public Properties

					#region Name
					/// <summary>
					/// Gets the name of the function.
					/// </summary>
					///<remarks>
					///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
					/// </remarks>
					///<returns>A string value with the name of the function.</returns>
					public override String Name
						{
						get
							{
								return "hyperlink";
							}
						}
					#endregion Name
						
					#region MinArgs
					/// <summary>
					/// Returns 1, the minimum number of arguments required by the HYPERLINK function. 
					/// </summary>
					///<remarks>
					///		<para class="note"><b>Note:</b> This is a readonly property. </para>
					/// </remarks>
					public override int MinArgs
						{
						get
							{
								return 1;
							}
						}

					#endregion MinArgs
						
					#region MaxArgs
					/// <summary>
					/// Returns 2, the maximum number of arguments allowed by the HYPERLINK function. 
					///	</summary>
					///<remarks>
					///		<para class="note"><b>Note:</b> This is a readonly property. </para>
					/// </remarks>
					public override int MaxArgs
						{
						get
							{
								return 2;
							}
						}
					#endregion MaxArgs

				#endregion Public Properties

			#endregion Properties
		}
		#endregion UltraCalcFunctionHyperlink
		#region UltraCalcFunctionIndex

		internal class UltraCalcFunctionIndex : BuiltInFunctionBase
		{
			#region Methods

			#region Protected Methods

			#region Evaluate
			/// <summary>
			/// Evaluates the result of the function.
			/// </summary>
			/// <param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
			/// <param name="argumentCount">The number of arguments passed to the function. </param>
			/// <returns>The function result as an ExcelCalcValue.</returns>
			/// <remarks>
			///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
			///	</remarks>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
			protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
			{
				// Optional arguments are popped from the last one backwards: area, then column,
				// then row, then the array.
				ExcelCalcValue areaNum = null;
				if (argumentCount == 4)
				{
					areaNum = numberStack.Pop();
				}
				ExcelCalcValue columnNum = null;
				if (argumentCount >= 3)
				{
					columnNum = numberStack.Pop();
				}
				ExcelCalcValue rowNum = numberStack.Pop();
				ExcelCalcValue array = numberStack.Pop();

				// A reference is not rejected here even if IsError reports true; only a
				// non-reference error value is passed straight back.
				if (!array.IsReference && array.IsError)
					return array;
				if (rowNum.IsError)
					return rowNum;
				if (columnNum != null && columnNum.IsError)
					return columnNum;
				if (areaNum != null && areaNum.IsError)
					return areaNum;

				// A literal string or boolean cannot be indexed and gives #VALUE!.
				if (!array.IsReference)
				{
					if (array.IsString || array.IsBoolean)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				// Row and column numbers become zero-based offsets. An argument of 0 becomes -1,
				// which is used below to mean "the whole row or column".
				int rowOffset = rowNum.ToInt32() - 1;
				// Exel uses zero for an unspecified argument and this is *just* an offset in the end
				// so it really doesn't matter that Excel treats that as an error - we just need to
				// use the right values in the end.
				//
				int colOffset = columnNum != null ? columnNum.ToInt32() : 1;
				colOffset = colOffset - 1;

				// The area number is 1-based and defaults to the first area of a multi-area
				// reference.
				int areaIndex = areaNum != null ? areaNum.ToInt32() : 1;
				areaIndex--;

				ArrayProxy[] areas = array.ToArrayProxyGroup(false);
				// An area number past the last area gives #REF!.
				if (areaIndex >= areas.Length)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
				
				ArrayProxy resolvedArray = areas[areaIndex];

				// In the names below, arrayRowCount holds the first ArrayProxy dimension and is
				// paired with colOffset; arrayColCount holds the second and is paired with
				// rowOffset.
				int arrayRowCount = resolvedArray.GetLength(0);
				int arrayColCount = resolvedArray.GetLength(1);

				// With only a row number, a single-line array is indexed along its long side. For
				// example, INDEX of a five-long single line with 3 picks its third item. Any other
				// shape without a column number gives #REF!.
				if (columnNum == null && arrayRowCount > 1)
				{
					if (arrayColCount == 1)
					{
						// we only want to use the row if the dimensions are 1xN
						colOffset = rowOffset;
						rowOffset = 0;
					}
					else
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
				}

				// Bounds are checked before negative offsets, so a too-large index reports #REF!
				// even if the other offset is negative.
				if (arrayRowCount <= colOffset || arrayColCount <= rowOffset)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

				// Offsets below -1 come from row or column numbers below 0 and give #VALUE!.
				if (rowOffset < -1 || colOffset < -1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				if (colOffset == -1 || rowOffset == -1)
				{
					// in this case they want the whole row or column
					// so we need to take a slice of the array
					if (rowOffset == -1)
					{
						// When both numbers are 0, the whole area is returned as a copied array.
						if (colOffset == -1)
						{
							// if both offsets are -1 then we need to return a copy of
							// the array - that's what it does in excel. I realized this
							// is happening double copies it from the proxy to the new 
							// base array so our empty array may by somewhat slower than
							// in excel. tough luck
							return new ExcelCalcValue(resolvedArray.ToArray());
						}
						// slice the row at the specified index
						ExcelCalcValue[,] values = new ExcelCalcValue[1, arrayColCount];
						// The slice is built into a new 1 x N array, with the fixed index on the
						// first dimension and the loop running over the second.
						for (int col = 0; col < arrayColCount; col++)
						{
							values[0, col] = resolvedArray[colOffset, col];
						}

						return new ExcelCalcValue(values);
					}
					else
					{
						// slice the column at the specified index
						ExcelCalcValue[,] values = new ExcelCalcValue[arrayRowCount, 1];
						// The slice is built into a new N x 1 array, with the loop running over
						// the first dimension and the fixed index on the second.
						for (int row = 0; row < arrayRowCount; row++)
						{
							values[row, 0] = resolvedArray[row, rowOffset];
						}

						return new ExcelCalcValue(values);
					}
				}

				// Unlike the lookups, the element is returned as it is, without being resolved
				// into a new value.
				ExcelCalcValue result = resolvedArray[colOffset, rowOffset];
				return result;
			}
			#endregion Evaluate

			///<summary>
			///			<para class="body">
			///				When overridden in a derived class, indicates if the specified function
			///				parameter will be dereferenced by the actual function logic. This is
			///				particularly important when passing in a reference as a parameter. If
			///				the reference will be dereferenced it will allow the reference to be
			///				used directly. Otherwise it may need to be optimized into a "direct"
			///				reference which does not require tracking information for calc chain
			///				calculations.
			///			</para>
			///</summary>
			///<param name="parameterIndex">Zero-based index of the function parameter</param>
			///<returns>
			///		<para class="body">
			///			Returns true if the specified parameter will be dereferenced; otherwise returns false. 
			///			The default implementation just returns false for all parameters.
			///		</para>
			///</returns>
			/// <remarks>
			///		<para class="body">This method is called at calcing time when passing reference parameters to other functions. The override is needed specifically when a function parameter is only dereferenced within the body of the function. If an override is not provided then any reference parameters that are passed to the function are initialized into full normal references that must track dependencies related to the target cells of the reference. By overriding this method and returning true for parameters that are dereferenced explicitly then the references will passed on directly without the unnecessary additional overhead including the number stack performance improvement. If the parameter type is not passed as a reference then this method will not be called. </para>
			///		<para class="note"><b>Note: </b>It is absolutely critical that this override be correct if the function dereferences any of the parameters. If this is returned incorrectly, then the function will get an invalid reference value when attempting to access a parameter and upon the next calc will either produce incorrect or unexpected results or may produce exceptions.</para>
			///		<para class="note"><b>Note: </b>If a parameter is left null then the function should be sure to return false for that parameter. If we do not know that the parameter will be dereferenced then we need to assume that it may not be within the function or any function it passes the reference off to.</para>
			///</remarks>
			/// <seealso cref="IFunction.WillParameterBeDereferenced"/>
			internal override bool WillParameterBeDereferenced(int parameterIndex)
			{
				// The array parameter is reported as not dereferenced; the numeric parameters are
				// reported as dereferenced.
				if (parameterIndex == 0)
					return false;

				return true;
			}
			#endregion Protected Methods

			#endregion Methods

			#region Properties

			#region Public Properties
			#region Name

			/// <summary>
			/// Gets the name of the function.
			/// </summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
			/// </remarks>
			///<returns>A name of the function.</returns>
			public override string Name
			{
				get
				{
					return "index";
				}
			}
			#endregion Name

			#region MinArgs
			/// <summary>
			/// Gets the minimum number of arguments the function requires.
			/// </summary>
			///<returns>The minimum number of arguments required by the function.</returns>
			public override int MinArgs
			{
				get
				{
					return 2;
				}
			}

			#endregion MinArgs

			#region MaxArgs
			/// <summary>
			/// Gets the maximum number of arguments the function accepts.
			/// </summary>
			///<returns>The maximum number of arguments that the function can accept.</returns>
			public override int MaxArgs
			{
				get
				{
					return 4;
				}
			}

			#endregion MaxArgs
			#endregion Public Properties

			#endregion Properties

			#region Constructors
			public UltraCalcFunctionIndex ()
				{ }
			#endregion
		}
		#endregion UltraCalcFunctionIndex
		#region UltraCalcFunctionIndirect

		internal class UltraCalcFunctionIndirect : BuiltInFunctionBase
		{
			#region Methods

			#region Protected Methods

			#region Evaluate
			/// <summary>
			/// Evaluates the result of the function.
			/// </summary>
			/// <param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
			/// <param name="argumentCount">The number of arguments passed to the function. </param>
			/// <returns>The function result as an ExcelCalcValue.</returns>
			/// <remarks>
			///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
			///	</remarks>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
			protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
			{
				ExcelCalcValue a1 = null;
				if (argumentCount == 2)
				{
					a1 = numberStack.Pop();
				}
				ExcelCalcValue refString = numberStack.Pop();

				if (refString.IsError)
					return refString;
				if (a1 != null && a1.IsError)
					return a1;

				string rs = refString.ToString();

				// An omitted second argument means A1-style text; a false value switches parsing
				// to R1C1 style.
				bool a1Bool = a1 != null ? a1.ToBoolean() : true;
				CellReferenceMode refMode;
				if (a1Bool == true)
					refMode = CellReferenceMode.A1;
				else
					refMode = CellReferenceMode.R1C1;
				
				// we need to get that highest level referenced object that this the formula of this 
				// indirect call was set on - this expects the refString value that we are converting
				// to this reference is proper based on the active cell's value at the time this
				// formula was calc'd

				RefBase anchorRef = ExcelCalcEngine.GetResolvedReference(numberStack.FormulaOwner) as RefBase;

				if (anchorRef == null)
					return new ExcelCalcValue(ExcelReferenceError.Instance);

				IExcelCalcReference resultRef = CalcUtilities.GetReference(
					rs, 
					anchorRef.Row, 
					anchorRef.ColumnIndex,
					anchorRef.Worksheet,
					anchorRef.Workbook,
					refMode
					);

				return new ExcelCalcValue(resultRef);
			}
			#endregion Evaluate
			#endregion Protected Methods

			#endregion Methods

			#region Properties

			#region Public Properties

			#region Name
			/// <summary>
			/// Gets the name of the function.
			/// </summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
			/// </remarks>
			///<returns>A name of the function.</returns>
			public override string Name
			{
				get
				{
					return "indirect";
				}
			}

			#endregion Name
			#region MinArgs
			/// <summary>
			/// Gets the minimum number of arguments the function requires.
			/// </summary>
			///<returns>The minimum number of arguments required by the function.</returns>
			public override int MinArgs
			{
				get
				{
					return 1;
				}
			}

			#endregion MinArgs

			#region MaxArgs
			/// <summary>
			/// Gets the maximum number of arguments the function accepts.
			/// </summary>
			///<returns>The maximum number of arguments that the function can accept.</returns>
			public override int MaxArgs
			{
				get
				{
					return 2;
				}
			}

			#endregion MaxArgs
			#endregion Public Properties

			#endregion Properties

			#region Constructors
			public UltraCalcFunctionIndirect ()
				{ }
			#endregion
		}
		#endregion UltraCalcFunctionIndirect
		#region UltraCalcFunctionIntercept

		internal class UltraCalcFunctionIntercept : UltraCalcFunctionTwoMatrixFunction
		{
			#region Methods

			#region Protected Methods

			#region Evaluate
			/// <summary>
			/// Evaluates the result of the function.
			/// </summary>
			///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
			/// <param name="argumentCount">The number of arguments passed to the function. </param>
			/// <returns>The function result as an ExcelCalcValue.</returns>
			/// <remarks>
			///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
			///	</remarks>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
			protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
			{
				double squareOfTheDeviationsSumX;
				double slope;
				ExcelCalcErrorValue error;
				UltraCalcFunctionTwoMatrixFunction.GetCompareInfo(
					numberStack, 
					out squareOfTheDeviationsSumX, 
					out slope, 
					out error);

				if (error != null)
					return new ExcelCalcValue(error);

				return new ExcelCalcValue(slope);
			}
			#endregion Evaluate

			#endregion Protected Methods

			#endregion Methods

			#region Properties

			#region Public Properties

			#region Name

			/// <summary>
			/// Gets the name of the function.
			/// </summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
			/// </remarks>
			///<returns>A name of the function.</returns>
			public override string Name
				{
				get
					{	
						return "intercept";
					}
				}
			#endregion Name
			#endregion Public Properties

			#endregion Properties

			#region Constructors
			public UltraCalcFunctionIntercept ()
				{ }
			#endregion
		}
		#endregion UltraCalcFunctionIntercept
		#region UltraCalcFunctionLookup

		internal class UltraCalcFunctionLookup : UltraCalcFunctionLookupBase
		{
			#region Methods

			#region Protected Methods

			#region Evaluate
			/// <summary>
			/// Evaluates the result of the function.
			/// </summary>
			/// <param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
			/// <param name="argumentCount">The number of arguments passed to the function. </param>
			/// <returns>The function result as an ExcelCalcValue.</returns>
			/// <remarks>
			///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
			///	</remarks>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
			///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
			protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
			{
				// With three arguments the result vector is on top of the stack.
				ExcelCalcValue resultVector = null;
				if (argumentCount == 3)
				{
					resultVector = numberStack.Pop();
				}
				ExcelCalcValue arrayOrVector = numberStack.Pop();
				ExcelCalcValue lookupValue = numberStack.Pop();

				if (lookupValue.IsError)
					return lookupValue;
				if (arrayOrVector.IsError)
					return arrayOrVector;
				if (resultVector != null && resultVector.IsError)
					return resultVector;

				// A blank lookup value gives #N/A.
				if (lookupValue.IsNull)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));


				ArrayProxy arrayProxy = arrayOrVector.ToArrayProxy(false);
				int arrayProxyRowCount = arrayProxy.GetLength(0);
				int arrayProxyColCount = arrayProxy.GetLength(1);

				// The search runs along the longer dimension of the array; a square array, or one
				// that is longer along its second dimension, is searched along the second
				// dimension.
				bool useColumn = arrayProxyColCount < arrayProxyRowCount;

				int columnCount = useColumn
					? arrayProxyRowCount
					: arrayProxyColCount;



				ArrayProxy resultVectorProxy = null;
				int resultVectorRowCount = 0;
				int resultVectorColCount = 0;
				bool useVectorColumn = false;
				if (resultVector != null)
				{
					resultVectorProxy = resultVector.ToArrayProxy();
					resultVectorRowCount = resultVectorProxy.GetLength(0);
					resultVectorColCount = resultVectorProxy.GetLength(1);
					// The result vector must be a single line, either 1 x N or N x 1; any other
					// shape gives #N/A. A 1 x 1 vector takes the first branch.
					if (resultVectorRowCount == 1)
						useVectorColumn = false;
					else if (resultVectorColCount == 1)
						useVectorColumn = true;
					else
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}

				// LOOKUP always searches approximately (matchType 1), so an exact hit is returned
				// first and otherwise the last smaller entry is used.
				int index = LookupValue(arrayProxy.GetIterator(useColumn ? 1 : 0, 0), lookupValue, 1);
				if (index < 0 || columnCount <= index)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

				ExcelCalcValue result;
				if (resultVectorProxy != null)
				{
					if (useVectorColumn)
					{
						// A match position beyond the end of the result vector gives #N/A instead
						// of reading outside it.
						if (resultVectorRowCount <= index)
							return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

						result = resultVectorProxy[index, 0];
					}
					else
					{
						if (resultVectorColCount <= index)
							return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

						result = resultVectorProxy[0, index];
					}
				}
				else if (useColumn)
					result = arrayProxy[index, arrayProxyColCount - 1];
				else
					result = arrayProxy[arrayProxyRowCount - 1, index];

				result.IsDynamicReference = true;

				object resolvedResultValue = result.GetResolvedValue();
				return new ExcelCalcValue(resolvedResultValue);
			}
			#endregion Evaluate
			#endregion Protected Methods

			#endregion Methods

			#region Properties

			#region Public Properties
			#region MinArgs
			/// <summary>
			/// Gets 2, the minimum number of arguments required by the LOOKUP function. 
			/// </summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This is a readonly property. </para>
			/// </remarks>
			public override int MinArgs
				{
				get
					{
					return 2;
					}
				}
			#endregion MinArgs

			#region MaxArgs
			/// <summary>
			/// Gets 3, the maximum number of arguments allowed by the LOOKUP function. 
			///	</summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This is a readonly property. </para>
			/// </remarks>
			public override int MaxArgs
				{
				get
					{
					return 3;
					}
				}
			#endregion MaxArgs
			#region Name

			/// <summary>
			/// Gets the name of the function.
			/// </summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
			/// </remarks>
			///<returns>The name of the function.</returns>
			public override string Name
				{
				get
					{
						return "lookup";
					}
				}
			#endregion Name
			#endregion Public Properties

			#region Protected Properties
			#region DoesParameterAllowIntermediateResultArray

			/// <summary>
			///		<para class="body">When overridden in a derived class, indicates if the specified function parameter will allow an intermediate result array to be passed in the parameter.</para>
			///		<para class="body">If an intermediate result array is passed as a function parameter, then an intermediate result array value that contains RegionGroupCalcReferences can be passed in a parameter value.</para>
			///</summary>
			///<param name="parameterIndex">Zero-based index of the function parameter to check.</param>
			///<param name="isCreatedFromRegionReference">If <b>true</b> then the intermediate result array was created from a group of regions on the sheet. Otherwise the array was created from an intermediate result array and the values were not created from a group of regions.</param>
			///<returns>
			///		<para class="body">True if the API calc engine supports passing in an intermediate result 
			///		array for the function parameter value as a RegionGroupCalcReference group; 
			///		otherwise false.
			///		</para>
			///		<para class="note"><b>Note:</b> The default implementation returns false 
			///		for all situations indicating that the calc engine will never pass in an intermediate 
			///		result array. You can override this method and perform the needed logic to determine 
			///		whether an intermediate result array is passed or not. If allowed, the RefBase values 
			///		are passed in the ExcelCalcValue value specifically as a RegionGroupCalcReference. 
			///		If it is not a RegionGroupCalcReference then it will be resolved (using the current 
			///		owner) before it is passed to the function evaluation logic.</para>
			///</returns>
			/// <remarks>
			///		<para class="note"><b>Note:</b> If you override this method, 
			///		this method will never be called for parameter values that are not intermediate result arrays.</para>
			///		<para class="note"><b>Note:</b> The reason for using an intermediate result array can be 
			///		a number of factors. The most common is the use of parentheses in a formula to indicate one of the parameters. 
			///		For instance the SUM formula (=SUM((A1:A3+B1:B3))) will pass in the group of regions for the space surrounding 
			///		the parentheses with a single parameter regardless of the next argument counts.</para> 
			///		<para class="note"><b>Note:</b> If the function requires any additional logic to handle the suspicion 
			///		that the array was created from a region reference or refers to an actual region on the worksheet, 
			///		it can use the combination of this method and the <code>isCreatedFromRegionReference</code> parameter 
			///		to retrieve that information. For example, a function implementation may need to optimize for accessing ArrayProxy 
			///		instances to avoid large memory allocations if the source is from a worksheet region. In another example, it may 
			///		need to do additional handling for dynamic references if the source was not created from a region reference. </para>
			///</remarks>
			/// <seealso cref="IFunction.DoesParameterAllowIntermediateResultArray"/>
			protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
				{
				// The lookup array (parameter 1) accepts any intermediate result array; other
				// parameters accept one only when it was not built from worksheet regions.
				if (parameterIndex == 1)
					return true;

				return !isCreatedFromRegionReference;
				}
			#endregion DoesParameterAllowIntermediateResultArray
			#endregion Protected Properties
			#endregion Properties

			#region Constructors
			public UltraCalcFunctionLookup ()
				{ }
			#endregion
		}
		#endregion UltraCalcFunctionLookup
		#region UltraCalcFunctionLookupBase

	internal abstract class UltraCalcFunctionLookupBase : BuiltInFunctionBase
	{
		#region Methods

		#region Private Methods
		// Returns null when the test value cannot be compared with the lookup value.
		private static int? CompareValues(
								  ExcelCalcValue testValue,
								  bool lookupValueIsString, string lookupValueString,
								  bool lookupValueIsBoolean, bool lookupValueBoolean,
								  double lookupValueNumber,
								  System.Text.RegularExpressions.Regex matchRegex)
		{
			object v = testValue.GetResolvedValue();
			
			if (Utilities.IsNullResolved(v) )
				return null;

			if (lookupValueIsString)
			{
				if ( !ExcelCalcValue.IsStringHelper(v) )
					return null;

				string s = testValue.ToStringHelper(v, testValue.Culture);

                if (matchRegex == null)
                {
                    // Without a wildcard pattern, strings are ordered case-insensitively in the
                    // cell's culture, so "abc" equals "ABC".
                    return Infragistics.Documents.Core.StringUtilities.StringCompare(s, lookupValueString, testValue.Culture, System.Globalization.CompareOptions.IgnoreCase);
                }

				System.Text.RegularExpressions.Match m = matchRegex.Match(s);
				// The pattern must cover the whole cell text; a match on only part of the string
				// counts as a miss.
				if (m.Success && m.Length == s.Length)
					return 0;

				// A failed pattern match reports "less than". The pattern is only built for
				// matchType 0, where only an exact 0 is ever used.
				return -1;
			}
			else if (lookupValueIsBoolean)
			{
				if (!testValue.IsBoolean)
					return null;

				bool tb = testValue.ToBoolean();
				return tb.CompareTo(lookupValueBoolean);
			}
			else
			{
				double tn;
				Exception exception;
				if (!testValue.ToDoubleHelper(v, out tn, testValue.Culture, out exception))
					return null;

				return tn.CompareTo(lookupValueNumber);
			}
		}
		#endregion Private Methods

		#region Protected Methods
		
		#region ConvertLookupValueToRegex
		/// <summary>
		/// Turns the lookup text into a whole-string wildcard pattern; the second output of
		/// CreateWildcardRegex is not needed here.
		/// </summary>
		protected static System.Text.RegularExpressions.Regex ConvertLookupValueToRegex(string lookupValue)
		{
			bool dummy;
			return Utilities.CreateWildcardRegex(lookupValue, out dummy);
		}
		#endregion ConvertLookupValueToRegex
		
		#region LookupValue
		/// <summary>
		/// Scans lookupRange and returns the Key of the first entry that compares equal to
		/// lookupValue, stopping there. If there is no exact hit, matchType 0 gives -1. A positive
		/// matchType gives the last entry that compares less than the value; a negative one gives
		/// the last entry that compares greater. Every entry is visited, so on unsorted data the
		/// result is simply the last qualifying entry. For example, with 10, 20, 30 and a lookup of
		/// 25 under matchType 1, the Key of 20 is returned. Entries that cannot be compared (blank,
		/// or of a different kind than lookupValue) are skipped and never become the result. If
		/// nothing qualifies the result is -1, which callers turn into #N/A.
		/// </summary>
		protected static int LookupValue(
			System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, ExcelCalcValue>> lookupRange,
			ExcelCalcValue lookupValue,
			int matchType
			)
		{
			bool lookupValueIsString = lookupValue.IsString;
			string lookupValueString = lookupValueIsString ? lookupValue.ToString() : null;
			bool lookupValueIsBoolean = lookupValue.IsBoolean;
			bool lookupValueBoolean = lookupValueIsBoolean ? lookupValue.ToBoolean() : false;
			double lookupValueNumber = 0;

			// Only convert to a number when we're not comparing strings or booleans.
			if ( ! lookupValueIsBoolean && ! lookupValueIsString )
			{
				lookupValue.ToDouble(out lookupValueNumber);
			}

			// For an exact match on a string, isolate cases that may include wildcards.
			System.Text.RegularExpressions.Regex matchRegex = null;
			// The wildcard pattern is built only for exact string matches; approximate string
			// matches use the ordered case-insensitive comparison.
			if ( lookupValueIsString && matchType == 0 )
			{
				matchRegex = ConvertLookupValueToRegex( lookupValueString );
			}

			int lookupIndex = -1;

			foreach (System.Collections.Generic.KeyValuePair<int, ExcelCalcValue> kvp in lookupRange)
			{
				int testIndex = kvp.Key;
				ExcelCalcValue testValue = kvp.Value;
				// Each cell is marked as a dynamic reference before it is resolved, as is done for
				// the result cells in the lookups.
				testValue.IsDynamicReference = true;

				int? compareResult = CompareValues(testValue, lookupValueIsString, lookupValueString, lookupValueIsBoolean, lookupValueBoolean, lookupValueNumber, matchRegex);

				if ( compareResult.HasValue )
				{
				
					if ( compareResult.Value == 0 )
						return testIndex;

					if (matchType != 0)
					{
						// sorted so only one sided compare
						if (matchType < 0)
						{
							if (compareResult.Value > 0)
								lookupIndex = testIndex;
						}
						else
						{
							if (compareResult.Value < 0)
								lookupIndex = testIndex;
						}
					}
				}
			}

			return lookupIndex;
		}
		#endregion LookupValue

		#region TryParseRangeLookupArg
		/// <summary>
		/// Attempts to interpret the specified value as a range lookup parameter value.
		/// </summary>
		/// <param name="rangeLookupArg">The parameter value to parse</param>
		/// <param name="rangeLookup">If parsed successfully, the value as a bool</param>
		/// <returns>True if the value was successfully parsed.</returns>
		protected static bool TryParseRangeLookupArg(ExcelCalcValue rangeLookupArg, out bool rangeLookup)
		{
			// NOTE: true is the default value if it isn't specified. EXCEPT Date (or DateTime)
			// which are exceptions. See below.
			rangeLookup = true;

			if (rangeLookupArg != null)
			{
				if (rangeLookupArg.IsBoolean)
				{
					rangeLookup = rangeLookupArg.ToBoolean();
				}
					// The exception here is Date or DateTime which is always treated as true.
					// For reference see: http://superuser.com/questions/182876/why-does-vlookup-not-work-with-the-date-format 
					//
				else if (rangeLookupArg.IsDateTime)
				{
					rangeLookup = true;
				}
				else
				{
					double dblRangeLookup;
					if (rangeLookupArg.ToDouble(out dblRangeLookup))
					{
						rangeLookup = dblRangeLookup != 0;
					}
					else
						return false;
				}
			}
			return true;
		}
		#endregion TryParseRangeLookupArg
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region MinArgs
		/// <summary>
		/// Gets 3, the minimum number of arguments required by the lookup functions. 
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This is a readonly property. </para>
		/// </remarks>
		public override int MinArgs
			{
				get
					{
						return 3;
					}
			}
		#endregion MinArgs
		#region MaxArgs
			/// <summary>
			/// Gets 4, the maximum number of arguments allowed by the lookup functions. 
			///	</summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This is a readonly property. </para>
			/// </remarks>
			public override int MaxArgs
				{
					get
						{
							return 4;
						}
				}
			#endregion MaxArgs
		#endregion Public Properties

		#region Protected Properties
		#region WillParameterBeDereferenced

		/// <summary>
		///		<para class="body">
		///			When overridden in a derived class, indicates if the specified function
		///			parameter will be dereferenced by the actual function logic. This is
		///			particularly important when passing in a reference as a parameter. If
		///			the reference will be dereferenced it will allow the reference to be
		///			used directly. Otherwise it may need to be optimized into a "direct"
		///			reference which does not require tracking information for calc chain
		///			calculations.
		///		</para>
		///</summary>
		///<param name="parameterIndex">Zero-based index of the function parameter</param>
		///<returns>
		///		<para class="body">
		///			Returns true if the specified parameter will be dereferenced; otherwise returns false. 
		///			The default implementation just returns false for all parameters.
		///		</para>
		///	</returns>
		/// <remarks>
		///		<para class="body">This method is called at calcing time when passing reference parameters to other functions. The override is needed specifically when a function parameter is only dereferenced within the body of the function. If an override is not provided then any reference parameters that are passed to the function are initialized into full normal references that must track dependencies related to the target cells of the reference. By overriding this method and returning true for parameters that are dereferenced explicitly then the references will passed on directly without the unnecessary additional overhead including the number stack performance improvement. If the parameter type is not passed as a reference then this method will not be called. </para>
		///	<para class="note"><b>Note: </b>It is absolutely critical that this override be correct if the function dereferences any of the parameters. If this is returned incorrectly, then the function will get an invalid reference value when attempting to access a parameter and upon the next calc will either produce incorrect or unexpected results or may produce exceptions.</para>
		///	<para class="note"><b>Note: </b>If a parameter is left null then the function should be sure to return false for that parameter. If we do not know that the parameter will be dereferenced then we need to assume that it may not be within the function or any function it passes the reference off to.</para>
		///	</remarks>
		/// <seealso cref="IFunction.WillParameterBeDereferenced"/>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
			{
				// The second parameter (the table or vector) is reported as not dereferenced;
				// every other parameter is reported as dereferenced.
				if (parameterIndex == 1)
					return false;

				return true;
			}
		#endregion WillParameterBeDereferenced
		#endregion Protected Properties
		#endregion Properties
	}

	#endregion UltraCalcFunctionLookupBase
	#region UltraCalcFunctionMatch

	internal class UltraCalcFunctionMatch : UltraCalcFunctionLookupBase
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as a type-wrapped object.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue matchType = null;
			// With three arguments the match type is on top of the stack.
			if (argumentCount == 3)
			{
				matchType = numberStack.Pop();
			}
			ExcelCalcValue lookupArray = numberStack.Pop();
			ExcelCalcValue lookupValue = numberStack.Pop();

			if (lookupValue.IsError)
				return lookupValue;
			if (lookupArray.IsError)
				return lookupArray;
			if (matchType != null && matchType.IsError)
				return matchType;

			if (lookupValue.IsNull)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			ArrayProxy lookupArrayProxy = lookupArray.ToArrayProxy(false);
			int rowCount = lookupArrayProxy.GetLength(0);
			int colCount = lookupArrayProxy.GetLength(1);

			// The lookup array must be a single row or column; any other shape gives #N/A.
			if (rowCount != 1 && colCount != 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			bool useColumn = colCount < rowCount;

			int vectorLength = useColumn
				? rowCount
				: colCount;

			// Match type defaults to 1 and is truncated toward zero. For example, -1.5 becomes -1
			// and 0.9 becomes 0. Only its sign, or zero, matters in LookupValue.
			double dbMatchType = 1;
			if (matchType != null && matchType.ToDouble(out dbMatchType) == false)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}
			int intMatchType = (int)MathUtilities.Truncate(dbMatchType);

			int index = LookupValue(lookupArrayProxy.GetIterator(useColumn ? 1 : 0, 0), lookupValue, intMatchType);
			if (index < 0 || vectorLength <= index)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			// The zero-based position is returned as a 1-based one, so the first item gives 1.
			return new ExcelCalcValue(index + 1);
		}
		#endregion Evaluate

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		///		<para class="body">When overridden in a derived class, indicates if the specified function parameter will allow an intermediate result array to be passed in the parameter.</para>
		///		<para class="body">If an intermediate result array is passed as a function parameter, then an intermediate result array value that contains RegionGroupCalcReferences can be passed in a parameter value.</para>
		///</summary>
		///<param name="parameterIndex">Zero-based index of the function parameter to check.</param>
		///<param name="isCreatedFromRegionReference">If <b>true</b> then the intermediate result array was created from a group of regions on the sheet. Otherwise the array was created from an intermediate result array and the values were not created from a group of regions.</param>
		///<returns>
		///		<para class="body">True if the API calc engine supports passing in an intermediate result 
		///		array for the function parameter value as a RegionGroupCalcReference group; 
		///		otherwise false.
		///		</para>
		///		<para class="note"><b>Note:</b> The default implementation returns false 
		///		for all situations indicating that the calc engine will never pass in an intermediate 
		///		result array. You can override this method and perform the needed logic to determine 
		///		whether an intermediate result array is passed or not. If allowed, the RefBase values 
		///		are passed in the ExcelCalcValue value specifically as a RegionGroupCalcReference. 
		///		If it is not a RegionGroupCalcReference then it will be resolved (using the current 
		///		owner) before it is passed to the function evaluation logic.</para>
		///</returns>
		/// <remarks>
		///		<para class="note"><b>Note:</b> If you override this method, 
		///		this method will never be called for parameter values that are not intermediate result arrays.</para>
		///		<para class="note"><b>Note:</b> The reason for using an intermediate result array can be 
		///		a number of factors. The most common is the use of parentheses in a formula to indicate one of the parameters. 
		///		For instance the SUM formula (=SUM((A1:A3+B1:B3))) will pass in the group of regions for the space surrounding 
		///		the parentheses with a single parameter regardless of the next argument counts.</para> 
		///		<para class="note"><b>Note:</b> If the function requires any additional logic to handle the suspicion 
		///		that the array was created from a region reference or refers to an actual region on the worksheet, 
		///		it can use the combination of this method and the <code>isCreatedFromRegionReference</code> parameter 
		///		to retrieve that information. For example, a function implementation may need to optimize for accessing ArrayProxy 
		///		instances to avoid large memory allocations if the source is from a worksheet region. In another example, it may 
		///		need to do additional handling for dynamic references if the source was not created from a region reference. </para>
		///</remarks>
		/// <seealso cref="IFunction.DoesParameterAllowIntermediateResultArray"/>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// An intermediate result array is accepted for any parameter only when it was not
			// built from worksheet regions.
			return !isCreatedFromRegionReference;
		}
		#endregion DoesParameterAllowIntermediateResultArray
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties
		#region Name
		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>A name of the function.</returns>
		public override string Name
		{
			get
			{
				return "match";
			}
		}
		#endregion Name
			
		#region MinArgs
		/// <summary>
		///Gets 2, the minimum number of arguments required by the MATCH function. 
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This is a readonly property. </para>
		/// </remarks>
		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}
		#endregion MinArgs
			
		#region MaxArgs
		/// <summary>
		/// Gets 3, the maximum number of arguments allowed by the MATCH function. 
		///	</summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This is a readonly property. </para>
		/// </remarks>
		public override int MaxArgs
		{
			get
			{
				return 3;
			}
		}
		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionMatch ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionMatch
	#region UltraCalcFunctionMDeterm

	internal class UltraCalcFunctionMdeterm : BuiltInFunctionBase
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue array = numberStack.Pop();

			if (array.IsError)
				return array;

			ArrayProxy arrayProxy = array.ToArrayProxy();
			int rowCount = arrayProxy.GetLength(0);
			// The determinant needs a square array; any other shape gives #VALUE!.
			if (rowCount != arrayProxy.GetLength(1))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			ExcelCalcErrorValue error;
			// Any non-numeric element turns the whole call into the error from the conversion.
			double[,] values = MatrixUtilities.ConvertArrayToMatrix(
				arrayProxy, NonNumericElementBehavior.CausesError, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			double result = MatrixUtilities.CalculateDeterminant(values, rowCount);

			return new ExcelCalcValue(result);
		}
		#endregion Evaluate
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties
		#region Name

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>A name of the function.</returns>
		public override string Name
			{
				get
					{
						return "mdeterm";
					}
			}

		#endregion Name
		#region MinArgs
		/// <summary>
		/// Gets the minimum number of arguments the function requires.
		/// </summary>
		///<returns>The minimum number of arguments required by the function.</returns>
		public override int MinArgs
			{
				get
					{
						return 1;
					}
			}
				
		#endregion MinArgs

		#region MaxArgs
		/// <summary>
		/// Gets the maximum number of arguments the function accepts.
		/// </summary>
		///<returns>The maximum number of arguments that the function can accept.</returns>
		public override int MaxArgs
			{
				get
					{
						return 1;
					}
			}

		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionMdeterm ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionMDeterm
	#region UltraCalcFunctionMInverse

	internal class UltraCalcFunctionMinverse : BuiltInFunctionBase
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue array = numberStack.Pop();

			if (array.IsError)
				return array;

			ArrayProxy arrayProxy = array.ToArrayProxy();
			int rowCount = arrayProxy.GetLength(0);
			// Only square arrays can be inverted; other shapes give #VALUE!.
			if (rowCount != arrayProxy.GetLength(1))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			ExcelCalcErrorValue error;
			double[,] values = MatrixUtilities.ConvertArrayToMatrix(
				arrayProxy, NonNumericElementBehavior.CausesError, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			// Errors from the inversion itself are returned as they are.
			double[,] result = MatrixUtilities.CalculateInverse(values, rowCount, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			// The inverse has the same n x n size as the input and is copied element by element
			// into calc values.
			ExcelCalcValue[,] resultArray = new ExcelCalcValue[rowCount, rowCount];
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					resultArray[i, j] = new ExcelCalcValue(result[i, j]);
				}
			}

			return new ExcelCalcValue(resultArray);
		}
		#endregion Evaluate
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Name

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>A name of the function.</returns>
		public override string Name
			{
				get
					{
						return "minverse";
					}
			}
		#endregion Name
		#region MinArgs
		/// <summary>
		/// Gets the minimum number of arguments the function requires.
		/// </summary>
		///<returns>The minimum number of arguments required by the function.</returns>
		public override int MinArgs
			{
				get
					{
						return 1;
					}
			}
		#endregion MinArgs

		#region MaxArgs
		/// <summary>
		/// Gets the maximum number of arguments the function accepts.
		/// </summary>
		///<returns>The maximum number of arguments that the function can accept.</returns>
		public override int MaxArgs
			{
				get
					{
						return 1;
					}
			}
		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionMinverse ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionMInverse
	#region UltraCalcFunctionMmult

	internal class UltraCalcFunctionMmult : BuiltInFunctionBase
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The second matrix is on top of the stack, so it is popped first.
			ExcelCalcValue array2 = numberStack.Pop();
			ExcelCalcValue array1 = numberStack.Pop();

			if (array1.IsError)
				return array1;
			if (array2.IsError)
				return array2;

			ArrayProxy array1Proxy = array1.ToArrayProxy();
			int array1RowCount = array1Proxy.GetLength(0);
			int array1ColCount = array1Proxy.GetLength(1);

			ArrayProxy array2Proxy = array2.ToArrayProxy();
			int array2RowCount = array2Proxy.GetLength(0);
			int array2ColCount = array2Proxy.GetLength(1);

			// Dimensions are compared using the first dimension of array1 and the second dimension
			// of array2; a mismatch gives #VALUE!.
			if (array1RowCount != array2ColCount)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			ExcelCalcErrorValue error;
			double[,] matrix1 = MatrixUtilities.ConvertArrayToMatrix(
				array1Proxy, NonNumericElementBehavior.CausesError, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			double[,] matrix2 = MatrixUtilities.ConvertArrayToMatrix(
				array2Proxy, NonNumericElementBehavior.CausesError, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			// Each result cell [i, j] is the sum over k of matrix1[k, j] * matrix2[i, k]. The
			// result is array2's first dimension by array1's second dimension in size.
			ExcelCalcValue[,] result = new ExcelCalcValue[array2RowCount, array1ColCount];
			for (int i = 0; i < array2RowCount; i++)
			{
				for (int j = 0; j < array1ColCount; j++)
				{
					double value = 0;

					for (int k = 0; k < array1RowCount; k++)
						value += matrix1[k, j] * matrix2[i, k];

					result[i, j] = new ExcelCalcValue(value);
				}
			}

			return new ExcelCalcValue(result);
		}
		#endregion Evaluate
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Name
		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>A name of the function.</returns>
		public override string Name
			{
				get
					{
						return "mmult";
					}
			}

		#endregion Name
		#region MinArgs
		/// <summary>
		/// Gets 2, the minimum number of arguments required by the MMult function. 
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This is a readonly property. </para>
		/// </remarks>
		public override int MinArgs
			{
				get
					{
						return 2;
					}
			}
		
		#endregion MinArgs
		
		#region MaxArgs
			/// <summary>
			/// Gets 2, the maximum number of arguments allowed by the MMult function. 
			///	</summary>
			///<remarks>
			///		<para class="note"><b>Note:</b> This is a readonly property. </para>
			/// </remarks>
			public override int MaxArgs
				{
					get
						{
							return 2;
						}
			}

		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionMmult ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionMmult
	#region UltraCalcFunctionOffset

	internal class UltraCalcFunctionOffset : BuiltInFunctionBase
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack. This method must always return a value, even if the result value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Optional width and height are popped before columns, rows and the reference,
			// mirroring argument order.
			ExcelCalcValue width = null;
			if (argumentCount == 5)
			{
				width = numberStack.Pop();
			}
			ExcelCalcValue height = null;
			if (argumentCount >= 4)
			{
				height = numberStack.Pop();
			}
			ExcelCalcValue columns = numberStack.Pop();
			ExcelCalcValue rows = numberStack.Pop();
			ExcelCalcValue reference = numberStack.Pop();

			// As in INDEX, a reference is let through even when IsError is true; only a plain
			// error value is returned.
			if (!reference.IsReference && reference.IsError)
				return reference;
			if (rows.IsError)
				return rows;
			if (columns.IsError)
				return columns;
			if (height != null && height.IsError)
				return height;
			if (width != null && width.IsError)
				return width;

			// OFFSET works only on a reference; literals and arrays give #VALUE!.
			if (!reference.IsReference)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			RegionGroupCalcReference refGroup = RegionGroupCalcReference.FromReference(reference.ToReference());

			// if there is more than one region then return the value error
			if (refGroup.Regions.Count != 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			WorksheetRegion reg = refGroup.Regions[0];

			int rowOffset = rows.ToInt32();
			int columnOffset = columns.ToInt32();
			// An omitted height or width keeps the size of the source region. Zero or negative
			// sizes give #REF!.
			int regionHeight = height != null ? height.ToInt32() : reg.Height;
			int regionWidth = width != null ? width.ToInt32() : reg.Width;

			if (regionHeight <= 0 || regionWidth <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// The new block starts at the source's top-left corner plus the offsets. For example,
			// a source at zero-based row 1, column 1 with offsets 2 and 3 starts at row 3, column
			// 4.
			int firstRow = reg.FirstRow + rowOffset;
			int firstCol = reg.FirstColumn + columnOffset;

			// if the calculated first row or col is out of bounds return the error value
			if (firstCol < 0 || firstRow < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// A height of 2 from row 3 ends at row 4, because the last row is first + size - 1.
			int lastRow = firstRow + regionHeight - 1;
			int lastCol = firstCol + regionWidth - 1;

			Worksheet sheet = reg.Worksheet;

			if (sheet == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// Sheet limits are zero-based maxima, so MaxCount - 1 is the last valid index.
			int maxRow = sheet.Rows.MaxCount - 1;
			int maxCol = sheet.Columns.MaxCount - 1;

			// if the last row or column are out of bounds return the error value
			if (maxRow < lastRow || maxCol < lastCol)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// The cached region for the computed bounds supplies the returned reference.
			return new ExcelCalcValue(sheet.GetCachedRegion(firstRow, firstCol, lastRow, lastCol).CalcReference);
		}
		#endregion Evaluate
		
		/// <summary>
		///<p class="body">When overridden in a derived class, indicates if the specified function parameter will be dereferenced by the actual function logic. This is particularly important when passing in a reference as a parameter. If the reference will be dereferenced it will allow the reference to be used directly. Otherwise it may need to be optimized into a "direct" reference which does not require tracking information for calc chain calculations.</p>
		///</summary>
		///<param name="parameterIndex">Zero-based index of the function parameter</param>
		///<returns>Returns true if the specified parameter will be dereferenced; otherwise returns false. The default implementation just returns false for all parameters.</returns>
		/// <remarks>
		///	<p class="body">This method is called at calcing time when passing reference parameters to other functions. The override is needed specifically when a function parameter is only dereferenced within the body of the function. If an override is not provided then any reference parameters that are passed to the function are initialized into full normal references that must track dependencies related to the target cells of the reference. By overriding this method and returning true for parameters that are dereferenced explicitly then the references will passed on directly without the unnecessary additional overhead including the number stack performance improvement. If the parameter type is not passed as a reference then this method will not be called. </p>
		///	<p class="note"><b>Note: </b>It is absolutely critical that this override be correct if the function dereferences any of the parameters. If this is returned incorrectly, then the function will get an invalid reference value when attempting to access a parameter and upon the next calc will either produce incorrect or unexpected results or may produce exceptions.</p>
		///	<p class="note"><b>Note: </b>If a parameter is left null then the function should be sure to return false for that parameter. If we do not know that the parameter will be dereferenced then we need to assume that it may not be within the function or any function it passes the reference off to.</p>
		///	</remarks>
		/// <seealso cref="IFunction.WillParameterBeDereferenced"/>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// The reference parameter is reported as not dereferenced because its region is read
			// here; the counts are reported as dereferenced.
			if (parameterIndex == 0)
				return false;

			return true;
		}
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Name
		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>A name of the function.</returns>
		public override string Name
			{
				get
					{
						return "offset";
					}
			}

		#endregion Name
		#region MinArgs
			/// <summary>
			/// Gets the minimum number of arguments the function requires.
			/// </summary>
			///<returns>The minimum number of arguments required by the function.</returns>
			public override int MinArgs
				{
					get
						{
							return 3;
						}
				}
			#endregion MinArgs
			#region MaxArgs
			/// <summary>
			/// Gets the maximum number of arguments the function accepts.
			/// </summary>
			///<returns>The maximum number of arguments that the function can accept.</returns>
			public override int MaxArgs
				{
					get
						{
							return 5;
						}
				}

		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionOffset ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionOffset
	#region UltraCalcFunctionPearson

	internal class UltraCalcFunctionPearson : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">
		///			The implementation of this method should pop the specified number of 
		///			arguments off of the ExcelCalcNumberStack. The method should then apply the 
		///			appropriate logic with the specified number of parameters and push the result 
		///			onto the ExcelCalcNumberStack. For the SimpleFunction derived type it is 
		///			important that the method always return a result value, even if the result 
		///			value is an error value.
		///		</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{

			ExcelCalcErrorValue error;
			// Returns the correlation coefficient from the shared helper, or the helper's error in
			// its place.
			double result = CalculatePearsonsCorrelationCoefficient(
				numberStack, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(result);
		}
		#endregion Evaluate
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties
		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		///<returns>The name of this function.</returns>
		///<remarks>
		///		<para class="note"><b>Note:</b> The function name is not case sensitive.</para>
		/// </remarks>
		public override string Name
			{
				get
					{
						return "pearson";
					}
			}
		#endregion Name
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionPearson ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionPearson

	#region UltraCalcFunctionRow

	/// <summary>
	///		<para class="body">RowFunction returns the number or index of the row that the reference sits on.</para>
	///	<p class="body">If the reference parameter is omitted than the row number is returned of the location that the ROW function itself is located.</p>
	///	</summary>
	///	<remarks>
	///		<p class="body">For example, if in cell B7, you enter =ROW(B7), the formula returns the value 7. If in cell B7, however, you enter =ROW(B1:D1), the formula returns 1, the row of the first cell of the region. And, if you enter =ROW() in cell B7 then the result returned is 7.</p>
	///	</remarks>
	internal class UltraCalcFunctionRow : BuiltInFunctionBase
	{
		/// <summary>
		/// Sentinel returned by GetRowNumberFromReference when no row can be found; Evaluate turns
		/// it into #REF!.
		/// </summary>
		private const int ReferenceErrorIndex = -1;

		#region Methods

		#region Protected Methods
		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as a ExcelCalcValue.</returns>
		/// <remarks>
		///		<para>The implementation of this method should pop the specified number of arguments off of the ExcelCalcNumberStack. The method should then apply the appropriate logic with the specified number of parameters and push the result onto the ExcelCalcNumberStack.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int rowIndex;

			// ROW() with no argument reports the row of the cell holding the formula.
			if (argumentCount == 0)
			{
				rowIndex = GetRowNumberFromReference(numberStack.FormulaOwner);
			}
			else
			{
				ExcelCalcValue refValue = numberStack.Pop();
				// A non-reference argument returns its own error when it is one; otherwise it
				// gives #VALUE!.
				if (!refValue.IsReference)
				{
					if (refValue.IsError)
						return refValue;
					else
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				rowIndex = GetRowNumberFromReference(refValue.ToReference());
			}

			if (rowIndex == ReferenceErrorIndex)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			return new ExcelCalcValue(rowIndex);
		}

		/// <summary>
		/// Maps a reference's context to a 1-based row number. Cell, single region, region group
		/// and temporary cell contexts are tried in that order. Anything else, or a group with more
		/// than one region, yields ReferenceErrorIndex. That sentinel can never clash with a real
		/// result, since every real result is a zero-based index plus one and so at least 1.
		/// </summary>
		private static int GetRowNumberFromReference(IExcelCalcReference reference)
		{
			CellCalcReference cellRef = reference.Context as CellCalcReference;

			if (cellRef != null)
			{
				// Row indexes are zero-based, so the first sheet row reports 1.
				return cellRef.Row.Index + 1;
			}

			WorksheetRegion region = reference.Context as WorksheetRegion;
			if (region != null)
			{
				return region.FirstRow + 1;
			}

			System.Collections.ObjectModel.ReadOnlyCollection<WorksheetRegion> regionGroup = reference.Context as System.Collections.ObjectModel.ReadOnlyCollection<WorksheetRegion>;
			if (regionGroup != null)
			{
				if (regionGroup.Count != 1)
					return ReferenceErrorIndex;

				return regionGroup[0].FirstRow + 1;
			}

			TempCellCalcReference tempCellCalcReference = reference.Context as TempCellCalcReference;
			if (tempCellCalcReference != null)
			{
				return tempCellCalcReference.RowIndex + 1;
			}

			return ReferenceErrorIndex;
		}
		#endregion Evaluate

		/// <summary>
		///<p class="body">When overridden in a derived class, indicates if the specified function parameter will be dereferenced by the actual function logic. This is particularly important when passing in a reference as a parameter. If the reference will be dereferenced it will allow the reference to be used directly. Otherwise it may need to be optimized into a "direct" reference which does not require tracking information for calc chain calculations.</p>
		///</summary>
		///<param name="parameterIndex">Zero-based index of the function parameter</param>
		///<returns>Returns true if the specified parameter will be dereferenced; otherwise returns false. The default implementation just returns false for all parameters.</returns>
		///	<remarks>
		///		<para class="body">This method is called at calcing time when passing reference parameters to other functions. The override is needed specifically when a function parameter is only dereferenced within the body of the function. If an override is not provided then any reference parameters that are passed to the function are initialized into full normal references that must track dependencies related to the target cells of the reference. By overriding this method and returning true for parameters that are dereferenced explicitly then the references will passed on directly without the unnecessary additional overhead including the number stack performance improvement. If the parameter type is not passed as a reference then this method will not be called. </para>
		///		<para class="note"><b>Note: </b>It is absolutely critical that this override be correct if the function dereferences any of the parameters. If this is returned incorrectly, then the function will get an invalid reference value when attempting to access a parameter and upon the next calc will either produce incorrect or unexpected results or may produce exceptions.</para>
		///		<para class="note"><b>Note: </b>If a parameter is left null then the function should be sure to return false for that parameter. If we do not know that the parameter will be dereferenced then we need to assume that it may not be within the function or any function it passes the reference off to.</para>
		///	</remarks>
		/// <seealso cref="IFunction.WillParameterBeDereferenced"/>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// No parameter is reported as dereferenced, so references keep their full form for
			// GetRowNumberFromReference.
			return false;
		}
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Name

		/// <summary>
		/// Returns 'row', the name of the RowFunction.
		/// </summary>
		///<returns>The name of this function which is 'row'.</returns>
		public override string Name
		{
			get
			{
				return "row";
			}
		}
		#endregion Name

		#region MinArgs
		/// <summary>
		/// Returns 0, the minimum number of arguments required by the RowFunction. 
		/// </summary>
		public override int MinArgs
		{
			get
			{
				return 0;
			}
		}

		#endregion MinArgs

		#region MaxArgs
		/// <summary>
		/// Returns 1, the maximum number of arguments allowed by the RowFunction. 
		///	</summary>
		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		#endregion MaxArgs
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionRow ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionRow

	#region UltraCalcFunctionRows

	/// <summary>
	/// RowsFunction returns the number of rows that are in a reference or a range.
	///</summary>
	internal class UltraCalcFunctionRows : BuiltInFunctionBase
	{
		#region Methods

		#region Protected Methods
		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A ExcelCalcNumberStack containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function. </param>
		/// <returns>The function result as an ExcelCalcValue.</returns>
		/// <remarks>
		///		<para class="body">
		///			The implementation of this method should pop the specified number of 
		///			arguments off of the ExcelCalcNumberStack. The method should then apply the 
		///			appropriate logic with the specified number of parameters and push the result 
		///			onto the ExcelCalcNumberStack.
		///		</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue rangeRef = numberStack.Pop();
			// A reference is not returned as an error here; only a plain error value is.
			if (!rangeRef.IsReference && rangeRef.IsError)
				return rangeRef;

			ArrayProxy[] arrays = rangeRef.ToArrayProxyGroup(false);

			// if there's more than one return the ref error value
			if (arrays.Length != 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// The second ArrayProxy dimension is the row count; for example, three rows by two
			// columns gives 3.
			return new ExcelCalcValue(arrays[0].GetLength(1));
		}
		#endregion Evaluate

		/// <summary>
		///<p class="body">When overridden in a derived class, indicates if the specified function parameter will be dereferenced by the actual function logic. This is particularly important when passing in a reference as a parameter. If the reference will be dereferenced it will allow the reference to be used directly. Otherwise it may need to be optimized into a "direct" reference which does not require tracking information for calc chain calculations.</p>
		///</summary>
		///<param name="parameterIndex">Zero-based index of the function parameter</param>
		///<returns>Returns true if the specified parameter will be dereferenced; otherwise returns false. The default implementation just returns false for all parameters.</returns>
		/// <remarks>
		///		<para class="body">This method is called at calcing time when passing reference parameters to other functions. The override is needed specifically when a function parameter is only dereferenced within the body of the function. If an override is not provided then any reference parameters that are passed to the function are initialized into full normal references that must track dependencies related to the target cells of the reference. By overriding this method and returning true for parameters that are dereferenced explicitly then the references will passed on directly without the unnecessary additional overhead including the number stack performance improvement. If the parameter type is not passed as a reference then this method will not be called. </para>
		///		<para class="note"><b>Note: </b>It is absolutely critical that this override be correct if the function dereferences any of the parameters. If this is returned incorrectly, then the function will get an invalid reference value when attempting to access a parameter and upon the next calc will either produce incorrect or unexpected results or may produce exceptions.</para>
		///		<para class="note"><b>Note: </b>If a parameter is left null then the function should be sure to return false for that parameter. If we do not know that the parameter will be dereferenced then we need to assume that it may not be within the function or any function it passes the reference off to.</para>
		///	</remarks>
		/// <seealso cref="IFunction.WillParameterBeDereferenced"/>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// No parameter is reported as dereferenced; the reference is only measured.
			return false;
		}
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Properties
		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>The name of this function which is 'rows'.</returns>
		public override string Name
			{
				get
					{
						return "rows";
					}
			}
		#endregion Properties
		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments required by the RowsFunction.
		/// </summary>
		public override int MinArgs
			{
				get
					{
						return 1;
					}
			}
		#endregion MinArgs

		#region MaxArgs
		/// <summary>
		/// Returns the maximum number of arguments allowed by the RowsFunction. 
		///	</summary>
		public override int MaxArgs
			{
				get
					{
						return 1;
					}
			}
		#endregion MaxArgs
		
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionRows ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionRows
	#region UltraCalcFunctionRsq

	internal class UltraCalcFunctionRsq : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected Methods

		#region Evaluate
		/// <summary>
		/// Evaluates the result of the function.
		/// </summary>
		///<param name="numberStack">A <see cref="ExcelCalcNumberStack"/> containing the function parameters.</param>
		/// <param name="argumentCount">The number of arguments passed to the function.</param>
		/// <returns>The function result as an <see cref="ExcelCalcValue"/>.</returns>
		/// <remarks>
		///		<para class="body">The implementation of this method should pop the specified number of 
		///		arguments off of the <see cref="ExcelCalcNumberStack"/>. The method should then apply the 
		///		appropriate logic with the specified number of parameters and push the result onto 
		///		the <see cref="ExcelCalcNumberStack"/>. This method must always return a value, even if the result 
		///		value is an error value.</para>
		///	</remarks>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MinArgs"/>
		///<seealso cref="UltraCalcMultiParameterFunctionBase.MaxArgs"/>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcErrorValue error;
			double result = CalculatePearsonsCorrelationCoefficient(
				numberStack, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			// The correlation coefficient is squared. For example, r = -0.5 gives 0.25, so the
			// result is never negative.
			return new ExcelCalcValue(result * result);
		}
		#endregion Evaluate
		#endregion Protected Methods

		#endregion Methods

		#region Properties

		#region Public Properties
		#region Name

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		///<remarks>
		///		<para class="note"><b>Note:</b> This name is a simple name and does not include the category name separated by a period. </para>
		/// </remarks>
		///<returns>The name of this function.</returns>
		public override string Name
			{
				get
					{
						return "rsq";
					}
			}
		#endregion Name
		#endregion Public Properties

		#endregion Properties

		#region Constructors
		public UltraCalcFunctionRsq ()
			{ }
		#endregion
	}
	#endregion UltraCalcFunctionRsq
}
