/*
 * Pairs a first and last item value in fields callers may change.
 */
namespace Infragistics.Documents.Excel
{
	internal sealed class MutableItemRange
	{
		internal MutableItemRange(int first, int last)
		{
			this.FirstItem = first;
			this.LastItem = last;
		}

		public int FirstItem;
		public int LastItem;
	}
}
