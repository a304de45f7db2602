using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Default editors

		/// <summary>
		/// The editor of the text cells, shared by the layout's columns.
		/// </summary>
		internal EditorWithText EditorWithText
		{
			get
			{
				if ( null == this.editorWithText )
					this.editorWithText = new EditorWithText( );

				return this.editorWithText;
			}
		}

		/// <summary>
		/// The editor of the cells with a mask; its mask errors raise the grid's Error event.
		/// </summary>
		internal EditorWithMask EditorWithMask
		{
			get
			{
				if ( null == this.editorWithMask )
				{
					this.editorWithMask = new EditorWithMask( );
					this.editorWithMask.InvalidChar += new EditorWithMask.InvalidCharEventHandler( this.OnMaskEditControlInvalidChar );
					this.editorWithMask.InvalidOperation += new EditorWithMask.InvalidOperationEventHandler( this.OnMaskEditControlInvalidOperation );
				}

				return this.editorWithMask;
			}
		}

		/// <summary>
		/// The editor of the date cells.
		/// </summary>
		internal DateTimeEditor DateTimeEditor
		{
			get
			{
				if ( null == this.dateTimeEditor )
					this.dateTimeEditor = new DateTimeEditor( );

				return this.dateTimeEditor;
			}
		}

		/// <summary>
		/// The editor of the check box cells.
		/// </summary>
		internal CheckEditor CheckEditor
		{
			get
			{
				if ( null == this.checkEditor )
					this.checkEditor = new CheckEditor( );

				return this.checkEditor;
			}
		}

		/// <summary>
		/// The editor of the three-state check box cells.
		/// </summary>
		internal CheckEditor CheckEditorTriState
		{
			get
			{
				if ( null == this.checkEditorTriState )
				{
					this.checkEditorTriState = new CheckEditor( );
					this.checkEditorTriState.ThreeState = true;
				}

				return this.checkEditorTriState;
			}
		}

		/// <summary>
		/// The editor of the color cells.
		/// </summary>
		internal ColorPickerEditor ColorPickerEditor
		{
			get
			{
				if ( null == this.colorPickerEditor )
					this.colorPickerEditor = new ColorPickerEditor( );

				return this.colorPickerEditor;
			}
		}

		/// <summary>
		/// The renderer of the image cells.
		/// </summary>
		internal EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				if ( null == this.imageRenderer )
					this.imageRenderer = new EmbeddableImageRenderer( );

				return this.imageRenderer;
			}
		}

		/// <summary>
		/// The renderer of the images in the group-by rows' descriptions.
		/// </summary>
		internal EmbeddableImageRenderer GroupByRowImageRenderer
		{
			get
			{
				if ( null == this.groupByRowImageRenderer )
					this.groupByRowImageRenderer = new EmbeddableImageRenderer( );

				return this.groupByRowImageRenderer;
			}
		}

		#endregion // Default editors

		#region Bands

		/// <summary>
		/// The layout's bands, if they have been made.
		/// </summary>
		internal BandsCollection BandsInternal
		{
			get { return this.bands; }
		}

		#endregion // Bands
	}
}
