/*
 * Orders chart series by ascending Index; if either series is null, the two compare as equal
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class ISeriesSortComparer : IComparer<ISeries>
	{
		#region IComparer<ISeries> Members

		int IComparer<ISeries>.Compare(ISeries x, ISeries y)
		{
			if (x == null || y == null)
				return 0;

			return x.Index.CompareTo(y.Index);
		}

		#endregion
	}
}
