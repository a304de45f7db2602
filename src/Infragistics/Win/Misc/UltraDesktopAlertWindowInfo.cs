using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using Infragistics.Win.Misc.UltraWinDesktopAlert;


namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Class that has all information about an <see cref="DesktopAlert"/> window.
    /// </summary>
    public class UltraDesktopAlertWindowInfo : Infragistics.Shared.DisposableObject
    {
        #region Constructor

        /// <summary>
        /// Builds the window info from the show arguments; the owning desktop alert and the
        /// resolved property cache are taken from those arguments, so every later member relies on
        /// them being set here.
        /// </summary>
        internal UltraDesktopAlertWindowInfo(UltraDesktopAlert desktopAlert, UltraDesktopAlertShowWindowInfo showWindowInfo)
        {
            // Throws before anything is initialized, so no partly built window info is ever
            // created.
            if (showWindowInfo == null)
                throw new ArgumentNullException("showWindowInfo");

            // The show arguments must know their desktop alert before InitializeFrom reads
            // DesktopAlert and the resolved values from them.
            showWindowInfo.InitializeDesktopAlert(desktopAlert);

            this.InitializeFrom(showWindowInfo);
        }

        #endregion Constructor

        #region Member Variables

        private string caption = string.Empty;
        private object data;
        private string footerText = string.Empty;
        private System.Drawing.Image image;
        private string key = string.Empty;
        private bool pinned;
        private bool pinButtonVisible;
        private object sound;
        private string text = string.Empty;
        private UltraDesktopAlert owningDesktopAlert;
        private System.Windows.Forms.Control desktopAlertWindow;
        /// <summary>
        /// Default screen; InitializeFrom overwrites it with the screen from the show arguments.
        /// </summary>
        private Screen screen = Infragistics.Win.Utilities.GetPrimaryScreen();
        private ScreenPosition screenPosition;
        private Point screenLocation = Point.Empty;
        /// <summary>
        /// Size.Empty marks the size as not yet computed; WindowSize fills it in lazily.
        /// </summary>
        private Size calculatedSize = Size.Empty;
        private DesktopAlertWindowAnimationManager animationManager;
        /// <summary>
        /// Re-entrancy guards for the close helpers, since firing the Closing and Closed events can
        /// lead back into closing this same window.
        /// </summary>
        private bool isInBeforeCloseHelper = false;
        private bool isInAfterCloseHelper = false;
        private DesktopAlertMetricsBase metrics;
        private DesktopAlertButtonsCollectionBase visibleAlertButtons;
        private UltraDesktopAlertResolvedPropertyCache desktopAlertPropertyCache;
        private bool touchMetricsEnabled;

        #endregion Member Variables 

        #region Base Class Overrides

        /// <summary>
        /// Disposes of this object.
        /// </summary>
        protected override void OnDispose()
        {
            // Reading this property creates the window when none exists yet, so disposal can build
            // a window only to close it at once.
            UltraDesktopAlertWindow info = this.UltraDesktopAlertWindow;
            if (info != null)
            {
                info.Close();
                info.Dispose();
                // Cleared so that a later access to DesktopAlertWindow does not hand out the
                // disposed control.
                this.desktopAlertWindow = null;
            }

            if (this.animationManager != null)
                this.animationManager.Dispose();

            // Raised last, after the window and the animation manager are released, so listeners
            // see a fully torn-down window info.
            if (this.WindowInfoDisposed != null)
                this.WindowInfoDisposed(this);
        }

        #endregion Base Class Overrides

        #region DesktopAlert

        /// <summary>
        /// The <see cref="UltraDesktopAlert"/> which owns this desktop alert. A <b>null</b> reference will be Nothing if there is no owner.
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get
            {
                return this.owningDesktopAlert;
            }
        }

        internal UltraDesktopAlertResolvedPropertyCache DesktopAlertPropertyCache
        {
            get
            {
                return this.desktopAlertPropertyCache;
            }
        }

        #endregion DesktopAlert 

        #region DesktopAlertWindow

        /// <summary>
        /// Returns the control which supports the window look-and-feel.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public Control DesktopAlertWindow
        {
            get
            {
                // Created lazily and kept hidden; it becomes visible only through the animation
                // manager's show sequence.
                if (this.desktopAlertWindow == null)
                {
                    this.desktopAlertWindow = new UltraDesktopAlertWindow(this);

                    this.desktopAlertWindow.Visible = false;
                }

                return this.desktopAlertWindow;
            }
        }

        internal UltraDesktopAlertWindow UltraDesktopAlertWindow
        {
            get
            {
                return this.DesktopAlertWindow as UltraDesktopAlertWindow;
            }
        }

        #endregion DesktopAlertWindow 

        #region Caption

        /// <summary>
        /// The caption displayed in the notification window.
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
        }

        internal string CaptionResolved
        {
            get
            {
                // When the cache does not treat the caption as a link, the raw caption is returned
                // unchanged.
                if (this.DesktopAlertPropertyCache.TreatCaptionAsLink == false)
                    return this.Caption;

                string result = DesktopAlertUtilities.TextToLink(this.Caption);

                return result;
            }
        }

        #endregion Caption 

        #region Data

        /// <summary>
        /// An object that can be associated with this desktop alert.
        /// </summary>
        /// <remarks>
        /// <para class="body">The value associated with this property is not semantically processed. It is provided to allow association of some user defined data with the <see cref="UltraDesktopAlertWindowInfo"/>.</para>
        /// </remarks>
        /// <seealso cref="UltraDesktopAlert.Show(string, object, Image, string, string, DesktopAlertWindowSettings)"/>
        public object Data
        {
            get { return this.data; }
        }
        #endregion Data 

        #region FooterText

        /// <summary>
        /// The footer text displayed at the bottom of the notification window.
        /// </summary>
        public string FooterText
        {
            get { return this.footerText; }
        }

        internal string FooterTextResolved
        {
            get
            {
                if (this.DesktopAlertPropertyCache.TreatFooterTextAsLink == false)
                    return this.FooterText;

                string result = DesktopAlertUtilities.TextToLink(this.FooterText);

                return result;
            }
        }

        #endregion FooterText 

        #region Image

        /// <summary>
        /// The image displayed in the notification window.
        /// </summary>
        public Image Image
        {
            get { return this.image; }
        }

        /// <summary>
        /// The image displayed in the notification window, falling back to the image of the window appearance.
        /// </summary>
        public Image ImageResolved
        {
            get
            {
                System.Drawing.Image result = null;

                // An image given in the show arguments takes precedence over the appearance image.
                if (this.image != null)
                    result = this.image;
                else
                {
                    var desktopAlert = this.DesktopAlert;
                    var desktopAlertPropertyCache = this.DesktopAlertPropertyCache;

                    // The appearance image is only looked up when an owner exists and the resolved
                    // image size is non-empty; otherwise the result stays null.
                    if (desktopAlert != null && !desktopAlertPropertyCache.ImageSizeResolved.IsEmpty)
                    {
                        AppearanceData appearanceData = new AppearanceData();
                        // Only the Image flag is requested, so just that part of the appearance
                        // gets resolved.
                        AppearancePropFlags flags = AppearancePropFlags.Image;

                        desktopAlert.AppearanceManager.ResolveWindowAppearance(
                            DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.ClientArea,
                            ref appearanceData, ref flags);

                        result = appearanceData.Image as System.Drawing.Image;
                    }
                }

                return result;
            }
        }

        #endregion Image 

        #region Key

        /// <summary>
        /// Returns the key associated with the desktop alert.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Unlike objects in an <see cref="System.Windows.Forms.ImageList"/> or <see cref="System.Windows.Forms.Control.ControlCollection"/>, desktop alert keys are case-sensitive.
        /// </para>
        /// </remarks>
        public string Key
        {
            get { return this.key; }
        }

        internal bool HasKey
        {
            // Both a null key and an empty key count as having no key.
            get { return this.key != null && this.key.Length > 0; }
        }

        #endregion Key 

        #region Pinned

        /// <summary>
        /// Indicates if the desktop alert window is pinned open.
        /// </summary>
        /// <remarks>
        /// <para class="body">Indicates whether the specific window will remain open which is necessary when the <see cref="UltraDesktopAlert.AutoClose"/> property is set to true. A pinned window will not close until the user closes it by clicking the close button or invoking <see cref="UltraDesktopAlertWindowInfo.Close"/>. The user can also click on the pin to 'unpin' <see cref="UltraDesktopAlertWindowInfo"/> by default. This behaviour can be controlled by the <see cref="UltraDesktopAlert.AllowUnpinByUser"/> property. Changing the value of the <i>Pinned</i> property updates the <i>Pinned</i> property of the actual pin element that is visible in the window's caption.</para>
        /// </remarks>
        /// <seealso cref="PinButtonVisible"/>
        /// <seealso cref="UltraDesktopAlert.AutoClose"/>
        /// <seealso cref="UltraDesktopAlert.ShowPinButton"/>
        /// <seealso cref="UltraDesktopAlert.AllowUnpinByUser"/>
        /// <seealso cref="UltraDesktopAlertWindowUIElement.UltraDesktopAlertWindow"/>
        /// <seealso cref="PinButtonUIElement.Pinned"/>
        public bool Pinned
        {
            get { return this.pinned; }
            // A change through the public setter always refreshes the pin element and re-checks
            // the auto close timer.
            set { this.SetPinnedHelper(value, true, true); }
        }

        internal void SetPinnedHelper(bool newValue, bool updateUI, bool verifyAutoCloseTimer)
        {
            // Setting the same value again does nothing: no redraw and no timer change.
            if (newValue != this.pinned)
            {
                this.pinned = newValue;

                // The pin element only needs redrawing when it is shown.
                if (updateUI && this.PinButtonVisible)
                {
                    UltraDesktopAlertWindow desktopAlertWindow = this.UltraDesktopAlertWindow;

                    UltraDesktopAlertWindowUIElement uiRoot = desktopAlertWindow == null ? null : desktopAlertWindow.UIElement;

                    if (uiRoot != null)
                    {
                        // The pin element is found by type; if the element tree has not been built
                        // yet, the redraw is skipped.
                        PinButtonUIElement pinElement = uiRoot.GetDescendant(typeof(PinButtonUIElement)) as PinButtonUIElement;

                        if (pinElement != null)
                            pinElement.DirtyChildElements(true);
                    }
                }

                if (verifyAutoCloseTimer)
                {
                    // Uses the desktopAlertWindow field directly, so the window must already exist
                    // when the timer check is requested.
                    Point mousePosition = this.desktopAlertWindow.PointToClient(System.Windows.Forms.Control.MousePosition);

                    // While the mouse is over the window the timer is left alone; otherwise the
                    // auto close timer is reinitialized for the new pinned state.
                    if (!this.desktopAlertWindow.ClientRectangle.Contains(mousePosition))
                        this.animationManager.InitializeAutoCloseTimer(true);
                }
            }
        }
        #endregion Pinned 

        #region PinButtonVisible

        /// <summary>
        /// Indicates if the pin element is visible in the notification window.
        /// </summary>
        /// <remarks>
        /// <para class="body">If true, indicates that the pin element is made visible to the user. This property cannot be changed after the desktop alert window is shown using <see cref="UltraDesktopAlert.Show(string,object,Image,string,string,DesktopAlertButtonCollection,DesktopAlertWindowSettings)"/>. In this case, the property is only read-only. This property is only applicable when <see cref="DesktopAlert.AutoClose"/> is set to true.</para>
        /// </remarks>
        public bool PinButtonVisible
        {
            get { return this.pinButtonVisible; }
        }
        #endregion PinButtonVisible 

        #region Sound

        /// <summary>
        /// Specifies the sound which is played when the window is displayed.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note: </b> You must specify the Data type (either the <see cref="SoundEvents"/>, a string that specifies the file path/name, or a Stream) of the value that you pass as part of the show arguments in the call to <see cref="UltraDesktopAlert.Show(string,object,Image,string,string,DesktopAlertWindowSettings)" />.
        /// </para>
        /// </remarks>
        /// <seealso cref="UltraDesktopAlert.Show(string,object,Image,string,string,DesktopAlertWindowSettings)" />
        public object Sound
        {
            get { return this.sound; }
        }
        #endregion Sound 

        #region Text

        /// <summary>
        /// The text displayed in the main part of the notification window.
        /// </summary>
        public string Text
        {
            get { return this.text; }
        }

        internal string TextResolved
        {
            get
            {
                if (this.DesktopAlertPropertyCache.TreatTextAsLink == false)
                    return this.Text;

                string result = DesktopAlertUtilities.TextToLink(this.Text);

                return result;
            }
        }

        #endregion TextText 

        #region ScreenLocation

        internal Point ScreenLocation
        {
            get
            {
                Point result = Point.Empty;

                // initialize the size
                Size size = this.WindowSize;

                // Manual means the location given in the show arguments is used; every other
                // position is worked out from the window size and the screen.
                var screenPositionResolved = this.screenPosition;

                if (screenPositionResolved == ScreenPosition.Manual)
                {
                    // use the supplied location. if this has been set i will make an attempt
                    // to ensure that at least the top edge is visible.
                    result = this.screenLocation;

                    // Adjusts the manual location so that at least the top edge of the window
                    // stays on screen.
                    DesktopAlertWindowLocationManager.VerifyScreenLocation(ref result, size);
                }
                else
                    result = DesktopAlertWindowLocationManager.GetScreenLocation(this, this.screenPosition, size, this.screen);

                return result;
            }
        }

        #endregion ScreenLocation 

        #region ScreenPosition

        /// <summary>
        /// Gets the position on the screen the window should appear at.
        /// </summary>
        /// <seealso cref="UltraDesktopAlert.ScreenPosition"/>
        internal ScreenPosition ScreenPosition
        {
            get { return this.screenPosition; }
        }

        #endregion ScreenPosition

        #region Screen
        /// <summary>
        /// Gets the screen on which the windows are displayed.
        /// </summary>
        internal System.Windows.Forms.Screen Screen
        {
            get { return this.screen; }
        }
        #endregion Screen

        #region Bounds

        /// <summary>
        /// Returns the bounds of the desktop alert window.
        /// </summary>
        public Rectangle Bounds
        {
            get 
            {
                // Without an animation manager the window has never been shown, so the bounds are
                // empty.
                if (this.animationManager == null)
                    return Rectangle.Empty;

                return new Rectangle(this.animationManager.Location, this.WindowSize);
            }
        }
        #endregion Bounds

        #region AnimationManager

        /// <summary>
        /// Returns the animation manager responsible for the showing/hiding of the notification window.
        /// </summary>
        internal DesktopAlertWindowAnimationManager AnimationManager
        {
            get 
            {
                if (this.animationManager == null)
                    this.animationManager = new DesktopAlertWindowAnimationManager(this);

                return this.animationManager;
            }
        }
        #endregion AnimationManager

        #region Metrics

        /// <summary>
        /// Returns the metrics which determine the window elements.
        /// </summary>
        internal DesktopAlertMetricsBase Metrics
        {
            get
            {
                if (this.metrics == null)
                {
                    // The metrics style is chosen once and cached; a later change to the owner's
                    // style does not affect this window.
                    bool office2007Style = this.owningDesktopAlert.IsOffice2007Style;

                    if (office2007Style)
                        this.metrics = new Office2007Metrics(this);
                    else
                        this.metrics = new WindowsLiveMessengerMetrics(this);
                }

                return this.metrics;
            }
        }

        #endregion Metrics

        #region WindowSize

        /// <summary>
        /// Returns the size of the window as determined by its content.
        /// </summary>
        internal Size WindowSize
        {
            get
            {
                // Computed once from the metrics and cached. A computed size that is itself
                // Size.Empty would be recomputed on every access.
                if (this.calculatedSize == Size.Empty)
                {
                    DesktopAlertMetricsBase metrics = this.Metrics;
                    this.calculatedSize = metrics.WindowSize;
                }

                return this.calculatedSize;
            }
        }

        #endregion WindowSize

        #region AutoCloseResolved

        internal bool AutoCloseResolved
        {
            get 
            {
                var propertyCache = this.DesktopAlertPropertyCache;    

                // A pinned window never auto closes, whatever the owner's setting.
                if (this.pinned)
                    return false;
                else
                    return propertyCache.AutoCloseResolved;
            }
        }

        #endregion AutoCloseResolved 
    
        #region VisibleAlertButtons

        internal DesktopAlertButtonsCollectionBase VisibleAlertButtons
        {
            get
            {
                UltraDesktopAlert desktopAlert = this.DesktopAlert;

                // Falls back to the owner's buttons when the show arguments did not create their
                // own collection.
                if (this.visibleAlertButtons == null)
                    return desktopAlert.VisibleAlertButtons;

                return this.visibleAlertButtons;
            }
        }
        #endregion VisibleAlertButtons

        #region IsAnimating
        /// <summary>
        /// Indicates if the window is currently in the process of animating as a result of a show/hide request.
        /// </summary>
        internal bool IsAnimating
        {
            get { return this.animationManager == null ? false : this.animationManager.IsAnimating; }
        }
        #endregion IsAnimating

        #region TouchMetricsEnabled
        internal bool TouchMetricsEnabled
        {
            get { return this.touchMetricsEnabled; }
        }
        #endregion TouchMetricsEnabled

        #region Methods

        #region Close

        /// <summary>
        /// Causes the notification window to animate out of view.
        /// </summary>
        /// <seealso cref="UltraDesktopAlert.ClosingEvent"/>
        /// <seealso cref="DesktopAlertClosingEventArgs"/>
        /// <seealso cref="DesktopAlertCloseReason"/>
        /// <seealso cref="UltraDesktopAlert.Close(IEnumerable{UltraDesktopAlertWindowInfo})"/>
        /// <seealso cref="DesktopAlertWindowSettings.ReactivateOnClose"/>
        public void Close()
        {
            this.BeforeCloseHelper(DesktopAlertCloseReason.Programmatic);
        }

        internal void BeforeCloseHelper(DesktopAlertCloseReason closeReason)
        {
            // Stops re-entry while the Closing event handlers run.
            if (this.isInBeforeCloseHelper)
                return;

            try
            {
                this.isInBeforeCloseHelper = true;

                var desktopAlert = this.DesktopAlert;
                var propertyCache = this.DesktopAlertPropertyCache;
                var animationManager = this.AnimationManager;

                // fireEvent is not read later; the Closing event below is raised for every close
                // reason.
                bool fireEvent = closeReason != DesktopAlertCloseReason.AutoCloseTimerElapsed;
                // A timer close with a close animation stops the animation manager instead of
                // closing straight away.
                bool checkAutoClose = closeReason == DesktopAlertCloseReason.AutoCloseTimerElapsed && propertyCache.AnimationStyleAutoCloseResolved != AnimationStyle.None;

                DesktopAlertClosingEventArgs e = new DesktopAlertClosingEventArgs(this, closeReason);
                desktopAlert.EventManager.FireEvent(DesktopAlertEventIds.DesktopAlertClosing, e);

                // A cancelled close re-shows the window immediately, except when the close comes
                // from disposal, which cannot be cancelled.
                bool performImmediateShow = e.Cancel && closeReason != DesktopAlertCloseReason.Disposed;

                if (performImmediateShow)
                    animationManager.Start(AnimationSequence.ImmediateShow);
                else if (checkAutoClose)
                    animationManager.Stop();
                else
                    AfterCloseHelper();
            }
            finally
            {
                this.isInBeforeCloseHelper = false;
            }
        }

        internal void AfterCloseHelper()
        {
            // Blocks re-entry caused by Closed handlers or by the Dispose below.
            if (this.isInAfterCloseHelper)
                return;

            try
            {
                this.isInAfterCloseHelper = true;

                var desktopAlert = this.DesktopAlert;
                this.UltraDesktopAlertWindow.Close();

                DesktopAlertClosedEventArgs e = new DesktopAlertClosedEventArgs(this);
                desktopAlert.EventManager.FireEvent(DesktopAlertEventIds.DesktopAlertClosed, e);
            }
            finally
            {
                // Runs in the finally block, so the window info is disposed even if closing the
                // window or a Closed handler throws.
                this.Dispose();

                // The flag is left set rather than reset, so any later call returns without doing
                // anything.
                this.isInAfterCloseHelper = true;
            }
        }
        #endregion Close 

        #region Show
        internal void Show()
        {
            var desktopAlert = this.DesktopAlert;
            var propertyCache = this.DesktopAlertPropertyCache;

            AnimationStyle animationStyleShow = propertyCache.AnimationStyleShowResolved;

            // With no show animation the window is shown at once instead of being animated into
            // view.
            var animationSequence = animationStyleShow == AnimationStyle.None ? AnimationSequence.ImmediateShow : AnimationSequence.ShowVisible;
            
            var info = desktopAlert.WindowInfoManager;

            try
            {
                // When multiple windows are not allowed, every open window is closed before this
                // one is registered.
                if (!propertyCache.AllowMultipleWindows)
                    info.CloseAll();

                info.Register(this);

                DesktopAlertWindowAnimationManager animationManager = this.AnimationManager;

                // Creating the animation manager, or registering, can leave this object disposed;
                // in that case showing stops quietly.
                if (this.Disposed)
                    return;

                // The window image is captured before the animation starts; the animated element
                // draws this bitmap.
                animationManager.CreateWindowImage();

                this.PlaySound();

                animationManager.Start(animationSequence);
            }
            catch (Exception e)
            {
                // Any failure while showing disposes this window info and then throws the
                // exception again.
                this.Dispose();

                // throw e resets the exception's stack trace to this line.
                throw e;
            }
        }

        private void PlaySound()
        {
            object sound = this.Sound;
            if (sound != null)
            {
                System.Media.SoundPlayer player = null;
                // System sounds and SoundEvents values play through SystemSounds; a string is a
                // file path and a Stream is wave data for SoundPlayer.
                bool playClassic = sound is SystemSound || sound is SystemSounds || sound is SoundEvents;

                if (sound is string || sound is System.IO.Stream)
                {
                    try
                    {
                        if (sound is string)
                            player = new System.Media.SoundPlayer(sound as string);
                        else
                            player = new System.Media.SoundPlayer(sound as System.IO.Stream);

                        player.Play();
                        player.Dispose();

                        playClassic = false;
                    }
                    catch
                    {
                        // If the file or stream cannot be played, the default beep is played
                        // instead.
                        sound = SystemSounds.Beep;
                        playClassic = true;
                    }
                }

                if (playClassic)
                {
                    System.Media.SystemSound soundData = null;

                    if (sound is SoundEvents)
                    {
                        SoundEvents soundEvent = (SoundEvents)sound;

                        if (soundEvent == SoundEvents.Asterisk)
                            soundData = SystemSounds.Asterisk;
                        else if (soundEvent == SoundEvents.Exclamation)
                            soundData = SystemSounds.Exclamation;
                        else if (soundEvent == SoundEvents.Hand)
                            soundData = SystemSounds.Hand;
                        else if (soundEvent == SoundEvents.Question)
                            soundData = SystemSounds.Question;
                        else
                            soundData = SystemSounds.Beep;
                    }
                    else
                        soundData = sound as System.Media.SystemSound;

                    // A sound of any other type gives null here and nothing is played.
                    if (soundData != null)
                    {
                        soundData.Play();
                    }
                }
            }
        }

        #endregion Show 

        #region InitializeFrom

        internal void InitializeFrom(UltraDesktopAlertShowWindowInfo showWindowInfo)
        {
            this.owningDesktopAlert = showWindowInfo.DesktopAlert;
            this.caption = showWindowInfo.Caption;
            this.data = showWindowInfo.Data;
            this.footerText = showWindowInfo.FooterText;
            this.key = showWindowInfo.Key;
            this.image = showWindowInfo.Image;
            this.pinned = showWindowInfo.Pinned;
            this.pinButtonVisible = showWindowInfo.PinButtonVisible;
            this.sound = showWindowInfo.Sound;
            this.text = showWindowInfo.Text;
            this.screen = showWindowInfo.Screen;
            this.screenLocation = showWindowInfo.ScreenLocation;
            this.screenPosition = showWindowInfo.ScreenPositionResolved;

            // Per-window buttons are copied only when the show arguments created their own
            // collection; null means the owner's buttons are used.
            this.visibleAlertButtons = showWindowInfo.HasCreatedVisibleAlertButtonsCollection ? showWindowInfo.VisibleAlertButtons : null;

            // A new resolved property cache is made for each window from the owner's current
            // settings.
            this.desktopAlertPropertyCache = new UltraDesktopAlertResolvedPropertyCache(this.owningDesktopAlert);
            this.touchMetricsEnabled = showWindowInfo.TouchMetricsEnabledResolved;
        }

        #endregion InitializeFrom 

        #region Move

        internal void Move(Point screenPos)
        {
            Size size = this.WindowSize;

            // verify that the specified point will place it on screen
            DesktopAlertWindowLocationManager.VerifyScreenLocation(ref screenPos, size, true);

            UltraDesktopAlertWindow desktopAlertWindow = this.UltraDesktopAlertWindow;

            if (desktopAlertWindow != null)
            {
                if (this.DesktopAlertPropertyCache.TileMultipleWindows)
                {
                    // While windows are tiled, a move is dropped if VerifyNoOverlap returns false.
                    if (DesktopAlertWindowLocationManager.VerifyNoOverlap(
                        ref screenPos, size, this, this.DesktopAlert.WindowInfoManager.WindowInfoList, false))
                    {
                        // The animation manager location is kept in step with the real window,
                        // because Bounds is read from it.
                        this.AnimationManager.Location = screenPos;
                        desktopAlertWindow.MoveWindow(screenPos);
                    }
                }
                else
                {
                    this.AnimationManager.Location = screenPos;
                    desktopAlertWindow.MoveWindow(screenPos);
                }
            }
        }
        #endregion Move

        #region GetLinkStatus

        internal FormattedTextLinkStatus GetLinkStatus(DesktopAlertLinkType linkType)
        {
            string source = string.Empty;

            switch (linkType)
            {
                case DesktopAlertLinkType.Caption:
                    {
                        source = this.CaptionResolved;
                        break;
                    }
                case DesktopAlertLinkType.Text:
                    {
                        source = this.TextResolved;
                        break;
                    }
                case DesktopAlertLinkType.FooterText:
                    {
                        source = this.FooterTextResolved;
                        break;
                    }
            }

            // Empty text never has a link, so parsing is skipped.
            if (source.Length > 0)
            {
                try
                {
                    // Text that fails to parse counts as having no link; the catch handles it.
                    FormattedLinkLabel.ParsedFormattedTextValue parsedValue = new FormattedLinkLabel.ParsedFormattedTextValue(source);

                    if (parsedValue.IsLink)
                        return FormattedTextLinkStatus.OnlyLink;
                    else if (parsedValue.ContainsLink)
                        return FormattedTextLinkStatus.MultipleItemsWithLink;
                    else
                        return FormattedTextLinkStatus.NoLink;
                }
                catch
                {
                    // The string has invalid formatting
                    return FormattedTextLinkStatus.NoLink;
                }
            }
            else
                return FormattedTextLinkStatus.NoLink;
        }

        #endregion GetLinkStatus

        #region WindowInfoDisposedHandler

        internal event DesktopAlertWindowInfoDisposedHandler WindowInfoDisposed;
        #endregion WindowInfoDisposedHandler

        #endregion Methods
    }
}
