using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A name a formula uses that the workbook does not define (yet): it has no target, and the formula's value is
	/// #NAME? while the name stays unconnected.
	/// </summary>
	internal class NamedReferenceUnconnected : NamedReferenceBase
	{
		#region Member Variables

		private NamedCalcReferenceUnconnected calcReference;

		#endregion // Member Variables

		#region Constructor

		internal NamedReferenceUnconnected( string name, object scope )
			: base( name, scope, false )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override IExcelCalcReference CalcReference
		{
			get
			{
				if ( this.calcReference == null )
					this.calcReference = new NamedCalcReferenceUnconnected( this );

				return this.calcReference;
			}
		}

		#endregion // Base Class Overrides
	}
}
