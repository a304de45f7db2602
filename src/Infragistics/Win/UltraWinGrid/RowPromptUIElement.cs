using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The prompt a special row (such as the filter row or the template add row) shows over its
	/// cells while it is not being edited, for example "Click here to add a new row".
	/// </summary>
	public class RowPromptUIElement : UIElement
	{
		private UltraGridRow row;
		private string prompt;

		internal RowPromptUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Ties the element to the row and its prompt.
		/// </summary>
		internal void Initialize( UltraGridRow row, string prompt )
		{
			this.row = row;
			this.prompt = prompt;
			this.PrimaryContext = row;
		}

		/// <summary>
		/// The prompt's text.
		/// </summary>
		public string Prompt
		{
			get { return this.prompt; }
		}

		/// <summary>
		/// Adds the row's prompt element to the parent, over its area, when the row has a prompt
		/// and is not the active row; reuses promptElement, or else one of oldElements.
		/// </summary>
		internal static void AddRowPromptElementHelper( UltraGridRow row, UIElement parent, UIElementsCollection oldElements, RowPromptUIElement promptElement )
		{
			string prompt = null == row ? null : row.RowPromptResolved;

			if ( string.IsNullOrEmpty( prompt ) || row.IsActiveRowInternal )
				return;

			if ( null == promptElement )
				promptElement = ExtractExistingElement( oldElements, typeof( RowPromptUIElement ), true ) as RowPromptUIElement;

			if ( null == promptElement )
				promptElement = new RowPromptUIElement( parent );

			promptElement.Initialize( row, prompt );
			promptElement.Rect = parent.RectInsideBorders;
			parent.ChildElements.Add( promptElement );
		}

		/// <summary>
		/// The prompt is drawn over the cells, so it draws no background of its own.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the prompt at the left of the row, in grey unless the appearance sets a colour.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( string.IsNullOrEmpty( this.prompt ) )
				return;

			Color foreColor = drawParams.AppearanceData.ForeColor;
			if ( foreColor.IsEmpty )
				foreColor = SystemColors.GrayText;

			Font font = null == this.Control ? SystemFonts.DefaultFont : this.Control.Font;
			TextRenderer.DrawText( drawParams.Graphics, this.prompt, font, this.RectInsideBorders, foreColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis );
		}
	}
}
