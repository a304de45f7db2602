using System;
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
    /// The caption UI element.
    /// </summary>
    public class TileCaptionUIElement : Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileCaptionUIElement"/> class
        /// </summary>
        /// <param name="parent">The parent for the UIElement</param>
        public TileCaptionUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// InitAppearance
        /// </summary>
        /// <param name="appearance">The Appearance object.</param>
        /// <param name="requestedProps">Flags that determine which properties to retrieve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Read once for this call. When there is no tile, the header appearance is skipped and
            // only the base resolution applies.
            UltraTile tile = this.Tile;
            // resolve the appearance we need from the tile
            if (tile != null)
            {
                tile.SettingsResolved.ResolveHeaderAppearance(ref appearance, ref requestedProps);
            }
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// For internal purpose current tile
        /// </summary>
        internal UltraTile Tile 
        {
        	get
			{
				// Found through the element's context, so it reflects whichever tile hosts this
				// caption.
				return (UltraTile)this.GetContext(typeof(UltraTile));
			}
        }
    }
}
