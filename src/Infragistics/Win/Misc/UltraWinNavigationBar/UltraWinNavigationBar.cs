/*
 * Holds the event-argument types raised by the navigation bar and two internal helpers used to
 * draw and lay it out. NavigationBarImageManager loads embedded bitmaps on first request, keeps
 * them until disposed, and supplies color maps that recolor marker colors in those bitmaps.
 * NavigationBarMetrics combines fixed pixel constants with the bar's image size, fonts, action
 * buttons and selected locations. From these it works out how wide the navigation path is, which
 * selected locations fit, and how large the location drop-down lists are. It caches text heights,
 * the path-visibility result and the list of hidden locations; the Dirty methods clear those
 * caches so the next read recomputes them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    #region Event args

    /// <summary>
    /// Carries the location that became selected; the value is fixed by the constructor and cannot
    /// be changed by a handler.
    /// </summary>
    public class SelectedLocationChangedEventArgs : System.EventArgs
    {
        public SelectedLocationChangedEventArgs(UltraNavigationBarLocation selectedLocation)
        {
            this.selectedLocation = selectedLocation;
        }

        UltraNavigationBarLocation selectedLocation;
        public UltraNavigationBarLocation SelectedLocation
        {
            get
            {
                return this.selectedLocation;
            }
        }
    }

    /// <summary>
    /// Lets a handler react to a path that could not be parsed: it can replace Path, suppress or
    /// reword the message box, and choose whether editing continues. InvalidText keeps the text as
    /// originally passed in.
    /// </summary>
    public class NavigationPathParseErrorEventArgs : System.EventArgs
    {
        public NavigationPathParseErrorEventArgs(string path)
        {
            this.path = path;
            // InvalidText is copied once here, so a handler that later assigns Path does not
            // change InvalidText or the default error message built from it.
            this.invalidText = this.path;
        }

        string invalidText = string.Empty;
        public string InvalidText
        {
            get
            {
                return this.invalidText;
            }
        }

        string path = string.Empty;
        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        /// <summary>
        /// Defaults to true, so a message is shown unless a handler turns it off.
        /// </summary>
        bool displayErrorMessage = true;
        public bool DisplayErrorMessage
        {
            get
            {
                return this.displayErrorMessage;
            }
            set
            {
                this.displayErrorMessage = value;
            }
        }

        string errorMessage = string.Empty;
        public string ErrorMessage
        {
            get
            {
                // Both null and empty count as unset, so assigning an empty string brings back the
                // default resource message, which is formatted with the original invalid text.
                if (null == this.errorMessage || this.errorMessage.Length <= 0)
                    return SR.GetString("NavigationPathParseErrorEventArgs_DefaultErrorMessage", this.invalidText);
                else
                    return this.errorMessage;
            }
            set
            {
                this.errorMessage = value;
            }
        }

        string errorMessageCaption = string.Empty;
        public string ErrorMessageCaption
        {
            get
            {
                // As with ErrorMessage, a null or empty value falls back to the default caption
                // from resources.
                if (null == this.errorMessageCaption || this.errorMessageCaption.Length <= 0)
                    return SR.GetString("NavigationPathParseErrorEventArgs_DefaultErrorMessageCaption");
                else
                    return this.errorMessageCaption;
            }
            set
            {
                this.errorMessageCaption = value;
            }
        }

        /// <summary>
        /// Defaults to true, so editing continues after a parse error unless a handler clears it.
        /// </summary>
        bool stayInEditMode = true;
        public bool StayInEditMode
        {
            get
            {
                return this.stayInEditMode;
            }
            set
            {
                this.stayInEditMode = value;
            }
        }
    }

    /// <summary>
    /// Adds no data to LocationEventArgs; the override only returns the base value.
    /// </summary>
    public class LocationCollapsedEventArgs : LocationEventArgs
    {
        #region Constructor

        public LocationCollapsedEventArgs(UltraNavigationBarLocation location)
            : base(location)
        {

        }

        #endregion Constructor

        #region Location Property

        /// <summary>
        /// Gets the <see cref="UltraNavigationBarLocation"/> for which the <see cref="UltraNavigationBar.LocationCollapsed"/> event fired.
        /// </summary>
        public override UltraNavigationBarLocation Location
        {
            get
            {
                return base.Location;
            }
        }

        #endregion Location Property
    }

    /// <summary>
    /// Derives from CancelEventArgs, so a handler can set Cancel to suppress the tooltip or change
    /// its text and screen position before it appears.
    /// </summary>
    public class ToolTipDisplayingEventArgs : CancelEventArgs
    {
        public ToolTipDisplayingEventArgs(string toolTipText, Point screenLocation)
        {
            this.toolTipText = toolTipText;
            this.screenLocation = screenLocation;
        }

        string toolTipText = string.Empty;
        public virtual string ToolTipText
        {
            get
            {
                // A null assignment is read back as an empty string, so readers of ToolTipText
                // never receive null.
                if (null == this.toolTipText)
                    return string.Empty;
                else
                    return this.toolTipText;
            }
            set
            {
                this.toolTipText = value;
            }
        }

        Point screenLocation = Point.Empty;
        public Point ScreenLocation
        {
            get
            {
                return this.screenLocation;
            }
            set
            {
                this.screenLocation = value;
            }
        }
    }

    /// <summary>
    /// Adds the location, which part of it (by LocationElementKind) the tooltip is for, and whether
    /// its text is already fully visible. A handler can use the last value to skip tooltips that
    /// would only repeat visible text.
    /// </summary>
    public class LocationToolTipDisplayingEventArgs : ToolTipDisplayingEventArgs
    {
        public LocationToolTipDisplayingEventArgs(string toolTipText, Point screenLocation, UltraNavigationBarLocation location, LocationElementKind elementKind, bool isTextFullyVisible)
            : base(toolTipText, screenLocation)
        {
            this.location = location;
            this.elementKind = elementKind;
            this.isTextFullyVisible = isTextFullyVisible;
        }

        UltraNavigationBarLocation location;
        public UltraNavigationBarLocation Location
        {
            get
            {
                return this.location;
            }
        }

        LocationElementKind elementKind;
        public LocationElementKind ElementKind
        {
            get
            {
                return this.elementKind;
            }
        }

        bool isTextFullyVisible = true;
        public bool IsTextFullyVisible
        {
            get
            {
                return this.isTextFullyVisible;
            }
        }

        #region Overrides

        /// <summary>
        /// Passes straight through to the base property, including its null-to-empty behavior.
        /// </summary>
        public override string ToolTipText
        {
            get
            {
                return base.ToolTipText;
            }
            set
            {
                base.ToolTipText = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Tooltip arguments for an action button; the button reference is read-only.
    /// </summary>
    public class ActionButtonToolTipDisplayingEventArgs : ToolTipDisplayingEventArgs
    {
        public ActionButtonToolTipDisplayingEventArgs(string toolTipText, Point screenLocation, UltraNavigationBarActionButton actionButton)
            : base(toolTipText, screenLocation)
        {
            this.actionButton = actionButton;
        }

        UltraNavigationBarActionButton actionButton;
        public UltraNavigationBarActionButton ActionButton
        {
            get
            {
                return this.actionButton;
            }
        }

        #region Overrides

        /// <summary>
        /// Passes straight through to the base property, including its null-to-empty behavior.
        /// </summary>
        public override string ToolTipText
        {
            get
            {
                return base.ToolTipText;
            }
            set
            {
                base.ToolTipText = value;
            }
        }

        #endregion
    }

    #endregion

    #region NavigationBarImageManager

    /// <summary>
    /// Loads each bitmap from the assembly's manifest resources on first use and holds it in an
    /// array slot indexed by the ImageName value. Calling Dispose through IDisposable releases
    /// them.
    /// </summary>
    internal class NavigationBarImageManager : IDisposable
    {
        /// <summary>
        /// Resource name prefix; combined with the image name and a .bmp extension in GetBitmap.
        /// </summary>
        private readonly static string imageFolderName = "UltraNavigationBar.Images";
        /// <summary>
        /// The array has ImageCount slots and is indexed by (int)imageName, so each ImageName other
        /// than Undefined must have a value from 0 to ImageCount - 1 for the lookup to stay in
        /// range.
        /// </summary>
        private Bitmap[] bitmaps = new Bitmap[ImageCount];

        #region Constuctor

        internal NavigationBarImageManager()
        {
        }

        #endregion Constuctor

        #region Internal Methods

        /// <summary>
        /// Returns the specified image's bitmap.
        /// </summary>
        /// <param name="imageName">One of the <see cref="ImageName"/> values identifying a bitmap.</param>
        /// <returns>Returns the <see cref="Bitmap"/>, or null if the imageName parameter was Undefined.</returns>
        public Bitmap GetBitmap(ImageName imageName)
        {
            // Undefined has no slot or resource, so it is handled before any indexing.
            if (ImageName.Undefined == imageName)
                return null;

            int index = (int)imageName;
            // A null slot means not yet loaded or released by Dispose; either way the bitmap is
            // read again from resources.
            if (null == this.bitmaps[index])
            {
                // The enum value is formatted by name, so ImageName.Folder produces
                // "UltraNavigationBar.Images.Folder.bmp".
                string bitmapName = string.Format("{0}.{1}.bmp", NavigationBarImageManager.imageFolderName, imageName);
                Type type = typeof(UltraNavigationBar);
                // This overload scopes the resource name by the namespace of UltraNavigationBar,
                // so resources are looked up relative to that type.
                System.IO.Stream stream = type.Module.Assembly.GetManifestResourceStream(type, bitmapName);
                // The as-cast yields null when the decoded image is not a Bitmap, and a null slot
                // is loaded again on the next call.
                Bitmap image = System.Drawing.Image.FromStream(stream) as Bitmap;
                this.bitmaps[index] = image;
            }

            return this.bitmaps[index];
        }

        /// <summary>
        /// Returns the pixel size of the filled area of the specified image.
        /// </summary>
        /// <param name="imageName">The name of the image whose size is requested.</param>
        public static Size GetImageSize(ImageName imageName)
        {
            Size size = Size.Empty;
            switch (imageName)
            {
                case ImageName.Folder:
                    size = new Size(16, 16);
                    break;

                case ImageName.ChevronLeft:
                    size = new Size(8, 5);
                    break;

                case ImageName.DropDownButtonDown:
                    size = new Size(8, 5);
                    break;

                case ImageName.DropDownButtonRight:
                    size = new Size(5, 7);
                    break;

                case ImageName.PreviousLocationsDropDown:
                case ImageName.PreviousLocationsDropDownEditMode:
                    size = new Size(9, 6);
                    break;
            }

            return size;
        }

        /// <summary>
        /// Returns the color maps used to recolor the specified image.
        /// </summary>
        public static System.Drawing.Imaging.ColorMap[] GetColorMaps(ImageName imageName, System.Drawing.Color foreColor)
        {
            // Returns null for Folder and any name not listed, which leaves the bitmap in its own
            // colors. In every other case white becomes transparent and black becomes the
            // requested fore color. Red, lime and blue act as markers mapped to translucent black
            // or white.
            System.Drawing.Imaging.ColorMap[] colorMaps = null;
            // An unset fore color falls back to black, so the glyph keeps its drawn color.
            if (Color.Empty == foreColor)
                foreColor = Color.Black;

            switch (imageName)
            {
                case ImageName.Folder:
                    break;

                case ImageName.PreviousLocationsDropDownEditMode:
                case ImageName.ChevronLeft:
                    colorMaps = new System.Drawing.Imaging.ColorMap[] {               
                        NavigationBarImageManager.WhiteToTransparentColorMap,
                        ColorMapFromColors(Color.Black, foreColor),
                    };
                    break;

                case ImageName.DropDownButtonDown:
                case ImageName.DropDownButtonRight:
                    colorMaps = new System.Drawing.Imaging.ColorMap[] {               
                        NavigationBarImageManager.WhiteToTransparentColorMap,
                        ColorMapFromColors(Color.Red, Color.FromArgb(16, Color.Black)),
                        ColorMapFromColors(Color.Black, foreColor),
                    };
                    break;

                case ImageName.PreviousLocationsDropDown:
                    colorMaps = new System.Drawing.Imaging.ColorMap[] {               
                        NavigationBarImageManager.WhiteToTransparentColorMap,
                        ColorMapFromColors(Color.Red, Color.FromArgb(240, Color.White)),
                        ColorMapFromColors(Color.Lime, Color.FromArgb(192, Color.White)),
                        ColorMapFromColors(Color.Blue, Color.FromArgb(128, Color.White)),
                        ColorMapFromColors(Color.Black, foreColor),
                    };
                    break;
            }

            return colorMaps;
        }

        #endregion Internal Methods

        #region Private Methods

        private static System.Drawing.Imaging.ColorMap ColorMapFromColors(Color oldColor, Color newColor)
        {
            ColorMap colorMap = new ColorMap();
            colorMap.OldColor = oldColor;
            colorMap.NewColor = newColor;
            return colorMap;
        }

        /// <summary>
        /// Builds a new ColorMap on each read, so every array built in GetColorMaps gets its own
        /// instance.
        /// </summary>
        private static System.Drawing.Imaging.ColorMap WhiteToTransparentColorMap
        {
            get
            {
                ColorMap colorMap = new ColorMap();
                colorMap.OldColor = Color.White;
                colorMap.NewColor = Color.Transparent;
                return colorMap;
            }
        }

        #endregion Private Methods

        #region IDisposable Members

        /// <summary>
        /// Explicit interface implementation, so callers must cast to IDisposable. Slots are set
        /// back to null after disposal, so a later GetBitmap reloads them instead of returning a
        /// disposed bitmap.
        /// </summary>
        void IDisposable.Dispose()
        {
            int imageCount = NavigationBarImageManager.ImageCount;
            for (int i = 0; i < imageCount; i++)
            {
                if (null != this.bitmaps[i])
                {
                    this.bitmaps[i].Dispose();
                    this.bitmaps[i] = null;
                }
            }
        }

        #endregion

        #region Private Properties

        private static int ImageCount
        {
            get
            {
                // Counts the enum names and leaves one out for Undefined; an enum with Undefined
                // and six other names gives 6 slots.
                return Enum.GetNames(typeof(ImageName)).Length - 1; // ignore the Undefined value
            }
        }

        #endregion Private Properties
    }

    #endregion NavigationBarImageManager

    #region NavigationBarMetrics

    /// <summary>
    /// Pixel constants and derived sizes used when laying out the navigation bar, its buttons and
    /// its location drop-down lists. Values that depend on fonts or on the selected path are cached
    /// in the fields at the end and cleared through DirtyAll and the other Dirty methods.
    /// </summary>
    internal class NavigationBarMetrics
    {
        #region Internal Metric Data

        internal const int LocationButtonOuterRightBorderWidth = 1;
        internal const int LocationDropDownButtonWidthInsideBorders = 11;
        /// <summary>
        /// Width always kept free for the edit-mode click area;
        /// GetWidthAvailableForSelectedLocations subtracts it.
        /// </summary>
        internal const int EditModeClickAreaMinimumWidth = 48;
        internal const int PreviousLocationsDropDownButtonWidthInsideBorders = 16;

        internal static readonly Margins LocationButtonBordersHotTracked = new Margins(2, 1, 2, 1, false);
        internal static readonly Margins LocationButtonBordersPressed = new Margins(3, 2, 1, 0, false);
        internal static readonly Margins ImagePadding = new Margins(1, 1, 1, 1, false);
        internal static readonly Margins LocationButtonTextPadding = new Margins(2, 2, 2, 2, false);
        internal static readonly Margins LocationButtonImagePadding = ImagePadding;
        internal static readonly Margins ControlBorders = new Margins(3, 2, 3, 2, false);
        internal static readonly Margins GenericElementBorders = new Margins(0, 1, 0, 1, false);
        internal static readonly Margins SelectedLocationImagePadding = ImagePadding;
        internal static readonly Margins ActionButtonImagePadding = new Margins(3, 1, 3, 1, false);
        internal static readonly Margins ButtonBordersHotTracked = new Margins(2, 1, 1, 1, false);
        internal static readonly Margins ButtonBordersHotTrackedNoRightEdge = new Margins(2, 1, 0, 1, false);
        internal static readonly Margins ButtonBordersPressed = new Margins(3, 3, 1, 0, false);
        internal static readonly Margins ButtonBordersPressedNoRightEdge = new Margins(3, 3, 0, 0, false);

        internal static readonly Margins LocationListItemTextPadding = new Margins(6, 1, 6, 1, false);
        internal static readonly Margins LocationListItemImagePadding = new Margins(6, 1, 6, 1, false);
        internal static readonly Margins LocationListItemBorders = new Margins(2, 2, 2, 2, false);

        internal static readonly Size LocationsDropDownListPadding = new Size(2, 2);
        internal static readonly Size LocationsDropDownListBorders = new Size(1, 1);
        internal const int LocationsDropDownListSeparatorWidth = 2;
        internal static readonly Margins LocationsDropDownListHorizontalSeparatorPadding = new Margins(0, 2, 0, 2, false);
        /// <summary>
        /// Constant cap on drop-down items. The list size itself is capped by each location's
        /// MaximumDropDownItemsResolved.
        /// </summary>
        internal const int LocationsDropDownListMaxItems = 18;
        /// <summary>
        /// Fixed drop-down list width before padding and borders; GetLocationsDropDownListSize adds
        /// 2 * 2 padding and 2 * 1 border, giving 256.
        /// </summary>
        internal const int LocationsDropDownListWidth = 250;
        internal const int PresumedCursorHeight = 20;
        #endregion Internal Metric Data

        #region Constructor

        internal NavigationBarMetrics(UltraNavigationBar navigationBar)
        {
            this.navigationBar = navigationBar;
        }

        #endregion Constructor

        #region Properties

        #region Protected Region

        #region Public Members

        #region SelectedLocationImageAreaSize

        /// <summary>
        /// Returns the size used to display the SelectedLocationImage.
        /// </summary>
        public Size SelectedLocationImageAreaSize
        {
            get
            {
                // The initial value is overwritten by the out parameter; only the size is
                // returned.
                Margins margins = NavigationBarUtilities.EmptyMargins;
                return this.GetSelectedLocationImageAreaSize(out margins);
            }
        }

        #endregion SelectedLocationImageAreaSize

        #endregion Public Members

        #endregion Protected Region

        #region Internal Members

        #region Public Members

        #region GetSelectedLocationImageAreaSize

        /// <summary>
        /// Returns the amount of space reserved in the UltraNavigationBarUIElement to display the SelectedLocationImage.
        /// </summary>
        /// <param name="margins">A <see cref="Margins"/> structure which specifies the padding around the image.</param>
        public Size GetSelectedLocationImageAreaSize(out Margins margins)
        {
            bool isImageVisible = false;

            isImageVisible = this.navigationBar.SelectedLocationImageVisibleResolved;
            margins = isImageVisible ? NavigationBarMetrics.ImagePadding : NavigationBarUtilities.EmptyMargins;

            Size size = this.navigationBar.ImageSizeResolved;
            size.Width += margins.Width;
            size.Height += margins.Height;

            Margins borders = NavigationBarMetrics.GenericElementBorders;

            size.Width += borders.Width;
            size.Height += borders.Height;

            // The size is worked out in both cases, but a hidden image reserves no space at all.
            return isImageVisible ? size : Size.Empty;
        }

        #endregion GetSelectedLocationImageAreaSize

        #region GetLocationButtonTextSize

        /// <summary>
        /// Computes the text size that would be required to display the DisplayTextResolved of the specified location.
        /// </summary>
        /// <param name="location">The <see cref="UltraNavigationBarLocation"/> whose text needs to fit in the space.</param>
        public Size GetLocationButtonTextSize(UltraNavigationBarLocation location)
        {
            // A null location is allowed; LocationButtonTextHeight passes null to measure the
            // sample text against the general appearance.
            string text = null == location ? string.Empty : location.DisplayTextResolved;
            if (null == text || text.Length == 0)
                text = "Wj"; // need a space greater than 16 units high

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;

            // resolve FontData for appearance
            //
            this.navigationBar.AppearanceManager.ResolveLocationAppearance(null, LocationElementKind.TextButton, ref appearance, ref flags, LocationUIState.Normal, false, true);
            return this.MeasureString(text, ref appearance);
        }

        #endregion GetLocationButtonTextSize

        #region GetLocationListItemTextSize

        /// <summary>
        /// Computes the text size that would be required to display the DisplayTextResolved of the specified location in the LocationList.
        /// </summary>
        /// <param name="location">The <see cref="UltraNavigationBarLocation"/> whose text needs to fit in the space.</param>
        public Size GetLocationListItemTextSize(UltraNavigationBarLocation location)
        {
            string text = null == location ? string.Empty : location.DisplayTextResolved;
            if (null == text || text.Length == 0)
                text = "Wj"; // need a space greater than 16 units high

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;

            // resolve FontData for appearance
            //
            this.navigationBar.AppearanceManager.ResolveLocationAppearance(null, LocationElementKind.ListItem, ref appearance, ref flags, LocationUIState.Normal, false, true);
            return this.MeasureString(text, ref appearance);
        }

        #endregion GetLocationListItemTextSize

        #region PreviousLocationsDropDownButtonWidth

        /// <summary>
        /// Zero when the button is hidden; otherwise the fixed 16-pixel inner width plus the larger
        /// of the hot-tracked and pressed border widths from ButtonBorders.
        /// </summary>
        public int PreviousLocationsDropDownButtonWidth
        {
            get
            {
                if (!this.navigationBar.PreviousLocationsDropDownButtonVisible)
                    return 0;

                int width = NavigationBarMetrics.PreviousLocationsDropDownButtonWidthInsideBorders;

                Size border = NavigationBarMetrics.ButtonBorders;
                width += border.Width;

                return width;
            }
        }

        #endregion PreviousLocationsDropDownButtonWidth

        #region ActionButtonAreaWidth

        /// <summary>
        /// Each visible button takes the resolved image width, plus action-button image padding,
        /// plus ButtonBorders width. With three visible buttons each w pixels wide the result is 3w
        /// - 1.
        /// </summary>
        public int ActionButtonAreaWidth
        {
            get
            {
                int count = this.navigationBar.ActionButtons.VisibleCount;

                // allow space to display each button's image
                //
                Size size = this.navigationBar.ImageSizeResolved;
                size.Width += NavigationBarMetrics.ActionButtonImagePadding.Width;

                // allow space for each button
                //
                size.Width += NavigationBarMetrics.ButtonBorders.Width;

                int width = size.Width * count;

                // each button's width includes 1 px of separator, however,
                // there's no separator for the right-most button, so we need
                // to decrement the width by 1.
                //
                width -= 1;

                return width;
            }
        }

        #endregion ActionButtonAreaWidth

        #region GetVisibleSelectedLocations

        /// <summary>
        /// Returns the set of SelectedLocations which are visible at the bottom of the NavigationBar.
        /// </summary>
        public List<UltraNavigationBarLocation> GetVisibleSelectedLocations(int availableWidth, out int widthRequired)
        {
            widthRequired = 0;
            List<UltraNavigationBarLocation> visibleLocations = new List<UltraNavigationBarLocation>(1);

            // the rootLocation is always visible
            //
            UltraNavigationBarRootLocation rootLocation = this.navigationBar.RootLocation;
            // The root is added and its width counted before any check, so it is included even
            // when it alone exceeds availableWidth.
            visibleLocations.Add(rootLocation);
            widthRequired += rootLocation.Size.Width;

            UltraNavigationBar.SelectedLocationsList selectedLocations = this.navigationBar.SelectedLocations;
            int locationCount = selectedLocations.Count;
            // Index 0 is skipped because the root was already added above. Inserting at position 1
            // keeps the returned list in path order after the root.
            for (int i = locationCount - 1; i > 0; i--)
            {
                UltraNavigationBarLocation location = selectedLocations[i];
                int width = location.Size.Width;

                widthRequired += width;

                // With available 300, root 40 and locations A 100, B 120, C 90: C gives 130 and is
                // kept, B gives 250 and is kept, A gives 350 and is dropped. The result is root,
                // B, C with widthRequired 350.
                if (widthRequired <= availableWidth)
                    visibleLocations.Insert(1, location);
            }

            return visibleLocations;
        }

        #endregion GetVisibleSelectedLocations

        #region GetWidthAvailableForSelectedLocations

        /// <summary>
        /// Returns the number of pixels wide available for displaying SelectedLocations in the NavigationPath.
        /// </summary>
        public int GetWidthAvailableForSelectedLocations(int widthInsideBorders)
        {
            int widthAvailable = widthInsideBorders;

            // some of the width needs to be set aside for the SelectedLocationImage
            //
            widthAvailable -= this.SelectedLocationImageAreaSize.Width;

            // some of the width needs to be set aside for the PreviousLocationsDropDownButton
            //
            widthAvailable -= this.PreviousLocationsDropDownButtonWidth;

            // some of the width needs to be set aside for the ActionButtons
            //
            widthAvailable -= this.ActionButtonAreaWidth;

            // ensure that there's enough width to display the EditModeClickArea
            // when in EditMode. If not, there'll be problems displaying the cursor
            // behind the TextBox which is displayed in the EditMode
            //
            widthAvailable -= NavigationBarMetrics.EditModeClickAreaMinimumWidth;

            return widthAvailable;
        }

        #endregion GetWidthAvailableForSelectedLocations

        #region LocationButtonTextHeight

        /// <summary>
        /// Returns the height required to display location button text in the control's font.
        /// </summary>
        public int LocationButtonTextHeight
        {
            get
            {
                // Zero or less means not yet measured or cleared by DirtyLocationButtonTextHeight.
                // A measurement of zero is therefore not cached and is taken again on the next
                // read.
                if (0 >= this.locationButtonTextHeight)
                {
                    Size size = this.GetLocationButtonTextSize(null); // use General appearance
                    this.locationButtonTextHeight = size.Height;
                }

                return this.locationButtonTextHeight;
            }
        }

        #endregion LocationButtonTextHeight

        #region LocationListItemTextHeight

        /// <summary>
        /// Returns the height required to display location list item text in the control's font.
        /// </summary>
        public int LocationListItemTextHeight
        {
            get
            {
                // Cached the same way as LocationButtonTextHeight and cleared by
                // DirtyLocationListItemTextHeight.
                if (0 >= this.locationListItemTextHeight)
                {
                    Size size = this.GetLocationListItemTextSize(null); // use General appearance
                    this.locationListItemTextHeight = size.Height;
                }

                return this.locationListItemTextHeight;
            }
        }

        #endregion LocationListItemTextHeight

        #region LocationListItemHeight

        /// <summary>
        /// Row height is the larger of padded text height and padded image height, plus list item
        /// borders. The image side reads ImageSize here, while the other metrics read
        /// ImageSizeResolved.
        /// </summary>
        public int LocationListItemHeight
        {
            get
            {
                int height = this.LocationListItemTextHeight;
                height += NavigationBarMetrics.LocationListItemTextPadding.Height;

                Size size = this.navigationBar.ImageSize;
                int imageHeight = size.Height;
                imageHeight += NavigationBarMetrics.LocationListItemImagePadding.Height;

                height = Math.Max(imageHeight, height);
                height += NavigationBarMetrics.LocationListItemBorders.Height;
                return height;
            }
        }

        #endregion LocationListItemHeight

        #region NavigationPathFullyVisible

        /// <summary>
        /// Returns true if the UltraNavigationPath can display all SelectedLocations.
        /// </summary>
        public bool NavigationPathFullyVisible
        {
            get
            {
                // Default marks the result as not computed. The computation also stores the full
                // path width, so one layout pass serves both this property and
                // NavigationPathWidth.
                if (DefaultableBoolean.Default == this.navigationPathFullyVisible)
                {
                    int widthRequired = 0;
                    // Depends on the UI element's current bounds, so the cached result only
                    // matches the width it was computed with until DirtyNavigationPathFullyVisible
                    // is called.
                    int widthInsideBorders = this.navigationBar.UIElement.RectInsideBorders.Width;
                    int widthAvailable = this.GetWidthAvailableForSelectedLocations(widthInsideBorders);
                    this.GetVisibleSelectedLocations(widthAvailable, out widthRequired);

                    this.navigationPathFullyVisible = widthRequired > widthAvailable ? DefaultableBoolean.False : DefaultableBoolean.True;
                    this.navigationPathWidth = widthRequired;
                }

                return DefaultableBoolean.True == this.navigationPathFullyVisible ? true : false;
            }
        }

        #endregion NavigationPathFullyVisible

        #region NavigationPathWidth

        /// <summary>
        /// Returns the width of the NavigationPath.
        /// </summary>
        public int NavigationPathWidth
        {
            get
            {
                // Read only to make sure navigationPathWidth has been computed; the value itself
                // is not used.
                bool isNavigationPathFullyVisible = this.NavigationPathFullyVisible;
                return this.navigationPathWidth;
            }
        }

        #endregion NavigationPathWidth

        #region PreviousLocationsDropDownListWidth

        /// <summary>
        /// Returns the width of the PreviousLocationsDropDownList.
        /// </summary>
        public int PreviousLocationsDropDownListWidth
        {
            get
            {
                // Not cached: spans the control width less the action button area and the control
                // border width, so it follows the current Width on each read.
                int width = this.navigationBar.Width;
                width -= this.ActionButtonAreaWidth;
                width -= NavigationBarMetrics.ControlBorders.Width;

                return width;
            }
        }

        #endregion PreviousLocationsDropDownListWidth

        #endregion Public Members

        #endregion Internal Members

        #region Private Properties

        #region Public Members

        #region LocationButtonBorders

        /// <summary>
        /// The width is a fixed 4; the height is the larger of the hot-tracked and pressed heights,
        /// so a location button has room for either state.
        /// </summary>
        public static Size LocationButtonBorders
        {
            get
            {
                int width = 4;
                int height = Math.Max(NavigationBarMetrics.LocationButtonBordersHotTracked.Height, NavigationBarMetrics.LocationButtonBordersPressed.Height);
                return new Size(width, height);
            }
        }

        #endregion LocationButtonBorders

        #region ButtonBorders

        /// <summary>
        /// Takes the larger value of each dimension across the hot-tracked and pressed states, so
        /// sizes based on it do not change when a button is pressed.
        /// </summary>
        public static Size ButtonBorders
        {
            get
            {
                int width = Math.Max(NavigationBarMetrics.ButtonBordersHotTracked.Width, NavigationBarMetrics.ButtonBordersPressed.Width);
                int height = Math.Max(NavigationBarMetrics.ButtonBordersHotTracked.Height, NavigationBarMetrics.ButtonBordersPressed.Height);
                return new Size(width, height);
            }
        }

        #endregion ButtonBorders

        #region GetPreviousLocationsDropDownButtonBorders

        /// <summary>
        /// Returns the border thickness for the specified button.
        /// </summary>
        public Margins GetPreviousLocationsDropDownButtonBorders(bool isPressed)
        {
            // Which border set is used depends on whether the bar reports an inner right border
            // for this button, and then on the pressed state.
            bool hasInnerRightBorder = this.navigationBar.PreviousLocationsDropDownButtonHasInnerRightBorder;
            if (hasInnerRightBorder)
                return isPressed ? NavigationBarMetrics.ButtonBordersPressed : NavigationBarMetrics.ButtonBordersHotTracked;
            else
                return isPressed ? NavigationBarMetrics.ButtonBordersPressedNoRightEdge : NavigationBarMetrics.ButtonBordersHotTrackedNoRightEdge;
        }

        #endregion GetPreviousLocationsDropDownButtonBorders

        #region GetActionButtonBorders

        public Margins GetActionButtonBorders(UltraNavigationBarActionButton button, bool isPressed)
        {
            NavigationBarActionButtonsCollection buttons = this.navigationBar.ActionButtons;
            // Every visible button except the right-most gets the inner-right-border variant. A
            // button not among the visible members has index -1 and so also gets that variant
            // whenever any button is visible.
            int index = buttons.VisibleMembers.IndexOf(button);
            bool applyInnerRightBorder = index < (buttons.VisibleCount - 1);
            if (applyInnerRightBorder)
                return isPressed ? NavigationBarMetrics.ButtonBordersPressed : NavigationBarMetrics.ButtonBordersHotTracked;
            else
                return isPressed ? NavigationBarMetrics.ButtonBordersPressedNoRightEdge : NavigationBarMetrics.ButtonBordersHotTrackedNoRightEdge;
        }

        #endregion GetActionButtonBorders

        #region GetLocationsDropDownListSize

        /// <summary>
        /// Returns the proper size to display the list associated with the specified location.
        /// </summary>
        public Size GetLocationsDropDownListSize(UltraNavigationBarLocation parentLocation)
        {
            // A null location or one without child locations gives an empty size, meaning there is
            // no list to show.
            if (null == parentLocation || !parentLocation.HasLocations)
                return Size.Empty;

            int maxItems = parentLocation.MaximumDropDownItemsResolved;
            int totalItems = parentLocation.Locations.VisibleCount;

            // need to account for NonVisibleSelectedLocation items
            //
            int dropDownCount = parentLocation.IsRootLocation ? this.navigationBar.Metrics.NonVisibleSelectedLocations.Count : 0;

            totalItems += dropDownCount;
            totalItems = Math.Min(maxItems, totalItems);

            int height = this.LocationListItemHeight;
            Size borders = NavigationBarMetrics.LocationsDropDownListBorders;
            Size padding = NavigationBarMetrics.LocationsDropDownListPadding;

            // For example, a 22-pixel row and five items give 110, plus 2 * 2 padding and 2 * 1
            // border, for 116 pixels high and 256 wide when there is no separator.
            height *= totalItems;

            int width = NavigationBarMetrics.LocationsDropDownListWidth;
            // The separator is added whenever hidden locations are present, even if the item cap
            // cuts some of them off.
            if (dropDownCount > 0)
            {
                height += NavigationBarMetrics.LocationsDropDownListSeparatorWidth;
                height += NavigationBarMetrics.LocationsDropDownListHorizontalSeparatorPadding.Height;
            }

            height += padding.Height * 2;
            width += padding.Width * 2;

            height += borders.Height * 2;
            width += borders.Width * 2;

            return new Size(width, height);
        }

        #endregion GetLocationsDropDownListSize

        #region LocationsDropDownListHorizontalOffset

        /// <summary>
        /// Returns the horizontal offset (in pixels) to move the LocationsListDropDown in order to align it with the proper image.
        /// </summary>
        public int LocationsDropDownListHorizontalOffset
        {
            // Negative, so the drop-down list moves left by one padded image width to line up with
            // the image column.
            get
            {
                Size size = this.navigationBar.ImageSizeResolved;
                int offset = size.Width;
                offset += NavigationBarMetrics.ImagePadding.Width;
                return offset * -1;
            }
        }

        #endregion LocationsDropDownListHorizontalOffset

        #region NonVisibleSelectedLocations

        /// <summary>
        /// Returns the locations, excluding the root location, that are not fully visible.
        /// </summary>
        public List<UltraNavigationBarLocation> NonVisibleSelectedLocations
        {
            get
            {
                if (null == this.nonVisibleSelectedLocations)
                {
                    List<UltraNavigationBarLocation> selectedLocations = this.navigationBar.SelectedLocations;

                    // This is only a starting capacity. When the whole path fits, it stays 1 or 0,
                    // and the list ends up as just the root, or empty when only one location is
                    // selected.
                    int nonVisibleCount = selectedLocations.Count > 1 ? 1 : 0;
                    List<UltraNavigationBarLocation> visibleLocations = null;

                    if (!this.NavigationPathFullyVisible)
                    {
                        int widthRequired = 0;
                        int widthInsideBorders = this.navigationBar.UIElement.RectInsideBorders.Width;
                        int widthAvailable = this.GetWidthAvailableForSelectedLocations(widthInsideBorders);
                        visibleLocations = this.GetVisibleSelectedLocations(widthAvailable, out widthRequired);
                        // Visible locations include the root, and the selected list is counted
                        // including the root, so the +1 sizes the list to also hold the root. With
                        // 4 selected and 3 visible this gives 2.
                        nonVisibleCount = selectedLocations.Count - visibleLocations.Count + 1;
                    }

                    this.nonVisibleSelectedLocations = new List<UltraNavigationBarLocation>(nonVisibleCount);

                    // exclude the RootLocation from this list, because it can 
                    // be displayed to the left of the ChevronLeft
                    //
                    if (nonVisibleCount > 1)
                    {
                        for (int i = selectedLocations.Count - 1; i > 0; i--)
                        {
                            UltraNavigationBarLocation location = selectedLocations[i];
                            // Children of the root are skipped as well as visible locations. In
                            // the example above, hidden A has the root as parent, so the list
                            // holds only the root.
                            if (!visibleLocations.Contains(location) && !location.Parent.IsRootLocation)
                                this.nonVisibleSelectedLocations.Add(location);
                        }
                    }

                    // display the root location last, after any non-visible
                    // locations that are not in the 'non-root drop-down' list
                    //
                    if (selectedLocations.Count > 1)
                        this.nonVisibleSelectedLocations.Add(this.navigationBar.RootLocation);
                }

                return this.nonVisibleSelectedLocations;
            }
        }

        #endregion NonVisibleSelectedLocations

        #region LocationsListItemContainerVerticalSeparatorOffset

        /// <summary>
        /// Returns the horizontal offset position of the separator that divides the ListItemContainer from the LocationContainer.
        /// </summary>
        public int LocationsListItemContainerVerticalSeparatorOffset
        {
            get
            {
                Size size = this.navigationBar.ImageSizeResolved;
                Margins margins = NavigationBarMetrics.LocationListItemImagePadding;
                return size.Width + margins.Width;
            }
        }

        #endregion LocationsListItemContainerVerticalSeparatorOffset

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// Measures the specified text using the font resolved from the specified appearance.
        /// </summary>
        public Size MeasureString(string text, ref AppearanceData appearance)
        {
            Font font = null;
            Font baseFont = this.navigationBar.Font;
            if (appearance.HasFontData)
            {
                font = appearance.CreateFont(baseFont);
                if (null != font)
                    baseFont = font;
            }

            int height = (int)Math.Ceiling((double)baseFont.Height);
            Size size = Size.Empty;

            System.Drawing.Graphics graphics = this.navigationBar.CreateGraphics();
            // When the appearance has no font data, font stays null and the control's font
            // (baseFont) is what gets measured.
            try { size = Size.Ceiling(DrawUtility.MeasureString(graphics, text, baseFont)); }
            finally
            {
                if (null != graphics)
                    graphics.Dispose();
            }

            // The measured height can be smaller than Font.Height for some strings, so the font
            // height is kept as a minimum row height.
            size.Height = Math.Max(height, size.Height);

            if (null != font)
                font.Dispose();

            return size;
        }

        /// <summary>
        /// Clears internally cached data.
        /// </summary>
        public void DirtyAll()
        {
            this.DirtyLocationButtonTextHeight();
            this.DirtyLocationListItemTextHeight();
            this.DirtyNavigationPathFullyVisible();
        }

        /// <summary>
        /// Clears the cached data for the LocationButton text height.
        /// </summary>
        public void DirtyLocationButtonTextHeight()
        {
            this.locationButtonTextHeight = 0;
        }

        /// <summary>
        /// Clears the cached data for the LocationListItem text height.
        /// </summary>
        public void DirtyLocationListItemTextHeight()
        {
            this.locationListItemTextHeight = 0;
        }

        /// <summary>
        /// Clears internally cached data relating to the visibility of SelectedLocations in the NavigationPath.
        /// </summary>
        public void DirtyNavigationPathFullyVisible()
        {
            this.navigationPathFullyVisible = DefaultableBoolean.Default;
            this.nonVisibleSelectedLocations = null;
        }

        #endregion Private Members

        #endregion Private Properties

        #endregion Properties

        #region Fields

        /// <summary>
        /// The bar whose properties, fonts and UI element bounds every instance metric is computed
        /// from.
        /// </summary>
        UltraNavigationBar navigationBar;
        /// <summary>
        /// Cached heights; zero or less means not measured.
        /// </summary>
        int locationButtonTextHeight;
        int locationListItemTextHeight;
        /// <summary>
        /// Default means not computed; otherwise holds the last result of
        /// NavigationPathFullyVisible.
        /// </summary>
        DefaultableBoolean navigationPathFullyVisible;
        /// <summary>
        /// Full path width from the last visibility computation, read through NavigationPathWidth.
        /// </summary>
        int navigationPathWidth;
        /// <summary>
        /// Null means the list must be rebuilt on the next read of NonVisibleSelectedLocations.
        /// </summary>
        List<UltraNavigationBarLocation> nonVisibleSelectedLocations = null;

        #endregion Fields
    }

    #endregion NavigationBarMetrics
}
