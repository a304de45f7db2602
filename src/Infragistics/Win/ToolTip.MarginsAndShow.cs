using System;
using System.Drawing;

namespace Infragistics.Win
{
	public partial class ToolTip
	{
		private int leftMargin = -1;
		private int topMargin = -1;
		private int rightMargin = -1;
		private int bottomMargin = -1;
		private bool topMost = true;
		private bool displayShadow = true;
		private bool useAppStyling = true;

		/// <summary>
		/// The space between the tip's left border and its text, -1 for the default.
		/// </summary>
		public int LeftMargin
		{
			get { return this.leftMargin; }
			set { this.leftMargin = value; }
		}

		/// <summary>
		/// The space between the tip's top border and its text, -1 for the default.
		/// </summary>
		public int TopMargin
		{
			get { return this.topMargin; }
			set { this.topMargin = value; }
		}

		/// <summary>
		/// The space between the tip's right border and its text, -1 for the default.
		/// </summary>
		public int RightMargin
		{
			get { return this.rightMargin; }
			set { this.rightMargin = value; }
		}

		/// <summary>
		/// The space between the tip's bottom border and its text, -1 for the default.
		/// </summary>
		public int BottomMargin
		{
			get { return this.bottomMargin; }
			set { this.bottomMargin = value; }
		}

		/// <summary>
		/// Sets the space between the tip's borders and its text on each side (-1 for the default).
		/// </summary>
		public void SetMargin( int left, int top, int right, int bottom )
		{
			this.leftMargin = left;
			this.topMargin = top;
			this.rightMargin = right;
			this.bottomMargin = bottom;
		}

		/// <summary>
		/// Whether the tip window stays above the other windows.
		/// </summary>
		public bool TopMost
		{
			get { return this.topMost; }
			set { this.topMost = value; }
		}

		/// <summary>
		/// Whether the tip is drawn with a drop shadow.
		/// </summary>
		public bool DisplayShadow
		{
			get { return this.displayShadow; }
			set { this.displayShadow = value; }
		}

		/// <summary>
		/// Whether the application style's tool tip appearance applies to the tip.
		/// </summary>
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; }
		}

		/// <summary>
		/// Shows the tip in the rectangle (its size when given, else measured), kept on the screen when
		/// <paramref name="adjust"/> is true.
		/// </summary>
		public void Show( Rectangle rect, bool adjust )
		{
			this.Show( rect, 0, adjust, adjust, false, Rectangle.Empty, false, false );
		}

		/// <summary>
		/// Shows the text the editor gives the owner's value, left aligned.
		/// </summary>
		public void Show( Rectangle rect, bool calcEmbeddableEditorSize, bool adjustLeft, bool adjustTop, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext )
		{
			this.Show( rect, calcEmbeddableEditorSize, adjustLeft, adjustTop, exclusionRect, excludeX, excludeY, editor, editorOwner, editorOwnerContext, false );
		}

		/// <summary>
		/// Shows the text the editor gives the owner's value, the text wrapped at <paramref name="maxWidth"/> (0 for none).
		/// </summary>
		public void Show( Rectangle rect, bool calcEmbeddableEditorSize, bool adjustLeft, bool adjustTop, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext, bool alignRight, int maxWidth )
		{
			if ( null != editor && null != editorOwner )
				this.ToolTipText = editor.DataValueToText( editorOwner.GetValue( editorOwnerContext ), editorOwner, editorOwnerContext );

			this.Show( new Rectangle( rect.Location, calcEmbeddableEditorSize ? Size.Empty : rect.Size ), maxWidth, adjustLeft, adjustTop, false, exclusionRect, excludeX, excludeY, rect.Location, alignRight );
		}
			/// <summary>
		/// Shows the tip at the screen point, kept on the screen when <paramref name="adjust"/> is true.
		/// </summary>
		public void Show( Point location, bool adjust )
		{
			this.Show( new Rectangle( location, Size.Empty ), 0, adjust, adjust, false, Rectangle.Empty, false, false );
		}

		/// <summary>
		/// The size the tip needs for its title and text, with its border and margins.
		/// </summary>
		public Size CalcRequiredSize( )
		{
			return this.CalcSize( 0 );
		}
	}
}
