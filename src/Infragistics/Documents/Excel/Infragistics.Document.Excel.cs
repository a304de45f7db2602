/*
 * Keeps per-pane selection state for a worksheet, with a WorksheetSelection holding
 * WorksheetPaneSelection entries looked up by PaneLocation through a linear search. InitializeFrom
 * merges another selection into this one. For each source pane it reuses the entry with the same
 * location or appends a new one, then copies the location, active cell, id and ranges. Entries
 * whose location is absent from the source are left untouched.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal class WorksheetSelection
	{
		private List<WorksheetPaneSelection> _paneSelections;

		internal WorksheetSelection()
		{
			this._paneSelections = new List<WorksheetPaneSelection>();
		}

		#region (internal)PaneSelections
		internal IList<WorksheetPaneSelection> PaneSelections
		{
			get { return this._paneSelections; }
		}
		#endregion // PaneSelections

		#region GetSelection
		internal WorksheetPaneSelection GetSelection(PaneLocation location)
		{
			var index = this.IndexOf(location);
			// A missing location yields null rather than an exception, so callers must check the
			// result.
			return index >= 0 ? this._paneSelections[index] : null;
		} 
		#endregion // GetSelection

		#region IndexOf
		internal int IndexOf(PaneLocation location)
		{
			for ( int i = 0; i < this.PaneSelections.Count; i++ )
			{
				// The first match wins, so if two entries share a location, the later one is never
				// found by GetSelection or InitializeFrom.
				if ( this._paneSelections[i].Location == location )
					return i;
			}

			return -1;
		} 
		#endregion // IndexOf

		#region InitializeFrom
		internal void InitializeFrom(WorksheetSelection source)
		{
			foreach ( var sourcePaneSelection in source.PaneSelections )
			{
				var index = this.IndexOf(sourcePaneSelection.Location);
				WorksheetPaneSelection paneSelection;

				if ( index >= 0 )
				{
					paneSelection = this.PaneSelections[index];
				}
				else
				{
					// The new entry gets its Location from the copy on the next step.
					paneSelection = new WorksheetPaneSelection();
					this.PaneSelections.Add(paneSelection);
				}

				paneSelection.InitializeFrom(sourcePaneSelection);
			}
		} 
		#endregion // InitializeFrom
	}

	internal class WorksheetPaneSelection
	{
		private List<WorksheetRegionAddress> _ranges;

		internal WorksheetPaneSelection()
		{
			this._ranges = new List<WorksheetRegionAddress>();
		}

		#region ActiveCell
		internal WorksheetCellAddress ActiveCell { get; set; }
		#endregion // ActiveCell

		#region ActiveCellRangesId
		internal int ActiveCellRangesId { get; set; }
		#endregion // ActiveCellRangesId

		#region Location
		internal PaneLocation Location { get; set; }
		#endregion // Location

		#region Ranges
		internal IList<WorksheetRegionAddress> Ranges
		{
			get { return this._ranges; }
		}
		#endregion // Ranges

		#region CreateDefault
		internal static WorksheetPaneSelection CreateDefault(PaneLocation location = PaneLocation.TopLeft)
		{
			var sel = new WorksheetPaneSelection();
			// A default pane starts at cell (0, 0) with one range built from zeros.
			sel.ActiveCell = new WorksheetCellAddress(0, 0);
			sel.Location = location;
			sel.Ranges.Add(new WorksheetRegionAddress(0, 0, 0, 0));
			return sel;
		} 
		#endregion // CreateDefault

		#region InitializeFrom
		internal void InitializeFrom(WorksheetPaneSelection source)
		{
			this.Location = source.Location;
			this.ActiveCell = source.ActiveCell;
			this.ActiveCellRangesId = source.ActiveCellRangesId;

			// Clearing first makes the source ranges replace the old list, so repeated
			// initialization does not accumulate duplicates.
			this.Ranges.Clear();
			this._ranges.AddRange(source.Ranges);
		}
		#endregion // InitializeFrom
	}
}
