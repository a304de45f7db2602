/*
 * Lays out the color palette control's child elements for the chosen view style, keeps one cached
 * instance of each child, and runs keyboard focus and Tab navigation among them. On each layout
 * pass, PositionChildElements clears the child list, resets the tab counter and calls one routine
 * per view style. Each routine sizes rectangles from the control's metrics, adds the elements it
 * shows, and numbers them with SetTabIndex in the order it calls it. It then marks the tab order
 * stale, so ChildElementsInTabOrder rebuilds its sorted list of focusable descendants the next
 * time it is read. ProcessKeyDown walks that list on Tab, and the ElementWithFocus setter moves
 * edit mode from the old element to the new one.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
	/// <summary>
	/// Root element of the palette control. It holds one cached instance of each child element kind
	/// and reuses those instances on every layout pass, so state kept inside a child carries over
	/// from one layout to the next.
	/// </summary>
	public class UltraColorPaletteUIElement : ControlUIElementBase
	{
		#region Private Vars

		/// <summary>
		/// Read through UIRole, which fills it on first use when IsEmpty reports that it has not
		/// been set.
		/// </summary>
		private Infragistics.Win.AppStyling.UIRoleCache roleCache;

		/// <summary>
		/// Cached child elements. Each one is created on first access through its matching property
		/// and disposed and set to null in OnDispose.
		/// </summary>
		private GridPaletteUIElement gridPaletteUIElement;
		private ContinuousPaletteUIElement continuousPaletteUIElement;
		private HueSliderUIElement hueSliderUIElement;
		private AlphaSliderUIElement alphaSliderUIElement;
		private ColorPreviewAreaUIElement colorPreviewAreaElement;
		private ColorComponentAreaUIElement colorComponentAreaElement;
		private HexColorEditorAreaUIElement hexColorEditorAreaUIElement;
		private ColorGrabberUIElement colorGrabberUIElement;
		private OptionsButtonUIElement optionsButtonUIElement;
		private CustomPaletteUIElement customPaletteUIElement;
		/// <summary>
		/// Element that has keyboard focus inside the palette. Null means none, and ProcessKeyDown
		/// then leaves Tab alone. Assign it through ElementWithFocus so that edit mode is exited
		/// and entered with the focus change.
		/// </summary>
		private UIElement elementWithFocus;

		/// <summary>
		/// Focusable descendants sorted by tab index. ChildElementsInTabOrder rebuilds this list
		/// only when tabOrderVersion is dirty.
		/// </summary>
		private List<UIElement> childElementsInTabOrder;

		
		/// <summary>
		/// PositionChildElements marks this dirty after each layout and ChildElementsInTabOrder
		/// marks it clean after re-sorting, so the sorted list is rebuilt at most once per layout.
		/// </summary>
		private VersionTracker tabOrderVersion = new VersionTracker( );
		

		/// <summary>
		/// Next tab index to hand out. StartTabIndexing resets it to 0 and each successful
		/// SetTabIndex advances it by one, so indexes follow the order in which the layout routines
		/// call SetTabIndex.
		/// </summary>
		private int currentTabIndex;

		#endregion //Private Vars

		/// <summary>
		/// Creates no children here; the lazy properties build them during the first layout pass.
		/// </summary>
		public UltraColorPaletteUIElement( Control control, IUltraControl ultraControl )
			: base( control, ultraControl )
		{
		}

		#region Overriden Properties

		/// <summary>
		/// The border style always comes from the control's resolved value. The setter throws
		/// NotSupportedException, so the style can only be changed on the control.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.ColorPalette.BorderStyleResolved;
			}
			set
			{
				throw new NotSupportedException( );
			}
		}

		/// <summary>
		/// The control resolves the appearance before the base does. Both calls share the same
		/// appearance and flags by reference, so the base works on what the control's resolution
		/// left behind.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ColorPalette.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Disposes only the children that were actually created and nulls each field, so a later
		/// property read would build a new instance. The base disposal runs after all the children
		/// are released.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.gridPaletteUIElement )
			{
				this.gridPaletteUIElement.Dispose( );
				this.gridPaletteUIElement = null;
			}

			if ( null != this.continuousPaletteUIElement )
			{
				this.continuousPaletteUIElement.Dispose( );
				this.continuousPaletteUIElement = null;
			}

			if ( null != this.hueSliderUIElement )
			{
				this.hueSliderUIElement.Dispose( );
				this.hueSliderUIElement = null;
			}

			if ( null != this.alphaSliderUIElement )
			{
				this.alphaSliderUIElement.Dispose( );
				this.alphaSliderUIElement = null;
			}

			if ( null != this.colorComponentAreaElement )
			{
				this.colorComponentAreaElement.Dispose( );
				this.colorComponentAreaElement = null;
			}

			if ( null != this.colorPreviewAreaElement )
			{
				this.colorPreviewAreaElement.Dispose( );
				this.colorPreviewAreaElement = null;
			}

			if ( null != this.hexColorEditorAreaUIElement )
			{
				this.hexColorEditorAreaUIElement.Dispose( );
				this.hexColorEditorAreaUIElement = null;
			}

			if ( null != this.colorGrabberUIElement )
			{
				this.colorGrabberUIElement.Dispose( );
				this.colorGrabberUIElement = null;
			}

			if ( null != this.optionsButtonUIElement )
			{
				this.optionsButtonUIElement.Dispose( );
				this.optionsButtonUIElement = null;
			}

			if ( null != this.customPaletteUIElement )
			{
				this.customPaletteUIElement.Dispose( );
				this.customPaletteUIElement = null;
			}

			base.OnDispose( );
		}

		/// <summary>
		/// Rebuilds the children for the current view style on every pass. Only elements whose
		/// options are turned on get added, so a hidden part takes no space and no tab index.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Keeps the previous collection in a local and clears the field before the routines
			// below add children through ChildElements.
			UIElementsCollection oldChildElementsCollection = this.childElementsCollection;
			this.childElementsCollection = null;  // prevent lazy creation of elements collection in subsequent code below
			
			UltraColorPalette colorPalette = this.ColorPalette;
			UltraPaletteInfo paletteInfo = colorPalette.PaletteInfo;
			ColorPaletteMetrics metrics = colorPalette.Metrics;

			Rectangle rectInsideBorders = this.RectInsideBorders;

			// If this element's inner rectangle is still empty but the control has a size, the
			// area is rebuilt from the control's bounds at the origin and shrunk by the borders.
			// For example, bounds of 200x150 at (10,20) become (0,0,200,150) before the border
			// adjustment.
			if ( rectInsideBorders.IsEmpty && ! colorPalette.Bounds.IsEmpty )
			{
				rectInsideBorders = colorPalette.Bounds;
				rectInsideBorders.Location = Point.Empty;
				rectInsideBorders = Utilities.AdjustRectangleForBorders( this, rectInsideBorders );
			}

			// Gap between neighbouring children and from the edges. Each layout routine receives
			// this value and combines it with the sizes from the metrics.
			const int padding = 8;

			// We are now auto-indexing child elements' tab order.
			//
			this.StartTabIndexing();

			// Exactly one layout routine runs. A view style not listed here adds no children at
			// all.
			switch (paletteInfo.ViewStyle)
			{
				case ColorPaletteViewStyle.Combined:

					this.PositionChildElementsViewStyleCombined( colorPalette, metrics, rectInsideBorders, padding );

					break;

				case ColorPaletteViewStyle.GridPalette:

					PositionChildElementsViewStyleGridPalette( colorPalette, metrics, rectInsideBorders, padding );

					break;
				
				case ColorPaletteViewStyle.ContinuousPalette:

					PositionChildElementsViewStyleContinuousPalette( colorPalette, metrics, rectInsideBorders, padding );

					break;

				case ColorPaletteViewStyle.Compact:

					PositionChildElementsViewStyleCompact( colorPalette, metrics, rectInsideBorders, padding );

					break;

				case ColorPaletteViewStyle.Minimal:
					
					PositionChildElementsViewStyleMinimal( colorPalette, metrics, rectInsideBorders, padding );

					break;
			}

			// Marks the tab order stale so that the next read of ChildElementsInTabOrder re-sorts
			// using the indexes just assigned.
			this.tabOrderVersion.Dirty();
		}
		#endregion // Overriden Properties

		/// <summary>
		/// Layout: the grid palette sits on the left. The continuous palette is to its right, with
		/// the alpha slider under it and the hue slider beside it. A column to the right stacks the
		/// preview, the hex editor and the component area. A bottom strip holds the custom palette
		/// on the left and the options button and grabber on the right. Tab order: grid,
		/// continuous, alpha, hue, hex, components, custom, options, grabber.
		/// </summary>
		private void PositionChildElementsViewStyleCombined( UltraColorPalette colorPalette, ColorPaletteMetrics metrics, Rectangle rectInsideBorders, int padding )
		{
			Rectangle workingRect = rectInsideBorders;

			// Only Y is offset, so the grid sits flush with the left inner edge and one padding
			// below the top.
			workingRect.Y += padding;

			GridPaletteUIElement gridPaletteElement = this.GridPaletteUIElement;

			Rectangle gridPaletteRect = workingRect;
			gridPaletteRect.Size = metrics.GridPaletteSize;

			// The remaining area starts at the grid's right edge. For example, with an inner X of
			// 0, a width of 400 and a grid 150 wide, the continuous palette starts at X=150 with
			// 250 left.
			workingRect.X = gridPaletteRect.Right;
			workingRect.Width -= gridPaletteRect.Width;

			gridPaletteElement.Rect = gridPaletteRect;

			this.ChildElements.Add( gridPaletteElement );

			this.SetTabIndex( this.gridPaletteUIElement );

			
			Rectangle continuousColorPaletteRect = workingRect;
			continuousColorPaletteRect.Size = colorPalette.Metrics.ContinuousPaletteSize;

			ContinuousPaletteUIElement continuousPaletteElement = this.ContinuousPaletteUIElement;
			// The element is reused across passes, so its hue is refreshed on every layout from
			// the control's current hue, rounded up.
			continuousPaletteElement.Initialize( GetHue() );
			continuousPaletteElement.Rect = continuousColorPaletteRect;

			this.ChildElements.Add( continuousPaletteElement );

			this.SetTabIndex( this.continuousPaletteUIElement );
			

			if ( colorPalette.AllowAlphaResolved )
			{
				// The alpha slider sits one padding below the continuous palette and lines up with
				// its left edge.
				Rectangle alphaTrackBarRect = new Rectangle( continuousColorPaletteRect.X, continuousColorPaletteRect.Bottom + padding, metrics.AlphaTrackBarSize.Width, metrics.AlphaTrackBarSize.Height );

				AlphaSliderUIElement alphaElement = this.AlphaSliderUIElement;
				alphaElement.Rect = alphaTrackBarRect;

				this.ChildElements.Add( alphaElement );

				this.SetTabIndex( this.alphaSliderUIElement );
			}


			// The hue slider sits one padding to the right of the continuous palette and lines up
			// with its top. Its right edge decides where the right-hand column starts.
			Rectangle hueTrackBarRect = new Rectangle( continuousColorPaletteRect.Right + padding, continuousColorPaletteRect.Top, metrics.HueTrackBarSize.Width, metrics.HueTrackBarSize.Height );

			HueSliderUIElement hueSliderElement = this.HueSliderUIElement;
			hueSliderElement.Rect = hueTrackBarRect;

			this.ChildElements.Add( hueSliderElement );

			this.SetTabIndex( this.hueSliderUIElement );

			// The column restarts from the full inner rectangle: 2*padding (16) down and
			// hueTrackBarRect.Right + padding across. Right is an absolute coordinate, so an inner
			// X of 0 and a hue right edge of 300 put the column at X=308.
			workingRect = rectInsideBorders;
			workingRect.Y += 2 * padding;
			workingRect.Height -= padding;
			int tempWidth = hueTrackBarRect.Right + padding;
			workingRect.X += tempWidth;
            workingRect.Width -= tempWidth;


			// Each optional block moves workingRect down by its height plus padding, so the next
			// block stacks beneath it. A skipped block takes no vertical space.
			if ( colorPalette.ShowColorPreviewBoxResolved )
			{
				Rectangle colorPreviewAreaRect = workingRect;
				colorPreviewAreaRect.Size = metrics.ColorPreviewAreaSize;

				ColorPreviewAreaUIElement colorPreviewArea = this.ColorPreviewAreaElement;
				colorPreviewArea.Rect = colorPreviewAreaRect;

				this.ChildElements.Add( colorPreviewArea );

				workingRect.Y += colorPreviewAreaRect.Height + padding;
				workingRect.Height -= colorPreviewAreaRect.Height + padding;
			}

			if ( colorPalette.ShowHexColorTextBoxResolved )
			{
				Rectangle hexColorEditorRect = workingRect;
				hexColorEditorRect.Size = metrics.HexColorEditorAreaSize;

				HexColorEditorAreaUIElement hexColorEditor = this.HexColorEditorAreaElement;
				hexColorEditor.Rect = hexColorEditorRect;

				this.ChildElements.Add( hexColorEditor );

				workingRect.Y += hexColorEditorRect.Height + padding;
				workingRect.Height -= hexColorEditorRect.Height + padding;

				this.SetTabIndex( hexColorEditor );
			}
			

			// The component area is always shown. It is placed wherever the optional blocks above
			// it left workingRect.
			Rectangle colorComponentAreaRect = workingRect;
			colorComponentAreaRect.Size = metrics.ColorComponentAreaSize;
			
			ColorComponentAreaUIElement colorComponentAreaElement = this.ColorComponentAreaElement;
			colorComponentAreaElement.Rect = colorComponentAreaRect;

			this.ChildElements.Add( colorComponentAreaElement );

			workingRect.Y += colorComponentAreaRect.Height + padding;
			workingRect.Height -= colorComponentAreaRect.Height + padding;

			this.SetTabIndex( colorComponentAreaElement );


			// Now position custom colors area and the color grabber/options buttons.
			//
			// Layout the custom colors area on the left part of the control, right below 
			// the grid view.
			//
			Rectangle lowerPart = rectInsideBorders;
			// The strip spans the full inner width, is as tall as the custom palette, and sits
			// flush with the bottom border. Its position comes from the bottom edge, not from
			// where the column above ended.
			lowerPart.Height = metrics.CustomPaletteSize.Height;
			lowerPart.Y = rectInsideBorders.Bottom - lowerPart.Height;
			if( colorPalette.ShowCustomColorsResolved )
			{
				Rectangle customColorsRect = lowerPart;
				customColorsRect.Size = metrics.CustomPaletteSize;

				UIElement customColorsElement = this.CustomPaletteUIElement;
				customColorsElement.Rect = customColorsRect;

				this.ChildElements.Add( customColorsElement );

				this.SetTabIndex( customColorsElement );
			}

			// Layout the color grabber/options buttons from the right of the control.
			//
			lowerPart.Width -= padding;

			// The button is right-aligned in the strip after the padding trim and centred
			// vertically. The strip then narrows by the button width plus padding, so the grabber
			// lands just to its left.
			if( colorPalette.ShowOptionsButtonResolved )
			{
				Rectangle optionsBtnRect = lowerPart;
				optionsBtnRect.Size = metrics.OptionsButtonSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref optionsBtnRect, lowerPart );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref optionsBtnRect, lowerPart );

				UIElement optionsBtnElement = this.OptionsButtonUIElement;
				optionsBtnElement.Rect = optionsBtnRect;

				this.ChildElements.Add( optionsBtnElement );

				lowerPart.Width -= optionsBtnRect.Width + padding;

				this.SetTabIndex( optionsBtnElement );
			}

			// The grabber is right-aligned in what remains of the strip. That is the full trimmed
			// strip when the options button is hidden.
			if( colorPalette.ShowColorGrabberResolved )
			{
				Rectangle colorGrabberRect = lowerPart;
				colorGrabberRect.Size = metrics.ColorGrabberSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref colorGrabberRect, lowerPart );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref colorGrabberRect, lowerPart );

				UIElement colorGrabberElement = this.ColorGrabberUIElement;
				colorGrabberElement.Rect = colorGrabberRect;

				this.ChildElements.Add( colorGrabberElement );

				this.SetTabIndex( colorGrabberElement );
			}
		}

		/// <summary>
		/// Layout: the same as the combined style without the grid palette. The continuous palette
		/// is inset by one padding on both axes, and the hue slider and right-hand column follow it
		/// in the same way. Tab order: continuous, alpha, hue, hex, components, custom, options,
		/// grabber.
		/// </summary>
		private void PositionChildElementsViewStyleContinuousPalette( UltraColorPalette colorPalette, ColorPaletteMetrics metrics, Rectangle rectInsideBorders, int padding )
		{
			Rectangle workingRect = rectInsideBorders;
			// Unlike the combined style, X is inset too, because no grid occupies the left edge.
			workingRect.X += padding;
			workingRect.Y += padding;

			Rectangle continuousColorPaletteRect = workingRect;
			continuousColorPaletteRect.Size = colorPalette.Metrics.ContinuousPaletteSize;

			ContinuousPaletteUIElement continuousPaletteElement = this.ContinuousPaletteUIElement;
			continuousPaletteElement.Initialize( GetHue() );
			continuousPaletteElement.Rect = continuousColorPaletteRect;

			this.ChildElements.Add( continuousPaletteElement );

			this.SetTabIndex( this.continuousPaletteUIElement );
			

			if ( colorPalette.AllowAlphaResolved )
			{
				Rectangle alphaTrackBarRect = 
					new Rectangle( continuousColorPaletteRect.X, continuousColorPaletteRect.Bottom + padding, metrics.AlphaTrackBarSize.Width, metrics.AlphaTrackBarSize.Height );

				AlphaSliderUIElement alphaElement = this.AlphaSliderUIElement;
				alphaElement.Rect = alphaTrackBarRect;

				this.ChildElements.Add( alphaElement );

				this.SetTabIndex( this.alphaSliderUIElement );
			}


			Rectangle hueTrackBarRect = 
				new Rectangle( continuousColorPaletteRect.Right + padding, continuousColorPaletteRect.Top, metrics.HueTrackBarSize.Width, metrics.HueTrackBarSize.Height );

			HueSliderUIElement hueSliderElement = this.HueSliderUIElement;
			hueSliderElement.Rect = hueTrackBarRect;

			this.ChildElements.Add( hueSliderElement );

			this.SetTabIndex( this.hueSliderUIElement );

			// As in the combined style, the column's X comes from the hue slider's absolute right
			// edge plus padding. With the palette inset by padding, the column shifts right by
			// that amount too.
			workingRect = rectInsideBorders;
			workingRect.Y += 2 * padding;
			workingRect.Height -= padding;
			int tempWidth = hueTrackBarRect.Right + padding;
			workingRect.X += tempWidth;
            workingRect.Width -= tempWidth;


			if ( colorPalette.ShowColorPreviewBoxResolved )
			{
				Rectangle colorPreviewAreaRect = workingRect;
				colorPreviewAreaRect.Size = metrics.ColorPreviewAreaSize;

				ColorPreviewAreaUIElement colorPreviewArea = this.ColorPreviewAreaElement;
				colorPreviewArea.Rect = colorPreviewAreaRect;

				this.ChildElements.Add( colorPreviewArea );

				workingRect.Y += colorPreviewAreaRect.Height + padding;
				workingRect.Height -= colorPreviewAreaRect.Height + padding;
			}

			if ( colorPalette.ShowHexColorTextBoxResolved )
			{
				Rectangle hexColorEditorRect = workingRect;
				hexColorEditorRect.Size = metrics.HexColorEditorAreaSize;

				HexColorEditorAreaUIElement hexColorEditor = this.HexColorEditorAreaElement;
				hexColorEditor.Rect = hexColorEditorRect;

				this.ChildElements.Add( hexColorEditor );

				workingRect.Y += hexColorEditorRect.Height + padding;
				workingRect.Height -= hexColorEditorRect.Height + padding;

				this.SetTabIndex( hexColorEditor );
			}
			

			Rectangle colorComponentAreaRect = workingRect;
			colorComponentAreaRect.Size = metrics.ColorComponentAreaSize;
			
			ColorComponentAreaUIElement colorComponentAreaElement = this.ColorComponentAreaElement;
			colorComponentAreaElement.Rect = colorComponentAreaRect;

			this.ChildElements.Add( colorComponentAreaElement );

			workingRect.Y += colorComponentAreaRect.Height + padding;
			workingRect.Height -= colorComponentAreaRect.Height + padding;

			this.SetTabIndex( colorComponentAreaElement );

			//
			// Now position custom colors area and the color grabber/options buttons.
			//
			// Layout the custom colors area on the left part of the control, right below 
			// the grid view.
			//
			Rectangle lowerPart = rectInsideBorders;
			// The bottom strip is placed from the inner bottom edge, independent of the column
			// above.
			lowerPart.Height = metrics.CustomPaletteSize.Height;
			lowerPart.Y = rectInsideBorders.Bottom - lowerPart.Height;
			if( colorPalette.ShowCustomColorsResolved )
			{
				Rectangle customColorsRect = lowerPart;
				customColorsRect.Size = metrics.CustomPaletteSize;

				UIElement customColorsElement = this.CustomPaletteUIElement;
				customColorsElement.Rect = customColorsRect;

				this.ChildElements.Add( customColorsElement );

				this.SetTabIndex( customColorsElement );
			}

			// Layout the color grabber/options buttons from the right of the control.
			//
			lowerPart.Width -= padding;

			// The options button is right-aligned and vertically centred, then the strip narrows
			// so the grabber sits to its left.
			if( colorPalette.ShowOptionsButtonResolved )
			{
				Rectangle optionsBtnRect = lowerPart;
				optionsBtnRect.Size = metrics.OptionsButtonSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref optionsBtnRect, lowerPart );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref optionsBtnRect, lowerPart );

				UIElement optionsBtnElement = this.OptionsButtonUIElement;
				optionsBtnElement.Rect = optionsBtnRect;

				this.ChildElements.Add( optionsBtnElement );

				lowerPart.Width -= optionsBtnRect.Width + padding;

				this.SetTabIndex( optionsBtnElement );
			}

			if( colorPalette.ShowColorGrabberResolved )
			{
				Rectangle colorGrabberRect = lowerPart;
				colorGrabberRect.Size = metrics.ColorGrabberSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref colorGrabberRect, lowerPart );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref colorGrabberRect, lowerPart );

				UIElement colorGrabberElement = this.ColorGrabberUIElement;
				colorGrabberElement.Rect = colorGrabberRect;

				this.ChildElements.Add( colorGrabberElement );

				this.SetTabIndex( colorGrabberElement );
			}
		}

		/// <summary>
		/// Layout: a top row holds the preview, hex editor and grabber from left to right. The grid
		/// palette goes below the tallest of them, and the custom palette is anchored to the
		/// bottom-left. Tab order: hex, grabber, grid, custom.
		/// </summary>
		private void PositionChildElementsViewStyleGridPalette( UltraColorPalette colorPalette, ColorPaletteMetrics metrics, Rectangle rectInsideBorders, int padding )
		{
			Rectangle workingRect = rectInsideBorders;

			// Height of the top row including its padding. It stays 0 when nothing is shown in the
			// row, and the grid then starts at the top of the inner rectangle.
			int ceiling = 0;

			workingRect.Y += padding;
			workingRect.Height -= padding;

			if ( colorPalette.ShowColorPreviewBoxResolved )
			{
				Rectangle colorPreviewAreaRect = workingRect;
				colorPreviewAreaRect.X += padding;
				colorPreviewAreaRect.Size = metrics.ColorPreviewAreaSize;

				ColorPreviewAreaUIElement colorPreviewArea = this.ColorPreviewAreaElement;
				colorPreviewArea.Rect = colorPreviewAreaRect;

				this.ChildElements.Add( colorPreviewArea );

				// The preview was inset by padding on its left, so the row advances by its width
				// plus 2*padding. That leaves a padding gap on each side of it.
				workingRect.X += colorPreviewAreaRect.Width + 2 * padding;
				workingRect.Width -= colorPreviewAreaRect.Width + 2 * padding;

				ceiling = Math.Max( ceiling, colorPreviewAreaRect.Height + padding );
			}
			else
			{
				// With no preview, only the left inset is applied before the hex editor.
				workingRect.X += padding;
				workingRect.Width -= padding;
			}

			if ( colorPalette.ShowHexColorTextBoxResolved )
			{
				Rectangle hexColorEditorRect = workingRect;
				hexColorEditorRect.Size = metrics.HexColorEditorAreaSize;

				HexColorEditorAreaUIElement hexColorEditor = this.HexColorEditorAreaElement;
				hexColorEditor.Rect = hexColorEditorRect;

				this.ChildElements.Add( hexColorEditor );

				workingRect.X += hexColorEditorRect.Width + padding;
				workingRect.Width -= hexColorEditorRect.Width + padding;

				ceiling = Math.Max( ceiling, hexColorEditorRect.Height + padding );

				this.SetTabIndex( hexColorEditor );
			}

			if ( colorPalette.ShowColorGrabberResolved )
			{
				Rectangle colorGrabberRect = workingRect;
				colorGrabberRect.Size = metrics.ColorGrabberSize;
				// The grabber is right-aligned with a padding gap. For example, a
				// workingRect.Right of 400 and a grabber width of 24 give X=368.
				colorGrabberRect.X = workingRect.Right - ( colorGrabberRect.Width + padding );

				UIElement colorGrabberElement = this.ColorGrabberUIElement;
				colorGrabberElement.Rect = colorGrabberRect;

				this.ChildElements.Add( colorGrabberElement );

				ceiling = Math.Max( ceiling, colorGrabberRect.Height + padding );

				this.SetTabIndex( colorGrabberElement );
			}

			// Starts again from the full inner rectangle and drops below the top row. For example,
			// a 40-high preview gives a ceiling of 48.
			workingRect = rectInsideBorders;
			workingRect.Y += ceiling;
			workingRect.Height -= ceiling;

			GridPaletteUIElement gridPaletteElement = this.GridPaletteUIElement;

			Rectangle gridPaletteRect = workingRect;
			gridPaletteRect.Size = metrics.GridPaletteSize;

			gridPaletteElement.Rect = gridPaletteRect;

			this.ChildElements.Add( gridPaletteElement );

			workingRect.Y = gridPaletteRect.Bottom;
			workingRect.Height -= rectInsideBorders.Bottom - gridPaletteRect.Bottom;

			this.SetTabIndex( this.gridPaletteUIElement );

			if( colorPalette.ShowCustomColorsResolved )
			{
				// The custom palette aligns to the bottom-left of the whole inner rectangle rather
				// than directly under the grid.
				Rectangle lowerPart = rectInsideBorders;
				Rectangle customColorsRect = lowerPart;
				customColorsRect.Size = metrics.CustomPaletteSize;
				DrawUtility.AdjustHAlign( HAlign.Left, ref customColorsRect, lowerPart );
				DrawUtility.AdjustVAlign( VAlign.Bottom, ref customColorsRect, lowerPart );

				UIElement customColorsElement = this.CustomPaletteUIElement;
				customColorsElement.Rect = customColorsRect;

				this.ChildElements.Add( customColorsElement );

				this.SetTabIndex( customColorsElement );
			}
		}

		/// <summary>
		/// Layout: the continuous palette sits at the top-left with no inset. To its right, a
		/// column shows the preview at the top, the options button and grabber at the column's
		/// top-right, the hex editor below them, the hue slider below the preview and the alpha
		/// slider under the hue slider. The component area sits to the right of the hue slider. Tab
		/// order: continuous, options, grabber, hex, hue, alpha, components.
		/// </summary>
		private void PositionChildElementsViewStyleCompact( UltraColorPalette colorPalette, ColorPaletteMetrics metrics, Rectangle rectInsideBorders, int padding )
		{
			Rectangle workingRect = rectInsideBorders;
			Rectangle continuousColorPaletteRect = workingRect;
			continuousColorPaletteRect.Size = colorPalette.Metrics.ContinuousPaletteSize;

			ContinuousPaletteUIElement continuousPaletteElement = this.ContinuousPaletteUIElement;
			continuousPaletteElement.Initialize( GetHue() );
			continuousPaletteElement.Rect = continuousColorPaletteRect;

			this.ChildElements.Add( continuousPaletteElement );

			this.SetTabIndex( this.continuousPaletteUIElement );

			workingRect.X += continuousColorPaletteRect.Width + padding;
			workingRect.Width -= continuousColorPaletteRect.Width + padding;

			workingRect.Y += padding;
			workingRect.Height -= padding;

			// The preview rectangle is computed even when the preview is hidden, because its
			// height also pushes the hue slider down further below.
			Rectangle colorPreviewAreaRect = workingRect;
			colorPreviewAreaRect.Size = metrics.ColorPreviewAreaSize;

			if ( colorPalette.ShowColorPreviewBoxResolved )
			{
				ColorPreviewAreaUIElement colorPreviewArea = this.ColorPreviewAreaElement;
				colorPreviewArea.Rect = colorPreviewAreaRect;

				this.ChildElements.Add( colorPreviewArea );
			}

			// This rectangle serves as the working column, narrowed to the hue slider's width. The
			// buttons and the hex editor are aligned inside it.
			Rectangle hueTrackBarRect = workingRect;
			hueTrackBarRect.Width = metrics.HueTrackBarSize.Width;

			// Position the options button above the hue bar area on the right.
			//
			Rectangle optionsBtnRect = hueTrackBarRect;
			// Tracks the lowest bottom edge of the buttons, less one, so the hex editor can sit
			// one padding below the lower of them.
			int ceiling = hueTrackBarRect.Top;
			if( colorPalette.ShowOptionsButtonResolved )
			{
				optionsBtnRect.Size = metrics.OptionsButtonSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref optionsBtnRect, hueTrackBarRect );
				DrawUtility.AdjustVAlign( VAlign.Top, ref optionsBtnRect, hueTrackBarRect );

				UIElement optionsButtonElement = this.OptionsButtonUIElement;
				optionsButtonElement.Rect = optionsBtnRect;

				this.ChildElements.Add( optionsButtonElement );

				this.SetTabIndex( optionsButtonElement );

				ceiling = Math.Max( ceiling, optionsBtnRect.Bottom - 1 );

				// Narrows the column so the grabber, also right-aligned, lands to the left of the
				// options button.
				hueTrackBarRect.Width -= optionsBtnRect.Width + padding;
			}

			// Position the color grabber below the options button.
			//
			if( colorPalette.ShowColorGrabberResolved )
			{
				Rectangle colorGrabberRect = hueTrackBarRect;
				colorGrabberRect.Size = metrics.ColorGrabberSize;
				DrawUtility.AdjustHAlign( HAlign.Right, ref colorGrabberRect, hueTrackBarRect );
				DrawUtility.AdjustVAlign( VAlign.Top, ref colorGrabberRect, hueTrackBarRect );

				UIElement colorGrabberElement = this.ColorGrabberUIElement;
				colorGrabberElement.Rect = colorGrabberRect;

				this.ChildElements.Add( colorGrabberElement );

				this.SetTabIndex( colorGrabberElement );

				ceiling = Math.Max( ceiling, colorGrabberRect.Bottom - 1 );
			}

			Rectangle hexColorEditorRect = hueTrackBarRect;
			hexColorEditorRect.Size = metrics.HexColorEditorAreaSize;
			DrawUtility.AdjustHAlign( HAlign.Right, ref hexColorEditorRect, hueTrackBarRect );
			// For example, a column top of 8 and a 20-high options button give a bottom of 28, a
			// ceiling of 27 and a hex editor Y of 35.
			hexColorEditorRect.Y = ceiling + padding;
			
			if ( colorPalette.ShowHexColorTextBoxResolved )
			{
				HexColorEditorAreaUIElement hexColorEditor = this.HexColorEditorAreaElement;
				hexColorEditor.Rect = hexColorEditorRect;

				this.ChildElements.Add( hexColorEditor );

				this.SetTabIndex( hexColorEditor );
			}

			// The hue slider always drops by the preview's height plus padding, whether or not the
			// preview is shown.
			hueTrackBarRect.Y += colorPreviewAreaRect.Height + padding;
			hueTrackBarRect.Height -= colorPreviewAreaRect.Height + padding;

			Rectangle hueCursorRect = hueTrackBarRect;
			hueCursorRect.Size = metrics.HueTrackBarSize;

			HueSliderUIElement hueSliderElement = this.HueSliderUIElement;
			hueSliderElement.Rect = hueCursorRect;

			this.ChildElements.Add( hueSliderElement );

			this.SetTabIndex( this.hueSliderUIElement );

			// The alpha slider starts one padding below the hue slider. The -1 follows the same
			// Bottom - 1 convention used for ceiling.
			hueTrackBarRect.Y = hueCursorRect.Bottom - 1 + padding;

			if ( colorPalette.AllowAlphaResolved )
			{
				Rectangle alphaCursorRect = hueTrackBarRect;
				alphaCursorRect.Size = metrics.AlphaTrackBarSize;

				AlphaSliderUIElement alphaElement = this.AlphaSliderUIElement;
				alphaElement.Rect = alphaCursorRect;

				this.ChildElements.Add( alphaElement );

				this.SetTabIndex( this.alphaSliderUIElement );
			}


			// The component area is placed one padding below the top and one padding to the right
			// of the hue slider.
			Rectangle colorComponentAreaRect = RectInsideBorders;
			colorComponentAreaRect.Size = metrics.ColorComponentAreaSize;
			colorComponentAreaRect.Y += padding;
			colorComponentAreaRect.X = hueCursorRect.Right + padding;

			ColorComponentAreaUIElement colorComponentAreaElement = ColorComponentAreaElement;
			colorComponentAreaElement.Rect = colorComponentAreaRect;

			this.ChildElements.Add( colorComponentAreaElement );

			this.SetTabIndex( colorComponentAreaElement );
		}

		/// <summary>
		/// Layout: a row from left to right holds the continuous palette, the hue slider and the
		/// optional alpha slider. It is followed by a column with the preview, the hex editor and
		/// the grabber, which sits at the column's bottom-right. Tab order: continuous, hue, alpha,
		/// hex, grabber.
		/// </summary>
		private void PositionChildElementsViewStyleMinimal( UltraColorPalette colorPalette, ColorPaletteMetrics metrics, Rectangle rectInsideBorders, int padding )
		{
			Rectangle workingRect = rectInsideBorders;
			// Trims padding off the right and bottom so the grabber, aligned to the bottom-right,
			// keeps a gap from the border.
			workingRect.Height -= padding;
			workingRect.Width -= padding;

			Rectangle continuousColorPaletteRect = workingRect;
			continuousColorPaletteRect.Size = colorPalette.Metrics.ContinuousPaletteSize;

			ContinuousPaletteUIElement continuousPaletteElement = this.ContinuousPaletteUIElement;
			continuousPaletteElement.Initialize( GetHue() );
			continuousPaletteElement.Rect = continuousColorPaletteRect;

			this.ChildElements.Add( continuousPaletteElement );

			this.SetTabIndex( this.continuousPaletteUIElement );

			workingRect.X += continuousColorPaletteRect.Width + padding;
			workingRect.Width -= continuousColorPaletteRect.Width + padding;


			Rectangle hueTrackBarRect = workingRect;
			hueTrackBarRect.Size = metrics.HueTrackBarSize;

			HueSliderUIElement hueSliderElement = this.HueSliderUIElement;
			hueSliderElement.Rect = hueTrackBarRect;

			this.ChildElements.Add( hueSliderElement );

			this.SetTabIndex( this.hueSliderUIElement );

			workingRect.X += hueTrackBarRect.Width + padding;
			workingRect.Width -= hueTrackBarRect.Width + padding;


			// When alpha is off, the column starts directly one padding after the hue slider.
			if ( colorPalette.AllowAlphaResolved )
			{
				Rectangle alphaCursorRect = workingRect;
				alphaCursorRect.Size = metrics.AlphaTrackBarSize;

				AlphaSliderUIElement alphaElement = this.AlphaSliderUIElement;
				alphaElement.Rect = alphaCursorRect;

				this.ChildElements.Add( alphaElement );

				this.SetTabIndex( this.alphaSliderUIElement );

				workingRect.X += alphaCursorRect.Width + padding;
				workingRect.Width -= alphaCursorRect.Width + padding;
			}


			// Only the column is pushed down by padding; the palette and sliders stay at the top
			// of the inner rectangle.
			workingRect.Y += padding;
			workingRect.Height -= padding;

			if ( colorPalette.ShowColorPreviewBoxResolved )
			{
				Rectangle colorPreviewAreaRect = workingRect;
				colorPreviewAreaRect.Size = metrics.ColorPreviewAreaSize;

				ColorPreviewAreaUIElement colorPreviewArea = this.ColorPreviewAreaElement;
				colorPreviewArea.Rect = colorPreviewAreaRect;

				this.ChildElements.Add( colorPreviewArea );

				workingRect.Y += colorPreviewAreaRect.Height + padding;
				workingRect.Height -= colorPreviewAreaRect.Height + padding;
			}

			if ( colorPalette.ShowHexColorTextBoxResolved )
			{
				Rectangle hexColorEditorRect = workingRect;
				hexColorEditorRect.Size = metrics.HexColorEditorAreaSize;

				HexColorEditorAreaUIElement hexColorEditor = this.HexColorEditorAreaElement;
				hexColorEditor.Rect = hexColorEditorRect;

				this.ChildElements.Add( hexColorEditor );

				workingRect.Y += hexColorEditorRect.Height + padding;
				workingRect.Height -= hexColorEditorRect.Height + padding;

				this.SetTabIndex( hexColorEditor );
			}

			if ( colorPalette.ShowColorGrabberResolved )
			{
				Rectangle colorGrabberRect = workingRect;
				colorGrabberRect.Size = metrics.ColorGrabberSize;
				// Aligns the grabber to the bottom-right of whatever height the preview and hex
				// editor left in the column.
				DrawUtility.AdjustHAlign( HAlign.Right, ref colorGrabberRect, workingRect );
				DrawUtility.AdjustVAlign( VAlign.Bottom, ref colorGrabberRect, workingRect );

				UIElement colorGrabberElement = ColorGrabberUIElement;
				colorGrabberElement.Rect = colorGrabberRect;

				this.ChildElements.Add( colorGrabberElement );

				this.SetTabIndex( colorGrabberElement );
			}
		}

		/// <summary>
		/// The base processes the key first. Tab and Shift+Tab then cycle focus through the sorted
		/// list and wrap at both ends, but only when an element already has focus. For example,
		/// with 5 entries, Tab from index 4 goes to 0 and Shift+Tab from 0 goes to 4. If the
		/// focused element is not in the list, IndexOf gives -1, so Tab picks the first entry and
		/// Shift+Tab the last.
		/// </summary>
		public override void ProcessKeyDown( KeyEventArgs e )
		{
			base.ProcessKeyDown( e );
			
			if ( null != this.elementWithFocus && e.KeyCode == Keys.Tab )
			{
				bool moveForward = ! e.Shift;

				int index = this.ChildElementsInTabOrder.IndexOf( this.elementWithFocus );

				int nextIndex;

				if ( moveForward )
				{
					nextIndex = index + 1;

					if ( nextIndex >= this.ChildElementsInTabOrder.Count )
						nextIndex = 0;
				}
				else
				{
					nextIndex = index - 1;

					if ( nextIndex < 0 )
						nextIndex = this.ChildElementsInTabOrder.Count - 1;
				}

				UIElement nextElement = this.ChildElementsInTabOrder[nextIndex] ;

				// Assigning through the property moves edit mode from the old element to the new
				// one.
				this.ElementWithFocus = nextElement;

				// Marks the Tab key as used by the palette.
				e.Handled = true;
			}
		}

		/// <summary>
		/// While the grabber holds mouse capture, losing focus does not end the capture. Every
		/// other element follows the base rule.
		/// </summary>
		internal override bool TerminateCaptureOnLostFocus
		{
			get
			{
				if ( this.ElementWithMouseCapture is ColorGrabberUIElement )
					return false;

				return base.TerminateCaptureOnLostFocus;
			}
		}

		/// <summary>
		/// Only the grabber overrides this; all other elements keep the base behaviour.
		/// </summary>
		internal override bool TerminateCaptureOnMouseUp
		{
			get
			{
				// We don't want the mouse up to release mouse capture otherwise user will have to
				// mouse down again to resume the grabbing.
				// 
				if ( this.ElementWithMouseCapture is ColorGrabberUIElement )
					return false;

				return base.TerminateCaptureOnMouseUp;
			}
		}

        #region TextRenderingMode
        /// <summary>
        /// A Default setting resolves to GDI for this control; any explicit setting passes through
        /// unchanged.
        /// </summary>
        internal override TextRenderingMode TextRenderingMode
        {
            get
            {
                TextRenderingMode textRenderingMode = base.TextRenderingMode;

                if ( TextRenderingMode.Default == textRenderingMode )
                    return TextRenderingMode.GDI;

                return textRenderingMode;
            }
        } 
        #endregion // TextRenderingMode

		#region UIRole

		/// <summary>
		/// Builds the role cache on first access under the role name "UltraColorPalette" and reuses
		/// it after that.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if ( this.roleCache.IsEmpty )
					this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache( this, "UltraColorPalette" );

				return this.roleCache.Role;
			}
		}

		#endregion // UIRole

		#region ChildElements

		#region AlphaSliderUIElement

		/// <summary>
		/// Created once and reused; its position comes from the layout routines.
		/// </summary>
		private AlphaSliderUIElement AlphaSliderUIElement
		{
			get
			{
				// lazy create
				if ( null == this.alphaSliderUIElement )
				{
					this.alphaSliderUIElement = new AlphaSliderUIElement( this );
				}
				return this.alphaSliderUIElement;
			}
		}

		#endregion // AlphaSliderUIElement
		
		#region ColorComponentAreaUIElement

		/// <summary>
		/// Unlike the other children, this one is rebuilt when the control's current color
		/// components differ from those it was built with, and the old instance is disposed first.
		/// Because every layout reads this property, a change of components takes effect on the
		/// next layout.
		/// </summary>
		private ColorComponentAreaUIElement ColorComponentAreaElement
		{
            get
            {
                // We need to recreate the component area if the comp colors changed
				//
				ColorComponent[ ] colorComponents = this.ColorPalette.CurrentColorComponents;

				if ( null == this.colorComponentAreaElement )
					this.colorComponentAreaElement = new ColorComponentAreaUIElement( this, colorComponents );
				else if ( !this.colorComponentAreaElement.AreSameColorComponents( colorComponents ) )
				{
					this.colorComponentAreaElement.Dispose( );
					this.colorComponentAreaElement = new ColorComponentAreaUIElement( this, colorComponents );
				}


				return this.colorComponentAreaElement;
			}
		}

		#endregion // ColorComponentAreaUIElement

		#region ColorPreviewAreaUIElement
				
		private ColorPreviewAreaUIElement ColorPreviewAreaElement
		{
			get
			{
				// lazy create
				if ( null == this.colorPreviewAreaElement )
				{
					this.colorPreviewAreaElement = new ColorPreviewAreaUIElement( this );
				}
				return this.colorPreviewAreaElement;
			}
		}

		#endregion // ColorPreviewAreaUIElement

        #region ContinuousPaletteUIElement

        /// <summary>
        /// Built with the hue at creation time. The layout routines call Initialize on each pass to
        /// keep the hue current.
        /// </summary>
        private ContinuousPaletteUIElement ContinuousPaletteUIElement
		{
			get
			{
				// lazy create
				if ( null == this.continuousPaletteUIElement )
				{
					this.continuousPaletteUIElement = new ContinuousPaletteUIElement( this, this.GetHue() );
				}
				return this.continuousPaletteUIElement;
			}
		}

		#endregion // ContinuousPaletteUIElement

		#region ChildElementsInTabOrder

		/// <summary>
		/// The list is allocated once, sized to the direct child count at that moment. When the
		/// order is dirty, it is cleared, refilled with focusable descendants depth-first, sorted
		/// by tab index and marked clean. List.Sort is not stable, so elements that share an index
		/// can come out in any order relative to each other.
		/// </summary>
		private List<UIElement> ChildElementsInTabOrder
		{
			get
			{
				if ( null == this.childElementsInTabOrder )
				{
					this.childElementsInTabOrder = new List<UIElement>( this.ChildElements.Count);
				}

				if ( this.tabOrderVersion.IsDirty )
				{
					this.childElementsInTabOrder.Clear();

					GetAllFocusableDescendantElements( this.childElementsInTabOrder, this );

					this.childElementsInTabOrder.Sort( new Comparison<UIElement>( this.ChildElementTabOrderComparison ) );

					this.tabOrderVersion.Clean();
				}

				return this.childElementsInTabOrder;
			}
		}

		/// <summary>
		/// Orders elements by resolved tab index, ascending. Elements indexed 3, 0 and 1 in tree
		/// order end up as 0, 1, 3.
		/// </summary>
		private int ChildElementTabOrderComparison( UIElement element1, UIElement element2 )
		{
			decimal tabIndex1 = GetTabIndex( element1 );
			decimal tabIndex2 = GetTabIndex( element2 );

            return tabIndex1.CompareTo( tabIndex2 );
		}

		#endregion // ChildElementsInTabOrder

		#region GridPaletteUIElement

		/// <summary>
		/// Internal, unlike the other child properties, so code outside this class can reach the
		/// grid element; it is created on first access.
		/// </summary>
		internal GridPaletteUIElement GridPaletteUIElement
		{
			get
			{
				// lazy create
				if ( null == this.gridPaletteUIElement )
				{
					this.gridPaletteUIElement = new GridPaletteUIElement( this );
				}
				return this.gridPaletteUIElement;
			}
		}

		#endregion // GridPaletteUIElement

		#region HexColorEditorAreaUIElement

		private HexColorEditorAreaUIElement HexColorEditorAreaElement
		{
			get
			{
				// lazy create
				if ( null == this.hexColorEditorAreaUIElement )
				{
					this.hexColorEditorAreaUIElement = new HexColorEditorAreaUIElement( this );
				}
				return this.hexColorEditorAreaUIElement;
			}
		}

		#endregion // HexColorEditorAreaUIElement
		
		#region HueSliderUIElement

		private HueSliderUIElement HueSliderUIElement
		{
			get
			{
				if ( null == this.hueSliderUIElement )
				{
					this.hueSliderUIElement = new HueSliderUIElement(this);
				}
				return this.hueSliderUIElement;
			}
		}

		#endregion // HueSliderUIElement

		#endregion // ChildElements

		#region Properties

		#region ColorPalette
		/// <summary>
		/// An as-cast: this is null when the hosting control is not an UltraColorPalette. Every
		/// member here that reads the palette dereferences the result directly.
		/// </summary>
		internal UltraColorPalette ColorPalette
		{
			get
			{
				return this.Control as UltraColorPalette;
			}
		}
		#endregion // ColorPalette

		#region ElementWithFocus

		internal UIElement ElementWithFocus
		{
			get
			{
				return this.elementWithFocus;
			}
			set
			{
				// Setting the element that already has focus does nothing, so edit mode is not
				// restarted.
				if ( value == this.elementWithFocus )
					return;

				// The old element leaves edit mode unless its editor is a TrackBarEditor or it is
				// not currently editing. It is then invalidated so it repaints without focus.
				if ( null != this.elementWithFocus )
				{
					EmbeddableUIElementBase embeddableElement = this.elementWithFocus as EmbeddableUIElementBase;

					if ( null != embeddableElement )
					{
						EmbeddableEditorBase embeddable = embeddableElement.Editor;

						// To support mutiple focusable elements get to the point where we avoid exiting edit
						// mode for track bars because the track bars don't have editors anymore. Check 
						// whether the embeddable is a track bar and don't exit edit mode if so.
						//
						if ( !( embeddable is TrackBarEditor ) && embeddable.IsInEditMode )
						{
							embeddable.ExitEditMode( true, true );
						}
					}

					this.elementWithFocus.Invalidate( );
				}

				this.elementWithFocus = value;

				// The new element is repainted. If it is embeddable, its editor enters edit mode
				// for it. Assigning null only clears focus.
				if ( null != this.elementWithFocus )
				{
					this.elementWithFocus.Invalidate( );

					EmbeddableUIElementBase embeddableElement = this.elementWithFocus as EmbeddableUIElementBase;

					if ( null != embeddableElement )
					{
						embeddableElement.Editor.EnterEditMode( embeddableElement );
					}
				}
			}
		}
		#endregion // ElementWithFocus

		#region OptionsButtonUIElement
		/// <summary>
		/// Typed as UIElement, because the layout code only needs to set its rectangle and add it.
		/// </summary>
		private UIElement OptionsButtonUIElement
		{
			get
			{
				// lazy create
				if ( null == this.optionsButtonUIElement )
				{
					this.optionsButtonUIElement = new OptionsButtonUIElement( this );
				}
				return this.optionsButtonUIElement;
			}
		}
		#endregion // OptionsButtonUIElement

		#region CustomPaletteUIElement

		/// <summary>
		/// Created on first access and then reused by the layouts that show custom colors.
		/// </summary>
		private UIElement CustomPaletteUIElement
		{
			get
			{
				// lazy create
				if ( null == this.customPaletteUIElement )
				{
					this.customPaletteUIElement = new CustomPaletteUIElement( this );
				}
				return this.customPaletteUIElement;
			}
		}

		#endregion // CustomPaletteUIElement

		#region ColorGrabberUIElement
		/// <summary>
		/// Created on first access. The capture rules above check its runtime type.
		/// </summary>
		private UIElement ColorGrabberUIElement
		{
			get
			{
				// lazy create
				if ( this.colorGrabberUIElement == null )
				{
					this.colorGrabberUIElement = new ColorGrabberUIElement( this );
				}
				return this.colorGrabberUIElement;
			}
		}
		#endregion // ColorGrabberUIElement

		#endregion // Properties

		#region Methods

		#region GetAllFocusableDescendantElements

		/// <summary>
		/// Depth-first, pre-order walk. A child is added when its tab index is not -1 and it is a
		/// palette element or button that can take focus, or when it is any embeddable element. The
		/// walk recurses into every child whether or not it was added, so focusable elements nested
		/// inside non-focusable ones are still found.
		/// </summary>
		private static void GetAllFocusableDescendantElements( List<UIElement> elementsList, UIElement parentElement )
		{
			foreach ( UIElement childElement in parentElement.ChildElements )
			{
				decimal tabIndex = GetTabIndex( childElement );

				if ( decimal.MinusOne != tabIndex )
				{
					ColorPaletteUIElementBase colorPaletteElement = childElement as ColorPaletteUIElementBase;

					if ( null != colorPaletteElement && colorPaletteElement.CanTakeFocus )
					{
						elementsList.Add( childElement );
					}
					else
					{
						ColorPaletteButtonUIElementBase colorPaletteButtonElement = childElement as ColorPaletteButtonUIElementBase;

						if ( null != colorPaletteButtonElement && colorPaletteButtonElement.CanTakeFocus )
						{
							elementsList.Add( childElement );
						}
						else
						{
							EmbeddableUIElementBase embeddableElement = childElement as EmbeddableUIElementBase;

							if ( null != embeddableElement )
							{
								elementsList.Add( childElement );	
							}
						}
					}
				}

				GetAllFocusableDescendantElements( elementsList, childElement );
			}
		}

		#endregion // GetAllFocusableDescendantElements

		#region GetHue

		/// <summary>
		/// Rounds the control's hue up to a short. For example, 359.2 becomes 360 and 12.0 stays
		/// 12.
		/// </summary>
		private short GetHue()
		{
			UltraColorPalette colorPalette = this.ColorPalette;

			float hue = colorPalette.GetHue( );

			return (short) Math.Ceiling( hue );
		}

		#endregion // GetHue

		#region GetTabIndex

		/// <summary>
		/// An embeddable element whose owner is a ColorPaletteEditorOwnerBase is replaced by its
		/// nearest ColorPaletteUIElementBase ancestor, so it shares its container's index. Palette
		/// elements return TabIndexResolved and buttons return TabIndex. Any other element returns
		/// -1, which GetAllFocusableDescendantElements treats as outside the tab order.
		/// </summary>
		private static decimal GetTabIndex( UIElement element )
		{
			{
				// Be sure to get the topmost UIElement because some elements, color editors
				// specifically may return the nested UIElement as the topmost.
				//
				EmbeddableUIElementBase embeddableElement = element as EmbeddableUIElementBase;
				EmbeddableEditorOwnerBase editorOwner;
				
				if ( null != embeddableElement )
				{
					// Call the topmost UIElement's (as opposed to its Owner's) GetAncestor method.
					//
					editorOwner = embeddableElement.Owner as ColorPaletteEditorOwnerBase;

					if ( null != editorOwner )
						element = element.GetAncestor( typeof( ColorPaletteUIElementBase ) );
				}
			}

			ColorPaletteUIElementBase colorPaletteElement = element as ColorPaletteUIElementBase;

			if ( null != colorPaletteElement )
				return colorPaletteElement.TabIndexResolved;

			ColorPaletteButtonUIElementBase colorPaletteButtonElement = element as ColorPaletteButtonUIElementBase;

			if ( null != colorPaletteButtonElement )
				return colorPaletteButtonElement.TabIndex;

			return -1;
		}

		#endregion // GetTabIndex

		#region StartTabIndexing

		/// <summary>
		/// Must be called before any SetTabIndex in a layout pass; otherwise indexes would continue
		/// from the previous pass.
		/// </summary>
		void StartTabIndexing( )
		{
			this.currentTabIndex = 0;
		}

		#endregion // StartTabIndexing

		#region SetTabIndex

		/// <summary>
		/// Gives the current counter to the first matching kind: a palette element, a button, or
		/// the palette editor owner of an embeddable element. The counter advances only when
		/// something is assigned, so elements of other kinds leave no gap. For example, with alpha
		/// off in the minimal style, the continuous palette gets 0 and the hue slider 1.
		/// </summary>
		void SetTabIndex( UIElement element )
		{
			ColorPaletteUIElementBase colorPaletteElement = element as ColorPaletteUIElementBase;

			if ( null != colorPaletteElement )
				colorPaletteElement.TabIndex = this.currentTabIndex++;
			else
			{
				ColorPaletteButtonUIElementBase colorPaletteButtonElement = element as ColorPaletteButtonUIElementBase;

				if ( null != colorPaletteButtonElement )
					colorPaletteButtonElement.TabIndex = this.currentTabIndex++;
				else
				{
					EmbeddableUIElementBase embeddableElement = element as EmbeddableUIElementBase;

					if ( null != embeddableElement )
					{
						ColorPaletteEditorOwnerBase editorOwner = embeddableElement.Owner as ColorPaletteEditorOwnerBase;

						if ( null != editorOwner )
							editorOwner.TabIndex = this.currentTabIndex++;
					}
				}
			}
		}

		#endregion // SetTabIndex

		#endregion // Methods
	}
}
