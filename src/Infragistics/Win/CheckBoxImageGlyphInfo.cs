using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// A check box glyph drawn from a strip of images (one cell per button state), the glyph size being
	/// the default glyph size.
	/// </summary>
	[Serializable]
	public class CheckBoxImageGlyphInfo : ImageGlyphInfo
	{
		public CheckBoxImageGlyphInfo( Bitmap combinedGlyphImage, string description )
			: base( GlyphType.CheckBox, GlyphInfoBase.DefaultGlyphSize, combinedGlyphImage, description )
		{
		}

		protected CheckBoxImageGlyphInfo( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}

	/// <summary>
	/// A radio button glyph drawn from a strip of images (one cell per button state), the glyph size
	/// being the default glyph size.
	/// </summary>
	[Serializable]
	public class RadioButtonImageGlyphInfo : ImageGlyphInfo
	{
		public RadioButtonImageGlyphInfo( Bitmap combinedGlyphImage, string description )
			: base( GlyphType.RadioButton, GlyphInfoBase.DefaultGlyphSize, combinedGlyphImage, description )
		{
		}

		protected RadioButtonImageGlyphInfo( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}
}
