/*
 * Draws trackbar tickmarks and buttons and carries the data for a value-changing event.
 * TickmarkAreaUIElement computes pixel positions for major and minor tickmarks from the parent's
 * value range and frequencies, or takes its own rectangle for a midpoint tick. It lays each tick
 * out beside or across the parent's track rectangle and paints it in DrawForeground.
 * TrackBarButtonUIElement resolves its appearance and button style through the parent
 * TrackBarEmbeddableUIElement and turns clicks into editor actions, but only while the editor is
 * editing that parent. TrackBarValueChangingEventArgs pairs the old and new values with the action
 * source, and only NewValue can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;


using Infragistics.Shared;
using Infragistics.Win.Design;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
    #region Standalone Components

    /// <summary>
    /// UIElement representing a midpoint or major/minor tickmark of a slider.
    /// </summary>
    public class TickmarkAreaUIElement : UIElement
    {
        #region Private Vars

        /// <summary>
        /// Parent element that supplies the value range, track geometry, value-to-pixel mapping and
        /// appearance resolution used by every method here.
        /// </summary>
        private TrackBarEmbeddableUIElement embeddableElement;
        /// <summary>
        /// Set once in the constructor. It decides which branch of DrawForeground runs and which UI
        /// role name is used.
        /// </summary>
        private TickmarkType tickmarkType;

        #endregion //Private Vars	

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The embeddable ui element.</param>
        /// <param name="tickmarkType">The type of tickmark.</param>
        public TickmarkAreaUIElement( TrackBarEmbeddableUIElement parent, TickmarkType tickmarkType ) : base( parent )
        {
            this.embeddableElement = parent;
            this.tickmarkType = tickmarkType;

            // The tickmark type also serves as the primary context, so elements of different types
            // under the same parent can be told apart.
            this.PrimaryContext = tickmarkType;
        }

        #endregion //Constructor

        #region Private Methods

        /// <summary>
        /// Paints an Office2007-style midpoint tick as edge strips in BackColor plus a one-pixel
        /// inner line in BackColor2 that is offset by one pixel. For a Center tick in horizontal
        /// orientation with rect.Height 10, halfHeight is 5, so the edges are (X,Y,1,5) and
        /// (X,Y+6,1,3), leaving a one-pixel gap at Y+5.
        /// </summary>
        private void DrawOffice2007MidpointTickmark( ref UIElementDrawParams drawParams, ref Rectangle rect, TickmarkLocation location )
        {
            // The second edge stays Rectangle.Empty unless the tick is centered. That is what lets
            // the second fill below be skipped.
            Rectangle edgeRect = Rectangle.Empty;
            Rectangle edgeRect2 = Rectangle.Empty;
            Rectangle innerRect = Rectangle.Empty;

            // a centered tickmark is split into two edges
            if ( TickmarkLocation.Center == location )
            {
                // Horizontal trackbars get vertical strips one pixel wide, and vertical trackbars
                // get horizontal strips one pixel tall.
                if ( System.Windows.Forms.Orientation.Horizontal == this.TrackBarEditor.Orientation )
                {
                    int halfHeight = rect.Height / 2;
                    edgeRect = new Rectangle( rect.X, rect.Y, 1, halfHeight );
                    edgeRect2 = new Rectangle( rect.X, rect.Y + halfHeight + 1, 1, halfHeight - 2 );
                }
                else
                {
                    int halfWidth = rect.Width / 2;
                    edgeRect = new Rectangle( rect.X, rect.Y, rect.Width / 2, 1 );
                    edgeRect2 = new Rectangle( rect.X + halfWidth + 1, rect.Y, halfWidth - 2, 1 );
                }
            }
            else
            {
                if ( System.Windows.Forms.Orientation.Horizontal == this.TrackBarEditor.Orientation )
                {
                    edgeRect = new Rectangle( rect.X, rect.Y, 1, rect.Height - 1 );
                }
                else
                {
                    edgeRect = new Rectangle( rect.X, rect.Y, rect.Width - 1, 1 );
                }
            }

			// The inner line is shifted one pixel right and down from rect's corner, so it sits
			// beside the edge strip drawn in the other color.
			if (System.Windows.Forms.Orientation.Horizontal == this.TrackBarEditor.Orientation)
				innerRect = new Rectangle(rect.X + 1, rect.Y + 1, 1, rect.Height - 1);
			else
				innerRect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 1, 1);

			// The edges are filled before the inner line, so the BackColor2 line is drawn over any
			// BackColor pixels it overlaps.
			using (SolidBrush brush = drawParams.CreateSolidBrush(drawParams.AppearanceData.BackColor))
			{
				drawParams.Graphics.FillRectangle(brush, edgeRect);

				// Only centered ticks set edgeRect2, so this check skips the second fill for ticks
				// placed at the side.
				if ( edgeRect2 != Rectangle.Empty )
					drawParams.Graphics.FillRectangle( brush, edgeRect2 );
			}

			using (SolidBrush brush = drawParams.CreateSolidBrush(drawParams.AppearanceData.BackColor2))
			{
				drawParams.Graphics.FillRectangle(brush, innerRect);
			}
		}

        /// <summary>
        /// Returns pixel positions for major ticks, or null when major tickmarks are not visible.
        /// Both track ends are always tried first, then every MajorTickmarkFrequencyResolved step
        /// strictly between min and max. For example, min 0, max 10 and frequency 3 add the values
        /// 3, 6 and 9 after the ends.
        /// </summary>
        private List<int> GetMajorTickmarkPositions()
        {
            bool visible = this.TrackBarEditor.TickmarkSettingsMajor.VisibleResolved;
            if ( false == visible )
                return null;
            
            int minValue = this.embeddableElement.MinValue;
            int maxValue = this.embeddableElement.MaxValue;
            int majorTickmarkFreq = this.TrackBarEditor.MajorTickmarkFrequencyResolved;
            // Track extent added to every position. Horizontal orientation uses the Min extent and
            // vertical uses the Max extent, so that results line up with the positions in
            // GetMinorTickmarkPositions.
            List<int> majorPositions = new List<int>();
			// additional offset of the track
			//
			int additional = TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal 
				? embeddableElement.AdditionalTrackExtentMin
				: embeddableElement.AdditionalTrackExtentMax;

			// A negative point from GetPointFromValueInternal is treated as no position and is not
			// added.
			int minTickPos = this.embeddableElement.GetPointFromValueInternal(minValue, false );
            if (minTickPos >= 0)
                majorPositions.Add(minTickPos + additional);

            // When min equals max, max + 1 is mapped instead, so the end tick does not land on the
            // same pixel as the start tick.
            int maxTickPos;
            // Make sure we don't have two tickmarks drawn on top of each other 
            // at the end of the track if minValue == maxValue.
            if (maxValue != minValue)
                maxTickPos = this.embeddableElement.GetPointFromValueInternal(maxValue, false );
            else
                maxTickPos = this.embeddableElement.GetPointFromValueInternal(maxValue + 1, false );

            // At the max end a negative extent is clamped to zero, unlike at the min end.
            if ( maxTickPos >= 0 )
                majorPositions.Add(maxTickPos + Math.Max(0, additional));

            //positioning tick marks for zero frequency value.
            if (majorTickmarkFreq == 0)
                return majorPositions;

            // -1 means there is no visible midpoint, so no position is excluded for it. Otherwise
            // a major tick is not placed where the midpoint tick is drawn.
            int midpointLocation = -1;
            if (this.TrackBarEditor.MidpointSettings.Value != null &&
               this.TrackBarEditor.MidpointSettings.VisibleResolved)
            {
                midpointLocation = this.embeddableElement.GetPointFromValueInternal(this.TrackBarEditor.MidpointSettings.Value.Value, false) + additional;
            }

            // The loop starts one step past min and stops before max, because both ends were
            // already added above.
            for ( int i = minValue + majorTickmarkFreq; i < maxValue; i += majorTickmarkFreq )
            {
                int curPos = this.embeddableElement.GetPointFromValueInternal(i, false) + additional;
                
				// Duplicate pixels can occur when several values map to the same point on a short
				// track. Only the first one is kept.
				if (curPos >= 0 && curPos != midpointLocation && !majorPositions.Contains(curPos))
                    majorPositions.Add(curPos);
            }

            return majorPositions;
        }

        /// <summary>
        /// Returns pixel positions for minor ticks, or null when they are hidden or the frequency
        /// is not positive. Every frequency step from min to max inclusive is mapped, and the max
        /// end is appended if the steps never land on it exactly.
        /// </summary>
        private List<int> GetMinorTickmarkPositions()
        {
            bool visible = this.TrackBarEditor.TickmarkSettingsMinor.VisibleResolved;
            if ( false == visible )
                return null;

            int minorTickmarkFreq = this.TrackBarEditor.MinorTickmarkFrequencyResolved;
            if ( minorTickmarkFreq <= 0 )
                return null;

			// additional offset of the track
			//
			int additional = TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal
				? embeddableElement.AdditionalTrackExtentMin
				: embeddableElement.AdditionalTrackExtentMax;

			int minValue = this.embeddableElement.MinValue;
            int maxValue = this.embeddableElement.MaxValue;
            // Set when a step lands exactly on maxValue (with min different from max), so the end
            // tick is not appended a second time after the loop.
            bool atEnd = false;
            List<int> list = new List<int>();
			
            if ( minorTickmarkFreq > 0 )
            {
                int midpointLocation = -1;

                if ( this.TrackBarEditor.MidpointSettings.Value != null && this.TrackBarEditor.MidpointSettings.VisibleResolved )
                {
                    midpointLocation = this.embeddableElement.GetPointFromValueInternal(this.TrackBarEditor.MidpointSettings.Value.Value, false) + additional;
                }

                // For example, min 0, max 10 and frequency 3 visit 0, 3, 6 and 9, leaving atEnd
                // false so the max pixel is added afterward. Frequency 5 visits 0, 5 and 10, which
                // sets atEnd.
                for ( int i = minValue; i <= maxValue; i = i + minorTickmarkFreq )
                {
                    // The extent is added only after the sign check, so a negative unmapped point
                    // is still rejected even when the extent is positive.
                    int curPos = this.embeddableElement.GetPointFromValueInternal(i, false);
                    if (curPos >= 0)
                    {
						curPos = curPos + additional;

						// Positions equal to the midpoint pixel or already in the list are
						// skipped, so the midpoint tick is not overdrawn and no pixel is drawn
						// twice.
						if (curPos != midpointLocation && !list.Contains(curPos))
							list.Add(curPos);

						if (minValue != maxValue && i == maxValue)
							atEnd = true;
					}
				}
            }

            // Appends the max-end tick when no loop step produced it.
            if ( !atEnd )
            {
                int maxLocation;

                // Make sure we don't have two tickmarks drawn on top of each other 
                // at the end of the track if minValue == maxValue.
                if ( maxValue != minValue )
                    maxLocation = this.embeddableElement.GetPointFromValueInternal( maxValue, false);
                else
                    maxLocation = this.embeddableElement.EffectiveTrackArea.Width;

                if ( maxLocation >= 0 )
                {
                    maxLocation = maxLocation + additional;
                }

                // A negative max location is dropped, as are negative positions inside the loop.
                if ( !list.Contains( maxLocation ) && maxLocation >= 0 )
                    list.Add( maxLocation );
            }
            return list;
        }

        /// <summary>
        /// Paints a single tick. An Office2007 midpoint without an image goes to the custom
        /// two-color drawing and is never mirrored here. Other ticks are mirrored if requested,
        /// then filled with the back color or drawn with the appearance image.
        /// </summary>
        private void DrawTickmark( ref UIElementDrawParams drawParams, Rectangle tickRect, Image image,
            TickmarkType type, TrackBarViewStyle viewStyle,
            TickmarkLocation tickmarkLocation, bool mirror )
        {
            if ( image == null &&
                type == TickmarkType.Midpoint &&
                viewStyle == TrackBarViewStyle.Office2007 )
            {
                this.DrawOffice2007MidpointTickmark( ref drawParams, ref tickRect, tickmarkLocation );
                return;
            }

            if ( mirror )
                drawParams.MirrorRectIfNeeded( ref tickRect, false );

            if ( image == null )
                drawParams.DrawBackColor( tickRect );
            else
                drawParams.DrawImage( image, tickRect, false, null );
        }

        #endregion //Private Methods	

        #region Internal Methods

        /// <summary>
        /// Draws the tickmarks at the specified positions relative to the track.
        /// </summary>
        internal void PositionTickmarks( ref UIElementDrawParams drawParams,
            List<int> tickmarkPositions,
            List<int> majorPositions,
            TickmarkLocation tickmarkLocation,
            int trackOffset,
            int extent,
            int thickness,
            TickmarkType type,
            bool shouldOffset )
        {
            // A null list (hidden tickmarks) or an empty list draws nothing.
            if ( tickmarkPositions == null || tickmarkPositions.Count == 0 )
                return;

            // Positions holding a major tickmark on the same side are skipped.
            TickmarkLocation majorLocation = this.TrackBarEditor.TickmarkSettingsMajor.LocationResolved;
            // Flags showing which sides carry major ticks. A minor tick is suppressed only on a
            // side where a major tick is also drawn at the same pixel.
            bool majorTopOrLeft = majorLocation == TickmarkLocation.TopOrLeft || majorLocation == TickmarkLocation.Both;
            bool majorBottomOrRight = majorLocation == TickmarkLocation.BottomOrRight || majorLocation == TickmarkLocation.Both;

            Image image = drawParams.AppearanceData.GetImage( null );
            Rectangle trackRect = this.embeddableElement.TrackRect;
            System.Windows.Forms.Orientation orientation = this.TrackBarEditor.Orientation;
            bool horizontal = orientation == System.Windows.Forms.Orientation.Horizontal;
            bool vertical = orientation == System.Windows.Forms.Orientation.Vertical;
            TrackBarViewStyle viewStyle = this.TrackBarEditor.ViewStyleResolved;

            // Each position is along the track axis. The tick's placement across the track comes
            // from tickmarkLocation, trackOffset and extent, and its size along the track from
            // thickness.
            for ( int i = 0; i < tickmarkPositions.Count; i++ )
            {
                int position = tickmarkPositions[i];
                int offset = 0;
                // The offset moves a track-relative position into element coordinates and centers
                // the tick on it. For example, trackRect.X 20, thickness 3 and position 50 give
                // offset 19 and a tick starting at x 69. The midpoint caller passes shouldOffset
                // false because its position is already absolute.
                if ( shouldOffset )
                    offset = ( horizontal ? trackRect.X : trackRect.Y ) - thickness / 2;

                Rectangle tickRect;

                // A centered tick is placed across the middle of the track and moved by
                // trackOffset. It is drawn once per position, with no check against major
                // tickmarks.
                if ( tickmarkLocation == TickmarkLocation.Center )
                {
                    if ( horizontal )
                    {
                        int center = trackRect.Top + trackRect.Height / 2;
                        tickRect = new Rectangle( position + offset, center - extent / 2 + trackOffset, thickness, extent );
                    }
                    else
                    {
                        int center = trackRect.Left + trackRect.Width / 2;
                        tickRect = new Rectangle( center - extent / 2 + trackOffset, position + offset, extent, thickness );
                    }

                    drawParams.AdjustForDrawing( ref tickRect );

                    // Vertical centered ticks are mirrored here, and DrawTickmark is then told not
                    // to mirror them again.
                    if ( vertical )
                        drawParams.MirrorRectIfNeeded( ref tickRect, false );

                    this.DrawTickmark( ref drawParams, tickRect, image, type, viewStyle, tickmarkLocation, false );
                    continue;
                }

                // Bottom/right ticks start at the track's far edge plus trackOffset. Both and
                // BottomOrRight fall through to this block and also to the top/left block below.
                if ( tickmarkLocation == TickmarkLocation.BottomOrRight || tickmarkLocation == TickmarkLocation.Both )
                {
                    // majorPositions is null for major and midpoint ticks, so those are never
                    // suppressed. Minor ticks are skipped where a major tick occupies the same
                    // pixel on this side.
                    if ( !majorBottomOrRight || majorPositions == null || !majorPositions.Contains( position ) )
                    {
                        if ( horizontal )
                            tickRect = new Rectangle( position + offset, trackRect.Bottom + trackOffset, thickness, extent );
                        else
                            tickRect = new Rectangle( trackRect.Right + trackOffset, position + offset, extent, thickness );

                        drawParams.AdjustForDrawing( ref tickRect );
                        this.DrawTickmark( ref drawParams, tickRect, image, type, viewStyle, tickmarkLocation, vertical );
                    }
                }

                // Top/left ticks end trackOffset pixels before the track's near edge, so their
                // origin is moved back by the extent as well.
                if ( tickmarkLocation == TickmarkLocation.TopOrLeft || tickmarkLocation == TickmarkLocation.Both )
                {
                    if ( !majorTopOrLeft || majorPositions == null || !majorPositions.Contains( position ) )
                    {
                        if ( horizontal )
                            tickRect = new Rectangle( position + offset, trackRect.Top - trackOffset - extent, thickness, extent );
                        else
                            tickRect = new Rectangle( trackRect.Left - trackOffset - extent, position + offset, extent, thickness );

                        drawParams.AdjustForDrawing( ref tickRect );
                        this.DrawTickmark( ref drawParams, tickRect, image, type, viewStyle, tickmarkLocation, vertical );
                    }
                }
            }
        }

        #endregion //Internal Methods

        #region Properties

        /// <summary>
        /// Reaches the editor through the parent element, so every setting read here reflects the
        /// editor's current resolved values.
        /// </summary>
        private TrackBarEditor TrackBarEditor
        {
            get
            {
                return this.embeddableElement.TrackBarEditor;
            }
        }

        /// <summary>
        /// Which tick mark element this is (major, minor, midpoint).
        /// </summary>
        
        public TickmarkType TickmarkType
        {
            get
            {
                return this.tickmarkType;
            }
        }

        #endregion //Properties	

        #region UIElement

        /// <summary>
        /// Overridden. Overrides the base class' method.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Overridden. Overrides the base class' method.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // A midpoint element draws a single tick at its own rectangle's origin, with no track
            // offset applied and no major list to check against, then returns.
            if ( this.tickmarkType == TickmarkType.Midpoint &&
                this.TrackBarEditor.MidpointSettings.VisibleResolved )
            {
                int location;
                if ( this.TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal )
                    location = this.Rect.X;
                else
                    location = this.Rect.Y;

                List<int> list = new List<int>(1);
                list.Add( location );

                this.PositionTickmarks( ref drawParams,
                    list,
                    null,
                    this.TrackBarEditor.MidpointSettings.LocationResolved,
                    this.TrackBarEditor.MidpointSettings.TrackOffset,
                    this.TrackBarEditor.MidpointSettings.ExtentResolved,
                    this.TrackBarEditor.MidpointSettings.ThicknessResolved,
                    this.TickmarkType,
                    false );

                return;
            }

            // Major positions are computed for minor tickmark elements as well, so minor ticks can
            // be suppressed where a major tick is drawn on the same side.
            List<int> majorList = this.GetMajorTickmarkPositions();

            if ( TickmarkType.Major == this.tickmarkType )
            {
                TickmarkLocation effectiveLocation = this.TrackBarEditor.TickmarkSettingsMajor.LocationResolved;

                // TrackOffset is ignored for centered major and minor ticks. The midpoint branch
                // above passes its offset even when centered.
                int offset = 0;
                if ( effectiveLocation != TickmarkLocation.Center )
                    offset = this.TrackBarEditor.TickmarkSettingsMajor.TrackOffset;

                this.PositionTickmarks(
                    ref drawParams,
                    majorList,
                    null,
                    effectiveLocation,
                    offset,
                    this.TrackBarEditor.TickmarkSettingsMajor.ExtentResolved,
                    this.TrackBarEditor.TickmarkSettingsMajor.ThicknessResolved,
                    TickmarkType.Major,
                    true
                );
            }
            else if ( TickmarkType.Minor == this.tickmarkType )
            {
                TickmarkLocation effectiveLocation = this.TrackBarEditor.TickmarkSettingsMinor.LocationResolved;

                int offset = 0;
                if ( effectiveLocation != TickmarkLocation.Center )
                    offset = this.TrackBarEditor.TickmarkSettingsMinor.TrackOffset;

                List<int> minorList = this.GetMinorTickmarkPositions();

                this.PositionTickmarks(
                    ref drawParams,
                    minorList,
                    majorList,
                    effectiveLocation,
                    offset,
                    this.TrackBarEditor.TickmarkSettingsMinor.ExtentResolved,
                    this.TrackBarEditor.TickmarkSettingsMinor.ThicknessResolved,
                    TickmarkType.Minor,
                    true
                );
            }
        }

        /// <summary>
        /// Overridden. Initializes appearance.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">The requested properties.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Appearance comes from the parent, keyed by this element's UI role and tickmark type.
            this.embeddableElement.ResolveTickmarkAppearance( ref appearance, ref requestedProps, this.UIRole, this.TickmarkType );

            // Tickmarks don't support images.
            //
            requestedProps = requestedProps ^ AppearancePropFlags.Image;
        }

        /// <summary>
        /// Overridden. Indicates that mouse down was pressed in this element.
        /// </summary>
        /// <param name="e">The mouse event arguments containing the mouse location information.</param>
        /// <param name="adjustableArea">Set to true by the caller if the mouse down was pressed in a resizable or adjustable area such as a border. Otherwise set to false or left unchanged.</param>
        /// <param name="captureMouseForElement">Default value is null. If this parameter is set to non-null by this method then the specified element will keep receiving mouse events until the left mouse button is released or the element explicitly sets this parameter to null or a different element.</param>
        protected internal override bool OnMouseDown( MouseEventArgs e,
            bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // The base handler runs first. For left clicks the parent's track handler is then
            // always called, because it comes before retVal in the OR, so either result reports
            // the click as handled.
            bool retVal = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            if ( e.Button != MouseButtons.Left )
                return retVal;

            return this.embeddableElement.OnTrackMouseDown( e.Location ) || retVal;
        }

        /// <summary>
        /// The UI role associated with this UIElement
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                // Maps the tickmark type to a role name. Unknown types fall back to the minor
                // tickmark role.
                TickmarkType tn = this.TickmarkType;

                string roleName;

                switch( tn )
                {
                    case TickmarkType.Major:
                        roleName = "TrackBarMajorTickmarks";
                        break;
                    case TickmarkType.Minor:
                        roleName = "TrackBarMinorTickmarks";
                        break;
                    case TickmarkType.Midpoint:
                        roleName = "TrackBarMidpointTickmarks";
                        break;
                    default:
                        roleName = "TrackBarMinorTickmarks";
                        break;
                }

                ComponentRole cr = this.GetComponentRole();

                // With no component role available, no UI role is returned.
                if ( cr == null )
                    return null;

                return cr.GetRole( roleName );
            }
        }

        #endregion //UIElement
    }
    #endregion // Standalone Components

    #region TrackBarButtonUIElement
    /// <summary>
    /// A button in the track area of the slider. For example, increment, decrement, minumum, maximum.
    /// </summary>
    public class TrackBarButtonUIElement : ScrollButtonUIElement
    {
        /// <summary>
        /// Selects the editor action run by OnClick and the role name chosen in UIRole. It is also
        /// the primary context.
        /// </summary>
        private TrackBarButtonType buttonType;

        /// <summary>
        /// Auto-repeat delay in milliseconds applied to every trackbar button when it is
        /// constructed.
        /// </summary>
        private const int DefaultAutoRepeatDelay = 100; // milliseconds

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="buttonType">The type of the button.</param>
        /// <param name="parent">The embeddable ui element.</param>
        public TrackBarButtonUIElement( 
			TrackBarButtonType buttonType, 
			TrackBarEmbeddableUIElement parent ) : 
            base ( parent, System.Windows.Forms.ScrollButton.Down )
        {
            this.buttonType = buttonType;
            this.PrimaryContext = buttonType;
            this.AutoRepeatDelay = DefaultAutoRepeatDelay;
        }

        /// <summary>
        /// Info on a button style (Office2003, Office 2007, Flat, Default)
        /// </summary>           
        /// <remarks>
        /// <para class="body">Retrieves the information related to <see cref="UIElementButtonStyle"/> for the specified context.</para>
        /// </remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // Office2007 and Vista view styles always use borderless buttons. Otherwise the
                // owner's button style for its context is used if it supplies one, and the base
                // style if not.
                TrackBarViewStyle viewStyle = this.TrackBarEditor.ViewStyleResolved;

				// Borderless button style
                if (viewStyle == TrackBarViewStyle.Office2007 ||
                    viewStyle == TrackBarViewStyle.Vista)
                    return UIElementButtonStyle.Borderless;
                // Get the owning button object
                TrackBarEmbeddableUIElement owner = (TrackBarEmbeddableUIElement)this.parentElement;

                UIElementButtonStyle style;

                if (owner.Owner.GetButtonStyle(owner.OwnerContext, out style))
				    return style;

                return base.ButtonStyle;
            }
        }

        #region Overrides

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            // Images the parent does not recognize as its default non-theme image are drawn as
            // they are. The default image has its magenta pixels recolored to the current fore
            // color, which depends on whether the button is enabled.
            Image image = drawParams.AppearanceData.GetImage(null);

            if (image != null)
            {
                ImageAttributes attributes = null;

				if (!((TrackBarEmbeddableUIElement)this.parentElement).IsDefaultNonThemeImage(image))
                {
                    drawParams.DrawZoomedImage(image, this.Rect, attributes, drawParams.ZoomFactor);
                }
                else
                {
					// Remap the magenta of the default image to the fore color.
					//
					ColorMap colorMap = new ColorMap();
					colorMap.OldColor = Color.Magenta;
					colorMap.NewColor = drawParams.AppearanceData.GetForeColor(this.Enabled);

					attributes = new ImageAttributes();
					attributes.SetRemapTable(
						new ColorMap[] { colorMap } );

					drawParams.DrawZoomedImage(image, this.Rect, attributes, drawParams.ZoomFactor);
				}
            }
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        /// <returns>True if the theme was drawn.</returns>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
            // The themed push-button background is drawn, but the image is not part of it, so
            // DrawImage is always called afterward whether or not the theme drew.
            bool themedDraw = XPThemes.Button.DrawPushButton( ref drawParams, this.Rect, 
                drawParams.InvalidRect, this.ButtonState, false );
            
			// Even when themes are drawn, we still need to draw the image.
			//
            this.DrawImage( ref drawParams );

            return themedDraw;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="appearanceData">The appearance to initialize.</param>
        /// <param name="requestedProps">The requested properties.</param>
        protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
        {
            ( (TrackBarEmbeddableUIElement)this.parentElement ).ResolveButtonAppearance( ref appearanceData,
                ref requestedProps, this.ButtonState, this.UIRole, this.buttonType );

            // Since we are initializing our own, call the base class to initialize
            // the image properties.
            //
            base.InitAppearance( ref appearanceData, ref requestedProps );
        }

        /// <summary>
        /// Overridden. Returns true.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        protected internal override void OnClick()
        {
            base.OnClick();
            
            // Actions run only while the editor is editing this button's own parent, so a click on
            // another element's button does not change the value.
            if ( this.Enabled && this.TrackBarEditor.ElementBeingEdited == this.parentElement )
            {
                switch ( this.buttonType )
                {
                    // Decrement and Increment step by the small change, while Minimum and Maximum
                    // jump to the first and last value. Each passes the matching action source.
                    case TrackBarButtonType.Decrement:
                        this.TrackBarEditor.PerformAction( TrackBarAction.SmallDecrement, TrackBarActionSource.DecrementButton );
                        break;
                    case TrackBarButtonType.Increment:
                        this.TrackBarEditor.PerformAction( TrackBarAction.SmallIncrement, TrackBarActionSource.IncrementButton );
                        break;
                    case TrackBarButtonType.Minimum:
                        this.TrackBarEditor.PerformAction( TrackBarAction.First, TrackBarActionSource.MinimumButton );
                        break;
                    case TrackBarButtonType.Maximum:
                        this.TrackBarEditor.PerformAction( TrackBarAction.Last, TrackBarActionSource.MaximumButton );
                        break;
                }
            }
        }
		
		/// <summary>
		/// Determines the beavior on mouse down.
		/// </summary>
		/// <param name="e">The mouse event arguments.</param>
		/// <param name="adjustableArea">If true, indicates the mouse went down in an adjustable region.</param>
		/// <param name="captureMouseForElement">The element to receive mouse messages.</param>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// The parent sees the mouse down first and its return value is discarded.
			// captureMouseForElement is passed by reference to both, so the base call can
			// overwrite what the parent set.
			this.parentElement.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

        /// <summary>
        /// The UI role associated with this UIElement
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                // Role names depend on both button type and orientation. An unrecognized type uses
                // the generic "TrackBarButton" role.
                System.Windows.Forms.Orientation o = this.TrackBarEditor.Orientation;

                TrackBarButtonType bt = this.buttonType;

                string roleName;

                switch( bt )
                {
                    case TrackBarButtonType.Decrement:

                        roleName = o == System.Windows.Forms.Orientation.Horizontal ? "TrackBarDecrementButtonHorizontal" : "TrackBarDecrementButtonVertical";

                        break;

                    case TrackBarButtonType.Increment:

                        roleName = o == System.Windows.Forms.Orientation.Horizontal ? "TrackBarIncrementButtonHorizontal" : "TrackBarIncrementButtonVertical";

                        break;

                    case TrackBarButtonType.Minimum:

                        roleName = o == System.Windows.Forms.Orientation.Horizontal ? "TrackBarMinButtonHorizontal" : "TrackBarMinButtonVertical";

                        break;

                    case TrackBarButtonType.Maximum:

                        roleName = o == System.Windows.Forms.Orientation.Horizontal ? "TrackBarMaxButtonHorizontal" : "TrackBarMaxButtonVertical";

                        break;

                    default:

                        roleName = "TrackBarButton";

                        break;
                }

                ComponentRole cr = this.GetComponentRole();

                if ( cr == null )
                    return null;

                return cr.GetRole( roleName );
            }
        }

        #endregion //Overrides

        private TrackBarEditor TrackBarEditor
        {
            get
            {
                // Resolves the editor through the parent each time, relying on the same parent
                // cast as the other members.
                return ((TrackBarEmbeddableUIElement)this.parentElement).TrackBarEditor;
            }
        }
    }
    #endregion	// TrackBarButtonUIElement

    #region TrackBarValueChangingEventArgs
    /// <summary>
    /// Event args for the TrackBarValueChanging event.
    /// </summary>
    public class TrackBarValueChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="newValue">The value that the TrackBar is about to be changed to.</param>
        /// <param name="oldValue">The previous value of the TrackBar.</param>
        /// <param name="source">The actions source of the change.</param>
        public TrackBarValueChangingEventArgs( object newValue, object oldValue, TrackBarActionSource source )
        {
            // oldValue and source are fixed at construction. Only newValue can later be replaced
            // by a handler.
            this.newValue = newValue;
            this.oldValue = oldValue;
            this.source = source;
        }

        /// <summary>
        /// Backing field for NewValue. The setter lets a handler substitute the value the TrackBar
        /// will change to.
        /// </summary>
        private object newValue;

        /// <summary>
        /// The value that the TrackBar is about to change to.
        /// </summary>
        public object NewValue
        {
            get { return this.newValue; }
			set { this.newValue = value; }
        }

        private object oldValue;

        /// <summary>
        /// The previous value of the TrackBar.
        /// </summary>
        public object OldValue
        {
            get { return this.oldValue; }
        }

        /// <summary>
        /// Identifies what triggered the change, such as the increment, decrement, minimum or
        /// maximum button actions raised in OnClick.
        /// </summary>
        private TrackBarActionSource source;

        /// <summary>
        /// The TrackBarActionSource source that initiated the change.
        /// </summary>
        public TrackBarActionSource Source
        {
            get { return this.source; }
        }
    }
    #endregion // TrackBarValueChangingEventArgs
}
