using System;

namespace Infragistics.Win.CalcEngine
{
	using System.Collections;
	using System.Text;
	using Infragistics.Shared;

	/// <summary>
	/// This class allows a string with a reference in one of the following formats to be parsed:
	/// /Order/OrderInfo/OrderID or //Order/OrderInfo/OrderID or //Order/OrderInfo/OrderID(3)
	/// 
	/// A leading double slash marks a fully qualified reference, a single leading slash marks a root
	/// reference and a reference without a leading slash is relative. A tuple may carry a scope
	/// enclosed in parentheses.
	/// </summary>
	public class RefParser : IEnumerable
	{
		/// <summary>
		/// Fully qualified reference seperator character
		/// </summary>
		public const string RefFullyQualifiedString = "//";

		/// <summary>
		/// Reference seperator character
		/// </summary>
		public const char RefSeperator = '/';

		/// <summary>
		/// Reference seperator character as a string
		/// </summary>
		public const string RefSeperatorString = "/";

		/// <summary>
		/// Scope begin character
		/// </summary>
		public const char RefBeginScope = '(';

		/// <summary>
		/// Scope end character
		/// </summary>
		public const char RefEndScope = ')';

		/// <summary>
		/// Range seperator string
		/// </summary>
		public const string RangeSeparator = ":";

		/// <summary>
		/// Range seperator string with spaces for scope strings
		/// </summary>
		public const string RangeSeparatorWithSpaces = " : ";

		/// <summary>
		/// An character that can used to escape special characters in reference text.  To escape this character, 
		/// include an additional occurance of the character in the text (e.g. to append a '\' character to a string use '\\').
		/// </summary>
		public const char EscapeCharacter = '\\';

		/// <summary>
		/// Special character used to delimit scope text that contains spaces.
		/// </summary>
		/// <remarks>
		/// The escape character can be used to escape this character in the scope string.
		/// </remarks>
		public const char QuotesCharacter = '\"';

		/// <summary>
		/// Special character that seperates name value pairs within scope text.
		/// </summary>
		public const char NameValuePairSeparatorCharacter = ',';

		/// <summary>
		/// Special character that seperates the name and the value within a name value pair.
		/// </summary>
		public const char NameValueSeparatorCharacter = '=';

		// RefParser Flags
		[Flags]
		private enum RefParserFlags
		{
			FullyQualified	 = 1,
			Root			 = 2,
			HasRelativeIndex = 0x4,
			HasSummaryScope  = 0x8,
			HasAbsoluteIndex = 0x10,
			HasScopeAll      = 0x20
		}

		// Parser state used in the ParseReference() method
		[Flags]
		private enum State 
		{
			Tuple			= 0x1,
			TupleEnded		= 0x2,
			Escape			= 0x4,
			Scope			= 0x8,
			QuotedString	= 0x10
		}

		// Parser state used in the ParseScopeHelper method
		[Flags]
		private enum ScopeParseState
		{
			Initial			= 0x00,
			Escape			= 0x01,
			Column			= 0x02,
			Value			= 0x04,
			Quote			= 0x08
		}

		/// <summary>
		/// Class to store a NameValue pair within a scope string.
		/// </summary>
		public class NameValuePair
		{

			object			tag = null;
			string			name;
			string			value;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="name">The name of the pair.</param>
			/// <param name="value">The value of the pair.</param>
			public NameValuePair( string name, string value )
			{
				this.name = name;
				this.value = value;
			}

			/// <summary>
			/// Returns the name of the name value pair.
			/// </summary>
			public string Name
			{
				get { return this.name; }
			}

			/// <summary>
			/// Returns the value of the name value pair.
			/// </summary>
			public string Value
			{
				get { return this.value; }
			}

			/// <summary>
			/// A property that returns/sets an unspecified tag value for the purpose of the caller.
			/// </summary>
			public object Tag
			{
				get { return this.tag; }
				set { this.tag = value; }
			}

		} // class NameValuePair

		#region Member Variables
		RefParserFlags	flags;

		/// <summary>
		/// Characters that need escaping outside of quotes
		/// </summary>
		static string SPECIAL_CHARACTERS = new string( new char[] { '(', ')', '/', '\\', '"', ',', '=', '[', ']' } );

		/// <summary>
		/// Characters that need escaping within quotes
		/// </summary>
		static string SPECIAL_CHARACTERS_WITHIN_QUOTES = new string( new char[] { '\\', '"' } );

		/// <summary>
		/// Product of the special characters, used for a quick check whether a character may need escaping
		/// </summary>
		static readonly long mask_specialCharacters = 1;

		/// <summary>
		/// Product of the special characters within quotes, used for a quick check whether a character may need escaping
		/// </summary>
		static readonly long mask_specialCharactersWithinQuotes = 1;

		/// <summary>
		/// Holds the list of tuples that make up the reference
		/// </summary>
		System.Collections.ArrayList tuples = new System.Collections.ArrayList( );
		#endregion // Member Variables

		#region Constructors
		/// <summary>
		/// Constructor for the dataobject
		/// </summary>
		public RefParser( )
		{
		}

		/// <summary>
		/// Constructor for the dataobject
		/// </summary>
		public RefParser( string refName ) : this( refName, false )
		{
		}
		internal RefParser( string refName, bool maintainCase )
		{
			string error = ParseReference( refName, maintainCase );
			if ( error != null )
				throw new UltraCalcException( error );
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="rp">The reference to copy.</param>
		public RefParser( RefParser rp )
		{
			// Each tuple is copied, so marking the copy does not change the source. The flags are
			// copied as they are, without a call to MarkIndices.
			this.flags = rp.flags;

			foreach ( RefTuple tuple in rp )
				this.tuples.Add( new RefTuple( tuple ) );
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Provides the number of tuples within the reference  
		/// </summary>
		public int TupleCount
		{
			get
			{
				return this.tuples.Count;
			}
		}

		/// <summary>
		/// Returns the specified tuple.
		/// </summary>
		public RefTuple this[ int index ]
		{
			get
			{
				return (RefTuple)this.tuples[ index ];
			}
		}

		/// <summary>
		/// Returns the last tuple if any
		/// </summary>
		public RefTuple LastTuple
		{
			get
			{
				int count = this.tuples.Count;

				if ( count > 0 )
					return (RefTuple)this.tuples[count - 1];

				return null;
			}
		}

		/// <summary>
		/// Returns the next to last tuple if any
		/// </summary>
		public RefTuple NextToLastTuple
		{
			get
			{
				if ( 1 < this.tuples.Count )
					return (RefTuple)this.tuples[this.tuples.Count - 2];

				return null;
			}
		}
		#endregion // Properties

		internal string RootName
		{
			get
			{
				if ( this.TupleCount > 0 )
					return this[0].Name;

				return null;
			}
		}

		#region Scope Properties
		/// <summary>
		/// Indicates if this is a fully qualified reference, using the double slash.
		/// </summary>
		public bool IsFullyQualified
		{
			get { return 0 != (this.flags & RefParserFlags.FullyQualified); }
		}

		/// <summary>
		/// Indicates if this is a root reference, indicating the single slash.
		/// </summary>
		public bool IsRoot
		{
			get { return 0 != (this.flags & RefParserFlags.Root); }
		}

		/// <summary>
		/// Indicates if this is a relative reference.
		/// </summary>
		public bool IsRelative
		{
			get { return ! this.IsRoot && ! this.IsFullyQualified; }
		}

		/// <summary>
		/// Check the scope to see if Index or All references need to be replaced with
		/// CalcRefFactory.CalcRef_RelativeIndex;
		/// </summary>
		public bool HasRelativeIndex
		{
			get { return 0 != (this.flags & RefParserFlags.HasRelativeIndex); }
		}

		/// <summary>
		/// The scope is ref(all).
		/// </summary>
		/// <remarks>If the scope is ref(all), it also has relative index.</remarks>
		public bool HasScopeAll
		{
			get { return 0 != (this.flags & RefParserFlags.HasScopeAll); }
		}

		/// <summary>
		/// Returns if the scope of this is by a absolute index.
		/// </summary>
		public bool HasAbsoluteIndex
		{
			get { return 0 != (this.flags & RefParserFlags.HasAbsoluteIndex); }
		}

		/// <summary>
		/// Returns if the scope is of [SummaryValue] type
		/// </summary>
		public bool HasSummaryScope
		{
			get { return 0 != (this.flags & RefParserFlags.HasSummaryScope); }
		}

		private void SetFlag( RefParserFlags flag, bool value )
		{
			if ( value )
				this.flags |= flag;
			else
				this.flags &= ~flag;
		}
		#endregion // Scope Properties

		#region Methods
		/// <summary>
		/// Indentifies scope type of the tuple within the tuple list.
		/// </summary>
		private void MarkIndices( )
		{
			// The flags are cleared first so that this method can be called again on a rebuilt
			// tuple list.
			this.tuples.TrimToSize( );

			this.flags &= ~( RefParserFlags.HasRelativeIndex |
				RefParserFlags.HasScopeAll |
				RefParserFlags.HasAbsoluteIndex |
				RefParserFlags.HasSummaryScope );

			if ( 0 < this.tuples.Count )
			{
				// Set the flags for the tuples with non-null scope...
				//
				foreach ( RefTuple tuple in this.tuples )
				{
					if ( tuple.Scope == RefTuple.RefScope.RelativeIndex)
						this.flags |= RefParserFlags.HasRelativeIndex;

					// A scope of All also counts as a relative index, so HasRelativeIndex is true
					// whenever HasScopeAll is.
					if ( tuple.Scope == RefTuple.RefScope.All)
						this.flags |= ( RefParserFlags.HasRelativeIndex | RefParserFlags.HasScopeAll );

					if ( tuple.Scope == RefTuple.RefScope.Index)
						this.flags |= RefParserFlags.HasAbsoluteIndex;

					// The loop can stop once all three flags are set, since no later tuple can add
					// anything. The summary flag depends only on the last tuple.
					if ( this.HasRelativeIndex && this.HasAbsoluteIndex && this.HasScopeAll )
						break; // we're done..
				}

				RefTuple lastTuple = (RefTuple)this.tuples[this.tuples.Count - 1];
				// Last and NextToLast are only set here, never cleared. Tuples copied into a new
				// parser keep any marks they already carry.
				lastTuple.Last = true;

				if ( 1 < this.tuples.Count )
				{
					RefTuple nextToLastTuple = (RefTuple)this.tuples[this.tuples.Count - 2];
					nextToLastTuple.NextToLast = true;
				}

				if ( lastTuple.Scope == RefTuple.RefScope.SummaryValue )
					this.flags |= RefParserFlags.HasSummaryScope;
			}
		}

		/// <summary>
		/// Marked the relative indices of a specific number of tuples in the target parser with 
		/// parsed in tuple names
		/// </summary>
		public virtual void MarkRelativeIndices( RefParser targetRP, bool forceLastTuple )
		{
			int baseCount = this.TupleCount;
			int baseIndex = 0;
			int targetCount = targetRP.TupleCount;
			int targetIndex = 0;

			// If only one of the references is fully qualified, skip its leading tuple
			// so that the tuples of both references line up.
			//
			if ( this.IsFullyQualified != targetRP.IsFullyQualified )
			{
				if (this.IsFullyQualified)
					++baseIndex;
			
				if (targetRP.IsFullyQualified)
					++targetIndex;
			}

			while ( baseIndex < baseCount && targetIndex < targetCount )
			{
				RefTuple baseM = this[baseIndex];
				RefTuple mergeM = targetRP[targetIndex];

				if ( baseM.Type == mergeM.Type )
				{
					if ( baseM.Type == RefTuple.RefType.Identifier )
					{
						// 
						// First check if the identifiers are the same
						//
						if ( baseM.IsSameIdentifier( mergeM ) )
						{
							// Since there are no more tuples in the base, take the
							// relativeness of the last one
							//
							if ( baseM.NextToLast )
							{
								RefTuple lastTupleOfBase = this.LastTuple;
								if ( lastTupleOfBase.Scope ==
									RefTuple.RefScope.RelativeIndex ||
									lastTupleOfBase.Scope ==
									RefTuple.RefScope.All ||
									RefTuple.RefScope.Index ==
									lastTupleOfBase.Scope )
								{
									mergeM.Marked = true;
								}
							}

							if ( baseM.Scope == RefTuple.RefScope.RelativeIndex ||
								baseM.Scope == RefTuple.RefScope.All ||
								RefTuple.RefScope.Index == baseM.Scope )
							{
								mergeM.Marked = true;
							}

						}
						//
						// If either reference has reached its last tuple, mark the
						// target tuple when the scope allows it
						//
						else if ( baseM.Last || mergeM.Last )
						{
							// if SummaryValue, then no named references are allowed
							//
							if ( baseM.Scope == RefTuple.RefScope.SummaryValue ||
								mergeM.Scope == RefTuple.RefScope.SummaryValue )
								break;

							// Unless forceLastTuple is set, a differing last identifier is marked
							// only when the base tuple has an index or All scope.
							if ( !forceLastTuple &&
								baseM.Scope != RefTuple.RefScope.RelativeIndex &&
								baseM.Scope != RefTuple.RefScope.All &&
								RefTuple.RefScope.Index != baseM.Scope )
								break;

							mergeM.Marked = true;
							break;
						}
						else
						{
							break; // not need to parse the rest of the refernce ..
						}
					}
				}
				else
					break;

				++baseIndex;
				++targetIndex;
			} // End of While
		}

		/// <summary>
		/// Merges two References
		/// </summary>
		public void Merge( RefParser baseRP, RefParser mergeRP, bool respectMarked )
		{
			// The root flags are copied from the base before it is validated, so a relative base
			// still changes this parser's flags before the exception is thrown.
			this.SetFlag( RefParserFlags.FullyQualified, baseRP.IsFullyQualified );
			this.SetFlag( RefParserFlags.Root, baseRP.IsRoot );

			if ( baseRP.IsRelative )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_MergeRelativeBase" ) );

			int baseCount = baseRP.TupleCount;
			int baseIndex = 0;
			int mergeCount = mergeRP.TupleCount;
			int mergeIndex = 0;

			if ( baseRP.IsFullyQualified )
			{
				// With two fully qualified references whose first tuples differ, the result is a
				// copy of the merge reference. The Root flag then comes from the merge reference.
				if ( mergeRP.IsFullyQualified && ! baseRP[0].IsSameIdentifier( mergeRP[0] ) )
				{
					// The merge reference has a different root, so all of its tuples are taken
					for ( int i = 0; i < mergeRP.TupleCount; i++ )
						this.tuples.Add( new RefTuple( mergeRP[i] ) );

					this.SetFlag( RefParserFlags.Root, mergeRP.IsRoot ); 
					this.MarkIndices();
					return;
				}
				else
					this.tuples.Add( new RefTuple( baseRP[baseIndex++] ) );
			}

			// A leading "//" tuple of the merge reference is skipped. When both are fully
			// qualified, the base copy was already added above.
			if ( mergeRP.IsFullyQualified )
				++mergeIndex;

			// These loops skip leading non-identifier tuples in both references before the main
			// alignment.
			while (baseIndex < baseCount)
			{
				RefTuple bt = baseRP[baseIndex];
				if (bt.Type == RefTuple.RefType.Identifier)
					break;

				++baseIndex;
			}
			while (mergeIndex < mergeCount)
			{
				RefTuple mt = mergeRP[mergeIndex];
				if (mt.Type == RefTuple.RefType.Identifier)
					break;

				++mergeIndex;
			}

			// For a rooted base and a relative merge reference, base tuples are copied until the
			// merge reference's first name is found, so /a/b/c merged with b/x starts from "a".
			if ( baseRP.IsRoot && ! mergeRP.IsRoot && mergeIndex < mergeCount )
			{
				// Determine if the names are not the same in which case the bas does not apply...
				//
				RefTuple mergeTuple = mergeRP[mergeIndex];
				while ( baseIndex < baseCount )
				{
					RefTuple baseTuple = baseRP[baseIndex];
					if ( baseTuple.Last || RefParser.AreStringsEqual( baseTuple.Name, mergeTuple.Name, true ) )
						break;

					this.tuples.Add( new RefTuple( baseTuple ) );
					++baseIndex;
				}
			}

			while ( baseIndex < baseCount && mergeIndex < mergeCount )
			{
				RefTuple baseTuple = baseRP[baseIndex];
				RefTuple mergeTuple = mergeRP[mergeIndex];

				if ( baseTuple.Type != RefTuple.RefType.Identifier &&
					baseTuple.IsSameTuple( mergeTuple ) )
				{
					this.tuples.Add( new RefTuple( baseTuple ) );
					++baseIndex;
					++mergeIndex;
				}
				else if ( mergeTuple.Type != RefTuple.RefType.Identifier )
				{
					++mergeIndex;
					continue;
				}
				else if ( baseTuple.Type != RefTuple.RefType.Identifier )
				{
					++baseIndex;
					this.tuples.Add( new RefTuple( baseTuple ) );
					continue;
				}
				else if ( baseTuple.IsSameIdentifier( mergeTuple ) )
				{
					// Absolutization should happen only if this tuple has been marked and not if the next tuple in the same
					// reference has been marked (we make such a call to MarkRelativeIndices)
					//
					// If this is not the last tuple in the reference OR
					// this tuple has been marked, we cannot absolutize;
					//
					// Note that if the next tuple when the referece is partially parsed is the last tuple, in our case, that is what we check
					// for -- the next tuple should be the last tuple to qualify for consideration.  Marks are only
					// taken into account when respectMarked is true.
					//
					bool markedLastTuple = false;
					// A tuple also counts as marked if it is next to last and the last tuple of
					// the merge reference is marked.
					if ( respectMarked
						 && ! mergeTuple.Last 
						 && (mergeRP[mergeIndex + 1]).Last)
						markedLastTuple = (mergeRP[mergeIndex + 1]).Marked;

					bool markedMTNow = respectMarked && ( markedLastTuple || mergeTuple.Marked );

					// We should check for all scope types not just RelativeIndex scope, since All and Index have their own meaningn in ref paring  
					// and dont need to be resolved in mope merge. Another thing, making everything relative would void the meaning of Index scope type,
					// since the index would still refer to the base even though it has been properly referenced to refer to where the formula needs to 
					// be written (for example [this].Compute() would lead to reference(3)/AmountPaid instead of reference(this)....)
					//
					if ( markedMTNow )
						this.tuples.Add( new RefTuple( mergeTuple.Name ) );
					else if ( RefTuple.RefScope.Unknown == mergeTuple.Scope )
						this.tuples.Add( new RefTuple( baseTuple ) ); // the scope of 0 reference is equal to ref(0) which is equivalent to ref(this)
					else
						this.tuples.Add( new RefTuple( mergeTuple ) );

					++baseIndex;
					++mergeIndex;
				}
				else
					break;
			}

			// Merge tuples left after the alignment are appended, except for non-identifier
			// tuples.
			while ( mergeIndex < mergeCount )
			{
				RefTuple mergeTuple = mergeRP[mergeIndex];

				if ( mergeTuple.Type != RefTuple.RefType.Identifier )
				{
					++mergeIndex;
					continue;
				}

				this.tuples.Add( new RefTuple( mergeTuple ) );
				++mergeIndex;
			}

			this.MarkIndices();
		}

		/// <summary>
		/// Builds a reference from a base reference and a relative reference
		/// </summary>
		public void BuildReference( RefParser baseRP, RefParser mergeRP )
		{
			this.SetFlag( RefParserFlags.FullyQualified, baseRP.IsFullyQualified );
			this.SetFlag( RefParserFlags.Root, baseRP.IsRoot );

			if ( baseRP.IsRelative )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_MergeRelativeBase" ) );

			if ( mergeRP.IsFullyQualified )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_MergeRelativeBase" ) );

			// The base's last tuple is dropped. For example, /a/b/c plus d gives /a/b/d.
			int baseCount = baseRP.TupleCount -1;
			int mergeCount = mergeRP.TupleCount;

			int dotCount = 0;

			if ( mergeRP.IsRoot == false )
			{
				for( int i = 0; i < mergeCount; ++i )
				{
					if( mergeRP[i].Type == RefTuple.RefType.Identifier )
						break;
					// Each leading Parent tuple removes one more base tuple. ExplicitThis tuples are
					// only skipped in the merge reference. Both kinds are excluded from the merge
					// tuples that are copied.
					if ( mergeRP[i].Type == RefTuple.RefType.Parent )
					{
						--baseCount;
						++dotCount;
					}
					if ( mergeRP[i].Type == RefTuple.RefType.ExplicitThis )
					{
						++dotCount;
					}
				}
			}
			else
			{
				// A rooted merge reference keeps only the base's first tuple and then appends its
				// own tuples.
				baseCount = 1;  // copy on the root tuple of the base ref
			}

			for ( int i = 0; i < baseCount; ++i )
				this.tuples.Add( new RefTuple( baseRP[i] ) );

			for ( int i = dotCount; i < mergeCount; ++i )
				this.tuples.Add( new RefTuple( mergeRP[i] ) );

			this.MarkIndices();
		}
		#endregion // Methods

		#region Scope/Seperator Strings parser utils
		static RefParser()
		{
			// The mask is the product of the character codes. A character that is one of them
			// always divides it, so a non-zero remainder proves the character needs no escaping.
			// If the product stops growing (overflow), the mask becomes 0; every character then
			// divides it and the IndexOf lookup decides.
			foreach ( char c in RefParser.SPECIAL_CHARACTERS )
			{
				long newMask = RefParser.mask_specialCharacters * c;
				if ( newMask > RefParser.mask_specialCharacters )
				{
					RefParser.mask_specialCharacters = newMask;
					continue;
				}

				RefParser.mask_specialCharacters = 0;
				break;
			}

			foreach ( char c in RefParser.SPECIAL_CHARACTERS_WITHIN_QUOTES )
			{
				long newMask = RefParser.mask_specialCharactersWithinQuotes * c;
				if ( newMask > RefParser.mask_specialCharactersWithinQuotes )
				{
					RefParser.mask_specialCharactersWithinQuotes = newMask;
					continue;
				}

				RefParser.mask_specialCharactersWithinQuotes = 0;
				break;
			}
		}

		internal static bool DoesCharNeedEscaping( char c, bool withinQuotes )
		{
			return withinQuotes ? DoesCharNeedEscapingWithinQuotes( c ) : DoesCharNeedEscaping( c );
		}

		internal static bool DoesCharNeedEscaping( char c )
		{
		// Faster way of determining whether the character needs escaping.
		// 
		if ( RefParser.mask_specialCharacters % c == 0 )
			return RefParser.SPECIAL_CHARACTERS.IndexOf( c ) >= 0;

		return false;
		}

		internal static bool DoesCharNeedEscapingWithinQuotes( char c )
		{
		if ( RefParser.mask_specialCharactersWithinQuotes % c == 0 )
			return RefParser.SPECIAL_CHARACTERS_WITHIN_QUOTES.IndexOf( c ) >= 0;

		return false;
		}

		internal static bool AreStringsEqual( string x, string y, bool ignoreCase )
		{
			return RefParser.CompareStrings( x, y, ignoreCase ) == 0;
		}

		internal static int CompareStrings( string x, string y, bool ignoreCase )
		{
			return String.Compare( x, y, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture );
		}

		/// <summary>
		/// Method to parse a text and escape special characters such as /,=.
		/// </summary>
		/// <param name="text">The text to escape.</param>
		/// <param name="withinQuotes">Whether the text is placed within quotes.</param>
		/// <returns>The escaped text.</returns>
		public static string EscapeString( string text, bool withinQuotes )
		{
			StringBuilder sb = null;

			for ( int i = 0; i < text.Length; ++i )
			{
				char c = text[i];
				// Only leading and trailing whitespace outside quotes is escaped, because parsing
				// trims unescaped whitespace at those ends.
				if ( RefParser.DoesCharNeedEscaping( c, withinQuotes ) ||
					// Leading or trailing white spaces need to be escaped.
					( ( 0 == i || i + 1 == text.Length ) && ! withinQuotes && Char.IsWhiteSpace( c ) ) )
				{
					if ( sb == null )
						sb = new StringBuilder( text, 0, i, 2 * text.Length - i );

					sb.Append( '\\' ).Append( c );
				}
				else if ( null != sb )
					sb.Append( c );
			}

			return null != sb ? sb.ToString() : text;
		}

		/// <summary>
		/// Method to remove escaping in a text that has been escaped
		/// </summary>
		/// <param name="text">The escaped text.</param>
		/// <returns>The text without escaping.</returns>
		public static string UnEscapeString( string text )
		{
			StringBuilder sb = null;

			for ( int i = 0; i < text.Length; ++i )
			{
				char c = text[i];

				if ( RefParser.EscapeCharacter == c )
				{
					if ( sb == null )
						sb = new StringBuilder( text, 0, i, text.Length - 1 );

					if ( ++i < text.Length )
						sb.Append( text[i] );
				}
				else if ( null != sb )
					sb.Append( c );
			}

			return null != sb ? sb.ToString() : text;
		}

		/// <summary>
		/// This method parses the text, removing any escaping first and then escaping the text again.  This
		/// provides a known format for the escaping characters.
		/// </summary>
		/// <param name="text">The text to normalize.</param>
		/// <param name="withinQuotes">Whether the text is placed within quotes.</param>
		/// <returns>The normalized text.</returns>
		public string NormalizeEscapement( string text, bool withinQuotes )
		{
			// Unescaping first prevents text that is already escaped from being escaped twice; for
			// example, "\(" stays "\(".
			return RefParser.EscapeString( RefParser.UnEscapeString( text ), withinQuotes );
		}

		#endregion // Scope/Seperator Strings parser utils

		#region Parsing related methods

		internal static RefParser Parse( string refName )
		{
			return new RefParser( refName );
		}

		/// <summary>
		/// Method to parse a scope of a reference for name value pairs
		/// </summary>
		/// <param name="pairs">The scope text.</param>
		/// <param name="error">Receives the error message, if any.</param>
		/// <returns>The name value pairs, or null if the scope holds none.</returns>
		public static RefParser.NameValuePair[] ParseNameValuePairs( string pairs, out string error )
		{
			RefParser.NameValuePair[] nameValuePairs;
			string nonNameValuePairScope;
			error = RefParser.ParseScopeHelper( pairs, out nameValuePairs, out nonNameValuePairScope );
			return nameValuePairs;
		}

		internal static void TrimTrailingSpaces( StringBuilder sb, int lastEscapedCharIndex )
		{
			// Trimming stops at lastEscapedCharIndex, so an escaped trailing space ("a\ ") is
			// kept.
			for ( int i = sb.Length - 1; 0 <= i && i > lastEscapedCharIndex; --i )
			{
				if ( Char.IsWhiteSpace( sb[i] ) )
					sb.Remove( i, 1 );
				else
					break;
			}
		}


		internal static string ParseScopeHelper(
			string scope,
			out RefParser.NameValuePair[] nameValuePairs,
			out string nonNameValuePairScope )
		{
			// first set the out parameters appropriately...
			//
			nameValuePairs = null;
			nonNameValuePairScope = null;

			bool parseFailed = false;
			string error = null;

			// Parse state.
			//
			ScopeParseState parseState = ScopeParseState.Column;

			// A list of nameValuePairs.
			//
			ArrayList pairs = new ArrayList( 4 );

			// Save the name of the name-value pair in this string.
			//
			StringBuilder nameBuilder = new StringBuilder();

			// Save the value of the name-value pair in this.
			//
			StringBuilder valueBuilder = new StringBuilder( );

			// Index of the last escaped character.
			//
			int lastEscapedChar = -1;

			int i = 0;
			for ( ; i < scope.Length; ++i )
			{
				char c = scope[i];

				// The escaped character goes to the name or the value depending on the state, and
				// its position is recorded so that trimming cannot remove it.
				if ( 0 != ( ScopeParseState.Escape & parseState ) )
				{
					// previous character was an escape character and
					// current character is treated as a literal character
					//
					if ( ScopeParseState.Column == ( ScopeParseState.Column & parseState ) )
					{
						lastEscapedChar = nameBuilder.Length;
						nameBuilder.Append( c );
					}
					else
					{
						lastEscapedChar = valueBuilder.Length;
						valueBuilder.Append( c );
					}

					// turn the escape bit off
					//
					parseState = parseState ^ ScopeParseState.Escape;
				}
				else if ( RefParser.EscapeCharacter == c )
				{
					// the next character is going to be an escaped character
					//
					parseState = parseState | ScopeParseState.Escape;
				}
				else if ( ScopeParseState.Quote == parseState && RefParser.QuotesCharacter == c )
				{
					// turn the quote bits off and re-initialize the name and value strings
					//
					pairs.Add( new RefParser.NameValuePair( nameBuilder.ToString(), valueBuilder.ToString() ) );
					nameBuilder.Length = valueBuilder.Length = 0;
					lastEscapedChar = -1;
					parseState = ScopeParseState.Initial;
				}
				else if ( ScopeParseState.Quote == parseState )
				{
					// everything else gets added to the value
					//
					valueBuilder.Append( c );
				}
				else if ( Char.IsWhiteSpace( c )
					&& ( ( ScopeParseState.Column == parseState && nameBuilder.Length == 0 )	// ignore whitespaces if preceeding the name
					|| ( ScopeParseState.Value == parseState && valueBuilder.Length == 0 )		// ignore whitespaces if preceeding the value
					|| 0 == parseState ) )														// ignore whitespaces if initial, to strip off leading white spaces
				{
					continue;
				}
				else if ( ScopeParseState.Column == parseState &&
					RefParser.NameValueSeparatorCharacter == c )
				{
					// An '=' with no name before it, as in "=1", is an error.
					if ( nameBuilder.Length == 0 )
					{
						error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, scope, i );
						parseFailed = true;
						break;
					}

					TrimTrailingSpaces( nameBuilder, lastEscapedChar );

					parseState = ScopeParseState.Value;
				}
				else if ( ScopeParseState.Value == parseState &&
					RefParser.QuotesCharacter == c )
				{
					// A quote is only allowed as the first character of a value, so a="x" is valid
					// and a=x"y" is not.
					if ( valueBuilder.Length > 0 )
					{
						error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, scope, i );
						parseFailed = true;
						break;
					}
					parseState = ScopeParseState.Quote;
				}
				else if ( ScopeParseState.Value == parseState &&
					RefParser.NameValuePairSeparatorCharacter == c && 0 != valueBuilder.Length )
				{
					TrimTrailingSpaces( valueBuilder, lastEscapedChar );

					pairs.Add( new RefParser.NameValuePair( nameBuilder.ToString(), valueBuilder.ToString() ) );
					nameBuilder.Length = valueBuilder.Length = 0;
					lastEscapedChar = -1;
					parseState = ScopeParseState.Column;
				}
				else if ( ScopeParseState.Initial == parseState &&
					RefParser.NameValuePairSeparatorCharacter == c )
				{
					parseState = ScopeParseState.Column;
				}
				else if ( DoesCharNeedEscaping( c ) )
				{
					error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, scope, i );
					parseFailed = true;
					break;
				}
				else if ( ScopeParseState.Column == parseState )
				{
					nameBuilder.Append( c );
				}
				else if ( ScopeParseState.Value == parseState )
				{
					valueBuilder.Append( c );
				}
				else
				{
					error = Shared.SR.GetString( "Error_RT_InvalidScope", scope );
					parseFailed = true;
					break;
				}
			}

			// Did we succesfully reach the end of the scope?
			//
			if ( ! parseFailed )
			{
				TrimTrailingSpaces( valueBuilder, lastEscapedChar );

				// add any last name-value pair
				// don't check for a pair for the non-name-value pair scope...
				//
				// Pairs are added in both the loop above, and if we have reached the end of a pair
				// and the end of the loop, we will add it ourselves.
				if ( i >= scope.Length &&
					ScopeParseState.Value == parseState && nameBuilder.Length > 0 && valueBuilder.Length > 0 )
				{
					pairs.Add( new RefParser.NameValuePair( nameBuilder.ToString( ), valueBuilder.ToString( ) ) );
				}
				else if ( 0 != parseState || i < scope.Length )
				{
					parseFailed = true;
					if ( ScopeParseState.Escape == parseState )
						error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", scope[scope.Length - 1], scope, scope.Length - 1 );
					else if ( ScopeParseState.Quote == parseState )
						error = Shared.SR.GetString( "Error_RP_MissingEndQuotes", scope );
					else
						error = Shared.SR.GetString( "Error_RT_InvalidScope", scope );
				}
			}

			// When no pairs were found, the whole scope is reparsed as one plain value, such as
			// "3" or "\"x y\"". Any error from the name-value pass is discarded if this pass
			// succeeds.
			if ( pairs.Count <= 0 )
			{
				parseState = ScopeParseState.Value;
				valueBuilder.Length = 0;

				for ( i = 0, lastEscapedChar = -1; i < scope.Length; ++i )
				{
					char c = scope[i];

					if ( 0 != ( ScopeParseState.Escape & parseState ) )
					{
						// previous character was an escape character and
						// current character is treated as a literal character
						//
						lastEscapedChar = valueBuilder.Length;
						valueBuilder.Append( c );

						// turn the escape bit off
						//
						parseState = parseState ^ ScopeParseState.Escape;
					}
					else if ( RefParser.EscapeCharacter == c )
					{
						// the next character is going to be an escaped character
						//
						parseState = parseState | ScopeParseState.Escape;
					}
					else if ( RefParser.QuotesCharacter == c
						&& ScopeParseState.Quote == parseState )
					{
						// turn the quote bits off
						//
						parseState = ScopeParseState.Initial;
					}
					else if ( RefParser.QuotesCharacter == c
						&& ScopeParseState.Value == parseState )
					{
						if ( valueBuilder.Length > 0 )
						{
							error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, scope, i );
							break;
						}
						parseState = ScopeParseState.Quote;
					}
					else if ( 0 == parseState )
					{
						if ( Char.IsWhiteSpace( c ) )
							continue;

						error = Shared.SR.GetString( "Error_RT_InvalidScope_CharactersAfterClosingQuotes", scope, i );
						break;
					}
					else if ( Char.IsWhiteSpace( c ) && ScopeParseState.Value == parseState && valueBuilder.Length == 0 )
						continue;	// ignore whitespaces if preceeding the value
					else if ( ScopeParseState.Quote != parseState && DoesCharNeedEscaping( c ) )
					{
						error = Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, scope, i );
						break;
					}
					else
					{
						valueBuilder.Append( c );
					}
				}

				// The scope text is stored only if the whole scope was read. On a break, the error
				// from this pass is returned.
				if ( i >= scope.Length )
				{
					TrimTrailingSpaces( valueBuilder, lastEscapedChar );

					nonNameValuePairScope = valueBuilder.ToString();
					error = null;
				}
			}
			else if ( ! parseFailed )
				nameValuePairs = (RefParser.NameValuePair[])pairs.ToArray( typeof( RefParser.NameValuePair ) );

			// Return the error if any
			//
			return error;
		}

		private string ParseReference( string refName, bool maintainCase )
		{
			if ( refName == null )
				return SR.GetString( "Error_RT_NullRefName" );

			int index;

			// A leading "//" sets both FullyQualified and Root, so IsRoot is also true for fully
			// qualified references and IsRelative means neither flag is set.
			if ( refName.StartsWith( RefParser.RefFullyQualifiedString ) )
			{
				// Parsing starts after the two slashes; with "//a/b" the first tuple read is "a".
				this.flags |= RefParserFlags.FullyQualified | RefParserFlags.Root;
				index = RefParser.RefFullyQualifiedString.Length;
			}
			else if ( 0 < refName.Length && RefParser.RefSeperator == refName[0] )
			{
				this.flags &= ~RefParserFlags.FullyQualified;
				this.flags |= RefParserFlags.Root;
				index = RefSeperatorString.Length;
			}
			else
			{
				this.flags &= ~( RefParserFlags.FullyQualified | RefParserFlags.Root );
				index = 0;
			}

			this.tuples.Clear();
			State state = State.Tuple;
			StringBuilder sb = new StringBuilder();

			for ( ; index < refName.Length; ++index )
			{
				char c = refName[index];

				// Escape characters and the character after them are kept in the tuple text. The
				// tuple itself unescapes them, so only the splitting here has to skip escaped
				// separators.
				if ( 0 != ( State.Escape & state ) )
				{
					sb.Append( c );
					state = state ^ State.Escape; // turn the escape bit off
				}
				else if ( RefParser.EscapeCharacter == c )
				{
					sb.Append( c );
					state = state | State.Escape;
				}
				else if ( RefParser.QuotesCharacter == c && ( 0 != ( State.QuotedString & state ) ) )
				{
					sb.Append( c );
					state = state ^ State.QuotedString;
				}
				else if ( 0 != ( State.QuotedString & state ) )
				{
					sb.Append( c );
				}
				else if ( RefParser.RefSeperator == c && State.TupleEnded == state )
					state = State.Tuple;
				else if ( RefParser.RefSeperator == c && State.Tuple == state )
				{
					// A separator with nothing before it, as in "a//b" or a trailing "a/", is an
					// empty element.
					if ( 0 >= sb.Length )
						return SR.GetString( "Error_RP_EmptyElement", refName, index );

					this.tuples.Add( new RefTuple( sb.ToString(), maintainCase ) );
					sb.Length = 0;
				}
				else if ( RefParser.RefBeginScope == c && State.Tuple == state )
				{
					if ( 0 >= sb.Length )
						return SR.GetString( "Error_RP_EmptyElement", refName, index );

					sb.Append( c );
					state |= State.Scope;
				}
				else if ( RefParser.RefEndScope == c && 0 != ( State.Scope & state ) )
				{
					sb.Append( c );
					this.tuples.Add( new RefTuple( sb.ToString(), maintainCase ) );
					sb.Length = 0;
					state = state ^ ( State.Tuple | State.Scope );
					state = state | State.TupleEnded;
				}
				else if ( RefParser.QuotesCharacter == c && 0 != ( State.Scope & state ) )
				{
					sb.Append( c );
					state |= State.QuotedString;
				}
				else if ( 0 == ( State.Scope & state ) && DoesCharNeedEscaping( c ) )
				{
					return SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", c, refName, index );
				}
				else
					sb.Append( c );
			}

			// A reference that ends on a lone escape character is reported against its last
			// character.
			if ( 0 != ( State.Escape & state ) )
				return SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", refName[refName.Length - 1], refName, refName.Length - 1 );

			// Any text still pending after the loop in the Tuple state becomes the last tuple. An
			// empty remainder is an error: "" is an empty reference and "a/" is an empty element.
			if ( State.Tuple == state )
			{
				if ( 0 >= sb.Length )
				{
					if ( 0 == this.tuples.Count )
						return SR.GetString( "Error_RP_EmptyReference", refName );
					else
						return SR.GetString( "Error_RP_EmptyElement", refName, index );
				}

				this.tuples.Add( new RefTuple( sb.ToString(), maintainCase ) );
				sb.Length = 0;
			}
			else if ( 0 < sb.Length )
			{
				if ( 0 != ( State.QuotedString & state ) )
					return SR.GetString( "Error_RP_MissingEndQuotes", refName );
				else if ( 0 != ( State.Scope & state ) )
					return SR.GetString( "Error_RP_MissingCloseParenthesis", refName );
			}

			// Now based on the seperators (or lack of), identify the scope of each of the tuples
			// within the tuple list
			//
			this.MarkIndices();

			return null;
		}

		/// <summary>
		/// Method to check if a reference name contains another reference
		/// </summary>
		/// <param name="inputParsed">The reference to check.</param>
		/// <returns>True if this reference contains the input reference.</returns>
		public bool Contains( RefParser inputParsed )
		{
			// Both comparisons need the input to have at least as many tuples as this reference.
			// Only the first TupleCount tuples of each are compared.
			if ( inputParsed.TupleCount < this.TupleCount )
				return false;

			IEnumerator ie1 = this.GetEnumerator();
			IEnumerator ie2 = inputParsed.GetEnumerator( );

			// An empty reference on either side is an error, not a false result.
			bool b1 = ie1.MoveNext();
			if ( ! b1 )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_ContainsBase" ) );

			bool b2 = ie2.MoveNext();
			if ( ! b2 )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_ContainsTarget" ) );

			while ( b1 && b2 )
			{
				RefTuple rt1 = (RefTuple)ie1.Current;
				RefTuple rt2 = (RefTuple)ie2.Current;

				if ( ! rt1.Contains( rt2 ) )
					return false;

				b1 = ie1.MoveNext();
				b2 = ie2.MoveNext();
			}

			return true;
		}

		/// <summary>
		/// Returns true if the base reference is a subset of the referenece specified as input
		/// </summary>
		/// <param name="inputParsed">The reference to check.</param>
		/// <returns>True if this reference is a subset of the input reference.</returns>
		public bool IsSubset( RefParser inputParsed )
		{
			if ( inputParsed.TupleCount < this.TupleCount )
				return false;

			IEnumerator ie1 = this.GetEnumerator( );
			IEnumerator ie2 = inputParsed.GetEnumerator( );

			bool b1 = ie1.MoveNext( );
			if ( ! b1 )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_ContainsBase" ) );

			bool b2 = ie2.MoveNext( );
			if ( ! b2 )
				throw new UltraCalcException( Shared.SR.GetString( "Error_RP_ContainsTarget" ) );

			while ( b1 && b2 )
			{
				RefTuple rt1 = (RefTuple)ie1.Current;
				RefTuple rt2 = (RefTuple)ie2.Current;
				
				if ( ! rt1.IsSubset( rt2 ) )
					return false;

				b1 = ie1.MoveNext( );
				b2 = ie2.MoveNext( );
			}

			return true;
		}
		#endregion //Parsing related methods

		#region Overrides
		/// <summary>
		/// Returns the string form of the reference
		/// </summary>
		/// <returns>The reference text.</returns>
		public override string ToString( )
		{
			StringBuilder sb = new StringBuilder();
			this.ToString(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Method to append the string form to the string builder
		/// </summary>
		/// <param name="sb">The string builder to append to.</param>
		public void ToString(StringBuilder sb)
		{
			// The text is rebuilt from the flags: "//" for fully qualified, "/" for root, and
			// nothing for relative, followed by the tuples joined by "/".
			if (this.IsFullyQualified)
				sb.Append(RefParser.RefFullyQualifiedString);
			else if (this.IsRoot)
				sb.Append( RefParser.RefSeperator );

			for (int i = 0; i < this.tuples.Count; ++i )
			{
				if (i > 0)
					sb.Append( RefParser.RefSeperator );

				((RefTuple)this.tuples[i]).ToString(sb);
			}
		}
		#endregion // overrides

		#region IEnumerable members
		/// <summary>
		/// Returns an enumerator over the tuples of the reference
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.tuples.GetEnumerator();
		}
		#endregion
	}
}
