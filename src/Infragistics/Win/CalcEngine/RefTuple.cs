using System;
using System.Globalization;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.CalcEngine
{
	/// <summary>
	/// Class that represents a reference to a node or a path of nodes. It can also
	/// be used to identify a node or a path based on its index or identifier.
	/// </summary>
	public class RefTuple
	{
		/// <summary>
		/// The enumeration that describes type of reference.
		/// </summary>
		public enum RefType
		{
			/// <summary>
			/// Refers to the parent of the node in context.
			/// For Example: In the path ..List1..Estimate, it references ..
			/// </summary>
			Parent,

			/// <summary>
			/// Refers to the node in context. (Reference specified as ".". "." is assumed
			/// when no reference is explicitly specified.)
			/// For Example: In the path ..List1., it references ..List1 followed by .
			/// </summary>
			ExplicitThis,

			/// <summary>
			/// The reference is a specific identifier within the data context sample.
			/// </summary>
			Identifier,

			/// <summary>
			/// Unknown value.
			/// </summary>
			Unknown
		}

		/// <summary>
		/// The enumeration that describes the scope of a reference.
		/// </summary>
		public enum RefScope
		{
			/// <summary>
			/// The reference's scope is unspecified.
			/// </summary>
			Any,
			/// <summary>
			/// The reference specifies a zero-based index in to the sample.
			/// </summary>
			Index,
			/// <summary>
			/// The reference specifies a ZB-based index that is relative to the current scope.
			/// </summary>
			RelativeIndex,
			/// <summary>
			/// The reference's scope is a string identifier.
			/// </summary>
			Identifier,
			/// <summary>
			/// The reference's scope is the summary value that represents all nodes.
			/// </summary>
			SummaryValue,
			/// <summary>
			/// The reference represents all values within a particular scope. It is 
			/// always followed with the reference SummaryValue.
			/// </summary>
			All,
			/// <summary>
			/// Unknown value.
			/// </summary>
			Unknown,
		}

		// Type and name of the reference.
		private string refName;
		private RefType refType = RefType.Unknown;

		// Scope in which the reference is valid.
		private RefScope scopeType = RefScope.Unknown;
		private string scopeIdentifier;
		private int scopeIndex;

		// Constants that identify special reference types.
		private const string ParentTypeString = "..";
		private const string ExplicitThisTypeString = ".";
		private const string AllScopeString = "*";

		// Flags associated with a RefTuple
		[System.Flags]
		private enum RefTupleFlags
		{
			// Marked: This flag is a hint for specific evaluators. 
			// It has no meaning to this class.
			Marked					= 1 << 0,

			// Last: This flag is a hint for specific evaluators. 
			// It has no meaning to this class.
			Last					= 1 << 1,

			// NextToLast: This flag is a hint for specific evaluators. 
			// It has no meaning to this class.
			NextToLast				= 1 << 2,

			// Should ScopeIdentifer be quoted when it is stringized.
			ScopeIDRequiresQuotes	= 1 << 3,
		};

		// Flags associated with parsing the reference tuple.
		[System.Flags]
		private enum State
		{
			TupleNamePortion = 1 << 0,
			Escape = 1 << 1,
			TupleScopePortion = 1 << 2,
			QuotedString = 1 << 3,
			TupleScopeEnded = 1 << 4
		}

		// Flags.
		private RefTupleFlags flags;

		/// <summary>
		/// Constructs a RefTuple by cloning an existing RefTuple.
		/// </summary>
		/// <param name="clone">Existing RefTuple to clone.</param>
		public RefTuple( RefTuple clone )
		{
			// Copies every field, including the evaluator hint flags and the quoting flag, so the
			// copy prints and compares exactly like the source.
			this.refType = clone.refType;
			this.refName = clone.refName;
			this.scopeIdentifier = clone.scopeIdentifier;
			this.scopeType = clone.scopeType;
			this.scopeIndex = clone.scopeIndex;
			this.flags = clone.flags;
		}


		/// <summary>
		/// Constructs a RefTuple based on the given refName. If the referenced name is not
		/// resolved, it is added in the current context.
		/// </summary>
		/// <param name="refName">Name of the reference.</param>
		public RefTuple( string refName ) : this( refName, false )
		{
		}
		/// <summary>
		/// When maintainCase is false, identifier names are lowered with the invariant culture, so
		/// "List1" and "LIST1" yield the same stored name. Parse errors are thrown as
		/// UltraCalcException rather than returned.
		/// </summary>
		internal RefTuple( string refName, bool maintainCase )
		{
			// Type and scope start as Unknown and are only replaced once Parse recognises them.
			Initialize();
			string errorString = Parse( refName, maintainCase );
			if ( errorString != null )
				throw new UltraCalcException( errorString );
		}


		/// <summary>
		/// Returns the type of reference represented by this blob.
		/// </summary>
		public RefType Type
		{
			get
			{
				return this.refType;
			}
		}

		/// <summary>
		/// Property to return or set the scope of the reference represetned by this blob.
		/// </summary>
		public RefScope Scope
		{
			get
			{
				return this.scopeType;
			}
			set
			{
				this.scopeType = value;
			}
		}

		/// <summary>
		/// Returns the name of the reference represented by this blob. In the path
		/// ..List1(0).Estimate, the first blob has the name "..", the second blob has the name ".",
		/// the third blob has the name "List1" and the fourth blob has the name "Estimate".
		/// </summary>
		public string Name
		{
			get
			{
				return this.refName;
			}
		}

		/// <summary>
		/// This property is a hint for specific evaluators
		/// It has no meaning to the RefTuple class itself.
		/// </summary>
		public bool Marked
		{
			get
			{
				return 0 != ( this.flags & RefTupleFlags.Marked );
			}
			set
			{
				// The flag is toggled with XOR, so it is flipped only when the requested value
				// differs from the current one; setting the same value twice leaves it unchanged.
				if ( ! ( this.Marked == value ) )
					this.flags ^= RefTupleFlags.Marked;
			}
		}

		/// <summary>
		/// This property is a hint for specific evaluators
		/// It has no meaning to the RefTuple class itself.
		/// </summary>
		public bool Last
		{
			get
			{
				return 0 != ( this.flags & RefTupleFlags.Last );
			}
			set
			{
				if ( ! (this.Last == value ) )
					this.flags ^= RefTupleFlags.Last;
			}
		}

		/// <summary>
		/// This property is a hint for specific evaluators
		/// It has no meaning to the RefTuple class itself.
		/// </summary>
		public bool NextToLast
		{
			get
			{
				return 0 != ( this.flags & RefTupleFlags.NextToLast );
			}
			set
			{
				if ( ! ( this.NextToLast == value ) )
					this.flags ^= RefTupleFlags.NextToLast;
			}
		}

		private bool ScopeIDRequiresQuotes
		{
			get
			{
				return 0 != ( ( int ) this.flags & (int) RefTupleFlags.ScopeIDRequiresQuotes );
			}
			set
			{
				// Set by ParseAndNormalizeScope: true for a bare quoted scope, false for
				// name=value pairs, so ToString re-adds quotes only where the input had them.
				if ( ! ( this.ScopeIDRequiresQuotes == value ) )
					this.flags ^= RefTupleFlags.ScopeIDRequiresQuotes;
			}
		}

		/// <summary>
		/// Gets the identifer for the scope. The reference can be scoped using identifiers with 
		/// attributes.
		/// </summary>
		public string ScopeID
		{
			get
			{
				return this.scopeIdentifier;
			}
		}

		/// <summary>
		/// Gets the index for the scope. The reference can be scoped with an index
		/// into the children node.
		/// </summary>
		public int ScopeIndex
		{
			get
			{
				return this.scopeIndex;
			}
			set
			{
				this.scopeIndex = value;
			}
		}

		/// <summary>
		/// Gets the flag indicating if the data in the refereced node is constant.
		/// </summary>
		public bool IsAbsolute
		{
			get
			{
				// Only identifiers with a fixed scope count as absolute; Any, RelativeIndex,
				// Unknown and the Parent or ExplicitThis types are always false.
				if ( this.refType == RefType.Identifier )
				{
					switch( scopeType )
					{
						case RefScope.Index:
						case RefScope.SummaryValue:
						case RefScope.All:
						case RefScope.Identifier:
							return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Appends the string representing the reference to the given builder.
		/// </summary>
		/// <param name="sb">Builder to append to.</param>
		public void ToString( StringBuilder sb )
		{
			switch( refType )
			{
				case RefType.Parent:
					sb.Append( ParentTypeString );
					break;
				case RefType.ExplicitThis:
					sb.Append( ExplicitThisTypeString );
					break;
				case RefType.Identifier:
					sb.Append( refName );
					break;
				case RefType.Unknown:
					sb.Append( "?unknown?" );
					break;
				default:
					sb.Append( "?default?" );
					break;
			}

			// Any prints no parentheses at all, while SummaryValue prints empty "()", which Parse
			// reads back as SummaryValue.
			if ( this.scopeType != RefScope.Any )
			{
				sb.Append( '(' );

				switch( scopeType )
				{
					case RefScope.Index:
						sb.Append( this.scopeIndex );
						break;
					case RefScope.RelativeIndex:
						// Non-negative relative indexes get an explicit '+' so the sign survives a
						// round trip; negative values already carry '-' from the integer
						// formatting, e.g. +2 prints "(+2)" and -1 prints "(-1)".
						if ( this.scopeIndex >= 0 )
							sb.Append( '+' );

						sb.Append( this.scopeIndex );
						break;
					case RefScope.Identifier:
						if ( this.ScopeIDRequiresQuotes )
							sb.Append('"').Append( this.scopeIdentifier ).Append( '"' );
						else
							sb.Append( this.scopeIdentifier );
						break;
					case RefScope.SummaryValue:
						break;
					case RefScope.All:
						sb.Append( AllScopeString );
						break;
					case RefScope.Unknown:
						sb.Append( "?unknown?" );
						break;
					default:
						sb.Append( "?default?" );
						break;
				}

				sb.Append( ')' );
			}
		}

		#region Overrides

		/// <summary>
		/// Returns a string representing the reference.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			this.ToString( sb );
			return sb.ToString();
		}		

		#endregion

		/// <summary>
		/// Method to modify the scoping data if the normalized ref. tuple looks 
		/// similar to '.(index)'.
		/// </summary>
		public bool IncrementScope()
		{
			// Only numeric scopes can move; identifier, summary, all and any scopes report false
			// and stay unchanged.
			switch( scopeType )
			{
				case RefScope.Index:
				case RefScope.RelativeIndex:
					this.scopeIndex += 1;
					return true;
			}

			return false;
		}	

		/// <summary>
		/// Checks whether the ref tuple is equal to another tuple.
		/// </summary>
		/// <param name="tuple">Ref tuple to use in comparison.</param>
		/// <returns>True if they are equal</returns>
		public bool IsSameTuple( RefTuple tuple )
		{
			// Parent and ExplicitThis tuples have no name, so only identifier tuples compare names
			// before the scope.
			if ( this.refType == tuple.Type )
			{
				if ( this.refType == RefTuple.RefType.Identifier )
				{
					if (RefParser.AreStringsEqual(this.refName, tuple.Name, true) == false)
						return false;
				}


				return IsSameScope( tuple );
			}

			return false;
		}


		/// <summary>
		///		Checks whether the ref tuple has the same name as another tuple.
		/// </summary>
		/// <param name="tuple">Ref tuple to compare to.</param>
		/// <returns>True if they have the same reference type and name.</returns>
		/// <remarks>
		///		<b>Note:</b> This method does not examine the scope to determine if the two
		///		tuples match. For this fuctionality, see the <see cref="IsSameTuple"/> method.
		/// </remarks>
		public bool IsSameIdentifier(RefTuple tuple)
		{
			if ((this.refType == tuple.Type) && 
				(this.refType == RefTuple.RefType.Identifier) &&
				(RefParser.AreStringsEqual(this.refName, tuple.Name, true)))
			{
				// RefScope.SummaryValue is really a subset of all scopes and indexes,
				// so we'll consider it equals if the other scope isn't at an index
				if (this.scopeType == RefTuple.RefScope.SummaryValue ||
					tuple.Scope == RefTuple.RefScope.SummaryValue)
				{
					return (this.scopeType == tuple.Scope);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if this tuple contains all the data referenced by the other tuple.
		/// </summary>
		/// <param name="tuple">Ref tuple to use in comparison.</param>
		/// <returns>True if this tuple contains all data in the other tuple. For example, if the data
		/// that this ref references is a superset of the data the other tuple references</returns>
		public bool Contains( RefTuple tuple )
		{
			if ( this.refType == tuple.Type )
			{
				if ( this.refType == RefTuple.RefType.Identifier )
				{
					if (RefParser.AreStringsEqual(this.refName, tuple.Name, true) == false)
						return false;
				}


				return ContainsScope( tuple );
			}

			return false;
		}

		/// <summary>
		/// Returns true if this tuple is a subset of the data in the other tuple.
		/// </summary>
		/// <param name="tuple">Ref tuple to use in comparison.</param>
		/// <returns>True if this tuple refers to a subset of the other tuple. For example, if the data
		/// that this ref references is within the data of the other tuple</returns>
		public bool IsSubset( RefTuple tuple )
		{
			if ( this.refType == tuple.Type )
			{
				if ( this.refType == RefTuple.RefType.Identifier )
				{
					if (RefParser.AreStringsEqual(this.refName, tuple.Name, true) == false)
						return false;
				}

				return IsScopeSubset( tuple );
			}

			return false;
		}

		/// <summary>
		/// Checks whether the scope for this tuple is identical to the passed
		/// tuple.
		/// </summary>
		/// <param name="tuple">Ref tuple to compare scope to.</param>
		/// <returns>True if they have the same scope.</returns>
		private bool IsSameScope( RefTuple tuple )
		{
			// Check for summary values
			if ( this.scopeType == RefScope.SummaryValue || 
				 tuple.Scope == RefScope.SummaryValue )
			{
				return ( this.scopeType == tuple.Scope );
			}

			// Check if either of the refs has a scope of all
			if ( this.scopeType == RefScope.All ||
				 tuple.Scope == RefScope.All )
			{
				return ( this.scopeType == tuple.Scope );
			}
			if ( this.scopeType == tuple.Scope )
			{
				switch( this.scopeType )
				{
					case RefScope.Index:
					case RefScope.RelativeIndex:
						return ( this.scopeIndex == tuple.ScopeIndex );
					case RefScope.Identifier:
						// Scope identifiers are compared with the default string.Compare, which is
						// case-sensitive; pair names were already lowered during parsing, but
						// quoted text and pair values keep their case.
						return string.Compare( this.scopeIdentifier, tuple.ScopeID ) == 0;
					// Any and Unknown fall here and match when both sides share the type.
					default:
						return true;
				}
			}

			return false;
		}

		private bool ContainsScope( RefTuple tuple )
		{
			// Check if either of the refs is unknown
			if ( this.scopeType == RefScope.Unknown ||
				 tuple.Scope == RefScope.Unknown )
			{
				return false;
			}

			// Check for summary values
			if ( this.scopeType == RefScope.SummaryValue || 
				tuple.Scope == RefScope.SummaryValue )
			{
				return ( this.scopeType == tuple.Scope );
			}

			// Check if either of the refs has a scope of any (contains anything)
			if ( this.scopeType == RefScope.Any ||
				 tuple.Scope == RefScope.Any )
			{
				return true;
			}

			// Check if either of the refs has a scope of all
			if ( this.scopeType == RefScope.All ||
				tuple.Scope == RefScope.All )
			{
				return true;
			}

 			if ( this.scopeType == RefScope.Identifier && tuple.Scope == RefScope.Identifier )
				return string.Compare( this.scopeIdentifier, tuple.ScopeID ) == 0;

			if ( this.scopeType == RefScope.Index && tuple.Scope == RefScope.Index )
				return ( this.scopeIndex == tuple.ScopeIndex );

			if ( this.scopeType == RefScope.RelativeIndex && tuple.Scope == RefScope.RelativeIndex )
					return ( this.scopeIndex == tuple.ScopeIndex );

			return false;
		}
		

		private bool IsScopeSubset( RefTuple tuple )
		{
			// Check if either of the refs is unknown
			if ( this.scopeType == RefScope.Unknown ||
				 tuple.Scope == RefScope.Unknown )
			{
				return false;
			}

			// Check for summary values
			if ( this.scopeType == RefScope.SummaryValue || 
				tuple.Scope == RefScope.SummaryValue )
			{
				return ( this.scopeType == tuple.Scope );
			}

			// Check if either of the refs has a scope of any (contains anything)
			if ( this.scopeType == RefScope.Any )
			{
				return true;
			}

			// Check if either of the refs has a scope of all
			if ( this.scopeType == RefScope.All )
			{
				return true;
			}

 			if ( this.scopeType == RefScope.Identifier && tuple.Scope == RefScope.Identifier )
				return string.Compare( this.scopeIdentifier, tuple.ScopeID ) == 0;

			if ( this.scopeType == RefScope.Index && tuple.Scope == RefScope.Index )
				return ( this.scopeIndex == tuple.ScopeIndex );

			if ( this.scopeType == RefScope.RelativeIndex && tuple.Scope == RefScope.RelativeIndex )
				return ( this.scopeIndex == tuple.ScopeIndex );

			return false;
		}

		/// <summary>
		/// Returns true if this tuple is less-than-or-equal-to all numeric scopes in a tuple and
		/// they have the same name
		/// </summary>
		/// <param name="tuple"></param>
		/// <returns></returns>
		public bool IsNumericScopeLTE( RefTuple tuple )
		{
			// Check for summary values
			if ( this.scopeType == RefScope.SummaryValue || 
				tuple.Scope == RefScope.SummaryValue )
			{
				return ( this.scopeType == tuple.Scope );
			}

			// Check if either of the refs has a scope of any (contains anything)
			if ( this.scopeType == RefScope.Any ||
				 tuple.Scope == RefScope.Any )
			{
				return true;
			}

			// Check if either of the refs has a scope of all
			if ( this.scopeType == RefScope.All ||
				tuple.Scope == RefScope.All )
			{
				return true;
			}

			if ( this.Type != tuple.Type )
				return false;

			if ( this.Type == RefTuple.RefType.Identifier )
			{
				if (RefParser.AreStringsEqual(this.refName, tuple.Name, true) == false)
					return false;
			}

			// Compare scopes
			if ( this.scopeType == RefScope.Index )
			{
				if ( tuple.Scope == RefScope.Index )
					return ( this.scopeIndex <= tuple.ScopeIndex );

				if ( tuple.Scope == RefScope.RelativeIndex )
					return ( this.scopeIndex <= ( this.scopeIndex + tuple.ScopeIndex ) );
			}
			else 
			{
				if ( this.scopeType == RefScope.RelativeIndex )
				{
					if ( tuple.Scope == RefScope.Index )
						return ( ( this.scopeIndex + tuple.ScopeIndex ) <= tuple.ScopeIndex );

					if ( tuple.Scope == RefScope.RelativeIndex )
						return ( this.scopeIndex <= tuple.ScopeIndex );
				}
			}

			return false;
		}

	
		/// <summary>
		/// Returns true if this tuple is greater-than-or-equal-to all numeric scopes in a tuple and
		/// they have the same name
		/// </summary>
		/// <param name="tuple"></param>
		/// <returns></returns>
		public bool IsNumericScopeGTE( RefTuple tuple )
		{
			// Check for summary values
			if ( this.scopeType == RefScope.SummaryValue || 
				tuple.Scope == RefScope.SummaryValue )
			{
				return ( this.scopeType == tuple.Scope );
			}

			// Check if either of the refs has a scope of any (contains anything)
			if ( this.scopeType == RefScope.Any ||                 
				tuple.Scope == RefScope.Any )
			{
				return true;
			}

			// Check if either of the refs has a scope of all
			if ( this.scopeType == RefScope.All ||
				tuple.Scope == RefScope.All )
			{
				return true;
			}

			if ( this.Type != tuple.Type )
				return false;

			if ( this.Type == RefTuple.RefType.Identifier )
			{
				if (RefParser.AreStringsEqual(this.refName, tuple.Name, true) == false)
					return false;
			}

			// Compare scopes
			if ( this.scopeType == RefScope.Index )
			{
				if ( tuple.Scope == RefScope.Index )
					return ( this.scopeIndex >= tuple.ScopeIndex );

				if ( tuple.Scope == RefScope.RelativeIndex )
					return ( this.scopeIndex >= ( this.scopeIndex + tuple.ScopeIndex ) );
			}
			else 
			{
				if ( this.scopeType == RefScope.RelativeIndex )
				{
					if ( tuple.Scope == RefScope.Index )
						return ( ( this.scopeIndex + tuple.ScopeIndex ) >= tuple.ScopeIndex );

					if ( tuple.Scope == RefScope.RelativeIndex )
						return ( this.scopeIndex >= tuple.ScopeIndex );
				}
			}

			return false;
		}

		private void Initialize()
		{
			refType = RefType.Unknown;
			scopeType = RefScope.Unknown;
		}
		
		private string ParseAndNormalizeScope( string scopePortion, out string normalizedScopePortion )
		{
			normalizedScopePortion = null;
			RefParser.NameValuePair[] nameValuePairs = null;
			string errorString = null;
			string textInQuotes;
			errorString = RefParser.ParseScopeHelper( scopePortion, out nameValuePairs, out textInQuotes );
			if ( errorString != null )
				return errorString;

			if ( nameValuePairs != null && nameValuePairs.Length > 0 )
			{
				// Each pair is written as lowered-name="escaped-value" and pairs are joined with
				// commas, e.g. A = x, b=y becomes a="x",b="y".
				StringBuilder builder = new StringBuilder( scopePortion.Length );
				for ( int i = 0; i < nameValuePairs.Length; i++ )
				{
					if ( i > 0 )
						builder.Append( ',' );

					RefParser.NameValuePair pair = nameValuePairs[i];
					builder.Append( RefParser.EscapeString( pair.Name.ToLower( CultureInfo.InvariantCulture ), false ) );
					builder.Append( '=' );
					builder.Append( '"' );
					builder.Append( RefParser.EscapeString( pair.Value, true ) );
					builder.Append( '"' );
				}

				this.ScopeIDRequiresQuotes = false;
				normalizedScopePortion = builder.ToString();
			}
			else if ( textInQuotes != null )
			{
				this.ScopeIDRequiresQuotes = true;
				normalizedScopePortion = RefParser.EscapeString( textInQuotes,true );
			}
			else
			{
				// Scope text that is neither numeric, "*", a quoted string nor name=value pairs is
				// rejected here.
				errorString = Shared.SR.GetString("Error_RT_InvalidScope", scopePortion);
			}

			return errorString;
		}

		private string Parse( string refName, bool maintainCase )
		{
			if ( refName == null || refName.Length == 0 )
				return Shared.SR.GetString("Error_RT_NullRefName");


			string namePortion = null;
			string scopePortion = null;

			int lastSignificantCharIndex = -1;
			StringBuilder refNameBuilder = new StringBuilder( refName.Length );
			
			char ch;
			State state = State.TupleNamePortion;
			for( int i = 0; i < refName.Length; i ++ )
			{
				ch = refName[i];
				
				if ( State.Escape == ( State.Escape & state ) )
				{

					// This char was escaped Put out a character
					state = state ^ State.Escape;
					// After an escape the backslash is kept inside the scope portion so scope
					// parsing can still see it; in the name portion it is kept only for characters
					// that need escaping, e.g. "a\b" stores "ab" but "a\." keeps "a\.".
					if ( state == State.TupleScopePortion
						|| RefParser.DoesCharNeedEscaping( ch ) )
					{
						refNameBuilder.Append( '\\' );
					}

					// Escaped characters mark the last significant position, so an escaped
					// trailing space survives TrimTrailingSpaces.
					lastSignificantCharIndex = refNameBuilder.Length;
					refNameBuilder.Append( ch );
				}
				else if ( '\\' == ch )
				{
					// We hit a '\' char
					state = state | State.Escape    ;
				}
				else if ( '(' == ch && state == State.TupleNamePortion  )
				{
					// Get rid of trailing whitespace
					RefParser.TrimTrailingSpaces( refNameBuilder, lastSignificantCharIndex );
						
					namePortion = refNameBuilder.ToString();
					refNameBuilder.Length = 0;
					// A tuple such as "(0)" has no name and is rejected before the scope is read.
					if ( namePortion.Length == 0 )
						return Shared.SR.GetString("Error_RT_InvalidTuple_NamePortionEmpty", refName);

					state = State.TupleScopePortion;
				}
				else if ( ')' == ch && State.TupleScopePortion == state )
				{
					// Check if this was the last character in the ref name
					if ( ( 1 + i ) != refName.Length )
						return Shared.SR.GetString("Error_RT_InvalidTuple_CharactersAfterScopeEnd", refName);

					// Get rid of trailing whitespace
					RefParser.TrimTrailingSpaces( refNameBuilder, lastSignificantCharIndex );

					scopePortion = refNameBuilder.ToString();
					state = State.TupleScopeEnded;
				}
				else
				{
					// Ignore whitespace after scope has ended
					if ( State.TupleScopeEnded == state )
					{
						if ( char.IsWhiteSpace( ch ) )
							continue;
						else
							return Shared.SR.GetString("Error_RT_InvalidTuple_CharactersAfterScopeEnd", refName);
					}

					//  Skip leading whitespace
					if ( refNameBuilder.Length == 0 && 0 == ( State.QuotedString & state ) )
					{
						if ( char.IsWhiteSpace( ch ) )
							continue;
					}

					// A quote opens a quoted run only in the scope portion; the quote characters
					// are kept so ParseScopeHelper can recognise the quoted text.
					if ( ( State.TupleScopePortion == state && '"' == ch ) )
					{
						state = state | State.QuotedString;
						refNameBuilder.Append( ch );
					}
					else if ( ( State.QuotedString == ( state & State.QuotedString ) ) && '"' == ch )
					{
						state = state ^ State.QuotedString;
						refNameBuilder.Append( ch );
					}
					else if( State.QuotedString == ( State.QuotedString & state ) )
					{
						refNameBuilder.Append( ch );
					}
					else
					{
						// In the name portion, special characters must be escaped; in the scope
						// they pass through for ParseAndNormalizeScope to handle.
						if( 0 == ( State.TupleScopePortion & state ) && RefParser.DoesCharNeedEscaping( ch ) )
							return Shared.SR.GetString( "Error_RT_UnescapedCharacterInTuple", ch, refName, i );
						refNameBuilder.Append(ch);
					}
				}
			}


			// Check the state to see if there are any errors
			if ( State.Escape == ( State.Escape & state ) )
				return Shared.SR.GetString( "Error_RT_InvalidTuple_UnescapedCharacter", '\\', refName, refName.Length - 1 );

			if ( State.QuotedString == ( State.QuotedString & state ) )
				return Shared.SR.GetString( "Error_RT_InvalidTuple_MissingEndQuotes", refName );

			if ( State.TupleScopePortion == ( State.TupleScopePortion & state ) )
				return Shared.SR.GetString("Error_RT_InvalidTuple_MissingCloseParenthesis", refName);

			// If we are done with the name portion (no scope), set the namePortion
			if ( state == State.TupleNamePortion )
			{
				// Get rid of trailing whitespace
				RefParser.TrimTrailingSpaces( refNameBuilder, lastSignificantCharIndex );
					
				if ( refNameBuilder.Length == 0 )
					return Shared.SR.GetString("Error_RT_NullRefName");

				namePortion = refNameBuilder.ToString();
			}


			// Set the type and name of the reference
			if ( string.Equals( namePortion, ParentTypeString ) )
			{
				this.refType = RefType.Parent;
			}
			else if ( string.Equals( namePortion, ExplicitThisTypeString ) )
			{
				this.refType = RefType.ExplicitThis;
			}
			else
			{
				if ( maintainCase )
					this.refName = namePortion;
				else
					this.refName = namePortion.ToLower( CultureInfo.InvariantCulture );

				this.refType = RefType.Identifier;
			}

			// Set the scope data
			bool neg;

			// No parentheses gives Any, "()" gives SummaryValue, "(*)" gives All; signed digits
			// give RelativeIndex, plain digits give Index, and anything else is an identifier.
			if ( scopePortion == null )
			{
				this.scopeType = RefScope.Any;
			}
			else if ( scopePortion.Length == 0 )
			{
				this.scopeType = RefScope.SummaryValue;
			}
			else if ( string.Equals( AllScopeString, scopePortion ) )
			{
				this.scopeType = RefScope.All;
			}
			else
			{
				// The sign only selects RelativeIndex; Convert.ToInt32 still parses it, so "+3"
				// stores 3 and "-2" stores -2.
				neg = ( '+' == scopePortion[ 0 ] ) || ( '-' == scopePortion[ 0 ] );
				int start = neg ? 1 : 0;
				int i;
				for ( i = start ; i < scopePortion.Length  ; i++ )
				{
					if ( !Char.IsDigit( scopePortion, i ) )
						break;
				}

				// A lone "+" or "-", a value beyond Int32 range, or digits that Char.IsDigit
				// accepts but Convert.ToInt32 rejects all end in the ScopeIndexLarge error.
				if ( i == scopePortion.Length )
				{
					try
					{
						scopeIndex = Convert.ToInt32( scopePortion, CultureInfo.InvariantCulture );
						this.scopeType = neg ? RefScope.RelativeIndex : RefScope.Index;
					}
					catch ( Exception e )
					{
						return Shared.SR.GetString("Error_RT_InvalidTuple_ScopeIndexLarge", refName, scopePortion, e.Message);
					}
				}
				else
				{
					// Reference's scope is an arbitrary string with optional nameValuePairs
					this.scopeType = RefScope.Identifier;
					// The normalized text, not the raw scope, is stored as the scope identifier,
					// so equivalent scopes compare equal.
					string errorString = ParseAndNormalizeScope( scopePortion, out this.scopeIdentifier );
					if ( errorString != null )
						return errorString;
				}
			}

			return null;
		}
	}
}
