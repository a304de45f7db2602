using System;
using System.Drawing;
namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// Utility class to cache resolved property values.
    /// </summary>
    internal class UltraDesktopAlertResolvedPropertyCache
    {
        /// <summary>
        /// the cached version of the IsOffice2007Style
        /// </summary>
        internal bool IsOffice2007Style;

		/// <summary>
		/// the cached version of the FixedSize
		/// </summary>
		internal Size FixedSizeResolved = Size.Empty;

        /// <summary>
        /// the cached version of the <see cref="UltraDesktopAlert.ButtonStyle"/>
        /// </summary>
        internal UIElementButtonStyle ButtonStyleResolved;

        /// <summary>
        /// the cached version of the ImageSize
        /// </summary>
        internal Size ImageSizeResolved = Size.Empty;

        /// <summary>
        /// the cached version of the ButtonImageSize
        /// </summary>
        internal Size ButtonImageSizeResolved = Size.Empty;

        /// <summary>
        /// the cached version of the CloseButtonVisible
        /// </summary>
        internal bool CloseButtonVisibleResolved;

        /// <summary>
        /// the cached version of the DropDownButtonVisible
        /// </summary>
        internal bool DropDownButtonVisibleResolved;

        /// <summary>
        /// the cached version of the CationAreaImageSize
        /// </summary>
        internal Size CaptionAreaImageSizeResolved = Size.Empty;

        /// <summary>
        /// the cached version of the AutoClose
        /// </summary>
        internal bool AutoCloseResolved;

        /// <summary>
        /// the cached version of the <see cref="AnimationStyleShow"/>
        /// </summary>
        internal AnimationStyle AnimationStyleShowResolved = AnimationStyle.Default;

        /// <summary>
        /// the cached version of the <see cref="AnimationStyleAutoClose"/>
        /// </summary>
        internal AnimationStyle AnimationStyleAutoCloseResolved = AnimationStyle.Default;

        /// <summary>
        /// the cached version of the <see cref="AutoCloseDelay"/>
        /// </summary>
        internal int AutoCloseDelayResolved;

        /// <summary>
        /// the cached version of the <see cref="Opacity"/>
        /// </summary>
        internal float OpacityResolved;

        /// <summary>
        /// the cached version of the <see cref="MultipleWindowDisplayStyle"/>
        /// </summary>
        internal MultipleWindowDisplayStyle MultipleWindowDisplayStyleResolved = MultipleWindowDisplayStyle.None;

        /// <summary>
        /// The cached version of the <see cref="UltraDesktopAlert.TreatCaptionAsLink"/>
        /// </summary>
        internal bool TreatCaptionAsLink;

        /// <summary>
        /// The cached version of the <see cref="UltraDesktopAlert.TreatTextAsLink"/>
        /// </summary>
        internal bool TreatTextAsLink;

        /// <summary>
        /// The cached version of the <see cref="UltraDesktopAlert.TreatFooterTextAsLink"/>
        /// </summary>
        internal bool TreatFooterTextAsLink;

        /// <summary>
        /// Initializes a new instance of the<see cref="UltraDesktopAlertResolvedPropertyCache"/> class.
        /// </summary>
        /// <param name="desktopAlert">Owning  instance.</param>
        internal UltraDesktopAlertResolvedPropertyCache(UltraDesktopAlert desktopAlert)
        {
            // The cache is filled from the alert immediately, so it cannot exist without one.
            if (desktopAlert == null)
                throw new ArgumentNullException("desktopAlert");

            this.InitializeFrom(desktopAlert);
        }

        /// <summary>
        /// Initializes the cached metrics from the specified <see cref="UltraDesktopAlert"/>.
        /// </summary>
        /// <param name="desktopAlert">Owning  instance.</param>
        private void InitializeFrom(UltraDesktopAlert desktopAlert)
        {
			// A snapshot taken at construction; later changes on the alert are not seen until a
			// new cache is built.
			this.IsOffice2007Style = desktopAlert.IsOffice2007Style;
			this.FixedSizeResolved = desktopAlert.FixedSizeResolved;
            this.ButtonStyleResolved = desktopAlert.ButtonStyleResolved;
            this.ImageSizeResolved = desktopAlert.ImageSizeResolved;
            this.ButtonImageSizeResolved = desktopAlert.ButtonImageSizeResolved;
            this.CloseButtonVisibleResolved = desktopAlert.CloseButtonVisibleResolved;
            this.DropDownButtonVisibleResolved = desktopAlert.DropDownButtonVisibleResolved;
            this.CaptionAreaImageSizeResolved = desktopAlert.CaptionAreaImageSizeResolved;

            this.AutoCloseResolved = desktopAlert.AutoCloseResolved;
            this.AnimationStyleShowResolved = desktopAlert.AnimationStyleShowResolved;
            this.AnimationStyleAutoCloseResolved = desktopAlert.AnimationStyleAutoCloseResolved;
            this.AutoCloseDelayResolved = desktopAlert.AutoCloseDelayResolved;

            this.OpacityResolved = desktopAlert.OpacityResolved;

            this.MultipleWindowDisplayStyleResolved = desktopAlert.MultipleWindowDisplayStyleResolved;

            this.TreatCaptionAsLink = desktopAlert.TreatCaptionAsLinkResolved;

            this.TreatTextAsLink = desktopAlert.TreatTextAsLinkResolved;
            this.TreatFooterTextAsLink = desktopAlert.TreatFooterTextAsLinkResolved;
        }

        /// <summary>
        /// Returns true if the <see cref="UltraDesktopAlert"/> supports multiple windows at the same time.
        /// </summary>
        internal bool AllowMultipleWindows
        {
            // Any display style other than None allows several windows; Tiled additionally
            // arranges them side by side.
            get { return this.MultipleWindowDisplayStyleResolved != MultipleWindowDisplayStyle.None; }
        }

        /// <summary>
        /// If true, the <see cref="UltraDesktopAlert"/> will attempt to arrange multiple windows
        /// next to each other.
        /// </summary>
        internal bool TileMultipleWindows
        {
            get { return this.MultipleWindowDisplayStyleResolved == MultipleWindowDisplayStyle.Tiled; }
        }
	}
}
