using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// The embeddable editor that edits a value through an input mask: the owner gives the mask, its
	/// modes and the format provider; the mask is parsed into sections (cached per mask and culture) and
	/// the element being edited keeps the edit state (EditInfo).
	/// </summary>
	public partial class EditorWithMask : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase
	{
		#region Delegates and events

		/// <summary>
		/// Handles the <see cref="InvalidChar"/> event.
		/// </summary>
		public delegate void InvalidCharEventHandler( object sender, InvalidCharEventArgs e );

		/// <summary>
		/// Handles the <see cref="InvalidOperation"/> event.
		/// </summary>
		public delegate void InvalidOperationEventHandler( object sender, InvalidOperationEventArgs e );

		/// <summary>
		/// Raised when a typed character does not fit the mask at the caret.
		/// </summary>
		public event InvalidCharEventHandler InvalidChar;

		/// <summary>
		/// Raised when an edit operation cannot be done (e.g. deleting a literal).
		/// </summary>
		public event InvalidOperationEventHandler InvalidOperation;

		#endregion // Delegates and events

		#region Private Members

		private Dictionary<MaskCache, SectionsCollection> parsedMaskCache;
		private EditorCaretManager caretManager;
		private EditorStylePropertyCache stylePropertyCache;
		private SpinButtonIntervalSettings spinButtonIntervalSettings;
		private SpinButtonDisplayStyle spinButtonDisplayStyle = SpinButtonDisplayStyle.None;
		private bool spinWrapping;
		private object spinIncrement;
		private MaskSelectAllBehavior selectAllBehavior = MaskSelectAllBehavior.SelectAllCharacters;
		private Color selectedTextBackColor = Color.Empty;
		private Color selectedTextForeColor = Color.Empty;
		private bool displayNullTextWhenNotFocused;
		private bool allowShiftingAcrossSections = true;
		private bool showHideCaretFlag;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// An editor without a default owner.
		/// </summary>
		public EditorWithMask( ) : this( null )
		{
		}

		/// <summary>
		/// An editor with the owner it asks for its settings when an element gives none.
		/// </summary>
		public EditorWithMask( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.caretManager = new EditorCaretManager( this );
		}

		#endregion // Constructors

		#region Settings

		/// <summary>
		/// Whether and where the spin buttons are shown.
		/// </summary>
		public SpinButtonDisplayStyle SpinButtonDisplayStyle
		{
			get { return this.spinButtonDisplayStyle; }
			set { this.spinButtonDisplayStyle = value; }
		}

		/// <summary>
		/// True lets spinning past a section's limit continue from its other limit.
		/// </summary>
		public bool SpinWrapping
		{
			get { return this.spinWrapping; }
			set { this.spinWrapping = value; }
		}

		internal bool SpinWrappingAllowed
		{
			get
			{
				if ( this.spinWrapBehavior == Infragistics.Win.UltraWinEditors.SpinWrapBehavior.Default )
					return this.spinWrapping;

				return this.spinWrapBehavior == Infragistics.Win.UltraWinEditors.SpinWrapBehavior.WrapCurrentSection;
			}
		}

		/// <summary>
		/// The amount the spin buttons add (a number, or a TimeSpan / date interval for dates); null
		/// spins the section at the caret by one.
		/// </summary>
		public object SpinIncrement
		{
			get { return this.spinIncrement; }
			set { this.spinIncrement = value; }
		}

		internal bool HasSpinIncrement
		{
			get { return null != this.spinIncrement; }
		}

		internal object SpinIncrementResolved
		{
			get { return this.spinIncrement; }
		}

		/// <summary>
		/// The delays of the spin buttons' auto repeat.
		/// </summary>
		public SpinButtonIntervalSettings SpinButtonIntervalSettings
		{
			get
			{
				if ( null == this.spinButtonIntervalSettings )
					this.spinButtonIntervalSettings = new SpinButtonIntervalSettings( );

				return this.spinButtonIntervalSettings;
			}
		}

		/// <summary>
		/// What select all selects.
		/// </summary>
		public MaskSelectAllBehavior SelectAllBehavior
		{
			get { return this.selectAllBehavior; }
			set { this.selectAllBehavior = value; }
		}

		/// <summary>
		/// The back colour of selected text (empty: the highlight colour).
		/// </summary>
		public Color SelectedTextBackColor
		{
			get { return this.selectedTextBackColor; }
			set { this.selectedTextBackColor = value; }
		}

		/// <summary>
		/// The fore colour of selected text (empty: the highlight text colour).
		/// </summary>
		public Color SelectedTextForeColor
		{
			get { return this.selectedTextForeColor; }
			set { this.selectedTextForeColor = value; }
		}

		/// <summary>
		/// True shows the owner's null text for an empty value while the editor has no focus.
		/// </summary>
		public bool DisplayNullTextWhenNotFocused
		{
			get { return this.displayNullTextWhenNotFocused; }
			set { this.displayNullTextWhenNotFocused = value; }
		}

		/// <summary>
		/// True lets characters shift from one section into the next while typing or deleting.
		/// </summary>
		public bool AllowShiftingAcrossSections
		{
			get { return this.allowShiftingAcrossSections; }
			set { this.allowShiftingAcrossSections = value; }
		}

		#endregion // Settings

		#region Internal state

		/// <summary>
		/// The sections of the masks parsed so far, by mask and format provider.
		/// </summary>
		internal Dictionary<MaskCache, SectionsCollection> ParsedMaskCache
		{
			get
			{
				if ( null == this.parsedMaskCache )
					this.parsedMaskCache = new Dictionary<MaskCache, SectionsCollection>( );

				return this.parsedMaskCache;
			}
		}

		internal EditorCaretManager CaretManagerInstance
		{
			get { return this.caretManager; }
		}

		internal EditorStylePropertyCache StylePropertyCache
		{
			get
			{
				// the slots follow StylePropertyMask
				if ( null == this.stylePropertyCache )
					this.stylePropertyCache = new EditorStylePropertyCache( this, new string[] { "SelectedTextBackColor", "SelectedTextForeColor" } );

				return this.stylePropertyCache;
			}
		}

		internal bool ShowHideCaretFlag
		{
			get { return this.showHideCaretFlag; }
		}

		internal void InternalSetShowHideCaretFlag( bool value )
		{
			this.showHideCaretFlag = value;
		}

		/// <summary>
		/// The masked edit element in edit mode: the element being edited, or the masked edit element inside it
		/// (DateTimeEditor's element holds one).
		/// </summary>
		internal EditorWithMaskEmbeddableUIElement MaskedEditElementBeingEdited
		{
			get
			{
				EmbeddableUIElementBase element = this.ElementBeingEdited;
				EditorWithMaskEmbeddableUIElement maskElement = element as EditorWithMaskEmbeddableUIElement;
				if ( null == maskElement && null != element )
					maskElement = element.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) ) as EditorWithMaskEmbeddableUIElement;

				return maskElement;
			}
		}

		internal bool HasEditInfo
		{
			get { return null != this.editInfo && null != this.MaskedEditElementBeingEdited; }
		}

		/// <summary>
		/// The edit state of the element in edit mode (the element asks the editor for it): made over the
		/// element's mask when edit mode begins, with the owner's value, and dropped when it ends.
		/// </summary>
		internal EditInfo EditInfo
		{
			get
			{
				if ( !this.HasEditInfo )
					return null;

				// The element makes a new mask when its owner's mask, type or format changes; the edit state
				// follows it, and the element puts the value being edited back into it.
				EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
				if ( this.editInfo.MaskInfo != element.MaskInfo )
					this.editInfo = new EditInfo( element.MaskInfo, element );

				return this.editInfo;
			}
		}

		private EditInfo editInfo;

		/// <summary>
		/// Makes the edit state of the element entering edit mode and puts the owner's value in it.
		/// </summary>
		protected override void OnBeforeEnterEditMode( ref bool cancel )
		{
			base.OnBeforeEnterEditMode( ref cancel );

			if ( cancel || null == this.ElementBeingEdited )
				return;

			// An element that holds the masked edit element (DateTimeEditor's) makes it when it positions its children.
			this.ElementBeingEdited.VerifyChildElements( );

			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null == element )
				return;

			this.editInfo = new EditInfo( element.MaskInfo, element );
			this.editInfo.Value = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );
		}

		/// <summary>
		/// Drops the edit state once edit mode has ended.
		/// </summary>
		protected override void OnAfterExitEditMode( )
		{
			this.editInfo = null;

			base.OnAfterExitEditMode( );
		}

		/// <summary>
		/// The caret position in edit mode (0 otherwise).
		/// </summary>
		public override int SelectionStart
		{
			get { return this.HasEditInfo ? this.EditInfo.SelectionStart : 0; }
			set
			{
				if ( this.HasEditInfo )
					this.EditInfo.SelectionStart = value;
			}
		}

		/// <summary>
		/// The length of the selection in edit mode (0 otherwise).
		/// </summary>
		public override int SelectionLength
		{
			get { return this.HasEditInfo ? this.EditInfo.SelectionLength : 0; }
			set
			{
				if ( this.HasEditInfo )
					this.EditInfo.SelectionLength = value;
			}
		}

		/// <summary>
		/// The text being edited in the mask mode (empty outside edit mode).
		/// </summary>
		internal string GetText( MaskMode maskMode )
		{
			return this.HasEditInfo ? this.EditInfo.GetText( maskMode ) : string.Empty;
		}

		#endregion // Internal state

		#region Notifications

		internal void Beep( )
		{
			System.Media.SystemSounds.Beep.Play( );
		}

		internal void OnInvalidChar( InvalidCharEventArgs e )
		{
			InvalidCharEventHandler handler = this.InvalidChar;

			if ( null != handler )
				handler( this, e );
		}

		internal void OnInvalidOperation( InvalidOperationEventArgs e )
		{
			InvalidOperationEventHandler handler = this.InvalidOperation;

			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// The mappings of keys to the actions the editor takes for them in edit mode.
		/// </summary>
		[Browsable( false )]
		public KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( null == this.keyActionMappings )
					this.keyActionMappings = new KeyActionMappings( );

				return this.keyActionMappings;
			}
		}

		private KeyActionMappings keyActionMappings;

		/// <summary>
		/// Performs the action on the element in edit mode; false when the editor is not in edit mode.
		/// </summary>
		public bool PerformAction( MaskedEditAction actionCode, bool shift, bool control )
		{
			return this.HasEditInfo && this.EditInfo.PerformAction( actionCode, shift, control );
		}

		/// <summary>
		/// Takes the actions the key is mapped to in the editor's current state.
		/// </summary>
		protected override void OnOwnerKeyDown( KeyEventArgs e )
		{
			base.OnOwnerKeyDown( e );

			if ( e.Handled || !this.HasEditInfo )
				return;

			if ( this.ProcessTabNavigation( e ) )
			{
				e.Handled = true;
				return;
			}

			SpecialKeys specialKeys = ( e.Shift ? SpecialKeys.Shift : SpecialKeys.None ) | ( e.Control ? SpecialKeys.Ctrl : SpecialKeys.None ) | ( e.Alt ? SpecialKeys.Alt : SpecialKeys.None );
			KeyActionMappingBase[] mappings = this.KeyActionMappings.GetActionMappings( e.KeyCode, (long)this.EditInfo.CurrentState, specialKeys );

			if ( null == mappings )
				return;

			for ( int i = 0; i < mappings.Length; i++ )
			{
				e.Handled = true;
				this.PerformAction( (MaskedEditAction)mappings[i].ActionCode, e.Shift, e.Control );

				if ( mappings[i].ByPassTrailingActions )
					break;
			}
		}

		/// <summary>
		/// Puts the character typed into the mask at the caret.
		/// </summary>
		protected override void OnOwnerKeyPress( KeyPressEventArgs e )
		{
			base.OnOwnerKeyPress( e );

			if ( !e.Handled && this.HasEditInfo )
				e.Handled = this.EditInfo.ProcessKeyPress( e );
		}

		internal void ContextMenu_CutEventHandler( )
		{
			if ( this.HasEditInfo )
				this.EditInfo.Cut( );
		}

		internal void ContextMenu_CopyEventHandler( )
		{
			if ( this.HasEditInfo )
				this.EditInfo.Copy( );
		}

		internal void ContextMenu_PasteEventHandler( )
		{
			if ( this.HasEditInfo )
				this.EditInfo.Paste( );
		}

		internal void ContextMenu_SelectAllEventHandler( )
		{
			if ( this.HasEditInfo )
				this.EditInfo.SelectAll( );
		}

		#endregion // Notifications

		#region Values and masks

		/// <summary>
		/// The text the base editor gives the value (before the mask).
		/// </summary>
		internal string InternalBaseDataValueToText( object value, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return base.DataValueToText( value, owner, ownerContext );
		}

		/// <summary>
		/// The text for a data value as the masked element displays it: by the owner's format when one is
		/// set, else the value put into the owner's mask and read back in its display mode.
		/// </summary>
		public override string DataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
		{
			if ( null == owner || null == valueToConvert || valueToConvert is DBNull )
				return base.DataValueToText( valueToConvert, owner, ownerContext, applyFormatString );

			MaskInfo maskInfo;

			try
			{
				maskInfo = new MaskInfo( this, owner, ownerContext );
			}
			catch ( Exception )
			{
				// a type the mask takes no value of is shown as the base editor shows it
				return base.DataValueToText( valueToConvert, owner, ownerContext, applyFormatString );
			}

			if ( ( applyFormatString && maskInfo.HasFormat ) || null == maskInfo.Sections )
				return base.DataValueToText( valueToConvert, owner, ownerContext, applyFormatString );

			maskInfo.InternalRefreshValue( valueToConvert );

			return GetText( maskInfo.Sections, maskInfo.DisplayMode, maskInfo );
		}

		/// <summary>
		/// The mask an editor uses when its owner gives none; none here, the date editor gives the
		/// culture's date mask.
		/// </summary>
		protected internal virtual string GetDefaultInputMask( IFormatProvider formatProvider )
		{
			return null;
		}

		/// <summary>
		/// True when the editor only lets a value be picked from its list.
		/// </summary>
		protected internal virtual bool IsDropDownList( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return false;
		}

		/// <summary>
		/// The culture's short date mask.
		/// </summary>
		internal string CalcDefaultDateMask( IFormatProvider formatProvider )
		{
			return "{date}";
		}

		/// <summary>
		/// The mask for a data type when the owner gives none: dates the culture's date mask, whole
		/// numbers a signed number, other numbers a signed number with two decimals; else none.
		/// </summary>
		internal string GetMaskForType( Type type, IFormatProvider formatProvider )
		{
			type = Utilities.GetUnderlyingType( type );

			if ( null == type )
				return null;

			if ( type == typeof( DateTime ) )
				return this.CalcDefaultDateMask( formatProvider );

			switch ( Type.GetTypeCode( type ) )
			{
				case TypeCode.Byte:
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64:
					return "nnnnnnnnn";
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
					return "-nnnnnnnnn";
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return "{LOC}-nnnnnnnnn.nn";
			}

			return null;
		}

		#endregion // Values and masks

		#region Appearance

		/// <summary>
		/// Resolves the appearance of the mask's literals: the owner's, then the editor's defaults.
		/// </summary>
		internal void ResolveMaskLiteralsAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool hasRoleOrElementSpecificAppearance;

			this.ResolveMaskLiteralsAppearance( ref appData, ref propFlags, owner, ownerContext, out hasRoleOrElementSpecificAppearance );
		}

		internal void ResolveMaskLiteralsAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext, out bool hasRoleOrElementSpecificAppearance )
		{
			hasRoleOrElementSpecificAppearance = false;

			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref propFlags, EmbeddableEditorArea.Default, false, null );
		}

		/// <summary>
		/// Resolves the appearance of the prompt characters: the owner's, then the editor's defaults.
		/// </summary>
		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool hasRoleOrElementSpecificAppearance;

			this.ResolvePromptCharAppearance( ref appData, ref propFlags, owner, ownerContext, out hasRoleOrElementSpecificAppearance );
		}

		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext, out bool hasRoleOrElementSpecificAppearance )
		{
			hasRoleOrElementSpecificAppearance = false;

			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref propFlags, EmbeddableEditorArea.Default, false, null );
		}

		/// <summary>
		/// Resolves the owner's appearance (of the masked edit, its sections and characters).
		/// </summary>
		internal static void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Default, false, null );
		}

		/// <summary>
		/// Resolves the prompt characters' appearance of a masked edit element.
		/// </summary>
		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EditorWithMaskEmbeddableUIElement element )
		{
			if ( null != element )
				this.ResolvePromptCharAppearance( ref appData, ref propFlags, element.Owner, element.OwnerContext );
		}

		/// <summary>
		/// Resolves the appearance of a masked edit element from its owner.
		/// </summary>
		internal static void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, EditorWithMaskEmbeddableUIElement element )
		{
			if ( null != element && null != element.Owner )
				element.Owner.ResolveAppearance( element.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Default, false, null );
		}

		#endregion // Appearance

		#region EmbeddableEditorBase overrides

		protected override object GetEditorValue( )
		{
			return this.HasEditInfo ? this.EditInfo.Value : null;
		}

		/// <summary>
		/// False while the mask's text is no value (a position it requires is empty), else as the base
		/// editor checks the value against its owner.
		/// </summary>
		public override bool IsValidValue( out string errorMessage )
		{
			if ( this.HasEditInfo && !( this.EditInfo.Nullable && this.EditInfo.IsInputNull( ) ) && !IsInputValid( this.EditInfo.Sections, out errorMessage ) )
				return false;

			return base.IsValidValue( out errorMessage );
		}

		/// <summary>
		/// True: the masked text is selected, typed and deleted in edit mode.
		/// </summary>
		public override bool SupportsSelectableText
		{
			get { return true; }
		}

		public override bool CanEditType( Type type )
		{
			return SupportsDataType( type );
		}

		public override bool CanRenderType( Type type )
		{
			return SupportsDataType( type );
		}

		public override Type GetEmbeddableElementType( )
		{
			return typeof( EditorWithMaskEmbeddableUIElement );
		}

		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			// the element in edit mode keeps its edit state, so it is always reused
			if ( null != previousElement && ( this.ElementBeingEdited == previousElement
				|| ( previousElement.Parent == parentElement && previousElement.GetType( ) == typeof( EditorWithMaskEmbeddableUIElement ) ) ) )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}

			return new EditorWithMaskEmbeddableUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			EditorWithMask result = new EditorWithMask( defaultOwner );
			result.InitializeFrom( this );

			return result;
		}

		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EditorWithMask editor = source as EditorWithMask;

			if ( null == editor )
				return;

			this.spinButtonDisplayStyle = editor.spinButtonDisplayStyle;
			this.spinWrapping = editor.spinWrapping;
			this.spinIncrement = editor.spinIncrement;
			this.selectAllBehavior = editor.selectAllBehavior;
			this.selectedTextBackColor = editor.selectedTextBackColor;
			this.selectedTextForeColor = editor.selectedTextForeColor;
			this.displayNullTextWhenNotFocused = editor.displayNullTextWhenNotFocused;
			this.allowShiftingAcrossSections = editor.allowShiftingAcrossSections;
		}

		public override EmbeddableEditorUIAProviderStub CreateUIAutomationProvider( FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithMaskUIAProviderStub( parent, fragmentRoot, this, owner, ownerContext );
		}

		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithMaskAccessibleObject( parent, this, owner, ownerContext );
		}

		protected override void OnDispose( )
		{
			if ( null != this.caretManager )
			{
				this.caretManager.Dispose( );
				this.caretManager = null;
			}

			base.OnDispose( );
		}

		#endregion // EmbeddableEditorBase overrides

		#region EditorWithMaskUIAProviderStub

		/// <summary>
		/// The UI automation provider of a masked editor: an edit control whose value is the text.
		/// </summary>
		public class EditorWithMaskUIAProviderStub : EmbeddableEditorUIAProviderStub
		{
			public EditorWithMaskUIAProviderStub( FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext )
				: base( parent, fragmentRoot, editor, editorOwner, editorOwnerContext )
			{
			}

			public override System.Windows.Automation.ControlType GetControlType( )
			{
				return System.Windows.Automation.ControlType.Edit;
			}
		}

		#endregion // EditorWithMaskUIAProviderStub

		#region EditorWithMaskAccessibleObject

		/// <summary>
		/// The accessible object of a masked editor: editable text.
		/// </summary>
		public class EditorWithMaskAccessibleObject : EmbeddableEditorAccessibleObject
		{
			public EditorWithMaskAccessibleObject( AccessibleObject parent, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.Text; }
			}
		}

		#endregion // EditorWithMaskAccessibleObject

		#region AccessibleTextManager

		/// <summary>
		/// Makes sure a control that hosts masked edit elements has its window handle, so accessibility
		/// clients can read the text through it.
		/// </summary>
		internal static class AccessibleTextManager
		{
			internal static void VerifyNativeWindowWasCreated( Control control )
			{
				if ( null != control && !control.IsHandleCreated && !control.IsDisposed )
				{
					IntPtr handle = control.Handle;
				}
			}
		}

		#endregion // AccessibleTextManager
	}
}
