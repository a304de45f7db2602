#region Using directives
using System.Drawing;
using Infragistics.Shared;
#endregion // Using directives
namespace Infragistics.Win
{
	/// <summary>
    /// The UIElement used for showing whether the cell is overflowed
	/// </summary>
	public class EditorWithTextOverflowIndicatorUIElement : ImageUIElement
	{
		

		// ToolTip functionality
		private string toolTipText;
		/// <summary>
		/// Created on mouse enter and disposed on mouse leave or dispose, so it is non-null only
		/// while the pointer is over the element.
		/// </summary>
		private ToolTip toolTip;
        /// <summary>
        /// Used only by the two-argument constructor path. The overload without a style passes
        /// Default.
        /// </summary>
        private ToolTipDisplayStyle toolTipDisplayStyle = ToolTipDisplayStyle.Default;
        /// <summary>
        /// Initializes a new EditorWithTextOverflowIndicatorUIElement.
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="toolTipText">The tool tip text</param>
        public EditorWithTextOverflowIndicatorUIElement(UIElement parent, string toolTipText)
            : this(parent, toolTipText, ToolTipDisplayStyle.Default)
		{
		}

        /// <summary>
        /// Initializes a new EditorWithTextOverflowIndicatorUIElement.
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="toolTipText">The tool tip text</param>
        /// <param name="toolTipDisplayStyle">The display style of the tool tip</param>
        public EditorWithTextOverflowIndicatorUIElement(UIElement parent, string toolTipText, ToolTipDisplayStyle toolTipDisplayStyle)
            : base(parent, null)
        {
            // Set through Initialize so a reused element can later be given new text and style
            // without being rebuilt.
            this.Initialize(toolTipText, toolTipDisplayStyle);
        }


        internal void Initialize(string toolTipText, ToolTipDisplayStyle toolTipDisplayStyle)
        {
            this.toolTipText = toolTipText;
            // The overflow image is centred in the element's bounds.
            this.CenterImage = true;
            this.toolTipDisplayStyle = toolTipDisplayStyle;
        }


		#region OnDispose

		/// <summary>
		/// This gets called as a result of the Element's Dispose() method. Override it to handle any custom cleanup.
		/// </summary>
		protected override void OnDispose()
		{
			// Covers disposal while the pointer is still over the element, before OnMouseLeave
			// could release the tooltip.
			if (this.toolTip != null && !this.toolTip.Disposed)
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}

			base.OnDispose();
		}
		#endregion // OnDispose



        /// <summary>
        /// Handles the OnMouseEnter() event. Will be called when the mouse begins to hover over the element. Can optionally get called while the UIElement is under the mouse cursor so that the element can be synchroneously updated.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

            // Get the ancestor editor element.
            EditorWithTextUIElement uiElem = this.GetAncestor(typeof(EditorWithTextUIElement)) as EditorWithTextUIElement;

            if (uiElem == null)
                return;

            bool overflows, showCustomTooltip;
            Image image;
            // The owner decides whether a custom tooltip is wanted. The overflow flag and the
            // image are not used here.
            uiElem.Owner.ShouldShowOverflowIndicator(uiElem.OwnerContext, out overflows, out showCustomTooltip, out image);

            if (showCustomTooltip)
            {
                // Assumes the element is inside a control element, since ControlElement is used
                // without a null check.
                ControlUIElementBase controlElement = this.ControlElement;

                if (this.toolTip != null && !this.toolTip.Disposed)
                {
                    this.toolTip.Hide();
                    this.toolTip.Dispose();
                }

                // Create our tool tip.
                this.toolTip = new ToolTip(controlElement.Control, controlElement.ComponentRole);

                this.toolTip.DisplayStyle = this.toolTipDisplayStyle;

                // An AutoPopDelay of 0 is assigned here. The tooltip is hidden and disposed on
                // mouse leave or dispose.
                this.toolTip.AutoPopDelay = 0;
                this.toolTip.ToolTipText = this.toolTipText;
                this.toolTip.Show();
            }
        }

        /// <summary>
        /// Handles the OnMouseLeave() event. Will be called when the mouse leaves the border of the element
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // The base handler runs before the tooltip is released.
            base.OnMouseLeave();

            // Dispose of our tooltip as the mouse leaves
            if (this.toolTip != null && !this.toolTip.Disposed)
            {
                // Hidden before disposal, so it does not stay on screen, and set to null so a
                // later enter creates a new one.
                this.toolTip.Hide();
                this.toolTip.Dispose();
                this.toolTip = null;
            }
        }
    }
}
