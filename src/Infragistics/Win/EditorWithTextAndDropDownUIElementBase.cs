using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The element of a text editor with a drop down: the text element of <see cref="EditorWithTextUIElement"/>
	/// with a drop down button at the side the editor aligns its button to, when the element shows
	/// it, and (for a subclass that asks) elements of its own placed before the text.
	/// </summary>
	public class EditorWithTextAndDropDownUIElementBase : EditorWithTextUIElement, ISupportsActiveBorders
	{
		/// <summary>When a subclass's own elements are placed: before the text element takes the rest.</summary>
		protected enum ChildElementPhase
		{
			BeforeTextElement
		}

		/// <summary>Creates the element.</summary>
		public EditorWithTextAndDropDownUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		/// <summary>The side the drop down button stands on.</summary>
		internal protected virtual ButtonAlignment ButtonAlignment
		{
			get { return ButtonAlignment.Right; }
		}

		/// <summary>True if the element shows the drop down button: when it shows the edit elements.</summary>
		protected virtual bool IncludeDropDownButton
		{
			get { return this.IncludeEditElements; }
		}

		/// <summary>True if the subclass places elements of its own (see PositionElements).</summary>
		protected virtual bool InvokePositionElements
		{
			get { return false; }
		}

		/// <summary>The drop down button: the one among the old elements, else a new one.</summary>
		protected virtual EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton(UIElementsCollection oldElements)
		{
			EditorWithTextBaseDropDownButtonUIElement button = (EditorWithTextBaseDropDownButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithTextBaseDropDownButtonUIElement), true);
			if (button == null)
				button = new EditorWithTextBaseDropDownButtonUIElement(this);
			return button;
		}

		/// <summary>Merges the default appearance of the drop down button; none by default.</summary>
		protected virtual void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
		}

		#region ISupportsActiveBorders Members

		// The drop down button draws by these (its style by the display style, its borders active while the
		// mouse is over the editor, its appearance resolved through the editor element).

		EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
		{
			get { return this.Owner.GetDisplayStyle(this.OwnerContext); }
		}

		bool ISupportsActiveBorders.IsMouseOver
		{
			get { return this.IsMouseOver; }
		}

		Color ISupportsActiveBorders.BackColor
		{
			get
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;
				this.InitAppearance(ref appData, ref requestedProps);
				return appData.BackColor;
			}
		}

		/// <summary>
		/// The button's appearance: the role's defaults, the owner's button appearance, the role, and the default
		/// button appearance where the owner set none.
		/// </summary>
		void ISupportsActiveBorders.ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, UIRole role, RoleState roleState)
		{
			EmbeddableEditorOwnerBase owner = this.Owner;
			object ownerContext = this.OwnerContext;

			ResolutionOrderInfo resInfo = StyleUtilities.GetResolutionOrder(owner, ownerContext);

			StyleUtilities.ResolveAppearance(true, resInfo, role, ref appData, ref requestedProps, roleState);

			bool customizedAppearance = owner.ResolveAppearance(ownerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking);

			StyleUtilities.ResolveAppearance(false, resInfo, role, ref appData, ref requestedProps, roleState);

			if (!customizedAppearance)
				this.ApplyDefaultButtonAppearance(ref appData, ref requestedProps);
		}

		#endregion // ISupportsActiveBorders Members

		/// <summary>
		/// Places the subclass's own elements in the work area for the phase and returns what is
		/// left of it.
		/// </summary>
		protected virtual Rectangle PositionElements(Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements)
		{
			return workRect;
		}

		/// <summary>
		/// Places the drop down button at its side of the client area (taking its width from it),
		/// then lets the subclass place its own elements.
		/// </summary>
		protected override ICollection CreateEditorElements(ref Rectangle clientRect, UIElementsCollection oldElements)
		{
			List<UIElement> elements = null;
			if (this.IncludeDropDownButton && clientRect.Width > 0)
			{
				EditorWithTextBaseDropDownButtonUIElement button = this.CreateDropDownButton(oldElements);
				int width = Math.Min(clientRect.Width, EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth(this.Owner.GetDisplayStyle(this.OwnerContext), this));
				Rectangle buttonRect = clientRect;
				buttonRect.Width = width;
				if (this.ButtonAlignment == ButtonAlignment.Left)
					clientRect.X += width;
				else
					buttonRect.X = clientRect.Right - width;
				clientRect.Width -= width;
				button.Rect = buttonRect;
				elements = new List<UIElement>();
				elements.Add(button);
			}

			if (this.InvokePositionElements)
				clientRect = this.PositionElements(clientRect, ChildElementPhase.BeforeTextElement, oldElements);

			return elements;
		}
	}
}
