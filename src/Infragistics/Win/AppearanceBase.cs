using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using Infragistics.Win.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win
{
    /// <summary>
    /// The base class for the Appearance classes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Editor(typeof(AppearanceUITypeEditor), typeof(UITypeEditor))]
    public abstract class AppearanceBase : Infragistics.Shared.KeyedSubObjectBase, System.ICloneable
    {
        /// <summary>
        /// Protected so that subclasses can set the id after construction. InternalID reads it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int internalIDValue;

        /// <summary>
        /// Set through the Holder property.
        /// </summary>
        private AppearanceHolder holder;

        /// <summary>
        /// Used in the DefaultValue attributes of the AsString properties, so the value "Default"
        /// is not saved.
        /// </summary>
        private const string DefaultAsString = "Default";


		#region Data property

		/// <summary>
		/// (Infrastructure) Returns the AppearanceData of the object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract AppearanceData Data { get; }

		#endregion

		#region ShouldSerialize                                     
		/// <summary>
		/// Indicates whether any properties have been set on the Appearance instance.
		/// </summary>
        /// <remarks>
        /// <p class="body">Use this property to determine if any properties have been set before persisting the Appearance instance.</p>
        /// </remarks>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract bool ShouldSerialize();
		#endregion

		#region MergeData                                    
		/// <summary>
		/// Merges the property values set in the Appearance instance with the the AppearanceData structure passed in.
		/// </summary>
        /// <param name="target">The AppearanceData structure to merge with. The property values will only be set if they haven't already been. This will be the root-level appearance.</param> 
        /// <param name="requestedProps">A bit flag that indicates which properties to merge.</param>
		/// <remarks>
		/// <p class="body">To get the resolved value of an Appearance object, use a new, empty AppearanceData object and then call this method on the Appearance object. The AppearanceData object will have all the property values of the Appearance object.</p>
        /// </remarks>
        /// 
		/// <seealso cref="AppearanceData"/>
        /// <seealso cref="AppearancePropFlags"/>
        public abstract void MergeData(ref AppearanceData target, ref AppearancePropFlags requestedProps);

		#endregion

        #region MergeDataExclude
        /// <summary>
		/// Same as MergeData, but this method will not merge a given set of properties.
		/// </summary>
		/// <param name="target">The AppearanceData structure to merge with. The property values will only be set if they haven't already been. This will be the root-level appearance.</param> 
		/// <param name="requestedProps">A bit flag that indicates which properties to merge.</param>
		/// <param name="excludedProps">A bit flag that indicates which properties should not be merged.</param>
		public abstract void MergeDataExclude( ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps );
        #endregion //MergeDataExclude

        #region MergeDataInclude
        /// <summary>
		/// Same as MergeData, but this method will ONLY merge a given set of properties.
		/// </summary>
		/// <param name="target">The AppearanceData structure to merge with. The property values will only be set if they haven't already been. This will be the root-level appearance.</param> 
		/// <param name="requestedProps">A bit flag that indicates which properties to merge.</param>
		/// <param name="includedProps">A bit flag that indicates which properties to merge exclusively (excludes all others).</param>
		public abstract void MergeDataInclude( ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps );
		#endregion //MergeDataInclude	
    
		
		#region Reset
		/// <summary>
		/// Resets all of the properties of the appearance to their default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract void Reset();

		#endregion

		#region Clone
		/// <summary>
		/// Creates a clone of the appearance object.
		/// </summary>
        public abstract object Clone();
		#endregion
        
		#region BackColor
		/// <summary>
		/// Returns or sets the background color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackColor")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BackColor")]
        public abstract System.Drawing.Color BackColor { get; set; }
		#endregion

		#region BackColor2
		/// <summary>
		/// Returns or sets the secondary background color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackColor2")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BackColor2")]				
        public abstract System.Drawing.Color BackColor2 { get; set; }
		#endregion

		#region BackColorDisabled
        /// <summary>
		/// Returns or sets the disabled background color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled")]
		public abstract System.Drawing.Color BackColorDisabled { get; set; }
		#endregion

		#region BackColorDisabled2
        /// <summary>
		/// Returns or sets the disabled secondary background color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled2")]
		public abstract System.Drawing.Color BackColorDisabled2 { get; set; }
		#endregion

		#region BackColorAlpha
		/// <summary>
		/// Returns or sets the alpha for the background of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackColorAlpha")]
        public abstract Alpha BackColorAlpha { get; set; }
		#endregion

		#region BackHatchStyle
		/// <summary>
		/// Returns or sets the hatch style of the background.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackHatchStyle")]
        [Editor(typeof(BackHatchStyleEditor), typeof(UITypeEditor))]
        public abstract BackHatchStyle BackHatchStyle { get; set; }
		#endregion

		#region BackGradientAlignment
		/// <summary>
		/// Returns or sets the gradient alignment of the background.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment")]
        public abstract GradientAlignment BackGradientAlignment { get; set; }
		#endregion

		#region BackGradientStyle
		/// <summary>
		/// Returns or sets the gradient style of the background.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackGradientStyle")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BackGradientStyle")]
        [Editor(typeof(GradientStyleEditor), typeof(UITypeEditor))]
        public abstract GradientStyle BackGradientStyle { get; set; }
		#endregion

		#region ForeColor
		/// <summary>
		/// Returns or sets the color used to draw text and other items that are drawn in the foreground color.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ForeColor")]
        public abstract System.Drawing.Color ForeColor { get; set; }
		#endregion

		#region ForeColorDisabled
        /// <summary>
		/// Returns or sets the color used to draw text and other items in a disabled element's foreground.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ForeColorDisabled")]
		public abstract System.Drawing.Color ForeColorDisabled { get; set; }
		#endregion

		#region ForegroundAlpha
		/// <summary>
		/// Returns or sets the descendant elements' alpha level.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ForegroundAlpha")]
        public abstract Alpha ForegroundAlpha { get; set; }

		#endregion
		
		#region BorderColor
		/// <summary>
		/// Returns or sets the border color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BorderColor")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BorderColor")]
		public abstract System.Drawing.Color BorderColor { get; set; }
		#endregion

		#region BorderColor2
		/// <summary>
		/// Returns or sets the secondary border color of the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BorderColor2")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BorderColor2")]
		public abstract System.Drawing.Color BorderColor2 { get; set; }
		#endregion

		#region BorderColor3DBase
		/// <summary>
		/// Returns or sets the color used to draw the 3D effect for a border.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BorderColor3DBase")]
        [LocalizedDisplayName("AppearanceBase_Property_DisplayName_BorderColor3DBase")]
		public abstract System.Drawing.Color BorderColor3DBase { get; set; }
		#endregion

		#region BorderAlpha
		/// <summary>
		/// Returns or sets the border alpha level for the element.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BorderAlpha")]
        public abstract Alpha BorderAlpha { get; set; }
		#endregion
		
		#region TextTrimming
		/// <summary>
		/// Determines how text that exceeds the width of a control will be displayed.
		/// </summary>
        /// <remarks>
        /// <p><b>Note:</b> For gdi text rendering, the TextTrimming property value can have no more than one of the options below and cannot be set to 'Clip' enum value. If more than one option is used or an invalid option is specified, then the TextTrimming property will default to ellipsis character and word trimming (i.e. an ellipsis character will be appended to the end of the clipped text and text will be trimmed by words instead of chars).<br/>clip - option whereby the text is clipped at the last character that allows the text to fit within the bounding rectangle. <br/>charTrim - option whereby the text is wrapped at the nearest character and any portion of text that does not fit within the bounding rectangle is not displayed. <br/>ellipsis - option whereby the trimming character is used to indicate that text has been trimmed. This setting applies to single line text. <br/>wordTrim - option whereby lines of text are wrapped at the nearest word and if a line of text extends outside the bounding rectangle it is clipped and an ellipsis is inserted in place of any missing text.
        /// </p>
        /// </remarks>
		[LocalizedDescription("LD_AppearanceBase_P_TextTrimming")]
        public abstract TextTrimming TextTrimming { get; set; }
		#endregion

        #region TextHAlign
		/// <summary>
		/// Determines the horizontal alignment of the text.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_TextHAlign")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]				
		public abstract HAlign TextHAlign { get; set; }
		#endregion

        #region TextVAlign
        /// <summary>
		/// Determines the vertical alignment of the text.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_TextVAlign")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]				
        public abstract VAlign TextVAlign { get; set; }
		#endregion

        #region ImageHAlign
        /// <summary>
		/// Determines the horizontal alignment of the image.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageHAlign")]
		public abstract HAlign ImageHAlign { get; set; }
		#endregion
       
        #region ImageVAlign
		/// <summary>
		/// Determines the vertical alignment of the image.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageVAlign")]
		public abstract VAlign ImageVAlign { get; set; }

        #endregion

        #region FontData
        /// <summary>
		/// Gets the FontData structure for the appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [LocalizedDescription("LD_AppearanceBase_P_FontData")]
		public abstract FontData FontData { get; }
		#endregion

		#region ShouldSerializeFontData
		/// <summary>
		/// Indicates whether the font data should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract bool ShouldSerializeFontData();
		#endregion

		#region ResetFontData
		/// <summary>
		/// Resets the font data for the appearance to its default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract void ResetFontData();
		#endregion

		#region Cursor
		/// <summary>
		/// Returns or sets the mouse cursor used when the mouse cursor is over the object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_Cursor")]
        [TypeConverter(typeof(Appearance.AppearanceCursorConverter))]
        public abstract Cursor Cursor { get; set; }
		#endregion

		#region Image

		/// <summary>
		/// Typed as object because the value may be an image or some other value that GetImage
		/// resolves, for example one that GetImage looks up in an ImageList. ShouldSerializeImage
		/// saves it only when it is serializable.
		/// </summary>
		[TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
		[Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_AppearanceBase_P_Image")]
		public abstract object Image { get; set; }

		#endregion

		#region GetImage
		/// <summary>
		/// Gets the image used for the appearance.
		/// </summary>
		/// <param name="imageList">An ImageList (if any) that may provide an image for the appearance.</param>
		/// <returns>Returns the image used for the appearance.</returns>
        public abstract System.Drawing.Image GetImage(ImageList imageList);
		#endregion

		#region ImageAlpha
		/// <summary>
		/// Returns or sets the alpha level used to draw the image.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageAlpha")]
        public abstract Alpha ImageAlpha { get; set; }
		#endregion

		#region ImageBackground

		/// <summary>
		/// Returns or sets an image to be used as a texture for the elements to which this Appearance is applied.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackground")]
        public abstract System.Drawing.Image ImageBackground { get; set; }

		#endregion
		
		#region ImageBackgroundAlpha
		/// <summary>
		/// Returns or sets the alpha blending and color replacement information for the ImageBackground.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundAlpha")]
        public abstract Alpha ImageBackgroundAlpha { get; set; }
		#endregion

		#region ImageBackgroundOrigin
		/// <summary>
		/// Returns or sets a value that determines how the background image is oriented within the UI element.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundOrigin")]
		public abstract ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }
		#endregion

		#region ImageBackgroundStyle
		/// <summary>
		/// Gets or sets the style that is used to draw the background image.     
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStyle")]
        public abstract ImageBackgroundStyle ImageBackgroundStyle { get; set; }

		#endregion

		#region AlphaLevel
		/// <summary>
		/// Represents the alpha blending information for a control.
		/// </summary>
		/// <remarks>
        /// Alpha blending provides translucent effects. You can use this to create animations: for example, fading-in menus and tool tips. This is ignored for child elements. Values for AlphaLevel can fall into the range [0, 255]
        /// </remarks>
		[Editor(typeof(Infragistics.Win.Design.AlphaLevelEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_AppearanceBase_P_AlphaLevel")]
        public abstract short AlphaLevel { get; set; }
		#endregion
		
		#region HasFontData
		/// <summary>
		/// Returns True if the appearance has had any FontData properties set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public abstract bool HasFontData { get; }
		#endregion

		#region HasPropertyBeenSet
        /// <summary>
		/// Indicates whether a single property of the appearance has been set.
		/// </summary>
		/// <param name="requestedProp">The property to check.</param>
		/// <returns>Returns True if the specified property has been set.</returns>
		/// <seealso cref="HavePropertiesBeenSet"/>
        public abstract bool HasPropertyBeenSet(AppearancePropFlags requestedProp);

		#endregion

		#region HavePropertiesBeenSet
        /// <summary>
		/// Determines if one or more specified properties have been set.
		/// </summary>
		/// <param name="propertiesToCheck">The properties to check.</param>
        /// <returns>True if one or more properties have been set; otherwise false if none of the specified properties have been set.</returns>
		public abstract bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck );
		#endregion

		#region ThemedElementAlpha
		/// <summary>
		/// Gets or sets the alpha level for the method that draws the UIElement.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ThemedElementAlpha")]
        public abstract Alpha ThemedElementAlpha { get; set; }

		#endregion
		
		#region CreateFont

		/// <summary>
		/// Creates a font object based on the specified FontData.
		/// </summary>
		/// <param name="baseFont">Base font to use for settings such as FontStyle, SizeInPoints etc. FontData settings will override corresponding settings in the base font.</param>
		/// <param name="scalingFactor">The scaling factor. To obtain the scaling factor use GraphicsContext.GraphicsScalingFactor property of the form that the specified base font belongs to.</param>
		public abstract Font CreateFont( Font baseFont, float scalingFactor );

		/// <summary>
		/// Creates a font object based on the specified base font.
		/// </summary>
		/// <param name="baseFont">Base font to use for settings such as FontStyle, SizeInPoints etc. FontData settings will override corresponding settings in the base font.</param>
		public abstract Font CreateFont( Font baseFont );

		#endregion		
		
		
		#region ImageBackgroundStretchMargins

		/// <summary>
		/// When ImageBackgroundStyle is set to ImageBackgroundStyle.Stretched, specifies the 
		/// sides of the element that should not be stretched.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStretchMargins")]
		public abstract ImageBackgroundStretchMargins ImageBackgroundStretchMargins { get; set; }

		#endregion

		#region NonDefaultSettings

		/// <summary>
		/// Returns a bit flags that represent the appearance attributes that have been set.
		/// </summary>
		/// <remarks>
        /// <p class="body">
        /// This property returns the bit flags that represent the attributes that have been set on the Appearance instance.
        /// </p>
        /// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public abstract AppearancePropFlags NonDefaultSettings { get; }

		#endregion	
	
		#region ImageBackgroundDisabled
		/// <summary>
		/// Returns or sets an image to be used as a texture for UI elements that are disabled.
		/// If an image has not been explicitly set, the value of the ImageBackground property
		/// will be returned.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundDisabled")]
        public abstract System.Drawing.Image ImageBackgroundDisabled { get; set; }
		#endregion

		#region GetImageBackground

		/// <summary>
		/// Gets the appropriate background image based on the specified enabled state 
		/// of the element.
		/// </summary>		
		public abstract System.Drawing.Image GetImageBackground( bool enabled );

		#endregion		
	
		#region StyleLibraryName
		/// <summary>
		/// Gets or Sets the style library name for the appearance. This will determines the 
		/// source of all property values contained by the Appearance, relative to a Control.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_StyleLibraryName")]
        public abstract string StyleLibraryName { get; set; }

		#endregion

		#region StyleResourceName

		/// <summary>
		/// Gets or Sets the name of the resource inside the style library that contains the 
		/// contains the values to load into the appearance object.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_StyleResourceName")]
        public abstract string StyleResourceName { get; set; }

		#endregion

        /// <summary>
        /// A unique internal ID that can be used as a hash key.
        /// </summary>
        /// <remarks>
        /// <p>This property will always be unique per Appearance instance. It is expressed as an integer and is guaranteed to be unique, which facilitates faster lookups in some cases.</p>
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public int InternalID
		{
			get
			{
				// Returns the id given at construction, or zero if none was given. Equals and
				// GetHashCode do not use it.
				return this.internalIDValue;
			}
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AppearanceBase"/> class with the default settings.
		/// </summary>
		protected AppearanceBase( )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AppearanceBase"/> class using the specified key with the default settings.
		/// </summary>
		/// <param name="key">The key for the new appearance.</param>
		protected AppearanceBase( string key ) : base( key )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AppearanceBase"/> class using the specified key with default settings.
		/// </summary>
		/// <param name="key">The key for the new appearance.</param>
		protected AppearanceBase( string key, int id ) : base(key)
		{
			// The id is kept for InternalID and stays fixed for the life of the instance.
			// Uniqueness depends on the caller passing a distinct id.
			this.internalIDValue = id;
		}

        protected AppearanceBase(int id)
            : base()
		{
			// Same as the keyed constructor, but with no key. Constructors that take no id leave
			// InternalID at zero.
			this.internalIDValue = id;
		}
        #endregion

        /// <summary>
        /// Ties the appearance to the AppearanceHolder that refers to it. It is a plain field with
        /// no checks, so keeping both sides in step is up to the caller.
        /// </summary>
        internal AppearanceHolder Holder
        {
            get { return this.holder; }
            
            set { this.holder = value; }
        }

        /// <summary>
        /// Whether the appearance may be added to an appearances collection as a sub object, so
        /// that later changes to it reach the collection's owner.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PermitSubObjectCollections { get; set; }

        #region Key
        /// <summary>
        /// Hidden from designer code generation. The key is still stored and read through the base
        /// class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Key
        {
            get { return base.Key; }
            set { base.Key = value; }
        }
        #endregion //Key

        /// <summary>
        /// Reduces an appearance to the root it stands for. A LinkedAppearance gives its root only
        /// when it has one, and otherwise null. Any other object is cast to Appearance, so a
        /// non-appearance or null input also gives null.
        /// </summary>
        private static Appearance ExtractRootAppearance(object obj)
        {
            if (obj is LinkedAppearance)
            {
                LinkedAppearance linkedApp = (LinkedAppearance)obj;

                // A linked appearance without a root falls through to the null return, so it never
                // compares equal to anything but itself.
                if (linkedApp.HasRootAppearance)
                    return linkedApp.RootAppearance;
            }
            else
                return obj as Appearance;

            return null;
        }

        #region Equals

        /// <summary>
        /// Returns true if the specified object is the same Appearance object.
        /// </summary>        
        public override bool Equals(object obj)
        {
            // Reference identity is checked first, so an object whose root comes out null still
            // equals itself.
            if (obj == this)
                return true;

            // Compare their root appearances instead.
            Appearance thisRootAppearance = ExtractRootAppearance(this);
            // Two distinct wrappers that share the same root appearance compare equal. Either
            // argument may be a LinkedAppearance or a plain Appearance.
            Appearance objRootAppearance = ExtractRootAppearance(obj);

            // A null root never matches, even when both sides lack one. Without this, two
            // unrelated rootless objects would compare equal. The == here compares references of
            // the root objects.
            return null != thisRootAppearance && thisRootAppearance == objRootAppearance;
        }
        #endregion // Equals

		#region GetHashCode

		/// <summary>
		/// Override of Object.GetHashCode()		
		/// </summary>
		/// <returns>A hash code (a signed 32 bit number) for this instance.</returns>
		public override int GetHashCode( )
		{
            // Use the root appearance's hash code when this appearance relies upon a root appearance.
            Appearance root = ExtractRootAppearance(this);
            
            // Follows Equals: objects that share a root must hash alike, so the root's hash is
            // used. The root != this test keeps a plain Appearance from calling back into this
            // method without end.
            if (null != root && root != this)
                return root.GetHashCode();

			// With no root this falls back to the base hash, which matches Equals treating a
			// rootless object as equal only to itself.
			return base.GetHashCode( );
		}

		#endregion // GetHashCode
        												
        #region Property Methods

        #region BackColor
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBackColor()
        {
            // Each ShouldSerialize method here tests one bit of NonDefaultSettings, so the
            // designer saves a property only after it has been set. These methods are matched to
            // their properties by name, so renaming one silently changes what gets saved.
            return (AppearancePropFlags.BackColor & this.NonDefaultSettings) != 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBackColor2()
        {
            return (AppearancePropFlags.BackColor2 & this.NonDefaultSettings) != 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBackColorDisabled()
        {
            return (AppearancePropFlags.BackColorDisabled & this.NonDefaultSettings) != 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBackColorDisabled2()
        {
            return (AppearancePropFlags.BackColorDisabled2 & this.NonDefaultSettings) != 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBackColor()
        {
            // Color.Empty is the unset value for every color property. Resetting to it should
            // clear the matching bit in NonDefaultSettings.
            this.BackColor = Color.Empty;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBackColorDisabled()
        {
            this.BackColorDisabled = Color.Empty;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBackColor2()
        {
            this.BackColor2 = Color.Empty;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBackColorDisabled2()
        {
            this.BackColorDisabled2 = Color.Empty;
        }
        #endregion
        
        #region BackColorAlpha
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBackColorAlpha()
        {
            return (AppearancePropFlags.BackColorAlpha & this.NonDefaultSettings) != 0;
        }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBackColorAlpha()
		{
			// Alpha.Default is the unset value for every Alpha property in this class.
			this.BackColorAlpha = Alpha.Default;
		}
		#endregion

		#region BackHatchStyle
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBackHatchStyle()
        {
            return (AppearancePropFlags.BackHatchStyle & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBackHatchStyle()
		{
            this.BackHatchStyle = Win.BackHatchStyle.Default;
		}
		#endregion

		#region BackGradientAlignment
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBackGradientAlignment()
        {
            return (AppearancePropFlags.BackGradientAlignment & this.NonDefaultSettings) != 0;
		}
		/// <summary>
		/// Resets the BackGradientAlignment property to its default value.
		/// </summary>
        /// <seealso cref="BackGradientAlignment"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBackGradientAlignment()
		{
			this.BackGradientAlignment = GradientAlignment.Default;
		}
		#endregion

		#region BackGradientStyle
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBackGradientStyle()
        {
            return (AppearancePropFlags.BackGradientStyle & this.NonDefaultSettings) != 0;
		}
		/// <summary>
		/// Resets the BackGradientStyle property to its default value.
		/// </summary>
        /// <seealso cref="BackGradientStyle"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBackGradientStyle()
		{
			this.BackGradientStyle = GradientStyle.Default;
		}
		#endregion

		#region ForeColor

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeForeColor()
		{
			return (AppearancePropFlags.ForeColor & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeForeColorDisabled()
		{
			return (AppearancePropFlags.ForeColorDisabled & this.NonDefaultSettings) != 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetForeColor()
		{
			this.ForeColor = Color.Empty;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetForeColorDisabled()
		{
			this.ForeColorDisabled = Color.Empty;
		}
		#endregion

		#region ForegroundAlpha
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeForegroundAlpha()
		{
			return (AppearancePropFlags.ForegroundAlpha & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetForegroundAlpha()
		{
			this.ForegroundAlpha = Alpha.Default;
		}
		#endregion

		#region BorderColor
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBorderColor()
		{
			return (AppearancePropFlags.BorderColor & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderColor()
		{
			this.BorderColor = Color.Empty;
		}
		#endregion

		#region BorderColor2
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBorderColor2()
		{
			return (AppearancePropFlags.BorderColor2 & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderColor2()
		{
			this.BorderColor2 = Color.Empty;
		}
		#endregion

		#region BorderColor3DBase

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBorderColor3DBase()
		{
			return (AppearancePropFlags.BorderColor3DBase & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderColor3DBase()
		{
			this.BorderColor3DBase = Color.Empty;
		}
		#endregion

        #region BorderAlpha

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBorderAlpha()
        {
            return (AppearancePropFlags.BorderAlpha & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderAlpha()
		{
			this.BorderAlpha = Alpha.Default;
		}
		#endregion
		
        #region TextTrimming

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTextTrimming()
		{
			return (AppearancePropFlags.TextTrimming & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextTrimming()
		{
            this.TextTrimming = Win.TextTrimming.Default;
		}
		#endregion

		#region TextHAlign

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTextHAlign()
		{
			return (AppearancePropFlags.TextHAlign & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextHAlign()
		{
			this.TextHAlign = HAlign.Default;
		}
		#endregion

		#region TextVAlign
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTextVAlign()
		{
			return (AppearancePropFlags.TextVAlign & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextVAlign()
		{
			this.TextVAlign = VAlign.Default;
		}
		#endregion

		#region ImageHAlign

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageHAlign()
		{
			return (AppearancePropFlags.ImageHAlign & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageHAlign()
		{
			this.ImageHAlign = HAlign.Default;
		}
		#endregion

		#region ImageVAlign

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageVAlign()
		{
			return (AppearancePropFlags.ImageVAlign & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageVAlign()
		{
			this.ImageVAlign = VAlign.Default;
		}
		#endregion

        #region Cursor

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCursor()
		{
			return (AppearancePropFlags.Cursor & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCursor()
		{
			// A null cursor is the unset state for this property.
			this.Cursor = null;
		}
		#endregion

        #region Image               

		/// <summary>
		/// Return the non-deferred image
		/// </summary>
		internal virtual object ImageInternal
		{
			// Serialization reads the image through this member so that a subclass can give the
			// underlying stored value. By default it simply returns Image.
			get { return this.Image; } 
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeImage()
		{
			// The Image flag alone is not enough to save the image. The value must also pass the
			// serialization utility check, so an image object that cannot be persisted is left out
			// instead of breaking the save.
			return 
				(AppearancePropFlags.Image & this.NonDefaultSettings) != 0 && 
				Shared.Serialization.Utils.IsSafelySerializable( this.ImageInternal );
		}
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImage()
		{
			// A null image is the unset state, which clears the Image flag for
			// ShouldSerializeImage.
			this.Image = null;
		}
		#endregion
		
		#region ImageAlpha
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageAlpha()
		{
			return (AppearancePropFlags.ImageAlpha & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageAlpha()
		{
			this.ImageAlpha = Alpha.Default;
		}
		#endregion

		#region ImageBackground
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageBackground()
		{
			return (AppearancePropFlags.ImageBackground & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageBackground()
		{
			this.ImageBackground = null;
		}
		#endregion

        #region ImageBackgroundAlpha
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageBackgroundAlpha()
		{
			return (AppearancePropFlags.ImageBackgroundAlpha & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageBackgroundAlpha()
		{
			this.ImageBackgroundAlpha = Alpha.Default;
		}
		#endregion

        #region ImageBackgroundOrigin

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageBackgroundOrigin()
		{
			return (AppearancePropFlags.ImageBackgroundOrigin & this.NonDefaultSettings) != 0;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageBackgroundOrigin()
		{
            // This reset uses Relative, not a Default member, so Relative is the value taken as
            // unset for this property.
            this.ImageBackgroundOrigin = Win.ImageBackgroundOrigin.Relative;
		}
		#endregion

        #region ImageBackgroundStyle
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageBackgroundStyle()
		{
			return (AppearancePropFlags.ImageBackgroundStyle & this.NonDefaultSettings) != 0;
		}
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageBackgroundStyle()
		{
            this.ImageBackgroundStyle = Win.ImageBackgroundStyle.Default;
		}
		#endregion
		
		#region AlphaLevel
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAlphaLevel()
		{
			return (AppearancePropFlags.AlphaLevel & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAlphaLevel()
		{
			// Zero is the reset value for AlphaLevel. The documented range is 0 through 255.
			this.AlphaLevel = 0;
		}
		#endregion

		#region ThemedElementAlpha
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeThemedElementAlpha()
		{
			return (AppearancePropFlags.ThemedElementAlpha & this.NonDefaultSettings) != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetThemedElementAlpha()
		{
			this.ThemedElementAlpha = Alpha.Default;
		}
		#endregion	
	
        #region ImageBackgroundStretchMargins
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeImageBackgroundStretchMargins()
		{
			return (AppearancePropFlags.ImageBackgroundStretchMargins & this.NonDefaultSettings) != 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageBackgroundStretchMargins()
		{
			// Reset uses the Empty margins value, meaning no side is held fixed when stretching.
			this.ImageBackgroundStretchMargins = Win.ImageBackgroundStretchMargins.Empty;
		}
		#endregion

		#region TextHAlignAsString

		/// <summary>
		/// Returns or sets the horizontal alignment of the object as a string.
		/// </summary>
		/// <remarks>
        /// <p><b>Note:</b> You can also access and manipulate this setting directly off of the appearance object.</p>
        /// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]		
		[DefaultValue(DefaultAsString)]
		[Browsable(false)]
		[Localizable(true)]
		public string TextHAlignAsString
		{
			get
			{
                // Enum.GetName returns null for a value that has no named member, so this string
                // can be null even though the setter never stores one.
                return System.Enum.GetName(typeof(Infragistics.Win.HAlign), this.TextHAlign);
			}
			set
			{
                // An unrecognised string resets the alignment to HAlign.Default rather than
                // throwing, so loading bad localized text degrades quietly.
                this.TextHAlign = (Infragistics.Win.HAlign)StringToEnum(value, Infragistics.Win.HAlign.Default);
			}
		}
		#endregion
		
		#region TextVAlignAsString

		/// <summary>
		/// Returns or sets the vertical alignment of the text in the object as a string.
		/// </summary>
		/// <remarks>
        /// <p><b>Note:</b> You can also access and manipulate this setting directly off of the appearance object.</p>
        /// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]		
		[DefaultValue(DefaultAsString)]
		[Browsable(false)]
		[Localizable(true)]
		public string TextVAlignAsString
		{
			get
			{
                return System.Enum.GetName(typeof(Infragistics.Win.VAlign), this.TextVAlign);
			}
			set
			{
                // As with TextHAlignAsString, a string that cannot be parsed becomes
                // VAlign.Default.
                this.TextVAlign = (Infragistics.Win.VAlign)StringToEnum(value, Infragistics.Win.VAlign.Default);
			}
		}
		#endregion

        #region StringToEnum
        /// <summary>
        /// Parses a name without regard to case into the enum type of defaultValue. A null, empty
        /// or unknown string gives defaultValue, because any parse exception is swallowed. For
        /// example, "center" gives Center, and "bogus" gives Default.
        /// </summary>
        private static System.Enum StringToEnum(string value, System.Enum defaultValue)
        {
            System.Enum eValue = defaultValue;

            try
            {
                // The target type comes from the default value, so the default must be a member of
                // the enum wanted by the caller.
                eValue = (System.Enum)System.Enum.Parse(defaultValue.GetType(), value, true);
            }
            catch {}

            return eValue;
        }
        #endregion

        #region ImageBackgroundDisabled
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeImageBackgroundDisabled()
        {
            return (AppearancePropFlags.ImageBackgroundDisabled & this.NonDefaultSettings) != 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageBackgroundDisabled()
        {
            this.ImageBackgroundDisabled = null;
        }
        #endregion


        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeStyleLibraryName()
		{
            // Unlike the flag-based checks, the style names are saved whenever they are non-empty,
            // so an empty string is treated the same as not set.
            return !Utilities.IsNullOrEmptyString(this.StyleLibraryName);
		}
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStyleLibraryName()
		{
			// Reset stores null, not an empty string. ShouldSerializeStyleLibraryName treats both
			// as unset.
			this.StyleLibraryName = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeStyleResourceName()
		{
            return !Utilities.IsNullOrEmptyString(this.StyleResourceName);
		}
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStyleResourceName()
		{
			// Reset stores null, and ShouldSerializeStyleResourceName treats null and empty alike.
			this.StyleResourceName = null;
		}
		
		#endregion		
        
        #region ShouldResolve
        // Determines if a particular property should be resolved given the property flags
        // and whether the property has already been resolved.
        //
        internal static bool ShouldResolve( AppearancePropFlags property, ref AppearanceData appearance, ref AppearancePropFlags flags, bool stripBit = true )
        {
            // A property is resolved only when every bit of it is requested and the target has not
            // already set it, so values merged earlier win over later ones. With stripBit true the
            // bit is cleared from the caller's flags, which lets a merge loop stop once the flags
            // reach zero; pass false to test without consuming the request.
            if ( ( property & flags ) == property && ! appearance.HasPropertyBeenSet( property ) )
            {
                // The flags are cleared through long arithmetic because the enum can hold bits
                // above the 32-bit range, and the complement must cover all of them.
                if ( stripBit )
                    flags = (AppearancePropFlags)( (long)flags & ~(long)property );
                // A true result means the caller now owns setting this property on the target; the
                // bit has already been removed when stripBit is true.
                return true;
            }

            return false;
        }
        #endregion // ShouldResolve
    }
}
