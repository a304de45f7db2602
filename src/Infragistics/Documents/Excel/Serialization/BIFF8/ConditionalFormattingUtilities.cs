/*
 * Sorts conditional formatting conditions paired with integer priorities into ascending priority
 * order, and fetches the current worksheet from a load manager's context stack.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	internal class ConditionPrioritySortComparer : System.Collections.Generic.IComparer<ConditionPriority>
	{
		#region IComparer<ConditionPriority> Members

		int System.Collections.Generic.IComparer<ConditionPriority>.Compare( ConditionPriority x, ConditionPriority y )
		{
			// A null on either side is reported as equal to the other value, so Priority is never
			// read from a null.
			if ( x == null || y == null )
				return 0;

			// Ascending order: a priority of 1 sorts before a priority of 3.
			return x.Priority.CompareTo( y.Priority );
		}

		#endregion
	}

	internal class ConditionPriority
	{
		public ConditionBase Condition { get; set;}

		public int Priority { get; set;}
	}

	internal static class CFUtils
	{
		public static Worksheet GetWorksheet( WorkbookLoadManagerExcel2003 loadManager, bool assert = true )
		{
			Worksheet ws = loadManager.ContextStack.Get<Worksheet>();
			if ( ws == null )
				return null;
			return ws;
		}
	}

}
