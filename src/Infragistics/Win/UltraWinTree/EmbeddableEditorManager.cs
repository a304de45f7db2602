/*
 * Picks an embeddable editor for a tree column from the column's data type and whether it has a
 * value list. Each editor kind is created lazily on first request and cached, so every column that
 * maps to the same kind shares one instance. GetEditor is the entry point and reaches the
 * instances through the lazy properties. OnDispose disposes every instance created so far and
 * clears its field, so a later request builds a new one.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    #region EmbeddableEditorManager

    internal class EmbeddableEditorManager
    {
        private UltraTreeColumnSettings columnSettings;
		

		private EditorWithText editorWithText;
        private EditorWithCombo editorWithCombo;
        private DateTimeEditor dateTimeEditor;
		private CheckEditor checkEditor;
        private ColorPickerEditor colorPickerEditor;

		private EmbeddableImageRenderer imageRenderer;

        // =========================================================================
        #region Constructors

        internal EmbeddableEditorManager(UltraTreeColumnSettings columnSettings)
        {
            this.columnSettings = columnSettings;
        }
        #endregion Constructors
        
		/// <summary>
		/// Each field is set to null after disposal, so a second call does nothing and a later
		/// property read creates a new editor instead of returning a disposed one.
		/// </summary>
		internal void OnDispose()
		{
			if (this.editorWithText != null)
			{
				this.editorWithText.Dispose();
				this.editorWithText = null;
			}

            if (this.editorWithCombo != null)
			{
				this.editorWithCombo.Dispose();
				this.editorWithCombo = null;
			}

            if (this.dateTimeEditor != null)
			{
				this.dateTimeEditor.Dispose();
				this.dateTimeEditor = null;
			}

			if (this.checkEditor != null)
			{
				this.checkEditor.Dispose();
				this.checkEditor = null;
			}

			if (this.colorPickerEditor != null)
			{
				this.colorPickerEditor.Dispose();
				this.colorPickerEditor = null;
			}

			if (this.imageRenderer != null)
			{
				this.imageRenderer.Dispose();
				this.imageRenderer = null;
			}
		}

		/// <summary>
		/// Type checks run before the value-list check. A bool column with a value list therefore
		/// still gets the CheckEditor, while an int column with a value list gets the
		/// EditorWithCombo. Image matches itself or any subclass, such as Bitmap.
		/// </summary>
		public EmbeddableEditorBase GetEditor(UltraTreeNodeColumn column)
		{
			if (column == null)
				throw new ArgumentNullException("column");

			EmbeddableEditorBase result = null;

			Type dataType = column.DataType;

			if (dataType == typeof(System.DateTime))
				result = this.DateTimeEditor;
            else if (dataType == typeof(System.Drawing.Color))
                result = this.ColorPickerEditor;
			else if (dataType == typeof(bool) ||
				dataType == typeof(CheckState))
				result = this.CheckEditor;
			else if (dataType == typeof(Image) ||
				dataType.IsSubclassOf(typeof(Image)))
				result = ImageRenderer;

			// Reached for every type not matched above. A value list takes precedence over plain
			// text entry.
			if (result == null)
			{
                if (column.ValueList != null)
                    result = this.EditorWithCombo;
                else
				    result = this.EditorWithText;
			}

			return result;
		}

		#region EditorWithText
		public EditorWithText EditorWithText
		{
			get
			{
				if ( this.editorWithText == null )
					this.editorWithText = new EditorWithText();

				return this.editorWithText;
			}
		}
		#endregion EditorWithText

		#region EditorWithCombo

        public EditorWithCombo EditorWithCombo
        {
            get
            {
                if (this.editorWithCombo == null)
                    this.editorWithCombo = new EditorWithCombo();

                return this.editorWithCombo;
            }
        }

		#endregion EditorWithCombo

		#region DateTimeEditor

        public DateTimeEditor DateTimeEditor
        {
            get
            {
                if (this.dateTimeEditor == null)
                    this.dateTimeEditor = new DateTimeEditor();

                return this.dateTimeEditor;
            }
        }

		#endregion DateTimeEditor

		#region CheckEditor
		public CheckEditor CheckEditor
		{
			get
			{
				if ( this.checkEditor == null )
				{
					this.checkEditor = new CheckEditor();
					// Set only once, at creation. Because the instance is shared, this centered
					// check alignment applies to every column that uses the check editor.
					this.checkEditor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				}

				return this.checkEditor;
			}
		}
		#endregion CheckEditor

		#region ColorPickerEditor
		public ColorPickerEditor ColorPickerEditor
		{
			get
			{
				if ( this.colorPickerEditor == null )
					this.colorPickerEditor = new ColorPickerEditor();

				return this.colorPickerEditor;
			}
		}
		#endregion ColorPickerEditor

		#region ImageRenderer

		public EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				if ( this.imageRenderer == null )
					this.imageRenderer = new EmbeddableImageRenderer();

				return this.imageRenderer;
			}
		}

		#endregion ImageRenderer
	}
	#endregion EmbeddableEditorManager
}
