using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

using System.Text;
using System.Security.Policy;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
using System.Windows.Automation.Provider;

namespace Infragistics.Win
{	
	/// <summary>
	/// Embeddable editor that displays and edits its value through a text box.
	/// </summary>
	public class EditorWithText : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase, IEmbeddableTextBoxListener
	{
		#region Nested Types

		internal enum CachedStyleProperties
		{
			OverflowIndicatorImage,
		}

		/// <summary>
		/// The UIA provider stub for the <see cref="EditorWithText"/>
		/// </summary>
		public class EditorWithTextUIAProviderStub : EmbeddableEditorButtonBaseUIAProviderStub
		{
			private EmbeddableEditorUIAProviderStub.EditAreaUIAProviderStub editArea;

			internal EditorWithTextUIAProviderStub( FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext ) : base( parent, fragmentRoot, editor, editorOwner, editorOwnerContext ) { }

			/// <summary>
			/// Returns the child provider associated with the specified element.
			/// </summary>
			/// <param name="element">The element whose provider is requested</param>
			/// <returns>The provider for the element</returns>
			protected override FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
			{
				// The display text element is represented by the edit area provider.
				if ( null != element.GetAncestor( typeof( EditorWithTextDisplayTextUIElement ) ) )
					return this.EditArea;

				return base.GetChildProviderFromUIElement (element);
			}
			#region EditorWithTextUIAProviderStub Overrides

			/// <summary>
			/// Gets the item's control type.
			/// </summary>
			/// <returns>The control type for the item.</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Edit;
			}

			#endregion //EditorWithTextUIAProviderStub Overrides
			
			#region ButtonsAreaUIAProviderStub Overrides

			#region GetFirstChild

			/// <summary>
			/// Returns the first child
			/// </summary>
			/// <returns>If there are left buttons this is the buttons left stub otherwise it is the edit area stub</returns>
			public override IRawElementProviderFragment GetFirstChild()
			{
				if ( this.ButtonsLeft.HasButtons )
					return this.ButtonsLeft.Provider;
				else
					return this.EditArea.Provider;
			}
			#endregion //GetFirstChild			
	
			#region GetLastChild

			/// <summary>
			/// Returns the last child of this element
			/// </summary>
			/// <returns>If there are right buttons return those otherwise if the ink button is visible return it.  Otherwise return the edit area.</returns>
			public override IRawElementProviderFragment GetLastChild()
			{
				if ( this.ButtonsRight.HasButtons )
					return this.ButtonsRight.Provider;

				if (this.ShowInkButtonResolved)
					return this.InkButton.Provider;

				return EditArea.Provider;
			}
			#endregion //GetLastChild

			#region GetChildUIElement
			/// <summary>
			/// Returns the element associated with the specified child provider.
			/// </summary>
			/// <param name="child">The child provider</param>
			/// <returns>The element represented by the child</returns>
			protected internal override UIElement GetChildUIElement(FragmentUIAProviderStub child)
			{
				if ( child is EmbeddableEditorUIAProviderStub.EditAreaUIAProviderStub )
				{
					// The edit area is represented by the display text element.
					UIElement owner = this.UIElement;
					
					if ( null != owner )
						return owner.GetDescendant(typeof(EditorWithTextDisplayTextUIElement));

					return null;
				}
				
				return base.GetChildUIElement (child);
			}
			#endregion //GetChildUIElement
			
			#region NavigateChildren

			/// <summary>
			/// Navigates to the peer <see cref="FragmentUIAProviderStub"/> to the specified child.
			/// </summary>
			/// <param name="childStub">The child to navigate to</param>
			/// <param name="forward">True for the next sibling, false for the previous sibling</param>
			/// <returns>The requested instance of <see cref="FragmentUIAProviderStub"/></returns>
			public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				
				// Siblings run in this order: left buttons, edit area, ink button when shown, then
				// right buttons. Each case returns the neighbour in that order, or null at either
				// end.
				EmbeddableEditorUIAProviderStub.IEditorChild editorChild = childStub as EmbeddableEditorUIAProviderStub.IEditorChild;

				if (editorChild != null)
				{
					EmbeddableEditorUIAProviderStub.EditorChildType childType = editorChild.ChildTypeResolved;

					switch (childType)
					{
						case EmbeddableEditorUIAProviderStub.EditorChildType.ButtonsCollection:
						{
							EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection buttonSide = ((EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub)childStub).ButtonSide;

							switch(buttonSide)
							{
								// A button collection whose side is unknown has no place in the
								// order, so it has no sibling.
								case EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection.Unknown:
									return null;
								case EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection.Left:
								{
									return forward ? this.EditArea.Provider : null;
								}
								case EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection.Right:
								{
									if (forward)
										return null;

									if (this.ShowInkButtonResolved)
										return this.InkButton.Provider;

									return this.EditArea.Provider;
								}
							}
							break;
						}
						case EmbeddableEditorUIAProviderStub.EditorChildType.InkButton:
						{
							return forward ? ( this.ButtonsRight.HasButtons ? this.ButtonsRight.Provider : null )
								: this.EditArea.Provider;
						}
						case EmbeddableEditorUIAProviderStub.EditorChildType.EditArea:
						{
							if (forward)
							{
								if (this.ShowInkButtonResolved)
									return InkButton.Provider;

								return this.ButtonsRight.HasButtons ? this.ButtonsRight.Provider : null;
							}
							else
								return this.ButtonsLeft.HasButtons ? this.ButtonsLeft.Provider : null;
						}
					}
				}

				return null;
			}
			#endregion //NavigateChildren
			#endregion //ButtonsAreaUIAProviderStub Overrides

			#region Properties
			private EmbeddableEditorUIAProviderStub.EditorChildUIAProviderStub EditArea
			{
				get
				{
					// The edit area stub is created on first use and reused, so navigation always
					// returns the same provider instance.
					if (this.editArea == null)
						this.editArea = new EmbeddableEditorUIAProviderStub.EditAreaUIAProviderStub(this, this.FragmentRootStub);
					
					return editArea;
				}
			} 
			#endregion //Properties
		}
		#endregion //Nested Types
		#region Member Variables

        private ShowInkButton showInkButton;
        internal const int idealWidth = 100;
		private Image					overflowIndicatorImageDefault = null;
		private Boolean					enteringEditFromMouseClick = false;
		internal String					currentText = String.Empty;
		private EmbeddableTextBox		textBox = null;
		private Object					editorVal = null;
		private Rectangle				textboxRect = new Rectangle( 0, 0, 0, 0 );	
		private bool					takeFocusWhenEnteringEditMode = true;
		private object originalEditorContext = null;
		private bool					validateMaxLength = true;
		private Infragistics.Win.AppStyling.UIRole cachedNullTextRole = null;

		// Used to retrieve the overflow indicator image from the app style.
		//
		internal const string AppStylingOverflowIndicatorImage = "OverflowIndicatorImage";
		private EditorStylePropertyCache stylePropertyCache;

        /// <summary>
        /// Gets or sets a value that determines when the editor's ink button is displayed.
        /// </summary>
        [LocalizedDescription("LD_EditorWithText_P_ShowInkButton")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(ShowInkButton.Default)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable( false )]
        public ShowInkButton ShowInkButton
        {
            get { return this.showInkButton; }
            set
            {
                // An undefined enum value, such as (ShowInkButton)99, is rejected before it is
                // stored.
                if (!Enum.IsDefined(typeof(ShowInkButton), value))
                {
                    throw new InvalidEnumArgumentException("value", (Int32)value, typeof(ShowInkButton));
                }

                if (this.showInkButton != value)
                {
                    this.showInkButton = value;
                }
            }
        }

        private void AdjustForInkButtonSize(EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size)
        {
            IInkProvider inkProvider = this.GetInkProvider(owner, ownerContext);

            if (this.ResolveShowInkButton(inkProvider, owner, ownerContext))
            {
                // The button is measured with no size limit, and a 2 px gap is added after it.
                Size inkButtonSize = inkProvider.GetInkEditorPopupButtonSize(new Size(Int32.MaxValue, Int32.MaxValue));

                size.Width += inkButtonSize.Width + 2;
            }
        }

        /// <summary>
        /// Determines whether the ink button is visible
        /// </summary>
        /// <param name="inkProvider">The ink provider associated with the editor</param>
        /// <param name="owner">The object that owns the editor</param>
        /// <param name="ownerContext">The context bound to this editor</param>
        public override bool ResolveShowInkButton(Infragistics.Win.IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return Utilities.ResolveShowInkButton(this.showInkButton, inkProvider, owner, ownerContext);
        }

        #region CreateUIAutomationProvider
        /// <summary>
        /// Returns the provider stub for this element.
        /// </summary>
        /// <param name="parent">The parent provider</param>
        /// <param name="fragmentRoot">The stub of the fragment root</param>
        /// <param name="owner">The object that owns this element</param>
        /// <param name="ownerContext">The context bound to the editor element</param>
        /// <returns>An accessibility stub that represents this element.</returns>
        public override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new EditorWithTextUIAProviderStub(parent, fragmentRoot, this, owner, ownerContext);
        }
        #endregion //CreateUIAutomationProvider

		/// <summary>
		/// Gets or sets the value held by the editor.
		/// </summary>
		protected object EditorValue
		{
			get
			{
				return this.editorVal;
			}
			set
			{
				this.editorVal = value;
			}
		}

        #endregion //Member Variables
        #region Constructor	

		/// <summary>
		/// Initializes a new instance of the editor.
		/// </summary>
		public EditorWithText() : this( null )
		{
		}

		/// <summary>
		/// Initializes a new instance of the editor with the specified default owner.
		/// </summary>
		public EditorWithText( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.EditorSharedObjectName = "EditorWithText";
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Indicates whether the editor can receive focus.
		/// </summary>
		public override Boolean CanFocus
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Indicates whether the editor's textbox has focus.
		/// </summary>
		public override Boolean Focused 
		{
			get
			{
				// Outside edit mode this returns false without creating the text box.
				if ( !this.IsInEditMode )
					return false;

				return this.TextBox.Focused;
			}
		}
       	
		/// <summary>
		/// [INTERNAL]
		/// indicates whether the editor is entering edit mode from a single left mouse click.
		/// </summary>
		internal Boolean EnteringEditFromMouseClick
		{
			get
			{
				return this.enteringEditFromMouseClick;
			}
			set
			{
				this.enteringEditFromMouseClick = value;
			}
		}

		#endregion Properties

		#region Methods

        /// <summary>
        /// Sets input focus to the editor.
        /// </summary>
        /// <returns>Returns a boolean indicating if focus was successfully set. True indicates success.</returns>
        public override Boolean Focus()
        {
            // Outside edit mode no text box is created and focus is refused. A hidden box is shown
            // first, because a hidden control cannot take focus.
            if (!this.IsInEditMode)
                return false;

            if (this.TextBox.Visible == false)
                this.TextBox.Show();

			// Don't set focus while the textbox handle is being recreated; focus
			// will be set after the handle has been created.
			//
			if (this.TextBox.RecreatingHandle)
				return false;

            return this.TextBox.SetFocusWithValidation();
        }

        /// <summary>
        /// Indicates whether the editor can provide spell check services.
        /// </summary>
        public override Boolean SupportsSpellChecking 
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates if the editor can support selectable text (this applies to the current edit session).
        /// </summary>
        public override Boolean SupportsSelectableText 
        {
            get { return true; }
        }
        /// <summary>
        /// Returns the currently selected text within the editors text box.
        /// </summary>
        protected override String SelectedTextInternal 
        {
            get
            {
                return this.TextBox.SelectedText;
            }
            set
            {
                // The textbox may not be initialized yet if we're awaiting edit mode
                // and the user is doing a double click.
                //
                if ( this.textBox != null && this.TextBox.OwningElement == null )
                    this.TextBox.Initialize( this.ElementBeingEdited );

                this.TextBox.SelectedText = value;
            }
        }
        /// <summary>
        /// Returns the index within the editors text box of the selection started.
        /// </summary>
        protected override int SelectionStartInternal 
        {
            get
            {
                return this.TextBox.SelectionStart;
            }
            set
            {
                // The textbox may not be initialized yet if we're awaiting edit mode
                // and the user is doing a double click.
                //
                if ( this.textBox != null && this.TextBox.OwningElement == null )
                    this.TextBox.Initialize( this.ElementBeingEdited );

                // Accessing the mouse buttons from a thread other than the UI thread
                // can fail, so ignore any exception.
                // 
                try
                {
                    // If the left mouse button is down, this call is coming from resizing
                    // in the AutoSizeEdit situation
                    if (MouseButtons.Left == Control.MouseButtons)
                        this.CancelMode();

                }
                catch
                {
                }

                this.TextBox.SelectionStart = value;
            }
        }

        private void CancelMode()
        {
            // Only the permission-enabled box can cancel a mouse mode. A plain box is left as it
            // is.
            EmbeddableTextBoxWithUIPermissions textBox = this.TextBox as EmbeddableTextBoxWithUIPermissions;
            if ( textBox != null )
                textBox.CancelMode( );
        }

        /// <summary>
        /// Returns the length of the selection within the editors text box.
        /// </summary>
        protected override int SelectionLengthInternal 
        {
            get
            {
                return this.TextBox.SelectionLength;
            }
            set
            {
                if ( this.textBox != null && this.TextBox.OwningElement == null )
                    this.TextBox.Initialize( this.ElementBeingEdited );

                try
                {
                    if (MouseButtons.Left == Control.MouseButtons)
                        this.CancelMode();
                }
                catch
                {
                }

                this.TextBox.SelectionLength = value;
            }
        }

        /// <summary>
        /// Returns the length of the text displayed by the editor.
        /// </summary>
        protected override int TextLengthInternal
        {
            get
            {
                EditorWithTextUIElement wteElem = this.EditorWithTextUIElement;

                if ( null != wteElem )
                {
                    EditorWithTextDisplayTextUIElement txtElem 
                        = wteElem.GetDescendant( typeof( EditorWithTextDisplayTextUIElement ) ) as EditorWithTextDisplayTextUIElement;
                    
                    if ( txtElem != null )
                    {
                        if ( txtElem.Text != null )
                            return txtElem.Text.Length;
                        else 
                            return 0;
                    }
                }

                // The length of the display text element is preferred. The text box's own length
                // is used only when that element is absent.
                return this.TextBox.TextLength;
            }
        }

		/// <summary>
		/// Gets or sets the value of the editor.
		/// </summary>
		public override object Value
		{
			get
			{
				return base.Value;  
			}	
			set
			{
				if ( !this.IsInEditMode )
					throw new System.ArgumentException(SR.GetString("LE_ArgumentException_15"));
				// The value arrives in the owner's form, so it is converted through the data
				// filter before it becomes the editor value.
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				this.SetEditorValueInternal( value );
			}
		}

		/// <summary>
		/// Use this function to set the value of the editor.
		/// </summary>
		/// <param name="newVal"></param>
		/// <remarks>
		/// <para class="body">This function first determines if the value being passed in can be set into the editor. If a ValueList
		/// is involved, the value is converted to the type of the underlying ValueItem value type and then checked for occurance
		/// in the ValueList if this is one is present. The value has to match an existing ValueItem value in order to be able to
		/// be set, if not, an exception is thrown. In the case where no ValueList is assigned to the editor, the value is converted
		/// to the native type of the editor and is set without raising the exception.
		/// </para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetEditorValueInternal( Object newVal )
		{
			if ( !this.IsInEditMode )
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_15"));

			object oldValue = this.EditorValue;

			// This is a reference comparison. Passing the same instance, or null while already
			// null, returns here with no text update and no ValueChanged event. Equal values in
			// different boxes go on to the checks below.
			if ( oldValue == newVal )
				return;

			// EditorValue is replaced before the text box is updated. If an early return follows,
			// the new value is kept but no ValueChanged event is raised.
			this.EditorValue = newVal;

			bool textBoxPreFilteredValue = false;
			object textBoxVal = null;
			if ( this.textBox != null )
			{
				textBoxPreFilteredValue = false;
				textBoxVal = null;

				if ( this.DataFilter != null )
					textBoxVal = this.GetDataFilteredDestinationValue( ConversionDirection.EditorToDisplay, out textBoxPreFilteredValue, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				// When dfCache.CanHandle[1] is True, the data filter alone produces the text box
				// text. An unfiltered result shows as an empty string rather than a converted
				// value.
				if ( this.DataFilter != null && this.dfCache.CanHandle[1] == DefaultableBoolean.True )
				{
					// If we can't get a convertable string, the textbox shows string.Empty.
					//
					if (textBoxPreFilteredValue)
						this.textBox.SetTextWithoutFiringValueChangedEvent ((string)textBoxVal);
					else
						this.textBox.SetTextWithoutFiringValueChangedEvent (string.Empty);
				}
				else
				{
					// A false result means the owner or its context was null. The method then
					// stops without raising ValueChanged, even though EditorValue already holds
					// newVal.
					if ( ! SetAutoConvertedEditorValueInternal( newVal ) )
						return;
				}
			}
			
			// The valuechanged event may have cancelled the edit mode.
			//
			if ( ! this.IsInEditMode )
				return;

			// The comparison uses EditorValue as it is now, not newVal, so a value replaced while
			// the text box was updated is what gets compared.
			object newValue = this.EditorValue;
			if ( oldValue != newValue )
			{
				// An event is raised only for a real change. For example, a boxed 5 replaced by
				// another boxed 5 raises nothing because Equals is true. An int 5 replaced by a
				// long 5 raises the event because the types differ.
				if ( oldValue == null || newValue == null
					|| oldValue.GetType() != newValue.GetType() || !oldValue.Equals( newValue ) )
				{
					this.RaiseValueChangedEvent( );
				
					// Let the parent reposition its children since the value changed.
					//
					if ( this.IsInEditMode && null != this.ElementBeingEdited && null != this.ElementBeingEdited.Parent )
					{
						// The parent is dirtied and then verified so its children are laid out
						// again around the new value's text.
						this.ElementBeingEdited.Parent.DirtyChildElements( true );
						this.ElementBeingEdited.Parent.VerifyChildElements( true );
					}
				}
			}
		}

		/// <summary>Returns the text contained in the editor</summary>
		public override String CurrentEditText 	
		{
			get 
			{
				if ( !this.IsInEditMode )
					throw new System.InvalidOperationException( SR.GetString("LE_InvalidOperationException_141") );

				return this.TextBox.Text;
			}
		}
		#endregion Methods
		
		#region Colleciton Methods

        /// <summary>
        /// Indicates whether the editor supports AutoSizeEdit mode.
        /// </summary>
        public override Boolean SupportsAutoSizeEdit 
        {
            get { return true; }
        }

		#region Methods

		/// <summary>
		/// The EmbeddableTextBox associated with the editor
		/// </summary>
		public virtual EmbeddableTextBox TextBox
		{
			get
			{
				// The box is created lazily and never after disposal, so this returns null on a
				// disposed editor that never built one.
				if ( null == this.textBox && ! this.Disposed )
				{
					// In a hosted environment, demand the UnmanagedCode permissions
					// so the textbox can animate the cursor.
					//
					try
					{
						SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						// The assertion is only made where assertion is possible. Any failure
						// while creating the permission-enabled box falls back to a plain
						// EmbeddableTextBox.
						if ( Utilities.CanAssert )
							permission.Assert( );

						this.CreateEmbeddableTextBoxWithUIPermissions( );
					}
					catch 
					{
						this.textBox = new EmbeddableTextBox( this );
					}

					// A new box starts far off screen, so it cannot be seen until it is positioned
					// with TextBoxRect.
					this.textBox.Location = new Point( -10000, -10000 );
				}
				return this.textBox;
			}
		}

		private void CreateEmbeddableTextBoxWithUIPermissions( )
		{
			this.textBox = new EmbeddableTextBoxWithUIPermissions( this );
		}

		/// <summary>
		/// The EmbeddableEditorTextBox element being edited
		/// </summary>
		protected internal virtual EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				EditorWithTextUIElement wte = this.ElementBeingEdited as EditorWithTextUIElement;

				if ( wte != null )
					return wte;
				
				return null;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating whether the control captures return characters as text.
		/// </summary>
		public bool AcceptsReturn
		{
			get
			{
				return this.TextBox.AcceptsReturn;
			}
			set
			{
				this.TextBox.AcceptsReturn = value;
			}
		}

		/// <summary>
		/// Indicates whether the control captures tab characters as text.
		/// </summary>
		public bool AcceptsTab
		{
			get
			{
				return this.TextBox.AcceptsTab;
			}
			set
			{
				this.TextBox.AcceptsTab = value;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating which scroll bars are included with the control. 
		/// </summary>
		public System.Windows.Forms.ScrollBars ScrollBars
		{
			get
			{
				return this.TextBox.ScrollBars;
			}
			set
			{
				this.TextBox.ScrollBars = value;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating the border style for the control.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public System.Windows.Forms.BorderStyle BorderStyleTextBox
		{
			get
			{
				return this.TextBox.BorderStyle;
			}
			set
			{
				this.TextBox.SetBorderStyle( value );
			}
		}

		/// <summary>
		/// Indicates whether the editor verifies that the length text does not exceed the <see cref="IEmbeddableEditorDescription.GetMaxLength"/> provided by the owner of the editor.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ValidateMaxLength
		{ 
			get
			{
				return this.validateMaxLength;
			}
			set
			{
				this.validateMaxLength = value;
			}
		}

		internal Image GetOverflowIndicatorImageDefault( Size imageSize )
		{
			// The image is cached per size and rebuilt only when a different size is requested.
			if ( overflowIndicatorImageDefault == null || overflowIndicatorImageDefault.Size != imageSize )
				overflowIndicatorImageDefault = ScaledImageDrawingHelper.CreateOverflowIndicatorImage( imageSize );

			return overflowIndicatorImageDefault;
		}

		internal bool IsHandlingCutMessage
		{
			get
			{
				if ( this.textBox != null )
					return this.textBox.IsHandlingCutMessage;
				return false;
			}
		}
		#endregion Methods
		 
		#endregion //Collection Methods

		#region EmbeddableTextBox events

		void IEmbeddableTextBoxListener.OnKeyDown( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Called when a key is released in the textbox.
		/// </summary>
		public void OnKeyUp( KeyEventArgs e )
		{
		}	

		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			this.OnTextBoxTextChanged( true );
		}

		internal virtual void OnTextBoxTextChanged( bool fireValueChanged )
		{
			try
			{
				bool preFilteredValue;
				// When no filtered value is available, the text becomes null, so EditorValue
				// becomes null unless a value-list item matches null.
				String textBoxText = (String)this.GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor, out preFilteredValue, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);

				if (!preFilteredValue)
					textBoxText = null;

				if ( this.IsInEditMode )
				{
					IValueList valueList = this.ElementBeingEdited.Owner.GetValueList( this.ElementBeingEdited.OwnerContext );

					if ( valueList != null )
					{
						int idx = valueList.SelectedItemIndex;
						// A value-list item wins over the raw text, and the stored value is the
						// item's data value. The index found is not written back.
						object listValue = valueList.GetValue( textBoxText, ref idx );

						if ( listValue != null )
						{
							this.EditorValue = listValue;
							return;
						}
					}

					this.EditorValue = textBoxText;
				}
			} 
			finally
			{
				// ValueChanged is raised from finally, so it also fires after a value-list match
				// returns early and after a failed conversion throws.
				if ( fireValueChanged )
					this.RaiseValueChangedEvent();
			}
		}

		void IEmbeddableTextBoxListener.OnLeave()
		{
		}
	
		void IEmbeddableTextBoxListener.OnKeyPress( KeyPressEventArgs e )
		{
		}

		void IEmbeddableTextBoxListener.OnMouseWheel(MouseEventArgs e)
		{
		}

		void IEmbeddableTextBoxListener.OnClick()
		{
            EmbeddableUIElementBase element = this.ElementBeingEdited;

            // Let the owner respond to clicks on the editor's text box.
            //
            if ( null != element && null != element.Owner )
                element.Owner.OnEditorClick( element, new EmbeddableClickEventArgs( element, false ) );
		}

		void IEmbeddableTextBoxListener.OnDoubleClick()
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;
			if ( null != element && null != element.Owner )
				element.Owner.OnEditorDoubleClick( element, new EmbeddableClickEventArgs( element, false ) );
			
		}

		void IEmbeddableTextBoxListener.OnMouseHover()
		{
		}

		void IEmbeddableTextBoxListener.OnMouseMove(MouseEventArgs e)
		{
		}

		void IEmbeddableTextBoxListener.OnMouseDown(MouseEventArgs e)
		{	
		}

		void IEmbeddableTextBoxListener.OnMouseUp(MouseEventArgs e)
		{
		}

		#endregion //EmbeddableTextBox events

		#region Abstract Overide Methods

        /// <summary>
        /// Returns a boolean indicating if the row can support the passed in cell data type.
        /// </summary>
        /// <param name="type">The data type of the cell being edited.</param>
        /// <returns>Returns a boolen indicating of the editor can be placed into edit mode given the passing data type.</returns>
        public override bool CanEditType(Type type)
        {
            return true;
        }

        /// <summary>
        /// Returns a boolean indicating whether the editor can render the passed in data type. If false, the editor
        /// will not render the data but instead paint a checkered background.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanRenderType(Type type)
        {
            // If the data filter is set, then the editor can display the value.
            //
            if (null != this.DataFilter)
                return true;

            if (typeof(String) == type)
                return true;

            // Without a data filter, a type renders only if it is a string or its converter can
            // produce a string.
            return TypeDescriptor.GetConverter(type).CanConvertTo(typeof(String));
        }

        /// <summary>
        /// Returns the type of element that is used by this editor.
        /// </summary>
        /// <returns></returns>
        public override Type GetEmbeddableElementType()
        {
            return typeof(EditorWithTextUIElement);
        }

        /// <summary>
        /// Returns the element that will render the editor.
        /// </summary>
        /// <param name="parentElement">Parent element this element will be a child to.</param>
        /// <param name="owner">The owner of the editor</param>
        /// <param name="ownerContext">The context in which the editor will be rendered</param>
        /// <param name="includeEditElements">Specifies whether the editor will create elements for the buttons or editor popups.</param>
        /// <param name="reserveSpaceForEditElements">Specifies whether the editor element will reserve space for other elements such as editor buttons or an inkbutton</param>
        /// <param name="drawOuterBorders">Specifies whether the element will draw its own borders around itself.</param>
        /// <param name="isToolTip">Specifies whether the element will be used in a tooltip context.</param>
        /// <param name="previousElement">The previous element that was being used to draw the editor. This specifies that the editor can reuse this element if it meets the needs.</param>
        /// <returns></returns>
        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement,
                                                                      EmbeddableEditorOwnerBase owner,
                                                                      object ownerContext,
                                                                      bool includeEditElements,
                                                                      bool reserveSpaceForEditElements,
                                                                      bool drawOuterBorders,
                                                                      bool isToolTip,
                                                                      EmbeddableUIElementBase previousElement)
        {
            EditorWithTextUIElement wte = null;

            // Only an element of exactly this type is reused through wte. A derived element type
            // is replaced unless it is the element currently being edited.
            if (previousElement != null && previousElement.GetType() == typeof(EditorWithTextUIElement))
                wte = previousElement as EditorWithTextUIElement;

            // If the element is in edit mode, reuse it.
            //
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            // If the text element's parent is the same, we can just reuse the element.
            //
            if (wte != null && wte.Parent == parentElement && previousElement is EditorWithTextUIElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            return new EditorWithTextUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        /// <summary>
        /// Called before enter edit mode.
        /// </summary>
        /// <param name="cancel">The edit operation will be cancelled.</param>
        protected override void OnBeforeEnterEditMode(ref bool cancel)
        {
            if (this.ElementBeingEdited != null && this.ElementBeingEdited.Owner != null)
            {
                // The owner's editor context is captured before the base call, so
                // OnBeforeExitEditMode can restore it when the edit ends without applying changes.
                this.originalEditorContext = this.ElementBeingEdited.Owner.GetEditorContext(this.ElementBeingEdited.OwnerContext);
            }

            base.OnBeforeEnterEditMode(ref cancel);


            if (!cancel)
            {
                if (this.textBox != null)
				{
                    // Text from a previous session is cleared before the new value is read. This
                    // only happens when a text box already exists; the TextBox property would
                    // otherwise create one here.
                    this.TextBox.SetTextWithoutFiringValueChangedEvent(string.Empty);
				}

                if (this.ElementBeingEdited != null)
                {
                    this.EditorValue = this.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
					// The rectangle is reset before the child elements are verified, so no bounds
					// from an earlier session are used for DisplayTextBox and RepositionTextBox.
					this.TextBoxRect = new Rectangle(0, 0, 0, 0);

                    this.ElementBeingEdited.DirtyChildElements(true);
                    this.ElementBeingEdited.VerifyChildElements(true);

                    this.DisplayTextBox();
                    this.RepositionTextBox();

                    // The box is hidden only when this element does not show a text box in edit
                    // mode and the box is visible but unfocused. Every other case shows it.
                    if (!this.DisplaysTextBoxWhenInEditMode(this.ElementBeingEdited) &&
                        !this.TextBox.Focused && this.TextBox.Visible)
                        this.TextBox.Hide();
                    else
					{
                        this.TextBox.Show();
					}

                    // The ElementBeingEdited can be set to null in the meantime, so check again.
                    if (this.ElementBeingEdited == null)
                    {
                        this.TextBox.Hide();
                        return;
                    }

                    // This runs after the null check above, so Initialize always receives a live
                    // element.
                    this.TextBox.Initialize(this.ElementBeingEdited);
                }
            }
        }

        /// <summary>
        /// Called after enter edit mode.
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
			// Make sure the children are positioned before displaying the textbox.
			//
			this.ElementBeingEdited.DirtyChildElements();
			this.ElementBeingEdited.VerifyChildElements(true);

            // Use single left mouse click logic to activate on single mouse-down.
            //
            if ( this.EnteringEditFromMouseClick )
            {
                try
                {
                    this.TextBox.Initialize( this.EditorWithTextUIElement );
                    this.SimulateMouseDown( );
                }
                catch { }
                // The flag is cleared even when initialization or the simulated click throws, so a
                // later keyboard entry does not simulate a click.
                this.EnteringEditFromMouseClick = false;
            }

			base.OnAfterEnterEditMode();

			// Apply the editor element's appearance to the textbox.
			// 
			if ( this.ElementBeingEdited != null && this.TextBox != null )
			{
				AppearanceData appData = new AppearanceData();

				// Only these appearance properties are resolved and applied to the text box.
				// Others, such as images and borders, stay with the element.
				AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontName |
					AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize | AppearancePropFlags.Cursor;
					
				this.ElementBeingEdited.InitAppearanceInternal( ref appData, ref flags );

				this.TextBox.ApplyAppearance( appData );
			}
        }

		/// <summary>
		/// Called before exiting edit mode.
		/// </summary>
		/// <param name="cancel">If true cancels the edit operation</param>
		/// <param name="forceExit">Forces the edit operation to abort</param>
		/// <param name="applyChanges">Controls whether any pending changes should be applied to the underlying data.</param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			try
			{
				base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

				if (cancel)
					return;

				// this.textBox is set to null by OnEmbeddableTextBoxDisposed. savedTB keeps the
				// instance, so its text can still be cleared if that happens before the checks
				// below.
				EmbeddableTextBox savedTB = this.textBox;

				if (this.textBox != null)
					this.TextBox.AutoSizeEditInfo.ProcessingAutoEdit = false;

				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.DirtyChildElements( true );

				if ( this.textBox == null && savedTB != null && !savedTB.Disposing && !savedTB.IsDisposed )
					savedTB.SetTextWithoutFiringValueChangedEvent( string.Empty );

				if ( this.textBox != null )
				{
					if ( null != this.ElementBeingEdited && null != this.ElementBeingEdited.Owner )
					{
						System.Windows.Forms.Control owningControl = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
						System.Windows.Forms.Control myTextBox = this.TextBox;

						// Focus is moved back to the owning control first, so the text box is
						// normally no longer focused when the visibility test below runs.
						Utilities.SetFocusToOwnerIfActive(owningControl, myTextBox);
					}

					// A control that has focus cannot simply be hidden, so a focused text box is
					// shrunk to zero bounds instead.
					if (!this.TextBox.Focused)
					{
						this.TextBox.Hide();
						Utilities.CorrectActiveControl(this.textBox);
					}
					else
					{
						// If the textbox is focused we can't just hide it, so move it off the screen.
						this.TextBox.SetBounds(0, 0, 0, 0);
					}

					this.TextBox.UnInitialize();

					if ( savedTB != null )
						savedTB.SetTextWithoutFiringValueChangedEvent(string.Empty);

					// The value is dropped on exit, so the next session starts from the owner
					// value read in OnBeforeEnterEditMode.
					this.EditorValue = null;

					// Release mouse capture because we are hiding the textbox.
					// 
					if ( savedTB != null && ! savedTB.Visible )
						savedTB.Capture = false;
				}
			}
			finally
			{
				// This runs even if the base call throws. When changes are not applied and the
				// exit goes ahead (forced, or not cancelled), the owner's editor context is
				// restored to the value captured on entering edit mode.
				if ( null != this.ElementBeingEdited && null != this.ElementBeingEdited.Owner && !applyChanges)
				{
					if (forceExit || !cancel)
						this.ElementBeingEdited.Owner.SetEditorContext(this.ElementBeingEdited.OwnerContext, this.originalEditorContext);
				}
			}
        }

        /// <summary>
        /// Returns the size of the editor including its borders.
        /// </summary>
        /// <param name="sizeInfo">Describes the owner, context and options for which the size is calculated.</param>
        /// <returns></returns>
        protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
			return this.InternalGetSize(sizeInfo.Owner, sizeInfo.OwnerContext, sizeInfo.ValueOnly, sizeInfo.Full, 
				sizeInfo.IncludeBorders, sizeInfo.MaxTextWidth, true, true, sizeInfo.IsToolTip);
        }

		/// <summary>
		/// Worked example, not full, no borders or buttons: the width starts at 100. A left-aligned
		/// 16 px image gives 116, padding of 2 gives 120, and the text offset gives 122. The text
		/// height plus padding forms the height, and a spell checker adds 3.
		/// </summary>
		internal virtual Size InternalGetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full,
			bool includeBorders, int maxTextWidth, bool allowMultiline, bool includeOwnerPadding, bool isTooltip )
		{
			// Without an owner there is nothing to measure, so the size is empty.
			if ( owner == null )
				return Size.Empty;

			Size result = new Size( 0, 0 );

			if ( !full )
				result.Width = idealWidth;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.Image;

			EmbeddableUIElementBase element = this.ElementBeingEdited;
			// The context being edited shows its live text, not null text, so null-text appearance
			// is skipped for it.
			bool isElementBeingEdited = element != null && element.Owner == owner && element.OwnerContext == ownerContext;

			if ( !isElementBeingEdited )
				this.ResolveNullTextAppearance( ref appData, ref flags, owner, ownerContext, false );

			owner.ResolveAppearance( ownerContext, ref appData, ref flags, EmbeddableEditorArea.Text );

			Size imageSize = Size.Empty;
			// A centered image is drawn behind the text and takes no horizontal space.
			if ( appData.Image != null && appData.ImageHAlign != HAlign.Center )
			{
				Image image = appData.GetImage( owner.GetImageList( ownerContext ) );
				if ( image != null )
				{
					imageSize = image.Size;
					result.Width += imageSize.Width;
				}
			}

			if ( includeOwnerPadding )
			{
				Size innerPadding = Size.Empty;
				owner.GetPadding( ownerContext, out innerPadding );
				// Padding applies on both sides. For example, padding of 3 by 1 adds 6 to the
				// width and 2 to the height.
				result.Width += innerPadding.Width * 2;
				result.Height += innerPadding.Height * 2;
			}

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref result );

			// Display text starts off at two pixels from the image.
			result.Width += 2;

			if ( !valueOnly )
			{
				this.AdjustForInkButtonSize( owner, ownerContext, ref result );

				result.Width += this.CalculateButtonExtent( owner, ownerContext );
			}

			// For a full size the text is limited to the width left over. For example, a
			// maxTextWidth of 300 with 122 already used leaves 178.
			int constrainingWidth = full ? maxTextWidth - result.Width : 0;

			Size sizeOfText = this.GetTextSizeOfValue( owner, ownerContext, allowMultiline, constrainingWidth, isTooltip );

			// Only a full size includes the text width. Otherwise the width stays fixed at the
			// ideal width plus fixed parts, and the text only adds height.
			result.Width += full ? sizeOfText.Width : 0;
			result.Height += sizeOfText.Height;

			Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellChecker = owner == null ? null : owner.GetSpellChecker( ownerContext );

			if ( spellChecker != null )
				result.Height += 3;

			// When no text height was measured, the font height is used instead, but only if the
			// appearance carries font data. The created font is disposed once its height is read.
			if ( !full && 0 == result.Height )
			{
				Control ctrl = owner.GetControl( ownerContext );

				if ( ctrl != null )
				{
					Font myFont = null;
					Font font = ctrl.Font;

					if ( appData.HasFontData )
					{
						myFont = appData.CreateFont( font );
						if ( null != myFont )
							font = myFont;

						result.Height = font.Height;

						if ( null != myFont )
							myFont.Dispose();
					}
				}
			}

			EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle( ownerContext );

			switch ( displayStyle )
			{
				case EmbeddableElementDisplayStyle.Standard:
				case EmbeddableElementDisplayStyle.Default:
					break;
				default:
					// Standard and Default add nothing. The other styles add their border
					// thickness on each side; for example, Office2000 adds 4 to both width and
					// height.
					ExpandForDisplayStyle( displayStyle, ref result );
					break;
			}

			if ( this.AreTouchMetricsEnabled( owner, ownerContext ) )
			{
				Size touchSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize( owner.GetControl( ownerContext ), Infragistics.Win.Touch.TouchElementSizes.Optimal );
				// Touch metrics only enlarge the size, never shrink it.
				result.Width = Math.Max( result.Width, touchSize.Width );
				result.Height = Math.Max( result.Height, touchSize.Height );
			}

			return result;
		}
		#endregion  

		#region Methods

		/// <summary>
		/// Returns the control that will actually receive the message.
		/// </summary>
		/// <returns></returns>
		public override object GetSpellCheckTarget()
		{
			// Outside edit mode there is no target, and no text box is created.
			if ( !this.IsInEditMode )
				return null;

			return this.TextBox;
		}

        /// <summary>
        /// Returns a bool indicating whether the passed in keys should be input
        /// by the embeddable editor
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public override bool IsInputKey(Keys keyData)
        {
            // Outside edit mode no key is treated as input, and no text box is created.
            if (!this.IsInEditMode)
				return false;

			return this.TextBox.InternalIsInputKey( keyData );
        }

        /// <summary>
        /// Initializes this embeddable editor with the passed in embeddable editor.
        /// </summary>
        /// <param name="source"></param>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            EditorWithText _source = source as EditorWithText;
            if (_source != null)
            {
                // Only the ink button setting is copied from another EditorWithText. Any other
                // source type contributes just the base state.
                this.showInkButton = _source.showInkButton;
            }
        }

        /// <summary>
        /// Makes a clone of this embeddable editor.
        /// </summary>
        /// <returns></returns>
        public EditorWithText Clone()
        {
            return this.Clone(null) as EditorWithText;
        }

        /// <summary>
        /// Returns true if the element displays the textbox when in edit mode.
        /// </summary>
        ///  <param name="element">The element being edited.</param>
        /// <returns></returns>
        protected internal virtual bool DisplaysTextBoxWhenInEditMode(EmbeddableUIElementBase element)
        {
            return true;
        }

        /// <summary>
        /// Converts the data value into a string. 
        /// </summary>
        /// <param name="valueToConvert">The value to convert.</param>
        /// <param name="owner">The object containing the bound data.</param>
        /// <param name="ownerContext">The context in which the object should be conveted within.</param>
        /// <returns></returns>
        public override string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return DataValueToText( valueToConvert, owner, ownerContext, true );
        }

		/// <summary>[INTERNAL - DO NOT USE]</summary>
		/// <param name="valueToConvert"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="applyFormatString"></param>
		/// <returns></returns>
        public override string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString)
        {
			// Pass the IsInEditMode so MRU items are not used while editing.
			//
            string val = EditorWithCombo.GetValueListItemDisplayTextFromDataValue( valueToConvert, owner, ownerContext, this.IsInEditMode );
            // Display text from a value-list item takes priority over formatting. The edit-mode
            // flag keeps MRU items out of the lookup while editing.
            if (val != null)
                return val;

            return base.DataValueToText(valueToConvert, owner, ownerContext, applyFormatString);
        }

        /// <summary>
        /// Returns the valuelist
        /// </summary>
        /// <param name="element">The element being edited.</param>
        /// <returns></returns>
        protected internal virtual IValueList GetValueList(EmbeddableUIElementBase element)
        {
            // A null element has no owner to ask, so there is no value list.
            if (element == null)
                return null;

            return element.Owner.GetValueList(element.OwnerContext);
        }

        /// <summary>
        /// Checks whether editing should occur. 
        /// </summary>
        /// <param name="embeddableElement">The element to begain editing</param>
        /// <param name="takeFocus">Indicates whether the editor should take focus or not. Setting this to false allows the end user to 
        /// perform the actual edit operation later in time. For example, setting this to false allows an end user to setup the passed in embeddable element
        /// and hold on to the editor until later when they would want to allow edit operations.</param>
        /// <returns></returns>
        public bool EnterEditMode(EmbeddableUIElementBase embeddableElement, bool takeFocus)
        {
            // This flag is only set here. It stays in force for later entries through the
            // single-argument EnterEditMode until this overload is called again.
            this.takeFocusWhenEnteringEditMode = takeFocus;
            return this.EnterEditMode(embeddableElement);
        }

        #region AppliesFormatStringWhenInEditMode

        /// <summary>
        /// This property determines whether the format string is applied to the display text of the editor when InEditMode
        /// is true. If false, the format string is ignored when the editor InEditMode.
        /// </summary>
        protected virtual bool AppliesFormatStringWhenInEditMode
        {
            get
            {
                return false;
            }
        }

        #endregion AppliesFormatStringWhenInEditMode
        
		/// <summary>[INTERNAL?]</summary>
		/// <param name="displayStyle"></param>
		/// <param name="rect"></param>
		internal static void DeflateForDisplayStyle( EmbeddableElementDisplayStyle displayStyle, ref Rectangle rect )
        {
            // The border is removed from every side. For example, Office2000 has a thickness of 2,
            // so a 100x20 rectangle becomes 96x16.
            int borderThickness = GetBorderThicknessForDisplayStyle(displayStyle);

            borderThickness = borderThickness * -1;
            rect.Inflate(borderThickness, borderThickness);
        }

		/// <summary>[INTERNAL?]</summary>
		/// <param name="displayStyle"></param>
		/// <param name="size"></param>
		internal static void ExpandForDisplayStyle( EmbeddableElementDisplayStyle displayStyle, ref Size size )
        {
            int borderThickness = GetBorderThicknessForDisplayStyle(displayStyle);

            // This is the inverse of DeflateForDisplayStyle. The thickness is added on both sides,
            // so Office2000 adds 4 to each dimension.
            borderThickness = borderThickness * 2;
            size.Width += borderThickness;
            size.Height += borderThickness;
        }

        private static int GetBorderThicknessForDisplayStyle(EmbeddableElementDisplayStyle displayStyle)
        {
            switch (displayStyle)
            {
                case EmbeddableElementDisplayStyle.Standard:
                    return 0;
                case EmbeddableElementDisplayStyle.Office2000:
                    return 2;
                case EmbeddableElementDisplayStyle.OfficeXP:
                    return 1;
                case EmbeddableElementDisplayStyle.Office2003:
                    return 1;
                case EmbeddableElementDisplayStyle.VisualStudio2005:
                    return 1;
                case EmbeddableElementDisplayStyle.Office2007:
                    return 1;
				case EmbeddableElementDisplayStyle.WindowsVista:
					return 1;
				case EmbeddableElementDisplayStyle.ScenicRibbon:
					return 1;
				case EmbeddableElementDisplayStyle.Office2010:
				case EmbeddableElementDisplayStyle.Office2013:
					return 1;
				default:
					return 0;
            }
        }

        #region OnDispose

        /// <summary>
        /// Method invoked to free up resources.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.textBox != null && !this.textBox.Disposing)
            {
                // The box is detached from its parent before disposal. A box that is already
                // disposing is left alone.
                this.textBox.Parent = null;
                this.textBox.Dispose();
            }

            if (this.overflowIndicatorImageDefault != null)
            {
                this.overflowIndicatorImageDefault.Dispose();
                this.overflowIndicatorImageDefault = null;
            }

            base.OnDispose();
        }

        #endregion

		/// <summary>
		/// Returns the text to display for the specified element.
		/// </summary>
		/// <param name="element">The element whose text is requested.</param>
		/// <param name="ignorePasswordChar">True to return the text without applying the password character.</param>
		/// <returns>The display text.</returns>
		protected internal virtual String GetElementText( EmbeddableUIElementBase element, Boolean ignorePasswordChar )
		{
			EditorWithText aEditor = element.Editor as EditorWithText;

			if ( null == aEditor )
				return "";

			object value = null;

			// The element being edited shows the live EditorValue. While the editor is still
			// entering edit mode, the owner's value is read instead.
			if ( null != element && element == this.ElementBeingEdited &&
				this.IsInEditMode && !this.isInOnBeforeEnterEditMode)
				value = this.EditorValue;
			else
			{
				value = element.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );

				if ( element is EditorWithTextUIElement )
				{
					System.IFormatProvider formatter = null;
					string formatString = null;
					element.Owner.GetFormatInfo( element.OwnerContext, out formatString, out formatter );

					// Cache the last data value so changes in the data can be detected.
					((EditorWithTextUIElement)element).InternalSetLastValue( value, formatString, formatter ); 
				}
			}
			
			object val = null;
			bool prefiltered = false;

			if ( this.DataFilter != null )
				val = this.GetDataFilteredDestinationValue( value, ConversionDirection.EditorToDisplay, out prefiltered, element.Owner, element.OwnerContext );

			// When the data filter handles display conversion, its string is returned as is, with
			// no null text, value-list text, password masking or casing.
			if ( null != this.DataFilter && this.dfCache.CanHandle[1] == DefaultableBoolean.True )
			{
				if ( prefiltered )
					return (string)val;

				if (null != element && element == this.ElementBeingEdited)
					return this.CurrentEditText;
				else
					return string.Empty;
            }

			string nullText = string.Empty;
			element.Owner.GetNullText( element.OwnerContext, out nullText );

			// Elements with a value list.
			string returnVal = null;

			IValueList valueList = element.Owner.GetValueList( element.OwnerContext );

			if ( valueList != null )
			{
				int idx = -1;

				// In edit mode the value list's selected index is the lookup hint. Otherwise an
				// Int32 editor context from the owner is used, and anything else gives -1.
				if ( this.IsInEditMode && element == this.ElementBeingEdited )
					idx = valueList.SelectedItemIndex;
				else
				{
					object cedit = element.Owner.GetEditorContext( element.OwnerContext );
					if ( cedit is Int32 )
						idx = (int)cedit;
				}

				returnVal = valueList.GetText( value, ref idx ) ;

				// A matched index is written back as the owner's editor context, so later lookups
				// for this context start from it.
				if ( idx > -1 )
					element.Owner.SetEditorContext( element.OwnerContext, idx );

				if ( null != returnVal )
				{
					// A password character takes precedence: masked text is never cased. Casing
					// applies only when no mask is set.
					if ( !ApplyPasswordChar( element, ref returnVal ) )
						EditorWithText.ApplyCharacterCasing( element, ref returnVal );
					return returnVal;
				}
			}

			// Null and DBNull show the null text only outside edit mode. While editing, the box
			// starts empty so the null text is never edited as if it were a value.
			if ( value == null || Convert.IsDBNull( value ) )
			{
				// Return null text only if not in edit mode
				if ( false == element.IsInEditMode )
					return nullText;
				else
					return string.Empty;
			}

			string val3 = string.Empty;

			bool applyFormatString;
			// The format string is applied when the element is not in edit mode. In edit mode,
			// AppliesFormatStringWhenInEditMode decides.
			if ( element.Editor.IsInEditMode && element == element.Editor.ElementBeingEdited )
				applyFormatString = this.AppliesFormatStringWhenInEditMode;
			else
				applyFormatString = true;

            val3 = this.DataValueToText( value, element.Owner, element.OwnerContext, applyFormatString );
			
			// A value that converts to no text at all shows the null text, even in edit mode.
			if ( val3 == null )
				return nullText;

			if ( !ignorePasswordChar )
			{
				if ( !ApplyPasswordChar( element, ref val3 ) )
					EditorWithText.ApplyCharacterCasing( element, ref val3 );
			}
			else
				EditorWithText.ApplyCharacterCasing( element, ref val3 );
			return val3;
        }
		#endregion Methods

		#region Internal Implementation 

		/// <summary>[INTERNAL]</summary>
		/// <value>rectange to position the textbox at</value>
		internal Rectangle TextBoxRect 
		{
			get 
			{ 
				return textboxRect;	
			}

			set 
			{
				textboxRect = value;	
			}
		}

		// Use single left mouse click logic to activate on single mouse-down.
		//
		private void SimulateMouseDown( )
		{
			// The simulated click needs the permission-enabled box. A plain EmbeddableTextBox gets
			// no click.
			EmbeddableTextBoxWithUIPermissions textBox = this.TextBox as EmbeddableTextBoxWithUIPermissions;
			if ( textBox != null )
				textBox.SimulateLButtonDown( );
		}

		/// <summary>
        /// Place holder for displaying the textbox
        /// </summary>
		protected internal virtual void DisplayTextBox() 
		{ 
			if ( false == this.IsInEditMode)
				return;

			this.TextBox.Initialize( this.ElementBeingEdited );
			this.TextBox.PositionControl( this.TextBoxRect );
			this.TextBox.Show();
			
			// When the editor should not take focus, only display the textbox.
			if ( false == this.takeFocusWhenEnteringEditMode )
				return;

			this.TextBox.SetFocusWithValidation();
		}
        /// <summary>
        /// Place holder for repositioning the textbox
        /// </summary>
		protected internal virtual void RepositionTextBox() 
		{
			// Repositioning is done only in edit mode, so no text box is created for an element
			// that is not being edited.
			if (this.IsInEditMode)
                this.TextBox.PositionControl(this.TextBoxRect);
		}

        /// <summary>
        /// Notifies the editor that the associated control has been disposed.
        /// </summary>
		protected internal virtual void OnEmbeddableTextBoxDisposed()
		{
			// Clearing the reference lets the TextBox property create a new box on next use. Once
			// the editor is disposed, the reference is kept so no new box is created.
			if ( !Disposed )
				this.textBox = null;
		}
        /// <summary>
        /// Returns a boolean indicating whether all text is selected when the textbox receives focus.
        /// </summary>
		protected internal virtual bool ShouldSelectAllTextOnFocus
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// Returns the display value of the editor.
        /// </summary>
        /// <returns></returns>
        protected override String GetDisplayValue()
        {
            return this.TextBox.Text;
        }

        /// <summary>
        /// Returns the editor value.
        /// </summary>
        /// <returns></returns>
        protected override Object GetEditorValue()
        {
            return this.EditorValue;
        }

		#region IsDestinationValueValid	
		
		/// <summary>
		/// Returns whether the destination value is valid for the owner.
		/// </summary>
		protected override bool IsDestinationValueValid( ConversionDirection direction, 
			object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message )
		{
			message = string.Empty;
			
			if ( ConversionDirection.EditorToOwner == direction )
			{
				// Null and DBNull are valid only when the owner column is nullable.
				if ( destinationVal == null || destinationVal == System.DBNull.Value )
					return owner.IsNullable( ownerContext );

				// Check if the current edit operation is acceptable by the editor.
				// 
				if ( ! this.CanEditType( owner.GetDataType( ownerContext ) ) )
					return false;

				// Prevent entering an empty string into a non string non nullable column.
				if ( owner.GetDataType( ownerContext ) != typeof( string ) && !owner.IsNullable( ownerContext ) )
				{
                    string strToCompare = destinationVal as string;

                    if ( strToCompare != null && strToCompare.Length == 0 )
						return false;
				}

				// Restrict the input based on the max length.
				if ( owner.GetDataType( ownerContext ) == typeof( string ) && null != destinationVal &&
					destinationVal.GetType() == typeof( string ) )
				{
					string strToCompare = destinationVal as string;
					int maxLength;
					// A maxLength of 0 or less means no limit. For example, with a maxLength of 5,
					// "abcdef" (6 characters) is rejected and a message is given.
					if ( this.ValidateMaxLength && owner.GetMaxLength( ownerContext, out maxLength ) && maxLength > 0 && strToCompare.Length > maxLength )
					{
						message = SR.GetString("LMSG_ValueConstraint_MaxLength", maxLength);
						return (false);
					}
				}

				// Restrict the input based on Min/Max values
				object minVal = owner.GetMinValue( ownerContext );
				object maxVal = owner.GetMaxValue( ownerContext );
				// A range is enforced only when the limit and the value have the same runtime
				// type. For example, an int minimum is not checked against a long value. A
				// comparison that throws leaves the value accepted.
				if ( null != minVal && null != destinationVal && destinationVal.GetType() == minVal.GetType() && minVal is IComparable ) 
				{
					try 
					{
						if ( ((IComparable) minVal).CompareTo( destinationVal ) > 0 )
							return ( false );
					} 
					catch ( Exception ) 
					{ 
					}
				}
				if ( null != maxVal && null != destinationVal && destinationVal.GetType() == maxVal.GetType() && maxVal is IComparable ) 
				{
					try 
					{
						if ( ((IComparable) maxVal).CompareTo( destinationVal ) < 0 )
							return ( false );
					} 
					catch ( Exception ) 
					{ 
					}
				}

				// return true for all other scenarios
				//
				return true;
			}

			// Other directions are left to the base implementation.
			return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );
		}

		#endregion IsDestinationValueValid	
		#region GetAutoConvertedDestinationValue
		
		/// <summary>
		/// Converts the source value for the specified direction.
		/// </summary>
		protected override Object GetAutoConvertedDestinationValue( ConversionDirection direction, 
			Object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( direction == ConversionDirection.EditorToOwner )
			{
				object val = sourceVal;
				isValidConversion = true;
				
				// If the editor value is an empty string and null is allowed, return
				// DBNull; otherwise keep the value.
				bool isEmptyVal = false;
				// An empty string that fails to convert becomes DBNull when the column is
				// nullable. Any other failed conversion stays null. isValidConversion is true only
				// for a nullable column.
				if( val != null )
				{
					isEmptyVal = val is String && val.ToString().Length == 0;
					val = ValueToDataValue( val, owner, ownerContext );

					// If the conversion to the data value failed, inform the owner.
					if( val == null )
					{
						isValidConversion = owner.IsNullable( ownerContext );
						if( isValidConversion & isEmptyVal )
							val = System.DBNull.Value;
					}
				}
				
				EmbeddableUIElementBase element = this.ElementBeingEdited;
				// A null result falls back to the raw edit text, unless the editor is entering
				// edit mode or the owner requires a choice from the list.
				if (  val == null && element != null && ! this.IsEnteringEditMode && ! element.Owner.MustSelectFromList( element.OwnerContext ))
					  val = this.CurrentEditText;
				
				return val;
			}

			// Only EditorToOwner is handled here. Other directions use the base conversion.
			return base.GetAutoConvertedDestinationValue( direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );
		}
		#endregion
		#endregion
		#region ResolveOwnerNullTextAppearance

		/// <summary>
		/// Null-text appearance applies only when three conditions all hold: the context is not the
		/// one being edited, the owner supplies a non-empty null text, and the owner value converts
		/// to null or DBNull. The result is always false; callers only use the side effects on
		/// appearance and requestedProps.
		/// </summary>
		internal bool ResolveNullTextAppearance( ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext, bool isHotTracking )
		{
			if ( null != owner )
			{
				EmbeddableUIElementBase element = this.ElementBeingEdited;
				if ( null == element || element.Owner != owner || element.OwnerContext != ownerContext )
				{
					string nullText = string.Empty;
					if ( owner.GetNullText( ownerContext, out nullText ) && nullText != null && nullText.Length > 0 )
					{
						object val = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, owner, ownerContext );
						if ( null == val || val is System.DBNull )
						{
							// Apply our role as the default for any properties which have not
							// been set and then apply the role associated with role subobject.
							//

							ResolutionOrderInfo resolutionOrderInfo;
							// The order is fixed. Role defaults come first, then the owner's
							// NullText area when the resolution order allows control info, then
							// the role subobject overlay.
							UIRole nullTextRole = StyleUtilities.GetCachedRoleHelper( ref this.cachedNullTextRole,
								owner, ownerContext, "NullText", out resolutionOrderInfo );

							StyleUtilities.ResolveAppearance( true, resolutionOrderInfo, nullTextRole, ref appearance, ref requestedProps, RoleState.Normal );

							if ( resolutionOrderInfo.UseControlInfo )
							{
								owner.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.NullText, isHotTracking );
							}

							// after we've resolved any optional overlays from the owner, apply the
							// role in the role subobject
							StyleUtilities.ResolveAppearance( false, resolutionOrderInfo, nullTextRole, ref appearance, ref requestedProps, RoleState.Normal );
						}
					}
				}
			}

			return false;
		}	

		/// <summary>Resolves the null text appearance</summary>
		internal override void ResolveOwnerNullTextAppearance( ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.ResolveNullTextAppearance( ref appearance, ref requestedProps, owner, ownerContext, false );
		}

		internal static bool ApplyPasswordChar( EmbeddableUIElementBase element, ref string text )
		{
			if ( null == element )
				return false;

			return EditorWithText.ApplyPasswordChar( element.Owner, element.OwnerContext, ref text );
		}

		/// <summary>[INTERNAL - USED BY APP]</summary>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool ApplyPasswordChar( EmbeddableEditorOwnerBase owner, object ownerContext, ref string text )
		{
			if (null == owner )
				return false;

			Char passwordChar = Convert.ToChar(0);

			// A zero character means no mask. Masking keeps the length, so "secret" with '*'
			// becomes "******". The result is true only when masking happened.
			if ( owner.GetPasswordChar( ownerContext, out passwordChar ) && passwordChar != Convert.ToChar(0x0) )
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for ( int i = 0; i < text.Length; i++ )
					sb.Append( passwordChar );
				text = sb.ToString();
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// The size of the owner's value as the editor shows it, in the owner's font: on one line, or
		/// wrapped to the constraining width when several lines are allowed (no limit for 0).
		/// </summary>
		private Size GetTextSizeOfValue( EmbeddableEditorOwnerBase owner, object ownerContext, bool allowMultiline, int constrainingWidth, bool isTooltip )
		{
			if ( null == owner )
				return Size.Empty;

			string text = this.DataValueToText( owner.GetValue( ownerContext ), owner, ownerContext );

			if ( string.IsNullOrEmpty( text ) )
				return Size.Empty;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			owner.ResolveAppearance( ownerContext, ref appData, ref flags );

			Control control = owner.GetControl( ownerContext );
			Font baseFont = null != control ? control.Font : Control.DefaultFont;

			using ( Font font = appData.CreateFont( baseFont ) )
			using ( Bitmap bitmap = new Bitmap( 1, 1 ) )
			using ( Graphics graphics = Graphics.FromImage( bitmap ) )
			using ( StringFormat format = new StringFormat( StringFormat.GenericDefault ) )
			{
				Font measureFont = null != font ? font : baseFont;

				if ( !allowMultiline )
					format.FormatFlags |= StringFormatFlags.NoWrap;

				int width = allowMultiline && constrainingWidth > 0 ? constrainingWidth : int.MaxValue;

				return Size.Ceiling( graphics.MeasureString( text, measureFont, width, format ) );
			}
		}

		internal static bool ApplyCharacterCasing( EmbeddableUIElementBase element,  ref string text )
		{
			if ( null == element )
				return false;

			return EditorWithText.ApplyCharacterCasing( element.Owner, element.OwnerContext, ref text );
		}

 		/// <summary>[INTERNAL - USED BY APP]</summary>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool ApplyCharacterCasing( EmbeddableEditorOwnerBase owner, object ownerContext, ref string text )
		{
			if ( null == owner )
				return false;

			// Null text or Normal casing leaves the text unchanged and returns false. Casing uses
			// the current culture's rules.
			if ( text == null)
				return false;
			
			System.Windows.Forms.CharacterCasing characterCasing = owner.GetCharacterCasing( ownerContext );

			if (characterCasing == System.Windows.Forms.CharacterCasing.Normal )
				return false;

			if (characterCasing == System.Windows.Forms.CharacterCasing.Lower)
				text = text.ToLower( System.Globalization.CultureInfo.CurrentCulture );
			else if (characterCasing == System.Windows.Forms.CharacterCasing.Upper)
				text = text.ToUpper( System.Globalization.CultureInfo.CurrentCulture );

			return true;
		}
		#endregion 

		#region GetImageWidth


		/// <summary>
		/// Returns the width of the image based on the applicable valuelist, owner's image size and the current area's appearance
		/// </summary>
		internal static int GetImageWidth( EmbeddableEditorOwnerBase owner, object 
			ownerContext, ref AppearanceData appData, int constrainingWidth )
		{
			if ( null == owner )
				return 0;

			int maximumVlsImageWidth = 0;
			System.Drawing.Image img = null;

			// A valuelist's image width is determined by the item with the largest image.
			IValueList VL = owner.GetValueList( ownerContext );
			if ( VL != null && VL.ShouldDisplayImage)
			{
				ValueList valueList = VL as ValueList;

				if ( null != valueList && valueList.ItemHasImages )
				{
					// Leave out the MRU items.
					// 
					int itemCount = VL.ItemCount;

					if ( null != valueList.MRUListProvider && null != valueList.MRUListProvider.MRUList )
						itemCount -= valueList.MRUListProvider.MRUList.Count;

					for ( int i = 0; i < itemCount; i++ )
					{
                        AppearanceData itemAppData = new AppearanceData( );
                        AppearancePropFlags flags = AppearancePropFlags.Image;
                        VL.ResolveItemAppearance( i, ref itemAppData, ref flags, Infragistics.Win.AppStyling.StyleUtilities.GetComponentRole( owner, ownerContext ) );
                        img = itemAppData.GetImage( owner.GetImageList( ownerContext ) );

                        if ( null != img )
						{
							maximumVlsImageWidth = Math.Max( maximumVlsImageWidth, img.Width );

							// Don't bother going any further if the width we've calculated
							// exceeds the constraining width.
							//
							if ( maximumVlsImageWidth > constrainingWidth )
							{
								maximumVlsImageWidth = constrainingWidth;
								break;
							}
						}
					}
				}
			}

			// With no value-list image, only a non-centered appearance image reserves width.
			if ( maximumVlsImageWidth == 0 )
			{
                // If the image is to the center of the area,
                // we don't want to include the width of the image
                // when calculating the size.
                //
			    if (appData.Image == null || appData.ImageHAlign == HAlign.Center)
					return 0;
			}

			Size imageSize = Size.Empty;
			owner.GetSizeOfImages( ownerContext, out imageSize );
			int result = 0;

			result = Math.Max( maximumVlsImageWidth, imageSize.Width );

            // Include the image of the appearance when calculating the size.
            //
            img = appData.GetImage(owner.GetImageList(ownerContext));
            
            if (img != null && appData.ImageHAlign != HAlign.Center)
                result = Math.Max(result, img.Width);

			// The result is never wider than constrainingWidth. For example, with a
			// constrainingWidth of 20, an owner image size of 24 gives 20, and the border pixel makes 21.
			result = Math.Min( result, constrainingWidth );

			// add 1 pixel for border
			result += 1;

			return result;
		}
		#endregion

		#region ApplyDefaultAppearance
		internal static void ApplyDefaultAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Each default is applied only when that property is requested and not yet set. Its
			// request bit is then cleared, so the caller sees it as resolved.
			if ( 0 != (requestedProps & AppearancePropFlags.BackColor ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor  = SystemColors.Window;
				requestedProps = requestedProps & (~AppearancePropFlags.BackColor );
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ForeColor) &&! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.WindowText;			
				requestedProps = requestedProps & (~AppearancePropFlags.ForeColor); 
			}

            if (0 != (requestedProps & AppearancePropFlags.BackColorDisabled) && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
            {
                appData.BackColorDisabled = SystemColors.Window;
                requestedProps = requestedProps & (~AppearancePropFlags.BackColorDisabled);
            }

			if ( 0 != (requestedProps & AppearancePropFlags.ForeColorDisabled) && ! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;			
				requestedProps = requestedProps & (~AppearancePropFlags.ForeColorDisabled); 
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BorderColor) && ! appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = SystemColors.WindowText;			
				requestedProps = requestedProps & (~AppearancePropFlags.BorderColor); 
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextHAlign) && ! appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Left;			
				requestedProps = requestedProps & (~AppearancePropFlags.TextHAlign); 
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextVAlign) && ! appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;			
				requestedProps = requestedProps & (~AppearancePropFlags.TextVAlign); 
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ImageHAlign) && ! appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appData.ImageHAlign = HAlign.Left;			
				requestedProps = requestedProps & (~AppearancePropFlags.ImageHAlign); 
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ImageVAlign) && ! appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appData.ImageVAlign = VAlign.Middle;			
				requestedProps = requestedProps & (~AppearancePropFlags.ImageVAlign); 
			}
		}
		#endregion
        #region OnCloned

        /// <summary>
        /// Clones this instance of the editor.
        /// </summary>
        /// <param name="defaultOwner">The object that should own the clone.</param>
        /// <returns></returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            EditorWithText clone = new EditorWithText(defaultOwner);

            clone.InitializeFrom(this);

            return clone;
        }

        #endregion

        #region Refactored

        #region CalculateBorderStyle

		/// <summary>[INTERNAL - DO NOT USE]</summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static UIElementBorderStyle CalculateBorderStyle(EmbeddableUIElementBase element)
        {
            // Checks run in order. A null element throws, an element that does not draw outer
            // borders gets none, and an element embedded in a compound editor gets none.
            if (element == null)
                throw new ArgumentNullException();

            // if the element is not supposed to draw its own borders then return None
            if (!element.DrawOuterBorders)
                return UIElementBorderStyle.None;

            EmbeddableUIElementBase highestLevelElem = element.HighestLevelEmbeddableElement;

            // Don't draw my own borders if I am part of a compound editor.
            //
            if (highestLevelElem != element)
                return UIElementBorderStyle.None;

            EmbeddableElementDisplayStyle elementStyle = element.Owner.GetDisplayStyle(element.OwnerContext);
            Control control = element.Owner.GetControl(element.OwnerContext);
            // The control may be null if one of the containers has been disposed.
            //
            bool controlEnabled = null != control && control.Enabled;

            if (controlEnabled)
            {
                DefaultableBoolean isActive = element.Owner.DrawAsActive(element.OwnerContext);

                // On an enabled control, Office2007, Office2010, Office2013 and ScenicRibbon are
                // always solid. WindowsVista is solid unless the owner reports it explicitly
                // inactive.
                if (elementStyle == EmbeddableElementDisplayStyle.WindowsVista && isActive != DefaultableBoolean.False ||
					elementStyle == EmbeddableElementDisplayStyle.ScenicRibbon    ||
					elementStyle == EmbeddableElementDisplayStyle.Office2007      ||
					elementStyle == EmbeddableElementDisplayStyle.Office2010      ||
					elementStyle == EmbeddableElementDisplayStyle.Office2013         )
                {
                    return UIElementBorderStyle.Solid;
                }
				
				// An owner that reports it explicitly active or inactive decides here. Default
				// falls through to the hover and edit-mode rules below.
				if (isActive == DefaultableBoolean.True)
				{
                    if (elementStyle == EmbeddableElementDisplayStyle.Office2000)
                        return UIElementBorderStyle.Inset;
                    
                    switch (elementStyle)
                    {
                        case EmbeddableElementDisplayStyle.OfficeXP:
                        case EmbeddableElementDisplayStyle.Office2003:
                        case EmbeddableElementDisplayStyle.VisualStudio2005:
                            return UIElementBorderStyle.Solid;

						case EmbeddableElementDisplayStyle.WindowsVista:
							return UIElementBorderStyle.WindowsVista;
                    }
				}
				else if (isActive == DefaultableBoolean.False)
				{
					return UIElementBorderStyle.None;
				}

				if( elementStyle == EmbeddableElementDisplayStyle.Standard && !element.DrawOuterBorders )
				{
					return UIElementBorderStyle.None;
				}
            }

			bool isHotTracking = element.Owner.IsHotTrackingEnabled(element.OwnerContext);

			if (elementStyle == EmbeddableElementDisplayStyle.Standard)
			{
				if (!element.DrawOuterBorders)
					return UIElementBorderStyle.None;

				UIElementBorderStyle localBorderStyle;
				if (element.Owner.GetBorderStyle(element.OwnerContext, out localBorderStyle))
					return localBorderStyle;

				return UIElementBorderStyle.None;
			}
			else if (elementStyle == EmbeddableElementDisplayStyle.Office2000)
			{
				// Office2000 shows an inset border only while it is hot-tracked under the mouse,
				// in edit mode, or on a disabled control.
				bool forceInsetBorder = ((((element.IsMouseOverElement && isHotTracking)
					|| element.IsInEditMode)
					|| (!controlEnabled)));
				return (forceInsetBorder) ? UIElementBorderStyle.Inset : UIElementBorderStyle.None;
			}

            switch (elementStyle)
            {
                case EmbeddableElementDisplayStyle.OfficeXP:
                case EmbeddableElementDisplayStyle.Office2003:
                case EmbeddableElementDisplayStyle.VisualStudio2005:
                    {
                        // These styles get a solid border only while hot-tracked under the mouse,
                        // in edit mode, or on a disabled control.
                        bool forceSolidBorder = ((element.IsMouseOverElement && isHotTracking) || element.IsInEditMode || !controlEnabled);
                        return forceSolidBorder ? UIElementBorderStyle.Solid : UIElementBorderStyle.None;
                    }

				case EmbeddableElementDisplayStyle.Office2007:
				case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    return UIElementBorderStyle.Solid;

				case EmbeddableElementDisplayStyle.WindowsVista:
					// WindowsVista uses its own border while hot-tracked or while its control
					// contains focus, and solid otherwise.
					if ( ( element.IsMouseOverElement && isHotTracking ) || element.Control.ContainsFocus )
						return UIElementBorderStyle.WindowsVista;
					else
						return UIElementBorderStyle.Solid;
            }

			return UIElementBorderStyle.None;
		}
		#endregion //CalculateBorderStyle

        #region MakeAppearanceOpaque

        internal static void MakeAppearanceOpaque(ref AppearanceData appearance)
        {
            // Both the alpha settings and each color's own alpha channel are made opaque, so
            // nothing shows through.
            appearance.BackColorAlpha = Alpha.Opaque;
            appearance.ForegroundAlpha = Alpha.Opaque;

            appearance.BackColor = DrawUtility.MakeOpaque(appearance.BackColor);
            appearance.ForeColor = DrawUtility.MakeOpaque(appearance.ForeColor);
            appearance.BorderColor = DrawUtility.MakeOpaque(appearance.BorderColor);
            appearance.BorderColor3DBase = DrawUtility.MakeOpaque(appearance.BorderColor3DBase);
        }

        #endregion // MakeAppearanceOpaque

        #endregion //Refactored
        
		#region Accessibility Object

		/// <summary>
		/// Gets the AccessibilityObject for this EmbeddableEditor.
		/// </summary>
		/// <param name="parent">The parent accessible object</param>
        /// <param name="owner">The object that owns the editor's elements. This provides caller with an endpoint to provide values for such things as appearance data, padding and any other contextual related information.</param>
        /// <param name="ownerContext">The context in which the editor is being sized for.</param>
		/// <returns></returns>
        public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance(System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new EditorWithTextAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }

		/// <summary>
		/// Provides accessibility information for an EditorWithText.
		/// </summary>
		protected class EditorWithTextAccessibleObject : EmbeddableEditorButtonBase.EditorWithButtonsAccessibleObject
		{
			private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.InkPopupButtonAccessibleObject inkButton;

			private System.Windows.Forms.AccessibleObject InkButton
			{
				get
				{
					if (this.inkButton == null)
						this.inkButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.InkPopupButtonAccessibleObject(this);

					return this.inkButton.AccessibleObject;
				}
			}

			/// <summary>
			/// Initializes a new instance of an EditorWithTextAccessibleObject.
			/// </summary>
			/// <param name="parent">The parent accessible object.</param>
			/// <param name="editor">The editor for which to create an accessible object.</param>
			/// <param name="owner">The object that owns the editor's elements. This provides caller with an endpoint to provide values for such things as appearance data, padding and any other contextual related information.</param>
			/// <param name="ownerContext">The context in which the editor is being sized for.</param>
			public EditorWithTextAccessibleObject(System.Windows.Forms.AccessibleObject parent, EditorWithText editor, EmbeddableEditorOwnerBase owner, object ownerContext)
				: base(parent, editor, owner, ownerContext) { }

			/// <summary>
			/// Gets the accessible role.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get { return System.Windows.Forms.AccessibleRole.None; }
			}

			/// <summary>
			/// Gets the accessible state.
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{
					System.Windows.Forms.AccessibleStates state = base.State;

					char passwordChar = '\0';
					if (Owner.GetPasswordChar(OwnerContext, out passwordChar) &&
						passwordChar != '\0')
					{
						// A masked editor reports Protected, so assistive tools treat its content
						// as a password.
						state |= System.Windows.Forms.AccessibleStates.Protected;
					}

					return state;
				}
			}

			/// <summary>
			/// Retrieves and accessible object from these child objects.
			/// </summary>
			/// <param name="index">Specifies the particular child to return.</param>
			/// <returns>An AccessibleObject object that represents a child of the accessible object.</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// Child order is left buttons, then the base children, then the ink button, then
				// the right buttons. For example, with 2 left buttons and 1 base child, index 2 is
				// the base child and index 3 is the ink button.
				if (index < this.ButtonLeftCount)
					return GetEditorButtonLeft(index);

				index -= this.ButtonLeftCount;
				if (index < base.GetChildCount())
					return base.GetChild(index);

				index -= base.GetChildCount();
				if (index == 0)
					return InkButton;

				index -= 1;
				if (index < this.ButtonRightCount)
					return GetEditorButtonRight(index);

				return null;
			}

			/// <summary>
			/// Returns the number of children associated with this object.
			/// </summary>
			/// <returns>The number of children associated with this object.</returns>
			public override int GetChildCount()
			{
				return 1 + this.ButtonLeftCount + this.ButtonRightCount;
			}
		} 

		#endregion Accessibility Object

        #region App Styling Integration

		internal EditorStylePropertyCache StylePropertyCache
		{
			get
			{
				// The cache tracks only the overflow indicator image property.
				if ( this.stylePropertyCache == null )
					this.stylePropertyCache = new EditorStylePropertyCache( this, new string[] { AppStylingOverflowIndicatorImage } );

				return this.stylePropertyCache;
			}
		}

        /// <summary>
        /// Called to determine whether the text should be displayed.
        /// </summary>
        /// <param name="owner">The owner of the element</param>
        /// <param name="ownerContext">The contextual associated with the owner</param>
        /// <returns>A boolean value indicating whether the editor should display the text.</returns>
        protected internal virtual bool ShouldDisplayTextElement(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return true;
        }

        /// <summary>
        /// Methods returns true if this embeddable editor is a dropdown list otherwise false.
        /// </summary>
        /// <param name="owner">The editor's owner</param>
        /// <param name="ownerContext">The context associated with the owner</param>
        /// <returns>False unless this is an embeddable editor that's a dropdown list.</returns>
        protected internal virtual bool IsDropDownList(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return false;
        }

        #endregion // App Styling Integration

        /// <summary>
        /// Returns whether the dropdown list is displayed on mouse down.
        /// </summary>
        /// <param name="owner">The editor's owner</param>
        /// <param name="ownerContext">The context associated with the owner</param>
        /// <returns>True by default.</returns>
        protected internal virtual bool DisplayDropDownListOnMouseDown(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return true;
        }

		#region Refactored

		#region SetAutoConvertedEditorValueInternal

		/// <summary>
		/// Updates the textbox text from the specified value.
		/// </summary>
		/// <param name="newValue">The new value of the editor.</param>
		/// <returns>False if the owner or its context is not available; otherwise true.</returns>
		protected virtual bool SetAutoConvertedEditorValueInternal( object newValue )
		{
			if ( ! this.IsInEditMode )
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_15"));

			// The caller supplies the text box: this method writes to the textBox field directly,
			// and SetEditorValueInternal calls it only when that field is set.
			EmbeddableEditorOwnerBase owningEditor = this.ElementBeingEdited.Owner;
			object owningEditorContext = this.ElementBeingEdited.OwnerContext;
			// A null context counts as unavailable, so the text is left unchanged and the caller
			// is told to stop.
			if ( null == owningEditor || null == owningEditorContext )
				return false;

			IValueList list = owningEditor.GetValueList( owningEditorContext );
			if ( newValue != null )
			{
				if ( null != list )
				{
					// The current selection is the lookup hint. A found item's text is shown, and
					// the list selection follows the matched index.
					int idx = list.SelectedItemIndex;
					String textMember = list.GetText( newValue, ref idx );

					if ( null != textMember )
					{
						textBox.SetTextWithoutFiringValueChangedEvent( textMember );

						if ( idx != list.SelectedItemIndex )
							list.SelectedItemIndex = idx;
					}

					if ( idx >= 0 )
						owningEditor.SetEditorContext( owningEditorContext, idx );

					// Free text that matches no item is shown as typed, unless the owner requires
					// a choice from the list.
					if ( ! owningEditor.MustSelectFromList( owningEditorContext ) && idx == -1 && newValue is string )
						textBox.SetTextWithoutFiringValueChangedEvent( newValue as string );

					if ( -1 == idx && System.DBNull.Value == newValue )
						textBox.SetTextWithoutFiringValueChangedEvent( newValue.ToString() );
				}
				else
				{
					// Without a value list, the value is converted to a string. A value that
					// cannot be converted leaves the current text unchanged.
					object valNewVal = this.ValueToDataValue( newValue, typeof(String), owningEditor, owningEditorContext );

					if ( null != valNewVal && valNewVal is String )
						textBox.SetTextWithoutFiringValueChangedEvent( (String)valNewVal );
				}
			}
			else
			{
				// Clear the text so a null value is reflected in the textbox.
				//
				textBox.SetTextWithoutFiringValueChangedEvent( string.Empty );

				if( list != null )
				{
					int idx = list.SelectedItemIndex;
					// Only the index side effect of GetText is used here: it resynchronizes the
					// list selection to the null value.
					list.GetText( newValue, ref idx );

					if ( list.SelectedItemIndex != idx )
						list.SelectedItemIndex = idx;
				}
			}

			return true;
		}

		#endregion //SetAutoConvertedEditorValueInternal

		/// <summary>[INTERNAL]</summary>
		/// <param name="newText"></param>
		/// <param name="suppressValueChanged"></param>
		protected void SetTextBoxText( string newText, bool suppressValueChanged )
		{
			if ( true != this.IsInEditMode )
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_15"));
		
			// Nothing happens until a text box exists. Setting Text directly lets the text box
			// raise its usual value-changed handling.
			if ( this.textBox != null )
				if (suppressValueChanged)
					this.textBox.SetTextWithoutFiringValueChangedEvent( newText );
				else
					this.textBox.Text = newText;
		}
		#endregion //Refactored

		#region IsInIMEComposition

		/// <summary>[IME Related] Gets a value indicating whether the IME is currently in composition.</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsInIMEComposition
		{
			get
			{
				// Without a text box there is no IME composition to report.
				if ( null == this.textBox )
					return false;

				return this.textBox.IsInIMEComposition;
			}
		}
		#endregion // IsInIMEComposition

		/// <summary>
		/// Processes keyboard messages.
		/// </summary>
		/// <param name="m">Keyboard message</param>
		/// <returns>True if the keyboard message has been processed</returns>
		protected internal override bool ProcessForwardedKeyMessage( ref Message m )
		{
			// Keys go to the text box only when it is visible and already has a handle. Reading
			// Handle on a control without a handle would create one.
			if (this.IsInEditMode && this.TextBox.Visible && this.TextBox.IsHandleCreated)
			{
				m.Result = NativeWindowMethods.SendMessageApi(this.TextBox.Handle, m.Msg, m.WParam, m.LParam);

				// A zero result from the text box counts as handled. Anything else falls through
				// to the base processing.
				if (m.Result == (IntPtr)0)
					return true;
			}

			return base.ProcessForwardedKeyMessage( ref m );
		}

		internal override void NotifyDpiChanged()
		{
			// Cached style values such as the overflow indicator image are cleared, so they are
			// resolved again for the new DPI.
			this.StylePropertyCache.ClearCachedPropertyValues();
		}
	}
}
