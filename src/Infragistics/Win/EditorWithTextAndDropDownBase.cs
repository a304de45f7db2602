using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Layout;

namespace Infragistics.Win
{
    /// <summary>
    /// Base for text editors with a drop-down. Subclasses supply the dropped control, its value and
    /// whether closing up commits that value.
    /// </summary>
    public abstract class EditorWithTextAndDropDownBase : EditorWithText, IEmbeddableTextBoxListener
    {
		#region Private Members

		private bool setFocusToEditControlOnCloseUp = true;
		private bool includeDropDownButton = true;
		

		// For good drop width default value!!!
		private const int idealDropWidth = 121;

		// EventHandler for new dropdown manager
		private EventHandler closeUpEventHandler;

		private ButtonAlignment buttonAlignment;

		#endregion Private Members

		#region Constructors

		/// <summary>
		/// Creates a new instance of a EditorWithTextAndDropDownBase class.
		/// </summary>
		protected EditorWithTextAndDropDownBase() : base() { }

		/// <summary>
		/// Creates a new instance of a EditorWithTextAndDropDownBase class.
		/// </summary>
		protected EditorWithTextAndDropDownBase( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner ){}

		#endregion Constructors

		#region Abstract Properties

		// implemented by subclasses to return the actual control that
		// will be dropped. For EditWithTextAndDropDown this is the
		// TextBox itself. For the other controls it is the ValueList.
		//
		protected abstract Control ControlToDrop { get; }

		// implemented by subclasses to return the actual object that
		// will be used as the return value of the control to drop. 
		//
		protected abstract object ControlToDropValue { get; }

		// implemented by subclasses to return whether the CloseUpReason is
		// supposed to commit value of the dropped control onto the element
		// or not.
		//
		protected abstract bool ShouldCommitControlToDropValue { get; }

		#endregion Abstract Properties

		#region Abstract Methods

		protected abstract EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement( UIElement parentElement,
			EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements,
			bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip );

		#endregion Abstract Methods

		#region Base Class Overrides

		#region CanFocus

		/// <summary>
		/// Gets a value indicating whether the editor can receive input focus.
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return true;
			}
		}

		#endregion CanFocus

        #region FocusedInternal

		/// <summary>
		/// Gets a value indicating whether the embeddable element 
		/// is focused or not. If the element is in edit mode then that should be redirected
		/// to the editor control's Focused property, typically.
		/// </summary>
		public override bool Focused
		{
            get
            {
                // Outside edit mode there is no text box to hold focus, so this is always false.
                if (!IsInEditMode)
                    return false;

                return this.TextBox.Focused;
            }
		}

		#endregion FocusedInternal

        #region Focus

		/// <summary>
		/// Sets input focus to the editor.
		/// </summary>
		/// <returns>Returns true if focus could be set to the editor, otherwise returns false.</returns>
		public override bool Focus()
		{
            if (!IsInEditMode)
                return false;

            // Returns false without touching focus when not in edit mode.
            return this.TextBox.SetFocusWithValidation();
		}

		#endregion FocusInternal

        #region IsValid

		/// <summary>
		/// Returns true if the value in the editor is valid. If false is returned then editor must be kept
		/// in editable state until a valid value is entered in the editor. Also use the Reason
		/// and ClearCachedReason properties of this class to get and clear the cached reason that
		/// describes why the value in the editor is invalid.
		/// </summary>
		/// <exception cref="System.ArgumentException"> This exception is thrown when the editor is not in edit mode.</exception>
		/// <remarks>
		/// <para class="body">If false is returned then editor can cache the reason why the value in the editor
		/// is invalid by calling cachedReason method of the CachedPropertyHelper object
		/// (that can be accessed through the CachedReason property of this object).</para>
		/// <para class="body">Editor can also raise the ValueValidating event of the EditorWithTextSite.</para>
		/// <para class="body">Additionally editor can also return a substitute value from EditorValue property. For example if
		/// user enters an out of range value in a numeric editor, numeric editor can return the closest valid
		/// value in the EditorValue property.</para>
		/// </remarks>
		public override bool IsValid
		{
			get
			{
                // Throws outside edit mode instead of returning false.
                bool isInEditMode = this.IsInEditMode;
				if ( false == isInEditMode )
					// We have to inspect the edit text including the portion of the text that's selected,
					// so got to spit out an exception here.
					//
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_14" ) );

				bool isValid = base.IsValid;

				//	If none of the ValueValidating handlers have explicitly set IsValid=false
				//	and are using a system generated ValueList (and DataFilter is invalid),
				//	we can assume that System generated ValueLists are always valid.
				if ( !isValid )
				{
					// Base validation failed. Without a data filter that converts display text to
					// editor values, any non-null EditorValue counts as valid. A null value keeps
					// the base result.
					if ( null == this.DataFilter || this.dfCache.CanHandle[(int)ConversionDirection.DisplayToEditor] != DefaultableBoolean.True )
					{
						//	If our editValue isn't null, we're valid - else we're invalid
						if ( null != this.EditorValue )
							return true;
					}
				}

				return isValid;
			}
		}

		#endregion IsValid

		#region CurrentEditText

		/// <summary>
		/// Returns the current text being edited.
		/// </summary>
		/// <exception cref="System.InvalidOperationException"> This exception is thrown when the editor is not in edit mode.</exception>
		public override string CurrentEditText
		{
			get
			{
				if ( !this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString( "LE_InvalidOperationException_138" ) );

				return this.TextBox.Text;
			}
		}

		#endregion CurrentEditText

        #region SupportsDropDown

		/// <summary>
		/// Gets a value indicating whether the Editor supports Drop Down support.
		/// </summary>
		/// <remarks>
		/// <para class="body">The SupportsDropDown property is a read-only Boolean property which indicates 
		/// whether or not the Editor supports Drop Down support.</para>
		/// </remarks>
		public override bool SupportsDropDown
		{
			get
			{
				return true;
			}
		}

		#endregion SupportsDropDown

		#region SupportsSelectableText

		/// <summary>
		/// Gets a value indicating whether the Editor supports text selection.
		/// </summary>
		/// <remarks>
		/// <para class="body">The SupportsSelectableText property is a read-only Boolean property which indicates 
		/// whether or not the Editor supports text selection.</para>
		/// </remarks>
		public override bool SupportsSelectableText
		{ 
			get
			{
				return true;
			}
		}

		#endregion SupportsSelectableText

		#region ShouldSelectAllTextOnFocus

        /// <summary>
        /// Gets a value indicating whether the Editor should Select all text when it gains focus.
        /// </summary>
		protected internal override bool ShouldSelectAllTextOnFocus
        {
			get
			{
				return false;
			}
		}

		#endregion ShouldSelectAllTextOnFocus

        #region SupportsAutoSizeEdit

		/// <summary>
		/// Indicates whether the embeddable element is capable of automatically resizing itself within the bounds
		/// of the embeddable element it's embedded into. For instance, when an editor is embedded in a data card
		/// field in a large card view and the value of the card field is set to show multiple lines, the embeddable element
		/// can automatically resize itself from the default to the max. allowable size, which in this case is the size
		/// of the card. This is used by the AutoSizeEdit property of the embeddable elements to determine if the
		/// element instance supports auto size edit.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get
			{
				return false;
			}
		}
		#endregion SupportsAutoSizeEdit

		#region IEmbeddableTextBoxListener

		#region Implementation

		void IEmbeddableTextBoxListener.OnTextChanged( )
		{
			EmbeddableUIElementBase elem = this.ElementBeingEdited;
			bool isValid;
            // When the filtered conversion fails, the raw text becomes the editor value, so the
            // value always follows what was typed.
            object val = this.GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor, out isValid, elem.Owner, elem.OwnerContext);
            if (!isValid)
                val = this.TextBox.Text;

            this.EditorValue = val;

            this.RaiseValueChangedEvent();
		}

		void IEmbeddableTextBoxListener.OnLeave( )
		{
			// Leaving the text box closes an open drop-down so it does not stay open after focus
			// moves.
			if ( this.IsDroppedDown )
				this.CloseUp( );
		}

		void IEmbeddableTextBoxListener.OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			this.OnEmbeddableTextBoxListenerKeyDown( e );
		}

		void IEmbeddableTextBoxListener.OnKeyUp( System.Windows.Forms.KeyEventArgs e )
		{
		}

		void IEmbeddableTextBoxListener.OnMouseWheel( System.Windows.Forms.MouseEventArgs e )
		{
		}

		#endregion Implementation

		#endregion IEmbeddableTextBoxListener

        #region OnOwnerKeyDown

		/// <summary>
        /// This method will be called when the container control receives KeyDown event and the element
		/// is the currently active element. Note that container control must forward
		/// the keyboard WndProc events that it receives to embeddable elements so the elements can respond
		/// to keyboard events. Note that if the container control doesn't forward keyboard events
		/// then even if the element is able to receive focus it can't respond to keyboard events.
		/// </summary>
		/// <param name="e">Prarmeters relating to the event.</param>
		protected override void OnOwnerKeyDown( KeyEventArgs e )
		{
			// Key and focus forwarding is ignored unless the editor is in edit mode.
			if ( !this.IsInEditMode )
				return;

			IEmbeddableTextBoxListener listener = this;
			listener.OnKeyDown( e );
		}

		#endregion OnOwnerKeyDown

		#region OnOwnerKeyUp

		/// <summary>
        /// This method will be called when the container control receives KeyUp event and the element
		/// is the currently active element. Note that container control must forward
		/// the keyboard WndProc events that it receives to embeddable elements so the elements can respond
		/// to keyboard events. Note that if the container control doesn't forward keyboard events
		/// then even if the element is able to receive focus it can't respond to keyboard events.
		/// </summary>
		/// <param name="e">Prarmeters relating to the event.</param>
		protected override void OnOwnerKeyUp( KeyEventArgs e )
		{
			if ( !this.IsInEditMode )
				return;

			// default implementation of OnKeyUp in Editor Base does nothing
		}

		#endregion OnOwnerKeyUp

        #region EnterEditMode

		/// <summary>
		/// Overridden. Calls DirtyChildElements on the element being edited and then calls base class' method.
		/// </summary>
		protected override void OnAfterEnterEditMode(  )
		{
			// Dirty child elements. This will cause the correct element to be showing the image.
			//
			this.ElementBeingEdited.DirtyChildElements( true );

			base.OnAfterEnterEditMode(  );
		}

		#endregion EnterEditMode

        #region GetSize

		/// <summary>
		/// Returns the size of the embeddable element. If there was an exception because the editor doesn't understand
		/// the value of the owner then it will return the constant EmbeddableEditorBase.SizeUnknown/SizeUnknown.
		/// </summary>
		/// <param name="sizeInfo">Parameters that describe what size to obtain.</param>
		/// <returns>Size of the editor.</returns>
        protected override Size GetSize(
			ref EmbeddableEditorBase.EditorSizeInfo sizeInfo )
		{
			// Borders are left out of InternalGetSize and added once below, so they are not
			// counted twice.
			EmbeddableEditorOwnerBase owner		= sizeInfo.Owner;
			object ownerContext					= sizeInfo.OwnerContext;
			
			// Don't include the borders. We'll add them below, if needed.
			//
			Size size = this.InternalGetSize( sizeInfo.Owner, sizeInfo.OwnerContext, 
				sizeInfo.ValueOnly, sizeInfo.Full, false, sizeInfo.MaxTextWidth, false, false, sizeInfo.IsToolTip );

			// If the owner want's borders then add up the border widths in the size.
			//
			if ( sizeInfo.IncludeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			EmbeddableElementDisplayStyle displayStyle = sizeInfo.Owner.GetDisplayStyle( sizeInfo.OwnerContext );

			// When there are no borders, add extra pixels on all the sides based on the display style.
			//
			if ( !sizeInfo.IncludeBorders )
			{
				// Extra space is added only when borders are excluded. Office2000 adds 4 pixels,
				// the listed newer styles add 2, and any other style adds nothing.
				switch ( displayStyle )
				{
					case EmbeddableElementDisplayStyle.Office2000:
						size.Height += 4;
						size.Width += 4;
						break;
					case EmbeddableElementDisplayStyle.OfficeXP:
					case EmbeddableElementDisplayStyle.Office2003:
					case EmbeddableElementDisplayStyle.VisualStudio2005:
					case EmbeddableElementDisplayStyle.Office2007:
					case EmbeddableElementDisplayStyle.WindowsVista:
					case EmbeddableElementDisplayStyle.ScenicRibbon:
					case EmbeddableElementDisplayStyle.Office2010:
					case EmbeddableElementDisplayStyle.Office2013:
						size.Height += 2;
						size.Width += 2;
						break;
				}
			}

			// Use the default drop width when the full size is not requested.
			//
			if ( ! sizeInfo.Full )
				size.Width = sizeInfo.ValueOnly ? 100 : idealDropWidth;

			System.Drawing.Size padding = System.Drawing.Size.Empty;
			sizeInfo.Owner.GetPadding( sizeInfo.OwnerContext, out padding );
			// Add the padding on both sides.
			// 
			size.Width += padding.Width * 2;
			size.Height += padding.Height * 2;

			// Adjust the size to accomodate for the text box as well
			// since the edit text moves to the left to show the next edit key text.
			// 
			size.Width += 2;

			// Add the width of the dropdown button.
			// 
			if ( ! sizeInfo.ValueOnly )
			{
				// The button is as wide as a vertical scroll bar, or the touch element width when
				// touch metrics are on.
				if ( ! this.AreTouchMetricsEnabled( owner, ownerContext ) )
				{
					size.Width += ScaledSystemInformation.GetVerticalScrollBarWidth( owner.GetControl( ownerContext ) );
				}
				else
				{
					int width = size.Width;
					Size touchElementSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize( owner.GetControl( ownerContext ), Infragistics.Win.Touch.TouchElementSizes.Optimal );
					size.Width = width + touchElementSize.Width;
				}
			}

			return size;
		}

		#endregion GetSize

        #region GetEmbeddableElementType

		/// <summary>
		/// EmbeddableEditorBase instance returns a type of the embeddable element that it uses
		/// to draw itself and to display in other situations. Whenever you need to call GetEmbeddableElement,
		/// call this method to get this type and then instantiate that class and then
		/// call GetEmbeddableElement passing in your object that derives from that class.
		/// Note that this can return null if there is no embeddable element implementation
		/// for this editor. This is mainly used for editors like progress bar editors 
		/// which will not have any corresponding embeddable element implementation class.
		/// </summary>
		/// <returns>The type of the EmbeddableUIElementBase derived class instance that the GetEmbeddableElement
		/// method returns when called.</returns>
		public override Type GetEmbeddableElementType( )
		{
			return typeof( EditorWithTextAndDropDownUIElementBase );
		}

		#endregion GetEmbeddableElementType

		#region EditorWithTextUIElement

		/// <summary>
		/// Element showing the editor itself. When the editor is in edit mode, this element would be
		/// the text box.
		/// </summary>
		protected internal override EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
                // May be null if the element has no EditorWithTextUIElement descendant.
                EditorWithTextUIElement editorWithTextUIElement = this.ElementBeingEdited.GetDescendant( typeof( EditorWithTextUIElement ) ) as EditorWithTextUIElement;
                
                return editorWithTextUIElement;
			}
		}

		#endregion EditorWithTextUIElement

        #region GetEmbeddableElement

		/// <summary>
        /// Returns an embeddable element for this editor, reusing the previous element when possible.
		/// </summary>
		/// <param name="parentElement">The element that will serve as the parent of the element that is returned.</param>
		/// <param name="owner">The owner of the embeddable element</param>
		/// <param name="ownerContext">Context through which owner communicates the information</param>
		/// <param name="includeEditElements">True if the widget has a stateful look.</param>
		/// <param name="reserveSpaceForEditElements">True if the element needs to reserve the space needed for spin buttons.</param>
		/// <param name="drawOuterBorders">True if the embeddable element should draw borders or not.</param>
		/// <param name="isToolTip">Element being drawn as a tooltip?</param>
		/// <param name="previousElement">The element previously passed in and returned from the method.</param>
		/// <returns>EmbeddableUIElementBase instance that represents the corresponding visual element for this editor.</returns>
		/// <remarks>
		/// <para class="body">This method allows you to reuse the previous different instance of the embeddable element instead
		/// of creating a new instance. If you pass in previousElement as a non-null object
		/// then the method will check if the object that was passed in can be reused (typically this means any element
		/// previously created by this editor whether it's been initialized or not). If it can be reused then it will
		/// use that. If it can't be reused then it will create a new instance. You must always used the element return
		/// by this method and not the element passed in as the previousElement because reference to the previousElement
		/// will be removed.</para>
		/// </remarks>
		public override EmbeddableUIElementBase GetEmbeddableElement(
			UIElement parentElement,
			EmbeddableEditorOwnerBase owner, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements,
			bool drawOuterBorders, bool isToolTip, 
			EmbeddableUIElementBase previousElement )
		{
			UIElement parent = parentElement;

			// declare a variable for cleanup
			//
			EditorWithTextAndDropDownUIElementBase textAndDropDownElement = null;

			if ( null != previousElement )
			{
				// The editor could be NumericEditor, and the element to reuse could be a
				// TexAndDropDown element, in that case we can't reuse that element because
				// they are not related.
				// 
				if ( previousElement.GetType().IsSubclassOf( this.GetEmbeddableElementType() ) ||
					previousElement.GetType() == this.GetEmbeddableElementType() )
				{
					textAndDropDownElement = previousElement as EditorWithTextAndDropDownUIElementBase;
				}
			}

			// First check if we just need to return the previously returned element.
			//
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				// Initialize the new element before returning it.
				//
				previousElement.Initialize( owner, this, ownerContext,
					includeEditElements, reserveSpaceForEditElements, drawOuterBorders,
					isToolTip );
				return previousElement;
			}

			// Next see if we can reuse any of the previously returned element. If we can then recycle it.
			//
			if ( null != textAndDropDownElement && textAndDropDownElement.Parent == parent &&
				previousElement.GetType() == this.GetEmbeddableElementType() )
			{
				// Initialize the new element before returning it.
				//
				previousElement.Initialize( owner, this, ownerContext,
					includeEditElements, reserveSpaceForEditElements, drawOuterBorders,
					isToolTip );
				return previousElement;
			}

			return this.CreateEmbeddableUIElement( parentElement, owner, ownerContext,
				includeEditElements, reserveSpaceForEditElements, drawOuterBorders,
				isToolTip );
		}

		#endregion GetEmbeddableElement

        #region InitControlToDropValue

		/// <summary>
		/// Overridable method. Derived classes can override this to initialize the value of the control to drop
		/// before the control is dropped down.
		/// </summary>
		protected virtual void InitControlToDropValue( )
		{
		}

		#endregion InitControlToDropValue

        #region CloseUpEventHandler

		/// <summary>
		/// Cached so the same delegate instance is handed to the drop-down manager every time.
		/// </summary>
		private EventHandler CloseUpEventHandler
		{
			get
			{
				if ( this.closeUpEventHandler == null )
					this.closeUpEventHandler = new EventHandler( this.DropDown_CloseUp );

				return this.closeUpEventHandler;
			}
		}

		#endregion CloseUpEventHandler

        #region DropDown

		/// <summary>
		/// Drops down the control to drop below the element being edited.
		/// </summary>
		/// <returns>True if the control was dropped down, otherwise false.</returns>
		protected override bool DoDropDown()
		{
            // Disabled or read-only owners never drop down.
            if ( ! ( ElementBeingEdited.Owner.IsEnabled( ElementBeingEdited.OwnerContext ) && ! ElementBeingEdited.Owner.IsReadOnly( ElementBeingEdited.OwnerContext ) ) )
                return false;

			EditorWithTextBaseDropDownButtonUIElement 
				buttonElement = this.ElementBeingEdited.GetDescendant(
				typeof(EditorWithTextBaseDropDownButtonUIElement)) as EditorWithTextBaseDropDownButtonUIElement;
			
			if ( null != buttonElement )
			{
				// The button is shown pressed before the checks below. The edit-mode check puts it
				// back to hover if the drop-down is refused.
				buttonElement.Pushed = true;
				buttonElement.ButtonState = UIElementButtonState.MouseDownAndOver;
			}

            if (!this.IsInEditMode)
            {
                if (null != buttonElement)
                    buttonElement.ButtonState = UIElementButtonState.MouseOver;
                return false;
            }

            //	Suppress the owner's leave notification while the dropdown is shown,
            //	otherwise losing focus to the dropdown would exit edit mode.
			this.TextBox.DisableOwnerOnLeaveNotification = true;

			System.Drawing.Rectangle drawingRect		= ElementBeingEdited.DrawingRect;
			// Screen point at the bottom-right of the drawing rect, 2 pixels lower, for example
			// (300, 120) becomes (300, 122). The exclusion rect keeps the list from covering the
			// element.
			Point dropLocation							= ElementBeingEdited.Control.PointToScreen( new Point( drawingRect.Right, drawingRect.Bottom ) );

			// Increase the spacing between the drop down and the element it belongs to.
			dropLocation.Y += 2;

			Rectangle elemRectScreen                    = ElementBeingEdited.DrawingRectInsideBorders;
			Rectangle exclusionRect                     = ElementBeingEdited.Control.RectangleToScreen( elemRectScreen );

			// Subclasses load the dropped control's value before it is shown.
			this.InitControlToDropValue( );

			// Keep the RightToLeft setting of the control being dropped in sync with
			// the base control so the resizing handle shows up on the correct side.
			Control baseControl = ElementBeingEdited.Owner.GetControl(ElementBeingEdited.OwnerContext);
			// Copied each time, so a change to the host's RightToLeft shows up on the next
			// drop-down.
			this.ControlToDrop.RightToLeft = baseControl.RightToLeft;

			DropDownManager.DropDown( ElementBeingEdited.Control, this.ControlToDrop,
				this.TextBox, this.CloseUpEventHandler,
				exclusionRect,
				this.ControlToDrop.Size,
				dropLocation, true, true, true, false,
				DropDownPosition.BelowExclusionRect );

			// Select all the text in the text box after droping down.
			// 
			this.TextBox.SelectAll( );

			if ( null != buttonElement )
			{
				// Resets the button state, while Pushed stays true until DoCloseUp clears it.
				buttonElement.ButtonState = default( UIElementButtonState );
			}

			// dirty all the child elements since the button state may have changed
			//
			ElementBeingEdited.DirtyChildElements(true);

			return true;
		}
		#endregion DropDown

        #region CloseUp
		
		/// <summary>
		/// Utility method that performs the actions of the CloseUp method. Derived classes must implement
        /// this method if they support a dropdown control.
		/// </summary>
		protected override void DoCloseUp( )
		{
			// select tabs into the current control if the drop-down lost focus.
			//
			bool setFocus = true;
			// Focus goes back only when the editor's form is the active form. If the lookup
			// throws, setFocus stays true.
			try
			{
				Form activeForm				= Utilities.ActiveForm;
				Form editorForm             = UltraControlBase.GetParentForm(this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext));

				if ( null == editorForm || editorForm != activeForm )
					setFocus = false;
			}
			catch ( System.Exception )
			{
			}

            if (setFocus && this.SetFocusToEditControlOnCloseUp)
            {
                Form parentForm = UltraControlBase.GetParentForm(this.TextBox);
                if (null != parentForm && parentForm == Utilities.ActiveForm)
                    this.TextBox.SetFocusWithValidation();
            }

			// Focus is restored before the drop-down is removed, and the value is committed only
			// after it closes.
			DropDownManager.CloseDropDown( ElementBeingEdited.Control );

			// Assign the value of the dropdown control to the editor and
			// raise the value changed event.
			// 
			if ( this.ShouldCommitControlToDropValue )
			{
				// Subclasses decide through ShouldCommitControlToDropValue whether this close-up
				// commits. When it does not, the editor value is left alone.
				this.SetEditorValueInternal( ControlToDropValue );
				this.RaiseValueChangedEvent( );
			}

			this.TextBox.SelectAll( );

			// Turned back on only here, after the value is committed. DoDropDown turned it off so
			// focus moving into the list would not end editing.
			this.TextBox.DisableOwnerOnLeaveNotification = false;

			// ElementBeingEdited is null-checked here, but earlier lines in this method already
			// dereference it.
			if ( this.ElementBeingEdited != null )
			{
				EditorWithTextBaseDropDownButtonUIElement buttonElement

				= this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextBaseDropDownButtonUIElement)) as EditorWithTextBaseDropDownButtonUIElement;

				if (null != buttonElement)
				{
					buttonElement.Pushed = false;
					
					buttonElement.Invalidate();
				}
			}			
		}
		#endregion DoCloseUp

        #region OnBeforeDropDown

		/// <summary>
        /// Utility method to invoke OnBeforeValueDropDown.
		/// </summary>
		/// <param name="cancel">True if dropdown was cancelled by some event handler.</param>
		protected override void OnBeforeDropDown( ref bool cancel )
		{			
			base.OnBeforeDropDown( ref cancel );

			if ( cancel )
				return;
		}
		#endregion OnBeforeDropDown
				
        #region SetFocusToEditControlOnCloseUp

		/// <summary>
		/// Determines whether the editor should set the focus to edit control when drop down is closed up.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public	bool	SetFocusToEditControlOnCloseUp
		{
			get
			{
				return this.setFocusToEditControlOnCloseUp;
			}
			set
			{
				if ( this.setFocusToEditControlOnCloseUp != value )
				{
					this.setFocusToEditControlOnCloseUp = value;
				}
			}
		}

		#endregion SetFocusToEditControlOnCloseUp

		#region OnAfterDropDown

		/// <summary>
		/// Utility method to invoke the OnAfterValueDropDown.
		/// </summary>
		protected override void OnAfterDropDown( )
		{
			base.OnAfterDropDown( );
		}

		#endregion OnAfterDropDown

		#region OnAfterCloseUp

        /// <summary>
        /// Utility method to invoke the OnAfterValueCloseUp.
        /// </summary>
        protected override void OnAfterCloseUp() 
        { 
			base.OnAfterCloseUp(); 
			
			// If the editor still has the input focus after dropdown is closed, then
			// dirty the editor's element so that the buttons (spin buttons or dropdown buttons)
			// appear as pushed buttons.
			// 
			if ( null != this.ElementBeingEdited )
				this.ElementBeingEdited.DirtyChildElements( );
		}

		#endregion OnAfterCloseUp

		#region OnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// Can be overridden to receive the key down notifications of the underlying embeddable text box editor.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEmbeddableTextBoxListenerKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// Alt+Up or Alt+Down toggles the list. Other keys held with Alt fall through to the
			// dirty call only.
			if ( ( e.KeyData & Keys.Alt ) == Keys.Alt )
			{
				// Alt + up/down.
				//
				Keys keyCode = e.KeyData & Keys.KeyCode;
				if ( keyCode == Keys.Down
					|| keyCode == Keys.Up )
				{
					this.ToggleDropDownStateByKeyboard( );
					e.Handled = true;
				}
			}
			
				// We may get F4 and Escape instead of Alt+Down/Alt+Up
			else if (e.KeyData == Keys.F4 || (e.KeyData == Keys.Escape && this.IsDroppedDown))
			{
				this.ToggleDropDownStateByKeyboard( );
				e.Handled = true;
			}

			// dirty the element so that the buttons (spin buttons or dropdown buttons)
			// appear as pushed buttons.
			// 
			this.ElementBeingEdited.DirtyChildElements( true );
		}

		#endregion // OnEmbeddableTextBoxListenerKeyDown

		#region InitializeFrom

		/// <summary>
		/// Initializes this editor from the settings of the specified editor.
		/// </summary>
		/// <param name="source">The editor to copy the settings from.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EditorWithTextAndDropDownBase sourceEditor = source as EditorWithTextAndDropDownBase;
			if ( null == sourceEditor )
				return;

			// Only ButtonAlignment is copied here. The focus and button-inclusion flags are not.
			this.buttonAlignment = sourceEditor.buttonAlignment;
		}

		#endregion InitializeFrom

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessible object that represents this editor.
		/// </summary>
		/// <param name="parent">Parent accessibility object.</param>
		/// <param name="owner">Owner of the embeddable editor.</param>
		/// <param name="ownerContext">Owner context.</param>
		/// <returns>The accessible object for the editor.</returns>
		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithTextAndDropDownAccessibleObject( parent, this, owner, ownerContext ).AccessibleObject;
		}

		#endregion CreateAccessibilityInstance

		#endregion Base Class Overrides

		#region Methods

		#region Private Methods

		private void ToggleDropDownStateByKeyboard( )
		{
			if ( this.IsDroppedDown )
				this.CloseUp( );
			else
			{
				// Opens only while an element is being edited. Closing does not need one.
				if ( this.ElementBeingEdited != null )
					this.DropDown( );
			}
		}

		#region New DropDownManager

		private void DropDown_CloseUp( object sender, EventArgs e )
		{
			this.CloseUp( );
		}

		#endregion New DropDownManager

		#endregion Private Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region IncludeDropDownButton

		/// <summary>
		/// Fills only the requested properties that are not already set. requestedProps is passed
		/// by value, so the cleared bits are not seen by the caller.
		/// </summary>
		internal static void ResolveRemainingDefaults( ref AppearanceData appearance, AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{				
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{				
				appearance.BackColor2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{				
				appearance.BackColorDisabled = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled2 ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
			{				
				appearance.BackColorDisabled2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
			}
			
			//skip border3dsides

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appearance.ForeColorDisabled = SystemColors.InactiveCaptionText;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{				
				appearance.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{				
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && ! appearance.HasPropertyBeenSet(  AppearancePropFlags.TextVAlign ) )
			{				
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{				
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{				
				appearance.ImageVAlign = VAlign.Middle;
					requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}
        
		#region EditorWithTextAndDropDown
		/// <summary>
		///  Used to apply the appearance for an individual button 
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		internal static void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// Here the flags are passed by ref, so the caller sees which button defaults were
			// already applied and will not apply them again.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{				
				appData.BackColor = SystemColors.Control;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{				
				appData.ForeColor = SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{				
				appData.BackColorDisabled = SystemColors.Control;

				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 && ! appData.HasPropertyBeenSet(  AppearancePropFlags.ForeColorDisabled ) )
			{				
				appData.ForeColorDisabled = SystemColors.ControlDark;				

				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}			
		}
		#endregion // EditorWithTextAndDropdown

		/// <summary>
		/// Determines the alignment of the dropdown button in the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">You use the <b>ButtonAlignment</b> property to specify the alignment of the Button in the Editor.
		/// </para></remarks>
		public ButtonAlignment ButtonAlignment
		{
			get
			{
				return this.buttonAlignment;
			}
			set
			{
				// Button position changes the layout of the child elements, so they are dirtied
				// only when the value actually changes.
				if ( this.buttonAlignment != value )
				{
					this.buttonAlignment = value;

					//	Notify the embeddable element of the change as it has to 
					//	re-position all of it's right-aligned members
					EmbeddableUIElementBase element = this.ElementBeingEdited;					

					if ( element != null )
						element.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// Indicates whether the editor should include a button to drop down the list of choices.
		/// </summary>
		public bool IncludeDropDownButton
		{
			get
			{
				return this.includeDropDownButton;
			}
			set
			{
				// This only stores the flag. Nothing is dirtied or re-laid out on change.
				this.includeDropDownButton = value;
			}
		}

		#endregion IncludeDropDownButton

		#endregion Public Properties
		#endregion Properties

		#region Nested Classes

		/// <summary>
		/// <see cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject"/> implementation
		/// for <see cref="EditorWithTextAndDropDownBase"/>.
		/// </summary>
		protected class EditorWithTextAndDropDownAccessibleObject : EditorWithText.EditorWithTextAccessibleObject
		{
			private EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;

			/// <summary>
			/// <see cref="EditorWithTextAndDropDownAccessibleObject"/> constructor.
			/// </summary>
			/// <param name="parent">Parent accessibility object.</param>
			/// <param name="editor">Reference to the <see cref="EditorWithTextAndDropDownBase"/> object.</param>
			/// <param name="owner">Owner of the embeddable editor.</param>
			/// <param name="ownerContext">Owner context.</param>
			public EditorWithTextAndDropDownAccessibleObject( AccessibleObject parent, EditorWithTextAndDropDownBase editor, 
				EmbeddableEditorOwnerBase owner, object ownerContext ) : 
				base( parent, editor, owner, ownerContext )
			{
			}

			/// <doc-exclude/>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.ComboBox;
				}
			}

			/// <doc-exclude/>
			public override AccessibleObject GetChild( int index )
			{
				// The drop-down button is an extra child: index 0 when the button is on the left,
				// otherwise the index just past the base children. GetChildCount adds one to
				// match.
				bool buttonIsLeft = ((EditorWithTextAndDropDownBase)this.Editor).ButtonAlignment == ButtonAlignment.Left;
				
				if ( buttonIsLeft &&
					index == 0 )
					return this.DropDownButton;

				if ( buttonIsLeft )
					index--;
									
				int count = base.GetChildCount();

				if ( !buttonIsLeft && index == count )
					return this.DropDownButton;

				return base.GetChild( index );
			}

			/// <doc-exclude/>
			public override int GetChildCount()
			{
				return base.GetChildCount() + 1;
			}

			/// <doc-exclude/>
			protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
			{
				// The button accessible object maps to the drop-down button element of the current
				// UI element, or null when there is none.
				if (null != this.dropdownButton && this.dropdownButton == child)
				{
					UIElement container = this.UIElement;
					if (null != container)
						return container.GetDescendant( typeof( EditorWithTextBaseDropDownButtonUIElement ) );
					return null;
				}

				return base.GetChildUIElement( child );
			}

			/// <doc-exclude/>
			private AccessibleObject DropDownButton
			{
				get
				{
					if (null == this.dropdownButton)
						this.dropdownButton = new EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject( this );
					return this.dropdownButton.AccessibleObject;
				}
			}
		}
		#endregion

		#region NAS 5.2 Filter Row / NAS 6.1 Multi-Line TextBoxes

		/// <summary>
		/// Returns a flag indicating whether the specified destination value (represented by destinationVal)
		/// is valid based on the specified direction, ownerContext and owner. This method is called before
		/// calling ConvertTextToDestValue for any necessary processing.
		/// </summary>
		/// <param name="direction">Direction of conversion. Can be ConversionDirection.EditorToOwner or ConversionDirection.OwnerToEditor.</param>
		/// <param name="destinationVal">The owner value to convert into editor value.</param>
		/// <param name="owner">Owner of the embeddable editor.</param>
		/// <param name="ownerContext">Owner context.</param>
		/// <param name="message">If validation fails then the message gets returned in this parameter.</param>
		/// <returns>Returns a flag indicating whether the specified value is valid or not.</returns>
		protected override bool IsDestinationValueValid( ConversionDirection direction, object destinationVal, 
			EmbeddableEditorOwnerBase owner, object ownerContext, out string message )
		{
			message = string.Empty;
			
			if ( direction == ConversionDirection.EditorToOwner )
			{
				// A null editor value going to the owner is valid only if the owner accepts nulls.
				// Any non-null value passes without further checks.
				if ( destinationVal == null )
				{
					EmbeddableUIElementBase element = this.ElementBeingEdited;

					return element.Owner.IsNullable(element.OwnerContext);
				}

				return true;
			}

			return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );
		}

		#endregion // NAS 5.2 Filter Row / NAS 6.1 Multi-Line TextBoxes
    }
}
