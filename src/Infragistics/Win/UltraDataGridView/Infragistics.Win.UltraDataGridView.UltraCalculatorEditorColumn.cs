namespace Infragistics.Win.UltraDataGridView
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using Infragistics.Win.UltraWinEditors.UltraWinCalc;
	using Infragistics.Shared;

	/// <summary>
	///	UltraCalculatorEditorColumn represents a column in an UltraDataGridView control whose cells are edited using an UltraCalculatorDropDown control. 
	/// </summary>
	[ToolboxBitmap(typeof(Infragistics.Win.UltraWinEditors.UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCalculatorDropDown.png")]
	public class UltraCalculatorEditorColumn : UltraTextDropDownEditorColumnBase
	{
		/// <summary>
		/// Lazily created by the UltraCalculatorDropDown property; every setting on this column
		/// reads and writes through that one instance, so the column stores no copies of its own.
		/// </summary>
		private UltraCalculatorDropDown ultraCalculatorDropDown;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalculatorEditorColumn"/> class.
		/// </summary>
		public UltraCalculatorEditorColumn() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalculatorEditorColumn"/> class.
		/// </summary>
		/// <param name="container"></param>
		public UltraCalculatorEditorColumn( IContainer container ) : this()
		{
		}

		#endregion // Constructor

		#region CreateEditor

		/// <summary>
		/// Creates and returns an editor control.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Win.EmbeddableEditorBase CreateEditor()
		{
			// The editor comes from the column's own drop-down, so settings made on this column
			// are the ones the cells edit with. Forcing the property here also creates the
			// drop-down and hooks its events before any cell can edit.
			return this.UltraCalculatorDropDown.Editor as CalcDropDownEditor;
		}

		#endregion // CreateEditor

		#region CreateOwner

		/// <summary>
		/// Creates and returns a column owner instance.
		/// </summary>
		/// <returns></returns>
		protected override UltraColumnBase.ColumnOwner CreateOwner()
		{
			// Returns the calculator-specific owner so the base column gets an owner typed to this
			// column.
			return new ColumnOwner( this );
		}

		#endregion // CreateOwner

		#region InitializeFrom

		/// <summary>
		/// Initializes settings from another column.
		/// </summary>
		/// <param name="source">The source of the settings to use for intialization.</param>
		protected override void InitializeFrom( UltraColumnBase source )
		{
			// Base settings are copied first; the calculator settings below are only copied when
			// the source is also a calculator column.
			base.InitializeFrom( source );

			UltraCalculatorEditorColumn calcColumn = source as UltraCalculatorEditorColumn;

			// A source of any other column type keeps the base settings and leaves this column's
			// calculator settings untouched.
			if ( null == calcColumn )
				return;

			// Behaviour flags are copied before the appearances and symbols. The auto-detect flags
			// are set before DecimalSymbol and GroupSymbol further down, which lets the explicit
			// symbols taken from the source be applied last.
			this.AutoCloseUpOnEquals = calcColumn.AutoCloseUpOnEquals;
			this.AutoDetectDecimalSymbol = calcColumn.AutoDetectDecimalSymbol;
			this.AutoDetectGroupSymbol = calcColumn.AutoDetectGroupSymbol;
			this.CalculatorDropDownStyle = calcColumn.CalculatorDropDownStyle;

			// HasCalculatorAppearance is checked on the drop-down, so an appearance the source
			// never set is not copied. The source appearance is cloned so the two columns never
			// share one mutable object; if the source has none but this column does, this column
			// is reset so it ends up matching the source instead of keeping stale settings.
			if ( calcColumn.UltraCalculatorDropDown.HasCalculatorAppearance )
			{
				this.CalculatorAppearance = calcColumn.CalculatorAppearance.Clone() as Appearance;
			}
			else if ( this.UltraCalculatorDropDown.HasCalculatorAppearance )
			{
				this.ResetCalculatorAppearance();
			}

			// Same rule as the calculator appearance: clone when the source has one, otherwise
			// reset this column only if it has its own.
			if ( calcColumn.UltraCalculatorDropDown.HasCalculatorButtonAppearance )
			{
				this.CalculatorButtonAppearance = calcColumn.CalculatorButtonAppearance.Clone() as Appearance;
			}
			else if ( this.UltraCalculatorDropDown.HasCalculatorButtonAppearance )
			{
				this.ResetCalculatorButtonAppearance();
			}

			// Same clone-or-reset rule for the hot-tracking appearance.
			if ( calcColumn.UltraCalculatorDropDown.HasCalculatorButtonHotTrackingAppearance )
			{
				this.CalculatorButtonHotTrackingAppearance = calcColumn.CalculatorButtonHotTrackingAppearance.Clone() as Appearance;
			}
			else if ( this.UltraCalculatorDropDown.HasCalculatorButtonHotTrackingAppearance )
			{
				this.ResetCalculatorButtonHotTrackingAppearance();
			}

			// Same clone-or-reset rule for the edit-area appearance.
			if ( calcColumn.UltraCalculatorDropDown.HasCalculatorEditAppearance )
			{
				this.CalculatorEditAppearance = calcColumn.CalculatorEditAppearance.Clone() as Appearance;
			}
			else if ( this.UltraCalculatorDropDown.HasCalculatorEditAppearance )
			{
				this.ResetCalculatorEditAppearance();
			}

			// The remaining values are strings, booleans, an int and a Size, so they are assigned
			// directly with no cloning.
			this.CalculatorMemoryDisplayText = calcColumn.CalculatorMemoryDisplayText;
			this.CalculatorShowCustomButtons = calcColumn.CalculatorShowCustomButtons;
			this.CalculatorShowMemoryButtons = calcColumn.CalculatorShowMemoryButtons;
			// Copied after AutoDetectDecimalSymbol and AutoDetectGroupSymbol so the source's
			// explicit symbols are the last values applied.
			this.DecimalSymbol = calcColumn.DecimalSymbol;
			this.DigitGrouping = calcColumn.DigitGrouping;
			this.DropDownSize = calcColumn.DropDownSize;
			this.GroupSize = calcColumn.GroupSize;
			this.GroupSymbol = calcColumn.GroupSymbol;
		}

		#endregion // InitializeFrom

		#region AutoCloseUpOnEquals Property
		/// <summary>
		/// <p class="body">If true, the calculator drop down will close on the Equals button click.</p>
		/// </summary>
		/// <seealso cref="CalculatorDropDownStyle" />
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_AutoCloseUpOnEquals")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool AutoCloseUpOnEquals
		{
			get
			{
				return this.UltraCalculatorDropDown.AutoCloseUpOnEquals;
			}
			set
			{
				this.UltraCalculatorDropDown.AutoCloseUpOnEquals = value;
			}
		}
		#endregion //AutoCloseUpOnEquals

		#region AutoDetectDecimalSymbol Property

		/// <summary>
		/// If true, the calculator's decimal symbol will be automatically set to machine's local character set's default. Possible decimal symbol characters include ',' and '.' and most other commonly used ASCII symbols.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_AutoDetectDecimalSymbol")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool AutoDetectDecimalSymbol
		{
			get
			{
				return this.UltraCalculatorDropDown.AutoDetectDecimalSymbol;

			}
			set
			{
				this.UltraCalculatorDropDown.AutoDetectDecimalSymbol = value;
			}
		}
		#endregion //AutoDetectDecimalSymbol

		#region AutoDetectGroupSymbol Property

		/// <summary>
		/// If true, the calculator's group symbol will be automatically set to machine's local character set's default. Possible group symbol characters include ',' and '.' and most other commonly used ASCII symbols.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_AutoDetectGroupSymbol")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool AutoDetectGroupSymbol
		{
			get
			{
				return this.UltraCalculatorDropDown.AutoDetectGroupSymbol;

			}
			set
			{
				this.UltraCalculatorDropDown.AutoDetectGroupSymbol = value;
			}
		}
		#endregion //AutoDetectGroupSymbol	

		#region CalculatorButtons Property
		/// <summary>
		/// Returns a CalculatorButtonCollection which manages the calculator buttons. 
		/// </summary>
		/// <remarks>Use this collection if you wish to control the number and order of buttons.</remarks>
		/// <seealso cref="CalculatorButton"/>
		/// 
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorButtons")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor(typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public CalculatorButtonCollection CalculatorButtons
		{
			get
			{
				// Returns the live collection from the drop-down, not a copy. Content
				// serialization persists its items, so changing the collection changes this
				// column's calculator directly.
				return this.UltraCalculatorDropDown.Buttons;
			}
		}
		#endregion //CalculatorButtons

		#region CalculatorDropDownStyle Property

		/// <summary>
		/// Controls whether or not the the calculator performs an automatic reset when the popup is closed. 
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorDropDownStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(CalculatorDropDownStyle.ResetToZero)]
		public CalculatorDropDownStyle CalculatorDropDownStyle
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorDropDownStyle;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorDropDownStyle = value;
			}
		}
		#endregion //CalculatorDropDownStyle	

		#region CalculatorAppearance Property

		/// <summary>
		/// Gets or sets the appearance of the calculator.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase CalculatorAppearance
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorAppearance;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCalculatorAppearance()
		{
			// Whether the appearance is persisted is decided by the drop-down, which holds the
			// real value; this column keeps no state of its own.
			return this.UltraCalculatorDropDown.ShouldSerializeCalculatorAppearance();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCalculatorAppearance()
		{
			this.UltraCalculatorDropDown.ResetCalculatorAppearance();
		}
		#endregion //CalculatorAppearance

		#region CalculatorButtonHotTrackingAppearance Property

		/// <summary>
		/// Gets or sets the appearance of the calculator buttons when the mouse is hovering over them.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorButtonHotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase CalculatorButtonHotTrackingAppearance
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorButtonHotTrackingAppearance;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorButtonHotTrackingAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCalculatorButtonHotTrackingAppearance()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeCalculatorButtonHotTrackingAppearance();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCalculatorButtonHotTrackingAppearance()
		{
			this.UltraCalculatorDropDown.ResetCalculatorButtonHotTrackingAppearance();
		}
		#endregion //CalculatorButtonHotTrackingAppearance

		#region CalculatorButtonAppearance Property

		/// <summary>
		/// Gets or sets the appearance of the calculator buttons.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase CalculatorButtonAppearance
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorButtonAppearance;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorButtonAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCalculatorButtonAppearance()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeCalculatorButtonAppearance();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCalculatorButtonAppearance()
		{
			this.UltraCalculatorDropDown.ResetCalculatorButtonAppearance();
		}
		#endregion //CalculatorButtonAppearance

		#region CalculatorEditAppearance Property

		/// <summary>
		/// Gets or sets the appearance of the edit area of the calculator.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorEditAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase CalculatorEditAppearance
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorEditAppearance;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorEditAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCalculatorEditAppearance()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeCalculatorEditAppearance();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCalculatorEditAppearance()
		{
			this.UltraCalculatorDropDown.ResetCalculatorEditAppearance();
		}
		#endregion //CalculatorEditAppearance	

		#region CalculatorMemoryDisplayText Property

		/// <summary>
		/// Gets or sets the symbol used in the display control area to denote memory.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorMemoryDisplayText")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("M")]
		public string CalculatorMemoryDisplayText
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorMemoryDisplayText;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorMemoryDisplayText = value;
			}
		}
		#endregion //CalculatorMemoryDisplayText

		#region CalculatorShowCustomButtons Property

		/// <summary>
		/// When True, shows or hides the custom buttons section of the UltraCalculatorDropDown.  
		/// </summary>
		/// <remarks>
		/// <p class="body">This property, along with the CalculatorShowMemoryButtons property, determines the calculator mode of the UltraCalculatorDropDown.</p>
		/// <seealso cref="CalculatorShowMemoryButtons"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorShowCustomButtons")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(false)]
		public bool CalculatorShowCustomButtons
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorShowCustomButtons;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorShowCustomButtons = value;
			}
		}
		#endregion //CalculatorShowCustomButtons

		#region CalculatorShowMemoryButtons Property

		/// <summary>
		/// When True, shows or hides the memory section of the UltraCalculatorDropDown.  
		/// </summary>
		/// <remarks>
		/// <p class="body">This property, along with the CalculatorShowCustomButtons property, determines the calculator mode of the UltraCalculatorDropDown.</p>
		/// <seealso cref="CalculatorShowCustomButtons"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_CalculatorShowMemoryButtons")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool CalculatorShowMemoryButtons
		{
			get
			{
				return this.UltraCalculatorDropDown.CalculatorShowMemoryButtons;
			}
			set
			{
				this.UltraCalculatorDropDown.CalculatorShowMemoryButtons = value;
			}
		}
		#endregion //CalculatorShowMemoryButtons

		#region DecimalSymbol Property

		/// <summary>
		/// Gets or sets the decimal symbol of the calculator.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_DecimalSymbol")]
		[LocalizedCategory("LC_Appearance")]
		public string DecimalSymbol
		{
			get
			{
				return this.UltraCalculatorDropDown.DecimalSymbol;
			}
			set
			{
				this.UltraCalculatorDropDown.DecimalSymbol = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeDecimalSymbol()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeDecimalSymbol();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDecimalSymbol()
		{
			this.UltraCalculatorDropDown.ResetDecimalSymbol();
		}
		#endregion //DecimalSymbol	

		#region DigitGrouping Property

		/// <summary>
		/// Specifies whether or not the digits in the number being displayed are automatically grouped.
		/// </summary>
		/// <remarks>
		/// This property controls the display of the number.
		/// <seealso cref="GroupSize" />
		/// <seealso cref="GroupSymbol" />
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_DigitGrouping")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool DigitGrouping
		{
			get
			{
				return this.UltraCalculatorDropDown.DigitGrouping;
			}
			set
			{
				this.UltraCalculatorDropDown.DigitGrouping = value;
			}
		}
		#endregion //DigitGrouping

		#region DropDownSize Property

		/// <summary>
		/// Gets or sets the size of the area that will show the calculator.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_DropDownSize")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size DropDownSize
		{
			get
			{
				return this.UltraCalculatorDropDown.DropDownSize;
			}
			set
			{
				this.UltraCalculatorDropDown.DropDownSize = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeDropDownSize()
		{
			// Protected rather than public like the other ShouldSerialize methods. Designer
			// serialization looks this method up by name, so it is still found.
			return this.UltraCalculatorDropDown.ShouldSerializeDropDownSize();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownSize()
		{
			this.UltraCalculatorDropDown.ResetDropDownSize();
		}
		#endregion //DropDownSize	
 
		#region GroupSize Property

		/// <summary>
		/// Sets or gets the GroupSize for the UltraCalculatorDropDown.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_GroupSize")]
		[LocalizedCategory("LC_Behavior")]
		public int GroupSize
		{
			get
			{
				return this.UltraCalculatorDropDown.GroupSize;
			}
			set
			{
				this.UltraCalculatorDropDown.GroupSize = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeGroupSize()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeGroupSize();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetGroupSize()
		{
			this.UltraCalculatorDropDown.ResetGroupSize();
		}
		#endregion //GroupSize	
 
		#region GroupSymbol Property

		/// <summary>
		/// Sets or gets the GroupSymbol.  Possible group symbol characters include ',' and '.' and most other commonly used ASCII symbols.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_P_GroupSymbol")]
		[LocalizedCategory("LC_Behavior")]
		public string GroupSymbol
		{
			get
			{
				return this.UltraCalculatorDropDown.GroupSymbol;
			}
			set
			{
				this.UltraCalculatorDropDown.GroupSymbol = value;
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeGroupSymbol()
		{
			return this.UltraCalculatorDropDown.ShouldSerializeGroupSymbol();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetGroupSymbol()
		{
			this.UltraCalculatorDropDown.ResetGroupSymbol();
		}
		#endregion //GroupSymbol	

		#region UltraCalculatorDropDown
		/// <summary>
		/// Creates the drop-down on first access and subscribes all ten forwarding handlers at that
		/// moment. Every path into the calculator goes through this getter, so the handlers are in
		/// place before any drop-down event can fire. The field is only ever assigned here, so the
		/// subscriptions happen once.
		/// </summary>
		private UltraCalculatorDropDown UltraCalculatorDropDown
		{
			get
			{
				if ( null == this.ultraCalculatorDropDown )
				{
					this.ultraCalculatorDropDown = new UltraCalculatorDropDown();
					this.ultraCalculatorDropDown.AfterActionButtonPressed		+= new System.EventHandler( ultraCalculatorDropDown_AfterActionButtonPressed );
					this.ultraCalculatorDropDown.AfterButtonClicked				+= new CalculatorButtonEventHandler( ultraCalculatorDropDown_AfterButtonClicked );
					this.ultraCalculatorDropDown.AfterCalculateImmediate		+= new System.EventHandler( ultraCalculatorDropDown_AfterCalculateImmediate );
					this.ultraCalculatorDropDown.AfterCalculatePending			+= new System.EventHandler( ultraCalculatorDropDown_AfterCalculatePending );
					this.ultraCalculatorDropDown.AfterCalculationComplete		+= new System.EventHandler( ultraCalculatorDropDown_AfterCalculationComplete );
					// BeforeActionButtonPressed uses the same handler type as
					// BeforeCalculateImmediate, and both receive OnCalculateImmediateEventArgs.
					this.ultraCalculatorDropDown.BeforeActionButtonPressed		+= new BeforeCalculateImmediateEventHandler( ultraCalculatorDropDown_BeforeActionButtonPressed );
					this.ultraCalculatorDropDown.BeforeButtonClicked			+= new BeforeButtonClickedEventHandler( ultraCalculatorDropDown_BeforeButtonClicked );
					this.ultraCalculatorDropDown.BeforeCalculateImmediate		+= new BeforeCalculateImmediateEventHandler( ultraCalculatorDropDown_BeforeCalculateImmediate );
					this.ultraCalculatorDropDown.BeforeCalculatePending			+= new BeforeCalculatePendingEventHandler( ultraCalculatorDropDown_BeforeCalculatePending );
					// The drop-down's DefaultCalculationFail is re-raised through this column's
					// DefaultCalcuationFail event, spelled as it stands.
					this.ultraCalculatorDropDown.DefaultCalculationFail			+= new BeforeDefaultCalculationFailEventHandler( ultraCalculatorDropDown_DefaultCalculationFail );
				}

				return this.ultraCalculatorDropDown;
			}
		}
		#endregion //UltraCalculatorDropDown

		#region Events

		#region AfterActionButtonPressed

		/// <summary>
		/// Each event is keyed by its own static object in the inherited Events list, so handlers
		/// are stored only when something subscribes. The key must be the same instance in the add,
		/// remove and raise paths.
		/// </summary>
		private static readonly object EVENT_AFTERACTIONBUTTONPRESSED = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs after the calculator's action button is pressed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Action Button is the Equals sign button located within the Standard section of the UltraCalculatorDropDown.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_AfterActionButtonPressed")]
		public event System.EventHandler AfterActionButtonPressed
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERACTIONBUTTONPRESSED, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERACTIONBUTTONPRESSED, value );
			}
		}

		#endregion // AfterActionButtonPressed

		#region AfterButtonClicked

		private static readonly object EVENT_AFTERBUTTONCLICKED = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs when a button in the UltraCalculatorDropDown has been clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_AfterButtonClicked")]
		public event CalculatorButtonEventHandler AfterButtonClicked
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERBUTTONCLICKED, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERBUTTONCLICKED, value );
			}
		}

		#endregion // AfterButtonClicked

		#region AfterCalculateImmediate

		private static readonly object EVENT_AFTERCALCULATEIMMEDIATE = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs immediately after a calculation has been initiated.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_AfterCalculateImmediate")]
		public event System.EventHandler AfterCalculateImmediate
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERCALCULATEIMMEDIATE, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERCALCULATEIMMEDIATE, value );
			}
		}

		#endregion // AfterCalculateImmediate

		#region AfterCalculatePending

		private static readonly object EVENT_AFTERCALCULATEPENDING = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs immediately after the calculator is in a pending state.
		/// </summary>
		/// <remarks>
		/// <p class="body">An example of a pending state is if an operation was performed but not all of the variables were available (i.e., the user pressed the Addition key but has not yet pressed equals).</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_AfterCalculatePending")]
		public event System.EventHandler AfterCalculatePending
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERCALCULATEPENDING, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERCALCULATEPENDING, value );
			}
		}

		#endregion // AfterCalculatePending

		#region AfterCalculationComplete

		private static readonly object EVENT_AFTERCALCULATIONCOMPLETE = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs after the calculator has completed a calculation.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_AfterCalculationComplete")]
		public event System.EventHandler AfterCalculationComplete
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERCALCULATIONCOMPLETE, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERCALCULATIONCOMPLETE, value );
			}
		}

		#endregion // AfterCalculationComplete

		#region BeforeActionButtonPressed

		private static readonly object EVENT_BEFOREACTIONBUTTONPRESSED = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs before the calculator's action button is pressed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Action Button is the Equals sign button located within the Standard section of the UltraCalculatorDropDown.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_BeforeActionButtonPressed")]
		public event BeforeCalculateImmediateEventHandler BeforeActionButtonPressed
		{
			add
			{
				this.Events.AddHandler( EVENT_BEFOREACTIONBUTTONPRESSED, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_BEFOREACTIONBUTTONPRESSED, value );
			}
		}

		#endregion // BeforeActionButtonPressed

		#region BeforeButtonClicked

		private static readonly object EVENT_BEFOREBUTTONCLICKED = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs before a button in the UltraCalculatorDropDown is clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_BeforeButtonClicked")]
		public event BeforeButtonClickedEventHandler BeforeButtonClicked
		{
			add
			{
				this.Events.AddHandler( EVENT_BEFOREBUTTONCLICKED, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_BEFOREBUTTONCLICKED, value );
			}
		}

		#endregion // BeforeButtonClicked

		#region BeforeCalculateImmediate

		private static readonly object EVENT_BEFORECALCULATEIMMEDIATE = new object( );

		/// <summary>
		/// <b>Event:</b>  Occurs before a calculation has been initiated.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event fires when a user presses an operation button that is complete and could be immediately evaluated.  This two-part condition distinguishes this event from the <b>BeforeCalculatePending</b> event.</p>
		/// <seealso cref="BeforeCalculatePending"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_BeforeCalculateImmediate")]
		public event BeforeCalculateImmediateEventHandler BeforeCalculateImmediate
		{
			add
			{
				this.Events.AddHandler( EVENT_BEFORECALCULATEIMMEDIATE, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_BEFORECALCULATEIMMEDIATE, value );
			}
		}

		#endregion // BeforeCalculateImmediate

		#region BeforeCalculatePending

		/// <summary>
		/// Key for BeforeCalculatePending; its add, remove and raise paths all use this same field.
		/// </summary>
		private static readonly object EVENT_BEFORECALUTEBEPENDING = new object( );

		/// <summary>
		/// <b>Event:</b>  Occurs before a calculation has been pended.
		/// </summary>
		/// <remarks>
		/// <p class="body">This even fires when the user has attempted to press an operator button but the action could not immediately be evaluated (i.e., they have pressed the Addition key but they haven't yet pressed Equals to calculate their results.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_BeforeCalculatePending")]
		public event BeforeCalculatePendingEventHandler BeforeCalculatePending
		{
			add
			{
				this.Events.AddHandler( EVENT_BEFORECALUTEBEPENDING, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_BEFORECALUTEBEPENDING, value );
			}
		}

		#endregion // BeforeCalculatePending

		#region DefaultCalcuationFail

		private static readonly object EVENT_DEFAULTCALCULATIONFAIL = new object( );

		/// <summary>
		/// <b>Event:</b> Occurs when a null reference (nothing) is returned by the default calculation
		/// </summary>
		/// <remarks>
		/// This event notifies you when the Calculation Engine does not recognize a user defined function.  You may use the arguments provided to perform and return a calculation result, or set the Cancel property to True to instruct the DropDownCalculator to throw an exception.
		/// </remarks>
		[LocalizedDescription("LD_UltraCalculatorEditorColumn_E_DefaultCalcuationFail")]
		public event BeforeDefaultCalculationFailEventHandler DefaultCalcuationFail
		{
			add
			{
				this.Events.AddHandler( EVENT_DEFAULTCALCULATIONFAIL, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_DEFAULTCALCULATIONFAIL, value );
			}
		}

		#endregion // DefaultCalcuationFail

		#region Event Handlers / Raisers

		/// <summary>
		/// The handlers below re-raise drop-down events with this column as sender. The event args
		/// object is passed on unchanged, so a Cancel or result set by a column subscriber reaches
		/// the drop-down.
		/// </summary>
		private void ultraCalculatorDropDown_AfterActionButtonPressed( object sender, System.EventArgs e )
		{
			this.OnAfterActionButtonPressed( e );
		}

		private void ultraCalculatorDropDown_AfterButtonClicked( object sender, CalculatorButtonEventArgs e )
		{
			this.OnAfterButtonClicked( e );
		}

		private void ultraCalculatorDropDown_AfterCalculateImmediate( object sender, System.EventArgs e )
		{
			this.OnAfterCalculateImmediate( e );
		}

		private void ultraCalculatorDropDown_AfterCalculatePending( object sender, System.EventArgs e )
		{
			this.OnAfterCalculatePending( e );
		}

		private void ultraCalculatorDropDown_AfterCalculationComplete( object sender, System.EventArgs e )
		{
			this.OnAfterCalculationComplete( e );
		}

		private void ultraCalculatorDropDown_BeforeActionButtonPressed( object sender, OnCalculateImmediateEventArgs e )
		{
			this.OnBeforeActionButtonPressed( e );
		}

		private void ultraCalculatorDropDown_BeforeButtonClicked( object sender, OnBeforeButtonClickedEventArgs e )
		{
			this.OnBeforeButtonClicked( e );
		}

		private void ultraCalculatorDropDown_BeforeCalculateImmediate( object sender, OnCalculateImmediateEventArgs e )
		{
			this.OnBeforeCalculateImmediate( e );
		}

		private void ultraCalculatorDropDown_BeforeCalculatePending( object sender, OnCalculatePendingEventArgs e )
		{
			this.OnBeforeCalculatePending( e );
		}

		private void ultraCalculatorDropDown_DefaultCalculationFail( object sender, OnDefaultCalculationFailEventArgs e )
		{
			this.OnDefaultCalculationFail( e );
		}

		/// <summary>
		/// Raises the <see cref="AfterActionButtonPressed" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterActionButtonPressed( System.EventArgs e )
		{
			// A null entry means no subscriber; the handler is read once, then checked and
			// invoked.
			System.EventHandler eventHandler = ( System.EventHandler )this.Events[ EVENT_AFTERACTIONBUTTONPRESSED ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterButtonClicked" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterButtonClicked( CalculatorButtonEventArgs e )
		{
			CalculatorButtonEventHandler eventHandler = ( CalculatorButtonEventHandler )this.Events[ EVENT_AFTERBUTTONCLICKED ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterCalculateImmediate" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterCalculateImmediate( System.EventArgs e )
		{
			System.EventHandler eventHandler = ( System.EventHandler )this.Events[ EVENT_AFTERCALCULATEIMMEDIATE ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterCalculatePending" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterCalculatePending( System.EventArgs e )
		{
			System.EventHandler eventHandler = ( System.EventHandler )this.Events[ EVENT_AFTERCALCULATEPENDING ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterCalculationComplete" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterCalculationComplete( System.EventArgs e )
		{
			System.EventHandler eventHandler = ( System.EventHandler )this.Events[ EVENT_AFTERCALCULATIONCOMPLETE ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeActionButtonPressed" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeActionButtonPressed( OnCalculateImmediateEventArgs e )
		{
			BeforeCalculateImmediateEventHandler eventHandler = ( BeforeCalculateImmediateEventHandler )this.Events[ EVENT_BEFOREACTIONBUTTONPRESSED ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeButtonClicked" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeButtonClicked( OnBeforeButtonClickedEventArgs e )
		{
			BeforeButtonClickedEventHandler eventHandler = ( BeforeButtonClickedEventHandler )this.Events[ EVENT_BEFOREBUTTONCLICKED ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeCalculateImmediate" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeCalculateImmediate( OnCalculateImmediateEventArgs e )
		{
			BeforeCalculateImmediateEventHandler eventHandler = ( BeforeCalculateImmediateEventHandler )this.Events[ EVENT_BEFORECALCULATEIMMEDIATE ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeCalculatePending" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeCalculatePending( OnCalculatePendingEventArgs e )
		{
			// Uses the BeforeCalculatePending key; a different key here would silently drop that
			// event.
			BeforeCalculatePendingEventHandler eventHandler = ( BeforeCalculatePendingEventHandler )this.Events[ EVENT_BEFORECALUTEBEPENDING ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="DefaultCalcuationFail" /> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDefaultCalculationFail( OnDefaultCalculationFailEventArgs e )
		{
			BeforeDefaultCalculationFailEventHandler eventHandler = ( BeforeDefaultCalculationFailEventHandler )this.Events[ EVENT_DEFAULTCALCULATIONFAIL ];
			if ( eventHandler != null )
				eventHandler( this, e );
		}

		#endregion // Event Handlers / Raisers

		#endregion // Events

		#region ColumnOwner Class

		/// <summary>
		/// Column Owner class for a column whose cells are edited via the Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown control.
		/// </summary>
		protected new class ColumnOwner : UltraTextDropDownEditorColumnBase.ColumnOwner
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="ColumnOwner"/> class.
			/// </summary>
			/// <param name="column">An <see cref="UltraCalculatorEditorColumn"/> instance.</param>
			public ColumnOwner( UltraCalculatorEditorColumn column )
				: base( column )
			{
			}
			#endregion

			#region UltraCalculatorEditorColumn

			/// <summary>
			/// Narrows the base Column to this column type; the as-cast yields null for any other
			/// column.
			/// </summary>
			private UltraCalculatorEditorColumn UltraCalculatorEditorColumn
			{
				get
				{
					return this.Column as UltraCalculatorEditorColumn;
				}
			}
			#endregion
		}
		#endregion
	}
}
