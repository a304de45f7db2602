using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

using Button = Infragistics.Win.ButtonUIElement;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	///	The UID for the UltraDateTimeEditor.
	/// </summary>
	public class UltraDateTimeEditorUIElement : ControlUIElementBase
	{
		/// <summary>
		/// This tracks the mouse over this element alone; IsMouseOverElement uses it only when
		/// there is no embeddable child.
		/// </summary>
		bool mouseOver = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ultraDateTimeEditor"></param>
		public UltraDateTimeEditorUIElement(UltraDateTimeEditor ultraDateTimeEditor) : base(ultraDateTimeEditor, ultraDateTimeEditor){ }


		#region Base class overrides

		#region PositionChildElements

		/// <summary>
		/// Create's the embeddable UIElement and adds it to the childElementCollection.
		/// </summary>
		protected override void PositionChildElements() 
		{
			// Make a local variable for casting.
			UltraDateTimeEditor UTEC = this.Control as UltraDateTimeEditor;

			// Store a temp copy of the childElementsCollection then set the property 
			// to null to reset it.  
			UIElementsCollection uIElements = this.childElementsCollection;
			// The old collection is kept in uIElements so its existing DateTimeEditorUIElement can
			// be reused rather than created again.
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			// Pull any existing DateTimeEditorUIElement from the temp childElementsCollection.
			DateTimeEditorUIElement childElement = (DateTimeEditorUIElement)UIElement.ExtractExistingElement(uIElements, typeof(DateTimeEditorUIElement), true);

			// Get the actual element.
			DateTimeEditorUIElement element = UTEC.DateTimeEditor.GetEmbeddableElement(this, UTEC.Owner, UTEC, true, false, true, childElement) 
													as DateTimeEditorUIElement;
            
			// Set the rect of the child element to the rect inside the borders.
			element.Rect = this.RectInsideBorders;
            
			// Actually add the UIElement to the childElementCollection.
			this.ChildElements.Add(element);
		} // End PositionChildElement()

		#endregion // PositionChildElements


		#region InitAppearance

		/// <summary>
		/// Appearance initialization used by other methods.
		/// </summary>
		/// <param name="appearance">An 'AppearanceData' object to resolve.</param>
		/// <param name="requestedProps">A flag for the requested propeties to resolve.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The control's appearance is applied first, so the base class only fills in
			// properties it leaves unset.
			UltraDateTimeEditor control = (UltraDateTimeEditor)this.Control;

			// Initialize the appearance with the control level appearance.
			control.ResolveAppearance(ref appearance, ref requestedProps);

			// Initialize the appearance for the control element.
			base.InitAppearance(ref appearance, ref requestedProps);
		}	// End InitAppearance()

		#endregion InitAppearance


		#region OnPreMouseDown, OnMouseEnter, OnMouseLeave

		/// <summary>
		/// Called to notify a control of a left button press.
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns></returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			return base.OnPreMouseDown(ref msgInfo);
		}	// End OnPreMouseDown()

		/// <summary>
		/// OnMouseEnter
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// The flag is set before the dirty call so that a redraw during that call sees the
			// mouse as over the element.
			this.mouseOver = true;
			UltraDateTimeEditor control = this.Control as UltraDateTimeEditor;
			// Children are rebuilt only when their look depends on hover: buttons shown on mouse
			// enter, or an always-in-edit-mode editor whose active state follows the mouse.
			if ( control.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter ||
					control.SpinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter ||
					control.AlwaysInEditMode)
			{
				this.DirtyChildElements();
			}

			base.OnMouseEnter();
		}	// End OnMouseEnter()

		/// <summary>
		/// OnMouseLeave
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// This mirrors OnMouseEnter, so the buttons shown on hover are removed again when the
			// mouse leaves.
			this.mouseOver = false;
			UltraDateTimeEditor control = this.Control as UltraDateTimeEditor;
			if ( control.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter ||
				control.SpinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter ||
				control.AlwaysInEditMode)
			{
				this.DirtyChildElements();
			}

			base.OnMouseLeave();
		}	// End OnMouseLeave()

		#endregion // OnPreMouseDown, OnMouseEnter, OnMouseLeave


		#region BorderStyle

		/// <summary>
		/// The borderstyle for the UltraDateTimeEditorUIElement is always none.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The control's border comes from the embedded editor element; a border here would
			// draw a second frame.
			get{return UIElementBorderStyle.None;}
		}	// End BorderStyle

		#endregion BorderStyle


		#region BorderSides

		/// <summary>
		/// Auto-generated BorderSides-setter
		/// </summary>
		public override Border3DSide BorderSides
		{
			get{return Border3DSide.All;}
		}

		#endregion BorderSides

		/// <summary>
		/// Should display drop down
		/// </summary>
		internal bool ShouldDisplayDropdown
		{
			get
			{
				UltraDateTimeEditor ditc = this.Control as UltraDateTimeEditor;
				// With OnMouseEnter, the button also shows in edit mode, and always in design mode
				// so it can be seen while laying out the form.
				if ( ditc.DropDownButtonDisplayStyle == ButtonDisplayStyle.Always )
					return true;
				if ( ditc.DropDownButtonDisplayStyle == ButtonDisplayStyle.Never )
					return false;
				if ( ditc.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && 
							( this.IsMouseOverElement || ditc.DateTimeEditor.IsInEditMode ) )
					return true;
				if ( ditc.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && 
							( this.IsMouseOverElement == false && 
							ditc.DateTimeEditor.IsInEditMode == false &&
							ditc.IsDesignMode == true ) )
					return true;

				return false;
			}	// End ShowDropdown
		}	// End ShowDropdown()

		/// <summary>
		/// Should display spinner buttons
		/// </summary>
		internal bool ShouldDisplaySpinButtons
		{
			get
			{
				UltraDateTimeEditor ditc = this.Control as UltraDateTimeEditor;
				// The spin buttons follow the same rules as the drop-down button, driven by
				// SpinButtonDisplayStyle.
				if ( ditc.SpinButtonDisplayStyle == ButtonDisplayStyle.Always )
					return true;
				if ( ditc.SpinButtonDisplayStyle == ButtonDisplayStyle.Never )
					return false;
				if ( ditc.SpinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && 
					( this.IsMouseOverElement || ditc.DateTimeEditor.IsInEditMode ) )
					return true;
				if ( ditc.SpinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && 
					( this.IsMouseOverElement == false && 
					ditc.DateTimeEditor.IsInEditMode == false &&
					ditc.IsDesignMode == true ) )
					return true;

				return false;

			}	// End ShowDropdown
		}	// End ShowDropdown()


		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{ 
				return StyleUtils.GetRole( this.GetComponentRole(), StyleUtils.Role.UltraDateTimeEditor );
			}
		}

		#endregion

		#endregion

		#region Private Properties

		/// <summary>
		/// Indicates if the mouse is over this element (or its embedable element)
		/// </summary>
		internal bool IsMouseOverElement
		{
			get
			{
				// The embeddable child's hot tracking wins over this element's flag, because the
				// child covers the whole inside area.
				if (null != this.EmbeddableElement)
					return this.EmbeddableElement.IsHotTracking;
				else
					return mouseOver;
			}
		}

		/// <summary>
		/// Returns the embedable element
		/// </summary>
		internal EmbeddableUIElementBase EmbeddableElement
		{
			// This walks the descendants on every call, so it returns null until
			// PositionChildElements has run.
			get{ return this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;}
		}

		#endregion

		/// <summary>
		/// Left empty so that only the embedded element paints the background.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// don't do anything
		}
		
		#region BUG FIX - DateTimeEditor RightToLeft Property
		
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			// The value is always taken from the control, so the layout follows the control's
			// right-to-left setting.
			get
			{
				// Return the UltraDateTimeEditor's RightToLeft 
				return this.Control.RightToLeft;
			}
		}

		#endregion
	} // End UltraDateTimeEditorUIElement()
}
