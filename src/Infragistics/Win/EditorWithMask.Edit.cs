using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	public partial class EditorWithMask
	{
		private SpinWrapBehavior spinWrapBehavior = SpinWrapBehavior.Default;
		private MaskedEditTabNavigation tabNavigation = MaskedEditTabNavigation.NextControl;

		/// <summary>
		/// How spinning past a section's limit is handled; Default leaves it to <see cref="SpinWrapping"/>.
		/// </summary>
		public SpinWrapBehavior SpinWrapBehavior
		{
			get { return this.spinWrapBehavior; }
			set { this.spinWrapBehavior = value; }
		}

		/// <summary>
		/// Whether the Tab key moves the caret to the next (Shift+Tab: previous) edit section before it
		/// moves the focus to the next control.
		/// </summary>
		public MaskedEditTabNavigation TabNavigation
		{
			get { return this.tabNavigation; }
			set { this.tabNavigation = value; }
		}

		/// <summary>
		/// The state of the caret and selection in edit mode (UnInitialized out of edit mode).
		/// </summary>
		public MaskedEditState CurrentState
		{
			get { return this.HasEditInfo ? this.EditInfo.CurrentState : MaskedEditState.UnInitialized; }
		}

		/// <summary>
		/// The text selected in edit mode; setting it replaces the selection.
		/// </summary>
		protected override string SelectedTextInternal
		{
			get { return this.HasEditInfo ? this.EditInfo.SelectedText : string.Empty; }
			set
			{
				if ( this.HasEditInfo )
					this.EditInfo.SelectedText = value;
			}
		}

		/// <summary>
		/// The length of the text in edit mode (0 otherwise).
		/// </summary>
		protected override int TextLengthInternal
		{
			get { return this.HasEditInfo ? this.EditInfo.GetTotalNumberOfDisplayChars( ) : 0; }
		}

		/// <summary>
		/// Puts the text into the mask in edit mode; returns the number of characters the mask refused
		/// (-1 out of edit mode).
		/// </summary>
		public int SetText( string text )
		{
			return this.HasEditInfo ? this.EditInfo.SetText( text ) : -1;
		}

		/// <summary>
		/// Copies the selected text to the clipboard.
		/// </summary>
		public void Copy( )
		{
			this.ContextMenu_CopyEventHandler( );
		}

		/// <summary>
		/// Moves the selected text to the clipboard.
		/// </summary>
		public void Cut( )
		{
			this.ContextMenu_CutEventHandler( );
		}

		/// <summary>
		/// Puts the clipboard's text into the mask at the caret.
		/// </summary>
		public void Paste( )
		{
			this.ContextMenu_PasteEventHandler( );
		}

		/// <summary>
		/// Moves the caret to the next or previous edit section when Tab navigates by section and the
		/// caret is not in the last (first) one.
		/// </summary>
		private bool ProcessTabNavigation( KeyEventArgs e )
		{
			if ( e.KeyCode != Keys.Tab || e.Control || e.Alt || this.tabNavigation != MaskedEditTabNavigation.NextSection )
				return false;

			MaskedEditState edge = e.Shift ? MaskedEditState.FirstEditSection : MaskedEditState.LastEditSection;

			if ( 0 != ( this.EditInfo.CurrentState & edge ) )
				return false;

			return this.PerformAction( e.Shift ? MaskedEditAction.PreviousSectionAction : MaskedEditAction.NextSectionAction, false, false );
		}
	}
}
