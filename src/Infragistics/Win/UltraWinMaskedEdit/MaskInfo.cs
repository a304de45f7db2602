/*
 * Binds one EditorWithMask to one owner and context pair, reads the mask, the three mask modes,
 * the data type and the format settings from the owner, and lazily parses the resolved mask into a
 * SectionsCollection that holds the edited characters. InternalRefreshValue pushes an owner value
 * into those sections and reports whether the visible text changed, and GetDisplayText reads the
 * result back as null text, formatted text or masked text. Min/max constraints, culture characters
 * and measured character rectangles are each cached here, and each cache has its own reset call.
 * MaskEmbeddableOwner answers owner queries with a fixed mask and format provider, so a MaskInfo
 * can work without a real owner.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region MaskInfo class

	internal class MaskInfo : SubObjectBase
	{
		#region Private Vars

        internal const int ITALIC_CHAR_SLACK = 2;

        /// <summary>
        /// Each thread gets its own dictionary, so the lookups and inserts in IsMaskModeDefined
        /// need no locking. The field starts null on every thread, which is why the
        /// VerifiedMaskModes getter creates it on demand.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<MaskMode, bool> verifiedMaskModes;

		/// <summary>
		/// Owner and context are passed to every owner query in this class. Initialize can replace
		/// both after construction.
		/// </summary>
		private EmbeddableEditorOwnerBase		owner;
		private object							ownerContext;

		private EditorWithMask					maskEditor			= null;

		private string							inputMask			= null;

		private MaskMode						displayMode			= EditorWithMask.DEFAULT_DISPLAY_MODE;
		private MaskMode						dataMode            = EditorWithMask.DEFAULT_DATA_MODE;
		private MaskMode						clipMode			= EditorWithMask.DEFAULT_CLIP_MODE;

		private Type							dataType			= null;
		private string							format				= null;
		private IFormatProvider					formatProvider		= null;

		private SectionsCollection				sections			= null;

		/// <summary>
		/// Holds the mask text that the current sections were parsed from. CreateSections compares
		/// the resolved mask against it so it can skip parsing again.
		/// </summary>
		private string							lastParsedInputMask = null;
		/// <summary>
		/// While this is true, IsBeingEditedAndFocused reports false even if the control has focus.
		/// </summary>
		internal bool							transitingIntoEditModeInMouseDown = false;
		internal Point							transitingIntoEditModeInMouseDownMousePoint = Point.Empty;

		/// <summary>
		/// The validity flags are kept apart from the values because null is a legitimate cached
		/// answer, for example an owner with no minimum. A null value alone therefore cannot mean
		/// "not fetched yet".
		/// </summary>
		private object							cached_minValue		= null;
		private object							cached_maxValue		= null;
		private object							cached_minExclusive	= null;
		private object							cached_maxExclusive = null;
		private bool							is_cached_minValue_Valid = false;
		private bool							is_cached_maxValue_Valid = false;
		private bool							is_cached_minExclusive_Valid = false;
		private bool							is_cached_maxExclusive_Valid = false;
			
		/// <summary>
		/// Maps a neutral character such as '.' to its culture-specific form. GetCachedCultureChar
		/// fills it lazily, and Initialize discards it.
		/// </summary>
		private Dictionary<char, char>			cultureChars		= null;
		/// <summary>
		/// Together with the sections instance below, this lets InternalRefreshValue skip a repeat
		/// call that has the same value. OwnerDataValue also exposes this value to readers.
		/// </summary>
		private object							internalRefreshValue_lastSetValue = null;
		private SectionsCollection				internalRefreshValue_lastSections = null;

        /// <summary>
        /// When true, the next GetDisplayCharRegions call rebuilds rects. The rects list holds one
        /// rectangle per drawn character across all sections, in order.
        /// </summary>
        private bool rectsDirty = true;
        private List<Rectangle> rects;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Uses the editor's ExpectedType as the data type when it is set, and otherwise asks the
		/// owner for it. Then it validates the modes and the type and throws before any format
		/// information is read.
		/// </summary>
		internal MaskInfo(EditorWithMask maskEditor, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			if (maskEditor == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_65"), SR.GetString("LE_ArgumentNullException_66"));

			if (owner == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_67"), SR.GetString("LE_ArgumentNullException_68"));

			this.maskEditor         = maskEditor;
			this.owner				= owner;
			this.ownerContext		= ownerContext;

			this.dataType			= this.MaskEditor.ExpectedType;

			if (this.dataType == null)
			{
                this.dataType = owner.GetDataType(this.OwnerContext);
			}

			// The owner fills the mask and all three modes through out parameters. Its boolean
			// return value is ignored.
			this.owner.GetMaskInfo(this.ownerContext,
				out this.inputMask,
				out this.dataMode,
				out this.displayMode,
				out this.clipMode);

			
			// Each mode must be a named MaskMode value. An arbitrary integer cast to MaskMode
			// fails here with InvalidEnumArgumentException.
			if (!MaskInfo.IsMaskModeDefined(this.dataMode))
				throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_58"), (int)this.dataMode, typeof(MaskMode));

			if (!MaskInfo.IsMaskModeDefined(this.clipMode))
				throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_59"), (int)this.clipMode, typeof(MaskMode));

			if (!MaskInfo.IsMaskModeDefined(this.displayMode))
				throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_60"), (int)this.displayMode, typeof(MaskMode));

			if (null == this.dataType)
				throw new Exception(SR.GetString("LE_Exception_56"));

			if (!(EditorWithMask.SupportsDataType(this.dataType)))
			{
				StringBuilder message = new StringBuilder(SR.GetString("LE_Exception_57"));

				// The extra text is added only when a DataFilter is set and ExpectedType is null,
				// which means the rejected type came from the owner.
				if (this.MaskEditor.DataFilter != null && this.MaskEditor.ExpectedType == null)
				{
					message.Append(" ");
					message.Append(SR.GetString("LE_Exception_ExpectedType_AddOn"));
				}

				throw new Exception(message.ToString());
			}

			owner.GetFormatInfo(OwnerContext,
				out this.format,
				out this.formatProvider);


		}

        #endregion //Constructor

		#region ClearCachedMinMaxValues

		/// <summary>
		/// Resets each value together with its flag, so the next read of MinValue, MaxValue,
		/// MinExclusive or MaxExclusive queries the owner again.
		/// </summary>
		internal void ClearCachedMinMaxValues()
		{
			this.cached_minValue = null;
			this.cached_maxValue = null;

			this.cached_minExclusive = null;
			this.cached_maxExclusive = null;

			this.is_cached_minValue_Valid = false;
			this.is_cached_maxValue_Valid = false;

			this.is_cached_minExclusive_Valid = false;
			this.is_cached_maxExclusive_Valid = false;
		}
		#endregion //ClearCachedMinMaxValues

		#region Initialize

		/// <summary>
		/// Rebinds this instance to a new owner, context and settings without the checks the
		/// constructor performs. The input mask, the format provider, the sections and the min/max
		/// caches are left as they were.
		/// </summary>
		internal void Initialize(EmbeddableEditorOwnerBase owner, 
			object ownerContext,
			MaskMode displayMode,
			MaskMode clipMode,
			MaskMode dataMode,
			Type dataType,
			string format)
		{
			this.owner = owner;
			this.ownerContext = ownerContext;

			this.dataType = dataType;
			this.displayMode = displayMode;
			this.clipMode = clipMode;
			this.dataMode = dataMode;
			this.format = format;

			// reset the cultureChars so the symbols are resolved again
			this.cultureChars = null;
		}
        #endregion //Initialize

        #region IsMaskModeDefined

        /// <summary>
        /// Memoizes Enum.IsDefined per thread. For example, the first check of IncludeBoth runs the
        /// reflection call and stores true, and later checks are a single dictionary lookup.
        /// </summary>
        internal static bool IsMaskModeDefined(MaskMode mode)
        {
            bool cachedResult;
            if (!VerifiedMaskModes.TryGetValue(mode, out cachedResult))
            {
                cachedResult = Enum.IsDefined(typeof(MaskMode), mode);
                VerifiedMaskModes.Add(mode, cachedResult);
            }
            return cachedResult;
        }
        #endregion //IsMaskModeDefined

        #region ShouldDisplayAsNullText

        /// <summary>
        /// While the element is being edited, null text is shown only when
        /// DisplayNullTextWhenNotFocused is true and the control exists but lacks focus; the owner
        /// must also supply null text and the raw text must be empty. When not being edited, null
        /// text is shown for a null or DBNull last value, except in design mode.
        /// </summary>
        internal bool ShouldDisplayAsNullText()
        {
            Control control = this.Owner.GetControl(this.OwnerContext);
            bool beingEdited = this.IsBeingEdited;

            if (beingEdited && 
                (this.MaskEditor.DisplayNullTextWhenNotFocused == false ||
                control == null || 
                control.Focused))
            {
                return false;
            }

            string nullText = "";
            bool hasNullText = this.Owner.GetNullText(this.ownerContext, out nullText);

            if (hasNullText)
            {
                if (beingEdited)
                {
                    // A null raw string does not count as empty; only a zero-length result makes
                    // this return true.
                    string rawText = this.MaskEditor.GetText(MaskMode.Raw); // use raw to get data only
                    if (rawText != null && rawText.Length <= 0)
                        return true;
                }
                else
                {
                    // This is the value last passed to InternalRefreshValue, not a fresh read from
                    // the owner.
                    object dataValue = this.OwnerDataValue;
                    if (dataValue == null || dataValue is DBNull)
                    {
                        if (this.DesignMode)
                            return false;

                        return true;
                    }
                }
            }
            
            return false;
        }

        #endregion // ShouldDisplayAsNullText

        #region SelectedTextBackColorResolved

        /// <summary>
        /// Looks the color up in the editor's StylePropertyCache for this owner and context. On a
        /// miss, it computes and stores a value from the editor's SelectedTextBackColor, passing
        /// Color.Empty and SystemColors.Highlight as the other arguments. The cast assumes a Color
        /// was stored.
        /// </summary>
        internal Color SelectedTextBackColorResolved
        {
			get
			{
				object objValue;
				if (this.maskEditor.StylePropertyCache.GetCachedProperty(
					this.Owner, 
					this.OwnerContext,
					(int)StylePropertyMask.SelectedTextBackColor,
					out objValue) == false)
				{
					objValue = this.maskEditor.StylePropertyCache.CachePropertyValue(
						this.Owner,
						this.OwnerContext,
						(int)StylePropertyMask.SelectedTextBackColor,
						this.MaskEditor.SelectedTextBackColor,
						Color.Empty,
						SystemColors.Highlight);
				}

				return (Color)objValue;
			}
		}

		#endregion //SelectedTextBackColorResolved
    
		#region SelectedTextForeColorResolved

		/// <summary>
		/// Works like SelectedTextBackColorResolved, but uses the SelectedTextForeColor slot and
		/// passes SystemColors.HighlightText.
		/// </summary>
		internal Color SelectedTextForeColorResolved
		{
			get
			{
				object objValue;
				if (this.maskEditor.StylePropertyCache.GetCachedProperty(
					this.Owner, 
					this.OwnerContext,
					(int)StylePropertyMask.SelectedTextForeColor,
					out objValue) == false)
				{
					objValue = this.maskEditor.StylePropertyCache.CachePropertyValue(
						this.Owner,
						this.OwnerContext,
						(int)StylePropertyMask.SelectedTextForeColor,
						this.MaskEditor.SelectedTextForeColor,
						Color.Empty,
						SystemColors.HighlightText);
				}

				return (Color)objValue;
			}
		}

		#endregion //SelectedTextForeColorResolved

		#region DirtyCachedValue

		/// <summary>
		/// After this, the next InternalRefreshValue call reapplies even an equal value, and
		/// OwnerDataValue returns null until that call.
		/// </summary>
		internal void DirtyCachedValue()
		{
			this.internalRefreshValue_lastSections = null;
			this.internalRefreshValue_lastSetValue = null;
		}
		#endregion //DirtyCachedValue

		#region InternalRefreshValue

		/// <summary>
		/// Returns false when there are no sections, when the same value is sent to the same
		/// sections instance, or when the text does not change. A null value, or a value whose
		/// conversion throws, erases all characters. Returns true only when the IncludeBoth text
		/// differs from what it was before the call.
		/// </summary>
		internal bool InternalRefreshValue(object dataValue)
		{
			if (null == this.Sections)
				return false;

			// Runs before the early return, so every call that has sections makes the min/max
			// limits be fetched again.
			this.ClearCachedMinMaxValues();

			object value = dataValue;

			// The sections are compared by reference, so a newly created collection forces the
			// value to be reapplied. A null last value never matches, so null input is processed
			// on every call.
			if (this.internalRefreshValue_lastSections == this.Sections &&
				this.internalRefreshValue_lastSetValue != null &&
				this.internalRefreshValue_lastSetValue.Equals(value))
			{
				// The value has not changed so we don't need to re-run it through the sections.
				return false;
			}

			// Recorded before the value is applied, so a value whose conversion throws still
			// becomes the last value and is skipped next time.
			this.internalRefreshValue_lastSections = this.Sections;
			this.internalRefreshValue_lastSetValue = value;

            // IncludeBoth is used so that changes to literals and prompts count as a change, not
            // only changes to the data.
            string prevText = EditorWithMask.GetText(this.Sections, MaskMode.IncludeBoth, this);

			if (null != value)
			{
				try
				{
					EditorWithMask.SetDataValue(this.Sections, this.DataType, value, this);
				}
				catch (Exception)
				{
					this.EraseAllChars();
				}
			}
			else
			{
				this.EraseAllChars();
			}

            string newText = EditorWithMask.GetText(this.Sections, MaskMode.IncludeBoth, this);

			// string.Compare returns 0 when both strings are null, and it is case-sensitive under
			// the current culture. For example, "ab" versus "AB" counts as changed.
			if ((prevText == null && newText == null) 
                || string.Compare(newText, prevText, false, System.Globalization.CultureInfo.CurrentCulture) == 0)
				return false;
        
			return true;
        }

		#endregion

		#region MaskEditor

		internal EditorWithMask MaskEditor 
		{ 
			get { return this.maskEditor; }
		}	

		#endregion //MaskEditor

		#region Owner

		internal EmbeddableEditorOwnerBase Owner 
		{ 
			get { return this.owner; }
		}	

		#endregion //Owner

		#region OwnerContext

		internal object OwnerContext
		{
			get { return this.ownerContext; }
		}

		#endregion

		#region Public methods


		#region ResolveMaskLiteralsAppearance

		/// <summary>
		/// Both overloads forward to the editor, adding this instance's owner and context. The
		/// second overload also reports whether a role-specific or element-specific appearance was
		/// involved.
		/// </summary>
		internal void ResolveMaskLiteralsAppearance(ref AppearanceData appData, 
													ref AppearancePropFlags propFlags)
		{
			this.MaskEditor.ResolveMaskLiteralsAppearance(ref appData, 
															ref propFlags, 
															this.Owner, 
															this.OwnerContext);
		}
		internal void ResolveMaskLiteralsAppearance(ref AppearanceData appData, 
													ref AppearancePropFlags propFlags,
													out bool hasRoleorElementSpecificAppearance)
		{
			this.MaskEditor.ResolveMaskLiteralsAppearance(ref appData, 
															ref propFlags, 
															this.Owner, 
															this.OwnerContext, 
															out hasRoleorElementSpecificAppearance);
		}
		#endregion //ResolveMaskLiteralsAppearance
		
		#region ResolvePromptCharAppearance

		internal void ResolvePromptCharAppearance(ref AppearanceData appData, 
													ref AppearancePropFlags propFlags)
		{
			this.MaskEditor.ResolvePromptCharAppearance(ref appData, 
														ref propFlags, 
														this.Owner, 
														this.OwnerContext);
		}
		internal void ResolvePromptCharAppearance(ref AppearanceData appData, 
													ref AppearancePropFlags propFlags,
													out bool hasRoleorElementSpecificAppearance)
		{
			this.MaskEditor.ResolvePromptCharAppearance(ref appData, 
														ref propFlags, 
														this.Owner, 
														this.OwnerContext, 
														out hasRoleorElementSpecificAppearance);
		}
		#endregion //ResolvePromptCharAppearance
        
		#region ResolveAppearances

		/// <summary>
		/// Resolves the editor-wide appearance for this owner and context.
		/// </summary>
		internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			EditorWithMask.ResolveAppearance(ref appData, ref requestedProps, this.Owner, this.OwnerContext);

		}
		#endregion //ResolveAppearances

		#endregion //Public methods

		#region Private Properties

		#region InputMask
		internal string InputMask
		{
			get { return this.inputMask; }
		}

		#endregion //InputMask

		#region DataType

		internal Type DataType
		{
			get { return this.dataType; }
		}

		#endregion //DataType

        #region OwnerDataValue

        /// <summary>
        /// Not a live read from the owner. It is null before the first InternalRefreshValue call
        /// and after DirtyCachedValue.
        /// </summary>
        internal object OwnerDataValue
        {
            get { return this.internalRefreshValue_lastSetValue; }
        }

        #endregion // OwnerDataValue

		#region FormatProvider
		internal IFormatProvider FormatProvider
		{
			get{ return this.formatProvider; }
		}

		#endregion //FormatProvider

		#region Format

		internal string Format
		{
			get { return this.format; }
		}	

		#endregion //Format

		#region HasFormat

		internal bool HasFormat
		{
			get
			{
				// True only for a non-empty format string.
				return (null != this.format && false == string.IsNullOrEmpty(this.format));
			}
		}

		#endregion //HasFormat

		#region DataMode

		internal MaskMode DataMode
		{
			get { return this.dataMode; }
		}

		#endregion //DataMode

		#region ClipMode

		internal MaskMode ClipMode
		{
			get { return this.clipMode; }
		}


		#endregion //ClipMode

		#region DisplayMode

		internal MaskMode DisplayMode
		{
			get 
			{ 
				// Design mode forces IncludeBoth, so literals and prompts are visible whatever the
				// owner configured.
				if (this.DesignMode)
					return MaskMode.IncludeBoth;
				
				return this.displayMode; 
			}
		}

		#endregion //DisplayMode

		#region MinValue

		/// <summary>
		/// The first read asks the owner and caches the answer, including null, until
		/// ClearCachedMinMaxValues is called. MaxValue follows the same pattern.
		/// </summary>
		internal Object MinValue
		{
			get 
			{
				if (this.is_cached_minValue_Valid)
					return this.cached_minValue;

				this.is_cached_minValue_Valid = true;
				return (this.cached_minValue = this.Owner.GetMinValue(this.OwnerContext));
			}
		}
		#endregion //MinValue

		#region MaxValue

		internal Object MaxValue
		{
			get 
			{ 
				if (this.is_cached_maxValue_Valid)
					return this.cached_maxValue;

				this.is_cached_maxValue_Valid = true;
				return (this.cached_maxValue = this.Owner.GetMaxValue(this.OwnerContext));
			}
		}
		#endregion //MaxValue

		#region MinExclsive

		/// <summary>
		/// Reads from the owner's ValueConstraint. A null constraint produces a cached null.
		/// MinExclusive and MaxExclusive each fetch the constraints separately.
		/// </summary>
		internal Object MinExclusive
		{
			get 
			{ 
				if (this.is_cached_minExclusive_Valid)
					return this.cached_minExclusive;
				
				this.is_cached_minExclusive_Valid = true;
				ValueConstraint vc = this.Owner.GetConstraints(this.OwnerContext);
				return (this.cached_minExclusive = vc != null ? vc.MinExclusive : null);
			}
		}
		#endregion //MinExclsive

		#region MaxExclusive

		internal Object MaxExclusive
		{
			get 
			{ 
				if (this.is_cached_maxExclusive_Valid)
					return this.cached_maxExclusive;
				
				this.is_cached_maxExclusive_Valid = true;
				ValueConstraint vc = this.Owner.GetConstraints(this.OwnerContext);
				return (this.cached_maxExclusive = vc != null ? vc.MaxExclusive : null);
			}
		}
		#endregion //MaxExclusive

		#region IsBeingEdited

		/// <summary>
		/// Also requires the owner's control to have focus and no mouse-down transition to be in
		/// progress. GetDisplayText uses this to switch to IncludeBoth.
		/// </summary>
		internal bool IsBeingEditedAndFocused
		{
			get
			{
				return this.IsBeingEdited && 
					this.Owner.GetControl(this.OwnerContext).Focused &&
					this.transitingIntoEditModeInMouseDown == false;
			}
		}

		/// <summary>
		/// The editor's element under edit must match this owner, context and editor by reference.
		/// Another MaskInfo that shares the same editor but has a different context reads false.
		/// </summary>
		internal bool IsBeingEdited
		{
			get 
			{ 
				EditorWithMaskEmbeddableUIElement element = this.MaskEditor.MaskedEditElementBeingEdited;
				return (element != null &&
						element.Owner == this.Owner &&
						element.OwnerContext == this.OwnerContext &&
						element.Editor == this.MaskEditor);
			}
		}
		#endregion //IsBeingEdited

		#endregion //Private Properties 

		#region Internal Properties

        private static Dictionary<MaskMode, bool> VerifiedMaskModes
        {
            get 
            {
                if (verifiedMaskModes == null)
                    verifiedMaskModes = new Dictionary<MaskMode, bool>();

                return verifiedMaskModes;
            }
        }

        #region CommaChar
        /// <summary>
        /// Unlike the sign and decimal properties below, this has no fallback, so it returns
        /// whatever GetCultureChar yields, including a zero char.
        /// </summary>
        internal char CommaChar
		{
			get
			{
				return GetCultureChar(',');
			}
		}
		#endregion //CommaChar

		#region DecimalSeperatorChar

		internal char DecimalSeperatorChar
		{
			get
			{
				// A zero char result is replaced by '.'. PlusSignChar and MinusSignChar use the
				// same fallback with '+' and '-'.
				char ch = GetCultureChar('.');
				if (ch == (char)0)
					ch = '.';

				return ch;
			}
		}
		#endregion //DecimalSeperatorChar

		#region PlusSignChar

		internal char PlusSignChar
		{
			get
			{
				char ch = GetCultureChar('+');
				if (ch == (char)0)
					ch = '+';

				return ch;
			}
		}
		#endregion //PlusSignChar

		#region MinusSignChar

		internal char MinusSignChar
		{
			get
			{
				char ch = GetCultureChar('-');
				if (ch == (char)0)
					ch = '-';

				return ch;
			}
		}
		#endregion //MinusSignChar

		#region GetCultureChar

		internal char GetCultureChar(char c)
		{
			// Not cached. GetCachedCultureChar is the memoized variant.
			return EditorWithMask.GetCultureChar(c, this);
		}
		#endregion //GetCultureChar

		#region EraseAllChars

		internal void EraseAllChars()
		{
			EditorWithMask.EraseAllChars(this.Sections);
		}
		#endregion //EraseAllChars

		#region ResolvedInputMask

		/// <summary>
		/// Resolution order: the owner's mask; if that is null or empty, the editor's default mask
		/// for the format provider; if still empty, a mask generated for DataType. For example,
		/// with no owner mask, an empty default and an Int32 data type, the result comes from
		/// GetMaskForType.
		/// </summary>
		internal string ResolvedInputMask
		{
			get
			{
				string mask = this.inputMask;

				if (mask == null || mask.Length == 0)
				{
					string defaultInputMask = this.MaskEditor.GetDefaultInputMask(this.FormatProvider);

					if (defaultInputMask != null && defaultInputMask.Length > 0)
						mask = defaultInputMask;
				}

				//  If no mask specified, try to generate one
				//
				if (mask == null || mask.Length == 0)
				{
					mask = this.MaskEditor.GetMaskForType(this.DataType, this.FormatProvider);
				}

				return mask;
			}
		}
		#endregion //ResolvedInputMask

		#region CreateSections

		/// <summary>
		/// Returns true when the sections are current or were rebuilt. Returns false for an empty
		/// resolved mask, after detaching from any old collection. Sections are reused only when
		/// the mask equals the last parsed mask and a collection exists.
		/// </summary>
		private bool CreateSections()
		{
			string mask = this.ResolvedInputMask;

			if (null != mask && mask.Length > 0	&&
				null != this.lastParsedInputMask &&
				null != this.sections &&
				mask.Equals(this.lastParsedInputMask))
				return true;

			// new mask is null or ""
			if(null == mask || mask.Length == 0)
			{
				if (null != this.sections)
					this.InternalClearSections();

				return false;
			}

			this.CreateSections(mask);
			this.lastParsedInputMask = mask;
			
			if (null != this.sections)
			{
				// For integral data types, an exact NumberSection has its MaxValue lowered to the
				// type's maximum. For example, with Byte, a MaxValue above 255 becomes 255.
				if (typeof(Byte) == this.DataType 
					|| typeof(SByte) == this.DataType 
					|| typeof(Int16) == this.DataType
					|| typeof(UInt16) == this.DataType 
					|| typeof(Int32) == this.DataType 
					|| typeof(UInt32) == this.DataType 
					|| typeof(Int64) == this.DataType 
					|| typeof(UInt64) == this.DataType)
				{
					NumberSection numberSection 
						= (NumberSection)(object)EditorWithMask.GetSection(this.sections, typeof(NumberSection));

					// We should only validate the MaxValue for exact NumberSections, not a section
					// derived from NumberSection, like a CurrencySection. If we do the check for all 
					// NumberSections, we will lose data in a user's currency input.
					//
					if (numberSection != null && numberSection.GetType() == typeof(NumberSection))
					{
						// Only number sections with more than two display characters are capped.
						if (numberSection.DisplayChars.Count > 2)
						{
							decimal maxIntValue = 0;

							if (typeof(Byte) == this.DataType)
								maxIntValue = Byte.MaxValue;
							else if (typeof(SByte) == this.DataType)
								maxIntValue = SByte.MaxValue;
							else if (typeof(Int16) == this.DataType)
								maxIntValue = Int16.MaxValue;
							else if (typeof(UInt16) == this.DataType)
								maxIntValue = UInt16.MaxValue;
							else if (typeof(Int32) == this.DataType)
								maxIntValue = Int32.MaxValue;
							else if (typeof(UInt32) == this.DataType)
								maxIntValue = UInt32.MaxValue;
							else if (typeof(Int64) == this.DataType)
								maxIntValue = Int64.MaxValue;
							else if (typeof(UInt64) == this.DataType)
								maxIntValue = UInt64.MaxValue;

							if (0 != maxIntValue)
							{
								if ( numberSection.MaxValue > maxIntValue)
								{
									numberSection.MaxValue = maxIntValue;
								} 
							}
						}
					}
					
				}
			}
			return true;

		}

		/// <summary>
		/// Detaches from the old collection, then either clones a cached parse for the same mask
		/// and format provider bound to this instance, or parses the mask fresh. A fresh parse is
		/// initialized with this instance and stored in the editor's cache as a clone made with a
		/// null argument.
		/// </summary>
		private void CreateSections(string mask)
		{
			this.InternalClearSections();

			if (string.IsNullOrEmpty(mask))
				return;

			EditorWithMask.MaskCache cacheKey = new EditorWithMask.MaskCache(mask, this.FormatProvider);

			if (this.MaskEditor.ParsedMaskCache.ContainsKey(cacheKey))
			{
				// ok lets clone it.
				this.sections = this.MaskEditor.ParsedMaskCache[cacheKey].InternalClone(this);
			}
			else
			{
				// A null result means the mask held nothing to parse. The method then returns
				// without subscribing to change events.
				InputMaskParser.Parse(mask, out this.sections, this.FormatProvider);

				if (null == this.sections)
				{
					// There is no text to be parsed in the input mask.
					return;
				}
				else
					this.sections.Initialize(this);

				this.MaskEditor.ParsedMaskCache[cacheKey] = this.sections.InternalClone(null);

				// Once the cache exceeds 200 entries, keys visited after the first 200 during
				// enumeration are removed. Any exception during this trimming is ignored.
				if (this.MaskEditor.ParsedMaskCache.Count > 200)
				{
					try
					{
						int count = 0;
						foreach (EditorWithMask.MaskCache key in this.MaskEditor.ParsedMaskCache.Keys)
						{
							if (count < 200)
								count++;
							else
							{
								this.MaskEditor.ParsedMaskCache.Remove(key);
							}
						}
					}
					catch (Exception)
					{
					}
				}

			}

			// we need to track these changes so we can clear the cache etc...
			this.sections.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
		}

		#endregion //CreateSections

		#region PromptChar

		/// <summary>
		/// Queried from the owner on every read. A zero char means unset and falls back to
		/// DEFAULT_PROMPT_CHAR; the owner call's return value is ignored.
		/// </summary>
		internal char PromptChar
		{
			get
			{
				char promptChar = (char)0;
				this.Owner.GetPromptChar(this.OwnerContext, out promptChar);

				if (promptChar == (char)0)
					promptChar = EditorWithMask.DEFAULT_PROMPT_CHAR;

				return promptChar;
			}
		}	

		#endregion //PromptChar

		#region PadChar

		/// <summary>
		/// Same pattern as PromptChar, with DEFAULT_PAD_CHAR as the fallback.
		/// </summary>
		internal char PadChar
		{
			get
			{
				char padChar = (char)0;
				this.Owner.GetPadChar(this.OwnerContext, out padChar);

				if (padChar == (char)0)
					padChar = EditorWithMask.DEFAULT_PAD_CHAR;

				return padChar;
			}
		}	

		#endregion //PadChar

		#region Padding
		internal Size Padding
		{
			get
			{
				Size size;
				// When the owner supplies no padding, a square of DEFAULT_PADDING on both axes is
				// used.
				if (!(this.owner.GetPadding(this.ownerContext, out size)))
					size = new Size(EditorWithMask.DEFAULT_PADDING, EditorWithMask.DEFAULT_PADDING);

				return size;
			}
		}
		#endregion //Padding

		#region Sections

		internal SectionsCollection Sections
		{
			get
			{
				// The sections are created on first access. When the mask is empty they stay null,
				// so each later access tries again.
				if (null == this.sections)
				{
					this.CreateSections();
				}

				return this.sections;
			}
		}

		/// <summary>
		/// Detaches the change handler, so the old collection's property changes no longer reach
		/// SubObjectPropChangeHandler. CreateSections(string) calls this before assigning a new
		/// collection.
		/// </summary>
		internal void InternalClearSections()
		{
			if (this.sections != null) // Avoid creation of a new sections collection
			{
				// Stop tracking of subobject changes
				this.sections.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
			}
		}

		#endregion //Sections

		#region DesignMode

		internal bool DesignMode
		{
			get
			{
				return this.Owner.DesignMode;
			}
		}

		#endregion //DesignMode

		#region GetDisplayCharLocations

        /// <summary>
        /// Marks the measured rectangles as stale. The next GetDisplayCharRegions call rebuilds
        /// them.
        /// </summary>
        internal void DirtyDisplayCharLocations()
        {
            this.rectsDirty = true;
        }

        /// <summary>
        /// Rebuilds rects if they are stale, then copies this section's slice using its
        /// MeasureCharCache start index and length. The slice is shifted so its first rectangle
        /// starts at X 0; for example, X 40, 47, 54 become 0, 7, 14.
        /// </summary>
        internal Rectangle[] GetDisplayCharRegions(SectionBase section)
        {
            int index = section.Index;
            if (index < 0 || index > Sections.Count)
                return null;

            if (this.rects == null || this.rectsDirty)
                CalcDisplayCharRegions();
            this.rectsDirty = false;

            int offset = 0;

            Rectangle[] sectionRects = new Rectangle[section.MeasureCharCache.length];
            int j = 0;
            for (int i = section.MeasureCharCache.indexInRects; i < section.MeasureCharCache.indexInRects + section.MeasureCharCache.length; ++i)
            {
                Rectangle r = rects[i];
                if (i == section.MeasureCharCache.indexInRects)
                    offset = r.X;
                r.X -= offset;

                sectionRects[j++] = r;
            }

            return sectionRects;
        }

        // Appends the draw chars of the section to sb and adds a character range for each of them
        void GetDrawStringHelper(SectionBase section, List<CharacterRange> characterRangesList, StringBuilder sb)
        {
            // Chars that draw as zero are skipped. Blank empty chars are drawn as LOW_LINE_CHAR. A
            // trailing comma joins its digit's range, so "1," produces one range of length 2 and
            // one rectangle.
            for (int j = 0; j < section.DisplayChars.Count; ++j)
            {
                DisplayCharBase d = section.DisplayChars[j];
                char c = d.GetDrawChar();
                if (c != (char)0)
                {
                    if (' ' == c && d.IsEmpty)
                    {
                        c = EditorWithMask.LOW_LINE_CHAR;
                    }

                    int start = sb.Length;
                    sb.Append(c);
                    if (d.DrawComma)
                    {
                        sb.Append(this.CommaChar);
                    }
                    characterRangesList.Add(new CharacterRange(start, sb.Length - start));

                }
            }
        }

		#region SafeMeasureCharacterRanges

		/// <summary>
		/// Appends one rectangle per character range to rects, starting at offset. It then moves
		/// offset to the last rectangle's right edge, so the next font run continues from there.
		/// </summary>
		private void SafeMeasureCharacterRanges(List<Rectangle> rects, Graphics gr, Font font, StringBuilder sb,
                                     List<CharacterRange> characterRanges, ref int offset)
		{
            TextRenderingMode mode = this.Owner.GetTextRenderingMode(this.OwnerContext);

            // GDI measuring is used when the owner asks for GDI, or when it asks for Default and
            // DrawUtility does not select GDI+.
            if (mode == TextRenderingMode.GDI || (mode == TextRenderingMode.Default && DrawUtility.UseGDIPlusTextRendering == false))
            {
                int currentOffset = offset;
                string stringSoFar = sb.ToString();
                for (int i = 0; i < characterRanges.Count; ++i)
                {
                    CharacterRange cr = characterRanges[i];
                    // Ranges that extend past the string are skipped. The remaining substrings are
                    // measured one at a time and placed edge to edge from currentOffset.
                    if (cr.First + cr.Length <= stringSoFar.Length)
                    {
                        string stringToMeasure = stringSoFar.Substring(cr.First, cr.Length);
                        Size size = TextRenderer.MeasureText(gr, stringToMeasure, font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Rectangle r = new Rectangle(currentOffset, 0, size.Width, size.Height);
                        rects.Add(r);
                        currentOffset = r.Right;
                    }
                }
                if ((rects.Count - 1) >= 0)
                    offset = this.rects[this.rects.Count - 1].Right;
            }
            else
            {
                StringFormat stringFormat = (StringFormat)StringFormat.GenericDefault.Clone();

                try
                {
                    // Clears FitBlackBox and sets NoClip and MeasureTrailingSpaces before
                    // measuring.
                    stringFormat.FormatFlags &= ~StringFormatFlags.FitBlackBox;
                    stringFormat.FormatFlags |= StringFormatFlags.NoClip;
                    stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                    string stringSoFar = sb.ToString();

                    if (stringSoFar.EndsWith(" "))
                    {
                        // When measuring the string, the measureCharacter method seems to ignore trailing whitespace (even when we tell it not to)
                        // The way we handle this is by appending a character when we are doing the measurements.
                        stringSoFar += "M";
                    }

                    // GDI+ accepts at most 32 measurable character ranges per StringFormat, so the
                    // ranges are measured in batches of that size.
                    const int MAX_MEASURABLE_CHARACTER_RANGES = 32;

                    for (int j = 0; true; j += MAX_MEASURABLE_CHARACTER_RANGES)
                    {
                        int rangeSize = Math.Min(MAX_MEASURABLE_CHARACTER_RANGES, characterRanges.Count - j);
                        if (rangeSize <= 0)
                            break;
                        CharacterRange[] chars = characterRanges.GetRange(j, rangeSize).ToArray();
                        stringFormat.SetMeasurableCharacterRanges(chars);

                        // The layout rectangle starts at the running offset and is 10000 by 100
                        // pixels.
                        Region[] regions = gr.MeasureCharacterRanges(stringSoFar, font,
                            (RectangleF)new Rectangle(offset, 0, 10000, 100), stringFormat);


                        Rectangle prev = Rectangle.Empty;
                        for (int i = 0; i < regions.Length; i++)
                        {
                            Region region = regions[i];

                            // We take the bounds of the region, but since we care about the entire string
                            // and not just a small part, we just want to take the RAGGED bounds of the 
                            // region. So that's what we add to the rectSpans collection. Because the
                            // regions are breaking the string apart, then we also need to add an offset
                            // to the next span we make. Since if we measure the whole string at once, the 
                            // next character will be offset by the width of the previous substring.
                            Rectangle rectSpan = Rectangle.Ceiling(region.GetBounds(gr));
                            // After the first region in a batch, each rectangle keeps its measured
                            // width but starts at the previous rectangle's right edge. For
                            // example, widths 7, 7 and 8 with the first at X 40 give 40, 47 and
                            // 54.
                            if (i > 0)
                                rectSpan.X = prev.Right;

                            prev = rectSpan;

                            rects.Add(rectSpan);
                            region.Dispose();
                        }
                        for (int i = 0; i < regions.Length; i++)
                        {
                            regions[i].Dispose();
                        }
                    }
                    if ((rects.Count - 1) >= 0)
                        offset = this.rects[this.rects.Count - 1].Right;
                }
                finally
                {
                    if (stringFormat != null)
                    {
                        stringFormat.Dispose();
                        stringFormat = null;
                    }
                }
            }
        }
        

		/// <summary>
		/// Resolves only the FontData flags for each section, then asks whether the two results
		/// produce the same font over baseFont.
		/// </summary>
		bool HasSameFont(SectionBase section1, SectionBase section2, Font baseFont)
		{
			AppearanceData srcData1 = new AppearanceData();
			AppearanceData srcData2 = new AppearanceData();
			AppearancePropFlags requestedProps1 = AppearancePropFlags.FontData;
			AppearancePropFlags requestedProps2 = AppearancePropFlags.FontData;

			section1.ResolveAppearance(ref srcData1, ref requestedProps1, this.Owner, this.OwnerContext, false);
			section2.ResolveAppearance(ref srcData2, ref requestedProps2, this.Owner, this.OwnerContext, false);

			return srcData1.IsSameFont(baseFont, ref srcData2);
		}

		#endregion // SafeMeasureCharacterRanges

        /// <summary>
        /// Walks the sections in order, appending their draw characters and ranges and recording
        /// each section's start index and count in its MeasureCharCache. Text is measured whenever
        /// the next section's font differs or the last section is reached. For example, with A and
        /// B sharing a font and C using another, A and B are measured together and C starts at B's
        /// right edge.
        /// </summary>
        private void CalcDisplayCharRegions()
        {
            if (rects == null)
                rects = new List<Rectangle>();
            this.rects.Clear();

            // This return happens before any Graphics object is obtained, so no release is needed
            // on this path.
            if (this.Sections == null)
                return;
            List<CharacterRange> ranges = new List<CharacterRange>();
            SectionsCollection sections = this.Sections;

            Graphics gr = owner.GetCachedGraphics(ownerContext);

            StringBuilder sb = new StringBuilder();
            int measureCacheIndex = 0;
            int characterRangesOffset = 0;

            Font baseFont = EditorWithMask.GetBaseFont(this.Owner, this.OwnerContext);

            for (int j = 0; j < sections.Count; ++j)
            {
                SectionBase section = sections[j];
                SectionBase nextSection;
                if (j + 1 >= sections.Count)
                    nextSection = null;
                else
                    nextSection = sections[j + 1];
                
                // Cache the information about this section's substring

                section.MeasureCharCache.indexInRects = measureCacheIndex;
                int prevCount = ranges.Count;

                GetDrawStringHelper(section, ranges, sb);
                section.MeasureCharCache.length = ranges.Count - prevCount;

                measureCacheIndex = section.MeasureCharCache.indexInRects + section.MeasureCharCache.length;

                // Either we are at the last section, or our next section has a different font, or our next section 
                // has a differetn appearance... so this is where we break it up.
                //
                if (nextSection == null || !this.HasSameFont(section, nextSection, baseFont))
                {
                    AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                    AppearanceData data = new AppearanceData();
                    section.ResolveAppearance(ref data, ref requestedProps, this.Owner, this.OwnerContext, false);

                    Font font = baseFont;
                    // When CreateFont returns null, the base font is used. A created font is
                    // disposed once the run has been measured.
                    Font data_font = data.CreateFont(baseFont);

                    if (data_font != null)
                        font = data_font;

                    if (sb.Length != 0)
                        SafeMeasureCharacterRanges(this.rects, gr, font, sb, ranges, ref characterRangesOffset);

                    // The builder and range list are reset only at a font break, so sections with
                    // the same font accumulate into a single measurement.
                    sb.Remove(0, sb.Length);
                    ranges.Clear();

                    if (data_font != null)
                        data_font.Dispose();

                    data_font = null;
                }
            }

            this.owner.ReleaseCachedGraphics(gr);
        }

        #endregion //GetDisplayCharLocations

        #region GetDisplayText

		/// <summary>
		/// Shows null text first. Next comes formatted text, when a format is set, the value is
		/// valid or not being edited, and formatting yields a non-null string. Otherwise it returns
		/// mask text in IncludeBoth while edited and focused, or in DisplayMode, and a null result
		/// becomes "".
		/// </summary>
		internal string GetDisplayText()
		{
            if (this.ShouldDisplayAsNullText())
            {
                string nullText = "";
                this.Owner.GetNullText(this.ownerContext, out nullText);
                return nullText;
            }

			string format = null;

			if (null != this.MaskEditor && this.HasFormat)
			{
				object dataValue = this.OwnerDataValue;

				bool beingEdited = this.IsBeingEdited;
				if (false == beingEdited || true == this.MaskEditor.IsValid)
				{
					// While editing, the editor's current Value is formatted instead of the last
					// refreshed value.
					if (beingEdited)
						dataValue = this.MaskEditor.Value;

					format = this.MaskEditor.InternalBaseDataValueToText(dataValue, this.Owner, this.OwnerContext);
				}

				if (null != format && null != this.Format && this.Format.Length > 0)
					return format;
			}
            
            MaskMode maskMode = this.IsBeingEditedAndFocused ? MaskMode.IncludeBoth : this.DisplayMode;                

            string text = EditorWithMask.GetText(this.Sections, maskMode, this);
            return text == null ? "" : text; 
		}
		#endregion //GetDisplayText

		#region GetCachedCultureChar

		/// <summary>
		/// Caches the local culture chars to reduce method overhead.
		/// The cache is cleared in Initialize.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal char GetCachedCultureChar(char value)
		{
			if (this.cultureChars == null)
				this.cultureChars = new Dictionary<char, char>();

			char result;
			// Each character is resolved once until Initialize clears the map. Zero results are
			// cached as well.
			if (this.cultureChars.TryGetValue(value, out result) == false)
			{
				result = EditorWithMask.GetCultureChar(value, this);
				this.cultureChars.Add(value, result);
			}
			return result;
		}
		#endregion //GetCachedCultureChar

		#endregion //Internal Properties
	}
	#endregion //MaskInfo class

	#region MaskEmbeddableOwner class

	/// <summary>
	/// In the case of the ParsedMask class, we don't have an owner to function
	/// as the object we call to get the information we need. So we create an owner
	/// class that implements all the necessary interfaces...
	/// </summary>
	internal class MaskEmbeddableOwner : EmbeddableEditorOwnerBase
	{
		#region Private Variables

		private string inputMask;
		private IFormatProvider formatProvider;

		#endregion //Private Variables

		#region Constructor

		internal MaskEmbeddableOwner(string inputMask, IFormatProvider formatProvider)
		{
			this.inputMask = inputMask;
			this.formatProvider = formatProvider;
		}

		#endregion //Constructor

		private static void Assert(){}
		
		/// <summary>
		/// Reports the stored mask with IncludeBoth for the data, display and clip modes, and
		/// returns true.
		/// </summary>
		public override bool GetMaskInfo(object ownerContext, out string mask, 
			out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
		{
			mask = this.inputMask;
			dataMode = displayMode = clipMode = MaskMode.IncludeBoth;

			return true;
		}

		public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			// A null format makes HasFormat false, so GetDisplayText falls through to mask text.
			format = null;
			provider = this.formatProvider;
		}

		/// <summary>
		/// Always false, so DisplayMode returns the owner's IncludeBoth setting.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool DesignMode
		{
			get 
			{
				Assert(); 
				return false; 
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object GetValue(object ownerContext)
		{
			Assert(); 
			return null; 
		}

		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			Assert(); 
			return null; 
		}

		/// <summary>
		/// The MaskInfo constructor falls back to this when the editor has no ExpectedType, so the
		/// masked data is handled as a string.
		/// </summary>
		public override Type GetDataType(object ownerContext)
		{
			// If the user specifies a mask without the expected type, then they
			// probably expect a string.
			//
			return typeof(string);
		}
		
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			Assert(); 
			return null; 
		}

	}
	#endregion //MaskEmbeddableOwner class
}
