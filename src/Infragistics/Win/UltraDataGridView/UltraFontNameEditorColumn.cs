using System;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// UltraFontNameEditorColumn represents a <see cref="Column"/> that uses the <see cref="Infragistics.Win.UltraWinEditors.FontNameEditor"/> control as the editor.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraFontNameEditor.png")]
    public class UltraFontNameEditorColumn : UltraComboEditorColumn
    {
        /// <summary>
        /// Initializes a new instance of the UltraFontNameEditorColumn class.
        /// </summary>
        public UltraFontNameEditorColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UltraFontNameEditorColumn class.
        /// </summary>
        /// <param name="container">The container to add to.</param>
        public UltraFontNameEditorColumn(IContainer container)
            : base(container)
        {
        }

        #region CreateEditor

        /// <summary>
        /// CreateEditor is called when we need a new editor for this column. Derived classes
        /// should override to return the specific type of editor.
        /// </summary>
        /// <returns>An EmbeddableEditorBase.</returns>
        protected override EmbeddableEditorBase CreateEditor()
        {
            // Same pattern as the other columns: the editor is bound to this column's Owner.
            FontNameEditor editor = new FontNameEditor(this.Owner);
            return editor;
        }
        #endregion CreateEditor

        #region ValueList

        /// <summary>
        /// Specifies the value list to associate with this column. <i>Not used for this type of column.</i>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValueList ValueList
        {
            get
            {
                return base.ValueList;
            }

            set
            {
                // Assignment always throws; reads still return the base value list.
                throw new NotSupportedException();
            }
        }
        #endregion ValueList
		
        #region InitializeFrom

        /// <summary>
        /// Copies the settings of another column into this column.
        /// </summary>
        /// <param name="source">The object whose properties will be used to initialize the current instance.</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            // The base copies the combo settings. Only a font-name source supplies the two flags
            // below.
            base.InitializeFrom(source);

            UltraFontNameEditorColumn sourceObject = source as UltraFontNameEditorColumn;

            if (sourceObject == null)
                return;

            // Both flags live on the editor, so copying them writes straight to this column's
            // editor.
            this.ShowFontNamesInFont = sourceObject.ShowFontNamesInFont;
            this.ShowFontTypeIndicator = sourceObject.ShowFontTypeIndicator;
        }
        #endregion InitializeFrom		

        #region ShowFontNamesInFont

        /// <summary>
        /// Determines whether or not the dropdown will display font names with their respective fonts.
        /// </summary>
        [LocalizedDescription("LD_UltraFontNameEditorColumn_P_ShowFontNamesInFont")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        public bool ShowFontNamesInFont
        {
            get
            {
                // Stored on the editor, not on the column; the column holds no copy.
                return this.FontNameEditor.ShowFontNamesInFont;
            }

            set
            {
                // Writes only on change, so re-setting the same value leaves the editor untouched.
                if (value != this.FontNameEditor.ShowFontNamesInFont)
                    this.FontNameEditor.ShowFontNamesInFont = value;
            }
        }

        #endregion ShowFontNamesInFont

        #region ShowFontTypeIndicator

        /// <summary>
        /// Determines whether or not the dropdown will display indicate font type for each font name.
        /// </summary>
        [LocalizedDescription("LD_UltraFontNameEditorColumn_P_ShowFontTypeIndicator")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        public bool ShowFontTypeIndicator
        {
            get
            {
                return this.FontNameEditor.ShowFontTypeIndicator;
            }

            set
            {
                if (value != this.FontNameEditor.ShowFontTypeIndicator)
                    this.FontNameEditor.ShowFontTypeIndicator = value;
            }
        }

        #endregion ShowFontTypeIndicator

        #region Private Properties

        #region FontNameEditor

        private FontNameEditor FontNameEditor
        {
            get
            {
                // Null if Editor is not a FontNameEditor, and every property using this then
                // throws.
                return this.Editor as FontNameEditor;
            }
        }
        #endregion FontNameEditor

        #endregion Private Properties	

        #region ColumnOwner

        /// <summary>
        /// Owner class for UltraFontNameEditorColumn
        /// </summary>
        protected class ColumnOwner : UltraComboEditorColumn.ColumnOwner
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the ColumnOwner.
            /// </summary>
            /// <param name="column">The object for which this instance is the owner.</param>
            public ColumnOwner(UltraFontNameEditorColumn column)
                : base(column)
            {
            }

            #endregion Constructor
        }

        #endregion ColumnOwner
    }
}
