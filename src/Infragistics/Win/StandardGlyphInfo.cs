/*
 * Draws check box and radio button glyphs through the shared control-paint routine in
 * UIElementDrawParams instead of from a stored image, choosing the glyph kind from GlyphType and
 * passing the drawing context's other settings through unchanged.
 */
namespace  Infragistics.Win
{

	#region StandardGlyphInfo

	/// <summary>
	/// A glyph that is drawn using the standard system rendering.
	/// </summary>
	public class StandardGlyphInfo : GlyphInfoBase
	{
		/// <summary>
		/// Only code in this assembly can create instances; every one uses the 13x13 default size
		/// and a resource-supplied description.
		/// </summary>
		internal StandardGlyphInfo( GlyphType glyphType ) 
			: base( glyphType, GlyphInfoBase.DefaultGlyphSize, Shared.SR.GetString("StandardGlyphInfo_Default_Description") ) { }

		#region DrawGlyph

		/// <summary>
		/// Actually draws the glyph image.
		/// </summary>
		/// <param name="glyphDrawingInfo">The context that should be used to draw the glyph.</param>
		public override void DrawGlyph( Infragistics.Win.GlyphDrawingInfo glyphDrawingInfo )
		{
			bool check;

			switch ( this.GlyphType )
			{
				case GlyphType.CheckBox:

					// True only when every Checked bit is set in the state, so Checked combined
					// with MouseOver still draws the checked box.
					check = ( UIElementButtonState.Checked == ( UIElementButtonState.Checked & glyphDrawingInfo.UIElementButtonState ) );
					// ButtonState is derived from the element state and FlatMode by the
					// GlyphDrawingInfo property.
					UIElementDrawParams.DrawControlPaintGlyph(
						glyphDrawingInfo.Graphics,
						check ? UIElementDrawParams.ControlPaintGlyph.CheckedCheckBox : UIElementDrawParams.ControlPaintGlyph.CheckBox,
						glyphDrawingInfo.DestRect,
						glyphDrawingInfo.ButtonState,
						glyphDrawingInfo.AlphaLevel,
						glyphDrawingInfo.AlphaBlendMode,
						glyphDrawingInfo.InvalidRect,
						glyphDrawingInfo.ColorRenderMode,
						glyphDrawingInfo.FlatMode );
					break;

				case GlyphType.RadioButton:

					UIElementDrawParams.DrawControlPaintGlyph(
						glyphDrawingInfo.Graphics,
						UIElementDrawParams.ControlPaintGlyph.RadioButton,
						glyphDrawingInfo.DestRect,
						glyphDrawingInfo.ButtonState,
						glyphDrawingInfo.AlphaLevel,
						glyphDrawingInfo.AlphaBlendMode,
						glyphDrawingInfo.InvalidRect,
						glyphDrawingInfo.ColorRenderMode,
						glyphDrawingInfo.FlatMode );
					break;

				// Any other glyph type draws the mixed check box, whatever the checked state.
				default:
					UIElementDrawParams.DrawControlPaintGlyph(
						glyphDrawingInfo.Graphics,
						UIElementDrawParams.ControlPaintGlyph.MixedCheckBox,
						glyphDrawingInfo.DestRect,
						glyphDrawingInfo.ButtonState,
						glyphDrawingInfo.AlphaLevel,
						glyphDrawingInfo.AlphaBlendMode,
						glyphDrawingInfo.InvalidRect,
						glyphDrawingInfo.ColorRenderMode,
						glyphDrawingInfo.FlatMode );
					break;
			}
		}

		#endregion //DrawGlyph
	}

	#endregion //StandardGlyphInfo
}
