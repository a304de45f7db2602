#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;

using Infragistics.Shared;
using Infragistics.Win.Design;

#endregion //Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// An appearance whose settings are taken from, and written to, a root <see cref="Appearance"/>.
    /// </summary>
    [TypeConverter(typeof(LinkedAppearance.LinkedAppearanceTypeConverter))]
	public class LinkedAppearance : AppearanceBase
	{
		#region Private Vars

		private Appearance rootAppearance = null;

		#endregion //Private Vars

        #region Constructor	
        
        public LinkedAppearance( int id ) : base( id ) 
		{   
		}
		#endregion //Constructor

		#region Properties

        #region Public Properties

        #region Key

		/// <summary>
		/// Returns the key of the <see cref="RootAppearance"/>, or an empty string if no root appearance has been assigned.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Key
		{
			get 
			{ 
				// The field is read directly so that asking for the key never creates a root.
				if (this.rootAppearance != null)
					return this.rootAppearance.Key;

				return string.Empty;
			}
		}
		#endregion //Key

		#region RootAppearance

		/// <summary>
		/// Returns the actual <see cref="Appearance"/> that will be used by this linked instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">If not initialized before being accessed, a default instance of the <see cref="Appearance"/> class will be created.</p>
		/// </remarks>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced )]
		public Appearance RootAppearance
		{
			// Reading this property, or any appearance property below that goes through it,
			// creates a default root on first access. Code that must not create a root, such as
			// Key, ToString, the merge methods, ShouldSerialize and Reset, reads the field
			// instead.
			get 
			{ 
				if ( this.rootAppearance == null )
				{
					this.rootAppearance = new Appearance();

					// The handler is attached right when the root is created, so changes made to a
					// lazily created root still reach listeners of this object.
					this.rootAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.rootAppearance;
			}
			//no set method, too risky...
		}		
		#endregion //RootAppearance

		#region HasRootAppearance
		/// <summary>
		/// Indicates whether the <see cref="RootAppearance"/> has already been intiailized.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing for the first time the value of the <see cref="RootAppearance"/> causes a new instance to be created. This property provides a way for the developer to check if a new instance must first be created before the value of the <see cref="RootAppearance"/> property is accessed.</p>
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool HasRootAppearance
		{
			get
			{
				// Checking this first lets a caller avoid reading RootAppearance, which would
				// create a root.
				return null != this.rootAppearance;
			}
		}
		#endregion // HasRootAppearance

		#region Internal Methods
		/// <summary>
		/// This hooks this object to another appearance, or unhooks it when null is passed. After a
		/// null, the next read of RootAppearance creates a fresh default root.
		/// </summary>
		internal void Initialize( Appearance rootAppearance )
		{
			// The handler must come off the old root before the field is replaced. Otherwise the
			// old root would keep raising change notifications through this object and would keep
			// this object alive.
			if ( null != this.rootAppearance )
				this.rootAppearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.rootAppearance = rootAppearance;

			// A null root is allowed here and is left without a handler.
			if ( null != this.rootAppearance )
				this.rootAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion

		#region Data

		/// <summary>
		/// Returns the <see cref="RootAppearance"/>'s AppearanceData object.
		/// </summary>
		/// <remarks>
		/// <p class="body">If not initialized before being accessed, a default instance of the <see cref="Appearance"/> class will be created.</p>
		/// </remarks>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced )]
		public override AppearanceData Data
		{
			// Unlike Key, this goes through RootAppearance, so reading Data creates a default root
			// when none has been assigned yet.
			get 
			{ 
				return this.RootAppearance.Data;
			}
		}
		#endregion //Data

        #endregion //Public Properties

		#endregion //Properties

        #region Methods

        #region Private Methods

		#region OnSubObjectPropChanged
		/// <summary>
		/// Raised whenver a subobject of appearance fires a PropChange event. The event handler should call the NotifyPropChange method (after adding the source of the notification) to continue bubbling up the event.
		/// </summary>
		/// <param name="propChange">Information about the notification</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Changes raised by the root are passed on as this object's own notifications, so
			// anything watching the linked appearance sees edits made to the shared root.
			this.NotifyPropChange(propChange);
		}
		#endregion // OnSubObjectPropChanged

		#region ToString
		public override string ToString()
		{
			// When no root exists the result is empty and no root is created. The Key getter also
			// returns empty in this case.
			if ( null == this.rootAppearance )
				return string.Empty;

			string key = this.Key;
			int index = this.rootAppearance.IndexInCollection;

			// A stand-alone root describes itself. A root from a collection is shown by its index
			// and key.
			if ( index < 0 )
				return this.rootAppearance.ToString( );

			string str = SR.GetString( "FromAppearancesCollection" );

			try
			{
				str = string.Format( str, index.ToString( ), key );
			}
			catch ( System.FormatException )
			{
				// Eat this exception.
			}

			return str;
		}
		#endregion // ToString

		#region Serialization
		#region MergeData

		/// <summary>
		/// Calls <see cref="AppearanceData.MergeData(AppearanceData, AppearancePropFlags)"/> method on this appearance's AppearanceData object.
		/// </summary>
		/// <param name="target">AppearanceData object into which this <see cref="Appearance"/>'s <see cref="AppearanceData"/> object is to be merged into.</param>
		/// <param name="requestedProps"><see cref="AppearancePropFlags"/> that specify the properties to be merged in.</param>
		public override void MergeData(ref AppearanceData target, ref AppearancePropFlags requestedProps)
		{
			// With no root there is nothing to merge, so target and requestedProps are left
			// unchanged and no root is created.
			if ( null != this.rootAppearance )
				this.rootAppearance.MergeData( ref target, ref requestedProps );
		}
		#endregion //MergeData
		#region MergeDataExclude
		/// <summary>
		/// Calls <see cref="AppearanceData.MergeDataExclude"/> method on this appearance's AppearanceData object.
		/// </summary>
		/// <param name="target">AppearanceData object into which this <see cref="Appearance"/>'s <see cref="AppearanceData"/> object is to be merged into.</param>
		/// <param name="requestedProps"><see cref="AppearancePropFlags"/> that specify the properties to be merged in.</param>
		/// <param name="excludedProps"><see cref="AppearancePropFlags"/> that specify the properties to exclude when merging.</param>
		public override void MergeDataExclude(ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps)
		{
			// As in MergeData, the call does nothing when no root exists, and the ref arguments
			// come back as they were passed in.
			if ( null != this.rootAppearance )
				this.rootAppearance.MergeDataExclude( ref target, ref requestedProps, ref excludedProps );
		}
		#endregion //MergeDataExclude
		#region MergeDataInclude
		/// <summary>
		/// Calls <see cref="AppearanceData.MergeDataInclude"/> method on this appearance's AppearanceData object.
		/// </summary>
		/// <param name="target">AppearanceData object into which this <see cref="Appearance"/>'s <see cref="AppearanceData"/> object is to be merged into.</param>
		/// <param name="requestedProps"><see cref="AppearancePropFlags"/> that specify the properties to be merged in.</param>
		/// <param name="includedProps"><see cref="AppearancePropFlags"/> that specify the properties to include when merging.</param>
		public override void MergeDataInclude(ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps)
		{
			// As in MergeData, the call does nothing when no root exists, and the ref arguments
			// come back as they were passed in.
			if ( null != this.rootAppearance )
				this.rootAppearance.MergeDataInclude( ref target, ref requestedProps, ref includedProps );
		}
		#endregion //MergeDataInclude
		#endregion //Serialization
        #endregion //Private Methods

        #endregion //Methods

		#region Shouldserialize and reset
		#region ShouldSerialize method

		/// <summary>
		/// Returns whether this object should be serialized; used by the designer.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override bool ShouldSerialize()
		{
			// This tests the field, not RootAppearance, so asking the designer whether to
			// serialize never creates an empty root as a side effect.
			if ( null == this.rootAppearance )
				return false;

			// A root taken from a collection is always serialized, because the link to the
			// collection entry must be kept even when no values are set on it. A stand-alone root
			// is serialized only when it has values of its own.
			if ( this.rootAppearance.IndexInCollection < 0 )
				return this.rootAppearance.ShouldSerialize( );

			return true;
		}
		#endregion //ShouldSerialize method
		#region Reset method

		/// <summary>
		/// Resets this object to have no values set; used by the designer. 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void Reset()
		{
			// Reset clears the values on the shared root, so every other object linked to the same
			// root loses them too. With no root the call does nothing.
			if ( null != this.rootAppearance )
				this.rootAppearance.Reset( );
		}
		#endregion //Reset method
		#endregion

        #region ICloneable Methods
        #region Clone

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>A copy of the source object.</returns>
		public override object Clone()
		{
			// The clone is given the same root instance, not a copy of it. Settings changed
			// through either object therefore show up in both, and each of them listens to that
			// one root.
			LinkedAppearance la = new LinkedAppearance( this.internalIDValue );
			la.Key = this.Key;
			la.tagValue = this.Tag;

			// The field is checked first so that cloning an object with no root does not create
			// one.
			if ( null != this.rootAppearance )
				la.Initialize( this.RootAppearance );
	
			return la;
		}
        #endregion
        #endregion // ICloneable

        #region Properties

        #region Public Properties

		#region BackColor

		/// <summary>
		/// Gets or sets the BackColor property value. The BackColor property indicates the background color for a user interface element.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return this.RootAppearance.BackColor;
			}

			set
			{
				// Like every setter below, this writes to the shared root. The value therefore
				// changes for all objects linked to that root, and a root is created first if
				// there is none.
				this.RootAppearance.BackColor = value;
			}
		}		
		#endregion // BackColor

		#region BackColor2

		/// <summary>
		/// Gets or sets the BackColor2 property value. The secondary color used in tri-color gradients, etc. Has no effect if BackGradientStyle is None.
		/// </summary>
		public override Color BackColor2
		{
			get
			{
				return this.RootAppearance.BackColor2;
			}

			set
			{
				this.RootAppearance.BackColor2 = value;
			}
		}		
		#endregion // BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Gets or sets the BackColorDisabled property value. The BackColorDisabled property indicates the background color when the element is disabled.
		/// </summary>
		public override Color BackColorDisabled
		{
			get
			{
				return this.RootAppearance.BackColorDisabled;
			}

			set
			{
				this.RootAppearance.BackColorDisabled = value;
			}
		}		
		#endregion // BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Gets or sets the BackColorDisabled2 property value. The BackColorDisabled2 property indicates the secondary background color when the element is disabled.
		/// </summary>
		public override Color BackColorDisabled2
		{
			get
			{
				return this.RootAppearance.BackColorDisabled2;
			}

			set
			{
				this.RootAppearance.BackColorDisabled2 = value;
			}
		}		
		#endregion // BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Gets or sets the alpha blend level to be used to blend the background color whene element is enabled.
		/// </summary>
		/// <seealso cref="Alpha"/>
		public override Alpha BackColorAlpha
		{
			get
			{
				return this.RootAppearance.BackColorAlpha;
			}

			set
			{
				this.RootAppearance.BackColorAlpha = value;
			}
		}		
		#endregion // BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Gets or sets the hatch style used for the background.
		/// </summary>
		public override BackHatchStyle BackHatchStyle
		{
			get
			{
				return this.RootAppearance.BackHatchStyle;
			}

			set
			{
				this.RootAppearance.BackHatchStyle = value;
			}
		}		
		#endregion // BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Gets or sets the direction that the background fill gradient goes in.
		/// </summary>
		public override GradientAlignment BackGradientAlignment
		{
			get
			{
				return this.RootAppearance.BackGradientAlignment;
			}

			set
			{
				this.RootAppearance.BackGradientAlignment = value;
			}
		}		
		#endregion // BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Gets or sets the style of background gradient to use for solid background fill.
		/// </summary>
		public override GradientStyle BackGradientStyle
		{
			get
			{
				return this.RootAppearance.BackGradientStyle;
			}

			set
			{
				this.RootAppearance.BackGradientStyle = value;
			}
		}		
		#endregion // BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Gets or sets the foreground color applied on the font.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				return this.RootAppearance.ForeColor;
			}

			set
			{
				this.RootAppearance.ForeColor = value;
			}
		}		
		#endregion // ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Gets or sets the foreground color applied on the font when the element is disabled.
		/// </summary>
		public override Color ForeColorDisabled
		{
			get
			{
				return this.RootAppearance.ForeColorDisabled;
			}

			set
			{
				this.RootAppearance.ForeColorDisabled = value;
			}
		}		
		#endregion // ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Gets and sets the alpha level used for drawing the foreground of this appearance.
		/// </summary>
		public override Alpha ForegroundAlpha
		{
			get
			{
				return this.RootAppearance.ForegroundAlpha;
			}

			set
			{
				this.RootAppearance.ForegroundAlpha = value;
			}
		}	
		#endregion // ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Gets or sets the border color where thin borders are displayed.
		/// </summary>
		public override Color BorderColor
		{
			get
			{
				return this.RootAppearance.BorderColor;
			}

			set
			{
				this.RootAppearance.BorderColor = value;
			}
		}		
		#endregion // BorderColor

		#region BorderColor2

		/// <summary>
		/// Gets or sets the secondary border color.
		/// </summary>
		public override Color BorderColor2
		{
			get
			{
				return this.RootAppearance.BorderColor2;
			}

			set
			{
				this.RootAppearance.BorderColor2 = value;
			}
		}		
		#endregion // BorderColor2

		#region BorderColor3DBase

		/// <summary>
		/// Gets or sets the base border color to use in 3D border styles.
		/// </summary>
		public override Color BorderColor3DBase
		{
			get
			{
				return this.RootAppearance.BorderColor3DBase;
			}

			set
			{
				this.RootAppearance.BorderColor3DBase = value;
			}
		}		
		#endregion // BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Gets or sets the alpha blend level to be used to blend the border color.
		/// </summary>
		public override Alpha BorderAlpha
		{
			get
			{
				return this.RootAppearance.BorderAlpha;
			}

			set
			{
				this.RootAppearance.BorderAlpha = value;
			}
		}		
		#endregion // BorderAlpha

		#region TextTrimming

		/// <summary>
		/// Specifies the ellipsis value
		/// </summary>
		public override TextTrimming TextTrimming
		{
			get
			{
				return this.RootAppearance.TextTrimming;
			}

			set
			{
				this.RootAppearance.TextTrimming = value;
			}
		}		
		#endregion // TextTrimming

		#region TextHAlign

		/// <summary>
		/// Gets or sets the horizontal alignment of the text.
		/// </summary>
		public override Infragistics.Win.HAlign TextHAlign
		{
			get
			{
				return this.RootAppearance.TextHAlign;
			}

			set
			{
				this.RootAppearance.TextHAlign = value;
			}
		}		
		#endregion // TextHAlign

		#region TextVAlign

		/// <summary>
		/// Gets or sets the vertical alignment of the text.
		/// </summary>
		public override Infragistics.Win.VAlign TextVAlign
		{
			get
			{
				return this.RootAppearance.TextVAlign;
			}

			set
			{
				this.RootAppearance.TextVAlign = value;
			}
		}		
		#endregion // TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Gets or sets the horizontal alignment of the image that is displayed.
		/// </summary>
		public override HAlign ImageHAlign
		{
			get
			{
				return this.RootAppearance.ImageHAlign;
			}

			set
			{
				this.RootAppearance.ImageHAlign = value;
			}
		}		
		#endregion // ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Gets or sets the vertical alignment of the image that is displayed.
		/// </summary>
		public override Infragistics.Win.VAlign ImageVAlign
		{
			get
			{
				return this.RootAppearance.ImageVAlign;
			}

			set
			{
				this.RootAppearance.ImageVAlign = value;
			}
		}		
		#endregion // ImageVAlign

		#region FontData

		/// <summary>
		/// Returns or sets FontData object that encapsulates text attributes such as font, font size, bold, italic, underline, etc.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override FontData FontData
		{
			get
			{
				return this.RootAppearance.FontData;
			}
		}

		/// <summary>
		/// Returns whether FontData property should be serialized by the designer at run-time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerializeFontData()
		{
			// This goes through RootAppearance, so a designer check on an object with no root
			// creates an empty root, which has nothing to serialize.
			return this.RootAppearance.ShouldSerializeFontData();
		}

		/// <summary>
		/// Resets the FontData property back to its default value. Used by the prop grid.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void ResetFontData()
		{
			// This resets the font data on the shared root, so the change reaches every object
			// linked to it.
			this.RootAppearance.ResetFontData();
		}		
		#endregion // FontData

		#region Cursor

		/// <summary>
		/// Sets or gets the cursor to be used.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				return this.RootAppearance.Cursor;
			}

			set
			{
				this.RootAppearance.Cursor = value;
			}
		}		
		#endregion // Cursor

		#region Image

		/// <summary>
		/// Gets or sets the image to be associated with this appearance.
		/// </summary>
		[
		TypeConverter( typeof(Appearance.AppearanceImageTypeConverter) ),
		Editor ( typeof(Infragistics.Win.Design.AppearanceImageEditor), typeof(UITypeEditor) )
		]
		public override object Image
		{
			get
			{
				return this.RootAppearance.Image;
			}

			set
			{
				this.RootAppearance.Image = value;
			}
		}
		#endregion // Image

		#region GetImage

		/// <summary>
		/// Returns the image of the root appearance, resolved against the specified image list.
		/// </summary>
		/// <param name="imageList">The image list that contains the image in cases where the image source is set to imageList.</param>
		/// <returns>An image object for the stored resource, null if no image was found.</returns>
		public override System.Drawing.Image GetImage(ImageList imageList)
		{
			return this.RootAppearance.GetImage(imageList);
		}
		#endregion // GetImage

		#region ImageAlpha

		/// <summary>
		/// Gets and sets the alpha level used for drawing the image(s) in this appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="ImageBackgroundAlpha"/> can be used to set the alpha blending level of the background image.</p>
		/// </remarks>
		public override Alpha ImageAlpha
		{
			get
			{
				return this.RootAppearance.ImageAlpha;
			}

			set
			{
				this.RootAppearance.ImageAlpha = value;
			}
		}		
		#endregion // ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Gets or sets the background image to be associated with this appearance.
		/// </summary>
		public override System.Drawing.Image ImageBackground
		{
			get
			{
				return this.RootAppearance.ImageBackground;
			}

			set
			{
				this.RootAppearance.ImageBackground = value;
			}
		}		
		#endregion // ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Gets and sets the alpha level used for drawing the background image in this appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="ImageAlpha"/> can be used to set the alpha blending level of the main appearance image.</p>
		/// </remarks>
		public override Alpha ImageBackgroundAlpha
		{
			get
			{
				return this.RootAppearance.ImageBackgroundAlpha;
			}

			set
			{
				this.RootAppearance.ImageBackgroundAlpha = value;
			}
		}		
		#endregion // ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Gets and sets whether the background image is offset within the control or is relative to its container.
		/// </summary>
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get
			{
				return this.RootAppearance.ImageBackgroundOrigin;
			}

			set
			{
				this.RootAppearance.ImageBackgroundOrigin = value;
			}
		}		
		#endregion // ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Gets or sets how the background image is drawn.
		/// </summary>
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get
			{
				return this.RootAppearance.ImageBackgroundStyle;
			}

			set
			{
				this.RootAppearance.ImageBackgroundStyle = value;
			}
		}		
		#endregion // ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Gets or sets the level of blending for the appearance colors.
		/// </summary>
		[
		Editor ( typeof(Infragistics.Win.Design.AlphaLevelEditor), typeof(UITypeEditor) )
		]
		public override short AlphaLevel
		{
			get
			{
				return this.RootAppearance.AlphaLevel;
			}

			set
			{
				this.RootAppearance.AlphaLevel = value;
			}
		}		
		#endregion // AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Gets or sets the alpha blend level to be used to blend an element drawn by a theme.
		/// </summary>
		public override Alpha ThemedElementAlpha
		{
			get
			{
				return this.RootAppearance.ThemedElementAlpha;
			}

			set
			{
				this.RootAppearance.ThemedElementAlpha = value;
			}
		}		
		#endregion // ThemedElementAlpha
		
		#region HasFontData

		/// <summary>
		/// Indicates whether font properties have been set (Bold,Italic,Name,Size,StrikeOut,UnderLine). 
		/// </summary>
		public override bool HasFontData
		{
			get
			{
				return this.RootAppearance.HasFontData;
			}
		}
		#endregion //HasFontData

		#region HasPropertyBeenSet

		/// <summary>
		/// Indicates whether the specified property has been set on the root appearance.
		/// </summary>
		/// <param name="requestedProp">The property to check.</param>
		public override bool HasPropertyBeenSet(AppearancePropFlags requestedProp)
		{
			return this.RootAppearance.HasPropertyBeenSet(requestedProp);
		}
		#endregion //HasPropertyBeenSet

		#region HavePropertiesBeenSet

		/// <summary>
		/// Indicates whether any of the specified properties have been set on the root appearance.
		/// </summary>
		/// <param name="propertiesToCheck">The properties to check.</param>
		public override bool HavePropertiesBeenSet(AppearancePropFlags propertiesToCheck)
		{
			return this.RootAppearance.HavePropertiesBeenSet(propertiesToCheck);
		}
		#endregion //HavePropertiesBeenSet

		#region CreateFont

		/// <summary>
		/// Creates a font based on the specified font, the root appearance's font settings and a scaling factor.
		/// </summary>
		/// <param name="baseFont">The font to start from.</param>
		/// <param name="scalingFactor">The factor by which the font size is scaled.</param>
		public override Font CreateFont(Font baseFont, float scalingFactor)
		{
			return this.RootAppearance.CreateFont(baseFont, scalingFactor);
		}

		/// <summary>
		/// Creates a font based on the specified font and the root appearance's font settings.
		/// </summary>
		/// <param name="baseFont">The font to start from.</param>
		public override Font CreateFont(Font baseFont)
		{
			return this.RootAppearance.CreateFont(baseFont);
		}
		#endregion //CreateFont

		#region ImageBackgroundStretchMargins

		/// <summary>
		/// Gets or sets the margins used when stretching the background image.
		/// </summary>
		public override ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get
			{
				return this.RootAppearance.ImageBackgroundStretchMargins;
			}

			set
			{
				this.RootAppearance.ImageBackgroundStretchMargins = value;
			}
		}
		#endregion // ImageBackgroundStretchMargins

		#region NonDefaultSettings

		/// <summary>
		/// Returns the Appearance's Data member's PropsSet property.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced )]
		public override AppearancePropFlags NonDefaultSettings
		{
			get
			{
				return this.RootAppearance.NonDefaultSettings;
			}
		} 
		#endregion //NonDefaultSettings

		#region ImageBackgroundDisabled

		/// <summary>
		/// Gets or sets the background image to use when the element is disabled.
		/// </summary>
		public override System.Drawing.Image ImageBackgroundDisabled
		{
			get
			{
				return this.RootAppearance.ImageBackgroundDisabled;
			}

			set
			{
				this.RootAppearance.ImageBackgroundDisabled = value;
			}
		}		
		#endregion // ImageBackgroundDisabled

		#region GetImageBackground

		/// <summary>
		/// Returns the image based upon whether enabled is true to false
		/// </summary>
		/// <param name="enabled">When true it will return the <see cref="ImageBackground"/>, when false the <see cref="ImageBackgroundDisabled"/>.</param>
		/// <returns>The background image </returns>
		public override System.Drawing.Image GetImageBackground(bool enabled)
		{
			return this.RootAppearance.GetImageBackground(enabled);
		}
		#endregion // GetImageBackground

		#region StyleLibraryName

		/// <summary>StyleLibraryName property.</summary>
		/// <remarks>
		/// <p class="body">Returns or sets the name of the style library.</p>
		/// </remarks>
		public override string StyleLibraryName
		{
			get
			{
				return this.RootAppearance.StyleLibraryName;
			}

			set
			{
				this.RootAppearance.StyleLibraryName = value;
			}
		}

		#endregion // StyleLibraryName

		#region StyleResourceName

		/// <summary>
		/// Use to get or set the resource name for a style.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns or sets the name of the resource for the style within the associated style library, see <see cref="StyleLibraryName"/>.
		/// </p>
		/// </remarks>
		public override string StyleResourceName
		{
			get
			{
				return this.RootAppearance.StyleResourceName;
			}

			set
			{
				this.RootAppearance.StyleResourceName = value;
			}
		}

		#endregion // StyleResourceName
		#endregion //Public Properties

		#endregion //Properties

		#region TypeConverters

		#region LinkedAppearanceTypeConverter
		/// <summary>
		/// Type converter that creates an <see cref="InstanceDescriptor"/> for a <see cref="LinkedAppearance"/>.
		/// </summary>
		public sealed class LinkedAppearanceTypeConverter : ExpandableObjectConverter
		{
			#region CanConvertTo
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo(context, destinationType);
			}
			#endregion //CanConvertTo

			#region ConvertTo
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == null )
				{
					// A null destination type is rejected before any conversion is attempted.
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_0" ) );
				}

				if ( destinationType == typeof( InstanceDescriptor ) && 
					value is LinkedAppearance )
				{
					LinkedAppearance linkedAppearance = (LinkedAppearance)value;

					// A root with IndexInCollection of zero or more belongs to a shared
					// appearances collection, so only the internal id needs to be written to
					// rebuild the link. A negative index means a stand-alone root whose own
					// settings must be written instead.
					bool isTheoreticallyLinkedobject = linkedAppearance.rootAppearance != null && linkedAppearance.rootAppearance.IndexInCollection >= 0;
					// This looks up the public (int id) constructor by reflection, so its
					// signature must stay in step with this lookup. If no such constructor is
					// found, conversion falls through to the base converter.
					ConstructorInfo ctor = typeof( LinkedAppearance ).GetConstructor( new Type[] { typeof( int ) } );
					
					if ( ctor != null )
					{
						// An InstanceDescriptor marked complete tells the designer serializer that
						// the constructor call alone recreates the object. The incomplete
						// descriptor built with id 0 makes the serializer also write the remaining
						// serializable properties, which all go to the root appearance.
						if ( isTheoreticallyLinkedobject )
							return new InstanceDescriptor( ctor, new object[] { linkedAppearance.InternalID }, true );
						else
							return new InstanceDescriptor( ctor, new object[] { 0 }, false );
					}

				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
			#endregion //ConvertTo
		}
		#endregion //LinkedAppearanceTypeConverter

		#endregion //TypeConverters

	}
}
