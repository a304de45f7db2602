using Infragistics.Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win
{

	/// <summary>
	/// This structure is used to hold Appearance settings for this instance of an Appearance object.
	/// </summary>
	public struct AppearanceData
	{
		#region Private Members

		// The sort of Image should be object.  It can be an int and an int needs to be
		// serialized differently then a object.  
		private	object				image;
		private	Image				imageBackground;
		private Appearance	owner;

		private Color backColor;
		private Color backColor2;
		private Color foreColor;
		private Color backColorDisabled;
		private Color backColorDisabled2;
		private Color foreColorDisabled;
		private Color borderColor;
		private Color borderColor2;
		private Color borderColor3DBase;
		private FontData fontData;
		private Cursor cursor;
		private byte imageAlpha;
		private byte imageBackgroundAlpha;
		private byte imageHAlign;
		private byte imageVAlign;
		private byte textHAlign;
		private byte textVAlign;
		private byte imageBackgroundOrigin;
		private byte imageBackgroundStyle;
		private byte alphaLevel;
		private byte borderAlpha;
		private byte backColorAlpha;
		private byte foregroundAlpha;
		private byte textTrimming;
		private byte backGradientStyle;
		private byte themedElementAlpha;
		private byte backHatchStyle;
		private byte backGradientAlignment;
		private AppearancePropFlags nonDefaultSettings;
		private ImageBackgroundStretchMargins		imageBackgroundStretchMargins;
		private Image imageBackgroundDisabled;
		#endregion	//Private Members

		#region Static Methods
		/// <summary>
		/// Converts a pair of H and V alignment properties to an equivalent ContentAlignment enum value.
		/// </summary>
		/// <param name="halign">Horizontal alignment component</param>
		/// <param name="valign">Vertical alignment component</param>
		/// <returns>ContentAlignment enum value</returns>
		public static ContentAlignment ContentAlignmentFromHVAlign(HAlign halign, VAlign valign)
		{
			// Any HAlign other than Center or Right, including Default, maps to a Left alignment.
			switch (halign)
			{
				case HAlign.Center:
					// Any VAlign other than Top or Bottom, including Default, maps to Middle.
					switch (valign)
					{
						case VAlign.Top:
							return ContentAlignment.TopCenter;
						case VAlign.Bottom:
							return ContentAlignment.BottomCenter;
						default:
							return ContentAlignment.MiddleCenter;
					}
				case HAlign.Right:
					switch (valign)
					{
						case VAlign.Top:
							return ContentAlignment.TopRight;
						case VAlign.Bottom:
							return ContentAlignment.BottomRight;
						default:
							return ContentAlignment.MiddleRight;
					}
				default:
					switch (valign)
					{
						case VAlign.Top:
							return ContentAlignment.TopLeft;
						case VAlign.Bottom:
							return ContentAlignment.BottomLeft;
						default:
							return ContentAlignment.MiddleLeft;
					}

			}
		}

		/// <summary>
		/// Converts a Drawing2D.HatchStyle enum value to a Infragistics.Win.BackHatchEnum value.
		/// </summary>
		/// <param name="hatchStyle"></param>
		/// <returns></returns>
		public static BackHatchStyle ConvertFromHatchStyle( HatchStyle hatchStyle )
		{
			// BackHatchStyle keeps its two leading values for Default and None, so each HatchStyle
			// maps two places higher. For example, HatchStyle 0 becomes BackHatchStyle 2. The
			// input is not range-checked, so any integer cast to HatchStyle produces a shifted
			// BackHatchStyle.
			int offset = (int)hatchStyle + 2;
			return (BackHatchStyle)offset;			
		}

		/// <summary>
		/// Converts a Infragistics.Win.BackHatchEnum value to a Drawing2D.HatchStyle enum.
		/// </summary>
		/// <param name="backHatchStyle"></param>
		/// <returns></returns>
		public static HatchStyle ConvertToHatchStyle( BackHatchStyle backHatchStyle )
		{
			// Default and None have no HatchStyle counterpart; subtracting 2 from them would yield
			// a negative or unrelated HatchStyle, so they are rejected before the shift.
			if ( backHatchStyle == BackHatchStyle.Default  ||
				backHatchStyle == BackHatchStyle.None )
				throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_137"));
			// This reverses ConvertFromHatchStyle. For example, BackHatchStyle 2 maps back to
			// HatchStyle 0.
			int offset = (int)backHatchStyle - 2;
			return (HatchStyle)offset;
		}

		/// <summary>
		/// Converts a ContentAlignment enum value to a pair of equivalent HAlign and VAlign alignment properties.
		/// </summary>
		/// <param name="contentAlignment">ContentAlignment enum value</param>
		/// <param name="halign">HAlign value out</param>
		/// <param name="valign">VAlign value out</param>
		public static void HVAlignFromContentAlignment(ContentAlignment contentAlignment, out HAlign halign, out VAlign valign)
		{
			// Set the Vertical alignment
			switch (contentAlignment)
			{
					// Top 
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					valign = VAlign.Top;
					break;

					// Bottom
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					valign = VAlign.Bottom;
					break;

					// Middle
				default:
					// MiddleLeft, MiddleCenter, MiddleRight and any undefined value all give
					// Middle.
					valign = VAlign.Middle;
					break;
			}

			// Set the horizontal alignment
			switch (contentAlignment)
			{
					// Center
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					halign = HAlign.Center;
					break;

					// Right
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					halign = HAlign.Right;
					break;

					// Left
				default:
					// The left alignments and any undefined value give Left, so a round trip never
					// produces Default.
					halign = HAlign.Left;
					break;
			}
		}


        /// <summary>
        /// Copies a single property from source to target and marks it set on the target.
        /// propToProcess must be a single flag, because a combined value matches no case and is
        /// silently ignored.
        /// </summary>
        private static void MergeSinglePropHelper( AppearancePropFlags propToProcess,	ref AppearanceData target,	ref AppearanceData source 	)
        {
            switch (propToProcess)
            {
                case AppearancePropFlags.BackColor:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backColor						 = source.backColor;
                    break;

                case AppearancePropFlags.BackColorDisabled:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backColorDisabled		 = source.backColorDisabled;
                    break;

                case AppearancePropFlags.BackColor2:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backColor2						 = source.backColor2;
                    break;

                case AppearancePropFlags.BackColorDisabled2:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backColorDisabled2		 = source.backColorDisabled2;
                    break;

                case AppearancePropFlags.BackColorAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backColorAlpha				 = source.backColorAlpha;
                    break;

                case AppearancePropFlags.BackHatchStyle:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backHatchStyle				 = source.backHatchStyle;
                    break;

                case AppearancePropFlags.BackGradientStyle:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backGradientStyle				 = source.backGradientStyle;
                    break;

                case AppearancePropFlags.BackGradientAlignment:
                    target.nonDefaultSettings		|= propToProcess;
                    target.backGradientAlignment = source.backGradientAlignment;
                    break;

                case AppearancePropFlags.ForeColor:
                    target.nonDefaultSettings		|= propToProcess;
                    target.foreColor						 = source.foreColor;
                    break;

                case AppearancePropFlags.ForeColorDisabled:
                    target.nonDefaultSettings		|= propToProcess;
                    target.foreColorDisabled		 = source.foreColorDisabled;
                    break;

                case AppearancePropFlags.ForegroundAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.foregroundAlpha				 = source.foregroundAlpha;
                    break;

                case AppearancePropFlags.BorderColor:
                    target.nonDefaultSettings		|= propToProcess;
                    target.borderColor					 = source.borderColor;
                    break;

                case AppearancePropFlags.BorderColor2:
                    target.nonDefaultSettings		|= propToProcess;
                    target.borderColor2					 = source.borderColor2;
                    break;

                case AppearancePropFlags.BorderColor3DBase:
                    target.nonDefaultSettings		|= propToProcess;
                    target.borderColor3DBase		 = source.borderColor3DBase;
                    break;

                case AppearancePropFlags.BorderAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.borderAlpha				= source.borderAlpha;
                    break;

                case AppearancePropFlags.TextHAlign:
                    target.nonDefaultSettings		|= propToProcess;
                    target.textHAlign				= source.textHAlign;
                    break;

                case AppearancePropFlags.TextVAlign:
                    target.nonDefaultSettings		|= propToProcess;
                    target.textVAlign				= source.textVAlign;
                    break;

                case AppearancePropFlags.TextTrimming:
                    target.nonDefaultSettings		|= propToProcess;
                    target.textTrimming				= source.textTrimming;
                    break;

                case AppearancePropFlags.ImageHAlign:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageHAlign				= source.imageHAlign;
                    break;

                case AppearancePropFlags.ImageVAlign:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageVAlign				= source.imageVAlign;
                    break;

                case AppearancePropFlags.Image:
                    target.nonDefaultSettings		|= propToProcess;
                    target.image					= source.image;
                    break;

                case AppearancePropFlags.ImageAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageAlpha			= source.imageAlpha;
                    break;

                case AppearancePropFlags.ImageBackgroundAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageBackgroundAlpha	= source.imageBackgroundAlpha;
                    break;

                case AppearancePropFlags.ImageBackground:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageBackground			= source.imageBackground;
                    break;

                case AppearancePropFlags.ImageBackgroundOrigin:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageBackgroundOrigin	= source.imageBackgroundOrigin;
                    break;

                case AppearancePropFlags.ImageBackgroundStyle:
                    target.nonDefaultSettings		|= propToProcess;
                    target.imageBackgroundStyle	= source.imageBackgroundStyle;
                    break;


                case AppearancePropFlags.ImageBackgroundStretchMargins:
                    target.nonDefaultSettings |= propToProcess;
                    target.imageBackgroundStretchMargins = source.imageBackgroundStretchMargins;

                    break;

                case AppearancePropFlags.AlphaLevel:
                    target.nonDefaultSettings		|= propToProcess;
                    target.alphaLevel				= source.alphaLevel;
                    break;

                case AppearancePropFlags.Cursor:
                    target.nonDefaultSettings		|= propToProcess;
                    target.cursor					= source.cursor;
                    break;

                // Font cases do not touch nonDefaultSettings. The font flags live in the FontData
                // object and are OR-ed in by NonDefaultSettings. Reading target.FontData creates
                // the target's font data on demand.
                case AppearancePropFlags.FontName:
                    // When the source font data is absent or empty, nothing is copied. The caller
                    // has still cleared this bit from requestedProps.
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.Name					= source.FontData.Name;
                        // ------------------------------------------------------------------
                    }
                    break;

                case AppearancePropFlags.FontSize:
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.SizeInPoints			= source.FontData.SizeInPoints;
                        // ------------------------------------------------------------------
                    }
                    break;

                case AppearancePropFlags.FontBold:
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.Bold					= source.FontData.Bold;
                        // ------------------------------------------------------------------
                    }
                    break;

                case AppearancePropFlags.FontItalic:
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.Italic					= source.FontData.Italic;
                        // ------------------------------------------------------------------
                    }
                    break;

                case AppearancePropFlags.FontStrikeout:
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.Strikeout				= source.FontData.Strikeout;
                        // ------------------------------------------------------------------
                    }
                    break;

                case AppearancePropFlags.FontUnderline:
                    if (source.HasFontData)
                    {
                        // We cannot assume that it will have the font data already. This is
                        // because we are now delay creating the font data object in mem view
                        // and the editor cells. So just check if it has the font data.
                        // 
                        // ------------------------------------------------------------------
                        target.FontData.Underline				= source.FontData.Underline;
                        // ------------------------------------------------------------------
                    }
                    break;

                // The disabled background image is merged independently of ImageBackground. A
                // merged target may therefore carry one without the other.
                case AppearancePropFlags.ImageBackgroundDisabled:
                    target.nonDefaultSettings |= propToProcess;
                    target.imageBackgroundDisabled = source.imageBackgroundDisabled;
                    break;

                case AppearancePropFlags.ThemedElementAlpha:
                    target.nonDefaultSettings		|= propToProcess;
                    target.themedElementAlpha = source.themedElementAlpha;
                    break;

                // Flags with no case here, such as combined or unknown bits, are dropped without
                // copying anything.
                default:
                    break;
            }
        }

        /// <summary>
        /// OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Obsolete("OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.", false)]
        public static void MergeAppearance(ref AppearanceData target, AppearanceData source, ref AppearancePropFlags requestedProps)
        {
            AppearanceData.Merge(ref target, ref source, ref requestedProps);
        }



        /// <summary>
        /// OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Obsolete("OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.", false)]
        public static void MergeAppearanceExclude(ref AppearanceData target, AppearanceData source, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps)
        {
            AppearanceData.MergeExclude(ref target, ref source, ref requestedProps, ref excludedProps);
        }
        /// <summary>
        /// OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Obsolete("OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.", false)]
        public static void MergeAppearanceInclude(ref AppearanceData target, AppearanceData source, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps)
        {
            AppearanceData.MergeInclude(ref target, ref source, ref requestedProps, ref includedProps);
        }

        /// <summary>
        /// Copies the values from the <paramref name="source"/> into the <paramref name="target"/>, honoring the
        /// specified <paramref name="requestedProps"/> and removing those from the list of props that were merged
        /// </summary>
        /// <param name="target">The target appearance</param>
        /// <param name="source">The source appearance</param>
        /// <param name="requestedProps">The requested target properties, the properties that were merged will get removed</param>
        public static void Merge(ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps)
        {
			AppearancePropFlags targetNonDefaultSettings = target.NonDefaultSettings;
			AppearancePropFlags sourceNonDefaultSettings = source.NonDefaultSettings;

			// If the source has no settings, the method returns without touching requestedProps,
			// even for bits the target already holds.
			if (0 == sourceNonDefaultSettings)
				return;

			// When we are requesting everything, just copy the propertties over instead of
			// using switch statement and calling individual prop helper methods which are expensive.
			if ( 0 == targetNonDefaultSettings && ( sourceNonDefaultSettings | requestedProps ) == requestedProps )
			{
				// The clone drops the owner and deep-copies the font data, so the target ends up
				// with no owner and sends no notifications. Reference fields such as the images
				// and cursor are shared with the source.
				target = new AppearanceData( ref source ); 
				
				// Only the bits the source actually supplied are cleared. With the example above,
				// requestedProps becomes C.
				requestedProps = requestedProps & ~sourceNonDefaultSettings;

				// We cloned the whole thing from the source. Nothing else to merge.
				// 
				return;
			}

			// Bitwise and the source non default flags with the flags that were requsted. This
			// will give us just the properties that are requested and has values.
			//
			AppearancePropFlags propsToProcess = requestedProps & sourceNonDefaultSettings;

			// Only process props that are not already set in target.
			// 
			propsToProcess &= ~targetNonDefaultSettings;
			// And up the requestedProps with that bitwise not so remove the properties that
			// have already been set from the requestedProps.
			//
			requestedProps = requestedProps & ~targetNonDefaultSettings;

			// Reached when every requested source bit is already set on the target; requestedProps
			// has still been trimmed by the target's bits.
			if (propsToProcess == 0)
				return;						

			// Turn off bits that are about to be processed.
			// 
			requestedProps = requestedProps & ~propsToProcess;

			// This walks single bits upward from BackColor. It stops once the bit exceeds the
			// whole mask numerically, since no higher bit can then be set. The zero check ends the
			// loop if the shift pushes the bit past the top of the type. Bits below BackColor are
			// never visited.
			AppearancePropFlags propToProcess = AppearancePropFlags.BackColor;
			while (propToProcess <= propsToProcess && propToProcess != 0)
			{
				// See if we need to process this property.
				//
				if (0 != (propsToProcess & propToProcess))
				{
                    AppearanceData.MergeSinglePropHelper(propToProcess, ref target, ref source);					
				}

				// The shift is done through long so that it does not depend on the enum's declared
				// underlying type.
				propToProcess = (AppearancePropFlags)( (long)propToProcess << 1 );
			}
        }

		/// <summary>
		/// Copies the values from the <paramref name="source"/> into the <paramref name="target"/>, honoring the
		/// specified <paramref name="requestedProps"/> and removing those from the list of props that were merged
		/// </summary>
		/// <param name="target">The target appearance</param>
		/// <param name="source">The source appearance</param>
		/// <param name="requestedProps">The requested target properties, the properties that were merged will get removed</param>
		/// <param name="excludedProps">Flags of the props that should be excluded. These are removed from the requestedProps before checking/copying.</param>
		public static void MergeExclude(ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps)
		{
			// Remove the excluded props from the requested props and save it in a variable.
			//
			AppearancePropFlags propsToSaveBeforeMerging = requestedProps & excludedProps;
			// Only excluded bits that were also requested are removed and later restored. Excluded
			// bits that were never requested stay out of requestedProps.
			requestedProps = requestedProps & ~propsToSaveBeforeMerging;

			// Merge without those excluded props
			//
			AppearanceData.Merge(ref target, ref source, ref requestedProps);

			// Add the excluded props back to the requested props list
			//
			requestedProps = requestedProps | propsToSaveBeforeMerging;
		}

		/// <summary>
		/// Copies the values from the <paramref name="source"/> into the <paramref name="target"/>, honoring the
		/// specified <paramref name="requestedProps"/> and removing those from the list of props that were merged
		/// </summary>
		/// <param name="target">The target appearance</param>
		/// <param name="source">The source appearance</param>
		/// <param name="requestedProps">The requested target properties, the properties that were merged will get removed</param>
		/// <param name="includedProps">Flags of the props that should be included. Everything other than the included
		/// props is removed from the requested props before checking/copying.</param>
		public static void MergeInclude(ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps)
		{
			// Figure out the properties that are excluded from merging.
            AppearancePropFlags propsToSaveBeforeMerging = AppearancePropFlags.AllRenderAndCursor;
            // The exclusion set is every render and cursor flag except the included flags, so
            // only the included properties can merge through this path.
            propsToSaveBeforeMerging = propsToSaveBeforeMerging & ~includedProps;

			// Call the same method as MergeExclude
			//
			AppearanceData.MergeExclude(ref target, ref source, ref requestedProps, ref propsToSaveBeforeMerging);
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// Struct assignment copies every field, so images, cursor and stretch margins are shared
		/// with the source, not duplicated.
		/// </summary>
		private AppearanceData( ref AppearanceData source )
		{
			// Basically all the members of this structure are copied one
			// way or another.
			// 
			this = source;

			// reset the font data to a null unless it has any non-default settings
			if ( null != this.fontData )
			{
				// FontData is a reference type, so it is cloned to stop edits on the copy from
				// reaching the source. Empty font data is dropped so the copy does not count as
				// having font data.
				if ( this.fontData.NonDefaultSettings != 0 )
				{
					// Must use clone method.
					//
					this.fontData = this.fontData.Clone();
				}
				else
					this.fontData = null;			
			}

			// don't copy over the owner
			this.owner = null;
		}
		#endregion //Constructors

		#region Properties

		#region Owner

        internal Appearance Owner
		{
			get
			{
				return this.owner;
			}
			set
			{
				if ( this.owner != value )
				{
					// Assigning the same owner again does nothing.
					this.owner = value;
                    
					// A new owner learns of font data that was created before it was attached,
					// since the FontData getter only notifies an owner that already exists.
					if ( this.HasFontDataBeenCreated && null != this.owner )
						this.owner.OnFontDataCreated();
				}
			}
		}
		#endregion //Owner

		#region BackColorAlpha

		/// <summary>
		/// The alpha level used when rendering the <see cref="BackColor"/> and <see cref="BackColorDisabled"/>.
		/// </summary>
		public Alpha BackColorAlpha
		{
			get
			{
				return (Alpha)this.backColorAlpha;
			}
			set
			{
				// The enum-backed properties are stored in a byte, so values above 255 would be
				// truncated by the cast. Writing the same value changes neither the flag nor
				// raises a notification.
				if ( this.backColorAlpha != (int)value )
				{
					this.backColorAlpha = (byte)value;
					// Alpha.Default clears the flag; any other value marks it set.
					MaintainNonDefaultFlags( AppearancePropFlags.BackColorAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorAlpha );
				}
			}
		}
		#endregion //BackColorAlpha
		
		#region BackHatchStyle
		/// <summary>
		/// Indicates if we should apply a hatch style to the back color of the appearance
		/// </summary>
		public BackHatchStyle BackHatchStyle
		{
			get
			{
				return (BackHatchStyle) this.backHatchStyle;
			}
			set
			{
				if ( (int)value != this.backHatchStyle )
				{
					this.backHatchStyle = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackHatchStyle, value == BackHatchStyle.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackHatchStyle );
				}
			}
		}
		#endregion //BackHatchStyle

		#region BackGradientAlignment
		/// <summary>
		/// Gets or sets how the gradient is aligned within the element
		/// </summary>
		public GradientAlignment BackGradientAlignment
		{
			get
			{
				return (GradientAlignment) this.backGradientAlignment;
			}
			set
			{
				if ( (int)value != this.backGradientAlignment )
				{
					this.backGradientAlignment = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackGradientAlignment, value == GradientAlignment.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackGradientAlignment );
				}
			}
		}
		#endregion //BackGradientAlignment

		#region BackGradientStyle
		/// <summary>
		/// Gets or sets the style used to create the transition of <see cref="BackColor"/> and <see cref="BackColor2"/>
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get
			{
				return (GradientStyle) this.backGradientStyle;
			}
			set
			{
				if ( (int)value != this.backGradientStyle )
				{
					this.backGradientStyle = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackGradientStyle, value == GradientStyle.Default );
					
					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackGradientStyle );
				}
			}
		}
		#endregion //BackGradientStyle

		#region BackColor 
		/// <summary>
		/// Indicates if the back color property has changed from its default.
		/// </summary>
		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				// The set flag is updated before the equality check, so assigning Color.Empty
				// always clears the flag, even when nothing changes. Color equality also compares
				// the colour's name, so a named colour and the same ARGB value count as different
				// and do raise a change.
				MaintainNonDefaultFlags( AppearancePropFlags.BackColor, value.IsEmpty );

				// With no owner the field is written unconditionally, because there is nobody to
				// notify.
				if ( null == this.owner )
					this.backColor = value;
				else if ( this.backColor != value )
				{
					this.backColor = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BackColor );
				}
			}
		}
		#endregion //BackColor

		#region BackColor2
		/// <summary>
		/// Indicates if the back color property has changed from its default.
		/// </summary>
		public Color BackColor2
		{
			get
			{
				return this.backColor2;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BackColor2, value.IsEmpty );

				if ( null == this.owner )
					this.backColor2 = value;
				else if ( this.backColor2 != value )
				{
					this.backColor2 = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BackColor2 );
				}
			}
		}
		#endregion //BackColor2

		#region BackColorDisabled
		/// <summary>
		/// Indicates if the back color property has changed from its default.
		/// </summary>
		public Color BackColorDisabled
		{
			get
			{
				return this.backColorDisabled;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BackColorDisabled, value.IsEmpty );

				if ( null == this.owner )
					this.backColorDisabled = value;
				else if ( this.backColorDisabled != value )
				{
					this.backColorDisabled = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled );
				}
			}
		}
		#endregion //BackColorDisabled

		#region BackColorDisabled2
		/// <summary>
		/// Indicates if the back color property has changed from its default.
		/// </summary>
		public Color BackColorDisabled2
		{
			get
			{
				return this.backColorDisabled2;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BackColorDisabled2, value.IsEmpty );

				if ( null == this.owner )
					this.backColorDisabled2 = value;
				else if ( this.backColorDisabled2 != value )
				{
					this.backColorDisabled2 = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled2 );
				}
			}
		}
		#endregion //BackColorDisabled2

		#region AlphaLevel
		
		/// <summary>
		/// Indicates how transparent the various regions being drawn are. Range is 0 (fully transparent) to 255 (fully opaque).
		/// </summary>
		public short AlphaLevel  
		{
			get
			{
				return this.alphaLevel;
			}
			set
			{
				if ( value != this.alphaLevel )
				{
					// The range is checked only when the value differs from the stored one.
					// Because the stored byte is 0 to 255, an out-of-range value always differs
					// and is always caught.
					if ( value < 0 || value > 255 )
						throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_1"),
							value,Shared.SR.GetString("LE_ArgumentOutOfRangeException_2"));

					// cast to a byte
					this.alphaLevel = (byte)value;
					// Zero counts as the default, so an explicit AlphaLevel of 0 cannot be
					// recorded as set.
					MaintainNonDefaultFlags( AppearancePropFlags.AlphaLevel, value == 0 );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.AlphaLevel );
				}
			}
		}
		#endregion //AlphaLevel

		#region ForegroundAlpha
		/// <summary>
		/// Indicates the alpha level applied to the draw operation that renders the <see cref="AppearanceData.Image"/>.
		/// </summary>
		public Alpha ForegroundAlpha  
		{
			get
			{
				return (Alpha)this.foregroundAlpha;
			}
			set
			{
				if ( (int)value != this.foregroundAlpha )
				{
					this.foregroundAlpha = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ForegroundAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForegroundAlpha );
				}
			}
		}
		#endregion //ForegroundAlpha

		#region ForeColor  
		/// <summary>
		/// Indicates if the foreground color property has changed from its default.
		/// </summary>
		public Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.ForeColor, value.IsEmpty );

				if ( null == this.owner )
					this.foreColor = value;
				else if ( this.foreColor != value )
				{
					this.foreColor = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.ForeColor );
				}
			}
		}
		#endregion //ForeColor

		#region ForeColorDisabled  
		/// <summary>
		/// Indicates if the disabled foreground color property has changed from its default.
		/// </summary>
		public Color ForeColorDisabled
		{
			get
			{
				return this.foreColorDisabled;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.ForeColorDisabled, value.IsEmpty );

				if ( null == this.owner )
					this.foreColorDisabled = value;
				else if ( this.foreColorDisabled != value )
				{
					this.foreColorDisabled = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.ForeColorDisabled );
				}
			}
		}
		#endregion //ForeColorDisabled

		#region BorderAlpha  
		/// <summary>
		/// Indicates the alpha level applied to the draw operation that renders borders.
		/// </summary>
		public Alpha BorderAlpha
		{
			get
			{
				return (Alpha)this.borderAlpha;
			}
			set
			{
				if ( (int)value != this.borderAlpha )
				{
					this.borderAlpha = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.BorderAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderAlpha );
				}
			}
		}
		#endregion //BorderAlpha

		#region BorderColor 
		/// <summary>
		/// Indicates if the border color property has changed from its default.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BorderColor, value.IsEmpty );

				if ( null == this.owner )
					this.borderColor = value;
				else if ( this.borderColor != value )
				{
					this.borderColor = value;
					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BorderColor );
				}
			}
		}
		#endregion //BorderColor

		#region BorderColor2
		/// <summary>
		/// Indicates if the border color property has changed from its default.
		/// </summary>
		public Color BorderColor2
		{
			get
			{
				return this.borderColor2;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BorderColor2, value.IsEmpty );

				if ( null == this.owner )
					this.borderColor2 = value;
				else if ( this.borderColor2 != value )
				{
					this.borderColor2 = value;

					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BorderColor2 );
				}
			}
		}
		#endregion //BorderColor2

		#region BorderColor3DBase 
		/// <summary>
		/// Indicates if the border 3DBase color property has changed from its default.
		/// </summary>
		public Color BorderColor3DBase
		{
			get
			{
				return this.borderColor3DBase;
			}
			set
			{
				// Same pattern as BackColor: Color.Empty means default.
				MaintainNonDefaultFlags( AppearancePropFlags.BorderColor3DBase, value.IsEmpty );

				if ( null == this.owner )
					this.borderColor3DBase = value;
				else if ( this.borderColor3DBase != value )
				{
					this.borderColor3DBase = value;

					// Call NotifyPropChange if we have an owner
					this.owner.NotifyPropChange( AppearancePropIds.BorderColor3DBase );
				}
			}
		}
		#endregion //BorderColor3DBase

		#region CreateFont
		
		/// <summary>
		/// Creates a new font based on the specified font.
		/// </summary>
		/// <param name="baseFont">The font on which the new font is based.</param>
		/// <returns>A <see cref="System.Drawing.Font"/> based on FontData with the specified base font.</returns>
		public Font CreateFont(Font baseFont)
		{
			// A null result means "use the base font unchanged".
			if ( false == this.HasFontData )
				return null;
			else
				return this.FontData.CreateFont( baseFont );
		}

		/// <summary>
		/// Creates a new font based on the specified font and scalingFactor.
		/// </summary>
		/// <param name="baseFont">The font on which the new font is based.</param>
		/// <param name="scalingFactor">A multiplier that is used to adjust the size of the font.</param>
		/// <returns>A <see cref="System.Drawing.Font"/> based on FontData with the specified base font and scaling factor.</returns>
		public Font CreateFont(Font baseFont, float scalingFactor)
		{
			// With a scaling factor other than 1, the FontData getter runs even when no font
			// settings exist. This creates empty font data and may notify the owner.
			if ( false == this.HasFontData && scalingFactor == 1.0f )
				return null;
			else
				return this.FontData.CreateFont( baseFont, scalingFactor );
		}

		/// <summary>
		/// Compares the familyName, sizeInPixels, bold, italic,and underline attributes of two font objects and determines if they are the same.
		/// </summary>
		/// <param name="appData">The font to compare with this font.</param>
		/// <returns>Returns true if the familyName, sizeInPixels, bold, italic, and underline attributes of the two font objects are the same, otherwise returns false.</returns>
		public bool IsSameFont( ref AppearanceData appData)
		{
            bool p1 = this.HasFontData;
            bool p2 = appData.HasFontData;

			// If only one side has font settings, the fonts are not treated as equal, even if the
			// settings happen to match the other side's base font.
			if ( p1 != p2 )
				return false;
			else
				if ( p1 == false && p2 == false )
                    return true;
				else
					return this.FontData.IsSameFont( appData.FontData);
		}

		/// <summary>
		/// Compares the familyName, sizeInPixels, bold, italic,and underline attributes of two font objects and determines if they are the same.
		/// </summary>
		/// <param name="baseFont">The font to compare with this font.</param>
		/// <param name="font">The font to compare with this font.</param>
		/// <returns>Returns true if the familyName, sizeInPixels, bold, italic, and underline attributes of the two font objects are the same, otherwise returns false.</returns>
		public bool IsSameFont( Font baseFont, Font font )
		{
			return this.IsSameFont( baseFont, font, 1.0f );
		}

		/// <summary>
		/// Compares the familyName, sizeInPixels, bold, italic,and underline attributes of two font objects and determines if they are the same.
		/// </summary>
		/// <param name="baseFont">The font to compare with this font.</param>
		/// <param name="font">The font to compare with this font.</param>
		/// <param name="scalingFactor">The scaling factor to use when calculating the font size in pixels.</param>
		/// <returns>Returns true if the familyName, sizeInPixels, bold, italic, and underline attributes of the two font objects are the same, otherwise returns false.</returns>
		public bool IsSameFont(Font baseFont, Font font, float scalingFactor)
		{
			// With no font data and no scaling, the result is the base font itself. The fonts
			// match only if they are the same instance.
			if ( false == this.HasFontData && scalingFactor == 1.0f)
				return object.ReferenceEquals( baseFont, font );
			else
				return this.FontData.IsSameFont( baseFont, font, scalingFactor, 1.0f );
		}

		/// <summary>
		/// Compares the familyName, sizeInPixels, bold, italic,and underline attributes of two font objects and determines if they are the same.
		/// </summary>
		/// <param name="baseFont">The base font to compare with this font.</param>
		/// <param name="appData">The font to compare with this font.</param>
		/// <returns>Returns true if the familyName, sizeInPixels, bold, italic, and underline attributes of the two font objects are the same, otherwise returns false.</returns>
		public bool IsSameFont( Font baseFont, ref AppearanceData appData)
		{
            bool p1 = this.HasFontData;
            bool p2 = appData.HasFontData;

			// A side without font data resolves to baseFont. The other side then matches only if
			// its settings leave the base font unchanged.
			if ( p1 == false && p2 == false )
                return true;
			else
				if ( p1 && !p2 )
                    return ! this.FontData.IsFontDifferentThanBase( baseFont );
				else
					if ( p2 && !p1 )
                        return ! appData.FontData.IsFontDifferentThanBase( baseFont );
					else
						return this.FontData.IsSameFont( baseFont, appData.FontData);
		}

		#endregion //CreateFont

		#region FontData
		
		/// <summary>
		/// Object used to store Font properties for this instance of an AppearanceData object.
		/// </summary>
		public FontData FontData
		{
			get
			{
				// The getter creates font data on first access, which also notifies the owner.
				// Because this is a struct, the creation only sticks on a variable or field, not
				// on a temporary copy. Reading FontData just to inspect it therefore allocates;
				// use HasFontData or HasFontDataBeenCreated to test without creating.
				if ( null == this.fontData )
				{
					this.fontData = new FontData();

					// Call OnFontDataCreated if we have an owner
					if ( null != this.owner )
						this.owner.OnFontDataCreated();
				}

				return this.fontData;
			}
		}
		#endregion //FontData

		#region HasFontData

		/// <summary>
		/// Indicates whether this instance of AppearanceData has been modified from the default.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFontData
		{
			get
			{
				// Font data that exists but holds nothing serializable reports false, so merges
				// and comparisons treat it as absent.
				if ( null == this.fontData )
					return false;
				else
					return this.fontData.ShouldSerialize();
			}
		}
		#endregion //HasFontData

		#region HasFontDataBeenCreated

		internal bool HasFontDataBeenCreated
		{
			get
			{
				// True as soon as the object exists, even if empty, unlike HasFontData.
				return null != this.fontData;
			}
		}
		#endregion //HasFontDataBeenCreated

		#region ResetFontData
		
		/// <summary>
		/// Resets this FontData attribute to its default value.
		/// </summary>
		public void ResetFontData()
		{
			// Resetting does not remove the object, so HasFontDataBeenCreated stays true
			// afterwards.
			if ( null != this.fontData )
				this.fontData.Reset();
		}
		#endregion //ResetFontData

		#region DeserializeFontData
	
		internal void DeserializeFontData(FontData fontData)
		{
			// Replaces the font data without notifying the owner, unlike InitializeFontData.
			this.fontData = fontData;
		}
		#endregion //DeserializeFontData
		
		#region ImageBackgroundOrigin

		/// <summary>
		/// Determines how <see cref="AppearanceData.ImageBackground"/> is positioned.
		/// </summary>
		public ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get
			{
				return (ImageBackgroundOrigin) this.imageBackgroundOrigin ;
			}
			set
			{
				if ( (int)value != this.imageBackgroundOrigin )
				{
					this.imageBackgroundOrigin = (byte)value;
					// For this property Relative, not a member named Default, is treated as the
					// default and clears the flag.
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundOrigin, value == ImageBackgroundOrigin.Relative );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundOrigin );
				}
			}
		}
		#endregion //ImageBackgroundOrigin

		#region ImageBackgroundStyle
		
		/// <summary>
		/// Determines the drawing style of the <see cref="AppearanceData.ImageBackground"/>. Default=StretchToFill.
		/// </summary>
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get
			{
				return (ImageBackgroundStyle) this.imageBackgroundStyle;
			}
			set
			{
				if ( (int)value != this.imageBackgroundStyle )
				{
					this.imageBackgroundStyle = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundStyle, value == ImageBackgroundStyle.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundStyle );
				}
			}
		}
		#endregion //ImageBackgroundStyle

		#region Cursor
		
		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over the object this Appearance is applied to.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
				return this.cursor;
			}
			set
			{
				// Cursor is a reference type, so a different instance counts as a change; null
				// clears the flag.
				if ( value != this.cursor )
				{
					this.cursor = value;
					MaintainNonDefaultFlags( AppearancePropFlags.Cursor, value == null );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Cursor );
				}
			}
		}
		#endregion //Cursor

		#region TextTrimming
		/// <summary>
		/// Indicates how text will be trimmed if the extent of characters to be rendered exceed the width of the field being written to.
		/// </summary>
		public TextTrimming TextTrimming
		{
			get
			{
				return (TextTrimming)this.textTrimming;
			}
			set
			{
				if ( (int)value != this.textTrimming )
				{
					this.textTrimming = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextTrimming, value == TextTrimming.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextTrimming );
				}
			}

		}
		#endregion //TextTrimming

		#region TextHAlign

		/// <summary>
		/// Indicates the horizontal alignment of the <see cref="Appearance.TextHAlignAsString"/> property.
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return (HAlign)this.textHAlign;
			}
			set
			{
				if ( (int)value != this.textHAlign )
				{
					this.textHAlign = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextHAlign, value == HAlign.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextHAlign );
				}
			}
		}
		#endregion //TextHAlign

		#region TextVAlign

		/// <summary>
		/// Indicates the vertical alignment of the <see cref="Appearance.TextVAlignAsString"/> property.
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return (VAlign)this.textVAlign;
			}
			set
			{
				if ( (int)value != this.textVAlign )
				{
					this.textVAlign = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextVAlign, value == VAlign.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextVAlign );
				}
			}
		}
		#endregion //TextVAlign

		#region ImageHAlign 
		/// <summary>
		/// Indicates the horizontal alignment of the <see cref="Appearance.ImageAsString"/>.
		/// </summary>
		public HAlign ImageHAlign
		{
			get
			{
				return (HAlign)this.imageHAlign;
			}
			set
			{
				if ( (int)value != this.imageHAlign )
				{
					this.imageHAlign = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageHAlign, value == HAlign.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageHAlign );
				}
			}
		}
		#endregion //ImageHAlign

		#region ImageVAlign  
		/// <summary>
		/// Indicates the vertical alignment of the <see cref="Appearance.ImageAsString"/>.
		/// </summary>
		public VAlign ImageVAlign
		{
			get
			{
				return (VAlign)this.imageVAlign;
			}
			set
			{
				if ( (int)value != this.imageVAlign )
				{
					this.imageVAlign = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageVAlign, value == VAlign.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageVAlign );
				}
			}
		}
		#endregion //ImageVAlign

		#region ImageBackground
		
		/// <summary>
		/// Returns or sets the background image that is drawn using the <see cref="AppearanceData.ImageBackgroundStyle"/> and positioned using the <see cref="AppearanceData.ImageBackgroundOrigin"/>. May be null.
		/// </summary>
		public Image ImageBackground
		{
			get
			{
				return this.imageBackground;
			}
			set
			{
				if ( value != this.imageBackground )
				{
					this.imageBackground = value;
					
					// Only null clears the flag.
					MaintainNonDefaultFlags(AppearancePropFlags.ImageBackground, value == null);

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackground );
				}
			}
		}
		#endregion //ImageBackground

		#region ImageBackgroundAlpha
		/// <summary>
		/// Gets or sets the alpha level used when writing out the <see cref="AppearanceData.ImageBackground"/>.
		/// </summary>
		public Alpha ImageBackgroundAlpha
		{
			get
			{
				return (Alpha)this.imageBackgroundAlpha;
			}
			set
			{
				if ( (int)value != this.imageBackgroundAlpha )
				{
					this.imageBackgroundAlpha = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundAlpha );
				}
			}
		}
		#endregion //ImageBackgroundAlpha

		#region Image
		
		/// <summary>
		/// The Image or ImageIndex to be drawn using the <see cref="AppearanceData.ImageHAlign"/> and <see cref="AppearanceData.ImageHAlign"/> properties and supporting appropriate alpha blending.
		/// </summary>
		public object Image
		{
			get
			{
				return this.image;
			}
			set
			{
				// The value is an object, so != compares references. Two boxed integers with the
				// same value are different boxes and count as a change.
				if ( value != this.image )
				{
					this.image = value;
					// Only null clears the flag; an index such as 0 or an empty string still
					// counts as set.
					MaintainNonDefaultFlags( AppearancePropFlags.Image, value == null );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Image );
				}
			}
		}
		#endregion //Image

		#endregion //Properties

		#region Methods

		#region GetBackColor
		/// <summary>
		/// Gets the effective back color based on the <paramref name="enabled" /> flag.
		/// </summary>
		/// <param name="enabled">Whether the instance of the object this appearance is being applied to is enabled.</param>
		/// <returns>If the <paramref name="enabled" /> flag is true, returns the value of the <see cref="BackColor" /> property, otherwise returns the value of the <see cref="BackColorDisabled" /> property.</returns>
		public Color GetBackColor( bool enabled )
		{
			// If the object this appearance is being applied to is disabled
			// return the back color disabled value if it has been set.
			// Otherwise, just return the back color property.
			//
			if ( false == enabled && 
				this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				// The disabled colour is used only when it was explicitly set; otherwise a
				// disabled element keeps its normal BackColor.
				return this.BackColorDisabled;
			}

			return this.BackColor;
		}
		#endregion //GetBackColor

		#region GetBackColor2
		/// <summary>
		/// Gets the effective back color2 based on the <paramref name="enabled" /> flag.
		/// </summary>
		/// <param name="enabled">Whether the instance of the object this appearance is being applied to is enabled.</param>
		/// <returns>If the <paramref name="enabled" /> flag is true, returns the value of the <see cref="BackColor2" /> property, otherwise returns the value of the <see cref="BackColorDisabled2" /> property.</returns>
		public Color GetBackColor2( bool enabled )
		{
			// If the object this appearance is being applied to is disabled
			// return the back color2 disabled value if it has been set.
			// Otherwise, just return the back color2 property.
			//
			if ( false == enabled && 
				this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
			{
				// A disabled element uses BackColorDisabled2 first. Otherwise it falls to
				// BackColor2, and only then to GetBackColor, which may return BackColorDisabled.
				return this.BackColorDisabled2;
			}

			// If back color2 hasn't been set, return the back color2 for the given enabled flag.
			//
			if ( this.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				return this.BackColor2;
			else
				return this.GetBackColor( enabled );
		}
		#endregion //GetBackColor2

		#region GetForeColor
		/// <summary>
		/// Gets the effective fore color based on the <paramref name="enabled" /> flag.
		/// </summary>
		/// <param name="enabled">Whether the instance of the object this appearance is being applied to is enabled.</param>
		/// <returns>If the <paramref name="enabled" /> flag is true, returns the value of the <see cref="ForeColor" /> property, otherwise returns the value of the <see cref="ForeColorDisabled" /> property.</returns>
		public Color GetForeColor( bool enabled )
		{
			if ( false == enabled )
			{
				if ( this.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
				{
					// If the object this appearance is being applied to is disabled
					// return the fore color disabled value if it has been set
					// Otherwise, return the default fore color disabled value
					return this.ForeColorDisabled;
				}
				else
				{
					// Unlike the back colours, a disabled fore colour never falls back to
					// ForeColor; without an explicit value it is the system GrayText.
					return System.Drawing.SystemColors.GrayText;
				}
			}

			return this.ForeColor;
		}
		#endregion //GetForeColor

		#region GetImage
		/// <summary>
		/// Retrieves an Image from the Image property.
		/// </summary>
		/// <param name="imageList">ImageList from which to retreive images specified as strings or by index.</param>
		/// <returns>Instance of an Image object, or null if the Image property is null.</returns>
		public Image GetImage( ImageList imageList )
		{
			return GetImageFromImageList( this.image, imageList );
		}

		internal static Image GetImageFromImageList( object image, ImageList imageList )
		{
			if ( null == image )
				return null;

			// A value that is already an Image is returned even when no ImageList is given.
			Image returnImage = image as Image;

			// if the image is an Image just return it.
			//
			if ( null != returnImage )
				return returnImage;

			// if the image is not an Image it could be an ImageIndex, or
			// some type convertible to an image index or a string that
			// specifies the key of the image in the image list.
			//
			if ( null != imageList )
			{
				// Return the image with the specified key
				//
				int imageIndex = -1;
				Type imageType = image.GetType();

				// Try key lookup if image is a string
				//
				if ( image is string )
				{
					// A string is first tried as an image key. If that lookup fails, it falls
					// through and may still be read as a numeric index, so "3" can resolve to
					// index 3.
					returnImage = imageList.Images[image as string];

					if ( null != returnImage )
						return returnImage;
				}

				if ( image is IConvertible )
				{
					// if this is an enum then we should try converting to an int simply by
					// casting it since using TypeDescriptor.GetConverter will go down the string
					// path and would find an image with the name of the item rather than its value
					// converted to an int
					try
					{
						// Convert.ToInt32 of a non-numeric string throws a FormatException, which
						// is caught, leaving the index at -1.
						imageIndex = Convert.ToInt32( image );
					}
					catch (InvalidCastException)
					{
					}
					catch (FormatException)
					{
					}
				}
				else
				{
					// otherwise try to convert the value to an int by using a type converter
					TypeConverter converter = TypeDescriptor.GetConverter( imageType );

					// Types that are not IConvertible are tried through their TypeConverter; types
					// that cannot convert leave the index at -1.
					if ( converter.CanConvertTo( typeof(int) )  )
					{
						// retreive the image index from the type converter
						//
						imageIndex = (int)converter.ConvertTo( image, typeof(int) );
					}
				}

				// Negative or out-of-range indices return null rather than throwing from the
				// Images collection.
				if ( imageIndex > -1 &&
					imageIndex < imageList.Images.Count)
				{
					returnImage = imageList.Images[imageIndex];
				}

			}

			// This is null when no ImageList was given, or when no key or index matched.
			return returnImage;
		}
		#endregion //GetImage

		#region GetImageBackground
		/// <summary>
		/// Gets the effective image background based on the <paramref name="enabled" /> flag.
		/// </summary>
		/// <param name="enabled">Whether hte instance of the object this appearance is being applied to is enabled.</param>
		/// <returns>If the <paramref name="enabled" /> flag is false and a value has been set to the <see cref="ImageBackgroundDisabled" /> property then it will return the image otherwise returns the value of the <see cref="ImageBackground" /> property.</returns>
		public Image GetImageBackground( bool enabled )
		{
			if ( false == enabled )
			{
				// When no disabled image is set, the disabled state shows the normal background
				// image. Both may be null.
				return this.ImageBackgroundDisabled ?? this.imageBackground;
			}

			return this.imageBackground;
		}

		// Added this overload for internal use
		internal static Image GetImageBackground(bool enabled, Image imageBackground, Image imageBackgroundDisabled)
		{
			// Same rule as the instance method, for callers that hold the two images separately.
			if (false == enabled)
				return imageBackgroundDisabled ?? imageBackground;

			return imageBackground;
		}

		#endregion //GetImageBackground

		#region ImageAlpha
		
		/// <summary>
		/// Indicates the alpha level applied to the <see cref="AppearanceData.Image"/>.
		/// </summary>
		public Alpha ImageAlpha
		{
			get
			{
				return (Alpha)this.imageAlpha;
			}
			set
			{
				if ( (int)value != this.imageAlpha )
				{
					this.imageAlpha = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageAlpha );
				}
			}
		}
		#endregion //ImageAlpha

		#region ThemedElementAlpha

		/// <summary>
		/// Indicates the opacity of the themed element. If the alpha level is less than <see cref="Alpha.Opaque"/> (255) then the alpha blending function of the graphics
		/// will be used to return the appearance to the opacity identified by the current theme.
		/// This is supported for Themed elements within a toolpart only.
		/// </summary>
		public Alpha ThemedElementAlpha
		{
			get
			{
				return (Alpha)this.themedElementAlpha;
			}
			set
			{
				if ( (int)value != this.themedElementAlpha )
				{
					this.themedElementAlpha = (byte)value;
					MaintainNonDefaultFlags( AppearancePropFlags.ThemedElementAlpha, value == Alpha.Default );

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ThemedElementAlpha );
				}
			}
		}
		#endregion //ThemedElementAlpha



		#region InitializeFontData

		internal void InitializeFontData( FontData fontData )
		{
			this.fontData = fontData;

			// Call OnFontDataCreated if we have an owner
			if ( null != this.fontData && null != this.owner )
				this.owner.OnFontDataCreated();
		}
		#endregion //InitializeFontData

		#region HasPropertyBeenSet
		
		/// <summary>
		/// Indicates whether the specified property has been modified.
		/// </summary>
		/// <param name="requestedProp">Identifier of the requested property.</param>
		/// <returns>True if the property has been set.</returns>
		public bool HasPropertyBeenSet( AppearancePropFlags requestedProp) 
		{
			// With a combined flag value this returns true if any one of them is set, the same as
			// HavePropertiesBeenSet.
			return 0 != ( this.NonDefaultSettings & requestedProp );
		}
		#endregion //HasPropertyBeenSet

		#region HavePropertiesBeenSet
		/// <summary>
		/// Determines if any of the specified properties has been set.
		/// </summary>
		/// <param name="propertiesToCheck">AppearancePropFlags representing one or more properties</param>
		/// <returns>True if any of the specified properties has been set</returns>
		public bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck ) 
		{
			return 0 != ( propertiesToCheck & this.NonDefaultSettings );
		}
		#endregion //HavePropertiesBeenSet

		#region AppendNonDefaultPropertiesCount

		internal void AppendNonDefaultPropertyCount(System.Text.StringBuilder sb ,bool prefixAdded)
		{
			int count = 0;
			long curPropID = 1;
			
			AppearancePropFlags props = this.NonDefaultSettings;

			// Each counted bit is cleared, so the loop ends as soon as the last set bit is
			// reached. For example, flags 1011 in binary give a count of 3 after four passes.
			while (0 != props )
			{
                if (0 != (props & ((AppearancePropFlags)curPropID) ))
				{
					count++;
					props &= (~(AppearancePropFlags)curPropID) ;
				}

				curPropID = curPropID << 1;
			}

			if ( prefixAdded )
				sb.Append( " - " );


			string s				=	Shared.SR.GetString("PropertiesModifiedLiteral");
			try
			{
				// A malformed resource format string is ignored. The builder then keeps only the "
				// - " prefix, if one was added.
				sb.Append( string.Format( s, count.ToString() ) );
			}
			catch (System.FormatException)
			{
			}
		}
		#endregion //AppendNonDefaultPropertiesCount
		
		#region NonDefaultSettings

		/// <summary>
		/// Sets the owner without the font-data notification that the Owner setter sends.
		/// </summary>
		internal void InternalSetOwner( Appearance owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Gets a value identifying what non default settings are active
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearancePropFlags NonDefaultSettings
		{
			get
			{
				// Check for null before accessing values from the font data object.
				//
				if (this.fontData != null)
					return this.nonDefaultSettings | this.fontData.NonDefaultSettings;

				return this.nonDefaultSettings;
			}
		}

		/// <summary>
		/// Set a flag indicating whether a particular property has been modified.
		/// </summary>
		/// <param name="propFlag">AppearancePropFlag identifying the propery</param>
		/// <param name="isDefault">True if property is at its default value.</param>
		private void MaintainNonDefaultFlags( AppearancePropFlags propFlag, bool isDefault )
		{
			// Set or clear one flag; passing several flags changes them all together.
			if ( isDefault )
				this.nonDefaultSettings &= ~propFlag;
			else
				this.nonDefaultSettings |= propFlag;
		}
		#endregion NonDefaultSettings

		#region Clone

		/// <summary>
		/// Creates a 'deep' copy of a source AppearanceData class.
		/// </summary>
		/// <returns>Cloned Appearance class.</returns>
		public AppearanceData Clone() 
		{
			// The Clone is deep only for the font data; the other reference fields stay shared,
			// and the owner is cleared.
			return new AppearanceData(ref this);
		}
		#endregion //Clone 

		#region ImageBackgroundStretchMargins

		/// <summary>
		/// Margins to use when drawing the <see cref="AppearanceData.ImageBackground"/> with the <see cref="Infragistics.Win.ImageBackgroundStyle">ImageBackgroundStyle</see>
		/// of either <see cref="Infragistics.Win.ImageBackgroundStyle.Resize"/> or <see cref="Infragistics.Win.ImageBackgroundStyle.StretchToFitWithTile"/>.
		/// </summary>
		public ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get
			{
				// A missing margins value is replaced with Empty on first read. This means the
				// getter writes to the struct, and that write is lost when it happens on a
				// temporary copy.
				if ( this.imageBackgroundStretchMargins == null )
					this.imageBackgroundStretchMargins = ImageBackgroundStretchMargins.Empty;

				return this.imageBackgroundStretchMargins;
			}
			set
			{
				if ( value != this.imageBackgroundStretchMargins )
				{
					this.imageBackgroundStretchMargins = value;
					// Margins equal to Empty count as the default and clear the flag.
					this.MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundStretchMargins, ImageBackgroundStretchMargins.Empty.Equals(value) );

					if ( this.owner != null )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundStretchMargins );
				}
			}
		}

		#endregion ImageBackgroundStretchMargins

		#region ImageBackgroundDisabled

		/// <summary>
		/// Returns or sets the background image used when the object this appearance is applied to is disabled. May be null.
		/// </summary>
		public Image ImageBackgroundDisabled
		{
			get
			{
				return this.imageBackgroundDisabled;
			}
			set
			{
				if ( value != this.imageBackgroundDisabled )
				{
					this.imageBackgroundDisabled = value;

					// Only null clears the flag. GetImageBackground treats null as "use the
					// enabled image".
					MaintainNonDefaultFlags(AppearancePropFlags.ImageBackgroundDisabled, value == null);

					// Call NotifyPropChange if we have an owner
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundDisabled );
				}
			}
		}

		#endregion //ImageBackgroundDisabled
		
		#endregion //Methods
	}



}
