#region Using directives

using System;
using Infragistics.Win;
using System.Drawing;


using Infragistics.Shared;

using System.Windows.Forms;



using Infragistics.Win.UltraWinSpellChecker;

using System.Drawing.Drawing2D;


#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Supports bold, italics, underlining, bullets, sub, sub, font-size, font-name (family), hyperlinks, trimming, hotkeys, etc.
    /// </summary>
    public class FormattedTextUIElement : BlockUIElement
    {
        #region Private members

        private InternalFormattedLinkLabelOwner internalOwner;
        private FormattedTextUIStateInfo uiStateInfo;
        private ParsedFormattedTextValue formattedTextValue;
        private bool isDataFullyVisible = false;
        private bool processNextClick = false;
        private VAlign? defaultVerticalAlignment = null;
        private VerticalDistribution? verticalDistribution = null;
        private PositionElementsCache.TextSmoothingModeSetter textSmoothingModeSetter;

        #endregion // Private members

        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="parent">The parent object</param>
        public FormattedTextUIElement(UIElement parent)
            : base(parent)
        {
            // Starts with an empty node tree so the element always has a root to lay out, even
            // before any value is assigned.
            this.Initialize(new NodeRoot());
        }

        #endregion // Constructor

        #region Internal

        internal void InternalSetParent(UIElement parent) {

            // Set parent.
            this.parentElement = parent;
        }
        #endregion // Internal

        #region Protected
        internal override FormattedTextUIStateInfo UIStateInfo
        {
            get
            {
                if (this.uiStateInfo == null)
                {
                    this.uiStateInfo = new FormattedTextUIStateInfo(this);
                }
                return this.uiStateInfo;
            }
        }

        internal InternalFormattedLinkLabelOwner InternalOwner
        {
            get
            {
                if (this.internalOwner == null)
                {
                    this.internalOwner = new InternalFormattedLinkLabelOwner(this);
                }
                return this.internalOwner;
            }
        }

        internal IFormattedLinkLabelOwner LinkLabelOwner
        {
            get
            {
                // Inside an embeddable editor element, that editor's info is the owner.
                // Standalone, a lazily created internal owner is used instead.
                FormattedLinkEmbeddableUIElement embeddableElem = (FormattedLinkEmbeddableUIElement)this.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));
                if (embeddableElem != null) {
                    return embeddableElem.LinkEditorInfo;
                } else {
                    return this.InternalOwner;
                }
            }
        }



        internal UIElement GetElementFromPoint(Point mousePos, UIElementInputType inputType)
        {
            return this.ElementFromPoint(mousePos, inputType);
        }

		/// <summary>
		/// Helper functions that resizes UIRect and positions child elements to the rect specified.
		/// </summary>
		/// <param name="layoutRect">Rect to layout UIElement in.</param>
		/// <param name="setElemRectToIdealSize">Whether to respect specified layoutRect.</param>
		internal Size PositionElementsHelper(Rectangle layoutRect, bool setElemRectToIdealSize)
		{
            ParsedFormattedTextValue parsedValue = this.Value;

            Size desiredSize = Size.Empty;
			// Only the location is moved up front; the size is set after measuring, once the
			// desired size is known.
			if (setElemRectToIdealSize) {
				rectValue.Location = layoutRect.Location;
			}

			// Position elements and calc size.
            this.isDataFullyVisible = parsedValue == null ? true : parsedValue.RootNode.PositionElements(this.LinkLabelOwner, this, layoutRect, setElemRectToIdealSize, out desiredSize);

			// Resize rectValue to newly computed size.
			if (setElemRectToIdealSize) {
				// The rect grows to fit the content but never shrinks below the layout rect. For
				// example, layout 100x20 with desired 140x16 gives 140x20.
				Rectangle newRect = layoutRect;
				newRect.Width  = Math.Max(newRect.Width, desiredSize.Width);
				newRect.Height = Math.Max(newRect.Height, desiredSize.Height);
				this.rectValue = newRect;
				// Layout has just rebuilt the children, so the dirty flag is cleared here to stop
				// the base class from positioning them again.
				childElementsCollectionDirty = false;
			}

            // The caret is added after the node tree has placed its elements, so it sits last in
            // the child list.
            FormattedTextEditInfo editInfo = this.UIStateInfo.EditInfo;
            if (editInfo != null && editInfo.CaretElement != null) {
                this.ChildElements.Add(editInfo.CaretElement);
            }

            return desiredSize;
		}
        protected internal virtual GdiDrawStringFlags GdiDrawStringFlags
        {
            get
            {
                return DrawUtility.GetGdiDrawStringFlags(this);
            }
        }

        internal void InitAppearanceInternal(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.InitAppearance(ref appData, ref flags);
        }

        internal void InitCustomAppearanceInternal(ref AppearanceData appData, ref AppearancePropFlags flags, string customArea)
        {
            this.InitCustomAppearance(ref appData, ref flags, customArea);
        }

        internal void OnLinkClickedInternal(LinkClickedEventArgs e)
        {
            this.OnLinkClicked(e);
        }

        internal VAlign? DefaultVerticalAlignment {
            get {
                return this.defaultVerticalAlignment;
            }
            set {
                this.defaultVerticalAlignment = value;
            }
        }

        internal VerticalDistribution? VerticalDistribution {
            get {
                return this.verticalDistribution;
            }
            set {
                this.verticalDistribution = value;
            }
        }

        internal virtual bool ShouldIncludeSpaceAfterParagraph {
            get {
                FormattedLinkEmbeddableUIElement embeddableElem = this.Parent as FormattedLinkEmbeddableUIElement;
                if (embeddableElem == null) {
                    return true;
                } else {
                    return embeddableElem.LinkEditor.ShouldIncludeSpaceAfterParagraph;
                }
            }
        }

        internal virtual bool UseForeColorWhenDisabled
        {
            get
            {
                return false;
            }
        }

        #endregion // Protected

        #region Public

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public virtual ParsedFormattedTextValue Value
        {
            get
            {
                return this.formattedTextValue;
            }
            set
            {
                // This is a reference comparison on purpose: reassigning the same instance keeps
                // the existing layout and measurement cache.
                if (this.formattedTextValue != value)
                {
                    this.formattedTextValue = value;

                    NodeBase root = value == null ? null :  value.RootNode;
                    if (root == null) {
                        root = new NodeRoot();
                    } else {
                        // A new value may carry text sizes cached from an earlier layout, so every
                        // measurement category is reset before it is used.
                        root.ResetMeasurementCache(NodeBase.TextMeasureCacheCategory.All);
                    }
                    this.Initialize(root);
                }
            }
        }

        /// <summary>
        /// Gets whether an ellipsis is being displayed in one or more parts of the FormattedLinkEditor due to lack of available space.
        /// </summary>
        public bool IsDataFullyVisible
        {
            get
            {
                return this.isDataFullyVisible;
            }
        }

		/// <summary>
		/// Returns of not links are activated.
		/// </summary>
		public virtual bool AreLinksSupported
		{
            get
            {
                return true;
            }
		}

        /// <summary>
        /// Raised when A link is clicked
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLinkClicked(LinkClickedEventArgs e)
        {
            LinkEditorInfo.ProcessLinkClickedEvent(e, FormattedLinkEditor.VisitedLinks, this.InternalOwner);
        }


        /// <summary>
        /// To turn off wrap text pass a value of False. The default is Default
        /// </summary>
        public virtual DefaultableBoolean WrapText
        {
            get
            {
                return this.InternalOwner.wrapText;
            }
            set
            {
                this.InternalOwner.wrapText = value;
            }
        }

        public bool HasMouseActionAt(Point point)
        {
            return this.HasMouseActionAt(point, null);
        }



        internal bool HasMouseActionAt(Point point, System.Windows.Forms.MouseEventArgs mouseEventArgs)
        {
            // With no event supplied, a single left-button click at the point is assumed.
            if (mouseEventArgs == null)
                mouseEventArgs = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, point.X, point.Y, 0);

            UIElement elem = this.GetElementFromPoint(point, UIElementInputType.MouseDownUp);
            NodeBase node = FormattedTextUIStateInfo.GetNode(elem);
            if (node != null && elem != null)
            {
                FormattedTextUIStateInfo info = this.UIStateInfo;
                if (info != null)
				{
					// A link counts only when the node reacts at this point and both the owner and
					// this element allow links.
					if (node.HasMouseActionAt(info, elem, mouseEventArgs) &&
                        info.Owner.AreLinksSupported)
					{
						return this.AreLinksSupported;
					}
				}
            }

            return false;
        }

        #endregion // Public

        #region Protected

        #region InitCustomAppearance

        /// <summary>
        /// Called when the <see cref="UIElement.ResolveElementCustomAppearance"/> is called. Intentionally left blank...
        /// </summary>
        /// <param name="appData">AppearanceData where you set the attributes to matter to you</param>
        /// <param name="flags">Priorities for appdata attrs, AppearancePropFlags; 
        ///     just remove the flags from the passed in 'flags', to flag those you set in the passed in 'appData',
        ///     just the ones you care about.</param>
        /// <param name="customArea">Custom AppStyling.RoleState context of the UIElement passed in</param>
        protected virtual void InitCustomAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, string customArea)
        {
        }

        #endregion //InitCustomAppearance

        #region InitAppearance

		/// <summary>
		/// Performs the actual work of the <see cref="ResolveElementAppearance"/> method. 
		/// </summary>
		/// <param name="appData">The <see cref="AppearanceData"/> structure that is to be resolved.</param>
		/// <param name="flags">The flags indicating which properties need to be resolved.</param>
        protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
        {
            base.InitAppearance(ref appData, ref flags);

            // Set edit Cursor.
            if ((long)AppearancePropFlags.Cursor == ((long)flags & (long)AppearancePropFlags.Cursor) &&
                this.UIStateInfo.IsInEditMode)
            {
                FormattedTextEditInfo editInfo = this.UIStateInfo.EditInfo;
                Cursor cursor = editInfo == null ? null : editInfo.ResolveCursor();
                if (null != cursor)
                {
                    appData.Cursor = cursor;
                    flags ^= AppearancePropFlags.Cursor;
                }
            }
        }
        #endregion //InitAppearance

        #region PositionChildElements
		/// <summary>
		/// Resizes <see cref="UIElement.Rect"/> and positions child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Layout uses the current rect as is, without growing it to the ideal size.
			this.PositionElementsHelper(this.Rect, false);

			base.PositionChildElements();
		}

        #endregion // PositionChildElements

        #region OnMouseMove
        /// <summary>
        /// Called when mouse is moved.
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
	        base.OnMouseMove(e);

            Point mousePosition = new Point(e.X, e.Y);
            UIElement elemUnderMouse = this.GetElementFromPoint(mousePosition, UIElementInputType.MouseClick);

            this.UIStateInfo.OnMouseMove(elemUnderMouse, e);            
        }
        #endregion // OnMouseMove

        #region OnMouseLeave
        /// <summary>
        /// Called when mouse leaves as border.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Passing null sends leave notifications to every node that was hot-tracked and
            // repaints it.
            this.UIStateInfo.SyncElemUnderMouse(null);

	        base.OnMouseLeave();
        }
        #endregion // OnMouseLeave

        #region OnClick
        /// <summary>
        /// Called when UIElement is clicked.
        /// </summary>
        protected internal override void OnClick( ) 
        {
            // Link clicks go through only when the last mouse down on this element asked for it.
            // The flag is reset before use, so each press is handled once.
            if (this.processNextClick) {
                this.processNextClick = false;

                Point mousePos = this.UIStateInfo.GetCurrMousePos();
                UIElement elemUnderMouse = this.GetElementFromPoint(mousePos, UIElementInputType.MouseClick);
                if (elemUnderMouse != null) 
                {
                    this.UIStateInfo.OnElementClicked(elemUnderMouse, mousePos);
                }
            }

			base.OnClick();
        }
        #endregion // OnClick

        #region OnDoubleClick
        /// <summary>
        /// Called when double clicked.
        /// </summary>
        /// <param name="adjustableArea">True if mouse was double clicked on an adjustable area.</param>
        protected internal override void OnDoubleClick( bool adjustableArea )
        {
            Point mousePos = this.UIStateInfo.GetCurrMousePos();
            UIElement elemUnderMouse = this.GetElementFromPoint(mousePos, UIElementInputType.MouseDoubleClick);
            if (elemUnderMouse != null) {
                this.UIStateInfo.OnElementDoubleClicked(elemUnderMouse, mousePos);
            }

            base.OnDoubleClick(adjustableArea);
        }
        #endregion // OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Called when mouse is clicked down.
        /// </summary>
        /// <param name="mouseArgs">Mouse event arguments</param>
        /// <param name="adjustableArea">True if mouse was double clicked on an adjustable area.</param>
        /// <param name="captureMouseForElement">The element to capture for (if anything)</param>
        protected internal override bool OnMouseDown(MouseEventArgs mouseArgs, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            FormattedLinkEmbeddableUIElement embeddableElem = (FormattedLinkEmbeddableUIElement)this.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));
            FormattedLinkEditor linkEditor = embeddableElem == null ? null : embeddableElem.LinkEditor;

            if (linkEditor != null) {
                // The editor is told which element is handling the press. The finally block clears
                // this only if it still points here, so a nested value set meanwhile is kept.
                linkEditor.processingMouseDownOnFormattedTextElem = embeddableElem;
                linkEditor.processingMouseDownOnFormattedTextElem_MousePoint = new Point(mouseArgs.X, mouseArgs.Y);
            }
            try {
                bool notifyParent;
                // The base handler runs only when nothing consumed the press and the parent is
                // still to be notified.
                bool retVal = this.ProcessMouseDownHelper(embeddableElem, mouseArgs, adjustableArea, ref captureMouseForElement, out notifyParent);
                if (retVal == false && notifyParent) {
                    return base.OnMouseDown(mouseArgs, adjustableArea, ref captureMouseForElement);
                }
                return retVal;


            } finally {
                if (linkEditor != null &&
                    linkEditor.processingMouseDownOnFormattedTextElem == embeddableElem) {

                    linkEditor.processingMouseDownOnFormattedTextElem = null; 
                }
            }
        }

        private bool ProcessMouseDownHelper(EmbeddableUIElementBase editorElem, MouseEventArgs mouseArgs, bool adjustableArea, ref UIElement captureMouseForElement, out bool notifyParent)
        {
            notifyParent = true;
            // Any click left pending from an earlier press is cancelled before the new press is
            // looked at.
            this.processNextClick = false;
            FormattedTextUIStateInfo uiStateInfo = this.UIStateInfo;



            Point mousePos = new Point(mouseArgs.X, mouseArgs.Y);

            UIElement mouseDownElem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseDownUp);
            NodeBase node = FormattedTextUIStateInfo.GetNode(mouseDownElem);
            if (node != null && mouseDownElem != null)
            {
                bool changeDueToInternalHyperlink = false;
                bool eatMessage = false;

                bool isOnLink = this.HasMouseActionAt(mousePos);

                // A press on a link is always consumed, and so is a press while already in edit
                // mode.
                eatMessage |= isOnLink;

                if (editorElem != null) {

                    bool isAlreadyInEditMode = editorElem.IsInEditMode;
                    eatMessage |= isAlreadyInEditMode;


                    if (uiStateInfo.EditInfo != null) {
                        uiStateInfo.EditInfo.selectionChangedExternallyFlag = false;
                    }

                    EmbeddableMouseDownEventArgs eventArgs = new EmbeddableMouseDownEventArgs(editorElem, isOnLink ? EmbeddableClickEventArgs.EmbeddableElementType.Link : EmbeddableClickEventArgs.EmbeddableElementType.Text, mouseArgs);
                    eventArgs.EatMessage = eatMessage;
                    eventArgs.NotifyParentElement = notifyParent;
                    // Handlers may change EatMessage and NotifyParentElement, and their values
                    // replace the local ones.
                    editorElem.RaiseMouseDownEvent(eventArgs);
                    eatMessage = eventArgs.EatMessage;
                    notifyParent = eventArgs.NotifyParentElement;


                    if (!isAlreadyInEditMode && editorElem.IsInEditMode) {
                        // Transition from not-in-edit-mode to in-edit-mode.

                        FormattedTextEditInfo editInfo = uiStateInfo.EditInfo;
                        if (editInfo != null) {
                            // The flag is read after the event because entering edit mode during
                            // the event may set it. It is then reset so the next press starts
                            // clean.
                            changeDueToInternalHyperlink = editInfo.selectionChangedExternallyFlag;

                            editInfo.selectionChangedExternallyFlag = false;


                            // If the click also hit a link, then we want to
                            // eat the click so it doesn't fire twice.
                            if (isOnLink && eatMessage)
                                editInfo.processNextLinkClick = true;

                        }
                    }
                }


                if (eatMessage) {
                    // The bool outEnableDragMouseCapture is used for determining whether we should 
                    // capture the mouse or not.

                    bool enableDragMouseCapture;
                    uiStateInfo.OnElementMouseDown(mouseDownElem, mouseArgs, out enableDragMouseCapture,
                        changeDueToInternalHyperlink);

                    // Mouse capture is taken only when a drag selection actually began.
                    if (enableDragMouseCapture) {
                        captureMouseForElement = this;
                    }

                    // The press was consumed, so the click that follows is handled by OnClick.
                    this.processNextClick = true;
                    return true;
                } else if (!notifyParent) {
                    return true;
                }
            }

            return false;
        }

        #endregion // OnMouseDown

        #region OnMouseUp
        /// <summary>
        /// Called when mouse is released.  Coordinates are relative to <see cref="Rect"/>Rect.
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            Point mousePos = new Point(e.X, e.Y);
            UIElement mouseUpElem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseClick);
            this.UIStateInfo.OnElementMouseUp(mouseUpElem, e);

            return base.OnMouseUp(e);
        }

        #endregion // OnMouseUp

        #region OnAfterDraw
        /// <summary>
        /// Called after <see cref="UIElement.Draw"/>.  Draws spell-checker errors when the text is being edited.
        /// </summary>
        protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
        {
            FormattedTextUIStateInfo uiStateInfo = this.UIStateInfo;
            if (uiStateInfo != null)
            {
                // The cached StringFormat is disposed on each draw, so the next paint builds a new
                // one.
                uiStateInfo.ClearCache(defaultDrawParams.Graphics);

                FormattedTextEditInfo editInfo = uiStateInfo.EditInfo;
                if (editInfo != null && editInfo.HasSpellCheckerTarget)
                {


					LinkEditorInfo linkEditorInfo = uiStateInfo.Owner as LinkEditorInfo;
                    IUltraSpellChecker spellChecker = linkEditorInfo == null ? null : linkEditorInfo.Owner.GetSpellChecker(linkEditorInfo.OwnerContext);




                    // Draw spell-checker errors if any.
                    if (spellChecker != null) {
                        // Spell-check error drawing is wrapped in edit-info caching. Begin and End
                        // must stay paired.
                        editInfo.BeginCaching();
                        spellChecker.DrawErrors(FormattedTextUtils.GetSpellCheckerTarget(editInfo), ref defaultDrawParams);
                        editInfo.EndCaching();
                    }
                }
            }

			base.OnAfterDraw(ref defaultDrawParams);
        }

        internal void InitializeTextSmoothingMode(NodeText n) {
            this.textSmoothingModeSetter.InitializeTextSmoothingMode(n);
        }

        protected override void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            try {
                // The setter saves the graphics smoothing mode for child drawing. The finally
                // block restores it and leaves an empty setter, so nothing holds the Graphics
                // after drawing.
                this.textSmoothingModeSetter = new PositionElementsCache.TextSmoothingModeSetter(this.LinkLabelOwner, drawParams.Graphics);

                base.DrawChildElements(ref drawParams);
            } finally {
                this.textSmoothingModeSetter.RestoreTextSomoothingMode();
                this.textSmoothingModeSetter = new PositionElementsCache.TextSmoothingModeSetter(null, null);
            }
        }

        #endregion // OnAfterDraw

        #region RightToLeft

        /// <summary>
        /// Overriden. Returns No. We already have a text alignment property...
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                // Always No: text direction comes from the alignment settings, not from
                // right-to-left layout.
                return RightToLeft.No;
            }
        }
        #endregion // RightToLeft
        #endregion // Protected
    }
}
