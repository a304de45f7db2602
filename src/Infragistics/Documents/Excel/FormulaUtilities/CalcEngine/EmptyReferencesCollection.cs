using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// An <see cref="IExcelCalcReferenceCollectionEx"/> instance to use for RefBase objects that don't have any predecessors.
	/// </summary>
	internal class EmptyReferencesCollection : IExcelCalcReferenceCollectionEx
	{
		/// <summary>
		/// The constructor is private so every reference with no predecessors shares the stateless
		/// Instance.
		/// </summary>
		private EmptyReferencesCollection() { }

		/// <summary>
		/// The single instance of the EmptyReferencesCollection class.
		/// </summary>
		public static readonly EmptyReferencesCollection Instance = new EmptyReferencesCollection();

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion

		#region IEnumerable<IExcelCalcReference> Members

		/// <summary>
		/// Returns the IEnumerator for an empty list.
		/// </summary>
		public IEnumerator<IExcelCalcReference> GetEnumerator()
		{
			// Each call returns a new iterator that ends at once, so enumerations of the shared
			// instance never affect each other.
			yield break;
		}

		#endregion
	}

}
