/*
 * Supplies the five row-selector indicator images a grid layout uses: active row, data changed,
 * add-new row, and the two active combinations. Each image is either an explicit override or a
 * default bitmap that is drawn lazily and cached per instance. A `useDefault...` flag per image
 * decides which one applies: the public getters and the internal `...Resolved` properties read it,
 * and `Reset`/`ShouldSerialize` use it to clear and persist overrides. Every change marks the
 * layout's cached style values dirty through `StyleUtils` and raises a property-change
 * notification. Binary serialization writes only overridden images; the deserializing constructor
 * rebuilds the object from defaults plus the entries it finds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Expandable in a property grid. The five image properties share one pattern, so a change to
    /// one normally needs the same change in the other four.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class RowSelectorImageInfo : SubObjectBase, ISerializable
    {
        /// <summary>
        /// Bit flags for a row's indicator state; the combined members are ORs of the basic ones,
        /// e.g. Active 0x1 | DataChanged 0x2 = 0x3 and Active 0x1 | AddNewRow 0x4 = 0x5.
        /// </summary>
        [Flags]
        internal enum RowState
        {
            Default = 0x0,
            Active = 0x1,
            DataChanged = 0x2,
            AddNewRow = 0x4,
            ActiveAndDataChanged = 0x3,
            ActiveAndAddNew = 0x5
        }

        /// <summary>
        /// Explicit override images. A null field means either "use the default" or "show no
        /// image", depending on the matching `useDefault...` flag.
        /// </summary>
        private Image activeRowImage;
        private Image dataChangedImage;
        private Image addNewRowImage;
        private Image activeDataChangedImage;
        private Image activeAddNewRowImage;
        /// <summary>
        /// Source of indicator sizes for the default bitmaps and the target of dirty-cache calls.
        /// While it is null, no default image can be built.
        /// </summary>
        private UltraGridLayout layout;
        private UltraGrid grid;
        /// <summary>
        /// Lazily generated default bitmaps. This object creates them, so it disposes them in
        /// `OnDispose`.
        /// </summary>
        private Image activeRowImageFromResource;
        private Image addNewRowImageFromResource;
        private Image dataChangedImageFromResource;
        private Image activeAndAddNewRowImageFromResource;
        private Image activeAndDataChangedImageFromResource;
        /// <summary>
        /// True while the matching image has no user override. Each image starts on its default.
        /// </summary>
        private bool useDefaultActiveRowImage = true;
        private bool useDefaultAddNewRowImage = true;
        private bool useDefaultDataChangedImage = true;
        private bool useDefaultActiveAndAddNewRowImage = true;
        private bool useDefaultActiveAndDataChangedImage = true;

        /// <summary>
        /// Only stores the layout. The default images are generated on first access, not here.
        /// </summary>
        public RowSelectorImageInfo(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        /// <summary>
        /// Deserialization constructor: no layout is assigned here, so default bitmaps stay
        /// unavailable until `InitializeFrom` or another member supplies one.
        /// </summary>
        protected RowSelectorImageInfo(SerializationInfo info, StreamingContext context)
        {
            // Puts every image back on its default before the stored entries are applied. An entry
            // absent from the stream therefore leaves its image on the default.
            this.Reset();
            SerializationInfoEnumerator enumer = info.GetEnumerator();
            while (enumer.MoveNext())
            {
                SerializationEntry current = enumer.Current;
                // Matches entries by name. Names not listed are ignored, and each case passes the
                // current field value as the fallback to `DeserializeProperty`.
                switch (current.Name)
                {
                    case "ActiveAndAddNewRowImage":
                        this.activeAddNewRowImage = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(Image), this.activeAddNewRowImage);
                        break;
                    case "ActiveAndDataChangedImage":
                        this.activeDataChangedImage = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(Image), this.activeDataChangedImage);
                        break;
                    case "ActiveRowImage":
                        this.activeRowImage = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(Image), this.activeRowImage);
                        break;
                    case "DataChangedImage":
                        this.dataChangedImage = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(Image), this.dataChangedImage);
                        break;
                    case "UseDefaultActiveAndAddNewRowImage":
                        this.useDefaultActiveAndAddNewRowImage = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(bool), this.useDefaultActiveAndAddNewRowImage);
                        break;
                    case "UseDefaultActiveAndDataChangedImage":
                        this.useDefaultActiveAndDataChangedImage = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(bool), this.useDefaultActiveAndDataChangedImage);
                        break;
                    case "UseDefaultActiveRowImage":
                        this.useDefaultActiveRowImage = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(bool), this.useDefaultActiveRowImage);
                        break;
                    case "AddNewRowImage":
                        this.addNewRowImage = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(Image), this.addNewRowImage);
                        break;
                    case "UseDefaultAddNewRowImage":
                        this.useDefaultAddNewRowImage = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(bool), this.useDefaultAddNewRowImage);
                        break;
                    case "UseDefaultDataChangedImage":
                        this.useDefaultDataChangedImage = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(current, typeof(bool), this.useDefaultDataChangedImage);
                        break;
                }
            }
        }

        /// <summary>
        /// Public active-row image: the explicit override if set, otherwise the generated default
        /// while the default flag is on, otherwise null.
        /// </summary>
        [Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
        [LocalizedDescription("LD_RowSelectorImageInfo_P_ActiveRowImage")]
        public Image ActiveRowImage
        {
            get
            {
                // Null with the default flag off means the user cleared the image, so null is
                // returned rather than the default.
                if (this.activeRowImage == null && this.useDefaultActiveRowImage)
                {
                    return this.ActiveRowImageFromResource;
                }
                return this.activeRowImage;
            }

            set
            {
                // Runs when a different reference arrives, or when null is assigned while the
                // default is in use. The second case lets null switch the image off instead of
                // being ignored. Example: with defaults on, assigning null gives `Equals(null,
                // bitmap)` false, so the flag becomes false, the field stays null, the getter
                // returns null and `ShouldSerializeActiveRowImage` returns true.
                if (!object.ReferenceEquals(value, this.activeRowImage) ||
                    (value == null && this.useDefaultActiveRowImage))
                {
                    // if new value is the default, then revert to default
                    this.useDefaultActiveRowImage = object.Equals(value, this.ActiveRowImageFromResource);

                    // Assigning the generated default bitmap itself turns the flag back on and
                    // stores null, so the default is never persisted as an override.
                    this.activeRowImage = this.useDefaultActiveRowImage ? null : value;

                    // The resolved value may be cached by the layout, so the cache is marked dirty
                    // before listeners are told of the change.
                    StyleUtils.DirtyCachedPropertyVals(this.layout);
                    this.NotifyPropChange(PropertyIds.RowSelectorActiveRowImage);
                }
            }
        }

        /// <summary>
        /// Same override/default/cleared rules as `ActiveRowImage`, applied to the data-changed
        /// indicator.
        /// </summary>
        [Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
        [LocalizedDescription("LD_RowSelectorImageInfo_P_DataChangedImage")]
        public Image DataChangedImage
        {
            get
            {
                if (this.dataChangedImage == null && this.useDefaultDataChangedImage)
                {
                    return this.DataChangedImageFromResource;
                }
                return this.dataChangedImage;
            }

            set
            {
                // Either a new reference, or null assigned while still on the default, which turns
                // the image off. See the worked example on `ActiveRowImage`.
                if (!object.ReferenceEquals(value, this.dataChangedImage) ||
                    (value == null && this.useDefaultDataChangedImage))
                {
                    // if new value is the default, then revert to default
                    this.useDefaultDataChangedImage = object.Equals(value, this.DataChangedImageFromResource);

                    this.dataChangedImage = this.useDefaultDataChangedImage ? null : value;

                    StyleUtils.DirtyCachedPropertyVals(this.layout);
                    this.NotifyPropChange(PropertyIds.RowSelectorDataChangedImage);
                }
            }
        }

        /// <summary>
        /// Same override/default/cleared rules as `ActiveRowImage`, applied to the add-new row
        /// indicator.
        /// </summary>
        [TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
        [Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
        [LocalizedDescription("LD_RowSelectorImageInfo_P_AddNewRowImage")]
        public Image AddNewRowImage
        {
            get
            {
                if (this.addNewRowImage == null && this.useDefaultAddNewRowImage)
                {
                    return this.AddNewRowImageFromResource;
                }
                return this.addNewRowImage;
            }

            set
            {
                if (!object.ReferenceEquals(value, this.addNewRowImage) ||
                    (value == null && this.useDefaultAddNewRowImage))
                {
                    // if new value is the default, then revert to default
                    this.useDefaultAddNewRowImage = object.Equals(value, this.AddNewRowImageFromResource);

                    this.addNewRowImage = this.useDefaultAddNewRowImage ? null : value;

                    StyleUtils.DirtyCachedPropertyVals(this.layout);
                    this.NotifyPropChange(PropertyIds.RowSelectorAddNewRowImage);
                }
            }
        }

        /// <summary>
        /// Same override/default/cleared rules, applied to the image shown for a row that is both
        /// active and modified.
        /// </summary>
        [Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
        [LocalizedDescription("LD_RowSelectorImageInfo_P_ActiveAndDataChangedImage")]
        public Image ActiveAndDataChangedImage
        {
            get
            {
                if (this.activeDataChangedImage == null && this.useDefaultActiveAndDataChangedImage)
                {
                    return this.ActiveAndDataChangedImageFromResource;
                }
                return this.activeDataChangedImage;
            }

            set
            {
                if (!object.ReferenceEquals(value, this.activeDataChangedImage) ||
                    (value == null && this.useDefaultActiveAndDataChangedImage))
                {
                    // if new value is the default, then revert to default
                    this.useDefaultActiveAndDataChangedImage = object.Equals(value, this.ActiveAndDataChangedImageFromResource);

                    this.activeDataChangedImage = this.useDefaultActiveAndDataChangedImage ? null : value;

                    StyleUtils.DirtyCachedPropertyVals(this.layout);
                    this.NotifyPropChange(PropertyIds.RowSelectorActiveAndDataChangedImage);
                }
            }
        }

        /// <summary>
        /// Same override/default/cleared rules, applied to the image shown for an active add-new
        /// row.
        /// </summary>
        [Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
        [LocalizedDescription("LD_RowSelectorImageInfo_P_ActiveAndAddNewRowImage")]
        public Image ActiveAndAddNewRowImage
        {
            get
            {
                if (this.activeAddNewRowImage == null && this.useDefaultActiveAndAddNewRowImage)
                {
                    return this.ActiveAndAddNewRowImageFromResource;
                }
                return this.activeAddNewRowImage;
            }

            set
            {
                if (!object.ReferenceEquals(value, this.activeAddNewRowImage) ||
                    (value == null && this.useDefaultActiveAndAddNewRowImage))
                {
                    // if new value is the default, then revert to default
                    this.useDefaultActiveAndAddNewRowImage = object.Equals(value, this.ActiveAndAddNewRowImageFromResource);

                    this.activeAddNewRowImage = this.useDefaultActiveAndAddNewRowImage ? null : value;

                    StyleUtils.DirtyCachedPropertyVals(this.layout);
                    this.NotifyPropChange(PropertyIds.RowSelectorActiveAndAddNewRowImage);
                }
            }
        }

        /// <summary>
        /// Value used for drawing, read through the layout's cached style lookup. It passes the
        /// explicit field and, only while the default flag is on, the generated bitmap as the last
        /// fallback. A cleared image therefore gets null as its fallback.
        /// </summary>
        internal Image ActiveRowImageResolved
        {
            get 
            {
                // Arguments in order: layout, style property id, explicit value, null, and the
                // default that applies only when the flag is set.
                return (Image)StyleUtils.GetCachedPropertyVal
                   (
                   this.layout,
                   StyleUtils.CustomProperty.RowSelectorActiveRowImage,
                   this.activeRowImage,
                   null,
                   this.useDefaultActiveRowImage ? this.ActiveRowImageFromResource : null
                   );
            }
        }

        /// <summary>
        /// Resolved data-changed image; the fallback is the generated default only while the
        /// default flag is on.
        /// </summary>
        internal Image DataChangedImageResolved
        {
            get
            {
                return (Image)StyleUtils.GetCachedPropertyVal
                   (
                   this.layout,
                   StyleUtils.CustomProperty.RowSelectorDataChangedImage,
                   this.dataChangedImage,
                   null,
                   this.useDefaultDataChangedImage ? this.DataChangedImageFromResource : null
                   );
            }
        }

        /// <summary>
        /// Resolved add-new row image; same fallback rule as the other resolved properties.
        /// </summary>
        internal Image AddNewRowImageResolved
        {
            get
            {
                return (Image)StyleUtils.GetCachedPropertyVal
                   (
                   this.layout,
                   StyleUtils.CustomProperty.RowSelectorAddNewRowImage,
                   this.addNewRowImage,
                   null,
                   this.useDefaultAddNewRowImage ? this.AddNewRowImageFromResource : null
                   );
            }
        }

        /// <summary>
        /// Resolved active-and-modified image; the generated default is offered only while its flag
        /// is on.
        /// </summary>
        internal Image ActiveAndDataChangedImageResolved
        {
            get
            {
                return (Image)StyleUtils.GetCachedPropertyVal
                   (
                   this.layout,
                   StyleUtils.CustomProperty.RowSelectorActiveAndDataChangedImage,
                   this.activeDataChangedImage,
                   null,
                   this.useDefaultActiveAndDataChangedImage ? this.ActiveAndDataChangedImageFromResource : null
                   );
            }
        }

        /// <summary>
        /// Resolved active-add-new image; the generated default is offered only while its flag is
        /// on.
        /// </summary>
        internal Image ActiveAndAddNewRowImageResolved
        {
            get
            {
                return (Image)StyleUtils.GetCachedPropertyVal
                   (
                   this.layout,
                   StyleUtils.CustomProperty.RowSelectorActiveAndAddNewRowImage,
                   this.activeAddNewRowImage,
                   null,
                   this.useDefaultActiveAndAddNewRowImage ? this.ActiveAndAddNewRowImageFromResource : null
                   );
            }
        }

        /// <summary>
        /// Builds the default add-new indicator once, at the layout's add-row indicator size, and
        /// caches it. With no layout it returns null and tries again on the next call.
        /// </summary>
        internal Image AddNewRowImageFromResource
        {
            get
            {
                if ((this.addNewRowImageFromResource == null) &&
                    (this.layout != null))
                {
                    // Size is dependant upon a resource image, so use this instead for get access:
                    Size size = this.layout.ADDROW_INDICATOR_SIZE;
                    Bitmap bitmap = new Bitmap(
                        size.Width,
                        size.Height);

                    // The `Graphics` is disposed in `finally`; the bitmap is kept because the
                    // cache owns it.
                    Graphics graphics = Graphics.FromImage(bitmap);
                    try
                    {
                        ControlPaint2.DrawAddnewRowIndicator(graphics, size);
                    }
                    finally
                    {
                        if (graphics != null)
                        {
                            graphics.Dispose();
                        }
                    }
                    this.addNewRowImageFromResource = bitmap;
                }
                return this.addNewRowImageFromResource;
            }
        }

        /// <summary>
        /// Default active-row indicator, built once at the layout's active-row indicator size. It
        /// is drawn with `false` as the third argument, whereas the combined images pass `true`.
        /// </summary>
        internal Image ActiveRowImageFromResource
        {
            get
            {
                if ((this.activeRowImageFromResource == null) &&
                    (this.layout != null))
                {
                    // Size is dependant upon a resource image
                    Size size = this.layout.ACTIVEROW_INDICATOR_SIZE;
                    Bitmap bitmap = new Bitmap(
                        size.Width,
                        size.Height);

                    Graphics graphics = Graphics.FromImage(bitmap);
                    try
                    {
                        ControlPaint2.DrawActiveRowIndicator(graphics, size, false);
                    }
                    finally
                    {
                        if (graphics != null)
                        {
                            graphics.Dispose();
                        }
                    }
                    this.activeRowImageFromResource = bitmap;
                }
                return this.activeRowImageFromResource;
            }
        }

        /// <summary>
        /// Default data-changed image. When DPI awareness is on, it is drawn at the layout's
        /// data-changed indicator size; when DPI-unaware, it is converted from the grid's
        /// `RowModifiedIcon`.
        /// </summary>
        internal Image DataChangedImageFromResource
        {
            get
            {
                if ((this.dataChangedImageFromResource == null) &&
                    (this.layout != null))
                {
                    // DPI Crisp Effect
                    if (DpiUtilities.DpiAwarenessResolved != InfragisticsDpiAwareness.DpiUnaware)
                    {
                        // Size is dependant upon a resource image, so use this instead for get access:
                        Size size = this.layout.DATACHANGED_INDICATOR_SIZE;
                        Bitmap bitmap = new Bitmap(
                            size.Width,
                            size.Height);

                        Graphics graphics = Graphics.FromImage(bitmap);
                        try
                        {
                            ControlPaint2.DrawDataChangedIndicator(graphics, size);
                        }
                        finally
                        {
                            if (graphics != null)
                            {
                                graphics.Dispose();
                            }
                        }
                        this.dataChangedImageFromResource = bitmap;
                    }
                    else
                    {
                        // DPI-unaware path: with no `UltraGrid` reachable the cache stays null, so
                        // later calls try again.
                        if (this.Grid != null)
                            this.dataChangedImageFromResource = this.Grid.RowModifiedIcon.ToBitmap();
                    }
                }
                return this.dataChangedImageFromResource;
            }
        }

        /// <summary>
        /// Default for a row that is active and modified. DPI-aware mode draws the data-changed
        /// indicator and then the active indicator on one bitmap; DPI-unaware mode converts the
        /// grid's `ActiveRowModifiedIcon`.
        /// </summary>
        internal Image ActiveAndDataChangedImageFromResource
        {
            get
            {
                if ((this.activeAndDataChangedImageFromResource == null) &&
                    (this.layout != null))
                {
                    // DPI Crisp Effect
                    if (DpiUtilities.DpiAwarenessResolved != InfragisticsDpiAwareness.DpiUnaware)
                    {
                        // Size is dependant upon a resource image, so use this instead for get access:
                        Size size = this.layout.DATACHANGED_INDICATOR_SIZE;
                        Bitmap bitmap = new Bitmap(
                            size.Width,
                            size.Height);

                        Graphics graphics = Graphics.FromImage(bitmap);
                        try
                        {
                            ControlPaint2.DrawDataChangedIndicator(graphics, size);
                            // Drawn second, so the active indicator is painted over the
                            // data-changed indicator.
                            ControlPaint2.DrawActiveRowIndicator(graphics, size, true);
                        }
                        finally
                        {
                            if (graphics != null)
                            {
                                graphics.Dispose();
                            }
                        }
                        this.activeAndDataChangedImageFromResource = bitmap;
                    }
                    else
                    {
                        if (this.Grid != null)
                            this.activeAndDataChangedImageFromResource = this.Grid.ActiveRowModifiedIcon.ToBitmap();
                    }
                }
                return this.activeAndDataChangedImageFromResource;
            }
        }

        /// <summary>
        /// Default for an active add-new row: the add-new indicator, then the active indicator over
        /// it, on one bitmap sized from the add-row indicator size.
        /// </summary>
        internal Image ActiveAndAddNewRowImageFromResource
        {
            get
            {
                if ((this.activeAndAddNewRowImageFromResource == null) &&
                    (this.layout != null))
                {
                    // Size is dependant upon a resource image, so use this instead for get access:
                    Size size = this.layout.ADDROW_INDICATOR_SIZE;

                    Bitmap bitmap = new Bitmap(
                        size.Width,
                        size.Height);

                    Graphics graphics = Graphics.FromImage(bitmap);
                    try
                    {
                        ControlPaint2.DrawAddnewRowIndicator(graphics, size);
                        ControlPaint2.DrawActiveRowIndicator(graphics, size, true);
                    }
                    finally
                    {
                        if (graphics != null)
                        {
                            graphics.Dispose();
                        }
                    }
                    this.activeAndAddNewRowImageFromResource = bitmap;
                }
                return this.activeAndAddNewRowImageFromResource;
            }
        }

        /// <summary>
        /// Looks up the owning grid from the layout and caches it. It stays null while there is no
        /// layout or the layout's grid is not an `UltraGrid`, and then it is tried again on the
        /// next access.
        /// </summary>
        private UltraGrid Grid
        {
            get
            {
                if (this.grid == null && this.layout != null)
                {
                    this.grid = this.layout.Grid as UltraGrid;
                }

                return this.grid;
            }
        }

        /// <summary>
        /// These five properties are true exactly while the matching image is on its generated
        /// default, never for a user-supplied image.
        /// </summary>
        internal bool ShouldColorizeActiveRowImage
        {
            get
            {
                return this.useDefaultActiveRowImage;
            }
        }

        internal bool ShouldColorizeAddNewRowImage
        {
            get
            {
                return this.useDefaultAddNewRowImage;
            }
        }

        internal bool ShouldColorizeDataChangedImage
        {
            get
            {
                return this.useDefaultDataChangedImage;
            }
        }

        internal bool ShouldColorizeActiveAndAddNewRowImage
        {
            get
            {
                return this.useDefaultActiveAndAddNewRowImage;
            }
        }

        internal bool ShouldColorizeActiveAndDataChangedImage
        {
            get
            {
                return this.useDefaultActiveAndDataChangedImage;
            }
        }

        /// <summary>
        /// Designer serialization hook: an image is persisted only once it has left the default,
        /// which includes having been cleared to null.
        /// </summary>
        public bool ShouldSerializeActiveRowImage()
        {
            return !this.useDefaultActiveRowImage;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveRowImage()
        {
            // Compares the public getter with the generated default. While the default is in use
            // they are the same reference, so no redundant notification is raised.
            if (this.ActiveRowImage != this.ActiveRowImageFromResource)
            {
                this.activeRowImage = null;
                this.useDefaultActiveRowImage = true;
                StyleUtils.DirtyCachedPropertyVals(this.layout);
                this.NotifyPropChange(PropertyIds.RowSelectorActiveRowImage);
            }
        }

        /// <summary>
        /// Persist the data-changed image only when it has been overridden or cleared.
        /// </summary>
        public bool ShouldSerializeDataChangedImage()
        {
            return !this.useDefaultDataChangedImage;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDataChangedImage()
        {
            // Acts only when the current value differs from the generated default.
            if (this.DataChangedImage != this.DataChangedImageFromResource)
            {
                this.dataChangedImage = null;
                this.useDefaultDataChangedImage = true;
                StyleUtils.DirtyCachedPropertyVals(this.layout);
                this.NotifyPropChange(PropertyIds.RowSelectorDataChangedImage);
            }
        }

        /// <summary>
        /// Persist the add-new image only when it has been overridden or cleared.
        /// </summary>
        public bool ShouldSerializeAddNewRowImage()
        {
            return !this.useDefaultAddNewRowImage;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAddNewRowImage()
        {
            if (this.AddNewRowImage != this.AddNewRowImageFromResource)
            {
                this.addNewRowImage = null;
                this.useDefaultAddNewRowImage = true;
                StyleUtils.DirtyCachedPropertyVals(this.layout);
                this.NotifyPropChange(PropertyIds.RowSelectorAddNewRowImage);
            }
        }

        /// <summary>
        /// Persist the active-and-modified image only when it has been overridden or cleared.
        /// </summary>
        public bool ShouldSerializeActiveAndDataChangedImage()
        {
            return !this.useDefaultActiveAndDataChangedImage;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveAndDataChangedImage()
        {
            if (this.ActiveAndDataChangedImage != this.ActiveAndDataChangedImageFromResource)
            {
                this.activeDataChangedImage = null;
                this.useDefaultActiveAndDataChangedImage = true;
                StyleUtils.DirtyCachedPropertyVals(this.layout);
                this.NotifyPropChange(PropertyIds.RowSelectorActiveAndDataChangedImage);
            }
        }

        /// <summary>
        /// Persist the active-add-new image only when it has been overridden or cleared.
        /// </summary>
        public bool ShouldSerializeActiveAndAddNewRowImage()
        {
            return !this.useDefaultActiveAndAddNewRowImage;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveAndAddNewRowImage()
        {
            if (this.ActiveAndAddNewRowImage != this.ActiveAndAddNewRowImageFromResource)
            {
                this.activeAddNewRowImage = null;
                this.useDefaultActiveAndAddNewRowImage = true;
                StyleUtils.DirtyCachedPropertyVals(this.layout);
                this.NotifyPropChange(PropertyIds.RowSelectorActiveAndAddNewRowImage);
            }
        }

        /// <summary>
        /// User-supplied images are only dereferenced, not disposed, because they were handed in
        /// from outside. The generated bitmaps created here are disposed. The layout and grid
        /// references are also dropped, so later accesses find no layout.
        /// </summary>
        protected override void OnDispose()
        {
            this.activeRowImage = null;
            this.dataChangedImage = null;
            this.addNewRowImage = null;
            this.activeDataChangedImage = null;
            this.activeAddNewRowImage = null;
            this.grid = null;
            this.layout = null;

            if (this.activeAndAddNewRowImageFromResource != null)
            {
                this.activeAndAddNewRowImageFromResource.Dispose();
                this.activeAndAddNewRowImageFromResource = null;
            }

            if (this.activeAndDataChangedImageFromResource != null)
            {
                this.activeAndDataChangedImageFromResource.Dispose();
                this.activeAndDataChangedImageFromResource = null;
            }

            if (this.activeRowImageFromResource != null)
            {
                this.activeRowImageFromResource.Dispose();
                this.activeRowImageFromResource = null;
            }

            if (this.addNewRowImageFromResource != null)
            {
                this.addNewRowImageFromResource.Dispose();
                this.addNewRowImageFromResource = null;
            }

            if (this.dataChangedImageFromResource != null)
            {
                this.dataChangedImageFromResource.Dispose();
                this.dataChangedImageFromResource = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Resets all five images one at a time; each reset raises its own notification if its
        /// value changed.
        /// </summary>
        public void Reset()
        {
            this.ResetActiveAndAddNewRowImage();
            this.ResetActiveAndDataChangedImage();
            this.ResetActiveRowImage();
            this.ResetAddNewRowImage();
            this.ResetDataChangedImage();
        }

        /// <summary>
        /// Puts all five images back on their defaults in one step, with a single dirty call and no
        /// property-change notifications.
        /// </summary>
        internal void ResetInternal()
        {
            this.dataChangedImage = null;
            this.addNewRowImage = this.activeRowImage = this.activeDataChangedImage = this.activeAddNewRowImage = null;
            this.useDefaultActiveAndAddNewRowImage = this.useDefaultActiveAndDataChangedImage
                = this.useDefaultActiveRowImage = this.useDefaultAddNewRowImage
                = this.useDefaultDataChangedImage = true;
            StyleUtils.DirtyCachedPropertyVals(this.layout);
        }

        /// <summary>
        /// True if at least one of the five images has been overridden or cleared; used to decide
        /// whether this object is persisted at all.
        /// </summary>
        internal Boolean ShouldSerialize()
        {
            return this.ShouldSerializeActiveAndAddNewRowImage()
                || this.ShouldSerializeActiveAndDataChangedImage()
                || this.ShouldSerializeActiveRowImage()
                || this.ShouldSerializeAddNewRowImage()
                || this.ShouldSerializeDataChangedImage();
        }

        /// <summary>
        /// Copies overrides, default flags and the layout from another instance, or puts everything
        /// on its default when the source is null. The images are shared by reference. Cached
        /// default bitmaps and the grid are not copied, so they are regenerated here on demand.
        /// </summary>
        internal void InitializeFrom(RowSelectorImageInfo source)
        {
            if (null == source)
            {
                this.ResetInternal();
                return;
            }

            // The layout is taken from the source, so later default bitmaps and dirty calls use
            // the source's layout.
            this.layout = source.layout;
            this.activeAddNewRowImage = source.activeAddNewRowImage;
            this.activeDataChangedImage = source.activeDataChangedImage;
            this.activeRowImage = source.activeRowImage;
            this.addNewRowImage = source.addNewRowImage;
            this.dataChangedImage = source.dataChangedImage;
            this.useDefaultActiveAndAddNewRowImage = source.useDefaultActiveAndAddNewRowImage;
            this.useDefaultActiveAndDataChangedImage = source.useDefaultActiveAndDataChangedImage;
            this.useDefaultActiveRowImage = source.useDefaultActiveRowImage;
            this.useDefaultAddNewRowImage = source.useDefaultAddNewRowImage;
            this.useDefaultDataChangedImage = source.useDefaultDataChangedImage;

            StyleUtils.DirtyCachedPropertyVals(this.layout);
        }

        public override string ToString()
        {
            int setPropertyCount = 0;
            // Counts images whose default flag is off, i.e. overridden or cleared.
            bool[] tmpBoolRefs = new bool[] 
            {
                this.useDefaultActiveAndAddNewRowImage,
                this.useDefaultActiveAndDataChangedImage,
                this.useDefaultActiveRowImage,
                this.useDefaultAddNewRowImage,
                this.useDefaultDataChangedImage
            };
            foreach ( bool boolRef in tmpBoolRefs )
                if ( !boolRef )
                    setPropertyCount++;

            // With nothing set the result is an empty string; 1 gives "1 Property Set" and 3 gives
            // "3 Properties Set".
            return 0 >= setPropertyCount ? string.Empty : string.Format( "{0} {1} Set", 
                setPropertyCount, 0 == setPropertyCount || 1 < setPropertyCount ? "Properties" : "Property" );
        }

        /// <summary>
        /// Drops the cached default bitmaps so the next access redraws them, for example at new
        /// indicator sizes. The old bitmaps are not disposed here.
        /// </summary>
        internal void ResetDefaultCachedImages()
        {
            this.activeRowImageFromResource = null;
            this.addNewRowImageFromResource = null;
            this.dataChangedImageFromResource = null;
            this.activeAndAddNewRowImageFromResource = null;
            this.activeAndDataChangedImageFromResource = null;
        }

        /// <summary>
        /// The caller must hold the serialization-formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand,
            SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each image is written together with its flag, and only when overridden. A cleared
            // image is stored as a null image with flag false, so it reads back as "no image"
            // rather than the default.
            if (this.ShouldSerializeActiveAndAddNewRowImage())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ActiveAndAddNewRowImage", this.activeAddNewRowImage);
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UseDefaultActiveAndAddNewRowImage", this.useDefaultActiveAndAddNewRowImage);
            }
            if (this.ShouldSerializeActiveAndDataChangedImage())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ActiveAndDataChangedImage", this.activeDataChangedImage);
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UseDefaultActiveAndDataChangedImage", this.useDefaultActiveAndDataChangedImage);
            }
            if (this.ShouldSerializeActiveRowImage())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ActiveRowImage", this.activeRowImage);
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UseDefaultActiveRowImage", this.useDefaultActiveRowImage);
            }
            if (this.ShouldSerializeAddNewRowImage())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AddNewRowImage", this.addNewRowImage);
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UseDefaultAddNewRowImage", this.useDefaultAddNewRowImage);
            }
            if (this.ShouldSerializeDataChangedImage())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "DataChangedImage", this.dataChangedImage);
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UseDefaultDataChangedImage", this.useDefaultDataChangedImage);
            }
        }
    }
}
