using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// An element class representing a single button within a <see cref="OptionSetEmbeddableUIElement"/>. 
	//  Used when the <see cref="ValueList"/> has its <see cref="ValueList.DisplayStyle"/> set to
	/// <see cref="ValueListDisplayStyle.OptionButton"/>.
	/// </summary>
	public class OptionSetOptionButtonUIElement : OptionButtonWithImageUIElement
	{
		#region Member Variables

		// CLASS VARIABLES
		private int								valueListIndex;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor for OptionSetOptionButtonUIElement
		/// </summary>
		/// <param name="parent">The UIElement which contains this element.</param>
		/// <param name="valueListIndex">The index of this radio button within the <see cref="OptionSetEmbeddableUIElement"/>.</param>
		public OptionSetOptionButtonUIElement(UIElement parent, int valueListIndex) : base(parent)
		{
			// The index is the item's position in the value list; appearance, selection, focus and
			// context lookups all key off it.
			this.valueListIndex = valueListIndex;
		}

		#endregion Constructor

		#region Properties (Public)

		private OptionSetEmbeddableUIElement OptionSetEmbeddableUIElement
		{
			// Null when the parent is not an option set element; every member below dereferences
			// it without checking, so this element is only valid under that parent.
			get { return this.parentElement as OptionSetEmbeddableUIElement; }
		}
		#endregion Properties (Public)

		#region Methods (protected)

		/// <summary>
		/// Initializes the appearance of the element.
		/// </summary>
		/// <param name="appearance">Reference to AppearanceData object which contains visual information about the element. <p class="body">This object is populated with information from the Appearance object of the controls, resolved based on the <see cref="Infragistics.Win.AlphaLevel"/> property.</p></param>
		/// <param name="requestedProps">Reference to AppearancePropFlags instance. These values indicate which properties need to be answered for an invalidated element. </param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps){this.OptionSetEmbeddableUIElement.ResolveOptionElementAppearance(this.valueListIndex, ref appearance, ref requestedProps, this);}

		/// <summary>
		/// Notifies the element that its associated control has been clicked.
		/// </summary>
		/// <remarks><para class="body">Because OnClick is inherited from UIElement, it is methodic that an element have the ability to recognize a click on its associated control. <i>You should override this method if you want to take an action every time an element's control is clicked.</i> </para></remarks>
		protected internal override void OnClick()
		{
			// Only a left-button press that began on this element selects it; other clicks fall
			// through to the base handling.
			if (this.leftButtonDown)
			{
				OptionSetEmbeddableUIElement optionSetElement = this.OptionSetEmbeddableUIElement;

				// Focus moves to the clicked item even when the owner is read-only, so keyboard
				// focus can follow the mouse without changing the value.
				optionSetElement.SetFocusIndexNoDirty(this.valueListIndex);
                // A null owner is treated as editable.
                if (optionSetElement.Owner == null || !optionSetElement.Owner.IsReadOnly(optionSetElement.OwnerContext))
                { 
				    // Clicking the already checked item does not set the selection again.
				    if ( this.CheckState != CheckState.Checked )
					    optionSetElement.SetSelectedItem( this.valueListIndex );
                }
			}

			base.OnClick();
		}

		/// <summary>
        /// <b>Notification:</b> Generated when the mouse is button is pressed. Notifies the element that a MouseDown event has occurred on this UIElement. Base class: Calls the RaiseMouseDownEvent method of its ControlUIElement to generate the MouseDown event for its control. <b>NOTE</b> Shift, CTRL, and ALT key states are exposed in the MouseEventArgs.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> ojbect that contains the event data.</param>
		/// <param name="adjustableArea">Is true if the point is within the adjustable area (applicable only to elements contained in a ColScrollRegion or a RowScrollRegion).</param>
		/// <param name="captureMouseForElement">Reference to Infragistics.Win.UIElement to which mouse capture can be passed. This variable will already be set to the UIElement which will receive capture if the MouseDown event handler returns true (indicating that the event was handled). The default behavior of every event handler is to return false and leave this variable set to the UIElement which called the event handler. This parameter is passed by reference so it can be changed to a different UIElement if needed.</param>
		/// <returns>True if the event is handled by the element.</returns>
		/// <seealso cref="CaptureMouseForElement"/>
		/// <seealso cref="OnMouseUp"/>
		/// <seealso cref="OnMouseMove"/>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
            // The mouse-down event is raised before the base call, so handlers see it even when
            // the element is not in edit mode.
            OptionSetEmbeddableUIElement optionSetElement = this.OptionSetEmbeddableUIElement;
			
			// Raise a MouseDown event. Return true if the event 
			// was handled.
			//
			bool b = optionSetElement.RaiseMouseDownEvent( this, e, true );

			// Only call the base class if we are still in edit mode,
			// otherwise we wouldn't even get the proper msg
			//
			if ( optionSetElement.IsInEditMode )
				base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			// The result reflects only the raised event, not the base handling.
			return b;
		}

		/// <summary>
		/// Determines whether the element should draw a focus rectangle around itself.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
                // On line editors (and check listboxes) need to display focus rect around the
                // focused item. 
                // 
                OptionSetEmbeddableUIElement oelem = this.OptionSetEmbeddableUIElement;
                // A focus rectangle is drawn only on the focused item, and only while this option
                // set is the element being edited by either editor.
                if ( oelem.FocusedIndex == this.valueListIndex
                     && ( oelem == oelem.Editor.ElementBeingEdited || oelem == oelem.OptionSetEditor.ElementBeingEdited ) )
                    return true;

				return false;
			}
		}

		/// <summary>
		/// Default draw focus routine.
		/// </summary>
		/// <param name="drawParams">UI element draw parameters</param>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			// The focus rectangle hugs the text area, not the whole button; with no text child
			// nothing is drawn.
			TextUIElement textElem = this.GetDescendant(typeof(TextUIElement)) as TextUIElement;

			if (textElem != null)
			{
				// get a reference to the text area
				Rectangle textArea = textElem.TextArea;

				// draw the focus rectangle here
				drawParams.DrawFocusRectangle(textArea);
			}
		}

        /// <summary>
        /// Re-uses this element.
        /// </summary>
        /// <param name="valueListIndex">The integer index of this item in the valuelist's collection</param>
        public void Initialize(int valueListIndex)
        {
            // Lets a cached element be reused for another item without rebuilding it; only the
            // index changes.
            this.valueListIndex = valueListIndex;
        }

		#endregion Methods (protected)

		#region Properties

		internal int ValueListIndex
		{
			get
			{
				return this.valueListIndex;
			}
		}

		#endregion Properties

        #region OnEvents Overridden Methods

		/// <summary>
        /// <b>Notification:</b> Generated when the mouse is button is pressed. Notifies the element that a MouseUp event has occurred on this UIElement. Base class: Calls the RaiseMouseUpEvent method of its ControlUIElement to generate the MouseUp event for its control. <b>NOTE</b> Shift, CTRL, and ALT key states are exposed in the MouseEventArgs.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> ojbect that contains the event data.</param>		
		/// <returns>True if the event is handled by the element.</returns>
		/// <seealso cref="CaptureMouseForElement"/>
		/// <seealso cref="OnMouseDown"/>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left button moves focus on release, matching the left-only selection in
			// OnClick.
			if (e.Button == MouseButtons.Left)
			{
				this.OptionSetEmbeddableUIElement.SetFocusIndexNoDirty(this.valueListIndex);
			}

			return base.OnMouseUp(e);
		}

		#endregion OnEvents Overridden Methods

        #region Overridden Methods

		/// <summary>
		/// Returns an object of the type requested as long as that object's type is supported by the specified element context. For example, a UIElement will support checking for context's of its associated Layout, or Control objects.
		/// </summary>
		/// <param name="type">*Optional*. Specifies the type of object requested to be returned by the method. If a null reference is passed, the property will attempt to return an object that is of a user defined type.</param>
		/// <param name="checkParentElementContexts">If true, will also check this element's parent element for a contextual element. <p class="body">If checkParentElementContexts is true, the element will recursively walk up the parent chain until the element can answer for the context or the top of the element chain has been reached.</p></param>
		/// <returns>Context of the type requested</returns>
        /// <seealso cref="ValueList.GetContext(Type, bool)"/>
        /// <seealso cref="ValueList.OwnerContext"/>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
            // Return the appropriate ValueListItem if that's asked for
            if (type == null || typeof(ValueListItem) == type || typeof(ValueListItem).IsSubclassOf(type))
            {
                // A null type or a type that ValueListItem derives from is answered with the item
                // at this index.
                ValueList vl = this.OptionSetEmbeddableUIElement.GetValueList() as ValueList;
                if (vl != null)
                {
                    // An index outside the item list raises an exception, which is swallowed so
                    // the lookup falls back to the base context.
                    try
                    {
                        ValueListItem item = vl.ValueListItems[valueListIndex];
                        return item;
                    }
                    catch
                    { }
                }
            }
            else if (typeof(int) == type || typeof(Int64) == type)
                return this.valueListIndex;

			// Reached for any other type, and when the item could not be found.
			return base.GetContext (type, checkParentElementContexts);
		}
        #endregion Overridden Methods

		#region UIRole

		/// <summary>
		/// Returns the <b><see cref="Infragistics.Win.AppStyling.UIRole"/></b> instance associated with this element.
		/// </summary>
		/// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role name is the key the styling system uses for option set items.
				return this.GetUIRole( "OptionSetEditorItem" );
			}
		}


		#endregion
	}
}
