using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// UltraMaskEditorColumn represents a <see cref="Column"/> that uses the <see cref="Infragistics.Win.UltraWinMaskedEdit.EditorWithMask"/> control as the editor.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraMaskedEdit.png")]
    public class UltraMaskEditorColumn : UltraMaskEditorColumnBase
    {
        #region Private Members

        /// <summary>
        /// Starts as ' ', the value named by the DefaultValue attribute, until something sets it.
        /// </summary>
        private char padChar = ' ';

        /// <summary>
        /// Both holders are created lazily by their property accessors and stay null until first
        /// touched.
        /// </summary>
        private AppearanceHolder maskLiteralsAppearanceHolder = null;
        private AppearanceHolder promptCharAppearanceHolder = null;


        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UltraMaskEditorColumn class.
        /// </summary>
        public UltraMaskEditorColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UltraMaskEditorColumn class.
        /// </summary>
        /// <param name="container">The container to add to.</param>
        public UltraMaskEditorColumn(IContainer container)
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
            // The mask editor is bound to this column's Owner, which supplies the pad and prompt
            // chars.
            EditorWithMask editor = new EditorWithMask(this.Owner);
            return editor;
        }
        #endregion CreateEditor

        #region InitializeEditor

        /// <summary>
        /// Initializes the cache with the subobjects from the editor instance.
        /// </summary>
        protected override void InitializeEditor()
        {
            // Adds nothing to the base; kept as a point where subclasses can hook in.
            base.InitializeEditor();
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
            // The nested owner answers GetPadChar and GetPromptChar from this column.
            return new ColumnOwner(this);
        }

        #endregion CreateOwner

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the unmanaged.
        /// </summary>
        /// <param name="disposing">Indicates that the method was called directly or by the CLR. Use this to determine if references should be explicitly released.</param>
        protected override void Dispose(bool disposing)
        {
            // Each holder is unhooked only if it was created; the handler was attached when it was
            // created.
            if (promptCharAppearanceHolder != null)
            {
                this.promptCharAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                this.promptCharAppearanceHolder = null;
            }


            if (maskLiteralsAppearanceHolder != null)
            {
                this.maskLiteralsAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                this.maskLiteralsAppearanceHolder = null;
            }

            // Base disposal runs after the holders are detached, as in the date/time column.
            base.Dispose(disposing);
        }
        #endregion Dispose	

        #region InitializeFrom

        /// <summary>
        /// Copies the settings of another column into this column.
        /// </summary>
        /// <param name="source">The object whose properties will be used to initialize the current instance.</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            // Base settings are copied first; only a mask-editor source, including derived
            // columns, goes further.
            base.InitializeFrom(source);

            UltraMaskEditorColumn sourceObject = source as UltraMaskEditorColumn;

            if (sourceObject == null)
                return;

            // Copied from the field directly, which skips the PadChar setter's equality check.
            this.padChar = sourceObject.padChar;

            // The appearances are cloned so the two columns never share one object. A source with
            // none resets any local appearance.
            if (sourceObject.HasMaskLiteralsAppearance)
                this.MaskLiteralsAppearance = sourceObject.MaskLiteralsAppearance.Clone() as AppearanceBase;
            else if (this.HasMaskLiteralsAppearance)
                this.ResetMaskLiteralsAppearance();

            if (sourceObject.HasPromptCharAppearance)
                this.PromptCharAppearance = sourceObject.PromptCharAppearance.Clone() as AppearanceBase;
            else if (this.HasPromptCharAppearance)
                this.ResetPromptCharAppearance();

        }
        #endregion InitializeFrom	
		
        #region ResolveAppearancePhase

        /// <summary>
        /// Resolves the desired appearance properties in the corresponding 
        /// bundle of appearance properties.
        /// </summary>
        protected internal override void ResolveAppearancePhase(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea, UltraColumnBase.AppearancePhase phase)
        {
            // Column-specific appearances are merged before the base phase, so they take priority
            // over what the base resolves for the same properties. Each applies only to its own
            // editor area.
            if (area == EmbeddableEditorArea.MaskLiterals && this.HasMaskLiteralsAppearance)
                this.MaskLiteralsAppearance.MergeData(ref appearance, ref requestedProps);
            else if (area == EmbeddableEditorArea.Prompt && this.HasPromptCharAppearance)
                this.PromptCharAppearance.MergeData(ref appearance, ref requestedProps);

            // Always runs, so properties not set above are still resolved by the base.
            base.ResolveAppearancePhase(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, phase);
        }
        #endregion ResolveAppearancePhase

        #region DefaultValueType

        /// <summary>
        /// Returns the value type of a column when a value type was not specified explicitly.
        /// </summary>
        protected internal override Type DefaultValueType
        {
            get
            {
                // Without an explicit value type, masked text is stored as a string.
                return typeof(string);
            }
        }
        #endregion DefaultValueType		

        #endregion Overrides		
 
        #region Public Properties

        #region PadChar

        /// <summary>
        /// Returns or sets the PadChar for this column.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property determines the character that will be substituted for the MaskInput characters that are not entered by the user, such as fixed regions of the mask.</p>
        /// <p class="body">The PadChar pertains to data entry only, it never gets saved to or from the underlying database.</p>
        /// <p class="body">The prompt character will be substituted for positions that expect a character of the same input type, as specified by the mask characters.</p>
        /// <seealso cref="MaskInput"/>
        /// </remarks>
        [LocalizedDescription("LD_UltraMaskEditorColumn_P_PadChar")]
        [LocalizedCategory("LC_Appearance")]
        [TypeConverter(typeof(Infragistics.Win.UltraWinMaskedEdit.CharTypeConverter))]
        [DefaultValue(' ')]
        public char PadChar
        {
            get
            {
                return this.padChar;
            }
            set
            {
                // A plain field; nothing is dirtied, so cells already drawn keep the old pad char
                // until they are redrawn.
                if (value != this.padChar)
                {
                    this.padChar = value;
                }
            }
        }
        #endregion PadChar

        #region NAS v7.2 - Editor Enhancements

        #region MaskLiteralsAppearance

        /// <summary>
        /// Returns or sets the MaskLiteralsAppearance for the column.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property determines the appearance of the MaskLiterals.</p>
        /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.EditorWithMask.MaskLiteralsAppearance"/></remarks>
        [LocalizedDescription("LD_UltraMaskEditorColumn_P_MaskLiteralsAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase MaskLiteralsAppearance
        {
            get
            {
                // Reading the property creates the holder and hooks change notification; use
                // HasMaskLiteralsAppearance to test without allocating.
                if (this.maskLiteralsAppearanceHolder == null)
                {
                    this.maskLiteralsAppearanceHolder = new AppearanceHolder();
                    this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

                return this.maskLiteralsAppearanceHolder.Appearance;
            }

            set
            {
                // Skipped only when a holder with an appearance already holds this exact
                // reference.
                if (this.maskLiteralsAppearanceHolder == null ||
                    !this.maskLiteralsAppearanceHolder.HasAppearance ||
                    value != this.maskLiteralsAppearanceHolder.Appearance)
                {
                    // create the appearance holder, if necessary
                    //
                    if (this.maskLiteralsAppearanceHolder == null)
                    {
                        // Hooked once, when the holder is created.
                        this.maskLiteralsAppearanceHolder = new AppearanceHolder();
                        this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                    }

                    // set the new appearance
                    //
                    this.maskLiteralsAppearanceHolder.Appearance = value;
                    // mark the layout as dirty		
                    //
                    this.SafeDirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating if this object needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool HasMaskLiteralsAppearance
        {
            get
            {
                // A missing holder means no appearance.
                if (this.maskLiteralsAppearanceHolder != null)
                    return this.maskLiteralsAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Returns true if any property of the returned object has been set. If this method
        /// returns true, the object will be serialized into design-time generated code.
        /// </summary>		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeMaskLiteralsAppearance()
        {
            // The Has check guarantees the holder is not null on the next line.
            if (this.HasMaskLiteralsAppearance)
                return this.maskLiteralsAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the properties of the returned object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaskLiteralsAppearance()
        {
            // No-op when nothing was assigned.
            if (this.HasMaskLiteralsAppearance)
                this.maskLiteralsAppearanceHolder.Reset();
        }
        #endregion // MaskLiteralsAppearance		
  
        #region PromptCharAppearance

        /// <summary>
        /// Returns or sets the PromptCharAppearance for the column.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property determines the appearance of the PromptChar.</p>
        /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.EditorWithMask.PromptCharAppearance"/></remarks>
        [LocalizedDescription("LD_UltraMaskEditorColumn_P_PromptCharAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase PromptCharAppearance
        {
            get
            {
                // Reading the property creates the holder and hooks change notification; use
                // HasPromptCharAppearance to test without allocating.
                if (this.promptCharAppearanceHolder == null)
                {
                    this.promptCharAppearanceHolder = new AppearanceHolder();
                    this.promptCharAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

                return this.promptCharAppearanceHolder.Appearance;
            }

            set
            {
                // Skipped only when a holder with an appearance already holds this exact
                // reference.
                if (this.promptCharAppearanceHolder == null ||
                    !this.promptCharAppearanceHolder.HasAppearance ||
                    value != this.promptCharAppearanceHolder.Appearance)
                {
                    // create the appearance holder, if necessary
                    //
                    if (this.promptCharAppearanceHolder == null)
                    {
                        // Hooked once, when the holder is created.
                        this.promptCharAppearanceHolder = new AppearanceHolder();
                        this.promptCharAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                    }

                    // set the new appearance
                    //
                    this.promptCharAppearanceHolder.Appearance = value;
                    // mark the layout as dirty		
                    //
                    this.SafeDirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating if this object needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool HasPromptCharAppearance
        {
            get
            {
                // A missing holder means no appearance.
                if (this.promptCharAppearanceHolder != null)
                    return this.promptCharAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Returns true if any property of the returned object has been set. If this method
        /// returns true, the object will be serialized into design-time generated code.
        /// </summary>		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializePromptCharAppearance()
        {
            // The Has check guarantees the holder is not null on the next line.
            if (this.HasPromptCharAppearance)
                return this.promptCharAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the properties of the returned object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPromptCharAppearance()
        {
            // No-op when nothing was assigned.
            if (this.HasPromptCharAppearance)
                this.promptCharAppearanceHolder.Reset();
        }
        #endregion // PromptCharAppearance

        #endregion // NAS v7.2 - Editor Enhancements

        #endregion Public Properties	

        #region ColumnOwner

        /// <summary>
        /// Owner class for UltraMaskEditorColumn
        /// </summary>
        protected class ColumnOwner : UltraMaskEditorColumnBase.ColumnOwner
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the ColumnOwner.
            /// </summary>
            /// <param name="column">The object for which this instance is the owner.</param>
            public ColumnOwner(UltraMaskEditorColumn column)
                : base(column)
            {
            }

            #endregion Constructor

            #region Private Properties

            #region UltraMaskEditorColumn

            private UltraMaskEditorColumn UltraMaskEditorColumn
            {
                get
                {
                    // Null if this owner's column is not an UltraMaskEditorColumn, and then both
                    // Get methods below throw.
                    return this.Column as UltraMaskEditorColumn;
                }
            }
            #endregion UltraMaskEditorColumn

            #endregion Private Properties

            #region Methods

            #region GetPadChar

            /// <summary>
            /// Returns the char to use when displaying the pad chars if GetMaskDisplayMode returns 
            /// UltraWinMaskedEdit.MaskMode.IncludeBoth
            /// </summary>
            /// <param name="ownerContext">Context to be used when determining what is being rendered. The implementation should
            /// be able to handle the case where the context is null. This is done to simplify correctly rendering the exact
            /// number of sample elements when the control is first shown and there are no real elements.</param>
            /// <param name="padChar">The pad character for the associated column</param>
            public override bool GetPadChar(object ownerContext, out char padChar)
            {
                // Reads the field, so the same pad char is used for every row and context,
                // including a null one. Returning true means the value is supplied here.
                padChar = this.UltraMaskEditorColumn.padChar;
                return true;
            }
            #endregion GetPadChar

            #region GetPromptChar

            /// <summary>
            /// Returns the char to use when displaying the prompt
            /// </summary>
            /// <param name="ownerContext">Context to be used when determining what is being rendered. The implementation should
            /// be able to handle the case where the context is null. This is done to simplify correctly rendering the exact
            /// number of sample elements when the control is first shown and there are no real elements.</param>
            /// <param name="promptChar">The character to use when displaying the prompt</param>
            public override bool GetPromptChar(object ownerContext, out char promptChar)
            {
                // Comes from the inherited PromptChar and is the same for every row and context.
                promptChar = this.UltraMaskEditorColumn.PromptChar;
                return true;
            }
            #endregion GetPromptChar
            #endregion Methods


        }
        #endregion ColumnOwner		

    }
}
