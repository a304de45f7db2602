using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{

    /// <summary>
    /// UIElement for the <see cref="UltraComboEditor"/> control.
    /// </summary>
    /// <remarks>
    /// <p class="body">This class represents the top-level visual element for the <see cref="UltraComboEditor"/> and is assigned to the <see cref="ControlUIElementBase.MainElement"/> property.</p>
    /// <p class="body">The UltraComboEditorUIElement is only used when the editor is not used as an Embeddable Editor.</p>
    /// </remarks>
    public class UltraComboEditorUIElement : ControlUIElementBase				
	{

		#region Private variables
        /// <summary>
        /// Tracked here so ShouldDisplayDropdown and IsMouseOverElement can answer when no
        /// embeddable element is present.
        /// </summary>
        private bool   mouseOver = false;
		#endregion

		#region Constructor, Destructor and Finalizers
		/// <summary>
		/// Constructor.
		/// <param name="ultraComboEditor">The control to which this element belongs</param>
		/// </summary>
		public UltraComboEditorUIElement( UltraComboEditor ultraComboEditor ) : base ( ultraComboEditor, ultraComboEditor )
		{
		}

		#endregion

		#region Position Child Elements
		/// <summary>Method for positioning child elements</summary>
		protected override void PositionChildElements()
		{
			UltraComboEditor combo = this.Control as UltraComboEditor;

			// The old children are kept so an existing editor element can be extracted and reused
			// instead of rebuilt on every layout.
			UIElementsCollection oldElements = this.childElementsCollection;
			
			if ( this.childElementsCollection != null )
				this.childElementsCollection = null;

			// The leftover editor element is passed in and the editor determines
			// if it can be reused.
			EditorWithComboUIElement leftover = (EditorWithComboUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithComboUIElement), true);

			EditorWithComboUIElement element = combo.EditorWithCombo.GetEmbeddableElement(this, combo.Owner, combo, true, false, true, leftover) as EditorWithComboUIElement;
			// The editor element fills the area inside this element's borders.
			element.Rect = this.RectInsideBorders;
			this.ChildElements.Add( element );

			// make sure the control listens for events from the element; only a newly created
			// element still needs the hooks, hooking a reused one again would attach them twice.
			if (element != leftover)
			   combo.HookIntoEditorMouseEvents(element);

		}

		#endregion

		#region InitAppearance
		/// <summary>
		/// The control's appearance is resolved first so it takes precedence over whatever the base
		/// fills in for the remaining properties.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            UltraComboEditor combo = (UltraComboEditor)this.Control;

			combo.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion InitAppearance

		#region OnPreMouseDown

		/// <summary>
		/// Called when the left mouse button is pressed within the bounds of this element to process the mouse down pre-selection.
		/// </summary>
		/// <param name="msgInfo">Information about the message.</param>
		/// <returns>True if a standard selection operation should be performed after this call.</returns>		
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UltraComboEditor comboEditor = (UltraComboEditor)this.Control;

			// When the control sets BypassMouseHandling, this element does no mouse processing and
			// returns true so the standard selection still runs.
			if (comboEditor != null && comboEditor.BypassMouseHandling)
				return true;

			return base.OnPreMouseDown(ref msgInfo);
		}

		#endregion //OnPreMouseDown
		#region OnMouseUp()

		/// <summary>
		/// Called when the left mouse button has been released within the bounds of the element.
		/// </summary>
		/// <param name="e">Event args describing the mouse details.</param>
        internal override protected bool OnMouseUp(MouseEventArgs e)
		{
			UltraComboEditor comboEditor = (UltraComboEditor)this.Control;

			// Same bypass as the mouse-down path, so both halves of a click are skipped together.
			if (comboEditor != null && comboEditor.BypassMouseHandling)
				return true;

			return base.OnMouseUp(e);
		}

		#endregion //OnMouseUp()
		#region OnMouseEnter
        /// <summary>
        /// Called when the mouse has entered the bounds of the element.
        /// </summary>
        internal override protected void OnMouseEnter()
        {
			// Set before dirtying so the rebuilt children see the mouse as over the element.
			this.mouseOver = true;

            UltraComboEditor combo = this.Control as UltraComboEditor;
            // With OnMouseEnter button display, the drop-down button appears only while hovered,
            // so layout must be rebuilt on entry.
            if (combo.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter)
                this.DirtyChildElements( true );

			base.OnMouseEnter();
		}
        #endregion
        #region OnMouseLeave
        /// <summary>
        /// Called when the mouse has moved outside the item's bounds.
        /// </summary>
        internal override protected void OnMouseLeave()
        {
            this.mouseOver = false;

            UltraComboEditor combo = this.Control as UltraComboEditor;
            // Leaving also rebuilds for AlwaysInEditMode, because the hot-tracked look of the
            // editor must drop when the mouse goes.
            if (combo.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter || combo.AlwaysInEditMode )
                this.DirtyChildElements( true );

            base.OnMouseLeave();
		}
        #endregion

        #region BorderSides
        /// <summary>Property: Border sides for the ui element.</summary>
		public override Border3DSide BorderSides
        {
			get
            {
                return Border3DSide.All;
			}
    
        }
        #endregion

        #region ShouldDisplayDropdown
        /// <summary>
        /// Used to determine whether to display the dropdown
        /// </summary>
        internal bool ShouldDisplayDropdown
        {
            get
            {
                UltraComboEditor combo = this.Control as UltraComboEditor;

                // At design time the button shows for every style except Never, so it can be seen
                // while laying out the form.
                if ( combo.IsDesignMode && combo.DropDownButtonDisplayStyle != ButtonDisplayStyle.Never )
                    return true;

                if (combo.DropDownButtonDisplayStyle == ButtonDisplayStyle.Always)
                    return true;

                if (combo.DropDownButtonDisplayStyle == ButtonDisplayStyle.Never)
                    return false;

                if (combo.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter)
                {
                    // Check if there is an embeddable element
                    EditorWithComboUIElement edEl = this.GetDescendant(typeof(EditorWithComboUIElement)) as EditorWithComboUIElement;
                    
                    if ( edEl != null )
                    {
                        // Without the mouse over it, the button stays visible only while the
                        // editor is in edit mode or, with no editor element, while the control
                        // holds focus.
                        if (this.mouseOver == false)
                            return edEl.Editor.IsInEditMode;
                        else
                            return true;
                    }

                    if (this.mouseOver == false)
                        return this.Control.ContainsFocus;
                    else
                        return true;
                }

                // Any other display style shows the button.
                return true;
            }
        }
        #endregion

		// This is overridden so the specialized UI role gets initialized as the default role for
		// this UIElement.
		//
		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The specialized main role is used only when the component role is a
				// WinEditorsControlRole; otherwise the base role applies.
				WinEditorsControlRole componentRole = this.GetComponentRole() as WinEditorsControlRole;

				if ( null != componentRole )
					return StyleUtils.GetRole( this.GetComponentRole(), StyleUtils.GetMainRole(componentRole.ComponentType) );

				return base.UIRole;
			}
		}

		#endregion // UIRole

        #region IsMouseOverElement

        internal bool IsMouseOverElement
        {
            get
            {
                // Hot-tracking of the hosted element takes precedence over this element's own
                // mouse flag.
                EmbeddableUIElementBase element = this.EmbeddableElement;

                if (element != null)
                    return element.IsHotTracking;

                return this.mouseOver;
            }
        }

        internal EmbeddableUIElementBase EmbeddableElement
        {
            get
            {
                return this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
            }
        }

        #endregion IsMouseOverElement

		#region DrawBackColor

		// Editors don't draw the border and background portions of the UIElements.
		// That will be done by the UI Role.
		//
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Don't call the base. We don't want to draw the image background or border
		}

		#endregion DrawBackColor

        #region RightToLeft

        /// <summary>
		/// Gets the RightToLeft of the underlying hosted element.
        /// </summary>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                // The hosted control's setting is reported so that child layout follows the
                // control's right-to-left mode.
                return this.Control.RightToLeft;
            }
		}

		#endregion // RightToLeft
	}
}
