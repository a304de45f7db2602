/*
 * Feeds an UltraFormattedTextEditor's read-only, display style, spell checker, always-in-edit-mode
 * and active-drawing state to its embedded editor, reading each value from the control on every
 * call. The base owner only eats mouse-down messages; this one also lets a run-time click put the
 * editor into edit mode and focus the control.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The <i>EditorOwnerInfo</i> implementation for the <see cref="UltraFormattedTextEditor"/> control.
	/// </summary>
	internal class FormattedTextEditorOwnerInfo : FormattedTextEditorOwnerInfoBase
	{
		internal FormattedTextEditorOwnerInfo(UltraFormattedTextEditor control) : base(control)
		{

		}

		internal UltraFormattedTextEditor FormattedTextEditor
		{
			get 
			{
				return (UltraFormattedTextEditor)this.control;
			}
		}

		#region IsReadOnly

		public override bool IsReadOnly(object ownerContext)
		{
			return this.FormattedTextEditor.ReadOnly;
		}

		#endregion // IsReadOnly

		#region Infragistics Source Cleanup (Region)




#region OnEditorMouseDown

		public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
		{
			EmbeddableEditorBase editor = this.Control.Editor;

			if ( this.DesignMode == false )
			{
				// Only an element hosted by this control's own editor may start edit mode.
				if ( editor.IsInEditMode == false && embeddableElem.Editor == editor  )
				{
					editor.EnterEditMode( embeddableElem ); 
				}
				// Checked again after EnterEditMode, so focus moves only when edit mode was
				// actually entered.
				if ( editor.IsInEditMode && !this.Control.ContainsFocus )
				{
					this.Control.Focus();
				}
			}

			// The message is eaten in every case, design mode included.
			e.EatMessage = true;
		}

#endregion // OnEditorMouseDown
		#endregion // Infragistics Source Cleanup (Region)

		#region Infragistics Source Cleanup (Region)


		#region GetDisplayStyle
		public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
		{
			return this.FormattedTextEditor.DisplayStyleResolved;
		}
		#endregion //GetDisplayStyle

		#region GetSpellChecker
		public override Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker GetSpellChecker(object ownerContext)
		{
			Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellChecker = this.FormattedTextEditor.SpellChecker;
			
			// The control's own spell checker wins, and the base is asked only when none is set.
			if (spellChecker != null)
				return spellChecker;

			return base.GetSpellChecker(ownerContext);
		}
		#endregion //GetSpellChecker

		#region IsEditorAlwaysInEditMode





		public override bool IsEditorAlwaysInEditMode(EmbeddableEditorBase editor)
		{
			return this.FormattedTextEditor.AlwaysInEditMode;
		}
		#endregion //IsEditorAlwaysInEditMode

		#region DrawAsActive

		public override DefaultableBoolean DrawAsActive(object ownerContext)
		{
			// Because design mode is tested first, the control draws as active in design mode even
			// when it is disabled.
			if ( this.DesignMode )
				return DefaultableBoolean.True;

			if (!control.Enabled)
				return DefaultableBoolean.False;
			
			return base.DrawAsActive(ownerContext);
		}

		#endregion // DrawAsActive
		#endregion // Infragistics Source Cleanup (Region)

	}
}
