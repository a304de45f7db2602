using Infragistics.Win.AppStyling;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win.Notifications
{
    public class NotificationUIElement : TextUIElement
    {
        public NotificationUIElement(UIElement parent, INotificationBadgeProvider notificationProvider)
            : base(parent, string.Empty)
        {
            // The provider must be stored here because InitAppearance, BorderStyle and UIRole
            // dereference it with no null check.
            this.Initialze(notificationProvider);
        }

        private const int SHADOW_DEPTH = 2;

        private bool willDrawShadow;

        /// <summary>
        /// Returns true if NotificationUIElement added as a child of the specified 'parent' element, else false.
        /// </summary>
        public static bool AddNotificationUIElementIfPossible(UIElement parent, INotificationBadgeProvider notificationProvider)
        {
            /*
             * Calling NotificationUIElement.GetDescendantFromClassType to get an existing notification element (provided one is present)
             * might cause a recursive call into NotificationUIElement.AddNotificationUIElementIfPossible (via ICollection.Contains). This
             * happens because NotificationUIElement.GetDescendantFromClassType reads the Notification property which ends up calling
             * this method again as the notification has not been set yet for the NotificationUIElement - which sets it.
             * 
             * Therefore a check needs to be made here to exit out of such recursive calls. This is done by a 'parentsInAddNotificationUIElementIfPossible'
             * collection, which is removed from, in a finally block.
             * 
             */
            if (NotificationUIElement.parentsInAddNotificationUIElementIfPossible.Contains(parent))
                return false;

            // The Contains check is placed before the try on purpose: a re-entrant call returns
            // without running the finally, so it does not remove the parent while the outer call
            // is still working.
            try
            {
                NotificationUIElement.parentsInAddNotificationUIElementIfPossible.Add(parent);

                if (null == notificationProvider ||
                    null == notificationProvider.NotificationBadgeSettingsResolved)
                    return false;

                // check Visibility - short circuit in case it's set to Never
                NotificationBadgeVisibility visibility = notificationProvider.NotificationBadgeSettingsResolved.Visibility;

                // Only Never is rejected here; NonNullOrEmpty is checked below once the image and
                // text are known.
                switch (visibility)
                {
                    case NotificationBadgeVisibility.Never:
                        return false;
                }

                // Get the image and metrics of the image and text.
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requestedProperties = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.ImageBackground
                    | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout
                    | AppearancePropFlags.FontSize;
                notificationProvider.NotificationBadgeSettingsResolved.ResolveAppearance(ref appearance, ref requestedProperties);

                // Either image is enough to count as content for NonNullOrEmpty visibility.
                bool hasNonNullNonEmptyImage = appearance.Image != null || appearance.ImageBackground != null;

                bool hasNonNullNonEmptyText = String.IsNullOrEmpty(notificationProvider.NotificationBadgeText) == false;

                // if DisplayPolicy == NonEmptyOrNull then if node does not have both, image & text - just return from here
                if (visibility == NotificationBadgeVisibility.NonNullOrEmpty && (hasNonNullNonEmptyImage == false && hasNonNullNonEmptyText == false))
                    return false;

                Rectangle rect = notificationProvider.GetNotificationBadgeBounds();

                // get the bounds (parent-client-area-relative) for NotificationBadgeUIElement. Provider can specify its
                // own rectangle - if not specified then just fallback to the parent element's rect

                // if rects are not set fallback to the parent's rect
                if (Rectangle.Empty == rect)
                    rect = parent.Rect;

                // get or create a child notification element
                NotificationUIElement element = UIElement.ExtractExistingElement(parent.ChildElements, typeof(NotificationUIElement), true) as NotificationUIElement;

                // An existing element is pulled out of the old child list and re-added below, so
                // the parent ends up with one badge, not one per render.
                if (element == null)
                {
                    element = new NotificationUIElement(parent, notificationProvider);
                }
                else
                {
                    // set fields/properties back to their proper values (element is being re-used from last render and might 
                    // have the values from the last frame).
                    element.Initialze(notificationProvider);
                }

                // The rect is set before willDrawShadow is updated, but both are set before the
                // element is added, so drawing sees consistent values.
                element.Rect = CalculateNotificationRect(rect, notificationProvider.NotificationBadgeSettingsResolved, parent, appearance);

                // Set on every call because a reused element may still hold the shadow flag from
                // the previous render.
                element.willDrawShadow = notificationProvider.NotificationBadgeSettingsResolved.DisplayShadow == DefaultableBoolean.True;

                // finally add the element
                parent.ChildElements.Add(element);

                return true;
            }
            finally
            {
                // Always runs, including on the early returns, so the parent is never left marked
                // and later calls for it are not refused.
                NotificationUIElement.parentsInAddNotificationUIElementIfPossible.Remove(parent);
            }
        }

        /// <summary>
        /// Calculates notification element's bounds - based on the supplied 'area' rectangle and elements settings.
        /// if you change this method make sure NotificationUIElement.DrawImage and NotificationUIElement.DrawForeground
        /// are still in sync.
        /// </summary>
        private static Rectangle CalculateNotificationRect(Rectangle area, NotificationBadgeSettingsResolved resolvedSettings, UIElement parent, AppearanceData appearance)
        {
            Size size = Size.Empty;

            // calculate the notification element size
            string text = resolvedSettings.Provider.NotificationBadgeText;

            // if text is non-empty just measure it for the size
            if (!String.IsNullOrEmpty(text))
            {
                size = NotificationUIElement.MeasureString(appearance, text, parent);
            }
            else
            {
                // Image takes priority over ImageBackground for sizing when both are set.
                if (appearance.Image != null)
                {
                    size = ((Image)appearance.Image).Size;
                }
                else if (appearance.ImageBackground != null)
                {
                    size = appearance.ImageBackground.Size;
                }
                else
                {
                    // With no text and no image, the badge is sized to one "0" character so it
                    // still has a visible size.
                    size = NotificationUIElement.MeasureString(appearance, "0", parent);
                }
            }

            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(resolvedSettings.BorderStyle);
            size.Width += borderWidths.Left + borderWidths.Right;
            // Only the top border is added to the height; the bottom border width is not included
            // in the measured size.
            size.Height += borderWidths.Top;

            // Must match willDrawShadow, because the drawing methods take SHADOW_DEPTH back out of
            // this size.
            if (resolvedSettings.DisplayShadow == DefaultableBoolean.True)
            {
                size.Width += NotificationUIElement.SHADOW_DEPTH;
                size.Height += NotificationUIElement.SHADOW_DEPTH;
            }

            // make sure that the calculated size does not exceed that of the parent element
            size = new Size(Math.Min(size.Width, area.Size.Width), Math.Min(size.Height, area.Size.Height));

            //Calculate element's position based on the user settings
            Point location = area.Location;

            DisplayPosition p = resolvedSettings.PreferredDisplayPosition;
            // Any other position value keeps the TopLeft location.
            switch (p)
            {
                case DisplayPosition.TopLeft:
                    break;

                case DisplayPosition.TopRight:
                    // Offsets use the clamped size, so the badge always stays inside area; for
                    // example a 100-wide area and a 24-wide badge gives an x offset of 76.
                    location.Offset(area.Size.Width - size.Width, 0);
                    break;

                case DisplayPosition.BottomLeft:
                    location.Offset(0, area.Size.Height - size.Height);
                    break;

                case DisplayPosition.BottomRight:
                    location.Offset(area.Size.Width - size.Width, area.Size.Height - size.Height);
                    break;
            }


            return new Rectangle(location, size);

        }

        private static Size MeasureString(AppearanceData appearanceData,
            string stringToMeasure,
            UIElement parent)
        {
            Size size = Size.Empty;

            Control control = parent.Control;

            Font controlFont = control.Font;
            // The font created here is disposed in the finally, but the control's own font is
            // never disposed.
            Font font = appearanceData.CreateFont(controlFont);
            Graphics graphics = DrawUtility.GetCachedGraphics(control);

            try
            {
                SizeF sizef = DrawUtility.MeasureString(graphics, stringToMeasure, font == null ? controlFont : font);
                // Rounded up so the text is not clipped by a fraction of a pixel.
                size = Size.Ceiling(sizef);
            }
            finally
            {
                // The cached graphics is released even if measuring throws.
                DrawUtility.ReleaseCachedGraphics(graphics);

                if (font != null)
                {
                    font.Dispose();
                    font = null;
                }
            }

            return size;
        }

        internal void Initialze(INotificationBadgeProvider notificationProvider)
        {
            // store the provider object
            this.provider = notificationProvider;

            // set the element text
            this.Text = notificationProvider.NotificationBadgeText;


        }

        private INotificationBadgeProvider provider;


        private static Rectangle AdjustRectForShadow(Rectangle rect, bool adjustLocationForRTL = false)
        {
            var location = rect.Location;

            // Only custom elements that add a ui elements as a child need to adjust the location of the rectangle
            // for RTL (e.g. TileUIElement)
            //
            // UIELEMENT ADDED THROUGH AddNotificationUIElementIfPossible SHOULD NOT ADJUST THE LOCATION BECAUSE THEIR
            // RECTANGLE IS ALREADY CALCULATED BASED UPON THE ENTIRE RANGE AND SO, ADDING OR SUBTRACTING SHADOW
            // DIMENSIONS FROM THE RECT SHOULD TAKE CARE FO EVERYTHING. THIS IS BY DESIGN.
            if (adjustLocationForRTL)
                location.Offset(NotificationUIElement.SHADOW_DEPTH, 0);
            
            // Shrinks width and height by SHADOW_DEPTH so the shadow fits in the remaining strip;
            // a 20x16 rect becomes 18x14 at the same location unless adjustLocationForRTL shifts
            // it 2 pixels right.
            var size = new Size(rect.Width - NotificationUIElement.SHADOW_DEPTH, rect.Height - NotificationUIElement.SHADOW_DEPTH);
            return new Rectangle(location, size);
        }

        #region GetShadowBorderStyle

        private UIElementBorderStyle GetShadowBorderStyle(UIElementBorderStyle elementBorderStyle)
        {
            // A borderless badge still gets a solid shadow outline.
            if (elementBorderStyle == UIElementBorderStyle.None)
                return UIElementBorderStyle.Solid;

            switch (elementBorderStyle)
            {
                case UIElementBorderStyle.Rounded1Etched:
                    return UIElementBorderStyle.Rounded1;
            }

            return elementBorderStyle;
        }
        #endregion //GetShadowBorderStyle

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.provider.NotificationBadgeSettingsResolved.ResolveAppearance(ref appearance, ref requestedProps);

            // Clears the flags so the base class does not resolve these properties again over the
            // provider's values.
            requestedProps = 0;
        }

        #region Drawing Methods
        //
        /// <summary>
        ///  Draws element image
        /// </summary>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            Image image = drawParams.AppearanceData.GetImage(null);

            if (image != null)
            {
                Rectangle rectInsideBorders = this.Rect;

                // Only the shadow case trims the rect, so the image stays off the shadow strip.
                bool shiftAppearance = this.willDrawShadow;
                if (shiftAppearance)
                    rectInsideBorders = NotificationUIElement.AdjustRectForShadow(rectInsideBorders);

                drawParams.DrawImage(image, rectInsideBorders, true, null);
            }
            else
            {
                base.DrawImage(ref drawParams);
            }
        }
        #endregion //Drawing Methods

        /// <summary>
        ///  Draws element borders
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            if (this.willDrawShadow)
            {
                UIElementBorderStyle borderStyle = this.BorderStyle;             

                // Only borders pass RightToLeftResolved; the background, image and text rects are
                // never shifted.
                Rectangle rect = NotificationUIElement.AdjustRectForShadow( this.Rect, this.RightToLeftResolved );

                drawParams.DrawBorders( borderStyle, this.BorderSides, rect );
                return;
            }

            
            base.DrawBorders(ref drawParams);
        }

        /// <summary>
        /// Draws element background
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // The shadow is enabled/disabled by the NotificationBadgeSetting.DisplayShadow property.
            if (this.willDrawShadow)
            {
                Rectangle innerRect = NotificationUIElement.AdjustRectForShadow(drawParams.ElementDrawingRect);                
                // Both shadow tints come from BorderColor3DBase, with alpha 150 for the near layer
                // and 120 for the far one.
                Color color1 = Color.FromArgb(150, drawParams.AppearanceData.BorderColor3DBase);
                Color color2 = Color.FromArgb(120, drawParams.AppearanceData.BorderColor3DBase);

                // Get the rect where we will apply the border style
                Rectangle rect = innerRect;
                int offset = 1;


                //Draw big rect by offseting original rect (2, 2)
                using (SolidBrush brush = new SolidBrush(color2))
                {
                    // The lighter shadow is offset by the full SHADOW_DEPTH (2,2) from the inner
                    // rect, so it shows in the strip that AdjustRectForShadow trimmed off.
                    rect.Offset(NotificationUIElement.SHADOW_DEPTH, NotificationUIElement.SHADOW_DEPTH);
                    drawParams.Graphics.FillRegion(brush, DrawUtility.CreateBorderRegion(rect, this.BorderStyle));
                }

                //Draw smaller rect by offsetting orig rect by 1,1
                using (SolidBrush brush = new SolidBrush(color1))
                {
                    // Steps back by 1, so the darker shadow sits at (1,1) from the inner rect,
                    // between the outer shadow and the background drawn last on top.
                    rect.Offset(-offset, -offset);
                    drawParams.Graphics.FillRegion(brush, DrawUtility.CreateBorderRegion(rect, this.BorderStyle));
                }

                //set the brush back to expanded rect size/location and draw the final brush
                drawParams.Graphics.FillRegion(drawParams.BackBrush, DrawUtility.CreateBorderRegion(innerRect, this.BorderStyle));

                return;
            }
                   
            
            base.DrawBackColor(ref drawParams);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            
            if (this.willDrawShadow)
            {
                Rectangle rectInsideBorders = NotificationUIElement.AdjustRectForShadow(this.RectInsidePadding);

                int switchCount = drawParams.RightToLeftSwitchesCount;

                try
                {
                    // Right-to-left switching is turned off while the text is drawn and restored
                    // afterwards, even if drawing throws.
                    drawParams.RightToLeftSwitchesCount = 0;
                    drawParams.DrawString(rectInsideBorders, this.Text, this.MultiLine, this.WrapText);
                }
                finally
                {
                    drawParams.RightToLeftSwitchesCount = switchCount;
                }

                return;                
            }
                
            

            base.DrawForeground(ref drawParams);            
        }

        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if (this.willDrawShadow)
            {
                // When the border is transparent the image background fills the full rect instead
                // of only the area inside the borders.
                Rectangle rect = drawParams.AppearanceData.BorderAlpha == Alpha.Transparent ? this.Rect : this.RectInsideBorders;
                Rectangle innerRect = NotificationUIElement.AdjustRectForShadow(rect, false);
                
               
                drawParams.DrawImageBackground(ref drawParams.AppearanceData, innerRect, drawParams.InvalidRect, drawParams.IsElementEnabled);
                return;
            }

            base.DrawImageBackground(ref drawParams);
        }

        
        public override UIElementBorderStyle BorderStyle
        {
            get
            {               
                return this.provider.NotificationBadgeSettingsResolved.BorderStyle;                
            }
        }

        protected override bool ClipSelf
        {
            get
            {
                // Whenever border style is a rounded border style, we have to clip because rounded regions can cause
                // the undisplayed portion to be displayed on the background.
                // 
                return DrawUtility.IsRoundedBorderStyle(this.BorderStyle);
            }
        }

        /// <summary>
        /// Clips to the border shape, so corners outside a rounded border are left undrawn.
        /// </summary>
        public override Region Region
        {
            get
            {
                // We need to set the region instead of ClipSelf because setting the ClipSelf to true clips the parent's
                // region before it has a chance to draw. Only thing it didn't draw was the border which we draw.
                // 
                return DrawUtility.CreateBorderRegion(this.Rect, this.BorderStyle);
            }
        }

        /// <summary>
        /// Both overrides return true so the base calls the DrawImageBackground and DrawBackColor
        /// overrides here, which draw the shadow.
        /// </summary>
        protected override bool DrawsImageBackground
        {
            get
            {
                return true;
            }
        }

        protected override bool DrawsBackColor
        {
            get
            {
                return true;
            }
        }



        
        #region UIRole

        public override UIRole UIRole
        {
            get { return this.provider.NotificationBadgeSettingsResolved.UIRole; }
        }
        #endregion //UIRole

        /// <summary>
        /// The collection of controls getting added/re-added in the AddNotificationUIElementIfPossible API.
        /// This is to avoid recursive calls into the method due to NotificationUIElement.GetDescendantFromClassType
        /// affecting the element's Notification property which calls back into NotificationUIElement.AddNotificationUIElementIfPossible
        /// via ICollection.Contains. See comments in AddNotificationUIElementIfPossible method.
        /// </summary>
        private static HashSet<UIElement> parentsInAddNotificationUIElementIfPossible = new HashSet<UIElement>();
    }
}
