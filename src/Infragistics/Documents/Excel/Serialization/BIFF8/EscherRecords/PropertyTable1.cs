/*
 * Reads and writes the first drawing property table for a shape or, when no shape is on the load
 * context stack, for the workbook. After the base class reads the raw property list, a shape keeps
 * that list and the properties that map onto shape settings are applied: rotation and text margins
 * directly, and fill and outline after all their color, opacity and flag values have been
 * gathered. Colors are resolved in DecodeColor through the workbook palette or a table of system
 * colors. A color that can't be resolved becomes a default system color instead.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// Property table whose loaded values are also turned into WorksheetShape settings.
	/// </summary>
	internal class PropertyTable1 : PropertyTableBase
	{
		#region Ctor

		/// <summary>
		/// Saving constructor: takes the shape's DrawingProperties1 list, and the base constructor
		/// computes the record length from it, so the list must not be null.
		/// </summary>
		public PropertyTable1(WorksheetShape shape)
			: base(shape.DrawingProperties1)
		{
		}

		/// <summary>
		/// Saving constructor for a prepared list, such as the workbook-level table.
		/// </summary>
		public PropertyTable1(List<PropertyTableBase_PropertyValue> properties)
			: base(properties)
		{
		}

		/// <summary>
		/// Loading constructor: Properties stays null until Load reads the record body.
		/// </summary>
		public PropertyTable1(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		#endregion Ctor

		#region Type

		public override EscherRecordType Type
		{
			get
			{
				return EscherRecordType.PropertyTable1;
			}
		}

		#endregion Type

		#region Load

		/// <summary>
		/// base.Load has to run first because it fills Properties from the stream; the parsing
		/// below reads that list.
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			base.Load(loadManager);

			WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();

			// Without a shape on the context stack the table describes workbook-level drawing
			// defaults.
			if (shape != null)
			{
				// The shape keeps the raw list, so values that are not parsed here stay on the
				// shape as they were read.
				shape.DrawingProperties1 = this.Properties;

				this.ParseLoadedPropertyTableBase_PropertyValues(loadManager, shape);
			}
			else
			{
				// The workbook table is only stored, so no fill, outline or rotation is derived
				// from it.
				loadManager.Workbook.DrawingProperties1 = this.Properties;
			}
		}

		/// <summary>
		/// Converts Color/Opacity PropertyTableBase_PropertyValue values into System.Drawing Color instances.
		/// </summary>
		/// <returns>
		/// May return null if the value could not be determined 
		/// (e.g. the theme color was specified but themes aren't supported, etc...).
		/// </returns>
		private static System.Drawing.Color? DecodeColor(
			WorkbookLoadManagerExcel2003 loadManager,
			PropertyTableBase_PropertyValue colorPropertyTableBase_PropertyValue,
			PropertyTableBase_PropertyValue opacityPropertyTableBase_PropertyValue)
		{
			// Each stays null when its property is absent, and DecodeEscherColor receives that
			// null. When present, the (uint) cast needs Value to be a uint, which holds for
			// non-complex entries.
			uint? colorPropertyValue = null;
			uint? opacityPropertyValue = null;

			if (colorPropertyTableBase_PropertyValue != null)
				colorPropertyValue = (uint)colorPropertyTableBase_PropertyValue.Value;

			if (opacityPropertyTableBase_PropertyValue != null)
				opacityPropertyValue = (uint)opacityPropertyTableBase_PropertyValue.Value;

			System.Drawing.Color? value = Utilities.ToNullable<System.Drawing.Color>(default(System.Drawing.Color));
			byte? paletteIndex;
			EscherSysIndex? sysIndex;
			short? schemeIndex;
			// The decoded result arrives in one of several forms, and the checks below take them
			// in order: a direct color, then a palette index, then a system color index. A scheme
			// index is never looked at here.
			Infragistics.Documents.Core.Utilities.DecodeEscherColor(colorPropertyValue, opacityPropertyValue, out value, out paletteIndex, out sysIndex, out schemeIndex);

			if (value.HasValue)
				return value.Value;

			// The index is absolute, so it is looked up on the workbook palette as it stands
			// during load.
			if (paletteIndex.HasValue)
				return Utilities.ToNative(loadManager.Workbook.Palette.GetColorAtAbsoluteIndex(paletteIndex.Value));

			// Only the system indexes listed below map to a color. Any other index falls through
			// to the null result.
			if (sysIndex.HasValue)
			{
				switch (sysIndex.Value)
				{
					case EscherSysIndex.SystemColorButtonFace:
						return SystemColorsInternal.ButtonFaceColor;
					case EscherSysIndex.SystemColorWindowText:
						return SystemColorsInternal.WindowTextColor;
					case EscherSysIndex.SystemColorMenu:
						return SystemColorsInternal.MenuColor;
					case EscherSysIndex.SystemColorHighlight:
						return SystemColorsInternal.HighlightColor;
					case EscherSysIndex.SystemColorHighlightText:
						return SystemColorsInternal.HighlightTextColor;
					case EscherSysIndex.SystemColorCaptionText:
						return SystemColorsInternal.ActiveCaptionTextColor;
					case EscherSysIndex.SystemColorActiveCaption:
						return SystemColorsInternal.ActiveCaptionColor;
					case EscherSysIndex.SystemColorButtonHighlight:
						return SystemColorsInternal.ButtonHighlightColor;
					case EscherSysIndex.SystemColorButtonShadow:
						return SystemColorsInternal.ButtonShadowColor;
					case EscherSysIndex.SystemColorButtonText:
						return SystemColorsInternal.ControlTextColor;
					case EscherSysIndex.SystemColorGrayText:
						return SystemColorsInternal.GrayTextColor;
					case EscherSysIndex.SystemColorInactiveCaption:
						return SystemColorsInternal.InactiveCaptionColor;
					case EscherSysIndex.SystemColorInactiveCaptionText:
						return SystemColorsInternal.InactiveCaptionTextColor;
					case EscherSysIndex.SystemColorInfoBackground:
						return SystemColorsInternal.InfoColor;
					case EscherSysIndex.SystemColorInfoText:
						return SystemColorsInternal.InfoTextColor;
					case EscherSysIndex.SystemColorMenuText:
						return SystemColorsInternal.MenuTextColor;
					case EscherSysIndex.SystemColorScrollbar:
						return SystemColorsInternal.ScrollBarColor;
					case EscherSysIndex.SystemColorWindow:
						return SystemColorsInternal.WindowColor;
					case EscherSysIndex.SystemColorWindowFrame:
						return SystemColorsInternal.WindowFrameColor;
					case EscherSysIndex.SystemColor3DLight:
						return SystemColorsInternal.ControlLightColor;
				}
			}

			// Reached for a scheme-only result or an unmatched system index. Callers then use a
			// default color.
			return null;
		}

		/// <summary>
		/// Applies shape settings from the loaded list in two phases. A single scan applies
		/// rotation and margins and stores the six fill and line entries. After the scan, fill and
		/// outline are decided from the stored entries.
		/// </summary>
		private void ParseLoadedPropertyTableBase_PropertyValues(WorkbookLoadManagerExcel2003 loadManager, WorksheetShape shape)
		{
			PropertyTableBase_PropertyValue fillColorPropertyTableBase_PropertyValue = null;
			PropertyTableBase_PropertyValue fillOpacityPropertyTableBase_PropertyValue = null;
			PropertyTableBase_PropertyValue fillStylePropertyTableBase_PropertyValue = null;
			PropertyTableBase_PropertyValue lineColorPropertyTableBase_PropertyValue = null;
			PropertyTableBase_PropertyValue lineOpacityPropertyTableBase_PropertyValue = null;
			PropertyTableBase_PropertyValue lineStylePropertyTableBase_PropertyValue = null;

			WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;

			// If a property type occurs more than once, the last occurrence overwrites the earlier
			// ones in the local variables.
			for (int i = 0; i < this.Properties.Count; i++)
			{
				PropertyTableBase_PropertyValue propertyTableBase_PropertyValue = this.Properties[i];

				switch (propertyTableBase_PropertyValue.PropertyType)
				{
					case PropertyType.TransformRotation:
						// The raw value is read as 16.16 fixed point, so the integer degrees sit
						// in the high word. For example, 0x005A0000 has an integer part of 90.
						shape.Rotation = Utilities.FromFixedPoint16_16Value((uint)propertyTableBase_PropertyValue.Value);
						break;

					case PropertyType.TextLeft:
						// Margins apply only to shapes that carry text. For other shapes these
						// entries are skipped, and the values are converted from EMUs to twips.
						if (shapeWithText != null)
							shapeWithText.LeftMargin = Utilities.EMUToTwips((int)(uint)propertyTableBase_PropertyValue.Value);
						break;

					case PropertyType.TextTop:
						if (shapeWithText != null)
							shapeWithText.TopMargin = Utilities.EMUToTwips((int)(uint)propertyTableBase_PropertyValue.Value);
						break;

					case PropertyType.TextRight:
						if (shapeWithText != null)
							shapeWithText.RightMargin = Utilities.EMUToTwips((int)(uint)propertyTableBase_PropertyValue.Value);
						break;

					case PropertyType.TextBottom:
						if (shapeWithText != null)
							shapeWithText.BottomMargin = Utilities.EMUToTwips((int)(uint)propertyTableBase_PropertyValue.Value);
						break;

					// Fill and line entries are only collected here, because the fill or outline
					// decision needs the color, opacity and flag entries together.
					case PropertyType.FillStyleColor:
						fillColorPropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;

					case PropertyType.FillStyleOpacity:
						fillOpacityPropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;

					case PropertyType.FillStyleNoFillHitTest:
						fillStylePropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;

					case PropertyType.LineStyleColor:
						lineColorPropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;

					case PropertyType.LineStyleOpacity:
						lineOpacityPropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;

					case PropertyType.LineStyleNoLineDrawDash:
						lineStylePropertyTableBase_PropertyValue = propertyTableBase_PropertyValue;
						break;
				}
			}

			bool useFillColor = false;
			// Default rule: the presence of either the flags entry or the color entry means the
			// shape is filled.
			bool fillColorSpecified = (fillStylePropertyTableBase_PropertyValue != null || fillColorPropertyTableBase_PropertyValue != null);

			// The is-uint check leaves the presence rule in force when the flags entry holds a
			// complex payload instead of a plain value.
			if (fillStylePropertyTableBase_PropertyValue != null && fillStylePropertyTableBase_PropertyValue.Value is uint)
			{
				// Check the bit indicating whether the filled flag is in use...
				useFillColor = Utilities.TestBit((uint)fillStylePropertyTableBase_PropertyValue.Value, FillStyleProp_fUsefFilled);

				// The fFilled bit (4) is trusted only when its fUsefFilled bit (20) is set. With
				// 0x00100010 the shape is filled. With 0x00100000 it has no fill even if a color
				// entry exists. With 0x00000010, bit 20 is clear, so the presence rule stands.
				if (useFillColor)
				{
					// ...and the bit indicating whether the shape is filled.
					fillColorSpecified = Utilities.TestBit((uint)fillStylePropertyTableBase_PropertyValue.Value, FillStyleProp_fFilled);
				}
			}

			if (fillColorSpecified)
			{
				System.Drawing.Color? decodedColor = DecodeColor(loadManager, fillColorPropertyTableBase_PropertyValue, fillOpacityPropertyTableBase_PropertyValue);
				System.Drawing.Color? color = decodedColor;
				// A color that DecodeColor cannot resolve falls back to the system window color
				// rather than leaving the fill unset.
				shape.Fill = ShapeFill.FromColor(color != null ? color.Value : SystemColorsInternal.WindowColor);
			}

			bool useOutlineColor = false;
			// The outline follows the same presence rule as the fill, using the line flag and line
			// color entries.
			bool hasOutline = (lineStylePropertyTableBase_PropertyValue != null || lineColorPropertyTableBase_PropertyValue != null);

			if (lineStylePropertyTableBase_PropertyValue != null && lineStylePropertyTableBase_PropertyValue.Value is uint)
			{
				// For example, 0x00080008 sets fUsefLine (19) and fLine (3), so an outline is
				// drawn. 0x00080000 removes the outline.
				useOutlineColor = Utilities.TestBit((uint)lineStylePropertyTableBase_PropertyValue.Value, LineStyleProp_fUsefLine);

				if (useOutlineColor)
				{
					hasOutline = Utilities.TestBit((uint)lineStylePropertyTableBase_PropertyValue.Value, LineStyleProp_fLine);
				}
			}

			if (hasOutline)
			{
				System.Drawing.Color? decodedColor = DecodeColor(loadManager, lineColorPropertyTableBase_PropertyValue, lineOpacityPropertyTableBase_PropertyValue);
				System.Drawing.Color? color = decodedColor;
				// An unresolved line color falls back to the system window-text color.
				shape.Outline = ShapeOutline.FromColor(color != null ? color.Value : SystemColorsInternal.WindowTextColor);
			}
		}

		#endregion Load
	}
}
