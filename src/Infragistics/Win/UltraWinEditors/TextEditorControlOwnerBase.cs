namespace Infragistics.Win.UltraWinEditors
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
    using System.Security.Permissions;
    using System.Globalization;
    using System.Reflection;
	
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.UltraMessageBox;




	#region TextEditorControlOwnerBase Class

	/// <summary>
	/// Provides information about editor control use of embeddable editors to
	/// obtain information about attributes for the currently displayed text. 
	/// </summary>
	public abstract class TextEditorControlOwnerBase 
		: EditorButtonControlBase.EditorButtonOwnerInfo
	{
		private TextEditorControlBase			control;
		private EditorWithText					editor;

		/// <summary>
		/// Initializes a new instance of a TextEditorControlOwnerBase.
		/// </summary>
		/// <param name="control">Associated control.</param>
		protected TextEditorControlOwnerBase(TextEditorControlBase control ) 
			: base(control)
		{
            if ( control == null )
            {
                throw new ArgumentException(SR.GetString("LE_V2_Exception_3"));
            }
 
			this.control	= control;
			this.editor		= control.ControlEditor;
		}
 
		/// <summary>
		/// Returns the datatype
		/// </summary>
		public override Type GetDataType( object ownerContext )
		{
			return typeof(System.String);
		}

		/// <summary>
		/// Returns the empty space padding in the element region. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <param name="size">Returns the padding to add to each edge of editor area of the element. </param>
		/// <returns>True if we specify the padding and should ignore what the user has set on the element</returns>
		public override bool GetPadding( object ownerContext, out Size size )
		{
            size = new Size(0, 0);
			return false;
		}
 
		/// <summary>
		/// Returns the value of the currently edited data
		/// </summary>
		public override object GetValue( object ownerContext )
		{
            try
            {
                // Raises isInGetValue for the duration of the Value read so the control can tell
                // that the read comes from the editor. The finally block clears it even if the
                // getter throws.
                control.isInGetValue = true;
                return control.Value;
            }
            finally
            {
                control.isInGetValue = false;
            }
		}

		/// <summary>
		/// Indicates if the currently edited data is nullable.
		/// </summary>
		public override bool IsNullable( object ownerContext )
		{
			return this.control.Nullable;
		}

		/// <summary>
		/// Resolves the appearance for a specific area of the edited cell.
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <param name="appearance">AppearanceData with ref.</param>
		/// <param name="requestedProps">AppearancePropFlags with ref.</param>
		/// <param name="area">Enum value that identifies which area in a cell to resolve the appearance.</param>
		/// <param name="hotTracking">Identifies if the hot tracking appearance should be resolved.</param>
		/// <param name="customArea">Identifies the custom region of the editor to resolve appearance.</param>
		/// <returns>True if the appearance has been resolved for area and handled, else false.</returns>
		public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			bool handled = false;

			// NullText is always reported as handled, even without a NullTextAppearance, so the
			// area is never resolved further by the caller.
			if ( area == EmbeddableEditorArea.NullText )
			{
				if ( this.control.HasNullTextAppearance )
					this.control.NullTextAppearance.MergeData( ref appearance, ref requestedProps );

				handled = true;
			}
			else if ( area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text )
			{
				this.control.ResolveAppearance( ref appearance, ref requestedProps );
				handled = true;
			}
				
			// Areas other than NullText, Default and Text return false, leaving resolution to the
			// caller.
			return handled;
		}

		/// <summary>
		/// Determines if the editor requires a focus rect drawn on itself during draw operations
		/// </summary>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// Returns specification for casing of characters typed in an editor. 
		/// </summary>
		/// <returns>Specification for casing of characters typed in an editor. </returns>
		public override CharacterCasing GetCharacterCasing( object ownerContext ) 
		{
			return this.control.CharacterCasing;
		}

		/// <summary>
		/// Returns maximum number of characters user can type into a text box. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <param name="maxLength">Returns the maximum number of characters user can type.</param>
		/// <returns>True if the specified value is valid, else false</returns>
		public override bool GetMaxLength( object ownerContext, out int maxLength ) 
		{
			maxLength = this.control.MaxLength;
			return true;
		}

		/// <summary>
		/// Returns the maximum value for an input field. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <returns>The maximum value for an input field. </returns>
		public override object GetMaxValue( object ownerContext )
		{
			return null;
		}

		/// <summary>
		/// Returns the minimum value for an input field. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <returns>The minimum value for an input field. </returns>
		public override object GetMinValue( object ownerContext )
		{
			return null;
		}

        /// <summary>
        /// Returns null text.
        /// </summary>
        /// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
        /// <param name="nullText">Returns null text. </param>
        /// <returns>True if the null text exists, else false. </returns>
        public override bool GetNullText( object ownerContext, out string nullText ) 
		{
			nullText = this.control.NullText;
            return true;
		}

		/// <summary>
		/// Returns PasswordChar.
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <param name="passwordChar">Returns PasswordChar. </param>
		/// <returns>True if the PasswordChar exists, else false. </returns>
		public override bool GetPasswordChar( object ownerContext, out char passwordChar ) 
		{
			// Returns true with '\0', so text is never masked by this owner.
			passwordChar = '\0';
			return true;
		}

		/// <summary>
		/// Indicates if the edited data can be broken into multiple lines of text. 
		/// </summary>
		public override bool IsMultiLine( object ownerContext )
		{
			return this.control.IsMultiline;
		}

		/// <summary>
		/// Indicates if the edited data is read only
		/// </summary>
		public override bool IsReadOnly( object ownerContext )
		{
			return this.control.ReadOnly;
		}
 
		/// <summary>
		/// Indicates if the edited data break into multiple lines of text when the data exceeds its width
		/// </summary>
		public override bool WrapText( object ownerContext )
		{
			return false;
		}

		/// <summary>
		/// Returns the element border style for the edit area.
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <param name="borderStyle">Returns the border style for the edit area. </param>
		/// <returns>True if the border style returned</returns>
		public override	bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle ) 
		{
			borderStyle = this.control.BorderStyleResolved;
			return true;
		}

		/// <summary>
		/// Returns the <see cref="EmbeddableElementDisplayStyle"/> for the edit area.
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext ) 
		{
			return this.control.DisplayStyleResolved;
		}

		/// <summary>
		/// Returns the ImageList. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <returns>The ImageList. </returns>
		public override ImageList GetImageList( object ownerContext ) 
		{
			return this.control.ImageList;
		}

		/// <summary>
		/// Returns the ContextMenu. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		/// <returns>The ContextMenu. </returns>
		public override ContextMenu GetContextMenu( object ownerContext ) 
		{
			return this.control.ContextMenu;
		}

		/// <summary>
		/// Returns the transparent color of an image in the image list. 
		/// </summary>
		/// <param name="ownerContext">Context obtained from <see cref="EmbeddableUIElementBase.ContextContainer"/> or <see cref="EmbeddableEditorOwnerBase.GetContext"/></param>
		public override Color	GetImageTransparentColor( object ownerContext ) 
		{
			return this.control.ImageTransparentColorResolved;
		}

        /// <summary>
        /// Returns true only if the editor is always in edit mode and the specified editor is the editor for the control.
        /// </summary>
        public override bool IsEditorAlwaysInEditMode(EmbeddableEditorBase editor)
        {
            // Only the control's own editor counts. Another editor is reported as not always in
            // edit mode even when AlwaysInEditMode is set.
            if (editor == this.control.ControlEditor && this.control.AlwaysInEditMode)
                return true;

            return false;
        }

        public override void ShouldShowOverflowIndicator(object ownerContext, out bool showOverflowIndicator, out bool showToolTip, out Image indicatorImage)
        {
            showOverflowIndicator = this.control.ShowOverflowIndicator;
            // A tooltip is always requested alongside the overflow indicator.
            showToolTip = true;
            indicatorImage = this.control.OverflowIndicatorImage;
        }
	}

	#endregion TextEditorControlOwnerBase Class

	#region EditorWithTextDropDownControlUIElementBase

	/// <summary>
	/// This is the base UIElement class for the UltraComboEditor and UltraListControl
	/// </summary>
	public class EditorWithTextDropDownControlUIElementBase : ControlUIElementBase
	{
		private bool mouseOver;
		
		/// <summary>
		/// Constructor. Initializes a new <see cref="UIElement"/>
		/// </summary>
		/// <param name="editor">The control that owns this UIElement</param>
		public EditorWithTextDropDownControlUIElementBase( EditorWithTextDropDownControlBase editor ) :
			base( editor, editor )
		{
		}

		/// <summary>
		/// Performs first phase of top-down positioning in the Measure/Arrange pass 
		/// of layout. Usually, derived classes should call this implementation after
		/// they finish their own custom postioning.
		/// </summary>
		protected override void PositionChildElements()
		{
			EditorWithTextDropDownControlBase control = this.Control as EditorWithTextDropDownControlBase;

			// We need to manage the existing eleements ourselves, so steal the collection away
			// from the element since we don't want it auto-recycling any existing elements
			//
			UIElementsCollection oldElements = this.childElementsCollection;

			if ( this.childElementsCollection != null )
				this.childElementsCollection = null;

			// Get the existing child element, if any, since we can recycle that
			//
			EditorWithTextAndDropDownUIElementBase existingElement = (EditorWithTextAndDropDownUIElementBase)UIElement.ExtractExistingElement(
				oldElements,
				control.ControlEditor.GetEmbeddableElementType(), 
				true);
 
			// Now get an element for this control, reusing the existing element if there
			// is one.
			//
			EditorWithTextAndDropDownUIElementBase   dropDownElement = 
                control.ControlEditor.GetEmbeddableElement( this, control.Owner, control, true, false, true, existingElement ) as EditorWithTextAndDropDownUIElementBase;

			EditorWithTextAndDropDownBase textAndDropDown = control.ControlEditor as EditorWithTextAndDropDownBase;
			// The drop-down button flag is set each time child elements are positioned, because
			// ShouldDisplayDropdown depends on mouse-over, focus and edit state.
			if (textAndDropDown != null)
				textAndDropDown.IncludeDropDownButton = this.ShouldDisplayDropdown;

			dropDownElement.Rect				= this.RectInsideBorders;

			this.ChildElements.Add( dropDownElement );

			// now that we have the element hooked up, setup the event handlers; only a newly
			// created element (always the case at the first positioning) is hooked, so the same
			// element is not hooked twice.
			//
			if ( dropDownElement != existingElement )
			{
				control.HookIntoEditorMouseEvents( dropDownElement );
			}
		}

		/// <summary>
		/// Called just prior to drawing the background of the element. Allows chance to render the entire background as one continuous gradient.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			EditorWithTextDropDownControlBase control = (EditorWithTextDropDownControlBase) this.Control;
			control.ResolveAppearance(ref appearance, ref requestedProps);
			base.InitAppearance (ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Called before the mouse down is processed. Swallows the message when the control bypasses mouse handling.
		/// </summary>
		protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			EditorWithTextDropDownControlBase control = (EditorWithTextDropDownControlBase) this.Control;
			// When the control bypasses mouse handling, returning true consumes the message before
			// base processing.
			if ( control != null && control.BypassMouseHandling )
				return true;

			return base.OnPreMouseDown( ref msgInfo );
		}

		/// <summary>
		/// Called when the mouse is released. Swallows the message when the control bypasses mouse handling.
		/// </summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			EditorWithTextDropDownControlBase control = (EditorWithTextDropDownControlBase) this.Control;
			if ( control != null && control.BypassMouseHandling )
				return true;

			return base.OnMouseUp( e );
		}

		internal bool ShouldDisplayDropdown
		{
			get
			{
				EditorWithTextDropDownControlBase control = this.Control as EditorWithTextDropDownControlBase;

				// In design mode the button shows for every style except Never, so OnMouseEnter
				// buttons stay visible on the design surface.
				if (control.IsDesignMode && control.DropDownButtonDisplayStyle != Infragistics.Win.ButtonDisplayStyle.Never)
					return true;

				if (control.DropDownButtonDisplayStyle == ButtonDisplayStyle.Always)
					return true;
				else if (control.DropDownButtonDisplayStyle == ButtonDisplayStyle.Never)
					return false;

				if (control.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter)
				{
					EditorWithTextAndDropDownUIElementBase element = this.GetDescendant(typeof(EditorWithTextAndDropDownUIElementBase)) as EditorWithTextAndDropDownUIElementBase;
					if (element != null)
					{
						// With the mouse outside, an OnMouseEnter button shows only while editing.
						// Without an editor element, focus decides instead.
						if (this.mouseOver == false)
							return element.Editor.IsInEditMode;
						else
							return true;
					}
					else
					{
						if (this.mouseOver == false)
							return control.ContainsFocus;
						else
							return true;
					}
				}
				else
					return true;
			}
		}


		/// <summary>
		/// Called when the mouse pointer enters the UIElement
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;

			EditorWithTextDropDownControlBase control = this.Control as EditorWithTextDropDownControlBase;
			// Mouse-over changes whether the button shows, so child elements are dirtied to
			// position them again.
			if (control.DropDownButtonDisplayStyle == Infragistics.Win.ButtonDisplayStyle.OnMouseEnter)
				this.DirtyChildElements(true);

			base.OnMouseEnter();
		}

		/// <summary>
		/// Called when the mouse pointer leaves the UIElement
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;

			EditorWithTextDropDownControlBase control = this.Control as EditorWithTextDropDownControlBase;
			// Leaving also dirties the children when AlwaysInEditMode is set, so the embedded
			// element is positioned again after the mouse exits.
			if (control.DropDownButtonDisplayStyle == Infragistics.Win.ButtonDisplayStyle.OnMouseEnter || control.AlwaysInEditMode)
				this.DirtyChildElements(true);

			base.OnMouseLeave();
		}

		/// <summary>
		/// Returns the sides of the element on which borders are drawn.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}

		/// <summary>
		/// Resolves properties related to UI-Element specific role like font, forecolor etc...
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				WinEditorsControlRole componentRole = this.GetComponentRole() as WinEditorsControlRole;
				// GetComponentRole is called a second time here rather than reusing componentRole.
				if ( componentRole != null )
					return StyleUtils.GetRole( this.GetComponentRole(), StyleUtils.GetMainRole( componentRole.ComponentType ) );

				return base.UIRole;
			}
		}

		internal bool IsMouseOverElement
		{
			get
			{	
				// Hot tracking on the embedded editor element takes precedence over this element's
				// own flag.
				if ( null != this.EmbeddableElement )
					return this.EmbeddableElement.IsHotTracking;
				return this.mouseOver;
			}
		}

		internal EmbeddableUIElementBase EmbeddableElement
		{
			get
			{
				return GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
			}
		}

		/// <summary>
		/// Blocks drawing of the background so that the borders are not drawn on top of it;
		/// the underlying editor element draws the border.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			return;
		}

		/// <summary>
		/// Overridden. Returns the RightToLeft property of the underlying editor's control.
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get
			{
				return this.Control.RightToLeft;
			}
		}

	}

	#endregion EditorWithTextDropDownControlUIElementBase

    #region RadioButtonGroupManagerSelectionChangedEventArgs

    /// <summary>
    /// Event arguments class for <see cref="UltraRadioButtonGroupManager.SelectionChanged"/> event.
    /// </summary>
    public class RadioButtonGroupManagerSelectionChangedEventArgs : EventArgs
    {
        #region Private Vars

        UltraRadioButton previousSelectedRadioButton;
        UltraRadioButton newSelectedRadioButton;

        #endregion // Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="RadioButtonGroupManagerSelectionChangedEventArgs"/> instance.
        /// </summary>
        /// <param name="previousSelectedRadioButton">Previously selected radio button may be null.</param>
        /// <param name="newSelectedRadioButton">Radio button beign selected may be null.</param>
        public RadioButtonGroupManagerSelectionChangedEventArgs(UltraRadioButton previousSelectedRadioButton, UltraRadioButton newSelectedRadioButton)
        {
            this.previousSelectedRadioButton = previousSelectedRadioButton;
            this.newSelectedRadioButton = newSelectedRadioButton;
        } 

        #endregion // Constructor

        #region NewSelectedRadioButton

        /// <summary>
        /// Returns the radio button being selected.
        /// </summary>
        public UltraRadioButton NewSelectedRadioButton 
        { 
            get	{ return newSelectedRadioButton; } 
        }

        #endregion // NewSelectedRadioButton

        #region PreviouslySelectedRadioButton

        /// <summary>
        /// Returns the previously selected radio button.
        /// </summary>
        public UltraRadioButton PreviousSelectedRadioButton 
        { 
            get { return previousSelectedRadioButton; } 
        }

        #endregion // PreviouslySelectedRadioButton
    }

    #endregion // RadioButtonGroupManagerSelectionChangedEventArgs
 
    #region frmKeyCodeUIEditor

    internal class frmKeyCodeUIEditor : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;

        private System.Windows.Forms.ListBox listBox;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage assignKey;
        private System.Windows.Forms.TabPage selectFromList;
        private System.Windows.Forms.TextBox txtAssignKey;
        private System.Windows.Forms.Label lblAssignKey;

        private Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton;
        private bool commitValue;
        private Keys originalValue, newValue;
        private Label lblCurrentValue;
 
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmKeyCodeUIEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.InitializeLocalizedStrings();
        }

        void InitializeLocalizedStrings()
        {
            this.Text = Shared.SR.GetString("KeyCodeUITypeEditorDialogText");

            this.assignKey.Text = Shared.SR.GetString("KeyCodeUITypeEditorTabTextAssignKey");
            this.assignKey.ToolTipText = Shared.SR.GetString("KeyCodeUITypeEditorTabToolTipAssignKey");

            this.selectFromList.Text = Shared.SR.GetString("KeyCodeUITypeEditorTabTextList");
            this.selectFromList.ToolTipText = Shared.SR.GetString("KeyCodeUITypeEditorTabToolTipList");
            this.lblAssignKey.Text = Shared.SR.GetString("KeyCodeUITypeEditorLabelAssignKey");
            this.ok.Text = Shared.SR.GetString("KeyCodeUITypeEditorOk");
            this.cancel.Text = Shared.SR.GetString("KeyCodeUITypeEditorCancel");
        }

        public frmKeyCodeUIEditor(Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton, string propertyName)
        {
            // With a null button the form returns before InitializeComponent, so its controls are
            // never created and it must not be shown.
            if ( calculatorButton == null )
                return;

            InitializeComponent();
            this.InitializeLocalizedStrings();

            this.calculatorButton = calculatorButton;
            // Only the name "KeyCodeAlternate" selects the alternate key. Any other property name
            // edits KeyCode.
            if (propertyName == "KeyCodeAlternate")
                originalValue = this.calculatorButton.KeyCodeAlternate;
            else
                originalValue = this.calculatorButton.KeyCode;
            newValue = this.originalValue;
            // OK is enabled only after a list selection or a captured key changes newValue.
            this.ok.Enabled = false;
            this.StartPosition	= FormStartPosition.CenterScreen;
            this.lblCurrentValue.TextAlign = ContentAlignment.MiddleCenter;
            this.lblCurrentValue.Text = Shared.SR.GetString("LDR_KeyCodeUIEditor_CurrentValueLabel", originalValue.ToString());
            this.PopulateList();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox = new System.Windows.Forms.ListBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.assignKey = new System.Windows.Forms.TabPage();
            this.txtAssignKey = new System.Windows.Forms.TextBox();
            this.lblAssignKey = new System.Windows.Forms.Label();
            this.selectFromList = new System.Windows.Forms.TabPage();
            this.lblCurrentValue = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.assignKey.SuspendLayout();
            this.selectFromList.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox
            // 
            this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(224, 160);
            this.listBox.TabIndex = 0;
            this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(40, 224);
            this.ok.Name = "ok";
            this.ok.TabIndex = 1;
            this.ok.Text = "Ok";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(120, 224);
            this.cancel.Name = "cancel";
            this.cancel.TabIndex = 2;
            this.cancel.Text = "Cancel";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.assignKey);
            this.tabControl1.Controls.Add(this.selectFromList);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(232, 192);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // assignKey
            // 
            this.assignKey.Controls.Add(this.txtAssignKey);
            this.assignKey.Controls.Add(this.lblAssignKey);
            this.assignKey.Location = new System.Drawing.Point(4, 22);
            this.assignKey.Name = "assignKey";
            this.assignKey.Size = new System.Drawing.Size(224, 166);
            this.assignKey.TabIndex = 0;
            this.assignKey.Text = "Keyboard";
            this.assignKey.ToolTipText = "Assign a key using the keyboard";
            // 
            // txtAssignKey
            // 
            this.txtAssignKey.Location = new System.Drawing.Point(16, 40);
            this.txtAssignKey.Name = "txtAssignKey";
            this.txtAssignKey.Size = new System.Drawing.Size(144, 20);
            this.txtAssignKey.TabIndex = 6;
            this.txtAssignKey.Text = "";
            this.txtAssignKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAssignKey_KeyDown);
            this.txtAssignKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAssignKey_KeyPress);
            // 
            // lblAssignKey
            // 
            this.lblAssignKey.AutoSize = true;
            this.lblAssignKey.Location = new System.Drawing.Point(16, 16);
            this.lblAssignKey.Name = "lblAssignKey";
            this.lblAssignKey.Size = new System.Drawing.Size(69, 13);
            this.lblAssignKey.TabIndex = 7;
            this.lblAssignKey.Text = "Press Key(s)";
            // 
            // selectFromList
            // 
            this.selectFromList.Controls.Add(this.listBox);
            this.selectFromList.Location = new System.Drawing.Point(4, 22);
            this.selectFromList.Name = "selectFromList";
            this.selectFromList.Size = new System.Drawing.Size(224, 166);
            this.selectFromList.TabIndex = 1;
            this.selectFromList.Text = "List";
            this.selectFromList.ToolTipText = "Assign a key by selecting from an entry in the list";
            // 
            // lblCurrentValue
            // 
            this.lblCurrentValue.Location = new System.Drawing.Point(8, 200);
            this.lblCurrentValue.Name = "lblCurrentValue";
            this.lblCurrentValue.Size = new System.Drawing.Size(216, 16);
            this.lblCurrentValue.TabIndex = 8;
            // 
            // frmKeyCodeUIEditor
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(234, 256);
            this.Controls.Add(this.lblCurrentValue);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmKeyCodeUIEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KeyCode assignment editor";
            this.Load += new System.EventHandler(this.frmKeyCodeUIEditor_Load);
            this.Activated += new System.EventHandler(this.frmKeyCodeUIEditor_Activated);
            this.tabControl1.ResumeLayout(false);
            this.assignKey.ResumeLayout(false);
            this.selectFromList.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void PopulateList()
        {
            this.listBox.Items.Clear();
            // GetValues and GetNames return entries in the same order, so index a pairs each value
            // with its own name. Keys has aliased values, so the same value can appear more than
            // once under different names.
            System.Array valueArray = System.Enum.GetValues(typeof(System.Windows.Forms.Keys));
            string[] valueStrings = System.Enum.GetNames(typeof(Keys));

            for (int a = 0; a < valueArray.GetLength(0); a++)
            {
                KeyCodeObject kx = new KeyCodeObject((Keys)valueArray.GetValue(a), valueStrings[a]);
                this.listBox.Items.Add(kx);
            }
        }

        /// <summary>
        /// Returns the original value unless OK was clicked. Closing by Cancel or the window frame
        /// leaves commitValue false.
        /// </summary>
        public Keys GetValue()
        {
            return commitValue ? newValue : originalValue;
        }

        private void ok_Click(object sender, System.EventArgs e)
        {
            commitValue = true;
            this.Close();
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            commitValue = false;
            this.Close();
        }

        private void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            KeyCodeObject selectObject = this.listBox.SelectedItem as KeyCodeObject;
            if (selectObject != null)
            {
                newValue = selectObject.KeyValue;
                this.ok.Enabled = true;		
            }
        }

        internal class KeyCodeObject
        {
            private Keys keyValue;
            private string displayString = string.Empty;

            internal KeyCodeObject(Keys keyValue, string displayString)
            {
                this.keyValue = keyValue;
                this.displayString = displayString;
            }

            internal string DisplayString
            {
                get { return displayString; }
            }

            internal Keys KeyValue
            {
                get { return keyValue; }
            }

            public override string ToString()
            {
                return displayString;
            }
        }

        private void txtAssignKey_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every key press resets the pending value first. A key that yields no text (a lone
            // modifier) therefore leaves OK disabled and newValue equal to originalValue.
            e.Handled = true;
            this.ok.Enabled = false;
            this.commitValue = false;
            this.newValue = this.originalValue;

            // delete the key with the backspace key
            if (e.KeyData == Keys.Back)
            {
                txtAssignKey.Text = string.Empty;
                return;
            }
            string stringToAssign = string.Empty;

            // Don't assign Control or Shift as a stand-alone keycode.
            // Otherwise, we need to append the modifiers to the keystring.
            Keys result = (Keys)((int)e.KeyData & ~(int)e.Modifiers);

            switch (result)
            {
                // A bare modifier press (Control or Shift alone) produces no text, so OK stays
                // disabled and newValue stays at the original value.
                case Keys.None:
                case Keys.ControlKey:
                case Keys.ShiftKey:
                    stringToAssign = string.Empty;
                    break;

                default:
                    stringToAssign = string.Empty;

                    // Modifier prefixes are always built in the order Ctrl, Shift, Alt, whatever
                    // order the keys were pressed in, so the display text is stable.
                    if ((e.KeyData & Keys.Control) == Keys.Control)
                    {
                        stringToAssign += "Ctrl+";
                    }
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        stringToAssign += "Shift+";
                    }
                    if ((e.KeyData & Keys.Alt) == Keys.Alt)
                    {
                        stringToAssign += "Alt+";
                    }

                    stringToAssign += result.ToString();
                    break;
            }

            if (stringToAssign.Length > 0)
            {
                this.txtAssignKey.Text = stringToAssign;
                this.txtAssignKey.SelectionLength = 0;
                this.txtAssignKey.SelectionStart = this.txtAssignKey.Text.Length;
                this.ok.Enabled = true;
                // Stores the full KeyData, modifiers included, so the committed value keeps
                // Ctrl/Shift/Alt even though the text box only shows them as a string.
                this.newValue = e.KeyData;
            }
        }

        private void txtAssignKey_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Suppresses the character so the text box only ever shows what KeyDown wrote. Typing
            // never adds raw characters.
            e.Handled = true;
        }

        private void frmKeyCodeUIEditor_Load(object sender, System.EventArgs e)
        {
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // if we're in the keyboard assignment tab, disable default and cancel buttons and 
            // set the focus to the keyboard assignment textbox
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.AcceptButton = null;
                this.CancelButton = null;
                this.txtAssignKey.Focus();
            }
            else
            {
                this.AcceptButton = ok;
                this.CancelButton = cancel;
                this.listBox.Focus();
            }
        }

        private void frmKeyCodeUIEditor_Activated(object sender, System.EventArgs e)
        {
            // The dialog opens on the keyboard tab, so the same detaching is done on activation.
            // Otherwise Enter or Escape would close the form instead of being captured.
            this.AcceptButton = null;
            this.CancelButton = null;
            this.txtAssignKey.Focus();
        }
    }

    #endregion // frmKeyCodeUIEditor

    #region KeyCodeTypeConverter
    /// <summary>
    /// Provides a class that can be used to convert a Keycode property in the UltraCalcManager
    /// to and from other types.
    /// </summary>
    public sealed class KeyCodeTypeConverter : TypeConverter
    {
        /// <summary>
        /// Determines whether an object can be converted.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) )
                return true;

            return base.CanConvertTo (context, destinationType);
        }

        /// <summary>
        /// Converts the value of the object to the specified type
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
			if (destinationType == null)
			{
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_0"));
			}

            Type t = typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor);

            if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is Keys)
            {
                ConstructorInfo cInfo = typeof(object[]).GetConstructor(new Type[] { });

                if ( cInfo != null )
                    return new InstanceDescriptor(cInfo, new object[] {}, false);

            }


            if ( destinationType == typeof(string) )
            {
                string retVal = value.ToString();
                return retVal;
            }

            return base.ConvertTo (context, culture, value, destinationType);
        }
    }
    #endregion //KeyCodeTypeConverter

    #region KeyCodeUIEditor
    /// <summary>
    /// A class that provides custom UI for the selection of values for the UltraCalcManager 
    /// KeyCode property.
    /// </summary>
    [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust")]	
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust")]	
    public class KeyCodeUIEditor : System.Drawing.Design.UITypeEditor 
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;

        /// <summary>
        /// Required by the base class to tell the PropertyGrid what kind of
        /// editing UI we use.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Called by the PropertyGrid to edit the value. If the editing style is Modal,
        /// then this method is called when the user clicks on the button 
        /// element in the PG to show the UI for editing the property
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value) 
        {
            // A reference to the service allows us to display a modal dialog.
            edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)
                provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            object[] choices = value as object[];
            
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton cbutton = 
                context.Instance as Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton;
            if ( cbutton != null )
            {
                // Use WindowsFormsEditorService.ShowDialog to show
                // frmKeyCodeUIEditor.
                frmKeyCodeUIEditor ks = new frmKeyCodeUIEditor(cbutton, context.PropertyDescriptor.Name);
                this.edSvc.ShowDialog(ks);
                // ShowDialog's result is ignored. GetValue alone decides between the new and
                // original key, based on whether OK was clicked.
                value = ks.GetValue();
                return value;	
            }
            else
                return System.Windows.Forms.Keys.None;
        }
    }
    #endregion //KeyCodeUIEditor

    #region frmMRUItemsEditor
    internal class frmMRUItemsUIEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		
		private System.Windows.Forms.CheckedListBox listBox;
		private ValueList valueList;
		
		private object[] mruList;
		private bool commitList;
		private int maxMRUItems = -1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMRUItemsUIEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox = new System.Windows.Forms.CheckedListBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.CheckOnClick = true;
			this.listBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(278, 244);
			this.listBox.TabIndex = 0;
			this.listBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBox_ItemCheck);
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(60, 252);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = Shared.SR.GetString("MRUListItemEditorOKButton");
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(140, 252);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = Shared.SR.GetString("MRUListItemEditorCancelButton");
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// frmMRUItemsUIEditor
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(278, 278);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.listBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmMRUItemsUIEditor";
			this.Text = Shared.SR.GetString("LDR_MRU_List_Editor_Title");
			this.Load += new System.EventHandler(this.frmMRUItemsUIEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmMRUItemsUIEditor_Load(object sender, System.EventArgs e)
		{
			
		}

		public frmMRUItemsUIEditor(ValueList valueList, object[] mruList, int maxMRUItems)
		{
			// A null or empty value list returns before InitializeComponent, leaving the form
			// without controls.
			if (valueList == null || valueList.ValueListItems.Count == 0)
			{
				return;
			}

			InitializeComponent();
			
			this.valueList = valueList;
			this.mruList = mruList;
			this.maxMRUItems = maxMRUItems;
			this.ok.Enabled = false;
			this.StartPosition	= FormStartPosition.CenterScreen;
			this.PopulateList();
		}
		private void PopulateList()
		{
			this.listBox.Items.Clear();
			string textToAdd = string.Empty;

			foreach (ValueListItem item in valueList.ValueListItems)
			{
				bool isInMRUList = this.IsItemInMRUList(item);
				listBox.Items.Add(item, isInMRUList);
			}
		}

		private bool IsItemInMRUList(ValueListItem item)
		{
			if (this.mruList == null || this.mruList.Length == 0)
				return false;

			foreach (object check in this.mruList)
			{
				IComparable compareT = check as IComparable;
				IComparable compareI = item.DataValue as IComparable;
				// Compares each stored MRU value with the item's DataValue through Equals. Any MRU
				// entry that is not IComparable is null at this point.
				if (compareT != null && compareT.Equals(compareI))
					return true;
			}

			return false;
		}

		public object[] GetMRUList()
		{
			// Without OK, the MRU array passed in is returned as is.
			if (commitList == false)
			{
				return this.mruList;
			}

			// The result follows list order, not the old MRU order. For example, with items A, B,
			// C and only C then A checked, the result is {A, C}.
			object[] editorResult = new object[listBox.CheckedItems.Count];
			for (int i = 0; i < listBox.CheckedItems.Count; i++)
			{
				ValueListItem item = listBox.CheckedItems[i] as ValueListItem;
				// An entry whose checked item is not a ValueListItem stays null in the result.
				if (item != null)
				{
					editorResult[i] = item.DataValue;
				}
			}

			return editorResult;
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			commitList = true;
			this.Close();
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			commitList = false;
			this.Close();
		}

		private void listBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Any check change, including a vetoed one, enables OK.
			ok.Enabled = true;
			// ItemCheck fires before the count changes. So when the count already equals the
			// maximum and the item is being checked (not unchecked), the check is vetoed. With a
			// maximum of 3 and 3 items checked, a fourth check is refused. With the default of -1
			// the limit never triggers.
			if (listBox.CheckedItems.Count == this.maxMRUItems && e.CurrentValue != System.Windows.Forms.CheckState.Checked)
			{
				string message = Shared.SR.GetString("MRUListItemEditor_TooManyItems_MessageBoxText");
				string caption = Shared.SR.GetString("MRUListItemEditor_TooManyItems_MessageBoxCaption");
                UltraMessageBoxManager.Show(message, caption, MessageBoxButtons.OK);
				e.NewValue = System.Windows.Forms.CheckState.Unchecked;
			}
		}
	}
	#endregion //frmMRUItemsEditor

	#region MRUListTypeConverter
	/// <summary>
	/// Provides a class that can be used to convert the MRUList property
	/// to and from other types.
	/// </summary>
	public sealed class MRUListTypeConverter : TypeConverter
	{
		/// <summary>
		/// Determines whether an object can be converted.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;

			return base.CanConvertTo (context, destinationType);
		}

		/// <summary>
		/// Converts the value of the object to the specified type
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_0"));
			}

			Type metricType = typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor);

			// The descriptor uses the parameterless constructor found on object[]. If no such
			// constructor is found, the call falls through to the base converter.
			if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is object[])
			{
				ConstructorInfo cInfo = typeof(object[]).GetConstructor(new Type[] { });

				if ( cInfo != null )
					return new InstanceDescriptor(cInfo, new object[] {}, false);

			}

			if ( destinationType == typeof(string) )
			{
				object[] array = value as object[];
				// A null or empty array displays the "no items" text, and any other array displays
				// its count.
				if (array != null && array.Length > 0)
					return Shared.SR.GetString("LDR_MRUItemsUIEditor_CountEquals", array.Length);
				else
					return Shared.SR.GetString("LDR_MRUItemsUIEditor_NoItems");
			}

			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
	#endregion // MRUListTypeConverter

}
