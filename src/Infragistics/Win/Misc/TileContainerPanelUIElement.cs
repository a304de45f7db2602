using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// The UI element for one tile container panel. It paints its background against the owning
    /// tile panel's display area, draws tile shadows after painting, and lays out empty tile and
    /// drop area slots only in the normal state.
    /// </summary>
    public class TileContainerPanelUIElement : ControlUIElementBase
    {
        /// <summary>
        /// The owning tile panel, not the container, is passed as the IUltraControl, so it must
        /// implement that interface or the cast throws.
        /// </summary>
        public TileContainerPanelUIElement(TileContainerPanel tileContainerPanel)
            : base(tileContainerPanel, tileContainerPanel.OwnerTilePanel)
        {
            this.tileContainerPanel = tileContainerPanel;
        }

        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // Unless the gradient is aligned to the element, simply use the default logic
            //
            if (drawParams.AppearanceData.BackGradientAlignment != GradientAlignment.Element)
            {
                base.DrawBackColor(ref drawParams);
                return;
            }

            // since we're continuing on to draw the gradient based on the tile area, we need
            // to offset the gradient bounds by the element's offset so they appear in the right
            // place.
            Point tppLocation = this.tileContainerPanel.Location;
            Rectangle displayRect = this.tileContainerPanel.OwnerTilePanel.DisplayRectangle;
            // Moves the rectangle into container coordinates. For example, a display rectangle at
            // (0,0) with the container at (20,30) becomes (-20,-30), so one gradient spans the
            // whole tile area.
            displayRect.Offset(-tppLocation.X, -tppLocation.Y);

            drawParams.DrawBackColor( ref drawParams.AppearanceData, displayRect, drawParams.InvalidRect, this.Enabled );
        }
    
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
            // For the background image we need to make sure that the origin is set to the associated
            // rect of the whole tile area so that it is drawn properly across the whole tile area.
            //
            if (drawParams.AppearanceData.ImageBackgroundOrigin != ImageBackgroundOrigin.Container)
            {
                base.DrawImageBackground(ref drawParams);

                return;
            }

            // We should be passing in the DisplayRectangle of the TilePanel here.
            drawParams.DrawImageBackground(ref drawParams.AppearanceData, this.tileContainerPanel.OwnerTilePanel.DisplayRectangle, drawParams.InvalidRect, this.Enabled);
        }

        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            Color bgColor = this.tileContainerPanel.OwnerTilePanel.BackColor;

            // When the panel's back color is translucent, the container paints no back color or
            // gradient of its own, so whatever lies behind the panel shows through.
            if (bgColor.A < 255)
            {
                // We need to restrict this
                if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                {
                    appearance.BackColor = Color.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }

                // We need to restrict this
                if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle)
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }
            }
            // Only the flags still set after the overrides above reach the panel's resolver.
            this.tileContainerPanel.OwnerTilePanel.ResolveAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Method used to draw the shadows for the child elements.
        /// </summary>
        /// <param name="defaultDrawParams">The UIElementDrawParams.</param>
        protected override void OnAfterDraw(ref Infragistics.Win.UIElementDrawParams defaultDrawParams)
        {
            // The base drawing runs first, so the shadows land on top of what it painted.
            base.OnAfterDraw(ref defaultDrawParams);

            // Screen coordinates allow comparison with tiles whose parent is not this container.
            Rectangle screenBounds = this.tileContainerPanel.RectangleToScreen(this.tileContainerPanel.ClientRectangle);
            TileCollection allTiles = this.tileContainerPanel.OwnerTilePanel.Tiles;

            int numTiles = allTiles.Count;
            for (int i = 0; i < numTiles; i++)
            {
                UltraTile tile = allTiles[i];
                if (tile.Visible == true && tile.SettingsResolved.ShowTileShadow)
                {
                    // A tile is shadowed here if it matches this container's state, or if it is
                    // currently hosted directly on the tile panel.
                    if ((tile.State == this.tileContainerPanel.ContainerState) || (this.tileContainerPanel.OwnerTilePanel.Controls.Contains(tile)))
                    {
						// Only show the shadow when the element is actually in view!
						// There are a few reasons why the element might be visible yet still not
						// be in view:
						//	1) Performance (doesn't scroll until the tab is selected)
						//	2) If the parent panel is clipping it.
						Rectangle tileScreenBounds = tile.RectangleToScreen(tile.ClientRectangle);

						if (tileScreenBounds.IntersectsWith(screenBounds))
						{
							Rectangle tileBounds = tile.Bounds;

							// If the element isn't actually added to the container panel, it's temporarily being shown
							// on top of it (like when the x is clicked), so the element and container panel bounds are 
							// not relateive, so adjust that.
							if (false == this.tileContainerPanel.Controls.Contains(tile))
								tileBounds = this.tileContainerPanel.RectangleToClient(tileScreenBounds);

							DrawUtility.DrawBorderShadow(defaultDrawParams.Graphics, defaultDrawParams.InvalidRect, tileBounds,
							Color.Black, 128, 0, 4);
						}
                    }
                }
            }
        }



		/// <summary>
		/// Method used to position the empty tile areas and drop area.
		/// </summary>
        protected override void PositionChildElements()
        {
            // The old children are set aside so that matching instances can be reused instead of
            // allocated on every pass.
            UIElementsCollection oldElements = this.childElementsCollection;
            // Because of this reset, a container that is not in the normal state ends the pass
            // with no child elements.
            this.childElementsCollection = null; //reset

            //empty tile areas and dropArea should only be painted in normal mode
            if (this.tileContainerPanel.ContainerState == TileState.Normal)
            {
                // get the empty tile areas for the tile container
                List<Rectangle> emptyTileAreas = this.tileContainerPanel.OwnerTilePanel.EmptyTileAreasBounds;
                for (int i = 0; i < emptyTileAreas.Count; i++)
                {
                    EmptyTileAreaUIElement emptyTileAreaElement =
                        (EmptyTileAreaUIElement)ExtractExistingElement(oldElements, typeof(EmptyTileAreaUIElement), true);

                    if (emptyTileAreaElement == null)
                        emptyTileAreaElement = new EmptyTileAreaUIElement(this);

                    emptyTileAreaElement.Rect = emptyTileAreas[i];
                    this.ChildElements.Add(emptyTileAreaElement);
                }

                Rectangle dropArea = this.tileContainerPanel.OwnerTilePanel.DropAreaBounds;
                // An empty rectangle means there is no drop area to show.
                if (!dropArea.IsEmpty)
                {
                    DropAreaUIElement dropAreaElement =
                        (DropAreaUIElement)ExtractExistingElement(oldElements, typeof(DropAreaUIElement), true);

                    if (dropAreaElement == null)
                        dropAreaElement = new DropAreaUIElement(this);
                  
                    dropAreaElement.Rect = dropArea;
                    this.ChildElements.Add(dropAreaElement);
                }
            }
        }

        #region UIRole 

        /// <summary>
		/// Returns the UIRole instance for this UIElement.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the return value is null then the element does not have any ui role and doesn't take any of the attributes of the ui role object into consideration while setting the properties.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			// Uses the owning panel's main role, so app styling treats the container like the
			// panel itself.
			get { return this.tileContainerPanel.OwnerTilePanel.MainRole; }
		}			
		#endregion //UIRole

        private TileContainerPanel tileContainerPanel = null;
    }
}
