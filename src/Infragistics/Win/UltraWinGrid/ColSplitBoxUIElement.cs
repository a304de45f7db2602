using System.Drawing; 
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Summary description for ColSplitBoxUIElement.
	/// </summary>
	public class ColSplitBoxUIElement : SplitterUIElement
	{
		/// <summary>
		/// The collection is used for appearance, role lookup and for forwarding drops.
		/// </summary>
		private ColScrollRegionsCollection colScrollRegions;

		/// <summary>
		/// Constructor for <see cref="ColSplitBoxUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent UIElementin the UIElement Hiearchy</param>
		/// <param name="colScrollRegions">The owning collection of ColScrollRegions for this UIElement</param>
		public ColSplitBoxUIElement( UIElement parent, ColScrollRegionsCollection colScrollRegions) : base(parent, true)
		{
			this.colScrollRegions = colScrollRegions;
		}

		/// <summary>
		/// Called when the element's appearance data is initialized.
		/// </summary>
		/// <param name="appearance">Reference to the AppearanceData being initialized</param>
		/// <param name="requestedProps">AppearancePropFlags specifying what values are being requested.</param> 
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridLayout layout = this.colScrollRegions == null ? null : this.colScrollRegions.Layout;

			if ( layout != null )
			{
                // Uses the vertical splitter-bar appearance with the split-box role.
                layout.MergeLayoutAppearances(ref appearance, ref requestedProps, UltraGridLayout.LayoutAppearanceIndex.SplitterBarVerticalAppearance, StyleUtils.Role.ColScrollRegionSplitBox, Infragistics.Win.AppStyling.RoleState.Normal);
            }
		}
		#region BorderSides

		/// <summary>
		/// Returns the Border3DSides that the UIElement should use when drawing the border.
		/// </summary>
		public override Border3DSide BorderSides 
		{
			get { return Border3DSide.All; }
		}


		#endregion // BorderSides

		#region ApplyAdjustment
		/// <summary>
		/// Called when the UIElement receives a mouse drag of the UIElement.
		/// </summary>
		/// <param name="delta">The delta of the mouse movement.</param>
		/// <remarks>
		/// <p class="body">
		/// ApplyAdjustment should only be implemented when SupportsAdjustment is overridden to return true.
		/// </p>
		/// </remarks>
		public override void ApplyAdjustment( Point delta )
		{
			// If moving to the right a certain percentage, create a scrollbar
			// we pass the actual drag mouse position so that we can scroll to the
			// area that they dragged to.
			//
			if ( delta.X > this.Rect.Width )
			{
				// The delta is turned into an absolute point by adding the box's own position,
				// which OnSplitBoxDrop expects.
				delta.Offset(this.Rect.Left, this.Rect.Top);
				this.colScrollRegions.OnSplitBoxDrop( delta );
			}
		}
		#endregion // ApplyAdjustment

		#region OnMouseDown
		/// <summary>
		/// Called when the mouse is pressed over the UIElement and SupportsLeftRightAdjustment is true.
		/// </summary>
		/// <param name="e">The mouse button that was pressed.</param>
		/// <param name="adjustableArea">Value indicating if point is within the adjustable section</param>
		/// <param name="captureMouseForElement">Return back the element to have DragManager capture the mouse for.  DragManager always clears this value.</param>
		/// <returns>Returns true if DragManager should take over mouse tracking.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool value = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement);

			// Any cell in edit mode is closed when the split box is pressed, before the drag
			// starts.
			if( null != this.colScrollRegions )
				this.colScrollRegions.Layout.ExitEditModeHelper(true, true);

			return value;
		}
		#endregion // OnMouseDown

		#region UIRole

		/// <summary>
		/// Returns the UIRole object.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if ( null == this.colScrollRegions )
					return null;

                return StyleUtils.GetRole(this.colScrollRegions.Layout, StyleUtils.Role.ColScrollRegionSplitBox);
			}
		}

		#endregion // UIRole
	}
}
