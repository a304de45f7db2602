#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;


#endregion Using directives

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// UltraImageRendererColumn represents a <see cref="Column"/> that uses the <see cref="Infragistics.Win.UltraWinEditors.UltraPictureBox"/> control as the editor.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraPictureBox.png")]
    public class UltraImageRendererColumn : UltraColumnBase
    {
        #region Nested Types

        #region ColumnOwner

        /// <summary>
        /// Owner class for UltraImageRendererColumn
        /// </summary>
        protected internal class ColumnOwner : UltraColumnBase.ColumnOwner
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the ColumnOwner.
            /// </summary>
            /// <param name="column">The object for which this instance is the owner.</param>
            public ColumnOwner(UltraImageRendererColumn column)
                : base(column)
            {
            }

            #endregion Constructor
        }

        #endregion ColumnOwner		

        #endregion Nested Types

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraImageRendererColumn class.
        /// </summary>
        public UltraImageRendererColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UltraImageRendererColumn class.
        /// </summary>
        /// <param name="container">The container to add to.</param>
        public UltraImageRendererColumn(IContainer container)
            : base(container)
        {
        }
        #endregion Constructor

        #region Overrides
        #region CreateEditor

        /// <summary>
        /// CreateEditor is called when we need a new editor for this column. Derived classes
        /// should override to return the specific type of editor.
        /// </summary>
        /// <returns>An EmbeddableEditorBase.</returns>
        protected override EmbeddableEditorBase CreateEditor()
        {
            // The image renderer is bound to this column's Owner, like the other editors.
            EmbeddableImageRenderer editor = new EmbeddableImageRenderer(this.Owner);
            return editor;
        }
        #endregion CreateEditor		

        #region DefaultSortMode

        /// <summary>
        /// Returns the default DataGridViewColumnSortMode for the Column.
        /// </summary>
        protected override DataGridViewColumnSortMode DefaultSortMode
        {
            get
            {
                // Images have no ordering, so this column is not sortable by default.
                return DataGridViewColumnSortMode.NotSortable;
            }
        }
        #endregion DefaultSortMode
		
        #region InitializeEditor

        /// <summary>
        /// Initializes the cache with the subobjects from the editor instance.
        /// </summary>
        protected override void InitializeEditor()
        {
            base.InitializeEditor();

            // Runs after the base initialization so this value replaces whatever the editor
            // started with. It matches the DrawBorderShadow attribute DefaultValue(false).
            this.EmbeddableImageRenderer.DrawBorderShadow = false;
        }
        #endregion InitializeEditor		

        #region CreateOwner

        /// <summary>
        /// Creates a new column owner. The owner is responsible for returning
        /// the elements that will be rendered for this column.
        /// </summary>
        /// <returns>Returns a new column owner.</returns>
        protected override UltraColumnBase.ColumnOwner CreateOwner()
        {
            // A plain owner; this column adds no overrides to the base owner.
            return new ColumnOwner(this);
        }
        #endregion CreateOwner

        #region FormattedValueType

        /// <summary>
        /// Returns the type to use when setting the FormattedValue property
        /// </summary>
        protected internal override Type FormattedValueType
        {
            get
            {
                // Cells carry images, not text, so the formatted value is typed as object rather
                // than string.
                return typeof(object);
            }
        }
        #endregion FormattedValueType

        #region InitializeFrom

        /// <summary>
        /// Copies the settings of another column into this column.
        /// </summary>
        /// <param name="source">The object whose properties will be used to initialize the current instance.</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            // The base copies the common settings. Only an image-renderer source gives the six
            // properties below.
            base.InitializeFrom(source);

            UltraImageRendererColumn sourceObject = source as UltraImageRendererColumn;

            if (sourceObject == null)
                return;

            // Each assignment goes through the public setter, so every one of these six dirties
            // the child elements once.
            this.BorderShadowColor = sourceObject.BorderShadowColor;
            this.BorderShadowDepth = sourceObject.BorderShadowDepth;
            // The Image is assigned by reference, so both columns hold the same Image object.
            this.DefaultImage = sourceObject.DefaultImage;
            this.DrawBorderShadow = sourceObject.DrawBorderShadow;
            this.MaintainAspectRatio = sourceObject.MaintainAspectRatio;
            this.ScaleImage = sourceObject.ScaleImage;
        }
        #endregion InitializeFrom

        #endregion Overrides

        #region Private Properties

        #region EmbeddableImageRenderer

        private EmbeddableImageRenderer EmbeddableImageRenderer
        {
            get
            {
                return this.Editor as EmbeddableImageRenderer;
            }
        }
        #endregion EmbeddableImageRenderer


        #endregion Private Properties

        #region Public Properties

        #region BorderShadowColor

        /// <summary>
        /// Returns or sets the color used for rendering the border shadows of the image.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or specifies the color used for rendering the border shadows of images held by the underlying PictureBox. This setting is not used
        /// unless the DrawBorderShadow property is set to true. The border shadow depth is controlled by the <see cref="BorderShadowDepth"/> property.
        /// </p>
        /// <seealso cref="DrawBorderShadow"/>
        /// <seealso cref="BorderShadowDepth"/>
        /// </remarks>
        [DefaultValue(typeof(Color), null)]
        [LocalizedDescription("LD_UltraImageRendererColumn_P_BorderShadowColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color BorderShadowColor
        {
            get
            {
                // Every value is held by the editor; the column keeps no field of its own.
                return this.EmbeddableImageRenderer.BorderShadowColor;

            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.BorderShadowColor = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }

        #endregion BorderShadowColor		
		
        #region BorderShadowDepth

        /// <summary>
        /// Returns or sets the depth used when drawing border shadows. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or specifies the amount of buffer used in the drawing of a border shadow for this column's associated image. A higher value
        /// creates a shadow with more buffer, and a lower value creates a shadow with less buffer.
        /// </p>
        /// <seealso cref="DrawBorderShadow"/>
        /// <seealso cref="BorderShadowColor"/>
        /// </remarks>
        [DefaultValue((byte)5)]
        [LocalizedDescription("LD_UltraImageRendererColumn_P_BorderShadowDepth")]
        [LocalizedCategory("LC_Appearance")]
        public byte BorderShadowDepth
        {
            get
            {
                return this.EmbeddableImageRenderer.BorderShadowDepth;
            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.BorderShadowDepth = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }
        #endregion BorderShadowDepth

        #region DefaultImage

        /// <summary>
        /// Returns or sets the default image displayed by the column. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or specifies the default image displayed by the column. This image will be displayed when no other image is available for display.
        /// The scaling of this image works in the same manner as a cell's individual image with the difference being that the default image is fitted to
        /// the <see cref="Infragistics.Win.UltraWinGrid.Column"/>'s width and the individual images are fitted to the <see cref="Infragistics.Win.UltraWinGrid.Cell"/> or <see cref="Infragistics.Win.UltraWinGrid.Row"/>'s height.
        /// </p>
        /// <seealso cref="DrawBorderShadow"/>
        /// <seealso cref="BorderShadowColor"/>
        /// <seealso cref="BorderShadowDepth"/>
        /// <seealso cref="ScaleImage"/>
        /// <seealso cref="MaintainAspectRatio"/>
        /// </remarks>
        [LocalizedDescription("LD_UltraImageRendererColumn_P_DefaultImage")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        public Image DefaultImage
        {
            get
            {
                return this.EmbeddableImageRenderer.DefaultImage;
            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.DefaultImage = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }

        #endregion DefaultImage
		
        #region DrawBorderShadow

        /// <summary>
        /// Returns or sets the boolean flag that controls whether or not border shadows are drawn around this column's images. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or specifies whether border shadows are drawn around the images of this column.
        /// </p>
        /// <seealso cref="BorderShadowColor"/>
        /// <seealso cref="BorderShadowDepth"/>
        /// </remarks>
        [DefaultValue(false)]
        [LocalizedDescription("LD_UltraImageRendererColumn_P_DrawBorderShadow")]
        [LocalizedCategory("LC_Appearance")]
        public bool DrawBorderShadow
        {
            get
            {
                return this.EmbeddableImageRenderer.DrawBorderShadow;
            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.DrawBorderShadow = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }
        #endregion DrawBorderShadow

        #region MaintainAspectRatio

        /// <summary>
        /// Returns or sets the boolean flag that controls whether or not images will be scaled based on their original aspect ratio. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or controls whether or not images should be scaled based on their original aspect ratio. This setting is not used
        /// unless the <see cref="ScaleImage"/> property is set to <see cref="Infragistics.Win.ScaleImage.Always"/> or 
        /// <see cref="Infragistics.Win.ScaleImage.OnlyWhenNeeded"/>.
        /// </p>
        /// <seealso cref="ScaleImage"/>
        /// <seealso cref="DefaultImage"/>
        /// </remarks>
        [DefaultValue(true)]
        [LocalizedDescription("LD_UltraImageRendererColumn_P_MaintainAspectRatio")]
        [LocalizedCategory("LC_Appearance")]
        public bool MaintainAspectRatio
        {
            get
            {
                return this.EmbeddableImageRenderer.MaintainAspectRatio;

            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.MaintainAspectRatio = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }

        #endregion MaintainAspectRatio
		
        #region ScaleImage

        /// <summary>
        /// Returns or sets the setting which controls if, and when, the image will be scaled to fit the CellUIElement's bounds.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property returns or specifies whether, and when, images are scaled to fit the cell.
        /// </p>
        /// <seealso cref="DefaultImage"/>
        /// <seealso cref="MaintainAspectRatio"/>
        /// </remarks>
        [DefaultValue(Infragistics.Win.ScaleImage.OnlyWhenNeeded)]
        [LocalizedDescription("LD_UltraImageRendererColumn_P_ScaleImage")]
        [LocalizedCategory("LC_Appearance")]
        public ScaleImage ScaleImage
        {
            get
            {
                return this.EmbeddableImageRenderer.ScaleImage;
            }

            set
            {
                // There is no need to check if the value is equal to the existing property's
                // value, because the underlying control also does the same and does not fire
                // any notifications if the value is not being changed.
                //

                // set the property, then mark the layout as dirty
                this.EmbeddableImageRenderer.ScaleImage = value;

                // When a property is set in the column, call SafeDirtyChildElements.
                //
                this.SafeDirtyChildElements();
            }
        }
        #endregion ScaleImage		

        #endregion Public Properties
    }
}
