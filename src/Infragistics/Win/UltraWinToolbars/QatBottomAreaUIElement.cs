using System;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Drawing.Drawing2D;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UIElement hosting the quick access toolbar below the ribbon.
    /// </summary>
    public class QatBottomAreaUIElement : UIElement
    {
        #region Infrastructure



        /// <summary>
        /// Created only by the ribbon area element. The ribbon itself is found later through the
        /// element context, so it can be missing while the element exists.
        /// </summary>
        internal QatBottomAreaUIElement(RibbonAreaUIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Null when no Ribbon is in the context chain. Every override below falls back to base
        /// behaviour in that case.
        /// </summary>
        private Ribbon Ribbon
        {
            get
            {
                return this.GetContext(typeof(Ribbon)) as Ribbon;
            }
        }
        #endregion Infrastructure

        #region Overrides

        #region Border Style


        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                {
                    return ribbon.Metrics.QatBottomAreaBorderStyle;
                }
                return base.BorderStyle;
            }
            set
            {
                // The border style always comes from the ribbon metrics, so setting it is rejected
                // rather than silently ignored.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the border sides.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                {
                    return ribbon.Metrics.QatBottomAreaBorderSides;
                }
                return base.BorderSides;
            }
        }





        #endregion Border Style

        #region InitAppearance

        /// <summary>
        /// Used to initialize the appearance.
        /// </summary>
        /// <param name="appearance">The appearance data to initialize</param>
        /// <param name="requestedProps">The properties that should be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Ribbon ribbon = this.Ribbon;

            if (ribbon != null)
            {
                // The ribbon resolves its values first. Base only fills the properties still
                // requested, so ribbon values take precedence.
                ribbon.ResolveQatBottomAreaAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The existing toolbar element is pulled out before the clear so that it is reused
            // instead of being rebuilt on every layout pass.
            ToolbarUIElement existingToolbarElement = UIElement.ExtractExistingElement(this.childElementsCollection, typeof(ToolbarUIElement), true) as ToolbarUIElement;

            this.ChildElements.Clear();

            Ribbon ribbon = this.Ribbon;
            // Without a ribbon container no toolbar element is added, and the area stays empty.
            if (ribbon != null && ribbon.RibbonContainer != null)
            {
                if (existingToolbarElement == null)
                    existingToolbarElement = new ToolbarUIElement(this, ribbon.QuickAccessToolbar, ribbon.RibbonContainer);
                else
                    existingToolbarElement.InitializeElement(ribbon.QuickAccessToolbar);

                // The QAT width is adjusted before the rect is assigned, so the toolbar lays out
                // with the adjusted width.
                ribbon.Metrics.AdjustQatWidthIfNecessary();

                existingToolbarElement.Rect = this.RectInsideBorders;

                ToolbarStyle styleResolved = this.Ribbon.ToolbarsManager.StyleResolved;

                // For the Office 2007, 2010 and 2013 styles the toolbar fills the whole element,
                // borders included. Other styles keep the inside-borders rect set above.
                switch (styleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        existingToolbarElement.Rect = this.Rect;
                        break;
                }

                this.ChildElements.Add(existingToolbarElement);
            }
        }
        #endregion PositionChildElements

        #region UIRole
        /// <summary>
        /// Returns the ui role to be used for styling. By default from the element <see cref="UIElement.Control"/>
        /// is returned. Derived classes should override this and base the value for the role based on
        /// the element's type.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                Ribbon r = this.Ribbon;

                if (null == r)
                    return null;

                return StyleUtils.GetRole(r.ToolbarsManager, StyleUtils.Role.QuickAccessToolbarBottom);
            }
        } 
        #endregion //UIRole

        #endregion Overrides
    }
}
