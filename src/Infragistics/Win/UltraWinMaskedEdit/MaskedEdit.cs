using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Abstract Base for UltraWinMaskedEdit DisplayChars.
	/// </summary>
	[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
	public abstract class DisplayCharBase : SubObjectBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref="DisplayCharBase"/>
		/// </summary>
		internal DisplayCharBase()
		{
		}

        internal DisplayCharBase( SectionBase section )
		{
			this.Initialize( section );
		}

		internal void Initialize( SectionBase section )
		{
			this.section = section;
		}
		
		#region Internal Properties

		internal FilterType FilterType
		{
			get
			{
				return this.filterType;
			}
			set
			{
				this.filterType = value;
			}
		}

		internal SectionBase Section
		{
			get
			{
				return this.section;
			}
		}

		internal int Index
		{
			get
			{
				DisplayCharsCollection displayChars = this.Section.DisplayChars;
				int displayCharsCount = displayChars.Count;
				// The cached index is trusted only while it is in range and the collection still
				// holds this same object at that slot. Otherwise it is found again with IndexOf,
				// which returns -1 if this char is no longer in the collection.
				if ( this.index >= 0
					 && this.index < displayCharsCount
					 && this == displayChars[this.index] )
					return this.index;

				this.index = displayChars.IndexOf( this );
				return this.index;
			}
		}

		internal int OverallIndexInEdit
		{
			get
			{
				int sectionIndex = this.Section.Index;
				if ( sectionIndex < 0 )
					return -1;

				if ( sectionIndex == 0 )
					return this.Index;

				SectionBase prevSection = this.Section.PrevSection;
				if ( prevSection == null )
					return this.Index;

				DisplayCharBase lastDisplayChar = prevSection.LastDisplayChar;
				// The overall index is the last char of the previous section plus one, plus this
				// char's own index. For example, if the previous section ends at overall index 4
				// and this is index 2 in its section, the result is 7. The recursion walks back
				// one section at a time, so the cost grows with the number of sections.
				return ( ( lastDisplayChar == null ) ? 0 : ( lastDisplayChar.OverallIndexInEdit + 1 ) ) + this.Index;
			}
		}

		internal bool IsEmpty
		{
			get
			{
				return IsCharEmpty( this.Char );
			}
		}

		internal static bool IsCharEmpty( char value )
		{
			return value=='\0';
		}

		internal bool IsSelected
		{
			get
			{
				EditorWithMask maskedEdit = this.MaskedEdit;
				if ( maskedEdit != null )
				{
					EditorWithMaskEmbeddableUIElement maskedEditElementBeingEdited = maskedEdit.MaskedEditElementBeingEdited;
					if ( maskedEditElementBeingEdited != null && maskedEditElementBeingEdited.MaskInfo == this.MaskInfo )
					{
						EditInfo editInfo = maskedEditElementBeingEdited.EditInfo;
						if ( editInfo != null )
						{
							int overallIndexInEdit = this.OverallIndexInEdit;
							int selectionStart = editInfo.SelectionStart;
							// Selection is a half-open range: a char at SelectionStart +
							// SelectionLength is not selected, so a zero-length selection selects
							// nothing.
							return overallIndexInEdit >= selectionStart
								   && overallIndexInEdit < selectionStart + editInfo.SelectionLength;
						}
					}
				}

				return false;
			}
		}

		internal bool DrawSelected
		{
			get
			{
				return this.IsSelected ? this.MaskInfo.IsBeingEditedAndFocused : false;
			}
		}

		#endregion Internal Properties
		
		#region Appearance

		/// <summary>
		/// Gets/Sets the appearance of this <see cref="DisplayCharBase"/>.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.appearanceHolder.Appearance;
			}
			set
			{
				if ( this.appearanceHolder == null
					 || !this.appearanceHolder.HasAppearance
					 || value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates if an appearance has been assigned to <see cref="DisplayCharBase.Appearance"/>. (read-only)
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearance
		{
			get
			{
				return ( this.appearanceHolder != null ) ? this.appearanceHolder.HasAppearance : false;
			}
		}

		private bool ShouldSerializeAppearance()
		{
			return this.HasAppearance ? this.appearanceHolder.ShouldSerialize() : false;
		}

		private void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		/// <summary>
		/// When overridden, allows respond to a property change notification sent 
		/// from a sub-object. The listener/owner of the sub object collection must 
		/// have overridden <see cref="SubObjectBase.SubObjectPropChanged"/>.
		/// </summary>
		/// <param name="info">Information about the sub-object prop change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			if ( this.HasAppearance && info.Source == this.appearanceHolder.RootAppearance )
				this.Section.DisplayChars.NotifyPropChange( PropertyIds.Appearance );
		}

		/// <summary>
		/// Releases resources.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.appearanceHolder != null )
			{
				this.appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion // Appearance
		
		#region InternalResolveAppearance

		internal void ResolveAppearance( ref AppearanceData appData,
										 ref AppearancePropFlags requestedProps,
										 EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement,
										 bool forceLiterals )
		{
			bool fontDataWasRequested = ( requestedProps & AppearancePropFlags.FontData ) != 0;

			// Clears a fixed set of flag bits that this method never resolves at the char level,
			// before any appearance merge runs; the literal mask value is kept as it stands.
			requestedProps &= ~(AppearancePropFlags)0x3E00008L;

            Infragistics.Win.AppStyling.ResolutionOrderInfo order = Infragistics.Win.AppStyling.StyleUtilities.GetResolutionOrder( maskedEditEmbeddableElement );

			if ( this.HasAppearance && order.UseControlInfo )
			{
				this.Appearance.MergeData( ref appData, ref requestedProps );

				// if we got all the appearance info from the display char return
				if ( requestedProps == 0 && !fontDataWasRequested )
					return;
			}

			// Don't include images or background colors when resolving the display char
			// appearance since these are only drawn at the outer level.
			AppearancePropFlags backgroundImageFlags = AppearancePropFlags.Image |
													   AppearancePropFlags.ImageBackground |
													   AppearancePropFlags.BackColor2 |
													   AppearancePropFlags.BackColorDisabled2 |
													   AppearancePropFlags.BackGradientStyle |
													   AppearancePropFlags.ImageBackgroundDisabled;

			// Background and image flags are hidden from every merge below and put back at the
			// end, so the caller still resolves them at the outer level.
			requestedProps = requestedProps & ~backgroundImageFlags;

			if ( this.IsEmpty )
				this.MaskedEdit.ResolvePromptCharAppearance( ref appData, ref requestedProps, maskedEditEmbeddableElement );

			// Font data is requested again here so that the section and control levels can fill in
			// font parts that the char appearance left out.
			if ( fontDataWasRequested )
				requestedProps |= AppearancePropFlags.FontData;

			this.Section.ResolveAppearance( ref appData, ref requestedProps, maskedEditEmbeddableElement, forceLiterals );

			// The selection back color is applied after the section resolve and its flag is
			// cleared, so later merges cannot overwrite it.
			if ( this.DrawSelected )
			{
				appData.BackColor = this.MaskInfo.SelectedTextBackColorResolved;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			requestedProps = requestedProps | backgroundImageFlags;
        }

		#endregion InternalResolveAppearance

		#region Filter

		internal char Filter( char c )
		{
			FilterType filterType = this.filterType;

			switch ( filterType )
			{
				case FilterType.Unchanged:
					break;
				case FilterType.LowerCase:
					c = char.ToLower(c, CultureInfo.CurrentCulture);
					break;
				case FilterType.UpperCase:
					c = char.ToUpper(c, CultureInfo.CurrentCulture);
					break;
			}

			return c;
		}

		#endregion Filter

		#region NextDisplayChar, PrevDisplayChar

		internal DisplayCharBase PrevDisplayChar
		{
			get
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection displayChars = this.Section.DisplayChars;
				if ( displayChars == null )
					return null;

				int index = this.Index;
				if ( index - 1 >= 0 )
					return displayChars[index - 1];

				SectionBase prevSection = this.Section.PrevSection;
				return ( prevSection == null ) ? null : prevSection.LastDisplayChar;
			}
		}

		internal DisplayCharBase NextDisplayChar
		{
			get
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection displayChars = this.Section.DisplayChars;
				if ( displayChars == null )
					return null;

				int index = this.Index;
				if ( 1 + index < displayChars.Count )
					return displayChars[ 1 + index ];

				SectionBase nextSection = this.Section.NextSection;
				return ( nextSection == null ) ? null : nextSection.FirstDisplayChar;
			}
		}

		internal DisplayCharBase NextEditableDisplayChar
		{
			get
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection displayChars = this.Section.DisplayChars;
				if ( displayChars == null )
					return null;

				int index		= this.Index + 1;
				int displayChars_Count = displayChars.Count;
				
				while ( index < displayChars_Count )
				{
					DisplayCharBase tempDisplayChar = displayChars[ index ];
					if ( tempDisplayChar != null && tempDisplayChar.IsEditable )
						return tempDisplayChar;

					index++;
				}

                EditSectionBase nextEditSection = this.Section.NextEditSection;

				if ( null != nextEditSection )
				{
					DisplayCharBase firstDisplayChar = nextEditSection.FirstDisplayChar;
					
					// The first char of the next edit section may be a literal, so the search goes
					// on from it through NextEditableDisplayChar.
					return ( firstDisplayChar.IsEditable )
						   ? firstDisplayChar : firstDisplayChar.NextEditableDisplayChar;
				}
				
				return null;
			}
		}

		internal DisplayCharBase NextFilledEditableDisplayChar
		{
			get
			{
				DisplayCharBase result = this;
				do
				{
					// Skips editable chars that hold '\0'. It returns null when no filled editable
					// char follows, and never returns this char itself.
					result = result.NextEditableDisplayChar;
				} while ( result != null && result.IsEmpty );

				return result;
			}
		}

		#endregion NextDisplayChar, PrevDisplayChar

		#region IncludeMethod

		/// <summary>
		/// Gets or sets a value that determines if the <see cref="DisplayCharBase.Char"/> value is included in the <see cref="UltraWinMaskedEdit.Value"/>
		/// while <see cref="EditorWithMask.DisplayMode"/> is set to <b>MaskMode.IncludeLiterals</b> and <b>MaskMode.IncludeLiteralsWithPadding</b>.
		/// </summary>
		public DisplayCharIncludeMethod IncludeMethod
		{
			get
			{
				return this.includeMethod;
			}

			set
			{
				if ( !Enum.IsDefined( typeof( DisplayCharIncludeMethod ), value ) )
					throw new ArgumentOutOfRangeException( Shared.SR.GetString("LER_ArgumentException_139"), (int)value, Shared.SR.GetString("LER_ArgumentException_140"));

				this.includeMethod = value;
			}
		}

		#endregion IncludeMethod

		#region GetChar

		internal char GetChar( MaskMode maskMode, 
							   char promptChar,
							   char padChar )
		{
			char resultChar	= this.Char;

			switch ( this.IncludeMethod )
			{
				case DisplayCharIncludeMethod.Never:
					return '\0';
				case DisplayCharIncludeMethod.Always:
				{
					// A char set to Always, when it sits just before a fraction part (for example
					// the decimal separator), is dropped when every fraction char gives '\0'. This
					// keeps a trailing separator out of the text when no fraction digit is
					// present.
					DisplayCharBase tempDisplayChar = this.NextDisplayChar;
					if ( tempDisplayChar != null && tempDisplayChar.Section is FractionPart )
					{
						FractionPart fraction = (FractionPart)tempDisplayChar.Section;

						bool allFractionDisplayCharsAreEmpty = true;
						int displayChars_Count = fraction.DisplayChars.Count;
						
						for ( int i = 0; i < displayChars_Count; i++ )
						{
							DisplayCharBase tempDisplayChar2 = fraction.DisplayChars[i];
							// The recursion uses the same mode and prompt and pad chars, so a
							// fraction char set to Never counts as empty.
							if ( tempDisplayChar2 != null && tempDisplayChar2.GetChar( maskMode, promptChar, padChar ) != '\0' )
							{
								allFractionDisplayCharsAreEmpty = false;
								break;
							}
						}

						if ( allFractionDisplayCharsAreEmpty )
							return '\0';
					}

					// return the char if it is not empty
					if ( resultChar != '\0' )
						return resultChar;

					// An empty Always char falls through to the mask-mode rules below, so it still
					// gets a prompt or pad char where the mode allows one.
					break;
				}
			}

			// check for literals and prompt chars depending on the mask mode
			char displayedChar = '\0';

			switch ( maskMode )
			{
				// Raw keeps only editable chars. Literals and empty slots give '\0'.
				case MaskMode.Raw:
				{
					if ( this.IsEditable )
						displayedChar = resultChar;
					break;
				}
				
				case MaskMode.IncludeLiterals:
				{
					displayedChar = resultChar;
					break;
				}
				
				// Prompt chars take the place of empty editable slots only. Literals give '\0' in
				// this mode.
				case MaskMode.IncludePromptChars:
				{
					if ( this.IsEditable )
					{
						displayedChar = resultChar;
						if ( displayedChar == '\0' )
							displayedChar = promptChar;
					}
					break;
				}
				
				case MaskMode.IncludeBoth:
				{
					displayedChar = resultChar;
					if ( displayedChar == '\0' )
						displayedChar = promptChar;
					break;
				}

				// Empty slots are filled with the pad char instead of the prompt char.
				case MaskMode.IncludeLiteralsWithPadding:
				{
					displayedChar = resultChar;
					if ( displayedChar == '\0' )
						displayedChar = padChar;

					break;
				}
			}

			return displayedChar;
		}

		internal char GetChar( MaskMode maskMode )
		{
			MaskInfo maskInfo = this.MaskInfo;
			return maskInfo == null ? this.Char : this.GetChar( maskMode, maskInfo.PromptChar, maskInfo.PadChar );
		}

		internal virtual char GetDrawChar()
		{
			MaskInfo maskInfo = this.MaskInfo;
			if ( maskInfo == null )
				return this.Char;

			// While being edited with focus, prompts and literals are always drawn, whatever the
			// display mode is.
			return maskInfo.IsBeingEditedAndFocused
				   ? this.GetChar( MaskMode.IncludeBoth )
				   : this.GetChar( maskInfo.DisplayMode );
		}

		#endregion // GetChar

		#region DrawComma

		internal virtual bool DrawComma
		{
			get
			{
				return false;
			}
		}

		#endregion // DrawComma

		#region Required

		internal bool Required
		{
			get
			{
				return this.required;
			}

			set
			{
				this.required = value;
			}
		}

		#endregion // Required

		#region Miscellaneous

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return ( this.Section == null ) ? null : this.Section.MaskedEdit;
			}
		}

		internal MaskInfo MaskInfo
		{
			get
			{
				return this.Section.MaskInfo;
			}
		}

		internal void EraseChar()
		{
			if ( this.IsEditable )
				this.Char = '\0';
		}

		internal virtual void InternalCopy( DisplayCharBase dest )
		{
			// A copy is only allowed between chars of exactly the same runtime type, because the
			// overrides cast the destination to their own type.
			if ( this.GetType() != dest.GetType() )
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_143"), Shared.SR.GetString("LE_ArgumentException_144") );

			// When this char has no appearance, an existing appearance on the destination is
			// reset, so the destination matches the source.
			if ( this.HasAppearance )
				dest.Appearance = this.Appearance;
			else if ( dest.HasAppearance )
				dest.ResetAppearance();

			dest.filterType		= this.filterType;
			dest.includeMethod	= this.includeMethod;
			dest.required		= this.required;
		}
		
		internal abstract DisplayCharBase InternalClone( SectionBase section );

		#endregion // Miscellaneous
		
		#region Member variables

		private FilterType				filterType;
		private DisplayCharIncludeMethod includeMethod;
		private SectionBase				section;
		private int						index		= -1;
		private bool					required	= false;

		private AppearanceHolder		appearanceHolder;

		#endregion // Member variables

		#region Abstract and Virtual Methods

		/// <summary>
		/// When overridden in a derived class, checks to see if a supplied char
		/// is legal. (read-only)
		/// </summary>
		public abstract bool MatchChar( char c );

		/// <summary>
		/// When overridden in a derived class, indicates is the DisplayChar is editable. (read-only)
		/// </summary>
		public abstract bool IsEditable
		{
			get;
		}

		/// <summary>
		/// When overridden in a derived class, sets/gets the char assigned 
		/// to this DisplayChar.
		/// </summary>
		public abstract char Char
		{
			get;
			set;
		}

		#endregion Abstract and Virtual Methods
	} // DisplayCharBase

	/// <summary>
	/// Abstract base used by all user editable DisplayChar classes.
	/// </summary>
	public abstract class InputCharBase : DisplayCharBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref="InputCharBase"/>.
		/// </summary>
		internal InputCharBase()
		{
		}
		
        internal InputCharBase( SectionBase section ) : base( section )
		{
		}

		#region Properties

		/// <summary>
		/// Indicates if this DisplayChar is editable. In this case it is always
		/// true.
		/// </summary>
		public override bool IsEditable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Sets/Gets the char assigned to this DisplayChar.
		/// </summary>
		public override char Char
		{
			get
			{
				return this.inputChar;
			}

			set
			{
				// '\0' means an empty slot. It is always accepted and skips the match check.
				if ( value != '\0' )
				{
					// if the char doesn't match then throw an exception
					if ( ! this.MatchChar( value ) )
						throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_47") );
				}

				// The filter is applied after the match, so the stored char follows the slot's
				// case rule, for example 'a' is stored as 'A' under UpperCase.
				if ( value != this.inputChar )
				{
					// filter the char
					this.inputChar = this.Filter( value );
				}
			}
		}

		#endregion // Properties

		#region Internal Methods

		internal override char GetDrawChar()
		{
			char result = base.GetDrawChar();

			if ( this.Char == '\0' )
			{
				NumberSection numberSection = this.Section as NumberSection;

				// When the sign is always shown and the value is not negative, the empty slot just
				// before the first filled char draws the plus sign in place of a prompt.
				if ( numberSection != null
					 && SignDisplayType.ShowAlways == numberSection.SignType
					 && ! numberSection.IsNegative )
				{
					DisplayCharBase firstFilledChar = numberSection.FirstFilledChar;
					DisplayCharBase signDisplayChar = ( firstFilledChar == null ) ? null : firstFilledChar.PrevDisplayChar;

					if ( this == signDisplayChar )
						result = numberSection.PlusSignChar;
				}
			}

			return result;
		}

		internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );

			InputCharBase dest2 = (InputCharBase)dest;
			dest2.inputChar = this.inputChar;
		}
        #endregion // Internal Methods

        #region Member variables

        private char inputChar;

		#endregion // Member variables
	} // InputCharBase

	/// <summary>
	/// LiteralChar - DisplayChar that represents a constant char
	/// </summary>
	internal class LiteralChar : InputCharBase
	{
        #region Constructors

        /// <summary>
		/// Constructor
		/// </summary>
		internal LiteralChar( char literal ) : base()
		{
			this.literal = literal;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		internal LiteralChar( char literal, SectionBase section ) : base( section )
		{
			this.literal = literal;
		}
		
		#endregion // Constructors

		#region Member Functions

		/// <summary>
		/// Checks to see if the input char is the literal
		/// </summary>
		public override bool MatchChar( char c )
		{
			// Both sides go through the filter, so under an upper or lower case filter the literal
			// matches typed input in either case.
			return this.Filter( c ) == this.Filter( this.literal );
		}

		#endregion // Member Functions

		#region Properties

		/// <summary>
		/// Indicates if the DisplayChar is editable.
		/// </summary>
		public override bool IsEditable
		{
			get
			{
				return false; 
			}
		}
		
		/// <summary>
		/// Gets the literal char
		/// </summary>
		public override char Char
		{
			get
			{
				return this.literal; 
			}

			set
			{
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_48") ); 
			}
		}

		#endregion // Properties

		#region Internal Methods

		internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );
			
			LiteralChar literalDest = (LiteralChar)dest;
			literalDest.literal = this.literal;
		}

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			LiteralChar literal = new LiteralChar( this.literal, section );
			this.InternalCopy( literal );
			return literal;
		}

		#endregion Internal Methods

		#region Member variables
		
		/// <summary>
		/// The constant char
		/// </summary>
		protected char literal;

		#endregion // Member variables
	} // LiteralChar

	/// <summary>
	/// DecimalSeperatorChar - Special literal used to resolve localized decimal seperator for Numeric masks.
	/// </summary>
	internal sealed class DecimalSeperatorChar : LiteralChar
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal DecimalSeperatorChar( char decimalSeperatorChar ) : base( decimalSeperatorChar )
		{
		}

		#region Properties

		/// <summary>
		/// Overrides the Char property to return the resolved decimal seperator char.
		/// </summary>
		public override char Char
		{
			get
			{
				return ( null != this.Section )
					   ? this.Section.DecimalSeperatorChar : base.Char;
			}

			set
			{
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_48") ); 
			}
		}

		#endregion // Properties

		#region Member Functions
		/// <summary>
		/// Overrides the MatchChar function to return true for the resolved decimal
		/// seperator char.
		/// </summary>
		public override bool MatchChar( char c )
		{
			// The section's resolved decimal separator is accepted as well as the stored literal,
			// so either char passes.
			if ( c == this.Section.DecimalSeperatorChar )
				return true;

			return base.MatchChar( c );
		}
		#endregion // Member Functions

		
		#region InternalClone

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			// Built without a section and attached only after the copy, matching the order used by
			// this type's constructor.
			DecimalSeperatorChar decimalSeperatorChar = new DecimalSeperatorChar( this.literal );
			this.InternalCopy( decimalSeperatorChar );
			decimalSeperatorChar.Initialize( section );
			return decimalSeperatorChar;
		}

		#endregion // InternalClone

	} // DecimalSeperatorChar

	/// <summary>
	/// DigitChar - character that matches only digits (0-9).
	/// </summary>
	public class DigitChar : InputCharBase
	{

        #region Constructors

        /// <summary>
		/// Constructor
		/// </summary>
		internal DigitChar()
		{
		}
		
		internal DigitChar( SectionBase section ) : base( section )
		{
		}

		#endregion // Constructors

		#region Member Functions

		/// <summary>
        /// Checks to see if the input char is a digit.
		/// </summary>
		public override bool MatchChar( char c )
		{
			NumberSection numberSection = this.Section as NumberSection;
			
			if ( numberSection != null )
			{
				// Sign chars are only considered when the section allows negative values, either
				// through MinValue or through the converted minimum that includes the fraction
				// part.
				if ( numberSection.MinValue < 0
				 	 || numberSection.lastConvertedMinValWithFractionPart < 0 )
				{
					char plusSignChar	= numberSection.PlusSignChar;
					char minusSignChar	= numberSection.MinusSignChar;
					
					if ( plusSignChar == c || minusSignChar == c )
					{
						if ( !numberSection.IgnoreStrictSignChecking )
						{
							int count = numberSection.DisplayChars.Count;

							// This scans up to and including this slot. A sign is refused if any
							// char before it holds a non-sign char that is not selected, so the
							// sign can only go in front of the digits.
							for ( int i = 0; i < count; i++ )
							{
								DisplayCharBase displayChar = numberSection.DisplayChars[i];
								char charAlias = displayChar.Char;

								// Once we find a non-empty display char, return depending on where it is
								if ( !DisplayCharBase.IsCharEmpty( charAlias ) )
								{
									// If the char is selected, allow it
									if ( displayChar.IsSelected )
										return true;

									if ( plusSignChar != charAlias
										 && minusSignChar != charAlias )
									{
										// If the user cannot enter a valid char based on our qualification, return false
										return false;
									}
								}

								if ( displayChar == this )
									break;
							}
						}

						// Sign chars pass here even though they are not digits. The Char setter
						// stores them in a DigitChar slot.
						return true;
					}
				
					if ( char.IsDigit(c) )
					{
						if ( !numberSection.IgnoreStrictSignChecking )
						{
							int index = this.Index;
							
							if ( index >= 0 ) // Safety Check
							{
								int count = numberSection.DisplayChars.Count;
	                            bool isInEditMode = this.MaskedEdit.IsInEditMode | this.MaskedEdit.IsEnteringEditMode;
								int selectionStart, selectionEnd;
								
								if ( isInEditMode && this.MaskedEdit.HasEditInfo )
								{
									selectionStart = this.MaskedEdit.SelectionStart;
									// selectionEnd is inclusive, so when nothing is selected it
									// equals selectionStart - 1 and hasSelection is false.
									selectionEnd = selectionStart + this.MaskedEdit.SelectionLength - 1;
								}
								else
								{
									// Outside edit mode, 0..0 counts as a one-char selection at
									// index 0.
									selectionStart = 0;
									selectionEnd = 0;
								}
								
								bool hasSelection = selectionEnd >= selectionStart;

								// A digit may not go before a sign char that sits later in the
								// section, unless the selection covers that sign and so will
								// replace it.
								for ( int i = index + 1; i < count; i++ )
								{
									DisplayCharBase displayChar = numberSection.DisplayChars[i];

									if ( null != displayChar )
									{
										char charAlias = displayChar.Char;

										if ( !DisplayCharBase.IsCharEmpty( charAlias ) )
										{
											if ( plusSignChar == charAlias
												 || minusSignChar == charAlias )
											{
												// a sign char follows this digit char and is not selected, so disallow
												if ( ! hasSelection
													 || i < selectionStart
													 || i > selectionEnd )
												{
													return false;
												}
											}
										}
									}
								}
								
								// The first char is a special case
								if ( index == 0 )
								{
									// A sign already held in the first slot is not replaced by a
									// digit.
									if ( this.Char == minusSignChar || this.Char == plusSignChar )
									{
										return false;
									}
								}
							}
						}

						return true;
					}
				}
			}

			// Outside a signed number section, only digits pass. The filter runs first, although
			// case does not change digits.
			return char.IsDigit( this.Filter(c) );
		}

		// Determines if a comma char should be included.
		// Currently this is only called from DrawComma.
		internal virtual bool ShouldIncludeComma( MaskMode displayMode )
		{
			if ( !this.HasComma )
				return false;

			// cast to numbersection
			NumberSection numberSection = this.Section as NumberSection;
            
			if ( numberSection == null )
				return false;

			char thisChar = this.Char;

			// only return true if there is a char and it isn't
			// either the plus or minus sign
			if ( thisChar == '\0' )
				return false;

			if ( numberSection.MinusSignChar == thisChar || numberSection.PlusSignChar == thisChar )
				return false;

			switch ( displayMode )
			{
				case MaskMode.IncludeLiteralsWithPadding:
				// Raw and IncludePromptChars leave out literals, so separators are left out in
				// those modes too.
				case MaskMode.IncludeLiterals:
				case MaskMode.IncludeBoth:
					return true;
				default:
					break;
			}

			return false;
		}

		#endregion // Member Functions

		#region Properties 

		// Determines if a comma char should be drawn.
		internal override bool DrawComma
		{
			get
			{
				if( this.MaskInfo == null )
					return false;

				// The separator follows the same rule as the drawn text: IncludeBoth while being
				// edited with focus, otherwise the display mode.
				return this.HasComma
						? this.ShouldIncludeComma( this.MaskInfo.IsBeingEditedAndFocused
													? MaskMode.IncludeBoth
													: this.MaskInfo.DisplayMode )
						: false;
			}
		}


		#region HasComma

		internal bool HasComma
		{
			get
			{
				return this.hasComma;
			}

			set
			{
				this.hasComma = value;
			}
		}

		#endregion // HasComma
		
		#endregion // Properties

		#region Internal Methods

		internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );

			DigitChar digitChar = (DigitChar)dest;
			digitChar.hasComma = this.hasComma;
		}

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			DigitChar digitChar = new DigitChar( section );
			this.InternalCopy( digitChar );
			return digitChar;
		}

		#endregion Internal Methods

		#region Member variables
		private bool hasComma = false;
		#endregion // Member variables
	} // DigitChar

	/// <summary>
	/// Specifies that only a letter may be entered in A InputChar.
	/// </summary>
	/// <remarks>
	/// <p class="body">Letter matches the will match the Maskchar 'L'.  The operation of the Letter DisplayChar depends on the current CultureInfo.  Not all letters defined in Unicode will be recognized by the underlying Operating System.  As a result it is important to note that no guarentee can be made regarding identification of letters outside of the Latin, and Cyrillic alphabets.  For languages that adhere to either (or both) of these alphabets should work without regard to the user's OS.  Local and Japanese OS versions are known to support CJK characters.  When in doubt simply hold down the MASK ALT key and Tab to activate the MASK panel and View your character in the current font, with its current status.</p>
	/// <p class="body">When IMEMode is set to 'IME Disable' and a CJK is not supported those characters will be displayed as boxes (□)in most controls.  In UltraWinMaskedEdit controls a Question Mark character (?) will be displayed instead.  However, these characters produced from the keyboard will not match the Letter DisplayChar.</p>
	/// </remarks>
	/// <seealso cref="AlphaChar"/>
	/// <seealso cref="AlphaNumericChar"/>
	/// <seealso cref="DigitChar"/>
	/// <seealso cref="KeyboardAndForeignChar"/>
	/// <seealso cref="KeyboardChar"/>
	/// <seealso cref="UltraWinMaskedEdit.MaskInput"/>
	public sealed class AlphaChar : InputCharBase
	{
        #region Constructors

        /// <summary>
		/// Initializes a new instance of <see cref="AlphaChar"/>.
		/// </summary>
		internal AlphaChar()
		{
		}
		
		internal AlphaChar( SectionBase section ) : base( section ) { }

		#endregion // Constructors

		#region Member Functions

		/// <summary>
		/// Checks to see if the input char matches this class of DisplayChar.
		/// <seealso cref="AlphaChar"/>
		/// </summary>
		/// <param name="c">Character to be tested.</param>
		/// <returns>true if the input char is an alphabetic character; otherwise the return value is false.</returns>
		/// <remarks>
		/// <p class="body"><see cref="System.Char.IsLetter(char)"/> is used to determine if an input character is a Letter.  The operation of the AlphaChar DisplayChar depends on the current CultureInfo.</p>
		/// </remarks>
		public override bool MatchChar( char c )
		{
			char newChar = this.Filter( c );
			return ( char.IsLetter( newChar ) );
		}

		#endregion // Member Functions
		#region Internal Methods

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			AlphaChar AlphaChar = new AlphaChar( section );
			this.InternalCopy( AlphaChar );
			return AlphaChar;
		}

		#endregion Internal Methods
	} // AlphaChar

	/// <summary>
	/// Specifies that only alphanumeric characters are allowed.
	/// </summary>
	/// <seealso cref="AlphaChar"/>
	/// <seealso cref="AlphaNumericChar"/>
	/// <seealso cref="DigitChar"/>
	/// <seealso cref="KeyboardAndForeignChar"/>
	/// <seealso cref="KeyboardChar"/>
	/// <seealso cref="UltraWinMaskedEdit.MaskInput"/>
	public sealed class AlphaNumericChar : InputCharBase
	{
        #region Constructors

        /// <summary>
		/// Initializes a new instance of <see cref="AlphaNumericChar"/>.
		/// </summary>
		internal AlphaNumericChar()
		{
		}
		internal AlphaNumericChar( SectionBase section ) : base( section ) { }

		#endregion // Constructors
 
		#region Member Functions

		/// <summary>
		/// Checks to see if the input char matches this class of DisplayChar.
		/// <seealso cref="AlphaNumericChar"/>
		/// </summary>
		/// <param name="c">Character to be tested.</param>
		/// <returns>true if the input char is an alphabetic or numeric character; otherwise the return value is false.</returns>
		/// <remarks>
		/// <p class="body"><see cref="System.Char.IsLetterOrDigit(char)"/> is used to determine if an input is a Letter or a digit. </p>
		/// </remarks>
		public override bool MatchChar( char c )
		{
			char newChar = this.Filter( c );
			return ( char.IsLetterOrDigit( newChar ) );
		}

		#endregion // Member Functions
		#region Internal Methods

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			AlphaNumericChar     alphaNumericChar = new AlphaNumericChar( section );
			this.InternalCopy( alphaNumericChar );
			return alphaNumericChar;
		}

		#endregion Internal Methods

	} // AlphaNumericChar

	/// <summary>
	/// KeyboardAndForeignChar - allows entry of any keyboard or alpha char except control char. Same as KeyboardChar, except alpha chars outside
	/// the basic keyboard are also allowed (e.g., &#149;,&#247;,&#247;,&#129;,&#65313;,&#224;,&#65203;,&#165;,&#160;,&#2018;)
	/// </summary>
	internal sealed class KeyboardAndForeignChar : InputCharBase
	{
        #region Constructors

        /// <summary>
		/// Instantiates a new instance of the <see cref="KeyboardAndForeignChar"/> class.
		/// </summary>
		internal KeyboardAndForeignChar()
		{
		}
		
		internal KeyboardAndForeignChar( SectionBase section ) : base( section ) { }

		#endregion // Constructors
		
		#region Member Functions

		/// <summary>
		/// Determines if the supplied character is printable. 
		/// </summary>
		/// <param name="c">Character to be tested.</param>
		/// <returns>True, if the character is neither a control char nor the 127 ASCII char.</returns>
		public override bool MatchChar( char c )
		{
			char newChar = this.Filter( c );
			
			int c_As_Int = newChar;

			// Accepts any char above 31 except 127 (DEL), including non-ASCII chars. The test uses
			// the filtered char.
			if ( c_As_Int > 31 && c_As_Int != 127)  /* ctrl char or the 127 ASCII char */
				return true;
			
			return false;
		}

		#endregion Member Functions
		#region Internal Methods

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			KeyboardAndForeignChar     keyboardAndForeignChar = new KeyboardAndForeignChar( section );
			this.InternalCopy( keyboardAndForeignChar );
			return keyboardAndForeignChar;
		}

		#endregion // InternalClone

	} // KeyboardAndForeignChar

	/// <summary>
	/// Represents a strongly typed collection of <see cref="DisplayCharBase"/> objects.
	/// </summary>
	public class DisplayCharsCollection : SubObjectsCollectionBase
	{
        #region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		internal DisplayCharsCollection()
        {
        }

		internal DisplayCharsCollection( SectionBase section )
		{
			this.section = section;
		}

		#endregion // Constructor

		#region Base overrides
 
		/// <summary>
		/// Gets the default initial capacity.
		/// </summary>
		protected override int InitialCapacity
	{
		get
		{
			return 5;
		}
	}

		/// <summary>
		/// Gets a value indicating if the caller can modify the collection.
		/// </summary>
		public override bool IsReadOnly
		{
			// we don't want the user to add/remove static text fields so
			// we make this property return true
			get
			{
				return true;
			}
		}

		#endregion // Base overrides

		internal void Add( DisplayCharBase displayChar )
		{
			// The cached array must be dropped before every change, or the indexer and Count would
			// return stale contents.
			this.cachedArray = null;
			this.InternalAdd( displayChar );
			displayChar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		/// <summary>
		/// Gets the <see cref="DisplayCharBase"/> object at the specified index position.
		/// </summary>
		public DisplayCharBase this[int index]
		{
			// Use the cached array to access elements.
			get 
			{
				if ( null == this.cachedArray )
					this.cachedArray = (DisplayCharBase[])this.List.ToArray( typeof( DisplayCharBase ) );
					
				return this.cachedArray[ index ];
			}
		}

		/// <summary>
		/// When overridden, allows respond to a property change notification sent from a sub-object. The listener/owner of the sub object collection must have overridden <see cref="ObjectBase.SubObjectPropChanged"/>.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			if ( info.Source is DisplayCharBase
				 && null != this.section )
			{
				// A char change is raised through the collection's own notification as a
				// DisplayChar property change.
				this.section.DisplayChars.NotifyPropChange( PropertyIds.DisplayChar );
			}
		}


		internal void Clear()
		{
			// Reset the cachedArray.
			this.cachedArray = null;
			
			// Handlers are unhooked before the clear, while the items can still be reached through
			// the indexer.
			for ( int i = 0, count = this.Count; i < count; i++ )
				this[ i ].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();
			this.cachedArray = null;
		}

        /// <summary>
		/// Releases resources.
		/// </summary>
		protected override void OnDispose()
		{
			this.Clear();
			base.OnDispose();
		}

		internal DisplayCharsCollection InternalClone( SectionBase section )
		{
			DisplayCharsCollection displayCharsCollection = new DisplayCharsCollection( section );
			for ( int i = 0, count = this.Count; i < count; i++ )
				displayCharsCollection.Add( this[i].InternalClone( section ) );

			return displayCharsCollection;
		}

		/// <summary>
		/// Copies the elements of the collection to an <see cref="System.Array"/>, starting at a particular <see cref="System.Array"/> index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from the collection. The <see cref="System.Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying begins.</param>
		/// <remarks>
		/// <p class="body">CopyTo copies the elements of the collection to an <see cref="System.Array"/>, starting at the specified destination index in the <see cref="System.Array"/>.</p>
		/// <p class="body">This method assumes that the target array is large enough to hold all of the elements in the collection, starting at the specified index.</p>
		/// </remarks>
		public void CopyTo(DisplayCharBase[] array, int arrayIndex)
		{
			base.CopyTo( array, arrayIndex );
		}

		/// <summary>
        /// Gets the count of this collection.
		/// </summary>
		public override int Count
		{
			get
				{
                // Count uses the cached array when one exists, so Count and the indexer agree
                // between changes.
                if ( null != this.cachedArray )
                    return this.cachedArray.Length;

					return base.Count;
				}
		}

        #region Member Variables

		// Cached array of the display chars for fast indexed access.
		private DisplayCharBase[] cachedArray;
		private SectionBase  section;
		
		#endregion // Member Variables
	} // DisplayCharsCollection
} // namespace Infragistics.Win.UltraWinMaskedEdit
