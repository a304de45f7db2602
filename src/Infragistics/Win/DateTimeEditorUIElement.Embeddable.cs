#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

#endregion // Using Directives

namespace Infragistics.Win
{
	#region DateTimeEditorUIElement

	/// <summary>
	/// Represents the element used in cell and row objects that are set to use the DateTimeEditor.
	/// </summary>
	/// <seealso cref="Infragistics.Win.DateTimeEditor"/> 
	/// <seealso cref="EditorWithMaskEmbeddableUIElement"/>
	/// <seealso cref="EditorWithMaskUIElement"/>
	public class DateTimeEditorUIElement : EmbeddableUIElementBase, ISupportsActiveBorders
    {
        #region Constants

        // <summary>
        // Specifies the amount of padding added between the default image and the drop down button.
        // </summary>
        internal const int interElementPadding = 1;

		#endregion // Constants

		#region Private Vars

        /// <summary>
        /// Tracked here because OnMouseEnter/OnMouseLeave fire before layout;
        /// ShouldDisplayDropDownButton and ShouldDisplaySpinButtons read it to decide OnMouseEnter
        /// buttons.
        /// </summary>
        private bool mouseOver;
        private EmbeddableMouseDownEventHandler editorWithMaskMouseDownHandler;
        /// <summary>
        /// Guards OnBeforeDraw so that drawing during layout does not dirty the child elements
        /// again and re-enter PositionChildElements.
        /// </summary>
        private bool inPositionChildElements;
		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Creates a new object of type DateTimeEditorUIElement
		/// </summary>
		/// <param name="parentElement">The parent element that the drawn element will
		/// be a child of.</param>
		/// <param name="owner">The owner of the context</param>
		/// <param name="editor">The editor used to drawn the element.</param>
		/// <param name="ownerContext">The context of the element.</param>
		/// <param name="includeEditElements">Normally this can be left as false 
		/// unless this element is being used to display drop down elements.</param>
		/// <param name="reserveSpaceForEditElements">When creating an colum auto
		/// sizing element, this flag can be passed in to have the element
		/// reserve space for the drop down button. Normally, this will
		/// always be false.</param>
		/// <param name="drawOuterBorders">When true the caller wants this editor
		/// to draw the borders that normally are drawn by the cell.</param>
		/// <param name="isToolTip">Indicates the element is to be used for
		/// a tooltip.</param>
		public DateTimeEditorUIElement(
			UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			EmbeddableEditorBase editor,
			object		ownerContext,
			bool		includeEditElements,
			bool		reserveSpaceForEditElements,
			bool		drawOuterBorders,
			bool		isToolTip) :
			base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		#endregion // Constructor

		#region InitAppearance

		/// <summary>
		/// Calls the ResolveAppearance method of the Editor.
		/// </summary>
		/// <param name="appearance">An AppearanceData instance that properties will be merged into based on what is requsted in the requestedPropFlags parameter.</param>
		/// <param name="requestedPropFlags">A AppearancePropFlags that specifies what properties are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Tooltip appearance is merged first, so it wins over the error, null-text and owner
			// appearances merged after it.
			if (this.IsToolTip)
				EmbeddableEditorBase.ApplyToolTipAppearance(ref appearance, ref requestedPropFlags, this);

			ValidatorManager.MergeErrorAppearance(this, ref appearance, ref requestedPropFlags);

			// Null-text appearance applies only outside edit mode, and only when the owner
			// supplies a non-empty null text and the value is null or DBNull.
			if (!this.IsInEditMode)
			{
				string format = string.Empty;
				if (this.Owner.GetNullText(this.OwnerContext, out format))
				{
					if (format != null && format.Length > 0)
					{
						object val = this.Owner.GetValue(this.OwnerContext);

                        if ( val == null || val == DBNull.Value )
                        {
							this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.NullText, this.IsHotTracking);
						}
					}
				}
			}

			// The general owner appearance is resolved after the null-text area, so properties
			// already set for null text are kept.
			this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedPropFlags, this.IsHotTracking);

			EmbeddableEditorBase.MergeDisplayStyleAppearance(this.DisplayStyle, ref appearance, ref requestedPropFlags, this);

			EmbeddableEditorBase.MergeThemedEditAreaAppearance( this, ref appearance, ref requestedPropFlags );
		}

		#endregion // InitAppearance

		#region PositionChildElements

        // <summary>
        // Positions the child drop down button.
        // </summary>
		protected override void PositionChildElements()
		{
			// Cleared in the finally block, so an exception during layout cannot leave
			// OnBeforeDraw permanently skipping DirtyChildElements.
			this.inPositionChildElements = true;

			try
			{
				// Since we are reusing child elements, we need to save a
				// reference to the existing child elements before invalidating the collection
				UIElementsCollection oldElements = this.childElementsCollection;
				
				// Cast without a null check; this method assumes the editor is a DateTimeEditor,
				// unlike ShouldDisplayDropDownButton which tolerates null.
				DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

				// Before we get the style, we need to make sure EmbeddableUIElementBase.IsInEditMode is
				// initialized because in the case of a ValueList-less DateTimeColumn, the element won't
				// know that it is in edit mode unless its IsInEditMode property has been accessed.
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// The old collection was captured above, so existing children can be pulled out
				// and reused instead of rebuilt on every layout.
				if (null != this.childElementsCollection)
					this.childElementsCollection = null;

				// Must run before the mask element is created or re-initialized, so that element
				// picks up the current spin button style.
				dateTimeEditor.UpdateEditorWithMaskSpinButtonDisplayStyle( this );

				// see if we have a text element that can be reused...
                EditorWithMaskEmbeddableUIElement editWithMaskElement = (EditorWithMaskEmbeddableUIElement)
                    EmbeddableUIElementBase.ExtractExistingElement( oldElements, typeof( EditorWithMaskEmbeddableUIElement ), true );

				if (editWithMaskElement == null)
				{
					editWithMaskElement = new EditorWithMaskEmbeddableUIElement(
						this,
						this.Owner,
						this.Editor,
						this.OwnerContext,
						this.IncludeEditElements,
						this.ReserveSpaceForEditElements,
						this.DrawOuterBorders,
						this.IsToolTip);
				}
				else
				{
					// Unhook first so re-initializing a reused element never leaves two handlers
					// attached and enters edit mode twice per click.
					editWithMaskElement.MouseDown -= this.editorWithMaskMouseDownHandler;
					editWithMaskElement.Initialize(
						this.Owner,
						this.Editor,
						this.OwnerContext,
						this.IncludeEditElements,
						this.ReserveSpaceForEditElements,
						this.DrawOuterBorders,
						this.IsToolTip);

					this.editorWithMaskMouseDownHandler = new EmbeddableMouseDownEventHandler(this.OnEditorWithMaskMouseDown);
					editWithMaskElement.MouseDown += this.editorWithMaskMouseDownHandler;
				}

				int borderOffset = Infragistics.Win.UltraWinEditors.Utilities.GetBorderOffset(displayStyle);

                int dropDownButtonWidth = 0;

				Rectangle rcBorders = this.Rect;
				Rectangle clientRect = this.ClientRect;

				// The button is created only when edit elements are included, but its width may
				// still be reserved below through ReserveSpaceForEditElements.
				if (this.IncludeEditElements && this.ShouldDisplayDropDownButton)
				{
					// Check to see if there is an element to reuse
                    DateTimeEditorDropDownButtonUIElement button = (DateTimeEditorDropDownButtonUIElement)
                        EmbeddableUIElementBase.ExtractExistingElement( oldElements, typeof( DateTimeEditorDropDownButtonUIElement ), true );

					if (button == null)
						button = new DateTimeEditorDropDownButtonUIElement(this);

                    dropDownButtonWidth = button.ButtonWidth;

                    // The edit area of the cell has already been set aside, so we don't want to take the border offset off the element rect.
                    if ( displayStyle == EmbeddableElementDisplayStyle.Standard )
                    {
                        int dropDownStart = clientRect.Right - dropDownButtonWidth;

                        if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
                        {
                            dropDownStart = clientRect.Left;
                        }

                        button.Rect = new Rectangle( dropDownStart, clientRect.Top, dropDownButtonWidth, clientRect.Height );
                    }
                    else
                    {
                        // Example: Rect right 100, button width 17, borderOffset 1 gives a
                        // right-aligned button starting at x 82.
                        int dropDownStart = rcBorders.Right - dropDownButtonWidth - borderOffset;

                        if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
                        {
                            dropDownStart = rcBorders.Left + borderOffset;
                        }

                        button.Rect = new Rectangle( dropDownStart, rcBorders.Top + borderOffset, dropDownButtonWidth, rcBorders.Height - ( borderOffset * 2 ) );
                    }

					this.ChildElements.Add(button);
				}
				else if (this.ReserveSpaceForEditElements && ButtonDisplayStyle.Never != dateTimeEditor.DropDownButtonDisplayStyle)
				{
					dropDownButtonWidth = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth(displayStyle, this);
				}

                // When only ReserveSpaceForEditElements is set, dropDownButtonWidth is the measured
                // width of a button that is not shown, or 0 when the button is never shown.

                // Both branches leave the width at 0, so the text area never makes room for spin
                // buttons.
                int spinButtonWidth = 0;
                if ( this.IsToolTip || ( this.ShouldDisplaySpinButtons && dateTimeEditor.SpinButtonAlignment == ButtonAlignment.Left ) )
                    spinButtonWidth = 0;

                // This overwrites the offset from GetBorderOffset, which was used only to place
                // the drop-down button; the text area uses these fixed insets.
                switch ( displayStyle )
                {
                    case EmbeddableElementDisplayStyle.Standard:
                        borderOffset = 2;
                        break;
                    case EmbeddableElementDisplayStyle.Office2000:
                    case EmbeddableElementDisplayStyle.OfficeXP:
                    case EmbeddableElementDisplayStyle.Office2003:
                    case EmbeddableElementDisplayStyle.Office2007:
                    case EmbeddableElementDisplayStyle.WindowsVista:
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                    case EmbeddableElementDisplayStyle.Office2010:
                    case EmbeddableElementDisplayStyle.Office2013:
                        borderOffset = 1;
                        break;
                    default:
                        borderOffset = 0;
                        break;
                }

				if (this.IsToolTip)
					borderOffset = 0;

                // With the button on the left, the text starts after it; with it on the right, the
                // width shrinks instead. Example: Standard, client width 80, button 17, offset 2
                // gives a text width of 61.
                int startOffset = clientRect.Left + spinButtonWidth;
                if ( displayStyle == EmbeddableElementDisplayStyle.Standard )
                {
                    if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
                    {
                        startOffset += dropDownButtonWidth;
                    }

                    editWithMaskElement.Rect = new Rectangle( startOffset, clientRect.Top,
                        clientRect.Width - ( dropDownButtonWidth + spinButtonWidth ) - borderOffset, clientRect.Height );
                }
                else
                {
                    if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
                    {
                        startOffset += dropDownButtonWidth;
                    }

                    // Unlike the Standard branch, startOffset comes from clientRect.Left while the
                    // top and height come from rcBorders.
                    editWithMaskElement.Rect = new Rectangle( startOffset, rcBorders.Top + borderOffset, rcBorders.Width - dropDownButtonWidth - ( borderOffset * 2 ), rcBorders.Height - ( borderOffset * 2 ) );
                }

                this.ChildElements.Add(editWithMaskElement);
            }
            finally
            {
                this.inPositionChildElements = false;
            }
		}

        /// <summary>
        /// OnMouseEnter shows the button always in design mode or edit mode, otherwise only while
        /// the mouse is over the element.
        /// </summary>
        internal bool ShouldDisplayDropDownButton
        {
            get
            {
                // DateTimeEditor CAN be null if the editor is null, resulting
                // in an NRE in several places
                DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

                if ( null == dateTimeEditor )
                    return false;

                if ( ButtonDisplayStyle.Always == dateTimeEditor.DropDownButtonDisplayStyle )
                    return true;
                else if ( ButtonDisplayStyle.Never == dateTimeEditor.DropDownButtonDisplayStyle )
                    return false;
                else if ( ButtonDisplayStyle.OnMouseEnter == dateTimeEditor.DropDownButtonDisplayStyle )
                {
                    if ( this.Owner.DesignMode || dateTimeEditor.IsInEditMode )
                        return true;

                    return this.IsMouseOver;
                }

                return false;
            }
        }

        /// <summary>
        /// Same rules as ShouldDisplayDropDownButton, but read from the spin button display style.
        /// </summary>
        internal bool ShouldDisplaySpinButtons
        {
            get
            {
                DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

                if ( null == dateTimeEditor )
                    return false;

                if ( ButtonDisplayStyle.Always == dateTimeEditor.GetSpinButtonDisplayStyle() )
                    return true;
                else if ( ButtonDisplayStyle.Never == dateTimeEditor.GetSpinButtonDisplayStyle() )
                    return false;
                else if ( ButtonDisplayStyle.OnMouseEnter == dateTimeEditor.GetSpinButtonDisplayStyle() )
                {
                    if ( this.Owner.DesignMode || dateTimeEditor.IsInEditMode )
                        return true;

                    return this.IsMouseOver;
                }

                return false;
            }
        }

		#endregion // PositionChildElements

        #region OnBeforeDraw

        // <summary>
        // Notification that the element is about to be drawn.
        // </summary>
        protected override void OnBeforeDraw()
        {
			// Position child elements only if not inside the method.
            if ( !this.inPositionChildElements )
                this.DirtyChildElements( false );

            base.OnBeforeDraw();
        }

        #endregion // OnBeforeDraw

        #region OnEditorWithMaskMouseDown

        /// <summary>
        /// Attached only when an existing mask element is reused; a newly created one is not
        /// subscribed here.
        /// </summary>
        private void OnEditorWithMaskMouseDown(object sender, EmbeddableMouseDownEventArgs e)
        {
            if (e.MouseArgs.Button == MouseButtons.Left)
            {
                DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

                // Editor is cast without a null check; a non-DateTimeEditor editor throws here.
                if (!dateTimeEditor.IsInEditMode)
                    dateTimeEditor.EnterEditMode(this);
            }
        }

        #endregion //OnEditorWithMaskMouseDown

		#region ISupportsActiveBorders Members

		EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
		{
			get { return this.DisplayStyle; }
		}

		bool ISupportsActiveBorders.IsMouseOver
		{
			get { return this.IsMouseOver; }
		}

		Color ISupportsActiveBorders.BackColor
		{
			get { return this.GetBackColor(); }
		}

        void ISupportsActiveBorders.ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, UIRole role, RoleState roleState)
        {
            EmbeddableEditorOwnerBase owner  = this.Owner;
            object ownerContext = this.OwnerContext;

            // Get a reference to the ResolutionOrderInfo
            ResolutionOrderInfo resInfo = StyleUtilities.GetResolutionOrder(owner, ownerContext);

            StyleUtilities.ResolveAppearance(true, resInfo, role, ref appData, ref requestedProps, roleState);

            // Owner customization sits between the two style passes; the default button look is
            // used only if the owner customized nothing.
            bool customizedAppearance = owner.ResolveAppearance(ownerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking);

            // Call StyleUtilities method directly since we need to call ResolveObject after
            // the cell appearance check
            StyleUtilities.ResolveAppearance(false, resInfo, role, ref appData, ref requestedProps, roleState);

            if (!customizedAppearance)
                DateTimeEditor.ApplyDefaultButtonAppearance(ref appData, ref requestedProps);
        }

        #endregion // ISupportsActiveBorders Members

        #region Properties

        internal Infragistics.Win.EmbeddableElementDisplayStyle DisplayStyle
        {
            get { return this.Owner.GetDisplayStyle(this.OwnerContext); }
        }

        internal bool IsMouseOver
        {
            get { return this.mouseOver; }
        }

        /// <summary>
        /// Runs the full appearance resolution but asks only for the back color, so the other
        /// properties stay unresolved.
        /// </summary>
        internal Color GetBackColor()
        {			
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;
 
			this.InitAppearance(ref appData, ref requestedProps);
            return appData.BackColor;
        }

        internal Color GetForeColor()
        {			
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor;
 
			this.InitAppearance(ref appData, ref requestedProps);
			return appData.ForeColor;
        }

		/// <summary>
		/// Standard uses the themed inside-borders rect; the Office-like styles lose 1 pixel per
		/// side, Office2000 loses 2; any other style uses the full Rect.
		/// </summary>
		internal Rectangle ClientRect
		{
			get
			{
				switch ( this.DisplayStyle )
				{
					case EmbeddableElementDisplayStyle.Standard:
						return this.RectInsideBorders;

                    case EmbeddableElementDisplayStyle.OfficeXP:
                    case EmbeddableElementDisplayStyle.Office2003:
                    case EmbeddableElementDisplayStyle.VisualStudio2005:
                    case EmbeddableElementDisplayStyle.Office2007:
                    case EmbeddableElementDisplayStyle.WindowsVista:
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                    case EmbeddableElementDisplayStyle.Office2010:
                    case EmbeddableElementDisplayStyle.Office2013:
                        {
                            Rectangle r = this.Rect;
                            r.Inflate(-1, -1);
                            return r;
                        }

					case EmbeddableElementDisplayStyle.Office2000:
						{
							Rectangle r = this.Rect;
							r.Inflate( -2, -2 );
							return r;
						}
				}

				return this.Rect;
			}
		}

		#endregion // Properties 

		#region Overrides

			#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element's area.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;
			base.OnMouseEnter();

			// The spin and drop-down buttons depend on mouse-over, so layout is redone unless the
			// owner suppresses invalidation.
			if (this.Owner.SuppressEnterLeaveInvalidation(this.OwnerContext ) == false)
			{
				// Invalidate the child elements since the spin
				// buttons may need to be displayed differently
				// since they are control aware
				this.DirtyChildElements();
			}
		}

			#endregion // OnMouseEnter
				
			#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element's area
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
			base.OnMouseLeave();

			if (this.Owner.SuppressEnterLeaveInvalidation(this.OwnerContext ) == false)
			{
				// Invalidate the child elements since the spin
				// buttons may need to be displayed differently
				// since they are control aware
				this.DirtyChildElements();
			}
		}

			#endregion // OnMouseLeave

        #region BorderStyle

		/// <summary>
		/// Border style of the cell UI element. .NET <see cref="UIElement.BorderStyle"/> property is overriden to have it return border style as determined by combination of column/cell border styles.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle 
		{ 
			get 
			{ 
				return Infragistics.Win.EditorWithText.CalculateBorderStyle( this );
			}
			// The setter ignores the value; the border style is always calculated from the owner.
			set 
			{ 
			}
		}

        #endregion // BorderStyle

        #region OnMouseDown

        internal protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// if in design mode, then just call the 
			// base class and allow a mouse down that will setup the element for sizing
			if ( this.Owner != null && this.Owner.DesignMode )
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            bool continueOtherActions		= false;
            bool internalNotifyParentElement= false;

            // create an event arg and hookup to the MouseDownEvent
            EmbeddableMouseDownEventArgs eventArgs = 
                new EmbeddableMouseDownEventArgs( this, false, e, false, false );

            // Raise the MouseDownEvent's
            this.RaiseMouseDownEvent( eventArgs );

            // Check if we need to eat the message coming in
            //
            internalNotifyParentElement = eventArgs.NotifyParentElement;
            // The EatMessage value is used as the return value: when it is set, base handling is
            // skipped.
            continueOtherActions = eventArgs.EatMessage;

            if (e.Button == MouseButtons.Left)
            {
				DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

				// call EnterEditModeOnClick just like we do in the embeddableuielementbase
				if (!dateTimeEditor.IsInEditMode && this.Owner.EnterEditModeOnClick( this.OwnerContext ))
					dateTimeEditor.EnterEditMode(this);

                // Falls through to the base only when the message was not eaten and the event
                // asked to notify the parent.
                if (continueOtherActions || !internalNotifyParentElement)
                    return continueOtherActions;

                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion // OnMouseDown

			#region Added New Enabled Property Code

		/// <summary>
		/// This member overrides the base class's implementation.
		/// May be used in the context of an UltraGrid or an
		/// UltraDropDown.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}

			#endregion // Added New Enabled Property Code

        #region IsDataFullyVisible

        /// <summary>
        /// Returns whether the cell element is fully visible.
        /// </summary>
        public override bool IsDataFullyVisible
        {
            get
            {
                EditorWithMaskEmbeddableUIElement editWithText = this.GetDescendant( typeof(EditorWithMaskEmbeddableUIElement) ) 
                    as EditorWithMaskEmbeddableUIElement;

                if ( editWithText == null )
                    return false;

                return editWithText.IsDataFullyVisible;
            }
        }

        #endregion // IsDataFullyVisible

            #region DrawTheme

        /// <summary>
        /// Draws theme.
        /// </summary>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
            // Theme drawing is used only for themed Ultra controls in Standard style that draw
            // their own outer borders.
            UltraControlBase uc = this.Control as UltraControlBase;
            if ( null == uc || !uc.UseOsThemesResolved )
                return false;

            if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
                return false;

            if ( !this.DrawOuterBorders )
                return false;
            
            ThemedEdit.EditState themeState = ThemedEdit.EditState.Normal;
            if ( this.Owner.IsReadOnly( this.OwnerContext ) )
                themeState = ThemedEdit.EditState.ReadOnly;
            // Checked after read-only, so a disabled control shows as disabled even when it is
            // also read-only.
            if ( !this.Owner.IsEnabled( this.OwnerContext ) )
                themeState = ThemedEdit.EditState.Disabled;
            
            Rectangle rcEdit = this.Rect;

            return XPThemes.Edit.DrawEditArea( themeState, ref drawParams, rcEdit, drawParams.InvalidRect );
        }

        #endregion // DrawTheme

		#endregion // Overrides
	}
	#endregion // DateTimeEditorUIElement

	#region DateTimeEditorDropDownButtonUIElement

    /// <summary>
    /// Class DateTimeEditorDropDownButtonUIElement. Used to represent the drop down button embeddable element.
    /// </summary>
	public class DateTimeEditorDropDownButtonUIElement : EditorWithComboDropDownButtonUIElement
	{
        private EmbeddableUIElementBase editorElement;

        /// <summary>
		/// Determines whether the button is displayed at the left or right
		/// </summary>
        protected override bool AlignedLeft
        {
            get
            {
                if (this.editorElement != null)
                {
                    DateTimeEditor dateTimeEditor = this.editorElement.Editor as DateTimeEditor;

                    if (dateTimeEditor != null)
                        return dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left;
                }

                return base.AlignedLeft;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeEditorDropDownButtonUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The editor element that owns the button.</param>
        public DateTimeEditorDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
            this.editorElement = parentElement;
        }

        /// <summary>
        /// Overriden. Called when the mouse is depressed while over the element.
        /// </summary>
        /// <param name="e">The information about the mouse events that have ocurred</param>
        /// <param name="adjustableArea">True if the application is capable of resizing the element.</param>
        /// <param name="captureMouseForElement">When returning true from vthe method a reference the element that wants to 
        /// capture the mouse is returned in this parameter thereby directing the control to send all mouse events there.</param>
        /// <returns>Returns true if some action was taken as a result of calling this method.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
            // The mouse-down event is raised on the owning editor element, so its handlers also
            // see button clicks.
            bool success = false;

            // Use the RaiseMouseDownEvent method so any customizations
            // are respected and raised.
            //
            success = this.editorElement.RaiseMouseDownEvent(this, e, true);

            if (e.Button == MouseButtons.Left)
            {
                DateTimeEditor dateTimeEditor = this.editorElement.Editor as DateTimeEditor;

                if (!dateTimeEditor.IsInEditMode && this.editorElement.Owner.EnterEditModeOnClick(this.editorElement.OwnerContext))
				{
						dateTimeEditor.EnterEditMode(this.editorElement);

					// If the Editor cancels the EnterEdit Mode, return here
					// and don't proceed further
					//
					if ( !dateTimeEditor.IsInEditMode )
						return success;
				}

				if ( dateTimeEditor.IsInEditMode )
				{
					// If the owning control lost focus, leave and re-check edit mode before
					// opening the drop-down, so it is never shown for an unfocused control.
					if ( this.editorElement == dateTimeEditor.ElementBeingEdited )
					{
						Control control = this.editorElement.Owner.GetControl( this.editorElement.OwnerContext );

						if ( null != control && !control.ContainsFocus )
							dateTimeEditor.ExitEditMode( true, true );
					}

					// If the Editor cancels the Exit Edit mode, drop down
					//
					if ( dateTimeEditor.IsInEditMode )
						dateTimeEditor.DropDown();

					// Stop the propagation of the mouse event
					return success;
				}

				return success;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
	}

	#endregion // DateTimeEditorDropDownButtonUIElement
}
