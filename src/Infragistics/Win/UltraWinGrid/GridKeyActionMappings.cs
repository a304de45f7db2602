using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A collection of GridKeyActionMapping objects: the keys the grid maps to its actions.
	/// </summary>
	public class GridKeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Creates the collection; it is filled with the default mappings on first use.
		/// </summary>
		public GridKeyActionMappings() : base( 40 )
		{
		}

		/// <summary>
		/// Adds the default mappings: the arrow, page, home and end keys move between rows, Tab
		/// between rows as well, F2 toggles the edit mode, Escape leaves it, Delete deletes the
		/// selected rows and the plus and minus keys expand and collapse a row.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			GridKeyActionMapping[] mappings = new GridKeyActionMapping[] {
				//                       Key,            Action,                            disallowed state,          required state,         disallowed keys,  required keys
				new GridKeyActionMapping( Keys.Up,       UltraGridAction.AboveRow,          UltraGridState.None,       UltraGridState.Row,     SpecialKeys.Alt,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Down,     UltraGridAction.BelowRow,          UltraGridState.None,       UltraGridState.None,    SpecialKeys.Alt,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Tab,      UltraGridAction.NextRowByTab,      UltraGridState.None,       UltraGridState.None,    SpecialKeys.All,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Tab,      UltraGridAction.PrevRowByTab,      UltraGridState.None,       UltraGridState.Row,     SpecialKeys.AltCtrl, SpecialKeys.Shift ),
				new GridKeyActionMapping( Keys.Home,     UltraGridAction.FirstRowInGrid,    UltraGridState.None,       UltraGridState.None,    SpecialKeys.Alt,  SpecialKeys.Ctrl ),
				new GridKeyActionMapping( Keys.End,      UltraGridAction.LastRowInGrid,     UltraGridState.None,       UltraGridState.None,    SpecialKeys.Alt,  SpecialKeys.Ctrl ),
				new GridKeyActionMapping( Keys.F2,       UltraGridAction.ToggleEditMode,    UltraGridState.None,       UltraGridState.Row,     SpecialKeys.All,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Escape,   UltraGridAction.ExitEditMode,      UltraGridState.None,       UltraGridState.Row,     SpecialKeys.All,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Delete,   UltraGridAction.DeleteRows,        UltraGridState.None,       UltraGridState.Row,     SpecialKeys.All,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Add,      UltraGridAction.ExpandRow,         UltraGridState.None,       UltraGridState.Row,     SpecialKeys.All,  SpecialKeys.None ),
				new GridKeyActionMapping( Keys.Subtract, UltraGridAction.CollapseRow,       UltraGridState.None,       UltraGridState.Row,     SpecialKeys.All,  SpecialKeys.None )
			};

			for ( int i = 0; i < mappings.Length; i++ )
				this.Add( mappings[ i ] );
		}

		/// <summary>
		/// The state each action requires: the row actions need an active row.
		/// </summary>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			return new KeyActionMappingsBase.ActionStateMappingsCollection(
				new KeyActionMappingsBase.ActionStateMapping[] {
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.ToggleEditMode, (long)UltraGridState.None, (long)UltraGridState.Row ),
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.EnterEditMode, (long)UltraGridState.None, (long)UltraGridState.Row ),
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.DeleteRows, (long)UltraGridState.None, (long)UltraGridState.Row ),
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.ExpandRow, (long)UltraGridState.None, (long)UltraGridState.Row ),
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.CollapseRow, (long)UltraGridState.None, (long)UltraGridState.Row ),
					new KeyActionMappingsBase.ActionStateMapping( UltraGridAction.CommitRow, (long)UltraGridState.None, (long)UltraGridState.Row )
				} );
		}

		/// <summary>
		/// The mapping at the index.
		/// </summary>
		public GridKeyActionMapping this[ int index ]
		{
			get
			{
				this.VerifyMappingsAreLoaded();
				return (GridKeyActionMapping)this.GetItem( index );
			}
		}

		/// <summary>
		/// Returns an enumerator over the mappings.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();
			return this.List.GetEnumerator();
		}
	}
}
