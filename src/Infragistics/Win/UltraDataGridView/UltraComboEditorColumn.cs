using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// Column with an associated UltraComboEditor
	/// </summary>
	[ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraComboEditor.png")]
    public class UltraComboEditorColumn : UltraTextDropDownEditorColumnBase
	{
		#region Private Vars

		/// <summary>
		/// Created on first read of ValueList, so a fresh column always has a list to show.
		/// </summary>
		private ValueList valueList = null;
		

		/// <summary>
		/// Stored on the column, not the editor; the owner reads it to decide whether input must
		/// come from the list.
		/// </summary>
		private DropDownStyle dropDownStyle = DropDownStyle.DropDown;
		#endregion Private Vars

		#region Constructor
		/// <summary>
		/// Initializes a new UltraComboEditorColumn
		/// </summary>
		public UltraComboEditorColumn(	)
		{
		}

		/// <summary>
		/// Initializes a new UltraComboEditorColumn
		/// </summary>
		/// <param name="container">The container for the column</param>
		public UltraComboEditorColumn( IContainer container ) : base ( container )
		{
		}
		#endregion Constructor

		#region Events

		#region AfterDropDown

		private static readonly object EVENT_AFTERDROPDOWN = new object();
		/// <summary>
		/// Event that is fied after the editor drops down its list portion
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditorColumn_E_AfterDropDown")]
		public event EventHandler AfterDropDown
		{
			add { this.Events.AddHandler(UltraComboEditorColumn.EVENT_AFTERDROPDOWN, value); }
			remove { this.Events.RemoveHandler(UltraComboEditorColumn.EVENT_AFTERDROPDOWN, value); }
		}

		private void EditorWithCombo_AfterDropDown(object sender, EventArgs e)
		{
			this.OnAfterDropDown(e);
		}

		/// <summary>
		/// Called after the editor has dropped down its list portion
		/// </summary>
		/// <param name="e">Event args</param>
		protected virtual void OnAfterDropDown(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[UltraComboEditorColumn.EVENT_AFTERDROPDOWN];

			if (handler != null)
				handler(this, e);
		}

		#endregion //AfterDropDown            

		#region AfterCloseUp

		private static readonly object EVENT_AFTERCLOSEUP = new object();
		/// <summary>
		/// Event that is fied after the editor closes its list portion
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditorColumn_E_AfterCloseUp")]
		public event EventHandler AfterCloseUp
		{
			add { this.Events.AddHandler(UltraComboEditorColumn.EVENT_AFTERCLOSEUP, value); }
			remove { this.Events.RemoveHandler(UltraComboEditorColumn.EVENT_AFTERCLOSEUP, value); }
		}

		private void EditorWithCombo_AfterCloseUp(object sender, EventArgs e)
		{
			this.OnAfterCloseUp(e);
		}

		/// <summary>
		/// Called after the editor closes up its list portion.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnAfterCloseUp(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[UltraComboEditorColumn.EVENT_AFTERCLOSEUP];

			if (handler != null)
				handler(this, e);
		}

		#endregion //AfterCloseUp  

		#region BeforeDropDown

		private static readonly object EVENT_BEFOREDROPDOWN = new object();
		/// <summary>
		/// Event that is fied before the dropdown portion of the control is displayed
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditorColumn_E_BeforeDropDown")]
		public event CancelEventHandler BeforeDropDown
		{
			add { this.Events.AddHandler(UltraComboEditorColumn.EVENT_BEFOREDROPDOWN, value); }
			remove { this.Events.RemoveHandler(UltraComboEditorColumn.EVENT_BEFOREDROPDOWN, value); }
		}

		private void EditorWithCombo_BeforeDropDown(object sender, CancelEventArgs e)
		{
			this.OnBeforeDropDown(e);
		}

		/// <summary>
		/// Called before the control is dropped down
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnBeforeDropDown(EventArgs e)
		{
			// Non-cancel args are replaced with a fresh instance, so Cancel only reaches the
			// editor when it passed CancelEventArgs.
			CancelEventHandler handler = (CancelEventHandler)this.Events[UltraComboEditorColumn.EVENT_BEFOREDROPDOWN];

			if (handler != null)
				handler(this, e as CancelEventArgs ?? new CancelEventArgs());
		}

		#endregion //BeforeDropDown         
	
		#endregion //Events

		#region CreateEditor

		/// <summary>
		/// Creates an editor associated with the column.
		/// </summary>
		/// <returns></returns>
		protected override EmbeddableEditorBase CreateEditor()
		{
			// The editor is built over this column's owner, which supplies the value list and
			// list-only rule below.
			return new EditorWithCombo( this.Owner );
		}

		#endregion

		#region InitializeEditor

		/// <summary>
		/// Initializes the editor instance.
		/// </summary>
		protected override void InitializeEditor()
		{
			base.InitializeEditor();
            this.EditorWithCombo.AfterCloseUp += new EventHandler(this.EditorWithCombo_AfterCloseUp);
            this.EditorWithCombo.AfterDropDown += new EventHandler(this.EditorWithCombo_AfterDropDown);
            this.EditorWithCombo.BeforeDropDown += new CancelEventHandler(this.EditorWithCombo_BeforeDropDown);
		}

		#endregion

		#region CreateOwner

		/// <summary>
		/// Creates a column owner.
		/// </summary>
		/// <returns></returns>
		protected override UltraColumnBase.ColumnOwner CreateOwner()
		{
			return new UltraComboEditorColumn.ColumnOwner( this );
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Releases the allocated resources.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{	
            // remove the event handlers 
			this.EditorWithCombo.AfterCloseUp -= new EventHandler(this.EditorWithCombo_AfterCloseUp);
            this.EditorWithCombo.AfterDropDown -= new EventHandler(this.EditorWithCombo_AfterDropDown);
            this.EditorWithCombo.BeforeDropDown -= new CancelEventHandler(this.EditorWithCombo_BeforeDropDown);

            // The change handler is removed before dropping the list, so a list still used
            // elsewhere no longer calls into this disposed column.
            if ( this.valueList != null )
            {
                this.valueList.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                this.valueList = null;
            }

			base.Dispose( disposing );
		}

		#endregion

		#region InitializeFrom

        /// <summary>
        /// Initializes a an UltraComboEditorColumn from 
        /// another UltraComboEditorColumn.
        /// </summary>
        /// <param name="source"></param>
        protected override void InitializeFrom(UltraColumnBase source)
		{
			base.InitializeFrom (source);

			UltraComboEditorColumn comboEditorColumn = source as UltraComboEditorColumn;

			if ( comboEditorColumn == null)
				return;

			// These go through ValueList, so they set the list this column holds before the
			// source's list is assigned below.
			this.DropDownListAlignment = comboEditorColumn.DropDownListAlignment;
			this.DropDownListWidth = comboEditorColumn.DropDownListWidth;
			
			this.dropDownStyle = comboEditorColumn.dropDownStyle;
			this.HasMRUList = comboEditorColumn.HasMRUList;
			this.MaxDropDownItems = comboEditorColumn.MaxDropDownItems;
			// The MRU array is cloned so the two columns don't share one array; a source with none
			// clears ours.
			if ( comboEditorColumn.MRUList != null )
				this.MRUList = comboEditorColumn.MRUList.Clone( ) as object[];
			else if ( this.MRUList != null )
				this.MRUList = null;
			this.SortStyle = comboEditorColumn.SortStyle;
			this.DropDownButtonAlignment = comboEditorColumn.DropDownButtonAlignment;
			this.DropDownButtonDisplayStyle = comboEditorColumn.DropDownButtonDisplayStyle;

			// The source's ValueList instance itself is shared, not copied; if it can't be
			// assigned the column keeps its own list.
			try
			{
				this.ValueList = comboEditorColumn.ValueList;
			}
			catch ( System.NotSupportedException )
			{
				// If the ValueList can't be assigned, then ignore the failure
			}
		}

        #endregion //InitializeFrom

        #region ResolveAppearancePhase

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        protected internal override void ResolveAppearancePhase(
			object					ownerContext,
			ref  AppearanceData		appearance,
			ref  AppearancePropFlags requestedProps,
			EmbeddableEditorArea	area,
			bool					hotTracking,
			string                  customArea,
			AppearancePhase			phase)
		{
			// Drop-down colours are set to the system window colours and their flags cleared, so
			// no later phase overrides them.
			if ( area == EmbeddableEditorArea.DropDown )
			{
				// By default, we don't want the row and cell appearances to affect the drop down.
				if ( UltraColumnBase.ShouldSetAppearanceProp( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Window;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
				if ( UltraColumnBase.ShouldSetAppearanceProp( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.WindowText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
				// Returns without calling the base, so the drop-down area takes no other column
				// appearance.
				return;
			}

			base.ResolveAppearancePhase(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, phase);
        }

        #endregion //ResolveAppearancePhase

        #region Properties

		#region Private Properties

		#region EditorWithCombo

        /// <summary>
        /// Null if the editor is not an EditorWithCombo; every member below assumes it is.
        /// </summary>
        private EditorWithCombo EditorWithCombo
		{
			get
			{
				return this.Editor as EditorWithCombo;
			}
		}
		#endregion EditorWithCombo

		#endregion Private Properties

		#region Public Properties

		#region DropDownButtonAlignment

		/// <summary>
		/// Determines whether or not the drop-down button appears inside the edit area of the field.
		/// </summary>
		[LocalizedDescription("LD_UltraTextDropDownEditorColumnBase_P_DropDownButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ButtonAlignment.Right)]
		public ButtonAlignment DropDownButtonAlignment
		{
			get
			{
				return this.EditorWithCombo.ButtonAlignment;
			}
			set
			{
				// Repaints only on a real change, to avoid needless redraws.
				if ( value != this.EditorWithCombo.ButtonAlignment )
				{
					this.EditorWithCombo.ButtonAlignment = value;
					this.SafeDirtyChildElements( );
				}
			}
		}

		#endregion //DropDownButtonAlignment Property

        #region DropDownButtonDisplayStyle

		/// <summary>
		/// Determines when the drop-down button is displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraTextDropDownEditorColumnBase_P_DropDownButtonDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ButtonDisplayStyle.Always)]
        public ButtonDisplayStyle DropDownButtonDisplayStyle
		{
			get
			{
				return this.EditorWithCombo.ButtonDisplayStyle;
			}

			set
			{
                if (value != this.EditorWithCombo.ButtonDisplayStyle)
                {
                    this.EditorWithCombo.ButtonDisplayStyle = value;
                    this.SafeDirtyChildElements();
                }
			}
		}
        #endregion //DropDownButtonDisplayStyle Property

		#region DropDownListAlignment

		/// <summary>
		/// Gets or sets the alignment of the drop-down list of items.
		/// </summary>
		/// <value> Valid values are defined in the <see cref="DropDownListAlignment"/> enumeration. The default value is <b>Right</b></value>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_DropDownListAlignment")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(DropDownListAlignment.Right)]
		public DropDownListAlignment DropDownListAlignment
		{
			get
			{
				return this.ValueList.DropDownListAlignment;
			}
			set
			{
				if (this.ValueList.DropDownListAlignment != value)
				{
					this.ValueList.DropDownListAlignment = value;

					// An open list keeps the old alignment, so it is closed to show the new one
					// next time.
					if (this.EditorWithCombo.IsDroppedDown)
						this.EditorWithCombo.CloseUp();
				}
			}
		}

		#endregion //DropDownListAlignment

		#region DropDownListWidth

		/// <summary>
		/// Gets or sets the width of the dropdown list.
		/// </summary>
		/// <value> The default value is -1 so the drop-down displays itself at the width of the column.</value>
		/// <remarks>
		/// <p class="body">This property allows you to specify the width of the dropdown list in pixels. The default value is -1 and the drop-down displays itself at the width of the column.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_DropDownListWidth")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(-1)]
		public int DropDownListWidth
		{
			get
			{
				return this.ValueList.DropDownListWidth;
			}
			set
			{
				this.ValueList.DropDownListWidth = value;
			}
		}

		#endregion //DropDownListWidth
		
		#region DropDownStyle

		/// <summary>
		/// Determines how the value selection can be made from the list.
		/// </summary>
		/// <value> Valid values are defined in the <see cref="DropDownStyle"/> enumeration. The default value is <b>Infragistics.Win.DropDownStyle.DropDown</b></value>
		/// <remarks>
		/// <p class="body">When set to <b>DropDownList</b>, the value has to be selected from the drop-down list.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_DropDownStyle")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(Infragistics.Win.DropDownStyle.DropDown)]
		public DropDownStyle DropDownStyle
		{
			get												{ return this.dropDownStyle; }
			set												{ this.dropDownStyle = value; }
		}

		#endregion //DropDownStyle

		#region MaxDropDownItems

		/// <summary>
		/// Gets or sets the maximum number of rows to display in the dropdown list.
		/// </summary>
		/// <value> The default value is 8</value>
		/// <remarks>
		/// <p class="body">If the <see cref="ValueList"/> contains more rows than the number of rows indicated in this property, a scrollbar appears in the dropdown list.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_MaxDropDownItems")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(8)]
		public int MaxDropDownItems
		{
			get
			{
				return this.ValueList.MaxDropDownItems;
			}
			set
			{
				if (this.ValueList.MaxDropDownItems != value)
				{					
					this.ValueList.MaxDropDownItems = value;				
				}
			}
		}

		#endregion //MaxDropDownItems

		#region HasMRUList

		/// <summary>
		/// Determines whether or not the control keeps track of Most Recently Used items
		/// </summary>
		/// <remarks>
		/// <p class="body">When <b>HasMRUList</b> is True, the dropdown list will retain a list of the most recently used items.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_HasMRUList")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public virtual bool HasMRUList
		{
			get
			{
				return this.EditorWithCombo.HasMRUList;
			}
			set
			{
                if (value != this.EditorWithCombo.HasMRUList)
                {
                    this.EditorWithCombo.HasMRUList = value;
                }
			}
		}

		#endregion //HasMRUList

		#region MaxMRUItems

		/// <summary>
		/// Gets or sets the maximum number of MRU items the dropdown list retains.
		/// </summary>
		/// <value> The default value is 10</value>
		/// <remarks>
		/// <p class="body">When HasMRUList is True, this property specifies the maximum number of recently used items to be retained on the dropdown list.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_MaxMRUItems")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(10)]
		public virtual int MaxMRUItems
		{
			get
			{
				return this.EditorWithCombo.MaxMRUItems;
			}
			set
			{
                if (value != this.EditorWithCombo.MaxMRUItems)
                {
                    this.EditorWithCombo.MaxMRUItems = value;
                }
			}
		}


		#endregion //MaxMRUItems

		#region MRUList

		/// <summary>
		/// Gets or sets the values in the dropdown list marked as MRU.
		/// </summary>
		/// <remarks>
		/// <p class="body">When HasMRUList is True, this property specifies the recently used items to be displayed on the dropdown list.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_MRUList")]
		[LocalizedCategory("LC_Behavior")]
		virtual public object[] MRUList
		{
			get
			{
				return this.EditorWithCombo.MRUList;
			}
			set
			{
                if (this.EditorWithCombo.MRUList != value)
                {
                    this.EditorWithCombo.MRUList = value;
                }
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted programatically.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeMRUList()
		{
			// The MRU list is written by the designer only when it holds items.
			return this.EditorWithCombo.InternalMRUList.Count > 0;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		public void ResetMRUList()
		{
			this.EditorWithCombo.InternalMRUList.Clear();
		}

		#endregion //MRUList

		#region SortStyle

		/// <summary>
		/// Gets or sets a value indicating how the dropdown list will be sorted.
		/// </summary>
		/// <value> Valid values are defined in the <see cref="ValueListSortStyle"/> enumeration. The default value is None</value>
		/// <remarks>
		/// <p class="body">This property specifies how the dropdown list will be sorted at run-time.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_SortStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ValueListSortStyle.None)]
		public virtual ValueListSortStyle SortStyle
		{
			get
			{
				return this.ValueList.SortStyle;
			}
			set
			{
				if (this.ValueList.SortStyle != value)
				{
					// The list is closed before the sort changes, so an open list is never
					// re-sorted while shown.
					if (this.EditorWithCombo.IsDroppedDown)
						this.EditorWithCombo.CloseUp();

					this.ValueList.SortStyle = value;
				}
			}
		}

		#endregion //SortStyle

		#region ValueList

		/// <summary>
		/// Returns or sets a valuelist object that will be used to display the drop down list portion of the column. This property is required for a ComboEditor.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditorColumn_P_ValueList")]
		[LocalizedCategory("LC_Behavior")]
		public virtual ValueList ValueList
		{
			get
			{
                // A list is created on first read and hooked for change notice.
                if (this.valueList == null)
                {
                    this.valueList = new ValueList();
                    this.valueList.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

				return this.valueList;
			}
            set
            {
                // The old list is unhooked and a list assigned here is hooked for change notice;
                // a null value makes the next read create a fresh list.
                if (this.valueList != null)
                {
                    this.valueList.SubObjectPropChanged -= this.SubObjectPropChangeEventHandler;
                }

                this.valueList = value;
                if (this.valueList != null)
                {
                    this.valueList.SubObjectPropChanged += this.SubObjectPropChangeEventHandler;
                }

                this.SafeDirtyChildElements();
            }
		}

		#endregion //ValueList

		#endregion Public Properties

		#endregion //Properties

		#region ColumnOwner

		/// <summary>
		/// Column owner class for a combo editor column
		/// </summary>
		protected class ColumnOwner : UltraTextDropDownEditorColumnBase.ColumnOwner
		{
			#region Constructor
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="column"></param>
			public ColumnOwner(UltraComboEditorColumn column) : base(column)
			{
			}

			/// <summary>
			/// Returns the associated ultra combo editor column.
			/// </summary>
			private UltraComboEditorColumn UltraComboEditorColumn
			{
				get { return this.Column as UltraComboEditorColumn; }
			}

            #region Overriden Methods

			/// <summary>
			/// Returns the valuelist for the UltraComboEditorColumn.
			/// </summary>
			/// <param name="ownerContext"></param>
			/// <returns></returns>
			public override IValueList GetValueList(object ownerContext)
			{
				UltraComboEditorColumn column = this.UltraComboEditorColumn;

				// Reading ValueList creates the list if needed, so the owner never returns null.
				return column.ValueList;
			}

			/// <summary>
			/// Determines whether user has to select from the specified value list.
			/// </summary>
			/// <param name="ownerContext"></param>
			/// <returns></returns>
			public override bool MustSelectFromList(object ownerContext)
			{
				UltraComboEditorColumn column = this.UltraComboEditorColumn;
				// Only DropDownList forces a choice from the list; DropDown allows free text.
				return column.DropDownStyle == DropDownStyle.DropDownList;
			}

            #endregion Overriden Methods
            #endregion Constructor
		}

		#endregion
	}
}
