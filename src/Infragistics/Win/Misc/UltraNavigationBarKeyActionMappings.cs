/*
 * Holds the navigation bar's keyboard mappings: a collection created with capacity 50 that
 * LoadDefaultMappings fills with a default table. Each default entry names a key, an action, the
 * states that must be absent, the states that must be present, the special keys that must not be
 * held, and no required special keys. The indexer, GetEnumerator and CopyTo each call
 * VerifyMappingsAreLoaded before touching the items. CreateActionStateMappingsCollection pairs the
 * four location-activation actions with the LocationActive state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A collection of UltraNavigationBarKeyActionMapping objects that may be custom to this control or the loaded defaults.
	/// </summary>
	public class UltraNavigationBarKeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Initializes an new UltraNavigationBarKeyActionMappings collection.
		/// </summary>
		public UltraNavigationBarKeyActionMappings()
			: base( 50 )
		{
		}

		/// <summary>
		/// Loads a default set of keystroke mappings for the UltraNavigationBar.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Entries with the same key are told apart only by their state masks. Right with no
			// location active and nothing expanded maps to ActivateFirstLocation. Right with
			// LocationActive maps to ActivateNextLocation, but only when the last button is not
			// active. Right on the last location button maps to ActivateFirstLocation again. Left
			// mirrors this toward the last location. The previous-location Left entry disallows
			// all special keys, while its siblings disallow only Alt. Up and Down move through the
			// open list using the first and last list-item states. Down alone expands the active
			// location when it has a drop-down button. Escape closes the open list, or the
			// previous-locations list while editing, or cancels edit mode when that list is
			// hidden. F4 opens the previous-locations list when it is hidden, without requiring
			// edit mode, and closes it while editing. Return commits an edit only when the editor
			// has text.
			UltraNavigationBarKeyActionMapping[] defaultMappings =
				new UltraNavigationBarKeyActionMapping[] {

		new UltraNavigationBarKeyActionMapping
		(
			Keys.Right,
			UltraNavigationBarAction.ActivateFirstLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationActive | UltraNavigationBarStates.LocationExpanded,
			UltraNavigationBarStates.None,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Right,
			UltraNavigationBarAction.ActivateFirstLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.FirstLocationButtonActive,
			UltraNavigationBarStates.LastLocationButtonActive,
			SpecialKeys.Alt,
			0
		),		
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Left,
			UltraNavigationBarAction.ActivateLastLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationActive | UltraNavigationBarStates.LocationExpanded,
			UltraNavigationBarStates.None,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Left,
			UltraNavigationBarAction.ActivateLastLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.LastLocationButtonActive,
			UltraNavigationBarStates.FirstLocationButtonActive,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Right,
			UltraNavigationBarAction.ActivateNextLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.LastLocationButtonActive,
			UltraNavigationBarStates.LocationActive,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Left,
			UltraNavigationBarAction.ActivatePreviousLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.FirstLocationButtonActive,
			UltraNavigationBarStates.LocationActive,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Down,
			UltraNavigationBarAction.ActivateFirstLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationActive,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Down,
			UltraNavigationBarAction.ActivateFirstLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.FirstLocationListItemActive,
			UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.LastLocationListItemActive,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Up,
			UltraNavigationBarAction.ActivateLastLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationActive,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Up,
			UltraNavigationBarAction.ActivateLastLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LastLocationListItemActive,
			UltraNavigationBarStates.LocationExpanded | UltraNavigationBarStates.FirstLocationListItemActive,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Down,
			UltraNavigationBarAction.ActivateNextLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LastLocationListItemActive,
			UltraNavigationBarStates.LocationActive | UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Up,
			UltraNavigationBarAction.ActivatePreviousLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.FirstLocationListItemActive,
			UltraNavigationBarStates.LocationActive | UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Return,
			UltraNavigationBarAction.SelectActiveLocation,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationActive,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Down,
			UltraNavigationBarAction.ExpandActiveLocation,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.LocationExpanded,
			UltraNavigationBarStates.ActiveLocationHasDropDownButton,
			SpecialKeys.Alt,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Escape,
			UltraNavigationBarAction.CloseLocationsDropDownList,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Return,
			UltraNavigationBarAction.CloseLocationsDropDownList,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Escape,
			UltraNavigationBarAction.ClosePreviousLocationsDropDownList,
			UltraNavigationBarStates.None,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.PreviousLocationsDropDownVisible,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.F4,
			UltraNavigationBarAction.ClosePreviousLocationsDropDownList,
			UltraNavigationBarStates.None,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.PreviousLocationsDropDownVisible,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.F4,
			UltraNavigationBarAction.OpenPreviousLocationsDropDownList,
			UltraNavigationBarStates.PreviousLocationsDropDownVisible,
			UltraNavigationBarStates.None,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Escape,
			UltraNavigationBarAction.ExitEditModeCancel,
			UltraNavigationBarStates.PreviousLocationsDropDownVisible,
			UltraNavigationBarStates.InEditMode,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Return,
			UltraNavigationBarAction.ExitEditModeCommit,
			UltraNavigationBarStates.None,
			UltraNavigationBarStates.InEditMode | UltraNavigationBarStates.EditorHasText,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Prior,
			UltraNavigationBarAction.PageUp,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Next,
			UltraNavigationBarAction.PageDown,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.Home,
			UltraNavigationBarAction.ActivateFirstLocation,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
		new UltraNavigationBarKeyActionMapping
		(
			Keys.End,
			UltraNavigationBarAction.ActivateLastLocation,
			UltraNavigationBarStates.InEditMode,
			UltraNavigationBarStates.LocationExpanded,
			SpecialKeys.All,
			0
		),
			};

			// Mappings are added in table order, one Add call each.
			for (int i = 0; i < defaultMappings.Length; i++)
				this.Add(defaultMappings[i]);
		}

		#region Indexer

		/// <summary>
		/// Gets/Sets a specific mapping based upon it's affiliation within the collection.
		/// </summary>
		/// <value>
		/// <p class="body">The KeyActionMapping type for the UltraNavigationBar contol contains properties and methods that customize the behavior of the control's keyboard handling and allow you to force the control to accomplish specific actions based upon specific keystrokes or key/state combinations.</p>
		/// </value>
		public new UltraNavigationBarKeyActionMapping this[int index]
		{
			get
			{
				// The collection must be loaded before an item is read or written.
				this.VerifyMappingsAreLoaded( );
				return this.GetItem( index ) as UltraNavigationBarKeyActionMapping;
			}

			set
			{
				this.VerifyMappingsAreLoaded( );
				// The setter writes straight into List, once loading has been ensured.
				this.List[index] = value;
			}
		}
		#endregion Indexer

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can be used iterate through the key action mappings.
		/// </summary>
		public new UltraNavigationBarKeyActionMappingEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();
			// The enumerator is created only after loading, so enumeration sees the loaded
			// mappings.
			return new UltraNavigationBarKeyActionMappingEnumerator(this);
		}

		#endregion GetEnumerator

		#region CopyTo

		/// <summary>
		/// Implements ICollection's CopyTo method.
		/// </summary>
		public void CopyTo(UltraNavigationBarKeyActionMapping[] array, int index)
		{
			this.VerifyMappingsAreLoaded();

			base.CopyTo(array, index);
		}

		#endregion CopyTo

		#region CreateActionStateMappingsCollection

		/// <summary>
		/// Creates a new mapping between Action that require modifying controller state and the state they requires to be able to be performed (Action/State mappings).
		/// </summary>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// Each of the four activation actions is paired with LocationActive in the first state
			// slot and None in the second.
			return new KeyActionMappingsBase.ActionStateMappingsCollection(new KeyActionMappingsBase.ActionStateMapping[] {
											new KeyActionMappingsBase.ActionStateMapping( UltraNavigationBarAction.ActivateFirstLocation, (long)UltraNavigationBarStates.LocationActive, (long)UltraNavigationBarStates.None ),
											new KeyActionMappingsBase.ActionStateMapping( UltraNavigationBarAction.ActivateLastLocation, (long)UltraNavigationBarStates.LocationActive, (long)UltraNavigationBarStates.None ),
											new KeyActionMappingsBase.ActionStateMapping( UltraNavigationBarAction.ActivateNextLocation, (long)UltraNavigationBarStates.LocationActive, (long)UltraNavigationBarStates.None ),
											new KeyActionMappingsBase.ActionStateMapping( UltraNavigationBarAction.ActivatePreviousLocation, (long)UltraNavigationBarStates.LocationActive, (long)UltraNavigationBarStates.None ) } );
		}

		#endregion

		/// <summary>
		/// An enumerator for UltraNavigationBarKeyActionMappings
		/// </summary>
		public class UltraNavigationBarKeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="mappings">The mappings to enumerate.</param>
			public UltraNavigationBarKeyActionMappingEnumerator(UltraNavigationBarKeyActionMappings mappings)
				: base(mappings)
			{
			}

			/// <summary>
			/// Returns the current element.
			/// </summary>
			public new UltraNavigationBarKeyActionMapping Current
			{
				get
				{
					// The cast throws if the collection holds an item that is not an
					// UltraNavigationBarKeyActionMapping.
					return (UltraNavigationBarKeyActionMapping)base.Current;
				}
			}
		}
	}
}
