using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Printing;

namespace Infragistics.Win.UltraWinEditors
{
	#region UltraOptionSetUIElement Class

    /// <summary>
    /// The root ui element for an UltraOptionSet control
    /// </summary>
	public class UltraOptionSetUIElement : ControlUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraOptionSetUIElement"/> class
		/// </summary>
		/// <param name="control">The owning UltraOptionSet control.</param>
		public UltraOptionSetUIElement( UltraOptionSet control) : base( control, control )
		{
		}
		#endregion Constructor

		#region BorderStyle

		/// <summary>
		/// Returns the type of border to draw around the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.UltraOptionSetControl.BorderStyleResolved;
			}
		}
		#endregion BorderStyle

		#region PositionChildElements

		/// <summary>
		/// Creates and positions the embeddable editor element.
		/// </summary>
        protected override void PositionChildElements()
        {
			// The old children are kept aside so an existing editor element can be reused rather
			// than rebuilt on every layout pass.
			UIElementsCollection oldChildElements = this.childElementsCollection;

			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			// Takes any existing OptionSetEmbeddableUIElement out of the old collection so it can
			// be handed to GetEmbeddableElement for reuse. When there is none, the result is null.
			OptionSetEmbeddableUIElement embeddableElement =
				(OptionSetEmbeddableUIElement)UIElement.ExtractExistingElement((ArrayList)oldChildElements,
				typeof(OptionSetEmbeddableUIElement),
					true);

			// The control's OwnerInfo is passed in, so all value, appearance and focus queries
			// from the editor go back to the control.
			EmbeddableUIElementBase editorElement = this.UltraOptionSetControl.OptionSetEditor.GetEmbeddableElement(this, this.UltraOptionSetControl.OwnerInfo, this.UltraOptionSetControl, true, true, false, embeddableElement);

			// The editor fills the whole area inside the border, leaving room for the border drawn
			// by this element.
			editorElement.Rect = this.RectInsideBorders;

			// EnterEditMode is called after the EmbeddableUIElement is created so that
			// the editor raises its EnterEditMode event.
			if ( false == this.UltraOptionSetControl.OptionSetEditor.IsInEditMode )
				this.UltraOptionSetControl.OptionSetEditor.EnterEditMode(editorElement);

			// The element is added only after edit mode is entered, so it becomes the sole child
			// of the new collection.
			this.ChildElements.Add( editorElement );
		}
		#endregion PositionChildElements
		
		#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the element from the control.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The control's appearance is resolved first, so its settings take precedence over the
			// defaults filled in by the base class.
			this.UltraOptionSetControl.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion InitAppearance

        #region UIRole

		/// <summary>
		/// Returns the role of the element.
		/// </summary>
        public override UIRole UIRole
        {
            get
            {
                // get UltraOptionSet role 
                return StyleUtils.GetRole( this.GetComponentRole(), StyleUtils.Role.UltraOptionSet );
            }
        }

        #endregion // UIRole

		#region UltraOptionSetControl

		private UltraOptionSet UltraOptionSetControl { get { return this.Control as UltraOptionSet; } }
		#endregion UltraOptionSetControl

		#region OnPreMouseDown
		
		/// <summary>
		/// Overridden. Called before a MouseDown action occurs. Returns true
		/// to force the standard action to occur and return false if a user action
		/// should stop.
		/// </summary>
		/// <param name="msgInfo">Describes the message being processed.</param>
		/// <returns>Whether the standard response should be performed.</returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// Focus the control when it is clicked with any button
            // other than the right mouse button
			//
			if(msgInfo.Buttons != MouseButtons.Right)
			{
				// Focus is only attempted for an enabled control that does not already contain
				// focus. Right-clicks skip this, so a context click never moves focus.
				if( this.Control.Enabled && !this.Control.ContainsFocus )
				{
					// if the control doesn't have focus, focus it
					if ( ! this.UltraOptionSetControl.IsDesignMode )
						EditorUtilities.FocusControl(this.Control);

					// if the focus is still lost, then the control has a floating focus
					// e.g. disabled grid, return so the focus in the control doesn't take 
					// place
					//
					if ( ! this.Control.ContainsFocus && ! this.UltraOptionSetControl.IsDesignMode )
						return true;
            
				}
			}

			// In design mode, or once focus has been taken, the click falls through to enter edit
			// mode on the editor element if it is not already editing.
			OptionSetEmbeddableUIElement embeddable = 
				this.GetDescendant( typeof(OptionSetEmbeddableUIElement ) ) as OptionSetEmbeddableUIElement;

			if ( embeddable != null && 
				 !embeddable.Editor.IsInEditMode )
			{
				embeddable.Editor.EnterEditMode( embeddable );
				// The owner is told editing has begun so its enter-editor handling runs alongside
				// the editor's EnterEditMode.
				embeddable.Owner.OnEnterEditor( embeddable.Editor );
			}
			
			// Returning false stops the standard mouse-down handling once focus and edit mode have
			// been dealt with here. The early true return above leaves the standard handling in
			// place when focus could not be taken.
			return false;
		}
		#endregion OnPreMouseDown		
		
		#region RightToLeft
		/// <summary>
        /// Returns <see cref="System.Windows.Forms.RightToLeft.Yes"/> if the UIElement is RTL; 
        /// otherwise, returns <see cref="System.Windows.Forms.RightToLeft.No"/>.
		/// </summary>
		public override RightToLeft RightToLeft
        {
			get 
			{ 
				return this.Control.RightToLeft;
			}
		}
		#endregion
	}
	#endregion UltraOptionSetUIElement Class
}
