using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using System.Runtime.Serialization.Formatters;
using System.IO;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

namespace Infragistics.Win.UltraWinEditors
{
	[DefaultProperty("Image")]
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraPictureBox.png")]
	[ProductLicense("UltraPictureBox")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[Designer("Infragistics.Win.UltraWinEditors.UltraPictureBoxDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[LocalizedDescription("LD_UltraPictureBox")]
	[DefaultBindingProperty("Image")]
	public class UltraPictureBox :
        UltraControlBase
        , IProvidesEmbeddableEditor
        , IUltraLicensedComponent
	{
		#region Static Fields

		private static readonly Size UninitializedSize = new Size( -1, -1 );
		private static readonly object EVENT_IMAGECHANGED = new object();

		#endregion Static Fields

		#region Member Variables

		private UltraLicense license;

		private bool										drawBorderShadow = false;
		private Color										borderShadowColor = Color.Empty;
		private byte										borderShadowDepth = 5;
		private bool										maintainAspectRatio = true;
		private ScaleImage									scaleImage = ScaleImage.OnlyWhenNeeded;
		private	UIElementBorderStyle						borderStyle = UIElementBorderStyle.Default;
		private	AppearanceHolder							appearanceHolder = null;
		private bool										autoSize = false;
		private Size										preferredSize = UninitializedSize;
		private Size										nonAutoSize = UninitializedSize;
		private Image										defaultImage = null;
		private Color										imageTransparentColor = Color.Empty;
		private Size										padding = Size.Empty;
		private object										image = null;

		private EmbeddableImageRenderer						imageRenderer			= null;
		private EmbeddableImageRenderer						imageRendererExternal	= null;
		private UltraPictureBoxEmbeddableEditorOwner		editorOwner				= null;

		private UltraPictureBoxControlUIElement						controlElement			= null;

		private SubObjectPropChangeEventHandler			subObjectPropChangeHandler = null;

		private UltraPictureBoxUIAutomationStub ultraPictureBoxUIAutomationStub;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraPictureBox()
		{
			// A FileNotFoundException while validating leaves license null, and the control is
			// still constructed.
			try
			{
				this.license = LicenseManager.Validate( typeof( Infragistics.Win.UltraWinEditors.UltraPictureBox ), this ) as UltraLicense;
			}
			catch ( FileNotFoundException ) { }

			// Picture boxes take no focus, so tab stops and the Selectable style are off by
			// default.
			this.TabStop = false;

			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			// Double buffering is turned off here, while AllPaintingInWmPaint and UserPaint keep
			// all painting inside WM_PAINT.
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.UserPaint, true );

            // Allow transparent back colors.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		#endregion Constructor

		#region Properties
		#region Protected/Internal

		/// <summary>
		/// This renderer is created on first use and draws the control itself. It is configured
		/// from the current property values when it is created.
		/// </summary>
		protected internal EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				if ( this.imageRenderer == null )
				{
					this.imageRenderer = new EmbeddableImageRenderer( this.EditorOwner );
					this.InitializeEditor( this.imageRenderer );
				}

				return this.imageRenderer;
			}
		}

		/// <summary>
		/// Returns true if an input editor has already been realized.
		/// </summary>
		protected bool HasImageRenderer
		{
			get { return this.imageRenderer != null; }
		}

		/// <summary>
		/// This second renderer is handed out through IProvidesEmbeddableEditor, so outside users
		/// never share the renderer that draws this control.
		/// </summary>
		protected internal EmbeddableImageRenderer ImageRendererExternal
		{
			get
			{
				if (this.imageRendererExternal == null)
				{
					this.imageRendererExternal = new EmbeddableImageRenderer(this.EditorOwner);
					this.InitializeEditor(this.imageRendererExternal);
				}

				return this.imageRendererExternal;
			}
		}

		/// <summary>
		/// Returns true if an external editor has already been realized.
		/// </summary>
		protected bool HasImageRendererExternal
		{
			get { return this.imageRendererExternal != null; }
		}



		internal protected virtual UltraPictureBoxEmbeddableEditorOwner EditorOwner
		{
			get
			{
				if (this.editorOwner == null)
					this.editorOwner = new UltraPictureBoxEmbeddableEditorOwner(this);

				return this.editorOwner;
			}
		}

		/// <summary>
		/// Returns the embeddable UI element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlElement )
					this.controlElement = new UltraPictureBoxControlUIElement( this );

				return this.controlElement;
			}
		}

		/// <summary>
		/// Returns the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size( 100, 50 ); }
		}

		/// <summary>
		/// Returns the object responsible for handling the SubObjectPropChangeHandler event.
		/// </summary>
		protected SubObjectPropChangeEventHandler  SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );
				return this.subObjectPropChangeHandler;
			}
		}
		#endregion Protected/Internal

		#region Public

		/// <summary>
		/// Used to get/set the image associated with the picture box.
		/// </summary>
		[DefaultValue( null )]
		[Editor("System.Drawing.Design.ImageEditor, System.Drawing.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof( UITypeEditor ) )]
        [Bindable(true)]
        [LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPictureBox_P_Image")]
		public object Image
		{
			get 
			{
				return this.image;
			}
			set
			{
				// Reference equality check, so setting the same object again raises no
				// notification and no ImageChanged.
				if ( this.image == value )
					return;

				this.image = value;

				// we need to dirty child elements since an editor check is perfomed when creating the element
				//
				if ( this.IsHandleCreated )
					this.ControlUIElement.DirtyChildElements( );
				
				// The property notification goes out before ImageChanged, so the cached preferred
				// size is reset and auto-size applied before handlers run.
				this.NotifyPropChange( UltraPictureBoxPropertyIds.Image );

				// fire the event
				//
				this.OnImageChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// The fallback applies only to null. A DBNull Image is returned as it stands and does not
		/// fall back to DefaultImage.
		/// </summary>
		internal object ImageResolved
		{
			get
			{
				if (null == this.Image)
					return this.DefaultImage;
				else
					return this.Image;
			}
		}

		/// <summary>
		/// Specifies whether or not a drop border should be drawn.
		/// </summary>
		[DefaultValue( false )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_DrawBorderShadow" )]
		public bool DrawBorderShadow
		{
			get 
			{ 
				return this.drawBorderShadow; 
			}
			set
			{
				if ( this.drawBorderShadow == value )
					return;

				this.drawBorderShadow = value;

				// Only renderers that already exist are updated. A renderer created later picks up
				// the current value through InitializeEditor, so both paths must stay in step.
				if ( this.HasImageRenderer )
					this.ImageRenderer.DrawBorderShadow = value;

				if ( this.HasImageRendererExternal )
					this.ImageRendererExternal.DrawBorderShadow = value;

                if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.DrawBorderShadow );
			}
		}

		/// <summary>
		/// Specifies the color of the drop shadow when 
		/// <see cref="DrawBorderShadow"/> is true.
		/// </summary>
		[DefaultValue( typeof( Color ), null )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_BorderShadowColor" )]
		public Color BorderShadowColor
		{
			get 
			{ 
				return this.borderShadowColor; 
			}
			set
			{
				if ( this.borderShadowColor == value )
					return;

				this.borderShadowColor = value;

				if ( this.HasImageRenderer )
					this.ImageRenderer.BorderShadowColor = value;

				if ( this.HasImageRendererExternal )
					this.ImageRendererExternal.BorderShadowColor = value;

                if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.BorderShadowColor );
			}
		}

		/// <summary>
		/// Specifies the depth of the drop shadow.
		/// </summary>
		[DefaultValue( (byte) 5 )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_BorderShadowDepth" )]
		public byte BorderShadowDepth
		{
			get 
			{ 
				return this.borderShadowDepth; 
			}
			set
			{
				if ( this.borderShadowDepth == value )
					return;

				this.borderShadowDepth = value;

				if ( this.HasImageRenderer )
					this.ImageRenderer.BorderShadowDepth = value;

				if ( this.HasImageRendererExternal )
					this.ImageRendererExternal.BorderShadowDepth = value;

                if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.BorderShadowDepth );
			}
		}

		/// <summary>
		/// Used to specify whether the aspect ratio of the image should be maintained.
		/// </summary>
		[DefaultValue( true )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_MaintainAspectRatio" )]
		public bool MaintainAspectRatio
		{
			get 
			{ 
				return this.maintainAspectRatio; 
			}
			set
			{
				if ( this.maintainAspectRatio == value )
					return;
				
				this.maintainAspectRatio = value;

				if ( this.HasImageRenderer )
					this.ImageRenderer.MaintainAspectRatio = value;

				if ( this.HasImageRendererExternal )
					this.ImageRendererExternal.MaintainAspectRatio = value;

                if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.MaintainAspectRatio );
			}
		}

		/// <summary>
		/// Specifies how the image should be scaled to be consistent
		/// with the control's display area.
		/// </summary>
		[DefaultValue( ScaleImage.OnlyWhenNeeded )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_ScaleImage" )]
		public ScaleImage ScaleImage
		{
			get 
			{ 
				return this.scaleImage; 
			}
			set
			{
				if ( this.scaleImage == value )
					return;

				// An undefined enum value is rejected before the field changes, so the renderers
				// never receive it.
				if ( !Enum.IsDefined( typeof( ScaleImage ), value ) )
					throw new InvalidEnumArgumentException( "ScaleImage", (int)value, typeof( ScaleImage ) );

				this.scaleImage = value;

				if ( this.HasImageRenderer )
					this.ImageRenderer.ScaleImage = value;

				if ( this.HasImageRendererExternal )
					this.ImageRendererExternal.ScaleImage = value;

                if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.ScaleImage );
			}
		}

		/// <summary>
		/// Returns or sets the border style that should be used around the image.
		/// </summary>
		[DefaultValue( UIElementBorderStyle.Default )]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription( "LD_UltraPictureBox_P_BorderStyle" )]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if ( this.borderStyle == value )
					return;

				// The value is validated before it is stored, so an invalid style leaves the
				// current one in place.
				if ( false == Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new InvalidEnumArgumentException( "BorderStyle", (int)value, typeof( UIElementBorderStyle ) );

				this.borderStyle = value;

				// invalidate the element
				//
				if ( this.IsHandleCreated )
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.BorderStyle );
			}
		}

		/// <summary>
		/// Returns the resolved border style to use.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
                return StyleUtils.GetResolvedBorderStyle(this, StyleUtils.GetMainRole(this), this.borderStyle, UIElementBorderStyle.None);
			}
		}

		/// <summary>
		/// Returns or sets Appearance object with which the editors appearance can be customized.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_Appearance" )]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The appearance is assigned when there is no holder yet, when the holder has no
				// appearance, or when the value is a different object. Assigning the current
				// appearance again does nothing and raises no notification.
				if ( this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( UltraPictureBoxPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance object already exists.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				return ( this.appearanceHolder != null &&
						 this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns a flag indicating if the instance's properties (with the exception of Reset method) are in their default state
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance()
		{
			return ( this.HasAppearance &&
				     this.appearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the instance to a default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( UltraPictureBoxPropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Enables or disables the sizing of this component to the size of its contents.
		/// </summary>
		[DefaultValue( false )]
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_UltraPictureBox_P_AutoSize" )]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get
			{
				return  this.autoSize;
			}
			set
			{
				if ( value == this.autoSize )
					return;

				this.autoSize = value;
				// FixedWidth and FixedHeight stop the user from resizing the control while it
				// sizes itself to the image.
				this.SetStyle( ControlStyles.FixedHeight, value );
				this.SetStyle( ControlStyles.FixedWidth, value );

				// The manual size is saved when auto-sizing turns on. When it turns off, that size
				// is restored, but only if one was saved; UninitializedSize has negative sides and
				// fails the check.
				if ( value )
				{
					nonAutoSize = this.Size;
				}
				else if ( nonAutoSize.Width >= 0 && nonAutoSize.Height >= 0 )
				{
                    this.Size = this.nonAutoSize;
				}
				NotifyPropChange( UltraPictureBoxPropertyIds.AutoSize );
			}
		}

		/// <summary>
		/// Returns or sets the color in the image that is to be treated as transparent.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTextEditor_P_ImageTransparentColor")]
		[DefaultValue(typeof(Color), "")]
		public Color ImageTransparentColor
		{
			get
			{
				return this.imageTransparentColor;
			}
			set
			{
				if ( this.imageTransparentColor == value )
					return;

				// Dirtied before the new value is stored, so ImageTransparentColorResolved
				// re-resolves it on the next read instead of returning the cached old color.
				StyleUtils.DirtyCachedPropertyVals(this);

				this.imageTransparentColor = value;

				if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.ImageTransparentColor );
			}
		}

		/// <summary>
		/// Returns or sets the amount of space that should be provided around the image.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPictureBox_P_Padding")]
		[DefaultValue(typeof(Size), "0,0")]
		public Size Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				if ( this.padding == value )
					return;

				// Padding also passes through the style cache, so it is dirtied the same way as
				// the transparent color.
				StyleUtils.DirtyCachedPropertyVals(this);

				this.padding = value;

				if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( UltraPictureBoxPropertyIds.Padding );
			}
		}

		/// <summary>
		/// Returns or sets the image to use when Image is not set.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPictureBox_P_DefaultImage")]
		[DefaultValue(null)]
		public Image DefaultImage
		{
			get
			{
				return this.defaultImage;
			}
			set
			{
				// Compared by reference, so a different Image instance with the same pixels still
				// counts as a change.
				if ( object.ReferenceEquals(this.defaultImage, value) )
					return;

				this.defaultImage = value;

				if (this.HasImageRenderer)
					this.ImageRenderer.DefaultImage = value;

				if (this.HasImageRendererExternal)
					this.ImageRendererExternal.DefaultImage = value;

				if (this.IsHandleCreated)
					this.ControlUIElement.DirtyChildElements();

				this.NotifyPropChange(UltraPictureBoxPropertyIds.DefaultImage);
			}
		}
		#endregion Public

		#region Overridden non-browsable
		#region BackgroundImage
		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		#endregion BackgroundImage

		#region Font
		/// <summary>
		///  Returns or sets the font 
		/// </summary>		
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}
		#endregion Font

		#region ForeColor
		/// <summary>
		///  Returns or sets the fore color of the control
		/// </summary>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		#endregion ForeColor
	
		#region TabStop

		/// <summary>
		/// Indicates whether or not the user can tab to the control.
		/// </summary>
		[DefaultValue( false )]
		public new bool TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}
		#endregion TabStop

		#region DefaultImeMode
		/// <summary>
		/// Returns the default <see cref="System.Windows.Forms.ImeMode"/> for UltraPictureBox.
		/// </summary>
		protected override ImeMode DefaultImeMode
		{
			get
			{
				return ImeMode.Disable;
			}
		}
		#endregion //DefaultImeMode

		#region ImeMode

		/// <summary>
		/// Gets or sets the input method editor (IME) mode supported by the control.
		/// </summary>
		/// <remarks>
		/// This member hides <see cref="Control.ImeMode"/>.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}

		#endregion ImeMode

		#region Text
		[Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text 
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
		#endregion
		#endregion Overridden non-browsable
		#endregion Properties

		#region Methods
		#region Protected

		internal Color ImageTransparentColorResolved
		{
			get
			{
                object val;
				// The resolved color is cached per control by StyleUtils; the setter dirties that
				// cache when ImageTransparentColor changes.
				if (!StyleUtils.GetCachedPropertyVal(this, 
                    StyleUtils.CachedProperty.ImageTransparentColor, 
                    out val))
					val = StyleUtils.CachePropertyValue(this, 
                        StyleUtils.CachedProperty.ImageTransparentColor, 
                        this.ImageTransparentColor,
						Color.Empty, Color.Empty);

				return (Color)val;
			}
		}

		/// <summary>
		/// Called when a sub-object notifies if of a PropertyChanged event.
		/// </summary>
		/// <param name="propChangeInfo">information about the change</param>
		protected virtual void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
			// determine the source of the change. 
			//
			if ( this.HasAppearance &&
				propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				// we need to dirty all our child elements because we don't
				// know what sub-elements may have been used with what editors
				//
				if ( this.IsHandleCreated )
					this.ControlUIElement.DirtyChildElements();

				// notify our listeners
				//
				this.NotifyPropChange( UltraPictureBoxPropertyIds.Appearance, propChangeInfo );
			}
		}

		/// <summary>
		/// Releases the managed and unmanaged resources used by the control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.appearanceHolder != null )
				{
					// Detaches the handler from the appearance holder before the holder is
					// dropped.
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearanceHolder = null;
				}

				if ( this.imageRenderer != null )
				{
					this.imageRenderer.Dispose();
					this.imageRenderer = null;
				}

				if ( this.imageRendererExternal != null )
				{
					this.imageRendererExternal.Dispose();
					this.imageRendererExternal = null;
				}

			}

			// call the base class
			//
			base.Dispose( disposing );
		}

		/// <summary>
		/// Copies every renderer-related setting. A new setting that the property setters push to
		/// existing renderers must also be added here.
		/// </summary>
		private void InitializeEditor( EmbeddableImageRenderer editor )
		{
			editor.DrawBorderShadow = this.drawBorderShadow;
			editor.BorderShadowColor = this.borderShadowColor;
			editor.BorderShadowDepth = this.borderShadowDepth;
			editor.MaintainAspectRatio = this.maintainAspectRatio;
			editor.ScaleImage = this.scaleImage;
            editor.DefaultImage = this.defaultImage;
            // We don't want it to draw gray as the control is disabled.  
            //                  
            editor.RenderGrayScaleDisabledImages = false;
		}
		#endregion Protected

		#region Private

		/// <summary>
		/// Sets the bounds of this instance.
		/// </summary>
		/// <param name="x">The new Left property value of the control bounds.</param>
		/// <param name="y">The new Top property value of the control bounds.</param>
		/// <param name="width">The new Width property value of the control bounds.</param>
		/// <param name="height">The new Height property value of the control bounds.</param>
		/// <param name="specified">A bitwise combination of the BoundsSpecified values.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
		}

		/// <summary>
		/// The measurement uses the internal renderer and this owner, so padding, border and shadow
		/// all count toward the size.
		/// </summary>
		private Size CalculatePreferredSize()
		{
			return this.ImageRenderer.GetSize( this.EditorOwner, this, false, true, true );
		}

		private void DirtyPreferredSize()
		{
			// The cache is always reset, even before the control is created, so the next
			// GetPreferredSize measures again.
			this.preferredSize = UninitializedSize;

			// Resizing before the control is created is skipped; OnCreateControl applies the
			// auto-size once creation happens.
			if ( !this.Created )
				return;

			if ( this.AutoSize )
                this.ApplyAutoSize();
		}

		private void ApplyAutoSize()
		{
			// With no Image, or a DBNull from data binding, and no DefaultImage, the size is left
			// unchanged rather than shrunk to an empty image's size.
			if(this.Image is DBNull || this.Image == null)
			{
				if(defaultImage == null )
					return;
			}

            // PreferredSize goes through GetPreferredSize, which fills the cache when
            // DirtyPreferredSize has reset it.
            this.Size = this.PreferredSize;
		}

		#endregion Private
		#endregion Methods

		#region Overrides

		#region OnCreateControl
		/// <summary>
		/// Called when the handle, if any, for the control has been created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			if (this.AutoSize)
				this.ApplyAutoSize();
		}
		#endregion OnCreateControl

		#region OnPropertyChanged
		/// <summary>
		/// Overload PropertyChanged notification
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// Only the properties that change the measured image size reset the cached preferred
			// size. Color, aspect and scale changes alone keep the cached value.
			if ( e.ChangeInfo.PropId is UltraPictureBoxPropertyIds )
			{
				UltraPictureBoxPropertyIds propID = (UltraPictureBoxPropertyIds)e.ChangeInfo.PropId;

				switch ( propID )
				{
					case UltraPictureBoxPropertyIds.Image:
					case UltraPictureBoxPropertyIds.DrawBorderShadow:
					case UltraPictureBoxPropertyIds.BorderStyle:
					case UltraPictureBoxPropertyIds.BorderShadowDepth:
					case UltraPictureBoxPropertyIds.AutoSize:
					case UltraPictureBoxPropertyIds.Padding:
					case UltraPictureBoxPropertyIds.DefaultImage:
						this.DirtyPreferredSize(); 
						break;
				}
			}
			else if ( e.ChangeInfo.PropId is UltraControlPropIds )
			{
				UltraControlPropIds propId = (UltraControlPropIds)e.ChangeInfo.PropId;

				switch ( propId )
				{
					case UltraControlPropIds.FlatMode:
						this.DirtyPreferredSize();
						break;
				}
			}

			base.OnPropertyChanged (e);
		}
		#endregion OnPropertyChanged

        #region CreateAccessibilityInstance
        /// <summary>
        /// Returns the AccessibilityObject for this control.
        /// </summary>
        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraPictureBoxControlAccessibleObject(this);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected class UltraPictureBoxControlAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
        {
            private System.Windows.Forms.AccessibleObject editor;

            public UltraPictureBoxControlAccessibleObject(UltraPictureBox ownerControl):base(ownerControl)
            {
                
            }

            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    if (this.Owner.AccessibleRole != System.Windows.Forms.AccessibleRole.Default)
                        return this.Owner.AccessibleRole;

                    // When the owner's role is Default, the role comes from the image renderer's
                    // accessible object.
                    if (this.GetChildCount() > 0)
                        return this.GetChild(0).Role;

                    return base.Role;
                }
            }

            /// <summary>
            /// Child 0 is the renderer's accessible object, created once and cached. Other indexes
            /// go to the base implementation even though GetChildCount always reports 1.
            /// </summary>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                if (index == 0)
                {
                    if (this.editor == null)
                    {
                        this.editor = ((UltraPictureBox)this.Owner).ImageRenderer.CreateAccessibilityInstance(
                            this,
                            ((UltraPictureBox)this.Owner).EditorOwner,
                            this.Owner);
                    }

                    return this.editor;
                }

                return base.GetChild(index);
            }

            public override int GetChildCount()
            {
                return 1;
            }
        }
        #endregion //CreateAccessibilityInstance

		#region OnEditorAccessibleEventOccurred
		internal protected virtual void OnEditorAccessibleEventOccurred(AccessibleEvents eventId)
		{
			// if the handle hasn't yet been created we don't want to do anything
			//
			if ( false == this.IsHandleCreated )
				return;

			switch ( eventId )
			{
				// Only Reorder and ValueChange reach accessibility clients; all other events from
				// the editor are ignored.
				case AccessibleEvents.Reorder:
                case AccessibleEvents.ValueChange:
					this.AccessibilityNotifyClients( eventId, 0 );
					break;
			}
		}
		#endregion //OnEditorAccessibleEventOccurred

		#region GetPreferredSize
		/// <summary>
		/// A method that is used by container controls to help it determine the size for the control.
		/// </summary>
		/// <param name="proposedSize">A proposal of the size of this control.</param>
		/// <returns>A Size object that constitutes the proposed size of this control.</returns>
		public override Size GetPreferredSize(Size proposedSize)
		{
			// cache the value
			//
			if ( this.preferredSize == UninitializedSize )
			{
				this.preferredSize = this.CalculatePreferredSize();
			}

			return this.preferredSize;
		}
		#endregion GetPreferredSize

		#region CreateComponentRole
		/// <summary>
		/// Registers the control under the UltraPictureBox component type, so application styles
		/// resolve appearances for this control.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraPictureBox );
		}
		#endregion //CreateComponentRole
		#endregion Overrides

		#region IProvidesEmbeddableEditor Members

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get { return this.ImageRendererExternal; }
		}

		#endregion

		#region About

		/// <summary>
		/// Used to display the about box. (DesignTime Only)
		/// </summary>
		[DesignOnly( true )]
		[LocalizedCategory( "LC_Design" )]
		[LocalizedDescription( "LD_UltraProgressBar_P_About" )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName( true )]
		[Editor( typeof( AboutDialogEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public object About
		{
			get { return null; }
		}

		#endregion

		#region License

		UltraLicense IUltraLicensedComponent.License { get { return this.license; } }

		#endregion

		#region Events

		#region ImageChanged
		/// <summary>
		/// Occurs after the image is changed.
		/// </summary>
		[LocalizedDescription("LD_UltraPictureBoxControlAccessibleObject_P_ImageChanged")]
		[LocalizedCategory("LC_Property Changed")]
		public event EventHandler ImageChanged
		{
			add { this.Events.AddHandler(EVENT_IMAGECHANGED, value); }
			remove { this.Events.RemoveHandler(EVENT_IMAGECHANGED, value); }
		}

		/// <summary>
		/// Raises the ImageChanged event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected virtual void OnImageChanged(EventArgs e)
		{
            EventHandler eventDelegate = (EventHandler)this.Events[EVENT_IMAGECHANGED];
			if (null != eventDelegate)
				eventDelegate(this, e);
		}
		#endregion //ImageChanged

		#region Enter

		/// <summary>
		/// This event is not relevant for this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		public new event System.EventHandler Enter
		{
			add { base.Enter += value; }
			remove { base.Enter -= value; }
		}
		#endregion Enter
		
		#region Leave
		
		/// <summary>
		/// This event is not relevant for this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		public new event System.EventHandler Leave
		{
			add { base.Leave += value; }
			remove { base.Leave -= value; }
		}
		
		#endregion Leave
		
		#region KeyDown
		/// <summary>
		/// This event is not relevant for this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		public new event System.Windows.Forms.KeyEventHandler KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}
		#endregion KeyDown
		
		#region KeyUp
		/// <summary>
		/// This event is not relevant for this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		public new event System.Windows.Forms.KeyEventHandler KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}
		#endregion KeyUp

		#region KeyPress
		/// <summary>
		/// This event is not relevant for this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		public new event System.Windows.Forms.KeyPressEventHandler KeyPress
		{
			add { base.KeyPress += value; }
			remove { base.KeyPress -= value; }
		}
		#endregion KeyPress 
				
		#endregion Events
	
		#region DataFilter
		/// <summary>
		/// Gets or sets data filter used to manipulate the data shown in the editor.
		/// </summary>
		/// <remarks>
		/// Set the DataFilter property to an instance of an object which implements <see cref="Infragistics.Win.IEditorDataFilter"/> interface, which is used to transform data into display text as well as display text into data.
		/// </remarks>
		[DefaultValue(null)]
		[LocalizedDescription("LD_UltraEditorControl_P_DataFilter")]
		public IEditorDataFilter DataFilter
		{
			get
			{
                // Reading this creates the internal renderer if it has not been created yet.
                IEditorDataFilter editorDataFilter = this.ImageRenderer.DataFilter;
				return editorDataFilter;
			}
			set
			{
				// Both renderers are created here if they do not exist yet. The getter reads only
				// the internal renderer's filter.
				this.ImageRenderer.DataFilter = value;
				this.ImageRendererExternal.DataFilter = value;
			}
		}
		#endregion // DataFilter

        #region UltraPictureBoxEmbeddableEditorOwner class

		/// <summary>
		/// Links the renderers to this control, supplying its value, padding, border style,
		/// transparent color and appearance.
		/// </summary>
		internal protected class UltraPictureBoxEmbeddableEditorOwner : EmbeddableEditorOwnerBase
		{
			#region Member Variables

			private UltraPictureBox control;

			#endregion //Member Variables

			#region Constructor

			public UltraPictureBoxEmbeddableEditorOwner(UltraPictureBox pictureBox ) 
			{
				this.control = pictureBox;
			}

			#endregion //Constructor

			#region Base Members Overrides

			#region Control

			public UltraPictureBox Control
			{
				get { return this.control; }			
			}
			#endregion //Control
		
			#region DesignMode
			
			public override bool DesignMode
			{
				get { return this.control.DesignMode; }		
			}
			
			#endregion //DesignMode

			#region GetEditor

			/// <summary>
			/// Returns the image renderer of the control.
			/// </summary>
			public override EmbeddableEditorBase GetEditor(object context)
			{
				return this.control.ImageRenderer;
			}

			#endregion //GetEditor

			#region GetValue

			/// <summary>
			/// Returns the resolved image, so DefaultImage is drawn whenever Image is null.
			/// </summary>
			public override object GetValue(object context)
			{
				return this.control.ImageResolved;
			}
			
			#endregion //GetValue	

			#region ResolveAppearance

			public override bool ResolveAppearance(object context, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
			{
                if (area == EmbeddableEditorArea.Object)
                {
                    ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.control);
                    UIRole role = StyleUtils.GetMainRole(this.control);

                    // The hot-tracked role state is merged before any normal-state pass, so
                    // hot-tracked values win for any property they set. It is skipped when the
                    // resolution order uses no style at all.
                    if ((order.UseStyleBefore || order.UseStyleAfter) && // state needed only for style-resolved appearances
                        role != null &&
                        StyleUtils.IsHottracking(this.Control))
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
                    }

                    // Style settings resolved here come before the control's own Appearance and so
                    // take priority over it. When UseStyleAfter is set instead, the control's
                    // Appearance is merged first and the style only fills what is left.
                    if (order.UseStyleBefore)
                    {
                        if (role != null)
                            role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
                    }

                    if (this.Control.HasAppearance && order.UseControlInfo)
                        this.Control.Appearance.MergeData(ref appearance, ref requestedProps);

                    if (order.UseStyleAfter)
                    {
                        if (role != null)
                            role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
                    }

					// We want to fallback to Center and Middle for Image Alignment, since the owner of this 
					// editor is responsible for drawing the image(embedded within the UIElement of the editor)
					// and will want to draw it in the same alignment.
					if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0
						&& !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
					{
						// Clearing the flag after setting it stops later resolution passes from
						// overriding the centered default.
						appearance.ImageHAlign = HAlign.Center;
						requestedProps &= ~AppearancePropFlags.ImageHAlign;
					}

					if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0
						&& !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
					{
						appearance.ImageVAlign = VAlign.Middle;
						requestedProps &= ~AppearancePropFlags.ImageVAlign;
					}
                }

				// The base owner still runs for every area, so anything left unresolved after the
				// Object-area passes and the alignment fallbacks is resolved there.
				return base.ResolveAppearance( context, ref appearance, ref requestedProps, area, hotTracking, customArea );
			}
			#endregion //ResolveAppearance

			#region GetEditorElement
			/// <summary>
			/// The editor element is found by searching down from the main UI element. It is null
			/// before that element exists.
			/// </summary>
			public override EmbeddableUIElementBase GetEditorElement(object context)
			{
					UIElement mainControlElement = ((IUltraControlElement)control).MainUIElement;
					if (mainControlElement == null)
						return null;

					return mainControlElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
            
			}
			#endregion //GetEditorElement

			#region GetBorderStyle

			public override bool GetBorderStyle(object context, out UIElementBorderStyle borderStyle)
			{
				borderStyle = this.control.BorderStyleResolved;
				return true;
			}

			#endregion //GetBorderStyle

			#region GetImageTransparentColor
			/// <summary>
			/// Called when the image renderer is checking to determine what color in the image is to be treated as transparent.
			/// </summary>
			/// <param name="context">The owner context.</param>
			/// <returns>The resolved transparent color.</returns>
			public override Color GetImageTransparentColor(object context)
			{
				return this.control.ImageTransparentColorResolved;
			}
			#endregion //GetImageTransparentColor

			#region GetPadding
			/// <summary>
			/// Called to determine the amount of space that is to be provided around the image.
			/// </summary>
			/// <param name="context">The owner context.</param>
			/// <param name="size">Receives the padding of the control.</param>
			/// <returns>Always true.</returns>
			public override bool GetPadding(object context, out Size size)
			{
				size = this.control.Padding;
				return true;
			}
			#endregion //GetPadding

			#region GetControl

			public override System.Windows.Forms.Control GetControl(object ownerContext)
			{
				return this.control;
			}

			#endregion //GetControl

			#region AccessibilityNotifyClients
			public override void AccessibilityNotifyClients(object ownerContext, AccessibleEvents eventId)
			{
				this.control.OnEditorAccessibleEventOccurred(eventId);
			}
			#endregion //AccessibilityNotifyClients

			#endregion //Base Members Overrides
		}

		#endregion //UltraPictureBoxEmbeddableEditorOwner class

        #region CreateUIAutomationProvider
        /// <summary>
        /// Creates the UI Automation provider for this control.
        /// </summary>
        /// <param name="context">The context object passed by the caller</param>
        /// <returns>
        /// Provides access to the appropriate UI Automation provider for this control. 
        /// </returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            // Only a request for this control itself gets the picture box stub; any other context
            // falls through to the base provider. The stub is built once and reused for later
            // requests.
            if (context == this)
            {
                if (this.ultraPictureBoxUIAutomationStub == null)
                    this.ultraPictureBoxUIAutomationStub = new UltraPictureBoxUIAutomationStub(this, this.ImageRenderer, this.EditorOwner);

                return this.ultraPictureBoxUIAutomationStub.Provider;
            }
            else
                return base.CreateUIAutomationProvider(context);
        }

        internal class UltraPictureBoxUIAutomationStub : EditorControlUIAProviderStub
        {
            #region UltraPictureBoxUIAutomationStub

            internal UltraPictureBoxUIAutomationStub(UltraPictureBox ultraPictureBox, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner)
                : base(ultraPictureBox, editor, editorOwner)
            { }

            #endregion //UltraPictureBoxUIAutomationStub

            #region Private properties
            private UltraPictureBox UltraPictureBox
            {
                get { return this.UltraControl as UltraPictureBox; }
            }
            #endregion //Private properties
        }
        #endregion //CreateUIAutomationProvider
    }
}
