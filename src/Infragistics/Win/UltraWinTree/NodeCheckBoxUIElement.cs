using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
#region NodeCheckBoxUIElement
	/// <summary>
	/// UIElement that displays a check box for the UltraTreeNode.
	/// </summary>
	public class NodeCheckBoxUIElement : CheckBoxUIElement
	{
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent"></param>
		public NodeCheckBoxUIElement( UIElement parent ) : base( parent ) 
		{
            // The parent node element lays out a box only as big as the glyph, so the glyph is
            // centred inside it.
            this.CheckAlign = ContentAlignment.MiddleCenter;
		}
		#endregion //Constructor

		#region OnClick
		/// <summary>
		/// Notification that the element has been clicked
		/// </summary>
		protected internal override void OnClick()
		{
			// Only a press that started on this element toggles it; a release after dragging in
			// from elsewhere does nothing.
			if ( this.leftButtonDown )
				this.DoClick();

			// Cleared in every case so a later click cannot reuse a stale press.
			this.leftButtonDown = false;
		}

        /// <summary>
        /// Order matters: BeforeCheck may cancel or replace the new value, the node is updated,
        /// then AfterCheck and the automation toggle notice follow.
        /// </summary>
        private void DoClick()
        {
            // Captured before any change so the automation notice can report old and new states.
            CheckState prevCheckState = this.Node.CheckedState;

            if (this.Control != null && this.Node.EnabledResolved)
            {
                // BeforeCheck allows you to cancel the check
                //
                BeforeCheckEventArgs beforeCheckArgs = new BeforeCheckEventArgs( this.Node );
                // Handlers may overwrite NewValue, so the value actually applied is read back from
                // the args below.
                beforeCheckArgs.NewValue = this.Node.NewCheckValue;

                ((UltraTree)this.Control).FireEvent( TreeEventIds.BeforeCheck, beforeCheckArgs );

                // A cancel skips the node update, AfterCheck and the automation notice.
                if ( beforeCheckArgs.Cancel )
                    return;

                this.CheckState = beforeCheckArgs.NewValue;

                // Let the core fire CheckedChanged.
                //
                this.Node.InternalSetCheckedState(beforeCheckArgs.NewValue);

                // The base click runs only when the handler kept the proposed value; an overridden
                // value is applied without it.
                if (beforeCheckArgs.NewValue == this.Node.NewCheckValue)
                    base.OnClick();

            }

            // Fire AfterCheck after the BeforeCheck was not cancelled.
            //
            if (null != this.Control && this.Node.EnabledResolved)
            {
                // Skipped when the node is disabled, since nothing was changed above.
                NodeEventArgs args = new NodeEventArgs(this.Node);
                ((UltraTree)this.Control).FireEvent(TreeEventIds.AfterCheck, args);

                System.Windows.Automation.ToggleState oldToggleState = TreeUtils.GetToggleState(prevCheckState);
                // Read after the update, so it reflects what the node holds now, not what was
                // requested.
                System.Windows.Automation.ToggleState newToggleState = TreeUtils.GetToggleState(this.Node.CheckedState);
                UltraTree tree = (UltraTree)this.Control; 

                tree.RaiseUIAutomationPropertyChangedEventInternal(Infragistics.Win.UIAutomation.AutomationPropertyIds.TogglePatternToggleStatePropertyId,
                    oldToggleState,
                    newToggleState,
                    Node.GetUiaProviderStub().Provider);
            }
            
        }
		#endregion //OnClick

		#region DrawFocus
		/// <summary>
		/// Draws the Focus for this element.  Override this method to custom-draw the focus
		/// rect (i.e. to use an XP theme-based focus rect)
		/// </summary>
		/// <param name="drawParames"></param>
		protected override void DrawFocus(ref UIElementDrawParams drawParames)
		{
			// do nothing. The UltraTreeNodeElement displays the focus rect around the entire
			// node.
		}
		#endregion //DrawFocus

		#region Node
		/// <summary>
		/// Returns the UltraTreeNode this element is displaying.
		/// </summary>
		public UltraTreeNode Node
		{
			// Resolved through the element's context, so it is null when no node is attached up
			// the element chain.
			get { return (UltraTreeNode)this.GetContext( typeof( UltraTreeNode ) ); }
		}
		#endregion //Node

		#region DrawBackColor (override)
		/// <summary>
		/// Draws the element's background color(s), NOT including the image background.
		/// Override this method to custom-draw the element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// do nothing, since our parent element draws our background
		}
		#endregion // DrawBackColor (override)

		#region DrawImageBackground (override)
		/// <summary>
		/// Draws the element's background image.  Override this method to custom-draw the
		/// element.  By default, this method draws the image and the image background color.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// do nothing, this element is drawn by the parent
		}

		#endregion // base.DrawImageBackground

		#region InternalOnClick
		/// <summary>
		/// Toggles without the left-button check, for callers such as keyboard input that have no
		/// mouse press.
		/// </summary>
		internal void InternalOnClick()
		{
			this.DoClick();
		}
		#endregion //InternalOnClick

		#region ResetLeftButtonDown
		/// <summary>
		/// Lets the owner discard a pending press, so the following click does not toggle.
		/// </summary>
		internal void ResetLeftButtonDown()
		{
			this.leftButtonDown = false;
		}
		#endregion //ResetLeftButtonDown
	}
	#endregion // NodeCheckBoxUIElement class
}
