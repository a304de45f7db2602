/*
 * Presents the drop-down's items as one indexed sequence, with most-recently-used items first
 * followed by the value list's items. A filtered variant keeps only the items whose display text
 * starts with or contains typed text. The filtered collection rebuilds its list in
 * VerifyCollection only when the filter differs from the one last applied. At the same time it
 * refills the control's cache of AutoSuggestFilterModeInfo records, reusing earlier records where
 * it can. Each record keeps the item's display text, an XML-escaped form built from a lazily
 * created character-to-entity map, and the match position translated into that escaped text. A
 * drop-down subclass also refuses window activation on mouse clicks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;

namespace Infragistics.Win
{
    /// <summary>
    /// Reads MRUItems and ValueListItems from the control on every access, so counts and indexes
    /// follow the control's lists; the list inherited from CollectionBase holds nothing here.
    /// </summary>
    internal class ValueListDropDownItemsCollection : CollectionBase
    {
        #region Private Members

        // Control level collection derived from CollectionBase.
        //
        protected ValueListDropDown control = null;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ValueListDropDownItemsCollection( ValueListDropDown control )
            : base()
        {
            this.control = control;
        }

        #endregion Constructor

        #region Base class overrides

        #region Clear

        /// <summary>
        /// Does nothing; it hides CollectionBase.Clear and leaves the control's lists untouched.
        /// </summary>
        public void Clear()
        {
        }

        #endregion Clear

        #region IndexOf

        /// <summary>
        /// Returns the index of the specified item, or -1 if it does not exist
        /// </summary>
        /// <param name="valueListItem"></param>
        /// <returns></returns>
        public int IndexOf( ValueListItem valueListItem )
        {
            // First check in the MRUItems
            int index = this.MRUItems.IndexOf( valueListItem );

            // An item found in both lists reports its MRU position.
            if ( index >= 0 )
                return index;

            // Next check in the ValueList
            index = this.ValueListItems.IndexOf( valueListItem );

            // Offsets the value list position past the MRU block: with 2 MRU items, an item at
            // value list index 3 reports 5. A miss in both lists stays -1.
            if ( index >= 0 )
                index += this.MRUItems.Count;

            return index;
        }

        #endregion IndexOf

        #region Count

        public virtual int Count
        {
            get
            {
                // Sum of both lists; the filtered subclass overrides this to count only its
                // matches.
                return this.MRUItems.Count + this.ValueListItems.Count;
            }
        }

        #endregion Count

        #region ValueListItems

        private ValueListItemsCollection ValueListItems
        {
            get
            {
                return this.control.ValueListItems;
            }
        }

        #endregion ValueListItems

        #region MRUItems

        private List<ValueListItem> MRUItems
        {
            get
            {
                return this.control.MRUItems;
            }
        }

        #endregion MRUItems

        #region Item accessor

        /// <summary>
        /// Returns the specificed ValueListItem
        /// </summary>
        public virtual ValueListItem this[int index]
        {
            get
            {
                List<ValueListItem> mruItems = this.MRUItems;
                // Indexes below the MRU count map to the MRU list; with 2 MRU items, index 5 reads
                // ValueListItems[3].
                int mruItemsCount = mruItems.Count;

                // If the item is in the MRU's then return it from there.
                if ( index < mruItemsCount )
                    return mruItems[ index ];

                // Return the item out of the ValueListItems
                return this.ValueListItems[ index - mruItemsCount ];
            }
        }

        #endregion Item accessor

        #endregion Base class overrides
    }

    /// <summary>
    /// Drop-down that does not get activated when it is clicked.
    /// </summary>
    [System.ComponentModel.ToolboxItem( false )]
    internal class ValueListDropDownUnsafe : ValueListDropDown
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ValueListDropDownUnsafe( ValueList valueList )
            : base( valueList )
        {
		}

		#endregion Constructor	

		#region WndProc

		/// <summary>
		/// WndProc
		/// </summary>
		/// <param name="message"></param>
		protected override void WndProc( ref Message message )
		{
			// Answering the activate message without calling the base keeps a click from
			// activating the drop-down window, so the window that was active stays active.
			if ( message.Msg == 0x0021 ) // WM_MOUSEACTIVATE
			{
				message.Result = (IntPtr)3; // MA_NOACTIVATE 
				return;
			}

			// All other messages go through the normal handling.
			base.WndProc( ref message );
		}

		#endregion // WndProc
	}

    #region FilteredValueListDropDownItemsCollection

    internal class FilteredValueListDropDownItemsCollection
    : ValueListDropDownItemsCollection
    {
        #region Constructor

        public FilteredValueListDropDownItemsCollection( ValueListDropDown control )
            : base( control )
        {
        }

        #endregion // Constructor

        #region Private Members

        /// <summary>
        /// The filter as applied, already stripped of diacritics when that option is on; empty
        /// means unfiltered.
        /// </summary>
        private string itemFilter = string.Empty;
        /// <summary>
        /// The matching items, created lazily by the Items property and refilled by
        /// VerifyCollection.
        /// </summary>
        private List<ValueListItem> items = null;
        /// <summary>
        /// The filter used by the last rebuild; VerifyCollection compares against it to skip
        /// rebuilding for the same filter.
        /// </summary>
        private string lastItemFilter = string.Empty;
        private AutoSuggestFilterMode filterMode;

        #endregion // Private Members

        #region Reset

        /// <summary>
        /// Resets the collection by applying the new filter criteria.
        /// </summary>
        public int Reset( string itemFilter, AutoSuggestFilterMode filterMode )
        {
            // The filter is stored in the same form the item texts are compared in, so either both
            // sides are stripped or neither is.
            this.itemFilter = this.IgnoreDiacriticsResolved ?
                Utilities.StripDiacritics( itemFilter ) :
                itemFilter;
            this.filterMode = filterMode;

            // Rebuilds only if the stored filter differs from the last one applied.
            this.VerifyCollection( );

            // Marks the scroll manager dirty so the scroll range follows the new item count.
            if ( null != control )
                control.ScrollManager.IsDirty = true;

            // Returns the number of matches, 0 when nothing matched.
            return this.Items.Count;
        }

        /// <summary>
        /// Resets the collection so all the items get displayed.
        /// </summary>
        public void Reset( )
        {
            // Nothing happens when no filter is set; otherwise clearing lastItemFilter makes
            // VerifyCollection rebuild with the current filter and mode.
            if ( !string.IsNullOrEmpty( this.itemFilter ) )
            {
                this.lastItemFilter = string.Empty;
                this.Reset( this.itemFilter, this.filterMode );
            }
        }

        /// <summary>
        /// Shared by all instances and filled on the first read of XmlEntities.
        /// </summary>
        private static Dictionary<string, string> xmlEntities = null;

        internal void VerifyCollection()
        {
            // string.Equals compares ordinally and accepts null, so a change in case alone, such
            // as ab to AB, also triggers a rebuild.
            if (   !string.Equals( this.itemFilter, this.lastItemFilter ) )
            {
                this.lastItemFilter = this.itemFilter;

                // The list is cleared on each rebuild; when the new filter is empty it stays
                // empty, and Count is then 0.
                List<ValueListItem> items = Items;
                ValueListItemsCollection valueListItems = control.ValueListItems;

                // Clear the list
                //
                items.Clear( );

                if ( !string.IsNullOrEmpty( this.itemFilter ) )
                {
                    // Keep a copy of the cached search info so it can be recycled, then
                    // clear the cache and rebuild it for the matching items.
                    //

                    Dictionary<ValueListItem, AutoSuggestFilterModeInfo> cachedTextSelections =
                        this.control.CachedTextSelections;
                    // The copy keeps the records of the last rebuild available to Recycle after
                    // the cache is cleared, so the cache ends up holding entries only for current
                    // matches.
                    Dictionary<ValueListItem, AutoSuggestFilterModeInfo> spareSearchInfoStore = 
                        new Dictionary<ValueListItem, AutoSuggestFilterModeInfo>( cachedTextSelections );
                    cachedTextSelections.Clear( );

                    for ( int i = 0, count = valueListItems.Count; i < count; i++ )
                    {
                        ValueListItem item = valueListItems[ i ];
                        // Uses the same stripping as the filter, so comparisons and match indexes
                        // are taken on the stripped text.
                        string text = this.IgnoreDiacriticsResolved ? Utilities.StripDiacritics( item.DisplayString ) : item.DisplayString;

                        // Make sure the length of the string would not
                        // be less then the filter string
                        if (text.Length >= itemFilter.Length)
                        {
                            bool itemMatches = false;
                            int itemMatchIndex = -1;
                            // Default and StartsWith match at position 0 using an invariant,
                            // case-insensitive comparison; Contains takes the first position
                            // found, for example filter ab in cAbd gives 1. Any other mode matches
                            // nothing.
                            switch( this.filterMode )
                            {
                                case AutoSuggestFilterMode.Default:
                                case AutoSuggestFilterMode.StartsWith:
                                    //check to see if the string starts with the filter
                                    itemMatches = text.Length >= itemFilter.Length &&
                                        text.StartsWith(itemFilter, StringComparison.InvariantCultureIgnoreCase);
                                    itemMatchIndex = 0;
                                    break;
                                case AutoSuggestFilterMode.Contains:
                                    //check to see if the string contains the filter
                                    int index = text.IndexOf(itemFilter, StringComparison.InvariantCultureIgnoreCase);
                                    if (index >= 0)
                                    {
                                        itemMatches = true;
                                        itemMatchIndex = index;
                                    }
                                    break;
                            }

                            // if the item matches then add it to the collection
                            if (itemMatches)
                            {
                                // Add it to the list.
                                items.Add( item );

                                if ( itemMatchIndex >= 0
                                    // If the same item shows up multiple times, just
                                    // add the first one to the cache.
                                    //
                                        && !cachedTextSelections.ContainsKey( item ) )
                                {
                                    // Reuses the item's record from the previous rebuild when one
                                    // exists, re-initialised with the current display string, then
                                    // records where the filter matched.
                                    AutoSuggestFilterModeInfo searchInfo = AutoSuggestFilterModeInfo.Recycle( item, spareSearchInfoStore );
                                    searchInfo.SetSelection( this.itemFilter, itemMatchIndex );
                                    cachedTextSelections.Add( item, searchInfo );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Built once from Parser.Entities, read as pairs with the entity name at each even index
        /// and its character at the next odd index. A pair with name amp and character &amp; maps
        /// &amp; to &amp;amp;. A space character is never mapped, and a character that appears in
        /// several pairs keeps its first entity.
        /// </summary>
        internal static Dictionary<string, string> XmlEntities
        {
            get
            {
                if ( null == xmlEntities )
                {
                    string[] entitiesArray = Infragistics.Win.FormattedLinkLabel.Parser.Entities;
                    xmlEntities = new Dictionary<string, string>( entitiesArray.Length / 2 );
                    for ( int i = 1; i < entitiesArray.Length; i += 2 )
                    {
                        string ch = entitiesArray[ i ];
                        if ( !string.Equals( ch, " " ) )
                        {
                            string xml = string.Format( "&{0};", entitiesArray[ i - 1 ] );
                            // Skip duplicate keys.
                            // 
                            if ( !xmlEntities.ContainsKey( ch ) )
                                xmlEntities.Add( ch, xml );
                        }
                    }
                }

                return xmlEntities;
            }
        }

        #endregion

        #region Items

        internal List<ValueListItem> Items
        {
            get
            {
                // Created on first access, so Count and the indexer work before any filter has
                // been applied.
                if ( this.items == null )
                    this.items = new List<ValueListItem>( );

                return this.items;
            }
        }

        #endregion

        #region Count

        public override int Count
        {
            get
            {
                // Counts only the filtered matches, which come from the value list alone; MRU
                // items are not included.
                return Items.Count;
            }
        }

        #endregion

        #region IsFiltered

        public bool IsFiltered
        {
            get
            {
                return !string.IsNullOrEmpty( this.itemFilter );
            }
        }

        #endregion

        #region ItemFilter

        public string ItemFilter
        {
            get
            {
                // Returns empty rather than the stored value whenever IsFiltered is false, so a
                // null filter also reads as empty.
                if ( !this.IsFiltered )
                    return string.Empty;
                return this.itemFilter;
            }
        }

        #endregion

        #region FilterMode

        public AutoSuggestFilterMode FilterMode
        {
            get
            {
                return this.filterMode;
            }
        }

        #endregion

        #region Indexer

        public override ValueListItem this[int index]
        {
            get
            {
                // Indexes into the matches only, unlike the base indexer, which puts MRU items
                // first.
                return Items[ index ];
            }
        }

        #endregion // Indexer		

        #region IgnoreDiacriticsResolved

        internal bool IgnoreDiacriticsResolved
        {
            get
            {
                IValueListOwner valueListOwner = this.control.ValueListOwner;
                // True only when the owner is an EditorWithCombo with AutoCompleteIgnoreDiacritics
                // set; any other owner, or none, compares text as it is.
                return null != valueListOwner && valueListOwner is EditorWithCombo
                    && ( (EditorWithCombo)valueListOwner ).AutoCompleteIgnoreDiacritics;
            }
        }

        #endregion // IgnoreDiacriticsResolved
    } 

	#endregion FilteredValueListDropDownItemsCollection

    #region AutoSuggestFilterModeInfo

    /// <summary>
    /// Cached per matching item: its display text, an escaped form when the text contains
    /// characters that have entities, and the match start and length measured in that escaped form.
    /// </summary>
    internal class AutoSuggestFilterModeInfo
    {
        #region Private Vars

        private string displayText;

        // One entry per character of the display text, with xml entities
        // kept in their escaped form.
        // 
        private struct EscapedStringEntry
        {
            /// <summary>
            /// The character itself, or its entity such as &amp;amp; when isToken is true.
            /// </summary>
            public string str;
            public bool isToken;

            public EscapedStringEntry( string str, bool isToken ) { this.str = str; this.isToken = isToken; }

            public override string ToString( )
            {
                return !string.IsNullOrEmpty( this.str ) ? this.str : base.ToString( );
            }
        }

        /// <summary>
        /// Null when no character of the display text needed escaping, which is how
        /// DisplayTextHasXml decides. Each entry lines up with one UTF-16 char of displayText, so
        /// an index into the text is also an index into this array.
        /// </summary>
        private EscapedStringEntry[ ] displayTextEsc;
        private int selectionLength;
        /// <summary>
        /// -1 means no selection; Initialize sets it, and it stays that way when SetSelection
        /// rejects its input.
        /// </summary>
        private int selectionStart = -1;

        #endregion // Private Vars

        #region Constructor

        internal AutoSuggestFilterModeInfo( string displayText )
        {
            Initialize( displayText );
        }

        #endregion // Constructor

        #region DisplayTextEsc

        internal string DisplayTextEsc
        {
            get
            {
                // Without escaped entries the plain display text is returned; otherwise the
                // entries are joined back into one string.
                if ( null == this.displayTextEsc )
                    return this.displayText;

                StringBuilder sb = new StringBuilder( this.displayTextEsc.Length );
                for ( int i = 0, count = this.displayTextEsc.Length; i < count; i++ )
                {
                    EscapedStringEntry entry = this.displayTextEsc[ i ];
                    sb.Append( entry.str );
                }

                return sb.ToString( );
            }
        }

        #endregion // DisplayTextEsc

        #region DisplayTextHasXml

        internal bool DisplayTextHasXml
        {
            get
            {
                return null != this.displayTextEsc;
            }
        }

        #endregion // DisplayTextHasXml

        #region SelectionStart

        internal int SelectionStart
        {
            get
            {
                return this.selectionStart;
            }
        }

        #endregion // SelectionStart

        #region SelectionLength

        internal int SelectionLength
        {
            get
            {
                return this.selectionLength;
            }
        }

        #endregion // SelectionLength

        #region Initialize

        internal void Initialize( string displayText )
        {
            // Only escape the display text again when it has changed.
            // 
            bool displayTextUnchanged = string.Equals( displayText, this.displayText );

            this.displayText = displayText;
            // Unchanged text keeps the earlier escaped entries, while new non-empty text rebuilds
            // them. The selection is reset in either case, so SetSelection has to be called after
            // this.
            if ( !displayTextUnchanged && !string.IsNullOrEmpty( this.displayText ) )
                this.displayTextEsc = EscapeText( this.displayText );

            this.selectionStart = -1;
            this.selectionLength = 0;
        }

        #endregion // Initialize

        #region SetSelection

        internal void SetSelection( string itemFilter, int index )
        {
            // Rejects an empty filter, missing text, or a match index past the last character,
            // leaving the selection at -1 and 0.
            if ( string.IsNullOrEmpty( itemFilter )
                || null == this.displayText
                || index > displayText.Length - 1 )
            {
                return;
            }

            if ( !this.DisplayTextHasXml )
            {
                // Plain text: the selection is the match position and the filter length, so index
                // 1 with filter ab gives start 1 and length 2.
                this.selectionStart = index;
                this.selectionLength = itemFilter.Length;
                return;
            }

            // Calculate the selction start before the xml escaping and selection end
            // after xml escaping. End-start would be the selection length.
            // 
            int length = 0;
            // The start is the escaped length of everything before the match. For "a&b" with a
            // match at index 2, where "&" becomes "&amp;", the start is 1 + 5 = 6.
            for ( int i = 0; i < index; i++ )
            {
                EscapedStringEntry entry = this.displayTextEsc[ i ];
                length += entry.str.Length;
            }

            this.selectionStart = length;

            int filterTextLength = itemFilter.Length;
            length = 0;

            // The length covers the escaped forms of the matched characters, capped at the end of
            // the text: in a&b, filter &b at index 1 gives start 1 and length 5 + 1 = 6.
            for ( int i = index, n = Math.Min( index + filterTextLength, this.displayTextEsc.Length ); i < n; i++ )
            {
                EscapedStringEntry entry = this.displayTextEsc[ i ];
                length += entry.str.Length;
            }

            this.selectionLength = length;
        }

        #endregion // SetSelection

        #region Recycle

        internal static AutoSuggestFilterModeInfo Recycle( ValueListItem item,
            Dictionary<ValueListItem, AutoSuggestFilterModeInfo> list )
        {
            AutoSuggestFilterModeInfo info = null;
            // Looks in the records from the previous rebuild; a hit is re-initialised with the
            // item's current display string and keeps its escaped entries when the text is
            // unchanged.
            if ( null != list && list.Count > 0 )
            {
                if ( list.TryGetValue( item, out info ) )
                    info.Initialize( item.DisplayString );
                else
                    info = new AutoSuggestFilterModeInfo( item.DisplayString );
            }

            // With no store, an empty store, or no entry for the item, a new record is created.
            return null == info ? new AutoSuggestFilterModeInfo( item.DisplayString ) : info;
        }

        #endregion // Recycle

        #region EscapeText

        private EscapedStringEntry[ ] EscapeText( string text )
        {
            if ( string.IsNullOrEmpty( text ) )
                return null;

            Dictionary<string, string> xmlEntities = FilteredValueListDropDownItemsCollection.XmlEntities;

            List<EscapedStringEntry> escapedStringEntries = new List<EscapedStringEntry>( text.Length );
            bool escapedChars = false;

            for ( int i = 0, n = text.Length; i < n; i++ )
            {
                // One entry per char, so a surrogate pair becomes two entries and the indexes
                // match those of the string.
                string ch = text.Substring( i, 1 );
                string xmlSequence = null;
                if ( xmlEntities.TryGetValue( ch, out xmlSequence ) )
                {
                    escapedChars = true;
                    escapedStringEntries.Add( new EscapedStringEntry( xmlSequence, true ) );
                }
                else
                {
                    escapedStringEntries.Add( new EscapedStringEntry( ch, false ) );
                }
            }

            // Returns null when nothing was escaped, so plain text carries no entry array.
            return escapedChars ? escapedStringEntries.ToArray( ) : null;
        }

        #endregion // EscapeText
    }

    #endregion // AutoSuggestFilterModeInfo
}
