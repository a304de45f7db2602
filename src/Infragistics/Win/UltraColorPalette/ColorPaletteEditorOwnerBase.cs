/*
 * Supplies the shared behavior for owners that host embeddable editors inside an
 * UltraColorPalette, each holding the palette and reporting it as the control and as the source of
 * design mode. Focus is tracked through the palette's main UI element: a mouse-down on an editor
 * element records it as ElementWithFocus, and ShouldDrawFocus later draws focus for the owner's
 * element only when it matches that record. Tab is reported as mapped for every element.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraColorPalette.UIElements;

namespace Infragistics.Win.UltraColorPalette
{
	#region ColorPaletteEditorOwnerBase
		internal abstract class ColorPaletteEditorOwnerBase : EmbeddableEditorOwnerBase
		{
			private UltraColorPalette colorPalette;
			/// <summary>
			/// Starts at -1 until a caller assigns an index through TabIndex.
			/// </summary>
			private int tabIndex = -1;

			public ColorPaletteEditorOwnerBase(UltraColorPalette colorPalette)
			{
				this.colorPalette = colorPalette;
			}

			public UltraColorPalette ColorPalette
			{
				get { return this.colorPalette; }
			}

			public UltraColorPaletteUIElement ColorPaletteControlUIElement
			{
				get { return this.ColorPalette.UIElement; }
			}

			internal int TabIndex
			{
				get { return this.tabIndex; }
				set { this.tabIndex = value; }
			}


			#region DesignMode

			public override bool DesignMode
			{
				get { return this.colorPalette.IsDesignMode; }
			}

			#endregion //DesignMode

			#region GetControl

			public override Control GetControl(object ownerContext)
			{
				return this.colorPalette;
			}

			#endregion //GetControl

			#region IsKeyMapped

			public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
			{
				// Tab is claimed before the base is consulted, whatever the element.
				if (keyData == Keys.Tab)
					return true;

				return base.IsKeyMapped(keyData, element);
			}

			#endregion //IsKeyMapped

			#region OnEditorMouseDown

			public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
			{
				base.OnEditorMouseDown(embeddableElem, e);
				// The base handler runs first, then the clicked element becomes the palette's
				// focused element, which ShouldDrawFocus compares against.
				this.ColorPaletteControlUIElement.ElementWithFocus = embeddableElem;
			}

			#endregion //OnEditorMouseDown

			#region ShouldDrawFocus

			public override bool ShouldDrawFocus(object ownerContext)
			{
				EmbeddableUIElementBase element = this.GetEditorElement(ownerContext);

				// The null test stops a missing editor element from matching an ElementWithFocus
				// that is also null.
				if (element != null && element == this.ColorPaletteControlUIElement.ElementWithFocus)
					return true;

				return base.ShouldDrawFocus(ownerContext);
			}

			#endregion //ShouldDrawFocus
		}
		#endregion //ColorPaletteEditorOwnerBase
}
