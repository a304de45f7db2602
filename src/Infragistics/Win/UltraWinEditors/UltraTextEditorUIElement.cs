using System;

namespace Infragistics.Win.UltraWinEditors
{
    #region UltraTextEditorUIElement

    /// <summary>
    /// The UIElement class for <see cref="UltraTextEditor">UltraTextEditor</see> controls.
    /// </summary>
    /// <seealso cref="ControlUIElementBase"/>
    /// <seealso cref="UltraTextEditor"/>
    public class UltraTextEditorUIElement : ControlUIElementBase
    {
        private bool mouseOver;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraTextEditorUIElement"/> class.
        /// </summary>
        /// <param name="ultraTextEditor">The <see cref="UltraTextEditor"/></param>
        public UltraTextEditorUIElement(UltraTextEditor ultraTextEditor)
            : base(ultraTextEditor, ultraTextEditor)
        {
        }
        #endregion

        #region PositionChildElements
        /// <summary>
        /// Positions the child elements in the derived element implementation
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraTextEditor uie = this.Control as UltraTextEditor;
            // The old children are kept so the existing editor element can be pulled out and
            // reused instead of being created again.
            UIElementsCollection oldElements = this.childElementsCollection;
            if (this.childElementsCollection != null)
                this.childElementsCollection = null;

            // The last argument removes the found element from oldElements, so it cannot end up in
            // the new collection twice.
            EditorWithTextUIElement existingEditor = (EditorWithTextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithTextUIElement), true);
            EditorWithTextUIElement editorWithTextUIElement = uie.ControlEditor.GetEmbeddableElement(this, uie.Owner, uie, true, true, true, existingEditor) as EditorWithTextUIElement;
            editorWithTextUIElement.Rect = this.RectInsideBorders;
            this.ChildElements.Add(editorWithTextUIElement);

            // Mouse events are hooked only for a newly created element; hooking a reused element
            // again would add duplicate handlers.
            if (editorWithTextUIElement != existingEditor)
            {
                uie.HookIntoEditorMouseEvents(editorWithTextUIElement);
            }
        }
        #endregion //PositionChildElements

        #region InitAppearance
        /// <summary>
        /// Initializes the appearance object associated with the element depending on its current state
        /// </summary>
        /// <param name="appearance">AppearanceData object to initialize</param>
        /// <param name="requestedProps">Flags indicating which property values are being requested</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraTextEditor editor = (UltraTextEditor)this.Control;

            // The control resolves its own appearance, including its colour fallbacks, before the
            // base element fills whatever is still requested.
            editor.ResolveAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        /// <summary>
        /// Overridden. Invoked when a MouseDown message occurs on an element.
        /// </summary>
        /// <param name="msgInfo">Info packet relating to the mouse down message that occurred on the element. @See MouseMessageInfo</param>
        /// <returns>Returns true if the UI element has consumed the mouse down event and no further
        /// processing is required.</returns>
        protected override bool OnPreMouseDown(
            ref MouseMessageInfo msgInfo)
        {
            UltraTextEditor editor = (UltraTextEditor)this.Control;
            // While the control asks for mouse handling to be bypassed, the press is reported as
            // consumed so the base handling does not run.
            if (editor != null && editor.BypassMouseHandling)
                return true;

            return base.OnPreMouseDown(ref msgInfo);
        }

        #region OnMouseUp
        internal protected override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            UltraTextEditor editor = (UltraTextEditor)this.Control;
            if (editor != null && editor.BypassMouseHandling)
                return true;

            return base.OnMouseUp(e);
        }
        #endregion

        #region BorderSides
        /// <summary>
        /// Determines which sides borders will be drawn. Derived classes should override this method if they want the base class to determine the borders.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                return System.Windows.Forms.Border3DSide.All;
            }
        }
        #endregion // BorderSides

        #region MouseEnter

        internal protected override void OnMouseEnter()
        {
            this.mouseOver = true;

            UltraTextEditor editor = this.Control as UltraTextEditor;

            // With AlwaysInEditMode on, hot-tracking changes the look, so entering the element
            // forces its children to be rebuilt.
            if (editor.AlwaysInEditMode)
                this.DirtyChildElements();

            base.OnMouseEnter();
        }
        #endregion

        #region MouseLeave

        internal protected override void OnMouseLeave()
        {
            this.mouseOver = false;
            UltraTextEditor editor = this.Control as UltraTextEditor;

            if (editor.AlwaysInEditMode)
                this.DirtyChildElements();

            base.OnMouseLeave();
        }
        #endregion

        #region IsMouseOverElement

        internal bool IsMouseOverElement
        {
            get
            {
                // Hot tracking on the embeddable element is preferred when that element exists;
                // otherwise the local enter and leave flag is used.
                if (null != this.EmbeddableElement)
                    return this.EmbeddableElement.IsHotTracking;

                return mouseOver;
            }
        }
        #endregion IsMouseOverElement

        internal EmbeddableUIElementBase EmbeddableElement
        {
            get
            {
                return this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
            }
        }

        /// <summary>
        /// Gets the UI role of this instance
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                WinEditorsControlRole compRole = this.GetComponentRole() as WinEditorsControlRole;
                if (compRole != null)
                    return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.GetMainRole(compRole.ComponentType));

                return base.UIRole;
            }
        }

        #region DrawBackColor
        /// <summary>
        /// Draws the background area of the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams object containing the information needed to draw the background.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // NOTE: The editor element will draw the background.
            return;
        }
        #endregion // DrawBackColor

        #region RightToLeft
        /// <summary>
        /// Determines if the element will utilize right to left presentation.
        /// </summary>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                return this.Control.RightToLeft;
            }
        }
        #endregion // RightToLeft
    }

    #endregion // UltraTextEditorUIElement
} // end namespace Infragistics.Win.UltraWinEditors
