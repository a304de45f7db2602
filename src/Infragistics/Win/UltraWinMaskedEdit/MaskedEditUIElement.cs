using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The text area of a masked edit element: it clips its edit area (the sections and their display
	/// characters) to its rectangle and moves it sideways by the edit state's offset, so the caret
	/// stays visible in text wider than the element.
	/// </summary>
	public class MaskedEditUIElement : UIElement
	{
		public MaskedEditUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The masked edit element this area belongs to.
		/// </summary>
		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get { return (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) ); }
		}

		/// <summary>
		/// The rectangle the edit area is clipped to.
		/// </summary>
		internal Rectangle InternalClipRectChildren
		{
			get { return this.RectInsideBorders; }
		}

		protected override bool ClipChildren
		{
			get { return true; }
		}

		protected override void PositionChildElements( )
		{
			EditAreaUIElement editArea = (EditAreaUIElement)UIElement.ExtractExistingElement( this.ChildElements, typeof( EditAreaUIElement ), true );

			this.ChildElements.Clear( );

			if ( null == editArea )
				editArea = new EditAreaUIElement( this );

			Rectangle clip = this.InternalClipRectChildren;
			Size size = editArea.CalcSize( );

			int offset = 0;
			EditorWithMaskEmbeddableUIElement maskedElement = this.MaskedEditEmbeddableElement;

			if ( null != maskedElement && null != maskedElement.EditInfo )
				offset = maskedElement.EditInfo.editAreaElementOffset;

			// int.MinValue scrolls as far right as the text goes: its end at the clip's right, or its start at the left when it fits.
			int x = offset == int.MinValue ? Math.Min( clip.X, clip.Right - size.Width ) : clip.X + offset;

			editArea.Rect = new Rectangle( x, clip.Y, Math.Max( size.Width, clip.Width ), clip.Height );

			this.ChildElements.Add( editArea );
		}
	}
}
