namespace Infragistics.Win.UltraWinTree
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.Layout;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using System.Security.Permissions;
    using System.Runtime.Serialization;

	#endregion Using Directives

	/// <summary>
	/// Returns or sets the visual settings for an UltraTreeColumnSettings object.
	/// </summary>
	/// <remarks>
	/// <p class="body">The settings for a UltraTreeColumnSettings object are similar to those of an UltraTreeNodeClass object's.
	/// The UltraTreeColumnSettings object has numerous properties that determine the appearance and behavior of the associated tree control,
	/// such as node indent and this object's appearance; it also contains several properties that closely resemble those of the associated
	/// UltraTreeColumn objects. An UltraTree control's appearance and behavior are largely determined by its UltraTreeColumnSettings object.</p>
	/// </remarks>
	[ System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)) ]
    [Serializable()]
	public class UltraTreeColumnSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		private const NodeLayoutLabelStyle	defaultLabelStyle		= NodeLayoutLabelStyle.Separate;
		private const ShowBandNodes			defaultShowBandNodes	= ShowBandNodes.OnlyForSiblingBands;
		private const Keys					defaultMultiSortMode	= Keys.Shift;
        private const Boolean defaultAutoGenerateColumnSets	= true;


		#region Member Variables

		private UltraTree				owningControl				= null;
		private DefaultableBoolean		allowSorting				= DefaultableBoolean.Default;
		private GridBagLayoutAllowMoving	allowColMoving				= GridBagLayoutAllowMoving.Default;
		private LayoutSizing			allowCellSizing				= LayoutSizing.Default;
		private LayoutSizing			allowLabelSizing			= LayoutSizing.Default;
		private AppearanceHolder		cellAppearanceHolder		= null;
		private DefaultableBoolean		cellWrapText				= DefaultableBoolean.Default;
		private AppearanceHolder		columnHeaderAppearanceHolder= null;
		private DefaultableBoolean		columnHeaderWrapText		= DefaultableBoolean.Default;
		private NodeLayoutLabelPosition labelPosition				= NodeLayoutLabelPosition.Default;
		private NodeLayoutLabelStyle	labelStyle					= NodeLayoutLabelStyle.Default;
		private UltraTreeColumnSet		rootColumnSet				= null;
		private Int32					rootColumnSetIndex			= -1;
		private ShowBandNodes			showBandNodes				= ShowBandNodes.Default;
		private DefaultableBoolean		showSortIndicators			= DefaultableBoolean.Default;
		private ColumnSetsCollection	columnSets					= null;
		private AutoFitColumns			autoFitColumns				= AutoFitColumns.None;
		private UIElementBorderStyle	borderStyleCell				= UIElementBorderStyle.Default;
		private UIElementBorderStyle	borderStyleColumnHeader		= UIElementBorderStyle.Default;
        private GridBagLayoutAllowSpanSizing allowCellSpanSizing    = GridBagLayoutAllowSpanSizing.Default;
        private GridBagLayoutAllowSpanSizing allowLabelSpanSizing   = GridBagLayoutAllowSpanSizing.Default;

		private String					nullText					= String.Empty;

		private ColumnSettingsSettingsResolved settingsResolved		= null;

		private HeaderStyle				headerStyle					= HeaderStyle.Default; 
		private ColumnAutoSizeMode		columnAutoSizeMode			= ColumnAutoSizeMode.Default; 

		private AppearanceHolder		activeCellAppearanceHolder	= null;

		private AllowCellEdit			allowCellEdit				= AllowCellEdit.Default;

		private Size					columnHeaderImageSize		= ColumnSettingsUltimateDefaults.ColumnHeaderImageSize;

		private TabNavigation			tabNavigation				= TabNavigation.Default;

        private Boolean autoGenerateColumnSets = defaultAutoGenerateColumnSets;

        private Keys					multiSortModifierKey		= Keys.Shift;

		private EmbeddableEditorManager embeddableEditorManager		= null;

		// A version number that keeps track of any changes to BorderStyleCell and 
		// BorderStyleColumnHeader so we can flush our UIE caches (rowUIEInfoCache and
		// rowCellColUIEInfoCache) when they change.
		//
		// Default the borderStyleVersionNumber so we can assume that when the value
		// is within valid range, it has already been set/created.
		// 
        private Int32 borderStyleVersionNumber = Int32.MinValue;

		private TipStyleCell tipStyleCell = TipStyleCell.Default;
		
		#endregion // Member Variables
		
		#region Constructor

		/// <summary>
		/// Constructor of UltraTreeColumnSettings object.
		/// </summary>
		public UltraTreeColumnSettings() : base()
		{				
		}

		/// <summary>
		/// Constructor of UltraTreeColumnSettings object.
		/// </summary>
		/// <param name="owningControl">Owning control</param>
		internal UltraTreeColumnSettings( UltraTree owningControl ) : base( )
		{
			// Code that is created without a control gets one later through InitControl.
			this.owningControl = owningControl;
		}
		#endregion // Constructor

		#region ActiveCellAppearance
		
		/// <summary>
		/// Returns or sets the UltraTreeColumnSet's ActiveCellAppearance object.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ActiveCellAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActiveCellAppearance
		{
			get
			{
				// The holder is created on first access and hooked up, so changes inside the
				// appearance are reported through OnSubObjectPropChanged.
				if ( null == this.activeCellAppearanceHolder )
				{
					this.activeCellAppearanceHolder = new AppearanceHolder();
					this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The holder is linked to the control's Appearances collection once a control is
				// known. This lets a shared appearance be resolved from that collection.
				if ( this.activeCellAppearanceHolder.Collection == null && this.Control != null )
				{
					this.activeCellAppearanceHolder.Collection = this.Control.Appearances;
				}

				return this.activeCellAppearanceHolder.Appearance;
			}
			set 
			{
				if ( null == this.activeCellAppearanceHolder )
				{
					this.activeCellAppearanceHolder = new AppearanceHolder();
					this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// A notification is raised only when a different appearance object is assigned.
				// Changes to the contents of the same appearance arrive through the sub-object
				// handler instead.
				if ( value != this.activeCellAppearanceHolder.Appearance )
				{
					this.activeCellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ActiveCellAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if ActiveCellAppearance is set on this object (i.e. if the AppearanceHolder for this object is not null).
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActiveCellAppearance
		{
			get
			{ 
				// Reading this does not create the holder, so it can be checked without side
				// effects. The appearance getter, by contrast, always creates the holder.
				return null != this.activeCellAppearanceHolder ? this.activeCellAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeActiveCellAppearance() 
		{ 
			return this.HasActiveCellAppearance ? this.activeCellAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetActiveCellAppearance()
		{
			// A reset on an appearance that was never set does nothing and raises no notification.
			if ( this.HasActiveCellAppearance )
			{
				this.activeCellAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ActiveCellAppearance );
			}
		}

		#endregion // ActiveCellAppearance

		#region AllowCellEdit

		/// <summary>
		/// Returns or sets a value that specifies the whether or not the cells in this Grid will be editable.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AllowCellEdit property is an easy way to determine if the cells in the grid will be editable. This property
		/// can be overridden by the column-specific AllowCellEdit property.</p>
		/// </remarks>
		/// <seealso cref="UltraGridBand.AllowCellEdit"/>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowCellEdit")]
		[LocalizedCategory("LC_Behavior")]
		public AllowCellEdit AllowCellEdit
		{
			get	{ return this.allowCellEdit; }

			set
			{
				if ( value != this.allowCellEdit )
				{
					this.allowCellEdit = value;
					this.NotifyPropChange( PropertyIds.AllowCellEdit );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCellEdit() 
		{ 
			return AllowCellEdit.Default != this.allowCellEdit;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowCellEdit() 
		{
			this.AllowCellEdit = AllowCellEdit.Default;
		}

		#endregion // AllowCellEdit

		#region AllowCellSizing

		/// <summary>
		/// Returns or sets a value indicating if the cells can be sized during grid layout if position is not fixed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is ignored if the PositionLocked property is set to <b>True</b>.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowCellSizing") ]
		[ LocalizedCategory("LC_Behavior") ]
		public LayoutSizing AllowCellSizing
		{
			get
			{ 
				return this.allowCellSizing;
			}

			set
			{
				if ( value != this.allowCellSizing )
				{
					this.allowCellSizing = value;
					this.NotifyPropChange( PropertyIds.AllowCellSizing );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCellSizing() 
		{ 
			return LayoutSizing.Default != this.allowCellSizing;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCellSizing() 
		{
			this.AllowCellSizing = LayoutSizing.Default;
		}

		#endregion // AllowCellSizing

		#region AllowCellSpanSizing

		/// <summary>
		/// Returns or sets a value indicating if the cells can have span sized during grid layout if position is not fixed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is ignored if the PositionLocked property is set to <b>True</b>.</p>
		/// </remarks>
        [ LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowCellSpanSizing") ]
		[ LocalizedCategory("LC_Behavior") ]
        public GridBagLayoutAllowSpanSizing AllowCellSpanSizing
		{
			get
			{ 
				return this.allowCellSpanSizing;
			}

			set
			{
				if ( value != this.allowCellSpanSizing )
				{
					this.allowCellSpanSizing = value;
                    this.NotifyPropChange(PropertyIds.AllowCellSpanSizing);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCellSpanSizing() 
		{ 
			return GridBagLayoutAllowSpanSizing.Default != this.allowCellSpanSizing;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCellSpanSizing() 
		{
            this.AllowCellSpanSizing = GridBagLayoutAllowSpanSizing.Default;
		}

		#endregion // AllowCellSpanSizing

		#region AllowColMoving
		/// <summary>
		/// Returns or sets the way columns can be moved.
		/// </summary>
        [LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowColMoving")]
		[LocalizedCategory("LC_Behavior")]
        public GridBagLayoutAllowMoving AllowColMoving
		{
			get
			{ 
				return this.allowColMoving;
			}

			set
			{
				if ( value != this.allowColMoving )
				{
					this.allowColMoving = value;
					this.NotifyPropChange( PropertyIds.AllowColMoving );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowColMoving() 
		{ 
            return GridBagLayoutAllowMoving.Default != this.allowColMoving;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowColMoving() 
		{
            this.AllowColMoving = GridBagLayoutAllowMoving.Default;
		}
		#endregion AllowColMoving

		#region AllowLabelSizing

		/// <summary>
		/// Returns or sets a value indicating if the labels can be sized during grid layout if position is not fixed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is ignored if the PositionLocked property is set to <b>True</b>.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowLabelSizing") ]
		[ LocalizedCategory("LC_Behavior") ]
		public LayoutSizing AllowLabelSizing
		{
			get
			{ 
				return this.allowLabelSizing;
			}

			set
			{
				if ( value != this.allowLabelSizing )
				{
					this.allowLabelSizing = value;
					this.NotifyPropChange( PropertyIds.AllowLabelSizing );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowLabelSizing() 
		{ 
			return LayoutSizing.Default != this.allowLabelSizing;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowLabelSizing() 
		{
			this.AllowLabelSizing = LayoutSizing.Default;
		}

		#endregion // AllowLabelSizing

		#region AllowLabelSpanSizing

		/// <summary>
		/// Returns or sets a value indicating if the labes can have span sized during grid layout if position is not fixed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is ignored if the PositionLocked property is set to <b>True</b>.</p>
		/// </remarks>
        [LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowLabelSpanSizing")]
		[ LocalizedCategory("LC_Behavior") ]
		public GridBagLayoutAllowSpanSizing AllowLabelSpanSizing
		{
			get
			{ 
				return this.allowLabelSpanSizing;
			}

			set
			{
				if ( value != this.allowLabelSpanSizing )
				{
					this.allowLabelSpanSizing = value;
                    this.NotifyPropChange(PropertyIds.AllowLabelSpanSizing);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowLabelSpanSizing() 
		{ 
			return GridBagLayoutAllowSpanSizing.Default != this.allowLabelSpanSizing;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowLabelSpanSizing() 
		{
            this.AllowLabelSpanSizing = GridBagLayoutAllowSpanSizing.Default;
		}

		#endregion // AllowLabelSpanSizing

		#region AllowSorting

		/// <summary>
		/// Returns or sets a value indicating whether a column is sortable by its column header.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can also enable sorting by using the AllowColSorting column-specific property.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeColumnSettings_AllowSorting") ]
		[ LocalizedCategory("LC_Behavior") ]
		public DefaultableBoolean AllowSorting
		{
			get
			{ 
				return this.allowSorting;
			}

			set
			{
				if ( value != this.allowSorting )
				{
					this.allowSorting = value;
					this.NotifyPropChange( PropertyIds.AllowSorting );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowSorting() 
		{ 
			return DefaultableBoolean.Default != this.allowSorting;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowSorting() 
		{
			this.AllowSorting = DefaultableBoolean.Default;
		}

		#endregion // AllowSorting

		#region AutoFitColumns
		/// <summary>
		/// Returns or sets the value which will be used to size columns to fill the horizontal space in an UltraTree control.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the AutoFitColumns property is set to <b>ResizeAllColumns</b> and a column has been manually resized with the mouse, 
		/// the column will return to its automatic default width setting based on the size of the UltraTree control or when the layout is refreshed.</p>
		/// <p class="body">When the AutoFitColumns property is set to any value other than <b>None</b> set the CellClipped property of this column.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_AutoFitColumns")]
		[LocalizedCategory("LC_Behavior")]
		public AutoFitColumns AutoFitColumns
		{
			get
			{ 
				return this.autoFitColumns;
			}

			set
			{
				if ( value != this.autoFitColumns )
				{
					this.autoFitColumns = value;
					this.NotifyPropChange( PropertyIds.AutoFitColumns );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAutoFitColumns() 
		{ 
			return AutoFitColumns.None != this.autoFitColumns;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAutoFitColumns() 
		{
			this.AutoFitColumns = AutoFitColumns.None;
		}

        #endregion

        

		#region AutoGenerateColumnSets

		/// <summary>
		/// Specifies whether or not to automatically create column sets that can be manipulated through the UI. Default value is 'true'.
		/// </summary>
		/// <remarks>
		/// <p class="body">If multiple nodes with the same column set can expand at the same time resulting in the number of visible nodes is such that scrolling is need in any of the columns, setting this property to true will cause those column sets to be autogenerated and scrolling takes place collectively in all of the columns (i.e. behave like a single column/va). Effectively this increases the readability of the data. If set to false, such column sets will not be autogenerated and will behave normally same way as for single level tree.</p>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_AutoGenerateColumnSets")]
		[LocalizedCategory("LC_Behavior")]
        public bool AutoGenerateColumnSets
		{
			get
			{ 
				return this.autoGenerateColumnSets;
			}

			set
			{
				if ( value != this.autoGenerateColumnSets )
				{
					this.autoGenerateColumnSets = value;
					this.NotifyPropChange( PropertyIds.AutoGenerateColumnSets );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public Boolean ShouldSerializeAutoGenerateColumnSets()
		{ 
            // AutoGenerateColumnSets defaults to true, so only false is persisted.
            return defaultAutoGenerateColumnSets != this.autoGenerateColumnSets;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAutoGenerateColumnSets()
		{
            this.AutoGenerateColumnSets = defaultAutoGenerateColumnSets;
		}

		#endregion // AutoGenerateColumnSets

		#region BorderStyleCell

		/// <summary>
		/// Returns or sets the border style to use for an UltraTreeColumn's cells.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_BorderStyleCell")]
		[LocalizedCategory("LC_Behavior")]
		public UIElementBorderStyle BorderStyleCell
		{
			get
			{ 
				return this.borderStyleCell;
			}

			set
			{
				if ( value != this.borderStyleCell )
				{
					this.borderStyleCell = value;
					this.NotifyPropChange( PropertyIds.BorderStyleCell );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeBorderStyleCell() 
		{ 
			return UIElementBorderStyle.Default != this.borderStyleCell;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetBorderStyleCell() 
		{
			this.BorderStyleCell = UIElementBorderStyle.Default;
		}

		#endregion // BorderStyleCell

		#region BorderStyleColumnHeader

		/// <summary>
		/// Returns or sets the border style to use for an UltraTreeColumn's column headers.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_BorderStyleColumnHeader")]
		[LocalizedCategory("LC_Behavior")]
		public UIElementBorderStyle BorderStyleColumnHeader
		{
			get
			{ 
				return this.borderStyleColumnHeader;
			}

			set
			{
				if ( value != this.borderStyleColumnHeader )
				{
					this.borderStyleColumnHeader = value;
					this.NotifyPropChange( PropertyIds.BorderStyleColumnHeader );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeBorderStyleColumnHeader() 
		{ 
			return UIElementBorderStyle.Default != this.borderStyleColumnHeader;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetBorderStyleColumnHeader() 
		{
			this.BorderStyleColumnHeader = UIElementBorderStyle.Default;
		}

		#endregion // BorderStyleColumnHeader

		#region CellAppearance
		/// <summary>
		/// Returns or sets the UltraTreeColumnSet's CellAppearance object.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_CellAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase CellAppearance
		{
			get
			{ 
				if ( null == this.cellAppearanceHolder )
				{
					this.cellAppearanceHolder = new AppearanceHolder();
					this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// Same lazy link to the control's Appearances as ActiveCellAppearance, but this
				// one reads the field instead of the Control property. Both give the same result.
				if ( this.cellAppearanceHolder.Collection == null && this.owningControl != null )
				{
					this.cellAppearanceHolder.Collection = this.owningControl.Appearances;
				}

				return this.cellAppearanceHolder.Appearance;
			}

			set 
			{
				if ( null == this.cellAppearanceHolder )
				{
					this.cellAppearanceHolder = new AppearanceHolder();
					this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( value != this.cellAppearanceHolder.Appearance )
				{
					this.cellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.CellAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if CellAppearance is set on this object (i.e. if the AppearanceHolder for this object is not null).
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCellAppearance
		{
			get
			{ 
				return null != this.cellAppearanceHolder ? this.cellAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeCellAppearance() 
		{ 
			return this.HasCellAppearance ? this.cellAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetCellAppearance()
		{
			if ( this.HasCellAppearance )
			{
				this.cellAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.CellAppearance );
			}
		}

		#endregion // CellAppearance

		#region CellWrapText
		/// <summary>
		/// Returns or sets a value indicating whether text is wrapped in cells.
		/// </summary>
		/// <remarks>
		/// <p class="body">When this property is set to <b>Default</b>, settings from the Override will be used.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_CellWrapText")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean CellWrapText
		{
			get
			{ 
				return this.cellWrapText;
			}

			set
			{
				if ( value != this.cellWrapText )
				{
					this.cellWrapText = value;
					this.NotifyPropChange( PropertyIds.CellWrapText );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCellWrapText() 
		{ 
			return DefaultableBoolean.Default != this.cellWrapText;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCellWrapText()
		{
			this.CellWrapText = DefaultableBoolean.Default;
		}

		#endregion // CellWrapText

		#region ColumnAutoSizeMode

		/// <summary>
		/// Specifies whether columns can be auto-sized based on there contents.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If this property is set to <b>VisibleRows</b> then the AutoSizeEdges values of the columns are set to maximum widths. When the VisibleRows are scrolled, or expanded/collapsed the widths of the columns will change if necessary. Setting the property to <b>VisibleRows</b> is the equivalent of setting the respective column's AutoSizeEdge property to the visible's rows cell's content's preferred width. If this property is set then there is no need to set the AutoSizeEdges on the columns.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ColumnAutoSizeMode")]
		[LocalizedCategory("LC_Behavior")]
		public ColumnAutoSizeMode ColumnAutoSizeMode
		{
			get
			{ 
				return this.columnAutoSizeMode;
			}

			set
			{
				if ( value != this.columnAutoSizeMode )
				{
					this.columnAutoSizeMode = value;
					this.NotifyPropChange( PropertyIds.ColumnAutoSizeMode );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeColumnAutoSizeMode() 
		{ 
			return ColumnAutoSizeMode.Default != this.columnAutoSizeMode;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetColumnAutoSizeMode() 
		{
			this.ColumnAutoSizeMode = ColumnAutoSizeMode.Default;
		}

		#endregion // ColumnAutoSizeMode

		#region ColumnHeaderAppearance

		/// <summary>
		/// Returns or sets the UltraTreeColumnSet's ColumnHeaderAppearance object.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ColumnHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ColumnHeaderAppearance
		{
			get
			{ 
				if ( null == this.columnHeaderAppearanceHolder )
				{
					this.columnHeaderAppearanceHolder = new AppearanceHolder();
					this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( this.columnHeaderAppearanceHolder.Collection == null && owningControl != null )
				{
					this.columnHeaderAppearanceHolder.Collection = owningControl.Appearances;
				}

				return this.columnHeaderAppearanceHolder.Appearance;
			}
			set 
			{
				if ( null == this.columnHeaderAppearanceHolder )
				{
					this.columnHeaderAppearanceHolder = new AppearanceHolder();
					this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( value != this.columnHeaderAppearanceHolder.Appearance )
				{
					this.columnHeaderAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if ColumnHeaderAppearance is set on this object (i.e. if the AppearanceHolder for this object is not null).
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasColumnHeaderAppearance
		{
			get
			{ 
				return null != this.columnHeaderAppearanceHolder ? this.columnHeaderAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeColumnHeaderAppearance() 
		{ 
			return this.HasColumnHeaderAppearance ? this.columnHeaderAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetColumnHeaderAppearance()
		{
			if ( this.HasColumnHeaderAppearance )
			{
				this.columnHeaderAppearanceHolder.Reset();				
				this.NotifyPropChange( PropertyIds.ColumnHeaderAppearance );
			}
		}

		#endregion // ColumnHeaderAppearance

		#region ColumnHeaderImageSize

		/// <summary>
		/// Specifies the size of the column header images.
		/// </summary>
		/// <remarks>
		/// <p class="body">When images are displayed in the column headers using the 
		/// <b>Column.Header.Appearance.Image</b> property or using the
		/// <b>ColumnSettings.ColumnSetDefaults.ColumnHeaderAppearance.Image</b>
		/// images are resized to the size specified by this property. Images are resized to a 
		/// fit the bounding rectangle specified while maintaining aspect ratio.
		/// </p>
		/// <p class="body">Any images assigned to the column headers using the 
		/// <b>Column.Header.Appearance.Image</b> or the 
		/// <b>ColumnSettings.ColumnSetDefaults.ColumnHeaderAppearance.Image</b> properties will have
		/// been scaled/stretched based on this size. If you change this property after assigning the image
		/// to the header, it will not automatically be rescaled. If you want images assigned to
		/// the column headers to be scaled to this new size, you can call <b>DisplayLayout.ResetColumnImages</b>
		/// method which resets the scaling of all the images to this new size.
		/// </p>
		/// <seealso cref="DisplayLayout.ResetColumnImages"/>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ColumnHeaderImageSize")]
		[LocalizedCategory("LC_Behavior")]
		public Size ColumnHeaderImageSize
		{
			get
			{ 
				return this.columnHeaderImageSize;
			}

			set
			{
				if ( value != this.columnHeaderImageSize )
				{
					this.columnHeaderImageSize = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderImageSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeColumnHeaderImageSize() 
		{ 
			// The default size comes from ColumnSettingsUltimateDefaults, so the field initializer
			// and this comparison must use the same source.
			return ColumnSettingsUltimateDefaults.ColumnHeaderImageSize != this.columnHeaderImageSize;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetColumnHeaderImageSize() 
		{
			this.ColumnHeaderImageSize = ColumnSettingsUltimateDefaults.ColumnHeaderImageSize;
		}

		#endregion // ColumnHeaderImageSize

		#region ColumnHeaderWrapText
		/// <summary>
		/// Returns or sets a value indicating whether text is wrapped in column headers.
		/// </summary>
		/// <remarks>
		/// <p class="body">When this property is set to <b>Default</b>, settings from the Override will be used.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ColumnHeaderWrapText")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ColumnHeaderWrapText
		{
			get
			{ 
				return this.columnHeaderWrapText;
			}

			set
			{
				if ( value != this.columnHeaderWrapText )
				{
					this.columnHeaderWrapText = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderWrapText );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeColumnHeaderWrapText() 
		{ 
			return DefaultableBoolean.Default != this.columnHeaderWrapText;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetColumnHeaderWrapText() 
		{
			this.ColumnHeaderWrapText = DefaultableBoolean.Default;
		}

		#endregion ColumnHeaderWrapText

		#region ColumnSets
		/// <summary>
		/// Returns a reference to the ColumnSetsCollection.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeColumnSettings_ColumnSets") ]
		[ LocalizedCategory("LC_Behavior") ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ Editor( "Infragistics.Win.UltraWinTree.Design.TreeColumnSetsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",  typeof(System.Drawing.Design.UITypeEditor) ) ]
		public ColumnSetsCollection ColumnSets 
		{
			get 
			{
				if ( null == this.columnSets )
				{
					// The collection is created on first access with the current control, which
					// may be null. InitControl supplies the control later.
					this.columnSets = new ColumnSetsCollection( this.Control );
					this.columnSets.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}	

				return this.columnSets;
			}
		}

		#region HasColumnSets

		internal bool HasColumnSets
		{
			get
			{
				// Returns true only when the collection exists and has something worth persisting.
				// Reading it never creates the collection, unlike reading ColumnSets.
				return null != this.columnSets ? this.columnSets.ShouldSerialize( ) : false;
			}
		}

		#endregion // HasColumnSets

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeColumnSets() 
		{ 
			return null != this.columnSets ? this.columnSets.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetColumnSets() 
		{
			if ( null != this.columnSets )
			{
				// Only the contents are cleared. The collection object and its change handler stay
				// in place, so existing references to ColumnSets remain valid.
				this.columnSets.Clear();
				this.NotifyPropChange( PropertyIds.ColumnSets );
			}
		}

		#endregion ColumnSets
		
		#region Control

		/// <summary>
		/// Returns a reference to the UltraTree control that this object is associated with.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraTree Control 
		{
			get { return this.owningControl; }
		}
		#endregion Control

		#region HeaderStyle

		/// <summary>
		/// Determines the style of the column headers in the UltraTree control.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When this property is set to <b>XPThemed</b>, the header labels/cells will be styled based on the current Windows XP visual style. If the Windows XP Visual style is Royale (blue), then headers will be styled as in Outlook, if it is Silver then they will be styled as in the Windows Explorer and if it is Olive Green then office 2003 styling will be in effect. If the Windows Theme support is turned off, then this property has no effect.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_HeaderStyle")]
		[LocalizedCategory("LC_Behavior")]
		public HeaderStyle HeaderStyle
		{
			get
			{ 
				return this.headerStyle;
			}

			set
			{
				if ( value != this.headerStyle )
				{
					this.headerStyle = value;
					this.NotifyPropChange( PropertyIds.HeaderStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeHeaderStyle() 
		{ 
            return HeaderStyle.Default != this.headerStyle;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHeaderStyle() 
		{
            this.HeaderStyle = HeaderStyle.Default;
		}

		#endregion // HeaderStyle 

		#region LabelPosition

		/// <summary>
		/// Returns or sets the placement of a column header within the UltraTreeColumnSet.
		/// </summary>
		/// <remarks>
		/// Returns or sets whether column header labels are placed in a separate column header panel across the top of each column set, or within the individual columns themselves. When this property is set to separate, the column header panels are only placed across when the LabelStyle property is set to Separate.
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_LabelPosition")]
		[LocalizedCategory("LC_Behavior")]
		public NodeLayoutLabelPosition LabelPosition
		{
			get
			{ 
				return this.labelPosition;
			}

			set
			{
				if ( value != this.labelPosition )
				{
					this.labelPosition = value;
					this.NotifyPropChange( PropertyIds.LabelPosition );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeLabelPosition() 
		{ 
			return NodeLayoutLabelPosition.Default != this.labelPosition;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLabelPosition() 
		{
			this.LabelPosition = NodeLayoutLabelPosition.Default;
		}

		#endregion // LabelPosition

		#region LabelStyle

		/// <summary>
		/// Returns or sets the layout style for the node's cells and column header region.
		/// </summary>
		/// <remarks>
		/// <p class="body">When displaying UltraTreeNodes with columns (UltraTreeNodeColumns) associated with them, use 
		/// the UltraTree control's NodeDisplayStyle and the UltraTreeColumnSet's LabelStyle and LabelPosition properties to customize your control.</p>
		/// <p class="body">Use the NodeDisplayStyle property to determine the placement and look of each node's columns when it has its own child column set. 
		/// If the UltraTree control's NodeDisplayStyle property is set to <b>OverlapColumns</b>, each node's child column set will display in the same area as the UltraTree control's 
		/// root column children; columns from different levels of the tree will be layered on top of each other. If the NodeDisplayStyle is <b>AlignLevels</b>, child columns will be 
		/// lined up with their siblings. With this style, if a node doesn't have a column set, the column set of its parents will be used to align the column elements. 
		/// The <b>VariableHeight</b> style is the same as <b>OverlapColumns</b>, except that the column set will have a height equal to the number of its visible descendants.</p>
		/// <p class="body">This property allows you to determine the way column labels and their cells are displayed in relation to each other in an UltraTreeColumnSet.
		/// Use the LabelStyle property to specify whether column header labels and cells have a unified look, or if they are completely separate. By default, the UltraTreeColumnSet
		/// object has two visual elements connected to it, the LabelElement and the CellElement. When the LabelStyle is set to <b>Default</b>, the highest level column set will have
		/// a LabelElement displayed, also known as the root column set, in the root column set region of the UltraTree control, and the nodes themselves contain the cell elements in the 
		/// node area of its control element. Setting this property to <b>Integrated</b> will cause child nodes' column spans to 'push' the node's column cells and label cells down 
		/// below the LabelElement of the root column set, or header area. When a column's span changes, a new standard-size header area will be added below it and all of the node's 
		/// cells will be visually repositioned in their corresponding row in the tree (any nodes between the original node and the new node containing the spanning column will notice no adjustment, and will only move horizontally.)</p>
		/// <p class="body">Returns or sets the LabelStyle property to <b>Normal</b>, or <b>Separate</b>.</p>
		/// </remarks>
		/// <seealso cref="UltraTreeColumnSet.LabelStyle" />
		/// <seealso cref="UltraTreeColumn.LabelStyle" />
		/// <seealso cref="UltraTree.NodeDisplayStyle" />
		/// <seealso cref="UltraTreeColumnSettings.ColumnHeaderWrapText" />
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_LabelStyle")]
		[LocalizedCategory("LC_Behavior")]
		public NodeLayoutLabelStyle LabelStyle
		{
			get
			{ 
				return this.labelStyle;
			}

			set
			{
				if ( value != this.labelStyle )
				{
					this.labelStyle = value;
					this.NotifyPropChange( PropertyIds.LabelStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeLabelStyle() 
		{ 
            return NodeLayoutLabelStyle.Default != this.labelStyle;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLabelStyle() 
		{
			this.LabelStyle = NodeLayoutLabelStyle.Default;
		}

		#endregion // LabelStyle 
		
		#region MultiSortModifierKey

		/// <summary>
		/// Specifies the modifier key that needs to be pressed during mouse down over a column header to enable or disable multisorting.
		/// </summary>
		/// <remarks>
		/// <p class="body">When multi sorting is enabled, holding down SHIFT and clicking the mouse button over the column header causes the column to be sorted in ascending order. Holding down SHIFT while clicking the mouse button over the column header causes the column to be sorted in descending order.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_MultiSortModifierKey")]
		[LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Keys MultiSortModifierKey
		{
			get
			{ 
				return this.multiSortModifierKey;
			}

			set
			{
				// The check runs only for a new value, so assigning the current value again never
				// throws.
				if ( value != this.multiSortModifierKey )
				{
					// The value must include at least one modifier key (Shift, Control or Alt). A
					// plain key such as Keys.A alone throws here, and the stored value stays as it
					// was.
					if ((value & Keys.Modifiers) == 0)
						throw new ArgumentException(Shared.SR.GetString("LD_Exception_UltraTreeNodeColumnSettings_MultiSortModifierKey"));

					this.multiSortModifierKey = value;
					this.NotifyPropChange( PropertyIds.MultiSortModifierKey );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeMultiSortModifierKey() 
		{ 
			return defaultMultiSortMode != this.multiSortModifierKey;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMultiSortModifierKey() 
		{
			this.MultiSortModifierKey = defaultMultiSortMode;
		}

		#endregion MultiSortModifierKey

		#region NullText

		/// <summary>
		/// Specifies the text used to represent Null values in cells.
		/// </summary>
		/// <remarks>
		/// <p class="body">This text is only displayed when the cells in the UltraTreeColumn are not in edit mode.</p>
		/// <p class="body">When this property is set to <b>null</b> or <b>String.Empty</b>, settings from the Override will be used.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_NullText")]
		[LocalizedCategory("LC_Behavior")]
		public String NullText
		{
			get
			{ 
				// A null assigned through the setter, as ResetNullText does, is turned into an
				// empty string on read. Callers therefore never receive null from this getter.
				if ( null == this.nullText )
					this.nullText = string.Empty;

				return this.nullText;
			}

			set
			{
				if ( value != this.nullText )
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeNullText() 
		{ 
			// Both null and the empty string count as the default, so neither is persisted.
			return null != this.nullText && this.nullText.Length > 0;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullText() 
		{
			// Goes through the setter, so a change notification is raised only if the stored text
			// was not already null.
			this.NullText = null;
		}

		#endregion NullText

		#region RootColumnSet 

		/// <summary>
		/// Returns or sets the child ColumnSet whose columns are associated at level 1 of the tree.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_RootColumnSet")]
		[LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor( typeof( Infragistics.Win.UltraWinTree.Design.UltraTreeColumnSetTypeEditor ), typeof(System.Drawing.Design.UITypeEditor) )]
		public UltraTreeColumnSet RootColumnSet
		{
			get
			{ 
				// A non-negative index is recorded when the root column set was given by position
				// rather than by reference, which is what the RootColumnSetIndex setter does
				// during code deserialization. It is resolved against ColumnSets on the first read
				// that finds column sets to serialize. After that the index is cleared to -1, so
				// later edits to the collection do not move the root.
				if ( this.rootColumnSetIndex != -1 )
				{
					// Checking HasColumnSets first avoids creating an empty collection just to
					// look up an index.
					ColumnSetsCollection columnSets = this.HasColumnSets ? this.ColumnSets : null;

					if ( null != columnSets )
					{
						// An index outside 0..Count-1 is dropped without error, and a new empty
						// column set is created below. For example, with 3 column sets a stored
						// index of 5 leaves rootColumnSet unchanged and resets the index to -1.
						if ( this.rootColumnSetIndex >= 0 && this.rootColumnSetIndex < columnSets.Count )
							this.rootColumnSet = columnSets[ this.rootColumnSetIndex ];

						// The index is cleared only when column sets exist. If there are none yet,
						// it is kept so that a later read, after the collection has been filled,
						// can still resolve it.
						this.rootColumnSetIndex = -1;
					}
				}

				if ( null == this.rootColumnSet )
				{
					this.rootColumnSet = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet( this.Control );
					this.rootColumnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// A root column set that came from deserialization or from the setter may have no
				// control yet. It is bound to the owning control here so that it resolves settings
				// against that tree.
				if ( null == this.rootColumnSet.Control )
					this.rootColumnSet.InitControl( this.Control );

				return this.rootColumnSet;
			}
			set
			{
				if ( value != this.rootColumnSet )
				{
					// The handler is detached from the old root before the field changes, so a set
					// that is no longer the root stops forwarding its changes to this object.
					if ( null != this.rootColumnSet )
						this.rootColumnSet.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					this.rootColumnSet = value;

					if ( null != this.rootColumnSet )
						this.rootColumnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					// If we have column sets then we need to reset the rootColumnSetIndex to -1 because
					// otherwise the logic for retrieving the RootColumnSet will incorrectly assume that
					// the column set with the old index value still needs to be used as the root column set.
					//
					this.rootColumnSetIndex = -1;

					this.NotifyPropChange( PropertyIds.RootColumnSet );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeRootColumnSet() 
		{
			// A root that is a member of ColumnSets is persisted through RootColumnSetIndex
			// instead. Skipping it here keeps the same column set from being written twice, once
			// in the collection and once as a separate object.
			if ( this.HasColumnSets && this.ColumnSets.Count > 0 && this.ColumnSets.Contains( this.RootColumnSet ) )
				return false;

			return null != this.rootColumnSet ? this.rootColumnSet.ShouldSerialize( ) : false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		public void ResetRootColumnSet() 
		{
			// The existing root object is reset in place rather than replaced, so references to it
			// stay valid. A notification is raised even when there is no root.
			if ( null != this.rootColumnSet )
				this.rootColumnSet.Reset( );

			this.NotifyPropChange( PropertyIds.RootColumnSet );
		}

		/// <summary>
		/// Used internally for code serialization
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		public int RootColumnSetIndex 
		{
			get 
			{
				// While a root column set object exists, its position in ColumnSets takes priority
				// over the stored index. IndexOf returns -1 when the root is not a member, so
				// ShouldSerializeRootColumnSetIndex then reports false.
				if ( null != this.rootColumnSet )
					return this.ColumnSets.IndexOf( this.rootColumnSet );

				return this.rootColumnSetIndex;
			}
			set 
			{
				// Only the index is stored here. It is turned into a column set lazily by the
				// RootColumnSet getter, because the collection may not be filled yet when this is
				// assigned.
				this.rootColumnSetIndex = value;
			}
		}

		/// <summary>
		/// Used during code serialization to determined whether code should be generated for this property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		protected bool ShouldSerializeRootColumnSetIndex() 
		{
			return this.RootColumnSetIndex >= 0;
		}

		#endregion // RootColumnSet 

		#region ShowBandNodes

		/// <summary>
		/// Returns or sets a value that determines whether or not group band node header will be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the ShowBandNodes property to determine whether or not band node headers are displayed in the column headers above their children. 
		/// When the value of this property is set to <b>Default</b>, band node information is not displayed.</p>
		/// <p class="body">Setting the ShowBandNodes property to a value of <b>OnlyForSiblingColumns</b>, will display band node information only when a child node's column has sibling columns. 
		/// Setting this property to <b>OnlyForSiblingBands</b>, will display band node information only when a child node's column has sibling bands. 
		/// Setting this property to <b>Always</b>, band node information will be displayed each time band node appears in the UltraTree control, whether it has sibling columns/bands or not .</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_ShowBandNodes")]
		[LocalizedCategory("LC_Behavior")]
		public ShowBandNodes ShowBandNodes
		{
			get
			{ 
				return this.showBandNodes;
			}

			set
			{
				if ( value != this.showBandNodes )
				{
					this.showBandNodes = value;
					this.NotifyPropChange( PropertyIds.ShowBandNodes );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeShowBandNodes() 
		{ 
			return ShowBandNodes.Default != this.showBandNodes;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowBandNodes() 
		{
			// Sets ShowBandNodes.Default, the value ShouldSerializeShowBandNodes compares
			// against. After this reset, the property is no longer reported as needing
			// serialization.
			this.ShowBandNodes = ShowBandNodes.Default;
		}

		#endregion // ShowBandNodes

		#region ShowSortIndicators

		/// <summary>
		/// Returns or sets whether sort order indicators should be displayed in the column header for this column.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeColumnSettings_ShowSortIndicators") ]
		[ LocalizedCategory("LC_Behavior") ]
		public DefaultableBoolean ShowSortIndicators
		{
			get 
			{
				return this.showSortIndicators;
			}
			set 
			{		
				if ( value != this.showSortIndicators )
				{
					this.showSortIndicators = value;
					this.NotifyPropChange( PropertyIds.ShowSortIndicators );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeShowSortIndicators() 
		{ 
			return DefaultableBoolean.Default != this.showSortIndicators;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowSortIndicators() 
		{
			this.ShowSortIndicators = DefaultableBoolean.Default;
		}

		#endregion // ShowSortIndicators

		#region TabNavigation

		/// <summary>
		/// Returns or sets a value that indicates how the tab behaves when it's pressed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines whether tabbing to a cell in the column moves the mouse over that cell which triggers the MouseEnterElement event. This controls the behavior of just the tab key - not the behavior of mouse movement in response to the MouseEnterElement event.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_TabNavigation")]
		[LocalizedCategory("LC_Behavior")]
		public TabNavigation TabNavigation
		{
			get
			{ 
				return this.tabNavigation;
			}

			set
			{
				if ( value != this.tabNavigation )
				{
					this.tabNavigation = value;
					this.NotifyPropChange( PropertyIds.TabNavigation );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeTabNavigation() 
		{ 
			return TabNavigation.Default != this.tabNavigation;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTabNavigation() 
		{
			this.TabNavigation = TabNavigation.Default;
		}

		internal TabNavigation TabNavigationResolved
		{
			get
			{
				// Resolves the Default value through the resolved-settings object rather than
				// returning the raw setting.
				return this.SettingsResolved.TabNavigation;
			}
		}

		#endregion // TabNavigation

		#region TipStyleCell

		/// <summary>
		/// Determines if there is a tooltip displayed over cell text or cell border.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeColumnSettings_TipStyleCell")]
		[LocalizedCategory("LC_Behavior")]
		public TipStyleCell TipStyleCell
		{
			get
			{ 
				return this.tipStyleCell;
			}

			set
			{
				if ( value != this.tipStyleCell )
				{
					this.tipStyleCell = value;
					this.NotifyPropChange( PropertyIds.TipStyleCell );
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted (i.e. if it doesn't have its default value).
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeTipStyleCell() 
		{ 
			return TipStyleCell.Default != this.tipStyleCell;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTipStyleCell() 
		{
			this.TipStyleCell = TipStyleCell.Default;
		}

		#endregion // TipStyleCell

		#region DesignMode

		internal bool DesignMode
		{
			get
			{ 
				// Without an owning control the object is treated as not being in design mode.
				if ( null == this.owningControl )
					return false;

				return this.owningControl.IsDesignMode;
			}
		}
		#endregion DesignMode

		#region SettingsResolved

		internal ColumnSettingsSettingsResolved SettingsResolved
		{
			get
			{
				// Created once on first use and kept for the lifetime of this object.
				if ( null == this.settingsResolved )
					this.settingsResolved = new ColumnSettingsSettingsResolved( this );    

				return this.settingsResolved;
			}
		}

		#endregion SettingsResolved

		#region OutlookExpressDisplayColumnSet

		internal UltraTreeColumnSet OutlookExpressDisplayColumnSet
		{
			get
			{
				// The Outlook Express view style prefers the root column set when it has columns.
				// Otherwise it falls back to the column set resolved for the root nodes when that
				// one has columns. If neither has columns, it returns the root, which the getter
				// creates if needed.
				if ( null != this.owningControl && this.owningControl.IsViewStyleOutlookExpress )
				{
					UltraTreeColumnSet rootSet = this.RootColumnSet;
					if ( null != rootSet && rootSet.HasColumns )
						return rootSet;

					UltraTreeColumnSet nodesColumnSet = this.owningControl.Nodes.ColumnSetResolved;
					if ( null != nodesColumnSet && nodesColumnSet.HasColumns )
						return nodesColumnSet;

					return rootSet;
				}

				// Outside the Outlook Express style the field is returned directly. This may be
				// null, and it does not resolve a pending RootColumnSetIndex.
				return this.rootColumnSet;
			}
		}

		#endregion // OutlookExpressDisplayColumnSet
		
		#region EditorManager
		internal EmbeddableEditorManager EditorManager		
		{
			get
			{
				// Created once on first use, with this object as its owner.
				if ( null == this.embeddableEditorManager )
					this.embeddableEditorManager = new EmbeddableEditorManager( this );

				return this.embeddableEditorManager;
			}
		}
		#endregion //EditorManager

		#region Reset

		/// <summary>
		/// Returns true if any properties are set to non-default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">You would typically use this property will code generation methods, such as
		/// CodeSerialization in the Windows Forms architecture, to determine if any properties are set to
		/// non-default values.</p>
		/// </remarks>
		public bool ShouldSerialize( )		
		{
			// Covers the same properties that Reset restores, along with Tag. A property added to
			// one list must also be added to the other, and to GetObjectData and the
			// deserialization constructor.
			if ( this.ShouldSerializeActiveCellAppearance( ) ||
				this.ShouldSerializeAllowCellEdit( ) ||
				this.ShouldSerializeAllowCellSizing( ) ||
                this.ShouldSerializeAllowCellSpanSizing( ) ||
				this.ShouldSerializeAllowColMoving( ) ||
				this.ShouldSerializeAllowLabelSizing( ) ||
                this.ShouldSerializeAllowLabelSpanSizing( ) ||
				this.ShouldSerializeAllowSorting( ) ||
				this.ShouldSerializeAutoFitColumns( ) ||
                this.ShouldSerializeAutoGenerateColumnSets( ) ||
				this.ShouldSerializeBorderStyleCell( ) ||
				this.ShouldSerializeBorderStyleColumnHeader( ) ||
				this.ShouldSerializeCellAppearance( ) ||
				this.ShouldSerializeCellWrapText( ) ||
				this.ShouldSerializeColumnAutoSizeMode( ) ||
				this.ShouldSerializeColumnHeaderAppearance( ) ||
				this.ShouldSerializeColumnHeaderImageSize( ) ||
				this.ShouldSerializeColumnHeaderWrapText( ) ||
				this.ShouldSerializeColumnSets( ) ||
				this.ShouldSerializeHeaderStyle( ) ||
				this.ShouldSerializeLabelPosition( ) ||
				this.ShouldSerializeLabelStyle( ) ||
				this.ShouldSerializeMultiSortModifierKey( ) ||
				this.ShouldSerializeNullText( ) ||
				this.ShouldSerializeRootColumnSet( ) ||
				this.ShouldSerializeShowBandNodes( ) ||
				this.ShouldSerializeShowSortIndicators( ) ||
				this.ShouldSerializeTabNavigation( ) ||
				this.ShouldSerializeTipStyleCell( ) ||
				this.ShouldSerializeTag( ) )
				return true;

			return false;
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets only those properties that are exposed in the designer.</p>
		/// </remarks>
		public void Reset( )
		{
			// Each call goes through that property's own reset logic, so listeners get one
			// notification for each property that actually changes.
			this.ResetActiveCellAppearance();
			this.ResetAllowCellEdit();
			this.ResetAllowCellSizing();
			this.ResetAllowCellSpanSizing();
			this.ResetAllowColMoving();
			this.ResetAllowLabelSizing();
			this.ResetAllowLabelSpanSizing();
			this.ResetAllowSorting();
			this.ResetAutoFitColumns();
			this.ResetAutoGenerateColumnSets();
			this.ResetBorderStyleCell();
			this.ResetBorderStyleColumnHeader();
			this.ResetCellAppearance();
			this.ResetCellWrapText();
			this.ResetColumnAutoSizeMode();
			this.ResetColumnHeaderAppearance();
			this.ResetColumnHeaderImageSize();
			this.ResetColumnHeaderWrapText();
			this.ResetColumnSets();
			this.ResetHeaderStyle();
			this.ResetLabelPosition();
			this.ResetLabelStyle();
			this.ResetMultiSortModifierKey();
			this.ResetNullText();
			this.ResetRootColumnSet();
			this.ResetShowBandNodes();
			this.ResetShowSortIndicators();
			this.ResetTabNavigation();
			this.ResetTipStyleCell();
			this.ResetTag();
		}

		#endregion Reset

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		public override String ToString()
		{
			// An empty string keeps the property grid from showing the type name for this
			// expandable object.
			return string.Empty;
		}

		#endregion ToString

		#region Other

		#region InitControl

		/// <summary>
		/// Initializes the UltraTreeColumnSettings object's Control members.
		/// </summary>
		/// <param name="owningControl">The UltraTree control to assign to the UltraTreeColumnSettings object.</param>
		internal void InitControl( UltraTree owningControl ) 
		{
			// Setting the control is passed on to column sets that already exist. Column sets that
			// are deserialized before the control is known would otherwise have no control.
			this.owningControl = owningControl;	

			// Added support for de-serializing column sets
			if(this.columnSets != null)
			{
				this.columnSets.InitControl( owningControl );
			}
		}
		#endregion InitControl

		#region OnSubObjectPropChanged
		/// <summary>
		/// Internal notification that one of our sub properties has changed. This method
		/// determines who the originator is by comparing the sub obejct by object
		/// identity againts the known member variables.
		/// </summary>
		/// <param name="propChange">The change that occured</param>
		protected override void OnSubObjectPropChanged( Shared.PropChangeInfo propChange )
		{
			// 0 means that no source could be identified. In that case no notification is raised
			// from here, but the change is still passed to the base class.
			PropertyIds sourceId = 0;

			// first check if the object reference is one of the objects we know about
			//
			if ( propChange.Source is AppearanceBase && this.HasActiveCellAppearance && propChange.Source == this.activeCellAppearanceHolder.RootAppearance )
				sourceId = PropertyIds.ActiveCellAppearance;
			else if ( propChange.Source is AppearanceBase && this.HasCellAppearance && propChange.Source == this.cellAppearanceHolder.RootAppearance )
				sourceId = PropertyIds.CellAppearance;
			else if ( propChange.Source is AppearanceBase && this.HasColumnHeaderAppearance && propChange.Source == this.columnHeaderAppearanceHolder.RootAppearance )
				sourceId = PropertyIds.ColumnHeaderAppearance;
			else if ( propChange.PropId is PropertyIds)
				sourceId = (PropertyIds)propChange.PropId;

            // If the border styles have changed then update the border style version number
            // so we flush our UIE caches (rowUIEInfoCache and rowCellColUIEInfoCache).
            // 
            if ( null != propChange.FindPropId( PropertyIds.BorderStyleCell ) ||
                 null != propChange.FindPropId( PropertyIds.BorderStyleColumnHeader ) )
                this.DirtyBorderStyleVersionNumber( );

			// The original change is passed along as the inner change, so listeners can walk the
			// chain with FindPropId and see what changed beneath this object.
			if ( 0 != sourceId )
				this.NotifyPropChange( sourceId, propChange );
			
			base.OnSubObjectPropChanged( propChange );
		}
		#endregion OnSubObjectPropChanged

		#region Serialization

		#region GetObjectData

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        void ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
            #region Code

            // Each property is written only when it differs from its default. This matches the
            // constructor, which resets everything before reading, so omitted entries come back as
            // defaults.
            if (this.ShouldSerializeActiveCellAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ActiveCellAppearance", this.activeCellAppearanceHolder);

            if (this.ShouldSerializeAllowCellEdit())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowCellEdit", this.AllowCellEdit);

            if (this.ShouldSerializeAllowCellSizing())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowCellSizing", this.AllowCellSizing);

            if (this.ShouldSerializeAllowCellSpanSizing())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowCellSpanSizing", this.AllowCellSpanSizing);

            if (this.ShouldSerializeAllowColMoving())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowColMoving", this.AllowColMoving);

            if (this.ShouldSerializeAllowLabelSizing())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowLabelSizing", this.AllowLabelSizing);

            if (this.ShouldSerializeAllowLabelSpanSizing())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowLabelSpanSizing", this.AllowLabelSpanSizing);

            if (this.ShouldSerializeAllowSorting())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowSorting", this.AllowSorting);

            if (this.ShouldSerializeAutoFitColumns())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AutoFitColumns", this.AutoFitColumns);

            if (this.ShouldSerializeAutoGenerateColumnSets())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AutoGenerateColumnSets", this.AutoGenerateColumnSets);

            if (this.ShouldSerializeBorderStyleCell())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BorderStyleCell", this.borderStyleCell);

            if (this.ShouldSerializeBorderStyleColumnHeader())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BorderStyleColumnHeader", this.borderStyleColumnHeader);

            if (this.ShouldSerializeCellAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CellAppearance", this.cellAppearanceHolder);

            if (this.ShouldSerializeCellWrapText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CellWrapText", this.CellWrapText);

            if (this.ShouldSerializeColumnAutoSizeMode())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnAutoSizeMode", this.columnAutoSizeMode);

            if (this.ShouldSerializeColumnHeaderAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnHeaderAppearance", this.columnHeaderAppearanceHolder);

            if (this.ShouldSerializeColumnHeaderImageSize())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnHeaderImageSize", this.ColumnHeaderImageSize);

            if (this.ShouldSerializeColumnHeaderWrapText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnHeaderWrapText", this.ColumnHeaderWrapText);

            if (this.ShouldSerializeColumnSets())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnSets", this.ColumnSets);

            if (this.ShouldSerializeHeaderStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "HeaderStyle", this.HeaderStyle);

            if (this.ShouldSerializeLabelPosition())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "LabelPosition", this.LabelPosition);

            if (this.ShouldSerializeLabelStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "LabelStyle", this.LabelStyle);

            if (this.ShouldSerializeMultiSortModifierKey())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MultiSortModifierKey", this.MultiSortModifierKey);

            if (this.ShouldSerializeNullText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NullText", this.NullText);

            // When the root is a member of ColumnSets, ShouldSerializeRootColumnSet returns false
            // and the root is not written as a separate entry.
            if (this.ShouldSerializeRootColumnSet())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "RootColumnSet", this.RootColumnSet);

            if (this.ShouldSerializeShowBandNodes())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowBandNodes", this.ShowBandNodes);

            if (this.ShouldSerializeShowSortIndicators())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowSortIndicators", this.ShowSortIndicators);

            if (this.ShouldSerializeTabNavigation())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "TabNavigation", this.TabNavigation);

            if (this.ShouldSerializeTipStyleCell())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "TipStyleCell", this.TipStyleCell);

            if (this.ShouldSerializeTag())
                SerializeTag(info, TagSerializationName);
            
			#endregion //Code

			// The virtual overload runs after all base entries have been written, so a subclass
			// can add its own entries without changing the names used here.
			this.GetObjectData( info, context );
		}

		#endregion GetObjectData

		#region Constructor

			#region Constructor Code

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraTreeColumnSettings( SerializationInfo info, StreamingContext context )
		{
			// All properties are reset to their defaults before the stored entries are applied.
			// Any entry missing from the stream, because it was not written, then keeps its
			// default value.
			this.Reset();			

			foreach( SerializationEntry entry in info )
			{
                #region Code

                // Entries are matched by name, and names that are not recognised are ignored. The
                // names must stay the same as those written in GetObjectData, or the saved values
                // will be lost silently.
                switch (entry.Name)
                {
                    case "ActiveCellAppearance":
                        // Holders and column sets assigned here have no change handlers attached.
                        // IDeserializationCallback.OnDeserialization hooks them up once the object
                        // graph is complete.
                        this.activeCellAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
                        break;

                    case "AllowCellEdit":
                        this.allowCellEdit = (AllowCellEdit)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AllowCellEdit), allowCellEdit);
                        break;

                    case "AllowCellSizing":
                        this.allowCellSizing = (LayoutSizing)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(LayoutSizing), allowCellSizing);
                        break;

                    case "AllowCellSpanSizing":
                        this.allowCellSpanSizing = (Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing), allowCellSpanSizing);
                        break;

                    case "AllowSorting":
                        this.allowSorting = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), allowSorting);
                        break;

                    case "AllowColMoving":
                        this.allowColMoving = (GridBagLayoutAllowMoving)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(GridBagLayoutAllowMoving), allowColMoving);
                        break;

                    case "AllowLabelSizing":
                        this.allowLabelSizing = (LayoutSizing)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(LayoutSizing), allowLabelSizing);
                        break;

                    case "AllowLabelSpanSizing":
                        this.allowLabelSpanSizing = (Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing), allowLabelSpanSizing);
                        break;

                    case "AutoFitColumns":
                        this.autoFitColumns = (AutoFitColumns)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AutoFitColumns), autoFitColumns);
                        break;

                    case "AutoGenerateColumnSets":
                        this.autoGenerateColumnSets = (Boolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Boolean), this.autoGenerateColumnSets);
                        break;

                    case "BorderStyleCell":
                        this.borderStyleCell = (UIElementBorderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), borderStyleCell);
                        break;

                    case "BorderStyleColumnHeader":
                        this.borderStyleColumnHeader = (UIElementBorderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), borderStyleColumnHeader);
                        break;

                    case "CellAppearance":
                        this.cellAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
                        break;

                    case "CellWrapText":
                        this.cellWrapText = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.cellWrapText);
                        break;

                    case "ColumnAutoSizeMode":
                        this.columnAutoSizeMode = (ColumnAutoSizeMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ColumnAutoSizeMode), this.columnAutoSizeMode);
                        break;

                    case "ColumnHeaderAppearance":
                        this.columnHeaderAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.columnHeaderAppearanceHolder);
                        break;

                    case "ColumnHeaderImageSize":
                        this.columnHeaderImageSize = (System.Drawing.Size)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(System.Drawing.Size), this.columnHeaderImageSize);
                        break;

                    case "ColumnHeaderWrapText":
                        this.columnHeaderWrapText = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.columnHeaderWrapText);
                        break;

                    case "ColumnSets":
                        this.columnSets = (ColumnSetsCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ColumnSetsCollection), columnSets);
                        break;

                    case "HeaderStyle":
                        this.headerStyle = (HeaderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(HeaderStyle), HeaderStyle.Default);
                        break;

                    case "LabelPosition":
                        this.labelPosition = (NodeLayoutLabelPosition)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(NodeLayoutLabelPosition), this.labelPosition);
                        break;

                    case "LabelStyle":
                        this.labelStyle = (NodeLayoutLabelStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(NodeLayoutLabelStyle), this.labelStyle);
                        break;

                    case "MultiSortModifierKey":
                        this.multiSortModifierKey = (Keys)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Keys), this.multiSortModifierKey);
                        break;

                    case "NullText":
                        this.nullText = (String)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(String), this.nullText);
                        break;

                    case "RootColumnSet":
                        // The deserialized root is stored by reference only. It is bound to a
                        // control the next time the RootColumnSet getter runs.
                        this.rootColumnSet = (UltraTreeColumnSet)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraTreeColumnSet), rootColumnSet);
                        break;

                    case "ShowBandNodes":
                        this.showBandNodes = (ShowBandNodes)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ShowBandNodes), showBandNodes);
                        break;

                    case "ShowSortIndicators":
                        this.showSortIndicators = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), showSortIndicators);
                        break;

                    case "TabNavigation":
                        this.tabNavigation = (TabNavigation)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(TabNavigation), tabNavigation);
                        break;

                    case "TipStyleCell":
                        this.tipStyleCell = (TipStyleCell)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(TipStyleCell), this.tipStyleCell);
                        break;

                    case TagSerializationName:
                        DeserializeTag(info, TagSerializationName);
                        break;
                }
                #endregion //Code
			}
		}

			#endregion Constructor Code

		/// <summary>
		/// Subclasses of this class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter = true )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion Constructor

		#region OnDeserialization

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			#region Code

			// Handlers are attached only after deserialization, because the deserialized
			// sub-objects replaced fields directly and did not go through the property setters.
			if ( null != this.activeCellAppearanceHolder )
				this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			if ( null != this.cellAppearanceHolder )
				this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			if ( null != this.columnHeaderAppearanceHolder )
				this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			if ( null != this.rootColumnSet )
				this.rootColumnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			if ( null != columnSets )
			{
				// The owning control may still be null here. InitControl passes the real control
				// to the column sets once it is known.
				this.columnSets.InitControl( this.owningControl );
				this.columnSets.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			}
			#endregion Code

			// Runs after the handlers are attached, so subclasses see a fully wired object.
			this.OnDeserialization();
		}

		/// <summary>
		/// Subclasses can override this method to prevent the processing needed for the SubObjectPropChanged event.
		/// </summary>
		protected virtual void OnDeserialization()
		{
		}

		#endregion OnDeserialization
	
		#endregion Serialization

		#region OnDispose
		/// <summary>
		/// Cleanups the references that are being held onto.
		/// </summary>
		protected override void OnDispose()
		{
			// AppearanceHolders.
			//
			if ( null != this.cellAppearanceHolder )
			{
				// Handlers are detached before the references are dropped, so disposed sub-objects
				// no longer call back into this object.
				this.cellAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.cellAppearanceHolder = null;
			}

			if ( null != this.columnHeaderAppearanceHolder )
			{
				this.columnHeaderAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.columnHeaderAppearanceHolder = null;
			}

			// Column sets
			//
			if ( null != this.columnSets )
			{
				// Only the reference is released here. The collection itself is not cleared or
				// disposed by this method.
				this.columnSets.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.columnSets = null;
			}

			// Root column set.
			//
			if ( null != this.rootColumnSet )
			{
				this.rootColumnSet.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.rootColumnSet = null;
			}

		}
		#endregion OnDispose

        #endregion Other

        #region BorderStyleVersionNumber

        internal Int32 BorderStyleVersionNumber
        {
            get
            {
                return this.borderStyleVersionNumber;
            }
        }

        /// <summary>
        /// Called whenever a sub-object change carries BorderStyleCell or BorderStyleColumnHeader.
        /// Callers compare BorderStyleVersionNumber against the value they stored to decide whether
        /// cached element info is stale.
        /// </summary>
        internal void DirtyBorderStyleVersionNumber()
        {
            // The counter wraps from Int32.MaxValue back to Int32.MinValue instead of overflowing,
            // so each dirty call gives a new value. For example, MaxValue becomes MinValue, and
            // MinValue becomes MinValue + 1. A cache that compares its stored number for equality
            // sees a change in either case.
            if ( this.borderStyleVersionNumber == Int32.MaxValue )
                this.borderStyleVersionNumber = Int32.MinValue;
            else
                this.borderStyleVersionNumber++;
        }

        #endregion // BorderStyleVersionNumber
    }
}
