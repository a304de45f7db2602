using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// This is an UIElement for the root node expansion indicator. It is derived from
	/// the ExpansionIndicatorUIElement and implements the neccessary abstract methods/properties.
	/// </summary>
	public class ExpansionIndicatorUIElement : Infragistics.Win.ExpansionIndicatorUIElement
	{
		#region Standard Constructor

		/// <summary>
		/// The UltraTreeNodeUIElement
		/// </summary>
		/// <param name="parent">The parent element for the NodeExpansionIndicatorUIElement</param>
		public ExpansionIndicatorUIElement(UIElement parent) : base(parent)
		{
            // Registers each new indicator with the tree so it can take part in expansion
            // animation when needed.
            UltraTree tree = this.Control as UltraTree;
            if (tree != null)
                tree.AddExpansionIndicatorToAnimationListIfNeeded(this);
		}

		#endregion Standard Constructor

        /// <summary>
        /// Overridden. Returns appearance flags that we need to resolve from the appearance. 
        /// Makes sure that image is not resolved because the element uses node's expansion 
        /// indicator image rather than theme's image.
        /// </summary>
        /// <param name="appearance">Struct that has AppearanceData members</param>
        /// <param name="requestedProps">Properties that need to be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearancePropFlags propFlags = ApplicationStylingUtilities.BackgroundPropFlags
                | ApplicationStylingUtilities.ForegroundPropFlags
                | ApplicationStylingUtilities.BorderPropFlags
                | ApplicationStylingUtilities.ImagePropFlags;
            // Limits the request to background, foreground, border and image flags; any other
            // requested flags are dropped before resolving.
            requestedProps = requestedProps & propFlags;

            this.Node.ResolveExpansionIndicatorAppearance(ref appearance, ref requestedProps, this.IsMouseOver);

            // We don't want image to be resolved since we are using the node's expansion
            // indicator image rather than resolving the image from appearance. We still
            // need to query the ResolveExpansionIndicatorAppearance to resolve things like
            // foreground, background etc... that may or may not be affected by the app style.
            //
            requestedProps = (AppearancePropFlags)((long)requestedProps &
                ~(long)ApplicationStylingUtilities.ImagePropFlags);
        }

		#region Node

		/// <summary>
		/// Returns the UltraTreeNode object that is associated with this UIElement.
		/// </summary>
		public UltraTreeNode	Node
		{
			get
			{
				return (UltraTreeNode)this.GetContext( typeof(UltraTreeNode) );
			} 
		}

		#endregion Node

		#region Toggle

		/// <summary>
		/// Performs the expansion/collapse action view this UIElement
		/// </summary>
		protected override void Toggle()
		{
            // Node comes from the element's context and may be null; tree is left null so the
            // edit-mode checks below are skipped.
            UltraTree tree;
            if (this.Node != null)
                tree = this.Node.Control;
            else
                tree = null;

            bool wasCellInEditMode = false;
            if (tree != null)
            {
                UltraTreeNode activeNode = tree.ActiveNode;
                if (activeNode != null)
                {
                    // Remembers whether an edit was active so the element tree can be rebuilt
                    // after toggling.
                    wasCellInEditMode = activeNode.IsEditing || tree.IsCellInEditMode;

                    // Label edit and cell edit are ended with false, the same value the cell-exit
                    // event args use to carry "apply changes".
                    if (activeNode.IsEditing)
                        activeNode.EndEdit(false);
                    else if (tree.IsCellInEditMode)
                        activeNode.EndCellEdit(false);

                    // If a handler kept the edit open, for example by cancelling, the toggle is
                    // abandoned so the node doesn't expand or collapse under an open editor.
                    if (activeNode.IsEditing || tree.IsCellInEditMode)
                        return;
                }
            }

			// Disabled nodes ignore the toggle. Node is used here without a null check, unlike the
			// block above.
			if ( this.Node.EnabledResolved )
				this.Node.Toggle( );

            // tree is not null here, since wasCellInEditMode can only be set when a tree was
            // found; the child elements are rebuilt so the ended editor's layout is redrawn.
            if (wasCellInEditMode)
            {
                tree.UIElement.DirtyChildElements(true);
                tree.UIElement.VerifyChildElements();
            }
		}
		#endregion Toggle

		#region IsOpen

		/// <summary>
		/// Indicates whether this UIElement is opened or not.
		/// </summary>
		public override bool IsOpen
		{
			get
			{
				return this.Node.Expanded;
			}
		}
		#endregion IsOpen

        /// <summary>
        /// Lets code in the assembly trigger the protected Toggle, with the same edit-mode
        /// handling.
        /// </summary>
        internal void ToggleInternal()
        {
            this.Toggle();
        }

        #region UIRole

        /// <summary>
        /// Returns the UIRole object for this object.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraTree ultraTree = this.Control as UltraTree;
                // Returns no role when the control isn't an UltraTree or its component role isn't
                // an UltraTreeRole.
                UltraTreeRole role = null == ultraTree ? null : ultraTree.ComponentRole as UltraTreeRole;

                if (null == role)
                    return null;

                return role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNodeExpansionIndicator));
            }
        }

        #endregion // UIRole

        /// <summary>
        /// Determines if the specified point is contained within the area of the control.
        /// </summary>
        /// <param name="point">The point that we are testing.</param>
        /// <param name="ignoreClipping">True if clipping based on parent area should be ignored. Otherwise false.</param>
        /// <returns>True if the point lies within the element.</returns>
        public override bool Contains(Point point, bool ignoreClipping)
        {
            // With touch metrics and clipping ignored, the hit area is a touch-sized box centred
            // on the drawing rect's centre.
            if (this.AreTouchMetricsEnabled && ignoreClipping)
            {
                Size touchSize = Touch.TouchUtilities.GetTouchElementSize(this.Control, Touch.TouchElementSizes.Optimal);
                Rectangle rectDrawing = this.DrawingRect;
                Rectangle rectTouch = new Rectangle(rectDrawing.X + rectDrawing.Width / 2 - touchSize.Width / 2, rectDrawing.Y + rectDrawing.Height / 2 - touchSize.Height / 2, touchSize.Width, touchSize.Height);
                return rectTouch.Contains(point);
            }

            return base.Contains(point, ignoreClipping);
        }
	}
}
