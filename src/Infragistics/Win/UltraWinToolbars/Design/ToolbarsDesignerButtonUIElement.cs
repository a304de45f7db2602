using Infragistics.Win;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Abstract base class for button UIElements in the ToolbarsDesigner
	/// </summary>
	public abstract class ToolbarsDesignerButtonUIElement : ImageAndTextButtonExUIElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a <see cref="ToolbarsDesignerButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element</param>
		protected ToolbarsDesignerButtonUIElement(UIElement parent) : base( parent )
		{
		}
		#endregion // Constructor

		#region Base class overrides

		// Similar to the ButtonExUIElement, the button appearance needs to be resolved 
		// from the style.
		//
		/// <summary>
		/// Resolves the default appearance to use for the element.
		/// </summary>
		/// <param name="appearance">Appearance structure to initialize</param>
		/// <param name="requestedProps">The properties being queried</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The designer button appearance is resolved only when hosted in a dock area that has
            // a toolbars manager.
            UltraToolbarsDockArea dockArea = this.Control as UltraToolbarsDockArea;

            if (dockArea != null && dockArea.ToolbarsManager != null)
            {
                // Applied before the base call, so the designer values fill the requested
                // properties first.
                UltraToolbarsManager.ResolveDesignerButtonAppearance(ref appearance, ref requestedProps);
            }

			// now let the parent do whatever it needs to.
			base.InitAppearance (ref appearance, ref requestedProps);
		}

		// The design-time buttons cannot be pressed since we cannot hide
		// and reshow them in a short span of time. We should always set the 
		// MouseOver flag so they remain highlighted during the click.
		//
		/// <summary>
		/// Positions the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// MouseOver is forced on every layout so the button stays highlighted and is never
			// drawn pressed.
			this.ButtonState |= UIElementButtonState.MouseOver;

			base.PositionChildElements();
		}
		#endregion // Base class overrides
	}
}
