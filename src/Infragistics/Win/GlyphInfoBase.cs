using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using Infragistics.Shared.Serialization;

using Infragistics.Shared;

namespace Infragistics.Win
{
	#region GlyphDrawingInfo

	/// <summary>
	/// A structure that is passed to any glyph classes so they can draw the glyph.
	/// </summary>
	public struct GlyphDrawingInfo
	{
		private System.Drawing.Graphics graphics;
		private System.Drawing.Rectangle destRect;
		private Infragistics.Win.UIElementButtonState uiElementButtonState;
		private short alphaLevel;
		private Infragistics.Win.AlphaBlendMode alphaBlendMode;
		private Infragistics.Win.ColorRenderMode colorRenderMode;
		private System.Drawing.Rectangle invalidRect;
		private bool flatMode;

		/// <summary>
		/// Initializes a new <see cref="GlyphDrawingInfo"/>
		/// </summary>
		/// <param name="graphics">The graphics object to be used to draw the glyph. Cannot be null.</param>
		/// <param name="destRect">The rectangle in which the glyph is to be drawn.</param>
		/// <param name="uiElementButtonState">The state of the button whose glyph is being drawn</param>
		/// <param name="alphaLevel">The level of transparency, with 255 being fully opaque and 0 being fully transparent.</param>
		/// <param name="alphaBlendMode">Specifies whether Gdi+ should be optimized for speed or for quality.</param>
		/// <param name="colorRenderMode">Specifies if the glyph image should only be alpha blended or it should be
		/// color blended as well.</param>
		/// <param name="invalidRect">The rectangle of the parent control that is being invalidated and may or may not
		/// require repainting.</param>
		/// <param name="flatMode">True if the element should be drawn in flat mode. False otherwise.</param>
		public GlyphDrawingInfo(System.Drawing.Graphics graphics,
			System.Drawing.Rectangle destRect,
			Infragistics.Win.UIElementButtonState uiElementButtonState,
			short alphaLevel,
			Infragistics.Win.AlphaBlendMode alphaBlendMode,
			Infragistics.Win.ColorRenderMode colorRenderMode,
			System.Drawing.Rectangle invalidRect,
			bool flatMode)
		{
			// Graphics is stored as given; it is never checked here, so a null value only fails
			// when a glyph tries to draw with it.
			this.graphics = graphics;
			this.destRect = destRect;
			this.uiElementButtonState = uiElementButtonState;
			// The alpha level is kept as a short and not clamped, so values outside 0 to 255 reach
			// the drawing code unchanged.
			this.alphaLevel = alphaLevel;
			this.alphaBlendMode = alphaBlendMode;
			this.colorRenderMode = colorRenderMode;
			this.invalidRect = invalidRect;
			this.flatMode = flatMode;
		}

		/// <summary>
		/// Returns the graphics object that the glyph should be drawn in.
		/// </summary>
		public System.Drawing.Graphics Graphics { get { return this.graphics; } }

		/// <summary>
		/// Returns the rectangle in which the glyph is to be drawn.
		/// </summary>
		public System.Drawing.Rectangle DestRect { get { return this.destRect; } }

		/// <summary>
		/// Returns the state of the button whose glyph is being drawn.
		/// </summary>
		public Infragistics.Win.UIElementButtonState UIElementButtonState { get { return this.uiElementButtonState; } }

		/// <summary>
		/// Returns the state of the button whose glyph is being drawn.
		/// </summary>
		public System.Windows.Forms.ButtonState ButtonState
		{
			get
			{
				// The flat mode flag takes part in the mapping, so the same element state can give
				// a different system button state when FlatMode is false.
				return Infragistics.Win.XPThemes.ButtonStateFromElementButtonState(this.UIElementButtonState, this.FlatMode);
			}
		}

		/// <summary>
		/// The level of transparency, with 255 being fully opaque and 0 being fully transparent.
		/// </summary>
		public short AlphaLevel { get { return this.alphaLevel; } }

		/// <summary>
		/// Specifies whether Gdi+ should be optimized for speed or for quality.
		/// </summary>
		public Infragistics.Win.AlphaBlendMode AlphaBlendMode { get { return this.alphaBlendMode; } }

		/// <summary>
		///  Specifies if the glyph image should only be alpha blended or it should be color blended as well.
		/// </summary>
		public Infragistics.Win.ColorRenderMode ColorRenderMode { get { return this.colorRenderMode; } }

		/// <summary>
		/// The rectangle of the parent control that is being invalidated and may or may not require repainting.
		/// </summary>
		public System.Drawing.Rectangle InvalidRect { get { return this.invalidRect; } }

		/// <summary>
		/// True if the element should be drawn in flat mode. False otherwise.
		/// </summary>
		public bool FlatMode { get { return this.flatMode; } }

	} // GlyphDrawingInfo
	#endregion GlyphDrawingInfo
	/// <summary>
	/// The base class for glyphs. This can be inherited to create a custom glyph.
	/// </summary>
	[System.Serializable]
	[TypeConverter(typeof(GlyphInfoBase.GlyphInfoTypeConverter))]
	public abstract class GlyphInfoBase : IDisposable
	{
		/// <summary>
		/// The default glyph size.
		/// </summary>
		public static readonly Size DefaultGlyphSize = new Size( 13, 13 );

		/// <summary>
		/// Size of one glyph cell, not of a combined image; image glyphs multiply it by their
		/// column and row counts.
		/// </summary>
		private Size glyphSize;

		private GlyphType glyphType;

		private string description;

		/// <summary>
		/// Actually draws the glyph image.
		/// </summary>
		/// <param name="glyphDrawingInfo">The context that should be used to draw the glyph.</param>
		public abstract void DrawGlyph( Infragistics.Win.GlyphDrawingInfo glyphDrawingInfo );

		/// <summary>
		/// Initializes a new <b>GlyphInfoBase</b> instance
		/// </summary>
		public GlyphInfoBase( GlyphType glyphType, Size glyphSize, string description )
		{
			this.glyphType = glyphType;
			this.glyphSize = glyphSize;
			this.description = description;
		}

        /// <summary>
        /// Serialization constructor. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected GlyphInfoBase(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name rather than read in order, so a missing entry leaves its
            // field at the type default and unknown names are ignored.
            SerializationInfoEnumerator e = info.GetEnumerator();
            while ( e.MoveNext() )
            {
                SerializationEntry de = e.Current;

                switch ( de.Name )
                {
                    case "GlyphType":
                        // A stored glyph type that cannot be read falls back to CheckBox.
                        this.glyphType = (GlyphType)Utils.DeserializeProperty( de, typeof( GlyphType ), GlyphType.CheckBox );
                        break;
                    case "GlyphSize":
                        // A stored size that cannot be read falls back to 13 by 13.
                        this.glyphSize = (Size)Utils.DeserializeProperty( de, typeof( Size ), DefaultGlyphSize );
                        break;					
                    case "Description":
                        this.description = (string)Utils.DeserializeProperty( de, typeof( string ), string.Empty );
                        break;	
					// The combined image belongs to ImageGlyphInfo, which reads it in its own
					// constructor after this one has set the type and size it is checked against.
					case "CombinedGlyphImage":
						break;
					default:
						break;
                }
            }
        }

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string Description
		{
			get 
			{ 
				return this.description; 
			}
		}

		/// <summary>
		/// Gets the glyph size.
		/// </summary>
		public virtual Size GlyphSize
		{
			get { return this.glyphSize; }
		}

		/// <summary>
		/// Gets the type of the glyph.
		/// </summary>
		public GlyphType GlyphType
		{
			get { return this.glyphType; }
		}

		/// <summary>
		/// Draws the glyph.
		/// </summary>
		/// <param name="g">The graphics object to draw in.</param>
		/// <param name="destRect">The rectangle in which the glyph is drawn.</param>
		/// <param name="buttonState">The state of the button whose glyph is drawn.</param>
		public void DrawGlyph( System.Drawing.Graphics g, System.Drawing.Rectangle destRect, UIElementButtonState buttonState )
		{
			// Full opacity, color blending, and the destination itself as the invalid area.
			this.DrawGlyph( g, destRect, buttonState, 255, ColorRenderMode.Color, destRect );
		}

		/// <summary>
		/// Draws the glyph.
		/// </summary>
		/// <param name="g">The graphics object to draw in.</param>
		/// <param name="destRect">The rectangle in which the glyph is drawn.</param>
		/// <param name="buttonState">The state of the button whose glyph is drawn.</param>
		/// <param name="alphaLevel">The level of transparency.</param>
		/// <param name="colorRenderMode">Specifies how the glyph image is blended.</param>
		/// <param name="invalidRect">The rectangle that is being invalidated.</param>
		public void DrawGlyph( System.Drawing.Graphics g, System.Drawing.Rectangle destRect, UIElementButtonState buttonState, 
			short alphaLevel, ColorRenderMode colorRenderMode, System.Drawing.Rectangle invalidRect )
		{
			// Drawing through these overloads always uses optimized blending and flat mode;
			// callers needing otherwise must build a GlyphDrawingInfo themselves.
			GlyphDrawingInfo glyphDrawingInfo = new GlyphDrawingInfo( g, destRect, 
				buttonState, alphaLevel, AlphaBlendMode.Optimized, colorRenderMode, 
				invalidRect, true );

			this.DrawGlyph( glyphDrawingInfo );
		}

		/// <summary>
		/// Gets glyph size scaled for DPI
		/// </summary>
		/// <param name="control">Control on which picture glyph is displayed</param>
		/// <returns>Size scaled for DPI</returns>
		public Size GetGlyphSizeResolved(Control control)
		{
			// The stored size is not changed; only the returned value is scaled for the control's
			// DPI.
			return DpiUtilities.ConvertToScaledDpi(control, this.GlyphSize);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// A null description falls back to the type name, but an empty one is returned as is.
			if ( this.description != null )
				return this.description;

			return base.ToString();
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public virtual void Dispose()
		{
			//nothing in base class to dispose of
		}

		#region IDisposable Members
		/// <summary>
		/// The explicit interface method forwards to the virtual Dispose so that using blocks reach
		/// subclass overrides.
		/// </summary>
		void IDisposable.Dispose()
		{
			this.Dispose();
		}
		#endregion


		#region GlyphInfoTypeConverter Class

		/// <summary>
		/// Type converter that provides instance descriptors for glyph objects.
		/// </summary>
		public sealed class GlyphInfoTypeConverter : System.ComponentModel.TypeConverter
		{
			#region CanConvertTo

			/// <summary>
			/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			/// <returns>True if this converter can perform the conversion; otherwise, False.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
                // Designer code generation asks for an InstanceDescriptor; every other target type
                // goes to the base converter.
                if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}
			#endregion // CanConvertTo	
    
			#region ConvertTo

			/// <summary>
			/// Converts the given value object to the specified destination type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
			{
				if( destinationType == null )
					throw new ArgumentNullException("destinationType");

				// The shared glyphs are matched by reference, so generated code points at the
				// static member instead of building a copy; an equal but separate instance is not
				// matched.
				if(destinationType == typeof(InstanceDescriptor) && value is GlyphInfoBase)
				{
					MemberInfo[] members = null;

					// return InstanceDescriptor for StandardCheckBoxGlyphInfo
					//
					if ( value == UIElementDrawParams.StandardCheckBoxGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("StandardCheckBoxGlyphInfo");

					// return InstanceDescriptor for StandardRadioButtonGlyphInfo
					//
					else if ( value == UIElementDrawParams.StandardRadioButtonGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("StandardRadioButtonGlyphInfo");

					// return InstanceDescriptor for Office2007CheckBoxGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2007CheckBoxGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2007CheckBoxGlyphInfo");

					// return InstanceDescriptor for Office2007RadioButtonGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2007RadioButtonGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2007RadioButtonGlyphInfo");

					// return InstanceDescriptor for ScenicRibbonCheckBoxGlyphInfo
					//
					else if ( value == UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("ScenicRibbonCheckBoxGlyphInfo");

					// return InstanceDescriptor for ScenicRibbonRadioButtonGlyphInfo
					//
					else if ( value == UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("ScenicRibbonRadioButtonGlyphInfo");

					// return InstanceDescriptor for Office2010CheckBoxGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2010CheckBoxGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2010CheckBoxGlyphInfo");

					// return InstanceDescriptor for Office2010RadioButtonGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2010RadioButtonGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2010RadioButtonGlyphInfo");

					// return InstanceDescriptor for Office2013CheckBoxGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2013CheckBoxGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2013CheckBoxGlyphInfo");

					// return InstanceDescriptor for Office2013RadioButtonGlyphInfo
					//
					else if ( value == UIElementDrawParams.Office2013RadioButtonGlyphInfo )
						members = typeof(UIElementDrawParams).GetMember("Office2013RadioButtonGlyphInfo");

					// A shared glyph is emitted as a static member reference with no arguments.
					if ( members != null && members.Length > 0 )
					{
						MemberInfo member = members[0];

						return new InstanceDescriptor( member, null, true );
					}
					else if ( value is ImageGlyphInfo )
					{
						ImageGlyphInfo imageGlyphInfo = value as ImageGlyphInfo;

						// These two subclasses are emitted through their own bitmap and
						// description constructor, since they fix the glyph type themselves.
						if ( imageGlyphInfo is CheckBoxImageGlyphInfo || imageGlyphInfo is RadioButtonImageGlyphInfo )
						{
							ConstructorInfo constructorInfo = imageGlyphInfo.GetType().GetConstructor(
								new Type[] {  typeof(Bitmap), typeof( String ) } );

							// Generated code carries the whole combined picture strip, so edits
							// made to single cells are kept.
							return new InstanceDescriptor( constructorInfo, 
								new object[] { 
												 imageGlyphInfo.CombinedGlyphImage, 
												 imageGlyphInfo.Description
											 }, 
								true );
						}
						else
						{
							// Any other image glyph is rebuilt through the four argument
							// ImageGlyphInfo constructor, so a subclass of another kind comes back
							// as a plain ImageGlyphInfo.
							ConstructorInfo constructorInfo = typeof ( ImageGlyphInfo ).GetConstructor(
								new Type[] { 
											   typeof(GlyphType),
											   typeof(Size),
											   typeof(Bitmap), 
											   typeof( String ) } );

							// If the constructor is not found, the call falls through to the base
							// converter.
							if ( constructorInfo != null )
							{
								return new InstanceDescriptor( constructorInfo, 
									new object[] { 
													 imageGlyphInfo.GlyphType,
													 imageGlyphInfo.GlyphSize,
													 imageGlyphInfo.CombinedGlyphImage, 
													 imageGlyphInfo.Description
												 }, 
									true );
							}
						}
					}
				}

				// Reached for shared glyphs not listed above, for standard glyphs that are not
				// shared, and for non glyph values.
				return base.ConvertTo (context, culture, value, destinationType);
			}
			#endregion // ConvertTo
		}
		#endregion //GlyphInfoTypeConverter Class	
	}
}
