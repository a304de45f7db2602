using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The mappings that determine the action the masked editor takes when a key combination is pressed.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Initializes a new instance of the KeyActionMappings class.
		/// </summary>
		public KeyActionMappings( ) : base( Enum.GetValues( typeof( MaskedEditAction ) ).Length ) { }

		/// <summary>
		/// Every action needs an initialized editor (a parsed mask).
		/// </summary>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection( )
		{
			Array actions = Enum.GetValues( typeof( MaskedEditAction ) );
			ActionStateMapping[] actionStateMappings = new ActionStateMapping[ actions.Length ];

			for ( int i = 0; i < actions.Length; i++ )
				actionStateMappings[i] = new ActionStateMapping( (MaskedEditAction)actions.GetValue( i ), (long)MaskedEditState.UnInitialized, 0L );

			return new ActionStateMappingsCollection( actionStateMappings );
		}

		/// <summary>
		/// Adds the default mappings: the arrow, home and end keys move the caret, and without Shift
		/// the selection's pivot follows it (with Shift the text between them is selected), Ctrl with the left and right arrows moves a section,
		/// Delete and Backspace delete, the up and down arrows spin the section, and the clipboard
		/// keys copy, cut, paste and select all.
		/// </summary>
		public override void LoadDefaultMappings( )
		{
			const MaskedEditState none = 0;
			const MaskedEditState uninitialized = MaskedEditState.UnInitialized;

			KeyActionMapping[] defaults = new KeyActionMapping[]
			{
				new KeyActionMapping( Keys.Left, MaskedEditAction.LeftKeyAction, uninitialized, none, SpecialKeys.AltCtrl, 0 ),
				new KeyActionMapping( Keys.Left, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.All, 0 ),
				new KeyActionMapping( Keys.Right, MaskedEditAction.RightKeyAction, uninitialized, none, SpecialKeys.AltCtrl, 0 ),
				new KeyActionMapping( Keys.Right, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.All, 0 ),
				new KeyActionMapping( Keys.Left, MaskedEditAction.PreviousSectionAction, uninitialized, none, SpecialKeys.Alt, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.Left, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.AltShift, 0 ),
				new KeyActionMapping( Keys.Right, MaskedEditAction.NextSectionAction, uninitialized, none, SpecialKeys.Alt, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.Right, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.AltShift, 0 ),
				new KeyActionMapping( Keys.Home, MaskedEditAction.HomeAction, uninitialized, none, SpecialKeys.Alt, 0 ),
				new KeyActionMapping( Keys.Home, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.AltShift, 0 ),
				new KeyActionMapping( Keys.End, MaskedEditAction.EndAction, uninitialized, none, SpecialKeys.Alt, 0 ),
				new KeyActionMapping( Keys.End, MaskedEditAction.SetPivot, uninitialized, none, SpecialKeys.AltShift, 0 ),
				new KeyActionMapping( Keys.Up, MaskedEditAction.UpKeyAction, uninitialized, none, SpecialKeys.Alt, 0 ),
				new KeyActionMapping( Keys.Down, MaskedEditAction.DecrementKeyAction, uninitialized, none, SpecialKeys.Alt, 0 ),
				new KeyActionMapping( Keys.Delete, MaskedEditAction.Delete, uninitialized, none, SpecialKeys.All, 0 ),
				new KeyActionMapping( Keys.Back, MaskedEditAction.DeletePrev, uninitialized, none, SpecialKeys.All, 0 ),
				new KeyActionMapping( Keys.C, MaskedEditAction.CopyAction, uninitialized, none, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.Insert, MaskedEditAction.CopyAction, uninitialized, none, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.X, MaskedEditAction.CutAction, uninitialized, none, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.Delete, MaskedEditAction.CutAction, uninitialized, none, SpecialKeys.AltCtrl, SpecialKeys.Shift ),
				new KeyActionMapping( Keys.V, MaskedEditAction.PasteAction, uninitialized, none, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
				new KeyActionMapping( Keys.Insert, MaskedEditAction.PasteAction, uninitialized, none, SpecialKeys.AltCtrl, SpecialKeys.Shift ),
				new KeyActionMapping( Keys.A, MaskedEditAction.SelectAll, uninitialized, none, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
			};

			for ( int i = 0; i < defaults.Length; i++ )
				this.Add( defaults[i] );
		}

	}
}
