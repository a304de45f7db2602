using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Design;


using Infragistics.Shared;













using Infragistics.Win.UltraWinEditors;


namespace Infragistics.Win.UltraDataGridView
{
	#region UltraOptionSetEditorColumn


	/// <summary>
    /// <BOLD>Represents</BOLD> a column that can be assigned to one or more <b>UltraDataGridView</b> columns. 
	/// This type of column uses an <b>OptionSetEditor</b> (<see cref="Infragistics.Win.UltraWinEditors.OptionSetEditor"/>) 
	/// as the cell editor.
	/// </summary>	
	/// 
	[ToolboxBitmapAttribute(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraOptionSet.png" )]    
    public class UltraOptionSetEditorColumn : UltraColumnBase
	{
		#region   Members


        /// <summary>
        /// Created lazily by the ValueList getter, which subscribes SubObjectPropChanged; Dispose
        /// and the setter unsubscribe it.
        /// </summary>
        private ValueList valueList;
		#endregion //Members

		#region   Constructor


        /// <summary>
        /// Initializes a new instance of the <see cref="UltraOptionSetEditorColumn"/> class.
        /// </summary>
		public UltraOptionSetEditorColumn()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraOptionSetEditorColumn"/> class.
        /// </summary>
        /// <param name="container">Container</param>
		public UltraOptionSetEditorColumn( IContainer container ) : base( container )
		{
		}
		#endregion //Constructor

		#region   Overrides


		#region   Methods


		#region   Public


		#endregion //Public
		#region   Protected


		#region   CreateEditor

		/// <summary>
		/// Creates a new <b>EmbeddableEditorBase</b> object.
		/// </summary>
		/// <returns>A new cell editor</returns>
		protected override EmbeddableEditorBase CreateEditor() 
		{
			// A fresh OptionSetEditor is built on this column's Owner, so it reads item settings
			// through ColumnOwner below.
			return this.CreateEditorInternal();
		}
		#endregion //CreateEditor

		#region   CreateOwner


        /// <summary>
        /// Creates the UltraColumnBase.ColumnOwner for this column.
        /// </summary>
        /// <returns></returns>
        protected override UltraColumnBase.ColumnOwner CreateOwner()
        {
            // The owner supplies the column's ValueList to the editor through GetValueList.
            return new UltraOptionSetEditorColumn.ColumnOwner(this);
        }

		#endregion //CreateOwner


        #region   Dispose


        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="disposing">Specifies whether or not this objects Dispose method was explicitly called</param>
        protected override void Dispose(bool disposing)
		{
			// The handler is detached here before the base releases its own resources.
			if (this.valueList != null)
			{
				// Unsubscribing keeps a ValueList shared with other columns from calling back into
				// this disposed column.
				this.valueList.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
			}

			base.Dispose(disposing);
		}
		#endregion //Dispose

		#region   KeyEntersEditMode


        /// <summary>
        /// Determines whether the specified key causes the cell to enter edit mode.
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        /// <returns>
        /// <b>True</b> if the key causes the cell to enter edit mode.
        /// </returns>
        protected internal override bool KeyEntersEditMode(KeyEventArgs e)
        {
            // Letters, digits, numpad keys through F24 and the OEM range start editing, and so
            // does Space without Shift. F1 and F10 are left out, as is any Alt or Control chord.
            // For example, Ctrl+A falls through to the base class.
            if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z ||
				e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 ||
				e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.F24 ||
				e.KeyCode >= Keys.Oem1 && e.KeyCode <= Keys.OemBackslash ||
                (e.KeyCode == Keys.Space && !e.Shift) ) &&
				e.KeyCode != Keys.F1 &&
				e.KeyCode != Keys.F10 &&
				e.Alt == false &&
				e.Control == false)
                return true;
            else
                return base.KeyEntersEditMode(e);
        }
        #endregion //KeyEntersEditMode


        #region   OnCellKeyDown

        /// <summary>
        /// Called when a key is pressed while the edit mode is active (i.,e. in a TextBox).
        /// </summary>
        /// <param name="e"></param>
        /// <param name="rowIndex"></param>
        protected internal override void OnCellKeyDown(KeyEventArgs e, int rowIndex)
        {
            // Keys pressed while editing are forwarded to the owner's KeyDown, not to the base
            // handling.
            this.Owner.RaiseKeyDown(e);
        }

        #endregion //OnCellKeyDown


        #region   PrepareForEdit


        /// <summary>
        /// Prepares a cell for editing.
        /// </summary>
        /// <param name="selectAll">Determines whether all text in the cell editor is selected.</param>
        /// <param name="cell">The cell to be edited.</param>
        protected internal override void PrepareForEdit(bool selectAll, UltraDataGridViewCell cell)
        {
            // Nothing happens unless edit mode is wanted and the editor is not already active, so
            // a second call does not re-enter edit mode.
            if (this.ShouldEnterEditModeResolved && !cell.EditorIsInEditMode)
			{
				// The cell is selected before the editor enters edit mode.
				if ( !cell.Selected )
					cell.Selected = true;

				// The editor is attached to the UI element drawn for this cell.
				this.OptionSetEditor.EnterEditMode( ControlUIElement.GetElementFromCell(cell) );

                // A synthetic mouse down and up is replayed, so the click that started editing
                // also acts on the option item under the pointer.
                ProcessMouseDown(cell);
                ProcessMouseUp(cell);

                // Save the current editor as the last editor in edit mode.
                //
                this.lastEditorInEditMode = Editor;
            }
        }
		#endregion //PrepareForEdit

		#region   IsInputKey


        /// <summary>
        /// Determines whether or not the passed in keyCode should be passed along to the ProcessDialogKey void.
        /// Normally, the grid handles certain keyboard input, but in cases where we have a cell editor in 
        /// edit mode such as UltraTextEditor, we need to handle certain keyboard input before the grid does.
        /// </summary>
        /// <param name="keyData">The key that was pressed</param>
        /// <param name="dataGridViewWantsInputKey">A bool specifying whether or not the Grid wants the input key</param>
        /// <returns>A bool specifying whether or not the key will be handled by the cell editor</returns>
        protected internal override bool IsInputKey(System.Windows.Forms.Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Override the delete key because the grid treats it special
            if ( keyData == System.Windows.Forms.Keys.Delete )
                return true;

            // Let the option set change its selection when the caret
            // is at either end of the text.
            if (keyData == Keys.Left &&
                Editor.IsInEditMode &&
                Editor.SelectionStart == 0)
                return false;

            // With the caret at the end of the value text, Right goes to the option set rather
            // than the text. A null Editor.Value counts as empty text.
            if (keyData == Keys.Right &&
                Editor.IsInEditMode &&
                Editor.SelectionStart == Convert.ToString(Editor.Value).Length)
                return false;

            // Any key not handled above follows the base rule.
            return base.IsInputKey(keyData, dataGridViewWantsInputKey);
        }
		#endregion //IsInputKey

		#region   OnCellMouseDown

		/// <summary>
		/// Called when a mouse button is pressed over a cell of this column.
		/// </summary>
		/// <param name="e">The mouse event arguments.</param>
		protected internal override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// A mouse press always asks for edit mode, which PrepareForEdit then checks through
			// ShouldEnterEditModeResolved.
			this.shouldEnterEditMode = true;
			base.OnCellMouseDown(e);
		}
		#endregion //OnCellMouseDown

		#region   InitializeFrom

		/// <summary>
		/// Initialize this instance from the specified source.
		/// </summary>
		/// <param name="source">The source <see cref="UltraColumnBase"/> object.</param>
		protected override void InitializeFrom(UltraColumnBase source)
		{
			// Base settings are copied first. Option-set settings are copied only when the source
			// is the same column type.
			base.InitializeFrom(source);

			UltraOptionSetEditorColumn optionSetColumnSource = source as UltraOptionSetEditorColumn;

			if (optionSetColumnSource == null)
				return;

			// These properties write straight to the editor, so they must be copied after the
			// editor exists.
			this.ItemOrigin = optionSetColumnSource.ItemOrigin;
			this.ItemSpacingHorizontal = optionSetColumnSource.ItemSpacingHorizontal;
			this.ItemSpacingVertical = optionSetColumnSource.ItemSpacingVertical;
			this.TextIndentation = optionSetColumnSource.TextIndentation;
			// The ValueList instance is shared with the source, not copied. The setter hooks
			// this column's handler onto it.
			this.ValueList = optionSetColumnSource.ValueList;
		}
		#endregion //InitializeFrom

		#region   ResolveAppearancePhase

		/// <summary>
		/// Resolves the appearance at a specified phase. Option items get a transparent back color.
		/// </summary>
		/// <param name="ownerContext">An object that identifies some underlying context.</param>
		/// <param name="appearance">AppearanceData structure that receives the appearance</param>
		/// <param name="requestedProps"><see cref="AppearancePropFlags"/> that specifies which properties to resolve.</param>
		/// <param name="area"><see cref="EmbeddableEditorArea"/> enumeration indicating the requested UIElement.</param>
		/// <param name="hotTracking">If true, the Area is in a hot state.</param>
		/// <param name="customArea">Name of the custom area for painting that is to be resolved.</param>
		/// <param name="phase">Resolution phase.</param>
		protected internal override void ResolveAppearancePhase( object ownerContext,
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area,
			bool hotTracking,
			string customArea,
			AppearancePhase phase )
		{
			// Custom areas and the "ItemAppearance" area return early, so they never reach the
			// base resolution.
			if ( area == EmbeddableEditorArea.Custom || customArea == "ItemAppearance" )
			{
				// BackColor is set only if still requested and unset. Clearing its flag then stops
				// later phases from overriding the transparency.
				if ( UltraColumnBase.ShouldSetAppearanceProp( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Color.Transparent;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				return;
			}

			base.ResolveAppearancePhase( ownerContext, ref appearance,
				ref requestedProps, area, hotTracking, customArea, phase );
		}
		#endregion //ResolveAppearancePhase

		#endregion //Protected

		#region   Private

		/// <summary>
		/// The editor is bound to this column's Owner, not to the grid.
		/// </summary>
		private OptionSetEditor CreateEditorInternal()
		{
			return new OptionSetEditor( this.Owner );
		}

		#endregion //Private

		#endregion //Methods

		#region   Properties


		#region   Protected


		#region   FormattedValueType

		/// <summary>
		/// The type of the value formatted for display.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		protected internal override System.Type FormattedValueType
		{
			// Declaring object lets an unbound column hold any value type.
			get
			{
				// The base implementation looks at the value list type in the value list.
				// When working unbound there is no value list, so any value type must be allowed.
				return typeof(object);
			}
		}
		#endregion //FormattedValueType

		#endregion //Protected

		#region   Public

		#region   ItemOrigin


		/// <summary>
		/// <p class="body">The <b>ItemOrigin</b> property provide access to the location that the first item in the <b>OptionSetEditor</b>
		/// will be displayed.         </p>
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the origin will be at (0,0).</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraOptionSetEditorColumn_P_ItemOrigin") ]		
		public Point ItemOrigin 
		{
			get 
			{
				// Property values live in the editor, not in fields, so they exist only while
				// Editor is an OptionSetEditor.
				return this.OptionSetEditor.ItemOrigin;
			}			
			set
			{
				this.OptionSetEditor.ItemOrigin = value;
				// Dirtying the child elements redraws cells with the new origin. The spacing and
				// indentation setters do not do this.
				this.SafeDirtyChildElements();
			}
		}
		#endregion //ItemOrigin
		#region   ItemSpacingHorizontal


		/// <summary>
		/// <p class="body">The <b>ItemSpacingHorizontal</b> property provide access to the horizontal spacing, in pixels, between the items in 
		/// the <b>OptionSetEditor</b>.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, there will be no spacing.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraOptionSetEditorColumn_P_ItemSpacingHorizontal") ]		
		public int ItemSpacingHorizontal
		{
			get
			{
				return this.OptionSetEditor.HorizontalItemSpacing;
			}
			set
			{
				this.OptionSetEditor.HorizontalItemSpacing = value;
			}
		}
		#endregion //ItemSpacingHorizontal
		#region   ItemSpacingVertical


		/// <summary>
		/// <p class="body">The <b>ItemSpacingVertical</b> property provide access to the vertical spacing, in pixels, between the items in 
		/// the <b>OptionSetEditor</b>.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, there will be no spacing.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraOptionSetEditorColumn_P_ItemSpacingVertical") ]		
		public int ItemSpacingVertical
		{
			get
			{
				return this.OptionSetEditor.VerticalItemSpacing;
			}
			set
			{
				this.OptionSetEditor.VerticalItemSpacing = value;
			}
		}
		#endregion //ItemSpacingVertical
		#region   OptionSetEditor


		/// <summary>
		/// The option set editor within the column.
		/// </summary>
		private OptionSetEditor OptionSetEditor
		{
			get
			{
				// Returns null if Editor is some other type; the property accessors then throw
				// NullReferenceException.
				return this.Editor as OptionSetEditor;
			}
		}

		#endregion //OptionSetEditor
		#region   TextIndentation


		/// <summary> <p>The <b>TextIndentation</b> property provide access to the indentation of the text within the option item from its left margin.</p></summary>
		/// <remarks><p class="body">By defult, the indentation will be 0.</p></remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraOptionSetEditorColumn_P_TextIndentation") ]		
		public int TextIndentation 
		{
			get 
			{
				return this.OptionSetEditor.TextIndentation;
			}
			set 
			{
				this.OptionSetEditor.TextIndentation = value;
			}
		}
		#endregion //TextIndentation

		#region   ValueList


		/// <summary>
		/// Returns or sets a <b>ValueList </b> containing the items to display in a cell.
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraOptionSetEditorColumn_P_ValueList")]
		public virtual ValueList ValueList
		{
			get 
			{
				// Lazy creation means reading this property always yields a non-null list that
				// this column listens to.
				if (this.valueList == null)
				{
					this.valueList = new ValueList();
					this.valueList.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
				}

				return this.valueList;
			}
			set 
			{
				// The old list is unhooked before being replaced, and a list assigned here is
				// hooked.
				if (this.valueList != null)
					this.valueList.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;

				// Setting null is allowed; the next read then creates and hooks a fresh empty
				// list.
				this.valueList = value;
				if (this.valueList != null)
					this.valueList.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
				this.SafeDirtyChildElements();
			}
		}
		#endregion //ValueList

		#endregion //Public
		#endregion //Properties
		#endregion //Overrides

		#region   nested classes


		#region   ColumnOwner

        /// <summary>
        /// Owner for the <see cref="T:Infragistics.Win.UltraDataGridView.UltraOptionSetEditorColumn" />.
        /// </summary>
        protected internal class ColumnOwner : UltraColumnBase.ColumnOwner
        {
            /// <summary>
            /// Constructor. Creates a new instance of <see cref="T:Infragistics.Win.UltraDataGridView.UltraOptionSetEditorColumn.ColumnOwner" />.
            /// </summary>
            /// <param name="column"><see cref="T:Infragistics.Win.UltraDataGridView.UltraOptionSetEditorColumn" />.</param>
            public ColumnOwner(UltraOptionSetEditorColumn column)
                : base(column)
            {
            }

            /// <summary>
            /// A cast helper; it is null if the owner was built for another column type.
            /// </summary>
            private UltraOptionSetEditorColumn UltraOptionSetEditorColumn
            {
                get
                {
                    return this.Column as UltraOptionSetEditorColumn;
                }
            }

            /// <summary>
            /// Retrieves the option set editor value list.
            /// </summary>
            /// <param name="ownerContext">Owner context.</param>
            /// <returns>Value list.</returns>
            public override IValueList GetValueList(object ownerContext)
            {
                // The editor reads items live from the column each time, so a ValueList swap takes
                // effect without rebuilding the editor.
                return this.UltraOptionSetEditorColumn.ValueList;
            }

        }

        #endregion //ColumnOwner

        #endregion //nested classes

    }

    #endregion UltraOptionSetEditorColumn

    #region UltraProgressBarEditorColumn
    /// <summary> <p class="body">The <b>UltraProgressBarEditorColumn</b> is a column that can be assigned to one or more <B>UltraDataGridView </B> columns. 
    /// This type of column uses a UltraProgressBar as a cell editor.</p></summary>	
    [ToolboxBitmapAttribute(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraProgressBar.png" )]    
    public class UltraProgressBarEditorColumn : UltraColumnBase
    {
        #region Private Members

        /// <summary>
        /// Never assigned in this class, so HasFillAppearance stays false unless something else
        /// sets it.
        /// </summary>
        private AppearanceHolder fillAppearanceHolder;
        /// <summary>
        /// Orientation is kept on the column and reaches the editor through ColumnOwner.IsVertical.
        /// </summary>
        private System.Windows.Forms.Orientation orientation;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraProgressBarEditorColumn"/> class.
        /// </summary>
        public UltraProgressBarEditorColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraProgressBarEditorColumn"/> class.
        /// </summary>
        /// <param name="container">Container</param>
        public UltraProgressBarEditorColumn( IContainer container ) : base( container )
        {
        }

        #endregion Constructors

        #region Base Class (UltraColumnBase) Overrides

        #region CreateEditor

        /// <summary>
        /// Creates a new <b>EmbeddableEditorBase</b> object.
        /// </summary>
        /// <returns>A new cell editor</returns>
        protected override EmbeddableEditorBase CreateEditor() 
        {
            // The progress bar editor is bound to this column's Owner.
            return this.CreateEditorInternal();
        }

        #endregion CreateEditor

        #region FormattedValueType

        /// <summary>
        /// The type of the value formatted for display.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected internal override System.Type FormattedValueType
        {
            get
            {
				// Declaring object allows any bound value type instead of a fixed formatted type.
				return typeof(object);
			}
		}

        #endregion FormattedValueType

        #region CreateOwner

        /// <summary>
        /// Creates the <see cref="T:Infragistics.Win.UltraDataGridView.UltraColumnBase.ColumnOwner"/> for this column.
        /// </summary>
        /// <returns></returns>
        protected override UltraColumnBase.ColumnOwner CreateOwner()
        {
            // The owner supplies the format and orientation to the editor.
            return new UltraProgressBarEditorColumn.ColumnOwner(this);
        }
        #endregion CreateOwner

        #region InitializeFrom

        /// <summary>
        /// Initialize this instance from the specified source.
        /// </summary>
        /// <param name="source">The source <see cref="UltraColumnBase"/> object.</param>
        protected override void InitializeFrom( UltraColumnBase source )
        {
            // Base settings are copied first; the rest only when the source is also a progress bar
            // column.
            base.InitializeFrom( source );

            UltraProgressBarEditorColumn progressBarEditorColumnSource = source as UltraProgressBarEditorColumn;

            if ( progressBarEditorColumnSource == null )
                return;

			// The fill appearance is cloned so the two columns do not share one appearance object.
			// When the source has none, this column's own fill appearance is reset.
			if (progressBarEditorColumnSource.HasFillAppearance)
			{
				this.FillAppearance = progressBarEditorColumnSource.FillAppearance.Clone() as AppearanceBase;
			}
			else if (this.HasFillAppearance)
			{
				this.ResetFillAppearance();
			}

			// Maximum is set before Minimum. Copying a range that lies wholly below the current
			// one could still hit the editor's Maximum > Minimum rule in between.
			this.Maximum = progressBarEditorColumnSource.Maximum;
			this.Minimum = progressBarEditorColumnSource.Minimum;
			// The field is written directly, so no redraw is triggered as the setter would do.
			this.orientation = progressBarEditorColumnSource.orientation;
			// The source's percent settings are appended to any this column already has, not
			// swapped in.
			this.PercentSettings.CloneAndAppendContents(progressBarEditorColumnSource.PercentSettings);
			this.SegmentWidth = progressBarEditorColumnSource.SegmentWidth;
			this.Style = progressBarEditorColumnSource.Style;
			this.TextVisible = progressBarEditorColumnSource.TextVisible;
        }

        #endregion InitializeFrom

        #region ResolveAppearancePhase

        /// <summary>
        /// Resolves the appearance at a specified phase.
        /// </summary>
		/// <param name="ownerContext">An object that identifies some underlying context.</param>
		/// <param name="appearance">AppearanceData structure that receives the appearance</param>
        /// <param name="requestedProps"><see cref="AppearancePropFlags"/> that specifies which properties to resolve.</param>
        /// <param name="area"><see cref="EmbeddableEditorArea"/> enumeration indicating the requested UIElement.</param>
        /// <param name="hotTracking">If true, the Area is in a hot state.</param>
        /// <param name="customArea">Name of the custom area for painting that is to be resolved. This is the same string that is passed into DrawImageBackground and DrawBackColor.</param>
        /// <param name="phase">Resolution phase.</param>
        protected internal override void ResolveAppearancePhase( object ownerContext,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            EmbeddableEditorArea area,
            bool hotTracking,
            string customArea,
            AppearancePhase phase )
        {
            // Only the Fill area gets the progress bar's fill appearance; every area then falls
            // through to the base.
            if ( area == EmbeddableEditorArea.Fill )
            {
                // ownerContext is expected to be the cell; with any other object the cast yields
                // null.
                UltraDataGridViewCell cell = ownerContext as UltraDataGridViewCell;

                Infragistics.Win.UltraWinProgressBar.ProgressBarEmbeddableUIElement progressBarEditorElement = this.GetElementFromCell( cell ) as Infragistics.Win.UltraWinProgressBar.ProgressBarEmbeddableUIElement; 
                // The fill is resolved first, so the properties it sets are no longer requested
                // when the base resolves.
                Infragistics.Win.UltraWinProgressBar.UltraProgressBar.ResolveFillAppearance( progressBarEditorElement, ref appearance, ref requestedProps );
            }
            
            // This runs for every area, including Fill, to fill in whatever is still unresolved.
            base.ResolveAppearancePhase( ownerContext, ref appearance,
                ref requestedProps, area, hotTracking, customArea, phase );
        }

        #endregion ResolveAppearancePhase

        #endregion Base Class (UltraColumnBase) Overrides

        #region Private Implementation

        /// <summary>
        /// A new ProgressBarEditor is created on this column's Owner.
        /// </summary>
        private Infragistics.Win.UltraWinProgressBar.ProgressBarEditor CreateEditorInternal()
		{
            return new Infragistics.Win.UltraWinProgressBar.ProgressBarEditor( this.Owner );
		}

        #endregion Private Implementation

        #region Public Implementation

        #region FillAppearance

        /// <summary>
        /// An <see cref="AppearanceBase">Appearance</see> object that determines the visual attributes of the progress bar.
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_FillAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase FillAppearance
        {
            get
            {
                // The appearance is held by the editor, not by the column.
                return this.ProgressBarEditor.FillAppearance;
            }

            set
            {
                this.ProgressBarEditor.FillAppearance = value;
            }
        }

        /// <summary>
        /// Indicates whether a <b>FillAppearance</b> has been established
        /// </summary>
        /// <seealso cref="FillAppearance"/>
        /// <seealso cref="ResetFillAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool HasFillAppearance 
        {
            get 
            {
                // With no holder there is no appearance, so Reset and ShouldSerialize do nothing.
                if ( this.fillAppearanceHolder != null )
                    return this.fillAppearanceHolder.HasAppearance;

                return false;

            }
        }

        /// <summary>
        /// Used by the designer [Advanced].
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeFillAppearance() 
        {
            if ( this.HasFillAppearance )
                return this.fillAppearanceHolder.ShouldSerialize();

            return false;
        }
		
		/// <summary>
		/// Resets the <b>FillAppearance</b> object to its default settings.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFillAppearance() 
        {
            if ( this.HasFillAppearance )
                this.fillAppearanceHolder.Reset();
        }

        #endregion FillAppearance

        #region Maximum

        /// <summary> <p class="body">The <b>Maximum</b> property determines maximum value of the progress bar.</p></summary>
        /// <remarks><p class="body">The default value for the <b>Maximum</b> property is 100. The value of the <b>Maximum</b> property must be greater than the <b>Minimum</b> property.</p></remarks>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_Maximum")]
        [DefaultValue(100)]
        [RefreshProperties(RefreshProperties.All)]
        public int Maximum
        {
            get
            {
                return this.ProgressBarEditor.Maximum;
            }
            set
            {
                // Equal values return early, so the editor is not touched.
                if ( this.Maximum == value )
                    return;

                this.ProgressBarEditor.Maximum = value;
            }
        }

        #endregion Maximum

        #region Minimum

        /// <summary> <p class="body">The <b>Minimum</b> property determines minimum value of the progress bar.</p></summary>
        /// <remarks><p class="body">The default value for the <b>Minimum</b> property is 0. The value of the <b>Maximum</b> property must be greater than the <b>Minimum</b> property.</p></remarks>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_Minimum")]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.All)]
        public int Minimum
        {
            get
            {
                return this.ProgressBarEditor.Minimum;
            }
            set
            {
                // Minimum is checked for equality in the same way.
                if ( this.Minimum == value )
                    return;

                this.ProgressBarEditor.Minimum = value;
            }
        }

        #endregion Minimum

        #region Orientation

        /// <summary> <p class="body">The <b>Orientation</b> property determines whether the progress bar is rendered vertically or horizontally.</p></summary>
        /// <remarks><p class="body">The default value for the <b>Orientation</b> property is Horizontal.
		/// </p></remarks>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_Orientation")]
        [DefaultValue(System.Windows.Forms.Orientation.Horizontal)]
        public System.Windows.Forms.Orientation Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                if ( value == this.orientation )
                    return;

                // Values outside the Orientation enum are rejected with
                // InvalidEnumArgumentException.
                if ( !System.Enum.IsDefined( typeof( System.Windows.Forms.Orientation ), value ) )
                    throw new InvalidEnumArgumentException( "value", (int)value, typeof( System.Windows.Forms.Orientation ) );

                this.orientation = value;
				// The orientation is read at paint time, so the cells are marked for repainting.
				this.SafeDirtyChildElements();
			}
        }

		#endregion // Orientation

		#region PercentSettings

        /// <summary>
        /// Specifies to display a certain fixed text instead of the percent value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_PercentSettings")]
        public Infragistics.Win.UltraWinProgressBar.PercentSettingsCollection PercentSettings
        {
            get
            {
                return this.ProgressBarEditor.PercentSettings;
            }
        }

        /// <summary>
        /// [Advanced] Returns true if percent settings should be serialized.
        /// </summary>
        protected bool ShouldSerializePercentSettings()
        {
            // Serializing only when there are entries matches the empty default that Reset
            // restores.
            return this.PercentSettings.Count > 0;
        }

        /// <summary>
        /// Resets the <b>PercentSettings</b> to default (empty) value.
        /// </summary>
        public void ResetPercentSettings()
        {
            // Clear runs only when there is at least one entry.
            if ( this.ShouldSerializePercentSettings() )
                this.PercentSettings.Clear(); 
        }

        #endregion PercentSettings

        #region SegmentWidth

        /// <summary>
        /// <p class="body">Determines the width of segments in segmented look style.</p>
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_SegmentWidth")]
        [DefaultValue(-1)]
        public int SegmentWidth 
		{
			// The default is -1, as declared by the attribute.
			get
            {
                return this.ProgressBarEditor.SegmentWidth;
			}
            set
            {
                if ( this.SegmentWidth == value )
                    return;

                this.ProgressBarEditor.SegmentWidth = value;
            }
        }

        #endregion SegmentWidth

        #region Style

        /// <summary>
        /// A <see cref="Infragistics.Win.UltraWinProgressBar.ProgressBarStyle">ProgressBarStyle</see> that determines the style of the progress bar.
        /// </summary>        
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_Style")]
        [DefaultValue(Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Default)]
        public Infragistics.Win.UltraWinProgressBar.ProgressBarStyle Style 
        {
            get
            {
                return this.ProgressBarEditor.Style;
            }
            set
            {
                if ( value == this.Style )
                    return;

                // Undefined ProgressBarStyle values throw instead of reaching the editor.
                if ( !System.Enum.IsDefined( typeof( Infragistics.Win.UltraWinProgressBar.ProgressBarStyle ), value ) )
                    throw new InvalidEnumArgumentException( "value", (int)value, typeof( Infragistics.Win.UltraWinProgressBar.ProgressBarStyle ) );

                this.ProgressBarEditor.Style = value;
            }
        }

        #endregion Style

        #region TextVisible

        /// <summary>
        /// <p class="body">Determines whether the percent text is displayed in the middle of the progress bar.</p>
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraProgressBarEditorColumn_P_TextVisible")]
        [DefaultValue(true)]
        public bool TextVisible 
        {
            get
            {
                // TextVisible is mapped onto the editor's LabelVisible property.
                return this.ProgressBarEditor.LabelVisible;
            }
            set
            {
                if ( this.TextVisible == value )
                    return;

                this.ProgressBarEditor.LabelVisible = value;
            }
        }

        #endregion TextVisible

        #region UltraProgressBar

        /// <summary>
        /// Gets the progress bar editor that is used to display the cell value.
        /// </summary>
        private Infragistics.Win.UltraWinProgressBar.ProgressBarEditor ProgressBarEditor
        {
            get
            {
                // Returns null if Editor is another type, and every property above then throws.
                return this.Editor as Infragistics.Win.UltraWinProgressBar.ProgressBarEditor;
            }
        }

        #endregion UltraProgressBar

        #endregion Public Implementation

        #region ColumnOwner class

        /// <summary>
        /// Owner for the <see cref="T:Infragistics.Win.UltraDataGridView.UltraProgressBarEditorColumn" />.
        /// </summary>
        protected internal class ColumnOwner : UltraColumnBase.ColumnOwner
        {
            /// <summary>
            /// Constructor. Creates a new instance of <see cref="T:Infragistics.Win.UltraDataGridView.UltraProgressBarEditorColumn.ColumnOwner" />.
            /// </summary>
            /// <param name="column"><see cref="T:Infragistics.Win.UltraDataGridView.UltraProgressBarEditorColumn" />.</param>
            public ColumnOwner(UltraProgressBarEditorColumn column)
                : base(column)
            {
            }

            private UltraProgressBarEditorColumn UltraProgressBarEditorColumn
            {
                get
                {
                    // A cast helper; it is null for any other column type.
                    return this.Column as UltraProgressBarEditorColumn;
                }
            }

            /// <summary>
            /// Gets the format and provider settings that should be applied to the editor.
            /// </summary>
            /// <param name="ownerContext"></param>
            /// <param name="format"></param>
            /// <param name="provider"></param>
            public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
            {
                // ownerContext is assumed to be a cell; null here throws on InheritedStyle.
                UltraDataGridViewCell cell = ownerContext as UltraDataGridViewCell;
                // With no cell format, "P0" shows a whole percent, so 0.5 displays as "50 %" in an
                // invariant-style culture.
                if (String.IsNullOrEmpty(cell.InheritedStyle.Format))
                    format = "P0";
                else
                    format = cell.InheritedStyle.Format;

                // The cell's provider is used even when the format falls back to P0.
                provider = cell.InheritedStyle.FormatProvider;
            }

            /// <summary>
            /// Returns true if orientation of the progress bar is vertical.
            /// </summary>
            /// <param name="ownerContext"></param>
            /// <returns></returns>
            public override bool IsVertical(object ownerContext)
            {
                // Only Vertical counts as vertical; Horizontal and anything else give false.
                return this.UltraProgressBarEditorColumn.Orientation == System.Windows.Forms.Orientation.Vertical;
            }
        }

        #endregion // ColumnOwner class
    }
    #endregion UltraProgressBarEditorColumn		
	#region UltraTextEditorColumn

	/// <summary>
	/// <BOLD>Represents</BOLD> a column that can be assigned to one or more <b>UltraDataGridView</b> columns. 
	/// This type of column uses an <b>UltraTextEditor</b> (<see cref="Infragistics.Win.UltraWinEditors.UltraTextEditor"/>)
	/// as the cell editor.
	/// </summary>	
	[ ToolboxBitmapAttribute(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraTextEditor.png") ]    
    public class UltraTextEditorColumn : UltraTextEditorColumnBase
	{
		#region   Members

		/// <summary>
		/// '\0', the default, means the editor shows the typed characters.
		/// </summary>
		private char passwordChar;
        /// <summary>
        /// The default true matches the DefaultValue attribute on MultiLine.
        /// </summary>
        private bool multiLine = true;
		#endregion //Members

		#region   Constructor


        /// <summary>
        /// Initializes a new instance of the <see cref="UltraTextEditorColumn"/> class.
        /// </summary>
		public UltraTextEditorColumn()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraTextEditorColumn"/> class.
        /// </summary>
        /// <param name="container">Container</param>
		public UltraTextEditorColumn( System.ComponentModel.IContainer container ) : base( container )
		{
		}
		#endregion //Constructor

		#region   Overrides


		#region   Methods


		#region   Public


		#endregion //Public
		#region   Protected


		#region   CreateEditor

		/// <summary>
		/// Creates a new <b>EmbeddableEditorBase</b> object.
		/// </summary>
		/// <returns>A new cell editor</returns>
		protected override EmbeddableEditorBase CreateEditor() 
		{
            // A plain EditorWithText reads MultiLine and PasswordChar through ColumnOwner.
            return new EditorWithText(this.Owner);
		}
		#endregion //CreateEditor

		#region   CreateOwner


		/// <summary>
		/// Creates the UltraColumnBase.ColumnOwner for this column.
		/// </summary>
		/// <returns></returns>
		protected override UltraColumnBase.ColumnOwner CreateOwner()
		{
			// The owner hands the password, multi-line and scroll bar settings to the editor.
			return new UltraTextEditorColumn.ColumnOwner(this);
		}

		#endregion //CreateOwner


        #region   InitializeFrom


        /// <summary>
        /// Initialize this instance from the specified source.
        /// </summary>
        /// <param name="source">The source <see cref="UltraColumnBase"/> object.</param>
        protected override void InitializeFrom(UltraColumnBase source)
        {
            // Base settings are copied first; the rest only when the source is also a text column.
            base.InitializeFrom(source);

            UltraTextEditorColumn textEditorColumn = source as UltraTextEditorColumn;
            
            if (textEditorColumn == null)
                return;
            
            // Fields are copied directly, so no redraw happens here.
            this.multiLine = textEditorColumn.multiLine;
            this.passwordChar = textEditorColumn.passwordChar;
            // ScrollBars lives in the editor, so it goes through the property.
            this.ScrollBars = textEditorColumn.ScrollBars;
        }

        #endregion //InitializeFrom

        #endregion //Protected

        #endregion //Methods

        #region   Properties


        #region   Private

		/// <summary>
		/// Returns null if Editor is another type, and ScrollBars then throws.
		/// </summary>
		private EditorWithText EditorWithText
		{
			get
			{
				return this.Editor as EditorWithText;
			}
		}

		#endregion //Private

		#region   Public

		#region   MultiLine


        /// <summary>
        /// Determines if the text is displayed on a single line or multiple lines. MultiLine is <b>true</b> by default.
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraTextEditorColumn_P_MultiLine")]
        [DefaultValue(true)]
        public bool MultiLine
        {
            get
            {
                return this.multiLine;
            }
            set
            {
                this.multiLine = value;
                // The editor reads MultiLine on demand, so the cells are repainted to show the
                // change.
                this.SafeDirtyChildElements();
            }
        }
        #endregion //MultiLine

        #region   PasswordChar


        /// <summary>
        /// Determines the character that will be displayed in the edit box instead of the character that is actually typed.
        /// </summary>
        [DefaultValue('\0')]
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraTextEditorColumn_P_PasswordChar")]
        public char PasswordChar
        {
            get
            {
                return this.passwordChar;
            }
            set
            {
                this.passwordChar = value;
                // The cells are repainted so the mask character takes effect.
                this.SafeDirtyChildElements();
            }
        }

        #endregion //PasswordChar

        #region   ScrollBars


        /// <summary>
        /// Determines if the scroll bars are displayed.
        /// Use <see cref="MultiLine"/> to control whether or not the TextBox supports multiple lines.
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraTextEditorColumn_P_ScrollBars")]
        [DefaultValue( ScrollBars.None )]
        public ScrollBars ScrollBars
        {
            get
            {
                return EditorWithText.ScrollBars;
            }
            set
            {
                // Unlike the other setters, no redraw is requested here.
                EditorWithText.ScrollBars = value;
            }
        }

        #endregion //ScrollBars

        #endregion //Public

        #endregion //Properties
        #endregion //Overrides

        #region   nested classes
		#region   ColumnOwner

        /// <summary>
        /// Owner for the <see cref="T:Infragistics.Win.UltraDataGridView.UltraTextEditorColumn" />.
        /// </summary>
        protected class ColumnOwner : UltraTextEditorColumnBase.ColumnOwner
        {
            #region ColumnOwner
            /// <summary>
            /// Constructor. Creates a new instance of <see cref="T:Infragistics.Win.UltraDataGridView.UltraTextEditorColumn.ColumnOwner" />.
            /// </summary>
            /// <param name="column"><see cref="T:Infragistics.Win.UltraDataGridView.UltraTextEditorColumn" />.</param>
            public ColumnOwner( UltraTextEditorColumn column)
                : base(column)
            {
            }
            #endregion //ColumnOwner

            #region TextEditor
            /// <summary>
            /// Despite its name, this property returns the UltraTextEditorColumn.
            /// </summary>
            private UltraTextEditorColumn UltraTextEditorColumnBase
            {
                get
                {
                    return this.Column as UltraTextEditorColumn;
                }
            }
            #endregion //TextEditor

            #region GetPasswordChar
            /// <summary>
            /// Gets the character that should be displayed instead of the edit control value - used for passwords.
            /// </summary>
            /// <param name="ownerContext">An object that identifies some underlying context.</param>
            /// <param name="passwordChar">Character to be displayed.</param>
            public override bool GetPasswordChar(object ownerContext, out char passwordChar)
            {
                passwordChar = this.UltraTextEditorColumnBase.PasswordChar;
                // Returning true means the column's char is always applied, even '\0'.
                return true;
            }
            #endregion //GetPasswordChar

            #region GetTextBoxScrollBars
            /// <summary>
            /// Gets ScrollBar settings for the editor underlying the column.
            /// </summary>
            /// <param name="ownerContext">Owner context.</param>
            /// <returns>ScrollBars setting.</returns>
            public override ScrollBars GetTextBoxScrollBars(object ownerContext)
            {
                return this.UltraTextEditorColumnBase.ScrollBars;
            }
            #endregion //GetTextBoxScrollBars

            #region IsMultiLine
            /// <summary>
            /// Returns true if the editor underlying the column is multiline.
            /// </summary>
            /// <param name="ownerContext">Owner context.</param>
            /// <returns>True if the column editor is multiline.</returns>
            public override bool IsMultiLine(object ownerContext)
            {
                return this.UltraTextEditorColumnBase.MultiLine;
            }
            #endregion //IsMultiLine
        }

        #endregion //ColumnOwner

        #endregion //nested classes
    }
	#endregion UltraTextEditorColumn


    #region UltraTimeZoneEditorColumn

    /// <summary> <p>The <b>UltraTimeZoneEditorColumn</b> is a column that can be assigned to one or more <B>UltraDataGridView </B> columns. 
    /// This type of column uses a TimeZoneEditor as the cell editor.</p> </summary>
    [ToolboxBitmapAttribute(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraTimeZoneEditor.png")]    
	public class UltraTimeZoneEditorColumn : UltraComboEditorColumn
    {
        /// <summary> <p class="body">Initializes a new instance of the <b>UltraTimeZoneEditorColumn</b>
        /// class that displays a <see cref="Infragistics.Win.UltraWinEditors.TimeZoneEditor">UltraTimeZoneEditor</see>.</p>
        /// </summary>
		public UltraTimeZoneEditorColumn()
		{
		}

        /// <summary> <p class="body">Initializes a new instance of the <b>UltraTimeZoneEditorColumn</b>
        /// class to a specific container that displays a <see cref="Infragistics.Win.UltraWinEditors.TimeZoneEditor">UltraTimeZoneEditor</see>.</p>
        /// </summary>
        /// <param name="container">Container that contains this column.</param>
        public UltraTimeZoneEditorColumn(System.ComponentModel.IContainer container)
            : base(container)
		{
		}		

        #region CreateEditor
        /// <summary>
        /// CreateEditor method
        /// </summary>
        /// <returns>A new cell editor</returns>
        protected override EmbeddableEditorBase CreateEditor()
        {
            // Items come from TimeZoneEditor, which is why the ValueList setter is blocked.
            return new TimeZoneEditor(this.Owner);
        }

        #endregion CreateEditor

        /// <summary>
        /// Returns or sets a <b>ValueList </b> containing the items to display in a cell.  Setting this property is not supported.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ValueList ValueList
        {
            get
            {
                return base.ValueList;
            }
            set
            {
                // Any assignment throws NotSupportedException, including one made while copying
                // from another combo column.
                throw new NotSupportedException();
            }
        }

        #region ColumnOwner

        /// <summary>
        /// Owner for the <see cref="T:Infragistics.Win.UltraDataGridView.UltraTimeZoneEditorColumn" />.
        /// </summary>
        protected class ColumnOwner : UltraComboEditorColumn.ColumnOwner
		{
			/// <summary>
			/// Constructor. Creates a new instance of <see cref="T:Infragistics.Win.UltraDataGridView.UltraTimeZoneEditorColumn.ColumnOwner" />.
			/// </summary>
			/// <param name="column"><see cref="T:Infragistics.Win.UltraDataGridView.UltraTimeZoneEditorColumn" />.</param>
			public ColumnOwner( UltraTimeZoneEditorColumn column)
				: base(column)
			{
			}
		}

        #endregion ColumnOwner
    }

    #endregion UltraTimeZoneEditorColumn
}
