using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win
{
	/// <summary>
	/// Displays or edits Unformatted, Unwrapped text.
	/// </summary>
	/// <remarks>
	/// <para><see cref="Infragistics.Win.EmbeddableTextBox"/> is an object that displays or edits unformatted, unwrapped text for an embeddable UI element.</para>
	/// </remarks>
	[ToolboxItem(false)]
	public class EmbeddableTextBox : TextBox, IEmbeddedControl
	{
		/// <summary>
		/// Indicates the size of the spell checker error marker in pixels.
		/// </summary>
		[Browsable(false)]
		public const int spellCheckerErrorMarkerHeight = 3;

		private EmbeddableUIElementBase owningElement;
		private bool disableOnLeave;
		private bool disableOwnerOnLeaveNotification;
		private bool disableOnTextChanged;

		private EditorWithText owningEditor;

		private AutoSizeEditInfo autoSizeEditInfo;

		private bool recalcAutoSize;

		// Set when the TAB key is intercepted while an auto complete mode is active.
		private bool isAutoCompleteModeAndTabKeyPending = false;

		private VAlign textVAlign = VAlign.Top;

		private HAlign textHAlign = HAlign.Left;

		/// <summary>
		/// Initializes an embeddable textbox.
		/// </summary>
		public EmbeddableTextBox()
		{
			InitializeDefaults();
		}

		/// <summary>
		/// Initializes an embeddable textbox owned by the specified editor.
		/// </summary>
		/// <param name="owningEditor">The editor that owns the text box.</param>
		public EmbeddableTextBox( EditorWithText owningEditor )
		{
			InitializeDefaults( );

			this.owningEditor = owningEditor;
		}

		
		/// <summary>
		/// Method to setup the default values for certain properties.
		/// </summary>
		private void InitializeDefaults( )
		{
			this.WordWrap		= false;
			this.ReadOnly		= false; 
			this.AutoSize		= false;
			this.SetBorderStyle(BorderStyle.None);
			this.MaxLength		= 0;
			this.Enabled		= true;
			this.TextAlign		= HorizontalAlignment.Left;
		}

		/// <summary>
		/// Overriden. Returns / sets a value determining whether the specified key is a regular input key or a key been intercepted for input.
		/// </summary>
		/// <param name="keyData">A System.Windows.Forms.Keys representing the key to check.</param>
		/// <returns>true if the specified key is a regular input key; otherwise, false.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			EmbeddableUIElementBase owningElement = this.OwningElement;

			// If the owning element is null, return false.
			// 
			if ( null == owningElement )
				return false;

			// When an auto complete mode is set, remember that the TAB key is pending so
			// that the key up processing can perform the leave logic.
			if ( this.AutoCompleteMode != System.Windows.Forms.AutoCompleteMode.None )
			{
				// Check for Tab or Shift-Tab keys
				if ( keyData == Keys.Tab || keyData == ( Keys.Tab | Keys.Shift ) )
				{
					// When auto-complete is active, the key would not always reach OnKeyDown. The
					// flag lets OnKeyUp replay the key down, so the Tab leave logic still runs.
					isAutoCompleteModeAndTabKeyPending = true;
				}
			}

			if ( base.IsInputKey( keyData ) )
				return true;

			if ( null != owningElement.Owner && owningElement.Owner.IsKeyMapped( keyData, owningElement ) )
				return true;

			// Let the editor decide whether it uses this key.
			// 
			EmbeddableEditorBase editor = owningElement.Editor;
			if ( null != editor && editor.IsInputKey( keyData ) )
				return true;

			// The key is not an input key, so no Tab is pending from this call.
			isAutoCompleteModeAndTabKeyPending = false;

			return false;

		}

		/// <summary>
		/// Overriden. Called when the embedded control has been activated / got focus.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnEnter(EventArgs e)
		{
			if(this.OwningElement == null)
				return;

			if(null != this.OwningElement && null != this.OwningElement.Owner)
			{
				// The appearance is reapplied on enter, because the owner's colours may have
				// changed since Initialize, for example for the active cell.
				this.ApplyAppearance();

				this.OwningElement.Owner.OnEnterEditor(this.OwningElement.Editor);
			}

			base.OnEnter( e );
		}

		/// <summary>
		/// Overridden. Disposes off the embeddable text box.
		/// </summary>
		/// <param name="disposing">Indicates if its being called from Dispose or the Finalize.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && null != this.owningEditor )
			{
				// The owning editor is told before the base dispose so it can drop its reference
				// to this box.
				this.owningEditor.OnEmbeddableTextBoxDisposed( );
			}

			base.Dispose( disposing );

			// The font is cleared only after the base dispose, so the base class still has a valid
			// font while it tears down the handle.
			if ( disposing )
				this.Font = null;
		}

		/// <summary>
		/// Used to apply a certain appearance.
		/// </summary>
		/// <param name="appData">An AppearanceData structure containing the appearance information to use.</param>
		public void ApplyAppearance( AppearanceData appData )
		{
            bool readOnly = false;
			bool withBorders = false;
			Control owningControl = null;

            EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Standard;
            
            if ( null != this.OwningElement && null != this.OwningElement.Owner )
			{
				owningControl	= this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext );

                readOnly = this.OwningElement.Owner.IsReadOnly( this.OwningElement.OwnerContext );

				displayStyle	= this.OwningElement.Owner.GetDisplayStyle( this.OwningElement.OwnerContext );

				withBorders = this.OwningElement.DrawOuterBorders;
			}

			Nullable<Color> backColor = null, backColorActual;

			UltraControlBase ultraControl = owningControl as UltraControlBase;

			// The themed colours are used only when all of these hold: outer borders are drawn,
			// themes are active and used by an Ultra control, the display style is Standard, and
			// the themed alpha is not transparent.
			if ( withBorders && 
				XPThemes.IsThemeActive && null != ultraControl && ultraControl.UseOsThemesResolved &&
				EmbeddableElementDisplayStyle.Standard == displayStyle &&
				Alpha.Transparent != appData.ThemedElementAlpha )
			{
				if ( ! appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
					this.ForeColor = readOnly ? XPThemes.Edit.EditTextColorReadOnly : XPThemes.Edit.EditTextColor;
				else
					this.ForeColor = DrawUtility.MakeOpaque( appData.ForeColor );

				if ( ! appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					// Always want to use opaque background colors darkening the alpha if necessary.
					//
					if ( this.GetStyle(ControlStyles.SupportsTransparentBackColor) )
						backColor = readOnly ? XPThemes.Edit.EditFillColorReadOnly : XPThemes.Edit.EditFillColor;
					else
						backColor = readOnly ? Color.FromArgb(255, XPThemes.Edit.EditFillColorReadOnly) : Color.FromArgb(255, XPThemes.Edit.EditFillColor);
				}
				else 
				{
					// Back colours are forced opaque, and the property is only assigned on a real
					// change, because assigning BackColor repaints the box.
					backColorActual = Color.FromArgb( 255, appData.BackColor );

					if ( this.BackColor != backColorActual )
						backColor = backColorActual;
				}
			}
			else
			{
				this.ForeColor = appData.ForeColor;
			
				// Check if the control supports transparent colors first
				//
				if( this.GetStyle(ControlStyles.SupportsTransparentBackColor) )
					backColor = appData.BackColor;
				else
					backColor = Color.FromArgb( 255, appData.BackColor );
			}


			// Apply the disabled back color when the owner is disabled.
			//
			bool enabled;
			if ( null != this.OwningElement && null != this.OwningElement.Owner )
			{
				enabled = this.OwningElement.Owner.IsEnabled( this.OwningElement.OwnerContext );

				if( ! enabled )
				{
					if ( appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled) )
						backColor = DrawUtility.MakeOpaque( appData.BackColorDisabled );
					else
					{
						// When the appearance carries no disabled back colour, it is resolved from
						// the owner. If none is found there either, the enabled colour chosen
						// above is kept.
						AppearanceData grApp = new AppearanceData( );
						AppearancePropFlags flags = AppearancePropFlags.BackColorDisabled;
						this.Owner.ResolveAppearance( this.OwnerContext, ref grApp,
							ref flags );

						if ( grApp.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
							backColor = DrawUtility.MakeOpaque( grApp.BackColorDisabled );
					}
				}
			}
			
			// A null value means the current BackColor is already correct and is left unchanged.
			if( backColor.HasValue )
				this.BackColor = backColor.Value;

			// Changing the alignment can update TextAlign and cause leave events. Both leave flags
			// are switched on for the change and restored to their earlier values in the finally
			// block, even if a setter throws.
			bool oldDisableOnLeave					= this.disableOnLeave;

			bool prevDisableOwnerOnLeaveNotification = this.disableOwnerOnLeaveNotification;
			try
			{
				this.disableOnLeave						= true;
			
				// Disable the OnLeave notification while the alignment is changed.
				this.disableOwnerOnLeaveNotification    = true;

				this.TextHAlign							= appData.TextHAlign;
				this.TextVAlign							= appData.TextVAlign;
			}
			finally
			{
				this.disableOnLeave						= oldDisableOnLeave;
			
				this.disableOwnerOnLeaveNotification    = prevDisableOwnerOnLeaveNotification;
			}

			this.SetFont( ref appData, owningControl );
            
			Cursor cursor = null;
			if ( null != appData.Cursor )
				cursor = appData.Cursor;
			else
				cursor = Cursors.IBeam;

			// The cursor is only assigned when it differs. The I-beam is the default when the
			// appearance gives no cursor.
			if ( cursor != this.Cursor )
				this.Cursor = cursor;
		}

		/// <summary>
		/// Initializes embeddable control.
		/// </summary>
		/// <param name="owningElement">The UI element that owns the control.</param>
		public void Initialize(EmbeddableUIElementBase owningElement)
		{
			try
			{
				// Prevent the embeddable from being initialized more than once.
				// 
				if ( null == owningElement )
					return;

				// When the box is already initialized, the call only re-parents it if it has lost
				// its parent, and returns without touching its state. Failures while re-parenting
				// are ignored.
				if ( null != this.OwningElement )
				{
					try
					{
						// Check if our control has lost the parent in which case we want to add the 
						// control ourselves.
						if ( null == Utilities.GetParent( this ) )
							this.Parent		= this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext );
					}
					catch { }
					return;
				}

				// The element is stored before any owner queries, because ApplyAppearance,
				// ProcessAutoSizeEdit and the event overrides read it through OwningElement.
				this.owningElement = owningElement;
			
				// Disable onleave while initializing since applying the appearance
				// sets the text alignment which would otherwise leave edit mode.
				//
				this.disableOnLeave	= true;

                // The password character is cleared first, so a box reused from a password cell
                // never keeps its mask. It is set again below from the owner.
                this.PasswordChar = '\0';

				// The host controls navigation, so the box itself is never a tab stop.
				this.TabStop		= false;

				EmbeddableEditorOwnerBase owner	= owningElement.Owner;

				// Add the control to the owning control.
				try
				{
					this.Parent		= owner.GetControl( owningElement.OwnerContext );
				}
				catch{}

				object ownerContext				= owningElement.OwnerContext;
			
				// Reset the flag that indicates if the autosizing edit mode size calculations needs
				// to be recalculated.
				//
				this.recalcAutoSize				= true;

				// Get the auto size edit info.
				//
				bool				autoSize		= false;
				Size				startSize		= Size.Empty, maxSize = Size.Empty;
                
                AutoSizeEditInfoParameters autoSizeEditInfoParams = new AutoSizeEditInfoParameters( );
                object extObj = autoSizeEditInfoParams;
                if ( owner.GetExtendedInfo(ownerContext, ref extObj ) )
                {
                    autoSizeEditInfoParams = (AutoSizeEditInfoParameters)extObj;

                    if ( autoSizeEditInfoParams.autoSize )
                        this.AutoSizeEditInfo.Initialize( autoSizeEditInfoParams );
                    else
                        this.AutoSizeEditInfo.Reset();
                }
                else if (owner.GetAutoSizeEditInfo(ownerContext, out autoSize, out startSize, out maxSize))
                {
                    if (autoSize)
                        this.AutoSizeEditInfo.Initialize(startSize, maxSize);
                    else
                        this.AutoSizeEditInfo.Reset();
                }
                else
                    this.AutoSizeEditInfo.Reset();

				CharacterCasing cc = owner.GetCharacterCasing( ownerContext );

				if ( CharacterCasing != cc )
					CharacterCasing = cc;

				// Try to get the max length.
				//
				int maxLength;
				if( owner.GetMaxLength( ownerContext, out maxLength ) )
				{
					if ( this.MaxLength != maxLength )
						this.MaxLength = maxLength;
				}
				else
					this.MaxLength = 0;

				// Get the password character.
				//
				char passwordChar;
				if( owner.GetPasswordChar( ownerContext, out passwordChar ) )			
					this.PasswordChar = passwordChar;
				else
					this.PasswordChar = '\0';

				bool enabled = owner.IsEnabled(ownerContext);
				if ( Enabled != enabled )
					Enabled = enabled;

				bool readOnly = owner.IsReadOnly( ownerContext );
				if( ReadOnly != readOnly )
				{
					ReadOnly = readOnly;
				}
				
				bool multiLine = false;
				multiLine      = owner.IsMultiLine(ownerContext);
				bool wordWrap  = owner.WrapText(ownerContext);

				// code for IMM-enabled fonts 
				bool usingDefaultFont = TypeDescriptor.GetProperties(typeof(Control))["Font"].ShouldSerializeValue(this);
				// Changing Multiline or WordWrap recreates the handle. While the default font is
				// in use, the font is cleared around that change and put back afterwards.
				bool needsReset = usingDefaultFont && 
					((multiLine && !Multiline) || (wordWrap && !WordWrap));

				// Only reset the font when the control has a width; otherwise the width
				// may be forced to zero.
				//
				Font	savedFont = this.Font;
				// The reset only happens when Width is above zero, so a box that has not been
				// sized yet is left alone.
				needsReset        = needsReset && (Width > 0);
				if (needsReset)
				{
					Font = null;
				}

				// Don't reset the properties unless they have changed.
				//
				if ( Multiline != multiLine ) 
				{
					Multiline = multiLine;
				}

                Control parent = Utilities.GetParent( this );
                if ( parent != null )
                    ImeMode = this.ReadOnly ? ImeMode.Disable : parent.ImeMode;

				if ( WordWrap != wordWrap )
					WordWrap = wordWrap;

				// code for IMM-enabled fonts --- continued
				if (needsReset)
				{
					Font = savedFont;
				}

				ContextMenu contextMenu = owningElement.Owner.GetContextMenu( owningElement.OwnerContext );
				if ( this.ContextMenu != contextMenu )
					this.ContextMenu = contextMenu;

				ContextMenuStrip contextMenuStrip = owningElement.Owner.GetContextMenuStrip( owningElement.OwnerContext );
				if ( this.ContextMenuStrip != contextMenuStrip )
					this.ContextMenuStrip = contextMenuStrip;

				ScrollBars = owningElement.Owner.GetTextBoxScrollBars( owningElement.OwnerContext );

				// Take over the causes validation setting of the parent.
				//
				if ( null != parent )
					this.CausesValidation = parent.CausesValidation;

				EditorWithText textEditor = owningElement.Editor as EditorWithText;
                if ( textEditor != null )
                {
                    // Zeroing the size first makes ProcessAutoSizeEdit return early when the text
                    // is assigned on the next line. Auto sizing then runs once, at the explicit
                    // call further down, against the final text.
                    this.SetBounds( this.Left, this.Top, 0, 0 );
                    SetTextWithoutFiringValueChangedEvent( textEditor.GetElementText( owningElement, true ) );
                }
                else
                {
                    object editTextValue = owningElement.Editor.GetDataFilteredDestinationValue(
                        ConversionDirection.EditorToDisplay, owningElement.Owner, owningElement.OwnerContext );

                    // Get NullText in terms of the display text.
                    // 
                    string displayText = string.Empty;
                    owningElement.Owner.GetNullText( owningElement.OwnerContext, out displayText );

                    // If edit text value is null then use the null text as the display text.
                    //
                    if ( null != editTextValue )
                    {
                        string stringDataValue = string.Empty;

                        stringDataValue = owningElement.Editor.DataValueToText( editTextValue, owningElement.Owner, owningElement.OwnerContext );

                        if ( null != stringDataValue )
                            SetTextWithoutFiringValueChangedEvent( stringDataValue );
                        else
                            SetTextWithoutFiringValueChangedEvent( string.Empty );
                    }
                    else
                        SetTextWithoutFiringValueChangedEvent( displayText );
				}
                
				this.ProcessAutoSizeEdit( );

				AppearanceData appData = new AppearanceData	( );
				AppearancePropFlags	requestedProps			= AppearancePropFlags.BackColor 
					| AppearancePropFlags.ForeColor 
					| AppearancePropFlags.FontName
					| AppearancePropFlags.TextHAlign
					| AppearancePropFlags.TextVAlign
					| AppearancePropFlags.FontBold
					| AppearancePropFlags.FontItalic 
					| AppearancePropFlags.FontUnderline  
					| AppearancePropFlags.FontStrikeout 
					| AppearancePropFlags.FontSize
					| AppearancePropFlags.Cursor;

				owningElement.InitAppearanceInternal( ref appData, ref requestedProps );

				this.ApplyAppearance( appData );

				if ( null != owningElement && null != textEditor && textEditor.ShouldSelectAllTextOnFocus )
					this.SelectAll( );

				// This is reached only on success, so a failed initialization leaves leave
				// handling disabled.
				this.disableOnLeave = false;
			}
			finally
			{
				// The owning element is assigned here even if initialization throws part way. The
				// element is then not lost, and a later Initialize call takes the re-initialize
				// path above.
				if ( null != owningElement )
					this.owningElement = owningElement;
			}
		}

		/// <summary>
		/// Used to uninitialize the embeddable control.
		/// </summary>
		public void UnInitialize()
		{
			owningElement = null;
		}

		/// <summary>
		/// Method to move the contorl to its right location.
		/// </summary>
		/// <param name="bounds">The bounds of the owning uielement's edit rect.</param>
		public void PositionControl(Rectangle bounds)
		{
			// If auto size info is specifed and recalcAutoSize flag is false then
			// we want to not do anything here.
			// 
			if ( this.AutoSizeEditInfo.AutoSize && ! this.recalcAutoSize )
				return;

			this.recalcAutoSize = false;

			// Nothing to do when the box already sits at non-negative coordinates and either
			// matches the requested bounds or has no owning element.
			if ( this.Bounds.X >= 0 && this.Bounds.Y >= 0 && ( this.Bounds ==  bounds || null == this.owningElement ) )
				return;

			int top		= bounds.Top;
			int left	= bounds.Left;
			int width	= bounds.Width;

			// The height is measured from the font, plus the spell checker marker when there is
			// one. A single-line box is therefore only as tall as one line of text.
			int height	= GetTextHeight( );

			if ( ! this.Multiline )
			{
				if ( VAlign.Middle == this.TextVAlign )
					top += ( bounds.Height / 2 ) - ( height / 2 );
				else if ( VAlign.Bottom == this.TextVAlign )
					top = bounds.Bottom - height;
			}
			else
			{
				// For multiline text boxes, the height should be the bounds' height.
				height = bounds.Height;
				
			}

			Rectangle controlRect	= new Rectangle( left, top, width, height );

			if ( this.Bounds ==  controlRect )
				return;

			// Preserve the selection of the editor across the repositioning.
			//
			int selectionStart	= 0;
			int selectionLength = 0;
			if ( null != this.OwningElement )
			{
				selectionStart	= this.OwningElement.Editor.SelectionStart;
				selectionLength = this.OwningElement.Editor.SelectionLength;
			}

			// The selection is cleared before the move and put back afterwards from the editor's
			// saved values. This only happens when there is a selection and auto sizing is off.
			if ( selectionLength > 0 && null != this.OwningElement &&
				! this.AutoSizeEditInfo.AutoSize )
			{
				this.SelectionStart		= 0;
				this.SelectionLength	= 0;
			}

			// Set the new bounds.
			//
			this.SetBounds( controlRect.Left, controlRect.Top, controlRect.Width, controlRect.Height );

            if ( selectionLength > 0 && null != this.OwningElement &&
                ! this.AutoSizeEditInfo.AutoSize )
            {
                this.SelectionStart = selectionStart;
                this.SelectionLength = selectionLength;
            }

            this.ProcessAutoSizeEdit( );
		}

		/// <summary>
		/// Initializes the text in the control
		/// </summary>
		/// <param name="text">The text in the editor.</param>
		public void InitializeText(string text)
		{
			SetTextWithoutFiringValueChangedEvent( text );
		}


		internal void SetTextWithoutFiringValueChangedEvent( string text )
		{
			// OnTextChanged checks disableOnTextChanged. While it is set, auto sizing still runs,
			// but the editor listener is not told of the change, so programmatic text is not
			// treated as user input.
			this.disableOnTextChanged = true;
			this.Text = text;
			this.disableOnTextChanged = false;
		}
		
		/// <summary>
		/// Indicates the vertical alignment of the text within the control.
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
				if ( value == VAlign.Default )
					this.textVAlign = VAlign.Top;

				this.textVAlign = value;
			}
		}

		/// <summary>
		/// Indicates the horizontal alignment of the text within the control.
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}
			set	
			{ 
				this.textHAlign = value;
			
				if ( value == HAlign.Left || value == HAlign.Default )
					this.TextAlign = HorizontalAlignment.Left;
			
				if ( value == HAlign.Center )
					this.TextAlign = HorizontalAlignment.Center;

				if ( value == HAlign.Right )
					this.TextAlign = HorizontalAlignment.Right;
			}		
		}

		/// <summary>
		/// The UI element that owns the control.
		/// </summary>
		internal EmbeddableUIElementBase OwningElement
		{
			get
			{
				return this.owningElement;
			}
		}

		/// <summary>
		/// The owner of the owning element.
		/// </summary>
		internal EmbeddableEditorOwnerBase Owner
		{
			get
			{
				if ( null == this.OwningElement )
					return null;

				return this.OwningElement.Owner;
			}
		}

		/// <summary>
		/// The owner context of the owning element.
		/// </summary>
		internal object OwnerContext
		{
			get
			{
				if ( null == this.OwningElement )
					return null;

				return this.OwningElement.OwnerContext;
			}
		}

		/// <summary>
		/// The editbox will not let the uielement leave from edit when this is on.
		/// </summary>
		public bool DisableOwnerOnLeaveNotification
		{
			get
			{
				return this.disableOwnerOnLeaveNotification;
			}
			set
			{
				this.disableOwnerOnLeaveNotification = value;
			}
		}

		/// <summary>
		/// Object that processes the auto size edit information for multiline texts.
		/// </summary>
		internal AutoSizeEditInfo AutoSizeEditInfo
		{
			get
			{
				if ( null == this.autoSizeEditInfo )
					this.autoSizeEditInfo = new AutoSizeEditInfo( this );

				return this.autoSizeEditInfo;
			}
		}

		#region Base Class Overrides

		internal virtual bool IsFullTrust
		{
			get { return false; }
		}

		internal virtual bool IsHandlingCutMessage
		{
			get { return false; }
		}

		#endregion // Base Class Overrides

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		#region Virtual Overrides

		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		/// <param name="e">A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// OnKeyDown indicates that the keystroke wasn't the TAB key.
			this.isAutoCompleteModeAndTabKeyPending = false;

			// If the owning element isn't set we don't invoke the base class
			// because if we did it could cause a crash
			if ( null == this.OwningElement )
				return;

			this.OwningElement.Editor.RaiseKeyDownEvent( e );

			if ( e.Handled )
				return;

			// This is checked again because handlers of the key event may uninitialize the box,
			// which clears the owning element.
			if ( null == this.OwningElement )
				return;

			IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
			if ( null != tbListener )
			{
				tbListener.OnKeyDown( e );

				if ( e.Handled )
					return;
			}

			base.OnKeyDown( e );
		}

		/// <summary>
		/// Raises the KeyUp event.
		/// </summary>
		/// <param name="e">A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// When a TAB key was intercepted in auto complete mode, run the key down
			// processing so that the leave logic takes place.
			// 
			if ( this.isAutoCompleteModeAndTabKeyPending )
			{
				this.isAutoCompleteModeAndTabKeyPending = false;

				// Check for Tab or Shift-Tab keys
				if ( e.KeyData == Keys.Tab || e.KeyData == ( Keys.Tab | Keys.Shift ) )
				{
					// This replays the key down for the Tab that was remembered in IsInputKey. Any
					// other key only clears the flag.
					this.OnKeyDown( e );
				}
			}							

			// If the owning element isn't set we don't invoke the base class
			// because if we did it could cause a crash
			if ( null == this.OwningElement )
				return;

			this.OwningElement.Editor.RaiseKeyUpEvent( e );

			if ( e.Handled )
				return;

			if ( null == this.OwningElement )
				return;

			IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
			if ( null != tbListener )
			{
				tbListener.OnKeyUp( e );

				if ( e.Handled )
					return;
			}

			base.OnKeyUp( e );
		}

		/// <summary>
		/// Raises the KeyPress event.
		/// </summary>
		/// <param name="e">A KeyPressEventArgs that contains the event data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// If the owning element isn't set we don't invoke the base class
			// because if we did it could cause a crash
			if ( null == this.OwningElement )
				return;

			this.OwningElement.Editor.RaiseKeyPressEvent( e );

			if ( e.Handled )
				return;

			if ( null == this.OwningElement )
				return;

			IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
			if ( null != tbListener )
			{
				tbListener.OnKeyPress( e );

				if ( e.Handled )
					return;
			}

			base.OnKeyPress( e );
		}

		/// <summary>
		/// Occurs when the value of the System.Windows.Forms.TextBox.Text property changes.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnTextChanged(EventArgs e)
		{
			if ( null == this.OwningElement )
				return;

			if ( this.IgnoreTextChanged )
			{
				base.OnTextChanged( e );
				return;
			}
            
			// Don't process the text change if we are intercepting input for the TAB key.
			// 
			if ( ! isAutoCompleteModeAndTabKeyPending )
			{
				this.recalcAutoSize = true;
				this.ProcessAutoSizeEdit( );

				if ( ! this.disableOnTextChanged && null != this.OwningElement )
				{
					object ownerContext					= this.OwningElement.OwnerContext;

					UltraControlBase uef = this.Owner == null ? null : this.Owner.GetControl( ownerContext ) as UltraControlBase;

					bool shouldQueueNotifications = false;

					try
					{
						// Queue the automation notifications while the listener processes the change.
						//
						if ( null != uef )
						{
							// Automation notifications are queued while the listener runs. The
							// previous queuing state is restored in the finally block, even if the
							// listener throws.
							shouldQueueNotifications = uef.ShouldQueueUIANotifications;
							uef.ShouldQueueUIANotifications = true;
						}
						IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
						if ( null != tbListener )
							tbListener.OnTextChanged( );
					}
					finally
					{
						if ( null != uef )
							uef.ShouldQueueUIANotifications = shouldQueueNotifications;
					}
				}
			}

			base.OnTextChanged( e );
		}

		/// <summary>
		/// Raises the GotFocus event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			// OnGotFocus indicates that the keystroke wasn't the TAB key.
			this.isAutoCompleteModeAndTabKeyPending = false;

			if ( null != this.OwningElement && null != this.OwningElement.Owner )
				this.OwningElement.Owner.OnEditorGotFocus( this.OwningElement.Editor );

			base.OnGotFocus( e );
		}

		/// <summary>
		/// Raises the LostFocus event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// OnLostFocus indicates that the keystroke wasn't the TAB key.
			this.isAutoCompleteModeAndTabKeyPending = false;

			if ( null == this.OwningElement )
			{
				base.OnLostFocus( e );
				return;
			}

			if ( null != this.OwningElement.Owner )
				this.OwningElement.Owner.OnEditorLostFocus( this.OwningElement.Editor );

			// Save the selection start/length so we can restore it later
			//
			if ( null != this.OwningElement && this.OwningElement.IsInEditMode &&
				this.OwningElement.Editor.SupportsSelectableText )
			{
				this.OwningElement.Editor.SelectionStart = this.SelectionStart;
				this.OwningElement.Editor.SelectionLength = this.SelectionLength;
			}
            
			Form parentForm = UltraControlBase.GetParentForm( this );
			
            // With no parent form, leave processing runs on lost focus. On a user control on the
            // active form, it runs only when the form's active control has moved elsewhere.
            // OnLeave alone may not fire in those cases.
            if ( null == parentForm )
			{
			    ProcessOnLeave( EventArgs.Empty );                
			}
            else if ( null != parentForm && this.IsOnUserControl( ) && 
                Utilities.IsControlOnActiveForm( this ) &&
                ! object.ReferenceEquals( parentForm.ActiveControl, this ) )			
			{
				this.ProcessOnLeave( EventArgs.Empty );
			}

			base.OnLostFocus( e );
		}

		/// <summary>
		/// Raises the Leave event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLeave(EventArgs e)
		{
			if ( null == this.OwningElement )
			{
				base.OnLeave( e );
				return;
			}

			this.ProcessOnLeave( e );
			base.OnLeave( e );
		}

		#region OnMouseDown Handler

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Don't pass the mouse down to the element while it is being simulated.
			//
			if ( ! this.IsSimulatingMouseDown && null != this.OwningElement )
			{
				this.OwningElement.RaiseMouseDownEvent( this.OwningElement, e, false );
				
				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
				{
					tbListener.OnMouseDown( e );
				}
			}

			base.OnMouseDown( e );
		}

		#endregion // OnMouseDown Handler

		#region OnMouseUp Handler

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			if ( null != this.OwningElement )
			{
				this.OwningElement.RaiseMouseUpEvent( this.OwningElement, e, false );

				// This is checked again because the mouse up handlers may have cleared the owning
				// element.
				IEmbeddableTextBoxListener tbListener = null == this.OwningElement ? null : this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
				{
					tbListener.OnMouseUp( e );
				}
			}

			// Raising the mouse up on the element may dispose this control, in which
			// case the base class must not be called.
			// 
			if ( this.IsDisposed )
				return;

			base.OnMouseUp( e );
		}

		#endregion // OnMouseUp Handler

		#region OnMouseEnter Handler

		/// <summary>
		/// Raises the MouseEnter event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseEnter( EventArgs e )
		{	
			if ( null != this.OwningElement )
				this.OwningElement.OnMouseEnter( );

			base.OnMouseEnter(e);
		}

		#endregion // OnMouseEnter Handler

		#region OnMouseLeave Handler

		/// <summary>
		/// Raises the MouseLeave event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseLeave( EventArgs e )
		{
			if ( null != this.OwningElement )
				this.OwningElement.OnMouseLeave( );
			base.OnMouseLeave( e );
		}

		#endregion // OnMouseLeave Handler

		#region OnMouseWheel Handler

		/// <summary>
		/// Raises the MouseWheel event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Propagate the mouse wheel to the editor when it is in edit mode and
			// the event hasn't been handled.
			//
			base.OnMouseWheel( e );
			// Listeners only see wheel events that the base control did not handle, and only while
			// the editor is in edit mode.
			HandledMouseEventArgs handledMouseEvent = e as HandledMouseEventArgs;
			if ( null != handledMouseEvent && handledMouseEvent.Handled )
				return;

			EmbeddableEditorBase editor = null != this.OwningElement ? this.OwningElement.Editor : null;
			if ( null != editor && editor.IsInEditMode )
			{
				IEmbeddableTextBoxListener tbListener = editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnMouseWheel( e );
			}
		}
		#endregion // OnMouseWheel Handler

		#region OnReadOnlyChanged Handler

		/// <summary>
		/// Overridden. Raises the ReadOnlyChanged event.
		/// </summary>
		protected override void OnReadOnlyChanged( EventArgs e ) 
		{
			base.OnReadOnlyChanged( e );
			// Read-only changes alter the themed colours and the disabled colours, so the
			// appearance is resolved again.
			this.ApplyAppearance( );
		}

		#endregion // OnReadOnlyChanged Handler

		#endregion // Virtual Overrides

		private int GetTextHeight( ) 
		{
			Graphics graphics = DrawUtility.GetCachedGraphics( this );


			// Use a character that has a descender.
			// 
			SizeF tmpSize	= DrawUtility.MeasureString( graphics, "Wj", this.Font, this.Owner, this.OwnerContext );
			Size tmpPxSize	= tmpSize.ToSize( );
			int height		= tmpPxSize.Height; 

			DrawUtility.ReleaseCachedGraphics( graphics );

			// Leave room for the spell checker error marker.
			//
			IUltraSpellChecker spellChecker = this.Owner == null ? null : this.Owner.GetSpellChecker( this.OwnerContext );
			if ( null != spellChecker )
				height += EmbeddableTextBox.spellCheckerErrorMarkerHeight;

			return height;
		}

		// Lets callers get at the base class implementation of IsInputKey.
		// 
		internal protected bool InternalIsInputKey( Keys keyData )
		{
			return base.IsInputKey( keyData );
		}

        /// <summary>
        /// Method to process the auto size editing.
        /// </summary>
        private void ProcessAutoSizeEdit( )
        {
            // Check if its an auto edit size.
            //
            if (!this.AutoSizeEditInfo.AutoSize || this.OwningElement == null )
                return;

			// A zero width or height means the box has not been laid out yet. Initialize relies on
			// this: it sets the bounds to zero before assigning the text, so that assignment does
			// not trigger a resize.
			if ( this.Bounds.Width == 0 || this.Bounds.Height == 0 )
				return;

			Control owningControl			= OwningElement.Owner.GetControl( OwningElement.OwnerContext );
            int width                       = 0;
            int height                      = 0;

			// Resetting the bounds causes the control to lose its selection, so save it.
			//
			int savedSelectionStart  = this.SelectionStart;
			int savedSelectionLength = this.SelectionLength;

			Graphics g = null;
            try
            {
				// Measure directly on this control through the cached graphics.
				// 
				g = DrawUtility.GetCachedGraphics( this );

				width        = this.Bounds.Width;
				height       = this.Bounds.Height;

                SizeF tmpS2Z = Size.Empty;
                string strNodeText = this.Text == null ? string.Empty : this.Text;
                bool multiline = this.Multiline;

                if (multiline)
                {
					if ( this.AutoSizeEditInfo.HasStartSize )
						width = Math.Max( width, this.AutoSizeEditInfo.StartSize.Width );

					// Add characters with a descender so the height is correct.
					//
					if ( this.AutoSizeEditInfo.AddExtraLineForPadding )
						strNodeText = strNodeText + "\nWj";
					else
						strNodeText = strNodeText + "Wj";
					
					tmpS2Z = DrawUtility.MeasureString( g, strNodeText, this.Font, width, this.Owner, this.OwnerContext );
                }
                else
                {
                    // One extra "W" is measured, so the box is about one wide character wider than
                    // the current text.
                    strNodeText      = strNodeText + "W";

					tmpS2Z           = DrawUtility.MeasureString(g, strNodeText, this.Font, this.Owner, this.OwnerContext);
                }

                // Measured sizes are rounded up, so partial pixels are never cut off. For example,
                // 37.2 by 14.6 becomes 38 by 15.
                width  = (int)Math.Ceiling( tmpS2Z.Width );
                height = (int)Math.Ceiling( tmpS2Z.Height );

                Rectangle pRect = this.OwningElement.Rect;

				if ( multiline )
					width   = Math.Max( width, pRect.Width );

				if ( this.AutoSizeEditInfo.HasStartSize )
				{
					width   = Math.Max( width, this.AutoSizeEditInfo.StartSize.Width );

					if ( multiline )
						height  = Math.Max( height, this.AutoSizeEditInfo.StartSize.Height );
				}

				if ( this.AutoSizeEditInfo.HasMaxSize )
				{
					if ( this.AutoSizeEditInfo.MaxSize.Width > 0 )
						width = Math.Min( width, this.AutoSizeEditInfo.MaxSize.Width );

					if ( multiline && this.AutoSizeEditInfo.MaxSize.Height > 0 )
						height = Math.Min( height, this.AutoSizeEditInfo.MaxSize.Height );
				}

				if ( multiline )
				{                
					height  = Math.Max( height, pRect.Height );

					// Also try to increase the height to prevent textbox extending into other
					// control's area.
					//
					if ( this.AutoSizeEditInfo.MultiLineTextboxHeightPadding > -1 )
						height += this.AutoSizeEditInfo.MultiLineTextboxHeightPadding;
					else
						height += 10;
				
					Rectangle textBoxOwningControlLocation = owningControl.RectangleToScreen( owningControl.ClientRectangle );

					Rectangle expectedTextBoxRect = owningControl.RectangleToScreen( 
						new Rectangle( pRect.Location, new Size( width, height ) ) );

					// If the new height is greater than the owning control, set that as the max height.
					//
					if ( expectedTextBoxRect.Height > textBoxOwningControlLocation.Height )
					{
						this.SetBounds( pRect.Left, 0, width, owningControl.Height );
					}
					else if ( expectedTextBoxRect.Bottom > textBoxOwningControlLocation.Bottom )
					{
						// The box is moved up by the overflow so it ends at the control's bottom.
						// For example, an expected bottom of 530 against a client bottom of 500
						// moves it up 30.
						int amountToMove = expectedTextBoxRect.Bottom - textBoxOwningControlLocation.Bottom;
						this.SetBounds( pRect.Left, pRect.Top - amountToMove, width, height );
					}
					else
						this.SetBounds( pRect.Left, pRect.Top, width, height );

					// Show a border when the text box extends beyond the element.
					//
					if ( width > pRect.Width || height > pRect.Height )
						this.SetBorderStyle(BorderStyle.FixedSingle);
					else
						this.SetBorderStyle(BorderStyle.None);
				}
                else
                {
                    Rectangle parentRect, actualRect;
                    
					int heightDif;
                    int widthDif;

                    // Keep the edit box within the client area of the owning control.
                    //
                    if ( null != owningControl )
                    {
                        parentRect			= owningControl.RectangleToScreen( owningControl.ClientRectangle );
                        actualRect			= owningControl.RectangleToScreen( this.Bounds );

						heightDif			= parentRect.Bottom - actualRect.Y;

                        // The height is only clipped when the box's top lies inside the client
                        // area, meaning the difference is positive. In that case the box stops at
                        // the client bottom.
                        if ( heightDif > 0 && heightDif < height  )
                            height = heightDif;

						// This goes through the owning control's parent, which may be null. Any
						// failure here simply leaves the width unclipped.
						try
						{
							Control grid = owningControl.Parent;

							parentRect		= grid.RectangleToScreen( owningControl.Bounds );
							actualRect		= owningControl.RectangleToScreen( this.Bounds );

							widthDif		= parentRect.Right - actualRect.Left;
							width			= Math.Min( width, widthDif );
						}
						catch{}
                    }

                    Rectangle textRect = this.OwningElement.Rect;

                    EditorWithText textEditor = this.OwningElement.Editor as EditorWithText;
                    if ( null != textEditor )
                        textRect = textEditor.TextBoxRect;

                    int availableWidth  = textRect.Right - this.Left;
                    int availableHeight = textRect.Bottom - this.Top;

					if ( width > availableWidth || height > availableHeight )
                    {
						// Adjust the size of the editor control since it has a border.
						//
						this.SetBorderStyle(BorderStyle.FixedSingle);
						// The FixedSingle border takes one pixel on each side, so two pixels are
						// added to keep the text area the measured size.
						width += 2;
						height += 2;
                    }
                    else
						this.SetBorderStyle(BorderStyle.None);

					// Never make this control smaller than the available area.
					//
					width	= Math.Max(width, availableWidth);
					// This guarantees the box never ends up smaller than the area left in the
					// element's text rectangle.
					height	= Math.Max(height, availableHeight);

					this.SetBounds( this.Left, this.Top, width, height );
                }  

				this.AutoSizeEditInfo.ProcessingAutoEdit = true;

                // Move to end of text
                //
				if (this.Text != null && this.Text.Length > 0)
				{
					this.SelectionStart = this.Text.Length - 1;
				}

                // Setting the bounds can change the selection, so the selection saved before
                // measuring is restored here.
                this.SelectionStart = savedSelectionStart;
                this.SelectionLength = savedSelectionLength;
            }
            finally
            {
                // The cached graphics is always released, even when measuring or setting the
                // bounds throws.
                if ( null != g )
                    DrawUtility.ReleaseCachedGraphics( g );
            }
        }

        internal bool SetFocusWithValidation()
        {
            // Sets focus and exits edit mode if focusing fails.
            if (this.Focused)
                return true;

            bool result = Utilities.FocusControl( this );
            // If focus cannot be taken, edit mode is exited so the editor is not left editing
            // without focus.
            if ( !result && null != this.OwningElement )
                this.OwningElement.Editor.ExitEditMode( false, true );

			return result;
		}

		internal bool IsOnUserControl( )
		{
			UIPermission ui;
			try
			{
				ui = new UIPermission( UIPermissionWindow.AllWindows );
				// The UI permission is asserted only where allowed, so that the Parent chain can
				// be walked. A SecurityException is treated as not being on a user control.
				if ( Utilities.CanAssert )
					ui.Assert( );

				if ( null == this.Parent )
				{
					return false;
				}

				Control ctx = this.Parent;
				while( null != ctx )
				{
					if ( ctx is System.Windows.Forms.UserControl )
						return true;

					ctx = ctx.Parent;
				}
			}
			catch ( SecurityException )
			{
			}

			return false;
		}

		private void ProcessOnLeave(EventArgs e)
		{
            // The owning control may not be available, so guard the check.
            // 
            try
            {
				// When the owner's control is not on the active form, both suppression flags are
				// cleared, so leaving is always reported in that case. Failures while getting the
				// control are ignored.
				if ( ! Utilities.IsControlOnActiveForm( this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext ) ) )
				{
					this.disableOwnerOnLeaveNotification	= false;
					this.disableOnLeave						= false;
				}
            }
            catch { }
            
			if ( !this.disableOnLeave && !this.disableOwnerOnLeaveNotification )
			{
				// Don't raise the OnLeaveEditor notification while the editor is exiting edit mode.
				// 
				if ( ! this.OwningElement.Editor.IsExitingEditMode )
					this.OwningElement.Owner.OnLeaveEditor( this.OwningElement.Editor );

				// OnLeaveEditor may end editing and uninitialize the box, which clears the owning
				// element.
				if ( null == this.OwningElement )
					return;

				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnLeave( );

				// If the editor has moved on to another element, the old element's children are
				// dirtied so they are redrawn without the text box.
				if ( this.OwningElement != this.OwningElement.Editor.ElementBeingEdited )
				{
					this.owningElement.DirtyChildElements( true );
				}
			}
		}

		internal void SetFont(ref AppearanceData appData, Control owningControl)
		{
            Font font = owningControl == null ? null : owningControl.Font;
            
            // With no owning control, the appearance's font data is based on Control.DefaultFont.
            Font editFont = appData.FontData.CreateFont( owningControl == null ? Control.DefaultFont : font );

            UltraControlBase ueb = owningControl as UltraControlBase;

			// A control that is not an Ultra control uses a zoom factor of 1, so the font is
			// unscaled.
			float zoomFactor	= ueb == null ? 1.0f : ueb.ZoomFactor;

			if ( null != editFont )
				this.Font = Utilities.GetFontForZoomFactor( editFont, zoomFactor, true );
			else
				this.Font = Utilities.GetFontForZoomFactor( font, zoomFactor, false );
		}

		internal void SetBorderStyle( BorderStyle borderStyle )
		{
			// Changing BorderStyle on a TextBox recreates its window handle, which can raise focus
			// and leave events. The owner's leave notification is held off meanwhile and only
			// restored if this call turned it on.
			bool prevValue = this.DisableOwnerOnLeaveNotification;
			try
			{
				if ( ! prevValue )
					this.DisableOwnerOnLeaveNotification = true;

				this.BorderStyle = borderStyle;
			}
			finally
			{
				if ( ! prevValue )
					this.DisableOwnerOnLeaveNotification = false;
			}
		}
		
		
		/// <summary>
		/// Resolves the appearance of the owning element and applies it.
		/// </summary>
		internal void ApplyAppearance()
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontName | 
										AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.BackColorDisabled | 
										AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline  | 
										AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.ThemedElementAlpha |
										AppearancePropFlags.Cursor;

			if ( null != this.OwningElement && null != this.OwningElement.Owner )
			{
				this.OwningElement.InitAppearanceInternal( ref appData, ref flags );
				
				this.ApplyAppearance( appData );
			}
		}

		/// <summary>
		/// Raises the Click event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnClick( EventArgs e )
		{
			if ( null != this.OwningElement && this.OwningElement.Editor.IsInEditMode )
			{
				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnClick( );
			}

			base.OnClick( e );
		}

		/// <summary>
		/// Raises the DoubleClick event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnDoubleClick( EventArgs e )
		{
			if ( null != this.OwningElement && this.OwningElement.Editor.IsInEditMode )
			{
				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnDoubleClick( );
			}

			base.OnDoubleClick( e );
		}

		/// <summary>
		/// Raises the MouseHover event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseHover( EventArgs e )
		{
			if ( null != this.OwningElement && this.OwningElement.Editor.IsInEditMode )
			{
				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnMouseHover( );
			}

			base.OnMouseHover( e );
		}
		
		/// <summary>
		/// Raises the MouseMove event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			if ( null != this.OwningElement && this.OwningElement.Editor.IsInEditMode )
			{
				IEmbeddableTextBoxListener tbListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != tbListener )
					tbListener.OnMouseMove( e );
			}

			base.OnMouseMove( e );
		}

		/// <summary>
		/// Indicates whether a mouse down is being simulated.
		/// </summary>
		protected virtual bool IsSimulatingMouseDown
		{
			get
			{
				return false;
			}
		}

        #region IEmbeddedControl Members

        UIElement IEmbeddedControl.OwningElement
        {
            // This returns the stored field directly, which is null after UnInitialize.
            get { return this.owningElement; }
        }

        #endregion

        internal virtual bool IgnoreTextChanged
		{
			get
			{
				return false;
			}
		}

		internal virtual bool IsInIMEComposition
		{
			get
			{
				return false;
			}
		}

		internal EditorWithText OwningEditor
		{
			get
			{
				return this.owningEditor;
			}
		}
	}
}
