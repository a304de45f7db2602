/*
 * Adapts a FormattedTextEditInfo to the spell checker's ISpellCheckTarget contract. It builds a
 * flat plain-text string from the document nodes, plus two index maps between editor caret
 * positions and offsets in that text. VerifyCache rebuilds the text and both maps whenever the
 * edit info's caret cache reports a new version, and MapToRaw and MapToCaret call it before every
 * lookup. Geometry queries map a text index to a caret position, find the section element holding
 * it and measure a one-position range there. Edits, selection, undo and update batching are
 * forwarded to the edit info after translating indices.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Infragistics.Win.UltraWinSpellChecker;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using System.Diagnostics;
using Infragistics.Win.Layout;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win.Design;

#endregion //Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region SpellCheckerTarget Class

	internal class SpellCheckerTarget : ISpellCheckTarget
	{
		#region Mem Vars

		private FormattedTextEditInfo editInfo;

		#endregion //Mem Vars

		#region Keeping things in sync

		/// <summary>
		/// Starts at -1, so the first VerifyCache call rebuilds unless the cache version is itself
		/// -1.
		/// </summary>
		private int verifiedVersion = -1;

		#endregion //Keeping things in sync

		/// <summary>
		/// m_mapToRaw is indexed by caret position and gives an index into m_text. m_mapToCaret is
		/// indexed by text index and gives a caret position.
		/// </summary>
		private int[]	m_mapToRaw;
		private int[]	m_mapToCaret;
		private string	m_text;

		#region Constructor

		internal SpellCheckerTarget( FormattedTextEditInfo editInfo )
		{
			Utilities.VerifyNonNull( editInfo );
			this.editInfo = editInfo;
		}

		#endregion //Constructor

		#region FillGaps

		/// <summary>
		/// Replaces each gap marker with the last non-gap value before it, or with initialFillValue
		/// when none precedes it. For example, [-1, 3, -1, -1, 5] with initial value 0 becomes [0,
		/// 3, 3, 3, 5].
		/// </summary>
		private static void FillGaps( int[] arr, int gapIndicatorValue, int initialFillValue )
		{
			int lastValue = initialFillValue;
			for ( int i = 0; i < arr.Length; i++ )
			{
				int val = arr[i];
				if ( val == gapIndicatorValue )
					arr[i] = lastValue;
				else
					lastValue = val;
			}
		}

		#endregion // FillGaps

		#region VerifyCache

		private void VerifyCache( )
		{
			FormattedTextEditInfo ei = this.editInfo;
			int version = ei.CaretInfoCache.VerifyCache( );
			if ( this.verifiedVersion == version )
				return;

			this.verifiedVersion = version;

			// Create an array of length one more than the max caret position.
			// For each element in this array store a corresponding value in 
			// m_text. The index into this array is the caret position of the 
			// element corresponding to the text at that index in m_text.
			//
			int[] mapToRawTmp = new int[1 + ei.MaxCaretPosition];
			// A value of -1 marks caret positions that no text character occupies, such as
			// formatting nodes.
			FormattedTextUtils.Initialize( mapToRawTmp, -1 );

			int currTextIndex = 0;
			StringBuilder sb = new StringBuilder( );

			// Text nodes contribute their text and line breaks contribute the parser's newline
			// string. A non-formatting node with prefix caret positions contributes one space, so
			// it still occupies a text index. Formatting nodes contribute nothing.
			foreach ( NodeBase node in ei.RootNode.TrivialDescendantNodes )
			{
				string nodeText = null;
				if (node is NodeText)
				{
					NodeText nodeText_ = node as NodeText;
					nodeText = nodeText_.Text;
				}
				else if (node is NodeBreakLine)
					nodeText = Parser.NEW_LINE;
				else if (!node.IsFormattingNode && node.PrefixCaretPositionCount > 0)
					nodeText = " ";

				if ( null != nodeText )
				{
					sb.Append( nodeText );

					int nodeTextCaretPos = ei.GetNodeCaretStartPosition( node );

					// The node's characters are assumed to sit on consecutive caret positions from
					// its start. For example, "ab" at caret 3 with currTextIndex 5 sets map[3]=5
					// and map[4]=6.
					for( int i = 0; i < nodeText.Length; i++ )
						mapToRawTmp[nodeTextCaretPos + i] = currTextIndex++;
				}
			}

			// Now fill in the end with an extra character.
			//
			for ( int i = mapToRawTmp.Length - 1; i >= 0; i-- )
			{
				// Finds the last mapped caret position and maps the next one to one past its text
				// index, so the position after the final character maps to the text length. For
				// example, map[7]=9 gives map[8]=10. Nothing is added when the last mapped
				// position is the final element.
				if ( mapToRawTmp[i] >= 0 )
				{
					if ( i + 1 >= mapToRawTmp.Length )
						break;

					Debug.Assert( i + 1 < mapToRawTmp.Length );

					mapToRawTmp[i + 1] = 1 + mapToRawTmp[i];
					break;
				}
			}

			// Unmapped caret positions take the text index before them, and leading gaps become 0.
			FillGaps( mapToRawTmp, -1, 0 );

			// Now create an array which is the reverse of the mapToRawTmp array.
			//
			int maxTextIndex = FormattedTextUtils.GetMinMax( mapToRawTmp, false, 1 );
			int[] mapToCaretTmp = new int[1 + maxTextIndex];
			FormattedTextUtils.Initialize( mapToCaretTmp, -1 );

			// Only the first caret position for each text index is kept. If carets 4 and 5 both
			// map to text index 6, then mapToCaret[6] becomes 4.
			for ( int i = 0; i < mapToRawTmp.Length; i++ )
			{
				int val = mapToRawTmp[i];
				if ( mapToCaretTmp[val] < 0 )
					mapToCaretTmp[val] = i;
			}

			// Text indices that no caret position reached inherit the caret position before them.
			FillGaps( mapToCaretTmp, -1, 0 );

			// The fields are only assigned after both maps are complete.
			this.m_text = sb.ToString( );
			this.m_mapToCaret = mapToCaretTmp;
			this.m_mapToRaw = mapToRawTmp;
		}

		#endregion //VerifyCache

		#region GetFirstVisibleCaretPosition

		/// <summary>
		/// Only elements the filter keeps, vertically within the viewport, are considered,
		/// optionally limited to text sections. Each element's absolute position is its caret range
		/// start plus its node's start. The smallest non-negative position wins, and 0 is returned
		/// when none qualifies.
		/// </summary>
		internal int GetFirstVisibleCaretPosition( bool onlyTextCaretPositions )
		{
			IEnumerable<UIElement> filteredElemsWithCaretRanges = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>( 
				this.editInfo.ElemsWithCaretRanges,
				new FormattedTextEditInfo.FilterVerticallyConainedElements( this.editInfo.ViewPort, true )
				);

			bool cacheCreatedHere;
			PositionElementsCache cache = this.editInfo.CreatePositionElementsCache( out cacheCreatedHere );

			try
			{
				int pos = -1;
				foreach ( SectionUIElement elem in filteredElemsWithCaretRanges )
				{
					if ( onlyTextCaretPositions && !( elem is TextSectionUIElement ) )
						continue;

					FormattedTextEditInfo.Range elemRange = elem.CaretRange;
					int range_Caret_Pos = elemRange.Start + this.editInfo.GetNodeCaretStartPosition( elem.Node );
					
					if ( range_Caret_Pos < 0 )
						continue;

					if ( pos < 0 || range_Caret_Pos < pos )
						pos = range_Caret_Pos;
				}

				return Math.Max( 0, pos );
			}
			finally
			{
				// The position cache is disposed only when this call created it; a cache the edit
				// info already holds is left alone.
				if ( cacheCreatedHere )
					cache.Dispose( );
			}
		}

		#endregion //GetFirstVisibleCaretPosition

		#region MapToRaw

		private int MapToRaw( int caretPos )
		{
			this.VerifyCache( );

			// Out-of-range positions are clamped rather than rejected. With an 11-entry map, caret
			// 20 reads index 10 and caret -3 reads index 0.
			caretPos = Math.Max( 0, Math.Min( caretPos, this.m_mapToRaw.Length - 1 ) );
			return this.m_mapToRaw[caretPos];
		}

		#endregion //MapToRaw

		#region MapToCaret

		private int MapToCaret( int rawTextIndex )
		{
			this.VerifyCache( );

			rawTextIndex = Math.Max( 0, Math.Min( rawTextIndex, this.m_mapToCaret.Length - 1 ) );
			return this.m_mapToCaret[rawTextIndex];
		}

		#endregion //MapToCaret

		#region ISpellCheckTarget Members

		#region Text

		public string Text
		{
			get
			{
				this.VerifyCache( );
				return this.m_text;
			}
		}

		#endregion //Text

		#region GetCharRect

		/// <summary>
		/// Returns Rectangle.Empty and a baseline of 0 when no element holds the position or the
		/// position falls before the element's node. Otherwise it measures a one-position range
		/// relative to the node and moves it by the element's location.
		/// </summary>
		private Rectangle GetCharRect( int characterPosition, out int textBaseLine )
		{
			textBaseLine = 0;
			Rectangle charRect = Rectangle.Empty;

			int caretPos = this.MapToCaret( characterPosition );

			// Get the element that contains the specified caret position.
			//
			SectionUIElement elem = this.editInfo.GetElementContainingCaretPosition( caretPos, false );

			if ( null != elem && null != elem.Node )
			{
				caretPos   -= this.editInfo.GetNodeCaretStartPosition( elem.Node );

				if ( caretPos < 0 )
					return charRect;

				FormattedTextEditInfo.Range range = new FormattedTextEditInfo.Range( caretPos, 1 );

				bool cacheCreatedHere;
				PositionElementsCache cache = this.editInfo.CreatePositionElementsCache( out cacheCreatedHere );
				Font font = null;

				PositionElementsInfo p = new PositionElementsInfo( cache, null );

				try
				{
					charRect = elem.GetSelectionRect( cache, range );

					Rectangle elemRect = elem.Rect;
					charRect.Offset( elemRect.Location );

					font = cache.GetFont( elem.Node, true );

					int descent, height, ascent;

					PositionElementsCache.FontDimensions descentAndHeight;

					// Stored font metrics are used only when the cache is the edit info's caching
					// one. Otherwise the font is measured on every call and the result is not
					// kept.
					if ( !cache.IsCreatedForEditInfoCaching
						 || !cache.CachedFontDimensions.TryGetValue( font, out descentAndHeight ) )
					{
						NodeText.TextLayoutInfo.GetDescentAndHeight(
							ref p, font, out descent, out height, out ascent );

						if ( cache.IsCreatedForEditInfoCaching )
						{
							descentAndHeight = new PositionElementsCache.FontDimensions( height, descent, ascent, false );
							cache.CachedFontDimensions[font] = descentAndHeight;
						}
					}
					else
					{
						height = descentAndHeight.Height;
						descent = descentAndHeight.Descent;
						ascent = descentAndHeight.Ascent;
					}

					// The base line is the character height minus the descent. Since the
					// char rect is already the character's height, the descent is simply
					// subtracted from the rect height.
					//
					textBaseLine = charRect.Height - descent;
				}
				finally
				{
					if ( cacheCreatedHere )
						cache.Dispose( );
					// p is disposed on every path out of the try, whoever owns the cache.
					p.Dispose( );
				}
			}

			return charRect;
		}

		#endregion //GetCharRect

		#region GetBaselineOffsetAtCharIndex

		public int GetBaselineOffsetAtCharIndex( int characterPosition )
		{
			int textBaseLine;
			this.GetCharRect( characterPosition, out textBaseLine );
			// When GetCharRect finds no element, the baseline stays 0, so this returns 1.
			return textBaseLine + 1;
		}

		#endregion //GetBaselineOffsetAtCharIndex

		#region GetCharWidth

		public int GetCharWidth( int characterPosition )
		{
			int temp;
			Rectangle charRect = this.GetCharRect( characterPosition, out temp );
			return charRect.Width;
		}

		#endregion //GetCharWidth

		#region GetPointFromCharIndex

		public Point GetPointFromCharIndex( int characterPosition )
		{
			int temp;
			Rectangle charRect = this.GetCharRect( characterPosition, out temp );
			return charRect.Location;
		}

		#endregion //GetPointFromCharIndex

		#region GetCharIndexFromPoint

		/// <summary>
		/// The mouse location is converted to a caret position and then clamped into the text-index
		/// map.
		/// </summary>
		public int GetCharIndexFromPoint( Point location )
		{
			int caretPos = this.editInfo.GetCaretPositionFromMouseLocation( location );
			return this.MapToRaw( caretPos );
		}

		#endregion //GetCharIndexFromPoint

		#region GetFirstVisibleCharIndex

		public int GetFirstVisibleCharIndex( )
		{
			int firstVisibleCaretPos = this.GetFirstVisibleCaretPosition( true );
			return this.MapToRaw( firstVisibleCaretPos );
		}

		#endregion //GetFirstVisibleCharIndex

		#region ControlPaint Event

		public event EventHandler ControlPaint;

		#endregion //ControlPaint Event

		#region Scrolled Event

		public event ScrolledEventHandler Scrolled;

		/// <summary>
		/// Scrolled is raised with a null sender, whereas TextChanged passes this instance.
		/// </summary>
		internal void RaiseScrolled( bool horizontal, bool scrollEnded )
		{
			ScrolledEventArgs args = new ScrolledEventArgs( 
				horizontal ? Orientation.Horizontal : Orientation.Vertical, scrollEnded );

			if ( null != this.Scrolled )
				this.Scrolled( null, args );
		}

		#endregion //Scrolled Event

		#region TextChanged Event

		public event EventHandler TextChanged;

		internal void RaiseTextChanged( )
		{
			if ( null != this.TextChanged )
				this.TextChanged( this, EventArgs.Empty );
		}

		#endregion //TextChanged Event
				
		#region BeginUpdate

		/// <summary>
		/// Must be paired with EndUpdate. IsUpdating reports the same atomic-operation state.
		/// </summary>
		public void BeginUpdate( )
		{
			this.editInfo.BeginAtomicOperation( true );
		}

		#endregion //BeginUpdate

		#region EndUpdate

		public void EndUpdate( )
		{
			this.editInfo.EndAtomicOperation( true );
		}

		#endregion //EndUpdate

		#region EnsureCharacterInView

		public void EnsureCharacterInView( int characterPosition )
		{
			this.editInfo.ScrollCaretPositionIntoView( this.MapToCaret( characterPosition ) );
		}

		#endregion //EnsureCharacterInView

		#region Replace

		/// <summary>
		/// Each end is mapped separately, so the caret range also covers formatting positions
		/// between them. A length of 0 becomes an insertion at startIndex's caret position.
		/// </summary>
		public void Replace( int startIndex, int length, string newText )
		{
			int caretStart = this.MapToCaret( startIndex );
			int caretEnd = this.MapToCaret( startIndex + length );
			this.editInfo.ReplaceWith( 
				new FormattedTextEditInfo.Range( caretStart, caretEnd - caretStart ), newText );
		}

		#endregion //Replace

		#region Undo

		public void Undo( )
		{
			this.editInfo.PerformAction( FormattedLinkEditorAction.Undo );
		}

		#endregion //Undo

		#region CanUndo

		public bool CanUndo
		{
			get
			{
				return this.editInfo.CanPerformAction( FormattedLinkEditorAction.Undo );
			}
		}

		#endregion //CanUndo

		#region Control

		public Control Control
		{
			get
			{
				return this.editInfo.FormattedTextElem.Control;
			}
		}

		#endregion //Control

		#region IsUpdating

		public bool IsUpdating
		{
			get
			{
				return this.editInfo.AtomicOperationInProgress;
			}
		}

		#endregion //IsUpdating

		#region Offset

		public Point Offset
		{
			get
			{
				Rectangle rect = this.editInfo.FormattedTextElem.Rect;
				return rect.Location;
			}
		}

		#endregion //Offset

		#region SelectedText

		public string SelectedText
		{
			get
			{
				return this.editInfo.GetSelectedValueAsString( true );
			}
			set
			{
				this.editInfo.ReplaceSelectionWith( value );
			}
		}

		#endregion //SelectedText

		#region SelectionLength

		public int SelectionLength
		{
			get
			{
				// Formatting caret positions inside the selection add nothing to the text length.
				// A selection over five caret positions, two of them formatting-only, reports 3.
				int oldStart = MapToRaw( this.editInfo.SelectionStart );
				int oldEnd = MapToRaw( this.editInfo.SelectionStart + this.editInfo.SelectionLength );
				return oldEnd - oldStart;
			}
			set
			{
				// The caret start is left unchanged. Only the end is moved, to the caret position
				// of the start's text index plus value.
				int start = MapToRaw( this.editInfo.SelectionStart );
				int end = start + value;

				this.editInfo.SelectionLength = MapToCaret( end ) - this.editInfo.SelectionStart;
			}
		}

		#endregion //SelectionLength

		#region SelectionStart

		public int SelectionStart
		{
			get
			{
				return MapToRaw( this.editInfo.SelectionStart );
			}
			set
			{
				// The text index is clamped by MapToCaret, so an out-of-range value selects at the
				// first or last mapped caret position.
				this.editInfo.SelectionStart = MapToCaret( value );
			}
		}

		#endregion //SelectionStart

		#region Size

		public Size Size
		{
			get
			{
				Rectangle rect = this.editInfo.FormattedTextElem.Rect;
				return rect.Size;
			}
		}

		#endregion //Size	

		#region DrawsErrors

		/// <summary>
		/// Always reports true, unconditionally.
		/// </summary>
		public bool DrawsErrors
		{
			get
			{
				return true;
			}
		}

		#endregion //DrawsErrors

		#endregion //ISpellCheckTarget Members
	}

	#endregion //SpellCheckerTarget Class
}
