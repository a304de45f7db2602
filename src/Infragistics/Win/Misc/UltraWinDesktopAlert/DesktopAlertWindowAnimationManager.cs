/*
 * Drives the show and auto-close animation of one desktop alert window, and owns the timers and
 * the cached bitmap for it. The constructor records the window's full size and a screen-clamped
 * location, then subscribes to the window's mouse events. Start precomputes a list of frames for
 * gradual sequences, shows the window at the first frame and starts a sequence timer. Each tick
 * hands the next frame's bounds and opacity to the window until the list is used up. A finished
 * show starts the auto-close timer, whose tick requests closing. A finished close ends in
 * StopImmediate unless the window is pinned, and mouse enter and leave switch to a full, opaque
 * window and rearm auto-close.
 */
namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    using System;
	using System.Collections;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	using Statics = System.Windows.Forms.Control;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.UltraWinDesktopAlert;

    /// <summary>
    /// Provides animation management for an UltraDesktopAlertWindow instance.
    /// </summary>
    internal class DesktopAlertWindowAnimationManager
    {
        #region Private Static Variables

        /// <summary>
        /// Interval of the sequence timer in milliseconds; one frame is applied per tick, so Slow
        /// nominally spans 50 ticks of 10 ms, about half a second, though real tick spacing depends
        /// on the Windows Forms timer.
        /// </summary>
        private static readonly int FRAME_RATE = 10;
        /// <summary>
        /// Frame counts chosen by FrameCount from the resolved AnimationSpeed; each gradual
        /// sequence builds exactly this many frames.
        /// </summary>
        private static readonly int FRAME_COUNT_SLOW = 50;
        private static readonly int FRAME_COUNT_MEDIUM = 25;
        private static readonly int FRAME_COUNT_FAST = 12;

        /// <summary>
        /// Fallbacks used by the two resolved-direction properties when auto-selection yields
        /// AnimationScrollDirection.Default.
        /// </summary>
        private static readonly AnimationScrollDirection defaultAnimationScrollDirectionShow = AnimationScrollDirection.BottomToTop;
        private static readonly AnimationScrollDirection defaultAnimationScrollDirectionAutoClose = AnimationScrollDirection.TopToBottom;
        #endregion // Private Static Variables

        #region Private Variables

        private UltraDesktopAlert desktopAlert = null;
        /// <summary>
        /// Source of the window, its size, location, property cache and close helpers; desktopAlert
        /// is read from it once in the constructor and must be non-null.
        /// </summary>
        private UltraDesktopAlertWindowInfo windowInfo  = null;
        /// <summary>
        /// Drives frame stepping; created on the first start, and disposed and set to null whenever
        /// it is stopped, so a non-null value means it has been started.
        /// </summary>
        private System.Windows.Forms.Timer sequenceTimer = null;
        /// <summary>
        /// Counts down the auto-close delay; it is disposed when it fires (unless a dropdown is
        /// open), and also by an immediate show, StopImmediate and Dispose.
        /// </summary>
        private System.Windows.Forms.Timer autoCloseTimer = null;

		/// <summary>
		/// One-based position in the frame list of the next frame to apply; Start sets it to 1 and
		/// each sequence tick advances it after applying that frame.
		/// </summary>
		private int currentFrame = 0;
		/// <summary>
		/// Becomes None after a show completes or a pinned close ends, ImmediateShow on mouse
		/// enter, and ImmediateClose once StopImmediate runs.
		/// </summary>
		private AnimationSequence animationSequence = AnimationSequence.None;

        /// <summary>
        /// Set only while Dispose runs, so a reentrant Dispose call returns at once.
        /// </summary>
        private bool isDisposing = false;
        /// <summary>
        /// Created lazily by Frames and refilled by CalculateAnimationFrameInfo on each gradual
        /// start.
        /// </summary>
        private AnimationFrameCollection frames = null;

        /// <summary>
        /// Full-extent bounds of the window: every frame is derived from them, and fullLocation is
        /// only written through Location, which clamps it against fullSize.
        /// </summary>
        private Size fullSize = Size.Empty;
        private Point fullLocation = Point.Empty;
        /// <summary>
        /// Snapshot from CreateWindowImage; this class disposes it when replacing it and in
        /// Dispose.
        /// </summary>
        private Bitmap windowImage = null;
        private bool isDisposed = false;

        #endregion // Private Variables

        #region Constructor

        /// <summary>
        /// Throws when the window info has no UltraDesktopAlert. fullSize is assigned before
        /// Location because the Location setter checks the point against it.
        /// </summary>
        internal DesktopAlertWindowAnimationManager(UltraDesktopAlertWindowInfo windowInfo)
        {
            this.windowInfo = windowInfo;
            this.desktopAlert = this.windowInfo.DesktopAlert;

            if (this.desktopAlert == null)
                throw new Exception("The specified UltraDesktopAlertWindowInfo instance is not associated with an UltraDesktopAlert.");

            this.fullSize = windowInfo.WindowSize;

            Point location = windowInfo.ScreenLocation;
            // Apply tiling when multiple windows are displayed
            //
			if (windowInfo.DesktopAlertPropertyCache.TileMultipleWindows)
			{
				// VerifyNoOverlap may move location by ref away from the other listed windows and
				// returns false when no usable spot is found; the window is then closed, and the
				// remaining steps below still run.
				bool validLocation = DesktopAlertWindowLocationManager.VerifyNoOverlap(ref location, this.fullSize,
					this.windowInfo, this.desktopAlert.WindowInfoManager.WindowInfoList, true);

				if (false == validLocation)
				{
                    windowInfo.Close();
				}
			}

			this.Location = location;


            // Subscribes to the window's mouse events, so windowInfo must already have an
            // UltraDesktopAlertWindow here; Dispose removes them.
            this.HookEvents(true);
        }

        #endregion // Constructor

        #region Public Properties

        #region FadeOnShow
        /// <summary>
        /// Returns true if a Fade will be performed when the window is being shown.
        /// </summary>
        public bool FadeOnShow
        {
            get
            {
                // Fade and FadeAndScroll both enable fading; Scroll alone does not.
                AnimationStyle animationStyle = this.desktopAlert.AnimationStyleShowResolved;

                return (animationStyle == AnimationStyle.Fade ||
                        animationStyle == AnimationStyle.FadeAndScroll);
            }
        }
        #endregion // FadeOnShow

        #region FadeOnClose
        /// <summary>
        /// Returns true if a Fade will be performed when the window is being closed.
        /// </summary>
        public bool FadeOnClose
        {
            get
            {
                // Same test against the auto-close style, which GetAnimationFrame uses for
                // GradualClose.
                AnimationStyle animationStyle = this.desktopAlert.AnimationStyleAutoCloseResolved;

                return (animationStyle == AnimationStyle.Fade ||
                        animationStyle == AnimationStyle.FadeAndScroll);
            }
        }
        #endregion // FadeOnClose

        #region ScrollOnShow
        /// <summary>
        /// Returns true if a Scroll will be performed when the window is being shown.
        /// </summary>
        public bool ScrollOnShow
        {
            get
            {
                // Scroll and FadeAndScroll both enable scrolling, which makes GetAnimationFrame
                // change the size and origin on each frame.
                AnimationStyle animationStyle = this.desktopAlert.AnimationStyleShowResolved;

                return (animationStyle == AnimationStyle.Scroll ||
                        animationStyle == AnimationStyle.FadeAndScroll);
            }
        }
        #endregion // ScrollOnShow

        #region ScrollOnClose
        /// <summary>
        /// Returns true if a Scroll will be performed when the window is being closed.
        /// </summary>
        public bool ScrollOnClose
        {
            get
            {
                AnimationStyle animationStyle = this.desktopAlert.AnimationStyleAutoCloseResolved;

                return (animationStyle == AnimationStyle.Scroll ||
                        animationStyle == AnimationStyle.FadeAndScroll);
            }
        }
        #endregion // ScrollOnClose

        #region FrameCount
        /// <summary>
        /// Returns the number of frames to use for the animation. This number is determined by the 
        /// AnimationSpeed setting used and is resolved in the shownAlert UIElement.
        /// </summary>
        public int FrameCount
        {
            get 
            {
                // Read on every access, so the count follows the current AnimationSpeedResolved;
                // Fast gives 12 frames, and any value outside the three speeds throws
                // NotSupportedException.
                AnimationSpeed animationSpeed = this.desktopAlert.AnimationSpeedResolved;

                switch (animationSpeed)
                {
                    case AnimationSpeed.Slow:
                        return FRAME_COUNT_SLOW;

                    case AnimationSpeed.Medium:
                        return FRAME_COUNT_MEDIUM;

                    case AnimationSpeed.Fast:
                        return FRAME_COUNT_FAST;
                    default:
                        throw new NotSupportedException();
                }
            }
        }
        #endregion // FrameCount

        #region CurrentFrame
        /// <summary>
        /// The frame number of the animation currently being performed on the window. This value will be 
        /// 0 if the window is not currently animating.
        /// </summary>
        public int CurrentFrame
        {
            get { return this.currentFrame; }
        }
        #endregion // CurrentFrame

        #region Frames
        
        /// <summary>
        /// Creates the collection sized to the frame count at first use; later gradual starts call
        /// Reset, so the size follows speed changes.
        /// </summary>
        private AnimationFrameCollection Frames
        {
            get
            {
                if (this.frames == null)
                    this.frames = new AnimationFrameCollection(this.FrameCount);

                return this.frames;
            }
        }


        #endregion // Frames

        #region AutoCloseTimerInterval
        /// <summary>
        /// Yields 0 when auto-close is off or the resolved delay is zero or negative, which
        /// InitializeAutoCloseTimer treats as no timer; otherwise the delay becomes the timer
        /// interval in milliseconds. Example: a delay of -500 becomes 0.
        /// </summary>
        private int AutoCloseTimerInterval
        {
            get
            {
                UltraDesktopAlert alert = this.windowInfo.DesktopAlert;

                if (false == this.windowInfo.AutoCloseResolved)
                    return 0;

                int autoCloseDelay = this.windowInfo.DesktopAlertPropertyCache.AutoCloseDelayResolved;

                return Math.Max(autoCloseDelay, 0);
            }
        }
        #endregion // AutoCloseTimerInterval

        #region CurrentOpacity
		/// <summary>
		/// Opacity of the window's form, or 1 when no window or form exists yet.
		/// </summary>
		private float CurrentOpacity
		{
			get
			{
				UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;

				DesktopAlertWindowFormBase form = null != window ? window.Form : null;
				return null != form ? (float)form.Opacity : 1f;
			}
		}
        #endregion // CurrentOpacity

        #region IsAnimating
        /// <summary>
        /// Returns true if this animation manager is currently animating (or about to animate) 
        /// the window instance specified at creation.
        /// </summary>
        public bool IsAnimating
        {
            get
            {
                // Immediate sequences and None count as not animating, so only the gradual ones
                // report true.
                return (this.animationSequence == AnimationSequence.GradualShow ||
                        this.animationSequence == AnimationSequence.GradualClose);
            }
        }
        #endregion // IsAnimating

        #region WindowOriginOffset
        /// <summary>
        /// Returns a Point that specifies the offset that should be applied to any positional
        /// coordinate to compensate for a running animation. The offset is based on the 
        /// currently-executing frame of the window animation, if one is running. This value
        /// can be used to get a rectangle bounds for drawing the window UI during animation.
        /// </summary>
        public Point WindowOriginOffset
        {
            get
            {
                // Shortcircuit evaluation if we aren't animating
                //
                if ( !this.IsAnimating )
                    return Point.Empty;

                // currentFrame is a position in the frame list, and the offset returned belongs to
                // that position; ProcessAnimationFrame runs before the tick increments
                // currentFrame, so a read during PerformAnimation sees the frame being applied.
                // Positions outside 1 to FrameCount give an empty offset.
                AnimationFrameCollection frames = this.Frames;

                if (this.currentFrame > 0 && this.currentFrame <= frames.FrameCount)
                {
                    AnimationFrame frame = frames[this.currentFrame];

                    return frame.Offset;
				}
                else 
                {
                    return Point.Empty;
                }
            }
        }
        #endregion // WindowOriginOffset

        #region WindowImage
        /// <summary>
        /// Get the bitmap image of the fully drawn window that will be used to animate window scrolling. 
        /// This image will be created when the animation is being performed.
        /// </summary>
        public Bitmap WindowImage
        {
            get { return this.windowImage; }
        }
        #endregion // WindowImage

        #region AnimationScrollDirectionShowResolved
        /// <summary>
        /// Returns the resolved AnimationScrollDirection value to use when animating in. This 
        /// value will never be a value other than the 4 main scrolling directions.
        /// </summary>
        public AnimationScrollDirection AnimationScrollDirectionShowResolved
        {
            get
            {
                // Any value other than AutoSelect is returned unchanged. For AutoSelect, a Manual
                // position derives the direction from the full bounds and any other position
                // derives it from the screen position; a Default result falls back to BottomToTop.
                AnimationScrollDirection direction = this.desktopAlert.AnimationScrollDirectionShowResolved;

                if (direction != AnimationScrollDirection.AutoSelect)
                    return direction;

                ScreenPosition position = this.windowInfo.ScreenPosition;
                AnimationScrollDirection autoSelectDirection = AnimationScrollDirection.Default;

                if (position == ScreenPosition.Manual)
                {
                    Rectangle alertBounds = new Rectangle(this.fullLocation, this.fullSize);
                    autoSelectDirection = DesktopAlertWindowLocationManager.AnimationScrollDirectionFromBounds(alertBounds, true);
                }
                else 
                {
                    autoSelectDirection = DesktopAlertWindowLocationManager.AnimationScrollDirectionFromScreenPosition(position, true);
                }

                return (autoSelectDirection == AnimationScrollDirection.Default) ? defaultAnimationScrollDirectionShow : autoSelectDirection;
            }
        }
        #endregion // AnimationScrollDirectionShowResolved

        #region AnimationScrollDirectionAutoCloseResolved
        /// <summary>
        /// Returns the resolved AnimationScrollDirection value to use when closing the window. This 
        /// value will never be a value other than the 4 main scrolling directions.
        /// </summary>
        public AnimationScrollDirection AnimationScrollDirectionAutoCloseResolved
        {
            get
            {
                // Unlike the show direction, auto-selection here always uses the full bounds
                // whatever the ScreenPosition, and a Default result falls back to TopToBottom.
                AnimationScrollDirection direction = this.desktopAlert.AnimationScrollDirectionAutoCloseResolved;

                if (direction != AnimationScrollDirection.AutoSelect)
                    return direction;

                Rectangle alertBounds = new Rectangle(this.fullLocation, this.fullSize);
                AnimationScrollDirection autoSelectDirection = DesktopAlertWindowLocationManager.AnimationScrollDirectionFromBounds(alertBounds, false);

                return (autoSelectDirection == AnimationScrollDirection.Default) ? defaultAnimationScrollDirectionAutoClose : autoSelectDirection;
            }
        }
        #endregion // AnimationScrollDirectionAutoCloseResolved

        #region IsDisposed
        /// <summary>
        /// Returns true if the DesktopAlertWindowAnimationManager instance has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }
        #endregion // IsDisposed
        #endregion // Public Properties

        #region Private Methods

        #region InitializeTimer
        /// <summary>
        /// Creates a timer used for stepping through animation updates. The timer is started during StartAnimation.
        /// </summary>
        private void InitializeSequenceTimer(bool start)
        {
			// Starting reuses an existing timer and resets its interval; stopping unhooks the
			// tick, stops and disposes the timer, so the next start creates a new one.
			if (start)
			{
				if (this.sequenceTimer == null)
				{
                    this.sequenceTimer = Infragistics.Win.Utilities.CreateTimer();

					this.sequenceTimer.Tick += new EventHandler(this.OnSequenceTimerTick);
				}

				this.sequenceTimer.Interval = FRAME_RATE;
				this.sequenceTimer.Start();
			}
			else if (this.sequenceTimer != null)
			{
				this.sequenceTimer.Tick -= new EventHandler(this.OnSequenceTimerTick);
				this.sequenceTimer.Stop();
				
                this.sequenceTimer.Stop();
                this.sequenceTimer.Dispose();
                this.sequenceTimer = null;
			}
        }
        #endregion // InitializeTimer

        #region OnSequenceTimerTick
        /// <summary>
        /// Each tick applies one frame: with 12 frames (Fast), ticks 1 to 12 apply positions 1 to
        /// 12, and the 13th tick, seeing currentFrame 13, finishes the sequence. FrameCount is
        /// reread on every tick.
        /// </summary>
        private void OnSequenceTimerTick(object sender, EventArgs e)
        {
            int totalFrames = this.FrameCount;

            if (this.currentFrame > totalFrames)
            {
                switch (this.animationSequence)
                {
                    case AnimationSequence.GradualShow:
                        // Clearing the sequence first makes IsAnimating false and
                        // WindowOriginOffset empty before the child elements are dirtied.
                        this.animationSequence = AnimationSequence.None;
						
                        // Dirty child elements after the animation is done and the window is shown
                        // so that we end up drawing the window with the opacity set to the 
                        // UltraDesktopAlert.Opacity.
                        // 
						UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;
						UltraDesktopAlertWindowUIElement uiElement = null != window ? window.UIElement : null;
						
						if (null != uiElement)
							uiElement.DirtyChildElements(false);

                        // Also start the autoclose timer
                        this.InitializeAutoCloseTimer(true);

                        break;
                    case AnimationSequence.GradualClose:
						
						// A pinned window is not closed; it waits for the window state to change.
						// 
                        if ( this.windowInfo.Pinned )
						{
							this.animationSequence = AnimationSequence.None;
						}
						else
						{
							// An unpinned window finishes closing through StopImmediate, which
							// also disposes this sequence timer.
							this.StopImmediate( );

							return;
						}

                        break;
                }
            }
            else
            {
                // Applies the frame at the current position before advancing, so position 1 is
                // applied on the first tick after Start.
                this.ProcessAnimationFrame(this.currentFrame);
                this.currentFrame++;
            }
        }
        #endregion // OnSequenceTimerTick

        #region InitializeAutoCloseTimer
        /// <summary>
        /// Returns false only when asked to start while AutoCloseTimerInterval is 0, meaning no
        /// timer runs; stopping, even with no timer present, returns true. OnMouseLeave relies on
        /// the false result to close at once.
        /// </summary>
        internal bool InitializeAutoCloseTimer(bool start)
        {
			if (start)
			{
				int autoCloseInterval = this.AutoCloseTimerInterval;

				if (0 == autoCloseInterval)
					return false;

				if (this.autoCloseTimer == null)
				{
                    this.autoCloseTimer = Infragistics.Win.Utilities.CreateTimer();

					this.autoCloseTimer.Tick += new EventHandler(this.OnAutoCloseTimerTick);
					// The interval is set only when the timer is created, so a reused timer keeps
					// its first interval; on reuse, stopping before Start restarts the countdown
					// from the full interval.
					this.autoCloseTimer.Interval = autoCloseInterval;
				}
				else
					this.autoCloseTimer.Stop();

				this.autoCloseTimer.Start();
			}
			else if (this.autoCloseTimer != null)
			{
				// Unhook, stop, dispose and clear the field, so the next start builds a fresh
				// timer with the current interval.
				this.autoCloseTimer.Tick -= new EventHandler(this.OnAutoCloseTimerTick);
				this.autoCloseTimer.Stop();
				
                this.autoCloseTimer.Stop();
                this.autoCloseTimer.Dispose();
                this.autoCloseTimer = null;
			}

			return true;
        }
        #endregion // InitializeAutoCloseTimer

        #region OnAutoCloseTimerTick
        /// <summary>
        /// Returning while a dropdown is open leaves the timer running, so the check repeats on
        /// each later tick until the dropdown closes.
        /// </summary>
        private void OnAutoCloseTimerTick(object sender, EventArgs e)
        {
            // Don't close while a dropdown of the window is open.
            if (DropDownManager.IsDroppedDown(this.windowInfo.DesktopAlertWindow))
                return;

            // The timer is disposed before BeforeCloseHelper, so it cannot tick again while
            // closing proceeds.
            this.InitializeAutoCloseTimer(false);

            UltraDesktopAlert desktopAlert = this.windowInfo.DesktopAlert;

            this.windowInfo.BeforeCloseHelper(DesktopAlertCloseReason.AutoCloseTimerElapsed);
        }
        #endregion // OnAutoCloseTimerTick

        #region CreateWindowImage
        /// <summary>
        /// Renders the whole window at its full WindowSize into a new bitmap, disposing any
        /// previous one first. The window and its UI element are sized before drawing, and
        /// DirtyChildElements followed by VerifyChildElements makes the children lay out for the
        /// new rect.
        /// </summary>
        public void CreateWindowImage()
        {
            if (this.windowImage != null)
            {
                this.windowImage.Dispose();
                this.windowImage = null;
            }

            UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;

            // Initialize the window size first
            //
            Size windowSize = this.windowInfo.WindowSize;
            window.Size = windowSize;

            UltraDesktopAlertWindowUIElement uiElement = window.UIElement;

            // Initialize the element rect to our windowSize
            //
            Rectangle rect = new Rectangle(Point.Empty, windowSize);
            uiElement.Rect = rect;

            // had to dirty the child elements so to be recalculated
            uiElement.DirtyChildElements(false);

            // ensure child elements
            uiElement.VerifyChildElements();

            // A zero width or height makes the Bitmap constructor throw ArgumentException.
            this.windowImage = new Bitmap(windowSize.Width, windowSize.Height);

            using (Graphics g = Graphics.FromImage(this.windowImage))
            {
                AlphaBlendMode blendMode = AlphaBlendMode.Disabled;
                uiElement.Draw(g, rect, true, blendMode);
            }
        }
        #endregion // CreateWindowImage

        #region StopImmediate
		// Stops the animation and closes the window.
		// 
		private void StopImmediate( )
		{
			// The sequence is set to ImmediateClose first, so IsAnimating is already false; both
			// timers are then disposed before AfterCloseHelper runs.
			this.animationSequence = AnimationSequence.ImmediateClose;
			this.InitializeSequenceTimer( false );
			this.InitializeAutoCloseTimer( false );
			
			this.windowInfo.AfterCloseHelper( );
		}
		#endregion // StopImmediate

		#region Stop
        /// <summary>
        /// Begins a gradual close from whatever state the window is in: the running sequence timer
        /// is disposed, then Start rebuilds the frame list for GradualClose and starts a new timer,
        /// so a show in progress is cut short.
        /// </summary>
        public void Stop()
        {
            this.currentFrame = 0;
            this.animationSequence = AnimationSequence.GradualClose;
            this.InitializeSequenceTimer(false);

            // Start the animation process
            this.Start(this.animationSequence);
        }
        #endregion // Stop

        #region CalculateAnimationFrameInfo
        /// <summary>
        /// Only gradual sequences produce frames; other values leave the collection untouched.
        /// Reset clears the list and sets its size, and the loop adds exactly that many frames, so
        /// Add never exceeds the size.
        /// </summary>
        private void CalculateAnimationFrameInfo(AnimationSequence animationSequence)
        { 
            switch (animationSequence)
            {
                case AnimationSequence.GradualShow:
                case AnimationSequence.GradualClose:
                    Point origin = Point.Empty;
                    Size currentSize = Size.Empty;
                    Rectangle currentBounds = Rectangle.Empty;

                    AnimationFrameCollection frames = this.Frames;
					int totalFrames = this.FrameCount;

                    this.Frames.Reset(totalFrames);
					
                    for (int i = 1; i <= totalFrames; i++)
                    {
                        // show must start @ the bottom border
                        int frameNumber = (animationSequence == AnimationSequence.GradualShow) ? i : ((totalFrames - (i - 1)));

						// Show fills positions with frame numbers rising from 1 to N and close
						// fills them falling from N to 1, so position 1 of a close is the
						// full-size frame. Example with 12 frames: close position 1 holds frame 12
						// and position 12 holds frame 1.
						AnimationFrame animationFrame = this.GetAnimationFrame(frameNumber, animationSequence);

						frames.Add(animationFrame);
                    }

                    break;
            }
        }
        #endregion // CalculateAnimationFrameInfo

		#region GetAnimationFrame
		/// <summary>
		/// Returns the animation frame for a given frame number and animation sequence combination.
		/// </summary>
		/// <param name="frameNumber"></param>
		/// <param name="animationSequence"></param>
		/// <returns></returns>
		private AnimationFrame GetAnimationFrame(int frameNumber, AnimationSequence animationSequence)
		{
            // Immediate sequences return a full frame at opacity 1 for show, or an empty-size
            // frame at opacity 0 for close, without consulting the animation styles.
            Rectangle bounds = new Rectangle(this.fullLocation, this.fullSize);
			float opacity = 1f;

            // NO ANIMATION
            if (animationSequence == AnimationSequence.ImmediateShow || animationSequence == AnimationSequence.ImmediateClose)
            {
                bool immediateShow = (animationSequence == AnimationSequence.ImmediateShow);

                return new AnimationFrame(frameNumber, 
                    immediateShow ? 1f : 0f,
                    immediateShow ? bounds : new Rectangle(this.fullLocation, Size.Empty),
                    Point.Empty);
            }

            // GENERAL VARIABLES
            bool show = animationSequence == AnimationSequence.GradualShow;
            // For closing, the auto-close style and direction apply; with no scrolling the size
            // stays full and only the opacity may change.
            bool scrollTransition = show ? this.ScrollOnShow : this.ScrollOnClose;
            bool fadeTransition = show ? this.FadeOnShow : this.FadeOnClose;
            AnimationScrollDirection scrollDirection = AnimationScrollDirection.Default;

            if ( scrollTransition )
				scrollDirection = show ? this.AnimationScrollDirectionShowResolved : this.AnimationScrollDirectionAutoCloseResolved;

			// incS makes the width grow with the frame number and incW the height; decX keeps the
			// right edge fixed and decY the bottom edge, so the window grows toward the left or
			// top. Example: BottomToTop on show sets incW and decY, so the window rises from the
			// bottom edge.
			bool incS = false, incW = false, decX = false, decY = false;
			
			// determine size and origin parameters for chosen scroll direction
			if ( scrollTransition )
			{
				switch (scrollDirection )
				{
					case AnimationScrollDirection.TopToBottom:
						// Close frames run from N down to 1, so the same flags shrink the window:
						// TopToBottom on close keeps the bottom fixed and shrinks the height, so
						// the top edge moves down.
						decY = !show;
						decX = incS = false;
						incW = true;
						break;
					case AnimationScrollDirection.BottomToTop:
						decY = show;
						decX = incS = false;
						incW = true;
						break;
					case AnimationScrollDirection.LeftToRight:
						decY = incW = false;
						decX = !show;
						incS = true;
						break;
					case AnimationScrollDirection.RightToLeft:
						decY = incW = false;
						decX = show;
						incS = true;
						break;
					case AnimationScrollDirection.LeftTopToRightBottom:
						decY = !show;
						decX = !show;
						incS = incW = true;
						break;
					case AnimationScrollDirection.RightTopToLeftBottom:
						decY = !show;
						decX = show;
						incS = incW = true;
						break;
					case AnimationScrollDirection.LeftBottomToRightTop:
						decY = show;
						decX = !show;
						incS = incW = true;
						break;
					case AnimationScrollDirection.RightBottomToLeftTop:
						decY = show;
						decX = show;
						incS = incW = true;
						break;
				}
			}

            int totalFrames = this.FrameCount;

			// Fraction of the animation this frame represents, from 1/N up to 1; it scales the
			// opacity when fading.
			float frameOffset = frameNumber / (float)totalFrames;

            Rectangle fullBounds = new Rectangle(this.fullLocation, this.fullSize);

            // calculate width increments across animation
            int width = (int)Math.Ceiling(fullBounds.Width / (float)totalFrames);
            //
            // calculates width for current frame while ensuring the size is not larger than the desktop alert size
            int currentWidth = Math.Min(width * frameNumber, fullBounds.Width);

            // calculate height increments across animation
            int height = (int)Math.Ceiling(fullBounds.Height / (float)totalFrames);
            //
            // calculates height for current frame while ensuring the size is not larger than the desktop alert size
            int currentHeight =  Math.Min(height * frameNumber, fullBounds.Height);

			// determine current size
			Size size = fullBounds.Size;

			// Each assignment here starts again from currentWidth, so the last one decides: the
			// width ends at currentWidth, which is already no more than the full width.
			if (incS)
			{
				size.Width = currentWidth;

				// clamp to minimum dimensions
                size.Width = Math.Max(1, currentWidth);

				// clamp to maximum dimensions
                size.Width = Math.Min(fullBounds.Width, currentWidth);
			}

			// The last assignment here is Max(1, currentHeight), so the height ends at
			// currentHeight but never below 1.
			if (incW)
			{
				size.Height = currentHeight;

				// clamp to maximum dimensions
                size.Height = Math.Min(fullBounds.Height, currentHeight);

				// clamp to minimum dimensions
                size.Height = Math.Max(1, currentHeight);
			}

			// determine current origin
			Point origin = fullBounds.Location;

			// Keeps the right edge fixed: with full bounds at X 1000 and width 250, a 126-wide
			// frame starts at X 1124.
			if (decX)
			{
                origin.X = fullBounds.Right - size.Width;
			}

			if (decY)
			{
                // Keeps the bottom edge fixed: a 54-high frame of a window at Y 500 with height
                // 100 starts at Y 546.
                origin.Y = fullBounds.Bottom - size.Height;
			}

			// origin 
			bounds = new Rectangle(origin, size);

			float opacityValue = this.desktopAlert.OpacityResolved;
            
            // Fading scales the resolved opacity by the frame fraction: with OpacityResolved 0.9,
            // frame 6 of 12 gets 0.45 and frame 12 gets 0.9. Without fading, every frame uses the
            // resolved opacity.
            float frameOpacity = fadeTransition ? (float)(opacityValue * frameOffset) : opacityValue;
            opacity = Math.Min(frameOpacity, 1f);
            opacity = Math.Max(frameOpacity, 0f);

            Point offset = Point.Empty;
            // Part of the full window not yet shown. A negative offset shifts the drawn content so
            // that the edge entering first is the one visible. Example: a TopToBottom show at
            // height 54 of 100 gives an offset of (0, -46), showing the bottom 54 rows of the
            // content.
            Size fullPixels = new Size(fullSize.Width - size.Width, fullSize.Height - size.Height);

			if ( scrollTransition )
			{
				switch (scrollDirection )
				{
					case AnimationScrollDirection.TopToBottom:
						offset = show ? new Point(0, fullPixels.Height * -1) : Point.Empty;
						break;
					case AnimationScrollDirection.BottomToTop:
						offset = show ? Point.Empty : new Point(0, fullPixels.Height * -1);
						break;
					case AnimationScrollDirection.LeftToRight:
						offset = show ? new Point(fullPixels.Width * -1, 0) : Point.Empty;
						break;
					case AnimationScrollDirection.RightToLeft:
						offset = show ? Point.Empty : new Point(fullPixels.Width * -1, 0);
						break;
					case AnimationScrollDirection.LeftTopToRightBottom:
						offset = show ? new Point(fullPixels.Width * -1, fullPixels.Height * -1) : Point.Empty;
						break;
					case AnimationScrollDirection.LeftBottomToRightTop:
						offset = show ? new Point(fullPixels.Width * -1, 0) : new Point(0, fullPixels.Height * -1);
						break;
					case AnimationScrollDirection.RightBottomToLeftTop:
						offset = show ? Point.Empty : new Point(fullPixels.Width * -1, fullPixels.Height * -1);
						break;
					case AnimationScrollDirection.RightTopToLeftBottom:
						offset = show ? new Point(0, fullPixels.Height * -1) : new Point(fullPixels.Width * -1, 0);
						break;
				}
			}

			return new AnimationFrame(frameNumber, opacity, bounds, offset);
		}
		#endregion // GetAnimationFrame

        #region ProcessAnimationFrame
        /// <summary>
        /// frameNumber is a position in the list, not AnimationFrame.FrameNumber, which differs for
        /// closes; a position with no frame does nothing. The window receives the frame's opacity
        /// and bounds through PerformAnimation.
        /// </summary>
        private void ProcessAnimationFrame(int frameNumber)
        {
            AnimationFrame frame = this.Frames[frameNumber];

            if (frame == null)
                return;

            float opacity = frame.Opacity;

            Rectangle bounds = frame.Bounds;

            UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;
 
			// Set value for animation process in window UIElement
            window.PerformAnimation(opacity, bounds);
        }
        #endregion // ProcessAnimationFrame

        #region HookEvents
        /// <summary>
        /// Adds or removes the same method handlers, so removal matches the earlier subscription;
        /// both paths dereference the window.
        /// </summary>
        private void HookEvents(bool hook)
        {
            UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;

            if ( hook )
            {
                window.MouseEnter += OnMouseEnter;
                window.MouseLeave += OnMouseLeave;
            }
            else
            {
                window.MouseEnter -= OnMouseEnter;
                window.MouseLeave -= OnMouseLeave;
            }
        }
        #endregion // HookEvents
        #endregion // Private Methods

        #region Private Properties

		#region Location

		/// <summary>
		/// The setter passes the point by ref to VerifyScreenLocation with fullSize, which may
		/// adjust it, before storing it as fullLocation; the getter returns the stored, possibly
		/// adjusted, point.
		/// </summary>
		internal Point Location
		{
			get
			{
                return this.fullLocation;
            }
            set
			{
				Point location = value;

				DesktopAlertWindowLocationManager.VerifyScreenLocation(ref location, this.fullSize );

				this.fullLocation = location;
			}
		}

		#endregion //Location

		#endregion // Private Properties

        #region Events

        #region OnMouseEnter
		/// <summary>
		/// Switching to ImmediateShow cancels any gradual show or close in progress. Start with
		/// mouseEnter true shows the full bounds at opacity 1 and leaves the auto-close timer
		/// stopped until the mouse leaves.
		/// </summary>
		private void OnMouseEnter(object sender, EventArgs e)
        {
            // no longer scroll the window onscreen, show the full window
            this.animationSequence = AnimationSequence.ImmediateShow;

            // shutdown the timer to immediately show the window
            this.InitializeSequenceTimer(false);

            this.Start(this.animationSequence, true);
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave
		private void OnMouseLeave(object sender, EventArgs e)
        {
			// Only a resolved opacity below 1 needs reapplying, since the mouse-enter path showed
			// the window fully opaque.
			float opacityResolved = this.windowInfo.DesktopAlertPropertyCache.OpacityResolved;

            if (opacityResolved < 1f)
            {
				// Reapply the resolved opacity without changing the window bounds.
				// 
				UltraDesktopAlertWindow window       = this.windowInfo.UltraDesktopAlertWindow;
				window.PerformAnimation(opacityResolved, new Rectangle(-1, -1, -1, -1));
            }

            bool autoClose = this.windowInfo.AutoCloseResolved;
            
            if (autoClose)
            {
                // With auto-close on but a delay of zero or less, InitializeAutoCloseTimer returns
                // false and the window is closed straight away through BeforeCloseHelper;
                // otherwise the countdown restarts from the full delay.
                bool close = this.InitializeAutoCloseTimer(true);

                if (false == close)
                {
                    UltraDesktopAlert desktopAlert = windowInfo.DesktopAlert;

                    this.windowInfo.BeforeCloseHelper(DesktopAlertCloseReason.AutoCloseTimerElapsed);
                }
            }
        }
        #endregion // OnMouseLeave

        #endregion // Events

        #region AnimationFrame Class

        /// <summary>
        /// Immutable record of one precomputed step: the window's bounds, its opacity and the
        /// drawing offset. FrameNumber is the step number used to compute it, which for closes runs
        /// opposite to its position in the collection.
        /// </summary>
        internal class AnimationFrame
        {
            #region Vars
            private int frameNumber = 0;
            private float opacity  = 1f;
            private Rectangle bounds = Rectangle.Empty;
            private Point offset = Point.Empty;
            #endregion // Vars

            #region Constructor
            internal AnimationFrame(int frameNumber, float opacity, Rectangle bounds, Point offset)
            {
                this.frameNumber = frameNumber;
                this.opacity = opacity;
                this.bounds = bounds;
                this.offset = offset;
            }
            #endregion // Constructor

            #region Internal Properties

            #region FrameNumber
            internal int FrameNumber
            {
                get { return this.frameNumber; }
            }
            #endregion // FrameNumber

            #region Opacity

            internal float Opacity
            {
                get { return this.opacity; }
            }
            #endregion // Opacity

            #region Bounds

            internal Rectangle Bounds
            {
                get { return this.bounds; }
            }
            #endregion // Bounds

            #region Offset
            internal Point Offset
            {
                get { return this.offset; }
            }
            #endregion // Offset

            #endregion // Internal Properties
        }

        #endregion // AnimationFrame Class

        #region AnimationFrameCollection Class
        /// <summary>
        /// Holds frames in order and is indexed from 1; frameCount is the expected number set by
        /// Reset, and it may differ from how many frames have been added so far.
        /// </summary>
        internal class AnimationFrameCollection : System.Collections.CollectionBase
        {
            #region Vars
            private int frameCount = 0;
            #endregion // Vars

            #region Constructor
            internal AnimationFrameCollection(int frameCount)
            {
                this.Reset(frameCount);
            }
            #endregion // Constructor

            #region Methods

            #region Reset
            /// <summary>
            /// Clears all frames, so the collection stays empty until it is refilled.
            /// </summary>
            internal void Reset(int frameCount)
            {
                this.frameCount = frameCount;
                this.InnerList.Clear();
            }
            #endregion // Reset

            #region Add 
            /// <summary>
            /// The frame is added before the size check, so the exception leaves the extra frame in
            /// the list.
            /// </summary>
            internal void Add(AnimationFrame animationFrame)
            {
                InnerList.Add(animationFrame);

                if (this.InnerList.Count > this.frameCount)
                    throw new Exception("More elements were added to this collection than the number of animation frames it was created for.");
            }
            #endregion // Add 

            #endregion // Methods

            #region Internal Properties

            #region this[]
            internal AnimationFrame this[int frameNumber]
            {
                get
                {
					// frames are 1-indexed
					int inner = frameNumber - 1;

					// Positions below 1 or past the added frames return null instead of throwing;
					// ProcessAnimationFrame, First and Last rely on that.
					if (inner < 0 || inner >= this.InnerList.Count)
						return null;

					return this.InnerList[inner] as AnimationFrame;	
                }

            }
            #endregion // this[]

			#region FrameCount
			internal int FrameCount
			{
				get { return this.frameCount; }
			}
			#endregion // FrameCount
            #region First
            internal AnimationFrame First
            {
				get 
				{ 
					return this[1]; 
				}
			}
			#endregion // First
            #region Last
            internal AnimationFrame Last
            {
				get 
				{
					// Uses frameCount rather than the number of frames added, so it is null while
					// the list is not yet full.
					return this[this.frameCount]; 
				}
			}
			#endregion // Last

			#region InitialBounds
			internal Rectangle InitialBounds
			{
				get 
				{ 
					AnimationFrame frame = this.First;
					
					// Empty rectangle when no frames exist, as before the first gradual start.
					return null != frame ? frame.Bounds : Rectangle.Empty; 
				}
			}
			#endregion // InitialBounds

            #region InitialOpacity
            internal float InitialOpacity
            {
				get 
				{ 
					AnimationFrame frame = this.First;
					
					// Defaults to fully opaque when there are no frames.
					return null != frame ? frame.Opacity : 1f; 
				}
			}
			#endregion // InitialOpacity

            #endregion // Internal Properties

            #region CollectionBase Overrides Not Support
            /// <summary>
            /// These hide the base members, so calling them on this type throws
            /// NotSupportedException; use Reset and FrameCount instead.
            /// </summary>
            public void Clear() { throw new System.NotSupportedException(); }
            public int Count { get { throw new System.NotSupportedException(); } }
            #endregion // CollectionBase

            #region Overrides
            /// <summary>
            /// Lists every expected position from 1 to frameCount and writes Null for missing
            /// frames; entries are appended with no separator.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();

                for (int i = 1; i <= this.frameCount; i++)
                {
                    AnimationFrame frame = this[i];

                    if (frame != null)
                        builder.Append(string.Format(
                            "Frame {0}: Opacity = {1}, Location = {2}, Size = {3}",
                            frame.FrameNumber, frame.Opacity, frame.Bounds.Location, frame.Bounds.Size
                            ));
                    else
                        builder.Append(string.Format("Frame {0}: Null", i));
                }

                return builder.ToString();
            }
            #endregion // Overrides
        }
        #endregion // AnimationFrameCollection Class

        #region Disposal

        #region Public Methods

        #region Dispose
		/// <summary>
        /// Clean up resources
        /// </summary>
		public void Dispose()
        {
            // ensure the object is not in the process of being disposed
            if (this.isDisposing)
                return;

            // Timers are torn down first, then the mouse events are removed and the bitmap is
            // released. isDisposed is set in finally, so even a failing step leaves the manager
            // marked disposed and later Start calls return at once.
            try
            {
                // indicate this object is being disposed
                this.isDisposing = true;

                this.InitializeAutoCloseTimer(false);
                this.InitializeSequenceTimer(false);
                this.HookEvents(false);

                if (this.windowImage != null)
                {
                    this.windowImage.Dispose();
                    this.windowImage = null; 
                }
            }
            finally
            {
                // reset this before returning
                this.isDisposing = false;
                this.isDisposed = true;
            }
        }
		#endregion // Dispose

		#region Start

        /// <summary>
        /// Begins animating the window scrolling on or off the screen.
        /// </summary>
        /// <param name="animationSequence">The type of window animation to perform.</param>
        public void Start(AnimationSequence animationSequence)
        {
            // Without a mouse enter, an immediate show also starts the auto-close timer.
            this.Start(animationSequence, false);
        }

        /// <summary>
        /// Begins animating the window scrolling on or off the screen.
        /// </summary>
        /// <param name="animationSequence">The type of window animation to perform.</param>
        /// <param name="mouseEnter">Indicates if the window is animating on/off the screen due to a mouse enter; default = false.</param>
        public void Start(AnimationSequence animationSequence, bool mouseEnter)
        {
            if (this.isDisposed)
                return;

            // None and ImmediateClose are ignored; an immediate close goes through StopImmediate
            // instead.
            if (animationSequence == AnimationSequence.None || animationSequence == AnimationSequence.ImmediateClose)
				return;

            UltraDesktopAlertWindow window = this.windowInfo.UltraDesktopAlertWindow;
			DesktopAlertWindowFormBase form = null != window ? window.Form : null;

            this.animationSequence = animationSequence;

            bool immediateShow = this.animationSequence == AnimationSequence.ImmediateShow;
            bool gradualShow = this.animationSequence == AnimationSequence.GradualShow;
            bool gradualClose = this.animationSequence == AnimationSequence.GradualClose;

            if ( immediateShow )
			{
				// An immediate show stops any running sequence and auto-close countdown before the
				// window is redrawn in full.
				this.InitializeAutoCloseTimer( false );
				this.InitializeSequenceTimer( false );

				if (null != window)
					window.DirtyControlElement();
			}

            // We need to do this only for gradual show/close. For immediate show and immediate close,
            // opacity should be 1 and full size.
            //
            if ( gradualShow || gradualClose )
				CalculateAnimationFrameInfo( animationSequence );

            // Set for every accepted sequence; for gradual ones it points at the frame the first
            // tick applies.
            this.currentFrame = 1;			

			AnimationFrameCollection frames = this.Frames;

			// An immediate show uses opacity 1 after a mouse enter and the resolved opacity
			// otherwise. Gradual sequences take the first position's opacity, such as 0.075 for a
			// fading show at 0.9 over 12 frames, or the full resolved opacity for a fading close.
			float initialOpacity = mouseEnter ? 1f : this.windowInfo.DesktopAlertPropertyCache.OpacityResolved;
            initialOpacity = immediateShow ? initialOpacity : frames.InitialOpacity;
            // A gradual show starts at its smallest first frame; an immediate show and a gradual
            // close start at full bounds, which for a close equal its first position.
            Rectangle initialBounds = (immediateShow | gradualClose) ? new Rectangle(this.fullLocation, this.fullSize) : frames.InitialBounds;

			window.Show(initialBounds, initialOpacity);

			// Start applying the scroll transition
			if ( gradualShow || gradualClose )
				this.InitializeSequenceTimer( true );

            // The auto-close countdown starts right after an immediate show unless it came from a
            // mouse enter, where OnMouseLeave rearms it instead.
            if ( immediateShow && ! mouseEnter )
                this.InitializeAutoCloseTimer( true );
        }

        #endregion // Start

        #endregion // Public Methods

        #endregion // Disposal
    }
}
