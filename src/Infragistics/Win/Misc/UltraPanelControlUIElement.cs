#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Shared;
using Infragistics.Win.Misc.CommonControls;
using Infragistics.Win.AppStyling;

#endregion Using Directives

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// An element that represents the panel control itself.
	/// </summary>
	public class UltraPanelControlUIElement : AutoScrollControlUIElement
	{
		#region Private Classes

		private enum ScrollBarChangeType
		{
			AddScrollBar,
			NoChange,
			RemoveScrollBar,
		}

		#endregion Private Classes

		#region Private Variables

		private UltraPanel panel;

		private bool wasShowingHorizontalScrollbarOnLastPosition;
		private bool wasShowingVerticalScrollbarOnLastPosition;
		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraPanelControlUIElement class with a UltraWinScrollBar.
		/// </summary>
		/// <param name="panel">Parent control.</param>
		public UltraPanelControlUIElement(UltraPanel panel) : base(panel, panel)
		{
			if (null == panel)
				throw new ArgumentNullException("panel");

			this.panel = panel;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region BorderStyle

		/// <summary>
		/// Returns the border style of the control.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.panel.BorderStyleResolved;
			}
		}

		#endregion BorderStyle

		#region InitAppearance

		/// <summary>
		/// Called to initialize the current element's appearance.
		/// </summary>
		/// <param name="appearance">The appearance to initialize.</param>
		/// <param name="requestedProps">Flags that indicate which properties are requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearancePropFlags borderMask;
			borderMask = AppearancePropFlags.BorderColor |
				AppearancePropFlags.BorderColor2 |
				AppearancePropFlags.BorderColor3DBase |
				AppearancePropFlags.BorderAlpha;

			// Only the border properties come from the panel at this level; the rest are held back
			// and handed to the base afterwards.
			AppearancePropFlags otherProps = requestedProps & ~borderMask;

			requestedProps &= borderMask;

			this.panel.ResolveAppearance(ref appearance, ref requestedProps);

			// The requested flags are rebuilt from what the panel left unresolved plus the
			// held-back properties.
			requestedProps |= otherProps;

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called to position the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// since the scrollbars are handled by the client area, we don't have to 
			// position any children here
			//
			UIElementsCollection elementsToDispose = this.childElementsCollection;
			// Old children, which are the scrollbar elements, are detached now and disposed in the
			// finally block after PositionScrollBars has had a chance to reuse them.
			this.childElementsCollection = null;
			

			UltraPanelClientArea clientArea = panel.ClientArea;
			Rectangle panelRect = this.RectInsideBorders; 
			Control defaultScrollBar = this.Control;
			ScrollBarLook scrollBarLook = this.panel.GetScrollBarLookIfAllocated();
            int scrollBarHeight = ScrollBarLook.GetHorizontalScrollBarHeightResolved(defaultScrollBar, scrollBarLook, panel.ComponentRole);
            int scrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(defaultScrollBar, scrollBarLook, panel.ComponentRole);

			// Without custom scrollbars the client area simply fills the area inside the borders.
			if (false == this.panel.ShouldDisplayCustomScrollbars)
			{
				clientArea.InternalSetSize(panelRect.Size);
			}
			else
			{  
				
				// Resizing the client area would otherwise dirty this element again while it is
				// being positioned.
				bool oldPreventDirty = this.panel.PreventDirtyOfControlElement;

				try
				{
					this.panel.PreventDirtyOfControlElement = true;
					Size clientAreaSize = panelRect.Size;

					// The first guess reuses last pass's scrollbars, so the loop usually ends on
					// its first run.
					if (this.wasShowingHorizontalScrollbarOnLastPosition)
						clientAreaSize.Height -= scrollBarHeight;
					
					if (this.wasShowingVerticalScrollbarOnLastPosition)
						clientAreaSize.Width -= scrollBarWidth;

					bool lastHorizontalScrollBarVisible = wasShowingHorizontalScrollbarOnLastPosition;
					bool lastVerticalScrollBarVisible = wasShowingVerticalScrollbarOnLastPosition;

					bool horizontalScrollbarVisible;
					bool verticalScrollbarVisible;

					// Showing one scrollbar shrinks the other dimension and can make the other bar
					// appear. Example: a 200x200 area with 16-pixel bars: a horizontal bar leaves
					// 200x184, which may now need a vertical bar, leaving 184x184. The loop
					// resizes until neither bar changes.
					while (true)
					{
						clientArea.InternalSetSize(clientAreaSize);

						horizontalScrollbarVisible = clientArea.IsHorizontalScrollbarVisible;
						verticalScrollbarVisible = clientArea.IsVerticalScrollbarVisible;

						// Any scrolling control should not be auto sized, but when a Zoom Panel was in autoscroll, 
						// this was entering an endless loop.
						if (clientArea.AutoScroll && this.Control is UltraZoomPanel)		
						{
							// For an auto-scrolling UltraZoomPanel, a bar whose scroll maximum
							// already fits in the panel is treated as hidden, so the two bars
							// cannot keep flipping and the loop always ends.
							if (horizontalScrollbarVisible && this.wasShowingHorizontalScrollbarOnLastPosition &&
								clientArea.HorizontalScroll.Maximum < panelRect.Width)
							{
								horizontalScrollbarVisible = false;
							}

							if (verticalScrollbarVisible && this.wasShowingVerticalScrollbarOnLastPosition &&
								clientArea.VerticalScroll.Maximum < panelRect.Height)
							{
								verticalScrollbarVisible = false;
							}
						}

						// Compare the old scrollbar state to the new state to determine if they changed.
						UltraPanelControlUIElement.ScrollBarChangeType verticalScrollBarChange = GetChangeType(lastHorizontalScrollBarVisible, horizontalScrollbarVisible);
						UltraPanelControlUIElement.ScrollBarChangeType horizontalScrollBarChange = GetChangeType(lastVerticalScrollBarVisible, verticalScrollbarVisible);

						// If neither of the scrollbars changed, then exit out of the loop
						if (verticalScrollBarChange == UltraPanelControlUIElement.ScrollBarChangeType.NoChange &&
							horizontalScrollBarChange == UltraPanelControlUIElement.ScrollBarChangeType.NoChange)
							break;

						switch (verticalScrollBarChange)
						{
							case UltraPanelControlUIElement.ScrollBarChangeType.AddScrollBar:
								clientAreaSize.Height -= scrollBarHeight;
								break;
							case UltraPanelControlUIElement.ScrollBarChangeType.RemoveScrollBar:
								clientAreaSize.Height += scrollBarHeight;
								break;
						}

						switch (horizontalScrollBarChange)
						{
							case UltraPanelControlUIElement.ScrollBarChangeType.AddScrollBar:
								clientAreaSize.Width -= scrollBarWidth;
								break;
							case UltraPanelControlUIElement.ScrollBarChangeType.RemoveScrollBar:
								clientAreaSize.Width += scrollBarWidth;
								break;
						}

						lastHorizontalScrollBarVisible = horizontalScrollbarVisible;
						lastVerticalScrollBarVisible = verticalScrollbarVisible;
					}
					
					// Saved to seed the next positioning pass.
					this.wasShowingHorizontalScrollbarOnLastPosition = horizontalScrollbarVisible;
					this.wasShowingVerticalScrollbarOnLastPosition = verticalScrollbarVisible;

					// Position the scrollbars
					//
					this.PositionScrollBars(clientArea, ref panelRect, this.wasShowingVerticalScrollbarOnLastPosition, this.wasShowingHorizontalScrollbarOnLastPosition, elementsToDispose);

					// Set the client area's new position
					clientArea.InternalSetLocation(panelRect.Location);
				}
				finally
				{
					this.panel.PreventDirtyOfControlElement = oldPreventDirty;

					if (null != elementsToDispose)
					{
						for (int i = 0; i < elementsToDispose.Count; i++)
						{
							UIElement element = elementsToDispose[i];

							if (null != element)
								element.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the previous and current visibility of one bar to whether room must be taken for it
		/// or given back.
		/// </summary>
		private static UltraPanelControlUIElement.ScrollBarChangeType GetChangeType(bool wasScrollBarVisible, bool isScrollBarVisible)
		{
			if (wasScrollBarVisible == isScrollBarVisible)
				return UltraPanelControlUIElement.ScrollBarChangeType.NoChange;

			return isScrollBarVisible ? UltraPanelControlUIElement.ScrollBarChangeType.AddScrollBar : UltraPanelControlUIElement.ScrollBarChangeType.RemoveScrollBar;
		}

		#endregion PositionChildElements

		#endregion Base Class Overrides
	}
}
