/*
 * Describes one formula function: its name, numeric ID, allowed argument counts, volatility, the
 * token classes expected for its result and arguments, and how trailing arguments repeat in groups
 * ("tuples"). The constructor turns any negative ID into the shared add-in ID. The tuple settings
 * drive both GetExpectedParameterClass and GetMaxParams. CompareTo sorts functions by ID, then
 * name, then workbook path. AddFunctionToMap buckets functions by the length of their name.
 */
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Represents a function in a formula.
	/// <seealso cref="Infragistics.Documents.Excel.FormulaUtilities.FunctionUtilities"/>
	/// </summary>
	internal partial class Function : IComparable<Function>
	{
		#region Constructors

        private Function( string name, int functionID, byte minParameters, int maxParameters, bool isVolatile, bool isMacroFunction, int tuplesStart, int tuplesDegree, 
            int[] forcedReferenceIndices, Tokens.TokenClass returnClass, params Tokens.TokenClass[] paramClasses )
		{
			this.name = name;
			this.IsMacroFunction = isMacroFunction;

			// Any negative ID becomes the shared add-in ID and is flagged 2007-only; only -3 also
			// sets the future-function prefix flag.
			if ( functionID < 0 )
			{
				this.functionID = AddInFunctionID;
				this.isExcel2007OnlyFunction = true;
				if( functionID == -3 )
					this.needsFutureFunctionPrefix = true;

				this.workbookPath = "<AddInFunctions>";
			}
			else
			{
				this.functionID = functionID;
			}

			this.minParams = minParameters;
			this.maxParams = maxParameters;
			this.isVolatile = isVolatile;
            this.tuplesStart = tuplesStart;
            this.tuplesDegree = tuplesDegree;
			this.forcedReferenceIndices = forcedReferenceIndices;
			this.returnClass = returnClass;
			this.paramClasses = paramClasses;

			// The lower- and upper-case names are cached once here, so name must be non-null or
			// ToLower throws.
			this.nameLower = this.name.ToLower( CultureInfo.InvariantCulture );
			this.nameUpper = this.name.ToUpper( CultureInfo.InvariantCulture );
        }
        #endregion Constructors

		#region Public Members

		#region CompareTo

		public int CompareTo( Function other )
		{
			// ID is the primary key. Every add-in shares one ID, so add-ins are ordered by name
			// and then by workbook path.
			int result = functionID - other.functionID;

			if ( result != 0 )
				return result;

			result = string.Compare( this.name, other.name, Core.StringUtilities.StringComparisonInvariantCultureIgnoreCase );

			if ( result != 0 )
				return result;

			return string.Compare( this.workbookPath, other.workbookPath, Core.StringUtilities.StringComparisonInvariantCultureIgnoreCase );
		}

		#endregion CompareTo

		#region GetExpectedParameterClass

        public virtual TokenClass GetExpectedParameterClass(int index)
        {
            // Indexes inside the declared list map straight to their class.
            if (index < this.paramClasses.Length)
                return this.paramClasses[index];

            // Past the list, when the declared classes end exactly at tuplesStart, the last
            // tuplesDegree entries cycle. With 3 classes, start 3 and degree 2, index 3 gives
            // class 1, index 4 gives class 2, and index 5 gives class 1 again.
            if (this.tuplesDegree > 1 && this.paramClasses.Length == this.tuplesStart)
                return this.paramClasses[this.paramClasses.Length - this.tuplesDegree + ((index - this.tuplesStart) % this.tuplesDegree)];

            // Otherwise the last declared class repeats for every extra argument, so paramClasses
            // must not be empty.
            return this.paramClasses[this.paramClasses.Length - 1];
        }

		#endregion GetExpectedParameterClass

		#region GetMaxParams

        public byte GetMaxParams(WorkbookFormat format)
        {
            // The cap depends on the file format: 2003-format workbooks use the smaller
            // REPTFunctionID value, and others use AddInFunctionID.
            byte max = Utilities.Is2003Format(format) ? (byte)REPTFunctionID : (byte)AddInFunctionID;

            // A maxParams of -1 means unbounded. The cap, less the leading fixed arguments, is
            // rounded down to a whole number of tuples. For example, if max minus TuplesStart is
            // 29 and the degree is 2, the result is 28.
            if (this.maxParams == -1)
            {
                int value = max - this.TuplesStart;

                while (value % this.TuplesDegree != 0)
                    --value;

                return (byte)value;
            }

            return (byte)Math.Min(max, this.maxParams);
        }

		#endregion GetMaxParams

		#region Properties

		#region ID

		public int ID
		{
			get { return this.functionID; }
		}

		#endregion ID

		#region IsAddIn

		public bool IsAddIn
		{
			get
			{
				return this.functionID == AddInFunctionID;
			}
		}

		#endregion IsAddIn

		#region IsExcel2007OnlyFunction

		public bool IsExcel2007OnlyFunction
		{
			get { return this.isExcel2007OnlyFunction; }
		}

		#endregion IsExcel2007OnlyFunction

		#region IsFuncV

		public bool IsFuncV
		{
			get
			{
				// Add-in functions always count as variable-argument functions. Other functions do
				// only when their min and max argument counts differ.
				if ( this.functionID == AddInFunctionID )
					return true;

				return this.minParams != this.maxParams;
			}
		}

		#endregion IsFuncV

		#region IsOptimizableSelector

		public bool IsOptimizableSelector
		{
			get
			{
				// Only ID 1 and CHOOSE report true here.
				switch ( functionID )
				{
					case 1:
					case CHOOSEFunctionID:
						return true;
				}

				return false;
			}
		}

		#endregion //IsOptimizableSelector

		#region IsUnknownAddInFunction

		internal bool IsUnknownAddInFunction
		{
			get { return this.isUnknownAddInFunction; }
		}

		#endregion IsUnknownAddInFunction

		#region IsVolatile

		public bool IsVolatile
		{
			get { return this.isVolatile; }
		}

		#endregion IsVolatile

		#region ForcedReferenceIndices

		public int[] ForcedReferenceIndices
		{
			get { return this.forcedReferenceIndices; }
		}

		#endregion ForcedReferenceIndices

		#region MayUseDynamicReferences

		internal bool MayUseDynamicReferences
		{
			get
			{
				// Besides ID 1, LOOKUP, MATCH and CHOOSE, this also covers the two IDs that follow
				// CHOOSE.
				switch ( functionID )
				{
					case 1:
					case LOOKUPFunctionID:
					case MATCHFunctionID:
					case CHOOSEFunctionID:
					case CHOOSEFunctionID + 1:
					case CHOOSEFunctionID + 2:
						return true;
				}

				return false;
			}
		}

		#endregion MayUseDynamicReferences

		#region MinParams

		public byte MinParams
		{
			get { return this.minParams; }
		}

		#endregion MinParams

		#region Name

		public string Name
		{
			get { return this.name; }
		}

		#endregion Name

		#region NeedsFutureFunctionPrefix

		public bool NeedsFutureFunctionPrefix
		{
			get { return this.needsFutureFunctionPrefix; }
		}

		#endregion NeedsFutureFunctionPrefix

		#region ReturnClass

		public Tokens.TokenClass ReturnClass
		{
			get { return this.returnClass; }
		}

		#endregion ReturnClass

		#region TuplesDegree

		public int TuplesDegree
		{
			get { return this.tuplesDegree; }
		}

		#endregion TuplesDegree
    
		#region TuplesStart

		public int TuplesStart
		{
			get { return this.tuplesStart; }
		}

		#endregion TuplesStart

		#region WorkbookPath

		public string WorkbookPath
		{
			get { return this.workbookPath; }
		}

		#endregion WorkbookPath

		#endregion Properties

		#endregion Public Members

        private static void AddFunctionToMap(Function function, Dictionary<int, List<Function>> map)
        {
            List<Function> functionsWithNameLength;

            // Functions are grouped by name length, and each list is created with capacity 1 on
            // first use. Functions are appended without any duplicate check.
            int nameLength = function.Name.Length;
            if (!map.TryGetValue(nameLength, out functionsWithNameLength))
            {
                functionsWithNameLength = new List<Function>(1);
                map.Add(nameLength, functionsWithNameLength);
            }

            functionsWithNameLength.Add(function);
        }
    }
}
