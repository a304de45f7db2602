using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal partial class DependencyGraph
	{
		private partial class SuccessorsResolvedEnumerable
		{
			/// <summary>
			/// Starts the enumeration over: the stored successors, then the regions that hold the cell. The
			/// enumerable is its own enumerator, so it is enumerated once.
			/// </summary>
			public IEnumerator<RefBase> GetEnumerator()
			{
				_isOnRegions = false;
				_successorsEnumerator = _successors.GetEnumerator();

				if (_regionLookupResult.HasItems)
					_regionsContainingCell = _regionLookupResult.Items.GetEnumerator();

				return this;
			}
		}
	}
}
