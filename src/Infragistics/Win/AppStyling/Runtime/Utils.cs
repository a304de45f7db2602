/*
 * Static helpers for the app-styling runtime UI. They fill lists from enum values, map style enums
 * and cursors to images, and draw preview swatches for colors, gradients, hatches and cursors.
 * They also swap placeholder controls, pick default style sets, look up role-tree icons, and
 * resolve named colors inside appearances. Images from the assembly's embedded Graphics resources
 * are cached in static hashtables that are filled lazily on first use. Every image getter
 * therefore returns a shared Image instance, and the draw methods paint those shared images into a
 * UI element's rect.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Provides static methods for common utility functions.
	/// </summary>
	internal class Utils
	{
		/// <summary>
		/// Cache keyed by resource file name, filled by GetImage(EnumImage). A resource that is
		/// missing is stored as a null entry, so it is not looked up again.
		/// </summary>
		private static Hashtable images = new Hashtable( 35 );
		private static Hashtable cursorImages = new Hashtable( 29 );
		/// <summary>
		/// Built lazily by the CursorsTable getter. It maps each Cursor instance exposed by Cursors
		/// to its CursorType and is the reverse of GetCursorFromEnum.
		/// </summary>
		private static Hashtable cursorsTable = null;
		/// <summary>
		/// Built lazily by the RoleTreeImages getter. Keys look like
		/// "RoleTree.&lt;sub&gt;.&lt;name&gt;.png", which is the format GetRoleImage builds.
		/// </summary>
		private static Hashtable roleTreeImages = null;
		private static string[] embeddedResourceNames = null;

		/// <summary>
		/// Gets the cursors table, a Name/value pair of the cursor and the appropriate CursorType member
		/// </summary>
		private static System.Collections.Hashtable CursorsTable
		{
			get
			{
				// The table is built once, on first access. Later calls return the same instance.
				if ( cursorsTable == null )
				{
					// Keys are Cursor objects, so a lookup only succeeds for a cursor that equals
					// one of the stored Cursors values.
					cursorsTable = new Hashtable( 29 );

					Type cursorsStaticPropertiesType = typeof( System.Windows.Forms.Cursors );
					// Public static properties of Cursors are read by reflection, so every
					// Cursor-typed property there is enumerated without a hand-written list.
					PropertyInfo[] cursorsStaticProperties =
						typeof( System.Windows.Forms.Cursors ).GetProperties( System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static );

					// Loop the Cursor Static properties of the Cursor Type
					foreach ( PropertyInfo staticProperty in cursorsStaticProperties )
					{
						// We only need the Instances of the Cursor Class
						if ( staticProperty.PropertyType == typeof( System.Windows.Forms.Cursor ) )
						{
							// Get the current cursor
							System.Windows.Forms.Cursor currentCursor = (System.Windows.Forms.Cursor) staticProperty.GetValue( null, new object[] { } );
							// Get the Cursor Type
							CursorType cursorType =
								(CursorType)Enum.Parse( typeof( CursorType ), staticProperty.Name );
							// Store it in the class hashtable
							cursorsTable[ currentCursor ] = cursorType;
						}
					}
				}

				// Enum.Parse above throws ArgumentException if a Cursor property name has no
				// CursorType member with the same name. CursorType must therefore cover every such
				// property.
				return cursorsTable;
			}
		}

		/// <summary>
		/// Fills a combo box from enum members.
		/// </summary>
		internal static void FillComboFromEnum( UltraComboEditor combo, System.Enum enumType )
		{
			// Despite its name, enumType is an enum value. Its runtime type supplies the full
			// member list, and the value itself becomes the selection.
			combo.Items.Clear();
			foreach ( object enumValue in Enum.GetValues( enumType.GetType() ) )
				combo.Items.Add( enumValue );
			// Setting Value after the items are added selects the item equal to the passed value.
			combo.Value = enumType;			
		}

		/// <summary>
		/// Fills a value list from enum members.
		/// </summary>
		internal static void FillValueListFromEnum( ValueList valueList, System.Enum enumType )
		{
			valueList.ValueListItems.Clear();
			foreach ( object enumValue in Enum.GetValues( enumType.GetType() ) )
				valueList.ValueListItems.Add( enumValue );
			// The index is looked up in a fresh GetValues array, which has the same order as the
			// items just added. A value that matches no single member, such as a combined flag,
			// gives -1.
			valueList.SelectedItemIndex = Array.IndexOf( Enum.GetValues( enumType.GetType() ), enumType );
		}

		#region Images

		internal static Image GetImageFromEmbeddedResource( string fileName )
		{
			// The Type overload resolves the name relative to AppStylistSupport's namespace, so
			// "Graphics.X.png" reads the resource stored under that namespace plus
			// "Graphics.X.png".
			Stream stream = typeof( AppStylistSupport ).Module.Assembly.GetManifestResourceStream( typeof( AppStylistSupport ), "Graphics." + fileName );

			// The stream is not closed, because Image.FromStream needs the stream to stay open for
			// the life of the image. A missing resource returns null instead of throwing.
			if ( stream != null )
				return System.Drawing.Image.FromStream( stream );
	
			return null;
		}

		internal static Image GetImage( EnumImage enumImage )
		{
			string imageFileName = null;
			// Maps each EnumImage member to a file in the embedded Graphics folder. Some members
			// share a file: NoImage and ColorDefault both map to Color_Default.png, so they return
			// the same cached Image.
			switch ( enumImage )
			{
				case EnumImage.AlphaOpaque:
					imageFileName = "Alpha_Opaque.png";
					break;
				case EnumImage.AlphaUseAlphaLevel:
					imageFileName = "Alpha_UseAlphaLevel.png";
					break;
				case EnumImage.Arrow:
					imageFileName = "Arrow.png";
					break;
				case EnumImage.BoldDefault:
					imageFileName = "bold_default.png";
					break;
				case EnumImage.BoldFalse:
					imageFileName = "bold_false.png";
					break;
				case EnumImage.BoldTrue:
					imageFileName = "bold_true.png";
					break;
				case EnumImage.ColorDefault:
					imageFileName = "Color_Default.png";
					break;
				case EnumImage.ColorTransparent:
					imageFileName = "Color_Transparent.png";
					break;
				case EnumImage.ColorCustom:
					imageFileName = "CustomColorButton.png";
					break;
				case EnumImage.EditMargins:
					imageFileName = "EditMargins.png";
					break;
				case EnumImage.HAlignCenter:
					imageFileName = "HCenter.png";
					break;
				case EnumImage.HAlignDefault:
					imageFileName = "HDefault.png";
					break;
				case EnumImage.HAlignLeft:
					imageFileName = "HLeft.png";
					break;
				case EnumImage.HAlignRight:
					imageFileName = "HRight.png";
					break;
				case EnumImage.ImageBackgroundDefault:
					imageFileName = "ImageBG_default.png";
					break;
				case EnumImage.ImageBackgroundCenter:
					imageFileName = "ImageBG_centered.png";
					break;
				case EnumImage.ImageBackgroundStretched:
					imageFileName = "ImageBG_stretched.png";
					break;
				case EnumImage.ImageBackgroundTiled:
					imageFileName = "ImageBG_tiled.png";
					break;
				case EnumImage.ImageBackgroundOriginContainer:
					imageFileName = "ImgOrigin_Container.png";
					break;
				case EnumImage.ImageBackgroundOriginControl:
					imageFileName = "ImgOrigin_Control.png";
					break;
				case EnumImage.ImageBackgroundOriginForm:
					imageFileName = "ImgOrigin_Form.png";
					break;
				case EnumImage.ImageBackgroundOriginSelf:
					imageFileName = "ImgOrigin_Self.png";
					break;
				case EnumImage.ItalicDefault:
					imageFileName = "Italic_default.png";
					break;
				case EnumImage.ItalicFalse:
					imageFileName = "Italic_false.png";
					break;
				case EnumImage.ItalicTrue:
					imageFileName = "Italic_true.png";
					break;
				case EnumImage.StrikeoutDefault:
					imageFileName = "Strike_default.png";
					break;
				case EnumImage.StrikeoutFalse:
					imageFileName = "Strike_false.png";
					break;
				case EnumImage.StrikeoutTrue:
					imageFileName = "Strike_true.png";
					break;
				case EnumImage.UnderlineDefault:
					imageFileName = "Underline_default.png";
					break;
				case EnumImage.UnderlineFalse:
					imageFileName = "Underline_false.png";
					break;
				case EnumImage.UnderlineTrue:
					imageFileName = "Underline_true.png";
					break;
				case EnumImage.VAlignBottom:
					imageFileName = "VBottom.png";
					break;
				case EnumImage.VAlignDefault:
					imageFileName = "VDefault.png";
					break;
				case EnumImage.VAlignMiddle:
					imageFileName = "VMiddle.png";
					break;
				case EnumImage.VAlignTop:
					imageFileName = "VTop.png";
					break;
				case EnumImage.Image:
					imageFileName = "Image.png";
					break;
				case EnumImage.NoImage:
					imageFileName = "Color_Default.png";
					break;
				case EnumImage.IconPaintBucket:
					imageFileName = "iconPaintBucket.png";
					break;
				case EnumImage.IconPaintBucketGradient:
					imageFileName = "iconPaintBucket_gradient.png";
					break;
				case EnumImage.IconPaintBucketHatch:
					imageFileName = "iconPaintBucket_hatch.png";
					break;
				case EnumImage.GenericNode:
					imageFileName = "genericNode.png";
					break;
				case EnumImage.Ellipsis:
					imageFileName = "ellipsis.png";
					break;
				case EnumImage.TrackBarThumb:
					imageFileName = "TrackBarThumb.png";
					break;
				case EnumImage.GradientAlignmentDefault:
					imageFileName = "GradientAlignmentDefault.png";
					break;
				case EnumImage.GradientAlignmentClient:
					imageFileName = "GradientAlignmentClient.png";
					break;
				case EnumImage.GradientAlignmentContainer:
					imageFileName = "GradientAlignmentContainer.png";
					break;
				case EnumImage.GradientAlignmentElement:
					imageFileName = "GradientAlignmentElement.png";
					break;
				case EnumImage.GradientAlignmentForm:
					imageFileName = "GradientAlignmentForm.png";
					break;
			}

			// ContainsKey is used instead of a null test so that a resource already found missing
			// (cached as null) is not requested again.
			if ( !images.ContainsKey( imageFileName ) )
				images[ imageFileName ] = GetImageFromEmbeddedResource( imageFileName );
			// The same Image object is handed to every caller, so callers must draw it but not
			// dispose or modify it.
			Image image = (Image) images[ imageFileName ];

			return image;
		}

		internal static Image GetImage( Alpha alpha )
		{
			// Alpha.Default reuses the generic default-color image; there is no alpha-specific
			// default. Any unlisted value yields null.
			switch ( alpha )
			{
				case Alpha.Default:
					return GetImage( EnumImage.ColorDefault );
				case Alpha.UseAlphaLevel:
					return GetImage( EnumImage.AlphaUseAlphaLevel );
				case Alpha.Opaque:
					return GetImage( EnumImage.AlphaOpaque );
				case Alpha.Transparent:
					return GetImage( EnumImage.ColorTransparent );
			}
			return null;
		}

		internal static Image GetImage( HAlign hAlign )
		{
			switch ( hAlign )
			{
				case HAlign.Default:
					return GetImage( EnumImage.HAlignDefault );
				case HAlign.Left:
					return GetImage( EnumImage.HAlignLeft );
				case HAlign.Center:
					return GetImage( EnumImage.HAlignCenter );
				case HAlign.Right:
					return GetImage( EnumImage.HAlignRight );
			}
			return null;
		}

		internal static Image GetImage( VAlign vAlign )
		{
			switch ( vAlign )
			{
				case VAlign.Default:
					return GetImage( EnumImage.VAlignDefault );
				case VAlign.Top:
					return GetImage( EnumImage.VAlignTop );
				case VAlign.Middle:
					return GetImage( EnumImage.VAlignMiddle );
				case VAlign.Bottom:
					return GetImage( EnumImage.VAlignBottom );
			}
			return null;
		}

		internal static Image GetImage( ImageBackgroundStyle imageBackgroundStyle )
		{
			// Default reuses the default-color image, as in the Alpha overload. Unlisted values
			// return null.
			switch ( imageBackgroundStyle )
			{
				case ImageBackgroundStyle.Default:
					return GetImage( EnumImage.ColorDefault );
				case ImageBackgroundStyle.Centered:
					return GetImage( EnumImage.ImageBackgroundCenter );
				case ImageBackgroundStyle.Stretched:
					return GetImage( EnumImage.ImageBackgroundStretched );
				case ImageBackgroundStyle.Tiled:
					return GetImage( EnumImage.ImageBackgroundTiled );
			}
			return null;
		}
		
		internal static Image GetImage( ImageBackgroundOrigin imageBackgroundOrigin )
		{
			// Relative maps to the "Control" origin image and Client maps to the "Self" image. Any
			// other origin returns null.
			switch ( imageBackgroundOrigin )
			{
				case ImageBackgroundOrigin.Relative:
					return GetImage( EnumImage.ImageBackgroundOriginControl );
				case ImageBackgroundOrigin.Form:
					return GetImage( EnumImage.ImageBackgroundOriginForm );
				case ImageBackgroundOrigin.Container:
					return GetImage( EnumImage.ImageBackgroundOriginContainer );
				case ImageBackgroundOrigin.Client:
					return GetImage( EnumImage.ImageBackgroundOriginSelf );
			}
			return null;
		}
		
		internal static Image GetImage( ImageType imageType )
		{
			// None shows the default-color image through EnumImage.NoImage. Only None and File
			// have images.
			switch ( imageType )
			{
				case ImageType.None:
					return GetImage( EnumImage.NoImage );
				case ImageType.File:
					return GetImage( EnumImage.Image );
			}
			return null;
		}

		/// <summary>
		/// GetBoldImage, GetItalicImage, GetUnderlineImage and GetStrikeoutImage share one pattern.
		/// Each maps the three DefaultableBoolean states to that font attribute's icon and returns
		/// null for anything else.
		/// </summary>
		internal static Image GetBoldImage( DefaultableBoolean defaultableBoolean )
		{
			switch ( defaultableBoolean )
			{
				case DefaultableBoolean.Default:
					return GetImage( EnumImage.BoldDefault );
				case DefaultableBoolean.True:
					return GetImage( EnumImage.BoldTrue );
				case DefaultableBoolean.False:
					return GetImage( EnumImage.BoldFalse );
			}
			return null;
		}
		
		internal static Image GetItalicImage( DefaultableBoolean defaultableBoolean )
		{
			switch ( defaultableBoolean )
			{
				case DefaultableBoolean.Default:
					return GetImage( EnumImage.ItalicDefault );
				case DefaultableBoolean.True:
					return GetImage( EnumImage.ItalicTrue );
				case DefaultableBoolean.False:
					return GetImage( EnumImage.ItalicFalse );
			}
			return null;
		}

		internal static Image GetUnderlineImage( DefaultableBoolean defaultableBoolean )
		{
			switch ( defaultableBoolean )
			{
				case DefaultableBoolean.Default:
					return GetImage( EnumImage.UnderlineDefault );
				case DefaultableBoolean.True:
					return GetImage( EnumImage.UnderlineTrue );
				case DefaultableBoolean.False:
					return GetImage( EnumImage.UnderlineFalse );
			}
			return null;
		}

		internal static Image GetStrikeoutImage( DefaultableBoolean defaultableBoolean )
		{
			switch ( defaultableBoolean )
			{
				case DefaultableBoolean.Default:
					return GetImage( EnumImage.StrikeoutDefault );
				case DefaultableBoolean.True:
					return GetImage( EnumImage.StrikeoutTrue );
				case DefaultableBoolean.False:
					return GetImage( EnumImage.StrikeoutFalse );
			}
			return null;
		}

		internal static Image GetRoleTreeImage( string key )
		{
			// The first call triggers loading of every role-tree resource. An unknown key returns
			// null, because the Hashtable indexer yields null and "as" keeps it null.
			return RoleTreeImages[ key ] as Image;
		}

		internal static Image GetImage( GradientAlignment gradientAlignment )
		{
			switch ( gradientAlignment )
			{
				case GradientAlignment.Default:
					return GetImage( EnumImage.GradientAlignmentDefault );
				case GradientAlignment.Element:
					return GetImage( EnumImage.GradientAlignmentElement );
				case GradientAlignment.Form:
					return GetImage( EnumImage.GradientAlignmentForm );
				case GradientAlignment.Container:
					return GetImage( EnumImage.GradientAlignmentContainer );
				case GradientAlignment.Client:
					return GetImage( EnumImage.GradientAlignmentClient );
			}
			return null;
		}

		/// <summary>
		/// Convenience overload that always draws the black border.
		/// </summary>
		internal static void DrawColorBox( UIElementDrawParams drawParams, Color color )
		{
			Utils.DrawColorBox( drawParams, color, true );
		}

		internal static void DrawColorBox( UIElementDrawParams drawParams, Color color, bool drawBorder )
		{
			Graphics graphics = drawParams.Graphics;
			Rectangle colorRect = drawParams.Element.Rect;

			Brush solidBrush = null;

			// We need to get the backColor from the named color collection
			color = GetActualColor( color );
			Image image = null;
			Rectangle imageRect = Rectangle.Empty;
			// The try/finally only exists to dispose the brush. The two early returns leave
			// solidBrush null, so nothing is disposed on those paths.
			try
			{
				// An empty color draws the paint-bucket icon at its own size, centered in the
				// element. For example, a 16x16 icon in a 40x20 rect lands at offset (12,2) from
				// the rect's origin.
				if ( color.IsEmpty )
				{
					image = Utils.GetImage( EnumImage.IconPaintBucket );
					imageRect = new Rectangle( Point.Empty, image.Size );

					DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, colorRect );
					DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, colorRect );
					
					graphics.DrawImage( image, imageRect );
					return;
				}

				if ( color == Color.Transparent )
				{
					image = Utils.GetImage( EnumImage.ColorTransparent );
					imageRect = new Rectangle( Point.Empty, image.Size );

					DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, colorRect );
					DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, colorRect );

					// The transparent image is stretched over the whole element rect.
					graphics.DrawImage( image, colorRect );					
					return;
				}

				// The swatch is inset by 2 pixels on every side. For example, a rect at (0,0)
				// sized 20x16 becomes (2,2) sized 16x12, which leaves a margin around the fill and
				// border.
				colorRect.Width -= 4;
				colorRect.Height -= 4;
				colorRect.Offset( 2, 2 );

				solidBrush = new SolidBrush( color );
				graphics.FillRectangle( solidBrush, colorRect );

				if ( drawBorder )
					graphics.DrawRectangle( Pens.Black, colorRect );
			}
			finally
			{
				if ( solidBrush != null )
					solidBrush.Dispose();
			}
		}

		internal static void DrawCursor( UIElementDrawParams drawParams, CursorType cursorType )
		{
			// CursorType is mapped back to a shared Cursors instance, which is drawn without being
			// disposed.
			Cursor cursor = Utils.GetCursorFromEnum( cursorType );

			Graphics graphics = drawParams.Graphics;
			Rectangle elementRect = drawParams.Element.Rect;

			// Draw Cursor Rect
			// Fill the button area
			graphics.FillRectangle( SystemBrushes.Control, elementRect );

			// DrawRectangle paints one pixel past width and height, so the border rect is reduced
			// by 1 to keep the frame inside the element.
			Rectangle borderRect = new Rectangle( elementRect.X, elementRect.Y, elementRect.Width - 1, elementRect.Height - 1 );
			// Draw Border
			graphics.DrawRectangle( SystemPens.WindowFrame, borderRect );

			// The cursor is drawn over the full element rect, on top of the filled background and
			// the border.
			cursor.Draw( graphics, elementRect );
		}

		/// <summary>
		/// Picks an image from the value and context, then stretches it over the element rect. When
		/// no image is found, nothing is drawn.
		/// </summary>
		internal static void DrawEnumImage( UIElementDrawParams drawParams, Enum enumValue, EnumImageContext context )
		{
			Graphics graphics = drawParams.Graphics;
			Rectangle elementRect = drawParams.Element.Rect;
			Image image = null;
			switch ( context )
			{
				// The four font contexts cast enumValue to DefaultableBoolean, which throws
				// InvalidCastException for any other enum type.
				case EnumImageContext.Bold:
					image = Utils.GetBoldImage( (DefaultableBoolean) enumValue );
					break;
				case EnumImageContext.Italic:
					image = Utils.GetItalicImage( (DefaultableBoolean) enumValue );
					break;
				case EnumImageContext.Underline:
					image = Utils.GetUnderlineImage( (DefaultableBoolean) enumValue );
					break;
				case EnumImageContext.Strikeout:
					image = Utils.GetStrikeoutImage( (DefaultableBoolean) enumValue );
					break;				
				case EnumImageContext.Gradient:
					// Nothing to do here. The shared object itself provides the ValueImage.
					break;
				case EnumImageContext.Hatch:
					// Nothing to do here. The shared object itself provides the ValueImage.
					break;
				// Generic context dispatches on the value's runtime enum type to the matching
				// GetImage overload. An enum type not listed here leaves image null.
				case EnumImageContext.Generic:
					if ( enumValue is Infragistics.Win.AppStyling.Runtime.EnumImage )
						image = Utils.GetImage( (Infragistics.Win.AppStyling.Runtime.EnumImage) enumValue );
					else if ( enumValue is Alpha )
						image = Utils.GetImage( (Alpha) enumValue );
					else if ( enumValue is HAlign )
						image = Utils.GetImage( (HAlign) enumValue );
					else if ( enumValue is VAlign )
						image = Utils.GetImage( (VAlign) enumValue );
					else if ( enumValue is ImageBackgroundStyle )
						image = Utils.GetImage( (ImageBackgroundStyle) enumValue );
					else if ( enumValue is ImageBackgroundOrigin )
						image = Utils.GetImage( (ImageBackgroundOrigin) enumValue );
					else if ( enumValue is ImageType )
						image = Utils.GetImage( (ImageType) enumValue );
					else if ( enumValue is GradientAlignment )
						image = Utils.GetImage( (GradientAlignment) enumValue );
					break;
			}
			if ( image != null )
				graphics.DrawImage( image, elementRect );
		}

		/// <summary>
		/// Draws a preview of a two-color gradient. The Default and None styles show fixed icons
		/// instead of a gradient.
		/// </summary>
		internal static void DrawGradientBox( UIElementDrawParams drawParams, Color color1, Color color2, GradientStyle style )
		{
			Graphics graphics = drawParams.Graphics;
			Rectangle colorRect = drawParams.Element.Rect;

			if ( style == GradientStyle.Default )
			{
				graphics.DrawImage( Utils.GetImage( EnumImage.IconPaintBucketGradient ), colorRect );
				return;
			}
			else if ( style == GradientStyle.None )
			{
				graphics.DrawImage( Utils.GetImage( EnumImage.ColorTransparent ), colorRect );
				return;
			}

			// Same 2-pixel inset as DrawColorBox.
			colorRect.Width -= 4;
			colorRect.Height -= 4;
			colorRect.Offset( 2, 2 );

			AppearanceData appData = new AppearanceData();
			appData.BackColor = GetActualColor( color1 );
			appData.BackColor2 = GetActualColor( color2 );
			// Empty colors fall back to black and white, so the preview still shows a visible
			// gradient when only one end, or neither end, is set.
			if ( appData.BackColor.IsEmpty )
				appData.BackColor = Color.Black;
			if ( appData.BackColor2.IsEmpty )
				appData.BackColor2 = Color.White;
			appData.BackGradientStyle = style;

			// Both rects passed to DrawBackColor are the inset swatch, so the gradient spans
			// exactly the visible box.
			DrawUtility.DrawBackColor( null, graphics, ref appData, colorRect, colorRect, true );
		}

		/// <summary>
		/// Works like DrawGradientBox, but sets BackHatchStyle instead of a gradient style and uses
		/// the hatch paint-bucket icon for Default.
		/// </summary>
		internal static void DrawHatchBox( UIElementDrawParams drawParams, Color color1, Color color2, BackHatchStyle style )
		{
			Graphics graphics = drawParams.Graphics;
			Rectangle colorRect = drawParams.Element.Rect;

			if ( style == BackHatchStyle.Default )
			{
				graphics.DrawImage( Utils.GetImage( EnumImage.IconPaintBucketHatch ), colorRect );
				return;
			}
			else if ( style == BackHatchStyle.None )
			{
				graphics.DrawImage( Utils.GetImage( EnumImage.ColorTransparent ), colorRect );
				return;
			}

			colorRect.Width -= 4;
			colorRect.Height -= 4;
			colorRect.Offset( 2, 2 );

			AppearanceData appData = new AppearanceData();
			appData.BackColor = GetActualColor( color1 );
			appData.BackColor2 = GetActualColor( color2 );
			if ( appData.BackColor.IsEmpty )
				appData.BackColor = Color.Black;
			if ( appData.BackColor2.IsEmpty )
				appData.BackColor2 = Color.White;
			appData.BackHatchStyle = style;
			DrawUtility.DrawBackColor( null, graphics, ref appData, colorRect, colorRect, true );
		}

		#endregion

		#region Forms

		/// <summary>
		/// The new control takes the placeholder's anchor and bounds. Other properties such as
		/// Dock, TabIndex or Name are not copied. The placeholder must have a parent.
		/// </summary>
		internal static void ReplacePlaceHolderControl( Control placeHolder, Control newControl )
		{
			newControl.Anchor = placeHolder.Anchor;
			newControl.SetBounds( placeHolder.Bounds.X, placeHolder.Bounds.Y, placeHolder.Bounds.Width, placeHolder.Bounds.Height );
			
			Control parent = placeHolder.Parent;

			// The new control is added before the placeholder is removed.
			parent.Controls.Add( newControl );
			parent.Controls.Remove( placeHolder );
			// The placeholder is disposed here, so callers must not use it after this call.
			placeHolder.Dispose();
		}

		#endregion

		#region FindForm

		/// <summary>
		/// Starts from the control's own form. While that form implements IOwnedForm, it moves to
		/// the form of its Owner, so the result is the first form up the chain that is not owned.
		/// It returns null if the control is on no form.
		/// </summary>
		internal static Form FindForm( Control control )
		{
			Form findForm = control.FindForm();

			while ( findForm is IOwnedForm)
			{
				IOwnedForm ownedForm = (IOwnedForm) findForm;

				findForm = ownedForm.Owner.FindForm();
			}

			return findForm;
		}

		#endregion

		#region Cursor

		/// <summary>
		/// Maps each CursorType member to the Cursors property of the same name. A value not listed
		/// returns null.
		/// </summary>
		internal static System.Windows.Forms.Cursor GetCursorFromEnum( CursorType cursorType )
		{
			System.Windows.Forms.Cursor cursor = null;
			switch ( cursorType )
			{
				case CursorType.Default:
					cursor = System.Windows.Forms.Cursors.Default;
					break;
				case CursorType.AppStarting:
					cursor = System.Windows.Forms.Cursors.AppStarting;
					break;
				case CursorType.Arrow:
					cursor = System.Windows.Forms.Cursors.Arrow;
					break;
				case CursorType.Cross:
					cursor = System.Windows.Forms.Cursors.Cross;
					break;
				case CursorType.IBeam:
					cursor = System.Windows.Forms.Cursors.IBeam;
					break;
				case CursorType.No:
					cursor = System.Windows.Forms.Cursors.No;
					break;
				case CursorType.SizeAll:
					cursor = System.Windows.Forms.Cursors.SizeAll;
					break;
				case CursorType.SizeNESW:
					cursor = System.Windows.Forms.Cursors.SizeNESW;
					break;
				case CursorType.SizeNS:
					cursor = System.Windows.Forms.Cursors.SizeNS;
					break;
				case CursorType.SizeNWSE:
					cursor = System.Windows.Forms.Cursors.SizeNWSE;
					break;
				case CursorType.SizeWE:
					cursor = System.Windows.Forms.Cursors.SizeWE;
					break;
				case CursorType.UpArrow:
					cursor = System.Windows.Forms.Cursors.UpArrow;
					break;
				case CursorType.WaitCursor:
					cursor = System.Windows.Forms.Cursors.WaitCursor;
					break;
				case CursorType.Help:
					cursor = System.Windows.Forms.Cursors.Help;
					break;
				case CursorType.HSplit:
					cursor = System.Windows.Forms.Cursors.HSplit;
					break;
				case CursorType.VSplit:
					cursor = System.Windows.Forms.Cursors.VSplit;
					break;
				case CursorType.NoMove2D:
					cursor = System.Windows.Forms.Cursors.NoMove2D;
					break;
				case CursorType.NoMoveHoriz:
					cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
					break;
				case CursorType.NoMoveVert:
					cursor = System.Windows.Forms.Cursors.NoMoveVert;
					break;
				case CursorType.PanEast:
					cursor = System.Windows.Forms.Cursors.PanEast;
					break;
				case CursorType.PanNE:
					cursor = System.Windows.Forms.Cursors.PanNE;
					break;
				case CursorType.PanNorth:
					cursor = System.Windows.Forms.Cursors.PanNorth;
					break;
				case CursorType.PanNW:
					cursor = System.Windows.Forms.Cursors.PanNW;
					break;
				case CursorType.PanSE:
					cursor = System.Windows.Forms.Cursors.PanSE;
					break;
				case CursorType.PanSouth:
					cursor = System.Windows.Forms.Cursors.PanSouth;
					break;
				case CursorType.PanSW:
					cursor = System.Windows.Forms.Cursors.PanSW;
					break;
				case CursorType.PanWest:
					cursor = System.Windows.Forms.Cursors.PanWest;
					break;
				case CursorType.Hand:
					cursor = System.Windows.Forms.Cursors.Hand;
					break;
			}
			return cursor;
		}

		#endregion
		
		#region StyleSet

		/// <summary>
		/// Selection order: null when the library is null or has no style sets, then the named
		/// DefaultStyleSet when it is non-empty and exists, otherwise the first style set. For
		/// example, a library with sets "A" and "B" and default "Z" returns "A".
		/// </summary>
		internal static StyleSetSettings GetDefaultStyleSet( ApplicationStyleLibrary applicationStyleLibrary )
		{
			// Return null if there are no StyleSets
			if ( applicationStyleLibrary == null ||
				 applicationStyleLibrary.StyleSets.Count == 0 )
				return null;

			if ( applicationStyleLibrary.DefaultStyleSet != null &&
				 applicationStyleLibrary.DefaultStyleSet.Length > 0 &&
				 applicationStyleLibrary.StyleSets.Exists( applicationStyleLibrary.DefaultStyleSet ) )
				return applicationStyleLibrary.StyleSets[ applicationStyleLibrary.DefaultStyleSet ];

			return applicationStyleLibrary.StyleSets[ 0 ];
		}

		/// <summary>
		/// A null cursor maps to CursorType.Default. Other cursors are looked up in the
		/// reflection-built table.
		/// </summary>
		internal static CursorType GetEnumFromCursor( System.Windows.Forms.Cursor cursor )
		{
			if ( cursor == null )
				return CursorType.Default;

			return (CursorType)CursorsTable[ cursor ];
		}

		#endregion
		
		#region Role

		/// <summary>
		/// Checks the role's runtime type first, then null, then the special string keys from
		/// RoleTree. The all-components key maps to StyleSet; the inbox and Infragistics component
		/// keys map to None. Any other string or object gives Unknown.
		/// </summary>
		internal static RoleExplorerContext GetRoleContext( object role )
		{
			if ( role is RoleNode )
				return RoleExplorerContext.UIRole;
			else if ( role is ComponentRoleInfo )
				return RoleExplorerContext.ComponentRole;
			else if ( role is SharedObjectInfo )
				return RoleExplorerContext.SharedObjectRole;
			else if ( role == null )
				return RoleExplorerContext.None;
			else if ( role is string )
			{
				string str = (string)role;
				if ( str == RoleTree.AllComponentsNodeKey )
					return RoleExplorerContext.StyleSet;
				else if ( str == RoleTree.InboxComponentsNodeKey ||
					str == RoleTree.InfragisticsComponentsNodeKey )
					return RoleExplorerContext.None;
			}
			return RoleExplorerContext.Unknown;
		}

		/// <summary>
		/// Builds a key of the form "RoleTree.&lt;sub&gt;.&lt;name&gt;.png" from the role's
		/// context. Sub and name come from the role object, or, for StyleSet and None, sub is
		/// "Other" and the name is the passed key.
		/// </summary>
		internal static Image GetRoleImage( object role, string key )
		{
			// What are we showing images for
			RoleExplorerContext context = GetRoleContext( role );

			// Construct lookup table key
			string imageKeyPrefix = "RoleTree";
			string imageKeySub = null;
			string imageKeyRole = null;
			const string imageKeySuffix = "png";
			ComponentRoleInfo componentRoleInfo = null;

			// Resource and Unknown leave imageKeyRole null, so the method returns null for them.
			switch ( context )
			{
				case RoleExplorerContext.UIRole:
					imageKeySub = "UIRoles";
					RoleNode roleNode = role as RoleNode;
					imageKeyRole = roleNode.Name;
					break;
				case RoleExplorerContext.ComponentRole:
					imageKeySub = "ComponentRoles";
					componentRoleInfo = role as ComponentRoleInfo;
					imageKeyRole = componentRoleInfo.Name;
					break;
				case RoleExplorerContext.SharedObjectRole:
					imageKeySub = "SharedObjects";
					SharedObjectInfo sharedObjectInfo = role as SharedObjectInfo;
					imageKeyRole = sharedObjectInfo.Name;
					break;
				case RoleExplorerContext.Resource:
					break;
				case RoleExplorerContext.StyleSet:
				case RoleExplorerContext.None:
					imageKeySub = "Other";
					imageKeyRole = key;
					break;
				case RoleExplorerContext.Unknown:
					break;
			}

			Image image = null;
			if ( imageKeyRole != null )
			{
				// For a RoleNode named N, the key is "RoleTree.UIRoles.N.png", which matches the
				// keys stored by the RoleTreeImages getter.
				string imageKey = string.Format( "{0}.{1}.{2}.{3}", imageKeyPrefix, imageKeySub, imageKeyRole, imageKeySuffix );
				image = Utils.GetRoleTreeImage( imageKey );

				// Use component's toolbox image first
				if ( image == null && componentRoleInfo != null )
					image = Utils.GetToolboxBitmap( componentRoleInfo.Type );

				// Fall back to generic node if all else fails
				if ( image == null )
				{
					// The last fallback is the "Default" image of the same sub-folder, for example
					// "RoleTree.SharedObjects.Default.png". If that is also missing, null is
					// returned.
					imageKey = string.Format( "{0}.{1}.{2}.{3}", imageKeyPrefix, imageKeySub, "Default", imageKeySuffix );
					image = Utils.GetRoleTreeImage( imageKey );
				}
			}

			return image;
		}

		internal static Image GetToolboxBitmap( Type type )
		{
			Image image = null;
			// Inherited ToolboxBitmapAttribute instances are included. If several are found, the
			// loop keeps the image from the last one.
			object[] attributes = type.GetCustomAttributes( typeof( System.Drawing.ToolboxBitmapAttribute ), true );

			// We found it as an attribute, by checking the Type of the object
			if ( attributes != null && attributes.Length > 0 )
			{
				foreach ( System.Drawing.ToolboxBitmapAttribute toolboxBitmapAttribute in attributes )
					// Get the toolbox image
					image = toolboxBitmapAttribute.GetImage( type );
			}
			else
			{
				// Try to check the toolbox image by getting the related resource from the assembly name
				string resourceName = type.FullName + ".bmp";
				Stream stream = type.Assembly.GetManifestResourceStream( resourceName );
				if ( stream != null )
					image = Image.FromStream( stream );
			}
			
			// We could not find any
			if ( image == null )
				return null;
			
			// Digg the toolbox image out
			if ( image is Bitmap )
				((Bitmap)image).MakeTransparent();

			// return the image, with or without digged background
			return image;
		}

		private static string[] EmbeddedResourceNames
		{
			get
			{
				// Resource names are read once and then reused for the life of the process.
				if ( embeddedResourceNames == null )
					embeddedResourceNames = typeof( AppStylistSupport ).Module.Assembly.GetManifestResourceNames();
				return embeddedResourceNames;
			}
		}
		
		private static Hashtable RoleTreeImages
		{
			get
			{
				// On first access every role-tree resource is loaded eagerly, not one at a time on
				// request.
				if ( roleTreeImages == null )
				{
					roleTreeImages = new Hashtable();
					foreach ( string resourceName in EmbeddedResourceNames )
					{
						if ( resourceName.StartsWith( "Infragistics.Win.AppStyling.Runtime." ) )
						{
							// A resource such as
							// "Infragistics.Win.AppStyling.Runtime.Graphics.RoleTree.UIRoles.N.png"
							// is trimmed to "Graphics.RoleTree.UIRoles.N.png". It is then stored
							// under "RoleTree.UIRoles.N.png".
							string trimmedName = resourceName.Substring( "Infragistics.Win.AppStyling.Runtime.".Length );
							if ( trimmedName.StartsWith( "Graphics.RoleTree." ) )
							{
								string imageName = trimmedName.Substring( "Graphics.".Length );
								// GetImageFromEmbeddedResource adds "Graphics." back, so the name
								// passed here must not include that prefix.
								roleTreeImages[ imageName ] = Utils.GetImageFromEmbeddedResource( imageName );
							}
						}
					}
				}
				return roleTreeImages;
			}
		}

		#endregion
		
		#region Color

		/// <summary>
		/// Returns the color specified, unless it is empty, in which case, the specified colors underlying RGB
		/// is used to lookup the appropriate named color.
		/// </summary>
		/// <param name="color">The specified color</param>
		/// <returns>The color</returns>
		internal static Color GetActualColor( Color color )
		{
			Color actualColor = Infragistics.Win.AppStyling.NamedColor.GetActualColor( color );
			// A color that NamedColor does not resolve to a non-empty color is returned unchanged.
			// Callers can pass any color without losing it.
			return actualColor.IsEmpty ? color : actualColor;
		}
		#endregion

		#region Enum

		internal static string GetLocalizedDisplayStringForEnum( Enum enumValue )
		{
			// The resource key is the enum type name and member name joined by an underscore. For
			// example, HAlign.Left looks up "HAlign_Left".
			string resourceString = string.Format( "{0}_{1}", enumValue.GetType().Name, enumValue.ToString() );
			return SR.GetString( resourceString );
		}

		#endregion
		
		#region Appearance

		/// <summary>
		/// Resolves named colors in place for nine color properties (back, back2, fore, their
		/// disabled forms, and three border colors). All other fields of the struct are left as
		/// they were.
		/// </summary>
		internal static void GetActualAppearance( ref AppearanceData appData )
		{
			appData.BackColor = GetActualColor( appData.BackColor );
			appData.BackColor2 = GetActualColor( appData.BackColor2 );
			appData.ForeColor = GetActualColor( appData.ForeColor );
			appData.BackColorDisabled = GetActualColor( appData.BackColorDisabled );
			appData.BackColorDisabled2 = GetActualColor( appData.BackColorDisabled2 );
			appData.ForeColorDisabled = GetActualColor( appData.ForeColorDisabled );

			appData.BorderColor = GetActualColor( appData.BorderColor );
			appData.BorderColor3DBase = GetActualColor( appData.BorderColor3DBase );
			appData.BorderColor2 = GetActualColor( appData.BorderColor2 );
		}

		internal static AppearanceBase GetActualAppearance( AppearanceBase appearance )
		{
			if ( appearance == null )
				return null;

			// The appearance is cloned so the caller's object keeps its named colors. Only the
			// clone gets the same nine resolved colors as the ref overload.
			AppearanceBase actualAppearance = (AppearanceBase)appearance.Clone();

			actualAppearance.BackColor = GetActualColor( actualAppearance.BackColor );
			actualAppearance.BackColor2 = GetActualColor( actualAppearance.BackColor2 );
			actualAppearance.ForeColor = GetActualColor( actualAppearance.ForeColor );
			actualAppearance.BackColorDisabled = GetActualColor( actualAppearance.BackColorDisabled );
			actualAppearance.BackColorDisabled2 = GetActualColor( actualAppearance.BackColorDisabled2 );
			actualAppearance.ForeColorDisabled = GetActualColor( actualAppearance.ForeColorDisabled );

			actualAppearance.BorderColor = GetActualColor( actualAppearance.BorderColor );
			actualAppearance.BorderColor3DBase = GetActualColor( actualAppearance.BorderColor3DBase );
			actualAppearance.BorderColor2 = GetActualColor( actualAppearance.BorderColor2 );

			return actualAppearance;
		}

		/// <summary>
		/// BorderColor takes priority. An appearance with both BorderColor and BorderColor3DBase
		/// set gets Solid. Raised is used only when just the 3D base color was set.
		/// </summary>
		internal static UIElementBorderStyle DetermineAppropriatePreviewBorderStyle( AppearanceBase appearance )
		{
			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				return UIElementBorderStyle.Solid;
			else if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
				return UIElementBorderStyle.Raised;
			else
				return UIElementBorderStyle.None;
		}

		#endregion
		
		#region File
		/// <summary>
		/// Appends " (n)" before the extension, starting at 2, until no file with that name exists.
		/// For example, if "Styles.isl" and "Styles (2).isl" exist, the result is "Styles (3).isl".
		/// </summary>
		internal static string GetUniqueFileName( string baseFileName )
		{
			string fileName = baseFileName;
			FileInfo fileInfo = new System.IO.FileInfo( fileName );

			int j = 2;
			while ( fileInfo.Exists )
			{
				// Each candidate is built from baseFileName, not from the previous candidate, so
				// suffixes do not pile up as "(2) (3)".
				fileName = string.Format( "{0} ({1}){2}", 
					baseFileName.Substring( 0, baseFileName.Length - fileInfo.Extension.Length ), 
					j.ToString(), 
					fileInfo.Extension );
				
				fileInfo = new FileInfo( fileName );
				j++;
			}

			return fileName;
		}
		#endregion
		
		#region Data Generation

		internal static Bitmap GeneratePaletteImage( IgPalette igPalette, int height )
		{
			Graphics graphics = null;
			Bitmap img = null;
			try
			{
				int colorRectCount = igPalette.Count;

				// Each swatch is a square of side height, and swatches start 2 pixels apart. For 3
				// colors at height 16, the width is 16*3 + (3*2 - 1) = 53, and the swatches start
				// at x = 0, 18 and 36.
				int width = height * colorRectCount + ( colorRectCount * 2 - 1 );
				img = new Bitmap( width, height );
				graphics = Graphics.FromImage( img );
				// The gaps between swatches stay transparent because the bitmap is cleared to
				// Transparent before drawing.
				graphics.Clear( Color.Transparent );

				int colorRect_Width = height;
				int colorRectIncrementer = colorRect_Width + 2;

				for ( int i = 0; i < colorRectCount; i++ )
				{
					int x = i * colorRectIncrementer;
					Rectangle colorRect = new Rectangle( x, 0, colorRect_Width, height );

					Color color = igPalette[ i ];
					using ( SolidBrush colorBrush = new SolidBrush( color ) )
					{
						graphics.FillRectangle( colorBrush, colorRect );
					}
				}
			}
			finally
			{
				// Only the Graphics object is disposed. The bitmap is returned, and the caller
				// owns it.
				if ( graphics != null )
					graphics.Dispose();
			}

			return img;
		}

		#endregion

		#region ColorCategory

		internal static string GetColorCategoryName( ColorCategory colorCategory )
		{
			string name;
			// IsDefault is tested before IsNone, so a category that reports both gets the
			// localized default name. Other categories use their own Name.
			if ( colorCategory.IsDefault )
				name = SR.GetString( "ColorCategory_Name_Default" );
			else if ( colorCategory.IsNone )
				name = SR.GetString( "ColorCategory_Name_None" );
			else
				name = colorCategory.Name;
			return name;
		}

		#endregion
	}
}
