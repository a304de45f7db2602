/*
 * Drives editing of a masked value: a caret index and a pivot index point into the flat run of
 * display characters formed by the mask's sections, and keystrokes, clicks, drags, clipboard
 * actions and spins become changes to those sections. Typed characters pass through
 * InternalProcessChar, which may move to another section and call itself again. Deletions go
 * through Delete, which shifts characters left across sections unless the editor forbids it. Most
 * text-changing methods compare the text before and after and raise the value-changed event only
 * on a difference. The caret is painted by hand from bitmaps that OnAfterDraw caches and ShowCaret
 * swaps in and out.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Permissions;
using System.Security;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Holds the per-edit state on top of a MaskInfo: caret and pivot indexes, insert mode,
	/// horizontal scroll offset, caret bitmaps and the memory of the last rejected character. The
	/// bitmaps are released by Reset and by disposal.
	/// </summary>
	internal class EditInfo : Infragistics.Shared.SubObjectBase
	{
		/// <summary>
		/// Source of the sections, prompt and pad characters, culture characters and owner; every
		/// text and value operation goes through it, and Initialize rejects null.
		/// </summary>
		private Infragistics.Win.UltraWinMaskedEdit.MaskInfo				maskInfo;
		/// <summary>
		/// UI element the editor is hosted in; used for dirtying, invalidation, child element
		/// lookup and the owner context. Initialize rejects null, so it is set after construction.
		/// </summary>
		private EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement;

		// this offset is relevant only when we there are too many characters in the edit
		// control to fit in the width. it letsus keep track of the distance by which the
		// characters are currently being shifted inside the edit though the caret may not
		// be all the way at the left or the right causing some text be be partially visible.
		// when the caret goes past the edit control boundary this offset will change in
		// order to have the caret visible at all times.
		internal int										editAreaElementOffset;
		/// <summary>
		/// Where the inverted caret was last painted by ShowCaret; Rectangle.Empty means there is
		/// no painted caret whose background must be restored.
		/// </summary>
		private Rectangle									oldCaretRect = Rectangle.Empty;
		// insert mode or not
		private bool										insertMode;
		/// <summary>
		/// Copy of the pixels under the caret rectangle, captured in OnAfterDraw and drawn back by
		/// ShowCaret to erase the caret.
		/// </summary>
		private Bitmap										cachedCaretBitmapOrig;
		/// <summary>
		/// Pixel-inverted version of cachedCaretBitmapOrig, drawn by ShowCaret and OnAfterDraw to
		/// show the caret.
		/// </summary>
		private Bitmap										cachedCaretBitmapInverted;
		/// <summary>
		/// Black-filled bitmap last returned by GetCaretBitmap; kept so the next call, Reset or
		/// disposal can free it.
		/// </summary>
		private Bitmap										lastCreatedCaretBitmap;

		// this is the current caret position in any given moment.
		// this is an index to the character not a pixel coordinate
		private int											caretPosition;
		// this is not actually a caret position per se. this indicates where the
		// opposite end of the selection is. if nothing is selected both the caret
		// pos and pivot pos are the same.
		// this is an index to the character not a pixel coordinate
		private int											pivotPosition;

		/// <summary>
		/// Last character rejected by IllegalCharPressed; ProcessKeyPress clears it before
		/// processing and checks it afterwards to decide whether to raise the text-changed event.
		/// </summary>
		private char										lastIllegalChar;

		/// <summary>
		/// Display character at which the last rejection happened, or null when the caret was past
		/// the end; SetSelectedText clears it before each character and stops pasting once it is
		/// set again.
		/// </summary>
		private DisplayCharBase								lastIllegalDisplayChar;

		/// <summary>
		/// Set while OnAfterDraw runs so a nested call returns at once instead of drawing again.
		/// </summary>
		private bool										inOnAfterDraw;

		/// <summary>
		/// Cached result of the unmanaged-code permission check in GetCaretBitmap: Default until
		/// the check runs, then True or False for the life of this object.
		/// </summary>
		private DefaultableBoolean hasUnmanagedCodeRights = DefaultableBoolean.Default;

        /// <summary>
        /// One-shot flag: when set, the next decimal separator passed to InternalProcessChar is
        /// consumed without any effect and the flag is cleared.
        /// </summary>
        internal bool skipNextDecimalKeyPress = false;

		/// <summary>
		/// All validation and caret placement happen in Initialize; the constructor adds nothing
		/// else.
		/// </summary>
		internal EditInfo(MaskInfo maskInfo, EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement)
		{
			Initialize(maskInfo, maskEditEmbeddableElement);
		}
		/// <summary>
		/// Resets state first, then stores both references, throwing ArgumentNullException for
		/// either null, and places the caret where the first keystroke makes sense for numeric
		/// masks. For other masks the caret stays at 0.
		/// </summary>
		private void Initialize(MaskInfo maskInfo, EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement)
		{
			// Clears caret bitmaps, caret, pivot, offset and illegal-character memory so the
			// instance starts from defaults.
			Reset();

			if(maskInfo == null)
				throw new System.ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_61"), Shared.SR.GetString("LE_ArgumentNullException_62"));
			
			if(maskEditEmbeddableElement == null)
				throw new System.ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_63"), Shared.SR.GetString("LE_ArgumentNullException_64"));

			this.maskInfo = maskInfo;

			this.maskEditEmbeddableElement = maskEditEmbeddableElement;

			// LastEditSection reads the sections through maskInfo, so this lookup must come after
			// the field is assigned.
			FractionPartContinuous lastContinuousFracSection = LastEditSection as FractionPartContinuous;
			// -1 means no preferred position was found; the caret then stays at the 0 that Reset
			// set.
			int casretPos = -1;

			// if we are at a continued fraction, we want to be sure to position ourselves
			// after the fraction since it can be empty but insert another char via InsertAt
			if ( lastContinuousFracSection != null && lastContinuousFracSection.LastDisplayChar != null )
				casretPos = 1 + lastContinuousFracSection.LastDisplayChar.OverallIndexInEdit;
			else
			{
				// Only a leading number section is considered; FirstEditSection steps over a
				// leading literal section, so a literal prefix does not stop this check.
				NumberSection number = this.FirstEditSection as NumberSection;

				// look for the first filled position and otherwise just pick the
				// position after the number section
				if ( number != null )
				{
					// Example: a number section over positions 2..7 with digits filled from 5 puts
					// the caret at 5; an entirely empty one puts it at 8, just after the section.
					DisplayCharBase dc = number.FirstFilledChar;

					if ( dc != null )
						casretPos = dc.OverallIndexInEdit;
					else
					{
						dc = number.LastDisplayChar;

						if ( dc != null )
							casretPos = 1 + dc.OverallIndexInEdit;
					}
				}
			}

			// if we have a position, use it
			if ( casretPos >= 0 )
			{
				// Caret and pivot start equal, so nothing is selected initially.
				this.pivotPosition = this.caretPosition = casretPos;

				// Pushes the horizontal offset to its extreme when any character is filled; with
				// empty text the offset stays at 0.
				ScrollAllTheWayRightHelper();
			}
		}
		/// <summary>
		/// Returns the edit state to defaults: disposes all three caret bitmaps, puts caret and
		/// pivot at 0, turns insert mode on and clears the scroll offset, the painted caret
		/// rectangle and the illegal-character memory. It does not touch maskInfo or the element.
		/// </summary>
		private void Reset()
		{
			// cleanup caret stuff
			if ( this.cachedCaretBitmapInverted != null )
				this.cachedCaretBitmapInverted.Dispose();
			// Each field is nulled right after Dispose so a later Reset or OnDispose never
			// disposes the same bitmap twice.
			this.cachedCaretBitmapInverted = null;

			if ( this.cachedCaretBitmapOrig != null )
				this.cachedCaretBitmapOrig.Dispose();
			this.cachedCaretBitmapOrig = null;

			if ( this.lastCreatedCaretBitmap != null )
				this.lastCreatedCaretBitmap.Dispose();
			this.lastCreatedCaretBitmap = null;

			this.caretPosition				= 0;
			this.pivotPosition				= 0;

			// set the insert mode defaul value
			this.insertMode					= true;
			this.editAreaElementOffset		= 0;
			this.oldCaretRect				= Rectangle.Empty;
			this.lastIllegalChar			= '\0';
			this.lastIllegalDisplayChar		= null;
		}

		internal MaskInfo MaskInfo								{ get{ return this.maskInfo; } }

		/// <summary>
		/// Forwards MaskInfo's design mode; PerformAction, InternalProcessChar, SelectAll,
		/// MouseDragged and OnAfterDraw do nothing while it is true.
		/// </summary>
		internal bool DesignMode
		{
			get{ return this.MaskInfo.DesignMode; }
		}

		internal EditorWithMaskEmbeddableUIElement MaskEditEmbeddableElement
		{
			get{ return this.maskEditEmbeddableElement; }
		}

		/// <summary>
		/// Finds the MaskedEditUIElement among the embeddable element's descendants; null when none
		/// exists, which CaretRect and the scrolling methods treat as nothing to measure.
		/// </summary>
		internal MaskedEditUIElement MaskEditElement
		{
			get
			{
				UIElement element = this.MaskEditEmbeddableElement;

				if ( element != null )
					return (MaskedEditUIElement)element.GetDescendant( typeof(MaskedEditUIElement) );

				return null;
			}
		}
		
		/// <summary>
		/// Shows the caret; same as ShowCaret(true).
		/// </summary>
		internal void ShowCaret()
		{
			ShowCaret(true);
		}
		/// <summary>
		/// Paints or erases the caret directly on the owner control with a fresh Graphics. Showing
		/// first restores the background at the previous rectangle when the caret moved, then draws
		/// the inverted bitmap at the new rectangle and records it in oldCaretRect; hiding only
		/// restores. Both rely on the bitmaps OnAfterDraw cached and draw nothing while those are
		/// null.
		/// </summary>
		internal void ShowCaret(bool show)
		{
			Control parentControl = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );

			// Returning here leaves oldCaretRect untouched, so a later call on a visible control
			// can still erase the old caret.
			if (parentControl == null || !parentControl.Created || !parentControl.Visible)
				return;

			Graphics gr = parentControl.CreateGraphics();
        
		
			if ( true == show )
			{
				Rectangle caretRect = this.CaretRect;

				// When the rectangle has not moved, the old caret is not erased; the inverted
				// bitmap below is simply painted again at the same place.
				if ( Rectangle.Empty != this.oldCaretRect &&
					// don't erase if the rect is the same - this
					// will avoid the flickering
					caretRect != this.oldCaretRect )
				{
					// The source rectangle is the whole bitmap, so the saved pixels are drawn back
					// exactly over the rectangle they were captured from.
					if ( this.cachedCaretBitmapOrig != null )
						gr.DrawImage( this.cachedCaretBitmapOrig, this.oldCaretRect,
							new Rectangle( Point.Empty, this.cachedCaretBitmapOrig.Size ),
							GraphicsUnit.Pixel );
					
					this.oldCaretRect = Rectangle.Empty;
				}
			
				// Now create the new caret		
				if ( this.cachedCaretBitmapInverted != null )
					gr.DrawImage( this.cachedCaretBitmapInverted, caretRect,
						new Rectangle( Point.Empty, this.cachedCaretBitmapInverted.Size ),
						GraphicsUnit.Pixel );

				// Remembered so the next show or hide knows which area to restore.
				this.oldCaretRect = caretRect;
			}
			else
			{
				// Nothing painted means nothing to erase.
				if ( Rectangle.Empty != this.oldCaretRect )
				{
					if ( this.cachedCaretBitmapOrig != null )
						gr.DrawImage( this.cachedCaretBitmapOrig, this.oldCaretRect,
							new Rectangle( Point.Empty, this.cachedCaretBitmapOrig.Size ),
							GraphicsUnit.Pixel );
					
					this.oldCaretRect = Rectangle.Empty;
				}
			}

			// The Graphics from CreateGraphics is owned here and released once painting is done.
			gr.Dispose();
		}
		/// <summary>
		/// Erases the caret by restoring the saved background; same as ShowCaret(false).
		/// </summary>
		internal void HideCaret()
		{
			ShowCaret(false);
		}

		/// <summary>
		/// Null only when MaskInfo is missing; otherwise the editor that MaskInfo holds.
		/// </summary>
		internal EditorWithMask MaskEditor
		{
			get
			{
				if ( this.MaskInfo == null )
					return null;
            
				return this.MaskInfo.MaskEditor;
			}
		}

		/// <summary>
		/// Defaults to true without an editor, which makes Delete take the global shifting path.
		/// </summary>
		internal bool AllowShiftingAcrossSections
		{
			get
			{
				if ( this.MaskEditor != null )
					return this.MaskEditor.AllowShiftingAcrossSections;
				else
					return true;
			}
		}

		/// <summary>
		/// Releases the caret bitmaps before the base disposal; nulling them makes a later Reset
		/// harmless.
		/// </summary>
		protected override void OnDispose()
		{
			// free all cached bitmaps
			if ( this.cachedCaretBitmapInverted != null )
				this.cachedCaretBitmapInverted.Dispose();
			this.cachedCaretBitmapInverted = null;

			if ( this.cachedCaretBitmapOrig != null )
				this.cachedCaretBitmapOrig.Dispose();
			this.cachedCaretBitmapOrig = null;

			if ( this.lastCreatedCaretBitmap != null )
				this.lastCreatedCaretBitmap.Dispose();
			this.lastCreatedCaretBitmap = null;

			base.OnDispose();
		}
      

		/// <summary>
		/// These three forward to the editor so its events fire; IllegalOperation and
		/// IllegalCharPressed read the Beep flag back from the argument objects afterwards.
		/// </summary>
		internal void OnInvalidOperation( InvalidOperationEventArgs e )
		{
			this.MaskInfo.MaskEditor.OnInvalidOperation(e);
		}
		internal void OnInvalidChar(InvalidCharEventArgs e)
		{
			this.MaskInfo.MaskEditor.OnInvalidChar(e);
		}
		/// <summary>
		/// Raises the editor's value-changed event; callers decide beforehand whether the text
		/// actually changed.
		/// </summary>
		internal void OnTextChanged()
		{
			this.MaskInfo.MaskEditor.RaiseValueChangedEvent();
		}
      
		/// <summary>
		/// Builds the text of all sections in the given mask mode through the editor's static
		/// helper.
		/// </summary>
		internal string GetText(MaskMode maskMode)
		{
			return EditorWithMask.GetText(this.Sections, maskMode, this.MaskInfo);
		}

		/// <summary>
		/// Writes text into the sections and returns the helper's result. The finally block runs
		/// even when the helper throws, comparing the IncludeBoth text before and after and raising
		/// the value-changed event only on a difference.
		/// </summary>
		internal int SetText(string text)
		{
			string oldText = this.GetText( MaskMode.IncludeBoth );

			int retVal = 0;

			try
			{
				retVal = EditorWithMask.SetText(this.Sections, text, this.PromptChar, this.PadChar);

				// The element is dirtied only on success; a thrown exception skips this line but
				// not the comparison below.
				this.DirtyMaskElement();
				return retVal;
			}
			finally
			{
				//the input text can be null and we will not raise the event
				if ( null == oldText )
					oldText = "";

				string newText = this.GetText( MaskMode.IncludeBoth );

				// Case-sensitive comparison under the current culture; equal strings mean no
				// event, so setting the same text again is silent.
				if ( string.Compare( oldText, newText, false, CultureInfo.CurrentCulture ) != 0)
					this.OnTextChanged();
			}
		}
		/// <summary>
		/// Marks the embeddable element's child elements dirty; this is how most edits in this
		/// class reach the screen.
		/// </summary>
		internal void DirtyMaskElement()
		{
			this.MaskEditEmbeddableElement.DirtyChildElements();
		}

		internal static bool IsSectionNumeric(SectionBase section)
		{
			return EditorWithMask.IsSectionNumeric(section);
		}

		/// <summary>
		/// Returns the first section whose runtime type is exactly sectionType, so subclasses do
		/// not match; a null collection or no match gives null.
		/// </summary>
		internal static SectionBase GetFirstSectionWithType(SectionsCollection sections, Type sectionType)
		{
			if ( sections != null )
			{
				for (int i=0; i<sections.Count; i++)
				{
					SectionBase section = sections[i];
					if ( section.GetType() == sectionType )
						return section;
				}
			}
			return null;
		}

		/// <summary>
		/// Like SetText but from a data value: the helper converts val by the MaskInfo data type
		/// into the sections. Dirtying and the changed-text check sit in finally, so they also run
		/// when conversion throws, and the exception still propagates to the caller.
		/// </summary>
		internal void SetValue(object val)
		{
			string oldText = this.GetText( MaskMode.IncludeBoth );

			try
			{
				EditorWithMask.SetDataValue(this.Sections, this.MaskInfo.DataType, val, this.MaskInfo);
			}
			finally
			{
				this.DirtyMaskElement();

				string newText = this.GetText( MaskMode.IncludeBoth );

				if ( string.Compare( oldText, newText, false, CultureInfo.CurrentCulture ) != 0)
					this.OnTextChanged();
			}
		}

		/// <summary>
		/// Asks the owner whether the bound value may be null; Value uses it to choose between
		/// DBNull and validation.
		/// </summary>
		internal bool Nullable
		{
			get{ return this.MaskInfo.Owner.IsNullable( this.MaskInfo.OwnerContext ); }
		}

		/// <summary>
		/// Indicates if the user input has been null
		/// </summary>
		internal bool IsInputNull()
		{
			// Null or empty raw text counts as null input; any other raw text is checked by
			// TreatStringAsNull.
			string rawValue = GetText(MaskMode.Raw);

			if ((rawValue == null) || (rawValue.Length == 0))
				return true;
			else
				return this.TreatStringAsNull( rawValue );
		}
		/// <summary>
		/// Treats the raw text as null when it equals the text of a literal section sitting
		/// directly between a NumberSection and a FractionPart, that is, when nothing but that
		/// separating literal is left in the raw text.
		/// </summary>
		private bool TreatStringAsNull(string value)
		{
			char decimalSeperatorChar = this.MaskInfo.GetCultureChar( '.' );

			// particular currency masks are treated NULL if they're all 0
			SectionsCollection sectionsColl = this.MaskInfo.Sections;
			// We need to make sure we have at least 3 sections in the 
			// collection as we are using [i+2].
			//
			for (int i=0; i+2<sectionsColl.Count; i++)
			{
				// Example: sections number, literal, fraction, literal give windows starting at 0
				// and 1; only the first has the required number-literal-fraction order.
				if ( sectionsColl[i] is NumberSection &&
					sectionsColl[i+1] is LiteralSection &&
					sectionsColl[i+2] is FractionPart &&
					( (LiteralSection)sectionsColl[i+1]).GetText() == value )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the edited value. A data filter that reports it handled the display-to-editor
		/// conversion wins; otherwise a nullable owner with null input gets DBNull; otherwise the
		/// sections must validate, else a plain Exception carrying the validation message is
		/// thrown. The setter goes through SetValue and its change notification.
		/// </summary>
		internal object Value
		{
			get
			{
				EditorWithMask maskEditor = this.MaskInfo.MaskEditor;

				if (maskEditor.DataFilter != null)
				{
                    EditorWithMaskEmbeddableUIElement embeddableElem = maskEditor.MaskedEditElementBeingEdited;

                    bool handled;
                    object val = maskEditor.GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor,
                        out handled, embeddableElem.Owner, embeddableElem.OwnerContext);

					// The filtered value is used only when the first entry of the filter cache's
					// CanHandle is True and the call set handled; otherwise the normal path below
					// runs.
					if (maskEditor.dfCache.CanHandle[0] == DefaultableBoolean.True && handled)
						return val;
				}

				// Checked before validation, so empty input on a nullable owner never throws.
				if (this.Nullable && this.IsInputNull())
					return System.DBNull.Value;
				else
				{
					string errorString = null;
					if (! EditorWithMask.IsInputValid(this.Sections, out errorString) )
						throw new Exception(errorString);
					else
					{
						return EditorWithMask.GetDataValue(this.MaskInfo);
					}
				}
			}
			set
			{
				this.SetValue( value );
			}
		}

		/// <summary>
		/// Returns the text string used to display prompt characters.
		/// </summary>
		[Shared.LocalizedDescription("LD_EditInfo_P_PromptChar")]
		internal char PromptChar
		{
			get{ return this.MaskInfo.PromptChar; }
		}

		/// <summary>
		/// Returns the text string used to pad extra placeholders in the string.
		/// </summary>
		[Shared.LocalizedDescription("LD_EditInfo_P_PadChar")]
		internal char PadChar
		{
			get{ return this.MaskInfo.PadChar; }
		}

		/// <summary>
		/// Live sections of MaskInfo; every position lookup in this class indexes into the display
		/// characters they hold.
		/// </summary>
		internal SectionsCollection Sections
		{
			get{ return this.MaskInfo.Sections; }
		}

		/// <summary>
		/// Asked of the owner on every read, so it follows the owner's current state.
		/// </summary>
		internal bool ReadOnly
		{
			get
			{
				bool isReadOnly = this.MaskInfo.Owner.IsReadOnly( this.MaskInfo.OwnerContext );
				return isReadOnly;
			}
		}

		/// <summary>
		/// Indicates the current state of the editor.
		/// </summary>
		internal MaskedEditState CurrentState
		{
			get
			{
				// Without sections, an element or display characters the state is UnInitialized
				// and no other flag is computed.
				if ( !this.IsInitialized )
					    return MaskedEditState.UnInitialized;
		
				// 0 is the empty flag set; each applicable flag is OR-ed in below.
				MaskedEditState retVal = 0;
		
				// Editors that do not support selectable text report the empty set.
				if(! this.MaskEditor.SupportsSelectableText)
					return retVal;
		
				// ok now we can query for the current display char
				DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar();

				if ( null != currDisplayChar )
					retVal |= MaskedEditState.Character;
				else
					retVal |= MaskedEditState.AfterLastCharacter;
		
				if ( this.SelectionLength > 0 )
					retVal |= MaskedEditState.Selected;

				SectionBase first = this.FirstSection;
				SectionBase current = this.CurrentSection;

				if ( null != first && current == first )
					retVal |= MaskedEditState.FirstSection;

				SectionBase last = this.LastSection;

				if ( null != last && current == last )
					retVal |= MaskedEditState.LastSection;
		
				EditSectionBase firstEdit = this.FirstEditSection;

				// A number section also counts as the current first edit section when the caret
				// sits on the character just after it, which is where Initialize and
				// EnsureNumberSectionState leave the caret for an empty number.
				if ( null != firstEdit && current == firstEdit )
					retVal |= MaskedEditState.FirstEditSection;
				else
				if ( null != firstEdit && 
					firstEdit is NumberSection &&
					firstEdit.LastDisplayChar.NextDisplayChar == currDisplayChar )
					retVal |= MaskedEditState.FirstEditSection;

				EditSectionBase lastEdit = this.LastEditSection;

				if ( null != lastEdit && current == lastEdit )
					retVal |= MaskedEditState.LastEditSection;
		
				if ( null != first && currDisplayChar == first.FirstDisplayChar ) 
					retVal |= MaskedEditState.FirstCharacter;

				if ( null != last && currDisplayChar == last.LastDisplayChar )
					retVal |= MaskedEditState.LastCharacter;

				if ( null != current && current.FirstDisplayChar == currDisplayChar )
					retVal |= MaskedEditState.FirstCharacterInSection;

				if ( null != current && current.LastDisplayChar == currDisplayChar )
					retVal |= MaskedEditState.LastCharacterInSection;

				// When the character before the caret belongs to the very first section and that
				// section is right-to-left, the caret is treated as still in the first section,
				// because right-to-left sections park the caret after their last character.
				if ( 0 == ( retVal & MaskedEditState.FirstSection ) )
				{
					DisplayCharBase prevDisplayChar = currDisplayChar != null ? currDisplayChar.PrevDisplayChar : null;

					if ( prevDisplayChar != null )
					{
						SectionBase prevSection = prevDisplayChar.Section;

						if ( prevSection != null && 
							prevSection.PrevSection == null &&
							EditInfo.IsRightToLeft( prevSection ) )
							retVal |= MaskedEditState.FirstSection;
					}
				}

				if ( current != null && current.NextEditSection is FractionPart )
					retVal |= MaskedEditState.NextSectionFraction;

				return retVal;
			}
		}

		/// <summary>
		/// Validates the section being left when it is an edit section, and always returns true.
		/// </summary>
		internal static bool ValidateChangeSection(SectionBase from, SectionBase to)
		{
			if ( from is EditSectionBase )
				((EditSectionBase)from).ValidateSection();

			return true;
		}
		internal bool ValidateAllSections()
		{
			return this.ValidateAllSections(false);
		}

		/// <summary>
		/// Returns false without sections; otherwise the static helper validates every section,
		/// told whether focus is being lost.
		/// </summary>
		internal bool ValidateAllSections(bool loosingFocus)
		{
			if ( !this.IsInitialized )
				return false;

			return EditorWithMask.ValidateAllSections( this.Sections, loosingFocus );
		}

		/// <summary>
		/// Caret and pivot differ exactly when something is selected.
		/// </summary>
		internal bool IsAnyTextSelected
		{
			get{ return this.CaretPosition != this.PivotPosition; }
		}

		/// <summary>
		/// True at or past the end; CaretPosition may equal the total, meaning after the last
		/// character.
		/// </summary>
		internal bool IsAfterLastCharacter
		{
			get{ return this.CaretPosition >= GetTotalNumberOfDisplayChars(); }
		}

		internal bool IsAtFirstChar
		{
			get{ return this.CaretPosition == 0; }
		}

		/// <summary>
		/// Reports whether a delete can stay within the sections it touches. Without a selection it
		/// needs a current edit-section character: in a number section that character must be
		/// filled, other sections must be able to shift left by one from it.
		/// </summary>
		internal bool CanDeleteWithoutShiftingAcrrossSectionBoundaries()
		{
			if ( !this.IsAnyTextSelected )
			{
				if ( this.IsAfterLastCharacter )
					return false;

				DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar();

				if ( null == currDisplayChar )
					return false;

				EditSectionBase section = currDisplayChar.Section as EditSectionBase;
            
				if ( null == section )
					return false;

				if ( section is NumberSection )
					return !currDisplayChar.IsEmpty;

				return section.CanShiftLeft( currDisplayChar.Index, 1 );
			}
			else
			{
				// selEnd is inclusive: start 2 and length 3 cover positions 2, 3 and 4.
				int selStart = this.SelectionStart;
				int selLength = this.SelectionLength;
				int selEnd = selStart + selLength - 1;

				bool anyFailures = false;

				for (int i=0; i<this.Sections.Count; i++)
				{
					EditSectionBase current = Sections[i] as EditSectionBase;

					if ( current == null )
						continue;

					int nextSecStart = current.LastDisplayChar.OverallIndexInEdit;

					// Sections ending before the selection are not involved.
					if ( nextSecStart < selStart )
						continue;

					// Sections wholly inside the selection are skipped; they would be erased
					// entirely and need no shift.
					if ( current.FirstDisplayChar.OverallIndexInEdit >= selStart && nextSecStart <= selEnd )
						continue;

					if ( nextSecStart < selStart )
					{
						int numberOfSelectedCharInThisSection = Math.Min( selEnd, nextSecStart ) - selStart + 1;

						// The start position is the first char
						DisplayCharBase selStartDC = this.GetDisplayCharAtPosition( selStart );

						if ( selStartDC != null )
						{
							if ( !current.CanShiftLeft( selStartDC.Index, numberOfSelectedCharInThisSection ) )
							{
								anyFailures = true;
								break;
							}
						}
					}
				}

				// Just return true if there were not any failures.
				return !anyFailures;
			}
		}

		/// <summary>
		/// Deletes while keeping every section's characters inside that section. A single character
		/// is removed by its section's DeleteCharAndShift. A selection is handled section by
		/// section: fully covered sections are erased, a left-to-right section whose end is
		/// selected loses everything from the selection start, and a partly covered section shifts
		/// its own characters. On success caret and pivot are reset.
		/// </summary>
		internal bool DeleteWithoutShiftingAcrrossSectionBoundaries()
		{
			// CanDelete guarantees a current display character here when nothing is selected.
			if ( !CanDelete() )
				return false;

			if ( !this.IsAnyTextSelected )
			{
				DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar();
				EditSectionBase section = currDisplayChar.Section as EditSectionBase;

				if ( section != null )
					return section.DeleteCharAndShift( currDisplayChar.Index );
				else
					return false;
			}
			else
			{
				int selStart = this.SelectionStart;
				int selLength = this.SelectionLength;
				int selEnd = selStart + selLength - 1;

				bool anyFailures = false;

				for (int i=0; i<this.Sections.Count; i++)
				{
					EditSectionBase current = Sections[i] as EditSectionBase;

					if ( current == null )
						continue;

					int nextSecEnd = current.LastDisplayChar.OverallIndexInEdit;
					int nextSecStart = current.FirstDisplayChar.OverallIndexInEdit;

					// Sections entirely outside the selection are left alone.
					if ( nextSecEnd < selStart || nextSecStart > selEnd )
						continue;

					// all selected
					if ( nextSecStart >= selStart && nextSecEnd <= selEnd )
						current.EraseAllChars();
					else
					if ( !EditInfo.IsRightToLeft(current) && nextSecEnd <= selEnd )
					{
						// From the pos it erases until the end of this section NOT THE
						// THE END OF THE EDIT. This will only be called if delete 
						// across section boundaries is false.
						//
						current.EraseChars( this.GetDisplayCharAtPosition(selStart).Index,
							current.DisplayChars.Count - 1 );
					}
					else
					{
						// Clip the selection to this section. Example: section over 4..9 and
						// selection 2..6 give start 4, end 6 and 3 selected characters.
						int displayCharStartIndex = Math.Max(selStart, nextSecStart);
						int displayCharEndIndex = Math.Min(selEnd, nextSecEnd);

						int numberOfSelectedCharInThisSection = displayCharEndIndex - displayCharStartIndex + 1;

						// The start position is the first char
						DisplayCharBase selStartDC = this.GetDisplayCharAtPosition( displayCharStartIndex );

						if ( selStartDC != null )
						{
							// Right-to-left sections and fraction parts are given the last
							// selected index and delete backwards from it; other sections shift
							// left from the first selected index.
							if ( EditInfo.IsRightToLeft(current) || current is FractionPart )
							{
								if ( ! current.DeleteCharsAndShift( selStartDC.Index + numberOfSelectedCharInThisSection - 1, numberOfSelectedCharInThisSection) )
									anyFailures = true;
							}
							else
							if ( !current.ShiftLeft( selStartDC.Index, numberOfSelectedCharInThisSection) )
								anyFailures = true;
						}
					}
				}

				if ( !anyFailures )
				{
					// When the deletion started in a number section, position the caret
					// one past the last deleted character but not beyond the section.
					if ( this.GetSectionContainingPosition( selStart ) is NumberSection )
					{
						SectionBase section = this.GetSectionContainingPosition( selStart );
						this.CaretPosition = Math.Min( 1 + selEnd, 1 + section.LastDisplayChar.OverallIndexInEdit );
					}
					else
						this.CaretPosition = selStart;

					// Collapses the selection at the new caret.
					this.SetPivot();
				}

				return !anyFailures;
			}
		}

        /// <summary>
        /// Inserts c at overall position from by moving the characters of from..to one editable
        /// slot right, across section boundaries. It narrows to to the rightmost empty slot, then
        /// makes a checking pass from to-1 down to from, where a character its target slot refuses
        /// restarts the search with the range ending below it, and a writing pass that moves
        /// characters and puts c at from. Example with digit slots '1', '2', empty at 0..2 and c
        /// '9': the passes yield '9', '1', '2'.
        /// </summary>
        private bool InsertCharAtShiftGlobalHelper(char c, int from, int to)
        {
            DisplayCharBase dc = null;

            // A one-slot range can only be filled in place, and only when that slot is empty and
            // accepts c.
            if (from == to)
            {
                dc = GetDisplayCharAtPosition(from);

                if (dc != null &&
                    dc.IsEmpty &&
                    dc.MatchChar(c))
                {
                    dc.Char = c;
                    return true;
                }
                else
                    return false;
            }

            bool found = false;
            // Scan downward for the rightmost empty slot; it becomes the end of the shift so
            // nothing beyond it moves.
            for (int i = to; i >= from; i--)
            {
                DisplayCharBase dc2 = GetDisplayCharAtPosition(i);

                if (dc2.IsEmpty)
                {
                    found = true;
                    to = i;

                    break;
                }
            }

            if (!found || from == to)
            {
                dc = GetDisplayCharAtPosition(from);

                if (dc != null &&
                    dc.IsEmpty &&
                    dc.MatchChar(c))
                    dc.Char = c;
                else
                    return false;
            }

            // offset is the distance from current to the slot it moves into; it grows when current
            // is a literal, so the next editable character below still targets the slot above that
            // literal.
            int offset = 1;
            for (int i = to - 1; i >= from; i--)
            {
                DisplayCharBase current = GetDisplayCharAtPosition(i);
                DisplayCharBase next = GetDisplayCharAtPosition(i + offset);

                if (current != null && !current.IsEditable)
                    offset++;
                else if (next != null && !next.IsEditable)
                {
                    offset--;
                    if (offset > 0)
                        i++;
                    else
                        offset = 1;
                }
                else
                {
                    char currentCharacter = current.Char;

                    // A filled character its target slot refuses means the shift cannot reach this
                    // far; retry with a range ending just below i.
                    if (!DisplayCharBase.IsCharEmpty(currentCharacter) && !next.MatchChar(currentCharacter))
                        return InsertCharAtShiftGlobalHelper(c, from, i - 1);
                    else if (i == from && !current.MatchChar(c))
                        return false;
                }
            }

            // The second pass repeats the same walk, now writing: each character moves into its
            // target slot and c lands at from.
            offset = 1;
            for (int i = to - 1; i >= from; i--)
            {
                DisplayCharBase current = GetDisplayCharAtPosition(i);
                DisplayCharBase next = GetDisplayCharAtPosition(i + offset);

                if (current != null && !current.IsEditable)
                    offset++;
                else if (next != null && !next.IsEditable)
                {
                    offset--;
                    if (offset > 0)
                        i++;
                    else
                        offset = 1;
                }
                else
                {
                    char currentChar = current.Char;

                    if (!DisplayCharBase.IsCharEmpty(currentChar) && !next.MatchChar(currentChar))
                        return false;
                    else
                    {
                        next.Char = currentChar;
                        if (i == from)
                            current.Char = c;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Entry point for inserting with cross-section shifting. Refuses a right-to-left section
        /// or fraction part at pos, then takes as the shift end the highest position in the run of
        /// non-right-to-left characters that starts at pos. Example: positions 0..4 and 8..9
        /// left-to-right, 5..7 right-to-left, pos 1: the downward scan resets in the right-to-left
        /// run and ends with to = 4.
        /// </summary>
        private bool InsertCharAtShiftGlobal(char c, int pos)
        {
            DisplayCharBase dcCurrent = GetDisplayCharAtPosition(pos);

            if (dcCurrent == null || IsRightToLeft(dcCurrent.Section))
                return false;

            if (dcCurrent == null || dcCurrent.Section is FractionPart)
                return false;

            int total = GetTotalNumberOfDisplayChars();

            if (pos < 0 || pos >= total)
                return false;

            DisplayCharBase lastPrevDisplayChar = null;

            for (int i = total - 1; i >= pos; i--)
            {
                dcCurrent = GetDisplayCharAtPosition(i);

                if (IsRightToLeft(dcCurrent.Section))
                    lastPrevDisplayChar = null;
                else if (lastPrevDisplayChar == null)
                    lastPrevDisplayChar = dcCurrent;
            }

            if (lastPrevDisplayChar == null)
                return false;

            int from = pos;
            int to = lastPrevDisplayChar.OverallIndexInEdit;

            return InsertCharAtShiftGlobalHelper(c, from, to);
        }

        /// <summary>
        /// Same as CanDelete(false), which refuses when the caret is on a literal.
        /// </summary>
        internal bool CanDelete()
        {
            return CanDelete(false);
        }

        /// <summary>
        /// A selection can always be deleted. Otherwise the caret must be on an existing character;
        /// a literal there is accepted only when emulating the Delete key, which then steps over
        /// it.
        /// </summary>
        internal bool CanDelete(bool emulateDeleteKey)
        {
            if (IsAnyTextSelected)
                return true;
            else
            {
                if (IsAfterLastCharacter)
                    return false;

                DisplayCharBase currDisplayChar = GetCurrentDisplayChar();
                if (currDisplayChar == null)
                    return false;

                EditSectionBase section = currDisplayChar.Section as EditSectionBase;

                if (section == null && !emulateDeleteKey)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Moves characters left by positionsToShift starting at from, across section boundaries,
        /// erasing each source after copying it. It returns how many destination slots end up
        /// non-empty, or 0 for invalid arguments. It stops at the first destination that refuses
        /// its incoming character and at right-to-left sections.
        /// </summary>
        private int ShiftGlobalLeft(int from, int positionsToShift)
        {
            int total = GetTotalNumberOfDisplayChars();

            if (from < 0 || from >= total)
                return 0;

            if (positionsToShift < 0)
                return 0;

            // A shift reaching past the last character is refused entirely.
            if (from + positionsToShift > total)
                return 0;

            int numChars = 0;

            int origPosToShift = positionsToShift;

            for (int i = from; i < total; i++)
            {
                DisplayCharBase dcCurrent = GetDisplayCharAtPosition(i);
                DisplayCharBase dc = GetDisplayCharAtPosition(i + positionsToShift);

                EditSectionBase section = dcCurrent.Section as EditSectionBase;

                // Right-to-left sections are not shifted into. When the shift is no longer than
                // the distance to the section's end the loop stops; when from plus the shift
                // reaches beyond the section, the section's characters are skipped and shifting
                // continues after it.
                if (dcCurrent != null && section != null && section.Orientation == Orientation.RightToLeft)
                {
                    int fromRTLFirstDisplay = section.LastDisplayChar.OverallIndexInEdit + 1;

                    if (origPosToShift <= fromRTLFirstDisplay - i)
                        break;

                    if (from + origPosToShift >= fromRTLFirstDisplay)
                        continue;

                    break;
                }

                // A literal destination stays put; reducing the distance keeps the source index i
                // + positionsToShift the same for the next destination.
                if (dcCurrent != null && !dcCurrent.IsEditable)
                    positionsToShift--;
                else
                {
                    // A literal source is skipped: the distance grows until the source is editable
                    // or lies past the end.
                    if (dc != null && !dc.IsEditable)
                    {
                        int offsetForPosShift = 0;
                        while (dc != null && !dc.IsEditable)
                            dc = GetDisplayCharAtPosition(i + positionsToShift + (++offsetForPosShift));

                        positionsToShift += offsetForPosShift;
                    }

                    char charToShift = '\0';
                    if (dc != null)
                        charToShift = dc.Char;

                    // A null source past the end moves '\0' in, the value EraseDisplayChars also
                    // writes to clear a slot, so trailing slots become empty.
                    if (dcCurrent == null || charToShift != '\0' && !dcCurrent.MatchChar(charToShift))
                        break;
                    else
                    {
                        dcCurrent.Char = charToShift;
                        if (dc != null)
                            dc.EraseChar();

                        if (!dcCurrent.IsEmpty)
                            numChars++;
                    }
                }
            }

            return numChars;
        }

        /// <summary>
        /// Collapses any selection at the caret.
        /// </summary>
        internal void SetPivot()
        {
            PivotPosition = CaretPosition;
        }

        /// <summary>
        /// Delete without Delete-key emulation, so a caret on a literal is refused.
        /// </summary>
        internal bool Delete()
        {
            return Delete(false);
        }

        /// <summary>
        /// Deletes the selection or the character at the caret. Read-only editors refuse; editors
        /// that forbid shifting across sections use DeleteWithoutShiftingAcrrossSectionBoundaries.
        /// Otherwise one character is removed by its right-to-left section or by a global left
        /// shift, and a selection is erased, closed up by a global shift and followed by caret
        /// placement that depends on right-to-left sections. With nothing selected it reports true
        /// even when CanDelete refuses.
        /// </summary>
        internal bool Delete(bool emulateDeleteKey)
        {
            // If you are in read only mode you cannot delete anything.
            if (ReadOnly)
                return false;
            
            if (!AllowShiftingAcrossSections)
                return DeleteWithoutShiftingAcrrossSectionBoundaries();

            if (!IsAnyTextSelected)
            {
                if (CanDelete(emulateDeleteKey))
                {
                    DisplayCharBase currDisplayChar = GetCurrentDisplayChar();

                    if (currDisplayChar == null)
                        return false;

                    // On a literal with Delete-key emulation the caret skips to the next filled
                    // editable character; nothing is deleted.
                    if (!currDisplayChar.IsEditable)
                    {
                        if (emulateDeleteKey)
                        {
                            DisplayCharBase dc = currDisplayChar.NextFilledEditableDisplayChar;

                            if (dc != null)
                                SetCaretPivot(dc.OverallIndexInEdit);
                        }
                        else
                            return false;
                    }
                    else
                    {
                        EditSectionBase section = currDisplayChar.Section as EditSectionBase;
                        if (section == null)
                            return false;

                        // Right-to-left sections delete inside themselves, and the caret is then
                        // put one past the deleted character's position.
                        if (EditInfo.IsRightToLeft(section))
                        {
                            if (section.DeleteCharAndShift(currDisplayChar.Index))
                            {
                                this.CaretPosition = (1 + currDisplayChar.OverallIndexInEdit);
                                SetPivot();

                                return true;
                            }
                            else
                                return false;
                        }
                        else
                        {
                            // Remembers whether the slot was empty before the shift, since
                            // ShiftGlobalLeft may fill it.
                            bool deleteFirstIfEmpty = currDisplayChar.IsEmpty;
                            int numShiftedChar = ShiftGlobalLeft(currDisplayChar.OverallIndexInEdit, 1);

                            // No non-empty character ended up shifted: a filled character is
                            // simply erased, while an empty one under Delete-key emulation sends
                            // the caret to the next filled editable character.
                            if (numShiftedChar == 0)
                            {
                                if (!currDisplayChar.IsEmpty)
                                    currDisplayChar.EraseChar();
                                else if (emulateDeleteKey && deleteFirstIfEmpty)
                                {
                                    DisplayCharBase dc = currDisplayChar.NextFilledEditableDisplayChar;
                                    if (dc != null)
                                        SetCaretPivot(dc.OverallIndexInEdit);
                                }
                            }
                        }
                    }
                }

                SetPivot();
                return true;
            }
            else
            {
                if (CanDelete(emulateDeleteKey))
                {
                    // Erasing leaves a gap of empty slots which the shift by selLength then closes
                    // from the right. Example with empty slots as _: '12345' with 1..2 selected
                    // becomes '1__45' and then '145__'.
                    EraseSelectedText();

                    int selStart = SelectionStart;
                    int selLength = SelectionLength;
                    int selEnd = selStart + selLength - 1;

                    ShiftGlobalLeft(selStart, selLength);
                    bool changedCaretPisitionInRTL = false;

                    DisplayCharBase selStartDC = GetDisplayCharAtPosition(selStart);
                    EditSectionBase section = selStartDC.Section as EditSectionBase;
                    // In insert mode a selection starting in a right-to-left section positions the
                    // caret relative to that section's filled characters instead of at the
                    // selection start.
                    if (InsertMode && selStartDC != null && section != null && IsRightToLeft(section))
                    {
                        selStartDC = GetDisplayCharAtPosition(Math.Min(selEnd, section.LastDisplayChar.OverallIndexInEdit));
                        if (selStartDC != null)
                            section = selStartDC.Section as EditSectionBase;

                        if (selStartDC != null)
                        {
                            DisplayCharBase firstFilled = section != null ? section.FirstFilledChar : null;

                            int endPos;
                            if (firstFilled == null)
                                endPos = -1;
                            else
                                endPos = firstFilled.OverallIndexInEdit - 1;

                            // The selection ended before the section's filled characters begin:
                            // the caret goes one before the first filled character.
                            if (selEnd < endPos)
                            {
                                caretPosition = endPos;
                                this.SetPivot();
                            }
                            else if (selStartDC != null)
                            {
                                int pos = selStartDC.OverallIndexInEdit;

                                if (IsRightToLeft(selStartDC.Section))
                                {
                                    EditSectionBase firstSectionInRTLSections = selStartDC.Section as EditSectionBase;

                                    if (firstSectionInRTLSections != null)
                                    {
                                        int RTLEndPos = firstSectionInRTLSections.LastDisplayChar.OverallIndexInEdit;
                                        // The first filled char may be null. We should default to the position after the last display char.
                                        int RTLStartPos = RTLEndPos + 1;
                                        DisplayCharBase firstFilledChar = firstSectionInRTLSections.FirstFilledChar;
                                        if (firstFilledChar != null)
                                            RTLStartPos = firstFilledChar.OverallIndexInEdit;

                                        // Caret after the last deleted position, clamped into the
                                        // section; example: section over 3..8 with the selection
                                        // ending at 10 gives 9, and never before the first filled
                                        // character.
                                        pos = 1 + Math.Min(selEnd, RTLEndPos);

                                        // Checking if this position is a valid place to break.
                                        if (pos < RTLStartPos)
                                            pos = RTLStartPos;
                                    }
                                }

                                caretPosition = pos;
                                this.SetPivot();
                            }

                            changedCaretPisitionInRTL = true;
                        }
                    }

                    // Default: collapse the caret at the start of the erased selection.
                    if (!changedCaretPisitionInRTL)
                    {
                        CaretPosition = selStart;
                        SetPivot();
                    }

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Internal function to position the caret inside the section
        /// </summary>
        /// <param name="section"></param>
        private void GotoSection(SectionBase section)
        {
            GotoSection(section, false);
        }

        /// <summary>
        /// positionToRight puts the caret at the section's end instead of its start.
        /// </summary>
        private void GotoSection(SectionBase section, bool positionToRight)
        {
            GotoSection(section, positionToRight, true);
        }

        /// <summary>
        /// Moves the caret into section after validating the section being left. Right-to-left
        /// sections take the caret after their last character when going right, else on their first
        /// filled character, or after the end when empty. Others use the first character, or the
        /// last one, plus one when positionRightAfterLastCharacter, when going right. The pivot is
        /// not changed.
        /// </summary>
        private void GotoSection(SectionBase section, bool positionToRight, bool positionRightAfterLastCharacter)
        {
            if (section == null)
                return;

            SectionBase curSection = this.CurrentSection;

            if (section != curSection)
            {
                bool retOk = ValidateChangeSection(curSection, section);
                if (!retOk)			//cancel the change if mask dosent validate
                    return;
            }

            EditSectionBase editSection = section as EditSectionBase;

            // editSection is null for literal sections, which IsRightToLeft treats as
            // left-to-right, so the else branch handles them through section.
            if (IsRightToLeft(editSection))
            {
                if (positionToRight)
                    this.CaretPosition = (1 + editSection.LastDisplayChar.OverallIndexInEdit);
                else
                {
                    DisplayCharBase dc = editSection.FirstFilledChar;

                    this.CaretPosition =
                        dc != null ? dc.OverallIndexInEdit :
                        1 + editSection.LastDisplayChar.OverallIndexInEdit;
                }
            }
            else
            {
                if (positionToRight)
                    this.CaretPosition = section.LastDisplayChar.OverallIndexInEdit +
                        ((positionRightAfterLastCharacter) ? 1 : 0);
                else
                    this.CaretPosition = section.FirstDisplayChar.OverallIndexInEdit;
            }
        }

        /// <summary>
        /// Moves one character right; crossing into another section goes through GotoSection so the
        /// old section is validated, and a right-to-left target puts the caret on its first filled
        /// character rather than one step right.
        /// </summary>
        internal void GotoNextChar()
        {
            if (IsAfterLastCharacter)
            {
                string message = Shared.SR.GetString("IllegalOperationMessageAtLastCharacter");
                IllegalOperation(message);
                return;
            }

            DisplayCharBase oldDc = GetCurrentDisplayChar();
            DisplayCharBase newDc = GetDisplayCharAtPosition(CaretPosition + 1);

            if (oldDc != null && newDc != null && oldDc.Section != newDc.Section)
                GotoSection(newDc.Section);
            else
                CaretPosition += 1;
        }

        /// <summary>
        /// Moves to the previous edit section, judged from the character before the caret. A
        /// left-to-right section there, or a filled right-to-left one, is entered at its start; an
        /// empty right-to-left slot sends the caret to the end of the edit section before it.
        /// Otherwise it uses the current section's previous edit section, raising an illegal
        /// operation when there is none.
        /// </summary>
        internal void GotoPrevEditSection()
        {
            SectionBase curSection = CurrentSection;
            // After the last character there is no current section, so the last section stands in.
            if (curSection == null)
                curSection = LastSection;

            DisplayCharBase prevDisplayChar = this.GetDisplayCharAtPosition(CaretPosition - 1);

            if (prevDisplayChar != null)
            {
                EditSectionBase section = prevDisplayChar.Section as EditSectionBase;

                if (section != null)
                {
                    if (IsRightToLeft(section))
                    {
                        if (prevDisplayChar.IsEmpty )
                        {
                            // after the cursor is inside one of the rtl section, we should go to previous section,
                            // unless the character compared is a editable character.
                            EditSectionBase editSection = section.PrevEditSection;
                            if (editSection != null)
                            {
                                GotoSection(editSection, true);
                                return;
                            }
                        }
                        else
                        {
                            GotoSection(section);
                            return;
                        }
                    }
                    else
                    {
                        GotoSection(section);
                        return;
                    }
                }
            }

            EditSectionBase prevEditSection = curSection.PrevEditSection;
            if (prevEditSection != null)
                GotoSection(prevEditSection);
            else
            {
                string message = Shared.SR.GetString("IllegalOperationMessageNoPrevEditSection");
                IllegalOperation(message);
            }
        }

        /// <summary>
        /// Moves to the start of the next edit section; at the last one, or with the caret past the
        /// last character, raises an illegal operation instead.
        /// </summary>
        internal void GotoNextEditSection()
        {
            SectionBase curSection = CurrentSection;

            if (curSection == null)
            {
                string message = Shared.SR.GetString("IllegalOperationMessageNoNextEditSection");
                IllegalOperation(message);
                return;
            }

            EditSectionBase nextEditSection = curSection.NextEditSection;
            if (nextEditSection != null)
                GotoSection(nextEditSection, false);
            else
            {
                string message = Shared.SR.GetString("IllegalOperationMessageNoNextEditSection");
                IllegalOperation(message);
            }
        }

        /// <summary>
        /// Moves one character left with right-to-left awareness. Past the end it steps onto the
        /// last character, or, when a right-to-left last section is empty, to the previous edit
        /// section, or to 0 in overwrite mode when none exists. Inside a section it steps left,
        /// except that an empty right-to-left slot leaves the section.
        /// </summary>
        internal void GotoPrevChar()
        {
            DisplayCharBase currentDC = null;
            DisplayCharBase prevDC = null;

            if (this.IsAfterLastCharacter)
            {
                EditSectionBase lastSection = LastSection as EditSectionBase;

                if (IsRightToLeft(lastSection))
                {
                    if (!lastSection.LastDisplayChar.IsEmpty)
                        this.CaretPosition = (GetTotalNumberOfDisplayChars() - 1);
                    else
                    {
                        if (!InsertMode && lastSection.PrevEditSection == null)
                            SetCaretPivot(0);
                        else
                            GotoPrevEditSection();
                    }
                }
                else
                    this.CaretPosition = (GetTotalNumberOfDisplayChars() - 1);

                return;
            }

            if (IsAtFirstChar)
            {
                string message = Shared.SR.GetString("IllegalOperationMessageNoPrevCharacter");
                IllegalOperation(message);
                return;
            }

            currentDC = GetCurrentDisplayChar();
            prevDC = GetDisplayCharAtPosition(CaretPosition - 1);

            if (currentDC != null && prevDC != null && currentDC.Section == prevDC.Section)
            {
                EditSectionBase section = currentDC.Section as EditSectionBase;

                if (IsRightToLeft(section))
                {
                    if (prevDC.IsEmpty)
                    {
                        EditSectionBase prevSection = section.PrevEditSection;

                        if (prevSection != null)
                            GotoSection(prevSection, true);
                        else if (!InsertMode)
                            SetCaretPivot(0);
                    }
                    else
                        this.CaretPosition -= 1;
                }
                else
                    this.CaretPosition -= 1;

                return;
            }

            // Caret on the first character of a section: the previous character's section decides.
            // A left-to-right previous section is entered on its last character itself, not past
            // it.
            if (currentDC != null && prevDC != null)
            {
                EditSectionBase section = prevDC.Section as EditSectionBase;

                if (section != null && IsRightToLeft(section))
                {
                    // Entering a right-to-left section from its right lands on its last character
                    // when that is filled; when empty the caret moves to an earlier section
                    // instead.
                    DisplayCharBase endPos = section.LastDisplayChar;

                    if (!endPos.IsEmpty)
                    {
                        if (currentDC.Section != section)
                            ValidateChangeSection(currentDC.Section, section);

                        this.CaretPosition = endPos.OverallIndexInEdit;
                    }
                    else
                    {
                        if (InsertMode || section.PrevEditSection != null)
                            GotoPrevEditSection();
                        else
                            SetCaretPivot(0);
                    }
                }
                else if (prevDC.Section != null)
                    GotoSection(prevDC.Section, true, false);
                else
                {
                    string message = Shared.SR.GetString("IllegalOperationMessageCannotMoveToPrevCharacter");
                    IllegalOperation(message);
                }
            }
        }

        /// <summary>
        /// Executes one editing action. It records the current section and IncludeBoth text first;
        /// afterwards it validates the section the caret left and raises the value-changed event
        /// when the text differs. Text edits dirty the element, pure caret moves only invalidate
        /// it. Without sections, or in design mode, it raises an illegal operation instead. It
        /// returns true in every case.
        /// </summary>
        internal bool PerformAction(MaskedEditAction actionCode, bool shift, bool control)
        {
            bool modifiedText = false;
            bool changedAppearance = false;

            Control parentControl = null;

            SectionBase oldCurSection = CurrentSection;

            if (IsInitialized && !this.DesignMode)
            {
                DisplayCharBase currentDC = null;
                DisplayCharBase prevDC = null;
                EditSectionBase section = null;
                EditSectionBase oldSection = null;
                String oldText = GetText(MaskMode.IncludeBoth);

                switch (actionCode)
                {
                    case MaskedEditAction.RightKeyAction:
                        GotoNextChar();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.LeftKeyAction:
                        GotoPrevChar();

                        // except the previous char from a Fraction Section, no sections need preprocessing.
                        SectionBase oldSec = CurrentSection;
                        if (oldSec != null && oldSec.NextEditSection is FractionPartContinuous)
                            EnsureNumberSectionState();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.HomeAction:
                        // Home without Shift on a right-to-left first section lands on its first
                        // filled character, or after the section when it is empty, instead of at
                        // 0.
                        SectionBase firstSection = this.FirstSection;
                        // Reads the live keyboard state; the pivot is not moved, so Home with
                        // Shift extends the selection from the pivot to position 0.
                        bool shiftPressed = (Control.ModifierKeys & Keys.Shift) != 0;

                        // overriding the automatic section change because if we've just gotten focus we want the caret to go right to the end of the sections as appropriate.
                        if (!shiftPressed && IsRightToLeft(firstSection))
                        {
                            section = firstSection as EditSectionBase;

                            if (section != null)
                            {
                                DisplayCharBase dc = section.FirstFilledChar;

                                if (dc != null)
                                    this.CaretPosition = dc.OverallIndexInEdit;
                                else
                                    this.CaretPosition = 1 + section.LastDisplayChar.OverallIndexInEdit;
                            }
                        }
                        else
                            this.CaretPosition = 0;

                        changedAppearance = true;
                        break;

                    case MaskedEditAction.EndAction:
                        // The total is a valid caret value meaning after the last character; the
                        // pivot stays, so a selection may result.
                        this.CaretPosition = GetTotalNumberOfDisplayChars();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.NextSectionAction:
                        GotoNextEditSection();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.PreviousSectionAction:
                        GotoPrevEditSection();

                        // except the previous section to a Fraction Section, no sections need preprocessing.
                        SectionBase currSection = CurrentSection;

                        if (currSection != null && currSection.NextEditSection is FractionPartContinuous)
                            EnsureNumberSectionState();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.Delete:
                        if (!ReadOnly)
                        {
                            // Delete-key emulation lets the caret step over literals.
                            if (!Delete(true))
                            {
                                string message = Shared.SR.GetString("IllegalOperationMessageGeneral");
                                IllegalOperation(message);
                            }

                            // Marked modified even on failure, so the element is dirtied either
                            // way.
                            modifiedText = true;
                        }
                        break;

                    // Backspace-style deletion: a selection is deleted; otherwise the character
                    // before the caret is removed, with right-to-left sections deleting inside
                    // themselves and empty right-to-left slots sending the caret to the previous
                    // edit section. At position 0 an illegal operation is raised.
                    case MaskedEditAction.DeletePrev:
                        if (!ReadOnly && SupportsSelectableText)
                        {
                            currentDC = GetCurrentDisplayChar();
                            prevDC = GetDisplayCharAtPosition(CaretPosition - 1);

                            if (IsAnyTextSelected)
                            {
                                if (!Delete())
                                {
                                    string message = Shared.SR.GetString("IllegalOperationMessageCannotDelete");
                                    IllegalOperation(message);
                                }
                            }
                            else if (IsAfterLastCharacter)
                            {
                                section = LastSection as EditSectionBase;
                                if (IsRightToLeft(section))
                                {
                                    currentDC = section.LastDisplayChar;

                                    if (!currentDC.IsEmpty)
                                    {
                                        if (section != null && !section.DeleteCharAndShift(currentDC.Index))
                                        {
                                            string message = Shared.SR.GetString("IllegalOperationMessageGeneral");
                                            IllegalOperation(message);
                                        }
                                    }
                                    // if last position is empty, move to previous character with out deleting.
                                    else
                                    {
                                        oldSection = section.PrevEditSection;

                                        if (oldSection != null)
                                        {
                                            GotoSection(oldSection, true);
                                            SetPivot();
                                        }
                                        else
                                        {
                                            string message = Shared.SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
                                            IllegalOperation(message);
                                        }
                                    }
                                }
                                else
                                {
                                    // Left-to-right last section: delete the last character and
                                    // step back, even when the section refused the deletion.
                                    currentDC = GetDisplayCharAtPosition(CaretPosition - 1);

                                    section = currentDC.Section as EditSectionBase;
                                    if (section != null)
                                    {
                                        // delete previous moves to the previous place even when deletion fails
                                        section.DeleteCharAndShift(currentDC.Index);
                                        CaretPosition -= 1;
                                        this.SetPivot();
                                    }
                                    else
                                    {
                                        CaretPosition -= 1;
                                        this.SetPivot();
                                    }
                                }
                            }
                            else if (IsAtFirstChar)
                            {
                                string message = Shared.SR.GetString("IllegalOperationMessageNoPrevCharacter");
                                IllegalOperation(message);
                            }
                            else
                            {
                                if (currentDC != null)
                                {
                                    section = currentDC.Section as EditSectionBase;

                                    if (IsRightToLeft(section))
                                    {
                                        prevDC = GetDisplayCharAtPosition(currentDC.OverallIndexInEdit - 1);

                                        if (prevDC.Section != section)
                                        {
                                            if (prevDC.IsEditable)
                                            {
                                                // Steps back, deletes there when possible, otherwise
                                                // restores the caret.
                                                int oldPos = CaretPosition;

                                                CaretPosition -= 1;
                                                if (CanDelete())
                                                    Delete();
                                                else
                                                    CaretPosition = oldPos;
                                                SetPivot();
                                            }
                                            else
                                            {
                                                caretPosition = prevDC.OverallIndexInEdit;
                                                SetPivot();
                                            }
                                        }
                                        else if (!prevDC.IsEmpty)
                                        {
                                            if (!section.DeleteCharAndShift(prevDC.Index))
                                            {
                                                string message = Shared.SR.GetString("IllegalOperationMessageGeneral");
                                                IllegalOperation(message);
                                            }
                                        }
                                        else
                                        {
                                            oldSection = section.PrevEditSection;
                                            if (oldSection != null)
                                            {
                                                GotoSection(oldSection, true);
                                                SetPivot();
                                            }
                                            else if (!InsertMode)
                                                SetCaretPivot(0);
                                            else
                                            {
                                                string message = Shared.SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
                                                IllegalOperation(message);
                                            }
                                        }
                                    }
                                    else if (IsAtFirstChar)
                                    {
                                        string message = Shared.SR.GetString("IllegalOperationMessageNoPrevCharacter");
                                        IllegalOperation(message);
                                    }
                                    else
                                    {
                                        currentDC = GetDisplayCharAtPosition(CaretPosition - 1);
                                        section = currentDC.Section as EditSectionBase;

                                        if (section != null)
                                        {
                                            if (IsRightToLeft(section))
                                            {
                                                if (!currentDC.IsEmpty)
                                                {
                                                    section = currentDC.Section as EditSectionBase;

                                                    if (!section.DeleteCharAndShift(currentDC.Index))
                                                    {
                                                        string message = Shared.SR.GetString("IllegalOperationMessageGeneral");
                                                        IllegalOperation(message);
                                                    }
                                                }
                                                else
                                                {
                                                    oldSection = section.PrevEditSection;

                                                    if (oldSection != null)
                                                    {
                                                        GotoSection(oldSection, true);
                                                        SetPivot();
                                                    }
                                                    else if (!InsertMode)
                                                        SetCaretPivot(0);
                                                    else
                                                    {
                                                        string message = Shared.SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
                                                        IllegalOperation(message);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                int oldPos = CaretPosition;

                                                CaretPosition -= 1;

                                                if (CanDelete())
                                                    Delete();
                                                else
                                                    CaretPosition = oldPos;
                                                SetPivot();
                                            }
                                        }
                                        else
                                        {
                                            CaretPosition -= 1;
                                            SetPivot();
                                        }
                                    }
                                }
                            }

                            // After any backspace, a caret next to a continuous fraction is
                            // re-placed by EnsureNumberSectionState.
                            SectionBase sectionAfterDelete = CurrentSection;
                            if (sectionAfterDelete != null && sectionAfterDelete.NextEditSection is FractionPartContinuous)
                                EnsureNumberSectionState();

                            modifiedText = true;
                        }
                        break;

                    case MaskedEditAction.CopyAction:
                        Copy();
                        break;

                    case MaskedEditAction.CutAction:
                        // Passing false suppresses Cut's own event; the text comparison at the end
                        // of this method raises it instead. Paste below works the same way.
                        this.Cut(false);
                        modifiedText = true;
                        break;

                    case MaskedEditAction.PasteAction:
                        this.Paste(false);
                        modifiedText = true;
                        break;

                    case MaskedEditAction.ToggleImeMode:
                        ToggleInsertMode();
                        break;

                    case MaskedEditAction.SetPivot:
                        SetPivot();
                        changedAppearance = true;
                        break;

                    case MaskedEditAction.SelectAll:
                        // Selects the filled characters of the current edit section, from its
                        // first filled one to just past its last filled one, with the caret on the
                        // left. Nothing happens for an empty or literal section or after the end.
                        section = CurrentSection as EditSectionBase;

                        if (section != null)
                        {
                            DisplayCharBase firstNewSelectedChar = section.FirstFilledChar;
                            if (firstNewSelectedChar != null)
                            {
                                CaretPosition = firstNewSelectedChar.OverallIndexInEdit;
                                PivotPosition = 1 + section.LastFilledChar.OverallIndexInEdit;

                                changedAppearance = true;
                            }
                        }
                        break;

                    case MaskedEditAction.UpKeyAction:
                    case MaskedEditAction.DecrementKeyAction:
                        if (!ReadOnly)
                        {
                            // DecrementKeyAction also lands here, and since only UpKeyAction
                            // passes true, it spins down.
                            Spin(MaskedEditAction.UpKeyAction == actionCode, false, false);
                            modifiedText = true;
                        }
                        break;

                    case MaskedEditAction.MoveFocusForward:
                    {
                        // Focus moves only for controls deriving from UltraControlBase; other
                        // hosts leave the action without effect.
                        parentControl = this.MaskInfo.Owner.GetControl(this.MaskInfo.OwnerContext);
                        UltraControlBase ucb = parentControl as UltraControlBase;
                        if (ucb != null)
                        {
                            ucb.SetFocusToNextControl(true);
                            modifiedText = true;
                        }
                    }
                    break;

                    case MaskedEditAction.MoveFocusBackward:
                    {
                        parentControl = this.MaskInfo.Owner.GetControl(this.MaskInfo.OwnerContext);
                        UltraControlBase ucb = parentControl as UltraControlBase;
                        if (ucb != null)
                        {
                            ucb.SetFocusToNextControl(false);
                            modifiedText = true;
                        }
                    }

                    break;
                }

                SectionBase newSection = this.CurrentSection;

                // validate the section being left if its not the same section we are going to
                if (newSection != null && oldCurSection != null &&
                    oldCurSection != newSection)
                {
                    EditSectionBase oldSectionBeingLeft = oldCurSection as EditSectionBase;

                    if (oldSectionBeingLeft != null)
                    {
                        DaySection daySection = null;

                        // The keep-what-was-typed validation applies only to the Delete action;
                        // backspace and caret moves use ordinary validation.
                        if (actionCode == MaskedEditAction.Delete)
                            daySection = oldSectionBeingLeft as DaySection;

                        MonthSection monthSection = null;

                        if (daySection == null && actionCode == MaskedEditAction.Delete)
                            monthSection = oldSectionBeingLeft as MonthSection;

                        // Perform special validation which doesnt delete what 
                        // the user has typed in.
                        //
                        if (daySection != null)
                            daySection.ValidateSection(false);
                        else if (monthSection != null)
                            monthSection.ValidateSection(false);
                        else
                            oldSectionBeingLeft.ValidateSection();
                    }
                }

                String newText = GetText(MaskMode.IncludeBoth);

				// Ordinal equality here, unlike the culture comparison SetText and SetValue use.
				if (!newText.Equals(oldText))
					this.OnTextChanged();
            }
            else
            {
                string message = Shared.SR.GetString("IllegalOperationMessageNoMaskSpecified");
                IllegalOperation(message);
            }

            // Text changes dirty the child elements; caret or selection changes only invalidate.
            if (modifiedText)
                this.DirtyMaskElement();
            else if (changedAppearance)
                this.MaskEditEmbeddableElement.Invalidate();

            return true;
        }

        /// <summary>
        /// Spins the value up or down, returning false when CanSpin refuses. Date masks with empty
        /// input, when the selection reaches the end or a spin increment exists, get a start date
        /// from SpinFromNull. With a spin increment the whole value changes through SpinValue;
        /// otherwise the section at the caret spins itself. fireValueChanged asks for a text-change
        /// event, raised in finally after dirtying.
        /// </summary>
        internal bool Spin(bool up, bool setToLimit, bool fireValueChanged)
        {
            if (!CanSpin(up))
                return false;

            String oldText = null;

            if (fireValueChanged)
                oldText = GetText(MaskMode.IncludeBoth);

            try
            {
                // If the selection reaches the end of the input or there is a spin increment,
                // check for an empty date mask before the number check.
                //
                if (SelectionStart + SelectionLength >= GetTotalNumberOfDisplayChars() || 
                    this.MaskEditor.HasSpinIncrement)
                {
                    // if the mask is for a date, check for empty input ...
                    if (EditorWithMask.IsMaskValidForDataType(typeof(DateTime), this.MaskInfo.ResolvedInputMask, this.MaskInfo.FormatProvider) && (GetText(MaskMode.Raw) == null || GetText(MaskMode.Raw).Length == 0))
                    {
                        fireValueChanged = false;
                        // Setting Value raises its own change notification through SetValue, which
                        // is why the flag was cleared first.
                        this.Value = SpinFromNull(up);
                        return true;
                    }
                }

                // If there is a specific spin increment, we should just use it.
                // Setting the value raises the value changed event itself.
                if ( this.MaskEditor.HasSpinIncrement )
                {
                    fireValueChanged = false;
                    // The true limits clamp the result both to the owner's range and to what the
                    // mask can display.
                    return SpinValue(up, setToLimit, CalculateTrueMinValue(), CalculateTrueMaxValue());
                }
                else
                {
                    EditSectionBase section = GetSpinSection();

                    if (section != null && section.SupportsSpinning)
                        return section.Spin(up, setToLimit);
                    else
                        return false;
                }
            }
            finally
            {
                this.DirtyMaskElement();

				if (fireValueChanged)
				{
					String newText = GetText(MaskMode.IncludeBoth);

					if (newText != null && oldText != null && string.Compare(oldText, newText, false, CultureInfo.CurrentCulture) != 0)
						this.OnTextChanged();
				}
			}
        }
        /// <summary>
        /// Picks the section to spin: the current section when it supports spinning, else the
        /// section of the character just before the caret, which covers a caret right after a
        /// section or past the end. Null when neither spins.
        /// </summary>
        internal EditSectionBase GetSpinSection()
        {
            // first check the current section we are positioned in - we will search
            // backwards for the mask element at the edge of the pos in focus
            EditSectionBase section = this.CurrentSection as EditSectionBase;

            if (section != null && section.SupportsSpinning)
                return section;

            // check the display char at the pos
            DisplayCharBase dc = this.GetDisplayCharAtPosition(this.CaretPosition - 1);

            if (dc != null)
            {
                section = dc.Section as EditSectionBase;

                if (section != null && section.SupportsSpinning)
                    return section;
            }

            return null;
        }

        /// <summary>
        /// Compares two values numerically and returns false when either is null or they cannot be
        /// compared. Differing types are first converted with Convert.ChangeType to the comparable
        /// one's type using the owner's format provider; a failed conversion leaves the types
        /// different, giving false. Example: decimal 5 against an int max 10 converts 10 to decimal
        /// and yields result -1.
        /// </summary>
        private bool InternalCompareNumerical(Object o1, Object o2, out int result)
        {
            result = 0;
            if (o1 == null || o2 == null)
                return false;

            if (o1.GetType() != o2.GetType())
            {
                // Try to have one object be converted to the type of the other object.
                IFormatProvider formatProvider = null;
                string format;

                if ( this.MaskInfo != null && 
                    this.MaskInfo.Owner != null )
                    this.MaskInfo.Owner.GetFormatInfo(this.MaskInfo.OwnerContext, out format, out formatProvider);

                try{
                    if (o1 is IComparable)
                        o2 = Convert.ChangeType(o2, o1.GetType(), formatProvider);
                    else if (o2 is IComparable)
                        o1 = Convert.ChangeType(o1, o2.GetType(), formatProvider);
                }
                catch (Exception)
                { 
                }
            }
            
            if(o1.GetType() == o2.GetType() && o1 is IComparable)
            {
                try
                {
                    result =((IComparable)o1).CompareTo(o2);
                    return true;
                }
                catch(Exception)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Decides whether a spin may happen. With a spin increment it defers to CanSpinValue. A
        /// date mask with no input can always spin. Otherwise the spin section must allow it, and
        /// the owner's min and max, converted to data values, bound it: numbers compare against the
        /// limit, and a date part compares against the limit's part only when all larger parts of
        /// min and max agree.
        /// </summary>
        internal bool CanSpin(bool up)
        {
            if (ReadOnly)
                return false;

            // If there is an increment for the current data type, we
            // do spinning a little differently.
            // 
            if ( this.MaskEditor.HasSpinIncrement )
                return CanSpinValue(up);

            // A date mask without any input can always be spun.
            if (EditorWithMask.IsMaskValidForDataType(typeof(DateTime), this.MaskInfo.ResolvedInputMask, this.MaskInfo.FormatProvider) && (GetText(MaskMode.Raw) == null || GetText(MaskMode.Raw).Length == 0))
                return true;

            EditSectionBase section = GetSpinSection();

            if (section == null || !section.SupportsSpinning)
                return false;

            if (!section.CanSpin(up))
                return false;

            if (this.MaskInfo != null && 
                this.MaskInfo.Owner != null &&
                this.MaskInfo.MaskEditor != null)
            {
                object minValue = this.MaskInfo.Owner.GetMinValue( this.MaskInfo.OwnerContext );
                minValue = this.MaskInfo.MaskEditor.ValueToDataValue( minValue, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

                object maxValue = this.MaskInfo.Owner.GetMaxValue( this.MaskInfo.OwnerContext );
                maxValue = this.MaskInfo.MaskEditor.ValueToDataValue( maxValue, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

                // These defaults describe an unbounded date; they are replaced only when both
                // limits are DateTime values.
                int minYear = 0;
                int maxYear = 9999;
                int minMonth = 1;
                int maxMonth = 12;
                int minDay = 1;
                int maxDay = 31;
                int minHour = 0;
                int maxHour = 23;
                int minMinute = 0;
                int maxMinute = 59;
                int minSecond = 0;
                int maxSecond = 59;

                if (minValue is DateTime && maxValue is DateTime)
                {
                    DateTime minDateTime = (DateTime)minValue;
                    DateTime maxDateTime = (DateTime)maxValue;

                    // With an era shown, years are read in the format's calendar; limits in
                    // different eras fall back to years 1..999.
                    if (section is YearSection && ((YearSection)section).MaskDisplaysEraSection)
                    {
                        System.Globalization.Calendar calendar = EditorWithMask.GetDateTimeFormatInfo(this.MaskInfo.FormatProvider).Calendar;
                        if (calendar.GetEra(minDateTime) == calendar.GetEra(maxDateTime))
                        {
                            minYear = calendar.GetYear(minDateTime);
                            maxYear = calendar.GetYear(maxDateTime);
                        }
                        else
                        {
                            minYear = 1;
                            maxYear = 999;
                        }
                    }
                    else
                    {
                        minYear = minDateTime.Year;
                        maxYear = maxDateTime.Year;
                    }
                    minMonth = minDateTime.Month;
                    maxMonth = maxDateTime.Month;
                    minDay = minDateTime.Day;
                    maxDay = maxDateTime.Day;
                    minHour = minDateTime.Hour;
                    maxHour = maxDateTime.Hour;
                    minMinute = minDateTime.Minute;
                    maxMinute = maxDateTime.Minute;
                    minSecond = minDateTime.Second;
                    maxSecond = maxDateTime.Second;
                }

                // When wrapping is allowed, a date part can be spun as long as the limits
                // differ in that part or in a larger one.
                if (this.MaskInfo.MaskEditor.SpinWrappingAllowed)
                {
                    if ( section is YearSection )
                    {
                        if (minYear != maxYear)
                            return true;
                    }
                    else if ( section is MonthSection )
                    {
                        if (minYear != maxYear || minMonth != maxMonth)
                            return true;
                    }
                    else if ( section is DaySection )
                    {							
                        if (minYear != maxYear || minMonth != maxMonth || minDay != maxDay)
                            return true;
                    }
                    else if ( section is HourSection )
                    {
                        if (minYear != maxYear || minMonth != maxMonth || minDay != maxDay 
                            || minHour != maxHour)
                            return true;
                    }
                    else if ( section is MinuteSection )
                    {
                        if (minYear != maxYear || minMonth != maxMonth || minDay != maxDay 
                            || minHour != maxHour || minMinute != maxMinute)
                            return true;
                    }
                    else if ( section is SecondSection )
                    {
                        if (minYear != maxYear || minMonth != maxMonth || minDay != maxDay 
                            || minHour != maxHour || minMinute != maxMinute || minSecond != maxSecond)
                            return true;
                    }
                }

                int comparisonVal;

                if (up)
                {
                    if (maxValue == null)
                        return true;

                    NumberSection numSec = null;

                    if (section is NumberSection)
                        numSec = (NumberSection)section;
                    else if (section is FractionPart)
                        numSec = section.PrevEditSection as NumberSection;

                    bool needsStdCompare = true;

                    // Only a plain NumberSection uses this numeric check; year, month and other
                    // date parts derive from NumberSection and are handled further down.
                    if (null != numSec && typeof(NumberSection) == numSec.GetType())
                    {
                        if (this.MaskInfo.MaskEditor.SpinWrappingAllowed)
                            return true;

                        try
                        {
                            decimal sectionVal;

                            // A value at or above the max blocks spinning up; after a successful
                            // parse the fraction check below is skipped even when the caret is in
                            // the fraction.
                            if (numSec.ParseToInt(out sectionVal))
                            {
                                if (InternalCompareNumerical(sectionVal, maxValue, out comparisonVal) && comparisonVal >= 0)
                                    return false;

                                // clear the flag since we don't need to do the standard
                                // comparison
                                needsStdCompare = false;
                            }
                        }
                        catch(Exception) {}
                    }

                    if (needsStdCompare && section is FractionPart)
                    {
                        if (this.MaskInfo.MaskEditor.SpinWrappingAllowed)
                            return true;

                        double comparisionFracValue = ( section as FractionPart ).GetFractionValue();

                        if (InternalCompareNumerical(comparisionFracValue, maxValue, out comparisonVal) && comparisonVal >= 0)
                            return false;

                        return true;
                    }

                    try
                    {
                        if (section is YearSection)
                        {
                            YearSection ys = (YearSection)section;
                            int year = ys.GetYear();

                            if (maxValue is DateTime)
                            {
                                // With an era shown, the year inside the era is compared with the
                                // era-local maximum worked out above.
                                if (ys.MaskDisplaysEraSection)
                                    return year < maxYear;

                                if (year >= ((DateTime)maxValue).Year)
                                    return false;
                            }
                        }
                        else if (section is MonthSection)
                        {
                            int month = ((MonthSection)section).ToInt();

                            // A month is limited only when min and max share a year; otherwise any
                            // month is reachable.
                            if (maxValue is DateTime && maxYear == minYear && month >= ((DateTime)maxValue).Month)
                                return false;
                        }
                        else if (section is DaySection)
                        {
                            int day = ((DaySection)section).ToInt();

                            if (maxValue is DateTime && maxYear == minYear && maxMonth == minMonth && day >= ((DateTime)maxValue).Day)
                                return false;
                        }
                        else if (section is HourSection)
                        {
                            int hour = ((HourSection)section).ToInt();

                            if (maxValue is DateTime && maxYear == minYear && maxMonth == minMonth 
                                && maxDay == minDay && hour >= ((DateTime)maxValue).Hour)
                                return false;
                        }
                        else if (section is MinuteSection)
                        {
                            int minute = ((MinuteSection)section).ToInt();

                            if (maxValue is DateTime && maxYear == minYear
                                && maxMonth == minMonth && maxDay == minDay 
                                && maxHour == minHour && minute >= ((DateTime)maxValue).Minute)
                                return false;
                        }
                        else if (section is SecondSection)
                        {
                            int second = ((SecondSection)section).ToInt();

                            if (maxValue is DateTime && maxYear == minYear && maxMonth == minMonth
                                && maxDay == minDay && maxHour == minHour && maxMinute == minMinute 
                                && second >= ((DateTime)maxValue).Second)
                                return false;
                        }
                    }
                    catch(Exception) {}

                    return true;
                }

                // Check to see if the section value can be set all the way down to 
                // the min value
                if (minValue != null)
                {
                    // Spinning down mirrors the up checks against the min value; the number check
                    // here also requires the caret to be in the number section itself, not in its
                    // fraction part.
                    NumberSection numSec = null;

                    if (section is NumberSection)
                        numSec = (NumberSection)section;
                    else if (section is FractionPart)
                        numSec = section.PrevEditSection as NumberSection;

                    bool needsStdCompare = true;

                    if (null != numSec && typeof(NumberSection) == numSec.GetType())
                    {
                        if (this.MaskInfo.MaskEditor.SpinWrappingAllowed)
                            return true;

                        try
                        {
                            decimal currentVal;

                            if (numSec.ParseToInt(out currentVal))
                            {
                                if (InternalCompareNumerical(currentVal, minValue, out comparisonVal) && comparisonVal <= 0 && section == numSec)
                                    return false;

                                needsStdCompare = false;
                            }
                        }
                        catch(Exception) {}
                    }

                    if (needsStdCompare && section is FractionPart)
                    {
                        if (this.MaskInfo.MaskEditor.SpinWrappingAllowed)
                            return true;

                        if (InternalCompareNumerical((section as FractionPart).GetFractionValue(), minValue, out comparisonVal) && comparisonVal <= 0)
                            return false;

                        return true;
                    }

                    try
                    {
                        if (section is YearSection)
                        {
                            YearSection ys = (YearSection)section;
                            int year = ys.GetYear();

                            if (minValue is DateTime)
                            {
                                if (ys.MaskDisplaysEraSection)
                                    return year > minYear;

                                if (year <= ((DateTime)minValue).Year)
                                    return false;
                            }
                        }
                        else if (section is MonthSection)
                        {
                            int month = ((MonthSection)section).ToInt();

                            if (minValue is DateTime && minYear == maxYear && month <= ((DateTime)minValue).Month)
                                return false;
                        }
                        else if (section is DaySection)
                        {
                            int day = ((DaySection)section).ToInt();

                            if (minValue is DateTime && minYear == maxYear && maxMonth == minMonth && day <= ((DateTime)minValue).Day)
                                return false;
                        }
                        else if (section is HourSection)
                        {
                            int hour = ((HourSection)section).ToInt();

                            if (minValue is DateTime && minYear == maxYear && maxMonth == minMonth && maxDay == minDay && 
                                hour <= ((DateTime)minValue).Hour)
                                return false;
                        }
                        else if (section is MinuteSection)
                        {
                            int minute = ((MinuteSection)section).ToInt();

                            if (minValue is DateTime && minYear == maxYear && maxMonth == minMonth && maxDay == minDay 
                                && maxHour == minHour && minute <= ((DateTime)minValue).Minute)
                                return false;
                        }
                        else if (section is SecondSection)
                        {
                            int second = ((SecondSection)section).ToInt();

                            if (minValue is DateTime && minYear == maxYear && maxMonth == minMonth && maxDay == minDay && maxHour == minHour && maxMinute == minMinute && second <= ((DateTime)minValue).Second)
                                return false;
                        }
                    }
                    catch(Exception) {}
                }
            }

            return true;
        }

        /// <summary>
        /// Raises the invalid-operation event and beeps when the handler leaves Beep set.
        /// </summary>
        internal void IllegalOperation(String message)
        {
            InvalidOperationEventArgs ioe = new InvalidOperationEventArgs( message );
            this.OnInvalidOperation( ioe );

            if ( ioe.Beep )
                this.MaskInfo.MaskEditor.Beep();

        }
        /// <summary>
        /// Raises the invalid-char event, beeps when requested and records the character and
        /// position so ProcessKeyPress and SetSelectedText can tell that input was rejected.
        /// </summary>
        private void IllegalCharPressed(DisplayCharBase displayChar, char c)
        {
            InvalidCharEventArgs ice = new InvalidCharEventArgs(c, displayChar);
            this.OnInvalidChar( ice );

            if ( ice.Beep )
                this.MaskInfo.MaskEditor.Beep();

            this.lastIllegalChar = c;
            this.lastIllegalDisplayChar = displayChar;
        }

        /// <summary>
        /// Empties eraseCharCount display characters from startIndex, stopping at the end. Editable
        /// left-to-right characters are cleared to '\0' and literals are kept. A right-to-left
        /// section is handled as one block by its DeleteCharsAndShift, after which i jumps to the
        /// section's last position.
        /// </summary>
        private void EraseDisplayChars(int startIndex, int eraseCharCount)
        {
            int total = GetTotalNumberOfDisplayChars();

            if (startIndex < 0 || startIndex > total)
                return;

            for (int i = startIndex; i < startIndex + eraseCharCount; i++)
            {
                int currentIndex = i;

                if (currentIndex >= total)
                    break;

                DisplayCharBase dcCurrent = GetDisplayCharAtPosition(currentIndex);
                EditSectionBase section = dcCurrent.Section as EditSectionBase;
                if (section != null && section.Orientation == Orientation.RightToLeft)
                {
                    DisplayCharBase rtlLastDC = section.LastDisplayChar;
                    int deleteTillIndex = Math.Min(startIndex + eraseCharCount - 1, rtlLastDC.OverallIndexInEdit);

                    DisplayCharBase deleteTill = GetDisplayCharAtPosition(deleteTillIndex);
                    if (deleteTill != null)
                        deleteTillIndex = deleteTill.Index;
                    else
                        deleteTillIndex = dcCurrent.Index;

                    // Example: section over 2..5, start 3 and count 4: dcCurrent has index 1, the
                    // last position to delete is min(6, 5) = 5, section index 3, and the count is
                    // min(4, 3) = 3, so section indexes 1..3 go.
                    section.DeleteCharsAndShift(deleteTillIndex, Math.Min(startIndex + eraseCharCount - dcCurrent.OverallIndexInEdit, 1 + rtlLastDC.Index - dcCurrent.Index));
                    i = rtlLastDC.OverallIndexInEdit;
                }
                else
                {
                    if (dcCurrent != null && dcCurrent.IsEditable)
                        dcCurrent.Char = '\0';
                }
            }
        }

        /// <summary>
        /// Erases the selected characters without closing the gap; Delete then shifts the rest
        /// left.
        /// </summary>
        internal void EraseSelectedText()
        {
            int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();

            int length = this.SelectionLength;
            if (length <= 0)
                return;

            EraseDisplayChars(SelectionStart, length);
        }

        /// <summary>
        /// The first section when it is editable, else the next edit section after it; null without
        /// sections.
        /// </summary>
        internal EditSectionBase FirstEditSection
        {
            get
            {
                SectionBase firstSec = FirstSection;

                if (firstSec == null)
                    return null;

                if (firstSec is EditSectionBase)
                    return (EditSectionBase)firstSec;

                return firstSec.NextEditSection;
            }
        }
        /// <summary>
        /// The last section when it is editable, else the edit section before it; null without
        /// sections.
        /// </summary>
        internal EditSectionBase LastEditSection
        {
            get
            {
                SectionBase lastSec = LastSection;
                if (lastSec == null)
                    return null;

                if (lastSec is EditSectionBase)
                    return (EditSectionBase)lastSec;

                return lastSec.PrevEditSection;
            }
        }
        internal SectionBase FirstSection
        {
            get
            {
                if (Sections == null || Sections.Count <= 0)
                    return null;

                return Sections[0];
            }
        }
        internal SectionBase LastSection
        {
            get
            {
                if (Sections == null || Sections.Count <= 0)
                    return null;

                return Sections[Sections.Count - 1];
            }
        }

        /// <summary>
        /// Scans left to right for the first editable, non-empty input character; literals never
        /// count. LastFilledDisplayChar below scans the other way with the same test.
        /// </summary>
        internal InputCharBase FirstFilledDisplayChar
        {
            get
            {
                int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();

                // form the left to right scan the displayCharacters for first non-blank char
                for (int i = 0; i < totalNumberOfDisplayChars; i++)
                {
                    InputCharBase currentInputChar = GetDisplayCharAtPosition(i) as InputCharBase;
                    if (currentInputChar != null && currentInputChar.IsEditable && !currentInputChar.IsEmpty)
                        return currentInputChar;
                }

                return null;
            }
        }

        internal InputCharBase LastFilledDisplayChar
        {
            get
            {
                int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();

                // from right to left scan the displayCharacters for last non-blank char
                for (int i = totalNumberOfDisplayChars - 1; i >= 0; i--)
                {
                    InputCharBase currentInputChar = GetDisplayCharAtPosition(i) as InputCharBase;

                    if (currentInputChar != null && currentInputChar.IsEditable && !currentInputChar.IsEmpty)
                        return currentInputChar;
                }

                return null;
            }
        }

        /// <summary>
        /// Section of the character under the caret; null when the caret is after the last
        /// character.
        /// </summary>
        internal SectionBase CurrentSection
        {
            get
            {
                DisplayCharBase currentDC = GetCurrentDisplayChar();
                if (currentDC == null)
                    return null;

                return currentDC.Section;
            }
        }
        /// <summary>
        /// Returns the character at the caret, or null when the caret is outside 0..total-1, the
        /// after-end position included.
        /// </summary>
        internal DisplayCharBase GetCurrentDisplayChar()
        {
            DisplayCharBase retVal = null;

            int total = this.GetTotalNumberOfDisplayChars();
            if (this.CaretPosition >= 0 && this.CaretPosition < total)
                retVal = this.GetDisplayCharAtPosition(this.CaretPosition);

            return retVal;
        }
        /// <summary>
        /// Toggles the insert mode
        /// </summary>
        internal void ToggleInsertMode()
        {
            this.InsertMode = !this.InsertMode;
        }

        /// <summary>
        /// Returns the current edit mode
        /// </summary>
        internal bool InsertMode
        {
            get
            {
                return this.insertMode;
            }

            // Switching to overwrite mode with the caret after the end moves it onto the last
            // character, which overwriting needs in order to replace something. Example: with 8
            // characters, caret 8 becomes 7.
            set
            {
                if (value != this.insertMode)
                {
                    // change the edit mode
                    this.insertMode = value;

                    // adjust the caret pos
                    if (!this.insertMode && this.IsAfterLastCharacter)
                        this.CaretPosition = (this.GetTotalNumberOfDisplayChars() - 1);

                    // Make sure the mask info and its editor exist before
                    // updating the caret flag.
                    //
                    if (this.MaskInfo != null && this.MaskInfo.MaskEditor != null)
                        this.MaskInfo.MaskEditor.InternalSetShowHideCaretFlag(true);

                    this.DirtyMaskElement();

                    // Change notification is sent only on an actual change of mode.
                    this.NotifyPropChange(PropertyIds.InsertMode);
                }
            }
        }

        /// <summary>
        /// Only edit sections carry an orientation; literal sections and null count as
        /// left-to-right.
        /// </summary>
        internal static bool IsRightToLeft(SectionBase section)
        {
            EditSectionBase editSection = section as EditSectionBase;

            if (editSection != null)
                return Orientation.RightToLeft == editSection.Orientation;

            return false;
        }

        /// <summary>
        /// True when pos holds an editable character whose edit section accepts c at that index;
        /// literals and out-of-range positions give false.
        /// </summary>
        private bool CanInsertAt(char c, int pos)
        {
            DisplayCharBase dcCurrent = GetDisplayCharAtPosition(pos);

            if (dcCurrent == null)
                return false;

            if (!dcCurrent.IsEditable)
                return false;

            SectionBase section = dcCurrent.Section;

            EditSectionBase esCurrent = section as EditSectionBase;

            if (esCurrent != null)
                return esCurrent.CanInsertCharAt(dcCurrent.Index, c);

            return false;
        }

        /// <summary>
        /// Pushes the edit area offset to int.MinValue when anything is filled; with empty text the
        /// offset is kept.
        /// </summary>
        internal void ScrollAllTheWayRightHelper()
        {
            if (this.FirstFilledDisplayChar != null)
                this.editAreaElementOffset = int.MinValue;
        }
        //
        // This function will check the position cursor sits in and tries to put it
        // in a sensible position in the numeric area if the number section is considered empty
        //
        internal void EnsureNumberSectionState()
        {
            // Applies only in insert mode. It looks at the character at the caret, or before it
            // when the caret is past the end, and when that slot is empty in a right-to-left
            // section moves the caret to the section's first filled character or just after it. In
            // a fraction part an empty slot beyond the last filled one pulls the caret back, and a
            // caret on a filled first continuous-fraction character jumps after the number before
            // it.
            if (InsertMode)
            {
                DisplayCharBase dc = GetDisplayCharAtPosition(CaretPosition);
                DisplayCharBase prevDC = GetDisplayCharAtPosition(CaretPosition - 1);

                // Caret on the first character after a right-to-left section: only when a
                // continuous fraction follows that section does the section's last character
                // decide; otherwise nothing is adjusted.
                if (dc != null && 
                    prevDC != null &&
                    dc.Section != prevDC.Section &&
                    IsRightToLeft(prevDC.Section))
                {
                    if( prevDC.Section.NextEditSection is FractionPartContinuous )
                        dc = prevDC;
                    else
                        return;
                }

                if (dc == null)
                    dc = prevDC;

                if (dc == null)
                    return;

                bool isEmpty = dc.IsEmpty;

                // we only want to change the position with the right sections if the char the
                // user is trying to insert at is currently empty (i.e. a placeholder)
                //
                if (isEmpty && IsRightToLeft(dc.Section))
                {
                    EditSectionBase numberSec = (EditSectionBase)dc.Section;

                    if (numberSec.IsEmpty)
                    {
                        // An empty number followed by an empty continuous fraction makes the
                        // fraction the target, so the caret goes after the fraction instead.
                        FractionPartContinuous fraction = numberSec.NextEditSection as FractionPartContinuous;
                        if (fraction != null && fraction.FirstDisplayChar.IsEmpty)
                            numberSec = fraction;
                    }

                    DisplayCharBase firstFilledChar = numberSec.FirstFilledChar;

                    // Example: number section over 0..5 filled from 3 puts the caret at 3; all
                    // empty puts it at 6.
                    int firstFieldPos = firstFilledChar == null ?
                        1 + numberSec.LastDisplayChar.OverallIndexInEdit :
                        firstFilledChar.OverallIndexInEdit;

                    if (CaretPosition != firstFieldPos)
                        this.ScrollAllTheWayRightHelper();

                    this.CaretPosition = firstFieldPos;
                    this.SetPivot();

                    return;
                }
                else if (isEmpty && dc.Section is FractionPart)
                {
                    EditSectionBase fract = (EditSectionBase)dc.Section;

                    DisplayCharBase lastFilledChar = fract.LastFilledChar;

                    // Example: fraction over 7..9 with only 7 filled gives limit 8, so a caret at
                    // 9 moves back to 8.
                    int lastFieldPos = lastFilledChar == null ? fract.FirstDisplayChar.OverallIndexInEdit : lastFilledChar.OverallIndexInEdit + 1;

                    if (dc.OverallIndexInEdit > lastFieldPos)
                    {
                        this.CaretPosition = lastFieldPos;
                        this.SetPivot();
                    }
                }

                // A caret on or before a filled first character of a continuous fraction is moved
                // to just after the right-to-left number before it.
                FractionPartContinuous continuousFract = dc.Section as FractionPartContinuous;

                if (continuousFract != null && dc.Index == 0 && !isEmpty && dc.OverallIndexInEdit >= CaretPosition)
                {
                    EditSectionBase numberSec = continuousFract.PrevEditSection;
                    if (IsRightToLeft(numberSec))
                        this.SetCaretPivot(1 + numberSec.LastDisplayChar.OverallIndexInEdit);
                }
            }
        }

        /// <summary>
        /// When the selection starts on a literal and runs into another section, returns the first
        /// editable position inside the selection so typed input lands there after the selection is
        /// deleted; otherwise -1.
        /// </summary>
        internal int GetInputPositionInSelection(char c)
        {
            DisplayCharBase dcStart = GetDisplayCharAtPosition(this.SelectionStart);
            DisplayCharBase dcEnd = GetDisplayCharAtPosition(this.SelectionStart + this.SelectionLength - 1);

            DisplayCharBase dcNext = dcStart.NextEditableDisplayChar;

            if (!dcStart.IsEditable && dcStart.Section != dcEnd.Section && dcNext != null && dcNext.OverallIndexInEdit <= dcEnd.OverallIndexInEdit)
                return dcNext.OverallIndexInEdit;

            return -1;
        }

        /// <summary>
        /// Applies one typed character and returns how many input characters it consumed: 1
        /// normally, an era name's length when an era is set, 0 when not initialized, in design
        /// mode or when a selection rejects the character. Order: skip flag, date separator jumps,
        /// era lookup, decimal separator jump, selection replacement, number caret fix, overwrite
        /// literal skip, sign handling, then insert, overwrite, literal or after-end handling.
        /// Moving to another section ends in a recursive call for the same character.
        /// </summary>
        internal int InternalProcessChar(char c)
        {
            if (this.skipNextDecimalKeyPress && this.maskInfo.DecimalSeperatorChar == c)
            {
                this.skipNextDecimalKeyPress = false;
                return 1;
            }

            if (!this.IsInitialized || this.DesignMode)
                return 0;

            //First Check if we need to 'tab' after a '/' or '-' (Date)

            SectionBase currentSection = this.CurrentSection ?? this.LastEditSection;

            if (currentSection != null)
            {
                if ((currentSection.IsDateTimeSeperatorSection) ||
                    (currentSection.IsDateSection) || (currentSection.IsTimeSection))
                {
                    // Typing one of these in a date or time section selects the whole next edit
                    // section, or the first edit section after the last one. Example: '/' typed in
                    // a month section puts the pivot at the day section's start and the caret
                    // after its end.
                    String SplitChars = @"-/.,:";

                    if (-1 < SplitChars.IndexOf(c))
                    {
                        SectionBase nextEditSection = currentSection.NextEditSection ?? this.FirstEditSection;

                        if (nextEditSection != null)
                        {
                            this.PivotPosition = nextEditSection.FirstDisplayChar.OverallIndexInEdit;
                            this.CaretPosition = nextEditSection.LastDisplayChar.OverallIndexInEdit + 1;
                        }

                        return 1;
                    }
                }
            }

            EraSection era = this.CurrentSection as EraSection;
            if (era != null)
            {
                String eraName = null;

                // A single character may name an era; the whole era text is filled in and the
                // caret leaves the section.
                if (EraSupportUtils.TryGetEraName(this.MaskInfo.FormatProvider, c.ToString(), out eraName))
                {
                    era.SetText(eraName);
                    CaretPosition = currentSection.LastDisplayChar.OverallIndexInEdit + 1;
                    this.SetPivot();
                    // SetSelectedText skips count minus one further input characters on this
                    // return.
                    return era.DisplayChars.Count;
                }
            }

            DisplayCharBase currentDC = null;

            // Typing the decimal separator where it does not match jumps to just after the next
            // decimal separator character to the right, deleting any selection first.
            if (this.MaskInfo.DecimalSeperatorChar == c)
            {
                currentDC = GetDisplayCharAtPosition(SelectionStart);

                // nothing at pos OR do not go at coursor position
                if (currentDC != null && !currentDC.MatchChar(c))
                {
                    SectionBase node = currentDC.Section;

                    // Find the next literal (which contains the decimal seperator) to the right of the cursor.
                    while (node != null && !(node.LastDisplayChar is DecimalSeperatorChar))
                        node = node.NextSection;

                    DisplayCharBase decimalSeperator = node != null ? node.LastDisplayChar : null;
                    if (decimalSeperator is DecimalSeperatorChar)
                    {
                        if (IsAnyTextSelected)
                            this.Delete();

                        this.SetCaretPivot(1 + decimalSeperator.OverallIndexInEdit);
                        this.DirtyMaskElement();

                        return 1;
                    }
                }
            }

            bool isSelectionActive = false;
            // Take care of processing a selection if there is one
            if (this.IsAnyTextSelected)
            {
                currentDC = GetDisplayCharAtPosition(SelectionStart);

                // did the user hit ti number and the section begin from 0s char position.
                if (FirstEditSection is NumberSection && SelectionStart == 0 && char.IsDigit(c))
                    this.Delete();
                else
                {
                    // reject all the chars on the input area if the key is not a match
                    if (currentDC != null && currentDC.IsEditable && !currentDC.MatchChar(c))
                    {
                        this.IllegalCharPressed(currentDC, c);
                        return 0;
                    }

                    int pos = GetInputPositionInSelection(c);

                    // Overwrite mode in a number section: the character is inserted below instead
                    // of replacing, since the selection was just removed.
                    if (!this.InsertMode && currentDC != null && currentDC.Section is NumberSection)
                        isSelectionActive = true;

                    this.Delete();

                    if (pos >= 0)
                        this.SetCaretPivot(pos);

                    // Unless the caret now follows a right to left section, move it
                    // to the next editable character.
                    DisplayCharBase newCaretPositionDC = GetDisplayCharAtPosition(this.CaretPosition);
                    bool shouldProcessFractionPartBackwards = true;

                    if (newCaretPositionDC == null)
                        shouldProcessFractionPartBackwards = false;
                    else if (this.CaretPosition > 0)
                    {
                        DisplayCharBase dcPrev = GetDisplayCharAtPosition(this.CaretPosition - 1);
                        if (dcPrev != null && dcPrev.Section != newCaretPositionDC.Section)
                        {
                            EditSectionBase editSection = dcPrev.Section as EditSectionBase;
                            if (IsRightToLeft(editSection))
                                shouldProcessFractionPartBackwards = false;
                        }
                    }

                    if (shouldProcessFractionPartBackwards)
                    {
                        int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();


                        for (int i = this.CaretPosition; i < totalNumberOfDisplayChars; i++)
                        {
                            DisplayCharBase dc = GetDisplayCharAtPosition(i);

                            if (dc != null && dc.IsEditable)
                            {
                                this.CaretPosition = i;
                                this.SetPivot();
                                break;
                            }
                        }
                    }
                }
            }

            EnsureNumberSectionState();

            DisplayCharBase dcCurrent = this.GetCurrentDisplayChar();

            // Overwrite mode steps over literals: a matching literal is passed, otherwise the
            // caret moves to the next editable character.
            if (!this.InsertMode)
            {
                if (dcCurrent != null && !dcCurrent.IsEditable)
                {
                    if (dcCurrent.MatchChar(c))
                    {
                        if (dcCurrent.NextDisplayChar != null)
                        {
                            dcCurrent = dcCurrent.NextDisplayChar;

                            SetCaretPivot(dcCurrent.OverallIndexInEdit);
                        }
                    }
                    else if (dcCurrent.NextEditableDisplayChar != null)
                    {
                        dcCurrent = dcCurrent.NextEditableDisplayChar;

                        SetCaretPivot(dcCurrent.OverallIndexInEdit);
                    }
                }
            }

            // Finds the number section a sign belongs to: the caret's own section, the number
            // before a decimal separator or fraction, or the previous character's section when
            // that is a number.
            if (dcCurrent != null)
            {
                NumberSection numberSection = dcCurrent.Section as NumberSection;

                DisplayCharBase prevDC = dcCurrent.PrevDisplayChar;

                if (numberSection == null && dcCurrent is DecimalSeperatorChar)
                    numberSection = prevDC != null ? prevDC.Section as NumberSection : null;

                if (numberSection == null && dcCurrent.Section is FractionPart)
                    numberSection = dcCurrent.Section.PrevEditSection as NumberSection;

                if (prevDC != null)
                {
                    NumberSection prevNumberSection = prevDC.Section as NumberSection;
                    if (prevNumberSection != null)
                        numberSection = prevNumberSection;
                }

                // A sign is allowed when the number or its fraction part can be negative.
                if (numberSection != null && (numberSection.MinValue < 0 || numberSection.lastConvertedMinValWithFractionPart < 0))
                {
                    if (numberSection.PlusSignChar == c)
                    {
                        if (!numberSection.SetNumberSign(false))
                            this.IllegalCharPressed(dcCurrent, c);
                        this.DirtyMaskElement();
                        return 1;
                    }
                    else if (numberSection.MinusSignChar == c)
                    {
                        if (!numberSection.SetNumberSign(true))
                            this.IllegalCharPressed(dcCurrent, c);
                        this.DirtyMaskElement();
                        return 1;
                    }
                }

                if (dcCurrent.IsEditable)
                {
                    if (this.InsertMode)
                    {
                        EditSectionBase es = dcCurrent.Section as EditSectionBase;

                        // Right-to-left insert: the character goes in at the slot left of the
                        // caret, pushing earlier digits left. When that fails, a matching
                        // following literal moves the caret past it, and at the section's end the
                        // character is retried in the next edit section.
                        if (EditInfo.IsRightToLeft(es))
                        {
                            int pos = dcCurrent.Index;

                            // pos - 1 >= 0 keeps insertion away from the slot before the section's
                            // first character.
                            if (pos - 1 >= 0 && es.InsertCharAt(pos - 1, c))
                                this.DirtyMaskElement();
                            else
                            {
                                DisplayCharBase dcLiteral = null;

                                LiteralSection leftLiteralSection = es.NextLiteralSection;

                                if (leftLiteralSection != null)
                                    dcLiteral = leftLiteralSection.FirstDisplayChar;

                                if (dcLiteral == null)
                                    this.IllegalCharPressed(dcCurrent, c);
                                else if (dcLiteral.MatchChar(c))
                                {
                                    DisplayCharBase nextInvisible = GetDisplayCharAtPosition(dcLiteral.OverallIndexInEdit + 1);
                                    if (nextInvisible != null && nextInvisible.IsEditable)
                                    {
                                        EditSectionBase sectionToGo = nextInvisible.Section as EditSectionBase;

                                        if (sectionToGo != null)
                                        {
                                            GotoSection(sectionToGo);
                                            SetPivot();
                                        }
                                    }
                                    else if (nextInvisible != null)
                                    {
                                        CaretPosition = nextInvisible.OverallIndexInEdit;
                                        SetPivot();
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                                else if (dcCurrent == es.LastDisplayChar)
                                {
                                    EditSectionBase leftSection = es.NextEditSection;

                                    if (leftSection != null)
                                    {
                                        if (EditInfo.IsRightToLeft(leftSection))
                                        {
                                            int pos2 = -1;

                                            DisplayCharBase firstFilledChar = leftSection.FirstFilledChar;
                                            if (firstFilledChar != null)
                                                pos2 = firstFilledChar.OverallIndexInEdit - 1;
                                            else
                                                pos2 = leftSection.LastDisplayChar.OverallIndexInEdit;

                                            if (CanInsertAt(c, pos2))
                                            {
                                                GotoSection(leftSection);
                                                SetPivot();
                                                this.InternalProcessChar(c);
                                            }
                                            else
                                                this.IllegalCharPressed(dcCurrent, c);
                                        }
                                        else
                                        {
                                            int pos2 = leftSection.FirstDisplayChar.OverallIndexInEdit;

                                            if (CanInsertAt(c, pos2))
                                            {
                                                GotoSection(leftSection);
                                                SetPivot();
                                                this.InternalProcessChar(c);
                                            }
                                            else
                                                this.IllegalCharPressed(dcCurrent, c);
                                        }
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                                else
                                    this.IllegalCharPressed(dcCurrent, c);
                            }
                        }
                        else if (es != null && es.InsertCharAt(dcCurrent.Index, c))
                        {
                            // Section-local insert succeeded; the caret moves on one.
                            ++this.CaretPosition;
                            this.SetPivot();
                            this.DirtyMaskElement();
                        }
                        else if (InsertCharAtShiftGlobal(c, dcCurrent.OverallIndexInEdit))
                        {
                            // Section-local insert failed but shifting across sections made room.
                            ++this.CaretPosition;
                            this.SetPivot();
                            this.DirtyMaskElement();
                        }
                        else
                        {
                            // Last resort: a character matching the next literal section's first
                            // character moves the caret past that literal.
                            bool foundLiteralToTake = false;

                            SectionBase currentSection2 = dcCurrent.Section;
                            LiteralSection literalSection = currentSection2.NextLiteralSection;

                            if (literalSection != null)
                            {
                                DisplayCharBase dc = literalSection.FirstDisplayChar;

                                if (dc.MatchChar(c))
                                {
                                    this.CaretPosition = 1 + dc.OverallIndexInEdit;
                                    this.SetPivot();
                                    foundLiteralToTake = true;
                                }
                            }

                            if (!foundLiteralToTake)
                                this.IllegalCharPressed(dcCurrent, c);
                        }
                    }
                    else	//Overtyping the displaychar if possible
                    {
                        EditSectionBase es = dcCurrent.Section as EditSectionBase;

                        // Overwrite in a right-to-left section: replace at the caret, or insert
                        // when a selection was just deleted; numeric sections then move the caret
                        // one right.
                        if (es != null && es.Orientation == Orientation.RightToLeft)
                        {
                            bool replaced;

                            if (!isSelectionActive)
                                replaced = es.ReplaceCharAt(dcCurrent.Index, c);
                            else
                                replaced = es.InsertCharAt(dcCurrent.Index, c);

                            if (replaced)
                            {
                                if (EditorWithMask.IsSectionNumeric(es))
                                {
                                    ++this.CaretPosition;
                                    this.SetPivot();
                                }

                                this.DirtyMaskElement();
                            }
                            else
                            {
                                bool foundLiteralToTake = false;

                                SectionBase currentSection2 = dcCurrent.Section;
                                LiteralSection literalSection = currentSection2.NextLiteralSection;

                                if (literalSection != null)
                                {
                                    DisplayCharBase dc = literalSection.FirstDisplayChar;

                                    if (dc.MatchChar(c))
                                    {
                                        this.CaretPosition = 1 + dc.OverallIndexInEdit;
                                        this.SetPivot();
                                        foundLiteralToTake = true;
                                    }
                                }

                                if (!foundLiteralToTake)
                                    this.IllegalCharPressed(dcCurrent, c);
                            }
                        }
                        else if (es != null && es.ReplaceCharAt(dcCurrent.Index, c))
                        {
                            // Left-to-right overwrite replaced the character; the caret moves on
                            // one.
                            ++this.CaretPosition;
                            this.SetPivot();
                            this.DirtyMaskElement();
                        }
                        else
                        {
                            bool foundLiteralToTake = false;

                            SectionBase currentSection2 = dcCurrent.Section;
                            LiteralSection literalSection = currentSection2.NextLiteralSection;

                            if (literalSection != null)
                            {
                                DisplayCharBase dc = literalSection.FirstDisplayChar;

                                if (dc.MatchChar(c))
                                {
                                    this.CaretPosition = 1 + dc.OverallIndexInEdit;
                                    this.SetPivot();
                                    foundLiteralToTake = true;
                                }
                            }

                            if (!foundLiteralToTake)
                                this.IllegalCharPressed(dcCurrent, c);
                        }
                    }
                }
                else	//current DisplayChar is not editable
                {
                    // Caret on a matching literal: step past it, using GotoSection when that
                    // crosses into the next section.
                    if (dcCurrent.MatchChar(c))
                    {
                        DisplayCharBase dcNext = this.GetDisplayCharAtPosition(this.CaretPosition + 1);

                        if (dcNext != null &&
                            dcNext.Section != dcCurrent.Section)
                            this.GotoSection(dcNext.Section);
                        else
                        {
                            ++this.CaretPosition;
                            this.SetPivot();
                        }

                    }
                    else
                    {
                        DisplayCharBase dcPrev = this.GetDisplayCharAtPosition(dcCurrent.OverallIndexInEdit - 1);

                        // Caret on a literal right after a right-to-left section: the character is
                        // appended at that section's end, shifting its characters left.
                        if (dcPrev != null && dcPrev.Section != dcCurrent.Section)
                        {
                            EditSectionBase es = dcPrev.Section as EditSectionBase;

                            if (EditInfo.IsRightToLeft(es))
                            {
                                DisplayCharBase lastPos = es.LastDisplayChar;

                                if (this.CanInsertAt(c, lastPos.OverallIndexInEdit))
                                {
                                    if (es.InsertCharAt(lastPos.Index, c))
                                    {
                                        DirtyMaskElement();
                                        ScrollDisplayCharIntoView(lastPos.Index);
                                    }
                                    else if (lastPos == es.LastDisplayChar)
                                    {
                                        EditSectionBase leftSection = es.NextEditSection;

                                        if (leftSection != null)
                                        {
                                            if (EditInfo.IsRightToLeft(leftSection))
                                            {
                                                int pos2 = -1;

                                                DisplayCharBase firstFilledChar = leftSection.FirstFilledChar;
                                                if (firstFilledChar != null)
                                                    pos2 = firstFilledChar.OverallIndexInEdit - 1;
                                                else
                                                    pos2 = leftSection.LastDisplayChar.OverallIndexInEdit;

                                                if (CanInsertAt(c, pos2))
                                                {
                                                    GotoSection(leftSection);
                                                    SetPivot();
                                                    this.InternalProcessChar(c);
                                                }
                                                else
                                                    this.IllegalCharPressed(dcCurrent, c);
                                            }
                                            else
                                            {
                                                int pos2 = leftSection.FirstDisplayChar.OverallIndexInEdit;

                                                if (CanInsertAt(c, pos2))
                                                {
                                                    GotoSection(leftSection);
                                                    SetPivot();
                                                    this.InternalProcessChar(c);
                                                }
                                                else
                                                    this.IllegalCharPressed(dcCurrent, c);
                                            }
                                        }
                                        else
                                            this.IllegalCharPressed(dcCurrent, c);
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                                else
                                {
                                    // The right-to-left section refused c, so the next edit
                                    // section is tried instead.
                                    EditSectionBase rightSection = dcCurrent.Section.NextEditSection;

                                    if (rightSection != null)
                                    {
                                        if (EditInfo.IsRightToLeft(rightSection))
                                        {
                                            int pos2 = -1;

                                            DisplayCharBase firstFilledChar = rightSection.FirstFilledChar;
                                            if (firstFilledChar != null)
                                                pos2 = firstFilledChar.OverallIndexInEdit - 1;
                                            else
                                                pos2 = rightSection.LastDisplayChar.OverallIndexInEdit;

                                            if (CanInsertAt(c, pos2))
                                            {
                                                GotoSection(rightSection);
                                                SetPivot();
                                                this.InternalProcessChar(c);
                                            }
                                            else
                                                this.IllegalCharPressed(dcCurrent, c);
                                        }
                                        else
                                        {
                                            int pos2 = rightSection.FirstDisplayChar.OverallIndexInEdit;

                                            if (CanInsertAt(c, pos2))
                                            {
                                                GotoSection(rightSection);
                                                SetPivot();
                                                this.InternalProcessChar(c);
                                            }
                                            else
                                                this.IllegalCharPressed(dcCurrent, c);
                                        }
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                            }
                            else
                            {
                                EditSectionBase rightSection = dcCurrent.Section.NextEditSection;

                                if (rightSection != null)
                                {
                                    if (EditInfo.IsRightToLeft(rightSection))
                                    {
                                        int pos2 = -1;

                                        DisplayCharBase firstFilledChar = rightSection.FirstFilledChar;
                                        if (firstFilledChar != null)
                                            pos2 = firstFilledChar.OverallIndexInEdit - 1;
                                        else
                                            pos2 = rightSection.LastDisplayChar.OverallIndexInEdit;

                                        if (CanInsertAt(c, pos2))
                                        {
                                            GotoSection(rightSection);
                                            SetPivot();
                                            this.InternalProcessChar(c);
                                        }
                                        else
                                            this.IllegalCharPressed(dcCurrent, c);
                                    }
                                    else
                                    {
                                        // Left-to-right next section: enter it when it accepts c
                                        // at its start; in overwrite mode a matching character
                                        // there is processed after moving; otherwise try a
                                        // cross-section insert at that start.
                                        int pos2 = rightSection.FirstDisplayChar.OverallIndexInEdit;
                                        DisplayCharBase dc = this.GetDisplayCharAtPosition(pos2);

                                        if (CanInsertAt(c, pos2))
                                        {
                                            GotoSection(rightSection);
                                            SetPivot();
                                            this.InternalProcessChar(c);
                                        }
                                        else if (!InsertMode && dc.MatchChar(c))
                                        {
                                            CaretPosition = pos2;
                                            SetPivot();

                                            InternalProcessChar(c);
                                        }
                                        else if (this.InsertCharAtShiftGlobal(c, pos2))
                                        {
                                            CaretPosition = 1 + pos2;
                                            SetPivot();

                                            this.DirtyMaskElement();
                                        }
                                        else
                                            this.IllegalCharPressed(dcCurrent, c);
                                    }
                                }
                                else
                                    this.IllegalCharPressed(dcCurrent, c);
                            }
                        }
                        else
                        {
                            EditSectionBase rightSection = dcCurrent.Section.NextEditSection;

                            if (rightSection != null)
                            {
                                if (EditInfo.IsRightToLeft(rightSection))
                                {
                                    int pos2 = -1;

                                    DisplayCharBase firstFilledChar = rightSection.FirstFilledChar;
                                    if (firstFilledChar != null)
                                        pos2 = firstFilledChar.OverallIndexInEdit - 1;
                                    else
                                        pos2 = rightSection.LastDisplayChar.OverallIndexInEdit;

                                    if (CanInsertAt(c, pos2))
                                    {
                                        GotoSection(rightSection);
                                        SetPivot();
                                        this.InternalProcessChar(c);
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                                else
                                {
                                    int pos2 = rightSection.FirstDisplayChar.OverallIndexInEdit;
                                    DisplayCharBase dc = this.GetDisplayCharAtPosition(pos2);

                                    if (CanInsertAt(c, pos2))
                                    {
                                        GotoSection(rightSection);
                                        SetPivot();
                                        this.InternalProcessChar(c);
                                    }
                                    else if (!InsertMode && dc.MatchChar(c))
                                    {
                                        CaretPosition = pos2;
                                        SetPivot();

                                        InternalProcessChar(c);
                                    }
                                    else if (this.InsertCharAtShiftGlobal(c, pos2))
                                    {
                                        CaretPosition = 1 + pos2;
                                        SetPivot();

                                        this.DirtyMaskElement();
                                    }
                                    else
                                        this.IllegalCharPressed(dcCurrent, c);
                                }
                            }
                            else
                                this.IllegalCharPressed(dcCurrent, c);
                        }
                    }
                }
            }
            else
            {
                // Caret after the end: only a sign for a preceding number or fraction, or an
                // append to a preceding right-to-left section, is possible; anything else is
                // rejected with no display character.
                DisplayCharBase dcPrev = this.GetDisplayCharAtPosition(this.CaretPosition - 1);

                EditSectionBase es = dcPrev == null ? null : dcPrev.Section as EditSectionBase;

                bool alreadyProcessed = false;

                // A sign is allowed when the number or its fraction part can be negative.
                if (es is FractionPart || es is NumberSection)
                {
                    NumberSection ns = null;

                    if (es is NumberSection)
                        ns = (NumberSection)es;
                    else
                        ns = es.PrevEditSection as NumberSection;

                    if (ns != null)
                    {
                        if (ns.MinValue < 0 || ns.lastConvertedMinValWithFractionPart < 0)
                        {
                            if (ns.PlusSignChar == c)
                            {
                                if (!ns.SetNumberSign(false))
                                    this.IllegalCharPressed(dcCurrent, c);
                                this.DirtyMaskElement();
                                alreadyProcessed = true;
                            }
                            else if (ns.MinusSignChar == c)
                            {
                                if (!ns.SetNumberSign(true))
                                    this.IllegalCharPressed(dcCurrent, c);
                                this.DirtyMaskElement();
                                alreadyProcessed = true;
                            }
                        }
                    }
                }

                if (!alreadyProcessed)
                {
                    if (es != null && IsRightToLeft(es))
                    {
                        DisplayCharBase lastPos = es.LastDisplayChar;

                        if (this.CanInsertAt(c, lastPos.OverallIndexInEdit))
                        {
                            if (es.InsertCharAt(lastPos.Index, c))
                            {
                                DirtyMaskElement();
                                ScrollDisplayCharIntoView(lastPos.Index);
                            }
                            else
                                this.IllegalCharPressed(lastPos, c);
                        }
                        else
                            this.IllegalCharPressed(null, c);
                    }
                    else
                        this.IllegalCharPressed(null, c);
                }
            }

            // Collapse any selection at the final caret.
            this.SetPivot();

            return 1;
        }

        /// <summary>
        /// Entry point for key presses: refuses in read-only or non-selectable editors and ignores
        /// control characters. After processing, the value-changed event is raised unless the
        /// character was rejected. Returns true once the character was processed, false when
        /// refused up front.
        /// </summary>
        internal bool ProcessKeyPress(KeyPressEventArgs e)
        {
            if (this.ReadOnly)
                return false;

            if (!this.MaskEditor.SupportsSelectableText)
                return false;

            // Example: '\b' and '\r' are in the Control category, so they return false here.
            if (char.GetUnicodeCategory(e.KeyChar) == UnicodeCategory.Control)
                return false;

            this.lastIllegalChar = '\0';
            this.InternalProcessChar(e.KeyChar);

            if (this.lastIllegalChar == '\0')
                this.OnTextChanged();

            return true;
        }

        /// <summary>
        /// Rectangle of the UI element drawing dc, after child elements are verified; Empty when dc
        /// is null or no element draws it.
        /// </summary>
        private Rectangle GetDisplayCharLocation(DisplayCharBase dc)
        {
            if (dc == null)
                return Rectangle.Empty;

            // first verify the child elements
            this.MaskEditEmbeddableElement.VerifyChildElements(true);

            DisplayCharUIElement dcElem = (DisplayCharUIElement)this.MaskEditEmbeddableElement.GetDescendant(typeof(DisplayCharUIElement), dc);

            if (dcElem == null)
                return Rectangle.Empty;

            return dcElem.DrawingRect;
        }

        /// <summary>
        /// Maps a point to a caret index. The first character whose midpoint is at or right of x
        /// wins; example: a character at X 40, width 10, has midpoint 45, so x 44 returns its index
        /// and x 46 moves on. Past all characters a drag returns one after the last laid-out
        /// character. A click more than 15 pixels right of it, or with nothing laid out, goes to
        /// the editable character after the last filled one, or the first edit section's start.
        /// </summary>
        internal int GetNearestDisplayChar(Point point, bool dragging)
        {
            int XPos = point.X;

            if (!this.IsInitialized)
                return 0;

            // This function obtains the closest DisplayChar to be position we
            // are at
            int totalNumberOfDisplayChars = this.GetTotalNumberOfDisplayChars();
            DisplayCharBase dc = null;
            Rectangle lastPos = Rectangle.Empty;
            // Store index of rectangle evaluated closest
            int lastIndex = -1;

            for (int i = 0; i < totalNumberOfDisplayChars; i++)
            {
                dc = this.GetDisplayCharAtPosition(i);

                if (dc != null)
                {
                    Rectangle dcLocation = this.GetDisplayCharLocation(dc);

                    if (!dcLocation.IsEmpty)
                    {
                        lastPos = dcLocation;
                        lastIndex = i;

                        // We need to use half of the position of the display char
                        // rect to provide the location where the caret needs to move
                        // to - otherwise the caret will appear to move just after you've
                        // already used half of the character
                        //
                        if (XPos <= (dcLocation.X + (dcLocation.Width / 2)))
                            return i;
                    }
                }
            }

            //when the text box is clicked and mouse is not moved,
            //the cursor should be set to the closest position
            if (!dragging && (lastIndex < 0 || lastPos.IsEmpty || point.X - lastPos.Right > 15))
            {
                totalNumberOfDisplayChars = this.GetTotalNumberOfDisplayChars();
                DisplayCharBase lastFilled = null;
                for (int i = 0; i < totalNumberOfDisplayChars; i++)
                {
                    dc = this.GetDisplayCharAtPosition(i);

                    if (dc != null && dc.IsEditable && !dc.IsEmpty)
                        lastFilled = dc;
                }

                int retPos = 0;
                if (lastFilled != null)
                {
                    dc = lastFilled.NextEditableDisplayChar;

                    if (dc != null && dc.OverallIndexInEdit >= 0)
                        retPos = dc.OverallIndexInEdit;
                    else
                    {
                        retPos = lastIndex < 0 ? totalNumberOfDisplayChars : 1 + lastIndex;
                    }
                }
                else
                {
                    EditSectionBase sec = this.FirstEditSection;
                    if (sec != null)
                    {
                        dc = sec.FirstDisplayChar;

                        if (dc != null)
                        {
                            int pos = dc.OverallIndexInEdit;

                            if (pos >= 0)
                                retPos = pos;
                        }
                    }
                }

                return Math.Max(0, Math.Min(retPos, this.GetTotalNumberOfDisplayChars()));

            }

            // Drag or near click beyond the last character: position after it, or the total when
            // no character has a location.
            return lastIndex < 0 ? totalNumberOfDisplayChars : 1 + lastIndex;
        }

        /// <summary>
        /// Moves only the caret while dragging, leaving the pivot, so the selection grows from
        /// where the drag began.
        /// </summary>
        internal void MouseDragged(Point currentLocation)
        {
            if (!this.IsInitialized || this.DesignMode)
                return;

            int newPos = GetNearestDisplayChar(currentLocation, true);
            DisplayCharBase dc = GetDisplayCharAtPosition(newPos);

            if (dc != null)
            {
                newPos = dc.OverallIndexInEdit;
                this.CaretPosition = newPos;
            }
            else
                this.CaretPosition = GetTotalNumberOfDisplayChars();

            if (this.MaskEditEmbeddableElement != null)
                this.MaskEditEmbeddableElement.Invalidate();
        }

        /// <summary>
        /// A mouse-up that leaves no selection re-places the caret for empty number sections.
        /// </summary>
        internal void MaskedEditUIElementMouseUp(Point point)
        {
            if (!this.IsAnyTextSelected)
                EnsureNumberSectionState();
        }

        // Bring the caret into view only when nothing is selected, unless
        // requested otherwise.
        //
        internal void ScrollCaretIntoView(bool onlyIfNoTextSelected)
        {
            if (!onlyIfNoTextSelected || this.PivotPosition == this.CaretPosition)
                this.ScrollDisplayCharIntoView(this.CaretPosition);
        }
        /// <summary>
        /// Places the caret at the clicked character or after the end, collapses the selection,
        /// scrolls the caret into view and validates the section that was left.
        /// </summary>
        internal void MaskedEditUIElementClicked(Point point)
        {
            int currentPos = GetNearestDisplayChar(point, false);
            DisplayCharBase dc = GetDisplayCharAtPosition(currentPos);

            SectionBase oldSection = this.CurrentSection;

            if (oldSection == null)
                oldSection = this.LastSection;

            if (dc != null)
            {
                if (IsRightToLeft(dc.Section))
                    currentPos = dc.OverallIndexInEdit;
                else
                    currentPos = dc.OverallIndexInEdit;

                CaretPosition = currentPos;

                SetPivot();
            }
            else
            {
                CaretPosition = GetTotalNumberOfDisplayChars();

                SetPivot();
            }

            this.ScrollDisplayCharIntoView(this.CaretPosition);

            SectionBase newSection = this.CurrentSection;

            if (oldSection != null && oldSection != newSection)
            {
                EditSectionBase oldSec = oldSection as EditSectionBase;

                if (oldSec != null)
                    oldSec.ValidateSection();
            }
        }

        /// <summary>
        /// Recomputes the horizontal offset after content changes. An edit area narrower than the
        /// clip area, or starting inside it, gets offset 0; one whose right edge falls short of the
        /// clip's right minus 2 is aligned to that edge. Example: area 300 wide, clip 100 wide
        /// gives -300 + 98 = -202. Child elements are dirtied only when the offset changed.
        /// </summary>
        internal void EnsureMaskEditAreaFilled()
        {
            if (!this.IsInitialized || this.maskEditEmbeddableElement == null)
                return;

            this.maskEditEmbeddableElement.DirtyChildElements(false);
            this.maskEditEmbeddableElement.VerifyChildElements();
            EditAreaUIElement editAreaUIElement = (EditAreaUIElement)this.maskEditEmbeddableElement.GetDescendant(typeof(EditAreaUIElement));
            MaskedEditUIElement maskEditElem = MaskEditElement;

            if (editAreaUIElement != null && maskEditElem != null)
            {
                Rectangle clipRect = maskEditElem.InternalClipRectChildren;

                int oldOffset = this.editAreaElementOffset;

                AppearanceData appearanceData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.TextHAlign;
                this.MaskInfo.ResolveAppearance(ref appearanceData, ref requestedProps);

                Rectangle editAreaRect = editAreaUIElement.DrawingRect;

                if (editAreaRect.Width < clipRect.Width)
                    this.editAreaElementOffset = 0;
                else if (editAreaRect.Left >= clipRect.Left)
                    this.editAreaElementOffset = 0;
                else if (editAreaRect.Right < clipRect.Right - 2)
                    this.editAreaElementOffset = -editAreaRect.Width + (clipRect.Width - 2);

                if (oldOffset != this.editAreaElementOffset)
                    maskEditElem.DirtyChildElements();
            }
        }

        /// <summary>
        /// Adjusts editAreaElementOffset so the character at index lies in the clip area; index is
        /// clamped to 0..total-1. A character left of the clip moves the area by its distance
        /// divided by the zoom factor, and offsets under 20 snap to 0. A character past the clip's
        /// right minus 2 is aligned to it; example: area X 0, clip 0..100, character right 130
        /// gives 0 - 0 + (98 - 130) = -32.
        /// </summary>
        internal void ScrollDisplayCharIntoView(int index)
        {
            if (!this.IsInitialized)
                return;

            int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();

            if (index < 0)
                index = 0;

            if (index >= totalNumberOfDisplayChars)
                index = totalNumberOfDisplayChars - 1;

            DisplayCharBase dc = GetDisplayCharAtPosition(index);

            if (null == dc)
                return;

            // Layout must be current before element rectangles are read.
            this.MaskEditEmbeddableElement.DirtyChildElements(false);
            this.MaskEditEmbeddableElement.VerifyChildElements();
            Rectangle editRect = this.MaskEditEmbeddableElement.Rect;

            if (editRect.Width <= 0)
                return;

            DisplayCharUIElement dcElement = (DisplayCharUIElement)this.MaskEditEmbeddableElement.GetDescendant(typeof(DisplayCharUIElement), dc);
            EditAreaUIElement editAreaUIElement = (EditAreaUIElement)this.MaskEditEmbeddableElement.GetDescendant(typeof(EditAreaUIElement));
            MaskedEditUIElement maskEditElem = MaskEditElement;

            if (dcElement != null && editAreaUIElement != null && maskEditElem != null)
            {
                Rectangle clipRect = maskEditElem.InternalClipRectChildren;

                // save for comparison
                int oldOffset = this.editAreaElementOffset;

                // Figure out where the dp char element will appear - its ok if its
                // location is -ve - we want to figure out what offset to adjust the
                // edit area by so the character will appear
                Rectangle dcRect = dcElement.DrawingRect;
                Rectangle eaRect = editAreaUIElement.DrawingRect;

                // its to the left of the visible portion
                if (dcRect.Left <= clipRect.Left)
                {
                    editAreaElementOffset = (int)((eaRect.X - dcRect.Left) * (1f / editAreaUIElement.ControlElement.ZoomFactor));

                    if (Math.Abs(this.editAreaElementOffset) < 20)
                        this.editAreaElementOffset = 0;
                }
                // is off the right edge
                else if (dcRect.Right > clipRect.Right - 2)
                {
                    editAreaElementOffset = eaRect.X - clipRect.Left + ((clipRect.Right - 2) - dcRect.Right);
                }

                if (oldOffset != this.editAreaElementOffset)
                {
                    if (this.MaskEditEmbeddableElement != null)
                    {
                        this.DirtyMaskElement();
                    }
                }
            }
        }
        /// <summary>
        /// Returns a reference to a section given a position (index) of a displayable character.
        /// </summary>
        /// <param name="position">
        /// Index of a displayable character.
        /// </param>
        /// <returns>
        /// A reference to a section.
        /// </returns>
        internal SectionBase GetSectionContainingPosition(int position)
        {
            if (Sections == null || Sections.Count <= 0)
                return null;

            // diff is the overall index of the current section's first character. Example:
            // sections of 3, 1 and 2 characters: position 4 fails 4 < 3 and 4 < 4, then 4 < 6
            // selects the third section; position 6 or more gives null.
            int diff = 0;
            for (int i = 0; i < Sections.Count; ++i)
            {
                SectionBase sectionIter = Sections[i];
                if (position < diff + sectionIter.DisplayChars.Count)
                    return sectionIter;

                diff += sectionIter.DisplayChars.Count;
            }
            return null;
        }
        internal DisplayCharBase GetDisplayCharAtPosition(int position)
        {
            return EditorWithMask.GetDisplayCharAtPosition(Sections, position);
        }
        internal int GetTotalNumberOfDisplayChars()
        {
            return EditorWithMask.GetTotalNumberOfDisplayChars(Sections);
        }


        /// <summary>
        /// Ready means an element and at least one display character; most operations and the caret
        /// and pivot setters do nothing otherwise.
        /// </summary>
        internal bool IsInitialized
        {
            get
            {
                if (MaskEditEmbeddableElement != null &&
                    Sections != null &&
                    Sections.Count > 0 &&
                    GetTotalNumberOfDisplayChars() > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Moves caret and pivot together, clearing any selection.
        /// </summary>
        internal void SetCaretPivot(int pos)
        {
            this.CaretPosition = pos;
            this.PivotPosition = pos;
        }
		/// <summary>
		/// Caret index from 0 to total inclusive, total meaning after the last character. Setting
		/// clamps the value, scrolls that position into view, raises the editor's caret flag and
		/// repaints; before initialization or when unchanged the set is ignored.
		/// </summary>
		internal int CaretPosition
		{
			get{ return this.caretPosition; }

			set
			{
				if (IsInitialized && value != this.caretPosition)
				{
					int newPos = value;
                    if (newPos < 0)
                        newPos = 0;

                    int totalNumberOfDisplayChars = GetTotalNumberOfDisplayChars();
                    if (newPos > totalNumberOfDisplayChars - 1)
                        newPos = totalNumberOfDisplayChars - 1 + 1;

                    this.caretPosition = newPos;

                    ScrollDisplayCharIntoView(this.caretPosition);
						
                    this.MaskInfo.MaskEditor.InternalSetShowHideCaretFlag(true);
                    this.MaskEditEmbeddableElement.Invalidate();
				}
			}
		}

		/// <summary>
		/// Pushes the computed caret rectangle to the editor's caret manager when one exists.
		/// </summary>
		private void UpdateCaretManagerRect( Rectangle caretRect )
		{
			if ( null != this.MaskEditEmbeddableElement )
			{
				EditorWithMask em = this.MaskEditEmbeddableElement.Editor as EditorWithMask;

				if ( null != em.CaretManagerInstance )
					em.CaretManagerInstance.CaretRect = caretRect;
			}
		}
		/// <summary>
		/// Other end of the selection; clamped like CaretPosition but only repaints, without
		/// scrolling.
		/// </summary>
		internal int PivotPosition
		{
			get{ return this.pivotPosition; }

			set
			{
				if (IsInitialized && value != this.pivotPosition && IsInitialized)
				{
					int newPos = value;
					if (newPos < 0)
						newPos = 0;

					int totalNumberOfDisplayChars = this.GetTotalNumberOfDisplayChars();
					if (newPos > totalNumberOfDisplayChars - 1)
						newPos = totalNumberOfDisplayChars - 1 + 1;

					this.pivotPosition = newPos;

					// just repaint since we dont affect size of controls				
					this.MaskEditEmbeddableElement.Invalidate();
				}
			}
		}

		/// <summary>
		/// Selects everything, or with SelectEnteredCharacters the block from the first to the last
		/// filled input character grown over adjacent non-empty characters. Example: digits at 3..5
		/// with non-empty characters at 2 and 6 give start 2 and length 5. Falls back to selecting
		/// all when nothing is filled.
		/// </summary>
		internal void SelectAll()
		{
			if (!IsInitialized || DesignMode)
				return;

			EditorWithMask editor = MaskEditor;

			if ( null != editor && !editor.SupportsSelectableText )
				return;

			if (MaskEditor != null && MaskSelectAllBehavior.SelectEnteredCharacters == MaskEditor.SelectAllBehavior)
			{
				DisplayCharBase firstEnteredDisplayChar = FirstFilledDisplayChar;
				DisplayCharBase lastEnteredDisplayChar = LastFilledDisplayChar;

				// Extend the first and last filled characters over all of the
				// neighboring filled display characters.
				while (firstEnteredDisplayChar != null)
				{
					DisplayCharBase dc = firstEnteredDisplayChar.PrevDisplayChar;

					if (dc == null || dc.IsEmpty)
						break;

					firstEnteredDisplayChar = dc;
				}

				while (lastEnteredDisplayChar != null)
				{
					DisplayCharBase dc = lastEnteredDisplayChar.NextDisplayChar;

					if (dc == null || dc.IsEmpty)
						break;

					lastEnteredDisplayChar = dc;
				}

				if (firstEnteredDisplayChar != null && lastEnteredDisplayChar != null)
				{
					int selectionStart = firstEnteredDisplayChar.OverallIndexInEdit;

					this.Select(selectionStart,
						(1 + lastEnteredDisplayChar.OverallIndexInEdit) - selectionStart);

					return;
				}
			}

			// The start setter keeps the old length, which the next line then replaces with the
			// total.
			this.SelectionStart = 0;
			this.SelectionLength = this.GetTotalNumberOfDisplayChars();
		}

		/// <summary>
		/// Start first, since the start setter keeps whatever length exists at that moment.
		/// </summary>
		internal void Select(int start, int length)
		{
			this.SelectionStart = start;
			this.SelectionLength = length;
		}

		/// <summary>
		/// Left end of the selection, the smaller of caret and pivot.
		/// </summary>
		internal int SelectionStart
		{
			get
			{
				DisplayCharBase dcCaret = this.GetDisplayCharAtPosition( this.CaretPosition );
				DisplayCharBase dcPivot = this.GetDisplayCharAtPosition( this.PivotPosition );

				if ( null !=  dcCaret && null != dcPivot )
					return Math.Min( this.CaretPosition, this.PivotPosition );
            
				return Math.Min( this.PivotPosition, this.CaretPosition );
			}
			// Clamps to 0..total, puts the pivot there and the caret at pivot plus the old length,
			// so after setting the caret is on the right.
			set
			{
				if ( this.IsInitialized )
				{
					if ( value != this.SelectionStart )
					{
						int selStart = value;
						int total = this.GetTotalNumberOfDisplayChars();

						if ( selStart < 0 )
							selStart = 0;

						if ( selStart > total )
							selStart = total;

						int selLength = SelectionLength;

						PivotPosition = selStart;
						this.CaretPosition = this.PivotPosition + selLength;

						this.NotifyPropChange( PropertyIds.SelectionStart );
					}
				}
			}
		}

		internal int SelectionLength
		{
			get
			{
				DisplayCharBase dcCaret = this.GetDisplayCharAtPosition( this.CaretPosition );
				DisplayCharBase dcPivot = this.GetDisplayCharAtPosition( this.PivotPosition );

				if ( null !=  dcCaret && null != dcPivot )
					return Math.Abs( this.PivotPosition - this.CaretPosition );
            
				return Math.Abs( this.PivotPosition - this.CaretPosition );
			}

			// Clamps the length so the selection ends no later than total, then rebuilds it from
			// the left end with the pivot there and the caret on the right. Example: total 10,
			// start 7 and length 5 become length 3.
			set
			{
				if ( IsInitialized )
				{
					if ( value != SelectionLength )
					{
						int selLength = value;

						if ( selLength < 0 )
							selLength = 0;

						int total = this.GetTotalNumberOfDisplayChars();
						int selStart = SelectionStart;

						if ( selStart + selLength > total )
							selLength = total - selStart;

						// method always begins at the leftmost position of the selection so
						// identify it now
						int newStart = Math.Min( this.CaretPosition, this.PivotPosition );

						this.PivotPosition = newStart;
						this.CaretPosition = newStart + selLength;

						if ( this.MaskEditEmbeddableElement != null )
							this.DirtyMaskElement();

						this.NotifyPropChange( PropertyIds.SelectionLength );
					}
				}
			}
		}

		internal void Cut()
		{
			this.Cut(true);
		}

		/// <summary>
		/// Puts the selected text on the clipboard and deletes it; a clipboard failure returns
		/// before deleting, so the text stays. With fireValueChanged the event is raised without
		/// comparing texts.
		/// </summary>
		internal void Cut(bool fireValueChanged)
		{
			if ( this.ReadOnly )
				return;

			string text = this.SelectedText;

			if ( text == null || text.Length == 0 )
				return;
			
			try
			{
				System.Windows.Forms.Clipboard.SetDataObject( text, true );
			}
			catch { return; }
				
			this.Delete();
			this.SetPivot();

			if (fireValueChanged)
				this.OnTextChanged();

			if (this.MaskEditEmbeddableElement != null)
				this.DirtyMaskElement();
		}

		internal void Paste()
		{
			this.Paste( true );
		}

		/// <summary>
		/// Pastes clipboard string data as if typed over the selection, then refits the scroll
		/// offset. Read-only owners and clipboard failures do nothing.
		/// </summary>
		internal void Paste(bool fireValueChanged)
		{
			// In a container editor's case, this.MaskEditEmbeddableElement may be null.
			if(this.MaskEditEmbeddableElement != null && this.MaskEditEmbeddableElement.Owner != null )
			{
				if (this.MaskEditEmbeddableElement.Owner.IsReadOnly(this.MaskEditEmbeddableElement.OwnerContext))
					return;
			}

			System.Windows.Forms.IDataObject data;
			
			try
			{
				data = System.Windows.Forms.Clipboard.GetDataObject();
			}
			catch { return; }
			
			
			if (data != null)
			{
				object text = data.GetData(typeof(string));
				if (text != null)
				{
					SetSelectedText(text.ToString(), fireValueChanged);
					this.EnsureMaskEditAreaFilled();
				}
			}
		}

		/// <summary>
		/// Copies the selection in the clip mode; in Raw clip mode a trailing decimal separator is
		/// dropped, so '12.' becomes '12'. Clipboard exceptions are swallowed.
		/// </summary>
		internal void Copy()
		{
			string text = this.SelectedText;

			//Get rid of the extra decimal sperator.
			if (null != text &&  1 < text.Length &&
				this.MaskInfo != null && this.MaskEditElement != null && 
                this.MaskEditElement.MaskedEditEmbeddableElement != null
				&& MaskMode.Raw == this.MaskInfo.ClipMode)
			{
				char decimalSeparator = this.MaskInfo.DecimalSeperatorChar;
				string sep = decimalSeparator.ToString();

				if (text.EndsWith(sep))
					text = text.Substring(0, text.Length-1);

			}
			
			try
			{
				System.Windows.Forms.Clipboard.SetDataObject( text, true );
			}
				// the clipboard may throw depending on the thread's apartment state
			catch {}
		}

		/// <summary>
		/// Text of the selected characters in the clip mode; characters giving '\0' are left out,
		/// and a digit that calls for a group separator gets the section's comma after it. The
		/// setter pastes with the change event.
		/// </summary>
		internal string SelectedText
		{
			get
			{
				if (!IsInitialized)
					return string.Empty;

				int start = SelectionStart;
				int length = SelectionLength;
				int end = start + length;

				if (start == end)
					return string.Empty;

                System.Text.StringBuilder text = new System.Text.StringBuilder(1 + length);
				for (int i = start; i < end; i++)
				{
					DisplayCharBase dc = GetDisplayCharAtPosition(i);

					char c = '\0';
					if (dc != null)
						c = dc.GetChar(this.MaskInfo.ClipMode);

					if (c != '\0')
					{
                        text.Append(c);

                        if (dc is DigitChar && 
                            ((DigitChar)dc).ShouldIncludeComma(this.MaskInfo.ClipMode))
                            text.Append(dc.Section.CommaChar);
					}
				}

				return text.ToString();
			}

			set
			{
				SetSelectedText(value, true);
			}
		}

		/// <summary>
		/// Replaces the selection with text by feeding it through InternalProcessChar. A lone
		/// number section bound to a non-string type with empty input takes the text as a decimal
		/// value at once. Empty input may first move the caret to 0. Group separators are skipped
		/// inside numbers and processing stops at the first rejected character. If the text
		/// changed, sections are validated, a right-to-left caret is re-placed and events fire.
		/// </summary>
		private void SetSelectedText(string text, bool fireValueChanged)
		{
			if (text == null)
				text = string.Empty;

            string oldText = this.GetText(MaskMode.IncludeBoth);

            if (this.IsAnyTextSelected)
                this.Delete();

            // See if the bound type is a numeric type and they
            // are pasting in a number.
            if (this.Sections.GetNumberSectionCount() == 1 &&
                this.MaskInfo.DataType != typeof(string))
            {
                string rawValue = this.GetText(MaskMode.Raw);
                if (string.IsNullOrEmpty(rawValue))
                {
                    // ... set the value directly.
                    object newValue = ValueConstraint.ValueToDataValue(text, typeof(decimal), this.MaskInfo.FormatProvider, this.MaskInfo.Format);
                    if (newValue != null)
                    {
                        try
                        {
                            this.Value = newValue;
                        }
                        catch
                        {
                        }

                        return;
                    }
                }
            }

            if (IsInputNull())
            {
                DisplayCharBase currentDC = this.GetCurrentDisplayChar();
                EditSectionBase firstEditSection = FirstEditSection;

                // Empty input with the caret at the first edit section's start, or just after a
                // right-to-left first edit section, starts typing from 0.
                bool positionAtBeginning =
                    firstEditSection != null &&
                    (
                      (currentDC == firstEditSection.FirstDisplayChar) || // if the first position is the current position ...
                      (IsRightToLeft(firstEditSection) && currentDC == firstEditSection.LastDisplayChar.NextDisplayChar)
                    );

                if (positionAtBeginning)
                    this.SetCaretPivot(0);
            }
            
            for (int i = 0; i < text.Length; i++)
            {
                this.lastIllegalDisplayChar = null;

                // Ok if we have more than 1 number section - it could be a date - lets treat
                // commas like any other character
                //
                DisplayCharBase currentDC = this.GetCurrentDisplayChar();
                SectionBase currentSection = (currentDC != null) ? currentDC.Section : this.LastEditSection;

                // Example with ',' as the comma character: pasting '1,234' into a number skips the
                // comma so the digits fill normally; in other sections commas are typed like any
                // other character.
                if (!((currentSection is NumberSection || currentDC is DecimalSeperatorChar) && text[i] == this.MaskInfo.CommaChar))
                {
                    this.lastIllegalDisplayChar = null;

                    int rc = this.InternalProcessChar(text[i]);

                    // Sometimes multiple characters may be consumed at once.
                    if (rc > 1)
                        i = i + (rc - 1);

                    // stop at the first rejected character
                    if (this.lastIllegalDisplayChar != null)
                        break;
                }
            }

			String newText = this.GetText( MaskMode.IncludeBoth );

			// String inequality compares contents, so unchanged text skips validation and events.
			if ( oldText != newText )
			{
                ValidateAllSections();

                SectionBase currentSection = CurrentSection;

                if (IsRightToLeft(currentSection))
				{
                    EditSectionBase currentEditSection = currentSection as EditSectionBase;
                    if (currentEditSection != null)
                        GotoSection(currentEditSection);
				}

				//Don't fire property change events if text hasn't changed.
				this.NotifyPropChange( PropertyIds.SelectedText );
				if (fireValueChanged)
					this.OnTextChanged();
			}
		}

		/// <summary>
		/// Caret rectangle in element coordinates. Before initialization it is a 1-pixel line just
		/// inside the borders. On a character it takes that character's rectangle, narrowed to the
		/// insert width in insert mode or with a selection, so overwrite mode shows a block. After
		/// the end it starts at the last character's right edge. The result is clipped to the
		/// children clip area and sent to the caret manager.
		/// </summary>
		internal Rectangle CaretRect
		{
            get
            {
                MaskedEditUIElement maskEditElem = MaskEditElement;

                // we need this for passing into the helper functions
                if (maskEditElem == null)
                    return Rectangle.Empty;

                if (!this.IsInitialized)
                {
                    Rectangle retRect = maskEditElem.RectInsideBorders;

                    retRect.Inflate(-1, -1);

                    retRect.Width = 1;

                    this.UpdateCaretManagerRect(retRect);

                    return retRect;
                }

                Rectangle newRect = Rectangle.Empty;
                DisplayCharBase currentDisplayChar = GetCurrentDisplayChar();

                if (currentDisplayChar != null)
                {
                    Rectangle currentDisplayCharLocation = GetDisplayCharLocation(currentDisplayChar);

                    // set the caret to the display char location
                    newRect = currentDisplayCharLocation;

                    if (this.InsertMode || this.IsAnyTextSelected)
                        newRect.Width = EditorWithMask.DEFAULT_CARET_WIDTH_IN_INSERT_MODE;
                }
                else
                {
                    SectionBase lastSection = LastSection;

                    if (lastSection != null)
                        currentDisplayChar = lastSection.LastDisplayChar;

                    if (currentDisplayChar != null && this.MaskEditEmbeddableElement != null)
                    {
                        this.MaskEditEmbeddableElement.VerifyChildElements(true);

                        DisplayCharUIElement dcElement = (DisplayCharUIElement)this.MaskEditEmbeddableElement.GetDescendant(typeof(DisplayCharUIElement), currentDisplayChar);

                        if (dcElement != null)
                        {
                            Rectangle dcRect = dcElement.DrawingRect;
                            newRect.X = dcRect.Right;
                            newRect.Y = dcRect.Top;
                            newRect.Height = dcRect.Height;

                            newRect.Width = EditorWithMask.DEFAULT_CARET_WIDTH_IN_INSERT_MODE;
                        }
                    }
                }

                // Now make sure that the caret will be inside the clip area
                maskEditElem = MaskEditElement;

                if (maskEditElem != null)
                    newRect = Rectangle.Intersect(newRect, maskEditElem.InternalClipRectChildren);

                UpdateCaretManagerRect(newRect);

                return newRect;
            }
        }

		/// <summary>
		/// Makes a black bitmap the size of caretRect, disposing the previous one; empty rectangles
		/// give null. The unmanaged-code permission is checked once and cached; once it has
		/// succeeded, every later call returns null without creating a bitmap, so OnAfterDraw
		/// paints no caret. Only after a failed demand is the bitmap built, compatible with gr when
		/// given.
		/// </summary>
		internal Bitmap GetCaretBitmap( Graphics gr, Rectangle caretRect )
		{
			if ( Rectangle.Empty == caretRect || caretRect.Width <= 0 || caretRect.Height <= 0 )
				return null;

			// dispose of the previous bitmap since we are going to create a new one
			//
			if ( null != this.lastCreatedCaretBitmap )
			{
				this.lastCreatedCaretBitmap.Dispose();
			}

			this.lastCreatedCaretBitmap = null;

			if ( this.hasUnmanagedCodeRights == DefaultableBoolean.True )
			{
				return null;
			}

			// We cache the result of the permission check so it only happens once.
			//
			if ( this.hasUnmanagedCodeRights == DefaultableBoolean.Default )
			{
				SecurityPermission secPerm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				try
				{
					secPerm.Assert();
					secPerm.Demand();
					
					this.hasUnmanagedCodeRights = DefaultableBoolean.True;
					return null;
				}
				catch( System.Security.SecurityException )
				{
					this.hasUnmanagedCodeRights = DefaultableBoolean.False;
				}
			}

    		if ( gr != null )
				this.lastCreatedCaretBitmap = new Bitmap( caretRect.Width, caretRect.Height, gr );
			else
				this.lastCreatedCaretBitmap = new Bitmap( caretRect.Width, caretRect.Height );

			// fill the bitmap's background so it can be combined with the
			// part of the control that the caret covers
            Graphics tempGraphics = Graphics.FromImage( this.lastCreatedCaretBitmap );

            if ( tempGraphics != null )
            {
                tempGraphics.FillRectangle( Brushes.Black, 
                    new Rectangle( new Point(0,0), this.lastCreatedCaretBitmap.Size ) );
	            tempGraphics.Dispose();
                tempGraphics = null;
            }

			return this.lastCreatedCaretBitmap;
		}

        /// <summary>
        /// Writes to dest the bitwise inverse of src1 XOR-ed with src2 per colour channel, with
        /// full alpha. With a black src2 the result is the inverted background; example: red 200
        /// gives 255 ^ 200 = 55, and ^ 0 keeps 55. It uses GetPixel and SetPixel, so cost grows
        /// with every pixel.
        /// </summary>
        private static void BitmapCombineXor(Bitmap dest, Bitmap src1, Bitmap src2)
        {
            for (int y = 0; y < dest.Height; y++)
            {
                for (int x = 0; x < dest.Width; x++)
                {
                    Color c1 = src1.GetPixel(x, y);
                    Color c2 = src2.GetPixel(x, y);

                    int rXOR = (255 ^ c1.R)
                        ^ c2.R;
                    int gXOR = (255 ^ c1.G)
                        ^ c2.G;
                    int bXOR = (255 ^ c1.B)
                        ^ c2.B;
                    dest.SetPixel(x, y, Color.FromArgb(rXOR, gXOR, bXOR));
                }
            }
        }

        /// <summary>
        /// After the element draws, caches the pixels under the caret and their inversion for
        /// ShowCaret and paints the inverted caret when the editor's caret flag is set. Skipped
        /// while entering edit mode on mouse down, in design mode, when not edited and focused, or
        /// when already running. Exceptions inside end the pass silently.
        /// </summary>
        internal void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            if (this.MaskInfo.transitingIntoEditModeInMouseDown)
                return;

            if (DesignMode)
                return;

            if (!this.MaskInfo.IsBeingEditedAndFocused)
                return;

            // The code in here should only process once at a time.
            if (this.inOnAfterDraw)
                return;

            this.inOnAfterDraw = true;

            try
            {
                Rectangle caretRect = this.CaretRect;
                Graphics gr = drawParams.Graphics;

                try
                {
                    Bitmap bitmapCaret = GetCaretBitmap( gr, caretRect );

                    if (bitmapCaret == null)
                        return;

                    if (this.cachedCaretBitmapOrig != null)
                        this.cachedCaretBitmapOrig.Dispose();

                    this.cachedCaretBitmapOrig = null;

                    if (this.cachedCaretBitmapInverted != null)
                        this.cachedCaretBitmapInverted.Dispose();

                    this.cachedCaretBitmapInverted = null;
                    
                    this.cachedCaretBitmapOrig = new Bitmap(bitmapCaret.Width, bitmapCaret.Height, gr);
                    this.cachedCaretBitmapInverted = new Bitmap(bitmapCaret.Width, bitmapCaret.Height, gr);

                    // first copy the contents of the control on which the caret will be pasted
                    // this will help us differentiate different colors
                    Graphics orgCaretGraphics = Graphics.FromImage(cachedCaretBitmapOrig);
                    // Translating by the caret's negative origin makes the container draw the
                    // caret area at the bitmap's top left.
                    GraphicsTransform.TranslateGraphics(orgCaretGraphics, -caretRect.X, -caretRect.Y);
                    UIElement containerElement = this.MaskEditEmbeddableElement.HighestLevelEmbeddableElement;

                    if (containerElement == null)
                        containerElement = this.MaskEditEmbeddableElement;

                    containerElement.Draw(orgCaretGraphics, caretRect, false, AlphaBlendMode.Disabled);

                    orgCaretGraphics.Dispose();
                    orgCaretGraphics = null;

                    // first create a bitmap that has the exactly opposite pixels and then copy it onto the control
                    // this is the part where we will be doing a lof of pixel by pixel manipulation and hence will
                    // take some time
                    EditInfo.BitmapCombineXor(cachedCaretBitmapInverted, cachedCaretBitmapOrig, bitmapCaret);

                    // The fresh paint replaces any caret ShowCaret drew, so there is no old
                    // background left to restore.
                    this.oldCaretRect = Rectangle.Empty;
				
                    if (this.MaskInfo.MaskEditor.ShowHideCaretFlag)
                        gr.DrawImageUnscaled(cachedCaretBitmapInverted, caretRect);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Cleared in finally so an exception or early return does not block later draws.
                this.inOnAfterDraw = false;
            }
        }

		/// <summary>
		/// Any sub-object property change dirties the element's children.
		/// </summary>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo info)
		{
			if (this.MaskEditEmbeddableElement != null)
				this.DirtyMaskElement();
		}

		#region SpinIncrement

		/// <summary>
		/// Decides whether SpinValue may run. An invalid value blocks spinning unless input is
		/// empty; string-typed values never spin. Without wrapping, spinning down from null is
		/// allowed only for DateTime, and the value must be below the true max to go up or above
		/// the true min to go down.
		/// </summary>
		internal bool CanSpinValue(bool up)
		{
			if (ReadOnly)
				return false;

			string val;
			if (!this.MaskEditor.IsValidValue( out val ))
			{
				// Spinning is still allowed when there is no input at all.
				string text = this.GetText( MaskMode.Raw );

				if ( null == text || 0 == text.Length )
					return true;

				return false;
			}

			Type expectedValueType = this.GetExpectedType();

            if ( typeof(string) == expectedValueType )
                return false;

            // if wrapping is  not allowed ...
            if (!this.MaskEditor.SpinWrappingAllowed)
            {
                object val1 = this.Value;

                // If the value is null we should not allow the 
                // negative spin if the type is not a date time.
                //
                if ( !up && (val1 == null || val1 is DBNull))
                {
                    if (expectedValueType == typeof(DateTime))
                        return true;

                    return false;
                }

                // we can only spin up if we are below the max value and we can only
                // spin down if we are above the min value
                if (up)
                {
                    object maxVal = this.CalculateTrueMaxValue();

                    Type valType = typeof(object);
                    if ( null != maxVal )
                        valType = Utilities.GetUnderlyingType(maxVal.GetType());
                        
                    if ( null != val1 && val1 != System.DBNull.Value &&
                         null != maxVal && maxVal != System.DBNull.Value )
                    {
                        // Compare numbers of different types as decimals.
                        if ( Utilities.IsNumericType(valType) &&
                             Utilities.IsNumericType(expectedValueType) &&
                             valType != expectedValueType )
                        {
                            val1 = Convert.ToDecimal( val1 );
                            maxVal = Convert.ToDecimal( maxVal );
                        }

                        // If the target type is DateTime and the value type is string and if it 
                        // corresponds to a valid string value, convert it to a DateTime instance
                        // and then do the comparison
                        DateTime d;
                        // A DateTime max against a string value that parses as a date compares as
                        // dates.
                        if (maxVal is DateTime && val1 is string && expectedValueType == typeof(System.DateTime)
                            && DateTime.TryParse((string) val1,out d))
                            val1 = d;
                    }
            
                    if( Utilities.DefaultCompare( val1, maxVal, false ) >= 0 ) 
                        return false;
                }
                else
                {
                    object minVal = this.CalculateTrueMinValue();

                    Type valType = typeof(object);
                    if ( null != minVal )
                        valType = Utilities.GetUnderlyingType(minVal.GetType());

                    if ( null != val1 && val1 != System.DBNull.Value &&
                         null != minVal && minVal != System.DBNull.Value )
                    {
                        // Compare numbers of different types as decimals.
                        if ( Utilities.IsNumericType(valType) &&
                             Utilities.IsNumericType(expectedValueType) &&
                             valType != expectedValueType )
                        {
                            val1 = Convert.ToDecimal( val1 );
                            minVal = Convert.ToDecimal( minVal );
                        }

                        // If the target type is DateTime and the value type is string and if it 
                        // corresponds to a valid string value, convert it to a DateTime instance
                        // and then do the comparison
                        DateTime d;
                        if (minVal is DateTime && val1 is string && expectedValueType == typeof(System.DateTime)
                            && DateTime.TryParse((string) val1,out d))
                            val1 = d;
                    }

					if( Utilities.DefaultCompare( val1, minVal, false ) <= 0 ) 
						return false;
                }
            }

			return true;
		}

		/// <summary>
		/// A DateTime value needs exactly a DateTimeIncrement; any other value type accepts any
		/// built-in numeric increment type.
		/// </summary>
		private bool IsSpinIncrementTypeValid(Type valType, Type incrementType)
		{
			if( valType == typeof(DateTime) )
			{
				// The given increment type should be the exact same as DateTimeIncrement because we are doing
				// a cast later.
				if ( incrementType == typeof(Infragistics.Shared.DateTimeIncrement) )
					return true;
			}
			else if (  incrementType == typeof(System.Int16) 
					|| incrementType == typeof(System.UInt16)
					|| incrementType == typeof(System.Int32)
					|| incrementType == typeof(System.UInt32)
					|| incrementType == typeof(System.Int64)
					|| incrementType == typeof(System.UInt64)
					|| incrementType == typeof(System.Byte)
					|| incrementType == typeof(System.SByte)
					|| incrementType == typeof(System.Single)
					|| incrementType == typeof(System.Double)
					|| incrementType == typeof(System.Decimal) )
				return true;

			return false;
		}

		/// <summary>
		/// Builds the largest value the mask can show and returns the smaller of it and maxValue.
		/// Date types format month, day, year, hour, minute and second maxima into an invariant
		/// date string; other types concatenate each section's maximum with currency and decimal
		/// literals. Parse failures and overflow fall back to maxValue.
		/// </summary>
		private object MaxValueForMask(object maxValue, string mask, Type returnType) 
		{	
			System.IFormatProvider userDefinedCulture = this.maskInfo.FormatProvider;
			string displayFormat = this.maskInfo.Format;

			// Convert special characters like the '.' or '$'
			char phDec = EditorWithMask.GetCultureChar('.', userDefinedCulture , false);
			char phDecB = EditorWithMask.GetCultureChar('.', userDefinedCulture , true);
			
			char phCur = EditorWithMask.GetCultureChar('$', userDefinedCulture);

			bool currency = false;

			SectionsCollection sections = new SectionsCollection();

			InputMaskParser parser = new InputMaskParser( userDefinedCulture );
            parser.Analyze( mask );
			sections = parser.Sections;

			// Use the max date of the date time editor, otherwise the max date
			// supported by the current culture's calendar.
			//
			DateTime culturesMaxDate;
			if ( this.MaskEditor is DateTimeEditor )
				culturesMaxDate = ((DateTimeEditor)this.MaskEditor).MaxDate;
			else
				culturesMaxDate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.Calendar.MaxSupportedDateTime;

			StringBuilder s = new StringBuilder();

			if (returnType == typeof(DateTime) && parser.IsDateOrTimeInMask)
			{
				string dateSeparator = CultureInfo.InvariantCulture.DateTimeFormat.DateSeparator;
				string timeSeparator = CultureInfo.InvariantCulture.DateTimeFormat.TimeSeparator;

				MonthSection monthSection = (MonthSection)EditorWithMask.GetSection(sections, typeof(MonthSection));
				DaySection daySection = (DaySection)EditorWithMask.GetSection(sections, typeof(DaySection));
				YearSection yearSection = (YearSection)EditorWithMask.GetSection(sections, typeof(YearSection));
				HourSection hourSection = (HourSection)EditorWithMask.GetSection(sections, typeof(HourSection));
				MinuteSection minuteSection = (MinuteSection)EditorWithMask.GetSection(sections, typeof(MinuteSection));
				SecondSection secondSection = (SecondSection)EditorWithMask.GetSection(sections, typeof(SecondSection));

				int year;

				if (yearSection != null)
				{
					int sectionMaxYear = Convert.ToInt32(yearSection.MaxValue);

					if (yearSection.MaskDisplaysEraSection)
					{
						DateTime eraDate = (DateTime)maxValue;

						if (yearSection.NumberOfDigits == 2)
						{
							System.Globalization.Calendar calendar = EditorWithMask.GetDateTimeFormatInfo(this.MaskInfo.FormatProvider).Calendar;
							// Two-digit era years are moved so the calendar year equals the
							// calendar's TwoDigitYearMax.
							eraDate = eraDate.AddYears(calendar.TwoDigitYearMax - calendar.GetYear(eraDate));
						}

						year = eraDate.Year;
					}
					else
					{
						// Four digits use the section's maximum; shorter years use
						// TwoDigitYearMax, such as 2029 when that is the setting, capped below by
						// the editor's or calendar's max date.
						year = yearSection.NumberOfDigits >= 4
							? sectionMaxYear
							: CultureInfo.CurrentCulture.Calendar.TwoDigitYearMax;

						DateTimeFormatInfo formatInfo = userDefinedCulture == null
							? null
							: userDefinedCulture.GetFormat(typeof(DateTimeFormatInfo)) as DateTimeFormatInfo;

						System.Globalization.Calendar calendar = formatInfo == null
							? CultureInfo.CurrentCulture.DateTimeFormat.Calendar
							: formatInfo.Calendar;

						// Calendars whose TwoDigitYearMax lies below their first supported year
						// use their last supported year.
						if (calendar.TwoDigitYearMax < calendar.MinSupportedDateTime.Year)
							year = calendar.MaxSupportedDateTime.Year;

						year = Math.Min(year, culturesMaxDate.Year);
					}
				}
				else
					year = culturesMaxDate.Year;

				// Example: month max 12, day max 31, year 2029, an hour section and minute and
				// second maxima of 59 give '12/31/2029 23:59:59' with invariant separators.
				s.AppendFormat("{0}{1}{2}{3}{4:0000} {5}{6}{7}{8}{9}",
					monthSection == null ? culturesMaxDate.Month : monthSection.MaxValue,
					dateSeparator,
					daySection == null ? culturesMaxDate.Day : daySection.MaxValue,
					dateSeparator,
					year,
					hourSection == null ? 0 : 23,
					timeSeparator,
					minuteSection == null ? decimal.Zero : minuteSection.MaxValue,
					timeSeparator,
					secondSection == null ? decimal.Zero : secondSection.MaxValue);
			}
			else
			{
				foreach (SectionBase section in sections)
				{
					if (section is NumberSection)
					{
						if (section is YearSection)
						{
							string yearFormat = ((YearSection)section).NumberOfDigits == 4 ? "0000" : "00";
							s.Append(culturesMaxDate.Year.ToString(yearFormat));
						}
						else if (section is MonthSection)
							s.Append(((MonthSection)section).MaxValue.ToString());
						else if (section is DaySection)
							s.Append(((DaySection)section).MaxValue.ToString());
						else if (section is HourSection)
							s.Append("23");
						else if (section is MinuteSection)
							s.Append(((MinuteSection)section).MaxValue.ToString());
						else if (section is SecondSection)
							s.Append(((SecondSection)section).MaxValue.ToString());
						else
							s.Append(((NumberSection)section).MaxValue.ToString());
					}
					else if (section is LiteralSection)
					{
						foreach (DisplayCharBase dc in ((LiteralSection)section).DisplayChars)
						{
							if (dc.Char == phCur)
							{
								currency = true;
								s.Append(dc.Char);
							}
							else if (dc.Char == phDec || dc.Char == phDecB)
								s.Append(dc.Char);
						}
					}
					else if (section is FractionPart)
					{
						string fraction = ((FractionPart)section).MaxValue.ToString();
						// Only the digits after the decimal separator of the fraction's maximum
						// are appended.
						s.Append(fraction.Substring(fraction.IndexOf(section.DecimalSeperatorChar) + 1));
					}
				}
			}
			
			object returnObj;

			try
			{
				if (returnType == typeof(DateTime) )
				{
					try
					{
						DateTime dtmp = Convert.ToDateTime(s.ToString(), CultureInfo.InvariantCulture.DateTimeFormat);
						// The mask limit is used only when it does not exceed maxValue.
						returnObj = (((DateTime)maxValue).CompareTo(dtmp) >= 0) ? dtmp : maxValue;
					}
					catch(System.FormatException)
					{
						returnObj = maxValue;
					}
				}
				else if (returnType == typeof(double) || returnType == typeof(float) )
				{
					double maxDouble = Convert.ToDouble( maxValue );

					try
					{
						double d = Convert.ToDouble(s.ToString(),userDefinedCulture);
						returnObj = ((maxDouble < d) ? maxValue : d);
					}
					catch(System.FormatException)
					{
						returnObj = maxDouble;
					}
				}
                else if (Utilities.IsNumericType(returnType))
				{
					decimal maxDecimal = Convert.ToDecimal( maxValue );

					try
					{
						decimal decVal;

						if (currency)
							decVal = decimal.Parse(s.ToString() ,System.Globalization.NumberStyles.Currency, userDefinedCulture);
						else
							decVal = Convert.ToDecimal(s.ToString(),userDefinedCulture);

						returnObj = ((maxDecimal < decVal) ? maxValue : decVal);
					}
					catch(System.FormatException)
					{
						returnObj = maxDecimal;
					}
				}
				else
				{
					string maxString = s.ToString();
					string maxValueString = maxValue != null
						? maxValue.ToString()
						: string.Empty;

                    // Strings compare culture-sensitively; the mask string wins when it sorts at
                    // or below maxValue's text.
                    returnObj = string.Compare(maxValueString, maxString) >= 0
                        ? maxString
                        : maxValue;
				}
			}
			catch(System.OverflowException)
			{
				returnObj = maxValue;
			}
			
			return returnObj;
		}
		
		/// <summary>
		/// Mirror of MaxValueForMask for the lower limit, returning the larger of minValue and the
		/// mask's smallest value. An era-showing year section returns minValue unchanged.
		/// </summary>
		private object MinValueForMask(object minValue, string mask, Type returnType)
        {
            System.IFormatProvider userDefinedCulture = this.maskInfo.FormatProvider;
            string displayFormat = this.maskInfo.Format;

            // Convert special characters like the '.' or '$'
            char phDec = EditorWithMask.GetCultureChar('.', userDefinedCulture, false);
            char phDecB = EditorWithMask.GetCultureChar('.', userDefinedCulture, true);

            char phCur = EditorWithMask.GetCultureChar('$', userDefinedCulture);

            bool currency = false;

            SectionsCollection sections = new SectionsCollection();

            InputMaskParser parser = new InputMaskParser( userDefinedCulture );
            parser.Analyze( mask );
            sections = parser.Sections;

            // Use the min date of the date time editor, otherwise the min date
            // supported by the current culture's calendar.
            //
            DateTime culturesMinDate;
            if (this.MaskEditor is DateTimeEditor)
                culturesMinDate = ((DateTimeEditor)this.MaskEditor).MinDate;
            else
                culturesMinDate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.Calendar.MinSupportedDateTime;

            StringBuilder s = new StringBuilder();

            if (returnType == typeof(DateTime) && parser.IsDateOrTimeInMask)
            {
                string dateSeparator = CultureInfo.InvariantCulture.DateTimeFormat.DateSeparator;
                string timeSeparator = CultureInfo.InvariantCulture.DateTimeFormat.TimeSeparator;

                MonthSection monthSection = (MonthSection)EditorWithMask.GetSection(sections, typeof(MonthSection));
                DaySection daySection = (DaySection)EditorWithMask.GetSection(sections, typeof(DaySection));
                YearSection yearSection = (YearSection)EditorWithMask.GetSection(sections, typeof(YearSection));
                HourSection hourSection = (HourSection)EditorWithMask.GetSection(sections, typeof(HourSection));
                MinuteSection minuteSection = (MinuteSection)EditorWithMask.GetSection(sections, typeof(MinuteSection));
                SecondSection secondSection = (SecondSection)EditorWithMask.GetSection(sections, typeof(SecondSection));

                int year;

                if (yearSection != null)
                {
                    int sectionMinYear = Convert.ToInt32(yearSection.MinValue);

                    if (yearSection.MaskDisplaysEraSection)
                        return minValue;

                    // Two-digit years start 99 years before TwoDigitYearMax, such as 1930 for
                    // 2029, never before the editor's or calendar's min date.
                    year = yearSection.NumberOfDigits >= 4
                        ? sectionMinYear
                        : CultureInfo.CurrentCulture.Calendar.TwoDigitYearMax - 99;

                    year = Math.Max(year, culturesMinDate.Year);
                }
                else
                    year = culturesMinDate.Year;

                decimal hour;

                if (hourSection != null)
                {
                    // Hour sections whose minimum is 0 or 1 both start at hour 0.
                    if (decimal.Zero == hourSection.MinValue || decimal.One == hourSection.MinValue)
                        hour = decimal.Zero;
                    else
                        hour = hourSection.MinValue;
                }
                else
                    hour = culturesMinDate.Hour;

                s.AppendFormat("{0}{1}{2}{3}{4:0000} {5}{6}{7}{8}{9}",
                    monthSection == null ? culturesMinDate.Month : monthSection.MinValue,
                    dateSeparator,
                    daySection == null ? culturesMinDate.Day : daySection.MinValue,
                    dateSeparator,
                    year,
                    hour,
                    timeSeparator,
                    minuteSection == null ? culturesMinDate.Minute : minuteSection.MinValue,
                    timeSeparator,
                    secondSection == null ? culturesMinDate.Second : secondSection.MinValue);
            }
            else
            {
                foreach (SectionBase section in sections)
                {
                    if (section is NumberSection)
                    {
                        if (section is YearSection)
                        {
                            string yearFormat = ((YearSection)section).NumberOfDigits == 4 ? "0000" : "00";
                            s.Append(culturesMinDate.Year.ToString(yearFormat));
                        }
                        else if (section is MonthSection)
                            s.Append(((MonthSection)section).MinValue.ToString());
                        else if (section is DaySection)
                            s.Append(((DaySection)section).MinValue.ToString());
                        else if (section is HourSection)
                            s.Append("00");
                        else if (section is MinuteSection)
                            s.Append(((MinuteSection)section).MinValue.ToString());
                        else if (section is SecondSection)
                            s.Append(((SecondSection)section).MinValue.ToString());
                        else
                            s.Append(((NumberSection)section).MinValue.ToString());
                    }
                    else if (section is LiteralSection)
                    {
                        foreach (DisplayCharBase dc in ((LiteralSection)section).DisplayChars)
                        {
                            if (dc.Char == phCur)
                            {
                                currency = true;
                                s.Append(dc.Char);
                            }
                            else if (dc.Char == phDec || dc.Char == phDecB)
                                s.Append(dc.Char);
                        }
                    }
                    else if (section is FractionPart)
                        s.Append(((FractionPart)section).MinValue.ToString());
                }
            }

            object returnObj;


            try
            {
				if (returnType == typeof(DateTime) )
				{
					try
					{
						DateTime dtmp = Convert.ToDateTime(s.ToString(), CultureInfo.InvariantCulture.DateTimeFormat);
						DateTime minDt = (DateTime)minValue;
						// The mask limit is used only when it is not below minValue.
						returnObj = (minDt.CompareTo(dtmp) <= 0) ? dtmp : minValue;
					}
					catch(System.FormatException)
					{
						returnObj = minValue;
					}
				}
				else if (returnType == typeof(double) || returnType == typeof(float) )
				{
					double minDouble = Convert.ToDouble( minValue );

					try
					{
						double d = Convert.ToDouble(s.ToString(),userDefinedCulture);
						returnObj = ((minDouble > d) ? minValue : d);
					}
					catch(System.FormatException)
					{
						returnObj = minDouble;
					}
				}
                else if (Utilities.IsNumericType(returnType))
				{
					decimal minDecimal = Convert.ToDecimal( minValue );

					try
					{
						decimal decVal;

						if (currency)
							decVal = decimal.Parse(s.ToString() ,System.Globalization.NumberStyles.Currency ,userDefinedCulture);
						else
							decVal = Convert.ToDecimal(s.ToString(),userDefinedCulture);

						returnObj = ((minDecimal > decVal) ? minValue : decVal);
					}
					catch(System.FormatException)
					{
						returnObj = minDecimal;
					}
				}
				else
				{
					string minString = s.ToString();
					string minValueString = minValue != null
						? minValue.ToString()
						: string.Empty;

                    returnObj = (string.Compare(minValueString, minString) <= 0)
							? minString
							: minValue;
				}
			}
			catch(System.OverflowException)
			{
				returnObj = minValue;
			}
            
			return returnObj;
		}
		

		// Determines the greatest value that can be spun to, based on the owner's
		// max value, the expected data type and the mask.
		internal object CalculateTrueMaxValue()
		{
			// A null max takes the expected type's MaxValue; a set max is capped at that type's
			// MaxValue. The mask may then lower it, and dates are capped by the format calendar
			// and cut to midnight when the mask shows no time.
			object maxValue = this.maskInfo.Owner.GetMaxValue( this.maskInfo.OwnerContext );
			// Use the expected value type for the editor.
			//
			Type expectedValueType = this.GetExpectedType();

			// if the Max value is null then use the limit of the data type.
			if (maxValue == null) 
			{
				if (expectedValueType == typeof(System.DateTime) )
					maxValue = DateTime.MaxValue;
				else if (expectedValueType == typeof(System.Int16) )
					maxValue = Int16.MaxValue;
				else if (expectedValueType == typeof(System.UInt16) )
					maxValue = UInt16.MaxValue;
				else if (expectedValueType == typeof(System.Int32) )
					maxValue = Int32.MaxValue;
				else if (expectedValueType == typeof(System.UInt32) )
					maxValue = UInt32.MaxValue;
				else if (expectedValueType == typeof(System.Int64) )
					maxValue = Int64.MaxValue;
				else if (expectedValueType == typeof(System.UInt64) )
					maxValue = UInt64.MaxValue;
				else if (expectedValueType == typeof(System.Byte) )
					maxValue = Byte.MaxValue;
				else if (expectedValueType == typeof(System.SByte) )
					maxValue = SByte.MaxValue;
				else if (expectedValueType == typeof(System.Single) )
					maxValue = Single.MaxValue;
				else if (expectedValueType == typeof(System.Decimal) )
					maxValue = Decimal.MaxValue;
				else if (expectedValueType == typeof(System.Double) )
					maxValue = Double.MaxValue;
			}
			else
			{
				// make sure that the maxValue that has been set is not out of bounds for
				// the data type
				//
				if (expectedValueType == typeof(System.DateTime) )
				{
					DateTime tmpMax = (DateTime)maxValue;

					object val;
					if (tmpMax.CompareTo(DateTime.MaxValue) >= 0)
						val = DateTime.MaxValue;
					else
						val = maxValue;
					maxValue = val;
						
				}
				else if ( typeof(System.Int16) == expectedValueType )
				{
					// Comparing as decimal handles an owner max of a wider type than the expected
					// one without overflow.
					if (Convert.ToDecimal( maxValue ) >= Int16.MaxValue )
						maxValue = Int16.MaxValue;
				}
				else if ( typeof(System.UInt16) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= UInt16.MaxValue )
						maxValue = UInt16.MaxValue;
				}
				else if ( typeof(System.Int32) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= Int32.MaxValue )
						maxValue = Int32.MaxValue;
				}
				else if ( typeof(System.UInt32) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= UInt32.MaxValue )
						maxValue = UInt32.MaxValue;
				}
				else if ( typeof(System.Int64) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= Int64.MaxValue )
						maxValue = Int64.MaxValue;
				}
				else if ( typeof(System.UInt64) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= UInt64.MaxValue )
						maxValue = UInt64.MaxValue;
				}
				else if ( typeof(System.Byte) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= Byte.MaxValue )
						maxValue = Byte.MaxValue;
				}
				else if ( typeof(System.SByte) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= SByte.MaxValue )
					maxValue = SByte.MaxValue;
				}
				else if ( typeof(System.Single) == expectedValueType )
				{
					// Written as not-less-than so a NaN max is also replaced by Single.MaxValue.
					if (!(Convert.ToDouble( maxValue ) < Single.MaxValue))
						maxValue = Single.MaxValue;
				}
				else if ( typeof(System.Decimal) == expectedValueType )
				{
					if (Convert.ToDecimal( maxValue ) >= Decimal.MaxValue )
						maxValue = Decimal.MaxValue;
				}
				else if ( typeof(System.Double) == expectedValueType )
				{
					if (!(Convert.ToDouble( maxValue ) <  Double.MaxValue))
						maxValue = Double.MaxValue;
				}
			}

			// Here we convert maxValue to string based on the mask and parse it back to the suitable 
			// data type.  Basically this gives us a greatest possible value that can be represented
			// by the mask taking into account decimal precisions and truncations etc.. So if the data type is a float and mask
			// is prompt string of 00.000 it will yield 99.999 as the max value 
			maxValue = MaxValueForMask(maxValue, this.maskInfo.ResolvedInputMask, expectedValueType);

			if (maxValue is DateTime)
			{
				DateTime culturesMaxDate = ((DateTime)maxValue);
				this.VerifyMaxDate(ref culturesMaxDate);
				maxValue = culturesMaxDate;

				// Without a time portion, a max with a time of day is cut to that day's midnight,
				// which stays inside the limit.
				if ( !this.Sections.HasTimePortion && culturesMaxDate > culturesMaxDate.Date )
					maxValue = culturesMaxDate.Date;
			}

			return maxValue;
		}
		
		/// <summary>
		/// Mirror of CalculateTrueMaxValue for the lower limit, using MinValue bounds and
		/// MinValueForMask.
		/// </summary>
		internal object CalculateTrueMinValue()
		{
			object minValue = this.maskInfo.Owner.GetMinValue( this.maskInfo.OwnerContext );
			Type expectedValueType = this.GetExpectedType();

			if (minValue == null)
			{
				if (expectedValueType == typeof(System.DateTime) )
					minValue = DateTime.MinValue;
				else if (expectedValueType == typeof(System.Int16) )
					minValue = Int16.MinValue;
				else if (expectedValueType == typeof(System.UInt16) )
					minValue = UInt16.MinValue;
				else if (expectedValueType == typeof(System.Int32) )
					minValue = Int32.MinValue;
				else if (expectedValueType == typeof(System.UInt32) )
					minValue = UInt32.MinValue;
				else if (expectedValueType == typeof(System.Int64) )
					minValue = Int64.MinValue;
				else if (expectedValueType == typeof(System.UInt64) )
					minValue = UInt64.MinValue;
				else if (expectedValueType == typeof(System.Byte) )
					minValue = Byte.MinValue;
				else if (expectedValueType == typeof(System.SByte) )
					minValue = SByte.MinValue;
				else if (expectedValueType == typeof(System.Single) )
					minValue = Single.MinValue;
				else if (expectedValueType == typeof(System.Decimal) )
					minValue = Decimal.MinValue;
				else if (expectedValueType == typeof(System.Double) )
					minValue = Double.MinValue;
			}
			else
			{
				if (expectedValueType == typeof(System.DateTime) )
				{
					DateTime tmpMin = (DateTime)minValue;

					object val;
					if (tmpMin.CompareTo(DateTime.MinValue) <= 0)
						val = DateTime.MinValue;
					else
						val = minValue;

					minValue = val;
				}
				else if (expectedValueType == typeof(System.Int16) )
				{
					if (Convert.ToDecimal( minValue ) <= Int16.MinValue )
						minValue = Int16.MinValue;
				}
				else if (expectedValueType == typeof(System.UInt16) )
				{
					if (Convert.ToDecimal( minValue ) <= UInt16.MinValue )
						minValue = UInt16.MinValue;
				}
				else if (expectedValueType == typeof(System.Int32) )
				{
					if (Convert.ToDecimal( minValue ) <= Int32.MinValue )
						minValue = Int32.MinValue;
				}
				else if (expectedValueType == typeof(System.UInt32) )
				{
					if (Convert.ToDecimal( minValue ) <= UInt32.MinValue )
						minValue = UInt32.MinValue;
				}
				else if (expectedValueType == typeof(System.Int64) )
				{
					if (Convert.ToDecimal( minValue ) <= Int64.MinValue )
						minValue = Int64.MinValue;
				}
				else if (expectedValueType == typeof(System.UInt64) )
				{
					if (Convert.ToDecimal( minValue ) <= UInt64.MinValue )
						minValue = UInt64.MinValue;
				}
				else if (expectedValueType == typeof(System.Byte) )
				{
					if (Convert.ToDecimal( minValue ) <= Byte.MinValue )
						minValue = Byte.MinValue;
				}
				else if (expectedValueType == typeof(System.SByte) )
				{
					if (Convert.ToDecimal( minValue ) <= SByte.MinValue )
						minValue = SByte.MinValue;
				}
				else if (expectedValueType == typeof(System.Single) )
				{
					if (!(Convert.ToDouble( minValue ) > Single.MinValue))
						minValue = Single.MinValue;
				}
				else if (expectedValueType == typeof(System.Decimal) )
				{
					if (Convert.ToDecimal( minValue ) <= Decimal.MinValue )
						minValue = Decimal.MinValue;
				}
				else if (expectedValueType == typeof(System.Double) )
				{
					if (!(Convert.ToDouble( minValue ) > Double.MinValue))
						minValue = Double.MinValue;
				}
			}
			
			minValue = MinValueForMask(minValue, this.maskInfo.ResolvedInputMask, expectedValueType);

			if (minValue is DateTime)
			{
				DateTime culturesMinDate = ((DateTime)minValue);
				this.VerifyMinDate(ref culturesMinDate);
				minValue = culturesMinDate;

				// Without a time portion, a min with a time of day moves to the next midnight,
				// since that day's midnight would fall below it. Example: 5 March 10:00 becomes 6
				// March 00:00.
				if (!this.Sections.HasTimePortion && culturesMinDate > culturesMinDate.Date )
					minValue = culturesMinDate.Date.AddDays(1);
			}

			return minValue;
		}

		/// <summary>
		/// Raises min to the format calendar's first supported date.
		/// </summary>
		internal void VerifyMinDate(ref DateTime min)
		{
			System.Globalization.Calendar calendar = EditorWithMask.GetDateTimeFormatInfo(this.MaskInfo.FormatProvider).Calendar;
			if (calendar == null)
				return;

			if (min < calendar.MinSupportedDateTime)
				min = calendar.MinSupportedDateTime;
		}

		/// <summary>
		/// Lowers max to the format calendar's last supported date.
		/// </summary>
		internal void VerifyMaxDate(ref DateTime max)
		{
			System.Globalization.Calendar calendar = EditorWithMask.GetDateTimeFormatInfo(this.MaskInfo.FormatProvider).Calendar;
			if (calendar == null)
				return;

			if (max > calendar.MaxSupportedDateTime)
				max = calendar.MaxSupportedDateTime;
		}
		/// <summary>
		/// Applies one spin step with the editor's resolved increment. setLimit jumps straight to
		/// max or min. An invalid or null value starts from min going up or max going down. Dates
		/// step by the DateTimeIncrement and wrap between the limits; numbers step in double or
		/// decimal through SpinValueInRangeHelper. A wrong increment type or negative increment
		/// throws NotSupportedException. The result is converted to the expected type and assigned
		/// to Value.
		/// </summary>
		internal bool SpinValue(bool up, bool setLimit, object minValue, object maxValue )
		{
			if (setLimit)
			{
				this.Value = (up) ? maxValue : minValue;
				return true;
			}

			Object curVal = null;

			string val;
			if (this.MaskEditor.IsValidValue( out val ))
				curVal = this.Value;

			Object increment = this.MaskEditor.SpinIncrementResolved;
			System.IFormatProvider userDefinedCulture = this.maskInfo.FormatProvider;
			string format = this.maskInfo.Format;

			Type expectedInputType = this.GetExpectedType();

			Type iType = increment.GetType();
			iType = Utilities.GetUnderlyingType( iType );

			if ( !this.IsSpinIncrementTypeValid( expectedInputType, iType ) )
				throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_189") );


			if ( null == curVal || curVal is System.DBNull )
				curVal = up ? minValue : maxValue;
			else
			{
				#region Adjust Value By Type

				if ( increment is Infragistics.Shared.DateTimeIncrement )
				{
					Infragistics.Shared.DateTimeIncrement inc = (Infragistics.Shared.DateTimeIncrement)increment;
					DateTime dt;

					if (curVal is DateTime)
						dt = (DateTime)curVal;
					else
						dt = EditorWithMask.GetDateTimeValue(this.Sections);

					if ( up )
					{
						DateTime max = (DateTime)this.CalculateTrueMaxValue();

						if (dt.Equals(max))
						{
							curVal = minValue; 
						}
						else
						{
							DateTime newDateTime = inc.AdjustDateTime( up, dt );

							// Overshooting the max clamps to it; only a value exactly at the max
							// wraps.
							curVal = newDateTime.CompareTo( max ) < 0 ? newDateTime : max;
						}
					}
					else
					{
						DateTime min = (DateTime)this.CalculateTrueMinValue();

						if (curVal.Equals(min))
						{
							curVal = maxValue;
						}
						else
						{
							DateTime newDateTime = inc.AdjustDateTime( up, dt );

							curVal = newDateTime.CompareTo( min ) > 0 ? newDateTime : min;
						}
					}
				}
				else if ( expectedInputType == typeof(double) || iType == typeof(double) ||
					expectedInputType == typeof(float) || iType == typeof(float) )
				{
					// Floating types use double arithmetic; everything else uses decimal, so steps
					// such as 0.1 add exactly.
					double doubleCurVal = (double)ValueConstraint.ValueToDataValue(curVal, typeof(double), userDefinedCulture, format);
					double doubleIncVal = (double)ValueConstraint.ValueToDataValue(increment, typeof(double), userDefinedCulture, format);

					if ( doubleIncVal < 0 )
						throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_190") );

					curVal = this.SpinValueInRangeHelper<double>( up, doubleCurVal,
						up ? doubleCurVal + doubleIncVal : doubleCurVal - doubleIncVal, minValue, maxValue, userDefinedCulture, format );
				}
				else
				{
					decimal decimalCurVal = (decimal)ValueConstraint.ValueToDataValue(curVal, typeof(decimal), userDefinedCulture, format);
					decimal decimalIncVal = (decimal)ValueConstraint.ValueToDataValue(increment, typeof(decimal), userDefinedCulture, format);

					if ( decimalIncVal < decimal.Zero )
						throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_190") );

					curVal = this.SpinValueInRangeHelper<decimal>( up, decimalCurVal,
						up ? decimalCurVal + decimalIncVal : decimalCurVal - decimalIncVal, minValue, maxValue, userDefinedCulture, format );
				}

				#endregion // Adjust Value By Type
			}

			this.Value = ValueConstraint.ValueToDataValue(curVal, expectedInputType, userDefinedCulture, format);

			return true;
		}

		/// <summary>
		/// Picks the spin result: at a limit it wraps to the other limit; a step landing outside
		/// the range clamps to the limit it passed; otherwise the stepped value. Example up with
		/// min 0, max 10, step 2: 5 gives 7, 9 gives maxValue since 11 is not below 10, and 10
		/// wraps to minValue. Limits come back as the passed objects, stepped values as T.
		/// </summary>
		private object SpinValueInRangeHelper<T>( bool up, T currentValue, T incrementedValue, 
			object minValue, object maxValue, IFormatProvider formatProvider, string format )
		{
			T dblMax = (T)ValueConstraint.ValueToDataValue(maxValue, typeof(T), formatProvider, format);
			T dblMin = (T)ValueConstraint.ValueToDataValue(minValue, typeof(T), formatProvider, format);
        
			return up 
				? ( System.Collections.Generic.Comparer<T>.Default.Compare(currentValue, dblMax) == 0 
					? minValue 
					: ( System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, dblMin) < 0
						? minValue
						: ( System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, currentValue) >= 0 
							&& System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, dblMax) < 0
							? incrementedValue
							: maxValue ) ) )
				: ( System.Collections.Generic.Comparer<T>.Default.Compare(currentValue, dblMin) == 0 
					? maxValue 
					: ( System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, dblMax) > 0 
						? maxValue
						: ( System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, currentValue) <= 0 
							&& System.Collections.Generic.Comparer<T>.Default.Compare(incrementedValue, dblMin) > 0
							? incrementedValue
							: minValue ) ) );
		}

		/// <summary>
		/// Type the value should have: the editor's expected type, else DateTime for a mask with
		/// date or time parts, else the owner's data type, passed through
		/// Utilities.GetUnderlyingType.
		/// </summary>
		private Type GetExpectedType()
		{
			Type ret = this.MaskEditor.ExpectedType;

			if ( null == ret )
			{
                InputMaskParser parser = new InputMaskParser(this.MaskInfo.FormatProvider);
                parser.Analyze(this.MaskInfo.ResolvedInputMask);

                // if it is or it could be DateTime ...
                if (parser.IsDateOrTimeInMask)
                    ret = typeof(DateTime);
                else
                    ret = maskInfo.Owner.GetDataType(MaskInfo.OwnerContext);
            }

			ret = Utilities.GetUnderlyingType( ret );

			return ret;
		}

		/// <summary>
		/// Starting date for spinning empty input: now when it lies within the true limits,
		/// otherwise min for up and max for down.
		/// </summary>
		private DateTime SpinFromNull(bool up)
		{
			DateTime min = (DateTime)this.CalculateTrueMinValue();
			DateTime max = (DateTime)this.CalculateTrueMaxValue();

			if ( max < DateTime.Now || min > DateTime.Now ) 
			{
				if (up)
					return min;
				else
					return max;
			}

			return DateTime.Now;
		}
		#endregion //SpinIncrement
		/// <summary>
		/// Indicates if the MaskEditor supports selectable text
		/// </summary>
		internal bool SupportsSelectableText
		{
			get
			{
				EditorWithMask maskEditor = this.MaskEditor;
				return maskEditor.SupportsSelectableText;
			}
		}
	}
}
