/*
 * Stands for a broken #REF! reference as one shared object with no row, a column index of -1, and
 * a value that is always the reference error. It accepts no successors, contains nothing, and
 * compares equal to any other instance of its type.
 */
using System;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal sealed class ExcelReferenceError : RefBase
	{
        public static readonly ExcelReferenceError Instance = new ExcelReferenceError();

		private ExcelReferenceError() : base() { }
        

		#region Base class overrides

		#region AddSuccessor
		/// <summary>
		/// Ignoring successors keeps the shared instance from collecting dependents.
		/// </summary>
		public override void AddSuccessor(RefBase successor)
		{
		}
		#endregion //AddSuccessor

		#region ColumnIndex
		public override sealed Int16 ColumnIndex
		{
			get { return -1; }
		}
		#endregion //ColumnIndex

		#region ContainsReference
		public sealed override bool ContainsReference(IExcelCalcReference inReference)
		{
            return false;
		}
		#endregion //ContainsReference

		#region ElementName
		public sealed override string ElementName
		{
			get { return "#REF!"; }
		}
		#endregion //ElementName

		#region EqualsReferenceHelper
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			return (resolvedReference as ExcelReferenceError) != null;
		} 
		#endregion //EqualsReferenceHelper

		#region GetHashCode
		public override int GetHashCode()
		{
			// A constant hash stays consistent with equality, since every instance of this type
			// compares equal to the others.
			return 1;
		}
		#endregion //GetHashCode

		#region IsSubsetReference
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return false;
		}
		#endregion //IsSubsetReference

		#region Row
		public sealed override WorksheetRow Row
		{
			get { return null; }
		}
		#endregion //Row

		#region ValueInternal
		protected sealed override ExcelCalcValue ValueInternal
		{
			get { return new ExcelCalcValue(ExcelCalcErrorValue.ReferenceError); }
		} 
		#endregion

		#endregion //Base class overrides
	}
}
