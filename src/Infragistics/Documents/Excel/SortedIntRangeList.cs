namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Represents a list of zero-based index values
	/// </summary>
	internal class SortedIntRangeList
	{
		/// <summary>
		/// Represents a range of index values described by a start and end index
		/// </summary>
		private struct IntRange
		{
			internal int Start; // the index of the first index value in the range
			internal int End; // the index of the last index value in the range

			internal IntRange(int start, int end)
			{
				this.Start = start;
				this.End = end;
			}

			internal int Count
			{
				get
				{
					return (this.End - this.Start) + 1;
				}
			}

			public override string ToString()
			{
				return String.Format("{0}-{1}", this.Start, this.End);
			}
		}

		/// <summary>
		/// Sentinel meaning the cached item count must be recomputed; no real count can be
		/// negative, so it never collides with a real total.
		/// </summary>
		private const int DirtyItemCount = -1;
		/// <summary>
		/// Kept sorted by Start with no overlapping or touching ranges, since AddRange merges
		/// neighbours; FindRangeIndex's binary search relies on this.
		/// </summary>
		private List<IntRange> _ranges;
		private int _itemCount;

		internal SortedIntRangeList()
		{
			this._ranges = new List<IntRange>();
			// A new list starts dirty rather than at zero; the first ItemCount read recomputes it,
			// giving 0 for an empty list.
			this._itemCount = DirtyItemCount;
		}

		/// <summary>
		/// Returns the total number of indexes in the list
		/// </summary>
		internal int ItemCount
		{
			get
			{
				// Recomputed lazily by summing range lengths, e.g. ranges 25-27 and 49-53 give 3 +
				// 5 = 8.
				if (this._itemCount == DirtyItemCount)
				{
					this._itemCount = 0;
					for (int i = 0; i < this._ranges.Count; i++)
						this._itemCount += _ranges[i].Count;
				}

				return this._itemCount;
			}
		}

		/// <summary>
		/// Returns the number of ranges of contiguous sequential values in the list
		/// </summary>
		internal int RangeCount
		{
			get { return this._ranges.Count; }
		}

		/// <summary>
		/// Adds an index to the list
		/// </summary>
		/// <param name="itemIndex">The index to add</param>
		internal void Add(int itemIndex)
		{
			this.AddRange(itemIndex, itemIndex);
		}

		/// <summary>
		/// Adds a range of indexes to the list
		/// </summary>
		/// <param name="startItemIndex">The first index in the range</param>
		/// <param name="endItemIndex">The last index in the range</param>
		internal void AddRange(int startItemIndex, int endItemIndex)
		{
			// Searching for start - 1 and end + 1 finds ranges that merely touch the new one as
			// well as ranges that overlap it, so [5-7] plus [8-9] becomes one range [5-9].
			int firstRange = this.FindRangeIndex(startItemIndex - 1);
			int lastRange = this.FindRangeIndex(endItemIndex + 1);

			// check for easy case first
			if (firstRange == lastRange)
			{
				// A negative result is the complement of the insert position, so ~firstRange is
				// where the new range keeps the list sorted.
				if (firstRange < 0) // then the range doesn't exist in the list, so insert it
				{
					int insertAt = ~firstRange;
					IntRange newRange = new IntRange(startItemIndex, endItemIndex);
					this._ranges.Insert(insertAt, newRange);
				}

				// ranges will already be correct in all other cases
			}
			else
			{
				// now the complex case where the range spans one or two existing ranges, so we might 
				// have to merge those ranges with the new range
				if (firstRange < 0) // the start of the new range isn't touching an existing range
				{
					// Nothing touches the start, so the first range to reuse is the one at the
					// insert position.
					firstRange = ~firstRange;
				}
				else // the start does touch an exiting range, so reset the startItemIndex
				{
					startItemIndex = this._ranges[firstRange].Start;
				}

				if (lastRange < 0) // the end doesn't touch an existing range
				{
					// The insert position for end + 1 is the first range after the new span, so
					// the last range it covers is one before that.
					lastRange = ~lastRange - 1;
				}
				else // the end does touch an existing range, so reset the endItemIndex
				{
					endItemIndex = this._ranges[lastRange].End;
				}

				// now firstRange and lastRange are the first and last ranges covered by the new range, 
				// so slap in the new one and remove the others
				if (firstRange == this._ranges.Count)
				{
					this._ranges.Add(new IntRange(startItemIndex, endItemIndex));
				}
				else
				{
					// The first covered range is reused in place with the merged bounds, and the
					// later covered ranges are then dropped.
					IntRange temp = this._ranges[firstRange];
					temp.Start = startItemIndex;
					temp.End = endItemIndex;
					this._ranges[firstRange] = temp;

					// remove any inbetween
					for (int i = lastRange; i > firstRange; i--)
						this._ranges.RemoveAt(i);
				}
			}

			this._itemCount = DirtyItemCount;
		}

		/// <summary>
		/// Clears all indexes from the list
		/// </summary>
		internal void Clear()
		{
			this._ranges.Clear();
			// An empty list has a known count of zero, so the cache does not need to be marked
			// dirty.
			this._itemCount = 0;
		}

		/// <summary>
		/// Returns true if the list contains the specified index
		/// </summary>
		/// <param name="itemIndex">The index to check</param>
		/// <returns>True if the item exists in the list, false otherwise</returns>
		internal bool Contains(int itemIndex)
		{
			return this.FindRangeIndex(itemIndex) >= 0;
		}

		/// <summary>
		/// Returns the index of the range containing itemIndex, or the complement of the position
		/// where a range holding it would be inserted; the result is negative exactly when the
		/// index is absent.
		/// </summary>
		private int FindRangeIndex(int itemIndex)
		{
			List<IntRange> localRanges = this._ranges;

			// simple binary search
			int first = 0;
			int last = localRanges.Count - 1;
			int index = 0;

			while (first <= last)
			{
				index = (first + last) / 2;

				IntRange range = localRanges[index];

				if (range.Start > itemIndex)
				{
					last = index - 1;

					continue;
				}

				if (range.End < itemIndex)
				{
					first = index + 1;
					continue;
				}

				// we found the range containing the number whose index we passed in
				return index;
			}

			// Not found: the one's complement of the index where the value would need to be inserted. Note that this is always an unfilled index.
			return ~first;
		}

		/// <summary>
		/// Returns the item at a certain zero-based offset. For example, if the list contained the numbers 25, 26, 27, 49, 50, 51, 52, 53 then
		/// the number at offset 4 would be 50 (if they were added using the AddRange method). Added using the Add method would result in the same.
		/// </summary>
		/// <param name="offset">The zero-based offset</param>
		/// <returns>The item if found, NULL otherwise</returns>
		internal int? GetItemAt(int offset)
		{
			for (int i = 0, count = this._ranges.Count; i < count; i++)
			{
				IntRange range = this._ranges[i];

				// With 25-27 and 49-53, offset 4 skips 3 items in the first range, leaving 1,
				// which gives 49 + 1 = 50.
				if (range.Count > offset)
					return range.Start + offset;

				offset -= range.Count;
			}

			// Null when the offset is at or beyond ItemCount, or when the list is empty.
			return null;
		}

		/// <summary>
		/// rangeIndex must be in 0..RangeCount-1; List indexing throws otherwise.
		/// </summary>
		internal int GetRangeStart(int rangeIndex)
		{
			return this._ranges[rangeIndex].Start;
		}

		internal int GetRangeEnd(int rangeIndex)
		{
			return this._ranges[rangeIndex].End;
		}

		/// <summary>
		/// Returns all the ItemIndex values in the list (slow -- use sparingly)
		/// </summary>
		internal IEnumerable<int> GetItems()
		{
			foreach (IntRange range in this._ranges)
			{
				for (int i = range.Start; i <= range.End; i++)
					yield return i;
			}
		}

		/// <summary>
		/// Removes an index from the list
		/// </summary>
		/// <param name="itemIndex">The index to remove</param>
		/// <returns><b>True</b> if the index was found in the list and removed, <b>False</b> if it was not found</returns>
		internal bool Remove(int itemIndex)
		{
			int rangeIndex = this.FindRangeIndex(itemIndex);

			if (rangeIndex < 0) // not found
			{
				return false;
			}

			// The count is only marked dirty once the index has been found, so a failed removal
			// keeps the cached total.
			this._itemCount = DirtyItemCount;
			IntRange range = this._ranges[rangeIndex];

			// simplest case first; the range is one item and is the one we're removing.
			if (range.Count == 1)
			{
				this._ranges.RemoveAt(rangeIndex);
			}
			else // the range has to be modified or split
			{
				// IntRange is a struct, so these edits change only the local copy until it is
				// written back after the if-chain.
				if (range.Start == itemIndex)
					range.Start++;
				else if (range.End == itemIndex)
					range.End--;
				else // need to split the range
				{
					int endIndex = range.End;
					// Removing 5 from 3-8 leaves 3-4 here and inserts 6-8 right after it, which
					// keeps the list sorted.
					range.End = itemIndex - 1;
					this._ranges.Insert(rangeIndex + 1,
						new IntRange(itemIndex + 1, endIndex));
				}

				this._ranges[rangeIndex] = range;
			}

			return true;
		}

		/// <summary>
		/// Removes an index from a certain zero-based offset in the list. For example, if the list contained the numbers 
		/// 25, 26, 27, 49, 50, 51, 52, 53 then the number at offset 4 would be 50 (if they were added using the AddRange method). 
		/// Added using the Add method would result in the same.
		/// </summary>
		/// <param name="itemOffset">The zero-based offset of the index to remove</param>
		internal void RemoveAt(int itemOffset)
		{
			int? item = this.GetItemAt(itemOffset);

			if (item != null)
				this.Remove(item.Value);
		}

		/// <summary>
		/// Removes a range of indexes from the list
		/// </summary>
		/// <param name="startItemIndex">The start of the range of indexes to remove</param>
		/// <param name="endItemIndex">The end of the range of indexes to remove</param>
		internal void RemoveRange(int startItemIndex, int endItemIndex)
		{
			// make sure it goes in the right order
			if (endItemIndex < startItemIndex)
			{
				int temp = endItemIndex;
				endItemIndex = startItemIndex;
				startItemIndex = temp;
			}

			int rangeStart = this.FindRangeIndex(startItemIndex);
			int rangeEnd = this.FindRangeIndex(endItemIndex);

			// easiest case first
			if (rangeStart == rangeEnd)
			{
				// wasn't found
				if (rangeStart < 0)
					return;

				IntRange range = this._ranges[rangeStart];

				// easy to have two cases; remove one off the end or off the start
				if (range.Start < startItemIndex)
				{
					// case of having to split the range; removing the inner part of it
					if (endItemIndex < range.End)
					{
						this._ranges.Insert(rangeStart + 1, new IntRange(endItemIndex + 1, range.End));
					}

					// we're cutting off the end
					range.End = startItemIndex - 1;
					this._ranges[rangeStart] = range;
				}
				else if (endItemIndex == range.End)
				{
					this._ranges.RemoveAt(rangeStart);
				}
				else // cut off the beginning
				{
					range.Start = endItemIndex + 1;
					this._ranges[rangeStart] = range;
				}
			}
			else // the range spans multiple of our ranges, so we need to cut off the ends of the starting 
			// and ending ranges if they exist and remove all the ranges inbetween
			{
				// cut off the end
				if (rangeStart >= 0 && this._ranges[rangeStart].Start < startItemIndex)
				{
					IntRange range = this._ranges[rangeStart];
					range.End = startItemIndex - 1;
					this._ranges[rangeStart] = range;
					rangeStart++;
				}
				else if (rangeStart < 0)
					rangeStart = ~rangeStart;

				// cut off the start
				if (rangeEnd >= 0 && this._ranges[rangeEnd].End > endItemIndex)
				{
					IntRange range = this._ranges[rangeEnd];
					range.Start = endItemIndex + 1;
					this._ranges[rangeEnd] = range;
					rangeEnd--;
				}
				else if (rangeEnd < 0)
					rangeEnd = ~rangeEnd - 1;

				// now remove everything inbetween guys
				if (rangeStart <= rangeEnd)
				{
					this._ranges.RemoveRange(rangeStart, rangeEnd - rangeStart + 1);
				}
			}

			this._itemCount = DirtyItemCount;
		}
	}
}
