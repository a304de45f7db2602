/*
 * Registry of calc functions: a fixed array of operator implementations indexed by
 * UltraCalcOperatorFunction, and a case-insensitive dictionary of named functions. The constructor
 * fills the operator table, registers the three reference operators, calls
 * UltraCalcFunctionLoader.RegisterLoader and then runs the static Loader hook, if one is set, so
 * it can add more functions. Later Add or AddLibrary calls replace entries with the same name, and
 * name lookups return null for unknown or null names. Default is one shared instance built during
 * type initialization.
 */
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace Infragistics.Documents.Excel.CalcEngine
{


	#region UltraCalcFunctionFactory Class

	internal class UltraCalcFunctionFactory : IEnumerable
	{



		#region Infrastructure

		/// <summary>
		/// Built during type initialization, so the Loader hook runs as it stands at that moment.
		/// </summary>
		internal static readonly UltraCalcFunctionFactory Default = new UltraCalcFunctionFactory();

		public UltraCalcFunctionFactory()
		{
			#region operator functions setup

			// gets the integers for the UltraCalcOperator enum used to specify which 
			// operator functions to get
			//

			this.operators = new ExcelCalcFunction[15];

			// Each operator is stored at its enum value's index; the array has 15 slots, and
			// ValidateOperatorList asserts in debug builds that none is null.
			this.operators[(int)UltraCalcOperatorFunction.Plus] = new UltraCalcFunctionPlus();

			this.operators[(int)UltraCalcOperatorFunction.Minus] = new UltraCalcFunctionMinus();

			this.operators[(int)UltraCalcOperatorFunction.Multiply] = new UltraCalcFunctionMultiply();

			this.operators[(int)UltraCalcOperatorFunction.Divide] = new UltraCalcFunctionDivide();

			this.operators[(int)UltraCalcOperatorFunction.Eq] = new UltraCalcFunctionEqual();

			this.operators[(int)UltraCalcOperatorFunction.NE] = new UltraCalcFunctionNE();

			this.operators[(int)UltraCalcOperatorFunction.GE] = new UltraCalcFunctionGE();

			this.operators[(int)UltraCalcOperatorFunction.GT] = new UltraCalcFunctionGT();

			this.operators[(int)UltraCalcOperatorFunction.LE] = new UltraCalcFunctionLE();

			this.operators[(int)UltraCalcOperatorFunction.LT] = new UltraCalcFunctionLT();

			this.operators[(int)UltraCalcOperatorFunction.Concat] = new UltraCalcFunctionConcat();

			this.operators[(int)UltraCalcOperatorFunction.Expon] = new UltraCalcFunctionExpon();

			this.operators[(int)UltraCalcOperatorFunction.Percent] = new UltraCalcFunctionPercent();

			this.operators[(int)UltraCalcOperatorFunction.UnaryMinus] = new UltraCalcFunctionUnaryMinus();

			this.operators[(int)UltraCalcOperatorFunction.UnaryPlus] = new UltraCalcFunctionUnaryPlus();
			#endregion //operator functions setup

			// Keys are compared ignoring case under the invariant culture, and Add also lowercases
			// names, so lookups match whatever the case.
			this.functions = new Dictionary<string, ExcelCalcFunction>(
				Infragistics.Documents.Core.StringUtilities.StringComparerInvariantCultureIgnoreCase
			);
            // Registered first, so a loader function with the same name replaces them.
            this.Add(new UltraCalcFunctionXLIntersect());
            this.Add(new UltraCalcFunctionXLRange());
            this.Add(new UltraCalcFunctionXLUnion());

            // Map functions dynamically
            // We should not be directly referencing the functions
            // Instead, we should have registered the functions with the 
            // collection
            UltraCalcFunctionLoader.RegisterLoader();

            // Read after RegisterLoader runs; when no loader is set, only the three functions
            // above have names.
            if (UltraCalcFunctionFactory.Loader != null)
                Loader(this);

        } // ctor()



        /// <summary>
        /// Static, so one hook serves every factory instance, including Default.
        /// </summary>
        internal static Action<UltraCalcFunctionFactory> Loader { get; set; }

	    #endregion // Infrastructure



		#region Methods

        #region Public Methods

        // get function with name, name is not case sensitive
        //
        public ExcelCalcFunction this[string functionName] =>functionName != null
            ? this.functions.TryGetValue(functionName, out var value)
                ? value
                : null
            : null;
       

		// adds a calc function to the factory
		//
		public bool Add(ExcelCalcFunction function)
		{
			// A null function throws, while a nameless one is only refused below.
			if (function == null)
				throw new ArgumentNullException();

			string functionName = this.GetFunctionName(function);
			// A null or empty Name gives false and nothing is stored.
			if (functionName.Length == 0)
				return false;

			// Indexer assignment overwrites an existing entry with the same name instead of
			// throwing.
			this.functions[functionName] = function;
			return true;
		} // Add()



		// adds a assembly as calc function library
		//
		public bool AddLibrary(Assembly assembly)
		{
			if (assembly == null)
				return false;

			// GetTypes can throw ReflectionTypeLoadException when some types fail to load, and it
			// is not caught here.
			Type[] types = assembly.GetTypes();
			for (int i=0; i<types.Length; ++i)
			{
				Type t = types[i];
				// Only concrete subclasses are instantiated, since abstract types cannot be
				// created.
				if (t.IsSubclassOf(typeof(ExcelCalcFunction)) && !t.IsAbstract)
				{
					// create an instance of the function

					object o = assembly.CreateInstance(t.FullName);
					// CreateInstance by full name needs a public parameterless constructor and
					// throws when a found type lacks one; a null result is skipped.
					ExcelCalcFunction function = o as ExcelCalcFunction;
					if (function != null)
						this.Add(function);
				}
			} // next Type

			// True whenever the assembly is non-null, even if nothing was added or an Add returned
			// false.
			return true;
		} // AddLibrary()
        #endregion // Public Methods

        #region Internal Methods

        private string GetFunctionName(ExcelCalcFunction function)
		{
			string functionName = function.Name;

			if (functionName == null)
				return string.Empty;

			// Lowercasing with the invariant culture keeps keys the same whatever the thread's
			// culture.
			return functionName.ToLower(CultureInfo.InvariantCulture);
		} // GetFunctionName()


		/// <summary>
		/// Calls to this method are removed from builds without DEBUG defined.
		/// </summary>
		[Conditional("DEBUG")]
		private void ValidateOperatorList()
		{
			// make sure we have all function
			//
			for (int i=0; i<this.operators.Length; ++i)
			{
				System.Diagnostics.Debug.Assert(
					null != this.operators[i],
					"factory does not contain all operator functions");
			} // next
		} // ValidateOperatorList()



        #endregion // Internal Methods
        #endregion // Methods



        #region Properties

        // get an operator function
        //
        public ExcelCalcFunction GetOperator(UltraCalcOperatorFunction operatorType)
		{
			// No range check, so a value outside 0–14 throws IndexOutOfRangeException.
			int index = (int)operatorType;
			return this.operators[index];
		} // GetOperator()

		#endregion // Properties



		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			// Yields only the named functions; the operator array is separate and is not
			// enumerated.
			foreach(KeyValuePair<string,ExcelCalcFunction> kvp in this.functions)
				yield return kvp.Value;
		} // GetEnumerator()

		#endregion



		#region Member Variables

		/// <summary>
		/// Keys are lowercase function names.
		/// </summary>
		private Dictionary<string, ExcelCalcFunction> functions;
		/// <summary>
		/// Indexed by UltraCalcOperatorFunction and written only in the constructor.
		/// </summary>
		private ExcelCalcFunction[] operators;

		#endregion // Member Variables

	} // UltraCalcFunctionFactory

	#endregion // UltraCalcFunctionFactory Class
}
