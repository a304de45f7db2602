/*
 * Draws the tile panel's control area as an auto-scroll UI element whose border style, UI role and
 * appearance all come from the owning UltraTilePanel. After the normal drawing pass, and only
 * while the panel is changing modes, it paints shadows under the visible tiles. Child positioning
 * discards the current child elements and lays out scrollbars for the Normal and then the Large
 * tile container. Elements left over in the previous child collection are disposed once that work
 * finishes.
 */
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
    public class UltraTilePanelControlUIElement : Infragistics.Win.Misc.CommonControls.AutoScrollControlUIElement
    {
        private UltraTilePanel tilePanel;

        public UltraTilePanelControlUIElement(UltraTilePanel tilePanel)
            : base(tilePanel, tilePanel)
        {
            this.tilePanel = tilePanel;
        }

        #region UltraTilePanelControlUIElement

		#region BorderStyle

        /// <summary>
        /// Delegated to the panel, so changing the panel's resolved border style changes this
        /// element's border without any state kept here.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return this.tilePanel.BorderStyleResolved; }
        }

		#endregion //BorderStyle

		#region DrawBackColor

        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            base.DrawBackColor(ref drawParams);
        }

		#endregion //DrawBackColor

		#region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The panel resolves its appearance before the base class runs, so the base sees the
            // same appearance and flags after the panel has worked on them.
            this.tilePanel.ResolveAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        } 

        #endregion //InitAppearance

		#region OnAfterDraw

        protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
        {
            base.OnAfterDraw(ref defaultDrawParams); 

            // Shadows belong only to the Normal-to-Large transition; outside it, drawing stops
            // after the base pass.
            if (!this.tilePanel.IsInModeChangeOperation)
                return;

            // Draw tile shadows during the switch from normal state to large
            TileCollection tiles = this.tilePanel.Tiles;

            for (int i = 0; i < tiles.Count; i++)
            {
                UltraTile tile = tiles[i];

                if (tile.Visible && tile.SettingsResolved.ShowTileShadow)
                {
                    Rectangle rect = tile.Bounds;

                    // Tiles outside the panel's client rectangle are skipped, so only tiles that
                    // can appear on screen get a shadow.
                    if (rect.IntersectsWith(this.tilePanel.ClientRectangle))
                    {
                        DrawUtility.DrawBorderShadow(
                            defaultDrawParams.Graphics,
                            defaultDrawParams.InvalidRect,
                            tile.Bounds,
                            Color.Black,
                            128,
                            0,
                            4);
                    }
                }
            }
        }	

		#endregion //OnAfterDraw

		#region PositionChildElements
        
        protected override void PositionChildElements()
        {
            // The existing children are detached before positioning so that the scrollbar passes
            // start from an empty collection; the old collection is handed to them for reference.
            UIElementsCollection oldElements = this.childElementsCollection;
            this.childElementsCollection = null;

            try
            {
                // The Normal container is handled before the Large one; each call returns early if
                // its container is hidden.
                this.PositionContainerScrollbars(TileState.Normal, oldElements);
                this.PositionContainerScrollbars(TileState.Large, oldElements);
            }
            finally
            {
                if (oldElements != null)
                {
                    // Runs in the finally block, so elements still in the old collection are
                    // disposed even if positioning throws.
                    for (int i = 0; i < oldElements.Count; i++)
                    {
                        UIElement element = oldElements[i];

                        if (element != null)
                            element.Dispose();
                    }
                }
            }
        } 

		#endregion //PositionChildElements
        
		#region UIRole

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.tilePanel.MainRole; }
        }

        #endregion //UIRole

        #endregion //UltraTilePanelControlUIElement

		#region Private Methods

		#region PositionContainerScrollbars

        private void PositionContainerScrollbars(TileState state, UIElementsCollection oldElements)
        {
            TileContainerPanel container = this.tilePanel.GetTileContainer(state);

            // Nothing is positioned for a container that is not full trust or not visible.
            if (container.IsFullTrust == false || container.Visible == false)
                return;

            Rectangle containerRect = this.tilePanel.GetContainerRectangle(state);

            // Without custom scrollbars, the container is only resized to its computed rectangle
            // and no scrollbar elements are created.
            if (this.tilePanel.ShouldDisplayCustomScrollbars == false)
            {
                // We will also need to update the container size here to force a full relayout of its contents
                container.InternalSetSize(containerRect.Size);
                return;
            }

            // The previous flag value is saved and restored in the finally block, so a nested call
            // or an exception never leaves dirtying suppressed.
            bool oldPreventDirty = this.tilePanel.PreventDirtyOfControlElement;

            try
            {
                this.tilePanel.PreventDirtyOfControlElement = true;

                bool verticalScrollbarVisible, horizontalScrollbarVisible;
                this.tilePanel.AreScrollBarsVisible(state, out verticalScrollbarVisible, out horizontalScrollbarVisible);

                // The rectangle is passed by reference, and the location that PositionScrollBars
                // leaves in it is the one the container is moved to.
                PositionScrollBars(container, ref containerRect, horizontalScrollbarVisible, verticalScrollbarVisible, oldElements);

                // Only the location is applied here; the size is set only on the
                // no-custom-scrollbars path above.
                container.InternalSetLocation(containerRect.Location);
            }
            finally
            {
                this.tilePanel.PreventDirtyOfControlElement = oldPreventDirty;
            }
        } 

        #endregion //PositionContainerScrollbars

        #endregion //Private Methods
    }
}
